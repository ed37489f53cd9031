namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	partial class DateTimeFieldElementPropertyEditorControl
	{
		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.requiredCheckBox = new ZenlaNia.Controls.CheckBox();
			this.previewLabel = new ZenlaNia.Controls.Label();
			this.formatLabel = new ZenlaNia.Controls.Label();
			this.formatEditor = new ZenlaNia.Controls.TextEditor();
			this.inPrintReplacementLabel = new ZenlaNia.Controls.Label();
			this.inPrintReplacementEditor = new ZenlaNia.Controls.TextEditor();
			this.inPrintReplacementFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.dateTimeFieldFontStyleLabel = new ZenlaNia.Controls.Label();
			this.dateTimeFieldFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.stylePanel = new System.Windows.Forms.Panel();
			this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.replaceInPrintPlaceholderGroupBoxCheckBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.ultraExpandableGroupBoxPanel2 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.useFormatGroupBoxCheckBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.stylePanel.SuspendLayout();
			this.mainTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.replaceInPrintPlaceholderGroupBoxCheckBox)).BeginInit();
			this.replaceInPrintPlaceholderGroupBoxCheckBox.SuspendLayout();
			this.ultraExpandableGroupBoxPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.useFormatGroupBoxCheckBox)).BeginInit();
			this.useFormatGroupBoxCheckBox.SuspendLayout();
			this.ultraExpandableGroupBoxPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// requiredCheckBox
			// 
			this.requiredCheckBox.AutoSize = true;
			this.requiredCheckBox.Location = new System.Drawing.Point(0, 0);
			this.requiredCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.requiredCheckBox.Name = "requiredCheckBox";
			this.requiredCheckBox.Size = new System.Drawing.Size(170, 17);
			this.requiredCheckBox.TabIndex = 0;
			this.requiredCheckBox.Text = "Dieses Feld darf nicht leer sein";
			// 
			// previewLabel
			// 
			this.previewLabel.Location = new System.Drawing.Point(180, 50);
			this.previewLabel.Name = "previewLabel";
			this.previewLabel.Size = new System.Drawing.Size(55, 13);
			this.previewLabel.TabIndex = 3;
			this.previewLabel.Text = "(Beispiel: )";
			// 
			// formatLabel
			// 
			this.formatLabel.AutoSize = false;
			this.formatLabel.Location = new System.Drawing.Point(20, 15);
			this.formatLabel.Name = "formatLabel";
			this.formatLabel.Size = new System.Drawing.Size(156, 17);
			this.formatLabel.TabIndex = 1;
			this.formatLabel.Text = "Formatierung:";
			// 
			// formatEditor
			// 
			this.formatEditor.Location = new System.Drawing.Point(180, 13);
			this.formatEditor.MaxLength = 100;
			this.formatEditor.Name = "formatEditor";
			this.formatEditor.Size = new System.Drawing.Size(478, 21);
			this.formatEditor.TabIndex = 2;
			this.formatEditor.AfterDropDownClosed += new System.EventHandler(this.formatEditor_AfterDropDownClosed);
			this.formatEditor.UserInputChanged += new System.EventHandler(this.formatEditor_UserInputChanged);
			// 
			// inPrintReplacementLabel
			// 
			this.inPrintReplacementLabel.AutoSize = false;
			this.inPrintReplacementLabel.Location = new System.Drawing.Point(20, 16);
			this.inPrintReplacementLabel.Name = "inPrintReplacementLabel";
			this.inPrintReplacementLabel.Size = new System.Drawing.Size(156, 17);
			this.inPrintReplacementLabel.TabIndex = 1;
			this.inPrintReplacementLabel.Text = "durch:";
			// 
			// inPrintReplacementEditor
			// 
			this.inPrintReplacementEditor.Location = new System.Drawing.Point(180, 14);
			this.inPrintReplacementEditor.MaxLength = 100;
			this.inPrintReplacementEditor.Name = "inPrintReplacementEditor";
			this.inPrintReplacementEditor.Size = new System.Drawing.Size(260, 21);
			this.inPrintReplacementEditor.TabIndex = 2;
			// 
			// inPrintReplacementFontStyleEditor
			// 
			this.inPrintReplacementFontStyleEditor.AllowContextMenu = false;
			this.inPrintReplacementFontStyleEditor.AllowCut = false;
			this.inPrintReplacementFontStyleEditor.AllowPaste = false;
			this.inPrintReplacementFontStyleEditor.AllowUndo = false;
			this.inPrintReplacementFontStyleEditor.AllowZoom = false;
			this.inPrintReplacementFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.inPrintReplacementFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomForm;
			this.inPrintReplacementFontStyleEditor.Location = new System.Drawing.Point(439, 14);
			this.inPrintReplacementFontStyleEditor.Name = "inPrintReplacementFontStyleEditor";
			this.inPrintReplacementFontStyleEditor.ReadOnly = true;
			this.inPrintReplacementFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.None;
			this.inPrintReplacementFontStyleEditor.Size = new System.Drawing.Size(220, 21);
			this.inPrintReplacementFontStyleEditor.TabIndex = 8;
			this.inPrintReplacementFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.inPrintReplacementFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// dateTimeFieldFontStyleLabel
			// 
			this.dateTimeFieldFontStyleLabel.AutoSize = false;
			this.dateTimeFieldFontStyleLabel.BackColor = System.Drawing.Color.Transparent;
			this.dateTimeFieldFontStyleLabel.Location = new System.Drawing.Point(0, 2);
			this.dateTimeFieldFontStyleLabel.Name = "dateTimeFieldFontStyleLabel";
			this.dateTimeFieldFontStyleLabel.Size = new System.Drawing.Size(156, 17);
			this.dateTimeFieldFontStyleLabel.TabIndex = 7;
			this.dateTimeFieldFontStyleLabel.Text = "Stil:";
			// 
			// dateTimeFieldFontStyleEditor
			// 
			this.dateTimeFieldFontStyleEditor.AllowContextMenu = false;
			this.dateTimeFieldFontStyleEditor.AllowCut = false;
			this.dateTimeFieldFontStyleEditor.AllowPaste = false;
			this.dateTimeFieldFontStyleEditor.AllowUndo = false;
			this.dateTimeFieldFontStyleEditor.AllowZoom = false;
			this.dateTimeFieldFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.dateTimeFieldFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomForm;
			this.dateTimeFieldFontStyleEditor.Location = new System.Drawing.Point(440, 0);
			this.dateTimeFieldFontStyleEditor.Name = "dateTimeFieldFontStyleEditor";
			this.dateTimeFieldFontStyleEditor.ReadOnly = true;
			this.dateTimeFieldFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.None;
			this.dateTimeFieldFontStyleEditor.Size = new System.Drawing.Size(220, 21);
			this.dateTimeFieldFontStyleEditor.TabIndex = 6;
			this.dateTimeFieldFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.dateTimeFieldFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// stylePanel
			// 
			this.stylePanel.Controls.Add(this.dateTimeFieldFontStyleEditor);
			this.stylePanel.Controls.Add(this.dateTimeFieldFontStyleLabel);
			this.stylePanel.Location = new System.Drawing.Point(10, 37);
			this.stylePanel.Margin = new System.Windows.Forms.Padding(10);
			this.stylePanel.Name = "stylePanel";
			this.stylePanel.Size = new System.Drawing.Size(670, 26);
			this.stylePanel.TabIndex = 3;
			// 
			// mainTableLayoutPanel
			// 
			this.mainTableLayoutPanel.AutoSize = true;
			this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			this.mainTableLayoutPanel.ColumnCount = 1;
			this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.mainTableLayoutPanel.Controls.Add(this.replaceInPrintPlaceholderGroupBoxCheckBox, 0, 3);
			this.mainTableLayoutPanel.Controls.Add(this.requiredCheckBox, 0, 0);
			this.mainTableLayoutPanel.Controls.Add(this.useFormatGroupBoxCheckBox, 0, 2);
			this.mainTableLayoutPanel.Controls.Add(this.stylePanel, 0, 1);
			this.mainTableLayoutPanel.Location = new System.Drawing.Point(10, 10);
			this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
			this.mainTableLayoutPanel.RowCount = 4;
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.Size = new System.Drawing.Size(690, 285);
			this.mainTableLayoutPanel.TabIndex = 6;
			// 
			// replaceInPrintPlaceholderGroupBoxCheckBox
			// 
			this.replaceInPrintPlaceholderGroupBoxCheckBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
			this.replaceInPrintPlaceholderGroupBoxCheckBox.Controls.Add(this.ultraExpandableGroupBoxPanel2);
			this.replaceInPrintPlaceholderGroupBoxCheckBox.ExpandedSize = new System.Drawing.Size(670, 71);
			this.replaceInPrintPlaceholderGroupBoxCheckBox.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.None;
			this.replaceInPrintPlaceholderGroupBoxCheckBox.Location = new System.Drawing.Point(10, 204);
			this.replaceInPrintPlaceholderGroupBoxCheckBox.Margin = new System.Windows.Forms.Padding(10);
			this.replaceInPrintPlaceholderGroupBoxCheckBox.Name = "replaceInPrintPlaceholderGroupBoxCheckBox";
			this.replaceInPrintPlaceholderGroupBoxCheckBox.Size = new System.Drawing.Size(670, 71);
			this.replaceInPrintPlaceholderGroupBoxCheckBox.TabIndex = 10;
			this.replaceInPrintPlaceholderGroupBoxCheckBox.Text = "\"[Im Druck]\"-Platzhalter ersetzen";
			// 
			// ultraExpandableGroupBoxPanel2
			// 
			this.ultraExpandableGroupBoxPanel2.Controls.Add(this.inPrintReplacementFontStyleEditor);
			this.ultraExpandableGroupBoxPanel2.Controls.Add(this.inPrintReplacementEditor);
			this.ultraExpandableGroupBoxPanel2.Controls.Add(this.inPrintReplacementLabel);
			this.ultraExpandableGroupBoxPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraExpandableGroupBoxPanel2.Location = new System.Drawing.Point(2, 16);
			this.ultraExpandableGroupBoxPanel2.Name = "ultraExpandableGroupBoxPanel2";
			this.ultraExpandableGroupBoxPanel2.Size = new System.Drawing.Size(666, 53);
			this.ultraExpandableGroupBoxPanel2.TabIndex = 0;
			// 
			// useFormatGroupBoxCheckBox
			// 
			this.useFormatGroupBoxCheckBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
			this.useFormatGroupBoxCheckBox.Controls.Add(this.ultraExpandableGroupBoxPanel1);
			this.useFormatGroupBoxCheckBox.ExpandedSize = new System.Drawing.Size(670, 101);
			this.useFormatGroupBoxCheckBox.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.None;
			this.useFormatGroupBoxCheckBox.Location = new System.Drawing.Point(10, 83);
			this.useFormatGroupBoxCheckBox.Margin = new System.Windows.Forms.Padding(10);
			this.useFormatGroupBoxCheckBox.Name = "useFormatGroupBoxCheckBox";
			this.useFormatGroupBoxCheckBox.Size = new System.Drawing.Size(670, 101);
			this.useFormatGroupBoxCheckBox.TabIndex = 9;
			this.useFormatGroupBoxCheckBox.Text = "Falls als Datum erkennbar, mit speziellem Datumsformat formatieren";
			// 
			// ultraExpandableGroupBoxPanel1
			// 
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this.formatEditor);
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this.previewLabel);
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this.formatLabel);
			this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 16);
			this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
			this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(666, 83);
			this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
			// 
			// DateTimeFieldElementPropertyEditorControl
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.Controls.Add(this.mainTableLayoutPanel);
			this.Name = "DateTimeFieldElementPropertyEditorControl";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(750, 713);
			this.stylePanel.ResumeLayout(false);
			this.mainTableLayoutPanel.ResumeLayout(false);
			this.mainTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.replaceInPrintPlaceholderGroupBoxCheckBox)).EndInit();
			this.replaceInPrintPlaceholderGroupBoxCheckBox.ResumeLayout(false);
			this.ultraExpandableGroupBoxPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.useFormatGroupBoxCheckBox)).EndInit();
			this.useFormatGroupBoxCheckBox.ResumeLayout(false);
			this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
			this.ultraExpandableGroupBoxPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private ZenlaNia.Controls.CheckBox requiredCheckBox;
		private ZenlaNia.Controls.Label formatLabel;
		private ZenlaNia.Controls.TextEditor formatEditor;
		private ZenlaNia.Controls.Label previewLabel;
		private ZenlaNia.Controls.Label inPrintReplacementLabel;
		private ZenlaNia.Controls.TextEditor inPrintReplacementEditor;
		private ZenlaNia.Controls.TextEditor dateTimeFieldFontStyleEditor;
		private ZenlaNia.Controls.Label dateTimeFieldFontStyleLabel;
		private ZenlaNia.Controls.TextEditor inPrintReplacementFontStyleEditor;
		private System.Windows.Forms.Panel stylePanel;
		private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox replaceInPrintPlaceholderGroupBoxCheckBox;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel2;
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox useFormatGroupBoxCheckBox;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
	}
}
