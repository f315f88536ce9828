namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that the composition range of the input method editor changed (IME listener of the
    /// engine, OnChangeIMERange).
    /// </summary>
    public class IMERangeChangedEventArgs : EventArgs
    {
        private uint start;
        private uint end;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IMERangeChangedEventArgs(uint start, uint end)
        {
            this.start = start;
            this.end = end;
        }

        /// <summary>
        /// Gets the index of the first character of the range.
        /// </summary>
        public uint Start
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.start;
            }
        }

        /// <summary>
        /// Gets the index after the last character of the range.
        /// </summary>
        public uint End
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.end;
            }
        }
    }
}
