using System;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    /// <summary>
    /// A touch event passed by value to WebView_InjectTouchEvent: one touch point.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WebTouchEventImpl
    {
        /// <summary>Native touch event type (start, move, end, cancel).</summary>
        public int Type;
        /// <summary>Bit field of <see cref="Modifiers"/>.</summary>
        public int Modifiers;
        /// <summary>Identifier of the touching pointer.</summary>
        public int PointerId;
        /// <summary>Position in view coordinates.</summary>
        public int X;
        public int Y;

    }

    /// <summary>
    /// Print settings passed by value to WebView_PrintToFile. BOOL fields are 4-byte integers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct PrintConfigImpl
    {
        /// <summary>Page size in points.</summary>
        public AweRect PageSize;
        /// <summary>Margins in points (X = left, Y = top, Width = right, Height = bottom).</summary>
        public AweRect Margins;
        /// <summary>Dots per inch.</summary>
        public int Dpi;
        [MarshalAs(UnmanagedType.Bool)]
        public bool SplitPagesIntoMultipleFiles;
        [MarshalAs(UnmanagedType.Bool)]
        public bool PrintSelectionOnly;
    }
}
