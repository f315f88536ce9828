using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    [Serializable, ComVisible(true)]
    partial class AweObjectDisposedException : ObjectDisposedException
    {
        /// <summary>
        /// Names the type of the disposed wrapper (or "null" when there is none).
        /// </summary>
        public AweObjectDisposedException(object wrapper)
            : base(wrapper == null ? "null" : wrapper.GetType().Name)
        {
        }

        public override String StackTrace
        {
            get
            {
                // Skips the two innermost frames of the trace.
                return new StackTrace(this, 2).ToString();
            }
        }

    }
}
