namespace Awesomium.Core
{
    /// <summary>
    /// Describes where the core stands in its update cycle.
    /// </summary>
    /// <remarks>
    /// Read it before calling an update from a callback: an update that starts while another is
    /// running would re-enter the native core.
    /// </remarks>
    public enum WebCoreUpdateState
    {
        /// <summary>
        /// No update is running.
        /// </summary>
        NotUpdating,
        /// <summary>
        /// An update is running: the native core is delivering its events and the queued work runs.
        /// </summary>
        Updating,
        /// <summary>
        /// An update was requested while another was running; the running update serves it.
        /// </summary>
        WaitingForUpdate
    }
}
