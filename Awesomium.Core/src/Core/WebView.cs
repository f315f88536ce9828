using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using Awesomium.Core.Data;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Awesomium.Core
{
    [DesignTimeVisible(false)]
    public partial class WebView : NativeViewModel, IWebViewListener, IWebViewInternal
    {
        #region Fields

        // The UI presenter of the view.
        IWebViewPresenter presenter;
        // Actions waiting for the native view to be initialized, by key.
        Dictionary<string, Action> postNativeCreationActions;
        // Set once the queued actions have run (the native view counts as initialized).
        bool isQueueProcessed;
        // Re-entrancy guard of ProcessQueuedEvent.
        bool isProcessingQueue;
        // The Javascript helper of the view.
        JavascriptHelper jsHelper;
        // Subscribers of InitializeView, NativeViewInitialized, ProcessCreated, Crashed and
        // ResponsiveChanged; dropped when the view is cleaned up.
        WebViewEventHandler initializeView;
        WebViewEventHandler nativeViewInitialized;
        WebViewEventHandler processCreated;
        CrashedEventHandler crashed;
        ResponsiveChangedEventHandler responsiveChanged;
        // Subscribers of IWebView.ShowPageInfo.
        PageInfoEventHandler showPageInfo;
        // Handlers of the custom methods of remote objects, by remote id and method name.
        Dictionary<string, JSFunctionDelegate> jsMethodHandlers;
        // The navigation interceptor of the view.
        NavigationInterceptor navigationInterceptor;
        // Names of the global Javascript objects, by remote id.
        Dictionary<uint, string> globalJavascriptObjects;
        // Specs of window.open calls waiting for their view, by view identifier.
        Dictionary<int, JSWindowOpenSpecs> pendingWindowOpen;
        // PDF.js viewers open in the view, by file request.
        Dictionary<FileRequest, JSObject> pdfJSObjects;
        // Downloads of this view that were accepted (a file was chosen for them).
        List<int> acceptedDownloads;
        // Native views the page created and that are not wrapped or destroyed yet.
        List<IntPtr> unwrappedChildViews;

        WebSession session;
        WebViewType viewType;
        DateTime creationTime;
        int identifier;
        int width;
        int height;
        IntPtr temporaryWindow;
        IntPtr nativeView;
        IWebView parentView;
        ISurface surface;
        WebViewIMEComposition imeComposition;
        ISite site;
        ViewInput processInput;
        NavigationInfo navigationInfo;
        bool isRendering;
        bool isSourceView;
        bool isCrashed;
        bool isNavigating;
        bool isDocumentReady;
        bool isProcessCreated;
        bool isViewInitialized;
        bool isJSEnabled;
        bool isPdfJSEnabled;
        bool isSynchronousJSContext;
        bool isInSyncMessageDispatcher;
        bool isSyncMessageTimeoutReset;
        bool destructionRequested;
        bool isModalContext;
        bool isExpectingCertificateResponse;
        bool userClosedPopup;
        int inspectedView;
        int downloadIdentifier;
        int synchronousMessageTimeout;
        AweRect openPopupBounds;
        AweRect lastInputPoint;
        WebContextMenuInfo? temporaryContextData;
        WebContextMenuInfo latestContextData;
        Selection selection;
        Uri targetURL;
        Uri beforeDownloadURL;
        string toolTipText;
        string title;
        string html;

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps a native view of unknown size and takes ownership of it; the size is learned
        /// when the engine asks for the surface of the view, or set with <see cref="Resize"/>.
        /// </summary>
        /// <param name="nativeView">The native view, as WebCore_CreateWebView returned it.</param>
        /// <param name="session">The session the view was created in.</param>
        /// <param name="viewType">The kind of the view.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebView(IntPtr nativeView, WebSession session, WebViewType viewType)
            : this(nativeView, session, viewType, 0, 0)
        {
        }

        /// <summary>
        /// Wraps a native view created by <see cref="WebCore"/> and takes ownership of it.
        /// </summary>
        /// <param name="nativeView">The native view, as WebCore_CreateWebView returned it.</param>
        /// <param name="session">The session the view was created in.</param>
        /// <param name="viewType">The kind of the view.</param>
        /// <param name="width">The width the native view was created with.</param>
        /// <param name="height">The height the native view was created with.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebView(IntPtr nativeView, WebSession session, WebViewType viewType, int width, int height)
            : base(nativeView, true)
        {
            if (IsZeroPointer(nativeView))
                throw new InvalidOperationException((string)GetInvalidWebViewMessage());

            this.session = session;
            this.viewType = viewType;
            this.creationTime = DateTime.Now;
            this.width = width;
            this.height = height;
            this.identifier = GetViewIdFromHandle(nativeView);
            this.processInput = ViewInput.All;
            this.navigationInfo = NavigationInfo.Normal;
            this.isRendering = true;
            this.selection = Selection.Empty;
            this.latestContextData = WebContextMenuInfo.Empty;
            this.title = string.Empty;
            this.synchronousMessageTimeout = NativeMethods.WebView_sync_message_timeout(CPtr);

            if (this.session == null)
                this.session = (WebSession)CoerceSession(this);

            this.isJSEnabled = this.session == null || this.session.IsJavascriptEnabled;
            this.isPdfJSEnabled = this.session != null && this.session.IsPdfJSEnabled;

            InitializeJSMethodLists();

            // The interceptor is in place before the view is registered and can navigate.
            navigationInterceptor = new NavigationInterceptor();
            NavigationController.RegisterInterceptor(identifier, navigationInterceptor);

            InitializeNativeView();
            AddJSMethodListener(this);

            IWebViewListener listener = this;
            listener.OnInitializeView(new WebViewEventArgs(WebViewEventType.InitializeView));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a reference to the UI presenter of this web view.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IWebViewPresenter Presenter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return presenter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (presenter == value) return;

                presenter = value;
                RaisePropertyChanged("Presenter");
            }
        }

        /// <summary>
        /// Gets the native view behind this instance; empty once the view is destroyed.
        /// </summary>
        [Browsable(false)]
        public NativeHandle Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return CPtr; }
        }

        /// <summary>
        /// Gets the unique identifier of the view, made from its render process and routing ids.
        /// </summary>
        public int Identifier
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return identifier; }
        }

        /// <summary>
        /// Gets the id of the render process that hosts the page; 0 when the view is not live.
        /// </summary>
        public int ProcessId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLive ? NativeMethods.WebView_process_id(CPtr) : 0; }
        }

        /// <summary>
        /// Gets the handle of the render process that hosts the page; zero when the view is not live.
        /// </summary>
        [Browsable(false)]
        public IntPtr ProcessHandle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLive ? NativeMethods.WebView_process_handle(CPtr) : IntPtr.Zero; }
        }

        /// <summary>
        /// Gets the render process that hosts the page, or null when it is not running.
        /// </summary>
        [Browsable(false)]
        public Process RenderProcess
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                int processId = ProcessId;
                if (processId == 0)
                    return null;

                try
                {
                    return (Process)GetProcessById(processId);
                }
                catch (ArgumentException)
                {
                    // The process exited between reading its id and opening it.
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the session the view was created in.
        /// </summary>
        public WebSession WebSession
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return session; }
        }

        /// <summary>
        /// Gets or sets the kinds of user input the view forwards to the page.
        /// </summary>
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
        /// Gets the native window of a <see cref="WebViewType.Window"/> view; zero for offscreen views.
        /// </summary>
        [Browsable(false)]
        public IntPtr NativeWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLive && ViewType == WebViewType.Window ? NativeMethods.WebView_window(CPtr) : IntPtr.Zero; }
        }

        /// <summary>
        /// Gets or sets the window that hosts the native window of a <see cref="WebViewType.Window"/> view.
        /// </summary>
        /// <remarks>
        /// Before the native view is initialized the value is kept and applied once it is. A
        /// temporary parent given to the view while it had none is destroyed when a real parent is set.
        /// </remarks>
        [Browsable(false)]
        public IntPtr ParentWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.IsEmpty ? IntPtr.Zero : NativeMethods.WebView_parent_window(CPtr); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Instance.IsEmpty)
                    throw new InvalidOperationException((string)GetInvalidWebViewMessage());

                // Before the native view is initialized the parent is applied with the other
                // queued actions; a window view waits for it before they run.
                if (!isQueueProcessed)
                {
                    IntPtr parent = value;
                    AddPostNativeCreationAction("ParentWindow", () => ApplyParentWindow(parent));

                    if (isProcessCreated)
                        ProcessQueuedEvent();
                    return;
                }

                ApplyParentWindow(value);
            }
        }

        /// <summary>
        /// Gives the native window of the view its parent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyParentWindow(IntPtr value)
        {
            if (Instance.IsEmpty || !PointerNotEquals(ParentWindow, value))
                return;

            NativeMethods.WebView_set_parent_window(CPtr, value);

            // The temporary host is no longer needed once the view has a parent of its own.
            if (!IsZeroPointer(temporaryWindow) && PointerNotEquals(temporaryWindow, value))
            {
                IntPtr window = temporaryWindow;
                temporaryWindow = IntPtr.Zero;
                Utilities.DestroyTemporaryWindow(window);
            }

            RaisePropertyChanged("ParentWindow");
            RaisePropertyChanged("NativeWindow");
        }

        /// <summary>
        /// Gets or sets the temporary window that hosts a window view that has no parent yet.
        /// </summary>
        internal IntPtr TemporaryWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return temporaryWindow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { temporaryWindow = value; }
        }

        /// <summary>
        /// Gets or sets whether the view paints. Setting it pauses or resumes rendering.
        /// </summary>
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

                if (!isQueueProcessed)
                {
                    AddPostNativeCreationAction("IsRendering", ApplyRendering);
                    RaisePropertyChanged("IsRendering");
                    return;
                }

                ApplyRendering();
                RaisePropertyChanged("IsRendering");
            }
        }

        /// <summary>
        /// Gets or sets whether the background of the page is transparent.
        /// </summary>
        public bool IsTransparent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !Instance.IsEmpty && NativeMethods.WebView_IsTransparent(CPtr); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Instance.IsEmpty)
                    throw new InvalidOperationException((string)GetInvalidWebViewMessage());

                if (IsTransparent == value)
                    return;

                NativeMethods.WebView_SetTransparent(CPtr, value);
                RaisePropertyChanged("IsTransparent");
            }
        }

        /// <summary>
        /// Gets the kind of the view.
        /// </summary>
        public WebViewType ViewType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return viewType; }
        }

        /// <summary>
        /// Gets or sets the width of the view in pixels.
        /// </summary>
        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return width; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Resize(value, height); }
        }

        /// <summary>
        /// Gets or sets the height of the view in pixels.
        /// </summary>
        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return height; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Resize(width, value); }
        }

        /// <summary>
        /// Gets whether the native view exists and its render process has not crashed.
        /// </summary>
        public bool IsLive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !Instance.IsEmpty && !IsDisposed && !IsCrashed; }
        }

        /// <summary>
        /// Gets whether the render process of the view crashed.
        /// </summary>
        public bool IsCrashed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isCrashed || (!Instance.IsEmpty && NativeMethods.WebView_IsCrashed(CPtr)); }
        }

        /// <summary>
        /// Gets whether the render process of the view was reported as created.
        /// </summary>
        public bool IsProcessCreated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isProcessCreated; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (isProcessCreated == value)
                    return;

                isProcessCreated = value;
                RaisePropertyChanged("IsProcessCreated");
            }
        }

        /// <summary>
        /// Gets whether the DOM of the current page is ready.
        /// </summary>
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
        /// Gets whether the view is loading a page.
        /// </summary>
        public bool IsLoading
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLive && NativeMethods.WebView_IsLoading(CPtr); }
        }

        /// <summary>
        /// Gets whether Javascript is enabled in the view.
        /// </summary>
        public bool IsJavascriptEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isJSEnabled; }
        }

        /// <summary>
        /// Gets or sets whether the view shows the source of its pages. Changing it reloads the
        /// current page in the new mode.
        /// </summary>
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

                Uri source = Source;
                if (IsLive && source != null && !Utilities.IsBlank(source))
                    LoadURL(source);
            }
        }

        /// <summary>
        /// Gets or sets the address of the current page. Setting it loads the address.
        /// </summary>
        public Uri Source
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.IsEmpty ? null : NativeMethods.WebView_url(CPtr); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                if (!UriNotEquals(Source, value))
                    return;

                AssertParents();
                LoadURL(value);
            }
        }

        /// <summary>
        /// Gets the surface an offscreen view paints to; null for window views and before the
        /// engine asked for one.
        /// </summary>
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
        /// Gets the title of the current page, or the loading/error title that
        /// <see cref="NavigationInfo"/> asks for.
        /// </summary>
        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return title; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                string newTitle = value ?? string.Empty;
                if (StringEquals(title, newTitle))
                    return;

                title = newTitle;
                RaisePropertyChanged("Title");
            }
        }

        /// <summary>
        /// Gets or sets the zoom of the page, in percent (10 to 500).
        /// </summary>
        public int Zoom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLive ? NativeMethods.WebView_GetZoom(CPtr) : 100; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value < 10 || value > 500)
                    throw new ArgumentOutOfRangeException("value", (string)GetInvalidZoomMessage());

                VerifyValid();

                if (Zoom == value)
                    return;

                NativeMethods.WebView_SetZoom(CPtr, value);
                RaisePropertyChanged("Zoom");
            }
        }

        /// <summary>
        /// Gets the kind of the element that has the keyboard focus in the page.
        /// </summary>
        public FocusedElementType FocusedElementType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsLive ? (FocusedElementType)NativeMethods.WebView_focused_element_type(CPtr) : default(FocusedElementType); }
        }

        /// <summary>
        /// Gets when the view was created.
        /// </summary>
        public DateTime CreationTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return creationTime; }
        }

        /// <summary>
        /// Gets the context of the latest context menu request.
        /// </summary>
        public WebContextMenuInfo LatestContextData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return latestContextData; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (ContextMenuInfoEquals(latestContextData, value))
                    return;

                latestContextData = value;
                RaisePropertyChanged("LatestContextData");
            }
        }

        /// <summary>
        /// Gets the address of the link under the mouse; null when there is none.
        /// </summary>
        public Uri TargetURL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return targetURL; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (!UriNotEquals(targetURL, value))
                    return;

                targetURL = value;
                RaisePropertyChanged("TargetURL");
            }
        }

        /// <summary>
        /// Gets the tooltip the page shows; null when there is none.
        /// </summary>
        public string ToolTipText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return toolTipText; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (StringEquals(toolTipText, value))
                    return;

                toolTipText = value;
                RaisePropertyChanged("ToolTipText");
            }
        }

        /// <summary>
        /// Gets the selection of the page, as the Javascript helper reported it.
        /// </summary>
        public Selection Selection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (!SelectionNotEquals(selection, value))
                    return;

                selection = value;
                RaisePropertyChanged("Selection");
            }
        }

        /// <summary>
        /// Gets the HTML of the page, as the Javascript helper reported it.
        /// </summary>
        public string HTML
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return html ?? string.Empty; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                if (StringEquals(html, value))
                    return;

                html = value;
                RaisePropertyChanged("HTML");
            }
        }

        /// <summary>
        /// Gets or sets how much navigation information the view writes to its title. A crashed
        /// view reports <see cref="Awesomium.Core.NavigationInfo.Crashed"/>.
        /// </summary>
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
        /// Gets the view whose page opened this view; null for views created by the host.
        /// </summary>
        public IWebView ParentView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return parentView; }
        }

        /// <summary>
        /// Gets the internal face of this view.
        /// </summary>
        internal IWebViewInternal ViewInternal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this; }
        }

        /// <summary>
        /// Gets the listener that receives the events of this view.
        /// </summary>
        internal IWebViewListener ViewListener
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this; }
        }

        #endregion

        #region Methods

        #region Navigation

        /// <summary>
        /// Goes back one entry in the history.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GoBack()
        {
            VerifyValid();
            NativeMethods.WebView_GoBack(CPtr);
        }

        /// <summary>
        /// Goes forward one entry in the history.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GoForward()
        {
            VerifyValid();
            NativeMethods.WebView_GoForward(CPtr);
        }

        /// <summary>
        /// Gets whether there is an entry to go back to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanGoBack()
        {
            return IsLive && NativeMethods.WebView_CanGoBack(CPtr);
        }

        /// <summary>
        /// Gets whether there is an entry to go forward to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanGoForward()
        {
            return IsLive && NativeMethods.WebView_CanGoForward(CPtr);
        }

        /// <summary>
        /// Reloads the current page.
        /// </summary>
        /// <param name="ignoreCache">Whether the cache is bypassed.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reload(bool ignoreCache)
        {
            VerifyValid();
            NativeMethods.WebView_Reload(CPtr, ignoreCache);
        }

        #endregion

        #region View

        /// <summary>
        /// Resizes the view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Resize(int width, int height)
        {
            if (width <= 0)
                throw new ArgumentOutOfRangeException("width");
            if (height <= 0)
                throw new ArgumentOutOfRangeException("height");

            VerifyValid();

            if (this.width == width && this.height == height)
                return;

            NativeMethods.WebView_Resize(CPtr, width, height);

            bool widthChanged = this.width != width;
            bool heightChanged = this.height != height;
            this.width = width;
            this.height = height;

            if (widthChanged)
                RaisePropertyChanged("Width");
            if (heightChanged)
                RaisePropertyChanged("Height");
        }

        /// <summary>
        /// Gives the view the keyboard focus.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FocusView()
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_Focus(CPtr);
        }

        /// <summary>
        /// Takes the keyboard focus from the view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnfocusView()
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_Unfocus(CPtr);
        }

        /// <summary>
        /// Pauses or resumes rendering as <see cref="IsRendering"/> says.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyRendering()
        {
            if (!IsLive)
                return;

            if (isRendering)
                NativeMethods.WebView_ResumeRendering(CPtr);
            else
                NativeMethods.WebView_PauseRendering(CPtr);
        }

        /// <summary>
        /// Asks for the security information of the page; the answer arrives as <see cref="IWebView.ShowPageInfo"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestPageInfo()
        {
            VerifyValid();
            NativeMethods.WebView_RequestPageInfo(CPtr);
        }

        #endregion

        #region Input

        /// <summary>
        /// Injects a mouse move, in view coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InjectMouseMove(int x, int y)
        {
            if (!IsLive || (processInput & ViewInput.Mouse) == 0)
                return;

            lastInputPoint = new AweRect(x, y, 0, 0);
            NativeMethods.WebView_InjectMouseMove(CPtr, x, y);
        }

        /// <summary>
        /// Injects the press of a mouse button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InjectMouseDown(MouseButton button)
        {
            if (!IsLive || (processInput & ViewInput.Mouse) == 0)
                return;

            NativeMethods.WebView_InjectMouseDown(CPtr, (int)button);
        }

        /// <summary>
        /// Injects the release of a mouse button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InjectMouseUp(MouseButton button)
        {
            if (!IsLive || (processInput & ViewInput.Mouse) == 0)
                return;

            NativeMethods.WebView_InjectMouseUp(CPtr, (int)button);
        }

        /// <summary>
        /// Injects a turn of the mouse wheel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InjectMouseWheel(int scrollVert, int scrollHorz)
        {
            if (!IsLive || (processInput & ViewInput.Mouse) == 0)
                return;

            NativeMethods.WebView_InjectMouseWheel(CPtr, scrollVert, scrollHorz);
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

            NativeMethods.WebView_Copy(CPtr);
        }

        /// <summary>
        /// Cuts the selection to the clipboard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Cut()
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_Cut(CPtr);
        }

        /// <summary>
        /// Pastes the clipboard at the caret.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Paste()
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_Paste(CPtr);
        }

        /// <summary>
        /// Selects the whole page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectAll()
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_SelectAll(CPtr);
        }

        /// <summary>
        /// Copies the image at a point of the view to the clipboard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyImageAt(int x, int y)
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_CopyImageAt(CPtr, x, y);
        }

        #endregion

        #region Javascript

        /// <summary>
        /// Runs a script in the main frame of the page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExecuteJavascript(string javascript)
        {
            if (IsNullOrEmptyString(javascript))
                return;

            VerifyValid();

            if (!isJSEnabled)
                return;

            NativeMethods.WebView_ExecuteJavascript(CPtr, javascript, string.Empty);

            if (IsExceptionPending())
                throw (Exception)RetrievePendingException();
        }

        /// <summary>
        /// Creates (or gets) a global Javascript object of the page. The object lives as long as
        /// the page; its name is remembered by its remote id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSValue CreateGlobalJavascriptObject(string objectName)
        {
            if (IsNullOrEmptyString(objectName))
                throw new ArgumentNullException("objectName");

            VerifyValid();

            JSValue value = new JSValue(NativeMethods.WebView_CreateGlobalJavascriptObject(CPtr, objectName), true);

            if (value.IsObject)
            {
                JSObject obj = (JSObject)value;
                ((IWebViewInternal)this).GlobalJavascriptObjects[obj.RemoteId] = objectName;
            }

            return value;
        }

        #endregion

        #region IWebView Answers

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebView.LoadURL(Uri url)
        {
            if (url == null)
                throw new ArgumentNullException("url");

            AssertParents();
            LoadURL(url);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebView.SelectPopupMenuItem(int itemIndex)
        {
            userClosedPopup = false;
            DidSelectPopupMenuItem(itemIndex);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebView.CancelPopupMenu()
        {
            DidCancelPopupMenu();
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebView.DidChooseFiles(string[] files, bool shouldWriteFiles)
        {
            DidChooseFiles(files, shouldWriteFiles);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebView.Login(int requestId, string username, string password)
        {
            DidLogin(requestId, username, password);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebView.CancelLogin(int requestId)
        {
            DidCancelLogin(requestId);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebView.DidOverrideCertificateError()
        {
            DidOverrideCertificateError();
        }

        #endregion

        /// <summary>
        /// Loads the specified URL.
        /// </summary>
        /// <param name="url">URL to load.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadURL(Uri url)
        {
            if (Instance.IsEmpty || url == null)
                return;

            if (IsSourceView && url != null && !url.AbsoluteUri.StartsWith("view-source"))
                url = WebURL.Create("view-source:" + url);
            else if (!IsSourceView && url != null && url.AbsoluteUri.StartsWith("view-source"))
                url = WebURL.Create(url.ToString().Replace("view-source:", string.Empty));

            NativeMethods.WebView_LoadURL(CPtr, url ?? WebURL.Blank);

            // A crash of the core process during the native call is raised here as the pending
            // exception instead of passing silently.
            if (CorePool.IsCrashed)
                throw NativeMethods.PendingException.Retrieve();
        }

        /// <summary>
        /// Notifies the core process that a popup menu item was clicked.
        /// </summary>
        /// <param name="index">The index of the selected item in the menu.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidSelectPopupMenuItem(int index)
        {
            if (!IsLive)
                return;
            NativeMethods.WebView_DidSelectPopupMenuItem(CPtr, index);
        }

        /// <summary>
        /// Notifies the core process that the popup menu was canceled by the user.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidCancelPopupMenu()
        {
            if (!IsLive)
                return;
            NativeMethods.WebView_DidCancelPopupMenu(CPtr);
        }

        /// <summary>
        /// Notifies the core process that files were chosen in an open dialog.
        /// </summary>
        /// <param name="filePaths">List of chosen file paths.</param>
        /// <param name="overrideEncoding">Whether we should make an attempt at detecting each file's encoding.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidChooseFiles(string[] filePaths, bool overrideEncoding)
        {
            if (!IsLive)
                return;

            // The array is disposed after the native call, so the native side must not keep the
            // pointer.
            using (WebStringArray webArray = new WebStringArray())
            {
                // Even with no files chosen the native side is still called with an empty array,
                // so the open dialog is always answered.
                if (filePaths == null || filePaths.Length == 0)
                    NativeMethods.WebView_DidChooseFiles(
                        CPtr,
                        webArray.Pointer,
                        overrideEncoding);
                else
                {
                    foreach (string file in filePaths)
                        webArray.Push(file);
                    NativeMethods.WebView_DidChooseFiles(
                        CPtr,
                        webArray.Pointer,
                        overrideEncoding);
                }
            }

            if (CorePool.IsCrashed)
                throw NativeMethods.PendingException.Retrieve();
        }

        /// <summary>
        /// Notifies the core process that the user logged in (or canceled login) on a page that requires authentication.
        /// </summary>
        /// <param name="authorizedPass">The password entered as authentication.</param>
        /// <param name="authorizedUser">The username entered as authentication.</param>
        /// <param name="loginRequestId">The id assigned to this login attempt.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidLogin(int loginRequestId, string authorizedUser, string authorizedPass)
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_DidLogin(CPtr, loginRequestId, authorizedUser, authorizedPass);

            if (CorePool.IsCrashed)
                throw NativeMethods.PendingException.Retrieve();
        }

        /// <summary>
        /// Notifies the core process that the login was canceled.
        /// </summary>
        /// <param name="loginRequestId">The id assigned to this login attempt.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidCancelLogin(int loginRequestId)
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_DidCancelLogin(CPtr, loginRequestId);
        }

        /// <summary>
        /// Notifies core process that this view has overriden a certificate error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidOverrideCertificateError()
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_DidOverrideCertificateError(CPtr);
            // Cleared after the native call, so the view no longer waits for a certificate answer.
            ViewInternal.IsExpectingCertificateResponse = false;
        }

        /// <summary>
        /// Assures that both the native view and memory models are initialized.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AssertParents()
        {
            // Order matters: core initialization is checked first, then the parent window, and
            // only then whether the native view is live.
            WebCore.VerifyValidInitialization();
            CheckParentWindow();
            if (!IsLive)
                throw new InvalidOperationException(Resources.ViewLockFailed);
        }

        /// <summary>
        /// Assures that we can assign a parent window to this view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CheckParentWindow()
        {
            // Only window views need a parent, and only once the core is initialized.
            if (ViewType == WebViewType.Window && WebCore.IsInitialized && Utilities.IsZero(ParentWindow))
                throw new InvalidOperationException(Resources.ParentWindowNotSet);
        }

        /// <summary>
        /// Adds or replaces an action that will be executed when this view has its native part initialized.
        /// </summary>
        /// <param name="key">The unique key of the action.</param>
        /// <param name="action">The action to replace.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddPostNativeCreationAction(string key, Action action)
        {
            if (IsCrashed)
                return;
            if(postNativeCreationActions == null)
                postNativeCreationActions = new Dictionary<string, Action>();
            // Same key replaces the earlier action, so only the last action stored per key runs.
            // Ignored entirely once the view has crashed.
            postNativeCreationActions[key] = action;
        }

        /// <summary>
        /// Executes the actions queued until the native view was initialized.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ProcessQueuedEvent()
        {
            // Once the queued actions have run, later calls do nothing; the flag is set even when
            // an action throws, so a failing action is never retried.
            if (isQueueProcessed)
                return;
            // Guards against re-entry: a queued action or the initialized event can call back into
            // this method while it is still running.
            if (isProcessingQueue)
                return;
            isProcessingQueue = true;

            try
            {
                IWebViewListener listener = this;
                WebViewEventArgs initializedArgs = new WebViewEventArgs(WebViewEventType.NativeViewInitialized);

                // With nothing queued there is no parent window to wait for, so the view counts as
                // initialized at once and the event is raised.
                if (postNativeCreationActions == null)
                {
                    isQueueProcessed = true;
                    listener.InvokeWebViewEvent(initializedArgs);
                    return;
                }

                // On Windows the other actions need a parent window first. The "ParentWindow"
                // action runs alone, and if it still leaves no parent, the rest stay queued for a
                // later call.
                if (Utilities.IsWindows && Utilities.IsZero(ParentWindow))
                {
                    if (postNativeCreationActions.ContainsKey("ParentWindow"))
                    {
                        postNativeCreationActions["ParentWindow"]();
                        // Removed before the loop below so the parent window action does not run a
                        // second time.
                        postNativeCreationActions.Remove("ParentWindow");
                        if (Utilities.IsZero(ParentWindow))
                            return;
                    }
                    else
                        return;
                }
                
                // The finally marks the queue as processed even when an action throws; the clear
                // and the initialized event below are then skipped.
                try
                {
                    foreach (Action action in postNativeCreationActions.Values)
                        action();
                }
                finally
                {
                    isQueueProcessed = true;
                }
                // Dropping the dictionary lets AddPostNativeCreationAction start a fresh one if
                // more actions are added later.
                postNativeCreationActions.Clear();
                postNativeCreationActions = null;
                listener.InvokeWebViewEvent(initializedArgs);
            }
            finally
            {
                // Always released, including on the early returns above, so a later call can try
                // again.
                isProcessingQueue = false;
            }
        }

        /// <summary>
        /// Sets up the managed helpers of this view once its native part exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeNativeView()
        {
            // Nothing is set up without a native pointer.
            if (CPtr.IsEmpty)
                return;

            jsHelper = new JavascriptHelper(this);
            WebViewListener.Attach(this);
            WebCore.AddView(this);

            // On Windows, a window view with no parent gets a temporary window as its parent so
            // the native view has a host. An existing temporary window is never replaced.
            if (Utilities.IsWindows && ViewType == WebViewType.Window && Utilities.IsZero(ParentWindow) && Utilities.IsZero(TemporaryWindow))
            {
                TemporaryWindow = Utilities.CreateTemporaryWindow();
                // Creation can yield a zero handle; in that case the parent stays unset.
                if (!Utilities.IsZero(TemporaryWindow))
                    ParentWindow = TemporaryWindow;
            }

            WebSession session = WebSession;
            if (session != null)
                session.UpdateViewDataSources(this);
        }

        #region Destruction

        /// <summary>
        /// Releases the handlers through which the native side calls this view back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReleaseNativeHandlers()
        {
            RemoveJSMethodListener(this);

            if (jsMethodHandlers != null)
                ClearJSFunctionHandlers(jsMethodHandlers);
        }

        /// <summary>
        /// Cleans up the managed state of the view before its native part is released.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDispose()
        {
            DestroyUnwrappedChildViews();
            MarkToCleanup();

            if (!IsZeroPointer(temporaryWindow))
            {
                IntPtr window = temporaryWindow;
                temporaryWindow = IntPtr.Zero;
                Utilities.DestroyTemporaryWindow(window);
            }

            imeComposition = null;
            surface = null;
            presenter = null;

            base.OnDispose();
        }

        /// <summary>
        /// Destroys the native view this instance owns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void OnDelete(bool isDisposing)
        {
            if (isDisposing)
            {
                DestroyNativeView(CPtr);
                return;
            }

            // The finalizer runs on its own thread; the native view is destroyed on the thread of
            // the core, through a handle that no longer keeps this wrapper alive.
            NativeHandle view = Utilities.ToHandle(CPtr.Handle, null);
            if (WebCore.IsLive)
                WebCore.QueueWork(() => DestroyNativeView(view));
        }

        /// <summary>
        /// Destroys the native views this page created that no view wraps: nothing else would
        /// ever release them once their opener is gone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DestroyUnwrappedChildViews()
        {
            if (unwrappedChildViews == null || unwrappedChildViews.Count == 0)
                return;

            IntPtr[] children = unwrappedChildViews.ToArray();
            unwrappedChildViews.Clear();

            foreach (IntPtr child in children)
            {
                if (WebCore.GetView(child) == null)
                    DestroyNativeView(Utilities.ToHandle(child, this));
            }
        }

        /// <summary>
        /// Cleanups all the resources from this view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void MarkToCleanup()
        {
            // The view is removed from the core and listener lists before its helpers are
            // released, so no new events reach it while it is being torn down.
            WebCore.RemoveView(this);
            WebViewListener.Detach(this);
            ReleaseNativeHandlers();
            WebViewListener.EventListeners.Remove(Instance.Handle);
            initializeView = null;

            nativeViewInitialized = null;
            processCreated = null;
            crashed = null;
            responsiveChanged = null;

            if (jsMethodHandlers != null)
                jsMethodHandlers.Clear();
            jsMethodHandlers = null;

            if (navigationInterceptor != null)
            {
                // The interceptor is unregistered before the reference is dropped so the
                // navigation controller no longer calls into this view.
                NavigationController.UnregisterInterceptor(navigationInterceptor);
                navigationInterceptor = null;
            }

            if (jsHelper != null)
            {
                jsHelper.Dispose();
                jsHelper = null;
            }

            if (globalJavascriptObjects != null)
            {
                globalJavascriptObjects.Clear();
                globalJavascriptObjects = null;
            }

            if (pendingWindowOpen != null)
            {
                pendingWindowOpen.Clear();
                pendingWindowOpen = null;
            }

            if (pdfJSObjects != null)
            {
                pdfJSObjects.Clear();
                pdfJSObjects = null;
            }

            if (acceptedDownloads != null)
            {
                acceptedDownloads.Clear();
                acceptedDownloads = null;
            }
            if (unwrappedChildViews != null)
            {
                unwrappedChildViews.Clear();
                unwrappedChildViews = null;
            }
        }

        /// <summary>
        /// Cleanups all pending data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CleanupPendingData()
        {
            ReleaseNativeHandlers();
            WebViewListener.JSEventListeners.Remove(Instance.Handle);

            // These properties are raised before their backing state is reset below.
            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("FocusedElementType");
            RaisePropertyChanged("ProcessHandle");
            // RenderProcess is only raised while the core is initialized.
            if (WebCore.IsInitialized)
                RaisePropertyChanged("RenderProcess");

            IsNavigating = false;
            IsDocumentReady = false;

            TargetURL = null;
            Selection = Selection.Empty;
            ToolTipText = null;
            LatestContextData = WebContextMenuInfo.Empty;

            // Reset so that a new render process has to be reported before the view counts as
            // created again.
            IsProcessCreated = false;

                // A crashed view keeps a title saying it crashed; any other state gets an empty
                // title.
                Title = NavigationInfo >= NavigationInfo.Crashed
                ? CoreResources.TITLE_Crashed
                : string.Empty;

            if (jsHelper != null)
            {
                jsHelper.Dispose();
                jsHelper = null;
            }

            if (globalJavascriptObjects != null)
            {
                globalJavascriptObjects.Clear();
                globalJavascriptObjects = null;
            }

            if (pendingWindowOpen != null)
            {
                pendingWindowOpen.Clear();
                pendingWindowOpen = null;
            }

            if (pdfJSObjects != null)
            {
                pdfJSObjects.Clear();
                pdfJSObjects = null;
            }

            if (acceptedDownloads != null)
            {
                acceptedDownloads.Clear();
                acceptedDownloads = null;
            }

            if (unwrappedChildViews != null)
            {
                unwrappedChildViews.Clear();
                unwrappedChildViews = null;
            }
        }

        #endregion

        #endregion

        #region Events
        /// <summary>
        /// Occurs when the view is set up and its managed state is initialized.
        /// </summary>
        public event WebViewEventHandler InitializeView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { initializeView = (WebViewEventHandler)Delegate.Combine(initializeView, value); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { initializeView = (WebViewEventHandler)Delegate.Remove(initializeView, value); }
        }

        /// <summary>
        /// Occurs when the native part of the view is initialized and the actions waiting for it have run.
        /// </summary>
        public event WebViewEventHandler NativeViewInitialized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { nativeViewInitialized = (WebViewEventHandler)Delegate.Combine(nativeViewInitialized, value); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { nativeViewInitialized = (WebViewEventHandler)Delegate.Remove(nativeViewInitialized, value); }
        }

        /// <summary>
        /// Occurs when the render process of the view was created.
        /// </summary>
        public event WebViewEventHandler ProcessCreated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { processCreated = (WebViewEventHandler)Delegate.Combine(processCreated, value); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { processCreated = (WebViewEventHandler)Delegate.Remove(processCreated, value); }
        }

        /// <summary>
        /// Occurs when the render process of the view crashed.
        /// </summary>
        public event CrashedEventHandler Crashed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { crashed = (CrashedEventHandler)Delegate.Combine(crashed, value); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { crashed = (CrashedEventHandler)Delegate.Remove(crashed, value); }
        }

        /// <summary>
        /// Occurs when the render process became unresponsive or responsive again.
        /// </summary>
        public event ResponsiveChangedEventHandler ResponsiveChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { responsiveChanged = (ResponsiveChangedEventHandler)Delegate.Combine(responsiveChanged, value); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { responsiveChanged = (ResponsiveChangedEventHandler)Delegate.Remove(responsiveChanged, value); }
        }

        /// <summary>
        /// Occurs when the page created a new view (a popup or window.open).
        /// </summary>
        public event ShowCreatedWebViewEventHandler ShowCreatedWebView;

        /// <summary>
        /// Occurs when the DOM of the page is ready.
        /// </summary>
        public event DocumentReadyEventHandler DocumentReady;

        /// <summary>
        /// Occurs when a frame started loading.
        /// </summary>
        public event LoadingFrameEventHandler LoadingFrame;

        /// <summary>
        /// Occurs when a frame failed to load.
        /// </summary>
        public event LoadingFrameFailedEventHandler LoadingFrameFailed;

        /// <summary>
        /// Occurs when a frame finished loading.
        /// </summary>
        public event FrameEventHandler LoadingFrameComplete;

        /// <summary>
        /// Occurs when the page asks for files.
        /// </summary>
        public event FileDialogEventHandler ShowFileChooser;

        /// <summary>
        /// Occurs when the page needs authentication.
        /// </summary>
        public event LoginRequestEventHandler LoginRequest;

        /// <summary>
        /// Occurs when the certificate of the page is not valid.
        /// </summary>
        public event CertificateErrorEventHandler CertificateError;

        /// <summary>
        /// Occurs when the page asks to be printed.
        /// </summary>
        public event PrintRequestEventHandler PrintRequest;

        /// <summary>
        /// Occurs when printing started.
        /// </summary>
        public event PrintOperationEventHandler Printing;

        /// <summary>
        /// Occurs when printing failed.
        /// </summary>
        public event PrintOperationEventHandler PrintFailed;

        /// <summary>
        /// Occurs when printing finished.
        /// </summary>
        public event PrintCompleteEventHandler PrintComplete;

        /// <summary>
        /// Occurs when the page asks to download a file.
        /// </summary>
        public event DownloadEventHandler Download;

        /// <summary>
        /// Occurs when the page asks for a popup (select) menu.
        /// </summary>
        public event PopupMenuEventHandler ShowPopupMenu;

        /// <summary>
        /// Occurs when the page asks for a context menu.
        /// </summary>
        public event ContextMenuEventHandler ShowContextMenu;

        /// <summary>
        /// Occurs when the security information of the page arrived. Implemented explicitly: the
        /// name is taken by the static ShowPageInfo helper of this class.
        /// </summary>
        event PageInfoEventHandler IWebView.ShowPageInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { showPageInfo = (PageInfoEventHandler)Delegate.Combine(showPageInfo, value); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { showPageInfo = (PageInfoEventHandler)Delegate.Remove(showPageInfo, value); }
        }

        /// <summary>
        /// Occurs when the page asks to close its window.
        /// </summary>
        public event WindowCloseEventHandler WindowClose;

        /// <summary>
        /// Occurs when the page shows an alert, confirm or prompt dialog.
        /// </summary>
        public event JavascriptDialogEventHandler ShowJavascriptDialog;

        /// <summary>
        /// Occurs when the page asks the host window to minimize, maximize, restore or exit.
        /// </summary>
        public event JavascriptRequestEventHandler JavascriptRequest;

        /// <summary>
        /// Occurs when the page sent a message to the host.
        /// </summary>
        public event JavascriptMessageEventHandler JavascriptMessage;

        /// <summary>
        /// Occurs when the page wrote to its console.
        /// </summary>
        public event ConsoleMessageEventHandler ConsoleMessage;

        #endregion

        #region Event Raisers

        /// <summary>
        /// Raises <see cref="InitializeView"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnInitializeView(WebViewEventArgs e)
        {
            WebViewEventHandler handler = initializeView;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="NativeViewInitialized"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnNativeViewInitialized(WebViewEventArgs e)
        {
            WebViewEventHandler handler = nativeViewInitialized;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="ProcessCreated"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnProcessCreated(WebViewEventArgs e)
        {
            WebViewEventHandler handler = processCreated;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="Crashed"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnCrashed(CrashedEventArgs e)
        {
            CrashedEventHandler handler = crashed;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="ResponsiveChanged"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnResponsiveChanged(ResponsiveChangedEventArgs e)
        {
            ResponsiveChangedEventHandler handler = responsiveChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="ShowCreatedWebView"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnShowCreatedWebView(ShowCreatedWebViewEventArgs e)
        {
            ShowCreatedWebViewEventHandler handler = ShowCreatedWebView;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="DocumentReady"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnDocumentReady(DocumentReadyEventArgs e)
        {
            DocumentReadyEventHandler handler = DocumentReady;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="LoadingFrame"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnLoadingFrame(LoadingFrameEventArgs e)
        {
            LoadingFrameEventHandler handler = LoadingFrame;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="LoadingFrameFailed"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnLoadingFrameFailed(LoadingFrameFailedEventArgs e)
        {
            LoadingFrameFailedEventHandler handler = LoadingFrameFailed;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="LoadingFrameComplete"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnLoadingFrameComplete(FrameEventArgs e)
        {
            FrameEventHandler handler = LoadingFrameComplete;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="ShowFileChooser"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnShowFileChooser(FileDialogEventArgs e)
        {
            FileDialogEventHandler handler = ShowFileChooser;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="LoginRequest"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnLoginRequest(LoginRequestEventArgs e)
        {
            LoginRequestEventHandler handler = LoginRequest;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="CertificateError"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnCertificateError(CertificateErrorEventArgs e)
        {
            CertificateErrorEventHandler handler = CertificateError;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="PrintRequest"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPrintRequest(PrintRequestEventArgs e)
        {
            PrintRequestEventHandler handler = PrintRequest;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="Printing"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPrinting(PrintOperationEventArgs e)
        {
            PrintOperationEventHandler handler = Printing;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="PrintFailed"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPrintFailed(PrintOperationEventArgs e)
        {
            PrintOperationEventHandler handler = PrintFailed;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="PrintComplete"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPrintComplete(PrintCompleteEventArgs e)
        {
            PrintCompleteEventHandler handler = PrintComplete;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="Download"/>, then the core's download event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnDownload(DownloadEventArgs e)
        {
            DownloadEventHandler handler = Download;
            if (handler != null)
                handler(this, e);

            // A download the view's handlers did not refuse is offered to the core, which lists
            // it in WebCore.Downloads.
            if (!IsCancelled(e))
                WebCore.OnDownload(e);
        }

        /// <summary>
        /// Raises <see cref="ShowPopupMenu"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnShowPopupMenu(PopupMenuEventArgs e)
        {
            PopupMenuEventHandler handler = ShowPopupMenu;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="ShowContextMenu"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnShowContextMenu(ContextMenuEventArgs e)
        {
            ContextMenuEventHandler handler = ShowContextMenu;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="IWebView.ShowPageInfo"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnShowPageInfo(PageInfoEventArgs e)
        {
            PageInfoEventHandler handler = showPageInfo;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="WindowClose"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnWindowClose(WindowCloseEventArgs e)
        {
            WindowCloseEventHandler handler = WindowClose;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="ShowJavascriptDialog"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnShowJavascriptDialog(JavascriptDialogEventArgs e)
        {
            JavascriptDialogEventHandler handler = ShowJavascriptDialog;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="JavascriptRequest"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnJavascriptRequest(JavascriptRequestEventArgs e)
        {
            JavascriptRequestEventHandler handler = JavascriptRequest;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="JavascriptMessage"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnJavascriptMessage(JavascriptMessageEventArgs e)
        {
            JavascriptMessageEventHandler handler = JavascriptMessage;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises <see cref="ConsoleMessage"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnConsoleMessage(ConsoleMessageEventArgs e)
        {
            ConsoleMessageEventHandler handler = ConsoleMessage;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region IWebViewListener

        /// <inheritdoc />
        Uri IWebViewListener.Source
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Source; }
        }

        /// <summary>
        /// Raises the event of an argument that carries only its kind.
        /// </summary>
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

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnInitializeView(WebViewEventArgs e)
        {
            OnInitializeView(e);
        }

        #region View

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeTitle(string title)
        {
            // While a verbose view shows its loading title, the page title waits for the end of
            // the load (OnLoadingFrameComplete reads it back).
            if (NavigationInfo == NavigationInfo.Verbose && IsNavigating)
                return;

            Title = title;
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeAddressBar(Uri url)
        {
            RaisePropertyChanged("Source");
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeTooltip(string tooltip)
        {
            ToolTipText = tooltip;

            if (IsNullOrEmptyString(tooltip))
                ViewInternal.HideToolTip();
            else
                ViewInternal.ShowToolTip(tooltip);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeTargetURL(Uri url)
        {
            TargetURL = url;
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeCursor(CursorChangedEventArgs e)
        {
            ViewInternal.ViewCursorChanged(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeFocus(FocusedElementType focusedElementType)
        {
            RaisePropertyChanged("FocusedElementType");
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnConsoleMessage(ConsoleMessageEventArgs e)
        {
            OnConsoleMessage(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowCreatedWebView(ShowCreatedWebViewEventArgs e)
        {
            object childView = GetChildView(e);
            IntPtr newViewInstance = GetNewViewInstance(e);

            // A view created by window.open gets the specs the page passed; the entry is used
            // once.
            int childId = GetChildViewIdentifier(childView);
            if (pendingWindowOpen != null && pendingWindowOpen.ContainsKey(childId))
            {
                SetSpecs(e, pendingWindowOpen[childId]);
                pendingWindowOpen.Remove(childId);
            }

            AddNewChildView(newViewInstance, this, childView);
            OnShowCreatedWebView(e);

            // Nobody wanted the new view: it is destroyed at once, with its temporary host.
            if (IsCancelled(e))
            {
                DestroyNativeView(GetChildViewInstance(childView));
                DestroyChildTemporaryWindow(childView);
                ((IDisposable)childView).Dispose();
                return;
            }

            if (unwrappedChildViews == null)
                unwrappedChildViews = new List<IntPtr>();
            unwrappedChildViews.Add(newViewInstance);
        }

        #endregion

        #region Load

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnBeginLoadingFrame(BeginLoadingFrameEventArgs e)
        {
            EnsureViewProcessCreated(this);

            // A new main-frame load forgets the certificate answer of the previous page.
            if (IsBeginLoadingMainFrame(e))
                SetExpectingCertificateResponse(this, false);

            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("Source");
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnLoadingFrame(LoadingFrameEventArgs e)
        {
            EnsureViewProcessCreated(this);

            if (IsFrameEventMainFrame(e))
            {
                IsNavigating = true;
                IsDocumentReady = false;
                HTML = string.Empty;
                Selection = Selection.Empty;

                if (NavigationInfo == NavigationInfo.Verbose)
                    Title = (string)GetLoadingTitle();
            }

            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("Source");
            OnLoadingFrame(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnLoadingFrameFailed(LoadingFrameFailedEventArgs e)
        {
            if (IsFrameEventMainFrame(e))
            {
                IsNavigating = false;

                // An aborted load is an error only for a verbose view, and never when a download
                // took the navigation over.
                bool aborted = GetLoadingErrorCode(e) == NetError.Aborted;
                bool showError = NavigationInfo > NavigationInfo.None &&
                    !(aborted && (NavigationInfo == NavigationInfo.Normal || !UriNotEquals(e.Url, beforeDownloadURL)));

                if (showError)
                    Title = IsNullOrEmptyString(e.ErrorDescription)
                        ? (string)GetErrorTitle()
                        : string.Concat((string)GetErrorTitle(), ": ", e.ErrorDescription);
            }

            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("Source");
            RaiseLoadingFrameFailed(this, e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnLoadingFrameComplete(FrameEventArgs e)
        {
            if (IsFrameEventMainFrame(e))
            {
                IsNavigating = false;
                SetExpectingCertificateResponse(this, false);

                // The loading title gives way to the title of the page.
                if (NavigationInfo == NavigationInfo.Verbose && IsLive)
                    Title = NativeMethods.WebView_title(CPtr);
            }

            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("Source");
            OnLoadingFrameComplete(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnDocumentReady(DocumentReadyEventArgs e)
        {
            EnsureViewProcessCreated(this);

            JavascriptHelper helper = jsHelper;
            if (helper != null && isJSEnabled && !GetIsJSHelperRegistered(this))
                RegisterJSHelper(helper);

            IsDocumentReady = true;

            // The page-side helper passes its global environment; the native notice does not,
            // and gets the one of the connected helper.
            object environment = GetEnvironment(e);
            if (environment == null && helper != null && helper.IsConnected)
            {
                environment = helper.Delegate.GetGlobal();
                SetEnvironment(e, environment);
            }

            if (environment != null && IsGlobalValid(environment) && helper != null && helper.IsConnected)
                JavascriptExecutionContext.Execute<DocumentReadyEventArgs>(RaiseDocumentReadyOnThis, e, helper.Delegate);
            else
                RaiseDocumentReady(this, e);
        }

        /// <summary>
        /// Raises DocumentReady on this view (the target of the Javascript execution context).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseDocumentReadyOnThis(DocumentReadyEventArgs e)
        {
            RaiseDocumentReady(this, e);
        }

        #endregion

        #region Process

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnProcessCreated(WebViewEventArgs e)
        {
            // Reported once per render process; a crash clears the flag.
            if (IsProcessCreated)
                return;

            bool recovered = isCrashed;
            isCrashed = false;
            IsProcessCreated = true;
            identifier = GetViewIdFromHandle(Instance.Handle);

            // A view coming back from a crash needs its helpers again.
            if (recovered)
            {
                if (jsHelper == null)
                    jsHelper = new JavascriptHelper(this);
                InitializeJSMethodLists();
                AddJSMethodListener(this);
                NavigationController.RegisterInterceptor(identifier, navigationInterceptor);
                RaisePropertyChanged("IsCrashed");
                RaisePropertyChanged("IsLive");
                RaisePropertyChanged("NavigationInfo");
            }

            RaisePropertyChanged("ProcessId");
            RaisePropertyChanged("ProcessHandle");
            RaisePropertyChanged("RenderProcess");

            ProcessQueuedEvent();
            RaiseProcessCreated(this, e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnResponsiveChanged(ResponsiveChangedEventArgs e)
        {
            OnResponsiveChanged(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnCrashed(CrashedEventArgs e)
        {
            isCrashed = true;
            RaisePropertyChanged("IsCrashed");
            RaisePropertyChanged("IsLive");

            // Handlers still see the crashed view before its state is reset.
            RaiseCrashed(this, e);
            NotifyNativeViewCrashed(this);
        }

        #endregion

        #region Menu

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowPopupMenu(PopupMenuEventArgs e)
        {
            // The user already closed the popup: the request is answered without showing it.
            if (userClosedPopup)
            {
                userClosedPopup = false;
                CancelViewPopupMenu(this);
                return;
            }

            RaiseShowPopupMenu(this, e);

            if (IsCancelled(e))
            {
                CancelViewPopupMenu(this);
                return;
            }

            if (e.Handled)
                return;

            ViewInternal.ShowPopup(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowContextMenu(ContextMenuEventArgs e)
        {
            WebContextMenuInfo info = GetContextMenuInfo(e);

            ViewInternal.HideToolTip();
            LatestContextData = info;
            RaiseShowContextMenu(this, e);

            if (IsContextMenuHandled(e))
                return;

            ViewInternal.ShowWebContextMenu(info);
        }

        #endregion

        #region Dialog

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowFileChooser(FileDialogEventArgs e)
        {
            OnShowFileChooser(e);

            if (IsCancelled(e))
            {
                DidChooseFiles(null, GetFileDialogMode(e) == WebFileChooserMode.Save);
                return;
            }

            switch (GetFileDialogHandled(e))
            {
                case EventHandling.Default:
                    ViewInternal.ShowChooseFilesDialog(e);
                    break;

                case EventHandling.Modal:
                    ViewInternal.ChooseFilesRespond(e);
                    break;
            }
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowLoginDialog(LoginRequestEventArgs e)
        {
            isModalContext = true;

            try
            {
                RaiseLoginRequest(this, e);

                if (IsCancelled(e))
                {
                    CancelLoginRequest(this, GetLoginInfo(e).RequestId);
                    return;
                }

                switch (GetLoginHandled(e))
                {
                    case EventHandling.Default:
                        ViewInternal.ShowLoginDialog(e);
                        break;

                    case EventHandling.Modal:
                        ViewInternal.LoginRespond(e);
                        break;
                }
            }
            finally
            {
                isModalContext = false;
            }
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowCertificateErrorDialog(CertificateErrorEventArgs e)
        {
            SetExpectingCertificateResponse(this, true);
            OnCertificateError(e);

            switch (GetCertificateErrorHandled(e))
            {
                case EventHandling.Default:
                    ShowCertificateError(this, e);
                    break;

                case EventHandling.Modal:
                    RespondToCertificateError(this, e);
                    break;
            }
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowPageInfo(PageInfoEventArgs e)
        {
            OnShowPageInfo(e);

            if (IsPageInfoHandled(e))
                return;

            ShowPageInfo(this, GetPageInfo(e));
        }

        #endregion

        #region Print

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnPrintRequest(PrintRequestEventArgs e)
        {
            OnPrintRequest(e);

            if (IsCancelled(e) || IsPrintRequestHandled(e))
                return;

            PrintView(this);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnPrinting(PrintOperationEventArgs e)
        {
            RaisePrinting(this, e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnPrintFailed(PrintOperationEventArgs e)
        {
            RaisePrintFailed(this, e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnPrintComplete(PrintCompleteEventArgs e)
        {
            RaisePrintComplete(this, e);
        }

        #endregion

        #region Download

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnBeforeDownload(UrlEventArgs e)
        {
            // The navigation to this address turns into a download and is aborted; that abort
            // is no load error.
            beforeDownloadURL = e.Url;
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnRequestDownload(DownloadEventArgs e)
        {
            Uri url = (Uri)GetDownloadUrl(e);

            if (!UriNotEquals(beforeDownloadURL, url))
                beforeDownloadURL = null;

            downloadIdentifier = e.Id;

            // With PDF.js on, a PDF the page navigated to is shown in the viewer instead of
            // downloaded; an explicit download action still downloads.
            if (GetIsPdfJSEnabled(this) && Utilities.IsPdfFileName((string)GetSuggestedFileName(e)) &&
                !IsPdfDownloadAction(url))
            {
                SetCancel(e, true);
                LoadURL(PdfDataSource.CreateViewerRequestQuery(this, (string)GetSuggestedFileName(e), url));
                return;
            }

            OnDownload(e);

            if (IsCancelled(e))
                return;

            if (!e.Handled)
                ShowDownload(this, e);

            // No chosen file, from a handler or from the dialog, cancels the download.
            if (IsNullOrEmptyString(GetSelectedFile(e)))
            {
                SetCancel(e, true);
                return;
            }

            if (acceptedDownloads == null)
                acceptedDownloads = new List<int>();
            if (!acceptedDownloads.Contains(e.Id))
                acceptedDownloads.Add(e.Id);
        }

        #endregion

        #region IME

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnUpdateIME(IMEUpdateEventArgs e)
        {
            // Without a composition handed out as a service nobody draws the IME window.
            if (imeComposition == null)
                return;

            UpdateComposition(imeComposition, e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeIMERange(IMERangeChangedEventArgs e)
        {
            if (imeComposition == null)
                return;

            imeComposition.OnChangeRange(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnCancelIME(EventArgs e)
        {
            if (imeComposition == null)
                return;

            CancelComposition(imeComposition, e);
        }

        #endregion

        #region Javascript

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnWindowOpen(JSWindowOpenSpecs specs)
        {
            // The engine reports the new view with its identifier, which is the routing id the
            // page will use next; the specs wait for it there.
            if (pendingWindowOpen == null)
                pendingWindowOpen = new Dictionary<int, JSWindowOpenSpecs>();

            int nextViewId = GetViewIdFromRoute(NativeMethods.WebView_process_id(CPtr), ViewInternal.GetNextRoutingID());
            pendingWindowOpen[nextViewId] = specs;
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnWindowUnload(WebViewEventArgs e)
        {
            IsDocumentReady = false;
            Selection = Selection.Empty;
            ClearRemoteObjectDelegates();
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnWindowClose(WindowCloseEventArgs e)
        {
            OnWindowClose(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnHTMLChanged(string html)
        {
            HTML = html;
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnSelectionChanged(WebSelectionEventArgs e)
        {
            Selection = e.Selection;
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowJavascriptDialog(JavascriptDialogEventArgs e)
        {
            isModalContext = true;

            try
            {
                OnShowJavascriptDialog(e);

                if (!e.Handled)
                    ViewInternal.ShowJSDialog(e);
            }
            finally
            {
                isModalContext = false;
            }
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnJavascriptRequest(JavascriptRequestEventArgs e)
        {
            OnJavascriptRequest(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnJavascriptMessage(JavascriptMessageEventArgs e)
        {
            OnJavascriptMessage(e);
        }

        #endregion

        #endregion

        #region IWebViewInternal

        /// <inheritdoc />
        IntPtr IWebViewInternal.NativeView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsZeroPointer(nativeView) ? NativeWindow : nativeView; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { nativeView = value; }
        }

        /// <inheritdoc />
        bool IWebViewInternal.InDesigner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return site != null && site.DesignMode; }
        }

        /// <inheritdoc />
        IWebViewInternal IWebViewInternal.ViewInternal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ViewInternal; }
        }

        /// <inheritdoc />
        IWebViewListener IWebViewInternal.ViewListener
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ViewListener; }
        }

        /// <inheritdoc />
        WebPreferences IWebViewInternal.Preferences
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return session != null ? GetSessionPreferences(session) : WebPreferences.Default; }
        }

        /// <summary>
        /// Gets or sets whether the native part of the view is initialized.
        /// </summary>
        internal bool IsViewInitialized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isViewInitialized; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (isViewInitialized == value)
                    return;

                isViewInitialized = value;
                RaisePropertyChanged("IsViewInitialized");
            }
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsViewInitialized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsViewInitialized; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { IsViewInitialized = value; }
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsJSEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isJSEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (isJSEnabled == value)
                    return;

                isJSEnabled = value;
                RaisePropertyChanged("IsJavascriptEnabled");
            }
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsPdfJSEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isPdfJSEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isPdfJSEnabled = value; }
        }

        /// <inheritdoc />
        int IWebViewInternal.InspectedView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return inspectedView; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { inspectedView = value; }
        }

        /// <inheritdoc />
        IntPtr IWebViewInternal.TemporaryWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return TemporaryWindow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { TemporaryWindow = value; }
        }

        /// <inheritdoc />
        bool IWebViewInternal.CanRecreateView
        {
            // Only a crashed native view outside a designer is created again.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !Instance.IsEmpty && !((IWebViewInternal)this).InDesigner && IsCrashed; }
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsSynchronousJSContext
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isSynchronousJSContext; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (isSynchronousJSContext == value)
                    return;

                isSynchronousJSContext = value;

                // A synchronous call made while a synchronous message is dispatched must not time
                // out; the timeout is lifted until the dispatch ends.
                if (!value || !isInSyncMessageDispatcher || !IsLive)
                    return;

                NativeMethods.WebView_set_sync_message_timeout(CPtr, Timeout.Infinite);
                SetSyncMessageTimeoutReset(this, true);
            }
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsInSyncMessageDispatcher
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isInSyncMessageDispatcher; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (isInSyncMessageDispatcher == value)
                    return;

                isInSyncMessageDispatcher = value;

                // The timeout lifted during the dispatch is restored when it ends.
                if (value || !isSyncMessageTimeoutReset)
                    return;

                if (IsLive)
                    NativeMethods.WebView_set_sync_message_timeout(CPtr, synchronousMessageTimeout);
                SetSyncMessageTimeoutReset(this, false);
            }
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsJSHelperRegistered
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return jsHelper != null && jsHelper.IsRegistered; }
        }

        /// <inheritdoc />
        NavigationInterceptor IWebViewInternal.NavigationInterceptor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return navigationInterceptor; }
        }

        /// <inheritdoc />
        JavascriptHelper IWebViewInternal.JavascriptFramework
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (jsHelper == null)
                    jsHelper = new JavascriptHelper(this);

                return jsHelper;
            }
        }

        /// <inheritdoc />
        Dictionary<uint, string> IWebViewInternal.GlobalJavascriptObjects
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (globalJavascriptObjects == null)
                    globalJavascriptObjects = new Dictionary<uint, string>();

                return globalJavascriptObjects;
            }
        }

        /// <inheritdoc />
        Dictionary<FileRequest, JSObject> IWebViewInternal.PdfJSObjects
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (pdfJSObjects == null)
                    pdfJSObjects = new Dictionary<FileRequest, JSObject>();

                return pdfJSObjects;
            }
        }

        /// <inheritdoc />
        Dictionary<int, JSWindowOpenSpecs> IWebViewInternal.PendingWindowOpen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (pendingWindowOpen == null)
                    pendingWindowOpen = new Dictionary<int, JSWindowOpenSpecs>();

                return pendingWindowOpen;
            }
        }

        /// <inheritdoc />
        int IWebViewInternal.DownloadIdentifier
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return downloadIdentifier; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { downloadIdentifier = value; }
        }

        /// <inheritdoc />
        bool IWebViewInternal.DestructionRequested
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return destructionRequested; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { destructionRequested = value; }
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsSyncMessageTimeoutReset
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isSyncMessageTimeoutReset; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isSyncMessageTimeoutReset = value; }
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsModalContext
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isModalContext; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isModalContext = value; }
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsExpectingCertificateResponse
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isExpectingCertificateResponse; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isExpectingCertificateResponse = value; }
        }

        /// <inheritdoc />
        AweRect IWebViewInternal.OpenPopupBounds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return openPopupBounds; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { openPopupBounds = value; }
        }

        /// <inheritdoc />
        AweRect IWebViewInternal.LastInputPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return lastInputPoint; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { lastInputPoint = value; }
        }

        /// <inheritdoc />
        bool IWebViewInternal.UserClosedPopup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return userClosedPopup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { userClosedPopup = value; }
        }

        /// <inheritdoc />
        WebContextMenuInfo? IWebViewInternal.TemporaryContextData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return temporaryContextData; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { temporaryContextData = value; }
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.RaisePropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises PropertyChanged for a property once the core has run a number of update
        /// cycles, so the engine state the property reads has settled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.RaisePropertyChanged(string propertyName, int updateCycles)
        {
            if (updateCycles <= 0)
            {
                RaisePropertyChanged(propertyName);
                return;
            }

            WebCore.QueueWork(new WebCoreAsyncResult(this, (Action)(() => RaisePropertyChanged(propertyName))), updateCycles);
        }

        /// <summary>
        /// Creates the surface of an offscreen view when no handler of the core provides one:
        /// a bitmap surface of the requested size. Window views paint to their own window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        ISurface IWebViewInternal.CreateDefaultSurface(CreateSurfaceEventArgs e)
        {
            // The engine asks for a surface of the size of the view.
            if (width != e.Width || height != e.Height)
            {
                width = e.Width;
                height = e.Height;
                RaisePropertyChanged("Width");
                RaisePropertyChanged("Height");
            }

            if (ViewType == WebViewType.Window)
                return null;

            Surface = new BitmapSurface(e.Width, e.Height);
            return Surface;
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowJSDialog(JavascriptDialogEventArgs e)
        {
            IWebViewPresenter presenter = Presenter;

            // With nobody to show it, the dialog stays canceled (its initial state).
            if (presenter == null)
                return;

            presenter.ShowJSDialog(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowPopup(PopupMenuEventArgs e)
        {
            IWebViewPresenter presenter = Presenter;

            // The engine waits for an answer; with nobody to show the menu it is canceled.
            if (presenter == null)
            {
                CancelViewPopupMenu(this);
                return;
            }

            userClosedPopup = false;
            presenter.ShowPopupMenu(e.Info);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.HidePopup(bool cancel)
        {
            IWebViewPresenter presenter = Presenter;

            if (presenter != null)
                presenter.HidePopupMenu(cancel);

            openPopupBounds = AweRect.Empty;

            if (cancel)
                CancelViewPopupMenu(this);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowChooseFilesDialog(FileDialogEventArgs e)
        {
            IWebViewPresenter presenter = Presenter;

            // The engine waits for an answer; with nobody to ask, no file is chosen.
            if (presenter == null)
            {
                DidChooseFiles(null, GetFileDialogMode(e) == WebFileChooserMode.Save);
                return;
            }

            presenter.ShowChooseFilesDialog(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowDownloadDialog(DownloadEventArgs e)
        {
            IWebViewPresenter presenter = Presenter;

            // With nobody to ask, no file is chosen and the download is canceled by the caller.
            if (presenter == null)
                return;

            presenter.ShowDownloadDialog(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowLoginDialog(LoginRequestEventArgs e)
        {
            IWebViewPresenter presenter = Presenter;

            // The engine waits for an answer; with nobody to ask, the login is canceled.
            if (presenter == null)
            {
                DidCancelLogin(GetLoginInfo(e).RequestId);
                return;
            }

            presenter.ShowLoginDialog(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowCertificateErrorDialog(CertificateErrorEventArgs e)
        {
            IWebViewPresenter presenter = Presenter;

            // With nobody to ask, the error stands (the page is not overridden).
            if (presenter == null)
            {
                RespondToCertificateError(this, e);
                return;
            }

            presenter.ShowCertificateErrorDialog(e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.ViewCursorChanged(CursorChangedEventArgs e)
        {
            IWebViewPresenter presenter = Presenter;

            if (presenter == null)
                return;

            presenter.ShowCursor(e.CursorType);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowToolTip(string toolTip)
        {
            IWebViewPresenter presenter = Presenter;

            if (presenter == null)
                return;

            presenter.ShowToolTip(toolTip);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.HideToolTip()
        {
            IWebViewPresenter presenter = Presenter;

            if (presenter == null)
                return;

            presenter.HideToolTip();
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowWebContextMenu(WebContextMenuInfo info)
        {
            IWebViewPresenter presenter = Presenter;

            if (presenter == null)
                return;

            presenter.ShowWebContextMenu(info);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.ShowWebPageInfo(WebPageInfo info)
        {
            IWebViewPresenter presenter = Presenter;

            if (presenter == null)
                return;

            presenter.ShowWebPageInfo(info);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.Print()
        {
            IWebViewPresenter presenter = Presenter;

            if (presenter == null)
                return;

            presenter.Print();
        }

        /// <summary>
        /// The render process crashed: the state of the old page is dropped. The view comes back
        /// when the engine reports a new render process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.NativeViewCrashed()
        {
            isCrashed = true;
            CleanupPendingData();
            NavigationController.UnregisterInterceptor(navigationInterceptor);

            // The queued actions run again for the new render process.
            isQueueProcessed = false;
            IsViewInitialized = false;
            RaisePropertyChanged("NavigationInfo");
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.VerifyValid()
        {
            VerifyValid();
        }

        /// <summary>
        /// Throws when the core is not running or the view is not live.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void VerifyValid()
        {
            VerifyCoreLive();

            if (!IsLive)
                throw new InvalidOperationException((string)GetInvalidWebViewMessage());
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.SetParent(IWebView parent)
        {
            if (parentView == parent)
                return;

            parentView = parent;
            RaisePropertyChanged("ParentView");
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.EnsureProcessCreated()
        {
            if (IsProcessCreated || !IsLive)
                return;

            ViewListener.OnProcessCreated(new WebViewEventArgs(WebViewEventType.None));
        }

        /// <summary>
        /// Creates the collections the Javascript helper and the data sources fill.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InitializeJSMethodLists()
        {
            if (jsMethodHandlers == null)
                jsMethodHandlers = new Dictionary<string, JSFunctionDelegate>();
            if (globalJavascriptObjects == null)
                globalJavascriptObjects = new Dictionary<uint, string>();
            if (pendingWindowOpen == null)
                pendingWindowOpen = new Dictionary<int, JSWindowOpenSpecs>();
            if (pdfJSObjects == null)
                pdfJSObjects = new Dictionary<FileRequest, JSObject>();
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.InitializeJSMethodLists()
        {
            InitializeJSMethodLists();
        }

        /// <summary>
        /// Drops the handlers of the custom methods of remote objects and the names of the
        /// global objects: they belong to the page that is gone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearRemoteObjectDelegates()
        {
            if (jsMethodHandlers != null)
                ClearJSFunctionHandlers(jsMethodHandlers);
            if (globalJavascriptObjects != null)
                ClearStringMap(globalJavascriptObjects);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.ClearRemoteObjectDelegates()
        {
            ClearRemoteObjectDelegates();
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.LoginRespond(LoginRequestEventArgs e)
        {
            int requestId = GetLoginInfo(e).RequestId;

            if (IsCancelled(e))
                DidCancelLogin(requestId);
            else
                DidLogin(requestId, e.Username, e.Password);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.CertificateErrorRespond(CertificateErrorEventArgs e)
        {
            // Only an overridable error can be ignored; otherwise the engine keeps its error page.
            if (e.Ignore && e.IsOverridable)
                DidOverrideCertificateError();
            else
                SetExpectingCertificateResponse(this, false);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.ChooseFilesRespond(FileDialogEventArgs e)
        {
            bool shouldWriteFiles = GetFileDialogMode(e) == WebFileChooserMode.Save;

            if (IsCancelled(e))
                DidChooseFiles(null, shouldWriteFiles);
            else
                DidChooseFiles((string[])GetSelectedFiles(e), shouldWriteFiles);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.DidChooseDownloadPath(int downloadId, string path)
        {
            if (IsNullOrEmptyString(path))
                throw new ArgumentNullException("path");

            if (acceptedDownloads != null)
                acceptedDownloads.Remove(downloadId);

            if (!IsLive)
                return;

            NativeMethods.WebView_DidChooseDownloadPath(CPtr, downloadId, path);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.CancelDownload(int downloadId)
        {
            if (acceptedDownloads != null)
                acceptedDownloads.Remove(downloadId);

            if (!IsLive)
                return;

            NativeMethods.WebView_DidCancelDownload(CPtr, downloadId);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.SetJavascriptMethodHandler(JSObject obj, string methodName, JSFunctionDelegate handler)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (IsNullOrEmptyString(methodName))
                throw new ArgumentNullException("methodName");

            InitializeJSMethodLists();

            string key = JSObject.CreateMethodKey(obj.RemoteId, methodName);

            if (handler.IsEmpty)
            {
                jsMethodHandlers.Remove(key);
                return;
            }

            // The page reaches the handler through a custom method of the remote object.
            if (!NativeMethods.JSObject_HasMethod(JSObject.getCPtr(obj), methodName))
                obj.SetCustomMethod(methodName, handler.IsSynchronous);

            jsMethodHandlers[key] = handler;
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.SetPdfJSObject(string path, string frameId, JSObject pdfView)
        {
            if (IsNullOrEmptyString(path) || pdfView == null)
                return;

            Dictionary<FileRequest, JSObject> pdfObjects = ((IWebViewInternal)this).PdfJSObjects;
            FileRequest request = new FileRequest(path, Identifier);

            // A viewer in a named frame replaces the one registered for the same file before.
            JSObject previous;
            if (pdfObjects.TryGetValue(request, out previous) && !ReferenceEquals(previous, pdfView) && frameId != null)
                previous.Dispose();

            pdfObjects[request] = pdfView;
        }

        /// <summary>
        /// A custom method of a remote object was called by the page: the Javascript helper
        /// answers its own object, the handlers set with SetJavascriptMethodHandler the others.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.OnJavascriptMethodCall(JavascriptMethodEventArgs e)
        {
            JavascriptHelper helper = jsHelper;

            if (helper != null && helper.IsJIFObject(e.RemoteObjectId))
            {
                helper.OnMethodCall(this, e);
                return;
            }

            JSFunctionDelegate handler;
            if (jsMethodHandlers == null || !jsMethodHandlers.TryGetValue(JSObject.CreateMethodKey(e.RemoteObjectId, e.MethodName), out handler))
                return;

            handler.Invoke(this, e);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.OnJavascriptExecutionContext<T>(JavascriptExecutionEventArgs<T> e)
        {
            if (e.RoutineWithState != null)
                e.RoutineWithState(e.Environment, e.State);
            else if (e.Routine != null)
                e.Routine(e.Environment);
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        IDisposable IWebViewInternal.GetSyncJavascriptContext(bool activate)
        {
            return activate ? new SyncJavascriptContext(this) : null;
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        IDisposable IWebViewInternal.GetSyncMessageDispatcherContext()
        {
            return new SyncMessageDispatcherContext(this);
        }

        /// <summary>
        /// Reads the selection of the page again: the helper sends it back through its
        /// selection callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewInternal.UpdateSelectionStatus()
        {
            JavascriptHelper helper = jsHelper;

            if (helper == null || !helper.IsConnected || !IsLive)
            {
                Selection = Selection.Empty;
                return;
            }

            Selection = helper.Selection;
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        int IWebViewInternal.GetNextRoutingID()
        {
            return IsLive ? NativeMethods.WebView_next_routing_id(CPtr) : 0;
        }

        /// <summary>
        /// A file name for the image of the kept (or latest) context menu request: the last
        /// segment of its address.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        string IWebViewInternal.GetSuggestedFileNameForImageInContext()
        {
            WebContextMenuInfo info = temporaryContextData.HasValue ? temporaryContextData.Value : latestContextData;
            Uri source = info.SourceURL;

            if (source == null || !source.IsAbsoluteUri)
                return string.Empty;

            string fileName = Path.GetFileName(source.LocalPath);
            return IsNullOrEmptyString(fileName) ? source.Host : fileName;
        }

        /// <summary>
        /// Downloads an image of the page: the page is asked to follow a download link to it,
        /// which reaches the view as a download request.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IWebViewInternal.DownloadImage(Uri url)
        {
            if (url == null || !url.IsAbsoluteUri || !IsLive || !isJSEnabled)
                return false;

            NativeMethods.WebView_ExecuteJavascript(CPtr, string.Format(
                "(function(){{var a=document.createElement('a');a.href={0};a.download='';document.body.appendChild(a);a.click();document.body.removeChild(a);}})();",
                System.Web.HttpUtility.JavaScriptStringEncode(url.AbsoluteUri, true)), string.Empty);

            temporaryContextData = null;
            return true;
        }

        /// <summary>
        /// The view technology (this class) and the kind of window that hosts it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        string[] IWebViewInternal.GetTechnologyInfo()
        {
            return new string[]
            {
                GetType().Name,
                ViewType == WebViewType.Window ? "Window" : string.Empty
            };
        }

        #endregion

        #region IComponent

        /// <summary>
        /// Gets or sets the site of the view when it is hosted in a container.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ISite Site
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return site; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (site == value)
                    return;

                site = value;
                RaisePropertyChanged("Site");
            }
        }

        #endregion

        #region IServiceProvider

        /// <summary>
        /// Gets a service of the view: the view itself for its interfaces, its IME composition,
        /// its navigation interceptor, or what its site provides.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetService(Type serviceType)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");

            if (serviceType == GetTypeFromHandle(typeof(WebViewIMEComposition).TypeHandle))
            {
                if (imeComposition == null)
                    imeComposition = new WebViewIMEComposition(this);

                return imeComposition;
            }

            if (serviceType == GetTypeFromHandle(typeof(INavigationInterceptor).TypeHandle))
                return navigationInterceptor;

            if (serviceType.IsInstanceOfType(this))
                return this;

            return site != null ? site.GetService(serviceType) : null;
        }

        #endregion

        #region ISynchronizeInvoke

        /// <summary>
        /// Gets whether a call must be marshaled to the thread of the core.
        /// </summary>
        [Browsable(false)]
        public bool InvokeRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !CheckCoreAccess(); }
        }

        /// <summary>
        /// Queues a call to run on the thread of the core while the view is live.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            if (method == null)
                throw new ArgumentNullException("method");

            WebCoreAsyncResult result = new WebCoreAsyncResult(this, method, args);
            result.AsyncWaitHandle = new ManualResetEvent(false);
            WebCore.QueueWork(result);

            return result;
        }

        /// <summary>
        /// Waits for a call queued with <see cref="BeginInvoke"/> and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object EndInvoke(IAsyncResult result)
        {
            WebCoreAsyncResult asyncResult = result as WebCoreAsyncResult;

            if (asyncResult == null)
                throw new ArgumentException(null, "result");

            if (!asyncResult.IsCompleted && asyncResult.AsyncWaitHandle != null)
                asyncResult.AsyncWaitHandle.WaitOne();

            try
            {
                return asyncResult.AsyncState;
            }
            finally
            {
                asyncResult.Dispose();
            }
        }

        /// <summary>
        /// Runs a call on the thread of the core and returns its result; on that thread it runs
        /// at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Invoke(Delegate method, object[] args)
        {
            if (method == null)
                throw new ArgumentNullException("method");

            if (!InvokeRequired)
                return method.DynamicInvoke(args);

            return EndInvoke(BeginInvoke(method, args));
        }

        #endregion

        #region ICustomTypeDescriptor

        [MethodImpl(MethodImplOptions.NoInlining)]
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(this, attributes, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion
    }
}
