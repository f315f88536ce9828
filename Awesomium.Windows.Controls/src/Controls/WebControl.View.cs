using System;
using System.ComponentModel;
using Awesomium.Core;

namespace Awesomium.Windows.Controls
{
    // The IWebView members of the control: each one is answered by the wrapped view. Without a
    // view (in a designer, or after Dispose) properties give their defaults and methods do nothing.
    partial class WebControl
    {
        #region IWebView Properties

        /// <summary>
        /// Occurs when a property of the view changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the handle of the native view.
        /// </summary>
        [Browsable(false)]
        public NativeHandle Instance
        {
            get { return view != null ? view.Instance : NativeHandle.Empty; }
        }

        /// <summary>
        /// Gets the unique id of the view.
        /// </summary>
        [Browsable(false)]
        public int Identifier
        {
            get { return view != null ? view.Identifier : 0; }
        }

        /// <summary>
        /// Gets the id of the render process of the view.
        /// </summary>
        [Browsable(false)]
        public int ProcessId
        {
            get { return view != null ? view.ProcessId : 0; }
        }

        /// <summary>
        /// Gets or sets which input the view processes.
        /// </summary>
        [Browsable(false)]
        public ViewInput ProcessInput
        {
            get { return view != null ? view.ProcessInput : default(ViewInput); }
            set
            {
                if (view != null)
                    view.ProcessInput = value;
            }
        }

        /// <summary>
        /// Gets the native window of the view; zero for the offscreen view of the control.
        /// </summary>
        [Browsable(false)]
        public IntPtr NativeWindow
        {
            get { return view != null ? view.NativeWindow : IntPtr.Zero; }
        }

        /// <summary>
        /// Gets or sets the parent window of the view.
        /// </summary>
        [Browsable(false)]
        public IntPtr ParentWindow
        {
            get { return view != null ? view.ParentWindow : IntPtr.Zero; }
            set
            {
                if (view != null)
                    view.ParentWindow = value;
            }
        }

        /// <summary>
        /// Gets or sets if the view renders.
        /// </summary>
        [Browsable(false)]
        public bool IsRendering
        {
            get { return view != null && view.IsRendering; }
            set
            {
                if (view != null)
                    view.IsRendering = value;
            }
        }

        /// <summary>
        /// Gets or sets if the background of the page is transparent.
        /// </summary>
        [Category("Appearance")]
        public bool IsTransparent
        {
            get { return view != null && view.IsTransparent; }
            set
            {
                if (view != null)
                    view.IsTransparent = value;
            }
        }

        /// <summary>
        /// Gets the type of the view (offscreen).
        /// </summary>
        [Browsable(false)]
        public WebViewType ViewType
        {
            get { return view != null ? view.ViewType : WebViewType.Offscreen; }
        }

        /// <summary>
        /// Gets or sets who presents the view's menus and dialogs; the control itself by default,
        /// and again when set to null.
        /// </summary>
        [Browsable(false)]
        public IWebViewPresenter Presenter
        {
            get { return view != null ? view.Presenter : this; }
            set
            {
                if (view != null)
                    view.Presenter = value ?? this;
            }
        }

