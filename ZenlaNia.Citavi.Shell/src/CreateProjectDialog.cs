/*
 * Runs a wizard dialog that either collects the name, folder and team settings for a new solo or
 * team project, or converts an open project to the opposite type. Four tabs keyed CreateProject,
 * ProjectLeader, Accounts and Progress are the steps. okButton_Click and backButton_Click move
 * between them, SelectedTabChanging sets titles, help and button texts, and SelectedTabChanged
 * sets focus or, on Progress, starts the conversion. A new project ends with DialogResult.OK and
 * callers read the public properties. A conversion runs on the BackgroundWorker, whose completion
 * handler reports the result, may reopen the project and closes the dialog.
 */
using Gibraltar.Agent;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.RegularExpressions;
using ZenlaNia.Resources;
using ZenlaNia.Security;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Button = ZenlaNia.Controls.Button;
using CheckBox = ZenlaNia.Controls.CheckBox;
using ConditionValueAppearance = Infragistics.Win.ConditionValueAppearance;
using Label = ZenlaNia.Controls.Label;
using RadioButton = ZenlaNia.Controls.RadioButton;
using TabControl = ZenlaNia.Controls.TabControl;
using Timer = System.Windows.Forms.Timer;
using UltraGrid = ZenlaNia.Controls.UltraGrid;
using ProgressBar = System.Windows.Forms.ProgressBar;

namespace ZenlaNia.Citavi.Shell
{
	public class CreateProjectDialog : FormBase
	{
		/// <summary>
		/// Backing list for accountsGrid, shared by the import command, the Accounts validation and
		/// the property getters. It stays null until the ProjectLeader step is passed with
		/// protection on, so a null here means no account list was ever started.
		/// </summary>
		private BindingList<AccountDisplayItem> _accountDisplayItems;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl createProjectTabPage;
		private TextEditor projectNameEditor;
		private CheckBox openAfterSavingCheckBox;
		private Label nameLabel;
		private Label folderLabel;
		private Button browseButton;
		private TextEditor folderEditor;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl progressTabPage;
		private Label progressDetailsLabel;
		private Label cancelBackgroundWorkerLabel;
		private Label progressDetailsTitleLabel;
		private ProgressBar detailsProgressBar;
		private ProgressBar mainProgressBar;
		private Button okButton;
		private Button cancelledButton;
		private Panel paddingPanel;
		private Panel contentPanel;
		private TabControl mainTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Label titleLabel;
		/// <summary>
		/// Converts the project in DoWork; progress and completion come back through the
		/// ProgressChanged and RunWorkerCompleted handlers.
		/// </summary>
		private BackgroundWorker backgroundWorker;
		/// <summary>
		/// One-shot timer that OnLoad starts; its first tick stops it and moves focus to the
		/// project name editor.
		/// </summary>
		private Timer focusTimer;
		private System.ComponentModel.IContainer components;
		private CitaviHelpBox helpBox;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl managerTabPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl accountsTabPage;
		private RadioButton protectTeamProjectRadioButton;
		private RadioButton dontProtectTeamProjectRadioButton;
		private Label passwordInfoLabel;
		private CheckBox savePasswordCheckBox;
		private CheckBox showPasswordCheckBox;
		private TextEditor repeatPasswordEditor;
		private Label repeatPasswordLabel;
		private TextEditor currentUserEMailEditor;
		private Label currentUserEMailLabel;
		private TextEditor currentUserPasswordEditor;
		private Label currentUserPasswordLabel;
		private UltraGrid accountsGrid;
		private Button backButton;
		private Label progressiveDisclosureLabel;
		private RadioButton teamProjectRadioButton;
		private RadioButton soloProjectRadioButton;
		private CheckBox notifyAccountsCheckBox;
		private ToolbarsManager toolbarsManager;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CreateProjectDialog_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CreateProjectDialog_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CreateProjectDialog_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CreateProjectDialog_Toolbars_Dock_Area_Bottom;

		/// <summary>
		/// Fills the CreateProject step before the form shows. The folder falls back to the
		/// configured projects folder when FolderPath is empty or cannot be parsed. In conversion
		/// mode the solo/team choice is hidden and the name gets the suffix of the target type.
		/// Last, the focus timer starts so the name editor gets focus after OnLoad returns.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			#region Initialize the controls - Folder and project name

			if (string.IsNullOrEmpty(FolderPath))
			{
				folderEditor.Text = Program.Engine.DesktopEngineConfiguration.GetFolderPath(
					CitaviFolder.Projects);
			}
			else
			{
				try
				{
					// DirectoryInfo turns a relative path into a full one; a malformed path
					// throws, is logged as a warning, and the projects folder is used instead.
					var directoryInfo = new DirectoryInfo(FolderPath);
					folderEditor.Text = directoryInfo.FullName;
				}
				catch (Exception exception)
				{
					Log.Warning(exception, string.Empty, exception.Message, null);
					folderEditor.Text = Program.Engine.DesktopEngineConfiguration.GetFolderPath(
						CitaviFolder.Projects);
				}
			}
			#endregion

			#region If the dialog is used to convert an existing solo project into a team project or vice versa...

			if (ProjectToConvert != null)
			{
				soloProjectRadioButton.Visible = false;
				teamProjectRadioButton.Visible = false;
				openAfterSavingCheckBox.Visible = true;

				//The project type radio buttons are hidden, so move the controls up by their distance
				var distance = progressiveDisclosureLabel.Top - soloProjectRadioButton.Top;

				// With the designer positions, soloProjectRadioButton is at 31 and
				// progressiveDisclosureLabel at 90, so distance is 59. folderEditor then moves
				// from 90 to 31, browseButton from 116 to 57, and openAfterSavingCheckBox from 200
				// to 141.
				progressiveDisclosureLabel.Top -= distance;
				folderEditor.Top -= distance;
				folderLabel.Top -= distance;
				browseButton.Top -= distance;
				openAfterSavingCheckBox.Top -= distance;

				//Set the converted name
				var projectName = ProjectToConvert.Name;

				#region Convert from solo to team and team to solo project
				
				// The swap has two steps: strip the source type's suffix if present, then append
				// the target suffix unless the name already ends with it. A name with neither
				// suffix just gets the target suffix after a space, and a name already ending in
				// the target suffix keeps it unchanged.
				if (ProjectToConvert.ProjectInfo.IsTeamProject)
				{

					#region Convert a team project into a solo project: replace the team project suffix by the solo project suffix

					if (projectName.EndsWith(Strings.SaveAsTeamProject_ProjectNameSuffix, StringComparison.OrdinalIgnoreCase))
						projectName = projectName.Substring(0, projectName.Length - Strings.SaveAsTeamProject_ProjectNameSuffix.Length).Trim();

					if (!projectName.EndsWith(Strings.SaveAsSoloProject_ProjectNameSuffix, StringComparison.OrdinalIgnoreCase))
						projectName = $"{projectName} {Strings.SaveAsSoloProject_ProjectNameSuffix}";


					#endregion
				}
				else
				{
					// Converting to a team project needs the folder controls, so the collapsed
					// summary label is replaced by the folder label, editor and browse button.
					ShowHideDisclosingLabel(true);

					#region Convert a solo project into a team project: replace the solo project suffix by the team project suffix

					if (projectName.EndsWith(Strings.SaveAsSoloProject_ProjectNameSuffix, StringComparison.OrdinalIgnoreCase))
						projectName = projectName.Substring(0, projectName.Length - Strings.SaveAsSoloProject_ProjectNameSuffix.Length).Trim();

					if (!projectName.EndsWith(Strings.SaveAsTeamProject_ProjectNameSuffix, StringComparison.OrdinalIgnoreCase))
						projectName = $"{projectName} {Strings.SaveAsTeamProject_ProjectNameSuffix}";


					#endregion

					// Replaces the folder set above, so a solo-to-team conversion starts in the
					// remembered team-project folder rather than in FolderPath.
					folderEditor.Text = Program.Settings.InitialDirectories.GetInitialDirectory(InitialDirectoryContext.CreateTeamProject);
				}
				#endregion

				projectNameEditor.Text = projectName;
			}

			#endregion

			#region Set the chosen project name

			else if (!string.IsNullOrEmpty(ProjectName))
			{
				// A preset ProjectName is used only outside conversion mode; in conversion mode
				// the converted name computed above wins.
				projectNameEditor.Text = ProjectName;
			}
			#endregion

			#region Convert a C2 project at creation

			// A Citavi 2 import hides the solo/team choice but does not shift the controls up;
			// soloProjectRadioButton keeps its designer default of checked, so okButton_Click
			// treats the import as a solo project.
			if (IsCitavi2Project)
			{
				soloProjectRadioButton.Visible = false;
				teamProjectRadioButton.Visible = false;
			}

			#endregion

			notifyAccountsCheckBox.Checked = Program.Settings.General.NotifyAccounts;

			//Starts the focus timer
			focusTimer.Start();

			// Called after the controls are filled, so the base class's load handling sees the
			// final values.
			base.OnLoad(e);
		}

		/// <summary>
		/// Before the grid's context menu opens, DeleteAccount is enabled only if a real data row
		/// is selected. With nothing selected, the row holding the active cell is added to the
		/// selection unless it is the template add row. The tool then stays enabled only if at
		/// least one selected row is not the template add row.
		/// </summary>
		protected override void OnBeforeToolDropDown(Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e)
		{
			#region Set the DeleteAccount tool of the AccountsGridContextMenu

			switch (e.Tool.Key)
			{
				case "AccountsGridContextMenu":
					//Show the DeleteAccount tool, if at least one user account is selected (not the template add row account row)
					if (accountsGrid.Selected.Rows.Count == 0)
					{
						//If no row is selected, select the activated row.
						if (accountsGrid.ActiveCell == null || accountsGrid.ActiveCell.Row.IsTemplateAddRow)
							toolbarsManager.Tools["DeleteAccount"].SharedProps.Enabled = false;
						else
							accountsGrid.Selected.Rows.Add(accountsGrid.ActiveCell.Row);
					}

					//Enable the DeleteAccount tool only if a row other than the template add row is selected.
					toolbarsManager.Tools["DeleteAccount"].SharedProps.Enabled = !accountsGrid.Selected.Rows.FindAll<UltraGridRow>((item) => { return !item.IsTemplateAddRow; }).Count.Equals(0);
					break;
			}
			#endregion

			base.OnBeforeToolDropDown(e);
		}

		public CreateProjectDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns a new list holding the same items, so callers can change the list without
		/// touching the grid binding; null before the Accounts step was ever reached.
		/// </summary>
		internal List<AccountDisplayItem> AccountDisplayItems
		{
			get { return _accountDisplayItems != null ? _accountDisplayItems.ToList() : null; } 
		}

