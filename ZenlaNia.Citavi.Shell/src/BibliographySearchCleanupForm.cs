/*
 * Shows a dialog that puts a given bibliography draft into a multiline editor for the user to
 * tidy, with a help box docked to its right.
 */
using ZenlaNia.Controls;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class BibliographySearchCleanupForm : FormBase
    {
        #region Private Variables

        private Panel paddingPanel;
        private Panel contentPanel;
        private ZenlaNia.Controls.Label label1;
        private TextEditor bibliographyTextEditor;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private Controls.Help.CitaviHelpBox helpBox;
        #endregion Private Variables

        #region Constructors

        public BibliographySearchCleanupForm(string draft)
        {
            this.InitializeComponent();
            // Set after InitializeComponent, because the editor field stays null until the
            // designer code creates it.
            this.bibliographyTextEditor.Text = draft;
        }

        #endregion Constructors

    }
}
