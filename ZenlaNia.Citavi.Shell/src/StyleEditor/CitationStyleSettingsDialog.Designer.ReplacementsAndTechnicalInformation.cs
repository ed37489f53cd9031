using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    public partial class CitationStyleSettingsDialog : ZenlaNia.Controls.FormBase
    {
        #region Methods

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponentPart7()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab helpText = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab classification = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab bibliography = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ambiguousReferences = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab multipleReferences = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab quotationAffixes = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab replacements = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab technicalInformation = new Infragistics.Win.UltraWinTabControl.UltraTab();

            // 
            // standardPrefixInTextSummaryLabel
            // 
            standardPrefixInTextSummaryLabel.Location = new System.Drawing.Point(-1, 70);
            standardPrefixInTextSummaryLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            standardPrefixInTextSummaryLabel.Name = "standardPrefixInTextSummaryLabel";
            standardPrefixInTextSummaryLabel.Size = new System.Drawing.Size(111, 15);
            standardPrefixInTextSummaryLabel.TabIndex = 5;
            standardPrefixInTextSummaryLabel.Text = "Zusammenfassung:";
            // 
            // standardPrefixInTextCommentLabel
            // 
            standardPrefixInTextCommentLabel.Location = new System.Drawing.Point(-1, 90);
            standardPrefixInTextCommentLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            standardPrefixInTextCommentLabel.Name = "standardPrefixInTextCommentLabel";
            standardPrefixInTextCommentLabel.Size = new System.Drawing.Size(73, 15);
            standardPrefixInTextCommentLabel.TabIndex = 7;
            standardPrefixInTextCommentLabel.Text = "Kommentar:";
            // 
            // quotationAffixesTitleLabel
            // 
            quotationAffixesTitleLabel.Location = new System.Drawing.Point(0, 0);
            quotationAffixesTitleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            quotationAffixesTitleLabel.Name = "quotationAffixesTitleLabel";
            quotationAffixesTitleLabel.Size = new System.Drawing.Size(86, 21);
            quotationAffixesTitleLabel.Style = ZenlaNia.Controls.LabelStyle.H2;
            quotationAffixesTitleLabel.TabIndex = 84;
            quotationAffixesTitleLabel.Text = "Zitat-Affixe";
            // 
            // quotationAffixesInTextPanel
            // 
            quotationAffixesInTextPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            quotationAffixesInTextPanel.BackColor = System.Drawing.Color.Gray;
            quotationAffixesInTextPanel.Controls.Add(inTextQuotationAffixesLabel);
            quotationAffixesInTextPanel.Location = new System.Drawing.Point(3, 44);
            quotationAffixesInTextPanel.Name = "quotationAffixesInTextPanel";
            quotationAffixesInTextPanel.Padding = new System.Windows.Forms.Padding(10, 3, 0, 3);
            quotationAffixesInTextPanel.Size = new System.Drawing.Size(900, 21);
            quotationAffixesInTextPanel.TabIndex = 3;
            // 
            // inTextQuotationAffixesLabel
            // 
            inTextQuotationAffixesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            inTextQuotationAffixesLabel.ForeColor = System.Drawing.Color.White;
            inTextQuotationAffixesLabel.Location = new System.Drawing.Point(10, 3);
            inTextQuotationAffixesLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            inTextQuotationAffixesLabel.Name = "inTextQuotationAffixesLabel";
            inTextQuotationAffixesLabel.Size = new System.Drawing.Size(45, 15);
            inTextQuotationAffixesLabel.TabIndex = 0;
            inTextQuotationAffixesLabel.Text = "Im Text";
            // 
            // replacementsTabPageControl
            // 
            replacementsTabPageControl.AutoScroll = true;
            replacementsTabPageControl.Controls.Add(replacementsTableLayoutPanel);
            replacementsTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            replacementsTabPageControl.Name = "replacementsTabPageControl";
            replacementsTabPageControl.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            replacementsTabPageControl.Size = new System.Drawing.Size(933, 360);
            // 
            // replacementsTableLayoutPanel
            // 
            replacementsTableLayoutPanel.AutoSize = true;
            replacementsTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            replacementsTableLayoutPanel.ColumnCount = 1;
            replacementsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            replacementsTableLayoutPanel.Controls.Add(autoDotAfterReferencesAtEndOfFootnotesCheckBox, 0, 3);
            replacementsTableLayoutPanel.Controls.Add(replacementsPanel, 0, 1);
            replacementsTableLayoutPanel.Controls.Add(autoFirstLetterCapitalizationPanel, 0, 2);
            replacementsTableLayoutPanel.Controls.Add(replacementsTitleLabel, 0, 0);
            replacementsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            replacementsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            replacementsTableLayoutPanel.Name = "replacementsTableLayoutPanel";
            replacementsTableLayoutPanel.RowCount = 4;
            replacementsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            replacementsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            replacementsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            replacementsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            replacementsTableLayoutPanel.Size = new System.Drawing.Size(906, 404);
            replacementsTableLayoutPanel.TabIndex = 16;
            // 
            // autoDotAfterReferencesAtEndOfFootnotesCheckBox
            // 
            autoDotAfterReferencesAtEndOfFootnotesCheckBox.AutoSize = true;
            autoDotAfterReferencesAtEndOfFootnotesCheckBox.Location = new System.Drawing.Point(10, 354);
            autoDotAfterReferencesAtEndOfFootnotesCheckBox.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            autoDotAfterReferencesAtEndOfFootnotesCheckBox.Name = "autoDotAfterReferencesAtEndOfFootnotesCheckBox";
            autoDotAfterReferencesAtEndOfFootnotesCheckBox.Size = new System.Drawing.Size(436, 19);
            autoDotAfterReferencesAtEndOfFootnotesCheckBox.TabIndex = 22;
            autoDotAfterReferencesAtEndOfFootnotesCheckBox.Text = "Automatische Ausgabe eines Punktes bei Nachweisen am Ende von Fußnoten";
            // 
            // replacementsPanel
            // 
            replacementsPanel.AutoSize = true;
            replacementsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            replacementsPanel.Controls.Add(manyDotsByDotCheckBox);
            replacementsPanel.Controls.Add(manySpacesBySpaceCheckBox);
            replacementsPanel.Controls.Add(emptyBracketsCheckBox);
            replacementsPanel.Controls.Add(exlamationMarkDotByExclamationMarkCheckBox);
            replacementsPanel.Controls.Add(unknownReplacementsInfoLabel);
            replacementsPanel.Controls.Add(questionMarkDotByQuestionMarkCheckBox);
            replacementsPanel.Controls.Add(ellipsisDotByEllipsisCheckBox);
            replacementsPanel.Controls.Add(emptyParenthesesCheckBox);
            replacementsPanel.Controls.Add(replacementsButton);
            replacementsPanel.Controls.Add(threeDotsByEllipsisCheckBox);
            replacementsPanel.Location = new System.Drawing.Point(10, 51);
            replacementsPanel.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            replacementsPanel.Name = "replacementsPanel";
            replacementsPanel.Size = new System.Drawing.Size(301, 212);
            replacementsPanel.TabIndex = 17;
            // 
            // manyDotsByDotCheckBox
            // 
            manyDotsByDotCheckBox.AutoSize = true;
            manyDotsByDotCheckBox.Location = new System.Drawing.Point(0, 39);
            manyDotsByDotCheckBox.Name = "manyDotsByDotCheckBox";
            manyDotsByDotCheckBox.Size = new System.Drawing.Size(210, 19);
            manyDotsByDotCheckBox.TabIndex = 6;
            manyDotsByDotCheckBox.Text = "Mehrere Punkte durch einen Punkt";
            manyDotsByDotCheckBox.CheckedChanged += new System.EventHandler(replacementCheckBox_CheckedChanged);
            // 
            // manySpacesBySpaceCheckBox
            // 
            manySpacesBySpaceCheckBox.AutoSize = true;
            manySpacesBySpaceCheckBox.Location = new System.Drawing.Point(0, -1);
            manySpacesBySpaceCheckBox.Name = "manySpacesBySpaceCheckBox";
            manySpacesBySpaceCheckBox.Size = new System.Drawing.Size(253, 19);
            manySpacesBySpaceCheckBox.TabIndex = 4;
            manySpacesBySpaceCheckBox.Text = "Mehrere Leerzeichen durch ein Leerzeichen";
            manySpacesBySpaceCheckBox.CheckedChanged += new System.EventHandler(replacementCheckBox_CheckedChanged);
            // 
            // emptyBracketsCheckBox
            // 
            emptyBracketsCheckBox.AutoSize = true;
            emptyBracketsCheckBox.Location = new System.Drawing.Point(0, 139);
            emptyBracketsCheckBox.Name = "emptyBracketsCheckBox";
            emptyBracketsCheckBox.Size = new System.Drawing.Size(235, 19);
            emptyBracketsCheckBox.TabIndex = 11;
            emptyBracketsCheckBox.Text = "Eckige Klammern ohne Inhalt entfernen";
            emptyBracketsCheckBox.CheckedChanged += new System.EventHandler(replacementCheckBox_CheckedChanged);
            // 
            // exlamationMarkDotByExclamationMarkCheckBox
            // 
            exlamationMarkDotByExclamationMarkCheckBox.AutoSize = true;
            exlamationMarkDotByExclamationMarkCheckBox.Location = new System.Drawing.Point(0, 79);
            exlamationMarkDotByExclamationMarkCheckBox.Name = "exlamationMarkDotByExclamationMarkCheckBox";
            exlamationMarkDotByExclamationMarkCheckBox.Size = new System.Drawing.Size(259, 19);
            exlamationMarkDotByExclamationMarkCheckBox.TabIndex = 8;
            exlamationMarkDotByExclamationMarkCheckBox.Text = "Ausrufezeichen Punkt durch Ausrufezeichen";
            exlamationMarkDotByExclamationMarkCheckBox.CheckedChanged += new System.EventHandler(replacementCheckBox_CheckedChanged);
            // 
            // unknownReplacementsInfoLabel
            // 
            unknownReplacementsInfoLabel.Location = new System.Drawing.Point(0, 197);
            unknownReplacementsInfoLabel.Name = "unknownReplacementsInfoLabel";
            unknownReplacementsInfoLabel.Size = new System.Drawing.Size(247, 15);
            unknownReplacementsInfoLabel.TabIndex = 13;
            unknownReplacementsInfoLabel.Text = "(Es sind keine weiteren Ersetzungen definiert.)";
            // 
            // questionMarkDotByQuestionMarkCheckBox
            // 
            questionMarkDotByQuestionMarkCheckBox.AutoSize = true;
            questionMarkDotByQuestionMarkCheckBox.Location = new System.Drawing.Point(0, 99);
            questionMarkDotByQuestionMarkCheckBox.Name = "questionMarkDotByQuestionMarkCheckBox";
            questionMarkDotByQuestionMarkCheckBox.Size = new System.Drawing.Size(235, 19);
            questionMarkDotByQuestionMarkCheckBox.TabIndex = 9;
            questionMarkDotByQuestionMarkCheckBox.Text = "Fragezeichen Punkt durch Fragezeichen";
            questionMarkDotByQuestionMarkCheckBox.CheckedChanged += new System.EventHandler(replacementCheckBox_CheckedChanged);
            // 
            // ellipsisDotByEllipsisCheckBox
            // 
            ellipsisDotByEllipsisCheckBox.AutoSize = true;
            ellipsisDotByEllipsisCheckBox.Location = new System.Drawing.Point(0, 59);
            ellipsisDotByEllipsisCheckBox.Name = "ellipsisDotByEllipsisCheckBox";
            ellipsisDotByEllipsisCheckBox.Size = new System.Drawing.Size(301, 19);
            ellipsisDotByEllipsisCheckBox.TabIndex = 7;
            ellipsisDotByEllipsisCheckBox.Text = "Auslassungspunkte Punkt durch Auslassungspunkte";
            ellipsisDotByEllipsisCheckBox.CheckedChanged += new System.EventHandler(replacementCheckBox_CheckedChanged);
            // 
            // emptyParenthesesCheckBox
            // 
            emptyParenthesesCheckBox.AutoSize = true;
            emptyParenthesesCheckBox.Location = new System.Drawing.Point(0, 119);
            emptyParenthesesCheckBox.Name = "emptyParenthesesCheckBox";
            emptyParenthesesCheckBox.Size = new System.Drawing.Size(235, 19);
            emptyParenthesesCheckBox.TabIndex = 10;
            emptyParenthesesCheckBox.Text = "Runde Klammern ohne Inhalt entfernen";
            emptyParenthesesCheckBox.CheckedChanged += new System.EventHandler(replacementCheckBox_CheckedChanged);
            // 
            // replacementsButton
            // 
            replacementsButton.Location = new System.Drawing.Point(0, 171);
            replacementsButton.Margin = new System.Windows.Forms.Padding(10);
            replacementsButton.Name = "replacementsButton";
            replacementsButton.Size = new System.Drawing.Size(85, 23);
            replacementsButton.TabIndex = 12;
            replacementsButton.Text = "Weitere...";
            replacementsButton.Click += new System.EventHandler(unknownReplacementsButton_Click);
            // 
            // threeDotsByEllipsisCheckBox
            // 
            threeDotsByEllipsisCheckBox.AutoSize = true;
            threeDotsByEllipsisCheckBox.Location = new System.Drawing.Point(0, 19);
            threeDotsByEllipsisCheckBox.Name = "threeDotsByEllipsisCheckBox";
            threeDotsByEllipsisCheckBox.Size = new System.Drawing.Size(226, 19);
            threeDotsByEllipsisCheckBox.TabIndex = 5;
            threeDotsByEllipsisCheckBox.Text = "Drei Punkte durch Auslassungspunkte";
            threeDotsByEllipsisCheckBox.CheckedChanged += new System.EventHandler(replacementCheckBox_CheckedChanged);
            // 
            // autoFirstLetterCapitalizationPanel
            // 
            autoFirstLetterCapitalizationPanel.AutoSize = true;
            autoFirstLetterCapitalizationPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            autoFirstLetterCapitalizationPanel.Controls.Add(autoFirstLetterCapitalizationLabel);
            autoFirstLetterCapitalizationPanel.Controls.Add(autoFirstLetterCapitalizationEditor);
            autoFirstLetterCapitalizationPanel.Location = new System.Drawing.Point(10, 303);
            autoFirstLetterCapitalizationPanel.Margin = new System.Windows.Forms.Padding(10, 40, 10, 0);
            autoFirstLetterCapitalizationPanel.Name = "autoFirstLetterCapitalizationPanel";
            autoFirstLetterCapitalizationPanel.Size = new System.Drawing.Size(410, 41);
            autoFirstLetterCapitalizationPanel.TabIndex = 3;
            // 
            // autoFirstLetterCapitalizationLabel
            // 
            autoFirstLetterCapitalizationLabel.Location = new System.Drawing.Point(0, 0);
            autoFirstLetterCapitalizationLabel.Name = "autoFirstLetterCapitalizationLabel";
            autoFirstLetterCapitalizationLabel.Size = new System.Drawing.Size(298, 15);
            autoFirstLetterCapitalizationLabel.TabIndex = 14;
            autoFirstLetterCapitalizationLabel.Text = "Automatische Großschreibung des ersten Buchstabens:";
            // 
            // autoFirstLetterCapitalizationEditor
            // 
            autoFirstLetterCapitalizationEditor.AllowCut = false;
            autoFirstLetterCapitalizationEditor.AllowPaste = false;
            autoFirstLetterCapitalizationEditor.AllowUndo = false;
            autoFirstLetterCapitalizationEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            autoFirstLetterCapitalizationEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            autoFirstLetterCapitalizationEditor.Location = new System.Drawing.Point(0, 20);
            autoFirstLetterCapitalizationEditor.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            autoFirstLetterCapitalizationEditor.Name = "autoFirstLetterCapitalizationEditor";
            autoFirstLetterCapitalizationEditor.ReadOnly = true;
            autoFirstLetterCapitalizationEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.NonEmptySelection;
            autoFirstLetterCapitalizationEditor.Size = new System.Drawing.Size(400, 21);
            autoFirstLetterCapitalizationEditor.TabIndex = 15;
            // 
            // replacementsTitleLabel
            // 
            replacementsTitleLabel.Location = new System.Drawing.Point(0, 0);
            replacementsTitleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            replacementsTitleLabel.Name = "replacementsTitleLabel";
            replacementsTitleLabel.Size = new System.Drawing.Size(95, 21);
            replacementsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.H2;
            replacementsTitleLabel.TabIndex = 3;
            replacementsTitleLabel.Text = "Ersetzungen";
            // 
            // technicalInformationTabPageControl
            // 
            technicalInformationTabPageControl.AutoScroll = true;
            technicalInformationTabPageControl.Controls.Add(technicalInformationTableLayoutPanel);
            technicalInformationTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            technicalInformationTabPageControl.Name = "technicalInformationTabPageControl";
            technicalInformationTabPageControl.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            technicalInformationTabPageControl.Size = new System.Drawing.Size(933, 360);
            // 
            // technicalInformationTableLayoutPanel
            // 
            technicalInformationTableLayoutPanel.AutoSize = true;
            technicalInformationTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            technicalInformationTableLayoutPanel.ColumnCount = 1;
            technicalInformationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            technicalInformationTableLayoutPanel.Controls.Add(panel17, 0, 1);
            technicalInformationTableLayoutPanel.Controls.Add(technicalInformationTitleLabel, 0, 0);
            technicalInformationTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            technicalInformationTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            technicalInformationTableLayoutPanel.Name = "technicalInformationTableLayoutPanel";
            technicalInformationTableLayoutPanel.RowCount = 3;
            technicalInformationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            technicalInformationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            technicalInformationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            technicalInformationTableLayoutPanel.Size = new System.Drawing.Size(906, 569);
            technicalInformationTableLayoutPanel.TabIndex = 13;
            // 
            // panel17
            // 
            panel17.AutoSize = true;
            panel17.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            panel17.Controls.Add(derivedCheckBox);
            panel17.Controls.Add(citationStyleMasterIdLabel);
            panel17.Controls.Add(masterIdEditor);
            panel17.Controls.Add(contentVersionEditor);
            panel17.Controls.Add(showInExplorerLabel);
            panel17.Controls.Add(filePathLabel);
            panel17.Controls.Add(filePathEditor);
            panel17.Controls.Add(fileLabel);
            panel17.Controls.Add(builtInCheckBox);
            panel17.Controls.Add(basedOnStyleNameLabel);
            panel17.Controls.Add(basedOnStyleNameEditor);
            panel17.Controls.Add(keywordsLabel);
            panel17.Controls.Add(keywordsEditor);
            panel17.Controls.Add(abbreviationsLabel);
            panel17.Controls.Add(abbreviationsEditor);
            panel17.Controls.Add(currentCitaviVersionLabel);
            panel17.Controls.Add(currentCitaviVersionEditor);
            panel17.Controls.Add(uptodateSchemaVersionEditor);
            panel17.Controls.Add(uptodateSchemaVersionLabel);
            panel17.Controls.Add(modifiedByOnLabel);
            panel17.Controls.Add(createdByOnLabel);
            panel17.Controls.Add(modifiedByOnEditor);
            panel17.Controls.Add(createdByOnEditor);
            panel17.Controls.Add(internalNameLabel);
            panel17.Controls.Add(savedSchemaVersionEditor);
            panel17.Controls.Add(idEditor);
            panel17.Controls.Add(lastSavedWithCitaviVersionEditor);
            panel17.Controls.Add(contentVersionLabel);
            panel17.Controls.Add(savedSchemaVersionLabel);
            panel17.Controls.Add(internalNameEditor);
            panel17.Controls.Add(lastSavedWithCitaviVersionLabel);
            panel17.Controls.Add(citationStyleIdLabel);
            panel17.Dock = System.Windows.Forms.DockStyle.Fill;
            panel17.Location = new System.Drawing.Point(10, 51);
            panel17.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            panel17.Name = "panel17";
            panel17.Size = new System.Drawing.Size(886, 518);
            panel17.TabIndex = 14;
            // 
            // derivedCheckBox
            // 
            derivedCheckBox.AutoSize = true;
            derivedCheckBox.Enabled = false;
            derivedCheckBox.Location = new System.Drawing.Point(443, 9);
            derivedCheckBox.Name = "derivedCheckBox";
            derivedCheckBox.Size = new System.Drawing.Size(107, 19);
            derivedCheckBox.TabIndex = 2;
            derivedCheckBox.Text = "abgeleiteter Stil";
            derivedCheckBox.UseVisualStyleBackColor = true;
            derivedCheckBox.CheckedChanged += new System.EventHandler(derivedCheckBox_CheckedChanged);
            // 
            // citationStyleMasterIdLabel
            // 
            citationStyleMasterIdLabel.AutoSize = false;
            citationStyleMasterIdLabel.Location = new System.Drawing.Point(0, 240);
            citationStyleMasterIdLabel.Name = "citationStyleMasterIdLabel";
            citationStyleMasterIdLabel.Size = new System.Drawing.Size(215, 15);
            citationStyleMasterIdLabel.TabIndex = 15;
            citationStyleMasterIdLabel.Text = "Master Id:";
            citationStyleMasterIdLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(citationStyleMasterIdLabel_LinkClicked);
            // 
            // masterIdEditor
            // 
            masterIdEditor.AllowCut = false;
            masterIdEditor.AllowPaste = false;
            masterIdEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            masterIdEditor.Location = new System.Drawing.Point(220, 238);
            masterIdEditor.Name = "masterIdEditor";
            masterIdEditor.ReadOnly = true;
            masterIdEditor.Size = new System.Drawing.Size(663, 21);
            masterIdEditor.TabIndex = 16;
            // 
            // contentVersionEditor
            // 
            contentVersionEditor.AllowCut = false;
            contentVersionEditor.AllowPaste = false;
            contentVersionEditor.Location = new System.Drawing.Point(220, 53);
            contentVersionEditor.Name = "contentVersionEditor";
            contentVersionEditor.ReadOnly = true;
            contentVersionEditor.Size = new System.Drawing.Size(49, 22);
            contentVersionEditor.TabIndex = 6;
            // 
            // showInExplorerLabel
            // 
            showInExplorerLabel.Location = new System.Drawing.Point(217, 503);
            showInExplorerLabel.Margin = new System.Windows.Forms.Padding(0, 5, 5, 0);
            showInExplorerLabel.Name = "showInExplorerLabel";
            showInExplorerLabel.Size = new System.Drawing.Size(198, 15);
            showInExplorerLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            showInExplorerLabel.TabIndex = 31;
            showInExplorerLabel.TabStop = true;
            showInExplorerLabel.Text = "Ordner im Windows-Explorer öffnen";
            showInExplorerLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(showInExplorerLabel_LinkClicked);
            // 
            // filePathLabel
            // 
            filePathLabel.AutoSize = false;
            filePathLabel.Location = new System.Drawing.Point(0, 399);
            filePathLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            filePathLabel.Name = "filePathLabel";
            filePathLabel.Size = new System.Drawing.Size(215, 15);
            filePathLabel.TabIndex = 29;
            filePathLabel.Text = "Pfad:";
            // 
            // filePathEditor
            // 
            filePathEditor.AllowCut = false;
            filePathEditor.AllowPaste = false;
            filePathEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            filePathEditor.Location = new System.Drawing.Point(220, 399);
            filePathEditor.Multiline = true;
            filePathEditor.Name = "filePathEditor";
            filePathEditor.ReadOnly = true;
            filePathEditor.ShowDisabledStateAsGreyText = true;
            filePathEditor.Size = new System.Drawing.Size(663, 99);
            filePathEditor.TabIndex = 30;
            // 
            // fileLabel
            // 
            fileLabel.AutoSize = false;
            fileLabel.Location = new System.Drawing.Point(0, 0);
            fileLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            fileLabel.Name = "fileLabel";
            fileLabel.Size = new System.Drawing.Size(215, 25);
            fileLabel.Style = ZenlaNia.Controls.LabelStyle.H3;
            fileLabel.TabIndex = 0;
            fileLabel.Text = "Lokale Zitationsstil-Datei:";
            // 
            // builtInCheckBox
            // 
            builtInCheckBox.AutoSize = true;
            builtInCheckBox.Enabled = false;
            builtInCheckBox.Location = new System.Drawing.Point(220, 10);
            builtInCheckBox.Name = "builtInCheckBox";
            builtInCheckBox.Size = new System.Drawing.Size(112, 19);
            builtInCheckBox.TabIndex = 1;
            builtInCheckBox.Text = "Citavi Systemstil";
            builtInCheckBox.UseVisualStyleBackColor = true;
            // 
            // basedOnStyleNameLabel
            // 
            basedOnStyleNameLabel.AutoSize = false;
            basedOnStyleNameLabel.Location = new System.Drawing.Point(0, 76);
            basedOnStyleNameLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            basedOnStyleNameLabel.Name = "basedOnStyleNameLabel";
            basedOnStyleNameLabel.Size = new System.Drawing.Size(215, 15);
            basedOnStyleNameLabel.TabIndex = 7;
            basedOnStyleNameLabel.Text = "Basiert auf:";
            // 
            // basedOnStyleNameEditor
            // 
            basedOnStyleNameEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            basedOnStyleNameEditor.Location = new System.Drawing.Point(220, 74);
            basedOnStyleNameEditor.Name = "basedOnStyleNameEditor";
            basedOnStyleNameEditor.ShowDisabledStateAsGreyText = true;
            basedOnStyleNameEditor.Size = new System.Drawing.Size(663, 21);
            basedOnStyleNameEditor.TabIndex = 8;
            // 
            // keywordsLabel
            // 
            keywordsLabel.AutoSize = false;
            keywordsLabel.Location = new System.Drawing.Point(0, 159);
            keywordsLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            keywordsLabel.Name = "keywordsLabel";
            keywordsLabel.Size = new System.Drawing.Size(215, 15);
            keywordsLabel.TabIndex = 11;
            keywordsLabel.Text = "Schlagwörter:";
            // 
            // keywordsEditor
            // 
            keywordsEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            keywordsEditor.Location = new System.Drawing.Point(220, 156);
            keywordsEditor.Name = "keywordsEditor";
            keywordsEditor.ShowDisabledStateAsGreyText = true;
            keywordsEditor.Size = new System.Drawing.Size(663, 63);
            keywordsEditor.TabIndex = 12;
            keywordsEditor.Validated += new System.EventHandler(CleanMultipleEntryTextBoxes);
            // 
            // abbreviationsLabel
            // 
            abbreviationsLabel.AutoSize = false;
            abbreviationsLabel.Location = new System.Drawing.Point(0, 96);
            abbreviationsLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            abbreviationsLabel.Name = "abbreviationsLabel";
            abbreviationsLabel.Size = new System.Drawing.Size(215, 15);
            abbreviationsLabel.TabIndex = 9;
            abbreviationsLabel.Text = "Abkürzungen:";
            // 
            // abbreviationsEditor
            // 
            abbreviationsEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            abbreviationsEditor.Location = new System.Drawing.Point(220, 94);
            abbreviationsEditor.Name = "abbreviationsEditor";
            abbreviationsEditor.ShowDisabledStateAsGreyText = true;
            abbreviationsEditor.Size = new System.Drawing.Size(663, 63);
            abbreviationsEditor.TabIndex = 10;
            abbreviationsEditor.Validated += new System.EventHandler(CleanMultipleEntryTextBoxes);
            // 
            // currentCitaviVersionLabel
            // 
            currentCitaviVersionLabel.AutoSize = false;
            currentCitaviVersionLabel.Location = new System.Drawing.Point(0, 370);
            currentCitaviVersionLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            currentCitaviVersionLabel.Name = "currentCitaviVersionLabel";
            currentCitaviVersionLabel.Size = new System.Drawing.Size(215, 15);
            currentCitaviVersionLabel.TabIndex = 27;
            currentCitaviVersionLabel.Text = "Aktuelle Citavi Version";
            // 
            // currentCitaviVersionEditor
            // 
            currentCitaviVersionEditor.AllowCut = false;
            currentCitaviVersionEditor.AllowPaste = false;
            currentCitaviVersionEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            currentCitaviVersionEditor.Location = new System.Drawing.Point(220, 368);
            currentCitaviVersionEditor.Name = "currentCitaviVersionEditor";
            currentCitaviVersionEditor.ReadOnly = true;
            currentCitaviVersionEditor.ShowDisabledStateAsGreyText = true;
            currentCitaviVersionEditor.Size = new System.Drawing.Size(663, 21);
            currentCitaviVersionEditor.TabIndex = 28;
            // 
            // uptodateSchemaVersionEditor
            // 
            uptodateSchemaVersionEditor.AllowCut = false;
            uptodateSchemaVersionEditor.AllowPaste = false;
            uptodateSchemaVersionEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            uptodateSchemaVersionEditor.Location = new System.Drawing.Point(220, 348);
            uptodateSchemaVersionEditor.Name = "uptodateSchemaVersionEditor";
            uptodateSchemaVersionEditor.ReadOnly = true;
            uptodateSchemaVersionEditor.ShowDisabledStateAsGreyText = true;
            uptodateSchemaVersionEditor.Size = new System.Drawing.Size(663, 21);
            uptodateSchemaVersionEditor.TabIndex = 26;
            // 
            // uptodateSchemaVersionLabel
            // 
            uptodateSchemaVersionLabel.AutoSize = false;
            uptodateSchemaVersionLabel.Location = new System.Drawing.Point(0, 350);
            uptodateSchemaVersionLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            uptodateSchemaVersionLabel.Name = "uptodateSchemaVersionLabel";
            uptodateSchemaVersionLabel.Size = new System.Drawing.Size(215, 15);
            uptodateSchemaVersionLabel.TabIndex = 25;
            uptodateSchemaVersionLabel.Text = "Aktuelle Schema Version:";
            // 
            // modifiedByOnLabel
            // 
            modifiedByOnLabel.AutoSize = false;
            modifiedByOnLabel.Location = new System.Drawing.Point(0, 279);
            modifiedByOnLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            modifiedByOnLabel.Name = "modifiedByOnLabel";
            modifiedByOnLabel.Size = new System.Drawing.Size(215, 15);
            modifiedByOnLabel.TabIndex = 19;
            modifiedByOnLabel.Text = "Geändert:";
            // 
            // createdByOnLabel
            // 
            createdByOnLabel.AutoSize = false;
            createdByOnLabel.Location = new System.Drawing.Point(0, 260);
            createdByOnLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            createdByOnLabel.Name = "createdByOnLabel";
            createdByOnLabel.Size = new System.Drawing.Size(215, 15);
            createdByOnLabel.TabIndex = 17;
            createdByOnLabel.Text = "Erfasst:";
            // 
            // modifiedByOnEditor
            // 
            modifiedByOnEditor.AllowCut = false;
            modifiedByOnEditor.AllowPaste = false;
            modifiedByOnEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            modifiedByOnEditor.Location = new System.Drawing.Point(220, 278);
            modifiedByOnEditor.Name = "modifiedByOnEditor";
            modifiedByOnEditor.ReadOnly = true;
            modifiedByOnEditor.ShowDisabledStateAsGreyText = true;
            modifiedByOnEditor.Size = new System.Drawing.Size(663, 21);
            modifiedByOnEditor.TabIndex = 20;
            // 
            // createdByOnEditor
            // 
            createdByOnEditor.AllowCut = false;
            createdByOnEditor.AllowPaste = false;
            createdByOnEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            createdByOnEditor.Location = new System.Drawing.Point(220, 258);
            createdByOnEditor.Name = "createdByOnEditor";
            createdByOnEditor.ReadOnly = true;
            createdByOnEditor.ShowDisabledStateAsGreyText = true;
            createdByOnEditor.Size = new System.Drawing.Size(663, 21);
            createdByOnEditor.TabIndex = 18;
            // 
            // internalNameLabel
            // 
            internalNameLabel.AutoSize = false;
            internalNameLabel.Location = new System.Drawing.Point(0, 33);
            internalNameLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            internalNameLabel.Name = "internalNameLabel";
            internalNameLabel.Size = new System.Drawing.Size(215, 15);
            internalNameLabel.TabIndex = 3;
            internalNameLabel.Text = "Interner Name:";
            // 
            // savedSchemaVersionEditor
            // 
            savedSchemaVersionEditor.AllowCut = false;
            savedSchemaVersionEditor.AllowPaste = false;
            savedSchemaVersionEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            savedSchemaVersionEditor.Location = new System.Drawing.Point(220, 297);
            savedSchemaVersionEditor.Name = "savedSchemaVersionEditor";
            savedSchemaVersionEditor.ReadOnly = true;
            savedSchemaVersionEditor.ShowDisabledStateAsGreyText = true;
            savedSchemaVersionEditor.Size = new System.Drawing.Size(663, 21);
            savedSchemaVersionEditor.TabIndex = 22;
            // 
            // idEditor
            // 
            idEditor.AllowCut = false;
            idEditor.AllowPaste = false;
            idEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            idEditor.Location = new System.Drawing.Point(220, 218);
            idEditor.Name = "idEditor";
            idEditor.ReadOnly = true;
            idEditor.ShowDisabledStateAsGreyText = true;
            idEditor.Size = new System.Drawing.Size(663, 21);
            idEditor.TabIndex = 14;
            // 
            // lastSavedWithCitaviVersionEditor
            // 
            lastSavedWithCitaviVersionEditor.AllowCut = false;
            lastSavedWithCitaviVersionEditor.AllowPaste = false;
            lastSavedWithCitaviVersionEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lastSavedWithCitaviVersionEditor.Location = new System.Drawing.Point(220, 317);
            lastSavedWithCitaviVersionEditor.Name = "lastSavedWithCitaviVersionEditor";
            lastSavedWithCitaviVersionEditor.ReadOnly = true;
            lastSavedWithCitaviVersionEditor.ShowDisabledStateAsGreyText = true;
            lastSavedWithCitaviVersionEditor.Size = new System.Drawing.Size(663, 21);
            lastSavedWithCitaviVersionEditor.TabIndex = 24;
            // 
            // contentVersionLabel
            // 
            contentVersionLabel.AutoSize = false;
            contentVersionLabel.Location = new System.Drawing.Point(0, 55);
            contentVersionLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            contentVersionLabel.Name = "contentVersionLabel";
            contentVersionLabel.Size = new System.Drawing.Size(215, 15);
            contentVersionLabel.TabIndex = 5;
            contentVersionLabel.Text = "Inhaltliche Version:";
            // 
            // savedSchemaVersionLabel
            // 
            savedSchemaVersionLabel.AutoSize = false;
            savedSchemaVersionLabel.Location = new System.Drawing.Point(0, 299);
            savedSchemaVersionLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            savedSchemaVersionLabel.Name = "savedSchemaVersionLabel";
            savedSchemaVersionLabel.Size = new System.Drawing.Size(215, 15);
            savedSchemaVersionLabel.TabIndex = 21;
            savedSchemaVersionLabel.Text = "Zuletzt gespeichert in Schema Version:";
            // 
            // internalNameEditor
            // 
            internalNameEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            internalNameEditor.Location = new System.Drawing.Point(220, 33);
            internalNameEditor.Name = "internalNameEditor";
            internalNameEditor.Size = new System.Drawing.Size(663, 21);
            internalNameEditor.TabIndex = 4;
            // 
            // lastSavedWithCitaviVersionLabel
            // 
            lastSavedWithCitaviVersionLabel.AutoSize = false;
            lastSavedWithCitaviVersionLabel.Location = new System.Drawing.Point(0, 320);
            lastSavedWithCitaviVersionLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            lastSavedWithCitaviVersionLabel.Name = "lastSavedWithCitaviVersionLabel";
            lastSavedWithCitaviVersionLabel.Size = new System.Drawing.Size(215, 15);
            lastSavedWithCitaviVersionLabel.TabIndex = 23;
            lastSavedWithCitaviVersionLabel.Text = "Zuletzt gespeichert mit Citavi Version:";
            // 
            // citationStyleIdLabel
            // 
            citationStyleIdLabel.AutoSize = false;
            citationStyleIdLabel.Location = new System.Drawing.Point(0, 221);
            citationStyleIdLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            citationStyleIdLabel.Name = "citationStyleIdLabel";
            citationStyleIdLabel.Size = new System.Drawing.Size(215, 15);
            citationStyleIdLabel.TabIndex = 13;
            citationStyleIdLabel.Text = "Id:";
            citationStyleIdLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(citationStyleIdLabel_LinkClicked);
            // 
            // technicalInformationTitleLabel
            // 
            technicalInformationTitleLabel.Location = new System.Drawing.Point(0, 0);
            technicalInformationTitleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            technicalInformationTitleLabel.Name = "technicalInformationTitleLabel";
            technicalInformationTitleLabel.Size = new System.Drawing.Size(187, 21);
            technicalInformationTitleLabel.Style = ZenlaNia.Controls.LabelStyle.H2;
            technicalInformationTitleLabel.TabIndex = 0;
            technicalInformationTitleLabel.Text = "Technische Informationen";
            // 
            // redrawPanel
            // 
            redrawPanel.Controls.Add(contentPanel);
            redrawPanel.Controls.Add(distancePanel);
            redrawPanel.Controls.Add(navigationPanel);
            redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            redrawPanel.Location = new System.Drawing.Point(0, 0);
            redrawPanel.Name = "redrawPanel";
            redrawPanel.Size = new System.Drawing.Size(1112, 526);
            redrawPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            contentPanel.Controls.Add(titleSeparationLine);
            contentPanel.Controls.Add(mainTabControl);
            contentPanel.Controls.Add(okButton);
            contentPanel.Controls.Add(cancelledButton);
            contentPanel.Controls.Add(titleInformationLabel);
            contentPanel.Controls.Add(titleLabel);
            contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            contentPanel.Location = new System.Drawing.Point(159, 0);
            contentPanel.Name = "contentPanel";
            contentPanel.Padding = new System.Windows.Forms.Padding(10, 86, 10, 80);
            contentPanel.Size = new System.Drawing.Size(953, 526);
            contentPanel.TabIndex = 0;
            // 
            // titleSeparationLine
            // 
            titleSeparationLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            titleSeparationLine.BackColor = System.Drawing.Color.Gray;
            titleSeparationLine.Location = new System.Drawing.Point(10, 71);
            titleSeparationLine.Name = "titleSeparationLine";
            titleSeparationLine.Size = new System.Drawing.Size(933, 1);
            titleSeparationLine.TabIndex = 2;
            // 
            // mainTabControl
            // 
            mainTabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.Color.FromArgb(176, 180, 176);
            appearance1.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            mainTabControl.Appearance = appearance1;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            mainTabControl.ClientAreaAppearance = appearance2;
            mainTabControl.Controls.Add(helpTextTabPageControl);
            mainTabControl.Controls.Add(ultraTabSharedControlsPage);
            mainTabControl.Controls.Add(classificationTabPageControl);
            mainTabControl.Controls.Add(replacementsTabPageControl);
            mainTabControl.Controls.Add(ambiguousReferencesTabPageControl);
            mainTabControl.Controls.Add(bibliographyTabPageControl);
            mainTabControl.Controls.Add(multipleCitationsTabPageControl);
            mainTabControl.Controls.Add(quotationAffixesTabPageControl);
            mainTabControl.Controls.Add(technicalInformationTabPageControl);
            mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
            mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
            mainTabControl.Location = new System.Drawing.Point(10, 86);
            mainTabControl.Name = "mainTabControl";
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance3.ForeColor = System.Drawing.Color.Black;
            mainTabControl.SelectedTabAppearance = appearance3;
            mainTabControl.SharedControlsPage = ultraTabSharedControlsPage;
            mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
            mainTabControl.Size = new System.Drawing.Size(933, 360);
            mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
            mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
            mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            appearance4.BackColor = System.Drawing.Color.White;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            mainTabControl.TabHeaderAreaAppearance = appearance4;
            mainTabControl.TabIndex = 2;
            mainTabControl.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowAutoSize;
            helpText.Key = "HelpText";
            helpText.TabPage = helpTextTabPageControl;
            helpText.Text = "Hilfetext";
            classification.Key = "Classification";
            classification.TabPage = classificationTabPageControl;
            classification.Text = "Einordnung";
            bibliography.Key = "Bibliography";
            bibliography.TabPage = bibliographyTabPageControl;
            bibliography.Text = "Literaturverzeichnis";
            ambiguousReferences.Key = "AmbiguousReferences";
            ambiguousReferences.TabPage = ambiguousReferencesTabPageControl;
            ambiguousReferences.Text = "Mehrdeutige Nachweise";
            multipleReferences.Key = "MultipleReferences";
            multipleReferences.TabPage = multipleCitationsTabPageControl;
            multipleReferences.Text = "Mehrfach-Nachweise";
            quotationAffixes.Key = "QuotationAffixes";
            quotationAffixes.TabPage = quotationAffixesTabPageControl;
            quotationAffixes.Text = "Zitat-Affixe";
            replacements.Key = "Replacements";
            replacements.TabPage = replacementsTabPageControl;
            replacements.Text = "Ersetzungen";
            technicalInformation.Key = "TechnicalInformation";
            technicalInformation.TabPage = technicalInformationTabPageControl;
            technicalInformation.Text = "Technische Information";
            mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            helpText,
            classification,
            bibliography,
            ambiguousReferences,
            multipleReferences,
            quotationAffixes,
            replacements,
            technicalInformation});
            mainTabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(mainTabControl_SelectedTabChanged);
            mainTabControl.Leave += new System.EventHandler(multilineEditor_Leave);
            // 
            // ultraTabSharedControlsPage
            // 
            ultraTabSharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage.Name = "ultraTabSharedControlsPage";
            ultraTabSharedControlsPage.Size = new System.Drawing.Size(933, 360);
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            okButton.Location = new System.Drawing.Point(763, 484);
            okButton.Margin = new System.Windows.Forms.Padding(10);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(85, 23);
            okButton.TabIndex = 0;
            okButton.Text = "OK";
            okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelledButton.Location = new System.Drawing.Point(858, 484);
            cancelledButton.Margin = new System.Windows.Forms.Padding(0, 10, 10, 10);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new System.Drawing.Size(85, 23);
            cancelledButton.TabIndex = 1;
            cancelledButton.Text = "Cancel";
            // 
            // titleInformationLabel
            // 
            titleInformationLabel.Location = new System.Drawing.Point(11, 40);
            titleInformationLabel.Name = "titleInformationLabel";
            titleInformationLabel.Size = new System.Drawing.Size(181, 15);
            titleInformationLabel.TabIndex = 1;
            titleInformationLabel.Text = "(Doe, 1999), (Doe, John), [DOE99]";
            // 
            // titleLabel
            // 
            titleLabel.Location = new System.Drawing.Point(10, 8);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(95, 19);
            titleLabel.Style = ZenlaNia.Controls.LabelStyle.H3;
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Textnachweise";
            titleLabel.Click += new System.EventHandler(titleLabel_Click);
            // 
            // distancePanel
            // 
            distancePanel.Dock = System.Windows.Forms.DockStyle.Left;
            distancePanel.Location = new System.Drawing.Point(149, 0);
            distancePanel.Name = "distancePanel";
        }

        #endregion Methods
    }
}
