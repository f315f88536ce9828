namespace Awesomium.Core
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Describes an authentication request of a page, copied from the engine's login dialog info.
    /// </summary>
    public struct WebLoginDialogInfo
    {
        /// <summary>
        /// The info of no request: every field at its default.
        /// </summary>
        public static readonly WebLoginDialogInfo Empty = default(WebLoginDialogInfo);

        private int requestId;
        private string requestURL;
        private bool isProxy;
        private string host;
        private ushort port;
        private string scheme;
        private string realm;

        /// <summary>
        /// Copies the engine's login dialog info, which is valid only for the callback that
        /// delivers it.
        /// </summary>
        /// <param name="info">The native WebLoginDialogInfo.</param>
        internal WebLoginDialogInfo(IntPtr info)
        {
            HandleRef cPtr = new HandleRef(null, info);
            this.requestId = NativeMethods.WebLoginDialogInfo_request_id_get(cPtr);
            this.requestURL = NativeMethods.WebLoginDialogInfo_request_url_get(cPtr) ?? String.Empty;
            this.isProxy = NativeMethods.WebLoginDialogInfo_is_proxy_get(cPtr);
            this.host = NativeMethods.WebLoginDialogInfo_host_get(cPtr) ?? String.Empty;
            this.port = NativeMethods.WebLoginDialogInfo_port_get(cPtr);
            this.scheme = NativeMethods.WebLoginDialogInfo_scheme_get(cPtr) ?? String.Empty;
            this.realm = NativeMethods.WebLoginDialogInfo_realm_get(cPtr) ?? String.Empty;
        }

        /// <summary>
        /// Gets the identifier of the request; the answer (login or cancel) names it.
        /// </summary>
        public int RequestId
        {
            get { return this.requestId; }
        }

        /// <summary>
        /// Gets the URL that asked for authentication. Never null.
        /// </summary>
        public string RequestURL
        {
            get { return this.requestURL ?? String.Empty; }
        }

        /// <summary>
        /// Gets whether a proxy, rather than the site, asks for authentication.
        /// </summary>
        public bool IsProxy
        {
            get { return this.isProxy; }
        }

        /// <summary>
        /// Gets the host that asks for authentication. Never null.
        /// </summary>
        public string Host
        {
            get { return this.host ?? String.Empty; }
        }

        /// <summary>
        /// Gets the port of the host.
        /// </summary>
        public ushort Port
        {
            get { return this.port; }
        }

        /// <summary>
        /// Gets the authentication scheme (such as "basic"). Never null.
        /// </summary>
        public string Scheme
        {
            get { return this.scheme ?? String.Empty; }
        }

        /// <summary>
        /// Gets the realm the host names. Never null.
        /// </summary>
        public string Realm
        {
            get { return this.realm ?? String.Empty; }
        }
    }
}
