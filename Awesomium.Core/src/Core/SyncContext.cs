/*
 * Two scope objects that raise a flag on a view for as long as they live: construction sets it
 * true and Dispose sets it false, so each is meant to wrap a using block. The flag is a plain
 * bool, so disposing an inner scope clears it even while an outer one is still open.
 */
using System;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
	// These classes allow us to create sync javascript evaluation
	// bypassing the dispatcher
	sealed class SyncJavascriptContext : IDisposable
	{
		IWebViewInternal view;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SyncJavascriptContext(IWebViewInternal view)
		{
			this.view = view;
            view.IsSynchronousJSContext = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void IDisposable.Dispose()
		{
			view.IsSynchronousJSContext = false;
		}
	}

    sealed class SyncMessageDispatcherContext : IDisposable
    {
        IWebViewInternal view;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SyncMessageDispatcherContext(IWebViewInternal view)
        {
            this.view = view;
            view.IsInSyncMessageDispatcher = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDisposable.Dispose()
        {
            view.IsInSyncMessageDispatcher = false;
        }
    }
}
