/*
 * Holds the destination attachments folder, a "Citavi Attachments" subfolder of the given folder.
 */
using System.IO;

namespace ZenlaNia.Citavi;

public class WriteToXmlSaveFileSettings
{
	#region Constructors

	public WriteToXmlSaveFileSettings(string folder)
	{
		// Only the path is built here; nothing exists on disk until EnsureDestinationFoldersExist
		// creates it.
		DestinationAttachmentsFolder = new DirectoryInfo(Path.Combine(folder, "Citavi Attachments"));
	}

	#endregion Constructors

	#region Properties

	public DirectoryInfo DestinationAttachmentsFolder { get; private set; }
	#endregion

	#region Methods

	public void EnsureDestinationFoldersExist()
	{
		if (!DestinationAttachmentsFolder.Exists)
			DestinationAttachmentsFolder.Create();
	}

	#endregion Methods
}
