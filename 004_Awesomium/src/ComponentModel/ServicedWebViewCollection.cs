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

        private void OnInitialize(object sender, System.EventArgs e)
        {
            // Only WebControl senders are provisioned; other IWebView implementations are ignored.
            WebControl control = sender as WebControl;
            if (control != null)
                this.handler.ProvideValue(control);
        }

        public System.Collections.Generic.ICollection<IWebView> Views { get { return this.Items; } }
    }
}
