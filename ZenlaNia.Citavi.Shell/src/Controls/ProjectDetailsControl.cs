/*
 * A borderless dialog for viewing and editing a project's name, color scheme and description for
 * cloud, SQLite or SQL Server projects, and for deleting or leaving cloud projects. The
 * constructor clones the given project: the UI edits only the clone, and ApplyAsync compares it
 * with the original to decide what to write. OnLoad fills the tab that matches the project type
 * and installs an application-wide message filter that closes the dialog when a listed mouse
 * message arrives while the pointer is outside it. OK runs ApplyAsync under a progress dialog,
 * then copies the edited values back onto the original object and saves the engine settings.
 * Callers read Result and Deleted after the dialog closes.
 */
#region Using Directives

using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System.Diagnostics;
using System.Threading.Tasks;
using ZenlaNia.Logging;
using ZenlaNia.Net;
using System.Data.SQLite;
using System.IO;
using Path = System.IO.Path;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json.Linq;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.ApplicationInsights;
using Label = ZenlaNia.Controls.Label;
using Button = System.Windows.Forms.Button;
using TabControl = ZenlaNia.Controls.TabControl;
using Color = System.Drawing.Color;
#endregion

namespace ZenlaNia.Citavi.Shell.Controls
{
	public class ProjectDetailsControl : FormBase, IMessageFilter
	{
		#region Fields

		/// <summary>
		/// Guards the application-wide filter so it is added at most once and removed only if it
		/// was added.
		/// </summary>
		private bool _messageFilterAdded;



		private Label cloudProjectNameLabel;
		private TextEditor cloudProjectNameTextEditor;
		private Label cloudProjectColorLabel;

		private Button cloudProjectColorBlueButton;
		private Button cloudProjectColorBrownButton;
		private Button cloudProjectColorYellowButton;
		private Button cloudProjectColorGrayButton;
		private Button cloudProjectColorRedButton;
		private Button cloudProjectColorGreenButton;
		private PanelWithBorder mainPanel;
		
		/// <summary>
		/// Holds the six color buttons of the active tab only; Initialize fills it from the tab
		/// that matches the project type. It stays empty for any other type, so no color button is
		/// styled or highlighted.
		/// </summary>
		private List<Button> _colorButtons = new List<Button>();
		private Label cloudProjectDescriptionLabel;
		private TextEditor cloudProjectDescriptionTextEditor;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button okButton;
		private Label deleteProjectLabel;
		private TabControl mainTabControl;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private UltraTabPageControl cloudProjectTabPageControl;
		private UltraTabPageControl sqliteProjectTabPageControl;
		private TextEditor sqliteProjectDescriptionTextEditor;
		private Button sqliteProjectColorBrownButton;
		private Button sqliteProjectColorYellowButton;
		private Button sqliteProjectColorBlueButton;
		private Button sqliteProjectColorGreenButton;
		private Label sqliteProjectDescriptionLabel;
		private Button sqliteProjectColorRedButton;
		private Button sqliteProjectColorGrayButton;
		private Label sqliteProjectColorLabel;
		private Label sqliteProjectNameLabel;
		private Label sqliteAttachmentsPathValueLabel;
		private Label sqliteAttachmentsPathLabel;
		private Label sqliteProjectFilePathValueLabel;
		private Label sqliteProjectFilePathLabel;
		private Label sqliteAttachmentsPathInfoLabel;
		private UltraTabPageControl ultraTabPageControl1;
		private Label sqlserverProjectNameValueLabel;
		private Label sqlserverProjectNameLabel;
		private Label sqlserverConnectionStringLabel;
		private Label sqlserverConnectionStringValueLabel;
		private Label sqlserverManagersLabel;
		private TextEditor sqlserverProjectDescriptionTextEditor;
		private Button sqlserverProjectColorBrownButton;
		private Button sqlserverProjectColorYellowButton;
		private Button sqlserverProjectColorBlueButton;
		private Button sqlserverProjectColorGreenButton;
		private Label sqlserverProjectDescriptionLabel;
		private Button sqlserverProjectColorRedButton;
		private Button sqlserverProjectColorGrayButton;
		private Label sqlserverProjectColorLabel;
		private ListBox sqlserverManagersListBox;
		private Label sqliteProjectNameValueLabel;
		private Label cloudProjectKeyLabel;

		#endregion

		#region Overrides

		/// <summary>
		/// Sets Loaded the first time the form is activated, so callers can tell the dialog has
		/// actually been shown.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{

			Loaded = true;

			base.OnActivated(e);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Form.Closing" /> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs" /> that contains the event data.</param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// The filter is registered with the whole application, so it must be removed here;
			// otherwise it would keep receiving messages for this form after it has closed.
			RemoveMessageFilter();
			base.OnClosing(e);
		}

		protected override void OnLoad(EventArgs e)
		{

			// The order matters: controls are scaled first, Initialize then fills them and builds
			// _colorButtons, and only after that does the outside-click filter start listening.
			base.ApplyScaling();
			Initialize();
			AddMessageFilter();

			base.OnLoad(e);
		}
		#endregion

		#region IMessageFilter Members

		/// <summary>
		/// Never consumes a message, because it always returns false. Any of the listed messages
		/// arriving while MousePosition (screen coordinates) is outside Bounds closes the dialog,
		/// so it behaves like a popup. The disposal check stops a late message from touching a form
		/// that is being torn down.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{

