using System.Linq;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// PDF files linked to references.
	/// </summary>
	internal static class PDFUtility
	{
		/// <summary>
		/// Local path of the first PDF file location of the reference that resolves to a file on
		/// this computer; null when there is none.
		/// </summary>
		public static string GetLinkedPdfFileName(Reference reference)
		{
			if (reference == null) return null;

			var location = new[] { reference }.GetPdfFileLocations().FirstOrDefault(item => item.Address.LinkedResourceType != LinkedResourceType.AttachmentRemote);
			var uri = location?.Address.Resolve();
			return uri != null && uri.IsFile ? uri.LocalPath : null;
		}
	}
}
