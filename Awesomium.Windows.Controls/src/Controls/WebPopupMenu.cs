using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Awesomium.Core;
using Awesomium.Windows.Data;

namespace Awesomium.Windows.Controls
{
    /// <summary>
    /// The drop-down list of an HTML select element, shown below the bounds given by the
    /// <see cref="WebPopupMenuInfo"/>. Its items are the options of the element, grouped by their
    /// option group.
    /// </summary>
    public class WebPopupMenu : ContextMenu
    {
        private IWebViewPresenter presenter;
        private WebPopupMenuInfo menuInfo;

        static WebPopupMenu()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WebPopupMenu),
                new FrameworkPropertyMetadata(typeof(WebPopupMenu)));
        }

        public WebPopupMenu()
        {
            // A click on any item answers the page with that item.
            AddHandler(MenuItem.ClickEvent, new RoutedEventHandler(OnItemClick));
        }

        /// <summary>
        /// Shows the popup menu below the bounds given by the menu info.
        /// </summary>
        /// <param name="presenter">The presenter of the view that requested the popup menu.</param>
        /// <param name="info">The popup menu info.</param>
        public void Show(IWebViewPresenter presenter, WebPopupMenuInfo info)
        {
            if (presenter == null)
                throw new ArgumentNullException("presenter");

            if (info == null)
                throw new ArgumentNullException("info");

            // A menu still open for an earlier request is answered with Cancel first.
            if (menuInfo != null)
                Hide(true);

            this.presenter = presenter;
            menuInfo = info;
            ItemsSource = new WebMenuItemCollection(info.Items);
            PlacementTarget = presenter as UIElement;
            Placement = PlacementMode.Bottom;
            PlacementRectangle = new Rect(info.Bounds.X, info.Bounds.Y, info.Bounds.Width, info.Bounds.Height);
            MinWidth = info.Bounds.Width;
            IsOpen = true;

            // Records where the popup is open on views that expose it; ResetPopupBounds clears it
            // when the menu goes away.
            if (presenter.View is IWebViewInternal)
                ((IWebViewInternal)presenter.View).OpenPopupBounds = info.Bounds;
        }

        /// <summary>
        /// Hides the popup menu, either selecting the current item or cancelling.
        /// </summary>
        /// <param name="cancel">true to answer the page with Cancel; false to select the item that has the keyboard focus.</param>
        public void Hide(bool cancel)
        {
            // Each shown menu gets exactly one answer; WebPopupMenuInfo sends only the first, so
            // the Cancel below is dropped once an item was selected. With nothing focused, even a
            // non-cancelling hide answers the page with Cancel.
            if (menuInfo != null)
            {
                var focused = Keyboard.FocusedElement as MenuItem;

                if (!cancel && (focused != null) && (ItemsControl.ItemsControlFromItemContainer(focused) == this) && (focused.DataContext is WebMenuItem))
                    menuInfo.Select(((WebMenuItem)focused.DataContext).ItemIndex);

                menuInfo.Cancel();
            }

            menuInfo = null;
            IsOpen = false;
            ItemsSource = null;
            ResetPopupBounds();
        }

        protected override void OnClosed(RoutedEventArgs e)
        {
            base.OnClosed(e);

            // Closed by the user (Escape, a click outside): the page is told there is no choice.
            if (menuInfo != null)
                Hide(true);
        }

        private void OnItemClick(object sender, RoutedEventArgs e)
        {
            var container = e.OriginalSource as FrameworkElement;

            if ((menuInfo != null) && (container != null) && (container.DataContext is WebMenuItem))
            {
                menuInfo.Select(((WebMenuItem)container.DataContext).ItemIndex);
                Hide(false);
            }
        }

        private void ResetPopupBounds()
        {
            if ((presenter != null) && (presenter.View is IWebViewInternal))
                ((IWebViewInternal)presenter.View).OpenPopupBounds = AweRect.Empty;

            presenter = null;
        }
    }
}
