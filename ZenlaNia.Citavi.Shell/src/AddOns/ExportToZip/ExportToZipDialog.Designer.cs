using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Logging;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    public partial class ExportToZipDialog : ProjectShellForm
    {
        /// <summary>
        /// Initialize default values.
        /// </summary>
        /// <param name="settings">ExporterSettings object.</param>
        private void InitializeComponentWithDefaultValues(ExporterSettings settings)
        {
            // Define paths.
            var root = Path.Combine(Path.GetTempPath(), "ZenlaNia Software", "ExportToZip");
            _templateFolder = Path.Combine(root, "Templates");

            if (!Directory.Exists(_templateFolder))
                Directory.CreateDirectory(_templateFolder);

            
            // Define _showStartPage and _tabIndex.
            _showStartPage = settings.WelcomePage_ShowPage;
            _tabIndex = settings.WelcomePage_ShowPage ? 0 : _isWordRunning ? 1 : 2;
            mainTabControl.SelectedTab = mainTabControl.Tabs[_tabIndex];

            // Show welcome page next time.
            welcomePage_chb_ShowNotAgain.Checked = !settings.WelcomePage_ShowPage;

            if (_isWordRunning)
            {
                // Select export source.
                selectExportSourcePage_rb_useBibliography.Checked = settings.SelectExportSourcePage_SourceType.HasFlag(SelectExportSourcePage_SourceType.WordBibliography);
                selectExportSourcePage_rb_useCurrentReferenceSelection.Checked = settings.SelectExportSourcePage_SourceType.HasFlag(SelectExportSourcePage_SourceType.CitaviReferenceSelection);
            }
            else
            {
                // Select export source.
                selectExportSourcePage_rb_useBibliography.Checked = false;
                selectExportSourcePage_rb_useCurrentReferenceSelection.Checked = true;
            }
            

            // Select data format.
            selectDataFormatPage_chb_citaviFile.Checked = settings.SelectDataFormatPage_CitaviFile;
            selectDataFormatPage_chb_risFile.Checked = settings.SelectDataFormatPage_RisFile;
            selectDataFormatPage_chb_risFile_excludeParentReferences.Checked = settings.SelectDataFormatPage_RisFile_ExcludeParentReferences;
            selectDataFormatPage_chb_excelFile.Checked = settings.SelectDataFormatPage_ExcelFile;
            selectDataFormatPage_chb_bibliography.Checked = settings.SelectDataFormatPage_Bibliography;
            selectDataFormatPage_chb_wordFile.Checked = settings.SelectDataFormatPage_WordFile;
            selectDataFormatPage_chb_pdfFile.Checked = settings.SelectDataFormatPage_PdfFile;
            selectDataFormatPage_rdb_projectName.Checked = settings.SelectDataFormatPage_FileNameOptions == SelectDataFormatPage_FileNameOptions.ProjectName;
            selectDataFormatPage_rdb_freeName.Checked = settings.SelectDataFormatPage_FileNameOptions == SelectDataFormatPage_FileNameOptions.FreeName;
            selectDataFormatPage_txb_freeName.Text = settings.SelectDataFormatPage_FreeName;
            selectDataFormatPage_rdb_addDate.Checked = settings.SelectDataFormatPage_AddDateTimeOptions == SelectDataFormatPage_AddDateTimeOptions.Date;
            selectDataFormatPage_rdb_addDateTime.Checked = settings.SelectDataFormatPage_AddDateTimeOptions == SelectDataFormatPage_AddDateTimeOptions.DateAndTime;

            // Select attachment schema.
            selectAttachmentSchemaPage_chb_exportAttachments.Checked = settings.SelectAttachmentSchemaPage_ExportAttachments;

            if (_isWordRunning)
            {
                selectAttachmentSchemaPage_rdb_allAttachments.Checked = settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions.HasFlag(SelectAttachmentSchemaPage_AttachmentSelectionOptions.AllAttachments);
                selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument.Checked = settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions.HasFlag(SelectAttachmentSchemaPage_AttachmentSelectionOptions.MainDocumentAttachments);
                selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems.Checked = settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions.HasFlag(SelectAttachmentSchemaPage_AttachmentSelectionOptions.UsedKnowledgeItemAttachments);
                if (settings.SelectAttachmentSchemaPage_RenameAttachmentsViaTemplate)
                    selectAttachmentSchemaPage_txt_CurrentTemplateName.Text =  !string.IsNullOrEmpty(settings.SelectAttachmentSchemaPage_RenameTemplatePath) && System.IO.File.Exists(settings.SelectAttachmentSchemaPage_RenameTemplatePath) ? System.IO.Path.GetFileNameWithoutExtension(settings.SelectAttachmentSchemaPage_RenameTemplatePath) : string.Empty;
                if (settings.SelectAttachmentSchemaPage_RenameAttachmentsViaCustomTemplate)
                    selectAttachmentSchemaPage_txt_CustomTemplateName.Text =  !string.IsNullOrEmpty(settings.SelectAttachmentSchemaPage_RenameTemplatePath) && System.IO.File.Exists(settings.SelectAttachmentSchemaPage_RenameTemplatePath) ? System.IO.Path.GetFileNameWithoutExtension(settings.SelectAttachmentSchemaPage_RenameTemplatePath) : string.Empty;


                if (_isWordRunningWithNumberStyle)
                {
                    selectAttachmentSchemaPage_chb_addTocEntryNumber.Checked = settings.SelectAttachmentSchemaPage_AddTocEntryNumber;
                    selectAttachmentSchemaPage_txt_Seperator.Text = settings.SelectAttachmentSchemaPage_BibliographyNumberSeparatorCharacters;
                    
                }
                else
                {
                    selectAttachmentSchemaPage_chb_addTocEntryNumber.Checked = false;
                    selectAttachmentSchemaPage_txt_Seperator.Text = string.Empty;
                }
            }
            else
            {
                selectAttachmentSchemaPage_rdb_allAttachments.Checked = settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions.HasFlag(SelectAttachmentSchemaPage_AttachmentSelectionOptions.AllAttachments) || settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions.HasFlag(SelectAttachmentSchemaPage_AttachmentSelectionOptions.UsedKnowledgeItemAttachments);
                selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument.Checked = settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions.HasFlag(SelectAttachmentSchemaPage_AttachmentSelectionOptions.MainDocumentAttachments);
                selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems.Checked = false;
                selectAttachmentSchemaPage_chb_addTocEntryNumber.Checked = false;
                selectAttachmentSchemaPage_txt_Seperator.Text = string.Empty;
                selectAttachmentSchemaPage_txt_CurrentTemplateName.Text = string.Empty;
                selectAttachmentSchemaPage_txt_CustomTemplateName.Text = string.Empty;
            }
            
            
            selectAttachmentSchemaPage_chb_saveAnnotationsInPDF.Checked = settings.SelectAttachmentSchemaPage_SaveAnnotationsInPdf;
            selectAttachmentSchemaPage_chb_updateMetaDataInPDF.Checked = settings.SelectAttachmentSchemaPage_UpdateMetadatainPdf;
            selectAttachmentSchemaPage_rdb_DontRename.Checked = settings.SelectAttachmentSchemaPage_DontRename;
            selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.Checked = settings.SelectAttachmentSchemaPage_RenameAttachmentsByAuthorYearTitle;
            selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.Checked = settings.SelectAttachmentSchemaPage_RenameAttachmentsByAuthorTitle;
            selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.Checked = settings.SelectAttachmentSchemaPage_RenameAttachmentsByAuthorYear;
            selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.Checked = settings.SelectAttachmentSchemaPage_RenameAttachmentsByTitle;
            selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Checked = settings.SelectAttachmentSchemaPage_RenameAttachmentsViaTemplate;
            selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Checked = settings.SelectAttachmentSchemaPage_RenameAttachmentsViaCustomTemplate;
            
            // Import assigned template, if any exists...
            _importTemplatePath =  !string.IsNullOrEmpty(settings.SelectAttachmentSchemaPage_RenameTemplatePath) && System.IO.File.Exists(settings.SelectAttachmentSchemaPage_RenameTemplatePath) && settings.SelectAttachmentSchemaPage_RenameTemplatePath.CheckIfTemplateValid() ? settings.SelectAttachmentSchemaPage_RenameTemplatePath : string.Empty;
            if (!string.IsNullOrEmpty(_importTemplatePath) && selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Checked)
                selectAttachmentSchemaPage_txt_CurrentTemplateName.Text = System.IO.Path.GetFileNameWithoutExtension(_importTemplatePath);
            else if (!string.IsNullOrEmpty(_importTemplatePath) && selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Checked)
                selectAttachmentSchemaPage_txt_CustomTemplateName.Text = System.IO.Path.GetFileNameWithoutExtension(_importTemplatePath);
            else
                selectAttachmentSchemaPage_rdb_DontRename.Checked = true;
            
            // Select more data.
            selectMoreDataPage_chb_locationsInWeb.Checked = settings.SelectMoreDataPage_AddLocationsInWeb;
            selectMoreDataPage_chb_notices.Checked = settings.SelectMoreDataPage_AddNotices;
            selectMoreDataPage_chb_abstract.Checked = settings.SelectMoreDataPage_AddAbstract;
            selectMoreDataPage_chb_keywords.Checked = settings.SelectMoreDataPage_AddKeywords;
            selectMoreDataPage_chb_toc.Checked = settings.SelectMoreDataPage_AddToC;
            selectMoreDataPage_chb_rating.Checked = settings.SelectMoreDataPage_AddRating;
            selectMoreDataPage_chb_categories.Checked = settings.SelectMoreDataPage_AddCategories;
            selectMoreDataPage_groups.Checked = settings.SelectMoreDataPage_AddGroups;
            selectMoreDataPage_chb_citations.Checked = settings.SelectMoreDataPage_AddCitations;
            selectMoreDataPage_chb_tasks.Checked = settings.SelectMoreDataPage_AddTasks;
            selectMoreDataPage_chb_cover.Checked = settings.SelectMoreDataPage_AddCover;
            
            if (settings.SelectMoreDataPage_ShowFreeTextFields)
                selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Expand();
            else
                selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Collapse();
            
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield1"].Checked = settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field1);
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield2"].Checked = settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field2);
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield3"].Checked = settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field3);
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield4"].Checked = settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field4);
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield5"].Checked = settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field5);
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield6"].Checked = settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field6);
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield7"].Checked = settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field7);
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield8"].Checked = settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field8);
            selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield9"].Checked = settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field9);

            if (selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes.Cast<TreeNode>().All(n => n.Checked))
                selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Checked = true;

            // Select export target.
            selectExportTargetPage_rdb_zipTarget.Checked = settings.SelectExportTargetPage_TargetOptions == SelectExportTargetPage_Options.ZIP;
            selectExportTargetPage_rdb_directoryTarget.Checked = settings.SelectExportTargetPage_TargetOptions == SelectExportTargetPage_Options.Directory;

            if (selectExportTargetPage_rdb_directoryTarget.Checked)
            {
                if (!string.IsNullOrEmpty(settings.SelectExportTargetPage_TargetDirectory))
                {
                    if (Directory.Exists(settings.SelectExportTargetPage_TargetDirectory))
                    {
                        selectExportTargetPage_txt_directoryTarget.Text = _oldSettings.SelectExportTargetPage_TargetDirectory;
                    }
                }
            }

            if (selectExportTargetPage_rdb_zipTarget.Checked)
            {
                if (!string.IsNullOrEmpty(settings.SelectExportTargetPage_TargetZip))
                {
                    if (Directory.Exists(settings.SelectExportTargetPage_TargetZip))
                    {
                        selectExportTargetPage_txt_zipTarget.Text = _oldSettings.SelectExportTargetPage_TargetZip;
                    }
                }
            }
        }

        /// <summary>
        /// Initialize process.
        /// </summary>
        /// <returns>Return process result.</returns>
        private async Task<ExporterResult> InitializeProcess()
        {
            _isExporterRunning = true;
            
            try
            {
                InitializeProcessDefaultValues();
                var settings = Settings;

                var sets = Owner.As<MainForm>().GetExporterReferenceSetsBySourceType(settings.SelectExportSourcePage_SourceType, _logger);
                settings.ExportToSubdirectories = sets.Count(set => !set.BibliographyId.Equals(Guid.Empty.ToString(), StringComparison.OrdinalIgnoreCase)) > 0;

                // Start processing...
                _cancellationTokenSource = new CancellationTokenSource();
                var process = new ExporterProcess(Project, sets, settings, ExportExcelFile, _statistics, _logger);
                ObserveExporterProcess(process, true);
                var result = await process.StartAsync(_cancellationTokenSource);
                
                // Reset after Cancelation.
                if (result == ExporterResult.Canceled)
                    await process.ResetAsync();
                
                ObserveExporterProcess(process, false);

                return result;
                
                
            }
            catch (Exception exp)
            {
                LoggerEx.Error2(_logger, exp.Message, exp.ToString(), nameof(InitializeProcess));
            }
            finally
            {
                _cancellationTokenSource?.Dispose();
                _cancellationTokenSource = null;
                _isExporterRunning = false;
            }
            
            return ExporterResult.Errored;
        }

        /// <summary>
        /// Called when excel file should be exported.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="references">Relevant references.</param>
        private void ExportExcelFile(string path, IEnumerable<Reference> references)
        {
            UpdateExcelGrid(new NotificationCollection<Reference>(references));
            ExportToExcel(path);
        }


        /// <summary>
        /// Initialization default values.
        /// </summary>
        private void InitializeProcessDefaultValues()
        {
            statusPage_pb_progress.Value = 0;
            statusPage_pb_sub_progress.Value = 0;
            
            _logger = new BatchLogger();
            _statistics = new ExporterStatistics();
        }
        
        
        /// <summary>
        /// Observes given exporter process.
        /// </summary>
        /// <param name="exporter"></param>
        /// <param name="observe"></param>
        private void ObserveExporterProcess(ExporterProcess exporter, bool observe)
        {
            if (observe)
            {
                exporter.ProgressChanged += Exporter_ProgressChanged;
                exporter.ExceptionRaised += Exporter_ExceptionRaised;
            }
            else
            {
                exporter.ProgressChanged -= Exporter_ProgressChanged;
                exporter.ExceptionRaised -= Exporter_ExceptionRaised;
            }
        }
        
        
        /// <summary>
        /// Navigated to specified page.
        /// </summary>
        /// <param name="forward">Determines if forward or backward navigation should be performed.</param>
        private void Navigate(bool forward)
        {
            if (forward)
            {
                switch (_tabIndex)
                {
                    case 0: _tabIndex = _isWordRunning ? 1 : 2; break;
                    case 1: _tabIndex = 2; break;
                    case 2: _tabIndex = 3; break;
                    case 3: _tabIndex = 4; break;
                    case 4: _tabIndex = 5; break;
                    case 5: _tabIndex = 6; break;
                    case 6: _tabIndex = 7; break;
                    case 7: break;
                    case 8: break;
                }
            }
            else
            {
                switch (_tabIndex)
                {
                    case 0: break;
                    case 1: _tabIndex = 0; break;
                    case 2: _tabIndex = _isWordRunning ? 1 : 0; break;
                    case 3: _tabIndex = 2; break;
                    case 4: _tabIndex = 3; break;
                    case 5: _tabIndex = 4; break;
                    case 6: break;
                    case 7: break;
                    case 8: break; 
                }
            }

            mainTabControl.SelectedTab = mainTabControl.Tabs[_tabIndex];
            mainTabControl.Refresh();
        }
        
        
        /// <summary>
        /// Generate's template preview name from given reference.
        /// </summary>
        /// <returns></returns>
        private string GeneratePreviewName()
        {
            var reference = Project.References.FirstOrDefault();
            var result = reference?.ShortTitle;

            var requirements = System.IO.File.Exists(_importTemplatePath) && (selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.Checked ||
                                                                              selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.Checked ||
                                                                              selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.Checked ||
                                                                              selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.Checked ||
                                                                              selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Checked ||
                                                                              selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Checked);

            if (requirements)
            {
                result = reference.GetValidTitleByTemplate(_importTemplatePath);
            }
            
            
            
            if (selectAttachmentSchemaPage_chb_addTocEntryNumber.Visible && selectAttachmentSchemaPage_chb_addTocEntryNumber.Checked)
            {
                var bibliographyDetails = WordAddInBridge.GetBibliographyDetails(Project);

                if (bibliographyDetails?.CitationSystem == BackOffice.CitationSystem.InTextReferenceNumber)
                {
                    var bibliography = bibliographyDetails.Bibliographies.First();
                    result = (string.IsNullOrEmpty(bibliography.BibliographyCitations.First()?.NumberInBibliography) ? string.Empty : bibliography.BibliographyCitations.First()?.NumberInBibliography.ReplaceAll(".", string.Empty)) + selectAttachmentSchemaPage_txt_Seperator.Text + result;
                }
                else
                {
                    result = string.Empty + selectAttachmentSchemaPage_txt_Seperator.Text + result;
                }
            }

            return Path2.GetValidFileName($"{result}.pdf");
        }

        /// <summary>
        /// Generates preview name of given project.
        /// </summary>
        /// <returns></returns>
        private string GeneratePreviewNameForFileNames()
        {
            var result = string.Empty;
            
            if (selectDataFormatPage_rdb_projectName.Checked)
            {
                result = Project.Name;
            }
            else
            {
                result = selectDataFormatPage_txb_freeName.Text;
            }

            if (selectDataFormatPage_chb_addDateTime.Checked)
            {
                if (selectDataFormatPage_rdb_addDate.Checked)
                {
                    result += "_" + _creationDate.ToString("yyyy-MM-dd");
                }
                else
                {
                    result += "_" + _creationDate.ToString("yyyy-MM-dd_hhmmss");
                }
            }
            
            return Path2.GetValidFileName($"{result}.ctv6");
        }
        
        /// <summary>
        /// Generate statistics.
        /// </summary>
        /// <returns></returns>
        private string GenerateStatisticsSummary()
        {
            var sb = new StringBuilder();

            if (_statistics == null)
                return sb.ToString();
            
            // References exported...
            sb.AppendLine(StringUtility.FormatStringSafe(ZenlaNia.Citavi.Shell.AddOns.ExportToZip.Properties.ExportToZip.ResultPage_Statistics_ExportedReferencesCount, _statistics.ExportedReferenceCount));
            
            // Attachments
            if (_settings.SelectAttachmentSchemaPage_ExportAttachments)
            {
                // More than one pdf
                if (_statistics.ExportedReferencesWithMoreThanOnePdfCount > 0)
                {
                    sb.AppendLine();
                    sb.AppendLine(StringUtility.FormatStringSafe(ZenlaNia.Citavi.Shell.AddOns.ExportToZip.Properties.ExportToZip.ResultPage_Statistics_ExportedReferencesWithMoreThanOnePdfCount, _statistics.ExportedReferencesWithMoreThanOnePdfCount));
                }
                
                // No Pdf
                if (_statistics.ExportedReferencesWithoutPdfCount > 0)
                {
                    sb.AppendLine();
                    sb.AppendLine(StringUtility.FormatStringSafe(ZenlaNia.Citavi.Shell.AddOns.ExportToZip.Properties.ExportToZip.ResultPage_Statistics_ExportedReferencesWithoutPdfCount, _statistics.ExportedReferencesWithoutPdfCount));
                }
            }
            
            return sb.ToString();
        }
        
        

        /// <summary>
        /// Return selected flags.
        /// </summary>
        /// <returns></returns>
        private SelectMoreDataPage_FreeTextFields GenerateCustomFreeTextField()
        {
            var customFreeTextField = SelectMoreDataPage_FreeTextFields.None;

            if (selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield1"].Checked)
                customFreeTextField |= SelectMoreDataPage_FreeTextFields.Field1;
            
            if (selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield2"].Checked)
                customFreeTextField |= SelectMoreDataPage_FreeTextFields.Field2;
            
            if (selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield3"].Checked)
                customFreeTextField |= SelectMoreDataPage_FreeTextFields.Field3;
            
            if (selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield4"].Checked)
                customFreeTextField |= SelectMoreDataPage_FreeTextFields.Field4;
            
            if (selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield5"].Checked)
                customFreeTextField |= SelectMoreDataPage_FreeTextFields.Field5;
            
            if (selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield6"].Checked)
                customFreeTextField |= SelectMoreDataPage_FreeTextFields.Field6;
            
            if (selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield7"].Checked)
                customFreeTextField |= SelectMoreDataPage_FreeTextFields.Field7;
            
            if (selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield8"].Checked)
                customFreeTextField |= SelectMoreDataPage_FreeTextFields.Field8;
            
            if (selectMoreDataPage_trv_freeTextfields.Nodes["selectMoreDataPage_chb_freeTextfields"].Nodes["selectMoreDataPage_chb_freeTextfield9"].Checked)
                customFreeTextField |= SelectMoreDataPage_FreeTextFields.Field9;

            if (Enum.GetValues(typeof(SelectMoreDataPage_FreeTextFields)).Cast<SelectMoreDataPage_FreeTextFields>()
                .Where(field => customFreeTextField.HasFlag(field))
                .Any(field => field != SelectMoreDataPage_FreeTextFields.None))
                customFreeTextField &= ~SelectMoreDataPage_FreeTextFields.None;

            return customFreeTextField;
        }
        

        /// <summary>
        /// Returns the related help text of given control.
        /// </summary>
        /// <param name="controlName">Name of control.</param>
        private void SetHelpText(string controlName)
        {
            try
            {
                if (string.IsNullOrEmpty(controlName))
                    return;

                HelpBox.SetHelpText2(ZenlaNia.Citavi.Shell.AddOns.ExportToZip.Properties.ExportToZip.ResourceManager.GetString("Help_" + controlName));
            }
            catch (Exception)
            {
                helpBox.SetHelpText2(string.Empty);
            }
        }
        
        

        private void selectDataFormatPage_rdb_freeName_CheckedChanged(object sender, EventArgs e)
        {
            selectDataFormatPage_chb_addDateTime.Checked = false;
        }
    }
}
