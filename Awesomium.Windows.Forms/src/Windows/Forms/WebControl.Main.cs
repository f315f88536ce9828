#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Awesomium.Core;
using Awesomium.Core.Data;

#endregion

namespace Awesomium.Windows.Forms
{
    /// <summary>
    /// Represents a Windows Forms control that wraps an Awesomium web-view. The native view is
    /// created with the control's handle, in the session a <see cref="WebSessionProvider"/> (or
    /// the core's default) gives it, and destroyed with the control.
    /// </summary>
    [ToolboxItem(true)]
    [DefaultProperty("Source")]
    [DefaultEvent("DocumentReady")]
    public partial class WebControl : Control, IWebView, IWebViewInternal, IWebViewListener,
        INotifyPropertyChanged, IServiceProvider
    {
        #region Fields

        // Backing fields of the events of WebControl.cs, in that file's order.
        private WebViewEventHandler nativeViewInitialized;
        private WindowCloseEventHandler windowClose;
        private JavascriptDialogEventHandler showJavascriptDialog;
        private PrintOperationEventHandler printing;
        private JavascriptRequestEventHandler javascriptRequest;
        private JavascriptMessageEventHandler javascriptMessage;
        private TitleChangedEventHandler titleChanged;

        // Further handler lists dropped with the view (ReleaseViewResources).
        private WebViewEventHandler initializeView;
        private WebViewEventHandler processCreated;
        private WebViewEventHandler unusedViewEvent;
        private PropertyChangedEventHandler propertyChanged;

        private Uri certificateErrorUrl;
        private Uri pendingDownloadUrl;
        private Dictionary<Type, object> services;
        private NativeHandle instance;
        private WebPreferences preferences;
        private bool isViewInitialized;
        private IntPtr temporaryWindow;
        private bool isPdfJSEnabled;
        private int inspectedView;
        private bool isSynchronousJSContext;
        private bool isInSyncMessageDispatcher;
        private JavascriptHelper javascriptHelper;
        private NavigationInterceptor navigationInterceptor;
        private Dictionary<uint, string> globalJavascriptObjects;
        private Dictionary<FileRequest, JSObject> pdfJSObjects;
        private Dictionary<int, JSWindowOpenSpecs> pendingWindowOpen;
        private int downloadIdentifier;
        private bool destructionRequested;
        private bool isSyncMessageTimeoutReset;
        private bool isModalContext;
        private bool isExpectingCertificateResponse;
        private AweRect openPopupBounds;
        private AweRect lastInputPoint;
        private bool userClosedPopup;
        private WebContextMenuInfo? temporaryContextData;
        private Dictionary<string, Action> domReadyCallbacks;
        private bool isUIReady;
        private bool isRunningUIReady;
        private Dictionary<string, JSFunctionDelegate> localMethodHandlers;
        private Dictionary<string, JSFunctionDelegate> remoteMethodHandlers;
        private PropertyDescriptorCollection designerProperties;
        private static Attribute[] hiddenAttributes;
        private static Attribute[] nonBrowsableAttributes;
        private bool isProcessCreated;
        private string loadedUrl;

        private WebSession session;
        private WebViewType viewType;
        private int identifier;
        private DateTime creationTime;
        private ViewInput processInput;
        private NavigationInfo navigationInfo;
        private bool isRendering;
        private bool isSourceView;
        private bool isJSEnabled;
        private bool isCrashed;
        private bool isDocumentReady;
        private bool isNavigating;
        private bool isResponsive;
        private bool isPrinting;
        private bool hasTitle;
        private string title;
        private string html;
        private string toolTipText;
        private Uri targetURL;
        private Uri source;
        private Selection selection;
        private WebContextMenuInfo latestContextData;
        private CertError currentCertificateError;
        private TerminationStatus terminationStatus;
        private int synchronousMessageTimeout;
        private IntPtr nativeView;
        private IWebView parentView;
        private IWebViewPresenter presenter;
        private ISurface surface;
        private List<int> downloads;

        // One timer of the UI thread updates the core for every control.
        private static Timer updateTimer;

        private ToolTip toolTip;
        private WebControlContextMenu contextMenu;
        private WebPopupMenu popupMenu;
        private WindowProcHelper windowProcHelper;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WebControl"/> class. The native view is
        /// created when the control's handle is created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable |
                ControlStyles.ResizeRedraw, true);

            creationTime = DateTime.Now;
            viewType = WebViewType.Offscreen;
            processInput = ViewInput.All;
            navigationInfo = NavigationInfo.Normal;
            isRendering = true;
            isJSEnabled = true;
            isResponsive = true;
            title = string.Empty;
            selection = Selection.Empty;
            latestContextData = WebContextMenuInfo.Empty;
            services = new Dictionary<Type, object>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the presenter that may show the view's user interface on behalf of the
        /// control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWebViewPresenter Presenter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return presenter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (presenter == value)
                    return;

