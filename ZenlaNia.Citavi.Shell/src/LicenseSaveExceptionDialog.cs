/*
 * Dialog showing an exclamation icon and a read-only message built from the number of open
 * projects and their total reference count. OK closes it with DialogResult.OK. The EnterLicenseKey
 * command sets DialogResult.Retry instead, so the caller can tell the two apart.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Resources;
using ZenlaNia.Controls;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Shell
{
	internal class LicenseSaveExceptionDialog : ProjectShellForm
	{

		#region Constructors

		#region (protected) LicenseSaveExceptionDialog(ProjectShell projectShell)

		internal LicenseSaveExceptionDialog(ProjectShell projectShell) : base(projectShell)
		{
			InitializeComponent();

			this.iconPictureBox.Image = Properties.Resources.Exclamation32;
		}

		#endregion

		#endregion

		#region Events

		#region OnLoad
		protected override void OnLoad(EventArgs e)
		{
			// Sums references over all projects; for example, two projects with 30 and 12
			// references give 42, formatted with the plural text as (2, 42). Exactly one project
			// uses the singular text, which takes only the reference count. Zero projects fall to
			// the plural text with (0, 0).
			int numReferences = 0;
			foreach (var p in Program.Engine.Projects)
				numReferences += p.References.Count;

			string text;

			if (Program.Engine.Projects.Count == 1)
				text = String.Format(Strings.LicenseSaveExceptionExtendedInfoSingular, numReferences);
			else
				text = String.Format(Strings.LicenseSaveExceptionExtendedInfoPlural,
					Program.Engine.Projects.Count,
					numReferences);

			this.infoTextEditor.Text = text;

			base.OnLoad(e);
		}
		#endregion

		#endregion

		#region Methods

		#region Localize
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, this.okButton);

			base.Localize();
		}
		#endregion

		#region PerformCommand
		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case "EnterLicenseKey":
						// Setting DialogResult on a form shown with ShowDialog closes it.
						this.DialogResult = DialogResult.Retry;
						break;

					default:
						// Other keys go to HandlePerformCommandException with a null exception.
						// base.PerformCommand then runs for every key that has not thrown.
						this.HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex)
			{
				this.HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}
		#endregion

		#endregion

        #region Fields
        private System.Windows.Forms.Panel redrawPanel;
        private ZenlaNia.Controls.Button okButton;
        private TextEditor infoTextEditor;
        private PictureBox iconPictureBox;
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
		{
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.iconPictureBox = new System.Windows.Forms.PictureBox();
			this.infoTextEditor = new ZenlaNia.Controls.TextEditor();
			this.okButton = new ZenlaNia.Controls.Button();
			this.redrawPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// redrawPanel
			// 
			this.redrawPanel.Controls.Add(this.iconPictureBox);
			this.redrawPanel.Controls.Add(this.infoTextEditor);
			this.redrawPanel.Controls.Add(this.okButton);
			this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(20, 20);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(404, 269);
			this.redrawPanel.TabIndex = 0;
			// 
			// iconPictureBox
			// 
			this.iconPictureBox.Location = new System.Drawing.Point(0, 0);
			this.iconPictureBox.Name = "iconPictureBox";
			this.iconPictureBox.Size = new System.Drawing.Size(32, 32);
			this.iconPictureBox.TabIndex = 7;
			this.iconPictureBox.TabStop = false;
			// 
			// infoTextEditor
			// 
			this.infoTextEditor.AllowCut = false;
			this.infoTextEditor.AllowPaste = false;
			this.infoTextEditor.AmbientBackColor = true;
			this.infoTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.infoTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.infoTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.infoTextEditor.DetectHiddenLinks = true;
			this.infoTextEditor.Location = new System.Drawing.Point(35, 0);
			this.infoTextEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.infoTextEditor.Multiline = true;
			this.infoTextEditor.Name = "infoTextEditor";
			this.infoTextEditor.ReadOnly = true;
			this.infoTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OnMouse;
			this.infoTextEditor.ShowLinkTooltips = false;
			this.infoTextEditor.Size = new System.Drawing.Size(369, 236);
			this.infoTextEditor.TabIndex = 6;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(319, 246);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			// 
			// LicenseSaveExceptionDialog
			// 
			this.AcceptButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(444, 299);
			this.ControlBox = false;
			this.Controls.Add(this.redrawPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LicenseSaveExceptionDialog";
			this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Citavi";
			this.redrawPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
