using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Microsoft.Win32;
using Awesomium.Core;

namespace Awesomium.Windows.Controls
{
    // The IWebViewPresenter members of the control. Dialogs open as layers of the nearest
    // WebDialogsLayer above the control; without one, plain WPF and system dialogs are shown.
    partial class WebControl
    {
        #region IWebViewPresenter

        /// <summary>
        /// Gets the view presented: the control itself.
        /// </summary>
        IWebView IWebViewPresenter.View
        {
            get { return this; }
        }

        /// <summary>
        /// Shows the page's tooltip in the application's shared tooltip, unless the control has a
        /// ToolTip of its own.
        /// </summary>
        public virtual void ShowToolTip(string toolTipText)
        {
            if (this.ToolTip != null || Application.Current == null)
                return;

            var tt = Application.Current.TryFindResource(ToolTipResourceKey) as ToolTip;

            if (tt != null)
            {
                tt.PlacementTarget = this;
                tt.Placement = PlacementMode.Mouse;
                tt.Content = toolTipText;
                tt.IsOpen = true;
            }
        }

        /// <summary>
        /// Closes the shared tooltip opened by <see cref="ShowToolTip"/>.
        /// </summary>
        public virtual void HideToolTip()
        {
            if (this.ToolTip != null || Application.Current == null)
                return;

            var tt = Application.Current.TryFindResource(ToolTipResourceKey) as ToolTip;

            if (tt != null)
                tt.IsOpen = false;
        }

        /// <summary>
        /// Shows the application's shared context menu for the page, unless the control has a
        /// ContextMenu of its own.
        /// </summary>
        public virtual void ShowWebContextMenu(WebContextMenuInfo info)
        {
            if (this.ContextMenu != null || Application.Current == null)
                return;

            var menu = Application.Current.TryFindResource(ContextMenuResourceKey) as WebControlContextMenu;

            if (menu != null)
                menu.Show(this, info);
        }

        /// <summary>
        /// Shows the application's shared popup menu for a drop-down element of the page. With no
        /// menu to show, the page's menu is canceled. (Explicit: the name is taken by the
        /// <see cref="ShowPopupMenu"/> event.)
        /// </summary>
        void IWebViewPresenter.ShowPopupMenu(WebPopupMenuInfo info)
        {
            var menu = Application.Current != null ?
                Application.Current.TryFindResource(PopupMenuResourceKey) as WebPopupMenu : null;

            if (menu != null)
                menu.Show(this, info);
            else
                CancelPopupMenu();
        }

        /// <summary>
        /// Closes the shared popup menu.
        /// </summary>
        public virtual void HidePopupMenu(bool cancel)
        {
            if (Application.Current == null)
                return;

            var menu = Application.Current.TryFindResource(PopupMenuResourceKey) as WebPopupMenu;

            if (menu != null)
                menu.Hide(cancel);
        }

        /// <summary>
        /// Shows the cursor the page asks for.
        /// </summary>
        public virtual void ShowCursor(Awesomium.Core.CursorType cursor)
        {
            this.Cursor = Utilities.GetCursor(cursor);
        }

        /// <summary>
        /// Shows a JavaScript dialog of the page in a dialog layer, or in a message box.
        /// </summary>
        public virtual void ShowJSDialog(JavascriptDialogEventArgs e)
        {
            // Dialogs flagged NoWindow are never shown.
            if (Awesomium.Core.Utilities.FlagDefined(e.DialogFlags, JSDialogFlags.NoWindow))
                return;

            WebDialogsLayer dialogs = this.FindAncestor<WebDialogsLayer>();

            if (dialogs != null)
            {
                // The page waits for the answer (confirm and prompt return it), so the layer is
                // modal: the dispatcher runs here until the user responds.
                var frame = new DispatcherFrame();
                EventHandler responded = (sender, args) => frame.Continue = false;

                e.Responded += responded;
                new WebControlJSDialogLayer(dialogs.Layers).Open(e);
                Dispatcher.PushFrame(frame);
                e.Responded -= responded;
                return;
            }

            MessageBoxButton buttons = Utilities.GetMessageBoxButton(e.DialogFlags);
            MessageBoxImage img = Utilities.GetMessageBoxImage(e.DialogFlags);
            MessageBoxResult result = MessageBox.Show(e.Message, String.Format("Awesomium.NET - {0}", e.FrameURL), buttons, img);

            // Only OK clears Cancel; the page then gets its default prompt, if it asked for one.
            if (result == MessageBoxResult.OK)
            {
                e.Prompt = e.DefaultPrompt;
                e.Cancel = false;
            }

            e.OnResponded();
        }

