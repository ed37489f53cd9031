using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	public partial class CitationStyleSettingsDialog : FormBase
	{
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponentPart3()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
			// 
			// compositeCitationSortOptionAuthorYearAscendingTitleRadioButton
			// 
			this.compositeCitationSortOptionAuthorYearAscendingTitleRadioButton.Location = new System.Drawing.Point(10, 50);
			this.compositeCitationSortOptionAuthorYearAscendingTitleRadioButton.Name = "compositeCitationSortOptionAuthorYearAscendingTitleRadioButton";
			this.compositeCitationSortOptionAuthorYearAscendingTitleRadioButton.Size = new System.Drawing.Size(184, 19);
			this.compositeCitationSortOptionAuthorYearAscendingTitleRadioButton.TabIndex = 1;
			this.compositeCitationSortOptionAuthorYearAscendingTitleRadioButton.TabStop = true;
			this.compositeCitationSortOptionAuthorYearAscendingTitleRadioButton.Text = "Autor, Jahr (aufsteigend), Titel";
			this.compositeCitationSortOptionAuthorYearAscendingTitleRadioButton.UseVisualStyleBackColor = true;
			// 
			// compositeCitationSortOptionOrderOfAppearanceRadioButton
			// 
			this.compositeCitationSortOptionOrderOfAppearanceRadioButton.AutoSize = true;
			this.compositeCitationSortOptionOrderOfAppearanceRadioButton.Location = new System.Drawing.Point(10, 25);
			this.compositeCitationSortOptionOrderOfAppearanceRadioButton.Name = "compositeCitationSortOptionOrderOfAppearanceRadioButton";
			this.compositeCitationSortOptionOrderOfAppearanceRadioButton.Size = new System.Drawing.Size(159, 19);
			this.compositeCitationSortOptionOrderOfAppearanceRadioButton.TabIndex = 0;
			this.compositeCitationSortOptionOrderOfAppearanceRadioButton.TabStop = true;
			this.compositeCitationSortOptionOrderOfAppearanceRadioButton.Text = "Reihenfolge der Zitierung";
			this.compositeCitationSortOptionOrderOfAppearanceRadioButton.UseVisualStyleBackColor = true;
			// 
			// compositeCitationSeparatingTextGroupBox
			// 
			appearance1.BorderColor = System.Drawing.Color.FromArgb(176, 180, 176);
			this.compositeCitationSeparatingTextGroupBox.ContentAreaAppearance = appearance1;
			this.compositeCitationSeparatingTextGroupBox.Controls.Add(this.multipleEntrySeparatorEditor);
			this.compositeCitationSeparatingTextGroupBox.Controls.Add(this.multipleEntrySeparatorFontStyleEditor);
			this.compositeCitationSeparatingTextGroupBox.Controls.Add(this.multipleEntrySeparatorReplacesFinalCharacterCheckBox);
			this.compositeCitationSeparatingTextGroupBox.Controls.Add(this.multipleEntrySeparatorDisplayLabel);
			appearance2.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
			this.compositeCitationSeparatingTextGroupBox.HeaderAppearance = appearance2;
			this.compositeCitationSeparatingTextGroupBox.Location = new System.Drawing.Point(18, 346);
			this.compositeCitationSeparatingTextGroupBox.Name = "compositeCitationSeparatingTextGroupBox";
			this.compositeCitationSeparatingTextGroupBox.Size = new System.Drawing.Size(674, 89);
			this.compositeCitationSeparatingTextGroupBox.TabIndex = 55;
			this.compositeCitationSeparatingTextGroupBox.Text = "Unter-Referenzen trennen mit:";
			this.compositeCitationSeparatingTextGroupBox.Visible = false;
			// 
			// multipleEntrySeparatorEditor
			// 
			this.multipleEntrySeparatorEditor.AcceptsTab = true;
			this.multipleEntrySeparatorEditor.Location = new System.Drawing.Point(16, 30);
			this.multipleEntrySeparatorEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.multipleEntrySeparatorEditor.Multiline = true;
			this.multipleEntrySeparatorEditor.Name = "multipleEntrySeparatorEditor";
			this.multipleEntrySeparatorEditor.Size = new System.Drawing.Size(220, 21);
			this.multipleEntrySeparatorEditor.TabIndex = 50;
			this.multipleEntrySeparatorEditor.TextChanged += new System.EventHandler(this.MakeReadable);
			// 
			// multipleEntrySeparatorFontStyleEditor
			// 
			this.multipleEntrySeparatorFontStyleEditor.AllowContextMenu = false;
			this.multipleEntrySeparatorFontStyleEditor.AllowCut = false;
			this.multipleEntrySeparatorFontStyleEditor.AllowPaste = false;
			this.multipleEntrySeparatorFontStyleEditor.AllowUndo = false;
			this.multipleEntrySeparatorFontStyleEditor.AllowZoom = false;
			this.multipleEntrySeparatorFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.multipleEntrySeparatorFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownCustomForm;
			this.multipleEntrySeparatorFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
			this.multipleEntrySeparatorFontStyleEditor.Location = new System.Drawing.Point(235, 30);
			this.multipleEntrySeparatorFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.multipleEntrySeparatorFontStyleEditor.Name = "multipleEntrySeparatorFontStyleEditor";
			this.multipleEntrySeparatorFontStyleEditor.ReadOnly = true;
			this.multipleEntrySeparatorFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SelectAll;
			this.multipleEntrySeparatorFontStyleEditor.Size = new System.Drawing.Size(220, 21);
			this.multipleEntrySeparatorFontStyleEditor.TabIndex = 51;
			this.multipleEntrySeparatorFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.multipleEntrySeparatorFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// multipleEntrySeparatorReplacesFinalCharacterCheckBox
			// 
			this.multipleEntrySeparatorReplacesFinalCharacterCheckBox.AutoEllipsis = true;
			this.multipleEntrySeparatorReplacesFinalCharacterCheckBox.Location = new System.Drawing.Point(16, 58);
			this.multipleEntrySeparatorReplacesFinalCharacterCheckBox.Margin = new System.Windows.Forms.Padding(0);
			this.multipleEntrySeparatorReplacesFinalCharacterCheckBox.Name = "multipleEntrySeparatorReplacesFinalCharacterCheckBox";
			this.multipleEntrySeparatorReplacesFinalCharacterCheckBox.Size = new System.Drawing.Size(439, 19);
			this.multipleEntrySeparatorReplacesFinalCharacterCheckBox.TabIndex = 53;
			this.multipleEntrySeparatorReplacesFinalCharacterCheckBox.Text = "Trenner auch als letztes Zeichen verwenden";
			// 
			// multipleEntrySeparatorDisplayLabel
			// 
			this.multipleEntrySeparatorDisplayLabel.Location = new System.Drawing.Point(460, 31);
			this.multipleEntrySeparatorDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
			this.multipleEntrySeparatorDisplayLabel.Name = "multipleEntrySeparatorDisplayLabel";
			this.multipleEntrySeparatorDisplayLabel.Size = new System.Drawing.Size(47, 15);
			this.multipleEntrySeparatorDisplayLabel.TabIndex = 52;
			this.multipleEntrySeparatorDisplayLabel.Text = "Trenner";
			// 
			// formatSubIndexAsFollowsGroupBox
			// 
			appearance3.BorderColor = System.Drawing.Color.FromArgb(176, 180, 176);
			this.formatSubIndexAsFollowsGroupBox.ContentAreaAppearance = appearance3;
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexTextAfterRepeatedMainIndexEditor);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexTextAfterRepeatedMainIndexFontStyleEditor);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexNumeralTypeLabel);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexTextAfterRepeatedMainIndexLabel);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexNumeralSystemEditor);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexRepeatedMainIndexFontStyleEditor);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexTextAfterRepeatedMainIndexDisplayLabel);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexNumeralFontStyleEditor);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexTrailingTextDisplayLabel);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexHasRepeatedMainIndexCheckBox);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexLeadingTextDisplayLabel);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexTrailingTextEditor);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexLeadingTextFontStyleEditor);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexTrailingTextLabel);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexLeadingTextLabel);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexTrailingTextFontStyleEditor);
			this.formatSubIndexAsFollowsGroupBox.Controls.Add(this.subIndexLeadingTextEditor);
			appearance4.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
			this.formatSubIndexAsFollowsGroupBox.HeaderAppearance = appearance4;
			this.formatSubIndexAsFollowsGroupBox.Location = new System.Drawing.Point(18, 170);
			this.formatSubIndexAsFollowsGroupBox.Name = "formatSubIndexAsFollowsGroupBox";
			this.formatSubIndexAsFollowsGroupBox.Size = new System.Drawing.Size(776, 169);
			this.formatSubIndexAsFollowsGroupBox.TabIndex = 54;
			this.formatSubIndexAsFollowsGroupBox.Text = "Unter-Indexnummern wie folgt formatieren:";
			this.formatSubIndexAsFollowsGroupBox.Visible = false;
			// 
			// subIndexTextAfterRepeatedMainIndexEditor
			// 
			this.subIndexTextAfterRepeatedMainIndexEditor.AcceptsTab = true;
			this.subIndexTextAfterRepeatedMainIndexEditor.Location = new System.Drawing.Point(235, 75);
			this.subIndexTextAfterRepeatedMainIndexEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.subIndexTextAfterRepeatedMainIndexEditor.Multiline = true;
			this.subIndexTextAfterRepeatedMainIndexEditor.Name = "subIndexTextAfterRepeatedMainIndexEditor";
			this.subIndexTextAfterRepeatedMainIndexEditor.Size = new System.Drawing.Size(220, 21);
			this.subIndexTextAfterRepeatedMainIndexEditor.TabIndex = 25;
			this.subIndexTextAfterRepeatedMainIndexEditor.TextChanged += new System.EventHandler(this.MakeReadable);
			// 
			// subIndexTextAfterRepeatedMainIndexFontStyleEditor
			// 
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.AllowContextMenu = false;
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.AllowCut = false;
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.AllowPaste = false;
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.AllowUndo = false;
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.AllowZoom = false;
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownCustomForm;
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.Location = new System.Drawing.Point(454, 75);
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.Name = "subIndexTextAfterRepeatedMainIndexFontStyleEditor";
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.ReadOnly = true;
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SelectAll;
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.Size = new System.Drawing.Size(220, 21);
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.TabIndex = 26;
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// subIndexNumeralTypeLabel
			// 
			this.subIndexNumeralTypeLabel.AutoSize = false;
			this.subIndexNumeralTypeLabel.Location = new System.Drawing.Point(15, 109);
			this.subIndexNumeralTypeLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.subIndexNumeralTypeLabel.Name = "subIndexNumeralTypeLabel";
			this.subIndexNumeralTypeLabel.Size = new System.Drawing.Size(215, 15);
			this.subIndexNumeralTypeLabel.TabIndex = 27;
			this.subIndexNumeralTypeLabel.Text = "Stil:";
			// 
			// subIndexTextAfterRepeatedMainIndexLabel
			// 
			this.subIndexTextAfterRepeatedMainIndexLabel.AutoSize = false;
			this.subIndexTextAfterRepeatedMainIndexLabel.Location = new System.Drawing.Point(15, 77);
			this.subIndexTextAfterRepeatedMainIndexLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.subIndexTextAfterRepeatedMainIndexLabel.Name = "subIndexTextAfterRepeatedMainIndexLabel";
			this.subIndexTextAfterRepeatedMainIndexLabel.Size = new System.Drawing.Size(215, 19);
			this.subIndexTextAfterRepeatedMainIndexLabel.TabIndex = 24;
			this.subIndexTextAfterRepeatedMainIndexLabel.Text = "Text nach Haupt-Indexnummer:";
			// 
			// subIndexNumeralSystemEditor
			// 
			this.subIndexNumeralSystemEditor.AllowContextMenu = false;
			this.subIndexNumeralSystemEditor.AllowCut = false;
			this.subIndexNumeralSystemEditor.AllowPaste = false;
			this.subIndexNumeralSystemEditor.AllowUndo = false;
			this.subIndexNumeralSystemEditor.AllowZoom = false;
			this.subIndexNumeralSystemEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.subIndexNumeralSystemEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.subIndexNumeralSystemEditor.ForeColor = System.Drawing.Color.Gray;
			this.subIndexNumeralSystemEditor.Location = new System.Drawing.Point(235, 107);
			this.subIndexNumeralSystemEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.subIndexNumeralSystemEditor.Name = "subIndexNumeralSystemEditor";
			this.subIndexNumeralSystemEditor.ReadOnly = true;
			this.subIndexNumeralSystemEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SelectAll;
			this.subIndexNumeralSystemEditor.Size = new System.Drawing.Size(220, 21);
			this.subIndexNumeralSystemEditor.TabIndex = 28;
			// 
			// subIndexRepeatedMainIndexFontStyleEditor
			// 
			this.subIndexRepeatedMainIndexFontStyleEditor.AllowContextMenu = false;
			this.subIndexRepeatedMainIndexFontStyleEditor.AllowCut = false;
			this.subIndexRepeatedMainIndexFontStyleEditor.AllowPaste = false;
			this.subIndexRepeatedMainIndexFontStyleEditor.AllowUndo = false;
			this.subIndexRepeatedMainIndexFontStyleEditor.AllowZoom = false;
			this.subIndexRepeatedMainIndexFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.subIndexRepeatedMainIndexFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownCustomForm;
			this.subIndexRepeatedMainIndexFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
			this.subIndexRepeatedMainIndexFontStyleEditor.Location = new System.Drawing.Point(454, 55);
			this.subIndexRepeatedMainIndexFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.subIndexRepeatedMainIndexFontStyleEditor.Name = "subIndexRepeatedMainIndexFontStyleEditor";
			this.subIndexRepeatedMainIndexFontStyleEditor.ReadOnly = true;
			this.subIndexRepeatedMainIndexFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SelectAll;
			this.subIndexRepeatedMainIndexFontStyleEditor.Size = new System.Drawing.Size(220, 21);
			this.subIndexRepeatedMainIndexFontStyleEditor.TabIndex = 23;
			this.subIndexRepeatedMainIndexFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.subIndexRepeatedMainIndexFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// subIndexTextAfterRepeatedMainIndexDisplayLabel
			// 
			this.subIndexTextAfterRepeatedMainIndexDisplayLabel.AutoSize = false;
			this.subIndexTextAfterRepeatedMainIndexDisplayLabel.Location = new System.Drawing.Point(679, 77);
			this.subIndexTextAfterRepeatedMainIndexDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
			this.subIndexTextAfterRepeatedMainIndexDisplayLabel.Name = "subIndexTextAfterRepeatedMainIndexDisplayLabel";
			this.subIndexTextAfterRepeatedMainIndexDisplayLabel.Size = new System.Drawing.Size(95, 15);
			this.subIndexTextAfterRepeatedMainIndexDisplayLabel.TabIndex = 48;
			this.subIndexTextAfterRepeatedMainIndexDisplayLabel.Text = "Text dazwischen";
			// 
			// subIndexNumeralFontStyleEditor
			// 
			this.subIndexNumeralFontStyleEditor.AllowContextMenu = false;
			this.subIndexNumeralFontStyleEditor.AllowCut = false;
			this.subIndexNumeralFontStyleEditor.AllowPaste = false;
			this.subIndexNumeralFontStyleEditor.AllowUndo = false;
			this.subIndexNumeralFontStyleEditor.AllowZoom = false;
			this.subIndexNumeralFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.subIndexNumeralFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownCustomForm;
			this.subIndexNumeralFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
			this.subIndexNumeralFontStyleEditor.Location = new System.Drawing.Point(454, 107);
			this.subIndexNumeralFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.subIndexNumeralFontStyleEditor.Name = "subIndexNumeralFontStyleEditor";
			this.subIndexNumeralFontStyleEditor.ReadOnly = true;
			this.subIndexNumeralFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SelectAll;
			this.subIndexNumeralFontStyleEditor.Size = new System.Drawing.Size(220, 21);
			this.subIndexNumeralFontStyleEditor.TabIndex = 29;
			this.subIndexNumeralFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.subIndexNumeralFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// subIndexTrailingTextDisplayLabel
			// 
			this.subIndexTrailingTextDisplayLabel.AutoSize = false;
			this.subIndexTrailingTextDisplayLabel.Location = new System.Drawing.Point(679, 129);
			this.subIndexTrailingTextDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
			this.subIndexTrailingTextDisplayLabel.Name = "subIndexTrailingTextDisplayLabel";
			this.subIndexTrailingTextDisplayLabel.Size = new System.Drawing.Size(95, 19);
			this.subIndexTrailingTextDisplayLabel.TabIndex = 47;
			this.subIndexTrailingTextDisplayLabel.Text = "Text danach";
			// 
			// subIndexHasRepeatedMainIndexCheckBox
			// 
			this.subIndexHasRepeatedMainIndexCheckBox.AutoEllipsis = true;
			this.subIndexHasRepeatedMainIndexCheckBox.Location = new System.Drawing.Point(19, 53);
			this.subIndexHasRepeatedMainIndexCheckBox.Margin = new System.Windows.Forms.Padding(0);
			this.subIndexHasRepeatedMainIndexCheckBox.Name = "subIndexHasRepeatedMainIndexCheckBox";
			this.subIndexHasRepeatedMainIndexCheckBox.Size = new System.Drawing.Size(223, 19);
			this.subIndexHasRepeatedMainIndexCheckBox.TabIndex = 22;
			this.subIndexHasRepeatedMainIndexCheckBox.Text = "Haupt-Indexnummer wiederholen";
			// 
			// subIndexLeadingTextDisplayLabel
			// 
			this.subIndexLeadingTextDisplayLabel.AutoSize = false;
			this.subIndexLeadingTextDisplayLabel.Location = new System.Drawing.Point(679, 25);
			this.subIndexLeadingTextDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
			this.subIndexLeadingTextDisplayLabel.Name = "subIndexLeadingTextDisplayLabel";
			this.subIndexLeadingTextDisplayLabel.Size = new System.Drawing.Size(95, 15);
			this.subIndexLeadingTextDisplayLabel.TabIndex = 46;
			this.subIndexLeadingTextDisplayLabel.Text = "Text davor";
			// 
			// subIndexTrailingTextEditor
			// 
			this.subIndexTrailingTextEditor.AcceptsTab = true;
			this.subIndexTrailingTextEditor.Location = new System.Drawing.Point(235, 127);
			this.subIndexTrailingTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.subIndexTrailingTextEditor.Multiline = true;
			this.subIndexTrailingTextEditor.Name = "subIndexTrailingTextEditor";
			this.subIndexTrailingTextEditor.Size = new System.Drawing.Size(220, 21);
			this.subIndexTrailingTextEditor.TabIndex = 31;
			this.subIndexTrailingTextEditor.TextChanged += new System.EventHandler(this.MakeReadable);
			// 
			// subIndexLeadingTextFontStyleEditor
			// 
			this.subIndexLeadingTextFontStyleEditor.AllowContextMenu = false;
			this.subIndexLeadingTextFontStyleEditor.AllowCut = false;
			this.subIndexLeadingTextFontStyleEditor.AllowPaste = false;
			this.subIndexLeadingTextFontStyleEditor.AllowUndo = false;
			this.subIndexLeadingTextFontStyleEditor.AllowZoom = false;
			this.subIndexLeadingTextFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.subIndexLeadingTextFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownCustomForm;
			this.subIndexLeadingTextFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
			this.subIndexLeadingTextFontStyleEditor.Location = new System.Drawing.Point(454, 23);
			this.subIndexLeadingTextFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.subIndexLeadingTextFontStyleEditor.Name = "subIndexLeadingTextFontStyleEditor";
			this.subIndexLeadingTextFontStyleEditor.ReadOnly = true;
			this.subIndexLeadingTextFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SelectAll;
			this.subIndexLeadingTextFontStyleEditor.Size = new System.Drawing.Size(220, 21);
			this.subIndexLeadingTextFontStyleEditor.TabIndex = 21;
			this.subIndexLeadingTextFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.subIndexLeadingTextFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// subIndexTrailingTextLabel
			// 
			this.subIndexTrailingTextLabel.AutoSize = false;
			this.subIndexTrailingTextLabel.Location = new System.Drawing.Point(15, 129);
			this.subIndexTrailingTextLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.subIndexTrailingTextLabel.Name = "subIndexTrailingTextLabel";
			this.subIndexTrailingTextLabel.Size = new System.Drawing.Size(215, 15);
			this.subIndexTrailingTextLabel.TabIndex = 30;
			this.subIndexTrailingTextLabel.Text = "Text danach:";
			// 
			// subIndexLeadingTextLabel
			// 
			this.subIndexLeadingTextLabel.AutoSize = false;
			this.subIndexLeadingTextLabel.Location = new System.Drawing.Point(15, 25);
			this.subIndexLeadingTextLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.subIndexLeadingTextLabel.Name = "subIndexLeadingTextLabel";
			this.subIndexLeadingTextLabel.Size = new System.Drawing.Size(215, 15);
			this.subIndexLeadingTextLabel.TabIndex = 19;
			this.subIndexLeadingTextLabel.Text = "Text davor:";
			// 
			// subIndexTrailingTextFontStyleEditor
			// 
			this.subIndexTrailingTextFontStyleEditor.AllowContextMenu = false;
			this.subIndexTrailingTextFontStyleEditor.AllowCut = false;
			this.subIndexTrailingTextFontStyleEditor.AllowPaste = false;
			this.subIndexTrailingTextFontStyleEditor.AllowUndo = false;
			this.subIndexTrailingTextFontStyleEditor.AllowZoom = false;
			this.subIndexTrailingTextFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.subIndexTrailingTextFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownCustomForm;
			this.subIndexTrailingTextFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
			this.subIndexTrailingTextFontStyleEditor.Location = new System.Drawing.Point(454, 127);
			this.subIndexTrailingTextFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.subIndexTrailingTextFontStyleEditor.Name = "subIndexTrailingTextFontStyleEditor";
			this.subIndexTrailingTextFontStyleEditor.ReadOnly = true;
			this.subIndexTrailingTextFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SelectAll;
			this.subIndexTrailingTextFontStyleEditor.Size = new System.Drawing.Size(220, 21);
			this.subIndexTrailingTextFontStyleEditor.TabIndex = 32;
			this.subIndexTrailingTextFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.subIndexTrailingTextFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// subIndexLeadingTextEditor
			// 
			this.subIndexLeadingTextEditor.AcceptsTab = true;
			this.subIndexLeadingTextEditor.Location = new System.Drawing.Point(235, 23);
			this.subIndexLeadingTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.subIndexLeadingTextEditor.Multiline = true;
			this.subIndexLeadingTextEditor.Name = "subIndexLeadingTextEditor";
			this.subIndexLeadingTextEditor.Size = new System.Drawing.Size(220, 21);
			this.subIndexLeadingTextEditor.TabIndex = 20;
			this.subIndexLeadingTextEditor.TextChanged += new System.EventHandler(this.MakeReadable);
			// 
			// mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox
			// 
			this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.AutoSize = true;
			this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Location = new System.Drawing.Point(0, 0);
			this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Margin = new System.Windows.Forms.Padding(0);
			this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Name = "mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox";
			this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Size = new System.Drawing.Size(654, 19);
			this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.TabIndex = 14;
			this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Text = "Titel aus Mehrfach-Nachweisen im Text auch im Literaturverzeichnis unter einer Haupt-Indexnummer zusammenfassen";
			this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.CheckedChanged += new System.EventHandler(this.UpdateMergeReferencesFromMultipleCitationsCheckboxes);
			// 
			// optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox
			// 
			this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.AutoSize = true;
			this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Location = new System.Drawing.Point(18, 56);
			this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Margin = new System.Windows.Forms.Padding(0);
			this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Name = "optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox";
			this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Size = new System.Drawing.Size(455, 19);
			this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.TabIndex = 17;
			this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Text = "nur jene Titel, die nur ein Mal innerhalb eines Mehrfach-Nachweises vorkommen ";
			this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.CheckedChanged += new System.EventHandler(this.UpdateMergeReferencesFromMultipleCitationsCheckboxes);
			// 
			// optionMergeAllReferencesFromMultipleCitationsCheckBox
			// 
			this.optionMergeAllReferencesFromMultipleCitationsCheckBox.AutoSize = true;
			this.optionMergeAllReferencesFromMultipleCitationsCheckBox.Location = new System.Drawing.Point(18, 111);
			this.optionMergeAllReferencesFromMultipleCitationsCheckBox.Margin = new System.Windows.Forms.Padding(0);
			this.optionMergeAllReferencesFromMultipleCitationsCheckBox.Name = "optionMergeAllReferencesFromMultipleCitationsCheckBox";
			this.optionMergeAllReferencesFromMultipleCitationsCheckBox.Size = new System.Drawing.Size(214, 19);
			this.optionMergeAllReferencesFromMultipleCitationsCheckBox.TabIndex = 16;
			this.optionMergeAllReferencesFromMultipleCitationsCheckBox.Text = "alle Titel aus Mehrfach-Nachweisen";
			this.optionMergeAllReferencesFromMultipleCitationsCheckBox.CheckedChanged += new System.EventHandler(this.UpdateMergeReferencesFromMultipleCitationsCheckboxes);
			// 
			// optionMergeAllReferencesFromMultipleCitationsLabel
			// 
			this.optionMergeAllReferencesFromMultipleCitationsLabel.Location = new System.Drawing.Point(36, 132);
			this.optionMergeAllReferencesFromMultipleCitationsLabel.Name = "optionMergeAllReferencesFromMultipleCitationsLabel";
			this.optionMergeAllReferencesFromMultipleCitationsLabel.Size = new System.Drawing.Size(490, 15);
			this.optionMergeAllReferencesFromMultipleCitationsLabel.TabIndex = 16;
			this.optionMergeAllReferencesFromMultipleCitationsLabel.Text = "Die Erstnennung im Text bestimmt Haupt- und Unter-Indexnummer für weitere Nennungen";
			// 
			// optionMergeNonRecurringReferencesFromMultipleCitationsLabel
			// 
			this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel.Location = new System.Drawing.Point(36, 78);
			this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel.Name = "optionMergeNonRecurringReferencesFromMultipleCitationsLabel";
			this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel.Size = new System.Drawing.Size(342, 15);
			this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel.TabIndex = 18;
			this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel.Text = "Weitere Nennung im Text führt zu eigener Haupt-Indexnummer";
			// 
			// mergeReferencesFromMultipleCitationsInCompositeCitationLabel
			// 
			this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel.Location = new System.Drawing.Point(18, 24);
			this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel.Name = "mergeReferencesFromMultipleCitationsInCompositeCitationLabel";
			this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel.Size = new System.Drawing.Size(365, 15);
			this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel.TabIndex = 15;
			this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel.Text = "Die Titel können durch Unter-Indexnummern unterschieden werden";
			// 
			// bibliographyTabSortTitlePanel
			// 
			this.bibliographyTabSortTitlePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.bibliographyTabSortTitlePanel.BackColor = System.Drawing.Color.Gray;
			this.bibliographyTabSortTitlePanel.Controls.Add(this.bibliographyTabSortTitleLabel);
			this.bibliographyTabSortTitlePanel.Location = new System.Drawing.Point(3, 1484);
			this.bibliographyTabSortTitlePanel.Name = "bibliographyTabSortTitlePanel";
			this.bibliographyTabSortTitlePanel.Padding = new System.Windows.Forms.Padding(10, 3, 0, 3);
			this.bibliographyTabSortTitlePanel.Size = new System.Drawing.Size(900, 21);
			this.bibliographyTabSortTitlePanel.TabIndex = 11;
			// 
			// bibliographyTabSortTitleLabel
			// 
			this.bibliographyTabSortTitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bibliographyTabSortTitleLabel.ForeColor = System.Drawing.Color.White;
			this.bibliographyTabSortTitleLabel.Location = new System.Drawing.Point(10, 3);
			this.bibliographyTabSortTitleLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.bibliographyTabSortTitleLabel.Name = "bibliographyTabSortTitleLabel";
			this.bibliographyTabSortTitleLabel.Size = new System.Drawing.Size(62, 15);
			this.bibliographyTabSortTitleLabel.TabIndex = 0;
			this.bibliographyTabSortTitleLabel.Text = "Sortierung";
			// 
			// bibliographyTabSortPanel
			// 
			this.bibliographyTabSortPanel.AutoSize = true;
			this.bibliographyTabSortPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.bibliographyTabSortPanel.Controls.Add(this.bibliographyCustomizeSortMacroBackOfficeButton);
			this.bibliographyTabSortPanel.Controls.Add(this.bibliographySortOptionAuthorYearDescendingTitleRadioButton);
			this.bibliographyTabSortPanel.Controls.Add(this.bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton);
			this.bibliographyTabSortPanel.Controls.Add(this.bibliographySortOptionAPARadioButton);
			this.bibliographyTabSortPanel.Controls.Add(this.bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton);
			this.bibliographyTabSortPanel.Controls.Add(this.bibliographyCustomizeSortMacroButton);
			this.bibliographyTabSortPanel.Controls.Add(this.bibliographySortOptionCustomSortMacroRadioButton);
			this.bibliographyTabSortPanel.Controls.Add(this.bibliographySortOptionCustomRadioButton);
			this.bibliographyTabSortPanel.Controls.Add(this.bibliographyCustomizeSortButton);
			this.bibliographyTabSortPanel.Controls.Add(this.bibliographySortTree);
			this.bibliographyTabSortPanel.Controls.Add(this.bibliographySortOptionOrderOfAppearanceRadioButton);
			this.bibliographyTabSortPanel.Controls.Add(this.bibliographySortOptionAuthorYearAscendingTitleRadioButton);
			this.bibliographyTabSortPanel.Location = new System.Drawing.Point(10, 1518);
			this.bibliographyTabSortPanel.Margin = new System.Windows.Forms.Padding(10);
			this.bibliographyTabSortPanel.Name = "bibliographyTabSortPanel";
			this.bibliographyTabSortPanel.Size = new System.Drawing.Size(363, 324);
			this.bibliographyTabSortPanel.TabIndex = 12;
			// 
			// bibliographyCustomizeSortMacroBackOfficeButton
			// 
			this.bibliographyCustomizeSortMacroBackOfficeButton.Enabled = false;
			this.bibliographyCustomizeSortMacroBackOfficeButton.Location = new System.Drawing.Point(22, 278);
			this.bibliographyCustomizeSortMacroBackOfficeButton.Name = "bibliographyCustomizeSortMacroBackOfficeButton";
			this.bibliographyCustomizeSortMacroBackOfficeButton.Size = new System.Drawing.Size(201, 23);
			this.bibliographyCustomizeSortMacroBackOfficeButton.TabIndex = 11;
			this.bibliographyCustomizeSortMacroBackOfficeButton.Text = "Vom Citavi-Server abrufen...";
			this.bibliographyCustomizeSortMacroBackOfficeButton.Click += new System.EventHandler(this.customizeSortMacroBackOfficeButton_Click);
			// 
			// bibliographySortOptionAuthorYearDescendingTitleRadioButton
			// 
			this.bibliographySortOptionAuthorYearDescendingTitleRadioButton.AutoSize = true;
			this.bibliographySortOptionAuthorYearDescendingTitleRadioButton.Location = new System.Drawing.Point(0, 19);
			this.bibliographySortOptionAuthorYearDescendingTitleRadioButton.Name = "bibliographySortOptionAuthorYearDescendingTitleRadioButton";
			this.bibliographySortOptionAuthorYearDescendingTitleRadioButton.Size = new System.Drawing.Size(180, 19);
			this.bibliographySortOptionAuthorYearDescendingTitleRadioButton.TabIndex = 1;
			this.bibliographySortOptionAuthorYearDescendingTitleRadioButton.TabStop = true;
			this.bibliographySortOptionAuthorYearDescendingTitleRadioButton.Text = "Autor, Jahr (absteigend), Titel";
			this.bibliographySortOptionAuthorYearDescendingTitleRadioButton.UseVisualStyleBackColor = true;
			// 
			// bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton
			// 
			this.bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.AutoSize = true;
			this.bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.Location = new System.Drawing.Point(0, 63);
			this.bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.Name = "bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton";
			this.bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.Size = new System.Drawing.Size(212, 19);
			this.bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.TabIndex = 3;
			this.bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.TabStop = true;
			this.bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.Text = "Erster Autor, Jahr (absteigend), Titel";
			this.bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.UseVisualStyleBackColor = true;
			// 
			// bibliographySortOptionAPARadioButton
			// 
			this.bibliographySortOptionAPARadioButton.AutoSize = true;
			this.bibliographySortOptionAPARadioButton.Location = new System.Drawing.Point(0, 91);
			this.bibliographySortOptionAPARadioButton.Name = "bibliographySortOptionAPARadioButton";
			this.bibliographySortOptionAPARadioButton.Size = new System.Drawing.Size(249, 19);
			this.bibliographySortOptionAPARadioButton.TabIndex = 4;
			this.bibliographySortOptionAPARadioButton.TabStop = true;
			this.bibliographySortOptionAPARadioButton.Text = "American Psychological Association (APA)";
			this.bibliographySortOptionAPARadioButton.UseVisualStyleBackColor = true;
			// 
			// bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton
			// 
			this.bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.AutoSize = true;
			this.bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.Location = new System.Drawing.Point(0, 44);
			this.bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.Name = "bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton";
			this.bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.Size = new System.Drawing.Size(216, 19);
			this.bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.TabIndex = 2;
			this.bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.TabStop = true;
			this.bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.Text = "Erster Autor, Jahr (aufsteigend), Titel";
			this.bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.UseVisualStyleBackColor = true;
			// 
			// bibliographyCustomizeSortMacroButton
			// 
			this.bibliographyCustomizeSortMacroButton.Enabled = false;
			this.bibliographyCustomizeSortMacroButton.Location = new System.Drawing.Point(22, 301);
			this.bibliographyCustomizeSortMacroButton.Name = "bibliographyCustomizeSortMacroButton";
			this.bibliographyCustomizeSortMacroButton.Size = new System.Drawing.Size(201, 23);
			this.bibliographyCustomizeSortMacroButton.TabIndex = 10;
			this.bibliographyCustomizeSortMacroButton.Text = "Anpassen...";
			this.bibliographyCustomizeSortMacroButton.Click += new System.EventHandler(this.customizeSortMacroButton_Click);
			// 
			// bibliographySortOptionCustomSortMacroRadioButton
			// 
			this.bibliographySortOptionCustomSortMacroRadioButton.AutoSize = true;
			this.bibliographySortOptionCustomSortMacroRadioButton.Location = new System.Drawing.Point(6, 253);
			this.bibliographySortOptionCustomSortMacroRadioButton.Name = "bibliographySortOptionCustomSortMacroRadioButton";
			this.bibliographySortOptionCustomSortMacroRadioButton.Size = new System.Drawing.Size(128, 19);
			this.bibliographySortOptionCustomSortMacroRadioButton.TabIndex = 7;
			this.bibliographySortOptionCustomSortMacroRadioButton.TabStop = true;
			this.bibliographySortOptionCustomSortMacroRadioButton.Text = "Spezielle Sortierung";
			this.bibliographySortOptionCustomSortMacroRadioButton.UseVisualStyleBackColor = true;
			// 
			// bibliographySortOptionCustomRadioButton
			// 
			this.bibliographySortOptionCustomRadioButton.AutoSize = true;
			this.bibliographySortOptionCustomRadioButton.Location = new System.Drawing.Point(0, 145);
			this.bibliographySortOptionCustomRadioButton.Name = "bibliographySortOptionCustomRadioButton";
			this.bibliographySortOptionCustomRadioButton.Size = new System.Drawing.Size(118, 19);
			this.bibliographySortOptionCustomRadioButton.TabIndex = 6;
			this.bibliographySortOptionCustomRadioButton.TabStop = true;
			this.bibliographySortOptionCustomRadioButton.Text = "Benutzerdefiniert:";
			this.bibliographySortOptionCustomRadioButton.UseVisualStyleBackColor = true;
			// 
			// bibliographyCustomizeSortButton
			// 
			this.bibliographyCustomizeSortButton.Enabled = false;
			this.bibliographyCustomizeSortButton.Location = new System.Drawing.Point(261, 143);
			this.bibliographyCustomizeSortButton.Name = "bibliographyCustomizeSortButton";
			this.bibliographyCustomizeSortButton.Size = new System.Drawing.Size(99, 23);
			this.bibliographyCustomizeSortButton.TabIndex = 8;
			this.bibliographyCustomizeSortButton.Text = "Anpassen...";
			this.bibliographyCustomizeSortButton.Click += new System.EventHandler(this.customizeSortButton_Click);
			// 
			// bibliographySortTree
			// 
			this.bibliographySortTree.ExpansionIndicatorImageCollapsed = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosed;
			this.bibliographySortTree.ExpansionIndicatorImageCollapsedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosedHover;
			this.bibliographySortTree.ExpansionIndicatorImageExpanded = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpen;
			this.bibliographySortTree.ExpansionIndicatorImageExpandedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpenHover;
			this.bibliographySortTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
			this.bibliographySortTree.Location = new System.Drawing.Point(0, 171);
			this.bibliographySortTree.Name = "bibliographySortTree";
			_override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.ExtendedAutoDrag;
			this.bibliographySortTree.Override = _override1;
			this.bibliographySortTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToLastItem;
			this.bibliographySortTree.SettingsKey = "CitationStyleSettingsDialog.bibliographySortTree";
			this.bibliographySortTree.ShowLines = false;
			this.bibliographySortTree.ShowRootLines = false;
			this.bibliographySortTree.Size = new System.Drawing.Size(360, 75);
			this.bibliographySortTree.TabIndex = 9;
			this.bibliographySortTree.DoubleClick += new System.EventHandler(this.sortTree_DoubleClick);
			// 
			// bibliographySortOptionOrderOfAppearanceRadioButton
			// 
			this.bibliographySortOptionOrderOfAppearanceRadioButton.AutoSize = true;
			this.bibliographySortOptionOrderOfAppearanceRadioButton.Location = new System.Drawing.Point(0, 116);
			this.bibliographySortOptionOrderOfAppearanceRadioButton.Name = "bibliographySortOptionOrderOfAppearanceRadioButton";
			this.bibliographySortOptionOrderOfAppearanceRadioButton.Size = new System.Drawing.Size(159, 19);
			this.bibliographySortOptionOrderOfAppearanceRadioButton.TabIndex = 5;
			this.bibliographySortOptionOrderOfAppearanceRadioButton.TabStop = true;
			this.bibliographySortOptionOrderOfAppearanceRadioButton.Text = "Reihenfolge der Zitierung";
			this.bibliographySortOptionOrderOfAppearanceRadioButton.UseVisualStyleBackColor = true;
			// 
			// bibliographySortOptionAuthorYearAscendingTitleRadioButton
			// 
			this.bibliographySortOptionAuthorYearAscendingTitleRadioButton.AutoSize = true;
			this.bibliographySortOptionAuthorYearAscendingTitleRadioButton.Location = new System.Drawing.Point(0, 0);
			this.bibliographySortOptionAuthorYearAscendingTitleRadioButton.Name = "bibliographySortOptionAuthorYearAscendingTitleRadioButton";
			this.bibliographySortOptionAuthorYearAscendingTitleRadioButton.Size = new System.Drawing.Size(184, 19);
			this.bibliographySortOptionAuthorYearAscendingTitleRadioButton.TabIndex = 0;
			this.bibliographySortOptionAuthorYearAscendingTitleRadioButton.TabStop = true;
			this.bibliographySortOptionAuthorYearAscendingTitleRadioButton.Text = "Autor, Jahr (aufsteigend), Titel";
			this.bibliographySortOptionAuthorYearAscendingTitleRadioButton.UseVisualStyleBackColor = true;
			// 
			// ambiguousReferencesTabPageControl
			// 
			this.ambiguousReferencesTabPageControl.Controls.Add(this.ambiguousReferencesTableLayoutPanel);
			this.ambiguousReferencesTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
			this.ambiguousReferencesTabPageControl.Name = "ambiguousReferencesTabPageControl";
			this.ambiguousReferencesTabPageControl.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.ambiguousReferencesTabPageControl.Size = new System.Drawing.Size(933, 360);
			// 
			// ambiguousReferencesTableLayoutPanel
			// 
			this.ambiguousReferencesTableLayoutPanel.AutoSize = true;
			this.ambiguousReferencesTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ambiguousReferencesTableLayoutPanel.ColumnCount = 1;
			this.ambiguousReferencesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.ambiguousReferencesTableLayoutPanel.Controls.Add(this.ambiguousReferencesTitleLabel, 0, 0);
			this.ambiguousReferencesTableLayoutPanel.Controls.Add(this.showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel, 0, 5);
			this.ambiguousReferencesTableLayoutPanel.Controls.Add(this.ambiguityResolvingAddLetterAfterYearPanel, 0, 4);
			this.ambiguousReferencesTableLayoutPanel.Controls.Add(this.ambiguityInformationLabel, 0, 1);
			this.ambiguousReferencesTableLayoutPanel.Controls.Add(this.ambiguityResolvingAddFirstNamesPanel, 0, 2);
			this.ambiguousReferencesTableLayoutPanel.Controls.Add(this.addPersonsUntilCitationIsUniqueCheckBox, 0, 3);
			this.ambiguousReferencesTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.ambiguousReferencesTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.ambiguousReferencesTableLayoutPanel.Name = "ambiguousReferencesTableLayoutPanel";
			this.ambiguousReferencesTableLayoutPanel.RowCount = 7;
			this.ambiguousReferencesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.ambiguousReferencesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.ambiguousReferencesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.ambiguousReferencesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.ambiguousReferencesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.ambiguousReferencesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.ambiguousReferencesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.ambiguousReferencesTableLayoutPanel.Size = new System.Drawing.Size(923, 323);
			this.ambiguousReferencesTableLayoutPanel.TabIndex = 21;
			// 
			// ambiguousReferencesTitleLabel
			// 
			this.ambiguousReferencesTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.ambiguousReferencesTitleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.ambiguousReferencesTitleLabel.Name = "ambiguousReferencesTitleLabel";
			this.ambiguousReferencesTitleLabel.Size = new System.Drawing.Size(178, 21);
			this.ambiguousReferencesTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.ambiguousReferencesTitleLabel.TabIndex = 3;
			this.ambiguousReferencesTitleLabel.Text = "Mehrdeutige Nachweise";
			// 
			// showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel
			// 
			this.showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel.AutoSize = true;
			this.showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel.Controls.Add(this.showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox);
			this.showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel.Location = new System.Drawing.Point(10, 294);
			this.showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel.Margin = new System.Windows.Forms.Padding(10);
			this.showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel.Name = "showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel";
			this.showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel.Size = new System.Drawing.Size(556, 19);
			this.showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel.TabIndex = 20;
			// 
			// showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox
			// 
			this.showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.AutoSize = true;
			this.showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.Location = new System.Drawing.Point(0, 0);
			this.showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
			this.showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.Name = "showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox";
			this.showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.Size = new System.Drawing.Size(546, 19);
			this.showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.TabIndex = 21;
			this.showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.Text = "Bei allen Templates für \"Fußnote\" und \"Kurznachweis im Text\" die folgende Zusatzoption anzeigen:";
			// 
			// ambiguityResolvingAddLetterAfterYearPanel
			// 
			this.ambiguityResolvingAddLetterAfterYearPanel.AutoSize = true;
			this.ambiguityResolvingAddLetterAfterYearPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ambiguityResolvingAddLetterAfterYearPanel.Controls.Add(this.addLetterAfterYearCheckBox);
			this.ambiguityResolvingAddLetterAfterYearPanel.Controls.Add(this.appendIdentifyingLetterToLabel);
			this.ambiguityResolvingAddLetterAfterYearPanel.Controls.Add(this.appendIdentifyingLetterToEditor);
			this.ambiguityResolvingAddLetterAfterYearPanel.Location = new System.Drawing.Point(10, 232);
			this.ambiguityResolvingAddLetterAfterYearPanel.Margin = new System.Windows.Forms.Padding(10);
			this.ambiguityResolvingAddLetterAfterYearPanel.Name = "ambiguityResolvingAddLetterAfterYearPanel";
			this.ambiguityResolvingAddLetterAfterYearPanel.Size = new System.Drawing.Size(561, 42);
			this.ambiguityResolvingAddLetterAfterYearPanel.TabIndex = 20;
		}
	}
}
