/*
 * Carries a request raised by page script, the URL of its page, a JSValue token passed alongside
 * it, and a Handled flag that handlers set to mark it as dealt with.
 */
namespace Awesomium.Core
{
    using System.Runtime.CompilerServices;

    public class JavascriptRequestEventArgs : UrlEventArgs, IWebViewEventArgs
    {
        private JSValue requestToken;
        private JavascriptRequest request;
        /// <summary>
        /// False until a handler sets it. The setter writes only when the value differs, which
        /// leaves the stored flag the same either way.
        /// </summary>
        private bool handled;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal JavascriptRequestEventArgs(System.Uri url, JavascriptRequest request, JSValue requestToken)
            : base(url)
        {
            this.request = request;
            this.requestToken = requestToken;
        }

        public JSValue RequestToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestToken;
            }
        }

        public JavascriptRequest Request
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.request;
            }
        }

        public bool Handled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.handled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.handled != value)
                {
                    this.handled = value;
                }
            }
        }
    }
}
