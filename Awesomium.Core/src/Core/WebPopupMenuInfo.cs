namespace Awesomium.Core
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A popup menu the page asks the host to show (a select element's list). The menu is
    /// answered once, by <see cref="Select"/> or <see cref="Cancel"/>.
    /// </summary>
    public class WebPopupMenuInfo
    {
        private readonly IWebView view;
        private readonly AweRect bounds;
        private readonly int itemHeight;
        private readonly double itemFontSize;
        private readonly int selectedItem;
        private readonly bool rightAligned;
        private readonly ReadOnlyCollection<WebMenuItem> items;
        private bool answered;

        /// <summary>
        /// Copies the engine's menu info, which is valid only for the callback that delivers it.
        /// </summary>
        /// <param name="view">The view that shows the menu and receives the answer.</param>
        /// <param name="info">The native WebPopupMenuInfo.</param>
        internal WebPopupMenuInfo(IWebView view, IntPtr info)
        {
            HandleRef cPtr = new HandleRef(this, info);
            this.view = view;

            IntPtr boundsPtr = NativeMethods.WebPopupMenuInfo_bounds_get(cPtr);
            this.bounds = boundsPtr == IntPtr.Zero ? new AweRect(0, 0, 0, 0) : (AweRect)Marshal.PtrToStructure(boundsPtr, typeof(AweRect));
            this.itemHeight = NativeMethods.WebPopupMenuInfo_item_height_get(cPtr);
            this.itemFontSize = NativeMethods.WebPopupMenuInfo_item_font_size_get(cPtr);
            this.selectedItem = NativeMethods.WebPopupMenuInfo_selected_item_get(cPtr);
            this.rightAligned = NativeMethods.WebPopupMenuInfo_right_aligned_get(cPtr);

            WebMenuItem[] list = new WebMenuItem[0];
            IntPtr array = NativeMethods.WebPopupMenuInfo_items_get(cPtr);

            if (array != IntPtr.Zero)
            {
                HandleRef arrayPtr = new HandleRef(this, array);
                list = new WebMenuItem[NativeMethods.WebMenuItemArray_size(arrayPtr)];
                string group = null;

                for (int i = 0; i < list.Length; i++)
                {
                    list[i] = new WebMenuItem(NativeMethods.WebMenuItemArray_At_0(arrayPtr, (uint)i), i, group);

                    // A group heading names the group of the options that follow it.
                    if (list[i].Type == WebMenuItemType.Group)
                        group = list[i].Label;
                }
            }

            this.items = new ReadOnlyCollection<WebMenuItem>(list);
        }

        /// <summary>
        /// Gets the rectangle of the page element the menu belongs to, in view coordinates.
        /// </summary>
        public AweRect Bounds
        {
            get { return this.bounds; }
        }

        /// <summary>
        /// Gets the height of one item, in pixels.
        /// </summary>
        public int ItemHeight
        {
            get { return this.itemHeight; }
        }

        /// <summary>
        /// Gets the font size of the items, in pixels.
        /// </summary>
        public double ItemFontSize
        {
            get { return this.itemFontSize; }
        }

        /// <summary>
        /// Gets the index of the item selected when the menu opens, or -1.
        /// </summary>
        public int SelectedItem
        {
            get { return this.selectedItem; }
        }

        /// <summary>
        /// Gets whether the menu is aligned to the right of its element.
        /// </summary>
        public bool RightAligned
        {
            get { return this.rightAligned; }
        }

        /// <summary>
        /// Gets the items of the menu, in order.
        /// </summary>
        public ReadOnlyCollection<WebMenuItem> Items
        {
            get { return this.items; }
        }

        /// <summary>
        /// Sends the chosen item to the page. Only the first answer (this or
        /// <see cref="Cancel"/>) is sent.
        /// </summary>
        /// <param name="itemIndex">The <see cref="WebMenuItem.ItemIndex"/> of the chosen item.</param>
        public void Select(int itemIndex)
        {
            if (this.answered)
                return;

            this.answered = true;

            if (this.view != null && this.view.IsLive)
                this.view.SelectPopupMenuItem(itemIndex);
        }

        /// <summary>
        /// Tells the page that the menu was closed without a choice. Only the first answer (this or
        /// <see cref="Select"/>) is sent.
        /// </summary>
        public void Cancel()
        {
            if (this.answered)
                return;

            this.answered = true;

            if (this.view != null && this.view.IsLive)
                this.view.CancelPopupMenu();
        }
    }
}
