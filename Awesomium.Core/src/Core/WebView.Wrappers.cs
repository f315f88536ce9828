/*
 * Gathers thin static bridge methods for WebView. Most take plain object arguments, cast them to
 * the concrete event-args, view, URI, string or collection type, and forward exactly one property
 * read, assignment or call. Callers can then handle engine callbacks (child windows, document
 * ready, frame loading, certificates, logins, downloads, printing, menus, crashes) and view
 * teardown without naming those types. No method keeps state of its own; anything shared lives in
 * what they reach, such as WebCore or the listener lists behind WebViewListener and
 * JSMethodHandler. A wrong runtime type throws InvalidCastException at the cast, and a null
 * argument usually fails on the member access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Awesomium.Core
{
    public partial class WebView : NativeViewModel, IWebViewListener, IComponent, IWebViewInternal, ICustomTypeDescriptor, IWebView, IDisposable, IServiceProvider, ISynchronizeInvoke
    {
        /// <summary>
        /// NoInlining keeps this, like every helper here, a separate call frame. The child view
        /// comes back as object. GetChildViewIdentifier, GetChildViewInstance and
        /// DestroyChildTemporaryWindow all cast to ChildWebView, so a value from here fits them
        /// only when it is one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChildView(object args)
        {
            return ((ShowCreatedWebViewEventArgs)args).ChildView;
        }

        /// <summary>
        /// Reads the child's numeric identifier; throws InvalidCastException if the object is any
        /// other view type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetChildViewIdentifier(object childView)
        {
            return ((ChildWebView)childView).Identifier;
        }

        /// <summary>
        /// Writes the window-open specs onto the same args object that GetChildView, GetTargetUrl
        /// and IsPost read, so later reads of that object see the new specs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpecs(object args, JSWindowOpenSpecs value)
        {
            ((ShowCreatedWebViewEventArgs)args).Specs = value;
        }

        /// <summary>
        /// The raw native pointer for the new view is what AddNewChildView takes as its first
        /// argument when the view is registered with WebCore.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr GetNewViewInstance(object args)
        {
            return ((ShowCreatedWebViewEventArgs)args).NewViewInstance;
        }

        /// <summary>
        /// The target URL is returned as object; UriEquals, UriNotEquals, GetScheme and
        /// GetOriginalString expect it to be a Uri.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTargetUrl(object args)
        {
            return ((ShowCreatedWebViewEventArgs)args).TargetURL;
        }

        /// <summary>
        /// Uses Uri's overloaded equality, which compares values rather than references. Two nulls
        /// are equal, and one null is unequal. Otherwise Uri.Equals decides, and it ignores the
        /// fragment, so a URL ending in #a equals the same URL ending in #b.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UriEquals(object first, object second)
        {
            return (Uri)first == (Uri)second;
        }

        /// <summary>
        /// Argument order matters: native pointer first, then the parent cast to IWebView, then the
        /// child cast to ChildWebView, as WebCore.AddNewView expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddNewChildView(IntPtr newViewInstance, object parent, object childView)
        {
            WebCore.AddNewView(newViewInstance, (IWebView)parent, (ChildWebView)childView);
        }

        /// <summary>
        /// Casts to the base CancelEventArgs, so one helper serves any args type derived from it;
        /// SetCancel is the matching writer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsCancelled(object args)
        {
            return ((CancelEventArgs)args).Cancel;
        }

        /// <summary>
        /// Returns the child's native handle, which DestroyNativeView can hand to
        /// WebCore.DestroyView.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NativeHandle GetChildViewInstance(object childView)
        {
            return ((ChildWebView)childView).Instance;
        }

        /// <summary>
        /// Destroys the native view behind the handle through WebCore; the managed wrapper object
        /// is not touched here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroyNativeView(NativeHandle view)
        {
            WebCore.DestroyView(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroyChildTemporaryWindow(object childView)
        {
            ((ChildWebView)childView).DestroyTemporaryWindow();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPost(object args)
        {
            return ((ShowCreatedWebViewEventArgs)args).IsPost;
        }

        /// <summary>
        /// Goes through IWebViewInternal, so any implementation of that interface works, not only
        /// WebView.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnsureViewProcessCreated(object view)
        {
            ((IWebViewInternal)view).EnsureProcessCreated();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterJSHelper(object helper)
        {
            ((JavascriptHelper)helper).Register();
        }

        /// <summary>
        /// Reads the registration flag through IWebViewInternal; RegisterJSHelper performs the
        /// registration on the helper object itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsJSHelperRegistered(object view)
        {
            return ((IWebViewInternal)view).IsJSHelperRegistered;
        }

        /// <summary>
        /// The environment is returned as object; IsGlobalValid and SetEnvironment both expect a
        /// Global.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEnvironment(object args)
        {
            return ((DocumentReadyEventArgs)args).Environment;
        }

        /// <summary>
        /// Casts to Global and then applies Global's conversion to bool, so the result is whatever
        /// that conversion reports for the instance; a non-Global object throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsGlobalValid(object environment)
        {
            return (bool)(Global)environment;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEnvironment(object args, object environment)
        {
            ((DocumentReadyEventArgs)args).Environment = (Global)environment;
        }

        /// <summary>
        /// Each Raise helper casts to the concrete WebView, not IWebView, because the On methods
        /// belong to that class; other IWebView implementations throw InvalidCastException here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseDocumentReady(object view, object args)
        {
            ((WebView)view).OnDocumentReady((DocumentReadyEventArgs)args);
        }

        /// <summary>
        /// Reads IsMainFrame from BeginLoadingFrameEventArgs; IsFrameEventMainFrame below does the
        /// same for FrameEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsBeginLoadingMainFrame(object args)
        {
            return ((BeginLoadingFrameEventArgs)args).IsMainFrame;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFrameEventMainFrame(object args)
        {
            return ((FrameEventArgs)args).IsMainFrame;
        }

        /// <summary>
        /// Returns the localized loading title from CoreResources, typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLoadingTitle()
        {
            return CoreResources.TITLE_Loading;
        }

        /// <summary>
        /// Sets the flag marking that the view is awaiting an answer to a certificate error; it is
        /// written through IWebViewInternal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetExpectingCertificateResponse(object view, bool value)
        {
            ((IWebViewInternal)view).IsExpectingCertificateResponse = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NetError GetLoadingErrorCode(object args)
        {
            return ((LoadingFrameFailedEventArgs)args).ErrorCode;
        }

        /// <summary>
        /// Null and an empty string both give true; a string of spaces gives false. A non-string
        /// argument throws InvalidCastException instead of returning false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmptyString(object value)
        {
            return string.IsNullOrEmpty((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetErrorTitle()
        {
            return CoreResources.TITLE_Error_1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseLoadingFrameFailed(object view, object args)
        {
            ((WebView)view).OnLoadingFrameFailed((LoadingFrameFailedEventArgs)args);
        }

        /// <summary>
        /// The three file dialog readers share one FileDialogEventArgs object: mode, how it was
        /// handled, and the selected files, the last returned as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebFileChooserMode GetFileDialogMode(object args)
        {
            return ((FileDialogEventArgs)args).Mode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EventHandling GetFileDialogHandled(object args)
        {
            return ((FileDialogEventArgs)args).Handled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedFiles(object args)
        {
            return ((FileDialogEventArgs)args).SelectedFiles;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseLoginRequest(object view, object args)
        {
            ((WebView)view).OnLoginRequest((LoginRequestEventArgs)args);
        }

        /// <summary>
        /// Forwards the request id unchanged to IWebView.CancelLogin; the id must match the pending
        /// login request the view is tracking.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelLoginRequest(object view, int requestId)
        {
            ((IWebView)view).CancelLogin(requestId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EventHandling GetLoginHandled(object args)
        {
            return ((LoginRequestEventArgs)args).Handled;
        }

        /// <summary>
        /// Returns the dialog details carried by the login args; GetLoginHandled reads how the
        /// request was handled on that same object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebLoginDialogInfo GetLoginInfo(object args)
        {
            return ((LoginRequestEventArgs)args).Info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CertError GetCertificateError(object args)
        {
            return ((CertificateErrorEventArgs)args).Error;
        }

        /// <summary>
        /// The certificate error URL comes back as object, like the other URL readers here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCertificateErrorUrl(object args)
        {
            return ((CertificateErrorEventArgs)args).Url;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EventHandling GetCertificateErrorHandled(object args)
        {
            return ((CertificateErrorEventArgs)args).Handled;
        }

        /// <summary>
        /// Both certificate helpers take the same CertificateErrorEventArgs. One shows the view's
        /// dialog and the other sends the response, each through IWebViewInternal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowCertificateError(object view, object args)
        {
            ((IWebViewInternal)view).ShowCertificateErrorDialog((CertificateErrorEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RespondToCertificateError(object view, object args)
        {
            ((IWebViewInternal)view).CertificateErrorRespond((CertificateErrorEventArgs)args);
        }

        /// <summary>
        /// Reads Handled from the print request args; PrintView starts printing through
        /// IWebViewInternal.Print.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPrintRequestHandled(object args)
        {
            return ((PrintRequestEventArgs)args).Handled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintView(object view)
        {
            ((IWebViewInternal)view).Print();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaisePrinting(object view, object args)
        {
            ((WebView)view).OnPrinting((PrintOperationEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaisePrintFailed(object view, object args)
        {
            ((WebView)view).OnPrintFailed((PrintOperationEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaisePrintComplete(object view, object args)
        {
            ((WebView)view).OnPrintComplete((PrintCompleteEventArgs)args);
        }

        /// <summary>
        /// The suggested name, URL and selected file of a download all come back as object from the
        /// same DownloadEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSuggestedFileName(object args)
        {
            return ((DownloadEventArgs)args).SuggestedFileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsPdfJSEnabled(object view)
        {
            return ((IWebViewInternal)view).IsPdfJSEnabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDownloadUrl(object args)
        {
            return ((DownloadEventArgs)args).Url;
        }

        /// <summary>
        /// Casts the URL to Uri before asking Utilities whether it is a PDF download action;
        /// passing the string form throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPdfDownloadAction(object url)
        {
            return Utilities.IsPdfDownloadAction((Uri)url);
        }

        /// <summary>
        /// Writes Cancel on any CancelEventArgs-derived args; IsCancelled reads it back from the
        /// same object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCancel(object args, bool cancel)
        {
            ((CancelEventArgs)args).Cancel = cancel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowDownload(object view, object args)
        {
            ((IWebViewInternal)view).ShowDownloadDialog((DownloadEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedFile(object args)
        {
            return ((DownloadEventArgs)args).SelectedFile;
        }

        /// <summary>
        /// Resolves a runtime type handle to its Type object through the standard
        /// Type.GetTypeFromHandle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// The composition object must be a WebViewIMEComposition. Update args go to OnUpdate, and
        /// CancelComposition sends plain EventArgs to OnCancel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateComposition(object composition, object args)
        {
            ((WebViewIMEComposition)composition).OnUpdate((IMEUpdateEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelComposition(object composition, object args)
        {
            ((WebViewIMEComposition)composition).OnCancel((EventArgs)args);
        }

        /// <summary>
        /// Cancels the view's popup menu through IWebView; RaiseShowPopupMenu raises the show event
        /// through WebView.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelViewPopupMenu(object view)
        {
            ((IWebView)view).CancelPopupMenu();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseShowPopupMenu(object view, object args)
        {
            ((WebView)view).OnShowPopupMenu((PopupMenuEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebContextMenuInfo GetContextMenuInfo(object args)
        {
            return ((ContextMenuEventArgs)args).Info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseShowContextMenu(object view, object args)
        {
            ((WebView)view).OnShowContextMenu((ContextMenuEventArgs)args);
        }

        /// <summary>
        /// Reads Handled from the context menu args, the same object that GetContextMenuInfo reads
        /// Info from.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsContextMenuHandled(object args)
        {
            return ((ContextMenuEventArgs)args).Handled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPageInfoHandled(object args)
        {
            return ((PageInfoEventArgs)args).Handled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebPageInfo GetPageInfo(object args)
        {
            return ((PageInfoEventArgs)args).Info;
        }

        /// <summary>
        /// Takes the page info as a typed WebPageInfo value, such as the one GetPageInfo returns,
        /// and hands it to the view to display.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowPageInfo(object view, WebPageInfo info)
        {
            ((IWebViewInternal)view).ShowWebPageInfo(info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TerminationStatus GetTerminationStatus(object args)
        {
            return ((CrashedEventArgs)args).Status;
        }

        /// <summary>
        /// RaiseCrashed raises the managed Crashed event, while NotifyNativeViewCrashed informs the
        /// view through IWebViewInternal; these are two separate calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseCrashed(object view, object args)
        {
            ((WebView)view).OnCrashed((CrashedEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NotifyNativeViewCrashed(object view)
        {
            ((IWebViewInternal)view).NativeViewCrashed();
        }

        /// <summary>
        /// The session object must be a WebSession; the preferences returned are those held by that
        /// session.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebPreferences GetSessionPreferences(object session)
        {
            return ((WebSession)session).Preferences;
        }

        /// <summary>
        /// Returns WebCore.CheckAccess's answer unchanged, without throwing; VerifyCoreLive is the
        /// helper that checks the core through WebCore.VerifyLive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckCoreAccess()
        {
            return WebCore.CheckAccess();
        }

        /// <summary>
        /// There are two ways to get a view id: from a native handle here, or from a process id and
        /// route id pair through GetViewIdFromRoute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetViewIdFromHandle(IntPtr handle)
        {
            return Utilities.GetViewId(handle);
        }

        /// <summary>
        /// Relies on NativeHandle's explicit conversion to HandleRef; ToIntPtr uses its conversion
        /// to IntPtr.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HandleRef ToHandleRef(NativeHandle value)
        {
            return (HandleRef)value;
        }

        /// <summary>
        /// Sets the view's synchronous-message timeout reset flag through IWebViewInternal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSyncMessageTimeoutReset(object view, bool value)
        {
            ((IWebViewInternal)view).IsSyncMessageTimeoutReset = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseProcessCreated(object view, object args)
        {
            ((WebView)view).OnProcessCreated((WebViewEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UriNotEquals(object first, object second)
        {
            return (Uri)first != (Uri)second;
        }

        /// <summary>
        /// These comparison helpers use each type's own == or != operator, so for the struct and
        /// class types the result depends on how those operators are defined.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SelectionNotEquals(Selection first, Selection second)
        {
            return first != second;
        }

        /// <summary>
        /// String equality is ordinal and value-based; two nulls are equal, and null differs from
        /// the empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object first, object second)
        {
            return (string)first == (string)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ContextMenuInfoEquals(WebContextMenuInfo first, WebContextMenuInfo second)
        {
            return first == second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetViewIdFromRoute(int procId, int routeId)
        {
            return Utilities.GetViewId(procId, routeId);
        }

        /// <summary>
        /// Tests the pointer through Utilities.IsZero instead of comparing with IntPtr.Zero inline.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsZeroPointer(IntPtr ptr)
        {
            return Utilities.IsZero(ptr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeComponent(object component)
        {
            ((Component)component).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsWindowsPlatform()
        {
            return Utilities.IsWindows;
        }

        /// <summary>
        /// Process.GetProcessById throws ArgumentException when no process with that id is running.
        /// The Process is returned as object, for GetPriorityClass to cast back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProcessById(int processId)
        {
            return Process.GetProcessById(processId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogException(object exception)
        {
            // Sends the exception to AweDebug.LogException; a non-Exception argument throws
            // InvalidCastException before anything is logged.
            AweDebug.LogException((Exception)exception);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ClearBuilder(object builder)
        {
            // StringBuilder.Clear empties the builder and returns the same instance, so the result
            // can be used for further appends.
            return ((StringBuilder)builder).Clear();
        }

        /// <summary>
        /// DateTime equality compares ticks only, so a UTC value and a Local value with the same
        /// ticks compare equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DateTimeEquals(DateTime first, DateTime second)
        {
            return first == second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToWebUrl(object url)
        {
            // Converts a Uri to the engine's URL form through Utilities.ToWebURL; the result is
            // typed as object.
            return Utilities.ToWebURL((Uri)url);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInvalidZoomMessage()
        {
            return CoreResources.ERR_InvalidZoom;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CoerceSession(object view)
        {
            // Returns the session WebCore chooses for the view; WebCore.CoerceWebSession takes the
            // view through IWebViewInternal.
            return WebCore.CoerceWebSession((IWebViewInternal)view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PointerNotEquals(IntPtr first, IntPtr second)
        {
            return first != second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ProcessPriorityClass GetPriorityClass(object process)
        {
            // Reading PriorityClass throws if the process has exited or cannot be queried.
            return ((Process)process).PriorityClass;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetScheme(object url)
        {
            // Uri.Scheme throws InvalidOperationException for a relative Uri; GetOriginalString
            // works for relative and absolute URIs alike.
            return ((Uri)url).Scheme;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerString(object value)
        {
            // ToLower uses the current culture's casing rules, so results can differ between
            // cultures. A null string throws NullReferenceException.
            return ((string)value).ToLower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringNotEquals(object first, object second)
        {
            return (string)first != (string)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOriginalString(object url)
        {
            return ((Uri)url).OriginalString;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReplaceString(object value, object oldValue, object newValue)
        {
            // string.Replace replaces every occurrence. A null oldValue throws
            // ArgumentNullException, an empty one throws ArgumentException, and a null newValue
            // removes the matches.
            return ((string)value).Replace((string)oldValue, (string)newValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsExceptionPending()
        {
            // The Pending check and RetrievePendingException work together: this only reports
            // whether a native-side exception is waiting, and Retrieve fetches it.
            return NativeMethods.PendingException.Pending;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NativeHandle GetNativePointer(object viewModel)
        {
            // Obtains the underlying native pointer of any NativeViewModel, which includes WebView
            // itself since it derives from that class.
            return NativeViewModel.getCPtr((NativeViewModel)viewModel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr ToIntPtr(NativeHandle value)
        {
            return (IntPtr)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RetrievePendingException()
        {
            return NativeMethods.PendingException.Retrieve();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyCoreLive()
        {
            WebCore.VerifyLive();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInvalidWebViewMessage()
        {
            return CoreResources.ERR_InvalidWebView;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNoParentWindowMessage()
        {
            return CoreResources.ERR_WebViewNoParentWindow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FireListenerEvent(object listener, object args)
        {
            // Dispatches the args to one listener through WebViewListener.FireEvent; the args must
            // implement IWebViewEventArgs.
            WebViewListener.FireEvent((IWebViewListener)listener, (IWebViewEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeAction(object action)
        {
            ((Action)action).Invoke();
        }

        /// <summary>
        /// The clear helpers empty dictionaries of specific key and value types. Passing a
        /// dictionary with other type arguments throws InvalidCastException, and Dictionary.Clear
        /// keeps the existing capacity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearActions(object actions)
        {
            ((Dictionary<string, Action>)actions).Clear();
        }

        /// <summary>
        /// AddViewListener and AddJSMethodListener register with two separate lists;
        /// RemoveViewListener and RemoveJSMethodListener are the matching removals.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddViewListener(object listener)
        {
            WebViewListener.AddListener((IWebViewListener)listener);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddJSMethodListener(object listener)
        {
            JSMethodHandler.AddListener((IWebViewListener)listener);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr CreateTemporaryWindowHandle()
        {
            // Returns the native handle of a temporary window created by
            // Utilities.CreateTemporaryWindow.
            return Utilities.CreateTemporaryWindow();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveViewListener(object listener)
        {
            WebViewListener.RemoveListener((IWebViewListener)listener);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveJSMethodListener(object listener)
        {
            JSMethodHandler.RemoveListener((IWebViewListener)listener);
        }

        /// <summary>
        /// Disposes the navigation interceptor; DisposeJSHelper does the same for the JavaScript
        /// helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeInterceptor(object interceptor)
        {
            ((NavigationInterceptor)interceptor).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeJSHelper(object helper)
        {
            ((JavascriptHelper)helper).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearStringMap(object map)
        {
            ((Dictionary<uint, string>)map).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearWindowOpenSpecs(object specs)
        {
            ((Dictionary<int, JSWindowOpenSpecs>)specs).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearJSFunctionHandlers(object handlers)
        {
            ((Dictionary<string, JSFunctionDelegate>)handlers).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEventListeners()
        {
            // Returns WebViewListener's EventListeners member as object, so callers must cast it
            // to that member's actual type.
            return WebViewListener.EventListeners;
        }
    }
}
