using System.Windows.Input;

namespace Awesomium.Windows.Controls {
    partial class WebViewHost {
        /// <summary>
        /// The host's own binding: the context menu key opens the web context menu of the hosted
        /// view, at the data of its latest context request. The view's command bindings are added
        /// when a view is set (see OnViewPropertyChanged).
        /// </summary>
        private void SetupCommandBindings() {
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.ContextMenu,
                (s, e) => {
                    this.ShowWebContextMenu(View.LatestContextData);
                    e.Handled = true;
                },
                (s, e) => {
                    e.CanExecute = (View != null) && View.IsLive;
                    e.Handled = true;
                }));
        }
    }
}
