using System;
using System.ComponentModel;

namespace Awesomium.Core {
    /// <summary>
    /// EventArgs passed to navigation events, such as BeginNavigation, BeginLoading.
    /// </summary>
    public class NavigationEventArgs : CancelEventArgs {
        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="url"></param>
        internal NavigationEventArgs(Uri url) {
            // The URL is stored as given, with no null check. Handlers reply through the inherited
            // Cancel flag.
            this._url = url;
        }

        /// <summary>
        /// Holds the navigation url.
        /// </summary>
        private Uri _url;

        /// <summary>
        /// Holds the navigation url.
        /// </summary>
        public Uri Url {
            get { return _url; }
        }
    }

    /// <summary>
    /// Represents the method that handles the BeginNavigation event of a navigation interceptor.
    /// </summary>
    public delegate void BeginNavigationEventHandler(object sender, NavigationEventArgs e);
}
