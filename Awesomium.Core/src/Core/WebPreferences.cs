using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Awesomium.ComponentModel;

namespace Awesomium.Core
{
    /// <summary>
    /// Represents the preferences of a <see cref="WebSession"/>.
    /// </summary>
    /// <remarks>
    /// A value created with the parameterless constructor is not initialized: it reads as
    /// <see cref="Default"/> until one of its properties is set, and the first setter starts from
    /// the defaults. <c>new WebPreferences(true)</c> starts initialized with the defaults.
    /// </remarks>
    [TypeConverter(typeof(WebPreferencesConverter))]
    public struct WebPreferences
    {
        #region Fields
        private bool isInitialized;
        private int maxHTTPCacheStorage;
        private bool javascript;
        private bool dart;
        private bool plugins;
        private bool localStorage;
        private bool databases;
        private bool appCache;
        private bool webAudio;
        private bool webGL;
        private bool webSecurity;
        private bool remoteFonts;
        private bool smoothScrolling;
        private bool enableGPUAcceleration;
        private string customCSS;
        private string userScript;
        private string proxyConfig;
        private string acceptLanguage;
        private string acceptCharset;
        private string defaultEncoding;
        private bool shrinkStandaloneImagesToFit;
        private bool loadImagesAutomatically;
        private bool canScriptsOpenWindows;
        private bool canScriptsCloseWindows;
        private bool canScriptsAccessClipboard;
        private bool universalAccessFromFileURL;
        private bool fileAccessFromFileURL;
        private bool allowInsecureContent;
        private bool pdfJS;
        private bool javascriptApplicationInfo;
        private bool javascriptViews;
        private bool javascriptGlobalEvents;
        private bool javascriptViewChangeSource;
        private bool javascriptViewEvents;
        private bool javascriptViewExecute;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates preferences holding the default values.
        /// </summary>
        /// <param name="initialize">true to start from the defaults as an initialized value; false
        /// to create an uninitialized value, as the parameterless constructor does.</param>
        public WebPreferences(bool initialize)
        {
            this = initialize ? CreateDefault() : new WebPreferences();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The default preferences.
        /// </summary>
        /// <remarks>
        /// A field rather than a property: the designer's converter sets every public property by
        /// reflection, and this value has nothing to set.
        /// </remarks>
        public static readonly WebPreferences Default = CreateDefault();

        /// <summary>
        /// Gets whether this value was created from the defaults or has been assigned; false for
        /// <c>default(WebPreferences)</c>.
        /// </summary>
        internal bool IsInitialized
        {
            get { return isInitialized; }
        }

        /// <summary>
        /// Gets or sets the maximum size of the HTTP cache on disk; 0 lets the core choose.
        /// </summary>
        public int MaxHTTPCacheStorage
        {
            get { return isInitialized ? maxHTTPCacheStorage : Default.maxHTTPCacheStorage; }
            set { EnsureInitialized(); maxHTTPCacheStorage = value; }
        }

        /// <summary>
        /// Gets or sets whether JavaScript is enabled.
        /// </summary>
        public bool Javascript
        {
            get { return isInitialized ? javascript : Default.javascript; }
            set { EnsureInitialized(); javascript = value; }
        }

        /// <summary>
        /// Gets or sets whether Dart is enabled.
        /// </summary>
        public bool Dart
        {
            get { return isInitialized ? dart : Default.dart; }
            set { EnsureInitialized(); dart = value; }
        }

        /// <summary>
        /// Gets or sets whether plug-ins are enabled.
        /// </summary>
        public bool Plugins
        {
            get { return isInitialized ? plugins : Default.plugins; }
            set { EnsureInitialized(); plugins = value; }
        }

        /// <summary>
        /// Gets or sets whether HTML5 local storage is enabled.
        /// </summary>
        public bool LocalStorage
        {
            get { return isInitialized ? localStorage : Default.localStorage; }
            set { EnsureInitialized(); localStorage = value; }
        }

        /// <summary>
        /// Gets or sets whether HTML5 databases are enabled.
        /// </summary>
        public bool Databases
        {
            get { return isInitialized ? databases : Default.databases; }
            set { EnsureInitialized(); databases = value; }
        }

        /// <summary>
        /// Gets or sets whether the HTML5 application cache is enabled.
        /// </summary>
        public bool AppCache
        {
            get { return isInitialized ? appCache : Default.appCache; }
            set { EnsureInitialized(); appCache = value; }
        }

        /// <summary>
        /// Gets or sets whether HTML5 Web Audio is enabled.
        /// </summary>
        public bool WebAudio
        {
            get { return isInitialized ? webAudio : Default.webAudio; }
            set { EnsureInitialized(); webAudio = value; }
        }

        /// <summary>
        /// Gets or sets whether WebGL is enabled.
        /// </summary>
        public bool WebGL
        {
            get { return isInitialized ? webGL : Default.webGL; }
            set { EnsureInitialized(); webGL = value; }
        }

        /// <summary>
        /// Gets or sets whether the same-origin policy is enforced.
        /// </summary>
        public bool WebSecurity
        {
            get { return isInitialized ? webSecurity : Default.webSecurity; }
            set { EnsureInitialized(); webSecurity = value; }
        }

        /// <summary>
        /// Gets or sets whether remote fonts are loaded.
        /// </summary>
        public bool RemoteFonts
        {
            get { return isInitialized ? remoteFonts : Default.remoteFonts; }
            set { EnsureInitialized(); remoteFonts = value; }
        }

        /// <summary>
        /// Gets or sets whether scrolling is smooth.
        /// </summary>
        public bool SmoothScrolling
        {
            get { return isInitialized ? smoothScrolling : Default.smoothScrolling; }
            set { EnsureInitialized(); smoothScrolling = value; }
        }

        /// <summary>
        /// Gets or sets whether rendering uses the GPU.
        /// </summary>
        public bool EnableGPUAcceleration
        {
            get { return isInitialized ? enableGPUAcceleration : Default.enableGPUAcceleration; }
            set { EnsureInitialized(); enableGPUAcceleration = value; }
        }

        /// <summary>
        /// Gets or sets a style sheet applied to every page of the session.
        /// </summary>
        public string CustomCSS
        {
            get { return isInitialized ? customCSS : Default.customCSS; }
            set { EnsureInitialized(); customCSS = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets a script run in every page of the session before the page's own scripts.
        /// </summary>
        public string UserScript
        {
            get { return isInitialized ? userScript : Default.userScript; }
            set { EnsureInitialized(); userScript = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the proxy settings ("auto" detects them, "none" connects directly, otherwise host:port).
        /// </summary>
        public string ProxyConfig
        {
            get { return isInitialized ? proxyConfig : Default.proxyConfig; }
            set { EnsureInitialized(); proxyConfig = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the Accept-Language header sent with every request.
        /// </summary>
        public string AcceptLanguage
        {
            get { return isInitialized ? acceptLanguage : Default.acceptLanguage; }
            set { EnsureInitialized(); acceptLanguage = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the Accept-Charset header sent with every request.
        /// </summary>
        public string AcceptCharset
        {
            get { return isInitialized ? acceptCharset : Default.acceptCharset; }
            set { EnsureInitialized(); acceptCharset = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the encoding used for pages that declare none.
        /// </summary>
        public string DefaultEncoding
        {
            get { return isInitialized ? defaultEncoding : Default.defaultEncoding; }
            set { EnsureInitialized(); defaultEncoding = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets whether an image shown on its own is shrunk to fit the view.
        /// </summary>
        public bool ShrinkStandaloneImagesToFit
        {
            get { return isInitialized ? shrinkStandaloneImagesToFit : Default.shrinkStandaloneImagesToFit; }
            set { EnsureInitialized(); shrinkStandaloneImagesToFit = value; }
        }

        /// <summary>
        /// Gets or sets whether images are loaded with the page.
        /// </summary>
        public bool LoadImagesAutomatically
        {
            get { return isInitialized ? loadImagesAutomatically : Default.loadImagesAutomatically; }
            set { EnsureInitialized(); loadImagesAutomatically = value; }
        }

        /// <summary>
        /// Gets or sets whether scripts may open new windows.
        /// </summary>
        public bool CanScriptsOpenWindows
        {
            get { return isInitialized ? canScriptsOpenWindows : Default.canScriptsOpenWindows; }
            set { EnsureInitialized(); canScriptsOpenWindows = value; }
        }

        /// <summary>
        /// Gets or sets whether scripts may close windows.
        /// </summary>
        public bool CanScriptsCloseWindows
        {
            get { return isInitialized ? canScriptsCloseWindows : Default.canScriptsCloseWindows; }
            set { EnsureInitialized(); canScriptsCloseWindows = value; }
        }

        /// <summary>
        /// Gets or sets whether scripts may read and write the clipboard.
        /// </summary>
        public bool CanScriptsAccessClipboard
        {
            get { return isInitialized ? canScriptsAccessClipboard : Default.canScriptsAccessClipboard; }
            set { EnsureInitialized(); canScriptsAccessClipboard = value; }
        }

        /// <summary>
        /// Gets or sets whether pages loaded from file:// may reach any origin.
        /// </summary>
        public bool UniversalAccessFromFileURL
        {
            get { return isInitialized ? universalAccessFromFileURL : Default.universalAccessFromFileURL; }
            set { EnsureInitialized(); universalAccessFromFileURL = value; }
        }

        /// <summary>
        /// Gets or sets whether pages loaded from file:// may read other files.
        /// </summary>
        public bool FileAccessFromFileURL
        {
            get { return isInitialized ? fileAccessFromFileURL : Default.fileAccessFromFileURL; }
            set { EnsureInitialized(); fileAccessFromFileURL = value; }
        }

        /// <summary>
        /// Gets or sets whether secure pages may run content loaded over plain HTTP.
        /// </summary>
        public bool AllowInsecureContent
        {
            get { return isInitialized ? allowInsecureContent : Default.allowInsecureContent; }
            set { EnsureInitialized(); allowInsecureContent = value; }
        }

        /// <summary>
        /// Gets or sets whether PDF documents are shown in the built-in PDF.js viewer instead of being downloaded.
        /// </summary>
        public bool PdfJS
        {
            get { return isInitialized ? pdfJS : Default.pdfJS; }
            set { EnsureInitialized(); pdfJS = value; }
        }

        /// <summary>
        /// Gets or sets whether pages may query information about the application.
        /// </summary>
        public bool JavascriptApplicationInfo
        {
            get { return isInitialized ? javascriptApplicationInfo : Default.javascriptApplicationInfo; }
            set { EnsureInitialized(); javascriptApplicationInfo = value; }
        }

        /// <summary>
        /// Gets or sets whether pages may list and reach the other views of the application.
        /// </summary>
        public bool JavascriptViews
        {
            get { return isInitialized ? javascriptViews : Default.javascriptViews; }
            set { EnsureInitialized(); javascriptViews = value; }
        }

        /// <summary>
        /// Gets or sets whether pages may listen to events of the whole application.
        /// </summary>
        public bool JavascriptGlobalEvents
        {
            get { return isInitialized ? javascriptGlobalEvents : Default.javascriptGlobalEvents; }
            set { EnsureInitialized(); javascriptGlobalEvents = value; }
        }

        /// <summary>
        /// Gets or sets whether pages may navigate other views.
        /// </summary>
        public bool JavascriptViewChangeSource
        {
            get { return isInitialized ? javascriptViewChangeSource : Default.javascriptViewChangeSource; }
            set { EnsureInitialized(); javascriptViewChangeSource = value; }
        }

        /// <summary>
        /// Gets or sets whether pages may listen to events of other views.
        /// </summary>
        public bool JavascriptViewEvents
        {
            get { return isInitialized ? javascriptViewEvents : Default.javascriptViewEvents; }
            set { EnsureInitialized(); javascriptViewEvents = value; }
        }

        /// <summary>
        /// Gets or sets whether pages may run scripts in other views.
        /// </summary>
        public bool JavascriptViewExecute
        {
            get { return isInitialized ? javascriptViewExecute : Default.javascriptViewExecute; }
            set { EnsureInitialized(); javascriptViewExecute = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Builds the default preferences.
        /// </summary>
        private static WebPreferences CreateDefault()
        {
            WebPreferences prefs = new WebPreferences();
            prefs.isInitialized = true;
            prefs.maxHTTPCacheStorage = 0;
            prefs.javascript = true;
            prefs.dart = true;
            prefs.plugins = false;
            prefs.localStorage = true;
            prefs.databases = false;
            prefs.appCache = true;
            prefs.webAudio = true;
            prefs.webGL = false;
            prefs.webSecurity = true;
            prefs.remoteFonts = true;
            prefs.smoothScrolling = false;
            prefs.enableGPUAcceleration = false;
            prefs.customCSS = "";
            prefs.userScript = "";
            prefs.proxyConfig = "auto";
            prefs.acceptLanguage = "en-us,en";
            prefs.acceptCharset = "iso-8859-1,*,utf-8";
            prefs.defaultEncoding = "iso-8859-1";
            prefs.shrinkStandaloneImagesToFit = true;
            prefs.loadImagesAutomatically = true;
            prefs.canScriptsOpenWindows = true;
            prefs.canScriptsCloseWindows = true;
            prefs.canScriptsAccessClipboard = false;
            prefs.universalAccessFromFileURL = false;
            prefs.fileAccessFromFileURL = false;
            prefs.allowInsecureContent = true;
            prefs.pdfJS = true;
            prefs.javascriptApplicationInfo = true;
            prefs.javascriptViews = false;
            prefs.javascriptGlobalEvents = false;
            prefs.javascriptViewChangeSource = false;
            prefs.javascriptViewEvents = false;
            prefs.javascriptViewExecute = false;
            return prefs;
        }

        /// <summary>
        /// Replaces an uninitialized value by the defaults before a property is set, so that the
        /// properties left alone keep their default values.
        /// </summary>
        private void EnsureInitialized()
        {
            if (!isInitialized)
                this = CreateDefault();
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return (obj is WebPreferences) && (this == (WebPreferences)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Only a few fields take part; equal values still hash alike.
            return Javascript.GetHashCode() ^ (UserScript ?? String.Empty).GetHashCode() ^
                (CustomCSS ?? String.Empty).GetHashCode() ^ MaxHTTPCacheStorage;
        }
        #endregion

        #region Operators
        /// <summary>
        /// Compares every preference; an uninitialized value equals <see cref="Default"/>.
        /// </summary>
        public static bool operator ==(WebPreferences left, WebPreferences right)
        {
            return
                left.MaxHTTPCacheStorage == right.MaxHTTPCacheStorage &&
                left.Javascript == right.Javascript &&
                left.Dart == right.Dart &&
                left.Plugins == right.Plugins &&
                left.LocalStorage == right.LocalStorage &&
                left.Databases == right.Databases &&
                left.AppCache == right.AppCache &&
                left.WebAudio == right.WebAudio &&
                left.WebGL == right.WebGL &&
                left.WebSecurity == right.WebSecurity &&
                left.RemoteFonts == right.RemoteFonts &&
                left.SmoothScrolling == right.SmoothScrolling &&
                left.EnableGPUAcceleration == right.EnableGPUAcceleration &&
                left.CustomCSS == right.CustomCSS &&
                left.UserScript == right.UserScript &&
                left.ProxyConfig == right.ProxyConfig &&
                left.AcceptLanguage == right.AcceptLanguage &&
                left.AcceptCharset == right.AcceptCharset &&
                left.DefaultEncoding == right.DefaultEncoding &&
                left.ShrinkStandaloneImagesToFit == right.ShrinkStandaloneImagesToFit &&
                left.LoadImagesAutomatically == right.LoadImagesAutomatically &&
                left.CanScriptsOpenWindows == right.CanScriptsOpenWindows &&
                left.CanScriptsCloseWindows == right.CanScriptsCloseWindows &&
                left.CanScriptsAccessClipboard == right.CanScriptsAccessClipboard &&
                left.UniversalAccessFromFileURL == right.UniversalAccessFromFileURL &&
                left.FileAccessFromFileURL == right.FileAccessFromFileURL &&
                left.AllowInsecureContent == right.AllowInsecureContent &&
                left.PdfJS == right.PdfJS &&
                left.JavascriptApplicationInfo == right.JavascriptApplicationInfo &&
                left.JavascriptViews == right.JavascriptViews &&
                left.JavascriptGlobalEvents == right.JavascriptGlobalEvents &&
                left.JavascriptViewChangeSource == right.JavascriptViewChangeSource &&
                left.JavascriptViewEvents == right.JavascriptViewEvents &&
                left.JavascriptViewExecute == right.JavascriptViewExecute;
        }

        /// <summary>
        /// Returns true when any preference differs.
        /// </summary>
        public static bool operator !=(WebPreferences left, WebPreferences right)
        {
            return !(left == right);
        }
        #endregion
    }

    /// <summary>
    /// Wraps the native preferences object a session is created with.
    /// </summary>
    internal class WebPreferencesImpl : NativeViewModel
    {
        #region Constructors
        /// <summary>
        /// Creates native preferences holding the native defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebPreferencesImpl()
            : base(NativeMethods.new_WebPreferences(), true)
        {
        }

        /// <summary>
        /// Creates native preferences filled from <paramref name="preferences"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebPreferencesImpl(WebPreferences preferences)
            : this()
        {
            CopyFrom(preferences);
        }

        /// <summary>
        /// Wraps existing native preferences, such as those a session holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebPreferencesImpl(IntPtr cPtr, bool cMemoryOwn)
            : base(cPtr, cMemoryOwn)
        {
        }
        #endregion

        #region Overrides
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void OnDelete(bool isDisposing)
        {
            // On finalization an empty pointer is passed instead of the live one.
            NativeMethods.delete_WebPreferences(isDisposing ? (HandleRef)CPtr : CPtr.GetEmpty());
        }
        #endregion

        #region Properties
        public int MaxHTTPCacheStorage
        {
            get { return NativeMethods.WebPreferences_max_http_cache_storage_get(CPtr); }
            set { NativeMethods.WebPreferences_max_http_cache_storage_set(CPtr, value); }
        }

        public bool Javascript
        {
            get { return NativeMethods.WebPreferences_enable_javascript_get(CPtr); }
            set { NativeMethods.WebPreferences_enable_javascript_set(CPtr, value); }
        }

        public bool Dart
        {
            get { return NativeMethods.WebPreferences_enable_dart_get(CPtr); }
            set { NativeMethods.WebPreferences_enable_dart_set(CPtr, value); }
        }

        public bool Plugins
        {
            get { return NativeMethods.WebPreferences_enable_plugins_get(CPtr); }
            set { NativeMethods.WebPreferences_enable_plugins_set(CPtr, value); }
        }

        public bool LocalStorage
        {
            get { return NativeMethods.WebPreferences_enable_local_storage_get(CPtr); }
            set { NativeMethods.WebPreferences_enable_local_storage_set(CPtr, value); }
        }

        public bool Databases
        {
            get { return NativeMethods.WebPreferences_enable_databases_get(CPtr); }
            set { NativeMethods.WebPreferences_enable_databases_set(CPtr, value); }
        }

        public bool AppCache
        {
            get { return NativeMethods.WebPreferences_enable_app_cache_get(CPtr); }
            set { NativeMethods.WebPreferences_enable_app_cache_set(CPtr, value); }
        }

        public bool WebAudio
        {
            get { return NativeMethods.WebPreferences_enable_web_audio_get(CPtr); }
            set { NativeMethods.WebPreferences_enable_web_audio_set(CPtr, value); }
        }

        public bool WebGL
        {
            get { return NativeMethods.WebPreferences_enable_web_gl_get(CPtr); }
            set { NativeMethods.WebPreferences_enable_web_gl_set(CPtr, value); }
        }

        public bool WebSecurity
        {
            get { return NativeMethods.WebPreferences_enable_web_security_get(CPtr); }
            set { NativeMethods.WebPreferences_enable_web_security_set(CPtr, value); }
        }

        public bool RemoteFonts
        {
            get { return NativeMethods.WebPreferences_enable_remote_fonts_get(CPtr); }
            set { NativeMethods.WebPreferences_enable_remote_fonts_set(CPtr, value); }
        }

        public bool SmoothScrolling
        {
            get { return NativeMethods.WebPreferences_enable_smooth_scrolling_get(CPtr); }
            set { NativeMethods.WebPreferences_enable_smooth_scrolling_set(CPtr, value); }
        }

        public bool EnableGPUAcceleration
        {
            get { return NativeMethods.WebPreferences_enable_gpu_acceleration_get(CPtr); }
            set { NativeMethods.WebPreferences_enable_gpu_acceleration_set(CPtr, value); }
        }

        public string CustomCSS
        {
            get { return NativeMethods.WebPreferences_user_stylesheet_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebPreferences_user_stylesheet_set(CPtr, value ?? String.Empty); }
        }

        public string UserScript
        {
            get { return NativeMethods.WebPreferences_user_script_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebPreferences_user_script_set(CPtr, value ?? String.Empty); }
        }

        public string ProxyConfig
        {
            get { return NativeMethods.WebPreferences_proxy_config_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebPreferences_proxy_config_set(CPtr, value ?? String.Empty); }
        }

        public string AcceptLanguage
        {
            get { return NativeMethods.WebPreferences_accept_language_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebPreferences_accept_language_set(CPtr, value ?? String.Empty); }
        }

        public string AcceptCharset
        {
            get { return NativeMethods.WebPreferences_accept_charset_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebPreferences_accept_charset_set(CPtr, value ?? String.Empty); }
        }

        public string DefaultEncoding
        {
            get { return NativeMethods.WebPreferences_default_encoding_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebPreferences_default_encoding_set(CPtr, value ?? String.Empty); }
        }

        public bool ShrinkStandaloneImagesToFit
        {
            get { return NativeMethods.WebPreferences_shrink_standalone_images_to_fit_get(CPtr); }
            set { NativeMethods.WebPreferences_shrink_standalone_images_to_fit_set(CPtr, value); }
        }

        public bool LoadImagesAutomatically
        {
            get { return NativeMethods.WebPreferences_load_images_automatically_get(CPtr); }
            set { NativeMethods.WebPreferences_load_images_automatically_set(CPtr, value); }
        }

        public bool CanScriptsOpenWindows
        {
            get { return NativeMethods.WebPreferences_allow_scripts_to_open_windows_get(CPtr); }
            set { NativeMethods.WebPreferences_allow_scripts_to_open_windows_set(CPtr, value); }
        }

        public bool CanScriptsCloseWindows
        {
            get { return NativeMethods.WebPreferences_allow_scripts_to_close_windows_get(CPtr); }
            set { NativeMethods.WebPreferences_allow_scripts_to_close_windows_set(CPtr, value); }
        }

        public bool CanScriptsAccessClipboard
        {
            get { return NativeMethods.WebPreferences_allow_scripts_to_access_clipboard_get(CPtr); }
            set { NativeMethods.WebPreferences_allow_scripts_to_access_clipboard_set(CPtr, value); }
        }

        public bool UniversalAccessFromFileURL
        {
            get { return NativeMethods.WebPreferences_allow_universal_access_from_file_url_get(CPtr); }
            set { NativeMethods.WebPreferences_allow_universal_access_from_file_url_set(CPtr, value); }
        }

        public bool FileAccessFromFileURL
        {
            get { return NativeMethods.WebPreferences_allow_file_access_from_file_url_get(CPtr); }
            set { NativeMethods.WebPreferences_allow_file_access_from_file_url_set(CPtr, value); }
        }

        public bool AllowInsecureContent
        {
            get { return NativeMethods.WebPreferences_allow_running_insecure_content_get(CPtr); }
            set { NativeMethods.WebPreferences_allow_running_insecure_content_set(CPtr, value); }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Writes every native preference from <paramref name="preferences"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CopyFrom(WebPreferences preferences)
        {
            VerifyLive();

            MaxHTTPCacheStorage = preferences.MaxHTTPCacheStorage;
            Javascript = preferences.Javascript;
            Dart = preferences.Dart;
            Plugins = preferences.Plugins;
            LocalStorage = preferences.LocalStorage;
            Databases = preferences.Databases;
            AppCache = preferences.AppCache;
            WebAudio = preferences.WebAudio;
            WebGL = preferences.WebGL;
            WebSecurity = preferences.WebSecurity;
            RemoteFonts = preferences.RemoteFonts;
            SmoothScrolling = preferences.SmoothScrolling;
            EnableGPUAcceleration = preferences.EnableGPUAcceleration;
            CustomCSS = preferences.CustomCSS;
            UserScript = preferences.UserScript;
            ProxyConfig = preferences.ProxyConfig;
            AcceptLanguage = preferences.AcceptLanguage;
            AcceptCharset = preferences.AcceptCharset;
            DefaultEncoding = preferences.DefaultEncoding;
            ShrinkStandaloneImagesToFit = preferences.ShrinkStandaloneImagesToFit;
            LoadImagesAutomatically = preferences.LoadImagesAutomatically;
            CanScriptsOpenWindows = preferences.CanScriptsOpenWindows;
            CanScriptsCloseWindows = preferences.CanScriptsCloseWindows;
            CanScriptsAccessClipboard = preferences.CanScriptsAccessClipboard;
            UniversalAccessFromFileURL = preferences.UniversalAccessFromFileURL;
            FileAccessFromFileURL = preferences.FileAccessFromFileURL;
            AllowInsecureContent = preferences.AllowInsecureContent;
        }

        /// <summary>
        /// Reads the native preferences back. The preferences that exist on the managed side only
        /// are taken from <paramref name="managedPart"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebPreferences ToWebPreferences(WebPreferences managedPart)
        {
            VerifyLive();

            WebPreferences prefs = managedPart.IsInitialized ? managedPart : WebPreferences.Default;

            prefs.MaxHTTPCacheStorage = MaxHTTPCacheStorage;
            prefs.Javascript = Javascript;
            prefs.Dart = Dart;
            prefs.Plugins = Plugins;
            prefs.LocalStorage = LocalStorage;
            prefs.Databases = Databases;
            prefs.AppCache = AppCache;
            prefs.WebAudio = WebAudio;
            prefs.WebGL = WebGL;
            prefs.WebSecurity = WebSecurity;
            prefs.RemoteFonts = RemoteFonts;
            prefs.SmoothScrolling = SmoothScrolling;
            prefs.EnableGPUAcceleration = EnableGPUAcceleration;
            prefs.CustomCSS = CustomCSS;
            prefs.UserScript = UserScript;
            prefs.ProxyConfig = ProxyConfig;
            prefs.AcceptLanguage = AcceptLanguage;
            prefs.AcceptCharset = AcceptCharset;
            prefs.DefaultEncoding = DefaultEncoding;
            prefs.ShrinkStandaloneImagesToFit = ShrinkStandaloneImagesToFit;
            prefs.LoadImagesAutomatically = LoadImagesAutomatically;
            prefs.CanScriptsOpenWindows = CanScriptsOpenWindows;
            prefs.CanScriptsCloseWindows = CanScriptsCloseWindows;
            prefs.CanScriptsAccessClipboard = CanScriptsAccessClipboard;
            prefs.UniversalAccessFromFileURL = UniversalAccessFromFileURL;
            prefs.FileAccessFromFileURL = FileAccessFromFileURL;
            prefs.AllowInsecureContent = AllowInsecureContent;
            return prefs;
        }
        #endregion
    }
}
