using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Awesomium.Core.Data
{
    /// <summary>
    /// Specifies where a <see cref="ResourceDataSource"/> looks for resources.
    /// </summary>
    public enum ResourceType
    {
        /// <summary>
        /// Files embedded in the assembly (build action "Embedded Resource").
        /// </summary>
        Embedded
    }

    /// <summary>
    /// Serves files embedded in an assembly.
    /// </summary>
    /// <remarks>
    /// A request for <c>asset://host/images/logo.png</c> is answered with the embedded resource
    /// whose name ends with <c>images.logo.png</c> (the folders of an embedded file become parts of
    /// its name, after the assembly's root namespace).
    /// </remarks>
    public class ResourceDataSource : DataSource
    {
        private readonly ResourceType type;
        private readonly Assembly assembly;

        /// <summary>
        /// Creates a source serving the resources of the application's entry assembly.
        /// </summary>
        /// <param name="type">Where the resources are.</param>
        public ResourceDataSource(ResourceType type)
            : this(type, Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly())
        {
        }

        /// <summary>
        /// Creates a source serving the resources of <paramref name="assembly"/>.
        /// </summary>
        /// <param name="type">Where the resources are.</param>
        /// <param name="assembly">The assembly holding the resources.</param>
        public ResourceDataSource(ResourceType type, Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");

            this.type = type;
            this.assembly = assembly;
        }

        /// <summary>
        /// Gets where this source looks for resources.
        /// </summary>
        public ResourceType Type
        {
            get { return type; }
        }

        /// <summary>
        /// Gets the assembly holding the resources.
        /// </summary>
        public Assembly Assembly
        {
            get { return assembly; }
        }

        /// <summary>
        /// Answers the request with the matching embedded resource, or fails it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRequest(DataSourceRequest request)
        {
            string resourceName = FindResourceName(request.Path);

            if (resourceName == null)
            {
                SendRequestFailed(request);
                return;
            }

            byte[] data;

            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    SendRequestFailed(request);
                    return;
                }

                data = new byte[stream.Length];
                int read = 0;

                while (read < data.Length)
                {
                    int n = stream.Read(data, read, data.Length - read);

                    if (n <= 0)
                        break;

                    read += n;
                }
            }

            SendBytes(request, data);
        }

        /// <summary>
        /// Finds the embedded resource for a requested path: the name that equals the path with
        /// '/' turned into '.', or ends with it after a '.'. Case is ignored.
        /// </summary>
        private string FindResourceName(string path)
        {
            string relative = GetFilePath(path).Trim('/', '\\').Replace('/', '.').Replace('\\', '.');

            if (relative.Length == 0)
                return null;

            foreach (string name in assembly.GetManifestResourceNames())
            {
                if (String.Equals(name, relative, StringComparison.OrdinalIgnoreCase) ||
                    name.EndsWith("." + relative, StringComparison.OrdinalIgnoreCase))
                    return name;
            }

            return null;
        }
    }
}
