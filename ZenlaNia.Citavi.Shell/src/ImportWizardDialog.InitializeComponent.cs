#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZenlaNia;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using Infragistics.Win.UltraWinGrid;

#endregion

namespace ZenlaNia.Citavi.Shell
{
    public partial class ImportWizardDialog : ProjectShellForm
    {
        #region Methods

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance pdfImportFilesUltraGrid_Appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand pdfImportFilesUltraGrid_UltraGridBand0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance pdfImportFilesUltraGrid_UltraGridBand0_Override_RowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance pdfImportFilesUltraGrid_UltraGridBand0_Override_CellAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance pdfImportFilesUltraGrid_UltraGridBand0_Override_ActiveCellAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance pdfImportFilesUltraGrid_UltraGridBand0_Override_ActiveRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance pdfImportFilesUltraGrid_UltraGridBand0_Override_CardAreaAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance pdfImportFilesUltraGrid_UltraGridBand0_Override_HeaderAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance pdfImportFilesUltraGrid_UltraGridBand0_Override_GroupByRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance pdfImportFilesUltraGrid_UltraGridBand0_Override_TemplateAddRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_Appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_BandLabelAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_PromptAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabularDefinitionPreviewUltraGrid_Appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabularDefinitionPreviewUltraGrid_Override_RowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabularDefinitionPreviewUltraGrid_Override_CellAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabularDefinitionPreviewUltraGrid_Override_ActiveCellAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabularDefinitionPreviewUltraGrid_Override_ActiveRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabularDefinitionPreviewUltraGrid_Override_CardAreaAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabularDefinitionPreviewUltraGrid_Override_HeaderAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabularDefinitionPreviewUltraGrid_Override_GroupByRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabularDefinitionPreviewUltraGrid_Override_TemplateAddRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabularDefinitionPreviewUltraGrid_GroupByBox_Appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabularDefinitionPreviewUltraGrid_GroupByBox_BandLabelAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabularDefinitionPreviewUltraGrid_GroupByBox_PromptAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab importSourceUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tagDefinitionFileSelectionUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tagDefinitionEncodingSelectionUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tagDefinitionPersonNameParseSettingsUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab applicationDefinitionFileSelectionUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab applicationDefinitionEndNoteFieldMappingUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab applicationDefinitionLiteRatShortTitleUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tagDefinitionBibTeXSettingsUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tabularDefinitionUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tabularDefinitionFileSelectionUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tabularDefinitionTableSelectionUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tabularDefinitionEncodingSelectionUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tabularDefinitionDelimiterUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tabularDefinitionFirstLineIsHeaderUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab referenceTypeMappingUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab referenceTypeSelectionUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab fieldMappingUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab fieldMappingFinishUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab customTransformerSaveUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab errorMessageUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab textTransformerTagLayoutUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab textTransformerRecordLayoutUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab referenceListRecordDelimiterUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab bibliographyImportTransformerSelectionUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab pdfImportSelectionUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab pdfImportGatherUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab bibliographyImportTextEditorUltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            importSourceTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pdfImportRadioButton = new ZenlaNia.Controls.RadioButton();
            this.bibliographyImportRadioButton = new ZenlaNia.Controls.RadioButton();
            this.tabularImportRadioButton = new ZenlaNia.Controls.RadioButton();
            this.onlineRequestRadioButton = new ZenlaNia.Controls.RadioButton();
            this.textImportRadioButton = new ZenlaNia.Controls.RadioButton();
            this.applicationImportRadioButton = new ZenlaNia.Controls.RadioButton();
            textTransformerFileSelectionTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.fileSelectionDialogButton = new ZenlaNia.Controls.Button();
            this.fileNameTextEditor = new ZenlaNia.Controls.TextEditor();
            this.fileImportRadioButton = new ZenlaNia.Controls.RadioButton();
            this.clipboardRadioButton = new ZenlaNia.Controls.RadioButton();
            tagDefinitionEncodingTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.encodingSaveForSessionCheckBox = new ZenlaNia.Controls.CheckBox();
            this.encodingLabel = new ZenlaNia.Controls.Label();
            this.encodingSelectionTextEditor = new ZenlaNia.Controls.TextEditor();
            this.encodingPreviewTextEditor = new ZenlaNia.Controls.TextEditor();
            personNameParseSettingsTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.personNameParseSettingsSequenceTextEditor = new ZenlaNia.Controls.TextEditor();
            this.personNameParseSettingsSaveForSessionCheckBox = new ZenlaNia.Controls.CheckBox();
            this.personNameParseSettingsLabel = new ZenlaNia.Controls.Label();
            this.personNameParseSettingsPreviewTextEditor = new ZenlaNia.Controls.TextEditor();
            applicationDefinitionFileSelectionTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.applicationDefinitionFileSelectionButton = new ZenlaNia.Controls.Button();
            this.applicationDefinitionFileSelectionTextEditor = new ZenlaNia.Controls.TextEditor();
            this.ApplicationDefinitionEndNoteFieldMappingTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.citaviResearchNotesFieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteResearchNotesLabel = new ZenlaNia.Controls.Label();
            this.citaviAccessionNumberFieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteAccessionNumberFieldLabel = new ZenlaNia.Controls.Label();
            this.citaviRecordNumberFieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteRecordNumberLabel = new ZenlaNia.Controls.Label();
            this.endNoteSectionFieldLabel = new ZenlaNia.Controls.Label();
            this.endNoteReprintEditionFieldLabel = new ZenlaNia.Controls.Label();
            this.citaviLabelFieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteLabelFieldLabel = new ZenlaNia.Controls.Label();
            this.citaviCaptionFieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteCaptionFieldLabel = new ZenlaNia.Controls.Label();
            this.citaviCustom8FieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteCustom8FieldLabel = new ZenlaNia.Controls.Label();
            this.citaviCustom7FieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteCustom7FieldLabel = new ZenlaNia.Controls.Label();
            this.citaviCustom6FieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteCustom6FieldLabel = new ZenlaNia.Controls.Label();
            this.citaviCustom5FieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteCustom5FieldLabel = new ZenlaNia.Controls.Label();
            this.citaviCustom4FieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteCustom4FieldLabel = new ZenlaNia.Controls.Label();
            this.citaviCustom3FieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteCustom3FieldLabel = new ZenlaNia.Controls.Label();
            this.citaviCustom2FieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteCustom2FieldLabel = new ZenlaNia.Controls.Label();
            this.citaviCustom1FieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endNoteCustom1FieldLabel = new ZenlaNia.Controls.Label();
            this.citaviFieldLabel = new ZenlaNia.Controls.Label();
            this.endNoteFieldLabel = new ZenlaNia.Controls.Label();
            this.citaviReprintEditionFieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.citaviSectionFieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.literatTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.applicationDefinitionLiteRatShortTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.applicationDefinitionLiteRatCreateShortTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            tagDefinitionBibTeXSettingsTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tagDefinitionBibTeXReplaceKeyCheckBox = new ZenlaNia.Controls.CheckBox();
            tabularDefinitionSelectionTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tabularDefinitionOptionSet = new ZenlaNia.Controls.OptionSet();
            tabularDefinitionFileSelectionTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tabularDefinitionFileSelectionButton = new ZenlaNia.Controls.Button();
            this.tabularDefinitionFileSelectionTextEditor = new ZenlaNia.Controls.TextEditor();
            this.tabularDefinitionTableSelectionTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tabularDefinitionTableSelectionOptionSet = new ZenlaNia.Controls.OptionSet();
            this.tabularDefinitionEncodingTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tabularDefinitionEncodingLabel = new ZenlaNia.Controls.Label();
            this.tabularDefinitionEncodingTextEditor = new ZenlaNia.Controls.TextEditor();
            this.tabularDefinitionEncodingPreviewTextEditor = new ZenlaNia.Controls.TextEditor();
            tabularDefinitionDelimiterTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tabularDefinitionDelimiterOtherTextEditor = new ZenlaNia.Controls.TextEditor();
            this.tabularDefinitionDelimiterOtherRadioButton = new ZenlaNia.Controls.RadioButton();
            this.tabularDefinitionDelimiterCommaRadioButton = new ZenlaNia.Controls.RadioButton();
            this.tabularDefinitionDelimiterSemiColonRadioButton = new ZenlaNia.Controls.RadioButton();
            this.tabularDefinitionDelimiterTabRadioButton = new ZenlaNia.Controls.RadioButton();
            this.tabularDefinitionFirstLineIsHeaderTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tabularDefinitionPreviewUltraGrid = new ZenlaNia.Controls.UltraGrid();
            this.tabularDefinitionPreviewLabel = new ZenlaNia.Controls.Label();
            this.tabularDefinitionFirstLineIsHeaderNoRadioButton = new ZenlaNia.Controls.RadioButton();
            this.tabularDefinitionFirstLineIsHeaderYesRadioButton = new ZenlaNia.Controls.RadioButton();
            this.referenceTypeMappingTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.referenceTypeMappingControl = new ZenlaNia.Citavi.Shell.Controls.DataExchange.ImportReferenceTypeMappingControl();
            this.referenceTypeSelectionTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.referenceTypeSelectionTextEditor = new ZenlaNia.Controls.TextEditor();
            this.referenceTypeLabel = new ZenlaNia.Controls.Label();
            this.fieldMappingTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.fieldMappingEditor = new ZenlaNia.Citavi.Shell.Controls.DataExchange.ImportFieldMappingEditor();
            this.fieldMappingFinishTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.fieldMappingFinishSaveRadioButton = new ZenlaNia.Controls.RadioButton();
            this.fieldMappingFinishNewFieldMappingRadioButton = new ZenlaNia.Controls.RadioButton();
            this.customTransformerSaveTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.customTransformerHelpContextTextEditor = new ZenlaNia.Controls.TextEditor();
            this.customTransformerHelpContextLabel = new ZenlaNia.Controls.Label();
            this.customTransformerNameTextEditor = new ZenlaNia.Controls.TextEditor();
            this.customTransformerSaveYesRadioButton = new ZenlaNia.Controls.RadioButton();
            this.customTransformerSaveNoRadioButton = new ZenlaNia.Controls.RadioButton();
            this.errorMessageTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.errorMessageTextEditor = new ZenlaNia.Controls.TextEditor();
            textTransformerTagLayoutTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            textTransformerRecordLayoutTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            referenceListRecordDelimtierTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.referenceListDocumentLayoutControl = new ZenlaNia.Citavi.Shell.Controls.DataExchange.BibliographyImportControl();
            ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.transformerList = new ZenlaNia.Citavi.Shell.Controls.DataExchange.TransformerListControl();
            this.pdfFileImportSelectionTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pdfImportFileOptionsGroupBox = new ZenlaNia.Controls.GroupBox();
            this.pdfImportFileOptionsInfoLabel = new ZenlaNia.Controls.Label();
            this.pdfImportCopyFilesRadioButton = new ZenlaNia.Controls.RadioButton();
            this.pdfImportRenameFileCheckBox = new ZenlaNia.Controls.CheckBox();
            this.pdfImportMoveFilesRadioButton = new ZenlaNia.Controls.RadioButton();
            this.pdfImportLinkRadioButton = new ZenlaNia.Controls.RadioButton();
            this.pdfImportSingleFileBrowseButton = new ZenlaNia.Controls.Button();
            this.pdfImportMultipleFilesBrowseButton = new ZenlaNia.Controls.Button();
            this.pdfImportIncludeSubfoldersCheckBox = new ZenlaNia.Controls.CheckBox();
            this.pdfImportMultipleFilesEditor = new ZenlaNia.Controls.TextEditor();
            this.pdfImportSingleFileEditor = new ZenlaNia.Controls.TextEditor();
            this.pdfImportMultipleFilesRadioButton = new ZenlaNia.Controls.RadioButton();
            this.pdfImportSingleFileRadioButton = new ZenlaNia.Controls.RadioButton();
            this.pdfImportGatherTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pdfImportProgressBar = new System.Windows.Forms.ProgressBar();
            this.pdfImportFilesUltraGrid = new ZenlaNia.Controls.UltraGrid();
            ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.bibliographyImportInfoTextEditor = new ZenlaNia.Controls.TextEditor();
            this.bibliographyRichTextBox = new ZenlaNia.Controls.TextEditor();
            this.redrawPanel = new System.Windows.Forms.Panel();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.customTransformerEditCheckBox = new ZenlaNia.Controls.CheckBox();
            this.nextButton = new ZenlaNia.Controls.ImageButton();
            this.backButton = new ZenlaNia.Controls.ImageButton();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.mainTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            nvivoImportRadioButton = new ZenlaNia.Controls.RadioButton();

