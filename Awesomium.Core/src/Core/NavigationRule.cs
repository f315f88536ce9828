namespace Awesomium.Core
{
    /// <summary>
    /// The action a navigation filter rule applies to the URIs it matches.
    /// </summary>
    public enum NavigationRule
    {
        /// <summary>
        /// Navigation to matching URIs is allowed.
        /// </summary>
        Allow,
        /// <summary>
        /// Navigation to matching URIs is denied.
        /// </summary>
        Deny
    }
}
