/*
 * Carries a message sent from page script to the host: its name, its JSValue arguments, whether
 * the sender waits synchronously, and a Result that handlers can set. Result starts as
 * JSValue.Undefined, and Environment stays null until internal code assigns it.
 */
namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    public class JavascriptMessageEventArgs : UrlEventArgs, IJavascriptEventArgs, IWebViewEventArgs
    {
        private Global environment;
        private string message;
        private bool isSynchronous;
        private JSValue[] arguments;
        private JSValue result;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal JavascriptMessageEventArgs(Uri url, string message, JSValue[] arguments, bool isSynchronous)
            : base(url)
        {
            this.message = message;
            // A message without data gets an empty list, so handlers can always read Length.
            this.arguments = arguments ?? JSValue.EmptyArgs;
            this.isSynchronous = isSynchronous;
            // Starts as Undefined, which is the value Result returns if no handler assigns one.
            this.result = JSValue.Undefined;
        }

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

        public string Message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.message;
            }
        }

        public bool IsSynchronous
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSynchronous;
            }
        }

        public JSValue[] Arguments
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.arguments;
            }
        }

        public JSValue Result
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.result;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The value is stored first. Then, only when it tests true and IsObject reports an
                // object, it is cast to JSObject and passed to JavascriptExecutionContext.Remove.
                // Other values, such as numbers or Undefined, are stored without that call.
                this.result = value;
                if (this.result && this.result.IsObject)
                {
                    JavascriptExecutionContext.Remove((JSObject) value);
                }
            }
        }
    }
}
