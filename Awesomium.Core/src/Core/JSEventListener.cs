using System;
using System.Collections.Generic;

namespace Awesomium.Core
{
    /// <summary>
    /// A strongly-typed event listener, pairing an event type with its
    /// source view, target view and callback.
    /// </summary>
    internal struct JSEventListener: IWebViewEventArgs, IDisposable
    {
        private IntPtr m_sourceView, m_targetView;
        private WebViewEventType m_eventType;
        private JSObject m_callback;
        private JSEventListenerComparison comparisonSet;

        /// <summary>
        /// Creates a JSEventListener.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="sourceView"></param>
        /// <param name="targetView"></param>
        /// <param name="callback"></param>
        public JSEventListener(WebViewEventType? eventType = null, 
            IntPtr? sourceView = null, IntPtr? targetView = null, JSObject callback = null)
        {
            // A struct constructor must assign every field before it returns, so all four fields
            // and the match mask start cleared and are then filled only from the arguments that
            // were supplied.
            comparisonSet = JSEventListenerComparison.None;
            m_eventType = WebViewEventType.None;
            m_sourceView = m_targetView = IntPtr.Zero;
            m_callback = null;
            // Each supplied argument sets its bit in comparisonSet. When this instance is the
            // right-hand operand of ==, only the flagged fields are compared. An omitted argument
            // therefore acts as a wildcard, not as a match on None or IntPtr.Zero.
            if (eventType.HasValue)
            {
                m_eventType = eventType.Value;
                comparisonSet |= JSEventListenerComparison.EventType;
            }
            if (sourceView.HasValue)
            {
                m_sourceView = sourceView.Value;
                comparisonSet |= JSEventListenerComparison.SourceView;
            }
            if (targetView.HasValue)
            {
                m_targetView = targetView.Value;
                comparisonSet |= JSEventListenerComparison.TargetView;
            }
            if (callback != null)
            {
                m_callback = callback;
                comparisonSet |= JSEventListenerComparison.Callback;
            }
        }

        #region Dispose

        /// <summary>
        /// Implements IDisposable, releasing the callback.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Does all of the dirty work.
        /// </summary>
        /// <param name="disposing"></param>
        void Dispose(bool disposing)
        {
            m_eventType = WebViewEventType.None;

            m_sourceView = IntPtr.Zero;

            m_targetView = IntPtr.Zero;

            // Only the callback holds a resource. Dispose() always passes true, so the callback is
            // disposed on that path. Clearing the fields affects only this copy of the struct;
            // other copies in the list keep their values.
            if (disposing && m_callback != null)
                m_callback.Dispose();
            m_callback = null;
            // With an empty mask, a disposed instance used as v2 compares equal to any listener.
            comparisonSet = JSEventListenerComparison.None;
        }

        #endregion

        /////////
        #region Equality

        // Various definitions for equality below.
        /////////

        /// <summary>
        /// Returns a hashcode.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // This hash comes from the base struct implementation and ignores comparisonSet.
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines if two instances are equal.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality defers to ==, so this instance is v1 and obj supplies the mask of fields to
            // compare.
            return obj is JSEventListener && this == (JSEventListener)obj;
        }

        #endregion

        /////////
        #region Implicit Stuffs

        /////////

        #region Properties

        /// <summary>
        /// The source for the event listener.
        /// </summary>
        public IntPtr SourceView
        {
            get { return m_sourceView; }
        }

        /// <summary>
        /// The target for the event listener.
        /// </summary>
        public IntPtr TargetView
        {
            get { return m_targetView; }
        }

        /// <summary>
        /// The callback associated with this event listener.
        /// </summary>
        public JSObject Callback
        {
            get { return m_callback; }
        }

        /// <summary>
        /// The type of event.
        /// </summary>
        public WebViewEventType EventType
        {
            get { return m_eventType; }
        }

        /// <summary>
        /// The name of the javascript event that this event listener acts upon.
        /// </summary>
        public string EventName
        {
            get { return Utilities.GetEventName(m_eventType); }
        }

        #endregion

        #region Implicit

        /// <summary>
        /// Creates a JSEventListener given a WebViewEventType.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator JSEventListener(WebViewEventType value)
        {
            // Each implicit conversion yields a probe with a single flagged field. An IntPtr
            // becomes a source view and a NativeHandle becomes a target view, so the operand type
            // chooses which side is matched.
            return new JSEventListener(eventType: value);
        }

        /// <summary>
        /// Creates a JSEventListener given a source view handle.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator JSEventListener(IntPtr value)
        {
            return new JSEventListener(sourceView: value);
        }

