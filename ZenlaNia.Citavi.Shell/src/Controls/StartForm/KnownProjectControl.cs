/*
 * A start-screen row for one known project: it shows the project's name and a type-and-colour
 * icon, raises Click when the user opens the project, and has a "more" button that loads project
 * details and then opens a ProjectDetailsControl popup beside the row. Initialize supplies the
 * project after construction. For projects other than the sample, Initialize subscribes to
 * KnownProject.PropertyChanged, which flags a change and redraws the icon; FetchProjectDetails
 * saves general settings once such a flag is set. A static flag shared by all rows freezes the
 * hover buttons while any details popup is open.
 */
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Net;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Button = System.Windows.Forms.Button;

namespace ZenlaNia.Citavi.Shell.Controls.StartForm
{
	internal class KnownProjectControl : CitaviUserControl
	{
		#region Fields

		internal static int PreferredHeigth = 45;

		/// <summary>
		/// Set by KnownProject_PropertyChanged and cleared by FetchProjectDetails just before it
		/// saves general settings, so a save happens only after a change was seen.
		/// </summary>
		bool _knownProjectChanged;
		ProjectDetailsControl _projectDetailsControl;
		/// <summary>
		/// Static, so it is shared by every row: while it is true, UpdateMenuButtons leaves the
		/// buttons of all rows as they are.
		/// </summary>
		static bool IsProjectDetailsControlOpen;
		/// <summary>
		/// Bounds of the drawn title text, computed in titleLabel_Paint; titleLabel_Click uses them
		/// to decide whether a click hit the name.
		/// </summary>
		Rectangle _titleRect;
		private ZenlaNia.Controls.Label titleLabel;
		private Panel mainPanel;
		private Button projectMembersButton;
		private Button moreButton;
		private Button iconButton;
		private System.ComponentModel.IContainer components = null;

		#endregion
		#region Contructors

		/// <summary>
		/// Replaces the designer images with scaled bitmaps before base.OnLoad, so Load handlers
		/// already see the scaled versions.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			moreButton.Cursor = KnownCursors.Hand;
			projectMembersButton.Cursor = KnownCursors.Hand;

			moreButton.BackgroundImage = Control2.ScaleBitmap(Properties.Resources.more_black) as Image;
			projectMembersButton.BackgroundImage = Control2.ScaleBitmap(Properties.Resources.Other_User) as Image;

			base.OnLoad(e);
		}

		/// <summary>
		/// Assigns this class's own Parent property, which hides Control.Parent, so the row is not
		/// added to any container here.
		/// </summary>
		public KnownProjectControl(KnownProjectControlCollection parent)
		{
			InitializeComponent();
			Parent = parent;
		}

		#endregion
		#region Properties

		internal bool AllowRemoveFromSettings { get; set; }
		/// <summary>
		/// True only for the sample-project row, which has no hover buttons, cannot be deleted and
		/// shows its label text.
		/// </summary>
		bool IsCommandControl { get; set; }
		internal KnownProject KnownProject { get; private set; }
		KnownProjectControlCollection Parent { get; set; }
		/// <summary>
		/// Stays null until FetchProjectDetails sets it; it is passed to the details popup.
		/// </summary>
		ProjectRoleType? ProjectRoleType { get; set; }
		/// <summary>
		/// Only the SQL Server branch of FetchProjectDetails fills this.
		/// </summary>
		IEnumerable<ContactInfo> ProjectMembers { get; set; }

		#endregion
		#region Events

		/// <summary>
		/// Hides Control.Click and carries the project that the user chose to open.
		/// </summary>
		public event EventHandler<KnownProject> Click;
		/// <summary>
		/// Raised after the details popup closes with its Deleted flag set.
		/// </summary>
		internal event EventHandler<KnownProject> Deleted;

