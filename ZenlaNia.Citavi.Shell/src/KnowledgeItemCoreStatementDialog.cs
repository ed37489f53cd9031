using ZenlaNia.Citavi;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class KnowledgeItemCoreStatementDialog : ProjectShellForm
	{
		#region Variables

		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.RadioButton autoRadioButton;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.RadioButton manualRadioButton;
		private TextEditor autoEditor;
		private TextEditor manualEditor;
		private KnowledgeItem _knowledgeItem = null;
		private Panel contentPanel;

		#endregion

		#region Methods

		protected override void OnActivated( EventArgs e )
		{
			( this.autoRadioButton.Checked ? this.autoEditor : this.manualEditor ).Select();
			base.OnActivated(e);
		}

		[System.CodeDom.Compiler.GeneratedCode( "Windows Forms Designer", "2010" )]
		private void InitializeComponent()
		{
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.autoEditor = new ZenlaNia.Controls.TextEditor();
			this.manualRadioButton = new ZenlaNia.Controls.RadioButton();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.autoRadioButton = new ZenlaNia.Controls.RadioButton();
			this.manualEditor = new ZenlaNia.Controls.TextEditor();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point( 262, 183 );
			this.okButton.Margin = new System.Windows.Forms.Padding( 0 );
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size( 85, 23 );
			this.okButton.TabIndex = 5;
			this.okButton.Text = "OK";
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point( 353, 183 );
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size( 85, 23 );
			this.cancelledButton.TabIndex = 6;
			this.cancelledButton.Text = "Abbrechen";
			// 
			// contentPanel
			// 
			this.contentPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.contentPanel.Controls.Add( this.cancelledButton );
			this.contentPanel.Controls.Add( this.autoEditor );
			this.contentPanel.Controls.Add( this.okButton );
			this.contentPanel.Controls.Add( this.manualRadioButton );
			this.contentPanel.Controls.Add( this.titleLabel );
			this.contentPanel.Controls.Add( this.autoRadioButton );
			this.contentPanel.Controls.Add( this.manualEditor );
			this.contentPanel.Location = new System.Drawing.Point( 23, 23 );
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size( 438, 206 );
			this.contentPanel.TabIndex = 0;
			// 
			// autoEditor
			// 
			this.autoEditor.AllowCut = false;
			this.autoEditor.AllowPaste = false;
			this.autoEditor.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.autoEditor.BackColor = System.Drawing.SystemColors.ControlLight;
			this.autoEditor.Location = new System.Drawing.Point( 19, 56 );
			this.autoEditor.Margin = new System.Windows.Forms.Padding( 0, 0, 10, 0 );
			this.autoEditor.Multiline = true;
			this.autoEditor.Name = "autoEditor";
			this.autoEditor.ReadOnly = true;
			this.autoEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.autoEditor.Size = new System.Drawing.Size( 419, 41 );
			this.autoEditor.TabIndex = 2;
			this.autoEditor.Enter += new System.EventHandler( this.autoEditor_Enter );
			// 
			// manualRadioButton
			// 
			this.manualRadioButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.manualRadioButton.AutoSize = true;
			this.manualRadioButton.Location = new System.Drawing.Point( 0, 111 );
			this.manualRadioButton.Name = "manualRadioButton";
			this.manualRadioButton.Size = new System.Drawing.Size( 175, 19 );
			this.manualRadioButton.TabIndex = 3;
			this.manualRadioButton.Text = "einen selbst definierten Text:";
			this.manualRadioButton.Click += new System.EventHandler( this.manualRadioButton_Click );
			// 
			// titleLabel
			// 
			this.titleLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.titleLabel.Location = new System.Drawing.Point( 0, 0 );
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size( 331, 21 );
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.CaptionBold;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Welche Kernaussage soll dieses Zitat erhalten?";
			// 
			// autoRadioButton
			// 
			this.autoRadioButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.autoRadioButton.AutoSize = true;
			this.autoRadioButton.Location = new System.Drawing.Point( 0, 31 );
			this.autoRadioButton.Name = "autoRadioButton";
			this.autoRadioButton.Size = new System.Drawing.Size( 253, 19 );
			this.autoRadioButton.TabIndex = 1;
			this.autoRadioButton.Text = "den von Citavi automatisch erzeugten Text:";
			this.autoRadioButton.Click += new System.EventHandler( this.autoRadioButton_Click );
			// 
			// manualEditor
			// 
			this.manualEditor.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.manualEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.manualEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.InsertNewLine;
			this.manualEditor.Location = new System.Drawing.Point( 19, 136 );
			this.manualEditor.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 10 );
			this.manualEditor.Multiline = true;
			this.manualEditor.Name = "manualEditor";
			this.manualEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.manualEditor.Size = new System.Drawing.Size( 419, 41 );
			this.manualEditor.TabIndex = 4;
			this.manualEditor.Enter += new System.EventHandler( this.manualEditor_Enter );
			// 
			// KnowledgeItemCoreStatementDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size( 484, 242 );
			this.Controls.Add( this.contentPanel );
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size( 2000, 280 );
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size( 490, 280 );
			this.Name = "KnowledgeItemCoreStatementDialog";
			this.Padding = new System.Windows.Forms.Padding( 20, 20, 20, 10 );
			this.ShowInTaskbar = false;
			this.Text = "Kernaussage";
			this.contentPanel.ResumeLayout( false );
			this.contentPanel.PerformLayout();
			this.ResumeLayout( false );

		}

		internal KnowledgeItemCoreStatementDialog( ProjectShell projectShell, KnowledgeItem knowledgeItem )
			: base(projectShell)
		{
			InitializeComponent();

			_knowledgeItem = knowledgeItem;
			this.autoEditor.Text = _knowledgeItem.BuildAutoCoreStatement();
			this.manualEditor.Text = _knowledgeItem.CoreStatement;
		}

		#endregion

		#region Properties

		public UpdateType CoreStatementUpdateType
		{
			get
			{
				return this.autoRadioButton.Checked ? UpdateType.Automatic : UpdateType.Manual;
			}
		}

		public string ManualCoreStatement
		{
			get
			{
				return this.manualEditor.Text;
			}
		}

		#endregion

		#region Overrides

		protected override void ChangeColorScheme( ColorScheme colorScheme )
		{
			this.autoEditor.BackColor = colorScheme.ReadOnly;
			base.ChangeColorScheme( colorScheme );
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls( this, titleLabel, this.okButton, this.cancelledButton );

			switch ( this._knowledgeItem.KnowledgeItemType )
			{
				case KnowledgeItemType.File:
					this.autoRadioButton.Text = ControlTexts.KnowledgeItemCoreStatementDialog_autoRadioButton_Image;
					this.manualRadioButton.Text = ControlTexts.KnowledgeItemCoreStatementDialog_manualRadioButton_Image;
					this.titleLabel.Text = Strings.WhatImageCaption;
					break;
				default:
					this.autoRadioButton.Text = ControlTexts.KnowledgeItemCoreStatementDialog_autoRadioButton_Text;
					this.manualRadioButton.Text = ControlTexts.KnowledgeItemCoreStatementDialog_manualRadioButton_Text;
					break;
			}

			base.Localize();
		}

		protected override void UpdateGui()
		{
			try
			{
				if ( this.manualRadioButton.Checked && String.IsNullOrEmpty( this.manualEditor.Text ) )
				{
					this.okButton.Enabled = false;
				}
				else
				{
					this.okButton.Enabled = true;
				}
			}
			catch ( Exception ex )
			{
				Gibraltar.Agent.Log.Warning( ex, string.Empty, ex.Message, null );
			}

			base.UpdateGui();
		}

		#endregion

		#region EventHandlers

		private void autoEditor_Enter( object sender, EventArgs e )
		{
			this.autoRadioButton.Checked = true;
		}

		private void autoRadioButton_Click( object sender, EventArgs e )
		{
			this.autoEditor.Select();
		}

		private void manualEditor_Enter( object sender, EventArgs e )
		{
			this.manualRadioButton.Checked = true;
		}

		private void manualRadioButton_Click( object sender, EventArgs e )
		{
			this.manualEditor.Select();
		}

		#endregion
	}
}
