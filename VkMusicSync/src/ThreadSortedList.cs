/*
 * Wraps a SortedList so every member touches it only while holding one shared lock, letting
 * several threads use it safely.
 */
using System.Collections.Generic;
using System.Linq;

namespace VkMusicSync
{
    public class ThreadSortedList<TKey,TValue>
    {
        private SortedList<TKey, TValue> SortedList = new SortedList<TKey, TValue>();
        private object mutex = new object();

        /// <summary>
        /// Throws when the key is already present, unlike the indexer setter.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            lock (mutex)
            {
                SortedList.Add(key, value);
            }
        }

        public TValue this[TKey key]
        {
            // Throws KeyNotFoundException when the key is absent.
            get
            {
                lock (mutex)
                {
                    return SortedList[key];
                }
            }
            // Adds the key if absent, otherwise replaces its value.
            set
            {
                lock (mutex)
                {
                    SortedList[key] = value;
                }
            }
        }
        public List<TValue> Values
        {
            get
            {
                lock (mutex)
                {
                    // ToList copies the values in key order, so callers can enumerate them after
                    // the lock is released.
                    return SortedList.Values.ToList();
                }
            }
        }
        public int Count
        {
            get
            {
                lock (mutex)
                {
                    return SortedList.Count;
                }
            }
        }

    }
}
