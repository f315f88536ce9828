using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Awesomium.Core.Data
{
    /// <summary>
    /// Represents the state of a resource request.
    /// </summary>
    internal class RequestState : IDisposable
    {
        #region Constructors

        public RequestState(int bufferSize, FileRequest fileRequest)
        {
            FileRequest = fileRequest;
            // The key joins view id and URL in the same order as the RequestStateCollection
            // indexer, so a state added here can be found from a DataSourceRequest.
            Key = Utilities.JoinWithExclamation(fileRequest.ViewId.ToStringFast(), fileRequest.Url.ToString());
            // The buffer size sets the largest chunk a single read can fill.
            BufferRead = new Byte[bufferSize];
            MemoryBuffer = new MemoryStream();
        }

        /// <summary>
        /// The finalizer runs only when Dispose was never called, and then releases references
        /// without touching managed resources.
        /// </summary>
        ~RequestState()
        {
            Dispose(false);
        }

        #endregion

        #region Methods

        public void Dispose()
        {
            Dispose(true);
        }
        
        /// <summary>
        /// Streams, the response and the PDF view are closed only on an explicit Dispose. On the
        /// finalizer path, those objects may already have been finalized.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;

            if (disposing)
            {
                // The response stream is closed before the response that owns it.
                if (ResponseStream != null)
                    ResponseStream.Close();

                if (Response != null)
                    Response.Close();

                if (MemoryBuffer != null)
                    MemoryBuffer.Close();

                if (PDFView != null)
                    PDFView.Dispose();

                // After an explicit dispose, the finalizer would only repeat the cleanup, so it is
                // suppressed.
                GC.SuppressFinalize(this);
            }

            // References are cleared on both paths. Setting IsDisposed last makes any later
            // Dispose call return at once.
            FileRequest = FileRequest.Empty;
            Request = null;
            ResponseStream = null;
            Response = null;
            MemoryBuffer = null;
            View = null;
            ViewSource = null;
            PDFView = null;

            IsDisposed = true;
        }

        public override int GetHashCode()
        {
            // Built from the same fields as the equality operator.
            return FileRequest.ViewId ^ (FileRequest.Url == null ? 0 : FileRequest.Url.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            return (obj is RequestState && this == (RequestState)obj);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the key of the request.
        /// </summary>
        public String Key { get; private set; }

        /// <summary>
        /// Gets or sets whether this request has been disposed.
        /// </summary>
        public Boolean IsDisposed { get; private set; }

        /// <summary>
        /// Gets or sets the file request in this request.
        /// </summary>
        public FileRequest FileRequest { get; private set; }

        /// <summary>
        /// Gets or sets the buffer for reading bytes.
        /// </summary>
        public Byte[] BufferRead { get; set; }

        /// <summary>
        /// Gets or sets the data source request.
        /// </summary>
        public DataSourceRequest DataRequest { get; set; }
        
        /// <summary>
        /// Gets or sets the Web request for this request state.
        /// </summary>
        public WebRequest Request { get; set; }

        /// <summary>
        /// Gets or sets the Web response for this request state.
        /// </summary>
        public WebResponse Response { get; set; }

        /// <summary>
        /// Gets or sets the Web response stream for this request state.
        /// </summary>
        public Stream ResponseStream { get; set; }

        /// <summary>
        /// Gets or sets the resource memory buffer for this request state.
        /// </summary>
        public MemoryStream MemoryBuffer { get; set; }

        /// <summary>
        /// Gets or sets the WebView for this request state.
        /// </summary>
        public IWebView View { get; set; }

        /// <summary>
        /// Gets or sets the view source Uri for this request state.
        /// </summary>
        public Uri ViewSource { get; set; }

        /// <summary>
        /// Gets or sets the PDF View for this request state.
        /// </summary>
        public JSObject PDFView { get; set; }

        #endregion

        #region Operators

        public static bool operator == (RequestState rs1, RequestState rs2)
        {
            if (Object.ReferenceEquals(rs1, null))
                if (Object.ReferenceEquals(rs2, null))
                    return true;
                else
                    return false;

            if (Object.ReferenceEquals(rs2, null))
                return false;

            // Two states are equal when their view id and URL match, the same fields that form
            // Key, whatever request, response or buffers they hold.
            return ((rs1.FileRequest.ViewId == rs2.FileRequest.ViewId) &&
                    (rs1.FileRequest.Url == rs2.FileRequest.Url));
        }

        public static bool operator != (RequestState rs1, RequestState rs2) {
            return !(rs1 == rs2);
        }

        #endregion
    }

    /// <summary>
    /// Represents a file request.
    /// </summary>
    internal struct FileRequest
    {
        /// <summary>
        /// This is never assigned, so it stays the default value with a null path, a zero view id
        /// and a default Url.
        /// </summary>
        public static FileRequest Empty;

        public int ViewId;
        
        public String FileName;
        
        public String Frame;

        public String Path;

        public WebURL Url;

        public FileRequest(String path, int viewId)
        {
            // A struct constructor must assign every field. This zeroes FileName, Frame and Url
            // before Path and ViewId are set.
            this = default(FileRequest);

            Path = path;
            ViewId = viewId;
        }

        public override Int32 GetHashCode()
        {
            // The hash uses only Path and ViewId, the two fields every equal pair shares. A null
            // Path throws here.
            return Path.GetHashCode() ^ ViewId.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return (obj is FileRequest && this == (FileRequest)obj);
        }

        public static bool operator == (FileRequest fr1, FileRequest fr2) {
            if (Object.ReferenceEquals(fr1, null))
                return Object.ReferenceEquals(fr2, null);

            if (Object.ReferenceEquals(fr2, null))
                return Object.ReferenceEquals(fr1, null);

            return (((fr1.Path == fr2.Path) &&
                    (fr1.ViewId == fr2.ViewId) &&
                    (fr1.Frame == fr2.Frame)) ||

                    ((fr1.Path == fr2.Path) && (fr1.ViewId == fr2.ViewId)));                   
        }

        public static bool operator != (FileRequest fr1, FileRequest fr2) 
        {
            return !(fr1 == fr2);
        }

        /// <summary>
        /// Only Path and ViewId are copied. FileName, Frame and Url stay at their defaults.
        /// </summary>
        public static implicit operator FileRequest(DataSourceRequest request)
        {
            return new FileRequest(request.Path, request.ViewId);  
        }
    }

    /// <summary>
    /// Represents a <see cref="FileRequest" />
    /// collection with a string key.
    /// </summary>
    internal class FileRequestCollection : SynchronizedKeyedCollection<String, FileRequest>
    {      
        protected override String GetKeyForItem(FileRequest item)
        {
            // The key joins view id and path. It must match the indexer below, so both places must
            // change together.
            return Utilities.JoinWithExclamation(item.ViewId.ToStringFast(), item.Path);
        }

        public FileRequest this[DataSourceRequest request]
        {
            get
            {
                return base[Utilities.JoinWithExclamation(request.ViewId.ToStringFast(), request.Path)];
            }
        }
    }

    /// <summary>
    /// Represents a <see cref="RequestState" />
    /// collection with a string key.
    /// </summary>
    internal class RequestStateCollection : SynchronizedKeyedCollection<String, RequestState>
    {
        protected override String GetKeyForItem(RequestState item)
        {
            return item.Key;
        }

        public RequestState this[DataSourceRequest request]
        {
            get
            {
                // This must build the same string as RequestState.Key, view id first and then the
                // URL, or lookups will miss states that were added.
                return base[Utilities.JoinWithExclamation(
                    request.ViewId.ToStringFast(),
                    request.Url.ToString())];
            }
        }
    }
}
