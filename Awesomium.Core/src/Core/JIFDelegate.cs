/*
 * Wraps a JS object handed over by a page and uses it as a bridge. Each operation method packs its
 * arguments into a JSValue array and calls a page function of matching purpose by name, such as
 * "getProperty" or "invokeMember". It does so either with Invoke, returning the result, or with
 * InvokeAsync, returning nothing. Every such method first asks CanInvoke and falls back to false,
 * JSValue.Undefined or a no-op. Page globals such as window, document and body are read once
 * through the indexer and cached in fields, which Dispose releases.
 */
using System;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
	/// <summary>
	/// Represents a JS object implemented by the host application that provides callable functions
	/// available on the page's global JS object.
	/// </summary>
	internal class JIFDelegate    : JSObject
	{
		#region Fields

		/// <summary>
		/// Cache filled lazily by the matching properties below; each field stays null until its
		/// property is first read, and is reset to null by Dispose.
		/// </summary>
		private JSObject m_window;
		private JSObject m_document;
		private JSObject m_docElement;
		private JSObject m_body;
		private JSObject m_console;
		private JSObject m_json;
		private JSObject m_object;
		private JSObject m_arrayPrototype;
		private JSObject m_functionPrototype;

		#endregion

		#region Constructors

		/// <summary>
		/// Wraps the host object a page hands over on load. The new instance holds its own
		/// reference to the page object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal JIFDelegate( JSObject obj )
			: base( obj )
		{
		}

		#endregion

		#region Properties

		#region Hidden

		/// <summary>
		/// Reports false for this wrapper; the cached page objects are still released through
		/// Dispose.
		/// </summary>
		internal override Boolean IsDisposable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}

		#endregion

		#endregion

		#region Methods

		#region Hidden

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose( Boolean disposing )
		{
			// Only an explicit dispose releases the cached objects, each guarded by the JSObject
			// boolean test.
			if( disposing )
			{
				if( this.m_window )
				{ this.m_window.Dispose(); }
				if( this.m_document )
				{ this.m_document.Dispose(); }
				if( this.m_docElement )
				{ this.m_docElement.Dispose(); }
				if( this.m_body )
				{ this.m_body.Dispose(); }
				if( this.m_console )
				{ this.m_console.Dispose(); }
				if( this.m_json )
				{ this.m_json.Dispose(); }
				if( this.m_object )
				{ this.m_object.Dispose(); }
				if( this.m_arrayPrototype )
				{ this.m_arrayPrototype.Dispose(); }
				if( this.m_functionPrototype )
				{ this.m_functionPrototype.Dispose(); }
			}

			// Fields are cleared on both paths, so a later read of a getter fetches a fresh
			// object; base.Dispose runs last, after the cached objects are handled.
			this.m_window = null;
			this.m_document = null;
			this.m_docElement = null;
			this.m_body = null;
			this.m_object = null;
			this.m_arrayPrototype = null;
			this.m_functionPrototype = null;
			this.m_console = null;
			this.m_json = null;

			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override String ToString()
		{
			return "[object JIFDelegate]";
		}
		
		/// <summary>
		/// Any exception from the Global constructor is swallowed and null is returned, so callers
		/// must check for null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Global GetGlobal()
		{
			try
			{
				return new Global( this );
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Calls the page's "download" function with the point (x, y) and casts its result to
		/// Boolean; returns false without calling when CanInvoke fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean Download( Int32 x, Int32 y )
		{
			if( !this.CanInvoke() )
			{ return false; }
			return (Boolean)this.Invoke( "download", new JSValue[] { (JSValue)x, (JSValue)y } );
		}

		/// <summary>
		/// Sends the target object, the isGlobal flag and the property name in that order, the
		/// order the page-side function receives them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JSValue GetProperty( JSObject thisArg, Boolean isGlobal, String property )
		{
			if( !this.CanInvoke() )
			{ return JSValue.Undefined; }
			return this.Invoke( "getProperty", new JSValue[] { (JSValue)thisArg, (JSValue)isGlobal, (JSValue)property } );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetProperty( JSObject thisArg, String property, Boolean asynchronously, JSValue value, JSPropertyDescriptor descriptor )
		{
			if( !this.CanInvoke() )
			{ return; }

			// The asynchronous path discards the result; both paths send the same four arguments,
			// with value passed unchanged and descriptor converted to a JSValue.
			if( asynchronously )
			{
				this.InvokeAsync( "setProperty", new JSValue[] { (JSValue)thisArg, (JSValue)property, value, (JSValue)descriptor } );
			}
			else
			{
				this.Invoke( "setProperty", new JSValue[] { (JSValue)thisArg, (JSValue)property, value, (JSValue)descriptor } );
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public JSValue InvokeMember( JSObject thisArg, String methodName, JSValue[] arguments )
		{
			if( !this.CanInvoke() )
			{ return JSValue.Undefined; }
			// The whole arguments array becomes one JSValue, travelling as a single element of the
			// outer array after the target and the name.
			return this.Invoke( "invokeMember", new JSValue[] { (JSValue)thisArg, (JSValue)methodName, (JSValue)arguments } );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InvokeMemberAsync( JSObject thisArg, String methodName, JSValue[] arguments )
		{
			if( !this.CanInvoke() )
			{ return; }
			// Same arguments as InvokeMember, but sent through InvokeAsync, so no result comes
			// back.
			this.InvokeAsync( "invokeMember", new JSValue[] { (JSValue)thisArg, (JSValue)methodName, (JSValue)arguments } );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public JSValue InvokeMethod( JSObject method, JSValue[] arguments )
		{
			if( !this.CanInvoke() )
			{ return JSValue.Undefined; }
			// Sends only the function object and its arguments array, each as one JSValue; no
			// target object is passed.
			return this.Invoke( "invokeMethod", new JSValue[] { (JSValue)method, (JSValue)arguments } );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InvokeMethodAsync( JSObject method, JSValue[] arguments )
		{
			if( !this.CanInvoke() )
			{ return; }
			this.InvokeAsync( "invokeMethod", new JSValue[] { (JSValue)method, (JSValue)arguments } );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public JSObject GetAnonymous( UInt32 remoteId, String methodName )
		{
			if( !this.CanInvoke() )
			{ return (JSObject)JSValue.Undefined; }
			// The UInt32 id is widened to Double before conversion; every UInt32 is exact as a
			// double, e.g. 4294967295 arrives as 4294967295.0. The result is cast to JSObject, as
			// is JSValue.Undefined on the fallback path.
			return (JSObject)this.Invoke( "getAnonymous", new JSValue[] { (JSValue)(Double)remoteId, (JSValue)methodName } );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public JSObject GetAsyncAnonymous( UInt32 remoteId, String methodName )
		{
			if( !this.CanInvoke() )
			{ return (JSObject)JSValue.Undefined; }
			// Same as GetAnonymous but calls "getAsyncAnonymous".
			return (JSObject)this.Invoke( "getAsyncAnonymous", new JSValue[] { (JSValue)(Double)remoteId, (JSValue)methodName } );
		}
		
		/// <summary>
		/// These three lookups each send only the target object and return the page function's
		/// JSValue as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JSValue GetPropertyNames( JSObject thisArg )
		{
			if( !this.CanInvoke() )
			{ return JSValue.Undefined; }
			return this.Invoke( "getPropertyNames", new JSValue[] { (JSValue)thisArg } );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public JSValue GetEnumerablePropertyNames( JSObject thisArg )
		{
			if( !this.CanInvoke() )
			{ return JSValue.Undefined; }
			return this.Invoke( "getEnumerablePropertyNames", new JSValue[] { (JSValue)thisArg } );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public JSValue GetObjectDescriptor( JSObject thisArg )
		{
			if( !this.CanInvoke() )
			{ return JSValue.Undefined; }
			return this.Invoke( "getObjectDescriptor", new JSValue[] { (JSValue)thisArg } );
		}

		/// <summary>
		/// The logging methods and ThrowError send the message through InvokeAsync and return at
		/// once; ThrowError itself raises nothing in .NET.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LogInfo( string message )
		{
			if( !this.CanInvoke() )
			{ return; }
			this.InvokeAsync( "logInfo", new JSValue[] { (JSValue)message } );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LogWarning( string message )
		{
			if( !this.CanInvoke() )
			{ return; }
			this.InvokeAsync( "logWarning", new JSValue[] { (JSValue)message } );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LogError( String message )
		{
			if( !this.CanInvoke() )
			{ return; }
			this.InvokeAsync( "logError", new JSValue[] { (JSValue)message } );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ThrowError( string message )
		{
			if( !this.CanInvoke() )
			{ return; }
			this.InvokeAsync( "throwError", new JSValue[] { (JSValue)message } );
		}

		#endregion

		#endregion

		#region Properties

		#region Public

		/// <summary>
		/// Each getter reads its key through the indexer on first use and caches it; later reads
		/// return the cached object while the field passes the boolean test.
		/// </summary>
		public JSObject Window
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if( !this.m_window )
				{ this.m_window = (JSObject)this[ "window" ]; }
				return this.m_window;
			}
		}

		public JSObject Document
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if( !this.m_document )
				{ this.m_document = (JSObject)this[ "document" ]; }
				return this.m_document;
			}
		}

		public JSObject DocumentElement
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if( !this.m_docElement )
				{ this.m_docElement = (JSObject)this[ "documentElement" ]; }
				return this.m_docElement;
			}
		}

		public JSObject Body
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if( !this.m_body )
				{ this.m_body = (JSObject)this[ "body" ]; }
				return this.m_body;
			}
		}

		/// <summary>
		/// Key names differ from property names here: Object reads "objectGeneric", ArrayPrototype
		/// "arrayGeneric", FunctionPrototype "functionGeneric".
		/// </summary>
		public JSObject Object
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if( !this.m_object )
				{ this.m_object = (JSObject)this[ "objectGeneric" ]; }
				return this.m_object;
			}
		}

		public JSObject ArrayPrototype
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if( !this.m_arrayPrototype )
				{ this.m_arrayPrototype = (JSObject)this[ "arrayGeneric" ]; }
				return this.m_arrayPrototype;
			}
		}

		public JSObject FunctionPrototype
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if( !this.m_functionPrototype )
				{ this.m_functionPrototype = (JSObject)this[ "functionGeneric" ]; }
				return this.m_functionPrototype;
			}
		}

		public JSObject Console
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if( !this.m_console )
				{ this.m_console = (JSObject)this[ "console" ]; }
				return this.m_console;
			}
		}

		public JSObject JSON
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if( !this.m_json )
				{ this.m_json = (JSObject)this[ "JSON" ]; }
				return this.m_json;
			}
		}

		#endregion

		#region Other

		/// <summary>
		/// Gate for every page call: false once disposed or when Type is not JSObjectType.Remote,
		/// in which case callers skip the call and return their fallback.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Boolean CanInvoke()
		{
			return !this.IsDisposed &&
			       this.Type == JSObjectType.Remote;
		}

		#endregion

		#endregion

		/// <summary>
		/// These static helpers each apply one cast or conversion to a boxed value, such as
		/// JSObject to bool or String to JSValue, and return the result boxed; the literal helpers
		/// return fixed values.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject( object a )
		{
			((JSObject)a).Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Boolean BooleanLiteralTrue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool BooleanLiteralFalse()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool BoolMIL( object a )
		{
			// Unboxes to JSObject and applies its bool conversion, the same test the getters and
			// Dispose use.
			return (bool)(JSObject)a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObjIntLiteral( int value )
		{
			return (JSValue)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IBoolMIL( object a )
		{
			return (bool)(JSValue)a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObjJSObjMIL( object a )
		{
			return (JSValue)(JSObject)a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObjStrMIL( object a )
		{
			return (JSValue)(String)a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObjJSValArrMIL( object a )
		{
			// Turns a whole JSValue array into one JSValue, as InvokeMember does with its
			// arguments.
			return (JSValue)(JSValue[])a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ObjJSValMIL( object a )
		{
			// Works in the reverse direction from the helpers above: a boxed JSValue cast to
			// JSObject.
			return (JSObject)(JSValue)a;
		}
	}
}
