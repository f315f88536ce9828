using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Awesomium.Core
{
    /// <summary>
    /// Represents a read-only collection of DownloadItems.
    /// </summary>
    public class DownloadCollection : ReadOnlyObservableCollection<DownloadItem>
    {
        /// <summary>
        /// Creates an empty collection; the core adds the downloads.
        /// </summary>
        internal DownloadCollection()
            : base(new ObservableCollection<DownloadItem>())
        {
        }

        /// <summary>
        /// Adds the download item.
        /// </summary>
        /// <param name="info">The info.</param>
        internal void Add(DownloadItem info)
        {
            // Adding the same item twice is a no-op, so each download appears once.
            if (this.Contains(info))
            {
                return;
            }

            this.Items.Add(info);
            // The item keeps a back-reference to the collection that holds it.
            info.Collection = this;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        internal void Clear()
        {
            // Every item is released before the list is emptied, whether or not it is still
            // active.
            foreach (DownloadItem item in this.Items)
            {
                item.Release();
            }

            this.Items.Clear();
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="downloadId">The download id.</param>
        /// <returns>DownloadItem.</returns>
        internal DownloadItem GetItem(IntPtr view, int downloadId)
        {
            // Both the view handle and the id must match; the same id may occur under different
            // views. Returns null when none matches.
            foreach (DownloadItem di in this)
            {
                if (di.ViewHandle != view)
                {
                    continue;
                }

                if (di.DownloadId != downloadId)
                {
                    continue;
                }

                return di;
            }

            return null;
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <exception cref="System.ArgumentException"></exception>
        public void Remove(DownloadItem item)
        {
            if (!this.Items.Contains(item))
            {
                return;
            }

            // Removing a running download is refused; only items already in the collection reach
            // this check, so an unknown item is ignored without error.
            if (item.IsActive)
            {
                throw new ArgumentException(CoreResources.ERR_DownloadItemIsActive, "item");
            }

            item.Release();
            this.Items.Remove(item);
        }

        /// <summary>
        /// Removes all downloads that are not active.
        /// </summary>
        public void ClearNonActive()
        {
            // Snapshot the inactive items first: removing from Items while enumerating the Where
            // query would invalidate the enumerator.
            List<DownloadItem> nonActive = new List<DownloadItem>(this.Items.Where(IsNotActive));

            foreach (DownloadItem thisInfo in nonActive)
            {
                thisInfo.Release();
                this.Items.Remove(thisInfo);
            }
        }

        static bool IsNotActive(DownloadItem item)
        {
            return !item.IsActive;
        }
    }
}
