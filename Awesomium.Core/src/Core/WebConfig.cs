using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Represents the settings the core is started with.
    /// </summary>
    /// <remarks>
    /// The settings are read once, when the core is initialized; changing an instance
    /// afterwards has no effect on a running core.
    /// </remarks>
    /// <seealso cref="WebCore.Configuration"/>
    public sealed class WebConfig
    {
        #region Fields
        private LogLevel logLevel = LogLevel.Normal;
        private string logPath = String.Empty;
        private string packagePath = String.Empty;
        private string pluginsPath = String.Empty;
        private string childProcessPath = String.Empty;
        private string userAgent = String.Empty;
        private int remoteDebuggingPort;
        private string remoteDebuggingHost = "127.0.0.1";
        private bool reduceMemoryUsageOnNavigation;
        private string userScript = String.Empty;
        private string customCSS = String.Empty;
        private string assetProtocol = "asset";
        private string[] additionalOptions = new string[0];
        private int autoUpdatePeriod = 20;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a configuration holding the default settings.
        /// </summary>
        public WebConfig()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a new configuration holding the default settings.
        /// </summary>
        public static WebConfig Default
        {
            get { return new WebConfig(); }
        }

        /// <summary>
        /// Gets or sets how much the core writes to its log. The default is <see cref="Core.LogLevel.Normal"/>.
        /// </summary>
        public LogLevel LogLevel
        {
            get { return logLevel; }
            set { logLevel = value; }
        }

        /// <summary>
        /// Gets or sets the path of the log file. Empty lets the core choose.
        /// </summary>
        public string LogPath
        {
            get { return logPath; }
            set { logPath = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the folder holding the core's resource packages (.pak files).
        /// Empty means the folder of the application.
        /// </summary>
        public string PackagePath
        {
            get { return packagePath; }
            set { packagePath = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the folder searched for plug-ins.
        /// </summary>
        public string PluginsPath
        {
            get { return pluginsPath; }
            set { pluginsPath = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the executable started for the child processes. Empty means the
        /// running executable.
        /// </summary>
        public string ChildProcessPath
        {
            get { return childProcessPath; }
            set { childProcessPath = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the user agent string. Empty keeps the core's own.
        /// </summary>
        public string UserAgent
        {
            get { return userAgent; }
            set { userAgent = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the port of the remote inspector. 0 turns remote debugging off.
        /// </summary>
        public int RemoteDebuggingPort
        {
            get { return remoteDebuggingPort; }
            set
            {
                if ((value < 0) || (value > UInt16.MaxValue))
                    throw new ArgumentOutOfRangeException("value");

                remoteDebuggingPort = value;
            }
        }

        /// <summary>
        /// Gets or sets the address the remote inspector listens on.
        /// </summary>
        public string RemoteDebuggingHost
        {
            get { return remoteDebuggingHost; }
            set { remoteDebuggingHost = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets whether the core frees memory each time a view navigates.
        /// </summary>
        public bool ReduceMemoryUsageOnNavigation
        {
            get { return reduceMemoryUsageOnNavigation; }
            set { reduceMemoryUsageOnNavigation = value; }
        }

        /// <summary>
        /// Gets or sets a script run in every page before any of the page's own scripts.
        /// </summary>
        public string UserScript
        {
            get { return userScript; }
            set { userScript = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets a style sheet applied to every page.
        /// </summary>
        public string CustomCSS
        {
            get { return customCSS; }
            set { customCSS = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the scheme served by the data sources of the sessions
        /// (for example asset://host/path). The default is "asset".
        /// </summary>
        public string AssetProtocol
        {
            get { return assetProtocol; }
            set
            {
                if (String.IsNullOrWhiteSpace(value))
                    throw new ArgumentNullException("value");

                assetProtocol = value.Trim().ToLowerInvariant();
            }
        }

        /// <summary>
        /// Gets or sets extra command-line switches passed to the core.
        /// </summary>
        public string[] AdditionalOptions
        {
            get { return additionalOptions; }
            set { additionalOptions = value ?? new string[0]; }
        }

        /// <summary>
        /// Gets or sets the interval, in milliseconds, at which the core is updated
        /// automatically. The default is 20.
        /// </summary>
        public int AutoUpdatePeriod
        {
            get { return autoUpdatePeriod; }
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("value");

                autoUpdatePeriod = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a copy of this configuration, so that the running core keeps the settings it
        /// was started with when the caller's instance changes.
        /// </summary>
        internal WebConfig Clone()
        {
            WebConfig copy = (WebConfig)this.MemberwiseClone();
            copy.additionalOptions = (string[])additionalOptions.Clone();
            return copy;
        }
        #endregion
    }

    /// <summary>
    /// Wraps the native configuration object handed to the core when it starts.
    /// </summary>
    internal class WebConfigImpl : NativeViewModel
    {
        #region Constructors
        /// <summary>
        /// Creates a native configuration holding the native defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebConfigImpl()
            : base(NativeMethods.new_WebConfig(), true)
        {
        }

        /// <summary>
        /// Creates a native configuration filled from <paramref name="config"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebConfigImpl(WebConfig config)
            : this()
        {
            if (config == null)
                throw new ArgumentNullException("config");

            LogLevel = config.LogLevel;
            LogPath = config.LogPath;
            PackagePath = config.PackagePath;
            PluginPath = config.PluginsPath;
            ChildProcessPath = config.ChildProcessPath;
            UserAgent = config.UserAgent;
            RemoteDebuggingPort = config.RemoteDebuggingPort;
            RemoteDebuggingHost = config.RemoteDebuggingHost;
            ReduceMemoryUsageOnNavigation = config.ReduceMemoryUsageOnNavigation;
            UserScript = config.UserScript;
            CustomCSS = config.CustomCSS;
            AssetProtocol = config.AssetProtocol;
            SetAdditionalOptions(config.AdditionalOptions);
        }
        #endregion

        #region Overrides
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void OnDelete(bool isDisposing)
        {
            // On finalization an empty pointer is passed instead of the live one.
            NativeMethods.delete_WebConfig(isDisposing ? (HandleRef)CPtr : CPtr.GetEmpty());
        }
        #endregion

        #region Properties
        public LogLevel LogLevel
        {
            get { return (LogLevel)NativeMethods.WebConfig_log_level_get(CPtr); }
            set { NativeMethods.WebConfig_log_level_set(CPtr, (int)value); }
        }

        public string PackagePath
        {
            get { return NativeMethods.WebConfig_package_path_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebConfig_package_path_set(CPtr, value ?? String.Empty); }
        }

        public string PluginPath
        {
            get { return NativeMethods.WebConfig_plugin_path_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebConfig_plugin_path_set(CPtr, value ?? String.Empty); }
        }

        public string LogPath
        {
            get { return NativeMethods.WebConfig_log_path_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebConfig_log_path_set(CPtr, value ?? String.Empty); }
        }

        public string ChildProcessPath
        {
            get { return NativeMethods.WebConfig_child_process_path_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebConfig_child_process_path_set(CPtr, value ?? String.Empty); }
        }

        public string UserAgent
        {
            get { return NativeMethods.WebConfig_user_agent_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebConfig_user_agent_set(CPtr, value ?? String.Empty); }
        }

        public int RemoteDebuggingPort
        {
            get { return NativeMethods.WebConfig_remote_debugging_port_get(CPtr); }
            set { NativeMethods.WebConfig_remote_debugging_port_set(CPtr, value); }
        }

        public string RemoteDebuggingHost
        {
            get { return NativeMethods.WebConfig_remote_debugging_host_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebConfig_remote_debugging_host_set(CPtr, value ?? String.Empty); }
        }

        public bool ReduceMemoryUsageOnNavigation
        {
            get { return NativeMethods.WebConfig_reduce_memory_usage_on_navigation_get(CPtr); }
            set { NativeMethods.WebConfig_reduce_memory_usage_on_navigation_set(CPtr, value); }
        }

        public string UserScript
        {
            get { return NativeMethods.WebConfig_user_script_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebConfig_user_script_set(CPtr, value ?? String.Empty); }
        }

        /// <summary>
        /// The style sheet applied to every page (the native user style sheet).
        /// </summary>
        public string CustomCSS
        {
            get { return NativeMethods.WebConfig_user_stylesheet_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebConfig_user_stylesheet_set(CPtr, value ?? String.Empty); }
        }

        public string AssetProtocol
        {
            get { return NativeMethods.WebConfig_asset_protocol_get(CPtr) ?? String.Empty; }
            set { NativeMethods.WebConfig_asset_protocol_set(CPtr, value ?? String.Empty); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies the options into a temporary native string array; the native setter copies the
        /// array, so it is deleted right after.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAdditionalOptions(string[] options)
        {
            IntPtr array = NativeMethods.new_WebStringArray_0();

            try
            {
                HandleRef arrayRef = new HandleRef(this, array);

                if (options != null)
                {
                    foreach (string option in options)
                    {
                        if (!String.IsNullOrEmpty(option))
                            NativeMethods.WebStringArray_Push(arrayRef, option);
                    }
                }

                NativeMethods.WebConfig_additional_options_set(CPtr, array);
            }
            finally
            {
                NativeMethods.delete_WebStringArray(new HandleRef(this, array));
            }
        }
        #endregion
    }
}
