using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Open-file dialog for local files that become attachments. How the chosen files are taken
	/// over (copied, moved or linked, renamed or not) follows the electronic-location settings,
	/// the cloud ones for the cloud styles, limited to the actions the style offers.
	/// </summary>
	public class CommonLocalFileDialog : IDisposable
	{
		#region Fields

		readonly CommonOpenFileDialog _dialog = new CommonOpenFileDialog { EnsureFileExists = true, EnsurePathExists = true };

		#endregion

		#region Properties

		public CommonLocalFileDialogStyle Style { get; set; }

		/// <summary>
		/// The actions offered with <see cref="CommonLocalFileDialogStyle.Custom"/>.
		/// </summary>
		public CommonLocalFileDialogAttachmentActions CommonLocalFileDialogAttachmentActions { get; set; } = CommonLocalFileDialogAttachmentActions.Copy | CommonLocalFileDialogAttachmentActions.CopyAndRename |
			CommonLocalFileDialogAttachmentActions.Move | CommonLocalFileDialogAttachmentActions.MoveAndRename | CommonLocalFileDialogAttachmentActions.Link;

		public string InitialDirectory
		{
			get => _dialog.InitialDirectory;
			set => _dialog.InitialDirectory = value;
		}

		public bool MultiSelect
		{
			get => _dialog.Multiselect;
			set => _dialog.Multiselect = value;
		}

		public string FileName => _dialog.FileName;

		public IEnumerable<string> FileNames => _dialog.FileNames;

		/// <summary>
		/// Set when the dialog closes with OK.
		/// </summary>
		public AttachmentAction AttachmentAction { get; private set; }

		/// <summary>
		/// Set when the dialog closes with OK.
		/// </summary>
		public AttachmentNaming AttachmentNaming { get; private set; }

		bool IsCloudStyle => Style == CommonLocalFileDialogStyle.CloudLocalResource || Style == CommonLocalFileDialogStyle.CloudLocalLink;

		CommonLocalFileDialogAttachmentActions OfferedActions
		{
			get
			{
				const CommonLocalFileDialogAttachmentActions copyOrMove = CommonLocalFileDialogAttachmentActions.Copy | CommonLocalFileDialogAttachmentActions.CopyAndRename |
					CommonLocalFileDialogAttachmentActions.Move | CommonLocalFileDialogAttachmentActions.MoveAndRename;

				switch (Style)
				{
					case CommonLocalFileDialogStyle.Custom: return CommonLocalFileDialogAttachmentActions;
					// A cloud project link only points at the local file.
					case CommonLocalFileDialogStyle.CloudLocalLink: return CommonLocalFileDialogAttachmentActions.Link;
					// Covers and cloud attachments must be stored with the project.
					case CommonLocalFileDialogStyle.Cover:
					case CommonLocalFileDialogStyle.CloudLocalResource: return copyOrMove;
					default: return copyOrMove | CommonLocalFileDialogAttachmentActions.Link;
				}
			}
		}

		#endregion

		#region Methods

		public CommonFileDialogResult ShowDialog(IWin32Window owner)
		{
			var result = _dialog.ShowDialog(owner);
			if (result == CommonFileDialogResult.Ok) ChooseAttachmentHandling();
			return result;
		}

		void ChooseAttachmentHandling()
		{
			var settings = Program.Settings.ElectronicLocations;
			var action = IsCloudStyle ? settings.AttachmentActionCloudType : settings.AttachmentActionType;
			var naming = IsCloudStyle ? settings.AttachmentNamingCloud : settings.AttachmentNaming;

			var chosen = action == AttachmentAction.None ? CommonLocalFileDialogAttachmentActions.Link :
				action == AttachmentAction.Copy ? (naming == AttachmentNaming.Rename ? CommonLocalFileDialogAttachmentActions.CopyAndRename : CommonLocalFileDialogAttachmentActions.Copy) :
				(naming == AttachmentNaming.Rename ? CommonLocalFileDialogAttachmentActions.MoveAndRename : CommonLocalFileDialogAttachmentActions.Move);

			// An action the style does not offer gives way to the first one it offers.
			if ((OfferedActions & chosen) == 0)
			{
				chosen = Enum.GetValues(typeof(CommonLocalFileDialogAttachmentActions)).Cast<CommonLocalFileDialogAttachmentActions>().FirstOrDefault(value => (OfferedActions & value) != 0);
				naming = chosen == CommonLocalFileDialogAttachmentActions.CopyAndRename || chosen == CommonLocalFileDialogAttachmentActions.MoveAndRename ? AttachmentNaming.Rename : AttachmentNaming.Keep;
			}

			switch (chosen)
			{
				case CommonLocalFileDialogAttachmentActions.Copy:
				case CommonLocalFileDialogAttachmentActions.CopyAndRename:
					AttachmentAction = AttachmentAction.Copy;
					break;
				case CommonLocalFileDialogAttachmentActions.Move:
				case CommonLocalFileDialogAttachmentActions.MoveAndRename:
					AttachmentAction = AttachmentAction.Move;
					break;
				default:
					AttachmentAction = AttachmentAction.None;
					break;
			}
			AttachmentNaming = naming;
		}

		public void Dispose()
		{
			_dialog.Dispose();
		}

		#endregion
	}
}
