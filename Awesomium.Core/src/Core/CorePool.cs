using System;

namespace Awesomium.Core
{
    /// <summary>
    /// State of the native core process pool. Once the core process has crashed every native
    /// call is answered by rethrowing the exception that recorded the crash.
    /// </summary>
    internal static class CorePool
    {
        private static readonly object syncRoot = new object();
        private static volatile Exception crashException;

        /// <summary>
        /// Gets if the core process has crashed.
        /// </summary>
        public static bool IsCrashed
        {
            get { return crashException != null; }
        }

        /// <summary>
        /// Gets the exception that recorded the crash, or null.
        /// </summary>
        public static Exception CrashException
        {
            get { return crashException; }
        }

        /// <summary>
        /// Records a crash of the core process. The first crash recorded is kept.
        /// </summary>
        public static void SetCrashed(Exception e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            lock (syncRoot)
            {
                if (crashException == null)
                    crashException = e;
            }
        }

        /// <summary>
        /// Clears the crash state, for a new start of the core.
        /// </summary>
        public static void Reset()
        {
            lock (syncRoot)
                crashException = null;
        }
    }
}