		#endregion
		#region Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			// Unsubscribes from KnownProject.PropertyChanged so the project's event no longer
			// references this disposed control.
			if (disposing)
				Observe(false);
			base.Dispose(disposing);
		}

		/// <summary>
		/// Hides Control.Focus. Making this row the parent's active control drives the highlight
		/// colour chosen in titleLabel_Paint.
		/// </summary>
		public new void Focus()
		{
			Parent.ActiveControl = this;
			titleLabel.Focus();
		}

		internal void Initialize(KnownProject knownProject)
		{
			KnownProject = knownProject;
			AccessibleName = knownProject.Name;

			// The connection string "SampleProject" marks the built-in sample. It gets fixed text
			// and a blue SQLite icon, and its property changes are not observed.
			switch (knownProject.ConnectionString)
			{
				case "SampleProject":

					titleLabel.Text = ControlTexts.StartForm_SampleProject;
					iconButton.Image = Control2.ScaleBitmap(Properties.Resources.ProjectType_SQLite_Blue_32) as Image;
					IsCommandControl = true;
					break;

				default:
					Observe(true);
					UpdateProjectIcon();
					break;
			}

			titleLabel.LinkBehavior = CitaviLinkBehavior.NeverUnderline;
		}

		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			// Forwards the invalidation to titleLabel so its custom painting of underline,
			// highlight and buttons is redone.
			titleLabel.Invalidate();
			base.OnInvalidated(e);
		}

		/// <summary>
		/// Fills in the description and colour scheme of KnownProject, and depending on project
		/// type also the attachments path, name, members and ProjectRoleType. Each branch then
		/// saves general settings if PropertyChanged fired since the flag was last cleared.
		/// </summary>
		async Task FetchProjectDetails()
		{
			string projectKey;

			switch (KnownProject.ProjectType)
			{
				case ProjectType.DesktopSQLite:

					if (!System.IO.File.Exists(KnownProject.ConnectionString))
					{
						// A missing database file yields NotConfirmed and returns without loading
						// settings or saving.
						ProjectRoleType = ZenlaNia.Azure.ProjectRoleType.NotConfirmed;
						return;
					}

					var provider = new CitaviSettingsProvider(new SQLiteSettingsStore(KnownProject.ConnectionString, "ProjectSettings"), CitaviSettingsType.Project);
					var settings = new ProjectSettings(null, provider);
					await settings.LoadAsync();
					KnownProject.AttachmentsPath = settings.AttachmentsFolderPath;
					// Fallback: a "Citavi Attachments" folder next to the project file, e.g.
					// C:\P\A.ctv6 gives C:\P\Citavi Attachments.
					if (string.IsNullOrEmpty(KnownProject.AttachmentsPath))
						KnownProject.AttachmentsPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(KnownProject.ConnectionIdentifier), "Citavi Attachments");
					KnownProject.Description = settings.Description;
					KnownProject.ColorSchemeIdentifier = settings.ColorSchemeIdentifier;


					projectKey = KnownProject.ConnectionIdentifier;
					// Local file projects are always treated as Manager.
					ProjectRoleType = ZenlaNia.Azure.ProjectRoleType.Manager;

					if (_knownProjectChanged)
					{
						_knownProjectChanged = false;
						await Program.Engine.Settings.General.SaveAsync();
					}

					break;

				case ProjectType.DesktopCloud:

					var csBuilder = new CloudCSBuilder(KnownProject.ConnectionString);
					projectKey = csBuilder.Key;
					Newtonsoft.Json.Linq.JObject json;
					try
					{
						using (var client = CitaviWebApiClient.CreateProjectClient(projectKey, CitaviAccount.DataCenterShortName))
						{
							var response = await CitaviWebApiClient.GetFromCitaviApiAsync(client, "GetProjectDetails", true);
							json = await response.Content.ReadAsAsync<Newtonsoft.Json.Linq.JObject>();
						}
					}
					catch (Azure.CitaviWebApiException ex)
					{
						if (ex.StatusCode == HttpStatusCode.Gone)
						{
							// HTTP 410 Gone is turned into CloudProjectNotFoundException, for
							// which moreButton_Click offers removal; all other API errors are
							// rethrown to its CitaviWebApiException handler.
							throw new CloudProjectNotFoundException(projectKey);
						}
						else
							throw;
					}

					KnownProject.Description = json["Description"].ToString();
					// Parsed case-insensitively; a colour scheme name that does not parse falls
					// back to Blue.
					KnownProject.ColorSchemeIdentifier = json["ColorSchemeIdentifier"].ToString().TryParseEnum<ColorSchemeIdentifier>(out var kpcColor, true) ? kpcColor : ColorSchemeIdentifier.Blue;
					KnownProject.Name = json["ProjectName"].ToString();

					// The role is read only when "Confirmed" parses as a bool and is true; in
					// every other case it is NotConfirmed.
					if (bool.TryParse(json["Confirmed"].ToString(), out var confirmed))
					{
						if (confirmed)
						{
							ProjectRoleType = json["ProjectRoleType"].ToString().ParseEnum<Azure.ProjectRoleType>();
						}
						else
						{
							ProjectRoleType = Azure.ProjectRoleType.NotConfirmed;
						}
					}
					else
					{
						ProjectRoleType = Azure.ProjectRoleType.NotConfirmed;
					}

					if (_knownProjectChanged)
					{
						_knownProjectChanged = false;
						await Program.Engine.Settings.General.SaveAsync();
					}

					break;

				case ProjectType.DesktopSqlServer:

					// Starts from the engine's SQL Server connection string, with the schema set
					// to the project name.
					var builder = new Microsoft.Data.SqlClient.CitaviSqlConnectionStringBuilder(Program.Engine.SqlServerInfo.ConnectionString);
					builder.Schema = KnownProject.Name;
					var connectionString = builder.ToString(true, Microsoft.Data.SqlClient.PasswordHandling.Remove);
					var sqlServerProvider = new CitaviSettingsProvider(new SqlServerSettingsStore(connectionString, "ProjectSettings"), CitaviSettingsType.Project);
					var sqlServerSettings = new ProjectSettings(null, sqlServerProvider);
					await sqlServerSettings.LoadAsync();
					KnownProject.AttachmentsPath = sqlServerSettings.AttachmentsFolderPath;
					KnownProject.Description = sqlServerSettings.Description;
					KnownProject.ColorSchemeIdentifier = sqlServerSettings.ColorSchemeIdentifier;

					projectKey = KnownProject.ConnectionIdentifier;

					var contacts = new DesktopProjectContactCollection(KnownProject, Program.Engine);
					ProjectMembers = await contacts.LoadMembersAsync();

					var configuration = await DesktopProjectConfiguration.OpenAsync(Program.Engine, ProjectType.DesktopSqlServer, connectionString);
					ProjectRoleType = configuration.ProjectRoleType;

					if (_knownProjectChanged)
					{
						_knownProjectChanged = false;
						await Program.Engine.Settings.General.SaveAsync();
					}

					break;

				default:
					// Any other project type reaches the general Exception handler in
					// moreButton_Click, which shows the message.
					throw new ProjectTypeNotImplementedException();
			}
		}

		void Observe(bool start)
		{
			if (start)
				KnownProject.PropertyChanged += KnownProject_PropertyChanged;
			else
				KnownProject.PropertyChanged -= KnownProject_PropertyChanged;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Return triggers whichever button has focus, otherwise opens the project; the key is
			// always consumed.
			if (keyData == Keys.Return)
			{
				if (moreButton.Focused)
				{
					moreButton_Click(this, EventArgs.Empty);
				}
				else if (projectMembersButton.Focused)
				{
					projectMembersButton_Click(this, EventArgs.Empty);
				}
				else
				{
					Click?.Invoke(this, KnownProject);
				}
				
				return true;
			}
			else if (keyData == Keys.Delete && AllowRemoveFromSettings && !IsCommandControl)
			{
				Program.Engine.Settings.General.KnownProjects.Remove(KnownProject);
				var task = GenericProgressDialog.RunTask(this.ParentForm, Program.Engine.Settings.General.SaveAsync);
				Task.WaitAll(task);
				return true;
			}
			else
				return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Buttons show only while the pointer is over the row or focus is inside it. The members
		/// button is shown only for cloud projects that are logged in with network access. SQL
		/// Server projects without server info hide both buttons. Every other case shows only
		/// moreButton.
		/// </summary>
		void UpdateMenuButtons()
		{
			if (IsCommandControl) return;
			if (IsProjectDetailsControlOpen) return;

			if (this.ClientRectangle.Contains(PointToClient(Cursor.Position)) || this.ContainsFocus)
			{
				if (KnownProject.ProjectType == ProjectType.DesktopCloud && (!CitaviAccount.IsLoggedIn || !NetworkInformation.IsNetworkAvailable))
				{
						projectMembersButton.Visible = false;
						moreButton.Visible = false;
						return;
				}
				else
				if (KnownProject.ProjectType == ProjectType.DesktopCloud)
				{
					projectMembersButton.Visible = true;
					moreButton.Visible = true;
				}
				else if (KnownProject.ProjectType == ProjectType.DesktopSqlServer && Program.Engine.SqlServerInfo == null)
				{
					projectMembersButton.Visible = false;
					moreButton.Visible = false;
				}
				else
				{
					moreButton.Visible = true;
				}
			}
			else
			{
				projectMembersButton.Visible = false;
				moreButton.Visible = false;
			}
		}

		void UpdateProjectIcon()
		{
			// Builds the resource name from type and colour, e.g. DesktopSQLite with Blue gives
			// "ProjectType_SQLite_Blue_32". If no resource has that name, the background image
			// becomes null.
			iconButton.BackgroundImage = Properties.Resources.ResourceManager.GetObject($"ProjectType_{KnownProject.ProjectType.ToString().Replace("Desktop", string.Empty)}_{KnownProject.ColorSchemeIdentifier.ToString()}_32") as Image;
		}

		public override string ToString()
		{
			if (IsCommandControl)
				return titleLabel.Text;
			return KnownProject.Name;
		}

		#endregion
		#region Eventhandlers

		void Control_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Clicks == 2)
				Click?.Invoke(this, KnownProject);
		}

		/// <summary>
		/// Wired to both MouseEnter and MouseLeave of every part of the row; it re-evaluates the
		/// buttons against the current cursor position.
		/// </summary>
		void Control_MouseLeave(object sender, EventArgs e)
		{
			UpdateMenuButtons();
			titleLabel.Invalidate();
		}

		void KnownProject_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			_knownProjectChanged = true;
			UpdateProjectIcon();
			this.Refresh();
		}

		/// <summary>
		/// Sets the static flag before fetching so the hover buttons freeze. Every failure path
		/// clears it again; on success it stays set until the popup closes.
		/// </summary>
		private async void moreButton_Click(object sender, EventArgs e)
		{
			if (Parent == null) return;
			if (Program.StartForm == null) return;
			Parent.ActiveControl = this;
			IsProjectDetailsControlOpen = true;
			try
			{
				await GenericProgressDialog.RunTask(Program.StartForm, FetchProjectDetails);
			}
			catch (NotConnectedToCloudException x)
			{
				ZenlaNia.ApplicationInsights.Telemetry.TrackException(x, ZenlaNia.ApplicationInsights.SeverityLevel.Warning, exceptionFlow: ZenlaNia.ApplicationInsights.ExceptionFlow.HandledWithLogging);
				MessageBox.Show(this, Resources.Strings.NoInternetConnection, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				IsProjectDetailsControlOpen = false;
				return;
			}
			catch (CloudProjectNotFoundException x)
			{
				ZenlaNia.ApplicationInsights.Telemetry.TrackException(x, ZenlaNia.ApplicationInsights.SeverityLevel.Warning, exceptionFlow: ZenlaNia.ApplicationInsights.ExceptionFlow.HandledWithLogging);
				if (MessageBox.Show(this, Resources.Strings.CloudProjectCouldNotBeFound_RemoveFromKnownProjects, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
				{
					Program.Engine.Settings.General.KnownProjects.Remove(KnownProject);
				}
				IsProjectDetailsControlOpen = false;
				return;
			}
			catch (CitaviWebApiException exception)
			{
				Program.ShowCloudExceptionDialog(this.ParentForm, exception);
				IsProjectDetailsControlOpen = false;
				return;
			}
			catch (Exception ignored)
			{
				MessageBox.Show(ignored.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				IsProjectDetailsControlOpen = false;
				return;
			}

			_projectDetailsControl = new ProjectDetailsControl(KnownProject, ProjectRoleType, ProjectMembers, ParentForm);

			// Reads Deleted before the awaited save, and saves only when the popup's result is OK.
			_projectDetailsControl.FormClosed += async (s, e2) =>
			{
				IsProjectDetailsControlOpen = false;
				Control_MouseLeave(s, e2);
				var deleted = _projectDetailsControl.Deleted;
				if (_projectDetailsControl.Result == DialogResult.OK)
				{
					await Program.Engine.Settings.General.SaveAsync();
					UpdateProjectIcon();
					this.Refresh();
				}
				if (deleted)
					Deleted?.Invoke(this, KnownProject);
				_projectDetailsControl = null;
			};

			_projectDetailsControl.CreateControl();
			_projectDetailsControl.StartPosition = FormStartPosition.Manual;
			// Places the popup directly below the row, with its left edge lined up with
			// moreButton, converted to screen coordinates through Parent.Panel.
			var startLocation = Parent.Panel.PointToScreen(new Point(this.Location.X + this.Width - this.Padding.Right - moreButton.Width, this.Location.Y + this.Height));

			var workingArea = Screen.GetWorkingArea(this);

			// Flips the popup above the row when it would pass the working area plus a scaled
			// 102-pixel margin. E.g. with height 1040, Y 900 and a popup of 200: 900+200+102 >
			// 1040, so Y becomes 900-200-40 = 660.
			if (workingArea.Height < startLocation.Y + _projectDetailsControl.Height + Control2.ScaleY(102))
				startLocation.Y -= _projectDetailsControl.Height + this.Height;

			// A popup wider than the row that would pass the right edge is shifted left by the
			// width difference.
			if (workingArea.Width < startLocation.X + _projectDetailsControl.Width + Control2.ScaleX(102) && _projectDetailsControl.Width > this.Width)
				startLocation.X -= (_projectDetailsControl.Width - this.Width);

			_projectDetailsControl.Location = startLocation;
			_projectDetailsControl.Show(this.ParentForm);
		}

		private void projectMembersButton_Click(object sender, EventArgs e)
		{
			Parent.ActiveControl = this;
			// A modal members dialog, disposed once it closes.
			using (var CPMD = new CloudProjectMembersDialog(ParentForm, KnownProject))
			{
				CPMD.StartPosition = FormStartPosition.CenterParent;
				CPMD.ShowDialog(this.ParentForm);
			}
		}

		void titleLabel_Paint(object sender, PaintEventArgs e)
		{
			if (!IsCommandControl)
			{
				// TextRenderer treats & as a mnemonic prefix, so it is doubled: "A & B" is drawn
				// as "A & B".
				var title = KnownProject.Name.Replace("&", "&&");
				var size = TextRenderer.MeasureText(e.Graphics, title, titleLabel.Font);
				TextRenderer.DrawText(e.Graphics, title, titleLabel.Font, titleLabel.ClientRectangle, titleLabel.ForeColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);

				// The width comes from the measured text, not the label, so clicks right of the
				// name do not open the project.
				_titleRect = new Rectangle(titleLabel.Location.X, titleLabel.Location.Y, size.Width, titleLabel.Height + Control2.ScaleY(2));

				if (_titleRect.Contains(PointToClient(Cursor.Position)))
				{
					// The hover underline sits two scaled pixels below the text, inset 4 pixels on
					// the left and 3 on the right.
					var p1 = new Point(ZenlaNia.Controls.Control2.ScaleX(4), size.Height + Control2.ScaleY(2));
					var p2 = new Point(size.Width - ZenlaNia.Controls.Control2.ScaleX(3), size.Height + Control2.ScaleY(2));
					e.Graphics.DrawLine(KnownPens.DarkDarkBlue, p1, p2);
					Cursor = KnownCursors.Hand;
				}
				else
				{
					Cursor = Cursors.Default;
				}

				if (Parent.ActiveControl == this)
					BackColor = ZenlaNia.Drawing.ColorSchemes.Blue.Light;
				else
					BackColor = KnownColors.White;

				// The icon button's flat colours follow the row background so it blends in whether
				// the row is highlighted or not.
				iconButton.FlatAppearance.BorderColor = BackColor;
				iconButton.FlatAppearance.CheckedBackColor = BackColor;
				iconButton.FlatAppearance.MouseDownBackColor = BackColor;
				iconButton.FlatAppearance.MouseOverBackColor = BackColor;

				UpdateMenuButtons();
			}
			else
			{
				Cursor = KnownCursors.Hand;
			}
		}

		void titleLabel_Click(object sender, EventArgs e)
		{
			// A right-click opens the details popup when moreButton is visible. The sample row
			// opens on any click; other rows open only on a click within the title text or on the
			// icon.
			if (e is MouseEventArgs mouseEvent && mouseEvent.Button == MouseButtons.Right && moreButton.Visible)
			{
				moreButton_Click(sender, e);
			}
			else if (IsCommandControl)
			{
				Click?.Invoke(this, KnownProject);
			}
			else
			{
				Parent.ActiveControl = this;
				System.Drawing.Point clickPos = this.PointToClient(System.Windows.Forms.Cursor.Position);

				if (_titleRect.Contains(clickPos) || sender == iconButton)
					Click?.Invoke(this, KnownProject);
			}
		}

		void titleLabel_MouseHover(object sender, EventArgs e)
		{
			titleLabel.Invalidate();
		}

		void titleLabel_DoubleClick(object sender, EventArgs e)
		{
			Click?.Invoke(this, KnownProject);
		}
		#endregion

		private void InitializeComponent()
		{
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.iconButton = new System.Windows.Forms.Button();
			this.moreButton = new System.Windows.Forms.Button();
			this.projectMembersButton = new System.Windows.Forms.Button();
			this.mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.titleLabel.AutoSize = false;
			this.titleLabel.Location = new System.Drawing.Point(46, 1);
			this.titleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(265, 28);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.H3;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.titleLabel.Click += new System.EventHandler(this.titleLabel_Click);
			this.titleLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.titleLabel_Paint);
			this.titleLabel.DoubleClick += new System.EventHandler(this.titleLabel_DoubleClick);
			this.titleLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			this.titleLabel.MouseEnter += new System.EventHandler(this.Control_MouseLeave);
			this.titleLabel.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
			this.titleLabel.MouseHover += new System.EventHandler(this.titleLabel_MouseHover);
			this.titleLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.titleLabel_MouseHover);
			// 
			// mainPanel
			// 
			this.mainPanel.Controls.Add(this.iconButton);
			this.mainPanel.Controls.Add(this.moreButton);
			this.mainPanel.Controls.Add(this.projectMembersButton);
			this.mainPanel.Controls.Add(this.titleLabel);
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(0, 5);
			this.mainPanel.Margin = new System.Windows.Forms.Padding(0);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(382, 30);
			this.mainPanel.TabIndex = 4;
			this.mainPanel.Click += new System.EventHandler(this.titleLabel_Click);
			this.mainPanel.MouseEnter += new System.EventHandler(this.Control_MouseLeave);
			this.mainPanel.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
			// 
			// iconButton
			// 
			this.iconButton.BackColor = System.Drawing.Color.Transparent;
			this.iconButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.iconButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.iconButton.FlatAppearance.BorderSize = 0;
			this.iconButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
			this.iconButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
			this.iconButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.iconButton.Location = new System.Drawing.Point(3, 2);
			this.iconButton.Margin = new System.Windows.Forms.Padding(0);
			this.iconButton.Name = "iconButton";
			this.iconButton.Size = new System.Drawing.Size(26, 26);
			this.iconButton.TabIndex = 3;
			this.iconButton.TabStop = false;
			this.iconButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.iconButton.UseVisualStyleBackColor = false;
			this.iconButton.Click += new System.EventHandler(this.titleLabel_Click);
			// 
			// moreButton
			// 
			this.moreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.moreButton.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.more_black;
			this.moreButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.moreButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.moreButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.moreButton.FlatAppearance.BorderSize = 0;
			this.moreButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.moreButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.moreButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.moreButton.Location = new System.Drawing.Point(353, 1);
			this.moreButton.Name = "moreButton";
			this.moreButton.Size = new System.Drawing.Size(28, 28);
			this.moreButton.TabIndex = 2;
			this.moreButton.UseVisualStyleBackColor = true;
			this.moreButton.Visible = false;
			this.moreButton.Click += new System.EventHandler(this.moreButton_Click);
			this.moreButton.MouseEnter += new System.EventHandler(this.Control_MouseLeave);
			this.moreButton.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
			// 
			// projectMembersButton
			// 
			this.projectMembersButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.projectMembersButton.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.Other_User;
			this.projectMembersButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.projectMembersButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.projectMembersButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.projectMembersButton.FlatAppearance.BorderSize = 0;
			this.projectMembersButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.projectMembersButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.projectMembersButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.projectMembersButton.Location = new System.Drawing.Point(322, 1);
			this.projectMembersButton.Margin = new System.Windows.Forms.Padding(0);
			this.projectMembersButton.Name = "projectMembersButton";
			this.projectMembersButton.Size = new System.Drawing.Size(28, 28);
			this.projectMembersButton.TabIndex = 1;
			this.projectMembersButton.UseVisualStyleBackColor = true;
			this.projectMembersButton.Visible = false;
			this.projectMembersButton.Click += new System.EventHandler(this.projectMembersButton_Click);
			this.projectMembersButton.MouseEnter += new System.EventHandler(this.Control_MouseLeave);
			this.projectMembersButton.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
			// 
			// KnownProjectControl
			// 
			this.Controls.Add(this.mainPanel);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "KnownProjectControl";
			this.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
			this.Size = new System.Drawing.Size(382, 40);
			this.MouseEnter += new System.EventHandler(this.Control_MouseLeave);
			this.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
			this.mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
