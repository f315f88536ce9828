/*
 * Subclasses the browser's render child window so that left-button clicks update the view's
 * selection and popup state. The constructor enumerates the children of the view's parent window
 * and attaches to the first one whose class name matches _RenderWindowClass; if none exists yet,
 * nothing is hooked. Button-down records the click point, flags whether it fell inside the open
 * popup and hides the popup, while button-up refreshes the selection status.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Awesomium.Core;
using Awesomium.Core.Data;
using Awesomium.ComponentModel;

namespace Awesomium.Windows.Forms
{
    public partial class WebControl : Control, IWebView, IWebViewListener
    {
        private static string _RenderWindowClass = "Chrome_RenderWidgetHostHWND";

        private class WindowProcHelper : NativeWindow, IDisposable
        {
            private IWebViewInternal View;

            /// <summary>
            /// Hooks the render child of <paramref name="view"/>'s parent window, if it exists yet.
            /// </summary>
            public WindowProcHelper(IWebViewInternal view)
            {
                this.View = view;
                WinAPI.EnumChildWindows(view.ParentWindow, ChildEnumerator, IntPtr.Zero);
            }

            public new void Dispose()
            {
                GC.SuppressFinalize(this);
                this.Dispose(true);
            }

            private void Dispose(Boolean disposing)
            {
                // ReleaseHandle detaches this NativeWindow, so later messages no longer pass
                // through WndProc.
                this.ReleaseHandle();
                this.View = null;
            }

            protected override void WndProc(ref Message m)
            {
                switch ((WindowMessages.Enumerator)m.Msg)
                {
                    case WindowMessages.Enumerator.WM_LBUTTONUP:
                        if (this.View != null && this.View.IsLive)
                            this.View.ViewInternal.UpdateSelectionStatus();
                        break;
                    case WindowMessages.Enumerator.WM_LBUTTONDOWN:
                        // LParam packs x in the low word and y in the high word, each a signed
                        // 16-bit value. For example, 0x00C80064 gives x=100 and y=200, and a low
                        // word of 0xFFFF gives x=-1.
                        Int32 rx = (Int16)(m.LParam.ToInt32() & 0xFFFF);
                        Int32 ry = (Int16)((m.LParam.ToInt32() & 0xFFFF0000L) >> 16);
                        this.View.LastInputPoint = new AweRect(rx, ry, 0, 0);
                        this.View.UserClosedPopup = false;

                        if (this.View.OpenPopupBounds != AweRect.Empty)
                        {
                            AweRect bounds = this.View.OpenPopupBounds;
                            Range horizontal = new Range(bounds.X, bounds.X + bounds.Width);
                            Range vertical = new Range(bounds.Y, bounds.Y + bounds.Height);
                            AweRect point = this.View.LastInputPoint;

                            // Both ends of each range are inclusive. Bounds with X=10 and Width=50
                            // accept clicks at x from 10 through 60.
                            if (point.X >= horizontal.Start && point.X <= horizontal.End &&
                                point.Y >= vertical.Start && point.Y <= vertical.End)
                                this.View.UserClosedPopup = true;
                        }

                        // The popup is hidden on every button-down, whether or not the click fell
                        // inside it.
                        this.View.HidePopup(true);
                        break;
                }

                // After the handling above, every message still reaches the render window's own
                // processing.
                base.WndProc(ref m);
            }

            private Boolean ChildEnumerator(IntPtr window, IntPtr param)
            {
                if (WinAPI.GetClassName(window) == _RenderWindowClass)
                {
                    this.AssignHandle(window);
                    // Returning false stops the enumeration, so only the first matching window is
                    // hooked.
                    return false;
                }

                return true;
            }
        }
    }
}
