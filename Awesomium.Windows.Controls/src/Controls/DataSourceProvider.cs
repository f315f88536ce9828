using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using Awesomium.Core.Data;

namespace Awesomium.Windows.Controls
{
    /// <summary>
    /// Base for a source attached to a web view through a <see cref="WebSessionProvider"/>;
    /// AssetHost is the host name it is keyed by in the provider's DataSources.
    /// </summary>
    public abstract class DataSourceProvider : DependencyObject
    {
        /// <summary>
        /// The dependency property for the <see cref="AssetHost"/> property.
        /// </summary>
        public static readonly DependencyProperty AssetHostProperty = DependencyProperty.Register("AssetHost",
            typeof(string), typeof(DataSourceProvider), new FrameworkPropertyMetadata("local", null, CoerceAssetHost));

        private WebSessionProvider parentProvider;

        protected abstract DataSource GetDataSource();

        [SuppressMessage("Microsoft.Design", "CA1033", Justification = "It's internal, so we have to.")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataSource GetDataSourceInternal()
        {
            return this.GetDataSource();
        }

        /// <summary>
        /// Gets or sets the host name under which the data source answers asset requests.
        /// </summary>
        [DefaultValue("local")]
        public string AssetHost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (string)GetValue(AssetHostProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(AssetHostProperty, value); }
        }

        /// <summary>
        /// Gets the provider whose DataSources hold this source; null while it is in none.
        /// </summary>
        [Browsable(false)]
        public WebSessionProvider ParentProvider
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return parentProvider; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { parentProvider = value; }
        }

        /// <summary>
        /// Occurs when the value of any dependency property of this source changes.
        /// </summary>
        public event DependencyPropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            var h = this.PropertyChanged;
            if (h != null) h(this, e);
        }

        /// <summary>
        /// A source held by a provider's DataSources has the asset host it is keyed by there (the
        /// key was verified when it was stored); a source in none has its own value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceAssetHost(DependencyObject d, object baseValue)
        {
            var c = (DataSourceProvider)d;

            if (c.ParentProvider != null)
            {
                foreach (KeyValuePair<string, DataSourceProvider> pair in c.ParentProvider.DataSources)
                {
                    if (pair.Value == c)
                        return pair.Key;
                }
            }

            return baseValue;
        }

        /// <summary>
        /// Throws when <paramref name="host"/> cannot name the asset host of a source of
        /// <paramref name="providerType"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyAssetHost(string host, Type providerType)
        {
            if (String.IsNullOrWhiteSpace(host) || (Uri.CheckHostName(host.Trim()) == UriHostNameType.Unknown))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    WPFResources.ERR_AssetHostReserved, host, providerType.Name), "host");
        }
    }
}
