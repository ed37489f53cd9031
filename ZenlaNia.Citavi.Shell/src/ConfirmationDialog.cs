using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.Settings;
using RegistryUtility = Microsoft.Win32.RegistryUtility;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// A yes/no question before items are removed, shown in a <see cref="CitaviMessageBox"/>: the question,
	/// the details and the list of the items concerned under the heading of their kind.
	/// </summary>
	internal class ConfirmationDialog
	{
		readonly string _question;
		readonly string _details;
		readonly CloudItemsRemovedConfirmationDialogContent.DataType _dataType;

		public ConfirmationDialog(string question, string details, CloudItemsRemovedConfirmationDialogContent.DataType dataType)
		{
			_question = question;
			_details = details;
			_dataType = dataType;
		}

		/// <summary>The title of the dialog; the product name when empty.</summary>
		public string Caption { get; set; }

		/// <summary>Whether the items are deleted: the dialog then warns instead of asking.</summary>
		public bool IsDelete { get; set; }

		/// <summary>One line per item concerned.</summary>
		public IEnumerable<string> ListItems { get; set; }

		/// <summary>
		/// Asks the question unless the administrator switched the dialog off under <paramref name="adminSettingKey"/>
		/// (a registry value beside the other admin settings, 0 = don't ask); returns true when the user
		/// confirmed or was not asked.
		/// </summary>
		public bool DisplayAndConfirmWithSetting(Form owner, string adminSettingKey)
		{
			if (!RegistryUtility.GetFromRegistryOrDefault(AdminSettings.AdminSettingsRegistryKey, adminSettingKey, true, RegistryUtility.RootRegistryNode.Native)) return true;

			using (var messageBox = new CitaviMessageBox(owner))
			{
				if (!string.IsNullOrEmpty(Caption)) messageBox.Caption = Caption;
				messageBox.Icon = IsDelete ? MessageBoxIcon.Warning : MessageBoxIcon.Question;

				var lines = new List<string> { _question };
				if (!string.IsNullOrEmpty(_details)) lines.Add(_details);
				var items = ListItems?.ToList();
				if (items != null && items.Count > 0)
				{
					lines.Add(string.Empty);
					lines.Add(CloudItemsRemovedConfirmationDialogContent.GetHeading(_dataType));
					lines.AddRange(items);
				}
				messageBox.Description = string.Join("\r\n", lines);

				return messageBox.ShowDialog(owner) == DialogResult.OK;
			}
		}
	}
}
