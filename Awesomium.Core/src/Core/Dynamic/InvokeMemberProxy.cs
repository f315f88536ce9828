/*
 * Wraps an existing InvokeMemberBinder so that a dynamic member call carries two extra flags,
 * asynchronous and Visual Basic, while all binding work still goes to the wrapped binder. The
 * static helpers take loosely typed object arguments, cast them and forward to binder, string,
 * type and reflection operations.
 */
using System.Dynamic;
using System.Runtime.CompilerServices;
using System;
using System.Reflection;

namespace Awesomium.Core.Dynamic {
    sealed partial class InvokeMemberProxy : InvokeMemberBinder {
        /// <summary>
        /// Receives every fallback and delegate-binding call, so binding results are exactly those
        /// of the wrapped binder; the proxy changes only the flags it exposes.
        /// </summary>
        private readonly InvokeMemberBinder fallbackBinder;
        private readonly bool isAsynchronous;
        private readonly bool isVisualBasic;

        /// <summary>
        /// Wraps <paramref name="binder" />, taking its name, case rule and call shape, and records
        /// whether the call is to be made asynchronously and whether it comes from Visual Basic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal InvokeMemberProxy(InvokeMemberBinder binder, bool isAsynchronous, bool isVisualBasic)
            : base(binder.Name, binder.IgnoreCase, binder.CallInfo) {
            this.fallbackBinder = binder;
            this.isAsynchronous = isAsynchronous;
            this.isVisualBasic = isVisualBasic;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DynamicMetaObject FallbackInvoke(DynamicMetaObject target, DynamicMetaObject[] args, DynamicMetaObject errorSuggestion) {
            // Delegating keeps the wrapped binder's error handling and language rules; the proxy
            // adds no binding logic.
            return fallbackBinder.FallbackInvoke(target, args, errorSuggestion);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DynamicMetaObject FallbackInvokeMember(DynamicMetaObject target, DynamicMetaObject[] args, DynamicMetaObject errorSuggestion) {
            return fallbackBinder.FallbackInvokeMember(target, args, errorSuggestion);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override T BindDelegate<T>(CallSite<T> site, object[] args) {
            // Returns whatever delegate the wrapped binder builds for the site, so caching of
            // call-site rules follows the wrapped binder.
            return fallbackBinder.BindDelegate<T>(site, args);
        }
        
        public bool IsAsynchronous {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isAsynchronous; }
        }
        
        public bool IsVisualBasic {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isVisualBasic; }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBinderName(object a) {
            // Throws InvalidCastException when the argument is not an InvokeMemberBinder.
            return ((global::System.Dynamic.InvokeMemberBinder)a).Name;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBinderCallInfo(object a) {
            return ((global::System.Dynamic.InvokeMemberBinder)a).CallInfo;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartsWith(object a, object b) {
            // Both arguments must be strings or null; any other type makes the cast throw.
            return Utilities.StartsWithString(((string)(a)), ((string)(b)));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TypesEqual(global::System.Type a, global::System.Type b) {
            // Uses the Type equality operator, which compares the two runtime types.
            return a == b;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPropertyValue(object a, object b, object c) {
            // The third argument is the index array passed to PropertyInfo.GetValue; null suits
            // properties without indexers.
            return ((global::System.Reflection.PropertyInfo)(a)).GetValue(b, ((object[])(c)));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnTrue() {
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnFalse() {
            return false;
        }
    }
}
