/*
 * Wraps a context menu's details for handlers of the menu-opening event, which can also set the
 * Cancel flag inherited from CancelEventArgs.
 */
using System.ComponentModel;
using Awesomium.Core;

namespace Awesomium.Windows.Forms
{
    public class ContextMenuOpeningEventArgs : CancelEventArgs
    {
        public WebContextMenuInfo Info { get { return menuInfo; } }

        /// <summary>
        /// Internal, so only this assembly creates these arguments; the info is stored as given,
        /// with no null check.
        /// </summary>
        internal ContextMenuOpeningEventArgs(WebContextMenuInfo info)
        {
            menuInfo = info;
        }

        private WebContextMenuInfo menuInfo;
    }

    /// <summary>
    /// Represents the method that handles the <see cref="WebControlContextMenu.Opening"/> event.
    /// </summary>
    public delegate void ContextMenuOpeningEventHandler(object sender, ContextMenuOpeningEventArgs e);
}
