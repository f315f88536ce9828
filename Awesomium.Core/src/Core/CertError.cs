namespace Awesomium.Core
{
    /// <summary>
    /// Certificate error reported by the engine. It crosses the native boundary as an int, so an
    /// engine code without a name here keeps its numeric value.
    /// </summary>
    public enum CertError
    {
        /// <summary>
        /// No certificate error.
        /// </summary>
        None
    }
}
