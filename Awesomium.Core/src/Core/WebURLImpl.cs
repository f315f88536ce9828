/*
 * Managed view of a native URL object. Validity and emptiness are read once, in the constructor.
 * Each text part is fetched from native code on first access and then cached. A null result is
 * cached as an empty string, so each part costs at most one native call. OnDelete releases the
 * native object through delete_WebURL.
 */
using System;
using Awesomium.Core;

namespace Awesomium.Core
{
    [ThreadSafe]
    class WebURLImpl : NativeViewModel {
        /// <summary>
        /// Wraps a native URL; validity and emptiness are read once, the parts on first use.
        /// </summary>
        internal WebURLImpl(IntPtr cPtr, bool cMemoryOwn)
            : base(cPtr, cMemoryOwn, true) {
            // A zero pointer counts as invalid and empty without calling into native code.
            isValid = cPtr != IntPtr.Zero && NativeMethods.WebURL_IsValid(CPtr);
            isEmpty = cPtr == IntPtr.Zero || NativeMethods.WebURL_IsEmpty(CPtr);
        }

        internal override void OnDelete(bool isDisposing) {
            // Only explicit disposal passes the live pointer; the finalizer path passes
            // CPtr.GetEmpty() instead.
            NativeMethods.delete_WebURL(isDisposing ? CPtr : CPtr.GetEmpty());
        }

        public bool IsValid { get { return isValid; } }

        public bool IsEmpty { get { return isEmpty; } }

        /// <summary>
        /// A cached empty string is non-null, so it also stops repeat fetches.
        /// </summary>
        public string Spec { get { return spec ?? (spec = NativeMethods.WebURL_spec(CPtr) ?? string.Empty); } }

        public string Scheme { get { return scheme ?? (scheme = NativeMethods.WebURL_scheme(CPtr) ?? string.Empty); } }

        public string Username { get { return username ?? (username = NativeMethods.WebURL_username(CPtr) ?? string.Empty); } }

        public string Password { get { return password ?? (password = NativeMethods.WebURL_password(CPtr) ?? string.Empty); } }

        public string Host { get { return host ?? (host = NativeMethods.WebURL_host(CPtr) ?? string.Empty); } }

        public string Port { get { return port ?? (port = NativeMethods.WebURL_port(CPtr) ?? string.Empty); } }

        public string Path { get { return path ?? (path = NativeMethods.WebURL_path(CPtr) ?? string.Empty); } }

        public string Query { get { return query ?? (query = NativeMethods.WebURL_query(CPtr) ?? string.Empty); } }

        public string Anchor { get { return anchor ?? (anchor = NativeMethods.WebURL_anchor(CPtr) ?? string.Empty); } }

        public string Filename { get { return filename ?? (filename = NativeMethods.WebURL_filename(CPtr) ?? string.Empty); } }

        private readonly bool isValid;
        private readonly bool isEmpty;
        /// <summary>
        /// Each part stays null until its property is first read.
        /// </summary>
        private string spec;
        private string scheme;
        private string username;
        private string password;
        private string host;
        private string port;
        private string path;
        private string query;
        private string anchor;
        private string filename;
    }
}
