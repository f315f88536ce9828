using System;
using System.ComponentModel;

namespace Awesomium.Core
{
    /// <summary>
    /// Provides data for the download request of a view: where to save the file.
    /// </summary>
    /// <remarks>
    /// Set <see cref="SelectedFile"/> to accept the download, or <see cref="CancelEventArgs.Cancel"/>
    /// to refuse it; with <see cref="Handled"/> left false, the view asks the user.
    /// </remarks>
    public class DownloadEventArgs : CancelEventArgs, IWebViewEventArgs
    {
        private readonly IWebView view;

        /// <summary>
        /// Creates the data of a download request of <paramref name="view"/>.
        /// </summary>
        internal DownloadEventArgs(IWebView view, DownloadItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            this.view = view;
            this.Item = item;
            this.SelectedFile = String.Empty;
        }

        /// <summary>
        /// Gets the view that downloads.
        /// </summary>
        public IWebView View
        {
            get { return view; }
        }

        /// <summary>
        /// Gets the item that reports the progress of this download.
        /// </summary>
        public DownloadItem Item { get; internal set; }

        /// <summary>
        /// Gets the id the engine gave this download.
        /// </summary>
        public int Id
        {
            get { return Item.DownloadId; }
        }

        /// <summary>
        /// Gets the URL being downloaded.
        /// </summary>
        public Uri Url
        {
            get { return Item.Url; }
        }

        /// <summary>
        /// Gets the file name the engine suggested.
        /// </summary>
        public string SuggestedFileName
        {
            get { return Item.SuggestedFileName; }
        }

        /// <summary>
        /// Gets the MIME type of the downloaded resource.
        /// </summary>
        public string MimeType
        {
            get { return Item.MimeType; }
        }

        /// <summary>
        /// Gets or sets the full path the file is saved to. Empty cancels the download.
        /// </summary>
        public string SelectedFile { get; set; }

        /// <summary>
        /// Gets or sets whether a handler took care of the request, so the view shows no dialog.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Provides data for the start of a download.
    /// </summary>
    public class DownloadBeginEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for the start of <paramref name="item"/>.
        /// </summary>
        internal DownloadBeginEventArgs(DownloadItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            this.Item = item;
        }

        /// <summary>
        /// Gets the item of the download that started.
        /// </summary>
        public DownloadItem Item { get; private set; }
    }
}
