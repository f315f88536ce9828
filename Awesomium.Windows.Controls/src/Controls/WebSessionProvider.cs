using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Awesomium.Core;
using Awesomium.Windows.Data;

namespace Awesomium.Windows.Controls
{
    /// <summary>
    /// Represents a WPF WebSession provider, that you can declare in XAML to 
    /// assign a WebSession to a WebControl.
    /// </summary>
    [DefaultProperty("Preferences")]
    public class WebSessionProvider : INotifyPropertyChanged
    {
        #region Fields
        private WebPreferences preferences = Awesomium.Core.WebPreferences.Default;
        private string dataPath = "";
        private DataSourceDictionary dataSources;
        #endregion

        #region Constructors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebSessionProvider()
        {
            dataSources = new DataSourceDictionary(this);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Provides the WebSession that a WebControl using this provider creates its view in:
        /// a new in-memory session, or the session open on <see cref="DataPath"/>, with the
        /// <see cref="DataSources"/> registered.
        /// </summary>
        /// <returns>The session for the view.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual WebSession ProvideValue()
        {
            var w = Preferences;

            // Preferences that were never initialized are replaced with the defaults.
            if (!w.IsInitialized)
                w = Awesomium.Core.WebPreferences.Default;

            WebSession session;
            // A non-empty DataPath reuses any session already open on that folder, so the
            // preferences are applied only when the session is first created.
            if (String.IsNullOrEmpty(DataPath))
                session = WebCore.CreateWebSession(w);
            else
            {
                session = WebCore.Sessions[DataPath];

                if (session == null)
                    session = WebCore.CreateWebSession(DataPath, w);
            }

            // Sources with a blank asset host, or whose data source is null or disposed, are
            // skipped rather than registered.
            foreach (var dsp in dataSources.Values)
            {
                var dataSource = dsp.GetDataSourceInternal();
                if (!String.IsNullOrWhiteSpace(dsp.AssetHost) && dataSource != null && !dataSource.IsDisposed)
                    session.AddDataSource(dsp.AssetHost, dataSource);
            }

            return session;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaisePropertyChanged(string propertyName)
        {
            var h = this.PropertyChanged;
            if (h != null) h(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the WebPreferences to use with the created session.
        /// </summary>
        [Description("Gets or sets the WebPreferences to use with the created session.")]
        public WebPreferences Preferences
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return preferences; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (preferences == value)
                    return;

                preferences = value;
                RaisePropertyChanged("Preferences");
            }
        }

        /// <summary>
        /// Gets or sets the disk data path of this session, if any.
        /// </summary>
        [Description("Gets or sets the disk data path of this session, if any.")]
        public string DataPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dataPath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (dataPath == value)
                    return;

                dataPath = value;
                RaisePropertyChanged("DataPath");
            }
        }

        /// <summary>
        /// Gets the DataSources, keyed by asset host, to register with the created session.
        /// </summary>
        public DataSourceDictionary DataSources
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dataSources; }
        }
        #endregion

        /// <summary>
        /// Occurs when a property of this provider, or its DataSources, changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
