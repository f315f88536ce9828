/*
 * An owner-drawn list box that shows a popup menu's WebMenuItem entries, drawing group headers in
 * bold and steering the selection off them. Update refills it from a WebPopupMenuInfo and sizes it
 * to fit between the menu's bounds and the bottom of the screen. Button-down messages are
 * intercepted and turned into selecting the item under the pointer, and releasing the button or
 * pressing Return on a non-group item hides the owning menu. Key and mouse handlers record a
 * direction that OnSelectedIndexChanged passes to UpdateSelection, so a group that gets selected
 * is skipped in the direction the user was moving. OnPaint does all painting itself, calling
 * OnDrawItem for each item in the clip area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Awesomium.Core;
using System.Drawing;

namespace Awesomium.Windows.Forms
{
    /// <summary>
    /// A custom ListBox designed specifically for usage with WebPopupMenu.
    /// </summary>
    class WebPopupMenuList : ListBox
    {
        /// <summary>
        /// Win32 button-down message ids for the left, right, middle and extra buttons; WndProc
        /// intercepts all four.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;
        private const int WM_XBUTTONDOWN = 0x020B;

        /// <summary>
        /// Owning menu: it is hidden when an item is chosen, and its MenuInfo supplies the minimum
        /// item height and the font size.
        /// </summary>
        private WebPopupMenu menu;
        /// <summary>
        /// Regular font for option labels and bold font for group labels; Update replaces both on
        /// every call.
        /// </summary>
        private Font itemFont;
        private Font groupFont;
        /// <summary>
        /// Last navigation direction. Left marks mouse input or a non-navigation key, and
        /// UpdateSelection has no case for it, so a group selected in that state stays selected.
        /// </summary>
        private System.Windows.Forms.ArrowDirection arrowDirection;
        /// <summary>
        /// Running sum of the heights computed in OnMeasureItem.
        /// </summary>
        private int itemHeight;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public WebPopupMenuList( WebPopupMenu menu )
        {
            this.menu = menu;

            // Variable owner draw makes the list raise MeasureItem for each item, so items can
            // differ in height.
            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.DoubleBuffered = true;
            this.BorderStyle = BorderStyle.FixedSingle;
        }

        protected override void OnHandleCreated( EventArgs e )
        {
            base.OnHandleCreated( e );
            // UserPaint sends painting to the OnPaint override, which draws the items itself
            // rather than leaving it to the native list box.
            this.SetStyle( ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );
        }

        protected override void OnKeyDown( KeyEventArgs e )
        {
            base.OnKeyDown( e );
            // Reset first so that keys other than the navigation keys below leave no direction for
            // skipping groups.
            this.arrowDirection = System.Windows.Forms.ArrowDirection.Left;

            switch ( e.KeyCode )
            {
                case Keys.Return:
                    if ( ( menu != null ) && ( this.SelectedItem != null ) )
                    {
                        var item = ( WebMenuItem ) this.SelectedItem;

                        // Group rows are headers, so Return on one keeps the menu open.
                        if ( item.Type != WebMenuItemType.Group )
                            menu.Hide();
                    }
                    break;
                case Keys.Prior:
                case Keys.Home:
                case Keys.Up:
                    this.arrowDirection = System.Windows.Forms.ArrowDirection.Up;
                    break;
                case Keys.Down:
                case Keys.Next:
                case Keys.End:
                    this.arrowDirection = System.Windows.Forms.ArrowDirection.Down;
                    break;
            }
        }

        protected override void OnMouseDown( MouseEventArgs e )
        {
            base.OnMouseDown( e );
            this.arrowDirection = System.Windows.Forms.ArrowDirection.Left;
        }

        protected override void OnMouseUp( MouseEventArgs e )
        {
            base.OnMouseUp( e );
            this.arrowDirection = System.Windows.Forms.ArrowDirection.Left;

            var wmi = GetItemAtCurrentMousePosition();

            // The menu closes only when the button is released over a real, non-group item; a
            // release outside every item returns Empty.
            if ( menu != null && !wmi.IsEmpty && wmi.Type != WebMenuItemType.Group )
                menu.Hide();
        }

        protected override void OnMouseMove( MouseEventArgs e )
        {
            base.OnMouseMove( e );

            this.arrowDirection = System.Windows.Forms.ArrowDirection.Left;
            SelectItemUnderMouse();

            if ( this.SelectedIndex >= 0 )
            {
                // Only the selected item's rectangle is repainted, which keeps hover tracking
                // cheap.
                this.Invalidate( this.GetItemRectangle( this.SelectedIndex ) );
            }
        }

        protected override void OnMeasureItem( MeasureItemEventArgs e )
        {
            var item = ( WebMenuItem ) this.Items[ e.Index ];

            if ( itemFont == null || item == WebMenuItem.Empty )
                base.OnMeasureItem( e );

            var stringSize = e.Graphics.MeasureString( item.Label, item.Type == WebMenuItemType.Group ? groupFont : itemFont );

            // The height is the larger of the menu's item height and the text height, plus 4 for a
            // 2-pixel inset on each side. For example, ItemHeight 18 and text 15.3 high give 22; a
            // label 80.6 wide gives width 84.
            e.ItemHeight = Math.Max( this.menu.MenuInfo.ItemHeight, ( int ) stringSize.Height ) + 4;
            e.ItemWidth = ( int ) stringSize.Width + 4;
            this.itemHeight += e.ItemHeight;

            // The minimum size only grows, so the control ends up at least as wide as the widest
            // label and as tall as the tallest single item.
            MinimumSize = new Size( Math.Max( this.MinimumSize.Width, e.ItemWidth ), Math.Max( this.MinimumSize.Height, e.ItemHeight ) );
        }

        protected override void OnDrawItem( DrawItemEventArgs e )
        {
            // A negative index means there is no item to draw.
            if ( e.Index < 0 )
                return;

            var item = ( WebMenuItem ) this.Items[ e.Index ];

            Color _textColor = e.ForeColor;
            // Only options get the state background, so only they show the selection highlight;
            // groups are always filled with the control's back colour and drawn in its fore
            // colour.
            if ( item.Type == WebMenuItemType.Option )
                e.DrawBackground();
            else
            {
                _textColor = this.ForeColor;
                using ( var back = new SolidBrush( this.BackColor ) )
                    e.Graphics.FillRectangle( back, e.Bounds );
            }

            var bounds = e.Bounds;
            // The 2-pixel offset matches the padding added in OnMeasureItem.
            bounds.Offset( 2, 2 );

            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            using ( var text = new SolidBrush( _textColor ) )
                e.Graphics.DrawString( item.Label, item.Type == WebMenuItemType.Group ? groupFont : itemFont, text, bounds );

            // Base call raises the DrawItem event for any subscribers after the custom drawing.
            base.OnDrawItem( e );
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            // Clear background.
            Region iRegion = new Region( e.ClipRectangle );
            // The whole clip area is first filled with the back colour, and then each visible
            // item is painted over it.
            using ( var back = new SolidBrush( this.BackColor ) )
                e.Graphics.FillRegion( back, iRegion );

            if ( Items.Count > 0 )
            {
                var area = e.ClipRectangle;
                for ( int i = 0; i < this.Items.Count; i++ )
                {
                    // Only items that intersect the clip rectangle are drawn.
                    Rectangle irect = GetItemRectangle( i );
                    if ( area.IntersectsWith( irect ) )
                    {
                        // The selected state is chosen according to SelectionMode; with
                        // SelectionMode.None every item is drawn in the default state.
                        if ( ( SelectionMode == SelectionMode.One && this.SelectedIndex == i ) ||
                            ( SelectionMode == SelectionMode.MultiSimple && SelectedIndices.Contains( i ) ) ||
                            ( SelectionMode == SelectionMode.MultiExtended && SelectedIndices.Contains( i ) ) )
                        {
                            // Draw the item
                            OnDrawItem( new DrawItemEventArgs( e.Graphics, this.Font, irect, i,
                                DrawItemState.Selected, this.ForeColor, this.BackColor ) );
                        }
                        else
                        {
                            OnDrawItem( new DrawItemEventArgs( e.Graphics, this.Font, irect, i,
                                DrawItemState.Default, this.ForeColor, this.BackColor ) );
                        }

                        iRegion.Complement( irect );
                    }
                }
            }
            iRegion.Dispose();

            base.OnPaint( e );
        }

        protected override void WndProc( ref Message m )
        {
            // Button-down messages are not passed to the base handler, so the native list box does
            // not run its own click handling. Only selection of the item under the pointer happens
            // here.
            switch ( m.Msg )
            {
                case WM_LBUTTONDOWN:
                case WM_RBUTTONDOWN:
                case WM_MBUTTONDOWN:
                case WM_XBUTTONDOWN:
                    SelectItemUnderMouse();
                    break;
                default:
                    base.WndProc( ref m );
                    break;
            }
        }

        protected override void OnSelectedIndexChanged( EventArgs e )
        {
            base.OnSelectedIndexChanged( e );

            // SelectedIndex is -1 when nothing is selected, for example after the items are
            // cleared.
            if ( this.SelectedIndex < 0 )
            {
                return;
            }

            var item = ( WebMenuItem ) this.Items[ this.SelectedIndex ];

            // Setting SelectedIndex inside UpdateSelection re-enters this handler, but by then the
            // item is an option, so the recursion stops there.
            if ( item.Type == WebMenuItemType.Group )
                UpdateSelection( this.arrowDirection );
        }

        #region Internal API

        /// <summary>
        /// Updates WebMenuList with new data provided by WebPopupMenuInfo.
        /// </summary>
        internal void Update( Control control, WebPopupMenuInfo info )
        {
            // The menu's anchor rectangle in screen coordinates, used to limit the height below
            // it.
            var bounds = control.RectangleToScreen( Utilities.ToRectangle( info.Bounds ) );
            this.BeginUpdate();
            Items.Clear();
            // The height is capped at the room left below the anchor. For example, a working-area
            // height of 1040 and bounds.Bottom of 300 give a maximum height of 740; a width of
            // 10000 is effectively unbounded.
            this.MaximumSize = new Size( 10000, Screen.FromControl( control ).WorkingArea.Height - bounds.Bottom );
            this.MinimumSize = new Size( info.Bounds.Width, info.Bounds.Height );
            // Both fonts are in pixel units and sized from menu.MenuInfo, not from the info
            // argument. They must exist before AddRange, which triggers item measurement; the
            // fonts of the previous menu are released first.
            if ( this.itemFont != null )
                this.itemFont.Dispose();
            if ( this.groupFont != null )
                this.groupFont.Dispose();
            this.itemFont = new Font( this.Font.FontFamily, ( float ) this.menu.MenuInfo.ItemFontSize, GraphicsUnit.Pixel );
            this.groupFont = new Font( this.Font.FontFamily, ( float ) this.menu.MenuInfo.ItemFontSize, FontStyle.Bold, GraphicsUnit.Pixel );
            // Adding the items triggers OnMeasureItem for each one, which is why the fonts are
            // created first.
            Items.AddRange( info.Items.Cast<object>().ToArray() );
            // If the preselected item is a group, OnSelectedIndexChanged moves the selection using
            // whatever direction was last recorded.
            this.SelectedIndex = info.SelectedItem;
            this.EndUpdate();
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Walks from the current index toward the first option in the given direction. If it
        /// reaches the end of the list without finding one, it searches the other way instead,
        /// once (<paramref name="turned"/>); with no option at all the selection stays.
        /// </summary>
        private void UpdateSelection( System.Windows.Forms.ArrowDirection direction, bool turned = false )
        {
            // Example: with items [Group, Option, Group] and index 2, Up checks 2 and then 1 and
            // selects 1. Down finds nothing from index 2, turns, and then selects 1 going up.
            WebMenuItem item;

            switch ( direction )
            {
                case System.Windows.Forms.ArrowDirection.Up:
                    int j = this.SelectedIndex;
                    while ( j >= 0 )
                    {
                        item = ( WebMenuItem ) Items[ j ];
                        if ( item.Type != WebMenuItemType.Group )
                        {
                            this.SelectedIndex = j;
                            return;
                        }
                        j--;
                    }
                    if ( !turned )
                        UpdateSelection( System.Windows.Forms.ArrowDirection.Down, true );
                    break;

                case System.Windows.Forms.ArrowDirection.Down:
                    int i = this.SelectedIndex;
                    while ( i < Items.Count )
                    {
                        item = ( WebMenuItem ) Items[ i ];
                        if ( item.Type != WebMenuItemType.Group )
                        {
                            this.SelectedIndex = i;
                            return;
                        }
                        i++;
                    }
                    if ( !turned )
                        UpdateSelection( System.Windows.Forms.ArrowDirection.Up, true );
                    break;
            }
        }

        private WebMenuItem GetItemAtCurrentMousePosition()
        {
            // MousePosition is in screen coordinates, so it is converted to client coordinates;
            // IndexFromPoint returns a negative value when the point is over no item.
            int pidx = IndexFromPoint( PointToClient( System.Windows.Forms.Control.MousePosition ) );
            if ( pidx < 0 )
                return WebMenuItem.Empty;
            return ( WebMenuItem ) Items[ pidx ];
        }

        private void SelectItemUnderMouse()
        {
            var item = GetItemAtCurrentMousePosition();

            // The pointer outside every item or over a group header leaves the current selection
            // unchanged.
            if ( item.IsEmpty || item.Type == WebMenuItemType.Group )
                return;

            this.SelectedItem = item;
        }

        #endregion
    }
}
