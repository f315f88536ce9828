using System;
using System.ComponentModel;
using System.Windows.Forms;
using Awesomium.Core;

namespace Awesomium.Windows.Forms
{
    /// <summary>
    /// Predefined drop-down (popup) menu used by the <see cref="WebControl"/>
    /// in response to IWebView.ShowPopupMenu.
    /// </summary>
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    [Description("Predefined drop-down (popup) menu used by the WebControl in response to IWebView.ShowPopupMenu.")]
    public sealed class WebPopupMenu : ToolStripDropDown
    {
        private ToolStripControlHost host;
        private WebPopupMenuList content;
        private Awesomium.Core.IWebView webView;
        private WebPopupMenuInfo menuInfo;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="WebPopupMenu"/> class.
        /// </summary>
        public WebPopupMenu()
            : base() {
            InitializeComponent();
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="WebPopupMenu"/> class.
        /// </summary>
        /// <param name="container">The container the menu is added to.</param>
        public WebPopupMenu(IContainer container)
            : base() {
            // The menu is added to the container before its UI exists, so the container sees it
            // first.
            container.Add( this );
            InitializeComponent();
        }
        
        /// <summary>
        /// Disposes the current <see cref="WebPopupMenu"/>.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The references are dropped whether or not disposing is set, so a late OnClosed
            // callback finds no menuInfo to cancel.
            base.Dispose( disposing );
            if ( disposing ) {
                if ( content != null ) {
                    content.Dispose();
                    content = null;
                }
                if ( host != null ) {
                    host.Dispose();
                    host = null;
                }
            }
            webView = null;
            menuInfo = null;
        }
        
        /// <summary>
        /// Initialize component UI
        /// </summary>
        private void InitializeComponent() {
            content = new WebPopupMenuList( this );
            host = new ToolStripControlHost( content );
            this.Padding = this.Margin = host.Padding = host.Margin = content.Padding = content.Margin = Padding.Empty;
            base.DropShadowEnabled = false;
            Items.Add( host );
        }
        
        /// <summary>
        /// Shows the popup menu below the bounds given by the menu info.
        /// </summary>
        /// <param name="view">The view that requested the popup menu.</param>
        /// <param name="control">The control the menu is shown for.</param>
        /// <param name="info">The popup menu info.</param>
        public void Show(Awesomium.Core.IWebView view, Control control,
                         WebPopupMenuInfo info) {
            if ( view == null ) {
                throw new ArgumentNullException( "view" );
            }
            if ( control == null ) {
                throw new ArgumentNullException( "control" );
            }
            webView = view;
            // info is dereferenced without a null check, so it must not be null.
            menuInfo = info;
            this.SuspendLayout();
            content.Update( control, info );
            ResumeLayout( true );
            // Anchors the drop-down at the bottom-left of the select box, e.g. bounds (10, 20,
            // 100, 18) open at (10, 38) relative to the control.
            base.Show( control, info.Bounds.X, info.Bounds.Y + info.Bounds.Height );
            content.Focus();
            // Records where the popup is open on views that expose it; ResetPopupBounds clears it
            // to AweRect.Empty when the menu goes away.
            if ( view is IWebViewInternal ) {
                ( (IWebViewInternal)view ).OpenPopupBounds = info.Bounds;
            }
        }
        
        /// <summary>
        /// Hide popup menu
        /// </summary>
        public new void Hide() {
            // Hiding without arguments commits the current selection instead of cancelling.
            Hide( false );
        }
        
        /// <summary>
        /// Hides the popup menu, either selecting the current item or cancelling.
        /// </summary>
        public new void Hide(bool cancel) {
            // Each shown menu gets exactly one answer, a Select or a Cancel. Clearing menuInfo
            // afterwards stops OnClosed from cancelling a menu that has already been answered.
            if ( menuInfo != null ) {
                // With nothing selected, even a non-cancelling hide answers the page with Cancel.
                if ( !cancel && content.SelectedItem != null ) {
                    menuInfo.Select( ( (WebMenuItem)content.SelectedItem ).ItemIndex );
                } else {
                    menuInfo.Cancel();
                }
            }
            menuInfo = null;
            content.Items.Clear();
            // Close only when visible; the list is cleared and the bounds are reset either way.
            if ( Visible ) {
                base.Close();
            }
            ResetPopupBounds();
        }

        /// <summary>
        /// Cancels any pending menu request after the menu has closed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(ToolStripDropDownClosedEventArgs e) {
            base.OnClosed( e );
            // The reset is posted rather than run inline, so it happens after the close completes.
            // If Hide already selected or cancelled, menuInfo is null by then and no second Cancel
            // is sent.
            BeginInvoke( (Action)delegate() {
                if ( menuInfo != null ) {
                    menuInfo.Cancel();
                }
                menuInfo = null;
                content.Items.Clear();
                ResetPopupBounds();
            } );
        }

        private void ResetPopupBounds() {
            if ( webView != null ) {
                if ( webView is Awesomium.Core.IWebViewInternal ) {
                    ( (IWebViewInternal)webView ).OpenPopupBounds = AweRect.Empty;
                }
            }
        }

        internal ToolStripControlHost Host {
            get { return host; }
        }
        
        internal WebPopupMenuList Content {
            get { return content; }
        }
        
        /// <summary>
        /// Gets the info of the menu currently shown.
        /// </summary>
        public WebPopupMenuInfo MenuInfo {
            get { return menuInfo; }
        }
    }
}
