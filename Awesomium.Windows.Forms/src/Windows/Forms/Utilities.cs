namespace Awesomium.Windows.Forms
{
    using Awesomium.Core;
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// A collection of static utilities that provide conversions between Awesomium.Core types and Windows Forms types.
    /// </summary>
    public static class Utilities
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rectangle ToRectangle(this AweRect aweRect)
        {
            return new Rectangle(aweRect.X, aweRect.Y, aweRect.Width, aweRect.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Cursor GetCursor(this CursorType cursor)
        {
            switch (cursor)
            {
                case CursorType.ColumnResize:
                    return Cursors.VSplit;
                case CursorType.Cross:
                    return Cursors.Cross;
                case CursorType.EastPanning:
                    return Cursors.PanEast;
                case CursorType.EastResize:
                    return Cursors.SizeWE;
                case CursorType.EastWestResize:
                    return Cursors.SizeWE;
                case CursorType.Hand:
                    return Cursors.Hand;
                case CursorType.Help:
                    return Cursors.Help;
                case CursorType.IBeam:
                    return Cursors.IBeam;
                case CursorType.MiddlePanning:
                    return Cursors.NoMove2D;
                case CursorType.Move:
                    return Cursors.SizeAll;
                case CursorType.NoDrop:
                    return Cursors.No;
                case CursorType.None:
                    return null;
                case CursorType.NorthEastPanning:
                    return Cursors.PanNE;
                case CursorType.NorthEastResize:
                    return Cursors.SizeNESW;
                case CursorType.NorthEastSouthWestResize:
                    return Cursors.SizeNESW;
                case CursorType.NorthPanning:
                    return Cursors.PanNorth;
                case CursorType.NorthResize:
                    return Cursors.SizeNS;
                case CursorType.NorthSouthResize:
                    return Cursors.SizeNS;
                case CursorType.NorthWestPanning:
                    return Cursors.PanNW;
                case CursorType.NorthWestResize:
                    return Cursors.SizeNWSE;
                case CursorType.NorthWestSouthEastResize:
                    return Cursors.SizeNWSE;
                case CursorType.NotAllowed:
                    return Cursors.No;
                case CursorType.Pointer:
                    return Cursors.Default;
                case CursorType.Progress:
                    return Cursors.AppStarting;
                case CursorType.RowResize:
                    return Cursors.HSplit;
                case CursorType.SouthEastPanning:
                    return Cursors.PanSE;
                case CursorType.SouthEastResize:
                    return Cursors.SizeNWSE;
                case CursorType.SouthPanning:
                    return Cursors.PanSouth;
                case CursorType.SouthResize:
                    return Cursors.SizeNS;
                case CursorType.SouthWestPanning:
                    return Cursors.PanSW;
                case CursorType.SouthWestResize:
                    return Cursors.SizeNESW;
                case CursorType.VerticalText:
                    return Cursors.IBeam;
                case CursorType.Wait:
                    return Cursors.WaitCursor;
                case CursorType.WestPanning:
                    return Cursors.PanWest;
                case CursorType.WestResize:
                    return Cursors.SizeWE;
            }

            // Any cursor type not listed above, including values added later, falls back to the
            // default arrow.
            return Cursors.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Modifiers GetModifiers(this Keys modifierKeys)
        {
            // Each Windows Forms modifier is mapped separately, so Shift|Control becomes
            // ShiftKey|ControlKey.
            Modifiers modifiers = 0;
            if ((modifierKeys & Keys.Shift) == Keys.Shift)
                modifiers = modifiers | Modifiers.ShiftKey;
            if ((modifierKeys & Keys.Control) == Keys.Control)
                modifiers = modifiers | Modifiers.ControlKey;
            if ((modifierKeys & Keys.Alt) == Keys.Alt)
                modifiers = modifiers | Modifiers.AltKey;

            return modifiers;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WebKeyboardEvent GetKeyboardEvent(this KeyEventArgs e, WebKeyboardEventType eventType)
        {
            // Windows Forms key codes are the Windows virtual key codes the engine expects.
            VirtualKey virtualKey = (VirtualKey)e.KeyCode;

            WebKeyboardEvent keyboardEvent = new WebKeyboardEvent();
            keyboardEvent.Modifiers = e.Modifiers.GetModifiers();
            keyboardEvent.Type = eventType;
            keyboardEvent.VirtualKeyCode = virtualKey;
            keyboardEvent.NativeKeyCode = (int)e.KeyCode;
            keyboardEvent.KeyIdentifier = virtualKey.GetKeyIdentifierFromVirtualKeyCode();
            // Alt combinations are system keys, as in the WM_SYSKEYDOWN messages they come from.
            keyboardEvent.IsSystemKey = e.Alt;
            return keyboardEvent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WebKeyboardEvent GetKeyboardEvent(this KeyPressEventArgs e)
        {
            // The character travels in Text, padded the way the engine's fixed text buffer
            // expects; modifiers come from the live keyboard state.
            return new WebKeyboardEvent()
            {
                Text = new string(new char[] { e.KeyChar, (char)0, (char)0, (char)0 }),
                UnmodifiedText = new string(new char[] { e.KeyChar, (char)0, (char)0, (char)0 }),
                Type = WebKeyboardEventType.Char,
                VirtualKeyCode = (VirtualKey)e.KeyChar,
                NativeKeyCode = e.KeyChar,
                Modifiers = Control.ModifierKeys.GetModifiers()
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxIcon GetMessageBoxIcon(this JSDialogFlags flags)
        {
            // OK, Cancel and a prompt field give None; OK and Cancel give Question; OK alone gives
            // Exclamation; without OK the result is None.
            if (FlagDefined(flags, JSDialogFlags.HasOKButton))
            {
                if (FlagDefined(flags, JSDialogFlags.HasCancelButton))
                {
                    if (FlagDefined(flags, JSDialogFlags.HasPromptField))
                        return MessageBoxIcon.None;
                    else
                        return MessageBoxIcon.Question;
                }

                return MessageBoxIcon.Exclamation;
            }

            return MessageBoxIcon.None;
        }

        #region IWebView
        // Commands of the WebControlContextMenu that IWebView does not declare: they act through
        // the view's page helper and the Windows Forms clipboard.

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyHTML(this IWebView view)
        {
            IWebViewInternal viewInternal = view as IWebViewInternal;
            if (viewInternal == null || viewInternal.JavascriptFramework == null)
                return;

            // The page helper keeps the HTML of the current selection up to date.
            string html = viewInternal.JavascriptFramework.Selection.HTML;
            if (!String.IsNullOrEmpty(html))
                Clipboard.SetText(html);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyLinkAddress(this IWebView view)
        {
            WebContextMenuInfo info = view.LatestContextData;
            if (info.HasLinkURL)
                Clipboard.SetText(info.LinkURL.IsAbsoluteUri ? info.LinkURL.AbsoluteUri : info.LinkURL.OriginalString);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveImageAt(this IWebView view, int x, int y)
        {
            IWebViewInternal viewInternal = view as IWebViewInternal;
            if (viewInternal == null || viewInternal.JavascriptFramework == null || viewInternal.JavascriptFramework.Delegate == null)
                return;

            // The page follows the image at the point as a download link; the view then gets the
            // download request and asks where to save the file.
            viewInternal.JavascriptFramework.Delegate.Download(x, y);
        }
        #endregion

        #region Awesomium.Core.Utilities
        // This class hides Awesomium.Core.Utilities from the code of this assembly; the members
        // of the core's class that this assembly calls by the short name pass through here.
        internal static string[] EmptyStrings => Awesomium.Core.Utilities.EmptyStrings;
        internal static bool IsWindows => Awesomium.Core.Utilities.IsWindows;
        internal static bool IsZero(IntPtr pointer) => Awesomium.Core.Utilities.IsZero(pointer);
        internal static bool FlagDefined<T>(T value, T flag) where T : struct, IConvertible => Awesomium.Core.Utilities.FlagDefined(value, flag);
        internal static bool IsPdfFileName(string fileName) => Awesomium.Core.Utilities.IsPdfFileName(fileName);
        internal static bool IsPdfDownloadAction(Uri url) => Awesomium.Core.Utilities.IsPdfDownloadAction(url);
        internal static IntPtr CreateTemporaryWindow() => Awesomium.Core.Utilities.CreateTemporaryWindow();
        internal static void DestroyTemporaryWindow(IntPtr window) => Awesomium.Core.Utilities.DestroyTemporaryWindow(window);
        internal static int GetViewId(IntPtr webView) => Awesomium.Core.Utilities.GetViewId(webView);
        internal static int GetViewId(int processId, int routingId) => Awesomium.Core.Utilities.GetViewId(processId, routingId);
        internal static bool StartsWithString(string value, string start) => Awesomium.Core.Utilities.StartsWithString(value, start);
        internal static string[] GetListFromCommaSeparatedString(string value, char prefix) => Awesomium.Core.Utilities.GetListFromCommaSeparatedString(value, prefix);
        internal static bool IsDotNetAssembly(string path) => Awesomium.Core.Utilities.IsDotNetAssembly(path);
        #endregion
    }
}
