/*
 * Shows a context menu for an IWebView with edit, copy, image, link and navigation commands, and
 * forwards each clicked command to that view. Callers assign View and then call Show, which opens
 * the menu at the mouse position from the view's latest context data. Each time the menu opens,
 * the sealed OnOpening resets the content items, picks which are visible from that data, and then
 * raises this class's own Opening event. OnItemClicked turns the clicked item's Tag text into an
 * EventDictionaryValues member and calls the matching view method. The Tag strings and the enum
 * numbers must therefore stay in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using Awesomium.Core;

namespace Awesomium.Windows.Forms
{
    /// <summary>
    /// Predefined default context menu used with the Windows Forms WebControl.
    /// </summary>
    [ToolboxBitmap(typeof(WebControlContextMenu))]
    [Description("Predefined default context menu used with the Windows Forms WebControl.")]
    public class WebControlContextMenu: ContextMenuStrip
    {
        /// <summary>
        /// The view this context menu is assigned to.
        /// </summary>
        private IWebView m_Owner;

        /// <summary>
        /// InitializeComponent creates these items. The content items start hidden and are shown
        /// again on each opening, while the navigation items start visible.
        /// </summary>
        private ToolStripMenuItem copyItem;
        private ToolStripMenuItem cutItem;
        private ToolStripMenuItem pasteItem;
        private ToolStripSeparator editSeparator;
        private ToolStripMenuItem copyHTMLItem;
        private ToolStripMenuItem copyImageItem;
        private ToolStripMenuItem saveImageItem;
        private ToolStripMenuItem copyLinkItem;
        private ToolStripSeparator copySeparator;
        private ToolStripMenuItem backItem;
        private ToolStripMenuItem forwardItem;
        private ToolStripMenuItem reloadItem;
        private ToolStripSeparator navigationSeparator1;
        private ToolStripMenuItem printItem;
        private ToolStripSeparator navigationSeparator2;
        /// <summary>
        /// This item and selectAllItem both carry Tag "4", so both run SelectAll. This one appears
        /// for read-only content, and selectAllItem appears with the edit group.
        /// </summary>
        private ToolStripMenuItem navigationSelectAll;
        private ToolStripMenuItem selectAllItem;

        /// <summary>
        /// Gets or Sets the Awesomium.Core.IWebView instance this WebControlContextMenu is currently
        /// assigned to.
        /// </summary>
        [Category("Data"), Description("Gets or sets the Awesomium.Core.IWebView instance this WebControlContextMenu is currently assigned to.")]
        public IWebView View
        {
            // Returns null until a view is assigned.
            get
            {
                return m_Owner;
            }
            set
            {
                // Assigning the same view again does nothing. The menu reads the view only when it
                // opens or when an item is clicked.
                if (m_Owner == value)
                    return;

                m_Owner = value;
            }
        }

        /// <summary>
        /// Occurs while the context menu is being displayed.
        /// </summary>
        public new event ContextMenuOpeningEventHandler Opening;
        /// <summary>
        /// Raise the Opening event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnOpening(ContextMenuOpeningEventArgs e)
        {
            // Raised only at the end of the sealed OnOpening, after visibility and enabled state
            // have been set.
            if (Opening != null)
                Opening(this, e);
        }

        #region Private helpers

        /// <summary>
        /// Each value must equal the numeric Tag string of its menu item. For example,
        /// saveImageItem's Tag "12" parses to SaveImage, so changing a number here without changing
        /// the tag breaks dispatch.
        /// </summary>
        private enum EventDictionaryValues
        {
            Copy = 1,
            Cut = 2,
            Paste = 3,
            SelectAll = 4,
            CopyHTML = 5,
            CopyImage = 6,
            CopyLink = 7,
            Back = 8,
            Forward = 9,
            Reload = 10,
            Print = 11,
            SaveImage = 12
        }

        /// <summary>
        /// Returns WebContextMenuInfo.Empty when no view is assigned, so callers can read
        /// coordinates and flags without a null check.
        /// </summary>
        internal Awesomium.Core.WebContextMenuInfo ContextMenuInfo
        {
            get
            {
                if (m_Owner == null)
                    return Awesomium.Core.WebContextMenuInfo.Empty;

                return m_Owner.LatestContextData;
            }
        }

#endregion

        #region Toolstrip Setup

        /// <summary>
        /// Initializes a new instance of the <see cref="WebControlContextMenu"/> class.
        /// </summary>
        public WebControlContextMenu()
            : base()
        {
            InitializeComponent();
        }

        public WebControlContextMenu(IContainer container)
            : base(container)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The view reference is dropped only after the base class has disposed the menu.
            base.Dispose(disposing);
            m_Owner = null;
        }

        /// <summary>
        /// Items are added in display order. Every clickable item gets a numeric Tag that
        /// OnItemClicked parses into EventDictionaryValues.
        /// </summary>
        private void InitializeComponent()
        {
            copyItem = new System.Windows.Forms.ToolStripMenuItem();
            cutItem = new System.Windows.Forms.ToolStripMenuItem();
            pasteItem = new System.Windows.Forms.ToolStripMenuItem();
            editSeparator = new System.Windows.Forms.ToolStripSeparator();
            selectAllItem = new System.Windows.Forms.ToolStripMenuItem();
            copyHTMLItem = new System.Windows.Forms.ToolStripMenuItem();
            copyImageItem = new System.Windows.Forms.ToolStripMenuItem();
            saveImageItem = new System.Windows.Forms.ToolStripMenuItem();
            copyLinkItem = new System.Windows.Forms.ToolStripMenuItem();
            copySeparator = new System.Windows.Forms.ToolStripSeparator();
            backItem = new System.Windows.Forms.ToolStripMenuItem();
            forwardItem = new System.Windows.Forms.ToolStripMenuItem();
            reloadItem = new System.Windows.Forms.ToolStripMenuItem();
            navigationSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            printItem = new System.Windows.Forms.ToolStripMenuItem();
            navigationSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            navigationSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.copyItem,
                this.cutItem,
                this.pasteItem,
                this.editSeparator,
                this.selectAllItem,
                this.copyHTMLItem,
                this.copyImageItem,
                this.saveImageItem,
                this.copyLinkItem,
                this.copySeparator,
                this.backItem,
                this.forwardItem,
                this.reloadItem,
                this.navigationSeparator1,
                this.printItem,
                this.navigationSeparator2,
                this.navigationSelectAll});
            this.Size = new System.Drawing.Size(204, 292);
            copyItem.Name = "copyItem";
            copyItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            copyItem.Size = new System.Drawing.Size(203, 22);
            copyItem.Tag = "1";
            copyItem.Text = "Copy";
            copyItem.Visible = false;
            cutItem.Name = "cutItem";
            cutItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            cutItem.Size = new System.Drawing.Size(203, 22);
            cutItem.Tag = "2";
            cutItem.Text = "Cut";
            cutItem.Visible = false;
            pasteItem.Name = "pasteItem";
            pasteItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            pasteItem.Size = new System.Drawing.Size(203, 22);
            pasteItem.Tag = "3";
            pasteItem.Text = "Paste";
            pasteItem.Visible = false;
            editSeparator.Name = "editSeparator";
            editSeparator.Size = new System.Drawing.Size(200, 6);
            editSeparator.Visible = false;
            selectAllItem.Name = "selectAllItem";
            selectAllItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            selectAllItem.Size = new System.Drawing.Size(203, 22);
            selectAllItem.Tag = "4";
            selectAllItem.Text = "Select All";
            selectAllItem.Visible = false;
            copyHTMLItem.Name = "copyHTMLItem";
            copyHTMLItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) | System.Windows.Forms.Keys.C)));
            copyHTMLItem.Size = new System.Drawing.Size(203, 22);
            copyHTMLItem.Tag = "5";
            copyHTMLItem.Text = "Copy HTML";
            copyHTMLItem.Visible = false;
            copyImageItem.Name = "copyImageItem";
            copyImageItem.Size = new System.Drawing.Size(203, 22);
            copyImageItem.Tag = "6";
            copyImageItem.Text = "Copy Image";
            copyImageItem.Visible = false;
            saveImageItem.Name = "saveImageItem";
            saveImageItem.Size = new System.Drawing.Size(203, 22);
            saveImageItem.Tag = "12";
            saveImageItem.Text = "Save Image As...";
            saveImageItem.Visible = false;
            copyLinkItem.Name = "copyLinkItem";
            copyLinkItem.Size = new System.Drawing.Size(203, 22);
            copyLinkItem.Tag = "7";
            copyLinkItem.Text = "Copy Link Address";
            copyLinkItem.Visible = false;
            copySeparator.Name = "copySeparator";
            copySeparator.Size = new System.Drawing.Size(200, 6);
            copySeparator.Visible = false;
            backItem.Name = "backItem";
            backItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Alt)));
            backItem.Size = new System.Drawing.Size(203, 22);
            backItem.Tag = "8";
            backItem.Text = "Back";
            forwardItem.Name = "forwardItem";
            forwardItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton)
                        | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Alt)));
            forwardItem.Size = new System.Drawing.Size(203, 22);
            forwardItem.Tag = "9";
            forwardItem.Text = "Forward";
            reloadItem.Name = "reloadItem";
            reloadItem.Size = new System.Drawing.Size(203, 22);
            reloadItem.Tag = "10";
            reloadItem.Text = "Reload";
            navigationSeparator1.Name = "navigationSeparator1";
            navigationSeparator1.Size = new System.Drawing.Size(200, 6);
            printItem.Name = "printItem";
            printItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            printItem.Size = new System.Drawing.Size(203, 22);
            printItem.Tag = "11";
            printItem.Text = "Print";
            navigationSeparator2.Name = "navigationSeparator2";
            navigationSeparator2.Size = new System.Drawing.Size(200, 6);
            navigationSelectAll.Name = "navigationSelectAll";
            navigationSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            navigationSelectAll.Size = new System.Drawing.Size(203, 22);
            navigationSelectAll.Tag = "4";
            navigationSelectAll.Text = "Select All";
            this.ResumeLayout(false);
        }

        #endregion

        #region Display

        /// <summary>
        /// Shows the web context menu on the provided Control instance.
        /// </summary>
        /// <param name="control">A windows forms control.</param>
        public void Show(Control control)
        {
            // Without a view there are no context coordinates, so showing the menu is refused
            // outright.
            if (m_Owner == null)
                throw new System.InvalidOperationException("You cannot show a WebControlContextMenu that has not been assigned to an IWebView instance.");

            // The coordinates come from the view's latest context data and are taken relative to
            // the given control.
            base.Show(control, ContextMenuInfo.MouseX, ContextMenuInfo.MouseY);
        }

        #endregion

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override void OnOpening(CancelEventArgs e)
        {
            // The base call raises the inherited ContextMenuStrip Opening event. Handlers of that
            // event may set Cancel before the checks below run.
            base.OnOpening(e);

            // Cancels the opening whenever no view is assigned, whatever the handlers decided.
            if (m_Owner == null)
                e.Cancel = true;

            if (e.Cancel)
                return;

            WebContextMenuInfo info = ContextMenuInfo;

            // Resets every content item so that visibility from an earlier opening does not carry
            // over. The navigation items are set explicitly further down.
            HideContentItems();

            // An editable element shows the whole edit group: Copy, Cut, Paste, the separator and
            // Select All.
            if (info.IsEditable)
                copyItem.Visible = cutItem.Visible = pasteItem.Visible = editSeparator.Visible = selectAllItem.Visible = true;

            // Enabled state is set from EditFlags even when an item stays hidden.
            copyItem.Enabled = Utilities.FlagDefined(info.EditFlags, EditFlags.CanCopy);
            cutItem.Enabled = Utilities.FlagDefined(info.EditFlags, EditFlags.CanCut);
            pasteItem.Enabled = Utilities.FlagDefined(info.EditFlags, EditFlags.CanPaste);
            selectAllItem.Enabled = Utilities.FlagDefined(info.EditFlags, EditFlags.CanSelectAll);

            // Read-only content with a selection shows Copy and Copy HTML. Copy's enabled state
            // still comes from the CanCopy flag.
            if (!info.IsEditable && info.HasSelection)
                copySeparator.Visible = copyHTMLItem.Visible = copyItem.Visible = true;

            // Link and image cases: a linked image adds Copy Image, Save Image and Copy Link, an
            // unlinked image drops Copy Link, and a plain link shows only Copy Link. Links on
            // other media types add nothing here.
            if (info.HasLinkURL && (info.MediaType == MediaType.Image))
                copyImageItem.Visible = saveImageItem.Visible = copyLinkItem.Visible = copySeparator.Visible = true;

            if (!info.HasLinkURL && (info.MediaType == MediaType.Image))
                copyImageItem.Visible = saveImageItem.Visible = copySeparator.Visible = true;

            if (info.HasLinkURL && (info.MediaType == MediaType.None))
                copyLinkItem.Visible = copySeparator.Visible = true;

            // Navigation items appear only for non-editable content, so an editable field shows
            // the edit group plus any image or link items.
            bool showNavigation = !info.IsEditable;
            navigationSelectAll.Visible = showNavigation;
            reloadItem.Visible = navigationSeparator1.Visible = printItem.Visible = navigationSeparator2.Visible = showNavigation;
            backItem.Visible = forwardItem.Visible = showNavigation;

            // Back and Forward are re-evaluated only while the view is live. Otherwise they keep
            // the enabled state from the previous opening.
            if ((m_Owner != null) && m_Owner.IsLive)
            {
                backItem.Enabled = m_Owner.CanGoBack();
                forwardItem.Enabled = m_Owner.CanGoForward();
            }

            // Handlers receive the fresh context info after every item has been configured, so
            // they can still adjust the items.
            OnOpening(new ContextMenuOpeningEventArgs(ContextMenuInfo));
        }

        protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
        {
            base.OnClosing(e);
        }

        protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
        {
            base.OnItemClicked(e);

            // Clicks are ignored when there is no view or the view is not live.
            if ((m_Owner == null) || !m_Owner.IsLive)
                return;

            EventDictionaryValues itemDef;
            // The Tag must be a string or null, since any other type throws on this cast. A null
            // Tag, as on separators, makes TryParse fail and the click is ignored.
            if (!Enum.TryParse<EventDictionaryValues>(((String)e.ClickedItem.Tag), out itemDef))
                return;

            switch (itemDef)
            {
                case EventDictionaryValues.Copy:
                    m_Owner.Copy();
                    break;
                case EventDictionaryValues.Cut:
                    m_Owner.Cut();
                    break;
                case EventDictionaryValues.Paste:
                    m_Owner.Paste();
                    break;
                case EventDictionaryValues.SelectAll:
                    m_Owner.SelectAll();
                    break;
                case EventDictionaryValues.CopyHTML:
                    m_Owner.CopyHTML();
                    break;
                case EventDictionaryValues.CopyImage:
                    // Uses the coordinates recorded when the menu opened, not the current mouse
                    // position.
                    m_Owner.CopyImageAt(ContextMenuInfo.MouseX, ContextMenuInfo.MouseY);
                    break;
                case EventDictionaryValues.CopyLink:
                    m_Owner.CopyLinkAddress();
                    break;
                case EventDictionaryValues.Back:
                    m_Owner.GoBack();
                    break;
                case EventDictionaryValues.Forward:
                    m_Owner.GoForward();
                    break;
                case EventDictionaryValues.Reload:
                    m_Owner.Reload(false);
                    break;
                case EventDictionaryValues.Print:
                    // Printing happens only when the view also implements IWebViewInternal.
                    // Otherwise the click has no effect.
                    if (View is IWebViewInternal)
                        ((IWebViewInternal)View).Print();
                    break;
                case EventDictionaryValues.SaveImage:
                    m_Owner.SaveImageAt(ContextMenuInfo.MouseX, ContextMenuInfo.MouseY);
                    break;
            }
        }

        #region Enabling / Disabling (Tag-specific functionalities)

        /// <summary>
        /// Hides only the edit, copy, image and link items. The navigation items are left to the
        /// caller.
        /// </summary>
        private void HideContentItems()
        {
            copyItem.Visible = cutItem.Visible = pasteItem.Visible = editSeparator.Visible = selectAllItem.Visible = copyHTMLItem.Visible = copyImageItem.Visible = saveImageItem.Visible = copyLinkItem.Visible = copySeparator.Visible = false;
        }

        #endregion
    }
}
