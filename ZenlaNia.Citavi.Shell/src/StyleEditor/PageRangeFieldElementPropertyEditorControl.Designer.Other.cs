namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    partial class PageRangeFieldElementPropertyEditorControl
    {
        #region InitializeComponent
        private void InitializeComponentPart6()
        {
            var appearance1 = new Infragistics.Win.Appearance();
            var appearance3 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();
            var appearance5 = new Infragistics.Win.Appearance();
            
            // 
            // otherTwoEndFontStyleEditor
            // 
            this.otherTwoEndFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherTwoEndFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherTwoEndFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherTwoEndFontStyleEditor.TabIndex = 13;
            this.otherTwoEndFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherTwoEndFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherTwoSeparatorFontStyleEditor
            // 
            this.otherTwoSeparatorFontStyleEditor.AllowContextMenu = false;
            this.otherTwoSeparatorFontStyleEditor.AllowCut = false;
            this.otherTwoSeparatorFontStyleEditor.AllowPaste = false;
            this.otherTwoSeparatorFontStyleEditor.AllowUndo = false;
            this.otherTwoSeparatorFontStyleEditor.AllowZoom = false;
            this.otherTwoSeparatorFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherTwoSeparatorFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherTwoSeparatorFontStyleEditor.Location = new System.Drawing.Point(399, 72);
            this.otherTwoSeparatorFontStyleEditor.Name = "otherTwoSeparatorFontStyleEditor";
            this.otherTwoSeparatorFontStyleEditor.ReadOnly = true;
            this.otherTwoSeparatorFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherTwoSeparatorFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherTwoSeparatorFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherTwoSeparatorFontStyleEditor.TabIndex = 10;
            this.otherTwoSeparatorFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherTwoSeparatorFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherTwoEndLabel
            // 
            this.otherTwoEndLabel.AutoSize = false;
            this.otherTwoEndLabel.Location = new System.Drawing.Point(7, 94);
            this.otherTwoEndLabel.Name = "otherTwoEndLabel";
            this.otherTwoEndLabel.Size = new System.Drawing.Size(135, 17);
            this.otherTwoEndLabel.TabIndex = 11;
            this.otherTwoEndLabel.Text = "Endseite:";
            // 
            // otherTwoStartFontStyleEditor
            // 
            this.otherTwoStartFontStyleEditor.AllowContextMenu = false;
            this.otherTwoStartFontStyleEditor.AllowCut = false;
            this.otherTwoStartFontStyleEditor.AllowPaste = false;
            this.otherTwoStartFontStyleEditor.AllowUndo = false;
            this.otherTwoStartFontStyleEditor.AllowZoom = false;
            this.otherTwoStartFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherTwoStartFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherTwoStartFontStyleEditor.Location = new System.Drawing.Point(399, 52);
            this.otherTwoStartFontStyleEditor.Name = "otherTwoStartFontStyleEditor";
            this.otherTwoStartFontStyleEditor.ReadOnly = true;
            this.otherTwoStartFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherTwoStartFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherTwoStartFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherTwoStartFontStyleEditor.TabIndex = 7;
            this.otherTwoStartFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherTwoStartFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherTwoSeparatorEditor
            // 
            this.otherTwoSeparatorEditor.Location = new System.Drawing.Point(150, 72);
            this.otherTwoSeparatorEditor.MaxLength = 100;
            this.otherTwoSeparatorEditor.Name = "otherTwoSeparatorEditor";
            this.otherTwoSeparatorEditor.ShowDisabledStateAsGreyText = true;
            this.otherTwoSeparatorEditor.Size = new System.Drawing.Size(250, 21);
            this.otherTwoSeparatorEditor.TabIndex = 9;
            // 
            // otherTwoStartLabel
            // 
            this.otherTwoStartLabel.AutoSize = false;
            this.otherTwoStartLabel.Location = new System.Drawing.Point(7, 54);
            this.otherTwoStartLabel.Name = "otherTwoStartLabel";
            this.otherTwoStartLabel.Size = new System.Drawing.Size(135, 17);
            this.otherTwoStartLabel.TabIndex = 5;
            this.otherTwoStartLabel.Text = "Startseite:";
            // 
            // otherTwoSeparatorLabel
            // 
            this.otherTwoSeparatorLabel.AutoSize = false;
            this.otherTwoSeparatorLabel.Location = new System.Drawing.Point(7, 74);
            this.otherTwoSeparatorLabel.Name = "otherTwoSeparatorLabel";
            this.otherTwoSeparatorLabel.Size = new System.Drawing.Size(135, 17);
            this.otherTwoSeparatorLabel.TabIndex = 8;
            this.otherTwoSeparatorLabel.Text = "Trennzeichen:";
            // 
            // otherTwoSuffixFontStyleEditor
            // 
            this.otherTwoSuffixFontStyleEditor.AllowContextMenu = false;
            this.otherTwoSuffixFontStyleEditor.AllowCut = false;
            this.otherTwoSuffixFontStyleEditor.AllowPaste = false;
            this.otherTwoSuffixFontStyleEditor.AllowUndo = false;
            this.otherTwoSuffixFontStyleEditor.AllowZoom = false;
            this.otherTwoSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherTwoSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherTwoSuffixFontStyleEditor.Location = new System.Drawing.Point(399, 112);
            this.otherTwoSuffixFontStyleEditor.Name = "otherTwoSuffixFontStyleEditor";
            this.otherTwoSuffixFontStyleEditor.ReadOnly = true;
            this.otherTwoSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherTwoSuffixFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherTwoSuffixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherTwoSuffixFontStyleEditor.TabIndex = 16;
            this.otherTwoSuffixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherTwoSuffixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherTwoPrefixFontStyleEditor
            // 
            this.otherTwoPrefixFontStyleEditor.AllowContextMenu = false;
            this.otherTwoPrefixFontStyleEditor.AllowCut = false;
            this.otherTwoPrefixFontStyleEditor.AllowPaste = false;
            this.otherTwoPrefixFontStyleEditor.AllowUndo = false;
            this.otherTwoPrefixFontStyleEditor.AllowZoom = false;
            this.otherTwoPrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherTwoPrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherTwoPrefixFontStyleEditor.Location = new System.Drawing.Point(399, 32);
            this.otherTwoPrefixFontStyleEditor.Name = "otherTwoPrefixFontStyleEditor";
            this.otherTwoPrefixFontStyleEditor.ReadOnly = true;
            this.otherTwoPrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherTwoPrefixFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherTwoPrefixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherTwoPrefixFontStyleEditor.TabIndex = 4;
            this.otherTwoPrefixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherTwoPrefixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherTwoSuffixLabel
            // 
            this.otherTwoSuffixLabel.AutoSize = false;
            this.otherTwoSuffixLabel.Location = new System.Drawing.Point(7, 114);
            this.otherTwoSuffixLabel.Name = "otherTwoSuffixLabel";
            this.otherTwoSuffixLabel.Size = new System.Drawing.Size(135, 17);
            this.otherTwoSuffixLabel.TabIndex = 14;
            this.otherTwoSuffixLabel.Text = "Suffix:";
            // 
            // otherTwoPrefixEditor
            // 
            this.otherTwoPrefixEditor.Location = new System.Drawing.Point(150, 32);
            this.otherTwoPrefixEditor.MaxLength = 100;
            this.otherTwoPrefixEditor.Name = "otherTwoPrefixEditor";
            this.otherTwoPrefixEditor.ShowDisabledStateAsGreyText = true;
            this.otherTwoPrefixEditor.Size = new System.Drawing.Size(250, 21);
            this.otherTwoPrefixEditor.TabIndex = 3;
            // 
            // otherTwoSuffixEditor
            // 
            this.otherTwoSuffixEditor.Location = new System.Drawing.Point(150, 112);
            this.otherTwoSuffixEditor.MaxLength = 100;
            this.otherTwoSuffixEditor.Name = "otherTwoSuffixEditor";
            this.otherTwoSuffixEditor.ShowDisabledStateAsGreyText = true;
            this.otherTwoSuffixEditor.Size = new System.Drawing.Size(250, 21);
            this.otherTwoSuffixEditor.TabIndex = 15;
            // 
            // otherTwoPrefixLabel
            // 
            this.otherTwoPrefixLabel.AutoSize = false;
            this.otherTwoPrefixLabel.Location = new System.Drawing.Point(7, 34);
            this.otherTwoPrefixLabel.Name = "otherTwoPrefixLabel";
            this.otherTwoPrefixLabel.Size = new System.Drawing.Size(135, 17);
            this.otherTwoPrefixLabel.TabIndex = 2;
            this.otherTwoPrefixLabel.Text = "Präfix:";
            // 
            // otherNumeralSystemPanel
            // 
            this.otherNumeralSystemPanel.Controls.Add(this.otherNumeralSystemEditor);
            this.otherNumeralSystemPanel.Controls.Add(this.otherNumeralSystemLabel);
            this.otherNumeralSystemPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.otherNumeralSystemPanel.Location = new System.Drawing.Point(0, 0);
            this.otherNumeralSystemPanel.Margin = new System.Windows.Forms.Padding(0);
            this.otherNumeralSystemPanel.Name = "otherNumeralSystemPanel";
            this.otherNumeralSystemPanel.Size = new System.Drawing.Size(688, 31);
            this.otherNumeralSystemPanel.TabIndex = 0;
            // 
            // otherNumeralSystemEditor
            // 
            this.otherNumeralSystemEditor.AllowCut = false;
            this.otherNumeralSystemEditor.AllowPaste = false;
            this.otherNumeralSystemEditor.AllowUndo = false;
            this.otherNumeralSystemEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherNumeralSystemEditor.DropDownAutoWidth = false;
            this.otherNumeralSystemEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Editable | ZenlaNia.Controls.DropDownStyle.List;
            this.otherNumeralSystemEditor.Location = new System.Drawing.Point(160, 7);
            this.otherNumeralSystemEditor.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.otherNumeralSystemEditor.MaxLength = 10;
            this.otherNumeralSystemEditor.Name = "otherNumeralSystemEditor";
            this.otherNumeralSystemEditor.ReadOnly = true;
            this.otherNumeralSystemEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherNumeralSystemEditor.ShowDisabledStateAsGreyText = true;
            this.otherNumeralSystemEditor.Size = new System.Drawing.Size(509, 21);
            this.otherNumeralSystemEditor.TabIndex = 19;
            this.otherNumeralSystemEditor.AutoCompleted += new System.EventHandler(this.NumeralSystemEditor_AutoCompleted);
            // 
            // otherNumeralSystemLabel
            // 
            this.otherNumeralSystemLabel.AutoSize = false;
            this.otherNumeralSystemLabel.Location = new System.Drawing.Point(20, 9);
            this.otherNumeralSystemLabel.Name = "otherNumeralSystemLabel";
            this.otherNumeralSystemLabel.Size = new System.Drawing.Size(135, 17);
            this.otherNumeralSystemLabel.TabIndex = 0;
            this.otherNumeralSystemLabel.Text = "Zahlenformat:";
            // 
            // otherRangeFormattingOneGroupBox
            // 
            this.otherRangeFormattingOneGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedInset;
            appearance1.BorderColor = System.Drawing.Color.FromArgb((int)((byte)(176)), (int)((byte)(180)), (int)((byte)(176)));
            this.otherRangeFormattingOneGroupBox.ContentAreaAppearance = appearance1;
            this.otherRangeFormattingOneGroupBox.Controls.Add(this.otherRangeFormattingOneGroupBoxPanel);
            this.otherRangeFormattingOneGroupBox.ExpandedSize = new System.Drawing.Size(668, 163);
            this.otherRangeFormattingOneGroupBox.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.CheckBox;
            appearance3.ForeColor = System.Drawing.Color.FromArgb((int)((byte)(21)), (int)((byte)(66)), (int)((byte)(139)));
            this.otherRangeFormattingOneGroupBox.HeaderAppearance = appearance3;
            this.otherRangeFormattingOneGroupBox.Location = new System.Drawing.Point(10, 211);
            this.otherRangeFormattingOneGroupBox.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.otherRangeFormattingOneGroupBox.Name = "otherRangeFormattingOneGroupBox";
            this.otherRangeFormattingOneGroupBox.Size = new System.Drawing.Size(668, 163);
            this.otherRangeFormattingOneGroupBox.TabIndex = 21;
            this.otherRangeFormattingOneGroupBox.Text = "Abweichende Formatierung, wenn Bereich über genau 1 andere Einheit geht";
            this.otherRangeFormattingOneGroupBox.ExpandedStateChanged += new System.EventHandler(this.expandableGroupBox_ExpandedStateChanged);
            // 
            // otherRangeFormattingOneGroupBoxPanel
            // 
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneNumberingStyleLabel);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneNumberingStyleEditor);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneEndExampleLabel);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneStartExampleLabel);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneEndFontStyleEditor);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneSeparatorFontStyleEditor);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneEndLabel);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneStartFontStyleEditor);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneSeparatorEditor);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneStartLabel);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneSeparatorLabel);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOnePrefixEditor);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneSuffixFontStyleEditor);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOnePrefixFontStyleEditor);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOnePrefixLabel);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneSuffixEditor);
            this.otherRangeFormattingOneGroupBoxPanel.Controls.Add(this.otherOneSuffixLabel);
            this.otherRangeFormattingOneGroupBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.otherRangeFormattingOneGroupBoxPanel.Location = new System.Drawing.Point(2, 16);
            this.otherRangeFormattingOneGroupBoxPanel.Name = "otherRangeFormattingOneGroupBoxPanel";
            this.otherRangeFormattingOneGroupBoxPanel.Size = new System.Drawing.Size(664, 145);
            this.otherRangeFormattingOneGroupBoxPanel.TabIndex = 0;
            // 
            // otherOneNumberingStyleLabel
            // 
            this.otherOneNumberingStyleLabel.AutoSize = false;
            this.otherOneNumberingStyleLabel.Location = new System.Drawing.Point(7, 15);
            this.otherOneNumberingStyleLabel.Name = "otherOneNumberingStyleLabel";
            this.otherOneNumberingStyleLabel.Size = new System.Drawing.Size(135, 17);
            this.otherOneNumberingStyleLabel.TabIndex = 0;
            this.otherOneNumberingStyleLabel.Text = "Stil:";
            // 
            // otherOneNumberingStyleEditor
            // 
            this.otherOneNumberingStyleEditor.AllowCut = false;
            this.otherOneNumberingStyleEditor.AllowPaste = false;
            this.otherOneNumberingStyleEditor.AllowUndo = false;
            this.otherOneNumberingStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherOneNumberingStyleEditor.DropDownAutoWidth = false;
            this.otherOneNumberingStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Editable | ZenlaNia.Controls.DropDownStyle.List;
            this.otherOneNumberingStyleEditor.Location = new System.Drawing.Point(150, 13);
            this.otherOneNumberingStyleEditor.MaxLength = 10;
            this.otherOneNumberingStyleEditor.Name = "otherOneNumberingStyleEditor";
            this.otherOneNumberingStyleEditor.ReadOnly = true;
            this.otherOneNumberingStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherOneNumberingStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherOneNumberingStyleEditor.Size = new System.Drawing.Size(509, 21);
            this.otherOneNumberingStyleEditor.TabIndex = 1;
            // 
            // otherOneEndExampleLabel
            // 
            this.otherOneEndExampleLabel.Location = new System.Drawing.Point(147, 98);
            this.otherOneEndExampleLabel.Name = "otherOneEndExampleLabel";
            this.otherOneEndExampleLabel.Size = new System.Drawing.Size(25, 13);
            this.otherOneEndExampleLabel.TabIndex = 12;
            this.otherOneEndExampleLabel.Text = "159";
            // 
            // otherOneStartExampleLabel
            // 
            this.otherOneStartExampleLabel.Location = new System.Drawing.Point(147, 55);
            this.otherOneStartExampleLabel.Name = "otherOneStartExampleLabel";
            this.otherOneStartExampleLabel.Size = new System.Drawing.Size(25, 13);
            this.otherOneStartExampleLabel.TabIndex = 6;
            this.otherOneStartExampleLabel.Text = "153";
            // 
            // otherOneEndFontStyleEditor
            // 
            this.otherOneEndFontStyleEditor.AllowContextMenu = false;
            this.otherOneEndFontStyleEditor.AllowCut = false;
            this.otherOneEndFontStyleEditor.AllowPaste = false;
            this.otherOneEndFontStyleEditor.AllowUndo = false;
            this.otherOneEndFontStyleEditor.AllowZoom = false;
            this.otherOneEndFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherOneEndFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherOneEndFontStyleEditor.Location = new System.Drawing.Point(399, 93);
            this.otherOneEndFontStyleEditor.Name = "otherOneEndFontStyleEditor";
            this.otherOneEndFontStyleEditor.ReadOnly = true;
            this.otherOneEndFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherOneEndFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherOneEndFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherOneEndFontStyleEditor.TabIndex = 13;
            this.otherOneEndFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherOneEndFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherOneSeparatorFontStyleEditor
            // 
            this.otherOneSeparatorFontStyleEditor.AllowContextMenu = false;
            this.otherOneSeparatorFontStyleEditor.AllowCut = false;
            this.otherOneSeparatorFontStyleEditor.AllowPaste = false;
            this.otherOneSeparatorFontStyleEditor.AllowUndo = false;
            this.otherOneSeparatorFontStyleEditor.AllowZoom = false;
            this.otherOneSeparatorFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherOneSeparatorFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherOneSeparatorFontStyleEditor.Location = new System.Drawing.Point(399, 73);
            this.otherOneSeparatorFontStyleEditor.Name = "otherOneSeparatorFontStyleEditor";
            this.otherOneSeparatorFontStyleEditor.ReadOnly = true;
            this.otherOneSeparatorFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherOneSeparatorFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherOneSeparatorFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherOneSeparatorFontStyleEditor.TabIndex = 10;
            this.otherOneSeparatorFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherOneSeparatorFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherOneEndLabel
            // 
            this.otherOneEndLabel.AutoSize = false;
            this.otherOneEndLabel.Location = new System.Drawing.Point(7, 95);
            this.otherOneEndLabel.Name = "otherOneEndLabel";
            this.otherOneEndLabel.Size = new System.Drawing.Size(135, 17);
            this.otherOneEndLabel.TabIndex = 11;
            this.otherOneEndLabel.Text = "Endseite:";
            // 
            // otherOneStartFontStyleEditor
            // 
            this.otherOneStartFontStyleEditor.AllowContextMenu = false;
            this.otherOneStartFontStyleEditor.AllowCut = false;
            this.otherOneStartFontStyleEditor.AllowPaste = false;
            this.otherOneStartFontStyleEditor.AllowUndo = false;
            this.otherOneStartFontStyleEditor.AllowZoom = false;
            this.otherOneStartFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherOneStartFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherOneStartFontStyleEditor.Location = new System.Drawing.Point(399, 53);
            this.otherOneStartFontStyleEditor.Name = "otherOneStartFontStyleEditor";
            this.otherOneStartFontStyleEditor.ReadOnly = true;
            this.otherOneStartFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherOneStartFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherOneStartFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherOneStartFontStyleEditor.TabIndex = 7;
            this.otherOneStartFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherOneStartFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherOneSeparatorEditor
            // 
            this.otherOneSeparatorEditor.Location = new System.Drawing.Point(150, 73);
            this.otherOneSeparatorEditor.MaxLength = 100;
            this.otherOneSeparatorEditor.Name = "otherOneSeparatorEditor";
            this.otherOneSeparatorEditor.ShowDisabledStateAsGreyText = true;
            this.otherOneSeparatorEditor.Size = new System.Drawing.Size(250, 21);
            this.otherOneSeparatorEditor.TabIndex = 9;
            // 
            // otherOneStartLabel
            // 
            this.otherOneStartLabel.AutoSize = false;
            this.otherOneStartLabel.Location = new System.Drawing.Point(7, 55);
            this.otherOneStartLabel.Name = "otherOneStartLabel";
            this.otherOneStartLabel.Size = new System.Drawing.Size(135, 17);
            this.otherOneStartLabel.TabIndex = 5;
            this.otherOneStartLabel.Text = "Startseite:";
            // 
            // otherOneSeparatorLabel
            // 
            this.otherOneSeparatorLabel.AutoSize = false;
            this.otherOneSeparatorLabel.Location = new System.Drawing.Point(7, 75);
            this.otherOneSeparatorLabel.Name = "otherOneSeparatorLabel";
            this.otherOneSeparatorLabel.Size = new System.Drawing.Size(135, 17);
            this.otherOneSeparatorLabel.TabIndex = 8;
            this.otherOneSeparatorLabel.Text = "Trennzeichen:";
            // 
            // otherOnePrefixEditor
            // 
            this.otherOnePrefixEditor.Location = new System.Drawing.Point(150, 33);
            this.otherOnePrefixEditor.MaxLength = 100;
            this.otherOnePrefixEditor.Name = "otherOnePrefixEditor";
            this.otherOnePrefixEditor.ShowDisabledStateAsGreyText = true;
            this.otherOnePrefixEditor.Size = new System.Drawing.Size(250, 21);
            this.otherOnePrefixEditor.TabIndex = 3;
            // 
            // otherOneSuffixFontStyleEditor
            // 
            this.otherOneSuffixFontStyleEditor.AllowContextMenu = false;
            this.otherOneSuffixFontStyleEditor.AllowCut = false;
            this.otherOneSuffixFontStyleEditor.AllowPaste = false;
            this.otherOneSuffixFontStyleEditor.AllowUndo = false;
            this.otherOneSuffixFontStyleEditor.AllowZoom = false;
            this.otherOneSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherOneSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherOneSuffixFontStyleEditor.Location = new System.Drawing.Point(399, 113);
            this.otherOneSuffixFontStyleEditor.Name = "otherOneSuffixFontStyleEditor";
            this.otherOneSuffixFontStyleEditor.ReadOnly = true;
            this.otherOneSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherOneSuffixFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherOneSuffixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherOneSuffixFontStyleEditor.TabIndex = 16;
            this.otherOneSuffixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherOneSuffixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherOnePrefixFontStyleEditor
            // 
            this.otherOnePrefixFontStyleEditor.AllowContextMenu = false;
            this.otherOnePrefixFontStyleEditor.AllowCut = false;
            this.otherOnePrefixFontStyleEditor.AllowPaste = false;
            this.otherOnePrefixFontStyleEditor.AllowUndo = false;
            this.otherOnePrefixFontStyleEditor.AllowZoom = false;
            this.otherOnePrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherOnePrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherOnePrefixFontStyleEditor.Location = new System.Drawing.Point(399, 33);
            this.otherOnePrefixFontStyleEditor.Name = "otherOnePrefixFontStyleEditor";
            this.otherOnePrefixFontStyleEditor.ReadOnly = true;
            this.otherOnePrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherOnePrefixFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherOnePrefixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherOnePrefixFontStyleEditor.TabIndex = 4;
            this.otherOnePrefixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherOnePrefixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherOnePrefixLabel
            // 
            this.otherOnePrefixLabel.AutoSize = false;
            this.otherOnePrefixLabel.Location = new System.Drawing.Point(7, 35);
            this.otherOnePrefixLabel.Name = "otherOnePrefixLabel";
            this.otherOnePrefixLabel.Size = new System.Drawing.Size(135, 17);
            this.otherOnePrefixLabel.TabIndex = 2;
            this.otherOnePrefixLabel.Text = "Präfix:";
            // 
            // otherOneSuffixEditor
            // 
            this.otherOneSuffixEditor.Location = new System.Drawing.Point(150, 113);
            this.otherOneSuffixEditor.MaxLength = 100;
            this.otherOneSuffixEditor.Name = "otherOneSuffixEditor";
            this.otherOneSuffixEditor.ShowDisabledStateAsGreyText = true;
            this.otherOneSuffixEditor.Size = new System.Drawing.Size(250, 21);
            this.otherOneSuffixEditor.TabIndex = 15;
            // 
            // otherOneSuffixLabel
            // 
            this.otherOneSuffixLabel.AutoSize = false;
            this.otherOneSuffixLabel.Location = new System.Drawing.Point(7, 115);
            this.otherOneSuffixLabel.Name = "otherOneSuffixLabel";
            this.otherOneSuffixLabel.Size = new System.Drawing.Size(135, 17);
            this.otherOneSuffixLabel.TabIndex = 14;
            this.otherOneSuffixLabel.Text = "Suffix:";
            // 
            // otherRangeFormattingMultiGroupBox
            // 
            appearance4.BorderColor = System.Drawing.Color.FromArgb((int)((byte)(176)), (int)((byte)(180)), (int)((byte)(176)));
            this.otherRangeFormattingMultiGroupBox.ContentAreaAppearance = appearance4;
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiEndExampleLabel);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiStartExampleLabel);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiSuffixFontStyleEditor);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiPrefixFontStyleEditor);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiStartFontStyleEditor);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiNumberingStyleLabel);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiSuffixLabel);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiNumberingStyleEditor);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiSuffixEditor);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiPrefixLabel);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiSeparatorFontStyleEditor);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiPrefixEditor);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiEndFontStyleEditor);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiEndLabel);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiStartLabel);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiSeparatorEditor);
            this.otherRangeFormattingMultiGroupBox.Controls.Add(this.otherMultiSeparatorLabel);
            appearance5.ForeColor = System.Drawing.Color.FromArgb((int)((byte)(21)), (int)((byte)(66)), (int)((byte)(139)));
            this.otherRangeFormattingMultiGroupBox.HeaderAppearance = appearance5;
            this.otherRangeFormattingMultiGroupBox.Location = new System.Drawing.Point(10, 41);
            this.otherRangeFormattingMultiGroupBox.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.otherRangeFormattingMultiGroupBox.Name = "otherRangeFormattingMultiGroupBox";
            this.otherRangeFormattingMultiGroupBox.Size = new System.Drawing.Size(668, 160);
            this.otherRangeFormattingMultiGroupBox.TabIndex = 20;
            this.otherRangeFormattingMultiGroupBox.Text = "Standard Bereichsformatierung für andere Einheiten";
            // 
            // otherMultiEndExampleLabel
            // 
            this.otherMultiEndExampleLabel.Location = new System.Drawing.Point(150, 111);
            this.otherMultiEndExampleLabel.Name = "otherMultiEndExampleLabel";
            this.otherMultiEndExampleLabel.Size = new System.Drawing.Size(25, 13);
            this.otherMultiEndExampleLabel.TabIndex = 12;
            this.otherMultiEndExampleLabel.Text = "159";
            // 
            // otherMultiStartExampleLabel
            // 
            this.otherMultiStartExampleLabel.Location = new System.Drawing.Point(150, 68);
            this.otherMultiStartExampleLabel.Name = "otherMultiStartExampleLabel";
            this.otherMultiStartExampleLabel.Size = new System.Drawing.Size(25, 13);
            this.otherMultiStartExampleLabel.TabIndex = 6;
            this.otherMultiStartExampleLabel.Text = "153";
            // 
            // otherMultiSuffixFontStyleEditor
            // 
            this.otherMultiSuffixFontStyleEditor.AllowContextMenu = false;
            this.otherMultiSuffixFontStyleEditor.AllowCut = false;
            this.otherMultiSuffixFontStyleEditor.AllowPaste = false;
            this.otherMultiSuffixFontStyleEditor.AllowUndo = false;
            this.otherMultiSuffixFontStyleEditor.AllowZoom = false;
            this.otherMultiSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherMultiSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherMultiSuffixFontStyleEditor.Location = new System.Drawing.Point(399, 126);
            this.otherMultiSuffixFontStyleEditor.Name = "otherMultiSuffixFontStyleEditor";
            this.otherMultiSuffixFontStyleEditor.ReadOnly = true;
            this.otherMultiSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherMultiSuffixFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherMultiSuffixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherMultiSuffixFontStyleEditor.TabIndex = 16;
            this.otherMultiSuffixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherMultiSuffixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherMultiPrefixFontStyleEditor
            // 
            this.otherMultiPrefixFontStyleEditor.AllowContextMenu = false;
            this.otherMultiPrefixFontStyleEditor.AllowCut = false;
            this.otherMultiPrefixFontStyleEditor.AllowPaste = false;
            this.otherMultiPrefixFontStyleEditor.AllowUndo = false;
            this.otherMultiPrefixFontStyleEditor.AllowZoom = false;
            this.otherMultiPrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherMultiPrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherMultiPrefixFontStyleEditor.Location = new System.Drawing.Point(399, 46);
            this.otherMultiPrefixFontStyleEditor.Name = "otherMultiPrefixFontStyleEditor";
            this.otherMultiPrefixFontStyleEditor.ReadOnly = true;
            this.otherMultiPrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherMultiPrefixFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherMultiPrefixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherMultiPrefixFontStyleEditor.TabIndex = 4;
            this.otherMultiPrefixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherMultiPrefixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherMultiStartFontStyleEditor
            // 
            this.otherMultiStartFontStyleEditor.AllowContextMenu = false;
            this.otherMultiStartFontStyleEditor.AllowCut = false;
            this.otherMultiStartFontStyleEditor.AllowPaste = false;
            this.otherMultiStartFontStyleEditor.AllowUndo = false;
            this.otherMultiStartFontStyleEditor.AllowZoom = false;
            this.otherMultiStartFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherMultiStartFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherMultiStartFontStyleEditor.Location = new System.Drawing.Point(399, 66);
            this.otherMultiStartFontStyleEditor.Name = "otherMultiStartFontStyleEditor";
            this.otherMultiStartFontStyleEditor.ReadOnly = true;
            this.otherMultiStartFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherMultiStartFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherMultiStartFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherMultiStartFontStyleEditor.TabIndex = 7;
            this.otherMultiStartFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherMultiStartFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherMultiNumberingStyleLabel
            // 
            this.otherMultiNumberingStyleLabel.AutoSize = false;
            this.otherMultiNumberingStyleLabel.Location = new System.Drawing.Point(10, 28);
            this.otherMultiNumberingStyleLabel.Name = "otherMultiNumberingStyleLabel";
            this.otherMultiNumberingStyleLabel.Size = new System.Drawing.Size(135, 17);
            this.otherMultiNumberingStyleLabel.TabIndex = 0;
            this.otherMultiNumberingStyleLabel.Text = "Stil:";
            // 
            // otherMultiSuffixLabel
            // 
            this.otherMultiSuffixLabel.AutoSize = false;
            this.otherMultiSuffixLabel.Location = new System.Drawing.Point(10, 128);
            this.otherMultiSuffixLabel.Name = "otherMultiSuffixLabel";
            this.otherMultiSuffixLabel.Size = new System.Drawing.Size(135, 17);
            this.otherMultiSuffixLabel.TabIndex = 14;
            this.otherMultiSuffixLabel.Text = "Suffix:";
            // 
            // otherMultiNumberingStyleEditor
            // 
            this.otherMultiNumberingStyleEditor.AllowCut = false;
            this.otherMultiNumberingStyleEditor.AllowPaste = false;
            this.otherMultiNumberingStyleEditor.AllowUndo = false;
            this.otherMultiNumberingStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherMultiNumberingStyleEditor.DropDownAutoWidth = false;
            this.otherMultiNumberingStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Editable | ZenlaNia.Controls.DropDownStyle.List;
            this.otherMultiNumberingStyleEditor.Location = new System.Drawing.Point(150, 26);
            this.otherMultiNumberingStyleEditor.MaxLength = 10;
            this.otherMultiNumberingStyleEditor.Name = "otherMultiNumberingStyleEditor";
            this.otherMultiNumberingStyleEditor.ReadOnly = true;
            this.otherMultiNumberingStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherMultiNumberingStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherMultiNumberingStyleEditor.Size = new System.Drawing.Size(509, 21);
            this.otherMultiNumberingStyleEditor.TabIndex = 1;
            // 
            // otherMultiSuffixEditor
            // 
            this.otherMultiSuffixEditor.Location = new System.Drawing.Point(150, 126);
            this.otherMultiSuffixEditor.MaxLength = 100;
            this.otherMultiSuffixEditor.Name = "otherMultiSuffixEditor";
            this.otherMultiSuffixEditor.ShowDisabledStateAsGreyText = true;
            this.otherMultiSuffixEditor.Size = new System.Drawing.Size(250, 21);
            this.otherMultiSuffixEditor.TabIndex = 15;
            // 
            // otherMultiPrefixLabel
            // 
            this.otherMultiPrefixLabel.AutoSize = false;
            this.otherMultiPrefixLabel.Location = new System.Drawing.Point(10, 48);
            this.otherMultiPrefixLabel.Name = "otherMultiPrefixLabel";
            this.otherMultiPrefixLabel.Size = new System.Drawing.Size(135, 17);
            this.otherMultiPrefixLabel.TabIndex = 2;
            this.otherMultiPrefixLabel.Text = "Präfix:";
            // 
            // otherMultiSeparatorFontStyleEditor
            // 
            this.otherMultiSeparatorFontStyleEditor.AllowContextMenu = false;
            this.otherMultiSeparatorFontStyleEditor.AllowCut = false;
            this.otherMultiSeparatorFontStyleEditor.AllowPaste = false;
            this.otherMultiSeparatorFontStyleEditor.AllowUndo = false;
            this.otherMultiSeparatorFontStyleEditor.AllowZoom = false;
            this.otherMultiSeparatorFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherMultiSeparatorFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherMultiSeparatorFontStyleEditor.Location = new System.Drawing.Point(399, 86);
            this.otherMultiSeparatorFontStyleEditor.Name = "otherMultiSeparatorFontStyleEditor";
            this.otherMultiSeparatorFontStyleEditor.ReadOnly = true;
            this.otherMultiSeparatorFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherMultiSeparatorFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherMultiSeparatorFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherMultiSeparatorFontStyleEditor.TabIndex = 10;
            this.otherMultiSeparatorFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherMultiSeparatorFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherMultiPrefixEditor
            // 
            this.otherMultiPrefixEditor.Location = new System.Drawing.Point(150, 46);
            this.otherMultiPrefixEditor.MaxLength = 100;
            this.otherMultiPrefixEditor.Name = "otherMultiPrefixEditor";
            this.otherMultiPrefixEditor.ShowDisabledStateAsGreyText = true;
            this.otherMultiPrefixEditor.Size = new System.Drawing.Size(250, 21);
            this.otherMultiPrefixEditor.TabIndex = 3;
            // 
            // otherMultiEndFontStyleEditor
            // 
            this.otherMultiEndFontStyleEditor.AllowContextMenu = false;
            this.otherMultiEndFontStyleEditor.AllowCut = false;
            this.otherMultiEndFontStyleEditor.AllowPaste = false;
            this.otherMultiEndFontStyleEditor.AllowUndo = false;
            this.otherMultiEndFontStyleEditor.AllowZoom = false;
            this.otherMultiEndFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.otherMultiEndFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseWidthOfParentControl;
            this.otherMultiEndFontStyleEditor.Location = new System.Drawing.Point(399, 106);
            this.otherMultiEndFontStyleEditor.Name = "otherMultiEndFontStyleEditor";
            this.otherMultiEndFontStyleEditor.ReadOnly = true;
            this.otherMultiEndFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.otherMultiEndFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.otherMultiEndFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.otherMultiEndFontStyleEditor.TabIndex = 13;
            this.otherMultiEndFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.otherMultiEndFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // otherMultiEndLabel
            // 
            this.otherMultiEndLabel.AutoSize = false;
            this.otherMultiEndLabel.Location = new System.Drawing.Point(10, 108);
            this.otherMultiEndLabel.Name = "otherMultiEndLabel";
            this.otherMultiEndLabel.Size = new System.Drawing.Size(135, 17);
            this.otherMultiEndLabel.TabIndex = 11;
            this.otherMultiEndLabel.Text = "Endseite:";
            // 
            // otherMultiStartLabel
            // 
            this.otherMultiStartLabel.AutoSize = false;
            this.otherMultiStartLabel.Location = new System.Drawing.Point(10, 68);
            this.otherMultiStartLabel.Name = "otherMultiStartLabel";
            this.otherMultiStartLabel.Size = new System.Drawing.Size(135, 17);
            this.otherMultiStartLabel.TabIndex = 5;
            this.otherMultiStartLabel.Text = "Startseite:";
            // 
            // otherMultiSeparatorEditor
            // 
            this.otherMultiSeparatorEditor.Location = new System.Drawing.Point(150, 86);
            this.otherMultiSeparatorEditor.MaxLength = 100;
            this.otherMultiSeparatorEditor.Name = "otherMultiSeparatorEditor";
            this.otherMultiSeparatorEditor.ShowDisabledStateAsGreyText = true;
            this.otherMultiSeparatorEditor.Size = new System.Drawing.Size(250, 21);
            this.otherMultiSeparatorEditor.TabIndex = 9;
            // 
            // otherMultiSeparatorLabel
            // 
            this.otherMultiSeparatorLabel.AutoSize = false;
            this.otherMultiSeparatorLabel.Location = new System.Drawing.Point(10, 88);
            this.otherMultiSeparatorLabel.Name = "otherMultiSeparatorLabel";
            this.otherMultiSeparatorLabel.Size = new System.Drawing.Size(135, 17);
            this.otherMultiSeparatorLabel.TabIndex = 8;
            this.otherMultiSeparatorLabel.Text = "Trennzeichen:";
            // 
            // requiredCheckBox
            // 
            this.requiredCheckBox.AutoSize = true;
            this.requiredCheckBox.Location = new System.Drawing.Point(0, 0);
            this.requiredCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.requiredCheckBox.Name = "requiredCheckBox";
            this.requiredCheckBox.Size = new System.Drawing.Size(170, 17);
            this.requiredCheckBox.TabIndex = 0;
        }
        #endregion
    }
}
