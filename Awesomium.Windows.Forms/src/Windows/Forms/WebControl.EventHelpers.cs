/*
 * Thin static helpers for WebControl. Most take loosely typed object arguments, cast them to the
 * concrete view, control, event-args or collection type, and make a single property read, property
 * write or method call. The regions group them by area: resources, frame loading, file dialogs,
 * login, certificates, printing, PDF, downloads, IME and menus, page info, responsiveness,
 * control, native, string and listener helpers. None keeps state of its own. Whatever they change
 * lives in the objects passed in, or in static members of WebCore, WebViewListener,
 * JSMethodHandler and NativeMethods. A wrong argument type throws InvalidCastException at the
 * cast. A null reference argument throws NullReferenceException wherever a member is then accessed
 * on it.
 */
using Awesomium.Core;
using Awesomium.Core.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Awesomium.Windows.Forms
{
    public partial class WebControl
    {
        #region Resources

        /// <summary>
        /// Returns the loading title from the core resource table. It is typed as object, like the
        /// other resource getters, so a caller that needs a string must cast it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLoadingTitle()
        {
            return CoreResources.TITLE_Loading;
        }

        /// <summary>
        /// Reads a different resource entry than GetErrorTitle1 below. Nothing here relates the two
        /// entries beyond their names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetErrorTitle2()
        {
            return CoreResources.TITLE_Error_2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetErrorTitle1()
        {
            return CoreResources.TITLE_Error_1;
        }

        /// <summary>
        /// Returns the invalid-view message resource, typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInvalidWebViewError()
        {
            return CoreResources.ERR_InvalidWebView;
        }

        #endregion // Resources

        #region Frame Loading

        /// <summary>
        /// Writes the flag through IWebViewInternal. A view that implements only IWebView fails the
        /// cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetExpectingCertificateResponse(object view, bool value)
        {
            ((IWebViewInternal)view).IsExpectingCertificateResponse = value;
        }

        /// <summary>
        /// Lets a static caller reach the control's OnLoadingFrame. The args must be
        /// LoadingFrameEventArgs or a subclass of it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseLoadingFrame(object control, object args)
        {
            ((WebControl)control).OnLoadingFrame((LoadingFrameEventArgs)args);
        }

        /// <summary>
        /// Unlike most getters here, returns the typed NetError value rather than object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NetError GetErrorCode(object args)
        {
            return ((LoadingFrameFailedEventArgs)args).ErrorCode;
        }

        /// <summary>
        /// The cast is to UrlEventArgs, so any args type deriving from it is accepted. The Url
        /// comes back as object, and UriEquals, GetScheme and GetOriginalString accept it again as
        /// a Uri.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUrl(object args)
        {
            return ((UrlEventArgs)args).Url;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetErrorDescription(object args)
        {
            return ((LoadingFrameFailedEventArgs)args).ErrorDescription;
        }

        /// <summary>
        /// Example: format "{0}: {1}" with "Error" and "timeout" yields "Error: timeout". A null
        /// argument formats as an empty string, while a null format throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object arg0, object arg1)
        {
            return string.Format((string)format, arg0, arg1);
        }

        /// <summary>
        /// Uses the Uri equality operator, not reference identity. Two separate Uri instances for
        /// the same address compare equal, and two nulls compare equal, but null against a non-null
        /// Uri is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UriEquals(object left, object right)
        {
            return (Uri)left == (Uri)right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseLoadingFrameComplete(object control, object args)
        {
            ((WebControl)control).OnLoadingFrameComplete((FrameEventArgs)args);
        }

        #endregion // Frame Loading

        #region File Dialogs

        /// <summary>
        /// Raises the file chooser event on the control. Afterwards, GetFileDialogHandled and
        /// GetFileChooserMode read back whatever the handlers left on this same args instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseSelectLocalFiles(object control, object args)
        {
            ((WebControl)control).OnShowFileChooser((FileDialogEventArgs)args);
        }

        /// <summary>
        /// filePaths must be an actual string[]; a List&lt;string&gt; or other collection fails the
        /// cast. multiSelect is passed through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallDidChooseFiles(object view, object filePaths, bool multiSelect)
        {
            ((IWebView)view).DidChooseFiles((string[])filePaths, multiSelect);
        }

        /// <summary>
        /// Returns the EventHandling value the handlers stored on the file dialog args. What each
        /// value means belongs to that enum.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EventHandling GetFileDialogHandled(object args)
        {
            return ((FileDialogEventArgs)args).Handled;
        }

        /// <summary>
        /// Hands the whole args object, not only the chosen paths, to the internal
        /// ChooseFilesRespond.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallChooseFilesRespond(object view, object args)
        {
            ((IWebViewInternal)view).ChooseFilesRespond((FileDialogEventArgs)args);
        }

        /// <summary>
        /// Accepts any args deriving from CancelEventArgs, so it is not limited to file dialogs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsCancelled(object args)
        {
            return ((CancelEventArgs)args).Cancel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebFileChooserMode GetFileChooserMode(object args)
        {
            return ((FileDialogEventArgs)args).Mode;
        }

        #endregion // File Dialogs

        #region Login

        /// <summary>
        /// Login helpers read the handler outcome, credentials and dialog info from one
        /// LoginRequestEventArgs instance. CallLogin and CallDidCancelLogin both identify the
        /// request by an integer ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EventHandling GetLoginHandled(object args)
        {
            return ((LoginRequestEventArgs)args).Handled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallLoginRespond(object view, object args)
        {
            ((IWebViewInternal)view).LoginRespond((LoginRequestEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebLoginDialogInfo GetLoginInfo(object args)
        {
            return ((LoginRequestEventArgs)args).Info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLoginUsername(object args)
        {
            return ((LoginRequestEventArgs)args).Username;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLoginPassword(object args)
        {
            return ((LoginRequestEventArgs)args).Password;
        }

        /// <summary>
        /// username and password are cast to string, and a null value passes through the cast
        /// unchanged to Login.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallLogin(object view, int requestID, object username, object password)
        {
            ((IWebView)view).Login(requestID, (string)username, (string)password);
        }

        #endregion // Login

        #region Certificates

        /// <summary>
        /// Reads Url through CertificateErrorEventArgs itself, whereas GetUrl reads it through
        /// UrlEventArgs.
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
        /// Shows the certificate error dialog. CallCertificateErrorRespond below takes the same
        /// args type, so one args instance can be passed to both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallShowCertificateErrorDialog(object view, object args)
        {
            ((IWebViewInternal)view).ShowCertificateErrorDialog((CertificateErrorEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallCertificateErrorRespond(object view, object args)
        {
            ((IWebViewInternal)view).CertificateErrorRespond((CertificateErrorEventArgs)args);
        }

        #endregion // Certificates

        #region Printing

        /// <summary>
        /// Print takes no arguments. RaisePrinting and RaisePrintFailed below raise the control's
        /// events with PrintOperationEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallPrint(object view)
        {
            ((IWebViewInternal)view).Print();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaisePrinting(object control, object args)
        {
            ((WebControl)control).OnPrinting((PrintOperationEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaisePrintFailed(object control, object args)
        {
            ((WebControl)control).OnPrintFailed((PrintOperationEventArgs)args);
        }

        #endregion // Printing

        #region PDF

        /// <summary>
        /// Delegates the test to Utilities.IsPdfFileName. The argument must be a string or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPdfFileName(object fileName)
        {
            return Utilities.IsPdfFileName((string)fileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsPdfJSEnabled(object view)
        {
            return ((IWebViewInternal)view).IsPdfJSEnabled;
        }

        /// <summary>
        /// target is cast to string and url to Uri. The query is returned typed as object, whatever
        /// type CreateViewerRequestQuery produces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreatePdfViewerRequestQuery(object view, object target, object url)
        {
            return PdfDataSource.CreateViewerRequestQuery((IWebView)view, (string)target, (Uri)url);
        }

        /// <summary>
        /// Assigns the view's Source; a null source passes through the cast to the setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetViewSource(object view, object source)
        {
            ((IWebView)view).Source = (Uri)source;
        }

        #endregion // PDF

        #region Downloads

        /// <summary>
        /// Raises the static WebCore download event rather than an event on one control, so no
        /// control argument is taken.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseCoreDownload(object args)
        {
            WebCore.OnDownload((DownloadEventArgs)args);
        }

        /// <summary>
        /// Unlike the file dialog, login and certificate getters, download Handled is a plain bool,
        /// not EventHandling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetDownloadHandled(object args)
        {
            return ((DownloadEventArgs)args).Handled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallShowDownloadDialog(object view, object args)
        {
            ((IWebViewInternal)view).ShowDownloadDialog((DownloadEventArgs)args);
        }

        #endregion // Downloads

        #region Types

        /// <summary>
        /// Type.GetTypeFromHandle returns null for a default RuntimeTypeHandle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type ResolveType(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        #endregion // Types

        #region IME and Menus

        /// <summary>
        /// IME events go to the WebViewIMEComposition, not to the control. OnChangeRange takes
        /// IMERangeChangedEventArgs, and RaiseImeCancel below passes a plain EventArgs to OnCancel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseImeRangeChanged(object composition, object args)
        {
            ((WebViewIMEComposition)composition).OnChangeRange((IMERangeChangedEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseImeCancel(object composition, object args)
        {
            ((WebViewIMEComposition)composition).OnCancel((EventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallCancelPopupMenu(object view)
        {
            ((IWebView)view).CancelPopupMenu();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallShowPopup(object view, object args)
        {
            ((IWebViewInternal)view).ShowPopup((PopupMenuEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebContextMenuInfo GetContextMenuInfo(object args)
        {
            return ((ContextMenuEventArgs)args).Info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseShowContextMenu(object control, object args)
        {
            ((WebControl)control).OnShowContextMenu((ContextMenuEventArgs)args);
        }

        /// <summary>
        /// info is already strongly typed, so only the view is cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallShowWebContextMenu(object view, WebContextMenuInfo info)
        {
            ((IWebViewInternal)view).ShowWebContextMenu(info);
        }

        /// <summary>
        /// Calls the native entry point directly with a HandleRef, without any managed view object.
        /// index is passed on with no range check here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallDidSelectPopupMenuItem(HandleRef handle, int index)
        {
            NativeMethods.WebView_DidSelectPopupMenuItem(handle, index);
        }

        #endregion // IME and Menus

        #region Page Info

        /// <summary>
        /// Page info follows the same pattern as the dialogs: raise on the control, read Handled as
        /// a bool and Info from the args, then show through ShowWebPageInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseShowPageInfo(object control, object args)
        {
            ((WebControl)control).OnShowPageInfo((PageInfoEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetPageInfoHandled(object args)
        {
            return ((PageInfoEventArgs)args).Handled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebPageInfo GetPageInfo(object args)
        {
            return ((PageInfoEventArgs)args).Info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallShowWebPageInfo(object view, WebPageInfo info)
        {
            ((IWebViewInternal)view).ShowWebPageInfo(info);
        }

        #endregion // Page Info

        #region Responsiveness

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsResponsive(object args)
        {
            return ((ResponsiveChangedEventArgs)args).IsResponsive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseResponsiveChanged(object control, object args)
        {
            ((WebControl)control).OnResponsiveChanged((ResponsiveChangedEventArgs)args);
        }

        /// <summary>
        /// Reports a crash through IWebViewInternal; it takes no args.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallNativeViewCrashed(object view)
        {
            ((IWebViewInternal)view).NativeViewCrashed();
        }

        #endregion // Responsiveness

        #region Control Helpers

        /// <summary>
        /// Component.Site is null when the component is not sited in a container, so this can
        /// return null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetComponentSite(object component)
        {
            return ((Component)component).Site;
        }

        /// <summary>
        /// Parent is null for a control not yet added to another control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlParent(object control)
        {
            return ((Control)control).Parent;
        }

        /// <summary>
        /// Maps a raw window handle to a view id through Utilities.GetViewId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetNativeViewId(IntPtr handle)
        {
            return Utilities.GetViewId(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlWidth(object control)
        {
            return ((Control)control).Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlHeight(object control)
        {
            return ((Control)control).Height;
        }

        /// <summary>
        /// Setting Control.Height resizes the control at once and can raise its Resize and
        /// SizeChanged events before this returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlHeight(object control, int height)
        {
            ((Control)control).Height = height;
        }

        #endregion // Control Helpers

        #region Native Helpers

        /// <summary>
        /// Relies on an explicit conversion from NativeHandle to HandleRef. ToIntPtr below relies
        /// on one to IntPtr.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HandleRef ToHandleRef(NativeHandle handle)
        {
            return (HandleRef)handle;
        }

        /// <summary>
        /// Passes the timeout value unchanged to the native view identified by handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSyncMessageTimeout(HandleRef handle, int timeout)
        {
            NativeMethods.WebView_set_sync_message_timeout(handle, timeout);
        }

        /// <summary>
        /// This getter and SetIsSyncMessageTimeoutReset below read and write one flag on the
        /// internal view interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsSyncMessageTimeoutReset(object view)
        {
            return ((IWebViewInternal)view).IsSyncMessageTimeoutReset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsSyncMessageTimeoutReset(object view, bool value)
        {
            ((IWebViewInternal)view).IsSyncMessageTimeoutReset = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallLoadUrl(HandleRef handle, object url)
        {
            NativeMethods.WebView_LoadURL(handle, (Uri)url);
        }

        /// <summary>
        /// Only tests the pending flag. RetrievePendingException below returns the stored exception
        /// as object, so a caller can test before fetching.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsExceptionPending()
        {
            return NativeMethods.PendingException.Pending;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RetrievePendingException()
        {
            return NativeMethods.PendingException.Retrieve();
        }

        /// <summary>
        /// getCPtr is a static on NativeViewModel that yields the NativeHandle for the given model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NativeHandle GetNativeViewModelHandle(object model)
        {
            return NativeViewModel.getCPtr((NativeViewModel)model);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr ToIntPtr(NativeHandle handle)
        {
            return (IntPtr)handle;
        }

        /// <summary>
        /// files is a raw pointer handed straight to native code; this wrapper does nothing about
        /// its lifetime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallNativeDidChooseFiles(HandleRef handle, IntPtr files, bool multiSelect)
        {
            NativeMethods.WebView_DidChooseFiles(handle, files, multiSelect);
        }

        /// <summary>
        /// Appends one string per call to a WebStringArray.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushString(object array, object value)
        {
            ((WebStringArray)array).Push((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallDidCancelLogin(HandleRef handle, int requestID)
        {
            NativeMethods.WebView_DidCancelLogin(handle, requestID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyCoreLive()
        {
            WebCore.VerifyLive();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsWindows()
        {
            return Utilities.IsWindows;
        }

        /// <summary>
        /// The zero-handle test is left to Utilities.IsZero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsZeroHandle(IntPtr handle)
        {
            return Utilities.IsZero(handle);
        }

        #endregion // Native Helpers

        #region String and URL Helpers

        /// <summary>
        /// ToLower applies the current culture's casing rules. A null value throws
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerString(object value)
        {
            return ((string)value).ToLower();
        }

        /// <summary>
        /// String != compares characters ordinally, not references. Two distinct strings with the
        /// same text are equal, so this returns false, and null against "" returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringNotEquals(object left, object right)
        {
            return (string)left != (string)right;
        }

        /// <summary>
        /// OriginalString is the exact text the Uri was built from, not its normalized form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOriginalString(object url)
        {
            return ((Uri)url).OriginalString;
        }

        /// <summary>
        /// string.Concat treats a null argument as empty, so Concat(null, "x") gives "x".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateWebUrl(object url)
        {
            return WebURL.Create((string)url);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetScheme(object url)
        {
            return ((Uri)url).Scheme;
        }

        /// <summary>
        /// A null oldValue throws ArgumentNullException and an empty one throws ArgumentException,
        /// while a null newValue deletes each match. For example, "a-b-c" with "-" and "/" gives
        /// "a/b/c".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReplaceString(object value, object oldValue, object newValue)
        {
            return ((string)value).Replace((string)oldValue, (string)newValue);
        }

        #endregion // String and URL Helpers

        #region Listeners

        /// <summary>
        /// Dispatches one event for one listener through the static WebViewListener.FireEvent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FireListenerEvent(object listener, object args)
        {
            WebViewListener.FireEvent((IWebViewListener)listener, (IWebViewEventArgs)args);
        }

        /// <summary>
        /// Runs the Action synchronously on the calling thread. Any exception it throws propagates
        /// to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeAction(object action)
        {
            ((Action)action).Invoke();
        }

        /// <summary>
        /// Each Clear helper empties a dictionary whose exact key and value types must match the
        /// cast, here Dictionary&lt;string, Action&gt;. Clear removes all entries in one call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearActionMap(object map)
        {
            ((Dictionary<string, Action>)map).Clear();
        }

        /// <summary>
        /// Adds to the static WebViewListener registry. RemoveViewListener below takes the listener
        /// out of it again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddViewListener(object listener)
        {
            WebViewListener.AddListener((IWebViewListener)listener);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveViewListener(object listener)
        {
            WebViewListener.RemoveListener((IWebViewListener)listener);
        }

        /// <summary>
        /// Removes from JSMethodHandler, a separate registry from WebViewListener.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveJSMethodListener(object listener)
        {
            JSMethodHandler.RemoveListener((IWebViewListener)listener);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearServiceMap(object map)
        {
            ((Dictionary<Type, object>)map).Clear();
        }

        /// <summary>
        /// Disposes the interceptor passed in. The helper leaves no reference to it behind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeNavigationInterceptor(object interceptor)
        {
            ((NavigationInterceptor)interceptor).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeJavascriptHelper(object helper)
        {
            ((JavascriptHelper)helper).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearIdStringMap(object map)
        {
            ((Dictionary<uint, string>)map).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearJSFunctionMap(object map)
        {
            ((Dictionary<string, JSFunctionDelegate>)map).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearFileRequestMap(object map)
        {
            ((Dictionary<FileRequest, JSObject>)map).Clear();
        }

        /// <summary>
        /// Returns the static EventListeners collection as object. RemoveEventListener and
        /// RemoveEventListenerByHandle take it back as a JSEventListenerCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEventListeners()
        {
            return WebViewListener.EventListeners;
        }

        /// <summary>
        /// Removes by a raw IntPtr. RemoveEventListenerByHandle below passes a NativeHandle
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveEventListener(object listeners, IntPtr handle)
        {
            ((JSEventListenerCollection)listeners).Remove(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearWindowOpenSpecsMap(object map)
        {
            ((Dictionary<int, JSWindowOpenSpecs>)map).Clear();
        }

        /// <summary>
        /// Asks the internal view to set up its JS method lists; the view must implement
        /// IWebViewInternal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallInitializeJSMethodLists(object view)
        {
            ((IWebViewInternal)view).InitializeJSMethodLists();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveEventListenerByHandle(object listeners, NativeHandle handle)
        {
            ((JSEventListenerCollection)listeners).Remove(handle);
        }

        #endregion // Listeners
    }
}
