/*
 * Routes events from IWebView instances to listeners through the WPF weak-event machinery, so a
 * view holds no strong reference to the objects that listen to it. Public static calls reach the
 * single per-dispatcher manager, which keeps, per source view, a dictionary from event type to a
 * ListenerList. When an event type gets its first listener on a view, a shared proxy delegate is
 * attached to that view's matching event by reflection. Each raised event then goes through
 * DeliverEventProxy to every listener in the list. Handlers passed as IWebViewEventHandler are
 * wrapped in WebViewWeakEventListener objects and kept in a cache so the same wrapper can be found
 * again on removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Awesomium.Core;
using Awesomium.Core.Dynamic;
using System.Collections.Specialized;

namespace Awesomium.Windows
{
    /// <summary>
    /// Sealed, with a private constructor, so CurrentManager is the only place an instance is made.
    /// </summary>
    public sealed class WebViewEventManager : WeakEventManager
    {
        /// <summary>
        /// Events declared on IWebView, matched to a WebViewEventType by comparing the event name
        /// with the enum member name.
        /// </summary>
        static EventInfo[] WebViewEvents =
            typeof(IWebView).GetEvents();

        /// <summary>
        /// One proxy delegate per event type, shared by every source view; the dictionary is keyed
        /// only by event type, not by view, and a proxy stays here when one view detaches it.
        /// </summary>
        Dictionary<WebViewEventType,
            Delegate> ProxyHandlers;

        /// <summary>
        /// Holds the wrappers made for IWebViewEventHandler instances, so a later add or remove
        /// with the same source, type and handler finds the same wrapper.
        /// </summary>
        List<WebViewWeakEventListener> ListenerCache;

        private WebViewEventManager()
        {
            ProxyHandlers = new Dictionary
                <WebViewEventType, Delegate>();
            ListenerCache = new List<WebViewWeakEventListener>();
        }

        /// <summary>
        /// Entry point for plain handlers: the handler is wrapped, and the wrapper is what gets
        /// registered as the weak listener.
        /// </summary>
        public static void AddWeakEventListener(IWebView source, 
            WebViewEventType eventType, IWebViewEventHandler handler)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (handler == null)
                throw new ArgumentNullException("handler");

            CurrentManager.AddListenerInternal(source, eventType, handler);
        }

        public static void RemoveWeakEventListener(IWebView source,
            WebViewEventType eventType, IWebViewEventHandler handler)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (handler == null)
                throw new ArgumentNullException("handler");

            CurrentManager.RemoveListenerInternal(source, eventType, handler);
        }

        /// <summary>
        /// Entry point for callers that already implement IWeakEventListener; no wrapper is made
        /// and the cache is not touched.
        /// </summary>
        public static void AddListener(IWebView source, 
            WebViewEventType webViewEvent, IWeakEventListener listener)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (listener == null)
                throw new ArgumentNullException("listener");

            CurrentManager.AddListenerCore(source, webViewEvent, listener);
        }

        /// <summary>
        /// Unlike the other entry points, source is not checked here.
        /// </summary>
        public static void RemoveListener(IWebView source, 
            WebViewEventType webViewEvent, IWeakEventListener listener)
        {
            if (listener == null)
                throw new ArgumentNullException("listener");

            CurrentManager.RemoveListenerCore(source, webViewEvent, listener);
        }

        /// <summary>
        /// Runs during the base class cleanup pass with data being the per-source dictionary;
        /// returns true when anything was removed, so the base class can keep cleaning.
        /// </summary>
        protected override bool Purge(object source, object data, bool purgeAll)
        {
            bool needsCleanup = false;

            // With purgeAll set, per-type lists are not walked; the source is just detached below.
            if (!purgeAll)
            {
                HybridDictionary dict = (HybridDictionary)data;
                var keys =
                    dict.Keys;
                WebViewEventType[] typedKeys =
                    new WebViewEventType[keys.Count];
                keys.CopyTo(typedKeys, 0);

                for (var i = typedKeys.Length - 1; i >= 0; --i)
                {
                    // A null source means the view has been collected, so every list for it is
                    // dropped without checking entries.
                    bool removeList = purgeAll || source == null;

                    if (!removeList)
                    {
                        ListenerList listeners =
                            (ListenerList)dict[typedKeys[i]];
                        // A list that is being delivered to at this moment is swapped for a copy
                        // before being changed, and the copy is stored back.
                        if (ListenerList.PrepareForWriting(ref listeners))
                        {
                            dict[typedKeys[i]] = listeners;
                        }
                        // Any list that had dead entries counts, not only the last one purged.
                        needsCleanup |= listeners.Purge();
                        removeList = listeners.IsEmpty;
                    }

                    if (removeList)
                    {
                        // The wrappers of a dropped list leave the cache with it.
                        ListenerList dropped = (ListenerList)dict[typedKeys[i]];
                        for (int j = 0; j < dropped.Count; ++j)
                            ListenerCache.Remove(dropped[j] as WebViewWeakEventListener);
                        dict.Remove(typedKeys[i]);
                    }
                }

                // Once no event types remain, the source entry itself is removed and its proxies
                // detached.
                if (dict.Count == 0)
                {
                    purgeAll = true;
                    if (source != null)
                    {
                        Remove(source);
                    }
                }
            }

            if (purgeAll)
            {
                if (source != null)
                {
                    StopListening(source);
                }
                needsCleanup = true;
            }

            return needsCleanup;
        }

        void AddListenerInternal(IWebView source,
            WebViewEventType eventType, IWebViewEventHandler handler)
        {
            WebViewWeakEventListener item;

            // Duplicates are found by the view's ProcessId, the event type and handler reference
            // equality; adding the same handler twice for one view and event finds the cached
            // wrapper and returns, so the handler is called once per event.
            item = ListenerCache.LastOrDefault(x => x.SourceId ==
                source.ProcessId && x.EventType == eventType &&
                x.Handler == handler);

            if (item != null)
                return;

            item = new WebViewWeakEventListener(source, eventType, handler);
            ListenerCache.Add(item);
            AddListenerCore(source, eventType, item);
        }

        void RemoveListenerInternal(IWebView source,
            WebViewEventType eventType, IWebViewEventHandler handler)
        {
            WebViewWeakEventListener l = null;

            // With no cached wrapper, nothing was registered through AddWeakEventListener, so
            // there is nothing to remove.
            l = ListenerCache.LastOrDefault(x => x.SourceId ==
                source.ProcessId && x.EventType == eventType && 
                x.Handler == handler);

            if (l == null)
                return;

            RemoveListenerCore(source, eventType, l);
        }

        void AddListenerCore(IWebView source, WebViewEventType webViewEvent,
            IWeakEventListener listener)
        {
            // All changes to the per-source tables happen under the base class write lock.
            using (WriteLock)
            {
                HybridDictionary dict =
                    (HybridDictionary)base[source];
                ListenerList listeners;

                if (dict == null)
                {
                    dict = new HybridDictionary(true);
                    base[source] = dict;
                }
                listeners = (ListenerList)dict[webViewEvent];
                if (listeners == null)
                {
                    listeners = new ListenerList();
                    dict[webViewEvent] = listeners;
                    // Only the first listener of a type on a view attaches the proxy; later
                    // listeners share it.
                    BeginUsingEvent(source, webViewEvent);
                }
                // Same copy-on-write step as in Purge, needed because delivery may be reading this
                // list.
                if (ListenerList.PrepareForWriting(ref listeners))
                {
                    dict[webViewEvent] = listeners;
                }
                listeners.Add(listener);

                ScheduleCleanup();
            }
        }

        void RemoveListenerCore(IWebView source,
            WebViewEventType webViewEvent, IWeakEventListener listener)
        {
            using (WriteLock)
            {
                HybridDictionary dict =
                    (HybridDictionary)base[source];

                if (dict == null)
                    return;

                ListenerList listeners;

                listeners = (ListenerList)dict[webViewEvent];
                if (listeners != null)
                {
                    if (ListenerList.PrepareForWriting(ref listeners))
                    {
                        dict[webViewEvent] = listeners;
                    }
                    listeners.Remove(listener);

                    // The proxy is detached only when the last listener of that type leaves,
                    // mirroring the attach in AddListenerCore.
                    if (listeners.IsEmpty)
                    {
                        EndUsingEvent(source, webViewEvent);
                        dict.Remove(webViewEvent);
                    }
                }

                // Any wrapper is dropped from the cache even when no list held it.
                if ((listener is WebViewWeakEventListener) &&
                    ListenerCache.Contains<IWeakEventListener>(listener))
                    ListenerCache.Remove((WebViewWeakEventListener)listener);

                // With no event types left, the view is fully detached and its entry removed from
                // the base table.
                if (dict.Count == 0)
                {
                    StopListening(source);
                    Remove(source);
                }
            }
        }

        /// <summary>
        /// Called by each proxy with the type it was made for; the sender is used as the key to
        /// find that view's listeners.
        /// </summary>
        private void DeliverEventProxy(WebViewEventType eventType, object sender, EventArgs args)
        {
            ListenerList listenerList;

            using (ReadLock)
            {
                HybridDictionary dict =
                    (HybridDictionary)base[sender];
                if (dict == null)
                {
                    listenerList = ListenerList.Empty;
                }
                else
                {
                    listenerList =
                        (ListenerList)dict[eventType] ??
                        ListenerList.Empty;
                }

                // BeginUse is taken inside the read lock, so a writer that runs during delivery
                // sees the list in use and works on a copy, leaving this snapshot unchanged.
                listenerList.BeginUse();
            }

            try
            {
                DeliverEventToList(sender, args, listenerList);
            }
            finally
            {
                listenerList.EndUse();
            }
        }

        private void BeginUsingEvent(object source, WebViewEventType eventType)
        {
            EventInfo ei;

            // If no IWebView event has the enum member's name, nothing is attached and that type
            // never delivers.
            ei = WebViewEvents.SingleOrDefault(
                x => x.Name == Enum.GetName(typeof(WebViewEventType), eventType));

            if (ei != null)
            {
                ei.AddEventHandler(source, CreateProxyForEvent(eventType, ei));
            }
        }

        private void EndUsingEvent(object source, WebViewEventType eventType)
        {
            EventInfo ei;

            ei = WebViewEvents.SingleOrDefault(
                x => x.Name == Enum.GetName(typeof(WebViewEventType), eventType));

            if (ei != null)
            {
                // Without a stored proxy for the type there is no delegate to remove.
                if (ProxyHandlers.ContainsKey(eventType))
                {
                    ei.RemoveEventHandler(source,
                        ProxyHandlers[eventType]);
                }
            }
        }

        /// <summary>
        /// Returns the cached proxy for the type if there is one; otherwise builds one from the
        /// event info and a handler that forwards to DeliverEventProxy with the captured event
        /// type, and caches it for all views.
        /// </summary>
        private Delegate CreateProxyForEvent(WebViewEventType eventType, EventInfo eventInfo)
        {
            Delegate r;

            EventHandler handler = null;

            if (ProxyHandlers.ContainsKey(eventType))
                return ProxyHandlers[eventType];

            if (handler == null)
            {
                handler = new EventHandler((s, a) =>
                {
                    this.DeliverEventProxy(eventType, s, a);
                });
            }

            r = EventProxy.Create(eventInfo, handler);

            ProxyHandlers.Add(eventType, r);

            return r;
        }

        /// <summary>
        /// Left empty because attaching happens per event type in BeginUsingEvent, not per source.
        /// </summary>
        protected override void StartListening(object source)
        {
        }

        protected override void StopListening(object source)
        {
            foreach (var ke in ProxyHandlers.Keys)
            {
                var ev = WebViewEvents.SingleOrDefault(
                    x => x.Name == Enum.GetName(typeof(WebViewEventType), ke));

                if (ev != null)
                {
                    // Every shared proxy is detached from this source only; other views keep
                    // theirs, so the cache stays.
                    ev.RemoveEventHandler(source, ProxyHandlers[ke]);
                }
            }
        }

        /// <summary>
        /// Looks up the manager registered for this type and, if none exists yet, registers a new
        /// one, so later calls reach the same instance and its tables.
        /// </summary>
        private static WebViewEventManager CurrentManager
        {
            get
            {
                var managerType = typeof(WebViewEventManager);
                WebViewEventManager manager = (WebViewEventManager)GetCurrentManager(managerType);
                // At first use, create and register a new manager.
                if (manager == null)
                {
                    manager = new WebViewEventManager();
                    SetCurrentManager(managerType, manager);
                }
                return manager;
            }
        }
    }
}
