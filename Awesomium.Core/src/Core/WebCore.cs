using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Awesomium.Core
{
    #region WebCore

    /// <summary>
    /// Provides static members for controlling the core.
    /// </summary>
    public static partial class WebCore
    {
        #region Methods

        /// <summary>
        /// Every helper here takes and returns object and casts inside, so a caller passing the
        /// wrong type gets an InvalidCastException thrown from inside the helper rather than a
        /// compile error at the call site. NoInlining keeps each helper a separate call frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProcessModules(object process)
        {
            // Reading Modules on a process whose modules cannot be enumerated throws, for example
            // another process of different bitness or one that has exited; the exception surfaces
            // to the caller.
            return ((System.Diagnostics.Process)process).Modules;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCollectionEnumerator(object collection)
        {
            // The argument must derive from ReadOnlyCollectionBase, as the module collection above
            // does; the enumerator is returned untyped and is advanced through MoveNext below.
            return ((ReadOnlyCollectionBase)collection).GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModuleFileName(object module)
        {
            return ((System.Diagnostics.ProcessModule)module).FileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileName(object path)
        {
            // For a path ending in a directory separator this returns an empty string; for a null
            // path it returns null.
            return Path.GetFileName((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLower(object value)
        {
            // ToLower uses the current culture, so results for some letters depend on the thread's
            // culture setting.
            return ((string)value).ToLower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object value, object other)
        {
            // Ordinal, case-sensitive comparison; the instance call throws NullReferenceException
            // when value is null, while other may be null and then yields false.
            return ((string)value).Equals((string)other);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringContains(object value, object part)
        {
            // Throws when part is null; an empty part always yields true.
            return ((string)value).Contains((string)part);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNext(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExecutingAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDirectoryName(object path)
        {
            // Returns null for a root path or a null path, so callers combining the result must
            // handle null.
            return Path.GetDirectoryName((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPackagePathNotFoundMessage()
        {
            return CoreResources.ERR_PackagePathNotFound;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPathRooted(object path)
        {
            // A path such as "\\dir" counts as rooted even though it has no drive letter.
            return Path.IsPathRooted((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePath(object path, object other)
        {
            // When other is rooted, Path.Combine returns other unchanged and the first path is
            // dropped.
            return Path.Combine((string)path, (string)other);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyLocation(object assembly)
        {
            // Location is an empty string for an assembly loaded from a byte array, so a directory
            // derived from it may be empty.
            return ((Assembly)assembly).Location;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path)
        {
            // File.Exists returns false instead of throwing for null, invalid or inaccessible
            // paths, so false does not prove the file is absent.
            return File.Exists((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimEnd(object value, object trimChars)
        {
            // When trimChars is null or empty, TrimEnd removes trailing white space instead.
            return ((string)value).TrimEnd((char[])trimChars);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Concat(object first, object second, object third)
        {
            // String.Concat on objects treats null arguments as empty strings; for example null,
            // "a", "b" gives "ab".
            return String.Concat(first, second, third);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid CreateUuid(Guid namespaceId, object name)
        {
            return UUIDUtilities.Create(namespaceId, (string)name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataPathUsedMessage()
        {
            return CoreResources.ERR_DataPathUsed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void KeepAlive(object value)
        {
            // Marks value as reachable up to this call, so it is not collected while native code
            // still uses it; the call must come after the last native use.
            GC.KeepAlive(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallCheckAccess()
        {
            return CheckAccess();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebCoreUpdateState GetUpdateState()
        {
            return UpdateState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentThread()
        {
            return Thread.CurrentThread;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetManagedThreadId(object thread)
        {
            return ((Thread)thread).ManagedThreadId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetViewCollectionSyncRoot(object views)
        {
            return ((WebViewCollection)views).SyncRoot;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToViewCollection(object views, object view)
        {
            ((WebViewCollection)views).Add((IWebView)view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NativeHandle GetViewInstance(object view)
        {
            return ((IWebView)view).Instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetViewParent(object view, object parent)
        {
            ((IWebViewInternal)view).SetParent((IWebView)parent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsViewDocumentReady(object view)
        {
            return ((IWebView)view).IsDocumentReady;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSurface(object args)
        {
            return ((CreateSurfaceEventArgs)args).Surface;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachProxySurface(object proxy, object view, object surface)
        {
            ((ProxySurface)proxy).AttachSurface((IWebView)view, (ISurface)surface);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MonitorExit(object syncObject)
        {
            // Must run on the thread that holds the lock on syncObject; otherwise Monitor.Exit
            // throws SynchronizationLockException. Pairs with MonitorTryEnter.
            Monitor.Exit(syncObject);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallOnCreateView(object args)
        {
            OnCreateView((CreatedViewEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NotifyDocumentReady(object listener, object args)
        {
            ((IWebViewListener)listener).OnDocumentReady((DocumentReadyEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDestructionRequested(object view, bool value)
        {
            ((IWebViewInternal)view).DestructionRequested = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallDestroyView(NativeHandle view)
        {
            DestroyView(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NotifyView(object view, int value)
        {
            SendViewEvent((IWebView)view, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HandlesDiffer(IntPtr handle, IntPtr other)
        {
            // Compares raw handle values only; two different handles to the same native object
            // still count as different.
            return handle != other;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSessions()
        {
            return Sessions;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSessionByHandle(object sessions, IntPtr handle)
        {
            return ((WebSessionCollection)sessions).GetByHandle(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallCoerceWebSession(HandleRef instance)
        {
            return CoerceWebSession(instance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSessionJavascriptEnabled(object session)
        {
            return ((WebSession)session).IsJavascriptEnabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSessionPdfJSEnabled(object session)
        {
            return ((WebSession)session).IsPdfJSEnabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSession(object sessions, object session)
        {
            ((WebSessionCollection)sessions).Add((WebSession)session);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SessionHasViews(object session)
        {
            return ((WebSession)session).HasViews;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCannotDisposeWebSessionMessage()
        {
            return CoreResources.ERR_CannotDisposeWebSession;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDownloadItem(object args)
        {
            return ((DownloadEventArgs)args).Item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDownloads()
        {
            return Downloads;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDownloadActive(object item)
        {
            return ((DownloadItem)item).IsActive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallOnDownloadBegin(object args)
        {
            OnDownloadBegin((DownloadBeginEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DownloadItemsDiffer(object item, object other)
        {
            // Uses the DownloadItem type's inequality operator because of the casts, so an
            // overload on that type applies instead of object reference comparison.
            return (DownloadItem)item != (DownloadItem)other;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReleaseDownload(object item)
        {
            ((DownloadItem)item).Release();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DownloadItemsEqual(object item, object other)
        {
            // Same operator as in DownloadItemsDiffer, via the DownloadItem casts.
            return (DownloadItem)item == (DownloadItem)other;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDownload(object downloads, object item)
        {
            ((DownloadCollection)downloads).Add((DownloadItem)item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartDownload(object item, object args, object session)
        {
            ((DownloadItem)item).Restart((DownloadEventArgs)args, (WebSession)session);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentSynchronizationContext()
        {
            // May be null on a thread that has no context installed.
            return System.Threading.SynchronizationContext.Current;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSynchronizationContext()
        {
            return SynchronizationContext;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartThread(object thread)
        {
            ((Thread)thread).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SendToContext(object context, object callback, object state)
        {
            ((System.Threading.SynchronizationContext)context).Send((SendOrPostCallback)callback, state);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSyncRoot()
        {
            return SyncRoot;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostToContext(object context, object callback, object state)
        {
            ((System.Threading.SynchronizationContext)context).Post((SendOrPostCallback)callback, state);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeAction(object action)
        {
            ((Action)action).Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDelaySteps(object result)
        {
            return ((WebCoreAsyncResult)result).DelaySteps;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetQueueCount(object queue)
        {
            // Queue<T> is not thread-safe; the count is a snapshot unless the caller holds the
            // lock guarding the queue.
            return ((Queue<WebCoreAsyncResult>)queue).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsResultDisposable(object result)
        {
            return ((WebCoreAsyncResult)result).IsDisposable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeResult(object result)
        {
            ((WebCoreAsyncResult)result).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseResult(object result, object error)
        {
            ((WebCoreAsyncResult)result).Close((Exception)error);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WaitForPipeConnection(object pipeServer)
        {
            ((NamedPipeServerStream)pipeServer).WaitForConnection();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartThreadWithParameter(object thread, object parameter)
        {
            ((Thread)thread).Start(parameter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsLive()
        {
            return IsLive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ReadStream(object stream, object buffer, int offset, int count)
        {
            // Read may return fewer bytes than count, and returns 0 only at end of stream, so
            // callers must loop.
            return ((Stream)stream).Read((byte[])buffer, offset, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DebugPrint(object message)
        {
            AweDebug.Print((string)message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmpty(object value)
        {
            // True for both null and "", so a cast of a non-string value throws here instead of
            // answering.
            return String.IsNullOrEmpty((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveObjectAt(object list, int index)
        {
            ((List<JSObject>)list).RemoveAt(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeJSObject(object value)
        {
            ((JSObject)value).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetObjectMapCount(object map)
        {
            return ((Dictionary<string, List<JSObject>>)map).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static JSObjectType GetObjectType(object value)
        {
            return ((JSObject)value).Type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringsEqual(object value, object other)
        {
            // Unlike StringEquals, the == operator accepts nulls on both sides: null == null is
            // true.
            return (string)value == (string)other;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObjectToValue(object value)
        {
            // The two casts go through JSObject's conversion into a JSValue; the result is boxed
            // as object.
            return (JSValue)(JSObject)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object BoolToValue(bool value)
        {
            return (JSValue)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsValueTrue(object value)
        {
            // Uses JSValue's truth conversion, so the outcome follows the value's truthiness
            // rather than a plain bool cast.
            return (JSValue)value ? true : false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrValues(object value, object other)
        {
            // Applies JSValue's | operator to the two values; the result type depends on that
            // operator's definition.
            return (JSValue)value | (JSValue)other;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommandLineArgs()
        {
            // Element 0 is the program name, so real arguments start at index 1.
            return Environment.GetCommandLineArgs();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallInitialize(WebConfig config, bool start)
        {
            Initialize(config, start);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallVerifyStart()
        {
            VerifyStart();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallVerifyNotInitialized()
        {
            VerifyNotInitialized();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCoreReInitializeMessage()
        {
            return CoreResources.ERR_CoreReInitialize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDebugListeners()
        {
            return System.Diagnostics.Debug.Listeners;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallStartingHandler(object args)
        {
            OnStarting((CoreStartingEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallCompleteNativeConfiguration()
        {
            CompleteNativeConfiguration();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConfigPackagePath(object config, object path)
        {
            ((WebConfigImpl)config).PackagePath = (string)path;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConfigUserScript(object config)
        {
            return ((WebConfigImpl)config).UserScript;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object args)
        {
            // Throws FormatException when format has a placeholder index at or beyond the argument
            // array's length, for example "{2}" with two arguments.
            return String.Format((string)format, (object[])args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetJSWindowHandlers()
        {
            return JavascriptHelper.JSWindowHandlers;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConfigUserScript(object config, object script)
        {
            ((WebConfigImpl)config).UserScript = (string)script;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConfigCustomCSS(object config)
        {
            return ((WebConfigImpl)config).CustomCSS;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConfigCustomCSS(object config, object css)
        {
            ((WebConfigImpl)config).CustomCSS = (string)css;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HandleRef ToHandleRef(NativeHandle value)
        {
            // Explicit conversion defined by NativeHandle; the HandleRef keeps the wrapper
            // reachable during the native call.
            return (HandleRef)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsExceptionPending()
        {
            // Check this after a native call; an exception left pending would otherwise be lost.
            return NativeMethods.PendingException.Pending;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RetrievePendingException()
        {
            // Call only after IsExceptionPending returns true.
            return NativeMethods.PendingException.Retrieve();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeDisposable(object value)
        {
            ((IDisposable)value).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
        {
            // Local time can jump at daylight-saving changes, so differences of two Now values can
            // be off by an hour.
            return DateTime.Now;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallInstallCoreServices()
        {
            InstallCoreServices();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallInstallSynchronizationContext()
        {
            InstallSynchronizationContext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToWebUrl(object url)
        {
            return Utilities.ToWebURL((Uri)url);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallRunQueuedWork()
        {
            RunQueuedWork();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallUpdateNativeCore()
        {
            UpdateNativeCore();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallStartHandler(object args)
        {
            InvokeRunHandler((CoreStartEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallRun(object handler)
        {
            Run((CoreStartEventHandler)handler);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallVerifyThread()
        {
            VerifyThread();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSyncCtxInstallFailedMessage()
        {
            return CoreResources.ERR_SyncCtxInstallFailed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallStartedHandler(object args)
        {
            OnStarted((CoreStartEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallUpdateThunk()
        {
            UpdateThunk();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Sleep(int milliseconds)
        {
            // Sleep(0) only yields the rest of the time slice; negative values other than
            // Timeout.Infinite throw.
            Thread.Sleep(milliseconds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UninstallSynchronizationContext()
        {
            AwesomiumSynchronizationContext.Uninstall();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResultView(object result)
        {
            return ((WebCoreAsyncResult)result).View;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MonitorTryEnter(object syncObject)
        {
            // Returns immediately; when it returns true the caller owns the lock and must release
            // it through MonitorExit on the same thread.
            return Monitor.TryEnter(syncObject);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTaskFactory()
        {
            return Task.Factory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartTask(object factory, object action)
        {
            // StartNew runs the action on a thread-pool thread, not on the core's thread, so work
            // there that touches views must be marshalled back.
            return ((TaskFactory)factory).StartNew((Action)action);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsViewLive(object view)
        {
            return ((IWebView)view).IsLive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDelaySteps(object result, int value)
        {
            ((WebCoreAsyncResult)result).DelaySteps = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallQueueWork(object result)
        {
            // Pair with SetDelaySteps: the delay count is read back through GetDelaySteps, so set
            // it before queuing the result.
            QueueWork((WebCoreAsyncResult)result);
        }

        #endregion Methods

        #region Fields

        private static readonly object syncRoot = new object();
        private static readonly WebViewCollection views = new WebViewCollection();
        private static readonly WebSessionCollection sessions = new WebSessionCollection();
        private static readonly DownloadCollection downloads = new DownloadCollection();
        private static readonly Queue<WebCoreAsyncResult> workQueue = new Queue<WebCoreAsyncResult>();
        // Managed view or control per native view handle.
        private static readonly Dictionary<IntPtr, IWebView> viewsByHandle = new Dictionary<IntPtr, IWebView>();
        // Views opened by a page (window.open, popups) whose managed wrapper is not registered yet.
        private static readonly Dictionary<IntPtr, ChildWebView> childViewsByHandle = new Dictionary<IntPtr, ChildWebView>();
        // Native views the core created for a page that no managed wrapper took over yet.
        private static readonly List<IntPtr> unwrappedViews = new List<IntPtr>();
        // Surfaces created before the managed wrapper of their view was registered.
        private static readonly Dictionary<IntPtr, ProxySurface> pendingSurfaces = new Dictionary<IntPtr, ProxySurface>();
        // Global JavaScript event listeners: native view of the page -> event name -> callbacks.
        private static readonly Dictionary<IntPtr, Dictionary<string, List<JSObject>>> globalEventListeners = new Dictionary<IntPtr, Dictionary<string, List<JSObject>>>();
        private static readonly Dictionary<int, UploadElement[]> pendingNewViewPostRequests = new Dictionary<int, UploadElement[]>();

        private static WebConfig configuration;
        private static WebConfigImpl configurationImpl;
        private static IntPtr instance;
        private static bool isInitialized;
        private static bool isRunning;
        private static bool isShuttingDown;
        private static bool isShutdownPending;
        private static bool isTechnologyUpdateEnabled;
        private static int coreThreadId;
        private static DateTime startTime;
        private static Uri homeURL;
        private static WebCoreUpdateState updateState;
        private static SynchronizationContext synchronizationContext;
        private static CoreStartEventHandler runHandler;
        private static SurfaceFactory surfaceFactory;
        private static Awesomium.Core.ResourceInterceptor resourceInterceptor;
        private static WebSession defaultSession;
        private static DebugLogListener debugLogListener;

        #endregion

        #region Events

        /// <summary>
        /// Occurs before the core starts. Setting Cancel keeps it from starting.
        /// </summary>
        public static event EventHandler<CoreStartingEventArgs> Starting;

        /// <summary>
        /// Occurs when the core has started, on the core's thread.
        /// </summary>
        public static event CoreStartEventHandler Started;

        /// <summary>
        /// Occurs when the core is about to shut down. Setting Cancel keeps it running.
        /// </summary>
        public static event EventHandler<CoreShutdownEventArgs> ShuttingDown;

        /// <summary>
        /// Occurs when the core crashed; it shuts down afterwards.
        /// </summary>
        public static event EventHandler<CoreShutdownEventArgs> Crashed;

        /// <summary>
        /// Occurs when a handler of a core or view event threw an exception. Without a handler the
        /// exception is logged.
        /// </summary>
        public static event ThreadExceptionEventHandler Error;

        /// <summary>
        /// Occurs when a view has been created and registered with the core.
        /// </summary>
        public static event EventHandler<CreatedViewEventArgs> ViewCreated;

        /// <summary>
        /// Occurs when the core needs a surface for a view. A handler may assign
        /// <see cref="CreateSurfaceEventArgs.Surface"/>.
        /// </summary>
        public static event EventHandler<CreateSurfaceEventArgs> CreatingSurface;

        /// <summary>
        /// Occurs when a view requests a download. A handler may cancel it or choose the file.
        /// </summary>
        public static event EventHandler<DownloadEventArgs> Download;

        /// <summary>
        /// Occurs when a download was added to <see cref="Downloads"/>.
        /// </summary>
        public static event EventHandler<DownloadBeginEventArgs> DownloadBegin;

        /// <summary>
        /// Raised when the core shuts down, so that the update timer of a UI technology stops.
        /// </summary>
        internal static event CancelEventHandler StopTimer;

        #endregion

        #region Properties

        /// <summary>
        /// Gets if <see cref="Initialize(WebConfig)"/> was called and the core has not shut down.
        /// </summary>
        public static bool IsInitialized
        {
            get { return isInitialized; }
        }

        /// <summary>
        /// Gets if the native core runs and is not shutting down.
        /// </summary>
        public static bool IsLive
        {
            get { return isRunning && !isShuttingDown && !Utilities.IsZero(instance); }
        }

        /// <summary>
        /// Gets if the core is shutting down.
        /// </summary>
        public static bool IsShuttingDown
        {
            get { return isShuttingDown; }
        }

        /// <summary>
        /// Gets the configuration the core was initialized with.
        /// </summary>
        public static WebConfig Configuration
        {
            get { return configuration ?? WebConfig.Default; }
        }

        /// <summary>
        /// Gets the object that serializes the calls into the native core.
        /// </summary>
        public static object SyncRoot
        {
            get { return syncRoot; }
        }

        /// <summary>
        /// Gets the native core.
        /// </summary>
        internal static IntPtr Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets the live views.
        /// </summary>
        public static WebViewCollection Views
        {
            get { return views; }
        }

        /// <summary>
        /// Gets the sessions created by the core.
        /// </summary>
        public static WebSessionCollection Sessions
        {
            get { return sessions; }
        }

        /// <summary>
        /// Gets the downloads of all views.
        /// </summary>
        public static DownloadCollection Downloads
        {
            get { return downloads; }
        }

        /// <summary>
        /// Gets where the core stands in its update cycle.
        /// </summary>
        public static WebCoreUpdateState UpdateState
        {
            get { return updateState; }
        }

        /// <summary>
        /// Gets the time the core started.
        /// </summary>
        public static DateTime StartTime
        {
            get { return startTime; }
        }

        /// <summary>
        /// Gets the synchronization context of the core's thread, or null before the core started.
        /// </summary>
        public static SynchronizationContext SynchronizationContext
        {
            get { return synchronizationContext; }
        }

        /// <summary>
        /// Gets or sets the address views go to when asked to go home.
        /// </summary>
        public static Uri HomeURL
        {
            get { return homeURL ?? Utilities.BlankUri; }
            set { homeURL = (value == null) ? null : (Uri)ToWebUrl(value); }
        }

        /// <summary>
        /// Gets or sets the object that sees every resource request and navigation of the views.
        /// </summary>
        public static IResourceInterceptor ResourceInterceptor
        {
            get
            {
                VerifyLive();
                return (IResourceInterceptor)GetInterceptorClient(resourceInterceptor);
            }
            set
            {
                VerifyLive();
                SetInterceptorClient(resourceInterceptor, value);
            }
        }

        /// <summary>
        /// Gets or sets if the update timer of a UI technology drives the core's updates.
        /// </summary>
        internal static bool IsTechnologyUpdateEnabled
        {
            get { return isTechnologyUpdateEnabled; }
            set { isTechnologyUpdateEnabled = value; }
        }

        /// <summary>
        /// Gets the upload data of POST navigations that open a new view, by the id of that view.
        /// Lock <see cref="WebViewCollection.SyncRoot"/> of <see cref="Views"/> around its use.
        /// </summary>
        internal static Dictionary<int, UploadElement[]> PendingNewViewPostRequests
        {
            get { return pendingNewViewPostRequests; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes the core with the specified configuration and starts it.
        /// </summary>
        /// <param name="config">The configuration; null for the defaults.</param>
        public static void Initialize(WebConfig config)
        {
            Initialize(config, true);
        }

        /// <summary>
        /// Initializes the core with the specified configuration.
        /// </summary>
        /// <param name="config">The configuration; null for the defaults.</param>
        /// <param name="start">True to start the native core now; otherwise it starts with the
        /// first session or view that is created.</param>
        /// <exception cref="InvalidOperationException">The core is already initialized.</exception>
        public static void Initialize(WebConfig config, bool start)
        {
            lock (syncRoot)
            {
                CallVerifyNotInitialized();
                configuration = (config ?? WebConfig.Default).Clone();
                isInitialized = true;
            }

            if (!start)
                return;

            try
            {
                Start();
            }
            catch
            {
                // A core that failed to start may be initialized again.
                isInitialized = false;
                configuration = null;
                throw;
            }
        }

        /// <summary>
        /// Initializes the core if needed, starts it on the calling thread, runs
        /// <paramref name="onStart"/> there, and then keeps updating the core on that thread until
        /// it shuts down.
        /// </summary>
        /// <param name="onStart">Called once the core runs; may be null.</param>
        public static void Run(CoreStartEventHandler onStart)
        {
            if (!isInitialized)
                Initialize(null, false);

            runHandler = onStart;

            try
            {
                Start();

                if (!isRunning)
                    return;

                CallStartHandler(new CoreStartEventArgs(Configuration));

                while (IsLive)
                {
                    Update();
                    Sleep(Math.Max(1, Configuration.AutoUpdatePeriod));
                }
            }
            finally
            {
                runHandler = null;
                UninstallSynchronizationContext();
            }
        }

        /// <summary>
        /// Starts the native core on the calling thread, which becomes the core's thread.
        /// </summary>
        private static void Start()
        {
            lock (syncRoot)
            {
                if (isRunning)
                    return;

                CoreStartingEventArgs starting = new CoreStartingEventArgs(Configuration);
                CallStartingHandler(starting);

                if (starting.Cancel)
                    return;

                CorePool.Reset();

                using (configurationImpl = new WebConfigImpl(Configuration))
                {
                    CallCompleteNativeConfiguration();
                    instance = NativeMethods.WebCore_Initialize(ToHandleRef(GetViewModelHandle(configurationImpl)));
                }
                configurationImpl = null;

                if (IsExceptionPending())
                    throw (Exception)RetrievePendingException();

                if (IsZeroPointer(instance))
                    instance = NativeMethods.WebCore_instance();

                coreThreadId = GetManagedThreadId(GetCurrentThread());
                startTime = GetNow();
                isShuttingDown = false;
                isRunning = true;

                try
                {
                    CallInstallCoreServices();
                    CallInstallSynchronizationContext();
                }
                catch
                {
                    // A core that cannot be set up completely is stopped again.
                    ShutdownCore();
                    throw;
                }
            }

            CallStartedHandler(new CoreStartEventArgs(Configuration));
        }

        /// <summary>
        /// Makes sure the core runs, initializing it with the defaults and starting it when needed.
        /// </summary>
        internal static void VerifyStart()
        {
            if (isShuttingDown)
                throw new InvalidOperationException((string)GetCoreNotInitializedMessage());

            if (!isInitialized)
                Initialize(null, true);
            else if (!isRunning)
                Start();

            if (!isRunning)
                throw new InvalidOperationException((string)GetCoreNotInitializedMessage());
        }

        /// <summary>
        /// Throws when the core is initialized already.
        /// </summary>
        private static void VerifyNotInitialized()
        {
            if (isInitialized)
                throw new InvalidOperationException((string)GetCoreReInitializeMessage());
        }

        /// <summary>
        /// Raises <see cref="Starting"/>.
        /// </summary>
        private static void OnStarting(CoreStartingEventArgs e)
        {
            EventHandler<CoreStartingEventArgs> handler = Starting;
            if (handler != null)
                handler(null, e);
        }

        /// <summary>
        /// Completes the native configuration before the core starts: resolves the package path
        /// and puts the window handler script ahead of the user script, so that every page gets
        /// it.
        /// </summary>
        /// <exception cref="DirectoryNotFoundException">The configured package path does not exist.</exception>
        private static void CompleteNativeConfiguration()
        {
            string assemblyDirectory = (string)GetDirectoryName(GetAssemblyLocation(GetExecutingAssembly()));
            string packagePath = Configuration.PackagePath;

            if (IsNullOrEmpty(packagePath))
            {
                packagePath = FindNativeModuleDirectory() ?? assemblyDirectory;
            }
            else
            {
                if (!IsPathRooted(packagePath) && !IsNullOrEmpty(assemblyDirectory))
                    packagePath = (string)CombinePath(assemblyDirectory, packagePath);

                if (!Directory.Exists(packagePath))
                    throw new DirectoryNotFoundException((string)FormatString("{0} {1}", new object[] { GetPackagePathNotFoundMessage(), packagePath }));
            }

            if (!IsNullOrEmpty(packagePath))
                SetConfigPackagePath(configurationImpl, TrimEnd(packagePath, new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }));

            string userScript = (string)GetConfigUserScript(configurationImpl);
            string handlers = (string)GetJSWindowHandlers();

            if (!IsNullOrEmpty(handlers))
                SetConfigUserScript(configurationImpl, IsNullOrEmpty(userScript) ? handlers : Concat(handlers, "\n", userScript));
        }

        /// <summary>
        /// Gets the folder of the loaded native library of the core, or null.
        /// </summary>
        private static string FindNativeModuleDirectory()
        {
            try
            {
                using (System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess())
                {
                    object enumerator = GetCollectionEnumerator(GetProcessModules(process));

                    while (MoveNext(enumerator))
                    {
                        string fileName = (string)GetModuleFileName(((IEnumerator)enumerator).Current);
                        string name = (string)ToLower(GetFileName(fileName) ?? String.Empty);

                        // The Windows library, or a shared library of the core on other systems.
                        if (StringEquals(name, "awesomium.dll") || (StringContains(name, "awesomium") && (StringContains(name, ".so") || StringContains(name, ".dylib"))))
                            return (string)GetDirectoryName(fileName);
                    }
                }
            }
            catch (Exception)
            {
                // The module list cannot always be read (for example under a restricted host);
                // the assembly's folder is used then.
            }

            return null;
        }

        /// <summary>
        /// Installs the managed surface factory and resource interceptor in the native core,
        /// converts the home address, and routes debug output to the core's log when logging is on.
        /// </summary>
        private static void InstallCoreServices()
        {
            surfaceFactory = new SurfaceFactory();
            NativeMethods.WebCore_set_surface_factory(Utilities.ToHandleRef(instance), surfaceFactory.Handle);

            resourceInterceptor = new Awesomium.Core.ResourceInterceptor();
            NativeMethods.WebCore_set_resource_interceptor(Utilities.ToHandleRef(instance), HandleToPointer(GetViewModelHandle(resourceInterceptor)));
            KeepAlive(resourceInterceptor);

            if (homeURL != null)
                homeURL = (Uri)ToWebUrl(homeURL);

            if (debugLogListener == null && Configuration.LogLevel != LogLevel.None)
            {
                debugLogListener = new DebugLogListener();
                ((System.Diagnostics.TraceListenerCollection)GetDebugListeners()).Add(debugLogListener);
            }
        }

        /// <summary>
        /// Installs the core's synchronization context on the core's thread (unless a UI
        /// framework installed its own) and keeps the context of that thread.
        /// </summary>
        private static void InstallSynchronizationContext()
        {
            CallVerifyThread();
            AwesomiumSynchronizationContext.Install();

            synchronizationContext = (SynchronizationContext)GetCurrentSynchronizationContext();

            if (synchronizationContext == null)
                throw new InvalidOperationException((string)GetSyncCtxInstallFailedMessage());
        }

        /// <summary>
        /// Runs the handler given to <see cref="Run"/>.
        /// </summary>
        private static void InvokeRunHandler(CoreStartEventArgs e)
        {
            CoreStartEventHandler handler = runHandler;
            if (handler != null)
                handler(null, e);
        }

        /// <summary>
        /// Raises <see cref="Started"/>.
        /// </summary>
        private static void OnStarted(CoreStartEventArgs e)
        {
            CoreStartEventHandler handler = Started;
            if (handler != null)
                handler(null, e);
        }

        #endregion

        #region Update

        /// <summary>
        /// Updates the core: the native core delivers its pending events, then the queued work
        /// runs. Call it from the core's thread, regularly.
        /// </summary>
        /// <exception cref="InvalidOperationException">The core does not run, or the caller is not
        /// on the core's thread.</exception>
        public static void Update()
        {
            VerifyLive();
            VerifyThread();

            // An update requested from inside an update (a handler calling Update) would re-enter
            // the native core; it is dropped.
            if (updateState != WebCoreUpdateState.NotUpdating)
            {
                updateState = WebCoreUpdateState.WaitingForUpdate;
                return;
            }

            updateState = WebCoreUpdateState.Updating;

            try
            {
                CallUpdateNativeCore();
                CallRunQueuedWork();
                DestroyUnwrappedViewsDirect();
            }
            finally
            {
                updateState = WebCoreUpdateState.NotUpdating;
            }

            if (isShutdownPending && isInitialized && !isShuttingDown)
                ShutdownCore();
        }

        /// <summary>
        /// Runs one update on behalf of a view or control; exceptions go to <see cref="Error"/>
        /// instead of the caller.
        /// </summary>
        internal static void UpdateThunk()
        {
            if (!IsLive || !CheckAccess())
                return;

            try
            {
                Update();
            }
            catch (Exception ex)
            {
                InvokeError(ex);
            }
        }

        /// <summary>
        /// Called on every tick of a UI technology's update timer.
        /// </summary>
        internal static void UpdateTimer()
        {
            if (!isTechnologyUpdateEnabled)
                return;

            if (isInitialized && !isRunning && !isShuttingDown)
                Start();

            CallUpdateThunk();
        }

        /// <summary>
        /// Lets the native core deliver its pending events.
        /// </summary>
        private static void UpdateNativeCore()
        {
            try
            {
                lock (syncRoot)
                {
                    NativeMethods.WebCore_Update(Utilities.ToHandleRef(instance));
                }
            }
            catch (Exception ex)
            {
                // The callbacks keep their exceptions to themselves, so an exception out of the
                // native update is a failure of the native core itself.
                InvokeCrashed(ex);
                return;
            }

            // An exception parked by a callback that could not report it at once.
            if (IsExceptionPending() && !CorePool.IsCrashed)
                InvokeError(RetrievePendingException());
        }

        /// <summary>
        /// Runs the queued work. An item with delay steps left waits for the next update.
        /// </summary>
        private static void RunQueuedWork()
        {
            WebCoreAsyncResult[] items;

            lock (workQueue)
            {
                if (GetQueueCount(workQueue) == 0)
                    return;

                items = workQueue.ToArray();
                ClearWorkQueue(workQueue);
            }

            foreach (WebCoreAsyncResult item in items)
            {
                int delay = GetDelaySteps(item);

                if (delay > 0)
                {
                    SetDelaySteps(item, delay - 1);
                    QueueWorkDirect(item);
                    continue;
                }

                item.Invoke();

                // Nobody waits on an item without a wait handle, so its exception would be lost.
                if (IsResultDisposable(item))
                {
                    if (item.Exception != null)
                        InvokeError(item.Exception);

                    DisposeResult(item);
                }
            }
        }

        #endregion

        #region Shutdown

        /// <summary>
        /// Shuts the core down: destroys the views, releases the sessions and stops the native
        /// core. Handlers of <see cref="ShuttingDown"/> can cancel it.
        /// </summary>
        public static void Shutdown()
        {
            if (!isInitialized || isShuttingDown || isShutdownPending)
                return;

            CoreShutdownEventArgs e = new CoreShutdownEventArgs();
            InvokeShutdown(e);

            if (e.Cancel)
                return;

            // Called from a handler during an update: the native core must not be stopped from
            // inside its own update, so the update shuts it down when it ends.
            if (updateState != WebCoreUpdateState.NotUpdating)
            {
                isShutdownPending = true;
                return;
            }

            ShutdownCore();
        }

        /// <summary>
        /// Releases everything the core holds and stops the native core.
        /// </summary>
        private static void ShutdownCore()
        {
            // Nothing may write to the core's log from here on.
            if (debugLogListener != null)
            {
                ((System.Diagnostics.TraceListenerCollection)GetDebugListeners()).Remove(debugLogListener);
                debugLogListener = null;
            }

            isShuttingDown = true;

            try
            {
                CancelEventHandler stopTimer = StopTimer;
                if (stopTimer != null)
                    stopTimer(null, new CancelEventArgs());

                isTechnologyUpdateEnabled = false;

                if (isRunning)
                {
                    foreach (IWebView view in new List<IWebView>(views))
                    {
                        if (view is IWebViewInternal)
                            SetDestructionRequested(view, true);

                        // A view of the core's own ends with the core; a control only loses its
                        // native view.
                        if (view is WebView)
                            ((WebView)view).Dispose();
                        else
                            CallDestroyView(GetViewInstance(view));
                    }

                    DestroyUnwrappedViewsDirect();

                    foreach (DownloadItem item in new List<DownloadItem>(downloads))
                        ReleaseDownload(item);

                    foreach (WebSession session in new List<WebSession>(sessions))
                        ReleaseSession(session);
                }

                CallClearManagedState();

                if (isRunning)
                {
                    lock (syncRoot)
                        NativeMethods.WebCore_Shutdown();
                }
            }
            finally
            {
                if (surfaceFactory != null)
                {
                    surfaceFactory.Dispose();
                    surfaceFactory = null;
                }

                if (resourceInterceptor != null)
                {
                    resourceInterceptor.Dispose();
                    resourceInterceptor = null;
                }

                instance = IntPtr.Zero;
                defaultSession = null;
                synchronizationContext = null;
                isRunning = false;
                isInitialized = false;
                isShuttingDown = false;
                isShutdownPending = false;
                updateState = WebCoreUpdateState.NotUpdating;
            }
        }

        /// <summary>
        /// Drops the managed state of the core: registrations, pending work (closed with an error
        /// so that waiters wake up), listeners.
        /// </summary>
        private static void ClearManagedState()
        {
            WebCoreAsyncResult[] items;

            lock (workQueue)
            {
                items = workQueue.ToArray();
                ClearWorkQueue(workQueue);
            }

            foreach (WebCoreAsyncResult item in items)
            {
                CloseResult(item, new InvalidOperationException((string)GetCoreNotInitializedMessage()));

                if (IsResultDisposable(item))
                    DisposeResult(item);
            }

            lock (views.SyncRoot)
            {
                foreach (IntPtr handle in new List<IntPtr>(globalEventListeners.Keys))
                    ClearGlobalEventListeners(handle);

                ClearViewCollection(views);
                ClearViewsByHandle(viewsByHandle);
                ClearChildViewsByHandle(childViewsByHandle);
                ClearPointerList(unwrappedViews);
                ClearUploadElements(pendingNewViewPostRequests);
                pendingSurfaces.Clear();
            }

            sessions.Clear();
            downloads.Clear();
            WebViewListener.Clear();
        }

        /// <summary>
        /// Raises <see cref="ShuttingDown"/>.
        /// </summary>
        private static void OnShuttingDown(CoreShutdownEventArgs e)
        {
            EventHandler<CoreShutdownEventArgs> handler = ShuttingDown;
            if (handler != null)
                handler(null, e);
        }

        /// <summary>
        /// Raises <see cref="Crashed"/> for a crash of the native core, then shuts the core down.
        /// </summary>
        private static void OnCrashed(Exception exception)
        {
            CoreShutdownEventArgs e = new CoreShutdownEventArgs(exception);

            // Native calls of the views rethrow the crash from now on.
            if (exception != null)
                CorePool.SetCrashed(exception);

            try
            {
                EventHandler<CoreShutdownEventArgs> handler = Crashed;
                if (handler != null)
                    handler(null, e);
            }
            finally
            {
                if (isInitialized && !isShuttingDown)
                    ShutdownCore();
            }
        }

        /// <summary>
        /// Raises <see cref="Error"/>; without a handler the exception is logged.
        /// </summary>
        private static void OnError(Exception exception)
        {
            if (exception == null)
                return;

            ThreadExceptionEventHandler handler = Error;

            if (handler != null)
                handler(null, new ThreadExceptionEventArgs(exception));
            else
                AweDebug.LogException(exception);
        }

        #endregion

        #region Verification

        /// <summary>
        /// Gets if the calling thread is the core's thread (always true before the core starts).
        /// </summary>
        public static bool CheckAccess()
        {
            return !isRunning || GetManagedThreadId(GetCurrentThread()) == coreThreadId;
        }

        /// <summary>
        /// Throws when the core does not run.
        /// </summary>
        internal static void VerifyRunning()
        {
            if (!isRunning || isShuttingDown)
                throw new InvalidOperationException((string)GetCoreNotInitializedMessage());
        }

        /// <summary>
        /// Throws when the native core is not live.
        /// </summary>
        internal static void VerifyLive()
        {
            if (!IsLive)
                throw new InvalidOperationException((string)GetCoreNotInitializedMessage());
        }

        /// <summary>
        /// Throws when the core was not initialized (or shuts down), before a view uses it.
        /// </summary>
        internal static void VerifyValidInitialization()
        {
            if (!isInitialized || isShuttingDown)
                throw new InvalidOperationException((string)GetCoreNotInitializedMessage());
        }

        /// <summary>
        /// Throws when the caller is not on the core's thread.
        /// </summary>
        internal static void VerifyThread()
        {
            if (!CallCheckAccess())
                throw new AweInvalidOperationException();
        }

        #endregion

        #region Work Queue

        /// <summary>
        /// Queues work to run on the core's thread during the next update.
        /// </summary>
        public static void QueueWork(Action work)
        {
            QueueWork(work, 0);
        }

        /// <summary>
        /// Queues work to run on the core's thread after the given number of updates.
        /// </summary>
        /// <param name="work">The work.</param>
        /// <param name="delaySteps">The number of updates to let pass first.</param>
        public static void QueueWork(Action work, int delaySteps)
        {
            if (work == null)
                throw new ArgumentNullException("work");

            QueueWork(new WebCoreAsyncResult(null, work), delaySteps);
        }

        /// <summary>
        /// Queues work for a view; it is skipped when the view is no longer live by then.
        /// </summary>
        public static void QueueWork(IWebView view, Action work)
        {
            if (work == null)
                throw new ArgumentNullException("work");

            QueueWork(new WebCoreAsyncResult(view, work));
        }

        /// <summary>
        /// Queues work taking an argument.
        /// </summary>
        public static void QueueWork<T>(Action<T> work, T argument)
        {
            QueueWork<T>(null, work, argument);
        }

        /// <summary>
        /// Queues work taking an argument for a view; it is skipped when the view is no longer
        /// live by then.
        /// </summary>
        public static void QueueWork<T>(IWebView view, Action<T> work, T argument)
        {
            if (work == null)
                throw new ArgumentNullException("work");

            QueueWork(new WebCoreAsyncResult<T>(view, work, argument));
        }

        /// <summary>
        /// Queues a work item for the next update.
        /// </summary>
        internal static void QueueWork(WebCoreAsyncResult work)
        {
            QueueWork(work, 0);
        }

        /// <summary>
        /// Queues a work item after the given number of updates.
        /// </summary>
        internal static void QueueWork(WebCoreAsyncResult work, int delaySteps)
        {
            EnqueueWithDelay(work, delaySteps);
        }

        /// <summary>
        /// Sets the delay of a work item and queues it.
        /// </summary>
        private static void EnqueueWithDelay(WebCoreAsyncResult work, int delaySteps)
        {
            if (work == null)
                throw new ArgumentNullException("work");

            SetDelaySteps(work, Math.Max(0, delaySteps));
            QueueWorkDirect(work);
        }

        /// <summary>
        /// Queues a work item as it is.
        /// </summary>
        internal static void QueueWorkDirect(WebCoreAsyncResult work)
        {
            if (work == null)
                throw new ArgumentNullException("work");

            lock (workQueue)
                workQueue.Enqueue(work);
        }

        #endregion

        #region Logging

        /// <summary>
        /// Writes a message to the core's log, naming the calling method's source file and line.
        /// </summary>
        public static void Log(string message, LogSeverity severity)
        {
            string file = String.Empty;
            int line = 0;
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(1, true);

            for (int i = 0; i < GetFrameCount(trace); i++)
            {
                object frame = GetStackFrame(trace, i);

                if (frame == null)
                    continue;

                string frameFile = (string)GetFrameFileName(frame);

                if (IsNullOrEmpty(frameFile))
                    continue;

                file = frameFile;
                line = GetFrameLineNumber(frame);
                break;
            }

            Log(message, severity, file, line);
        }

        /// <summary>
        /// Writes a message to the core's log.
        /// </summary>
        /// <exception cref="InvalidOperationException">The core does not run, or its log is off
        /// (<see cref="LogLevel.None"/>).</exception>
        public static void Log(string message, LogSeverity severity, string file, int line)
        {
            VerifyLive();

            if (Configuration.LogLevel == LogLevel.None)
                throw new InvalidOperationException((string)GetNoLogMessage());

            lock (syncRoot)
                NativeMethods.WebCore_Log(Utilities.ToHandleRef(instance), message ?? String.Empty, (int)severity, file ?? String.Empty, line);
        }

        #endregion

        #region Sessions

        /// <summary>
        /// Creates an in-memory session.
        /// </summary>
        public static WebSession CreateWebSession(WebPreferences prefs)
        {
            return CreateWebSession(String.Empty, prefs);
        }

        /// <summary>
        /// Creates a session keeping its data in <paramref name="dataPath"/> (relative paths are
        /// taken from the application's folder); null or empty for an in-memory session.
        /// </summary>
        /// <exception cref="ArgumentException">Another session uses the folder.</exception>
        public static WebSession CreateWebSession(string dataPath, WebPreferences prefs)
        {
            VerifyStart();
            VerifyThread();

            if (!IsNullOrEmpty(dataPath))
            {
                if (!IsPathRooted(dataPath))
                    dataPath = (string)CombinePath(AppDomain.CurrentDomain.BaseDirectory, dataPath);

                if (sessions[dataPath] != null)
                    throw new ArgumentException((string)GetDataPathUsedMessage(), "dataPath");
            }

            WebSession session;

            lock (syncRoot)
                session = WebSession.Create(Utilities.ToHandleRef(instance), dataPath, prefs);

            if (session == null)
                throw new InvalidOperationException((string)GetCoreNotInitializedMessage());

            AddSession(GetSessions(), session);
            return session;
        }

        /// <summary>
        /// Gets the session of a view; the native session is wrapped on first use.
        /// </summary>
        internal static WebSession CoerceWebSession(IWebViewInternal view)
        {
            if (view == null || view.Instance.IsEmpty)
                return null;

            return (WebSession)CallCoerceWebSession(ToHandleRef(GetViewInstance(view)));
        }

        /// <summary>
        /// Gets the session of a native view; the native session is wrapped on first use.
        /// </summary>
        internal static WebSession CoerceWebSession(HandleRef view)
        {
            if (!IsLive || IsZeroPointer(view.Handle))
                return null;

            IntPtr handle = NativeMethods.WebView_session(view);

            if (IsZeroPointer(handle))
                return null;

            object collection = GetSessions();
            WebSession session = (WebSession)GetSessionByHandle(collection, handle);

            if (session == null)
            {
                // A session the core made for a view created without one.
                session = new WebSession(handle, WebPreferences.Default);
                AddSession(collection, session);
            }

            return session;
        }

        /// <summary>
        /// Applies preferences to a session.
        /// </summary>
        private static void ApplyPreferencesToSession(WebSession session, WebPreferences preferences)
        {
            if (session == null)
                throw new ArgumentNullException("session");

            session.ApplyPreferences(preferences);
        }

        /// <summary>
        /// Releases a session, whether or not views use it, and forgets it.
        /// </summary>
        private static void ReleaseWebSession(object session)
        {
            WebSession webSession = (WebSession)session;

            if (webSession == null)
                return;

            if (ReferenceEquals(webSession, defaultSession))
                defaultSession = null;

            sessions.Remove(webSession);
            webSession.Release();
        }

        #endregion

        #region Views

        /// <summary>
        /// Creates an offscreen view of the given size in a session of its own.
        /// </summary>
        public static WebView CreateWebView(int width, int height)
        {
            return CreateWebView(width, height, null, WebViewType.Offscreen);
        }

        /// <summary>
        /// Creates an offscreen view of the given size in <paramref name="session"/> (null for the
        /// default session).
        /// </summary>
        public static WebView CreateWebView(int width, int height, WebSession session)
        {
            return CreateWebView(width, height, session, WebViewType.Offscreen);
        }

        /// <summary>
        /// Creates a view of the given size and type in <paramref name="session"/> (null for the
        /// default session).
        /// </summary>
        public static WebView CreateWebView(int width, int height, WebSession session, WebViewType type)
        {
            if (width <= 0)
                throw new ArgumentOutOfRangeException("width");
            if (height <= 0)
                throw new ArgumentOutOfRangeException("height");

            IntPtr view = CreateViewInstance(width, height, session, type);

            // A null session was replaced by the default session.
            return new WebView(view, session ?? defaultSession, type, width, height);
        }

        /// <summary>
        /// Creates the native part of a view of the given size and type in <paramref name="session"/>
        /// (null for the default session) for a control that wraps it itself (the Windows Forms
        /// WebControl registers through <see cref="RegisterParentControl"/>).
        /// </summary>
        internal static IntPtr CreateViewInstance(int width, int height, WebSession session, WebViewType type)
        {
            VerifyStart();
            VerifyThread();

            if (session == null)
            {
                if (defaultSession == null || defaultSession.IsDisposed)
                    defaultSession = CreateWebSession(WebPreferences.Default);

                session = defaultSession;
            }
            else if (session.IsDisposed)
            {
                throw new ObjectDisposedException("session");
            }

            IntPtr view;

            lock (syncRoot)
                view = NativeMethods.WebCore_CreateWebView_0(Utilities.ToHandleRef(instance), Math.Max(width, 1), Math.Max(height, 1), HandleToPointer(GetViewModelHandle(session)), (int)type);

            if (IsExceptionPending())
                throw (Exception)RetrievePendingException();

            if (IsZeroPointer(view))
                throw new InvalidOperationException((string)GetCoreNotInitializedMessage());

            return view;
        }

        /// <summary>
        /// Registers a web view with the core (called once its native part exists).
        /// </summary>
        internal static void AddView(WebView view)
        {
            RegisterView(view);
        }

        /// <summary>
        /// Registers a control that wraps a native view, and routes the view's events to it.
        /// </summary>
        internal static void RegisterParentControl(IWebView control)
        {
            if (control == null || control.Instance.IsEmpty)
                return;

            WebViewListener.AddListener(control as IWebViewListener);
            RegisterView(control);
        }

        /// <summary>
        /// Adds a view or control to the registry, takes over a pending child view of the same
        /// native view (parent, surface, a document that became ready before) and raises
        /// <see cref="ViewCreated"/>.
        /// </summary>
        private static void RegisterView(IWebView view)
        {
            NativeHandle handle = GetViewInstance(view);

            if (handle.IsEmpty)
                return;

            ChildWebView child = null;
            ProxySurface proxy = null;

            lock (GetViewCollectionSyncRoot(views))
            {
                AddToViewCollection(views, view);
                viewsByHandle[handle.Handle] = view;
                unwrappedViews.Remove(handle.Handle);

                if (childViewsByHandle.TryGetValue(handle.Handle, out child))
                    childViewsByHandle.Remove(handle.Handle);

                if (pendingSurfaces.TryGetValue(handle.Handle, out proxy))
                    pendingSurfaces.Remove(handle.Handle);
            }

            IWebView parent = (child != null) ? child.Parent : null;

            if (parent != null && view is IWebViewInternal)
                SetViewParent(view, parent);

            if (proxy != null)
            {
                ISurface surface = RequestSurface(view, proxy.Width, proxy.Height);

                if (surface != null)
                    AttachProxySurface(proxy, view, surface);
            }

            // A child view may have loaded before its wrapper existed; the wrapper still hears
            // that its document is ready.
            if (child != null && IsLive && !IsViewDocumentReady(view) && !NativeMethods.WebView_IsLoading(ToHandleRef(handle)))
            {
                Uri url = NativeMethods.WebView_url(ToHandleRef(handle));

                if (url != null && view is IWebViewListener)
                    NotifyDocumentReady(view, new DocumentReadyEventArgs(url, DocumentReadyState.Loaded));
            }

            CallOnCreateView(new CreatedViewEventArgs(view, parent));
        }

        /// <summary>
        /// Removes a web view from the core (called when it is destroyed).
        /// </summary>
        internal static void RemoveView(WebView view)
        {
            if (view == null)
                return;

            NativeHandle handle = GetViewInstance(view);

            lock (GetViewCollectionSyncRoot(views))
            {
                views.Remove(view);

                if (!handle.IsEmpty)
                {
                    IWebView registered;

                    if (viewsByHandle.TryGetValue(handle.Handle, out registered) && ReferenceEquals(registered, view))
                        viewsByHandle.Remove(handle.Handle);

                    pendingSurfaces.Remove(handle.Handle);
                }

                pendingNewViewPostRequests.Remove(view.Identifier);
            }

            if (!handle.IsEmpty)
                ClearGlobalEventListeners(handle.Handle);
        }

        /// <summary>
        /// Records a native view the core created for a page (window.open, a popup), until its
        /// managed wrapper registers.
        /// </summary>
        /// <param name="newViewInstance">The native view.</param>
        /// <param name="parent">The view that opened it, or null.</param>
        /// <param name="childView">The temporary wrapper of the native view.</param>
        internal static void AddNewView(IntPtr newViewInstance, IWebView parent, ChildWebView childView)
        {
            if (IsZeroPointer(newViewInstance))
                return;

            lock (GetViewCollectionSyncRoot(views))
            {
                // Already taken over by a wrapper.
                if (viewsByHandle.ContainsKey(newViewInstance))
                    return;

                if (childView != null)
                    childViewsByHandle[newViewInstance] = childView;

                if (!unwrappedViews.Contains(newViewInstance))
                    unwrappedViews.Add(newViewInstance);
            }
        }

        /// <summary>
        /// Gets the view or control registered for a native view, or null.
        /// </summary>
        internal static IWebView GetView(IntPtr nativeView)
        {
            IWebView view;

            lock (GetViewCollectionSyncRoot(views))
                return viewsByHandle.TryGetValue(nativeView, out view) ? view : null;
        }

        /// <summary>
        /// Destroys a native view and forgets everything the core keeps for it.
        /// </summary>
        internal static void DestroyView(NativeHandle view)
        {
            if (view.IsEmpty)
                return;

            IWebView managed;
            ChildWebView child;

            lock (GetViewCollectionSyncRoot(views))
            {
                if (viewsByHandle.TryGetValue(view.Handle, out managed))
                {
                    viewsByHandle.Remove(view.Handle);
                    views.Remove(managed);
                    pendingNewViewPostRequests.Remove(managed.Identifier);
                }

                if (childViewsByHandle.TryGetValue(view.Handle, out child))
                    childViewsByHandle.Remove(view.Handle);

                unwrappedViews.Remove(view.Handle);
                pendingSurfaces.Remove(view.Handle);
            }

            if (managed != null && managed is IWebViewInternal)
                SetDestructionRequested(managed, true);

            if (child != null)
                child.DestroyTemporaryWindow();

            ClearGlobalEventListeners(view.Handle);

            if (!IsLive && !isShuttingDown)
                return;

            lock (syncRoot)
                NativeMethods.WebView_Destroy(ToHandleRef(view));
        }

        /// <summary>
        /// Destroys the native views that pages opened and no wrapper took over: all of them when
        /// the core shuts down, otherwise those whose temporary wrapper was disposed (the opener
        /// declined the view).
        /// </summary>
        internal static void DestroyUnwrappedViews()
        {
            List<IntPtr> toDestroy = new List<IntPtr>();

            lock (GetViewCollectionSyncRoot(views))
            {
                foreach (IntPtr handle in unwrappedViews)
                {
                    ChildWebView child;

                    // A view recorded without a temporary wrapper waits for its wrapper until the
                    // core shuts down.
                    if (isShuttingDown || (childViewsByHandle.TryGetValue(handle, out child) && child.IsDisposed))
                        toDestroy.Add(handle);
                }
            }

            foreach (IntPtr handle in toDestroy)
                CallDestroyView(Utilities.ToHandle(handle, null));
        }

        /// <summary>
        /// Sends a view an event of the given <see cref="WebViewEventType"/>.
        /// </summary>
        private static void SendViewEvent(IWebView view, int eventType)
        {
            IWebViewListener listener = view as IWebViewListener;

            if (listener == null)
                return;

            WebViewListener.FireEvent(listener, new WebViewEventArgs((WebViewEventType)eventType));
        }

        /// <summary>
        /// Raises <see cref="ViewCreated"/>.
        /// </summary>
        internal static void OnCreateView(CreatedViewEventArgs e)
        {
            EventHandler<CreatedViewEventArgs> handler = ViewCreated;
            if (handler != null)
                handler(null, e);
        }

        #endregion

        #region Surfaces

        /// <summary>
        /// Gives the surface factory the surface of a native view: the surface a handler of
        /// <see cref="CreatingSurface"/> or the view itself provides. A view whose wrapper is not
        /// registered yet gets a buffering proxy that takes its surface when the wrapper registers.
        /// </summary>
        /// <returns>The surface, or null for a bitmap surface of the core.</returns>
        internal static Surface CreateSurface(IntPtr nativeView, int width, int height)
        {
            IWebView view = GetView(nativeView);

            if (view == null)
            {
                ProxySurface pending = new ProxySurface(nativeView, width, height);

                lock (GetViewCollectionSyncRoot(views))
                    pendingSurfaces[nativeView] = pending;

                return pending;
            }

            ISurface surface = RequestSurface(view, width, height);

            if (surface == null)
                return null;

            // A surface of the core's own kind goes to the engine as it is; it learns its view and
            // size here, as a proxied surface does in AttachSurface.
            if (surface is Surface)
            {
                surface.Initialize(view, width, height);
                return (Surface)surface;
            }

            ProxySurface proxy = new ProxySurface(nativeView, width, height);
            AttachProxySurface(proxy, view, surface);
            return proxy;
        }

        /// <summary>
        /// Asks the handlers of <see cref="CreatingSurface"/>, then the view, for a surface.
        /// </summary>
        private static ISurface RequestSurface(IWebView view, int width, int height)
        {
            CreateSurfaceEventArgs e = new CreateSurfaceEventArgs(view, width, height);

            EventHandler<CreateSurfaceEventArgs> handler = CreatingSurface;
            if (handler != null)
                handler(null, e);

            ISurface surface = (ISurface)GetSurface(e);

            if (surface == null && view is IWebViewInternal)
                surface = ((IWebViewInternal)view).CreateDefaultSurface(e);

            // A surface given by a handler is the view's surface as well.
            WebView webView = view as WebView;
            if (webView != null && surface != null)
                webView.Surface = surface;

            return surface;
        }

        #endregion

        #region Downloads

        /// <summary>
        /// Called by a view when it requests a download: raises <see cref="Download"/> and adds
        /// the download to <see cref="Downloads"/>, restarting an earlier item of the same
        /// download instead of adding a second one.
        /// </summary>
        internal static void OnDownload(DownloadEventArgs e)
        {
            if (e == null)
                return;

            EventHandler<DownloadEventArgs> handler = Download;
            if (handler != null)
                handler(null, e);

            if (e.Cancel)
                return;

            DownloadItem item = (DownloadItem)GetDownloadItem(e);

            if (item == null)
                return;

            DownloadCollection collection = (DownloadCollection)GetDownloads();

            foreach (DownloadItem existing in collection)
            {
                if (ReferenceEquals(existing, item))
                    return;

                if (DownloadItemsEqual(existing, item) && !IsDownloadActive(existing))
                {
                    RestartDownload(existing, e, item.WebSession);
                    ReleaseDownload(item);
                    CallOnDownloadBegin(new DownloadBeginEventArgs(existing));
                    return;
                }
            }

            AddDownload(collection, item);
            CallOnDownloadBegin(new DownloadBeginEventArgs(item));
        }

        /// <summary>
        /// Raises <see cref="DownloadBegin"/>.
        /// </summary>
        internal static void OnDownloadBegin(DownloadBeginEventArgs e)
        {
            EventHandler<DownloadBeginEventArgs> handler = DownloadBegin;
            if (handler != null)
                handler(null, e);
        }

        #endregion

        #region Global Event Listeners

        /// <summary>
        /// Registers a callback of the page of <paramref name="view"/> for a global event.
        /// </summary>
        internal static void AddGlobalEventListener(IntPtr view, string eventName, JSObject callback)
        {
            if (IsZeroPointer(view) || IsNullOrEmpty(eventName) || callback == null)
                return;

            lock (GetViewCollectionSyncRoot(views))
            {
                Dictionary<string, List<JSObject>> map;

                if (!globalEventListeners.TryGetValue(view, out map))
                {
                    map = new Dictionary<string, List<JSObject>>();
                    globalEventListeners[view] = map;
                }

                List<JSObject> list;

                if (!map.TryGetValue(eventName, out list))
                {
                    list = new List<JSObject>();
                    map[eventName] = list;
                }

                foreach (JSObject registered in list)
                {
                    // Already registered: the collection owns one reference only.
                    if (registered == callback)
                    {
                        DisposeJSObject(callback);
                        return;
                    }
                }

                list.Add(callback);
            }
        }

        /// <summary>
        /// Removes a callback of the page of <paramref name="view"/> from a global event. The
        /// callback passed in and the registered one are both released.
        /// </summary>
        internal static void RemoveGlobalEventListener(IntPtr view, string eventName, JSObject callback)
        {
            if (callback == null)
                return;

            lock (GetViewCollectionSyncRoot(views))
            {
                Dictionary<string, List<JSObject>> map;
                List<JSObject> list;

                if (!IsNullOrEmpty(eventName) && globalEventListeners.TryGetValue(view, out map) && map.TryGetValue(eventName, out list))
                {
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        JSObject registered = list[i];

                        if (registered != callback)
                            continue;

                        RemoveObjectAt(list, i);

                        if (!ReferenceEquals(registered, callback))
                            DisposeJSObject(registered);
                    }

                    if (list.Count == 0)
                        map.Remove(eventName);

                    if (GetObjectMapCount(map) == 0)
                        globalEventListeners.Remove(view);
                }
            }

            DisposeJSObject(callback);
        }

        /// <summary>
        /// Removes and releases every global event callback of the page of a view.
        /// </summary>
        internal static void ClearGlobalEventListeners(IntPtr view)
        {
            Dictionary<string, List<JSObject>> map;

            lock (GetViewCollectionSyncRoot(views))
            {
                if (!globalEventListeners.TryGetValue(view, out map))
                    return;

                globalEventListeners.Remove(view);
            }

            foreach (List<JSObject> list in map.Values)
            {
                foreach (JSObject callback in list)
                    DisposeJSObject(callback);
            }
        }

        /// <summary>
        /// Calls, asynchronously, the global callbacks of every page registered for an event with
        /// the event name and the identifier of the view it came from.
        /// </summary>
        internal static void FireGlobalEvent(string eventName, int sourceViewId)
        {
            if (IsNullOrEmpty(eventName) || !IsLive)
                return;

            List<JSObject> callbacks = new List<JSObject>();

            lock (GetViewCollectionSyncRoot(views))
            {
                foreach (KeyValuePair<IntPtr, Dictionary<string, List<JSObject>>> pair in globalEventListeners)
                {
                    // Only pages whose view is still registered can run a callback.
                    if (!viewsByHandle.ContainsKey(pair.Key))
                        continue;

                    foreach (KeyValuePair<string, List<JSObject>> entry in pair.Value)
                    {
                        if (StringsEqual(entry.Key, eventName))
                            callbacks.AddRange(entry.Value);
                    }
                }
            }

            foreach (JSObject callback in callbacks)
            {
                if (callback.IsDisposed || GetObjectType(callback) == JSObjectType.Local)
                    continue;

                callback.InvokeAsync("call", new JSValue[] { (JSValue)ObjectToValue(callback), (JSValue)eventName, (JSValue)sourceViewId });
            }
        }

        #endregion

        #region Resources

        /// <summary>
        /// The string hook behind <see cref="ResolveString"/>: the string as it is given.
        /// </summary>
        private static object ResolveStringAsIs(string value)
        {
            return value;
        }

        #endregion
    }

    #endregion WebCore
}
