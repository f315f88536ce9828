namespace Awesomium.Core
{
    /// <summary>
    /// Represents the method that handles the Download event of a view.
    /// </summary>
    public delegate void DownloadEventHandler(object sender, DownloadEventArgs e);
}
