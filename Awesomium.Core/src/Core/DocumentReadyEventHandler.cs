namespace Awesomium.Core
{
    /// <summary>
    /// Represents the method that handles the DocumentReady event of a view.
    /// </summary>
    public delegate void DocumentReadyEventHandler(object sender, DocumentReadyEventArgs e);
}
