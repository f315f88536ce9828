using System;

namespace Awesomium.Core
{
    /// <summary>
    /// Requests page script can make to the host application.
    /// </summary>
    public enum JavascriptRequest
    {
        /// <summary>
        /// Minimize the window.
        /// </summary>
        Minimize,
        /// <summary>
        /// Maximize the window.
        /// </summary>
        Maximize,
        /// <summary>
        /// Restore the window.
        /// </summary>
        Restore,
        /// <summary>
        /// Exit the application.
        /// </summary>
        Exit
    }

    /// <summary>
    /// The fields of a <see cref="JSEventListener" /> that take part in a comparison.
    /// </summary>
    [Flags]
    internal enum JSEventListenerComparison
    {
        None = 0,
        EventType = 1,
        SourceView = 2,
        TargetView = 4,
        Callback = 8
    }

    /// <summary>
    /// Describes a Javascript dialog: its buttons, prompt field and message.
    /// </summary>
    [Flags]
    public enum JSDialogFlags
    {
        /// <summary>
        /// No flags.
        /// </summary>
        None = 0,
        /// <summary>
        /// The dialog has an OK button.
        /// </summary>
        HasOKButton = 1,
        /// <summary>
        /// The dialog has a Cancel button.
        /// </summary>
        HasCancelButton = 2,
        /// <summary>
        /// The dialog has a text field for the user's answer.
        /// </summary>
        HasPromptField = 4,
        /// <summary>
        /// The dialog has a message.
        /// </summary>
        HasMessage = 8,
        /// <summary>
        /// The dialog is answered without showing a window.
        /// </summary>
        NoWindow = 16
    }
}
