using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Awesomium.Core.Data
{
    /// <summary>
    /// Serves the resources of an asset host: the requests the views of a
    /// <see cref="Awesomium.Core.WebSession"/> make to <c>asset://host/path</c> (the scheme is
    /// <see cref="WebConfig.AssetProtocol"/>).
    /// </summary>
    /// <remarks>
    /// Register a data source with <see cref="Awesomium.Core.WebSession.AddDataSource"/>. Every
    /// request reaches <see cref="OnRequest"/> and must be answered exactly once, with
    /// <see cref="SendResponse"/> or <see cref="SendRequestFailed"/>; the answer may come later and
    /// from any thread.
    /// </remarks>
    public abstract class DataSource : NativeViewModel
    {
        #region Delegates
        /// <summary>
        /// Slot 0 of the native data source: a request arrived for this source.
        /// </summary>
        internal delegate void DelegateDataSource_0(int requestId, IntPtr resourceRequest,
            [MarshalAs(UnmanagedType.LPWStr)]string path);
        #endregion

        #region Fields
        // The native source only stores the function pointer, so the delegate lives in a field.
        private DelegateDataSource_0 requestDelegate;
        private readonly HashSet<int> pendingRequests = new HashSet<int>();
        private WebSession webSession;
        private string assetHost;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a data source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DataSource()
            : this(NativeMethods.new_DataSource(), true)
        {
        }

        /// <summary>
        /// Wraps a native source created by a derived class and connects its request slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataSource(IntPtr cPtr, bool cMemoryOwn)
            : base(cPtr, cMemoryOwn, true)
        {
            requestDelegate = OnRequestNative;
            ConnectDirector(requestDelegate);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the session this data source is registered with, or null.
        /// </summary>
        public WebSession WebSession
        {
            get { return webSession; }
            internal set
            {
                if (webSession == value)
                    return;

                webSession = value;
                RaisePropertyChanged("WebSession");
            }
        }

        /// <summary>
        /// Gets the asset host this data source serves, or null while it is not registered.
        /// </summary>
        public string AssetHost
        {
            get { return assetHost; }
            internal set
            {
                if (assetHost == value)
                    return;

                assetHost = value;
                RaisePropertyChanged("AssetHost");
            }
        }

        /// <summary>
        /// Gets the pointer registered with the native session.
        /// </summary>
        internal virtual IntPtr NativeDataSource
        {
            get { return CPtr.Handle; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called for every request made to this data source. Answer it, now or later, with
        /// <see cref="SendResponse"/> or <see cref="SendRequestFailed"/>.
        /// </summary>
        /// <param name="request">The request.</param>
        protected abstract void OnRequest(DataSourceRequest request);

        /// <summary>
        /// Answers a request with a resource. The bytes are copied before the call returns, so
        /// the caller may free <see cref="DataSourceResponse.Buffer"/> right after.
        /// </summary>
        /// <param name="request">The request to answer.</param>
        /// <param name="response">The resource. An empty response fails the request.</param>
        /// <remarks>A request that was already answered is ignored.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SendResponse(DataSourceRequest request, DataSourceResponse response)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            if ((response.Size > 0) && Utilities.IsZero(response.Buffer))
                throw new ArgumentException("The response has a size but no buffer.", "response");

            if (!EndRequest(request))
                return;

            string mimeType = String.IsNullOrEmpty(response.MimeType) ?
                Utilities.GetMimeType(GetFilePath(request.Path)) : response.MimeType;

            NativeMethods.DataSource_SendResponse(CPtr, request.Id, response.IsEmpty ? 0 : response.Size,
                response.IsEmpty ? IntPtr.Zero : response.Buffer, mimeType);
        }

        /// <summary>
        /// Answers a request with a failure; the view shows a network error.
        /// </summary>
        /// <param name="request">The request to fail.</param>
        /// <remarks>A request that was already answered is ignored.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SendRequestFailed(DataSourceRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            if (!EndRequest(request))
                return;

            // A response of size 0 is how the engine is told that the request failed.
            NativeMethods.DataSource_SendResponse(CPtr, request.Id, 0, IntPtr.Zero, Utilities.GetMimeType(GetFilePath(request.Path)));
        }

        /// <summary>
        /// Answers a request with a block of bytes (the file data sources use it); no bytes fail
        /// the request. The MIME type follows the extension of the requested path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SendBytes(DataSourceRequest request, byte[] data)
        {
            if ((data == null) || (data.Length == 0))
            {
                SendRequestFailed(request);
                return;
            }

            IntPtr buffer = Marshal.AllocHGlobal(data.Length);

            try
            {
                Marshal.Copy(data, 0, buffer, data.Length);
                SendResponse(request, new DataSourceResponse
                {
                    Buffer = buffer,
                    Size = (uint)data.Length
                });
            }
            finally
            {
                // SendResponse copies the bytes, so the buffer is freed right after.
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Drops the query and fragment of a requested path and decodes it, leaving the file part
        /// ("a/b.html?x=1" gives "a/b.html").
        /// </summary>
        internal static string GetFilePath(string path)
        {
            if (String.IsNullOrEmpty(path))
                return String.Empty;

            int end = path.IndexOfAny(new char[] { '?', '#' });
            return Uri.UnescapeDataString((end < 0) ? path : path.Substring(0, end));
        }

        /// <summary>
        /// Connects the native request slot. A derived native type connects through its own export.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void ConnectDirector(DelegateDataSource_0 onRequest)
        {
            NativeMethods.DataSource_director_connect(CPtr, onRequest);
        }

        /// <summary>
        /// Marks a request as answered. Returns false if it was answered before or the source is
        /// disposed.
        /// </summary>
        internal bool EndRequest(DataSourceRequest request)
        {
            lock (pendingRequests)
            {
                if (!pendingRequests.Remove(request.Id))
                    return false;
            }

            return !IsDisposed;
        }

        /// <summary>
        /// Slot 0: wraps the native request and hands it to <see cref="OnRequest"/>. An exception
        /// thrown by the handler fails the request instead of crossing into the engine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRequestNative(int requestId, IntPtr resourceRequest, string path)
        {
            DataSourceRequest request = null;

            try
            {
                lock (pendingRequests)
                    pendingRequests.Add(requestId);

                request = new DataSourceRequest(requestId, resourceRequest, path);
                OnRequest(request);
            }
            catch (Exception ex)
            {
                AweDebug.LogException(ex);

                if (request != null)
                {
                    SendRequestFailed(request);
                }
                else
                {
                    lock (pendingRequests)
                        pendingRequests.Remove(requestId);

                    NativeMethods.DataSource_SendResponse(CPtr, requestId, 0, IntPtr.Zero, Utilities.GetMimeType(GetFilePath(path)));
                }
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Fails the requests still waiting for an answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDispose()
        {
            int[] pending;

            lock (pendingRequests)
            {
                pending = new int[pendingRequests.Count];
                pendingRequests.CopyTo(pending);
                pendingRequests.Clear();
            }

            foreach (int requestId in pending)
                NativeMethods.DataSource_SendResponse(CPtr, requestId, 0, IntPtr.Zero, String.Empty);

            base.OnDispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void OnDelete(bool isDisposing)
        {
            // On finalization an empty pointer is passed instead of the live one.
            NativeMethods.delete_DataSource(isDisposing ? (HandleRef)CPtr : CPtr.GetEmpty());
        }
        #endregion
    }
}
