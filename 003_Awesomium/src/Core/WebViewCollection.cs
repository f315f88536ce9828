using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Represents the collection of the live views created by the core.
    /// </summary>
    /// <remarks>
    /// Only the core adds and removes views. Readers on other threads lock <see cref="SyncRoot"/>
    /// around a lookup, as the core does around every change.
    /// </remarks>
    public sealed class WebViewCollection : IEnumerable<IWebView>, ICollection
    {
        #region Fields
        private readonly List<IWebView> views;
        private readonly object syncRoot;
        #endregion

        #region Ctor
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebViewCollection()
        {
            views = new List<IWebView>();
            syncRoot = new object();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the view with the specified identifier.
        /// </summary>
        /// <param name="id">The <see cref="IWebView.Identifier"/> of the view.</param>
        /// <returns>The view, or null when no live view has this identifier.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IWebView GetById(int id)
        {
            lock (syncRoot)
            {
                foreach (IWebView view in views)
                {
                    if (view.Identifier == id)
                        return view;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets if the specified view is in the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool Contains(IWebView view)
        {
            lock (syncRoot)
                return views.Contains(view);
        }

        /// <summary>
        /// Gets if the view of the specified native view is in the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool Contains(IntPtr handle)
        {
            lock (syncRoot)
            {
                foreach (IWebView view in views)
                {
                    if (view.Instance.Handle == handle)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds a view; a view already present is not added twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Add(IWebView view)
        {
            if (view == null)
                throw new ArgumentNullException("view");

            lock (syncRoot)
            {
                if (!views.Contains(view))
                    views.Add(view);
            }
        }

        /// <summary>
        /// Removes a view.
        /// </summary>
        /// <returns>True if the view was in the collection.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool Remove(IWebView view)
        {
            lock (syncRoot)
                return views.Remove(view);
        }

        /// <summary>
        /// Removes every view from the collection. The views themselves are not destroyed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Clear()
        {
            lock (syncRoot)
                views.Clear();
        }

        /// <summary>
        /// Returns a snapshot of the views, so that the core can destroy views while walking it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IWebView[] ToArray()
        {
            lock (syncRoot)
                return views.ToArray();
        }

        /// <summary>
        /// Returns an enumerator over a snapshot of the views.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<IWebView> GetEnumerator()
        {
            return ((IEnumerable<IWebView>)ToArray()).GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ICollection.CopyTo(Array array, int index)
        {
            lock (syncRoot)
                ((ICollection)views).CopyTo(array, index);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the number of live views.
        /// </summary>
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (syncRoot)
                    return views.Count;
            }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return syncRoot; }
        }

        bool ICollection.IsSynchronized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }
        #endregion
    }
}
