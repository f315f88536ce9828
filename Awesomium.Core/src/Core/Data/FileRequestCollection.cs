/*
 * Keyed store of FileRequest values, each keyed by ViewId and Path joined with
 * Utilities.JoinWithExclamation.
 */
using System.Collections.Generic;

namespace Awesomium.Core.Data
{
    class FileRequestCollection : SynchronizedKeyedCollection<string, FileRequest>
    {

        protected override string GetKeyForItem(FileRequest item)
        {
            return Utilities.JoinWithExclamation(
                Utilities.ToStringFast(item.ViewId),
                item.Path);
        }

        /// <summary>
        /// Builds the key exactly as GetKeyForItem does, so the two must stay in step for lookups
        /// to succeed.
        /// </summary>
        public FileRequest this[DataSourceRequest request]
        {
            get
            {
                return base[Utilities.JoinWithExclamation(
                    Utilities.ToStringFast(request.ViewId),
                    request.Path)];
            }
        }

    }
}
