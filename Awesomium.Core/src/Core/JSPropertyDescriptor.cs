/*
 * Builds a JavaScript property descriptor as a JSObject whose entries use the standard descriptor
 * keys, so each property here reads or writes one entry through the object's indexer. The
 * constructor fills in only configurable and enumerable. Writable, value, get and set stay unset
 * unless assigned later. Two shared instances are created once in the static constructor.
 */
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
	/// <summary>
	/// This class is intended to set up a property in ECMAScript style.
	/// </summary>
	public sealed partial class JSPropertyDescriptor : JSObject
    {
        internal const string PROP_VALUE	    = "value";
		internal const string PROP_CONFIGURABLE = "configurable";
		internal const string PROP_ENUMERABLE   = "enumerable";
		internal const string PROP_WRITABLE     = "writable";
		internal const string PROP_GET		    = "get";
		internal const string PROP_SET		    = "set";

		public static JSPropertyDescriptor Default;
		public static JSPropertyDescriptor ECMAScriptDefault;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static JSPropertyDescriptor()
		{
			// Default is non-configurable but enumerable, while ECMAScriptDefault is both
			// configurable and enumerable. Both are single shared objects, so changing a property
			// on either one affects every user of it.
			Default = new JSPropertyDescriptor(false, true);			
			ECMAScriptDefault = new JSPropertyDescriptor(true, true);
		}
		
		/// <summary>
		/// Creates a local descriptor object with the given attributes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JSPropertyDescriptor(bool configurable, bool enumerable)
		{
			Configurable = configurable;
			Enumerable = enumerable;
		}

		private bool disposed;
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if(disposed)
				return;

			base.Dispose(disposing);
		}

		internal override bool IsDisposable
		{
			get
			{
				return !disposed;
			}
		}

		public JSValue Value
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this[PROP_VALUE]; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set { this[PROP_VALUE] = value; }
		}

		public bool Configurable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{ 
				// Reads the stored entry and applies the JSValue-to-bool cast. The setter stores
				// the bool back through an implicit conversion.
				return (bool)this[PROP_CONFIGURABLE];
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this[PROP_CONFIGURABLE] = value; }
		}

		public bool Enumerable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return (bool)this[PROP_ENUMERABLE];
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{ 
				this[PROP_ENUMERABLE] = (JSValue)value; 
			}
		}

		public bool Writable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{ 
				return (bool)this[PROP_WRITABLE];
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this[PROP_WRITABLE] = (JSValue)value;
			}
		}

		public JSFunction Get
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (JSFunction)this[PROP_GET]; }
		}

		public JSFunction Set
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (JSFunction)this[PROP_SET]; }
		}
    }
}
