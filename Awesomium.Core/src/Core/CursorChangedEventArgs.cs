namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that the page asks for another mouse cursor over the view.
    /// </summary>
    public class CursorChangedEventArgs : EventArgs
    {
        private CursorType cursorType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CursorChangedEventArgs(CursorType cursorType)
        {
            this.cursorType = cursorType;
        }

        /// <summary>
        /// Gets the cursor to show.
        /// </summary>
        public CursorType CursorType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.cursorType;
            }
        }
    }
}
