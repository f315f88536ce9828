namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that a frame failed to load, with the engine's network error.
    /// </summary>
    public class LoadingFrameFailedEventArgs : FrameEventArgs
    {
        private NetError errorCode;
        private string errorDescription;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal LoadingFrameFailedEventArgs(long frameId, bool isMainFrame, Uri url, NetError errorCode, string errorDescription)
            : base(frameId, isMainFrame, url)
        {
            this.errorCode = errorCode;
            // A missing description is kept as an empty string, so it can be formatted into a
            // title without a check.
            this.errorDescription = errorDescription ?? String.Empty;
        }

        /// <summary>
        /// Gets the network error that stopped the load.
        /// </summary>
        public NetError ErrorCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorCode;
            }
        }

        /// <summary>
        /// Gets the engine's description of the error. Never null.
        /// </summary>
        public string ErrorDescription
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorDescription;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the LoadingFrameFailed event of a view.
    /// </summary>
    public delegate void LoadingFrameFailedEventHandler(object sender, LoadingFrameFailedEventArgs e);
}
