/*
 * Lets the user pick whether person output covers the selected persons or every person in the
 * project, and which rows (notes, references, series titles) it includes. OnLoad sets the radio
 * buttons from the owning PersonList's selection and the checkboxes from
 * Program.Settings.Output.PersonComposition. The OK handler stores the checkbox states back into
 * that composition. It then gives the chosen persons and a clone of the composition to a
 * PersonCollectionComposer, and an OutputHelper runs it with the stored OutputOption.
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
  public partial class PersonListOutputOptionsDialog : ProjectShellForm
  {
    #region Fields

    /// <summary>
    /// Destination chosen by the caller at construction; it is used only in okButton_Click.
    /// </summary>
    private OutputOption _outputOption;

    #endregion

    #region Methods

    protected override void OnLoad(EventArgs e)
    {
      var personList = (DialogOwner as PersonList);
      // An empty selection leaves only the whole list as a meaningful source, so the
      // selected-items button is disabled and all items is checked.
      if (personList.GetSelectedPersons().Count == 0)
      {
        allItemsRadioButton.Checked = true;
        selectedItemsRadioButton.Enabled = false;
      }
      else
      {
        selectedItemsRadioButton.Checked = true;
      }
      // These reads replace the checked defaults set in InitializeComponent with the saved row
      // visibility.
      includeNotesCheckBox.Checked = Program.Settings.Output.PersonComposition.IsRowVisible(PersonPropertyDescriptor.Notes);
      includeReferencesCheckBox.Checked = Program.Settings.Output.PersonComposition.IsRowVisible(PersonPropertyDescriptor.References);
      includeSeriesTitlesCheckBox.Checked = Program.Settings.Output.PersonComposition.IsRowVisible(PersonPropertyDescriptor.SeriesTitles);

      base.OnLoad(e);
    }

    internal PersonListOutputOptionsDialog(PersonList dialogOwner, OutputOption outputOption)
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
      includeNotesCheckBox.Text = Entities.Person_Notes;
      includeReferencesCheckBox.Text = Entities.Person_References;
      includeSeriesTitlesCheckBox.Text = Entities.Person_SeriesTitles;

      base.Localize();
    }

    #endregion

    #region EventHandlers

    private void okButton_Click(object sender, EventArgs e)
    {
      // Writing into the shared settings first means the cloned composition and later dialogs both
      // see these choices.
      Program.Settings.Output.PersonComposition.Rows[PersonPropertyDescriptor.Notes].Visible = includeNotesCheckBox.Checked;
      Program.Settings.Output.PersonComposition.Rows[PersonPropertyDescriptor.References].Visible = includeReferencesCheckBox.Checked;
      Program.Settings.Output.PersonComposition.Rows[PersonPropertyDescriptor.SeriesTitles].Visible = includeSeriesTitlesCheckBox.Checked;

      var personList = (DialogOwner as PersonList);
      // The cast gives both branches of the conditional the same IList<Person> type, which C#
      // requires.
      var persons = !allItemsRadioButton.Checked ? personList.GetSelectedPersons() : (System.Collections.Generic.IList<Person>)Project.Persons;
      // The composer receives a Clone of the composition rather than the settings object itself.
      var personCollectionComposer = new PersonCollectionComposer(Program.Engine, persons) { PersonComposition = Program.Settings.Output.PersonComposition.Clone() };
      using (var outputHelper = new OutputHelper(this, personCollectionComposer))
        outputHelper.Output(_outputOption);
    }

    #endregion
  }
}
