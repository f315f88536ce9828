/*
 * Gives the rest of the assembly internal static forwarders into WebCore: raising its events,
 * queueing work items, clearing its view, handle, URI and object maps, reaching native view
 * models, and reading resources, settings and stack-trace details. Most forwarders take Object and
 * cast it back to one concrete type before making a single call, so an argument of the wrong type
 * fails with InvalidCastException at the cast. Every member is marked NoInlining, which keeps each
 * forwarder from being inlined into its callers, so it stays its own call frame. The nested
 * DelayedWorkState holds a work item and its delay count so that queueing can happen later through
 * Run.
 */
namespace Awesomium.Core
{
    using System;
    using System.Threading;
    using Awesomium.Core.Data;
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// Contains static members for control and utilization
    /// of the core system.
    /// </summary>
    public static partial class WebCore
    {
        /// <summary>
        /// Queues the specified work item after the given number of delay steps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void QueueWorkDelayed(Object work, Int32 delaySteps) => QueueWork((WebCoreAsyncResult)work, delaySteps);

        /// <summary>
        /// Raising the crash event needs an Exception, so a caller passing any other non-null
        /// object gets InvalidCastException before OnCrashed runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeCrashed(Object exception) => OnCrashed((Exception)exception);

        /// <summary>
        /// The argument must be a CoreShutdownEventArgs, and it is handed unchanged to
        /// OnShuttingDown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeShutdown(Object args) => OnShuttingDown((CoreShutdownEventArgs)args);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeError(Object exception) => OnError((Exception)exception);

        /// <summary>
        /// This forwarder takes no argument, so unlike its neighbours it has no cast that can fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroyUnwrappedViewsDirect() => DestroyUnwrappedViews();

        /// <summary>
        /// Each Clear forwarder casts to the exact generic type. For example, a
        /// Dictionary&lt;Int32, Uri&gt; passed here throws InvalidCastException, and a null map
        /// throws NullReferenceException at Clear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearUploadElements(Object map) => ((Dictionary<Int32, UploadElement[]>)map).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearViewCollection(Object views) => ((WebViewCollection)views).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearViewsByHandle(Object map) => ((Dictionary<IntPtr, IWebView>)map).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearChildViewsByHandle(Object map) => ((Dictionary<IntPtr, ChildWebView>)map).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearUriMap(Object map) => ((Dictionary<Int32, Uri>)map).Clear();

        /// <summary>
        /// The map is keyed by pointer, then by string, down to lists of JSObject. Clear drops only
        /// the outer entries and leaves the inner dictionaries untouched for anyone still holding
        /// them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearJSObjectMap(Object map) => ((Dictionary<IntPtr, Dictionary<String, List<JSObject>>>)map).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearIntList(Object list) => ((List<Int32>)list).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearWorkQueue(Object queue) => ((Queue<WebCoreAsyncResult>)queue).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeViewModel(Object model) => ((NativeViewModel)model).Dispose();

        /// <summary>
        /// Gets the native handle through the static getCPtr helper rather than through an instance
        /// member of the model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NativeHandle GetViewModelHandle(Object model) => NativeViewModel.getCPtr((NativeViewModel)model);

        /// <summary>
        /// Relies on NativeHandle's explicit conversion to IntPtr.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr HandleToPointer(NativeHandle value) => (IntPtr)value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean IsZeroPointer(IntPtr ptr) => Utilities.IsZero(ptr);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySessionPreferences(Object session, WebPreferences preferences) => ApplyPreferencesToSession((WebSession)session, preferences);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ResolveString(Object value) => ResolveStringAsIs((String)value);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetDevToolsScript() => CoreResources.JS_DevTools;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebConfig GetConfiguration() => Configuration;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object IntToString(Int32 value) => Utilities.ToStringFast(value);

        /// <summary>
        /// The preferences object must be the concrete WebPreferencesImpl, because a different
        /// WebPreferences implementation fails the cast. A null script passes the string cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUserScript(Object preferences, Object script) => ((WebPreferencesImpl)preferences).UserScript = (String)script;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean IsViewModelDisposed(Object model) => ((NativeViewModel)model).IsDisposed;

