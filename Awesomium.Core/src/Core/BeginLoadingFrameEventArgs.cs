namespace Awesomium.Core
{
    public class BeginLoadingFrameEventArgs : NavigationEventArgs
    {
        internal BeginLoadingFrameEventArgs(System.Uri url, bool isMainFrame) : base(url)
        {
            IsMainFrame = isMainFrame;
        }

        /// <summary>
        /// Only this type can set it, so listeners read it but never change it.
        /// </summary>
        public bool IsMainFrame
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Represents the method that handles the BeginLoadingFrame event of a navigation interceptor.
    /// </summary>
    public delegate void BeginLoadingFrameEventHandler(object sender, BeginLoadingFrameEventArgs e);
}
