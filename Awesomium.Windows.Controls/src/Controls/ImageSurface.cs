namespace Awesomium.Windows.Controls
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Awesomium.Core;

    public class ImageSurface : DependencyObject, ISurface, IDisposable
    {
        /// <summary>
        /// This event is triggered after the image is created.
        /// </summary>    
        public event SurfaceInitializedEventHandler Initialized;

        /// <summary>
        /// Raises the Initialized event.
        /// </summary>    
        protected virtual void OnInitialized(object sender, SurfaceInitializedEventArgs e)
        {
            var initialized = Initialized;
            if (initialized != null)
                initialized.Invoke(sender, e);
        }

        /// <summary>
        /// This event is triggered when the image is updated.
        /// </summary>    
        public event SurfaceUpdatedEventHandler Updated;

        /// <summary>
        /// Raises the Updated event.
        /// </summary>    
        protected virtual void OnUpdated(object sender, SurfaceUpdatedEventArgs e)
        {
            var updated = Updated;
            if (updated != null)
                updated(sender, e);
        }

        public ImageSurface(Matrix? deviceTransform)
        {
            m_deviceTransform = deviceTransform ?? Utilities.DEF_DEVICE_TRANSFORM;
        }

        // Code to execute when the instance is closing.
        [Obsolete("ISurface now implements IDisposable. Use Dispose.")]
        public void Close()
        {
            OnDispose(true);
        }

        private IWebView m_view;
        private Matrix m_deviceTransform;

        /// <summary>
        /// Gets the image as an ImageSource.
        /// </summary>
        /// <value>
        /// The image.
        /// </value>
        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            internal set { SetValue(_ImagePropertyKey, value); }
        }

        private WriteableBitmap Bitmap { get { return (WriteableBitmap)Image; } }

        // Code to execute when the instance is being initialized.
        void ISurface.Initialize(IWebView view, int width, int height)
        {
            m_view = view;


            // The image needs to be recreated.
            if (Bitmap == null || Bitmap.PixelWidth != width || Bitmap.PixelHeight != height)
            {
                const double DEFAULT_DPI = 96.0;
                // The device transform scales the DPI, e.g. M11 of 1.25 gives 120 DPI
                // horizontally, so the bitmap keeps its pixel size while WPF draws it at the
                // scaled layout size.
                double dpiX = DEFAULT_DPI * m_deviceTransform.M11;
                double dpiY = DEFAULT_DPI * m_deviceTransform.M22;

                // A transparent view needs an alpha channel, so it gets Bgra32; an opaque view
                // gets Bgr32.
                Image = new WriteableBitmap(width, height, dpiX, dpiY, view.IsTransparent ? PixelFormats.Bgra32 : PixelFormats.Bgr32, BitmapPalettes.WebPaletteTransparent);
                OnInitialized(this, new SurfaceInitializedEventArgs(view));
            }
        }

        // Code to execute when a frame needs to be painted.
        [HandleProcessCorruptedStateExceptions]
        void ISurface.Paint(IntPtr srcBuffer, int srcRowSpan, AweRect srcRect, AweRect destRect)
        {
            if (Bitmap == null)
                return;

            var srcIntRect = Utilities.GetInt32Rect(srcRect);
            // The buffer size passed to WritePixels must cover every row up to the bottom of the
            // source rectangle, e.g. Y 10 and Height 20 gives 30 rows of srcRowSpan bytes.
            var maxHeight = srcRect.Height + srcRect.Y;
            var destIntRect = Utilities.GetInt32Rect(destRect);

            try
            {
                Bitmap.WritePixels(srcIntRect, srcBuffer, srcRowSpan * maxHeight, srcRowSpan, destIntRect.X, destIntRect.Y);
                OnUpdated(this, new SurfaceUpdatedEventArgs(destRect));
            }
            catch (AccessViolationException)
            {
                // This exception is normally due to the host process getting killed for some reason.
                throw;
            }
            catch { }
        }

        [HandleProcessCorruptedStateExceptions]
        void ISurface.Scroll(int dx, int dy, AweRect clipRect)
        {
            if (Bitmap == null)
                return;

            var scroll = new AweRect(0, 0, clipRect.Width, clipRect.Height);
            var source = new AweRect(dx, dy, clipRect.Width, clipRect.Height);

            // The overlap of the clip area and the area shifted by dx, dy is the part that stays
            // visible; its size is the size of the block that is moved.
            scroll.Intersect(source);

            try
            {
                // When dx or dy is negative, the copy starts that far into the clip rectangle; a
                // positive offset starts it at the clip origin.
                var r = new Int32Rect(Math.Abs(Math.Min(dx, 0)) + clipRect.X, 
                    Math.Abs(Math.Min(dy, 0)) + clipRect.Y, 
                    scroll.Width, scroll.Height);

                // A scroll by at least the full clip width or height leaves no overlap, so nothing
                // is copied or reported.
                if (r.Width > 0 && r.Height > 0)
                {
                    var stride = Bitmap.BackBufferStride;

                    // The pixels are copied into a separate array first, because the source and
                    // destination areas overlap within the same bitmap.
                    var pixels = new byte[stride * r.Height];
                    Bitmap.CopyPixels(r, pixels, stride, 0);

                    // The intersection is in clip-relative coordinates, so it is shifted to bitmap
                    // coordinates before it is used as the write target and as the updated region.
                    scroll.Offset(clipRect.X, clipRect.Y);
                    Bitmap.WritePixels(new Int32Rect(0, 0, r.Width, r.Height), pixels, stride, scroll.X, scroll.Y);

                    OnUpdated(this, new SurfaceUpdatedEventArgs(scroll));
                }
            }
            catch (AccessViolationException)
            {
                // This exception is normally due to the host process getting killed for some reason.
                throw;
            }
            catch { }
        }

        public void Dispose()
        {
            OnDispose(true);

            // The surface has no finalizer work of its own, so after an explicit Dispose the
            // finalizer call is skipped.
            System.GC.SuppressFinalize(this);
        }

        protected virtual void OnDispose(bool disposing)
        {
            // Dispose and Close may both be called; only the first call does any work, and
            // Disposed is raised at most once.
            if (IsDisposed)
                return;

            // Image must be set to null in order for the WPF
            // image control to detach its internal bitmap from
            // our WriteableBitmap. If we don't do this, a AccessViolation
            // exception will be thrown the next time the bitmap is read from
            // by the control.

            if (disposing)
                Image = null;

            IsDisposed = true;

            if (disposing)
            {
                if (Disposed != null)
                    Disposed(this, EventArgs.Empty);
            }
        }

        public bool IsDisposed
        {
            get { return m_isDisposed; }
            internal set
            {
                if (m_isDisposed == value)
                    return;

                m_isDisposed = value;
            }
        }

        bool m_isDisposed = false;

        public event EventHandler Disposed;

        private static readonly DependencyPropertyKey _ImagePropertyKey = DependencyProperty.RegisterReadOnly("Image", typeof(ImageSource), typeof(ImageSurface), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty ImageProperty = _ImagePropertyKey.DependencyProperty;
    }
}
