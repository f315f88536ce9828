using System;

namespace Awesomium.Core
{
    /// <summary>
    /// Buffers a view's pixels in a bitmap surface until a real surface is attached, then forwards
    /// painting and scrolling to it.
    /// </summary>
    internal class ProxySurface : Surface
    {
        private IntPtr viewInstance;
        private ISurface childSurface;
        private BitmapSurface bitmapSurface;

        /// <summary>
        /// Creates the surface handed to the engine for a view before its real surface is known.
        /// Until <see cref="AttachSurface"/>, paints go to a bitmap of the view's size.
        /// </summary>
        /// <param name="viewInstance">The native view the surface is created for.</param>
        /// <param name="width">The width of the view, in pixels.</param>
        /// <param name="height">The height of the view, in pixels.</param>
        internal ProxySurface(IntPtr viewInstance, int width, int height)
            : base(width, height)
        {
            this.viewInstance = viewInstance;
            bitmapSurface = new BitmapSurface(width, height);
            childSurface = bitmapSurface;
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            if (bitmapSurface != null)
            {
                bitmapSurface.Dispose();
                bitmapSurface = null;
            }
        }

        protected override void Initialize(IWebView view, int width, int height)
        {
            childSurface.Initialize(view, width, height);
        }

        protected override void Paint(IntPtr srcBuffer, int srcRowSpan, AweRect srcRect, AweRect destRect)
        {
            childSurface.Paint(srcBuffer, srcRowSpan, srcRect, destRect);
        }

        protected override void Scroll(int dx, int dy, AweRect clipRect)
        {
            childSurface.Scroll(dx, dy, clipRect);
        }

        public void AttachSurface(IWebView view, ISurface surface)
        {
            // Set the child reference!
            childSurface = surface;

            if (bitmapSurface != null)
            {
                var rect = new AweRect(0, 0, Width, Height);
                BitmapSurface buffered = bitmapSurface;

                try
                {
                    surface.Initialize(view, Width, Height);
                    // Replays the whole buffered image at the same full-view rectangle, so the new
                    // surface starts with the content already drawn.
                    surface.Paint(bitmapSurface.Buffer, bitmapSurface.RowSpan, rect, rect);
                }
                finally
                {
                    // Runs even if Initialize or Paint throws, so the buffer is always released.
                    if (buffered != null)
                        buffered.Dispose();

                    // Cleared so the replay happens only once and OnDispose does not dispose the
                    // buffer a second time.
                    bitmapSurface = null;
                }
            }
        }

        public IntPtr ViewInstance { get { return viewInstance; } }
    }
}
