using System;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Provides data for the event the core raises when a view has been created and registered.
    /// </summary>
    public class CreatedViewEventArgs : EventArgs
    {
        private readonly IWebView view;
        private readonly IWebView parent;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CreatedViewEventArgs(IWebView view, IWebView parent)
        {
            this.view = view;
            this.parent = parent;
        }

        /// <summary>
        /// Gets the view that was created.
        /// </summary>
        public IWebView View
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return view; }
        }

        /// <summary>
        /// Gets the view that opened this one (for example through window.open), or null.
        /// </summary>
        public IWebView Parent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return parent; }
        }
    }
}
