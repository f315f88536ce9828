namespace Awesomium.Core
{
    using System;

    /// <summary>
    /// A target the engine renders a view into. The engine's pixels are 32-bit BGRA rows of
    /// <c>srcRowSpan</c> bytes.
    /// </summary>
    public interface ISurface : IDisposable
    {
        /// <summary>
        /// Prepares the surface for a view of the given size, before anything is painted.
        /// </summary>
        void Initialize(IWebView view, int width, int height);

        /// <summary>
        /// Copies the <paramref name="srcRect"/> part of the engine's buffer to
        /// <paramref name="destRect"/> of the surface.
        /// </summary>
        void Paint(IntPtr srcBuffer, int srcRowSpan, AweRect srcRect, AweRect destRect);

        /// <summary>
        /// Moves the pixels inside <paramref name="clipRect"/> by <paramref name="dx"/>,
        /// <paramref name="dy"/>.
        /// </summary>
        void Scroll(int dx, int dy, AweRect clipRect);
    }
}
