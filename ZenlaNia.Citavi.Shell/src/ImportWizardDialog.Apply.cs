/*
 * Copies each import-wizard page's choices into state the dialog shares, and applies the dialog's
 * colour scheme and localized texts. Apply switches on _tabIndex and writes into
 * _dataExchangeProperty, _activeTransformer, _lastImportSourceSelection, LastImportFileFormat and
 * engine settings. Later pages read objects that earlier pages created, so page order matters: for
 * example, the encoding and name-parsing pages expect _activeTransformer and _dataExchangeProperty
 * to exist already. A false result, including one from a caught exception, keeps the wizard on the
 * current page. Some pages set _tabIndex to IMPORT_FINISH_TAB_INDEX to skip the rest of the
 * sequence.
 */
using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinTree;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Net;
using ZenlaNia.Resources;
using ZenlaNia.Security;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using SWA = ZenlaNia.Citavi;

namespace ZenlaNia.Citavi.Shell
{
    public partial class ImportWizardDialog : ProjectShellForm
    {
        /// <summary>
        /// Commits the controls of page _tabIndex and returns true to let the wizard move on, or
        /// false to keep the user on the page. Pages with no case here, such as 16, 17 and 19 to
        /// 21, change nothing and return true.
        /// </summary>
        private bool Apply()
        {
            try
            {
                // Logs the index on every call, so telemetry shows the order in which pages were
                // confirmed.
                ApplicationInsights.Telemetry.TrackTrace($"Apply: {_tabIndex}");

                switch (_tabIndex)
                {
                    case 0: // Type of information source
                        // The first checked radio button in this order wins. If none is checked,
                        // _lastImportSourceSelection keeps the value from an earlier visit, and
                        // case 23 later uses that value to choose its branch.
                        if (applicationImportRadioButton.Checked)
                            _lastImportSourceSelection = ImportSourceSelection.Application;
                        else if (textImportRadioButton.Checked)
                            _lastImportSourceSelection = ImportSourceSelection.TaggedTextFile;
                        else if (onlineRequestRadioButton.Checked)
                            _lastImportSourceSelection = ImportSourceSelection.Online;
                        else if (bibliographyImportRadioButton.Checked)
                            _lastImportSourceSelection = ImportSourceSelection.Bibliograhy;
                        else if (tabularImportRadioButton.Checked)
                            _lastImportSourceSelection = ImportSourceSelection.TabularTextFile;
                        else if (pdfImportRadioButton.Checked)
                            _lastImportSourceSelection = ImportSourceSelection.PdfDocuments;
                        else if (nvivoImportRadioButton.Checked)
                            _lastImportSourceSelection = ImportSourceSelection.NVivo;

                        break;

                    case 1: // File selection
                        var dataExchangeProperties = Program.Engine.Settings.DataExchange.SavedDataExchangeProperties;

                        // Both branches replace _dataExchangeProperty with a new object, which
                        // drops anything an earlier pass put into it. Clipboard input carries its
                        // Unicode text as Content and clears the remembered file name; file input
                        // carries only the path from the editor.
                        if (clipboardRadioButton.Checked)
                        {
                            LastImportFileFormat.FileName = string.Empty;
                            _dataExchangeProperty = new FileImportDataExchangeProperty();
                            _dataExchangeProperty.Content = Clipboard.GetText(TextDataFormat.UnicodeText);
                        }
                        else
                        {
                            LastImportFileFormat.FileName = fileNameTextEditor.Text;
                            _dataExchangeProperty = new FileImportDataExchangeProperty();
                            _dataExchangeProperty.FileName = fileNameTextEditor.Text;
                        }

                        // Transformer: Assign last used transformer
                        // This occurs when the file import assistent is used to open Excel and .txt files
                        if (_activeTransformer != null)
                        {
                            // A transformer chosen before this page is attached both as the object
                            // and by id in TransformerIdList.
                            _dataExchangeProperty.Transformer = _activeTransformer;
                            _dataExchangeProperty.TransformerIdList.Add(_activeTransformer.Id);
                        }

                        break;

                    case 2: // Select encoding
                        // _encodingDic is keyed by the text shown in the editor. A text that is
                        // not a key throws KeyNotFoundException, which the catch below turns into
                        // a false result, so the page stays open.
                        _dataExchangeProperty.CodePage = _encodingDic[encodingSelectionTextEditor.Text].CodePage;
                        LastImportFileFormat.Encoding = _encodingDic[encodingSelectionTextEditor.Text].GetEncoding();
                        // With the checkbox checked, the || short-circuits and IsInEditMode is not
                        // read. With it unchecked, _activeTransformer must be non-null. The code
                        // page is stored as text, for example 65001 becomes "65001", which case 4
                        // later parses back with Convert.ToInt32.
                        if (encodingSaveForSessionCheckBox.Checked || _activeTransformer.IsInEditMode)
                        {
                            _activeTransformer.RecordLayout.Encoding = _encodingDic[encodingSelectionTextEditor.Text].CodePage.ToString();
                        }

                        break;

                    case 3: // Person name parsing assistant
                        // Builds a new settings object rather than editing the transformer's
                        // author settings. AllowDuplicates and Splitter come from the transformer;
                        // only Sequence comes from the editor. The transformer is changed only
                        // when the session checkbox is checked, below.
                        var personTextParserSettings = _activeTransformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author);
                        _dataExchangeProperty.PersonTextParserSettings = new PersonTextParserSettings();
                        _dataExchangeProperty.PersonTextParserSettings.AllowDuplicates = personTextParserSettings.AllowDuplicates;
                        // The selected item is unboxed to PersonNameSequence. With no selection
                        // this throws, and the page is blocked through the catch.
                        _dataExchangeProperty.PersonTextParserSettings.Sequence = (PersonNameSequence)personNameParseSettingsSequenceTextEditor.SelectedItem;
                        _dataExchangeProperty.PersonTextParserSettings.Splitter = personTextParserSettings.Splitter;

                        // The same sequence is also remembered in LastImportFileFormat, apart from
                        // the data exchange property.
                        LastImportFileFormat.PersonNameSequence = (PersonNameSequence)personNameParseSettingsSequenceTextEditor.SelectedItem;

                        if (personNameParseSettingsSaveForSessionCheckBox.Checked)
                        {
                            // Writes the newly built settings back for the author role, so later
                            // uses of this transformer in the session start from them.
                            _activeTransformer.FieldEditing.SetPersonTextParserSettings(PersonRole.Author, _dataExchangeProperty.PersonTextParserSettings);
                        }
                        break;

                    case 4: // Select application type
                        // Starts a new property around the already chosen _activeTransformer, for
                        // example the one picked from transformerList in case 23. If
                        // _activeTransformer is null, reading Id throws, and the catch returns
                        // false.
                        _dataExchangeProperty = new FileImportDataExchangeProperty
                        {
                            Transformer = _activeTransformer
                        };
                        _dataExchangeProperty.TransformerIdList.Add(_activeTransformer.Id);
                        _dataExchangeProperty.FileName = applicationDefinitionFileSelectionTextEditor.Text;
                        // "?" marks a layout with no fixed encoding, and then CodePage is left
                        // unset. Otherwise the stored text is parsed: "1252" gives 1252.
                        // Non-numeric text throws FormatException, which blocks the page.
                        if (_activeTransformer.RecordLayout != null && _activeTransformer.RecordLayout.Encoding != "?")
                        {
                            _dataExchangeProperty.CodePage = Convert.ToInt32(_activeTransformer.RecordLayout.Encoding);
                        }
                        break;

                    case 5: // Definition
                        // Maps each target field name to the import field type chosen in its combo
                        // box. Add throws on a duplicate key, so every name must appear once. A
                        // combo box with no selection throws at .ImportFieldType.
                        var importFieldTypeDictionary = new SortedDictionary<string, ImportFieldType>();

                        // General Fields
                        importFieldTypeDictionary.Add("AccessionNumber", ((ImportFieldTypeListItem)citaviAccessionNumberFieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("Caption", ((ImportFieldTypeListItem)citaviCaptionFieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("Custom1", ((ImportFieldTypeListItem)citaviCustom1FieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("Custom2", ((ImportFieldTypeListItem)citaviCustom2FieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("Custom3", ((ImportFieldTypeListItem)citaviCustom3FieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("Custom4", ((ImportFieldTypeListItem)citaviCustom4FieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("Custom5", ((ImportFieldTypeListItem)citaviCustom5FieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("Custom6", ((ImportFieldTypeListItem)citaviCustom6FieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("Custom7", ((ImportFieldTypeListItem)citaviCustom7FieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("Custom8", ((ImportFieldTypeListItem)citaviCustom8FieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("Label", ((ImportFieldTypeListItem)citaviLabelFieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("ReprintEdition", ((ImportFieldTypeListItem)citaviReprintEditionFieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("Section", ((ImportFieldTypeListItem)citaviSectionFieldTextEditor.SelectedItem).ImportFieldType);

                        // Below the separation

                        importFieldTypeDictionary.Add("RecordNumber", ((ImportFieldTypeListItem)citaviRecordNumberFieldTextEditor.SelectedItem).ImportFieldType);
                        importFieldTypeDictionary.Add("ResearchNotes", ((ImportFieldTypeListItem)citaviResearchNotesFieldTextEditor.SelectedItem).ImportFieldType);
                        // The whole dictionary becomes the only element of Args, replacing any
                        // Args set before.
                        _dataExchangeProperty.Args = new object[] { importFieldTypeDictionary };

                        break;

                    case 6: // Field Mapping
                        break;

                    case 7: // Field Mapping BibTeX Rep. Key:
                        // Written straight into the engine's BibTeX settings, not into
                        // _dataExchangeProperty, so it takes effect when this page is left.
                        Project.Engine.Settings.BibTeXCitationKey.OverrideImportedBibTeXKeys = tagDefinitionBibTeXReplaceKeyCheckBox.Checked;
                        break;

                    case 8: // Tabular Source Selection

                        // Each visit starts a new property and clears the file path editor, so
                        // case 9 reads a path chosen after the source type.
                        _dataExchangeProperty = new FileImportDataExchangeProperty();
                        tabularDefinitionFileSelectionTextEditor.Text = String.Empty;

                        // An option item holds either a saved Transformer object or a string key
                        // for a built-in format. A saved transformer supplies its own record
                        // format, and edit mode is set only if the edit checkbox is both visible
                        // and checked.
                        if (tabularDefinitionOptionSet.CheckedItem.DataValue is Transformer)
                        {
                            _activeTransformer = tabularDefinitionOptionSet.CheckedItem.DataValue as Transformer;
                            _dataExchangeProperty.Format = _activeTransformer.RecordLayout.Format;
                            // Check if Edit Mode is active for custom transformer
                            _activeTransformer.IsInEditMode = customTransformerEditCheckBox.Visible && customTransformerEditCheckBox.Checked;
                        }
                        else
                        {
                            // Each known key creates a new transformer for that format. A key
                            // other than these three sets neither field, so _activeTransformer
                            // keeps its earlier value.
                            switch (tabularDefinitionOptionSet.CheckedItem.DataValue.ToString())
                            {
                                case "Excel":
                                    _dataExchangeProperty.Format = ImportRecordFormat.Excel;
                                    _activeTransformer = Transformer.Create(Program.Engine, ImportRecordFormat.Excel);
                                    break;
                                case "SQLite":
                                    _dataExchangeProperty.Format = ImportRecordFormat.SQLite;
                                    _activeTransformer = Transformer.Create(Program.Engine, ImportRecordFormat.SQLite);
                                    break;
                                case "TextFile":
                                    _dataExchangeProperty.Format = ImportRecordFormat.TextTagged;
                                    _activeTransformer = Transformer.Create(Program.Engine, ImportRecordFormat.TextTagged);
                                    break;
                            }
                        }

                        // Runs for both branches, so the property always points at the transformer
                        // chosen on this page.
                        _dataExchangeProperty.Transformer = _activeTransformer;
                        break;

                    case 9: // Tabular File Selection
                        _dataExchangeProperty.FileName = tabularDefinitionFileSelectionTextEditor.Text;
                        // && binds tighter than ||, so this reads as (not edit mode and
                        // TextTagged) or Xml. An Xml layout jumps to the finish page even in edit
                        // mode; a TextTagged layout in edit mode goes on to the definition pages.
                        if (!_activeTransformer.IsInEditMode && _activeTransformer.RecordLayout.Format == ImportRecordFormat.TextTagged || _activeTransformer.RecordLayout.Format == ImportRecordFormat.Xml)
                        {
                            // Skips all remaining pages; the wizard continues at the finish index.
                            _tabIndex = IMPORT_FINISH_TAB_INDEX;
                        }
                        break;

                    case 10: // Excel and SQLite Source File Selection
                        // Excel and SQLite both pass the display text of the checked table as the
                        // single Args element. Other formats leave Args as it was.
                        switch (_dataExchangeProperty.Format)
                        {
                            case ImportRecordFormat.Excel:
                                _dataExchangeProperty.Args = new object[] { tabularDefinitionTableSelectionOptionSet.CheckedItem.DisplayText };
                                break;
                            case ImportRecordFormat.SQLite:
                                _dataExchangeProperty.Args = new object[] { tabularDefinitionTableSelectionOptionSet.CheckedItem.DisplayText };
                                break;
                        }
                        // Without edit mode, the stored layout is used as it is and the wizard
                        // jumps to finish. In edit mode it goes on to the encoding, delimiter and
                        // preview pages.
                        if (!_activeTransformer.IsInEditMode)
                        {
                            _tabIndex = IMPORT_FINISH_TAB_INDEX;
                        }
                        break;

                    case 11: // Tabular Encoding Selection
                        // Unlike case 2, the code page is written to the transformer's layout
                        // every time, with no session checkbox. An unknown editor text throws and
                        // blocks the page.
                        _dataExchangeProperty.CodePage = _encodingDic[tabularDefinitionEncodingTextEditor.Text].CodePage;
                        _activeTransformer.RecordLayout.Encoding = _encodingDic[tabularDefinitionEncodingTextEditor.Text].CodePage.ToString();
                        break;

                    case 12: // Tabular Delimiter Selection
                        // The first checked option sets the delimiter. "Other" takes the editor
                        // text verbatim, so it can be empty or longer than one character. With
                        // none checked, the layout keeps its previous delimiter.
                        if (tabularDefinitionDelimiterCommaRadioButton.Checked)
                        {
                            _activeTransformer.RecordLayout.TagDelimiter = ",";
                        }
                        else if (tabularDefinitionDelimiterOtherRadioButton.Checked)
                        {
                            _activeTransformer.RecordLayout.TagDelimiter = tabularDefinitionDelimiterOtherTextEditor.Text;
                        }
                        else if (tabularDefinitionDelimiterSemiColonRadioButton.Checked)
                        {
                            _activeTransformer.RecordLayout.TagDelimiter = ";";
                        }
                        else if (tabularDefinitionDelimiterTabRadioButton.Checked)
                        {
                            _activeTransformer.RecordLayout.TagDelimiter = "\t";
                        }
                        break;

                    case 13: // Preview after defining tabular records
                        // The header flag goes to two places: the preview assistant and the
                        // transformer's own import settings.
                        _previewAssistant.FirstLineIsHeader = tabularDefinitionFirstLineIsHeaderYesRadioButton.Checked;
                        _activeTransformer.FileImportSettings.FirstLineIsHeader = tabularDefinitionFirstLineIsHeaderYesRadioButton.Checked;
                        break;

                    case 14: // Reference Type Mapping
                        // Mapping edits made in the control are committed when the user leaves the
                        // page.
                        referenceTypeMappingControl.Commit();
                        break;

                    case 15: // Reference Type Selection
                        // The as cast gives null when no ReferenceType is selected. That null only
                        // causes a problem in the branch below, where ReferenceTypeId is read.
                        _selectedReferenceType = referenceTypeSelectionTextEditor.SelectedItem as ReferenceType;

                        // The chosen type becomes the mapping default only when the default is the
                        // SelectReferenceType placeholder. Otherwise it is kept only in
                        // _selectedReferenceType.
                        if (_activeTransformer.Mapping.ReferenceTypeMapping.DefaultReferenceType == ImportReferenceType.SelectReferenceType)
                        {
                            _activeTransformer.Mapping.ReferenceTypeMapping.SetDefaultReferenceType(_selectedReferenceType.ReferenceTypeId);
                        }
                        break;

                    case 18: // Save if new import settings should be saved
                        // Nothing is saved when the "no" option is chosen. With "yes" and an empty
                        // name, the generic name is used and GenerateFileName is not called, so
                        // the built-in and overwrite checks below do not run on that path.
                        if (customTransformerSaveYesRadioButton.Checked)
                        {
                            if (customTransformerNameTextEditor.TextLength == 0)
                            {
                                _activeTransformer.Name = Strings.CustomImportDefinition;
                            }
                            else
                            {
                                _activeTransformer.Name = customTransformerNameTextEditor.Text;
                                // The file name is derived from the new name before the two
                                // checks, because both checks compare file names.
                                _activeTransformer.GenerateFileName();

                                // Compares ordinally, so case counts. A match with any built-in
                                // transformer's file name stops the save, and the false result
                                // keeps the user on this page to pick another name.
                                var transformers = Program.Engine.TransformerManager.AllTransformers.Where(t => string.CompareOrdinal(t.FileName, _activeTransformer.FileName) == 0 && t.BuiltIn);

                                if (transformers.Any())
                                {
                                    MessageBox.Show(this, string.Format(Strings.TransformerCannotOverrideBuiltIn, _activeTransformer.FileName), "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                    return false;
                                }

                                // An existing file of that name in the Mappings folder needs
                                // confirmation. The default button is the second one, No, and
                                // answering No returns false.
                                if (File.Exists(Path.Combine(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Mappings), _activeTransformer.FileName)))
                                {
                                    if (MessageBox.Show(this, string.Format(Strings.TransformerOverride, _activeTransformer.FileName), "Citavi", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                    {
                                        return false;
                                    }
                                }
                            }

                            if (customTransformerHelpContextTextEditor.TextLength > 0)
                            {
                                // The help text is stored as RTF and tagged with the UI culture's
                                // two-letter language code, such as "en".
                                _activeTransformer.AddHelpContext(TransformerType.Transformer, customTransformerHelpContextTextEditor.Rtf, Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName);
                            }

                            var destinationFileName = Path.Combine(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Mappings), _activeTransformer.FileName);

                            // File.Create truncates an existing file. The transformer is added to
                            // the manager only after Save returns. If Save throws, it is not
                            // added, and the catch returns false.
                            using (var fs = File.Create(destinationFileName))
                            {
                                _activeTransformer.Save(fs);
                                Program.Engine.TransformerManager.Add(_activeTransformer);
                            }
                        }
                        break;

                    case 22: // Reference list document layout control
                        // The bibliography path works through the DataExchangeProperties
                        // collection, so the single property is cleared.
                        _dataExchangeProperty = null;
                        // before accessing 'CreateDataExchangeProperties' we have to store the actual object. Otherwise the wrong one will be used!
                        _blibliographyDocument = referenceListDocumentLayoutControl.BibliographyDocument;
                        DataExchangeProperties = _blibliographyDocument.CreateDataExchangeProperties();
                        break;

                    case 23: // Transformer list
                        // For tabular imports the transformer was already chosen in case 8, so
                        // only edit mode and the remembered format id are refreshed. Bibliography
                        // imports need nothing here. Every other source takes the list's
                        // selection; with no selection, false keeps the user on the page. Edit
                        // mode is always switched off for a transformer picked from the list.
                        switch (_lastImportSourceSelection)
                        {
                            case ImportSourceSelection.TabularTextFile:
                                // Check if Edit Mode is active for custom transformer
                                _activeTransformer.IsInEditMode = customTransformerEditCheckBox.Visible && customTransformerEditCheckBox.Checked;
                                LastImportFileFormat.FormatId = _activeTransformer.Id;
                                break;
                            case ImportSourceSelection.Bibliograhy:
                                break;
                            default:
                                _activeTransformer = transformerList.SelectedTransformer;
                                if (_activeTransformer == null)
                                {
                                    return false;
                                }
                                _activeTransformer.IsInEditMode = false;
                                break;
                        }
                        break;

                    case 24: // Import Source - Select PDF Documents
                        // Only single-file mode is handled here. It builds the property and jumps
                        // straight to finish; in multiple-file mode nothing is built, and case 25
                        // builds it.
                        if (pdfImportSingleFileRadioButton.Checked)
                        {
                            _dataExchangeProperty = new FileImportDataExchangeProperty();
                            _dataExchangeProperty.Name = ZenlaNia.Resources.Strings.PdfFileImport;
                            // Args is a one-element string array holding the path from the editor.
                            _dataExchangeProperty.Args = new List<string> { pdfImportSingleFileEditor.Text }.ToArray();
                            _dataExchangeProperty.TransformerIdList.Add(AdobeAcrobatFileImport.Id);
                            // These are three separate ifs. If none of the buttons is checked,
                            // AttachmentAction keeps the value it has on the new object.
                            if (pdfImportCopyFilesRadioButton.Checked) _dataExchangeProperty.AttachmentAction = AttachmentAction.Copy;
                            if (pdfImportMoveFilesRadioButton.Checked) _dataExchangeProperty.AttachmentAction = AttachmentAction.Move;
                            if (pdfImportLinkRadioButton.Checked) _dataExchangeProperty.AttachmentAction = AttachmentAction.None;
                            _dataExchangeProperty.AttachmentNaming = pdfImportRenameFileCheckBox.Checked ? AttachmentNaming.Rename : AttachmentNaming.Keep;
                            // The naming choice is also stored in the engine's data exchange
                            // settings. Case 25 does not store it.
                            Program.Engine.Settings.DataExchange.PdfImportAttachmentNaming = _dataExchangeProperty.AttachmentNaming;
                            _tabIndex = IMPORT_FINISH_TAB_INDEX;
                        }
                        break;
                    case 25: // Import Source - Select multiple PDF Documents
                        // Builds a new property for the multi-file grid. Unlike case 24, it does
                        // not change _tabIndex.
                        _dataExchangeProperty = new FileImportDataExchangeProperty();
                        _dataExchangeProperty.Name = ZenlaNia.Resources.Strings.PdfFileImport;
                        // Cell 0 is unboxed to bool, so a row whose cell is null throws, and the
                        // catch blocks the page. Cell 2 goes through as string, so a value that is
                        // not a string adds null. For example, three rows checked true, false,
                        // true give an Args array of two paths.
                        IEnumerable<UltraGridRow> checkedRows = pdfImportFilesUltraGrid.Rows.Where(row => (bool)row.Cells[0].Value);
                        var checkedRowsValues = new List<string>();
                        foreach (UltraGridRow row in checkedRows)
                        {
                            checkedRowsValues.Add(row.Cells[2].Value as string); // Column with the full file name
                        }

                        // Args holds the paths in grid row order, possibly none if no row is
                        // checked.
                        _dataExchangeProperty.Args = checkedRowsValues.ToArray();
                        _dataExchangeProperty.TransformerIdList.Add(AdobeAcrobatFileImport.Id);
                        if (pdfImportCopyFilesRadioButton.Checked) _dataExchangeProperty.AttachmentAction = AttachmentAction.Copy;
                        if (pdfImportMoveFilesRadioButton.Checked) _dataExchangeProperty.AttachmentAction = AttachmentAction.Move;
                        if (pdfImportLinkRadioButton.Checked) _dataExchangeProperty.AttachmentAction = AttachmentAction.None;
                        _dataExchangeProperty.AttachmentNaming = pdfImportRenameFileCheckBox.Checked ? AttachmentNaming.Rename : AttachmentNaming.Keep;
                        break;

                    case 26:
                        break;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Logs the failure with its page index as a swallowed warning instead of
                // rethrowing.
                ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat, (nameof(_tabIndex), _tabIndex));
                return false; //We dont want to apply the tab content when we failed. So we are blocking the change in this case.
            }
        }


        /// <summary>
        /// Applies the scheme to the transformer list, then gives the three file-path editors the
        /// scheme's ReadOnly background, and calls the base class last.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            // Record Layout
            transformerList.ChangeColorScheme(colorScheme);

            // Settings
            fileNameTextEditor.BackColor = colorScheme.ReadOnly;
            // The application and tabular path editors get the same ReadOnly colour as the tagged
            // file editor.
            applicationDefinitionFileSelectionTextEditor.BackColor = colorScheme.ReadOnly;
            tabularDefinitionFileSelectionTextEditor.BackColor = colorScheme.ReadOnly;

            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// Localizes the listed controls in one LocalizationSupport call, then sets the remaining
        /// texts one by one from resource strings. Child controls localize themselves, and the base
        /// class runs last.
        /// </summary>
        public override void Localize()
        {
            // Only the controls passed here are localized by this call; every other control gets
            // its text from the assignments below.
            LocalizationSupport.LocalizeControls(this, applicationDefinitionFileSelectionButton, backButton, cancelledButton, citaviFieldLabel, customTransformerEditCheckBox, customTransformerHelpContextLabel, encodingLabel, encodingSaveForSessionCheckBox,
                endNoteFieldLabel, fileSelectionDialogButton, nextButton, pdfImportFileOptionsGroupBox, pdfImportIncludeSubfoldersCheckBox, personNameParseSettingsLabel, personNameParseSettingsSaveForSessionCheckBox,
                referenceTypeLabel, tabularDefinitionEncodingLabel, tabularDefinitionFileSelectionButton, tagDefinitionBibTeXReplaceKeyCheckBox);

            // Sets the source-type option texts; nvivoImportRadioButton is not among them.
            applicationImportRadioButton.Text = ZenlaNia.Resources.Strings.ImportExportWizard_Option_ImportReferenceManagementSoftware;
            textImportRadioButton.Text = ZenlaNia.Resources.Strings.ImportExportWizard_Option_ImportTaggedFile;
            pdfImportRadioButton.Text = ZenlaNia.Resources.Strings.ImportExportWizard_Option_ImportPDF;
            tabularImportRadioButton.Text = ZenlaNia.Resources.Strings.ImportExportWizard_Option_ImportTabularData;
            bibliographyImportRadioButton.Text = ZenlaNia.Resources.Strings.ImportExportWizard_Option_ImportBibliography;
            onlineRequestRadioButton.Text = ZenlaNia.Resources.Strings.ImportExportWizard_Option_ImportOPAC;

            clipboardRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizardTaggedFileClipboard;
            fileImportRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizardTaggedFileFile;

            // Tabular Import Wizard
            tabularDefinitionDelimiterTabRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizard_tabularDefinitionDelimiterTabRadioButton;
            tabularDefinitionDelimiterSemiColonRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizard_tabularDefinitionDelimiterSemiColonRadioButton;
            tabularDefinitionDelimiterCommaRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizard_tabularDefinitionDelimiterCommaRadioButton;
            tabularDefinitionDelimiterOtherRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizard_tabularDefinitionDelimiterOtherRadioButton;
            tabularDefinitionFirstLineIsHeaderYesRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizard_tabularDefinitionFirstLineIsHeaderYesRadioButton;
            tabularDefinitionFirstLineIsHeaderNoRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizard_tabularDefinitionFirstLineIsHeaderNoRadioButton;
            tabularDefinitionPreviewLabel.Text = ZenlaNia.Resources.Strings.ImportWizard_tabularDefinitionPreviewLabel;

            fieldMappingFinishNewFieldMappingRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizard_fieldMappingFinishNewFieldMappingRadioButton;
            fieldMappingFinishSaveRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizard_fieldMappingFinishSaveRadioButton;
            customTransformerSaveNoRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizard_customTransformerSaveNoRadioButton;
            customTransformerSaveYesRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizard_customTransformerSaveYesRadioButton;

            // PDF Import
            pdfImportSingleFileRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizard_pdfImportSingleFileRadioButton;
            pdfImportMultipleFilesRadioButton.Text = ZenlaNia.Resources.Strings.ImportWizard_pdfImportMultipleFilesRadioButton;
            // Both PDF browse buttons share the same generic Browse text.
            pdfImportSingleFileBrowseButton.Text = ControlTexts.BrowseButton;
            pdfImportMultipleFilesBrowseButton.Text = ControlTexts.BrowseButton;

            // Both controls localize their own contents.
            referenceTypeMappingControl.Localize();
            fieldMappingEditor.Localize();

            // PDF Files Attachment
            pdfImportCopyFilesRadioButton.Text = ControlTexts.FileDialog_copyRadioButton_Files;
            pdfImportMoveFilesRadioButton.Text = ControlTexts.FileDialog_moveRadioButton_Files;
            pdfImportRenameFileCheckBox.Text = ControlTexts.FileDialog_renameCheckBox;
            pdfImportLinkRadioButton.Text = ControlTexts.FileDialog_linkRadioButton;
            pdfImportFileOptionsInfoLabel.Text = ControlTexts.PdfImport_linkRecommendationLabel;
            // The bibliography info box is set through TaggedText rather than Text.
            bibliographyImportInfoTextEditor.TaggedText = ControlTexts.ImportWizardDialog_bibliographyImportInfoTextEditor;
            base.Localize();
        }
    }
}
