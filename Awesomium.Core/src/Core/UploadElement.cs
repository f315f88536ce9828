using System;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    /// <summary>
    /// One element of the body of a resource request: either a file path or a block of bytes.
    /// The native element belongs to the request and is valid only while the request is.
    /// </summary>
    public class UploadElement
    {
        private readonly UploadElementImpl impl;

        internal UploadElement(IntPtr cPtr)
        {
            // The engine owns the element; there is no native delete for it.
            impl = new UploadElementImpl(cPtr, false);
        }

        /// <summary>
        /// Gets if this element is a file path.
        /// </summary>
        public bool IsFilePath
        {
            get { return impl.IsFilePath; }
        }

        /// <summary>
        /// Gets if this element is a block of bytes.
        /// </summary>
        public bool IsBytes
        {
            get { return impl.IsBytes; }
        }

        /// <summary>
        /// Gets the number of bytes, when <see cref="IsBytes"/>.
        /// </summary>
        public uint NumBytes
        {
            get { return impl.NumBytes; }
        }

        /// <summary>
        /// Gets a pointer to the bytes, when <see cref="IsBytes"/>; read at most
        /// <see cref="NumBytes"/> bytes from it.
        /// </summary>
        public IntPtr Bytes
        {
            get { return impl.Bytes; }
        }

        /// <summary>
        /// Gets the file path, when <see cref="IsFilePath"/>.
        /// </summary>
        public string FilePath
        {
            get { return impl.FilePath; }
        }

        /// <summary>
        /// Copies the bytes into a managed array; empty when the element is not bytes.
        /// </summary>
        public byte[] GetBytes()
        {
            if (!IsBytes)
                return new byte[0];

            uint size = NumBytes;
            byte[] result = new byte[size];
            if (size > 0)
                Marshal.Copy(Bytes, result, 0, (int)size);
            return result;
        }
    }
}
