using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Awesomium.Core;

namespace Awesomium.Windows.Controls
{
    /// <summary>
    /// Represents a contextual menu which displays commands that are specific to a
    /// <see cref="IWebView"/> or an element in a IWebView.
    /// </summary>
    [DesignTimeVisible(false)]
    public class WebControlContextMenu : ContextMenu
    {
        /// <summary>
        /// Read-only outside the assembly: only the internal setter, through this key, can change
        /// the value.
        /// </summary>
        private static readonly DependencyPropertyKey contextMenuInfoPropertyKey =
            DependencyProperty.RegisterReadOnly("ContextMenuInfo", typeof(WebContextMenuInfo), typeof(WebControlContextMenu),
                new FrameworkPropertyMetadata(WebContextMenuInfo.Empty, ContextMenuInfoPropertyChangedCallback));

        /// <summary>
        /// Identifies the ReadOnly <see cref="WebControlContextMenu.ContextMenuInfo"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ContextMenuInfoProperty =
            contextMenuInfoPropertyKey.DependencyProperty;

        static WebControlContextMenu()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WebControlContextMenu),
                new FrameworkPropertyMetadata(typeof(WebControlContextMenu)));
        }

        #region Methods

        /// <summary>
        /// Instructs the <see cref="WebControlContextMenu"/> instance to display
        /// itself in a context menu display area on a <see cref="IWebView"/>.
        /// </summary>
        /// <param name="presenter">
        /// Specifies the <see cref="IWebViewPresenter"/> which will display this context
        /// menu and provides the context menu with contextual information about the
        /// element where the user desires to display it.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="presenter"/> is set to null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <see cref="IWebViewPresenter.View"/> of the specified <paramref name="presenter"/> is null.
        /// </exception>
        public void Show(IWebViewPresenter presenter)
        {
            if (presenter == null)
                throw new ArgumentNullException("presenter");

            if (presenter.View == null)
                throw new ArgumentException(
                    "No IWebView instance is assigned to the View property of the specified IWebViewPresenter.",
                    "presenter");

            // LatestContextData from the view becomes the menu info, so this overload shows
            // whatever element was last reported.
            Show(presenter, presenter.View.LatestContextData);
        }

        /// <summary>
        /// Instructs the <see cref="WebControlContextMenu"/> instance to display
        /// itself in a context menu display area on a <see cref="IWebView"/>.
        /// </summary>
        /// <param name="presenter">
        /// Specifies the <see cref="IWebViewPresenter"/> which will display this context
        /// menu and provides the context menu with contextual information about the
        /// element where the user desires to display it.
        /// </param>
        /// <param name="info">Contextual information about the element where the user
        /// desires to display the context menu.
        /// </param>
        public void Show(IWebViewPresenter presenter, WebContextMenuInfo info)
        {
            if (presenter == null)
                throw new ArgumentNullException("presenter");

            // Open the context menu.
            ContextMenuInfo = info;
            // A presenter that is not a UIElement gives a null placement target, so the menu falls
            // back to the default WPF placement.
            PlacementTarget = presenter as UIElement;
            IsOpen = true;
        }

        protected override void OnClosed(RoutedEventArgs e)
        {
            base.OnClosed(e);
            // Clearing the target when closed keeps the menu from holding on to the presenter it
            // was last shown on.
            PlacementTarget = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the contextual information about the element where the context
        /// menu was requested.
        /// </summary>
        public WebContextMenuInfo ContextMenuInfo
        {
            get { return (WebContextMenuInfo)GetValue(ContextMenuInfoProperty); }
            // Setting the same info again raises no change callback, so the DataContext is only
            // refreshed when the value differs.
            internal set { SetValue(contextMenuInfoPropertyKey, value); }
        }

        #endregion

        #region Dependency Property Callbacks

        private static void ContextMenuInfoPropertyChangedCallback(
            DependencyObject c, DependencyPropertyChangedEventArgs e)
        {
            var menu = (WebControlContextMenu)c;
            var info = (WebContextMenuInfo)e.NewValue;

            // Making the info the DataContext lets menu item bindings read element details
            // directly; with the default metadata an unset menu binds to WebContextMenuInfo.Empty.
            menu.DataContext = info;
        }

        #endregion
    }
}
