/*
 * Handles the project properties dialog's button clicks, link clicks, editor focus changes and tab
 * switches, mostly by calling other members of this partial class (Apply, RefreshPathsTab,
 * RefreshStatistics, UpdateProjectSizeAsync) or Project and ProjectShell. A tab switch is handled
 * in two stages: the changing handler sets help text and the OK button label and fills the
 * statistics tree, and the changed handler moves focus and builds the paths tab the first time it
 * opens. While the description editor has focus, AcceptButton is cleared, and it is restored on
 * leave.
 */
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Label = ZenlaNia.Controls.Label;
using Cursors = System.Windows.Forms.Cursors;

namespace ZenlaNia.Citavi.Shell
{
	public partial class ProjectPropertiesDialog : ProjectShellForm
	{
		#region Private Fields

		/// <summary>
		/// Matches only a bare drive letter with its colon, such as "C:"; "C:\" and "CD:" do not
		/// match.
		/// </summary>
		private static Regex _driveRegex = new Regex(@"^[A-Za-z]:$", RegexOptions.CultureInvariant);

		#endregion

		#region Private Methods
		/// <summary>
		/// Runs only for cloud projects and looks at location addresses, knowledge item addresses
		/// and reference cover paths. Each remote URI with the RemoteCachingRecommended flag has
		/// its status refreshed and caching started without being awaited. The closing alert
		/// therefore appears once all downloads have been started, not when they finish.
		/// </summary>
		private void CacheCloudAttachmentsButtonClick(object sender, EventArgs e)
		{
			if (Project.ProjectType != ProjectType.DesktopCloud) return;

			foreach (var location in Project.AllLocations)
			{
				if (location.Address.LinkedResourceType != LinkedResourceType.RemoteUri) continue;
				if (!location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.RemoteCachingRecommended)) continue;
				location.Address.RefreshCachingStatus();
				location.Address.CacheAsync();
			}

			foreach (var ki in Project.AllKnowledgeItems)
			{
				if (ki.Address.LinkedResourceType != LinkedResourceType.RemoteUri) continue;
				if (!ki.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.RemoteCachingRecommended)) continue;
				ki.Address.RefreshCachingStatus();
				ki.Address.CacheAsync();
			}

			foreach (var reference in Project.References)
			{
				if (reference.CoverPath.LinkedResourceType != LinkedResourceType.RemoteUri) continue;
				if (!reference.CoverPath.LinkedResourceStatus.HasFlag(LinkedResourceStatus.RemoteCachingRecommended)) continue;
				reference.CoverPath.RefreshCachingStatus();
				reference.CoverPath.CacheAsync();
			}

