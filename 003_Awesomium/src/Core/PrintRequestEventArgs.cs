namespace Awesomium.Core {
    public class PrintRequestEventArgs : WebViewCancelEventArgs {
        private bool handled;
        /// <summary>
        /// Construction is internal, so only this assembly raises print requests.
        /// </summary>
        internal PrintRequestEventArgs() : base(WebViewEventType.PrintRequest) {
        }
        /// <summary>
        /// Starts false; a handler sets it to report the print request as handled.
        /// </summary>
        public bool Handled {
            get {
                return handled;
            }
            set {
                handled = value;
            }
        }
    }
}
