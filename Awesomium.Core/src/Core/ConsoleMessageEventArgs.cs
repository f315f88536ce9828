namespace Awesomium.Core {
    /// <summary>
    /// Carries one script console message; the fields are set once by the constructor and have no
    /// setters.
    /// </summary>
    public class ConsoleMessageEventArgs : WebViewEventArgs {
        private string message;
        private int lineNumber;
        private string source;
        internal ConsoleMessageEventArgs(string message, int lineNumber, string source) : base(WebViewEventType.ConsoleMessage) {
            this.message = message;
            this.lineNumber = lineNumber;
            this.source = source;
        }
        public string Message {
            get {
                return message;
            }
        }
        public int LineNumber {
            get {
                return lineNumber;
            }
        }
        public string Source {
            get {
                return source;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the ConsoleMessage event of a view.
    /// </summary>
    public delegate void ConsoleMessageEventHandler(object sender, ConsoleMessageEventArgs e);
}
