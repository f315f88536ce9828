using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;
using Awesomium.Core;

namespace Awesomium.Core.Data {
    /// <summary>
    /// This class handles requests for the inspector resources.
    /// </summary>
    internal class InspectorDataSource : DataPakSource {
        #region Constants

        /// <summary>
        /// Specifies the name of the .PAK archive containing the resources for
        /// the WebInspector.
        /// </summary>
        internal const String INSPECTOR_PAK = "inspector.pak";

        #endregion

        #region Public Constructors

        /// <summary>
        /// Creates a new instance of InspectorDataSource.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public InspectorDataSource(String inspector_path)
            : base(inspector_path) { }

        #endregion

        #region Public Static Properties

        /// <summary>
        /// The URL is built lazily on first access and cached for the process lifetime. Changes to
        /// AssetProtocol after the first access are not reflected. The null check is not
        /// synchronized, so concurrent first calls may each build an equal instance.
        /// </summary>
        private static WebURL _initializeRequest = null;
        /// <summary>
        /// Gets the WebURL used to request the host initializer resource.
        /// </summary>
        public static WebURL InitializeRequestHost {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                if (_initializeRequest == null)
                    _initializeRequest = (WebURL)String.Format("{0}://{1}/initialize.html",
                        WebCore.Configuration.AssetProtocol, "devtools").ToUri();
                return _initializeRequest;
            }
        }

        private static WebURL _updateRequest = null;
        /// <summary>
        /// Gets the WebURL used to request the host update resource.
        /// </summary>
        public static WebURL UpdateRequestHost {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                if (_updateRequest == null)
                    _updateRequest = (WebURL)(String.Format("{0}://{1}/update.html",
                        WebCore.Configuration.AssetProtocol, "devtools")).ToUri();
                return _updateRequest;
            }
        }

        private static WebURL _closeRequest = null;
        /// <summary>
        /// Gets the WebURL used to request the host close resource.
        /// </summary>
        public static WebURL CloseRequestHost {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                if (_closeRequest == null)
                    _closeRequest = (WebURL)String.Format("{0}://{1}/close.html",
                        WebCore.Configuration.AssetProtocol, 
                        "devtools").ToUri();
                return _closeRequest;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// See DataSource#OnRequest
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void OnRequest(DataSourceRequest request) {

            // Prefix match, not equality, so these requests still match when a query string or
            // fragment follows the page name. The initialize and update pages both get the same
            // init script.
            if (request.Url.OriginalString.StartsWithString(InitializeRequestHost.OriginalString) ||
                request.Url.OriginalString.StartsWithString(UpdateRequestHost.OriginalString)) {
                /*
                    DevTools expects the host to provide these resources. We serve
                    our own DevTools initialization script instead.
                 */
                byte[] data = Encoding.UTF8.GetBytes(CoreResources.JS_DevToolsInit);

                // The size in bytes of one byte element times the count, so it equals data.Length.
                // If the script is empty, data[0] throws IndexOutOfRangeException before any
                // memory is allocated.
                int size = Marshal.SizeOf(data[0]) * data.Length;
                IntPtr buffer = Marshal.AllocHGlobal(size);

                try {
                    Marshal.Copy(data, 0, buffer, data.Length);
                    DataSourceResponse response = new DataSourceResponse {
                        Buffer = buffer,
                        Size = (UInt32)size
                    };

                    SendResponse(request, response);
                } catch (Exception e) {
                    // Any failure while copying or sending is reported as a failed request rather
                    // than left unanswered, then logged.
                    SendRequestFailed(request);
                    AweDebug.LogException(e);
                } finally {
                    // The unmanaged buffer is freed as soon as SendResponse returns, on success
                    // and on failure alike. That is only sound if SendResponse consumes or copies
                    // the bytes before returning, so the buffer must not be handed anywhere that
                    // keeps it.
                    Marshal.FreeHGlobal(buffer);
                }

                // Handled requests return here so they never reach the .pak lookup in the base
                // class.
                return;
            } else if (request.Url.OriginalString.StartsWithString(CloseRequestHost.OriginalString)) {
                /*
                    DevTools has requested to close the window. We serve our own
                    DevTools close script.
                 */
                byte[] data = Encoding.UTF8.GetBytes(CoreResources.JS_DevToolsClose);

                // The same layout as the initialize branch: one byte per element, and an empty
                // script throws before allocating.
                int size = Marshal.SizeOf(data[0]) * data.Length;
                IntPtr buffer = Marshal.AllocHGlobal(size);

                try {
                    Marshal.Copy(data, 0, buffer, data.Length);
                    DataSourceResponse response = new DataSourceResponse {
                        Buffer = buffer,
                        Size = (UInt32)size
                    };

                    SendResponse(request, response);
                } catch (Exception e) {
                    SendRequestFailed(request);
                    AweDebug.LogException(e);
                } finally {
                    Marshal.FreeHGlobal(buffer);
                }

                return;
            }

            /*
                Pass the request back to DevTools. DevTools will try to find its
                own resources in the .pak file bundled with this plug-in.
             */
            base.OnRequest(request);
        }

        
        #endregion
    }
}
