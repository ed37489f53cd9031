/*
 * Loads assemblies the runtime fails to resolve. It first checks the assemblies already loaded for
 * one with the requested simple name, then searches one folder tree for a DLL of that name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Finds assemblies the runtime cannot resolve in the program's folder and its subfolders.
    /// </summary>
    internal static class AssemblyResolver
    {
        private static string _directory;

        public static void Start(string directory)
        {
            // Only the first call counts, so the handler is registered once and the folder cannot
            // change afterwards.
            if (_directory != null)
                return;
            _directory = directory;
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var name = new AssemblyName(args.Name).Name;
            var loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (loaded != null)
                return loaded;
            if (!Directory.Exists(_directory))
                return null;
            // The first file named like the assembly wins, whatever its version; returning null
            // lets the runtime report the failure.
            var file = Directory.EnumerateFiles(_directory, name + ".dll", SearchOption.AllDirectories).FirstOrDefault();
            return file == null ? null : Assembly.LoadFrom(file);
        }
    }
}
