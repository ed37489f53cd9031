using System.Windows.Forms;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Help;


namespace ZenlaNia.Citavi.Shell
{
	partial class EntityLinkForm
	{

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.contentPanel = new System.Windows.Forms.Panel();
			this.createdModifedInfoMenuButton = new ZenlaNia.Controls.MenuButton3();
			this.goToTargetButton = new ZenlaNia.Controls.MenuButton3();
			this.goToSourceButton = new ZenlaNia.Controls.MenuButton3();
			this.positiveLabel = new ZenlaNia.Controls.Label();
			this.negativeLabel = new ZenlaNia.Controls.Label();
			this.relationTypeEditor = new ZenlaNia.Citavi.Shell.Controls.Editors.RelationTypeEditor();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.notesEditor = new ZenlaNia.Controls.TextEditor();
			this.notesLabel = new ZenlaNia.Controls.Label();
			this.targetDataEditor = new ZenlaNia.Controls.TextEditor();
			this.sourceDataEditor = new ZenlaNia.Controls.TextEditor();
			this.relationTypeLabel = new ZenlaNia.Controls.Label();
			this.targetDataLabel = new ZenlaNia.Controls.Label();
			this.sourceDataLabel = new ZenlaNia.Controls.Label();
			this.targetEditor = new ZenlaNia.Controls.TextEditor();
			this.targetLabel = new ZenlaNia.Controls.Label();
			this.sourceEditor = new ZenlaNia.Controls.TextEditor();
			this.sourceLabel = new ZenlaNia.Controls.Label();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.contentPanel.SuspendLayout();
			this.paddingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.createdModifedInfoMenuButton);
			this.contentPanel.Controls.Add(this.goToTargetButton);
			this.contentPanel.Controls.Add(this.goToSourceButton);
			this.contentPanel.Controls.Add(this.positiveLabel);
			this.contentPanel.Controls.Add(this.negativeLabel);
			this.contentPanel.Controls.Add(this.relationTypeEditor);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.notesEditor);
			this.contentPanel.Controls.Add(this.notesLabel);
			this.contentPanel.Controls.Add(this.targetDataEditor);
			this.contentPanel.Controls.Add(this.sourceDataEditor);
			this.contentPanel.Controls.Add(this.relationTypeLabel);
			this.contentPanel.Controls.Add(this.targetDataLabel);
			this.contentPanel.Controls.Add(this.sourceDataLabel);
			this.contentPanel.Controls.Add(this.targetEditor);
			this.contentPanel.Controls.Add(this.targetLabel);
			this.contentPanel.Controls.Add(this.sourceEditor);
			this.contentPanel.Controls.Add(this.sourceLabel);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(494, 302);
			this.contentPanel.TabIndex = 0;
			// 
			// createdModifedInfoMenuButton
			// 
			this.createdModifedInfoMenuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.createdModifedInfoMenuButton.FlatAppearance.BorderSize = 0;
			this.createdModifedInfoMenuButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CreatedModifiedInfo;
			this.createdModifedInfoMenuButton.Location = new System.Drawing.Point(0, 278);
			this.createdModifedInfoMenuButton.Name = "createdModifedInfoMenuButton";
			this.createdModifedInfoMenuButton.Padding = new System.Windows.Forms.Padding(0, 0, 2, 1);
			this.createdModifedInfoMenuButton.Size = new System.Drawing.Size(24, 24);
			this.createdModifedInfoMenuButton.TabIndex = 19;
			this.createdModifedInfoMenuButton.UseVisualStyleBackColor = true;
			this.createdModifedInfoMenuButton.Click += new System.EventHandler(this.createdModifedInfoMenuButton_Click);
			// 
			// goToTargetButton
			// 
			this.goToTargetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.goToTargetButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GoToLinkedReference;
			this.goToTargetButton.Location = new System.Drawing.Point(472, 108);
			this.goToTargetButton.Name = "goToTargetButton";
			this.goToTargetButton.Size = new System.Drawing.Size(22, 22);
			this.goToTargetButton.TabIndex = 8;
			this.goToTargetButton.Click += new System.EventHandler(this.goToTargetButton_Click);
			// 
			// goToSourceButton
			// 
			this.goToSourceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.goToSourceButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GoToLinkedReference;
			this.goToSourceButton.Location = new System.Drawing.Point(472, 38);
			this.goToSourceButton.Margin = new System.Windows.Forms.Padding(0);
			this.goToSourceButton.Name = "goToSourceButton";
			this.goToSourceButton.Size = new System.Drawing.Size(22, 22);
			this.goToSourceButton.TabIndex = 3;
			this.goToSourceButton.Click += new System.EventHandler(this.goToSourceButton_Click);
			// 
			// positiveLabel
			// 
			this.positiveLabel.Location = new System.Drawing.Point(130, 182);
			this.positiveLabel.Name = "positiveLabel";
			this.positiveLabel.Size = new System.Drawing.Size(42, 15);
			this.positiveLabel.TabIndex = 12;
			this.positiveLabel.Text = "positiv";
			// 
			// negativeLabel
			// 
			this.negativeLabel.Location = new System.Drawing.Point(283, 182);
			this.negativeLabel.Name = "negativeLabel";
			this.negativeLabel.Size = new System.Drawing.Size(46, 15);
			this.negativeLabel.TabIndex = 14;
			this.negativeLabel.Text = "negativ";
			// 
			// relationTypeEditor
			// 
			this.relationTypeEditor.Location = new System.Drawing.Point(182, 180);
			this.relationTypeEditor.Margin = new System.Windows.Forms.Padding(0);
			this.relationTypeEditor.Name = "relationTypeEditor";
			this.relationTypeEditor.Size = new System.Drawing.Size(87, 20);
			this.relationTypeEditor.TabIndex = 13;
			this.relationTypeEditor.Validating += new System.ComponentModel.CancelEventHandler(this.relationTypeEditor_Validating);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(409, 279);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 18;
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(318, 279);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 17;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// notesEditor
			// 
			this.notesEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.notesEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.notesEditor.DetectLinks = true;
			this.notesEditor.Location = new System.Drawing.Point(130, 202);
			this.notesEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.notesEditor.Multiline = true;
			this.notesEditor.Name = "notesEditor";
			this.notesEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
			this.notesEditor.Size = new System.Drawing.Size(364, 65);
			this.notesEditor.TabIndex = 16;
			this.notesEditor.Validating += new System.ComponentModel.CancelEventHandler(this.notesEditor_Validating);
			// 
			// notesLabel
			// 
			this.notesLabel.Location = new System.Drawing.Point(0, 205);
			this.notesLabel.Name = "notesLabel";
			this.notesLabel.Size = new System.Drawing.Size(38, 15);
			this.notesLabel.TabIndex = 15;
			this.notesLabel.Text = "Notiz:";
			// 
			// targetDataEditor
			// 
			this.targetDataEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.targetDataEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.targetDataEditor.Location = new System.Drawing.Point(130, 130);
			this.targetDataEditor.Name = "targetDataEditor";
			this.targetDataEditor.Size = new System.Drawing.Size(364, 21);
			this.targetDataEditor.TabIndex = 10;
			this.targetDataEditor.Validating += new System.ComponentModel.CancelEventHandler(this.targetDataEditor_Validating);
			// 
			// sourceDataEditor
			// 
			this.sourceDataEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sourceDataEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.sourceDataEditor.Location = new System.Drawing.Point(130, 60);
			this.sourceDataEditor.Name = "sourceDataEditor";
			this.sourceDataEditor.Size = new System.Drawing.Size(364, 21);
			this.sourceDataEditor.TabIndex = 5;
			this.sourceDataEditor.Validating += new System.ComponentModel.CancelEventHandler(this.sourceDataEditor_Validating);
			// 
			// relationTypeLabel
			// 
			this.relationTypeLabel.Location = new System.Drawing.Point(0, 182);
			this.relationTypeLabel.Name = "relationTypeLabel";
			this.relationTypeLabel.Size = new System.Drawing.Size(100, 15);
			this.relationTypeLabel.TabIndex = 11;
			this.relationTypeLabel.Text = "Art des Verweises:";
			// 
			// targetDataLabel
			// 
			this.targetDataLabel.Location = new System.Drawing.Point(0, 133);
			this.targetDataLabel.Name = "targetDataLabel";
			this.targetDataLabel.Size = new System.Drawing.Size(42, 15);
			this.targetDataLabel.TabIndex = 9;
			this.targetDataLabel.Text = "Seiten:";
			// 
			// sourceDataLabel
			// 
			this.sourceDataLabel.Location = new System.Drawing.Point(0, 63);
			this.sourceDataLabel.Name = "sourceDataLabel";
			this.sourceDataLabel.Size = new System.Drawing.Size(42, 15);
			this.sourceDataLabel.TabIndex = 4;
			this.sourceDataLabel.Text = "Seiten:";
			// 
			// targetEditor
			// 
			this.targetEditor.AllowCut = false;
			this.targetEditor.AllowPaste = false;
			this.targetEditor.AllowUndo = false;
			this.targetEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.targetEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.targetEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Button;
			this.targetEditor.Location = new System.Drawing.Point(130, 110);
			this.targetEditor.Name = "targetEditor";
			this.targetEditor.ReadOnly = true;
			this.targetEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.File;
			this.targetEditor.Size = new System.Drawing.Size(342, 21);
			this.targetEditor.TabIndex = 7;
			this.targetEditor.AutoCompleted += new System.EventHandler(this.targetEditor_AutoCompleted);
			this.targetEditor.BeforeDropDown += new System.EventHandler(this.targetEditor_BeforeDropDown);
			// 
			// targetLabel
			// 
			this.targetLabel.Location = new System.Drawing.Point(0, 110);
			this.targetLabel.Name = "targetLabel";
			this.targetLabel.Size = new System.Drawing.Size(96, 19);
			this.targetLabel.Style = ZenlaNia.Controls.LabelStyle.LeftBottom;
			this.targetLabel.TabIndex = 6;
			this.targetLabel.Text = "...auf den Titel:";
			// 
			// sourceEditor
			// 
			this.sourceEditor.AllowCut = false;
			this.sourceEditor.AllowPaste = false;
			this.sourceEditor.AllowUndo = false;
			this.sourceEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sourceEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.sourceEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Button;
			this.sourceEditor.Location = new System.Drawing.Point(130, 40);
			this.sourceEditor.Name = "sourceEditor";
			this.sourceEditor.ReadOnly = true;
			this.sourceEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.File;
			this.sourceEditor.Size = new System.Drawing.Size(342, 21);
			this.sourceEditor.TabIndex = 2;
			this.sourceEditor.AutoCompleted += new System.EventHandler(this.sourceEditor_AutoCompleted);
			this.sourceEditor.BeforeDropDown += new System.EventHandler(this.sourceEditor_BeforeDropDown);
			// 
			// sourceLabel
			// 
			this.sourceLabel.Location = new System.Drawing.Point(0, 40);
			this.sourceLabel.Name = "sourceLabel";
			this.sourceLabel.Size = new System.Drawing.Size(104, 19);
			this.sourceLabel.Style = ZenlaNia.Controls.LabelStyle.LeftBottom;
			this.sourceLabel.TabIndex = 1;
			this.sourceLabel.Text = "...von dem Titel:";
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(73, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Form;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Verweis...";
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(534, 0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 332);
			this.helpBox.TabIndex = 3;
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(534, 332);
			this.paddingPanel.TabIndex = 0;
			// 
			// EntityLinkForm
			// 
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(734, 332);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.HasDynamicHelpContext = true;
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(650, 350);
			this.Name = "EntityLinkForm";
			this.Text = "Verweis";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.paddingPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		protected System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.TextEditor sourceEditor;
		private ZenlaNia.Controls.Label sourceLabel;
		private ZenlaNia.Controls.TextEditor sourceDataEditor;
		private ZenlaNia.Controls.Label sourceDataLabel;
		private ZenlaNia.Controls.TextEditor notesEditor;
		private ZenlaNia.Controls.Label notesLabel;
		private CitaviHelpBox helpBox;
		private ZenlaNia.Controls.Label titleLabel;
		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Controls.TextEditor targetDataEditor;
		private ZenlaNia.Controls.Label targetDataLabel;
		private ZenlaNia.Controls.TextEditor targetEditor;
		private ZenlaNia.Controls.Label targetLabel;
		private ZenlaNia.Controls.Label relationTypeLabel;
		private RelationTypeEditor relationTypeEditor;
		private ZenlaNia.Controls.Label positiveLabel;
		private ZenlaNia.Controls.Label negativeLabel;
		private MenuButton3 goToTargetButton;
		private MenuButton3 goToSourceButton;
		private MenuButton3 createdModifedInfoMenuButton;
	}
}
