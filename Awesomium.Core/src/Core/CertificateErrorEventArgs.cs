using System;

namespace Awesomium.Core {
    /// <summary>
    /// EventArgs passed to the CertificateError event of a WebView.
    /// </summary>
    public class CertificateErrorEventArgs : WebViewEventArgs {
        /// <summary>
        /// Holds the certificate URL.
        /// </summary>
        private Uri _url;
        /// <summary>
        /// Determines whether the certificate is overridable.
        /// </summary>
        private bool _isOverridable;
        /// <summary>
        /// Holds the type of the error.
        /// </summary>
        private CertError _error;
        /// <summary>
        /// Determines whether the certificate error should be ignored.
        /// </summary>
        private bool _ignore;
        /// <summary>
        /// Determines whether this event was handled.
        /// </summary>
        private EventHandling _handled;

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal CertificateErrorEventArgs(bool isOverridable, Uri url, CertError error)
            : base(WebViewEventType.CertificateError) {
            this._isOverridable = isOverridable;
            this._url = url;
            this._error = error;
        }

        /// <summary>
        /// Holds the certificate URL.
        /// </summary>
        public Uri Url {
            // Url, IsOverridable and Error have no setter, so handlers can only read them. Only
            // Ignore and Handled carry a reply.
            get { return _url; }
        }

        /// <summary>
        /// Determines whether the certificate is overridable.
        /// </summary>
        public bool IsOverridable {
            get { return _isOverridable; }
        }

        /// <summary>
        /// Holds the type of the error.
        /// </summary>
        public CertError Error {
            get { return _error; }
        }

        /// <summary>
        /// Determines whether the certificate error should be ignored.
        /// </summary>
        public bool Ignore {
            get { return _ignore; }
            set { 
                // Setting the value the field already holds returns before assigning, so repeating
                // the same value changes nothing.
                if (_ignore == value) return;
                _ignore = value;
            }
        }

        /// <summary>
        /// Determines whether this event was handled.
        /// </summary>
        public EventHandling Handled {
            get { return _handled; }
            // Any EventHandling value is stored without a check. When several handlers assign it,
            // the last one wins.
            set { _handled = value; }
        }
    }

    /// <summary>
    /// Represents the method that handles the CertificateError event of a view.
    /// </summary>
    public delegate void CertificateErrorEventHandler(object sender, CertificateErrorEventArgs e);
}
