using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;


namespace ZenlaNia.Citavi.Shell
{
	public class UngroupedReferencesSettingsForm : ProjectShellForm
	{
		#region Private Members

		private UngroupedReferencesSettings _settings;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button okButton;
		private Panel paddingPanel;
		private Panel redrawPanel;
		private Panel redrawPanel_Fill_Panel;
		private Panel contentPanel;
		private Panel captionPanel;
		private ZenlaNia.Controls.RadioButton noCaptionRadioButton;
		private ZenlaNia.Controls.Label captionLabel;
		private TextEditor manualCaptionEditor;
		private ZenlaNia.Controls.RadioButton manualCaptionRadioButton;
		private ZenlaNia.Controls.CheckBox suppressCheckBox;
		private ZenlaNia.Controls.RadioButton topRadioButton;
		private ZenlaNia.Controls.Label positionLabel;
		private ZenlaNia.Controls.RadioButton bottomRadioButton;

		#endregion

		protected override void OnLoad(System.EventArgs e)
		{
			if ( DesignMode )
				return;
			
			// Radio
			if ( _settings.Position == UngroupedReferencesPosition.Bottom )
				bottomRadioButton.Checked = true;
			else
				topRadioButton.Checked = true;

			// Caption
			if ( string.IsNullOrEmpty( _settings.Caption ) )
				noCaptionRadioButton.Checked = true;
			else
			{
				manualCaptionRadioButton.Checked = true;
				manualCaptionEditor.Text = _settings.Caption;
			}

			// Suppress Title
			suppressCheckBox.Checked = _settings.Suppress;

			base.OnLoad( e );
		}

		#region Constructors

		public UngroupedReferencesSettingsForm()
		{
			InitializeComponent();
		}

		internal UngroupedReferencesSettingsForm( ProjectShellForm dialogOwner, UngroupedReferencesSettings settings )
            : base( dialogOwner )
		{
			InitializeComponent();
			_settings = settings;

		}

		#endregion
		#region Properties

		public UngroupedReferencesSettings Settings
		{
			get
			{
				_settings.Caption = noCaptionRadioButton.Checked ? string.Empty : manualCaptionEditor.Text;
				_settings.Position = bottomRadioButton.Checked ? UngroupedReferencesPosition.Bottom : UngroupedReferencesPosition.Top;
				_settings.Suppress = suppressCheckBox.Checked;
				return this._settings;
			}
		}

		#endregion
		#region Methods

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls( this,
				positionLabel,
				topRadioButton,
				bottomRadioButton,
				okButton,
				cancelledButton );

			captionLabel.Text = ControlTexts.BibliographyGroupingForm_captionLabel;
			noCaptionRadioButton.Text = ControlTexts.BibliographyGroupingForm_noCaption;
			manualCaptionRadioButton.Text = ControlTexts.BibliographyGroupingForm_manualCaption;
			suppressCheckBox.Text = ControlTexts.BibliographyGroupingForm_suppressCheckBox;
			base.Localize( );
		}

		#endregion

		#region EventHandlers

		private void okButton_Click( object sender, System.EventArgs e )
		{
			base.DialogResult = DialogResult.OK;
		}
		private void manualCaptionEditor_Enter( object sender, System.EventArgs e )
		{
			manualCaptionRadioButton.Checked = true;
		}
		#endregion

