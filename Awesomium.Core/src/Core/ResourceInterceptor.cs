using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    /// <summary>
    /// The members common to the resource requests seen by data sources and interceptors.
    /// </summary>
    public interface IResourceRequest
    {
        /// <summary>
        /// Gets the requested URL.
        /// </summary>
        Uri Url { get; }

        /// <summary>
        /// Gets the HTTP method ("GET", "POST", ...).
        /// </summary>
        string Method { get; }

        /// <summary>
        /// Gets the referrer, or an empty string.
        /// </summary>
        string Referrer { get; }

        /// <summary>
        /// Gets the extra headers, one "Name: value" pair per line.
        /// </summary>
        string ExtraHeaders { get; }

        /// <summary>
        /// Gets the number of upload elements (the parts of the request body).
        /// </summary>
        uint Count { get; }

        /// <summary>
        /// Gets the id of the process the request comes from.
        /// </summary>
        int OriginProcessId { get; }

        /// <summary>
        /// Gets the routing id of the view the request comes from.
        /// </summary>
        int OriginRoutingId { get; }

        /// <summary>
        /// Gets an upload element of the request body.
        /// </summary>
        /// <param name="index">The index of the element, below <see cref="Count"/>.</param>
        UploadElement GetUploadElement(uint index);
    }

    /// <summary>
    /// Receives every resource request and navigation of the core before it is carried out.
    /// </summary>
    /// <seealso cref="WebCore.ResourceInterceptor"/>
    public interface IResourceInterceptor
    {
        /// <summary>
        /// Called for every resource request. Return a response to answer the request yourself,
        /// or null to let it proceed.
        /// </summary>
        /// <param name="request">The request; it may be changed or cancelled here.</param>
        ResourceResponse OnRequest(ResourceRequest request);

        /// <summary>
        /// Called before a frame navigates. Return true to block the navigation.
        /// </summary>
        /// <param name="request">The navigation.</param>
        bool OnFilterNavigation(NavigationRequest request);

        /// <summary>
        /// Called when a navigation turns out to be a download.
        /// </summary>
        /// <param name="originProcessId">The process of the view that navigated.</param>
        /// <param name="originRoutingId">The routing id of the view that navigated.</param>
        /// <param name="url">The URL being downloaded.</param>
        void OnWillDownload(int originProcessId, int originRoutingId, Uri url);
    }

    /// <summary>
    /// The native resource interceptor installed on the core; it forwards the engine's calls to
    /// its <see cref="Client"/>.
    /// </summary>
    internal class ResourceInterceptor : NativeViewModel
    {
        #region Delegates
        internal delegate IntPtr DelegateResourceInterceptor_0(IntPtr request);

        internal delegate bool DelegateResourceInterceptor_1(int originProcessId, int originRoutingId,
            [MarshalAs(UnmanagedType.LPWStr)]string method,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]Uri url,
            bool isMainFrame);

        internal delegate void DelegateResourceInterceptor_2(int originProcessId, int originRoutingId,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]Uri url);
        #endregion

        #region Fields
        // The native interceptor only stores the function pointers, so the delegates are kept
        // in fields for as long as the interceptor lives.
        private DelegateResourceInterceptor_0 requestDelegate;
        private DelegateResourceInterceptor_1 filterNavigationDelegate;
        private DelegateResourceInterceptor_2 willDownloadDelegate;
        private volatile IResourceInterceptor client;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the native interceptor and connects its three slots.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ResourceInterceptor()
            : base(NativeMethods.new_ResourceInterceptor(), true, true)
        {
            requestDelegate = OnRequest;
            filterNavigationDelegate = OnFilterNavigation;
            willDownloadDelegate = OnWillDownload;

            NativeMethods.ResourceInterceptor_director_connect(CPtr, requestDelegate, filterNavigationDelegate, willDownloadDelegate);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the object the engine's calls are forwarded to; null lets every request
        /// and navigation proceed.
        /// </summary>
        public IResourceInterceptor Client
        {
            get { return client; }
            set { client = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Slot 0: a resource request. The returned response passes to the engine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IntPtr OnRequest(IntPtr request)
        {
            IResourceInterceptor c = client;

            if ((c == null) || Utilities.IsZero(request))
                return IntPtr.Zero;

            try
            {
                ResourceResponse response = c.OnRequest(new ResourceRequest(request));
                return (response == null) ? IntPtr.Zero : response.Detach();
            }
            catch (Exception ex)
            {
                // An exception must not cross into the engine; the request proceeds.
                AweDebug.LogException(ex);
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Slot 1: a navigation. Returns true to block it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool OnFilterNavigation(int originProcessId, int originRoutingId, string method, Uri url, bool isMainFrame)
        {
            try
            {
                // The navigation rules of the view come first; a blocked navigation never
                // reaches the client.
                if (NavigationController.OnFilterNavigation(originProcessId, originRoutingId, url))
                    return true;

                IResourceInterceptor c = client;

                if (c == null)
                    return false;

                return c.OnFilterNavigation(new NavigationRequest(originProcessId,
                    Utilities.GetViewId(originProcessId, originRoutingId), method, url, isMainFrame));
            }
            catch (Exception ex)
            {
                AweDebug.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Slot 2: a navigation became a download.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnWillDownload(int originProcessId, int originRoutingId, Uri url)
        {
            IResourceInterceptor c = client;

            if (c == null)
                return;

            try
            {
                c.OnWillDownload(originProcessId, originRoutingId, url);
            }
            catch (Exception ex)
            {
                AweDebug.LogException(ex);
            }
        }
        #endregion

        #region Overrides
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void OnDelete(bool isDisposing)
        {
            // On finalization an empty pointer is passed instead of the live one.
            NativeMethods.delete_ResourceInterceptor(isDisposing ? (HandleRef)CPtr : CPtr.GetEmpty());
        }
        #endregion
    }

    /// <summary>
    /// A resource request passed to <see cref="IResourceInterceptor.OnRequest"/>. It belongs to the
    /// engine and is valid only during that call.
    /// </summary>
    public class ResourceRequest : IResourceRequest
    {
        private readonly IntPtr nativeRequest;

        internal ResourceRequest(IntPtr nativeRequest)
        {
            this.nativeRequest = nativeRequest;
        }

        private HandleRef Handle
        {
            get { return new HandleRef(this, nativeRequest); }
        }

        /// <inheritdoc />
        public Uri Url
        {
            get { return NativeMethods.ResourceRequest_url(Handle); }
        }

        /// <summary>
        /// Gets or sets the HTTP method.
        /// </summary>
        public string Method
        {
            get { return NativeMethods.ResourceRequest_method(Handle) ?? "GET"; }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new ArgumentNullException("value");

                NativeMethods.ResourceRequest_set_method(Handle, value);
            }
        }

        /// <summary>
        /// Gets or sets the referrer.
        /// </summary>
        public string Referrer
        {
            get { return NativeMethods.ResourceRequest_referrer(Handle) ?? String.Empty; }
            set { NativeMethods.ResourceRequest_set_referrer(Handle, value ?? String.Empty); }
        }

        /// <summary>
        /// Gets or sets the extra headers, one "Name: value" pair per line.
        /// </summary>
        public string ExtraHeaders
        {
            get { return NativeMethods.ResourceRequest_extra_headers(Handle) ?? String.Empty; }
            set { NativeMethods.ResourceRequest_set_extra_headers(Handle, value ?? String.Empty); }
        }

        /// <inheritdoc />
        public uint Count
        {
            get { return NativeMethods.ResourceRequest_num_upload_elements(Handle); }
        }

        /// <inheritdoc />
        public int OriginProcessId
        {
            get { return NativeMethods.ResourceRequest_origin_process_id(Handle); }
        }

        /// <inheritdoc />
        public int OriginRoutingId
        {
            get { return NativeMethods.ResourceRequest_origin_routing_id(Handle); }
        }

        /// <summary>
        /// Gets the id of the view that made the request.
        /// </summary>
        public int ViewId
        {
            get { return Utilities.GetViewId(OriginProcessId, OriginRoutingId); }
        }

        /// <inheritdoc />
        public UploadElement GetUploadElement(uint index)
        {
            if (index >= Count)
                throw new ArgumentOutOfRangeException("index");

            IntPtr element = NativeMethods.ResourceRequest_GetUploadElement(Handle, index);
            return Utilities.IsZero(element) ? null : new UploadElement(element);
        }

        /// <summary>
        /// Adds a header to the request.
        /// </summary>
        public void AppendExtraHeader(string name, string value)
        {
            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            NativeMethods.ResourceRequest_AppendExtraHeader(Handle, name, value ?? String.Empty);
        }

        /// <summary>
        /// Cancels the request; the view gets a network error for it.
        /// </summary>
        public void Cancel()
        {
            NativeMethods.ResourceRequest_Cancel(Handle);
        }
    }

    /// <summary>
    /// A response returned by <see cref="IResourceInterceptor.OnRequest"/> in place of the
    /// network's.
    /// </summary>
    public class ResourceResponse
    {
        private IntPtr nativeResponse;

        private ResourceResponse(IntPtr nativeResponse)
        {
            this.nativeResponse = nativeResponse;
        }

        /// <summary>
        /// Creates a response from a block of memory. The bytes are copied, so the buffer may be
        /// freed once this returns.
        /// </summary>
        /// <param name="numBytes">The size of the resource.</param>
        /// <param name="buffer">The resource.</param>
        /// <param name="mimeType">The MIME type of the resource.</param>
        public static ResourceResponse Create(uint numBytes, IntPtr buffer, string mimeType)
        {
            if ((numBytes > 0) && Utilities.IsZero(buffer))
                throw new ArgumentNullException("buffer");

            if (String.IsNullOrEmpty(mimeType))
                throw new ArgumentNullException("mimeType");

            return new ResourceResponse(NativeMethods.ResourceResponse_Create_0(numBytes, buffer, mimeType));
        }

        /// <summary>
        /// Creates a response that serves a file.
        /// </summary>
        /// <param name="filePath">The file.</param>
        public static ResourceResponse Create(string filePath)
        {
            if (String.IsNullOrEmpty(filePath))
                throw new ArgumentNullException("filePath");

            if (!File.Exists(filePath))
                throw new FileNotFoundException("The file was not found.", filePath);

            return new ResourceResponse(NativeMethods.ResourceResponse_Create_1(Path.GetFullPath(filePath)));
        }

        /// <summary>
        /// Hands the native response to the engine, which owns it from then on; a response is
        /// handed over once.
        /// </summary>
        internal IntPtr Detach()
        {
            IntPtr response = nativeResponse;
            nativeResponse = IntPtr.Zero;
            return response;
        }
    }
}
