namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that a frame started loading, after its navigation was let through.
    /// </summary>
    public class LoadingFrameEventArgs : FrameEventArgs
    {
        private bool isErrorPage;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal LoadingFrameEventArgs(long frameId, bool isMainFrame, Uri url, bool isErrorPage)
            : base(frameId, isMainFrame, url)
        {
            this.isErrorPage = isErrorPage;
        }

        /// <summary>
        /// Gets whether the frame is loading the engine's error page rather than the URL's content.
        /// </summary>
        public bool IsErrorPage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isErrorPage;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the LoadingFrame event of a view.
    /// </summary>
    public delegate void LoadingFrameEventHandler(object sender, LoadingFrameEventArgs e);
}
