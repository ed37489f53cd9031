/*
 * Sets the layout, German captions and event handlers for the dialog's in-text multiple-citation
 * sort options and its main and sub index-number separator and range controls.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.WordAddIn;
using ZenlaNia.Controls;
using ZenlaNia.Logging;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    public partial class CitationStyleSettingsDialog : FormBase
    {
        /// <summary>
        /// Sets properties on controls already held in fields; several panels and both customize
        /// buttons start hidden or disabled, and the range-count spin editors accept 3 to 100.
        /// </summary>
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CitationStyleSettingsDialog));
            Infragistics.Win.Appearance groupBoxContentAreaAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance groupBoxHeaderAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton1 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton2 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            this.inTextCitationsMultipleEntryLinePanel.Location = new System.Drawing.Point(3, 44);
            this.inTextCitationsMultipleEntryLinePanel.Name = "inTextCitationsMultipleEntryLinePanel";
            this.inTextCitationsMultipleEntryLinePanel.Padding = new System.Windows.Forms.Padding(10, 3, 0, 3);
            this.inTextCitationsMultipleEntryLinePanel.Size = new System.Drawing.Size(900, 21);
            this.inTextCitationsMultipleEntryLinePanel.TabIndex = 4;
            // 
            // inTextCitationsMultipleEntryTitleLabel
            // 
            this.inTextCitationsMultipleEntryTitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inTextCitationsMultipleEntryTitleLabel.ForeColor = System.Drawing.Color.White;
            this.inTextCitationsMultipleEntryTitleLabel.Location = new System.Drawing.Point(10, 3);
            this.inTextCitationsMultipleEntryTitleLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.inTextCitationsMultipleEntryTitleLabel.Name = "inTextCitationsMultipleEntryTitleLabel";
            this.inTextCitationsMultipleEntryTitleLabel.Size = new System.Drawing.Size(45, 15);
            this.inTextCitationsMultipleEntryTitleLabel.TabIndex = 0;
            this.inTextCitationsMultipleEntryTitleLabel.Text = "Im Text";
            // 
            // inTextCitationsMultipleEntrySortGroupBox
            // 
            groupBoxContentAreaAppearance.BorderColor = System.Drawing.Color.FromArgb(176, 180, 176);
            this.inTextCitationsMultipleEntrySortGroupBox.ContentAreaAppearance = groupBoxContentAreaAppearance;
            this.inTextCitationsMultipleEntrySortGroupBox.Controls.Add(this.inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton);
            this.inTextCitationsMultipleEntrySortGroupBox.Controls.Add(this.inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton);
            this.inTextCitationsMultipleEntrySortGroupBox.Controls.Add(this.inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton);
            this.inTextCitationsMultipleEntrySortGroupBox.Controls.Add(this.inTextCitationsMultipleEntryCustomizeSortMacroButton);
            this.inTextCitationsMultipleEntrySortGroupBox.Controls.Add(this.inTextSortOptionCustomSortMacroRadioButton);
            this.inTextCitationsMultipleEntrySortGroupBox.Controls.Add(this.inTextSortOptionIndexInBibliographyRadioButton);
            this.inTextCitationsMultipleEntrySortGroupBox.Controls.Add(this.inTextCitationsMultipleEntrySortTree);
            this.inTextCitationsMultipleEntrySortGroupBox.Controls.Add(this.inTextSortOptionCustomRadioButton);
            this.inTextCitationsMultipleEntrySortGroupBox.Controls.Add(this.inTextCitationsMultipleEntryCustomizeSortButton);
            this.inTextCitationsMultipleEntrySortGroupBox.Controls.Add(this.inTextSortOptionOrderOfAppearanceRadioButton);
            this.inTextCitationsMultipleEntrySortGroupBox.Controls.Add(this.inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton);
            groupBoxHeaderAppearance.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.inTextCitationsMultipleEntrySortGroupBox.HeaderAppearance = groupBoxHeaderAppearance;
            this.inTextCitationsMultipleEntrySortGroupBox.Location = new System.Drawing.Point(10, 267);
            this.inTextCitationsMultipleEntrySortGroupBox.Margin = new System.Windows.Forms.Padding(10);
            this.inTextCitationsMultipleEntrySortGroupBox.Name = "inTextCitationsMultipleEntrySortGroupBox";
            this.inTextCitationsMultipleEntrySortGroupBox.Size = new System.Drawing.Size(379, 371);
            this.inTextCitationsMultipleEntrySortGroupBox.TabIndex = 9;
            this.inTextCitationsMultipleEntrySortGroupBox.Text = "Sortierung";
            // 
            // inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton
            // 
            this.inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.AutoSize = true;
            this.inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.Location = new System.Drawing.Point(10, 115);
            this.inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.Name = "inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton";
            this.inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.Size = new System.Drawing.Size(212, 19);
            this.inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.TabIndex = 4;
            this.inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.TabStop = true;
            this.inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.Text = "Erster Autor, Jahr (absteigend), Titel";
            this.inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.UseVisualStyleBackColor = true;
            // 
            // inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton
            // 
            this.inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.AutoSize = true;
            this.inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.Location = new System.Drawing.Point(10, 96);
            this.inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.Name = "inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton";
            this.inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.Size = new System.Drawing.Size(216, 19);
            this.inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.TabIndex = 3;
            this.inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.TabStop = true;
            this.inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.Text = "Erster Autor, Jahr (aufsteigend), Titel";
            this.inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.UseVisualStyleBackColor = true;
            // 
            // inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton
            // 
            this.inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.AutoSize = true;
            this.inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.Location = new System.Drawing.Point(10, 71);
            this.inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.Name = "inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton";
            this.inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.Size = new System.Drawing.Size(180, 19);
            this.inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.TabIndex = 2;
            this.inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.TabStop = true;
            this.inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.Text = "Autor, Jahr (absteigend), Titel";
            this.inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.UseVisualStyleBackColor = true;
            // 
            // inTextCitationsMultipleEntryCustomizeSortMacroButton
            // 
            this.inTextCitationsMultipleEntryCustomizeSortMacroButton.Enabled = false;
            this.inTextCitationsMultipleEntryCustomizeSortMacroButton.Location = new System.Drawing.Point(25, 333);
            this.inTextCitationsMultipleEntryCustomizeSortMacroButton.Name = "inTextCitationsMultipleEntryCustomizeSortMacroButton";
            this.inTextCitationsMultipleEntryCustomizeSortMacroButton.Size = new System.Drawing.Size(201, 23);
            this.inTextCitationsMultipleEntryCustomizeSortMacroButton.TabIndex = 8;
            this.inTextCitationsMultipleEntryCustomizeSortMacroButton.Text = "Programmieren...";
            this.inTextCitationsMultipleEntryCustomizeSortMacroButton.Click += new System.EventHandler(this.customizeSortMacroButton_Click);
            // 
            // inTextSortOptionCustomSortMacroRadioButton
            // 
            this.inTextSortOptionCustomSortMacroRadioButton.AutoSize = true;
            this.inTextSortOptionCustomSortMacroRadioButton.Location = new System.Drawing.Point(9, 307);
            this.inTextSortOptionCustomSortMacroRadioButton.Name = "inTextSortOptionCustomSortMacroRadioButton";
            this.inTextSortOptionCustomSortMacroRadioButton.Size = new System.Drawing.Size(128, 19);
            this.inTextSortOptionCustomSortMacroRadioButton.TabIndex = 7;
            this.inTextSortOptionCustomSortMacroRadioButton.TabStop = true;
            this.inTextSortOptionCustomSortMacroRadioButton.Text = "Spezielle Sortierung";
            this.inTextSortOptionCustomSortMacroRadioButton.UseVisualStyleBackColor = true;
            // 
            // inTextSortOptionIndexInBibliographyRadioButton
            // 
            this.inTextSortOptionIndexInBibliographyRadioButton.AutoSize = true;
            this.inTextSortOptionIndexInBibliographyRadioButton.Location = new System.Drawing.Point(10, 148);
            this.inTextSortOptionIndexInBibliographyRadioButton.Name = "inTextSortOptionIndexInBibliographyRadioButton";
            this.inTextSortOptionIndexInBibliographyRadioButton.Size = new System.Drawing.Size(210, 19);
            this.inTextSortOptionIndexInBibliographyRadioButton.TabIndex = 5;
            this.inTextSortOptionIndexInBibliographyRadioButton.TabStop = true;
            this.inTextSortOptionIndexInBibliographyRadioButton.Text = "Reihenfolge im Literaturverzeichnis";
            this.inTextSortOptionIndexInBibliographyRadioButton.UseVisualStyleBackColor = true;
            // 
            // inTextCitationsMultipleEntrySortTree
            // 
            this.inTextCitationsMultipleEntrySortTree.ExpansionIndicatorImageCollapsed = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosed;
            this.inTextCitationsMultipleEntrySortTree.ExpansionIndicatorImageCollapsedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosedHover;
            this.inTextCitationsMultipleEntrySortTree.ExpansionIndicatorImageExpanded = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpen;
            this.inTextCitationsMultipleEntrySortTree.ExpansionIndicatorImageExpandedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpenHover;
            this.inTextCitationsMultipleEntrySortTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
            this.inTextCitationsMultipleEntrySortTree.Location = new System.Drawing.Point(10, 206);
            this.inTextCitationsMultipleEntrySortTree.Name = "inTextCitationsMultipleEntrySortTree";
            var sortTreeOverride = new Override();
            sortTreeOverride.SelectionType = Infragistics.Win.UltraWinTree.SelectType.ExtendedAutoDrag;
            this.inTextCitationsMultipleEntrySortTree.Override = sortTreeOverride;
            this.inTextCitationsMultipleEntrySortTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToLastItem;
            this.inTextCitationsMultipleEntrySortTree.SettingsKey = "CitationStyleSettingsDialog.inTextCitationsMultipleEntrySortTree";
            this.inTextCitationsMultipleEntrySortTree.ShowLines = false;
            this.inTextCitationsMultipleEntrySortTree.ShowRootLines = false;
            this.inTextCitationsMultipleEntrySortTree.Size = new System.Drawing.Size(358, 85);
            this.inTextCitationsMultipleEntrySortTree.TabIndex = 9;
            this.inTextCitationsMultipleEntrySortTree.DoubleClick += new System.EventHandler(this.sortTree_DoubleClick);
            // 
            // inTextSortOptionCustomRadioButton
            // 
            this.inTextSortOptionCustomRadioButton.AutoSize = true;
            this.inTextSortOptionCustomRadioButton.Location = new System.Drawing.Point(10, 179);
            this.inTextSortOptionCustomRadioButton.Name = "inTextSortOptionCustomRadioButton";
            this.inTextSortOptionCustomRadioButton.Size = new System.Drawing.Size(118, 19);
            this.inTextSortOptionCustomRadioButton.TabIndex = 6;
            this.inTextSortOptionCustomRadioButton.TabStop = true;
            this.inTextSortOptionCustomRadioButton.Text = "Benutzerdefiniert:";
            this.inTextSortOptionCustomRadioButton.UseVisualStyleBackColor = true;
            // 
            // inTextCitationsMultipleEntryCustomizeSortButton
            // 
            this.inTextCitationsMultipleEntryCustomizeSortButton.Enabled = false;
            this.inTextCitationsMultipleEntryCustomizeSortButton.Location = new System.Drawing.Point(269, 177);
            this.inTextCitationsMultipleEntryCustomizeSortButton.Name = "inTextCitationsMultipleEntryCustomizeSortButton";
            this.inTextCitationsMultipleEntryCustomizeSortButton.Size = new System.Drawing.Size(99, 23);
            this.inTextCitationsMultipleEntryCustomizeSortButton.TabIndex = 10;
            this.inTextCitationsMultipleEntryCustomizeSortButton.Text = "Anpassen...";
            this.inTextCitationsMultipleEntryCustomizeSortButton.Click += new System.EventHandler(this.customizeSortButton_Click);
            // 
            // inTextSortOptionOrderOfAppearanceRadioButton
            // 
            this.inTextSortOptionOrderOfAppearanceRadioButton.AutoSize = true;
            this.inTextSortOptionOrderOfAppearanceRadioButton.Location = new System.Drawing.Point(10, 25);
            this.inTextSortOptionOrderOfAppearanceRadioButton.Name = "inTextSortOptionOrderOfAppearanceRadioButton";
            this.inTextSortOptionOrderOfAppearanceRadioButton.Size = new System.Drawing.Size(159, 19);
            this.inTextSortOptionOrderOfAppearanceRadioButton.TabIndex = 0;
            this.inTextSortOptionOrderOfAppearanceRadioButton.TabStop = true;
            this.inTextSortOptionOrderOfAppearanceRadioButton.Text = "Reihenfolge der Zitierung";
            this.inTextSortOptionOrderOfAppearanceRadioButton.UseVisualStyleBackColor = true;
            // 
            // inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton
            // 
            this.inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.AutoSize = true;
            this.inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.Location = new System.Drawing.Point(10, 52);
            this.inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.Name = "inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton";
            this.inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.Size = new System.Drawing.Size(184, 19);
            this.inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.TabIndex = 1;
            this.inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.TabStop = true;
            this.inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.Text = "Autor, Jahr (aufsteigend), Titel";
            this.inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.UseVisualStyleBackColor = true;
            // 
            // indexNumberDefinitionInTextLabel
            // 
            this.indexNumberDefinitionInTextLabel.AutoSize = false;
            this.indexNumberDefinitionInTextLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indexNumberDefinitionInTextLabel.Location = new System.Drawing.Point(0, 1265);
            this.indexNumberDefinitionInTextLabel.Margin = new System.Windows.Forms.Padding(0, 10, 10, 10);
            this.indexNumberDefinitionInTextLabel.Name = "indexNumberDefinitionInTextLabel";
            this.indexNumberDefinitionInTextLabel.Size = new System.Drawing.Size(896, 42);
            this.indexNumberDefinitionInTextLabel.TabIndex = 19;
            this.indexNumberDefinitionInTextLabel.Text = resources.GetString("indexNumberDefinitionInTextLabel.Text");
            // 
            // mainIndexNumbersInMultipleCitationsPanel
            // 
            this.mainIndexNumbersInMultipleCitationsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainIndexNumbersInMultipleCitationsPanel.BackColor = System.Drawing.Color.Gray;
            this.mainIndexNumbersInMultipleCitationsPanel.Controls.Add(this.mainIndexNumbersInMultipleCitationsLabel);
            this.mainIndexNumbersInMultipleCitationsPanel.Location = new System.Drawing.Point(3, 1320);
            this.mainIndexNumbersInMultipleCitationsPanel.Name = "mainIndexNumbersInMultipleCitationsPanel";
            this.mainIndexNumbersInMultipleCitationsPanel.Padding = new System.Windows.Forms.Padding(10, 3, 0, 3);
            this.mainIndexNumbersInMultipleCitationsPanel.Size = new System.Drawing.Size(900, 21);
            this.mainIndexNumbersInMultipleCitationsPanel.TabIndex = 122;
            // 
            // mainIndexNumbersInMultipleCitationsLabel
            // 
            this.mainIndexNumbersInMultipleCitationsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainIndexNumbersInMultipleCitationsLabel.ForeColor = System.Drawing.Color.White;
            this.mainIndexNumbersInMultipleCitationsLabel.Location = new System.Drawing.Point(10, 3);
            this.mainIndexNumbersInMultipleCitationsLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.mainIndexNumbersInMultipleCitationsLabel.Name = "mainIndexNumbersInMultipleCitationsLabel";
            this.mainIndexNumbersInMultipleCitationsLabel.Size = new System.Drawing.Size(143, 15);
            this.mainIndexNumbersInMultipleCitationsLabel.TabIndex = 0;
            this.mainIndexNumbersInMultipleCitationsLabel.Text = "Haupt-Referenznummern";
            // 
            // mainIndexNumbersInMultipleCitationsSeparatorPanel
            // 
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.AutoSize = true;
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.Controls.Add(this.multipleEntryMainIndexSeparatorDisplayLabel);
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.Controls.Add(this.multipleEntryMainIndexSeparatorFontStyleEditor);
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.Controls.Add(this.inTextMultipleCitationsMainIndexSeparatorLabel);
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.Controls.Add(this.multipleEntryMainIndexSeparatorEditor);
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.Location = new System.Drawing.Point(10, 1354);
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.Margin = new System.Windows.Forms.Padding(10);
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.Name = "mainIndexNumbersInMultipleCitationsSeparatorPanel";
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.Size = new System.Drawing.Size(635, 21);
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.TabIndex = 113;
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.Visible = false;
            // 
            // multipleEntryMainIndexSeparatorDisplayLabel
            // 
            this.multipleEntryMainIndexSeparatorDisplayLabel.AutoSize = false;
            this.multipleEntryMainIndexSeparatorDisplayLabel.Location = new System.Drawing.Point(515, 2);
            this.multipleEntryMainIndexSeparatorDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
            this.multipleEntryMainIndexSeparatorDisplayLabel.Name = "multipleEntryMainIndexSeparatorDisplayLabel";
            this.multipleEntryMainIndexSeparatorDisplayLabel.Size = new System.Drawing.Size(120, 15);
            this.multipleEntryMainIndexSeparatorDisplayLabel.TabIndex = 48;
            this.multipleEntryMainIndexSeparatorDisplayLabel.Text = "Trenner";
            // 
            // multipleEntryMainIndexSeparatorFontStyleEditor
            // 
            this.multipleEntryMainIndexSeparatorFontStyleEditor.AllowContextMenu = false;
            this.multipleEntryMainIndexSeparatorFontStyleEditor.AllowCut = false;
            this.multipleEntryMainIndexSeparatorFontStyleEditor.AllowPaste = false;
            this.multipleEntryMainIndexSeparatorFontStyleEditor.AllowUndo = false;
            this.multipleEntryMainIndexSeparatorFontStyleEditor.AllowZoom = false;
            this.multipleEntryMainIndexSeparatorFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.multipleEntryMainIndexSeparatorFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomForm;
            this.multipleEntryMainIndexSeparatorFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
            this.multipleEntryMainIndexSeparatorFontStyleEditor.Location = new System.Drawing.Point(284, 0);
            this.multipleEntryMainIndexSeparatorFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.multipleEntryMainIndexSeparatorFontStyleEditor.Name = "multipleEntryMainIndexSeparatorFontStyleEditor";
            this.multipleEntryMainIndexSeparatorFontStyleEditor.ReadOnly = true;
            this.multipleEntryMainIndexSeparatorFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelect;
            this.multipleEntryMainIndexSeparatorFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.multipleEntryMainIndexSeparatorFontStyleEditor.TabIndex = 14;
            this.multipleEntryMainIndexSeparatorFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.multipleEntryMainIndexSeparatorFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // inTextMultipleCitationsMainIndexSeparatorLabel
            // 
            this.inTextMultipleCitationsMainIndexSeparatorLabel.Location = new System.Drawing.Point(0, 2);
            this.inTextMultipleCitationsMainIndexSeparatorLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.inTextMultipleCitationsMainIndexSeparatorLabel.Name = "inTextMultipleCitationsMainIndexSeparatorLabel";
            this.inTextMultipleCitationsMainIndexSeparatorLabel.Size = new System.Drawing.Size(211, 15);
            this.inTextMultipleCitationsMainIndexSeparatorLabel.TabIndex = 5;
            this.inTextMultipleCitationsMainIndexSeparatorLabel.Text = "Haupt-Referenznummern trennen mit:";
            // 
            // multipleEntryMainIndexSeparatorEditor
            // 
            this.multipleEntryMainIndexSeparatorEditor.Location = new System.Drawing.Point(235, 0);
            this.multipleEntryMainIndexSeparatorEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.multipleEntryMainIndexSeparatorEditor.Name = "multipleEntryMainIndexSeparatorEditor";
            this.multipleEntryMainIndexSeparatorEditor.Size = new System.Drawing.Size(50, 21);
            this.multipleEntryMainIndexSeparatorEditor.TabIndex = 6;
            this.multipleEntryMainIndexSeparatorEditor.TextChanged += new System.EventHandler(this.MakeReadable);
            // 
            // rangifyMainIndexNumbersInMultipleCitationPanel
            // 
            this.rangifyMainIndexNumbersInMultipleCitationPanel.AutoSize = true;
            this.rangifyMainIndexNumbersInMultipleCitationPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifyMainIndexNumbersRangeCharactersDisplayLabel);
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor);
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor);
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifyMainIndexNumbersInMultipleCitationCheckBox);
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifyMainIndexNumbersRangeCharactersEditor);
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifyMainIndexNunbersRangeCharactersLabel);
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel);
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifyMainIndexNumbersExampleLabel);
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Location = new System.Drawing.Point(10, 1395);
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Margin = new System.Windows.Forms.Padding(10);
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Name = "rangifyMainIndexNumbersInMultipleCitationPanel";
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Size = new System.Drawing.Size(635, 67);
            this.rangifyMainIndexNumbersInMultipleCitationPanel.TabIndex = 114;
            this.rangifyMainIndexNumbersInMultipleCitationPanel.Visible = false;
            // 
            // rangifyMainIndexNumbersRangeCharactersDisplayLabel
            // 
            this.rangifyMainIndexNumbersRangeCharactersDisplayLabel.AutoSize = false;
            this.rangifyMainIndexNumbersRangeCharactersDisplayLabel.Location = new System.Drawing.Point(515, 48);
            this.rangifyMainIndexNumbersRangeCharactersDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
            this.rangifyMainIndexNumbersRangeCharactersDisplayLabel.Name = "rangifyMainIndexNumbersRangeCharactersDisplayLabel";
            this.rangifyMainIndexNumbersRangeCharactersDisplayLabel.Size = new System.Drawing.Size(120, 15);
            this.rangifyMainIndexNumbersRangeCharactersDisplayLabel.TabIndex = 108;
            this.rangifyMainIndexNumbersRangeCharactersDisplayLabel.Text = "Trenner";
            // 
            // rangifyMainIndexNumbersMinConsecutiveNumbersEditor
            // 
            appearance1.TextHAlignAsString = "Right";
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.Appearance = appearance1;
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.ButtonsRight.Add(spinEditorButton1);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.DefaultMeasurementUnitType = ZenlaNia.MeasurementUnitType.None;
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.IncrementBy = 1F;
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.Location = new System.Drawing.Point(235, 24);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.MaxValue = 100F;
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.MinValue = 3F;
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.Name = "rangifyMainIndexNumbersMinConsecutiveNumbersEditor";
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.Size = new System.Drawing.Size(65, 23);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.TabIndex = 59;
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.ValueChanged += new System.EventHandler(this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor_ValueChanged);
            // 
            // rangifyMainIndexNumbersRangeCharactersFontStyleEditor
            // 
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.AllowContextMenu = false;
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.AllowCut = false;
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.AllowPaste = false;
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.AllowUndo = false;
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.AllowZoom = false;
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomForm;
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.Location = new System.Drawing.Point(284, 46);
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.Name = "rangifyMainIndexNumbersRangeCharactersFontStyleEditor";
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.ReadOnly = true;
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelect;
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.TabIndex = 13;
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // rangifyMainIndexNumbersInMultipleCitationCheckBox
            // 
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.AutoSize = true;
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.Location = new System.Drawing.Point(0, 0);
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.Name = "rangifyMainIndexNumbersInMultipleCitationCheckBox";
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.Size = new System.Drawing.Size(475, 19);
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.TabIndex = 7;
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.Text = "Aufeinanderfolgende Haupt-Referenznummern wenn möglich als Bereiche angeben*";
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.CheckedChanged += new System.EventHandler(this.rangifyMainIndexNumbersInMultipleCitationCheckBox_CheckedChanged);
            // 
            // rangifyMainIndexNumbersRangeCharactersEditor
            // 
            this.rangifyMainIndexNumbersRangeCharactersEditor.Location = new System.Drawing.Point(235, 46);
            this.rangifyMainIndexNumbersRangeCharactersEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.rangifyMainIndexNumbersRangeCharactersEditor.Name = "rangifyMainIndexNumbersRangeCharactersEditor";
            this.rangifyMainIndexNumbersRangeCharactersEditor.Size = new System.Drawing.Size(50, 21);
            this.rangifyMainIndexNumbersRangeCharactersEditor.TabIndex = 11;
            this.rangifyMainIndexNumbersRangeCharactersEditor.TextChanged += new System.EventHandler(this.MakeReadable);
            // 
            // rangifyMainIndexNunbersRangeCharactersLabel
            // 
            this.rangifyMainIndexNunbersRangeCharactersLabel.Location = new System.Drawing.Point(17, 52);
            this.rangifyMainIndexNunbersRangeCharactersLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.rangifyMainIndexNunbersRangeCharactersLabel.Name = "rangifyMainIndexNunbersRangeCharactersLabel";
            this.rangifyMainIndexNunbersRangeCharactersLabel.Size = new System.Drawing.Size(136, 15);
            this.rangifyMainIndexNunbersRangeCharactersLabel.TabIndex = 10;
            this.rangifyMainIndexNunbersRangeCharactersLabel.Text = "Zeichen für \"von ... bis\": ";
            // 
            // rangifyMainIndexNumbersMinConsecutiveNumbersLabel
            // 
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel.Location = new System.Drawing.Point(17, 28);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel.Name = "rangifyMainIndexNumbersMinConsecutiveNumbersLabel";
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel.Size = new System.Drawing.Size(122, 15);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel.TabIndex = 8;
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel.Text = "Ab Anzahl Nummern:";
            // 
            // rangifyMainIndexNumbersExampleLabel
            // 
            this.rangifyMainIndexNumbersExampleLabel.Location = new System.Drawing.Point(332, 29);
            this.rangifyMainIndexNumbersExampleLabel.Name = "rangifyMainIndexNumbersExampleLabel";
            this.rangifyMainIndexNumbersExampleLabel.Size = new System.Drawing.Size(135, 15);
            this.rangifyMainIndexNumbersExampleLabel.TabIndex = 12;
            this.rangifyMainIndexNumbersExampleLabel.Text = "[1, 2, 5, 6, 7, 9, 10, 11, 12]";
            // 
            // subIndexNumbersInMultipleCitationsPanel
            // 
            this.subIndexNumbersInMultipleCitationsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subIndexNumbersInMultipleCitationsPanel.BackColor = System.Drawing.Color.Gray;
            this.subIndexNumbersInMultipleCitationsPanel.Controls.Add(this.subIndexNumbersInMultipleCitationsLabel);
            this.subIndexNumbersInMultipleCitationsPanel.Location = new System.Drawing.Point(3, 1475);
            this.subIndexNumbersInMultipleCitationsPanel.Name = "subIndexNumbersInMultipleCitationsPanel";
            this.subIndexNumbersInMultipleCitationsPanel.Padding = new System.Windows.Forms.Padding(10, 3, 0, 3);
            this.subIndexNumbersInMultipleCitationsPanel.Size = new System.Drawing.Size(900, 21);
            this.subIndexNumbersInMultipleCitationsPanel.TabIndex = 121;
            this.subIndexNumbersInMultipleCitationsPanel.Visible = false;
            // 
            // subIndexNumbersInMultipleCitationsLabel
            // 
            this.subIndexNumbersInMultipleCitationsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.subIndexNumbersInMultipleCitationsLabel.ForeColor = System.Drawing.Color.White;
            this.subIndexNumbersInMultipleCitationsLabel.Location = new System.Drawing.Point(10, 3);
            this.subIndexNumbersInMultipleCitationsLabel.Name = "subIndexNumbersInMultipleCitationsLabel";
            this.subIndexNumbersInMultipleCitationsLabel.Size = new System.Drawing.Size(139, 15);
            this.subIndexNumbersInMultipleCitationsLabel.TabIndex = 0;
            this.subIndexNumbersInMultipleCitationsLabel.Text = "Unter-Referenznummern";
            // 
            // subIndexNumbersInMultipleCitationsSeparatorPanel
            // 
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.AutoSize = true;
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.Controls.Add(this.multipleEntrySubIndexSeparatorDisplayLabel);
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.Controls.Add(this.multipleEntrySubIndexSeparatorFontStyleEditor);
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.Controls.Add(this.inTextMultipleCitationsSubIndexSeparatorLabel);
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.Controls.Add(this.multipleEntrySubIndexSeparatorEditor);
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.Location = new System.Drawing.Point(10, 1509);
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.Margin = new System.Windows.Forms.Padding(10);
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.Name = "subIndexNumbersInMultipleCitationsSeparatorPanel";
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.Size = new System.Drawing.Size(635, 21);
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.TabIndex = 116;
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.Visible = false;
            // 
            // multipleEntrySubIndexSeparatorDisplayLabel
            // 
            this.multipleEntrySubIndexSeparatorDisplayLabel.AutoSize = false;
            this.multipleEntrySubIndexSeparatorDisplayLabel.Location = new System.Drawing.Point(515, 2);
            this.multipleEntrySubIndexSeparatorDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
            this.multipleEntrySubIndexSeparatorDisplayLabel.Name = "multipleEntrySubIndexSeparatorDisplayLabel";
            this.multipleEntrySubIndexSeparatorDisplayLabel.Size = new System.Drawing.Size(120, 15);
            this.multipleEntrySubIndexSeparatorDisplayLabel.TabIndex = 49;
            this.multipleEntrySubIndexSeparatorDisplayLabel.Text = "Trenner";
            // 
            // multipleEntrySubIndexSeparatorFontStyleEditor
            // 
            this.multipleEntrySubIndexSeparatorFontStyleEditor.AllowContextMenu = false;
            this.multipleEntrySubIndexSeparatorFontStyleEditor.AllowCut = false;
            this.multipleEntrySubIndexSeparatorFontStyleEditor.AllowPaste = false;
            this.multipleEntrySubIndexSeparatorFontStyleEditor.AllowUndo = false;
            this.multipleEntrySubIndexSeparatorFontStyleEditor.AllowZoom = false;
            this.multipleEntrySubIndexSeparatorFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.multipleEntrySubIndexSeparatorFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomForm;
            this.multipleEntrySubIndexSeparatorFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
            this.multipleEntrySubIndexSeparatorFontStyleEditor.Location = new System.Drawing.Point(284, 0);
            this.multipleEntrySubIndexSeparatorFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.multipleEntrySubIndexSeparatorFontStyleEditor.Name = "multipleEntrySubIndexSeparatorFontStyleEditor";
            this.multipleEntrySubIndexSeparatorFontStyleEditor.ReadOnly = true;
            this.multipleEntrySubIndexSeparatorFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelect;
            this.multipleEntrySubIndexSeparatorFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.multipleEntrySubIndexSeparatorFontStyleEditor.TabIndex = 15;
            this.multipleEntrySubIndexSeparatorFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.multipleEntrySubIndexSeparatorFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // inTextMultipleCitationsSubIndexSeparatorLabel
            // 
            this.inTextMultipleCitationsSubIndexSeparatorLabel.Location = new System.Drawing.Point(0, 2);
            this.inTextMultipleCitationsSubIndexSeparatorLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.inTextMultipleCitationsSubIndexSeparatorLabel.Name = "inTextMultipleCitationsSubIndexSeparatorLabel";
            this.inTextMultipleCitationsSubIndexSeparatorLabel.Size = new System.Drawing.Size(207, 15);
            this.inTextMultipleCitationsSubIndexSeparatorLabel.TabIndex = 13;
            this.inTextMultipleCitationsSubIndexSeparatorLabel.Text = "Unter-Referenznummern trennen mit:";
            // 
            // multipleEntrySubIndexSeparatorEditor
            // 
            this.multipleEntrySubIndexSeparatorEditor.Location = new System.Drawing.Point(235, 0);
            this.multipleEntrySubIndexSeparatorEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.multipleEntrySubIndexSeparatorEditor.Name = "multipleEntrySubIndexSeparatorEditor";
            this.multipleEntrySubIndexSeparatorEditor.Size = new System.Drawing.Size(50, 21);
            this.multipleEntrySubIndexSeparatorEditor.TabIndex = 14;
            this.multipleEntrySubIndexSeparatorEditor.TextChanged += new System.EventHandler(this.MakeReadable);
            // 
            // rangifySubIndexNumbersInMultipleCitationPanel
            // 
            this.rangifySubIndexNumbersInMultipleCitationPanel.AutoSize = true;
            this.rangifySubIndexNumbersInMultipleCitationPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.rangifySubIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifySubIndexNumbersRangeCharactersDisplayLabel);
            this.rangifySubIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifySubIndexNumbersMinConsecutiveNumbersEditor);
            this.rangifySubIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifySubIndexNumbersRangeCharactersFontStyleEditor);
            this.rangifySubIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifySubIndexNumbersInMultipleCitationCheckBox);
            this.rangifySubIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifySubIndexNumbersRangeCharactersEditor);
            this.rangifySubIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifySubIndexNunbersRangeCharactersLabel);
            this.rangifySubIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifySubIndexNumbersExampleLabel);
            this.rangifySubIndexNumbersInMultipleCitationPanel.Controls.Add(this.rangifySubIndexNumbersMinConsecutiveNumbersLabel);
            this.rangifySubIndexNumbersInMultipleCitationPanel.Location = new System.Drawing.Point(10, 1550);
            this.rangifySubIndexNumbersInMultipleCitationPanel.Margin = new System.Windows.Forms.Padding(10);
            this.rangifySubIndexNumbersInMultipleCitationPanel.Name = "rangifySubIndexNumbersInMultipleCitationPanel";
            this.rangifySubIndexNumbersInMultipleCitationPanel.Size = new System.Drawing.Size(635, 67);
            this.rangifySubIndexNumbersInMultipleCitationPanel.TabIndex = 117;
            this.rangifySubIndexNumbersInMultipleCitationPanel.Visible = false;
            // 
            // rangifySubIndexNumbersRangeCharactersDisplayLabel
            // 
            this.rangifySubIndexNumbersRangeCharactersDisplayLabel.AutoSize = false;
            this.rangifySubIndexNumbersRangeCharactersDisplayLabel.Location = new System.Drawing.Point(515, 48);
            this.rangifySubIndexNumbersRangeCharactersDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
            this.rangifySubIndexNumbersRangeCharactersDisplayLabel.Name = "rangifySubIndexNumbersRangeCharactersDisplayLabel";
            this.rangifySubIndexNumbersRangeCharactersDisplayLabel.Size = new System.Drawing.Size(120, 15);
            this.rangifySubIndexNumbersRangeCharactersDisplayLabel.TabIndex = 107;
            this.rangifySubIndexNumbersRangeCharactersDisplayLabel.Text = "Trenner";
            // 
            // rangifySubIndexNumbersMinConsecutiveNumbersEditor
            // 
            appearance2.TextHAlignAsString = "Right";
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.Appearance = appearance2;
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.ButtonsRight.Add(spinEditorButton2);
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.DefaultMeasurementUnitType = ZenlaNia.MeasurementUnitType.None;
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.IncrementBy = 1F;
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.Location = new System.Drawing.Point(235, 24);
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.MaxValue = 100F;
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.MinValue = 3F;
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.Name = "rangifySubIndexNumbersMinConsecutiveNumbersEditor";
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.Size = new System.Drawing.Size(65, 23);
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.TabIndex = 106;
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.ValueChanged += new System.EventHandler(this.rangifySubIndexNumbersMinConsecutiveNumbersEditor_ValueChanged);
            // 
            // rangifySubIndexNumbersRangeCharactersFontStyleEditor
            // 
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.AllowContextMenu = false;
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.AllowCut = false;
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.AllowPaste = false;
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.AllowUndo = false;
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.AllowZoom = false;
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomForm;
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.Location = new System.Drawing.Point(284, 46);
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.Name = "rangifySubIndexNumbersRangeCharactersFontStyleEditor";
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.ReadOnly = true;
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelect;
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.TabIndex = 105;
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // rangifySubIndexNumbersInMultipleCitationCheckBox
            // 
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.AutoSize = true;
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.Location = new System.Drawing.Point(0, 0);
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.Name = "rangifySubIndexNumbersInMultipleCitationCheckBox";
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.Size = new System.Drawing.Size(471, 19);
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.TabIndex = 15;
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.Text = "Aufeinanderfolgende Unter-Referenznummern wenn möglich als Bereiche angeben*";
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.CheckedChanged += new System.EventHandler(this.rangifySubIndexNumbersInMultipleCitationCheckBox_CheckedChanged);
            // 
            // rangifySubIndexNumbersRangeCharactersEditor
            // 
            this.rangifySubIndexNumbersRangeCharactersEditor.Location = new System.Drawing.Point(235, 46);
            this.rangifySubIndexNumbersRangeCharactersEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.rangifySubIndexNumbersRangeCharactersEditor.Name = "rangifySubIndexNumbersRangeCharactersEditor";
            this.rangifySubIndexNumbersRangeCharactersEditor.Size = new System.Drawing.Size(50, 21);
            this.rangifySubIndexNumbersRangeCharactersEditor.TabIndex = 19;
            this.rangifySubIndexNumbersRangeCharactersEditor.TextChanged += new System.EventHandler(this.MakeReadable);
            // 
            // rangifySubIndexNunbersRangeCharactersLabel
            // 
            this.rangifySubIndexNunbersRangeCharactersLabel.Location = new System.Drawing.Point(17, 52);
            this.rangifySubIndexNunbersRangeCharactersLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.rangifySubIndexNunbersRangeCharactersLabel.Name = "rangifySubIndexNunbersRangeCharactersLabel";
            this.rangifySubIndexNunbersRangeCharactersLabel.Size = new System.Drawing.Size(136, 15);
            this.rangifySubIndexNunbersRangeCharactersLabel.TabIndex = 18;
            this.rangifySubIndexNunbersRangeCharactersLabel.Text = "Zeichen für \"von ... bis\": ";
            // 
            // rangifySubIndexNumbersExampleLabel
            // 
            this.rangifySubIndexNumbersExampleLabel.Location = new System.Drawing.Point(332, 28);
            this.rangifySubIndexNumbersExampleLabel.Name = "rangifySubIndexNumbersExampleLabel";
            this.rangifySubIndexNumbersExampleLabel.Size = new System.Drawing.Size(176, 15);
            this.rangifySubIndexNumbersExampleLabel.TabIndex = 104;
            this.rangifySubIndexNumbersExampleLabel.Text = "[1a, 1b, 2b, 2c, 2d, 3a, 3b, 3c, 3d]";
            // 
            // rangifySubIndexNumbersMinConsecutiveNumbersLabel
            // 
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel.Location = new System.Drawing.Point(17, 28);
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel.Name = "rangifySubIndexNumbersMinConsecutiveNumbersLabel";
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel.Size = new System.Drawing.Size(122, 15);
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel.TabIndex = 16;
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel.Text = "Ab Anzahl Nummern:";
            // 
            // showMainIndexNumbersOptionsPanel
            // 
            this.showMainIndexNumbersOptionsPanel.AutoSize = true;
            this.showMainIndexNumbersOptionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.showMainIndexNumbersOptionsPanel.Controls.Add(this.showMainIndexNumbersOptionsLabel);
            this.showMainIndexNumbersOptionsPanel.Controls.Add(this.showMainIndexNumbersOptionsEditor);
            this.showMainIndexNumbersOptionsPanel.Location = new System.Drawing.Point(10, 1637);
            this.showMainIndexNumbersOptionsPanel.Margin = new System.Windows.Forms.Padding(10);
            this.showMainIndexNumbersOptionsPanel.Name = "showMainIndexNumbersOptionsPanel";
            this.showMainIndexNumbersOptionsPanel.Size = new System.Drawing.Size(711, 21);
            this.showMainIndexNumbersOptionsPanel.TabIndex = 118;
            this.showMainIndexNumbersOptionsPanel.Visible = false;
            // 
            // showMainIndexNumbersOptionsLabel
            // 
            this.showMainIndexNumbersOptionsLabel.Location = new System.Drawing.Point(0, 0);
            this.showMainIndexNumbersOptionsLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.showMainIndexNumbersOptionsLabel.Name = "showMainIndexNumbersOptionsLabel";
            this.showMainIndexNumbersOptionsLabel.Size = new System.Drawing.Size(212, 15);
            this.showMainIndexNumbersOptionsLabel.TabIndex = 20;
            this.showMainIndexNumbersOptionsLabel.Text = "Nennung der Haupt-Referenznummer:";
            // 
            // showMainIndexNumbersOptionsEditor
            // 
            this.showMainIndexNumbersOptionsEditor.AllowContextMenu = false;
            this.showMainIndexNumbersOptionsEditor.AllowCut = false;
            this.showMainIndexNumbersOptionsEditor.AllowPaste = false;
            this.showMainIndexNumbersOptionsEditor.AllowUndo = false;
            this.showMainIndexNumbersOptionsEditor.AllowZoom = false;
            this.showMainIndexNumbersOptionsEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.showMainIndexNumbersOptionsEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.ListBox;
            this.showMainIndexNumbersOptionsEditor.ForeColor = System.Drawing.Color.Gray;
            this.showMainIndexNumbersOptionsEditor.Location = new System.Drawing.Point(235, 0);
            this.showMainIndexNumbersOptionsEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.showMainIndexNumbersOptionsEditor.Name = "showMainIndexNumbersOptionsEditor";
            this.showMainIndexNumbersOptionsEditor.ReadOnly = true;
            this.showMainIndexNumbersOptionsEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelect;
            this.showMainIndexNumbersOptionsEditor.Size = new System.Drawing.Size(476, 21);
            this.showMainIndexNumbersOptionsEditor.TabIndex = 21;
            // 
            // rangifyIndexNumbersDisclaimerLabel
            // 
            this.rangifyIndexNumbersDisclaimerLabel.Location = new System.Drawing.Point(10, 1732);
            this.rangifyIndexNumbersDisclaimerLabel.Margin = new System.Windows.Forms.Padding(10, 25, 10, 10);
            this.rangifyIndexNumbersDisclaimerLabel.Name = "rangifyIndexNumbersDisclaimerLabel";
            this.rangifyIndexNumbersDisclaimerLabel.Size = new System.Drawing.Size(749, 15);
            this.rangifyIndexNumbersDisclaimerLabel.TabIndex = 119;
            this.rangifyIndexNumbersDisclaimerLabel.Text = "* Eine Bereichsangabe ist nicht möglich, wenn ein einzelner Nachweis weitere Feld" +
    "er enthält oder am Platzhalter mit Präfix/Suffix versehen ist.";
            this.rangifyIndexNumbersDisclaimerLabel.Visible = false;
            // 
            // multipleReferencesIndexNumbersMiscellaneousPanel
            // 
            this.multipleReferencesIndexNumbersMiscellaneousPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.multipleReferencesIndexNumbersMiscellaneousPanel.BackColor = System.Drawing.Color.Gray;
            this.multipleReferencesIndexNumbersMiscellaneousPanel.Controls.Add(this.multipleReferencesIndexNumbersMiscellaneousLabel);
            this.multipleReferencesIndexNumbersMiscellaneousPanel.Location = new System.Drawing.Point(3, 1760);
            this.multipleReferencesIndexNumbersMiscellaneousPanel.Name = "multipleReferencesIndexNumbersMiscellaneousPanel";
            this.multipleReferencesIndexNumbersMiscellaneousPanel.Padding = new System.Windows.Forms.Padding(10, 3, 0, 3);
            this.multipleReferencesIndexNumbersMiscellaneousPanel.Size = new System.Drawing.Size(900, 21);
            this.multipleReferencesIndexNumbersMiscellaneousPanel.TabIndex = 123;
            // 
            // multipleReferencesIndexNumbersMiscellaneousLabel
            // 
            this.multipleReferencesIndexNumbersMiscellaneousLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.multipleReferencesIndexNumbersMiscellaneousLabel.ForeColor = System.Drawing.Color.White;
            this.multipleReferencesIndexNumbersMiscellaneousLabel.Location = new System.Drawing.Point(10, 3);
            this.multipleReferencesIndexNumbersMiscellaneousLabel.Name = "multipleReferencesIndexNumbersMiscellaneousLabel";
            this.multipleReferencesIndexNumbersMiscellaneousLabel.Size = new System.Drawing.Size(126, 15);
            this.multipleReferencesIndexNumbersMiscellaneousLabel.TabIndex = 0;
        }
    }
}
