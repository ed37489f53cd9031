/*
 * Event handlers for a multi-step import wizard. They react to file, folder and encoding choices,
 * radio buttons and transformer-list actions, and they drive navigation and a background PDF
 * folder scan. Handlers share wizard state through fields: _tabIndex holds the current step,
 * _history is a stack of earlier steps, and _activeTransformer and _lastImportSourceSelection
 * record earlier choices. A scan starts on the worker's worker thread, its progress reports fill
 * _pdfFilePathTable on the UI thread, and its completion either keeps the results or steps the
 * wizard back.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public partial class ImportWizardDialog : ProjectShellForm
    {
        #region Event Handling (Wizard Specific)

        /// <summary>
        /// Shared by two encoding editors and told apart by sender. Text that is not a key of
        /// _encodingDic, such as a partly typed name, is ignored, so the previous preview stays.
        /// The file is then reread with the chosen encoding.
        /// </summary>
        private void encodingSelectionTextEditor_TextChanged(object sender, EventArgs e)
        {
            //Encoding
            if (sender == encodingSelectionTextEditor)
            {
                if (!_encodingDic.ContainsKey(encodingSelectionTextEditor.Text))
                    return;
                encodingPreviewTextEditor.Text = ReadFile(fileNameTextEditor.Text, _encodingDic[encodingSelectionTextEditor.Text].GetEncoding());
                // Next is only allowed once the chosen encoding yields a non-empty preview.
                nextButton.Enabled = encodingPreviewTextEditor.TextLength > 0;
            }
            //Encoding Tabular
            else if (sender == tabularDefinitionEncodingTextEditor)
            {
                if (!_encodingDic.ContainsKey(tabularDefinitionEncodingTextEditor.Text))
                    return;
                tabularDefinitionEncodingPreviewTextEditor.Text = ReadFile(tabularDefinitionFileSelectionTextEditor.Text, _encodingDic[tabularDefinitionEncodingTextEditor.Text].GetEncoding());
                // The tabular branch enables the preview editor itself, not the Next button.
                tabularDefinitionEncodingPreviewTextEditor.Enabled = tabularDefinitionEncodingPreviewTextEditor.TextLength > 0;
            }
        }

        private void fileNameTextEditor_Enter(object sender, EventArgs e)
        {
            // Focusing the path field selects the file-import option, so the typed path and the
            // checked source always agree.
            fileImportRadioButton.Checked = true;
        }

        private async void nextButton_Click(object sender, EventArgs e)
        {
            // Click handlers are async void, so a second click can arrive while NavigateAsync is
            // awaited; this flag drops such clicks.
            if (_isNavigating) return;
            _isNavigating = true;

            int WM_SETREDRAW = 0x000B;
            // WM_SETREDRAW with 0 suspends painting of the form while Apply and navigation rebuild
            // the page. Sending 1 afterwards and calling Refresh repaints it once.
            NativeMethods.SendMessage(Handle, WM_SETREDRAW, 0, 0);

            // Navigation forward only happens when Apply accepts the current page.
            if (Apply())
            {
                await NavigateAsync(true);
            }

            NativeMethods.SendMessage(Handle, WM_SETREDRAW, 1, 0);

            RefreshTitleLabel();
            Refresh();

            _isNavigating = false;
        }

        #endregion

        private void _importFieldMappingEditor_ImportFieldChanged(object sender, PropertyChangedEventArgs e)
        {
            // Converts the changed property name into a HelpContext member name. For example,
            // "Editors" becomes "Persons", giving "ImportFieldPersons", and
            // "ParentReferenceAuthors" becomes "ParentReferencePersons" and then "Persons".
            var propertyName = e.PropertyName;
            propertyName = propertyName.Replace("Authors", "Persons");
            propertyName = propertyName.Replace("Editors", "Persons");
            propertyName = propertyName.Replace("Collaborators", "Persons");
            propertyName = propertyName.Replace("OthersInvolved", "Persons");
            propertyName = propertyName.Replace("Translators", "Persons");

            // ParentReferenceID keeps its prefix, giving "ImportFieldParentReferenceID". Every
            // other name loses it, so "ParentReferenceTitle" becomes "ImportFieldTitle".
            if (propertyName != "ParentReferenceID")
                propertyName = propertyName.Replace("ParentReference", string.Empty);

            // Enum.Parse ignores case here, and the composed name must match a HelpContext member.
            helpBox.ShowHelp((HelpContext) Enum.Parse(typeof (HelpContext), "ImportField" + propertyName, true));
        }

        private void pdfImportSingleFileEditor_Click(object sender, EventArgs e)
        {
            var file = string.Empty;
            try
            {
                // The option is checked before the dialog opens, so clicking the editor selects
                // single-file import even if the dialog is cancelled.
                pdfImportSingleFileRadioButton.Checked = true;

                using (var dialog = new OpenFileDialog())
                {
                    dialog.Filter = FileDialogFilters.Pdf;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        file = dialog.FileName;
                    }
                }

                // A cancelled dialog leaves file empty, so the editor keeps its earlier path.
                if (!string.IsNullOrEmpty(file))
                {
                    pdfImportSingleFileEditor.Text = file;
                }
            }
            catch (Exception ex)
            {              
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat, ("filePath", file));
                // After any failure the path is cleared, so no half-chosen file remains.
                pdfImportSingleFileEditor.Text = string.Empty;
            }
        }

        private void pdfImportMultipleFilesEditor_Click(object sender, EventArgs e)
        {
            var path = string.Empty;
            try
            {
                pdfImportMultipleFilesRadioButton.Checked = true;

                using (var dialog = new CommonOpenFileDialog())
                {
                    // In folder-picker mode, FileName holds the selected folder path.
                    dialog.IsFolderPicker = true;
                    if (dialog.ShowDialog(Handle) == CommonFileDialogResult.Ok)
                    {
                        path = dialog.FileName;
                    }
                }

                if (!string.IsNullOrEmpty(path))
                {
                    pdfImportMultipleFilesEditor.Text = path;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat, ("folderPath", path));
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                pdfImportMultipleFilesEditor.Text = string.Empty;
            }
        }

        private void mainBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var bgWorker = (BackgroundWorker) sender;
            var args = (DoWorkArgument) e.Argument;
            // Runs on the worker thread. The worker is passed along so ProcessFolder can report
            // progress, which arrives in mainBackgroundWorker_ProgressChanged.
            ProcessFolder(args.RootFolderPath, args.FilePaths, args.SearchOption, bgWorker);
        }

        private void mainBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. Only FileInfo states become rows, each as (checked, file
            // name, full path); any other state is ignored.
            if (e.UserState == null) return;
            var file = e.UserState as FileInfo;

            if (file == null) return;

            _pdfFilePathTable.Rows.Add(true, file.Name, file.FullName);
        }

        private void pdfImportFilesUltraGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // The name column shows the full path from column 2 as its tooltip.
            e.Row.Cells[1].ToolTipText = e.Row.Cells[2].Value.ToString();
        }

        private async void mainBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The scan is finished, so the navigation buttons disabled for it are enabled again.
            backButton.Enabled = true;
            nextButton.Enabled = true;

            pdfImportProgressBar.Visible = false;

            // When the scan found nothing, the error is shown, the last step is popped from
            // _history and the wizard navigates back.
            if (_pdfFilePathTable.Rows.Count == 0)
            {
                MessageBox.Show(this, Strings.PdfImport_NoValidPdfsFound, @"Citavi", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                _history.RemoveAt(_history.Count - 1);
                await NavigateAsync(false);
            }
            // The hidden progress bar's height is given to the grid. The title is set even when
            // the wizard has just navigated back.
            pdfImportFilesUltraGrid.Height += pdfImportProgressBar.Height;
            titleLabel.Text = Strings.ImportWizard_Title_25;
        }

        /// <summary>
        /// Shared by several radio buttons, so its effect depends on the current step in _tabIndex.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Choosing the "other" delimiter moves focus to its text field so the delimiter can be
            // typed at once.
            if (sender == tabularDefinitionDelimiterOtherRadioButton && tabularDefinitionDelimiterOtherRadioButton.Checked)
            {
                tabularDefinitionDelimiterOtherTextEditor.Focus();
            }

            if (_tabIndex == 13)
            {
                UpdatePreviewGrid();
            }
            else if (_tabIndex == 18)
            {
                // The help-context editor is only usable when saving the custom transformer is
                // chosen.
                customTransformerHelpContextTextEditor.Enabled = customTransformerSaveYesRadioButton.Checked;
            }
            else
            {
                RefreshHelpContext();
            }
        }
        private void textTransformerFileSelectionButton_Click(object sender, EventArgs e)
        {
            // Without an active transformer or its file settings, the dialog shows all files and
            // no initial directory. Otherwise the transformer's filter and directory are used. An
            // empty path means the dialog was cancelled.
            if (_activeTransformer == null || _activeTransformer.FileImportSettings == null)
            {
                var filepath = string.Empty;
                ShowOpenFileDialog(FileDialogFilters.All, string.Empty, ref filepath);
                if (!string.IsNullOrEmpty(filepath))
                {
                    fileNameTextEditor.Text = filepath;
                }
            }
            else
            {
                var filepath = string.Empty;
                ShowOpenFileDialog(_activeTransformer.FileImportSettings.Filter, _activeTransformer.FileImportSettings.InitialDirectory, ref filepath);
                if (!string.IsNullOrEmpty(filepath))
                {
                    fileNameTextEditor.Text = filepath;
                }
            }
        }

        private void tabularDefinitionFileSelectionButton_Click(object sender, EventArgs e)
        {
            using (var ofd = new OpenFileDialog())
            {
                string filter;
                // A transformer option supplies its own filter; other options are matched by the
                // string of their DataValue. Any unmatched value falls back to tabular-text files.
                if (tabularDefinitionOptionSet.CheckedItem.DataValue is Transformer)
                {
                    filter = ((Transformer)tabularDefinitionOptionSet.CheckedItem.DataValue).FileImportSettings.Filter;
                }
                else
                {
                    switch (tabularDefinitionOptionSet.CheckedItem.DataValue.ToString())
                    {
                        case "Access":
                            filter = FileDialogFilters.Access;
                            break;
                        case "Excel":
                            filter = FileDialogFilters.Excel;
                            break;
                        case "SQLite":
                            filter = FileDialogFilters.SQLite;
                            break;
                        default:
                            filter = FileDialogFilters.TabularText;
                            break;
                    }
                }
                ofd.Filter = filter;
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    tabularDefinitionFileSelectionTextEditor.Text = ofd.FileName;
                    // Table choices loaded for an earlier file are cleared so they cannot be
                    // applied to the new file.
                    tabularDefinitionTableSelectionOptionSet.Items.Clear();
                }
            }
        }

        private void tabularDefinitionDelimiterOtherTextEditor_Enter(object sender, EventArgs e)
        {
            // Typing in the delimiter field selects the "other" option, as on entering the file
            // path field.
            tabularDefinitionDelimiterOtherRadioButton.Checked = true;
        }

        private void transformerList1_TransformerTreeAfterSelect(object sender, TransformerSelectEventArgs e)
        {
            // Transformer help is only shown for piped-locator and tagged-text sources. The help
            // box is cleared first, so a transformer without help shows nothing.
            if (_lastImportSourceSelection == ImportSourceSelection.LocatorPiped || _lastImportSourceSelection == ImportSourceSelection.TaggedTextFile)
            {
                helpBox.ShowHelp(HelpContext.None);
                if (_tabIndex == 23)
                {
                    // The RTF template gets the transformer name in {0} and a shared help part in
                    // {1}.
                    var helpContext = ImportHelpRtfString
                        .Replace("{0}", e.Transformer.Name)
                        .Replace("{1}", Strings.FileImportHelpContextPart);

                    helpBox.SetHelpText(helpContext);
                }
                else
                {
                    // Bibliography help text stored on the transformer takes priority. Only two
                    // fixed IDs fall back to built-in help contexts; any other ID leaves the help
                    // cleared.
                    var helpContext = e.Transformer.GetHelpContext(TransformerType.Bibliography);
                    if (string.IsNullOrEmpty(helpContext))
                    {
                        //Hack: Displays the default help context for some specific predefined translators that do not have help contexts
                        switch (e.Transformer.Id.ToString().ToUpper())
                        {
                            case "B8B24CF4-A551-4FBA-8A8F-D71C333892BB":
                                helpBox.ShowHelp(HelpContext.ImportRisWizardProjectDefault);
                                break;
                            case "D044D0BC-BBEF-444A-8F3E-82D70935D7B9":
                                helpBox.ShowHelp(HelpContext.ImportXmlWizardPubMedSelection);
                                break;
                        }
                    }
                    else
                    {
                        helpBox.SetHelpText(helpContext);
                    }
                }                
            }
        }

        private async void transformerList1_NewTransformerToolClick(object sender, EventArgs e)
        {
            if (_lastImportSourceSelection == ImportSourceSelection.TaggedTextFile)
            {
                // A fresh transformer with no record format is created. The exchange property is
                // reset so no earlier transformer carries over.
                _activeTransformer = Transformer.Create(Program.Engine, ImportRecordFormat.None);
                _dataExchangeProperty = new FileImportDataExchangeProperty {Transformer = null};
                // The current step is pushed onto _history so going back returns here from step 1.
                _history.Add(_tabIndex);
                _tabIndex = 1;
                await InititializeTabAsync();
            }
        }

        private async void transformerList_TransformerEditClick(object sender, EventArgs e)
        {
            // The previously active transformer leaves edit mode before the selected one enters
            // it.
            if (_activeTransformer != null) _activeTransformer.IsInEditMode = false;
            _activeTransformer = transformerList.SelectedTransformer;
            _activeTransformer.IsInEditMode = true;
            await NavigateAsync(true);
        }

        private void pdfImportFileOptionsInfoLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A failure to open the link is only logged as a warning, and the dialog stays
                // usable.
                OnlineLinks.OpenWithoutLanguageSpecificURL(this, "linkfiles");
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
        }

        private void tabularDefinitionDelimiterTabPage_Paint(object sender, PaintEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
                // ObserveTransformerList(false) runs only when transformerList still exists.
                if (transformerList != null) ObserveTransformerList(false);
            }
            base.Dispose(disposing);
        }
    }
}
