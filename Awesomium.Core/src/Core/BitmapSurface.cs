namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A surface that keeps the view's pixels in a native BGRA buffer of a fixed size. It is the
    /// surface a view renders to when no other surface is given.
    /// </summary>
    public class BitmapSurface : Surface
    {
        /// <summary>
        /// Creates a bitmap surface of the given size.
        /// </summary>
        /// <param name="width">The width, in pixels.</param>
        /// <param name="height">The height, in pixels.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitmapSurface(int width, int height)
            : base(NativeMethods.new_BitmapSurface(width, height), true, width, height)
        {
        }

        /// <summary>
        /// Gets the native pixel buffer: <see cref="Surface.Height"/> rows of <see cref="RowSpan"/>
        /// bytes, 32-bit BGRA.
        /// </summary>
        public IntPtr Buffer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                VerifyLive();
                return NativeMethods.BitmapSurface_buffer(CPtr);
            }
        }

        /// <summary>
        /// Gets the number of bytes of one row of the buffer.
        /// </summary>
        public int RowSpan
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                VerifyLive();
                return NativeMethods.BitmapSurface_row_span(CPtr);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Initialize(IWebView view, int width, int height)
        {
            // The native buffer is allocated once with the size given at construction.
            if (width != NativeMethods.BitmapSurface_width(CPtr) || height != NativeMethods.BitmapSurface_height(CPtr))
                throw new InvalidOperationException(String.Format("A {0}x{1} bitmap surface cannot be initialized with size {2}x{3}.",
                    NativeMethods.BitmapSurface_width(CPtr), NativeMethods.BitmapSurface_height(CPtr), width, height));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Paint(IntPtr srcBuffer, int srcRowSpan, AweRect srcRect, AweRect destRect)
        {
            // The explicit export runs the native BitmapSurface's own copy, not the overridden
            // (managed) one, so this does not call back here.
            NativeMethods.BitmapSurface_PaintExplicitBitmapSurface(CPtr, srcBuffer, srcRowSpan, srcRect, destRect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Scroll(int dx, int dy, AweRect clipRect)
        {
            NativeMethods.BitmapSurface_ScrollExplicitBitmapSurface(CPtr, dx, dy, clipRect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void OnDelete(bool isDisposing)
        {
            // On finalization an empty pointer is passed instead of the live one.
            NativeMethods.delete_BitmapSurface(isDisposing ? (HandleRef)CPtr : CPtr.GetEmpty());
        }
    }
}
