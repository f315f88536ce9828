using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Awesomium.Core.Data
{
    /// <summary>
    /// Serves the files packed in a .pak archive.
    /// </summary>
    /// <remarks>
    /// A request for <c>asset://host/path</c> is answered with the file stored under
    /// <c>path</c> in the archive, or fails if the archive holds no such file.
    /// </remarks>
    public class DataPakSource : DataSource
    {
        #region Fields
        private readonly string pakPath;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a data source serving the files of a .pak archive.
        /// </summary>
        /// <param name="pakPath">The path of the archive.</param>
        /// <exception cref="ArgumentNullException"><paramref name="pakPath"/> is null or empty.</exception>
        /// <exception cref="FileNotFoundException">There is no archive at <paramref name="pakPath"/>.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataPakSource(string pakPath)
            : base(NativeMethods.new_DataPakSource(VerifyPakPath(pakPath)), true)
        {
            this.pakPath = Path.GetFullPath(pakPath);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the full path of the archive this source serves.
        /// </summary>
        public string PakPath
        {
            get { return pakPath; }
        }

        /// <summary>
        /// The native session expects the data source base of the native pak source.
        /// </summary>
        internal override IntPtr NativeDataSource
        {
            get { return NativeMethods.DataPakSource_Upcast(CPtr.Handle); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Packs the files of a folder into a .pak archive placed beside the folder
        /// (<c>folder.pak</c>) and creates a data source serving it.
        /// </summary>
        /// <param name="directory">The folder to pack.</param>
        /// <param name="useExistingPakFile">true to serve an archive written earlier, if there is
        /// one, instead of packing the folder again.</param>
        /// <param name="ignoreExtensions">Extensions of the files left out of the archive (for
        /// example "cs" or ".pdb"); null for none.</param>
        /// <returns>A data source serving the archive.</returns>
        /// <exception cref="DirectoryNotFoundException">The folder does not exist.</exception>
        /// <exception cref="IOException">The archive could not be written.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataPakSource FromDirectory(string directory, bool useExistingPakFile, string[] ignoreExtensions)
        {
            if (String.IsNullOrWhiteSpace(directory))
                throw new ArgumentNullException("directory");

            string folder = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            if (!Directory.Exists(folder))
                throw new DirectoryNotFoundException(folder);

            string pakFile = folder + ".pak";

            if (!useExistingPakFile || !File.Exists(pakFile))
            {
                string ignored = String.Empty;

                if (ignoreExtensions != null)
                {
                    string[] extensions = new string[ignoreExtensions.Length];

                    for (int i = 0; i < ignoreExtensions.Length; i++)
                        extensions[i] = (ignoreExtensions[i] ?? String.Empty).Trim().TrimStart('.').ToLowerInvariant();

                    ignored = String.Join(",", extensions);
                }

                ushort numFiles;

                if (!NativeMethods.WriteDataPak(pakFile, folder, ignored, out numFiles))
                    throw new IOException(String.Format("The folder '{0}' could not be packed into '{1}'.", folder, pakFile));
            }

            return new DataPakSource(pakFile);
        }

        /// <summary>
        /// Checks the archive path before the native source is created.
        /// </summary>
        private static string VerifyPakPath(string pakPath)
        {
            if (String.IsNullOrEmpty(pakPath))
                throw new ArgumentNullException("pakPath");

            string path = Path.GetFullPath(pakPath);

            if (!File.Exists(path))
                throw new FileNotFoundException("The .pak archive was not found.", path);

            return path;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Answers the request from the archive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRequest(DataSourceRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            // The native pak source answers the request itself, with the file or a failure.
            if (EndRequest(request))
                NativeMethods.DataPakSource_OnRequestExplicitDataPakSource(CPtr, request.Id, request.NativeRequest, request.Path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void ConnectDirector(DelegateDataSource_0 onRequest)
        {
            NativeMethods.DataPakSource_director_connect(CPtr, onRequest);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void OnDelete(bool isDisposing)
        {
            // On finalization an empty pointer is passed instead of the live one.
            NativeMethods.delete_DataPakSource(isDisposing ? (HandleRef)CPtr : CPtr.GetEmpty());
        }
        #endregion
    }
}
