namespace Awesomium.Core
{
    /// <summary>
    /// How the view's child process ended. It crosses the native boundary as an int (Process
    /// listener, OnCrashed), so an engine code without a name here keeps its numeric value.
    /// </summary>
    public enum TerminationStatus
    {
        /// <summary>
        /// No termination status was reported.
        /// </summary>
        None
    }
}
