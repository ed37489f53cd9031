/*
 * Refreshes the wizard dialog for the page selected by _tabIndex: the page title, which controls
 * are visible or enabled, the Back/Next/Cancel buttons and the help box. PreUpdateTabPages sets
 * presets and layout positions, and fills in the result summary. UpdateTabPages reacts to the
 * current checkbox and radio choices. On the attachment page it also writes the chosen built-in
 * naming template into _templateFolder as a .ckd file and sets _importTemplatePath.
 * UpdateNavigation checks that path with File.Exists before enabling Next. The four page-update
 * methods do nothing while _isExporterRunning is set.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.AddOns.ExportToZip.Properties;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	public partial class ExportToZipDialog
	{
		/// <summary>
		/// Sets the title and page presets for the current page; unlike UpdateTabPages, it also
		/// positions controls on page 4 and builds the result text on page 7.
		/// </summary>
		void PreUpdateTabPages()
		{
			// Leaves every control as it is while an export runs, so status updates are not
			// overwritten.
			if (_isExporterRunning)
				return;

			switch (_tabIndex)
			{
				// Only the welcome page shows the "show not again" checkbox; pages 1 and 2 hide it
				// again.
				case 0:
					tab_lbl_title.Text = Properties.ExportToZip.WelcomePage_Title;
					nextButton.ShowImage = true;
					welcomePage_chb_ShowNotAgain.Visible = true;
					break;
				case 1:
					tab_lbl_title.Text = Properties.ExportToZip.SelectExportSourcePage_Title;
					nextButton.ShowImage = true;
					welcomePage_chb_ShowNotAgain.Visible = false;
					break;
				case 2:
					tab_lbl_title.Text = (_isWordRunning) ? Properties.ExportToZip.SelectDataFormatPage_Title_Word : Properties.ExportToZip.SelectDataFormatPage_Title_Citavi;
					nextButton.ShowImage = true;
					selectDataFormatPage_chb_bibliography.Visible = true;
					welcomePage_chb_ShowNotAgain.Visible = false;
					break;
				case 3:
					tab_lbl_title.Text = (_isWordRunning) ? Properties.ExportToZip.SelectAttachmentSchemaPage_Title_Word : Properties.ExportToZip.SelectAttachmentSchemaPage_Title_Citavi;
					nextButton.ShowImage = true;
					break;
				case 4:
					tab_lbl_title.Text = (_isWordRunning) ? Properties.ExportToZip.SelectMoreDataPage_Title_Word : Properties.ExportToZip.SelectMoreDataPage_Title_Citavi;
					nextButton.Text = Properties.ExportToZip.Button_Next;
					nextButton.ShowImage = true;
					// With the bibliography option checked, the separator and the RIS-only panel
					// move down by 40 scaled units (130 to 170, 10 to 50) and the other panel by
					// 50 (125 to 175), leaving room for the TOC information label.
					selectMoreDataSeparator.Location = (selectDataFormatPage_chb_bibliography.Checked == true) ? new System.Drawing.Point(selectMoreDataSeparator.Location.X, Control2.ScaleY(170)) : new System.Drawing.Point(selectMoreDataSeparator.Location.X, Control2.ScaleY(130));
					selectMoreDataPage_panel_showIfOnlyRis.Location = (selectDataFormatPage_chb_bibliography.Checked == true) ? new System.Drawing.Point(selectMoreDataPage_panel_showIfOnlyRis.Location.X, Control2.ScaleY(50)) : new System.Drawing.Point(selectMoreDataPage_panel_showIfOnlyRis.Location.X, Control2.ScaleY(10));
					selectMoreDataPage_panel_showIfNotOnlyRis.Location = (selectDataFormatPage_chb_bibliography.Checked == true) ? new System.Drawing.Point(selectMoreDataPage_panel_showIfNotOnlyRis.Location.X, Control2.ScaleY(175)) : new System.Drawing.Point(selectMoreDataPage_panel_showIfNotOnlyRis.Location.X, Control2.ScaleY(125));
					break;
				case 5:
					tab_lbl_title.Text = (_isWordRunning) ? Properties.ExportToZip.SelectExportTargetPage_Title_Word : Properties.ExportToZip.SelectExportTargetPage_Title_Citavi;
					nextButton.ShowImage = false;
					break;
				case 6:
					tab_lbl_title.Text = Properties.ExportToZip.StatusPage_Title;
					break;
				case 7:
					tab_lbl_title.Text = Properties.ExportToZip.ResultPage_Title;
					// With no logger, the ?? false keeps the existing link colour.
					resultPage_ll_showLog.LinkColor = (_logger?.HasErrors ?? false) ? System.Drawing.Color.Red : resultPage_ll_showLog.LinkColor;
					// With no logger, the null-conditional comparison is false, so the error
					// message is shown and the statistics label below is hidden.
					resultPage_lbl_message.Text = (_logger?.HasErrors == false) ? Properties.ExportToZip.ResultPage_lbl_message_complete : Properties.ExportToZip.ResultPage_lbl_message_error;
					resultPage_lbl_Statistics.Visible = _logger?.HasErrors == false;
					// The summary text is built even when the label is hidden.
					resultPage_lbl_Statistics.Text = GenerateStatisticsSummary();
					break;
				case 8:
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Recomputes visibility, enablement and previews from the current selections, so it can be
		/// called after any input change on a page.
		/// </summary>
		void UpdateTabPages()
		{
			if (_isExporterRunning)
				return;

			switch (_tabIndex)
			{
				case 0:
					tab_lbl_title.Text = Properties.ExportToZip.WelcomePage_Title;
					nextButton.ShowImage = true;
					break;
				case 1:
					tab_lbl_title.Text = Properties.ExportToZip.SelectExportSourcePage_Title;
					break;
				case 2:
					tab_lbl_title.Text = (_isWordRunning) ? Properties.ExportToZip.SelectDataFormatPage_Title_Word : Properties.ExportToZip.SelectDataFormatPage_Title_Citavi;
					nextButton.ShowImage = true;
					selectDataFormatPage_chb_risFile_excludeParentReferences.Visible = selectDataFormatPage_chb_risFile.Checked;
					selectDataFormatPage_panel_dataFormat.Visible = selectDataFormatPage_chb_bibliography.Checked;
					// The file-name options apply when a file-producing output is chosen: Citavi,
					// RIS or Excel on their own, or a bibliography only together with PDF or Word.
					selectDataFormatPage_pnl_fileNames.Visible = selectDataFormatPage_chb_citaviFile.Checked ||
						selectDataFormatPage_chb_risFile.Checked ||
						selectDataFormatPage_chb_excelFile.Checked ||
						(selectDataFormatPage_chb_bibliography.Checked && selectDataFormatPage_chb_pdfFile.Checked) ||
						(selectDataFormatPage_chb_bibliography.Checked && selectDataFormatPage_chb_wordFile.Checked);
					// Both follow the panel, so hidden name settings never leave the date panel or
					// free-name box active.
					selectDataFormatPage_pnl_addDateTime.Visible = selectDataFormatPage_pnl_fileNames.Visible && selectDataFormatPage_chb_addDateTime.Checked;
					selectDataFormatPage_txb_freeName.Enabled = selectDataFormatPage_pnl_fileNames.Visible && selectDataFormatPage_rdb_freeName.Checked;
					if (selectDataFormatPage_pnl_fileNames.Visible)
					{
						// A selected but empty free name clears the preview instead of building
						// one from nothing.
						selectDataFormatPage_lbl_previewFileName.Text = (selectDataFormatPage_rdb_freeName.Checked && string.IsNullOrEmpty(selectDataFormatPage_txb_freeName.Text)) ? string.Empty : GeneratePreviewNameForFileNames();
					}
					if (selectDataFormatPage_rdb_projectName.Checked)
					{
						//When the user selects the project name, he can decorate it with date and/oder Time.
						//This has nothing to do with the user decorating an free text, because at the beginning it is empty.
						selectDataFormatPage_chb_addDateTime.Checked = true;
					}
					break;
				case 3:

					// Scoped to this case; filled from GetSelectedTemplate below.
					byte[] bytes = null;
					string templateName = string.Empty;
					tab_lbl_title.Text = (_isWordRunning) ? Properties.ExportToZip.SelectAttachmentSchemaPage_Title_Word : Properties.ExportToZip.SelectAttachmentSchemaPage_Title_Citavi;
					nextButton.ShowImage = true;

					selectAttachmentSchemaPage_panel_exportAttachments.Visible = selectAttachmentSchemaPage_chb_exportAttachments.Checked;
					selectAttachmentSchemaPage_btn_importSchemaTemplate.Enabled = selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Checked;

					// Clearing the name when the radio is deselected means that switching back
					// later starts with an empty name, which makes the deletion step below remove
					// the stale .ckd files.
					if (!selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Checked)
						selectAttachmentSchemaPage_txt_CurrentTemplateName.Text = string.Empty;

					selectAttachmentSchemaPage_btn_CustomizeCitationKeys.Enabled = selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Checked;

					if (!selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Checked)
						selectAttachmentSchemaPage_txt_CustomTemplateName.Text = string.Empty;

					selectAttachmentSchemaPage_txt_Seperator.Enabled = selectAttachmentSchemaPage_chb_addTocEntryNumber.Checked;

					// The TOC entry number option applies only when Word is running with a
					// numbered style and the bibliography is the export source.
					bool isStyleSysNumber = _isWordRunning && _isWordRunningWithNumberStyle && selectExportSourcePage_rb_useBibliography.Checked;
					selectAttachmentSchemaPage_chb_addTocEntryNumber.Visible = isStyleSysNumber;
					selectAttachmentSchemaPage_txt_Seperator.Visible = isStyleSysNumber;
					selectAttachmentSchemaPage_lb_Seperator.Visible = isStyleSysNumber;

					selectAttachmentSchemaPage_panel_bibliography.Visible = _isWordRunning;
					selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems.Visible = _isWordRunning;

					// Because of the grouping, a checked TOC number shows the preview even when
					// attachments are not exported; otherwise any renaming choice except
					// DontRename needs export enabled.
					var showPreview = (selectAttachmentSchemaPage_chb_exportAttachments.Checked &&
					(selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.Checked ||
					selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.Checked ||
					selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.Checked ||
					selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.Checked ||
					selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Checked ||
					selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Checked)
					||
					selectAttachmentSchemaPage_chb_addTocEntryNumber.Checked);

					selectAttachmentSchemaPage_lbl_previewNamingSchema.Visible = showPreview;
					selectAttachmentSchemaPage_lb_Preview.Visible = showPreview;
					selectAttachmentSchemaPage_Separator.Visible = showPreview;

					// Removes stale .ckd files when no renaming is chosen, or when a
					// template option is active without a template name. This clears the way for
					// the built-in template written below.
					if (selectAttachmentSchemaPage_rdb_DontRename.Checked || (selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Checked && string.IsNullOrEmpty(selectAttachmentSchemaPage_txt_CurrentTemplateName.Text)) ||
						(selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Checked && string.IsNullOrEmpty(selectAttachmentSchemaPage_txt_CustomTemplateName.Text)))
					{
						DeleteCkdFiles(_templateFolder);
					}

					(templateName, bytes) = GetSelectedTemplate();

					// For example, choosing Author_Title when only Author_Year.ckd is in the
					// folder deletes all .ckd files, writes Author_Title.ckd and points
					// _importTemplatePath at it. If Author_Title.ckd is already there, nothing is
					// written and _importTemplatePath is left unchanged here.
					if (!string.IsNullOrEmpty(templateName) && bytes is not null && !File.Exists(Path.Combine(_templateFolder, $"{templateName}.ckd")))
					{
						DeleteCkdFiles(_templateFolder);

						_importTemplatePath = Path.Combine(_templateFolder, $"{templateName}.ckd");
						File.WriteAllBytes(_importTemplatePath, bytes);
					}

					if (showPreview)
					{
						// Runs after the template file is written, so the preview is generated
						// with that file in place.
						selectAttachmentSchemaPage_lb_Preview.Text = GeneratePreviewName();
					}
					break;
				case 4:
					tab_lbl_title.Text = (_isWordRunning) ? Properties.ExportToZip.SelectMoreDataPage_Title_Word : Properties.ExportToZip.SelectMoreDataPage_Title_Citavi;
					nextButton.ShowImage = true;
					// Free-text fields and their separator belong to the Citavi file output only.
					selectMoreDataPage_trv_freeTextfields.Visible = selectDataFormatPage_chb_citaviFile.Checked;
					selectMoreDataSeparator.Visible = selectDataFormatPage_chb_citaviFile.Checked;
					selectMoreDataPage_lbl_userTocInformation.Text = (selectExportSourcePage_rb_useBibliography.Checked) ? Properties.ExportToZip.SelectMoreDataPage_UserTocInformation : Properties.ExportToZip.SelectMoreDataPage_UserTocInformation_Citavi;
					selectMoreDataPage_lbl_userTocInformation.Visible = selectDataFormatPage_chb_bibliography.Checked;

					//One set is used if only ris is selected, the other set if ris or something else is selected.
					selectMoreDataPage_panel_showIfOnlyRis.Enabled = (selectDataFormatPage_chb_risFile.Checked || selectDataFormatPage_chb_citaviFile.Checked);
					// The RIS-only panel is visible when RIS or Citavi output is chosen. The other
					// panel is shown only for Citavi output.
					selectMoreDataPage_panel_showIfOnlyRis.Visible = (selectDataFormatPage_chb_citaviFile.Checked || selectDataFormatPage_chb_risFile.Checked);
					selectMoreDataPage_panel_showIfNotOnlyRis.Visible = selectDataFormatPage_chb_citaviFile.Checked;
					break;
				case 5:
					tab_lbl_title.Text = (_isWordRunning) ? Properties.ExportToZip.SelectExportTargetPage_Title_Word : Properties.ExportToZip.SelectExportTargetPage_Title_Citavi;
					nextButton.ShowImage = false;
					// Only the browse button of the selected target type is enabled.
					selectExportTargetPage_btn_chooseZipTarget.Enabled = selectExportTargetPage_rdb_zipTarget.Checked;
					selectExportTargetPage_btn_chooseDirectoryTarget.Enabled = selectExportTargetPage_rdb_directoryTarget.Checked;
					break;
				case 6:
					tab_lbl_title.Text = Properties.ExportToZip.StatusPage_Title;
					break;
				case 7:
					tab_lbl_title.Text = Properties.ExportToZip.ResultPage_Title;
					break;
				case 8:
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Maps the four built-in renaming radios to a template name and its bytes from the
		/// resources, checking them in order. DontRename and both template options yield (null,
		/// null), which UpdateTabPages treats as nothing to write.
		/// </summary>
		private (string, byte[]) GetSelectedTemplate()
		{
			if (selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.Checked)
				return ("Author_Year_Title", Properties.ExportToZip.Author_Year_Title);
			else if (selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.Checked)
				return ("Author_Title", Properties.ExportToZip.Author_Title);
			else if (selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.Checked)
				return ("Author_Year", Properties.ExportToZip.Author_Year);
			else if (selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.Checked)
				return ("Title", Properties.ExportToZip.Title);
			else
				return (null, null);
		}

		/// <summary>
		/// Deletes .ckd files in the folder itself, not in subfolders. The list is built first, so
		/// deleting does not disturb the enumeration. A failed delete is tracked and skipped, so
		/// one locked file does not stop the rest; a missing folder is not caught.
		/// </summary>
		void DeleteCkdFiles(string folderPath)
		{
			Directory.EnumerateFiles(folderPath, "*.ckd", SearchOption.TopDirectoryOnly)
				.ToList()
				.ForEach(file =>
				{
					try { File.Delete(file); }
					catch (Exception ex) { ex.TrackException(); }
				});
		}

		/// <summary>
		/// Enables the navigation buttons for the current page from its inputs, so it should run
		/// after UpdateTabPages has settled which panels are visible.
		/// </summary>
		void UpdateNavigation()
		{
			if (_isExporterRunning)
				return;

			switch (_tabIndex)
			{
				case 0:
					backButton.Enabled = false;
					nextButton.Enabled = true;
					cancelledButton.Enabled = true;
					break;
				case 1:
					// Back from the source page only makes sense when the welcome page is part of
					// the flow.
					backButton.Enabled = _showStartPage;
					nextButton.Enabled = true;
					cancelledButton.Enabled = true;
					break;
				case 2:
					backButton.Enabled = (_showStartPage || _isWordRunning);
					cancelledButton.Enabled = true;
					// Next stays blocked in three cases: a bibliography without Word or PDF
					// output, a selected free name that is empty, or date/time decoration without
					// choosing date or date-and-time.
					if (selectDataFormatPage_chb_bibliography.Checked && !selectDataFormatPage_chb_wordFile.Checked && !selectDataFormatPage_chb_pdfFile.Checked)
					{
						nextButton.Enabled = false;
					}
					else if (selectDataFormatPage_pnl_fileNames.Visible && selectDataFormatPage_rdb_freeName.Checked && string.IsNullOrEmpty(selectDataFormatPage_txb_freeName.Text))
					{
						nextButton.Enabled = false;
					}
					else if (selectDataFormatPage_pnl_fileNames.Visible && selectDataFormatPage_chb_addDateTime.Checked && !selectDataFormatPage_rdb_addDate.Checked && !selectDataFormatPage_rdb_addDateTime.Checked)
					{
						nextButton.Enabled = false;
					}
					else
					{
						nextButton.Enabled = true;
					}
					break;
				case 3:
					backButton.Enabled = true;
					cancelledButton.Enabled = true;
					if (selectAttachmentSchemaPage_chb_exportAttachments.Checked)
					{
						// Both template modes require the file at _importTemplatePath to exist.
						// File.Exists returns false for a null or empty path, so an unset path
						// also keeps Next disabled.
						if (selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Checked)
						{
							if (File.Exists(_importTemplatePath))
							{
								nextButton.Enabled = true;
							}
							else
							{
								nextButton.Enabled = false;
							}
						}
						else if (selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Checked)
						{
							if (File.Exists(_importTemplatePath))
							{
								nextButton.Enabled = true;
							}
							else
							{
								nextButton.Enabled = false;
							}
						}
						else
						{
							nextButton.Enabled = true;
						}
					}
					else
					{
						nextButton.Enabled = true;
					}
					break;
				case 4:
					backButton.Enabled = true;
					cancelledButton.Enabled = true;
					nextButton.Enabled = true;
					// Restores the label when the user comes back from the target page, which
					// renames the button to Export.
					nextButton.Text = Properties.ExportToZip.Button_Next;
					break;
				case 5:
					nextButton.Text = Properties.ExportToZip.Button_Export;
					backButton.Enabled = true;
					cancelledButton.Enabled = true;
					// The chosen target type needs a non-empty path; with neither radio checked
					// Next stays disabled.
					if (selectExportTargetPage_rdb_zipTarget.Checked)
					{
						if (string.IsNullOrEmpty(selectExportTargetPage_txt_zipTarget.Text))
						{
							nextButton.Enabled = false;
						}
						else
						{
							nextButton.Enabled = true;
						}
					}
					else if (selectExportTargetPage_rdb_directoryTarget.Checked)
					{
						if (string.IsNullOrEmpty(selectExportTargetPage_txt_directoryTarget.Text))
							nextButton.Enabled = false;
						else
						{
							nextButton.Enabled = true;
						}
					}
					else
					{
						nextButton.Enabled = false;
					}
					break;
				case 6:
					// Pages 6 to 8 hide Back and Next; nothing here makes them visible again on
					// earlier pages.
					nextButton.Visible = false;
					backButton.Visible = false;
					break;
				case 7:
					nextButton.Visible = false;
					backButton.Visible = false;
					// On the result page the cancel button becomes Close, its only remaining way
					// out.
					cancelledButton.Text = Properties.ExportToZip.Button_Close;
					break;
				case 8:
					nextButton.Visible = false;
					backButton.Visible = false;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Hides the help box on the status and result pages and shows it on every other page,
		/// including page 8. Layout is suspended during the change, then the box is refreshed once.
		/// </summary>
		void UpdateHelpBox()
		{
			if (_isExporterRunning)
				return;

			helpBox.SuspendLayout();
			switch (_tabIndex)
			{
				case 6:
					if (helpBox.Visible)
						helpBox.Hide();
					break;
				case 7:
					if (helpBox.Visible)
						helpBox.Hide();
					break;
				default:
					if (!helpBox.Visible)
						helpBox.Show();
					break;
			}
			helpBox.ResumeLayout();
			helpBox.Refresh();
		}
	}
}
