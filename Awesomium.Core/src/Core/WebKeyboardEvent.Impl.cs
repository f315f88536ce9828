using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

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

        /// <summary>
        /// Set by the static constructor once the native bindings are ready.
        /// </summary>
        private static readonly bool nativeReady;

        static WebKeyboardEventImpl()
        {
            // Runs NativeMethods' static constructor, so its helpers exist before the first
            // native keyboard event is created.
            RuntimeHelpers.RunClassConstructor(typeof(NativeMethods).TypeHandle);
            nativeReady = true;
        }

        /// <summary>
        /// Calling any static member runs the static constructor first; this one also reports a
        /// failed initialization instead of letting a native call fail later.
        /// </summary>
        internal static void ForceStaticCtor()
        {
            if (!nativeReady)
                throw new InvalidOperationException("The native keyboard event bindings are not initialized.");
        }

        /// <summary>
        /// Creates a native keyboard event, owned by the returned wrapper, carrying the fields of
        /// <paramref name="keyboardEvent"/>.
        /// </summary>
        internal static WebKeyboardEventImpl Create(WebKeyboardEvent keyboardEvent)
        {
            WebKeyboardEventImpl impl = new WebKeyboardEventImpl(NativeMethods.new_WebKeyboardEvent_0(), true);
            impl.Type = keyboardEvent.Type;
            impl.Modifiers = keyboardEvent.Modifiers;
            impl.VirtualKeyCode = keyboardEvent.VirtualKeyCode;
            impl.NativeKeyCode = keyboardEvent.NativeKeyCode;
            impl.KeyIdentifier = keyboardEvent.KeyIdentifier ?? string.Empty;
            impl.Text = keyboardEvent.Text ?? string.Empty;
            impl.UnmodifiedText = keyboardEvent.UnmodifiedText ?? keyboardEvent.Text ?? string.Empty;
            impl.IsSystemKey = keyboardEvent.IsSystemKey;
            return impl;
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
