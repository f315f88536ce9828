using System;
using System.Runtime.InteropServices;
using Awesomium.Core.Helpers;

namespace Awesomium.Core
{
    [ThreadSafe]
    internal partial class WebKeyboardEventImpl : NativeViewModel
    {
        /// <summary>
        /// The third argument true is passed to NativeViewModel unchanged; cMemoryOwn tells the
        /// base whether this wrapper owns the native event.
        /// </summary>
        private WebKeyboardEventImpl(IntPtr cPtr, Boolean cMemoryOwn)
            : base(cPtr, cMemoryOwn, true)
        {
            // Triggers the static constructor before any property reaches the native event.
            WebKeyboardEventImpl.ForceStaticCtor();
        }

        internal override void OnDelete(Boolean isDisposing)
        {
            // On a dispose call the real handle is passed so the native event is freed; from a
            // finalizer an empty handle is passed instead, so the native delete receives no live
            // pointer.
            NativeMethods.delete_WebKeyboardEvent((isDisposing ? (HandleRef)CPtr : CPtr.GetEmpty()));
        }

        public WebKeyboardEventType Type
        {
            // Each getter and setter reads or writes the native event directly, so nothing is
            // cached; enums cross as Int32 in both directions.
            get { return (WebKeyboardEventType)NativeMethods.WebKeyboardEvent_type_get(CPtr); }
            set { NativeMethods.WebKeyboardEvent_type_set(CPtr, (Int32)value); }
        }

        /// <summary>
        /// Bit field representing the active modifiers.
        /// </summary>
        public Modifiers Modifiers
        {
            get { return (Modifiers)NativeMethods.WebKeyboardEvent_modifiers_get(CPtr); }
            // Modifiers is a bit field, so combined flags pass through as one integer.
            set { NativeMethods.WebKeyboardEvent_modifiers_set(CPtr, (Int32)value); }
        }

        public VirtualKey VirtualKeyCode
        {
            get { return (VirtualKey)NativeMethods.WebKeyboardEvent_virtual_key_code_get(CPtr); }
            set { NativeMethods.WebKeyboardEvent_virtual_key_code_set(CPtr, (Int32)value); }
        }

        public Int32 NativeKeyCode
        {
            get { return NativeMethods.WebKeyboardEvent_native_key_code_get(CPtr); }
            set { NativeMethods.WebKeyboardEvent_native_key_code_set(CPtr, value); }
        }

        public String KeyIdentifier
        {
            get { return NativeMethods.WebKeyboardEvent_key_identifier_get(CPtr); }
            set { NativeMethods.WebKeyboardEvent_key_identifier_set(CPtr, value); }
        }

        public String Text
        {
            get { return NativeMethods.WebKeyboardEvent_text_get(CPtr); }
            set { NativeMethods.WebKeyboardEvent_text_set(CPtr, value); }
        }

        public String UnmodifiedText
        {
            get { return NativeMethods.WebKeyboardEvent_unmodified_text_get(CPtr); }
            set { NativeMethods.WebKeyboardEvent_unmodified_text_set(CPtr, value); }
        }

        public Boolean IsSystemKey
        {
            get { return NativeMethods.WebKeyboardEvent_is_system_key_get(CPtr); }
            set { NativeMethods.WebKeyboardEvent_is_system_key_set(CPtr, value); }
        }        
    }
}
