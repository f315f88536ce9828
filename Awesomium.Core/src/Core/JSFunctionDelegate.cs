/*
 * Wraps any one of four callback delegate kinds in a single value type, so that a method bound to
 * JavaScript can be stored and called in the same way. Each constructor stores its delegate in the
 * matching field and sets the type tag. It then passes the delegate to CheckName, which records
 * the method's name and the anonymous flag. Invoke reads the tag to pick the delegate to call and,
 * for the synchronous kinds, writes the result back into the event arguments. Implicit conversions
 * let callers pass plain delegates where this struct is expected and get them back out.
 */
using System;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Tag telling which delegate field is populated; None is what a default-constructed struct
    /// holds, as in Empty.
    /// </summary>
    enum JSFunctionType : byte
    {
        None = 0,
        Synchronous,
        Asynchronous,
        SynchronousHandler,
        AsynchronousHandler
    }

    struct JSFunctionDelegate
	{		
		/// <summary>
		/// A constructor sets only the field that matches this tag, so the other three stay null.
		/// </summary>
		private JSFunctionType type;
		private JSFunctionAsyncHandler asyncCallback;
		private JSFunctionHandler callback;
		private JavascriptAsyncMethodHandler javascriptAsyncMethodHandler;
		private JavascriptMethodHandler javascriptMethodHandler;
		private string name;
		private bool isAnonymous;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static JSFunctionDelegate()
		{
			Empty = new JSFunctionDelegate();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSFunctionDelegate(JSFunctionAsyncHandler callback)
            : this()
        {
            this.asyncCallback = callback;
            type = JSFunctionType.Asynchronous;

            CheckName(callback);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSFunctionDelegate(JSFunctionHandler callback)
            : this()
        {
            this.callback = callback;
            type = JSFunctionType.Synchronous;

            CheckName(callback);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSFunctionDelegate(JavascriptAsyncMethodHandler callback)
            : this()
        {
            this.javascriptAsyncMethodHandler = callback;
            type = JSFunctionType.AsynchronousHandler;

            CheckName(callback);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JSFunctionDelegate(JavascriptMethodHandler callback)
            : this()
        {
            this.javascriptMethodHandler = callback;
            type = JSFunctionType.SynchronousHandler;

            CheckName(callback);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CheckName(Delegate @delegate)
		{
			// Start as anonymous, since assigning a name through the Name setter clears the flag.
			// Special-name methods, such as property accessors or operators, keep a null name and
			// stay anonymous.
			isAnonymous = true;

			if(!@delegate.Method.IsSpecialName)
				Name = @delegate.Method.Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Invoke(IWebView view, JavascriptMethodEventArgs e)
		{
			JSFunctionType t = type;

			// When the caller expects a return value, an asynchronous kind is not called at all,
			// and e.ReturnValue is left untouched.
			if(e.ReturnsValue && !IsSynchronous)
				return;

            // Handler kinds receive the view and the full event arguments, while the plain
            // callback kinds below receive only e.Arguments. For None no branch matches, so
            // nothing runs.
            if (t == JSFunctionType.AsynchronousHandler)
            {
                javascriptAsyncMethodHandler(view, e);
                return;
            }
            else if (t == JSFunctionType.SynchronousHandler)
            {
                e.ReturnValue = javascriptMethodHandler(view, e);
                return;
            }
            else if (t == JSFunctionType.Asynchronous)
                asyncCallback(e.Arguments);
            else if (t == JSFunctionType.Synchronous)
                e.ReturnValue = callback(e.Arguments);
		}

		public bool IsEmpty
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return type == JSFunctionType.None; }
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return name; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set
			{
				// Assigning the same name again leaves the anonymous flag unchanged. Any different
				// value clears it, even null replacing an existing name.
				if(name != value)
				{
				    name = value;
				
	                // Not an anonymous function
	                isAnonymous = false;
				}
			}
		}

		public bool IsAnonymous
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return isAnonymous; }
		}

		public JSFunctionAsyncHandler AsyncCallback
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.asyncCallback; }
		}

		public JSFunctionHandler Callback
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.callback; }
		}

		public JavascriptAsyncMethodHandler AsyncMethodHandler
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.javascriptAsyncMethodHandler; }
		}

		public JavascriptMethodHandler MethodHandler
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.javascriptMethodHandler; }
		}

        public bool IsSynchronous
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only these two kinds produce a return value, which Invoke relies on when
                // e.ReturnsValue is set.
                return type == JSFunctionType.Synchronous || type == JSFunctionType.SynchronousHandler;
            }
        }


		[MethodImpl(MethodImplOptions.NoInlining)]
		public static implicit operator JSFunctionAsyncHandler(JSFunctionDelegate value)
		{
			// Returns the stored delegate only when this value was built from a
			// JSFunctionAsyncHandler. For any other kind the field is null, so null is returned.
			// The other outward conversions below work the same way for their own field.
			if(value.AsyncCallback != null)
				return value.AsyncCallback;
			else
				return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static implicit operator JSFunctionDelegate(JSFunctionAsyncHandler handler)
		{
			// A null handler throws here before reaching the constructor; each inward conversion
			// below checks the same way.
			if(handler == null)
				throw new ArgumentNullException("handler");
			return new JSFunctionDelegate(handler);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static implicit operator JSFunctionHandler(JSFunctionDelegate value)
		{
			if(value.Callback != null)
				return value.Callback;
			else
				return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static implicit operator JSFunctionDelegate(JSFunctionHandler handler)
		{
			if(handler == null)
				throw new ArgumentNullException("handler");
			return new JSFunctionDelegate(handler);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static implicit operator JavascriptAsyncMethodHandler(JSFunctionDelegate value)
		{
			if(value.AsyncMethodHandler != null)
				return value.AsyncMethodHandler;
			else
				return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static implicit operator JSFunctionDelegate(JavascriptAsyncMethodHandler handler)
		{
			if(handler == null)
				throw new ArgumentNullException("handler");
			return new JSFunctionDelegate(handler);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static implicit operator JavascriptMethodHandler(JSFunctionDelegate value)
		{
			if(value.MethodHandler != null)
				return value.MethodHandler;
			else
				return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static implicit operator JSFunctionDelegate(JavascriptMethodHandler handler)
		{
			if(handler == null)
				throw new ArgumentNullException("handler");
			return new JSFunctionDelegate(handler);
		}

		public static JSFunctionDelegate Empty;
	}
}
