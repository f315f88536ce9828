using System;

namespace Awesomium.Core
{
    /// <summary>
    /// A keyboard event to inject into a view. Converted to a native event only when injected.
    /// </summary>
    [Serializable]
    public struct WebKeyboardEvent
    {
        private WebKeyboardEventType type;
        private Modifiers modifiers;
        private VirtualKey virtualKeyCode;
        private int nativeKeyCode;
        private string keyIdentifier;
        private string text;
        private string unmodifiedText;
        private bool isSystemKey;

        /// <summary>Gets or sets the kind of event.</summary>
        public WebKeyboardEventType Type { get { return type; } set { type = value; } }

        /// <summary>Gets or sets the modifier keys held.</summary>
        public Modifiers Modifiers { get { return modifiers; } set { modifiers = value; } }

        /// <summary>Gets or sets the virtual key code.</summary>
        public VirtualKey VirtualKeyCode { get { return virtualKeyCode; } set { virtualKeyCode = value; } }

        /// <summary>Gets or sets the platform scan code.</summary>
        public int NativeKeyCode { get { return nativeKeyCode; } set { nativeKeyCode = value; } }

        /// <summary>Gets or sets the DOM key identifier ("Enter", "U+0041", ...).</summary>
        public string KeyIdentifier { get { return keyIdentifier; } set { keyIdentifier = value; } }

        /// <summary>Gets or sets the text the key produces.</summary>
        public string Text { get { return text; } set { text = value; } }

        /// <summary>Gets or sets the text the key produces without modifiers.</summary>
        public string UnmodifiedText { get { return unmodifiedText; } set { unmodifiedText = value; } }

        /// <summary>Gets or sets if this is a system key (Alt combination).</summary>
        public bool IsSystemKey { get { return isSystemKey; } set { isSystemKey = value; } }
    }
}