			if (IsDisposed || Disposing) return false;
			switch (m.Msg)
			{
				case 0xA1:
				case 0xA4:
				case 0xA7:
				case 0x201:
				case 0x204:
				case 0x207:
					if (!Bounds.Contains(MousePosition))
						this.Close();
					break;
			}
			return false;
		}

		#endregion

		private IContainer components = null;

		#region Constructor

		/// <summary>
		/// WorkingKnownProject is a clone that the editors change freely; OriginalKnownProject
		/// stays untouched until ApplyAsync succeeds, which makes Cancel a plain Close. parent
		/// becomes the Owner of this form.
		/// </summary>
		public ProjectDetailsControl(KnownProject knownProject, ProjectRoleType? projectRoleType, IEnumerable<ContactInfo> projectMembers, Form parent)
		{
			InitializeComponent();
			WorkingKnownProject = knownProject.Clone();
			OriginalKnownProject = knownProject;
			ProjectRoleType = projectRoleType;
			ProjectMembers = projectMembers;
			Owner = parent;
		} 
		#endregion

		#region Privates

		/// <summary>
		/// True only after DeleteProjectAsync finished without throwing.
		/// </summary>
		internal bool Deleted { get; private set; }

		private KnownProject OriginalKnownProject { get; set; }

		private KnownProject WorkingKnownProject { get; set; }

		internal bool Loaded { get; set; }

		private ProjectRoleType? ProjectRoleType { get; set; }

		private IEnumerable<ContactInfo> ProjectMembers { get; set; }

		/// <summary>
		/// Set to OK only when ApplyAsync completed; it stays at its default on any error or on
		/// Cancel.
		/// </summary>
		internal DialogResult Result { get; private set; }

		/// <summary>
		/// Returns at once, without saving anything, when the role is unknown or below Manager.
		/// Each branch compares the working copy field by field with the original, so an unchanged
		/// project causes no store or web call. The original object and the engine settings are
		/// still updated afterwards.
		/// </summary>
		private async Task ApplyAsync()
		{
			if (!ProjectRoleType.HasValue || ProjectRoleType.Value < ZenlaNia.Azure.ProjectRoleType.Manager)
				return;
			var hasChanges = false;
			switch (WorkingKnownProject.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					// SQLite projects keep their settings inside the project database itself,
					// reached through the project's connection string.
					var settings = new ProjectSettings(null, new CitaviSettingsProvider(new SQLiteSettingsStore(WorkingKnownProject.ConnectionString, CitaviSettingsType.Project + "Settings")));

					if (WorkingKnownProject.Description != OriginalKnownProject.Description)
					{
						hasChanges = true;
						settings.Description = WorkingKnownProject.Description;
						Telemetry.TrackTrace("Project Description changed. Old: " + OriginalKnownProject.Description + ". New:" + WorkingKnownProject.Description);
					}
					if (WorkingKnownProject.ColorSchemeIdentifier != OriginalKnownProject.ColorSchemeIdentifier)
					{
						hasChanges = true;
						settings.ColorSchemeIdentifier = WorkingKnownProject.ColorSchemeIdentifier;
						Telemetry.TrackTrace($"Project ColorSchemeIdentifier changed. Old: {OriginalKnownProject.ColorSchemeIdentifier}. " +
											$"New:{WorkingKnownProject.ColorSchemeIdentifier}");
					}
					if (WorkingKnownProject.Name != OriginalKnownProject.Name)
					{
						hasChanges = true;
						settings.ProjectName = WorkingKnownProject.Name;
						Telemetry.TrackTrace("Project ProjectName changed. Old: " + OriginalKnownProject.Name + ". New:" + WorkingKnownProject.Name);
					}
					if (hasChanges)
					{
						await settings.SaveAsync();
					}
					break;
				// Cloud changes are gathered into one JSON body; only the fields that changed are
				// added to it.
				case ProjectType.DesktopCloud:
					var json = new JObject();
					if (WorkingKnownProject.Description != OriginalKnownProject.Description)
					{
						hasChanges = true;
						json.Add("Description", WorkingKnownProject.Description);
						Telemetry.TrackTrace("Project Description changed. Old: " + OriginalKnownProject.Description + ". New:" + WorkingKnownProject.Description);
					}
					if (WorkingKnownProject.ColorSchemeIdentifier != OriginalKnownProject.ColorSchemeIdentifier)
					{
						hasChanges = true;
						json.Add("ColorSchemeIdentifier", WorkingKnownProject.ColorSchemeIdentifier.ToString());
						Telemetry.TrackTrace($"Project ColorSchemeIdentifier changed. Old: {OriginalKnownProject.ColorSchemeIdentifier}. " +
											$"New:{WorkingKnownProject.ColorSchemeIdentifier}");
					}
					if (WorkingKnownProject.Name != OriginalKnownProject.Name)
					{
						hasChanges = true;
						// The server-side unique name replaces the typed name before it is sent,
						// so the name stored locally matches the one that was posted.
						WorkingKnownProject.Name = await CitaviAccount.GetUniqueCloudProjectName(WorkingKnownProject.Name);
						json.Add("ProjectName", WorkingKnownProject.Name.ToString());
						Telemetry.TrackTrace("Project ProjectName changed. Old: " + OriginalKnownProject.Name + ". New:" + WorkingKnownProject.Name);
					}
					if (hasChanges)
					{
						// The project key is read from the original connection string, which is
						// the one that still identifies the project on the server.
						var csBuilder = new CloudCSBuilder(OriginalKnownProject.ConnectionString);
						var projectKey = csBuilder.Key;
						json.Add("ProjectKey", projectKey);

						using (var client = CitaviWebApiClient.CreateProjectClient(projectKey, CitaviAccount.DataCenterShortName))
						{
							await CitaviWebApiClient.PostToCitaviApiAsJsonAsync(client, "UpdateProjectDetails", json);
						}
						// Once the post succeeds, the local copies are brought in line: the
						// connection string is rebuilt with the new name, and the local cache, the
						// account's cached project list and the name of any open project shell
						// with the same key are updated. A failed post throws before any of this
						// runs.
						csBuilder.Name = WorkingKnownProject.Name;
						OriginalKnownProject.Name = WorkingKnownProject.Name;
						OriginalKnownProject.ConnectionString = csBuilder.ToString();

						LocalCacheInfo.Instance.UpdateProjectDetails(projectKey, WorkingKnownProject.Name, WorkingKnownProject.ColorSchemeIdentifier);
						var cachedProject = CitaviAccount.Projects?.FirstOrDefault(p => p.Key == projectKey);
						if (cachedProject != null)
						{
							cachedProject.Name = WorkingKnownProject.Name;
							cachedProject.ColorSchemeIdentifier = WorkingKnownProject.ColorSchemeIdentifier;
							cachedProject.Description = WorkingKnownProject.Description;
						}
						foreach (var projectShell in Program.ProjectShells)
						{
							if (projectShell.Project.DesktopProjectConfiguration.ConnectionIdentifier == csBuilder.Key)
							{
								// Update open project
								projectShell.Project.Name = WorkingKnownProject.Name;
							}
						}
					}
					break;
				case ProjectType.DesktopSqlServer:
					// The connection string is built from the engine's SQL Server connection with
					// the schema set to the project name. Because the SQL Server tab has no name
					// editor, the working name equals the original name here.
					var builder = new CitaviSqlConnectionStringBuilder(Program.Engine.SqlServerInfo.ConnectionString);
					builder.Schema = WorkingKnownProject.Name;
					var connectionString = builder.ToString(true);
					settings = new ProjectSettings(null, new CitaviSettingsProvider(new SqlServerSettingsStore(connectionString)));

					if (WorkingKnownProject.Description != OriginalKnownProject.Description)
					{
						hasChanges = true;
						settings.Description = WorkingKnownProject.Description;
						Telemetry.TrackTrace("Project Description changed. Old: " + OriginalKnownProject.Description + ". New:" + WorkingKnownProject.Description);
					}
					if (WorkingKnownProject.ColorSchemeIdentifier != OriginalKnownProject.ColorSchemeIdentifier)
					{
						hasChanges = true;
						settings.ColorSchemeIdentifier = WorkingKnownProject.ColorSchemeIdentifier;
						Telemetry.TrackTrace($"Project ColorSchemeIdentifier changed. Old: {OriginalKnownProject.ColorSchemeIdentifier}. " +
											$"New:{WorkingKnownProject.ColorSchemeIdentifier}");
					}
					if (WorkingKnownProject.Name != OriginalKnownProject.Name)
					{
						hasChanges = true;
						settings.ProjectName = WorkingKnownProject.Name;
						Telemetry.TrackTrace("Project ProjectName changed. Old: " + OriginalKnownProject.Name + ". New:" + WorkingKnownProject.Name);
					}
					if (hasChanges)
					{
						await settings.SaveAsync();
					}
					break;
			}

			// Runs for every project type after the switch, so the caller's object reflects the
			// edits even when nothing had to be stored.
			OriginalKnownProject.Description = WorkingKnownProject.Description;
			OriginalKnownProject.Name = WorkingKnownProject.Name;
			OriginalKnownProject.ColorSchemeIdentifier = WorkingKnownProject.ColorSchemeIdentifier;

			await Program.Engine.Settings.SaveAsync();
		}

		private void AddMessageFilter()
		{
			if (_messageFilterAdded) return;
			_messageFilterAdded = true;
			Application.AddMessageFilter(this);
		}

		/// <summary>
		/// Owners delete the cloud project; every other role only leaves it. The key is taken from
		/// the project's connection string.
		/// </summary>
		private async Task DeleteProjectAsync()
		{
			var cs = new CloudCSBuilder(WorkingKnownProject.ConnectionString);
			if (ProjectRoleType == ZenlaNia.Azure.ProjectRoleType.Owner)
			{
				Telemetry.TrackTrace("Delete cloud project: " + cs.Key);
				await Program.Engine.Projects.DeleteCloudProjectAsync(cs.Key, null);
			}
			else
			{
				Telemetry.TrackTrace("Leave cloud project: " + cs.Key);
				await Program.Engine.Projects.LeaveCloudProjectAsync(cs.Key, null);
			}
		}

		/// <summary>
		/// LocalizationProperties in Derived Types
		/// </summary>
		public override void Localize()
		{
			// The three tabs share the same texts for name, color and description. The delete link
			// reads "delete" for owners and "leave" for everyone else, matching
			// DeleteProjectAsync.
			LocalizationSupport.LocalizeControls(this, okButton, cancelledButton, sqliteProjectFilePathLabel, sqliteAttachmentsPathLabel, sqliteAttachmentsPathInfoLabel, sqlserverManagersLabel, sqlserverConnectionStringLabel);
			cancelledButton.Text = ZenlaNia.Resources.ControlTexts.CancelButton;
			cloudProjectNameLabel.Text = ZenlaNia.Resources.ControlTexts.ProjectDetailsControl_projectNameLabel;
			sqliteProjectNameLabel.Text = ZenlaNia.Resources.ControlTexts.ProjectDetailsControl_projectNameLabel;
			cloudProjectColorLabel.Text = ZenlaNia.Resources.ControlTexts.ProjectDetailsControl_projectColorLabel;
			sqliteProjectColorLabel.Text = ZenlaNia.Resources.ControlTexts.ProjectDetailsControl_projectColorLabel;
			sqlserverProjectColorLabel.Text = ZenlaNia.Resources.ControlTexts.ProjectDetailsControl_projectColorLabel;
			cloudProjectDescriptionLabel.Text = ZenlaNia.Resources.ControlTexts.ProjectDetailsControl_projectDescriptionLabel;
			sqliteProjectDescriptionLabel.Text = ZenlaNia.Resources.ControlTexts.ProjectDetailsControl_projectDescriptionLabel;
			sqlserverProjectDescriptionLabel.Text = ZenlaNia.Resources.ControlTexts.ProjectDetailsControl_projectDescriptionLabel;
			if (ProjectRoleType == ZenlaNia.Azure.ProjectRoleType.Owner)
			{
				deleteProjectLabel.Text = ZenlaNia.Resources.ControlTexts.ProjectDetailsControl_deleteProjectLabel;
			}
			else
			{
				deleteProjectLabel.Text = ZenlaNia.Resources.ControlTexts.ProjectDetailsControl_leaveProjectLabel;
			}
			base.Localize();
		}

		/// <summary>
		/// Tab indexes follow the designer order: 0 is cloud, 1 is SQLite, 2 is SQL Server. Only
		/// the cloud tab has an editable name; the other tabs show the name in a label.
		/// </summary>
		private void Initialize()
		{
			var textEditors = new List<TextEditor>();

			switch (WorkingKnownProject.ProjectType)
			{
				case ProjectType.DesktopCloud:
					_colorButtons.Add(cloudProjectColorBrownButton);
					_colorButtons.Add(cloudProjectColorBlueButton);
					_colorButtons.Add(cloudProjectColorYellowButton);
					_colorButtons.Add(cloudProjectColorGrayButton);
					_colorButtons.Add(cloudProjectColorRedButton);
					_colorButtons.Add(cloudProjectColorGreenButton);
					cloudProjectNameTextEditor.Text = WorkingKnownProject.Name;
					// The connection identifier is shown, and can be copied by double-click, only
					// when the GarretraInternal command-line flag is set.
					if (CommandLineArgs.GarretraInternal)
					{
						this.cloudProjectKeyLabel.Visible = true;
						this.cloudProjectKeyLabel.Text = WorkingKnownProject.ConnectionIdentifier;
					}
					cloudProjectDescriptionTextEditor.Text = WorkingKnownProject.Description;
					mainTabControl.SelectedTab = mainTabControl.Tabs[0];
					// The delete/leave link is shown only when some open project shell has the
					// same connection identifier as this cloud project.
					deleteProjectLabel.Visible = Program.ProjectShells.Any(projectShell => projectShell.Project.DesktopProjectConfiguration.ConnectionIdentifier == WorkingKnownProject.ConnectionIdentifier);
					textEditors.Add(cloudProjectNameTextEditor);
					textEditors.Add(cloudProjectDescriptionTextEditor);
					break;
				case ProjectType.DesktopSQLite:
					_colorButtons.Add(sqliteProjectColorBrownButton);
					_colorButtons.Add(sqliteProjectColorBlueButton);
					_colorButtons.Add(sqliteProjectColorYellowButton);
					_colorButtons.Add(sqliteProjectColorGrayButton);
					_colorButtons.Add(sqliteProjectColorRedButton);
					_colorButtons.Add(sqliteProjectColorGreenButton);
					sqliteProjectNameValueLabel.Text = WorkingKnownProject.Name;
					sqliteAttachmentsPathValueLabel.Text = WorkingKnownProject.AttachmentsPath;
					sqliteProjectFilePathValueLabel.Text = WorkingKnownProject.ConnectionIdentifier;
					sqliteProjectDescriptionTextEditor.Text = WorkingKnownProject.Description;
					mainTabControl.SelectedTab = mainTabControl.Tabs[1];
					deleteProjectLabel.Visible = false;
					break;
				case ProjectType.DesktopSqlServer:
					_colorButtons.Add(sqlserverProjectColorBrownButton);
					_colorButtons.Add(sqlserverProjectColorBlueButton);
					_colorButtons.Add(sqlserverProjectColorYellowButton);
					_colorButtons.Add(sqlserverProjectColorGrayButton);
					_colorButtons.Add(sqlserverProjectColorRedButton);
					_colorButtons.Add(sqlserverProjectColorGreenButton);
					sqlserverProjectNameValueLabel.Text = WorkingKnownProject.Name;
					sqlserverProjectDescriptionTextEditor.Text = WorkingKnownProject.Description;
					// The security text is chosen from IntegratedSecurity: the AD string when it
					// is true, the SQL Server user string when it is false.
					var builder = new CitaviSqlConnectionStringBuilder(WorkingKnownProject.ConnectionString);
					builder.Schema = WorkingKnownProject.Name;
					var securityMode = builder.IntegratedSecurity ? ZenlaNia.Resources.Strings.SQLServerSecurity_AD : ZenlaNia.Resources.Strings.SQLServerSecurity_SSU;
					sqlserverConnectionStringValueLabel.Text = string.Format(ZenlaNia.Resources.ControlTexts.ProjectDetailsControl_sqlserverConnectionStringValueLabel, builder.DataSource, builder.InitialCatalog, securityMode);
					// Lists only members whose role is Manager or higher; the list box sorts them
					// by itself.
					var members = ProjectMembers.Where(member => member.ProjectRoleType >= ZenlaNia.Azure.ProjectRoleType.Manager);
					sqlserverManagersListBox.Items.AddRange(members.ToArray());
					mainTabControl.SelectedTab = mainTabControl.Tabs[2];
					deleteProjectLabel.Visible = false;
					textEditors.Add(sqlserverProjectDescriptionTextEditor);
					break;
			}
			foreach (var button in _colorButtons)
			{
				// Each button's Tag names its color scheme, for example "Blue", and is parsed into
				// ColorSchemeIdentifier to pick the scheme's DarkDark color.
				var colorScheme = button.Tag.ToString().ParseEnum<ColorSchemeIdentifier>();
				var prop = ColorSchemes.GetColorScheme(colorScheme);
				button.BackColor = prop.DarkDark;
				button.FlatAppearance.BorderSize = 1;
				button.FlatAppearance.BorderColor = Color.Black;
				// The lifted comparison is false when ProjectRoleType is null, so an unknown role
				// leaves the buttons disabled.
				button.Enabled = ProjectRoleType >= ZenlaNia.Azure.ProjectRoleType.Manager;
			}
			// Editors collected above become read-only and gray for non-managers, matching the
			// early return in ApplyAsync.
			if (!ProjectRoleType.HasValue || ProjectRoleType.Value < ZenlaNia.Azure.ProjectRoleType.Manager)
			{
				textEditors.ForEach(control =>
				{
					control.ReadOnly = true;
					control.BackColor = KnownColors.LightGray;
				});
			}

			// Resets the borders Initialize just set on every button, so only the current scheme
			// keeps one.
			UpdateProjectColorButtons();
		}

		/// <summary>
		/// Marks the selected scheme by comparing each button's Tag string with the enum's name: a
		/// matching button gets a 1-pixel border, all others get none.
		/// </summary>
		private void UpdateProjectColorButtons()
		{
			foreach (var button in _colorButtons)
			{
				button.FlatAppearance.BorderSize = 0;
				if (button.Tag.ToString() == WorkingKnownProject.ColorSchemeIdentifier.ToString())
				{
					button.FlatAppearance.BorderSize = 1;
				}
			}
		}

		/// <summary>
		/// OK stays disabled while the working name is null or empty.
		/// </summary>
		protected override void UpdateGui()
		{
			okButton.Enabled = !string.IsNullOrEmpty(WorkingKnownProject.Name);

			base.UpdateGui();
		}

		private void RemoveMessageFilter()
		{
			if (!_messageFilterAdded) return;
			_messageFilterAdded = false;
			Application.RemoveMessageFilter(this);
		}

		#endregion

		#region Events

		/// <summary>
		/// Closes without copying anything to the original, because all edits live only in the
		/// clone.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void cloudProjectKeyLabel_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (!CommandLineArgs.GarretraInternal)
				return;
			Clipboard.SetText(WorkingKnownProject.ConnectionIdentifier);
		}

		/// <summary>
		/// Shared by all three description editors; whichever one raised the event writes its text
		/// into the working copy.
		/// </summary>
		private void descriptionTextEditor_TextChanged(object sender, EventArgs e)
		{
			if (sender == null) return;
			WorkingKnownProject.Description = ((TextEditor)sender).Text;
		}

		/// <summary>
		/// Only cloud projects can be deleted or left here. Owners must type the exact project
		/// name, which the validation handler checks with an ordinal string comparison; other roles
		/// confirm with Yes/No. Backing out of either prompt returns without closing. Once the
		/// operation has been attempted, the dialog closes whether it succeeded or not, and Deleted
		/// tells which.
		/// </summary>
		private async void deleteProjectLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (WorkingKnownProject.ProjectType != ProjectType.DesktopCloud) return;
			if (ProjectRoleType == ZenlaNia.Azure.ProjectRoleType.Owner)
			{
				using (var input = new InputBox(this))
				{
					input.Title = ZenlaNia.Resources.Strings.DeleteCloudProjectQuestion_Title;
					input.Description = String.Format(ZenlaNia.Resources.Strings.DeleteCloudProjectQuestion, WorkingKnownProject.Name);
					input.InputLabel = string.Empty;
					InputBoxValidateEventHandler hnd = (s) => { return s == WorkingKnownProject.Name; };
					if (input.ShowDialog(this, null, hnd) != DialogResult.OK) return;
				}
			}
			else
			{
				if (
					MessageBox.Show(this, String.Format(ZenlaNia.Resources.Strings.LeaveProjectMsgBox_Description, WorkingKnownProject.Name), ZenlaNia.Resources.Strings.LeaveProjectMsgBox_Title,
						MessageBoxButtons.YesNo) != DialogResult.Yes)
				{
					return;
				}
			}

			try
			{
				await GenericProgressDialog.RunTask(this.ParentForm, DeleteProjectAsync);
				Deleted = true;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				MessageBox.Show(ex.Message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			Close();
		}

		/// <summary>
		/// Clicking the button of the scheme already selected changes nothing; any other button
		/// stores its scheme in the working copy and moves the border highlight.
		/// </summary>
		private void knownColorButton_Click(object sender, EventArgs e)
		{
			var colorScheme = ((Button)sender).Tag.ToString().ParseEnum<ColorSchemeIdentifier>();
			if (colorScheme == WorkingKnownProject.ColorSchemeIdentifier) return;
			WorkingKnownProject.ColorSchemeIdentifier = colorScheme;
			UpdateProjectColorButtons();
		}

		/// <summary>
		/// A CitaviWebApiException returns before Close, so the dialog stays open after the cloud
		/// error dialog. Every other outcome, success or a handled error, closes it, and only
		/// success sets Result to OK.
		/// </summary>
		private async void okButton_Click(object sender, EventArgs e)
		{
			try
			{
				await GenericProgressDialog.RunTask(this.ParentForm, ApplyAsync);
				Result = DialogResult.OK;
			}
			catch (CitaviWebApiException exception)
			{
				Program.ShowCloudExceptionDialog(ParentForm, exception);
				return;
			}
			catch (NotConnectedToCloudException x)
			{
				Telemetry.TrackException(x, SeverityLevel.Verbose);
				MessageBox.Show(this, ZenlaNia.Resources.Strings.NoInternetConnection, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (SQLiteException sqe)
			{
				Telemetry.TrackException(sqe, SeverityLevel.Warning);
				MessageBox.Show(ParentForm, SQLiteExceptionUtility.GetExtendedMessage(sqe.ResultCode), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
				MessageBox.Show(ParentForm, String.Format(ZenlaNia.Resources.Strings.ProjectDetailsSaveError, ex.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			Close();
		}

		/// <summary>
		/// Used by the cloud name editor; keeping the working name current is also what UpdateGui
		/// relies on to enable OK.
		/// </summary>
		private void projectNameTextEditor_TextChanged(object sender, EventArgs e)
		{
			if (sender == null) return;
			WorkingKnownProject.Name = ((TextEditor)sender).Text;
		}
		
		/// <summary>
		/// Opens the attachments folder with the shell. An empty path returns quietly;
		/// DirectoryInfo resolves a relative path against the current directory before it is logged
		/// and started. Shell errors are reported in a message box.
		/// </summary>
		private void sqliteAttachmentsPathValueLabel_Click(object sender, EventArgs e)
		{
			if (sender == null) return;
			var dbFilePath = ((Label)sender).Text;
			try
			{
				if (String.IsNullOrEmpty(dbFilePath)) return;
				var dInfo = new DirectoryInfo(dbFilePath);
				var path = dInfo.FullName;

				Telemetry.TrackTrace("Open SqliteProject Attachmentsfolder " + path);
				Process.Start(path);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Opens the folder that contains the project database file, not the file itself; any error
		/// is logged as a warning and shown.
		/// </summary>
		private void sqliteProjectFilePathValueLabel_Click(object sender, EventArgs e)
		{
			if (sender == null) return;
			var dbFilePath = ((Label)sender).Text;
			try
			{
				var fileInfo = new FileInfo(dbFilePath);
				var path = fileInfo.Directory.FullName;

				Telemetry.TrackTrace("Open SqliteProject Folder " + path);
				Process.Start(path);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning);
				MessageBox.Show(exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		#region Designer

		/// <summary>
		/// Releases the designer component container before the base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the three tab pages, each with its own name, color and description controls, and
		/// wires every color button to knownColorButton_Click and every description editor to
		/// descriptionTextEditor_TextChanged. The order in which the tabs are added fixes the
		/// indexes that Initialize selects.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.cloudProjectTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.cloudProjectKeyLabel = new ZenlaNia.Controls.Label();
			this.cloudProjectNameTextEditor = new ZenlaNia.Controls.TextEditor();
			this.cloudProjectDescriptionTextEditor = new ZenlaNia.Controls.TextEditor();
			this.cloudProjectColorBrownButton = new System.Windows.Forms.Button();
			this.cloudProjectColorYellowButton = new System.Windows.Forms.Button();
			this.cloudProjectColorBlueButton = new System.Windows.Forms.Button();
			this.cloudProjectColorGreenButton = new System.Windows.Forms.Button();
			this.cloudProjectDescriptionLabel = new ZenlaNia.Controls.Label();
			this.cloudProjectColorRedButton = new System.Windows.Forms.Button();
			this.cloudProjectColorGrayButton = new System.Windows.Forms.Button();
			this.cloudProjectColorLabel = new ZenlaNia.Controls.Label();
			this.cloudProjectNameLabel = new ZenlaNia.Controls.Label();
			this.sqliteProjectTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.sqliteAttachmentsPathInfoLabel = new ZenlaNia.Controls.Label();
			this.sqliteAttachmentsPathValueLabel = new ZenlaNia.Controls.Label();
			this.sqliteAttachmentsPathLabel = new ZenlaNia.Controls.Label();
			this.sqliteProjectFilePathValueLabel = new ZenlaNia.Controls.Label();
			this.sqliteProjectFilePathLabel = new ZenlaNia.Controls.Label();
			this.sqliteProjectDescriptionTextEditor = new ZenlaNia.Controls.TextEditor();
			this.sqliteProjectColorBrownButton = new System.Windows.Forms.Button();
			this.sqliteProjectColorYellowButton = new System.Windows.Forms.Button();
			this.sqliteProjectColorBlueButton = new System.Windows.Forms.Button();
			this.sqliteProjectColorGreenButton = new System.Windows.Forms.Button();
			this.sqliteProjectDescriptionLabel = new ZenlaNia.Controls.Label();
			this.sqliteProjectColorRedButton = new System.Windows.Forms.Button();
			this.sqliteProjectColorGrayButton = new System.Windows.Forms.Button();
			this.sqliteProjectColorLabel = new ZenlaNia.Controls.Label();
			this.sqliteProjectNameValueLabel = new ZenlaNia.Controls.Label();
			this.sqliteProjectNameLabel = new ZenlaNia.Controls.Label();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.sqlserverProjectDescriptionTextEditor = new ZenlaNia.Controls.TextEditor();
			this.sqlserverProjectColorBrownButton = new System.Windows.Forms.Button();
			this.sqlserverProjectColorYellowButton = new System.Windows.Forms.Button();
			this.sqlserverProjectColorBlueButton = new System.Windows.Forms.Button();
			this.sqlserverProjectColorGreenButton = new System.Windows.Forms.Button();
			this.sqlserverProjectDescriptionLabel = new ZenlaNia.Controls.Label();
			this.sqlserverProjectColorRedButton = new System.Windows.Forms.Button();
			this.sqlserverProjectColorGrayButton = new System.Windows.Forms.Button();
			this.sqlserverProjectColorLabel = new ZenlaNia.Controls.Label();
			this.sqlserverManagersListBox = new System.Windows.Forms.ListBox();
			this.sqlserverManagersLabel = new ZenlaNia.Controls.Label();
			this.sqlserverConnectionStringLabel = new ZenlaNia.Controls.Label();
			this.sqlserverConnectionStringValueLabel = new ZenlaNia.Controls.Label();
			this.sqlserverProjectNameValueLabel = new ZenlaNia.Controls.Label();
			this.sqlserverProjectNameLabel = new ZenlaNia.Controls.Label();
			this.mainPanel = new ZenlaNia.Controls.PanelWithBorder();
			this.mainTabControl = new ZenlaNia.Controls.TabControl();
			this.deleteProjectLabel = new ZenlaNia.Controls.Label();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.cloudProjectTabPageControl.SuspendLayout();
			this.sqliteProjectTabPageControl.SuspendLayout();
			this.ultraTabPageControl1.SuspendLayout();
			this.mainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
			this.mainTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// cloudProjectTabPageControl
			// 
			this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectKeyLabel);
			this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectNameTextEditor);
			this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectDescriptionTextEditor);
			this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectColorBrownButton);
			this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectColorYellowButton);
			this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectColorBlueButton);
			this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectColorGreenButton);
			this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectDescriptionLabel);
			this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectColorRedButton);
			this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectColorGrayButton);
			this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectColorLabel);
			this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectNameLabel);
			this.cloudProjectTabPageControl.Location = new System.Drawing.Point(0, 0);
			this.cloudProjectTabPageControl.Margin = new System.Windows.Forms.Padding(0);
			this.cloudProjectTabPageControl.Name = "cloudProjectTabPageControl";
			this.cloudProjectTabPageControl.Size = new System.Drawing.Size(495, 274);
			// 
			// cloudProjectKeyLabel
			// 
			this.cloudProjectKeyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cloudProjectKeyLabel.AutoSize = false;
			this.cloudProjectKeyLabel.Location = new System.Drawing.Point(0, 239);
			this.cloudProjectKeyLabel.Name = "cloudProjectKeyLabel";
			this.cloudProjectKeyLabel.Size = new System.Drawing.Size(165, 32);
			this.cloudProjectKeyLabel.TabIndex = 10;
			this.cloudProjectKeyLabel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cloudProjectKeyLabel_MouseDoubleClick);
			// 
			// cloudProjectNameTextEditor
			// 
			this.cloudProjectNameTextEditor.AllowContextMenu = false;
			this.cloudProjectNameTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cloudProjectNameTextEditor.Location = new System.Drawing.Point(170, 0);
			this.cloudProjectNameTextEditor.Name = "cloudProjectNameTextEditor";
			this.cloudProjectNameTextEditor.Size = new System.Drawing.Size(325, 21);
			this.cloudProjectNameTextEditor.TabIndex = 0;
			this.cloudProjectNameTextEditor.TextChanged += new System.EventHandler(this.projectNameTextEditor_TextChanged);
			// 
			// cloudProjectDescriptionTextEditor
			// 
			this.cloudProjectDescriptionTextEditor.AllowContextMenu = false;
			this.cloudProjectDescriptionTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cloudProjectDescriptionTextEditor.Location = new System.Drawing.Point(170, 75);
			this.cloudProjectDescriptionTextEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.cloudProjectDescriptionTextEditor.Multiline = true;
			this.cloudProjectDescriptionTextEditor.Name = "cloudProjectDescriptionTextEditor";
			this.cloudProjectDescriptionTextEditor.Size = new System.Drawing.Size(325, 196);
			this.cloudProjectDescriptionTextEditor.TabIndex = 9;
			this.cloudProjectDescriptionTextEditor.TextChanged += new System.EventHandler(this.descriptionTextEditor_TextChanged);
			// 
			// cloudProjectColorBrownButton
			// 
			this.cloudProjectColorBrownButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(213)))), ((int)(((byte)(204)))));
			this.cloudProjectColorBrownButton.FlatAppearance.BorderSize = 0;
			this.cloudProjectColorBrownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cloudProjectColorBrownButton.Location = new System.Drawing.Point(171, 37);
			this.cloudProjectColorBrownButton.Name = "cloudProjectColorBrownButton";
			this.cloudProjectColorBrownButton.Size = new System.Drawing.Size(21, 21);
			this.cloudProjectColorBrownButton.TabIndex = 2;
			this.cloudProjectColorBrownButton.Tag = "Brown";
			this.cloudProjectColorBrownButton.UseVisualStyleBackColor = false;
			this.cloudProjectColorBrownButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// cloudProjectColorYellowButton
			// 
			this.cloudProjectColorYellowButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(220)))), ((int)(((byte)(184)))));
			this.cloudProjectColorYellowButton.FlatAppearance.BorderSize = 0;
			this.cloudProjectColorYellowButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cloudProjectColorYellowButton.Location = new System.Drawing.Point(252, 37);
			this.cloudProjectColorYellowButton.Name = "cloudProjectColorYellowButton";
			this.cloudProjectColorYellowButton.Size = new System.Drawing.Size(21, 21);
			this.cloudProjectColorYellowButton.TabIndex = 5;
			this.cloudProjectColorYellowButton.Tag = "Yellow";
			this.cloudProjectColorYellowButton.UseVisualStyleBackColor = false;
			this.cloudProjectColorYellowButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// cloudProjectColorBlueButton
			// 
			this.cloudProjectColorBlueButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
			this.cloudProjectColorBlueButton.FlatAppearance.BorderSize = 0;
			this.cloudProjectColorBlueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cloudProjectColorBlueButton.Location = new System.Drawing.Point(198, 37);
			this.cloudProjectColorBlueButton.Name = "cloudProjectColorBlueButton";
			this.cloudProjectColorBlueButton.Size = new System.Drawing.Size(21, 21);
			this.cloudProjectColorBlueButton.TabIndex = 3;
			this.cloudProjectColorBlueButton.Tag = "Blue";
			this.cloudProjectColorBlueButton.UseVisualStyleBackColor = false;
			this.cloudProjectColorBlueButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// cloudProjectColorGreenButton
			// 
			this.cloudProjectColorGreenButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(224)))), ((int)(((byte)(208)))));
			this.cloudProjectColorGreenButton.FlatAppearance.BorderSize = 0;
			this.cloudProjectColorGreenButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cloudProjectColorGreenButton.Location = new System.Drawing.Point(279, 37);
			this.cloudProjectColorGreenButton.Name = "cloudProjectColorGreenButton";
			this.cloudProjectColorGreenButton.Size = new System.Drawing.Size(21, 21);
			this.cloudProjectColorGreenButton.TabIndex = 6;
			this.cloudProjectColorGreenButton.Tag = "Green";
			this.cloudProjectColorGreenButton.UseVisualStyleBackColor = false;
			this.cloudProjectColorGreenButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// cloudProjectDescriptionLabel
			// 
			this.cloudProjectDescriptionLabel.Location = new System.Drawing.Point(0, 75);
			this.cloudProjectDescriptionLabel.Name = "cloudProjectDescriptionLabel";
			this.cloudProjectDescriptionLabel.Size = new System.Drawing.Size(75, 13);
			this.cloudProjectDescriptionLabel.TabIndex = 8;
			this.cloudProjectDescriptionLabel.Text = "Beschreibung:";
			// 
			// cloudProjectColorRedButton
			// 
			this.cloudProjectColorRedButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(204)))), ((int)(((byte)(209)))));
			this.cloudProjectColorRedButton.FlatAppearance.BorderSize = 0;
			this.cloudProjectColorRedButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cloudProjectColorRedButton.Location = new System.Drawing.Point(225, 37);
			this.cloudProjectColorRedButton.Name = "cloudProjectColorRedButton";
			this.cloudProjectColorRedButton.Size = new System.Drawing.Size(21, 21);
			this.cloudProjectColorRedButton.TabIndex = 4;
			this.cloudProjectColorRedButton.Tag = "Red";
			this.cloudProjectColorRedButton.UseVisualStyleBackColor = false;
			this.cloudProjectColorRedButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// cloudProjectColorGrayButton
			// 
			this.cloudProjectColorGrayButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(220)))), ((int)(((byte)(226)))));
			this.cloudProjectColorGrayButton.FlatAppearance.BorderSize = 0;
			this.cloudProjectColorGrayButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cloudProjectColorGrayButton.Location = new System.Drawing.Point(306, 37);
			this.cloudProjectColorGrayButton.Name = "cloudProjectColorGrayButton";
			this.cloudProjectColorGrayButton.Size = new System.Drawing.Size(21, 21);
			this.cloudProjectColorGrayButton.TabIndex = 7;
			this.cloudProjectColorGrayButton.Tag = "Gray";
			this.cloudProjectColorGrayButton.UseVisualStyleBackColor = false;
			this.cloudProjectColorGrayButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// cloudProjectColorLabel
			// 
			this.cloudProjectColorLabel.Location = new System.Drawing.Point(0, 40);
			this.cloudProjectColorLabel.Name = "cloudProjectColorLabel";
			this.cloudProjectColorLabel.Size = new System.Drawing.Size(37, 13);
			this.cloudProjectColorLabel.TabIndex = 1;
			this.cloudProjectColorLabel.Text = "Farbe:";
			// 
			// cloudProjectNameLabel
			// 
			this.cloudProjectNameLabel.Location = new System.Drawing.Point(0, 2);
			this.cloudProjectNameLabel.Name = "cloudProjectNameLabel";
			this.cloudProjectNameLabel.Size = new System.Drawing.Size(38, 13);
			this.cloudProjectNameLabel.TabIndex = 0;
			this.cloudProjectNameLabel.Text = "Name:";
			// 
			// sqliteProjectTabPageControl
			// 
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteAttachmentsPathInfoLabel);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteAttachmentsPathValueLabel);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteAttachmentsPathLabel);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectFilePathValueLabel);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectFilePathLabel);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectDescriptionTextEditor);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectColorBrownButton);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectColorYellowButton);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectColorBlueButton);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectColorGreenButton);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectDescriptionLabel);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectColorRedButton);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectColorGrayButton);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectColorLabel);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectNameValueLabel);
			this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectNameLabel);
			this.sqliteProjectTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
			this.sqliteProjectTabPageControl.Name = "sqliteProjectTabPageControl";
			this.sqliteProjectTabPageControl.Size = new System.Drawing.Size(495, 274);
			// 
			// sqliteAttachmentsPathInfoLabel
			// 
			this.sqliteAttachmentsPathInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.sqliteAttachmentsPathInfoLabel.AutoSize = false;
			this.sqliteAttachmentsPathInfoLabel.Location = new System.Drawing.Point(168, 110);
			this.sqliteAttachmentsPathInfoLabel.Name = "sqliteAttachmentsPathInfoLabel";
			this.sqliteAttachmentsPathInfoLabel.Size = new System.Drawing.Size(325, 47);
			this.sqliteAttachmentsPathInfoLabel.TabIndex = 6;
			this.sqliteAttachmentsPathInfoLabel.Text = "Hinweis: Sie können den Attachemntspfad ändern, wenn Sie das Projekt öffnen und Da" +
    "tei > Projekteigenschaften wählen.";
			// 
			// sqliteAttachmentsPathValueLabel
			// 
			this.sqliteAttachmentsPathValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.sqliteAttachmentsPathValueLabel.AutoSize = false;
			this.sqliteAttachmentsPathValueLabel.Location = new System.Drawing.Point(168, 70);
			this.sqliteAttachmentsPathValueLabel.Name = "sqliteAttachmentsPathValueLabel";
			this.sqliteAttachmentsPathValueLabel.Size = new System.Drawing.Size(325, 32);
			this.sqliteAttachmentsPathValueLabel.Style = ZenlaNia.Controls.LabelStyle.HyperLink;
			this.sqliteAttachmentsPathValueLabel.TabIndex = 5;
			this.sqliteAttachmentsPathValueLabel.TabStop = true;
			this.sqliteAttachmentsPathValueLabel.Text = "U:\\Citavi Daten\\Citavi Daten\\Citavi Daten\\Citavi Daten\\Citavi 5\\Projects\\29\\29.ctv5";
			this.sqliteAttachmentsPathValueLabel.Click += new System.EventHandler(this.sqliteAttachmentsPathValueLabel_Click);
			// 
			// sqliteAttachmentsPathLabel
			// 
			this.sqliteAttachmentsPathLabel.Location = new System.Drawing.Point(0, 70);
			this.sqliteAttachmentsPathLabel.Name = "sqliteAttachmentsPathLabel";
			this.sqliteAttachmentsPathLabel.Size = new System.Drawing.Size(69, 13);
			this.sqliteAttachmentsPathLabel.TabIndex = 4;
			this.sqliteAttachmentsPathLabel.Text = "Attachments:";
			// 
			// sqliteProjectFilePathValueLabel
			// 
			this.sqliteProjectFilePathValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.sqliteProjectFilePathValueLabel.AutoSize = false;
			this.sqliteProjectFilePathValueLabel.Location = new System.Drawing.Point(168, 30);
			this.sqliteProjectFilePathValueLabel.Name = "sqliteProjectFilePathValueLabel";
			this.sqliteProjectFilePathValueLabel.Size = new System.Drawing.Size(325, 32);
			this.sqliteProjectFilePathValueLabel.Style = ZenlaNia.Controls.LabelStyle.HyperLink;
			this.sqliteProjectFilePathValueLabel.TabIndex = 3;
			this.sqliteProjectFilePathValueLabel.TabStop = true;
			this.sqliteProjectFilePathValueLabel.Text = "U:\\Citavi Daten\\Citavi Daten\\Citavi Daten\\Citavi Daten\\Citavi 5\\Projects\\29\\29.ctv5";
			this.sqliteProjectFilePathValueLabel.Click += new System.EventHandler(this.sqliteProjectFilePathValueLabel_Click);
			// 
			// sqliteProjectFilePathLabel
			// 
			this.sqliteProjectFilePathLabel.Location = new System.Drawing.Point(0, 30);
			this.sqliteProjectFilePathLabel.Name = "sqliteProjectFilePathLabel";
			this.sqliteProjectFilePathLabel.Size = new System.Drawing.Size(32, 13);
			this.sqliteProjectFilePathLabel.TabIndex = 2;
			this.sqliteProjectFilePathLabel.Text = "Pfad:";
			// 
			// sqliteProjectDescriptionTextEditor
			// 
			this.sqliteProjectDescriptionTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.sqliteProjectDescriptionTextEditor.Location = new System.Drawing.Point(170, 200);
			this.sqliteProjectDescriptionTextEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.sqliteProjectDescriptionTextEditor.Multiline = true;
			this.sqliteProjectDescriptionTextEditor.Name = "sqliteProjectDescriptionTextEditor";
			this.sqliteProjectDescriptionTextEditor.Size = new System.Drawing.Size(325, 71);
			this.sqliteProjectDescriptionTextEditor.TabIndex = 15;
			this.sqliteProjectDescriptionTextEditor.TextChanged += new System.EventHandler(this.descriptionTextEditor_TextChanged);
			// 
			// sqliteProjectColorBrownButton
			// 
			this.sqliteProjectColorBrownButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(213)))), ((int)(((byte)(204)))));
			this.sqliteProjectColorBrownButton.FlatAppearance.BorderSize = 0;
			this.sqliteProjectColorBrownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sqliteProjectColorBrownButton.Location = new System.Drawing.Point(170, 170);
			this.sqliteProjectColorBrownButton.Name = "sqliteProjectColorBrownButton";
			this.sqliteProjectColorBrownButton.Size = new System.Drawing.Size(21, 21);
			this.sqliteProjectColorBrownButton.TabIndex = 8;
			this.sqliteProjectColorBrownButton.Tag = "Brown";
			this.sqliteProjectColorBrownButton.UseVisualStyleBackColor = false;
			this.sqliteProjectColorBrownButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// sqliteProjectColorYellowButton
			// 
			this.sqliteProjectColorYellowButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(220)))), ((int)(((byte)(184)))));
			this.sqliteProjectColorYellowButton.FlatAppearance.BorderSize = 0;
			this.sqliteProjectColorYellowButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sqliteProjectColorYellowButton.Location = new System.Drawing.Point(251, 170);
			this.sqliteProjectColorYellowButton.Name = "sqliteProjectColorYellowButton";
			this.sqliteProjectColorYellowButton.Size = new System.Drawing.Size(21, 21);
			this.sqliteProjectColorYellowButton.TabIndex = 11;
			this.sqliteProjectColorYellowButton.Tag = "Yellow";
			this.sqliteProjectColorYellowButton.UseVisualStyleBackColor = false;
			this.sqliteProjectColorYellowButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// sqliteProjectColorBlueButton
			// 
			this.sqliteProjectColorBlueButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
			this.sqliteProjectColorBlueButton.FlatAppearance.BorderSize = 0;
			this.sqliteProjectColorBlueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sqliteProjectColorBlueButton.Location = new System.Drawing.Point(197, 170);
			this.sqliteProjectColorBlueButton.Name = "sqliteProjectColorBlueButton";
			this.sqliteProjectColorBlueButton.Size = new System.Drawing.Size(21, 21);
			this.sqliteProjectColorBlueButton.TabIndex = 9;
			this.sqliteProjectColorBlueButton.Tag = "Blue";
			this.sqliteProjectColorBlueButton.UseVisualStyleBackColor = false;
			this.sqliteProjectColorBlueButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// sqliteProjectColorGreenButton
			// 
			this.sqliteProjectColorGreenButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(224)))), ((int)(((byte)(208)))));
			this.sqliteProjectColorGreenButton.FlatAppearance.BorderSize = 0;
			this.sqliteProjectColorGreenButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sqliteProjectColorGreenButton.Location = new System.Drawing.Point(278, 170);
			this.sqliteProjectColorGreenButton.Name = "sqliteProjectColorGreenButton";
			this.sqliteProjectColorGreenButton.Size = new System.Drawing.Size(21, 21);
			this.sqliteProjectColorGreenButton.TabIndex = 12;
			this.sqliteProjectColorGreenButton.Tag = "Green";
			this.sqliteProjectColorGreenButton.UseVisualStyleBackColor = false;
			this.sqliteProjectColorGreenButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// sqliteProjectDescriptionLabel
			// 
			this.sqliteProjectDescriptionLabel.Location = new System.Drawing.Point(0, 202);
			this.sqliteProjectDescriptionLabel.Name = "sqliteProjectDescriptionLabel";
			this.sqliteProjectDescriptionLabel.Size = new System.Drawing.Size(75, 13);
			this.sqliteProjectDescriptionLabel.TabIndex = 14;
			this.sqliteProjectDescriptionLabel.Text = "Beschreibung:";
			// 
			// sqliteProjectColorRedButton
			// 
			this.sqliteProjectColorRedButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(204)))), ((int)(((byte)(209)))));
			this.sqliteProjectColorRedButton.FlatAppearance.BorderSize = 0;
			this.sqliteProjectColorRedButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sqliteProjectColorRedButton.Location = new System.Drawing.Point(224, 170);
			this.sqliteProjectColorRedButton.Name = "sqliteProjectColorRedButton";
			this.sqliteProjectColorRedButton.Size = new System.Drawing.Size(21, 21);
			this.sqliteProjectColorRedButton.TabIndex = 10;
			this.sqliteProjectColorRedButton.Tag = "Red";
			this.sqliteProjectColorRedButton.UseVisualStyleBackColor = false;
			this.sqliteProjectColorRedButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// sqliteProjectColorGrayButton
			// 
			this.sqliteProjectColorGrayButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(220)))), ((int)(((byte)(226)))));
			this.sqliteProjectColorGrayButton.FlatAppearance.BorderSize = 0;
			this.sqliteProjectColorGrayButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sqliteProjectColorGrayButton.Location = new System.Drawing.Point(305, 170);
			this.sqliteProjectColorGrayButton.Name = "sqliteProjectColorGrayButton";
			this.sqliteProjectColorGrayButton.Size = new System.Drawing.Size(21, 21);
			this.sqliteProjectColorGrayButton.TabIndex = 13;
			this.sqliteProjectColorGrayButton.Tag = "Gray";
			this.sqliteProjectColorGrayButton.UseVisualStyleBackColor = false;
			this.sqliteProjectColorGrayButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// sqliteProjectColorLabel
			// 
			this.sqliteProjectColorLabel.Location = new System.Drawing.Point(0, 173);
			this.sqliteProjectColorLabel.Name = "sqliteProjectColorLabel";
			this.sqliteProjectColorLabel.Size = new System.Drawing.Size(37, 13);
			this.sqliteProjectColorLabel.TabIndex = 7;
			this.sqliteProjectColorLabel.Text = "Farbe:";
			// 
			// sqliteProjectNameValueLabel
			// 
			this.sqliteProjectNameValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.sqliteProjectNameValueLabel.AutoSize = false;
			this.sqliteProjectNameValueLabel.Location = new System.Drawing.Point(168, 2);
			this.sqliteProjectNameValueLabel.Name = "sqliteProjectNameValueLabel";
			this.sqliteProjectNameValueLabel.Size = new System.Drawing.Size(327, 15);
			this.sqliteProjectNameValueLabel.TabIndex = 1;
			this.sqliteProjectNameValueLabel.Text = "Beispielprojekt";
			// 
			// sqliteProjectNameLabel
			// 
			this.sqliteProjectNameLabel.Location = new System.Drawing.Point(0, 2);
			this.sqliteProjectNameLabel.Name = "sqliteProjectNameLabel";
			this.sqliteProjectNameLabel.Size = new System.Drawing.Size(38, 13);
			this.sqliteProjectNameLabel.TabIndex = 0;
			this.sqliteProjectNameLabel.Text = "Name:";
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.sqlserverProjectDescriptionTextEditor);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverProjectColorBrownButton);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverProjectColorYellowButton);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverProjectColorBlueButton);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverProjectColorGreenButton);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverProjectDescriptionLabel);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverProjectColorRedButton);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverProjectColorGrayButton);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverProjectColorLabel);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverManagersListBox);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverManagersLabel);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverConnectionStringLabel);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverConnectionStringValueLabel);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverProjectNameValueLabel);
			this.ultraTabPageControl1.Controls.Add(this.sqlserverProjectNameLabel);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(495, 274);
			// 
			// sqlserverProjectDescriptionTextEditor
			// 
			this.sqlserverProjectDescriptionTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.sqlserverProjectDescriptionTextEditor.Location = new System.Drawing.Point(170, 190);
			this.sqlserverProjectDescriptionTextEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.sqlserverProjectDescriptionTextEditor.Multiline = true;
			this.sqlserverProjectDescriptionTextEditor.Name = "sqlserverProjectDescriptionTextEditor";
			this.sqlserverProjectDescriptionTextEditor.Size = new System.Drawing.Size(325, 81);
			this.sqlserverProjectDescriptionTextEditor.TabIndex = 14;
			this.sqlserverProjectDescriptionTextEditor.TextChanged += new System.EventHandler(this.descriptionTextEditor_TextChanged);
			// 
			// sqlserverProjectColorBrownButton
			// 
			this.sqlserverProjectColorBrownButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(213)))), ((int)(((byte)(204)))));
			this.sqlserverProjectColorBrownButton.FlatAppearance.BorderSize = 0;
			this.sqlserverProjectColorBrownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sqlserverProjectColorBrownButton.Location = new System.Drawing.Point(170, 160);
			this.sqlserverProjectColorBrownButton.Name = "sqlserverProjectColorBrownButton";
			this.sqlserverProjectColorBrownButton.Size = new System.Drawing.Size(21, 21);
			this.sqlserverProjectColorBrownButton.TabIndex = 7;
			this.sqlserverProjectColorBrownButton.Tag = "Brown";
			this.sqlserverProjectColorBrownButton.UseVisualStyleBackColor = false;
			this.sqlserverProjectColorBrownButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// sqlserverProjectColorYellowButton
			// 
			this.sqlserverProjectColorYellowButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(220)))), ((int)(((byte)(184)))));
			this.sqlserverProjectColorYellowButton.FlatAppearance.BorderSize = 0;
			this.sqlserverProjectColorYellowButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sqlserverProjectColorYellowButton.Location = new System.Drawing.Point(251, 160);
			this.sqlserverProjectColorYellowButton.Name = "sqlserverProjectColorYellowButton";
			this.sqlserverProjectColorYellowButton.Size = new System.Drawing.Size(21, 21);
			this.sqlserverProjectColorYellowButton.TabIndex = 10;
			this.sqlserverProjectColorYellowButton.Tag = "Yellow";
			this.sqlserverProjectColorYellowButton.UseVisualStyleBackColor = false;
			this.sqlserverProjectColorYellowButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// sqlserverProjectColorBlueButton
			// 
			this.sqlserverProjectColorBlueButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
			this.sqlserverProjectColorBlueButton.FlatAppearance.BorderSize = 0;
			this.sqlserverProjectColorBlueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sqlserverProjectColorBlueButton.Location = new System.Drawing.Point(197, 160);
			this.sqlserverProjectColorBlueButton.Name = "sqlserverProjectColorBlueButton";
			this.sqlserverProjectColorBlueButton.Size = new System.Drawing.Size(21, 21);
			this.sqlserverProjectColorBlueButton.TabIndex = 8;
			this.sqlserverProjectColorBlueButton.Tag = "Blue";
			this.sqlserverProjectColorBlueButton.UseVisualStyleBackColor = false;
			this.sqlserverProjectColorBlueButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// sqlserverProjectColorGreenButton
			// 
			this.sqlserverProjectColorGreenButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(224)))), ((int)(((byte)(208)))));
			this.sqlserverProjectColorGreenButton.FlatAppearance.BorderSize = 0;
			this.sqlserverProjectColorGreenButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sqlserverProjectColorGreenButton.Location = new System.Drawing.Point(278, 160);
			this.sqlserverProjectColorGreenButton.Name = "sqlserverProjectColorGreenButton";
			this.sqlserverProjectColorGreenButton.Size = new System.Drawing.Size(21, 21);
			this.sqlserverProjectColorGreenButton.TabIndex = 11;
			this.sqlserverProjectColorGreenButton.Tag = "Green";
			this.sqlserverProjectColorGreenButton.UseVisualStyleBackColor = false;
			this.sqlserverProjectColorGreenButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// sqlserverProjectDescriptionLabel
			// 
			this.sqlserverProjectDescriptionLabel.Location = new System.Drawing.Point(0, 192);
			this.sqlserverProjectDescriptionLabel.Name = "sqlserverProjectDescriptionLabel";
			this.sqlserverProjectDescriptionLabel.Size = new System.Drawing.Size(75, 13);
			this.sqlserverProjectDescriptionLabel.TabIndex = 13;
			this.sqlserverProjectDescriptionLabel.Text = "Beschreibung:";
			// 
			// sqlserverProjectColorRedButton
			// 
			this.sqlserverProjectColorRedButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(204)))), ((int)(((byte)(209)))));
			this.sqlserverProjectColorRedButton.FlatAppearance.BorderSize = 0;
			this.sqlserverProjectColorRedButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sqlserverProjectColorRedButton.Location = new System.Drawing.Point(224, 160);
			this.sqlserverProjectColorRedButton.Name = "sqlserverProjectColorRedButton";
			this.sqlserverProjectColorRedButton.Size = new System.Drawing.Size(21, 21);
			this.sqlserverProjectColorRedButton.TabIndex = 9;
			this.sqlserverProjectColorRedButton.Tag = "Red";
			this.sqlserverProjectColorRedButton.UseVisualStyleBackColor = false;
			this.sqlserverProjectColorRedButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// sqlserverProjectColorGrayButton
			// 
			this.sqlserverProjectColorGrayButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(220)))), ((int)(((byte)(226)))));
			this.sqlserverProjectColorGrayButton.FlatAppearance.BorderSize = 0;
			this.sqlserverProjectColorGrayButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sqlserverProjectColorGrayButton.Location = new System.Drawing.Point(305, 160);
			this.sqlserverProjectColorGrayButton.Name = "sqlserverProjectColorGrayButton";
			this.sqlserverProjectColorGrayButton.Size = new System.Drawing.Size(21, 21);
			this.sqlserverProjectColorGrayButton.TabIndex = 12;
			this.sqlserverProjectColorGrayButton.Tag = "Gray";
			this.sqlserverProjectColorGrayButton.UseVisualStyleBackColor = false;
			this.sqlserverProjectColorGrayButton.Click += new System.EventHandler(this.knownColorButton_Click);
			// 
			// sqlserverProjectColorLabel
			// 
			this.sqlserverProjectColorLabel.Location = new System.Drawing.Point(0, 163);
			this.sqlserverProjectColorLabel.Name = "sqlserverProjectColorLabel";
			this.sqlserverProjectColorLabel.Size = new System.Drawing.Size(37, 13);
			this.sqlserverProjectColorLabel.TabIndex = 6;
			this.sqlserverProjectColorLabel.Text = "Farbe:";
			// 
			// sqlserverManagersListBox
			// 
			this.sqlserverManagersListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.sqlserverManagersListBox.FormattingEnabled = true;
			this.sqlserverManagersListBox.Location = new System.Drawing.Point(170, 88);
			this.sqlserverManagersListBox.Name = "sqlserverManagersListBox";
			this.sqlserverManagersListBox.Size = new System.Drawing.Size(325, 41);
			this.sqlserverManagersListBox.Sorted = true;
			this.sqlserverManagersListBox.TabIndex = 5;
			// 
			// sqlserverManagersLabel
			// 
			this.sqlserverManagersLabel.Location = new System.Drawing.Point(0, 88);
			this.sqlserverManagersLabel.Name = "sqlserverManagersLabel";
			this.sqlserverManagersLabel.Size = new System.Drawing.Size(57, 13);
			this.sqlserverManagersLabel.TabIndex = 4;
			this.sqlserverManagersLabel.Text = "Managers:";
			// 
			// sqlserverConnectionStringLabel
			// 
			this.sqlserverConnectionStringLabel.Location = new System.Drawing.Point(0, 31);
			this.sqlserverConnectionStringLabel.Name = "sqlserverConnectionStringLabel";
			this.sqlserverConnectionStringLabel.Size = new System.Drawing.Size(64, 13);
			this.sqlserverConnectionStringLabel.TabIndex = 2;
			this.sqlserverConnectionStringLabel.Text = "Verbindung:";
			// 
			// sqlserverConnectionStringValueLabel
			// 
			this.sqlserverConnectionStringValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.sqlserverConnectionStringValueLabel.AutoSize = false;
			this.sqlserverConnectionStringValueLabel.Location = new System.Drawing.Point(169, 31);
			this.sqlserverConnectionStringValueLabel.Name = "sqlserverConnectionStringValueLabel";
			this.sqlserverConnectionStringValueLabel.Size = new System.Drawing.Size(326, 52);
			this.sqlserverConnectionStringValueLabel.TabIndex = 3;
			this.sqlserverConnectionStringValueLabel.Text = "Server: localhost\r\nDatenbank: CitaviDb\r\nSicherheit: Windows AD";
			// 
			// sqlserverProjectNameValueLabel
			// 
			this.sqlserverProjectNameValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.sqlserverProjectNameValueLabel.AutoSize = false;
			this.sqlserverProjectNameValueLabel.Location = new System.Drawing.Point(169, 2);
			this.sqlserverProjectNameValueLabel.Name = "sqlserverProjectNameValueLabel";
			this.sqlserverProjectNameValueLabel.Size = new System.Drawing.Size(326, 15);
			this.sqlserverProjectNameValueLabel.TabIndex = 1;
			this.sqlserverProjectNameValueLabel.Text = "Demo SQLServer Project";
			// 
			// sqlserverProjectNameLabel
			// 
			this.sqlserverProjectNameLabel.Location = new System.Drawing.Point(0, 2);
			this.sqlserverProjectNameLabel.Name = "sqlserverProjectNameLabel";
			this.sqlserverProjectNameLabel.Size = new System.Drawing.Size(38, 13);
			this.sqlserverProjectNameLabel.TabIndex = 0;
			this.sqlserverProjectNameLabel.Text = "Name:";
			// 
			// mainPanel
			// 
			this.mainPanel.Controls.Add(this.mainTabControl);
			this.mainPanel.Controls.Add(this.deleteProjectLabel);
			this.mainPanel.Controls.Add(this.cancelledButton);
			this.mainPanel.Controls.Add(this.okButton);
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(0, 0);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Padding = new System.Windows.Forms.Padding(20);
			this.mainPanel.Size = new System.Drawing.Size(535, 331);
			this.mainPanel.TabIndex = 9;
			// 
			// mainTabControl
			// 
			this.mainTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
			this.mainTabControl.Controls.Add(this.cloudProjectTabPageControl);
			this.mainTabControl.Controls.Add(this.sqliteProjectTabPageControl);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
			this.mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.Location = new System.Drawing.Point(20, 20);
			this.mainTabControl.Margin = new System.Windows.Forms.Padding(0);
			this.mainTabControl.Name = "mainTabControl";
			this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.mainTabControl.Size = new System.Drawing.Size(495, 274);
			this.mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2005;
			this.mainTabControl.TabIndex = 0;
			ultraTab1.Key = "CloudProject";
			ultraTab1.TabPage = this.cloudProjectTabPageControl;
			ultraTab1.Text = "";
			ultraTab2.Key = "SqliteProject";
			ultraTab2.TabPage = this.sqliteProjectTabPageControl;
			ultraTab2.Text = "";
			ultraTab3.TabPage = this.ultraTabPageControl1;
			ultraTab3.Text = "SQLServer";
			this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
			// 
			// deleteProjectLabel
			// 
			this.deleteProjectLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.deleteProjectLabel.Location = new System.Drawing.Point(20, 303);
			this.deleteProjectLabel.Name = "deleteProjectLabel";
			this.deleteProjectLabel.Size = new System.Drawing.Size(97, 15);
			this.deleteProjectLabel.Style = ZenlaNia.Controls.LabelStyle.HyperLink;
			this.deleteProjectLabel.TabIndex = 2;
			this.deleteProjectLabel.TabStop = true;
			this.deleteProjectLabel.Text = "Projekt löschen...";
			this.deleteProjectLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.deleteProjectLabel_LinkClicked);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(430, 299);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 0;
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(339, 299);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(495, 274);
			// 
			// ProjectDetailsControl
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(535, 331);
			this.Controls.Add(this.mainPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ProjectDetailsControl";
			this.cloudProjectTabPageControl.ResumeLayout(false);
			this.cloudProjectTabPageControl.PerformLayout();
			this.sqliteProjectTabPageControl.ResumeLayout(false);
			this.sqliteProjectTabPageControl.PerformLayout();
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
			this.mainTabControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#endregion
	}
}
