using System;

namespace Awesomium.Core
{
    /// <summary>
    /// Receives the events of a native web view. <see cref="T:Awesomium.Core.WebViewListener"/> routes
    /// the native callbacks to the listener of the view they belong to; the Javascript helper
    /// reaches it for the events the page raises.
    /// </summary>
    internal interface IWebViewListener
    {
        /// <summary>
        /// The address of the current page.
        /// </summary>
        Uri Source { get; }

        /// <summary>
        /// Raises the event of a plain event argument by its <see cref="WebViewEventArgs.EventType"/>.
        /// </summary>
        void InvokeWebViewEvent(WebViewEventArgs e);

        /// <summary>
        /// The view is set up.
        /// </summary>
        void OnInitializeView(WebViewEventArgs e);

        #region View

        /// <summary>
        /// The title of the page changed.
        /// </summary>
        void OnChangeTitle(string title);

        /// <summary>
        /// The address of the page changed.
        /// </summary>
        void OnChangeAddressBar(Uri url);

        /// <summary>
        /// The tooltip over the page changed; null or empty hides it.
        /// </summary>
        void OnChangeTooltip(string tooltip);

        /// <summary>
        /// The address of the link under the mouse changed.
        /// </summary>
        void OnChangeTargetURL(Uri url);

        /// <summary>
        /// The cursor over the view changed.
        /// </summary>
        void OnChangeCursor(CursorChangedEventArgs e);

        /// <summary>
        /// The kind of the focused element changed.
        /// </summary>
        void OnChangeFocus(FocusedElementType focusedElementType);

        /// <summary>
        /// The page wrote to its console.
        /// </summary>
        void OnConsoleMessage(ConsoleMessageEventArgs e);

        /// <summary>
        /// The page created a new view.
        /// </summary>
        void OnShowCreatedWebView(ShowCreatedWebViewEventArgs e);

        #endregion

        #region Load

        /// <summary>
        /// A frame starts loading; the navigation can still be canceled.
        /// </summary>
        void OnBeginLoadingFrame(BeginLoadingFrameEventArgs e);

        /// <summary>
        /// A frame started loading.
        /// </summary>
        void OnLoadingFrame(LoadingFrameEventArgs e);

        /// <summary>
        /// A frame failed to load.
        /// </summary>
        void OnLoadingFrameFailed(LoadingFrameFailedEventArgs e);

        /// <summary>
        /// A frame finished loading.
        /// </summary>
        void OnLoadingFrameComplete(FrameEventArgs e);

        /// <summary>
        /// The DOM of the page is ready.
        /// </summary>
        void OnDocumentReady(DocumentReadyEventArgs e);

        #endregion

        #region Process

        /// <summary>
        /// The render process of the view was created.
        /// </summary>
        void OnProcessCreated(WebViewEventArgs e);

        /// <summary>
        /// The render process became unresponsive or responsive again.
        /// </summary>
        void OnResponsiveChanged(ResponsiveChangedEventArgs e);

        /// <summary>
        /// The render process crashed.
        /// </summary>
        void OnCrashed(CrashedEventArgs e);

        #endregion

        #region Menu

        /// <summary>
        /// The page asks for a popup (select) menu.
        /// </summary>
        void OnShowPopupMenu(PopupMenuEventArgs e);

        /// <summary>
        /// The page asks for a context menu.
        /// </summary>
        void OnShowContextMenu(ContextMenuEventArgs e);

        #endregion

        #region Dialog

        /// <summary>
        /// The page asks for files.
        /// </summary>
        void OnShowFileChooser(FileDialogEventArgs e);

        /// <summary>
        /// The page needs authentication.
        /// </summary>
        void OnShowLoginDialog(LoginRequestEventArgs e);

        /// <summary>
        /// The certificate of the page is not valid.
        /// </summary>
        void OnShowCertificateErrorDialog(CertificateErrorEventArgs e);

        /// <summary>
        /// The security information of the page arrived.
        /// </summary>
        void OnShowPageInfo(PageInfoEventArgs e);

        #endregion

        #region Print

        /// <summary>
        /// The page asks to be printed.
        /// </summary>
        void OnPrintRequest(PrintRequestEventArgs e);

        /// <summary>
        /// Printing started.
        /// </summary>
        void OnPrinting(PrintOperationEventArgs e);

        /// <summary>
        /// Printing failed.
        /// </summary>
        void OnPrintFailed(PrintOperationEventArgs e);

        /// <summary>
        /// Printing finished.
        /// </summary>
        void OnPrintComplete(PrintCompleteEventArgs e);

        #endregion

        #region Download

        /// <summary>
        /// A navigation is about to turn into a download.
        /// </summary>
        void OnBeforeDownload(UrlEventArgs e);

        /// <summary>
        /// The page asks to download a file.
        /// </summary>
        void OnRequestDownload(DownloadEventArgs e);

        #endregion

        #region IME

        /// <summary>
        /// The input method composition changed.
        /// </summary>
        void OnUpdateIME(IMEUpdateEventArgs e);

        /// <summary>
        /// The range of the input method composition changed.
        /// </summary>
        void OnChangeIMERange(IMERangeChangedEventArgs e);

        /// <summary>
        /// The input method composition was canceled.
        /// </summary>
        void OnCancelIME(EventArgs e);

        #endregion

        #region Javascript

        /// <summary>
        /// The page called window.open.
        /// </summary>
        void OnWindowOpen(JSWindowOpenSpecs specs);

        /// <summary>
        /// The page is unloading.
        /// </summary>
        void OnWindowUnload(WebViewEventArgs e);

        /// <summary>
        /// The page asks to close its window.
        /// </summary>
        void OnWindowClose(WindowCloseEventArgs e);

        /// <summary>
        /// The HTML of the page changed.
        /// </summary>
        void OnHTMLChanged(string html);

        /// <summary>
        /// The selection of the page changed.
        /// </summary>
        void OnSelectionChanged(WebSelectionEventArgs e);

        /// <summary>
        /// The page shows an alert, confirm or prompt dialog.
        /// </summary>
        void OnShowJavascriptDialog(JavascriptDialogEventArgs e);

        /// <summary>
        /// The page asks the host window to minimize, maximize, restore or exit.
        /// </summary>
        void OnJavascriptRequest(JavascriptRequestEventArgs e);

        /// <summary>
        /// The page sent a message to the host.
        /// </summary>
        void OnJavascriptMessage(JavascriptMessageEventArgs e);

        #endregion
    }
}
