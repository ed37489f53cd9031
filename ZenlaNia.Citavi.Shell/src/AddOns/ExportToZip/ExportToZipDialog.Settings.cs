/*
 * Builds the settings for the export-to-ZIP dialog by reading the state of its wizard page
 * controls into one ExporterSettings object. The object is created on the first read while
 * _settings is null and is then cached, so every later read returns that same instance. Pages are
 * read in wizard order: welcome, export source, data format, attachments, more data and export
 * target. The attachment section depends on the export source read just before it and on
 * _isWordRunning. When attachment export is off, that section writes a fixed set of defaults
 * instead of control values.
 */
using System;
using System.CodeDom;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.WordAddIn;
using ZenlaNia.Logging;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using System.Net.Http;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    public partial class ExportToZipDialog : ProjectShellForm
    {
        /// <summary>
        /// Snapshot of the dialog's choices, built from the controls on first access and cached in
        /// _settings.
        /// </summary>
        public ExporterSettings Settings
        {
            get
            {
                // The controls are read only while _settings is null. After the first read,
                // changes made in the dialog do not reach the returned object unless _settings is
                // set back to null.
                if (_settings == null)
                {
                    _settings = new ExporterSettings();
                    // The creation date is copied from _creationDate, not read from a control.
                    _settings.CreationDate = _creationDate;
                    //welcome page
                    _settings.WelcomePage_ShowPage = !welcomePage_chb_ShowNotAgain.Checked;
                    //export from
                    _settings.SelectExportSourcePage_SourceType = selectExportSourcePage_rb_useBibliography.Checked ? SelectExportSourcePage_SourceType.WordBibliography : SelectExportSourcePage_SourceType.Local;
                    //data format
                    _settings.SelectDataFormatPage_CitaviFile = selectDataFormatPage_chb_citaviFile.Checked;
                    _settings.SelectDataFormatPage_RisFile = selectDataFormatPage_chb_risFile.Checked;
                    _settings.SelectDataFormatPage_ExcelFile = selectDataFormatPage_chb_excelFile.Checked;
                    // The exclude-parent-references flag is stored even when the RIS checkbox is
                    // off, so consumers should check SelectDataFormatPage_RisFile first.
                    _settings.SelectDataFormatPage_RisFile_ExcludeParentReferences = selectDataFormatPage_chb_risFile_excludeParentReferences.Checked;
                    _settings.SelectDataFormatPage_Bibliography = selectDataFormatPage_chb_bibliography.Checked;
                    _settings.SelectDataFormatPage_WordFile = selectDataFormatPage_chb_wordFile.Checked;
                    _settings.SelectDataFormatPage_PdfFile = selectDataFormatPage_chb_pdfFile.Checked;
                    // Only the project-name radio is tested, so any other state, including no
                    // radio checked, yields FreeName. The free-name text on the next line is
                    // stored in either case.
                    _settings.SelectDataFormatPage_FileNameOptions = selectDataFormatPage_rdb_projectName.Checked ? SelectDataFormatPage_FileNameOptions.ProjectName : SelectDataFormatPage_FileNameOptions.FreeName;
                    _settings.SelectDataFormatPage_FreeName = selectDataFormatPage_txb_freeName.Text;
                    _settings.SelectDataFormatPage_AddDateTimeToName = selectDataFormatPage_chb_addDateTime.Checked;
                    // If the date radio is not checked the result is DateTime. This value is
                    // written even when AddDateTimeToName is false.
                    _settings.SelectDataFormatPage_AddDateTimeOptions = selectDataFormatPage_rdb_addDate.Checked ? SelectDataFormatPage_AddDateTimeOptions.Date : SelectDataFormatPage_AddDateTimeOptions.DateTime;
                    //attachment selection, pdf annotations and file renaming options
                    _settings.SelectAttachmentSchemaPage_ExportAttachments = selectAttachmentSchemaPage_chb_exportAttachments.Checked;
                    // Attachment options come from controls only when attachment export is
                    // checked. Otherwise the else branch below writes fixed defaults, so no stale
                    // rename or annotation flags leak into the settings.
                    if (selectAttachmentSchemaPage_chb_exportAttachments.Checked)
                    {
                        // With Word running there are three possible outcomes.
                        // UsedKnowledgeItemAttachments is the fallback whenever neither of the
                        // first two radios is checked.
                        if (_isWordRunning)
                        {
                            if (selectAttachmentSchemaPage_rdb_allAttachments.Checked)
                            {
                                _settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions = SelectAttachmentSchemaPage_AttachmentSelectionOptions.AllAttachments;
                            }
                            else if (selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument.Checked)
                            {
                                _settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions = SelectAttachmentSchemaPage_AttachmentSelectionOptions.MainDocumentAttachments;
                            }
                            else
                            {
                                _settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions = SelectAttachmentSchemaPage_AttachmentSelectionOptions.UsedKnowledgeItemAttachments;
                            }
                        }
                        else
                        {
                            // Without Word only two outcomes are possible: AllAttachments if its
                            // radio is checked, else SeveralAttachments.
                            _settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions = selectAttachmentSchemaPage_rdb_allAttachments.Checked ? SelectAttachmentSchemaPage_AttachmentSelectionOptions.AllAttachments : SelectAttachmentSchemaPage_AttachmentSelectionOptions.SeveralAttachments;
                        }

                        _settings.SelectAttachmentSchemaPage_SaveAnnotationsInPdf = selectAttachmentSchemaPage_chb_saveAnnotationsInPDF.Checked;
                        _settings.SelectAttachmentSchemaPage_UpdateMetadatainPdf = selectAttachmentSchemaPage_chb_updateMetaDataInPDF.Checked;
                        // Each rename radio is copied as its own flag. Which one is set depends
                        // only on the radio group.
                        _settings.SelectAttachmentSchemaPage_DontRename = selectAttachmentSchemaPage_rdb_DontRename.Checked;
                        _settings.SelectAttachmentSchemaPage_RenameAttachmentsByAuthorYearTitle = selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.Checked;
                        _settings.SelectAttachmentSchemaPage_RenameAttachmentsByAuthorTitle = selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.Checked;
                        _settings.SelectAttachmentSchemaPage_RenameAttachmentsByAuthorYear = selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.Checked;
                        _settings.SelectAttachmentSchemaPage_RenameAttachmentsByTitle = selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.Checked;
                        _settings.SelectAttachmentSchemaPage_RenameAttachmentsViaTemplate = selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Checked;
                        _settings.SelectAttachmentSchemaPage_RenameAttachmentsViaCustomTemplate = selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Checked;

                        // True for any rename choice other than DontRename. For example, picking
                        // author-year gives renameByTemplate = true, so _importTemplatePath is
                        // stored as the template path. With DontRename the path is empty.
                        var renameByTemplate = selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.Checked
                                            || selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.Checked
                                            || selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.Checked
                                            || selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.Checked
                                            || selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Checked
                                            || selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Checked;
                        _settings.SelectAttachmentSchemaPage_RenameTemplatePath = renameByTemplate ? _importTemplatePath : string.Empty;
                        // TOC entry numbers apply only when the export source is the Word
                        // bibliography. This relies on SelectExportSourcePage_SourceType having
                        // been assigned earlier in this getter, so that assignment must stay above
                        // this line.
                        _settings.SelectAttachmentSchemaPage_AddTocEntryNumber = selectAttachmentSchemaPage_chb_addTocEntryNumber.Checked && _settings.SelectExportSourcePage_SourceType == SelectExportSourcePage_SourceType.WordBibliography;
                        // The separator text is kept under the same condition as the TOC number
                        // flag. Otherwise it is an empty string, never the textbox content.
                        _settings.SelectAttachmentSchemaPage_BibliographyNumberSeparatorCharacters = selectAttachmentSchemaPage_chb_addTocEntryNumber.Checked && _settings.SelectExportSourcePage_SourceType == SelectExportSourcePage_SourceType.WordBibliography ? selectAttachmentSchemaPage_txt_Seperator.Text : String.Empty;
                    }
                    else
                    {
                        // Defaults used when attachments are not exported: all attachments, no PDF
                        // annotation or metadata writes, DontRename true with every other rename
                        // flag false, and empty template path and separator.
                        _settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions = SelectAttachmentSchemaPage_AttachmentSelectionOptions.AllAttachments;
                        _settings.SelectAttachmentSchemaPage_SaveAnnotationsInPdf = false;
                        _settings.SelectAttachmentSchemaPage_UpdateMetadatainPdf = false;
                        _settings.SelectAttachmentSchemaPage_DontRename = true;
                        _settings.SelectAttachmentSchemaPage_RenameAttachmentsByAuthorYearTitle = false;
                        _settings.SelectAttachmentSchemaPage_RenameAttachmentsByAuthorTitle = false;
                        _settings.SelectAttachmentSchemaPage_RenameAttachmentsByAuthorYear = false;
                        _settings.SelectAttachmentSchemaPage_RenameAttachmentsByTitle = false;
                        _settings.SelectAttachmentSchemaPage_RenameAttachmentsViaTemplate = false;
                        _settings.SelectAttachmentSchemaPage_RenameAttachmentsViaCustomTemplate = false;
                        _settings.SelectAttachmentSchemaPage_AddTocEntryNumber = false;
                        _settings.SelectAttachmentSchemaPage_BibliographyNumberSeparatorCharacters = string.Empty;
                        _settings.SelectAttachmentSchemaPage_RenameTemplatePath = string.Empty;
                    }
                    //more data
                    _settings.SelectMoreDataPage_AddLocationsInWeb = selectMoreDataPage_chb_locationsInWeb.Checked;
                    // The more-data checkboxes are copied one to one, each into the matching
                    // SelectMoreDataPage_Add flag.
                    _settings.SelectMoreDataPage_AddNotices = selectMoreDataPage_chb_notices.Checked;
                    _settings.SelectMoreDataPage_AddAbstract = selectMoreDataPage_chb_abstract.Checked;
                    _settings.SelectMoreDataPage_AddKeywords = selectMoreDataPage_chb_keywords.Checked;
                    _settings.SelectMoreDataPage_AddToC = selectMoreDataPage_chb_toc.Checked;
                    _settings.SelectMoreDataPage_AddRating = selectMoreDataPage_chb_rating.Checked;
                    _settings.SelectMoreDataPage_AddCategories = selectMoreDataPage_chb_categories.Checked;
                    _settings.SelectMoreDataPage_AddGroups = selectMoreDataPage_groups.Checked;
                    _settings.SelectMoreDataPage_AddCitations = selectMoreDataPage_chb_citations.Checked;
                    _settings.SelectMoreDataPage_AddTasks = selectMoreDataPage_chb_tasks.Checked;
                    _settings.SelectMoreDataPage_AddCover = selectMoreDataPage_chb_cover.Checked;
                    // This is taken from whether the tree node keyed
                    // "selectMoreDataPage_chb_freeTextfields" is expanded, not from a checkbox.
                    // The tree must contain a node with that key, because the string indexer
                    // yields null when no node matches.
                    _settings.SelectMoreDataPage_ShowFreeTextFields = selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].IsExpanded;
                    // The free-text field selection is produced by GenerateCustomFreeTextField
                    // rather than read from a single control.
                    _settings.SelectMoreDataPage_FreeTextFields = GenerateCustomFreeTextField();

                    //export target
                    _settings.SelectExportTargetPage_TargetOptions = selectExportTargetPage_rdb_zipTarget.Checked ? SelectExportTargetPage_Options.Zip : SelectExportTargetPage_Options.Directory;
                    // The zip path is stored only when the zip radio is checked and the directory
                    // path only when the directory radio is checked. If neither is checked, the
                    // target option is Directory while both paths are empty.
                    _settings.SelectExportTargetPage_TargetZip = selectExportTargetPage_rdb_zipTarget.Checked ? selectExportTargetPage_txt_zipTarget.Text : string.Empty;
                    _settings.SelectExportTargetPage_TargetDirectory = selectExportTargetPage_rdb_directoryTarget.Checked ? selectExportTargetPage_txt_directoryTarget.Text : string.Empty;
                }
                // Returns the cached instance, whether it was built just now or on an earlier
                // read.
                return _settings;
            }
        }
    }
}
