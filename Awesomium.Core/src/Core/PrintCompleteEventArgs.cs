namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that a print operation finished, with the files it wrote.
    /// </summary>
    public class PrintCompleteEventArgs : PrintOperationEventArgs
    {
        private string[] files;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PrintCompleteEventArgs(int requestId, string[] files)
            : base(requestId)
        {
            this.files = files ?? new string[0];
        }

        /// <summary>
        /// Gets the paths of the files the operation wrote. Never null.
        /// </summary>
        public string[] Files
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.files;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the PrintComplete event of a view.
    /// </summary>
    public delegate void PrintCompleteEventHandler(object sender, PrintCompleteEventArgs e);
}
