/*
 * Modal dialog that edits the settings for grouping consecutive reference numbers and merging
 * single-use references in a citation style's InTextCitationRuleSet. The constructor copies the
 * rule-set values into the controls through Initialize. OK writes them back through Accept and
 * closes with DialogResult.OK. Cancel writes nothing, because the rule set is changed only in
 * Accept.
 */
using System;
using System.Windows.Forms;
using ZenlaNia;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using CheckBox = ZenlaNia.Controls.CheckBox;
using RadioButton = ZenlaNia.Controls.RadioButton;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
  public partial class IndexInBibliographySettingsDialog : FormBase
  {
    #region Constructors

    internal IndexInBibliographySettingsDialog(Form dialogOwner, CitationStyle citationStyle) : base(dialogOwner)
    {
      InitializeComponent();
      // In the designer the method stops here, before the citation style is stored or read.
      if (Environment.DesignTime) return;

      Icon = Properties.Resources.App3;
      _citationStyle = citationStyle;

      // Must run after _citationStyle is assigned, because Initialize reads from it.
      Initialize();
    }//c'tor

    #endregion

    #region Properties

    public CitationStyle CitationStyle
    {
      get { return _citationStyle; }
    }

    #endregion

    #region Event Handlers

    private void groupIndexInBibliographyMinConsecutiveNumbersEditor_Validated(object sender, EventArgs e)
    {
      // Normalizes the field when it loses focus. "1" becomes "2", and a non-number such as "abc"
      // becomes "3".
      if (int.TryParse(groupIndexInBibliographyMinConsecutiveNumbersEditor.Text, out int minConsecutiveNumbers))
      {
        if(minConsecutiveNumbers < 2)
          groupIndexInBibliographyMinConsecutiveNumbersEditor.Text = @"2";
      }
      else
        groupIndexInBibliographyMinConsecutiveNumbersEditor.Text = @"3";
    }//method

    private void okButton_Click(object sender, EventArgs e)
    {
      // Setting DialogResult closes the modal dialog.
      if (!Accept()) return;
      DialogResult = DialogResult.OK;
    }//event handler

    #endregion

    #region Methods

    bool Accept()
    {
      // Writes straight into the rule set of the style passed to the constructor, so every holder
      // of that style sees the change.
      _citationStyle.InTextCitationRuleSet.RangifyMainIndexInMultipleCitations = groupIndexInBibliographyCheckBox.Checked;
      // Applies the same rule as the Validated handler, because that handler may not have run for
      // the last edit. A minimum of 2 is enforced, and 3 is used for text that does not parse.
      if (int.TryParse(groupIndexInBibliographyMinConsecutiveNumbersEditor.Text, out int minConsecutiveNumbers))
        _citationStyle.InTextCitationRuleSet.RangifyMainIndexMinConsecutiveNumbers = Math.Max(2, minConsecutiveNumbers);
      else
        _citationStyle.InTextCitationRuleSet.RangifyMainIndexMinConsecutiveNumbers = 3;
      // The separator is stored exactly as typed, including empty text.
      _citationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharacters = groupIndexInBibliographySeparatorEditor.Text;
      _citationStyle.InTextCitationRuleSet.MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations = mergeNonrecurringReferencesCheckBox.Checked;
      return true;
    }//method

    void Initialize()
    {
      groupIndexInBibliographyCheckBox.Checked = _citationStyle.InTextCitationRuleSet.RangifyMainIndexInMultipleCitations;
      groupIndexInBibliographyMinConsecutiveNumbersEditor.Text = _citationStyle.InTextCitationRuleSet.RangifyMainIndexMinConsecutiveNumbers.ToString();
      groupIndexInBibliographySeparatorEditor.Text = _citationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharacters;
      mergeNonrecurringReferencesCheckBox.Checked = _citationStyle.InTextCitationRuleSet.MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations;
    }//method

    public override void Localize()
    {
      // Only controls with fixed captions are listed. The two text editors hold user values and
      // are left out.
      LocalizationSupport.LocalizeControls(this, new Control[]
      {
        groupIndexInBibliographyCheckBox,
        groupIndexInBibliographyMinConsecutiveNumbersLabel,
        groupIndexInBibliographySeparatorLabel,
        mergeNonrecurringReferencesCheckBox,
        cancelledButton,
        okButton
      });
      base.Localize();
    }//method

    #endregion

    #region Fields

    CitationStyle _citationStyle;

    #endregion //Fields
  }
}
