namespace Awesomium.Core
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// A Javascript dialog (alert, confirm or prompt) shown by a page. The page gets the answer
    /// when the handlers return: <see cref="CancelEventArgs.Cancel" /> false means OK, and for a
    /// prompt <see cref="Prompt" /> is the text entered.
    /// </summary>
    /// <remarks>
    /// <see cref="CancelEventArgs.Cancel" /> starts true, so a dialog nobody answers is
    /// cancelled: confirm gives false and prompt gives null.
    /// </remarks>
    public class JavascriptDialogEventArgs : DialogEventArgs, IWebViewEventArgs
    {
        private JSDialogFlags dialogFlags;
        private string message;
        private string defaultPrompt;
        private string prompt;
        private Uri frameURL;
        private bool handled;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal JavascriptDialogEventArgs(JSDialogFlags dialogFlags, string message, string defaultPrompt, Uri frameURL)
            : base(true)
        {
            this.dialogFlags = dialogFlags;
            this.message = message ?? String.Empty;
            this.defaultPrompt = defaultPrompt ?? String.Empty;
            // The answer starts as the default text, as in a prompt box the user confirms unchanged.
            this.prompt = this.defaultPrompt;
            this.frameURL = frameURL;
        }

        /// <summary>
        /// Occurs when a dialog shown for these arguments has been answered.
        /// </summary>
        public event EventHandler Responded;

        /// <summary>
        /// Gets the kind of dialog: buttons, prompt field and message.
        /// </summary>
        public JSDialogFlags DialogFlags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.dialogFlags;
            }
        }

        /// <summary>
        /// Gets the message of the dialog.
        /// </summary>
        public string Message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.message;
            }
        }

        /// <summary>
        /// Gets the default text of a prompt.
        /// </summary>
        public string DefaultPrompt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.defaultPrompt;
            }
        }

        /// <summary>
        /// Gets or sets the text entered in a prompt.
        /// </summary>
        public string Prompt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.prompt;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.prompt = value;
            }
        }

        /// <summary>
        /// Gets the address of the page (or frame) that shows the dialog.
        /// </summary>
        public Uri FrameURL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.frameURL;
            }
        }

        /// <summary>
        /// Gets or sets whether a handler has answered the dialog, so no default dialog is shown.
        /// </summary>
        public bool Handled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.handled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.handled = value;
            }
        }

        /// <summary>
        /// Marks the dialog as answered and raises <see cref="Responded" />.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnResponded()
        {
            this.handled = true;

            EventHandler handler = Responded;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
