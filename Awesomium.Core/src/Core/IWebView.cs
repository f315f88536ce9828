using System;
using System.ComponentModel;

namespace Awesomium.Core
{
    /// <summary>
    /// The public face of a web view: the managed <see cref="T:Awesomium.Core.WebView"/> and every
    /// control that wraps one (the Windows Forms and WPF <c>WebControl</c>) implement it.
    /// </summary>
    /// <remarks>
    /// The events are named after the members of <see cref="T:Awesomium.Core.WebViewEventType"/>,
    /// so an event can be found by the name of its type (the WPF weak event manager does this).
    /// </remarks>
    public interface IWebView : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// The native view behind this instance; empty before the view is created and after it is
        /// destroyed.
        /// </summary>
        NativeHandle Instance { get; }

        /// <summary>
        /// The unique identifier of the view, made from its render process and routing ids.
        /// </summary>
        int Identifier { get; }

        /// <summary>
        /// The id of the render process that hosts the page of this view.
        /// </summary>
        int ProcessId { get; }

        /// <summary>
        /// The session the view was created in.
        /// </summary>
        WebSession WebSession { get; }

        /// <summary>
        /// The kinds of user input the view forwards to the page.
        /// </summary>
        ViewInput ProcessInput { get; set; }

        /// <summary>
        /// The native window of a <see cref="WebViewType.Window"/> view; zero for offscreen views.
        /// </summary>
        IntPtr NativeWindow { get; }

        /// <summary>
        /// The window that hosts the native window of a <see cref="WebViewType.Window"/> view.
        /// </summary>
        IntPtr ParentWindow { get; set; }

        /// <summary>
        /// Whether the view paints; setting it pauses or resumes rendering.
        /// </summary>
        bool IsRendering { get; set; }

        /// <summary>
        /// Whether the background of the page is transparent.
        /// </summary>
        bool IsTransparent { get; set; }

        /// <summary>
        /// The kind of the view.
        /// </summary>
        WebViewType ViewType { get; }

        /// <summary>
        /// The UI presenter that shows the dialogs, menus and tooltips of the view.
        /// </summary>
        IWebViewPresenter Presenter { get; set; }

        /// <summary>
        /// The width of the view in pixels.
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// The height of the view in pixels.
        /// </summary>
        int Height { get; set; }

        /// <summary>
        /// Whether the native view exists and its render process has not crashed.
        /// </summary>
        bool IsLive { get; }

        /// <summary>
        /// Whether the render process of the view crashed.
        /// </summary>
        bool IsCrashed { get; }

        /// <summary>
        /// Whether the DOM of the current page is ready.
        /// </summary>
        bool IsDocumentReady { get; }

        /// <summary>
        /// Whether Javascript is enabled in the view.
        /// </summary>
        bool IsJavascriptEnabled { get; }

        /// <summary>
        /// Whether the view is loading a page.
        /// </summary>
        bool IsLoading { get; }

        /// <summary>
        /// Whether the view shows the source of its pages.
        /// </summary>
        bool IsSourceView { get; }

        /// <summary>
        /// The address of the current page; setting it loads the address.
        /// </summary>
        Uri Source { get; set; }

        /// <summary>
        /// The surface an offscreen view paints to.
        /// </summary>
        ISurface Surface { get; }

        /// <summary>
        /// The title of the current page.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// The zoom of the page, in percent.
        /// </summary>
        int Zoom { get; set; }

        /// <summary>
        /// The kind of the element that has the keyboard focus in the page.
        /// </summary>
        FocusedElementType FocusedElementType { get; }

        /// <summary>
        /// When the view was created.
        /// </summary>
        DateTime CreationTime { get; }