        /// <summary>
        /// The view must implement IWebViewInternal, not just IWebView, which is all that
        /// GetViewType requires.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CoerceSession(Object view) => CoerceWebSession((IWebViewInternal)view);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebViewType GetViewType(Object view) => ((IWebView)view).ViewType;

        /// <summary>
        /// Compares pointer values, so two handles to the same address are equal even if they were
        /// obtained separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean PointersEqual(IntPtr a, IntPtr b) => a == b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyLiveDirect() => VerifyLive();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallClearManagedState() => ClearManagedState();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearPointerList(Object list) => ((List<IntPtr>)list).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetNoLogMessage() => CoreResources.ERR_NoLog;

        /// <summary>
        /// Together with GetStackFrame this walks a StackTrace, whose valid frame indexes run from
        /// 0 to FrameCount minus 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 GetFrameCount(Object trace) => ((StackTrace)trace).FrameCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetStackFrame(Object trace, Int32 index) => ((StackTrace)trace).GetFrame(index);

        /// <summary>
        /// GetFileName returns null and GetFileLineNumber returns 0 when the frame carries no debug
        /// symbol information.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetFrameFileName(Object frame) => ((StackFrame)frame).GetFileName();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 GetFrameLineNumber(Object frame) => ((StackFrame)frame).GetFileLineNumber();

        /// <summary>
        /// Each runtime type has one Type instance, so this is an identity test; for example,
        /// typeof(String) equals "x".GetType().
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean TypesEqual(Type a, Type b) => a == b;

        /// <summary>
        /// Thread.Abort raises ThreadAbortException on the target thread rather than stopping it
        /// synchronously.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AbortThread(Object thread) => ((Thread)thread).Abort();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean GetIsTechnologyUpdateEnabled() => IsTechnologyUpdateEnabled;

        /// <summary>
        /// Uri overloads ==, so this compares address values rather than references. Two separately
        /// parsed equal URIs compare true, and so do two nulls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean UrisEqual(Object a, Object b) => (Uri)a == (Uri)b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean GetIsInitialized() => IsInitialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetCoreNotInitializedMessage() => CoreResources.ERR_CoreNotInitialized;

        /// <summary>
        /// Returns the zero-based position of the first match, or -1 if there is none; for example,
        /// "a=b" with '=' gives 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 IndexOfChar(Object text, Char value) => ((String)text).IndexOf(value);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetInterceptorClient(Object interceptor) => ((ResourceInterceptor)interceptor).Client;

        /// <summary>
        /// The client must implement IResourceInterceptor. A null client passes the cast and goes
        /// to the Client setter as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetInterceptorClient(Object interceptor, Object client) => ((ResourceInterceptor)interceptor).Client = (IResourceInterceptor)client;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReleaseSession(Object session) => ReleaseWebSession(session);

        /// <summary>
        /// Unlike QueueWorkDelayed, this passes no delay count and hands the item to
        /// QueueWorkDirect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void QueueWorkDirectly(Object work) => QueueWorkDirect((WebCoreAsyncResult)work);

        /// <summary>
        /// Pairs a work item with its delay so the enqueue can be deferred. Both fields must be set
        /// before Run, since Run reads them only at that point.
        /// </summary>
        private sealed class DelayedWorkState
        {
            public WebCoreAsyncResult coreAction;
            /// <summary>
            /// Passed through unchanged to EnqueueWithDelay, with no range check here.
            /// </summary>
            public Int32 delaySteps;

            /// <summary>
            /// Routes through the static Queue helper, which casts coreAction back from Object, so
            /// a null coreAction reaches EnqueueWithDelay as null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Run() => Queue(coreAction, delaySteps);

            /// <summary>
            /// Returns true on every call and reads no state.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean AlwaysTrue() => true;

            /// <summary>
            /// Returns false on every call and reads no state.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean AlwaysFalse() => false;

            /// <summary>
            /// Takes Object, so an argument that is not a WebCoreAsyncResult fails at the cast
            /// before EnqueueWithDelay is reached.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void Queue(Object work, Int32 steps) => WebCore.EnqueueWithDelay((WebCoreAsyncResult)work, steps);
        }
    }
}
