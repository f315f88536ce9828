/*
 * Wraps a native file-chooser description and exposes its mode, title, default file name and
 * accepted types as read-only properties, each of which calls NativeMethods with the wrapped
 * pointer CPtr. The two string getters check PendingException after their native call and throw it
 * before returning.
 */
namespace Awesomium.Core
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    internal class WebFileChooserInfo : NativeViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WebFileChooserInfo(IntPtr cPtr, bool cMemoryOwn) : 
                base(cPtr, cMemoryOwn)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void OnDelete(bool isDisposing)
        {
            // The real handle goes to the native delete only when isDisposing is true; otherwise
            // the handle from CPtr.GetEmpty() is passed instead.
            NativeMethods.delete_WebFileChooserInfo(isDisposing ? (HandleRef)CPtr : CPtr.GetEmpty());
        }

        public WebFileChooserMode Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The native value is cast straight to the enum, so a value with no matching
                // member is not rejected here.
                return (WebFileChooserMode)NativeMethods.WebFileChooserInfo_mode_get(CPtr);
            }
        }

        // Gets the Title of the dialog
        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var ret = NativeMethods.WebFileChooserInfo_title_get(CPtr);
                if (NativeMethods.PendingException.Pending)
					throw NativeMethods.PendingException.Retrieve();
				return ret;
            }
        }

        // Gets the Default File Name
        public string DefaultFileName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var ret = NativeMethods.WebFileChooserInfo_default_file_name_get(CPtr);
				if (NativeMethods.PendingException.Pending)
					throw NativeMethods.PendingException.Retrieve();
				return ret;
            }
        }

        public WebStringArray AcceptTypes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var retPtr = NativeMethods.WebFileChooserInfo_accept_types_get(CPtr);
                // A zero pointer becomes null, and callers must handle that case; otherwise the
                // wrapper is built with cMemoryOwn set to false.
                return (retPtr == IntPtr.Zero ? null : new WebStringArray(retPtr, false));
            }
        }
    }
}
