/*
 * Options dialog with two checkboxes and a sort-order drop-down. The constructor can hide the sort
 * row, and the single OK button is both accept and cancel button, so Enter and Escape both close
 * the dialog with OK.
 */
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    public partial class CreateBibliographyOptionsDialog : ProjectShellForm
    {
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        public CreateBibliographyOptionsDialog(ProjectShellForm dialogOwner, bool showSortOption) : base(dialogOwner)
        {
            InitializeComponent();
            // The label and the editor are hidden together. Their designer positions stay fixed,
            // so the space they occupy is left empty.
            this.sortOptionLabel.Visible = showSortOption;
            this.sortOptionEditor.Visible = showSortOption;
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, new System.Windows.Forms.Control[]
                {
                    this.groupByRowInformationLabel,
                    this.printFieldNamesCheckBox,
                    this.printNumberOfReferencesCheckBox,
                    this.sortOptionLabel,
                    this.okButton
                });

            base.Localize();
        }
    }
}
