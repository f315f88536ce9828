namespace Awesomium.Core
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Security information about the page of a view, copied from the engine's page info. Bound as
    /// data context by page-info controls.
    /// </summary>
    public struct WebPageInfo
    {
        /// <summary>
        /// The info of no page: every field at its default.
        /// </summary>
        public static readonly WebPageInfo Empty = default(WebPageInfo);

        private Uri pageURL;
        private int securityStatus;
        private int contentStatus;
        private CertError certError;
        private string certSubject;
        private string certIssuer;

        /// <summary>
        /// Copies the engine's page info, which is valid only for the callback that delivers it.
        /// </summary>
        /// <param name="info">The native WebPageInfo.</param>
        internal WebPageInfo(IntPtr info)
        {
            HandleRef cPtr = new HandleRef(null, info);
            this.pageURL = NativeMethods.WebPageInfo_page_url_get(cPtr);
            this.securityStatus = NativeMethods.WebPageInfo_security_status_get(cPtr);
            this.contentStatus = NativeMethods.WebPageInfo_content_status_get(cPtr);
            this.certError = (CertError)NativeMethods.WebPageInfo_cert_error_get(cPtr);
            this.certSubject = NativeMethods.WebPageInfo_cert_subject_get(cPtr) ?? String.Empty;
            this.certIssuer = NativeMethods.WebPageInfo_cert_issuer_get(cPtr) ?? String.Empty;
        }

        /// <summary>
        /// Gets the URL of the page.
        /// </summary>
        public Uri PageURL
        {
            get { return this.pageURL; }
        }

        /// <summary>
        /// Gets the engine's code of the connection's security status; 0 when unknown.
        /// </summary>
        public int SecurityStatus
        {
            get { return this.securityStatus; }
        }

        /// <summary>
        /// Gets the engine's code of the content's security status (mixed content); 0 when normal.
        /// </summary>
        public int ContentStatus
        {
            get { return this.contentStatus; }
        }

        /// <summary>
        /// Gets the certificate error of the page.
        /// </summary>
        public CertError CertError
        {
            get { return this.certError; }
        }

        /// <summary>
        /// Gets the subject of the page's certificate. Never null.
        /// </summary>
        public string CertSubject
        {
            get { return this.certSubject ?? String.Empty; }
        }

        /// <summary>
        /// Gets the issuer of the page's certificate. Never null.
        /// </summary>
        public string CertIssuer
        {
            get { return this.certIssuer ?? String.Empty; }
        }
    }
}
