namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports a load event of one frame of the page (Load listener of the engine).
    /// </summary>
    public class FrameEventArgs : EventArgs
    {
        private long frameId;
        private bool isMainFrame;
        private Uri url;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FrameEventArgs(long frameId, bool isMainFrame, Uri url)
        {
            this.frameId = frameId;
            this.isMainFrame = isMainFrame;
            this.url = url;
        }

        /// <summary>
        /// Gets the engine's identifier of the frame.
        /// </summary>
        public long FrameId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.frameId;
            }
        }

        /// <summary>
        /// Gets whether the frame is the page's main frame rather than a child frame.
        /// </summary>
        public bool IsMainFrame
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isMainFrame;
            }
        }

        /// <summary>
        /// Gets the URL loaded in the frame.
        /// </summary>
        public Uri Url
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.url;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the frame load events of a view.
    /// </summary>
    public delegate void FrameEventHandler(object sender, FrameEventArgs e);
}
