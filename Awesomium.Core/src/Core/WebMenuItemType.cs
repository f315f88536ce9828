namespace Awesomium.Core
{
    /// <summary>
    /// Kind of an item of a popup menu. It crosses the native boundary as an int (WebMenuItem type).
    /// </summary>
    public enum WebMenuItemType
    {
        /// <summary>
        /// A selectable option.
        /// </summary>
        Option,
        /// <summary>
        /// The heading of a group of options; it cannot be selected.
        /// </summary>
        Group
    }
}
