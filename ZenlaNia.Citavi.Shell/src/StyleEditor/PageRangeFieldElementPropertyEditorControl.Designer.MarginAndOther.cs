namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	partial class PageRangeFieldElementPropertyEditorControl
	{
		private void InitializeComponentPart5()
		{
			#region Appearances

			Infragistics.Win.Appearance _marginRangeFormattingOneGroupBoxContentAreaAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _marginRangeFormattingOneGroupBoxHeaderAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _marginRangeFormattingMultiGroupBoxContentAreaAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _marginRangeFormattingMultiGroupBoxHeaderAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _otherRangeFormattingTwoGroupBoxContentAreaAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _otherRangeFormattingTwoGroupBoxHeaderAppearance = new Infragistics.Win.Appearance();

			#endregion

			#region controls

			marginTwoStartFontStyleEditor.InitializeDropDownCustomForm += fontStyleEditor_InitializeCustomDropDownForm;

			//
			// marginTwoSeparatorEditor
			//
			marginTwoSeparatorEditor.Location = new System.Drawing.Point(150, 72);
			marginTwoSeparatorEditor.MaxLength = 100;
			marginTwoSeparatorEditor.Name = "marginTwoSeparatorEditor";
			marginTwoSeparatorEditor.ShowDisabledStateAsGreyText = true;
			marginTwoSeparatorEditor.Size = new System.Drawing.Size(250, 21);
			marginTwoSeparatorEditor.TabIndex = 9;
			//
			// marginTwoStartLabel
			//
			marginTwoStartLabel.AutoSize = false;
			marginTwoStartLabel.Location = new System.Drawing.Point(7, 54);
			marginTwoStartLabel.Name = "marginTwoStartLabel";
			marginTwoStartLabel.Size = new System.Drawing.Size(135, 17);
			marginTwoStartLabel.TabIndex = 5;
			marginTwoStartLabel.Text = "Startseite:";
			//
			// marginTwoSeparatorLabel
			//
			marginTwoSeparatorLabel.AutoSize = false;
			marginTwoSeparatorLabel.Location = new System.Drawing.Point(7, 74);
			marginTwoSeparatorLabel.Name = "marginTwoSeparatorLabel";
			marginTwoSeparatorLabel.Size = new System.Drawing.Size(135, 17);
			marginTwoSeparatorLabel.TabIndex = 8;
			marginTwoSeparatorLabel.Text = "Trennzeichen:";
			//
			// marginTwoSuffixFontStyleEditor
			//
			marginTwoSuffixFontStyleEditor.AllowContextMenu = false;
			marginTwoSuffixFontStyleEditor.AllowCut = false;
			marginTwoSuffixFontStyleEditor.AllowPaste = false;
			marginTwoSuffixFontStyleEditor.AllowUndo = false;
			marginTwoSuffixFontStyleEditor.AllowZoom = false;
			marginTwoSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			marginTwoSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			marginTwoSuffixFontStyleEditor.Location = new System.Drawing.Point(399, 112);
			marginTwoSuffixFontStyleEditor.Name = "marginTwoSuffixFontStyleEditor";
			marginTwoSuffixFontStyleEditor.ReadOnly = true;
			marginTwoSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			marginTwoSuffixFontStyleEditor.ShowDisabledStateAsGreyText = true;
			marginTwoSuffixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			marginTwoSuffixFontStyleEditor.TabIndex = 16;
			marginTwoSuffixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
			marginTwoSuffixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
			//
			// marginTwoPrefixFontStyleEditor
			//
			marginTwoPrefixFontStyleEditor.AllowContextMenu = false;
			marginTwoPrefixFontStyleEditor.AllowCut = false;
			marginTwoPrefixFontStyleEditor.AllowPaste = false;
			marginTwoPrefixFontStyleEditor.AllowUndo = false;
			marginTwoPrefixFontStyleEditor.AllowZoom = false;
			marginTwoPrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			marginTwoPrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			marginTwoPrefixFontStyleEditor.Location = new System.Drawing.Point(399, 32);
			marginTwoPrefixFontStyleEditor.Name = "marginTwoPrefixFontStyleEditor";
			marginTwoPrefixFontStyleEditor.ReadOnly = true;
			marginTwoPrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			marginTwoPrefixFontStyleEditor.ShowDisabledStateAsGreyText = true;
			marginTwoPrefixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			marginTwoPrefixFontStyleEditor.TabIndex = 4;
			marginTwoPrefixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
			marginTwoPrefixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
			//
			// marginTwoSuffixLabel
			//
			marginTwoSuffixLabel.AutoSize = false;
			marginTwoSuffixLabel.Location = new System.Drawing.Point(7, 114);
			marginTwoSuffixLabel.Name = "marginTwoSuffixLabel";
			marginTwoSuffixLabel.Size = new System.Drawing.Size(135, 17);
			marginTwoSuffixLabel.TabIndex = 14;
			marginTwoSuffixLabel.Text = "Suffix:";
			//
			// marginTwoPrefixEditor
			//
			marginTwoPrefixEditor.Location = new System.Drawing.Point(150, 32);
			marginTwoPrefixEditor.MaxLength = 100;
			marginTwoPrefixEditor.Name = "marginTwoPrefixEditor";
			marginTwoPrefixEditor.ShowDisabledStateAsGreyText = true;
			marginTwoPrefixEditor.Size = new System.Drawing.Size(250, 21);
			marginTwoPrefixEditor.TabIndex = 3;
			//
			// marginTwoSuffixEditor
			//
			marginTwoSuffixEditor.Location = new System.Drawing.Point(150, 112);
			marginTwoSuffixEditor.MaxLength = 100;
			marginTwoSuffixEditor.Name = "marginTwoSuffixEditor";
			marginTwoSuffixEditor.ShowDisabledStateAsGreyText = true;
			marginTwoSuffixEditor.Size = new System.Drawing.Size(250, 21);
			marginTwoSuffixEditor.TabIndex = 15;
			//
			// marginTwoPrefixLabel
			//
			marginTwoPrefixLabel.AutoSize = false;
			marginTwoPrefixLabel.Location = new System.Drawing.Point(7, 34);
			marginTwoPrefixLabel.Name = "marginTwoPrefixLabel";
			marginTwoPrefixLabel.Size = new System.Drawing.Size(135, 17);
			marginTwoPrefixLabel.TabIndex = 2;
			marginTwoPrefixLabel.Text = "Präfix:";
			//
			// marginNumeralSystemPanel
			//
			this.marginNumeralSystemPanel.Controls.Add(this.marginNumeralSystemEditor);
			this.marginNumeralSystemPanel.Controls.Add(this.marginNumeralSystemLabel);
			this.marginNumeralSystemPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.marginNumeralSystemPanel.Location = new System.Drawing.Point(0, 0);
			this.marginNumeralSystemPanel.Margin = new System.Windows.Forms.Padding(0);
			this.marginNumeralSystemPanel.Name = "marginNumeralSystemPanel";
			this.marginNumeralSystemPanel.Size = new System.Drawing.Size(688, 31);
			this.marginNumeralSystemPanel.TabIndex = 0;
			//
			// marginNumeralSystemEditor
			//
			this.marginNumeralSystemEditor.AllowCut = false;
			this.marginNumeralSystemEditor.AllowPaste = false;
			this.marginNumeralSystemEditor.AllowUndo = false;
			this.marginNumeralSystemEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginNumeralSystemEditor.DropDownAutoWidth = false;
			this.marginNumeralSystemEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControlWithNoDropDownButton;
			this.marginNumeralSystemEditor.Location = new System.Drawing.Point(160, 7);
			this.marginNumeralSystemEditor.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.marginNumeralSystemEditor.MaxLength = 10;
			this.marginNumeralSystemEditor.Name = "marginNumeralSystemEditor";
			this.marginNumeralSystemEditor.ReadOnly = true;
			this.marginNumeralSystemEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginNumeralSystemEditor.ShowDisabledStateAsGreyText = true;
			this.marginNumeralSystemEditor.Size = new System.Drawing.Size(509, 21);
			this.marginNumeralSystemEditor.TabIndex = 15;
			this.marginNumeralSystemEditor.AutoCompleted += new System.EventHandler(this.NumeralSystemEditor_AutoCompleted);
			//
			// marginNumeralSystemLabel
			//
			this.marginNumeralSystemLabel.AutoSize = false;
			this.marginNumeralSystemLabel.Location = new System.Drawing.Point(20, 9);
			this.marginNumeralSystemLabel.Name = "marginNumeralSystemLabel";
			this.marginNumeralSystemLabel.Size = new System.Drawing.Size(135, 17);
			this.marginNumeralSystemLabel.TabIndex = 0;
			this.marginNumeralSystemLabel.Text = "Zahlenformat:";
			//
			// marginRangeFormattingOneGroupBox
			//
			this.marginRangeFormattingOneGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSharp;
			_marginRangeFormattingOneGroupBoxContentAreaAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
			this.marginRangeFormattingOneGroupBox.ContentAreaAppearance = _marginRangeFormattingOneGroupBoxContentAreaAppearance;
			this.marginRangeFormattingOneGroupBox.Controls.Add(this.marginRangeFormattingOneGroupBoxPanel);
			this.marginRangeFormattingOneGroupBox.ExpandedSize = new System.Drawing.Size(668, 163);
			this.marginRangeFormattingOneGroupBox.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.CheckBox;
			_marginRangeFormattingOneGroupBoxHeaderAppearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.marginRangeFormattingOneGroupBox.HeaderAppearance = _marginRangeFormattingOneGroupBoxHeaderAppearance;
			this.marginRangeFormattingOneGroupBox.Location = new System.Drawing.Point(10, 211);
			this.marginRangeFormattingOneGroupBox.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
			this.marginRangeFormattingOneGroupBox.Name = "marginRangeFormattingOneGroupBox";
			this.marginRangeFormattingOneGroupBox.Size = new System.Drawing.Size(668, 163);
			this.marginRangeFormattingOneGroupBox.TabIndex = 17;
			this.marginRangeFormattingOneGroupBox.Text = "Abweichende Formatierung, wenn Bereich über genau 1 Randnummer geht";
			this.marginRangeFormattingOneGroupBox.ExpandedStateChanged += new System.EventHandler(this.expandableGroupBox_ExpandedStateChanged);
			//
			// marginRangeFormattingOneGroupBoxPanel
			//
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneNumberingStyleLabel);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneNumberingStyleEditor);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneEndExampleLabel);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneStartExampleLabel);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneEndFontStyleEditor);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneSeparatorFontStyleEditor);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneEndLabel);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneStartFontStyleEditor);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneSeparatorEditor);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneStartLabel);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneSeparatorLabel);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOnePrefixEditor);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneSuffixFontStyleEditor);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOnePrefixFontStyleEditor);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOnePrefixLabel);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneSuffixEditor);
			this.marginRangeFormattingOneGroupBoxPanel.Controls.Add(this.marginOneSuffixLabel);
			this.marginRangeFormattingOneGroupBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.marginRangeFormattingOneGroupBoxPanel.Location = new System.Drawing.Point(2, 16);
			this.marginRangeFormattingOneGroupBoxPanel.Name = "marginRangeFormattingOneGroupBoxPanel";
			this.marginRangeFormattingOneGroupBoxPanel.Size = new System.Drawing.Size(664, 145);
			this.marginRangeFormattingOneGroupBoxPanel.TabIndex = 0;
			//
			// marginOneNumberingStyleLabel
			//
			this.marginOneNumberingStyleLabel.AutoSize = false;
			this.marginOneNumberingStyleLabel.Location = new System.Drawing.Point(7, 15);
			this.marginOneNumberingStyleLabel.Name = "marginOneNumberingStyleLabel";
			this.marginOneNumberingStyleLabel.Size = new System.Drawing.Size(135, 17);
			this.marginOneNumberingStyleLabel.TabIndex = 0;
			this.marginOneNumberingStyleLabel.Text = "Stil:";
			//
			// marginOneNumberingStyleEditor
			//
			this.marginOneNumberingStyleEditor.AllowCut = false;
			this.marginOneNumberingStyleEditor.AllowPaste = false;
			this.marginOneNumberingStyleEditor.AllowUndo = false;
			this.marginOneNumberingStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginOneNumberingStyleEditor.DropDownAutoWidth = false;
			this.marginOneNumberingStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControlWithNoDropDownButton;
			this.marginOneNumberingStyleEditor.Location = new System.Drawing.Point(150, 13);
			this.marginOneNumberingStyleEditor.MaxLength = 10;
			this.marginOneNumberingStyleEditor.Name = "marginOneNumberingStyleEditor";
			this.marginOneNumberingStyleEditor.ReadOnly = true;
			this.marginOneNumberingStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginOneNumberingStyleEditor.ShowDisabledStateAsGreyText = true;
			this.marginOneNumberingStyleEditor.Size = new System.Drawing.Size(509, 21);
			this.marginOneNumberingStyleEditor.TabIndex = 1;
			//
			// marginOneEndExampleLabel
			//
			this.marginOneEndExampleLabel.Location = new System.Drawing.Point(147, 98);
			this.marginOneEndExampleLabel.Name = "marginOneEndExampleLabel";
			this.marginOneEndExampleLabel.Size = new System.Drawing.Size(25, 13);
			this.marginOneEndExampleLabel.TabIndex = 12;
			this.marginOneEndExampleLabel.Text = "159";
			//
			// marginOneStartExampleLabel
			//
			this.marginOneStartExampleLabel.Location = new System.Drawing.Point(147, 55);
			this.marginOneStartExampleLabel.Name = "marginOneStartExampleLabel";
			this.marginOneStartExampleLabel.Size = new System.Drawing.Size(25, 13);
			this.marginOneStartExampleLabel.TabIndex = 6;
			this.marginOneStartExampleLabel.Text = "153";
			//
			// marginOneEndFontStyleEditor
			//
			this.marginOneEndFontStyleEditor.AllowContextMenu = false;
			this.marginOneEndFontStyleEditor.AllowCut = false;
			this.marginOneEndFontStyleEditor.AllowPaste = false;
			this.marginOneEndFontStyleEditor.AllowUndo = false;
			this.marginOneEndFontStyleEditor.AllowZoom = false;
			this.marginOneEndFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginOneEndFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			this.marginOneEndFontStyleEditor.Location = new System.Drawing.Point(399, 93);
			this.marginOneEndFontStyleEditor.Name = "marginOneEndFontStyleEditor";
			this.marginOneEndFontStyleEditor.ReadOnly = true;
			this.marginOneEndFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginOneEndFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.marginOneEndFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.marginOneEndFontStyleEditor.TabIndex = 13;
			this.marginOneEndFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.marginOneEndFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			//
			// marginOneSeparatorFontStyleEditor
			//
			this.marginOneSeparatorFontStyleEditor.AllowContextMenu = false;
			this.marginOneSeparatorFontStyleEditor.AllowCut = false;
			this.marginOneSeparatorFontStyleEditor.AllowPaste = false;
			this.marginOneSeparatorFontStyleEditor.AllowUndo = false;
			this.marginOneSeparatorFontStyleEditor.AllowZoom = false;
			this.marginOneSeparatorFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginOneSeparatorFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			this.marginOneSeparatorFontStyleEditor.Location = new System.Drawing.Point(399, 73);
			this.marginOneSeparatorFontStyleEditor.Name = "marginOneSeparatorFontStyleEditor";
			this.marginOneSeparatorFontStyleEditor.ReadOnly = true;
			this.marginOneSeparatorFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginOneSeparatorFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.marginOneSeparatorFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.marginOneSeparatorFontStyleEditor.TabIndex = 10;
			this.marginOneSeparatorFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.marginOneSeparatorFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			//
			// marginOneEndLabel
			//
			this.marginOneEndLabel.AutoSize = false;
			this.marginOneEndLabel.Location = new System.Drawing.Point(7, 95);
			this.marginOneEndLabel.Name = "marginOneEndLabel";
			this.marginOneEndLabel.Size = new System.Drawing.Size(135, 17);
			this.marginOneEndLabel.TabIndex = 11;
			this.marginOneEndLabel.Text = "Endseite:";
			//
			// marginOneStartFontStyleEditor
			//
			this.marginOneStartFontStyleEditor.AllowContextMenu = false;
			this.marginOneStartFontStyleEditor.AllowCut = false;
			this.marginOneStartFontStyleEditor.AllowPaste = false;
			this.marginOneStartFontStyleEditor.AllowUndo = false;
			this.marginOneStartFontStyleEditor.AllowZoom = false;
			this.marginOneStartFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginOneStartFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			this.marginOneStartFontStyleEditor.Location = new System.Drawing.Point(399, 53);
			this.marginOneStartFontStyleEditor.Name = "marginOneStartFontStyleEditor";
			this.marginOneStartFontStyleEditor.ReadOnly = true;
			this.marginOneStartFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginOneStartFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.marginOneStartFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.marginOneStartFontStyleEditor.TabIndex = 7;
			this.marginOneStartFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.marginOneStartFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			//
			// marginOneSeparatorEditor
			//
			this.marginOneSeparatorEditor.Location = new System.Drawing.Point(150, 73);
			this.marginOneSeparatorEditor.MaxLength = 100;
			this.marginOneSeparatorEditor.Name = "marginOneSeparatorEditor";
			this.marginOneSeparatorEditor.ShowDisabledStateAsGreyText = true;
			this.marginOneSeparatorEditor.Size = new System.Drawing.Size(250, 21);
			this.marginOneSeparatorEditor.TabIndex = 9;
			//
			// marginOneStartLabel
			//
			this.marginOneStartLabel.AutoSize = false;
			this.marginOneStartLabel.Location = new System.Drawing.Point(7, 55);
			this.marginOneStartLabel.Name = "marginOneStartLabel";
			this.marginOneStartLabel.Size = new System.Drawing.Size(135, 17);
			this.marginOneStartLabel.TabIndex = 5;
			this.marginOneStartLabel.Text = "Startseite:";
			//
			// marginOneSeparatorLabel
			//
			this.marginOneSeparatorLabel.AutoSize = false;
			this.marginOneSeparatorLabel.Location = new System.Drawing.Point(7, 75);
			this.marginOneSeparatorLabel.Name = "marginOneSeparatorLabel";
			this.marginOneSeparatorLabel.Size = new System.Drawing.Size(135, 17);
			this.marginOneSeparatorLabel.TabIndex = 8;
			this.marginOneSeparatorLabel.Text = "Trennzeichen:";
			//
			// marginOnePrefixEditor
			//
			this.marginOnePrefixEditor.Location = new System.Drawing.Point(150, 33);
			this.marginOnePrefixEditor.MaxLength = 100;
			this.marginOnePrefixEditor.Name = "marginOnePrefixEditor";
			this.marginOnePrefixEditor.ShowDisabledStateAsGreyText = true;
			this.marginOnePrefixEditor.Size = new System.Drawing.Size(250, 21);
			this.marginOnePrefixEditor.TabIndex = 3;
			//
			// marginOneSuffixFontStyleEditor
			//
			this.marginOneSuffixFontStyleEditor.AllowContextMenu = false;
			this.marginOneSuffixFontStyleEditor.AllowCut = false;
			this.marginOneSuffixFontStyleEditor.AllowPaste = false;
			this.marginOneSuffixFontStyleEditor.AllowUndo = false;
			this.marginOneSuffixFontStyleEditor.AllowZoom = false;
			this.marginOneSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginOneSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			this.marginOneSuffixFontStyleEditor.Location = new System.Drawing.Point(399, 113);
			this.marginOneSuffixFontStyleEditor.Name = "marginOneSuffixFontStyleEditor";
			this.marginOneSuffixFontStyleEditor.ReadOnly = true;
			this.marginOneSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginOneSuffixFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.marginOneSuffixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.marginOneSuffixFontStyleEditor.TabIndex = 16;
			this.marginOneSuffixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.marginOneSuffixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			//
			// marginOnePrefixFontStyleEditor
			//
			this.marginOnePrefixFontStyleEditor.AllowContextMenu = false;
			this.marginOnePrefixFontStyleEditor.AllowCut = false;
			this.marginOnePrefixFontStyleEditor.AllowPaste = false;
			this.marginOnePrefixFontStyleEditor.AllowUndo = false;
			this.marginOnePrefixFontStyleEditor.AllowZoom = false;
			this.marginOnePrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginOnePrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			this.marginOnePrefixFontStyleEditor.Location = new System.Drawing.Point(399, 33);
			this.marginOnePrefixFontStyleEditor.Name = "marginOnePrefixFontStyleEditor";
			this.marginOnePrefixFontStyleEditor.ReadOnly = true;
			this.marginOnePrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginOnePrefixFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.marginOnePrefixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.marginOnePrefixFontStyleEditor.TabIndex = 4;
			this.marginOnePrefixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.marginOnePrefixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			//
			// marginOnePrefixLabel
			//
			this.marginOnePrefixLabel.AutoSize = false;
			this.marginOnePrefixLabel.Location = new System.Drawing.Point(7, 35);
			this.marginOnePrefixLabel.Name = "marginOnePrefixLabel";
			this.marginOnePrefixLabel.Size = new System.Drawing.Size(135, 17);
			this.marginOnePrefixLabel.TabIndex = 2;
			this.marginOnePrefixLabel.Text = "Präfix:";
			//
			// marginOneSuffixEditor
			//
			this.marginOneSuffixEditor.Location = new System.Drawing.Point(150, 113);
			this.marginOneSuffixEditor.MaxLength = 100;
			this.marginOneSuffixEditor.Name = "marginOneSuffixEditor";
			this.marginOneSuffixEditor.ShowDisabledStateAsGreyText = true;
			this.marginOneSuffixEditor.Size = new System.Drawing.Size(250, 21);
			this.marginOneSuffixEditor.TabIndex = 15;
			//
			// marginOneSuffixLabel
			//
			this.marginOneSuffixLabel.AutoSize = false;
			this.marginOneSuffixLabel.Location = new System.Drawing.Point(7, 115);
			this.marginOneSuffixLabel.Name = "marginOneSuffixLabel";
			this.marginOneSuffixLabel.Size = new System.Drawing.Size(135, 17);
			this.marginOneSuffixLabel.TabIndex = 14;
			this.marginOneSuffixLabel.Text = "Suffix:";
			//
			// marginRangeFormattingMultiGroupBox
			//
			_marginRangeFormattingMultiGroupBoxContentAreaAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
			this.marginRangeFormattingMultiGroupBox.ContentAreaAppearance = _marginRangeFormattingMultiGroupBoxContentAreaAppearance;
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiEndExampleLabel);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiStartExampleLabel);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiSuffixFontStyleEditor);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiPrefixFontStyleEditor);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiEndFontStyleEditor);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiNumberingStyleLabel);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiSuffixLabel);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiSeparatorFontStyleEditor);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiSuffixEditor);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiPrefixLabel);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiNumberingStyleEditor);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiPrefixEditor);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiStartFontStyleEditor);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiEndLabel);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiStartLabel);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiSeparatorEditor);
			this.marginRangeFormattingMultiGroupBox.Controls.Add(this.marginMultiSeparatorLabel);
			_marginRangeFormattingMultiGroupBoxHeaderAppearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.marginRangeFormattingMultiGroupBox.HeaderAppearance = _marginRangeFormattingMultiGroupBoxHeaderAppearance;
			this.marginRangeFormattingMultiGroupBox.Location = new System.Drawing.Point(10, 41);
			this.marginRangeFormattingMultiGroupBox.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
			this.marginRangeFormattingMultiGroupBox.Name = "marginRangeFormattingMultiGroupBox";
			this.marginRangeFormattingMultiGroupBox.Size = new System.Drawing.Size(668, 160);
			this.marginRangeFormattingMultiGroupBox.TabIndex = 16;
			this.marginRangeFormattingMultiGroupBox.Text = "Standard Randnummernbereichsformatierung";
			//
			// marginMultiEndExampleLabel
			//
			this.marginMultiEndExampleLabel.Location = new System.Drawing.Point(150, 111);
			this.marginMultiEndExampleLabel.Name = "marginMultiEndExampleLabel";
			this.marginMultiEndExampleLabel.Size = new System.Drawing.Size(25, 13);
			this.marginMultiEndExampleLabel.TabIndex = 12;
			this.marginMultiEndExampleLabel.Text = "159";
			//
			// marginMultiStartExampleLabel
			//
			this.marginMultiStartExampleLabel.Location = new System.Drawing.Point(150, 68);
			this.marginMultiStartExampleLabel.Name = "marginMultiStartExampleLabel";
			this.marginMultiStartExampleLabel.Size = new System.Drawing.Size(25, 13);
			this.marginMultiStartExampleLabel.TabIndex = 6;
			this.marginMultiStartExampleLabel.Text = "153";
			//
			// marginMultiSuffixFontStyleEditor
			//
			this.marginMultiSuffixFontStyleEditor.AllowContextMenu = false;
			this.marginMultiSuffixFontStyleEditor.AllowCut = false;
			this.marginMultiSuffixFontStyleEditor.AllowPaste = false;
			this.marginMultiSuffixFontStyleEditor.AllowUndo = false;
			this.marginMultiSuffixFontStyleEditor.AllowZoom = false;
			this.marginMultiSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginMultiSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			this.marginMultiSuffixFontStyleEditor.Location = new System.Drawing.Point(399, 126);
			this.marginMultiSuffixFontStyleEditor.Name = "marginMultiSuffixFontStyleEditor";
			this.marginMultiSuffixFontStyleEditor.ReadOnly = true;
			this.marginMultiSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginMultiSuffixFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.marginMultiSuffixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.marginMultiSuffixFontStyleEditor.TabIndex = 16;
			this.marginMultiSuffixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.marginMultiSuffixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			//
			// marginMultiPrefixFontStyleEditor
			//
			this.marginMultiPrefixFontStyleEditor.AllowContextMenu = false;
			this.marginMultiPrefixFontStyleEditor.AllowCut = false;
			this.marginMultiPrefixFontStyleEditor.AllowPaste = false;
			this.marginMultiPrefixFontStyleEditor.AllowUndo = false;
			this.marginMultiPrefixFontStyleEditor.AllowZoom = false;
			this.marginMultiPrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginMultiPrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			this.marginMultiPrefixFontStyleEditor.Location = new System.Drawing.Point(399, 46);
			this.marginMultiPrefixFontStyleEditor.Name = "marginMultiPrefixFontStyleEditor";
			this.marginMultiPrefixFontStyleEditor.ReadOnly = true;
			this.marginMultiPrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginMultiPrefixFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.marginMultiPrefixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.marginMultiPrefixFontStyleEditor.TabIndex = 4;
			this.marginMultiPrefixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.marginMultiPrefixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			//
			// marginMultiEndFontStyleEditor
			//
			this.marginMultiEndFontStyleEditor.AllowContextMenu = false;
			this.marginMultiEndFontStyleEditor.AllowCut = false;
			this.marginMultiEndFontStyleEditor.AllowPaste = false;
			this.marginMultiEndFontStyleEditor.AllowUndo = false;
			this.marginMultiEndFontStyleEditor.AllowZoom = false;
			this.marginMultiEndFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginMultiEndFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			this.marginMultiEndFontStyleEditor.Location = new System.Drawing.Point(399, 106);
			this.marginMultiEndFontStyleEditor.Name = "marginMultiEndFontStyleEditor";
			this.marginMultiEndFontStyleEditor.ReadOnly = true;
			this.marginMultiEndFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginMultiEndFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.marginMultiEndFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.marginMultiEndFontStyleEditor.TabIndex = 13;
			this.marginMultiEndFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.marginMultiEndFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			//
			// marginMultiNumberingStyleLabel
			//
			this.marginMultiNumberingStyleLabel.AutoSize = false;
			this.marginMultiNumberingStyleLabel.Location = new System.Drawing.Point(10, 28);
			this.marginMultiNumberingStyleLabel.Name = "marginMultiNumberingStyleLabel";
			this.marginMultiNumberingStyleLabel.Size = new System.Drawing.Size(135, 17);
			this.marginMultiNumberingStyleLabel.TabIndex = 0;
			this.marginMultiNumberingStyleLabel.Text = "Stil:";
			//
			// marginMultiSuffixLabel
			//
			this.marginMultiSuffixLabel.AutoSize = false;
			this.marginMultiSuffixLabel.Location = new System.Drawing.Point(10, 128);
			this.marginMultiSuffixLabel.Name = "marginMultiSuffixLabel";
			this.marginMultiSuffixLabel.Size = new System.Drawing.Size(135, 17);
			this.marginMultiSuffixLabel.TabIndex = 14;
			this.marginMultiSuffixLabel.Text = "Suffix:";
			//
			// marginMultiSeparatorFontStyleEditor
			//
			this.marginMultiSeparatorFontStyleEditor.AllowContextMenu = false;
			this.marginMultiSeparatorFontStyleEditor.AllowCut = false;
			this.marginMultiSeparatorFontStyleEditor.AllowPaste = false;
			this.marginMultiSeparatorFontStyleEditor.AllowUndo = false;
			this.marginMultiSeparatorFontStyleEditor.AllowZoom = false;
			this.marginMultiSeparatorFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginMultiSeparatorFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			this.marginMultiSeparatorFontStyleEditor.Location = new System.Drawing.Point(399, 86);
			this.marginMultiSeparatorFontStyleEditor.Name = "marginMultiSeparatorFontStyleEditor";
			this.marginMultiSeparatorFontStyleEditor.ReadOnly = true;
			this.marginMultiSeparatorFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginMultiSeparatorFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.marginMultiSeparatorFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.marginMultiSeparatorFontStyleEditor.TabIndex = 10;
			this.marginMultiSeparatorFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.marginMultiSeparatorFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			//
			// marginMultiSuffixEditor
			//
			this.marginMultiSuffixEditor.Location = new System.Drawing.Point(150, 126);
			this.marginMultiSuffixEditor.MaxLength = 100;
			this.marginMultiSuffixEditor.Name = "marginMultiSuffixEditor";
			this.marginMultiSuffixEditor.ShowDisabledStateAsGreyText = true;
			this.marginMultiSuffixEditor.Size = new System.Drawing.Size(250, 21);
			this.marginMultiSuffixEditor.TabIndex = 15;
			//
			// marginMultiPrefixLabel
			//
			this.marginMultiPrefixLabel.AutoSize = false;
			this.marginMultiPrefixLabel.Location = new System.Drawing.Point(10, 48);
			this.marginMultiPrefixLabel.Name = "marginMultiPrefixLabel";
			this.marginMultiPrefixLabel.Size = new System.Drawing.Size(135, 17);
			this.marginMultiPrefixLabel.TabIndex = 2;
			this.marginMultiPrefixLabel.Text = "Präfix:";
			//
			// marginMultiNumberingStyleEditor
			//
			this.marginMultiNumberingStyleEditor.AllowCut = false;
			this.marginMultiNumberingStyleEditor.AllowPaste = false;
			this.marginMultiNumberingStyleEditor.AllowUndo = false;
			this.marginMultiNumberingStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginMultiNumberingStyleEditor.DropDownAutoWidth = false;
			this.marginMultiNumberingStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControlWithNoDropDownButton;
			this.marginMultiNumberingStyleEditor.Location = new System.Drawing.Point(150, 26);
			this.marginMultiNumberingStyleEditor.MaxLength = 10;
			this.marginMultiNumberingStyleEditor.Name = "marginMultiNumberingStyleEditor";
			this.marginMultiNumberingStyleEditor.ReadOnly = true;
			this.marginMultiNumberingStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginMultiNumberingStyleEditor.ShowDisabledStateAsGreyText = true;
			this.marginMultiNumberingStyleEditor.Size = new System.Drawing.Size(509, 21);
			this.marginMultiNumberingStyleEditor.TabIndex = 1;
			//
			// marginMultiPrefixEditor
			//
			this.marginMultiPrefixEditor.Location = new System.Drawing.Point(150, 46);
			this.marginMultiPrefixEditor.MaxLength = 100;
			this.marginMultiPrefixEditor.Name = "marginMultiPrefixEditor";
			this.marginMultiPrefixEditor.ShowDisabledStateAsGreyText = true;
			this.marginMultiPrefixEditor.Size = new System.Drawing.Size(250, 21);
			this.marginMultiPrefixEditor.TabIndex = 3;
			//
			// marginMultiStartFontStyleEditor
			//
			this.marginMultiStartFontStyleEditor.AllowContextMenu = false;
			this.marginMultiStartFontStyleEditor.AllowCut = false;
			this.marginMultiStartFontStyleEditor.AllowPaste = false;
			this.marginMultiStartFontStyleEditor.AllowUndo = false;
			this.marginMultiStartFontStyleEditor.AllowZoom = false;
			this.marginMultiStartFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.marginMultiStartFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			this.marginMultiStartFontStyleEditor.Location = new System.Drawing.Point(399, 66);
			this.marginMultiStartFontStyleEditor.Name = "marginMultiStartFontStyleEditor";
			this.marginMultiStartFontStyleEditor.ReadOnly = true;
			this.marginMultiStartFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.marginMultiStartFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.marginMultiStartFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.marginMultiStartFontStyleEditor.TabIndex = 7;
			this.marginMultiStartFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.marginMultiStartFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			//
			// marginMultiEndLabel
			//
			this.marginMultiEndLabel.AutoSize = false;
			this.marginMultiEndLabel.Location = new System.Drawing.Point(10, 108);
			this.marginMultiEndLabel.Name = "marginMultiEndLabel";
			this.marginMultiEndLabel.Size = new System.Drawing.Size(135, 17);
			this.marginMultiEndLabel.TabIndex = 11;
			this.marginMultiEndLabel.Text = "Endseite:";
			//
			// marginMultiStartLabel
			//
			this.marginMultiStartLabel.AutoSize = false;
			this.marginMultiStartLabel.Location = new System.Drawing.Point(10, 68);
			this.marginMultiStartLabel.Name = "marginMultiStartLabel";
			this.marginMultiStartLabel.Size = new System.Drawing.Size(135, 17);
			this.marginMultiStartLabel.TabIndex = 5;
			this.marginMultiStartLabel.Text = "Startseite:";
			//
			// marginMultiSeparatorEditor
			//
			this.marginMultiSeparatorEditor.Location = new System.Drawing.Point(150, 86);
			this.marginMultiSeparatorEditor.MaxLength = 100;
			this.marginMultiSeparatorEditor.Name = "marginMultiSeparatorEditor";
			this.marginMultiSeparatorEditor.ShowDisabledStateAsGreyText = true;
			this.marginMultiSeparatorEditor.Size = new System.Drawing.Size(250, 21);
			this.marginMultiSeparatorEditor.TabIndex = 9;
			//
			// marginMultiSeparatorLabel
			//
			this.marginMultiSeparatorLabel.AutoSize = false;
			this.marginMultiSeparatorLabel.Location = new System.Drawing.Point(10, 88);
			this.marginMultiSeparatorLabel.Name = "marginMultiSeparatorLabel";
			this.marginMultiSeparatorLabel.Size = new System.Drawing.Size(135, 17);
			this.marginMultiSeparatorLabel.TabIndex = 8;
			this.marginMultiSeparatorLabel.Text = "Trennzeichen:";
			//
			// otherTabPageControl
			//
			this.otherTabPageControl.Controls.Add(this.otherTableLayoutPanel);
			this.otherTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
			this.otherTabPageControl.Name = "otherTabPageControl";
			this.otherTabPageControl.Size = new System.Drawing.Size(688, 559);
			//
			// otherTableLayoutPanel
			//
			this.otherTableLayoutPanel.AutoSize = true;
			this.otherTableLayoutPanel.ColumnCount = 1;
			this.otherTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.otherTableLayoutPanel.Controls.Add(this.otherRangeFormattingTwoGroupBox, 0, 3);
			this.otherTableLayoutPanel.Controls.Add(this.otherNumeralSystemPanel, 0, 0);
			this.otherTableLayoutPanel.Controls.Add(this.otherRangeFormattingOneGroupBox, 0, 2);
			this.otherTableLayoutPanel.Controls.Add(this.otherRangeFormattingMultiGroupBox, 0, 1);
			this.otherTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.otherTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.otherTableLayoutPanel.Name = "otherTableLayoutPanel";
			this.otherTableLayoutPanel.RowCount = 4;
			this.otherTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.otherTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.otherTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.otherTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.otherTableLayoutPanel.Size = new System.Drawing.Size(688, 557);
			this.otherTableLayoutPanel.TabIndex = 22;
			//
			// otherRangeFormattingTwoGroupBox
			//
			this.otherRangeFormattingTwoGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSharp;
			_otherRangeFormattingTwoGroupBoxContentAreaAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
			this.otherRangeFormattingTwoGroupBox.ContentAreaAppearance = _otherRangeFormattingTwoGroupBoxContentAreaAppearance;
			this.otherRangeFormattingTwoGroupBox.Controls.Add(this.otherRangeFormattingTwoGroupBoxPanel);
			this.otherRangeFormattingTwoGroupBox.ExpandedSize = new System.Drawing.Size(668, 163);
			this.otherRangeFormattingTwoGroupBox.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.CheckBox;
			_otherRangeFormattingTwoGroupBoxHeaderAppearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.otherRangeFormattingTwoGroupBox.HeaderAppearance = _otherRangeFormattingTwoGroupBoxHeaderAppearance;
			this.otherRangeFormattingTwoGroupBox.Location = new System.Drawing.Point(10, 384);
			this.otherRangeFormattingTwoGroupBox.Margin = new System.Windows.Forms.Padding(10);
			this.otherRangeFormattingTwoGroupBox.Name = "otherRangeFormattingTwoGroupBox";
			this.otherRangeFormattingTwoGroupBox.Size = new System.Drawing.Size(668, 163);
			this.otherRangeFormattingTwoGroupBox.TabIndex = 22;
			this.otherRangeFormattingTwoGroupBox.Text = "Abweichende Formatierung, wenn Bereich über genau 2 andere Einheiten geht";
			this.otherRangeFormattingTwoGroupBox.ExpandedStateChanged += new System.EventHandler(this.expandableGroupBox_ExpandedStateChanged);
			//
			// otherRangeFormattingTwoGroupBoxPanel
			//
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoNumberingStyleLabel);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoNumberingStyleEditor);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoEndExampleLabel);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoStartExampleLabel);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoEndFontStyleEditor);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoSeparatorFontStyleEditor);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoEndLabel);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoStartFontStyleEditor);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoSeparatorEditor);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoStartLabel);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoSeparatorLabel);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoSuffixFontStyleEditor);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoPrefixFontStyleEditor);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoSuffixLabel);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoPrefixEditor);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoSuffixEditor);
			this.otherRangeFormattingTwoGroupBoxPanel.Controls.Add(this.otherTwoPrefixLabel);
			this.otherRangeFormattingTwoGroupBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.otherRangeFormattingTwoGroupBoxPanel.Location = new System.Drawing.Point(2, 16);
			this.otherRangeFormattingTwoGroupBoxPanel.Name = "otherRangeFormattingTwoGroupBoxPanel";
			this.otherRangeFormattingTwoGroupBoxPanel.Size = new System.Drawing.Size(664, 145);
			this.otherRangeFormattingTwoGroupBoxPanel.TabIndex = 0;
			//
			// otherTwoNumberingStyleLabel
			//
			this.otherTwoNumberingStyleLabel.AutoSize = false;
			this.otherTwoNumberingStyleLabel.Location = new System.Drawing.Point(7, 14);
			this.otherTwoNumberingStyleLabel.Name = "otherTwoNumberingStyleLabel";
			this.otherTwoNumberingStyleLabel.Size = new System.Drawing.Size(135, 17);
			this.otherTwoNumberingStyleLabel.TabIndex = 0;
			this.otherTwoNumberingStyleLabel.Text = "Stil:";
			//
			// otherTwoNumberingStyleEditor
			//
			this.otherTwoNumberingStyleEditor.AllowCut = false;
			this.otherTwoNumberingStyleEditor.AllowPaste = false;
			this.otherTwoNumberingStyleEditor.AllowUndo = false;
			this.otherTwoNumberingStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.otherTwoNumberingStyleEditor.DropDownAutoWidth = false;
			this.otherTwoNumberingStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControlWithNoDropDownButton;
			this.otherTwoNumberingStyleEditor.Location = new System.Drawing.Point(150, 12);
			this.otherTwoNumberingStyleEditor.MaxLength = 10;
			this.otherTwoNumberingStyleEditor.Name = "otherTwoNumberingStyleEditor";
			this.otherTwoNumberingStyleEditor.ReadOnly = true;
			this.otherTwoNumberingStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
			this.otherTwoNumberingStyleEditor.ShowDisabledStateAsGreyText = true;
			this.otherTwoNumberingStyleEditor.Size = new System.Drawing.Size(509, 21);
			this.otherTwoNumberingStyleEditor.TabIndex = 1;
			//
			// otherTwoEndExampleLabel
			//
			this.otherTwoEndExampleLabel.Location = new System.Drawing.Point(147, 97);
			this.otherTwoEndExampleLabel.Name = "otherTwoEndExampleLabel";
			this.otherTwoEndExampleLabel.Size = new System.Drawing.Size(25, 13);
			this.otherTwoEndExampleLabel.TabIndex = 12;
			this.otherTwoEndExampleLabel.Text = "159";
			//
			// otherTwoStartExampleLabel
			//
			this.otherTwoStartExampleLabel.Location = new System.Drawing.Point(147, 54);
			this.otherTwoStartExampleLabel.Name = "otherTwoStartExampleLabel";
			this.otherTwoStartExampleLabel.Size = new System.Drawing.Size(25, 13);
			this.otherTwoStartExampleLabel.TabIndex = 6;
			this.otherTwoStartExampleLabel.Text = "153";
			//
			// otherTwoEndFontStyleEditor
			//
			this.otherTwoEndFontStyleEditor.AllowContextMenu = false;
			this.otherTwoEndFontStyleEditor.AllowCut = false;
			this.otherTwoEndFontStyleEditor.AllowPaste = false;
			this.otherTwoEndFontStyleEditor.AllowUndo = false;
			this.otherTwoEndFontStyleEditor.AllowZoom = false;
			this.otherTwoEndFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.otherTwoEndFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserControl;
			this.otherTwoEndFontStyleEditor.Location = new System.Drawing.Point(399, 92);
			this.otherTwoEndFontStyleEditor.Name = "otherTwoEndFontStyleEditor";
			this.otherTwoEndFontStyleEditor.ReadOnly = true;

			#endregion
		}
	}
}
