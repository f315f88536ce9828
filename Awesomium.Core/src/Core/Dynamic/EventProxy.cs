namespace Awesomium.Core.Dynamic
{
    using System;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Linq;

    /// <summary>
    /// Provides a way to invoke custom event delegates from external languages that
    /// do not support custom delegates.
    /// </summary>
    internal static class EventProxy
    {
        /// <summary>
        /// Create an invoker for the specified EventInfo that forwards the event's arguments to the supplied handler.
        /// </summary>
        /// <param name="evt">The event you want to create a proxy for.</param>
        /// <param name="d">The delegate to attach to the event.</param>
        /// <returns>A delegate that can be attached to an event under any language.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Delegate Create(EventInfo evt, EventHandler d)
        {
            Type delegateType;
            ParameterInfo[] eventArgs;
            ParameterExpression[] dargs;
            MethodCallExpression callExpr;
            LambdaExpression handlerExpr;

            delegateType = evt.EventHandlerType;
            eventArgs = delegateType.GetMethod("Invoke").GetParameters();
            // Each parameter keeps the event's own type so the lambda's signature matches the
            // event delegate.
            dargs = eventArgs.Select((a) => Expression.Parameter(a.ParameterType, "x")).ToArray();
            // EventHandler.Invoke takes (object, EventArgs), so this only builds when the event's
            // delegate has those two parameter types, such as EventHandler itself or (object,
            // EventArgs) delegates.
            callExpr = Expression.Call(Expression.Constant(d), d.GetType().GetMethod("Invoke"), dargs);
            handlerExpr = Expression.Lambda(callExpr, dargs);

            // The compiled lambda has its own delegate type, so it is rebound to the event's
            // delegate type through its Invoke method; with throwOnBindFailure false, a failed
            // bind returns null instead of throwing.
            return Delegate.CreateDelegate(delegateType, handlerExpr.Compile(), "Invoke", false);
        }
    }
}
