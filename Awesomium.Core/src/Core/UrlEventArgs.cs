namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Base for events that concern one URL, such as document readiness, page messages and the
    /// download about to start from a navigation.
    /// </summary>
    public class UrlEventArgs : EventArgs
    {
        private Uri url;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal UrlEventArgs(Uri url)
        {
            this.url = url;
        }

        /// <summary>
        /// Gets the URL the event concerns. May be null when the engine reported none.
        /// </summary>
        public Uri Url
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.url;
            }
        }
    }
}
