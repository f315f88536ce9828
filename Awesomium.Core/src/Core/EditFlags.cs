using System;

namespace Awesomium.Core
{
    /// <summary>
    /// Editing actions available where a context menu was opened. It crosses the native boundary
    /// as an int bit mask (WebContextMenuInfo edit_flags).
    /// </summary>
    [Flags]
    public enum EditFlags
    {
        /// <summary>
        /// No editing action is available.
        /// </summary>
        None = 0,
        /// <summary>
        /// The selection can be cut.
        /// </summary>
        CanCut = 1 << 0,
        /// <summary>
        /// The selection can be copied.
        /// </summary>
        CanCopy = 1 << 1,
        /// <summary>
        /// The clipboard can be pasted.
        /// </summary>
        CanPaste = 1 << 2,
        /// <summary>
        /// All content can be selected.
        /// </summary>
        CanSelectAll = 1 << 3
    }
}
