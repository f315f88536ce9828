namespace Awesomium.Core
{
    /// <summary>
    /// Identifies the kind of a view event. The member names are the names of the matching
    /// <see cref="IWebView"/> events and the names page script sends when it registers a listener
    /// (parsed back with <see cref="System.Enum.Parse(System.Type, string)"/>), so they must not be
    /// renamed.
    /// </summary>
    public enum WebViewEventType
    {
        /// <summary>
        /// No particular event; used by events that carry no data.
        /// </summary>
        None,
        /// <summary>
        /// The view is asked to initialize its native side.
        /// </summary>
        InitializeView,
        /// <summary>
        /// The native view has been created and initialized.
        /// </summary>
        NativeViewInitialized,
        /// <summary>
        /// The view's delegates are to be reset.
        /// </summary>
        ResetDelegates,
        /// <summary>
        /// The page's window is unloading.
        /// </summary>
        WindowUnload,
        /// <summary>
        /// Page script asked to close the window.
        /// </summary>
        WindowClose,
        /// <summary>
        /// The page asked to be printed.
        /// </summary>
        PrintRequest,
        /// <summary>
        /// A certificate error occurred while loading a page.
        /// </summary>
        CertificateError,
        /// <summary>
        /// Information about the page's security state is available.
        /// </summary>
        ShowPageInfo,
        /// <summary>
        /// A message was added to the page's script console.
        /// </summary>
        ConsoleMessage,
        /// <summary>
        /// The view's child process was created.
        /// </summary>
        ProcessCreated,
        /// <summary>
        /// The view's child process ended unexpectedly.
        /// </summary>
        Crashed,
        /// <summary>
        /// The view's child process stopped or started responding.
        /// </summary>
        ResponsiveChanged,
        /// <summary>
        /// The engine created a new view for the page.
        /// </summary>
        ShowCreatedWebView,
        /// <summary>
        /// The page's document is ready.
        /// </summary>
        DocumentReady,
        /// <summary>
        /// A frame started loading.
        /// </summary>
        LoadingFrame,
        /// <summary>
        /// A frame failed to load.
        /// </summary>
        LoadingFrameFailed,
        /// <summary>
        /// A frame finished loading.
        /// </summary>
        LoadingFrameComplete,
        /// <summary>
        /// The page asks the user to choose files.
        /// </summary>
        ShowFileChooser,
        /// <summary>
        /// The page needs authentication.
        /// </summary>
        LoginRequest,
        /// <summary>
        /// A print operation started.
        /// </summary>
        Printing,
        /// <summary>
        /// A print operation failed.
        /// </summary>
        PrintFailed,
        /// <summary>
        /// A print operation finished.
        /// </summary>
        PrintComplete,
        /// <summary>
        /// A download is requested.
        /// </summary>
        Download,
        /// <summary>
        /// The page asks for a popup menu.
        /// </summary>
        ShowPopupMenu,
        /// <summary>
        /// The page asks for a context menu.
        /// </summary>
        ShowContextMenu,
        /// <summary>
        /// Page script opened a dialog (alert, confirm, prompt).
        /// </summary>
        ShowJavascriptDialog,
        /// <summary>
        /// Page script made a request to the host.
        /// </summary>
        JavascriptRequest,
        /// <summary>
        /// Page script sent a message to the host.
        /// </summary>
        JavascriptMessage
    }
}