        /// <summary>
        /// The context of the latest context menu request.
        /// </summary>
        WebContextMenuInfo LatestContextData { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Loads an address.
        /// </summary>
        void LoadURL(Uri url);

        /// <summary>
        /// Goes back one entry in the history.
        /// </summary>
        void GoBack();

        /// <summary>
        /// Goes forward one entry in the history.
        /// </summary>
        void GoForward();

        /// <summary>
        /// Whether there is an entry to go back to.
        /// </summary>
        bool CanGoBack();

        /// <summary>
        /// Whether there is an entry to go forward to.
        /// </summary>
        bool CanGoForward();

        /// <summary>
        /// Reloads the current page.
        /// </summary>
        /// <param name="ignoreCache">Whether the cache is bypassed.</param>
        void Reload(bool ignoreCache);

        /// <summary>
        /// Resizes the view.
        /// </summary>
        void Resize(int width, int height);

        /// <summary>
        /// Gives the view the keyboard focus.
        /// </summary>
        void FocusView();

        /// <summary>
        /// Takes the keyboard focus from the view.
        /// </summary>
        void UnfocusView();

        /// <summary>
        /// Injects a mouse move, in view coordinates.
        /// </summary>
        void InjectMouseMove(int x, int y);

        /// <summary>
        /// Injects the press of a mouse button.
        /// </summary>
        void InjectMouseDown(MouseButton button);

        /// <summary>
        /// Injects the release of a mouse button.
        /// </summary>
        void InjectMouseUp(MouseButton button);

        /// <summary>
        /// Injects a turn of the mouse wheel.
        /// </summary>
        void InjectMouseWheel(int scrollVert, int scrollHorz);

        /// <summary>
        /// Copies the selection to the clipboard.
        /// </summary>
        void Copy();

        /// <summary>
        /// Cuts the selection to the clipboard.
        /// </summary>
        void Cut();

        /// <summary>
        /// Pastes the clipboard at the caret.
        /// </summary>
        void Paste();

        /// <summary>
        /// Selects the whole page.
        /// </summary>
        void SelectAll();

        /// <summary>
        /// Copies the image at a point of the view to the clipboard.
        /// </summary>
        void CopyImageAt(int x, int y);

        /// <summary>
        /// Runs a script in the main frame of the page.
        /// </summary>
        void ExecuteJavascript(string javascript);

        /// <summary>
        /// Creates (or gets) a global Javascript object of the page.
        /// </summary>
        JSValue CreateGlobalJavascriptObject(string objectName);

        /// <summary>
        /// Asks for the security information of the page; the answer arrives as
        /// <see cref="ShowPageInfo"/>.
        /// </summary>
        void RequestPageInfo();

        /// <summary>
        /// Answers a popup menu request with the chosen item.
        /// </summary>
        void SelectPopupMenuItem(int itemIndex);

        /// <summary>
        /// Answers a popup menu request with no choice.
        /// </summary>
        void CancelPopupMenu();

        /// <summary>
        /// Answers a file chooser request.
        /// </summary>
        /// <param name="files">The chosen files; null or empty when nothing was chosen.</param>
        /// <param name="shouldWriteFiles">Whether the files are written (a save dialog).</param>
        void DidChooseFiles(string[] files, bool shouldWriteFiles);

        /// <summary>
        /// Answers a login request with credentials.
        /// </summary>
        void Login(int requestId, string username, string password);

        /// <summary>
        /// Answers a login request with no credentials.
        /// </summary>
        void CancelLogin(int requestId);

        /// <summary>
        /// Answers a certificate error by going on with the page.
        /// </summary>
        void DidOverrideCertificateError();

        #endregion

        #region Events

        /// <summary>
        /// The view is set up and its managed state is initialized.
        /// </summary>
        event WebViewEventHandler InitializeView;

        /// <summary>
        /// The native part of the view is initialized and the actions waiting for it have run.
        /// </summary>
        event WebViewEventHandler NativeViewInitialized;

        /// <summary>
        /// The render process of the view was created.
        /// </summary>
        event WebViewEventHandler ProcessCreated;

        /// <summary>
        /// The render process of the view crashed.
        /// </summary>
        event CrashedEventHandler Crashed;

        /// <summary>
        /// The render process became unresponsive or responsive again.
        /// </summary>
        event ResponsiveChangedEventHandler ResponsiveChanged;

        /// <summary>
        /// The page created a new view (a popup or window.open).
        /// </summary>
        event ShowCreatedWebViewEventHandler ShowCreatedWebView;

        /// <summary>
        /// The DOM of the page is ready.
        /// </summary>
        event DocumentReadyEventHandler DocumentReady;

        /// <summary>
        /// A frame started loading.
        /// </summary>
        event LoadingFrameEventHandler LoadingFrame;

        /// <summary>
        /// A frame failed to load.
        /// </summary>
        event LoadingFrameFailedEventHandler LoadingFrameFailed;

        /// <summary>
        /// A frame finished loading.
        /// </summary>
        event FrameEventHandler LoadingFrameComplete;

        /// <summary>
        /// The page asks for files.
        /// </summary>
        event FileDialogEventHandler ShowFileChooser;

        /// <summary>
        /// The page needs authentication.
        /// </summary>
        event LoginRequestEventHandler LoginRequest;

        /// <summary>
        /// The certificate of the page is not valid.
        /// </summary>
        event CertificateErrorEventHandler CertificateError;

        /// <summary>
        /// The page asks to be printed.
        /// </summary>
        event PrintRequestEventHandler PrintRequest;

        /// <summary>
        /// Printing started.
        /// </summary>
        event PrintOperationEventHandler Printing;

        /// <summary>
        /// Printing failed.
        /// </summary>
        event PrintOperationEventHandler PrintFailed;

        /// <summary>
        /// Printing finished.
        /// </summary>
        event PrintCompleteEventHandler PrintComplete;

        /// <summary>
        /// The page asks to download a file.
        /// </summary>
        event DownloadEventHandler Download;

        /// <summary>
        /// The page asks for a popup (select) menu.
        /// </summary>
        event PopupMenuEventHandler ShowPopupMenu;

        /// <summary>
        /// The page asks for a context menu.
        /// </summary>
        event ContextMenuEventHandler ShowContextMenu;

        /// <summary>
        /// The security information of the page arrived.
        /// </summary>
        event PageInfoEventHandler ShowPageInfo;

        /// <summary>
        /// The page asks to close its window.
        /// </summary>
        event WindowCloseEventHandler WindowClose;

        /// <summary>
        /// The page shows an alert, confirm or prompt dialog.
        /// </summary>
        event JavascriptDialogEventHandler ShowJavascriptDialog;

        /// <summary>
        /// The page asks the host window to minimize, maximize, restore or exit.
        /// </summary>
        event JavascriptRequestEventHandler JavascriptRequest;

        /// <summary>
        /// The page sent a message to the host.
        /// </summary>
        event JavascriptMessageEventHandler JavascriptMessage;

        /// <summary>
        /// The page wrote to its console.
        /// </summary>
        event ConsoleMessageEventHandler ConsoleMessage;

        #endregion
    }
}
