/*
 * Exposes the control's internal view state through explicit IWebViewInternal properties, and
 * holds private helpers that forward commands to the native view. Most properties are plain field
 * accessors; three create their dictionary on first read. The command helpers return early when
 * there is no usable native view, and several rethrow any exception the native layer left pending.
 * OnDOMReady queues named callbacks, and OnUIReady runs them once a parent window is available,
 * then raises InitializeView. CheckViewType registers the view, gives a window view a temporary
 * parent window if it has none, and refreshes the session's data sources.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using Awesomium.Core;
using Awesomium.Core.Data;
using Awesomium;
using Awesomium.ComponentModel;
using System.IO;
using System.Reflection.Emit;
using System.Collections.Generic;

namespace Awesomium.Windows.Forms
{
    public partial class WebControl : Control, IWebView, IWebViewInternal, IWebViewListener, INotifyPropertyChanged
    {
        bool IWebViewInternal.IsInSyncMessageDispatcher
        {
            get
            {
                return isInSyncMessageDispatcher;

            }

            set
            {
                // Returning early on an unchanged value keeps a repeated false from restoring the
                // timeout twice.
                if (isInSyncMessageDispatcher == value)
                    return;

                isInSyncMessageDispatcher = value;

                // When the dispatcher is left and the timeout was reset meanwhile, the native
                // timeout is restored to SynchronousMessageTimeout and the flag is cleared, so the
                // restore happens only once per reset.
                if (!value && ViewInternal.IsSyncMessageTimeoutReset)
                {
                    NativeMethods.WebView_set_sync_message_timeout((HandleRef)instance, SynchronousMessageTimeout);
                    ViewInternal.IsSyncMessageTimeoutReset = false;
                }
            }
        }

        bool IWebViewInternal.IsJSHelperRegistered
        {
            get
            {
                // Reports false when the helper has never been created, without creating it.
                return javascriptHelper != null && javascriptHelper.IsRegistered;

            }
        }

        NavigationInterceptor IWebViewInternal.NavigationInterceptor
        {
            get
            {
                return navigationInterceptor;

            }
        }

        JavascriptHelper IWebViewInternal.JavascriptFramework
        {
            get
            {
                // Created on first access; CheckViewType also assigns a fresh helper, replacing
                // any helper made here.
                if (javascriptHelper == null)
                    javascriptHelper = new JavascriptHelper(this);

                return javascriptHelper;

            }
        }

        Dictionary<uint, string> IWebViewInternal.GlobalJavascriptObjects
        {
            get
            {
                // Built on first read, so views that never read this property allocate no
                // dictionary.
                if (globalJavascriptObjects == null)
                    globalJavascriptObjects = new Dictionary<uint, string>();

                return globalJavascriptObjects;

            }
        }

        Dictionary<FileRequest, JSObject> IWebViewInternal.PdfJSObjects
        {
            get
            {
                if (pdfJSObjects == null)
                    pdfJSObjects = new Dictionary<FileRequest, JSObject>();

                return pdfJSObjects;

            }
        }

        Dictionary<int, JSWindowOpenSpecs> IWebViewInternal.PendingWindowOpen
        {
            get
            {
                if (pendingWindowOpen == null)
                    pendingWindowOpen = new Dictionary<int, JSWindowOpenSpecs>();

                return pendingWindowOpen;

            }
        }

        int IWebViewInternal.DownloadIdentifier
        {
            get
            {
                return downloadIdentifier;

            }

            set
            {
                downloadIdentifier = value;

            }
        }

        bool IWebViewInternal.DestructionRequested
        {
            get
            {
                return destructionRequested;

            }

            set
            {
                destructionRequested = value;

            }
        }

        bool IWebViewInternal.IsSyncMessageTimeoutReset
        {
            get
            {
                return isSyncMessageTimeoutReset;

            }

            set
            {
                isSyncMessageTimeoutReset = value;

            }
        }

        bool IWebViewInternal.IsModalContext
        {
            get
            {
                return isModalContext;

            }

            set
            {
                isModalContext = value;

            }
        }

        bool IWebViewInternal.IsExpectingCertificateResponse
        {
            get
            {
                return isExpectingCertificateResponse;

            }

            set
            {
                isExpectingCertificateResponse = value;

            }
        }

        AweRect IWebViewInternal.OpenPopupBounds
        {
            get
            {
                return openPopupBounds;

            }

            set
            {
                openPopupBounds = value;

            }
        }

        AweRect IWebViewInternal.LastInputPoint
        {
            get
            {
                return lastInputPoint;

            }

            set
            {
                lastInputPoint = value;

            }
        }

        bool IWebViewInternal.UserClosedPopup
        {
            get
            {
                return userClosedPopup;

            }

            set
            {
                userClosedPopup = value;

            }
        }

        WebContextMenuInfo? IWebViewInternal.TemporaryContextData
        {
            get
            {
                return temporaryContextData;

            }

            set
            {
                temporaryContextData = value;

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoad(Uri url)
        {
            // Does nothing while there is no native instance or when no URL is given.
            if (Instance.IsEmpty || url == null)
                return;

            if (IsSourceView)
            {
                if (url.Scheme.ToLower() != "view-source")
                    url = new Uri(string.Concat("view-source:", url.ToString()));
            }
            else if (url.Scheme.ToLower() == "view-source")
            {
                // Replace removes every occurrence of the prefix, not only the leading one.
                url = WebURL.Create(url.ToString().Replace("view-source:", string.Empty));
            }

            NativeMethods.WebView_LoadURL((HandleRef)instance, url ?? WebURL.Blank);

            // The native call records failures instead of throwing across the boundary, so they
            // are rethrown here on the managed side.
            if (NativeMethods.PendingException.Pending)
                throw NativeMethods.PendingException.Retrieve();
        }

        /// <param name="pointerID"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCancelTouchEvent(int pointerID)
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_Touch_Cancel_Event((HandleRef)instance, pointerID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDidCancelPopupMenu()
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_DidCancelPopupMenu((HandleRef)instance);
        }

        /// <param name="potentialMatches"></param>
        /// <param name="stripQuery"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnExpandToken(string[] potentialMatches, bool stripQuery)
        {
            if (IsLive)
            {
                // The native string array is disposed as soon as the expand call returns.
                using (WebStringArray native = new WebStringArray())
                {
                    // A null or empty list still sends an empty array to the native view.
                    if (potentialMatches != null && potentialMatches.Length > 0)
                    {
                        foreach (var suggestion in potentialMatches)
                            native.Push(suggestion);
                    }

                    NativeMethods.WebView_ExpandToken((HandleRef)instance, NativeViewModel.getCPtr(native).Handle, stripQuery);
                }

                if (NativeMethods.PendingException.Pending)
                    throw NativeMethods.PendingException.Retrieve();
            }
        }

        /// <param name="frameId"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDidLogin(int frameId, string username, string password)
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_DidLogin((HandleRef)instance, frameId, username, password);

            if (NativeMethods.PendingException.Pending)
                throw NativeMethods.PendingException.Retrieve();
        }

        /// <param name="frameId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStopLoadingFrame(int frameId)
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_Stop_Frame((HandleRef)instance, frameId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDidOverrideCertificateError()
        {
            if (!IsLive)
                return;

            NativeMethods.WebView_DidOverrideCertificateError((HandleRef)instance);
            // Cleared after the override is sent, so the view no longer waits for a certificate
            // answer.
            ViewInternal.IsExpectingCertificateResponse = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerifyLiveView()
        {
            // The parent-window check runs first, so a window view without a parent reports that
            // error rather than a not-live error.
            VerifyParentWindow();

            if (!IsLive)
                throw new System.InvalidOperationException(CoreResources.ERR_WebViewNotLive);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerifyParentWindow()
        {
            // Only window-type views on Windows need a parent window handle; every other case
            // passes.
            if (ViewType != WebViewType.Window)
                return;

            if (!Utilities.IsWindows)
                return;

            if (ParentWindow == IntPtr.Zero)
                throw new InvalidOperationException(CoreResources.ERR_WebViewNoParentWindow);
        }

        /// <param name="callbackName"></param>
        /// <param name="callback"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDOMReady(string callbackName, Action callback)
        {
            // A crashed view accepts no new callbacks.
            if (IsCrashed)
                return;
            if (domReadyCallbacks == null)
                domReadyCallbacks = new Dictionary<string, Action>();

            // Registering the same name again replaces the earlier callback instead of adding a
            // second one.
            domReadyCallbacks[callbackName] = callback;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUIReady()
        {
            // Guards against reentry while callbacks run and against running more than once after
            // the view is ready.
            if (isUIReady || isRunningUIReady)
                return;

            isRunningUIReady = true;

            try
            {
                IWebViewListener listener = this;
                WebViewEventArgs args = new WebViewEventArgs(WebViewEventType.InitializeView);

                // With nothing queued, the view becomes ready at once and InitializeView is
                // raised.
                if (domReadyCallbacks == null)
                {
                    isUIReady = true;
                    listener.OnInitializeView(args);
                    return;
                }

                // On Windows without a parent window, only a queued "ParentWindow" callback may
                // run; it is removed after running. If it still leaves no parent, or no such
                // callback exists, the method returns with isUIReady still false, so a later call
                // retries the remaining callbacks.
                if (Utilities.IsWindows)
                    if (Utilities.IsZero(ParentWindow))
                        if (domReadyCallbacks.ContainsKey("ParentWindow"))
                        {
                            domReadyCallbacks["ParentWindow"]();
                            domReadyCallbacks.Remove("ParentWindow");

                            if (Utilities.IsZero(ParentWindow))
                                return;
                        }
                        else
                            return;

                // Callbacks run in dictionary order. If one throws, the finally block still marks
                // the view ready, so the queue is not run again; the exception propagates and the
                // clear and InitializeView steps below are skipped.
                try
                {
                    foreach (var callback in domReadyCallbacks.Values)
                        callback();
                }
                finally
                {
                    isUIReady = true;
                }

                // The queue is dropped after a full run; a later OnDOMReady call starts a new
                // dictionary.
                domReadyCallbacks.Clear();
                domReadyCallbacks = null;
                listener.OnInitializeView(args);
            }
            finally
            {
                // Reset in every path, including early returns and exceptions, so a later call can
                // proceed.
                isRunningUIReady = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckViewType()
        {
            // Nothing can be registered until a native instance exists.
            if (instance.IsEmpty)
                return;

            javascriptHelper = new JavascriptHelper(this);
            WebCore.RegisterParentControl(this);
            JSMethodHandler.AddListener(this);

            // A window view on Windows with no parent and no temporary window gets a temporary
            // window to act as its parent; the TemporaryWindow check keeps it from being created
            // twice.
            if (Utilities.IsWindows && ViewType == WebViewType.Window &&
                Utilities.IsZero(ParentWindow) && Utilities.IsZero(TemporaryWindow))
            {
                TemporaryWindow = Utilities.CreateTemporaryWindow();

                // If creating the window fails, ParentWindow stays zero and later
                // VerifyParentWindow calls will throw.
                if (!Utilities.IsZero(TemporaryWindow))
                    ParentWindow = TemporaryWindow;
            }

            // The session may be null, in which case no data sources are updated.
            var session = WebCore.CoerceWebSession(this);
            if (session != null)
                session.UpdateViewDataSources(this);
        }
    }
}
