using System;
using System.Collections.Generic;
using Awesomium.Core.Data;

namespace Awesomium.Core
{
    /// <summary>
    /// The internal face of a web view: the state and the answers that the core, the Javascript
    /// helper, the data sources and the wrapping controls reach on a view.
    /// </summary>
    internal interface IWebViewInternal : IWebView
    {
        #region Properties

        /// <summary>
        /// The native window of the view as the host knows it.
        /// </summary>
        IntPtr NativeView { get; set; }

        /// <summary>
        /// Whether the view is hosted in a designer.
        /// </summary>
        bool InDesigner { get; }

        /// <summary>
        /// The view that answers the internal calls (the instance itself, or the view a control wraps).
        /// </summary>
        IWebViewInternal ViewInternal { get; }

        /// <summary>
        /// The listener that receives the events of the view.
        /// </summary>
        IWebViewListener ViewListener { get; }

        /// <summary>
        /// The preferences of the session of the view.
        /// </summary>
        WebPreferences Preferences { get; }

        /// <summary>
        /// Whether the native part of the view is initialized.
        /// </summary>
        bool IsViewInitialized { get; set; }

        /// <summary>
        /// Whether Javascript is enabled in the view.
        /// </summary>
        bool IsJSEnabled { get; set; }

        /// <summary>
        /// Whether PDF files are shown with PDF.js instead of downloaded.
        /// </summary>
        bool IsPdfJSEnabled { get; set; }

        /// <summary>
        /// The identifier of the view this view inspects; 0 when it inspects none.
        /// </summary>
        int InspectedView { get; set; }

        /// <summary>
        /// The temporary parent window of a window view that has no parent yet.
        /// </summary>
        IntPtr TemporaryWindow { get; set; }

        /// <summary>
        /// Whether the native view can be created again (after a crash).
        /// </summary>
        bool CanRecreateView { get; }

        /// <summary>
        /// Whether a synchronous Javascript call is running.
        /// </summary>
        bool IsSynchronousJSContext { get; set; }

        /// <summary>
        /// Whether the view is inside the dispatcher of a synchronous message.
        /// </summary>
        bool IsInSyncMessageDispatcher { get; set; }

        /// <summary>
        /// Whether the Javascript helper registered its objects in the page.
        /// </summary>
        bool IsJSHelperRegistered { get; }

        /// <summary>
        /// The navigation interceptor of the view.
        /// </summary>
        NavigationInterceptor NavigationInterceptor { get; }

        /// <summary>
        /// The Javascript helper of the view.
        /// </summary>
        JavascriptHelper JavascriptFramework { get; }

        /// <summary>
        /// The names of the global Javascript objects by their remote id.
        /// </summary>
        Dictionary<uint, string> GlobalJavascriptObjects { get; }

        /// <summary>
        /// The PDF.js viewers open in the view, by their file request.
        /// </summary>
        Dictionary<FileRequest, JSObject> PdfJSObjects { get; }

        /// <summary>
        /// The specs of window.open calls waiting for their view, by view identifier.
        /// </summary>
        Dictionary<int, JSWindowOpenSpecs> PendingWindowOpen { get; }

        /// <summary>
        /// The identifier of the download that is being asked about.
        /// </summary>
        int DownloadIdentifier { get; set; }

        /// <summary>
        /// Whether the view asked to be destroyed.
        /// </summary>
        bool DestructionRequested { get; set; }

        /// <summary>
        /// Whether the synchronous message timeout was changed and must be restored.
        /// </summary>
        bool IsSyncMessageTimeoutReset { get; set; }

        /// <summary>
        /// Whether a modal request of the page is being handled.
        /// </summary>
        bool IsModalContext { get; set; }

        /// <summary>
        /// Whether the view waits for the answer to a certificate error.
        /// </summary>
        bool IsExpectingCertificateResponse { get; set; }

        /// <summary>
        /// The bounds of the open popup menu.
        /// </summary>
        AweRect OpenPopupBounds { get; set; }

        /// <summary>
        /// Where the last mouse input happened.
        /// </summary>
        AweRect LastInputPoint { get; set; }

        /// <summary>
        /// Whether the user closed the popup menu.
        /// </summary>
        bool UserClosedPopup { get; set; }

