/*
 * Wraps a raw COM interface pointer in a SafeHandle so the runtime calls Release on it once, when
 * the handle is disposed or finalized.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

#endregion

namespace Awesomium.Windows
{
    internal class SafeMILHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Passing true makes the handle own the pointer, so ReleaseHandle runs for any value other
        /// than zero or minus one.
        /// </summary>
        [SecurityCritical, SecuritySafeCritical]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        internal SafeMILHandle()
            : base(true)
        {
        }

        [SecurityCritical]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ReleaseHandle()
        {
            ReleaseInterface(ref this.handle);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReleaseInterface(ref IntPtr ptr)
        {
            if ((IntPtr.Zero != ptr))
            {
                Marshal.Release(ptr);
            }
            // Zeroing the pointer keeps a repeated call from releasing the same interface twice.
            ptr = IntPtr.Zero;
        }
    }
}
