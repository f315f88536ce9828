/*
 * Presents a managed Stream to COM callers through IStream, forwarding reads, writes, seeks, size
 * changes and commits, and writing result counts through the optional out pointers only when they
 * are non-zero. Dispose only drops the reference and does not close the wrapped stream, which the
 * caller still owns; every forwarding method afterwards throws ObjectDisposedException. Clone,
 * LockRegion, Revert and UnlockRegion are marked obsolete as errors, so C# code cannot call them,
 * while COM callers reach bodies that do nothing.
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

    internal sealed class ManagedIStream : IStream, IDisposable
    {
        private Stream Stream;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ManagedIStream(Stream source)
        {
            this.Stream = source;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureNotDisposed()
        {
            if (this.Stream == null)
                throw new ObjectDisposedException("this");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("The method is not implemented", true)]
        public void Clone(out IStream ppstm)
        {
            ppstm = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Commit(int grfCommitFlags)
        {
            this.EnsureNotDisposed();
            this.Stream.Flush();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            const int defLen = 4096;
            this.EnsureNotDisposed();
            // Copies in chunks of at most 4096 bytes: for cb 10000 the loop reads 4096, 4096 and
            // then 1808, stopping early if the source returns 0 at end of stream.
            var data = new byte[defLen];
            var read = 0L;
            int num = default(int);
            while (read < cb)
            {
                num = this.Stream.Read(data, 0, (int)Math.Min(data.Length, cb - read));
                if (num == 0)
                    break;
                // Passing IntPtr.Zero skips the destination's written count, so the total reported
                // below assumes each chunk was fully written.
                pstm.Write(data, num, IntPtr.Zero);
                read += num;
            }
            if (IntPtr.Zero != pcbRead)
                Marshal.WriteInt64(pcbRead, read);
            if (IntPtr.Zero != pcbWritten)
                Marshal.WriteInt64(pcbWritten, read);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("The method is not implemented", true)]
        public void LockRegion(long libOffset, long cb, int dwLockType)
        {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            EnsureNotDisposed();
            var read = this.Stream.Read(pv, 0, cb);
            if (IntPtr.Zero != pcbRead)
                Marshal.WriteInt32(pcbRead, read);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("The method is not implemented", true)]
        public void Revert()
        {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            EnsureNotDisposed();
            // Casts the COM origin straight to SeekOrigin, so 0, 1 and 2 mean Begin, Current and
            // End.
            long newOffset = this.Stream.Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (IntPtr.Zero != plibNewPosition)
                Marshal.WriteInt64(plibNewPosition, newOffset);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSize(long libNewSize)
        {
            this.EnsureNotDisposed();
            // Throws whatever the wrapped stream throws if it cannot change its length.
            this.Stream.SetLength(libNewSize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
        {
            pstatstg = default(System.Runtime.InteropServices.ComTypes.STATSTG);
            EnsureNotDisposed();
            // Only these four fields are filled and grfStatFlag is ignored; the size is read from
            // the stream on each call.
            pstatstg.type = 2;
            pstatstg.cbSize = this.Stream.Length;
            pstatstg.grfMode = 2;
            pstatstg.grfLocksSupported = 2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("The method is not implemented", true)]
        public void UnlockRegion(long libOffset, long cb, int dwLockType)
        {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            EnsureNotDisposed();
            this.Stream.Write(pv, 0, cb);
            // Reports cb as written because Stream.Write either writes all the bytes or throws.
            if (IntPtr.Zero != pcbWritten)
                Marshal.WriteInt32(pcbWritten, cb);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Stream = null;
        }
    }
}
