using System;
using System.Security.Permissions;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Security;

namespace Awesomium.Core
{
    /// <summary>
    /// Custom sychronization context used by the Core API.
    /// This allows the Core API to schedule work onto a specified thread when a 
    /// synchronized calls are made from the application to the Core API.
    /// 
    /// This also maintains a weak reference to the thread that created 
    /// the synchronization context.
    /// </summary>
    internal sealed partial class AwesomiumSynchronizationContext : SynchronizationContext
    {
        /// <summary>
        /// Weak reference to the main thread.
        /// </summary>
        WeakReference mainThread;

        /// <summary>
        /// Thread local flag guarding against re-entrant installation of the sync context.
        /// </summary>
        [ThreadStatic]
        private static bool settingContext;

        /// <summary>
        /// Thread local storage of the replaced sync context.
        /// </summary>
        [ThreadStatic]
        static SynchronizationContext currentContext;

        /// <summary>
        /// Create a copy of the sync context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override SynchronizationContext CreateCopy()
        {
            // The copy targets the same main thread as this instance; if that thread is gone the
            // setter ignores null and the copy has no main thread, so Send on it throws.
            return new AwesomiumSynchronizationContext(this.MainThread);
        }

        /// <summary>
        /// Post a message to the core's work queue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Post(SendOrPostCallback d, object state)
        {
            // Throws before queuing if the core is not running, so no callback is left waiting in
            // a queue that will never be drained.
            WebCore.VerifyRunning();
            WebCore.QueueWork(new WebCoreAsyncResult(null, d, state));
        }

        /// <summary>
        /// Send a message to the core's work queue and wait for it to complete.
        /// When called on the main thread, the callback is invoked directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Send(SendOrPostCallback d, object state)
        {
            // Checked first so a stopped core fails fast instead of blocking on a wait handle that
            // would never be set.
            WebCore.VerifyRunning();

            Thread current = this.MainThread;
            // The thread is held weakly, so it may have been collected or have exited; waiting on
            // it then would block forever.
            if (current == null || !current.IsAlive)
                throw new InvalidAsynchronousStateException(CoreResources.ERR_SyncCtxExited);

            // Calling on the main thread runs the callback inline, because queuing and waiting
            // from that thread could deadlock.
            if (Thread.CurrentThread.ManagedThreadId == current.ManagedThreadId)
            {
                d(state);
                return;
            }

            WebCoreAsyncResult result = new WebCoreAsyncResult(null, d, state);
            using (result)
            {
                // The event starts unsignaled and is expected to be set when the queued work
                // completes.
                result.AsyncWaitHandle = new ManualResetEvent(false);
                WebCore.QueueWork(result);
                // Skips the wait when the work already finished between queuing and this check.
                if (!result.IsCompleted)
                    result.AsyncWaitHandle.WaitOne();
            }
        }

        /// <summary>
        /// Installs custom sync context.
        /// This replaces the current one and retains the old one so that
        /// it can be restored when uninstalling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Install()
        {
            // Guards against re-entry on this thread while the context is being replaced.
            if (settingContext)
                return;

            // A cleared current context means any stored one is stale, so forget it and allow
            // installation again.
            if (SynchronizationContext.Current == null)
                currentContext = null;

            // A stored previous context means installation already happened on this thread.
            if (currentContext != null)
                return;

            settingContext = true;
            try
            {
                var sync = (AsyncOperationManager.SynchronizationContext);
                // Only a missing context or the plain base type is replaced; a UI framework's own
                // context is left in place.
                if (sync == null || sync.GetType() == typeof(SynchronizationContext))
                {
                    currentContext = sync;
                    // Replace the current context with our own
                    new PermissionSet(PermissionState.Unrestricted).Assert();
                    try
                    {
                        AsyncOperationManager.SynchronizationContext = new AwesomiumSynchronizationContext();
                    }
                    finally
                    {
                        // Reverted in finally so the assert never outlives the assignment, even if
                        // it throws.
                        CodeAccessPermission.RevertAssert();
                    }
                }
            }
            finally
            {
                settingContext = false;
            }
        }

        /// <summary>
        /// Uninstalls the custom sync context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Uninstall()
        {
            // Does nothing unless our context is the one currently installed, so another
            // framework's context is never overwritten.
            if (!(AsyncOperationManager.SynchronizationContext is AwesomiumSynchronizationContext))
                return;

            try
            {
                new PermissionSet(PermissionState.Unrestricted).Assert();
                var ctx = currentContext;
                // Installation may have replaced a null context; a plain base context is restored
                // then instead of null.
                if (ctx == null)
                    ctx = new SynchronizationContext();
                AsyncOperationManager.SynchronizationContext = ctx;
            }
            finally
            {
                // Cleared even on failure so a later Install on this thread is not blocked by a
                // stale value.
                currentContext = null;
                CodeAccessPermission.RevertAssert();
            }
        }

        /// <summary>
        /// Contructs a syhchronization context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private AwesomiumSynchronizationContext()
        {
            // The creating thread becomes the main thread that Send runs inline on.
            this.MainThread = Thread.CurrentThread;
        }

        /// <summary>
        /// Contructs a syhchronization context bound to the given main thread (used for copies).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private AwesomiumSynchronizationContext(Thread mainThread)
        {
            this.MainThread = mainThread;
        }

        /// <summary>
        /// Get the main thread.
        /// </summary>
        private Thread MainThread
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null once the thread has been collected, which Send treats as an exited
                // context.
                if (mainThread != null && mainThread.IsAlive)
                    return mainThread.Target as Thread;
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Null is ignored, leaving any earlier reference in place.
                if (value == null)
                    return;

                mainThread = new WeakReference(value);
            }
        }
    }
}
