using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    /// <summary>
    /// The kind of native object a <see cref="JSObject" /> stands for. The values cross to and from
    /// the native engine as integers (JSObject_type).
    /// </summary>
    public enum JSObjectType
    {
        /// <summary>
        /// An object that lives only in this process (a property bag).
        /// </summary>
        Local = 0,
        /// <summary>
        /// A proxy for an object that lives in a page.
        /// </summary>
        Remote = 1,
        /// <summary>
        /// A proxy for a global object created in a page by the host.
        /// </summary>
        RemoteGlobal = 2
    }

    /// <summary>
    /// Marks the shared instances that stand for "undefined" and own no native object.
    /// </summary>
    internal interface IUndefined
    {
    }

    /// <summary>
    /// Represents a Javascript object: either a local property bag or a proxy for an object living
    /// in a page. Wraps a native JSObject.
    /// </summary>
    public class JSObject : IDisposable
    {
        #region Fields

        private IntPtr cPtr;
        private bool cMemoryOwn;
        private bool isDisposed;

        private static JSObject undefined;

        /// <summary>
        /// Pooled list used to build argument arrays (see Utilities.GetList / ReleaseListAndReturnArray).
        /// </summary>
        internal static List<JSValue> arrayJSValueList;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new, empty local Javascript object.
        /// </summary>
        public JSObject()
        {
            // The shared undefined instances own no native object.
            if (this is IUndefined)
                return;

            cPtr = NativeMethods.new_JSObject_0();
            cMemoryOwn = true;
            Track();
        }

        /// <summary>
        /// Creates a new wrapper for the native object behind <paramref name="obj" />. The wrapper
        /// holds its own native reference, so it stays valid when <paramref name="obj" /> is disposed.
        /// Wrapping the undefined object gives an undefined wrapper.
        /// </summary>
        internal JSObject(JSObject obj)
        {
            if (ReferenceEquals(obj, null))
                throw new ArgumentNullException("obj");

            if (obj.IsDisposed)
                throw new ObjectDisposedException(obj.GetType().Name, CoreResources.ERR_JSObjectDisposed);

            if (obj.cPtr != IntPtr.Zero)
            {
                cPtr = NativeMethods.new_JSObject_1(getCPtr(obj));
                cMemoryOwn = true;
            }

            Track();
        }

        /// <summary>
        /// Wraps a native object the caller gives away; the wrapper deletes it when disposed. A null
        /// pointer gives an undefined wrapper.
        /// </summary>
        internal JSObject(IntPtr cPtr)
        {
            this.cPtr = cPtr;
            this.cMemoryOwn = cPtr != IntPtr.Zero;
            Track();
        }

        ~JSObject()
        {
            Dispose(false);
        }

        /// <summary>
        /// Objects created while a Javascript callback runs are released when the callback ends,
        /// unless they are handed back as a result (see <see cref="JavascriptExecutionContext" />).
        /// Callbacks run on the thread of the core, so objects created on other threads are left
        /// alone.
        /// </summary>
        private void Track()
        {
            if (cPtr != IntPtr.Zero && IsDisposable && JavascriptExecutionContext.InExecutionContext && WebCore.CheckAccess())
                JavascriptExecutionContext.Add(this);
        }

        /// <summary>
        /// Wraps a native object that the caller does not own (for example the object held by a
        /// native JSValue): the wrapper gets its own native reference. Objects that answer the
        /// function methods call, apply and bind are wrapped as <see cref="JSFunction" />. A null
        /// pointer gives null.
        /// </summary>
        internal static JSObject FromNative(IntPtr cPtr)
        {
            if (cPtr == IntPtr.Zero)
                return null;

            HandleRef handle = new HandleRef(null, cPtr);
            bool isFunction = NativeMethods.JSObject_type(handle) != (int)JSObjectType.Local &&
                              NativeMethods.JSObject_HasMethod(handle, JSFunction.FUNC_CALL) &&
                              NativeMethods.JSObject_HasMethod(handle, JSFunction.FUNC_APPLY) &&
                              NativeMethods.JSObject_HasMethod(handle, JSFunction.FUNC_BIND);

            IntPtr copy = NativeMethods.new_JSObject_1(handle);

            if (!isFunction)
                return new JSObject(copy);

            using (JSObject obj = new JSObject(copy))
            {
                return new JSFunction(obj);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the shared object that stands for "undefined". It owns no native object and cannot
        /// be disposed.
        /// </summary>
        public static JSObject Undefined
        {
            get
            {
                // The instance is created by JSFunction's static constructor (as a function, so it
                // also serves casts to JSFunction).
                if (ReferenceEquals(undefined, null))
                    RuntimeHelpers.RunClassConstructor(typeof(JSFunction).TypeHandle);

                return undefined;
            }
            internal set
            {
                undefined = value;
            }
        }

        /// <summary>
        /// Gets whether this object has been disposed.
        /// </summary>
        public bool IsDisposed
        {
            get { return isDisposed; }
        }

        /// <summary>
        /// Gets whether this object stands for "undefined" (it has no native object and is not
        /// disposed).
        /// </summary>
        public bool IsUndefined
        {
            get { return !isDisposed && cPtr == IntPtr.Zero; }
        }

        /// <summary>
        /// Gets the kind of this object. Undefined and disposed objects report
        /// <see cref="JSObjectType.Local" />.
        /// </summary>
        public JSObjectType Type
        {
            get
            {
                if (cPtr == IntPtr.Zero)
                    return JSObjectType.Local;

                return (JSObjectType)NativeMethods.JSObject_type(getCPtr(this));
            }
        }

        /// <summary>
        /// Gets the identifier of the page object this object stands for (0 for local, undefined
        /// and disposed objects).
        /// </summary>
        public uint RemoteId
        {
            get
            {
                if (cPtr == IntPtr.Zero)
                    return 0u;

                return NativeMethods.JSObject_remote_id(getCPtr(this));
            }
        }

        /// <summary>
        /// Gets the native view that owns the page object this object stands for (zero for local,
        /// undefined and disposed objects).
        /// </summary>
        internal IntPtr Owner
        {
            get
            {
                if (cPtr == IntPtr.Zero)
                    return IntPtr.Zero;

                return NativeMethods.JSObject_owner(getCPtr(this));
            }
        }

        /// <summary>
        /// Gets whether code that releases objects on the caller's behalf (an execution context)
        /// may dispose this object. Objects that own a native object may be disposed.
        /// </summary>
        internal virtual bool IsDisposable
        {
            get { return cMemoryOwn; }
        }

        /// <summary>
        /// Gets or sets the value of a property of this object.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        [IndexerName("Property")]
        public JSValue this[string propertyName]
        {
            get
            {
                return this[propertyName, false, null];
            }
            set
            {
                this[propertyName, false, null] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of a property of this object. A value set asynchronously is sent
        /// to the page without waiting for it to be applied.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="setAsynchronously">Whether the value is set asynchronously.</param>
        [IndexerName("Property")]
        public JSValue this[string propertyName, bool setAsynchronously]
        {
            get
            {
                return this[propertyName, setAsynchronously, null];
            }
            set
            {
                this[propertyName, setAsynchronously, null] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of a property of this object. When a descriptor is given and
        /// the object lives in a page, the property is defined with that descriptor (ECMAScript
        /// Object.defineProperty) through the page's host object.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="setAsynchronously">Whether the value is set asynchronously.</param>
        /// <param name="descriptor">The descriptor of the property, or null.</param>
        /// <returns>The value of the property; undefined if it does not exist or this object is undefined.</returns>
        [IndexerName("Property")]
        public virtual JSValue this[string propertyName, bool setAsynchronously, JSPropertyDescriptor descriptor]
        {
            get
            {
                VerifyValid();

                if (cPtr == IntPtr.Zero)
                    return JSValue.Undefined;

                VerifyRemote(false);

                IntPtr value = NativeMethods.JSObject_GetProperty(getCPtr(this), propertyName);

                if (value == IntPtr.Zero)
                    return JSValue.Undefined;

                return new JSValue(value, true);
            }
            set
            {
                VerifyValid();

                if (cPtr == IntPtr.Zero)
                    return;

                if (!ReferenceEquals(descriptor, null) && !descriptor.IsUndefined && Type != JSObjectType.Local)
                {
                    JIFDelegate jif = GetOwnerDelegate();

                    if (jif)
                    {
                        jif.SetProperty(this, propertyName, setAsynchronously, value, descriptor);
                        return;
                    }
                }

                VerifyRemote(setAsynchronously);

                IntPtr nativeValue = value.CreateNative();

                try
                {
                    if (setAsynchronously)
                        NativeMethods.JSObject_SetPropertyAsync(getCPtr(this), propertyName, nativeValue);
                    else
                        NativeMethods.JSObject_SetProperty(getCPtr(this), propertyName, nativeValue);
                }
                finally
                {
                    NativeMethods.delete_JSValue(new HandleRef(null, nativeValue));
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the handle of the native object of <paramref name="obj" /> (a zero handle for null,
        /// undefined and disposed objects).
        /// </summary>
        internal static HandleRef getCPtr(JSObject obj)
        {
            if (ReferenceEquals(obj, null))
                return new HandleRef(null, IntPtr.Zero);

            return new HandleRef(obj, obj.cPtr);
        }

        /// <summary>
        /// Builds the key under which a handler for the custom method <paramref name="methodName" />
        /// of the page object <paramref name="remoteId" /> is stored.
        /// </summary>
        internal static string CreateMethodKey(uint remoteId, string methodName)
        {
            return remoteId.ToString(CultureInfo.InvariantCulture) + methodName;
        }

        /// <summary>
        /// Converts a .NET value to a Javascript value: null gives null; booleans, numbers and
        /// strings give the same Javascript values; dates give their ISO 8601 text; dictionaries
        /// give new local objects and other collections give arrays (converted recursively);
        /// JSValue and JSObject values are taken as they are; anything else gives its text.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="provider">Formats dates and other formattable values; null for the invariant culture.</param>
        /// <param name="ancestors">The collections being converted around this value, used to
        /// detect a collection that contains itself; null at the top level.</param>
        internal static JSValue GetJSValue(object value, IFormatProvider provider, List<object> ancestors)
        {
            if (provider == null)
                provider = CultureInfo.InvariantCulture;

            if (value == null || value is DBNull)
                return JSValue.Null;

            if (value is JSValue)
                return (JSValue)value;

            if (value is JSValue[])
                return new JSValue((JSValue[])value);

            JSObject obj = value as JSObject;
            if (!ReferenceEquals(obj, null))
                return new JSValue(obj);

            string text = value as string;
            if (text != null)
                return new JSValue(text);

            if (value is bool)
                return new JSValue((bool)value);

            if (value is char)
                return new JSValue(value.ToString());

            if (value is int || value is short || value is ushort || value is byte || value is sbyte)
                return new JSValue(Convert.ToInt32(value, CultureInfo.InvariantCulture));

            if (value is uint || value is long || value is ulong || value is float || value is double || value is decimal)
            {
                double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                if (number >= Int32.MinValue && number <= Int32.MaxValue && Math.Floor(number) == number)
                    return new JSValue((int)number);

                return new JSValue(number);
            }

            if (value is DateTime)
                return new JSValue(((DateTime)value).ToString("o", provider));

            if (value is Enum)
                return new JSValue(value.ToString());

            IEnumerable collection = value as IEnumerable;

            if (collection != null)
            {
                if (ancestors == null)
                    ancestors = new List<object>();

                foreach (object ancestor in ancestors)
                {
                    if (ReferenceEquals(ancestor, value))
                        throw new ArgumentException("A collection cannot contain itself.", "value");
                }

                ancestors.Add(value);

                try
                {
                    IDictionary dictionary = value as IDictionary;

                    if (dictionary != null)
                    {
                        JSObject result = new JSObject();

                        foreach (DictionaryEntry entry in dictionary)
                            result[Convert.ToString(entry.Key, provider)] = GetJSValue(entry.Value, provider, ancestors);

                        return new JSValue(result);
                    }

                    List<JSValue> items = new List<JSValue>();

                    foreach (object item in collection)
                        items.Add(GetJSValue(item, provider, ancestors));

                    return new JSValue(items.ToArray());
                }
                finally
                {
                    ancestors.RemoveAt(ancestors.Count - 1);
                }
            }

            IFormattable formattable = value as IFormattable;

            if (formattable != null)
                return new JSValue(formattable.ToString(null, provider));

            return new JSValue(value.ToString());
        }

        private void VerifyValid()
        {
            if (isDisposed)
                throw new ObjectDisposedException(GetType().Name, CoreResources.ERR_JSObjectDisposed);
        }

        /// <summary>
        /// Verifies that a call on this object may be made from the current thread. Synchronous
        /// calls on page objects wait for the page, so they must be made on the thread of the
        /// core; asynchronous calls and calls on local objects may be made from any thread.
        /// </summary>
        /// <param name="asynchronous">Whether the call is asynchronous.</param>
        internal void VerifyRemote(bool asynchronous)
        {
            if (asynchronous)
                return;

            if (cPtr == IntPtr.Zero || Type == JSObjectType.Local)
                return;

            if (!WebCore.CheckAccess())
                throw new InvalidOperationException(CoreResources.ERR_InvalidJSSynchInvoke);
        }

        /// <summary>
        /// Finds the host object of the page that owns this object, if that page is connected.
        /// </summary>
        private JIFDelegate GetOwnerDelegate()
        {
            IntPtr owner = Owner;

            if (owner == IntPtr.Zero)
                return null;

            lock (WebCore.Views.SyncRoot)
            {
                foreach (IWebView view in WebCore.Views)
                {
                    IWebViewInternal viewInternal = view as IWebViewInternal;

                    if (viewInternal == null || (IntPtr)view.Instance != owner)
                        continue;

                    JavascriptHelper helper = viewInternal.JavascriptFramework;

                    if (helper != null && helper.IsConnected)
                        return helper.Delegate;
                }
            }

            return null;
        }

        /// <summary>
        /// Calls a method of this object and waits for its result.
        /// </summary>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="arguments">The arguments of the call.</param>
        /// <returns>The result of the call; undefined if the method returned nothing, failed, or
        /// this object is undefined.</returns>
        public JSValue Invoke(string methodName, params JSValue[] arguments)
        {
            VerifyValid();

            if (cPtr == IntPtr.Zero)
                return JSValue.Undefined;

            VerifyRemote(false);

            IntPtr args = JSValue.CreateNativeArray(arguments);

            try
            {
                IntPtr result = NativeMethods.JSObject_Invoke(getCPtr(this), methodName, args);

                if (result == IntPtr.Zero)
                    return JSValue.Undefined;

                return new JSValue(result, true);
            }
            finally
            {
                NativeMethods.delete_JSArray(new HandleRef(null, args));
            }
        }

        /// <summary>
        /// Calls a method of this object without waiting for it to run.
        /// </summary>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="arguments">The arguments of the call.</param>
        public void InvokeAsync(string methodName, params JSValue[] arguments)
        {
            VerifyValid();

            if (cPtr == IntPtr.Zero)
                return;

            IntPtr args = JSValue.CreateNativeArray(arguments);

            try
            {
                NativeMethods.JSObject_InvokeAsync(getCPtr(this), methodName, args);
            }
            finally
            {
                NativeMethods.delete_JSArray(new HandleRef(null, args));
            }
        }

        /// <summary>
        /// Declares a method of this object that is handled by the host: when page script calls it,
        /// the view's Javascript method handler is called.
        /// </summary>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="hasReturnValue">Whether the page waits for a return value.</param>
        public void SetCustomMethod(string methodName, bool hasReturnValue)
        {
            VerifyValid();

            if (String.IsNullOrEmpty(methodName))
                throw new ArgumentNullException("methodName");

            if (cPtr == IntPtr.Zero)
                return;

            NativeMethods.JSObject_SetCustomMethod(getCPtr(this), methodName, hasReturnValue);
        }

        /// <summary>
        /// Removes a property of this object.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        public virtual void RemoveProperty(string name)
        {
            VerifyValid();

            if (cPtr == IntPtr.Zero)
                return;

            NativeMethods.JSObject_RemoveProperty(getCPtr(this), name);
        }

        /// <summary>
        /// Creates another wrapper for the native object of this one, of the same kind.
        /// </summary>
        internal virtual JSObject OnClone()
        {
            return new JSObject(NativeMethods.new_JSObject_1(getCPtr(this)));
        }

        /// <summary>
        /// Releases the native object of this wrapper.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the native object of this wrapper. On finalization an empty handle is passed
        /// instead of the live one, as for the other native wrappers, so the engine is never called
        /// from the finalizer thread with a live object.
        /// </summary>
        /// <param name="disposing">True when called from <see cref="Dispose()" />.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            if (cPtr != IntPtr.Zero && cMemoryOwn)
            {
                cMemoryOwn = false;
                NativeMethods.delete_JSObject(disposing ? getCPtr(this) : new HandleRef(null, IntPtr.Zero));
            }

            cPtr = IntPtr.Zero;
            isDisposed = true;
        }

        /// <summary>
        /// Returns the Javascript string form of this object.
        /// </summary>
        public override string ToString()
        {
            if (isDisposed)
                return "[object Object]";

            if (cPtr == IntPtr.Zero)
                return "undefined";

            return NativeMethods.JSObject_ToString(getCPtr(this)) ?? "[object Object]";
        }

        /// <summary>
        /// Two objects are equal when they are the same wrapper, wrap the same local object, or
        /// stand for the same page object of the same view. Undefined objects are equal to each
        /// other.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == (obj as JSObject);
        }

        public override int GetHashCode()
        {
            if (cPtr == IntPtr.Zero)
                return 0;

            if (Type == JSObjectType.Local)
                return cPtr.GetHashCode();

            return RemoteId.GetHashCode() ^ Owner.GetHashCode();
        }

        #endregion

        #region Operators

        public static bool operator ==(JSObject first, JSObject second)
        {
            if (ReferenceEquals(first, second))
                return true;

            if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
                return false;

            if (first.isDisposed || second.isDisposed)
                return false;

            if (first.cPtr == IntPtr.Zero || second.cPtr == IntPtr.Zero)
                return first.cPtr == second.cPtr;

            if (first.cPtr == second.cPtr)
                return true;

            if (first.Type == JSObjectType.Local || second.Type == JSObjectType.Local)
                return false;

            return first.RemoteId == second.RemoteId && first.Owner == second.Owner;
        }

        public static bool operator !=(JSObject first, JSObject second)
        {
            return !(first == second);
        }

        /// <summary>
        /// An object is true when it is not null, not disposed and not undefined.
        /// </summary>
        public static implicit operator bool(JSObject value)
        {
            return !ReferenceEquals(value, null) && !value.isDisposed && value.cPtr != IntPtr.Zero;
        }

        #endregion
    }
}