			ProjectShell.PrimaryMainForm.ShowDesktopAlertAttachmentCachingStarted();
		}
		private void convertPathsButton_Click(object sender, EventArgs e)
		{
			PerformCommand("ConvertPaths");
		}
		private async void ConvertToUtcButtonClick(object sender, EventArgs e) => await ProjectShell.StartConvertToUtcAsync(this, showManualInstructions: false, ignoreTimespan: true);

		private void correctRelativePathsButton_Click(object sender, EventArgs e)
		{
			// The using declaration disposes the dialog after the modal ShowDialog call returns.
			using var correctPathsDialog = new CorrectPathsDialog(this);
			correctPathsDialog.ShowDialog(this);
		}

		/// <summary>
		/// Entering the free-text editor selects its radio button, so the replace action takes the
		/// typed name.
		/// </summary>
		private void createdByModifiedByReplaceByContactTextTextEditor_Enter(object sender, EventArgs e)
		{
			createdByModifiedByReplaceByContactTextRadioButton.Checked = true;
		}

		/// <summary>
		/// Typing in the contact picker selects the key radio button, so the replace action takes
		/// the picked contact.
		/// </summary>
		private void createdByModifiedByReplaceByContactKeyTextEditor_TextChanged(object sender, EventArgs e)
		{
			createdByModifiedByReplaceByContactKeyRadioButton.Checked = true;
		}

		private void deleteUnusedItemsButton_Click(object sender, EventArgs e)
		{
			DeleteUnusedItems();
		}

		private void descriptionEditor_Enter(object sender, EventArgs e)
		{
			AcceptButton = null; // Otherwise Enter would close the dialog.
		}

		private void descriptionEditor_Leave(object sender, EventArgs e)
		{
			AcceptButton = okButton;
		}

		private async void executeReplaceContactButton_Click(object sender, EventArgs e)
		{
			// The contact to be replaced is the one selected in the list of existing contacts.
			var contact = createdByModifiedByExstingTextEditor.SelectedItem as ContactInfo;
			var key = "";
			var fullName = "";
			// In key mode the target key and name come from the picked contact. Otherwise the key
			// is built from the typed text with ContactInfo.BuildKey, and the text itself is used
			// as the full name.
			if (createdByModifiedByReplaceByContactKeyRadioButton.Checked)
			{
				var replacementContact = createdByModifiedByReplaceByContactKeyTextEditor.SelectedItem as ContactInfo;
				// In key mode with nothing picked, the handler returns without asking or
				// replacing.
				if (replacementContact == null) return;
				key = replacementContact.Key;
				fullName = replacementContact.FullName;
			}
			else
			{
				key = ContactInfo.BuildKey(createdByModifiedByReplaceByContactTextTextEditor.Text);
				fullName = createdByModifiedByReplaceByContactTextTextEditor.Text;
			}
			if (MessageBox.Show(string.Format(Strings.ReplaceCreatedByModifiedQuestion, contact.FullName, fullName), ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// execute
				var replacements = await GenericProgressDialog.RunTask<string, string, int>(this, Project.Contacts.ReplaceAsync, contact.Key, key);
				// Reloads the contact lists so they show the result of the replacement.
				RefreshCreatedByModifiedByProjectEntities();
				MessageBox.Show(Strings.ReplaceAllFinished.FormatSmart(replacements), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void focusTimer_Tick(object sender, EventArgs e)
		{
			// Stopping the timer first makes it fire once, so focus is set only once.
			focusTimer.Stop();

			// If the requested start tab is hidden, the Project tab is used instead.
			if (!mainTabControl.Tabs[_initialTabPage.ToString()].Visible) _initialTabPage = ProjectPropertiesDialogTabPage.Project;

			// For the Project tab, focus goes straight to the description editor. For any other
			// tab, selecting it raises the tab-change handlers, which set help and focus.
			if (_initialTabPage == ProjectPropertiesDialogTabPage.Project) descriptionEditor.Focus();
			else mainTabControl.SelectedTab = mainTabControl.Tabs[_initialTabPage.ToString()];
		}

		private void mainTabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		{
			switch (e.Tab.Key)
			{
				case "Project":
					{
							descriptionEditor.Focus();
							break;
					}
				case "Statistics":
					{
							statisticsTree.Focus();
							break;
					}
				case "Database":
					{
							fileNameEditor.Focus();
							break;
					}
				case "Paths":
					{
						try
						{
							// The paths tab is built only once. The flag is set only after
							// RefreshPathsTab succeeds, so after an error it is built again the
							// next time the tab opens.
							if (!_hasPathsTabBeenOpened)
							{
								RefreshPathsTab();
								_hasPathsTabBeenOpened = true;
							}
						}
						catch (Exception X)
						{
							// The error is shown and the tab still opens, possibly incomplete.
							MessageBox.Show(this, X.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						break;
					}
				case "Attachments":
					{
						// Cloud projects get separate attachment help; other project types share
						// the paths help.
						if (Project.ProjectType == ProjectType.DesktopCloud)
							helpBox.ShowHelp(HelpContext.ProjectPropertiesAttachementsCloud);
						else helpBox.ShowHelp(HelpContext.ShellProjectPropertiesDialogPaths);
						break;
					}
				case "CreatedByModifiedBy":
					{
							helpBox.ShowHelp(HelpContext.ProjectPropertiesCreatedByModifiedBy);
							break;
					}
			}
		}

        /// <summary>
        /// Runs before the new tab is shown. Because it is async void, the tab switch carries on
        /// while any await is pending.
        /// </summary>
        private async void mainTabControl_SelectedTabChanging(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventArgs e)
        {
            switch (e.Tab.Key)
            {
                case "Project":
                    {
							helpBox.ShowHelp(HelpContext.ProjectPropertiesProject);
							okButton.Text = ControlTexts.okButton;
							break;
                    }
                case "Statistics":
                    {
							helpBox.ShowHelp(HelpContext.ProjectPropertiesStatistics);

							okButton.Text = ControlTexts.okButton;
							// An empty tree means statistics have not been loaded yet, so they are
							// computed on the first visit only.
							if (statisticsTree.Nodes.Count == 0)
							{
								try
								{
									if (Project.ProjectType == ProjectType.DesktopCloud)
									{
										await UpdateProjectSizeAsync(false);
										projectSizeLabel.Visible = projectSizeLabel2.Visible = true;
									}

									// The wait cursor is set after the size update and covers only
									// RefreshStatistics. The finally block resets it even if that
									// call throws.
									Cursor = Cursors.WaitCursor;
									RefreshStatistics();
								}
								finally
								{
									Cursor = Cursors.Default;
								}
							}
							break;
                    }
                case "Database":
                    {
							helpBox.ShowHelp(HelpContext.ProjectPropertiesDatabase);
							okButton.Text = ControlTexts.okButton;
							break;
                    }
                case "Attachments":
                {
	                if (Project.ProjectType == ProjectType.DesktopCloud)
	                {
		                await UpdateProjectSizeAsync(false);
		                projectSizeLabel.Visible = projectSizeLabel2.Visible = true;
	                }
					break;
				}
                case "Paths":
                    {
							helpBox.ShowHelp(HelpContext.ShellProjectPropertiesDialogPaths);
							break;
                    }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
		{
			// Settings are applied before DialogResult is set, because setting DialogResult closes
			// the modal dialog.
			Apply();
			DialogResult = DialogResult.OK;
		}

		private void openFolderLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// One handler serves both folder links and tells them apart by reference. Any
				// other sender is ignored.
				if (!(sender is Label label)) return;
				if (label == showInExplorerLabel) Program.ShowFileInWindowsExplorerSafe(this, fileNameEditor.Text);
				else if (label == showProjectCacheFolderInExplorerLabel) Program.ShowFileInWindowsExplorerSafe(this, projectCacheEditor.Text);
			}
			catch (Exception Ex)
			{
				MessageBox.Show(this, Ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private async void ProjectSizeLabelLinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
		{
			// The "RefreshProjectSize" link suppresses normal link opening and recalculates the
			// size. Any other link opens the web page built from UrlConstants.Authority plus
			// "citavispace".
			switch (e.LinkRef)
			{
				case "RefreshProjectSize":
					{
						e.OpenLink = false;
						await UpdateProjectSizeAsync(true);
						break;
					}
				default:
					{
						e.OpenLink = true;
						Process.Start(UrlBuilder.Combine(UrlConstants.Authority, "citavispace"));
						break;
					}
			}
		}

		private void refreshPathsButton_Click(object sender, EventArgs e)
		{
			// The folder path is recomputed before the tab is redrawn, so the tab shows the new
			// value.
			Project.Addresses.RefreshAttachmentsFolderPath();
			RefreshPathsTab();
		}

		private void resetAttachmentsFolderPathButton_Click(object sender, EventArgs e)
		{
			string messageText;
			// Only DesktopSQLite projects are handled. Any other type throws
			// ProjectTypeNotImplementedException before a message is shown.
			switch (Project.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					messageText = Strings.ResetAttachmentsFolderPath_Local;
					break;
				default:
					throw new ProjectTypeNotImplementedException();
			}
			var dialogResult = MessageBox.Show(this, messageText, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None);
			// Cancel leaves the editor and label unchanged.
			if (dialogResult != DialogResult.OK) return;
			// Once the custom path is cleared, the label below shows the default attachments
			// folder in its place.
			attachmentsFolderPathEditor.ResetText();

			switch (Project.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					attachmentsFolderPathShowInExplorerLabel.Text = StringUtility.FormatString(ControlTexts.ProjectPropertiesDialog_DefaultAttachmentsFolderPath_Local, Project.Addresses.DefaultAttachmentsFolderPath);
					break;
				default:
					throw new ProjectTypeNotImplementedException();
			}
			attachmentsFolderPathShowInExplorerLabel.Visible = true;
		}
		#endregion
	}
}