		[System.CodeDom.Compiler.GeneratedCode( "Windows Forms Designer", "2010" )]
		private void InitializeComponent()
		{
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.captionPanel = new System.Windows.Forms.Panel();
            this.noCaptionRadioButton = new ZenlaNia.Controls.RadioButton();
            this.captionLabel = new ZenlaNia.Controls.Label();
            this.manualCaptionEditor = new ZenlaNia.Controls.TextEditor();
            this.manualCaptionRadioButton = new ZenlaNia.Controls.RadioButton();
            this.suppressCheckBox = new ZenlaNia.Controls.CheckBox();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.topRadioButton = new ZenlaNia.Controls.RadioButton();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.positionLabel = new ZenlaNia.Controls.Label();
            this.okButton = new ZenlaNia.Controls.Button();
            this.bottomRadioButton = new ZenlaNia.Controls.RadioButton();
            this.redrawPanel = new System.Windows.Forms.Panel();
            this.redrawPanel_Fill_Panel = new System.Windows.Forms.Panel();
            this.paddingPanel.SuspendLayout();
            this.captionPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.redrawPanel.SuspendLayout();
            this.redrawPanel_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.captionPanel);
            this.paddingPanel.Controls.Add(this.suppressCheckBox);
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(384, 361);
            this.paddingPanel.TabIndex = 0;
            // 
            // captionPanel
            // 
            this.captionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.captionPanel.Controls.Add(this.noCaptionRadioButton);
            this.captionPanel.Controls.Add(this.captionLabel);
            this.captionPanel.Controls.Add(this.manualCaptionEditor);
            this.captionPanel.Controls.Add(this.manualCaptionRadioButton);
            this.captionPanel.Location = new System.Drawing.Point(20, 132);
            this.captionPanel.Name = "captionPanel";
            this.captionPanel.Size = new System.Drawing.Size(344, 102);
            this.captionPanel.TabIndex = 1;
            // 
            // noCaptionRadioButton
            // 
            this.noCaptionRadioButton.AutoSize = true;
            this.noCaptionRadioButton.Checked = true;
            this.noCaptionRadioButton.Location = new System.Drawing.Point(0, 30);
            this.noCaptionRadioButton.Name = "noCaptionRadioButton";
            this.noCaptionRadioButton.Size = new System.Drawing.Size(58, 19);
            this.noCaptionRadioButton.TabIndex = 1;
            this.noCaptionRadioButton.TabStop = true;
            this.noCaptionRadioButton.Text = "Keiner";
            this.noCaptionRadioButton.UseVisualStyleBackColor = true;
            // 
            // captionLabel
            // 
            this.captionLabel.Location = new System.Drawing.Point(-2, 0);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.Size = new System.Drawing.Size(76, 19);
            this.captionLabel.Style = ZenlaNia.Controls.LabelStyle.Small;
            this.captionLabel.TabIndex = 0;
            this.captionLabel.Text = "Überschrift";
            // 
            // manualCaptionEditor
            // 
            this.manualCaptionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.manualCaptionEditor.Location = new System.Drawing.Point(19, 75);
            this.manualCaptionEditor.Name = "manualCaptionEditor";
            this.manualCaptionEditor.Size = new System.Drawing.Size(325, 21);
            this.manualCaptionEditor.TabIndex = 3;
            this.manualCaptionEditor.Enter += new System.EventHandler(this.manualCaptionEditor_Enter);
            // 
            // manualCaptionRadioButton
            // 
            this.manualCaptionRadioButton.AutoSize = true;
            this.manualCaptionRadioButton.Location = new System.Drawing.Point(0, 50);
            this.manualCaptionRadioButton.Name = "manualCaptionRadioButton";
            this.manualCaptionRadioButton.Size = new System.Drawing.Size(71, 19);
            this.manualCaptionRadioButton.TabIndex = 2;
            this.manualCaptionRadioButton.TabStop = true;
            this.manualCaptionRadioButton.Text = "Manuell:";
            this.manualCaptionRadioButton.UseVisualStyleBackColor = true;
            // 
            // suppressCheckBox
            // 
            this.suppressCheckBox.AutoSize = true;
            this.suppressCheckBox.Location = new System.Drawing.Point(20, 282);
            this.suppressCheckBox.Name = "suppressCheckBox";
            this.suppressCheckBox.Size = new System.Drawing.Size(245, 19);
            this.suppressCheckBox.TabIndex = 2;
            this.suppressCheckBox.Text = "Titel im Literaturverzeichnis unterdrücken";
            this.suppressCheckBox.UseVisualStyleBackColor = true;
            // 
            // contentPanel
            // 
            this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contentPanel.Controls.Add(this.topRadioButton);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.positionLabel);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.bottomRadioButton);
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 60);
            this.contentPanel.Size = new System.Drawing.Size(344, 331);
            this.contentPanel.TabIndex = 0;
            // 
            // topRadioButton
            // 
            this.topRadioButton.AutoSize = true;
            this.topRadioButton.Checked = true;
            this.topRadioButton.Location = new System.Drawing.Point(0, 30);
            this.topRadioButton.Name = "topRadioButton";
            this.topRadioButton.Size = new System.Drawing.Size(86, 19);
            this.topRadioButton.TabIndex = 1;
            this.topRadioButton.TabStop = true;
            this.topRadioButton.Text = "Am Anfang";
            this.topRadioButton.UseVisualStyleBackColor = true;
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(259, 308);
            this.cancelledButton.Margin = new System.Windows.Forms.Padding(10, 0, 20, 10);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 4;
            this.cancelledButton.Text = "Cancel";
            // 
            // positionLabel
            // 
            this.positionLabel.Location = new System.Drawing.Point(-2, 0);
            this.positionLabel.Name = "positionLabel";
            this.positionLabel.Size = new System.Drawing.Size(57, 19);
            this.positionLabel.Style = ZenlaNia.Controls.LabelStyle.Small;
            this.positionLabel.TabIndex = 0;
            this.positionLabel.Text = "Position";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(158, 308);
            this.okButton.Margin = new System.Windows.Forms.Padding(0, 10, 6, 10);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // bottomRadioButton
            // 
            this.bottomRadioButton.AutoSize = true;
            this.bottomRadioButton.Location = new System.Drawing.Point(0, 50);
            this.bottomRadioButton.Name = "bottomRadioButton";
            this.bottomRadioButton.Size = new System.Drawing.Size(73, 19);
            this.bottomRadioButton.TabIndex = 2;
            this.bottomRadioButton.TabStop = true;
            this.bottomRadioButton.Text = "Am Ende";
            this.bottomRadioButton.UseVisualStyleBackColor = true;
            // 
            // redrawPanel
            // 
            this.redrawPanel.Controls.Add(this.redrawPanel_Fill_Panel);
            this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redrawPanel.Location = new System.Drawing.Point(0, 0);
            this.redrawPanel.Name = "redrawPanel";
            this.redrawPanel.Size = new System.Drawing.Size(384, 361);
            this.redrawPanel.TabIndex = 0;
            // 
            // redrawPanel_Fill_Panel
            // 
            this.redrawPanel_Fill_Panel.Controls.Add(this.paddingPanel);
            this.redrawPanel_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.redrawPanel_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redrawPanel_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.redrawPanel_Fill_Panel.Name = "redrawPanel_Fill_Panel";
            this.redrawPanel_Fill_Panel.Size = new System.Drawing.Size(384, 361);
            this.redrawPanel_Fill_Panel.TabIndex = 0;
            // 
            // UngroupedReferencesSettingsForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(384, 361);
            this.Controls.Add(this.redrawPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HasDynamicHelpContext = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UngroupedReferencesSettingsForm";
            this.Text = "Gruppierung";
            this.paddingPanel.ResumeLayout(false);
            this.paddingPanel.PerformLayout();
            this.captionPanel.ResumeLayout(false);
            this.captionPanel.PerformLayout();
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.redrawPanel.ResumeLayout(false);
            this.redrawPanel_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
