/*
 * Wraps an existing InvokeBinder and adds an asynchronous flag to it. The constructor copies the
 * wrapped binder's CallInfo, so the proxy has the same argument count and names. All binding work
 * is passed to the wrapped binder. The flag is fixed at construction and can only be read
 * afterwards.
 */
using System.Dynamic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Awesomium.Core.Dynamic {
    internal sealed class InvokeProxy : InvokeBinder {

        private bool isAsynchronous;
        /// <summary>
        /// Receives every FallbackInvoke and BindDelegate call and is set only in the constructor.
        /// </summary>
        private InvokeBinder realBinder;

        /// <summary>
        /// Wraps <paramref name="binder" />, taking its call shape, and records whether the call is
        /// to be made asynchronously.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal InvokeProxy(InvokeBinder binder, bool isAsynchronous)
            : base(binder.CallInfo) {
            this.realBinder = binder;
            this.isAsynchronous = isAsynchronous;
        }

        public bool IsAsynchronous {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.isAsynchronous;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DynamicMetaObject FallbackInvoke(DynamicMetaObject target, DynamicMetaObject[] args, DynamicMetaObject errorSuggestion) {
            return realBinder.FallbackInvoke(target, args, errorSuggestion);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override T BindDelegate<T>(CallSite<T> site, object[] args) {
            // Returns whatever delegate the wrapped binder produces for this call site.
            return realBinder.BindDelegate<T>(site, args);
        }
    }
}
