namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Event arguments that carry the Javascript global scope of the page that raised them.
    /// </summary>
    public interface IJavascriptEventArgs
    {
        /// <summary>
        /// Gets the global scope of the page, or null when the page is not connected.
        /// </summary>
        Global Environment { get; }
    }

    /// <summary>
    /// A call made by page script to a method handled by the host: a custom method of a global
    /// Javascript object, or a function bound to a .NET handler.
    /// </summary>
    public class JavascriptMethodEventArgs : EventArgs, IJavascriptEventArgs
    {
        private Global environment;
        private uint remoteObjectId;
        private string methodName;
        private JSValue[] arguments;
        private bool returnsValue;
        private JSValue returnValue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal JavascriptMethodEventArgs(uint remoteObjectId, string methodName, JSValue[] arguments, bool returnsValue)
        {
            this.remoteObjectId = remoteObjectId;
            this.methodName = methodName;
            // A call without arguments gets an empty list, so handlers can always read Length.
            this.arguments = arguments ?? JSValue.EmptyArgs;
            this.returnsValue = returnsValue;
            this.returnValue = JSValue.Undefined;
        }

        /// <summary>
        /// Gets the identifier of the page object whose method was called.
        /// </summary>
        public uint RemoteObjectId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.remoteObjectId;
            }
        }

        /// <summary>
        /// Gets the name of the method that was called.
        /// </summary>
        public string MethodName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.methodName;
            }
        }

        /// <summary>
        /// Gets the arguments passed by the page.
        /// </summary>
        public JSValue[] Arguments
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.arguments;
            }
        }

        /// <summary>
        /// Gets whether the page waits for a return value.
        /// </summary>
        public bool ReturnsValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.returnsValue;
            }
        }

        /// <summary>
        /// Gets or sets the value returned to the page (undefined by default). Only used when
        /// <see cref="ReturnsValue" /> is true.
        /// </summary>
        public JSValue ReturnValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.returnValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.returnValue = value;

                // Objects handed back to the page must outlive the execution context of the
                // handler that created them, so the context stops tracking them.
                KeepAlive(value);
            }
        }

        /// <summary>
        /// Takes the objects of a value, including those inside arrays, out of the current
        /// execution context.
        /// </summary>
        private static void KeepAlive(JSValue value)
        {
            if (value.IsObject)
            {
                JavascriptExecutionContext.Remove((JSObject)value);
            }
            else if (value.IsArray)
            {
                foreach (JSValue item in (JSValue[])value)
                    KeepAlive(item);
            }
        }

        /// <summary>
        /// Gets the global scope of the calling page, or null when it is not connected.
        /// </summary>
        public Global Environment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.environment;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.environment = value;
            }
        }
    }
}
