/*
 * Edits one source/destination text pair. A null item means the pair is new; otherwise the editors
 * start with the item's values. On OK, the text is checked against the shared pair list in
 * QueryEngine.Settings. A new pair is added to that list and to the owning list dialog's data
 * source, while an existing item is updated in place.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public partial class EquivalentCharactersPairDialog : ProjectShellForm
    {
        internal EquivalentCharactersPairDialog(EquivalentCharactersListDialog dialogOwner, EquivalentCharactersPairDisplayItem item) : base(dialogOwner)
        {
            InitializeComponent();
            // Null here selects create mode, both in okButton_Click and in the duplicate check.
            _item = item;
            if (item != null)
            {
                sourceEditor.Text = item.Source;
                destinationEditor.Text = item.Destination;
            }
        }
        private EquivalentCharactersPairDisplayItem _item;

        internal EquivalentCharactersPairDisplayItem Result { get; private set; }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, findLabel, replacementLabel, okButton, cancelledButton);
            base.Localize();
        }

        protected override void UpdateGui()
        {
            // OK stays disabled until both texts are non-empty.
            okButton.Enabled = !string.IsNullOrEmpty(sourceEditor.Text) && !string.IsNullOrEmpty(destinationEditor.Text);
            base.UpdateGui();
        }

        private void editor_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (QueryEngine.Settings.EquivalentCharacterPairs.TryGetEquivalentCharactersPair
                (sourceEditor.Text, destinationEditor.Text, out EquivalentCharactersPair equivalentCharactersPair))
            {
                // A matching pair is accepted only if it is the very pair being edited. Returning
                // before DialogResult is set keeps the dialog open.
                if (_item == null || equivalentCharactersPair != _item.EquivalentCharactersPair)
                {
                    MessageBox.Show(this,
                        string.Format(Strings.EquivalentCharactersPairAlreadyExists, equivalentCharactersPair),
                        ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }
            }

            if (_item == null)
            {
                // The cast below holds because the constructor only accepts an
                // EquivalentCharactersListDialog owner.
                EquivalentCharactersPair result = QueryEngine.Settings.EquivalentCharacterPairs.Add(sourceEditor.Text, destinationEditor.Text);
                EquivalentCharactersPairDisplayItem item = new EquivalentCharactersPairDisplayItem(result);
                Result = item;
                ((EquivalentCharactersListDialog)DialogOwner).DataSource.Add(item);
            }
            else
            {
                // In edit mode Result stays null, so callers must read the edited item instead.
                _item.Source = sourceEditor.Text;
                _item.Destination = destinationEditor.Text;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
