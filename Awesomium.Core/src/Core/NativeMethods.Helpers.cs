using System;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    partial class NativeMethods
    {
        /// <summary>
        /// Creates the helpers once, before the first native call.
        /// </summary>
        static NativeMethods()
        {
            ExceptionHelper = new AweExceptionHelper();
            StringHelper = new AweStringHelper();
            WStringHelper = new AweWStringHelper();
        }

        /// <summary>
        /// Errors are not thrown across the native boundary: they are parked here and rethrown
        /// by the managed caller right after the native call returns.
        /// </summary>
        internal static class PendingException
        {
            /// <summary>
            /// Gets if an exception waits on the calling thread, or the core process has crashed.
            /// </summary>
            public static bool Pending
            {
                get { return ExceptionHelper.HasPending || CorePool.IsCrashed; }
            }

            /// <summary>
            /// Parks an exception for the calling thread. A second exception parked before the
            /// first is retrieved is dropped: the first one wins.
            /// </summary>
            public static void Set(Exception e)
            {
                ExceptionHelper.SetPending(e);
            }

            /// <summary>
            /// Takes the exception parked on the calling thread; with none parked, returns the
            /// exception that crashed the core process (it stays recorded), or null.
            /// </summary>
            public static Exception Retrieve()
            {
                Exception e = ExceptionHelper.Take();
                return e ?? CorePool.CrashException;
            }
        }

        // Entry points that the Windows Forms WebControl names (its frame stop, touch cancel,
        // token expansion, context menu and page-finished answers) and the generated list above
        // lacks.

        [DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Stop_Frame")]
        public static extern void WebView_Stop_Frame(HandleRef jarg1, int jarg2);

        [DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_Touch_Cancel_Event")]
        public static extern void WebView_Touch_Cancel_Event(HandleRef jarg1, int jarg2);

        [DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_ExpandToken")]
        public static extern void WebView_ExpandToken(HandleRef jarg1, IntPtr jarg2, bool jarg3);

        [DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_ShowContextMenu")]
        public static extern void WebView_ShowContextMenu(HandleRef jarg1, int jarg2);

        [DllImport("awesomium.dll, Awesomium.Core, Version=1.7.5.1, Culture=neutral, PublicKeyToken=e1a0d7c8071a5214", EntryPoint="Awe_WebView_LoadPageFinished")]
        public static extern void WebView_LoadPageFinished(HandleRef jarg1, int jarg2, [MarshalAs(UnmanagedType.LPWStr)]string jarg3);
    }

    /// <summary>
    /// Holds the exception parked by a native call, one slot per thread.
    /// </summary>
    internal sealed class AweExceptionHelper
    {
        [ThreadStatic]
        private static Exception pending;

        /// <summary>
        /// Gets if an exception is parked on the calling thread.
        /// </summary>
        public bool HasPending
        {
            get { return pending != null; }
        }

        /// <summary>
        /// Parks an exception on the calling thread unless one is already parked.
        /// </summary>
        public void SetPending(Exception e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            if (pending == null)
                pending = e;
        }

        /// <summary>
        /// Removes and returns the exception parked on the calling thread, or null.
        /// </summary>
        public Exception Take()
        {
            Exception e = pending;
            pending = null;
            return e;
        }
    }

    /// <summary>
    /// Reads narrow (ANSI on Windows, UTF-8 under Mono) strings that the native side returns as
    /// raw pointers.
    /// </summary>
    internal sealed class AweStringHelper
    {
        public string FromNative(IntPtr str)
        {
            return str == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(str);
        }
    }

    /// <summary>
    /// Reads UTF-16 strings that the native side returns as raw pointers.
    /// </summary>
    internal sealed class AweWStringHelper
    {
        public string FromNative(IntPtr str)
        {
            return str == IntPtr.Zero ? null : Marshal.PtrToStringUni(str);
        }
    }
}