		/// <summary>
		/// Reads the radio button directly; in conversion mode the button is hidden and keeps its
		/// designer default, so the conversion direction comes from ProjectToConvert instead.
		/// </summary>
		public bool CreateTeamProject
		{
			get { return teamProjectRadioButton.Checked; }
		}

		/// <summary>
		/// When set, OnLoad hides the solo/team choice, and the title and help switch to the Citavi
		/// 2 conversion texts.
		/// </summary>
		internal bool IsCitavi2Project { get; set; }

		public string FolderPath { get; set; }

		/// <summary>
		/// Live checkbox state; OnLoad presets it from the general settings, and leaving the
		/// Accounts step writes it back.
		/// </summary>
		public bool NotifyAccounts
		{ 
			get { return notifyAccountsCheckBox.Checked; } 
		}

		internal List<ProjectCreationAccount> ProjectCreationAccounts
		{
			get
			{
				// Maps each grid row to the ProjectCreationAccount that DoWork passes on; null
				// when no list exists.
				return _accountDisplayItems == null ? null : _accountDisplayItems.ConvertAll((item) => { return item.GetProjectCreationAccount(); });
			}
		}

		public ProjectCreationAccount ProjectLeader
		{
			get
			{
				// The && binds tighter than the ||, so this is null when (solo checked and not
				// converting) or protection is off. A solo-to-team conversion with protection on
				// therefore still returns a leader built from the e-mail and password editors,
				// even though soloProjectRadioButton stays checked there.
				return soloProjectRadioButton.Checked && ProjectToConvert == null || !protectTeamProjectRadioButton.Checked ? null : new ProjectCreationAccount(currentUserEMailEditor.Text, currentUserPasswordEditor.Text, TeamRole.ProjectLeader);
			}
		}

		public string ProjectName { get; set; }

		/// <summary>
		/// A non-null value puts the dialog into conversion mode. okButton_Click reaches the
		/// Progress tab only in this mode, and the Progress step and the worker handlers rely on it
		/// being set.
		/// </summary>
		public Project ProjectToConvert { get; set; }

		public bool SaveProjectLeaderPassword
		{
			get { return savePasswordCheckBox.Checked; }
		}

		/// <summary>
		/// Opens the browser at the current folder. Cancel leaves everything unchanged. For team
		/// projects the chosen folder is stored under the CreateTeamProject context, which OnLoad
		/// and the solo/team switch read back.
		/// </summary>
		private void BrowseForFolder()
		{
			using (var dialog = new FolderBrowserDialog())
			{
				dialog.SelectedPath = folderEditor.Text;
				dialog.Description = Strings.CreateProjectDialog_FolderBrowserDialogDescription;

				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;

				folderEditor.Text = dialog.SelectedPath;

				if (teamProjectRadioButton.Checked && !string.IsNullOrEmpty(folderEditor.Text))
					Program.Settings.InitialDirectories.SetInitialDirectoryContext(InitialDirectoryContext.CreateTeamProject, folderEditor.Text);
			}
		}

