/*
 * Keeps a GDI+ bitmap that mirrors a web view's rendered pixels. Initialize makes the bitmap, and
 * makes it again when the size changes, using alpha only for transparent views. Paint copies a
 * rectangle from a native pixel buffer into the bitmap. Scroll shifts a region within the bitmap.
 * Both use one pattern: lock the source, hand its lock data to the bitmap's own lock through
 * CopyLockData, then unlock both. Both return early while the bitmap is null, and Image exposes
 * it.
 */
using System;
using System.Drawing;
using Awesomium.Core;
using Awesomium.Windows.Forms;
using System.Drawing.Imaging;

namespace Awesomium.Windows.Forms
{
    /// <summary>
    /// Represents a surface that supports the Windows GDI+ imaging.
    /// </summary>
    public class ImageSurface : Surface
    {
        /// <summary>
        /// Null before a successful Initialize and after disposal; Paint and Scroll do nothing in
        /// that state.
        /// </summary>
        private Bitmap image;

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ImageSurface()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnDispose()
        {
            base.OnDispose();

            if (image != null)
            {
                image.Dispose();

                // Clearing the field makes any later Paint or Scroll return early instead of
                // touching a disposed bitmap.
                image = null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Initialize(IWebView view, int width, int height)
        {
            // A bitmap of the same size is kept with its pixels; only a missing or resized bitmap
            // is replaced.
            if (image == null || image.Width != width || image.Height != height)
            {
                try
                {
                    if (image != null)
                    {
                        image.Dispose();
                        image = null;
                    }
                    // If construction throws, the catch leaves the field null, so later paints are
                    // skipped until a later Initialize succeeds.
                    image = new Bitmap(width, height, view.IsTransparent ? PixelFormat.Format32bppArgb : PixelFormat.Format32bppRgb);
                }
                catch { }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Paint(IntPtr srcBuffer, int srcRowSpan, AweRect srcRect, AweRect destRect)
        {
            var destBounds = Utilities.ToRectangle(destRect);
            if (image == null)
                return;

            try
            {
                // Wraps the native buffer in a bitmap that shares its memory, at 4 bytes per
                // pixel. For example, srcRowSpan 3200 with srcRect Y 10 and Height 90 gives an
                // 800x100 bitmap, which reaches the bottom row of srcRect.
                using (var src = new Bitmap(srcRowSpan / 4, srcRect.Height + srcRect.Y, srcRowSpan, image.PixelFormat, srcBuffer))
                {
                    var srcdata = src.LockBits(Utilities.ToRectangle(srcRect), ImageLockMode.ReadOnly, src.PixelFormat);
                    // UserInputBuffer makes the image's lock take the locked source pixels as its
                    // buffer for destRect; its UnlockBits writes them into the image. The image's
                    // lock gets its own copy of the lock data, so the source's can be unlocked.
                    var destdata = CopyLockData(srcdata);
                    image.LockBits(destBounds, ImageLockMode.WriteOnly | ImageLockMode.UserInputBuffer, image.PixelFormat, destdata);
                    image.UnlockBits(destdata);
                    // The source stays locked until the image's UnlockBits has read through
                    // destdata's Scan0, which points into the source's locked memory.
                    src.UnlockBits(srcdata);
                }
            }
            catch (AccessViolationException)
            {
                // Access violations are rethrown; HandleProcessCorruptedStateExceptions lets them
                // reach this handler. Every other failure is ignored.
                throw;
            }
            catch { }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Scroll(int dx, int dy, AweRect clipRect)
        {
            if (image == null)
                return;

            // With clip (0,0,100,50) and dy -10, da becomes (0,0,100,40) and sourcerect
            // (0,10,100,40). Rows 10 to 49 move to rows 0 to 39. With dy +10, rows 0 to 39 move to
            // rows 10 to 49.
            var db = new Rectangle(dx, dy, clipRect.Width, clipRect.Height);
            var da = new Rectangle(0, 0, clipRect.Width, clipRect.Height);
            da.Intersect(db);
            da.Offset(clipRect.X, clipRect.Y);
            var sourcerect = new Rectangle(Math.Abs(Math.Min(dx, 0)) + clipRect.X, Math.Abs(Math.Min(dy, 0)) + clipRect.Y, da.Width, da.Height);
            try
            {
                // Cloning first gives a separate copy of the source pixels, so overlapping source
                // and destination rows are not overwritten mid-copy.
                using (var src = image.Clone(sourcerect, image.PixelFormat))
                {
                    var srcdata = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, src.PixelFormat);
                    var destdata = CopyLockData(srcdata);
                    image.LockBits(da, ImageLockMode.WriteOnly | ImageLockMode.UserInputBuffer, image.PixelFormat, destdata);
                    image.UnlockBits(destdata);
                    src.UnlockBits(srcdata);
                }
            }
            catch (AccessViolationException)
            {
                throw;
            }
            catch { }
        }

        /// <summary>
        /// The lock data of a locked source, as the user buffer of the image's own lock.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static BitmapData CopyLockData(BitmapData source)
        {
            // Carries only size, stride, format and Scan0, so the image's lock reads straight from
            // the source's locked pixels.
            return new BitmapData { Width = source.Width, Height = source.Height, Stride = source.Stride, PixelFormat = source.PixelFormat, Scan0 = source.Scan0 };
        }

        /// <summary>
        /// Gets an System.Drawing.Image whose dimensions are the same as this surface.
        /// </summary>
        public Image Image
        {
            // Returns the live bitmap, not a copy. Initialize replaces it after a resize, and it
            // is null after disposal.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return image; }
        }
    }
}
