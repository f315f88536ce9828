using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace Awesomium.Core
{
    /// <summary>
    /// Represents a Javascript value: undefined, null, a boolean, a number, a string, an object or an array.
    /// </summary>
    /// <remarks>
    /// A JSValue is a managed value. It is converted to a native value only when it crosses to the
    /// engine (property writes, invocations, method-call results) and read back from native values
    /// the engine returns, so it needs no disposal. An object value holds a <see cref="JSObject" />.
    /// </remarks>
    public struct JSValue
    {
        #region Fields

        /// <summary>
        /// The kind of value held. The default value of the struct is <see cref="Undefined" />.
        /// </summary>
        private enum Kind : byte
        {
            Undefined = 0,
            Null,
            Boolean,
            Integer,
            Double,
            String,
            Object,
            Array
        }

        private readonly Kind type;
        private readonly bool boolValue;
        private readonly int intValue;
        private readonly double doubleValue;
        /// <summary>
        /// Holds the string, the <see cref="JSObject" /> or the JSValue[] of reference values.
        /// </summary>
        private readonly object reference;

        /// <summary>
        /// The Javascript "undefined" value.
        /// </summary>
        public static readonly JSValue Undefined = new JSValue();

        /// <summary>
        /// The Javascript "null" value.
        /// </summary>
        public static readonly JSValue Null = new JSValue(Kind.Null);

        /// <summary>
        /// A shared empty argument list.
        /// </summary>
        public static readonly JSValue[] EmptyArgs = new JSValue[0];

        #endregion

        #region Constructors

        private JSValue(Kind type)
            : this()
        {
            this.type = type;
        }

        /// <summary>
        /// Creates a boolean value.
        /// </summary>
        public JSValue(bool value)
            : this(Kind.Boolean)
        {
            boolValue = value;
        }

        /// <summary>
        /// Creates an integer number value.
        /// </summary>
        public JSValue(int value)
            : this(Kind.Integer)
        {
            intValue = value;
        }

        /// <summary>
        /// Creates a floating point number value.
        /// </summary>
        public JSValue(double value)
            : this(Kind.Double)
        {
            doubleValue = value;
        }

        /// <summary>
        /// Creates a string value. A null string gives the "null" value.
        /// </summary>
        public JSValue(string value)
            : this(value == null ? Kind.Null : Kind.String)
        {
            reference = value;
        }

        /// <summary>
        /// Creates an object value. A null object gives the "null" value and the undefined object
        /// gives the "undefined" value.
        /// </summary>
        public JSValue(JSObject value)
            : this(ReferenceEquals(value, null) ? Kind.Null :
                   (value.IsUndefined ? Kind.Undefined : Kind.Object))
        {
            if (type == Kind.Object)
                reference = value;
        }

        /// <summary>
        /// Creates an array value. A null array gives the "null" value.
        /// </summary>
        public JSValue(JSValue[] value)
            : this(value == null ? Kind.Null : Kind.Array)
        {
            reference = value;
        }

        /// <summary>
        /// Reads a native JSValue. A null pointer gives the "null" value. When
        /// <paramref name="cMemoryOwn" /> is set, the native value is deleted after it is read.
        /// </summary>
        internal JSValue(IntPtr cPtr, bool cMemoryOwn)
            : this()
        {
            if (cPtr == IntPtr.Zero)
            {
                type = Kind.Null;
                return;
            }

            HandleRef handle = new HandleRef(null, cPtr);

            try
            {
                if (NativeMethods.JSValue_IsUndefined(handle))
                {
                    type = Kind.Undefined;
                }
                else if (NativeMethods.JSValue_IsNull(handle))
                {
                    type = Kind.Null;
                }
                else if (NativeMethods.JSValue_IsBoolean(handle))
                {
                    type = Kind.Boolean;
                    boolValue = NativeMethods.JSValue_ToBoolean(handle);
                }
                else if (NativeMethods.JSValue_IsInteger(handle))
                {
                    type = Kind.Integer;
                    intValue = NativeMethods.JSValue_ToInteger(handle);
                }
                else if (NativeMethods.JSValue_IsNumber(handle))
                {
                    type = Kind.Double;
                    doubleValue = NativeMethods.JSValue_ToDouble(handle);
                }
                else if (NativeMethods.JSValue_IsString(handle))
                {
                    type = Kind.String;
                    reference = NativeMethods.JSValue_ToString(handle) ?? String.Empty;
                }
                else if (NativeMethods.JSValue_IsArray(handle))
                {
                    type = Kind.Array;
                    // The array belongs to the value; its elements are copied out.
                    reference = FromNativeArray(NativeMethods.JSValue_ToArray_0(handle));
                }
                else if (NativeMethods.JSValue_IsObject(handle))
                {
                    // The object belongs to the value; the wrapper gets its own native copy, so
                    // it outlives the value.
                    JSObject obj = JSObject.FromNative(NativeMethods.JSValue_ToObject_0(handle));

                    if (ReferenceEquals(obj, null))
                    {
                        type = Kind.Null;
                    }
                    else
                    {
                        type = Kind.Object;
                        reference = obj;
                    }
                }
                else
                {
                    type = Kind.Undefined;
                }
            }
            finally
            {
                if (cMemoryOwn)
                    NativeMethods.delete_JSValue(handle);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether this value is "undefined".
        /// </summary>
        public bool IsUndefined
        {
            get { return type == Kind.Undefined; }
        }

        /// <summary>
        /// Gets whether this value is "null".
        /// </summary>
        public bool IsNull
        {
            get { return type == Kind.Null; }
        }

        /// <summary>
        /// Gets whether this value is a boolean.
        /// </summary>
        public bool IsBoolean
        {
            get { return type == Kind.Boolean; }
        }

        /// <summary>
        /// Gets whether this value is an integer number.
        /// </summary>
        public bool IsInteger
        {
            get { return type == Kind.Integer; }
        }

        /// <summary>
        /// Gets whether this value is a floating point number.
        /// </summary>
        public bool IsDouble
        {
            get { return type == Kind.Double; }
        }

        /// <summary>
        /// Gets whether this value is a number (integer or floating point).
        /// </summary>
        public bool IsNumber
        {
            get { return type == Kind.Integer || type == Kind.Double; }
        }

        /// <summary>
        /// Gets whether this value is a string.
        /// </summary>
        public bool IsString
        {
            get { return type == Kind.String; }
        }

        /// <summary>
        /// Gets whether this value is an array.
        /// </summary>
        public bool IsArray
        {
            get { return type == Kind.Array; }
        }

        /// <summary>
        /// Gets whether this value is an object.
        /// </summary>
        public bool IsObject
        {
            get { return type == Kind.Object; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a new native JSValue holding this value. The caller owns it and must pass it
        /// to delete_JSValue.
        /// </summary>
        internal IntPtr CreateNative()
        {
            switch (type)
            {
                case Kind.Boolean:
                    return NativeMethods.new_JSValue_1(boolValue);

                case Kind.Integer:
                    return NativeMethods.new_JSValue_2(intValue);

                case Kind.Double:
                    return NativeMethods.new_JSValue_3(doubleValue);

                case Kind.String:
                    return NativeMethods.new_JSValue_4((string)reference);

                case Kind.Null:
                    // JSValue_Null returns the engine's shared null; the copy constructor gives
                    // one the caller may delete.
                    return NativeMethods.new_JSValue_7(new HandleRef(null, NativeMethods.JSValue_Null()));

                case Kind.Object:
                    {
                        JSObject obj = (JSObject)reference;

                        // A disposed object has no native side any more; it crosses as undefined.
                        if (obj.IsDisposed || obj.IsUndefined)
                            return NativeMethods.new_JSValue_0();

                        return NativeMethods.new_JSValue_5(JSObject.getCPtr(obj));
                    }

                case Kind.Array:
                    {
                        IntPtr array = CreateNativeArray((JSValue[])reference);

                        try
                        {
                            return NativeMethods.new_JSValue_6(new HandleRef(null, array));
                        }
                        finally
                        {
                            NativeMethods.delete_JSArray(new HandleRef(null, array));
                        }
                    }

                default:
                    return NativeMethods.new_JSValue_0();
            }
        }

        /// <summary>
        /// Creates a new native JSArray holding copies of the given values. The caller owns it and
        /// must pass it to delete_JSArray. A null list gives an empty array.
        /// </summary>
        internal static IntPtr CreateNativeArray(JSValue[] values)
        {
            IntPtr array = NativeMethods.new_JSArray_0();
            HandleRef arrayRef = new HandleRef(null, array);

            if (values == null)
                return array;

            foreach (JSValue value in values)
            {
                IntPtr item = value.CreateNative();

                try
                {
                    // The array keeps its own copy of the pushed value.
                    NativeMethods.JSArray_Push(arrayRef, item);
                }
                finally
                {
                    NativeMethods.delete_JSValue(new HandleRef(null, item));
                }
            }

            return array;
        }

        /// <summary>
        /// Reads the values of a native JSArray that the caller does not own. A null pointer gives
        /// an empty list.
        /// </summary>
        internal static JSValue[] FromNativeArray(IntPtr cPtr)
        {
            if (cPtr == IntPtr.Zero)
                return EmptyArgs;

            HandleRef handle = new HandleRef(null, cPtr);
            uint size = NativeMethods.JSArray_size(handle);

            if (size == 0)
                return EmptyArgs;

            JSValue[] values = new JSValue[size];

            // JSArray_At_0 returns the element held by the array, so it is read but not deleted.
            for (uint i = 0; i < size; i++)
                values[i] = new JSValue(NativeMethods.JSArray_At_0(handle, i), false);

            return values;
        }

        /// <summary>
        /// Gets the Javascript truth value: undefined, null, false, 0, NaN and "" are false; all
        /// other values, objects and arrays included, are true.
        /// </summary>
        private bool ToBoolean()
        {
            switch (type)
            {
                case Kind.Boolean:
                    return boolValue;

                case Kind.Integer:
                    return intValue != 0;

                case Kind.Double:
                    return doubleValue != 0.0 && !Double.IsNaN(doubleValue);

                case Kind.String:
                    return ((string)reference).Length > 0;

                case Kind.Object:
                    return !((JSObject)reference).IsDisposed;

                case Kind.Array:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets the Javascript number value (ToNumber): undefined and objects give NaN, null gives
        /// 0, strings are parsed ("" gives 0).
        /// </summary>
        private double ToDouble()
        {
            switch (type)
            {
                case Kind.Boolean:
                    return boolValue ? 1.0 : 0.0;

                case Kind.Integer:
                    return intValue;

                case Kind.Double:
                    return doubleValue;

                case Kind.Null:
                    return 0.0;

                case Kind.String:
                    {
                        string s = ((string)reference).Trim();
                        double result;

                        if (s.Length == 0)
                            return 0.0;

                        if (Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                            return result;

                        return Double.NaN;
                    }

                case Kind.Array:
                    {
                        // As in Javascript: [] is 0, [x] is the number of x, longer arrays are NaN.
                        JSValue[] items = (JSValue[])reference;

                        if (items.Length == 0)
                            return 0.0;

                        if (items.Length == 1)
                            return items[0].ToDouble();

                        return Double.NaN;
                    }

                default:
                    return Double.NaN;
            }
        }

        /// <summary>
        /// Gets the value as an integer: the number truncated toward zero, 0 for NaN and values out
        /// of range.
        /// </summary>
        private int ToInteger()
        {
            if (type == Kind.Integer)
                return intValue;

            double d = ToDouble();

            if (Double.IsNaN(d) || Double.IsInfinity(d) || d > Int32.MaxValue || d < Int32.MinValue)
                return 0;

            return (int)d;
        }

        private static string NumberToString(double value)
        {
            if (Double.IsNaN(value))
                return "NaN";

            if (Double.IsPositiveInfinity(value))
                return "Infinity";

            if (Double.IsNegativeInfinity(value))
                return "-Infinity";

            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the Javascript string form of this value, for example "undefined", "null",
        /// "true", "1.5", or the elements of an array joined with commas.
        /// </summary>
        public override string ToString()
        {
            switch (type)
            {
                case Kind.Null:
                    return "null";

                case Kind.Boolean:
                    return boolValue ? "true" : "false";

                case Kind.Integer:
                    return intValue.ToString(CultureInfo.InvariantCulture);

                case Kind.Double:
                    return NumberToString(doubleValue);

                case Kind.String:
                    return (string)reference;

                case Kind.Object:
                    return ((JSObject)reference).ToString();

                case Kind.Array:
                    {
                        // As Array.prototype.join: undefined and null elements become empty.
                        StringBuilder builder = new StringBuilder();
                        JSValue[] items = (JSValue[])reference;

                        for (int i = 0; i < items.Length; i++)
                        {
                            if (i > 0)
                                builder.Append(',');

                            if (!items[i].IsUndefined && !items[i].IsNull)
                                builder.Append(items[i].ToString());
                        }

                        return builder.ToString();
                    }

                default:
                    return "undefined";
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Creates a boolean value.
        /// </summary>
        public static implicit operator JSValue(bool value)
        {
            return new JSValue(value);
        }

        /// <summary>
        /// Creates an integer number value.
        /// </summary>
        public static implicit operator JSValue(int value)
        {
            return new JSValue(value);
        }

        /// <summary>
        /// Creates a floating point number value.
        /// </summary>
        public static implicit operator JSValue(double value)
        {
            return new JSValue(value);
        }

        /// <summary>
        /// Creates a string value; a null string gives "null".
        /// </summary>
        public static implicit operator JSValue(string value)
        {
            return new JSValue(value);
        }

        /// <summary>
        /// Creates an object value; a null object gives "null".
        /// </summary>
        public static implicit operator JSValue(JSObject value)
        {
            return new JSValue(value);
        }

        /// <summary>
        /// Creates an array value; a null array gives "null".
        /// </summary>
        public static implicit operator JSValue(JSValue[] value)
        {
            return new JSValue(value);
        }

        /// <summary>
        /// Gets the Javascript truth value of a value, so a JSValue can be tested directly in
        /// conditions and combined with &amp;&amp; and ||.
        /// </summary>
        public static implicit operator bool(JSValue value)
        {
            return value.ToBoolean();
        }

        /// <summary>
        /// Gets the value as an integer (0 when it is not a finite number).
        /// </summary>
        public static explicit operator int(JSValue value)
        {
            return value.ToInteger();
        }

        /// <summary>
        /// Gets the value as a number (NaN when it is not a number).
        /// </summary>
        public static explicit operator double(JSValue value)
        {
            return value.ToDouble();
        }

        /// <summary>
        /// Gets the value as a string. Undefined and null give a null string.
        /// </summary>
        public static explicit operator string(JSValue value)
        {
            if (value.type == Kind.Undefined || value.type == Kind.Null)
                return null;

            return value.ToString();
        }

        /// <summary>
        /// Gets the object held by the value. Null gives a null reference; any other value that
        /// is not an object gives <see cref="JSObject.Undefined" />.
        /// </summary>
        public static explicit operator JSObject(JSValue value)
        {
            if (value.type == Kind.Object)
                return (JSObject)value.reference;

            if (value.type == Kind.Null)
                return null;

            return JSObject.Undefined;
        }

        /// <summary>
        /// Gets the function held by the value. Null gives a null reference; any other value that
        /// is not an object gives the undefined function.
        /// </summary>
        public static explicit operator JSFunction(JSValue value)
        {
            if (value.type == Kind.Object)
            {
                JSObject obj = (JSObject)value.reference;
                return (obj as JSFunction) ?? new JSFunction(obj);
            }

            if (value.type == Kind.Null)
                return null;

            return (JSFunction)JSObject.Undefined;
        }

        /// <summary>
        /// Gets the elements of an array value. Any other value gives a null reference.
        /// </summary>
        public static explicit operator JSValue[](JSValue value)
        {
            if (value.type == Kind.Array)
                return (JSValue[])value.reference;

            return null;
        }

        #endregion
    }
}
