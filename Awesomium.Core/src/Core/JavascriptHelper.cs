/*
 * Connects one web view's page script to the .NET host. Register creates a global object and a
 * child object inside it, attaches named custom methods (some only when a session preference
 * allows them), sets the view identifier on the child and runs a startup script. Page calls come
 * back through OnMethodCall, which ignores calls from other views and dispatches by method name to
 * private handlers: window opening, dialogs, logging, application and view data, messages,
 * listeners and anonymous host callbacks. The page's HTML report installs a JIFDelegate, and
 * unload drops it; its script global becomes the event environment and its presence marks the
 * helper as connected. Async variants answer by calling a script function they were given instead
 * of setting the return value, and Dispose clears the delegate, view, listener and registration
 * state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Awesomium.Core.Data;

namespace Awesomium.Core
{
    /// <summary>
    /// One instance serves the single view given to its constructor and holds that view's
    /// registration flag, remote id, current selection and delegate.
    /// </summary>
    internal class JavascriptHelper : IDisposable
    {
        #region Members

        #region Properties

        /// <summary>
        /// Gets the javascript that registers the window handlers.
        /// </summary>
        /// <value>The JS window handlers.</value>
        public static string JSWindowHandlers
            => string.Format(Utilities.MinifyJavascript(CoreResources.JS_OSMJIF), EXTERN_OBJECT, AWE_OBJECT,
                CultureInfo.CurrentUICulture.Name ?? DEFAULT_CULTURE,
                "1.7.5.1",
                Utilities.ToJavascriptString(WebViewEventType.None),
                PROP_IDENTIFIER, string.Empty, string.Empty, string.Empty,
                string.Empty, CALLBACK_OPEN, CALLBACK_CLOSE, CALLBACK_ALERT,
                CALLBACK_CONFIRM, CALLBACK_PROMPT, CALLBACK_UNLOAD,
                CALLBACK_HTML, CALLBACK_SELECTION, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, CALLBACK_LOG, CALLBACK_MINIMIZE, CALLBACK_MAXIMIZE,
                CALLBACK_RESTORE, CALLBACK_EXIT, CALLBACK_INFO,
                CALLBACK_INFO_ASYNC, CALLBACK_REGISTER_PDF, CALLBACK_VIEWS,
                CALLBACK_VIEWS_ASYNC, CALLBACK_ADD_LISTENER,
                CALLBACK_REMOVE_LISTENER, CALLBACK_VIEW, CALLBACK_VIEW_ASYNC,
                CALLBACK_MESSAGE, CALLBACK_MESSAGE_ASYNC, CALLBACK_ANONYMOUS,
                CALLBACK_ANONYMOUS_ASYNC, string.Empty, string.Empty,
                CALLBACK_VIEW_GET_SOURCE, CALLBACK_VIEW_SET_SOURCE,
                CALLBACK_VIEW_ADD_LISTENER, CALLBACK_VIEW_REMOVE_LISTENER,
                CALLBACK_VIEW_INFO, CALLBACK_VIEW_INFO_ASYNC, CALLBACK_VIEW_LIVE,
                CALLBACK_VIEW_EXECUTE, string.Empty, string.Empty);

        #endregion Properties

        #region Fields

        /// <summary>
        /// The internal C# - Javascript bridge.
        /// </summary>
        public const string JAVASCRIPT_REQUEST = "JAVASCRIPT_REQUEST";


        /// <summary>
        /// The extern object.
        /// </summary>
        public const string EXTERN_OBJECT = "internal";


        /// <summary>
        /// The awesomium object.
        /// </summary>
        public const string AWE_OBJECT = "internal.awesomium";


        /// <summary>
        /// The default culture.
        /// </summary>
        public const string DEFAULT_CULTURE = "en-US";


        /// <summary>
        /// The property identifier.
        /// </summary>
        public const string PROP_IDENTIFIER = "identifier";



        /// <summary>
        /// The window open.
        /// </summary>
        public const string CALLBACK_OPEN = "windowOpen";


        /// <summary>
        /// The window close.
        /// </summary>
        public const string CALLBACK_CLOSE = "windowClose";


        /// <summary>
        /// The window alert.
        /// </summary>
        public const string CALLBACK_ALERT = "windowAlert";


        /// <summary>
        /// The window confirm.
        /// </summary>
        public const string CALLBACK_CONFIRM = "windowConfirm";


        /// <summary>
        /// The window prompt.
        /// </summary>
        public const string CALLBACK_PROMPT = "windowPrompt";


        /// <summary>
        /// The window unload.
        /// </summary>
        public const string CALLBACK_UNLOAD = "windowUnload";


        /// <summary>
        /// The window HTML.
        /// </summary>
        public const string CALLBACK_HTML = "windowHTML";


        /// <summary>
        /// The window selection.
        /// </summary>
        public const string CALLBACK_SELECTION = "selectionChanged";


        /// <summary>
        /// The app log.
        /// </summary>
        public const string CALLBACK_LOG = "appLog";


        /// <summary>
        /// The app minimize.
        /// </summary>
        public const string CALLBACK_MINIMIZE = "appMinimize";


        /// <summary>
        /// The app maximize.
        /// </summary>
        public const string CALLBACK_MAXIMIZE = "appMaximize";


        /// <summary>
        /// The app restore.
        /// </summary>
        public const string CALLBACK_RESTORE = "appRestore";

        /// <summary>
        /// The app exit.
        /// </summary>
        public const string CALLBACK_EXIT = "appExit";


        /// <summary>
        /// The application information.
        /// </summary>
        public const string CALLBACK_INFO = "appInfo";


        /// <summary>
        /// The application information (async).
        /// </summary>
        public const string CALLBACK_INFO_ASYNC = "appInfoAsync";


        /// <summary>
        /// The pdf javascript registration.
        /// </summary>
        public const string CALLBACK_REGISTER_PDF = "registerPDF";


        /// <summary>
        /// Get all webviews.
        /// </summary>
        public const string CALLBACK_VIEWS = "getViews";


        /// <summary>
        /// Get all webviews (async).
        /// </summary>
        public const string CALLBACK_VIEWS_ASYNC = "getViewsAsync";


        /// <summary>
        /// Add a global event listener.
        /// </summary>
        public const string CALLBACK_ADD_LISTENER = "addGlobalEventListener";


        /// <summary>
        /// Remove a global event listener.
        /// </summary>
        public const string CALLBACK_REMOVE_LISTENER = "removeGlobalEventListener";


        /// <summary>
        /// Get a webview.
        /// </summary>
        public const string CALLBACK_VIEW = "getView";


        /// <summary>
        /// Get a webview (async).
        /// </summary>
        public const string CALLBACK_VIEW_ASYNC = "getViewAsync";


        /// <summary>
        /// Send a message to other webview objects.
        /// </summary>
        public const string CALLBACK_MESSAGE = "sendMessage";


        /// <summary>
        /// Send a message to other webview objects (async).
        /// </summary>
        public const string CALLBACK_MESSAGE_ASYNC = "sendMessageAsync";


        /// <summary>
        /// Invoke an anonymous function.
        /// </summary>
        public const string CALLBACK_ANONYMOUS = "triggerAnonymous";


        /// <summary>
        /// Invoke an anonymous function (async).
        /// </summary>
        public const string CALLBACK_ANONYMOUS_ASYNC = "triggerAnonymousAsync";


        /// <summary>
        /// Get the source of a webview.
        /// </summary>
        public const string CALLBACK_VIEW_GET_SOURCE = "viewGetSource";


        /// <summary>
        /// Set the source of a webview.
        /// </summary>
        public const string CALLBACK_VIEW_SET_SOURCE = "viewSetSource";


        /// <summary>
        /// Add a view listener.
        /// </summary>
        public const string CALLBACK_VIEW_ADD_LISTENER = "viewAddEventListener";


        /// <summary>
        /// Remove a view listener.
        /// </summary>
        public const string CALLBACK_VIEW_REMOVE_LISTENER = "viewRemoveEventListener";


        /// <summary>
        /// Get webview information.
        /// </summary>
        public const string CALLBACK_VIEW_INFO = "viewGetInfo";


        /// <summary>
        /// Get webview information (async).
        /// </summary>
        public const string CALLBACK_VIEW_INFO_ASYNC = "viewGetInfoAsync";


        /// <summary>
        /// Check if a webview is live.
        /// </summary>
        public const string CALLBACK_VIEW_LIVE = "viewIsLive";

        /// <summary>
        /// Execute javascript in a webview.
        /// </summary>
        public const string CALLBACK_VIEW_EXECUTE = "viewExecuteJavascript";

        /// <summary>
        /// The core information.
        /// </summary>
        public const string INFO_CORE = "webCoreStatus";


        /// <summary>
        /// The uptime information.
        /// </summary>
        public const string INFO_UPTIME = "uptime";


        /// <summary>
        /// The webviews information.
        /// </summary>
        public const string INFO_VIEW_COUNT = "webViewsCount";


        /// <summary>
        /// The webview information.
        /// </summary>
        public const string INFO_VIEW = "webViewType";


        /// <summary>
        /// The webviewid information.
        /// </summary>
        public const string INFO_VIEW_ID = "webViewId";


        /// <summary>
        /// The webview kind information.
        /// </summary>
        public const string INFO_VIEW_KIND = "webViewKind";


        /// <summary>
        /// The surface information.
        /// </summary>
        public const string INFO_SURFACE = "surfaceType";


        /// <summary>
        /// The session information.
        /// </summary>
        public const string INFO_SESSION = "sessionType";


        /// <summary>
        /// The technology information.
        /// </summary>
        public const string INFO_TECHNOLOGY = "technology";


        /// <summary>
        /// The window information.
        /// </summary>
        public const string INFO_WINDOW = "windowStatus";


        /// <summary>
        /// The application name.
        /// </summary>
        public const string INFO_APP_NAME = "applicationName";


        /// <summary>
        /// The application vendor.
        /// </summary>
        public const string INFO_APP_VENDOR = "applicationVendor";


        /// <summary>
        /// The application version.
        /// </summary>
        public const string INFO_APP_VERSION = "applicationVersion";


        /// <summary>
        /// The webview type.
        /// </summary>
        public const string VIEW_TYPE = "type";


        /// <summary>
        /// The webview id.
        /// </summary>
        public const string VIEW_ID = "identifier";


        /// <summary>
        /// The transparent property.
        /// </summary>
        public const string VIEW_TRANSPARENT = "transparent";


        /// <summary>
        /// The kind property.
        /// </summary>
        public const string VIEW_KIND = "kind";


        /// <summary>
        /// The javascript property.
        /// </summary>
        public const string VIEW_JAVASCRIPT = "javascript";


        /// <summary>
        /// The source view property.
        /// </summary>
        public const string VIEW_SOURCE_VIEW = "isSourceView";


        /// <summary>
        /// The width property.
        /// </summary>
        public const string VIEW_WIDTH = "width";


        /// <summary>
        /// The height property.
        /// </summary>
        public const string VIEW_HEIGHT = "height";


        /// <summary>
        /// The loading property.
        /// </summary>
        public const string VIEW_LOADING = "loading";


        /// <summary>
        /// The live property.
        /// </summary>
        public const string VIEW_LIVE = "live";

        /// <summary>
        /// The crashed property.
        /// </summary>
        public const string VIEW_CRASHED = "crashed";

        /// <summary>
        /// The rendering property.
        /// </summary>
        public const string VIEW_RENDERING = "rendering";


        /// <summary>
        /// The zoom property.
        /// </summary>
        public const string VIEW_ZOOM = "zoom";


        /// <summary>
        /// The title property.
        /// </summary>
        public const string VIEW_TITLE = "title";


        /// <summary>
        /// The webview source property.
        /// </summary>
        public const string VIEW_SOURCE = "source";


        /// <summary>
        /// The focus property.
        /// </summary>
        public const string VIEW_FOCUS = "focusedElementType";


        /// <summary>
        /// The id property.
        /// </summary>
        public const string PROP_ID = "id";


        #endregion

        /// <summary>
        /// Minified once in the static constructor. DOMInitialize runs initScript, while Register
        /// and JIFInitialize both run appInitScript.
        /// </summary>
        static string initScript;
        static string appInitScript;
        /// <summary>
        /// Shared dictionary that is never filled, used by WindowOpen when no feature string is
        /// given. WindowOpen copies whatever dictionary it chose before passing it on, so listeners
        /// never receive this shared instance.
        /// </summary>
        static IDictionary<string, string> emptyFeatures;

        /// <summary>
        /// The same object as listener, seen through a different interface. Both fields become null
        /// in OnDispose, so handlers reached after Dispose have no view to act on.
        /// </summary>
        IWebViewInternal webView;
        IWebViewListener listener;
        /// <summary>
        /// Filled in by the selectionChanged case of OnMethodCall and reset to Selection.Empty by
        /// ClearSelection.
        /// </summary>
        Selection selection;
        /// <summary>
        /// Created by WindowHTML from the page object it is given, and disposed on unload, on
        /// replacement and in OnDispose. While it is non-null, IsConnected is true and async
        /// handlers use its global as the event environment.
        /// </summary>
        JIFDelegate jifDelegate;
        /// <summary>
        /// Becomes true only as the last step of a successful Register. IsJIFObject checks it
        /// first, so a remote id stored by an attempt that later threw is never matched.
        /// </summary>
        bool isRegistered;
        /// <summary>
        /// Remote id of the child object created in Register; IsJIFObject compares incoming objects
        /// and ids against it.
        /// </summary>
        uint remoteObjectId;
        /// <summary>
        /// Scratch list shared by GetViews and ConvertArguments. Each borrows it through
        /// Utilities.GetList and returns it through ReleaseListAndReturnArray, both passing the
        /// field by ref.
        /// </summary>
        List<JSValue> valueList;

        bool isDisposed;


        #endregion Members

        #region Constructor / Destructor

        /// <summary>
        /// A static constructor runs once for the type, so both scripts are minified once no matter
        /// how many views create helpers.
        /// </summary>
        static JavascriptHelper()
        {
            initScript = Utilities.MinifyJavascript(CoreResources.JS_OSMJIF_Init);
            appInitScript = Utilities.MinifyJavascript(CoreResources.JS_OSMJIF_AppInit);
            emptyFeatures = new Dictionary<string, string>();
        }

        /// <summary>
        /// Initializes an instance of the JavascriptHelper class.
        /// </summary>
        /// <param name="parent">The parent web view.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JavascriptHelper(IWebViewInternal parent)
        {
            this.webView = parent;
            // The explicit cast throws InvalidCastException when parent does not implement
            // IWebViewListener, so construction fails for such a view instead of failing later in
            // a handler.
            this.listener = (IWebViewListener)parent;
        }

        #endregion

        /// <summary>
        /// Registers the JS V8 object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Register()
        {
            // Makes Register run once after it succeeds. Any early return or exception below
            // leaves the flag false, so a later call tries the whole setup again.
            if (isRegistered) return;

            try
            {
                // Without a native instance or with scripting turned off nothing can be created;
                // return without marking the helper registered.
                if (webView.Instance.IsEmpty || !webView.IsJavascriptEnabled)
                    return;

                AweDebug.Print("Registering Javascript Callbacks");

                // The outer object is created before the child, whose name starts with the outer
                // object's name. The using blocks dispose these managed wrappers at the end of
                // setup, which is why the child's remote id is copied into a field first.
                using (var jsObj = (JSObject)webView.CreateGlobalJavascriptObject(EXTERN_OBJECT))
                {
                    if (jsObj == null)
                        return;

                    using (var awe = (JSObject)webView.CreateGlobalJavascriptObject(AWE_OBJECT))
                    {
                        if (awe == null)
                            return;

                        // Stored before any method is attached; IsJIFObject ignores it until
                        // isRegistered is set at the end.
                        remoteObjectId = awe.RemoteId;

                        // Preferences are read once here. Each gated block below attaches its
                        // names only when its flag is set, and OnMethodCall does not check these
                        // flags again, so this is the only place they take effect.
                        var prefs = webView.WebSession.Preferences;

                        // The boolean is passed per name exactly as written. In every sync/async
                        // pair below the synchronous name gets true and its Async partner gets
                        // false; keep that pattern when adding a pair.
                        awe.SetCustomMethod(CALLBACK_OPEN, true);
                        awe.SetCustomMethod(CALLBACK_CLOSE, false);
                        awe.SetCustomMethod(CALLBACK_ALERT, true);

                        awe.SetCustomMethod(CALLBACK_CONFIRM, true);
                        awe.SetCustomMethod(CALLBACK_PROMPT, true);
                        awe.SetCustomMethod(CALLBACK_UNLOAD, true);

                        awe.SetCustomMethod(CALLBACK_HTML, false);
                        awe.SetCustomMethod(CALLBACK_SELECTION, false);


                        awe.SetCustomMethod(CALLBACK_LOG, false);

                        awe.SetCustomMethod(CALLBACK_MINIMIZE, true);

                        awe.SetCustomMethod(CALLBACK_MAXIMIZE, true);
                        awe.SetCustomMethod(CALLBACK_RESTORE, true);

                        awe.SetCustomMethod(CALLBACK_EXIT, true);

                        // JavascriptApplicationInfo gates both appInfo and appInfoAsync together.
                        if (prefs.JavascriptApplicationInfo)
                        {
                            awe.SetCustomMethod(CALLBACK_INFO, true);
                            awe.SetCustomMethod(CALLBACK_INFO_ASYNC, false);
                        }

                        awe.SetCustomMethod(CALLBACK_REGISTER_PDF, false);

                        // JavascriptViews gates the view list and the single-view lookups, in both
                        // their sync and async forms.
                        if (prefs.JavascriptViews)
                        {
                            awe.SetCustomMethod(CALLBACK_VIEWS, true);
                            awe.SetCustomMethod(CALLBACK_VIEWS_ASYNC, false);

                            awe.SetCustomMethod(CALLBACK_VIEW, true);
                            awe.SetCustomMethod(CALLBACK_VIEW_ASYNC, false);
                        }

                        // JavascriptGlobalEvents gates adding and removing global listeners; both
                        // are attached so a listener that was added can also be removed.
                        if (prefs.JavascriptGlobalEvents)
                        {
                            awe.SetCustomMethod(CALLBACK_ADD_LISTENER, false);
                            awe.SetCustomMethod(CALLBACK_REMOVE_LISTENER, false);
                        }

                        awe.SetCustomMethod(CALLBACK_MESSAGE, true);
                        awe.SetCustomMethod(CALLBACK_MESSAGE_ASYNC, false);

                        awe.SetCustomMethod(CALLBACK_ANONYMOUS, true);
                        awe.SetCustomMethod(CALLBACK_ANONYMOUS_ASYNC, false);

                        awe.SetCustomMethod(CALLBACK_VIEW_GET_SOURCE, true);

                        // Changing another view's source is attached only when
                        // JavascriptViewChangeSource is set. viewGetSource above is attached every
                        // time.
                        if (prefs.JavascriptViewChangeSource)
                            awe.SetCustomMethod(CALLBACK_VIEW_SET_SOURCE, true);

                        // JavascriptViewEvents gates the per-view listener pair, which
                        // OnMethodCall routes to ViewAddEventListener and ViewRemoveEventListener.
                        if (prefs.JavascriptViewEvents)
                        {
                            awe.SetCustomMethod(CALLBACK_VIEW_ADD_LISTENER, false);
                            awe.SetCustomMethod(CALLBACK_VIEW_REMOVE_LISTENER, false);
                        }

                        awe.SetCustomMethod(CALLBACK_VIEW_INFO, true);
                        awe.SetCustomMethod(CALLBACK_VIEW_INFO_ASYNC, false);

                        awe.SetCustomMethod(CALLBACK_VIEW_LIVE, true);

                        // Running script in another view is attached only when
                        // JavascriptViewExecute is set.
                        if (prefs.JavascriptViewExecute)
                            awe.SetCustomMethod(CALLBACK_VIEW_EXECUTE, true);

                        // Sets the identifier property on the child object to this view's
                        // Identifier. The view handlers below look views up by numeric ids of this
                        // kind through WebCore.Views.GetById.
                        awe[PROP_IDENTIFIER, true] = (JSValue)webView.Identifier;

                        // Runs only after every custom method and the identifier are in place, so
                        // the startup script sees the complete set.
                        NativeMethods.WebView_ExecuteJavascript(
                            (HandleRef)webView.Instance, appInitScript, string.Empty);

                        // Reached only when both objects were created and no step threw.
                        isRegistered = true;
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and not rethrown. isRegistered stays false, so the next
                // Register call repeats the setup.
                AweDebug.LogException(exception);
            }
        }


        /// <summary>
        /// Used to refresh the Awesomium object when navigating to a new page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DOMInitialize()
        {
            // With no native instance there is nothing to run the script in, so leave quietly.
            if (webView.Instance.IsEmpty)
            {
                return;
            }
            else if (webView.IsJavascriptEnabled)
            {
                // Runs initScript in the current page. It does not read or change isRegistered or
                // remoteObjectId.
                NativeMethods.WebView_ExecuteJavascript((HandleRef)webView.Instance, initScript, string.Empty);
            }
        }

        /// <summary>
        /// Runs appInitScript again, the same script Register finishes with, without recreating the
        /// global objects or reattaching methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void JIFInitialize()
        {
            if (webView.Instance.IsEmpty)
            {
                return;
            }
            else if (webView.IsJavascriptEnabled)
            {
                NativeMethods.WebView_ExecuteJavascript((HandleRef)webView.Instance, appInitScript, string.Empty);
            }
        }


        /// <summary>
        /// Determines whether the specified object is a valid JIF object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>True if valid, false otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsJIFObject(JSObject obj)
        {
            // Worked case: once Register has stored remote id 42, an object whose RemoteId is 42
            // matches and any other does not. Before Register, or after Dispose clears the flag,
            // every object and null give false.
            if (!this.isRegistered) return false;
            else if (obj == null) return false;
            else return obj.RemoteId == this.remoteObjectId;
        }
        /// <summary>
        /// Determines whether the remote object with the specified id is a valid JIF object.
        /// </summary>
        /// <param name="remoteId">The remote id of the object.</param>
        /// <returns>True if valid, false otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsJIFObject(uint remoteId)
        {
            // Same rule as the JSObject overload, applied to a raw id such as one carried in an
            // event.
            if (!this.isRegistered)
                return false;

            return remoteId == remoteObjectId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearSelection()
        {
            // The selection is reset before the event fires, so listeners see an empty selection.
            // After Dispose webView is null, the as-cast yields null and no event fires.
            this.selection = Selection.Empty;

            var view = this.webView as IWebViewListener;
            if (view != null)
            {
                WebViewListener.FireEvent(view, new WebSelectionEventArgs(selection));
            }
        }
        #region Calls

        /// <summary>
        /// Expects up to three page arguments: [0] URL, [1] window name, [2] comma-separated
        /// feature string. Any exception is caught and reported to the page as false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void WindowOpen(JavascriptMethodEventArgs args)
        {
            try
            {
                IDictionary<string, string> features;

                // Worked example: "width=300, height=200,resizable" splits into "width=300", "
                // height=200" and "resizable". These become width→300, height→200 and resizable→1;
                // a feature with no '=' gets "1". Duplicate names keep their first entry. However,
                // grouping uses the untrimmed name, so " width" and "width" survive as separate
                // groups, collide after Trim, and ToDictionary throws into the catch.
                if (args.Arguments.Length >= 3 && (bool)args.Arguments[2])
                {
                    features = args.Arguments[2].ToString()
                        .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(a => a.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries))
                        .GroupBy(a => a[0])
                        .Select(group => group.First())
                        .ToDictionary(a => a[0].Trim(), a => a.Length > 1 ? a[1].Trim() : "1");
                }
                else
                {
                    features = emptyFeatures;
                }

                // The JSValue && short-circuits, so Arguments[0] is only read when at least one
                // argument exists. A falsy first argument gives no URL.
                bool hasUrl = (JSValue)(args.Arguments.Length >= 1) && args.Arguments[0];
                // The current Source is passed to Utilities.ToUri along with the page string; with
                // no URL argument the specs carry null.
                Uri url = hasUrl ? Utilities.ToUri(args.Arguments[0].ToString(), webView.Source) : null;

                bool hasName = (JSValue)(args.Arguments.Length >= 2) && args.Arguments[1];
                string name = hasName ? (string)args.Arguments[1] : string.Empty;

                // Copying the dictionary means a listener never receives the shared emptyFeatures
                // instance and cannot fill it.
                var specs = new JSWindowOpenSpecs(url, name, new Dictionary<string, string>(features));
                listener.OnWindowOpen(specs);

                // true means the listener returned without throwing; the catch below sets false
                // instead.
                args.ReturnValue = (JSValue)true;
            }
            catch (Exception exception)
            {
                AweDebug.LogException(exception);

                args.ReturnValue = (JSValue)false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WindowUnload()
        {
            // The selection is cleared first, so listeners of the unload event already see an
            // empty selection.
            ClearSelection();

            // Dropping the delegate makes IsConnected false until the next windowHTML call
            // installs a new one, so async calls in between run without an environment.
            if (jifDelegate != null)
            {
                jifDelegate.Dispose();
                jifDelegate = null;
            }

            listener.OnWindowUnload(new WebViewEventArgs(WebViewEventType.WindowUnload));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        JavascriptDialogEventArgs ShowDialog(JSDialogFlags type, JavascriptMethodEventArgs args, string defaultPrompt = "")
        {
            // The first argument is the dialog text. With no arguments the message is empty and
            // the HasMessage flag is left off.
            string message = args.Arguments.Length > 0 ? (string)args.Arguments[0] : string.Empty;

            if (!string.IsNullOrEmpty(message))
            {
                // Example: an alert with "Saved" gets HasOKButton|HasMessage, while an alert with
                // "" keeps HasOKButton alone.
                type |= JSDialogFlags.HasMessage;
            }

            var dialogArgs = new JavascriptDialogEventArgs(type, message, defaultPrompt, listener.Source);
            // The same args object is returned, so callers read Cancel and Prompt as the handlers
            // left them once FireEvent returns.
            WebViewListener.FireEvent(listener, dialogArgs);

            return dialogArgs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void AppLog(JavascriptMethodEventArgs args)
        {
            // Info is the default when no second argument exists or it is not a string.
            LogSeverity _severity = LogSeverity.Info;

            if (args.Arguments.Length > 1 && args.Arguments[1].IsString)
            {
                // On a failed parse Enum.TryParse writes the enum's zero value into the out
                // variable, so an unknown name like "loud" replaces Info with that value. Matching
                // is case-sensitive.
                Enum.TryParse<LogSeverity>((string)args.Arguments[1], out _severity);
            }

            // Arguments[0] exists because OnMethodCall calls AppLog only when there is at least
            // one argument.
            AweDebug.Print((string)args.Arguments[0], _severity);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WindowHTML(JavascriptMethodEventArgs args)
        {
            // The previous delegate is disposed before being replaced, so each page report keeps a
            // single live delegate.
            if (jifDelegate != null)
            {
                jifDelegate.Dispose();
            }

            // Arguments: [0] page object for the new delegate, [1] HTML text, [2] state string.
            // OnMethodCall guarantees three arguments, but not their types.
            jifDelegate = new JIFDelegate((JSObject)args.Arguments[0]);

            string html = (string)args.Arguments[1];
            string state = (string)args.Arguments[2];

            // With a null state the delegate is still replaced, but no HTML or ready event fires.
            if (state == null)
                return;

            // The three accepted strings are the values of document.readyState. "loading" only
            // reports the HTML, and any other string is ignored.
            if (state == VIEW_LOADING)
            {
                listener.OnHTMLChanged(html);
            }
            else if (state == "interactive")
            {
                // "interactive" reports the HTML and then a Ready event, with the view's current
                // URL and the new delegate's global as environment.
                listener.OnHTMLChanged(html);

                var _args = new DocumentReadyEventArgs(
                    NativeMethods.WebView_url((HandleRef)((IWebView)listener).Instance), DocumentReadyState.Ready);
                _args.Environment = jifDelegate.GetGlobal();

                WebViewListener.FireEvent(listener, _args);
            }
            else if (state == "complete")
            {
                // "complete" does the same as interactive but fires DocumentReadyState.Loaded.
                listener.OnHTMLChanged(html);

                WebViewListener.FireEvent(listener, new DocumentReadyEventArgs(
                    NativeMethods.WebView_url((HandleRef)((IWebView)listener).Instance), DocumentReadyState.Loaded)
                { Environment = jifDelegate.GetGlobal() });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        JSObject GetAppInfo()
        {
            // Builds a fresh object every call, so values such as uptime and view count reflect
            // the moment of the request.
            var _result = new JSObject();

            _result[INFO_CORE] = (JSValue)WebCore.UpdateState.ToString();
            // TimeSpan "g" format: a core running 1 hour, 2 minutes and 3.5 seconds reports
            // "1:02:03.5", and a day count appears only once it is non-zero.
            _result[INFO_UPTIME] = (JSValue)(DateTime.Now - WebCore.StartTime).ToString("g");
            _result[INFO_VIEW_COUNT] = (JSValue)WebCore.Views.Count;
            // View is the webView field, so this reports the calling view's type name and
            // identifier, not another view's.
            _result[INFO_VIEW] = (JSValue)View.GetType().Name;
            _result[INFO_VIEW_ID] = (JSValue)View.Identifier;

            var _surface = View.Surface;
            // A view without a surface reports undefined rather than a type name.
            _result[INFO_SURFACE] = _surface == null ? JSValue.Undefined : new JSValue(_surface.GetType().Name);

            var _session = View.WebSession;
            // A session is shown as "OnDisk" or "InMemory" according to IsOnDisk, or undefined
            // when there is none.
            _result[INFO_SESSION] = _session == null ? JSValue.Undefined : new JSValue(_session.IsOnDisk ? "OnDisk" : "InMemory");

            // Two entries are read: [0] becomes the technology, and [1] becomes the window status,
            // which is undefined when empty.
            var technologyInfo = webView.GetTechnologyInfo();
            _result[INFO_TECHNOLOGY] = (JSValue)technologyInfo[0];
            _result[INFO_WINDOW] = string.IsNullOrEmpty(technologyInfo[1]) ? JSValue.Undefined : new JSValue(technologyInfo[1]);
            // The application fields start undefined and are overwritten below only when the entry
            // assembly supplies a non-empty value.
            _result[INFO_APP_NAME] = JSValue.Undefined;
            _result[INFO_APP_VENDOR] = JSValue.Undefined;
            _result[INFO_APP_VERSION] = JSValue.Undefined;

            try
            {
                // GetEntryAssembly returns null when the process was started from unmanaged code;
                // all three fields then stay undefined.
                var _entryAssembly = Assembly.GetEntryAssembly();
                if (_entryAssembly != null)
                {
                    // Only the first title attribute is read; an empty title leaves the name
                    // undefined.
                    object[] ca = _entryAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                    if (ca.Length > 0)
                    {
                        var titleAttribute = (AssemblyTitleAttribute)ca[0];
                        if (!string.IsNullOrEmpty(titleAttribute.Title))
                        {
                            _result[INFO_APP_NAME] = (JSValue)titleAttribute.Title;
                        }
                    }

                    ca = _entryAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                    if (ca.Length > 0)
                    {
                        var companyAttribute = (AssemblyCompanyAttribute)ca[0];
                        if (!string.IsNullOrEmpty(companyAttribute.Company))
                        {
                            _result[INFO_APP_VENDOR] = (JSValue)companyAttribute.Company;
                        }
                    }

                    var version = _entryAssembly.GetName().Version.ToString();
                    if (!string.IsNullOrEmpty(version))
                    {
                        _result[INFO_APP_VERSION] = (JSValue)version;
                    }
                }
            }
            catch
            {
                // Do nothing
            }

            // Exceptions in the reflection block are swallowed, so the caller still gets every
            // field set before the failure.
            return _result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void GetAppInfoAsync(JSObject method)
        {
            // A missing callback means nothing to answer; the data is not even built.
            if (method == null)
                return;

            var _sData = GetAppInfo();
            // Invoking "call" with the function itself first follows Function.prototype.call: the
            // function is used as this, and the info object becomes its first parameter.
            method.InvokeAsync("call", new JSValue[] { (JSValue)method, (JSValue)_sData });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void GetView(JavascriptMethodEventArgs args, bool useTask = false)
        {
            IWebView view = null;

            lock (WebCore.Views.SyncRoot)
            {
                // The id arrives as a script number and is cast to int. The lookup holds the view
                // collection's SyncRoot, the same lock taken by every other lookup here.
                view = WebCore.Views.GetById((int)args.Arguments[0]);
            }

            // An unknown id returns without setting ReturnValue, so the page gets whatever the
            // args held before.
            if (view == null)
                return;

            if (useTask)
            {
                // The async form answers through the callback in Arguments[1], which OnMethodCall
                // has checked is an object.
                GetViewAsync(view, (JSObject)args.Arguments[1]);
            }
            else
            {
                args.ReturnValue = (JSValue)GetViewData(view);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        JSObject GetViewData(IWebView view)
        {
            // Holds only fixed traits of the view; live state such as size, loading and title is
            // reported by GetViewInfo.
            var _data = new JSObject();

            _data[VIEW_ID] = (JSValue)view.Identifier;
            _data[VIEW_TYPE] = (JSValue)view.GetType().Name;
            _data[VIEW_TRANSPARENT] = (JSValue)view.IsTransparent;
            _data[VIEW_JAVASCRIPT] = (JSValue)view.IsJavascriptEnabled;
            _data[VIEW_SOURCE_VIEW] = (JSValue)view.IsSourceView;
            _data[VIEW_KIND] = (JSValue)view.ViewType.ToString();

            var _session = view.WebSession;
            // Uses the same OnDisk/InMemory/undefined rule as GetAppInfo.
            _data[INFO_SESSION] = _session == null ? JSValue.Undefined : new JSValue(_session.IsOnDisk ? "OnDisk" : "InMemory");

            return _data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        JSValue GetViews()
        {
            // Borrows the shared scratch list, which ConvertArguments also uses.
            var _result = Utilities.GetList<JSValue>(ref valueList);

            // SyncRoot is held for the whole enumeration, and GetViewData runs inside it for each
            // view.
            lock (WebCore.Views.SyncRoot)
            {
                foreach (IWebView view in WebCore.Views)
                {
                    JSObject _webObj = GetViewData(view);
                    _result.Add((JSValue)_webObj);
                }
            }

            // The list goes back to the field and the page receives a plain array with one object
            // per view; with no views the array is empty.
            return (JSValue)Utilities.ReleaseListAndReturnArray<JSValue>(_result, ref valueList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void GetViewsAsync(JSObject method)
        {
            // A null callback means nothing to answer, so the view list is never built.
            if (method == null)
                return;

            var _sData = GetViews();
            // GetViews already returns a JSValue, so it is passed as the callback's first
            // parameter without another conversion.
            method.InvokeAsync("call", new JSValue[] { (JSValue)method, _sData });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void GetViewAsync(IWebView view, JSObject callback)
        {
            // The view has already been found by GetView; only the callback is checked here.
            if (callback == null)
                return;

            var _sData = GetViewData(view);
            callback.InvokeAsync("call", new JSValue[] { (JSValue)callback, (JSValue)_sData });
        }

        /// <summary>
        /// Static because it uses only the view found by id and the given callback. Passing a
        /// callback turns the sync reply into an async one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void GetViewInfo(JavascriptMethodEventArgs args, JSObject _callback = null)
        {
            IWebView view = null;

            lock (WebCore.Views.SyncRoot)
            {
                view = WebCore.Views.GetById((int)args.Arguments[0]);
            }

            if (view == null)
                return;

            var _myData = new JSObject();
            _myData[VIEW_WIDTH] = (JSValue)view.Width;
            _myData[VIEW_HEIGHT] = (JSValue)view.Height;
            _myData[VIEW_LOADING] = (JSValue)view.IsLoading;
            _myData[VIEW_LIVE] = (JSValue)view.IsLive;
            _myData[VIEW_CRASHED] = (JSValue)view.IsCrashed;
            _myData[VIEW_RENDERING] = (JSValue)view.IsRendering;
            _myData[VIEW_ZOOM] = (JSValue)view.Zoom;
            _myData[VIEW_TITLE] = (JSValue)view.Title;
            _myData[VIEW_SOURCE] = (JSValue)view.Source.ToString();
            _myData[VIEW_FOCUS] = (JSValue)view.FocusedElementType.ToString();
            var _surface = view.Surface;
            _myData[INFO_SURFACE] = _surface == null ? JSValue.Undefined : new JSValue(_surface.GetType().Name);
            // Measured from the view's own CreationTime, using the same "g" format as the core
            // uptime.
            _myData[INFO_UPTIME] = (JSValue)(DateTime.Now - view.CreationTime).ToString("g");

            // Without a callback the data object becomes the direct return value of the page call.
            if (_callback == null)
            {
                args.ReturnValue = (JSValue)_myData;
                return;
            }

            // Answers through Function.prototype.call with the data object as the first parameter;
            // ReturnValue is left untouched.
            _callback.InvokeAsync("call", new JSValue[] { (JSValue)_callback, (JSValue)_myData });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ViewIsLive(JavascriptMethodEventArgs args)
        {
            IWebView view = null;

            lock (WebCore.Views.SyncRoot)
            {
                view = WebCore.Views.GetById((int)args.Arguments[0]);
            }

            // OnMethodCall has already set ReturnValue to false, so an unknown id reads as not
            // live.
            if (view == null)
                return;

            args.ReturnValue = (JSValue)view.IsLive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ViewGetSource(JavascriptMethodEventArgs args)
        {
            IWebView view = null;

            lock (WebCore.Views.SyncRoot)
            {
                view = WebCore.Views.GetById((int)args.Arguments[0]);
            }

            // Unlike the live check, no default return value is set before this call, so an
            // unknown id leaves ReturnValue as it was.
            if (view == null)
                return;

            args.ReturnValue = (JSValue)view.Source.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ViewSetSource(JavascriptMethodEventArgs args)
        {
            IWebView view = null;

            lock (WebCore.Views.SyncRoot)
            {
                view = WebCore.Views.GetById((int)args.Arguments[0]);
            }

            if (view == null)
                return;

            // Unlike WindowOpen, no base URI is passed to ToUri here. true is returned once Source
            // has been assigned; an unknown id keeps the false that OnMethodCall set.
            view.Source = Utilities.ToUri((string)args.Arguments[1]);
            args.ReturnValue = (JSValue)true;
        }

        /// <summary>
        /// Argument layout: [0] event type name, [1] id of the view to watch, [3] callback object.
        /// Arguments[2] is not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ViewAddEventListener(JavascriptMethodEventArgs args)
        {
            IWebView view = null;

            lock (WebCore.Views.SyncRoot)
            {
                view = WebCore.Views.GetById((int)args.Arguments[1]);
            }

            WebViewEventType type;

            // Enum.TryParse without ignoreCase is case-sensitive, so the name must match a
            // WebViewEventType member exactly; otherwise nothing is added.
            if (view == null || !Enum.TryParse<WebViewEventType>((string)args.Arguments[0], out type))
                return;

            // The entry is keyed by event type, the watched view's native handle, this view's
            // instance and the callback. Remove takes the same four values.
            WebViewListener.EventListeners.Add(
                type,
                (IntPtr)view.Instance,
                webView.Instance,
                (JSObject)args.Arguments[3]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ViewRemoveEventListener(JavascriptMethodEventArgs args)
        {
            IWebView view = null;

            lock (WebCore.Views.SyncRoot)
            {
                view = WebCore.Views.GetById((int)args.Arguments[1]);
            }

            WebViewEventType type;

            if (view == null || !Enum.TryParse<WebViewEventType>((string)args.Arguments[0], out type))
                return;

            // Removal needs the same type, view, owner and callback that were used when adding, or
            // it does not match the stored entry.
            WebViewListener.EventListeners.Remove(
                type,
                (IntPtr)view.Instance,
                webView.Instance,
                (JSObject)args.Arguments[3]);
        }

        /// <summary>
        /// Arguments: [0] target view id, [1] script text. OnMethodCall checks only that [1] is a
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ViewExecuteJavascript(JavascriptMethodEventArgs args)
        {
            IWebView view = null;

            lock (WebCore.Views.SyncRoot)
            {
                view = WebCore.Views.GetById((int)args.Arguments[0]);
            }

            if (view == null)
                return;

            view.ExecuteJavascript((string)args.Arguments[1]);
            // true means the script was handed to the view; an unknown id keeps the false that
            // OnMethodCall set.
            args.ReturnValue = (JSValue)true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnJavascriptRequest(IWebViewListener sender, JavascriptRequest code, JavascriptMethodEventArgs args)
        {
            // Arguments[0] is a target address string. OnMethodCall calls this only when at least
            // one argument exists.
            Uri _target = Utilities.ToUri((string)args.Arguments[0]);

            // The optional second argument is passed on as data, and JSValue.Null is used when it
            // is missing.
            JSValue data = args.Arguments.Length >= 2 ? args.Arguments[1] : JSValue.Null;

            var _args = new JavascriptRequestEventArgs(_target, code, data);
            WebViewListener.FireEvent(sender, _args);
            // The page learns whether any handler marked the request handled.
            args.ReturnValue = (JSValue)_args.Handled;
        }

        /// <summary>
        /// Arguments: [0] numeric callback id, [1] method name, [2] argument array. wait is true
        /// for the synchronous name and false for the Async one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void TriggerAnonymous(JavascriptMethodEventArgs args, bool wait)
        {
            // Anything other than an array in slot 2 is treated as no arguments.
            JSValue[] arguments = args.Arguments[2].IsArray
                ? (JSValue[])args.Arguments[2]
                : JSValue.EmptyArgs;

            // Script numbers arrive as doubles, so the id goes double→uint; for example 7.0
            // becomes 7u.
            var nArgs = new JavascriptMethodEventArgs((uint)(double)args.Arguments[0],
                (string)args.Arguments[1], arguments, wait);

            if (IsConnected)
            {
                // Only the async form gets the delegate's global as environment.
                if (!wait)
                {
                    nArgs.Environment = jifDelegate.GetGlobal();
                }

                // While connected, the view's handler runs through JavascriptExecutionContext with
                // the delegate; otherwise it is called directly.
                JavascriptExecutionContext.Execute<JavascriptMethodEventArgs>(new Action<JavascriptMethodEventArgs>(webView.OnJavascriptMethodCall), nArgs, jifDelegate);
            }
            else
            {
                webView.OnJavascriptMethodCall(nArgs);
            }

            // Only the synchronous form copies the handler's return value back to the page; the
            // async call returns nothing.
            if (wait)
            {
                args.ReturnValue = nArgs.ReturnValue;
            }
        }

        /// <summary>
        /// Each element is expected to be a two-item array [isJson, payload]; JSON payloads are
        /// parsed with JsonReader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        JSValue[] ConvertArguments(JSValue[] arguments)
        {
            var args = Utilities.GetList<JSValue>(ref this.valueList);

            for (int i = 0; i < arguments.Length; i++)
            {
                JSValue _arg = arguments[i];

                // Non-array elements are dropped, so later values shift left. Example:
                // [[true,'{"a":1}'], 5, [false,"x"]] gives [{a:1}, "x"].
                if (!_arg.IsArray)
                    continue;

                var pair = (JSValue[])_arg;
                bool isJson = (bool)pair[0];

                JSValue value = isJson ? JsonReader.ReadJson((string)pair[1]) : pair[1];
                args.Add(value);
            }

            // Returns an array and hands the shared list back to valueList.
            return Utilities.ReleaseListAndReturnArray<JSValue>(args, ref this.valueList);
        }

        /// <summary>
        /// Arguments: [0] message name, [1] array of [isJson, payload] pairs. The reply is a
        /// two-item array [result, objects by position].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SendMessage(JavascriptMethodEventArgs args)
        {
            string msg = (string)args.Arguments[0];
            JSValue[] data = ConvertArguments((JSValue[])args.Arguments[1]);

            var _jsonObj = new JSONObject();
            for (int i = 0; i < data.Length; i++)
            {
                // Only object values are recorded, under their 1-based position. Example: data
                // ["hi", {a:1}] stores the object under "2".
                if (!data[i].IsObject)
                    continue;

                _jsonObj.Add((i + 1).ToString(), data[i]);
            }

            var _args = new JavascriptMessageEventArgs(Utilities.BlankUri, msg, data, true);
            // Listeners may replace entries in the event's Arguments; the loop below reads them
            // back after the event.
            WebViewListener.FireEvent(listener, _args);

            foreach (var key in _jsonObj.OrderedKeys)
            {
                // Each recorded key is read back from the event arguments at position key−1, so
                // "2" takes Arguments[1] as the listeners left it.
                int _number = Utilities.ToInt32(key);
                ((JSObject)_jsonObj)[key] = _args.Arguments[_number - 1];
            }

            // The page receives the listeners' Result and the object map, for example [result,
            // {"2": {...}}].
            args.ReturnValue = (JSValue)new JSValue[] { _args.Result, (JSValue)_jsonObj };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void SendMessageAsync(JavascriptMethodEventArgs args)
        {
            // Arguments: [0] message name, [1] callback object, [2] data array. Unlike
            // SendMessage, the data is passed on without ConvertArguments.
            string msg = (string)args.Arguments[0];
            JSValue[] data = (JSValue[])args.Arguments[2];

            var __args = new JavascriptMessageEventArgs(Utilities.BlankUri, msg, data, false);

            if (IsConnected)
            {
                // While connected, the delegate's global becomes the event environment; otherwise
                // none is set.
                __args.Environment = jifDelegate.GetGlobal();
            }

            WebViewListener.FireEvent(listener, __args);

            var callback = (JSObject)args.Arguments[1];
            // The listeners' Result goes to the callback as its first parameter through
            // Function.prototype.call.
            callback.InvokeAsync("call", new JSValue[] { (JSValue)callback, __args.Result });
        }

        #endregion

        /// <summary>
        /// Dispatches a page call by method name. Most cases validate argument count and types
        /// themselves and return. The minimize, maximize, restore, exit and generic request names
        /// break out of the switch and end in OnJavascriptRequest with the chosen code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMethodCall(IWebView caller, JavascriptMethodEventArgs e)
        {
            // Calls from any other view are ignored, so one helper never answers for another view.
            if (caller != webView)
                return;

            // After Dispose the listener is null and every call is ignored.
            if (listener == null)
                return;

            // Only the cases that break change the code. The generic JAVASCRIPT_REQUEST case
            // leaves it at this Minimize value.
            var code = JavascriptRequest.Minimize;

            switch (e.MethodName)
            {
                case CALLBACK_VIEW_LIVE:
                    // Set before the check, so a missing or non-numeric id and an unknown view all
                    // answer false.
                    e.ReturnValue = (JSValue)false;
                    if (e.Arguments.Length >= 1 && e.Arguments[0].IsNumber)
                        ViewIsLive(e);
                    return;

                case CALLBACK_VIEW_SET_SOURCE:
                    // Needs a numeric id and a string URL; any failed check keeps false.
                    e.ReturnValue = (JSValue)false;
                    if (e.Arguments.Length >= 2 && e.Arguments[0].IsNumber && e.Arguments[1].IsString)
                        ViewSetSource(e);
                    return;

                case CALLBACK_EXIT:
                    code = JavascriptRequest.Exit;
                    break;

                case CALLBACK_REGISTER_PDF:
                    // Needs a string name in [0] and an object in [2]; an empty [1] is passed as
                    // null.
                    if (e.Arguments.Length >= 3 && e.Arguments[0].IsString && e.Arguments[2].IsObject)
                    {
                        string name = (string)e.Arguments[1];
                        webView.SetPdfJSObject((string)e.Arguments[0], string.IsNullOrEmpty(name) ? null : name, (JSObject)e.Arguments[2]);
                    }
                    return;

                case CALLBACK_OPEN:
                    WindowOpen(e);
                    return;

                case CALLBACK_VIEW:
                    if (e.Arguments.Length >= 1 && e.Arguments[0].IsNumber)
                        GetView(e, false);
                    return;

                case CALLBACK_VIEW_EXECUTE:
                    // false is the answer whenever no script string is given or no view matches
                    // the id.
                    e.ReturnValue = (JSValue)false;
                    if (e.Arguments.Length >= 2 && e.Arguments[1].IsString)
                        ViewExecuteJavascript(e);
                    return;

                case CALLBACK_CLOSE:
                    // The closing flag must be a boolean, or no close event fires.
                    if (e.Arguments.Length >= 1 && e.Arguments[0].IsBoolean)
                        WebViewListener.FireEvent(listener, new WindowCloseEventArgs((bool)e.Arguments[0]));
                    return;

                case CALLBACK_SELECTION:
                    // HTML comes first and text second. With fewer than two arguments the stored
                    // selection is left unchanged.
                    if (e.Arguments.Length < 2)
                        return;

                    selection.HTML = (string)e.Arguments[0];
                    selection.Text = (string)e.Arguments[1];

                    WebViewListener.FireEvent(listener, new WebSelectionEventArgs(selection));
                    return;

                case CALLBACK_HTML:
                    if (e.Arguments.Length >= 3)
                        WindowHTML(e);
                    return;

                case CALLBACK_VIEW_INFO:
                    if (e.Arguments.Length >= 1 && e.Arguments[0].IsNumber)
                        GetViewInfo(e, null);
                    return;

                case CALLBACK_MESSAGE_ASYNC:
                    if (e.Arguments.Length >= 3 && e.Arguments[0].IsString && e.Arguments[1].IsObject && e.Arguments[2].IsArray)
                        SendMessageAsync(e);
                    return;

                case CALLBACK_ALERT:
                    // An alert's result is not sent back to the page.
                    ShowDialog(JSDialogFlags.HasOKButton, e, "");
                    return;

                case CALLBACK_REMOVE_LISTENER:
                    // Global listeners are keyed by this view's native handle, the event name and
                    // the callback object.
                    if (e.Arguments.Length >= 2)
                        WebCore.RemoveGlobalEventListener((IntPtr)webView.Instance, (string)e.Arguments[0], (JSObject)e.Arguments[1]);
                    return;

                case CALLBACK_ADD_LISTENER:
                    if (e.Arguments.Length >= 2)
                        WebCore.AddGlobalEventListener((IntPtr)webView.Instance, (string)e.Arguments[0], (JSObject)e.Arguments[1]);
                    return;

                case CALLBACK_VIEW_INFO_ASYNC:
                    if (e.Arguments.Length >= 2 && e.Arguments[0].IsNumber)
                        GetViewInfo(e, (JSObject)e.Arguments[1]);
                    return;

                case CALLBACK_MINIMIZE:
                    code = JavascriptRequest.Minimize;
                    break;

                case CALLBACK_ANONYMOUS_ASYNC:
                    if (e.Arguments.Length >= 3)
                        TriggerAnonymous(e, false);
                    return;

                case CALLBACK_VIEW_REMOVE_LISTENER:
                    if (e.Arguments.Length >= 4)
                        ViewRemoveEventListener(e);
                    return;

                case CALLBACK_VIEW_ASYNC:
                    if (e.Arguments.Length >= 2 && e.Arguments[0].IsNumber && e.Arguments[1].IsObject)
                        GetView(e, true);
                    return;

                case CALLBACK_ANONYMOUS:
                    if (e.Arguments.Length >= 3)
                        TriggerAnonymous(e, true);
                    return;

                case CALLBACK_VIEW_ADD_LISTENER:
                    if (e.Arguments.Length >= 4)
                        ViewAddEventListener(e);
                    return;

                case CALLBACK_INFO:
                    e.ReturnValue = (JSValue)GetAppInfo();
                    return;

                case CALLBACK_VIEWS_ASYNC:
                    if (e.Arguments.Length >= 1)
                        GetViewsAsync((JSObject)e.Arguments[0]);
                    return;

                case CALLBACK_MAXIMIZE:
                    code = JavascriptRequest.Maximize;
                    break;

                case CALLBACK_MESSAGE:
                    if (e.Arguments.Length >= 2 && e.Arguments[0].IsString && e.Arguments[1].IsArray)
                        SendMessage(e);
                    return;

                case CALLBACK_RESTORE:
                    code = JavascriptRequest.Restore;
                    break;

                case CALLBACK_CONFIRM:
                    // Confirm answers true unless a handler set Cancel.
                    e.ReturnValue = (JSValue)(!ShowDialog(JSDialogFlags.HasOKButton | JSDialogFlags.HasCancelButton, e, "").Cancel);
                    return;

                case CALLBACK_PROMPT:
                    {
                        // Slot [1] is the default prompt text, or an empty string when it is
                        // absent.
                        string defaultPrompt = e.Arguments.Length >= 2
                            ? (string)e.Arguments[1]
                            : string.Empty;

                        var result = ShowDialog(JSDialogFlags.HasOKButton | JSDialogFlags.HasCancelButton | JSDialogFlags.HasPromptField, e, defaultPrompt);
                        // A cancelled prompt returns null, otherwise the text the handlers left in
                        // Prompt.
                        e.ReturnValue = !result.Cancel ? (JSValue)result.Prompt : JSValue.Null;
                        return;
                    }

                case CALLBACK_LOG:
                    if (e.Arguments.Length >= 1)
                        AppLog(e);
                    return;

                case CALLBACK_UNLOAD:
                    WindowUnload();
                    return;

                case CALLBACK_VIEW_GET_SOURCE:
                    if (e.Arguments.Length >= 1 && e.Arguments[0].IsNumber)
                        ViewGetSource(e);
                    return;

                // The generic request keeps the Minimize default code and is forwarded like the
                // window commands.
                case JAVASCRIPT_REQUEST:
                    break;

                case CALLBACK_INFO_ASYNC:
                    if (e.Arguments.Length >= 1)
                        GetAppInfoAsync((JSObject)e.Arguments[0]);
                    return;

                case CALLBACK_VIEWS:
                    e.ReturnValue = GetViews();
                    return;

                // Names not listed here are ignored and the return value is left unchanged.
                default:
                    return;
            }

            // Forwarded requests need Arguments[0] as the target address string.
            if (e.Arguments.Length < 1)
                return;

            OnJavascriptRequest(listener, code, e);
        }

        public bool IsRegistered => isRegistered;

        public IWebView View => webView;

        public uint RemoteObjectId => remoteObjectId;

        public Selection Selection => selection;

        public JIFDelegate Delegate => jifDelegate;

        /// <summary>
        /// true from the page's windowHTML report until unload or Dispose drops the delegate.
        /// </summary>
        public bool IsConnected => jifDelegate != null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // SuppressFinalize follows the standard dispose pattern; OnDispose does the actual
            // cleanup.
            OnDispose(true);
            GC.SuppressFinalize(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnDispose(bool disposing)
        {
            // Makes repeated Dispose calls harmless; the second one returns here.
            if (IsDisposed)
                return;

            if (disposing)
            {
                if (jifDelegate != null)
                {
                    jifDelegate.Dispose();
                    jifDelegate = null;
                }

                // Clearing the id together with the flag means IsJIFObject rejects everything
                // afterwards.
                remoteObjectId = 0u;
                webView = null;
                listener = null;
                isRegistered = false;
            }

            // Set even when disposing is false, so a later call returns early.
            IsDisposed = true;
        }

        /// <summary>
        /// The setter writes only when the value actually changes.
        /// </summary>
        public bool IsDisposed { get { return isDisposed; } internal set { if (!(isDisposed == value)) isDisposed = value; } }
    }
}
