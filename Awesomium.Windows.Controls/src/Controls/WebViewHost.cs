/*
 * Hosts the native window of a windowed web view inside a WPF element tree, and acts as that
 * view's presenter for tooltips, menus, cursors and JavaScript dialogs. When the view is live,
 * BuildWindowCore parents the view's window under the host and subclasses one child window, so
 * WebControlProc sees mouse and focus messages before passing them on to the previous window
 * procedure. Otherwise a zero-size placeholder child window is created. Setting the View property
 * drives the rest: the old view's window is unhooked and hidden, the new view becomes presenter,
 * and the hosted window is rebuilt through reflection on HwndHost internals.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Reflection;
using Awesomium.Core;

namespace Awesomium.Windows.Controls {
    [DesignTimeVisible(false)]
    public partial class WebViewHost : HwndHost, IWebViewPresenter {
        /// <summary>
        /// Shares WebControl's IsLive property through AddOwner. Its value is coerced from the
        /// view's state, not stored.
        /// </summary>
        internal static readonly DependencyProperty IsLiveProperty;

        static WebViewHost() {
            ViewProperty = DependencyProperty.Register("View", typeof(IWebView), typeof(WebViewHost),
                new UIPropertyMetadata(null, OnViewPropertyChanged), ValidateView);
            // The metadata override on the read-only key must run before AddOwner. The default is
            // false, and every read is coerced by CoerceIsLive.
            WebControl.IsLivePropertyKey.OverrideMetadata(typeof(WebViewHost), new FrameworkPropertyMetadata(
                false, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsMeasure |
                    FrameworkPropertyMetadataOptions.AffectsRender, OnIsLiveChanged, CoerceIsLive));
            IsLiveProperty = WebControl.IsLiveProperty.AddOwner(typeof(WebViewHost));
        }

        /// <summary>
        /// True only when BuildWindowCore created the placeholder window itself. DestroyWindowCore
        /// then destroys it whatever IsLive reports.
        /// </summary>
        private bool destroyHandle;
        /// <summary>
        /// Previous window procedure of the subclassed child. Zero means no child is subclassed,
        /// which TranslateAcceleratorCore and DestroyClass both test.
        /// </summary>
        private IntPtr oldProc;
        private IntPtr handle;
        /// <summary>
        /// Keeps the delegate referenced for as long as native code holds a pointer to it, so the
        /// garbage collector cannot reclaim it.
        /// </summary>
        private WinAPI.WinProc wndProc;

        public WebViewHost() {
            this.SetupCommandBindings();
        }
        /// <summary>
        /// Clearing View runs OnViewPropertyChanged, which detaches the presenter. DestroyClass
        /// then restores the original window procedure even when not disposing.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if (disposing)
                View = null;
            DestroyClass();
        }
        protected override HandleRef BuildWindowCore(HandleRef hwndParent) {
            IntPtr hwnd = IntPtr.Zero;

            if (IsLive) {
                // The parent is assigned before NativeWindow is read. EnumChildWindows then calls
                // WindowCallback for each child until one returns false.
                View.ParentWindow = hwndParent.Handle;
                hwnd = View.NativeWindow;
                WinAPI.EnumChildWindows(hwnd, WindowCallback, IntPtr.Zero);

                destroyHandle = false;
            }
            else {
                // Gives the base class a valid child handle while no live view exists.
                hwnd = WinAPI.CreateWindowEx(0, "static", "", WinAPI.WindowStyles.WS_CHILD,
                    0, 0, 0, 0, hwndParent.Handle, IntPtr.Zero, IntPtr.Zero, 0);

                destroyHandle = true;
            }

            return Awesomium.Core.Utilities.ToHandleRef(hwnd, this);
        }
        protected override bool TranslateAcceleratorCore(ref System.Windows.Interop.MSG msg, ModifierKeys modifiers) {
            // Only the low 16 bits identify the message.
            WindowMessages.Enumerator msgId = (WindowMessages.Enumerator)(msg.message & 0xFFFF);

            if (oldProc == IntPtr.Zero)
                return base.TranslateAcceleratorCore(ref msg, modifiers);
            else if (IsSpecialKey((VirtualKey)(int)msg.wParam) ||
                (modifiers != ModifierKeys.None && modifiers != ModifierKeys.Shift)) {
                WinAPI.CallWindowProc(oldProc, handle, msgId, msg.wParam, WinAPI.ToLParam(msg.lParam));
                return true;
            }
            else
                return base.TranslateAcceleratorCore(ref msg, modifiers);
        }
        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) {
            // Leaves handled false, so default processing still runs for every message.
            handled = false;
            switch ((WindowMessages.Enumerator)msg) {
                case WindowMessages.Enumerator.WM_MOVE:
                    // Closes the tooltip and popup whenever the host window moves.
                    HideToolTip();
                    HidePopupMenu(true);
                    break;
                default:
                    break;
            }
            return IntPtr.Zero;
        }
        /// <summary>
        /// Replacement procedure for the subclassed child. Every message, acted on or not, ends
        /// with a call to oldProc.
        /// </summary>
        private IntPtr WebControlProc(IntPtr hwnd, WindowMessages.Enumerator msg, IntPtr wParam, WinAPI.LPARAM lParam) {
            var view = this.View as IWebViewInternal;

            switch (msg) {
                case WindowMessages.Enumerator.WM_LBUTTONDOWN:
                    if (view != null && view.IsLive) {
                        // The low and high words of lParam hold the click's client coordinates.
                        view.LastInputPoint = new AweRect(lParam.LoWord, lParam.HiWord, 0, 0);
                        view.UserClosedPopup = false;

                        if (view.OpenPopupBounds != AweRect.Empty) {
                            var x = new Range(view.OpenPopupBounds.X, view.OpenPopupBounds.X + view.OpenPopupBounds.Width);
                            var y = new Range(view.OpenPopupBounds.Y, view.OpenPopupBounds.Y + view.OpenPopupBounds.Height);

                            // The bounds test includes its edges. Example: X=10 and Width=100 give
                            // 10..110, so a click at x=110 counts as inside and sets
                            // UserClosedPopup. Either way the open popup is hidden.
                            if (view.LastInputPoint.X >= x.Start &&
                                view.LastInputPoint.X <= x.End &&
                                view.LastInputPoint.Y >= y.Start &&
                                view.LastInputPoint.Y <= y.End) {
                                view.UserClosedPopup = true;
                            }
                            view.HidePopup(true);
                        }
                    }
                    break;

                case WindowMessages.Enumerator.WM_KILLFOCUS:
                    HideToolTip();
                    HidePopupMenu(true);
                    // Mirrors OnLostFocus for focus lost at the native level.
                    this.View.UnfocusView();
                    break;

                case WindowMessages.Enumerator.WM_LBUTTONUP:
                    if (view != null && view.IsLive) {
                        // Selection status is refreshed once the left button is released.
                        view.UpdateSelectionStatus();
                    }
                    break;

                default:
                    break;
            }
            return WinAPI.CallWindowProc(oldProc, hwnd, msg, wParam, lParam);
        }

        protected override void DestroyWindowCore(HandleRef hwnd) {
            // Destroys the placeholder window, or the view's window while the view is live. In any
            // other case the window is left alone.
            if (destroyHandle)
                WinAPI.DestroyWindow(hwnd.Handle);
            else if (IsLive)
                WinAPI.DestroyWindow(hwnd.Handle);
        }
        protected override void OnGotFocus(RoutedEventArgs e) {
            // When not live, the event reaches neither the view nor the base handler.
            if (this.IsLive) {
                this.View.FocusView();
                e.Handled = true;
                base.OnGotFocus(e);
            }
        }
        protected override void OnLostFocus(RoutedEventArgs e) {
            if (this.IsLive) {
                HideToolTip();
                HidePopupMenu(true);
                this.View.UnfocusView();
                e.Handled = true;
                base.OnLostFocus(e);
            }
        }
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e) {
            if (this.IsLive) {
                HideToolTip();
                HidePopupMenu(true);
                this.View.UnfocusView();
                e.Handled = true;
                base.OnLostKeyboardFocus(e);
            }
        }

        private bool WindowCallback(IntPtr hwnd, IntPtr lParam) {
            // Subclasses the first child whose class name matches and records its previous
            // procedure. Returning false stops the enumeration there.
            if (WinAPI.GetClassName(hwnd) == "Chrome_RenderWidgetHostHWND") {
                handle = hwnd;
                oldProc = WinAPI.SetWindowProc(hwnd, WinAPI.GWLParameter.GWL_WNDPROC, wndProc =
                    new WinAPI.WinProc(WebControlProc));
                return false;
            }

            return true;
        }
        /// <summary>
        /// Keys that must reach the web view rather than being taken by WPF as accelerators:
        /// editing keys, Tab and the navigation keys.
        /// </summary>
        private static bool IsSpecialKey(VirtualKey key) {
            switch (key) {
                case VirtualKey.Back:
                case VirtualKey.Tab:
                case VirtualKey.PageUp:
                case VirtualKey.PageDown:
                case VirtualKey.End:
                case VirtualKey.Home:
                case VirtualKey.Left:
                case VirtualKey.Up:
                case VirtualKey.Right:
                case VirtualKey.Down:
                case VirtualKey.Insert:
                case VirtualKey.Delete:
                    return true;
                default:
                    return false;
            }
        }

        private void DestroyClass() {
            // Restores the previous procedure and resets all three fields. A second call does
            // nothing because oldProc is already zero.
            if (oldProc != IntPtr.Zero) {
                WinAPI.SetWindowProc(handle, WinAPI.GWLParameter.GWL_WNDPROC, oldProc);
                oldProc = IntPtr.Zero;
                handle = IntPtr.Zero;
                wndProc = null;
            }
        }
        private void RestoreClass(bool value) {
            Type type = typeof(HwndHost);
            FieldInfo fld = type.GetField(WPFResources.HwndHostHWNDField, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);

            // Without the field on this framework version, the hosted window is left as it is.
            if (fld != null) {
                // Reads HwndHost's private handle field and, if a window is stored, resets it to
                // zero. With value false, that window is also passed to DestroyWindowCore. The
                // method named by BuildOrReparentWindow is then invoked on this instance.
                HandleRef hRef = (HandleRef)fld.GetValue(this);

                if (hRef.Handle != IntPtr.Zero) {
                    fld.SetValue(this, new HandleRef(null, IntPtr.Zero));

                    if (value == false)
                        DestroyWindowCore(hRef);
                }

                MethodInfo mi = type.GetMethod(WPFResources.BuildOrReparentWindow, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod);

                if (mi != null) {
                    mi.Invoke(this, null);
                }
            }
        }

        internal bool IsLive {
            get {
                // Coercing before reading makes the result track View.Instance as it is now, even
                // without any change notification.
                CoerceValue(IsLiveProperty);
                return (bool)GetValue(IsLiveProperty);
            }
            set {
                SetValue(IsLiveProperty, value);
            }
        }

        /// <summary>
        /// Intentionally empty. It exists only to fill the metadata slot.
        /// </summary>
        private static void OnIsLiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        }
        private static object CoerceIsLive(DependencyObject d, object value) {
            var h = d as WebViewHost;

            // Live only when a view is assigned and its Instance is not empty. A null view yields
            // false.
            if (h != null && h.View != null) {
                var w = h.View.Instance;
                return w.IsEmpty == true ? false : true;
            }
            return false;
        }
    }
    partial class WebViewHost {
        public virtual void ShowToolTip(string toolTipText) {
            // The shared tooltip resource is used only when this host has no tooltip of its own.
            if (this.ToolTip != null)
                return;

            if (Application.Current == null)
                return;

            var tt = Application.Current.TryFindResource(WebControl.ToolTipResourceKey) as ToolTip;

            if (tt != null) {
                tt.Content = toolTipText;
                tt.IsOpen = true;
            }
        }
        public virtual void HideToolTip() {
            ToolTip ctrl = null;

            // Uses the same condition as ShowToolTip, so only the shared resource tooltip is ever
            // closed here.
            if (this.ToolTip != null)
                return;
            else if (Application.Current != null)
                ctrl = Application.Current.TryFindResource(WebControl.ToolTipResourceKey) as ToolTip;
            else
                return;

            if (ctrl != null) {
                ctrl.IsOpen = false;
            }
        }
        public virtual void ShowWebContextMenu(WebContextMenuInfo info) {
            WebControlContextMenu menu = null;

            // The resource menu is looked up only when the host has no ContextMenu. If the host
            // has one, menu stays null and nothing is shown.
            if (this.ContextMenu == null) {
                if (Application.Current != null) {
                    menu = Application.Current.TryFindResource(WebControl.ContextMenuResourceKey) as WebControlContextMenu;
                }
                else
                    return;
            }

            if (menu != null) {
                menu.Show(this, info);
            }
        }
        /// <summary>
        /// Looks up the application-wide popup menu on each call. Nothing happens without a current
        /// Application or the resource.
        /// </summary>
        public virtual void ShowPopupMenu(WebPopupMenuInfo info) {
            WebPopupMenu menu;

            if (Application.Current != null) {
                menu = Application.Current.TryFindResource(WebControl.PopupMenuResourceKey) as WebPopupMenu;
            }
            else
                return;

            if (menu != null) {
                menu.Show(this, info);
            }
        }
        public virtual void HidePopupMenu(bool cancel) {
            WebPopupMenu menu;

            if (Application.Current != null) {
                menu = Application.Current.TryFindResource(WebControl.PopupMenuResourceKey) as WebPopupMenu;
            }
            else
                return;

            if (menu != null) {
                // The cancel flag is passed through to the menu's Hide.
                menu.Hide(cancel);
            }
        }
        public virtual void ShowCursor(Awesomium.Core.CursorType cursor) {
            this.Cursor = Utilities.GetCursor(cursor);
        }
        public virtual void ShowJSDialog(JavascriptDialogEventArgs e) {
            // Dialogs flagged NoWindow are not shown at all. Otherwise the buttons and icon are
            // derived from the same flags.
            if (Awesomium.Core.Utilities.FlagDefined(e.DialogFlags, JSDialogFlags.NoWindow) == true)
                return;

            MessageBoxButton buttons = Utilities.GetMessageBoxButton(e.DialogFlags);
            MessageBoxImage img = Utilities.GetMessageBoxImage(e.DialogFlags);

            MessageBoxResult result = MessageBox.Show(e.Message, String.Format("Awesomium.NET - {0}", e.FrameURL), buttons, img);

            // Only OK sets Cancel to false. Any other result leaves e.Cancel as it was.
            if (result == MessageBoxResult.OK)
                e.Cancel = false;
        }

        /// <summary>
        /// The dialog and info members of IWebViewPresenter here all throw NotSupportedException
        /// instead of showing UI.
        /// </summary>
        void IWebViewPresenter.ShowLoginDialog(LoginRequestEventArgs e) {
            throw new NotSupportedException();
        }
    }

    partial class WebViewHost {
        private static void OnViewPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var c = d as WebViewHost;
            var view = e.NewValue as IWebView;
            var oldView = e.OldValue as IWebView;

            if (oldView != null) {
                // If the old view's window is the hosted one, it is unsubclassed and hidden (0 is
                // SW_HIDE). The host then rebuilds with true, which clears the stored handle
                // without destroying the window.
                if (oldView.NativeWindow == c.Handle) {
                    c.DestroyClass();
                    WinAPI.ShowWindow(c.Handle, 0);
                    c.RestoreClass(true);
                }
                oldView.Presenter = null;
            }

            if (view == null) {
                // Without a view, no command bindings remain.
                c.CommandBindings.Clear();
                return;
            }

            view.Presenter = c;

            // Command bindings are set up here for any view that is not a WebControl.
            if (!(view is WebControl)) {
                WebControlCommands.InitializeCommandBindings(c, view);
            }

            // ValidateView already limits assigned views to window views. RestoreClass(false)
            // destroys the current hosted window before the host rebuilds.
            if (view.ViewType == WebViewType.Window) {
                c.RestoreClass(false);
                c.Visibility = Visibility.Visible;
            }
        }
        private static bool ValidateView(object value) {
            var control = (IWebView)value;
            // Null is accepted so that View can be cleared.
            return control == null || control.ViewType == WebViewType.Window;
        }

        [Browsable(false)]
        public IWebView View {
            get { return GetValue(ViewProperty) as IWebView; }
            set { SetValue(ViewProperty, value); }
        }

        public static readonly DependencyProperty ViewProperty;

        /// <summary>
        /// These members are not supported by this presenter and throw on every call.
        /// </summary>
        void IWebViewPresenter.ShowChooseFilesDialog(FileDialogEventArgs e) {
            throw new NotSupportedException();
        }
        void IWebViewPresenter.ShowDownloadDialog(DownloadEventArgs e) {
            throw new NotSupportedException();
        }
        void IWebViewPresenter.ShowCertificateErrorDialog(CertificateErrorEventArgs e) {
            throw new NotSupportedException();
        }
        void IWebViewPresenter.ShowWebPageInfo(WebPageInfo info) {
            throw new NotSupportedException();
        }
        void IWebViewPresenter.Print() {
            throw new NotSupportedException();
        }
    }
}
