namespace Awesomium.Core
{
    /// <summary>
    /// Type of the media element a context menu was opened on. It crosses the native boundary as
    /// an int (WebContextMenuInfo media_type).
    /// </summary>
    public enum MediaType
    {
        /// <summary>
        /// No media element.
        /// </summary>
        None,
        /// <summary>
        /// An image.
        /// </summary>
        Image
    }
}
