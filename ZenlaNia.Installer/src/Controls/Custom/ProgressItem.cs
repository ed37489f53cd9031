/*
 * A single row in an installation progress list. It holds a caption chosen from the step type, a
 * spinning circle while the step runs and a done icon once it ends. The constructor fixes the
 * caption. StartProgress shows the circle, and StopProgress hides it and shows the icon in its
 * place.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Installer.Properties;
using ZenlaNia.Installer.Definitions;

namespace ZenlaNia.Installer.Controls.Custom
{
    class ProgressItem : UserControl
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private LoadingCircle progressCircle;
        private Label descriptionLabel;
        private PictureBox statusPictureBox;

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults to the Start caption outside repair mode.
        /// </summary>
        internal ProgressItem() : this(ProgressType.Start, false)
        {
        }
        internal ProgressItem(ProgressType progressType, bool isRepairMode)
        {
            InitializeComponent();
            // The repair flag only changes the caption for the four Commit types; Remove, CleanUp
            // and Start use one text either way. A type with no case falls to default and keeps
            // the designer placeholder text.
            switch (progressType)
            {
                case ProgressType.CleanUp:
                    this.descriptionLabel.Text = Properties.Resources.InstallProgress_CleanUp;
                    break;
                case ProgressType.Commit_Citavi:
                    if (isRepairMode)
                        this.descriptionLabel.Text = Properties.Resources.InstallProgress_Commit_Citavi_Repair;
                    else
                        this.descriptionLabel.Text = Properties.Resources.InstallProgress_Commit_Citavi; 
                    break;
                case ProgressType.Remove_Citavi:
                    this.descriptionLabel.Text = Properties.Resources.InstallProgress_Remove_Citavi;
                    break;
                case ProgressType.Commit_Firefox_Picker:
                    if (isRepairMode)
                        this.descriptionLabel.Text = Properties.Resources.InstallProgress_Commit_Firefox_Picker_Repair;
                    else
                        this.descriptionLabel.Text = Properties.Resources.InstallProgress_Commit_Firefox_Picker;
                    break;
                case ProgressType.Remove_Firefox_Picker:
                    this.descriptionLabel.Text = Properties.Resources.InstallProgress_Remove_Firefox_Picker;
                    break;
                case ProgressType.Commit_Internet_Explorer_Picker:
                    if (isRepairMode)
                        this.descriptionLabel.Text = Properties.Resources.InstallProgress_Commit_Internet_Explorer_Picker_Repair;
                    else
                        this.descriptionLabel.Text = Properties.Resources.InstallProgress_Commit_Internet_Explorer_Picker;
                    break;
                case ProgressType.Remove_Internet_Explorer_Picker:
                    this.descriptionLabel.Text = Properties.Resources.InstallProgress_Remove_Internet_Explorer_Picker;
                    break;
                case ProgressType.Commit_Pdf_Picker:
                    if (isRepairMode)
                        this.descriptionLabel.Text = Properties.Resources.InstallProgress_Commit_Pdf_Picker_Repair;
                    else
                        this.descriptionLabel.Text = Properties.Resources.InstallProgress_Commit_Pdf_Picker;
                    break;
                case ProgressType.Remove_Pdf_Picker:
                    this.descriptionLabel.Text = Properties.Resources.InstallProgress_Remove_Pdf_Picker;
                    break;
                case ProgressType.Start:
                    this.descriptionLabel.Text = Properties.Resources.InstallProgress_Start;
                    break;
                default:
                    break;
            }

            // Runs after InitializeComponent, so it replaces the Arial 9 font that the designer
            // assigns.
            this.Font = Environment.DefaultFont;
        }
        #endregion

        #region Method
        internal void StartProgress()
        {
            // Does not hide the status icon; BringToFront puts the circle above it. The circle (x
            // -5 to 27, y 2 to 23) fully covers the icon (x 4 to 20, y 4 to 20).
            this.progressCircle.Active = true;
            this.progressCircle.Visible = true;
            this.progressCircle.BringToFront();
        }
        internal void StopProgress()
        {

            this.progressCircle.Active = false;
            this.progressCircle.Visible = false;
            // Swaps in a different done image from the designer default and stretches it to fill
            // the 16 by 16 box.
            this.statusPictureBox.BackgroundImage = Icons.Done1;
            this.statusPictureBox.BackgroundImageLayout = ImageLayout.Stretch;
            this.statusPictureBox.Visible = true;
            this.statusPictureBox.BringToFront();
        }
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
        /// The circle is created inactive and hidden, and the status box hidden, so a new row shows
        /// only its caption until StartProgress or StopProgress runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.descriptionLabel = new Label();
            this.progressCircle = new LoadingCircle();
            this.statusPictureBox = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.statusPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.descriptionLabel.AutoEllipsis = true;
            this.descriptionLabel.Location = new System.Drawing.Point(30, 5);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(340, 15);
            this.descriptionLabel.TabIndex = 1;
            this.descriptionLabel.Text = "label1";
            // 
            // progressCircle
            // 
            this.progressCircle.Active = false;
            this.progressCircle.Color = System.Drawing.Color.DarkGray;
            this.progressCircle.InnerCircleRadius = 6;
            this.progressCircle.Location = new System.Drawing.Point(-5, 2);
            this.progressCircle.Name = "progressCircle";
            this.progressCircle.NumberSpoke = 9;
            this.progressCircle.OuterCircleRadius = 7;
            this.progressCircle.RotationSpeed = 100;
            this.progressCircle.Size = new System.Drawing.Size(32, 21);
            this.progressCircle.SpokeThickness = 4;
            this.progressCircle.StylePreset = LoadingCircle.StylePresets.Firefox;
            this.progressCircle.TabIndex = 0;
            this.progressCircle.Text = "loadingCircle1";
            this.progressCircle.Visible = false;
            // 
            // statusPictureBox
            // 
            this.statusPictureBox.BackgroundImage = Properties.Resources.Done;
            this.statusPictureBox.InitialImage = null;
            this.statusPictureBox.Location = new System.Drawing.Point(4, 4);
            this.statusPictureBox.Name = "statusPictureBox";
            this.statusPictureBox.Size = new System.Drawing.Size(16, 16);
            this.statusPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.statusPictureBox.TabIndex = 3;
            this.statusPictureBox.TabStop = false;
            this.statusPictureBox.Visible = false;
            // 
            // ProgressItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.statusPictureBox);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.progressCircle);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ProgressItem";
            this.Size = new System.Drawing.Size(370, 24);
            ((System.ComponentModel.ISupportInitialize)(this.statusPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
