namespace Awesomium.Core
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Describes where a context menu was opened in the page, copied from the engine's context
    /// menu info.
    /// </summary>
    public struct WebContextMenuInfo
    {
        #region Fields

        /// <summary>
        /// The info of no context menu: every field at its default.
        /// </summary>
        public static readonly WebContextMenuInfo Empty = default(WebContextMenuInfo);

        private int mouseX;
        private int mouseY;
        private MediaType mediaType;
        private Uri linkURL;
        private Uri sourceURL;
        private Uri pageURL;
        private Uri frameURL;
        private long frameID;
        private string selectionText;
        private bool isEditable;
        private EditFlags editFlags;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Copies the engine's context menu info, which is valid only for the callback that
        /// delivers it.
        /// </summary>
        /// <param name="info">The native WebContextMenuInfo.</param>
        internal WebContextMenuInfo(IntPtr info)
        {
            HandleRef cPtr = new HandleRef(null, info);
            this.mouseX = NativeMethods.WebContextMenuInfo_pos_x_get(cPtr);
            this.mouseY = NativeMethods.WebContextMenuInfo_pos_y_get(cPtr);
            this.mediaType = (MediaType)NativeMethods.WebContextMenuInfo_media_type_get(cPtr);
            this.linkURL = NativeMethods.WebContextMenuInfo_link_url_get(cPtr);
            this.sourceURL = NativeMethods.WebContextMenuInfo_src_url_get(cPtr);
            this.pageURL = NativeMethods.WebContextMenuInfo_page_url_get(cPtr);
            this.frameURL = NativeMethods.WebContextMenuInfo_frame_url_get(cPtr);
            this.frameID = NativeMethods.WebContextMenuInfo_frame_id_get(cPtr);
            this.selectionText = NativeMethods.WebContextMenuInfo_selection_text_get(cPtr) ?? String.Empty;
            this.isEditable = NativeMethods.WebContextMenuInfo_is_editable_get(cPtr);
            this.editFlags = (EditFlags)NativeMethods.WebContextMenuInfo_edit_flags_get(cPtr);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the horizontal position of the mouse, in view coordinates.
        /// </summary>
        public int MouseX
        {
            get { return this.mouseX; }
        }

        /// <summary>
        /// Gets the vertical position of the mouse, in view coordinates.
        /// </summary>
        public int MouseY
        {
            get { return this.mouseY; }
        }

        /// <summary>
        /// Gets the type of the media element under the mouse.
        /// </summary>
        public MediaType MediaType
        {
            get { return this.mediaType; }
        }

        /// <summary>
        /// Gets the URL of the link under the mouse, or null.
        /// </summary>
        public Uri LinkURL
        {
            get { return this.linkURL; }
        }

        /// <summary>
        /// Gets whether the menu was opened on a link.
        /// </summary>
        public bool HasLinkURL
        {
            get { return this.linkURL != null && this.linkURL.OriginalString.Length > 0; }
        }

        /// <summary>
        /// Gets the source URL of the media element under the mouse, or null.
        /// </summary>
        public Uri SourceURL
        {
            get { return this.sourceURL; }
        }

        /// <summary>
        /// Gets the URL of the page.
        /// </summary>
        public Uri PageURL
        {
            get { return this.pageURL; }
        }

        /// <summary>
        /// Gets the URL of the frame the menu was opened in.
        /// </summary>
        public Uri FrameURL
        {
            get { return this.frameURL; }
        }

        /// <summary>
        /// Gets the engine's identifier of the frame the menu was opened in.
        /// </summary>
        public long FrameID
        {
            get { return this.frameID; }
        }

        /// <summary>
        /// Gets the selected text. Never null.
        /// </summary>
        public string SelectionText
        {
            get { return this.selectionText ?? String.Empty; }
        }

        /// <summary>
        /// Gets whether the menu was opened on a text selection.
        /// </summary>
        public bool HasSelection
        {
            get { return !String.IsNullOrEmpty(this.selectionText); }
        }

        /// <summary>
        /// Gets whether the menu was opened on an editable element.
        /// </summary>
        public bool IsEditable
        {
            get { return this.isEditable; }
        }

        /// <summary>
        /// Gets the editing actions available there.
        /// </summary>
        public EditFlags EditFlags
        {
            get { return this.editFlags; }
        }

        #endregion Properties

        public override int GetHashCode()
        {
            return this.mouseX ^ (this.mouseY << 16) ^ this.frameID.GetHashCode() ^ (int)this.mediaType ^ ((int)this.editFlags << 8);
        }

        public override bool Equals(object obj)
        {
            return obj is WebContextMenuInfo && this == (WebContextMenuInfo)obj;
        }

        /// <summary>
        /// Two infos are equal when every field is equal; URLs compare with Uri's own equality.
        /// </summary>
        public static bool operator ==(WebContextMenuInfo info1, WebContextMenuInfo info2)
        {
            return info1.mouseX == info2.mouseX
                && info1.mouseY == info2.mouseY
                && info1.mediaType == info2.mediaType
                && info1.linkURL == info2.linkURL
                && info1.sourceURL == info2.sourceURL
                && info1.pageURL == info2.pageURL
                && info1.frameURL == info2.frameURL
                && info1.frameID == info2.frameID
                && String.Equals(info1.SelectionText, info2.SelectionText, StringComparison.Ordinal)
                && info1.isEditable == info2.isEditable
                && info1.editFlags == info2.editFlags;
        }

        public static bool operator !=(WebContextMenuInfo info1, WebContextMenuInfo info2)
        {
            return !(info1 == info2);
        }
    }
}
