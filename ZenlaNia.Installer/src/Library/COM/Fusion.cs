using System;
using System.Runtime.InteropServices;

namespace ZenlaNia.Installer.Library.COM
{
	/// <summary>
	/// Asks the global assembly cache (fusion.dll) about assemblies. Throws where the .NET
	/// Framework's assembly cache is missing.
	/// </summary>
	static class Fusion
	{
		/// <summary>
		/// True when an assembly of this simple or full name is in the GAC.
		/// </summary>
		internal static bool IsAssemblieyInGAC(string assemblyName)
		{
			IAssemblyCache assemblyCache;
			Marshal.ThrowExceptionForHR(CreateAssemblyCache(out assemblyCache, 0));

			var info = new ASSEMBLY_INFO();
			info.cbAssemblyInfo = Marshal.SizeOf(typeof(ASSEMBLY_INFO));
			return assemblyCache.QueryAssemblyInfo(0, assemblyName, ref info) == 0;
		}

		[DllImport("fusion.dll")]
		static extern int CreateAssemblyCache(out IAssemblyCache ppAsmCache, int dwReserved);

		[StructLayout(LayoutKind.Sequential)]
		struct ASSEMBLY_INFO
		{
			public int cbAssemblyInfo;
			public int dwAssemblyFlags;
			public long uliAssemblySizeInKB;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pszCurrentAssemblyPathBuf;
			public int cchBuf;
		}

		/// <summary>
		/// The vtable order of IAssemblyCache up to QueryAssemblyInfo, the one member called.
		/// </summary>
		[ComImport, Guid("E707DCDE-D1CD-11D2-BAB9-00C04F8ECEAE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		interface IAssemblyCache
		{
			[PreserveSig]
			int UninstallAssembly(int dwFlags, [MarshalAs(UnmanagedType.LPWStr)] string pszAssemblyName, IntPtr pRefData, out int pulDisposition);

			[PreserveSig]
			int QueryAssemblyInfo(int dwFlags, [MarshalAs(UnmanagedType.LPWStr)] string pszAssemblyName, ref ASSEMBLY_INFO pAsmInfo);
		}
	}
}
