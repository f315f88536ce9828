/*
 * Implements the IWebViewListener callbacks that the view raises for new windows, document
 * readiness, frame loading, file, login and certificate dialogs, printing and downloads. Each
 * callback updates the control's own state, such as the navigation, document-ready, title,
 * certificate-error and printing flags, and forwards the event to the matching protected On...
 * method. After that call, the handler's Cancel and Handled values decide the next step: the
 * internal view shows its built-in dialog, receives the handler's answer directly, or is told the
 * request was cancelled. Two fields link callbacks together. pendingDownloadUrl is set in
 * OnBeforeDownload and read on load failure and download request. certificateErrorUrl is set by
 * the certificate dialog callback and cleared or matched by the loading callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Awesomium.ComponentModel;
using Awesomium.Core;
using Cursor = System.Windows.Forms.Cursor;
using DragEventArgs = System.Windows.Forms.DragEventArgs;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using DragDropEffects = System.Windows.Forms.DragDropEffects;

namespace Awesomium.Windows.Forms
{
    public partial class WebControl : Control, IWebViewListener
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowCreatedWebView(ShowCreatedWebViewEventArgs e)
        {
            IWebViewInternal viewInternal = ViewInternal;
            // For window.open or popups, the specs recorded under the child view's identifier move
            // into the event args, and Empty is used when nothing was recorded.
            if (e.IsWindowOpen || e.IsPopup)
            {
                System.Diagnostics.Debug.WriteLine("ShowCreatedWebView for 'window.open'.");
                int identifier =
                    ((ChildWebView) e.ImplObject).Identifier;
                JSWindowOpenSpecs specs = JSWindowOpenSpecs.Empty;
                if (viewInternal.PendingWindowOpen.ContainsKey(identifier))
                {
                    specs = viewInternal.PendingWindowOpen[identifier];
                    // Removing the entry after reading means each recorded spec is consumed once.
                    viewInternal.PendingWindowOpen.Remove(identifier);
                }
                e.Specs = specs;
            }
            // The new view gets this control as its parent only when it came from window.open or
            // has no URL; otherwise null is passed.
            WebCore.AddNewView(e.NewViewInstance, e.IsWindowOpen || e.Url == null ? this : null, e.ChildView);
            OnShowCreatedWebView(e);
            // A cancelling handler causes the child view to be destroyed, disposed by the using
            // block, and passed to OnViewNew.
            if (e.Cancel)
            {
                using (ChildWebView childWebView = (ChildWebView) e.ImplObject)
                {
                    WebCore.DestroyView(childWebView.Instance);
                    OnViewNew(e.ChildView);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnDocumentReady(DocumentReadyEventArgs e)
        {
            IWebViewInternal viewInternal = ViewInternal;
            viewInternal.EnsureProcessCreated();
            viewInternal.JavascriptFramework.Register();
            // The JavaScript interop environment is set up only when JavaScript is enabled and the
            // ready state is Ready; a partial state leaves Environment null.
            if (IsJavascriptEnabled && e.ReadyState == DocumentReadyState.Ready)
            {
                e.Environment = InitJSInterop(viewInternal.JavascriptFramework.Delegate);
            }
            IsDocumentReady = true;
            // With no environment the handler is called directly; otherwise it runs inside a
            // JavascriptExecutionContext bound to the framework delegate.
            if (e.Environment == null)
            {
                OnDocumentReady(e);
                return;
            }
            JavascriptExecutionContext.Execute<DocumentReadyEventArgs>(OnDocumentReady, e, viewInternal.JavascriptFramework.Delegate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnBeginLoadingFrame(BeginLoadingFrameEventArgs e)
        {
            ViewInternal.EnsureProcessCreated();
            if (e.IsMainFrame)
            {
                // Starting a main-frame load drops any certificate error left from the previous
                // page; subframes leave it in place.
                certificateErrorUrl = null;
                CurrentCertificateError = CertError.None;
            }
            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("Source");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnLoadingFrame(LoadingFrameEventArgs e)
        {
            IWebViewInternal viewInternal = ViewInternal;
            viewInternal.EnsureProcessCreated();
            if (e.IsMainFrame)
            {
                IsNavigating = true;
                // With JavaScript disabled, document-derived state is reset as soon as the main
                // frame starts loading.
                if (!IsJavascriptEnabled)
                {
                    IsDocumentReady = false;
                    HTML = string.Empty;
                    HasTitle = false;
                    Selection = Awesomium.Core.Selection.Empty;
                }
            }
            // Remote object delegates are cleared at every frame load start, and again on
            // completion.
            viewInternal.ClearRemoteObjectDelegates();
            if (NavigationInfo == NavigationInfo.Verbose)
            {
                // Only Verbose mode shows a placeholder title, with different text for the main
                // frame and subframes.
                Title = e.IsMainFrame ? CoreResources.TITLE_Loading : CoreResources.TITLE_Navigating;
            }
            UsesCachedCertificateForDnsName = false;
            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("Source");
            OnLoadingFrame(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnLoadingFrameFailed(LoadingFrameFailedEventArgs e)
        {
            IWebViewInternal viewInternal = ViewInternal;
            // Title becomes null for subframes or when NavigationInfo is None or lower. An Aborted
            // error also yields null in Normal mode, or when the URL matches the one
            // OnBeforeDownload just recorded. Any other main-frame failure is formatted with the
            // error code and description, using LoadError for a valid URL and Error otherwise.
            Title = NavigationInfo <= NavigationInfo.None || !e.IsMainFrame
                        ? null
                        : ((e.ErrorCode == NetError.Aborted) && (NavigationInfo == NavigationInfo.Normal)) ||
                          ((e.ErrorCode == NetError.Aborted) && (e.Url == pendingDownloadUrl))
                              ? null
                              : string.Format(e.Url.IsValidUrl() ? CoreResources.TITLE_LoadError : CoreResources.TITLE_Error,
                                              e.ErrorCode, e.ErrorDescription);
            if (e.IsMainFrame)
            {
                IsNavigating = false;
            }
            // Certificate state is cleared only when the failing URL is the one recorded by the
            // certificate dialog callback.
            if (e.Url == certificateErrorUrl)
            {
                CurrentCertificateError = CertError.None;
                UsesCachedCertificateForDnsName = false;
            }
            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("Source");
            OnLoadingFrameFailed(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnLoadingFrameComplete(FrameEventArgs e)
        {
            IWebViewInternal viewInternal = ViewInternal;
            viewInternal.ClearRemoteObjectDelegates();
            if (e.IsMainFrame)
            {
                IsNavigating = false;
            }
            // Ends the expectation set when a certificate error dialog was raised.
            viewInternal.IsExpectingCertificateResponse = false;
            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("Source");
            OnLoadingFrameComplete(e);
            // Title is reset after the handlers run, so a load placeholder does not remain once
            // loading completes.
            Title = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowFileChooser(FileDialogEventArgs e)
        {
            IWebViewInternal viewInternal = ViewInternal;
            // Computed before the handler runs, so it reflects the mode the view requested.
            bool writeAllowed = e.Mode == WebFileChooserMode.Save;
            OnShowFileChooser(e);
            if (e.Cancel)
            {
                // A null selection reports that no file was chosen.
                viewInternal.DidChooseFiles(null, writeAllowed);
                return;
            }
            if (e.Handled == EventHandling.Default)
            {
                viewInternal.ShowChooseFilesDialog(e);
                return;
            }
            // Modal passes the handler's SelectedFiles straight back; any other Handled value
            // makes no call here, leaving the response to the handler.
            if (e.Handled == EventHandling.Modal)
            {
                viewInternal.DidChooseFiles(e.SelectedFiles, writeAllowed);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowLoginDialog(LoginRequestEventArgs e)
        {
            IWebViewInternal viewInternal = ViewInternal;
            // The flag stays true while the handler and any dialog run, and is reset afterwards.
            viewInternal.IsModalContext = true;
            OnLoginRequest(e);
            if (e.Cancel)
            {
                viewInternal.CancelLogin(e.Info.RequestId);
            }
            else if (e.Handled == EventHandling.Default)
            {
                viewInternal.ShowLoginDialog(e);
            }
            else if (e.Handled == EventHandling.Modal)
            {
                viewInternal.Login(e.Info.RequestId, e.Username, e.Password);
            }
            viewInternal.IsModalContext = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowCertificateErrorDialog(CertificateErrorEventArgs e)
        {
            IWebViewInternal viewInternal = ViewInternal;
            // The error and URL are stored before the handlers run, so they can read
            // CurrentCertificateError; IsExpectingCertificateResponse stays true until a frame
            // completes.
            CurrentCertificateError = e.Error;
            certificateErrorUrl = e.Url;
            viewInternal.IsExpectingCertificateResponse = true;
            OnCertificateError(e);
            if (e.Handled == EventHandling.Default)
            {
                viewInternal.ShowCertificateErrorDialog(e);
                // If the built-in dialog switched Handled to Nonmodal, no response is sent here.
                if (e.Handled != EventHandling.Nonmodal)
                {
                    viewInternal.CertificateErrorRespond(e);
                }
                return;
            }
            if (e.Handled == EventHandling.Modal)
            {
                viewInternal.CertificateErrorRespond(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnPrintRequest(PrintRequestEventArgs e)
        {
            IWebViewInternal viewInternal = ViewInternal;
            OnPrintRequest(e);
            // The default print runs only when the handler neither cancelled nor handled the
            // request.
            if (e.Cancel || e.Handled)
            {
                return;
            }
            viewInternal.Print();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnPrinting(PrintOperationEventArgs e)
        {
            // IsPrinting stays true until OnPrintFailed or OnPrintComplete resets it.
            IsPrinting = true;
            OnPrinting(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnPrintFailed(PrintOperationEventArgs e)
        {
            IsPrinting = false;
            OnPrintFailed(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnPrintComplete(PrintCompleteEventArgs e)
        {
            IsPrinting = false;
            OnPrintComplete(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnBeforeDownload(UrlEventArgs e)
        {
            // Remembered so that an Aborted load of this URL does not produce an error title.
            pendingDownloadUrl = e.Url;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnRequestDownload(DownloadEventArgs e)
        {
            IWebViewInternal viewInternal = ViewInternal;
            // The pending URL is cleared once its download request arrives.
            if (pendingDownloadUrl == e.Url)
            {
                pendingDownloadUrl = null;
            }
            // A PDF download while PDF.js is enabled, and not a PDF download action, skips the
            // handlers. It is cancelled and restarted through OnSaveFile instead.
            if (Utilities.IsPdfFileName(e.SuggestedFileName) && viewInternal.IsPdfJSEnabled &&
                !Utilities.IsPdfDownloadAction(e.Url))
            {
                e.Cancel = true;
                OnLoad(OnSaveFile(e.SuggestedFileName, e.Url));
                return;
            }
            OnRequestDownload(e);
            if (e.Cancel)
            {
                return;
            }
            // An unhandled request falls back to the built-in download dialog.
            if (!e.Handled)
            {
                viewInternal.ShowDownloadDialog(e);
            }
            // An empty SelectedFile after the handler or dialog, for example a dismissed dialog,
            // cancels the download.
            if (string.IsNullOrEmpty(e.SelectedFile))
            {
                e.Cancel = true;
            }
        }
    }
}
