using System;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    /// <summary>
    /// A native view that the page created (a popup or window.open) and that no managed view wraps
    /// yet. It keeps the native view alive and, for a window view on Windows, hosts it in a
    /// temporary window until a wrapping view gives it its real parent.
    /// </summary>
    public sealed class ChildWebView : IDisposable
    {
        #region Fields

        NativeHandle instance;
        IWebView parent;
        IntPtr temporaryWindow;
        bool isDisposed;

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps a native view created by the page of <paramref name="parent"/>.
        /// </summary>
        /// <param name="newViewInstance">The native view, as the engine reported it.</param>
        /// <param name="parent">The view whose page created the new view.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ChildWebView(IntPtr newViewInstance, IWebView parent)
        {
            this.instance = Utilities.ToHandle(newViewInstance, this);
            this.parent = parent;

            // A window view cannot live without a parent window; until a view wraps this one it
            // is hosted in a temporary window.
            if (Utilities.IsWindows && !Utilities.IsZero(newViewInstance) &&
                (WebViewType)NativeMethods.WebView_type(instance) == WebViewType.Window &&
                Utilities.IsZero(NativeMethods.WebView_parent_window(instance)))
            {
                temporaryWindow = Utilities.CreateTemporaryWindow();
                if (!Utilities.IsZero(temporaryWindow))
                    NativeMethods.WebView_set_parent_window(instance, temporaryWindow);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The native view.
        /// </summary>
        public NativeHandle Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return instance; }
        }

        /// <summary>
        /// The identifier of the native view, the same a view wrapping it will have.
        /// </summary>
        public int Identifier
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return instance.IsEmpty ? 0 : Utilities.GetViewId(instance.Handle); }
        }

        /// <summary>
        /// The view whose page created this view.
        /// </summary>
        public IWebView Parent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return parent; }
        }

        /// <summary>
        /// Whether this instance was disposed.
        /// </summary>
        public bool IsDisposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDisposed; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Destroys the temporary window that hosts the native view, if there is one. Called when
        /// the view gets its real parent or when the native view is destroyed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DestroyTemporaryWindow()
        {
            if (Utilities.IsZero(temporaryWindow))
                return;

            IntPtr window = temporaryWindow;
            temporaryWindow = IntPtr.Zero;
            Utilities.DestroyTemporaryWindow(window);
        }

        /// <summary>
        /// Releases the temporary window and forgets the native view. The native view itself is
        /// destroyed by <see cref="WebCore"/>, or owned by the view that wraps it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            if (isDisposed)
                return;

            DestroyTemporaryWindow();
            instance = NativeHandle.Empty;
            parent = null;
            isDisposed = true;
        }

        #endregion
    }
}