        /// <summary>
        /// A context menu request kept to act on it later (for example to save an image).
        /// </summary>
        WebContextMenuInfo? TemporaryContextData { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Raises PropertyChanged for a property.
        /// </summary>
        void RaisePropertyChanged(string propertyName);

        /// <summary>
        /// Raises PropertyChanged for a property after a number of core update cycles.
        /// </summary>
        void RaisePropertyChanged(string propertyName, int updateCycles);

        /// <summary>
        /// Creates the surface the view paints to when no surface factory provides one.
        /// </summary>
        ISurface CreateDefaultSurface(CreateSurfaceEventArgs e);

        /// <summary>
        /// Shows an alert, confirm or prompt dialog.
        /// </summary>
        void ShowJSDialog(JavascriptDialogEventArgs e);

        /// <summary>
        /// Shows a popup (select) menu.
        /// </summary>
        void ShowPopup(PopupMenuEventArgs e);

        /// <summary>
        /// Hides the popup menu.
        /// </summary>
        void HidePopup(bool cancel);

        /// <summary>
        /// Shows a file chooser.
        /// </summary>
        void ShowChooseFilesDialog(FileDialogEventArgs e);

        /// <summary>
        /// Shows a dialog to choose where a download is saved.
        /// </summary>
        void ShowDownloadDialog(DownloadEventArgs e);

        /// <summary>
        /// Shows a login dialog.
        /// </summary>
        void ShowLoginDialog(LoginRequestEventArgs e);

        /// <summary>
        /// Shows a certificate error dialog.
        /// </summary>
        void ShowCertificateErrorDialog(CertificateErrorEventArgs e);

        /// <summary>
        /// The cursor over the view changed.
        /// </summary>
        void ViewCursorChanged(CursorChangedEventArgs e);

        /// <summary>
        /// Shows a tooltip.
        /// </summary>
        void ShowToolTip(string toolTip);

        /// <summary>
        /// Hides the tooltip.
        /// </summary>
        void HideToolTip();

        /// <summary>
        /// Shows the context menu of the page.
        /// </summary>
        void ShowWebContextMenu(WebContextMenuInfo info);

        /// <summary>
        /// Shows the security information of the page.
        /// </summary>
        void ShowWebPageInfo(WebPageInfo info);

        /// <summary>
        /// Prints the page.
        /// </summary>
        void Print();

        /// <summary>
        /// The render process of the view crashed; the view resets its state.
        /// </summary>
        void NativeViewCrashed();

        /// <summary>
        /// Throws when the view cannot be used.
        /// </summary>
        void VerifyValid();

        /// <summary>
        /// Sets the view that opened this view.
        /// </summary>
        void SetParent(IWebView parent);

        /// <summary>
        /// Marks the render process as created if that was not reported yet.
        /// </summary>
        void EnsureProcessCreated();

        /// <summary>
        /// Creates the lists of Javascript method handlers.
        /// </summary>
        void InitializeJSMethodLists();

        /// <summary>
        /// Drops the handlers of the custom methods of remote objects.
        /// </summary>
        void ClearRemoteObjectDelegates();

        /// <summary>
        /// Answers a login request from the result of its event.
        /// </summary>
        void LoginRespond(LoginRequestEventArgs e);

        /// <summary>
        /// Answers a certificate error from the result of its event.
        /// </summary>
        void CertificateErrorRespond(CertificateErrorEventArgs e);

        /// <summary>
        /// Answers a file chooser request from the result of its event.
        /// </summary>
        void ChooseFilesRespond(FileDialogEventArgs e);

        /// <summary>
        /// Answers a download request with the path to save to.
        /// </summary>
        void DidChooseDownloadPath(int downloadId, string path);

        /// <summary>
        /// Answers a download request with no path (the download is canceled).
        /// </summary>
        void CancelDownload(int downloadId);

        /// <summary>
        /// Sets the handler of a custom method of a remote object.
        /// </summary>
        void SetJavascriptMethodHandler(JSObject obj, string methodName, JSFunctionDelegate handler);

        /// <summary>
        /// Keeps the PDF.js viewer of a file.
        /// </summary>
        void SetPdfJSObject(string path, string frameId, JSObject pdfView);

        /// <summary>
        /// A custom method of a remote object was called by the page.
        /// </summary>
        void OnJavascriptMethodCall(JavascriptMethodEventArgs e);

        /// <summary>
        /// Runs a method inside the Javascript execution context of the view.
        /// </summary>
        void OnJavascriptExecutionContext<T>(JavascriptExecutionEventArgs<T> e);

        /// <summary>
        /// Marks a synchronous Javascript call for the lifetime of the returned object.
        /// </summary>
        IDisposable GetSyncJavascriptContext(bool activate);

        /// <summary>
        /// Marks the dispatch of a synchronous message for the lifetime of the returned object.
        /// </summary>
        IDisposable GetSyncMessageDispatcherContext();

        /// <summary>
        /// Reads the selection of the page again.
        /// </summary>
        void UpdateSelectionStatus();

        /// <summary>
        /// The routing id the next view created by this view gets.
        /// </summary>
        int GetNextRoutingID();

        /// <summary>
        /// A file name for the image of the kept context menu request.
        /// </summary>
        string GetSuggestedFileNameForImageInContext();

        /// <summary>
        /// Downloads an image of the page.
        /// </summary>
        bool DownloadImage(Uri url);

        /// <summary>
        /// The name of the view technology and of the window that hosts it.
        /// </summary>
        string[] GetTechnologyInfo();

        #endregion
    }
}
