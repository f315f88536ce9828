using System;
using System.ComponentModel;

namespace Awesomium.Core
{
    /// <summary>
    /// Listeners can set Cancel to stop the shutdown; the parameterless constructor leaves
    /// Exception null.
    /// </summary>
    public class CoreShutdownEventArgs : CancelEventArgs
    {
        internal CoreShutdownEventArgs()
        {
        }

        internal CoreShutdownEventArgs(Exception ex)
        {
            this.exception = ex;
        }

        /// <summary>
        /// The exception which caused the error. May be null.
        /// </summary>
        public Exception Exception
        {
            get { return exception; }
        }

        private Exception exception;
    }
}
