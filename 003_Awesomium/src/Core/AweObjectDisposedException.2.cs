using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    [Serializable, ComVisible(true)]
    partial class AweObjectDisposedException : ObjectDisposedException
    {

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
