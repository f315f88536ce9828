using System;

namespace Awesomium.Core.Data
{
    /// <summary>
    /// Describes the resource that answers a <see cref="DataSourceRequest"/>.
    /// </summary>
    /// <remarks>
    /// The buffer stays the caller's: <see cref="DataSource.SendResponse"/> copies the bytes before
    /// it returns.
    /// </remarks>
    public struct DataSourceResponse
    {
        /// <summary>
        /// A response without data; sending it fails the request.
        /// </summary>
        public static readonly DataSourceResponse Empty = new DataSourceResponse();

        /// <summary>
        /// Gets or sets the unmanaged memory holding the resource.
        /// </summary>
        public IntPtr Buffer { get; set; }

        /// <summary>
        /// Gets or sets the size of the resource in bytes.
        /// </summary>
        public uint Size { get; set; }

        /// <summary>
        /// Gets or sets the MIME type of the resource. When empty, the type is chosen from the
        /// extension of the requested path.
        /// </summary>
        public string MimeType { get; set; }

        /// <summary>
        /// Gets whether this response carries no data.
        /// </summary>
        public bool IsEmpty
        {
            get { return (Size == 0) || Utilities.IsZero(Buffer); }
        }
    }
}
