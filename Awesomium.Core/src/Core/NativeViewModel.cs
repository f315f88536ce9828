using System;
using System.Threading;

namespace Awesomium.Core
{
    /// <summary>
    /// Base for view objects backed by a native handle; the native memory is freed at most once,
    /// and only when CMemOwn is set.
    /// </summary>
    public abstract class NativeViewModel : ViewModel, IDisposable
    {
        internal NativeHandle CPtr;

        internal bool CMemOwn;

        bool isDisposed;
        readonly bool isThreadSafe;

        /// <summary>
        /// Creates a wrapper that has no native object yet; the subclass sets CPtr once the native
        /// object exists.
        /// </summary>
        protected NativeViewModel()
        {
            CPtr = NativeHandle.Empty;
        }

        /// <summary>
        /// Wraps an existing native object; cMemoryOwn tells whether Dispose must delete it.
        /// </summary>
        internal NativeViewModel(IntPtr cPtr, bool cMemoryOwn)
            : this(cPtr, cMemoryOwn, false)
        {
        }

        /// <summary>
        /// Wraps an existing native object. A thread-safe wrapper may be used from any thread;
        /// the others only from the core's thread.
        /// </summary>
        internal NativeViewModel(IntPtr cPtr, bool cMemoryOwn, bool isThreadSafe)
        {
            CPtr = new NativeHandle(cPtr, this);
            CMemOwn = cMemoryOwn;
            this.isThreadSafe = isThreadSafe;
        }

        /// <summary>
        /// The finalizer pass frees nothing through the live pointer (see OnDelete overrides).
        /// </summary>
        ~NativeViewModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// Gets if this wrapper may be used from any thread.
        /// </summary>
        internal bool IsThreadSafe
        {
            get { return isThreadSafe; }
        }
        EventHandler disposed;
        public event EventHandler Disposed
        {
            add
            {
                // Lock-free add: retries until no other thread swapped the delegate between read
                // and write.
                EventHandler prevHandler;
                EventHandler currHandler = disposed;
                do
                {
                    prevHandler = currHandler;
                    EventHandler newHandler =
                        (EventHandler)Delegate.Combine(prevHandler, value);
                    currHandler = Interlocked.CompareExchange(ref disposed,
                        newHandler, prevHandler);

                } while (currHandler != prevHandler);
            }
            remove
            {
                // Same compare-and-swap loop as add, so a concurrent add or remove is never lost.
                EventHandler prevHandler;
                EventHandler currHandler = disposed;
                do
                {
                    prevHandler = currHandler;
                    EventHandler newHandler =
                        (EventHandler)Delegate.Remove(prevHandler, value);
                    currHandler = Interlocked.CompareExchange(ref disposed,
                        newHandler, prevHandler);

                } while (currHandler != prevHandler);
            }
        }

        internal static NativeHandle getCPtr(NativeViewModel obj)
        {
            // A null wrapper maps to the empty handle, so it can be passed on without a null
            // check.
            return (obj == null) ? NativeHandle.Empty : obj.CPtr;
        }

        internal virtual void VerifyLive()
        {
            if ((Utilities.IsZero(this.CPtr.Handle)))
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        public virtual void Dispose()
        {
            Dispose(true);
        }

        protected virtual void OnDispose()
        {
        }

        internal virtual void OnDelete(bool isDisposing)
        {
            // Subclasses that own native memory must override this; reaching the base means the
            // owned memory has no way to be freed.
            throw new MethodAccessException("C++ destructor does not have public access");
        }

        internal void Dispose(bool isDisposing)
        {
            if ((IsDisposed))
            {
                return;
            }

            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);

                // Call the OnDispose override to allow subclasses
                // to clean up additional references.
                if ((isDisposing))
                {
                    OnDispose();
                    GC.SuppressFinalize(this);
                }

                if ((CPtr.Handle != IntPtr.Zero))
                {
                    // Clearing CMemOwn before OnDelete keeps a second Dispose from deleting the
                    // same native object twice.
                    if ((CMemOwn))
                    {
                        CMemOwn = false;
                        OnDelete(isDisposing);
                    }

                    // An empty handle makes VerifyLive throw ObjectDisposedException from here on.
                    CPtr = NativeHandle.Empty;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }

            // Set after the lock is released, so two threads passing the early check can both get
            // here.
            IsDisposed = true;

            // Only an explicit Dispose raises the event; a finalizer pass (isDisposing false) does
            // not.
            if ((isDisposing && disposed != null))
            {
                disposed(this, EventArgs.Empty);
            }
        }

        public bool IsDisposed
        {
            get
            {
                return isDisposed;
            }
            internal set
            {
                if (isDisposed != value)
                {
                    isDisposed = value;
                    RaisePropertyChanged("IsDisposed");
                }
            }
        }
    }

}
