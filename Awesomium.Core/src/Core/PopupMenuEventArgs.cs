namespace Awesomium.Core
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that the page asks for a popup menu. Cancel closes it without a choice; a handler
    /// that shows its own menu sets <see cref="Handled"/> and answers through <see cref="Info"/>.
    /// </summary>
    public class PopupMenuEventArgs : CancelEventArgs
    {
        private WebPopupMenuInfo info;
        private bool handled;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PopupMenuEventArgs(WebPopupMenuInfo info)
        {
            this.info = info;
        }

        /// <summary>
        /// Gets the menu to show.
        /// </summary>
        public WebPopupMenuInfo Info
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.info;
            }
        }

        /// <summary>
        /// Gets or sets whether a handler showed the menu, so the view's default menu is not shown.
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
    }

    /// <summary>
    /// Represents the method that handles the ShowPopupMenu event of a view.
    /// </summary>
    public delegate void PopupMenuEventHandler(object sender, PopupMenuEventArgs e);
}
