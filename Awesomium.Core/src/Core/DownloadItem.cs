using System;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Represents a download of a view and reports its progress.
    /// </summary>
    /// <seealso cref="WebCore.Downloads"/>
    public class DownloadItem : ViewModel
    {
        #region Fields
        private IntPtr viewHandle;
        private int downloadId;
        private Uri url;
        private string suggestedFileName;
        private string mimeType;
        private string savedPath;
        private long totalBytes;
        private long receivedBytes;
        private long currentSpeed;
        private bool isActive;
        private bool isComplete;
        private bool isCanceled;
        private WebSession session;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the item for a download the engine asked about.
        /// </summary>
        internal DownloadItem(IntPtr viewHandle, int downloadId, Uri url, string suggestedFileName, string mimeType, WebSession session)
        {
            this.viewHandle = viewHandle;
            this.downloadId = downloadId;
            this.url = url;
            this.suggestedFileName = suggestedFileName ?? String.Empty;
            this.mimeType = mimeType ?? String.Empty;
            this.savedPath = String.Empty;
            this.session = session;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the id the engine gave this download; unique per view.
        /// </summary>
        public int DownloadId
        {
            get { return downloadId; }
        }

        /// <summary>
        /// Gets the native handle of the view that downloads.
        /// </summary>
        internal IntPtr ViewHandle
        {
            get { return viewHandle; }
        }

        /// <summary>
        /// Gets the collection holding this item, if any.
        /// </summary>
        internal DownloadCollection Collection { get; set; }

        /// <summary>
        /// Gets the session of the view that downloads.
        /// </summary>
        public WebSession WebSession
        {
            get { return session; }
        }

        /// <summary>
        /// Gets the URL being downloaded.
        /// </summary>
        public Uri Url
        {
            get { return url; }
        }

        /// <summary>
        /// Gets the file name the engine suggested.
        /// </summary>
        public string SuggestedFileName
        {
            get { return suggestedFileName; }
        }

        /// <summary>
        /// Gets the MIME type of the downloaded resource.
        /// </summary>
        public string MimeType
        {
            get { return mimeType; }
        }

        /// <summary>
        /// Gets the file the download is written to.
        /// </summary>
        public string SavedPath
        {
            get { return savedPath; }
            private set
            {
                if (savedPath == value)
                    return;

                savedPath = value;
                RaisePropertyChanged("SavedPath");
            }
        }

        /// <summary>
        /// Gets the size of the download in bytes, or 0 while it is unknown.
        /// </summary>
        public long TotalBytes
        {
            get { return totalBytes; }
            private set
            {
                if (totalBytes == value)
                    return;

                totalBytes = value;
                RaisePropertyChanged("TotalBytes");
            }
        }

        /// <summary>
        /// Gets the number of bytes received so far.
        /// </summary>
        public long ReceivedBytes
        {
            get { return receivedBytes; }
            private set
            {
                if (receivedBytes == value)
                    return;

                receivedBytes = value;
                RaisePropertyChanged("ReceivedBytes");
            }
        }

        /// <summary>
        /// Gets the current speed in bytes per second.
        /// </summary>
        public long CurrentSpeed
        {
            get { return currentSpeed; }
            private set
            {
                if (currentSpeed == value)
                    return;

                currentSpeed = value;
                RaisePropertyChanged("CurrentSpeed");
            }
        }

        /// <summary>
        /// Gets whether the download is running.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            private set
            {
                if (isActive == value)
                    return;

                isActive = value;
                RaisePropertyChanged("IsActive");
            }
        }

        /// <summary>
        /// Gets whether the download has finished and its file was saved.
        /// </summary>
        public bool IsComplete
        {
            get { return isComplete; }
            private set
            {
                if (isComplete == value)
                    return;

                isComplete = value;
                RaisePropertyChanged("IsComplete");
            }
        }

        /// <summary>
        /// Gets whether the download was cancelled.
        /// </summary>
        public bool IsCanceled
        {
            get { return isCanceled; }
            private set
            {
                if (isCanceled == value)
                    return;

                isCanceled = value;
                RaisePropertyChanged("IsCanceled");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Cancels the download if it is running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Cancel()
        {
            if (IsComplete)
                return;

            // The view answers the engine; a view that is gone took its downloads with it.
            IWebViewInternal view = (IsActive && WebCore.IsLive && !Utilities.IsZero(viewHandle)) ?
                WebCore.GetView(viewHandle) as IWebViewInternal : null;

            if (view != null)
                view.CancelDownload(downloadId);

            IsActive = false;
            IsCanceled = true;
        }

        /// <summary>
        /// The download was accepted and is written to <paramref name="path"/>.
        /// </summary>
        internal void Begin(string path)
        {
            SavedPath = path ?? String.Empty;
            IsComplete = false;
            IsCanceled = false;
            IsActive = true;
        }

        /// <summary>
        /// Progress reported by the engine.
        /// </summary>
        internal void Update(long totalBytes, long receivedBytes, long currentSpeed)
        {
            TotalBytes = totalBytes;
            ReceivedBytes = receivedBytes;
            CurrentSpeed = currentSpeed;
        }

        /// <summary>
        /// The engine finished the download and saved it to <paramref name="path"/>.
        /// </summary>
        internal void Finish(Uri url, string path)
        {
            if (url != null)
                this.url = url;

            if (!String.IsNullOrEmpty(path))
                SavedPath = path;

            if (TotalBytes > 0)
                ReceivedBytes = TotalBytes;

            CurrentSpeed = 0;
            IsActive = false;
            IsComplete = true;
        }

        /// <summary>
        /// Stops the download if it runs and drops the references of this item, once it leaves
        /// its collection.
        /// </summary>
        internal void Release()
        {
            if (IsActive)
                Cancel();

            Collection = null;
            session = null;
        }

        /// <summary>
        /// Makes this earlier item stand for a new download of the same resource, so that the
        /// collection keeps one item per resource; the event data then refers to this item.
        /// </summary>
        /// <param name="e">The new download.</param>
        /// <param name="session">The session of the view that downloads.</param>
        internal void Restart(DownloadEventArgs e, WebSession session)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            DownloadItem request = e.Item;

            if (IsActive && (request != this))
                Cancel();

            if (request != null)
            {
                viewHandle = request.viewHandle;
                downloadId = request.downloadId;
                url = request.url ?? url;
                suggestedFileName = request.suggestedFileName;
                mimeType = request.mimeType;
            }

            this.session = session;
            savedPath = String.Empty;
            TotalBytes = 0;
            ReceivedBytes = 0;
            CurrentSpeed = 0;
            IsComplete = false;
            IsCanceled = false;
            RaisePropertyChanged("DownloadId");
            RaisePropertyChanged("Url");

            e.Item = this;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return this == (obj as DownloadItem);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return ((url == null) ? 0 : url.GetHashCode()) ^ suggestedFileName.GetHashCode();
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return String.IsNullOrEmpty(suggestedFileName) ? Convert.ToString(url) : suggestedFileName;
        }
        #endregion

        #region Operators
        /// <summary>
        /// Two items are equal when they download the same resource under the same file name.
        /// </summary>
        public static bool operator ==(DownloadItem item, DownloadItem other)
        {
            if (Object.ReferenceEquals(item, other))
                return true;

            if (Object.ReferenceEquals(item, null) || Object.ReferenceEquals(other, null))
                return false;

            return (item.url == other.url) &&
                String.Equals(item.suggestedFileName, other.suggestedFileName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns true when the items download different resources or file names.
        /// </summary>
        public static bool operator !=(DownloadItem item, DownloadItem other)
        {
            return !(item == other);
        }
        #endregion
    }
}
