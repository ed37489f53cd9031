using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class AttachmentFolderWarningDialog : ProjectShellForm
	{
		#region Fields

		private Panel contentPanel;
		private IContainer components;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Label defaultAttachmentsFolderPathLabel;
		private TextEditor defaultAttachmentsFolderPathEditor;
		private ZenlaNia.Controls.Label attachmentsFolderPathLabel;
		private TextEditor attachmentsFolderPathEditor;
		private TextEditor messageEditor;
		private ZenlaNia.Controls.Label showInExplorerLabel;
		private System.Windows.Forms.Timer startTimer;
		#endregion

		#region Methods

		protected override void OnLoad(EventArgs e)
		{
			attachmentsFolderPathEditor.Text = Project.ProjectSettings.AttachmentsFolderPath;
			defaultAttachmentsFolderPathEditor.Text = Project.Addresses.AttachmentsFolderPath;

			base.OnLoad(e);
		}
		internal AttachmentFolderWarningDialog(ProjectShellForm dialogOwner) : base(dialogOwner)
		{
			InitializeComponent();
		}
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, attachmentsFolderPathLabel, defaultAttachmentsFolderPathLabel, okButton);

			messageEditor.Text = Strings.AttachmentsFolderWarning;
			showInExplorerLabel.Text = ControlTexts.ProjectPropertiesDialog_showInExplorerLabel;

			base.Localize();
		}
		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case "FixAttachmentsFolderPath":

						DialogResult = DialogResult.OK;
						ProjectShell.ShowProjectProperties(DialogOwner, ProjectPropertiesDialogTabPage.Paths);
						break;
					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}

		#endregion Methods

		#region EventHandlers

		private void showInExplorerLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Program.ShowFileInWindowsExplorerSafe(this, defaultAttachmentsFolderPathEditor.Text);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void StartTimer_Tick(object sender, EventArgs e)
		{
			startTimer.Stop();
			startTimer.Enabled = false;

			if(Project.Addresses.HasProjectWriteAndAttachmentsFolderReadPermissionsMismatch)
			{
				MessageBox.Show(this, Strings.ProjectAddresses_HasProjectWriteAndAttachmentsFolderReadPermissionsMismatch, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#endregion EventHandlers

		#region Designer

		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			components = new Container();
			contentPanel = new Panel();
			showInExplorerLabel = new ZenlaNia.Controls.Label();
			defaultAttachmentsFolderPathLabel = new ZenlaNia.Controls.Label();
			defaultAttachmentsFolderPathEditor = new TextEditor();
			attachmentsFolderPathLabel = new ZenlaNia.Controls.Label();
			attachmentsFolderPathEditor = new TextEditor();
			messageEditor = new TextEditor();
			okButton = new ZenlaNia.Controls.Button();
			startTimer = new System.Windows.Forms.Timer(components);
			contentPanel.SuspendLayout();
			SuspendLayout();
			// 
			// contentPanel
			// 
			contentPanel.Controls.Add(showInExplorerLabel);
			contentPanel.Controls.Add(defaultAttachmentsFolderPathLabel);
			contentPanel.Controls.Add(defaultAttachmentsFolderPathEditor);
			contentPanel.Controls.Add(attachmentsFolderPathLabel);
			contentPanel.Controls.Add(attachmentsFolderPathEditor);
			contentPanel.Controls.Add(messageEditor);
			contentPanel.Controls.Add(okButton);
			contentPanel.Cursor = Cursors.Default;
			contentPanel.Dock = DockStyle.Fill;
			contentPanel.Location = new Point(20, 20);
			contentPanel.Name = "contentPanel";
			contentPanel.Size = new Size(585, 381);
			contentPanel.TabIndex = 0;
			// 
			// showInExplorerLabel
			// 
			showInExplorerLabel.Location = new Point(0, 312);
			showInExplorerLabel.Margin = new Padding(0, 5, 5, 0);
			showInExplorerLabel.Name = "showInExplorerLabel";
			showInExplorerLabel.Size = new Size(199, 15);
			showInExplorerLabel.Style = LabelStyle.Link;
			showInExplorerLabel.TabIndex = 5;
			showInExplorerLabel.TabStop = true;
			showInExplorerLabel.Text = "Ordner im Windows-Explorer öffnen";
			showInExplorerLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(showInExplorerLabel_LinkClicked);
			// 
			// defaultAttachmentsFolderPathLabel
			// 
			defaultAttachmentsFolderPathLabel.Location = new Point(0, 246);
			defaultAttachmentsFolderPathLabel.Margin = new Padding(0, 20, 0, 10);
			defaultAttachmentsFolderPathLabel.Name = "defaultAttachmentsFolderPathLabel";
			defaultAttachmentsFolderPathLabel.Size = new Size(152, 15);
			defaultAttachmentsFolderPathLabel.TabIndex = 3;
			defaultAttachmentsFolderPathLabel.Text = "Pfad des Standard-Ordners:";
			// 
			// defaultAttachmentsFolderPathEditor
			// 
			defaultAttachmentsFolderPathEditor.AllowCut = false;
			defaultAttachmentsFolderPathEditor.AllowPaste = false;
			defaultAttachmentsFolderPathEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			defaultAttachmentsFolderPathEditor.Location = new Point(0, 271);
			defaultAttachmentsFolderPathEditor.Multiline = true;
			defaultAttachmentsFolderPathEditor.Name = "defaultAttachmentsFolderPathEditor";
			defaultAttachmentsFolderPathEditor.ReadOnly = true;
			defaultAttachmentsFolderPathEditor.Size = new Size(585, 36);
			defaultAttachmentsFolderPathEditor.TabIndex = 4;
			// 
			// attachmentsFolderPathLabel
			// 
			attachmentsFolderPathLabel.Location = new Point(0, 165);
			attachmentsFolderPathLabel.Margin = new Padding(0, 20, 0, 10);
			attachmentsFolderPathLabel.Name = "attachmentsFolderPathLabel";
			attachmentsFolderPathLabel.Size = new Size(168, 15);
			attachmentsFolderPathLabel.TabIndex = 1;
			attachmentsFolderPathLabel.Text = "Pfad des Attachment-Ordners:";
			// 
			// attachmentsFolderPathEditor
			// 
			attachmentsFolderPathEditor.AllowCut = false;
			attachmentsFolderPathEditor.AllowPaste = false;
			attachmentsFolderPathEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			attachmentsFolderPathEditor.Location = new Point(0, 190);
			attachmentsFolderPathEditor.Multiline = true;
			attachmentsFolderPathEditor.Name = "attachmentsFolderPathEditor";
			attachmentsFolderPathEditor.ReadOnly = true;
			attachmentsFolderPathEditor.Size = new Size(585, 36);
			attachmentsFolderPathEditor.TabIndex = 2;
			// 
			// messageEditor
			// 
			messageEditor.AllowCut = false;
			messageEditor.AllowPaste = false;
			messageEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			messageEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			messageEditor.Cursor = Cursors.Arrow;
			messageEditor.DetectHiddenLinks = true;
			messageEditor.Location = new Point(0, 0);
			messageEditor.Multiline = true;
			messageEditor.Name = "messageEditor";
			messageEditor.ReadOnly = true;
			messageEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			messageEditor.Size = new Size(585, 150);
			messageEditor.TabIndex = 0;
			// 
			// okButton
			// 
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(500, 358);
			okButton.Name = "okButton";
			okButton.Size = new Size(85, 23);
			okButton.TabIndex = 6;
			okButton.Text = "OK";
			// 
			// startTimer
			// 
			startTimer.Enabled = true;
			startTimer.Interval = 300;
			startTimer.Tick += new EventHandler(StartTimer_Tick);
			// 
			// AttachmentFolderWarningDialog
			// 
			AcceptButton = okButton;
			ClientSize = new Size(625, 411);
			Controls.Add(contentPanel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "AttachmentFolderWarningDialog";
			Padding = new Padding(20, 20, 20, 10);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			contentPanel.ResumeLayout(false);
			contentPanel.PerformLayout();
			ResumeLayout(false);
		}

		#endregion Designer
	}
}
