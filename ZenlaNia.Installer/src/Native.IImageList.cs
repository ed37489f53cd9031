using System.Runtime.InteropServices;

namespace ZenlaNia.Installer
{
	internal static partial class Native
	{
		/// <summary>
		/// The shell's system image list that SHGetImageList hands out. No member is called, so
		/// none is declared.
		/// </summary>
		[ComImport, Guid("46EB5926-582E-4017-9FDF-E8998DAA0950"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		internal interface IImageList
		{
		}
	}
}
