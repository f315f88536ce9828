using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace Awesomium.Core
{
    /// <summary>
    /// Represents the read-only collection of the sessions created by the core.
    /// </summary>
    /// <seealso cref="WebCore.Sessions"/>
    public class WebSessionCollection : ReadOnlyCollection<WebSession>
    {
        private readonly object syncRoot = new object();

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        internal WebSessionCollection()
            : base(new List<WebSession>())
        {
        }

        /// <summary>
        /// Gets an object that synchronizes access to the collection.
        /// </summary>
        public object SyncRoot
        {
            get { return syncRoot; }
        }

        /// <summary>
        /// Gets the live session that keeps its data in <paramref name="dataPath"/>, or null if
        /// there is none. In-memory sessions are never returned, so an empty path gives null.
        /// </summary>
        /// <param name="dataPath">The data folder of the session.</param>
        public WebSession this[string dataPath]
        {
            get
            {
                if (String.IsNullOrEmpty(dataPath))
                    return null;

                string path = NormalizePath(dataPath);

                lock (syncRoot)
                {
                    foreach (WebSession session in this.Items)
                    {
                        if (session.IsDisposed || !session.IsOnDisk)
                            continue;

                        if (String.Equals(NormalizePath(session.DataPath), path,
                            Utilities.IsWindows ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                            return session;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Adds a session; adding the same session twice is a no-op.
        /// </summary>
        internal void Add(WebSession session)
        {
            if (session == null)
                throw new ArgumentNullException("session");

            lock (syncRoot)
            {
                if (!this.Items.Contains(session))
                    this.Items.Add(session);
            }
        }

        /// <summary>
        /// Removes a session. Returns false if it was not in the collection.
        /// </summary>
        internal bool Remove(WebSession session)
        {
            lock (syncRoot)
                return this.Items.Remove(session);
        }

        /// <summary>
        /// Empties the collection without disposing the sessions.
        /// </summary>
        internal void Clear()
        {
            lock (syncRoot)
                this.Items.Clear();
        }

        /// <summary>
        /// Gets the session wrapping the native session <paramref name="handle"/>, or null.
        /// </summary>
        internal WebSession GetByHandle(IntPtr handle)
        {
            if (Utilities.IsZero(handle))
                return null;

            lock (syncRoot)
            {
                foreach (WebSession session in this.Items)
                {
                    if (NativeViewModel.getCPtr(session).Handle == handle)
                        return session;
                }
            }

            return null;
        }

        /// <summary>
        /// Makes two spellings of one folder compare equal: full path, no trailing separator.
        /// </summary>
        private static string NormalizePath(string path)
        {
            try
            {
                path = Path.GetFullPath(path);
            }
            catch (Exception)
            {
                // A path that cannot be resolved is compared as written.
            }

            return path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }
    }
}