		/// <summary>
		/// folderEditor is read-only, so it takes the scheme's read-only colour; the grid and help
		/// box are recoloured before the base class.
		/// </summary>
		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			Icon = ColorSchemeUtility.GetIcon(colorScheme.Identifier);
			folderEditor.BackColor = colorScheme.ReadOnly;
			accountsGrid.ChangeColorScheme(colorScheme);
			helpBox.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, new Control[] {
			nameLabel, soloProjectRadioButton, teamProjectRadioButton, folderLabel, browseButton,
			openAfterSavingCheckBox, dontProtectTeamProjectRadioButton, protectTeamProjectRadioButton,
			currentUserEMailLabel, currentUserPasswordLabel, repeatPasswordLabel, showPasswordCheckBox,
			savePasswordCheckBox, notifyAccountsCheckBox, cancelledButton });

			#region Manage the texts in the progressiveDisclosure label and the accounts grid

			backButton.Text = ControlTexts.BackButton;

			// Shortens the displayed projects path by replacing the personal folder with ..\ plus
			// its last segment. For example, C:\Users\x\Documents\Citavi\Projects with personal
			// folder C:\Users\x\Documents becomes ..\Documents\Citavi\Projects. The empty check
			// keeps an unknown personal folder from being replaced.
			var text = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects);
			var userFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

			if (text.Contains(userFolder) && !string.IsNullOrEmpty(userFolder))
				text = text.Replace(userFolder, $"..\\{Path.GetFileName(userFolder)}");

			var linkText = ControlTexts.CreateProjectDialog_progressiveDisclosureLabel_LinkText;
			this.progressiveDisclosureLabel.Text = string.Format(ControlTexts.CreateProjectDialog_progressiveDisclosureLabel, text, linkText);
			// The link range is found by searching the formatted text for the link text's first
			// occurrence. That range, with the link text's length, is what raises
			// progressiveDisclosureLabel_LinkClicked.
			var index = this.progressiveDisclosureLabel.Text.IndexOf(linkText);
			this.progressiveDisclosureLabel.Links.Add(index, linkText.Length);
			#endregion

			base.Localize();
		}

		/// <summary>
		/// The title depends on the mode: a new project, a Citavi 2 conversion, or, when
		/// converting, the type opposite to the project's current one.
		/// </summary>
		public override void LocalizeFormText()
		{
			if (ProjectToConvert == null)
			{
				if(!IsCitavi2Project)
					//Create a project
					this.Text = $"{FormTexts.CreateProjectDialog} - {ProductName}";
				else
					//Convert C2 project
					this.Text = $"{FormTexts.ConvertProjectDialog} - {ProductName}";
			}
			else
			{
				//Save as solo or team project
				this.Text = ProjectToConvert.ProjectInfo.IsTeamProject ? $"{FormTexts.SaveAsSoloProjectDialog} - {ProductName}" : $"{FormTexts.SaveAsTeamProjectDialog} - {ProductName}";
			}
		}

		protected override void LocalizeToolbars()
		{
			base.LocalizeToolbars();

			#region Convert the texts in the context menu of the accountsGrid

			// The caption is set after the base class localizes the toolbars, so this text is the
			// one that shows.
			toolbarsManager.Tools["DeleteAccount"].SharedProps.Caption = ZenlaNia.Resources.Tools.DeleteGridRow;

			#endregion
		}


		/// <summary>
		/// With disclose true, the summary label is swapped for the folder label, editor and browse
		/// button, and the folder browser can open at once. With disclose false they are hidden
		/// again and the folder is reset to the default projects folder, so a collapsed section
		/// always means the default location.
		/// </summary>
		private void ShowHideDisclosingLabel(bool disclose = true, bool showFileSelector = false)
		{
			if (disclose)
			{
				this.progressiveDisclosureLabel.Visible = false;

				this.folderLabel.Visible = true;
				this.folderEditor.Visible = true;
				this.browseButton.Visible = true;

				if (showFileSelector)
					BrowseForFolder();
			}
			else
			{
				this.progressiveDisclosureLabel.Visible = true;
				this.folderLabel.Visible = false;
				this.folderEditor.Visible = false;
				this.folderEditor.Text = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects);
				this.browseButton.Visible = false;
			}
		}


		/// <summary>
		/// Enable or disable components
		/// </summary>
		protected override void UpdateGui()
		{
			// Only the first two steps gate OK. On ProjectLeader with protection on, e-mail and
			// password must be filled and the repeat must be the same length as the password. The
			// exact match is checked in okButton_Click, so "abc" and "abd" enable OK but are
			// rejected on click.
			switch (mainTabControl.SelectedTab.Key)
			{
				case "CreateProject":
					okButton.Enabled = this.folderEditor.TextLength != 0 && this.projectNameEditor.TextLength != 0;
					break;
				case "ProjectLeader":
					okButton.Enabled = dontProtectTeamProjectRadioButton.Checked || (currentUserEMailEditor.TextLength != 0 && currentUserPasswordEditor.TextLength != 0 && repeatPasswordEditor.TextLength == currentUserPasswordEditor.TextLength);
					break;
			}

			base.UpdateGui();
		}

		/// <summary>
		/// Runs the context-menu tools. Unknown keys go to HandlePerformCommandException with a
		/// null exception, and thrown exceptions go there too. The early returns inside the cases
		/// skip base.PerformCommand.
		/// </summary>
		protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
		{
			try
			{
				#region Perform the command

				switch (key)
				{
					case "DeleteAccount":
						// Matches the drop-down logic: with no selection, the active cell's row is
						// selected unless it is the template add row. Deleting then raises
						// accountsGrid_BeforeRowsDeleted, which can still cancel.
						if (accountsGrid.Selected.Rows.Count == 0)
						{//If no row is selected, select the activated row.
							if (accountsGrid.ActiveCell == null)
								return;

							if (accountsGrid.ActiveCell.Row.IsTemplateAddRow)
								return;
							accountsGrid.Selected.Rows.Add(accountsGrid.ActiveCell.Row);
						}

						accountsGrid.DeleteSelectedRows();
						break;
					// Imports accounts from another team project. The file must exist, open, be a
					// supported version, need no conversion, be a team project and be protected.
					// Each failed check shows its message and ends the command.
					case "ImportAccounts":

						#region Import the accounts of another team project

						using (var openFileDialog = new OpenFileDialog())
						{
							openFileDialog.Filter = FileDialogFilters.Citavi;

							if (openFileDialog.ShowDialog(this) != DialogResult.OK)
								return;

							var project = new ProjectInfo(Program.Engine, openFileDialog.FileName);

							// GetValueOrDefault(true) treats an unknown version result as too new,
							// so the import is refused whenever the check gives no answer.
							if (!project.FileExists || project.HasInvalidMacFilePath || !project.Database.Success || project.Database.IsNewerThanSupportedVersion.GetValueOrDefault(true))
							{
								System.Windows.Forms.MessageBox.Show(this, project.ErrorMessage, ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
								return;
							}


							// An unknown result from either conversion check also counts as
							// needing conversion and stops the import.
							if (project.Database.NeedsConversionToLastC3Version.GetValueOrDefault(true) || project.Database.NeedsConversionFromC3ToC5.GetValueOrDefault(true))
							{
								System.Windows.Forms.MessageBox.Show(this, Strings.ImportAccounts_IsCitavi2Project, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								return;
							}

							if (!project.IsTeamProject)
							{
								System.Windows.Forms.MessageBox.Show(this, Strings.ImportAccounts_NoTeamProject, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								return;
							}

							if (!project.Team.IsProtected)
							{
								System.Windows.Forms.MessageBox.Show(this, Strings.ImportAccounts_NotProtected, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								return;
							}

							#region Show the login dialog for protected projects

							// A login is asked for only when the team is not already logged in. A
							// cancelled dialog or a failed login ends the import with no message.
							if (!project.Team.IsLoggedIn)
							{
								using (var loginDialog = new LoginDialog(this))
								{
									loginDialog.ColorScheme = this.ColorScheme;

									if (loginDialog.ShowDialog(this) != DialogResult.OK || !project.Team.Login(loginDialog.UserName, loginDialog.Password))
										return;
								}
							}
							#endregion

							#region Add the accounts of the imported project

							// Drops imported accounts whose e-mail is already in the grid and the
							// current leader's own e-mail, both compared ignoring case, so the
							// leader is never added as an ordinary account. If nothing is left, a
							// message says no accounts were found.
							var importedProjectCreationAccounts = ProjectTeamInfo.ImportProjectCreationAccounts(project);

							//Remove the existing accounts entries by e-mail
							var filteredProjectCreationAccounts = importedProjectCreationAccounts.FindAll((projectCreationAccount) => { return !_accountDisplayItems.Exists((accountDisplayItem) => { return accountDisplayItem.EMail.Equals(projectCreationAccount.EMail, StringComparison.OrdinalIgnoreCase); }); });

							//Remove the user itself
							filteredProjectCreationAccounts.RemoveAll((item) => { return item.EMail.Equals(this.currentUserEMailEditor.Text, StringComparison.OrdinalIgnoreCase); });

							if (filteredProjectCreationAccounts.Count == 0)
							{
								System.Windows.Forms.MessageBox.Show(this, Strings.ImportAccounts_NoAccountsFound, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								return;
							}

							// Each imported account gets a newly generated random password. Its
							// role is stored as the role's name, which is the form the grid's Role
							// column holds.
							var newAccounts = filteredProjectCreationAccounts.ConvertAll((projectCreationAccount) => { return new AccountDisplayItem { EMail = projectCreationAccount.EMail, Password = RandomPassword.Generate(), Role = projectCreationAccount.Role.Name }; });

							// Rows are added to the bound list so the grid shows them at once.
							// Afterwards every row with neither e-mail nor password is removed, so
							// empty rows do not sit between the imported ones.
							foreach (var account in newAccounts)
							{
								this._accountDisplayItems.Add(account);
							}
							#endregion

							//Remove rows which has no data
							_accountDisplayItems.RemoveAll((accontDisplayItem) => { return string.IsNullOrEmpty(accontDisplayItem.EMail) && string.IsNullOrEmpty(accontDisplayItem.Password); });
						}
						#endregion
						break;
					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}

				#endregion

				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception exception)
			{
				HandlePerformCommandException(exception, key, tool, listToolItem);
			}
		}

		/// <summary>
		/// Replaces the grid's built-in prompt with the dialog's own confirmation: one row gets the
		/// singular text, and three rows get the plural text formatted with 3. Any answer but OK
		/// cancels the deletion.
		/// </summary>
		private void accountsGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
		{
			e.DisplayPromptMsg = false;

			if (e.Rows.Length == 0)
				return;

			var message = e.Rows.Length == 1 ? Strings.DeleteRowsConfirmation_Singular : StringUtility.FormatString(Strings.DeleteRowsConfirmation_Plural, e.Rows.Length);

			if (MessageBox.Show(this, message, this.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
				e.Cancel = true;
		}

		/// <summary>
		/// Localizes the headers and the role drop-down by item position, so the value list must
		/// keep the designer order Reader, Author, ProjectLeader. Only the display texts change;
		/// the stored values stay the designer's DataValue strings. Each column shares one red
		/// Appearance, used when its CreateProjectDialogAccountsGridCondition matches the cell
		/// value.
		/// </summary>
		private void accountsGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			e.Layout.Override.TemplateAddRowAppearance.BackColor = this.ColorScheme.Middle;
			e.Layout.Override.TemplateAddRowPrompt = ControlTexts.CreateProjectDialog_accountsGrid_TemplateAddRowPrompt;
			e.Layout.Bands[0].Columns["EMail"].Header.Caption = new String(' ', 6) + Entities.Account_EMail;
			e.Layout.Bands[0].Columns["Password"].Header.Caption = Entities.Account_Password;
			e.Layout.Bands[0].Columns["Role"].Header.Caption = Entities.Account_Role;

			e.Layout.ValueLists[0].ValueListItems[0].DisplayText = Enums.BuiltInRole_Reader;
			e.Layout.ValueLists[0].ValueListItems[1].DisplayText = Enums.BuiltInRole_Author;
			e.Layout.ValueLists[0].ValueListItems[2].DisplayText = Enums.BuiltInRole_ProjectLeader;

			ConditionValueAppearance conditionsValueAppearanceEmail = new ConditionValueAppearance();
			var redAppearance = new Infragistics.Win.Appearance() { BackColor = Color.Red };
			conditionsValueAppearanceEmail.Add(CreateProjectDialogAccountsGridCondition.EMail, redAppearance);
			accountsGrid.DisplayLayout.Bands[0].Columns["EMail"].ValueBasedAppearance = conditionsValueAppearanceEmail;

			ConditionValueAppearance conditionsValueAppearancePassword = new ConditionValueAppearance();
			conditionsValueAppearancePassword.Add(CreateProjectDialogAccountsGridCondition.Password, redAppearance);
			accountsGrid.DisplayLayout.Bands[0].Columns["Password"].ValueBasedAppearance = conditionsValueAppearancePassword;

			ConditionValueAppearance conditionsValueAppearanceRole = new ConditionValueAppearance();
			conditionsValueAppearanceRole.Add(CreateProjectDialogAccountsGridCondition.Role, redAppearance);
			accountsGrid.DisplayLayout.Bands[0].Columns["Role"].ValueBasedAppearance = conditionsValueAppearanceRole;

		}

		/// <summary>
		/// Steps back one tab; CreateProject and Progress hide the back button, so they need no
		/// case.
		/// </summary>
		private void backButton_Click(object sender, EventArgs e)
		{
			switch (mainTabControl.SelectedTab.Key)
			{
				case "ProjectLeader":
					mainTabControl.SelectedTab = mainTabControl.Tabs["CreateProject"];
					break;
				case "Accounts":
					mainTabControl.SelectedTab = mainTabControl.Tabs["ProjectLeader"];
					break;
			}
		}

		/// <summary>
		/// Runs on the worker thread. The five arguments come in the order SelectedTabChanged packs
		/// them: folder, name, leader, accounts, save-password flag. The project is saved as the
		/// opposite of its current type, and projectCreationInfo is used only in the team
		/// direction. A null result sets Cancel, so RunWorkerCompleted takes its Cancelled branch.
		/// </summary>
		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			var workerArguments = (ArrayList)e.Argument;
			var projectFilePath = Path.Combine(workerArguments[0].ToString(), workerArguments[1].ToString());
			var projectCreationInfo = new ProjectCreationInfo
			{
				Accounts = (List<ProjectCreationAccount>)workerArguments[3],
				CreateTeamProject = true,
				FilePath = projectFilePath,
				ProjectLeader = (ProjectCreationAccount)workerArguments[2],
				SaveProjectLeaderPassword = (bool)workerArguments[4]
			};

			var worker = sender as BackgroundWorker;
			e.Result = this.ProjectToConvert.ProjectInfo.IsTeamProject ? this.ProjectToConvert.SaveAsSoloProject(projectFilePath, worker) : this.ProjectToConvert.SaveAsTeamProject(projectCreationInfo, worker);

			e.Cancel = e.Result == null;
		}

		/// <summary>
		/// There are two kinds of report. A step enum in UserState sets mainProgressBar to the
		/// overall percentage and sets up the details bar: Marquee for steps with no countable
		/// items, Blocks reset to 0 with the detail label shown for cover and file copying. Any
		/// other UserState is a per-item report that moves the details bar and shows its text, or
		/// an empty string for null. The solo and team branches mirror each other with their own
		/// enum and texts.
		/// </summary>
		private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (this.ProjectToConvert.ProjectInfo.IsTeamProject)
			{
				#region Save as solo project

				if (e.UserState is SaveAsSoloProjectProgressStep)
				{
					var step = (SaveAsSoloProjectProgressStep)e.UserState;

					this.mainProgressBar.Value = e.ProgressPercentage;

					switch (step)
					{
						case SaveAsSoloProjectProgressStep.CreateSoloProjectFolders:

							this.detailsProgressBar.Style = ProgressBarStyle.Marquee;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsSoloProject_Progress_CreateProjectFolders;
							this.progressDetailsLabel.Visible = false;
							break;

						case SaveAsSoloProjectProgressStep.CopyCovers:

							this.detailsProgressBar.Style = ProgressBarStyle.Blocks;
							this.detailsProgressBar.Value = 0;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsSoloProject_Progress_CopyCovers;
							this.progressDetailsLabel.Visible = true;
							break;

						case SaveAsSoloProjectProgressStep.CopyFiles:

							this.detailsProgressBar.Style = ProgressBarStyle.Blocks;
							this.detailsProgressBar.Value = 0;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsSoloProject_Progress_CopyFiles;
							this.progressDetailsLabel.Visible = true;
							break;

						case SaveAsSoloProjectProgressStep.CopyProjectTemporarily:

							this.detailsProgressBar.Style = ProgressBarStyle.Marquee;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsSoloProject_Progress_CopyProjectTemporarily;
							this.progressDetailsLabel.Visible = false;
							break;

						case SaveAsSoloProjectProgressStep.UnprotectSoloProject:

							this.detailsProgressBar.Style = ProgressBarStyle.Marquee;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsSoloProject_Progress_UnprotectSoloProject;
							this.progressDetailsLabel.Visible = false;
							break;

						case SaveAsSoloProjectProgressStep.ConfigureSoloProject:

							this.detailsProgressBar.Style = ProgressBarStyle.Marquee;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsSoloProject_Progress_ConfigureSoloProject;
							this.progressDetailsLabel.Visible = false;
							break;

						case SaveAsSoloProjectProgressStep.MoveSoloProject:

							this.detailsProgressBar.Style = ProgressBarStyle.Marquee;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsSoloProject_Progress_MoveSoloProject;
							this.progressDetailsLabel.Visible = false;
							break;
					}
				}
				else
				{
					this.detailsProgressBar.Value = e.ProgressPercentage;
					this.progressDetailsLabel.Text = e.UserState == null ? string.Empty : e.UserState.ToString();
				}

				#endregion
			}
			else
			{
				#region Save as team project

				if (e.UserState is SaveAsTeamProjectProgressStep)
				{
					var step = (SaveAsTeamProjectProgressStep)e.UserState;

					this.mainProgressBar.Value = e.ProgressPercentage;

					switch (step)
					{
						case SaveAsTeamProjectProgressStep.CreateTeamProjectFolders:

							this.detailsProgressBar.Style = ProgressBarStyle.Marquee;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsTeamProject_Progress_CreateProjectFolders;
							this.progressDetailsLabel.Visible = false;
							break;

						case SaveAsTeamProjectProgressStep.CopyCovers:

							this.detailsProgressBar.Style = ProgressBarStyle.Blocks;
							this.detailsProgressBar.Value = 0;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsTeamProject_Progress_CopyCovers;
							this.progressDetailsLabel.Visible = true;
							break;

						case SaveAsTeamProjectProgressStep.CopyFiles:

							this.detailsProgressBar.Style = ProgressBarStyle.Blocks;
							this.detailsProgressBar.Value = 0;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsTeamProject_Progress_CopyFiles;
							this.progressDetailsLabel.Visible = true;
							break;

						case SaveAsTeamProjectProgressStep.CopyProjectTemporarily:

							this.detailsProgressBar.Style = ProgressBarStyle.Marquee;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsTeamProject_Progress_CopyProjectTemporarily;
							this.progressDetailsLabel.Visible = false;
							break;

						case SaveAsTeamProjectProgressStep.ProtectTeamProject:

							this.detailsProgressBar.Style = ProgressBarStyle.Marquee;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsTeamProject_Progress_ProtectTeamProject;
							this.progressDetailsLabel.Visible = false;
							break;

						case SaveAsTeamProjectProgressStep.ConfigureTeamProject:

							this.detailsProgressBar.Style = ProgressBarStyle.Marquee;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsTeamProject_Progress_ConfigureTeamProject;
							this.progressDetailsLabel.Visible = false;
							break;

						case SaveAsTeamProjectProgressStep.MoveTeamProject:

							this.detailsProgressBar.Style = ProgressBarStyle.Marquee;
							this.progressDetailsTitleLabel.Text = ControlTexts.SaveAsTeamProject_Progress_MoveTeamProject;
							this.progressDetailsLabel.Visible = false;
							break;
					}
				}
				else
				{
					this.detailsProgressBar.Value = e.ProgressPercentage;
					this.progressDetailsLabel.Text = e.UserState == null ? string.Empty : e.UserState.ToString();
				}
				#endregion
			}
		}

		/// <summary>
		/// On error or cancel, a message is shown and the dialog closes with Cancel. On success,
		/// Result holds the new file path and its type picks the messages. With reopen checked, the
		/// old project's shell is closed before the new file opens. If that was the only shell,
		/// ShowStartFormAfterLastProjectShellQuit is set and the start form hosts the open.
		/// Exceptions here are logged, shown, and close the dialog with Cancel.
		/// </summary>
		private async void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.detailsProgressBar.Visible = false;
			this.progressDetailsTitleLabel.Visible = false;

			if (e.Error != null)
			{
				this.mainProgressBar.Value = 0;
				System.Windows.Forms.MessageBox.Show(this, e.Error.Message, this.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				this.DialogResult = DialogResult.Cancel;
				return;
			}

			if (e.Cancelled)
			{
				System.Windows.Forms.MessageBox.Show(this, Strings.ProcessHasBeenCancelled, this.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				DialogResult = DialogResult.Cancel;
				return;
			}

			try
			{
				this.mainProgressBar.Value = 100;
				var projectInfo = new ProjectInfo(Program.Engine, e.Result.ToString());

				if (projectInfo.IsTeamProject)
				{
					if (this.openAfterSavingCheckBox.Checked)
					{
						System.Windows.Forms.MessageBox.Show(this, Strings.SaveAsTeamProjectSuccessful, this.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

						if (Program.ProjectShells.Count == 1)
							Program.ShowStartFormAfterLastProjectShellQuit = true;

						var shellToClose = ProjectShell.GetShell(this.ProjectToConvert);
						await shellToClose.CloseAsync();

						if (Program.ProjectShells.Count == 0)
							Program.OpenProject(Program.StartForm, projectInfo.FilePath, null, false);
						else
							Program.OpenProject(Program.ActiveProjectShell.PrimaryMainForm, projectInfo.FilePath, null, false);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(this, Strings.SaveAsTeamProjectSuccessful2, this.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					}

					// Invitation mails go out only for team results with the option checked; the
					// list is null when protection was off, so nothing is sent then.
					if (NotifyAccounts && _accountDisplayItems != null)
						AccountDisplayItemUtility.MailToNewAccounts(_accountDisplayItems, this, projectInfo);
				}
				else
				{
					if (this.openAfterSavingCheckBox.Checked)
					{
						System.Windows.Forms.MessageBox.Show(this, Strings.SaveAsSoloProjectSuccessful, this.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

						if (Program.ProjectShells.Count == 1)
							Program.ShowStartFormAfterLastProjectShellQuit = true;

						var shellToClose = ProjectShell.GetShell(this.ProjectToConvert);
						await shellToClose.CloseAsync();

						if (Program.ProjectShells.Count == 0)
							Program.OpenProject(Program.StartForm, projectInfo.FilePath, null, false);
						else
							Program.OpenProject(Program.ActiveProjectShell.PrimaryMainForm, projectInfo.FilePath, null, false);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(this, Strings.SaveAsSoloProjectSuccessful2, this.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
				}

				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				Log.Error(ex, string.Empty, ex.Message, null);
				System.Windows.Forms.MessageBox.Show(this, ex.Message, this.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				DialogResult = DialogResult.Cancel;
			}
		}

		private void browseButton_Click(object sender, EventArgs e)
		{
			BrowseForFolder();
		}

		/// <summary>
		/// Trimming after validation keeps stray spaces out of the leader e-mail, the pattern check
		/// and the case-insensitive account comparisons.
		/// </summary>
		private void currentUserEMailEditor_Validated(object sender, EventArgs e)
		{
			currentUserEMailEditor.Text = currentUserEMailEditor.Text.Trim();
		}

		/// <summary>
		/// Re-rates the password on every change. VeryWeak hides the hint. Weak, Medium and Strong
		/// show the localized enum name in red, dark orange or dark green.
		/// </summary>
		private void currentUserPasswordEditor_TextChanged(object sender, EventArgs e)
		{
			var passwordStrength = SecurityUtility.EvaluatePasswordStrength(currentUserPasswordEditor.Text);

			if (passwordStrength == PasswordStrength.VeryWeak)
			{
				passwordInfoLabel.Visible = false;
				return;
			}

			passwordInfoLabel.Text = ResourceHelper.GetEnumName(passwordStrength);

			switch (passwordStrength)
			{
				case PasswordStrength.Weak:
					passwordInfoLabel.ForeColor = Color.Red;
					break;
				case PasswordStrength.Medium:
					passwordInfoLabel.ForeColor = Color.DarkOrange;
					break;
				case PasswordStrength.Strong:
					passwordInfoLabel.ForeColor = Color.DarkGreen;
					break;
			}
			
			passwordInfoLabel.Visible = true;
		}

		/// <summary>
		/// Turning protection off disables the password options and the hint. The OK text becomes
		/// Next only when converting, because an unprotected new team project finishes on this
		/// step. Turning protection on moves focus to the e-mail field and shows the hint only if a
		/// password is already typed.
		/// </summary>
		private void dontProtectTeamProjectRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (this.dontProtectTeamProjectRadioButton.Checked)
			{
				this.showPasswordCheckBox.Enabled = false;
				this.passwordInfoLabel.Visible = false;
				this.savePasswordCheckBox.Enabled = false;
				this.okButton.Text = ProjectToConvert == null ? ControlTexts.okButton : ControlTexts.NextButton;
			}
			else
			{
				currentUserEMailEditor.Focus();
				this.showPasswordCheckBox.Enabled = true;
				this.passwordInfoLabel.Visible = currentUserPasswordEditor.TextLength != 0;
				this.savePasswordCheckBox.Enabled = true;
				this.okButton.Text = ControlTexts.NextButton;
			}
		}

		/// <summary>
		/// Stopping first makes this a one-shot tick, so focus is set once after the form has
		/// finished loading.
		/// </summary>
		private void focusTimer_Tick(object sender, EventArgs e)
		{
			focusTimer.Stop();
			projectNameEditor.Focus();
		}

		/// <summary>
		/// Sets focus for each step. The Progress step first saves the open project through its
		/// shell and closes with Cancel if the save fails or throws. Only then are the worker
		/// arguments packed, in the order DoWork reads them, and the worker started.
		/// </summary>
		private async void mainTabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		{
			switch (e.Tab.Key)
			{
				case "CreateProject":
					this.projectNameEditor.Focus();
					break;
				case "ProjectLeader":

					if (this.dontProtectTeamProjectRadioButton.Checked)
						this.dontProtectTeamProjectRadioButton.Focus();
					else
						protectTeamProjectRadioButton.Focus();

					break;
				case "Accounts":
					this.accountsGrid.Focus();
					break;
				case "Progress":

					try
					{
						var projectShell = ProjectShell.GetShell(this.ProjectToConvert);

						//Save the project before converting it
						var saveProjectResult = await projectShell.SaveAsync(this, SaveType.Manual);

						if (!saveProjectResult.Success)
						{
							this.DialogResult = DialogResult.Cancel;
							return;
						}
					}
					catch (Exception exception)
					{
						System.Windows.Forms.MessageBox.Show(this, exception.Message, this.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						this.DialogResult = DialogResult.Cancel;
						return;
					}


					var workerArgument = new ArrayList(5);
					workerArgument.Add(this.folderEditor.Text);
					workerArgument.Add(this.projectNameEditor.Text);
					workerArgument.Add(this.ProjectLeader);
					workerArgument.Add(this.ProjectCreationAccounts);
					workerArgument.Add(this.SaveProjectLeaderPassword);
					this.backgroundWorker.RunWorkerAsync(workerArgument);

					// Pumps window messages until the worker is done, so the progress and
					// completion callbacks run on the UI thread while this handler waits in the
					// loop.
					while (this.backgroundWorker.IsBusy)
					{
						System.Windows.Forms.Application.DoEvents();
					}

					break;
			}
		}

		/// <summary>
		/// Runs before a step appears and sets its title, help topic and buttons. On CreateProject,
		/// OK reads Next whenever a later step follows: a new team project or a solo-to-team
		/// conversion. Progress hides Back, OK and the window's control box before the conversion
		/// starts.
		/// </summary>
		private void mainTabControl_SelectedTabChanging(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventArgs e)
		{
			switch (e.Tab.Key)
			{
				case "CreateProject":

					#region Show the appropriate help topic, texts and nav buttons

					if (ProjectToConvert == null)
					{
						if (IsCitavi2Project)
							helpBox.ShowHelp(HelpContext.CreateProjectDialogC2Project);
						else
							helpBox.ShowHelp(soloProjectRadioButton.Checked ? HelpContext.CreateProjectDialogNewProject : HelpContext.c3_file_new_team_project_create);
					}
					else
						helpBox.ShowHelp(ProjectToConvert.ProjectInfo.IsTeamProject ? HelpContext.c3_file_save_as_team_project_convert : HelpContext.c3_file_save_as_solo_project_convert);

					if (ProjectToConvert == null)
					{
						if (IsCitavi2Project)
							titleLabel.Text = ControlTexts.CreateProjectDialog_titleLabel_ConvertC2Project;
						else
							titleLabel.Text = teamProjectRadioButton.Checked ? ControlTexts.CreateProjectDialog_titleLabel_NewTeamProject : ControlTexts.CreateProjectDialog_titleLabel_NewSoloProject;
					}
					else
						titleLabel.Text = ProjectToConvert.ProjectInfo.IsTeamProject ? ControlTexts.CreateProjectDialog_titleLabel_SaveAsSoloProject : ControlTexts.CreateProjectDialog_titleLabel_SaveAsTeamProject;

					okButton.Text = teamProjectRadioButton.Checked || (ProjectToConvert != null && !ProjectToConvert.ProjectInfo.IsTeamProject) ? ControlTexts.NextButton : ControlTexts.okButton;
					backButton.Visible = false;
					#endregion
					break;
				case "ProjectLeader":

					#region Show the appropriate help topic, texts and nav buttons

					titleLabel.Text = ControlTexts.CreateProjectDialog_titleLabel_Manager;
					helpBox.ShowHelp(HelpContext.c3_file_new_team_project_create2);
					// When unprotected, the text is OK for a new project, which closes here, and
					// Next for a conversion, which goes on to Progress. When protected, it is
					// always Next, toward Accounts.
					okButton.Text = dontProtectTeamProjectRadioButton.Checked ? ProjectToConvert == null ? ControlTexts.okButton : ControlTexts.NextButton : ControlTexts.NextButton;
					backButton.Visible = true;

					#endregion
					break;
				case "Accounts":

					#region Show the appropriate help topic, texts and nav buttons

					titleLabel.Text = ControlTexts.CreateProjectDialog_titleLabel_Accounts;
					helpBox.ShowHelp(HelpContext.c3_file_new_team_project_create_accounts);
					okButton.Text = ProjectToConvert == null ? ControlTexts.okButton : ControlTexts.NextButton;
					backButton.Visible = true;

					#endregion
					break;
				case "Progress":

					#region Show the appropriate help topic, texts and nav buttons

					helpBox.ShowHelp(HelpContext.CreateProjectDialogProgress);
					backButton.Visible = false;
					okButton.Visible = false;
					this.ControlBox = false;

					if (ProjectToConvert.ProjectInfo.IsTeamProject)
					{
						titleLabel.Text = ControlTexts.CreateProjectDialog_titleLabel_SaveAsSoloProject_Progress;
						progressDetailsTitleLabel.Text = ControlTexts.SaveAsSoloProject_Progress_SaveTeamProject;
					}
					else
					{
						titleLabel.Text = ControlTexts.CreateProjectDialog_titleLabel_SaveAsTeamProject_Progress;
						progressDetailsTitleLabel.Text = ControlTexts.SaveAsTeamProject_Progress_SaveSoloProject;
					}
					#endregion
					break;
			}
		}

		/// <summary>
		/// Cancels any keystroke that is an invalid file-name character, so it never reaches the
		/// project name editor.
		/// </summary>
		private void nameEditor_KeyPress(object sender, KeyPressEventArgs e)
		{
			var array = Path.GetInvalidFileNameChars();

			foreach (var character in array)
			{
				if (character != e.KeyChar)
					continue;

				e.Handled = true;
				break;
			}
		}

		/// <summary>
		/// Advances or closes the wizard. On CreateProject with both fields filled, FolderPath and
		/// ProjectName are stored. A new solo project then closes with OK and a new team project
		/// goes to ProjectLeader. A team-to-solo conversion goes straight to Progress, and a
		/// solo-to-team conversion goes to ProjectLeader.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			switch (this.mainTabControl.SelectedTab.Key)
			{
				case "CreateProject":

					if (this.projectNameEditor.TextLength != 0 && this.folderEditor.TextLength != 0)
					{
						FolderPath = folderEditor.Text;
						ProjectName = projectNameEditor.Text;

						if (ProjectToConvert == null)
						{
							if (soloProjectRadioButton.Checked)
								DialogResult = DialogResult.OK;
							else
								this.mainTabControl.SelectedTab = this.mainTabControl.Tabs["ProjectLeader"];
						}
						else
							this.mainTabControl.SelectedTab = ProjectToConvert.ProjectInfo.IsTeamProject ? mainTabControl.Tabs["Progress"] : mainTabControl.Tabs["ProjectLeader"];
					}

					break;

				case "ProjectLeader":

					if (this.dontProtectTeamProjectRadioButton.Checked)
					{
						//Create a project, or convert a project
						if (ProjectToConvert == null)
							DialogResult = DialogResult.OK;
						else
							//Show the progress tab page
							mainTabControl.SelectedTab = this.mainTabControl.Tabs["Progress"];

					}
					else if (this.currentUserEMailEditor.TextLength != 0 && this.currentUserPasswordEditor.TextLength != 0)
					{
						if (this.currentUserEMailEditor.TextLength != 0)
						{
							var emailValidation = new EMailValidationSimpleRegex();

							if (!emailValidation.IsMatch(currentUserEMailEditor.Text))
							{
								if (MessageBox.Show(this, StringUtility.FormatString(Strings.EMailAddressDoesNotAppearToBeValid, currentUserEMailEditor.Text), ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.Yes)
									return;
							}
						}

						if (!currentUserPasswordEditor.Text.Equals(repeatPasswordEditor.Text))
						{
							System.Windows.Forms.MessageBox.Show(this, Strings.PasswordsDontMatch, ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
							return;
						}

						// The list is created and bound once, so going back and forward again
						// keeps the rows already entered.
						if (_accountDisplayItems == null)
						{
							_accountDisplayItems = new BindingList<AccountDisplayItem>();
							_accountDisplayItems.AllowEdit = true;
							_accountDisplayItems.AllowNew = true;
							_accountDisplayItems.AllowRemove = true;
							this.accountsGrid.DataSource = _accountDisplayItems;
						}

						mainTabControl.SelectedTab = mainTabControl.Tabs["Accounts"];
					}
					break;
				case "Accounts":

					#region Check the data inputs in the accountsGrid

					// Removes the leader's own e-mail first, as the import does. Rows missing
					// e-mail, password or role are then removed after an OK/Cancel prompt whose
					// default is Cancel; two such rows show the plural text with 2.
					this._accountDisplayItems.RemoveAll((item) => { return item.EMail.Equals(this.currentUserEMailEditor.Text, StringComparison.OrdinalIgnoreCase); });

					var removeAccounts = this._accountDisplayItems.FindAll((item) => { return string.IsNullOrEmpty(item.EMail) || string.IsNullOrEmpty(item.GetPassword()) || string.IsNullOrEmpty(item.Role); });

					if (removeAccounts.Count != 0)
					{
						if (removeAccounts.Count == 1)
						{
							if (System.Windows.Forms.MessageBox.Show(this, Strings.CreateProjectDialog_MissingData_WillBeRemoved_Singular, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.OK)
								return;
						}
						else if (System.Windows.Forms.MessageBox.Show(this, StringUtility.FormatString(Strings.CreateProjectDialog_MissingData_WillBeRemoved_Plural, removeAccounts.Count), ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.OK)
							return;

						this._accountDisplayItems.RemoveAll((item) => { return removeAccounts.Contains(item); });
					}
					#endregion

					#region Check the data inputs in the accountsGrid - Email address

					// Addresses that fail the pattern only trigger a warning. OK continues with
					// those rows kept, and Cancel stays on this step.
					var regex = new EMailValidationSimpleRegex();
					removeAccounts = this._accountDisplayItems.FindAll((item) => { return !regex.Match(item.EMail).Success; });

					if (removeAccounts.Count != 0)
					{

						if (System.Windows.Forms.MessageBox.Show(this, Strings.CreateProjectDialog_InvalidEMailAddress, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.OK)
							return;
					}
					#endregion

					#region Check the data inputs in the accountsGrid - Email address duplicates or already existing

					//Remove duplicates or email adressed which cannot be used twice
					var uniqueAccounts = this._accountDisplayItems.Distinct((item) => { return item.EMail; }, StringComparer.OrdinalIgnoreCase);

					if (this._accountDisplayItems.Count != uniqueAccounts.Count)
						this._accountDisplayItems.RemoveAll((item) => { return !uniqueAccounts.Contains(item); });
					#endregion

					#region Save settings and go to the progress view

					// Settings are written only when the Accounts step is passed; cancelling
					// earlier leaves them unchanged.
					Program.Settings.General.NotifyAccounts = notifyAccountsCheckBox.Checked;

					Program.Settings.General.SaveLoginPassword = savePasswordCheckBox.Checked;

					if (ProjectToConvert == null)
						DialogResult = DialogResult.OK;
					else
						//Show the progress tab page
						mainTabControl.SelectedTab = this.mainTabControl.Tabs["Progress"]; 
					#endregion
					break;
			}
		}

		private void progressiveDisclosureLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowHideDisclosingLabel(true, true);
		}

		/// <summary>
		/// Entering any leader editor while unprotected switches to protected mode, so typing
		/// credentials turns protection on.
		/// </summary>
		private void projectLeaderEditors_Enter(object sender, EventArgs e)
		{
			if (dontProtectTeamProjectRadioButton.Checked)
				protectTeamProjectRadioButton.Checked = true;
		}

		/// <summary>
		/// '\0' shows the text unmasked; the repeat editor always copies the password editor's
		/// mask.
		/// </summary>
		private void showPasswordCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			currentUserPasswordEditor.PasswordChar = showPasswordCheckBox.Checked ? '\0' : '*';
			repeatPasswordEditor.PasswordChar = currentUserPasswordEditor.PasswordChar;
		}

		/// <summary>
		/// Shared by both radio buttons, so it runs for each button whose checked state changes.
		/// Solo collapses the folder section and resets the folder to the default projects folder.
		/// Team expands the section and loads the remembered team folder only if the section was
		/// hidden. Focus then goes to the name editor while it is empty, otherwise to the browse
		/// button.
		/// </summary>
		private void soloProjectTeamProjectRadioButtons_CheckedChanged(object sender, EventArgs e)
		{
			if (this.soloProjectRadioButton.Checked)
			{
				titleLabel.Text = ControlTexts.CreateProjectDialog_titleLabel_NewSoloProject;
				helpBox.ShowHelp(HelpContext.CreateProjectDialogNewProject);
				okButton.Text = ProjectToConvert == null ? ControlTexts.okButton : ControlTexts.NextButton;
				this.ShowHideDisclosingLabel(false, false);
				folderEditor.Text = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects);
			}
			else
			{
				titleLabel.Text = ControlTexts.CreateProjectDialog_titleLabel_NewTeamProject;
				helpBox.ShowHelp(HelpContext.c3_file_new_team_project_create);
				okButton.Text = ControlTexts.NextButton;

				if (!this.folderEditor.Visible)
				{
					this.ShowHideDisclosingLabel(true, false);
					this.folderEditor.Text = Program.Settings.InitialDirectories.GetInitialDirectory(InitialDirectoryContext.CreateTeamProject);
				}
			}

			//Set the focus due to initializing the dialog
			if (this.projectNameEditor.TextLength == 0)
				projectNameEditor.Focus();
			else
				browseButton.Focus();
		}

		#region Designer

		/// <summary>
		/// Designer layout. The tab keys CreateProject, ProjectLeader, Accounts and Progress, and
		/// the tool keys AccountsGridContextMenu, DeleteAccount and ImportAccounts, are the strings
		/// the handlers switch on. The column keys EMail, Password and Role are looked up by name
		/// in accountsGrid_InitializeLayout.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance gridAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand accountsBand = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn emailColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EMail");
			Infragistics.Win.UltraWinGrid.UltraGridColumn passwordColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Password");
			Infragistics.Win.UltraWinGrid.UltraGridColumn roleColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Role", -1, 56174791);
			Infragistics.Win.Appearance addRowAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance headerAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance templateAddRowCellAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueList roleValueList = new Infragistics.Win.ValueList(56174791);
			Infragistics.Win.ValueListItem readerValueListItem = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem authorValueListItem = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem projectLeaderValueListItem = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinTabControl.UltraTab createProjectTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab projectLeaderTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab accountsTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab progressTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool accountsGridContextMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AccountsGridContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool deleteAccountMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteAccount");
			Infragistics.Win.UltraWinToolbars.ButtonTool importAccountsMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportAccounts");
			Infragistics.Win.UltraWinToolbars.ButtonTool importAccountsTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportAccounts");
			Infragistics.Win.UltraWinToolbars.ButtonTool deleteAccountTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteAccount");
			Infragistics.Win.Appearance deleteAccountAppearance = new Infragistics.Win.Appearance();
			this.createProjectTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.teamProjectRadioButton = new RadioButton();
			this.soloProjectRadioButton = new RadioButton();
			this.projectNameEditor = new TextEditor();
			this.openAfterSavingCheckBox = new CheckBox();
			this.nameLabel = new Label();
			this.folderLabel = new Label();
			this.browseButton = new Button();
			this.folderEditor = new TextEditor();
			this.progressiveDisclosureLabel = new Label();
			this.managerTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.protectTeamProjectRadioButton = new RadioButton();
			this.dontProtectTeamProjectRadioButton = new RadioButton();
			this.passwordInfoLabel = new Label();
			this.savePasswordCheckBox = new CheckBox();
			this.showPasswordCheckBox = new CheckBox();
			this.repeatPasswordEditor = new TextEditor();
			this.repeatPasswordLabel = new Label();
			this.currentUserEMailEditor = new TextEditor();
			this.currentUserEMailLabel = new Label();
			this.currentUserPasswordEditor = new TextEditor();
			this.currentUserPasswordLabel = new Label();
			this.accountsTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.notifyAccountsCheckBox = new CheckBox();
			this.accountsGrid = new UltraGrid();
			this.progressTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.progressDetailsLabel = new Label();
			this.cancelBackgroundWorkerLabel = new Label();
			this.progressDetailsTitleLabel = new Label();
			this.detailsProgressBar = new System.Windows.Forms.ProgressBar();
			this.mainProgressBar = new System.Windows.Forms.ProgressBar();
			this.okButton = new Button();
			this.cancelledButton = new Button();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.backButton = new Button();
			this.mainTabControl = new TabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.titleLabel = new Label();
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.focusTimer = new Timer(this.components);
			this.helpBox = new CitaviHelpBox();
			this.toolbarsManager = new ToolbarsManager(this.components);
			this._CreateProjectDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._CreateProjectDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._CreateProjectDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._CreateProjectDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.createProjectTabPage.SuspendLayout();
			this.managerTabPage.SuspendLayout();
			this.accountsTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.accountsGrid)).BeginInit();
			this.progressTabPage.SuspendLayout();
			this.paddingPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
			this.mainTabControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// createProjectTabPage
			// 
			this.createProjectTabPage.Controls.Add(this.teamProjectRadioButton);
			this.createProjectTabPage.Controls.Add(this.soloProjectRadioButton);
			this.createProjectTabPage.Controls.Add(this.projectNameEditor);
			this.createProjectTabPage.Controls.Add(this.openAfterSavingCheckBox);
			this.createProjectTabPage.Controls.Add(this.nameLabel);
			this.createProjectTabPage.Controls.Add(this.folderLabel);
			this.createProjectTabPage.Controls.Add(this.browseButton);
			this.createProjectTabPage.Controls.Add(this.folderEditor);
			this.createProjectTabPage.Controls.Add(this.progressiveDisclosureLabel);
			this.createProjectTabPage.Location = new System.Drawing.Point(-10000, -10000);
			this.createProjectTabPage.Name = "createProjectTabPage";
			this.createProjectTabPage.Size = new System.Drawing.Size(494, 268);
			// 
			// teamProjectRadioButton
			// 
			this.teamProjectRadioButton.AutoSize = true;
			this.teamProjectRadioButton.Location = new System.Drawing.Point(130, 50);
			this.teamProjectRadioButton.Name = "teamProjectRadioButton";
			this.teamProjectRadioButton.Size = new System.Drawing.Size(92, 19);
			this.teamProjectRadioButton.TabIndex = 3;
			this.teamProjectRadioButton.Text = "Teamprojekt";
			this.teamProjectRadioButton.UseVisualStyleBackColor = true;
			this.teamProjectRadioButton.CheckedChanged += new System.EventHandler(this.soloProjectTeamProjectRadioButtons_CheckedChanged);
			// 
			// soloProjectRadioButton
			// 
			this.soloProjectRadioButton.AutoSize = true;
			this.soloProjectRadioButton.Checked = true;
			this.soloProjectRadioButton.Location = new System.Drawing.Point(130, 31);
			this.soloProjectRadioButton.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.soloProjectRadioButton.Name = "soloProjectRadioButton";
			this.soloProjectRadioButton.Size = new System.Drawing.Size(92, 19);
			this.soloProjectRadioButton.TabIndex = 2;
			this.soloProjectRadioButton.TabStop = true;
			this.soloProjectRadioButton.Text = "Einzelprojekt";
			this.soloProjectRadioButton.UseVisualStyleBackColor = true;
			this.soloProjectRadioButton.CheckedChanged += new System.EventHandler(this.soloProjectTeamProjectRadioButtons_CheckedChanged);
			// 
			// projectNameEditor
			// 
			this.projectNameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.projectNameEditor.EnterBehavior = TextEditorEnterBehavior.AcceptButton;
			this.projectNameEditor.Location = new System.Drawing.Point(130, 0);
			this.projectNameEditor.Name = "projectNameEditor";
			this.projectNameEditor.Size = new System.Drawing.Size(364, 21);
			this.projectNameEditor.TabIndex = 1;
			this.projectNameEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nameEditor_KeyPress);
			// 
			// openAfterSavingCheckBox
			// 
			this.openAfterSavingCheckBox.AutoSize = true;
			this.openAfterSavingCheckBox.Checked = true;
			this.openAfterSavingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.openAfterSavingCheckBox.Location = new System.Drawing.Point(130, 200);
			this.openAfterSavingCheckBox.Margin = new System.Windows.Forms.Padding(0, 5, 0, 1);
			this.openAfterSavingCheckBox.Name = "openAfterSavingCheckBox";
			this.openAfterSavingCheckBox.Size = new System.Drawing.Size(174, 19);
			this.openAfterSavingCheckBox.TabIndex = 8;
			this.openAfterSavingCheckBox.Text = "Nach dem Speichern öffnen";
			this.openAfterSavingCheckBox.Visible = false;
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(0, 3);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(77, 15);
			this.nameLabel.TabIndex = 0;
			this.nameLabel.Text = "Projektname:";
			// 
			// folderLabel
			// 
			this.folderLabel.Location = new System.Drawing.Point(0, 93);
			this.folderLabel.Name = "folderLabel";
			this.folderLabel.Size = new System.Drawing.Size(107, 15);
			this.folderLabel.TabIndex = 4;
			this.folderLabel.Text = "Anlegen in Ordner:";
			this.folderLabel.Visible = false;
			// 
			// browseButton
			// 
			this.browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.browseButton.Location = new System.Drawing.Point(394, 116);
			this.browseButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(100, 23);
			this.browseButton.TabIndex = 7;
			this.browseButton.Text = "Durchsuchen...";
			this.browseButton.Visible = false;
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// folderEditor
			// 
			this.folderEditor.AllowCut = false;
			this.folderEditor.AllowPaste = false;
			this.folderEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.folderEditor.Location = new System.Drawing.Point(130, 90);
			this.folderEditor.Name = "folderEditor";
			this.folderEditor.ReadOnly = true;
			this.folderEditor.Size = new System.Drawing.Size(364, 21);
			this.folderEditor.TabIndex = 5;
			this.folderEditor.Visible = false;
			// 
			// progressiveDisclosureLabel
			// 
			this.progressiveDisclosureLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.progressiveDisclosureLabel.AutoSize = false;
			this.progressiveDisclosureLabel.ForeColor = System.Drawing.Color.Black;
			this.progressiveDisclosureLabel.Location = new System.Drawing.Point(130, 90);
			this.progressiveDisclosureLabel.Name = "progressiveDisclosureLabel";
			this.progressiveDisclosureLabel.Size = new System.Drawing.Size(364, 100);
			this.progressiveDisclosureLabel.TabIndex = 6;
			this.progressiveDisclosureLabel.Text = "progressiveDisclosure";
			this.progressiveDisclosureLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.progressiveDisclosureLabel_LinkClicked);
			// 
			// managerTabPage
			// 
			this.managerTabPage.Controls.Add(this.protectTeamProjectRadioButton);
			this.managerTabPage.Controls.Add(this.dontProtectTeamProjectRadioButton);
			this.managerTabPage.Controls.Add(this.passwordInfoLabel);
			this.managerTabPage.Controls.Add(this.savePasswordCheckBox);
			this.managerTabPage.Controls.Add(this.showPasswordCheckBox);
			this.managerTabPage.Controls.Add(this.repeatPasswordEditor);
			this.managerTabPage.Controls.Add(this.repeatPasswordLabel);
			this.managerTabPage.Controls.Add(this.currentUserEMailEditor);
			this.managerTabPage.Controls.Add(this.currentUserEMailLabel);
			this.managerTabPage.Controls.Add(this.currentUserPasswordEditor);
			this.managerTabPage.Controls.Add(this.currentUserPasswordLabel);
			this.managerTabPage.Location = new System.Drawing.Point(-10000, -10000);
			this.managerTabPage.Name = "managerTabPage";
			this.managerTabPage.Size = new System.Drawing.Size(494, 268);
			// 
			// protectTeamProjectRadioButton
			// 
			this.protectTeamProjectRadioButton.AutoSize = true;
			this.protectTeamProjectRadioButton.Location = new System.Drawing.Point(0, 40);
			this.protectTeamProjectRadioButton.Name = "protectTeamProjectRadioButton";
			this.protectTeamProjectRadioButton.Size = new System.Drawing.Size(212, 19);
			this.protectTeamProjectRadioButton.TabIndex = 1;
			this.protectTeamProjectRadioButton.Text = "Zugang zum Teamprojekt schützen";
			this.protectTeamProjectRadioButton.UseVisualStyleBackColor = true;
			// 
			// dontProtectTeamProjectRadioButton
			// 
			this.dontProtectTeamProjectRadioButton.AutoSize = true;
			this.dontProtectTeamProjectRadioButton.Checked = true;
			this.dontProtectTeamProjectRadioButton.Location = new System.Drawing.Point(0, 0);
			this.dontProtectTeamProjectRadioButton.Name = "dontProtectTeamProjectRadioButton";
			this.dontProtectTeamProjectRadioButton.Size = new System.Drawing.Size(242, 19);
			this.dontProtectTeamProjectRadioButton.TabIndex = 0;
			this.dontProtectTeamProjectRadioButton.TabStop = true;
			this.dontProtectTeamProjectRadioButton.Text = "Zugang zum Teamprojekt nicht schützen";
			this.dontProtectTeamProjectRadioButton.UseVisualStyleBackColor = true;
			this.dontProtectTeamProjectRadioButton.CheckedChanged += new System.EventHandler(this.dontProtectTeamProjectRadioButton_CheckedChanged);
			// 
			// passwordInfoLabel
			// 
			this.passwordInfoLabel.Location = new System.Drawing.Point(175, 165);
			this.passwordInfoLabel.Name = "passwordInfoLabel";
			this.passwordInfoLabel.Size = new System.Drawing.Size(114, 15);
			this.passwordInfoLabel.TabIndex = 10;
			this.passwordInfoLabel.Text = "Unsicheres Passwort";
			this.passwordInfoLabel.Visible = false;
			// 
			// savePasswordCheckBox
			// 
			this.savePasswordCheckBox.AutoSize = true;
			this.savePasswordCheckBox.Checked = true;
			this.savePasswordCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.savePasswordCheckBox.Enabled = false;
			this.savePasswordCheckBox.Location = new System.Drawing.Point(175, 200);
			this.savePasswordCheckBox.Margin = new System.Windows.Forms.Padding(0, 5, 0, 1);
			this.savePasswordCheckBox.Name = "savePasswordCheckBox";
			this.savePasswordCheckBox.Size = new System.Drawing.Size(145, 19);
			this.savePasswordCheckBox.TabIndex = 11;
			this.savePasswordCheckBox.Text = "Zugangsdaten merken";
			// 
			// showPasswordCheckBox
			// 
			this.showPasswordCheckBox.AutoSize = true;
			this.showPasswordCheckBox.Enabled = false;
			this.showPasswordCheckBox.Location = new System.Drawing.Point(175, 136);
			this.showPasswordCheckBox.Margin = new System.Windows.Forms.Padding(0, 5, 0, 1);
			this.showPasswordCheckBox.Name = "showPasswordCheckBox";
			this.showPasswordCheckBox.Size = new System.Drawing.Size(98, 19);
			this.showPasswordCheckBox.TabIndex = 9;
			this.showPasswordCheckBox.Text = "Text anzeigen";
			this.showPasswordCheckBox.CheckedChanged += new System.EventHandler(this.showPasswordCheckBox_CheckedChanged);
			// 
			// repeatPasswordEditor
			// 
			this.repeatPasswordEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.repeatPasswordEditor.EnterBehavior = TextEditorEnterBehavior.AcceptButton;
			this.repeatPasswordEditor.Location = new System.Drawing.Point(175, 110);
			this.repeatPasswordEditor.Name = "repeatPasswordEditor";
			this.repeatPasswordEditor.PasswordChar = '*';
			this.repeatPasswordEditor.ShowDisabledStateAsGreyText = true;
			this.repeatPasswordEditor.Size = new System.Drawing.Size(319, 21);
			this.repeatPasswordEditor.TabIndex = 8;
			this.repeatPasswordEditor.Enter += new System.EventHandler(this.projectLeaderEditors_Enter);
			// 
			// repeatPasswordLabel
			// 
			this.repeatPasswordLabel.Location = new System.Drawing.Point(16, 113);
			this.repeatPasswordLabel.Name = "repeatPasswordLabel";
			this.repeatPasswordLabel.Size = new System.Drawing.Size(125, 15);
			this.repeatPasswordLabel.TabIndex = 7;
			this.repeatPasswordLabel.Text = "Passwort wiederholen:";
			// 
			// currentUserEMailEditor
			// 
			this.currentUserEMailEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.currentUserEMailEditor.EnterBehavior = TextEditorEnterBehavior.AcceptButton;
			this.currentUserEMailEditor.Location = new System.Drawing.Point(175, 70);
			this.currentUserEMailEditor.Name = "currentUserEMailEditor";
			this.currentUserEMailEditor.ShowDisabledStateAsGreyText = true;
			this.currentUserEMailEditor.Size = new System.Drawing.Size(319, 21);
			this.currentUserEMailEditor.TabIndex = 4;
			this.currentUserEMailEditor.Enter += new System.EventHandler(this.projectLeaderEditors_Enter);
			this.currentUserEMailEditor.Validated += new System.EventHandler(this.currentUserEMailEditor_Validated);
			// 
			// currentUserEMailLabel
			// 
			this.currentUserEMailLabel.Location = new System.Drawing.Point(16, 73);
			this.currentUserEMailLabel.Name = "currentUserEMailLabel";
			this.currentUserEMailLabel.Size = new System.Drawing.Size(113, 15);
			this.currentUserEMailLabel.TabIndex = 3;
			this.currentUserEMailLabel.Text = "Ihre E-Mail-Adresse:";
			// 
			// currentUserPasswordEditor
			// 
			this.currentUserPasswordEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.currentUserPasswordEditor.EnterBehavior = TextEditorEnterBehavior.AcceptButton;
			this.currentUserPasswordEditor.Location = new System.Drawing.Point(175, 90);
			this.currentUserPasswordEditor.Name = "currentUserPasswordEditor";
			this.currentUserPasswordEditor.PasswordChar = '*';
			this.currentUserPasswordEditor.ShowDisabledStateAsGreyText = true;
			this.currentUserPasswordEditor.Size = new System.Drawing.Size(319, 21);
			this.currentUserPasswordEditor.TabIndex = 6;
			this.currentUserPasswordEditor.TextChanged += new System.EventHandler(this.currentUserPasswordEditor_TextChanged);
			this.currentUserPasswordEditor.Enter += new System.EventHandler(this.projectLeaderEditors_Enter);
			// 
			// currentUserPasswordLabel
			// 
			this.currentUserPasswordLabel.Location = new System.Drawing.Point(16, 93);
			this.currentUserPasswordLabel.Name = "currentUserPasswordLabel";
			this.currentUserPasswordLabel.Size = new System.Drawing.Size(74, 15);
			this.currentUserPasswordLabel.TabIndex = 5;
			this.currentUserPasswordLabel.Text = "Ihr Passwort:";
			// 
			// accountsTabPage
			// 
			this.accountsTabPage.Controls.Add(this.notifyAccountsCheckBox);
			this.accountsTabPage.Controls.Add(this.accountsGrid);
			this.accountsTabPage.Location = new System.Drawing.Point(0, 0);
			this.accountsTabPage.Name = "accountsTabPage";
			this.accountsTabPage.Padding = new System.Windows.Forms.Padding(0, 0, 0, 30);
			this.accountsTabPage.Size = new System.Drawing.Size(494, 268);
			// 
			// notifyAccountsCheckBox
			// 
			this.notifyAccountsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.notifyAccountsCheckBox.AutoSize = true;
			this.notifyAccountsCheckBox.Checked = true;
			this.notifyAccountsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.notifyAccountsCheckBox.Location = new System.Drawing.Point(0, 274);
			this.notifyAccountsCheckBox.Margin = new System.Windows.Forms.Padding(0, 5, 0, 1);
			this.notifyAccountsCheckBox.Name = "notifyAccountsCheckBox";
			this.notifyAccountsCheckBox.Size = new System.Drawing.Size(218, 19);
			this.notifyAccountsCheckBox.TabIndex = 2;
			this.notifyAccountsCheckBox.Text = "Benutzer per E-Mail benachrichtigen";
			// 
			// accountsGrid
			// 
			this.accountsGrid.AllowCellActivation = true;
			this.toolbarsManager.SetContextMenuUltra(this.accountsGrid, "AccountsGridContextMenu");
			gridAppearance.BackColor = System.Drawing.Color.White;
			this.accountsGrid.DisplayLayout.Appearance = gridAppearance;
			this.accountsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			emailColumn.Header.VisiblePosition = 0;
			emailColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			emailColumn.Width = 154;
			passwordColumn.Header.VisiblePosition = 1;
			passwordColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			passwordColumn.Width = 207;
			roleColumn.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
			roleColumn.Header.VisiblePosition = 2;
			roleColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			roleColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
			roleColumn.Width = 114;
			accountsBand.Columns.AddRange(new object[] {
			emailColumn,
			passwordColumn,
			roleColumn});
			this.accountsGrid.DisplayLayout.BandsSerializer.Add(accountsBand);
			this.accountsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.accountsGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.accountsGrid.DisplayLayout.InterBandSpacing = 0;
			this.accountsGrid.DisplayLayout.MaxBandDepth = 1;
			this.accountsGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.accountsGrid.DisplayLayout.MaxRowScrollRegions = 1;
			addRowAppearance.BackColor = System.Drawing.Color.White;
			this.accountsGrid.DisplayLayout.Override.AddRowAppearance = addRowAppearance;
			this.accountsGrid.DisplayLayout.Override.AddRowEditNotificationInterface = Infragistics.Win.UltraWinGrid.AddRowEditNotificationInterface.ICancelAddNew;
			this.accountsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.FixedAddRowOnTop;
			this.accountsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.accountsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.accountsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
			this.accountsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
			this.accountsGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.accountsGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
			this.accountsGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.accountsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
			this.accountsGrid.DisplayLayout.Override.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FullEditorDisplay;
			headerAppearance.TextHAlignAsString = "Left";
			this.accountsGrid.DisplayLayout.Override.HeaderAppearance = headerAppearance;
			this.accountsGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.accountsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			templateAddRowCellAppearance.BorderColor = System.Drawing.Color.Transparent;
			this.accountsGrid.DisplayLayout.Override.TemplateAddRowCellAppearance = templateAddRowCellAppearance;
			this.accountsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.accountsGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			roleValueList.PreferredDropDownSize = new System.Drawing.Size(0, 0);
			readerValueListItem.DataValue = "Reader";
			readerValueListItem.DisplayText = "Reader";
			authorValueListItem.DataValue = "Author";
			authorValueListItem.DisplayText = "Author";
			projectLeaderValueListItem.DataValue = "ProjectLeader";
			projectLeaderValueListItem.DisplayText = "ProjectLeader";
			roleValueList.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
			readerValueListItem,
			authorValueListItem,
			projectLeaderValueListItem});
			this.accountsGrid.DisplayLayout.ValueLists.AddRange(new Infragistics.Win.ValueList[] {
			roleValueList});
			this.accountsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.accountsGrid.EnableTypeAhead = false;
			this.accountsGrid.Location = new System.Drawing.Point(0, 0);
			this.accountsGrid.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.accountsGrid.Name = "accountsGrid";
			this.accountsGrid.Size = new System.Drawing.Size(494, 238);
			this.accountsGrid.TabIndex = 0;
			this.accountsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.accountsGrid_InitializeLayout);
			this.accountsGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.accountsGrid_BeforeRowsDeleted);
			// 
			// progressTabPage
			// 
			this.progressTabPage.Controls.Add(this.progressDetailsLabel);
			this.progressTabPage.Controls.Add(this.cancelBackgroundWorkerLabel);
			this.progressTabPage.Controls.Add(this.progressDetailsTitleLabel);
			this.progressTabPage.Controls.Add(this.detailsProgressBar);
			this.progressTabPage.Controls.Add(this.mainProgressBar);
			this.progressTabPage.Location = new System.Drawing.Point(-10000, -10000);
			this.progressTabPage.Name = "progressTabPage";
			this.progressTabPage.Size = new System.Drawing.Size(494, 268);
			// 
			// progressDetailsLabel
			// 
			this.progressDetailsLabel.Location = new System.Drawing.Point(0, 170);
			this.progressDetailsLabel.Name = "progressDetailsLabel";
			this.progressDetailsLabel.Size = new System.Drawing.Size(0, 15);
			this.progressDetailsLabel.TabIndex = 4;
			this.progressDetailsLabel.Visible = false;
			// 
			// cancelBackgroundWorkerLabel
			// 
			this.cancelBackgroundWorkerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cancelBackgroundWorkerLabel.Location = new System.Drawing.Point(0, 253);
			this.cancelBackgroundWorkerLabel.Name = "cancelBackgroundWorkerLabel";
			this.cancelBackgroundWorkerLabel.Size = new System.Drawing.Size(53, 15);
			this.cancelBackgroundWorkerLabel.TabIndex = 5;
			this.cancelBackgroundWorkerLabel.Text = "Abbruch";
			this.cancelBackgroundWorkerLabel.Visible = false;
			// 
			// progressDetailsTitleLabel
			// 
			this.progressDetailsTitleLabel.Location = new System.Drawing.Point(0, 120);
			this.progressDetailsTitleLabel.Name = "progressDetailsTitleLabel";
			this.progressDetailsTitleLabel.Size = new System.Drawing.Size(61, 15);
			this.progressDetailsTitleLabel.TabIndex = 2;
			this.progressDetailsTitleLabel.Text = "Fortschritt";
			// 
			// detailsProgressBar
			// 
			this.detailsProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.detailsProgressBar.Location = new System.Drawing.Point(0, 145);
			this.detailsProgressBar.Margin = new System.Windows.Forms.Padding(0, 20, 20, 0);
			this.detailsProgressBar.Name = "detailsProgressBar";
			this.detailsProgressBar.Size = new System.Drawing.Size(494, 21);
			this.detailsProgressBar.TabIndex = 3;
			// 
			// mainProgressBar
			// 
			this.mainProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mainProgressBar.Location = new System.Drawing.Point(0, 70);
			this.mainProgressBar.Margin = new System.Windows.Forms.Padding(0, 20, 20, 0);
			this.mainProgressBar.Name = "mainProgressBar";
			this.mainProgressBar.Size = new System.Drawing.Size(494, 21);
			this.mainProgressBar.TabIndex = 1;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(318, 329);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(409, 329);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 4;
			this.cancelledButton.Text = "Abbrechen";
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(534, 382);
			this.paddingPanel.TabIndex = 0;
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.backButton);
			this.contentPanel.Controls.Add(this.mainTabControl);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new System.Windows.Forms.Padding(0, 41, 0, 43);
			this.contentPanel.Size = new System.Drawing.Size(494, 352);
			this.contentPanel.TabIndex = 0;
			// 
			// backButton
			// 
			this.backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.backButton.Location = new System.Drawing.Point(212, 329);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(100, 23);
			this.backButton.TabIndex = 2;
			this.backButton.Text = "Zurück";
			this.backButton.Visible = false;
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// mainTabControl
			// 
			this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
			this.mainTabControl.Controls.Add(this.createProjectTabPage);
			this.mainTabControl.Controls.Add(this.progressTabPage);
			this.mainTabControl.Controls.Add(this.managerTabPage);
			this.mainTabControl.Controls.Add(this.accountsTabPage);
			this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTabControl.Location = new System.Drawing.Point(0, 41);
			this.mainTabControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.mainTabControl.Name = "mainTabControl";
			this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.mainTabControl.Size = new System.Drawing.Size(494, 268);
			this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
			this.mainTabControl.TabIndex = 1;
			createProjectTab.Key = "CreateProject";
			createProjectTab.TabPage = this.createProjectTabPage;
			createProjectTab.Text = "tab2";
			projectLeaderTab.Key = "ProjectLeader";
			projectLeaderTab.TabPage = this.managerTabPage;
			projectLeaderTab.Text = "tab1";
			accountsTab.Key = "Accounts";
			accountsTab.TabPage = this.accountsTabPage;
			accountsTab.Text = "tab4";
			progressTab.Key = "Progress";
			progressTab.TabPage = this.progressTabPage;
			progressTab.Text = "tab3";
			this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
			createProjectTab,
			projectLeaderTab,
			accountsTab,
			progressTab});
			this.mainTabControl.SelectedTabChanging += new Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventHandler(this.mainTabControl_SelectedTabChanging);
			this.mainTabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.mainTabControl_SelectedTabChanged);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(494, 268);
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(107, 21);
			this.titleLabel.Style = LabelStyle.Title;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Neues Projekt";
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.WorkerSupportsCancellation = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
			this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			// 
			// focusTimer
			// 
			this.focusTimer.Tick += new System.EventHandler(this.focusTimer_Tick);
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(534, 0);
			this.helpBox.Margin = new System.Windows.Forms.Padding(0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 382);
			this.helpBox.TabIndex = 2;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(FormBase);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			accountsGridContextMenuTool.SharedPropsInternal.Caption = "AccountsGridContextMenu";
			accountsGridContextMenuTool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			deleteAccountMenuItem,
			importAccountsMenuItem});
			importAccountsTool.SharedPropsInternal.Caption = "ImportAccounts";
			deleteAccountAppearance.Image = Properties.Resources.Delete;
			deleteAccountTool.SharedPropsInternal.AppearancesSmall.Appearance = deleteAccountAppearance;
			deleteAccountTool.SharedPropsInternal.Caption = "DeleteAccount";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			accountsGridContextMenuTool,
			importAccountsTool,
			deleteAccountTool});
			// 
			// _CreateProjectDialog_Toolbars_Dock_Area_Left
			// 
			this._CreateProjectDialog_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CreateProjectDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._CreateProjectDialog_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._CreateProjectDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CreateProjectDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
			this._CreateProjectDialog_Toolbars_Dock_Area_Left.Name = "_CreateProjectDialog_Toolbars_Dock_Area_Left";
			this._CreateProjectDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 382);
			this._CreateProjectDialog_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// _CreateProjectDialog_Toolbars_Dock_Area_Right
			// 
			this._CreateProjectDialog_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CreateProjectDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._CreateProjectDialog_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._CreateProjectDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CreateProjectDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(734, 0);
			this._CreateProjectDialog_Toolbars_Dock_Area_Right.Name = "_CreateProjectDialog_Toolbars_Dock_Area_Right";
			this._CreateProjectDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 382);
			this._CreateProjectDialog_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _CreateProjectDialog_Toolbars_Dock_Area_Top
			// 
			this._CreateProjectDialog_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CreateProjectDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._CreateProjectDialog_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._CreateProjectDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CreateProjectDialog_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._CreateProjectDialog_Toolbars_Dock_Area_Top.Name = "_CreateProjectDialog_Toolbars_Dock_Area_Top";
			this._CreateProjectDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(734, 0);
			this._CreateProjectDialog_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _CreateProjectDialog_Toolbars_Dock_Area_Bottom
			// 
			this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 382);
			this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.Name = "_CreateProjectDialog_Toolbars_Dock_Area_Bottom";
			this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(734, 0);
			this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// CreateProjectDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(734, 382);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.Controls.Add(this._CreateProjectDialog_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._CreateProjectDialog_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._CreateProjectDialog_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._CreateProjectDialog_Toolbars_Dock_Area_Bottom);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(750, 420);
			this.Name = "CreateProjectDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Neues Projekt";
			this.createProjectTabPage.ResumeLayout(false);
			this.createProjectTabPage.PerformLayout();
			this.managerTabPage.ResumeLayout(false);
			this.managerTabPage.PerformLayout();
			this.accountsTabPage.ResumeLayout(false);
			this.accountsTabPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.accountsGrid)).EndInit();
			this.progressTabPage.ResumeLayout(false);
			this.progressTabPage.PerformLayout();
			this.paddingPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
			this.mainTabControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
