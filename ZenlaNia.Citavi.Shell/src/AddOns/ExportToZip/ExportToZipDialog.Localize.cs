/*
 * Pushes localized texts from the ExportToZip resources onto the wizard's buttons, page labels,
 * checkboxes and radio buttons, then formats and recaptions the columns of the reference grid's
 * first band. A few texts are picked at call time from form state: the _isWordRunning flag chooses
 * between Word and Citavi wording, and the export-source radio button chooses the More Data page's
 * header text. The free-text-field tree and the custom-field column headers take labels from the
 * current project's settings, so Localize returns early when no project is set. Refresh re-sorts
 * the grid, and when it is grouped also rebinds the display collection and rebuilds each group-by
 * row's description, the same step Localize ends with.
 */
using System;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    public partial class ExportToZipDialog : ProjectShellForm
    {
        /// <summary>
        /// Applies localized strings to main / next-back / cancel buttons,
        /// every wizard page's static text, and the custom-fields column headers.
        /// </summary>
        public override void Localize()
        {
            // The base texts are applied first and even when no project is loaded, because the
            // null check only comes after this call.
            base.Localize();

            // Without a project the form title, the tree node labels and the custom-field captions
            // cannot be built, so all texts below keep whatever they held before.
            if (Project == null) return;

            // Base form items inherited from Citavi
            Text                   = StringUtility.FormatString(Properties.ExportToZip.Form_Title, Project?.Name);

            // The wizard navigation buttons get their texts from the ExportToZip resources, in
            // line with the rest of the dialog.
            nextButton.Text          = Properties.ExportToZip.Button_Next;
            backButton.Text          = Properties.ExportToZip.Button_Back;
            cancelledButton.Text = Properties.ExportToZip.Button_Cancel;

            // Welcome page
            welcomePage_lbl_Information.Text       = Properties.ExportToZip.WelcomePage_Information;
            // _isWordRunning picks the Word-specific step description over the Citavi one; the
            // label only follows a change of that flag when Localize runs again.
            welcomePage_lbl_Steps.Text             = _isWordRunning
                ? Properties.ExportToZip.WelcomePage_Steps_Word
                : Properties.ExportToZip.WelcomePage_Steps_Citavi;
            welcomePage_chb_ShowNotAgain.Text      = Properties.ExportToZip.WelcomePage_chb_ShowNotAgain_Text;

            // Select Export Source Page
            selectExportSourcePage_rb_useBibliography.Text              = Properties.ExportToZip.SelectExportSourcePage_UseBibliography;
            selectExportSourcePage_rb_useCurrentReferenceSelection.Text = Properties.ExportToZip.SelectExportSourcePage_UseCurrentReferenceSelection;

            // Select Data Format Page
            selectDataFormatPage_chb_citaviFile.Text                       = Properties.ExportToZip.SelectDataFormatPage_CitaviProjectFile;
            selectDataFormatPage_chb_risFile.Text                          = Properties.ExportToZip.SelectDataFormatPage_RisFile;
            selectDataFormatPage_chb_risFile_excludeParentReferences.Text  = Properties.ExportToZip.SelectDataFormatPage_RisFile_ExcludeParentReferences;
            selectDataFormatPage_chb_excelFile.Text                        = Properties.ExportToZip.SelectDataFormatPage_ExcelFile;
            // The same _isWordRunning flag picks the wording of the bibliography checkbox, so it
            // stays consistent with the welcome page text.
            selectDataFormatPage_chb_bibliography.Text                     = _isWordRunning
                ? Properties.ExportToZip.SelectDataFormatPage_BibliographyFile_Word
                : Properties.ExportToZip.SelectDataFormatPage_BibliographyFile_Citavi;
            selectDataFormatPage_lb_DataFormat.Text                        = Properties.ExportToZip.SelectDataFormatPage_DataFormat;
            // The Word and PDF checkboxes name the output formats offered for the bibliography
            // file.
            selectDataFormatPage_chb_wordFile.Text                         = Properties.ExportToZip.SelectDataFormatPage_BibliographyFile_Format_Word;
            selectDataFormatPage_chb_pdfFile.Text                          = Properties.ExportToZip.SelectDataFormatPage_BibliographyFile_Format_PDF;
            // These labels cover the file-name options: project name or free name, an optional
            // date or date-and-time suffix, and a preview caption.
            selectDataFormatPage_lbl_fileNames.Text                        = Properties.ExportToZip.SelectDataFormatPage_FN_NamesOfFiles;
            selectDataFormatPage_rdb_projectName.Text                      = Properties.ExportToZip.SelectDataFormatPage_FN_ProjectName;
            selectDataFormatPage_rdb_freeName.Text                         = Properties.ExportToZip.SelectDataFormatPage_FN_FreeName;
            selectDataFormatPage_chb_addDateTime.Text                      = Properties.ExportToZip.SelectDataFormatPage_FN_AddDate;
            selectDataFormatPage_rdb_addDate.Text                          = Properties.ExportToZip.SelectDataFormatPage_FN_Date;
            selectDataFormatPage_rdb_addDateTime.Text                      = Properties.ExportToZip.SelectDataFormatPage_FN_DateTime;
            selectDataFormatPage_lbl_previewFileNameCaption.Text           = Properties.ExportToZip.SelectDataFormatPage_FN_PreviewName;

            // Select AttachmentScheme Page
            selectAttachmentSchemaPage_chb_exportAttachments.Text                    = Properties.ExportToZip.SelectAttachmentSchemaPage_ExportAttachments;
            // The three radio buttons name the choice of which attachments go into the export: all
            // of them, those of the main document, or those of the used knowledge items.
            selectAttachmentSchemaPage_rdb_allAttachments.Text                       = Properties.ExportToZip.SelectAttachmentSchemaPage_ExportAllAttachments;
            selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument.Text            = Properties.ExportToZip.SelectAttachmentSchemaPage_ExportAttachmentsOfMainDocument;
            selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems.Text      = Properties.ExportToZip.SelectAttachmentSchemaPage_ExportAttachmentsOfUsesKnowlegdeItems;
            selectAttachmentSchemaPage_chb_saveAnnotationsInPDF.Text                 = Properties.ExportToZip.SelectAttachmentSchemaPage_SaveAnnotationsInPDF;
            selectAttachmentSchemaPage_chb_updateMetaDataInPDF.Text                  = Properties.ExportToZip.SelectAttachmentSchemaPage_UpdateMetadataInPDF;
            selectAttachmentSchemaPage_chb_addTocEntryNumber.Text                    = Properties.ExportToZip.SelectAttachmentSchemaPage_AddToCEntryNumber;
            selectAttachmentSchemaPage_lb_Seperator.Text                             = Properties.ExportToZip.SelectAttachmentSchemaPage_Seperator;
            selectAttachmentSchemaPage_lbl_previewNamingSchema.Text                  = Properties.ExportToZip.SelectAttachmentSchemaPage_PreviewNamingSchema;
            // The rename options (keep names, author/year/title variants, a template or a custom
            // template) each get their own resource string here.
            selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments.Text       = Properties.ExportToZip.selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments;
            selectAttachmentSchemaPage_rdb_DontRename.Text                           = Properties.ExportToZip.selectAttachmentSchemaPage_rdb_DontRename;
            selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.Text   = Properties.ExportToZip.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle;
            selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.Text       = Properties.ExportToZip.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle;
            selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.Text        = Properties.ExportToZip.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear;
            selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.Text             = Properties.ExportToZip.selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle;
            selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Text         = Properties.ExportToZip.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate;
            selectAttachmentSchemaPage_btn_importSchemaTemplate.Text                 = Properties.ExportToZip.SelectAttachmentSchemaPage_ImportSchemaTemplate;
            selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Text   = Properties.ExportToZip.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate;
            selectAttachmentSchemaPage_btn_CustomizeCitationKeys.Text                = Properties.ExportToZip.selectAttachmentSchemaPage_btn_CustomizeCitationKeys;

            // Select More Data Page
            selectMoreDataPage_lbl_userTocInformation.Text              = selectExportSourcePage_rb_useBibliography.Checked ? Properties.ExportToZip.SelectMoreDataPage_UserTocInformation_Citavi : Properties.ExportToZip.SelectMoreDataPage_UserTocInformation;
            selectMoreDataPage_chb_locationsInWeb.Text                  = Properties.ExportToZip.SelectMoreDataPage_LocationsInWeb;
            selectMoreDataPage_chb_notices.Text                         = Properties.ExportToZip.SelectMoreDataPage_Notices;
            selectMoreDataPage_chb_abstract.Text                        = Properties.ExportToZip.SelectMoreDataPage_Abstract;
            selectMoreDataPage_chb_keywords.Text                        = Properties.ExportToZip.SelectMoreDataPage_Keywords;
            selectMoreDataPage_chb_toc.Text                             = Properties.ExportToZip.SelectMoreDataPage_ToC;
            selectMoreDataPage_chb_rating.Text                          = Properties.ExportToZip.SelectMoreDataPage_Rating;
            selectMoreDataPage_chb_categories.Text                      = Properties.ExportToZip.SelectMoreDataPage_Categories;
            selectMoreDataPage_groups.Text                              = Properties.ExportToZip.SelectMoreDataPage_Groups;
            selectMoreDataPage_chb_citations.Text                       = Properties.ExportToZip.SelectMoreDataPage_Citations;
            selectMoreDataPage_chb_tasks.Text                           = Properties.ExportToZip.SelectMoreDataPage_Tasks;
            selectMoreDataPage_chb_cover.Text                           = Properties.ExportToZip.SelectMoreDataPage_Cover;
            selectMoreDataPage_lbl_Header1.Text                         = Properties.ExportToZip.SelectMoreDataPage_lbl_Header1;
            selectMoreDataPage_lbl_Header2.Text                         = Properties.ExportToZip.SelectMoreDataPage_lbl_Header2;
            // Tree nodes are looked up by key, so these keys must match the ones the tree was
            // built with; the string indexer of a tree node collection returns null for an unknown
            // key, and the assignment would then throw.
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Text = Properties.ExportToZip.SelectMoreDataPage_FreeTextFields;
            // Each child node shows the label the project gives its custom field, from
            // CustomField1 to CustomField9, rather than a fixed resource text.
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield1"].Text = Project?.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField1].LabelText;
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield2"].Text = Project?.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField2].LabelText;
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield3"].Text = Project?.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField3].LabelText;
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield4"].Text = Project?.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField4].LabelText;
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield5"].Text = Project?.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField5].LabelText;
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield6"].Text = Project?.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField6].LabelText;
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield7"].Text = Project?.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField7].LabelText;
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield8"].Text = Project?.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField8].LabelText;
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield9"].Text = Project?.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField9].LabelText;

            // Select Export Target Page
            selectExportTargetPage_rdb_zipTarget.Text              = Properties.ExportToZip.SelectExportTargetPage_ZipTarget;
            selectExportTargetPage_rdb_directoryTarget.Text        = Properties.ExportToZip.SelectExportTargetPage_DirectoryTarget;
            // Both browse buttons share the same Button_Search text.
            selectExportTargetPage_btn_chooseZipTarget.Text        = Properties.ExportToZip.Button_Search;
            selectExportTargetPage_btn_chooseDirectoryTarget.Text  = Properties.ExportToZip.Button_Search;
            selectExportTargetPage_lbl_zipTargetDirectory.Text     = Properties.ExportToZip.SelectExportTargetPage_ZipTargetDirectory;
            selectExportTargetPage_lbl_directoryTarget.Text = Properties.ExportToZip.SelectExportTargetPage_TargetDirectory;

            // Export result page
            resultPage_ll_showLog.Text    = Properties.ExportToZip.Button_ShowLog;
            resultPage_lbl_OpenPath.Text  = Properties.ExportToZip.ResultPage_lbl_OpenPath;

            // Columns' texts
            if (mainGrid != null)
            {
                // The grid is only touched when it exists, and only its first band is processed
                // below.
                mainGrid.DisplayLayout.GroupByBox.Prompt = Resources.Strings.UltraGrid_GroupByBoxPrompt;
                if (mainGrid.DisplayLayout.Bands.Count > 0)
                {
                    foreach (var column in mainGrid.DisplayLayout.Bands[0].Columns)
                    {
                        // Every column in band 0 gets the UI culture as FormatInfo; only the
                        // listed date columns also get the configured DateTime format string, so
                        // other columns keep their format.
                        switch (column.Key)
                        {
                            case "AccessDate":
                            case "CreatedOn":
                            case "ModifiedOn":
                            case "GroupByAccessDate":
                            case "GroupByOriginalCheckedBy":
                                column.FormatInfo = Program.Engine.Settings.General.UICulture;
                                column.Format     = Program.Engine.Settings.General.DateTimeFormat;
                                break;
                            default:
                                column.FormatInfo = Program.Engine.Settings.General.UICulture;
                                break;
                        }

                        // A second switch on the same key sets header captions; it is separate
                        // from the format switch because the groups of keys differ.
                        switch (column.Key)
                        {
                            // These four keys fall through to break, so the captions of these
                            // columns stay unchanged.
                            case "Cover":
                            case "HasAttachment":
                            case "HasLabel1":
                            case "HasLabel2":

                                // do not change the headers of Cover, HasAttachment or HasLabel
                                break;
                            // The Eissn caption comes from the entity resources rather than from
                            // the column's property descriptor.
                            case "Eissn":
                                column.Header.Caption = Resources.Entities.Periodical_Eissn;
                                break;
                            case "CustomField1":
                            case "CustomField2":
                            case "CustomField3":
                            case "CustomField4":
                            case "CustomField5":
                            case "CustomField6":
                            case "CustomField7":
                            case "CustomField8":
                            case "CustomField9":
                                // For the nine custom-field keys the descriptor is used without a
                                // null check, unlike the default branch below.
                                var customField = ReferenceTableDisplayItem.GetColumnPropertyDescriptor(column.Key);
                                var projectSpecificName = customField.GetNameLocalized(Project);
                                var defaultName = customField.GetNameLocalized();
                                // The comparison is ordinal, so labels that differ only in case
                                // count as different. If the project label equals the default
                                // name, the caption is just the default name. If a project names
                                // CustomField1 "Funding" and its default name is "Custom field 1",
                                // the caption becomes "Funding (= Custom field 1)".
                                column.Header.Caption = projectSpecificName.Equals(defaultName, StringComparison.Ordinal) ? defaultName : $"{projectSpecificName} (= {defaultName})";
                                break;
                            // Virtual columns with no property descriptor take fixed captions from
                            // the Strings resources.
                            case "Library":
                                column.Header.Caption = Resources.Strings.ReferenceGrid_VirtualColumnLabel_Library;
                                break;
                            // A GroupBy column shares its caption with its plain column, so the
                            // group heading and the column header read the same.
                            case "LocationsElectronic":
                            case "GroupByLocationsElectronic":
                                column.Header.Caption = Resources.Strings.ReferenceGrid_VirtualColumnLabel_LocationsElectronic;
                                break;
                            case "LocationsInLibrary":
                            case "GroupByLocationsInLibrary":
                                column.Header.Caption = Resources.Strings.ReferenceGrid_VirtualColumnLabel_LocationsInLibrary;
                                break;
                            case "LocationsInLibraryCallNumber":
                                column.Header.Caption = Resources.Strings.ReferenceGrid_VirtualColumnLabel_LocationsInLibraryCallNumber;
                                break;
                            case "LocationsInPrivateCollection":
                            case "GroupByLocationsInPrivateCollection":
                                column.Header.Caption = Resources.Strings.ReferenceGrid_VirtualColumnLabel_LocationsInPrivateCollection;
                                break;
                            case "LocationsInPrivateCollectionAddress":
                                column.Header.Caption = Resources.Strings.ReferenceGrid_VirtualColumnLabel_LocationsInPrivateCollectionAddress;
                                break;
                            case "LocationsInPrivateCollectionCallNumber":
                                column.Header.Caption = Resources.Strings.ReferenceGrid_VirtualColumnLabel_LocationsInPrivateCollectionCallNumber;
                                break;
                            case "SourceEntityLinks":
                                column.Header.Caption = Resources.Strings.ReferenceGrid_VirtualColumnLabel_EntityLinksAsSource;
                                break;
                            case "TargetEntityLinks":
                                column.Header.Caption = Resources.Strings.ReferenceGrid_VirtualColumnLabel_EntityLinksAsTarget;
                                break;
                            default:
                                // Any other key is resolved through its property descriptor and
                                // captioned with the project-specific name.
                                var rpd = ReferenceTableDisplayItem.GetColumnPropertyDescriptor(column.Key);
                                // When no descriptor matches the key, the column keeps its current
                                // caption.
                                if (rpd != null)
                                {
                                    column.Header.Caption = rpd.GetNameLocalized(Project);
                                }

                                break;
                        }
                    }

                    // A null display collection is skipped, but the group-by row descriptions
                    // below are still rebuilt.
                    if (mainGrid.IsGrouped) _displayCollection?.Refresh();
                    if (mainGrid.IsGrouped)
                    {
                        // Each group-by row's description is rebuilt after the captions and
                        // formats above are set.
                        foreach (UltraGridGroupByRow row in mainGrid.Rows.GetRowEnumerator(GridRowType.GroupByRow, null, null))
                        {
                            RefreshGroupByRowDescription(row);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-sorts the grid before the base refresh, with a heavier path when the grid is grouped.
        /// </summary>
        public override void Refresh()
        {
            if (mainGrid != null && mainGrid.IsGrouped)
            {
                // The bindings are reset before the collection is refreshed, and both happen
                // before the grid re-sorts.
                _displayCollection?.ResetBindings();
                _displayCollection?.Refresh();
                // Passing true asks the grid to regroup the rows as well as re-sort them; the
                // ungrouped branch passes false.
                mainGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(true);
                // As in Localize, the group-by descriptions are rebuilt once the rows have been
                // regrouped.
                foreach (UltraGridGroupByRow row in mainGrid.Rows.GetRowEnumerator(GridRowType.GroupByRow, null, null))
                {
                    RefreshGroupByRowDescription(row);
                }
            }
            else if (mainGrid != null)
            {
                // This branch runs only when mainGrid exists and is ungrouped; it also assumes at
                // least one band exists, unlike Localize, which checks Bands.Count first.
                mainGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(false);
            }

            // The base refresh runs last and also runs when mainGrid is null.
            base.Refresh();
        }
    }
}