        /// <summary>
        /// Creates a JSEventListener given a target view NativeHandle.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator JSEventListener(NativeHandle value)
        {
            return new JSEventListener(targetView: value.Handle);
        }

        /// <summary>
        /// Creates a JSEventListener given a callback JSObject.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator JSEventListener(JSObject value)
        {
            return new JSEventListener(callback: value);
        }

        #endregion

        #region Operators

        // These all basically just use the overloaded ==, no need to document.

        /// <summary>
        /// Returns whether or not an object is equivalent to this instance.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool operator ==(JSEventListener v1, JSEventListener v2)
        {
            /////////
            // Check for null first.

            if (object.ReferenceEquals(v1, null))
            {
                if (object.ReferenceEquals(v2, null))
                    return true;
                return false;
            }

            if (object.ReferenceEquals(v2, null))
                return false;

            /////////
            // Might as well check this first too

            if ((v2.comparisonSet & JSEventListenerComparison.EventType) == JSEventListenerComparison.EventType)
            {
                // The right operand's mask alone decides which fields count. If v2 has an empty
                // mask, any v1 is equal to it.
                if (v1.EventType != v2.EventType)
                    return false;
            }

            /////////
            if ((v2.comparisonSet & JSEventListenerComparison.SourceView) == JSEventListenerComparison.SourceView)
            {
                if (v1.SourceView != v2.SourceView)
                    return false;
            }

            /////////
            if ((v2.comparisonSet & JSEventListenerComparison.TargetView) == JSEventListenerComparison.TargetView)
            {
                if (v1.TargetView != v2.TargetView)
                    return false;
            }

            /////////
            if ((v2.comparisonSet & JSEventListenerComparison.Callback) == JSEventListenerComparison.Callback)
            {
                // JSObject is compared with the != operator, whatever equality that type defines,
                // not by what the callbacks do.
                if (v1.Callback != v2.Callback)
                    return false;
            }
            // Every field flagged in v2 matched, or nothing was flagged.
            return true;
        }

        /// <summary>
        /// Returns whether or not an object is different to this instance.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool operator !=(JSEventListener v1, JSEventListener v2)
        {
            return !(v1 == v2);
        }

