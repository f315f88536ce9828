using System;
using System.Collections.Specialized;
using System.Windows;

namespace Awesomium.Windows.Controls {
    /// <summary>
    /// Provides a weak reference version of the CollectionChanged event listener.
    /// </summary>
    internal class CollectionChangedEventListener : IWeakEventListener {
        private readonly INotifyCollectionChanged source;
        private readonly NotifyCollectionChangedEventHandler handler;

        /// <summary>
        /// Constructor.
        /// </summary>
        public CollectionChangedEventListener(INotifyCollectionChanged source, NotifyCollectionChangedEventHandler handler) {
            // Both arguments are checked here so that ReceiveWeakEvent can later invoke the
            // handler without its own null checks.
            if (source == null)
                throw new ArgumentNullException("source");
            if (handler == null)
                throw new ArgumentNullException("handler");

            this.source = source;
            this.handler = handler;
        }

        /// <summary>
        /// Source on which we are listening.
        /// </summary>
        public INotifyCollectionChanged Source {
            get {
                return this.source;
            }
        }

        /// <summary>
        /// Event handler.
        /// </summary>
        public NotifyCollectionChangedEventHandler Handler {
            get {
                return this.handler;
            }
        }

        /// <summary>
        /// Receives events from the centralized event manager.
        /// </summary>
        /// <returns>
        /// true if the listener handled the event. It is considered an error by the <see cref="T:System.Windows.WeakEventManager"/> handling in WPF to register a listener for an event that the listener does not handle.
        /// </returns>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
            // This cast throws InvalidCastException if a manager delivers other event args, so
            // this listener must only be registered for CollectionChanged.
            var args = (NotifyCollectionChangedEventArgs)e;

            this.handler(sender, args);

            // Returning true reports the event as handled. WeakEventManager treats a registered
            // listener that returns false as an error.
            return true;
        }
    }
}
