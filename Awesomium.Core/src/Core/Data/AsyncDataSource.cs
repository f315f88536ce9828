using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Awesomium.Core.Data
{
    /// <summary>
    /// A data source that loads its resources away from the core's thread.
    /// </summary>
    /// <remarks>
    /// Every request is handed to <see cref="LoadResourceAsync"/> on a worker thread, which
    /// answers it with <see cref="DataSource.SendResponse"/> or
    /// <see cref="DataSource.SendRequestFailed"/>.
    /// </remarks>
    public abstract class AsyncDataSource : DataSource
    {
        /// <summary>
        /// Creates a data source that loads its resources on worker threads.
        /// </summary>
        protected AsyncDataSource()
        {
        }

        /// <summary>
        /// Loads the resource of a request and answers it. Runs on a worker thread.
        /// </summary>
        /// <param name="request">The request.</param>
        protected abstract void LoadResourceAsync(DataSourceRequest request);

        /// <summary>
        /// Starts loading the resource on a worker thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected sealed override void OnRequest(DataSourceRequest request)
        {
            Task.Factory.StartNew(LoadResource, request);
        }

        /// <summary>
        /// An exception thrown while loading fails the request instead of being lost on the
        /// worker thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadResource(object state)
        {
            DataSourceRequest request = (DataSourceRequest)state;

            try
            {
                LoadResourceAsync(request);
            }
            catch (Exception ex)
            {
                SendRequestFailed(request);
                AweDebug.LogException(ex);
            }
        }
    }
}
