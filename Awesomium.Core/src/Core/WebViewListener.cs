using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    #region WebViewListener

    /// <summary>
    /// Connects the native listener objects of the core (view, load, process, menu, dialog, print
    /// and IME listeners) to the managed views, and dispatches view events to the listeners and to
    /// the JavaScript event listeners registered for them.
    /// </summary>
    /// <remarks>
    /// One native listener object of each kind serves every view: the core calls its slots with the
    /// native view that the event concerns, and the listener registered for that native handle
    /// (a <see cref="WebView"/> through <see cref="Attach"/>, a control through
    /// <see cref="AddListener"/>) receives the event. The native core calls the slots only from
    /// inside <c>WebCore_Update</c>, on the core's thread. Exceptions thrown by a listener never
    /// travel back into native code: they are reported through the core's error event.
    /// </remarks>
    internal static class WebViewListener
    {
        #region Delegates
        // The native slots, in the order of the X_director_connect exports. The first argument of
        // every slot is the native view the event concerns. URL arguments are engine-owned native
        // URL objects that are valid only during the call.
        public delegate void DelegateView_0(IntPtr caller, [MarshalAs(UnmanagedType.LPWStr)] string title);
        public delegate void DelegateView_1(IntPtr caller, IntPtr url);
        public delegate void DelegateView_2(IntPtr caller, [MarshalAs(UnmanagedType.LPWStr)] string tooltip);
        public delegate void DelegateView_3(IntPtr caller, IntPtr url);
        public delegate void DelegateView_4(IntPtr caller, int cursor);
        public delegate void DelegateView_5(IntPtr caller, int focusedElementType);
        public delegate void DelegateView_6(IntPtr caller, [MarshalAs(UnmanagedType.LPWStr)] string message, int lineNumber, [MarshalAs(UnmanagedType.LPWStr)] string source);
        public delegate void DelegateView_7(IntPtr caller, IntPtr newView, IntPtr openerUrl, IntPtr targetUrl, AweRect initialPos, bool isPopup);

        public delegate void DelegateLoad_0(IntPtr caller, long frameId, bool isMainFrame, IntPtr url, bool isErrorPage);
        public delegate void DelegateLoad_1(IntPtr caller, long frameId, bool isMainFrame, IntPtr url, int errorCode, [MarshalAs(UnmanagedType.LPWStr)] string errorDescription);
        public delegate void DelegateLoad_2(IntPtr caller, long frameId, bool isMainFrame, IntPtr url);
        public delegate void DelegateLoad_3(IntPtr caller, IntPtr url);

        public delegate void DelegateProcess_0(IntPtr caller);
        public delegate void DelegateProcess_1(IntPtr caller);
        public delegate void DelegateProcess_2(IntPtr caller);
        public delegate void DelegateProcess_3(IntPtr caller, int status);

        public delegate void DelegateMenu_0(IntPtr caller, IntPtr popupMenuInfo);
        public delegate void DelegateMenu_1(IntPtr caller, IntPtr contextMenuInfo);

        public delegate void DelegateDialog_0(IntPtr caller, IntPtr fileChooserInfo);
        public delegate void DelegateDialog_1(IntPtr caller, IntPtr loginDialogInfo);
        public delegate void DelegateDialog_2(IntPtr caller, bool isOverridable, IntPtr url, int certError);
        public delegate void DelegateDialog_3(IntPtr caller, IntPtr pageInfo);

        public delegate void DelegatePrint_0(IntPtr caller);
        public delegate void DelegatePrint_1(IntPtr caller, int requestId);
        public delegate void DelegatePrint_2(IntPtr caller, int requestId, IntPtr files);

        public delegate void DelegateInputMethodEditor_0(IntPtr caller, int inputType, int caretX, int caretY);
        public delegate void DelegateInputMethodEditor_1(IntPtr caller);
        public delegate void DelegateInputMethodEditor_2(IntPtr caller, uint start, uint end);
        #endregion

        #region Fields
        private static readonly object syncRoot = new object();
        // Listener per native view handle.
        private static readonly Dictionary<IntPtr, IWebViewListener> listeners = new Dictionary<IntPtr, IWebViewListener>();
        private static readonly JSEventListenerCollection eventListeners = new JSEventListenerCollection();

        // The native listener objects; they have no delete export and live as long as the process.
        private static IntPtr viewListener, loadListener, processListener, menuListener, dialogListener, printListener, imeListener;

        // The marshaled delegates only live as long as these fields hold them.
        private static DelegateView_0 view0; private static DelegateView_1 view1; private static DelegateView_2 view2; private static DelegateView_3 view3;
        private static DelegateView_4 view4; private static DelegateView_5 view5; private static DelegateView_6 view6; private static DelegateView_7 view7;
        private static DelegateLoad_0 load0; private static DelegateLoad_1 load1; private static DelegateLoad_2 load2; private static DelegateLoad_3 load3;
        private static DelegateProcess_0 process0; private static DelegateProcess_1 process1; private static DelegateProcess_2 process2; private static DelegateProcess_3 process3;
        private static DelegateMenu_0 menu0; private static DelegateMenu_1 menu1;
        private static DelegateDialog_0 dialog0; private static DelegateDialog_1 dialog1; private static DelegateDialog_2 dialog2; private static DelegateDialog_3 dialog3;
        private static DelegatePrint_0 print0; private static DelegatePrint_1 print1; private static DelegatePrint_2 print2;
        private static DelegateInputMethodEditor_0 ime0; private static DelegateInputMethodEditor_1 ime1; private static DelegateInputMethodEditor_2 ime2;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the event listeners that pages registered on views (a page listening to an event of
        /// another view). A listener is keyed by the event type, the native view the event comes
        /// from (source) and the native view whose page owns the callback (target).
        /// </summary>
        internal static JSEventListenerCollection EventListeners
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return eventListeners; }
        }

        /// <summary>
        /// Gets the event listeners registered from JavaScript. Every listener of
        /// <see cref="EventListeners"/> is registered by a page, so this is the same collection,
        /// named for the JavaScript side that cleanup paths address.
        /// </summary>
        internal static JSEventListenerCollection JSEventListeners
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return eventListeners; }
        }
        #endregion

        #region Registration
        /// <summary>
        /// Routes the native events of a web view to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Attach(WebView view)
        {
            AddListener(view);
        }

        /// <summary>
        /// Stops routing the native events of a web view to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Detach(WebView view)
        {
            RemoveListener(view);
        }

        /// <summary>
        /// Routes the native events of the native view of <paramref name="listener"/> (which must
        /// also be an <see cref="IWebView"/>) to it, and installs the native listeners on that view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddListener(IWebViewListener listener)
        {
            IWebView view = listener as IWebView;

            if (view == null || view.Instance.IsEmpty)
                return;

            EnsureNativeListeners();

            lock (syncRoot)
                listeners[view.Instance.Handle] = listener;

            HandleRef instance = view.Instance;
            NativeMethods.WebView_set_view_listener(instance, viewListener);
            NativeMethods.WebView_set_load_listener(instance, loadListener);
            NativeMethods.WebView_set_process_listener(instance, processListener);
            NativeMethods.WebView_set_menu_listener(instance, menuListener);
            NativeMethods.WebView_set_dialog_listener(instance, dialogListener);
            NativeMethods.WebView_set_print_listener(instance, printListener);
            NativeMethods.WebView_set_input_method_editor_listener(instance, imeListener);
        }

        /// <summary>
        /// Stops routing native events to <paramref name="listener"/>. The native listeners are
        /// taken off its native view while that view is live.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveListener(IWebViewListener listener)
        {
            IWebView view = listener as IWebView;

            if (view == null || view.Instance.IsEmpty)
                return;

            bool removed;
            lock (syncRoot)
            {
                IWebViewListener registered;
                removed = listeners.TryGetValue(view.Instance.Handle, out registered) && ReferenceEquals(registered, listener);

                if (removed)
                    listeners.Remove(view.Instance.Handle);
            }

            if (!removed || !view.IsLive)
                return;

            HandleRef instance = view.Instance;
            NativeMethods.WebView_set_view_listener(instance, IntPtr.Zero);
            NativeMethods.WebView_set_load_listener(instance, IntPtr.Zero);
            NativeMethods.WebView_set_process_listener(instance, IntPtr.Zero);
            NativeMethods.WebView_set_menu_listener(instance, IntPtr.Zero);
            NativeMethods.WebView_set_dialog_listener(instance, IntPtr.Zero);
            NativeMethods.WebView_set_print_listener(instance, IntPtr.Zero);
            NativeMethods.WebView_set_input_method_editor_listener(instance, IntPtr.Zero);
        }

        /// <summary>
        /// Gets the listener registered for a native view, or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IWebViewListener GetListener(IntPtr caller)
        {
            IWebViewListener listener;

            lock (syncRoot)
                return listeners.TryGetValue(caller, out listener) ? listener : null;
        }

        /// <summary>
        /// Drops every registration; called when the core shuts down. The native listener objects
        /// end with the native core, so a core started later gets new ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Clear()
        {
            lock (syncRoot)
            {
                listeners.Clear();
                viewListener = loadListener = processListener = menuListener = dialogListener = printListener = imeListener = IntPtr.Zero;
            }

            for (int i = eventListeners.Count - 1; i >= 0; i--)
            {
                JSEventListener listener = eventListeners[i];
                eventListeners.RemoveAt(i);
                listener.Dispose();
            }
        }

        /// <summary>
        /// Creates the native listener objects and connects their slots, once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void EnsureNativeListeners()
        {
            lock (syncRoot)
            {
                if (viewListener != IntPtr.Zero)
                    return;

                view0 = OnChangeTitle; view1 = OnChangeAddressBar; view2 = OnChangeTooltip; view3 = OnChangeTargetURL;
                view4 = OnChangeCursor; view5 = OnChangeFocus; view6 = OnAddConsoleMessage; view7 = OnShowCreatedWebView;
                load0 = OnBeginLoadingFrame; load1 = OnFailLoadingFrame; load2 = OnFinishLoadingFrame; load3 = OnDocumentReady;
                process0 = OnLaunch; process1 = OnUnresponsive; process2 = OnResponsive; process3 = OnCrashed;
                menu0 = OnShowPopupMenu; menu1 = OnShowContextMenu;
                dialog0 = OnShowFileChooser; dialog1 = OnShowLoginDialog; dialog2 = OnShowCertificateErrorDialog; dialog3 = OnShowPageInfoDialog;
                print0 = OnRequestPrint; print1 = OnFailPrint; print2 = OnFinishPrint;
                ime0 = OnUpdateIME; ime1 = OnCancelIME; ime2 = OnChangeIMERange;

                IntPtr view = NativeMethods.new_View();
                NativeMethods.View_director_connect(Utilities.ToHandleRef(view), view0, view1, view2, view3, view4, view5, view6, view7);
                IntPtr load = NativeMethods.new_Load();
                NativeMethods.Load_director_connect(Utilities.ToHandleRef(load), load0, load1, load2, load3);
                IntPtr process = NativeMethods.new_Process();
                NativeMethods.Process_director_connect(Utilities.ToHandleRef(process), process0, process1, process2, process3);
                IntPtr menu = NativeMethods.new_Menu();
                NativeMethods.Menu_director_connect(Utilities.ToHandleRef(menu), menu0, menu1);
                IntPtr dialog = NativeMethods.new_Dialog();
                NativeMethods.Dialog_director_connect(Utilities.ToHandleRef(dialog), dialog0, dialog1, dialog2, dialog3);
                IntPtr print = NativeMethods.new_Print();
                NativeMethods.Print_director_connect(Utilities.ToHandleRef(print), print0, print1, print2);
                IntPtr ime = NativeMethods.new_InputMethodEditor();
                NativeMethods.InputMethodEditor_director_connect(Utilities.ToHandleRef(ime), ime0, ime1, ime2);

                loadListener = load;
                processListener = process;
                menuListener = menu;
                dialogListener = dialog;
                printListener = print;
                imeListener = ime;
                // Set last: it marks the whole set as ready.
                viewListener = view;
            }
        }
        #endregion

        #region FireEvent
        /// <summary>
        /// Delivers an event to a listener, then to the JavaScript listeners of the event: those a
        /// page registered on this view and the global ones.
        /// </summary>
        /// <param name="listener">The view (or control) the event concerns.</param>
        /// <param name="e">The event data; its type selects the listener member.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FireEvent(IWebViewListener listener, IWebViewEventArgs e)
        {
            if (listener == null || e == null)
                return;

            if (e is DocumentReadyEventArgs)
                listener.OnDocumentReady((DocumentReadyEventArgs)e);
            else if (e is WebSelectionEventArgs)
                listener.OnSelectionChanged((WebSelectionEventArgs)e);
            else if (e is JavascriptDialogEventArgs)
                listener.OnShowJavascriptDialog((JavascriptDialogEventArgs)e);
            else if (e is JavascriptRequestEventArgs)
                listener.OnJavascriptRequest((JavascriptRequestEventArgs)e);
            else if (e is JavascriptMessageEventArgs)
                listener.OnJavascriptMessage((JavascriptMessageEventArgs)e);
            else if (e is WindowCloseEventArgs)
                listener.OnWindowClose((WindowCloseEventArgs)e);
            else if (e is ConsoleMessageEventArgs)
                listener.OnConsoleMessage((ConsoleMessageEventArgs)e);
            else if (e is WebViewEventArgs)
                listener.InvokeWebViewEvent((WebViewEventArgs)e);

            WebViewEventType eventType = WebViewEventType.None;
            if (e is WebViewEventArgs)
                eventType = ((WebViewEventArgs)e).EventType;
            else if (e is WebViewCancelEventArgs)
                eventType = ((WebViewCancelEventArgs)e).EventType;

            if (eventType != WebViewEventType.None)
                FireJavascriptEvent(listener as IWebView, eventType);
        }

        /// <summary>
        /// Hands an argument that carries only its kind to the listener member of that kind. The
        /// kinds that change the state of the view itself (NativeViewInitialized, ResetDelegates)
        /// are left to the view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeWebViewEvent(IWebViewListener listener, WebViewEventArgs e)
        {
            switch (e.EventType)
            {
                case WebViewEventType.InitializeView:
                    listener.OnInitializeView(e);
                    break;

                case WebViewEventType.WindowUnload:
                    listener.OnWindowUnload(e);
                    break;

                case WebViewEventType.WindowClose:
                    if (e is WindowCloseEventArgs)
                        listener.OnWindowClose((WindowCloseEventArgs)e);
                    break;

                case WebViewEventType.CertificateError:
                    if (e is CertificateErrorEventArgs)
                        listener.OnShowCertificateErrorDialog((CertificateErrorEventArgs)e);
                    break;

                case WebViewEventType.ShowPageInfo:
                    if (e is PageInfoEventArgs)
                        listener.OnShowPageInfo((PageInfoEventArgs)e);
                    break;

                case WebViewEventType.ConsoleMessage:
                    if (e is ConsoleMessageEventArgs)
                        listener.OnConsoleMessage((ConsoleMessageEventArgs)e);
                    break;
            }
        }

        /// <summary>
        /// Calls the JavaScript callbacks listening to an event of a view. Each callback is called
        /// asynchronously with the event name and the identifier of the source view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FireJavascriptEvent(IWebView source, WebViewEventType eventType)
        {
            if (source == null || source.Instance.IsEmpty)
                return;

            string eventName = Utilities.GetEventName(eventType);
            int sourceId = source.Identifier;
            JSEventListener[] registered = eventListeners[eventType, source.Instance.Handle];

            foreach (JSEventListener listener in registered)
            {
                JSObject callback = listener.Callback;

                // The page that owns the callback may be gone.
                if (callback == null || callback.IsDisposed || GetListener(listener.TargetView) == null)
                    continue;

                callback.InvokeAsync("call", new JSValue[] { (JSValue)callback, (JSValue)eventName, (JSValue)sourceId });
            }

            WebCore.FireGlobalEvent(eventName, sourceId);
        }
        #endregion

        #region Native Slots
        /// <summary>
        /// Runs a slot body for the listener of <paramref name="caller"/>. Nothing reaches a view
        /// that is not registered (any more), and an exception is reported instead of crossing
        /// back into native code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Dispatch(IntPtr caller, Action<IWebViewListener> action)
        {
            IWebViewListener listener = GetListener(caller);

            if (listener == null)
                return;

            try
            {
                action(listener);
            }
            catch (Exception ex)
            {
                WebCore.InvokeError(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Uri ToUri(IntPtr url)
        {
            if (url == IntPtr.Zero)
                return null;

            return WebURLMarshaler.GetInstance(WebURLMarshaler.NOT_OWNED).MarshalNativeToManaged(url) as Uri;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetViewId(IntPtr caller)
        {
            IWebView view = GetListener(caller) as IWebView;
            return view != null ? view.Identifier : Utilities.GetViewId(caller);
        }

        // View
        private static void OnChangeTitle(IntPtr caller, string title)
        {
            Dispatch(caller, l => l.OnChangeTitle(title ?? String.Empty));
        }

        private static void OnChangeAddressBar(IntPtr caller, IntPtr url)
        {
            Uri uri = ToUri(url);
            Dispatch(caller, l => l.OnChangeAddressBar(uri));
        }

        private static void OnChangeTooltip(IntPtr caller, string tooltip)
        {
            Dispatch(caller, l => l.OnChangeTooltip(tooltip));
        }

        private static void OnChangeTargetURL(IntPtr caller, IntPtr url)
        {
            Uri uri = ToUri(url);
            Dispatch(caller, l => l.OnChangeTargetURL(uri));
        }

        private static void OnChangeCursor(IntPtr caller, int cursor)
        {
            Dispatch(caller, l => l.OnChangeCursor(new CursorChangedEventArgs((CursorType)cursor)));
        }

        private static void OnChangeFocus(IntPtr caller, int focusedElementType)
        {
            Dispatch(caller, l => l.OnChangeFocus((FocusedElementType)focusedElementType));
        }

        private static void OnAddConsoleMessage(IntPtr caller, string message, int lineNumber, string source)
        {
            Dispatch(caller, l => FireEvent(l, new ConsoleMessageEventArgs(message, lineNumber, source)));
        }

        private static void OnShowCreatedWebView(IntPtr caller, IntPtr newView, IntPtr openerUrl, IntPtr targetUrl, AweRect initialPos, bool isPopup)
        {
            Uri opener = ToUri(openerUrl);
            Uri target = ToUri(targetUrl);

            Dispatch(caller, l =>
            {
                // The wrapper of the new native view; the listener registers it through
                // WebCore.AddNewView, or destroys it when the event is cancelled.
                ChildWebView child = new ChildWebView(newView, l as IWebView);
                ShowCreatedWebViewEventArgs e = new ShowCreatedWebViewEventArgs(newView, opener, target, initialPos, isPopup, child);
                int childId = child.Identifier;

                // The page asked for this view with window.open when the opener keeps specs for it.
                IWebViewInternal openerView = l as IWebViewInternal;
                if (openerView != null)
                {
                    Dictionary<int, JSWindowOpenSpecs> pending = openerView.PendingWindowOpen;
                    e.IsWindowOpen = (pending != null) && pending.ContainsKey(childId);
                }

                lock (WebCore.Views.SyncRoot)
                    e.IsPost = WebCore.PendingNewViewPostRequests.ContainsKey(childId);

                l.OnShowCreatedWebView(e);
            });
        }

        // Load
        private static void OnBeginLoadingFrame(IntPtr caller, long frameId, bool isMainFrame, IntPtr url, bool isErrorPage)
        {
            Uri uri = ToUri(url);

            Dispatch(caller, l =>
            {
                BeginLoadingFrameEventArgs e = new BeginLoadingFrameEventArgs(uri, isMainFrame);

                // The navigation interceptor of the view may cancel the load before the view
                // hears of it.
                if (NavigationController.OnBeginLoadingFrame(GetViewId(caller), e))
                {
                    NativeMethods.WebView_Stop(Utilities.ToHandleRef(caller));
                    return;
                }

                l.OnBeginLoadingFrame(e);

                if (e.Cancel)
                {
                    NativeMethods.WebView_Stop(Utilities.ToHandleRef(caller));
                    return;
                }

                l.OnLoadingFrame(new LoadingFrameEventArgs(frameId, isMainFrame, uri, isErrorPage));
            });
        }

        private static void OnFailLoadingFrame(IntPtr caller, long frameId, bool isMainFrame, IntPtr url, int errorCode, string errorDescription)
        {
            Uri uri = ToUri(url);
            Dispatch(caller, l => l.OnLoadingFrameFailed(new LoadingFrameFailedEventArgs(frameId, isMainFrame, uri, (NetError)errorCode, errorDescription ?? String.Empty)));
        }

        private static void OnFinishLoadingFrame(IntPtr caller, long frameId, bool isMainFrame, IntPtr url)
        {
            Uri uri = ToUri(url);
            Dispatch(caller, l => l.OnLoadingFrameComplete(new FrameEventArgs(frameId, isMainFrame, uri)));
        }

        private static void OnDocumentReady(IntPtr caller, IntPtr url)
        {
            Uri uri = ToUri(url);
            Dispatch(caller, l => FireEvent(l, new DocumentReadyEventArgs(uri, DocumentReadyState.Ready)));
        }

        // Process
        private static void OnLaunch(IntPtr caller)
        {
            Dispatch(caller, l => l.OnProcessCreated(new WebViewEventArgs(WebViewEventType.None)));
        }

        private static void OnUnresponsive(IntPtr caller)
        {
            Dispatch(caller, l => l.OnResponsiveChanged(new ResponsiveChangedEventArgs(false)));
        }

        private static void OnResponsive(IntPtr caller)
        {
            Dispatch(caller, l => l.OnResponsiveChanged(new ResponsiveChangedEventArgs(true)));
        }

        private static void OnCrashed(IntPtr caller, int status)
        {
            Dispatch(caller, l => l.OnCrashed(new CrashedEventArgs((TerminationStatus)status)));
        }

        // Menu
        private static void OnShowPopupMenu(IntPtr caller, IntPtr popupMenuInfo)
        {
            Dispatch(caller, l => l.OnShowPopupMenu(new PopupMenuEventArgs(new WebPopupMenuInfo(l as IWebView, popupMenuInfo))));
        }

        private static void OnShowContextMenu(IntPtr caller, IntPtr contextMenuInfo)
        {
            Dispatch(caller, l => l.OnShowContextMenu(new ContextMenuEventArgs(new WebContextMenuInfo(contextMenuInfo))));
        }

        // Dialog
        private static void OnShowFileChooser(IntPtr caller, IntPtr fileChooserInfo)
        {
            // The info object belongs to the engine, so the wrapper must not delete it.
            Dispatch(caller, l => l.OnShowFileChooser(new FileDialogEventArgs(new WebFileChooserInfo(fileChooserInfo, false))));
        }

        private static void OnShowLoginDialog(IntPtr caller, IntPtr loginDialogInfo)
        {
            Dispatch(caller, l => l.OnShowLoginDialog(new LoginRequestEventArgs(l as IWebView, new WebLoginDialogInfo(loginDialogInfo))));
        }

        private static void OnShowCertificateErrorDialog(IntPtr caller, bool isOverridable, IntPtr url, int certError)
        {
            Uri uri = ToUri(url);
            Dispatch(caller, l => l.OnShowCertificateErrorDialog(new CertificateErrorEventArgs(isOverridable, uri, (CertError)certError)));
        }

        private static void OnShowPageInfoDialog(IntPtr caller, IntPtr pageInfo)
        {
            Dispatch(caller, l => l.OnShowPageInfo(new PageInfoEventArgs(new WebPageInfo(pageInfo))));
        }

        // Print
        private static void OnRequestPrint(IntPtr caller)
        {
            Dispatch(caller, l => l.OnPrintRequest(new PrintRequestEventArgs()));
        }

        private static void OnFailPrint(IntPtr caller, int requestId)
        {
            Dispatch(caller, l => l.OnPrintFailed(new PrintOperationEventArgs(requestId)));
        }

        private static void OnFinishPrint(IntPtr caller, int requestId, IntPtr files)
        {
            string[] paths = new string[0];

            // The file list belongs to the engine.
            if (files != IntPtr.Zero)
            {
                using (WebStringArray array = new WebStringArray(files, false))
                    paths = array.ToArray();
            }

            Dispatch(caller, l => l.OnPrintComplete(new PrintCompleteEventArgs(requestId, paths)));
        }

        // IME
        private static void OnUpdateIME(IntPtr caller, int inputType, int caretX, int caretY)
        {
            Dispatch(caller, l => l.OnUpdateIME(new IMEUpdateEventArgs(inputType, caretX, caretY)));
        }

        private static void OnCancelIME(IntPtr caller)
        {
            Dispatch(caller, l => l.OnCancelIME(EventArgs.Empty));
        }

        private static void OnChangeIMERange(IntPtr caller, uint start, uint end)
        {
            Dispatch(caller, l => l.OnChangeIMERange(new IMERangeChangedEventArgs(start, end)));
        }
        #endregion
    }

    #endregion
}
