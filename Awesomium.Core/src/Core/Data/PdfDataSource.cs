using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.Specialized;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Awesomium.Core.Data
{
    #region PdfDataSource

    /// <summary>
    /// Implements the protocol that allows viewing pdf documents inside a WebView.
    /// </summary>
    internal sealed class PdfDataSource : DataPakSource
    {
        #region Constants
        /// <summary>
        /// Represents the name of the PDF data pak.
        /// </summary>
        internal const String PDF_JS = "pdf_js.pak"; // used in WebSession.cs

        internal const String PDF_JS_MAC = @"../Resources/" + PDF_JS; // used in WebSession.cs

        internal const String PDF_VIEWER_ROOT = "osm-pdf";
        #endregion

        #region Constructors

        /// <summary>
        /// Creates the source that serves the PDF.js viewer from its .pak archive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PdfDataSource(String pdfPakPath)
            : base(pdfPakPath)
        {
            fRequests = new FileRequestCollection();
            ReqStates = new RequestStateCollection();
            // While this source lives, viewer addresses are turned into pre-load requests;
            // OnDispose unhooks the filter again.
            WebURLMarshaler.FilterUri += FilterUri;
        }
        #endregion

        #region Variables

        private FileRequestCollection fRequests;
        private RequestStateCollection ReqStates;
        private static String pdfRequestHost;

        private static String viewerRequestPath;
        #endregion

        #region Properties
        /// <summary>
        /// The domain where PDF.js files are hosted for inner streaming.
        /// </summary>
        public static String PdfRequestHost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Built on first use and cached; the asset protocol is read from the core
                // configuration at that time.
                if (String.IsNullOrEmpty(pdfRequestHost))
                    pdfRequestHost = string.Format(@"{0}://{1}/", WebCore.Configuration.AssetProtocol, PDF_VIEWER_ROOT);

                return pdfRequestHost;
            }
        }

        /// <summary>
        /// The location of the viewer's page.
        /// </summary>
        public static String ViewerRequestPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (String.IsNullOrEmpty(viewerRequestPath))
                    viewerRequestPath = string.Format(@"{0}web/viewer.html", PdfRequestHost);

                return viewerRequestPath;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The action that indicates a download was requested.
        /// </summary>
        public const String DOWNLOAD_ACTION = "#pdfjs.action=download";

        #region Overrides
        /// <summary>
        /// Releases resources used by the object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDispose()
        {
            base.OnDispose();
            this.fRequests.Clear();
            this.fRequests = null;
            ReqStates.Clear();
            this.ReqStates = null;
            // Unhooked here so the static filter no longer routes viewer addresses to a disposed
            // source.
            WebURLMarshaler.FilterUri -= FilterUri;
        }

        /// <summary>
        /// Raised when a request is made on this data source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRequest(DataSourceRequest request)
        {
            try
            {
                var webUri = (WebURL)request.Url;
                // Requests for the viewer's own files on the PDF host are not pre-loads, even when
                // tagged.
                if (webUri.Tag != null && !Utilities.StartsWithString(request.Url.OriginalString, PdfRequestHost))
                {
                    // Pre-load the requests which will be requested by the PDF viewer.
                    var fileTag = Utilities.JoinWithExclamation(Utilities.ToStringFast(request.ViewId), webUri.ToString());
                    // A second viewer request for the same view and document disposes the download
                    // still running for it and takes it out of the set, so the new one can be added;
                    // its callbacks then see IsDisposed and end through End.
                    if (this.ReqStates.Contains(fileTag))
                    {
                        this.ReqStates[fileTag].Dispose();
                        this.ReqStates.Remove(fileTag);
                    }

                    var s = ((string[])webUri.Tag)[0]; // file name
                    var t = ((string[])webUri.Tag)[1]; // frame name

                    var fReq = new FileRequest()
                    {
                        FileName = s,
                        Frame = t,
                        Path = string.Format(@"web/{0}", s),
                        Url = webUri,
                        ViewId = request.ViewId
                    };

                    if (fRequests.Contains(fReq))
                        fRequests.Remove(fReq);

                    this.fRequests.Add(fReq);

                    base.OnRequest(request);
                }
                else if (fRequests.Contains((FileRequest)request)) // It's a 'cached' pre-load
                {
                    // The pending entry is looked up by the data request; the cast to FileRequest
                    // is what makes the comparison possible.
                    var d = this.fRequests[request];
                    IWebView v; // Grab the View

                    lock (WebCore.Views.SyncRoot)
                    {
                        v = WebCore.Views.GetById(request.ViewId) as IWebViewInternal;
                    }

                    // A view closed before the viewer asked for the document gets a failed request
                    // and no download.
                    if (v == null)
                    {
                        fRequests.Remove(d);
                        this.SendRequestFailed(request);
                        return;
                    }

                    var req = WebRequest.Create(d.Url);
                    var os = new RequestState(2048, d);
                    os.DataRequest = request;
                    os.Request = req;
                    os.View = v;
                    os.ViewSource = v.Source;
                    // Added before the download starts, so a callback that ends it finds it there.
                    this.ReqStates.Add(os);
                    req.BeginGetResponse(new AsyncCallback(GetResponse), os);

                    fRequests.Remove(d);
                }
                else
                    base.OnRequest(request);
            }
            catch (Exception ex)
            {
                this.SendRequestFailed(request);
                AweDebug.LogException(ex);
            }
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Creates a valid request (URL) for loading the PDF.js viewer.
        /// </summary>
        /// <param name="view">The IWebView that will display the viewer.</param>
        /// <param name="fileName">The file name of the pdf document.</param>
        /// <param name="url">The address of the document.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WebURL CreateViewerRequestQuery(IWebView view, String fileName, Uri url)
        {
            return (WebURL)Utilities.ToUri(string.Format(@"{0}?file={1}&url={2}", ViewerRequestPath,
                Uri.EscapeDataString(fileName), Uri.EscapeDataString(url.ToString())));
        }
        #endregion

        #region File/Url filters

        /// <summary>
        /// Fails the request if it has been disposed, or right away if no check is asked for.
        /// Returns true if the request has ended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool End(RequestState state, bool invokeRequired)
        {
            // With a check asked for, a live state is not ended; only a disposed state is failed.
            // Without a check the request always fails.
            if (invokeRequired && !state.IsDisposed)
                return false;

            // Failing must run on the core thread; from a network callback thread the work is
            // queued instead of run directly.
            if (WebCore.CheckAccess())
                FailRequestWork(state);
            else
                WebCore.QueueWork<RequestState>(FailRequestWork, state);

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FailRequestWork(RequestState a)
        {
            // Disposing here ends the state for every pending callback, which then stops at its
            // End check.
            using (a)
            {
                SendRequestFailed(a.DataRequest);

                if (ReqStates.Contains(a))
                {
                    ReqStates.Remove(a);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendData(RequestState a)
        {
            // Called from a network read callback; after the disposal check it re-queues itself
            // onto the core thread before touching the native buffer.
            if (End(a, true))
                return;

            if (!WebCore.CheckAccess())
            {
                WebCore.QueueWork<RequestState>(SendData, a);
                return;
            }

            using (a)
            {
                var d = a.MemoryBuffer.ToArray();
                // The byte count equals the array length, since each element is one byte. An empty
                // download leaves d with no elements, so d[0] throws IndexOutOfRangeException,
                // which is caught below and fails the request.
                IntPtr pnt = IntPtr.Zero;
                try
                {
                    int bufferSize = Marshal.SizeOf(d[0]) * d.Length;
                    pnt = Marshal.AllocHGlobal(bufferSize);
                    Marshal.Copy(d, 0, pnt, d.Length);
                    var response = new DataSourceResponse()
                    {
                        Buffer = pnt,
                        Size = (UInt32)bufferSize
                    };

                    SendResponse(a.DataRequest, response);
                }
                catch (ObjectDisposedException)
                {
                    FailRequestWork(a);
                }
                catch (NullReferenceException)
                {
                    FailRequestWork(a);
                }
                catch (Exception ex)
                {
                    FailRequestWork(a);
                    AweDebug.LogException(ex);
                }
                finally
                {
                    // The state leaves the active set whether the response was sent or failed, and
                    // the native buffer is freed after SendResponse returns, so that call must
                    // have finished using the memory.
                    if (ReqStates.Contains(a))
                    {
                        ReqStates.Remove(a);
                    }

                    Marshal.FreeHGlobal(pnt);
                }
            }
        }

        /// <summary>
        /// Filters file requests.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FilterUri(object sender, FilterUriEventArgs e)
        {
            NameValueCollection collection = null;
            WebURL url = null;
            String file = null;

            if (!Utilities.StartsWithString(e.Spec, ViewerRequestPath))
                return;

            // Read the query of the viewer's request.
            collection = Utilities.ParseQueryString(Utilities.ToUri(e.Spec));

            // A viewer request with one query value or none is left to load normally, as are
            // requests lacking file or url.
            if (collection.Count <= 1)
                return;

            if (string.IsNullOrEmpty(collection["file"]) || string.IsNullOrEmpty(collection["url"]))
                return;

            url = WebURL.Create(collection["url"]);
            file = collection["file"];
            // The tag marks the address as a document to pre-load; OnRequest recognises such
            // requests by a non-null Tag.
            url.Tag = new string[] { file, collection["frame"] }; // remember file and frame
            e.Url = url;

            e.Handled = true;
        }

        /// <summary>
        /// Handles the callback for a file request.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetResponse(IAsyncResult a)
        {
            var state = (RequestState)a.AsyncState;

            if (End(state, true))
                return;

            try
            {
                state.Response = state.Request.EndGetResponse(a);
                state.ResponseStream = state.Response.GetResponseStream();

                // Reads go in chunks the size of the 2048-byte buffer given to RequestState.
                state.ResponseStream.BeginRead(state.BufferRead, 0, 2048,
                    new AsyncCallback(ReadCallback), state);
            }
            catch (ObjectDisposedException)
            {
                End(state, false);
            }
            catch (NullReferenceException)
            {
                End(state, false);
            }
            catch (Exception ex)
            {
                End(state, false);
                AweDebug.LogException(ex);
            }
        }

        /// <summary>
        /// Handles the callback for when data is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadCallback(IAsyncResult a)
        {
            int read = 0;
            var state = (RequestState)a.AsyncState;

            if (End(state, true))
                return;

            try
            {
                Stream s = state.ResponseStream;
                read = s.EndRead(a);

                if (read > 0)
                {
                    state.MemoryBuffer.Write(state.BufferRead, 0, read);
                    // The next read is started before the progress update is queued, so reading
                    // continues while the view thread reports status. The state can be disposed
                    // meanwhile, hence the second End check.
                    s.BeginRead(state.BufferRead, 0, 2048,
                        new AsyncCallback(ReadCallback), state);

                    if (End(state, true))
                        return;

                    WebCore.QueueWork<RequestState>(state.View, UpdateLoadingStatus, state);
                }
                else
                {
                    SendData(state);
                }
            }
            catch (ObjectDisposedException)
            {
                End(state, false);
            }
            catch (NullReferenceException)
            {
                End(state, false);
            }
            catch (Exception ex)
            {
                End(state, false);
                AweDebug.LogException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateLoadingStatus(RequestState a)
        {
            try
            {
                if (a.IsDisposed)
                    return;

                var v = a.View as IWebViewInternal;
                // A view that has navigated away no longer shows the viewer, so the download is
                // abandoned; disposing the state makes the pending read callback fail the request.
                if (a.View.Source != a.ViewSource)
                {
                    a.Dispose();
                    return;
                }
                // The viewer's script object is taken once from the view's table and removed from
                // it, so the table does not keep objects for finished downloads and later updates
                // reuse the cached one.
                if (a.PDFView == null &&
                    v.PdfJSObjects.ContainsKey(a.FileRequest))
                {
                    (a.PDFView) = v.PdfJSObjects[a.FileRequest];
                    v.PdfJSObjects.Remove(a.FileRequest);
                }

                if (!(bool)a.PDFView)
                    return;
                if (a.PDFView.Type != JSObjectType.Remote)
                    return;
                // ContentLength is -1 when the server sends no length; no percentage is known then.
                if (a.Response.ContentLength < 0)
                    return;
                // Progress is a whole percentage from integer division, e.g. 51200 bytes of 204800
                // gives 25. A zero length throws DivideByZeroException, which is logged.
                a.PDFView.InvokeAsync(@"updateLoadingStatus",
                    (JSValue)(double)(a.MemoryBuffer.Length * 100 / a.Response.ContentLength),
                    (JSValue)a.FileRequest.Url.ToString());
            }
            catch (ObjectDisposedException)
            {
            }
            catch (NullReferenceException)
            {
            }
            catch (Exception e)
            {
                AweDebug.LogException(e);
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
