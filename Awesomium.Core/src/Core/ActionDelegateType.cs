namespace Awesomium.Core
{
    /// <summary>
    /// Shape of the delegate a <see cref="WebCoreAsyncResult"/> runs, so it can be invoked without
    /// a late-bound call.
    /// </summary>
    internal enum ActionDelegateType
    {
        /// <summary>
        /// Any other delegate; invoked through <see cref="System.Delegate.DynamicInvoke"/>.
        /// </summary>
        Other,
        /// <summary>
        /// A <see cref="System.Threading.SendOrPostCallback"/> with its state.
        /// </summary>
        SendPost,
        /// <summary>
        /// A parameterless <see cref="System.Action"/>.
        /// </summary>
        Action,
        /// <summary>
        /// A parameterless function returning a result.
        /// </summary>
        Func,
        /// <summary>
        /// A function taking one argument and returning a result.
        /// </summary>
        FuncT
    }
}
