using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Awesomium.Core;

namespace Awesomium.Windows.Controls
{
    /// <summary>
    /// Displays web content in a WPF application. The control wraps an offscreen
    /// <see cref="WebView"/>, presents it (<see cref="IWebViewPresenter"/>), draws its pixels
    /// through an <see cref="ImageSurface"/> and injects the WPF input it receives.
    /// </summary>
    [Description("Displays web content in a WPF application.")]
    [DefaultProperty("Source")]
    public partial class WebControl : Control, IWebView, IWebViewPresenter, IDisposable
    {
        #region Fields

        // The size given to the view before the control is laid out; the first layout resizes it.
        private const int DEFAULT_VIEW_SIZE = 100;

        private WebView view;
        private ImageSurface surface;
        private bool isCreatingView;
        private bool isUpdatingSource;
        private bool isDisposed;
        private WebSession session;
        private WebSessionProvider sessionProvider;

        #endregion

        #region Resource Keys

        /// <summary>
        /// The key of the application or theme <see cref="System.Windows.Controls.ToolTip"/> that
        /// shows the tooltips of web pages.
        /// </summary>
        public static readonly ComponentResourceKey ToolTipResourceKey =
            new ComponentResourceKey(typeof(WebControl), "ToolTip");

        /// <summary>
        /// The key of the application or theme <see cref="WebControlContextMenu"/> shown when a
        /// page asks for its context menu.
        /// </summary>
        public static readonly ComponentResourceKey ContextMenuResourceKey =
            new ComponentResourceKey(typeof(WebControl), "ContextMenu");

        /// <summary>
        /// The key of the application or theme <see cref="WebPopupMenu"/> that lists the options
        /// of a drop-down (select) element of a page.
        /// </summary>
        public static readonly ComponentResourceKey PopupMenuResourceKey =
            new ComponentResourceKey(typeof(WebControl), "PopupMenu");

        #endregion

        #region Dependency Properties

        /// <summary>
        /// The key of the read-only <see cref="IsLiveProperty"/>; hosts of views override its
        /// metadata.
        /// </summary>
        internal static readonly DependencyPropertyKey IsLivePropertyKey =
            DependencyProperty.RegisterReadOnly("IsLive", typeof(bool), typeof(WebControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="IsLive"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsLiveProperty = IsLivePropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the <see cref="Source"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(Uri), typeof(WebControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    new PropertyChangedCallback(OnSourceChanged)));

        static WebControl()
        {
            // The control takes the keyboard focus, so key and text input reach the page.
            FocusableProperty.OverrideMetadata(typeof(WebControl), new FrameworkPropertyMetadata(true));
        }

        #endregion

        #region Ctors

        /// <summary>
        /// Creates the control. Its offscreen view is created once the control is initialized, so
        /// the session and the address set in XAML are those of the view. In a designer no view
        /// is created.
        /// </summary>
        public WebControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // The dispatcher's timer drives the core's updates in a WPF application.
            UpdateTimer.Start();
            WebControlCommands.InitializeCommandBindings(this, this);
        }

        #endregion

        #region View

        private void CreateView()
        {
            if (view != null || isDisposed || DesignerProperties.GetIsInDesignMode(this))
                return;

            // Without a provider the view is created in the default session.
            if (sessionProvider != null)
                session = sessionProvider.ProvideValue();

            WebCore.CreatingSurface += OnCreatingSurface;

            // The surface is asked for while the view is created, before the field is set.
            isCreatingView = true;

            try
            {
                view = WebCore.CreateWebView(DEFAULT_VIEW_SIZE, DEFAULT_VIEW_SIZE, session);
            }
            finally
            {
                isCreatingView = false;
            }

            view.Presenter = this;
            view.PropertyChanged += OnViewPropertyChanged;
            view.Disposed += OnViewDisposed;
            AttachViewEvents();

            // The view raised its own InitializeView before the control could subscribe.
            OnViewInitializeView(view, new WebViewEventArgs(WebViewEventType.InitializeView));
            SetValue(IsLivePropertyKey, view.IsLive);
            ResizeView();

            if (Source != null)
                view.Source = Source;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets if the view is created and its render process runs.
        /// </summary>
        [Browsable(false)]
        public bool IsLive
        {
            get { return (bool)GetValue(IsLiveProperty); }
        }

        /// <summary>
        /// Gets or sets the address of the page shown; setting it loads the address.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the address of the page shown.")]
        public Uri Source
        {
            get { return (Uri)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, ToWebURL(value)); }
        }

        /// <summary>
        /// Gets the session of the view; before the view is created, the session it will be
        /// created in (null for the default session).
        /// </summary>
        [Browsable(false)]
        public WebSession WebSession
        {
            get { return view != null ? view.WebSession : session; }
        }

        /// <summary>
        /// Gets or sets the provider that gives the view its session when it is created. It can be
        /// set only before the view is created (in XAML, or before the control is initialized).
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the provider that gives the view its session when it is created.")]
        public WebSessionProvider WebSessionProvider
        {
            get { return sessionProvider; }
            set
            {
                if (view != null)
                    throw new InvalidOperationException("The session of a view can be set only before the view is created.");

                sessionProvider = value;
            }
        }

