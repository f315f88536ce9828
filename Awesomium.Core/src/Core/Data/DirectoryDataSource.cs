using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Awesomium.Core.Data
{
    /// <summary>
    /// Serves the files of a folder and its subfolders, optionally keeping them in memory.
    /// </summary>
    /// <remarks>
    /// A request for <c>asset://host/css/site.css</c> is answered with the file
    /// <c>css/site.css</c> of the folder. With a memory limit, files read once are kept in
    /// memory until the limit is reached.
    /// </remarks>
    public class DirectoryDataSource : DataSource
    {
        #region Fields
        private readonly string directory;
        private readonly uint maximumSize;
        private readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        private long cachedSize;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a source that reads the files of <paramref name="directory"/> from disk on
        /// every request.
        /// </summary>
        /// <param name="directory">The folder to serve.</param>
        public DirectoryDataSource(string directory)
            : this(directory, 0)
        {
        }

        /// <summary>
        /// Creates a source serving the files of <paramref name="directory"/> that keeps up to
        /// <paramref name="maximumSize"/> bytes of them in memory.
        /// </summary>
        /// <param name="directory">The folder to serve.</param>
        /// <param name="maximumSize">The memory, in bytes, used to keep files; 0 keeps none.</param>
        /// <exception cref="DirectoryNotFoundException">The folder does not exist.</exception>
        public DirectoryDataSource(string directory, uint maximumSize)
        {
            if (String.IsNullOrWhiteSpace(directory))
                throw new ArgumentNullException("directory");

            string folder = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            if (!System.IO.Directory.Exists(folder))
                throw new DirectoryNotFoundException(folder);

            this.directory = folder;
            this.maximumSize = maximumSize;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the folder this source serves.
        /// </summary>
        public string Directory
        {
            get { return directory; }
        }

        /// <summary>
        /// Gets the memory, in bytes, this source may use to keep files.
        /// </summary>
        public uint MaximumSize
        {
            get { return maximumSize; }
        }

        /// <summary>
        /// Gets whether this source keeps files in memory.
        /// </summary>
        public bool IsInMemory
        {
            get { return maximumSize > 0; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the files of the folder and its subfolders into memory, until the memory limit
        /// is reached.
        /// </summary>
        /// <param name="ignoreExtensions">Extensions of files to leave out ("exe" or ".exe").</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Preload(string[] ignoreExtensions)
        {
            if (!IsInMemory)
                return;

            HashSet<string> ignored = new HashSet<string>(
                (ignoreExtensions ?? new string[0]).Where(e => !String.IsNullOrWhiteSpace(e)).Select(e => "." + e.Trim().TrimStart('.')),
                StringComparer.OrdinalIgnoreCase);

            foreach (string file in System.IO.Directory.EnumerateFiles(directory, "*", SearchOption.AllDirectories))
            {
                if (ignored.Contains(Path.GetExtension(file)))
                    continue;

                FileInfo info = new FileInfo(file);

                lock (cache)
                {
                    if (cachedSize + info.Length > maximumSize)
                        continue;
                }

                AddToCache(GetKey(file), File.ReadAllBytes(file));
            }
        }

        /// <summary>
        /// Answers the request with the file, from memory when it is kept there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRequest(DataSourceRequest request)
        {
            string file = GetFullFileName(request.Path);

            if (file == null)
            {
                SendRequestFailed(request);
                return;
            }

            string key = GetKey(file);
            byte[] data;

            lock (cache)
                cache.TryGetValue(key, out data);

            if (data == null)
            {
                if (!File.Exists(file))
                {
                    SendRequestFailed(request);
                    return;
                }

                data = File.ReadAllBytes(file);

                if (IsInMemory)
                    AddToCache(key, data);
            }

            SendBytes(request, data);
        }

        /// <summary>
        /// Maps a requested path to a file of the folder. A path that leaves the folder
        /// ("../secret") gives null.
        /// </summary>
        private string GetFullFileName(string path)
        {
            string relative = GetFilePath(path).TrimStart('/', '\\');

            if (relative.Length == 0)
                return null;

            string file;

            try
            {
                file = Path.GetFullPath(Path.Combine(directory, relative.Replace('/', Path.DirectorySeparatorChar)));
            }
            catch (Exception)
            {
                return null;
            }

            if (!file.StartsWith(directory + Path.DirectorySeparatorChar, Utilities.IsWindows ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                return null;

            return file;
        }

        private string GetKey(string file)
        {
            return file.Substring(directory.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
        }

        /// <summary>
        /// Keeps a file in memory if it still fits within the limit.
        /// </summary>
        private void AddToCache(string key, byte[] data)
        {
            lock (cache)
            {
                if (cache.ContainsKey(key) || (cachedSize + data.Length > maximumSize))
                    return;

                cache.Add(key, data);
                cachedSize += data.Length;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Drops the files kept in memory.
        /// </summary>
        protected override void OnDispose()
        {
            lock (cache)
            {
                cache.Clear();
                cachedSize = 0;
            }

            base.OnDispose();
        }
        #endregion
    }
}
