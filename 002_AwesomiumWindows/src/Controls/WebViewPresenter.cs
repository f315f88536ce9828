using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Awesomium.Core;

namespace Awesomium.Windows.Controls
{
    using MouseButton = Awesomium.Core.MouseButton;

    /// <summary>
    /// Presents an offscreen <see cref="IWebView"/>: it draws the view's <see cref="ImageSurface"/>,
    /// sizes the view to itself and injects its input into it. It is the counterpart of
    /// <see cref="WebViewHost"/>, which hosts windowed views.
    /// </summary>
    [DesignTimeVisible(false)]
    public class WebViewPresenter : FrameworkElement, IWebViewPresenter
    {
        private ImageSurface surface;

        static WebViewPresenter()
        {
            ViewProperty = DependencyProperty.Register("View", typeof(IWebView), typeof(WebViewPresenter),
                new FrameworkPropertyMetadata(null, OnViewPropertyChanged), ValidateView);
            // The view gets the keyboard input, so the presenter takes focus.
            FocusableProperty.OverrideMetadata(typeof(WebViewPresenter), new FrameworkPropertyMetadata(true));
        }

        #region Properties
        /// <summary>
        /// The dependency property for the <see cref="View"/> property.
        /// </summary>
        public static readonly DependencyProperty ViewProperty;

