namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that a surface was prepared for a view.
    /// </summary>
    public class SurfaceInitializedEventArgs : EventArgs
    {
        private IWebView view;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SurfaceInitializedEventArgs(IWebView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Gets the view the surface renders.
        /// </summary>
        public IWebView View
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.view;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the Initialized event of a surface.
    /// </summary>
    public delegate void SurfaceInitializedEventHandler(object sender, SurfaceInitializedEventArgs e);
}
