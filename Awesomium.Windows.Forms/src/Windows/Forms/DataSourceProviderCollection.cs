using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;

using Awesomium.Core;

namespace Awesomium.Windows.Forms {
    [Editor("Awesomium.ComponentModel.Design.DataSourceProviderCollectionEditor, Awesomium.Windows.Forms.Design, Version=1.7.5.1, Culture=neutral, PublicKeyToken=6a8b6e264cffd38e", typeof(System.Drawing.Design.UITypeEditor))]
    [Description("Represents a collection of pairs of asset hosts and DataSourceProvider instances.")]
    public class DataSourceProviderCollection : KeyedCollection<string, DataSourceProvider> {

        [SuppressMessage("Microsoft.Design", "CA1062")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetKeyForItem(DataSourceProvider item) {
            return item.AssetHost;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InsertItem(int index, DataSourceProvider item) {
            // Blank, null or whitespace-only hosts are rejected because the host is the lookup
            // key.
            if (string.IsNullOrWhiteSpace(item.AssetHost)) throw new System.ArgumentNullException("AssetHost");
            // Keys must be unique; adding a second "local" throws instead of shadowing the first.
            if (this.Contains(item.AssetHost)) throw new System.ArgumentException("An element with the same AssetHost already exists in the collection.");
            base.InsertItem(index, item);
            // Subscribe only after a successful insert, so a rejected item is never tracked.
            item.PropertyChanged += this.OnItemPropertyChanged;
        }

        [SuppressMessage("Microsoft.Usage", "CA2208")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetItem(int index, DataSourceProvider item) {
            if (string.IsNullOrWhiteSpace(item.AssetHost)) throw new System.ArgumentNullException("AssetHost");
            var oldItem = this[index];
            // Replacing an item with one of the same host is allowed, since that key is about to
            // be freed.
            if (oldItem.AssetHost != item.AssetHost && this.Contains(item.AssetHost)) throw new System.ArgumentException("An element with the same AssetHost already exists in the collection.");
            // The old item is unsubscribed only once the duplicate check has passed, so a
            // rejected replacement leaves it following host changes.
            oldItem.PropertyChanged -= this.OnItemPropertyChanged;
            base.SetItem(index, item);
            item.PropertyChanged += this.OnItemPropertyChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RemoveItem(int index) {
            this[index].PropertyChanged -= this.OnItemPropertyChanged;
            base.RemoveItem(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void ClearItems() {
            // Unsubscribe every item before clearing, otherwise cleared providers would still
            // re-key this collection.
            foreach (var item in this) item.PropertyChanged -= this.OnItemPropertyChanged;
            base.ClearItems();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddRange(DataSourceProvider[] items) {
			for (int i = 0; i < items.Length; i++)
            	this.Add(items[i]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CreateUniqueAssetHost(DataSourceProvider item) {
            var baseHost = item.AssetHost ?? "local";
            int counter = 1;
            bool checkedAll = false;
            // Nothing to do when the host is free or the item is already a member.
            if (!this.Contains(baseHost)) return;
            if (this.Contains(item)) return;
            // Starting at 1, the counter rises until no existing host starts with host plus
            // counter; with "local1" and "local12" present and baseHost is "local", 1 is skipped, 2 is
            // chosen, giving "local2".
            while (!checkedAll) {
                checkedAll = true;
                for (int i = 0; i < this.Count; i++)
                    if (Utilities.StartsWithString(this[i].AssetHost, baseHost + counter.ToString())) {
                        checkedAll = false;
                        counter++;
                        break;
                    }
            }
            item.AssetHost = baseHost + counter.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
            var item = (DataSourceProvider)sender;
            // Items already removed are ignored; otherwise the dictionary key follows the new
            // AssetHost.
            if (!this.Contains(item)) return;
            // AssetHost has already changed when this runs, and ChangeItemKey looks the item up by
            // its current key, so it would not find it; the old key is found by the item instead.
            // Adding first leaves the old key in place when the new one is taken.
            var oldKey = this.Dictionary.First(pair => pair.Value == item).Key;
            this.Dictionary.Add(item.AssetHost, item);
            this.Dictionary.Remove(oldKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSourceProviderCollection() {
			// do nothing here
        }
		
    }

}
