namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Reports that the page asks for a context menu; a handler that shows its own menu sets
    /// <see cref="Handled"/>.
    /// </summary>
    public class ContextMenuEventArgs : EventArgs
    {
        private WebContextMenuInfo info;
        private bool handled;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ContextMenuEventArgs(WebContextMenuInfo info)
        {
            this.info = info;
        }

        /// <summary>
        /// Gets what the menu was opened on.
        /// </summary>
        public WebContextMenuInfo Info
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.info;
            }
        }

        /// <summary>
        /// Gets or sets whether a handler showed a menu, so the view's default menu is not shown.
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
    /// Represents the method that handles the ShowContextMenu event of a view.
    /// </summary>
    public delegate void ContextMenuEventHandler(object sender, ContextMenuEventArgs e);
}
