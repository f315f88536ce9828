namespace Awesomium.Core
{
    using System;
    using System.Collections.Generic;
    using Awesomium.Core.Data;

    /// <summary>
    /// A class that represents a Javascript function. Implements <see cref="T:Awesomium.Core.JSObject" />.
    /// </summary>
    /// <remarks>
    /// This class represents Javascript's "Function" object and inherits all the 
    /// properties and methods of the class <see cref="T:Awesomium.Core.JSObject" />.
    /// </remarks>
    public class JSFunction: JSObject
    {
        internal const string FUNC_CALL = "call",
                              FUNC_APPLY = "apply",
                              FUNC_BIND = "bind";

        /// <summary>
        /// Shared by all views and overwritten on each call, so it holds only the most recent
        /// result.
        /// </summary>
        private static JSObject CachedOwnerFunc;

        static JSFunction()
        {
            // The shared undefined instance is created here as a function subclass, so casts of
            // undefined to JSFunction, as in Bind, succeed.
            JSObject.Undefined = new JSFunctionUndefined();
        }

        internal JSFunction(JSObject function)
            : base(function)
        {
        }

        private JSFunction(IntPtr cPtr)
            : base(cPtr)
        {
        }

        private JSFunction()
        {
        }

        /// <summary>
        /// Fetches an anonymous page function for a named handler and registers the handler on the
        /// cached window. Returns undefined when the view is not internal, not live, not connected,
        /// or has no window.
        /// </summary>
        private static JSObject GetSetCachedOwner(IWebView owner, JSFunctionDelegate handler)
        {
            if (owner == null)
                throw new ArgumentNullException("owner");

            IWebViewInternal ownerInt = owner as IWebViewInternal;

            if (ownerInt == null)
                return JSObject.Undefined;

            if (!ownerInt.IsLive || !ownerInt.JavascriptFramework.IsConnected)
                return JSObject.Undefined;

            if (!ownerInt.JavascriptFramework.Delegate.Window)
                return JSObject.Undefined;

            JSObject wndCached = ownerInt.JavascriptFramework.Delegate.Window;

            // This is checked only after the view checks pass, so an anonymous handler on a dead
            // view returns undefined instead of throwing.
            if (handler.IsAnonymous)
                throw new ArgumentException(CoreResources.ERR_JSAnonymousFunction);

            // Synchronous handlers get a blocking anonymous function. All others get the
            // asynchronous form.
            if (handler.IsSynchronous)
                CachedOwnerFunc = ownerInt.JavascriptFramework.Delegate.GetAnonymous(wndCached.RemoteId, handler.Name) as JSFunction;
            else
                CachedOwnerFunc = ownerInt.JavascriptFramework.Delegate.GetAsyncAnonymous(wndCached.RemoteId, handler.Name) as JSFunction;

            // The handler is registered only once the page function exists, so a failed lookup
            // leaves no handler behind.
            if (!CachedOwnerFunc)
                return JSObject.Undefined;

            ownerInt.SetJavascriptMethodHandler(wndCached, handler.Name, handler);
            return CachedOwnerFunc;
        }

        internal override JSObject OnClone()
        {
            return new JSFunction(NativeMethods.new_JSObject_1(JSObject.getCPtr(this)));
        }

        void ThisCheck(JSObject thisArg)
        {
            if (Object.ReferenceEquals(thisArg, null))
                throw new ArgumentNullException("thisArg");

            if (thisArg.IsDisposed)
                throw new ObjectDisposedException("thisArg", CoreResources.ERR_JSObjectDisposed);

            VerifyRemote(false);
        }

        /// <summary>
        /// Runs the function represented by this object with the given 
        /// <paramref name="thisArg" /> and <paramref name="arguments" />.
        /// </summary>
        /// <param name="thisArg">The object that represents the keyword "this" 
        /// for the function during its execution.</param>
        /// <param name="arguments">A collection of arguments that are passed 
        /// to the function.</param>
        /// <returns>The JSValue that was returned from the function or 
        /// a special value that signals invalid operation.</returns>
        /// <remarks>This function will return special value "undefined" if 
        /// this object is invalid, or an exception was thrown during its execution 
        /// or the function returned no value.
        /// </remarks>
        public JSValue Call(JSObject thisArg, params JSValue[] arguments)
        {
            // Throws for a null or disposed thisArg before the validity check, so a bad argument
            // fails even when this function is invalid and would otherwise just return undefined.
            ThisCheck(thisArg);

            if (!IsValid)
                return JSValue.Undefined;

            // Script "call" takes the receiver first, so thisArg goes in ahead of the arguments.
            // For example, thisArg t with arguments a and b are sent as [t, a, b].
            List<JSValue> list = Utilities.GetList<JSValue>(ref JSObject.arrayJSValueList);

            list.Add(thisArg);

            foreach (JSValue i in arguments)
                list.Add(i);

            // Returns the pooled list to JSObject.arrayJSValueList and gives back an array, so the
            // list must not be used after this line.
            JSValue[] args = Utilities.ReleaseListAndReturnArray<JSValue>(list, ref JSObject.arrayJSValueList);

            return Invoke(FUNC_CALL, args);
        }

        /// <summary>
        /// Runs the function represented by this object with the given 
        /// <paramref name="thisArg" /> and <paramref name="arguments" />.
        /// </summary>
        /// <param name="thisArg">The object that represents the keyword "this" 
        /// for the function during its execution.</param>
        /// <param name="arguments">A collection of arguments that are passed 
        /// to the function.</param>
        /// <returns>The JSValue that was returned from the function or 
        /// a special value that signals invalid operation.</returns>
        /// <remarks>This function will return special value "undefined" if 
        /// this object is invalid, or an exception was thrown during its execution 
        /// or the function returned no value.
        /// </remarks>
        public JSValue Apply(JSObject thisArg, JSValue[] arguments)
        {
            ThisCheck(thisArg);

            if (!IsValid)
                return JSValue.Undefined;

            // Script "apply" takes the receiver and one array of arguments, so the arguments are
            // passed as they are rather than flattened like in Call.
            return Invoke(FUNC_APPLY, thisArg, arguments);
        }

        /// <summary>
        /// Binds the function represented by this object to the given arguments and according 
        /// to the rules of arguments in the constructor.
        /// </summary>
        /// <param name="thisArg">The value to be passed as the this parameter to the target function 
        /// when the bound function is called</param>
        /// <param name="arguments">Arguments to bind into the function.</param>
        /// <returns>A bound function.</returns>
        public JSFunction Bind(JSObject thisArg, params JSValue[] arguments)
        {
            ThisCheck(thisArg);

            if (!IsValid)
                return (JSFunction)(JSValue.Undefined);

            var list = Utilities.GetList<JSValue>(ref JSObject.arrayJSValueList);

            list.Add(thisArg);

            foreach (JSValue i in arguments)
                list.Add(i);

            JSValue[] args = Utilities.ReleaseListAndReturnArray<JSValue>(list, ref JSObject.arrayJSValueList);

            // Returns null rather than undefined if the script result is not a function.
            return ((JSObject)Invoke(FUNC_BIND, args)) as JSFunction;
        }

        internal bool IsValid
        {
            get
            {
                // Only remote, live, defined objects can be called, applied, bound or asked for a
                // name.
                return !IsDisposed && !IsUndefined && Type == JSObjectType.Remote;
            }
        }

        /// <summary>
        /// Retrieves the name of this function.
        /// </summary>
        public string Name
        {
            get
            {
                if (!IsValid)
                    return (string)JSValue.Undefined;

                return (string)this["name"];
            }
        }

        /// <summary>
        /// Stands for undefined. It ignores Dispose and reports itself as not disposable, so the
        /// shared instance stays usable.
        /// </summary>
        internal class JSFunctionUndefined : JSFunction, IUndefined
        {
            protected override void Dispose(bool disposing)
            {
            }

            internal override bool IsDisposable
            {
                get
                {
                    return false;
                }
            }

            public JSFunctionUndefined()
            {
            }
        }
    }

    internal class JSFunctionObject : JSObject
    {
    }
}
