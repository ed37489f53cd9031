/*
 * Shows the members of a cloud project in a grid. Users at Manager role or above also get a panel
 * to invite people by email, change roles, remove members and resend invitations. Each constructor
 * sets either KnownProject or Project, and InitializeAsync and Localize branch on which one was
 * set. LoadAsync runs InitializeAsync under a progress dialog, which loads Contacts, copies its
 * members into the bound Members list, records the current user's role and subscribes to
 * ProjectMembersChanged; LoadAsync then sizes the form for that role and binds the grid. After
 * loading, Members changes only in ProjectMembersChanged, while the action handlers send their
 * requests through Contacts.
 */
using Infragistics.Win.UltraWinGrid;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public class CloudProjectMembersDialog : FormBase
    {
        #region Properties

        /// <summary>
        /// Either the Project's own contact collection or a new one built for the KnownProject. It
        /// stays null until InitializeAsync runs, and every cloud request in the handlers goes
        /// through it.
        /// </summary>
        private DesktopProjectContactCollection Contacts;
        /// <summary>
        /// Bound to the grid in LoadAsync, so each Add or Remove on this list shows up as a grid
        /// row without rebinding.
        /// </summary>
        private readonly BindingList<ContactInfo> Members = new BindingList<ContactInfo>();
        /// <summary>
        /// The current user's role, read once in InitializeAsync. Anything below Manager hides the
        /// admin panel and changes the window title.
        /// </summary>
        private ProjectRoleType ProjectRoleType;

        #endregion Properties

        #region Controls

        private ZenlaNia.Controls.Label projectMembersTitleLabel;
        private ZenlaNia.Controls.UltraGrid mainUltraGrid;
        private ZenlaNia.Controls.Button removeMemberButton;
        private ZenlaNia.Controls.Button changeProjectRoleButton;
        private ZenlaNia.Controls.Label inviteProjectMemberTitleLabel;
        private ZenlaNia.Controls.Label projectRoleLabel;
        private ZenlaNia.Controls.TextEditor projectRoleTextEditor;
        private ZenlaNia.Controls.TextEditor inviteProjectMemberTextEditor;
        private ZenlaNia.Controls.Button inviteProjectMemberButton;
        private ZenlaNia.Controls.Label inviteProjectMemberInfoLabel;
        private ZenlaNia.Controls.Label resendInvitationEmailLabel;
        private System.Windows.Forms.Panel adminPanel;
        private ZenlaNia.Controls.Label inviteUsersRemainingDescriptionLengthLabel;
        private ZenlaNia.Controls.Label inviteUsersDescriptionLabel;
        private ZenlaNia.Controls.TextEditor inviteUsersDescriptionEditor;

        #endregion Controls

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The role drop-down lists the ProjectRoleType values except ProjectContact. Index 1
            // then selects the second of the remaining entries as the default invitation role.
            projectRoleTextEditor.SetListItemsFromEnum(typeof(ProjectRoleType), false, new Enum[] { ProjectRoleType.ProjectContact });
            projectRoleTextEditor.SelectedIndex = 1;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so Escape reaches the form even while a
            // child control has focus. Marking it handled stops it from also being processed by
            // that control.
            if (e.KeyChar == (char)27)
            {
                e.Handled = true;
                Close();
            }
            base.OnKeyPress(e);
        }

        #endregion Overrides
        #region Constructors

        /// <summary>
        /// Exactly one of KnownProject and Project is set per instance; the other stays null.
        /// </summary>
        internal CloudProjectMembersDialog(Form dialogOwner, KnownProject project) : this(dialogOwner) => KnownProject = project;
        internal CloudProjectMembersDialog(Form dialogOwner, Project project) : this(dialogOwner) => Project = project;

        private CloudProjectMembersDialog(Form dialogOwner) : base(dialogOwner) => InitializeComponent();

        #endregion Constructors

        #region Methods

        protected override bool IsLoadedAsynchronously => true;
        private KnownProject KnownProject { get; set; }
        private Project Project { get; set; }
        /// <summary>
        /// Lazy query that re-reads the grid selection on every enumeration. It is enumerated
        /// several times per handler, and each pass sees the selection as it is at that moment.
        /// </summary>
        private IEnumerable<ContactInfo> SelectedContacts => mainUltraGrid.Rows.Where(row => row.Selected).Select(row => row.GetSourceItem<ContactInfo>());

        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainUltraGrid.ChangeColorScheme(colorScheme);
            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// Project takes precedence: when it is set, its existing Contacts are reused; otherwise a
        /// collection is built from the KnownProject and the engine.
        /// </summary>
        private async Task InitializeAsync()
        {
            if (Project != null)
                Contacts = Project.Contacts;
            else
                Contacts = new(KnownProject, Program.Engine);

            // Must finish before GetCurrentContact, whose role is read on the next line.
            await Contacts.InitializeAsync();

            // A current contact without a role is treated as the project not being found.
            // LoadAsync catches this exception and may offer to forget the known project.
            if (!Contacts.GetCurrentContact().ProjectRoleType.HasValue)
                throw new CloudProjectNotFoundException(KnownProject.ConnectionIdentifier);

            Members.AddRange(Contacts.GetMembers());
            ProjectRoleType = Contacts.GetCurrentContact().ProjectRoleType.Value;
            // Subscribing after the initial copy means later invites, joins and removals reach
            // Members only through this handler.
            Contacts.ProjectMembersChanged += ProjectMembersChanged;
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, projectMembersTitleLabel, removeMemberButton, changeProjectRoleButton, resendInvitationEmailLabel, inviteProjectMemberTitleLabel, projectRoleLabel, inviteProjectMemberInfoLabel, inviteProjectMemberButton, inviteUsersDescriptionLabel);

            // Column indexes follow the order the columns were added in InitializeComponent:
            // FullName, Email, ProjectRoleName, ConfirmedText.
            mainUltraGrid.DisplayLayout.Bands[0].Columns[0].Header.Caption = ControlTexts.CloudProjectMembersDialog_Grid_Name;
            mainUltraGrid.DisplayLayout.Bands[0].Columns[1].Header.Caption = ControlTexts.CloudProjectMembersDialog_Grid_Email;
            mainUltraGrid.DisplayLayout.Bands[0].Columns[2].Header.Caption = ControlTexts.CloudProjectMembersDialog_Grid_ProjectRole;
            mainUltraGrid.DisplayLayout.Bands[0].Columns[3].Header.Caption = ControlTexts.CloudProjectMembersDialog_Grid_Confirmed;
            // Rewrites the designer's placeholder with the localized format. With an empty editor
            // and MaxLength 160 it shows 160.
            UpdateRemainingDescriptionLength();

            base.Localize();

            // Members below Manager see only the list, so the window title takes the list's
            // title text.
            if (ProjectRoleType < ProjectRoleType.Manager)
                Text = projectMembersTitleLabel.Text;

            // A KnownProject carries its own scheme identifier. Otherwise the current scheme is
            // re-applied through the override, so the grid picks it up as well.
            if (KnownProject is not null)
                ColorScheme = ColorSchemes.GetColorScheme(KnownProject.ColorSchemeIdentifier);
            else
                ChangeColorScheme(ColorScheme);

            // The window icon follows whichever scheme was just chosen.
            Icon = ColorSchemeUtility.GetIcon(ColorScheme.Identifier, false);
        }

        protected override async Task LoadAsync()
        {
            // Every failure here closes the dialog before the layout and grid binding below run.
            try
            {
                await GenericProgressDialog.RunTask(this, InitializeAsync);
            }
            catch (CloudProjectNotFoundException)
            {
                // Only a KnownProject can be dropped from the settings list; a dialog opened for a
                // Project just closes.
                if (Project == null)
                {
                    if (MessageBox.Show(this, Strings.CloudProjectCouldNotBeFound_RemoveFromKnownProjects, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        Program.Engine.Settings.General.KnownProjects.Remove(KnownProject);
                }

                Close();
                return;
            }
            catch (CitaviWebApiException x)
            {
                Program.ShowCloudExceptionDialog(this, x);
                Close();
                return;
            }
            catch (Exception ignored)
            {
                MessageBox.Show(ignored.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            // The minimum size is lowered first so the height reduction is not clamped by it. With
            // the designer sizes, 700 − 396 gives 304. The grid is undocked while the panel is
            // hidden and the form shrinks, then docked to Fill inside a scaled 20-pixel padding so
            // it takes over the freed space.
            if (ProjectRoleType < ProjectRoleType.Manager)
            {
                MinimumSize = new(MinimumSize.Width, MinimumSize.Height - adminPanel.Height);
                mainUltraGrid.Dock = DockStyle.None;
                adminPanel.Visible = false;
                Height = Height - adminPanel.Height;
                Padding = new(Control2.ScaleX(20));
                mainUltraGrid.Dock = DockStyle.Fill;
            }
            else
                adminPanel.Visible = true;

            // Bound only after a successful load, so the grid never shows a partial member list.
            mainUltraGrid.SetDataBinding(Members, null, true);
            mainUltraGrid.PerformAction(UltraGridAction.AutoSizeColumns);
            Opacity = 100;
        }

        /// <summary>
        /// Without Manager rights all actions are disabled. With an empty member list the button
        /// states are left as they were. Remove is blocked when any selected row is a
        /// ProjectContact, and role change follows the same rule. The resend link appears only when
        /// every selected contact still has a pending invitation, and its visibility is not changed
        /// when nothing is selected.
        /// </summary>
        protected override void UpdateGui()
        {
            var validProjectRole = ValidateProjectRole();
            if (!validProjectRole)
            {
                changeProjectRoleButton.Enabled = false;
                inviteProjectMemberButton.Enabled = false;
                removeMemberButton.Enabled = false;
                resendInvitationEmailLabel.Visible = false;
            }
            else
            {
                if (Members.Count > 0)
                {
                    if (SelectedContacts.Any())
                    {
                        removeMemberButton.Enabled = !SelectedContacts.Any(c => c.ProjectRoleType == ProjectRoleType.ProjectContact);
                        resendInvitationEmailLabel.Visible = SelectedContacts.All(contact => contact.InvitationPending);
                    }
                    else
                        removeMemberButton.Enabled = false;

                    changeProjectRoleButton.Enabled = removeMemberButton.Enabled;
                    inviteProjectMemberButton.Enabled = inviteProjectMemberTextEditor.Text.Length > 0;
                }
            }
            base.UpdateGui();
        }


        private void UpdateRemainingDescriptionLength()
        {
            var length = inviteUsersDescriptionEditor.Text.Length;
            // Remaining = MaxLength − current length. For example, 40 characters typed against 160
            // shows 120.
            inviteUsersRemainingDescriptionLengthLabel.Text = Strings.RemainingLettersTextFormat.FormatString(inviteUsersDescriptionEditor.MaxLength - length);
        }

        private bool ValidateProjectRole()
        {
            // For a Project the role comes from its desktop configuration; otherwise it comes from
            // the role captured in InitializeAsync.
            return Project is null ?
                ProjectRoleType >= ProjectRoleType.Manager :
                Project.DesktopProjectConfiguration.ProjectRoleType >= ProjectRoleType.Manager;
        }

        private async void changeProjectRoleButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Validate())
                    return;

                if (!SelectedContacts.Any())
                    return;

                var projectRole = ProjectRoleType.Author;
                // The role of the first selected contact is disabled in the picker, so choosing it
                // again is not offered.
                var firstSelectedProjectRoleType = SelectedContacts.Select(i => i.ProjectRoleType).First();
                using (var dialog = new CloudChangeProjectRoleDialog(this))
                {
                    dialog.DisableProjectRole(firstSelectedProjectRoleType.Value);

                    if (dialog.ShowDialog(this) != DialogResult.OK) return;
                    projectRole = (ProjectRoleType)dialog.SelectedRadioButtonTag;
                }

                // Check if all projectRoles are same
                if (SelectedContacts.All(i => i.ProjectRoleType == projectRole)) return;

                // Sends the new role together with each selected contact's ProjectRoleKey under a
                // progress dialog.
                var changes = await GenericProgressDialog.RunTask(this, Contacts.ChangeCloudProjectRoles, projectRole, SelectedContacts.Select(contact => contact.ProjectRoleKey));
            }
            catch (CitaviWebApiException exception)
            {
                Program.ShowCloudExceptionDialog(this, exception);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private async void inviteProjectMemberButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Validate())
                    return;

                // Input of only whitespace is ignored without a message.
                if (string.IsNullOrEmpty(inviteProjectMemberTextEditor.Text.Trim()))
                    return;

                // When no address can be extracted, the whole input is echoed back in the warning.
                var emails = RegexUtility.GetEmailsFromString(inviteProjectMemberTextEditor.Text);

                if (!emails.Any())
                {
                    MessageBox.Show(string.Format(Strings.EmailAddressesNotValid, inviteProjectMemberTextEditor.Text), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Addresses that fail IsValidEmail are trimmed, blank ones dropped, and ß replaced
                // with ss for display. The query is deferred and only runs at the Any check below.
                var invalid = emails
                    .Where(email => !email.IsValidEmail())
                    .Select(email => new { email, em = email.Trim() })
                    .Where(entry => !string.IsNullOrEmpty(entry.em))
                    .Select(entry => entry.em.Replace("ß", "ss"));

                // Duplicates are removed before sending, so pasting the same address twice sends
                // one invitation and the success message counts it once.
                emails = emails.Distinct();

                if (invalid.Any())
                {
                    MessageBox.Show(string.Format(Strings.EmailAddressesNotValid, invalid.ToString("\r\n")), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                var projectRole = (ProjectRoleType)projectRoleTextEditor.SelectedItem;
                var description = inviteUsersDescriptionEditor.Text;
                // The role and message are captured before the task runs, so later edits to the
                // form don't affect this request.
                _ = await GenericProgressDialog.RunTask(this, () => Contacts.InviteUsersToCloudProject(emails, projectRole, description));

                // The inputs are cleared only after the request succeeds; on any exception the
                // user's text stays for a retry.
                inviteProjectMemberTextEditor.Clear();
                inviteUsersDescriptionEditor.Clear();

                MessageBox.Show(Strings.ProjectInvitationSentOk.FormatSmart(emails.Count()), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);            
            }
            catch (NotConnectedToCloudException x)
            {
                x.TrackException();
                MessageBox.Show(this, Strings.NoInternetConnection, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (CitaviWebApiException exception)
            {
                Program.ShowCloudExceptionDialog(this, exception);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void inviteProjectMemberTextEditor_KeyUp(object sender, KeyEventArgs e)
        {
            // The editor is multiline, so releasing Return submits the invitation. The async
            // handler is started without being awaited.
            if (e.KeyCode == Keys.Return)
            {
                inviteProjectMemberButton_Click(sender, EventArgs.Empty);
            }
        }

        private void InviteUsersDescriptionEditorTextChanged(object sender, EventArgs e) => UpdateRemainingDescriptionLength();

        /// <summary>
        /// Invited and Joined both replace any existing row with the same Key, so a member moving
        /// from invited to joined keeps a single row. Removed drops the row if it is present.
        /// Exceptions are tracked instead of shown, so a failing update leaves the list as it was.
        /// </summary>
        private void ProjectMembersChanged(object sender, ProjectMemberChangedEvent e)
        {
            try
            {
                switch (e.ChangedType)
                {
                    case ProjectMemberChangedType.Invited:
                        var invited = Members.Where(i => i.Key == e.Contact.Key).FirstOrDefault();
                        if (invited != null)
                            Members.Remove(invited);

                        Members.Add(e.Contact);
                        break;
                    case ProjectMemberChangedType.Joined:
                        var joined = Members.Where(i => i.Key == e.Contact.Key).FirstOrDefault();
                        if (joined != null)
                            Members.Remove(joined);

                        Members.Add(e.Contact);
                        break;
                    case ProjectMemberChangedType.Removed:
                        var removed = Members.Where(i => i.Key == e.Contact.Key).FirstOrDefault();
                        if (removed != null)
                            Members.Remove(removed);
                        break;
                }
                mainUltraGrid.Refresh();
            }
            catch (Exception ex)
            {
                ex.Track();
            }
        }

        private async void removeMemberButton_Click(object sender, EventArgs e)
        {

            try
            {
                if (!Validate())
                    return;

                // An active row is required here, while the keys sent come from all selected rows.
                if (mainUltraGrid.ActiveRow == null)
                    return;

                var keys = SelectedContacts.Select(contact => contact.Key);

                // The confirmation message is formatted with the number of selected contacts.
                if (MessageBox.Show(Strings.ConfirmRemoveProjectMember.FormatSmart(keys.Count()), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                var results = await GenericProgressDialog.RunTask(this, Contacts.RemoveMembersFromCloudProject, keys);
            }
            catch (CitaviWebApiException exc)
            {
                Program.ShowCloudExceptionDialog(this, exc);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async void resendInvitationEmailLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (!Validate())
                    return;

                var keys = SelectedContacts.Select(contact => contact.Key);

                // With nothing selected, no request is made and no message is shown.
                if (!keys.Any()) return;
                var result = await GenericProgressDialog.RunTask(this, Contacts.ResendCloudProjectConfirmationEmails, keys);

                // The success message is formatted with the number of keys, so it counts the
                // contacts that were selected.
                MessageBox.Show(Strings.ProjectInvitationResentOk.FormatSmart(keys.Count()), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (CitaviWebApiException exc)
            {
                Program.ShowCloudExceptionDialog(this, exc);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion Methods

        #region InitializeComponent

        /// <summary>
        /// Builds the grid with four fixed columns. FullName sorts ascending, and a cell click
        /// selects the whole row, which feeds SelectedContacts. The admin panel starts hidden and
        /// the action buttons start disabled; LoadAsync and UpdateGui enable them afterwards
        /// depending on role and selection.
        /// </summary>
        private void InitializeComponent()
        {
            var gridAppearance = new Infragistics.Win.Appearance();
            var band0 = new UltraGridBand("Band 0", -1);
            var fullNameColumn = new UltraGridColumn("FullName", -1, null, 0, SortIndicator.Ascending, false);
            var fullNameHeaderAppearance = new Infragistics.Win.Appearance();
            var emailColumn = new UltraGridColumn("Email");
            var emailHeaderAppearance = new Infragistics.Win.Appearance();
            var projectRoleColumn = new UltraGridColumn("ProjectRoleName");
            var projectRoleHeaderAppearance = new Infragistics.Win.Appearance();
            var confirmedColumn = new UltraGridColumn("ConfirmedText");
            var confirmedHeaderAppearance = new Infragistics.Win.Appearance();
            var rowAppearance = new Infragistics.Win.Appearance();
            projectMembersTitleLabel = new ZenlaNia.Controls.Label();
            mainUltraGrid = new ZenlaNia.Controls.UltraGrid();
            removeMemberButton = new ZenlaNia.Controls.Button();
            changeProjectRoleButton = new ZenlaNia.Controls.Button();
            inviteProjectMemberTitleLabel = new ZenlaNia.Controls.Label();
            projectRoleLabel = new ZenlaNia.Controls.Label();
            projectRoleTextEditor = new ZenlaNia.Controls.TextEditor();
            inviteProjectMemberTextEditor = new ZenlaNia.Controls.TextEditor();
            inviteProjectMemberButton = new ZenlaNia.Controls.Button();
            inviteProjectMemberInfoLabel = new ZenlaNia.Controls.Label();
            resendInvitationEmailLabel = new ZenlaNia.Controls.Label();
            adminPanel = new System.Windows.Forms.Panel();
            inviteUsersRemainingDescriptionLengthLabel = new ZenlaNia.Controls.Label();
            inviteUsersDescriptionLabel = new ZenlaNia.Controls.Label();
            inviteUsersDescriptionEditor = new ZenlaNia.Controls.TextEditor();
            ((ISupportInitialize)mainUltraGrid).BeginInit();
            adminPanel.SuspendLayout();
            SuspendLayout();
            // 
            // projectMembersTitleLabel
            // 
            projectMembersTitleLabel.Location = new Point(20, 20);
            projectMembersTitleLabel.Name = "projectMembersTitleLabel";
            projectMembersTitleLabel.Size = new Size(102, 19);
            projectMembersTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            projectMembersTitleLabel.TabIndex = 0;
            projectMembersTitleLabel.Text = "Teammitglieder";
            // 
            // mainUltraGrid
            // 
            mainUltraGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridAppearance.BackColor = Color.White;
            mainUltraGrid.DisplayLayout.Appearance = gridAppearance;
            mainUltraGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            fullNameHeaderAppearance.TextHAlignAsString = "Left";
            fullNameColumn.Header.Appearance = fullNameHeaderAppearance;
            fullNameColumn.Header.FixedHeaderIndicator = FixedHeaderIndicator.None;
            fullNameColumn.Header.VisiblePosition = 0;
            fullNameColumn.Width = 155;
            emailHeaderAppearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            emailHeaderAppearance.TextHAlignAsString = "Left";
            emailColumn.Header.Appearance = emailHeaderAppearance;
            emailColumn.Header.FixedHeaderIndicator = FixedHeaderIndicator.None;
            emailColumn.Header.VisiblePosition = 1;
            emailColumn.Width = 155;
            projectRoleHeaderAppearance.TextHAlignAsString = "Left";
            projectRoleColumn.Header.Appearance = projectRoleHeaderAppearance;
            projectRoleColumn.Header.FixedHeaderIndicator = FixedHeaderIndicator.None;
            projectRoleColumn.Header.VisiblePosition = 2;
            projectRoleColumn.Width = 96;
            confirmedHeaderAppearance.TextHAlignAsString = "Left";
            confirmedColumn.Header.Appearance = confirmedHeaderAppearance;
            confirmedColumn.Header.FixedHeaderIndicator = FixedHeaderIndicator.None;
            confirmedColumn.Header.VisiblePosition = 3;
            confirmedColumn.Width = 80;
            band0.Columns.AddRange(new object[] { fullNameColumn, emailColumn, projectRoleColumn, confirmedColumn });
            band0.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
            band0.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            mainUltraGrid.DisplayLayout.BandsSerializer.Add(band0);
            mainUltraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            mainUltraGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            mainUltraGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            mainUltraGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            mainUltraGrid.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;
            rowAppearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            rowAppearance.TextHAlignAsString = "Left";
            mainUltraGrid.DisplayLayout.Override.RowAppearance = rowAppearance;
            mainUltraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            mainUltraGrid.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            mainUltraGrid.DisplayLayout.UseFixedHeaders = true;
            mainUltraGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            mainUltraGrid.Font = new Font("Segoe UI", 9F);
            mainUltraGrid.Location = new Point(23, 52);
            mainUltraGrid.Margin = new Padding(3, 3, 3, 20);
            mainUltraGrid.Name = "mainUltraGrid";
            mainUltraGrid.Size = new Size(488, 195);
            mainUltraGrid.TabIndex = 1;
            // 
            // removeMemberButton
            // 
            removeMemberButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            removeMemberButton.Enabled = false;
            removeMemberButton.Location = new Point(0, 2);
            removeMemberButton.Name = "removeMemberButton";
            removeMemberButton.Size = new Size(110, 23);
            removeMemberButton.TabIndex = 2;
            removeMemberButton.Text = "Remove";
            removeMemberButton.Click += removeMemberButton_Click;
            // 
            // changeProjectRoleButton
            // 
            changeProjectRoleButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            changeProjectRoleButton.Enabled = false;
            changeProjectRoleButton.Location = new Point(116, 2);
            changeProjectRoleButton.Name = "changeProjectRoleButton";
            changeProjectRoleButton.Size = new Size(110, 23);
            changeProjectRoleButton.TabIndex = 2;
            changeProjectRoleButton.Text = "Rolle ändern...";
            changeProjectRoleButton.Click += changeProjectRoleButton_Click;
            // 
            // inviteProjectMemberTitleLabel
            // 
            inviteProjectMemberTitleLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            inviteProjectMemberTitleLabel.Location = new Point(-3, 55);
            inviteProjectMemberTitleLabel.Margin = new Padding(0, 30, 0, 10);
            inviteProjectMemberTitleLabel.Name = "inviteProjectMemberTitleLabel";
            inviteProjectMemberTitleLabel.Size = new Size(143, 19);
            inviteProjectMemberTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            inviteProjectMemberTitleLabel.TabIndex = 3;
            inviteProjectMemberTitleLabel.Text = "Mitglieder hinzufügen";
            // 
            // projectRoleLabel
            // 
            projectRoleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            projectRoleLabel.AutoSize = false;
            projectRoleLabel.Location = new Point(299, 89);
            projectRoleLabel.Name = "projectRoleLabel";
            projectRoleLabel.Size = new Size(63, 18);
            projectRoleLabel.TabIndex = 4;
            projectRoleLabel.Text = "Rolle:";
            // 
            // projectRoleTextEditor
            // 
            projectRoleTextEditor.AllowCut = false;
            projectRoleTextEditor.AllowPaste = false;
            projectRoleTextEditor.AllowUndo = false;
            projectRoleTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            projectRoleTextEditor.Cursor = Cursors.Arrow;
            projectRoleTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            projectRoleTextEditor.Location = new Point(374, 87);
            projectRoleTextEditor.Name = "projectRoleTextEditor";
            projectRoleTextEditor.ReadOnly = true;
            projectRoleTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            projectRoleTextEditor.Size = new Size(110, 21);
            projectRoleTextEditor.TabIndex = 5;
            // 
            // inviteProjectMemberTextEditor
            // 
            inviteProjectMemberTextEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            inviteProjectMemberTextEditor.Location = new Point(1, 112);
            inviteProjectMemberTextEditor.Margin = new Padding(0, 5, 0, 0);
            inviteProjectMemberTextEditor.Multiline = true;
            inviteProjectMemberTextEditor.Name = "inviteProjectMemberTextEditor";
            inviteProjectMemberTextEditor.Size = new Size(484, 105);
            inviteProjectMemberTextEditor.TabIndex = 6;
            inviteProjectMemberTextEditor.KeyUp += inviteProjectMemberTextEditor_KeyUp;
            // 
            // inviteProjectMemberButton
            // 
            inviteProjectMemberButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            inviteProjectMemberButton.Enabled = false;
            inviteProjectMemberButton.Location = new Point(0, 373);
            inviteProjectMemberButton.Name = "inviteProjectMemberButton";
            inviteProjectMemberButton.Size = new Size(110, 23);
            inviteProjectMemberButton.TabIndex = 10;
            inviteProjectMemberButton.Text = "Einladen";
            inviteProjectMemberButton.Click += inviteProjectMemberButton_Click;
            // 
            // inviteProjectMemberInfoLabel
            // 
            inviteProjectMemberInfoLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            inviteProjectMemberInfoLabel.AutoSize = false;
            inviteProjectMemberInfoLabel.Location = new Point(-3, 89);
            inviteProjectMemberInfoLabel.Name = "inviteProjectMemberInfoLabel";
            inviteProjectMemberInfoLabel.Size = new Size(182, 18);
            inviteProjectMemberInfoLabel.TabIndex = 8;
            inviteProjectMemberInfoLabel.Text = "E-Mails:";
            // 
            // resendInvitationEmailLabel
            // 
            resendInvitationEmailLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            resendInvitationEmailLabel.AutoSize = false;
            resendInvitationEmailLabel.Location = new Point(302, 6);
            resendInvitationEmailLabel.Name = "resendInvitationEmailLabel";
            resendInvitationEmailLabel.RightToLeft = RightToLeft.Yes;
            resendInvitationEmailLabel.Size = new Size(185, 19);
            resendInvitationEmailLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            resendInvitationEmailLabel.TabIndex = 9;
            resendInvitationEmailLabel.TabStop = true;
            resendInvitationEmailLabel.Text = "Einladung erneut versenden";
            resendInvitationEmailLabel.Visible = false;
            resendInvitationEmailLabel.LinkClicked += resendInvitationEmailLabel_LinkClicked;
            // 
            // adminPanel
            // 
            adminPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            adminPanel.Controls.Add(inviteUsersRemainingDescriptionLengthLabel);
            adminPanel.Controls.Add(inviteUsersDescriptionLabel);
            adminPanel.Controls.Add(inviteUsersDescriptionEditor);
            adminPanel.Controls.Add(resendInvitationEmailLabel);
            adminPanel.Controls.Add(inviteProjectMemberTextEditor);
            adminPanel.Controls.Add(inviteProjectMemberInfoLabel);
            adminPanel.Controls.Add(removeMemberButton);
            adminPanel.Controls.Add(inviteProjectMemberButton);
            adminPanel.Controls.Add(changeProjectRoleButton);
            adminPanel.Controls.Add(inviteProjectMemberTitleLabel);
            adminPanel.Controls.Add(projectRoleTextEditor);
            adminPanel.Controls.Add(projectRoleLabel);
            adminPanel.Location = new Point(23, 252);
            adminPanel.Name = "adminPanel";
            adminPanel.Size = new Size(488, 396);
            adminPanel.TabIndex = 10;
            adminPanel.Visible = false;
            // 
            // inviteUsersRemainingDescriptionLengthLabel
            // 
            inviteUsersRemainingDescriptionLengthLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            inviteUsersRemainingDescriptionLengthLabel.AutoSize = false;
            inviteUsersRemainingDescriptionLengthLabel.Location = new Point(294, 237);
            inviteUsersRemainingDescriptionLengthLabel.Name = "inviteUsersRemainingDescriptionLengthLabel";
            inviteUsersRemainingDescriptionLengthLabel.Size = new Size(190, 18);
            inviteUsersRemainingDescriptionLengthLabel.TabIndex = 8;
            inviteUsersRemainingDescriptionLengthLabel.Text = "160 Zeichen verbleibend";
            inviteUsersRemainingDescriptionLengthLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // inviteUsersDescriptionLabel
            // 
            inviteUsersDescriptionLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            inviteUsersDescriptionLabel.Location = new Point(0, 234);
            inviteUsersDescriptionLabel.Margin = new Padding(0, 30, 0, 10);
            inviteUsersDescriptionLabel.Name = "inviteUsersDescriptionLabel";
            inviteUsersDescriptionLabel.Size = new Size(164, 19);
            inviteUsersDescriptionLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            inviteUsersDescriptionLabel.TabIndex = 7;
            inviteUsersDescriptionLabel.Text = "Kurznachricht hinzufügen";
            // 
            // inviteUsersDescriptionEditor
            // 
            inviteUsersDescriptionEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            inviteUsersDescriptionEditor.Location = new Point(1, 260);
            inviteUsersDescriptionEditor.Margin = new Padding(0, 5, 0, 0);
            inviteUsersDescriptionEditor.MaxLength = 160;
            inviteUsersDescriptionEditor.Multiline = true;
            inviteUsersDescriptionEditor.Name = "inviteUsersDescriptionEditor";
            inviteUsersDescriptionEditor.Size = new Size(484, 105);
            inviteUsersDescriptionEditor.TabIndex = 9;
            inviteUsersDescriptionEditor.TextChanged += InviteUsersDescriptionEditorTextChanged;
            // 
            // CloudProjectMembersDialog
            // 
            ClientSize = new Size(534, 661);
            Controls.Add(mainUltraGrid);
            Controls.Add(projectMembersTitleLabel);
            Controls.Add(adminPanel);
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(550, 700);
            Name = "CloudProjectMembersDialog";
            Padding = new Padding(20, 20, 20, 10);
            StartPosition = FormStartPosition.CenterParent;
            ((ISupportInitialize)mainUltraGrid).EndInit();
            adminPanel.ResumeLayout(false);
            adminPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion InitializeComponent
    }
}
