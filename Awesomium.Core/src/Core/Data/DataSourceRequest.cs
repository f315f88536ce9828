using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Awesomium.Core.Data
{
    /// <summary>
    /// Represents a request made to a <see cref="DataSource"/>.
    /// </summary>
    /// <remarks>
    /// The request is read from the engine when it arrives, so its properties can be used on any
    /// thread until it is answered. The upload elements stay in the engine and are valid only
    /// until the request is answered.
    /// </remarks>
    public class DataSourceRequest : IResourceRequest
    {
        #region Fields
        private readonly int id;
        private readonly IntPtr nativeRequest;
        private readonly string path;
        private readonly Uri url;
        private readonly string method;
        private readonly string referrer;
        private readonly string extraHeaders;
        private readonly uint count;
        private readonly int originProcessId;
        private readonly int originRoutingId;
        private readonly int viewId;
        #endregion

        #region Constructors
        /// <summary>
        /// Reads a request that the engine passed to a data source.
        /// </summary>
        /// <param name="id">The id the answer must carry.</param>
        /// <param name="nativeRequest">The engine's request, valid until it is answered.</param>
        /// <param name="path">The requested path, relative to the asset host.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataSourceRequest(int id, IntPtr nativeRequest, string path)
        {
            this.id = id;
            this.nativeRequest = nativeRequest;
            this.path = path ?? String.Empty;

            if (Utilities.IsZero(nativeRequest))
            {
                method = "GET";
                referrer = String.Empty;
                extraHeaders = String.Empty;
                return;
            }

            HandleRef request = new HandleRef(this, nativeRequest);

            url = NativeMethods.ResourceRequest_url(request);
            method = NativeMethods.ResourceRequest_method(request) ?? "GET";
            referrer = NativeMethods.ResourceRequest_referrer(request) ?? String.Empty;
            extraHeaders = NativeMethods.ResourceRequest_extra_headers(request) ?? String.Empty;
            count = NativeMethods.ResourceRequest_num_upload_elements(request);
            originProcessId = NativeMethods.ResourceRequest_origin_process_id(request);
            originRoutingId = NativeMethods.ResourceRequest_origin_routing_id(request);
            // The same id the view reports for its own process and routing ids.
            viewId = Utilities.GetViewId(originProcessId, originRoutingId);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the id of this request.
        /// </summary>
        public int Id
        {
            get { return id; }
        }

        /// <summary>
        /// Gets the id of the view that made this request.
        /// </summary>
        public int ViewId
        {
            get { return viewId; }
        }

        /// <summary>
        /// Gets the requested URL.
        /// </summary>
        public Uri Url
        {
            get { return url; }
        }

        /// <summary>
        /// Gets the requested path, relative to the asset host (for example "css/site.css").
        /// </summary>
        public string Path
        {
            get { return path; }
        }

        /// <summary>
        /// Gets the HTTP method of this request ("GET", "POST", ...).
        /// </summary>
        public string Method
        {
            get { return method; }
        }

        /// <summary>
        /// Gets the referrer of this request, or an empty string.
        /// </summary>
        public string Referrer
        {
            get { return referrer; }
        }

        /// <summary>
        /// Gets the extra headers of this request, one "Name: value" pair per line.
        /// </summary>
        public string ExtraHeaders
        {
            get { return extraHeaders; }
        }

        /// <summary>
        /// Gets the number of upload elements (the parts of the request body).
        /// </summary>
        public uint Count
        {
            get { return count; }
        }

        /// <summary>
        /// Gets the id of the process the request comes from.
        /// </summary>
        public int OriginProcessId
        {
            get { return originProcessId; }
        }

        /// <summary>
        /// Gets the routing id of the view the request comes from.
        /// </summary>
        public int OriginRoutingId
        {
            get { return originRoutingId; }
        }

        /// <summary>
        /// Gets the engine's request, valid until the request is answered.
        /// </summary>
        internal IntPtr NativeRequest
        {
            get { return nativeRequest; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets an upload element of the request body. Valid only until the request is answered.
        /// </summary>
        /// <param name="index">The index of the element, below <see cref="Count"/>.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UploadElement GetUploadElement(uint index)
        {
            if (index >= count)
                throw new ArgumentOutOfRangeException("index");

            IntPtr element = NativeMethods.ResourceRequest_GetUploadElement(new HandleRef(this, nativeRequest), index);
            return Utilities.IsZero(element) ? null : new UploadElement(element);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return String.Format("{0} {1}", method, url);
        }
        #endregion
    }
}
