/*
 * Builds the statistics tree of entity counts and loads the created-by/modified-by replace
 * controls, which only users with the Manager role or higher can use. It also checks the
 * attachments folder path and runs the dialog's toolbar commands and link and button handlers.
 * RefreshCreatedByModifiedByProjectEntities stores the project members in _members, and UpdateGui
 * reads them to decide whether a typed replacement name may be applied. The attachments folder
 * editor's text is read in several places: path validation, the show-in-Explorer link, variable
 * insertion and the browse button. Each of these expands environment variables before the path is
 * used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;

using Microsoft.WindowsAPICodePack.Dialogs;

using Newtonsoft.Json;

using ZenlaNia.Controls;
using ZenlaNia.Azure.Shared;

using ZenlaNia.Citavi.Shell.Properties;


using ZenlaNia.Collections;

using CheckBoxTreeView = ZenlaNia.Controls.CheckBoxTreeView;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
	public partial class ProjectPropertiesDialog : ProjectShellForm
	{
		#region Private methods

		/// <summary>
		/// Rebuilds the whole tree on every call by clearing it first, so calling it again never
		/// leaves stale or duplicate nodes; BeginUpdate and EndUpdate around the rebuild stop the
		/// tree repainting after each added node.
		/// </summary>
		private void RefreshStatistics()
		{
			statisticsTree.BeginUpdate();

			UltraTreeNode node = null;
			statisticsTree.Nodes.Clear();

			// References
			node = statisticsTree.Nodes.Add("References", ZenlaNia.Resources.Entities.References + ": " + Project.References.Count);
			node.Override.NodeAppearance.Image = Control2.ScaleBitmap(Properties.Resources.Workspace_ReferenceEditorDual);
			node.Override.NodeSpacingBefore = 3;

			UltraTreeNode subNode;

			// Reference types
			var referenceTypes = new List<ReferenceType>(ReferenceType.GetReferenceTypes());
			// Sorts by the localized child name with the current culture, so the order of the
			// reference type nodes follows the UI language rather than the order GetReferenceTypes
			// returns.
			referenceTypes.Sort((x, y) =>
			{
				return StringComparer.CurrentCulture.Compare(x.NameLocalizedAsChild, y.NameLocalizedAsChild);
			});

			foreach (ReferenceType referenceType in referenceTypes)
			{
				// Each reference type becomes a child of the References node, keyed by its Name,
				// with its count taken from GetReferences for this project.
				node.Nodes.Add(referenceType.Name, referenceType.NameLocalizedAsChild + ": " + referenceType.GetReferences(Project).Count());
			}

			// Persons
			node = statisticsTree.Nodes.Add("Persons", ZenlaNia.Resources.Entities.Persons + ": " + Project.Persons.Count);
			node.Override.NodeAppearance.Image = Control2.ScaleBitmap(Properties.Resources.Person);

			// Publishers
			node = statisticsTree.Nodes.Add("Publishers", ZenlaNia.Resources.Entities.Publishers + ": " + Project.Publishers.Count);
			node.Override.NodeAppearance.Image = Control2.ScaleBitmap(Properties.Resources.Publisher);

			// Keywords
			node = statisticsTree.Nodes.Add("Keywords", ZenlaNia.Resources.Entities.Keywords + ": " + Project.Keywords.Count);
			node.Override.NodeAppearance.Image = Control2.ScaleBitmap(Properties.Resources.Keyword);

			// Categories
			node = statisticsTree.Nodes.Add("Categories", ZenlaNia.Resources.Entities.Categories + ": " + Project.AllCategories.Count);
			node.Override.NodeAppearance.Image = Control2.ScaleBitmap(Properties.Resources.Category);

			// Groups
			node = statisticsTree.Nodes.Add("Groups", ZenlaNia.Resources.Entities.Groups + ": " + Project.Groups.Count);
			node.Override.NodeAppearance.Image = Control2.ScaleBitmap(Properties.Resources.Group);

			// Libraries
			node = statisticsTree.Nodes.Add("Libraries", ZenlaNia.Resources.Entities.Libraries + ": " + Project.Libraries.Count);
			node.Override.NodeAppearance.Image = Control2.ScaleBitmap(Properties.Resources.Library);

			// Periodicals
			node = statisticsTree.Nodes.Add("Periodicals", ZenlaNia.Resources.Entities.Periodicals + ": " + Project.Periodicals.Count);
			node.Override.NodeAppearance.Image = Control2.ScaleBitmap(Properties.Resources.Periodical);

			// SeriesTitles
			node = statisticsTree.Nodes.Add("SeriesTitle", ZenlaNia.Resources.Entities.SeriesTitles + ": " + Project.SeriesTitles.Count);
			node.Override.NodeAppearance.Image = Control2.ScaleBitmap(Properties.Resources.SeriesTitle);

			// Knowledgeitems / Quotations
			node = statisticsTree.Nodes.Add("KnowledgeItems", ZenlaNia.Resources.Entities.KnowledgeItems + ": " + Project.AllKnowledgeItemsFiltered.Count);
			node.Override.NodeAppearance.Image = Control2.ScaleBitmap(Properties.Resources.Workspace_Knowledge);

			// A knowledge item with a Reference counts as a quotation and one without counts as a
			// thought. These are deferred queries, so each Count call below walks
			// AllKnowledgeItemsFiltered again.
			var quotations = Project.AllKnowledgeItemsFiltered.Where(knowledgeItem => knowledgeItem.Reference != null);
			var thoughts = Project.AllKnowledgeItemsFiltered.Where(knowledgeItem => knowledgeItem.Reference == null);

			// The Quotations and Thoughts nodes each get two children that count only the Text and
			// the File knowledge item types.
			subNode = node.Nodes.Add("Quotations", ZenlaNia.Resources.Entities.Quotations + ": " + quotations.Count());
			// Knowledgeitems / Quotations / Text
			subNode.Nodes.Add("QuotationsText", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_KnowledgeItemText + ": " + quotations.Count(quotation => quotation.KnowledgeItemType == KnowledgeItemType.Text));
			// Knowledgeitems / Quotations / File
			subNode.Nodes.Add("QuotationsImage", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_KnowledgeItemFile + ": " + quotations.Count(quotation => quotation.KnowledgeItemType == KnowledgeItemType.File));

			subNode = node.Nodes.Add("Thoughts", ZenlaNia.Resources.Entities.Thoughts + ": " + thoughts.Count());
			// Knowledgeitems / Thoughts / Text
			subNode.Nodes.Add("ThoughtsText", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_KnowledgeItemText + ": " + thoughts.Count(thought => thought.KnowledgeItemType == KnowledgeItemType.Text));
			// Knowledgeitems / Thoughts / File
			subNode.Nodes.Add("ThoughtsImage", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_KnowledgeItemFile + ": " + thoughts.Count(thought => thought.KnowledgeItemType == KnowledgeItemType.File));
			
			// Locations
			node = statisticsTree.Nodes.Add("Locations", ZenlaNia.Resources.Entities.Locations + ": " + Project.AllLocations.Count);
			node.Override.NodeAppearance.Image = Control2.ScaleBitmap(Properties.Resources.Location);

			// Locations / Library locations
			subNode = node.Nodes.Add("LibraryLocations", string.Format("{0}: {1}", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_LibraryLocations, Project.AllLocations.Where(l => l.LocationType == LocationType.Library).Count()));

			// Locations / Private collection locations
			subNode = node.Nodes.Add("PrivateCollectionLocations", string.Format("{0}: {1}", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_PrivateCollectionLocations, Project.AllLocations.Where(l => l.LocationType == LocationType.PrivateCollection).Count()));

			// Locations / Electronic locations
			subNode = node.Nodes.Add("ElectronicLocations", string.Format("{0}: {1}", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_ElectronicLocations, Project.AllLocations.Where(l => l.LocationType == LocationType.ElectronicAddress).Count()));


			// subNode still points at the electronic locations node here, so the link type
			// breakdown below is nested under it. Every project type except DesktopCloud counts
			// attachment files, absolute or relative file URIs, remote URIs and empty addresses.
			// DesktopCloud counts remote attachments instead and has no file URI entry.
			switch (Project.ProjectType)
			{
				default:
					// Locations / Electronic locations / Files
					subNode.Nodes.Add("Attachments", string.Format("{0}: {1}", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_Attachments, Project.AllLocations.Where(l => l.LocationType == LocationType.ElectronicAddress && l.Address.LinkedResourceType == LinkedResourceType.AttachmentFile).Count()));
					// Locations / Electronic locations / Absolute or relavtive files
					subNode.Nodes.Add("AbsoluteOrRelativeFiles", string.Format("{0}: {1}", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_Files, Project.AllLocations.Where(l => l.LocationType == LocationType.ElectronicAddress && (l.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri || l.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri)).Count()));
					// Locations / Electronic locations / URLs
					subNode.Nodes.Add("RemoteUri", string.Format("{0}: {1}", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_URLs, Project.AllLocations.Where(l => l.LocationType == LocationType.ElectronicAddress && l.Address.LinkedResourceType == LinkedResourceType.RemoteUri).Count()));
					// Locations / Electronic locations / Other
					subNode.Nodes.Add("NotAnUriOrEmpty", string.Format("{0}: {1}", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_Other, Project.AllLocations.Where(l => l.LocationType == LocationType.ElectronicAddress && l.Address.LinkedResourceType == LinkedResourceType.Empty).Count()));
					break;

				// Cloud projects keep attachments remotely, so only AttachmentRemote addresses are
				// counted as attachments here.
				case ProjectType.DesktopCloud:
					// Locations / Electronic locations / Attachments
					subNode.Nodes.Add("AttachmentsRemote", string.Format("{0}: {1}", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_Attachments, Project.AllLocations.Where(l => l.LocationType == LocationType.ElectronicAddress && l.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote).Count()));

					// Locations / Electronic locations / URLs
					subNode.Nodes.Add("RemoteUri", string.Format("{0}: {1}", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_URLs, Project.AllLocations.Where(l => l.LocationType == LocationType.ElectronicAddress && l.Address.LinkedResourceType == LinkedResourceType.RemoteUri).Count()));
					// Locations / Electronic locations / Other
					subNode.Nodes.Add("NotAnUriOrEmpty", string.Format("{0}: {1}", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_Other, Project.AllLocations.Where(l => l.LocationType == LocationType.ElectronicAddress && l.Address.LinkedResourceType == LinkedResourceType.Empty).Count()));

					break;
			}
			// Tasks
			node = statisticsTree.Nodes.Add("AllTasks", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_AllTasks+ ": " + Project.AllTaskItems.Count);
			node.Override.NodeAppearance.Image = Control2.ScaleBitmap(Properties.Resources.Workspace_Tasks);
			// The parent node counts AllTaskItems, while this child counts only Project.Tasks; the
			// DoneTasks child counts the items in AllTaskItems whose state is Done.
			node.Nodes.Add("ProjectTasks", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_ProjectTasks + ": " + Project.Tasks.Count);

			var doneTasks = Project.AllTaskItems.Where(taskItem => taskItem.State == TaskState.Done);
			node.Nodes.Add("DoneTasks", ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_Statistics_DoneTasks + ": " + doneTasks.Count());

			statisticsTree.EndUpdate();
		}

		/// <summary>
		/// Roles are compared by their enum order, so any role below Manager only disables the
		/// panel and loads none of the lists or _members.
		/// </summary>
		private void RefreshCreatedByModifiedByProjectEntities()
		{
			if (Project.DesktopProjectConfiguration.ProjectRoleType < ZenlaNia.Azure.ProjectRoleType.Manager)
			{
				createdByModifiedByPanel.Enabled = false;
			}
			else
			{
				// Kept in _members so UpdateGui can check a typed replacement name against the
				// existing members' full names.
				_members = Project.Contacts.GetMembers();
				createdByModifiedByReplaceByContactTextTextEditor.Text = string.Empty;
				// The existing contributors are listed from their CreatedBy entries, and the first
				// one is selected only when the list is not empty, so an empty list keeps no
				// selection.
				createdByModifiedByExstingTextEditor.ListItems = Project.Contacts.GetContributors(ContactInfoContributorType.CreatedBy);

				if (createdByModifiedByExstingTextEditor.ListItems.Count() > 0)
				{
					createdByModifiedByExstingTextEditor.SelectedIndex = 0;
				}

				// Replacement contacts come from the project members, and the first member is
				// selected by default when there is one.
				createdByModifiedByReplaceByContactKeyTextEditor.ListItems = _members;

				if (createdByModifiedByReplaceByContactKeyTextEditor.ListItems.Count() > 0)
				{
					createdByModifiedByReplaceByContactKeyTextEditor.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Returns true when the editor's path can be used and false otherwise; the Validating
		/// handler uses this value to cancel validation. With an empty editor, the label shows the
		/// default path worded for SQLite or SQL Server projects, and any other project type throws
		/// ProjectTypeNotImplementedException to the caller.
		/// </summary>
		private bool UpdateAttachmentsFolderPathShowInExplorerLabel()
		{
			if (string.IsNullOrEmpty(attachmentsFolderPathEditor.Text))
			{
				switch (Project.ProjectType)
				{
					case ProjectType.DesktopSQLite:
						attachmentsFolderPathShowInExplorerLabel.Text = ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_DefaultAttachmentsFolderPath_Local.FormatString(Project.Addresses.DefaultAttachmentsFolderPath);
						break;
					case ProjectType.DesktopSqlServer:
						attachmentsFolderPathShowInExplorerLabel.Text = ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_DefaultAttachmentsFolderPath_DbServer.FormatString(Project.Addresses.DefaultAttachmentsFolderPath);
						break;
					default:
						throw new ProjectTypeNotImplementedException();
				}

				attachmentsFolderPathShowInExplorerLabel.Visible = true;
				return true;
			}

			// Environment variables are expanded first, so a value such as
			// %USERPROFILE%\Attachments is checked and shown as the resolved path.
			var expandedAttachmentsFolderPath = Environment.ExpandEnvironmentVariables(attachmentsFolderPathEditor.Text);

			// A path equal to the stored setting, ignoring case, is accepted without touching the
			// disk.
			if (expandedAttachmentsFolderPath.Equals(Project.ProjectSettings.AttachmentsFolderPath, StringComparison.OrdinalIgnoreCase))
			{
				attachmentsFolderPathShowInExplorerLabel.Text = expandedAttachmentsFolderPath;
				attachmentsFolderPathShowInExplorerLabel.Visible = true;
				return true;
			}

			// Checks a new path by creating the folder if it is missing and then calling
			// TryCreateFile on it; any exception from these steps shows its message, hides the
			// label and returns false.
			DirectoryInfo attachmentsFolderPathInfo = null;
			var createdDirectory = false;

			try
			{
				attachmentsFolderPathInfo = new DirectoryInfo(expandedAttachmentsFolderPath);

				if (!attachmentsFolderPathInfo.Exists)
				{
					attachmentsFolderPathInfo.Create();
					createdDirectory = true;
				}

				attachmentsFolderPathInfo.TryCreateFile(true);

				attachmentsFolderPathShowInExplorerLabel.Text = expandedAttachmentsFolderPath;
				attachmentsFolderPathShowInExplorerLabel.Visible = true;
				return true;
			}
			catch (Exception exception)
			{
				MessageBox.Show(this, exception.Message, ProductName);
				attachmentsFolderPathShowInExplorerLabel.Visible = false;
				return false;
			}
			finally
			{
				// Only a folder created by this check is removed again, so checking a path leaves
				// no new directory behind. Delete(true) also removes anything created inside it,
				// and a failure is only tracked, never shown.
				if (createdDirectory)
				{
					try
					{
						attachmentsFolderPathInfo.Delete(true);
					}
					catch (Exception exception)
					{
						exception.TrackException();
					}
				}
			}
		}
		#endregion

		#region Protected methods

		/// <summary>
		/// On the created-by/modified-by tab the dialog acts as close-only: the cancel button reads
		/// Close, Apply is hidden and OK is disabled. The replace button needs at least one
		/// existing contributor. In text mode the text must be non-empty and must not exactly match
		/// any member's FullName (case-sensitive). In key mode the selected existing contributor
		/// must differ from the selected replacement.
		/// </summary>
		protected override void UpdateGui()
		{
			if (mainTabControl.SelectedTab == createdByModifiedByTabPageControl.Tab)
			{
				cancelledButton.Text = ZenlaNia.Resources.ControlTexts.CloseButton;
				applyButton.Visible = false;
				okButton.Enabled = false;

				if (createdByModifiedByExstingTextEditor.ListItems.Count() == 0)
				{
					executeReplaceContactButton.Enabled = false;
				}
				else
				{
					if ((createdByModifiedByReplaceByContactTextRadioButton.Checked && createdByModifiedByReplaceByContactTextTextEditor.Text.Length == 0) ||
						(createdByModifiedByReplaceByContactKeyRadioButton.Checked && createdByModifiedByExstingTextEditor.SelectedItem == createdByModifiedByReplaceByContactKeyTextEditor.SelectedItem))
					{
						executeReplaceContactButton.Enabled = false;
					}
					else
					{
						if (createdByModifiedByReplaceByContactTextRadioButton.Checked)
                        {
							executeReplaceContactButton.Enabled = !_members.Any(i => String.Equals(i.FullName, createdByModifiedByReplaceByContactTextTextEditor.Text));
						}
                        else
                        {
							executeReplaceContactButton.Enabled = true;
						}
					}
				}
			}
			else
			{
				cancelledButton.Text = ZenlaNia.Resources.ControlTexts.CancelButton;
				okButton.Enabled = true;
				applyButton.Visible = true;
			}

			// The cloud attachment cache button is updated only for cloud projects, and it is
			// enabled only while the Ably connectivity state is Connected.
			if(Project.ProjectType == ProjectType.DesktopCloud)
            {
				cacheCloudAttachmentsButton.Enabled = AblyConnectivity.CurrentConnectivityState is CloudConnectivityState.Connected;
			}

			base.UpdateGui();
		}

		/// <summary>
		/// Fetches the size only when forced or when no size is cached yet, and runs the fetch
		/// inside a progress dialog.
		/// </summary>
		async private Task UpdateProjectSizeAsync(bool forceRefresh)
        {
			if (forceRefresh || !Project.DesktopProjectConfiguration.CloudProjectInfo.ProjectSizeInMb.HasValue)
            {
				await GenericProgressDialog.RunTask(this, () => Project.DesktopProjectConfiguration.CloudProjectInfo.GetProjectSizeInMbAsync(forceRefresh));
			}
			
			// Both size labels get the same text; a null size gives an empty string, otherwise the
			// megabytes are converted to gigabytes and formatted in fixed-point notation for the
			// current UI culture.
			this.projectSizeLabel.Value = projectSizeLabel2.Value = Project.DesktopProjectConfiguration.CloudProjectInfo.ProjectSizeInMb == null ? string.Empty : ZenlaNia.Resources.Strings.ProjectSizeText.FormatString(Project.DesktopProjectConfiguration.CloudProjectInfo.ProjectSizeInMb.Value.MegabytesToGigabytes().ToString("F", CultureInfo.CurrentUICulture));
        }

        /// <summary>
        /// The whole switch runs inside one try block, so an exception from any command is passed
        /// to HandlePerformCommandException. Unknown keys also go to that handler, with a null
        /// exception, and base.PerformCommand still runs afterwards.
        /// </summary>
        protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case "ConvertPaths":
						using (CitaviMessageBox messageBox = new CitaviMessageBox(this))
						{
							messageBox.Caption = ProductName;
							messageBox.Icon = MessageBoxIcon.Asterisk;
							messageBox.Description = string.Format("{0}:", ZenlaNia.Resources.Strings.ConvertPaths);
							messageBox.AddRadioButton(ZenlaNia.Resources.Strings.ConvertPathsToRelativePaths);
							messageBox.AddRadioButton(ZenlaNia.Resources.Strings.ConvertPathsToAbsolutePaths);
							// Cancelling the choice returns at once, so neither the conversion nor
							// base.PerformCommand runs.
							if (messageBox.ShowDialog(this) != DialogResult.OK) return;

							try
							{
								Cursor = Cursors.WaitCursor;
								// Result 0 is the first radio button, relative paths; any other
								// result converts to absolute paths.
								if (messageBox.Result == 0)
								{
									// The engine setting and the checkbox are both updated, so the
									// dialog matches the new setting. Then every linked resource
									// of Location and KnowledgeItem entities is converted.
									Program.Engine.Settings.General.UseRelativePaths = true;
									useRelativePathsCheckBox.Checked = true;
									foreach (LinkedResource linkedResource in Project.GetLinkedResources(new[] { typeof(Location), typeof(KnowledgeItem) }))
									{
										linkedResource.Convert(UriKind.Relative);
									}
								}
								else
								{
									Program.Engine.Settings.General.UseRelativePaths = false;
									useRelativePathsCheckBox.Checked = false;
									foreach (LinkedResource linkedResource in Project.GetLinkedResources(new[] { typeof(Location), typeof(KnowledgeItem) }))
									{
										linkedResource.Convert(UriKind.Absolute);
									}
								}
							}
							finally
							{
								// Restores the cursor even if a conversion throws; the exception
								// then reaches the outer catch.
								Cursor = Cursors.Default;
							}
						}
						break;
					case "DeleteUnusedItems":
						DeleteUnusedItems();
						break;
					// Both variable lists insert the chosen key wrapped in percent signs in place
					// of the current selection, so a key TEMP inserts %TEMP%. The path is then
					// checked again, and its result is ignored here.
					case "SyncFoldersVariablesList":
					case "ProcessVariablesList":
						var selectionStart = attachmentsFolderPathEditor.SelectionStart;
						var selectedText = String.Format("%{0}%", listToolItem.Key);
						attachmentsFolderPathEditor.SelectedText = selectedText;
						UpdateAttachmentsFolderPathShowInExplorerLabel();
						attachmentsFolderPathEditor.Focus();
						// Puts the caret right after the inserted text: with a start of 5 and
						// %TEMP% (6 characters) it lands at 11, with nothing selected.
						attachmentsFolderPathEditor.Select(selectionStart + selectedText.Length, 0);
						break;

					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception e)
			{
				HandlePerformCommandException(e, key, tool, listToolItem);
			}
		}
		#endregion

		#region Event Handler

		private void applyButton_Click(object sender, EventArgs e)
		{
			this.Apply();
		}

		/// <summary>
		/// Cancelling validation keeps focus in the editor until the path can be used or the check
		/// passes.
		/// </summary>
		private void attachmentsFolderPathEditor_Validating(object sender, CancelEventArgs e)
		{
			e.Cancel = !UpdateAttachmentsFolderPathShowInExplorerLabel();
		}

		private void attachmentsFolderPathShowInExplorerLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Uses the project's default path when the editor is empty, and otherwise the
				// expanded editor text, as in the label check.
				var attachmentsFolderPath = string.IsNullOrEmpty(attachmentsFolderPathEditor.Text) ? Project.Addresses.DefaultAttachmentsFolderPath : Environment.ExpandEnvironmentVariables(attachmentsFolderPathEditor.Text);

				try
				{
					var attachmentsFolderPathInfo = new DirectoryInfo(attachmentsFolderPath);
					// The /select switch makes Explorer open the parent folder with this folder
					// highlighted; the path is quoted so spaces do not split it.
					var arguments = "/select, \"" + attachmentsFolderPathInfo.FullName + "\"";
					Process.Start("explorer.exe", arguments);
				}
				catch (Exception exception)
				{
					// Errors from building the path or starting Explorer get a plain message,
					// while errors from resolving the path above reach the outer handler, which
					// shows an error icon.
					MessageBox.Show(this, exception.Message, ProductName);
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void attachmentsFolderPathSafeShowInExplorerLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Uses the project's resolved attachments folder instead of the editor's text, so
				// it does not depend on unsaved edits.
				var arguments = "/select, \"" + Project.Addresses.AttachmentsFolderPath + "\"";
				Process.Start("explorer.exe", arguments);
			}
			catch (Exception exception)
			{
				MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void browseAttachmentsFolderPathButton_Click(object sender, EventArgs e)
		{
			// The folder picker starts at the current attachments folder, and cancelling returns
			// without changing the editor.
			using (var commonOpenFileDialogForFolder = new CommonOpenFileDialog())
			{
				commonOpenFileDialogForFolder.IsFolderPicker = true;
				commonOpenFileDialogForFolder.InitialDirectory = Project.Addresses.AttachmentsFolderPath;
				commonOpenFileDialogForFolder.Title = ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_browseForAttachmentsFolder_DialogTitle;
				if (commonOpenFileDialogForFolder.ShowDialog(this.Handle) is not CommonFileDialogResult.Ok) return;

				// Trailing backslashes are trimmed so that both the drive check and the path
				// combination below work on a consistent form.
				var folder = commonOpenFileDialogForFolder.FileName.TrimEnd('\\');

				// If the user selects the C drive for example, the next statement returns 'C:'
				// without a backslash at the end. We add a backslash, and test against a regex
				if (_driveRegex.IsMatch(folder)) folder += "\\";

				var directory = new DirectoryInfo(folder);

				// If the directory already exists and it isn't empty, we create a unique
				// path by adding an 'Attachments' suffix
				if (directory.Exists && directory.GetFileSystemInfos().Any())
				{
					// The unique path is made from the chosen folder plus the project name and "
					// Attachments", so existing content is never mixed into the new folder.
					folder = directory.GetUniqueFilePath(Path.Combine(folder, Project.Name + " Attachments"), null);
				}

				// The label shows the chosen folder directly; the folder is only checked once the
				// editor's Validating event runs UpdateAttachmentsFolderPathShowInExplorerLabel.
				attachmentsFolderPathEditor.Text = folder;
				attachmentsFolderPathShowInExplorerLabel.Text = attachmentsFolderPathEditor.Text;
			}
		}
		#endregion
	}
}
