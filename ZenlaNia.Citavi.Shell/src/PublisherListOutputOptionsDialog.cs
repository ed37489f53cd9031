using System;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;
using System.ComponentModel;
using ZenlaNia.Citavi.Composition;
using System.Collections;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Shell
{
	public class PublisherListOutputOptionsDialog : ProjectShellForm
	{
		#region Fields

		private OutputOption _outputOption;
		private Panel redrawPanel;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.RadioButton selectedItemsRadioButton;
		private ZenlaNia.Controls.CheckBox includeReferencesCheckBox;
		private ZenlaNia.Controls.CheckBox includeNotesCheckBox;
		private ZenlaNia.Controls.RadioButton allItemsRadioButton;
		private ZenlaNia.Controls.Label label1;
		private ProgressBar mainProgressBar;
		private ZenlaNia.Controls.Label includeItemsLabel;
		private ZenlaNia.Controls.Label includeFieldsLabel;

		#endregion

		#region Methods
		protected override void OnLoad(EventArgs e)
		{
			if ((DialogOwner as PublisherList).GetSelectedPublishers().Count == 0)
			{
				allItemsRadioButton.Checked = true;
				selectedItemsRadioButton.Enabled = false;
			}
			else
			{
				selectedItemsRadioButton.Checked = true;
			}

			includeNotesCheckBox.Checked = Program.Settings.Output.PublisherComposition.IsRowVisible(PublisherPropertyDescriptor.Notes);
			includeReferencesCheckBox.Checked = Program.Settings.Output.PublisherComposition.IsRowVisible(PublisherPropertyDescriptor.References);
			base.OnLoad(e);
		}

		internal PublisherListOutputOptionsDialog(PublisherList dialogOwner, OutputOption outputOption) : base(dialogOwner)
		{
			InitializeComponent();
			this._outputOption = outputOption;
		}

		public override void Localize()
		{
			ZenlaNia.Controls.LocalizationSupport.LocalizeControls(this,
				okButton,
				cancelledButton
			);

			includeFieldsLabel.Text = Resources.Strings.ListOutputOptions_includeFieldsGroupBox;
			includeItemsLabel.Text = Resources.Strings.ListOutputOptions_includeItemsGroupBox;


			selectedItemsRadioButton.Text = Resources.Strings.ListOutputOptions_selectedItemsRadioButton;
			allItemsRadioButton.Text = Resources.Strings.ListOutputOptions_allItemsRadioButton;
			includeNotesCheckBox.Text = Resources.Entities.Publisher_Notes;
			includeReferencesCheckBox.Text = Resources.Entities.Publisher_References;
			base.Localize();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			Program.Settings.Output.PublisherComposition.Rows[PublisherPropertyDescriptor.Notes].Visible = includeNotesCheckBox.Checked;
			Program.Settings.Output.PublisherComposition.Rows[PublisherPropertyDescriptor.References].Visible = includeReferencesCheckBox.Checked;

			var publishers = this.DialogOwner as PublisherList;
			IList<Publisher> pubs = (allItemsRadioButton.Checked) ? Project.Publishers : publishers.GetSelectedPublishers();

			var c = new PublisherCollectionComposer(Program.Engine, pubs);
			c.PublisherComposition = Program.Settings.Output.PublisherComposition.Clone();

			using (var outputHelper = new OutputHelper(this, c))
				outputHelper.Output(this._outputOption);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.includeReferencesCheckBox = new ZenlaNia.Controls.CheckBox();
			this.includeNotesCheckBox = new ZenlaNia.Controls.CheckBox();
			this.includeFieldsLabel = new ZenlaNia.Controls.Label();
			this.selectedItemsRadioButton = new ZenlaNia.Controls.RadioButton();
			this.allItemsRadioButton = new ZenlaNia.Controls.RadioButton();
			this.includeItemsLabel = new ZenlaNia.Controls.Label();
			this.label1 = new ZenlaNia.Controls.Label();
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.mainProgressBar = new System.Windows.Forms.ProgressBar();
			this.redrawPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// redrawPanel
			// 
			this.redrawPanel.Controls.Add(this.includeReferencesCheckBox);
			this.redrawPanel.Controls.Add(this.includeNotesCheckBox);
			this.redrawPanel.Controls.Add(this.includeFieldsLabel);
			this.redrawPanel.Controls.Add(this.selectedItemsRadioButton);
			this.redrawPanel.Controls.Add(this.allItemsRadioButton);
			this.redrawPanel.Controls.Add(this.includeItemsLabel);
			this.redrawPanel.Controls.Add(this.label1);
			this.redrawPanel.Controls.Add(this.okButton);
			this.redrawPanel.Controls.Add(this.cancelledButton);
			this.redrawPanel.Controls.Add(this.mainProgressBar);
			this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(20, 20);
			this.redrawPanel.Margin = new System.Windows.Forms.Padding(0);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(336, 211);
			this.redrawPanel.TabIndex = 0;
			// 
			// includeReferencesCheckBox
			// 
			this.includeReferencesCheckBox.AutoSize = true;
			this.includeReferencesCheckBox.Checked = true;
			this.includeReferencesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.includeReferencesCheckBox.Location = new System.Drawing.Point(0, 151);
			this.includeReferencesCheckBox.Name = "includeReferencesCheckBox";
			this.includeReferencesCheckBox.Size = new System.Drawing.Size(83, 19);
			this.includeReferencesCheckBox.TabIndex = 7;
			this.includeReferencesCheckBox.Text = "References";
			// 
			// includeNotesCheckBox
			// 
			this.includeNotesCheckBox.AutoSize = true;
			this.includeNotesCheckBox.Checked = true;
			this.includeNotesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.includeNotesCheckBox.Location = new System.Drawing.Point(0, 131);
			this.includeNotesCheckBox.Name = "includeNotesCheckBox";
			this.includeNotesCheckBox.Size = new System.Drawing.Size(57, 19);
			this.includeNotesCheckBox.TabIndex = 6;
			this.includeNotesCheckBox.Text = "Notes";
            this.includeFieldsLabel.Location = new System.Drawing.Point(0, 100);
			this.includeFieldsLabel.Name = "includeFieldsLabel";
			this.includeFieldsLabel.Size = new System.Drawing.Size(295, 21);
			this.includeFieldsLabel.Style = ZenlaNia.Controls.LabelStyle.Heading;
			this.includeFieldsLabel.TabIndex = 4;
			this.includeFieldsLabel.Text = "Welche Felder möchten Sie einschließen?";
			// 
			// selectedItemsRadioButton
			// 
			this.selectedItemsRadioButton.AutoSize = true;
			this.selectedItemsRadioButton.Location = new System.Drawing.Point(0, 28);
			this.selectedItemsRadioButton.Name = "selectedItemsRadioButton";
			this.selectedItemsRadioButton.Size = new System.Drawing.Size(154, 19);
			this.selectedItemsRadioButton.TabIndex = 2;
			this.selectedItemsRadioButton.TabStop = true;
			this.selectedItemsRadioButton.Text = "Die markierten Elemente";
			// 
			// allItemsRadioButton
			// 
			this.allItemsRadioButton.AutoSize = true;
			this.allItemsRadioButton.Location = new System.Drawing.Point(0, 47);
			this.allItemsRadioButton.Name = "allItemsRadioButton";
			this.allItemsRadioButton.Size = new System.Drawing.Size(117, 19);
			this.allItemsRadioButton.TabIndex = 3;
			this.allItemsRadioButton.TabStop = true;
			this.allItemsRadioButton.Text = "Die gesamte Liste";
			// 
			// includeItemsLabel
			// 
			this.includeItemsLabel.Location = new System.Drawing.Point(0, 0);
			this.includeItemsLabel.Name = "includeItemsLabel";
			this.includeItemsLabel.Size = new System.Drawing.Size(297, 21);
			this.includeItemsLabel.Style = ZenlaNia.Controls.LabelStyle.Heading;
			this.includeItemsLabel.TabIndex = 0;
			this.includeItemsLabel.Text = "Welche Elemente möchten Sie ausgeben?";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 10);
			this.label1.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(0, 15);
			this.label1.TabIndex = 8;
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.Location = new System.Drawing.Point(160, 188);
			this.okButton.Margin = new System.Windows.Forms.Padding(0);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 8;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(251, 188);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 9;
			this.cancelledButton.Text = "Cancel";
			// 
			// mainProgressBar
			// 
			this.mainProgressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.mainProgressBar.Location = new System.Drawing.Point(0, 191);
			this.mainProgressBar.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
			this.mainProgressBar.Name = "mainProgressBar";
			this.mainProgressBar.Size = new System.Drawing.Size(140, 15);
			this.mainProgressBar.TabIndex = 10;
			this.mainProgressBar.Visible = false;
			// 
			// PublisherListOutputOptionsDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(376, 241);
			this.Controls.Add(this.redrawPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PublisherListOutputOptionsDialog";
			this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Optionen für die Ausgabe";
			this.redrawPanel.ResumeLayout(false);
			this.redrawPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
