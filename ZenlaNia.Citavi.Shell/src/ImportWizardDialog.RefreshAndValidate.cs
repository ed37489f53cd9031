/*
 * Drives the import wizard's per-page housekeeping: the page index in _tabIndex selects the title,
 * the help topic, and whether Next is enabled. UpdateGui feeds ValidateTab's result into the Next
 * button. The Back button pops _history and navigates. The PDF import page uses a BackgroundWorker
 * that is created once in InitPdfFilesGrid and walks folders through ProcessFolder, with a timer
 * that shows a progress bar while a search is still running. The Cancel button waits for that
 * worker to stop before resetting the layout. ReadFile samples the start of a file for preview and
 * retries through the shared _tryReadFileCounter when the file is locked.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class ImportWizardDialog : ProjectShellForm
    {
        //+-----------------------------------------------------------------------+
        //| Event Handler
        //+-----------------------------------------------------------------------+        
        private void pdfSearchTimer_Tick(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Timer)sender).Stop();
            // The timer is stopped first, so this runs once per start. The bar only appears if the
            // search is still running when the interval elapses, so short searches never show it.
            if (_pdfImportBackgroundWorker.IsBusy)
            {
                // The grid gives up exactly the bar's height; cancelledButton_Click adds the same
                // height back when it hides the bar, so the two steps must stay paired.
                pdfImportFilesUltraGrid.Height -= pdfImportProgressBar.Height;
                pdfImportProgressBar.Visible = true;
            }
        }

        //+-----------------------------------------------------------------------+
        //| Helper Methods
        //+-----------------------------------------------------------------------+

        // --------------------------------- InitPdfFilesGrid()

        /// <summary>
        /// init file list view for pdf import
        /// </summary>
        private void InitPdfFilesGrid()
        {
            // Later calls keep the worker, grid layout and binding and only empty the rows, so the
            // event handlers are attached only once.
            if (_pdfFilesGridIsInit)
            {
                _pdfFilePathTable.Clear();
            }
            else
            {
                //Set properties of pdf import background woerker
                _pdfFilesGridIsInit = true;
                // A single worker is shared by the PDF page: ProcessFolder reads its
                // CancellationPending, ValidateTab and the Cancel button read IsBusy, and the
                // timer tick decides on the progress bar from it.
                _pdfImportBackgroundWorker = new BackgroundWorker();
                _pdfImportBackgroundWorker.WorkerReportsProgress = true;
                _pdfImportBackgroundWorker.WorkerSupportsCancellation = true;
                _pdfImportBackgroundWorker.RunWorkerCompleted += mainBackgroundWorker_RunWorkerCompleted;
                _pdfImportBackgroundWorker.ProgressChanged += mainBackgroundWorker_ProgressChanged;
                _pdfImportBackgroundWorker.DoWork += mainBackgroundWorker_DoWork;

                //set basic settings for UltraGridView
                pdfImportFilesUltraGrid.AllowCellActivation = true;
                // Columns size to the rows currently visible rather than to all rows.
                pdfImportFilesUltraGrid.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.VisibleRows;
                pdfImportFilesUltraGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
                pdfImportFilesUltraGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
                pdfImportFilesUltraGrid.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
                pdfImportFilesUltraGrid.DisplayLayout.Override.CellAppearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;
                pdfImportFilesUltraGrid.DisplayLayout.Override.RowAppearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;

                // Alternate rows take the scheme's middle colour, since cell and row borders are
                // made transparent above.
                pdfImportFilesUltraGrid.DisplayLayout.Bands[0].Override.RowAlternateAppearance.BackColor = ColorScheme.Middle;

                pdfImportFilesUltraGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;

                //hide first column header
                pdfImportFilesUltraGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;

                // Header style is set even though headers of band 0 are hidden just above.
                pdfImportFilesUltraGrid.DisplayLayout.Bands[0].Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;


                //create new DataTable
                _pdfFilePathTable = new DataTable();

                //add column to DataTable
                _pdfFilePathTable.Columns.Add("Import", typeof(bool));
                // Without a type argument, FileName and Uri are string columns.
                _pdfFilePathTable.Columns.Add("FileName");
                _pdfFilePathTable.Columns.Add("Uri");

                //subcribe to InitializeRow event to modify row style
                pdfImportFilesUltraGrid.InitializeRow += pdfImportFilesUltraGrid_InitializeRow;

                //bind grid to DataTable                                                
                pdfImportFilesUltraGrid.DataSource = _pdfFilePathTable;

                // Column 0 is the bool Import column, shown as a narrow fixed-width check box
                // column with no caption; ValidateTab casts Cells[0].Value to bool, so Import must
                // stay first.
                pdfImportFilesUltraGrid.DisplayLayout.Bands[0].Columns[0].Header.Caption = string.Empty;
                pdfImportFilesUltraGrid.DisplayLayout.Bands[0].Columns[0].Width = Control2.ScaleX(18);
                pdfImportFilesUltraGrid.DisplayLayout.Bands[0].Columns[0].LockedWidth = true;
                pdfImportFilesUltraGrid.DisplayLayout.Bands[0].Columns[0].SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;

                pdfImportFilesUltraGrid.DisplayLayout.Bands[0].Columns[1].SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
                // Clicking the file name selects the whole row instead of editing the text.
                pdfImportFilesUltraGrid.DisplayLayout.Bands[0].Columns[1].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pdfImportFilesUltraGrid.DisplayLayout.Bands[0].Columns[1].Header.Caption = Strings.File;

                // The Uri column stays in the table as data but is not shown.
                pdfImportFilesUltraGrid.DisplayLayout.Bands[0].Columns[2].Hidden = true;
            }
        }
        /// <summary>
        /// Passing true attaches the three transformer list handlers and false detaches them. Calls
        /// should alternate, because two true calls in a row would attach each handler twice.
        /// </summary>
        private void ObserveTransformerList(bool start)
        {
            if (start)
            {
                transformerList.TransformerNewClick += transformerList1_NewTransformerToolClick;
                transformerList.TransformerEditClick += transformerList_TransformerEditClick;
                transformerList.TransformerAfterSelect += transformerList1_TransformerTreeAfterSelect;
            }
            else
            {
                transformerList.TransformerNewClick -= transformerList1_NewTransformerToolClick;
                transformerList.TransformerEditClick -= transformerList_TransformerEditClick;
                transformerList.TransformerAfterSelect -= transformerList1_TransformerTreeAfterSelect;
            }
        }
        /// <summary>
        /// Only direct children of the tab page are inspected, so radio buttons nested inside
        /// panels or group boxes get no double-click handler.
        /// </summary>
        private void ObserveRadioButtonDoubleClick(Infragistics.Win.UltraWinTabControl.UltraTabPageControl c)
        {
            foreach (System.Windows.Forms.Control control in c.Controls)
            {
                if (control is ZenlaNia.Controls.RadioButton)
                {
                    // Double-clicking an option acts as Next through control_DoubleClick.
                    control.DoubleClick += control_DoubleClick;
                }
            }
        }
        /// <summary>
        /// Returns up to the first 2000 characters of the file, decoded with the given encoding and
        /// trimmed, for previews; null or empty paths give an empty string.
        /// </summary>
        private string ReadFile(string path, Encoding encoding)
        {
            Telemetry.TrackTrace("ImportWizardDialog > ReadFile",
                SeverityLevel.Verbose,
                ("Description", "Reading file with encoding"),
                ("path", path),
                ("encoding", encoding));
            // The trace above is written even for an empty path.
            if (string.IsNullOrEmpty(path)) return string.Empty;

            try
            {
                using (var fileStream = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    var builder = new StringBuilder();
                    var counter = 0;
                    using (var reader = new StreamReader(fileStream, encoding))
                    {
                        // Characters are read one at a time so the loop can stop at exactly 2000
                        // characters or at end of stream, whichever comes first.
                        var block = new char[1];

                        while (counter < 2000 && !reader.EndOfStream)
                        {
                            reader.Read(block, 0, 1);
                            // GetValue returns the char boxed; Append(object) adds its string
                            // form.
                            builder.Append(block.GetValue(0));

                            counter++;
                        }
                    }
                    // Trim drops leading and trailing whitespace, so a file of only blanks yields
                    // an empty string and fails length checks such as encodingPreviewTextEditor's
                    // in ValidateTab.
                    return builder.ToString().Trim();
                }
            }
            catch (IOException ex1)
            {
                Telemetry.TrackException(ex1);
                // _tryReadFileCounter is a field shared across calls and is not reset here. For
                // example, with the counter at 2, a locked file is retried twice, 200 ms apart,
                // taking the counter to 0. The next failure copies the file to a temporary path
                // and reads that copy.
                if (_tryReadFileCounter > 0)
                {
                    _tryReadFileCounter--;
                    System.Threading.Thread.Sleep(200);
                    return ReadFile(path, encoding);
                }
                else if (_tryReadFileCounter == 0)
                {
                    // The counter drops to -1 before the recursion, so a failure on the temporary
                    // copy matches neither branch and falls through to the empty result.
                    _tryReadFileCounter--;
                    string temppath = System.IO.Path.GetTempFileName();
                    try
                    {
                        // If the copy fails, the empty temporary file is still read, giving an
                        // empty string.
                        System.IO.File.Copy(path, temppath, true);
                    }
                    catch (Exception ex2)
                    {
                        Telemetry.TrackException(ex2);
                    }
                    return ReadFile(temppath, encoding);
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }

            // Reached after any non-IO exception, or an IOException once the retry counter has
            // gone below zero.
            return string.Empty;
        }

        // --------------------------------- RefreshTitleLabel()

        private void RefreshTitleLabel()
        {
            // Any exception while building the title is logged as a warning and leaves the title
            // empty.
            try
            {
                switch (_tabIndex)
                {
                    case 10:
                        var format = _dataExchangeProperty.Format;
                        // Page 10 always shows the Excel title; the format value read above does
                        // not affect it.
                        titleLabel.Text = $"{Strings.ImportWizard_Title_12_Excel}";
                        break;

                    case 16:
                        // The editor's caption is a format string whose placeholder receives the
                        // localized name of the selected reference type. A null
                        // _selectedReferenceType throws here and ends in the empty-title catch.
                        titleLabel.Text = string.Format(fieldMappingEditor.Caption, _selectedReferenceType.NameLocalized);
                        break;
                    case 23:
                        // Page 23's title follows the import source chosen earlier; other sources
                        // fall back to the generic title for the page index.
                        if (_lastImportSourceSelection == ImportSourceSelection.TaggedTextFile)
                            titleLabel.Text = Strings.ImportWizard_Title_23_Text;
                        else if (_lastImportSourceSelection == ImportSourceSelection.Application)
                            titleLabel.Text = Strings.ImportWizard_Title_23_Application;
                        else if (_lastImportSourceSelection == ImportSourceSelection.Bibliograhy)
                            titleLabel.Text = Strings.ImportWizard_Title_23_Bibmilgraphy;
                        else
                            titleLabel.Text = ResourceHelper.ImportWizardTitle(_tabIndex);
                        break;
                    case 25: // Import Progress
                        titleLabel.Text = Strings.ImportWizard_Title_25_Progress;
                        break;
                    default:
                        // Pages without a dedicated case take their title from ResourceHelper by
                        // index.
                        titleLabel.Text = ResourceHelper.ImportWizardTitle(_tabIndex);
                        break;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning);
                titleLabel.Text = string.Empty;
            }
        }

        // --------------------------------- RefreshHelpContext()

        private void RefreshHelpContext()
        {
            // The field mapping page keeps whatever help the mapping editor shows, so nothing is
            // reset for it.
            if (_tabIndex == 16) return;

            helpBox.SuspendLayout();
            // The help is cleared first, so a page with no case or no matching branch, such as 12
            // with no delimiter option checked, ends with no help topic.
            helpBox.ShowHelp(HelpContext.None);

            switch (_tabIndex)
            {
                case 0: //Format selection
                    if (applicationImportRadioButton.Checked)
                    {
                        helpBox.ShowHelp(HelpContext.ImportWizardReferenceManagementSoftware);
                    }
                    else if (nvivoImportRadioButton.Checked && NVivioImporter != null)
                    {
                        // The NVivio importer supplies its help as text through SetHelpText rather
                        // than as a HelpContext value.
                        var helpContext = NVivioImporter.GetHelpContext(TransformerType.FileImport);
                        helpBox.SetHelpText(helpContext);
                    }
                    else if (textImportRadioButton.Checked)
                    {
                        helpBox.ShowHelp(HelpContext.ImportWizardTaggedFile);
                    }
                    else if (onlineRequestRadioButton.Checked)
                    {
                        helpBox.ShowHelp(HelpContext.Start_Import_Online);
                    }
                    else if (tabularImportRadioButton.Checked)
                    {
                        helpBox.ShowHelp(HelpContext.ImportWizardTabularData);
                    }
                    else if (bibliographyImportRadioButton.Checked)
                    {
                        helpBox.ShowHelp(HelpContext.ImportWizardBibliographyImport);
                    }
                    else if (pdfImportRadioButton.Checked)
                    {
                        helpBox.ShowHelp(HelpContext.ImportWizardPdfImport);
                    }
                    else
                    {
                        helpBox.ShowHelp(HelpContext.ImportWizard);
                    }

                    break;

                case 1: //File or clipboard
                    if (fileImportRadioButton.Checked)
                    {
                        helpBox.ShowHelp(HelpContext.ImportWizardTaggedFileSelection);
                    }
                    else
                    {
                        helpBox.ShowHelp(HelpContext.ImportWizardTaggedFileClipboard);
                    }
                    // The file name box and browse button are enabled only in file mode, so
                    // switching to clipboard greys them out.
                    fileNameTextEditor.Enabled = fileImportRadioButton.Checked;
                    fileSelectionDialogButton.Enabled = fileImportRadioButton.Checked;

                    break;

                case 2: //Text encoding
                    helpBox.ShowHelp(HelpContext.ImportWizardTaggedFileEncoding);

                    break;

                case 3:
                    helpBox.ShowHelp(HelpContext.Select_File_Format);

                    break;

                case 4: //Application definition (Load/Management)
                    // Two fixed transformer ids get dedicated load help; every other transformer
                    // gets the generic load topic. The id is upper-cased to match the literals.
                    switch (_activeTransformer.Id.ToString().ToUpper())
                    {
                        case "B8B24CF4-A551-4FBA-8A8F-D71C333892BB":
                            helpBox.ShowHelp(HelpContext.Transformer_Load_Endnote);
                            break;
                        case "D044D0BC-BBEF-444A-8F3E-82D70935D7B9":
                            helpBox.ShowHelp(HelpContext.Transformer_Load_RSS);
                            break;
                        default:
                            helpBox.ShowHelp(HelpContext.Transformer_Load_Other);
                            break;
                    }

                    break;

                case 5: //Application definition (Edit, fixed columns)
                    helpBox.ShowHelp(HelpContext.Transfomer_Edit_Fixed);

                    break;

                case 7: //Application definition (Edit, options)
                    helpBox.ShowHelp(HelpContext.Transformer_Options);

                    break;

                case 8: //Tabular definition
                    // Nothing chosen shows the format overview. A Transformer item uses its own
                    // help text when it has one. The string items Excel, TextFile and SQLite map
                    // to fixed topics, and any other string leaves the help cleared.
                    if (tabularDefinitionOptionSet.CheckedItem == null)
                    {
                        helpBox.ShowHelp(HelpContext.Tabular_Format);
                    }
                    else if (tabularDefinitionOptionSet.CheckedItem.DataValue is Transformer)
                    {
                        var helpContext = (tabularDefinitionOptionSet.CheckedItem.DataValue as Transformer).GetHelpContext(TransformerType.FileImport);
                        if (!string.IsNullOrEmpty(helpContext))
                        {
                            helpBox.SetHelpText(helpContext);
                        }
                        else
                        {
                            helpBox.ShowHelp(HelpContext.Tabular_Transformer);
                        }
                    }
                    else if (tabularDefinitionOptionSet.CheckedItem.DataValue is string)
                    {
                        switch ((tabularDefinitionOptionSet.CheckedItem.DataValue as string))
                        {
                            case "Excel":
                                helpBox.ShowHelp(HelpContext.ImportWizardTabularExcel);
                                break;
                            case "TextFile":
                                helpBox.ShowHelp(HelpContext.ImportWizardTabularData);
                                break;
                            case "SQLite":
                                helpBox.ShowHelp(HelpContext.ImportWizardTabularSQLite);
                                break;
                        }
                    }
                    else
                    {
                        helpBox.ShowHelp(HelpContext.Tabular_Transformer);
                    }

                    break;

                case 9: //Tabular definition (file selection
                    helpBox.ShowHelp(HelpContext.ImportWizardTabularFileSelection);

                    break;

                case 10: //Tabular definition (table selection)
                    // The format value is read but does not change the topic shown.
                    var format = _dataExchangeProperty.Format;
                    helpBox.ShowHelp(HelpContext.ImportWizardTabularExcelSheetSelection);

                    break;

                case 11:
                    helpBox.ShowHelp(HelpContext.ImportWizardTaggedFileEncoding);

                    break;

                case 12: //Tabular definition (text file: delimiter)
                    if (tabularDefinitionDelimiterCommaRadioButton.Checked)
                    {
                        helpBox.ShowHelp(HelpContext.ImportWizardTabularDelimiterComma);
                    }
                    else if (tabularDefinitionDelimiterOtherRadioButton.Checked)
                    {
                        helpBox.ShowHelp(HelpContext.ImportWizardTabularDelimiterOther);
                    }
                    else if (tabularDefinitionDelimiterSemiColonRadioButton.Checked)
                    {
                        helpBox.ShowHelp(HelpContext.ImportWizardTabularDelimiterSemiColon);
                    }
                    else if (tabularDefinitionDelimiterTabRadioButton.Checked)
                    {
                        helpBox.ShowHelp(HelpContext.ImportWizardTabularDelimiterTab);
                    }

                    break;

                case 13: //Tabular definition (mapping, management)
                    helpBox.ShowHelp(HelpContext.ImportWizardTabularReferenceTypeMapping);

                    break;

                case 14: //Tabular definition (mapping, add)
                    helpBox.ShowHelp(HelpContext.Tabular_Mapping_Edit);

                    break;

                case 15: //Tabular definition (mapping, edit)
                    helpBox.ShowHelp(HelpContext.Tabular_Mapping_Load);

                    break;

                case 16: //Field Mapping
                    break;

                case 17: //Tabular definition (mapping, options)
                    helpBox.ShowHelp(HelpContext.Tabular_Mapping_Options);

                    break;

                case 18: //Tabular definition (mapping, save and name)
                    helpBox.ShowHelp(HelpContext.ImportWizardTabularSave);

                    break;

                case 20: //Bibliography settings
                    helpBox.ShowHelp(HelpContext.Import_Settings_Bibliography);

                    break;

                case 21: //Document settings
                    helpBox.ShowHelp(HelpContext.Import_Settings_Document);

                    break;

                case 22: //References settings
                    helpBox.ShowHelp(HelpContext.Import_Settings_References);

                    break;

                case 23:
                    // Outside bibliography mode, a selected transformer's own Use help text is
                    // preferred. Without it, only the two fixed ids get a topic and any other
                    // leaves the help cleared.
                    if ((transformerList.SelectedTransformer != null) && !(_lastImportSourceSelection == ImportSourceSelection.Bibliograhy))
                    {
                        var helpContext = transformerList.SelectedTransformer.GetHelpContext(TransformerType.Use);
                        if (string.IsNullOrEmpty(helpContext))
                        {
                            switch (transformerList.SelectedTransformer.Id.ToString().ToUpper())
                            {
                                case "B8B24CF4-A551-4FBA-8A8F-D71C333892BB":
                                    helpBox.ShowHelp(HelpContext.ImportWizardEndNote);
                                    break;
                                case "D044D0BC-BBEF-444A-8F3E-82D70935D7B9":
                                    helpBox.ShowHelp(HelpContext.Select_Application_Rss);
                                    break;
                            }
                        }
                        else
                            helpBox.SetHelpText(helpContext);
                    }
                    else
                    {
                        // Covers both no selection and the bibliography source.
                        helpBox.ShowHelp(HelpContext.ImportWizardReferenceManagementSoftware);
                    }

                    break;

                case 24: //Import an existing project, a bibliography or references from a file
                    helpBox.ShowHelp(HelpContext.Import_File);

                    break;

                case 25: //Summary and Import
                    helpBox.ShowHelp(HelpContext.Import_Summary);

                    break;

                case 26:
                    helpBox.ShowHelp(HelpContext.Import_Bibliography_Text);

                    break;
            }

            // Layout was suspended above, so every change lands in one relayout and repaint.
            helpBox.ResumeLayout();
            helpBox.Refresh();
        }

        // --------------------------------- ProcessFolder(...)

        private void ProcessFolder(string folderPath, System.Collections.Generic.List<string> filePaths, SearchOption searchOption, BackgroundWorker backgroundWorker)
        {
            // Cancellation is read from the shared PDF worker at the start of each folder, so a
            // cancel request stops the walk before the next folder is entered, not partway through
            // one.
            if (_pdfImportBackgroundWorker.CancellationPending) return;
            // Process the list of files found in the directory.
            try
            {
                // PDFs are listed one level at a time; recursion below does the descent, so one
                // unreadable folder does not abort the whole search.
                var pdfPaths = System.IO.Directory.GetFiles(folderPath, "*.pdf", SearchOption.TopDirectoryOnly);
                if (pdfPaths.Length > 0)
                {
                    foreach (var path in pdfPaths)
                    {
                        // add to file list
                        filePaths.Add(path);
                        // Each file is reported with progress 0 and its FileInfo as user state, so
                        // the progress handler can add rows while the walk continues.
                        backgroundWorker.ReportProgressSafe(0, new FileInfo(path));
                    }
                }

                //Process the list of directories
                if (searchOption == SearchOption.AllDirectories)
                {
                    // Each subfolder recursion has its own catch. A failure deep down is logged
                    // there and the parent keeps going with its next sibling, while a failure
                    // listing this folder skips its subfolders too.
                    foreach (var subDir in System.IO.Directory.GetDirectories(folderPath))
                    {
                        ProcessFolder(subDir, filePaths, searchOption, backgroundWorker);
                    }
                }

            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning);
            }
        }

        /// <summary>
        /// The caller's value is replaced only when the user confirms with OK; on cancel the ref
        /// argument keeps what it held before.
        /// </summary>
        private void ShowOpenFileDialog(string filter, string initialDirectory, ref string selectedFileName)
        {
            using (var fileDialog = new OpenFileDialog())
            {
                fileDialog.Filter = filter;
                fileDialog.InitialDirectory = initialDirectory;

                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    selectedFileName = fileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Next is enabled exactly when the current page validates, so this must run after any
        /// input that ValidateTab reads changes.
        /// </summary>
        protected override void UpdateGui()
        {
            nextButton.Enabled = ValidateTab();
            if (_tabIndex == 8)
            {
                // The option to edit a custom definition is shown on page 8 only when the chosen
                // item is an existing Transformer, not one of the built-in string formats.
                customTransformerEditCheckBox.Visible = (tabularDefinitionOptionSet.CheckedItem != null && tabularDefinitionOptionSet.CheckedItem.DataValue is Transformer);
            }
            else
            {
                customTransformerEditCheckBox.Visible = false;
            }

            if (_tabIndex == 25)
            {
                // On the PDF import page Back follows Next, so both stay disabled while the worker
                // is busy or no file is ticked.
                backButton.Enabled = nextButton.Enabled;
            }

            base.UpdateGui();

        }
        /// <summary>
        /// Assumes the preview table has at least one row and that the grid's band has at least as
        /// many columns as the table, since row 0 and the columns are indexed directly.
        /// </summary>
        private void UpdatePreviewGrid()
        {
            if (tabularDefinitionFirstLineIsHeaderYesRadioButton.Checked)
            {
                // The first data row supplies the header captions. Blank cells become numbered
                // captions; for example, a first row of Title, empty, Year gives captions Title,
                // Column 2, Year. Null cells are treated as blank.
                var dataRow = _previewAssistant.DataTable.Rows[0];
                for (var i = 0; i < _previewAssistant.DataTable.Columns.Count; i++)
                {
                    var objectValue = dataRow[i] ?? string.Empty;
                    var valueText = objectValue.ToString();
                    if (string.IsNullOrEmpty(valueText))
                    {
                        valueText = $"{Strings.Column} {i + 1}";
                    }
                    tabularDefinitionPreviewUltraGrid.DisplayLayout.Bands[0].Columns[i].Header.Caption = valueText;
                }
                // The row used as headers is hidden rather than removed, so turning the option off
                // can show it again.
                tabularDefinitionPreviewUltraGrid.Rows[0].Hidden = true;
            }
            else
            {
                tabularDefinitionPreviewUltraGrid.Rows[0].Hidden = false;
                for (var i = 0; i < _previewAssistant.DataTable.Columns.Count; i++)
                {
                    tabularDefinitionPreviewUltraGrid.DisplayLayout.Bands[0].Columns[i].Header.Caption = $"{Strings.Column} {i + 1}";
                }

                // After unhiding, the first row is scrolled into view so the restored data row is
                // visible.
                if (tabularDefinitionPreviewUltraGrid.DisplayLayout.RowScrollRegions.Count > 0)
                {
                    tabularDefinitionPreviewUltraGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(tabularDefinitionPreviewUltraGrid.Rows[0]);
                }
            }
        }

        /// <summary>
        /// method to validate the tab input
        /// </summary>
        /// <returns></returns>
        private bool ValidateTab()
        {
            // Pages without a case, including 0, 3, 16 and 20, always validate, and page 1000
            // never does.
            switch (_tabIndex)
            {
                case 1: //Select file or clipboard           
                    //true if clipboard is checked and contains text or text textbox contains text
                    return (clipboardRadioButton.Checked && Clipboard.ContainsText()) || fileNameTextEditor.TextLength > 0;

                case 2: //Select text encoding
                    //true if textbox contains text
                    return encodingPreviewTextEditor.TextLength > 0;

                case 4: //Application definition: Load
                    //true if textbox contains text
                    return applicationDefinitionFileSelectionTextEditor.TextLength > 0;

                case 8: //Tabular data / Format
                    return tabularDefinitionOptionSet.CheckedItem != null;

                case 9: //Tabular format: file selection
                    return tabularDefinitionFileSelectionTextEditor.TextLength > 0;

                case 10: //Tabular format: table selection
                    return tabularDefinitionTableSelectionOptionSet.CheckedItem != null;

                case 12: //Tabular definition (text file: delimiter)
                    // The other-delimiter option needs a delimiter typed in; any built-in
                    // delimiter option is enough on its own.
                    return ((tabularDefinitionDelimiterOtherRadioButton.Checked && tabularDefinitionDelimiterOtherTextEditor.TextLength > 0) ||
                           tabularDefinitionDelimiterCommaRadioButton.Checked ||
                           tabularDefinitionDelimiterSemiColonRadioButton.Checked ||
                           tabularDefinitionDelimiterCommaRadioButton.Checked ||
                           tabularDefinitionDelimiterTabRadioButton.Checked);

                case 18: //Tabular definition (mapping, save and name)
                    // Skipping the save always passes. Saving needs a non-empty name that contains
                    // none of the characters Path reports as invalid in paths.
                    return customTransformerSaveNoRadioButton.Checked || (customTransformerNameTextEditor.TextLength > 0 && customTransformerNameTextEditor.Text.IndexOfAny(Path.GetInvalidPathChars()) == -1);

                case 22: //References settings
                    // Delegates to the layout control, which decides whether the reference
                    // settings are complete.
                    return referenceListDocumentLayoutControl.Validate();

                case 23:
                    return transformerList.SelectedTransformer != null;

                case 24: //Pdf settings
                    //true if one of the two paths is not empty, the one depens on which option is checked
                    return pdfImportMultipleFilesEditor.TextLength > 0 || pdfImportSingleFileEditor.TextLength > 0;

                case 25: //Pdf import
                    // Import needs the folder search to be finished and at least one row whose
                    // bool check box in column 0 is ticked.
                    return (!_pdfImportBackgroundWorker.IsBusy && pdfImportFilesUltraGrid.Rows.Any(item => (bool)item.Cells[0].Value));

                case 26:
                    return bibliographyRichTextBox.TextLength > 0;

                case 1000:
                    return false;
            }

            return true;
        }

        //+-----------------------------------------------------------------------+
        //| Events
        //+-----------------------------------------------------------------------+

        // --------------------------------- applicationDefinitionFileselectionButton_Click()

        private void applicationDefinitionFileSelectionButton_Click(object sender, EventArgs e)
        {
            string fileName = String.Empty;
            // The dialog uses the active transformer's own filter and start folder. The text box
            // changes only when a file was actually picked.
            ShowOpenFileDialog(_activeTransformer.FileImportSettings.Filter, _activeTransformer.FileImportSettings.InitialDirectory, ref fileName);
            if (!string.IsNullOrEmpty(fileName))
            {
                applicationDefinitionFileSelectionTextEditor.Text = fileName;
            }
        }

        // --------------------------------- backButton_Click()

        private async void backButton_Click(object sender, EventArgs e)
        {
            //Suspend drawing of the window
            const int WM_SETREDRAW = 11;
            // 11 is WM_SETREDRAW. A wParam of 0 stops the window repainting during the page
            // switch, and the same message with 1 below turns it back on.
            NativeMethods.SendMessage(Handle, WM_SETREDRAW, 0, 0);

            if (_tabIndex != 16)
            {
                // The current page is dropped from the history, so the entry now last is the one
                // navigated back to. Back stays enabled only while more than one page remains.
                // Page 16 leaves the history unchanged.
                _history.RemoveAt(_history.Count - 1);
                backButton.Enabled = (_history.Count > 1);
            }

            // Redraw stays off across the await, so the page switch is never painted half done.
            await NavigateAsync(false);

            //Resume drawing of the window
            NativeMethods.SendMessage(Handle, WM_SETREDRAW, 1, 0);

            // The title is refreshed after redraw resumes, once NavigateAsync has settled the new
            // page index.
            RefreshTitleLabel();
            Refresh();
        }

        // --------------------------------- cancelButton_Click()

        private void cancelledButton_Click(object sender, EventArgs e)
        {
            // Only on the PDF page, and only while a search runs, does Cancel stop the search
            // instead of closing the wizard. A second Cancel then closes it.
            if (_tabIndex == 25)
            {
                if (_pdfImportBackgroundWorker.IsBusy)
                {
                    _pdfImportBackgroundWorker.CancelAsync();
                    //blocking the wizard so it waits for the background worker to finish the job
                    while (_pdfImportBackgroundWorker.IsBusy)
                    {
                        // DoEvents keeps messages flowing so the worker's completion and progress
                        // events can still reach the UI thread while this loop waits.
                        System.Windows.Forms.Application.DoEvents();
                    }
                    //reset the ui
                    pdfImportFilesUltraGrid.Height += pdfImportProgressBar.Height;
                    pdfImportProgressBar.Visible = false;
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                }
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void control_DoubleClick(object sender, System.EventArgs e)
        {
            // Does nothing while the current page fails validation, so a double-click cannot skip
            // a required input.
            if (!nextButton.Enabled) return;
            nextButton_Click(this, EventArgs.Empty);
        }
    }

}
