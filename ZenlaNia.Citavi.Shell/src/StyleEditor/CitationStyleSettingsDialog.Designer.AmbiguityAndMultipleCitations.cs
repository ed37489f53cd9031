using System.Drawing;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using SelectionMode = ZenlaNia.Controls.SelectionMode;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    public partial class CitationStyleSettingsDialog : FormBase
    {
        [GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponentPart4()
        {
            Infragistics.Win.Appearance appearance117 = new();
            Infragistics.Win.Appearance appearance118 = new();
            Infragistics.Win.Appearance appearance119 = new();
            Infragistics.Win.Appearance appearance120 = new();
            Infragistics.Win.UltraWinTree.Override @override1 = new();
            addLetterAfterYearCheckBox.AutoSize = true;
            addLetterAfterYearCheckBox.Location = new Point(0, 0);
            addLetterAfterYearCheckBox.Name = "addLetterAfterYearCheckBox";
            addLetterAfterYearCheckBox.Size = new Size(233, 19);
            addLetterAfterYearCheckBox.TabIndex = 16;
            addLetterAfterYearCheckBox.Text = "Einen eindeutigen Buchstaben anfügen";
            //
            //appendIdentifyingLetterToLabel
            //
            appendIdentifyingLetterToLabel.Location = new Point(16, 23);
            appendIdentifyingLetterToLabel.Name = "appendIdentifyingLetterToLabel";
            appendIdentifyingLetterToLabel.Size = new Size(97, 15);
            appendIdentifyingLetterToLabel.TabIndex = 17;
            appendIdentifyingLetterToLabel.Text = "Anfügen an Feld:";
            //
            //appendIdentifyingLetterToEditor
            //
            appendIdentifyingLetterToEditor.AllowCut = false;
            appendIdentifyingLetterToEditor.AllowPaste = false;
            appendIdentifyingLetterToEditor.AllowUndo = false;
            appendIdentifyingLetterToEditor.Cursor = Cursors.Arrow;
            appendIdentifyingLetterToEditor.DropDownAutoWidth = false;
            appendIdentifyingLetterToEditor.DropDownStyle = DropDownStyle.StyleEditor;
            appendIdentifyingLetterToEditor.Location = new Point(276, 21);
            appendIdentifyingLetterToEditor.Name = "appendIdentifyingLetterToEditor";
            appendIdentifyingLetterToEditor.ReadOnly = true;
            appendIdentifyingLetterToEditor.SelectionMode = SelectionMode.Extended;
            appendIdentifyingLetterToEditor.Size = new Size(285, 21);
            appendIdentifyingLetterToEditor.TabIndex = 18;
            //
            //ambiguityInformationLabel
            //
            ambiguityInformationLabel.Location = new Point(10, 41);
            ambiguityInformationLabel.Margin = new Padding(10, 0, 10, 0);
            ambiguityInformationLabel.Name = "ambiguityInformationLabel";
            ambiguityInformationLabel.Size = new Size(344, 15);
            ambiguityInformationLabel.TabIndex = 4;
            ambiguityInformationLabel.Text = "Mehrdeutige Nachweise mit folgenden Optionen differenzieren:";
            //
            //ambiguityResolvingAddFirstNamesPanel
            //
            ambiguityResolvingAddFirstNamesPanel.AutoSize = true;
            ambiguityResolvingAddFirstNamesPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ambiguityResolvingAddFirstNamesPanel.Controls.Add(addFirstNamesCheckBox);
            ambiguityResolvingAddFirstNamesPanel.Controls.Add(ambiguityResolvingAddFirstNamesPersonNameOrderLabel);
            ambiguityResolvingAddFirstNamesPanel.Controls.Add(ambiguityResolvingAddFirstNamesFontStyleEditor);
            ambiguityResolvingAddFirstNamesPanel.Controls.Add(ambiguityResolvingAddFirstNamesMiddleNameFormatEditor);
            ambiguityResolvingAddFirstNamesPanel.Controls.Add(ambiguityResolvingAddFirstNamesFontStyleLabel);
            ambiguityResolvingAddFirstNamesPanel.Controls.Add(ambiguityResolvingAddFirstNamesFirstNameFormatEditor);
            ambiguityResolvingAddFirstNamesPanel.Controls.Add(ambiguityResolvingAddFirstNamesMiddleNameUsageLabel);
            ambiguityResolvingAddFirstNamesPanel.Controls.Add(ambiguityResolvingAddFirstNamesPersonNameOrderEditor);
            ambiguityResolvingAddFirstNamesPanel.Controls.Add(ambiguityResolvingAddFirstNamesMiddleNameUsageEditor);
            ambiguityResolvingAddFirstNamesPanel.Controls.Add(ambiguityResolvingAddFirstNamesMiddleNameFormatLabel);
            ambiguityResolvingAddFirstNamesPanel.Controls.Add(ambiguityResolvingAddFirstNamesFirstNameFormatLabel);
            ambiguityResolvingAddFirstNamesPanel.Location = new Point(10, 66);
            ambiguityResolvingAddFirstNamesPanel.Margin = new Padding(10, 10, 10, 0);
            ambiguityResolvingAddFirstNamesPanel.Name = "ambiguityResolvingAddFirstNamesPanel";
            ambiguityResolvingAddFirstNamesPanel.Size = new Size(564, 127);
            ambiguityResolvingAddFirstNamesPanel.TabIndex = 20;
            //
            //addFirstNamesCheckBox
            //
            addFirstNamesCheckBox.AutoSize = true;
            addFirstNamesCheckBox.Location = new Point(0, 0);
            addFirstNamesCheckBox.Name = "addFirstNamesCheckBox";
            addFirstNamesCheckBox.Size = new Size(363, 19);
            addFirstNamesCheckBox.TabIndex = 5;
            addFirstNamesCheckBox.Text = "Vornamen oder Initialen von Autoren/Herausgebern hinzufügen";
            //
            //ambiguityResolvingAddFirstNamesPersonNameOrderLabel
            //
            ambiguityResolvingAddFirstNamesPersonNameOrderLabel.Location = new Point(19, 28);
            ambiguityResolvingAddFirstNamesPersonNameOrderLabel.Name = "ambiguityResolvingAddFirstNamesPersonNameOrderLabel";
            ambiguityResolvingAddFirstNamesPersonNameOrderLabel.Size = new Size(73, 15);
            ambiguityResolvingAddFirstNamesPersonNameOrderLabel.TabIndex = 6;
            ambiguityResolvingAddFirstNamesPersonNameOrderLabel.Text = "Reihenfolge:";
            //
            //ambiguityResolvingAddFirstNamesFontStyleEditor
            //
            ambiguityResolvingAddFirstNamesFontStyleEditor.AllowContextMenu = false;
            ambiguityResolvingAddFirstNamesFontStyleEditor.AllowCut = false;
            ambiguityResolvingAddFirstNamesFontStyleEditor.AllowPaste = false;
            ambiguityResolvingAddFirstNamesFontStyleEditor.AllowUndo = false;
            ambiguityResolvingAddFirstNamesFontStyleEditor.AllowZoom = false;
            ambiguityResolvingAddFirstNamesFontStyleEditor.Cursor = Cursors.Arrow;
            ambiguityResolvingAddFirstNamesFontStyleEditor.DropDownStyle = DropDownStyle.FontStyle;
            ambiguityResolvingAddFirstNamesFontStyleEditor.Location = new Point(279, 106);
            ambiguityResolvingAddFirstNamesFontStyleEditor.Margin = new Padding(10, 0, 0, 0);
            ambiguityResolvingAddFirstNamesFontStyleEditor.Name = "ambiguityResolvingAddFirstNamesFontStyleEditor";
            ambiguityResolvingAddFirstNamesFontStyleEditor.ReadOnly = true;
            ambiguityResolvingAddFirstNamesFontStyleEditor.SelectionMode = SelectionMode.Extended;
            ambiguityResolvingAddFirstNamesFontStyleEditor.Size = new Size(285, 21);
            ambiguityResolvingAddFirstNamesFontStyleEditor.TabIndex = 15;
            ambiguityResolvingAddFirstNamesFontStyleEditor.CloseDropDownCustomForm += fontStyleEditor_CloseCustomDropDownForm;
            ambiguityResolvingAddFirstNamesFontStyleEditor.InitializeDropDownCustomForm += fontStyleEditor_InitializeCustomDropDownForm;
            //
            //ambiguityResolvingAddFirstNamesMiddleNameFormatEditor
            //
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.AllowCut = false;
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.AllowPaste = false;
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.AllowUndo = false;
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.Cursor = Cursors.Arrow;
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.DropDownAutoWidth = false;
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.DropDownStyle = DropDownStyle.StyleEditor;
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.Location = new Point(279, 66);
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.Name = "ambiguityResolvingAddFirstNamesMiddleNameFormatEditor";
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.ReadOnly = true;
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.SelectionMode = SelectionMode.Extended;
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.Size = new Size(285, 21);
            ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.TabIndex = 11;
            //
            //ambiguityResolvingAddFirstNamesFontStyleLabel
            //
            ambiguityResolvingAddFirstNamesFontStyleLabel.Location = new Point(19, 108);
            ambiguityResolvingAddFirstNamesFontStyleLabel.Name = "ambiguityResolvingAddFirstNamesFontStyleLabel";
            ambiguityResolvingAddFirstNamesFontStyleLabel.Size = new Size(142, 15);
            ambiguityResolvingAddFirstNamesFontStyleLabel.TabIndex = 14;
            ambiguityResolvingAddFirstNamesFontStyleLabel.Text = "Stil für Vor-/Mittelnamen:";
            //
            //ambiguityResolvingAddFirstNamesFirstNameFormatEditor
            //
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.AllowCut = false;
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.AllowPaste = false;
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.AllowUndo = false;
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.Cursor = Cursors.Arrow;
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.DropDownAutoWidth = false;
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.DropDownStyle = DropDownStyle.StyleEditor;
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.Location = new Point(279, 46);
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.MaxLength = 10;
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.Name = "ambiguityResolvingAddFirstNamesFirstNameFormatEditor";
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.ReadOnly = true;
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.SelectionMode = SelectionMode.Extended;
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.Size = new Size(285, 21);
            ambiguityResolvingAddFirstNamesFirstNameFormatEditor.TabIndex = 9;
            //
            //ambiguityResolvingAddFirstNamesMiddleNameUsageLabel
            //
            ambiguityResolvingAddFirstNamesMiddleNameUsageLabel.Location = new Point(19, 88);
            ambiguityResolvingAddFirstNamesMiddleNameUsageLabel.Name = "ambiguityResolvingAddFirstNamesMiddleNameUsageLabel";
            ambiguityResolvingAddFirstNamesMiddleNameUsageLabel.Size = new Size(149, 15);
            ambiguityResolvingAddFirstNamesMiddleNameUsageLabel.TabIndex = 12;
            ambiguityResolvingAddFirstNamesMiddleNameUsageLabel.Text = "Mittelnamen-Verwendung:";
            //
            //ambiguityResolvingAddFirstNamesPersonNameOrderEditor
            //
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.AllowCut = false;
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.AllowPaste = false;
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.AllowUndo = false;
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.Cursor = Cursors.Arrow;
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.DropDownAutoWidth = false;
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.DropDownStyle = DropDownStyle.StyleEditor;
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.Location = new Point(279, 26);
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.Name = "ambiguityResolvingAddFirstNamesPersonNameOrderEditor";
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.ReadOnly = true;
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.SelectionMode = SelectionMode.Extended;
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.Size = new Size(285, 21);
            ambiguityResolvingAddFirstNamesPersonNameOrderEditor.TabIndex = 7;
            //
            //ambiguityResolvingAddFirstNamesMiddleNameUsageEditor
            //
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.AllowCut = false;
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.AllowPaste = false;
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.AllowUndo = false;
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.Cursor = Cursors.Arrow;
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.DropDownAutoWidth = false;
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.DropDownStyle = DropDownStyle.StyleEditor;
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.Location = new Point(279, 86);
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.Name = "ambiguityResolvingAddFirstNamesMiddleNameUsageEditor";
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.ReadOnly = true;
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.SelectionMode = SelectionMode.Extended;
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.Size = new Size(285, 21);
            ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.TabIndex = 13;
            //
            //ambiguityResolvingAddFirstNamesMiddleNameFormatLabel
            //
            ambiguityResolvingAddFirstNamesMiddleNameFormatLabel.Location = new Point(19, 68);
            ambiguityResolvingAddFirstNamesMiddleNameFormatLabel.Name = "ambiguityResolvingAddFirstNamesMiddleNameFormatLabel";
            ambiguityResolvingAddFirstNamesMiddleNameFormatLabel.Size = new Size(121, 15);
            ambiguityResolvingAddFirstNamesMiddleNameFormatLabel.TabIndex = 10;
            ambiguityResolvingAddFirstNamesMiddleNameFormatLabel.Text = "Mittelnamen-Format:";
            //
            //ambiguityResolvingAddFirstNamesFirstNameFormatLabel
            //
            ambiguityResolvingAddFirstNamesFirstNameFormatLabel.Location = new Point(19, 48);
            ambiguityResolvingAddFirstNamesFirstNameFormatLabel.Name = "ambiguityResolvingAddFirstNamesFirstNameFormatLabel";
            ambiguityResolvingAddFirstNamesFirstNameFormatLabel.Size = new Size(107, 15);
            ambiguityResolvingAddFirstNamesFirstNameFormatLabel.TabIndex = 8;
            ambiguityResolvingAddFirstNamesFirstNameFormatLabel.Text = "Vornamen-Format:";
            //
            //addPersonsUntilCitationIsUniqueCheckBox
            //
            addPersonsUntilCitationIsUniqueCheckBox.AutoSize = true;
            addPersonsUntilCitationIsUniqueCheckBox.Location = new Point(10, 203);
            addPersonsUntilCitationIsUniqueCheckBox.Margin = new Padding(10, 10, 10, 0);
            addPersonsUntilCitationIsUniqueCheckBox.Name = "addPersonsUntilCitationIsUniqueCheckBox";
            addPersonsUntilCitationIsUniqueCheckBox.Size = new Size(367, 19);
            addPersonsUntilCitationIsUniqueCheckBox.TabIndex = 15;
            addPersonsUntilCitationIsUniqueCheckBox.Text = "Autoren/Herausgeber hinzufügen, bis der Nachweis eindeutig ist";
            //
            //multipleCitationsTabPageControl
            //
            multipleCitationsTabPageControl.AutoScroll = true;
            multipleCitationsTabPageControl.Controls.Add(multipleCitationsTableLayoutPanel);
            multipleCitationsTabPageControl.Location = new Point(0, 0);
            multipleCitationsTabPageControl.Name = "multipleCitationsTabPageControl";
            multipleCitationsTabPageControl.Padding = new Padding(0, 0, 10, 0);
            multipleCitationsTabPageControl.Size = new Size(933, 360);
            //
            //multipleCitationsTableLayoutPanel
            //
            multipleCitationsTableLayoutPanel.AutoSize = true;
            multipleCitationsTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            multipleCitationsTableLayoutPanel.ColumnCount = 1;
            multipleCitationsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            multipleCitationsTableLayoutPanel.Controls.Add(suppressSubIndexNumbersOnFullRangeCheckBox, 0, 17);
            multipleCitationsTableLayoutPanel.Controls.Add(footnotesMultipleEntryPanel, 0, 6);
            multipleCitationsTableLayoutPanel.Controls.Add(footnotesMultipleEntrySortGroupBox, 0, 8);
            multipleCitationsTableLayoutPanel.Controls.Add(footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox, 0, 7);
            multipleCitationsTableLayoutPanel.Controls.Add(multipleReferencesTitleLabel, 0, 0);
            multipleCitationsTableLayoutPanel.Controls.Add(inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox, 0, 3);
            multipleCitationsTableLayoutPanel.Controls.Add(footnotesMultipleEntryLinePanel, 0, 5);
            multipleCitationsTableLayoutPanel.Controls.Add(inTextCitationsMultipleEntryLinePanel, 0, 1);
            multipleCitationsTableLayoutPanel.Controls.Add(inTextCitationsMultipleEntrySortGroupBox, 0, 4);
            multipleCitationsTableLayoutPanel.Controls.Add(indexNumberDefinitionInTextLabel, 0, 9);
            multipleCitationsTableLayoutPanel.Controls.Add(mainIndexNumbersInMultipleCitationsPanel, 0, 10);
            multipleCitationsTableLayoutPanel.Controls.Add(mainIndexNumbersInMultipleCitationsSeparatorPanel, 0, 11);
            multipleCitationsTableLayoutPanel.Controls.Add(rangifyMainIndexNumbersInMultipleCitationPanel, 0, 12);
            multipleCitationsTableLayoutPanel.Controls.Add(subIndexNumbersInMultipleCitationsPanel, 0, 13);
            multipleCitationsTableLayoutPanel.Controls.Add(subIndexNumbersInMultipleCitationsSeparatorPanel, 0, 14);
            multipleCitationsTableLayoutPanel.Controls.Add(rangifySubIndexNumbersInMultipleCitationPanel, 0, 15);
            multipleCitationsTableLayoutPanel.Controls.Add(showMainIndexNumbersOptionsPanel, 0, 16);
            multipleCitationsTableLayoutPanel.Controls.Add(rangifyIndexNumbersDisclaimerLabel, 0, 18);
            multipleCitationsTableLayoutPanel.Controls.Add(multipleReferencesIndexNumbersMiscellaneousPanel, 0, 19);
            multipleCitationsTableLayoutPanel.Controls.Add(inTextCitationsMultipleEntrySeparatorPanel, 0, 2);
            multipleCitationsTableLayoutPanel.Dock = DockStyle.Top;
            multipleCitationsTableLayoutPanel.Location = new Point(0, 0);
            multipleCitationsTableLayoutPanel.Name = "multipleCitationsTableLayoutPanel";
            multipleCitationsTableLayoutPanel.RowCount = 22;
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.RowStyles.Add(new RowStyle());
            multipleCitationsTableLayoutPanel.Size = new Size(906, 1784);
            multipleCitationsTableLayoutPanel.TabIndex = 16;
            //
            //suppressSubIndexNumbersOnFullRangeCheckBox
            //
            suppressSubIndexNumbersOnFullRangeCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            suppressSubIndexNumbersOnFullRangeCheckBox.AutoEllipsis = true;
            suppressSubIndexNumbersOnFullRangeCheckBox.Location = new Point(10, 1678);
            suppressSubIndexNumbersOnFullRangeCheckBox.Margin = new Padding(10);
            suppressSubIndexNumbersOnFullRangeCheckBox.Name = "suppressSubIndexNumbersOnFullRangeCheckBox";
            suppressSubIndexNumbersOnFullRangeCheckBox.Size = new Size(886, 19);
            suppressSubIndexNumbersOnFullRangeCheckBox.TabIndex = 124;
            suppressSubIndexNumbersOnFullRangeCheckBox.Text = "Nennung der Unter-Indexnummern unterdrücken, wenn der Mehrfachnachweis alle Referenzen eines Literaturverzeichnis-Eintrages enthält";
            suppressSubIndexNumbersOnFullRangeCheckBox.Visible = false;
            //
            //footnotesMultipleEntryPanel
            //
            footnotesMultipleEntryPanel.AutoSize = true;
            footnotesMultipleEntryPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            footnotesMultipleEntryPanel.Controls.Add(footnotesMultipleEntrySeparatorFontStyleEditor);
            footnotesMultipleEntryPanel.Controls.Add(footnotesMultipleEntrySeparatorDisplayLabel);
            footnotesMultipleEntryPanel.Controls.Add(footnotesMultipleEntrySeparatorLabel);
            footnotesMultipleEntryPanel.Controls.Add(footnotesMultipleEntryConsecutiveAuthorsGroupBox);
            footnotesMultipleEntryPanel.Controls.Add(footnotesMultipleEntrySeparatorEditor);
            footnotesMultipleEntryPanel.Location = new Point(10, 685);
            footnotesMultipleEntryPanel.Margin = new Padding(10);
            footnotesMultipleEntryPanel.Name = "footnotesMultipleEntryPanel";
            footnotesMultipleEntryPanel.Size = new Size(606, 130);
            footnotesMultipleEntryPanel.TabIndex = 18;
            //
            //footnotesMultipleEntrySeparatorFontStyleEditor
            //
            footnotesMultipleEntrySeparatorFontStyleEditor.AllowContextMenu = false;
            footnotesMultipleEntrySeparatorFontStyleEditor.AllowCut = false;
            footnotesMultipleEntrySeparatorFontStyleEditor.AllowPaste = false;
            footnotesMultipleEntrySeparatorFontStyleEditor.AllowUndo = false;
            footnotesMultipleEntrySeparatorFontStyleEditor.AllowZoom = false;
            footnotesMultipleEntrySeparatorFontStyleEditor.Cursor = Cursors.Arrow;
            footnotesMultipleEntrySeparatorFontStyleEditor.DropDownStyle = DropDownStyle.FontStyle;
            footnotesMultipleEntrySeparatorFontStyleEditor.ForeColor = Color.Gray;
            footnotesMultipleEntrySeparatorFontStyleEditor.Location = new Point(262, 0);
            footnotesMultipleEntrySeparatorFontStyleEditor.Margin = new Padding(10, 0, 0, 0);
            footnotesMultipleEntrySeparatorFontStyleEditor.Name = "footnotesMultipleEntrySeparatorFontStyleEditor";
            footnotesMultipleEntrySeparatorFontStyleEditor.ReadOnly = true;
            footnotesMultipleEntrySeparatorFontStyleEditor.SelectionMode = SelectionMode.Extended;
            footnotesMultipleEntrySeparatorFontStyleEditor.Size = new Size(220, 21);
            footnotesMultipleEntrySeparatorFontStyleEditor.TabIndex = 48;
            footnotesMultipleEntrySeparatorFontStyleEditor.CloseDropDownCustomForm += fontStyleEditor_CloseCustomDropDownForm;
            footnotesMultipleEntrySeparatorFontStyleEditor.InitializeDropDownCustomForm += fontStyleEditor_InitializeCustomDropDownForm;
            //
            //footnotesMultipleEntrySeparatorDisplayLabel
            //
            footnotesMultipleEntrySeparatorDisplayLabel.AutoSize = false;
            footnotesMultipleEntrySeparatorDisplayLabel.Location = new Point(486, 2);
            footnotesMultipleEntrySeparatorDisplayLabel.Margin = new Padding(0);
            footnotesMultipleEntrySeparatorDisplayLabel.Name = "footnotesMultipleEntrySeparatorDisplayLabel";
            footnotesMultipleEntrySeparatorDisplayLabel.Size = new Size(118, 15);
            footnotesMultipleEntrySeparatorDisplayLabel.TabIndex = 49;
            footnotesMultipleEntrySeparatorDisplayLabel.Text = "Trenner";
            footnotesMultipleEntrySeparatorDisplayLabel.TextChanged += MakeReadable;
            //
            //footnotesMultipleEntrySeparatorLabel
            //
            footnotesMultipleEntrySeparatorLabel.Location = new Point(0, 2);
            footnotesMultipleEntrySeparatorLabel.Margin = new Padding(0, 0, 0, 20);
            footnotesMultipleEntrySeparatorLabel.Name = "footnotesMultipleEntrySeparatorLabel";
            footnotesMultipleEntrySeparatorLabel.Size = new Size(188, 15);
            footnotesMultipleEntrySeparatorLabel.TabIndex = 11;
            footnotesMultipleEntrySeparatorLabel.Text = "Mehrfach-Nachweise trennen mit:";
            //
            //footnotesMultipleEntryConsecutiveAuthorsGroupBox
            //
            appearance117.BorderColor = Color.FromArgb(176, 180, 176);
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.ContentAreaAppearance = appearance117;
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.Controls.Add(footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor);
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.Controls.Add(footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel);
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.Controls.Add(footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox);
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.Controls.Add(footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel);
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.Controls.Add(footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor);
            appearance118.ForeColor = Color.FromArgb(21, 66, 139);
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.HeaderAppearance = appearance118;
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.Location = new Point(0, 50);
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.Margin = new Padding(0);
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.Name = "footnotesMultipleEntryConsecutiveAuthorsGroupBox";
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.Size = new Size(606, 80);
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.TabIndex = 13;
            footnotesMultipleEntryConsecutiveAuthorsGroupBox.Text = "Bei gleichem Autor wie vorheriger Eintrag:";
            //
            //footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor
            //
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.AllowContextMenu = false;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.AllowCut = false;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.AllowPaste = false;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.AllowUndo = false;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.AllowZoom = false;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.Cursor = Cursors.Arrow;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.DropDownStyle = DropDownStyle.FontStyle;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.ForeColor = Color.Gray;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.Location = new Point(262, 26);
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.Margin = new Padding(10, 0, 0, 0);
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.Name = "footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor";
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.ReadOnly = true;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.SelectionMode = SelectionMode.Extended;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.Size = new Size(220, 21);
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.TabIndex = 50;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.CloseDropDownCustomForm += fontStyleEditor_CloseCustomDropDownForm;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.InitializeDropDownCustomForm += fontStyleEditor_InitializeCustomDropDownForm;
            //
            //footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel
            //
            footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel.AutoSize = false;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel.Location = new Point(486, 28);
            footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel.Margin = new Padding(0);
            footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel.Name = "footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel";
            footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel.Size = new Size(118, 15);
            footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel.TabIndex = 51;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel.Text = "Trenner";
            footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel.TextChanged += MakeReadable;
            //
            //footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox
            //
            footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox.AutoSize = true;
            footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox.Location = new Point(16, 53);
            footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox.Name = "footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox";
            footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox.Size = new Size(240, 19);
            footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox.TabIndex = 2;
            footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox.Text = "Autor unterdrücken (z.B. Doe 2006, 2007)";
            //
            //footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel
            //
            footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel.Location = new Point(10, 28);
            footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel.Margin = new Padding(10, 10, 0, 0);
            footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel.Name = "footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel";
            footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel.Size = new Size(74, 15);
            footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel.TabIndex = 0;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel.Text = "Trennen mit:";
            //
            //footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor
            //
            footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor.Location = new Point(213, 26);
            footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor.Margin = new Padding(0, 10, 10, 0);
            footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor.Name = "footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor";
            footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor.Size = new Size(50, 21);
            footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor.TabIndex = 1;
            footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor.TextChanged += MakeReadable;
            //
            //footnotesMultipleEntrySeparatorEditor
            //
            footnotesMultipleEntrySeparatorEditor.Location = new Point(213, 0);
            footnotesMultipleEntrySeparatorEditor.Name = "footnotesMultipleEntrySeparatorEditor";
            footnotesMultipleEntrySeparatorEditor.Size = new Size(50, 21);
            footnotesMultipleEntrySeparatorEditor.TabIndex = 12;
            footnotesMultipleEntrySeparatorEditor.TextChanged += MakeReadable;
            //
            //footnotesMultipleEntrySortGroupBox
            //
            appearance119.BorderColor = Color.FromArgb(176, 180, 176);
            footnotesMultipleEntrySortGroupBox.ContentAreaAppearance = appearance119;
            footnotesMultipleEntrySortGroupBox.Controls.Add(footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton);
            footnotesMultipleEntrySortGroupBox.Controls.Add(footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton);
            footnotesMultipleEntrySortGroupBox.Controls.Add(footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton);
            footnotesMultipleEntrySortGroupBox.Controls.Add(footnotesMultipleEntryCustomizeSortMacroButton);
            footnotesMultipleEntrySortGroupBox.Controls.Add(footnoteSortOptionCustomSortMacroRadioButton);
            footnotesMultipleEntrySortGroupBox.Controls.Add(footnoteSortOptionIndexInBibliographyRadioButton);
            footnotesMultipleEntrySortGroupBox.Controls.Add(footnotesMultipleEntrySortTree);
            footnotesMultipleEntrySortGroupBox.Controls.Add(footnotesMultipleEntryCustomizeSortButton);
            footnotesMultipleEntrySortGroupBox.Controls.Add(footnoteSortOptionCustomRadioButton);
            footnotesMultipleEntrySortGroupBox.Controls.Add(footnoteSortOptionOrderOfAppearanceRadioButton);
            footnotesMultipleEntrySortGroupBox.Controls.Add(footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton);
            appearance120.ForeColor = Color.FromArgb(21, 66, 139);
            footnotesMultipleEntrySortGroupBox.HeaderAppearance = appearance120;
            footnotesMultipleEntrySortGroupBox.Location = new Point(10, 874);
            footnotesMultipleEntrySortGroupBox.Margin = new Padding(10);
            footnotesMultipleEntrySortGroupBox.Name = "footnotesMultipleEntrySortGroupBox";
            footnotesMultipleEntrySortGroupBox.Size = new Size(379, 371);
            footnotesMultipleEntrySortGroupBox.TabIndex = 15;
            footnotesMultipleEntrySortGroupBox.Text = "Sortierung";
            //
            //footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton
            //
            footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.AutoSize = true;
            footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.Location = new Point(10, 117);
            footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.Name = "footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton";
            footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.Size = new Size(212, 19);
            footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.TabIndex = 4;
            footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.TabStop = true;
            footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.Text = "Erster Autor, Jahr (absteigend), Titel";
            footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.UseVisualStyleBackColor = true;
            //
            //footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton
            //
            footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.AutoSize = true;
            footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.Location = new Point(10, 95);
            footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.Name = "footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton";
            footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.Size = new Size(216, 19);
            footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.TabIndex = 3;
            footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.TabStop = true;
            footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.Text = "Erster Autor, Jahr (aufsteigend), Titel";
            footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.UseVisualStyleBackColor = true;
            //
            //footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton
            //
            footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.AutoSize = true;
            footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.Location = new Point(10, 71);
            footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.Name = "footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton";
            footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.Size = new Size(180, 19);
            footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.TabIndex = 2;
            footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.TabStop = true;
            footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.Text = "Autor, Jahr (absteigend), Titel";
            footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.UseVisualStyleBackColor = true;
            //
            //footnotesMultipleEntryCustomizeSortMacroButton
            //
            footnotesMultipleEntryCustomizeSortMacroButton.Enabled = false;
            footnotesMultipleEntryCustomizeSortMacroButton.Location = new Point(25, 333);
            footnotesMultipleEntryCustomizeSortMacroButton.Name = "footnotesMultipleEntryCustomizeSortMacroButton";
            footnotesMultipleEntryCustomizeSortMacroButton.Size = new Size(201, 23);
            footnotesMultipleEntryCustomizeSortMacroButton.TabIndex = 10;
            footnotesMultipleEntryCustomizeSortMacroButton.Text = "Programmieren...";
            footnotesMultipleEntryCustomizeSortMacroButton.Click += customizeSortMacroButton_Click;
            //
            //footnoteSortOptionCustomSortMacroRadioButton
            //
            footnoteSortOptionCustomSortMacroRadioButton.AutoSize = true;
            footnoteSortOptionCustomSortMacroRadioButton.Location = new Point(10, 307);
            footnoteSortOptionCustomSortMacroRadioButton.Name = "footnoteSortOptionCustomSortMacroRadioButton";
            footnoteSortOptionCustomSortMacroRadioButton.Size = new Size(128, 19);
            footnoteSortOptionCustomSortMacroRadioButton.TabIndex = 7;
            footnoteSortOptionCustomSortMacroRadioButton.TabStop = true;
            footnoteSortOptionCustomSortMacroRadioButton.Text = "Spezielle Sortierung";
            footnoteSortOptionCustomSortMacroRadioButton.UseVisualStyleBackColor = true;
            //
            //footnoteSortOptionIndexInBibliographyRadioButton
            //
            footnoteSortOptionIndexInBibliographyRadioButton.AutoSize = true;
            footnoteSortOptionIndexInBibliographyRadioButton.Location = new Point(10, 148);
            footnoteSortOptionIndexInBibliographyRadioButton.Name = "footnoteSortOptionIndexInBibliographyRadioButton";
            footnoteSortOptionIndexInBibliographyRadioButton.Size = new Size(210, 19);
            footnoteSortOptionIndexInBibliographyRadioButton.TabIndex = 5;
            footnoteSortOptionIndexInBibliographyRadioButton.TabStop = true;
            footnoteSortOptionIndexInBibliographyRadioButton.Text = "Reihenfolge im Literaturverzeichnis";
            footnoteSortOptionIndexInBibliographyRadioButton.UseVisualStyleBackColor = true;
            //
            //footnotesMultipleEntrySortTree
            //
            footnotesMultipleEntrySortTree.ExpansionIndicatorImageCollapsed = Properties.Resources.TriangleClosed;
            footnotesMultipleEntrySortTree.ExpansionIndicatorImageCollapsedHotTracked = Properties.Resources.TriangleClosedHover;
            footnotesMultipleEntrySortTree.ExpansionIndicatorImageExpanded = Properties.Resources.TriangleOpen;
            footnotesMultipleEntrySortTree.ExpansionIndicatorImageExpandedHotTracked = Properties.Resources.TriangleOpenHover;
            footnotesMultipleEntrySortTree.ExpansionIndicatorSize = new Size(16, 16);
            footnotesMultipleEntrySortTree.Location = new Point(10, 206);
            footnotesMultipleEntrySortTree.Name = "footnotesMultipleEntrySortTree";
            @override1.SelectionType = SelectType.ExtendedAutoDrag;
            footnotesMultipleEntrySortTree.Override = @override1;
            footnotesMultipleEntrySortTree.ScrollBounds = ScrollBounds.ScrollToLastItem;
            footnotesMultipleEntrySortTree.SettingsKey = "CitationStyleSettingsDialog.footnotesMultipleEntrySortTree";
            footnotesMultipleEntrySortTree.ShowLines = false;
            footnotesMultipleEntrySortTree.ShowRootLines = false;
            footnotesMultipleEntrySortTree.Size = new Size(358, 92);
            footnotesMultipleEntrySortTree.TabIndex = 9;
            footnotesMultipleEntrySortTree.DoubleClick += sortTree_DoubleClick;
            //
            //footnotesMultipleEntryCustomizeSortButton
            //
            footnotesMultipleEntryCustomizeSortButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            footnotesMultipleEntryCustomizeSortButton.Enabled = false;
            footnotesMultipleEntryCustomizeSortButton.Location = new Point(269, 177);
            footnotesMultipleEntryCustomizeSortButton.Name = "footnotesMultipleEntryCustomizeSortButton";
            footnotesMultipleEntryCustomizeSortButton.Size = new Size(99, 23);
            footnotesMultipleEntryCustomizeSortButton.TabIndex = 8;
            footnotesMultipleEntryCustomizeSortButton.Text = "Anpassen...";
            footnotesMultipleEntryCustomizeSortButton.Click += customizeSortButton_Click;
            //
            //footnoteSortOptionCustomRadioButton
            //
            footnoteSortOptionCustomRadioButton.AutoSize = true;
            footnoteSortOptionCustomRadioButton.Location = new Point(10, 179);
            footnoteSortOptionCustomRadioButton.Name = "footnoteSortOptionCustomRadioButton";
            footnoteSortOptionCustomRadioButton.Size = new Size(118, 19);
            footnoteSortOptionCustomRadioButton.TabIndex = 6;
            footnoteSortOptionCustomRadioButton.TabStop = true;
            footnoteSortOptionCustomRadioButton.Text = "Benutzerdefiniert:";
            footnoteSortOptionCustomRadioButton.UseVisualStyleBackColor = true;
            //
            //footnoteSortOptionOrderOfAppearanceRadioButton
            //
            footnoteSortOptionOrderOfAppearanceRadioButton.AutoSize = true;
            footnoteSortOptionOrderOfAppearanceRadioButton.Location = new Point(10, 25);
            footnoteSortOptionOrderOfAppearanceRadioButton.Name = "footnoteSortOptionOrderOfAppearanceRadioButton";
            footnoteSortOptionOrderOfAppearanceRadioButton.Size = new Size(159, 19);
            footnoteSortOptionOrderOfAppearanceRadioButton.TabIndex = 0;
            footnoteSortOptionOrderOfAppearanceRadioButton.TabStop = true;
            footnoteSortOptionOrderOfAppearanceRadioButton.Text = "Reihenfolge der Zitierung";
            footnoteSortOptionOrderOfAppearanceRadioButton.UseVisualStyleBackColor = true;
            //
            //footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton
            //
            footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.AutoSize = true;
            footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.Location = new Point(10, 50);
            footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.Name = "footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton";
            footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.Size = new Size(184, 19);
            footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.TabIndex = 1;
            footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.TabStop = true;
            footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.Text = "Autor, Jahr (aufsteigend), Titel";
            footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.UseVisualStyleBackColor = true;
            //
            //footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox
            //
            footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.AutoEllipsis = true;
            footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Location = new Point(15, 835);
            footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Margin = new Padding(15, 10, 10, 10);
            footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Name = "footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox";
            footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Size = new Size(881, 19);
            footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.TabIndex = 14;
            footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Text = "Bedingungen für \"vorherigen Titeleintrag\" gelten auch für Mehrfach-Nachweise";
            //
            //multipleReferencesTitleLabel
            //
            multipleReferencesTitleLabel.Location = new Point(0, 0);
            multipleReferencesTitleLabel.Margin = new Padding(0, 0, 0, 20);
            multipleReferencesTitleLabel.Name = "multipleReferencesTitleLabel";
            multipleReferencesTitleLabel.Size = new Size(157, 21);
            multipleReferencesTitleLabel.Style = LabelStyle.SectionHeader;
            multipleReferencesTitleLabel.TabIndex = 3;
            multipleReferencesTitleLabel.Text = "Mehrfach-Nachweise";
            //
            //inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox
            //
            inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.AutoEllipsis = true;
            inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Location = new Point(15, 228);
            inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Margin = new Padding(15, 10, 10, 10);
            inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Name = "inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox";
            inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Size = new Size(881, 19);
            inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.TabIndex = 8;
            inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Text = "Bedingungen für \"vorherigen Titeleintrag\" gelten auch für Mehrfach-Nachweise";
            //
            //footnotesMultipleEntryLinePanel
            //
            footnotesMultipleEntryLinePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            footnotesMultipleEntryLinePanel.BackColor = Color.Gray;
            footnotesMultipleEntryLinePanel.Controls.Add(footnotesMultipleEntryTitleLabel);
            footnotesMultipleEntryLinePanel.Location = new Point(3, 651);
            footnotesMultipleEntryLinePanel.Name = "footnotesMultipleEntryLinePanel";
            footnotesMultipleEntryLinePanel.Padding = new Padding(10, 3, 0, 3);
            footnotesMultipleEntryLinePanel.Size = new Size(900, 21);
            footnotesMultipleEntryLinePanel.TabIndex = 10;
            //
            //footnotesMultipleEntryTitleLabel
            //
            footnotesMultipleEntryTitleLabel.Dock = DockStyle.Fill;
            footnotesMultipleEntryTitleLabel.ForeColor = Color.White;
            footnotesMultipleEntryTitleLabel.Location = new Point(10, 3);
            footnotesMultipleEntryTitleLabel.Margin = new Padding(10, 10, 0, 0);
            footnotesMultipleEntryTitleLabel.Name = "footnotesMultipleEntryTitleLabel";
            footnotesMultipleEntryTitleLabel.Size = new Size(71, 15);
            footnotesMultipleEntryTitleLabel.TabIndex = 9;
            footnotesMultipleEntryTitleLabel.Text = "In Fußnoten";
            //
            //inTextCitationsMultipleEntryLinePanel
            //
            inTextCitationsMultipleEntryLinePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            inTextCitationsMultipleEntryLinePanel.BackColor = Color.Gray;
            inTextCitationsMultipleEntryLinePanel.Controls.Add(inTextCitationsMultipleEntryTitleLabel);
        }
    }
}
