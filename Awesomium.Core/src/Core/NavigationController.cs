using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    /// <summary>
    /// Keeps the navigation interceptor of every view and answers the core's navigation checks
    /// with it.
    /// </summary>
    /// <remarks>
    /// The core asks before a navigation starts, naming the view by the process and routing ids
    /// of its renderer; the view id built from those (<see cref="Utilities.GetViewId(int, int)"/>)
    /// finds the interceptor. Checks may come from a thread other than the core's, so the table is
    /// locked.
    /// </remarks>
    internal static class NavigationController
    {
        #region Fields
        private static readonly Dictionary<int, NavigationInterceptor> interceptors = new Dictionary<int, NavigationInterceptor>();
        private static readonly object syncRoot = new object();
        #endregion

        #region Methods
        /// <summary>
        /// Registers the interceptor of a view, replacing any interceptor registered for it before.
        /// </summary>
        /// <param name="viewId">The <see cref="IWebView.Identifier"/> of the view.</param>
        /// <param name="interceptor">The view's interceptor.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterInterceptor(int viewId, NavigationInterceptor interceptor)
        {
            if (interceptor == null)
                throw new ArgumentNullException("interceptor");

            lock (syncRoot)
                interceptors[viewId] = interceptor;
        }

        /// <summary>
        /// Removes an interceptor, under whatever view it was registered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UnregisterInterceptor(NavigationInterceptor interceptor)
        {
            if (interceptor == null)
                return;

            lock (syncRoot)
            {
                List<int> keys = null;

                foreach (KeyValuePair<int, NavigationInterceptor> pair in interceptors)
                {
                    if (!ReferenceEquals(pair.Value, interceptor))
                        continue;

                    if (keys == null)
                        keys = new List<int>();
                    keys.Add(pair.Key);
                }

                if (keys == null)
                    return;

                foreach (int key in keys)
                    interceptors.Remove(key);
            }
        }

        /// <summary>
        /// Gets the interceptor registered for a view, or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NavigationInterceptor GetInterceptor(int viewId)
        {
            NavigationInterceptor interceptor;

            lock (syncRoot)
                return interceptors.TryGetValue(viewId, out interceptor) ? interceptor : null;
        }

        /// <summary>
        /// Decides whether a navigation of a view may go ahead.
        /// </summary>
        /// <param name="originProcessId">Process id of the renderer that asks.</param>
        /// <param name="originRoutingId">Routing id of the view in that renderer.</param>
        /// <param name="url">The address to navigate to.</param>
        /// <returns>True when the navigation must be blocked: the interceptor's rule for the address
        /// is <see cref="NavigationRule.Deny"/>, or a BeginNavigation handler cancelled it.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool OnFilterNavigation(int originProcessId, int originRoutingId, Uri url)
        {
            if (url == null)
                return false;

            NavigationInterceptor interceptor = GetInterceptor(Utilities.GetViewId(originProcessId, originRoutingId));

            if (interceptor == null)
                return false;

            if (interceptor.GetRule(url.AbsoluteUri) == NavigationRule.Deny)
                return true;

            NavigationEventArgs e = new NavigationEventArgs(url);
            interceptor.OnBeginNavigation(e);

            return e.Cancel;
        }

        /// <summary>
        /// Passes the start of a frame load to the interceptor of the view.
        /// </summary>
        /// <param name="viewId">The <see cref="IWebView.Identifier"/> of the view.</param>
        /// <param name="e">The event data; a handler may cancel the load.</param>
        /// <returns>True when a handler cancelled the load.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool OnBeginLoadingFrame(int viewId, BeginLoadingFrameEventArgs e)
        {
            NavigationInterceptor interceptor = GetInterceptor(viewId);

            if (interceptor == null)
                return false;

            interceptor.OnBeginLoadingFrame(e);

            return e.Cancel;
        }
        #endregion
    }
}
