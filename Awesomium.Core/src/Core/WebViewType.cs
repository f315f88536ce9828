namespace Awesomium.Core
{
    /// <summary>
    /// The kind of a web view. The values cross to the native side as <c>int</c>.
    /// </summary>
    public enum WebViewType
    {
        /// <summary>
        /// The view renders to a surface (offscreen) and gets its input injected by the host.
        /// </summary>
        Offscreen = 0,
        /// <summary>
        /// The view owns a native window that must be hosted in a parent window.
        /// </summary>
        Window = 1
    }
}
