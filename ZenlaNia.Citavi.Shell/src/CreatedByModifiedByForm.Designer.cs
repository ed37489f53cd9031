using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	partial class CreatedByModifiedByForm
	{
		private System.ComponentModel.IContainer components = null;
		private ZenlaNia.Controls.Button closeButton;
		private ZenlaNia.Controls.Label createdByLabel;
		private ZenlaNia.Controls.Label titleLabel;
		private System.Windows.Forms.Panel createdByPanel;
		private ZenlaNia.Controls.Label createdByOpenChatWindowLabel;
		private ZenlaNia.Controls.Label createdByAddTaskLabel;
		private ZenlaNia.Controls.TextEditor createdByTextEditor;
		private System.Windows.Forms.Panel modifiedByPanel;
		private ZenlaNia.Controls.Label modifiedByOpenChatWindowLabel;
		private ZenlaNia.Controls.Label modifiedByAddTaskLabel;
		private ZenlaNia.Controls.TextEditor modifiedByTextEditor;
		private ZenlaNia.Controls.Label modifiedByLabel;

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			closeButton = new ZenlaNia.Controls.Button();
			createdByLabel = new Label();
			titleLabel = new Label();
			createdByPanel = new System.Windows.Forms.Panel();
			createdByOpenChatWindowLabel = new Label();
			createdByAddTaskLabel = new Label();
			createdByTextEditor = new TextEditor();
			modifiedByPanel = new System.Windows.Forms.Panel();
			modifiedByOpenChatWindowLabel = new Label();
			modifiedByAddTaskLabel = new Label();
			modifiedByTextEditor = new TextEditor();
			modifiedByLabel = new Label();
			createdByPanel.SuspendLayout();
			modifiedByPanel.SuspendLayout();
			SuspendLayout();

			// closeButton
			closeButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			closeButton.Location = new System.Drawing.Point(365, 229);
			closeButton.Margin = new System.Windows.Forms.Padding(6, 20, 0, 0);
			closeButton.Name = "closeButton";
			closeButton.Size = new System.Drawing.Size(85, 23);
			closeButton.TabIndex = 18;
			closeButton.Text = "Schliessen";

			// createdByLabel
			createdByLabel.Location = new System.Drawing.Point(1, 2);
			createdByLabel.Name = "createdByLabel";
			createdByLabel.Size = new System.Drawing.Size(90, 15);
			createdByLabel.TabIndex = 19;
			createdByLabel.Text = "Erstellt von/am:";

			// titleLabel
			titleLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			titleLabel.AutoSize = false;
			titleLabel.Location = new System.Drawing.Point(20, 20);
			titleLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 10);
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new System.Drawing.Size(430, 19);
			titleLabel.Style = LabelStyle.Header2;
			titleLabel.TabIndex = 21;
			titleLabel.Text = "Schlagwort";

			// createdByPanel
			createdByPanel.Controls.Add(createdByOpenChatWindowLabel);
			createdByPanel.Controls.Add(createdByAddTaskLabel);
			createdByPanel.Controls.Add(createdByTextEditor);
			createdByPanel.Controls.Add(createdByLabel);
			createdByPanel.Location = new System.Drawing.Point(20, 60);
			createdByPanel.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
			createdByPanel.Name = "createdByPanel";
			createdByPanel.Size = new System.Drawing.Size(430, 85);
			createdByPanel.TabIndex = 24;

			// createdByOpenChatWindowLabel
			createdByOpenChatWindowLabel.Enabled = false;
			createdByOpenChatWindowLabel.Location = new System.Drawing.Point(123, 51);
			createdByOpenChatWindowLabel.Margin = new System.Windows.Forms.Padding(0, 5, 5, 0);
			createdByOpenChatWindowLabel.Name = "createdByOpenChatWindowLabel";
			createdByOpenChatWindowLabel.Size = new System.Drawing.Size(113, 15);
			createdByOpenChatWindowLabel.Style = LabelStyle.LinkLabel;
			createdByOpenChatWindowLabel.TabIndex = 23;
			createdByOpenChatWindowLabel.TabStop = true;
			createdByOpenChatWindowLabel.Text = "Chat-Fenster öffnen";
			createdByOpenChatWindowLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(createdByOpenChatWindowLabel_LinkClicked);

			// createdByAddTaskLabel
			createdByAddTaskLabel.Location = new System.Drawing.Point(123, 31);
			createdByAddTaskLabel.Margin = new System.Windows.Forms.Padding(0, 10, 5, 0);
			createdByAddTaskLabel.Name = "createdByAddTaskLabel";
			createdByAddTaskLabel.Size = new System.Drawing.Size(134, 15);
			createdByAddTaskLabel.Style = LabelStyle.LinkLabel;
			createdByAddTaskLabel.TabIndex = 22;
			createdByAddTaskLabel.TabStop = true;
			createdByAddTaskLabel.Text = "Neue Aufgabe zuweisen";
			createdByAddTaskLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(createdByAddTaskLabel_LinkClicked);

			// createdByTextEditor
			createdByTextEditor.AllowCut = false;
			createdByTextEditor.AllowPaste = false;
			createdByTextEditor.Location = new System.Drawing.Point(126, 0);
			createdByTextEditor.Name = "createdByTextEditor";
			createdByTextEditor.ReadOnly = true;
			createdByTextEditor.Size = new System.Drawing.Size(304, 21);
			createdByTextEditor.TabIndex = 21;

			// modifiedByPanel
			modifiedByPanel.Controls.Add(modifiedByOpenChatWindowLabel);
			modifiedByPanel.Controls.Add(modifiedByAddTaskLabel);
			modifiedByPanel.Controls.Add(modifiedByTextEditor);
			modifiedByPanel.Controls.Add(modifiedByLabel);
			modifiedByPanel.Location = new System.Drawing.Point(20, 145);
			modifiedByPanel.Name = "modifiedByPanel";
			modifiedByPanel.Size = new System.Drawing.Size(430, 73);
			modifiedByPanel.TabIndex = 25;

			// modifiedByOpenChatWindowLabel
			modifiedByOpenChatWindowLabel.Enabled = false;
			modifiedByOpenChatWindowLabel.Location = new System.Drawing.Point(123, 51);
			modifiedByOpenChatWindowLabel.Margin = new System.Windows.Forms.Padding(0, 5, 5, 0);
			modifiedByOpenChatWindowLabel.Name = "modifiedByOpenChatWindowLabel";
			modifiedByOpenChatWindowLabel.Size = new System.Drawing.Size(113, 15);
			modifiedByOpenChatWindowLabel.Style = LabelStyle.LinkLabel;
			modifiedByOpenChatWindowLabel.TabIndex = 23;
			modifiedByOpenChatWindowLabel.TabStop = true;
			modifiedByOpenChatWindowLabel.Text = "Chat-Fenster öffnen";
			modifiedByOpenChatWindowLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(modifiedByOpenChatWindowLabel_LinkClicked);

			// modifiedByAddTaskLabel
			modifiedByAddTaskLabel.Location = new System.Drawing.Point(123, 31);
			modifiedByAddTaskLabel.Margin = new System.Windows.Forms.Padding(0, 10, 5, 0);
			modifiedByAddTaskLabel.Name = "modifiedByAddTaskLabel";
			modifiedByAddTaskLabel.Size = new System.Drawing.Size(134, 15);
			modifiedByAddTaskLabel.Style = LabelStyle.LinkLabel;
			modifiedByAddTaskLabel.TabIndex = 22;
			modifiedByAddTaskLabel.TabStop = true;
			modifiedByAddTaskLabel.Text = "Neue Aufgabe zuweisen";
			modifiedByAddTaskLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(modifiedByAddTaskLabel_LinkClicked);

			// modifiedByTextEditor
			modifiedByTextEditor.AllowCut = false;
			modifiedByTextEditor.AllowPaste = false;
			modifiedByTextEditor.Location = new System.Drawing.Point(126, 0);
			modifiedByTextEditor.Name = "modifiedByTextEditor";
			modifiedByTextEditor.ReadOnly = true;
			modifiedByTextEditor.Size = new System.Drawing.Size(304, 21);
			modifiedByTextEditor.TabIndex = 21;

			// modifiedByLabel
			modifiedByLabel.Location = new System.Drawing.Point(1, 2);
			modifiedByLabel.Name = "modifiedByLabel";
			modifiedByLabel.Size = new System.Drawing.Size(103, 15);
			modifiedByLabel.TabIndex = 19;
			modifiedByLabel.Text = "Geändert von/am:";

			// CreatedByModifiedByForm
			AcceptButton = closeButton;
			CancelButton = closeButton;
			ClientSize = new System.Drawing.Size(469, 261);
			Controls.Add(createdByPanel);
			Controls.Add(modifiedByPanel);
			Controls.Add(titleLabel);
			Controls.Add(closeButton);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "CreatedByModifiedByForm";
			Text = "Erstellt / Geändert von";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			createdByPanel.ResumeLayout(false);
			createdByPanel.PerformLayout();
			modifiedByPanel.ResumeLayout(false);
			modifiedByPanel.PerformLayout();
			ResumeLayout(false);
		}
	}
}
