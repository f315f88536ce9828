namespace Awesomium.Core
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The native surface factory installed on the core (WebCore_set_surface_factory). The engine
    /// asks it for a surface when a view is created or resized, and to destroy a surface it no
    /// longer uses. It keeps every surface it handed out alive until then.
    /// </summary>
    internal class SurfaceFactory : NativeViewModel
    {
        #region Native Callbacks

        /// <summary>
        /// Slot 0 of SurfaceFactory_director_connect: CreateSurface(WebView*, width, height) → Surface*.
        /// </summary>
        internal delegate IntPtr DelegateSurfaceFactory_0(IntPtr view, int width, int height);

        /// <summary>
        /// Slot 1 of SurfaceFactory_director_connect: DestroySurface(Surface*).
        /// </summary>
        internal delegate void DelegateSurfaceFactory_1(IntPtr surface);

        // Held for the lifetime of the native object: the engine keeps only the function pointers.
        private DelegateSurfaceFactory_0 createDelegate;
        private DelegateSurfaceFactory_1 destroyDelegate;

        #endregion

        private readonly Dictionary<IntPtr, Surface> surfaces = new Dictionary<IntPtr, Surface>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SurfaceFactory()
            : base(NativeMethods.new_SurfaceFactory(), true)
        {
            createDelegate = new DelegateSurfaceFactory_0(OnCreateSurface);
            destroyDelegate = new DelegateSurfaceFactory_1(OnDestroySurface);
            NativeMethods.SurfaceFactory_director_connect(CPtr, createDelegate, destroyDelegate);
        }

        /// <summary>
        /// Gets the native factory pointer, to install with WebCore_set_surface_factory.
        /// </summary>
        internal IntPtr Handle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return CPtr.Handle; }
        }

        /// <summary>
        /// Gets the managed surface behind a native Surface pointer (such as WebView_surface
        /// returns), or null when this factory did not create it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Surface GetSurface(IntPtr nativeSurface)
        {
            Surface surface;

            lock (surfaces)
            {
                return surfaces.TryGetValue(nativeSurface, out surface) ? surface : null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IntPtr OnCreateSurface(IntPtr view, int width, int height)
        {
            // An exception must not unwind through the engine's frames; it is parked and raised
            // again on the managed side after the native call returns.
            try
            {
                // The core asks the view's host for a surface; without one the view renders to a
                // bitmap of its size.
                Surface surface = WebCore.CreateSurface(view, width, height) ?? new BitmapSurface(width, height);

                lock (surfaces)
                {
                    surfaces[surface.NativeSurface] = surface;
                }

                return surface.NativeSurface;
            }
            catch (Exception e)
            {
                NativeMethods.PendingException.Set(e);
                return IntPtr.Zero;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDestroySurface(IntPtr nativeSurface)
        {
            try
            {
                Surface surface;

                lock (surfaces)
                {
                    if (!surfaces.TryGetValue(nativeSurface, out surface))
                        return;

                    surfaces.Remove(nativeSurface);
                }

                surface.Dispose();
            }
            catch (Exception e)
            {
                NativeMethods.PendingException.Set(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDispose()
        {
            Surface[] list;

            lock (surfaces)
            {
                list = new Surface[surfaces.Count];
                surfaces.Values.CopyTo(list, 0);
                surfaces.Clear();
            }

            foreach (Surface surface in list)
                surface.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void OnDelete(bool isDisposing)
        {
            // On finalization an empty pointer is passed instead of the live one.
            NativeMethods.delete_SurfaceFactory(isDisposing ? (HandleRef)CPtr : CPtr.GetEmpty());
        }
    }
}
