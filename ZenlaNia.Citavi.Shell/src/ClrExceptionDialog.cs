using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Properties;
using System.Security;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
    public class ClrExceptionDialog : ProjectShellForm
    {
        #region Constructors

        public ClrExceptionDialog(Exception exception)
        {
            InitializeComponent();
            if (!Environment.DesignTime)
            {
                this.errorPictureBox.Image = Properties.Resources.Error32;
                this.messageEditor.Rtf     = Strings.ClrExceptionDialogMessage;
                this.exceptionTextEditor.Text = exception.ToString();
                if (System.Environment.Is64BitProcess) 
                     this.exceptionTextEditor.Text += "Citavi-Version: " + Environment.InformationalVersion.ToString() + " (64 Bit) \n";
                else this.exceptionTextEditor.Text += "Citavi-Version: " + Environment.InformationalVersion.ToString() + " (32 Bit) \n";
                this.exceptionTextEditor.Text += "OS-Version: " + System.Environment.OSVersion.Version.ToString();
            }
        }
        
        #endregion

        #region Methods

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, infoEditor, copyButton
                , quitCitaviButton);

            base.Localize();
        }

        private void copyButton_Click(object sender, EventArgs e)
        {
            try
            {
                var data = $"{exceptionTextEditor.Text}\nCitavi-Version:{Environment.InformationalVersion.ToString(3)}";
                Clipboard2.SetDataObject(data, true);
            }

            catch (System.Runtime.InteropServices.ExternalException ex)
            {
                Telemetry.TrackException(ex);
                MessageBox.Show(this, Strings.ExternalClipboardError, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        #endregion

        #region Infragistics generated stuff.


        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.quitCitaviButton = new ZenlaNia.Controls.Button();
            this.infoEditor = new ZenlaNia.Controls.TextEditor();
            this.exceptionTextEditor = new ZenlaNia.Controls.TextEditor();
            this.messageEditor = new ZenlaNia.Controls.TextEditor();
            this.errorPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.copyButton = new ZenlaNia.Controls.Button();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // quitCitaviButton
            // 
            this.quitCitaviButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.quitCitaviButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.quitCitaviButton.Location = new System.Drawing.Point(466, 367);
            this.quitCitaviButton.Margin = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.quitCitaviButton.Name = "quitCitaviButton";
            this.quitCitaviButton.Size = new System.Drawing.Size(105, 23);
            this.quitCitaviButton.TabIndex = 6;
            this.quitCitaviButton.Text = "Citavi beenden";
            // 
            // infoEditor
            // 
            this.infoEditor.AllowCut = false;
            this.infoEditor.AllowPaste = false;
            this.infoEditor.AmbientBackColor = true;
            this.infoEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.infoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.infoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.infoEditor.Location = new System.Drawing.Point(52, 0);
            this.infoEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.infoEditor.Multiline = true;
            this.infoEditor.Name = "infoEditor";
            this.infoEditor.ReadOnly = true;
            this.infoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OneLetter;
            this.infoEditor.Size = new System.Drawing.Size(519, 20);
            this.infoEditor.TabIndex = 1;
            this.infoEditor.TabStop = false;
            this.infoEditor.Text = "Leider ist ein schwerwiegender Programmfehler aufgetreten";
            // 
            // exceptionTextEditor
            // 
            this.exceptionTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.exceptionTextEditor.Location = new System.Drawing.Point(52, 180);
            this.exceptionTextEditor.Multiline = true;
            this.exceptionTextEditor.Name = "exceptionTextEditor";
            this.exceptionTextEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.exceptionTextEditor.Size = new System.Drawing.Size(519, 135);
            this.exceptionTextEditor.TabIndex = 3;
            // 
            // messageEditor
            // 
            this.messageEditor.AllowCut = false;
            this.messageEditor.AllowPaste = false;
            this.messageEditor.AmbientBackColor = true;
            this.messageEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messageEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.messageEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.messageEditor.Location = new System.Drawing.Point(52, 30);
            this.messageEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.messageEditor.Multiline = true;
            this.messageEditor.Name = "messageEditor";
            this.messageEditor.ReadOnly = true;
            this.messageEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OneLetter;
            this.messageEditor.Size = new System.Drawing.Size(519, 130);
            this.messageEditor.TabIndex = 2;
            this.messageEditor.TabStop = false;
            // 
            // errorPictureBox
            // 
            this.errorPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
            this.errorPictureBox.Location = new System.Drawing.Point(0, 0);
            this.errorPictureBox.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.errorPictureBox.Name = "errorPictureBox";
            this.errorPictureBox.Size = new System.Drawing.Size(32, 32);
            this.errorPictureBox.TabIndex = 0;
            // 
            // copyButton
            // 
            this.copyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.copyButton.Location = new System.Drawing.Point(52, 320);
            this.copyButton.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new System.Drawing.Size(195, 23);
            this.copyButton.TabIndex = 4;
            this.copyButton.Text = "In die Zwischenablage kopieren";
            this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.exceptionTextEditor);
            this.contentPanel.Controls.Add(this.infoEditor);
            this.contentPanel.Controls.Add(this.messageEditor);
            this.contentPanel.Controls.Add(this.copyButton);
            this.contentPanel.Controls.Add(this.errorPictureBox);
            this.contentPanel.Controls.Add(this.quitCitaviButton);
            this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(571, 390);
            this.contentPanel.TabIndex = 0;
            // 
            // ClrExceptionDialog
            // 
            this.CancelButton = this.quitCitaviButton;
            this.ClientSize = new System.Drawing.Size(611, 420);
            this.Controls.Add(this.contentPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClrExceptionDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Citavi";
            this.TopMost = true;
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private ZenlaNia.Controls.Button quitCitaviButton;
        private TextEditor infoEditor;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox errorPictureBox;
        private TextEditor messageEditor;
        private ZenlaNia.Controls.Button copyButton;
        private System.Windows.Forms.Panel contentPanel;
        private TextEditor exceptionTextEditor;
        #endregion
    }
}
