namespace Awesomium.Core
{
    /// <summary>
    /// How much navigation information a view writes to its title. The values are ordered:
    /// a view shows the information of its own level and of every level below it.
    /// </summary>
    public enum NavigationInfo
    {
        /// <summary>
        /// The title is left to the page.
        /// </summary>
        None,
        /// <summary>
        /// Load errors are written to the title.
        /// </summary>
        Normal,
        /// <summary>
        /// Loading progress and load errors are written to the title.
        /// </summary>
        Verbose,
        /// <summary>
        /// The render process of the view crashed; the title says so.
        /// </summary>
        Crashed
    }
}
