/*
 * Carries the WebPageInfo for a request to show page information, with the event type fixed to
 * ShowPageInfo by the constructor, and a Handled flag that handlers can set.
 */
namespace Awesomium.Core
{
    using System.Runtime.CompilerServices;

    public class PageInfoEventArgs : WebViewEventArgs
    {
        private WebPageInfo info;
        /// <summary>
        /// Starts false and can be changed freely by any handler; this class itself never reads it.
        /// </summary>
        private bool handled;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PageInfoEventArgs(WebPageInfo info)
            : base(WebViewEventType.ShowPageInfo)
        {
            this.info = info;
        }

        public WebPageInfo Info
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.info;
            }
        }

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
    /// Represents the method that handles the ShowPageInfo event of a view.
    /// </summary>
    public delegate void PageInfoEventHandler(object sender, PageInfoEventArgs e);
}
