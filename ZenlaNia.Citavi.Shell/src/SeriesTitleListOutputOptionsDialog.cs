using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell;

using ZenlaNia.Citavi.Metadata;

using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public class SeriesTitleListOutputOptionsDialog : ProjectShellForm
    {
        protected override void OnLoad(EventArgs e)
        {

            var dialogOwner = DialogOwner as SeriesTitleList;

            if (dialogOwner.GetSelectedSeriesTitles().Count == 0)
            {
                allItemsRadioButton.Checked = true;
                selectedItemsRadioButton.Enabled = false;
            }
            else
                selectedItemsRadioButton.Checked = true;

            includeNotesCheckBox.Checked = Program.Settings.Output.SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.Notes);

            includeUserAbbreviation1CheckBox.Checked = Program.Settings.Output.SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.UserAbbreviation1);

            includeUserAbbreviation2CheckBox.Checked = Program.Settings.Output.SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.UserAbbreviation2);

            includeReferencesCheckBox.Checked = Program.Settings.Output.SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.References);

            includeEditorsCheckBox.Checked = Program.Settings.Output.SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.Editors);

            base.OnLoad(e);
        }

        internal SeriesTitleListOutputOptionsDialog(SeriesTitleList dialogOwner, OutputOption outputOption) : base(dialogOwner)
        {
            InitializeComponent();
            _outputOption = outputOption;

        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, okButton, cancelledButton);
            includeFieldsLabel.Text = Strings.ListOutputOptions_includeFieldsGroupBox;
            includeItemsLabel.Text = Strings.ListOutputOptions_includeItemsGroupBox;
            selectedItemsRadioButton.Text = Strings.ListOutputOptions_selectedItemsRadioButton;
            allItemsRadioButton.Text = Strings.ListOutputOptions_allItemsRadioButton;

            includeUserAbbreviation1CheckBox.Text = Entities.SeriesTitle_UserAbbreviation1;
            includeUserAbbreviation2CheckBox.Text = Entities.SeriesTitle_UserAbbreviation2;
            includeNotesCheckBox.Text = Entities.SeriesTitle_Notes;            
            includeReferencesCheckBox.Text = Entities.SeriesTitle_References;
            includeEditorsCheckBox.Text = Entities.SeriesTitle_Editors;
            base.Localize();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Program.Settings.Output.SeriesTitleComposition.Rows[SeriesTitlePropertyDescriptor.Notes].Visible = includeNotesCheckBox.Checked;

            Program.Settings.Output.SeriesTitleComposition.Rows[SeriesTitlePropertyDescriptor.UserAbbreviation1].Visible = includeUserAbbreviation1CheckBox.Checked;

            Program.Settings.Output.SeriesTitleComposition.Rows[SeriesTitlePropertyDescriptor.UserAbbreviation2].Visible = includeUserAbbreviation2CheckBox.Checked;

            Program.Settings.Output.SeriesTitleComposition.Rows[SeriesTitlePropertyDescriptor.References].Visible = includeReferencesCheckBox.Checked;

            Program.Settings.Output.SeriesTitleComposition.Rows[SeriesTitlePropertyDescriptor.Editors].Visible = includeEditorsCheckBox.Checked;

            var dialogOwner = DialogOwner as SeriesTitleList;

            var seriesTitles = !allItemsRadioButton.Checked ? (System.Collections.Generic.IList<SeriesTitle>)dialogOwner.GetSelectedSeriesTitles() : this.Project.SeriesTitles;
            var composer = new SeriesTitleCollectionComposer(Program.Engine, seriesTitles)
            {
                SeriesTitleComposition = Program.Settings.Output.SeriesTitleComposition.Clone()
            };

            using (var helper = new OutputHelper(this, composer))
                helper.Output(_outputOption);
        }

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            contentPanel = new System.Windows.Forms.Panel();
            includeUserAbbreviation1CheckBox = new ZenlaNia.Controls.CheckBox();
            includeUserAbbreviation2CheckBox = new ZenlaNia.Controls.CheckBox();
            includeFieldsLabel = new ZenlaNia.Controls.Label();
            includeNotesCheckBox = new ZenlaNia.Controls.CheckBox();
            includeReferencesCheckBox = new ZenlaNia.Controls.CheckBox();
            allItemsRadioButton = new ZenlaNia.Controls.RadioButton();
            selectedItemsRadioButton = new ZenlaNia.Controls.RadioButton();
            includeItemsLabel = new ZenlaNia.Controls.Label();
            label1 = new ZenlaNia.Controls.Label();
            okButton = new ZenlaNia.Controls.Button();
            cancelledButton = new ZenlaNia.Controls.Button();
            mainProgressBar = new System.Windows.Forms.ProgressBar();
            includeEditorsCheckBox = new ZenlaNia.Controls.CheckBox();
            contentPanel.SuspendLayout();
            SuspendLayout();
            // 
            // contentPanel
            // 
            contentPanel.Controls.Add(includeUserAbbreviation1CheckBox);
            contentPanel.Controls.Add(includeUserAbbreviation2CheckBox);
            contentPanel.Controls.Add(includeFieldsLabel);
            contentPanel.Controls.Add(includeNotesCheckBox);            
            contentPanel.Controls.Add(includeEditorsCheckBox);
            contentPanel.Controls.Add(includeReferencesCheckBox);
            contentPanel.Controls.Add(allItemsRadioButton);
            contentPanel.Controls.Add(selectedItemsRadioButton);
            contentPanel.Controls.Add(includeItemsLabel);
            contentPanel.Controls.Add(label1);
            contentPanel.Controls.Add(okButton);
            contentPanel.Controls.Add(cancelledButton);
            contentPanel.Controls.Add(mainProgressBar);
            contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            contentPanel.Location = new System.Drawing.Point(20, 20);
            contentPanel.Margin = new System.Windows.Forms.Padding(0);
            contentPanel.Name = "contentPanel";
            contentPanel.Size = new System.Drawing.Size(336, 271);
            contentPanel.TabIndex = 0;
            // 
            // includeUserAbbreviation1CheckBox
            // 
            includeUserAbbreviation1CheckBox.AutoSize = true;
            includeUserAbbreviation1CheckBox.Location = new System.Drawing.Point(0, 131);
            includeUserAbbreviation1CheckBox.Name = "includeUserAbbreviation1CheckBox";
            includeUserAbbreviation1CheckBox.Size = new System.Drawing.Size(123, 19);
            includeUserAbbreviation1CheckBox.TabIndex = 5;
            includeUserAbbreviation1CheckBox.Text = "UserAbbreviation1";
            // 
            // includeUserAbbreviation2CheckBox
            // 
            includeUserAbbreviation2CheckBox.AutoSize = true;
            includeUserAbbreviation2CheckBox.Location = new System.Drawing.Point(0, 151);
            includeUserAbbreviation2CheckBox.Name = "includeUserAbbreviation2CheckBox";
            includeUserAbbreviation2CheckBox.Size = new System.Drawing.Size(123, 19);
            includeUserAbbreviation2CheckBox.TabIndex = 6;
            includeUserAbbreviation2CheckBox.Text = "UserAbbreviation2";
            // 
            // includeFieldsLabel
            // 
            includeFieldsLabel.Location = new System.Drawing.Point(0, 100);
            includeFieldsLabel.Name = "includeFieldsLabel";
            includeFieldsLabel.Size = new System.Drawing.Size(295, 21);
            includeFieldsLabel.Style = ZenlaNia.Controls.LabelStyle.Heading;
            includeFieldsLabel.TabIndex = 4;
            includeFieldsLabel.Text = "Welche Felder möchten Sie einschließen?";
            // 
            // includeNotesCheckBox
            // 
            includeNotesCheckBox.AutoSize = true;
            includeNotesCheckBox.Location = new System.Drawing.Point(0, 171);
            includeNotesCheckBox.Name = "includeNotesCheckBox";
            includeNotesCheckBox.Size = new System.Drawing.Size(57, 19);
            includeNotesCheckBox.TabIndex = 7;
            includeNotesCheckBox.Text = "Notes";
            // 
            // includeReferencesCheckBox
            // 
            includeReferencesCheckBox.AutoSize = true;
            includeReferencesCheckBox.Location = new System.Drawing.Point(0, 191);
            includeReferencesCheckBox.Name = "includeReferencesCheckBox";
            includeReferencesCheckBox.Size = new System.Drawing.Size(83, 19);
            includeReferencesCheckBox.TabIndex = 8;
            includeReferencesCheckBox.Text = "References";
            // 
            // allItemsRadioButton
            // 
            allItemsRadioButton.AutoSize = true;
            allItemsRadioButton.Location = new System.Drawing.Point(0, 50);
            allItemsRadioButton.Name = "allItemsRadioButton";
            allItemsRadioButton.Size = new System.Drawing.Size(117, 19);
            allItemsRadioButton.TabIndex = 3;
            allItemsRadioButton.TabStop = true;
            allItemsRadioButton.Text = "Die gesamte Liste";
            // 
            // selectedItemsRadioButton
            // 
            selectedItemsRadioButton.AutoSize = true;
            selectedItemsRadioButton.Location = new System.Drawing.Point(0, 31);
            selectedItemsRadioButton.Name = "selectedItemsRadioButton";
            selectedItemsRadioButton.Size = new System.Drawing.Size(154, 19);
            selectedItemsRadioButton.TabIndex = 2;
            selectedItemsRadioButton.TabStop = true;
            selectedItemsRadioButton.Text = "Die markierten Elemente";
            // 
            // includeItemsLabel
            // 
            includeItemsLabel.Location = new System.Drawing.Point(0, 0);
            includeItemsLabel.Name = "includeItemsLabel";
            includeItemsLabel.Size = new System.Drawing.Size(297, 21);
            includeItemsLabel.Style = ZenlaNia.Controls.LabelStyle.Heading;
            includeItemsLabel.TabIndex = 0;
            includeItemsLabel.Text = "Welche Elemente möchten Sie ausgeben?";
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(7, 10);
            label1.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(0, 15);
            label1.TabIndex = 1;
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            okButton.Location = new System.Drawing.Point(160, 248);
            okButton.Margin = new System.Windows.Forms.Padding(0);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(85, 23);
            okButton.TabIndex = 11;
            okButton.Text = "OK";
            okButton.Click += new EventHandler(okButton_Click);
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelledButton.Location = new System.Drawing.Point(251, 248);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new System.Drawing.Size(85, 23);
            cancelledButton.TabIndex = 12;
            cancelledButton.Text = "Cancel";
            // 
            // mainProgressBar
            // 
            mainProgressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            mainProgressBar.Location = new System.Drawing.Point(0, 251);
            mainProgressBar.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            mainProgressBar.Name = "mainProgressBar";
            mainProgressBar.Size = new System.Drawing.Size(140, 15);
            mainProgressBar.TabIndex = 10;
            mainProgressBar.Visible = false;
            // 
            // includeEditorsCheckBox
            // 
            includeEditorsCheckBox.AutoSize = true;
            includeEditorsCheckBox.Location = new System.Drawing.Point(0, 211);
            includeEditorsCheckBox.Name = "includeEditorsCheckBox";
            includeEditorsCheckBox.Size = new System.Drawing.Size(62, 19);
            includeEditorsCheckBox.TabIndex = 9;
            includeEditorsCheckBox.Text = "Editors";
            // 
            // SeriesTitleListOutputOptionsDialog
            // 
            AcceptButton = okButton;
            CancelButton = cancelledButton;
            ClientSize = new System.Drawing.Size(376, 301);
            Controls.Add(contentPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SeriesTitleListOutputOptionsDialog";
            Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Optionen für die Ausgabe";
            contentPanel.ResumeLayout(false);
            contentPanel.PerformLayout();
            ResumeLayout(false);

        }

        private OutputOption _outputOption;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.RadioButton selectedItemsRadioButton;
        private ZenlaNia.Controls.CheckBox includeReferencesCheckBox;
        private ZenlaNia.Controls.CheckBox includeNotesCheckBox;
        private ZenlaNia.Controls.CheckBox includeUserAbbreviation2CheckBox;
        private ZenlaNia.Controls.CheckBox includeUserAbbreviation1CheckBox;
        private ZenlaNia.Controls.RadioButton allItemsRadioButton;
        private ZenlaNia.Controls.Label label1;
        private System.Windows.Forms.ProgressBar mainProgressBar;
        private ZenlaNia.Controls.Label includeItemsLabel;
        private ZenlaNia.Controls.Label includeFieldsLabel;
        private ZenlaNia.Controls.CheckBox includeEditorsCheckBox;
    }
}
