namespace Awesomium.Core
{
    public class BeginLoadingFrameEventArgs : NavigationEventArgs
    {
        /// <summary>
        /// Only this type can set it, so listeners read it but never change it.
        /// </summary>
        public bool IsMainFrame
        {
            get;
            private set;
        }
    }
}
