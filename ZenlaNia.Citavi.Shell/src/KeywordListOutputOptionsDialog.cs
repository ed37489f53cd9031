/*
 * Lets the user pick whether keyword output covers the selected keywords or the whole project
 * list, and which rows (notes, knowledge items, references) it includes. OnLoad seeds the radio
 * buttons from the owning KeywordList's selection and the checkboxes from
 * Program.Settings.Output.KeywordComposition. The OK handler writes the checkbox states back into
 * that shared composition. It then passes the chosen keywords and a clone of the composition to a
 * KeywordCollectionComposer, which an OutputHelper runs with the OutputOption given to the
 * constructor.
 */
using System;
using System.Windows.Forms;

using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;

using ZenlaNia.Citavi.Shell.Properties;

using ZenlaNia.Controls;

using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
  public partial class KeywordListOutputOptionsDialog : ProjectShellForm
  {
    #region Fields

    /// <summary>
    /// Output target supplied by the caller; it is read only on OK and forwarded unchanged to
    /// OutputHelper.Output.
    /// </summary>
    private OutputOption _outputOption;

    #endregion

    #region Methods

    protected override void OnLoad(EventArgs e)
    {
      var keywordList = (DialogOwner as KeywordList);
      // With no selection, the selected-items choice would yield an empty list, so the whole list
      // is forced and that radio button is disabled; otherwise the selection is the default.
      if (keywordList.GetSelectedKeywords().Count == 0)
      {
        allItemsRadioButton.Checked = true;
        selectedItemsRadioButton.Enabled = false;
      }
      else
      {
        selectedItemsRadioButton.Checked = true;
      }
      // Each checkbox mirrors the row visibility stored in the shared settings, so the states last
      // saved with OK reappear here.
      includeNotesCheckBox.Checked = Program.Settings.Output.KeywordComposition.IsRowVisible(KeywordPropertyDescriptor.Notes);
      includeKnowledgeItemsCheckBox.Checked = Program.Settings.Output.KeywordComposition.IsRowVisible(KeywordPropertyDescriptor.KnowledgeItems);
      includeReferencesCheckBox.Checked = Program.Settings.Output.KeywordComposition.IsRowVisible(KeywordPropertyDescriptor.References);

      base.OnLoad(e);
    }

    internal KeywordListOutputOptionsDialog(KeywordList dialogOwner, OutputOption outputOption)
      : base(dialogOwner)
    {
      InitializeComponent();
      _outputOption = outputOption;
    }

    public override void Localize()
    {
      LocalizationSupport.LocalizeControls(this,
        okButton,
        cancelledButton);

      includeFieldsLabel.Text = Strings.ListOutputOptions_includeFieldsGroupBox;
      includeItemsLabel.Text = Strings.ListOutputOptions_includeItemsGroupBox;
      selectedItemsRadioButton.Text = Strings.ListOutputOptions_selectedItemsRadioButton;
      allItemsRadioButton.Text = Strings.ListOutputOptions_allItemsRadioButton;
      includeNotesCheckBox.Text = Entities.Keyword_Notes;
      includeKnowledgeItemsCheckBox.Text = Entities.Keyword_KnowledgeItems;
      includeReferencesCheckBox.Text = Entities.Keyword_References;

      base.Localize();
    }

    #endregion

    #region EventHandlers

    private void okButton_Click(object sender, EventArgs e)
    {
      // Settings are updated before the composer is built, so the composition cloned below already
      // carries these three choices.
      Program.Settings.Output.KeywordComposition.Rows[KeywordPropertyDescriptor.Notes].Visible = includeNotesCheckBox.Checked;
      Program.Settings.Output.KeywordComposition.Rows[KeywordPropertyDescriptor.KnowledgeItems].Visible = includeKnowledgeItemsCheckBox.Checked;
      Program.Settings.Output.KeywordComposition.Rows[KeywordPropertyDescriptor.References].Visible = includeReferencesCheckBox.Checked;

      var keywordList = (DialogOwner as KeywordList);
      // An unchecked all-items button means the owner's current selection; a checked one means
      // every keyword in the project.
      System.Collections.Generic.IList<Keyword> keywords = !allItemsRadioButton.Checked ? keywordList.GetSelectedKeywords() : Project.Keywords;
      var keywordCollectionComposer = new KeywordCollectionComposer(Program.Engine, keywords) { KeywordComposition = Program.Settings.Output.KeywordComposition.Clone() };
      // The using block disposes the helper once Output returns or throws.
      using (var outputHelper = new OutputHelper(this, keywordCollectionComposer))
        outputHelper.Output(_outputOption);
    }

    #endregion
  }
}
