using System;
using System.Windows;
using System.Windows.Input;
using Awesomium.Core;

namespace Awesomium.Windows.Controls
{
    /// <summary>
    /// The commands a web view answers, and the bindings that route them to an <see cref="IWebView"/>.
    /// The standard application and navigation commands are bound as well.
    /// </summary>
    public static class WebControlCommands
    {
        #region Fields
        private static readonly RoutedUICommand loadURL = Create("LoadURL", WPFResources.LoadURL);
        private static readonly RoutedUICommand copyImage = Create("CopyImage", WPFResources.CopyImage);
        private static readonly RoutedUICommand copyImageURL = Create("CopyImageURL", WPFResources.CopyImageURL);
        private static readonly RoutedUICommand copyLinkAddress = Create("CopyLinkAddress", WPFResources.CopyLinkAddress);
        private static readonly RoutedUICommand resetZoom = Create("ResetZoom", WPFResources.ResetZoom);
        private static readonly RoutedUICommand requestPageInfo = Create("RequestPageInfo", WPFResources.RequestPageInfo);
        private static readonly RoutedUICommand ignoreCertificateError = Create("IgnoreCertificateError", WPFResources.IgnoreCertificateError);
        #endregion

        #region Properties
        /// <summary>
        /// Loads the URL given as the parameter (a <see cref="Uri"/> or a string).
        /// </summary>
        public static RoutedUICommand LoadURL { get { return loadURL; } }

        /// <summary>
        /// Copies the image under the point where the latest context menu was opened.
        /// </summary>
        public static RoutedUICommand CopyImage { get { return copyImage; } }

        /// <summary>
        /// Copies the address of the image under the latest context menu.
        /// </summary>
        public static RoutedUICommand CopyImageURL { get { return copyImageURL; } }

        /// <summary>
        /// Copies the address of the link under the latest context menu.
        /// </summary>
        public static RoutedUICommand CopyLinkAddress { get { return copyLinkAddress; } }

        /// <summary>
        /// Sets the zoom back to 100 percent.
        /// </summary>
        public static RoutedUICommand ResetZoom { get { return resetZoom; } }

        /// <summary>
        /// Asks the view for the information about the current page.
        /// </summary>
        public static RoutedUICommand RequestPageInfo { get { return requestPageInfo; } }

        /// <summary>
        /// Proceeds despite the certificate error given as the parameter
        /// (a <see cref="CertificateErrorEventArgs"/>).
        /// </summary>
        public static RoutedUICommand IgnoreCertificateError { get { return ignoreCertificateError; } }
        #endregion

        #region Methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static RoutedUICommand Create(string name, string text)
        {
            return new RoutedUICommand(text ?? name, name, typeof(WebControlCommands));
        }

        /// <summary>
        /// Adds to <paramref name="target"/> the bindings that route the web commands to <paramref name="view"/>.
        /// Every command can execute only while the view is live.
        /// </summary>
        /// <param name="target">The element whose command bindings receive the web commands.</param>
        /// <param name="view">The view that answers them.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void InitializeCommandBindings(UIElement target, IWebView view)
        {
            if (target == null)
                throw new ArgumentNullException("target");

            if (view == null)
                throw new ArgumentNullException("view");

            Bind(target, view, ApplicationCommands.Copy, v => v.Copy());
            Bind(target, view, ApplicationCommands.Cut, v => v.Cut());
            Bind(target, view, ApplicationCommands.Paste, v => v.Paste());
            Bind(target, view, ApplicationCommands.SelectAll, v => v.SelectAll());
            // A view that is its own presenter (the WebControl) prints through the presenter.
            Bind(target, view, ApplicationCommands.Print,
                v => { if (v is IWebViewInternal) ((IWebViewInternal)v).Print(); else ((IWebViewPresenter)v).Print(); },
                v => (v is IWebViewInternal) || (v is IWebViewPresenter));
            Bind(target, view, NavigationCommands.BrowseBack, v => v.GoBack(), v => v.CanGoBack());
            Bind(target, view, NavigationCommands.BrowseForward, v => v.GoForward(), v => v.CanGoForward());
            Bind(target, view, NavigationCommands.Refresh, v => v.Reload(false));
            Bind(target, view, resetZoom, v => v.Zoom = 100);
            Bind(target, view, requestPageInfo, v => v.RequestPageInfo());
            Bind(target, view, copyImage, v => v.CopyImageAt(v.LatestContextData.MouseX, v.LatestContextData.MouseY),
                v => v.LatestContextData.MediaType == MediaType.Image);
            Bind(target, view, copyImageURL, v => Clipboard.SetText(v.LatestContextData.SourceURL.AbsoluteUri),
                v => (v.LatestContextData.MediaType == MediaType.Image) && (v.LatestContextData.SourceURL != null));
            Bind(target, view, copyLinkAddress, v => Clipboard.SetText(v.LatestContextData.LinkURL.AbsoluteUri),
                v => v.LatestContextData.HasLinkURL);

            target.CommandBindings.Add(new CommandBinding(loadURL,
                (s, e) => {
                    // A string is taken as typed in an address box.
                    Uri url = e.Parameter as Uri ?? Awesomium.Core.Utilities.ToUri(e.Parameter as string);
                    view.LoadURL(url);
                    e.Handled = true;
                },
                (s, e) => {
                    e.CanExecute = view.IsLive && ((e.Parameter is Uri) || !String.IsNullOrWhiteSpace(e.Parameter as string));
                    e.Handled = true;
                }));

            target.CommandBindings.Add(new CommandBinding(ignoreCertificateError,
                (s, e) => {
                    var args = (CertificateErrorEventArgs)e.Parameter;
                    args.Ignore = true;
                    view.DidOverrideCertificateError();
                    e.Handled = true;
                },
                (s, e) => {
                    var args = e.Parameter as CertificateErrorEventArgs;
                    e.CanExecute = view.IsLive && (args != null) && args.IsOverridable;
                    e.Handled = true;
                }));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void Bind(UIElement target, IWebView view, ICommand command, Action<IWebView> execute, Func<IWebView, bool> canExecute = null)
        {
            target.CommandBindings.Add(new CommandBinding(command,
                (s, e) => {
                    execute(view);
                    e.Handled = true;
                },
                (s, e) => {
                    e.CanExecute = view.IsLive && ((canExecute == null) || canExecute(view));
                    e.Handled = true;
                }));
        }
        #endregion
    }
}