                presenter = value;
                RaisePropertyChanged("Presenter");
            }
        }

        /// <summary>
        /// Gets the unique identifier of the view (0 until the native view exists).
        /// </summary>
        [Browsable(false)]
        public int Identifier
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return identifier; }
        }

        /// <summary>
        /// Gets the id of the process that renders the view.
        /// </summary>
        [Browsable(false)]
        public int ProcessId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLive ? NativeGetProcessId((HandleRef)instance) : 0; }
        }

        /// <summary>
        /// Gets the handle of the process that renders the view.
        /// </summary>
        [Browsable(false)]
        public IntPtr ProcessHandle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLive ? NativeGetProcessHandle((HandleRef)instance) : IntPtr.Zero; }
        }

        /// <summary>
        /// Gets or sets the session of the view. It can be set only before the native view is
        /// created (a <see cref="WebSessionProvider"/> does this from <see cref="IWebView.InitializeView"/>).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WebSession WebSession
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (session == null && !instance.IsEmpty)
                    session = WebCore.CoerceWebSession(this);

                return session;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (session == value)
                    return;

                if (!instance.IsEmpty)
                    throw new InvalidOperationException(CoreResources.ERR_ViewWrapped);

                session = value;
                if (session != null)
                {
                    isJSEnabled = session.IsJavascriptEnabled;
                    isPdfJSEnabled = session.IsPdfJSEnabled;
                    // The provider's mark lasts only for this assignment.
                    session.IsSetByProvider = false;
                }

                RaisePropertyChanged("WebSession");
            }
        }

        /// <summary>
        /// Gets or sets the kinds of input the control passes to the view.
        /// </summary>
        [DefaultValue(ViewInput.All)]
        public ViewInput ProcessInput
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return processInput; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (processInput == value)
                    return;

                processInput = value;
                RaisePropertyChanged("ProcessInput");
            }
        }

        /// <summary>
        /// Gets the native window of a windowed view.
        /// </summary>
        [Browsable(false)]
        public IntPtr NativeWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLive && ViewType == WebViewType.Window ? NativeGetWindow((HandleRef)instance) : IntPtr.Zero; }
        }

        /// <summary>
        /// Gets or sets the window that hosts a windowed view. Before the view is initialized the
        /// value is applied with the other queued settings.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntPtr ParentWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return instance.IsEmpty ? IntPtr.Zero : NativeGetParentWindow((HandleRef)instance); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (instance.IsEmpty)
                    throw new InvalidOperationException(CoreResources.ERR_InvalidWebView);

                if (!isUIReady)
                {
                    IntPtr parent = value;
                    OnDOMReady("ParentWindow", () => ApplyParentWindow(parent));

                    if (IsProcessCreated)
                        OnUIReady();
                    return;
                }

                ApplyParentWindow(value);
            }
        }

        /// <summary>
        /// Gets or sets whether the view renders.
        /// </summary>
        [DefaultValue(true)]
        public bool IsRendering
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isRendering; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (isRendering == value)
                    return;

                isRendering = value;

                if (!isUIReady)
                    OnDOMReady("IsRendering", ApplyRendering);
                else
                    ApplyRendering();

                RaisePropertyChanged("IsRendering");
            }
        }

        /// <summary>
        /// Gets or sets whether the view's background is transparent.
        /// </summary>
        [DefaultValue(false)]
        public bool IsTransparent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !instance.IsEmpty && NativeIsTransparent((HandleRef)instance); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (instance.IsEmpty)
                {
                    bool transparent = value;
                    OnDOMReady("IsTransparent", () => IsTransparent = transparent);
                    return;
                }

                if (IsTransparent == value)
                    return;

                NativeSetTransparent((HandleRef)instance, value);
                RaisePropertyChanged("IsTransparent");
            }
        }

        /// <summary>
        /// Gets or sets the kind of the view; it can be changed only before the view is created.
        /// </summary>
        [DefaultValue(WebViewType.Offscreen)]
        public WebViewType ViewType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return viewType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (viewType == value)
                    return;

                if (!instance.IsEmpty)
                    throw new InvalidOperationException(CoreResources.ERR_ViewWrapped);

                viewType = value;
                RaisePropertyChanged("ViewType");
            }
        }

        /// <summary>
        /// Gets whether the native view exists and has not crashed.
        /// </summary>
        [Browsable(false)]
        public bool IsLive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !instance.IsEmpty && !IsDisposed && !IsCrashed; }
        }

        /// <summary>
        /// Gets whether the process of the view has crashed.
        /// </summary>
        [Browsable(false)]
        public bool IsCrashed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isCrashed || (!instance.IsEmpty && NativeMethods.WebView_IsCrashed((HandleRef)instance)); }
        }

        /// <summary>
        /// Gets whether the process of the view answers.
        /// </summary>
        [Browsable(false)]
        public bool IsResponsive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isResponsive; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (isResponsive == value)
                    return;

                isResponsive = value;
                RaisePropertyChanged("IsResponsive");
            }
        }

        /// <summary>
        /// Gets how the process of the view ended after a crash.
        /// </summary>
        [Browsable(false)]
        public TerminationStatus TerminationStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return terminationStatus; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (terminationStatus == value)
                    return;

                terminationStatus = value;
                RaisePropertyChanged("TerminationStatus");
            }
        }

        /// <summary>
        /// Gets whether the main document of the page is ready.
        /// </summary>
        [Browsable(false)]
        public bool IsDocumentReady
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDocumentReady; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (isDocumentReady == value)
                    return;

                isDocumentReady = value;
                RaisePropertyChanged("IsDocumentReady");
            }
        }

        /// <summary>
        /// Gets whether the main frame is navigating.
        /// </summary>
        [Browsable(false)]
        public bool IsNavigating
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isNavigating; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (isNavigating == value)
                    return;

                isNavigating = value;
                RaisePropertyChanged("IsNavigating");
            }
        }

        /// <summary>
        /// Gets whether the view is loading.
        /// </summary>
        [Browsable(false)]
        public bool IsLoading
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLive && NativeIsLoading((HandleRef)instance); }
        }

        /// <summary>
        /// Gets whether the view is printing.
        /// </summary>
        [Browsable(false)]
        public bool IsPrinting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isPrinting; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (isPrinting == value)
                    return;

                isPrinting = value;
                RaisePropertyChanged("IsPrinting");
            }
        }

        /// <summary>
        /// Gets whether Javascript is enabled in the view.
        /// </summary>
        [Browsable(false)]
        public bool IsJavascriptEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isJSEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (isJSEnabled == value)
                    return;

                isJSEnabled = value;
                RaisePropertyChanged("IsJavascriptEnabled");
            }
        }

        /// <summary>
        /// Gets or sets whether the view shows the source of its pages.
        /// </summary>
        [DefaultValue(false)]
        public bool IsSourceView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isSourceView; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (isSourceView == value)
                    return;

                isSourceView = value;
                RaisePropertyChanged("IsSourceView");

                Uri current = Source;
                if (IsLive && current != null && current != WebURL.Blank)
                    OnLoad(current);
            }
        }

        /// <summary>
        /// Gets or sets the address of the page. Before the view exists the address is kept and
        /// loaded when it is created.
        /// </summary>
        [DefaultValue(null)]
        public Uri Source
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return instance.IsEmpty ? source : (Uri)NativeGetUrl((HandleRef)instance); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                if (instance.IsEmpty)
                {
                    source = value;
                    RaisePropertyChanged("Source");
                    return;
                }

                if (UriEquals(Source, value))
                    return;

                VerifyLiveView();
                OnLoad(value);
            }
        }

        /// <summary>
        /// Gets the surface the view paints to (offscreen views).
        /// </summary>
        [Browsable(false)]
        public ISurface Surface
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return surface; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (surface == value)
                    return;

                surface = value;
                RaisePropertyChanged("Surface");
            }
        }

        /// <summary>
        /// Gets the title of the page.
        /// </summary>
        [Browsable(false)]
        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return title; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                // A null title falls back to the page's own title, if any.
                string newTitle = value ?? (IsLive ? (string)NativeGetTitle((HandleRef)instance) : null) ?? string.Empty;
                HasTitle = newTitle.Length > 0;

                if (string.Equals(title, newTitle))
                    return;

                title = newTitle;
                RaisePropertyChanged("Title");
                OnTitleChanged(new TitleChangedEventArgs(title));
            }
        }

        /// <summary>
        /// Gets whether the page has a title.
        /// </summary>
        [Browsable(false)]
        public bool HasTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return hasTitle; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (hasTitle == value)
                    return;

                hasTitle = value;
                RaisePropertyChanged("HasTitle");
            }
        }

        /// <summary>
        /// Gets or sets the zoom of the page in percent (10 to 500).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Zoom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLive ? NativeGetZoom((HandleRef)instance) : 100; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value < 10 || value > 500)
                    throw new ArgumentOutOfRangeException("value", (string)GetInvalidZoomMessage());

                VerifyLiveView();

                if (Zoom == value)
                    return;

                NativeMethods.WebView_SetZoom((HandleRef)instance, value);
                RaisePropertyChanged("Zoom");
            }
        }

        /// <summary>
        /// Gets the kind of the focused element of the page.
        /// </summary>
        [Browsable(false)]
        public FocusedElementType FocusedElementType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLive ? (FocusedElementType)NativeMethods.WebView_focused_element_type((HandleRef)instance) : default(FocusedElementType); }
        }

        /// <summary>
        /// Gets the time the control was created.
        /// </summary>
        [Browsable(false)]
        public DateTime CreationTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return creationTime; }
        }

        /// <summary>
        /// Gets the data of the latest context menu request.
        /// </summary>
        [Browsable(false)]
        public WebContextMenuInfo LatestContextData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return latestContextData; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                latestContextData = value;
                RaisePropertyChanged("LatestContextData");
            }
        }

        /// <summary>
        /// Gets the address of the link under the mouse.
        /// </summary>
        [Browsable(false)]
        public Uri TargetURL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return targetURL; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (UriEquals(targetURL, value))
                    return;

                targetURL = value;
                RaisePropertyChanged("TargetURL");
            }
        }

        /// <summary>
        /// Gets the text of the tooltip the page asks for.
        /// </summary>
        [Browsable(false)]
        public string ToolTipText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return toolTipText; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (string.Equals(toolTipText, value))
                    return;

                toolTipText = value;
                RaisePropertyChanged("ToolTipText");
            }
        }

        /// <summary>
        /// Gets the current selection of the page.
        /// </summary>
        [Browsable(false)]
        public Selection Selection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (selection == value)
                    return;

                selection = value;
                RaisePropertyChanged("Selection");
            }
        }

        /// <summary>
        /// Gets the HTML of the page.
        /// </summary>
        [Browsable(false)]
        public string HTML
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return html ?? string.Empty; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (string.Equals(html, value))
                    return;

                html = value;
                RaisePropertyChanged("HTML");
            }
        }

        /// <summary>
        /// Gets or sets how much the title tells of navigation.
        /// </summary>
        [DefaultValue(NavigationInfo.Normal)]
        public NavigationInfo NavigationInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isCrashed ? NavigationInfo.Crashed : navigationInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == NavigationInfo.Crashed)
                    throw new ArgumentOutOfRangeException("value");

                if (navigationInfo == value)
                    return;

                navigationInfo = value;
                RaisePropertyChanged("NavigationInfo");
            }
        }

        /// <summary>
        /// Gets the certificate error of the current page.
        /// </summary>
        [Browsable(false)]
        public CertError CurrentCertificateError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return currentCertificateError; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (currentCertificateError == value)
                    return;

                currentCertificateError = value;
                RaisePropertyChanged("CurrentCertificateError");
            }
        }

        /// <summary>
        /// Gets or sets the time in milliseconds the view waits for synchronous Javascript
        /// messages.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SynchronousMessageTimeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return synchronousMessageTimeout; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (synchronousMessageTimeout == value)
                    return;

                synchronousMessageTimeout = value;

                if (IsLive)
                    NativeMethods.WebView_set_sync_message_timeout((HandleRef)instance, value);

                RaisePropertyChanged("SynchronousMessageTimeout");
            }
        }

        /// <summary>
        /// Gets the view that opened this one, if any.
        /// </summary>
        [Browsable(false)]
        public IWebView ParentView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return parentView; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (parentView == value)
                    return;

                parentView = value;
                RaisePropertyChanged("ParentView");
            }
        }

        /// <summary>
        /// Whether the certificate of the page came from the cache for its DNS name; a new load
        /// clears it.
        /// </summary>
        internal bool UsesCachedCertificateForDnsName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// The native view as the engine knows it (the native window of a windowed view).
        /// </summary>
        internal IntPtr NativeView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Utilities.IsZero(nativeView) ? NativeWindow : nativeView; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { nativeView = value; }
        }

        #endregion

        #region Methods

        #region View Creation

        /// <summary>
        /// Creates the native view in the session given by <see cref="IWebView.InitializeView"/>'s handlers
        /// (or the default one), registers the control as its listener and loads
        /// <see cref="Source"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateView()
        {
            if (!instance.IsEmpty || InDesigner || IsDisposed)
                return;

            // A WebSessionProvider hooked to this event gives the session now.
            OnInitializeView(new WebViewEventArgs(WebViewEventType.InitializeView));

            IntPtr view = WebCore.CreateViewInstance(ClientSize.Width, ClientSize.Height, session, viewType);
            Instance = ToNativeHandle(view, this);
            identifier = Utilities.GetViewId(view);
            synchronousMessageTimeout = NativeGetSyncMessageTimeout((HandleRef)instance);

            if (session == null)
                session = WebCore.CoerceWebSession(this);

            if (session != null)
            {
                isJSEnabled = session.IsJavascriptEnabled;
                isPdfJSEnabled = session.IsPdfJSEnabled;
            }

            StartUpdateTimer();
            EnsureCollections();
            navigationInterceptor = new NavigationInterceptor();
            NavigationController.RegisterInterceptor(identifier, navigationInterceptor);
            CheckViewType();

            if (viewType == WebViewType.Window && Utilities.IsWindows)
            {
                ParentWindow = Handle;
            }

            Uri start = source;
            source = null;

            if (start != null)
                OnLoad(start);
        }

        /// <summary>
        /// Brings the view's helpers back for a (re)started render process and applies the
        /// settings queued before the view was initialized.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeView(IWebViewInternal view)
        {
            bool recovered = isCrashed;
            isCrashed = false;
            identifier = Utilities.GetViewId(instance.Handle);
            view.InitializeJSMethodLists();

            if (recovered)
            {
                if (javascriptHelper == null)
                    javascriptHelper = new JavascriptHelper(this);

                JSMethodHandler.AddListener(this);

                if (navigationInterceptor != null)
                    NavigationController.RegisterInterceptor(identifier, navigationInterceptor);

                RaisePropertyChanged("IsLive");
                RaisePropertyChanged("NavigationInfo");
            }

            OnUIReady();
        }

        /// <summary>
        /// Raises <see cref="ProcessCreated"/> once the control has taken the new process in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleProcessCreated()
        {
            if (IsProcessCreated || instance.IsEmpty)
                return;

            OnProcessCreated();
            OnProcessCreated(new WebViewEventArgs(WebViewEventType.ProcessCreated));
        }

        /// <summary>
        /// Readies a crashed view to be rebuilt when the engine starts its process again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RebuildView()
        {
            isCrashed = true;
            isUIReady = false;
            IsViewInitialized = false;

            if (navigationInterceptor != null)
                NavigationController.UnregisterInterceptor(navigationInterceptor);

            JSMethodHandler.RemoveListener(this);
            RaisePropertyChanged("IsLive");
            RaisePropertyChanged("NavigationInfo");
        }

        /// <summary>
        /// Starts the timer that lets the core deliver its events on the UI thread, every
        /// AutoUpdatePeriod milliseconds, until the core shuts down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void StartUpdateTimer()
        {
            if (updateTimer == null)
            {
                updateTimer = new Timer();
                updateTimer.Interval = Math.Max(1, GetConfiguration().AutoUpdatePeriod);
                updateTimer.Tick += OnUpdateTimerTick;
                WebCore.StopTimer += OnCoreStopTimer;
            }

            if (!updateTimer.Enabled)
                updateTimer.Start();

            WebCore.IsTechnologyUpdateEnabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnUpdateTimerTick(object sender, EventArgs e)
        {
            // An update already under way (a handler that pumps messages) is not entered again.
            if (IsCoreShuttingDown() || GetCoreUpdateState() != WebCoreUpdateState.NotUpdating)
                return;

            CoreUpdateThunk();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnCoreStopTimer(object sender, CancelEventArgs e)
        {
            WebCore.StopTimer -= OnCoreStopTimer;

            if (updateTimer == null)
                return;

            updateTimer.Stop();
            updateTimer.Dispose();
            // The next control builds a new timer with the period of the core it starts.
            updateTimer = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyParentWindow(IntPtr value)
        {
            if (instance.IsEmpty || ParentWindow == value)
                return;

            NativeSetParentWindow((HandleRef)instance, value);

            // The temporary host is no longer needed once the view has a parent of its own.
            if (!Utilities.IsZero(TemporaryWindow) && TemporaryWindow != value)
            {
                IntPtr window = TemporaryWindow;
                TemporaryWindow = IntPtr.Zero;
                Utilities.DestroyTemporaryWindow(window);
            }

            RaisePropertyChanged("ParentWindow");
            RaisePropertyChanged("NativeWindow");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyRendering()
        {
            if (!IsLive)
                return;

            if (isRendering)
                NativeMethods.WebView_ResumeRendering((HandleRef)instance);
            else
                NativePauseRendering((HandleRef)instance);
        }

        /// <summary>
        /// Stops routing the view's events and Javascript calls to the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DetachView(IWebViewListener listener)
        {
            WebViewListener.RemoveListener(listener);
            JSMethodHandler.RemoveListener(listener);
        }

        /// <summary>
        /// Removes the view from the core's registry and its navigation rules.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnregisterView(IWebView view)
        {
            if (navigationInterceptor != null)
                NavigationController.UnregisterInterceptor(navigationInterceptor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisposeInterceptor(NavigationInterceptor interceptor)
        {
            DisposeNavigationInterceptor(interceptor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanAccessRenderProcess()
        {
            return WebCore.IsLive && IsLive;
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Loads <paramref name="url"/> in the view, also when it is the current address. Before
        /// the view exists the address becomes <see cref="Source"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadURL(Uri url)
        {
            if (url == null)
                throw new ArgumentNullException("url");

            if (instance.IsEmpty)
            {
                Source = url;
                return;
            }

            VerifyLiveView();
            OnLoad(url);
        }

        /// <summary>
        /// Goes back one page in the history.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GoBack()
        {
            VerifyLiveView();
            NativeGoToHistoryOffset((HandleRef)instance, -1);
        }

        /// <summary>
        /// Goes forward one page in the history.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GoForward()
        {
            VerifyLiveView();
            NativeGoForward((HandleRef)instance);
        }

        /// <summary>
        /// Whether there is a page to go back to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanGoBack()
        {
            return IsLive && NativeMethods.WebView_CanGoBack((HandleRef)instance);
        }

        /// <summary>
        /// Whether there is a page to go forward to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanGoForward()
        {
            return IsLive && NativeCanGoForward((HandleRef)instance);
        }

        /// <summary>
        /// Reloads the page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reload(bool ignoreCache)
        {
            VerifyLiveView();
            NativeReload((HandleRef)instance, ignoreCache);
        }

        /// <summary>
        /// Stops loading the page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_Stop((HandleRef)instance);
            ViewInternal.IsExpectingCertificateResponse = false;
        }

        #endregion

        #region View

        /// <summary>
        /// Gives the view the keyboard focus.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FocusView()
        {
            if (!IsLive)
                return;

            NativeFocus((HandleRef)instance);
        }

        /// <summary>
        /// Takes the keyboard focus from the view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnfocusView()
        {
            if (!IsLive)
                return;

            NativeUnfocus((HandleRef)instance);
        }

        /// <summary>
        /// Asks the view for the information of its page; <see cref="ShowPageInfo"/> answers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestPageInfo()
        {
            VerifyLiveView();
            NativeMethods.WebView_RequestPageInfo((HandleRef)instance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebView.Resize(int width, int height)
        {
            if (width <= 0 || height <= 0 || !IsLive)
                return;

            NativeMethods.WebView_Resize((HandleRef)instance, width, height);
        }

        #endregion

        #region Input

        /// <summary>
        /// Moves the mouse over the view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InjectMouseMove(int x, int y)
        {
            if (!IsLive || (processInput & ViewInput.Mouse) == 0)
                return;

            lastInputPoint = new AweRect(x, y, 0, 0);
            NativeInjectMouseMove((HandleRef)instance, x, y);
        }

        /// <summary>
        /// Presses a mouse button over the view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InjectMouseDown(MouseButton button)
        {
            if (!IsLive || (processInput & ViewInput.Mouse) == 0)
                return;

            NativeInjectMouseDown((HandleRef)instance, (int)button);
        }

        /// <summary>
        /// Releases a mouse button over the view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InjectMouseUp(MouseButton button)
        {
            if (!IsLive || (processInput & ViewInput.Mouse) == 0)
                return;

            NativeMethods.WebView_InjectMouseUp((HandleRef)instance, (int)button);
        }

        /// <summary>
        /// Turns the mouse wheel over the view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InjectMouseWheel(int scrollVert, int scrollHorz)
        {
            if (!IsLive || (processInput & ViewInput.Mouse) == 0)
                return;

            NativeInjectMouseWheel((HandleRef)instance, scrollVert, scrollHorz);
        }

        /// <summary>
        /// Sends a keyboard event to the view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InjectKeyboardEvent(WebKeyboardEvent keyboardEvent)
        {
            if (!IsLive || (processInput & ViewInput.Keyboard) == 0)
                return;

            using (WebKeyboardEventImpl native = WebKeyboardEventImpl.Create(keyboardEvent))
                NativeInjectKeyboardEvent((HandleRef)instance, NativeViewModel.getCPtr(native).Handle);
        }

        #endregion

        #region Editing

        /// <summary>
        /// Copies the selection to the clipboard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Copy()
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_Copy((HandleRef)instance);
        }

        /// <summary>
        /// Cuts the selection to the clipboard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Cut()
        {
            if (!IsLive)
                return;

            NativeCut((HandleRef)instance);
        }

        /// <summary>
        /// Pastes the clipboard into the focused element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Paste()
        {
            if (!IsLive)
                return;

            NativePaste((HandleRef)instance);
        }

        /// <summary>
        /// Selects everything in the page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectAll()
        {
            if (!IsLive)
                return;

            NativeSelectAll((HandleRef)instance);
        }

        /// <summary>
        /// Copies the image at the given point to the clipboard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyImageAt(int x, int y)
        {
            if (!IsLive)
                return;

            NativeCopyImageAt((HandleRef)instance, x, y);
        }

        #endregion

        #region Javascript

        /// <summary>
        /// Runs <paramref name="javascript"/> in the page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExecuteJavascript(string javascript)
        {
            if (string.IsNullOrEmpty(javascript))
                return;

            VerifyLiveView();

            if (!isJSEnabled)
                return;

            NativeMethods.WebView_ExecuteJavascript((HandleRef)instance, javascript, string.Empty);

            if (NativeMethods.PendingException.Pending)
                throw NativeMethods.PendingException.Retrieve();
        }

        /// <summary>
        /// Runs <paramref name="javascript"/> in the page and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSValue ExecuteJavascriptWithResult(string javascript)
        {
            VerifyLiveView();

            if (!isJSEnabled)
                throw new InvalidOperationException((string)GetJSDisabledMessage());

            JSValue value = new JSValue(NativeExecuteJavascriptWithResult((HandleRef)instance, javascript ?? string.Empty, string.Empty), true);

            if (NativeMethods.PendingException.Pending)
                throw NativeMethods.PendingException.Retrieve();

            return value;
        }

        /// <summary>
        /// Creates a global Javascript object of the page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSValue CreateGlobalJavascriptObject(string objectName)
        {
            if (string.IsNullOrEmpty(objectName))
                throw new ArgumentNullException("objectName");

            VerifyLiveView();

            if (!isJSEnabled)
                throw new InvalidOperationException((string)GetJSDisabledMessage());

            JSValue value = new JSValue(NativeCreateGlobalJavascriptObject((HandleRef)instance, objectName), true);

            if (value.IsObject)
                ViewInternal.GlobalJavascriptObjects[((JSObject)value).RemoteId] = objectName;

            return value;
        }

        #endregion

        #region Answers

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectPopupMenuItem(int itemIndex)
        {
            userClosedPopup = false;

            if (!IsLive)
                return;

            CallDidSelectPopupMenuItem((HandleRef)instance, itemIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidChooseFiles(string[] files, bool shouldWriteFiles)
        {
            if (!IsLive)
                return;

            // The engine is always answered, with an empty list when nothing was chosen.
            using (WebStringArray native = new WebStringArray())
            {
                if (files != null)
                {
                    foreach (string file in files)
                        native.Push(file);
                }

                CallNativeDidChooseFiles((HandleRef)instance, NativeViewModel.getCPtr(native).Handle, shouldWriteFiles);
            }

            if (NativeMethods.PendingException.Pending)
                throw NativeMethods.PendingException.Retrieve();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelLogin(int requestId)
        {
            if (!IsLive)
                return;

            CallDidCancelLogin((HandleRef)instance, requestId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidChooseDownloadPath(int downloadId, string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("path");

            if (downloads != null)
                downloads.Remove(downloadId);

            if (!IsLive)
                return;

            NativeDidChooseDownloadPath((HandleRef)instance, downloadId, path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelDownload(int downloadId)
        {
            if (downloads != null)
                downloads.Remove(downloadId);

            if (!IsLive)
                return;

            NativeDidCancelDownload((HandleRef)instance, downloadId);
        }

        /// <summary>
        /// The address of the PDF viewer page for a PDF file the view would otherwise download.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Uri OnSaveFile(string fileName, Uri url)
        {
            return (Uri)CreatePdfViewerRequestQuery(this, fileName, url);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static HandleRef GetViewPointer(NativeHandle view)
        {
            return ToHandleRef(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void NativeShowContextMenu(HandleRef view, int requestId)
        {
            NativeMethods.WebView_ShowContextMenu(view, requestId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void NativeLoadPageFinished(HandleRef view, int result, string url)
        {
            NativeMethods.WebView_LoadPageFinished(view, result, url);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnViewNew(ChildWebView childView)
        {
            if (childView != null)
                childView.DestroyTemporaryWindow();
        }

        /// <summary>
        /// Gets the global object of the page once the page helper is connected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Global InitJSInterop(JIFDelegate jifDelegate)
        {
            return jifDelegate != null ? jifDelegate.GetGlobal() : null;
        }

        #endregion

        #region Built-in Dialogs

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ISurface CreateDefaultSurface(CreateSurfaceEventArgs e)
        {
            // A windowed view paints its own native window.
            if (ViewType == WebViewType.Window)
                return null;

            Surface = new ControlSurface(this);
            return Surface;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowJSDialog(JavascriptDialogEventArgs e)
        {
            JSDialogFlags flags = GetDialogFlags(e);

            if (IsDialogFlagDefined(flags, JSDialogFlags.HasPromptField))
            {
                using (PromptForm form = new PromptForm(e))
                    SetCancel(e, ShowFormDialog(form, this) != DialogResult.OK);
                return;
            }

            MessageBoxButtons buttons = IsDialogFlagDefined(flags, JSDialogFlags.HasCancelButton)
                ? MessageBoxButtons.OKCancel
                : MessageBoxButtons.OK;
            DialogResult result = ShowMessageBox(GetDialogMessage(e), Title, buttons, GetDialogIcon(flags));
            SetCancel(e, result == DialogResult.Cancel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowPopup(PopupMenuEventArgs e)
        {
            if (popupMenu == null)
                popupMenu = new WebPopupMenu();

            userClosedPopup = false;
            ShowPopupMenu(popupMenu, this, this, GetPopupMenuInfo(e));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HidePopup(bool cancel)
        {
            if (popupMenu != null && popupMenu.Visible)
                popupMenu.Hide(cancel);
            else if (cancel)
                OnDidCancelPopupMenu();

            openPopupBounds = AweRect.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowChooseFilesDialog(FileDialogEventArgs e)
        {
            WebFileChooserMode mode = GetFileChooserMode(e);

            if (mode == WebFileChooserMode.OpenFolder)
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    SetFolderDescription(dialog, e.Title ?? string.Empty);

                    if (ShowCommonDialog(dialog, this) == DialogResult.OK)
                        SetSelectedFiles(e, new string[] { (string)GetSelectedPath(dialog) });
                    else
                        SetCancel(e, true);
                }
            }
            else
            {
                using (FileDialog dialog = mode == WebFileChooserMode.Save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
                {
                    if (!string.IsNullOrEmpty(e.Title))
                        SetFileDialogTitle(dialog, e.Title);

                    dialog.FileName = e.DefaultFileName ?? string.Empty;

                    if (mode == WebFileChooserMode.OpenMultiple)
                        SetMultiselect(dialog, true);

                    if (ShowCommonDialog(dialog, this) == DialogResult.OK)
                        SetSelectedFiles(e, GetFileDialogFileNames(dialog));
                    else
                        SetCancel(e, true);
                }
            }

            OnDialogRequest(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowDownloadDialog(DownloadEventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                string fileName = (string)GetSuggestedFileName(e) ?? string.Empty;
                string extension = ((string)GetPathExtension(fileName) ?? string.Empty).TrimStart('.');

                dialog.FileName = fileName;
                dialog.InitialDirectory = (string)GetSpecialFolderPath(Environment.SpecialFolder.Personal);
                SetCheckPathExists(dialog, true);

                if (extension.Length > 0)
                    SetFileDialogFilter(dialog, string.Format("{0} (*.{1})|*.{1}", ToUpperText(extension), extension));

                if (ShowCommonDialog(dialog, this) == DialogResult.OK)
                    SetDownloadSelectedFile(e, GetFileDialogFileName(dialog));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowLoginDialog(LoginRequestEventArgs e)
        {
            using (Form form = new Form())
            {
                TextBox user = new TextBox { Left = 12, Top = 36, Width = 260, Text = e.Username ?? string.Empty };
                TextBox password = new TextBox { Left = 12, Top = 66, Width = 260, UseSystemPasswordChar = true };
                Button ok = new Button { Text = "OK", Left = 116, Top = 98, DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "Cancel", Left = 197, Top = 98, DialogResult = DialogResult.Cancel };

                form.Text = e.Info.Host;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                form.ClientSize = new Size(284, 132);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.Controls.AddRange(new Control[] { new Label { Left = 12, Top = 12, Width = 260, Text = e.Info.Realm }, user, password, ok, cancel });

                if (ShowFormDialog(form, this) == DialogResult.OK)
                {
                    e.Username = user.Text;
                    e.Password = password.Text;
                }
                else
                {
                    SetCancel(e, true);
                }
            }

            LoginRespond(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowCertificateErrorDialog(CertificateErrorEventArgs e)
        {
            string message = string.Format("{0}\n{1}", e.Url, e.Error);

            if (!e.IsOverridable)
            {
                ShowMessageBox(message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetIgnoreCertificateError(e, false);
                return;
            }

            SetIgnoreCertificateError(e, ShowMessageBox(message, Title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ViewCursorChanged(CursorChangedEventArgs e)
        {
            Cursor = (Cursor)GetCursorFor(GetCursorType(e));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowToolTip(string toolTipText)
        {
            if (toolTip == null)
                toolTip = new ToolTip();

            ShowToolTip(toolTip, toolTipText, this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HideToolTip()
        {
            if (toolTip != null)
                HideToolTip(toolTip, this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowWebContextMenu(WebContextMenuInfo info)
        {
            if (contextMenu == null)
            {
                contextMenu = new WebControlContextMenu();
                SetContextMenuView(contextMenu, this);
            }

            ShowContextMenu(contextMenu, this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowWebPageInfo(WebPageInfo info)
        {
            string message = string.Format("{0}\n{1}\n{2}\n{3}", info.PageURL, info.CertError, info.CertSubject, info.CertIssuer);
            ShowMessageBox(message, Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Prints the page to PDF files in a folder the user chooses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Print()
        {
            if (!IsLive)
                return;

            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (ShowCommonDialog(dialog, this) != DialogResult.OK)
                    return;

                PrintConfigImpl config = new PrintConfigImpl();
                // US Letter in points, half-inch margins, at 72 dots per inch.
                config.PageSize = new AweRect(0, 0, 612, 792);
                config.Margins = new AweRect(36, 36, 36, 36);
                config.Dpi = 72;
                int requestId = NativeMethods.WebView_PrintToFile((HandleRef)instance, (string)GetSelectedPath(dialog), config);

                // PrintFailed or PrintComplete ends the request that Printing begins.
                if (requestId != 0)
                    ((IWebViewListener)this).OnPrinting(new PrintOperationEventArgs(requestId));
            }
        }

        #endregion

        #region View State

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NativeViewCrashed()
        {
            RebuildView();
            ResetViewState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureProcessCreated()
        {
            if (IsProcessCreated || !IsLive)
                return;

            ViewListener.OnProcessCreated(new WebViewEventArgs(WebViewEventType.None));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearRemoteObjectDelegates()
        {
            if (remoteMethodHandlers != null)
                remoteMethodHandlers.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnJavascriptMethodCall(JavascriptMethodEventArgs e)
        {
            if (javascriptHelper != null && javascriptHelper.IsJIFObject(e.RemoteObjectId))
            {
                javascriptHelper.OnMethodCall(this, e);
                return;
            }

            string key = (string)CreateMethodKey(e.RemoteObjectId, e.MethodName);
            JSFunctionDelegate handler;

            if ((localMethodHandlers != null && localMethodHandlers.TryGetValue(key, out handler)) ||
                (remoteMethodHandlers != null && remoteMethodHandlers.TryGetValue(key, out handler)))
                handler.Invoke(this, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnJavascriptExecutionContext<T>(JavascriptExecutionEventArgs<T> e)
        {
            if (e.RoutineWithState != null)
                e.RoutineWithState(e.Environment, e.State);
            else if (e.Routine != null)
                e.Routine(e.Environment);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IDisposable GetSyncJavascriptContext(bool activate)
        {
            return activate ? new SyncJavascriptContext(this) : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IDisposable GetSyncMessageDispatcherContext()
        {
            return new SyncMessageDispatcherContext(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSelectionStatus()
        {
            if (javascriptHelper == null || !javascriptHelper.IsConnected || !IsLive)
            {
                Selection = Selection.Empty;
                return;
            }

            Selection = javascriptHelper.Selection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetNextRoutingID()
        {
            return IsLive ? NativeMethods.WebView_next_routing_id((HandleRef)instance) : 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetSuggestedFileNameForImageInContext()
        {
            WebContextMenuInfo info = temporaryContextData.HasValue ? temporaryContextData.Value : latestContextData;
            Uri url = info.SourceURL;

            if (url == null || !url.IsAbsoluteUri)
                return string.Empty;

            string fileName = Path.GetFileName(url.LocalPath);
            return string.IsNullOrEmpty(fileName) ? url.Host : fileName;
        }

        /// <summary>
        /// Downloads the image at the point of the latest context menu through the page helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DownloadImage(Uri url)
        {
            if (url == null || !IsLive || !isJSEnabled || javascriptHelper == null || !javascriptHelper.IsConnected)
                return false;

            WebContextMenuInfo info = temporaryContextData.HasValue ? temporaryContextData.Value : latestContextData;
            temporaryContextData = null;
            return InvokeDownload(javascriptHelper.Delegate, info.MouseX, info.MouseY);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] GetTechnologyInfo()
        {
            return new string[] { GetType().Name, ViewType == WebViewType.Window ? "Window" : "Windows Forms" };
        }

        /// <summary>
        /// Raises a view event on the core's thread without waiting for its handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseWebViewNotifyEventNoWait(WebViewEventArgs e)
        {
            QueueCoreWork((Action)(() => ViewListener.InvokeWebViewEvent(e)), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool UriEquals(Uri left, Uri right)
        {
            return left == null ? right == null : right != null && left.Equals(right);
        }

        #endregion

        #region Property Changes

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = propertyChanged;

            if (handler == null)
                return;

            // Changes from other threads reach the handlers on the control's thread.
            if (InvokeRequired && IsHandleCreated)
            {
                BeginInvoke(handler, this, new PropertyChangedEventArgs(propertyName));
                return;
            }

            handler(this, new PropertyChangedEventArgs(propertyName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaisePropertyChanged(string propertyName, int updateCycles)
        {
            if (updateCycles <= 0)
            {
                RaisePropertyChanged(propertyName);
                return;
            }

            WebCore.QueueWork(() => RaisePropertyChanged(propertyName), updateCycles);
        }

        #endregion

        #region IServiceProvider

        /// <summary>
        /// Gets a service of the control: the view's IME composition, the navigation interceptor,
        /// or a service of the control's site.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new object GetService(Type serviceType)
        {
            if (serviceType == null)
                return null;

            if (services != null)
            {
                object service;

                if (services.TryGetValue(serviceType, out service))
                    return service;

                if (serviceType == typeof(WebViewIMEComposition) && !instance.IsEmpty)
                {
                    service = new WebViewIMEComposition(this);
                    services[serviceType] = service;
                    return service;
                }
            }

            if (serviceType == typeof(INavigationInterceptor) || serviceType == typeof(NavigationInterceptor))
                return navigationInterceptor;

            return base.GetService(serviceType);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Creates the native view with the control's handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            if (!instance.IsEmpty)
            {
                if (viewType == WebViewType.Window && Utilities.IsWindows)
                    ParentWindow = Handle;
                return;
            }

            CreateView();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (IsLive && ClientSize.Width > 0 && ClientSize.Height > 0)
                ResizeView(this, ClientSize.Width, ClientSize.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
            // The surface paints the page in its own Paint handler; without one the control
            // shows its background.
            if (surface == null)
                e.Graphics.Clear(BackColor);

            base.OnPaint(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (!Enabled)
                UnfocusView();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            FocusView();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            UnfocusView();
        }

        /// <summary>
        /// Keeps arrows, tab and the like for the page rather than for dialog navigation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool IsInputKey(Keys keyData)
        {
            return IsLive || base.IsInputKey(keyData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (IsKeyHandled(e) || !IsLive)
                return;

            InjectKeyboardEvent(GetKeyEvent(e, WebKeyboardEventType.KeyDown));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (IsKeyHandled(e) || !IsLive)
                return;

            InjectKeyboardEvent(GetKeyEvent(e, WebKeyboardEventType.KeyUp));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            if (e.Handled || !IsLive)
                return;

            InjectKeyboardEvent(GetKeyPressEvent(e));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            InjectMouseMove(e.X, e.Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (!Focused)
                Focus();

            // As for the render child of a windowed view (WindowProcHelper): a click inside the
            // open popup's bounds marks it closed by the user, and any click hides it; the page
            // still gets the click.
            AweRect point = new AweRect(e.X, e.Y, 0, 0);
            AweRect bounds = openPopupBounds;
            lastInputPoint = point;
            userClosedPopup = bounds != AweRect.Empty &&
                point.X >= bounds.X && point.X <= bounds.X + bounds.Width &&
                point.Y >= bounds.Y && point.Y <= bounds.Y + bounds.Height;

            if (popupMenu != null && popupMenu.Visible)
                HidePopup(true);

            SetControlCapture(this, true);
            InjectMouseDown(ToMouseButton(GetMouseButton(e)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            SetControlCapture(this, false);
            ViewInjectMouseUp(this, ToMouseButton(GetMouseButton(e)));
            InvokeUpdateSelectionStatus(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ViewInjectMouseWheel(this, GetMouseDelta(e), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // The page sees the mouse leave its area.
            ViewInjectMouseMove(this, -1, -1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MouseButton ToMouseButton(MouseButtons button)
        {
            switch (button)
            {
                case MouseButtons.Right:
                    return MouseButton.Right;
                case MouseButtons.Middle:
                    return MouseButton.Middle;
                default:
                    return MouseButton.Left;
            }
        }

        /// <summary>
        /// Destroys the native view with the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && !instance.IsEmpty)
            {
                NativeHandle view = instance;

                ReleaseViewResources();

                if (windowProcHelper != null)
                {
                    windowProcHelper.Dispose();
                    windowProcHelper = null;
                }

                if (!Utilities.IsZero(TemporaryWindow))
                {
                    IntPtr window = TemporaryWindow;
                    TemporaryWindow = IntPtr.Zero;
                    Utilities.DestroyTemporaryWindow(window);
                }

                ViewInternal.DestructionRequested = true;
                WebCore.DestroyView(view);
                instance = default(NativeHandle);
                surface = null;
            }

            if (disposing)
            {
                if (toolTip != null)
                    toolTip.Dispose();
                if (contextMenu != null)
                    contextMenu.Dispose();
                if (popupMenu != null)
                    popupMenu.Dispose();

                toolTip = null;
                contextMenu = null;
                popupMenu = null;
                presenter = null;
            }

            base.Dispose(disposing);
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Occurs before the native view is created; a handler may still set
        /// <see cref="WebSession"/>. (Explicit: the name is taken by the method that initializes
        /// the view for a new render process.)
        /// </summary>
        event WebViewEventHandler IWebView.InitializeView
        {
            add { initializeView += value; }
            remove { initializeView -= value; }
        }

        /// <summary>
        /// Occurs when the render process of the view is created.
        /// </summary>
        public event WebViewEventHandler ProcessCreated
        {
            add { processCreated += value; }
            remove { processCreated -= value; }
        }

        /// <summary>Occurs when the render process crashes.</summary>
        public event CrashedEventHandler Crashed;

        /// <summary>Occurs when the render process stops or starts answering.</summary>
        public event ResponsiveChangedEventHandler ResponsiveChanged;

        /// <summary>Occurs when the page opens a new view.</summary>
        public event ShowCreatedWebViewEventHandler ShowCreatedWebView;

        /// <summary>Occurs when the document of the page is ready.</summary>
        public event DocumentReadyEventHandler DocumentReady;

        /// <summary>Occurs when a frame starts loading.</summary>
        public event LoadingFrameEventHandler LoadingFrame;

        /// <summary>Occurs when a frame fails to load.</summary>
        public event LoadingFrameFailedEventHandler LoadingFrameFailed;

        /// <summary>Occurs when a frame has loaded.</summary>
        public event FrameEventHandler LoadingFrameComplete;

        /// <summary>Occurs when the page asks for files.</summary>
        public event FileDialogEventHandler ShowFileChooser;

        /// <summary>Occurs when the page asks for a login.</summary>
        public event LoginRequestEventHandler LoginRequest;

        /// <summary>Occurs on a certificate error.</summary>
        public event CertificateErrorEventHandler CertificateError;

        /// <summary>Occurs when the page asks to be printed.</summary>
        public event PrintRequestEventHandler PrintRequest;

        /// <summary>Occurs when printing fails.</summary>
        public event PrintOperationEventHandler PrintFailed;

        /// <summary>Occurs when printing is complete.</summary>
        public event PrintCompleteEventHandler PrintComplete;

        /// <summary>Occurs when the view is about to download a file.</summary>
        public event DownloadEventHandler Download;

        // Explicit: the names are taken by the helpers that show the control's own menus.
        private PopupMenuEventHandler showPopupMenu;
        private ContextMenuEventHandler showContextMenu;

        /// <summary>Occurs when the page shows a select popup menu.</summary>
        event PopupMenuEventHandler IWebView.ShowPopupMenu
        {
            add { showPopupMenu += value; }
            remove { showPopupMenu -= value; }
        }

        /// <summary>Occurs when the page asks for a context menu.</summary>
        event ContextMenuEventHandler IWebView.ShowContextMenu
        {
            add { showContextMenu += value; }
            remove { showContextMenu -= value; }
        }

        /// <summary>Occurs when the information of the page arrives.</summary>
        public event PageInfoEventHandler ShowPageInfo;

        /// <summary>Occurs when the page writes to the console.</summary>
        public event ConsoleMessageEventHandler ConsoleMessage;

        #endregion

        #region Event Raisers

        /// <summary>Raises <see cref="IWebView.InitializeView"/>.</summary>
        protected virtual void OnInitializeView(WebViewEventArgs e)
        {
            WebViewEventHandler handler = initializeView;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>Raises <see cref="ProcessCreated"/>.</summary>
        protected virtual void OnProcessCreated(WebViewEventArgs e)
        {
            WebViewEventHandler handler = processCreated;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>Raises <see cref="Crashed"/>.</summary>
        protected virtual void OnCrashed(CrashedEventArgs e)
        {
            if (Crashed != null)
                Crashed(this, e);
        }

        /// <summary>Raises <see cref="ResponsiveChanged"/>.</summary>
        protected virtual void OnResponsiveChanged(ResponsiveChangedEventArgs e)
        {
            if (ResponsiveChanged != null)
                ResponsiveChanged(this, e);
        }

        /// <summary>Raises <see cref="ShowCreatedWebView"/>.</summary>
        protected virtual void OnShowCreatedWebView(ShowCreatedWebViewEventArgs e)
        {
            if (ShowCreatedWebView != null)
                ShowCreatedWebView(this, e);
        }

        /// <summary>Raises <see cref="DocumentReady"/>.</summary>
        protected virtual void OnDocumentReady(DocumentReadyEventArgs e)
        {
            if (DocumentReady != null)
                DocumentReady(this, e);
        }

        /// <summary>Raises <see cref="LoadingFrame"/>.</summary>
        protected virtual void OnLoadingFrame(LoadingFrameEventArgs e)
        {
            if (LoadingFrame != null)
                LoadingFrame(this, e);
        }

        /// <summary>Raises <see cref="LoadingFrameFailed"/>.</summary>
        protected virtual void OnLoadingFrameFailed(LoadingFrameFailedEventArgs e)
        {
            if (LoadingFrameFailed != null)
                LoadingFrameFailed(this, e);
        }

        /// <summary>Raises <see cref="LoadingFrameComplete"/>.</summary>
        protected virtual void OnLoadingFrameComplete(FrameEventArgs e)
        {
            if (LoadingFrameComplete != null)
                LoadingFrameComplete(this, e);
        }

        /// <summary>Raises <see cref="ShowFileChooser"/>.</summary>
        protected virtual void OnShowFileChooser(FileDialogEventArgs e)
        {
            if (ShowFileChooser != null)
                ShowFileChooser(this, e);
        }

        /// <summary>Raises <see cref="LoginRequest"/>.</summary>
        protected virtual void OnLoginRequest(LoginRequestEventArgs e)
        {
            if (LoginRequest != null)
                LoginRequest(this, e);
        }

        /// <summary>Raises <see cref="CertificateError"/>.</summary>
        protected virtual void OnCertificateError(CertificateErrorEventArgs e)
        {
            if (CertificateError != null)
                CertificateError(this, e);
        }

        /// <summary>Raises <see cref="PrintRequest"/>.</summary>
        protected virtual void OnPrintRequest(PrintRequestEventArgs e)
        {
            if (PrintRequest != null)
                PrintRequest(this, e);
        }

        /// <summary>Raises <see cref="PrintFailed"/>.</summary>
        protected virtual void OnPrintFailed(PrintOperationEventArgs e)
        {
            if (PrintFailed != null)
                PrintFailed(this, e);
        }

        /// <summary>Raises <see cref="PrintComplete"/>.</summary>
        protected virtual void OnPrintComplete(PrintCompleteEventArgs e)
        {
            if (PrintComplete != null)
                PrintComplete(this, e);
        }

        /// <summary>Raises <see cref="Download"/>, then hands the download to the core unless it
        /// was cancelled.</summary>
        protected virtual void OnRequestDownload(DownloadEventArgs e)
        {
            if (Download != null)
                Download(this, e);

            if (!e.Cancel)
            {
                RaiseCoreDownload(e);

                if (downloads == null)
                    downloads = new List<int>();
                if (!downloads.Contains(e.Id))
                    downloads.Add(e.Id);
            }
        }

        /// <summary>Raises <see cref="IWebView.ShowPopupMenu"/>.</summary>
        protected virtual void OnShowPopupMenu(PopupMenuEventArgs e)
        {
            if (showPopupMenu != null)
                showPopupMenu(this, e);
        }

        /// <summary>Raises <see cref="IWebView.ShowContextMenu"/>.</summary>
        protected virtual void OnShowContextMenu(ContextMenuEventArgs e)
        {
            if (showContextMenu != null)
                showContextMenu(this, e);
        }

        /// <summary>Raises <see cref="ShowPageInfo"/>.</summary>
        protected virtual void OnShowPageInfo(PageInfoEventArgs e)
        {
            if (ShowPageInfo != null)
                ShowPageInfo(this, e);
        }

        /// <summary>Raises <see cref="ConsoleMessage"/>.</summary>
        protected virtual void OnConsoleMessage(ConsoleMessageEventArgs e)
        {
            if (ConsoleMessage != null)
                ConsoleMessage(this, e);
        }

        #endregion

        #region IWebViewListener

        Uri IWebViewListener.Source
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Source; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.InvokeWebViewEvent(WebViewEventArgs e)
        {
            switch (e.EventType)
            {
                case WebViewEventType.NativeViewInitialized:
                    IsViewInitialized = true;
                    OnNativeViewInitialized(e);
                    break;
                case WebViewEventType.ResetDelegates:
                    ClearRemoteObjectDelegates();
                    break;
                default:
                    WebViewListener.InvokeWebViewEvent(this, e);
                    break;
            }
        }

        /// <summary>
        /// The queued settings are applied: the view is initialized.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnInitializeView(WebViewEventArgs e)
        {
            IsViewInitialized = true;

            // The render child of a windowed view exists once the view is initialized.
            if (viewType == WebViewType.Window && Utilities.IsWindows && windowProcHelper == null)
                windowProcHelper = new WindowProcHelper(this);

            OnNativeViewInitialized(new WebViewEventArgs(WebViewEventType.NativeViewInitialized));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeTitle(string title)
        {
            if (NavigationInfo == NavigationInfo.Verbose && IsNavigating)
                return;

            Title = title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeAddressBar(Uri url)
        {
            RaisePropertyChanged("Source");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeTooltip(string tooltip)
        {
            ToolTipText = tooltip;

            if (string.IsNullOrEmpty(tooltip))
                HideToolTip();
            else
                ShowToolTip(tooltip);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeTargetURL(Uri url)
        {
            TargetURL = url;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeCursor(CursorChangedEventArgs e)
        {
            ViewCursorChanged(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeFocus(FocusedElementType focusedElementType)
        {
            RaisePropertyChanged("FocusedElementType");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnConsoleMessage(ConsoleMessageEventArgs e)
        {
            OnConsoleMessage(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnWindowOpen(JSWindowOpenSpecs specs)
        {
            int nextViewId = Utilities.GetViewId(ProcessId, GetNextRoutingID());
            ViewInternal.PendingWindowOpen[nextViewId] = specs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnWindowUnload(WebViewEventArgs e)
        {
            IsDocumentReady = false;
            Selection = Selection.Empty;
            ClearRemoteObjectDelegates();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnWindowClose(WindowCloseEventArgs e)
        {
            OnWindowClose(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnHTMLChanged(string html)
        {
            HTML = html;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnSelectionChanged(WebSelectionEventArgs e)
        {
            Selection = e.Selection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowJavascriptDialog(JavascriptDialogEventArgs e)
        {
            isModalContext = true;

            try
            {
                OnShowJavascriptDialog(e);

                if (!e.Handled)
                    ShowJSDialog(e);
            }
            finally
            {
                isModalContext = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnJavascriptRequest(JavascriptRequestEventArgs e)
        {
            OnJavascriptRequest(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnJavascriptMessage(JavascriptMessageEventArgs e)
        {
            OnJavascriptMessage(e);
        }

        #endregion
    }
}
