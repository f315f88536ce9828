namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Base of the managed surfaces the engine can paint into. Each instance owns a native Surface
    /// whose Paint and Scroll calls come back to <see cref="Paint"/> and <see cref="Scroll"/>;
    /// after each, <see cref="Updated"/> reports the changed rectangle.
    /// </summary>
    public abstract class Surface : NativeViewModel, ISurface
    {
        #region Native Callbacks

        /// <summary>
        /// Slot 0 of Surface_director_connect / BitmapSurface_director_connect: Paint.
        /// </summary>
        internal delegate void DelegateSurface_0(IntPtr srcBuffer, int srcRowSpan, AweRect srcRect, AweRect destRect);

        /// <summary>
        /// Slot 1 of Surface_director_connect / BitmapSurface_director_connect: Scroll.
        /// </summary>
        internal delegate void DelegateSurface_1(int dx, int dy, AweRect clipRect);

        // Held for the lifetime of the native object: the engine keeps only the function pointers.
        private DelegateSurface_0 paintDelegate;
        private DelegateSurface_1 scrollDelegate;

        #endregion

        #region Fields

        private IntPtr nativeSurface;
        private int width;
        private int height;
        private SurfaceUpdatedEventHandler updated;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a surface with a new native Surface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Surface()
            : this(NativeMethods.new_Surface(), false, 0, 0)
        {
        }

        /// <summary>
        /// Creates a surface of a known size with a new native Surface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Surface(int width, int height)
            : this(NativeMethods.new_Surface(), false, width, height)
        {
        }

        /// <summary>
        /// Wraps and owns a new native Surface or BitmapSurface and connects its callbacks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Surface(IntPtr cPtr, bool isBitmapSurface, int width, int height)
            : base(cPtr, true)
        {
            this.width = width;
            this.height = height;
            this.paintDelegate = new DelegateSurface_0(OnNativePaint);
            this.scrollDelegate = new DelegateSurface_1(OnNativeScroll);

            if (isBitmapSurface)
            {
                NativeMethods.BitmapSurface_director_connect(CPtr, paintDelegate, scrollDelegate);
                // The engine expects the base Surface pointer, which need not equal the derived one.
                this.nativeSurface = NativeMethods.BitmapSurface_Upcast(cPtr);
            }
            else
            {
                NativeMethods.Surface_director_connect(CPtr, paintDelegate, scrollDelegate);
                this.nativeSurface = cPtr;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs after a part of the surface was painted or scrolled.
        /// </summary>
        public event SurfaceUpdatedEventHandler Updated
        {
            add { updated += value; }
            remove { updated -= value; }
        }

        /// <summary>
        /// Raises <see cref="Updated"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnUpdated(object sender, SurfaceUpdatedEventArgs e)
        {
            SurfaceUpdatedEventHandler handler = updated;

            if (handler != null)
                handler(sender, e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the width of the surface, in pixels, as given to <see cref="Initialize"/>.
        /// </summary>
        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return width; }
        }

        /// <summary>
        /// Gets the height of the surface, in pixels, as given to <see cref="Initialize"/>.
        /// </summary>
        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return height; }
        }

        /// <summary>
        /// Gets the native Surface pointer to hand to the engine.
        /// </summary>
        internal IntPtr NativeSurface
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return nativeSurface; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prepares the surface for a view of the given size.
        /// </summary>
        protected abstract void Initialize(IWebView view, int width, int height);

        /// <summary>
        /// Copies the <paramref name="srcRect"/> part of the engine's BGRA buffer to
        /// <paramref name="destRect"/> of the surface.
        /// </summary>
        protected abstract void Paint(IntPtr srcBuffer, int srcRowSpan, AweRect srcRect, AweRect destRect);

        /// <summary>
        /// Moves the pixels inside <paramref name="clipRect"/> by <paramref name="dx"/>,
        /// <paramref name="dy"/>.
        /// </summary>
        protected abstract void Scroll(int dx, int dy, AweRect clipRect);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void OnDelete(bool isDisposing)
        {
            // On finalization an empty pointer is passed instead of the live one.
            NativeMethods.delete_Surface(isDisposing ? (HandleRef)CPtr : CPtr.GetEmpty());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ISurface.Initialize(IWebView view, int width, int height)
        {
            this.width = width;
            this.height = height;
            Initialize(view, width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ISurface.Paint(IntPtr srcBuffer, int srcRowSpan, AweRect srcRect, AweRect destRect)
        {
            Paint(srcBuffer, srcRowSpan, srcRect, destRect);
            OnUpdated(this, new SurfaceUpdatedEventArgs(destRect));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ISurface.Scroll(int dx, int dy, AweRect clipRect)
        {
            Scroll(dx, dy, clipRect);
            OnUpdated(this, new SurfaceUpdatedEventArgs(clipRect));
        }

        /// <summary>
        /// Paint callback of the native surface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnNativePaint(IntPtr srcBuffer, int srcRowSpan, AweRect srcRect, AweRect destRect)
        {
            // An exception must not unwind through the engine's frames; it is parked and raised
            // again on the managed side after the native call returns.
            try
            {
                ((ISurface)this).Paint(srcBuffer, srcRowSpan, srcRect, destRect);
            }
            catch (Exception e)
            {
                NativeMethods.PendingException.Set(e);
            }
        }

        /// <summary>
        /// Scroll callback of the native surface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnNativeScroll(int dx, int dy, AweRect clipRect)
        {
            try
            {
                ((ISurface)this).Scroll(dx, dy, clipRect);
            }
            catch (Exception e)
            {
                NativeMethods.PendingException.Set(e);
            }
        }

        #endregion
    }
}
