/*
 * Collects small static helpers on the WebControl partial class, each forwarding a single call to
 * one of these: the engine's native WebView functions through a HandleRef, WebCore or
 * CoreResources, the IWebViewInternal interface, or .NET APIs such as TypeDescriptor, Process,
 * Encoding and Clipboard. Most take and return object and cast inside, so a wrong runtime type
 * surfaces as InvalidCastException within the helper rather than at the caller. Every helper is
 * marked NoInlining, so the JIT keeps each as a separate call with its own stack frame. No fields
 * or shared state live here; ordering needs come only from the wrapped APIs.
 */
namespace Awesomium.Windows.Forms
{
    using System;
    using Awesomium.Core;
    using System.Text;
    using Awesomium.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a Windows Forms control that wraps an Awesomium web-view.
    /// </summary>
    public partial class WebControl : Control, IWebViewListener, IWebViewInternal, IWebView, IDisposable, IServiceProvider, ISynchronizeInvoke, ICustomTypeDescriptor, INotifyPropertyChanged
    {
        /// <summary>
        /// Casting to FileDialogEventArgs throws InvalidCastException for any other argument type,
        /// while a null argument casts without error and then throws NullReferenceException when
        /// SelectedFiles is read. The same cast-then-read failure modes hold for every object-typed
        /// helper below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedFiles(object e)
        {
            return ((FileDialogEventArgs)e).SelectedFiles;
        }

