namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that the view's child process ended, with the way it ended.
    /// </summary>
    public class CrashedEventArgs : EventArgs
    {
        private TerminationStatus status;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CrashedEventArgs(TerminationStatus status)
        {
            this.status = status;
        }

        /// <summary>
        /// Gets how the child process ended.
        /// </summary>
        public TerminationStatus Status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.status;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the Crashed event of a view.
    /// </summary>
    public delegate void CrashedEventHandler(object sender, CrashedEventArgs e);
}
