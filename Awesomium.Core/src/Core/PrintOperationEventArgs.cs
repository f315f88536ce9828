namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports the state of one print operation of a view (Print listener of the engine).
    /// </summary>
    public class PrintOperationEventArgs : EventArgs
    {
        private int requestId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PrintOperationEventArgs(int requestId)
        {
            this.requestId = requestId;
        }

        /// <summary>
        /// Gets the identifier of the print operation.
        /// </summary>
        public int RequestId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestId;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the Printing and PrintFailed events of a view.
    /// </summary>
    public delegate void PrintOperationEventHandler(object sender, PrintOperationEventArgs e);
}
