namespace Awesomium.Windows
{
    /// <summary>
    /// Windows message identifiers.
    /// </summary>
    internal static class WindowMessages
    {
        /// <summary>
        /// The WM_* values.
        /// </summary>
        public enum Enumerator : uint
        {
            WM_MOVE = 0x0003,
            WM_KILLFOCUS = 0x0008,
            WM_LBUTTONDOWN = 0x0201,
            WM_LBUTTONUP = 0x0202
        }
    }
}
