#region Using Directives

using System;
using System.Windows.Forms;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Button = ZenlaNia.Controls.Button;

#endregion Using Directives

namespace ZenlaNia.Citavi.Shell
{
	public class KeyReplacementInputDialog : FormBase
	{
		#region Variables
		private Button okButton;
		private Panel contentPanel;
		private TextEditor captionEditor;
		private TextEditor charTextEditor;
		private Button cancelledButton;
		#endregion

		#region Constructors

		public KeyReplacementInputDialog(Form dialogOwner) : base(dialogOwner)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			this.ActiveControl = this.charTextEditor;
		}

		#endregion

		#region Properties

		internal char Char { get => Convert.ToChar(charTextEditor.Text); }

		#endregion

		#region Methods

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, captionEditor, cancelledButton, okButton);

			base.Localize();
		}

		#endregion

		#region Event Handlers

		protected override void UpdateGui()
		{
			this.okButton.Enabled = charTextEditor.TextLength > 0;
			base.UpdateGui();
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
            this.okButton = new ZenlaNia.Controls.Button();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.charTextEditor = new ZenlaNia.Controls.TextEditor();
            this.captionEditor = new ZenlaNia.Controls.TextEditor();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(0, 31);
            this.okButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.charTextEditor);
            this.contentPanel.Controls.Add(this.captionEditor);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(174, 54);
            this.contentPanel.TabIndex = 0;
            // 
            // charTextEditor
            // 
            this.charTextEditor.Location = new System.Drawing.Point(89, 0);
            this.charTextEditor.MaxLength = 1;
            this.charTextEditor.Name = "charTextEditor";
            this.charTextEditor.Size = new System.Drawing.Size(85, 21);
            this.charTextEditor.TabIndex = 7;
            // 
            // captionEditor
            // 
            this.captionEditor.AllowCut = false;
            this.captionEditor.AllowPaste = false;
            this.captionEditor.AmbientBackColor = true;
            this.captionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.captionEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.captionEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.captionEditor.Location = new System.Drawing.Point(0, 0);
            this.captionEditor.Multiline = true;
            this.captionEditor.Name = "captionEditor";
            this.captionEditor.ReadOnly = true;
            this.captionEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Word;
            this.captionEditor.Size = new System.Drawing.Size(92, 20);
            this.captionEditor.TabIndex = 0;
            this.captionEditor.TabStop = false;
            this.captionEditor.Text = "Zeichen:";
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(89, 30);
            this.cancelledButton.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 6;
            this.cancelledButton.Text = "Abbrechen";
            // 
            // KeyReplacementInputDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(214, 84);
            this.ControlBox = false;
            this.Controls.Add(this.contentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "KeyReplacementInputDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zeichen hinzufügen";
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
