namespace Awesomium.Core
{
    /// <summary>
    /// Readiness of the page's document, as reported with
    /// <see cref="DocumentReadyEventArgs"/>.
    /// </summary>
    public enum DocumentReadyState
    {
        /// <summary>
        /// The document is parsed and its DOM can be used (script readyState "interactive").
        /// </summary>
        Ready,
        /// <summary>
        /// The document and its resources are fully loaded (script readyState "complete").
        /// </summary>
        Loaded
    }
}
