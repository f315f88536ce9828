namespace Awesomium.Core
{
    /// <summary>
    /// Type of the element that has the keyboard focus in the page. It crosses the native boundary
    /// as an int (View listener, OnChangeFocus), so an engine code without a name here keeps its
    /// numeric value.
    /// </summary>
    public enum FocusedElementType
    {
        /// <summary>
        /// Nothing in the page has the focus.
        /// </summary>
        None
    }
}