            importSourceTabPage.SuspendLayout();
            textTransformerFileSelectionTabPage.SuspendLayout();
            tagDefinitionEncodingTabPage.SuspendLayout();
            personNameParseSettingsTabPage.SuspendLayout();
            applicationDefinitionFileSelectionTabPage.SuspendLayout();
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.SuspendLayout();
            this.literatTabPageControl.SuspendLayout();
            tagDefinitionBibTeXSettingsTabPage.SuspendLayout();
            tabularDefinitionSelectionTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabularDefinitionOptionSet)).BeginInit();
            tabularDefinitionFileSelectionTabPage.SuspendLayout();
            this.tabularDefinitionTableSelectionTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabularDefinitionTableSelectionOptionSet)).BeginInit();
            this.tabularDefinitionEncodingTabPage.SuspendLayout();
            tabularDefinitionDelimiterTabPage.SuspendLayout();
            this.tabularDefinitionFirstLineIsHeaderTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabularDefinitionPreviewUltraGrid)).BeginInit();
            this.referenceTypeMappingTabPage.SuspendLayout();
            this.referenceTypeSelectionTabPage.SuspendLayout();
            this.fieldMappingTabPage.SuspendLayout();
            this.fieldMappingFinishTabPage.SuspendLayout();
            this.customTransformerSaveTabPage.SuspendLayout();
            this.errorMessageTabPage.SuspendLayout();
            referenceListRecordDelimtierTabPage.SuspendLayout();
            ultraTabPageControl3.SuspendLayout();
            this.pdfFileImportSelectionTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdfImportFileOptionsGroupBox)).BeginInit();
            this.pdfImportFileOptionsGroupBox.SuspendLayout();
            this.pdfImportGatherTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdfImportFilesUltraGrid)).BeginInit();
            ultraTabPageControl2.SuspendLayout();
            this.redrawPanel.SuspendLayout();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.SuspendLayout();

            #region importSourceTabPage

            importSourceTabPage.Controls.Add(this.nvivoImportRadioButton);
            importSourceTabPage.Controls.Add(this.pdfImportRadioButton);
            importSourceTabPage.Controls.Add(this.bibliographyImportRadioButton);
            importSourceTabPage.Controls.Add(this.tabularImportRadioButton);
            importSourceTabPage.Controls.Add(this.onlineRequestRadioButton);
            importSourceTabPage.Controls.Add(this.textImportRadioButton);
            importSourceTabPage.Controls.Add(this.applicationImportRadioButton);
            importSourceTabPage.Location = new System.Drawing.Point(0, 0);
            importSourceTabPage.Margin = new System.Windows.Forms.Padding(0);
            importSourceTabPage.Name = "importSourceTabPage";
            importSourceTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region importSourceNvivoRadioButton
            
            this.nvivoImportRadioButton.AutoSize = true;
            this.nvivoImportRadioButton.Location = new System.Drawing.Point(0, 0);
            this.nvivoImportRadioButton.Name = "nvivoImportRadioButton";
            this.nvivoImportRadioButton.Size = new System.Drawing.Size(57, 19);
            this.nvivoImportRadioButton.TabIndex = 6;
            this.nvivoImportRadioButton.TabStop = true;
            this.nvivoImportRadioButton.Text = "NVivo";

            #endregion

            #region pdfImportRadioButton

            this.pdfImportRadioButton.AutoSize = true;
            this.pdfImportRadioButton.Location = new System.Drawing.Point(0, 57);
            this.pdfImportRadioButton.Name = "pdfImportRadioButton";
            this.pdfImportRadioButton.Size = new System.Drawing.Size(211, 19);
            this.pdfImportRadioButton.TabIndex = 2;
            this.pdfImportRadioButton.TabStop = true;
            this.pdfImportRadioButton.Text = "Aus einem Ordner mit PDF-Dateien";

            #endregion

            #region bibliographyImportRadioButton

            this.bibliographyImportRadioButton.AutoSize = true;
            this.bibliographyImportRadioButton.Location = new System.Drawing.Point(0, 95);
            this.bibliographyImportRadioButton.Name = "bibliographyImportRadioButton";
            this.bibliographyImportRadioButton.Size = new System.Drawing.Size(216, 19);
            this.bibliographyImportRadioButton.TabIndex = 4;
            this.bibliographyImportRadioButton.TabStop = true;
            this.bibliographyImportRadioButton.Text = "Aus einer formatierten Bibliographie";

            #endregion

            #region tabularImportRadioButton

            this.tabularImportRadioButton.AutoSize = true;
            this.tabularImportRadioButton.Location = new System.Drawing.Point(0, 76);
            this.tabularImportRadioButton.Name = "tabularImportRadioButton";
            this.tabularImportRadioButton.Size = new System.Drawing.Size(235, 19);
            this.tabularImportRadioButton.TabIndex = 3;
            this.tabularImportRadioButton.TabStop = true;
            this.tabularImportRadioButton.Text = "Aus einer Datei mit tabellarischen Daten";
            this.tabularImportRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region onlineRequestRadioButton

            this.onlineRequestRadioButton.AutoSize = true;
            this.onlineRequestRadioButton.Location = new System.Drawing.Point(0, 114);
            this.onlineRequestRadioButton.Name = "onlineRequestRadioButton";
            this.onlineRequestRadioButton.Size = new System.Drawing.Size(321, 19);
            this.onlineRequestRadioButton.TabIndex = 5;
            this.onlineRequestRadioButton.TabStop = true;
            this.onlineRequestRadioButton.Text = "Aus einem Bibliothekskatalog oder einer Fachdatenbank";
            this.onlineRequestRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region textImportRadioButton

            this.textImportRadioButton.AutoSize = true;
            this.textImportRadioButton.Location = new System.Drawing.Point(0, 38);
            this.textImportRadioButton.Name = "textImportRadioButton";
            this.textImportRadioButton.Size = new System.Drawing.Size(277, 19);
            this.textImportRadioButton.TabIndex = 1;
            this.textImportRadioButton.TabStop = true;
            this.textImportRadioButton.Text = "Aus einer Textdatei (RIS-, BibTeX-formatiert o.ä.)";
            this.textImportRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region applicationImportRadioButton

            this.applicationImportRadioButton.AutoSize = true;
            this.applicationImportRadioButton.Location = new System.Drawing.Point(0, 19);
            this.applicationImportRadioButton.Name = "applicationImportRadioButton";
            this.applicationImportRadioButton.Size = new System.Drawing.Size(226, 19);
            this.applicationImportRadioButton.TabIndex = 0;
            this.applicationImportRadioButton.TabStop = true;
            this.applicationImportRadioButton.Text = "Aus einer anderen Literaturverwaltung";
            this.applicationImportRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region textTransformerFileSelectionTabPage

            textTransformerFileSelectionTabPage.Controls.Add(this.fileSelectionDialogButton);
            textTransformerFileSelectionTabPage.Controls.Add(this.fileNameTextEditor);
            textTransformerFileSelectionTabPage.Controls.Add(this.fileImportRadioButton);
            textTransformerFileSelectionTabPage.Controls.Add(this.clipboardRadioButton);
            textTransformerFileSelectionTabPage.Location = new System.Drawing.Point(-10000, -10000);
            textTransformerFileSelectionTabPage.Margin = new System.Windows.Forms.Padding(0);
            textTransformerFileSelectionTabPage.Name = "textTransformerFileSelectionTabPage";
            textTransformerFileSelectionTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region fileSelectionDialogButton

            this.fileSelectionDialogButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fileSelectionDialogButton.Location = new System.Drawing.Point(421, 103);
            this.fileSelectionDialogButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.fileSelectionDialogButton.Name = "fileSelectionDialogButton";
            this.fileSelectionDialogButton.Size = new System.Drawing.Size(IMPORT_FINISH_TAB_INDEX, 23);
            this.fileSelectionDialogButton.TabIndex = 3;
            this.fileSelectionDialogButton.Text = "Durchsuchen...";
            this.fileSelectionDialogButton.Click += new System.EventHandler(this.textTransformerFileSelectionButton_Click);

            #endregion

            #region fileNameTextEditor

            this.fileNameTextEditor.AllowCut = false;
            this.fileNameTextEditor.AllowPaste = false;
            this.fileNameTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileNameTextEditor.Location = new System.Drawing.Point(0, 49);
            this.fileNameTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.fileNameTextEditor.Multiline = true;
            this.fileNameTextEditor.Name = "fileNameTextEditor";
            this.fileNameTextEditor.ReadOnly = true;
            this.fileNameTextEditor.Size = new System.Drawing.Size(521, 44);
            this.fileNameTextEditor.TabIndex = 2;
            this.fileNameTextEditor.Enter += new System.EventHandler(this.fileNameTextEditor_Enter);

            #endregion

            #region fileImportRadioButton

            this.fileImportRadioButton.AutoSize = true;
            this.fileImportRadioButton.Checked = true;
            this.fileImportRadioButton.Location = new System.Drawing.Point(0, 22);
            this.fileImportRadioButton.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.fileImportRadioButton.Name = "fileImportRadioButton";
            this.fileImportRadioButton.Size = new System.Drawing.Size(146, 19);
            this.fileImportRadioButton.TabIndex = 1;
            this.fileImportRadioButton.TabStop = true;
            this.fileImportRadioButton.Text = "Eine Textdatei einlesen:";
            this.fileImportRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region clipboardRadioButton

            this.clipboardRadioButton.AutoSize = true;
            this.clipboardRadioButton.Location = new System.Drawing.Point(0, 0);
            this.clipboardRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.clipboardRadioButton.Name = "clipboardRadioButton";
            this.clipboardRadioButton.Size = new System.Drawing.Size(258, 19);
            this.clipboardRadioButton.TabIndex = 0;
            this.clipboardRadioButton.Text = "Textdaten in der Zwischenablage verwenden";
            this.clipboardRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region tagDefinitionEncodingTabPage

            tagDefinitionEncodingTabPage.Controls.Add(this.encodingSaveForSessionCheckBox);
            tagDefinitionEncodingTabPage.Controls.Add(this.encodingLabel);
            tagDefinitionEncodingTabPage.Controls.Add(this.encodingSelectionTextEditor);
            tagDefinitionEncodingTabPage.Controls.Add(this.encodingPreviewTextEditor);
            tagDefinitionEncodingTabPage.Location = new System.Drawing.Point(-10000, -10000);
            tagDefinitionEncodingTabPage.Margin = new System.Windows.Forms.Padding(0);
            tagDefinitionEncodingTabPage.Name = "tagDefinitionEncodingTabPage";
            tagDefinitionEncodingTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region encodingSaveForSessionCheckBox

            this.encodingSaveForSessionCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.encodingSaveForSessionCheckBox.AutoSize = true;
            this.encodingSaveForSessionCheckBox.Location = new System.Drawing.Point(184, 331);
            this.encodingSaveForSessionCheckBox.Name = "encodingSaveForSessionCheckBox";
            this.encodingSaveForSessionCheckBox.Size = new System.Drawing.Size(169, 19);
            this.encodingSaveForSessionCheckBox.TabIndex = 1;
            this.encodingSaveForSessionCheckBox.Text = "Für diese Sitzung speichern";

            #endregion

            #region encodingLabel

            this.encodingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.encodingLabel.AutoSize = false;
            this.encodingLabel.Location = new System.Drawing.Point(0, 309);
            this.encodingLabel.Name = "encodingLabel";
            this.encodingLabel.Size = new System.Drawing.Size(176, 15);
            this.encodingLabel.TabIndex = 2;
            this.encodingLabel.Text = "Zeichenkodierung:";

            #endregion

            #region encodingSelectionTextEditor

            this.encodingSelectionTextEditor.AllowCut = false;
            this.encodingSelectionTextEditor.AllowPaste = false;
            this.encodingSelectionTextEditor.AllowUndo = false;
            this.encodingSelectionTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.encodingSelectionTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.encodingSelectionTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.encodingSelectionTextEditor.Location = new System.Drawing.Point(184, 307);
            this.encodingSelectionTextEditor.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.encodingSelectionTextEditor.Name = "encodingSelectionTextEditor";
            this.encodingSelectionTextEditor.ReadOnly = true;
            this.encodingSelectionTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.encodingSelectionTextEditor.Size = new System.Drawing.Size(337, 21);
            this.encodingSelectionTextEditor.TabIndex = 0;
            this.encodingSelectionTextEditor.TextChanged += new System.EventHandler(this.encodingSelectionTextEditor_TextChanged);

            #endregion

            #region encodingPreviewTextEditor

            this.encodingPreviewTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.encodingPreviewTextEditor.Location = new System.Drawing.Point(0, 0);
            this.encodingPreviewTextEditor.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.encodingPreviewTextEditor.Multiline = true;
            this.encodingPreviewTextEditor.Name = "encodingPreviewTextEditor";
            this.encodingPreviewTextEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.encodingPreviewTextEditor.Size = new System.Drawing.Size(521, 295);
            this.encodingPreviewTextEditor.TabIndex = 0;

            #endregion

            #region personNameParseSettingsTabPage

            personNameParseSettingsTabPage.Controls.Add(this.personNameParseSettingsSequenceTextEditor);
            personNameParseSettingsTabPage.Controls.Add(this.personNameParseSettingsSaveForSessionCheckBox);
            personNameParseSettingsTabPage.Controls.Add(this.personNameParseSettingsLabel);
            personNameParseSettingsTabPage.Controls.Add(this.personNameParseSettingsPreviewTextEditor);
            personNameParseSettingsTabPage.Location = new System.Drawing.Point(-10000, -10000);
            personNameParseSettingsTabPage.Name = "personNameParseSettingsTabPage";
            personNameParseSettingsTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region personNameParseSettingsSequenceTextEditor

            this.personNameParseSettingsSequenceTextEditor.AllowCut = false;
            this.personNameParseSettingsSequenceTextEditor.AllowPaste = false;
            this.personNameParseSettingsSequenceTextEditor.AllowUndo = false;
            this.personNameParseSettingsSequenceTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.personNameParseSettingsSequenceTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.personNameParseSettingsSequenceTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.personNameParseSettingsSequenceTextEditor.Location = new System.Drawing.Point(184, 307);
            this.personNameParseSettingsSequenceTextEditor.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.personNameParseSettingsSequenceTextEditor.Name = "personNameParseSettingsSequenceTextEditor";
            this.personNameParseSettingsSequenceTextEditor.ReadOnly = true;
            this.personNameParseSettingsSequenceTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.personNameParseSettingsSequenceTextEditor.Size = new System.Drawing.Size(337, 21);
            this.personNameParseSettingsSequenceTextEditor.TabIndex = 0;

            #endregion

            #region personNameParseSettingsSaveForSessionCheckBox

            this.personNameParseSettingsSaveForSessionCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.personNameParseSettingsSaveForSessionCheckBox.AutoSize = true;
            this.personNameParseSettingsSaveForSessionCheckBox.Location = new System.Drawing.Point(184, 331);
            this.personNameParseSettingsSaveForSessionCheckBox.Name = "personNameParseSettingsSaveForSessionCheckBox";
            this.personNameParseSettingsSaveForSessionCheckBox.Size = new System.Drawing.Size(169, 19);
            this.personNameParseSettingsSaveForSessionCheckBox.TabIndex = 1;
            this.personNameParseSettingsSaveForSessionCheckBox.Text = "Für diese Sitzung speichern";

            #endregion

            #region personNameParseSettingsLabel

            this.personNameParseSettingsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.personNameParseSettingsLabel.AutoSize = false;
            this.personNameParseSettingsLabel.Location = new System.Drawing.Point(0, 309);
            this.personNameParseSettingsLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.personNameParseSettingsLabel.Name = "personNameParseSettingsLabel";
            this.personNameParseSettingsLabel.Size = new System.Drawing.Size(178, 41);
            this.personNameParseSettingsLabel.TabIndex = 6;
            this.personNameParseSettingsLabel.Text = "Reihenfolge ändern zu:";

            #endregion

            #region personNameParseSettingsPreviewTextEditor

            this.personNameParseSettingsPreviewTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.personNameParseSettingsPreviewTextEditor.Location = new System.Drawing.Point(0, 0);
            this.personNameParseSettingsPreviewTextEditor.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.personNameParseSettingsPreviewTextEditor.Multiline = true;
            this.personNameParseSettingsPreviewTextEditor.Name = "personNameParseSettingsPreviewTextEditor";
            this.personNameParseSettingsPreviewTextEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.personNameParseSettingsPreviewTextEditor.Size = new System.Drawing.Size(521, 295);
            this.personNameParseSettingsPreviewTextEditor.TabIndex = 4;

            #endregion

            #region applicationDefinitionFileSelectionTabPage

            applicationDefinitionFileSelectionTabPage.Controls.Add(this.applicationDefinitionFileSelectionButton);
            applicationDefinitionFileSelectionTabPage.Controls.Add(this.applicationDefinitionFileSelectionTextEditor);
            applicationDefinitionFileSelectionTabPage.Location = new System.Drawing.Point(-10000, -10000);
            applicationDefinitionFileSelectionTabPage.Name = "applicationDefinitionFileSelectionTabPage";
            applicationDefinitionFileSelectionTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region applicationDefinitionFileSelectionButton

            this.applicationDefinitionFileSelectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.applicationDefinitionFileSelectionButton.Location = new System.Drawing.Point(421, 50);
            this.applicationDefinitionFileSelectionButton.Name = "applicationDefinitionFileSelectionButton";
            this.applicationDefinitionFileSelectionButton.Size = new System.Drawing.Size(IMPORT_FINISH_TAB_INDEX, 23);
            this.applicationDefinitionFileSelectionButton.TabIndex = 1;
            this.applicationDefinitionFileSelectionButton.Text = "Durchsuchen...";
            this.applicationDefinitionFileSelectionButton.Click += new System.EventHandler(this.applicationDefinitionFileSelectionButton_Click);

            #endregion

            #region applicationDefinitionFileSelectionTextEditor

            this.applicationDefinitionFileSelectionTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.applicationDefinitionFileSelectionTextEditor.Location = new System.Drawing.Point(0, 0);
            this.applicationDefinitionFileSelectionTextEditor.Multiline = true;
            this.applicationDefinitionFileSelectionTextEditor.Name = "applicationDefinitionFileSelectionTextEditor";
            this.applicationDefinitionFileSelectionTextEditor.Size = new System.Drawing.Size(521, 44);
            this.applicationDefinitionFileSelectionTextEditor.TabIndex = 0;

            #endregion

            #region ApplicationDefinitionEndNoteFieldMappingTabPage

            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviResearchNotesFieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteResearchNotesLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviAccessionNumberFieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteAccessionNumberFieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviRecordNumberFieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteRecordNumberLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteSectionFieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteReprintEditionFieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviLabelFieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteLabelFieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviCaptionFieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteCaptionFieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviCustom8FieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteCustom8FieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviCustom7FieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteCustom7FieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviCustom6FieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteCustom6FieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviCustom5FieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteCustom5FieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviCustom4FieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteCustom4FieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviCustom3FieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteCustom3FieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviCustom2FieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteCustom2FieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviCustom1FieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteCustom1FieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviFieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.endNoteFieldLabel);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviReprintEditionFieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Controls.Add(this.citaviSectionFieldTextEditor);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Name = "ApplicationDefinitionEndNoteFieldMappingTabPage";
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region citaviResearchNotesFieldTextEditor

            this.citaviResearchNotesFieldTextEditor.AllowCut = false;
            this.citaviResearchNotesFieldTextEditor.AllowPaste = false;
            this.citaviResearchNotesFieldTextEditor.AllowUndo = false;
            this.citaviResearchNotesFieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviResearchNotesFieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviResearchNotesFieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviResearchNotesFieldTextEditor.Label = this.endNoteResearchNotesLabel;
            this.citaviResearchNotesFieldTextEditor.Location = new System.Drawing.Point(185, 280);
            this.citaviResearchNotesFieldTextEditor.Name = "citaviResearchNotesFieldTextEditor";
            this.citaviResearchNotesFieldTextEditor.ReadOnly = true;
            this.citaviResearchNotesFieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviResearchNotesFieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviResearchNotesFieldTextEditor.TabIndex = 34;

            #endregion

            #region endNoteResearchNotesLabel

            this.endNoteResearchNotesLabel.Location = new System.Drawing.Point(0, 282);
            this.endNoteResearchNotesLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteResearchNotesLabel.Name = "endNoteResearchNotesLabel";
            this.endNoteResearchNotesLabel.Size = new System.Drawing.Size(88, 15);
            this.endNoteResearchNotesLabel.TabIndex = 35;
            this.endNoteResearchNotesLabel.Text = "Research Notes";

            #endregion

            #region citaviAccessionNumberFieldTextEditor

            this.citaviAccessionNumberFieldTextEditor.AllowCut = false;
            this.citaviAccessionNumberFieldTextEditor.AllowPaste = false;
            this.citaviAccessionNumberFieldTextEditor.AllowUndo = false;
            this.citaviAccessionNumberFieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviAccessionNumberFieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviAccessionNumberFieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviAccessionNumberFieldTextEditor.Label = this.endNoteAccessionNumberFieldLabel;
            this.citaviAccessionNumberFieldTextEditor.Location = new System.Drawing.Point(185, MENDELEY_API_TAB_INDEX);
            this.citaviAccessionNumberFieldTextEditor.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.citaviAccessionNumberFieldTextEditor.Name = "citaviAccessionNumberFieldTextEditor";
            this.citaviAccessionNumberFieldTextEditor.ReadOnly = true;
            this.citaviAccessionNumberFieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviAccessionNumberFieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviAccessionNumberFieldTextEditor.TabIndex = 0;

            #endregion

            #region endNoteAccessionNumberFieldLabel

            this.endNoteAccessionNumberFieldLabel.Location = new System.Drawing.Point(0, 30);
            this.endNoteAccessionNumberFieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteAccessionNumberFieldLabel.Name = "endNoteAccessionNumberFieldLabel";
            this.endNoteAccessionNumberFieldLabel.Size = new System.Drawing.Size(107, 15);
            this.endNoteAccessionNumberFieldLabel.TabIndex = 33;
            this.endNoteAccessionNumberFieldLabel.Text = "Accession Number";

            #endregion

            #region citaviRecordNumberFieldTextEditor

            this.citaviRecordNumberFieldTextEditor.AllowCut = false;
            this.citaviRecordNumberFieldTextEditor.AllowPaste = false;
            this.citaviRecordNumberFieldTextEditor.AllowUndo = false;
            this.citaviRecordNumberFieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviRecordNumberFieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviRecordNumberFieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviRecordNumberFieldTextEditor.Label = this.endNoteRecordNumberLabel;
            this.citaviRecordNumberFieldTextEditor.Location = new System.Drawing.Point(185, 259);
            this.citaviRecordNumberFieldTextEditor.Name = "citaviRecordNumberFieldTextEditor";
            this.citaviRecordNumberFieldTextEditor.ReadOnly = true;
            this.citaviRecordNumberFieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviRecordNumberFieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviRecordNumberFieldTextEditor.TabIndex = 11;

            #endregion

            #region endNoteRecordNumberLabel

            this.endNoteRecordNumberLabel.Location = new System.Drawing.Point(0, 261);
            this.endNoteRecordNumberLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteRecordNumberLabel.Name = "endNoteRecordNumberLabel";
            this.endNoteRecordNumberLabel.Size = new System.Drawing.Size(91, 15);
            this.endNoteRecordNumberLabel.TabIndex = 31;
            this.endNoteRecordNumberLabel.Text = "Record Number";

            #endregion

            #region endNoteSectionFieldLabel

            this.endNoteSectionFieldLabel.Location = new System.Drawing.Point(0, 323);
            this.endNoteSectionFieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteSectionFieldLabel.Name = "endNoteSectionFieldLabel";
            this.endNoteSectionFieldLabel.Size = new System.Drawing.Size(46, 15);
            this.endNoteSectionFieldLabel.TabIndex = ZOTERO_API_TAB_INDEX;
            this.endNoteSectionFieldLabel.Text = "Section";

            #endregion

            #region endNoteReprintEditionFieldLabel

            this.endNoteReprintEditionFieldLabel.Location = new System.Drawing.Point(0, 303);
            this.endNoteReprintEditionFieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteReprintEditionFieldLabel.Name = "endNoteReprintEditionFieldLabel";
            this.endNoteReprintEditionFieldLabel.Size = new System.Drawing.Size(85, 15);
            this.endNoteReprintEditionFieldLabel.TabIndex = 25;
            this.endNoteReprintEditionFieldLabel.Text = "Reprint Edition";

            #endregion

            #region citaviLabelFieldTextEditor

            this.citaviLabelFieldTextEditor.AllowCut = false;
            this.citaviLabelFieldTextEditor.AllowPaste = false;
            this.citaviLabelFieldTextEditor.AllowUndo = false;
            this.citaviLabelFieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviLabelFieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviLabelFieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviLabelFieldTextEditor.Label = this.endNoteLabelFieldLabel;
            this.citaviLabelFieldTextEditor.Location = new System.Drawing.Point(185, 238);
            this.citaviLabelFieldTextEditor.Name = "citaviLabelFieldTextEditor";
            this.citaviLabelFieldTextEditor.ReadOnly = true;
            this.citaviLabelFieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviLabelFieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviLabelFieldTextEditor.TabIndex = 10;

            #endregion

            #region endNoteLabelFieldLabel

            this.endNoteLabelFieldLabel.Location = new System.Drawing.Point(0, 240);
            this.endNoteLabelFieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteLabelFieldLabel.Name = "endNoteLabelFieldLabel";
            this.endNoteLabelFieldLabel.Size = new System.Drawing.Size(35, 15);
            this.endNoteLabelFieldLabel.TabIndex = 23;
            this.endNoteLabelFieldLabel.Text = "Label";

            #endregion

            #region citaviCaptionFieldTextEditor

            this.citaviCaptionFieldTextEditor.AllowCut = false;
            this.citaviCaptionFieldTextEditor.AllowPaste = false;
            this.citaviCaptionFieldTextEditor.AllowUndo = false;
            this.citaviCaptionFieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviCaptionFieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviCaptionFieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviCaptionFieldTextEditor.Label = this.endNoteCaptionFieldLabel;
            this.citaviCaptionFieldTextEditor.Location = new System.Drawing.Point(185, 49);
            this.citaviCaptionFieldTextEditor.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.citaviCaptionFieldTextEditor.Name = "citaviCaptionFieldTextEditor";
            this.citaviCaptionFieldTextEditor.ReadOnly = true;
            this.citaviCaptionFieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviCaptionFieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviCaptionFieldTextEditor.TabIndex = 1;

            #endregion

            #region endNoteCaptionFieldLabel

            this.endNoteCaptionFieldLabel.Location = new System.Drawing.Point(0, 51);
            this.endNoteCaptionFieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteCaptionFieldLabel.Name = "endNoteCaptionFieldLabel";
            this.endNoteCaptionFieldLabel.Size = new System.Drawing.Size(49, 15);
            this.endNoteCaptionFieldLabel.TabIndex = 21;
            this.endNoteCaptionFieldLabel.Text = "Caption";

            #endregion

            #region citaviCustom8FieldTextEditor

            this.citaviCustom8FieldTextEditor.AllowCut = false;
            this.citaviCustom8FieldTextEditor.AllowPaste = false;
            this.citaviCustom8FieldTextEditor.AllowUndo = false;
            this.citaviCustom8FieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviCustom8FieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviCustom8FieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviCustom8FieldTextEditor.Label = this.endNoteCustom8FieldLabel;
            this.citaviCustom8FieldTextEditor.Location = new System.Drawing.Point(185, 217);
            this.citaviCustom8FieldTextEditor.Name = "citaviCustom8FieldTextEditor";
            this.citaviCustom8FieldTextEditor.ReadOnly = true;
            this.citaviCustom8FieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviCustom8FieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviCustom8FieldTextEditor.TabIndex = 9;

            #endregion

            #region endNoteCustom8FieldLabel

            this.endNoteCustom8FieldLabel.Location = new System.Drawing.Point(0, 219);
            this.endNoteCustom8FieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteCustom8FieldLabel.Name = "endNoteCustom8FieldLabel";
            this.endNoteCustom8FieldLabel.Size = new System.Drawing.Size(58, 15);
            this.endNoteCustom8FieldLabel.TabIndex = 17;
            this.endNoteCustom8FieldLabel.Text = "Custom 8";

            #endregion

            #region citaviCustom7FieldTextEditor

            this.citaviCustom7FieldTextEditor.AllowCut = false;
            this.citaviCustom7FieldTextEditor.AllowPaste = false;
            this.citaviCustom7FieldTextEditor.AllowUndo = false;
            this.citaviCustom7FieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviCustom7FieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviCustom7FieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviCustom7FieldTextEditor.Label = this.endNoteCustom7FieldLabel;
            this.citaviCustom7FieldTextEditor.Location = new System.Drawing.Point(185, 196);
            this.citaviCustom7FieldTextEditor.Name = "citaviCustom7FieldTextEditor";
            this.citaviCustom7FieldTextEditor.ReadOnly = true;
            this.citaviCustom7FieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviCustom7FieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviCustom7FieldTextEditor.TabIndex = 8;

            #endregion

            #region endNoteCustom7FieldLabel

            this.endNoteCustom7FieldLabel.Location = new System.Drawing.Point(0, 198);
            this.endNoteCustom7FieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteCustom7FieldLabel.Name = "endNoteCustom7FieldLabel";
            this.endNoteCustom7FieldLabel.Size = new System.Drawing.Size(58, 15);
            this.endNoteCustom7FieldLabel.TabIndex = 15;
            this.endNoteCustom7FieldLabel.Text = "Custom 7";

            #endregion

            #region citaviCustom6FieldTextEditor

            this.citaviCustom6FieldTextEditor.AllowCut = false;
            this.citaviCustom6FieldTextEditor.AllowPaste = false;
            this.citaviCustom6FieldTextEditor.AllowUndo = false;
            this.citaviCustom6FieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviCustom6FieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviCustom6FieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviCustom6FieldTextEditor.Label = this.endNoteCustom6FieldLabel;
            this.citaviCustom6FieldTextEditor.Location = new System.Drawing.Point(185, 175);
            this.citaviCustom6FieldTextEditor.Name = "citaviCustom6FieldTextEditor";
            this.citaviCustom6FieldTextEditor.ReadOnly = true;
            this.citaviCustom6FieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviCustom6FieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviCustom6FieldTextEditor.TabIndex = 7;

            #endregion

            #region endNoteCustom6FieldLabel

            this.endNoteCustom6FieldLabel.Location = new System.Drawing.Point(0, 177);
            this.endNoteCustom6FieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteCustom6FieldLabel.Name = "endNoteCustom6FieldLabel";
            this.endNoteCustom6FieldLabel.Size = new System.Drawing.Size(58, 15);
            this.endNoteCustom6FieldLabel.TabIndex = 13;
            this.endNoteCustom6FieldLabel.Text = "Custom 6";

            #endregion

            #region citaviCustom5FieldTextEditor

            this.citaviCustom5FieldTextEditor.AllowCut = false;
            this.citaviCustom5FieldTextEditor.AllowPaste = false;
            this.citaviCustom5FieldTextEditor.AllowUndo = false;
            this.citaviCustom5FieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviCustom5FieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviCustom5FieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviCustom5FieldTextEditor.Label = this.endNoteCustom5FieldLabel;
            this.citaviCustom5FieldTextEditor.Location = new System.Drawing.Point(185, 154);
            this.citaviCustom5FieldTextEditor.Name = "citaviCustom5FieldTextEditor";
            this.citaviCustom5FieldTextEditor.ReadOnly = true;
            this.citaviCustom5FieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviCustom5FieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviCustom5FieldTextEditor.TabIndex = 6;

            #endregion

            #region endNoteCustom5FieldLabel

            this.endNoteCustom5FieldLabel.Location = new System.Drawing.Point(0, 156);
            this.endNoteCustom5FieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteCustom5FieldLabel.Name = "endNoteCustom5FieldLabel";
            this.endNoteCustom5FieldLabel.Size = new System.Drawing.Size(58, 15);
            this.endNoteCustom5FieldLabel.TabIndex = 11;
            this.endNoteCustom5FieldLabel.Text = "Custom 5";

            #endregion

            #region citaviCustom4FieldTextEditor

            this.citaviCustom4FieldTextEditor.AllowCut = false;
            this.citaviCustom4FieldTextEditor.AllowPaste = false;
            this.citaviCustom4FieldTextEditor.AllowUndo = false;
            this.citaviCustom4FieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviCustom4FieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviCustom4FieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviCustom4FieldTextEditor.Label = this.endNoteCustom4FieldLabel;
            this.citaviCustom4FieldTextEditor.Location = new System.Drawing.Point(185, 133);
            this.citaviCustom4FieldTextEditor.Name = "citaviCustom4FieldTextEditor";
            this.citaviCustom4FieldTextEditor.ReadOnly = true;
            this.citaviCustom4FieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviCustom4FieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviCustom4FieldTextEditor.TabIndex = 5;

            #endregion

            #region endNoteCustom4FieldLabel

            this.endNoteCustom4FieldLabel.Location = new System.Drawing.Point(0, 135);
            this.endNoteCustom4FieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteCustom4FieldLabel.Name = "endNoteCustom4FieldLabel";
            this.endNoteCustom4FieldLabel.Size = new System.Drawing.Size(58, 15);
            this.endNoteCustom4FieldLabel.TabIndex = 9;
            this.endNoteCustom4FieldLabel.Text = "Custom 4";

            #endregion

            #region citaviCustom3FieldTextEditor

            this.citaviCustom3FieldTextEditor.AllowCut = false;
            this.citaviCustom3FieldTextEditor.AllowPaste = false;
            this.citaviCustom3FieldTextEditor.AllowUndo = false;
            this.citaviCustom3FieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviCustom3FieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviCustom3FieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviCustom3FieldTextEditor.Label = this.endNoteCustom3FieldLabel;
            this.citaviCustom3FieldTextEditor.Location = new System.Drawing.Point(185, 112);
            this.citaviCustom3FieldTextEditor.Name = "citaviCustom3FieldTextEditor";
            this.citaviCustom3FieldTextEditor.ReadOnly = true;
            this.citaviCustom3FieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviCustom3FieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviCustom3FieldTextEditor.TabIndex = 4;

            #endregion

            #region endNoteCustom3FieldLabel

            this.endNoteCustom3FieldLabel.Location = new System.Drawing.Point(0, 114);
            this.endNoteCustom3FieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteCustom3FieldLabel.Name = "endNoteCustom3FieldLabel";
            this.endNoteCustom3FieldLabel.Size = new System.Drawing.Size(58, 15);
            this.endNoteCustom3FieldLabel.TabIndex = 7;
            this.endNoteCustom3FieldLabel.Text = "Custom 3";

            #endregion

            #region citaviCustom2FieldTextEditor

            this.citaviCustom2FieldTextEditor.AllowCut = false;
            this.citaviCustom2FieldTextEditor.AllowPaste = false;
            this.citaviCustom2FieldTextEditor.AllowUndo = false;
            this.citaviCustom2FieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviCustom2FieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviCustom2FieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviCustom2FieldTextEditor.Label = this.endNoteCustom2FieldLabel;
            this.citaviCustom2FieldTextEditor.Location = new System.Drawing.Point(185, 91);
            this.citaviCustom2FieldTextEditor.Name = "citaviCustom2FieldTextEditor";
            this.citaviCustom2FieldTextEditor.ReadOnly = true;
            this.citaviCustom2FieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviCustom2FieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviCustom2FieldTextEditor.TabIndex = 3;

            #endregion

            #region endNoteCustom2FieldLabel

            this.endNoteCustom2FieldLabel.Location = new System.Drawing.Point(0, 93);
            this.endNoteCustom2FieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteCustom2FieldLabel.Name = "endNoteCustom2FieldLabel";
            this.endNoteCustom2FieldLabel.Size = new System.Drawing.Size(58, 15);
            this.endNoteCustom2FieldLabel.TabIndex = 5;
            this.endNoteCustom2FieldLabel.Text = "Custom 2";

            #endregion

            #region citaviCustom1FieldTextEditor

            this.citaviCustom1FieldTextEditor.AllowCut = false;
            this.citaviCustom1FieldTextEditor.AllowPaste = false;
            this.citaviCustom1FieldTextEditor.AllowUndo = false;
            this.citaviCustom1FieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviCustom1FieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviCustom1FieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviCustom1FieldTextEditor.Label = this.endNoteCustom1FieldLabel;
            this.citaviCustom1FieldTextEditor.Location = new System.Drawing.Point(185, 70);
            this.citaviCustom1FieldTextEditor.Name = "citaviCustom1FieldTextEditor";
            this.citaviCustom1FieldTextEditor.ReadOnly = true;
            this.citaviCustom1FieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviCustom1FieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviCustom1FieldTextEditor.TabIndex = 2;

            #endregion

            #region endNoteCustom1FieldLabel

            this.endNoteCustom1FieldLabel.Location = new System.Drawing.Point(0, 72);
            this.endNoteCustom1FieldLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.endNoteCustom1FieldLabel.Name = "endNoteCustom1FieldLabel";
            this.endNoteCustom1FieldLabel.Size = new System.Drawing.Size(58, 15);
            this.endNoteCustom1FieldLabel.TabIndex = 3;
            this.endNoteCustom1FieldLabel.Text = "Custom 1";

            #endregion

            #region citaviFieldLabel

            this.citaviFieldLabel.Location = new System.Drawing.Point(186, 0);
            this.citaviFieldLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.citaviFieldLabel.Name = "citaviFieldLabel";
            this.citaviFieldLabel.Size = new System.Drawing.Size(64, 15);
            this.citaviFieldLabel.TabIndex = 2;
            this.citaviFieldLabel.Text = "Citavi-Feld";

            #endregion

            #region endNoteFieldLabel

            this.endNoteFieldLabel.Location = new System.Drawing.Point(0, 0);
            this.endNoteFieldLabel.Margin = new System.Windows.Forms.Padding(0);
            this.endNoteFieldLabel.Name = "endNoteFieldLabel";
            this.endNoteFieldLabel.Size = new System.Drawing.Size(80, 15);
            this.endNoteFieldLabel.TabIndex = 1;
            this.endNoteFieldLabel.Text = "EndNote-Feld";

            #endregion

            #region citaviReprintEditionFieldTextEditor

            this.citaviReprintEditionFieldTextEditor.AllowCut = false;
            this.citaviReprintEditionFieldTextEditor.AllowPaste = false;
            this.citaviReprintEditionFieldTextEditor.AllowUndo = false;
            this.citaviReprintEditionFieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviReprintEditionFieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviReprintEditionFieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviReprintEditionFieldTextEditor.Label = this.endNoteReprintEditionFieldLabel;
            this.citaviReprintEditionFieldTextEditor.Location = new System.Drawing.Point(185, 301);
            this.citaviReprintEditionFieldTextEditor.Name = "citaviReprintEditionFieldTextEditor";
            this.citaviReprintEditionFieldTextEditor.ReadOnly = true;
            this.citaviReprintEditionFieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviReprintEditionFieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviReprintEditionFieldTextEditor.TabIndex = 12;

            #endregion

            #region citaviSectionFieldTextEditor

            this.citaviSectionFieldTextEditor.AllowCut = false;
            this.citaviSectionFieldTextEditor.AllowPaste = false;
            this.citaviSectionFieldTextEditor.AllowUndo = false;
            this.citaviSectionFieldTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviSectionFieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citaviSectionFieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.citaviSectionFieldTextEditor.Label = this.endNoteSectionFieldLabel;
            this.citaviSectionFieldTextEditor.Location = new System.Drawing.Point(185, 321);
            this.citaviSectionFieldTextEditor.Name = "citaviSectionFieldTextEditor";
            this.citaviSectionFieldTextEditor.ReadOnly = true;
            this.citaviSectionFieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.citaviSectionFieldTextEditor.Size = new System.Drawing.Size(336, 21);
            this.citaviSectionFieldTextEditor.TabIndex = 13;

            #endregion

            #region literatTabPageControl

            this.literatTabPageControl.Controls.Add(this.applicationDefinitionLiteRatShortTitleRadioButton);
            this.literatTabPageControl.Controls.Add(this.applicationDefinitionLiteRatCreateShortTitleRadioButton);
            this.literatTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.literatTabPageControl.Name = "literatTabPageControl";
            this.literatTabPageControl.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region applicationDefinitionLiteRatShortTitleRadioButton

            this.applicationDefinitionLiteRatShortTitleRadioButton.AutoSize = true;
            this.applicationDefinitionLiteRatShortTitleRadioButton.Location = new System.Drawing.Point(0, 19);
            this.applicationDefinitionLiteRatShortTitleRadioButton.Name = "applicationDefinitionLiteRatShortTitleRadioButton";
            this.applicationDefinitionLiteRatShortTitleRadioButton.Size = new System.Drawing.Size(202, 19);
            this.applicationDefinitionLiteRatShortTitleRadioButton.TabIndex = 1;
            this.applicationDefinitionLiteRatShortTitleRadioButton.Text = "Die in LiteRat vorhandenen Kürzel";

            #endregion

            #region applicationDefinitionLiteRatCreateShortTitleRadioButton

            this.applicationDefinitionLiteRatCreateShortTitleRadioButton.AutoSize = true;
            this.applicationDefinitionLiteRatCreateShortTitleRadioButton.Checked = true;
            this.applicationDefinitionLiteRatCreateShortTitleRadioButton.Location = new System.Drawing.Point(0, 0);
            this.applicationDefinitionLiteRatCreateShortTitleRadioButton.Name = "applicationDefinitionLiteRatCreateShortTitleRadioButton";
            this.applicationDefinitionLiteRatCreateShortTitleRadioButton.Size = new System.Drawing.Size(268, 19);
            this.applicationDefinitionLiteRatCreateShortTitleRadioButton.TabIndex = 0;
            this.applicationDefinitionLiteRatCreateShortTitleRadioButton.TabStop = true;
            this.applicationDefinitionLiteRatCreateShortTitleRadioButton.Text = "Den von Citavi automatisch erstellten Kurztitel";

            #endregion

            #region tagDefinitionBibTeXSettingsTabPage

            tagDefinitionBibTeXSettingsTabPage.Controls.Add(this.tagDefinitionBibTeXReplaceKeyCheckBox);
            tagDefinitionBibTeXSettingsTabPage.Location = new System.Drawing.Point(-10000, -10000);
            tagDefinitionBibTeXSettingsTabPage.Name = "tagDefinitionBibTeXSettingsTabPage";
            tagDefinitionBibTeXSettingsTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region tagDefinitionBibTeXReplaceKeyCheckBox

            this.tagDefinitionBibTeXReplaceKeyCheckBox.AutoSize = true;
            this.tagDefinitionBibTeXReplaceKeyCheckBox.Location = new System.Drawing.Point(0, 0);
            this.tagDefinitionBibTeXReplaceKeyCheckBox.Name = "tagDefinitionBibTeXReplaceKeyCheckBox";
            this.tagDefinitionBibTeXReplaceKeyCheckBox.Size = new System.Drawing.Size(196, 19);
            this.tagDefinitionBibTeXReplaceKeyCheckBox.TabIndex = 0;
            this.tagDefinitionBibTeXReplaceKeyCheckBox.Text = "Importierte BibTeX Keys ersetzen";

            #endregion

            #region tabularDefinitionSelectionTabPage

            tabularDefinitionSelectionTabPage.Controls.Add(this.tabularDefinitionOptionSet);
            tabularDefinitionSelectionTabPage.Location = new System.Drawing.Point(-10000, -10000);
            tabularDefinitionSelectionTabPage.Name = "tabularDefinitionSelectionTabPage";
            tabularDefinitionSelectionTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region tabularDefinitionOptionSet

            this.tabularDefinitionOptionSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabularDefinitionOptionSet.GlyphInfo = Infragistics.Win.UIElementDrawParams.StandardRadioButtonGlyphInfo;
            this.tabularDefinitionOptionSet.ItemSpacingVertical = 5;
            this.tabularDefinitionOptionSet.Location = new System.Drawing.Point(0, 0);
            this.tabularDefinitionOptionSet.Name = "tabularDefinitionOptionSet";
            this.tabularDefinitionOptionSet.Size = new System.Drawing.Size(584, 351);
            this.tabularDefinitionOptionSet.TabIndex = 0;
            this.tabularDefinitionOptionSet.ValueChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region tabularDefinitionFileSelectionTabPage

            tabularDefinitionFileSelectionTabPage.Controls.Add(this.tabularDefinitionFileSelectionButton);
            tabularDefinitionFileSelectionTabPage.Controls.Add(this.tabularDefinitionFileSelectionTextEditor);
            tabularDefinitionFileSelectionTabPage.Location = new System.Drawing.Point(-10000, -10000);
            tabularDefinitionFileSelectionTabPage.Name = "tabularDefinitionFileSelectionTabPage";
            tabularDefinitionFileSelectionTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region tabularDefinitionFileSelectionButton

            this.tabularDefinitionFileSelectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tabularDefinitionFileSelectionButton.Location = new System.Drawing.Point(421, 54);
            this.tabularDefinitionFileSelectionButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.tabularDefinitionFileSelectionButton.Name = "tabularDefinitionFileSelectionButton";
            this.tabularDefinitionFileSelectionButton.Size = new System.Drawing.Size(IMPORT_FINISH_TAB_INDEX, 23);
            this.tabularDefinitionFileSelectionButton.TabIndex = 1;
            this.tabularDefinitionFileSelectionButton.Text = "Durchsuchen...";
            this.tabularDefinitionFileSelectionButton.Click += new System.EventHandler(this.tabularDefinitionFileSelectionButton_Click);

            #endregion

            #region tabularDefinitionFileSelectionTextEditor

            this.tabularDefinitionFileSelectionTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabularDefinitionFileSelectionTextEditor.Location = new System.Drawing.Point(0, 0);
            this.tabularDefinitionFileSelectionTextEditor.Multiline = true;
            this.tabularDefinitionFileSelectionTextEditor.Name = "tabularDefinitionFileSelectionTextEditor";
            this.tabularDefinitionFileSelectionTextEditor.Size = new System.Drawing.Size(521, 44);
            this.tabularDefinitionFileSelectionTextEditor.TabIndex = 0;

            #endregion

            #region tabularDefinitionTableSelectionTabPage

            this.tabularDefinitionTableSelectionTabPage.Controls.Add(this.tabularDefinitionTableSelectionOptionSet);
            this.tabularDefinitionTableSelectionTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.tabularDefinitionTableSelectionTabPage.Name = "tabularDefinitionTableSelectionTabPage";
            this.tabularDefinitionTableSelectionTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region tabularDefinitionTableSelectionOptionSet

            this.tabularDefinitionTableSelectionOptionSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabularDefinitionTableSelectionOptionSet.ItemSpacingVertical = 5;
            this.tabularDefinitionTableSelectionOptionSet.Location = new System.Drawing.Point(0, 0);
            this.tabularDefinitionTableSelectionOptionSet.Name = "tabularDefinitionTableSelectionOptionSet";
            this.tabularDefinitionTableSelectionOptionSet.Size = new System.Drawing.Size(584, 351);
            this.tabularDefinitionTableSelectionOptionSet.TabIndex = 0;

            #endregion

            #region tabularDefinitionEncodingTabPage

            this.tabularDefinitionEncodingTabPage.Controls.Add(this.tabularDefinitionEncodingLabel);
            this.tabularDefinitionEncodingTabPage.Controls.Add(this.tabularDefinitionEncodingTextEditor);
            this.tabularDefinitionEncodingTabPage.Controls.Add(this.tabularDefinitionEncodingPreviewTextEditor);
            this.tabularDefinitionEncodingTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.tabularDefinitionEncodingTabPage.Name = "tabularDefinitionEncodingTabPage";
            this.tabularDefinitionEncodingTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region tabularDefinitionEncodingLabel

            this.tabularDefinitionEncodingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tabularDefinitionEncodingLabel.AutoSize = false;
            this.tabularDefinitionEncodingLabel.Location = new System.Drawing.Point(0, 321);
            this.tabularDefinitionEncodingLabel.Name = "tabularDefinitionEncodingLabel";
            this.tabularDefinitionEncodingLabel.Size = new System.Drawing.Size(176, 15);
            this.tabularDefinitionEncodingLabel.TabIndex = 5;
            this.tabularDefinitionEncodingLabel.Text = "Zeichenkodierung:";

            #endregion

            #region tabularDefinitionEncodingTextEditor

            this.tabularDefinitionEncodingTextEditor.AllowCut = false;
            this.tabularDefinitionEncodingTextEditor.AllowPaste = false;
            this.tabularDefinitionEncodingTextEditor.AllowUndo = false;
            this.tabularDefinitionEncodingTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabularDefinitionEncodingTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tabularDefinitionEncodingTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.tabularDefinitionEncodingTextEditor.Location = new System.Drawing.Point(184, 319);
            this.tabularDefinitionEncodingTextEditor.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.tabularDefinitionEncodingTextEditor.Name = "tabularDefinitionEncodingTextEditor";
            this.tabularDefinitionEncodingTextEditor.ReadOnly = true;
            this.tabularDefinitionEncodingTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.tabularDefinitionEncodingTextEditor.Size = new System.Drawing.Size(337, 21);
            this.tabularDefinitionEncodingTextEditor.TabIndex = 0;
            this.tabularDefinitionEncodingTextEditor.TextChanged += new System.EventHandler(this.encodingSelectionTextEditor_TextChanged);

            #endregion

            #region tabularDefinitionEncodingPreviewTextEditor

            this.tabularDefinitionEncodingPreviewTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabularDefinitionEncodingPreviewTextEditor.Location = new System.Drawing.Point(0, 0);
            this.tabularDefinitionEncodingPreviewTextEditor.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.tabularDefinitionEncodingPreviewTextEditor.Multiline = true;
            this.tabularDefinitionEncodingPreviewTextEditor.Name = "tabularDefinitionEncodingPreviewTextEditor";
            this.tabularDefinitionEncodingPreviewTextEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.tabularDefinitionEncodingPreviewTextEditor.Size = new System.Drawing.Size(521, 307);
            this.tabularDefinitionEncodingPreviewTextEditor.TabIndex = 3;

            #endregion

            #region tabularDefinitionDelimiterTabPage

            tabularDefinitionDelimiterTabPage.Controls.Add(this.tabularDefinitionDelimiterOtherTextEditor);
            tabularDefinitionDelimiterTabPage.Controls.Add(this.tabularDefinitionDelimiterOtherRadioButton);
            tabularDefinitionDelimiterTabPage.Controls.Add(this.tabularDefinitionDelimiterCommaRadioButton);
            tabularDefinitionDelimiterTabPage.Controls.Add(this.tabularDefinitionDelimiterSemiColonRadioButton);
            tabularDefinitionDelimiterTabPage.Controls.Add(this.tabularDefinitionDelimiterTabRadioButton);
            tabularDefinitionDelimiterTabPage.Location = new System.Drawing.Point(-10000, -10000);
            tabularDefinitionDelimiterTabPage.Name = "tabularDefinitionDelimiterTabPage";
            tabularDefinitionDelimiterTabPage.Size = new System.Drawing.Size(584, 351);
            tabularDefinitionDelimiterTabPage.Paint += new System.Windows.Forms.PaintEventHandler(this.tabularDefinitionDelimiterTabPage_Paint);

            #endregion

            #region tabularDefinitionDelimiterOtherTextEditor

            this.tabularDefinitionDelimiterOtherTextEditor.Location = new System.Drawing.Point(77, 57);
            this.tabularDefinitionDelimiterOtherTextEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.tabularDefinitionDelimiterOtherTextEditor.Name = "tabularDefinitionDelimiterOtherTextEditor";
            this.tabularDefinitionDelimiterOtherTextEditor.Size = new System.Drawing.Size(101, 21);
            this.tabularDefinitionDelimiterOtherTextEditor.TabIndex = 4;
            this.tabularDefinitionDelimiterOtherTextEditor.Enter += new System.EventHandler(this.tabularDefinitionDelimiterOtherTextEditor_Enter);

            #endregion

            #region tabularDefinitionDelimiterOtherRadioButton

            this.tabularDefinitionDelimiterOtherRadioButton.AutoSize = true;
            this.tabularDefinitionDelimiterOtherRadioButton.Location = new System.Drawing.Point(0, 57);
            this.tabularDefinitionDelimiterOtherRadioButton.Name = "tabularDefinitionDelimiterOtherRadioButton";
            this.tabularDefinitionDelimiterOtherRadioButton.Size = new System.Drawing.Size(66, 19);
            this.tabularDefinitionDelimiterOtherRadioButton.TabIndex = 3;
            this.tabularDefinitionDelimiterOtherRadioButton.Text = "Andere:";
            this.tabularDefinitionDelimiterOtherRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region tabularDefinitionDelimiterCommaRadioButton

            this.tabularDefinitionDelimiterCommaRadioButton.AutoSize = true;
            this.tabularDefinitionDelimiterCommaRadioButton.Location = new System.Drawing.Point(0, 38);
            this.tabularDefinitionDelimiterCommaRadioButton.Name = "tabularDefinitionDelimiterCommaRadioButton";
            this.tabularDefinitionDelimiterCommaRadioButton.Size = new System.Drawing.Size(67, 19);
            this.tabularDefinitionDelimiterCommaRadioButton.TabIndex = 2;
            this.tabularDefinitionDelimiterCommaRadioButton.Text = "Komma";
            this.tabularDefinitionDelimiterCommaRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region tabularDefinitionDelimiterSemiColonRadioButton

            this.tabularDefinitionDelimiterSemiColonRadioButton.AutoSize = true;
            this.tabularDefinitionDelimiterSemiColonRadioButton.Location = new System.Drawing.Point(0, 19);
            this.tabularDefinitionDelimiterSemiColonRadioButton.Name = "tabularDefinitionDelimiterSemiColonRadioButton";
            this.tabularDefinitionDelimiterSemiColonRadioButton.Size = new System.Drawing.Size(81, 19);
            this.tabularDefinitionDelimiterSemiColonRadioButton.TabIndex = 1;
            this.tabularDefinitionDelimiterSemiColonRadioButton.Text = "Semikolon";
            this.tabularDefinitionDelimiterSemiColonRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region tabularDefinitionDelimiterTabRadioButton

            this.tabularDefinitionDelimiterTabRadioButton.AutoSize = true;
            this.tabularDefinitionDelimiterTabRadioButton.Checked = true;
            this.tabularDefinitionDelimiterTabRadioButton.Location = new System.Drawing.Point(0, 0);
            this.tabularDefinitionDelimiterTabRadioButton.Name = "tabularDefinitionDelimiterTabRadioButton";
            this.tabularDefinitionDelimiterTabRadioButton.Size = new System.Drawing.Size(73, 19);
            this.tabularDefinitionDelimiterTabRadioButton.TabIndex = 0;
            this.tabularDefinitionDelimiterTabRadioButton.TabStop = true;
            this.tabularDefinitionDelimiterTabRadioButton.Text = "Tabstopp";
            this.tabularDefinitionDelimiterTabRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region tabularDefinitionFirstLineIsHeaderTabPage

            this.tabularDefinitionFirstLineIsHeaderTabPage.Controls.Add(this.tabularDefinitionPreviewUltraGrid);
            this.tabularDefinitionFirstLineIsHeaderTabPage.Controls.Add(this.tabularDefinitionPreviewLabel);
            this.tabularDefinitionFirstLineIsHeaderTabPage.Controls.Add(this.tabularDefinitionFirstLineIsHeaderNoRadioButton);
            this.tabularDefinitionFirstLineIsHeaderTabPage.Controls.Add(this.tabularDefinitionFirstLineIsHeaderYesRadioButton);
            this.tabularDefinitionFirstLineIsHeaderTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.tabularDefinitionFirstLineIsHeaderTabPage.Name = "tabularDefinitionFirstLineIsHeaderTabPage";
            this.tabularDefinitionFirstLineIsHeaderTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region tabularDefinitionPreviewUltraGrid

            this.tabularDefinitionPreviewUltraGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            tabularDefinitionPreviewUltraGrid_Appearance.BackColor = System.Drawing.SystemColors.Window;
            tabularDefinitionPreviewUltraGrid_Appearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Appearance = tabularDefinitionPreviewUltraGrid_Appearance;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            tabularDefinitionPreviewUltraGrid_GroupByBox_Appearance.BackColor = System.Drawing.SystemColors.ActiveBorder;
            tabularDefinitionPreviewUltraGrid_GroupByBox_Appearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
            tabularDefinitionPreviewUltraGrid_GroupByBox_Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            tabularDefinitionPreviewUltraGrid_GroupByBox_Appearance.BorderColor = System.Drawing.SystemColors.Window;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.GroupByBox.Appearance = tabularDefinitionPreviewUltraGrid_GroupByBox_Appearance;
            tabularDefinitionPreviewUltraGrid_GroupByBox_BandLabelAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = tabularDefinitionPreviewUltraGrid_GroupByBox_BandLabelAppearance;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            tabularDefinitionPreviewUltraGrid_GroupByBox_PromptAppearance.BackColor = System.Drawing.SystemColors.ControlLightLight;
            tabularDefinitionPreviewUltraGrid_GroupByBox_PromptAppearance.BackColor2 = System.Drawing.SystemColors.Control;
            tabularDefinitionPreviewUltraGrid_GroupByBox_PromptAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            tabularDefinitionPreviewUltraGrid_GroupByBox_PromptAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.GroupByBox.PromptAppearance = tabularDefinitionPreviewUltraGrid_GroupByBox_PromptAppearance;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            tabularDefinitionPreviewUltraGrid_Override_ActiveCellAppearance.BackColor = System.Drawing.SystemColors.Window;
            tabularDefinitionPreviewUltraGrid_Override_ActiveCellAppearance.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.ActiveCellAppearance = tabularDefinitionPreviewUltraGrid_Override_ActiveCellAppearance;
            tabularDefinitionPreviewUltraGrid_Override_ActiveRowAppearance.BackColor = System.Drawing.SystemColors.Highlight;
            tabularDefinitionPreviewUltraGrid_Override_ActiveRowAppearance.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.ActiveRowAppearance = tabularDefinitionPreviewUltraGrid_Override_ActiveRowAppearance;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            tabularDefinitionPreviewUltraGrid_Override_CardAreaAppearance.BackColor = System.Drawing.SystemColors.Window;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.CardAreaAppearance = tabularDefinitionPreviewUltraGrid_Override_CardAreaAppearance;
            tabularDefinitionPreviewUltraGrid_Override_CellAppearance.BorderColor = System.Drawing.Color.Silver;
            tabularDefinitionPreviewUltraGrid_Override_CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.CellAppearance = tabularDefinitionPreviewUltraGrid_Override_CellAppearance;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.CellPadding = 0;
            tabularDefinitionPreviewUltraGrid_Override_GroupByRowAppearance.BackColor = System.Drawing.SystemColors.Control;
            tabularDefinitionPreviewUltraGrid_Override_GroupByRowAppearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
            tabularDefinitionPreviewUltraGrid_Override_GroupByRowAppearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            tabularDefinitionPreviewUltraGrid_Override_GroupByRowAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            tabularDefinitionPreviewUltraGrid_Override_GroupByRowAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.GroupByRowAppearance = tabularDefinitionPreviewUltraGrid_Override_GroupByRowAppearance;
            tabularDefinitionPreviewUltraGrid_Override_HeaderAppearance.TextHAlignAsString = "Left";
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.HeaderAppearance = tabularDefinitionPreviewUltraGrid_Override_HeaderAppearance;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            tabularDefinitionPreviewUltraGrid_Override_RowAppearance.BackColor = System.Drawing.SystemColors.Window;
            tabularDefinitionPreviewUltraGrid_Override_RowAppearance.BorderColor = System.Drawing.Color.Silver;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.RowAppearance = tabularDefinitionPreviewUltraGrid_Override_RowAppearance;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            tabularDefinitionPreviewUltraGrid_Override_TemplateAddRowAppearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.Override.TemplateAddRowAppearance = tabularDefinitionPreviewUltraGrid_Override_TemplateAddRowAppearance;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.tabularDefinitionPreviewUltraGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.tabularDefinitionPreviewUltraGrid.Location = new System.Drawing.Point(0, 79);
            this.tabularDefinitionPreviewUltraGrid.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.tabularDefinitionPreviewUltraGrid.Name = "tabularDefinitionPreviewUltraGrid";
            this.tabularDefinitionPreviewUltraGrid.Size = new System.Drawing.Size(519, 269);
            this.tabularDefinitionPreviewUltraGrid.TabIndex = 2;

            #endregion

            #region tabularDefinitionPreviewLabel

            this.tabularDefinitionPreviewLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabularDefinitionPreviewLabel.AutoSize = false;
            this.tabularDefinitionPreviewLabel.Location = new System.Drawing.Point(0, 51);
            this.tabularDefinitionPreviewLabel.Name = "tabularDefinitionPreviewLabel";
            this.tabularDefinitionPreviewLabel.Size = new System.Drawing.Size(519, 25);
            this.tabularDefinitionPreviewLabel.TabIndex = 3;
            this.tabularDefinitionPreviewLabel.Text = "Preview of the beginning of the file:";

            #endregion

            #region tabularDefinitionFirstLineIsHeaderNoRadioButton

            this.tabularDefinitionFirstLineIsHeaderNoRadioButton.AutoSize = true;
            this.tabularDefinitionFirstLineIsHeaderNoRadioButton.Checked = true;
            this.tabularDefinitionFirstLineIsHeaderNoRadioButton.Location = new System.Drawing.Point(0, 19);
            this.tabularDefinitionFirstLineIsHeaderNoRadioButton.Name = "tabularDefinitionFirstLineIsHeaderNoRadioButton";
            this.tabularDefinitionFirstLineIsHeaderNoRadioButton.Size = new System.Drawing.Size(50, 19);
            this.tabularDefinitionFirstLineIsHeaderNoRadioButton.TabIndex = 1;
            this.tabularDefinitionFirstLineIsHeaderNoRadioButton.TabStop = true;
            this.tabularDefinitionFirstLineIsHeaderNoRadioButton.Text = "No";
            this.tabularDefinitionFirstLineIsHeaderNoRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region tabularDefinitionFirstLineIsHeaderYesRadioButton

            this.tabularDefinitionFirstLineIsHeaderYesRadioButton.AutoSize = true;
            this.tabularDefinitionFirstLineIsHeaderYesRadioButton.Location = new System.Drawing.Point(0, 0);
            this.tabularDefinitionFirstLineIsHeaderYesRadioButton.Name = "tabularDefinitionFirstLineIsHeaderYesRadioButton";
            this.tabularDefinitionFirstLineIsHeaderYesRadioButton.Size = new System.Drawing.Size(35, 19);
            this.tabularDefinitionFirstLineIsHeaderYesRadioButton.TabIndex = 0;
            this.tabularDefinitionFirstLineIsHeaderYesRadioButton.Text = "Yes";
            this.tabularDefinitionFirstLineIsHeaderYesRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region referenceTypeMappingTabPage

            this.referenceTypeMappingTabPage.Controls.Add(this.referenceTypeMappingControl);
            this.referenceTypeMappingTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.referenceTypeMappingTabPage.Name = "referenceTypeMappingTabPage";
            this.referenceTypeMappingTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region referenceTypeMappingControl

            this.referenceTypeMappingControl.AutoScroll = true;
            this.referenceTypeMappingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.referenceTypeMappingControl.Location = new System.Drawing.Point(0, 0);
            this.referenceTypeMappingControl.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.referenceTypeMappingControl.Name = "referenceTypeMappingControl";
            this.referenceTypeMappingControl.Size = new System.Drawing.Size(584, 351);
            this.referenceTypeMappingControl.TabIndex = 0;

            #endregion

            #region referenceTypeSelectionTabPage

            this.referenceTypeSelectionTabPage.Controls.Add(this.referenceTypeSelectionTextEditor);
            this.referenceTypeSelectionTabPage.Controls.Add(this.referenceTypeLabel);
            this.referenceTypeSelectionTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.referenceTypeSelectionTabPage.Name = "referenceTypeSelectionTabPage";
            this.referenceTypeSelectionTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region referenceTypeSelectionTextEditor

            this.referenceTypeSelectionTextEditor.AllowCut = false;
            this.referenceTypeSelectionTextEditor.AllowPaste = false;
            this.referenceTypeSelectionTextEditor.AllowUndo = false;
            this.referenceTypeSelectionTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.referenceTypeSelectionTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.referenceTypeSelectionTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FlatButton;
            this.referenceTypeSelectionTextEditor.Label = this.referenceTypeLabel;
            this.referenceTypeSelectionTextEditor.Location = new System.Drawing.Point(232, 0);
            this.referenceTypeSelectionTextEditor.Name = "referenceTypeSelectionTextEditor";
            this.referenceTypeSelectionTextEditor.ReadOnly = true;
            this.referenceTypeSelectionTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.referenceTypeSelectionTextEditor.Size = new System.Drawing.Size(289, 21);
            this.referenceTypeSelectionTextEditor.TabIndex = 1;

            #endregion

            #region referenceTypeLabel

            this.referenceTypeLabel.Location = new System.Drawing.Point(0, 0);
            this.referenceTypeLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.referenceTypeLabel.Name = "referenceTypeLabel";
            this.referenceTypeLabel.Size = new System.Drawing.Size(96, 15);
            this.referenceTypeLabel.TabIndex = 0;
            this.referenceTypeLabel.Text = "Dokumententyp:";

            #endregion

            #region fieldMappingTabPage

            this.fieldMappingTabPage.Controls.Add(this.fieldMappingEditor);
            this.fieldMappingTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.fieldMappingTabPage.Name = "fieldMappingTabPage";
            this.fieldMappingTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region fieldMappingEditor

            this.fieldMappingEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fieldMappingEditor.Location = new System.Drawing.Point(0, 0);
            this.fieldMappingEditor.Name = "fieldMappingEditor";
            this.fieldMappingEditor.Size = new System.Drawing.Size(584, 351);
            this.fieldMappingEditor.TabIndex = 0;
            this.fieldMappingEditor.ImportFieldChanged += new System.ComponentModel.PropertyChangedEventHandler(this._importFieldMappingEditor_ImportFieldChanged);

            #endregion

            #region fieldMappingFinishTabPage

            this.fieldMappingFinishTabPage.Controls.Add(this.fieldMappingFinishSaveRadioButton);
            this.fieldMappingFinishTabPage.Controls.Add(this.fieldMappingFinishNewFieldMappingRadioButton);
            this.fieldMappingFinishTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.fieldMappingFinishTabPage.Name = "fieldMappingFinishTabPage";
            this.fieldMappingFinishTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region fieldMappingFinishSaveRadioButton

            this.fieldMappingFinishSaveRadioButton.AutoEllipsis = true;
            this.fieldMappingFinishSaveRadioButton.Checked = true;
            this.fieldMappingFinishSaveRadioButton.Location = new System.Drawing.Point(0, 22);
            this.fieldMappingFinishSaveRadioButton.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.fieldMappingFinishSaveRadioButton.Name = "fieldMappingFinishSaveRadioButton";
            this.fieldMappingFinishSaveRadioButton.Size = new System.Drawing.Size(85, 17);
            this.fieldMappingFinishSaveRadioButton.TabIndex = 1;
            this.fieldMappingFinishSaveRadioButton.TabStop = true;
            this.fieldMappingFinishSaveRadioButton.Text = "No";

            #endregion

            #region fieldMappingFinishNewFieldMappingRadioButton

            this.fieldMappingFinishNewFieldMappingRadioButton.AutoEllipsis = true;
            this.fieldMappingFinishNewFieldMappingRadioButton.Location = new System.Drawing.Point(0, 0);
            this.fieldMappingFinishNewFieldMappingRadioButton.Name = "fieldMappingFinishNewFieldMappingRadioButton";
            this.fieldMappingFinishNewFieldMappingRadioButton.Size = new System.Drawing.Size(85, 17);
            this.fieldMappingFinishNewFieldMappingRadioButton.TabIndex = 0;
            this.fieldMappingFinishNewFieldMappingRadioButton.Text = "Yes";

            #endregion

            #region customTransformerSaveTabPage

            this.customTransformerSaveTabPage.Controls.Add(this.customTransformerHelpContextTextEditor);
            this.customTransformerSaveTabPage.Controls.Add(this.customTransformerHelpContextLabel);
            this.customTransformerSaveTabPage.Controls.Add(this.customTransformerNameTextEditor);
            this.customTransformerSaveTabPage.Controls.Add(this.customTransformerSaveYesRadioButton);
            this.customTransformerSaveTabPage.Controls.Add(this.customTransformerSaveNoRadioButton);
            this.customTransformerSaveTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.customTransformerSaveTabPage.Name = "customTransformerSaveTabPage";
            this.customTransformerSaveTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region customTransformerHelpContextTextEditor

            this.customTransformerHelpContextTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customTransformerHelpContextTextEditor.Location = new System.Drawing.Point(0, 75);
            this.customTransformerHelpContextTextEditor.Multiline = true;
            this.customTransformerHelpContextTextEditor.Name = "customTransformerHelpContextTextEditor";
            this.customTransformerHelpContextTextEditor.Size = new System.Drawing.Size(521, 286);
            this.customTransformerHelpContextTextEditor.TabIndex = 3;

            #endregion

            #region customTransformerHelpContextLabel

            this.customTransformerHelpContextLabel.Location = new System.Drawing.Point(0, 54);
            this.customTransformerHelpContextLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.customTransformerHelpContextLabel.Name = "customTransformerHelpContextLabel";
            this.customTransformerHelpContextLabel.Size = new System.Drawing.Size(55, 15);
            this.customTransformerHelpContextLabel.TabIndex = 2;
            this.customTransformerHelpContextLabel.Text = "Hilfetext:";

            #endregion

            #region customTransformerNameTextEditor

            this.customTransformerNameTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customTransformerNameTextEditor.Location = new System.Drawing.Point(187, 22);
            this.customTransformerNameTextEditor.Name = "customTransformerNameTextEditor";
            this.customTransformerNameTextEditor.Size = new System.Drawing.Size(334, 21);
            this.customTransformerNameTextEditor.TabIndex = 1;

            #endregion

            #region customTransformerSaveYesRadioButton

            this.customTransformerSaveYesRadioButton.AutoEllipsis = true;
            this.customTransformerSaveYesRadioButton.Checked = true;
            this.customTransformerSaveYesRadioButton.Location = new System.Drawing.Point(0, 22);
            this.customTransformerSaveYesRadioButton.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.customTransformerSaveYesRadioButton.Name = "customTransformerSaveYesRadioButton";
            this.customTransformerSaveYesRadioButton.Size = new System.Drawing.Size(171, 17);
            this.customTransformerSaveYesRadioButton.TabIndex = 0;
            this.customTransformerSaveYesRadioButton.TabStop = true;
            this.customTransformerSaveYesRadioButton.Text = "Ja, unter dem Namen:";
            this.customTransformerSaveYesRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

            #endregion

            #region customTransformerSaveNoRadioButton

            this.customTransformerSaveNoRadioButton.AutoEllipsis = true;
            this.customTransformerSaveNoRadioButton.Location = new System.Drawing.Point(0, 0);
            this.customTransformerSaveNoRadioButton.Name = "customTransformerSaveNoRadioButton";
            this.customTransformerSaveNoRadioButton.Size = new System.Drawing.Size(154, 17);
            this.customTransformerSaveNoRadioButton.TabIndex = 0;
            this.customTransformerSaveNoRadioButton.Text = "No";

            #endregion

            #region errorMessageTabPage

            this.errorMessageTabPage.Controls.Add(this.errorMessageTextEditor);
            this.errorMessageTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.errorMessageTabPage.Name = "errorMessageTabPage";
            this.errorMessageTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region errorMessageTextEditor

            this.errorMessageTextEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.errorMessageTextEditor.Location = new System.Drawing.Point(0, 0);
            this.errorMessageTextEditor.Name = "errorMessageTextEditor";
            this.errorMessageTextEditor.Size = new System.Drawing.Size(584, 351);
            this.errorMessageTextEditor.TabIndex = 0;

            #endregion

            #region textTransformerTagLayoutTabPage

            textTransformerTagLayoutTabPage.Location = new System.Drawing.Point(-10000, -10000);
            textTransformerTagLayoutTabPage.Name = "textTransformerTagLayoutTabPage";
            textTransformerTagLayoutTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region textTransformerRecordLayoutTabPage

            textTransformerRecordLayoutTabPage.Location = new System.Drawing.Point(-10000, -10000);
            textTransformerRecordLayoutTabPage.Name = "textTransformerRecordLayoutTabPage";
            textTransformerRecordLayoutTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region referenceListRecordDelimtierTabPage

            referenceListRecordDelimtierTabPage.Controls.Add(this.referenceListDocumentLayoutControl);
            referenceListRecordDelimtierTabPage.Location = new System.Drawing.Point(-10000, -10000);
            referenceListRecordDelimtierTabPage.Name = "referenceListRecordDelimtierTabPage";
            referenceListRecordDelimtierTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region referenceListDocumentLayoutControl

            this.referenceListDocumentLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.referenceListDocumentLayoutControl.Location = new System.Drawing.Point(0, 0);
            this.referenceListDocumentLayoutControl.Name = "referenceListDocumentLayoutControl";
            this.referenceListDocumentLayoutControl.Size = new System.Drawing.Size(584, 351);
            this.referenceListDocumentLayoutControl.TabIndex = 0;

            #endregion

            #region ultraTabPageControl3

            ultraTabPageControl3.Controls.Add(this.transformerList);
            ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl3.Name = "ultraTabPageControl3";
            ultraTabPageControl3.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region transformerList

            this.transformerList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transformerList.Location = new System.Drawing.Point(0, 0);
            this.transformerList.Name = "transformerList";
            this.transformerList.Size = new System.Drawing.Size(584, 351);
            this.transformerList.TabIndex = 0;

            #endregion

            #region pdfFileImportSelectionTabPage

            this.pdfFileImportSelectionTabPage.Controls.Add(this.pdfImportFileOptionsGroupBox);
            this.pdfFileImportSelectionTabPage.Controls.Add(this.pdfImportSingleFileBrowseButton);
            this.pdfFileImportSelectionTabPage.Controls.Add(this.pdfImportMultipleFilesBrowseButton);
            this.pdfFileImportSelectionTabPage.Controls.Add(this.pdfImportIncludeSubfoldersCheckBox);
            this.pdfFileImportSelectionTabPage.Controls.Add(this.pdfImportMultipleFilesEditor);
            this.pdfFileImportSelectionTabPage.Controls.Add(this.pdfImportSingleFileEditor);
            this.pdfFileImportSelectionTabPage.Controls.Add(this.pdfImportMultipleFilesRadioButton);
            this.pdfFileImportSelectionTabPage.Controls.Add(this.pdfImportSingleFileRadioButton);
            this.pdfFileImportSelectionTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.pdfFileImportSelectionTabPage.Name = "pdfFileImportSelectionTabPage";
            this.pdfFileImportSelectionTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region pdfImportFileOptionsGroupBox

            this.pdfImportFileOptionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfImportFileOptionsGroupBox.Controls.Add(this.pdfImportFileOptionsInfoLabel);
            this.pdfImportFileOptionsGroupBox.Controls.Add(this.pdfImportCopyFilesRadioButton);
            this.pdfImportFileOptionsGroupBox.Controls.Add(this.pdfImportRenameFileCheckBox);
            this.pdfImportFileOptionsGroupBox.Controls.Add(this.pdfImportMoveFilesRadioButton);
            this.pdfImportFileOptionsGroupBox.Controls.Add(this.pdfImportLinkRadioButton);
            this.pdfImportFileOptionsGroupBox.Location = new System.Drawing.Point(0, 180);
            this.pdfImportFileOptionsGroupBox.Name = "pdfImportFileOptionsGroupBox";
            this.pdfImportFileOptionsGroupBox.Size = new System.Drawing.Size(521, 145);
            this.pdfImportFileOptionsGroupBox.TabIndex = 7;
            this.pdfImportFileOptionsGroupBox.Text = "Dateioptionen";

            #endregion

            #region pdfImportFileOptionsInfoLabel

            this.pdfImportFileOptionsInfoLabel.Location = new System.Drawing.Point(38, 115);
            this.pdfImportFileOptionsInfoLabel.Name = "pdfImportFileOptionsInfoLabel";
            this.pdfImportFileOptionsInfoLabel.Size = new System.Drawing.Size(330, 15);
            this.pdfImportFileOptionsInfoLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.pdfImportFileOptionsInfoLabel.TabIndex = 4;
            this.pdfImportFileOptionsInfoLabel.TabStop = true;
            this.pdfImportFileOptionsInfoLabel.Text = "Wir empfehlen, die Datei(en) zu kopieren oder zu verschieben";
            this.pdfImportFileOptionsInfoLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.pdfImportFileOptionsInfoLabel_LinkClicked);

            #endregion

            #region pdfImportCopyFilesRadioButton

            this.pdfImportCopyFilesRadioButton.AutoSize = true;
            this.pdfImportCopyFilesRadioButton.Checked = true;
            this.pdfImportCopyFilesRadioButton.Location = new System.Drawing.Point(18, 25);
            this.pdfImportCopyFilesRadioButton.Name = "pdfImportCopyFilesRadioButton";
            this.pdfImportCopyFilesRadioButton.Size = new System.Drawing.Size(180, 19);
            this.pdfImportCopyFilesRadioButton.TabIndex = 0;
            this.pdfImportCopyFilesRadioButton.TabStop = true;
            this.pdfImportCopyFilesRadioButton.Text = "In das Citavi-Projekt kopieren";

            #endregion

            #region pdfImportRenameFileCheckBox

            this.pdfImportRenameFileCheckBox.AutoSize = true;
            this.pdfImportRenameFileCheckBox.Checked = true;
            this.pdfImportRenameFileCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.pdfImportRenameFileCheckBox.Location = new System.Drawing.Point(18, 65);
            this.pdfImportRenameFileCheckBox.Name = "pdfImportRenameFileCheckBox";
            this.pdfImportRenameFileCheckBox.Size = new System.Drawing.Size(285, 19);
            this.pdfImportRenameFileCheckBox.TabIndex = 2;
            this.pdfImportRenameFileCheckBox.Text = "Citavi-Kurztitel als neuen Dateinamen verwenden";

            #endregion

            #region pdfImportMoveFilesRadioButton

            this.pdfImportMoveFilesRadioButton.AutoSize = true;
            this.pdfImportMoveFilesRadioButton.Location = new System.Drawing.Point(18, 45);
            this.pdfImportMoveFilesRadioButton.Name = "pdfImportMoveFilesRadioButton";
            this.pdfImportMoveFilesRadioButton.Size = new System.Drawing.Size(197, 19);
            this.pdfImportMoveFilesRadioButton.TabIndex = 1;
            this.pdfImportMoveFilesRadioButton.Text = "In das Citavi-Projekt verschieben";

            #endregion

            #region pdfImportLinkRadioButton

            this.pdfImportLinkRadioButton.AutoSize = true;
            this.pdfImportLinkRadioButton.Location = new System.Drawing.Point(18, 95);
            this.pdfImportLinkRadioButton.Name = "pdfImportLinkRadioButton";
            this.pdfImportLinkRadioButton.Size = new System.Drawing.Size(282, 19);
            this.pdfImportLinkRadioButton.TabIndex = 3;
            this.pdfImportLinkRadioButton.Text = "Nur verknüpfen, ohne den Speicherort zu ändern";

            #endregion

            #region pdfImportSingleFileBrowseButton

            this.pdfImportSingleFileBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfImportSingleFileBrowseButton.Location = new System.Drawing.Point(421, 51);
            this.pdfImportSingleFileBrowseButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
            this.pdfImportSingleFileBrowseButton.Name = "pdfImportSingleFileBrowseButton";
            this.pdfImportSingleFileBrowseButton.Size = new System.Drawing.Size(IMPORT_FINISH_TAB_INDEX, 23);
            this.pdfImportSingleFileBrowseButton.TabIndex = 2;
            this.pdfImportSingleFileBrowseButton.Text = "Durchsuchen...";
            this.pdfImportSingleFileBrowseButton.Click += new System.EventHandler(this.pdfImportSingleFileEditor_Click);

            #endregion

            #region pdfImportMultipleFilesBrowseButton

            this.pdfImportMultipleFilesBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfImportMultipleFilesBrowseButton.Location = new System.Drawing.Point(421, 131);
            this.pdfImportMultipleFilesBrowseButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
            this.pdfImportMultipleFilesBrowseButton.Name = "pdfImportMultipleFilesBrowseButton";
            this.pdfImportMultipleFilesBrowseButton.Size = new System.Drawing.Size(IMPORT_FINISH_TAB_INDEX, 23);
            this.pdfImportMultipleFilesBrowseButton.TabIndex = 6;
            this.pdfImportMultipleFilesBrowseButton.Text = "Durchsuchen...";
            this.pdfImportMultipleFilesBrowseButton.Click += new System.EventHandler(this.pdfImportMultipleFilesEditor_Click);

            #endregion

            #region pdfImportIncludeSubfoldersCheckBox

            this.pdfImportIncludeSubfoldersCheckBox.AutoSize = true;
            this.pdfImportIncludeSubfoldersCheckBox.Checked = true;
            this.pdfImportIncludeSubfoldersCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.pdfImportIncludeSubfoldersCheckBox.Location = new System.Drawing.Point(18, 130);
            this.pdfImportIncludeSubfoldersCheckBox.Name = "pdfImportIncludeSubfoldersCheckBox";
            this.pdfImportIncludeSubfoldersCheckBox.Size = new System.Drawing.Size(159, 19);
            this.pdfImportIncludeSubfoldersCheckBox.TabIndex = 5;
            this.pdfImportIncludeSubfoldersCheckBox.Text = "Unterordner einschließen";

            #endregion

            #region pdfImportMultipleFilesEditor

            this.pdfImportMultipleFilesEditor.AllowCut = false;
            this.pdfImportMultipleFilesEditor.AllowPaste = false;
            this.pdfImportMultipleFilesEditor.AllowUndo = false;
            this.pdfImportMultipleFilesEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfImportMultipleFilesEditor.Location = new System.Drawing.Point(18, 105);
            this.pdfImportMultipleFilesEditor.Name = "pdfImportMultipleFilesEditor";
            this.pdfImportMultipleFilesEditor.ReadOnly = true;
            this.pdfImportMultipleFilesEditor.Size = new System.Drawing.Size(503, 21);
            this.pdfImportMultipleFilesEditor.TabIndex = 4;

            #endregion

            #region pdfImportSingleFileEditor

            this.pdfImportSingleFileEditor.AllowCut = false;
            this.pdfImportSingleFileEditor.AllowPaste = false;
            this.pdfImportSingleFileEditor.AllowUndo = false;
            this.pdfImportSingleFileEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfImportSingleFileEditor.Location = new System.Drawing.Point(18, 25);
            this.pdfImportSingleFileEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.pdfImportSingleFileEditor.Name = "pdfImportSingleFileEditor";
            this.pdfImportSingleFileEditor.ReadOnly = true;
            this.pdfImportSingleFileEditor.Size = new System.Drawing.Size(503, 21);
            this.pdfImportSingleFileEditor.TabIndex = 1;

            #endregion

            #region pdfImportMultipleFilesRadioButton

            this.pdfImportMultipleFilesRadioButton.AutoSize = true;
            this.pdfImportMultipleFilesRadioButton.Checked = true;
            this.pdfImportMultipleFilesRadioButton.Location = new System.Drawing.Point(0, 80);
            this.pdfImportMultipleFilesRadioButton.Name = "pdfImportMultipleFilesRadioButton";
            this.pdfImportMultipleFilesRadioButton.Size = new System.Drawing.Size(177, 19);
            this.pdfImportMultipleFilesRadioButton.TabIndex = 3;
            this.pdfImportMultipleFilesRadioButton.TabStop = true;
            this.pdfImportMultipleFilesRadioButton.Text = "Alle Dateien in einem Ordner";

            #endregion

            #region pdfImportSingleFileRadioButton

            this.pdfImportSingleFileRadioButton.AutoSize = true;
            this.pdfImportSingleFileRadioButton.Location = new System.Drawing.Point(0, 0);
            this.pdfImportSingleFileRadioButton.Name = "pdfImportSingleFileRadioButton";
            this.pdfImportSingleFileRadioButton.Size = new System.Drawing.Size(123, 19);
            this.pdfImportSingleFileRadioButton.TabIndex = 0;
            this.pdfImportSingleFileRadioButton.Text = "Eine einzelne Datei";

            #endregion

            #region pdfImportGatherTabPage

            this.pdfImportGatherTabPage.Controls.Add(this.pdfImportProgressBar);
            this.pdfImportGatherTabPage.Controls.Add(this.pdfImportFilesUltraGrid);
            this.pdfImportGatherTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.pdfImportGatherTabPage.Name = "pdfImportGatherTabPage";
            this.pdfImportGatherTabPage.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region pdfImportProgressBar

            this.pdfImportProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfImportProgressBar.Location = new System.Drawing.Point(0, 335);
            this.pdfImportProgressBar.Name = "pdfImportProgressBar";
            this.pdfImportProgressBar.Size = new System.Drawing.Size(521, 23);
            this.pdfImportProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pdfImportProgressBar.TabIndex = 15;

            #endregion

            #region pdfImportFilesUltraGrid

            this.pdfImportFilesUltraGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            pdfImportFilesUltraGrid_Appearance.BackColor = System.Drawing.SystemColors.Window;
            pdfImportFilesUltraGrid_Appearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.pdfImportFilesUltraGrid.DisplayLayout.Appearance = pdfImportFilesUltraGrid_Appearance;
            this.pdfImportFilesUltraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            pdfImportFilesUltraGrid_UltraGridBand0.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            pdfImportFilesUltraGrid_UltraGridBand0.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            pdfImportFilesUltraGrid_UltraGridBand0.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            pdfImportFilesUltraGrid_UltraGridBand0.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            pdfImportFilesUltraGrid_UltraGridBand0.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            pdfImportFilesUltraGrid_UltraGridBand0.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
            this.pdfImportFilesUltraGrid.DisplayLayout.BandsSerializer.Add(pdfImportFilesUltraGrid_UltraGridBand0);
            this.pdfImportFilesUltraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.pdfImportFilesUltraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.pdfImportFilesUltraGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_Appearance.BackColor = System.Drawing.SystemColors.ActiveBorder;
            pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_Appearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
            pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_Appearance.BorderColor = System.Drawing.SystemColors.Window;
            this.pdfImportFilesUltraGrid.DisplayLayout.GroupByBox.Appearance = pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_Appearance;
            pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_BandLabelAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
            this.pdfImportFilesUltraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_BandLabelAppearance;
            this.pdfImportFilesUltraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_PromptAppearance.BackColor = System.Drawing.SystemColors.ControlLightLight;
            pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_PromptAppearance.BackColor2 = System.Drawing.SystemColors.Control;
            pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_PromptAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_PromptAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
            this.pdfImportFilesUltraGrid.DisplayLayout.GroupByBox.PromptAppearance = pdfImportFilesUltraGrid_UltraGridBand0_GroupByBox_PromptAppearance;
            this.pdfImportFilesUltraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.pdfImportFilesUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_ActiveCellAppearance.BackColor = System.Drawing.SystemColors.Window;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_ActiveCellAppearance.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.ActiveCellAppearance = pdfImportFilesUltraGrid_UltraGridBand0_Override_ActiveCellAppearance;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_ActiveRowAppearance.BackColor = System.Drawing.SystemColors.Highlight;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_ActiveRowAppearance.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.ActiveRowAppearance = pdfImportFilesUltraGrid_UltraGridBand0_Override_ActiveRowAppearance;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_CardAreaAppearance.BackColor = System.Drawing.SystemColors.Window;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.CardAreaAppearance = pdfImportFilesUltraGrid_UltraGridBand0_Override_CardAreaAppearance;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_CellAppearance.BorderColor = System.Drawing.Color.Silver;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.CellAppearance = pdfImportFilesUltraGrid_UltraGridBand0_Override_CellAppearance;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.CellPadding = 0;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_GroupByRowAppearance.BackColor = System.Drawing.SystemColors.Control;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_GroupByRowAppearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_GroupByRowAppearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_GroupByRowAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_GroupByRowAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.GroupByRowAppearance = pdfImportFilesUltraGrid_UltraGridBand0_Override_GroupByRowAppearance;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_HeaderAppearance.TextHAlignAsString = "Left";
            pdfImportFilesUltraGrid_UltraGridBand0_Override_HeaderAppearance.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.HeaderAppearance = pdfImportFilesUltraGrid_UltraGridBand0_Override_HeaderAppearance;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_RowAppearance.BackColor = System.Drawing.SystemColors.Window;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_RowAppearance.BorderColor = System.Drawing.Color.Silver;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.RowAppearance = pdfImportFilesUltraGrid_UltraGridBand0_Override_RowAppearance;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            pdfImportFilesUltraGrid_UltraGridBand0_Override_TemplateAddRowAppearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pdfImportFilesUltraGrid.DisplayLayout.Override.TemplateAddRowAppearance = pdfImportFilesUltraGrid_UltraGridBand0_Override_TemplateAddRowAppearance;
            this.pdfImportFilesUltraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.pdfImportFilesUltraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.pdfImportFilesUltraGrid.DisplayLayout.UseFixedHeaders = true;
            this.pdfImportFilesUltraGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.pdfImportFilesUltraGrid.Location = new System.Drawing.Point(0, 0);
            this.pdfImportFilesUltraGrid.Name = "pdfImportFilesUltraGrid";
            this.pdfImportFilesUltraGrid.Size = new System.Drawing.Size(521, 332);
            this.pdfImportFilesUltraGrid.TabIndex = 14;
            this.pdfImportFilesUltraGrid.Text = "ultraGrid1";

            #endregion

            #region ultraTabPageControl2

            ultraTabPageControl2.Controls.Add(this.bibliographyImportInfoTextEditor);
            ultraTabPageControl2.Controls.Add(this.bibliographyRichTextBox);
            ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl2.Name = "ultraTabPageControl2";
            ultraTabPageControl2.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region bibliographyImportInfoTextEditor

            bibliographyImportInfoTextEditor.AllowCut = false;
            bibliographyImportInfoTextEditor.AllowPaste = false;
            bibliographyImportInfoTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            bibliographyImportInfoTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            bibliographyImportInfoTextEditor.Location = new System.Drawing.Point(0, 0);
            bibliographyImportInfoTextEditor.Multiline = true;
            bibliographyImportInfoTextEditor.Name = "bibliographyImportInfoTextEditor";
            bibliographyImportInfoTextEditor.ReadOnly = true;
            bibliographyImportInfoTextEditor.ShowFocusBorder = false;
            bibliographyImportInfoTextEditor.Size = new System.Drawing.Size(584, 92);
            bibliographyImportInfoTextEditor.TabIndex = 1;

            #endregion

            #region bibliographyRichTextBox

            this.bibliographyRichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bibliographyRichTextBox.Location = new System.Drawing.Point(0, 105);
            this.bibliographyRichTextBox.Multiline = true;
            this.bibliographyRichTextBox.Name = "bibliographyRichTextBox";
            this.bibliographyRichTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.bibliographyRichTextBox.Size = new System.Drawing.Size(584, 246);
            this.bibliographyRichTextBox.TabIndex = 0;

            #endregion

            #region redrawPanel

            this.redrawPanel.Controls.Add(this.paddingPanel);
            this.redrawPanel.Controls.Add(this.helpBox);
            this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redrawPanel.Location = new System.Drawing.Point(0, 0);
            this.redrawPanel.Margin = new System.Windows.Forms.Padding(0);
            this.redrawPanel.Name = "redrawPanel";
            this.redrawPanel.Size = new System.Drawing.Size(824, 464);
            this.redrawPanel.TabIndex = 0;

            #endregion

            #region paddingPanel

            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(624, 464);
            this.paddingPanel.TabIndex = 0;

            #endregion

            #region contentPanel

            this.contentPanel.Controls.Add(this.customTransformerEditCheckBox);
            this.contentPanel.Controls.Add(this.nextButton);
            this.contentPanel.Controls.Add(this.backButton);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.mainTabControl);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(584, 434);
            this.contentPanel.TabIndex = 4;

            #endregion

            #region customTransformerEditCheckBox

            this.customTransformerEditCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.customTransformerEditCheckBox.AutoSize = true;
            this.customTransformerEditCheckBox.Location = new System.Drawing.Point(0, 411);
            this.customTransformerEditCheckBox.Name = "customTransformerEditCheckBox";
            this.customTransformerEditCheckBox.Size = new System.Drawing.Size(82, 19);
            this.customTransformerEditCheckBox.TabIndex = 3;
            this.customTransformerEditCheckBox.Text = "Edit";
            this.customTransformerEditCheckBox.UseVisualStyleBackColor = true;
            this.customTransformerEditCheckBox.Visible = false;

            #endregion

            #region nextButton

            this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            Infragistics.Win.Appearance nextButton_Appearance = new Infragistics.Win.Appearance();
            nextButton_Appearance.Image = ZenlaNia.Citavi.Shell.Properties.Resources.NextButtonIcon;
            nextButton_Appearance.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.nextButton.Appearance = nextButton_Appearance;
            this.nextButton.Location = new System.Drawing.Point(405, 410);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(85, 23);
            this.nextButton.TabIndex = 0;
            this.nextButton.Text = "Next";
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);

            #endregion

            #region backButton

            this.backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            Infragistics.Win.Appearance backButton_Appearance = new Infragistics.Win.Appearance();
            backButton_Appearance.Image = ZenlaNia.Citavi.Shell.Properties.Resources.BackButtonIcon;
            this.backButton.Appearance = backButton_Appearance;
            this.backButton.Location = new System.Drawing.Point(314, 410);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(85, 23);
            this.backButton.TabIndex = 2;
            this.backButton.Text = "Zurück";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);

            #endregion

            #region titleLabel

            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.titleLabel.AutoSize = false;
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(584, 45);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Wizard;
            this.titleLabel.TabIndex = 4;
            this.titleLabel.Text = "Aus welcher Quelle stammen die zu importierenden Daten?";

            #endregion

            #region mainTabControl

            this.mainTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTabControl.Controls.Add(ultraTabSharedControlsPage1);
            this.mainTabControl.Controls.Add(importSourceTabPage);
            this.mainTabControl.Controls.Add(textTransformerFileSelectionTabPage);
            this.mainTabControl.Controls.Add(tagDefinitionEncodingTabPage);
            this.mainTabControl.Controls.Add(personNameParseSettingsTabPage);
            this.mainTabControl.Controls.Add(applicationDefinitionFileSelectionTabPage);
            this.mainTabControl.Controls.Add(this.ApplicationDefinitionEndNoteFieldMappingTabPage);
            this.mainTabControl.Controls.Add(this.literatTabPageControl);
            this.mainTabControl.Controls.Add(tagDefinitionBibTeXSettingsTabPage);
            this.mainTabControl.Controls.Add(tabularDefinitionSelectionTabPage);
            this.mainTabControl.Controls.Add(tabularDefinitionFileSelectionTabPage);
            this.mainTabControl.Controls.Add(this.tabularDefinitionTableSelectionTabPage);
            this.mainTabControl.Controls.Add(this.tabularDefinitionFirstLineIsHeaderTabPage);
            this.mainTabControl.Controls.Add(this.tabularDefinitionEncodingTabPage);
            this.mainTabControl.Controls.Add(tabularDefinitionDelimiterTabPage);
            this.mainTabControl.Controls.Add(this.referenceTypeMappingTabPage);
            this.mainTabControl.Controls.Add(this.referenceTypeSelectionTabPage);
            this.mainTabControl.Controls.Add(this.fieldMappingTabPage);
            this.mainTabControl.Controls.Add(this.fieldMappingFinishTabPage);
            this.mainTabControl.Controls.Add(this.customTransformerSaveTabPage);
            this.mainTabControl.Controls.Add(this.errorMessageTabPage);
            this.mainTabControl.Controls.Add(textTransformerTagLayoutTabPage);
            this.mainTabControl.Controls.Add(textTransformerRecordLayoutTabPage);
            this.mainTabControl.Controls.Add(referenceListRecordDelimtierTabPage);
            this.mainTabControl.Controls.Add(ultraTabPageControl3);
            this.mainTabControl.Controls.Add(this.pdfFileImportSelectionTabPage);
            this.mainTabControl.Controls.Add(this.pdfImportGatherTabPage);
            this.mainTabControl.Controls.Add(ultraTabPageControl2);
            this.mainTabControl.Location = new System.Drawing.Point(0, 50);
            this.mainTabControl.Margin = new System.Windows.Forms.Padding(0, 40, 0, 10);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SharedControlsPage = ultraTabSharedControlsPage1;
            this.mainTabControl.Size = new System.Drawing.Size(584, 351);
            this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.mainTabControl.TabIndex = 3;
            importSourceUltraTab.Key = "ImportSourceTab";
            importSourceUltraTab.TabPage = importSourceTabPage;
            importSourceUltraTab.Text = "ImportSourceTab";
            tagDefinitionFileSelectionUltraTab.Key = "TagDefinitionFileSelectionTab";
            tagDefinitionFileSelectionUltraTab.TabPage = textTransformerFileSelectionTabPage;
            tagDefinitionFileSelectionUltraTab.Text = "TagDefinitionFileSelectionTab";
            tagDefinitionEncodingSelectionUltraTab.Key = "TagDefinitionEncodingSelectionTab";
            tagDefinitionEncodingSelectionUltraTab.TabPage = tagDefinitionEncodingTabPage;
            tagDefinitionEncodingSelectionUltraTab.Text = "TagDefinitionEncodingSelectionTab";
            tagDefinitionPersonNameParseSettingsUltraTab.Key = "TagDefinitionPersonNameParseSettingsTab";
            tagDefinitionPersonNameParseSettingsUltraTab.TabPage = personNameParseSettingsTabPage;
            tagDefinitionPersonNameParseSettingsUltraTab.Text = "TagDefinitionPersonNameParseSettingsTab";
            applicationDefinitionFileSelectionUltraTab.Key = "ApplicationDefinitionFileSelection";
            applicationDefinitionFileSelectionUltraTab.TabPage = applicationDefinitionFileSelectionTabPage;
            applicationDefinitionFileSelectionUltraTab.Text = "ApplicationDefinitionFileSelection";
            applicationDefinitionEndNoteFieldMappingUltraTab.Key = "ApplicationDefinitionEndNoteFieldMappingTab";
            applicationDefinitionEndNoteFieldMappingUltraTab.TabPage = this.ApplicationDefinitionEndNoteFieldMappingTabPage;
            applicationDefinitionEndNoteFieldMappingUltraTab.Text = "ApplicationDefinitionEndNoteFieldMappingTab";
            applicationDefinitionLiteRatShortTitleUltraTab.Key = "ApplicationDefinitionLiteRatShortTitleTab";
            applicationDefinitionLiteRatShortTitleUltraTab.TabPage = this.literatTabPageControl;
            applicationDefinitionLiteRatShortTitleUltraTab.Text = "ApplicationDefinitionLiteRatShortTitleTab";
            tagDefinitionBibTeXSettingsUltraTab.Key = "TagDefinitionBibTeXSettingsTab";
            tagDefinitionBibTeXSettingsUltraTab.TabPage = tagDefinitionBibTeXSettingsTabPage;
            tagDefinitionBibTeXSettingsUltraTab.Text = "TagDefinitionBibTeXSettingsTab";
            tabularDefinitionUltraTab.Key = "TabularDefinitionTab";
            tabularDefinitionUltraTab.TabPage = tabularDefinitionSelectionTabPage;
            tabularDefinitionUltraTab.Text = "TabularDefinitionTab";
            tabularDefinitionFileSelectionUltraTab.Key = "TabularDefinitionFileSelectionTab";
            tabularDefinitionFileSelectionUltraTab.TabPage = tabularDefinitionFileSelectionTabPage;
            tabularDefinitionFileSelectionUltraTab.Text = "TabularDefinitionFileSelectionTab";
            tabularDefinitionTableSelectionUltraTab.Key = "TabularDefinitionTableSelectionTab";
            tabularDefinitionTableSelectionUltraTab.TabPage = this.tabularDefinitionTableSelectionTabPage;
            tabularDefinitionTableSelectionUltraTab.Text = "TabularDefinitionTableSelectionTab";
            tabularDefinitionEncodingSelectionUltraTab.Key = "TabularDefinitionEncodingSelectionTab";
            tabularDefinitionEncodingSelectionUltraTab.TabPage = this.tabularDefinitionEncodingTabPage;
            tabularDefinitionEncodingSelectionUltraTab.Text = "TabularDefinitionEncodingSelectionTab";
            tabularDefinitionDelimiterUltraTab.Key = "TabularDefinitionDelimiterTab";
            tabularDefinitionDelimiterUltraTab.TabPage = tabularDefinitionDelimiterTabPage;
            tabularDefinitionDelimiterUltraTab.Text = "TabularDefinitionDelimiterTab";
            tabularDefinitionFirstLineIsHeaderUltraTab.Key = "TabularDefinitionFirstLineIsHeaderTab";
            tabularDefinitionFirstLineIsHeaderUltraTab.TabPage = this.tabularDefinitionFirstLineIsHeaderTabPage;
            tabularDefinitionFirstLineIsHeaderUltraTab.Text = "TabularDefinitionFirstLineIsHeaderTab";
            referenceTypeMappingUltraTab.Key = "ReferenceTypeMappingTab";
            referenceTypeMappingUltraTab.TabPage = this.referenceTypeMappingTabPage;
            referenceTypeMappingUltraTab.Text = "ReferenceTypeMappingTab";
            referenceTypeSelectionUltraTab.Key = "ReferenceTypeSelectionTab";
            referenceTypeSelectionUltraTab.TabPage = this.referenceTypeSelectionTabPage;
            referenceTypeSelectionUltraTab.Text = "ReferenceTypeSelectionTab";
            fieldMappingUltraTab.Key = "FieldMappingTab";
            fieldMappingUltraTab.TabPage = this.fieldMappingTabPage;
            fieldMappingUltraTab.Text = "FieldMappingTab";
            fieldMappingFinishUltraTab.Key = "FieldMappingFinishTab";
            fieldMappingFinishUltraTab.TabPage = this.fieldMappingFinishTabPage;
            fieldMappingFinishUltraTab.Text = "FieldMappingFinishTab";
            customTransformerSaveUltraTab.Key = "CustomTransformerSaveTab";
            customTransformerSaveUltraTab.TabPage = this.customTransformerSaveTabPage;
            customTransformerSaveUltraTab.Text = "CustomTransformerSaveTab";
            errorMessageUltraTab.Key = "ErrorMessageTab";
            errorMessageUltraTab.TabPage = this.errorMessageTabPage;
            errorMessageUltraTab.Text = "ErrorMessageTab";
            textTransformerTagLayoutUltraTab.Key = "TextTransformerLayoutTab";
            textTransformerTagLayoutUltraTab.TabPage = textTransformerTagLayoutTabPage;
            textTransformerTagLayoutUltraTab.Text = "TextTransformerTagLayoutTab";
            textTransformerRecordLayoutUltraTab.Key = "TextTransformerRecordLayoutTab";
            textTransformerRecordLayoutUltraTab.TabPage = textTransformerRecordLayoutTabPage;
            textTransformerRecordLayoutUltraTab.Text = "TextTransformerRecordLayoutTab";
            referenceListRecordDelimiterUltraTab.TabPage = referenceListRecordDelimtierTabPage;
            referenceListRecordDelimiterUltraTab.Text = "ReferenceListRecordDelimiterTab";
            bibliographyImportTransformerSelectionUltraTab.TabPage = ultraTabPageControl3;
            bibliographyImportTransformerSelectionUltraTab.Text = "BibliorgaphyImportTransformerSelectionTab";
            pdfImportSelectionUltraTab.TabPage = this.pdfFileImportSelectionTabPage;
            pdfImportSelectionUltraTab.Text = "PdfImportSelectionTab";
            pdfImportGatherUltraTab.TabPage = this.pdfImportGatherTabPage;
            pdfImportGatherUltraTab.Text = "PdfImportGatherTab";
            bibliographyImportTextEditorUltraTab.Key = "BibliographyImportTextEditor";
            bibliographyImportTextEditorUltraTab.TabPage = ultraTabPageControl2;
            bibliographyImportTextEditorUltraTab.Text = "BibliographyImportTextEditor";
            this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            importSourceUltraTab,
            tagDefinitionFileSelectionUltraTab,
            tagDefinitionEncodingSelectionUltraTab,
            tagDefinitionPersonNameParseSettingsUltraTab,
            applicationDefinitionFileSelectionUltraTab,
            applicationDefinitionEndNoteFieldMappingUltraTab,
            applicationDefinitionLiteRatShortTitleUltraTab,
            tagDefinitionBibTeXSettingsUltraTab,
            tabularDefinitionUltraTab,
            tabularDefinitionFileSelectionUltraTab,
            tabularDefinitionTableSelectionUltraTab,
            tabularDefinitionEncodingSelectionUltraTab,
            tabularDefinitionDelimiterUltraTab,
            tabularDefinitionFirstLineIsHeaderUltraTab,
            referenceTypeMappingUltraTab,
            referenceTypeSelectionUltraTab,
            fieldMappingUltraTab,
            fieldMappingFinishUltraTab,
            customTransformerSaveUltraTab,
            errorMessageUltraTab,
            textTransformerTagLayoutUltraTab,
            textTransformerRecordLayoutUltraTab,
            referenceListRecordDelimiterUltraTab,
            bibliographyImportTransformerSelectionUltraTab,
            pdfImportSelectionUltraTab,
            pdfImportGatherUltraTab,
            bibliographyImportTextEditorUltraTab});

            #endregion

            #region ultraTabSharedControlsPage1

            ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage1.Margin = new System.Windows.Forms.Padding(0);
            ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            ultraTabSharedControlsPage1.Size = new System.Drawing.Size(584, 351);

            #endregion

            #region cancelledButton

            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(499, 410);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 1;
            this.cancelledButton.Text = "Cancel";
            this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);

            #endregion

            #region helpBox

            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(624, 0);
            this.helpBox.Margin = new System.Windows.Forms.Padding(0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 464);
            this.helpBox.TabIndex = 6;

            #endregion

            #region ImportWizardDialog

            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(824, 464);
            this.Controls.Add(this.redrawPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(770, 500);
            this.Name = "ImportWizardDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ImportExportWizardEx";

            #endregion

            importSourceTabPage.ResumeLayout(false);
            importSourceTabPage.PerformLayout();
            textTransformerFileSelectionTabPage.ResumeLayout(false);
            textTransformerFileSelectionTabPage.PerformLayout();
            tagDefinitionEncodingTabPage.ResumeLayout(false);
            tagDefinitionEncodingTabPage.PerformLayout();
            personNameParseSettingsTabPage.ResumeLayout(false);
            personNameParseSettingsTabPage.PerformLayout();
            applicationDefinitionFileSelectionTabPage.ResumeLayout(false);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.ResumeLayout(false);
            this.ApplicationDefinitionEndNoteFieldMappingTabPage.PerformLayout();
            this.literatTabPageControl.ResumeLayout(false);
            this.literatTabPageControl.PerformLayout();
            tagDefinitionBibTeXSettingsTabPage.ResumeLayout(false);
            tagDefinitionBibTeXSettingsTabPage.PerformLayout();
            tabularDefinitionSelectionTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabularDefinitionOptionSet)).EndInit();
            tabularDefinitionFileSelectionTabPage.ResumeLayout(false);
            this.tabularDefinitionTableSelectionTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabularDefinitionTableSelectionOptionSet)).EndInit();
            this.tabularDefinitionEncodingTabPage.ResumeLayout(false);
            tabularDefinitionDelimiterTabPage.ResumeLayout(false);
            tabularDefinitionDelimiterTabPage.PerformLayout();
            this.tabularDefinitionFirstLineIsHeaderTabPage.ResumeLayout(false);
            this.tabularDefinitionFirstLineIsHeaderTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabularDefinitionPreviewUltraGrid)).EndInit();
            this.referenceTypeMappingTabPage.ResumeLayout(false);
            this.referenceTypeSelectionTabPage.ResumeLayout(false);
            this.referenceTypeSelectionTabPage.PerformLayout();
            this.fieldMappingTabPage.ResumeLayout(false);
            this.fieldMappingFinishTabPage.ResumeLayout(false);
            this.customTransformerSaveTabPage.ResumeLayout(false);
            this.customTransformerSaveTabPage.PerformLayout();
            this.errorMessageTabPage.ResumeLayout(false);
            referenceListRecordDelimtierTabPage.ResumeLayout(false);
            ultraTabPageControl3.ResumeLayout(false);
            this.pdfFileImportSelectionTabPage.ResumeLayout(false);
            this.pdfFileImportSelectionTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdfImportFileOptionsGroupBox)).EndInit();
            this.pdfImportFileOptionsGroupBox.ResumeLayout(false);
            this.pdfImportFileOptionsGroupBox.PerformLayout();
            this.pdfImportGatherTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pdfImportFilesUltraGrid)).EndInit();
            ultraTabPageControl2.ResumeLayout(false);
            this.redrawPanel.ResumeLayout(false);
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
