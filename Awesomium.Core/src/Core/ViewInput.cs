using System;

namespace Awesomium.Core
{
    /// <summary>
    /// The kinds of user input a view forwards to its page.
    /// </summary>
    [Flags]
    public enum ViewInput
    {
        /// <summary>
        /// No input is forwarded.
        /// </summary>
        None = 0,
        /// <summary>
        /// Mouse input (moves, buttons, wheel).
        /// </summary>
        Mouse = 1 << 0,
        /// <summary>
        /// Keyboard input.
        /// </summary>
        Keyboard = 1 << 1,
        /// <summary>
        /// Touch input.
        /// </summary>
        Touch = 1 << 2,
        /// <summary>
        /// Every kind of input.
        /// </summary>
        All = Mouse | Keyboard | Touch
    }
}
