/*
 * Pairs a web view with a delegate as a read-only value and defines equality on the pair: two
 * instances match when they hold the same view reference and equal delegates.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Awesomium.ComponentModel;

namespace Awesomium.Core
{
    internal struct WebCoreAction
    {
        /// <summary>
        /// Both fields are null, so this equals any instance built from two null arguments.
        /// </summary>
        public static WebCoreAction Empty;

        private IWebView view;

        private System.Action action;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static WebCoreAction()
        {
            Empty = default(WebCoreAction);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebCoreAction(IWebView view, System.Action action)
        {
            this.view = view;
            this.action = action;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Anything that is not a WebCoreAction, null included, gives false; otherwise the ==
            // operator decides.
            return obj is WebCoreAction && this == (WebCoreAction)obj;
        }

        public IWebView View
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return view;
            }
        }

        public System.Action Action
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return action;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(WebCoreAction wca1, WebCoreAction wca2)
        {
            // The operands are interfaces, so this compares references; the delegates are compared
            // only when the views match.
            if (wca1.View != wca2.View)
            {
                return false;
            }
            // Delegate equality holds for two separate delegates with the same target and method.
            return wca1.Action == wca2.Action;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(WebCoreAction wca1, WebCoreAction wca2)
        {
            return !(wca1 == wca2);
        }
    }
}
