/*
 * Exposes the asynchronous flag and hands invoke fallback and delegate binding straight to the
 * wrapped binder, so the proxy binds exactly as that binder does.
 */
using System.Dynamic;
using System.Linq.Expressions;

namespace Awesomium.Core.Dynamic
{
    internal sealed partial class InvokeProxy : InvokeBinder
    {
        public bool IsAsynchronous
        {
            get
            {
                return this.isAsynchronous;
            }
        }


        /// <summary>
        /// Forwarding keeps the wrapped binder's own result and error behaviour for calls the
        /// target cannot bind.
        /// </summary>
        public override DynamicMetaObject FallbackInvoke(DynamicMetaObject target, DynamicMetaObject[] args, DynamicMetaObject errorSuggestion)
        {
            return this.binder.FallbackInvoke(target, args, errorSuggestion);
        }

        public override T BindDelegate<T>(System.Runtime.CompilerServices.CallSite<T> site, object[] args)
        {
            return this.binder.BindDelegate<T>(site, args);
        }
    }
}
