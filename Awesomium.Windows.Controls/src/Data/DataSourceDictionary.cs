/*
 * Holds DataSourceProvider objects keyed by string for one owning WebSessionProvider, and keeps
 * each stored provider attached to that owner. Every public way of changing the contents (generic
 * Add, the indexer setter, Remove, Clear and the pair-based Add and Remove) ends in the
 * non-generic IDictionary members. Those members validate the key against the provider's type,
 * attach new providers and detach removed ones, then raise "DataSources" on the owner. Lookups,
 * counts and enumeration read the inner Dictionary directly and raise nothing.
 * CreateUniqueAssetHost is a separate helper that renames a provider's AssetHost when another
 * stored provider already holds that host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Awesomium.Core;
using Awesomium.Windows.Controls;

namespace Awesomium.Windows.Data
{
    [Description("Represents a collection of pairs of asset hosts and DataSourceProvider instances.")]
    public class DataSourceDictionary :  IDictionary, IDictionary<string, DataSourceProvider>
    {
        /// <summary>
        /// Starts empty; the owner passed here becomes the ParentProvider of every stored provider
        /// and receives the "DataSources" notifications.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataSourceDictionary(WebSessionProvider provider)
        {
            this.Provider = provider;
            this.innerDictionary = new Dictionary<string, DataSourceProvider>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsValue(DataSourceProvider value)
        {
            return innerDictionary.ContainsValue(value);
        }

        /// <summary>
        /// Only changes item.AssetHost and never stores item. A null host counts as "local". If
        /// that key is free, or it already maps to item itself, nothing changes. Otherwise numeric
        /// suffixes from 1 upward are tried until one is unused. For example, if "local" and
        /// "local1" are held by other providers and AssetHost is null, the loop stops at n = 2 and
        /// AssetHost becomes "local2".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CreateUniqueAssetHost(DataSourceProvider item)
        {
            string root = item.AssetHost ?? "local";
            int n = 1;

            if (!ContainsKey(root))
                return;

            if (this[root] == item)
                return;

            while (ContainsKey(root + n))
                n++;

            item.AssetHost = root + n;
        }

        /// <summary>
        /// The parent is assigned before AssetHost is coerced, so the coercion runs with the
        /// provider already attached to the owner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetupProvider(DataSourceProvider c)
        {
            c.ParentProvider = Provider;

            // Coerce the asset host to verify it's correct
            c.CoerceValue(DataSourceProvider.AssetHostProperty);

            // Monitor property changes
            c.PropertyChanged += new DependencyPropertyChangedEventHandler(DPChanged);
        }

        /// <summary>
        /// Mirrors SetupProvider. The new delegate still unsubscribes the earlier handler, because
        /// delegates compare equal when their target and method match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RemoveProvider(DataSourceProvider c)
        {
            c.ParentProvider = null;

            // Coerce the asset host to verify it's correct
            c.CoerceValue(DataSourceProvider.AssetHostProperty);

            // Unsubscribe to property changes
            c.PropertyChanged -= new DependencyPropertyChangedEventHandler(DPChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DPChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The casts throw InvalidCastException on wrong types. The key is checked by
        /// VerifyAssetHost before anything is stored. Dictionary.Add throws ArgumentException on a
        /// duplicate key, so the provider is attached and the notification raised only after a
        /// successful insert.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDictionary.Add(object key, object value)
        {
            DataSourceProvider c = (DataSourceProvider)value;

            DataSourceProvider.VerifyAssetHost((string)key, c.GetType());

            innerDictionary.Add((string)key, c);

            SetupProvider(c);

            Provider.RaisePropertyChanged("DataSources");
        }

        /// <summary>
        /// Each provider is detached before the storage is emptied, since the values are
        /// unreachable afterwards. The notification is raised even when the dictionary was already
        /// empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDictionary.Clear()
        {
            foreach (DataSourceProvider c in innerDictionary.Values)
                RemoveProvider(c);

            innerDictionary.Clear();

            Provider.RaisePropertyChanged("DataSources");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IDictionary.Contains(object key)
        {
            return ((IDictionary)innerDictionary).Contains(key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            return ((IDictionary)innerDictionary).GetEnumerator();
        }

        bool IDictionary.IsFixedSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((IDictionary)innerDictionary).IsFixedSize; }
        }

        bool IDictionary.IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((IDictionary)innerDictionary).IsReadOnly; }
        }

        ICollection IDictionary.Keys
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((IDictionary)innerDictionary).Keys; }
        }

        /// <summary>
        /// The provider is looked up first so it can be detached before the entry disappears. For
        /// an absent key nothing is detached and Dictionary.Remove is a no-op, yet "DataSources" is
        /// still raised. A null key throws from ContainsKey.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDictionary.Remove(object key)
        {
            DataSourceProvider c;
            if (!innerDictionary.ContainsKey((string)key))
                c = null;
            else
                c = innerDictionary[(string)key];

            if (c != null)
                RemoveProvider(c);

            innerDictionary.Remove((string)key);

            Provider.RaisePropertyChanged("DataSources");
        }

        ICollection IDictionary.Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((IDictionary)innerDictionary).Values; }
        }

        object IDictionary.this[object key]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ((IDictionary)innerDictionary)[key];
            }
            // Replaces or inserts one entry. The old provider is captured before the write so it
            // can be detached. Validation runs before any state changes, so a rejected key leaves
            // the old entry attached.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                try
                {
                    DataSourceProvider c = (DataSourceProvider)value;

                    string cKey = (string)key;

                    // When the same provider is stored again under its key, it is detached here
                    // and reattached below, so its handler is never subscribed twice.
                    DataSourceProvider oldProvider = innerDictionary.ContainsKey(cKey) ? innerDictionary[cKey] : null;

                    DataSourceProvider.VerifyAssetHost((string)key, c.GetType());

                    if (oldProvider == null)
                    {
                        // Count is read before the write, so a new key logs the size before
                        // insertion.
                        AweDebug.Print(String.Format("Set: {0} Key: {1} New: {2}", Count, key, c.GetType().Name));
                    }
                    else
                    {
                        AweDebug.Print(String.Format("Set: {0} Old: {1} Key: {2} New: {3}", Count, oldProvider.GetType().Name, key, c.GetType().Name));

                        RemoveProvider(oldProvider);
                    }

                    ((IDictionary)innerDictionary)[key] = c;

                    SetupProvider(c);

                    Provider.RaisePropertyChanged("DataSources");
                }
                catch (Exception e)
                {
                    AweDebug.Print(e.Message);
                    // The bare throw rethrows the original exception with its stack trace after
                    // logging its message.
                    throw;
                }
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)innerDictionary).CopyTo(array, index);
        }

        int ICollection.Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return innerDictionary.Count; }
        }

        bool ICollection.IsSynchronized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((ICollection)innerDictionary).IsSynchronized; }
        }

        object ICollection.SyncRoot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((ICollection)innerDictionary).SyncRoot; }
        }

        /// <summary>
        /// Forwards to IDictionary.Add, so validation, attachment and the notification apply here
        /// too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(string key, DataSourceProvider value)
        {
            ((IDictionary)this).Add(key, value);
        }

        /// <summary>
        /// Checks the key in the inner dictionary only and raises nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsKey(string key)
        {
            return ((IDictionary)innerDictionary).Contains(key);
        }

        public ICollection<string> Keys
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return innerDictionary.Keys; }
        }

        /// <summary>
        /// An absent key returns false before any notification is raised. Otherwise the non-generic
        /// Remove detaches the provider and raises "DataSources".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(string key)
        {
            if (!innerDictionary.ContainsKey(key))
                return false;

            ((IDictionary)this).Remove(key);

            return true;
        }

        /// <summary>
        /// A plain lookup with no side effects; value is null when the key is missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryGetValue(string key, out DataSourceProvider value)
        {
            return innerDictionary.TryGetValue(key, out value);
        }

        public ICollection<DataSourceProvider> Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return innerDictionary.Values; }
        }

        /// <summary>
        /// The getter throws KeyNotFoundException for a missing key. The setter goes through the
        /// non-generic indexer to validate, detach and attach.
        /// </summary>
        public DataSourceProvider this[string key]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return innerDictionary[key]; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { ((IDictionary)this)[key] = value; }
        }

        /// <summary>
        /// Pair-based insertion uses the same checked Add path as the string overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ICollection<KeyValuePair<string, DataSourceProvider>>.Add(KeyValuePair<string, DataSourceProvider> item)
        {
            ((IDictionary)this).Add(item.Key, item.Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ICollection<KeyValuePair<string, DataSourceProvider>>.Clear()
        {
            ((IDictionary)this).Clear();
        }

        /// <summary>
        /// Matches only when the key exists and the stored value equals item.Value under the
        /// default comparer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool ICollection<KeyValuePair<string, DataSourceProvider>>.Contains(KeyValuePair<string, DataSourceProvider> item)
        {
            return ((ICollection<KeyValuePair<string, DataSourceProvider>>)innerDictionary).Contains(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ICollection<KeyValuePair<string, DataSourceProvider>>.CopyTo(KeyValuePair<string, DataSourceProvider>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, DataSourceProvider>>)innerDictionary).CopyTo(array, arrayIndex);
        }

        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return innerDictionary.Count; }
        }

        bool ICollection<KeyValuePair<string, DataSourceProvider>>.IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((ICollection<KeyValuePair<string, DataSourceProvider>>)this.innerDictionary).IsReadOnly; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool ICollection<KeyValuePair<string, DataSourceProvider>>.Remove(KeyValuePair<string, DataSourceProvider> item)
        {
            // Only a stored pair with the same value is removed, through Remove(key), which
            // detaches the provider and raises "DataSources".
            return ((ICollection<KeyValuePair<string, DataSourceProvider>>)innerDictionary).Contains(item) && Remove(item.Key);
        }

        /// <summary>
        /// Enumerates the inner dictionary live, so changing the contents during enumeration throws
        /// InvalidOperationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<KeyValuePair<string, DataSourceProvider>> GetEnumerator()
        {
            return ((IEnumerable<KeyValuePair<string, DataSourceProvider>>)innerDictionary).GetEnumerator();
        }

        /// <summary>
        /// Logs each call, then returns the inner dictionary's enumerator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator IEnumerable.GetEnumerator()
        {
            AweDebug.Print("GetEnumerator");

            return ((IEnumerable)innerDictionary).GetEnumerator();
        }

        /// <summary>
        /// The owner that becomes ParentProvider of each stored provider and is told of every
        /// content change.
        /// </summary>
        WebSessionProvider Provider;
        /// <summary>
        /// The only storage. Every value in it has passed through SetupProvider.
        /// </summary>
        Dictionary<string, DataSourceProvider> innerDictionary;
    }
}