        /// <summary>
        /// Gets if <see cref="Dispose"/> was called.
        /// </summary>
        [Browsable(false)]
        public bool IsDisposed
        {
            get { return isDisposed; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Destroys the view and releases the surface.
        /// </summary>
        public void Dispose()
        {
            if (isDisposed)
                return;

            isDisposed = true;
            ReleaseView(true);
        }

        /// <summary>
        /// Lets go of the view, destroying it when <paramref name="destroyView"/> is set (it is
        /// not when the core destroyed it already, at shutdown), and of the surface.
        /// </summary>
        private void ReleaseView(bool destroyView)
        {
            WebCore.CreatingSurface -= OnCreatingSurface;

            if (view != null)
            {
                view.PropertyChanged -= OnViewPropertyChanged;
                view.Disposed -= OnViewDisposed;
                DetachViewEvents();

                if (destroyView)
                    view.Dispose();

                view = null;
            }

            if (surface != null)
            {
                surface.Initialized -= OnSurfaceInitialized;
                surface.Dispose();
                surface = null;
            }

            SetValue(IsLivePropertyKey, false);
            InvalidateVisual();
        }

        private static WebURL ToWebURL(Uri url)
        {
            if (url == null)
                return null;

            return url as WebURL ?? WebURL.Create(url.OriginalString);
        }

        /// <summary>
        /// The factor from layout units to the view's pixels: the device transform when
        /// <see cref="WebControlService.GetAdjustToDpi"/> is set, otherwise identity.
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

        private void ResizeView()
        {
            // Before the first layout the view keeps its initial size.
            if (view == null || !view.IsLive || ActualWidth <= 0 || ActualHeight <= 0)
                return;

            Matrix transform = GetDeviceTransform();
            int width = Math.Max(1, (int)Math.Ceiling(ActualWidth * transform.M11));
            int height = Math.Max(1, (int)Math.Ceiling(ActualHeight * transform.M22));

            if (width != view.Width || height != view.Height)
                view.Resize(width, height);
        }

        #endregion

        #region Event Handlers

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (WebControl)d;
            var url = e.NewValue as Uri;

            // A change that comes from the view itself is not loaded again; null loads nothing, and
            // neither does a view that is gone (it loads Source when it is created).
            if (control.isUpdatingSource || control.view == null || !control.view.IsLive || url == null)
                return;

            control.view.Source = url;
        }

        private void OnViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Source":
                    isUpdatingSource = true;

                    try
                    {
                        // SetCurrentValue keeps a binding on the property in place.
                        SetCurrentValue(SourceProperty, ToWebURL(view.Source));
                    }
                    finally
                    {
                        isUpdatingSource = false;
                    }
                    break;

                case "IsLive":
                    SetValue(IsLivePropertyKey, view.IsLive);
                    ResizeView();
                    break;
            }

            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(e.PropertyName));
        }

        private void OnViewDisposed(object sender, EventArgs e)
        {
            // The core destroys its views when it shuts down.
            ReleaseView(false);
        }

        private void OnCreatingSurface(object sender, CreateSurfaceEventArgs e)
        {
            // Only this control's view is answered, and only when no other handler answered.
            if (e.Surface != null || !(e.View == view || (view == null && isCreatingView)))
                return;

            // One surface serves the view for its life: a new size recreates only its bitmap.
            if (surface == null)
            {
                surface = new ImageSurface(GetDeviceTransform());
                surface.Initialized += OnSurfaceInitialized;
            }

            e.Surface = surface;
        }

        private void OnSurfaceInitialized(object sender, SurfaceInitializedEventArgs e)
        {
            // A new bitmap was made; later paints update it in place.
            InvalidateVisual();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Creates the view once the control is initialized: after its XAML was read, or when a
        /// control made in code gets a parent.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            CreateView();
        }

        /// <summary>
        /// Gives the view the new size, in device pixels when the DPI is followed.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            ResizeView();
        }

        /// <summary>
        /// Draws the view's image over the whole control.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            if (Background != null)
                drawingContext.DrawRectangle(Background, null, new Rect(RenderSize));

            ImageSource image = surface != null ? surface.Image : null;

            if (image != null)
                drawingContext.DrawImage(image, new Rect(RenderSize));
            else if (DesignerProperties.GetIsInDesignMode(this) && WebControlService.GetShowDesignTimeLogo(this))
                DrawDesignTimeLogo(drawingContext);
        }

        /// <summary>
        /// Marks the place of the control in a designer, where it has no view: the product name,
        /// centred.
        /// </summary>
        private void DrawDesignTimeLogo(DrawingContext drawingContext)
        {
            var text = new FormattedText("Awesomium.NET", System.Globalization.CultureInfo.CurrentUICulture,
                FlowDirection, new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), 24,
                Foreground ?? Brushes.Gray, VisualTreeHelper.GetDpi(this).PixelsPerDip);

            drawingContext.DrawText(text, new Point(
                Math.Max(0, (ActualWidth - text.Width) / 2), Math.Max(0, (ActualHeight - text.Height) / 2)));
        }

        #endregion
    }
}
