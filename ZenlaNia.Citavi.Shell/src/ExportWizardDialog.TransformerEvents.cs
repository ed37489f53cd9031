/*
 * Wires the export wizard's transformer list, reference-selection radio buttons and TeX-scan
 * controls to their handlers. Both transformer handlers first record the current selection and
 * active transformer in a new FileExportDataExchangeProperty. They then make a clone the active
 * transformer, push the current tab onto _tabHistory and rebuild the dialog at tab index 4 with
 * redraw suspended. Dispose also detaches the transformer list observers.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.Help;

using ZenlaNia.Controls;

using Infragistics.Win.UltraWinSchedule;
using RadioButton = ZenlaNia.Controls.RadioButton;

#endregion

namespace ZenlaNia.Citavi.Shell
{
    public partial class ExportWizardDialog : ProjectShellForm
    {
        #region Methods

        /// <summary>
        /// Takes the transformer with a fixed id from the engine's TransformerManager and edits a
        /// clone with its name cleared. If the lookup returns null, an informational message is
        /// shown and the tab does not change.
        /// </summary>
        private void transformerListControl1_NewTransformerToolClick(object sender, EventArgs e)
        {
            // The property captures the transformer that was active before the clone below
            // replaces it.
            _dataExchangeProperty = new FileExportDataExchangeProperty();
            _dataExchangeProperty.ReferenceSelection = _referenceSelection;
            _dataExchangeProperty.Transformer = _activeTransformer;

            var transformer = Program.Engine.TransformerManager.GetById(new Guid("af1377fb-e271-40b0-aee5-1020de3878d7"));
            if (transformer is null)
            {
                MessageBox.Show(this, Resources.Strings.ConnectionToCitaviServerFailed_ImportExportTransformer, "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }            
            _activeTransformer = transformer.Clone();
            _activeTransformer.Name = string.Empty;
            _tabHistory.Add(_tabIndex);
            _tabIndex = 4;
            const int WM_SETREDRAW = 11;
            // WM_SETREDRAW with 0 stops the window repainting while InititalizeTab rebuilds the
            // tab. The call with 1 turns it back on, and Refresh repaints once.
            NativeMethods.SendMessage(Handle, WM_SETREDRAW, 0, 0);
            InititalizeTab();
            backButton.Enabled = true;
            NativeMethods.SendMessage(Handle, WM_SETREDRAW, 1, 0);
            RefreshHelpContext();
            Refresh();
        }

        /// <summary>
        /// Follows the same steps as the new-transformer handler, but clones the transformer
        /// selected in the list.
        /// </summary>
        private void transformerListControl1_TransformerEditClick(object sender, EventArgs e)
        {
            _dataExchangeProperty = new FileExportDataExchangeProperty();
            _dataExchangeProperty.ReferenceSelection = _referenceSelection;
            _dataExchangeProperty.Transformer = _activeTransformer;

            _activeTransformer = transformerListControl1.SelectedTransformer.Clone();
            _tabHistory.Add(_tabIndex);
            _tabIndex = 4;
            const int WM_SETREDRAW = 11;
            NativeMethods.SendMessage(Handle, WM_SETREDRAW, 0, 0);
            InititalizeTab();
            backButton.Enabled = true;
            NativeMethods.SendMessage(Handle, WM_SETREDRAW, 1, 0);
            RefreshHelpContext();
            Refresh();
        }

        private void referenceSelectionRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Each guard returns without effect, so help appears only for a checked RadioButton of
            // this control type that has a Tag. The Tag must be a HelpContext, or the cast throws.
            if (sender is null) return;
            var radioButton = sender as RadioButton;
            if (radioButton is null) return;
            if (!radioButton.Checked) return;
            if (radioButton.Tag is null) return;

            helpBox.ShowHelp((HelpContext)radioButton.Tag);
        }

        private void scanTeXFileDialogButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = ZenlaNia.Resources.FileDialogFilters.TeXFilter;
                // If the dialog is cancelled, the path text stays as it was.
                if (openFileDialog.ShowDialog(this) != DialogResult.OK) return;
                scanTeXFileTextEditor.Text = openFileDialog.FileName;
            }
        }

        private void scanTeXFileCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The path editor and its browse button are enabled only while the checkbox is
            // checked.
            scanTeXFileTextEditor.Enabled = scanTeXFileCheckBox.Checked;
            scanTeXFileDialogButton.Enabled = scanTeXFileCheckBox.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
                // The list observers are detached with false only when components is non-null.
                if (transformerListControl1 is not null) ObserveTransformerListControl(false);

            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
