namespace Awesomium.Core
{
    /// <summary>
    /// Marks the data of an event that a web view raises or that is dispatched to a view
    /// through <see cref="T:Awesomium.Core.IWebViewListener"/>.
    /// </summary>
    /// <remarks>
    /// The interface carries no members: it only lets event data and listener records travel
    /// through the same dispatch paths.
    /// </remarks>
    public interface IWebViewEventArgs
    {
    }
}
