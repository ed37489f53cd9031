using System.CodeDom.Compiler;
using System.ComponentModel;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	partial class NumberingTypeDialog
	{
		#region Designer-generated code

		[GeneratedCode("Windows Forms Designer", "2010")]
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumberingTypeDialog));
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.numeralSystemLabel = new ZenlaNia.Controls.Label();
			this.numberingTypeLabel = new ZenlaNia.Controls.Label();
			this.arabicRadioButton = new ZenlaNia.Controls.RadioButton();
			this.romanUppercaseRadioButton = new ZenlaNia.Controls.RadioButton();
			this.romanLowercaseRadioButton = new ZenlaNia.Controls.RadioButton();
			this.pageRadioButton = new ZenlaNia.Controls.RadioButton();
			this.marginRadioButton = new ZenlaNia.Controls.RadioButton();
			this.paragraphRadioButton = new ZenlaNia.Controls.RadioButton();
			this.columnRadioButton = new ZenlaNia.Controls.RadioButton();
			this.otherRadioButton = new ZenlaNia.Controls.RadioButton();
			this.numberingTypePanel = new System.Windows.Forms.Panel();
			this.numeralSystemPanel = new System.Windows.Forms.Panel();
			this.asEnteredRadioButton = new ZenlaNia.Controls.RadioButton();
			this.numberingTypePanel.SuspendLayout();
			this.numeralSystemPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(209, 326);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 30, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 5;
			this.cancelledButton.Text = "Cancel";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(118, 326);
			this.okButton.Margin = new System.Windows.Forms.Padding(6, 30, 0, 0);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			// 
			// numeralSystemLabel
			// 
			this.numeralSystemLabel.Location = new System.Drawing.Point(17, 175);
			this.numeralSystemLabel.Margin = new System.Windows.Forms.Padding(0, 30, 0, 10);
			this.numeralSystemLabel.Name = "numeralSystemLabel";
			this.numeralSystemLabel.Size = new System.Drawing.Size(104, 21);
			this.numeralSystemLabel.Style = ZenlaNia.Controls.LabelStyle.Bold;
			this.numeralSystemLabel.TabIndex = 2;
			this.numeralSystemLabel.Text = "Zahlenformat";
			// 
			// numberingTypeLabel
			// 
			this.numberingTypeLabel.Location = new System.Drawing.Point(17, 20);
			this.numberingTypeLabel.Name = "numberingTypeLabel";
			this.numberingTypeLabel.Size = new System.Drawing.Size(34, 21);
			this.numberingTypeLabel.Style = ZenlaNia.Controls.LabelStyle.Bold;
			this.numberingTypeLabel.TabIndex = 0;
			this.numberingTypeLabel.Text = "Typ";
			// 
			// arabicRadioButton
			// 
			this.arabicRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.arabicRadioButton.Location = new System.Drawing.Point(0, 0);
			this.arabicRadioButton.Name = "arabicRadioButton";
			this.arabicRadioButton.Size = new System.Drawing.Size(261, 19);
			this.arabicRadioButton.TabIndex = 0;
			this.arabicRadioButton.TabStop = true;
			this.arabicRadioButton.Text = "Arabische Zahlen";
			this.arabicRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// romanUppercaseRadioButton
			// 
			this.romanUppercaseRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.romanUppercaseRadioButton.Location = new System.Drawing.Point(0, 19);
			this.romanUppercaseRadioButton.Name = "romanUppercaseRadioButton";
			this.romanUppercaseRadioButton.Size = new System.Drawing.Size(261, 19);
			this.romanUppercaseRadioButton.TabIndex = 1;
			this.romanUppercaseRadioButton.TabStop = true;
			this.romanUppercaseRadioButton.Text = "Römische Großbuchstaben";
			this.romanUppercaseRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// romanLowercaseRadioButton
			// 
			this.romanLowercaseRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.romanLowercaseRadioButton.Location = new System.Drawing.Point(0, 38);
			this.romanLowercaseRadioButton.Name = "romanLowercaseRadioButton";
			this.romanLowercaseRadioButton.Size = new System.Drawing.Size(261, 19);
			this.romanLowercaseRadioButton.TabIndex = 2;
			this.romanLowercaseRadioButton.TabStop = true;
			this.romanLowercaseRadioButton.Text = "Römische Kleinbuchstaben";
			this.romanLowercaseRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// pageRadioButton
			// 
			this.pageRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.pageRadioButton.Location = new System.Drawing.Point(0, 0);
			this.pageRadioButton.Name = "pageRadioButton";
			this.pageRadioButton.Size = new System.Drawing.Size(261, 19);
			this.pageRadioButton.TabIndex = 0;
			this.pageRadioButton.TabStop = true;
			this.pageRadioButton.Text = "Seiten";
			this.pageRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// marginRadioButton
			// 
			this.marginRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.marginRadioButton.Location = new System.Drawing.Point(0, 19);
			this.marginRadioButton.Name = "marginRadioButton";
			this.marginRadioButton.Size = new System.Drawing.Size(261, 19);
			this.marginRadioButton.TabIndex = 1;
			this.marginRadioButton.TabStop = true;
			this.marginRadioButton.Text = "Randnummern";
			this.marginRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// paragraphRadioButton
			// 
			this.paragraphRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.paragraphRadioButton.Location = new System.Drawing.Point(0, 38);
			this.paragraphRadioButton.Name = "paragraphRadioButton";
			this.paragraphRadioButton.Size = new System.Drawing.Size(261, 19);
			this.paragraphRadioButton.TabIndex = 2;
			this.paragraphRadioButton.TabStop = true;
			this.paragraphRadioButton.Text = "Paragraphen";
			this.paragraphRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// columnRadioButton
			// 
			this.columnRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.columnRadioButton.Location = new System.Drawing.Point(0, 57);
			this.columnRadioButton.Name = "columnRadioButton";
			this.columnRadioButton.Size = new System.Drawing.Size(261, 19);
			this.columnRadioButton.TabIndex = 3;
			this.columnRadioButton.TabStop = true;
			this.columnRadioButton.Text = "Spalten";
			this.columnRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// otherRadioButton
			// 
			this.otherRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.otherRadioButton.Location = new System.Drawing.Point(0, 76);
			this.otherRadioButton.Name = "otherRadioButton";
			this.otherRadioButton.Size = new System.Drawing.Size(261, 19);
			this.otherRadioButton.TabIndex = 4;
			this.otherRadioButton.TabStop = true;
			this.otherRadioButton.Text = "Andere";
			this.otherRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// numberingTypePanel
			// 
			this.numberingTypePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.numberingTypePanel.Controls.Add(this.otherRadioButton);
			this.numberingTypePanel.Controls.Add(this.columnRadioButton);
			this.numberingTypePanel.Controls.Add(this.paragraphRadioButton);
			this.numberingTypePanel.Controls.Add(this.marginRadioButton);
			this.numberingTypePanel.Controls.Add(this.pageRadioButton);
			this.numberingTypePanel.Location = new System.Drawing.Point(20, 51);
			this.numberingTypePanel.Name = "numberingTypePanel";
			this.numberingTypePanel.Size = new System.Drawing.Size(261, 95);
			this.numberingTypePanel.TabIndex = 1;
			// 
			// numeralSystemPanel
			// 
			this.numeralSystemPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.numeralSystemPanel.Controls.Add(this.asEnteredRadioButton);
			this.numeralSystemPanel.Controls.Add(this.romanLowercaseRadioButton);
			this.numeralSystemPanel.Controls.Add(this.romanUppercaseRadioButton);
			this.numeralSystemPanel.Controls.Add(this.arabicRadioButton);
			this.numeralSystemPanel.Location = new System.Drawing.Point(20, 206);
			this.numeralSystemPanel.Name = "numeralSystemPanel";
			this.numeralSystemPanel.Size = new System.Drawing.Size(261, 87);
			this.numeralSystemPanel.TabIndex = 3;
			// 
			// asEnteredRadioButton
			// 
			this.asEnteredRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.asEnteredRadioButton.Location = new System.Drawing.Point(0, 57);
			this.asEnteredRadioButton.Name = "asEnteredRadioButton";
			this.asEnteredRadioButton.Size = new System.Drawing.Size(261, 19);
			this.asEnteredRadioButton.TabIndex = 3;
			this.asEnteredRadioButton.TabStop = true;
			this.asEnteredRadioButton.Text = "Ohne (wie Eingabe)";
			// 
			// NumberingTypeDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(304, 359);
			this.Controls.Add(this.numeralSystemPanel);
			this.Controls.Add(this.numberingTypePanel);
			this.Controls.Add(this.numberingTypeLabel);
			this.Controls.Add(this.numeralSystemLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelledButton);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuoteBubble2;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NumberingTypeDialog";
			this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Zahlenformat";
			this.numberingTypePanel.ResumeLayout(false);
			this.numeralSystemPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
