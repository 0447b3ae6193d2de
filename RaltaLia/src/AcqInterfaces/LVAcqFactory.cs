using System;
using System.IO;
using System.Reflection;

namespace RaltaLia.AcqInterfaces
{
    /// <summary>
    /// Loads an acquisition assembly (e.g. LVRtsAcq.dll) in its own application domain and creates
    /// its factory there.
    /// </summary>
    public static class LVAcqFactory
    {
        /// <summary>
        /// Creates the first IFactory implementation of the assembly at <paramref name="dllPath"/>.
        /// </summary>
        /// <exception cref="FileNotFoundException">The assembly does not exist.</exception>
        public static IFactory CreateInstance(string dllPath)
        {
            // Callers write Windows paths; '\' is not a separator elsewhere.
            string path = dllPath.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
                throw new FileNotFoundException("Assembly d'acquisition introuvable", dllPath);

            AssemblyName name = AssemblyName.GetAssemblyName(path);
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = Path.GetDirectoryName(Path.GetFullPath(path));
            AppDomain domain = AppDomain.CreateDomain(name.Name, null, setup);

            foreach (Type type in Assembly.LoadFrom(path).GetTypes())
            {
                if (typeof(IFactory).IsAssignableFrom(type) && !type.IsInterface && !type.IsAbstract)
                    return (IFactory)domain.CreateInstanceFromAndUnwrap(path, type.FullName);
            }
            return null;
        }
    }
}
