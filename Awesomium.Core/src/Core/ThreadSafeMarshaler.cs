/*
 * Converts managed wrappers to native pointers and back for interop calls, using two shared
 * instances that differ only in whether they check before handing out a handle. GetInstance
 * chooses the instance from the cookie and the entry assembly's attributes. Pointers coming back
 * from native code go through Utilities.ToHandleRef, which is passed the instance that produced
 * them.
 */
using System;

using System.Runtime.InteropServices;
using Awesomium.Core;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;


namespace Awesomium.Core {
#pragma warning disable 1591 //Ignore missing xml comments

    [AttributeUsage(AttributeTargets.Class |
                    AttributeTargets.Struct,
                    AllowMultiple = false,
                    Inherited = true)]
    internal class ThreadSafeAttribute : Attribute {
    }

#pragma warning restore 1591


    #region ThreadSafeMarshaler

    internal partial class ThreadSafeMarshaler : ICustomMarshaler {

        public const string THREAD_SAFE = "ThreadSafe";

        internal static readonly ThreadSafeMarshaler ThreadSafe;
        internal static readonly ThreadSafeMarshaler Default;

        static ThreadSafeMarshaler() {
            ThreadSafe = new ThreadSafeMarshaler(true);
            Default = new ThreadSafeMarshaler(false);
        }

        /// <summary>
        /// When true, MarshalManagedToNative returns the handle without the thread and disposal
        /// checks.
        /// </summary>
        private bool threadSafe;

        private ThreadSafeMarshaler(bool threadSafe) {
            this.threadSafe = threadSafe;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void CleanUpManagedData(object ManagedObj) {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void CleanUpNativeData(IntPtr pNativeData) {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public int GetNativeDataSize() {
            // Returning -1 tells the interop runtime that the managed type is not a value type of
            // fixed native size.
            return -1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public IntPtr MarshalManagedToNative(object managedObj) {
            // A raw IntPtr passes through unchanged, with no thread or disposal checks.
            if (managedObj is IntPtr)
                return (IntPtr)managedObj;
            else {
                HandleRef pointer;
                // A NativeViewModel gets its handle from getCPtr, and any other value must be a
                // HandleRef, or the cast throws InvalidCastException.
                if (managedObj is NativeViewModel)
                    pointer = NativeViewModel.getCPtr((NativeViewModel)managedObj);
                else
                    pointer = (HandleRef)managedObj;
                if (this.threadSafe)
                    return pointer.Handle;
                // The thread check runs before the disposal check, so a call from the wrong thread
                // fails even if the object is also disposed.
                if (!Utilities.IsThreadSafe(pointer))
                    throw new AweInvalidOperationException();
                if (Utilities.IsDisposed(pointer))
                    throw new AweObjectDisposedException(pointer.Wrapper);
                return pointer.Handle;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public object MarshalNativeToManaged(IntPtr pNativeData) {
            return Utilities.ToHandleRef(pNativeData, this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static ICustomMarshaler GetInstance(string pstrCookie) {
            // The cookie comparison is case-sensitive: "ThreadSafe" selects ThreadSafe, while
            // "threadsafe" selects Default unless the entry assembly carries
            // ThreadAffinityEnsuredAttribute.
            return (string.Compare(pstrCookie, THREAD_SAFE) != 0 && !Attribute.IsDefined(Assembly.GetEntryAssembly(), typeof(ThreadAffinityEnsuredAttribute))) ? Default : ThreadSafe;
        }
    }

    #endregion
}
