using System.Collections.Specialized;
using Awesomium.Core;
using Awesomium.Windows.Forms;

namespace Awesomium.ComponentModel
{
    /// <summary>
    /// Subscribes each added view's InitializeView so session settings can be applied when the view
    /// starts up.
    /// </summary>
    internal class ServicedWebViewCollection : WebViewCollection
    {
        WebSessionProvider handler = null;

        /// <summary>
        /// Creates the collection of the views that <paramref name="handler"/> provides a session to.
        /// </summary>
        internal ServicedWebViewCollection(WebSessionProvider handler)
        {
            this.handler = handler;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnCollectionChanged(args);

            // Added views are hooked and removed views unhooked, so a removed view no longer
            // triggers provisioning.
            if (args.NewItems != null)
                foreach (IWebView webView in args.NewItems)
                    webView.InitializeView += OnInitialize;

            if (args.OldItems != null)
            {
                // Unsubscribe from initialize view event.
                foreach (IWebView webView in args.OldItems)
                    webView.InitializeView -= OnInitialize;
            }
        }

        protected override void ClearItems()
        {
            // Clearing reports no old items, so the views are unhooked here before they go.
            foreach (IWebView webView in this)
                webView.InitializeView -= OnInitialize;

            base.ClearItems();
        }

        private void OnInitialize(object sender, System.EventArgs e)
        {
            // Only WebControl senders are provisioned; other IWebView implementations are ignored.
            WebControl control = sender as WebControl;
            if (control != null)
                this.handler.ProvideValue(control);
        }

        // The collection itself, not its inner Items list, so that views added here are hooked.
        public System.Collections.Generic.ICollection<IWebView> Views { get { return this; } }
    }
}
