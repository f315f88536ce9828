namespace Awesomium.Core
{
    /// <summary>
    /// Messages, titles, page templates and scripts of the core. Plain texts; the entries noted as
    /// format strings are passed to String.Format.
    /// </summary>
    internal static class CoreResources
    {
        /// <summary>
        /// Name of the application domain created to test whether an assembly can be loaded as the child process.
        /// </summary>
        internal const string ChildProcessTestDomainName = @"Awesomium.ChildProcessTest";

        /// <summary>
        /// A session was disposed while views still use it.
        /// </summary>
        internal const string ERR_CannotDisposeWebSession = @"This WebSession cannot be disposed while WebViews are still using it.";

        /// <summary>
        /// The core was used before it was initialized.
        /// </summary>
        internal const string ERR_CoreNotInitialized = @"The WebCore has not been initialized.";

        /// <summary>
        /// Initialize was called on a running core.
        /// </summary>
        internal const string ERR_CoreReInitialize = @"The WebCore is already initialized. It can be initialized only once in the lifetime of a process.";

        /// <summary>
        /// A second session was created over a data path already in use.
        /// </summary>
        internal const string ERR_DataPathUsed = @"A WebSession already uses this data path.";

        /// <summary>
        /// An active download was removed from the downloads collection.
        /// </summary>
        internal const string ERR_DownloadItemIsActive = @"An active download cannot be removed. Cancel it first.";

        /// <summary>
        /// Javascript was executed on a view that cannot run it.
        /// </summary>
        internal const string ERR_InvalidJSExecution = @"Javascript cannot be executed now: the view is not live or its page is not loaded.";

        /// <summary>
        /// A synchronous Javascript call was made off the core's thread.
        /// </summary>
        internal const string ERR_InvalidJSSynchInvoke = @"Synchronous Javascript calls can be made only on the thread of the WebCore.";

        /// <summary>
        /// A synchronous call was made while a synchronous Javascript call is being answered.
        /// </summary>
        internal const string ERR_InvalidSynchInvoke = @"A synchronous call cannot be made while the view is answering a synchronous Javascript call.";

        /// <summary>
        /// A view was used that is not valid (destroyed or not created).
        /// </summary>
        internal const string ERR_InvalidWebView = @"This WebView is not valid. It has been destroyed or was never created.";

        /// <summary>
        /// A zoom value out of range was set.
        /// </summary>
        internal const string ERR_InvalidZoom = @"The zoom value must be between 10 and 500 percent.";

        /// <summary>
        /// An anonymous method was bound to a Javascript function.
        /// </summary>
        internal const string ERR_JSAnonymousFunction = @"An anonymous method or lambda cannot be bound to a Javascript function. Use a named method.";

        /// <summary>
        /// Javascript was used on a view whose session disables it.
        /// </summary>
        internal const string ERR_JSDisabled = @"Javascript is disabled for this WebView.";

        /// <summary>
        /// A disposed Javascript object was used.
        /// </summary>
        internal const string ERR_JSObjectDisposed = @"The Javascript object has been disposed.";

        /// <summary>
        /// A synchronous Javascript call got no answer in time.
        /// </summary>
        internal const string ERR_JSObjectTimeout = @"The Javascript call timed out.";

        /// <summary>
        /// Logging was used while the configuration disables it.
        /// </summary>
        internal const string ERR_NoLog = @"Logging is disabled (LogLevel is None).";

        /// <summary>
        /// A required value was null.
        /// </summary>
        internal const string ERR_NullReference = @"Object reference not set to an instance of an object.";

        /// <summary>
        /// The configured package path does not exist.
        /// </summary>
        internal const string ERR_PackagePathNotFound = @"The package path was not found.";

        /// <summary>
        /// Work was posted to a synchronization context that has exited.
        /// </summary>
        internal const string ERR_SyncCtxExited = @"The Awesomium synchronization context has exited.";

        /// <summary>
        /// The core could not install its synchronization context.
        /// </summary>
        internal const string ERR_SyncCtxInstallFailed = @"The Awesomium synchronization context could not be installed on this thread.";

        /// <summary>
        /// A view already presented by a control was given to another one.
        /// </summary>
        internal const string ERR_ViewWrapped = @"This WebView is already wrapped by a control.";

        /// <summary>
        /// A windowed view was used without a parent window.
        /// </summary>
        internal const string ERR_WebViewNoParentWindow = @"A windowed WebView needs a parent window. Set ParentWindow first.";

        /// <summary>
        /// A view was used that is not live.
        /// </summary>
        internal const string ERR_WebViewNotLive = @"The WebView is not live.";

        /// <summary>
        /// Page that starts the download of a link. {0}: the HTML-encoded address.
        /// </summary>
        internal const string HTML_Download = @"<!DOCTYPE html><html><head><title>Download</title></head><body><a id=""d"" href=""{0}"" download>{0}</a><script>document.getElementById('d').click();</script></body></html>";

        /// <summary>
        /// Script for the inspector's view: its close request goes to the close page of the inspector's data source.
        /// </summary>
        internal const string JS_DevTools = @"window.close = function () { location.href = 'close.html'; };";

        /// <summary>
        /// Close page of the inspector's data source: asks the host to close the inspector's window.
        /// </summary>
        internal const string JS_DevToolsClose = @"<!DOCTYPE html><html><head><script>if (typeof internal !== 'undefined' && internal.awesomium) { internal.awesomium.windowClose(false); }</script></head><body></body></html>";

        /// <summary>
        /// Initialize and update page of the inspector's data source.
        /// </summary>
        internal const string JS_DevToolsInit = @"<!DOCTYPE html><html><head><title>Developer Tools</title></head><body></body></html>";

        /// <summary>
        /// Script injected in every page (a format string, see JavascriptHelper.JSWindowHandlers; braces are doubled): defines the host object the page hands over through windowHTML, routes window.open/close/alert/confirm/prompt, unload, ready-state and selection changes to the callbacks of the host's global object, and builds the functions of getAnonymous/getAsyncAnonymous over triggerAnonymous(Async). Placeholders used: {0} extern object, {1} host object, {10}-{17} window callbacks, {46}/{47} anonymous callbacks.
        /// </summary>
        internal const string JS_OSMJIF = @"(function () {{
var w = window, d = document;
if (w.__aweJIF) {{ return; }}
var A = function () {{ return (w.{0} && w.{1}) || null; }};
var S = function (v) {{ return v === undefined || v === null ? '' : String(v); }};
var L = function (a) {{ return Array.prototype.slice.call(a); }};
var o = {{ open: w.open, close: w.close, alert: w.alert, confirm: w.confirm, prompt: w.prompt }};
var J = {{
window: w, document: d, documentElement: d.documentElement, body: d.body, console: w.console, JSON: w.JSON,
objectGeneric: Object, arrayGeneric: Array.prototype, functionGeneric: Function.prototype,
download: function (x, y) {{ var e = d.elementFromPoint(x, y); while (e && !e.href && !e.src) {{ e = e.parentNode; }} if (!e) {{ return false; }} var l = d.createElement('a'); l.href = e.href || e.src; l.download = ''; d.body.appendChild(l); l.click(); d.body.removeChild(l); return true; }},
getProperty: function (t, g, p) {{ return (g ? w : t)[p]; }},
setProperty: function (t, p, v, s) {{ if (!s) {{ t[p] = v; return; }} var r = {{}}; for (var k in s) {{ r[k] = s[k]; }} if (!('get' in r) && !('set' in r)) {{ r.value = v; }} Object.defineProperty(t, p, r); }},
invokeMember: function (t, n, a) {{ return t[n].apply(t, a || []); }},
invokeMethod: function (m, a) {{ return m.apply(w, a || []); }},
getAnonymous: function (i, n) {{ return function () {{ return A().{46}(i, n, L(arguments)); }}; }},
getAsyncAnonymous: function (i, n) {{ return function () {{ A().{47}(i, n, L(arguments)); }}; }},
getPropertyNames: function (t) {{ return Object.getOwnPropertyNames(t); }},
getEnumerablePropertyNames: function (t) {{ return Object.keys(t); }},
getObjectDescriptor: function (t) {{ var r = {{}}; Object.getOwnPropertyNames(t).forEach(function (k) {{ r[k] = Object.getOwnPropertyDescriptor(t, k); }}); return r; }},
logInfo: function (m) {{ w.console.info(m); }},
logWarning: function (m) {{ w.console.warn(m); }},
logError: function (m) {{ w.console.error(m); }},
throwError: function (m) {{ setTimeout(function () {{ throw new Error(m); }}, 0); }},
report: function () {{ var a = A(); J.documentElement = d.documentElement; J.body = d.body; if (a) {{ a.{16}(J, d.documentElement ? d.documentElement.outerHTML : '', d.readyState); }} }}
}};
Object.defineProperty(w, '__aweJIF', {{ value: J }});
w.open = function (u, n, f) {{ var a = A(); if (!a) {{ return o.open.apply(w, arguments); }} a.{10}(S(u), S(n), S(f)); return null; }};
w.close = function () {{ var a = A(); if (!a) {{ return o.close.apply(w, arguments); }} a.{11}(w !== w.top); }};
w.alert = function (m) {{ var a = A(); if (!a) {{ return o.alert.apply(w, arguments); }} a.{12}(S(m)); }};
w.confirm = function (m) {{ var a = A(); if (!a) {{ return o.confirm.apply(w, arguments); }} return a.{13}(S(m)) === true; }};
w.prompt = function (m, v) {{ var a = A(); if (!a) {{ return o.prompt.apply(w, arguments); }} return a.{14}(S(m), S(v)); }};
d.addEventListener('readystatechange', J.report);
w.addEventListener('unload', function () {{ var a = A(); if (a) {{ a.{15}(); }} }});
d.addEventListener('selectionchange', function () {{ var a = A(), s = w.getSelection(), h = ''; if (!a || !s) {{ return; }} if (s.rangeCount) {{ var c = d.createElement('div'); for (var i = 0; i < s.rangeCount; i++) {{ c.appendChild(s.getRangeAt(i).cloneContents()); }} h = c.innerHTML; }} a.{17}(h, s.toString()); }});
J.report();
}})();";

        /// <summary>
        /// Run once the host objects are registered: hands the page's host object and state to the host.
        /// </summary>
        internal const string JS_OSMJIF_AppInit = @"if (window.__aweJIF) { window.__aweJIF.report(); }";

        /// <summary>
        /// Run after a navigation: hands the new page's host object and state to the host.
        /// </summary>
        internal const string JS_OSMJIF_Init = @"if (window.__aweJIF) { window.__aweJIF.report(); }";

        /// <summary>
        /// Title of a view whose process crashed.
        /// </summary>
        internal const string TITLE_Crashed = @"Crashed";

        /// <summary>
        /// Title of a failed load of an invalid address. {0}: error code, {1}: description.
        /// </summary>
        internal const string TITLE_Error = @"Error: {0} {1}";

        /// <summary>
        /// Title of a failed load.
        /// </summary>
        internal const string TITLE_Error_1 = @"Error";

        /// <summary>
        /// Title of a page that could not be shown.
        /// </summary>
        internal const string TITLE_Error_2 = @"Page not available";

        /// <summary>
        /// Title of a failed load. {0}: error code, {1}: description.
        /// </summary>
        internal const string TITLE_LoadError = @"Failed to load page: {0} {1}";

        /// <summary>
        /// Title while the main frame loads.
        /// </summary>
        internal const string TITLE_Loading = @"Loading...";

        /// <summary>
        /// Title while a frame navigates.
        /// </summary>
        internal const string TITLE_Navigating = @"Navigating...";

        /// <summary>
        /// Address of a host's data source. {0}: asset protocol, {1}: host.
        /// </summary>
        internal const string URL_SpecialDataSource = @"{0}://{1}/";
    }
}
