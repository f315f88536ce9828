/*
 * Exposes a COM IStream to .NET code as a read-only, seekable Stream. The constructor takes over
 * the caller's interface reference, and every member that touches it first checks that it is still
 * held, so calls after Close throw ObjectDisposedException. Read and Seek hand the COM methods
 * small unmanaged buffers that receive the byte count or new position, and free them in finally
 * blocks.
 */
namespace Awesomium.Windows
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.InteropServices;
    using BYTE = System.Byte;

    #endregion

    internal sealed class ComStream : Stream
    {
        /// <summary>
        /// Holds the only reference to the wrapped interface after construction; null marks the
        /// wrapper as closed.
        /// </summary>
        private IStream Stream;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureNotDisposed()
        {
            if (this.Stream == null)
                throw new ObjectDisposedException("this");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComStream(ref IStream stream)
        {
            this.Stream = stream;
            // Clearing the caller's variable moves ownership here, so the interface is released
            // once, by Close.
            stream = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Close()
        {
            if (this.Stream != null)
            {
                // Releases the COM reference and leaves the field null, so a second Close does
                // nothing.
                WinAPI.Utilities.SafeRelease(ref this.Stream);
            }
        }

        public override bool CanRead
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public override bool CanSeek
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public override bool CanWrite
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Flush()
        {}

        public override long Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                EnsureNotDisposed();
                System.Runtime.InteropServices.ComTypes.STATSTG lStat;
                // Queries the COM stream on each call, so the length is never cached.
                this.Stream.Stat(out lStat, 1);
                return lStat.cbSize;
            }
        }

        public override long Position
        {
            // Seeking zero bytes from the current position moves nothing and returns where the
            // stream is.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.Seek(0, SeekOrigin.Current); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.Seek(value, SeekOrigin.Begin); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Read(byte[] buffer, int offset, int count)
        {
            EnsureNotDisposed();
            var iRead = IntPtr.Zero;
            var data = default(byte[]);
            try
            {
                iRead = Marshal.AllocHGlobal(4);
                // Reads into a fresh array, then copies only the bytes actually read: count 10
                // with 6 bytes left copies 6 to buffer at offset and returns 6, and at the end of
                // the stream it returns 0.
                data = new byte[count];
                this.Stream.Read(data, count, iRead);
                Array.Copy(data, 0, buffer, offset, Marshal.ReadInt32(iRead));
                return Marshal.ReadInt32(iRead);
            }
            finally
            {
                WinAPI.Utilities.SafeFreeHGlobal(ref iRead);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override long Seek(long offset, SeekOrigin origin)
        {
            EnsureNotDisposed();
            var newPosPtr = IntPtr.Zero;
            try
            {
                newPosPtr = Marshal.AllocHGlobal(8);
                // The cast relies on SeekOrigin's Begin, Current and End matching the COM seek
                // origins 0, 1 and 2.
                this.Stream.Seek(offset, (int)origin, newPosPtr);
                return Marshal.ReadInt64(newPosPtr);
            }
            finally
            {
                WinAPI.Utilities.SafeFreeHGlobal(ref newPosPtr);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetLength(long value)
        {
            // The wrapper is read-only, matching CanWrite returning false.
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Write(BYTE[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }
    }
}