        /// <summary>
        /// Reports a chosen path for a download id, the counterpart of NativeDidCancelDownload,
        /// which declines it instead. The HandleRef keeps its wrapper object from being collected
        /// until the native call returns, as for every Native helper here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeDidChooseDownloadPath(HandleRef view, int downloadId, object path)
        {
            Awesomium.Core.NativeMethods.WebView_DidChooseDownloadPath(view, downloadId, (string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeDidCancelDownload(HandleRef view, int downloadId)
        {
            // Tells the engine the download with identifier downloadId will not go ahead. The identifier
            // must come from the engine's own download request.
            Awesomium.Core.NativeMethods.WebView_DidCancelDownload(view, downloadId);
        }

        /// <summary>
        /// Reads the id a JSObject carries; CreateMethodKey below takes such an id together with a
        /// method name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint GetRemoteId(object jsObject)
        {
            return ((JSObject)jsObject).RemoteId;
        }

        /// <summary>
        /// Delegates to JSObject.CreateMethodKey and hands the key back as object, so callers can
        /// store or compare it without knowing its type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateMethodKey(uint remoteId, object methodName)
        {
            return JSObject.CreateMethodKey(remoteId, (string)methodName);
        }

        /// <summary>
        /// Reads the Type property of the JSObject; the cast fails for plain JSValue or other
        /// objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static JSObjectType GetJSObjectType(object jsObject)
        {
            return ((JSObject)jsObject).Type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMethodName(object e)
        {
            return ((JavascriptMethodEventArgs)e).MethodName;
        }

        /// <summary>
        /// Writes through IWebViewInternal, so any view implementing that interface works, not only
        /// a WebControl; GetIsSynchronousJSContext reads the same property back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsSynchronousJSContext(object view, bool value)
        {
            ((IWebViewInternal)view).IsSynchronousJSContext = value;
        }

        /// <summary>
        /// Relies on the != operator Selection itself defines, so the result follows that type's
        /// comparison rules; SelectionEquals is the matching == form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SelectionNotEqual(Selection left, Selection right)
        {
            return left != right;
        }

        /// <summary>
        /// Uri.AbsoluteUri throws InvalidOperationException when the Uri is relative, so only
        /// absolute Uri instances should reach this helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAbsoluteUri(object url)
        {
            return ((Uri)url).AbsoluteUri;
        }

        /// <summary>
        /// Width and height pass straight to WebCore.CreateWebView; the session is cast to
        /// WebSession first, so an unsuitable argument fails before the engine is touched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CoreCreateWebView(int width, int height, object session)
        {
            return WebCore.CreateWebView(width, height, (WebSession)session);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpecialDataSourceUrl()
        {
            return CoreResources.URL_SpecialDataSource;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebConfig GetConfiguration()
        {
            return WebCore.Configuration;
        }

        /// <summary>
        /// Example: format "{0} of {1}" with args {3, 10} gives "3 of 10". A null args array throws
        /// ArgumentNullException, and a placeholder index at or beyond the array length throws
        /// FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object args)
        {
            return string.Format((string)format, (object[])args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogException(object exception)
        {
            AweDebug.LogException((Exception)exception);
        }

        /// <summary>
        /// FindForm walks up the parent chain and returns null when the control is not hosted on a
        /// Form; handing that null to GetWindowState would then throw NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindParentForm(object control)
        {
            return ((Control)control).FindForm();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FormWindowState GetWindowState(object form)
        {
            return ((Form)form).WindowState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetComponentService(object control, Type serviceType)
        {
            return ((WebControl)control).GetService(serviceType);
        }

        /// <summary>
        /// Type's == operator asks whether both describe the same type, not whether one is
        /// assignable to the other, so a derived type compared with its base gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TypeEquals(Type left, Type right)
        {
            return left == right;
        }

        /// <summary>
        /// Uri's != compares the addresses rather than the instances, so two separate Uri objects
        /// for the same address give false here. Two nulls give false; null against a Uri gives
        /// true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UriNotEqual(object left, object right)
        {
            return (Uri)left != (Uri)right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetHomeUrl()
        {
            return WebCore.HomeURL;
        }

        /// <summary>
        /// Encoding.UTF8 is a shared instance, and its GetBytes never writes a byte-order mark, so
        /// encoded output holds only the text's own bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }

        /// <summary>
        /// Together with GetUtf8Encoding and ToBase64 this forms a text-to-Base64 chain: "abc"
        /// becomes three UTF-8 bytes, then "YWJj". A null text throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEncodedBytes(object encoding, object text)
        {
            return ((Encoding)encoding).GetBytes((string)text);
        }

        /// <summary>
        /// Base64 yields four characters for every three bytes, padded with '=': four input bytes
        /// give eight characters ending in "==". A null array throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64(object bytes)
        {
            return Convert.ToBase64String((byte[])bytes);
        }

        /// <summary>
        /// Reads HasErrors on a WebURL; a System.Uri or string argument fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UrlHasErrors(object url)
        {
            return ((WebURL)url).HasErrors;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeGoForward(HandleRef view)
        {
            Awesomium.Core.NativeMethods.WebView_GoForward(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeGoToHistoryOffset(HandleRef view, int offset)
        {
            Awesomium.Core.NativeMethods.WebView_GoToHistoryOffset(view, offset);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeReload(HandleRef view, bool ignoreCache)
        {
            Awesomium.Core.NativeMethods.WebView_Reload(view, ignoreCache);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NativeCanGoForward(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_CanGoForward(view);
        }

        /// <summary>
        /// Hands back the engine's last error as a raw int; any mapping to an error enum is left to
        /// the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NativeGetLastError(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_last_error(view);
        }

        /// <summary>
        /// With GetIsSynchronousJSContext and QuerySyncMessageDispatcherContext, this exposes the
        /// view's synchronous message-dispatch state through IWebViewInternal to callers holding
        /// only object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsInSyncMessageDispatcher(object view)
        {
            return ((IWebViewInternal)view).IsInSyncMessageDispatcher;
        }

        /// <summary>
        /// These resource getters return their message unformatted; FormatString can be used
        /// afterwards to fill any placeholders the text contains.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetJSDisabledMessage()
        {
            return CoreResources.ERR_JSDisabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInvalidJSSynchInvokeMessage()
        {
            return CoreResources.ERR_InvalidJSSynchInvoke;
        }

        /// <summary>
        /// The name is cast to string before the native call; the returned IntPtr is a raw native
        /// pointer that this helper neither wraps nor releases.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr NativeCreateGlobalJavascriptObject(HandleRef view, object objectName)
        {
            return Awesomium.Core.NativeMethods.WebView_CreateGlobalJavascriptObject(view, (string)objectName);
        }

        /// <summary>
        /// The argument must hold a JSValue; IsUndefined is read from it directly, with no
        /// conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsUndefinedValue(object value)
        {
            return ((JSValue)value).IsUndefined;
        }

        /// <summary>
        /// Two casts apply in turn: first the object is cast to JSValue, then JSValue's conversion
        /// to JSObject runs. If the runtime type does not suit the first cast, InvalidCastException
        /// occurs before any conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToJSObject(object value)
        {
            return (JSObject)(JSValue)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetJSObjectTimeoutMessage()
        {
            return CoreResources.ERR_JSObjectTimeout;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInvalidJSExecutionMessage()
        {
            return CoreResources.ERR_InvalidJSExecution;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInvalidSynchInvokeMessage()
        {
            return CoreResources.ERR_InvalidSynchInvoke;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsSynchronousJSContext(object view)
        {
            return ((IWebViewInternal)view).IsSynchronousJSContext;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QuerySyncMessageDispatcherContext(object view)
        {
            return ((IWebViewInternal)view).GetSyncMessageDispatcherContext();
        }

        /// <summary>
        /// Script and frame path are both cast to string, and the IntPtr result comes back
        /// unwrapped, as with NativeCreateGlobalJavascriptObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr NativeExecuteJavascriptWithResult(HandleRef view, object script, object framePath)
        {
            return Awesomium.Core.NativeMethods.WebView_ExecuteJavascriptWithResult(view, (string)script, (string)framePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeRedo(HandleRef view)
        {
            Awesomium.Core.NativeMethods.WebView_Redo(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeCut(HandleRef view)
        {
            Awesomium.Core.NativeMethods.WebView_Cut(view);
        }

        /// <summary>
        /// Clipboard.SetText throws ArgumentNullException for null or empty text. It also needs the
        /// calling thread to be in single-threaded apartment mode, or ThreadStateException is
        /// thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClipboardText(object text)
        {
            Clipboard.SetText((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeCopyImageAt(HandleRef view, int x, int y)
        {
            Awesomium.Core.NativeMethods.WebView_CopyImageAt(view, x, y);
        }

        /// <summary>
        /// Returns whatever the delegate's Download method reports for the point (x, y); any other
        /// argument type fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InvokeDownload(object jifDelegate, int x, int y)
        {
            return ((JIFDelegate)jifDelegate).Download(x, y);
        }

        /// <summary>
        /// The point comes back as an AweRect, the same type OpenPopupBounds uses, so RectNotEqual
        /// can compare values from either source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AweRect GetLastInputPoint(object view)
        {
            return ((IWebViewInternal)view).LastInputPoint;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativePaste(HandleRef view)
        {
            Awesomium.Core.NativeMethods.WebView_Paste(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeSelectAll(HandleRef view)
        {
            Awesomium.Core.NativeMethods.WebView_SelectAll(view);
        }

        /// <summary>
        /// Directory.Exists does not throw for bad input: null, malformed paths, paths naming a
        /// file, and paths the caller cannot read all give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeZoomIn(HandleRef view)
        {
            Awesomium.Core.NativeMethods.WebView_ZoomIn(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeResetZoom(HandleRef view)
        {
            Awesomium.Core.NativeMethods.WebView_ResetZoom(view);
        }

        /// <summary>
        /// The cancel flag passes unchanged to HidePopup; SetUserClosedPopup below likewise acts
        /// through IWebViewInternal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void HidePopupOf(object view, bool cancel)
        {
            ((IWebViewInternal)view).HidePopup(cancel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUserClosedPopup(object view, bool value)
        {
            ((IWebViewInternal)view).UserClosedPopup = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AweRect GetOpenPopupBounds(object view)
        {
            return ((IWebViewInternal)view).OpenPopupBounds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RectNotEqual(AweRect left, AweRect right)
        {
            return left != right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QueryComponentService(object control, Type serviceType)
        {
            return ((WebControl)control).GetService(serviceType);
        }

        /// <summary>
        /// The returned enumerator starts before the first attribute, so MoveNext must be called
        /// once before Current is read; MoveNext returns false after the last attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAttributeEnumerator(object attributes)
        {
            return ((AttributeCollection)attributes).GetEnumerator();
        }

        /// <summary>
        /// String.Contains is ordinal and case-sensitive, so "Designer" does not match "designer";
        /// a null value throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringContains(object text, object value)
        {
            return ((string)text).Contains((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDesignerType(object attribute)
        {
            return ((DynamicDesignerAttribute)attribute).DesignerType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNext(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// ToArray copies into a new array, so later changes to the list do not reach the returned
        /// array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AttributeListToArray(object list)
        {
            return ((List<Attribute>)list).ToArray();
        }

        /// <summary>
        /// With noCustomTypeDesc true, TypeDescriptor ignores the component's own
        /// ICustomTypeDescriptor. Because WebControl implements that interface, passing true from
        /// its own descriptor members avoids calling back into them. The flag means the same in the
        /// TypeDescriptor helpers below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetClassNameOf(object component, bool noCustomTypeDesc)
        {
            return TypeDescriptor.GetClassName(component, noCustomTypeDesc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConverterOf(object component, bool noCustomTypeDesc)
        {
            return TypeDescriptor.GetConverter(component, noCustomTypeDesc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultEventOf(object component, bool noCustomTypeDesc)
        {
            return TypeDescriptor.GetDefaultEvent(component, noCustomTypeDesc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEditorOf(object component, Type editorBaseType, bool noCustomTypeDesc)
        {
            return TypeDescriptor.GetEditor(component, editorBaseType, noCustomTypeDesc);
        }

        /// <summary>
        /// The attributes must be an Attribute array; TypeDescriptor keeps only events carrying
        /// matching attributes, whereas GetEventsOf below applies no filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFilteredEventsOf(object component, object attributes, bool noCustomTypeDesc)
        {
            return TypeDescriptor.GetEvents(component, (Attribute[])attributes, noCustomTypeDesc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEventsOf(object component, bool noCustomTypeDesc)
        {
            return TypeDescriptor.GetEvents(component, noCustomTypeDesc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFilteredPropertiesOf(object component, object attributes, bool noCustomTypeDesc)
        {
            return TypeDescriptor.GetProperties(component, (Attribute[])attributes, noCustomTypeDesc);
        }

        /// <summary>
        /// Unlike the TypeDescriptor helpers, this calls GetProperties on the descriptor itself, so
        /// that object's own ICustomTypeDescriptor code runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDescriptorProperties(object descriptor, object attributes)
        {
            return ((ICustomTypeDescriptor)descriptor).GetProperties((Attribute[])attributes);
        }

        /// <summary>
        /// Raises the event through the control's OnProcessCreated; args must be WebViewEventArgs
        /// or the cast fails first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseProcessCreated(object control, object args)
        {
            ((WebControl)control).OnProcessCreated((WebViewEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NativeGetTitle(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_title(view);
        }

        /// <summary>
        /// String == compares contents ordinally, so equal text in different instances gives true;
        /// two nulls are equal, and null against any string gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object left, object right)
        {
            return (string)left == (string)right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NativeIsLoading(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_IsLoading(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SelectionEquals(Selection left, Selection right)
        {
            return left == right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NativeGetProcessId(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_process_id(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NativeGetRoutingId(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_routing_id(view);
        }

        /// <summary>
        /// Meant to combine the ids from NativeGetProcessId and NativeGetRoutingId; how they are
        /// combined is left to Utilities.GetViewId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetViewId(int processId, int routingId)
        {
            return Utilities.GetViewId(processId, routingId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr NativeGetProcessHandle(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_process_handle(view);
        }

        /// <summary>
        /// The argument must derive from Component, and its Dispose runs synchronously within this
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeComponent(object component)
        {
            ((Component)component).Dispose();
        }

        /// <summary>
        /// HasExited throws InvalidOperationException when no process is associated with the
        /// object, and can throw Win32Exception when the system will not give access to the
        /// process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ProcessHasExited(object process)
        {
            return ((Process)process).HasExited;
        }

        /// <summary>
        /// GetProcessById throws ArgumentException when no process with that id is running, so an
        /// id read earlier may already be stale by the time this runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProcessById(int processId)
        {
            return Process.GetProcessById(processId);
        }

        /// <summary>
        /// Append returns the same StringBuilder it was called on, so the result can feed straight
        /// into another AppendText call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendText(object builder, object text)
        {
            return ((StringBuilder)builder).Append((string)text);
        }

        /// <summary>
        /// DateTime == compares only Ticks and ignores Kind, so a UTC value and a local value with
        /// equal ticks count as equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DateTimeEquals(DateTime left, DateTime right)
        {
            return left == right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeSetTransparent(HandleRef view, bool transparent)
        {
            Awesomium.Core.NativeMethods.WebView_SetTransparent(view, transparent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NativeIsTransparent(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_IsTransparent(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NativeGetUrl(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_url(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NativeGetSyncMessageTimeout(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_sync_message_timeout(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NativeGetZoom(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_GetZoom(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInvalidZoomMessage()
        {
            return CoreResources.ERR_InvalidZoom;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CoerceWebSession(object view)
        {
            return WebCore.CoerceWebSession((IWebViewInternal)view);
        }

        /// <summary>
        /// IntPtr comparison looks only at the pointer values, never at what they point to;
        /// HandleEquals is the matching == form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HandleNotEqual(IntPtr left, IntPtr right)
        {
            return left != right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSessionSetByProvider(object session)
        {
            return ((WebSession)session).IsSetByProvider;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr NativeGetParentWindow(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_parent_window(view);
        }

        /// <summary>
        /// The window handle is passed to the engine as given; nothing here checks that it names a
        /// live window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeSetParentWindow(HandleRef view, IntPtr parentWindow)
        {
            Awesomium.Core.NativeMethods.WebView_set_parent_window(view, parentWindow);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroyTemporaryWindow(IntPtr window)
        {
            Utilities.DestroyTemporaryWindow(window);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HandleEquals(IntPtr left, IntPtr right)
        {
            return left == right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr NativeGetWindow(HandleRef view)
        {
            return Awesomium.Core.NativeMethods.WebView_window(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativePauseRendering(HandleRef view)
        {
            Awesomium.Core.NativeMethods.WebView_PauseRendering(view);
        }

        /// <summary>
        /// PriorityClass throws InvalidOperationException once the process has exited, so checking
        /// ProcessHasExited first narrows that case, though the process can still exit between the
        /// two calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ProcessPriorityClass GetPriorityClass(object process)
        {
            return ((Process)process).PriorityClass;
        }
    }
}