        #endregion
        #endregion
    }

	/// <summary>
	/// A collection of event listeners.
	/// </summary>
	internal class JSEventListenerCollection : List<JSEventListener>
    {
        private List<JSEventListener> tempListeners;
        /// <summary>
        /// Adds a listener unless an equal one is already present.
        /// </summary>
        /// <param name="listener"></param>
        public void Add(WebViewEventType eventType, IntPtr sourceView, NativeHandle targetView, JSObject callback)
        {
            // The collection takes ownership of the callback. It is kept when the listener is new,
            // and disposed right away when an equal listener already exists.
            JSEventListener listener = 
                new JSEventListener(eventType, sourceView, (IntPtr)targetView, callback);
            if (!Contains(listener))
                base.Add(listener);
            else
                listener.Dispose();
        }

        /// <summary>
        /// Attempts to remove a single JSEventListener from the collection and dispose of it.
        /// </summary>
        /// <param name="listener"></param>
        /// <returns></returns>
        public void Remove(WebViewEventType eventType, IntPtr sourceView, NativeHandle targetView, JSObject callback)
        {
            // Even when there is nothing to remove, the caller's callback is disposed. Every path
            // through this method consumes the callback it was given.
            if (Count == 0)
            {
                callback.Dispose();
                return;
            }
            JSEventListener listener = new JSEventListener(eventType, sourceView, (IntPtr)targetView, callback);

            // The probe sets all four fields, so only a listener matching on event type, both
            // views and callback is removed.
            if (!Contains(listener)) {
                listener.Dispose();
                return;
            }

            int index = IndexOf(listener);

            // The stored entry is copied out before RemoveAt so that its own callback can still be
            // disposed afterwards.
            JSEventListener found = this[index];

            RemoveAt(index);

            // The probe is disposed first, which releases the callback passed in. Then the stored
            // entry's callback is released.
            listener.Dispose();

            found.Dispose();
        }

        /// <summary>
        /// Removes all handlers from the collection pertaining to a particular sourceView.
        /// </summary>
        /// <param name="sourceView"></param>
        /// <returns></returns>
        public void Remove(IntPtr sourceView)
        {
            if (Count == 0)
                return;

            // This lookup relies on a probe whose only flagged field is the source view.
            if (Contains(sourceView))
            {
                // The matches are copied into an array first, so removing from this list inside
                // the loop does not disturb the enumeration.
                JSEventListener[] listeners = this[sourceView];

                foreach (JSEventListener listener in listeners)
                {
                    // base.Remove compares using the stored listener's full mask, so it removes
                    // the first entry equal in all four fields.
                    base.Remove(listener);
                    listener.Dispose();
                }
            }
        }

        /// <summary>
        /// Remove EventListeners based off their targetView.
        /// </summary>
        /// <param name="targetView"></param>
        /// <returns></returns>
        public void Remove(NativeHandle targetView)
        {
            if (Count == 0)
                return;

            // This lookup relies on a probe whose only flagged field is the target view, built
            // from the handle's IntPtr value.
            if (Contains(targetView))
            {
                JSEventListener[] listeners = this[targetView];

                foreach (JSEventListener listener in listeners)
                {
                    base.Remove(listener);
                    listener.Dispose();
                }
            }
        }

        /// <summary>
        /// Figures out if this collection contains a listener with a certain EventType and sourceView.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="sourceView"></param>
        /// <returns></returns>
        public bool Contains(WebViewEventType eventType, IntPtr sourceView)
        {
            if (Count == 0)
                return false;
            // The probe leaves the target view and callback out of its mask, so any listener with
            // this event type and source view counts.
            JSEventListener listener = new JSEventListener(eventType: eventType, sourceView: sourceView);
            if (Contains(listener))
                return true;
            return false;
        }

        /// <summary>
        /// Returns whether or not this collection contains any JSEventListeners associated 
        /// with a particular sourceView.
        /// </summary>
        /// <param name="sourceView"></param>
        /// <returns></returns>
        public bool Contains(IntPtr sourceView)
        {
            if (Count == 0)
                return false;
            JSEventListener listener = new JSEventListener(sourceView: sourceView);
            return Contains(listener);
        }

        /// <summary>
        /// Returns whether or not this collection contains any event-handlers associated with
        /// a particular targetView.
        /// </summary>
        /// <param name="targetView"></param>
        /// <returns></returns>
        public bool Contains(NativeHandle targetView)
        {
            if (Count == 0)
                return false;
            JSEventListener listener = new JSEventListener(targetView: (IntPtr)targetView);
            return Contains(listener);
        }

        /// <summary>
        /// Processes a list of event-handlers associated with a particular eventType and sourceview.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="sourceView"></param>
        /// <returns></returns>
        public JSEventListener[] this[WebViewEventType eventType, IntPtr sourceView]
        {
            get
            {
                // The scratch list is taken from and returned to the tempListeners field through
                // Utilities, so each indexer call reuses it. Callers receive an array rather than
                // that list.
                List<JSEventListener> listeners = Utilities.GetList<JSEventListener>(ref tempListeners);

                foreach (JSEventListener listener in this)
                {
                    // Both conditions must hold. Listeners for other events from the same source
                    // view are skipped.
                    if (listener.EventType != eventType)
                        continue;
                    if (listener.SourceView != sourceView)
                        continue;
                    listeners.Add(listener);
                }

                return Utilities.ReleaseListAndReturnArray<JSEventListener>(listeners, ref tempListeners);
            }
        }

        /// <summary>
        /// Processes a list of event-handlers from a certain sourceview.
        /// </summary>
        /// <param name="sourceView"></param>
        /// <returns></returns>
        public JSEventListener[] this[IntPtr sourceView]
        {
            get
            {
                List<JSEventListener> listeners = Utilities.GetList<JSEventListener>(ref tempListeners);

                foreach (JSEventListener listener in this)
                {
                    // This compares the raw handle value directly and does not go through the ==
                    // operator or comparisonSet.
                    if (listener.SourceView == sourceView)
                        listeners.Add(listener);
                }

                return Utilities.ReleaseListAndReturnArray<JSEventListener>(listeners, ref tempListeners);
            }
        }

        /// <summary>
        /// Processes a list of event-handlers that are attached to a specific targetView.
        /// </summary>
        /// <param name="targetView"></param>
        /// <returns></returns>
        public JSEventListener[] this[NativeHandle targetView]
        {
            get
            {
                List<JSEventListener> listeners = Utilities.GetList<JSEventListener>(ref tempListeners);

                foreach (JSEventListener listener in this)
                {
					// The target view is stored as an IntPtr, so the handle is compared by its
					// IntPtr value.
					if (listener.TargetView == (IntPtr)targetView)
                        listeners.Add(listener);
                }

                return Utilities.ReleaseListAndReturnArray<JSEventListener>(listeners, ref tempListeners);
            }
        }
    }
}
