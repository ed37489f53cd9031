/*
 * Final page of the installer wizard, used by the install, modify, uninstall, repair and USB
 * installation forms. Activate calls Localize first, which checks the type of Parent and fills the
 * labels to match. Activate then shows the picker-tips checkbox for the two picker-only install
 * types and sets the done icon on the parent. When the page is confirmed, Validate reads
 * ShowPickerTipps and may open a tips URL. On the uninstall branch, a label drawn in link colour
 * with a hand cursor opens an uninstall URL when clicked.
 */
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Forms;
using System;
using System.Text;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls.Custom
{
    class FinishPanel : PanelBase
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private Label titleLabel;
        private Label title2Label;
        private CheckBox pickerTippsCheckBox;
        private Label uninstallLinkLabel;
        private CheckBox runCitaviAfterInstallCheckBox;

        #endregion

        #region Constructors

        /// <summary>
        /// Passes a null parent to the base constructor.
        /// </summary>
        internal FinishPanel() : this(null)
        {
        }

        internal FinishPanel(Forms.FormBase parent) : base(parent)
        {
            InitializeComponent();
        }

        #endregion

        #region Properties
        internal bool ShowPickerTipps
        {
            get
            {
                // True only when the box is both checked and visible. The designer sets Checked to
                // true and Visible to false, so this stays false until Activate shows the box for
                // a picker-only install type and the user leaves it ticked.
                return this.pickerTippsCheckBox.Checked && this.pickerTippsCheckBox.Visible;
            }
        }
        #endregion

        #region Internal Overridden Methods

        internal override void Activate()
        {
            // Localize runs first, so label texts, heights and positions are settled before the
            // picker-tips box is shown and the base activation runs.
            this.Localize();
            if (InstallSettings.InstallType == InstallType.Internet_Explorer_Picker_Setup || InstallSettings.InstallType == InstallType.Pdf_Picker_Setup)
            {
                this.pickerTippsCheckBox.Visible = true;
                this.pickerTippsCheckBox.Text = Properties.Resources.InstallFinishPanel_PickerTipps_Text;
            }
            this.Parent.SetStatusIcon(Properties.Icons.Done);

            base.Activate();
        }

        internal override void Localize()
        {
            // Branches on the concrete type of Parent. A parent that matches none of the four
            // types leaves the labels at their designer text, apart from the separate USB check
            // below.
            if (this.Parent is ModifyForm)
            {
                this.titleLabel.Text = ResourceHelper.GetModifyFinishText();
                this.titleLabel.Height = 300;
                this.titleLabel.BringToFront();
                this.title2Label.Text = string.Empty;
            }
            else if(this.Parent is InstallForm)
            {
                this.titleLabel.Text = string.Format(Properties.Resources.InstallFinishPanel_Title_Text, ResourceHelper.GetProductDisplayName(InstallSettings.InstallType), InstallSettings.ProductVersionString);
                if (InstallSettings.InstallType == InstallType.Citavi_Setup || InstallSettings.InstallType == InstallType.Citavi_Update)
                {
                    if (InstallSettings.InstallPicker)
                    {
                        StringBuilder builder = new StringBuilder();
                        // Each selected picker flag adds one bullet line ending in CRLF. With two
                        // of the three flags set, the builder holds two lines and the resource
                        // format receives both. With no flag set, the format receives an empty
                        // string.
                        if ((InstallSettings.InstallOptions & InstallOptions.InstallFirefoxPicker) == InstallOptions.InstallFirefoxPicker)
                            builder.AppendFormat("- Citavi {0}\r\n", Properties.Resources.DisplayName_Firefox_Picker);
                        if ((InstallSettings.InstallOptions & InstallOptions.InstallInternetExplorerPicker) == InstallOptions.InstallInternetExplorerPicker)
                            builder.AppendFormat("- Citavi {0}\r\n",Properties.Resources.DisplayName_Internet_Explorer_Picker);
                        if ((InstallSettings.InstallOptions & InstallOptions.InstallPdfPicker) == InstallOptions.InstallPdfPicker)
                            builder.AppendFormat("- Citavi {0}\r\n", Properties.Resources.DisplayName_Pdf_Picker);

                        // Moves the second label 5 pixels up from wherever it currently sits, not
                        // to a fixed coordinate.
                        this.title2Label.Location = new System.Drawing.Point(this.title2Label.Location.X, this.title2Label.Location.Y - 5);
                        this.title2Label.Text = string.Format(Properties.Resources.InstallFinishPanel_Title2_Text, builder.ToString());
                    }
                    else
                    {
                        this.title2Label.Text = string.Empty;
                    }
                }
                else
                {
                    this.title2Label.Text = string.Empty;
                }
            }
            else if(this.Parent is UninstallForm)
            {
                this.Parent.TitleLabel.Text = Properties.Resources.Uninstall_Finish_Title;
                this.titleLabel.Text = Properties.Resources.UninstallForm_Finish_Title_1;
                // Label height and link position change together. The label spans y 20 to 140 on
                // this branch (20 to 160 otherwise), and the link sits at y 125 (145 otherwise),
                // inside the label's area.
                if (Environment.IsVistaOrWindows7)
                    this.titleLabel.Height = 120;
                else
                    this.titleLabel.Height = 140;
                this.title2Label.Text = string.Empty;
                this.uninstallLinkLabel.Visible = true;
                this.uninstallLinkLabel.Text = Properties.Resources.UninstallForm_Finish_LinkLabel;
                if (Environment.IsVistaOrWindows7)
                    this.uninstallLinkLabel.Location = new System.Drawing.Point(0, 125);
                else
                    this.uninstallLinkLabel.Location = new System.Drawing.Point(0, 145);


                // The link is brought to the front after the label, so it is drawn above the
                // overlapping label and can still be clicked.
                this.titleLabel.BringToFront();
                this.uninstallLinkLabel.BringToFront();
            }
            else if(this.Parent is RepairForm)
            {
                this.titleLabel.Text = Properties.Resources.ModifyForm_Finish_Repair_Title_1;
                this.titleLabel.BringToFront();
                this.title2Label.Text = string.Empty;
                this.runCitaviAfterInstallCheckBox.Text = Properties.Resources.RunCitaviAfterRepair;
                this.runCitaviAfterInstallCheckBox.Visible = false;
                this.uninstallLinkLabel.Visible = false;
            }


            // This is a separate if, not part of the chain above. For a USB installation parent,
            // these texts and the 400-pixel height are applied last and override anything an
            // earlier branch set.
            if(this.Parent is USBInstallationForm)
            {
                this.titleLabel.Text = Properties.Resources.USBInstall_Finish_Title;
                this.titleLabel.Height = 400;
                this.titleLabel.BringToFront();
                this.title2Label.Text = string.Empty;

            }
        }

        internal override bool Validate()
        {
            // Opens a tips URL only for the two picker-only install types; for any other install
            // type nothing happens.
            if (this.ShowPickerTipps)
            {
                if (InstallSettings.InstallType == InstallType.Internet_Explorer_Picker_Setup)
                    Environment.OpenUrl(Properties.Resources.PickerTippsURL_InternetExplorer);
                else if (InstallSettings.InstallType == InstallType.Pdf_Picker_Setup)
                    Environment.OpenUrl(Properties.Resources.PickerTippsURL_Adobe);
            }
            // Always returns true, so this page never fails validation.
            return true;
        }

        #endregion

        #region Events 
        #region UninstallLinkLabel

        private void uninstallLinkLabel_Click(object sender, EventArgs e)
        {
            // A Label has no link behaviour of its own; this Click handler, wired in
            // InitializeComponent, is what opens the URL.
            Environment.OpenUrl(Properties.Resources.UninstallURL);
        }
        #endregion
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In the designer layout, the picker-tips box starts checked but hidden. The uninstall
        /// label starts hidden with link colour and a hand cursor, and the run-after-install box
        /// starts hidden. Activate and Localize change visibility later.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleLabel = new Label();
            this.title2Label = new Label();
            this.pickerTippsCheckBox = new CheckBox();
            this.uninstallLinkLabel = new Label();
            this.runCitaviAfterInstallCheckBox = new CheckBox();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.titleLabel.Location = new System.Drawing.Point(0, 20);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(375, 43);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Citavi ist...";
            // 
            // title2Label
            // 
            this.title2Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.title2Label.Location = new System.Drawing.Point(0, 67);
            this.title2Label.Name = "title2Label";
            this.title2Label.Size = new System.Drawing.Size(375, 112);
            this.title2Label.TabIndex = 1;
            this.title2Label.Text = "Citavi ist...";
            // 
            // pickerTippsCheckBox
            // 
            this.pickerTippsCheckBox.AutoSize = true;
            this.pickerTippsCheckBox.Checked = true;
            this.pickerTippsCheckBox.CheckState = CheckState.Checked;
            this.pickerTippsCheckBox.Location = new System.Drawing.Point(0, 106);
            this.pickerTippsCheckBox.Name = "pickerTippsCheckBox";
            this.pickerTippsCheckBox.Size = new System.Drawing.Size(135, 17);
            this.pickerTippsCheckBox.TabIndex = 2;
            this.pickerTippsCheckBox.Text = "Tipps zum Picker lesen";
            this.pickerTippsCheckBox.UseVisualStyleBackColor = true;
            this.pickerTippsCheckBox.Visible = false;
            // 
            // uninstallLinkLabel
            // 
            this.uninstallLinkLabel.AutoSize = true;
            this.uninstallLinkLabel.Cursor = Cursors.Hand;
            this.uninstallLinkLabel.ForeColor = System.Drawing.Color.FromArgb(0, 102, 204);
            this.uninstallLinkLabel.Location = new System.Drawing.Point(0, 75);
            this.uninstallLinkLabel.Name = "uninstallLinkLabel";
            this.uninstallLinkLabel.Size = new System.Drawing.Size(35, 13);
            this.uninstallLinkLabel.TabIndex = 3;
            this.uninstallLinkLabel.Text = "label1";
            this.uninstallLinkLabel.Visible = false;
            this.uninstallLinkLabel.Click += new EventHandler(this.uninstallLinkLabel_Click);
            // 
            // runCitaviAfterInstallCheckBox
            // 
            this.runCitaviAfterInstallCheckBox.AutoSize = true;
            this.runCitaviAfterInstallCheckBox.Location = new System.Drawing.Point(0, 161);
            this.runCitaviAfterInstallCheckBox.Name = "runCitaviAfterInstallCheckBox";
            this.runCitaviAfterInstallCheckBox.Size = new System.Drawing.Size(108, 17);
            this.runCitaviAfterInstallCheckBox.TabIndex = 4;
            this.runCitaviAfterInstallCheckBox.Text = "Citavi neu starten";
            this.runCitaviAfterInstallCheckBox.UseVisualStyleBackColor = true;
            this.runCitaviAfterInstallCheckBox.Visible = false;
            // 
            // FinishPanel
            // 
            this.Controls.Add(this.runCitaviAfterInstallCheckBox);
            this.Controls.Add(this.uninstallLinkLabel);
            this.Controls.Add(this.pickerTippsCheckBox);
            this.Controls.Add(this.title2Label);
            this.Controls.Add(this.titleLabel);
            this.Name = "FinishPanel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
