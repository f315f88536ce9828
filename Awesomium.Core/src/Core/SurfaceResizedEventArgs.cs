/*
 * Reports a surface size change as its new and old width and height, which are fixed at
 * construction and read-only afterwards.
 */
namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    public class SurfaceResizedEventArgs : EventArgs
    {
        private int newWidth;
        private int newHeight;
        private int oldWidth;
        private int oldHeight;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SurfaceResizedEventArgs(int newWidth, int newHeight, int oldWidth, int oldHeight)
        {
            this.newWidth = newWidth;
            this.newHeight = newHeight;
            this.oldWidth = oldWidth;
            this.oldHeight = oldHeight;
        }

        public int NewWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.newWidth;
            }
        }

        public int NewHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.newHeight;
            }
        }

        public int OldWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.oldWidth;
            }
        }

        public int OldHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.oldHeight;
            }
        }
    }
}
