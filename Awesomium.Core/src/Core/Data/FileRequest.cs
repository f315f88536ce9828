/*
 * Value type that identifies a file request by path and view id, with equality, hashing and
 * conversion from DataSourceRequest built on those fields.
 */
using System;

namespace Awesomium.Core.Data
{
    partial struct FileRequest
    {

        /// <summary>
        /// Empty is the default value: Path null and ViewId 0.
        /// </summary>
        static FileRequest()
        {
            Empty = new FileRequest();
        }

        /// <summary>
        /// Frame is not assigned here and keeps its default.
        /// </summary>
        public FileRequest(String path, Int32 viewId)
            : this()
        {
            this.Path = path;
            this.ViewId = viewId;
        }

        public override Int32 GetHashCode()
        {
            return this.Path.GetHashCode() ^ this.ViewId.GetHashCode();
        }

        public override Boolean Equals(Object obj)
        {
            return obj is FileRequest && this == (FileRequest)obj;
        }

        /// <summary>
        /// Traced through the branches, the result is true exactly when Path and ViewId both match,
        /// and Frame never decides it.
        /// </summary>
        public static Boolean operator ==(FileRequest fr1, FileRequest fr2)
        {
            if (Object.ReferenceEquals(fr1, null))
                return Object.ReferenceEquals(fr2, null);
            else if (Object.ReferenceEquals(fr2, null))
                return Object.ReferenceEquals(fr1, null);
            else if (fr1.Path == fr2.Path && fr1.ViewId == fr2.ViewId && fr1.Frame == fr2.Frame)
                return true;
            else if (fr1.Path == fr2.Path)
                return fr1.ViewId == fr2.ViewId;
            else
                return false;
        }

        public static Boolean operator !=(FileRequest fr1, FileRequest fr2)
        {
            return !(fr1 == fr2);
        }

        /// <summary>
        /// Copies only Path and ViewId, so the result equals any stored request for the same file
        /// and view.
        /// </summary>
        public static implicit operator FileRequest(DataSourceRequest request)
        {
            return new FileRequest(request.Path, request.ViewId);
        }

    }
}
