namespace Awesomium.Core
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Base for cancelable page events that carry their kind, so they can be routed like
    /// <see cref="WebViewEventArgs"/>.
    /// </summary>
    public class WebViewCancelEventArgs : CancelEventArgs, IWebViewEventArgs
    {
        private WebViewEventType eventType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebViewCancelEventArgs(WebViewEventType eventType)
        {
            this.eventType = eventType;
        }

        public WebViewEventType EventType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.eventType;
            }
        }

        public string EventName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Derived from the event type on every read, as in WebViewEventArgs.
                return Utilities.GetEventName(this.eventType);
            }
        }
    }
}
