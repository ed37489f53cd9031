/*
 * Turns installer state into localized display text. ApplyDefaultResourceManager picks which
 * resource manager backs Resources: the default resource set for German UI cultures and the
 * English set for every other culture. The other methods read their strings through Resources, so
 * the choice affects only lookups made after it runs. Enum values are looked up under
 * "TypeName_Value" keys, and flags enums are split into their set members.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using System.Threading;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Management;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer
{
	static class ResourceHelper
	{
		internal static void ApplyDefaultResourceManager()
		{
			// Any two-letter language other than "de" falls to the English set, including the
			// invariant culture.
			switch(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "de":
					global::ZenlaNia.Installer.Properties.Resources.ResourceManager = new ResourceManager("ZenlaNia.Installer.Properties.Resources", typeof(Resources).Assembly);
					break;
				default:
					global::ZenlaNia.Installer.Properties.Resources.ResourceManager = Resources_en.ResourceManager;
					break;
			}
		}

		internal static string GetEnumName(Enum e)
		{
			return GetEnumName(e, null);
		}

		/// <summary>
		/// ignoreValues holds integer member values to leave out. For a non-flags enum it is not
		/// used.
		/// </summary>
		internal static string GetEnumName(Enum e, List<int> ignoreValues)
		{
			var enumType = e.GetType();
			if(enumType.GetCustomAttributes(typeof(FlagsAttribute), false).Length == 0)
			{
				return Resources.ResourceManager.GetString(string.Format("{0}_{1}", enumType.Name, e));
			}

			int intValueIgnore;
			var nameBuilder = new StringBuilder();
			foreach(Enum enumValue in Enum.GetValues(enumType))
			{
				intValueIgnore = Convert.ToInt32(enumValue);
				if(ignoreValues != null && ignoreValues.Contains(intValueIgnore))
				{
					continue;
				}

				// A member matches when all of its bits are set in e. For e = 5, members 1 and 4
				// match and 2 does not. A member valued 0 always matches unless it is listed in
				// ignoreValues.
				if((Convert.ToInt32(e) & intValueIgnore) == intValueIgnore)
				{
					nameBuilder.Append(", " + Resources.ResourceManager.GetString(string.Format("{0}_{1}", enumType.Name, enumValue)));
				}
			}

			if(nameBuilder.Length == 0)
			{
				return string.Empty;
			}

			// Substring(2) drops the ", " added before the first name.
			return nameBuilder.ToString().Substring(2);
		}

		internal static string GetFreeDiskSpaceLabelText(string path)
		{
			var result = string.Empty;
			// If no device info is found for the path, the method returns an empty string.
			var info = Environment.DeviceInfos[path];
			if(info != null)
			{
				// The value -1 produces an empty label.
				if(info.FreeDiskSpace == -1)
				{
					result = string.Empty;
				}
				else if(info.FreeDiskSpace < 1024)
				{
					result = string.Format(Resources.InstallFolderBrowserPanel_Label_FreeMemory_MB, info.FreeDiskSpace);
				}
				else
				{
					// Values of 1024 and above are divided by 1024 for the GB text, so 2048
					// becomes 2.
					result = string.Format(Resources.InstallFolderBrowserPanel_Label_FreeMemory_GB, Math.Round(info.FreeDiskSpace / 1024, 2));
				}
			}
			return result;
		}

		internal static string GetProductDisplayName(InstallType installType)
		{
			switch(installType)
			{
				// Setup and update share one display name. Any type not listed here yields an
				// empty string.
				case InstallType.Citavi_Setup:
				case InstallType.Citavi_Update:
					return Resources.DisplayName_Citavi;
				case InstallType.Internet_Explorer_Picker_Setup:
					return Resources.DisplayName_Internet_Explorer_Picker;
				case InstallType.Pdf_Picker_Setup:
					return Resources.DisplayName_Pdf_Picker;
				default:
					return string.Empty;
			}
		}

		internal static string GetModifyFinishText()
		{
			StringBuilder sbAddIns = new StringBuilder();
			StringBuilder sbAddInsRemove = new StringBuilder();

			// For each add-in the install flag is checked first. If both flags are set, the add-in
			// is listed only as added.
			if((InstallSettings.InstallOptions & InstallOptions.InstallPdfPicker) == InstallOptions.InstallPdfPicker)
			{
				sbAddIns.AppendFormat("Citavi {0}\r\n", Resources.DisplayName_Pdf_Picker);
			}
			else if((InstallSettings.InstallOptions & InstallOptions.RemovePdfPicker) == InstallOptions.RemovePdfPicker)
			{
				sbAddInsRemove.AppendFormat("Citavi {0}\r\n", Resources.DisplayName_Pdf_Picker);
			}

			if((InstallSettings.InstallOptions & InstallOptions.InstallFirefoxPicker) == InstallOptions.InstallFirefoxPicker)
			{
				sbAddIns.AppendFormat("Citavi {0}\r\n", Resources.DisplayName_Firefox_Picker);
			}
			else if((InstallSettings.InstallOptions & InstallOptions.RemoveFirefoxPicker) == InstallOptions.RemoveFirefoxPicker)
			{
				sbAddInsRemove.AppendFormat("Citavi {0}\r\n", Resources.DisplayName_Firefox_Picker);
			}

			if((InstallSettings.InstallOptions & InstallOptions.InstallInternetExplorerPicker) == InstallOptions.InstallInternetExplorerPicker)
			{
				sbAddIns.AppendFormat("Citavi {0}\r\n", Resources.DisplayName_Internet_Explorer_Picker);
			}
			else if((InstallSettings.InstallOptions & InstallOptions.RemoveInternetExplorerPicker) == InstallOptions.RemoveInternetExplorerPicker)
			{
				sbAddInsRemove.AppendFormat("Citavi {0}\r\n", Resources.DisplayName_Internet_Explorer_Picker);
			}

			string resultText = string.Empty;
			if(sbAddIns.Length > 0)
			{
				resultText = string.Format(Resources.InstallFinishPanel_Modify_Title1, sbAddIns.ToString());
			}
			if(sbAddInsRemove.Length > 0)
			{
				resultText = resultText + "\r\n\r\n" + string.Format(Resources.InstallFinishPanel_Modify_Title2, sbAddInsRemove.ToString());
			}
			// Trim removes the trailing CRLF and, when only removals exist, the leading blank
			// lines.
			return resultText.Trim();
		}
	}
}
