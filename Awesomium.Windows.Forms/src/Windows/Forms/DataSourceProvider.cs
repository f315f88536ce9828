/*
 * Base for objects that supply a DataSource under an asset host name, which defaults to "local".
 * Subclasses build the source in GetDataSource, and this assembly reaches it through
 * GetDataSourceInternal. AssetHost changes raise PropertyChanged so that a collection keyed on the
 * host can follow the new name.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Awesomium.Core;
using Awesomium.Core.Data;

namespace Awesomium.Windows.Forms {

    [TypeConverter(typeof(Awesomium.ComponentModel.DataSourceProviderConverter))]
    public abstract class DataSourceProvider : INotifyPropertyChanged {
        string assetHost = "local";

        protected abstract DataSource GetDataSource();

        [SuppressMessage("Microsoft.Design", "CA1033", Justification = "It's internal, so we have to.")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataSource GetDataSourceInternal() {
			return this.GetDataSource();
        }

        [DefaultValue("local")]
        public virtual string AssetHost {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.assetHost; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Assigning an equal value returns early and raises no event, and string ==
                // compares ordinally.
                if (this.assetHost == value) return;
                this.assetHost = value;
                this.RaisePropertyChanged("AssetHost");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void RaisePropertyChanged(string propertyName) {
            this.OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        [SuppressMessage("Microsoft.Design", "CA1030", Justification = "No, don't want.")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot leave null to invoke.
            var h = this.PropertyChanged;
            if (h != null) h(sender, e);
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }

}
