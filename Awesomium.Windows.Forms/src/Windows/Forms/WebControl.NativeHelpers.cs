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
        /// Every helper here is marked NoInlining so it keeps its own stack frame. Each one takes
        /// loosely typed arguments, usually object, and casts them to the expected type inside, so
        /// passing the wrong type throws InvalidCastException at the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedFiles(object e)
        {
            // The argument must be a FileDialogEventArgs. A null argument throws
            // NullReferenceException when SelectedFiles is read.
            return ((FileDialogEventArgs)e).SelectedFiles;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeDidChooseDownloadPath(HandleRef e, int m, object o)
        {
            // The chosen path reaches the engine as a string. The int is the download identifier
            // the engine supplied, and it must match the one given to the cancel call for the same
            // download.
            Awesomium.Core.NativeMethods.WebView_DidChooseDownloadPath(e, m, (string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeDidCancelDownload(HandleRef e, int m)
        {
            // Tells the engine the download with identifier m will not go ahead. The identifier
            // must come from the engine's own download request.
            Awesomium.Core.NativeMethods.WebView_DidCancelDownload(e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint GetRemoteId(object e)
        {
            // The remote id identifies the engine-side object that the managed JSObject stands
            // for. Together with a method name, it forms the key built by CreateMethodKey.
            return ((JSObject)e).RemoteId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateMethodKey(uint e, object m)
        {
            // The method name is cast to string, so callers must pass a string or null. Any other
            // type throws InvalidCastException.
            return JSObject.CreateMethodKey(e, (string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static JSObjectType GetJSObjectType(object e)
        {
            return ((JSObject)e).Type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMethodName(object e)
        {
            return ((JavascriptMethodEventArgs)e).MethodName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsSynchronousJSContext(object e, bool m)
        {
            ((IWebViewInternal)e).IsSynchronousJSContext = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SelectionNotEqual(Selection e, Selection m)
        {
            // Uses Selection's own inequality operator, so the outcome follows whatever equality
            // Selection defines and not reference identity.
            return e != m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAbsoluteUri(object e)
        {
            return ((Uri)e).AbsoluteUri;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CoreCreateWebView(int e, int m, object o)
        {
            // The session argument is cast to WebSession. A null reference passes through the cast
            // unchanged, and how it is then handled is decided by WebCore.CreateWebView.
            return WebCore.CreateWebView(e, m, (WebSession)o);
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object e, object m)
        {
            // The second argument must be an object array, since it fills the format placeholders.
            // A placeholder index beyond its length throws FormatException.
            return string.Format((string)e, (object[])m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogException(object e)
        {
            AweDebug.LogException((Exception)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindParentForm(object e)
        {
            // FindForm returns null when the control has no Form among its parents. Callers must
            // check for null before reading WindowState.
            return ((Control)e).FindForm();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FormWindowState GetWindowState(object e)
        {
            // Throws NullReferenceException if given the null that FindParentForm returns for a
            // control with no hosting form.
            return ((Form)e).WindowState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetComponentService(object e, Type m)
        {
            // Casts to WebControl, so this only works on instances of this control or a type
            // derived from it.
            return ((WebControl)e).GetService(m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TypeEquals(Type e, Type m)
        {
            return e == m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UriNotEqual(object e, object m)
        {
            // Uri's != operator compares URIs by value, not by reference.
            return (Uri)e != (Uri)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetHomeUrl()
        {
            return WebCore.HomeURL;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }

        /// <summary>
        /// The Encoding is passed in rather than fixed. Together with GetUtf8Encoding and ToBase64,
        /// this lets text be turned into bytes and then into Base64; for example, "ab" in UTF-8 is
        /// 0x61 0x62, which encodes to "YWI=".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEncodedBytes(object e, object m)
        {
            return ((Encoding)e).GetBytes((string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64(object e)
        {
            // The output length is always a multiple of four, padded with '='. An empty array
            // gives an empty string.
            return Convert.ToBase64String((byte[])e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UrlHasErrors(object e)
        {
            return ((WebURL)e).HasErrors;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeGoForward(HandleRef e)
        {
            Awesomium.Core.NativeMethods.WebView_GoForward(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeGoToHistoryOffset(HandleRef e, int m)
        {
            // The offset is relative to the current history entry, so negative values move back
            // and positive values move forward.
            Awesomium.Core.NativeMethods.WebView_GoToHistoryOffset(e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeReload(HandleRef e, bool m)
        {
            // The bool is passed straight through to the engine's reload call.
            Awesomium.Core.NativeMethods.WebView_Reload(e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NativeCanGoForward(HandleRef e)
        {
            return Awesomium.Core.NativeMethods.WebView_CanGoForward(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NativeGetLastError(HandleRef e)
        {
            // The raw int returned by the engine is passed through without being mapped to any
            // managed error type.
            return Awesomium.Core.NativeMethods.WebView_last_error(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsInSyncMessageDispatcher(object e)
        {
            return ((IWebViewInternal)e).IsInSyncMessageDispatcher;
        }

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

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr NativeCreateGlobalJavascriptObject(HandleRef e, object m)
        {
            // Returns a raw native pointer to the new global object. Callers own that pointer and
            // must check it against IntPtr.Zero.
            return Awesomium.Core.NativeMethods.WebView_CreateGlobalJavascriptObject(e, (string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsUndefinedValue(object e)
        {
            return ((JSValue)e).IsUndefined;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToJSObject(object e)
        {
            // Runs JSValue's explicit conversion to JSObject. A null argument fails at the
            // unboxing cast to JSValue.
            return (JSObject)(JSValue)e;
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
        internal static bool GetIsSynchronousJSContext(object e)
        {
            return ((IWebViewInternal)e).IsSynchronousJSContext;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QuerySyncMessageDispatcherContext(object e)
        {
            return ((IWebViewInternal)e).GetSyncMessageDispatcherContext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr NativeExecuteJavascriptWithResult(HandleRef e, object m, object o)
        {
            // Returns a native pointer to the script result. The first string is the script and
            // the second is the frame path, both passed to the engine as given.
            return Awesomium.Core.NativeMethods.WebView_ExecuteJavascriptWithResult(e, (string)m, (string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeRedo(HandleRef e)
        {
            Awesomium.Core.NativeMethods.WebView_Redo(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeCut(HandleRef e)
        {
            Awesomium.Core.NativeMethods.WebView_Cut(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClipboardText(object e)
        {
            // Clipboard.SetText must run on an STA thread. It throws ArgumentNullException for
            // null text and ArgumentException for empty text.
            Clipboard.SetText((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeCopyImageAt(HandleRef e, int m, int o)
        {
            // The coordinates select which image on the page is copied. Callers take them from
            // LastInputPoint.
            Awesomium.Core.NativeMethods.WebView_CopyImageAt(e, m, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InvokeDownload(object e, int m, int o)
        {
            // The bool returned by the delegate's Download method is passed back to the caller
            // unchanged.
            return ((JIFDelegate)e).Download(m, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AweRect GetLastInputPoint(object e)
        {
            return ((IWebViewInternal)e).LastInputPoint;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativePaste(HandleRef e)
        {
            Awesomium.Core.NativeMethods.WebView_Paste(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeSelectAll(HandleRef e)
        {
            Awesomium.Core.NativeMethods.WebView_SelectAll(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object e)
        {
            // Directory.Exists returns false, and never throws, for null, empty or malformed
            // paths.
            return Directory.Exists((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeZoomIn(HandleRef e)
        {
            Awesomium.Core.NativeMethods.WebView_ZoomIn(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeResetZoom(HandleRef e)
        {
            Awesomium.Core.NativeMethods.WebView_ResetZoom(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void HidePopupOf(object e, bool m)
        {
            ((IWebViewInternal)e).HidePopup(m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUserClosedPopup(object e, bool m)
        {
            ((IWebViewInternal)e).UserClosedPopup = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AweRect GetOpenPopupBounds(object e)
        {
            // The rectangle is compared with RectNotEqual, which uses AweRect's own != operator.
            return ((IWebViewInternal)e).OpenPopupBounds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RectNotEqual(AweRect e, AweRect m)
        {
            return e != m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QueryComponentService(object e, Type m)
        {
            return ((WebControl)e).GetService(m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAttributeEnumerator(object e)
        {
            // Returns a non-generic IEnumerator, meant to be stepped through with MoveNext. Items
            // have to be cast to Attribute by the caller.
            return ((AttributeCollection)e).GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringContains(object e, object m)
        {
            return ((string)e).Contains((string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDesignerType(object e)
        {
            // The argument must be a DynamicDesignerAttribute. A plain DesignerAttribute fails the
            // cast.
            return ((DynamicDesignerAttribute)e).DesignerType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNext(object e)
        {
            return ((IEnumerator)e).MoveNext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AttributeListToArray(object e)
        {
            // The list is copied into a new array, so later changes to the list do not affect what
            // this returns.
            return ((List<Attribute>)e).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetClassNameOf(object e, bool m)
        {
            // For this and the other TypeDescriptor lookups below, the bool is noCustomTypeDesc.
            // Passing true skips this control's own ICustomTypeDescriptor implementation, which
            // avoids the lookup calling back into itself.
            return TypeDescriptor.GetClassName(e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConverterOf(object e, bool m)
        {
            return TypeDescriptor.GetConverter(e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultEventOf(object e, bool m)
        {
            return TypeDescriptor.GetDefaultEvent(e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEditorOf(object e, Type m, bool o)
        {
            return TypeDescriptor.GetEditor(e, m, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFilteredEventsOf(object e, object m, bool o)
        {
            // The attribute array filters the result. A null array returns all events.
            return TypeDescriptor.GetEvents(e, (Attribute[])m, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEventsOf(object e, bool m)
        {
            return TypeDescriptor.GetEvents(e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFilteredPropertiesOf(object e, object m, bool o)
        {
            return TypeDescriptor.GetProperties(e, (Attribute[])m, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDescriptorProperties(object e, object m)
        {
            // Dispatches through ICustomTypeDescriptor, so custom descriptors take part in the
            // lookup, unlike the noCustomTypeDesc=true calls above.
            return ((ICustomTypeDescriptor)e).GetProperties((Attribute[])m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseProcessCreated(object e, object m)
        {
            ((WebControl)e).OnProcessCreated((WebViewEventArgs)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NativeGetTitle(HandleRef e)
        {
            return Awesomium.Core.NativeMethods.WebView_title(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object e, object m)
        {
            // String == compares by value. Two nulls are equal, and null is never equal to an
            // empty string.
            return (string)e == (string)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NativeIsLoading(HandleRef e)
        {
            return Awesomium.Core.NativeMethods.WebView_IsLoading(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SelectionEquals(Selection e, Selection m)
        {
            return e == m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NativeGetProcessId(HandleRef e)
        {
            return Awesomium.Core.NativeMethods.WebView_process_id(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NativeGetRoutingId(HandleRef e)
        {
            return Awesomium.Core.NativeMethods.WebView_routing_id(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetViewId(int e, int m)
        {
            // Builds a single view identifier from the process id and the routing id read from the
            // engine.
            return Utilities.GetViewId(e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr NativeGetProcessHandle(HandleRef e)
        {
            // Returns the engine's native handle for the process as-is. This wrapper does not
            // close it.
            return Awesomium.Core.NativeMethods.WebView_process_handle(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeComponent(object e)
        {
            ((Component)e).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ProcessHasExited(object e)
        {
            // HasExited throws InvalidOperationException if the Process object is not associated
            // with a process.
            return ((Process)e).HasExited;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProcessById(int e)
        {
            // Throws ArgumentException when no process with that id is running, for example after
            // it has already exited.
            return Process.GetProcessById(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendText(object e, object m)
        {
            return ((StringBuilder)e).Append((string)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DateTimeEquals(DateTime e, DateTime m)
        {
            // DateTime == compares only Ticks, so two values with different Kind but the same
            // ticks count as equal.
            return e == m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeSetTransparent(HandleRef e, bool m)
        {
            Awesomium.Core.NativeMethods.WebView_SetTransparent(e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NativeIsTransparent(HandleRef e)
        {
            return Awesomium.Core.NativeMethods.WebView_IsTransparent(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NativeGetUrl(HandleRef e)
        {
            return Awesomium.Core.NativeMethods.WebView_url(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NativeGetSyncMessageTimeout(HandleRef e)
        {
            return Awesomium.Core.NativeMethods.WebView_sync_message_timeout(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NativeGetZoom(HandleRef e)
        {
            // The zoom is read as an int percentage. Invalid zoom values are reported with the
            // message from GetInvalidZoomMessage.
            return Awesomium.Core.NativeMethods.WebView_GetZoom(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInvalidZoomMessage()
        {
            return CoreResources.ERR_InvalidZoom;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CoerceWebSession(object e)
        {
            // Leaves the choice of session for the view to WebCore.
            return WebCore.CoerceWebSession((IWebViewInternal)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HandleNotEqual(IntPtr e, IntPtr m)
        {
            // An IntPtr comparison, typically used to test a native handle against IntPtr.Zero or
            // a previous handle.
            return e != m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSessionSetByProvider(object e)
        {
            return ((WebSession)e).IsSetByProvider;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr NativeGetParentWindow(HandleRef e)
        {
            return Awesomium.Core.NativeMethods.WebView_parent_window(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativeSetParentWindow(HandleRef e, IntPtr m)
        {
            // Re-parents the engine's native window to the handle given. Passing IntPtr.Zero
            // leaves it without a parent.
            Awesomium.Core.NativeMethods.WebView_set_parent_window(e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroyTemporaryWindow(IntPtr e)
        {
            // Takes a handle created by Utilities. Once it is destroyed, the handle must not be
            // used or passed to NativeSetParentWindow.
            Utilities.DestroyTemporaryWindow(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HandleEquals(IntPtr e, IntPtr m)
        {
            return e == m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr NativeGetWindow(HandleRef e)
        {
            return Awesomium.Core.NativeMethods.WebView_window(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NativePauseRendering(HandleRef e)
        {
            // Rendering stays paused until the engine is told to resume it.
            Awesomium.Core.NativeMethods.WebView_PauseRendering(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ProcessPriorityClass GetPriorityClass(object e)
        {
            // Reading PriorityClass throws InvalidOperationException once the process has exited,
            // and Win32Exception if access to the process is denied.
            return ((Process)e).PriorityClass;
        }
    }
}
