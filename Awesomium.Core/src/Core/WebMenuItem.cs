namespace Awesomium.Core
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// One item of a popup menu (a select element's list), copied from the engine's menu item.
    /// </summary>
    public struct WebMenuItem
    {
        #region Fields

        /// <summary>
        /// The empty item: no label, not enabled, index -1.
        /// </summary>
        public static readonly WebMenuItem Empty = new WebMenuItem(-1);

        private WebMenuItemType type;
        private string label;
        private string toolTip;
        private uint action;
        private bool rightToLeft;
        private bool hasDirectionalOverride;
        private bool enabled;
        private bool isChecked;
        private int itemIndex;
        private string optionGroup;

        #endregion Fields

        #region Constructors

        private WebMenuItem(int itemIndex)
        {
            this.type = WebMenuItemType.Option;
            this.label = null;
            this.toolTip = null;
            this.action = 0;
            this.rightToLeft = false;
            this.hasDirectionalOverride = false;
            this.enabled = false;
            this.isChecked = false;
            this.itemIndex = itemIndex;
            this.optionGroup = null;
        }

        /// <summary>
        /// Copies the engine's item at <paramref name="itemIndex"/> of its menu.
        /// </summary>
        /// <param name="item">The native WebMenuItem; valid only for the callback that delivers it.</param>
        /// <param name="itemIndex">The position of the item in the menu.</param>
        /// <param name="optionGroup">The label of the group heading that precedes the item, or null.</param>
        internal WebMenuItem(IntPtr item, int itemIndex, string optionGroup)
        {
            HandleRef cPtr = new HandleRef(null, item);
            this.type = (WebMenuItemType)NativeMethods.WebMenuItem_type_get(cPtr);
            this.label = NativeMethods.WebMenuItem_label_get(cPtr) ?? String.Empty;
            this.toolTip = NativeMethods.WebMenuItem_tooltip_get(cPtr) ?? String.Empty;
            this.action = NativeMethods.WebMenuItem_action_get(cPtr);
            this.rightToLeft = NativeMethods.WebMenuItem_right_to_left_get(cPtr);
            this.hasDirectionalOverride = NativeMethods.WebMenuItem_has_directional_override_get(cPtr);
            this.enabled = NativeMethods.WebMenuItem_enabled_get(cPtr);
            this.isChecked = NativeMethods.WebMenuItem_checked_get(cPtr);
            this.itemIndex = itemIndex;
            this.optionGroup = optionGroup;
        }

        #endregion Constructors

        #region Properties

        public WebMenuItemType Type
        {
            get { return this.type; }
        }

        public string Label
        {
            get { return this.label; }
        }

        public string ToolTip
        {
            get { return this.toolTip; }
        }

        public uint Action
        {
            get { return this.action; }
        }

        public bool RightToLeft
        {
            get { return this.rightToLeft; }
        }

        public bool HasDirectionalOverride
        {
            get { return this.hasDirectionalOverride; }
        }

        public bool Enabled
        {
            get { return this.enabled; }
        }

        public bool Checked
        {
            get { return this.isChecked; }
        }

        /// <summary>
        /// Gets the position of the item in its menu; this is the index sent back when the item is
        /// selected.
        /// </summary>
        public int ItemIndex
        {
            get { return this.itemIndex; }
        }

        /// <summary>
        /// Gets the label of the group the item belongs to, or null outside any group. Lists group
        /// their options by this property.
        /// </summary>
        public string OptionGroup
        {
            get { return this.optionGroup; }
        }

        /// <summary>
        /// Gets whether this is the <see cref="Empty"/> item.
        /// </summary>
        public bool IsEmpty
        {
            get { return this == Empty; }
        }

        #endregion Properties

        public override string ToString()
        {
            return this.label ?? String.Empty;
        }

        public override int GetHashCode()
        {
            return this.itemIndex ^ (this.label == null ? 0 : this.label.GetHashCode()) ^ this.type.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is WebMenuItem && this == (WebMenuItem)obj;
        }

        /// <summary>
        /// Two items are equal when they stand at the same index with the same kind and label.
        /// </summary>
        public static bool operator ==(WebMenuItem item1, WebMenuItem item2)
        {
            return item1.itemIndex == item2.itemIndex
                && item1.type == item2.type
                && String.Equals(item1.label, item2.label, StringComparison.Ordinal);
        }

        public static bool operator !=(WebMenuItem item1, WebMenuItem item2)
        {
            return !(item1 == item2);
        }
    }
}
