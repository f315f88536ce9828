/*
 * Routes native view callbacks for input-method composition, popup and context menus, page info,
 * process start, responsiveness and crashes to the control's events and built-in handling. It also
 * maps the IWebView and IWebViewInternal members onto the control's own properties. The IME
 * callbacks hand off to a composition helper kept in the services dictionary. The menu and
 * page-info callbacks raise the control's event first, then fall back to a built-in display
 * through ViewInternal (the control itself) unless a handler marked the arguments handled. A crash
 * is announced through a property notification and an event before the view is rebuilt and its
 * state reset.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Awesomium.Core;

namespace Awesomium.Windows.Forms
{
    /// <summary>
    /// Represents a Windows Forms control that wraps an Awesomium web-view.
    /// </summary>
    public partial class WebControl : Control, IWebView, IWebViewInternal, IWebViewListener
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnUpdateIME(IMEUpdateEventArgs e)
        {
            // The composition helper is stored in services under its own Type, so that Type is the
            // lookup key. If no helper was registered, the IME update is dropped without error.
            var key = typeof(WebViewIMEComposition);
            if (!services.ContainsKey(key))
            {
                return;
            }

            ((WebViewIMEComposition)services[key]).OnUpdate(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnChangeIMERange(IMERangeChangedEventArgs e)
        {
            // This uses the same lookup as the update callback, so range changes reach the
            // composition helper only when one is registered.
            var key = typeof(WebViewIMEComposition);
            if (!services.ContainsKey(key))
            {
                return;
            }

            ((WebViewIMEComposition)services[key]).OnChangeRange(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnCancelIME(EventArgs e)
        {
            // A cancel without a registered composition helper is ignored in the same way.
            var key = typeof(WebViewIMEComposition);
            if (!services.ContainsKey(key))
            {
                return;
            }

            ((WebViewIMEComposition)services[key]).OnCancel(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowPopupMenu(PopupMenuEventArgs e)
        {
            var delegated = ViewInternal;
            // If the user already closed the popup, the native request is cancelled before
            // OnShowPopupMenu runs, so handlers never see this request.
            if (delegated.UserClosedPopup)
            {
                Trace.WriteLine("Cancel from Listener");
                delegated.CancelPopupMenu();
                return;
            }

            // Handlers can set Cancel to dismiss the native popup or set Handled to show their
            // own. Cancel is checked first, so it wins when both are set.
            OnShowPopupMenu(e);
            if (e.Cancel)
            {
                delegated.CancelPopupMenu();
                return;
            }

            if (e.Handled)
            {
                return;
            }

            // This is reached only when no handler cancelled or handled the request, and the
            // built-in popup is shown with the same arguments.
            delegated.ShowPopup(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowContextMenu(ContextMenuEventArgs e)
        {
            var delegated = ViewInternal;
            // While TemporaryContextData has a value, this callback fetches an image instead of
            // showing a menu. Non-image targets return with nothing done, and in both cases
            // neither LatestContextData nor the ShowContextMenu event is touched.
            if (delegated.TemporaryContextData.HasValue)
            {
                if (e.Info.MediaType != MediaType.Image)
                {
                    return;
                }

                // The image download is all the request asks for, so no menu is shown.
                delegated.DownloadImage(e.Info.SourceURL);
                return;
            }

            // The tooltip is hidden before any handler runs, whether or not the built-in menu is
            // shown later.
            delegated.HideToolTip();
            // LatestContextData is stored before the event is raised, so handlers reading it see
            // the info for this menu rather than the previous one.
            LatestContextData = e.Info;
            OnShowContextMenu(e);
            if (e.Handled)
            {
                return;
            }

            // Without a handler setting Handled, the built-in web context menu is built from the
            // same info.
            delegated.ShowWebContextMenu(e.Info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnShowPageInfo(PageInfoEventArgs e)
        {
            // This follows the context-menu pattern: the event comes first, and the built-in page
            // info display is shown only when no handler set Handled.
            OnShowPageInfo(e);
            if (e.Handled)
            {
                return;
            }
            ViewInternal.ShowWebPageInfo(e.Info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnProcessCreated(WebViewEventArgs e)
        {
            HandleProcessCreated();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnResponsiveChanged(ResponsiveChangedEventArgs e)
        {
            // IsResponsive is updated before the event is raised, so handlers reading the property
            // see the new state.
            IsResponsive = e.IsResponsive;
            OnResponsiveChanged(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IWebViewListener.OnCrashed(CrashedEventArgs e)
        {
            // The IsCrashed notification is raised before TerminationStatus is assigned, so a
            // listener reading TerminationStatus inside that notification still gets the previous
            // status. Handlers of OnCrashed see the new status, and they run before the view is
            // rebuilt and its state reset.
            RaisePropertyChanged("IsCrashed");
            TerminationStatus = e.Status;
            OnCrashed(e);
            RebuildView();
            ResetViewState();
        }

        /// <summary>
        /// Pointer to the native instance.
        /// </summary>
        internal NativeHandle Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => instance;

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                // Each assignment raises change notifications for both Instance and IsLive, even
                // when the same handle is assigned again.
                instance = value;
                RaisePropertyChanged("Instance");
                RaisePropertyChanged("IsLive");
            }
        }

        /// <summary>
        /// Reference to the <see cref="T:Awesomium.Core.IWebViewInternal"/> object for the current instance.
        /// </summary>
        internal IWebViewInternal ViewInternal
        {
            // Calls made through this reference reach the control's own explicit IWebViewInternal
            // members, such as CancelPopupMenu and ShowPopup used by the listener callbacks.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this;
        }

        /// <summary>
        /// Reference to the <see cref="T:Awesomium.Core.IWebViewListener"/> object for the current instance.
        /// </summary>
        internal IWebViewListener ViewListener
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this;
        }

        /// <summary>
        /// Storage for the current web preferences.
        /// </summary>
        internal WebPreferences Preferences
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Until the stored preferences report themselves initialized, each read replaces
                // them with the session's Preferences. Once initialized, they are no longer
                // re-read from the session.
                if (!preferences.IsInitialized)
                {
                    preferences = WebSession.Preferences;
                }

                return preferences;
            }
        }

        /// <summary>
        /// Whether or not the view has been initialized.
        /// </summary>
        internal bool IsViewInitialized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => isViewInitialized;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isViewInitialized = value;
            }
        }

        /// <summary>
        /// Storage for the current temporary window.
        /// </summary>
        internal IntPtr TemporaryWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => temporaryWindow;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                temporaryWindow = value;
            }
        }

        /// <summary>
        /// Whether PDF.js filenames are being intercepted or not.
        /// </summary>
        internal bool IsPdfJSEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => isPdfJSEnabled;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isPdfJSEnabled = value;
            }
        }

        /// <summary>
        /// The view currently being inspected. If this is <c>0</c>, the view is not being inspected.
        /// </summary>
        internal int InspectedView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => inspectedView;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                inspectedView = value;
            }
        }

        internal bool InDesigner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The walk starts at this control and climbs through Parent. It returns true as
                // soon as any control in the chain has a Site in design mode, and false once the
                // top of the chain is passed without a match.
                Control parent = this;
                while (parent != null)
                {
                    if (parent.Site != null && parent.Site.DesignMode)
                    {
                        return true;
                    }

                    parent = parent.Parent;
                }

                return false;
            }
        }

        internal bool CanRecreateView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A view with no native handle cannot be recreated, whatever its crash state.
                if (Instance.Handle == IntPtr.Zero)
                {
                    return false;
                }

                // Designer-hosted controls are excluded next. That leaves the result equal to
                // IsCrashed, so only a live, crashed view at run time qualifies.
                if (InDesigner)
                {
                    return false;
                }

                return IsCrashed;
            }
        }

        /// <inheritdoc />
        NativeHandle IWebView.Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => instance;
        }

        /// <inheritdoc />
        int IWebView.Identifier
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // When WebCore.CheckAccess() is true, the Identifier property is read. Otherwise
                // the id is looked up from the native handle through Utilities.GetViewId.
                return WebCore.CheckAccess() ? Identifier : Utilities.GetViewId(instance.Handle);
            }
        }

        /// <inheritdoc />
        WebSession IWebView.WebSession
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => WebSession;
        }

        /// <inheritdoc />
        ViewInput IWebView.ProcessInput
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => ProcessInput;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ProcessInput = value;
            }
        }

        /// <inheritdoc />
        IntPtr IWebView.NativeWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => NativeWindow;
        }

        /// <inheritdoc />
        IntPtr IWebView.ParentWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => ParentWindow;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ParentWindow = value;
            }
        }

        /// <inheritdoc />
        bool IWebView.IsRendering
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => IsRendering;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                IsRendering = value;
            }
        }

        /// <inheritdoc />
        bool IWebView.IsTransparent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => IsTransparent;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                IsTransparent = value;
            }
        }

        /// <inheritdoc />
        WebViewType IWebView.ViewType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => ViewType;
        }

        /// <inheritdoc />
        IWebViewPresenter IWebView.Presenter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Presenter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Presenter = value;
            }
        }

        /// <inheritdoc />
        int IWebView.Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Width;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Width = value;
            }
        }

        /// <inheritdoc />
        int IWebView.Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Height;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Height = value;
            }
        }

        /// <inheritdoc />
        IntPtr IWebViewInternal.NativeView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => NativeView;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                NativeView = value;
            }
        }

        /// <inheritdoc />
        bool IWebViewInternal.InDesigner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => InDesigner;
        }

        /// <inheritdoc />
        IWebViewInternal IWebViewInternal.ViewInternal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => ViewInternal;
        }

        /// <inheritdoc />
        IWebViewListener IWebViewInternal.ViewListener
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => ViewListener;
        }

        /// <inheritdoc />
        WebPreferences IWebViewInternal.Preferences
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Preferences;
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsViewInitialized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => IsViewInitialized;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                IsViewInitialized = value;
            }
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsJSEnabled
        {
            // The interface's IsJSEnabled maps onto the control's IsJavascriptEnabled property in
            // both directions.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => IsJavascriptEnabled;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                IsJavascriptEnabled = value;
            }
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsPdfJSEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => IsPdfJSEnabled;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                IsPdfJSEnabled = value;
            }
        }

        /// <inheritdoc />
        int IWebViewInternal.InspectedView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => InspectedView;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                InspectedView = value;
            }
        }

        /// <inheritdoc />
        IntPtr IWebViewInternal.TemporaryWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => TemporaryWindow;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                TemporaryWindow = value;
            }
        }

        /// <inheritdoc />
        bool IWebViewInternal.CanRecreateView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => CanRecreateView;
        }

        /// <inheritdoc />
        bool IWebViewInternal.IsSynchronousJSContext
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => isSynchronousJSContext;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the current value returns here, so the work below runs only on a real
                // change.
                if (isSynchronousJSContext == value)
                {
                    return;
                }

                isSynchronousJSContext = value;
                // Clearing the flag only stores false; nothing native is called.
                if (!value)
                {
                    return;
                }

                // A switch to true changes the native timeout only while isInSyncMessageDispatcher
                // is set. Otherwise the stored flag is the only effect.
                if (!isInSyncMessageDispatcher)
                {
                    return;
                }

                // After passing -1 to SetSyncMessageTimeout for this view's handle,
                // IsSyncMessageTimeoutReset is set through the internal interface to record that
                // the timeout was changed.
                SetSyncMessageTimeout(ToHandleRef(instance), -1);
                ViewInternal.IsSyncMessageTimeoutReset = true;
            }
        }
    }
}
