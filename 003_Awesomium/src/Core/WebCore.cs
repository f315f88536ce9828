using System;
using System.Collections;
using System.Collections.Generic;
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
            cfOQbWpRZe((IWebView)view, value);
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
        internal static void InvokeCoreRoutine1()
        {
            nR0QZuATmr();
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
            j5yRhVstYS((CoreStartingEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeCoreRoutine2()
        {
            KG6RW1txO5();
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
        internal static void InvokeCoreRoutine3()
        {
            nWxQcXCmSy();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeCoreRoutine4()
        {
            hDpQXqs8AE();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToWebUrl(object url)
        {
            return Utilities.ToWebURL((Uri)url);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeCoreRoutine5()
        {
            eFwQHro2YI();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeCoreRoutine6()
        {
            evyQ7GCnoe();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallStartHandler(object args)
        {
            v1uR0yTHpM((CoreStartEventArgs)args);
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
            Ap0RKQvpux((CoreStartEventArgs)args);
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
    }

    #endregion WebCore
}
