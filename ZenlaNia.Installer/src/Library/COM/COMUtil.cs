using System;
using System.EnterpriseServices.Internal;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ZenlaNia.Installer.Library.COM
{
	/// <summary>
	/// Registers .NET assemblies for COM and in the global assembly cache, and undoes both. Each
	/// call throws on failure; the transaction items trace it.
	/// </summary>
	static class COMUtil
	{
		internal static void ComRegister(string assemblyPath)
		{
			Diagnostics.Trace("COM register: " + assemblyPath);
			if (!new RegistrationServices().RegisterAssembly(Assembly.LoadFrom(assemblyPath), AssemblyRegistrationFlags.SetCodeBase))
				Diagnostics.Trace("No COM types in " + assemblyPath);
		}

		internal static void ComUnRegister(string assemblyPath)
		{
			Diagnostics.Trace("COM unregister: " + assemblyPath);
			new RegistrationServices().UnregisterAssembly(Assembly.LoadFrom(assemblyPath));
		}

		internal static void GacInstall(string assemblyPath)
		{
			Diagnostics.Trace("GAC install: " + assemblyPath);
			new Publish().GacInstall(assemblyPath);
		}

		internal static void GacRemove(string assemblyPath)
		{
			Diagnostics.Trace("GAC remove: " + assemblyPath);
			new Publish().GacRemove(assemblyPath);
		}
	}
}
