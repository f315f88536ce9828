namespace Awesomium.Core
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The base of the arguments of a request that a dialog answers (a Javascript dialog, a
    /// login): its <see cref="CancelEventArgs.Cancel"/> flag carries the answer back.
    /// </summary>
    public abstract class DialogEventArgs : CancelEventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DialogEventArgs()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DialogEventArgs(bool cancel)
            : base(cancel)
        {
        }
    }
}
