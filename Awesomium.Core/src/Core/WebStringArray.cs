using System;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Wraps a native array of strings (file lists, accept types, print results).
    /// </summary>
    [ThreadSafe]
    internal class WebStringArray : NativeViewModel
    {
        /// <summary>
        /// Creates a new, empty native array owned by this wrapper.
        /// </summary>
        public WebStringArray()
            : base(NativeMethods.new_WebStringArray_0(), true, true)
        {
        }

        /// <summary>
        /// Wraps an existing native array; cMemoryOwn tells whether Dispose deletes it.
        /// </summary>
        public WebStringArray(IntPtr cPtr, bool cMemoryOwn)
            : base(cPtr, cMemoryOwn, true)
        {
        }

        internal override void OnDelete(bool isDisposing)
        {
            // From the finalizer an empty handle is passed, so the native delete receives no live
            // pointer.
            NativeMethods.delete_WebStringArray(isDisposing ? (HandleRef)CPtr : CPtr.GetEmpty());
        }

        /// <summary>
        /// Gets the native pointer, to be passed to native calls that take the array.
        /// </summary>
        public IntPtr Pointer
        {
            get { return CPtr.Handle; }
        }

        /// <summary>
        /// Gets the number of strings.
        /// </summary>
        public uint Count
        {
            get
            {
                VerifyLive();
                return NativeMethods.WebStringArray_size(CPtr);
            }
        }

        /// <summary>
        /// Gets the string at the given index.
        /// </summary>
        public string this[uint index]
        {
            get
            {
                VerifyLive();
                if (index >= NativeMethods.WebStringArray_size(CPtr))
                    throw new ArgumentOutOfRangeException("index");
                return NativeMethods.WebStringArray_At_0(CPtr, index) ?? string.Empty;
            }
        }

        /// <summary>
        /// Appends a copy of the string to the native array.
        /// </summary>
        public void Push(string item)
        {
            VerifyLive();
            NativeMethods.WebStringArray_Push(CPtr, item ?? string.Empty);
        }

        /// <summary>
        /// Copies the strings into a managed array.
        /// </summary>
        public string[] ToArray()
        {
            uint count = Count;
            string[] result = new string[count];
            for (uint i = 0; i < count; i++)
                result[i] = NativeMethods.WebStringArray_At_0(CPtr, i) ?? string.Empty;
            return result;
        }
    }
}