        /// <summary>
        /// Gets or sets the width of the view, in pixels.
        /// </summary>
        int IWebView.Width
        {
            get { return view != null ? view.Width : 0; }
            set
            {
                if (view != null)
                    view.Width = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of the view, in pixels.
        /// </summary>
        int IWebView.Height
        {
            get { return view != null ? view.Height : 0; }
            set
            {
                if (view != null)
                    view.Height = value;
            }
        }

        /// <summary>
        /// Gets if the render process of the view crashed.
        /// </summary>
        [Browsable(false)]
        public bool IsCrashed
        {
            get { return view != null && view.IsCrashed; }
        }

        /// <summary>
        /// Gets if the document of the page is ready.
        /// </summary>
        [Browsable(false)]
        public bool IsDocumentReady
        {
            get { return view != null && view.IsDocumentReady; }
        }

        /// <summary>
        /// Gets if JavaScript runs in the page.
        /// </summary>
        [Browsable(false)]
        public bool IsJavascriptEnabled
        {
            get { return view != null && view.IsJavascriptEnabled; }
        }

        /// <summary>
        /// Gets if the page is loading.
        /// </summary>
        [Browsable(false)]
        public bool IsLoading
        {
            get { return view != null && view.IsLoading; }
        }

        /// <summary>
        /// Gets if the view shows the source of a page.
        /// </summary>
        [Browsable(false)]
        public bool IsSourceView
        {
            get { return view != null && view.IsSourceView; }
        }

        /// <summary>
        /// Gets the surface the view paints to.
        /// </summary>
        [Browsable(false)]
        public ISurface Surface
        {
            get { return view != null ? view.Surface : null; }
        }

        /// <summary>
        /// Gets the title of the page.
        /// </summary>
        [Browsable(false)]
        public string Title
        {
            get { return view != null ? view.Title : String.Empty; }
        }

        /// <summary>
        /// Gets or sets the zoom of the page, in percent.
        /// </summary>
        [Category("Behavior")]
        public int Zoom
        {
            get { return view != null ? view.Zoom : 100; }
            set
            {
                if (view != null)
                    view.Zoom = value;
            }
        }

        /// <summary>
        /// Gets the type of the element of the page that has the focus.
        /// </summary>
        [Browsable(false)]
        public FocusedElementType FocusedElementType
        {
            get { return view != null ? view.FocusedElementType : default(FocusedElementType); }
        }

        /// <summary>
        /// Gets when the view was created.
        /// </summary>
        [Browsable(false)]
        public DateTime CreationTime
        {
            get { return view != null ? view.CreationTime : DateTime.MinValue; }
        }

        /// <summary>
        /// Gets what the last context menu of the page was about.
        /// </summary>
        [Browsable(false)]
        public WebContextMenuInfo LatestContextData
        {
            get { return view != null ? view.LatestContextData : WebContextMenuInfo.Empty; }
        }

        #endregion

        #region IWebView Methods

        /// <summary>
        /// Loads <paramref name="url"/>.
        /// </summary>
        public void LoadURL(Uri url)
        {
            if (view != null)
                ((IWebView)view).LoadURL(url);
        }

        /// <summary>
        /// Goes back in the history.
        /// </summary>
        public void GoBack()
        {
            if (view != null)
                view.GoBack();
        }

        /// <summary>
        /// Goes forward in the history.
        /// </summary>
        public void GoForward()
        {
            if (view != null)
                view.GoForward();
        }

        /// <summary>
        /// Gets if there is a page to go back to.
        /// </summary>
        public bool CanGoBack()
        {
            return view != null && view.CanGoBack();
        }

        /// <summary>
        /// Gets if there is a page to go forward to.
        /// </summary>
        public bool CanGoForward()
        {
            return view != null && view.CanGoForward();
        }

        /// <summary>
        /// Reloads the page, from the network when <paramref name="ignoreCache"/> is set.
        /// </summary>
        public void Reload(bool ignoreCache)
        {
            if (view != null)
                view.Reload(ignoreCache);
        }

        /// <summary>
        /// Resizes the view, in pixels. The next layout gives it the control's size again.
        /// </summary>
        void IWebView.Resize(int width, int height)
        {
            if (view != null)
                view.Resize(width, height);
        }

        /// <summary>
        /// Gives the page the focus.
        /// </summary>
        public void FocusView()
        {
            if (view != null)
                view.FocusView();
        }

        /// <summary>
        /// Takes the focus from the page.
        /// </summary>
        public void UnfocusView()
        {
            if (view != null)
                view.UnfocusView();
        }

        /// <summary>
        /// Moves the mouse over the page, in the view's pixels.
        /// </summary>
        public void InjectMouseMove(int x, int y)
        {
            if (view != null)
                view.InjectMouseMove(x, y);
        }

        /// <summary>
        /// Presses a mouse button over the page.
        /// </summary>
        public void InjectMouseDown(MouseButton button)
        {
            if (view != null)
                view.InjectMouseDown(button);
        }

        /// <summary>
        /// Releases a mouse button over the page.
        /// </summary>
        public void InjectMouseUp(MouseButton button)
        {
            if (view != null)
                view.InjectMouseUp(button);
        }

        /// <summary>
        /// Scrolls the page by the wheel amounts given.
        /// </summary>
        public void InjectMouseWheel(int scrollVert, int scrollHorz)
        {
            if (view != null)
                view.InjectMouseWheel(scrollVert, scrollHorz);
        }

        /// <summary>
        /// Copies the selection.
        /// </summary>
        public void Copy()
        {
            if (view != null)
                view.Copy();
        }

        /// <summary>
        /// Cuts the selection.
        /// </summary>
        public void Cut()
        {
            if (view != null)
                view.Cut();
        }

        /// <summary>
        /// Pastes into the focused element.
        /// </summary>
        public void Paste()
        {
            if (view != null)
                view.Paste();
        }

        /// <summary>
        /// Selects the whole page.
        /// </summary>
        public void SelectAll()
        {
            if (view != null)
                view.SelectAll();
        }

        /// <summary>
        /// Copies the image at the point given, in the view's pixels.
        /// </summary>
        public void CopyImageAt(int x, int y)
        {
            if (view != null)
                view.CopyImageAt(x, y);
        }

        /// <summary>
        /// Runs <paramref name="javascript"/> in the page.
        /// </summary>
        public void ExecuteJavascript(string javascript)
        {
            if (view != null)
                view.ExecuteJavascript(javascript);
        }

        /// <summary>
        /// Creates a JavaScript object that lives as long as the view; undefined without a view.
        /// </summary>
        public JSValue CreateGlobalJavascriptObject(string objectName)
        {
            return view != null ? view.CreateGlobalJavascriptObject(objectName) : JSValue.Undefined;
        }

        /// <summary>
        /// Asks for the information on the page (<see cref="ShowPageInfo"/>).
        /// </summary>
        public void RequestPageInfo()
        {
            if (view != null)
                view.RequestPageInfo();
        }

        /// <summary>
        /// Chooses an item of the open popup menu.
        /// </summary>
        public void SelectPopupMenuItem(int itemIndex)
        {
            if (view != null)
                ((IWebView)view).SelectPopupMenuItem(itemIndex);
        }

        /// <summary>
        /// Closes the open popup menu without a choice.
        /// </summary>
        public void CancelPopupMenu()
        {
            if (view != null)
                ((IWebView)view).CancelPopupMenu();
        }

        /// <summary>
        /// Answers a file chooser of the page.
        /// </summary>
        public void DidChooseFiles(string[] files, bool shouldWriteFiles)
        {
            if (view != null)
                ((IWebView)view).DidChooseFiles(files, shouldWriteFiles);
        }

        /// <summary>
        /// Answers a login request with credentials.
        /// </summary>
        public void Login(int requestId, string username, string password)
        {
            if (view != null)
                ((IWebView)view).Login(requestId, username, password);
        }

        /// <summary>
        /// Cancels a login request.
        /// </summary>
        public void CancelLogin(int requestId)
        {
            if (view != null)
                ((IWebView)view).CancelLogin(requestId);
        }

        /// <summary>
        /// Loads the page whose certificate error was overridden.
        /// </summary>
        public void DidOverrideCertificateError()
        {
            if (view != null)
                ((IWebView)view).DidOverrideCertificateError();
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the view of the control was created.
        /// </summary>
        public event WebViewEventHandler InitializeView;

        /// <summary>
        /// Occurs when the native part of the view is ready.
        /// </summary>
        public event WebViewEventHandler NativeViewInitialized;

        /// <summary>
        /// Occurs when the render process of the view was created.
        /// </summary>
        public event WebViewEventHandler ProcessCreated;

        /// <summary>
        /// Occurs when the render process of the view crashed.
        /// </summary>
        public event CrashedEventHandler Crashed;

        /// <summary>
        /// Occurs when the page stops or starts responding.
        /// </summary>
        public event ResponsiveChangedEventHandler ResponsiveChanged;

        /// <summary>
        /// Occurs when the page opens a new view that should be shown.
        /// </summary>
        public event ShowCreatedWebViewEventHandler ShowCreatedWebView;

        /// <summary>
        /// Occurs when the document of the page is ready.
        /// </summary>
        public event DocumentReadyEventHandler DocumentReady;

        /// <summary>
        /// Occurs when a frame starts loading.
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
        /// Occurs when the page asks for files to be chosen.
        /// </summary>
        public event FileDialogEventHandler ShowFileChooser;

        /// <summary>
        /// Occurs when a server asks for credentials.
        /// </summary>
        public event LoginRequestEventHandler LoginRequest;

        /// <summary>
        /// Occurs when the certificate of a page is not valid.
        /// </summary>
        public event CertificateErrorEventHandler CertificateError;

        /// <summary>
        /// Occurs when the page asks to be printed.
        /// </summary>
        public event PrintRequestEventHandler PrintRequest;

        /// <summary>
        /// Occurs when printing starts.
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
        /// Occurs when the page starts a download.
        /// </summary>
        public event DownloadEventHandler Download;

        /// <summary>
        /// Occurs when a drop-down (select) element asks for its menu.
        /// </summary>
        public event PopupMenuEventHandler ShowPopupMenu;

        /// <summary>
        /// Occurs when the page asks for its context menu.
        /// </summary>
        public event ContextMenuEventHandler ShowContextMenu;

        /// <summary>
        /// Occurs when the information on the page that was asked for arrives.
        /// </summary>
        public event PageInfoEventHandler ShowPageInfo;

        /// <summary>
        /// Occurs when the page asks for its window to be closed.
        /// </summary>
        public event WindowCloseEventHandler WindowClose;

        /// <summary>
        /// Occurs when the page shows a JavaScript dialog.
        /// </summary>
        public event JavascriptDialogEventHandler ShowJavascriptDialog;

        /// <summary>
        /// Occurs when the page sends a request to the host.
        /// </summary>
        public event JavascriptRequestEventHandler JavascriptRequest;

        /// <summary>
        /// Occurs when the page sends a message to the host.
        /// </summary>
        public event JavascriptMessageEventHandler JavascriptMessage;

        /// <summary>
        /// Occurs when the page writes to its console.
        /// </summary>
        public event ConsoleMessageEventHandler ConsoleMessage;

        #endregion

        #region Event Forwarding

        // The view's events are raised again with the control as their sender.

        private void AttachViewEvents()
        {
            IWebView v = view;

            v.InitializeView += OnViewInitializeView;
            v.NativeViewInitialized += OnViewNativeViewInitialized;
            v.ProcessCreated += OnViewProcessCreated;
            v.Crashed += OnViewCrashed;
            v.ResponsiveChanged += OnViewResponsiveChanged;
            v.ShowCreatedWebView += OnViewShowCreatedWebView;
            v.DocumentReady += OnViewDocumentReady;
            v.LoadingFrame += OnViewLoadingFrame;
            v.LoadingFrameFailed += OnViewLoadingFrameFailed;
            v.LoadingFrameComplete += OnViewLoadingFrameComplete;
            v.ShowFileChooser += OnViewShowFileChooser;
            v.LoginRequest += OnViewLoginRequest;
            v.CertificateError += OnViewCertificateError;
            v.PrintRequest += OnViewPrintRequest;
            v.Printing += OnViewPrinting;
            v.PrintFailed += OnViewPrintFailed;
            v.PrintComplete += OnViewPrintComplete;
            v.Download += OnViewDownload;
            v.ShowPopupMenu += OnViewShowPopupMenu;
            v.ShowContextMenu += OnViewShowContextMenu;
            v.ShowPageInfo += OnViewShowPageInfo;
            v.WindowClose += OnViewWindowClose;
            v.ShowJavascriptDialog += OnViewShowJavascriptDialog;
            v.JavascriptRequest += OnViewJavascriptRequest;
            v.JavascriptMessage += OnViewJavascriptMessage;
            v.ConsoleMessage += OnViewConsoleMessage;
        }

        private void DetachViewEvents()
        {
            IWebView v = view;

            v.InitializeView -= OnViewInitializeView;
            v.NativeViewInitialized -= OnViewNativeViewInitialized;
            v.ProcessCreated -= OnViewProcessCreated;
            v.Crashed -= OnViewCrashed;
            v.ResponsiveChanged -= OnViewResponsiveChanged;
            v.ShowCreatedWebView -= OnViewShowCreatedWebView;
            v.DocumentReady -= OnViewDocumentReady;
            v.LoadingFrame -= OnViewLoadingFrame;
            v.LoadingFrameFailed -= OnViewLoadingFrameFailed;
            v.LoadingFrameComplete -= OnViewLoadingFrameComplete;
            v.ShowFileChooser -= OnViewShowFileChooser;
            v.LoginRequest -= OnViewLoginRequest;
            v.CertificateError -= OnViewCertificateError;
            v.PrintRequest -= OnViewPrintRequest;
            v.Printing -= OnViewPrinting;
            v.PrintFailed -= OnViewPrintFailed;
            v.PrintComplete -= OnViewPrintComplete;
            v.Download -= OnViewDownload;
            v.ShowPopupMenu -= OnViewShowPopupMenu;
            v.ShowContextMenu -= OnViewShowContextMenu;
            v.ShowPageInfo -= OnViewShowPageInfo;
            v.WindowClose -= OnViewWindowClose;
            v.ShowJavascriptDialog -= OnViewShowJavascriptDialog;
            v.JavascriptRequest -= OnViewJavascriptRequest;
            v.JavascriptMessage -= OnViewJavascriptMessage;
            v.ConsoleMessage -= OnViewConsoleMessage;
        }

        private void OnViewInitializeView(object sender, WebViewEventArgs e)
        {
            var handler = InitializeView;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewNativeViewInitialized(object sender, WebViewEventArgs e)
        {
            var handler = NativeViewInitialized;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewProcessCreated(object sender, WebViewEventArgs e)
        {
            var handler = ProcessCreated;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewCrashed(object sender, CrashedEventArgs e)
        {
            var handler = Crashed;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewResponsiveChanged(object sender, ResponsiveChangedEventArgs e)
        {
            var handler = ResponsiveChanged;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewShowCreatedWebView(object sender, ShowCreatedWebViewEventArgs e)
        {
            var handler = ShowCreatedWebView;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewDocumentReady(object sender, DocumentReadyEventArgs e)
        {
            var handler = DocumentReady;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewLoadingFrame(object sender, LoadingFrameEventArgs e)
        {
            var handler = LoadingFrame;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewLoadingFrameFailed(object sender, LoadingFrameFailedEventArgs e)
        {
            var handler = LoadingFrameFailed;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewLoadingFrameComplete(object sender, FrameEventArgs e)
        {
            var handler = LoadingFrameComplete;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewShowFileChooser(object sender, FileDialogEventArgs e)
        {
            var handler = ShowFileChooser;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewLoginRequest(object sender, LoginRequestEventArgs e)
        {
            var handler = LoginRequest;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewCertificateError(object sender, CertificateErrorEventArgs e)
        {
            var handler = CertificateError;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewPrintRequest(object sender, PrintRequestEventArgs e)
        {
            var handler = PrintRequest;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewPrinting(object sender, PrintOperationEventArgs e)
        {
            var handler = Printing;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewPrintFailed(object sender, PrintOperationEventArgs e)
        {
            var handler = PrintFailed;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewPrintComplete(object sender, PrintCompleteEventArgs e)
        {
            var handler = PrintComplete;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewDownload(object sender, DownloadEventArgs e)
        {
            var handler = Download;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewShowPopupMenu(object sender, PopupMenuEventArgs e)
        {
            var handler = ShowPopupMenu;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewShowContextMenu(object sender, ContextMenuEventArgs e)
        {
            var handler = ShowContextMenu;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewShowPageInfo(object sender, PageInfoEventArgs e)
        {
            var handler = ShowPageInfo;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewWindowClose(object sender, WindowCloseEventArgs e)
        {
            var handler = WindowClose;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewShowJavascriptDialog(object sender, JavascriptDialogEventArgs e)
        {
            var handler = ShowJavascriptDialog;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewJavascriptRequest(object sender, JavascriptRequestEventArgs e)
        {
            var handler = JavascriptRequest;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewJavascriptMessage(object sender, JavascriptMessageEventArgs e)
        {
            var handler = JavascriptMessage;
            if (handler != null)
                handler(this, e);
        }

        private void OnViewConsoleMessage(object sender, ConsoleMessageEventArgs e)
        {
            var handler = ConsoleMessage;
            if (handler != null)
                handler(this, e);
        }

        #endregion
    }
}
