using System;

namespace ZenlaNia.Installer.Definitions
{
	/// <summary>
	/// What an install, modify, repair or uninstall run does. The picker bits are fixed by
	/// InstallPickerPanel, which subtracts 4, 16 and 64 for the Internet Explorer, PDF and Firefox
	/// install flags; each Remove flag follows its install flag. The set is stored by name in the
	/// uninstall registry key.
	/// </summary>
	[Flags]
	public enum InstallOptions
	{
		None = 0,
		InstallCitavi = 1,
		RemoveCitavi = 2,
		InstallInternetExplorerPicker = 4,
		RemoveInternetExplorerPicker = 8,
		InstallPdfPicker = 16,
		RemovePdfPicker = 32,
		InstallFirefoxPicker = 64,
		RemoveFirefoxPicker = 128,
		CreateDesktopShortcut = 256,
		CreateQuicklanchShortCut = 512,
		DefaultReferenceManager_BIB = 1024,
		DefaultReferenceManager_ENW = 2048,
		DefaultReferenceManager_RIS = 4096,
		DefaultReferenceManager_OVD = 8192,
		PdfPickerDisableTrustMode = 16384,
		InstallCitaviUSB = 32768
	}
}
