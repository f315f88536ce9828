using System;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    /// <summary>
    /// A native pointer paired with the managed object that owns it. Converting it to a
    /// <see cref="HandleRef"/> keeps the owner reachable for the duration of a native call.
    /// </summary>
    [Serializable]
    public struct NativeHandle : IEquatable<NativeHandle>
    {
        #region Fields

        /// <summary>
        /// A handle with a zero pointer and no owner.
        /// </summary>
        public static readonly NativeHandle Empty = new NativeHandle(IntPtr.Zero, null);

        [NonSerialized]
        private readonly object wrapper;
        private readonly IntPtr handle;

        #endregion

        #region Constructors

        /// <summary>
        /// Pairs a native pointer with its managed owner.
        /// </summary>
        internal NativeHandle(IntPtr handle, object wrapper)
        {
            this.handle = handle;
            this.wrapper = wrapper;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the native pointer.
        /// </summary>
        public IntPtr Handle
        {
            get { return handle; }
        }

        /// <summary>
        /// Gets the managed object that owns the native pointer.
        /// </summary>
        internal object Wrapper
        {
            get { return wrapper; }
        }

        /// <summary>
        /// Gets if the native pointer is zero.
        /// </summary>
        public bool IsEmpty
        {
            get { return handle == IntPtr.Zero; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a <see cref="HandleRef"/> that keeps the same owner but carries a zero pointer.
        /// Used on the finalizer path, where the native object must not be touched any more.
        /// </summary>
        internal HandleRef GetEmpty()
        {
            return new HandleRef(wrapper, IntPtr.Zero);
        }

        /// <inheritdoc />
        public bool Equals(NativeHandle other)
        {
            return handle == other.handle;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return (obj is NativeHandle) && Equals((NativeHandle)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return handle.GetHashCode();
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return "0x" + handle.ToString(IntPtr.Size == 8 ? "X16" : "X8");
        }

        #endregion

        #region Operators

        /// <summary>
        /// Converts to a <see cref="HandleRef"/> that keeps the owner alive during a native call.
        /// </summary>
        public static implicit operator HandleRef(NativeHandle value)
        {
            return new HandleRef(value.wrapper, value.handle);
        }

        /// <summary>
        /// Gets the raw native pointer. The owner is not kept alive by the result.
        /// </summary>
        public static explicit operator IntPtr(NativeHandle value)
        {
            return value.handle;
        }

        /// <summary>
        /// Two handles are equal when they hold the same native pointer.
        /// </summary>
        public static bool operator ==(NativeHandle left, NativeHandle right)
        {
            return left.handle == right.handle;
        }

        /// <summary>
        /// Two handles differ when they hold different native pointers.
        /// </summary>
        public static bool operator !=(NativeHandle left, NativeHandle right)
        {
            return left.handle != right.handle;
        }

        #endregion
    }
}
