using System;
namespace Awesomium.Windows.Forms
{
    /// <summary>
    /// The default dialog of a Javascript prompt: shows the message and lets the user edit the
    /// answer. OK writes the text to <see cref="Awesomium.Core.JavascriptDialogEventArgs.Prompt"/>
    /// and closes with <see cref="global::System.Windows.Forms.DialogResult.OK"/>.
    /// </summary>
    internal partial class PromptForm
    {
        /// <summary>
        /// Initializes a new instance of this class for the given prompt.
        /// </summary>
        /// <param name="e">The arguments of the prompt; they receive the answer.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PromptForm(global::Awesomium.Core.JavascriptDialogEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            dialogArgs = e;
            InitializeComponent();
            reportLabel.Text = e.Message;
            // The box starts with the page's default text, as the answer does.
            promptBox.Text = e.DefaultPrompt;
        }
    }
}
