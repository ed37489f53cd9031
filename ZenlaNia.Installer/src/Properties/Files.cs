using System.IO;

namespace ZenlaNia.Installer.Properties
{
	/// <summary>
	/// Files the installer carries inside itself as embedded resources.
	/// </summary>
	internal class Files
	{
		/// <summary>
		/// The bytes of the zip library ICSharpCode.SharpZipLib.dll.
		/// </summary>
		internal static byte[] ICSharpCode_SharpZipLib
		{
			get
			{
				using (Stream stream = typeof(Files).Assembly.GetManifestResourceStream("ZenlaNia.Installer.Properties.Files.ICSharpCode.SharpZipLib.dll"))
				using (var memoryStream = new MemoryStream())
				{
					stream.CopyTo(memoryStream);
					return memoryStream.ToArray();
				}
			}
		}
	}
}
