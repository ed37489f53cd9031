/*
 * Handles the events of a wizard-style export dialog. They cover choosing or building an
 * attachment naming template, picking a ZIP or directory target folder, keeping a tree of
 * checkboxes consistent, and showing exporter progress and errors in a status box and the logger.
 * The Next and Previous buttons move between tab pages under the _isNavigating flag. Reaching tab
 * index 6 runs the export asynchronously and then advances again unless it was canceled.
 * _oldSettings sets up the controls at load and the starting folders of the pickers, while
 * _settings decides which path the result link opens.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    using Resources = ZenlaNia.Citavi.Shell.AddOns.ExportToZip.Properties.ExportToZip;
    public partial class ExportToZipDialog : ProjectShellForm
	{
		#region Event Handlers
		/// <summary>
		/// The help text is keyed by the hovered control's name, and the name is null when the
		/// sender is not a Control.
		/// </summary>
		private void Control_MouseEnter(object sender, EventArgs e) => SetHelpText((sender as Control)?.Name);

		private void SelectNamingSchemaTemplate_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog() { Filter = Resources.OpenFileDialog_ImportTemplateFilter })
			{
				if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					// Only a template that passes the check replaces _importTemplatePath and the
					// displayed name. On failure the earlier path is kept and an error box is
					// shown.
					if (Extensions.CheckIfTemplateValid(openFileDialog.FileName))
					{
						_importTemplatePath = openFileDialog.FileName;
						selectAttachmentSchemaPage_txt_CurrentTemplateName.Text = Path.GetFileNameWithoutExtension(_importTemplatePath);
					}
					else
					{
						MessageBox.Show(this, Resources.SelectAttachmentSchemaPage_LoadingSchemaTemplateFailed, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		private void CustomizeCitationKeys_Click(Object sender, EventArgs e)
		{
			// With referenceType null and isBibTex false, the code below picks the project's
			// CitationKeyAssistant. When no project is open it builds a new one over an empty
			// reference list using the engine's citation key templates. In both cases it edits the
			// template for ReferenceTypeId.None.
			ReferenceType referenceType = null;
			bool isBibTex = false;

			KeyAssistant keyAssistant = Project == null ? isBibTex ? new BibTeXKeyAssistant(new List<Reference>(), Program.Engine.Settings.BibTeXCitationKey.BibTeXKeyTemplates) : new CitationKeyAssistant(new List<Reference>(), Program.Engine.Settings.BibTeXCitationKey.CitationKeyTemplates) : isBibTex ? Project.BibTeXKeyAssistant : Project.CitationKeyAssistant;

			// The dialog gets the clone and a template taken from it. Only the clone receives the
			// edited template and is exported, and this method never writes back to keyAssistant.
			KeyAssistant clone = keyAssistant.Clone();
			KeyTemplate template = referenceType == null ? clone.KeyTemplates[ReferenceTypeId.None].Clone(keyAssistant.KeyTemplates) : clone.KeyTemplates[referenceType.ReferenceTypeId].Clone(keyAssistant.KeyTemplates);

			using (KeyItemConfigurationDialog configurationDialog = new KeyItemConfigurationDialog(this, referenceType, template))
			{
				configurationDialog.ColorScheme = ColorScheme;
				configurationDialog.Project = Project;
				configurationDialog.KeyAssistant = clone;

				if (configurationDialog.ShowDialog(this) == DialogResult.OK)
				{
					// The template is cleaned up before it is added and before its text form is
					// used as the file name.
					configurationDialog.Template.CleanUp();
					clone.KeyTemplates.Add(configurationDialog.Template);

					//ExportToZip specific code
					if (selectAttachmentSchemaPage_txt_CustomTemplateName != null)
					{
						selectAttachmentSchemaPage_txt_CustomTemplateName.Focus();
						selectAttachmentSchemaPage_txt_CustomTemplateName.Text = configurationDialog.Template.ToString(Project);

						// The .ckd file is named after the template's text form. If no file with
						// that name exists yet, DeleteCkdFiles runs on the folder first. Either
						// way _importTemplatePath then points at that name and the clone's
						// templates are exported there.
						if (!File.Exists(Path.Combine(_templateFolder, configurationDialog.Template.ToString(Project) + ".ckd")))
						{
							DeleteCkdFiles(_templateFolder);
						}
						_importTemplatePath = Path.Combine(_templateFolder, configurationDialog.Template.ToString(Project) + ".ckd");
						clone.KeyTemplates.Export(_importTemplatePath);
					}

				}
			}
		}

		private void SelectZIPTarget_Click(object sender, EventArgs e)
		{
			using (CommonOpenFileDialog targetDialog = new CommonOpenFileDialog
			{
				IsFolderPicker = true,
				AddToMostRecentlyUsedList = false,
				AllowNonFileSystemItems = false,
				EnsureFileExists = true,
				EnsurePathExists = true,
				EnsureReadOnly = false,
				EnsureValidNames = true,
				Multiselect = false,
				ShowPlacesList = true
			})
			{
				// The picker starts in the parent folder of the previous ZIP target, but only if
				// the last export went to a ZIP and that folder still exists.
				if (_oldSettings.SelectExportTargetPage_TargetOptions == SelectExportTargetPage_Options.ZIP)
				{
					if(!string.IsNullOrEmpty(_oldSettings.SelectExportTargetPage_TargetZip))
					{
						var directory = Path.GetDirectoryName(_oldSettings.SelectExportTargetPage_TargetZip);

						if (Directory.Exists(directory))
						{
							targetDialog.InitialDirectory = directory;
							targetDialog.DefaultDirectory = directory;
						}
					}
				}

				if (targetDialog.ShowDialog() == CommonFileDialogResult.Ok)
				{
					selectExportTargetPage_txt_zipTarget.Text = targetDialog.FileName;
				}
			}
		}

		private void Select_DirectoryTarget_Click(object sender, EventArgs e)
		{
			using (CommonOpenFileDialog targetDialog = new CommonOpenFileDialog
			{
				IsFolderPicker = true,
				AddToMostRecentlyUsedList = false,
				AllowNonFileSystemItems = false,
				EnsureFileExists = true,
				EnsurePathExists = true,
				EnsureReadOnly = false,
				EnsureValidNames = true,
				Multiselect = false,
				ShowPlacesList = true
			})
			{
				// For a directory target the saved path is itself the folder, so it is used
				// directly rather than through GetDirectoryName.
				if (_oldSettings.SelectExportTargetPage_TargetOptions == SelectExportTargetPage_Options.Directory)
				{
					if (!string.IsNullOrEmpty(_oldSettings.SelectExportTargetPage_TargetDirectory))
					{
						if (Directory.Exists(_oldSettings.SelectExportTargetPage_TargetDirectory))
						{
							targetDialog.InitialDirectory = _oldSettings.SelectExportTargetPage_TargetDirectory;
							targetDialog.DefaultDirectory = _oldSettings.SelectExportTargetPage_TargetDirectory;
						}
					}
				}

				if (targetDialog.ShowDialog() == CommonFileDialogResult.Ok)
				{
					selectExportTargetPage_txt_directoryTarget.Text = targetDialog.FileName;
				}
			}
		}

		private void SelectMoreDataPage_trv_freeTextfields_AfterCheck(object sender,TreeViewEventArgs e)
		{
			// Unknown means the check came from code, including the assignments below. Returning
			// here stops the cascade from running the handler again for every node it changes.
			if (e.Action == TreeViewAction.Unknown) return;
			// Descendants take the clicked node's state first, so the ancestor pass then sees the
			// updated children. For example, a parent with two children, one unchecked, stays
			// unchecked, and checking the second child checks the parent.
			e.Node.Descendants().ToList().ForEach(x => { x.Checked = e.Node.Checked; });
			e.Node.Ancestors().ToList().ForEach(x => { x.Checked = x.Descendants().ToList().All(y => y.Checked); });
		}

		private void ResultPage_ll_showLog_Click(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// A failure while opening the log is reported in a message box and not passed to the
			// caller.
			try { Extensions.ShowLog(_logger); }
			catch(Exception exception) {MessageBox.Show(this, exception.ToString(),"Unexpected exception",MessageBoxButtons.OK, MessageBoxIcon.Error); }
		}

		private void ResultPage_lbl_OpenPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// This uses the current _settings, not _oldSettings. Any other target option leaves
			// the link doing nothing.
			switch (_settings.SelectExportTargetPage_TargetOptions)
			{
				case SelectExportTargetPage_Options.ZIP: Process.Start("explorer.exe", _settings.SelectExportTargetPage_TargetZip); break;
				case SelectExportTargetPage_Options.Directory: Process.Start("explorer.exe", _settings.SelectExportTargetPage_TargetDirectory); break;
			}
		}
		/// <summary>
		/// Cancelling every selection stops nodes from being highlighted in the checkbox tree.
		/// </summary>
		private void SelectMoreDataPage_trv_freeTextfields_AfterSelect(object sender, TreeViewCancelEventArgs e) => e.Cancel = true;

		/// <summary>
		/// The height is 23 when collapsed and 180 when expanded, both scaled with Control2.ScaleY.
		/// </summary>
		private void SelectMoreDataPage_trv_freeTextfields_AfterCollapse(object sender, TreeViewEventArgs e) => selectMoreDataPage_trv_freeTextfields.Size = new Size(selectMoreDataPage_trv_freeTextfields.Width, Control2.ScaleY(23));

		private void SelectMoreDataPage_trv_freeTextfields_AfterExpand(object sender, TreeViewEventArgs e) => selectMoreDataPage_trv_freeTextfields.Size = new Size(selectMoreDataPage_trv_freeTextfields.Width, Control2.ScaleY(180));

		#endregion
		#region Exporter events
		private void Exporter_ExceptionRaised(object sender, ExceptionRaisedEventArgs e)
		{
			// Exceptions with an empty message are neither logged nor shown.
			if (string.IsNullOrEmpty(e.Exception.Message)) return;
			string resultString = StringUtility.FormatString(Resources.StatusPage_StatusMessageFormat, DateTime.Now.ToString("F"), e.Exception.Message);
			_logger?.Log2(resultString);

			statusPage_txt_status.AppendText(Environment.NewLine);
			statusPage_txt_status.ForeColor = Color.Red;
			statusPage_txt_status.AppendText(resultString);
			statusPage_txt_status.ForeColor = Color.Black;
			statusPage_txt_status.ScrollToCaret();
		}

		private void Exporter_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// With one cycle the main bar tracks progress within TotalProgress. Otherwise it
			// counts cycles, so TotalCycles 3 with CurrentCycle 2 gives maximum 3 and value 2.
			// Math.Min keeps the value from exceeding the maximum, which a ProgressBar rejects
			// with an exception.
			statusPage_pb_progress.Maximum = (e.TotalCycles == 1) ? e.TotalProgress : e.TotalCycles;
			statusPage_pb_progress.Value = (e.TotalCycles == 1) ? Math.Min(e.CurrentProgressOfTotalProgress, e.TotalProgress) : Math.Min(e.CurrentCycle, e.TotalCycles);
			statusPage_pb_sub_progress.Maximum = e.TotalSubProgress;
			statusPage_pb_sub_progress.Value = Math.Min(e.CurrentProgressOfTotalSubProgress, e.TotalSubProgress);

			// The bars are updated even when there is no message, but blank text is not logged or
			// appended.
			if (string.IsNullOrEmpty(e.Text) || string.IsNullOrWhiteSpace(e.Text))
				return;

			var resultString = StringUtility.FormatString(Resources.StatusPage_StatusMessageFormat, DateTime.Now.ToString("F"), e.Text);
			_logger?.Log2(resultString);

			statusPage_txt_status.AppendText(Environment.NewLine);
			statusPage_txt_status.AppendText(resultString);
			statusPage_txt_status.ScrollToCaret();
		}

		#endregion

		#region Navigation
		async private void Navigation_Next_Click(object sender, EventArgs e)
		{
			// The flag keeps a repeated click from starting a second navigation while one is under
			// way.
			if (_isNavigating) return;
			_isNavigating = true;
			Navigate(true);
			SetHelpText(mainTabControl.Tabs[_tabIndex].TabPage?.Name);
			PreUpdateTabPages();
			_isNavigating = false;

			// The status tab is refreshed and repainted before the export is awaited. If the
			// export was not canceled, the recursive call moves on to the next page.
			if (_tabIndex == 6)
			{
				OnApplicationIdle();
				Refresh();
				var result = await InitializeProcess();

				if (result == ExporterResult.Canceled) DialogResult = DialogResult.Cancel;
				else Navigation_Next_Click(sender, e);
			}
		}

		private void Navigation_Cancel_Click(object sender, EventArgs e)
		{
			if(!_isExporterRunning)
			{
				// Once navigation has reached index 7 the export is finished, so closing reports
				// OK.
				DialogResult = _tabIndex == 7 ? DialogResult.OK : DialogResult.Cancel;
			}
			else
			{
				// While the exporter runs, the button asks for cancellation instead of closing the
				// form.
				_cancellationTokenSource?.CancelWithSupressingException();
			}
		}

		private void Navigation_Previous_Clickt(object sender, EventArgs e)
		{
			if (_isNavigating) return;
			_isNavigating = true;
			Navigate(false);
			_isNavigating = false;
		}
		#endregion

		#region Overrides
		protected override void OnApplicationIdle()
		{
			if (AppLifetime.IsShuttingDown) return;
			base.OnApplicationIdle();
			// Shutdown is checked again after the base call so the page, navigation and help
			// updates are skipped if shutdown began during it.
			if (AppLifetime.IsShuttingDown) return;
			UpdateTabPages();
			UpdateNavigation();
			UpdateHelpBox();
		}

		protected override void OnLoad(EventArgs e)
		{
			// The controls are filled from the saved settings before base.OnLoad raises the Load
			// event.
			InitializeComponentWithDefaultValues(_oldSettings);
			base.OnLoad(e);
		}
		#endregion
	}
}
