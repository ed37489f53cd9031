/*
 * Asks whether to quit Citavi and, when an update has been downloaded, whether to install it on
 * exit. Localize chooses the texts and layout from Program.CitaviUpdate.State and
 * ShowUpdateInstallationCloseInfo. OnLoad suspends update events while a download runs. OnClosing
 * turns the chosen option into an update state, or into a Cancel result, and resumes the events
 * when the dialog is not confirmed. Result exposes the choice as 0 or 1.
 */
using System.Windows.Forms;
using ZenlaNia.Controls;
namespace ZenlaNia.Citavi.Shell
{
    public class QuitCitaviDialog : ProjectShellForm
    {
        #region Fields

        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button okButton;
        private System.Windows.Forms.Panel redrawPanel;
        private HelpProvider mainHelpProvider;
        private ZenlaNia.Controls.RadioButton quitOption2RadioButton;
        private ZenlaNia.Controls.RadioButton quitOption1RadioButton;
        private System.Windows.Forms.PictureBox iconPictureBox;
        private ZenlaNia.Controls.Label titleLabel;
        private ZenlaNia.Controls.Label title2Label;
        private ZenlaNia.Controls.Label title3Label;

        #endregion

        #region Methods

        private void InitializeComponent()
        {
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.okButton = new ZenlaNia.Controls.Button();
            this.redrawPanel = new System.Windows.Forms.Panel();
            this.quitOption1RadioButton = new ZenlaNia.Controls.RadioButton();
            this.title3Label = new ZenlaNia.Controls.Label();
            this.title2Label = new ZenlaNia.Controls.Label();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            this.quitOption2RadioButton = new ZenlaNia.Controls.RadioButton();
            this.mainHelpProvider = new System.Windows.Forms.HelpProvider();
            this.redrawPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(319, 158);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 5;
            this.cancelledButton.Text = "Cancel";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(228, 158);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // redrawPanel
            // 
            this.redrawPanel.Controls.Add(this.quitOption1RadioButton);
            this.redrawPanel.Controls.Add(this.title3Label);
            this.redrawPanel.Controls.Add(this.title2Label);
            this.redrawPanel.Controls.Add(this.okButton);
            this.redrawPanel.Controls.Add(this.cancelledButton);
            this.redrawPanel.Controls.Add(this.titleLabel);
            this.redrawPanel.Controls.Add(this.iconPictureBox);
            this.redrawPanel.Controls.Add(this.quitOption2RadioButton);
            this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redrawPanel.Location = new System.Drawing.Point(20, 20);
            this.redrawPanel.Name = "redrawPanel";
            this.mainHelpProvider.SetShowHelp(this.redrawPanel, true);
            this.redrawPanel.Size = new System.Drawing.Size(404, 181);
            this.redrawPanel.TabIndex = 0;
            // 
            // quitOption1RadioButton
            // 
            this.quitOption1RadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.quitOption1RadioButton.AutoSize = true;
            this.quitOption1RadioButton.Checked = true;
            this.quitOption1RadioButton.Location = new System.Drawing.Point(45, 85);
            this.quitOption1RadioButton.Name = "quitOption1RadioButton";
            this.quitOption1RadioButton.Size = new System.Drawing.Size(35, 19);
            this.quitOption1RadioButton.TabIndex = 0;
            this.quitOption1RadioButton.TabStop = true;
            this.quitOption1RadioButton.Text = "Yes";
            // 
            // title3Label
            // 
            this.title3Label.Location = new System.Drawing.Point(45, 55);
            this.title3Label.Name = "title3Label";
            this.title3Label.Size = new System.Drawing.Size(306, 15);
            this.title3Label.TabIndex = 12;
            this.title3Label.Text = "Möchten Sie Citavi beenden und das Update installieren?";
            // 
            // title2Label
            // 
            this.title2Label.Location = new System.Drawing.Point(45, 40);
            this.title2Label.Name = "title2Label";
            this.title2Label.Size = new System.Drawing.Size(306, 15);
            this.title2Label.TabIndex = 11;
            this.title2Label.Text = "Möchten Sie Citavi beenden und das Update installieren?";
            //
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(45, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(210, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Large;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Möchten Sie Citavi beenden?";
            // 
            // iconPictureBox
            // 
            this.iconPictureBox.Location = new System.Drawing.Point(0, 0);
            this.iconPictureBox.Name = "iconPictureBox";
            this.iconPictureBox.Size = new System.Drawing.Size(32, 32);
            this.iconPictureBox.TabIndex = 8;
            this.iconPictureBox.TabStop = false;
            // 
            // quitOption2RadioButton
            // 
            this.quitOption2RadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.quitOption2RadioButton.AutoEllipsis = true;
            this.quitOption2RadioButton.Location = new System.Drawing.Point(45, 105);
            this.quitOption2RadioButton.Name = "quitOption2RadioButton";
            this.quitOption2RadioButton.Size = new System.Drawing.Size(359, 40);
            this.quitOption2RadioButton.TabIndex = 1;
            this.quitOption2RadioButton.Text = "Nein. Ich möchte Citavi ohne Installation beenden und beim nächsten Mal wieder an " +
    "das Update erinnert werden.";
            this.quitOption2RadioButton.CheckedChanged += new System.EventHandler(this.quitOption2RadioButton_CheckedChanged);

            // 
            // mainHelpProvider
            // 
            this.mainHelpProvider.HelpNamespace = "../Help/Citavi.chm";
            // 
            // QuitCitaviDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(444, 211);
            this.Controls.Add(this.redrawPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuitCitaviDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.mainHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Citavi";
            this.redrawPanel.ResumeLayout(false);
            this.redrawPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Update events are suspended only while downloading, and OnClosing resumes them when the
        /// dialog closes without OK while the state is still Downloading.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            iconPictureBox.Image = Citavi.Shell.Properties.Resources.Information32;

            if (Program.CitaviUpdate.State == UpdateInfoState.Downloading)
            {
                Program.CitaviUpdate.SuspendEvents();
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Only an OK close with a Downloaded update changes anything here. In the close-info
        /// variant, the first option sets Install and the second turns OK into Cancel. Otherwise
        /// the first option sets Install and the second keeps the state.
        /// ShowUpdateInstallationCloseInfo is then reset to false.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (Program.CitaviUpdate.State == UpdateInfoState.Downloaded)
                {
                    if (Program.CitaviUpdate.ShowUpdateInstallationCloseInfo)
                    {
                        // Overwriting OK with Cancel here means the caller sees a cancelled dialog
                        // when the user declines installation in this variant.
                        if (!quitOption1RadioButton.Checked)
                            DialogResult = DialogResult.Cancel;
                        else
                        {
                            Program.CitaviUpdate.State = UpdateInfoState.Install;
                        }
                    }
                    else
                    {
                        // Choosing the second option assigns the current state back to itself, so
                        // the update stays Downloaded and is not installed.
                        Program.CitaviUpdate.State = quitOption1RadioButton.Checked ? UpdateInfoState.Install : Program.CitaviUpdate.State;
                    }
                }
            }
            else if (Program.CitaviUpdate.State == UpdateInfoState.Downloading)
            {
                Program.CitaviUpdate.ResumeEvents();
            }

            if (Program.CitaviUpdate != null)
                Program.CitaviUpdate.ShowUpdateInstallationCloseInfo = false;
            base.OnClosing(e);
        }
        #endregion
        #region Constructors
        internal QuitCitaviDialog(ProjectShellForm dialogOwner) : base(dialogOwner)
        {
            InitializeComponent();
        }
        #endregion
        #region Properties
        /// <summary>
        /// 0 means the first option, "Yes" or install, was checked; any other case returns 1. With
        /// two radio buttons, that is the second option.
        /// </summary>
        internal int Result
        {
            get
            {
                if (quitOption1RadioButton.Checked) { return 0; }
                else
                    return 1;
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Sets up one of three layouts: update with close info, update without it, and the plain
        /// quit question. The plain question hides both extra labels and moves the options up to
        /// fill the gap.
        /// </summary>
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, new System.Windows.Forms.Control[] { okButton, cancelledButton });
            if (Program.CitaviUpdate.State == UpdateInfoState.Downloaded || Program.CitaviUpdate.State == UpdateInfoState.Install)
            {
                if (Program.CitaviUpdate.ShowUpdateInstallationCloseInfo)
                {
                    titleLabel.Text = Resources.ControlTexts.QuitCitaviDialog_updateTitleLabel_2;
                    title2Label.Text = Resources.ControlTexts.QuitCitaviDialog_updateTitle2Label_2;
                    title3Label.Text = Resources.ControlTexts.QuitCitaviDialog_updateTitle3Label_2;
                    quitOption1RadioButton.Text = Resources.ControlTexts.QuitCitaviDialog_quitRadioButton_2;
                    quitOption2RadioButton.Text = Resources.ControlTexts.QuitCitaviDialog_QuitWithoutUpdateInstall_2;
                }
                else
                {
                    titleLabel.Text = Resources.ControlTexts.QuitCitaviDialog_updateTitleLabel;
                    title2Label.Text = Resources.ControlTexts.QuitCitaviDialog_updateTitle2Label;
                    title3Label.Visible = false;
                    // title3Label is hidden in this variant, so both options move up by a
                    // DPI-scaled 10 pixels to close the gap.
                    quitOption1RadioButton.Location = new System.Drawing.Point(quitOption1RadioButton.Location.X, quitOption1RadioButton.Location.Y - Control2.ScaleY(10));
                    quitOption2RadioButton.Location = new System.Drawing.Point(quitOption2RadioButton.Location.X, quitOption2RadioButton.Location.Y - Control2.ScaleY(10));
                    quitOption1RadioButton.Text = Resources.ControlTexts.QuitCitaviDialog_quitAndInstallNow;
                    quitOption2RadioButton.Text = Resources.ControlTexts.QuitCitaviDialog_QuitWithoutUpdateInstall;
                }
            }
            else
            {
                titleLabel.Text = Resources.ControlTexts.QuitCitaviDialog_questionLabel;
                title2Label.Visible = false;
                title3Label.Visible = false;
                quitOption1RadioButton.Text = Resources.Strings.Yes;
                // The hidden labels keep their Height, so with design sizes the form shrinks by 15
                // + 15 + ScaleY(20), which is 50 pixels if ScaleY returns its input unchanged.
                Height -= title2Label.Height + title3Label.Height + Control2.ScaleY(20);
                quitOption1RadioButton.Location = new System.Drawing.Point(quitOption1RadioButton.Location.X, quitOption1RadioButton.Location.Y - Control2.ScaleY(45));
                quitOption2RadioButton.Text = Resources.ControlTexts.QuitCitaviDialog_showStartFormRadioButton;
                quitOption2RadioButton.Location = new System.Drawing.Point(quitOption2RadioButton.Location.X, quitOption2RadioButton.Location.Y - Control2.ScaleY(55));
            }
            base.Localize();
        }

        #endregion

        /// <summary>
        /// The designer gives okButton no DialogResult, so OK is set here. On a modal form this
        /// closes the dialog and runs OnClosing.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void quitOption2RadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
        }
    }
}
