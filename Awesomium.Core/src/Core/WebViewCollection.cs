using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Represents an observable collection of views: the live views created by the core, and the
    /// views a session provider serves.
    /// </summary>
    /// <remarks>
    /// Readers on other threads lock <see cref="SyncRoot"/> around a lookup, as the core does
    /// around every change of its collection.
    /// </remarks>
    public class WebViewCollection : ObservableCollection<IWebView>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebViewCollection()
        {
        }

        /// <summary>
        /// Gets the view with the specified identifier.
        /// </summary>
        /// <param name="id">The <see cref="IWebView.Identifier"/> of the view.</param>
        /// <returns>The view, or null when no view has this identifier.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IWebView GetById(int id)
        {
            lock (SyncRoot)
            {
                foreach (IWebView view in this)
                {
                    if (view.Identifier == id)
                        return view;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets if the view of the specified native view is in the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool Contains(IntPtr handle)
        {
            lock (SyncRoot)
            {
                foreach (IWebView view in this)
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
        protected override void InsertItem(int index, IWebView item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            if (!Contains(item))
                base.InsertItem(index, item);
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((ICollection)this).SyncRoot; }
        }
    }
}
