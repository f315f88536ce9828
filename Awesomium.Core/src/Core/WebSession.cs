using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Awesomium.Core.Data;

namespace Awesomium.Core
{
    /// <summary>
    /// Represents a session: the storage (cookies, cache, local storage) and the preferences
    /// shared by the views created with it, and the data sources that serve its asset hosts.
    /// </summary>
    /// <remarks>
    /// Sessions are created by <see cref="WebCore.CreateWebSession(WebPreferences)"/>. A session
    /// created with a data path keeps its data on disk in that folder; otherwise it lives in
    /// memory.
    /// </remarks>
    public class WebSession : NativeViewModel
    {
        #region Delegates
        /// <summary>
        /// Download slot 0: the engine asks where to save a download.
        /// </summary>
        internal delegate void DelegateDownload_0(IntPtr caller, int id,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]Uri url,
            [MarshalAs(UnmanagedType.LPWStr)]string suggestedFileName,
            [MarshalAs(UnmanagedType.LPWStr)]string mimeType);

        /// <summary>
        /// Download slot 1: progress of a running download.
        /// </summary>
        internal delegate void DelegateDownload_1(IntPtr caller, int id, Int64 totalBytes, Int64 receivedBytes, Int64 currentSpeed);

        /// <summary>
        /// Download slot 2: a download has finished and was saved.
        /// </summary>
        internal delegate void DelegateDownload_2(IntPtr caller, int id,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(WebURLMarshaler), MarshalCookie = "NotOwned")]Uri url,
            [MarshalAs(UnmanagedType.LPWStr)]string savedPath);
        #endregion

        #region Fields
        /// <summary>
        /// The host of the built-in PDF.js viewer source.
        /// </summary>
        internal const string PDF_VIEWER_HOST = PdfDataSource.PDF_VIEWER_ROOT;

        /// <summary>
        /// The host of the built-in inspector source.
        /// </summary>
        internal const string INSPECTOR_HOST = "devtools";

        private readonly Dictionary<string, DataSource> dataSources;
        private readonly List<DataSource> builtInSources = new List<DataSource>();
        private WebPreferences preferences;
        private bool builtInSourcesRegistered;

        // The native download listener only stores the function pointers, so the delegates
        // are kept in fields for as long as the session lives.
        private IntPtr downloadListener;
        private DelegateDownload_0 requestDownloadDelegate;
        private DelegateDownload_1 updateDownloadDelegate;
        private DelegateDownload_2 finishDownloadDelegate;
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps a native session returned by the core; the wrapper owns it and releases it when
        /// disposed.
        /// </summary>
        /// <param name="cPtr">The native session.</param>
        /// <param name="preferences">The preferences the session was created with.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebSession(IntPtr cPtr, WebPreferences preferences)
            : base(cPtr, true)
        {
            this.preferences = preferences.IsInitialized ? preferences : WebPreferences.Default;
            this.dataSources = new Dictionary<string, DataSource>(StringComparer.OrdinalIgnoreCase);

            requestDownloadDelegate = OnRequestDownload;
            updateDownloadDelegate = OnUpdateDownload;
            finishDownloadDelegate = OnFinishDownload;

            downloadListener = NativeMethods.new_Download();
            NativeMethods.Download_director_connect(new HandleRef(this, downloadListener),
                requestDownloadDelegate, updateDownloadDelegate, finishDownloadDelegate);
        }

        /// <summary>
        /// Creates a native session in the core and wraps it.
        /// </summary>
        /// <param name="core">The native core.</param>
        /// <param name="dataPath">The folder the session keeps its data in; null or empty for an
        /// in-memory session.</param>
        /// <param name="preferences">The preferences of the session.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebSession Create(HandleRef core, string dataPath, WebPreferences preferences)
        {
            if (!preferences.IsInitialized)
                preferences = WebPreferences.Default;

            IntPtr cPtr;

            // The core copies the preferences, so the native object lives only for the call.
            using (WebPreferencesImpl prefs = new WebPreferencesImpl(preferences))
            {
                cPtr = NativeMethods.WebCore_CreateWebSession(core, dataPath ?? String.Empty, (IntPtr)NativeViewModel.getCPtr(prefs));
            }

            if (NativeMethods.PendingException.Pending)
                throw NativeMethods.PendingException.Retrieve();

            if (Utilities.IsZero(cPtr))
                return null;

            return new WebSession(cPtr, preferences);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the folder this session keeps its data in; empty for an in-memory session.
        /// </summary>
        public string DataPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                VerifyLive();
                return NativeMethods.WebSession_data_path(CPtr) ?? String.Empty;
            }
        }

        /// <summary>
        /// Gets whether this session keeps its data on disk.
        /// </summary>
        public bool IsOnDisk
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                VerifyLive();
                return NativeMethods.WebSession_IsOnDisk(CPtr);
            }
        }

        /// <summary>
        /// Gets the preferences of this session.
        /// </summary>
        public WebPreferences Preferences
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (IsDisposed)
                    return preferences;

                // The native preferences belong to the session; they are read, not owned.
                IntPtr prefsPtr = NativeMethods.WebSession_preferences(CPtr);

                if (Utilities.IsZero(prefsPtr))
                    return preferences;

                using (WebPreferencesImpl prefs = new WebPreferencesImpl(prefsPtr, false))
                {
                    return prefs.ToWebPreferences(preferences);
                }
            }
        }

        /// <summary>
        /// Gets whether JavaScript is enabled for the views of this session.
        /// </summary>
        public bool IsJavascriptEnabled
        {
            get { return Preferences.Javascript; }
        }

        /// <summary>
        /// Gets whether the views of this session show PDF documents in the built-in PDF.js
        /// viewer: the preference allows it and the viewer's package was found.
        /// </summary>
        public bool IsPdfJSEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!preferences.PdfJS || IsDisposed)
                    return false;

                RegisterBuiltInDataSources();

                lock (dataSources)
                    return dataSources.ContainsKey(PDF_VIEWER_HOST);
            }
        }

        /// <summary>
        /// Gets whether any live view uses this session.
        /// </summary>
        public bool HasViews
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!WebCore.IsInitialized)
                    return false;

                WebViewCollection views = WebCore.Views;

                lock (views.SyncRoot)
                {
                    foreach (IWebView view in views)
                    {
                        if (view.WebSession == this)
                            return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Set by a session provider while it assigns this session to a view, so the view can
        /// tell a provided session from one set in code.
        /// </summary>
        internal bool IsSetByProvider { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Registers a data source that serves the requests made to
        /// <c>asset://<paramref name="assetHost"/>/...</c> (the scheme is
        /// <see cref="WebConfig.AssetProtocol"/>) by the views of this session.
        /// </summary>
        /// <param name="assetHost">The host the data source serves.</param>
        /// <param name="dataSource">The data source.</param>
        /// <exception cref="ArgumentNullException"><paramref name="assetHost"/> is empty or
        /// <paramref name="dataSource"/> is null.</exception>
        /// <exception cref="ArgumentException">The host is not a valid host name, the data source is
        /// disposed, or it belongs to another session.</exception>
        /// <remarks>A data source registered before for the same host is replaced.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddDataSource(string assetHost, DataSource dataSource)
        {
            VerifyLive();

            if (String.IsNullOrWhiteSpace(assetHost))
                throw new ArgumentNullException("assetHost");

            if (dataSource == null)
                throw new ArgumentNullException("dataSource");

            if (dataSource.IsDisposed)
                throw new ArgumentException("The data source is disposed.", "dataSource");

            if ((dataSource.WebSession != null) && (dataSource.WebSession != this))
                throw new ArgumentException("The data source is registered with another session.", "dataSource");

            // Host names in URLs are case-insensitive and reach the engine in lower case.
            string host = assetHost.Trim().ToLowerInvariant();

            if (Uri.CheckHostName(host) == UriHostNameType.Unknown)
                throw new ArgumentException("The asset host is not a valid host name.", "assetHost");

            DataSource replaced;

            lock (dataSources)
            {
                if (dataSources.TryGetValue(host, out replaced) && (replaced == dataSource))
                    return;

                // Registering a host again replaces its data source (a provider that serves
                // several views of one session registers a new source for each of them).
                NativeMethods.WebSession_AddDataSource(CPtr, host, dataSource.NativeDataSource);
                dataSources[host] = dataSource;
            }

            if (replaced != null)
            {
                replaced.AssetHost = null;
                replaced.WebSession = null;
            }

            dataSource.AssetHost = host;
            dataSource.WebSession = this;
        }

        /// <summary>
        /// Sets a cookie for the URL.
        /// </summary>
        /// <param name="url">The URL the cookie belongs to.</param>
        /// <param name="cookieString">The cookie, as in a Set-Cookie header ("name=value; ...").</param>
        /// <param name="isHttpOnly">Whether the cookie is hidden from scripts.</param>
        /// <param name="forceSessionCookie">Whether the cookie is dropped when the session ends,
        /// whatever expiry it declares.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCookie(Uri url, string cookieString, bool isHttpOnly, bool forceSessionCookie)
        {
            VerifyLive();

            if (url == null)
                throw new ArgumentNullException("url");

            if (String.IsNullOrEmpty(cookieString))
                throw new ArgumentNullException("cookieString");

            NativeMethods.WebSession_SetCookie(CPtr, url, cookieString, isHttpOnly, forceSessionCookie);
        }

        /// <summary>
        /// Disposes this session and releases the native session.
        /// </summary>
        /// <exception cref="InvalidOperationException">Views still use this session.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Dispose()
        {
            if (IsDisposed)
                return;

            if (HasViews)
                throw new InvalidOperationException(CoreResources.ERR_CannotDisposeWebSession);

            Release();
        }

        /// <summary>
        /// Releases the native session whether or not views still use it (used when the core
        /// shuts down).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Release()
        {
            Dispose(true);
        }

        /// <summary>
        /// Writes new preferences into the native session and keeps the managed-only ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ApplyPreferences(WebPreferences preferences)
        {
            VerifyLive();

            if (!preferences.IsInitialized)
                preferences = WebPreferences.Default;

            this.preferences = preferences;
            IntPtr prefsPtr = NativeMethods.WebSession_preferences(CPtr);

            if (Utilities.IsZero(prefsPtr))
                return;

            using (WebPreferencesImpl prefs = new WebPreferencesImpl(prefsPtr, false))
            {
                prefs.CopyFrom(preferences);
            }
        }

        /// <summary>
        /// Prepares a view of this session: registers the built-in data sources the view may
        /// request and installs the session's download listener on the native view.
        /// </summary>
        /// <param name="view">A view created with this session.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateViewDataSources(IWebView view)
        {
            if (IsDisposed || (view == null))
                return;

            NativeHandle instance = view.Instance;

            if (instance.IsEmpty)
                return;

            RegisterBuiltInDataSources();
            NativeMethods.WebView_set_download_listener((HandleRef)instance, downloadListener);
        }

        /// <summary>
        /// Registers, once, the sources of the built-in pages: the PDF.js viewer and the
        /// inspector. Each is registered only when its package is found beside the core's
        /// packages and its host is still free.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterBuiltInDataSources()
        {
            if (builtInSourcesRegistered || IsDisposed || !WebCore.IsInitialized)
                return;

            builtInSourcesRegistered = true;

            string pdfPak = FindPackage(PdfDataSource.PDF_JS) ?? FindPackage(PdfDataSource.PDF_JS_MAC);

            if (preferences.PdfJS && (pdfPak != null))
                TryAddBuiltInDataSource(PDF_VIEWER_HOST, () => new PdfDataSource(pdfPak));

            string inspectorPak = FindPackage(InspectorDataSource.INSPECTOR_PAK);

            if (inspectorPak != null)
                TryAddBuiltInDataSource(INSPECTOR_HOST, () => new InspectorDataSource(inspectorPak));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TryAddBuiltInDataSource(string host, Func<DataSource> create)
        {
            lock (dataSources)
            {
                if (dataSources.ContainsKey(host))
                    return;
            }

            DataSource source = null;

            try
            {
                source = create();
                AddDataSource(host, source);

                // The session created these sources, so it disposes them with itself.
                builtInSources.Add(source);
            }
            catch (Exception ex)
            {
                if (source != null)
                    source.Dispose();

                AweDebug.LogException(ex);
            }
        }

        /// <summary>
        /// Looks for a package in the configured package folder, then in the folder of the
        /// application. Returns null when it is in neither.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FindPackage(string fileName)
        {
            string packagePath = WebCore.Configuration.PackagePath;
            string[] folders = new string[]
            {
                String.IsNullOrEmpty(packagePath) ? null : Path.GetFullPath(packagePath),
                AppDomain.CurrentDomain.BaseDirectory
            };

            foreach (string folder in folders)
            {
                if (String.IsNullOrEmpty(folder))
                    continue;

                string path = Path.GetFullPath(Path.Combine(folder, fileName));

                if (File.Exists(path))
                    return path;
            }

            return null;
        }

        /// <summary>
        /// Finds the live view (or control) registered for the native handle the engine passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IWebView GetView(IntPtr caller)
        {
            if (!WebCore.IsInitialized || Utilities.IsZero(caller))
                return null;

            return WebCore.GetView(caller);
        }

        /// <summary>
        /// Download slot 0: asks the view (and through it the core) where to save the file, then
        /// has the view answer the engine with the chosen path, or cancel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRequestDownload(IntPtr caller, int id, Uri url, string suggestedFileName, string mimeType)
        {
            IWebViewInternal view = null;

            try
            {
                view = GetView(caller) as IWebViewInternal;

                if (view == null)
                {
                    // No managed view to ask: the download is refused.
                    NativeMethods.WebView_DidCancelDownload(new HandleRef(this, caller), id);
                    return;
                }

                DownloadItem item = new DownloadItem(caller, id, url, suggestedFileName, mimeType, this);
                DownloadEventArgs e = new DownloadEventArgs(view, item);

                view.ViewListener.OnRequestDownload(e);

                if (e.Cancel || String.IsNullOrEmpty(e.SelectedFile))
                {
                    // The core may have swapped in an earlier item of the same download.
                    e.Item.Cancel();
                    view.CancelDownload(id);
                    return;
                }

                e.Item.Begin(e.SelectedFile);
                view.DidChooseDownloadPath(id, e.SelectedFile);
            }
            catch (Exception ex)
            {
                // An exception must not cross back into the engine; the download is dropped.
                if (view != null)
                    view.CancelDownload(id);
                else
                    NativeMethods.WebView_DidCancelDownload(new HandleRef(this, caller), id);

                AweDebug.LogException(ex);
            }
        }

        /// <summary>
        /// Download slot 1: updates the progress of the matching item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdateDownload(IntPtr caller, int id, Int64 totalBytes, Int64 receivedBytes, Int64 currentSpeed)
        {
            try
            {
                DownloadItem item = WebCore.Downloads.GetItem(caller, id);

                if (item != null)
                    item.Update(totalBytes, receivedBytes, currentSpeed);
            }
            catch (Exception ex)
            {
                AweDebug.LogException(ex);
            }
        }

        /// <summary>
        /// Download slot 2: marks the matching item as complete.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFinishDownload(IntPtr caller, int id, Uri url, string savedPath)
        {
            try
            {
                DownloadItem item = WebCore.Downloads.GetItem(caller, id);

                if (item != null)
                    item.Finish(url, savedPath);
            }
            catch (Exception ex)
            {
                AweDebug.LogException(ex);
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Detaches the registered data sources, which stay usable by their owner, disposes the
        /// built-in ones, and removes the session from the core's list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDispose()
        {
            List<DataSource> sources;

            lock (dataSources)
            {
                sources = new List<DataSource>(dataSources.Values);
                dataSources.Clear();
            }

            foreach (DataSource source in sources)
            {
                source.AssetHost = null;
                source.WebSession = null;
            }

            foreach (DataSource source in builtInSources)
                source.Dispose();

            builtInSources.Clear();

            if (WebCore.IsInitialized)
                WebCore.Sessions.Remove(this);

            base.OnDispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void OnDelete(bool isDisposing)
        {
            // On finalization an empty pointer is passed instead of the live one.
            NativeMethods.WebSession_Release(isDisposing ? (HandleRef)CPtr : CPtr.GetEmpty());
        }
        #endregion
    }
}
