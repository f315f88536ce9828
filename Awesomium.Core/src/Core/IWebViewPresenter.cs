namespace Awesomium.Core
{
    /// <summary>
    /// Shows the user interface of a web view: tooltips, menus, cursors and the dialogs the page
    /// asks for. A view hands these requests to its <see cref="IWebView.Presenter"/> when one is
    /// set.
    /// </summary>
    public interface IWebViewPresenter
    {
        /// <summary>
        /// The view this presenter shows.
        /// </summary>
        IWebView View { get; }

        /// <summary>
        /// Shows a tooltip.
        /// </summary>
        void ShowToolTip(string toolTipText);

        /// <summary>
        /// Hides the tooltip.
        /// </summary>
        void HideToolTip();

        /// <summary>
        /// Shows the context menu of the page.
        /// </summary>
        void ShowWebContextMenu(WebContextMenuInfo info);

        /// <summary>
        /// Shows a popup (select) menu.
        /// </summary>
        void ShowPopupMenu(WebPopupMenuInfo info);

        /// <summary>
        /// Hides the popup menu.
        /// </summary>
        /// <param name="cancel">Whether the menu request is answered with no choice.</param>
        void HidePopupMenu(bool cancel);

        /// <summary>
        /// Shows a cursor over the view.
        /// </summary>
        void ShowCursor(CursorType cursor);

        /// <summary>
        /// Shows an alert, confirm or prompt dialog.
        /// </summary>
        void ShowJSDialog(JavascriptDialogEventArgs e);

        /// <summary>
        /// Shows a login dialog.
        /// </summary>
        void ShowLoginDialog(LoginRequestEventArgs e);

        /// <summary>
        /// Shows a file chooser.
        /// </summary>
        void ShowChooseFilesDialog(FileDialogEventArgs e);

        /// <summary>
        /// Shows a dialog to choose where a download is saved.
        /// </summary>
        void ShowDownloadDialog(DownloadEventArgs e);

        /// <summary>
        /// Shows a certificate error dialog.
        /// </summary>
        void ShowCertificateErrorDialog(CertificateErrorEventArgs e);

        /// <summary>
        /// Shows the security information of the page.
        /// </summary>
        void ShowWebPageInfo(WebPageInfo info);

        /// <summary>
        /// Prints the page.
        /// </summary>
        void Print();
    }
}
