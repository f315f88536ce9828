using System;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Provides data for the request of the core for a surface that a view renders to.
    /// </summary>
    /// <remarks>
    /// A handler assigns <see cref="Surface"/>; when none does, the view gives its default surface,
    /// and without that the core renders to a bitmap surface of its own.
    /// </remarks>
    public class CreateSurfaceEventArgs : EventArgs
    {
        private readonly IWebView view;
        private readonly int width;
        private readonly int height;
        private ISurface surface;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CreateSurfaceEventArgs(IWebView view, int width, int height)
        {
            this.view = view;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Gets the view the surface is created for.
        /// </summary>
        public IWebView View
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return view; }
        }

        /// <summary>
        /// Gets the width of the surface, in pixels.
        /// </summary>
        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return width; }
        }

        /// <summary>
        /// Gets the height of the surface, in pixels.
        /// </summary>
        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return height; }
        }

        /// <summary>
        /// Gets or sets the surface the view renders to.
        /// </summary>
        public ISurface Surface
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return surface; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { surface = value; }
        }
    }
}
