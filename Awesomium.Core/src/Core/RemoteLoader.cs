using System;
using System.Reflection;

namespace Awesomium.Core
{
    /// <summary>
    /// Created inside a throw-away AppDomain to probe assemblies, so that a probed assembly is
    /// never loaded into the caller's domain.
    /// </summary>
    internal class RemoteLoader : MarshalByRefObject
    {
        /// <summary>
        /// Gets if the file at <paramref name="assemblyPath"/> is a loadable managed assembly.
        /// </summary>
        public bool CanLoadAssembly(string assemblyPath)
        {
            if (string.IsNullOrEmpty(assemblyPath))
                return false;

            try
            {
                AssemblyName.GetAssemblyName(assemblyPath);
                Assembly.ReflectionOnlyLoadFrom(assemblyPath);
                return true;
            }
            catch (BadImageFormatException)
            {
                return false;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            catch (PlatformNotSupportedException)
            {
                // Runtimes without reflection-only loading: the assembly name was read, so the
                // file is a managed assembly.
                return true;
            }
        }

        /// <summary>
        /// The probe lives only as long as its domain.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
