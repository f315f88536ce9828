namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Base for page events that carry only their kind; subclasses add payload.
    /// </summary>
    public class WebViewEventArgs : EventArgs, IWebViewEventArgs
    {
        /// <summary>
        /// Shared instance with type None for events that carry no data. The field is public and
        /// not readonly, so any code can replace it.
        /// </summary>
        public static WebViewEventArgs Empty;
        private WebViewEventType eventType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static WebViewEventArgs()
        {
            Empty = new WebViewEventArgs(WebViewEventType.None);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebViewEventArgs(WebViewEventType eventType)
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
                // Derived on every read from the event type rather than stored, so it always
                // matches EventType.
                return Utilities.GetEventName(this.eventType);
            }
        }
    }

    /// <summary>
    /// Represents the method that handles view events that carry a <see cref="WebViewEventArgs"/>.
    /// </summary>
    public delegate void WebViewEventHandler(object sender, WebViewEventArgs e);

    /// <summary>
    /// Represents the method that receives any view event, with the view that raised it.
    /// </summary>
    public delegate void IWebViewEventHandler(IWebView sender, IWebViewEventArgs e);
}