        /// <summary>
        /// Asks for credentials in a login layer. Without a dialog layer the request is canceled.
        /// </summary>
        void IWebViewPresenter.ShowLoginDialog(LoginRequestEventArgs e)
        {
            WebDialogsLayer dialogs = this.FindAncestor<WebDialogsLayer>();

            // The layer answers through the event data when the user responds.
            if (dialogs != null)
                new WebControlLoginLayer(dialogs.Layers).Open(e);
            else
                CancelLogin(e.Info.RequestId);
        }

        /// <summary>
        /// Asks for the files a page wants, in a system file dialog.
        /// </summary>
        void IWebViewPresenter.ShowChooseFilesDialog(FileDialogEventArgs e)
        {
            FileDialog dialog;

            if (e.Mode == WebFileChooserMode.Save)
            {
                dialog = new SaveFileDialog();
            }
            else
            {
                var open = new OpenFileDialog();
                open.Multiselect = e.Mode == WebFileChooserMode.OpenMultiple;

                // A folder is chosen by accepting a file name in it that need not exist.
                if (e.Mode == WebFileChooserMode.OpenFolder)
                {
                    open.CheckFileExists = false;
                    open.ValidateNames = false;
                }

                dialog = open;
            }

            if (!String.IsNullOrEmpty(e.Title))
                dialog.Title = e.Title;

            dialog.FileName = e.DefaultFileName ?? String.Empty;

            bool chosen = dialog.ShowDialog(Window.GetWindow(this)) == true;

            e.Cancel = !chosen;

            if (chosen)
            {
                e.SelectedFiles = e.Mode == WebFileChooserMode.OpenFolder ?
                    new string[] { Path.GetDirectoryName(dialog.FileName) } : dialog.FileNames;
            }

            if (view != null)
                ((IWebViewInternal)view).ChooseFilesRespond(e);
        }

        /// <summary>
        /// Asks where a download is saved, in a system save dialog. No file chosen cancels the
        /// download.
        /// </summary>
        void IWebViewPresenter.ShowDownloadDialog(DownloadEventArgs e)
        {
            var dialog = new SaveFileDialog();
            dialog.FileName = e.SuggestedFileName ?? String.Empty;

            if (dialog.ShowDialog(Window.GetWindow(this)) == true)
                e.SelectedFile = dialog.FileName;
        }

        /// <summary>
        /// Shows a certificate error in a layer. The layer's commands answer the view
        /// (<see cref="WebControlCommands.IgnoreCertificateError"/>, or going back); the layer
        /// closes when the page navigates. Without a dialog layer the error stands.
        /// </summary>
        void IWebViewPresenter.ShowCertificateErrorDialog(CertificateErrorEventArgs e)
        {
            WebDialogsLayer dialogs = this.FindAncestor<WebDialogsLayer>();

            if (dialogs == null)
            {
                RespondToCertificateError(e);
                return;
            }

            var layer = new WebControlCertErrorLayer(dialogs.Layers);
            var isActive = DependencyPropertyDescriptor.FromProperty(
                WebControlCertErrorLayer.IsActiveProperty, typeof(WebControlCertErrorLayer));
            LoadingFrameEventHandler navigating = null;
            EventHandler closed = null;

            navigating = (sender, args) =>
            {
                if (args.IsMainFrame)
                    layer.Close();
            };

            // An error that was not ignored is answered when the layer closes; an ignored one was
            // answered by the command already.
            closed = (sender, args) =>
            {
                if (layer.IsActive)
                    return;

                isActive.RemoveValueChanged(layer, closed);
                LoadingFrame -= navigating;

                if (!e.Ignore)
                    RespondToCertificateError(e);
            };

            isActive.AddValueChanged(layer, closed);
            LoadingFrame += navigating;
            layer.Open(e);
        }

        /// <summary>
        /// Shows the information on the page in the popup attached to the control
        /// (<see cref="WebControlService.SetPageInfoPopup"/>).
        /// </summary>
        void IWebViewPresenter.ShowWebPageInfo(WebPageInfo info)
        {
            WebPageInfoPopup popup = WebControlService.GetPageInfoPopup(this);

            if (popup == null)
                return;

            popup.IsOpen = true;
            popup.DataContext = info;
        }

        /// <summary>
        /// Prints what the control shows, after the user chose a printer.
        /// </summary>
        void IWebViewPresenter.Print()
        {
            var dialog = new PrintDialog();

            if (dialog.ShowDialog() == true)
                dialog.PrintVisual(this, Title);
        }

        private void RespondToCertificateError(CertificateErrorEventArgs e)
        {
            if (view != null)
                ((IWebViewInternal)view).CertificateErrorRespond(e);
        }

        #endregion
    }
}
