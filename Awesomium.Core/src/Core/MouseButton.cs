namespace Awesomium.Core
{
    /// <summary>
    /// A mouse button injected into a view. It crosses the native boundary as an int
    /// (WebView_InjectMouseDown/Up).
    /// </summary>
    public enum MouseButton
    {
        /// <summary>
        /// The left (primary) button.
        /// </summary>
        Left = 0,
        /// <summary>
        /// The middle button (wheel click).
        /// </summary>
        Middle = 1,
        /// <summary>
        /// The right (secondary) button.
        /// </summary>
        Right = 2
    }
}
