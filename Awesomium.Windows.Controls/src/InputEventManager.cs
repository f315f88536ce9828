/*
 * Routes selected UIElement routed input events to listeners held only weakly, built on the WPF
 * WeakEventManager. Public AddListener and RemoveListener go through one lazily created manager,
 * which keeps, for each source element, a HybridDictionary that maps each InputEventType to a
 * ListenerList. A handler is attached to the element the first time an event type gains a
 * listener, and detached when that type's list empties. OnInputEvent looks the list up under the
 * read lock and delivers the event outside it. Purge and the StopListening override drop empty or
 * dead entries and remove the handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.Specialized;

namespace Awesomium.Windows
{
    #region Documentation
    /// <summary>
    /// Holds static members that let us listen for certain input events.
    /// </summary>
    /// <remarks>
    /// This is only used internally.
    /// </remarks>
    #endregion
    public sealed class InputEventManager : WeakEventManager
    {
        #region Private Fields
        /// <summary>
        /// Every routed event registered with UIElement as owner, fetched once; InputEventType
        /// values are matched to these by name.
        /// </summary>
        private static readonly RoutedEvent[] UIElementEvents = EventManager.GetRoutedEventsForOwner(typeof(UIElement));
        #endregion

        #region Ctors
        /// <summary>
        /// Private so that callers reach the only instance through CurrentManager.
        /// </summary>
        private InputEventManager()
        {
        }
        #endregion

        #region Public Static
        #region Documentation
        /// <summary>
        /// Add a weak listener for the specified UIElement and InputEvent.
        /// </summary>
        /// <param name="source">
        /// The UIElement which this event originates from.
        /// </param>
        /// <param name="inputEvent">
        /// The Input Event to listen to.
        /// </param>
        /// <param name="listener">
        /// The target which will receive this event.
        /// </param>
        #endregion
        public static void AddListener(UIElement source, InputEventType inputEvent, IWeakEventListener listener)
        {
            // Both checks come before CurrentManager is touched, so bad input never creates the
            // manager.
            if (source == null)
                throw new ArgumentNullException("source");
            if (listener == null)
                throw new ArgumentNullException("listener");
            
            // The manager's own locking and bookkeeping are done in the instance method.
            CurrentManager.PrivateAddListener(source, inputEvent, listener);
        }

        #region Documentation
        /// <summary>
        /// Remove a weak listener for the specified UIElement and InputEvent.
        /// </summary>
        /// <param name="source">
        /// The UIElement which this event originates from.
        /// </param>
        /// <param name="inputEvent">
        /// The Input Event to listen to.
        /// </param>
        /// <param name="listener">
        /// The target which will receive this event.
        /// </param>
        #endregion
        public static void RemoveListener(UIElement source, InputEventType inputEvent, System.Windows.IWeakEventListener listener)
        {
            if (listener == null)
                throw new ArgumentNullException("listener");
           
            // With the listener removed, the source's table can shrink and its handlers can be
            // dropped.
            CurrentManager.PrivateRemoveListener(source, inputEvent, listener);
        }
        #endregion

        #region Public Instance
        #region Documentation
        /// <summary>
        /// Purges dead listeners from this EventManager.
        /// </summary>
        #endregion
        protected override bool Purge(object source, object data, bool purgeAll)
        {
            bool foundDirt;
            HybridDictionary dictionary;

            foundDirt = false;

            // When purgeAll is true, data is not read as a table and the source is simply unhooked
            // below.
            if (!purgeAll)
            {
                dictionary = (HybridDictionary) data;
                ICollection keyCollection = dictionary.Keys;
                // The keys are copied into an array so entries can be removed while the loop walks
                // backwards over them.
                var keys = new InputEventType[keyCollection.Count];
                keyCollection.CopyTo(keys, 0);
                int i = keys.Length-1;

                while (i >= 0)
                {
                    bool removeList = purgeAll || source == null;

                    if (!removeList)
                    {
                        ListenerList list = (ListenerList)dictionary[keys[i]];

                        // PrepareForWriting returns true when it replaced the list with a copy
                        // because the list is being delivered to. The copy has to go back into the
                        // table, or the purge would be lost.
                        if (ListenerList.PrepareForWriting(ref list))
                            dictionary[keys[i]] = list;
                        // Any list that had dead entries counts, not only the last key examined.
                        foundDirt |= list.Purge();
                        // An event type whose listeners have all been collected is dropped from
                        // the table.
                        removeList = list.IsEmpty;
                    }

                    if (removeList)
                        dictionary.Remove(keys[i]);
                    i--;
                }

                // Once no event types remain, the source is treated as fully purged and removed
                // from the manager's table.
                if (dictionary.Count == 0)
                {
                    purgeAll = true;
                    if (source != null)
                        Remove(source);
                }
            }

            if (purgeAll)
            {
                if (source != null)
                    StopListening(source);
                // A full purge always reports that something was removed.
                foundDirt = true;
            }

            return foundDirt;
        }
        #endregion

        #region Private Instance
        private void PrivateAddListener(UIElement source, InputEventType inputEvent, System.Windows.IWeakEventListener listener)
        {
            ListenerList list;

            using (WriteLock)
            {
                // The manager's indexer gives the per-source table, or null the first time this
                // element is seen.
                HybridDictionary dictionary = (HybridDictionary)this[source];

                if (dictionary == null)
                {
                    // The argument true makes the table compare keys case-insensitively.
                    dictionary = new HybridDictionary(true);
                    this[source] = dictionary;
                }

                list = (ListenerList)dictionary[inputEvent];

                if (list == null)
                {
                    list = new ListenerList();
                    dictionary[inputEvent] = list;

                    // The element's handler is attached only when an event type gets its first
                    // list, so repeated adds never attach it twice.
                    StartListening(source, inputEvent);
                }

                if (ListenerList.PrepareForWriting(ref list))
                    dictionary[inputEvent] = list;

                list.Add(listener);
                // Asks the base class to run Purge later, which clears listeners that have since
                // been collected.
                ScheduleCleanup();
            }
        }

        private void PrivateRemoveListener(UIElement source, InputEventType inputEvent, System.Windows.IWeakEventListener listener)
        {
            ListenerList list;

            using (WriteLock)
            {
                HybridDictionary dictionary = (HybridDictionary)this[source];

                if (dictionary != null)
                {
                    list = (ListenerList)dictionary[inputEvent];

                    if (list != null)
                    {
                        if (ListenerList.PrepareForWriting(ref list))
                            dictionary[inputEvent] = list;

                        list.Remove(listener);

                        // When the last listener for this event type is gone, its handler is
                        // detached and its key removed.
                        if (list.IsEmpty)
                        {
                            StopListening(source, inputEvent);
                            dictionary.Remove(inputEvent);
                        }
                    }

                    // With an empty table, every handler is detached and the source entry is
                    // dropped.
                    if (dictionary.Count == 0)
                    {
                        StopListening(source);
                        Remove(source);
                    }
                }
            }
        }

        private void StartListening(object source, InputEventType inputEvent)
        {
            UIElement ui;

            ui = (UIElement)source;

            RoutedEvent r;
            // The enum member's name must match the UIElement routed event's Name exactly. Names
            // that do not match give null below, and then no handler is attached.
            string name = Enum.GetName(typeof(InputEventType), inputEvent);

            r = UIElementEvents.SingleOrDefault(x => x.Name == name);

            if (r != null)
                ui.AddHandler(r, new RoutedEventHandler(OnInputEvent));
        }

        private void StopListening(object source, InputEventType inputEvent)
        {
            UIElement ui;
            ui = (UIElement)source;

            RoutedEvent r;
            string name = Enum.GetName(typeof(InputEventType), inputEvent);

            r = UIElementEvents.SingleOrDefault(x => x.Name == name);

            // A new delegate with the same target and method equals the one that was added, so
            // RemoveHandler finds it.
            if (r != null)
                ui.RemoveHandler(r, new RoutedEventHandler(OnInputEvent));
        }
        #endregion


        #region Documentation
        /// <summary>
        /// WeakEventManager implementation. 
        /// </summary>
        #endregion
        protected override void StartListening(object source)
        {
        }

        #region Documentation
        /// <summary>
        /// WeakEventManager implementation.
        /// </summary>
        #endregion
        protected override void StopListening(object source)
        {
            UIElement el;

            el = (UIElement)source;

            // Detaches the handler for every routed event that matches an InputEventType name,
            // whichever types were attached.
            foreach (string name in Enum.GetNames(typeof(InputEventType)))
            {
                RoutedEvent routedEvent = UIElementEvents.SingleOrDefault(x => x.Name == name);

                if (routedEvent != null)
                    el.RemoveHandler(routedEvent, new RoutedEventHandler(OnInputEvent));
            }
        }
        #region Documentation
        /// <summary>
        /// Gets the current input event manager.
        /// </summary>
        #endregion
        private static InputEventManager CurrentManager
        {
            get
            {
                Type type;
                InputEventManager manager;

                type = typeof(InputEventManager);
                // The base class keeps the registered manager. The first call creates one and
                // registers it with SetCurrentManager.
                manager = (InputEventManager)GetCurrentManager(type);

                if (manager == null)
                {
                    manager = new InputEventManager();
                    SetCurrentManager(type, manager);
                }

                return manager;
            }
        }

        private void OnInputEvent(object sender, RoutedEventArgs e)
        {
            ListenerList l;

            // Turns the routed event's name back into its InputEventType, ignoring case. This is
            // the reverse of the name lookup in StartListening.
            var inputEvent = (InputEventType) Enum.Parse(typeof(InputEventType), e.RoutedEvent.Name, true);

            using (ReadLock)
            {
                ListenerList n;
                HybridDictionary d;

                // The sender is the element the handler was attached to, and it is used as the key
                // into the manager's table.
                d = (HybridDictionary)this[sender];

                if (d != null)
                    n = (ListenerList)d[inputEvent];
                else
                    n = null;

                // When nothing is registered, the shared empty list is used, so the delivery path
                // below stays the same.
                l = n ?? ListenerList.Empty;
                // BeginUse is called under the read lock. A writer that runs during delivery then
                // copies the list through PrepareForWriting and leaves this one unchanged.
                l.BeginUse();
            }

            try
            {
                // Listeners are called outside the lock, so a listener that adds or removes
                // listeners cannot deadlock.
                DeliverEventToList(sender, e, l);
            }
            finally
            {
                // Paired with BeginUse in finally, so the list is released for writing even if a
                // listener throws.
                l.EndUse();
            }
        }
    }
}
