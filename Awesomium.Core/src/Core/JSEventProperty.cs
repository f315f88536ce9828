using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
	/// <summary>
	/// Represents a property added to a JavaScript Event object.
	/// </summary>
	internal struct JSEventProperty
	{
		#region Constructors

		/// <summary>
		/// Constructs a new JSEventProperty with the specified attributes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JSEventProperty( string name, JSValue value )
		{
			// The name is stored as given; it is not checked for null or empty here.
			this.m_name = name;
			this.m_value = value;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the name of this property.
		/// </summary>
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_name;
			}
		}

		/// <summary>
		/// Gets the value of this property.
		/// </summary>
		public JSValue Value
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_value;
			}
		}

		#endregion

		#region Fields

		/// <summary>
		/// Neither field is changed after construction, since only getters are exposed.
		/// </summary>
		private string m_name;

		private JSValue m_value;

		#endregion

		#region Hidden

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
	}
}
