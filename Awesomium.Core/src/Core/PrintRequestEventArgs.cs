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

    /// <summary>
    /// Represents the method that handles the PrintRequest event of a view.
    /// </summary>
    public delegate void PrintRequestEventHandler(object sender, PrintRequestEventArgs e);
}
