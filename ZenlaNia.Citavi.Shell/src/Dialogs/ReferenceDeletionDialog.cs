using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using ZenlaNia.Controls;
using SWPPDF = ZenlaNia.Pdf;
using Strings = ZenlaNia.Resources.Strings;
using Label = ZenlaNia.Controls.Label;
using Button = ZenlaNia.Controls.Button;
using TextEditor = ZenlaNia.Controls.TextEditor;

namespace ZenlaNia.Citavi.Shell.Dialogs
{
	public class ReferenceDeletionDialog : ProjectShellForm
	{
		private IContainer components = null;

	    private Reference _parent;
		private IEnumerable<Reference> _children;
		private Panel contentPanel;
		private Label titleLabel;
		private Button deleteButton;
		private PictureBox iconPictureBox;
		private TextEditor descriptionEditor;
		private Button doNotDeleteButton;
		private NavigationReferenceSmartRepeater smartRepeater;
		private Panel topLine;
		private System.Windows.Forms.Timer focusTimer;

		public ReferenceDeletionDialog(ProjectShellForm dialogOwner, Reference parent, IEnumerable<Reference> children) : base(dialogOwner)
		{
			_parent = parent;
			_children = children;
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			this.ApplyScaling();

			this.iconPictureBox.Image = Properties.Resources.Exclamation32.ScaleBitmap();

			descriptionEditor.Text = string.Format(Strings.DeleteParentReference, _parent, _parent.ReferenceType.NameLocalizedAsChild);

			var width = descriptionEditor.Width;
			descriptionEditor.Width = 100;
			descriptionEditor.Width = width;

			topLine.Top = descriptionEditor.Bottom + 10.ScaleY();
			topLine.BackColor = KnownColors.DarkLineGray;
			smartRepeater.Top = topLine.Bottom + 10.ScaleY();
			smartRepeater.Height = deleteButton.Top - smartRepeater.Top - 10.ScaleY();

			smartRepeater.DataSource = new NotificationCollection<Reference>(_children);

			focusTimer.Start();

			base.OnLoad(e);
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, new Control[]
			{
				titleLabel,
				deleteButton,
				doNotDeleteButton
			});
			base.Localize();
		}


		private void focusTimer_Tick(object sender, EventArgs e)
		{
			focusTimer.Stop();
			doNotDeleteButton.Select();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		[GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.topLine = new System.Windows.Forms.Panel();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.smartRepeater = new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.NavigationReferenceSmartRepeater();
			this.deleteButton = new ZenlaNia.Controls.Button();
			this.iconPictureBox = new System.Windows.Forms.PictureBox();
			this.descriptionEditor = new ZenlaNia.Controls.TextEditor();
			this.doNotDeleteButton = new ZenlaNia.Controls.Button();
			this.focusTimer = new System.Windows.Forms.Timer(this.components);
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.smartRepeater)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.topLine);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Controls.Add(this.smartRepeater);
			this.contentPanel.Controls.Add(this.deleteButton);
			this.contentPanel.Controls.Add(this.iconPictureBox);
			this.contentPanel.Controls.Add(this.descriptionEditor);
			this.contentPanel.Controls.Add(this.doNotDeleteButton);
			this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new System.Windows.Forms.Padding(62, 95, 0, 43);
			this.contentPanel.Size = new System.Drawing.Size(554, 392);
			this.contentPanel.TabIndex = 0;
			// 
			// topLine
			// 
			this.topLine.BackColor = System.Drawing.Color.Black;
			this.topLine.Location = new System.Drawing.Point(62, 82);
			this.topLine.Name = "topLine";
			this.topLine.Size = new System.Drawing.Size(492, 1);
			this.topLine.TabIndex = 2;
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(96, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.StatementHeadline;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Titel löschen";
			// 
			// smartRepeater
			// 
			this.smartRepeater.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.smartRepeater.Location = new System.Drawing.Point(62, 95);
			this.smartRepeater.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.smartRepeater.Name = "smartRepeater";
			this.smartRepeater.RowPaddingLeft = 0;
			this.smartRepeater.ScrollBarMinMaxButtonsVisible = Infragistics.Win.DefaultableBoolean.False;
			this.smartRepeater.ScrollValue = 0;
			this.smartRepeater.SelectionColorMember = ZenlaNia.Drawing.ColorSchemeMember.BackgroundWhite;
			this.smartRepeater.ShowShortTitle = false;
			this.smartRepeater.Size = new System.Drawing.Size(492, 254);
			this.smartRepeater.TabIndex = 3;
			this.smartRepeater.TabStop = false;
			// 
			// deleteButton
			// 
			this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.deleteButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.deleteButton.Location = new System.Drawing.Point(338, 369);
			this.deleteButton.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(105, 23);
			this.deleteButton.TabIndex = 4;
			this.deleteButton.Text = "Löschen";
			// 
			// iconPictureBox
			// 
			this.iconPictureBox.Location = new System.Drawing.Point(0, 34);
			this.iconPictureBox.Margin = new System.Windows.Forms.Padding(0, 0, 30, 0);
			this.iconPictureBox.Name = "iconPictureBox";
			this.iconPictureBox.Size = new System.Drawing.Size(32, 32);
			this.iconPictureBox.TabIndex = 2;
			this.iconPictureBox.TabStop = false;
			// 
			// descriptionEditor
			// 
			this.descriptionEditor.AllowCut = false;
			this.descriptionEditor.AllowPaste = false;
			this.descriptionEditor.AllowZoom = false;
			this.descriptionEditor.AmbientBackColor = true;
			this.descriptionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.descriptionEditor.AutoHeight = true;
			this.descriptionEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.descriptionEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.descriptionEditor.DetectHiddenLinks = true;
			this.descriptionEditor.Location = new System.Drawing.Point(62, 34);
			this.descriptionEditor.Multiline = true;
			this.descriptionEditor.Name = "descriptionEditor";
			this.descriptionEditor.ReadOnly = true;
			this.descriptionEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.On;
			this.descriptionEditor.ShowLinkTooltips = false;
			this.descriptionEditor.Size = new System.Drawing.Size(492, 21);
			this.descriptionEditor.TabIndex = 1;
			this.descriptionEditor.TabStop = false;
			this.descriptionEditor.Text = "Text";
			// 
			// doNotDeleteButton
			// 
			this.doNotDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.doNotDeleteButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.doNotDeleteButton.Location = new System.Drawing.Point(449, 369);
			this.doNotDeleteButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 10);
			this.doNotDeleteButton.Name = "doNotDeleteButton";
			this.doNotDeleteButton.Size = new System.Drawing.Size(105, 23);
			this.doNotDeleteButton.TabIndex = 5;
			this.doNotDeleteButton.Text = "Nicht löschen";
			// 
			// focusTimer
			// 
			this.focusTimer.Tick += new System.EventHandler(this.focusTimer_Tick);
			// 
			// ReferenceDeletionDialog
			// 
			this.CancelButton = this.doNotDeleteButton;
			this.ClientSize = new System.Drawing.Size(594, 422);
			this.ControlBox = false;
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReferenceDeletionDialog";
			this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Titel löschen";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.smartRepeater)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);

        }
		#endregion
	}
}
