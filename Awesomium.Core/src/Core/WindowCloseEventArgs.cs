using System;

namespace Awesomium.Core {
    /// <summary>
    /// EventArgs passed to the WindowClose event of a WebView.
    /// </summary>
    public class WindowCloseEventArgs : WebViewEventArgs {
        /// <summary>
        /// Determines whether the window to be closed is called by frame.
        /// </summary>
        private bool _isCalledFromFrame;

        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="isCalledFromFrame">Whether a child frame asked to close the window.</param>
        internal WindowCloseEventArgs(bool isCalledFromFrame) : base(WebViewEventType.WindowClose) {
            this._isCalledFromFrame = isCalledFromFrame;
        }
        /// <summary>
        /// Determines whether the window to be closed is called by frame.
        /// </summary>
        public bool IsCalledFromFrame {
            // Handlers can only read this flag. Its field stays false unless something assigns it.
            get { return _isCalledFromFrame; }
        }
    }

    /// <summary>
    /// Represents the method that handles the WindowClose event of a view.
    /// </summary>
    public delegate void WindowCloseEventHandler(object sender, WindowCloseEventArgs e);
}
