using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using Awesomium.Core.Data;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    [DesignTimeVisible(false)]
    public partial class WebView : NativeViewModel, IWebViewListener, IWebViewInternal
    {
        #region Properties

        /// <summary>
        /// Gets a reference to the UI presenter of this web view.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IWebViewPresenter Presenter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return aKSxeaAxfL; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (aKSxeaAxfL == value) return;

                aKSxeaAxfL = value;
                RaisePropertyChanged("Presenter");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the specified URL.
        /// </summary>
        /// <param name="url">URL to load.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadURL(Uri url)
        {
            if (Instance.IsEmpty || url == null)
                return;

            if (IsSourceView && url != null && !url.AbsoluteUri.StartsWith("view-source"))
                url = WebURL.Create("view-source:" + url);
            else if (!IsSourceView && url != null && url.AbsoluteUri.StartsWith("view-source"))
                url = WebURL.Create(url.ToString().Replace("view-source:", string.Empty));

            NativeMethods.WebView_LoadURL(CPtr, url ?? WebURL.Blank);

            // A crash of the core process during the native call is raised here as the pending
            // exception instead of passing silently.
            if (CorePool.IsCrashed)
                throw NativeMethods.PendingException.Retrieve();
        }

        /// <summary>
        /// Notifies the core process that a popup menu item was clicked.
        /// </summary>
        /// <param name="index">The index of the selected item in the menu.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidSelectPopupMenuItem(int index)
        {
            if (!IsLive)
                return;
            NativeMethods.WebView_DidSelectPopupMenuItem(CPtr, index);
        }

        /// <summary>
        /// Notifies the core process that the popup menu was canceled by the user.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidCancelPopupMenu()
        {
            if (!IsLive)
                return;
            NativeMethods.WebView_DidCancelPopupMenu(CPtr);
        }

        /// <summary>
        /// Notifies the core process that files were chosen in an open dialog.
        /// </summary>
        /// <param name="filePaths">List of chosen file paths.</param>
        /// <param name="overrideEncoding">Whether we should make an attempt at detecting each file's encoding.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidChooseFiles(string[] filePaths, bool overrideEncoding)
        {
            if (!IsLive)
                return;

            // The array is disposed after the native call, so the native side must not keep the
            // pointer.
            using (WebStringArray webArray = new WebStringArray())
            {
                // Even with no files chosen the native side is still called with an empty array,
                // so the open dialog is always answered.
                if (filePaths == null || filePaths.Length == 0)
                    NativeMethods.WebView_DidChooseFiles(
                        CPtr,
                        webArray.Pointer,
                        overrideEncoding);
                else
                {
                    foreach (string file in filePaths)
                        webArray.Push(file);
                    NativeMethods.WebView_DidChooseFiles(
                        CPtr,
                        webArray.Pointer,
                        overrideEncoding);
                }
            }

            if (CorePool.IsCrashed)
                throw NativeMethods.PendingException.Retrieve();
        }

        /// <summary>
        /// Notifies the core process that the user logged in (or canceled login) on a page that requires authentication.
        /// </summary>
        /// <param name="authorizedPass">The password entered as authentication.</param>
        /// <param name="authorizedUser">The username entered as authentication.</param>
        /// <param name="loginRequestId">The id assigned to this login attempt.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidLogin(int loginRequestId, string authorizedUser, string authorizedPass)
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_DidLogin(CPtr, loginRequestId, authorizedUser, authorizedPass);

            if (CorePool.IsCrashed)
                throw NativeMethods.PendingException.Retrieve();
        }

        /// <summary>
        /// Notifies the core process that the login was canceled.
        /// </summary>
        /// <param name="loginRequestId">The id assigned to this login attempt.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidCancelLogin(int loginRequestId)
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_DidCancelLogin(CPtr, loginRequestId);
        }

        /// <summary>
        /// Notifies core process that this view has overriden a certificate error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DidOverrideCertificateError()
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_DidOverrideCertificateError(CPtr);
            // Cleared after the native call, so the view no longer waits for a certificate answer.
            ViewInternal.IsExpectingCertificateResponse = false;
        }

        /// <summary>
        /// Assures that both the native view and memory models are initialized.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AssertParents()
        {
            // Order matters: core initialization is checked first, then the parent window, and
            // only then whether the native view is live.
            WebCore.VerifyValidInitialization();
            CheckParentWindow();
            if (!IsLive)
                throw new InvalidOperationException(Resources.ViewLockFailed);
        }

        /// <summary>
        /// Assures that we can assign a parent window to this view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CheckParentWindow()
        {
            // Only window views need a parent, and only once the core is initialized.
            if (ViewType == WebViewType.Window && WebCore.IsInitialized && Utilities.IsZero(ParentWindow))
                throw new InvalidOperationException(Resources.ParentWindowNotSet);
        }

        /// <summary>
        /// Adds or replaces an action that will be executed when this view has its native part initialized.
        /// </summary>
        /// <param name="key">The unique key of the action.</param>
        /// <param name="action">The action to replace.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddPostNativeCreationAction(string key, Action action)
        {
            if (IsCrashed)
                return;
            if(gcpxYT0Ntt == null)
                gcpxYT0Ntt = new Dictionary<string, Action>();
            // Same key replaces the earlier action, so only the last action stored per key runs.
            // Ignored entirely once the view has crashed.
            gcpxYT0Ntt[key] = action;
        }

        /// <summary>
        /// Executes the actions queued until the native view was initialized.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ProcessQueuedEvent()
        {
            // Once the queued actions have run, later calls do nothing; the flag is set even when
            // an action throws, so a failing action is never retried.
            if (uTIxvAiGgs)
                return;
            // Guards against re-entry: a queued action or the initialized event can call back into
            // this method while it is still running.
            if (GvDxMSA527)
                return;
            GvDxMSA527 = true;

            try
            {
                IWebViewListener listener = this;
                WebViewEventArgs initializedArgs = new WebViewEventArgs(WebViewEventType.NativeViewInitialized);

                // With nothing queued there is no parent window to wait for, so the view counts as
                // initialized at once and the event is raised.
                if (gcpxYT0Ntt == null)
                {
                    uTIxvAiGgs = true;
                    listener.InvokeWebViewEvent(initializedArgs);
                    return;
                }

                // On Windows the other actions need a parent window first. The "ParentWindow"
                // action runs alone, and if it still leaves no parent, the rest stay queued for a
                // later call.
                if (Utilities.IsWindows && Utilities.IsZero(ParentWindow))
                {
                    if (gcpxYT0Ntt.ContainsKey("ParentWindow"))
                    {
                        gcpxYT0Ntt["ParentWindow"]();
                        // Removed before the loop below so the parent window action does not run a
                        // second time.
                        gcpxYT0Ntt.Remove("ParentWindow");
                        if (Utilities.IsZero(ParentWindow))
                            return;
                    }
                    else
                        return;
                }
                
                // The finally marks the queue as processed even when an action throws; the clear
                // and the initialized event below are then skipped.
                try
                {
                    foreach (Action action in gcpxYT0Ntt.Values)
                        action();
                }
                finally
                {
                    uTIxvAiGgs = true;
                }
                // Dropping the dictionary lets AddPostNativeCreationAction start a fresh one if
                // more actions are added later.
                gcpxYT0Ntt.Clear();
                gcpxYT0Ntt = null;
                listener.InvokeWebViewEvent(initializedArgs);
            }
            finally
            {
                // Always released, including on the early returns above, so a later call can try
                // again.
                GvDxMSA527 = false;
            }
        }

        /// <summary>
        /// Sets up the managed helpers of this view once its native part exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeNativeView()
        {
            // Nothing is set up without a native pointer.
            if (CPtr.IsEmpty)
                return;

            Xt5xuNGu2y = new JavascriptHelper(this);
            WebViewListener.Attach(this);
            WebCore.AddView(this);

            // On Windows, a window view with no parent gets a temporary window as its parent so
            // the native view has a host. An existing temporary window is never replaced.
            if (Utilities.IsWindows && ViewType == WebViewType.Window && Utilities.IsZero(ParentWindow) && Utilities.IsZero(TemporaryWindow))
            {
                TemporaryWindow = Utilities.CreateTemporaryWindow();
                // Creation can yield a zero handle; in that case the parent stays unset.
                if (!Utilities.IsZero(TemporaryWindow))
                    ParentWindow = TemporaryWindow;
            }

            WebSession session = WebSession;
            if (session != null)
                session.UpdateViewDataSources(this);
        }

        #region Destruction

        /// <summary>
        /// Cleanups all the resources from this view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void MarkToCleanup()
        {
            // The view is removed from the core and listener lists before its helpers are
            // released, so no new events reach it while it is being torn down.
            WebCore.RemoveView(this);
            WebViewListener.Detach(this);
            ReleaseNativeHandlers();
            WebViewListener.EventListeners.Remove(Instance.Handle);
            FlWxrYI6Ec = null;

            oq0xUDmON7 = null;
            gADx16BkAr = null;
            OQ9xIqtNi5 = null;
            eUZxOZ5uMe = null;

            if (MyHxyCohbZ != null)
                MyHxyCohbZ.Clear();
            MyHxyCohbZ = null;

            if (TcTxgVVUvg != null)
            {
                // The interceptor is unregistered before the reference is dropped so the
                // navigation controller no longer calls into this view.
                NavigationController.UnregisterInterceptor(TcTxgVVUvg);
                TcTxgVVUvg = null;
            }

            if (Xt5xuNGu2y != null)
            {
                Xt5xuNGu2y.Dispose();
                Xt5xuNGu2y = null;
            }

            if (RlLxRdXDCC != null)
            {
                RlLxRdXDCC.Clear();
                RlLxRdXDCC = null;
            }

            if (aJfxx3F0Gx != null)
            {
                aJfxx3F0Gx.Clear();
                aJfxx3F0Gx = null;
            }

            if (KhIxQK8Kq7 != null)
            {
                KhIxQK8Kq7.Clear();
                KhIxQK8Kq7 = null;
            }

            if (N3WxZroVu7 != null)
            {
                N3WxZroVu7.Clear();
                N3WxZroVu7 = null;
            }
            if (aQuxERw7xI != null)
            {
                aQuxERw7xI.Clear();
                aQuxERw7xI = null;
            }
        }

        /// <summary>
        /// Cleanups all pending data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CleanupPendingData()
        {
            ReleaseNativeHandlers();
            WebViewListener.JSEventListeners.Remove(Instance.Handle);

            // These properties are raised before their backing state is reset below.
            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("FocusedElementType");
            RaisePropertyChanged("ProcessHandle");
            // RenderProcess is only raised while the core is initialized.
            if (WebCore.IsInitialized)
                RaisePropertyChanged("RenderProcess");

            IsNavigating = false;
            IsDocumentReady = false;

            TargetURL = null;
            Selection = Selection.Empty;
            ToolTipText = null;
            LatestContextData = WebContextMenuInfo.Empty;

            // Reset so that a new render process has to be reported before the view counts as
            // created again.
            IsProcessCreated = false;

                // A crashed view keeps a title saying it crashed; any other state gets an empty
                // title.
                Title = NavigationInfo >= NavigationInfo.Crashed
                ? CoreResources.TITLE_Crashed
                : string.Empty;

            if (Xt5xuNGu2y != null)
            {
                Xt5xuNGu2y.Dispose();
                Xt5xuNGu2y = null;
            }

            if (RlLxRdXDCC != null)
            {
                RlLxRdXDCC.Clear();
                RlLxRdXDCC = null;
            }

            if (aJfxx3F0Gx != null)
            {
                aJfxx3F0Gx.Clear();
                aJfxx3F0Gx = null;
            }

            if (KhIxQK8Kq7 != null)
            {
                KhIxQK8Kq7.Clear();
                KhIxQK8Kq7 = null;
            }

            if (N3WxZroVu7 != null)
            {
                N3WxZroVu7.Clear();
                N3WxZroVu7 = null;
            }

            if (aQuxERw7xI != null)
            {
                aQuxERw7xI.Clear();
                aQuxERw7xI = null;
            }
        }

        #endregion

        #endregion
    }
}