        /// <summary>
        /// Gets or sets the offscreen view presented by this element.
        /// </summary>
        [Browsable(false)]
        public IWebView View
        {
            get { return GetValue(ViewProperty) as IWebView; }
            set { SetValue(ViewProperty, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only null or views whose ViewType is Offscreen are accepted; windowed views go to a
        /// <see cref="WebViewHost"/>.
        /// </summary>
        private static bool ValidateView(object value)
        {
            var view = (IWebView)value;
            return view == null || view.ViewType == WebViewType.Offscreen;
        }

        private static void OnViewPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = (WebViewPresenter)d;
            var view = e.NewValue as IWebView;
            var oldView = e.OldValue as IWebView;

            if (oldView != null)
                oldView.Presenter = null;

            // The bindings and the surface of the old view are dropped with it.
            c.CommandBindings.Clear();
            c.AttachSurface(null);
            WebCore.CreatingSurface -= c.OnCreatingSurface;

            if (view == null)
                return;

            // Surfaces the engine creates for the view from now on are this element's bitmaps.
            WebCore.CreatingSurface += c.OnCreatingSurface;
            view.Presenter = c;
            WebControlCommands.InitializeCommandBindings(c, view);
            c.ResizeView();
        }

        /// <summary>
        /// The view's pixels per device-independent unit, or identity when AdjustToDpi is off.
        /// </summary>
        private Matrix GetDeviceTransform()
        {
            if (!WebControlService.GetAdjustToDpi(this))
                return Utilities.DEF_DEVICE_TRANSFORM;

            PresentationSource source = PresentationSource.FromVisual(this);

            if (source == null || source.CompositionTarget == null)
                return Utilities.DEF_DEVICE_TRANSFORM;

            return source.CompositionTarget.TransformToDevice;
        }

        /// <summary>
        /// Follows the surface the view paints into: every update of it redraws this element.
        /// </summary>
        private void AttachSurface(ImageSurface value)
        {
            if (surface == value)
                return;

            if (surface != null)
            {
                surface.Initialized -= OnSurfaceChanged;
                surface.Updated -= OnSurfaceUpdated;
            }

            surface = value;

            if (surface != null)
            {
                surface.Initialized += OnSurfaceChanged;
                surface.Updated += OnSurfaceUpdated;
            }

            InvalidateVisual();
        }

        private void OnCreatingSurface(object sender, CreateSurfaceEventArgs e)
        {
            // Only the presented view is answered, and only when no other handler answered.
            if (e.Surface != null || e.View != View)
                return;

            // One surface serves the view: a new size recreates only its bitmap.
            if (surface == null)
                AttachSurface(new ImageSurface(GetDeviceTransform()));

            e.Surface = surface;
        }

        private void OnSurfaceChanged(object sender, SurfaceInitializedEventArgs e)
        {
            InvalidateVisual();
        }

        private void OnSurfaceUpdated(object sender, SurfaceUpdatedEventArgs e)
        {
            InvalidateVisual();
        }

        private void ResizeView()
        {
            IWebView view = View;

            if (view == null || !view.IsLive)
                return;

            Matrix transform = GetDeviceTransform();
            int width = (int)Math.Ceiling(ActualWidth * transform.M11);
            int height = (int)Math.Ceiling(ActualHeight * transform.M22);

            if (width > 0 && height > 0)
                view.Resize(width, height);

            if (view.Surface is ImageSurface)
                AttachSurface((ImageSurface)view.Surface);
        }

        private bool InjectMouseMove(Point point)
        {
            IWebView view = View;

            if (view == null || !view.IsLive)
                return false;

            Matrix transform = GetDeviceTransform();
            view.InjectMouseMove((int)(point.X * transform.M11), (int)(point.Y * transform.M22));
            return true;
        }

        private static MouseButton GetMouseButton(System.Windows.Input.MouseButton button)
        {
            switch (button)
            {
                case System.Windows.Input.MouseButton.Middle:
                    return MouseButton.Middle;

                case System.Windows.Input.MouseButton.Right:
                    return MouseButton.Right;

                default:
                    return MouseButton.Left;
            }
        }

        private void InjectKeyboardEvent(WebKeyboardEvent keyEvent)
        {
            IWebView view = View;

            if (view == null || !view.IsLive)
                return;

            using (WebKeyboardEventImpl nativeEvent = WebKeyboardEventImpl.Create(keyEvent))
                NativeMethods.WebView_InjectKeyboardEvent(view.Instance, nativeEvent.CPtr.Handle);
        }
        #endregion

        #region Overrides
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // The surface may be created or replaced by the view after it was attached.
            if (View != null && View.Surface is ImageSurface)
                AttachSurface((ImageSurface)View.Surface);

            if (surface != null && surface.Image != null)
                drawingContext.DrawImage(surface.Image, new Rect(RenderSize));
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            ResizeView();
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            if (View != null && View.IsLive)
                View.FocusView();
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);

            if (View != null && View.IsLive)
                View.UnfocusView();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Mouse events promoted from touch are left out.
            if (e.IsMouseEvent())
                InjectMouseMove(e.GetPosition(this));
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            if (!e.IsMouseEvent())
                return;

            Focus();

            if (InjectMouseMove(e.GetPosition(this)))
            {
                CaptureMouse();
                View.InjectMouseDown(GetMouseButton(e.ChangedButton));
                e.Handled = true;
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            if (!e.IsMouseEvent())
                return;

            if (View != null && View.IsLive)
            {
                View.InjectMouseUp(GetMouseButton(e.ChangedButton));
                e.Handled = true;
            }

            if (Mouse.LeftButton == MouseButtonState.Released &&
                Mouse.MiddleButton == MouseButtonState.Released &&
                Mouse.RightButton == MouseButtonState.Released)
                ReleaseMouseCapture();
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);

            if (View != null && View.IsLive)
            {
                View.InjectMouseWheel(e.Delta, 0);
                e.Handled = true;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            InjectKeyboardEvent(e.GetKeyboardEvent(WebKeyboardEventType.KeyDown));
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            InjectKeyboardEvent(e.GetKeyboardEvent(WebKeyboardEventType.KeyUp));
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            base.OnTextInput(e);
            WebKeyboardEvent? keyEvent = e.GetKeyboardEvent();

            if (keyEvent.HasValue)
                InjectKeyboardEvent(keyEvent.Value);
        }
        #endregion

        #region IWebViewPresenter
        /// <summary>
        /// A ToolTip set on the presenter takes precedence, so the shared application tooltip
        /// resource is left alone. Without a running Application nothing is shown.
        /// </summary>
        public virtual void ShowToolTip(string toolTipText)
        {
            if (this.ToolTip != null || Application.Current == null)
                return;

            var tt = Application.Current.TryFindResource(WebControl.ToolTipResourceKey) as ToolTip;

            if (tt != null)
            {
                tt.Content = toolTipText;
                tt.IsOpen = true;
            }
        }

        public virtual void HideToolTip()
        {
            if (this.ToolTip != null || Application.Current == null)
                return;

            var tt = Application.Current.TryFindResource(WebControl.ToolTipResourceKey) as ToolTip;

            if (tt != null)
                tt.IsOpen = false;
        }

        public virtual void ShowWebContextMenu(WebContextMenuInfo info)
        {
            // When the presenter has its own ContextMenu, WPF shows that one.
            if (this.ContextMenu != null || Application.Current == null)
                return;

            var menu = Application.Current.TryFindResource(WebControl.ContextMenuResourceKey) as WebControlContextMenu;

            if (menu != null)
                menu.Show(this, info);
        }

        public virtual void ShowPopupMenu(WebPopupMenuInfo info)
        {
            if (Application.Current == null)
                return;

            var menu = Application.Current.TryFindResource(WebControl.PopupMenuResourceKey) as WebPopupMenu;

            if (menu != null)
                menu.Show(this, info);
        }

        public virtual void HidePopupMenu(bool cancel)
        {
            if (Application.Current == null)
                return;

            var menu = Application.Current.TryFindResource(WebControl.PopupMenuResourceKey) as WebPopupMenu;

            if (menu != null)
                menu.Hide(cancel);
        }

        public virtual void ShowCursor(Awesomium.Core.CursorType cursor)
        {
            this.Cursor = Utilities.GetCursor(cursor);
        }

        public virtual void ShowJSDialog(JavascriptDialogEventArgs e)
        {
            // Dialogs flagged NoWindow are never shown.
            if (Awesomium.Core.Utilities.FlagDefined(e.DialogFlags, JSDialogFlags.NoWindow))
                return;

            MessageBoxResult result = MessageBox.Show(e.Message, String.Format("Awesomium.NET - {0}", e.FrameURL),
                Utilities.GetMessageBoxButton(e.DialogFlags), Utilities.GetMessageBoxImage(e.DialogFlags));

            // Only an OK result clears Cancel.
            if (result == MessageBoxResult.OK)
                e.Cancel = false;
        }

        // Like WebViewHost, the presenter has no dialogs of its own for these; a WebControl has.
        void IWebViewPresenter.ShowLoginDialog(LoginRequestEventArgs e)
        {
            throw new NotSupportedException();
        }

        void IWebViewPresenter.ShowChooseFilesDialog(FileDialogEventArgs e)
        {
            throw new NotSupportedException();
        }

        void IWebViewPresenter.ShowDownloadDialog(DownloadEventArgs e)
        {
            throw new NotSupportedException();
        }

        void IWebViewPresenter.ShowCertificateErrorDialog(CertificateErrorEventArgs e)
        {
            throw new NotSupportedException();
        }

        void IWebViewPresenter.ShowWebPageInfo(WebPageInfo info)
        {
            throw new NotSupportedException();
        }

        void IWebViewPresenter.Print()
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
