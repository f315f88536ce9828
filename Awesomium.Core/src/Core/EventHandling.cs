namespace Awesomium.Core
{
    /// <summary>
    /// Tells how a handler took care of a dialog event (file chooser, login, certificate error).
    /// </summary>
    public enum EventHandling
    {
        /// <summary>
        /// Not handled: the view shows its own dialog.
        /// </summary>
        Default,
        /// <summary>
        /// Handled modally: the answer is in the event arguments when the handler returns.
        /// </summary>
        Modal,
        /// <summary>
        /// Handled without blocking: the handler answers the view later itself.
        /// </summary>
        Nonmodal,
        /// <summary>
        /// Handled entirely by the host; the view neither shows a dialog nor answers.
        /// </summary>
        Manual
    }
}
