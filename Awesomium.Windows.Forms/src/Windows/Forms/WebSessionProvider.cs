using System;
using System.Collections.Generic;
using Awesomium.Core;
using System.ComponentModel;
using Awesomium.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Awesomium.Windows.Forms
{
    /// <summary>
    /// Represents a Windows Forms WebSession provider, that you can use to 
    /// assign a WebSession to a WebControl, in the Windows Forms Designer.
    /// </summary>
    [DynamicDesigner("System.ComponentModel.Design.ComponentDesigner, System.Design")]
    [ToolboxBitmap(typeof(WebSessionProvider))]
    [Description("Represents a Windows Forms WebSession provider, that you can use to assign a" +
        " WebSession to a WebControl, in the Windows Forms Designer.")]
    [Designer("Awesomium.ComponentModel.Design.WebSessionProviderDesigner, Awesomium.Windows.Forms.Design, Version=1.7.5.1, Culture=neutral, PublicKeyToken=6a8b6e264cffd38e")]
    [DefaultProperty("Preferences")]
    [DesignerCategory("Code")]
    public class WebSessionProvider : Component
    {
        #region Fields

        private IContainer components = new System.ComponentModel.Container();
        private WebPreferences preferences = Awesomium.Core.WebPreferences.Default;
        private ServicedWebViewCollection views;
        private string dataPath = "";
        private DataSourceProviderCollection dataSources;

        #endregion

        #region Constructors

        /// <summary>
        /// Registers the designer provider for this type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static WebSessionProvider()
        {
            // Wraps the existing type description provider so designer metadata is resolved
            // through DynamicDesignerProvider for every instance of this type.
            TypeDescriptor.AddProvider(new Awesomium.ComponentModel.DynamicDesignerProvider(
                TypeDescriptor.GetProvider(typeof(WebSessionProvider))), typeof(WebSessionProvider));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebSessionProvider"/> class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WebSessionProvider()
        {
            InitializeComponent();
            views = new ServicedWebViewCollection(this);
            dataSources = new DataSourceProviderCollection();
        }

        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Clearing the view and data source collections releases their references before
                // the component itself is disposed.
                if (views != null)
                {
                    views.Clear();
                    views = null;
                }

                if (dataSources != null)
                {
                    dataSources.Clear();
                    dataSources = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes this WebSessionProvider provide a WebSession to a WebControl.
        /// </summary>
        /// <param name="view">The WebControl to provide a WebSession for.</param>
        /// <remarks> Assigning a WebSessionProvider to more than one instance of WebControl may have unpredicable results. </remarks>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual void ProvideValue(WebControl view)
        {
            var sessionPreferences = Preferences;

            // Preferences that were never initialized are replaced with the defaults before a
            // session is built.
            if (!sessionPreferences.IsInitialized)
                sessionPreferences = Awesomium.Core.WebPreferences.Default;

            WebSession session;
            // An empty or null DataPath always creates a new in-memory session, so each call
            // yields a separate session.
            if (String.IsNullOrEmpty(DataPath))
                session = WebCore.CreateWebSession(sessionPreferences);
            else
            {
                // A non-empty DataPath reuses any session already open on that folder, so the
                // preferences are applied only when the session is first created.
                session = WebCore.Sessions[DataPath];

                if (session == null)
                {
                    session = WebCore.CreateWebSession(DataPath, sessionPreferences);
                }
            }

            foreach (var dsp in dataSources)
            {
                var dataSource = dsp.GetDataSourceInternal();
                // Sources with a blank asset host, or whose data source is null or disposed, are
                // skipped rather than registered.
                if (!String.IsNullOrWhiteSpace(dsp.AssetHost) && dataSource != null && !dataSource.IsDisposed)
                    try
                    {
                        session.AddDataSource(dsp.AssetHost, dataSource);
                    }
                    catch (ArgumentException)
                    {
                        // Argument errors from AddDataSource propagate to the caller; any other
                        // failure to register one source is swallowed and the loop continues.
                        throw;
                    }
                    catch { }
            }

            // The flag is raised only for the duration of the assignment so the WebControl can
            // tell this session came from a provider; it is lowered right after, even if the same
            // session is later reused.
            session.IsSetByProvider = true;

            view.WebSession = session;

            session.IsSetByProvider = false;
        }

        #region Properties

        /// <summary>
        /// Internal method that initializes the components.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Gets or sets the WebPreferences to use with the created session.
        /// </summary>
        [Description("Gets or sets the WebPreferences to use with the created session.")]
        public WebPreferences Preferences
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return preferences; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (preferences == value)
                    return;

                preferences = value;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the Design view should serialize 
        /// the Preferences.
        /// </summary>
        /// <returns>true if the property should be serialized; otherwise, false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ShouldSerializePreferences()
        {
            // Only preferences that differ from the defaults are written into designer code.
            return preferences != Awesomium.Core.WebPreferences.Default;
        }

        /// <summary>
        /// Resets the preferences.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetPreferences()
        {
            Preferences = Awesomium.Core.WebPreferences.Default;
        }

        /// <summary>
        /// Gets or sets the disk data path of this session, if any.
        /// </summary>
        [Description("Gets or sets the disk data path of this session, if any.")]
        [Editor("System.Windows.Forms.Design.FolderNameEditor, System.Design",
            typeof(UITypeEditor))]
        public string DataPath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return dataPath; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (dataPath == value)
                    return;

                dataPath = value;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the Design viewl should serialize the DataPath property.
        /// </summary>
        /// <returns>true if the property should be serialized; otherwise, false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ShouldSerializeDataPath()
        {
            // An empty path means no disk storage, so it is left out of the designer output.
            return !String.IsNullOrEmpty(dataPath);
        }

        /// <summary>
        /// Gets a collection of WebControls to apply this WebSessionProvider to.
        /// </summary>
        [Editor("System.ComponentModel.Design.CollectionEditor, System.Design", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ICollection<IWebView> Views
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return views.Views; }
        }

        /// <summary>
        /// Gets a collection of DataSources to register with the created session.
        /// </summary>
        [Editor("Awesomium.ComponentModel.Design.DataSourceProviderCollectionEditor, Awesomium.Windows.Forms.Design, Version=1.7.5.1, Culture=neutral, PublicKeyToken=6a8b6e264cffd38e", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataSourceProviderCollection DataSources
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return dataSources; }
        }

        #endregion
    }
}
