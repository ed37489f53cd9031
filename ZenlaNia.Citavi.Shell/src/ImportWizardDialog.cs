/*
 * Runs the import wizard: a multi-page dialog whose current page is held in _tabIndex, with
 * visited pages kept in _history. On load, the page it opens on depends on what the caller passed
 * in. A bibliography entry sends it to page 26. A file with a known transformer sends it to page
 * 1, 2 or 3. A file without one sends it to page 23. With no property it starts on page 0. Choices
 * about person-name parsing, encoding and PDF attachment handling are written back to fields in
 * OnClosing and applied again in the next OnLoad. The encoding and name-order results go into a
 * lazily created static ImportFileFormatResult shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Logging;
using Button = ZenlaNia.Controls.Button;
using CheckBox = ZenlaNia.Controls.CheckBox;
using GroupBox = ZenlaNia.Controls.GroupBox;
using Label = ZenlaNia.Controls.Label;
using RadioButton = ZenlaNia.Controls.RadioButton;
using ProgressBar = System.Windows.Forms.ProgressBar;

namespace ZenlaNia.Citavi.Shell
{
    public partial class ImportWizardDialog : ProjectShellForm
    {
        #region Fields

        /// <summary>
        /// RTF help template with two placeholders, {0} and {1}, each ending its own paragraph. The
        /// first uses colour-table entry 1 (225, 0, 0), and the second switches back to the default
        /// colour with \cf0.
        /// </summary>
        private const string ImportHelpRtfString = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1031\deflangfe1031{\fonttbl{\f0\fswiss\fprq2\fcharset0 Segoe UI;}}{\colortbl ;\red225\green0\blue0;}\viewkind4\uc1\pard\sa80\sl240\slmult1\cf1\lang2055\f0\fs18 {0}\par\cf0 {1}\par}";
        /// <summary>
        /// Fixed page numbers for the API and finishing pages. They belong to the same numbering as
        /// the literal page numbers 1, 2, 3, 23 and 26 that OnLoad assigns to _tabIndex.
        /// </summary>
        private const int ZOTERO_API_TAB_INDEX = 27;
        private const int MENDELEY_API_TAB_INDEX = 28;
        private const int IMPORT_FINISH_TAB_INDEX = 100;

        /// <summary>
        /// Number of the page currently shown. It starts at 0, and OnLoad may replace it with a
        /// start page chosen from the data exchange property before the first page is initialized.
        /// </summary>
        private int _tabIndex = 0;
        /// <summary>
        /// Visited pages, seeded with page 0. OnLoad clears it when the dialog opens straight on
        /// the bibliography page (26), so page 0 is not recorded as an earlier page in that case.
        /// </summary>
        private readonly List<int> _history = new List<int> { 0 };
        /// <summary>
        /// One background worker is created per dialog instance, along with the dialog itself, for
        /// PDF import.
        /// </summary>
        private BackgroundWorker _pdfImportBackgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Set to true only in OnLoad, when the caller supplied a file property without a
        /// bibliography entry, that is, when the wizard skipped the source-selection page.
        /// </summary>
        private bool _isDirectImport = false;
        private bool _pdfFilesGridIsInit = false;
        private int _tryReadFileCounter = 2;
        private bool _isNavigating = false;
        private System.ComponentModel.IContainer components = null;
        private ImportReferenceTypeMappingControl referenceTypeMappingControl;
        private Panel redrawPanel;
        private UltraTabControl mainTabControl;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl importSourceTabPage;
        private UltraTabPageControl textTransformerFileSelectionTabPage;
        private UltraTabPageControl tagDefinitionEncodingTabPage;
        private Label titleLabel;
        private RadioButton tabularImportRadioButton;
        private RadioButton onlineRequestRadioButton;
        private RadioButton textImportRadioButton;
        private RadioButton applicationImportRadioButton;
        private Panel paddingPanel;
        private CitaviHelpBox helpBox;
        private RadioButton clipboardRadioButton;
        private Button fileSelectionDialogButton;
        private TextEditor fileNameTextEditor;
        private ImportPreview _previewAssistant;
        private string _errorMessage;
        private ReferenceType _selectedReferenceType;
        private DoWorkArgument _doWorkArgument;

        private CheckBox encodingSaveForSessionCheckBox;
        private UltraTabPageControl personNameParseSettingsTabPage;
        private Transformer _activeTransformer;
        private FileImportDataExchangeProperty _dataExchangeProperty;
        private CheckBox personNameParseSettingsSaveForSessionCheckBox;
        private Label personNameParseSettingsLabel;
        private TextEditor personNameParseSettingsSequenceTextEditor;
        private TextEditor personNameParseSettingsPreviewTextEditor;
        private RadioButton fileImportRadioButton;
        private TextEditor encodingPreviewTextEditor;
        private Button cancelledButton;
        private TextEditor encodingSelectionTextEditor;
        private Label encodingLabel;
        private UltraTabPageControl applicationDefinitionFileSelectionTabPage;
        private Button applicationDefinitionFileSelectionButton;
        private TextEditor applicationDefinitionFileSelectionTextEditor;
        private UltraTabPageControl ApplicationDefinitionEndNoteFieldMappingTabPage;
        private Label endNoteCustom1FieldLabel;
        private Label citaviFieldLabel;
        private Label endNoteFieldLabel;
        private TextEditor citaviCustom1FieldTextEditor;
        private TextEditor citaviCustom2FieldTextEditor;
        private Label endNoteCustom2FieldLabel;
        private TextEditor citaviCustom3FieldTextEditor;
        private Label endNoteCustom3FieldLabel;
        private TextEditor citaviCustom8FieldTextEditor;
        private Label endNoteCustom8FieldLabel;
        private TextEditor citaviCustom7FieldTextEditor;
        private Label endNoteCustom7FieldLabel;
        private TextEditor citaviCustom6FieldTextEditor;
        private Label endNoteCustom6FieldLabel;
        private TextEditor citaviCustom5FieldTextEditor;
        private Label endNoteCustom5FieldLabel;
        private TextEditor citaviCustom4FieldTextEditor;
        private Label endNoteCustom4FieldLabel;
        private TextEditor citaviCaptionFieldTextEditor;
        private Label endNoteCaptionFieldLabel;
        private TextEditor citaviLabelFieldTextEditor;
        private Label endNoteLabelFieldLabel;
        private TextEditor citaviReprintEditionFieldTextEditor;
        private Label endNoteReprintEditionFieldLabel;
        private TextEditor citaviSectionFieldTextEditor;
        private Label endNoteSectionFieldLabel;
        private UltraTabPageControl literatTabPageControl;
        private RadioButton applicationDefinitionLiteRatCreateShortTitleRadioButton;
        private RadioButton applicationDefinitionLiteRatShortTitleRadioButton;
        private UltraTabPageControl tagDefinitionBibTeXSettingsTabPage;
        private CheckBox tagDefinitionBibTeXReplaceKeyCheckBox;
        private UltraTabPageControl tabularDefinitionSelectionTabPage;
        private OptionSet tabularDefinitionOptionSet;
        private UltraTabPageControl tabularDefinitionFileSelectionTabPage;
        private Button tabularDefinitionFileSelectionButton;
        private TextEditor tabularDefinitionFileSelectionTextEditor;
        private UltraTabPageControl tabularDefinitionTableSelectionTabPage;
        private OptionSet tabularDefinitionTableSelectionOptionSet;
        private UltraTabPageControl tabularDefinitionFirstLineIsHeaderTabPage;
        private RadioButton tabularDefinitionFirstLineIsHeaderNoRadioButton;
        private RadioButton tabularDefinitionFirstLineIsHeaderYesRadioButton;
        private UltraGrid tabularDefinitionPreviewUltraGrid;
        private Label tabularDefinitionPreviewLabel;
        private UltraTabPageControl tabularDefinitionEncodingTabPage;
        private UltraTabPageControl tabularDefinitionDelimiterTabPage;
        private Label tabularDefinitionEncodingLabel;
        private TextEditor tabularDefinitionEncodingTextEditor;
        private TextEditor tabularDefinitionEncodingPreviewTextEditor;
        private RadioButton tabularDefinitionDelimiterSemiColonRadioButton;
        private RadioButton tabularDefinitionDelimiterTabRadioButton;
        private RadioButton tabularDefinitionDelimiterCommaRadioButton;
        private TextEditor tabularDefinitionDelimiterOtherTextEditor;
        private RadioButton tabularDefinitionDelimiterOtherRadioButton;
        private UltraTabPageControl referenceTypeMappingTabPage;
        private UltraTabPageControl referenceTypeSelectionTabPage;
        private Label referenceTypeLabel;
        private TextEditor referenceTypeSelectionTextEditor;
        private UltraTabPageControl fieldMappingTabPage;
        private UltraTabPageControl fieldMappingFinishTabPage;
        private RadioButton fieldMappingFinishSaveRadioButton;
        private RadioButton fieldMappingFinishNewFieldMappingRadioButton;
        private UltraTabPageControl customTransformerSaveTabPage;
        private TextEditor customTransformerNameTextEditor;
        private RadioButton customTransformerSaveYesRadioButton;
        private RadioButton customTransformerSaveNoRadioButton;
        private Label customTransformerHelpContextLabel;
        private TextEditor customTransformerHelpContextTextEditor;
        private UltraTabPageControl errorMessageTabPage;
        private TextEditor errorMessageTextEditor;
        private UltraTabPageControl textTransformerTagLayoutTabPage;
        private UltraTabPageControl textTransformerRecordLayoutTabPage;
        private RadioButton bibliographyImportRadioButton;
        private UltraTabPageControl referenceListRecordDelimtierTabPage;
        private BibliographyImportControl referenceListDocumentLayoutControl;
        /// <summary>
        /// Parsed document layout for the bibliography text import. The raw text itself is kept in
        /// _bibliography, which OnLoad fills from the bibliography entry's Content.
        /// </summary>
        private DataExchange.BibliographyDocument _blibliographyDocument;
        private string _bibliography;
        private UltraTabPageControl ultraTabPageControl3;
        private TransformerListControl transformerList;
        private Panel contentPanel;
        private RadioButton pdfImportRadioButton;
        private UltraTabPageControl pdfFileImportSelectionTabPage;
        private CheckBox pdfImportIncludeSubfoldersCheckBox;
        private TextEditor pdfImportMultipleFilesEditor;
        private TextEditor pdfImportSingleFileEditor;
        private RadioButton pdfImportMultipleFilesRadioButton;
        private RadioButton pdfImportSingleFileRadioButton;
        private UltraTabPageControl pdfImportGatherTabPage;
        private UltraGrid pdfImportFilesUltraGrid;
        private ProgressBar pdfImportProgressBar;
        private ImageButton backButton;
        private ImageButton nextButton;
        private CheckBox customTransformerEditCheckBox;
        private UltraTabPageControl ultraTabPageControl2;
        private Button pdfImportSingleFileBrowseButton;
        private Button pdfImportMultipleFilesBrowseButton;
        private TextEditor citaviRecordNumberFieldTextEditor;
        private Label endNoteRecordNumberLabel;
        private Label pdfImportFileOptionsInfoLabel;
        private CheckBox pdfImportRenameFileCheckBox;
        private RadioButton pdfImportLinkRadioButton;
        private RadioButton pdfImportMoveFilesRadioButton;
        private RadioButton pdfImportCopyFilesRadioButton;
        private GroupBox pdfImportFileOptionsGroupBox;
        private TextEditor citaviAccessionNumberFieldTextEditor;
        private Label endNoteAccessionNumberFieldLabel;
        private TextEditor citaviResearchNotesFieldTextEditor;
        private Label endNoteResearchNotesLabel;
        private ImportFieldMappingEditor fieldMappingEditor;
        private TextEditor bibliographyRichTextBox;
        private TextEditor bibliographyImportInfoTextEditor;
        private RadioButton nvivoImportRadioButton;
        /// <summary>
        /// Table of PDF file paths backing the PDF import grid.
        /// </summary>
        private DataTable _pdfFilePathTable;

        #region Zotero/Mendeley API
        private string _zoteroUserId;
        private string _zoteroApiKey;
        /// <summary>
        /// Attachment and annotation download default to on for both Zotero and Mendeley until
        /// changed.
        /// </summary>
        private bool _zoteroDownloadAttachments = true;
        private bool _zoteroDownloadAnnotations = true;
        private string _mendeleyClientId;
        private string _mendeleyClientSecret;
        /// <summary>
        /// Mendeley access and refresh tokens are held only in these instance fields alongside the
        /// client id and secret.
        /// </summary>
        private string _mendeleyAccessToken;
        private string _mendeleyRefreshToken;
        private bool _mendeleyDownloadAttachments = true;
        private bool _mendeleyDownloadAnnotations = true;
        #endregion
        #endregion
        #region Properties

        public Transformer NVivioImporter { get; private set; }
        #endregion
        #region Constructors

        /// <summary>
        /// Stores the property before InitializeComponent so it is in place when OnLoad reads it. A
        /// null property means the wizard opens on the source-selection page.
        /// </summary>
        internal ImportWizardDialog(ProjectShell projectShell, FileImportDataExchangeProperty dataExchangeProperty) : base(projectShell)
        {
            _dataExchangeProperty = dataExchangeProperty;
            InitializeComponent();
        }

        protected override async void OnLoad(EventArgs e)
        {
            // Hooks double-click on the radio buttons of these pages. The table option set and the
            // transformer list are routed to the same control_DoubleClick handler, so each of
            // these controls shares one reaction to a double-click.
            ObserveRadioButtonDoubleClick(importSourceTabPage);
            ObserveRadioButtonDoubleClick(textTransformerFileSelectionTabPage);
            ObserveRadioButtonDoubleClick(literatTabPageControl);
            ObserveRadioButtonDoubleClick(tabularDefinitionDelimiterTabPage);
            ObserveRadioButtonDoubleClick(tabularDefinitionFirstLineIsHeaderTabPage);
            ObserveRadioButtonDoubleClick(fieldMappingFinishTabPage);
            ObserveRadioButtonDoubleClick(customTransformerSaveTabPage);
            tabularDefinitionTableSelectionOptionSet.DoubleClick += control_DoubleClick;
            transformerList.TransformerDoubleClick += control_DoubleClick;

            if (_dataExchangeProperty != null)
            {
                // A bibliography entry takes priority over any file name or transformer on the
                // property. Its content is copied out, and the property is then set to null, so
                // the DataExchangeProperty getter returns null afterwards.
                if (_dataExchangeProperty.BibliographyEntry != null)
                {
                    _bibliography = _dataExchangeProperty.BibliographyEntry.Content;
                    _tabIndex = 26;
                    _history.Clear();
                    _dataExchangeProperty = null;
                }
                else
                {
                    fileNameTextEditor.Text = _dataExchangeProperty.FileName;
                    // The transformer is loaded from the engine's transformer manager before the
                    // checks below. Those checks read its record layout and author parsing
                    // settings.
                    _activeTransformer = await _dataExchangeProperty.LoadTransformerAsync(Program.Engine.TransformerManager);
                    if (_dataExchangeProperty.Transformer != null)
                    {
                        // An encoding of "?" means the transformer leaves the encoding open, so
                        // the wizard starts on the encoding page (2). The caller's encoding is
                        // carried into LastImportFileFormat only when a non-zero code page was
                        // supplied.
                        if (_activeTransformer.RecordLayout.Encoding == "?")
                        {
                            if (_dataExchangeProperty.CodePage != 0)
                            {
                                LastImportFileFormat.Encoding = _dataExchangeProperty.Encoding;
                            }

                            _tabIndex = 2;
                        }

                        // Page choice, traced through the branches. If the encoding is "?", the
                        // page is 2 whatever the name order, because the "else if" below skips 2.
                        // If the encoding is known and the author name order is None, the page is
                        // 3. If both are known, the page is 1.
                        if (_activeTransformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author).Sequence == PersonNameSequence.None)
                        {
                            LastImportFileFormat.PersonNameSequence = _dataExchangeProperty.PersonTextParserSettings.Sequence;
                            if (_tabIndex == 0) _tabIndex = 3;
                        }
                        else if (_tabIndex != 2)
                        {
                            _tabIndex = 1;
                        }
                    }
                    else
                    {
                        // No transformer on the property: the wizard opens on page 23.
                        _tabIndex = 23;
                    }

                    // A directly supplied file is always treated as a tagged text file source.
                    _lastImportSourceSelection = ImportSourceSelection.TaggedTextFile;
                    _isDirectImport = true;
                }
            }

            ObserveTransformerList(true);
            // The start page is initialized before base.OnLoad raises the Load event. Because this
            // override is async void, Load subscribers run only after the awaited initialization
            // has finished.
            await InititializeTabAsync();
            base.OnLoad(e);
            // The title label is sized using scaled pixels: 40 high, and as wide as contentPanel
            // minus 20. The Right anchor then keeps it stretching with the panel as the dialog
            // resizes.
            titleLabel.Height = Control2.ScaleY(40);
            titleLabel.Width = contentPanel.Width - Control2.ScaleX(20);
            titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            RefreshTitleLabel();
            // Restores the check states that OnClosing saved, so each new wizard instance starts
            // with the previous instance's choices.
            personNameParseSettingsSaveForSessionCheckBox.Checked = _personParsingCheckboxChecked;
            encodingSaveForSessionCheckBox.Checked = _encodingCheckBoxChecked;
            pdfImportRenameFileCheckBox.Checked = _pdfImportRenameFileCheckboxChecked;

            switch (Project.ProjectType)
            {
                // For every project type except DesktopCloud, the saved attachment action selects
                // the matching radio button. An action value other than Copy, None or Move leaves
                // all three unchecked.
                default:

                    switch (_pdfImportAttachmentAction)
                    {
                        case AttachmentAction.Copy:
                            pdfImportCopyFilesRadioButton.Checked = true;
                            break;
                        case AttachmentAction.None:
                            pdfImportLinkRadioButton.Checked = true;
                            break;
                        case AttachmentAction.Move:
                            pdfImportMoveFilesRadioButton.Checked = true;
                            break;
                    }

                    break;
                // DesktopCloud projects always copy attachments. All three choices and their info
                // label are hidden, and the rename checkbox is moved to the copy button's position
                // so no gap is left.
                case ProjectType.DesktopCloud:
                    _pdfImportAttachmentAction = AttachmentAction.Copy;
                    pdfImportCopyFilesRadioButton.Visible = false;
                    pdfImportMoveFilesRadioButton.Visible = false;
                    pdfImportLinkRadioButton.Visible = false;
                    pdfImportFileOptionsInfoLabel.Visible = false;
                    pdfImportRenameFileCheckBox.Location = pdfImportCopyFilesRadioButton.Location;
                    break;
            }

            // Keeps the tab control out of the Tab key order, so keyboard focus moves only between
            // the controls on the page.
            mainTabControl.TabStop = false;
        }

        #region OnClosing
        /// <summary>
        /// Saves the current checkbox and radio-button states to the fields OnLoad reads. This
        /// happens before base.OnClosing runs, so the values are saved whether or not a handler
        /// cancels the close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            _personParsingCheckboxChecked = personNameParseSettingsSaveForSessionCheckBox.Checked;
            _encodingCheckBoxChecked = encodingSaveForSessionCheckBox.Checked;
            _pdfImportRenameFileCheckboxChecked = pdfImportRenameFileCheckBox.Checked;

            // The checks run in the order Copy, Move, Link, so if more than one button were
            // checked, the last match wins. If none is checked, the previous action is kept.
            if (pdfImportCopyFilesRadioButton.Checked) _pdfImportAttachmentAction = AttachmentAction.Copy;
            if (pdfImportMoveFilesRadioButton.Checked) _pdfImportAttachmentAction = AttachmentAction.Move;
            if (pdfImportLinkRadioButton.Checked) _pdfImportAttachmentAction = AttachmentAction.None;

            base.OnClosing(e);
        }
        #endregion

        #endregion
        #region Public

        /// <summary>
        /// Returns null after OnLoad has consumed a bibliography entry, and otherwise the property
        /// passed to the constructor.
        /// </summary>
        public FileImportDataExchangeProperty DataExchangeProperty => _dataExchangeProperty;

        public List<DataExchangeProperty> DataExchangeProperties { get; set; }
        #endregion Public

        #region Private

        /// <summary>
        /// Created on first read and kept in a static field, so an encoding or name order stored by
        /// one wizard instance is still there for later instances in the same process.
        /// </summary>
        private static ImportFileFormatResult LastImportFileFormat
        {
            get
            {
                if (_lastImportFileFormat == null) _lastImportFileFormat = new ImportFileFormatResult();
                return _lastImportFileFormat;
            }
        }

        private static ImportFileFormatResult _lastImportFileFormat;

        /// <summary>
        /// Static and publicly settable, so its value outlives any single dialog instance.
        /// </summary>
        public static FileImportDataExchangeProperty LastDataExchangeProperty { get; set; }
        #endregion

        #region MyRegion
        private bool _showOnlineSearchDialog;
        /// <summary>
        /// Read-only view of the flag. Only code in the partial class can set it.
        /// </summary>
        internal bool ShowOnlineSearchDialog => _showOnlineSearchDialog;

        #endregion
    }
}
