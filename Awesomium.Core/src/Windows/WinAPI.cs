namespace Awesomium.Windows
{
    #region Using Directives

    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Text;

    #endregion

    /// <summary>
    /// The few user32 functions the libraries use to find, subclass and create native windows.
    /// Windows only: callers guard these with Utilities.IsWindows.
    /// </summary>
    internal static class WinAPI
    {
        private const string USER32 = "user32.dll";

        #region Types

        /// <summary>
        /// Window procedure with the message as an enumeration.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate IntPtr WinProc(IntPtr hwnd, WindowMessages.Enumerator msg, IntPtr wParam, LPARAM lParam);

        /// <summary>
        /// Called for each child window; return false to stop the enumeration.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate bool EnumWindowsProc(IntPtr hwnd, IntPtr lParam);

        /// <summary>
        /// Offsets for Get/SetWindowLong.
        /// </summary>
        public enum GWLParameter
        {
            GWL_WNDPROC = -4,
            GWL_HINSTANCE = -6,
            GWL_HWNDPARENT = -8,
            GWL_ID = -12,
            GWL_STYLE = -16,
            GWL_EXSTYLE = -20,
            GWL_USERDATA = -21
        }

        /// <summary>
        /// Window styles (WS_*).
        /// </summary>
        [Flags]
        public enum WindowStyles : uint
        {
            WS_OVERLAPPED = 0x00000000,
            WS_MAXIMIZEBOX = 0x00010000,
            WS_MINIMIZEBOX = 0x00020000,
            WS_THICKFRAME = 0x00040000,
            WS_SYSMENU = 0x00080000,
            WS_HSCROLL = 0x00100000,
            WS_VSCROLL = 0x00200000,
            WS_DLGFRAME = 0x00400000,
            WS_BORDER = 0x00800000,
            WS_CAPTION = 0x00C00000,
            WS_MAXIMIZE = 0x01000000,
            WS_CLIPCHILDREN = 0x02000000,
            WS_CLIPSIBLINGS = 0x04000000,
            WS_DISABLED = 0x08000000,
            WS_VISIBLE = 0x10000000,
            WS_MINIMIZE = 0x20000000,
            WS_CHILD = 0x40000000,
            WS_POPUP = 0x80000000
        }

        /// <summary>
        /// A message's lParam with its two 16-bit halves (signed, as client coordinates are).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct LPARAM
        {
            public IntPtr Value;

            public LPARAM(IntPtr value)
            {
                Value = value;
            }

            public int LoWord
            {
                get { return (short)(Value.ToInt64() & 0xFFFF); }
            }

            public int HiWord
            {
                get { return (short)((Value.ToInt64() >> 16) & 0xFFFF); }
            }
        }

        #endregion

        #region Imports

        [DllImport(USER32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumChildWindows(IntPtr hwndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport(USER32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "CreateWindowExW")]
        private static extern IntPtr CreateWindowExNative(int dwExStyle, string lpClassName, string lpWindowName,
            WindowStyles dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu,
            IntPtr hInstance, IntPtr lpParam);

        [DllImport(USER32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DestroyWindow(IntPtr hwnd);

        [DllImport(USER32)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

        [DllImport(USER32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetClassNameW")]
        private static extern int GetClassNameNative(IntPtr hwnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport(USER32, CharSet = CharSet.Unicode)]
        public static extern IntPtr CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hwnd, WindowMessages.Enumerator msg, IntPtr wParam, LPARAM lParam);

        [DllImport(USER32, CharSet = CharSet.Unicode, EntryPoint = "SetWindowLongW")]
        private static extern IntPtr SetWindowLong32(IntPtr hwnd, GWLParameter nIndex, IntPtr dwNewLong);

        [DllImport(USER32, CharSet = CharSet.Unicode, EntryPoint = "SetWindowLongPtrW")]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hwnd, GWLParameter nIndex, IntPtr dwNewLong);

        #endregion

        #region Wrappers

        /// <summary>
        /// Creates a window; lpParam is the creation parameter (0 for none).
        /// </summary>
        public static IntPtr CreateWindowEx(int dwExStyle, string lpClassName, string lpWindowName, WindowStyles dwStyle,
            int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, int lpParam)
        {
            return CreateWindowExNative(dwExStyle, lpClassName, lpWindowName, dwStyle, x, y, nWidth, nHeight,
                hWndParent, hMenu, hInstance, new IntPtr(lpParam));
        }

        /// <summary>
        /// Gets the class name of a window, or an empty string.
        /// </summary>
        public static string GetClassName(IntPtr hwnd)
        {
            StringBuilder name = new StringBuilder(256);
            int length = GetClassNameNative(hwnd, name, name.Capacity);
            return length > 0 ? name.ToString(0, length) : string.Empty;
        }

        /// <summary>
        /// Wraps a raw lParam.
        /// </summary>
        public static LPARAM ToLParam(IntPtr lParam)
        {
            return new LPARAM(lParam);
        }

        /// <summary>
        /// Installs a window procedure and returns the previous one. The caller must keep the
        /// delegate alive for as long as it is installed.
        /// </summary>
        public static IntPtr SetWindowProc(IntPtr hwnd, GWLParameter nIndex, WinProc newProc)
        {
            return SetWindowProc(hwnd, nIndex, Marshal.GetFunctionPointerForDelegate(newProc));
        }

        /// <summary>
        /// Installs a window procedure given as a pointer (e.g. to restore the previous one) and
        /// returns the one it replaced.
        /// </summary>
        public static IntPtr SetWindowProc(IntPtr hwnd, GWLParameter nIndex, IntPtr newProc)
        {
            return IntPtr.Size == 8
                ? SetWindowLongPtr64(hwnd, nIndex, newProc)
                : SetWindowLong32(hwnd, nIndex, newProc);
        }

        #endregion

        /// <summary>
        /// Release helpers for COM and unmanaged memory.
        /// </summary>
        internal static class Utilities
        {
            /// <summary>
            /// Releases the COM object (if any) and clears the reference.
            /// </summary>
            public static void SafeRelease(ref IStream comObject)
            {
                IStream item = comObject;
                comObject = null;
                if (item != null && Marshal.IsComObject(item))
                    Marshal.ReleaseComObject(item);
            }

            /// <summary>
            /// Frees memory from Marshal.AllocHGlobal (if any) and clears the pointer.
            /// </summary>
            public static void SafeFreeHGlobal(ref IntPtr memory)
            {
                IntPtr item = memory;
                memory = IntPtr.Zero;
                if (item != IntPtr.Zero)
                    Marshal.FreeHGlobal(item);
            }
        }
    }

    /// <summary>
    /// An inclusive range of integers.
    /// </summary>
    internal struct Range
    {
        private readonly int start;
        private readonly int end;

        public Range(int start, int end)
        {
            this.start = Math.Min(start, end);
            this.end = Math.Max(start, end);
        }

        public int Start
        {
            get { return start; }
        }

        public int End
        {
            get { return end; }
        }

        public bool Contains(int value)
        {
            return value >= start && value <= end;
        }
    }
}
