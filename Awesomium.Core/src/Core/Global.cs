using System;

namespace Awesomium.Core
{
    /// <summary>
    /// Represents the Javascript's global scope.
    /// </summary>
    public sealed class Global : IDisposable
    {
        private JSObject window_;
        private JSObject document_;
        private JSObject ObjectFunction_;
        private JSObject ArrayPrototype_;
        private JSObject FunctionPrototype_;
        private JSObject console_;
        private JSObject JSON_;
        private bool disposed_;

        /// <summary>
        /// Takes the globals of a page from its host object. Each one is held through its own
        /// wrapper, so disposing this instance leaves the host object's cached globals alone.
        /// Globals the page does not have are left null.
        /// </summary>
        internal Global(JIFDelegate jsDelegate)
        {
            if (ReferenceEquals(jsDelegate, null))
                throw new ArgumentNullException("jsDelegate");

            window_ = Clone(jsDelegate.Window);
            document_ = Clone(jsDelegate.Document);
            ObjectFunction_ = Clone(jsDelegate.Object);
            ArrayPrototype_ = Clone(jsDelegate.ArrayPrototype);
            FunctionPrototype_ = Clone(jsDelegate.FunctionPrototype);
            console_ = Clone(jsDelegate.Console);
            JSON_ = Clone(jsDelegate.JSON);
        }

        private static JSObject Clone(JSObject value)
        {
            // Only usable objects are cloned; null, undefined and disposed ones give null.
            return value ? value.OnClone() : null;
        }

        /// <summary>
        /// Implemented explicitly, so callers must cast to IDisposable (or use a using block) to
        /// release the handles.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls are a no-op once disposed_ is set.
            if (disposed_)
                return;

            if (disposing)
            {
                // Each handle goes through JSObject's own bool conversion first, so Dispose is
                // only called on handles that report themselves as usable.
                if ((bool)window_)
                {
                    window_.Dispose();
                }

                if ((bool)document_)
                {
                    document_.Dispose();
                }

                if ((bool)ObjectFunction_)
                {
                    ObjectFunction_.Dispose();
                }

                if ((bool)ArrayPrototype_)
                {
                    ArrayPrototype_.Dispose();
                }

                if ((bool)FunctionPrototype_)
                {
                    FunctionPrototype_.Dispose();
                }

                if ((bool)console_)
                {
                    console_.Dispose();
                }

                if ((bool)JSON_)
                {
                    JSON_.Dispose();
                }

                // This is reached only on the disposing path.
                GC.SuppressFinalize(this);
            }

            // The fields are cleared on both paths, so after disposal every getter returns null
            // and IsValid is false.
            window_ = null;
            document_ = null;
            ObjectFunction_ = null;
            ArrayPrototype_ = null;
            FunctionPrototype_ = null;
            console_ = null;
            JSON_ = null;
            disposed_ = true;
        }

        /// <summary>
        /// Gets the global scope of the current Javascript execution context, or <c>null</c> if there is none.
        /// </summary>
        public static Global Current
        {
            get
            {
                // Outside an execution context this returns null without touching
                // JavascriptExecutionContext.Default.
                if (!JavascriptExecutionContext.InExecutionContext)
                    return null;

                // Entries are weak references, so hosts that have already been collected are
                // skipped. The first live Global in the enumeration order of Objects is returned,
                // and any later ones are ignored.
                foreach (var weakHost in JavascriptExecutionContext.Default.Objects)
                {
                    if (!weakHost.IsAlive)
                        continue;

                    Global value = weakHost.Target as Global;
                    if (value != null)
                        return value;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets whether this instance has not been disposed.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return !disposed_;
            }
        }

        /// <summary>
        /// The Javascript Window object.
        /// </summary>
        public object window
        {
            get
            {
                // This returns null once the instance has been disposed.
                return window_;
            }
        }

        /// <summary>
        /// The Javascript Document object.
        /// </summary>
        public object document
        {
            get
            {
                return document_;
            }
        }

        /// <summary>
        /// The Javascript Console object.
        /// </summary>
        public object console
        {
            get
            {
                return console_;
            }
        }

        /// <summary>
        /// The Javascript JSON object.
        /// You may use <c>JSON.stringify</c> and <c>JSON.parse</c>.
        /// </summary>
        public object JSON
        {
            get
            {
                return JSON_;
            }
        }

        /// <summary>
        /// The Javascript Object function.
        /// You may use <c>Object.getPrototypeOf</c>, <c>Object.setPrototypeOf</c>, and many other functions to manage objects.
        /// </summary>
        public object Object
        {
            get
            {
                return ObjectFunction_;
            }
        }

        /// <summary>
        /// The prototype object for Javascript Arrays.
        /// </summary>
        public object ArrayPrototype
        {
            get
            {
                return ArrayPrototype_;
            }
        }

        /// <summary>
        /// The prototype object for Javascript Functions.
        /// </summary>
        public object FunctionPrototype
        {
            get
            {
                return FunctionPrototype_;
            }
        }

        /// <summary>
        /// Casts this instance to its corresponding truth value.
        /// </summary>
        public static implicit operator bool(Global value)
        {
            // A null reference converts to false instead of throwing, so "if (global)" is a
            // combined null and disposal check.
            if (ReferenceEquals(value, null))
                return false;
            return value.IsValid;
        }
    }
}
