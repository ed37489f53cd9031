/*
 * Configures the page-range editors and numeral-system row, then lays out the column tab's four
 * stacked rows.
 */
using System;
using System.Windows.Forms;

using ZenlaNia.Controls;

using Infragistics.Win.Misc;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal partial class PageRangeFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
    {
        /// <summary>
        /// Each font style editor set up here uses the same two dropdown handlers, so changing
        /// those handlers affects all of them.
        /// </summary>
        private void InitializeComponentPart2()
        {
            //
            // pageOneSeparatorFontStyleEditor
            //
            this.pageOneSeparatorFontStyleEditor.Location = new System.Drawing.Point(399, 73);
            this.pageOneSeparatorFontStyleEditor.Name = "pageOneSeparatorFontStyleEditor";
            this.pageOneSeparatorFontStyleEditor.ReadOnly = true;
            this.pageOneSeparatorFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.pageOneSeparatorFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.pageOneSeparatorFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.pageOneSeparatorFontStyleEditor.TabIndex = 11;
            this.pageOneSeparatorFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.pageOneSeparatorFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // pageOneSuffixLabel
            // 
            this.pageOneSuffixLabel.AutoSize = false;
            this.pageOneSuffixLabel.Location = new System.Drawing.Point(7, 115);
            this.pageOneSuffixLabel.Name = "pageOneSuffixLabel";
            this.pageOneSuffixLabel.Size = new System.Drawing.Size(135, 17);
            this.pageOneSuffixLabel.TabIndex = 15;
            this.pageOneSuffixLabel.Text = "Suffix:";
            // 
            // pageOneEndLabel
            // 
            this.pageOneEndLabel.AutoSize = false;
            this.pageOneEndLabel.Location = new System.Drawing.Point(7, 95);
            this.pageOneEndLabel.Name = "pageOneEndLabel";
            this.pageOneEndLabel.Size = new System.Drawing.Size(135, 17);
            this.pageOneEndLabel.TabIndex = 12;
            this.pageOneEndLabel.Text = "Endseite:";
            // 
            // pageOneSuffixEditor
            // 
            this.pageOneSuffixEditor.Location = new System.Drawing.Point(150, 113);
            this.pageOneSuffixEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.pageOneSuffixEditor.MaxLength = 100;
            this.pageOneSuffixEditor.Name = "pageOneSuffixEditor";
            this.pageOneSuffixEditor.ShowDisabledStateAsGreyText = true;
            this.pageOneSuffixEditor.Size = new System.Drawing.Size(250, 21);
            this.pageOneSuffixEditor.TabIndex = 16;
            // 
            // pageOneStartFontStyleEditor
            // 
            this.pageOneStartFontStyleEditor.AllowContextMenu = false;
            this.pageOneStartFontStyleEditor.AllowCut = false;
            this.pageOneStartFontStyleEditor.AllowPaste = false;
            this.pageOneStartFontStyleEditor.AllowUndo = false;
            this.pageOneStartFontStyleEditor.AllowZoom = false;
            this.pageOneStartFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pageOneStartFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.pageOneStartFontStyleEditor.Location = new System.Drawing.Point(399, 53);
            this.pageOneStartFontStyleEditor.Name = "pageOneStartFontStyleEditor";
            this.pageOneStartFontStyleEditor.ReadOnly = true;
            this.pageOneStartFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.pageOneStartFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.pageOneStartFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.pageOneStartFontStyleEditor.TabIndex = 8;
            this.pageOneStartFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.pageOneStartFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // pageOnePrefixLabel
            // 
            this.pageOnePrefixLabel.AutoSize = false;
            this.pageOnePrefixLabel.Location = new System.Drawing.Point(7, 35);
            this.pageOnePrefixLabel.Name = "pageOnePrefixLabel";
            this.pageOnePrefixLabel.Size = new System.Drawing.Size(135, 17);
            this.pageOnePrefixLabel.TabIndex = 2;
            this.pageOnePrefixLabel.Text = "Präfix:";
            // 
            // pageOneSeparatorEditor
            // 
            this.pageOneSeparatorEditor.Location = new System.Drawing.Point(150, 73);
            this.pageOneSeparatorEditor.MaxLength = 100;
            this.pageOneSeparatorEditor.Name = "pageOneSeparatorEditor";
            this.pageOneSeparatorEditor.ShowDisabledStateAsGreyText = true;
            this.pageOneSeparatorEditor.Size = new System.Drawing.Size(250, 21);
            this.pageOneSeparatorEditor.TabIndex = 10;
            // 
            // pageOnePrefixEditor
            // 
            this.pageOnePrefixEditor.Location = new System.Drawing.Point(150, 33);
            this.pageOnePrefixEditor.MaxLength = 100;
            this.pageOnePrefixEditor.Name = "pageOnePrefixEditor";
            this.pageOnePrefixEditor.ShowDisabledStateAsGreyText = true;
            this.pageOnePrefixEditor.Size = new System.Drawing.Size(250, 21);
            this.pageOnePrefixEditor.TabIndex = 3;
            // 
            // pageOneSeparatorLabel
            // 
            this.pageOneSeparatorLabel.AutoSize = false;
            this.pageOneSeparatorLabel.Location = new System.Drawing.Point(7, 75);
            this.pageOneSeparatorLabel.Name = "pageOneSeparatorLabel";
            this.pageOneSeparatorLabel.Size = new System.Drawing.Size(135, 17);
            this.pageOneSeparatorLabel.TabIndex = 9;
            this.pageOneSeparatorLabel.Text = "Trennzeichen:";
            // 
            // pageOneSuffixFontStyleEditor
            // 
            this.pageOneSuffixFontStyleEditor.AllowContextMenu = false;
            this.pageOneSuffixFontStyleEditor.AllowCut = false;
            this.pageOneSuffixFontStyleEditor.AllowPaste = false;
            this.pageOneSuffixFontStyleEditor.AllowUndo = false;
            this.pageOneSuffixFontStyleEditor.AllowZoom = false;
            this.pageOneSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pageOneSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.pageOneSuffixFontStyleEditor.Location = new System.Drawing.Point(399, 113);
            this.pageOneSuffixFontStyleEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.pageOneSuffixFontStyleEditor.Name = "pageOneSuffixFontStyleEditor";
            this.pageOneSuffixFontStyleEditor.ReadOnly = true;
            this.pageOneSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.pageOneSuffixFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.pageOneSuffixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.pageOneSuffixFontStyleEditor.TabIndex = 0;
            this.pageOneSuffixFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.pageOneSuffixFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            //
            // pageOneStartLabel
            //
            this.pageOneStartLabel.AutoSize = false;
            this.pageOneStartLabel.Location = new System.Drawing.Point(7, 55);
            this.pageOneStartLabel.Name = "pageOneStartLabel";
            this.pageOneStartLabel.Size = new System.Drawing.Size(135, 17);
            this.pageOneStartLabel.TabIndex = 6;
            this.pageOneStartLabel.Text = "Startseite:";
            // 
            // pageOnePrefixFontStyleEditor
            // 
            this.pageOnePrefixFontStyleEditor.AllowContextMenu = false;
            this.pageOnePrefixFontStyleEditor.AllowCut = false;
            this.pageOnePrefixFontStyleEditor.AllowPaste = false;
            this.pageOnePrefixFontStyleEditor.AllowUndo = false;
            this.pageOnePrefixFontStyleEditor.AllowZoom = false;
            this.pageOnePrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pageOnePrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.pageOnePrefixFontStyleEditor.Location = new System.Drawing.Point(399, 33);
            this.pageOnePrefixFontStyleEditor.Name = "pageOnePrefixFontStyleEditor";
            this.pageOnePrefixFontStyleEditor.ReadOnly = true;
            this.pageOnePrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.pageOnePrefixFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.pageOnePrefixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.pageOnePrefixFontStyleEditor.TabIndex = 4;
            this.pageOnePrefixFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.pageOnePrefixFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            //
            // pageOneNumberingStyleEditor
            //
            this.pageOneNumberingStyleEditor.AllowCut = false;
            this.pageOneNumberingStyleEditor.AllowPaste = false;
            this.pageOneNumberingStyleEditor.AllowUndo = false;
            this.pageOneNumberingStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pageOneNumberingStyleEditor.DropDownAutoWidth = false;
            this.pageOneNumberingStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownListAutoComplete;
            this.pageOneNumberingStyleEditor.Location = new System.Drawing.Point(150, 13);
            this.pageOneNumberingStyleEditor.MaxLength = 10;
            this.pageOneNumberingStyleEditor.Name = "pageOneNumberingStyleEditor";
            this.pageOneNumberingStyleEditor.ReadOnly = true;
            this.pageOneNumberingStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.pageOneNumberingStyleEditor.ShowDisabledStateAsGreyText = true;
            this.pageOneNumberingStyleEditor.Size = new System.Drawing.Size(509, 21);
            this.pageOneNumberingStyleEditor.TabIndex = 1;
            // 
            // pageRangeFormattingTwoGroupBox
            // 
            this.pageRangeFormattingTwoGroupBox.BorderStyle = GroupBoxBorderStyle.RoundedSoftBorders;
            this.pageRangeFormattingTwoGroupBox.ContentAreaAppearance.BorderColor = System.Drawing.Color.FromArgb(176, 180, 176);
            this.pageRangeFormattingTwoGroupBox.Controls.Add(this.pageRangeFormattingTwoGroupBoxPanel);
            this.pageRangeFormattingTwoGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.pageRangeFormattingTwoGroupBox.ExpandedSize = new System.Drawing.Size(668, 163);
            this.pageRangeFormattingTwoGroupBox.ExpansionIndicator = GroupBoxExpansionIndicator.CheckBox;
            this.pageRangeFormattingTwoGroupBox.HeaderAppearance.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.pageRangeFormattingTwoGroupBox.Location = new System.Drawing.Point(10, 384);
            this.pageRangeFormattingTwoGroupBox.Margin = new System.Windows.Forms.Padding(10);
            this.pageRangeFormattingTwoGroupBox.Name = "pageRangeFormattingTwoGroupBox";
            this.pageRangeFormattingTwoGroupBox.Size = new System.Drawing.Size(668, 163);
            this.pageRangeFormattingTwoGroupBox.TabIndex = 6;
            this.pageRangeFormattingTwoGroupBox.Text = "Abweichende Formatierung, wenn Bereich über genau 2 Seiten geht";
            this.pageRangeFormattingTwoGroupBox.ExpandedStateChanged += new EventHandler(this.expandableGroupBox_ExpandedStateChanged);
            // 
            // pageRangeFormattingTwoGroupBoxPanel
            // 
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoEndExampleLabel);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoStartExampleLabel);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoEndFontStyleEditor);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoNumberingStyleLabel);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoSeparatorFontStyleEditor);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoSuffixEditor);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoEndLabel);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoSuffixLabel);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoStartFontStyleEditor);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoPrefixEditor);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoSeparatorEditor);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoPrefixLabel);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoSeparatorLabel);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoSuffixFontStyleEditor);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoStartLabel);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoPrefixFontStyleEditor);
            this.pageRangeFormattingTwoGroupBoxPanel.Controls.Add(this.pageTwoNumberingStyleEditor);
            this.pageRangeFormattingTwoGroupBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageRangeFormattingTwoGroupBoxPanel.Location = new System.Drawing.Point(2, 16);
            this.pageRangeFormattingTwoGroupBoxPanel.Name = "pageRangeFormattingTwoGroupBoxPanel";
            this.pageRangeFormattingTwoGroupBoxPanel.Size = new System.Drawing.Size(664, 145);
            this.pageRangeFormattingTwoGroupBoxPanel.TabIndex = 0;
            //
            // pageTwoEndExampleLabel
            // 
            this.pageTwoEndExampleLabel.Location = new System.Drawing.Point(147, 97);
            this.pageTwoEndExampleLabel.Name = "pageTwoEndExampleLabel";
            this.pageTwoEndExampleLabel.Size = new System.Drawing.Size(25, 13);
            this.pageTwoEndExampleLabel.TabIndex = 12;
            this.pageTwoEndExampleLabel.Text = "159";
            // 
            // pageTwoStartExampleLabel
            //
            this.pageTwoStartExampleLabel.Location = new System.Drawing.Point(147, 54);
            this.pageTwoStartExampleLabel.Name = "pageTwoStartExampleLabel";
            this.pageTwoStartExampleLabel.Size = new System.Drawing.Size(25, 13);
            this.pageTwoStartExampleLabel.TabIndex = 6;
            this.pageTwoStartExampleLabel.Text = "153";
            // 
            // pageTwoEndFontStyleEditor
            // 
            this.pageTwoEndFontStyleEditor.AllowContextMenu = false;
            this.pageTwoEndFontStyleEditor.AllowCut = false;
            this.pageTwoEndFontStyleEditor.AllowPaste = false;
            this.pageTwoEndFontStyleEditor.AllowUndo = false;
            this.pageTwoEndFontStyleEditor.AllowZoom = false;
            this.pageTwoEndFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pageTwoEndFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.pageTwoEndFontStyleEditor.Location = new System.Drawing.Point(399, 92);
            this.pageTwoEndFontStyleEditor.Name = "pageTwoEndFontStyleEditor";
            this.pageTwoEndFontStyleEditor.ReadOnly = true;
            this.pageTwoEndFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.pageTwoEndFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.pageTwoEndFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.pageTwoEndFontStyleEditor.TabIndex = 13;
            this.pageTwoEndFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.pageTwoEndFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // pageTwoNumberingStyleLabel
            // 
            this.pageTwoNumberingStyleLabel.AutoSize = false;
            this.pageTwoNumberingStyleLabel.Location = new System.Drawing.Point(7, 14);
            this.pageTwoNumberingStyleLabel.Name = "pageTwoNumberingStyleLabel";
            this.pageTwoNumberingStyleLabel.Size = new System.Drawing.Size(135, 17);
            this.pageTwoNumberingStyleLabel.TabIndex = 0;
            this.pageTwoNumberingStyleLabel.Text = "Stil:";
            // 
            // pageTwoSeparatorFontStyleEditor
            // 
            this.pageTwoSeparatorFontStyleEditor.AllowContextMenu = false;
            this.pageTwoSeparatorFontStyleEditor.AllowCut = false;
            this.pageTwoSeparatorFontStyleEditor.AllowPaste = false;
            this.pageTwoSeparatorFontStyleEditor.AllowUndo = false;
            this.pageTwoSeparatorFontStyleEditor.AllowZoom = false;
            this.pageTwoSeparatorFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pageTwoSeparatorFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.pageTwoSeparatorFontStyleEditor.Location = new System.Drawing.Point(399, 72);
            this.pageTwoSeparatorFontStyleEditor.Name = "pageTwoSeparatorFontStyleEditor";
            this.pageTwoSeparatorFontStyleEditor.ReadOnly = true;
            this.pageTwoSeparatorFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.pageTwoSeparatorFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.pageTwoSeparatorFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.pageTwoSeparatorFontStyleEditor.TabIndex = 10;
            this.pageTwoSeparatorFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.pageTwoSeparatorFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // pageTwoSuffixEditor
            // 
            this.pageTwoSuffixEditor.Location = new System.Drawing.Point(150, 112);
            this.pageTwoSuffixEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.pageTwoSuffixEditor.MaxLength = 100;
            this.pageTwoSuffixEditor.Name = "pageTwoSuffixEditor";
            this.pageTwoSuffixEditor.ShowDisabledStateAsGreyText = true;
            this.pageTwoSuffixEditor.Size = new System.Drawing.Size(250, 21);
            this.pageTwoSuffixEditor.TabIndex = 15;
            // 
            // pageTwoEndLabel
            // 
            this.pageTwoEndLabel.AutoSize = false;
            this.pageTwoEndLabel.Location = new System.Drawing.Point(7, 94);
            this.pageTwoEndLabel.Name = "pageTwoEndLabel";
            this.pageTwoEndLabel.Size = new System.Drawing.Size(135, 17);
            this.pageTwoEndLabel.TabIndex = 11;
            this.pageTwoEndLabel.Text = "Endseite:";
            // 
            // pageTwoSuffixLabel
            // 
            this.pageTwoSuffixLabel.AutoSize = false;
            this.pageTwoSuffixLabel.Location = new System.Drawing.Point(7, 114);
            this.pageTwoSuffixLabel.Name = "pageTwoSuffixLabel";
            this.pageTwoSuffixLabel.Size = new System.Drawing.Size(135, 17);
            this.pageTwoSuffixLabel.TabIndex = 14;
            this.pageTwoSuffixLabel.Text = "Suffix:";
            // 
            // pageTwoStartFontStyleEditor
            // 
            this.pageTwoStartFontStyleEditor.AllowContextMenu = false;
            this.pageTwoStartFontStyleEditor.AllowCut = false;
            this.pageTwoStartFontStyleEditor.AllowPaste = false;
            this.pageTwoStartFontStyleEditor.AllowUndo = false;
            this.pageTwoStartFontStyleEditor.AllowZoom = false;
            this.pageTwoStartFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pageTwoStartFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.pageTwoStartFontStyleEditor.Location = new System.Drawing.Point(399, 52);
            this.pageTwoStartFontStyleEditor.Name = "pageTwoStartFontStyleEditor";
            this.pageTwoStartFontStyleEditor.ReadOnly = true;
            this.pageTwoStartFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.pageTwoStartFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.pageTwoStartFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.pageTwoStartFontStyleEditor.TabIndex = 7;
            this.pageTwoStartFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.pageTwoStartFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // pageTwoPrefixEditor
            // 
            this.pageTwoPrefixEditor.Location = new System.Drawing.Point(150, 32);
            this.pageTwoPrefixEditor.MaxLength = 100;
            this.pageTwoPrefixEditor.Name = "pageTwoPrefixEditor";
            this.pageTwoPrefixEditor.ShowDisabledStateAsGreyText = true;
            this.pageTwoPrefixEditor.Size = new System.Drawing.Size(250, 21);
            this.pageTwoPrefixEditor.TabIndex = 3;
            // 
            // pageTwoSeparatorEditor
            // 
            this.pageTwoSeparatorEditor.Location = new System.Drawing.Point(150, 72);
            this.pageTwoSeparatorEditor.MaxLength = 100;
            this.pageTwoSeparatorEditor.Name = "pageTwoSeparatorEditor";
            this.pageTwoSeparatorEditor.ShowDisabledStateAsGreyText = true;
            this.pageTwoSeparatorEditor.Size = new System.Drawing.Size(250, 21);
            this.pageTwoSeparatorEditor.TabIndex = 9;
            // 
            // pageTwoPrefixLabel
            // 
            this.pageTwoPrefixLabel.AutoSize = false;
            this.pageTwoPrefixLabel.Location = new System.Drawing.Point(7, 34);
            this.pageTwoPrefixLabel.Name = "pageTwoPrefixLabel";
            this.pageTwoPrefixLabel.Size = new System.Drawing.Size(135, 17);
            this.pageTwoPrefixLabel.TabIndex = 2;
            this.pageTwoPrefixLabel.Text = "Präfix:";
            // 
            // pageTwoSeparatorLabel
            // 
            this.pageTwoSeparatorLabel.AutoSize = false;
            this.pageTwoSeparatorLabel.Location = new System.Drawing.Point(7, 74);
            this.pageTwoSeparatorLabel.Name = "pageTwoSeparatorLabel";
            this.pageTwoSeparatorLabel.Size = new System.Drawing.Size(135, 17);
            this.pageTwoSeparatorLabel.TabIndex = 8;
            this.pageTwoSeparatorLabel.Text = "Trennzeichen:";
            // 
            // pageTwoSuffixFontStyleEditor
            // 
            this.pageTwoSuffixFontStyleEditor.AllowContextMenu = false;
            this.pageTwoSuffixFontStyleEditor.AllowCut = false;
            this.pageTwoSuffixFontStyleEditor.AllowPaste = false;
            this.pageTwoSuffixFontStyleEditor.AllowUndo = false;
            this.pageTwoSuffixFontStyleEditor.AllowZoom = false;
            this.pageTwoSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pageTwoSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.pageTwoSuffixFontStyleEditor.Location = new System.Drawing.Point(399, 112);
            this.pageTwoSuffixFontStyleEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.pageTwoSuffixFontStyleEditor.Name = "pageTwoSuffixFontStyleEditor";
            this.pageTwoSuffixFontStyleEditor.ReadOnly = true;
            this.pageTwoSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.pageTwoSuffixFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.pageTwoSuffixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.pageTwoSuffixFontStyleEditor.TabIndex = 16;
            this.pageTwoSuffixFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.pageTwoSuffixFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            //
            // pageTwoStartLabel
            //
            this.pageTwoStartLabel.AutoSize = false;
            this.pageTwoStartLabel.Location = new System.Drawing.Point(7, 54);
            this.pageTwoStartLabel.Name = "pageTwoStartLabel";
            this.pageTwoStartLabel.Size = new System.Drawing.Size(135, 17);
            this.pageTwoStartLabel.TabIndex = 5;
            this.pageTwoStartLabel.Text = "Startseite:";
            // 
            // pageTwoPrefixFontStyleEditor
            // 
            this.pageTwoPrefixFontStyleEditor.AllowContextMenu = false;
            this.pageTwoPrefixFontStyleEditor.AllowCut = false;
            this.pageTwoPrefixFontStyleEditor.AllowPaste = false;
            this.pageTwoPrefixFontStyleEditor.AllowUndo = false;
            this.pageTwoPrefixFontStyleEditor.AllowZoom = false;
            this.pageTwoPrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pageTwoPrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.pageTwoPrefixFontStyleEditor.Location = new System.Drawing.Point(399, 32);
            this.pageTwoPrefixFontStyleEditor.Name = "pageTwoPrefixFontStyleEditor";
            this.pageTwoPrefixFontStyleEditor.ReadOnly = true;
            this.pageTwoPrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.pageTwoPrefixFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.pageTwoPrefixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.pageTwoPrefixFontStyleEditor.TabIndex = 4;
            this.pageTwoPrefixFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.pageTwoPrefixFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // pageTwoNumberingStyleEditor
            // 
            this.pageTwoNumberingStyleEditor.AllowCut = false;
            this.pageTwoNumberingStyleEditor.AllowPaste = false;
            this.pageTwoNumberingStyleEditor.AllowUndo = false;
            this.pageTwoNumberingStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pageTwoNumberingStyleEditor.DropDownAutoWidth = false;
            this.pageTwoNumberingStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownListAutoComplete;
            this.pageTwoNumberingStyleEditor.Location = new System.Drawing.Point(150, 12);
            this.pageTwoNumberingStyleEditor.MaxLength = 10;
            this.pageTwoNumberingStyleEditor.Name = "pageTwoNumberingStyleEditor";
            this.pageTwoNumberingStyleEditor.ReadOnly = true;
            this.pageTwoNumberingStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.pageTwoNumberingStyleEditor.ShowDisabledStateAsGreyText = true;
            this.pageTwoNumberingStyleEditor.Size = new System.Drawing.Size(509, 21);
            this.pageTwoNumberingStyleEditor.TabIndex = 1;
            // 
            // pageNumeralSystemPanel
            // 
            this.pageNumeralSystemPanel.Controls.Add(this.pageNumeralSystemEditor);
            this.pageNumeralSystemPanel.Controls.Add(this.pageNumeralSystemLabel);
            this.pageNumeralSystemPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageNumeralSystemPanel.Location = new System.Drawing.Point(0, 0);
            this.pageNumeralSystemPanel.Margin = new System.Windows.Forms.Padding(0);
            this.pageNumeralSystemPanel.Name = "pageNumeralSystemPanel";
            this.pageNumeralSystemPanel.Size = new System.Drawing.Size(688, 31);
            this.pageNumeralSystemPanel.TabIndex = 0;
            // 
            // pageNumeralSystemEditor
            // 
            this.pageNumeralSystemEditor.AllowCut = false;
            this.pageNumeralSystemEditor.AllowPaste = false;
            this.pageNumeralSystemEditor.AllowUndo = false;
            this.pageNumeralSystemEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pageNumeralSystemEditor.DropDownAutoWidth = false;
            this.pageNumeralSystemEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownListAutoComplete;
            this.pageNumeralSystemEditor.Location = new System.Drawing.Point(160, 7);
            this.pageNumeralSystemEditor.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.pageNumeralSystemEditor.MaxLength = 10;
            this.pageNumeralSystemEditor.Name = "pageNumeralSystemEditor";
            this.pageNumeralSystemEditor.ReadOnly = true;
            this.pageNumeralSystemEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.pageNumeralSystemEditor.ShowDisabledStateAsGreyText = true;
            this.pageNumeralSystemEditor.Size = new System.Drawing.Size(509, 21);
            this.pageNumeralSystemEditor.TabIndex = 3;
            this.pageNumeralSystemEditor.AutoCompleted += new System.EventHandler(this.NumeralSystemEditor_AutoCompleted);
            // 
            // pageNumeralSystemLabel
            // 
            this.pageNumeralSystemLabel.AutoSize = false;
            this.pageNumeralSystemLabel.Location = new System.Drawing.Point(20, 9);
            this.pageNumeralSystemLabel.Name = "pageNumeralSystemLabel";
            this.pageNumeralSystemLabel.Size = new System.Drawing.Size(135, 17);
            this.pageNumeralSystemLabel.TabIndex = 0;
            this.pageNumeralSystemLabel.Text = "Zahlenformat:";
            // 
            // columnTabPageControl
            // 
            this.columnTabPageControl.Controls.Add(this.columnTableLayoutPanel);
            this.columnTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.columnTabPageControl.Name = "columnTabPageControl";
            this.columnTabPageControl.Size = new System.Drawing.Size(688, 559);
            // 
            // columnTableLayoutPanel
            // 
            this.columnTableLayoutPanel.AutoSize = true;
            this.columnTableLayoutPanel.ColumnCount = 1;
            this.columnTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.columnTableLayoutPanel.Controls.Add(this.columnRangeFormattingTwoGroupBox, 0, 3);
            this.columnTableLayoutPanel.Controls.Add(this.columnNumeralSystemPanel, 0, 0);
            this.columnTableLayoutPanel.Controls.Add(this.columnRangeFormattingOneGroupBox, 0, 2);
            this.columnTableLayoutPanel.Controls.Add(this.columnRangeFormattingMultiGroupBox, 0, 1);
            this.columnTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.columnTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.columnTableLayoutPanel.Name = "columnTableLayoutPanel";
            this.columnTableLayoutPanel.RowCount = 4;
            this.columnTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.columnTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.columnTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.columnTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.columnTableLayoutPanel.Size = new System.Drawing.Size(688, 557);
            this.columnTableLayoutPanel.TabIndex = 17;
            // 
            // columnRangeFormattingTwoGroupBox
            // 
            this.columnRangeFormattingTwoGroupBox.BorderStyle = GroupBoxBorderStyle.RoundedSoftBorders;
            this.columnRangeFormattingTwoGroupBox.ContentAreaAppearance.BorderColor = System.Drawing.Color.FromArgb(176, 180, 176);
            this.columnRangeFormattingTwoGroupBox.Controls.Add(this.columnRangeFormattingTwoGroupBoxPanel);
            this.columnRangeFormattingTwoGroupBox.ExpandedSize = new System.Drawing.Size(668, 163);
            this.columnRangeFormattingTwoGroupBox.ExpansionIndicator = GroupBoxExpansionIndicator.CheckBox;
            this.columnRangeFormattingTwoGroupBox.HeaderAppearance.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.columnRangeFormattingTwoGroupBox.Location = new System.Drawing.Point(10, 384);
            this.columnRangeFormattingTwoGroupBox.Margin = new System.Windows.Forms.Padding(10);
            this.columnRangeFormattingTwoGroupBox.Name = "columnRangeFormattingTwoGroupBox";
            this.columnRangeFormattingTwoGroupBox.Size = new System.Drawing.Size(668, 163);
            this.columnRangeFormattingTwoGroupBox.TabIndex = 10;
            this.columnRangeFormattingTwoGroupBox.Text = "Abweichende Formatierung, wenn Bereich über genau 2 Spalten geht";
            this.columnRangeFormattingTwoGroupBox.ExpandedStateChanged += new EventHandler(this.expandableGroupBox_ExpandedStateChanged);
            // 
            // columnRangeFormattingTwoGroupBoxPanel
            // 
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoEndExampleLabel);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoStartExampleLabel);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoEndFontStyleEditor);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoSeparatorFontStyleEditor);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoEndLabel);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoStartFontStyleEditor);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoSeparatorEditor);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoStartLabel);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoSeparatorLabel);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoNumberingStyleLabel);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoNumberingStyleEditor);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoPrefixFontStyleEditor);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoSuffixFontStyleEditor);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoPrefixLabel);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoSuffixEditor);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoPrefixEditor);
            this.columnRangeFormattingTwoGroupBoxPanel.Controls.Add(this.columnTwoSuffixLabel);
            this.columnRangeFormattingTwoGroupBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnRangeFormattingTwoGroupBoxPanel.Location = new System.Drawing.Point(2, 16);
            this.columnRangeFormattingTwoGroupBoxPanel.Name = "columnRangeFormattingTwoGroupBoxPanel";
            this.columnRangeFormattingTwoGroupBoxPanel.Size = new System.Drawing.Size(664, 145);
            this.columnRangeFormattingTwoGroupBoxPanel.TabIndex = 0;
            // 
            // columnTwoEndExampleLabel
            // 
            this.columnTwoEndExampleLabel.Location = new System.Drawing.Point(147, 97);
            this.columnTwoEndExampleLabel.Name = "columnTwoEndExampleLabel";
            this.columnTwoEndExampleLabel.Size = new System.Drawing.Size(25, 13);
            this.columnTwoEndExampleLabel.TabIndex = 12;
            this.columnTwoEndExampleLabel.Text = "159";
            // 
            // columnTwoStartExampleLabel
            // 
            this.columnTwoStartExampleLabel.Location = new System.Drawing.Point(147, 54);
            this.columnTwoStartExampleLabel.Name = "columnTwoStartExampleLabel";
            this.columnTwoStartExampleLabel.Size = new System.Drawing.Size(25, 13);
            this.columnTwoStartExampleLabel.TabIndex = 6;
            this.columnTwoStartExampleLabel.Text = "153";
            // 
            // columnTwoEndFontStyleEditor
            // 
            this.columnTwoEndFontStyleEditor.AllowContextMenu = false;
            this.columnTwoEndFontStyleEditor.AllowCut = false;
            this.columnTwoEndFontStyleEditor.AllowPaste = false;
            this.columnTwoEndFontStyleEditor.AllowUndo = false;
            this.columnTwoEndFontStyleEditor.AllowZoom = false;
            this.columnTwoEndFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.columnTwoEndFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.columnTwoEndFontStyleEditor.Location = new System.Drawing.Point(399, 92);
            this.columnTwoEndFontStyleEditor.Name = "columnTwoEndFontStyleEditor";
            this.columnTwoEndFontStyleEditor.ReadOnly = true;
            this.columnTwoEndFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.columnTwoEndFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.columnTwoEndFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.columnTwoEndFontStyleEditor.TabIndex = 13;
            this.columnTwoEndFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.columnTwoEndFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // columnTwoSeparatorFontStyleEditor
            // 
            this.columnTwoSeparatorFontStyleEditor.AllowContextMenu = false;
            this.columnTwoSeparatorFontStyleEditor.AllowCut = false;
            this.columnTwoSeparatorFontStyleEditor.AllowPaste = false;
            this.columnTwoSeparatorFontStyleEditor.AllowUndo = false;
            this.columnTwoSeparatorFontStyleEditor.AllowZoom = false;
            this.columnTwoSeparatorFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.columnTwoSeparatorFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.columnTwoSeparatorFontStyleEditor.Location = new System.Drawing.Point(399, 72);
            this.columnTwoSeparatorFontStyleEditor.Name = "columnTwoSeparatorFontStyleEditor";
            this.columnTwoSeparatorFontStyleEditor.ReadOnly = true;
            this.columnTwoSeparatorFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.columnTwoSeparatorFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.columnTwoSeparatorFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.columnTwoSeparatorFontStyleEditor.TabIndex = 10;
            this.columnTwoSeparatorFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.columnTwoSeparatorFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // columnTwoEndLabel
            // 
            this.columnTwoEndLabel.AutoSize = false;
            this.columnTwoEndLabel.Location = new System.Drawing.Point(7, 94);
            this.columnTwoEndLabel.Name = "columnTwoEndLabel";
            this.columnTwoEndLabel.Size = new System.Drawing.Size(135, 17);
            this.columnTwoEndLabel.TabIndex = 11;
            this.columnTwoEndLabel.Text = "Endseite:";
            // 
            // columnTwoStartFontStyleEditor
            // 
            this.columnTwoStartFontStyleEditor.AllowContextMenu = false;
            this.columnTwoStartFontStyleEditor.AllowCut = false;
            this.columnTwoStartFontStyleEditor.AllowPaste = false;
            this.columnTwoStartFontStyleEditor.AllowUndo = false;
            this.columnTwoStartFontStyleEditor.AllowZoom = false;
            this.columnTwoStartFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.columnTwoStartFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.columnTwoStartFontStyleEditor.Location = new System.Drawing.Point(399, 52);
            this.columnTwoStartFontStyleEditor.Name = "columnTwoStartFontStyleEditor";
            this.columnTwoStartFontStyleEditor.ReadOnly = true;
            this.columnTwoStartFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.columnTwoStartFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.columnTwoStartFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.columnTwoStartFontStyleEditor.TabIndex = 7;
            this.columnTwoStartFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.columnTwoStartFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // columnTwoSeparatorEditor
            // 
            this.columnTwoSeparatorEditor.Location = new System.Drawing.Point(150, 72);
            this.columnTwoSeparatorEditor.MaxLength = 100;
            this.columnTwoSeparatorEditor.Name = "columnTwoSeparatorEditor";
            this.columnTwoSeparatorEditor.ShowDisabledStateAsGreyText = true;
            this.columnTwoSeparatorEditor.Size = new System.Drawing.Size(250, 21);
            this.columnTwoSeparatorEditor.TabIndex = 9;
            // 
            // columnTwoStartLabel
            // 
            this.columnTwoStartLabel.AutoSize = false;
            this.columnTwoStartLabel.Location = new System.Drawing.Point(7, 54);
            this.columnTwoStartLabel.Name = "columnTwoStartLabel";
            this.columnTwoStartLabel.Size = new System.Drawing.Size(135, 17);
            this.columnTwoStartLabel.TabIndex = 5;
            this.columnTwoStartLabel.Text = "Startseite:";
            // 
            // columnTwoSeparatorLabel
            // 
            this.columnTwoSeparatorLabel.AutoSize = false;
            this.columnTwoSeparatorLabel.Location = new System.Drawing.Point(7, 74);
            this.columnTwoSeparatorLabel.Name = "columnTwoSeparatorLabel";
            this.columnTwoSeparatorLabel.Size = new System.Drawing.Size(135, 17);
            this.columnTwoSeparatorLabel.TabIndex = 8;
            this.columnTwoSeparatorLabel.Text = "Trennzeichen:";
            // 
            // columnTwoNumberingStyleLabel
            // 
            this.columnTwoNumberingStyleLabel.AutoSize = false;
            this.columnTwoNumberingStyleLabel.Location = new System.Drawing.Point(7, 14);
            this.columnTwoNumberingStyleLabel.Name = "columnTwoNumberingStyleLabel";
            this.columnTwoNumberingStyleLabel.Size = new System.Drawing.Size(135, 17);
            this.columnTwoNumberingStyleLabel.TabIndex = 0;
            this.columnTwoNumberingStyleLabel.Text = "Stil:";
            // 
            // columnTwoNumberingStyleEditor
            // 
            this.columnTwoNumberingStyleEditor.AllowCut = false;
            this.columnTwoNumberingStyleEditor.AllowPaste = false;
            this.columnTwoNumberingStyleEditor.AllowUndo = false;
            this.columnTwoNumberingStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.columnTwoNumberingStyleEditor.DropDownAutoWidth = false;
            this.columnTwoNumberingStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownListAutoComplete;
            this.columnTwoNumberingStyleEditor.Location = new System.Drawing.Point(150, 12);
            this.columnTwoNumberingStyleEditor.MaxLength = 10;
            this.columnTwoNumberingStyleEditor.Name = "columnTwoNumberingStyleEditor";
            this.columnTwoNumberingStyleEditor.ReadOnly = true;
            this.columnTwoNumberingStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.columnTwoNumberingStyleEditor.ShowDisabledStateAsGreyText = true;
            this.columnTwoNumberingStyleEditor.Size = new System.Drawing.Size(509, 21);
            this.columnTwoNumberingStyleEditor.TabIndex = 1;
            // 
            // columnTwoPrefixFontStyleEditor
            // 
            this.columnTwoPrefixFontStyleEditor.AllowContextMenu = false;
            this.columnTwoPrefixFontStyleEditor.AllowCut = false;
            this.columnTwoPrefixFontStyleEditor.AllowPaste = false;
            this.columnTwoPrefixFontStyleEditor.AllowUndo = false;
            this.columnTwoPrefixFontStyleEditor.AllowZoom = false;
            this.columnTwoPrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.columnTwoPrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.columnTwoPrefixFontStyleEditor.Location = new System.Drawing.Point(399, 32);
            this.columnTwoPrefixFontStyleEditor.Name = "columnTwoPrefixFontStyleEditor";
            this.columnTwoPrefixFontStyleEditor.ReadOnly = true;
            this.columnTwoPrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.columnTwoPrefixFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.columnTwoPrefixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.columnTwoPrefixFontStyleEditor.TabIndex = 4;
            this.columnTwoPrefixFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.columnTwoPrefixFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // columnTwoSuffixFontStyleEditor
            // 
            this.columnTwoSuffixFontStyleEditor.AllowContextMenu = false;
            this.columnTwoSuffixFontStyleEditor.AllowCut = false;
            this.columnTwoSuffixFontStyleEditor.AllowPaste = false;
            this.columnTwoSuffixFontStyleEditor.AllowUndo = false;
            this.columnTwoSuffixFontStyleEditor.AllowZoom = false;
            this.columnTwoSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.columnTwoSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.columnTwoSuffixFontStyleEditor.Location = new System.Drawing.Point(399, 112);
            this.columnTwoSuffixFontStyleEditor.Name = "columnTwoSuffixFontStyleEditor";
            this.columnTwoSuffixFontStyleEditor.ReadOnly = true;
            this.columnTwoSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.columnTwoSuffixFontStyleEditor.ShowDisabledStateAsGreyText = true;
            this.columnTwoSuffixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
            this.columnTwoSuffixFontStyleEditor.TabIndex = 16;
            this.columnTwoSuffixFontStyleEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
            this.columnTwoSuffixFontStyleEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // columnTwoPrefixLabel
            // 
            this.columnTwoPrefixLabel.AutoSize = false;
            this.columnTwoPrefixLabel.Location = new System.Drawing.Point(7, 34);
            this.columnTwoPrefixLabel.Name = "columnTwoPrefixLabel";
            this.columnTwoPrefixLabel.Size = new System.Drawing.Size(135, 17);
            this.columnTwoPrefixLabel.TabIndex = 2;
            this.columnTwoPrefixLabel.Text = "Präfix:";
            // 
            // columnTwoSuffixEditor
            // 
            this.columnTwoSuffixEditor.Location = new System.Drawing.Point(150, 112);
            this.columnTwoSuffixEditor.MaxLength = 100;
            this.columnTwoSuffixEditor.Name = "columnTwoSuffixEditor";
            this.columnTwoSuffixEditor.ShowDisabledStateAsGreyText = true;
            this.columnTwoSuffixEditor.Size = new System.Drawing.Size(250, 21);
            this.columnTwoSuffixEditor.TabIndex = 15;
            // 
            // columnTwoPrefixEditor
            // 
            this.columnTwoPrefixEditor.Location = new System.Drawing.Point(150, 32);
            this.columnTwoPrefixEditor.MaxLength = 100;
            this.columnTwoPrefixEditor.Name = "columnTwoPrefixEditor";
            this.columnTwoPrefixEditor.ShowDisabledStateAsGreyText = true;
            this.columnTwoPrefixEditor.Size = new System.Drawing.Size(250, 21);
            this.columnTwoPrefixEditor.TabIndex = 3;
            // 
            // columnTwoSuffixLabel
            // 
            this.columnTwoSuffixLabel.AutoSize = false;
            this.columnTwoSuffixLabel.Location = new System.Drawing.Point(7, 114);
            this.columnTwoSuffixLabel.Name = "columnTwoSuffixLabel";
            this.columnTwoSuffixLabel.Size = new System.Drawing.Size(135, 17);
            this.columnTwoSuffixLabel.TabIndex = 14;
            this.columnTwoSuffixLabel.Text = "Suffix:";
            // 
            // columnNumeralSystemPanel
            // 
            this.columnNumeralSystemPanel.Controls.Add(this.columnNumeralSystemEditor);
            this.columnNumeralSystemPanel.Controls.Add(this.columnNumeralSystemLabel);
            this.columnNumeralSystemPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnNumeralSystemPanel.Location = new System.Drawing.Point(0, 0);
            this.columnNumeralSystemPanel.Margin = new System.Windows.Forms.Padding(0);
            this.columnNumeralSystemPanel.Name = "columnNumeralSystemPanel";
            this.columnNumeralSystemPanel.Size = new System.Drawing.Size(688, 31);
            this.columnNumeralSystemPanel.TabIndex = 2;
            // 
            // columnNumeralSystemEditor
            // 
            this.columnNumeralSystemEditor.AllowCut = false;
            this.columnNumeralSystemEditor.AllowPaste = false;
            this.columnNumeralSystemEditor.AllowUndo = false;
            this.columnNumeralSystemEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.columnNumeralSystemEditor.DropDownAutoWidth = false;
            this.columnNumeralSystemEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownListAutoComplete;
            this.columnNumeralSystemEditor.Location = new System.Drawing.Point(160, 7);
            this.columnNumeralSystemEditor.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.columnNumeralSystemEditor.MaxLength = 7;
            this.columnNumeralSystemEditor.Name = "columnNumeralSystemEditor";
            this.columnNumeralSystemEditor.ReadOnly = true;
            this.columnNumeralSystemEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.columnNumeralSystemEditor.ShowDisabledStateAsGreyText = true;
            this.columnNumeralSystemEditor.Size = new System.Drawing.Size(509, 21);
            this.columnNumeralSystemEditor.TabIndex = 1;
            this.columnNumeralSystemEditor.AutoCompleted += new System.EventHandler(this.NumeralSystemEditor_AutoCompleted);
            // 
            // columnNumeralSystemLabel
            // 
            this.columnNumeralSystemLabel.AutoSize = false;
            this.columnNumeralSystemLabel.Location = new System.Drawing.Point(20, 9);
            this.columnNumeralSystemLabel.Name = "columnNumeralSystemLabel";
            this.columnNumeralSystemLabel.Size = new System.Drawing.Size(135, 17);
            this.columnNumeralSystemLabel.TabIndex = 0;
            this.columnNumeralSystemLabel.Text = "Zahlenformat:";
            // 
            // columnRangeFormattingOneGroupBox
            // 
            this.columnRangeFormattingOneGroupBox.BorderStyle = GroupBoxBorderStyle.RoundedSoftBorders;
            this.columnRangeFormattingOneGroupBox.ContentAreaAppearance.BorderColor = System.Drawing.Color.FromArgb(176, 180, 176);
            this.columnRangeFormattingOneGroupBox.Controls.Add(this.columnRangeFormattingOneGroupBoxPanel);
            this.columnRangeFormattingOneGroupBox.ExpandedSize = new System.Drawing.Size(668, 163);
            this.columnRangeFormattingOneGroupBox.ExpansionIndicator = GroupBoxExpansionIndicator.CheckBox;
            this.columnRangeFormattingOneGroupBox.HeaderAppearance.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
        }
    }
}
