namespace Awesomium.Core
{
    /// <summary>
    /// Network error code of a failed frame load. It crosses the native boundary as an int (Load
    /// listener, OnFailLoadingFrame), so an engine code without a name here keeps its numeric
    /// value; engine errors are negative.
    /// </summary>
    public enum NetError
    {
        /// <summary>
        /// No error.
        /// </summary>
        None = 0,
        /// <summary>
        /// The load was aborted, by the user, by a new navigation or because it became a
        /// download.
        /// </summary>
        Aborted = -3
    }
}
