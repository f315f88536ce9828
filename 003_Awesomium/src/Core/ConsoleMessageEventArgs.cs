namespace Awesomium.Core {
    /// <summary>
    /// Carries one script console message; the fields have no setters here and no constructor is
    /// shown, so they stay at default values unless set elsewhere.
    /// </summary>
    public class ConsoleMessageEventArgs : WebViewEventArgs {
        private string message;
        private int lineNumber;
        private string source;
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
}
