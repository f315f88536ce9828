namespace Awesomium.Windows.Controls
{
    /// <summary>
    /// The look of the dialog layers a <see cref="WebDialogsLayer"/> shows above a web control.
    /// </summary>
    public enum WebDialogsStyle
    {
        /// <summary>
        /// Dialogs drawn with the system's own control styles.
        /// </summary>
        Classic,
        /// <summary>
        /// Flat, light dialogs.
        /// </summary>
        MetroLight
    }
}
