namespace Awesomium.Core
{
    /// <summary>
    /// Messages of the view's window checks.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The view could not take the lock that guards its native window.
        /// </summary>
        internal const string ViewLockFailed = "The view's native window could not be locked. Another operation on the view is in progress.";

        /// <summary>
        /// A windowed view was used before its parent window was set.
        /// </summary>
        internal const string ParentWindowNotSet = "The parent window of this windowed view has not been set. Set ParentWindow before using the view.";
    }
}
