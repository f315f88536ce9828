using System;

namespace Awesomium.Core
{
    /// <summary>
    /// Thrown when an object that is bound to the core's thread is used from another thread.
    /// </summary>
    [Serializable]
    internal class AweInvalidOperationException : InvalidOperationException
    {
        /// <summary>
        /// The default message names the thread rule.
        /// </summary>
        public AweInvalidOperationException()
            : base("This object can only be accessed from the thread that created and initialized the WebCore.")
        {
        }

        public AweInvalidOperationException(string message)
            : base(message)
        {
        }
    }
}
