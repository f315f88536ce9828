/*
 * Builds a JS event object on the host side: AddProperties copies named values onto this object
 * through the indexer, and the static helpers box primitives as JSValue or return fixed booleans.
 */
using System;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
	/// <summary>
	/// Represents JS Event object.
	/// </summary>
	internal class JSEventArgs : JSObject
	{
		#region Methods

		#region Internal

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddProperties( params JSEventProperty[] properties )
		{
			// Walks properties in array order; an undefined value leaves its name unset, an empty
			// array sets nothing, and a null array throws at properties.Length.
			for( Int32 i = 0; i < properties.Length; ++i )
			{
				JSEventProperty property = properties[ i ];
				if( !property.Value.IsUndefined )
				{
					this[ property.Name ] = property.Value;
				}
			}
		}

		#endregion

		#region Hidden

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObjStrMIL( object a )
		{
			return (JSValue)(String)a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObjIntLiteral( int value )
		{
			return (JSValue)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObjBoolLiteral( bool value )
		{
			return (JSValue)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool BooleanLiteralTrue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool BooleanLiteralFalse()
		{
			return false;
		}

		#endregion

		#endregion
	}
}
