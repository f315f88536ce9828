namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that the input method editor state of the focused element changed (IME listener of
    /// the engine, OnUpdateIME).
    /// </summary>
    public class IMEUpdateEventArgs : EventArgs
    {
        private int inputType;
        private int caretX;
        private int caretY;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IMEUpdateEventArgs(int inputType, int caretX, int caretY)
        {
            this.inputType = inputType;
            this.caretX = caretX;
            this.caretY = caretY;
        }

        /// <summary>
        /// Gets the engine's code of the kind of text input the focused element takes; 0 when no
        /// text input has the focus.
        /// </summary>
        public int InputType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.inputType;
            }
        }

        /// <summary>
        /// Gets the horizontal position of the caret, in view coordinates.
        /// </summary>
        public int CaretX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.caretX;
            }
        }

        /// <summary>
        /// Gets the vertical position of the caret, in view coordinates.
        /// </summary>
        public int CaretY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.caretY;
            }
        }
    }
}
