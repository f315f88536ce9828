using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Receives the calls page script makes to custom methods of host objects (see
    /// <see cref="JSObject.SetCustomMethod" />) and routes them to the view whose page made them.
    /// </summary>
    /// <remarks>
    /// One native handler (a "director" object) is shared by all views. <see cref="AddListener" />
    /// installs it on a view; the engine then calls it back with the view's native pointer, which
    /// selects the listener.
    /// </remarks>
    internal static class JSMethodHandler
    {
        #region Delegates

        /// <summary>
        /// Slot 0: a call for which the page does not wait for a result.
        /// </summary>
        /// <param name="caller">The native view whose page made the call.</param>
        /// <param name="remoteObjectId">The page object whose method was called.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="args">The arguments, a native JSArray owned by the engine.</param>
        public delegate void DelegateJSMethodHandler_0(IntPtr caller, uint remoteObjectId, [MarshalAs(UnmanagedType.LPWStr)] string methodName, IntPtr args);

        /// <summary>
        /// Slot 1: a call for which the page waits for a result. Returns a new native JSValue
        /// whose ownership passes to the engine.
        /// </summary>
        public delegate IntPtr DelegateJSMethodHandler_1(IntPtr caller, uint remoteObjectId, [MarshalAs(UnmanagedType.LPWStr)] string methodName, IntPtr args);

        #endregion

        #region Fields

        private static readonly object syncRoot = new object();

        /// <summary>
        /// The listeners, by the native pointer of their view.
        /// </summary>
        private static readonly Dictionary<IntPtr, IWebViewListener> listeners = new Dictionary<IntPtr, IWebViewListener>();

        /// <summary>
        /// The native handler and its callbacks. The native side keeps only the function pointers,
        /// so the delegates are held here for as long as the handler exists.
        /// </summary>
        private static IntPtr handler;
        private static DelegateJSMethodHandler_0 onMethodCall;
        private static DelegateJSMethodHandler_1 onMethodCallWithReturnValue;

        #endregion

        #region Methods

        /// <summary>
        /// Creates the shared native handler and connects its callbacks, once.
        /// </summary>
        private static IntPtr EnsureHandler()
        {
            if (handler != IntPtr.Zero)
                return handler;

            onMethodCall = new DelegateJSMethodHandler_0(OnMethodCall);
            onMethodCallWithReturnValue = new DelegateJSMethodHandler_1(OnMethodCallWithReturnValue);

            IntPtr instance = NativeMethods.new_JSMethodHandler();
            NativeMethods.JSMethodHandler_director_connect(new HandleRef(null, instance), onMethodCall, onMethodCallWithReturnValue);

            handler = instance;
            return handler;
        }

        /// <summary>
        /// Routes the Javascript method calls of a view's page to <paramref name="listener" /> (the
        /// view, or the control presenting it) and installs the handler on that view.
        /// </summary>
        /// <param name="listener">A listener that is also an <see cref="IWebView" /> with a native view.</param>
        public static void AddListener(IWebViewListener listener)
        {
            if (listener == null)
                throw new ArgumentNullException("listener");

            IWebView view = listener as IWebView;

            if (view == null || view.Instance.IsEmpty)
                return;

            lock (syncRoot)
            {
                IntPtr instance = EnsureHandler();

                listeners[view.Instance.Handle] = listener;
                NativeMethods.WebView_set_js_method_handler((HandleRef)view.Instance, instance);
            }
        }

        /// <summary>
        /// Stops routing the Javascript method calls of a view's page to <paramref name="listener" />;
        /// a live view also gets its handler removed.
        /// </summary>
        /// <param name="listener">A listener added with <see cref="AddListener" />.</param>
        public static void RemoveListener(IWebViewListener listener)
        {
            if (listener == null)
                throw new ArgumentNullException("listener");

            lock (syncRoot)
            {
                IntPtr key = IntPtr.Zero;

                foreach (KeyValuePair<IntPtr, IWebViewListener> pair in listeners)
                {
                    if (ReferenceEquals(pair.Value, listener))
                    {
                        key = pair.Key;
                        break;
                    }
                }

                if (key == IntPtr.Zero)
                    return;

                listeners.Remove(key);

                IWebView view = listener as IWebView;

                // A destroyed view has no native side to update.
                if (view != null && view.IsLive && !view.Instance.IsEmpty)
                    NativeMethods.WebView_set_js_method_handler((HandleRef)view.Instance, IntPtr.Zero);
            }
        }

        private static IWebViewListener GetListener(IntPtr caller)
        {
            lock (syncRoot)
            {
                IWebViewListener listener;
                listeners.TryGetValue(caller, out listener);
                return listener;
            }
        }

        /// <summary>
        /// Builds the arguments of a call and passes them to the view. The call runs in a
        /// Javascript execution context when the page is connected, so objects created while it
        /// runs are released afterwards. Exceptions never reach the engine; they are logged.
        /// </summary>
        private static JavascriptMethodEventArgs Dispatch(IntPtr caller, uint remoteObjectId, string methodName, IntPtr args, bool returnsValue)
        {
            IWebViewInternal view = GetListener(caller) as IWebViewInternal;

            if (view == null)
                return null;

            JavascriptMethodEventArgs e = new JavascriptMethodEventArgs(remoteObjectId, methodName, JSValue.FromNativeArray(args), returnsValue);
            JavascriptHelper helper = view.JavascriptFramework;

            if (helper != null && helper.IsConnected)
            {
                // A page waiting for a result cannot answer the reads that build the global scope,
                // so only calls without a result get an environment (as in JavascriptHelper).
                if (!returnsValue)
                    e.Environment = helper.Delegate.GetGlobal();

                JavascriptExecutionContext.Execute<JavascriptMethodEventArgs>(new Action<JavascriptMethodEventArgs>(view.OnJavascriptMethodCall), e, helper.Delegate);
            }
            else
            {
                view.OnJavascriptMethodCall(e);
            }

            return e;
        }

        private static void OnMethodCall(IntPtr caller, uint remoteObjectId, string methodName, IntPtr args)
        {
            try
            {
                Dispatch(caller, remoteObjectId, methodName, args, false);
            }
            catch (Exception ex)
            {
                AweDebug.LogException(ex);
            }
        }

        private static IntPtr OnMethodCallWithReturnValue(IntPtr caller, uint remoteObjectId, string methodName, IntPtr args)
        {
            JSValue result = JSValue.Undefined;

            try
            {
                JavascriptMethodEventArgs e = Dispatch(caller, remoteObjectId, methodName, args, true);

                if (e != null)
                    result = e.ReturnValue;
            }
            catch (Exception ex)
            {
                AweDebug.LogException(ex);
            }

            try
            {
                return result.CreateNative();
            }
            catch (Exception ex)
            {
                AweDebug.LogException(ex);
                return NativeMethods.new_JSValue_0();
            }
        }

        #endregion
    }
}
