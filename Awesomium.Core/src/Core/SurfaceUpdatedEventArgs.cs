namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports the part of a surface that was painted or scrolled, so only that part is redrawn.
    /// </summary>
    public class SurfaceUpdatedEventArgs : EventArgs
    {
        private AweRect dirtyRegion;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SurfaceUpdatedEventArgs(AweRect dirtyRegion)
        {
            this.dirtyRegion = dirtyRegion;
        }

        /// <summary>
        /// Gets the changed rectangle, in surface coordinates.
        /// </summary>
        public AweRect DirtyRegion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.dirtyRegion;
            }
        }
    }

    /// <summary>
    /// Represents the method that handles the Updated event of a surface.
    /// </summary>
    public delegate void SurfaceUpdatedEventHandler(object sender, SurfaceUpdatedEventArgs e);
}
