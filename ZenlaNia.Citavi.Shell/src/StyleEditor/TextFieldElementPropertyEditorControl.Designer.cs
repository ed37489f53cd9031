using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	partial class TextFieldElementPropertyEditorControl
	{
		#region Fields

		private TableLayoutPanel mainTableLayoutPanel;
		private ZenlaNia.Controls.CheckBox requiredCheckBox;
		private Panel stylePanel;
		private ZenlaNia.Controls.TextEditor fontStyleEditor;
		private ZenlaNia.Controls.Label fontStyleLabel;
		private ZenlaNia.Controls.FormattedLinkLabel importantHintLabel;
		#endregion Fields 

		#region InitializeComponent

		private void InitializeComponent()
		{
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextFieldElementPropertyEditorControl));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            mainTableLayoutPanel = new TableLayoutPanel();
            importantHintLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            stylePanel = new Panel();
            fontStyleEditor = new ZenlaNia.Controls.TextEditor();
            fontStyleLabel = new ZenlaNia.Controls.Label();
            requiredCheckBox = new ZenlaNia.Controls.CheckBox();
            mainTableLayoutPanel.SuspendLayout();
            stylePanel.SuspendLayout();
            SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            mainTableLayoutPanel.AutoSize = true;
            mainTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            mainTableLayoutPanel.ColumnCount = 1;
            mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 690F));
            mainTableLayoutPanel.Controls.Add(importantHintLabel, 0, 2);
            mainTableLayoutPanel.Controls.Add(stylePanel, 0, 1);
            mainTableLayoutPanel.Controls.Add(requiredCheckBox, 0, 0);
            mainTableLayoutPanel.Location = new System.Drawing.Point(10, 10);
            mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            mainTableLayoutPanel.RowCount = 3;
            mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            mainTableLayoutPanel.Size = new System.Drawing.Size(690, 128);
            mainTableLayoutPanel.TabIndex = 4;
            // 
            // importantHintLabel
            // 
            appearance.FontData.UnderlineAsString = "True";
            importantHintLabel.ActiveLinkAppearance = appearance;
            importantHintLabel.AutoSize = true;
            appearance2.FontData.UnderlineAsString = "True";
            importantHintLabel.HotTrackLinkAppearance = appearance2;
            appearance3.FontData.UnderlineAsString = "False";
            appearance3.ForeColor = System.Drawing.Color.FromArgb(0, 102, 204);
            importantHintLabel.LinkAppearance = appearance3;
            importantHintLabel.Location = new System.Drawing.Point(10, 78);
            importantHintLabel.Margin = new Padding(10);
            importantHintLabel.Name = "importantHintLabel";
            importantHintLabel.Size = new System.Drawing.Size(649, 40);
            importantHintLabel.TabIndex = 26;
            importantHintLabel.TabStop = true;
            importantHintLabel.Value = resources.GetString("importantHintLabel.Value");
            appearance4.ForeColor = System.Drawing.Color.FromArgb(0, 102, 204);
            importantHintLabel.VisitedLinkAppearance = appearance4;
            // 
            // stylePanel
            // 
            stylePanel.Controls.Add(fontStyleEditor);
            stylePanel.Controls.Add(fontStyleLabel);
            stylePanel.Dock = DockStyle.Top;
            stylePanel.Location = new System.Drawing.Point(10, 37);
            stylePanel.Margin = new Padding(10);
            stylePanel.Name = "stylePanel";
            stylePanel.Size = new System.Drawing.Size(670, 21);
            stylePanel.TabIndex = 10;
            // 
            // fontStyleEditor
            // 
            fontStyleEditor.AllowContextMenu = false;
            fontStyleEditor.AllowCut = false;
            fontStyleEditor.AllowPaste = false;
            fontStyleEditor.AllowUndo = false;
            fontStyleEditor.AllowZoom = false;
            fontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            fontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Custom;
            fontStyleEditor.Location = new System.Drawing.Point(440, 0);
            fontStyleEditor.Name = "fontStyleEditor";
            fontStyleEditor.ReadOnly = true;
            fontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            fontStyleEditor.Size = new System.Drawing.Size(220, 21);
            fontStyleEditor.TabIndex = 8;
            fontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            fontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // fontStyleLabel
            // 
            fontStyleLabel.Location = new System.Drawing.Point(0, 0);
            fontStyleLabel.Name = "fontStyleLabel";
            fontStyleLabel.Size = new System.Drawing.Size(24, 13);
            fontStyleLabel.TabIndex = 9;
            fontStyleLabel.Text = "Stil:";
            // 
            // requiredCheckBox
            // 
            requiredCheckBox.AutoSize = true;
            requiredCheckBox.Location = new System.Drawing.Point(0, 0);
            requiredCheckBox.Margin = new Padding(0, 0, 0, 10);
            requiredCheckBox.Name = "requiredCheckBox";
            requiredCheckBox.Size = new System.Drawing.Size(170, 17);
            requiredCheckBox.TabIndex = 5;
            requiredCheckBox.Text = "Dieses Feld darf nicht leer sein";
            // 
            // TextFieldElementPropertyEditorControl
            // 
            AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(10, 10);
            Controls.Add(mainTableLayoutPanel);
            Name = "TextFieldElementPropertyEditorControl";
            Padding = new Padding(10);
            Size = new System.Drawing.Size(782, 604);
            mainTableLayoutPanel.ResumeLayout(false);
            mainTableLayoutPanel.PerformLayout();
            stylePanel.ResumeLayout(false);
            stylePanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
		#endregion InitializeComponent

	}
}
