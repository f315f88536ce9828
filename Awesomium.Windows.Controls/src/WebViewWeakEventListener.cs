using System;
using System.Windows;
using Awesomium.Core;
namespace Awesomium.Windows {
    internal class WebViewWeakEventListener : IWeakEventListener {

        private readonly WebViewEventType eventType;
        
        private readonly int sourceId;

        private readonly IWebViewEventHandler handler;

        /// <summary>
        /// The source is kept only by its process id, the value WebViewEventManager matches
        /// listeners by, so the listener holds no reference to the view.
        /// </summary>
        public WebViewWeakEventListener(IWebView source, WebViewEventType eventType, IWebViewEventHandler handler) {
            this.sourceId = source.ProcessId;
            this.eventType = eventType;
            this.handler = handler;
        }

        public override int GetHashCode() {
            // Built from the same values that == compares, so equal listeners hash alike.
            return sourceId ^ (int)eventType ^ handler.GetHashCode();
        }

        public override bool Equals(object obj) {
            // The type test comes before the cast, so a non-listener argument returns false
            // instead of throwing.
            return obj is WebViewWeakEventListener &&
                   this == (WebViewWeakEventListener) obj;
        }

        public int SourceId { get { return this.sourceId; } }

        public WebViewEventType EventType { get { return this.eventType; } }

        public IWebViewEventHandler Handler { get { return this.handler; } }

        /// <summary>
        /// Equality is by value: two separate listener instances with the same source id, event
        /// type and handler compare equal. Two nulls are equal, while one null and one non-null are
        /// not.
        /// </summary>
        public static bool operator==(WebViewWeakEventListener wel1, WebViewWeakEventListener wel2) {
            if (ReferenceEquals(wel1, null))
                return ReferenceEquals(wel2, null);
            if (ReferenceEquals(wel2, null))
                return false;

            return wel1.SourceId == wel2.SourceId &&
                   wel1.EventType == wel2.EventType &&
                   wel1.Handler == wel2.Handler;
        }
        
        public static bool operator !=(WebViewWeakEventListener wel1, WebViewWeakEventListener wel2) {
            return !(wel1 == wel2);
        }
        
        
        // Why a WEAK EVENT
        // We simply don't want to create strong references that might prevent the CLR's GC from actually working as intended
        // the GC must have the possibility to clean the WebView from the memory when it is logically disposed (not referenced ...)
        // since the GC looks for root delegates .... when there are the strong references embedded into the native part
        // the GC is going to be stuck, thinking the object is actually in use. We definitely don't want that.
        // We also cannot manually dispose the WebView since the view can be in the CLR memory while there could still be a reference
        // stack in the native part, even though the object might seem to be logically unreferenced - something that hardly could ever happen
        // in the .net space.
            
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
            // The casts assume the manager sends IWebViewEventArgs from an IWebView sender. Any
            // other type throws InvalidCastException.
            var eventParam = (IWebViewEventArgs) e;
            this.Handler((IWebView) sender, eventParam);
            
            // Returning true tells WeakEventManager the event was handled. False would be treated
            // as an error for a registered listener.
            return true;
        }
    }
}
