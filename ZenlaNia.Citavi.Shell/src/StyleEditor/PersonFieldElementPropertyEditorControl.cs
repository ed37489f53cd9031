/*
 * Provides the style-editor panel for a PersonFieldElement: a docked, double-buffered UserControl
 * whose many child editors cover person groups, separators, abbreviation, name suffixes and
 * prefixes, organization names and subsequent-repetition output. The element is exchanged only
 * through the PersonFieldElement property, which first calls Accept on the current element and
 * then calls RefreshInternal for the new one. OnLoad turns on observation of the main table layout
 * panel before the Load event runs, and records the initial organization layout afterwards.
 * Private read-only properties inspect the repetition editors to tell whether any repetition
 * output is filled in. UICulture reduces the application's language setting to German or English.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Infragistics.Win.Misc;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal partial class PersonFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
    {
        #region Variables
        /// <summary>
        /// Set only by the internal constructor, so it stays null when the control is built with
        /// the parameterless constructor, for example by the designer.
        /// </summary>
        ComponentPartEditorControl _componentPartEditorControl;
        /// <summary>
        /// Backing field of PersonFieldElement; in this code it changes only through that
        /// property's setter, after Accept has run.
        /// </summary>
        PersonFieldElement         _personFieldElement;
        bool                       _observeMainTableLayoutPanel;
        bool                       _eventsEnabled = true;

        /// <summary>
        /// Six pairs of top coordinates, one label top and one editor top for each of six
        /// organization rows, so twelve values in all. Like any int field they are zero until
        /// assigned.
        /// </summary>
        private int _organizationRow1LabelTop,
                    _organizationRow1EditorTop,
                    _organizationRow2LabelTop,
                    _organizationRow2EditorTop,
                    _organizationRow3LabelTop,
                    _organizationRow3EditorTop,
                    _organizationRow4LabelTop,
                    _organizationRow4EditorTop,
                    _organizationRow5LabelTop,
                    _organizationRow5EditorTop,
                    _organizationRow6LabelTop,
                    _organizationRow6EditorTop;
        #endregion
        /// <summary>
        /// Order matters: observation is switched on before base.OnLoad raises the Load event, so
        /// layout changes made by Load handlers are already observed. The organization layout is
        /// stored only after base.OnLoad, so it reflects the state those handlers leave behind.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            ObserveMainTableLayoutPanel(true);
            base.OnLoad(e);
            StoreInitialLayoutOrganizationNameOrder();
        }
        #region Constructors
        /// <summary>
        /// Parameterless constructor; the internal constructor chains to it, so every instance gets
        /// the same setup.
        /// </summary>
        public PersonFieldElementPropertyEditorControl()
        {
            // Double buffering is turned on before the child controls are created, which reduces
            // flicker when this large, control-heavy panel repaints.
            DoubleBuffered = true;

            #region Components
            InitializeComponent();
            #endregion

            // Assigned after InitializeComponent, so any Dock value the initialization code sets
            // on this control is overwritten and the control always fills its parent.
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Because of ": this()", InitializeComponent and the Fill docking have already run by the
        /// time the owning ComponentPartEditorControl is stored.
        /// </summary>
        internal PersonFieldElementPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl) : this()
        {
            _componentPartEditorControl = componentPartEditorControl;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the <see cref="ZenlaNia.Drawing.ColorScheme"/> of the current window.
        /// </summary>
        /// <value>The color scheme.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColorScheme ColorScheme
        {
            // No setter exists; the value comes only from the field below, which starts as
            // ColorSchemes.Blue.
            get { return this._colorScheme; }
        }
        ColorScheme _colorScheme = ColorSchemes.Blue;
        /// <summary>
        /// Gets a <see cref="bool"/> value indicating if Subsequent Repetition Output is specified.
        /// </summary>
        private bool IsSubsequentRepetitionOutputSpecified
        {
            get
            {
                // Short-circuit OR: when any standard-situation text is filled in, the
                // bibliography check and its SelectedItem cast are not evaluated at all.
                return IsSubsequentRepetitionOutputSpecifiedForStandardSituations || IsSubsequentRepetitionOutputSpecifiedIForBeginningOfBibliographyEntry;
            }
        }

        /// <summary>
        /// Gets a <see cref="bool"/> value indicating if Subsequent Repetition Output is specified for standard situations.
        /// </summary>
        private bool IsSubsequentRepetitionOutputSpecifiedForStandardSituations
        {
            get
            {
                #region subsequentRepetitionOutputForSingleMaleTextEditor
                // Returns false only when all ten output text editors (single male, female,
                // neuter, and the seven team combinations) are null or empty. Example: if only the
                // team-of-males-only editor holds "idem", the condition fails at that operand and
                // the getter returns true. The matching font style editors are not consulted, so a
                // font style without text does not count as specified output.
                if (
                      string.IsNullOrEmpty(subsequentRepetitionOutputForSingleMaleTextEditor.Text)
                   && string.IsNullOrEmpty(subsequentRepetitionOutputForSingleFemaleTextEditor.Text)
                   && string.IsNullOrEmpty(subsequentRepetitionOutputForSingleNeuterTextEditor.Text)
                   && string.IsNullOrEmpty(subsequentRepetitionOutputForTeamOfFemalesOnlyTextEditor.Text)
                   && string.IsNullOrEmpty(subsequentRepetitionOutputForTeamOfMalesOnlyTextEditor.Text)
                   && string.IsNullOrEmpty(subsequentRepetitionOutputForTeamOfNeutersOnlyTextEditor.Text)
                   && string.IsNullOrEmpty(subsequentRepetitionOutputForTeamOfMalesAndFemalesTextEditor.Text)
                   && string.IsNullOrEmpty(subsequentRepetitionOutputForTeamOfMalesAndNeutersTextEditor.Text)
                   && string.IsNullOrEmpty(subsequentRepetitionOutputForTeamOfFemalesAndNeutersTextEditor.Text)
                   && string.IsNullOrEmpty(subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersTextEditor.Text)) return false;
                #endregion

                // Reached as soon as at least one of the ten texts is non-empty.
                return true;
            }
        }

        /// <summary>
        /// Gets a <see cref="bool"/> value indicating if Subsequent Repetition Output is specified for beginning of a bibliography entry.
        /// </summary>
        private bool IsSubsequentRepetitionOutputSpecifiedIForBeginningOfBibliographyEntry
        {
            get
            {
                #region subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor
                // The three tests run left to right and all must hold. The null test comes first
                // because unboxing a null SelectedItem into the enum would throw. The selected
                // item must be a boxed BibliographyRepeatedPersonsOmissionHandling, otherwise the
                // cast throws InvalidCastException. Only the Special handling counts, and only
                // when its output text is non-empty. Example: Special selected but the output
                // editor empty gives false.
                if (subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.SelectedItem                                                        != null
                && (BibliographyRepeatedPersonsOmissionHandling)subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.SelectedItem            == BibliographyRepeatedPersonsOmissionHandling.Special
                && !string.IsNullOrEmpty(subsequentRepetitionInBibliographyPersonsOmissionOutputTextEditor.Text)) {
                    return true;
                }
                #endregion

                // Covers no selection, any handling other than Special, or Special with an empty
                // output text.
                return false;
            }
        }

        /// <summary>
        /// Hidden from the property grid and excluded from designer serialization, so the designer
        /// never writes an element into the generated initialization code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PersonFieldElement PersonFieldElement
        {
            get { return _personFieldElement; }
            set
            {
                // Assigning the element that is already set does nothing: no Accept and no
                // refresh. For a different value, Accept runs while the field still holds the old
                // element, and RefreshInternal runs only after the field holds the new one, so
                // swapping these lines would make both calls work on the wrong element. No null
                // check is made here, so null passes through the same path.
                if (value != _personFieldElement)
                {
                    Accept();
                    _personFieldElement = value;
                    RefreshInternal();
                }
            }
        }
        /// <summary>
        /// Always returns either the "de" or the "en" culture, never a regional or other language
        /// culture.
        /// </summary>
        private CultureInfo UICulture
        {
            get
            {
                // At design time the result is English regardless of any settings, and
                // Program.Engine is never touched.
                if (!ZenlaNia.Environment.DesignTime)
                {
                    // Checking Engine for null first guards the Settings access on the next
                    // branch; with no engine the result falls back to English.
                    if (Program.Engine == null) return CultureInfo.GetCultureInfo("en");
                    else if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
                    {
                        return CultureInfo.GetCultureInfo("de");
                    }
                    else
                    {
                        return CultureInfo.GetCultureInfo("en");
                    }
                }
                else
                {
                    return CultureInfo.GetCultureInfo("en");
                }
            }
        }
        #endregion

        /// <summary>
        /// Fields for the child controls. Each setting is generally shown as a Label, a TextEditor
        /// or NumericEditor for the value, and often a separate font style TextEditor. The
        /// firstGroup and secondGroup sets carry the same kinds of settings: name order, first and
        /// middle name format, middle name usage, separators and font styles.
        /// </summary>
        ZenlaNia.Controls.TextEditor     secondGroupPersonNameOrderEditor;
        ZenlaNia.Controls.Label          secondGroupPersonNameOrderLabel;
        /// <summary>
        /// Abbreviation settings: the "more than" count, the "up to" person count, and the
        /// abbreviation text with its font style.
        /// </summary>
        ZenlaNia.Controls.Label          abbreviateIfMoreThanPersonsLabel;
        ZenlaNia.Controls.NumericEditor  abbreviateIfMoreThanPersonsEditor;
        ZenlaNia.Controls.Label          abbreviationLabel;
        ZenlaNia.Controls.Label          abbreviateUpToPersonLabel;
        ZenlaNia.Controls.NumericEditor  abbreviateUpToPersonEditor;
        ZenlaNia.Controls.TextEditor     abbreviationEditor;
        ZenlaNia.Controls.Label          secondGroupFirstNameFormatLabel;
        ZenlaNia.Controls.Label          secondGroupMiddleNameFormatLabel;
        ZenlaNia.Controls.TextEditor     secondGroupMiddleNameFormatEditor;
        ZenlaNia.Controls.Label          secondGroupMiddleNameUsageLabel;
        ZenlaNia.Controls.TextEditor     secondGroupMiddleNameUsageEditor;
        ZenlaNia.Controls.TextEditor     secondGroupLastPersonSeparatorEditor;
        ZenlaNia.Controls.Label          secondGroupLastPersonSeparatorLabel;
        ZenlaNia.Controls.TextEditor     secondGroupPersonSeparatorEditor;
        ZenlaNia.Controls.Label          secondGroupPersonSeparatorLabel;
        ZenlaNia.Controls.TextEditor     firstGroupToSecondGroupSeparatorEditor; 
        ZenlaNia.Controls.Label          firstGroupToSecondGroupSeparatorLabel;
        /// <summary>
        /// Group prefix and suffix, each in a singular and a plural variant.
        /// </summary>
        ZenlaNia.Controls.Label          groupPrefixPluralLabel;
        ZenlaNia.Controls.Label          groupPrefixSingularLabel;
        ZenlaNia.Controls.TextEditor     groupPrefixSingularEditor;
        ZenlaNia.Controls.Label          groupSuffixPluralLabel;
        ZenlaNia.Controls.TextEditor     groupSuffixPluralEditor;
        ZenlaNia.Controls.Label          groupSuffixSingularLabel;
        ZenlaNia.Controls.TextEditor     groupSuffixSingularEditor;
        /// <summary>
        /// Separator placed before name suffixes, with its font style editor further down.
        /// </summary>
        ZenlaNia.Controls.TextEditor     nameSuffixesSeparatorEditor;
        ZenlaNia.Controls.Label          nameSuffixesSeparatorLabel;
        /// <summary>
        /// Checkboxes that decide how the last person and its separator are handled when the list
        /// is abbreviated.
        /// </summary>
        ZenlaNia.Controls.CheckBox       ignoreLastPersonSeparatorIfAbbreviatedCheckBox;
        /// <summary>
        /// Length of the first group; firstGroupLengthOptionSet below sits in the same first-group
        /// box.
        /// </summary>
        ZenlaNia.Controls.NumericEditor  firstGroupLengthEditor;
        ZenlaNia.Controls.Label          firstGroupPersonNameOrderLabel;
        ZenlaNia.Controls.TextEditor     firstGroupMiddleNameFormatEditor;
        ZenlaNia.Controls.TextEditor     firstGroupFirstNameFormatEditor;
        ZenlaNia.Controls.TextEditor     firstGroupPersonNameOrderEditor;
        ZenlaNia.Controls.Label          firstGroupMiddleNameFormatLabel;
        ZenlaNia.Controls.Label          firstGroupFirstNameFormatLabel;
        ZenlaNia.Controls.TextEditor     firstGroupMiddleNameUsageEditor;
        ZenlaNia.Controls.Label          firstGroupMiddleNameUsageLabel;
        ZenlaNia.Controls.Label          firstGroupPersonSeparatorLabel;
        ZenlaNia.Controls.TextEditor     firstGroupPersonSeparatorEditor;
        ZenlaNia.Controls.Label          firstGroupLastPersonSeparatorLabel;
        ZenlaNia.Controls.TextEditor     firstGroupLastPersonSeparatorEditor;
        ZenlaNia.Controls.TextEditor     firstGroupLastNameFontStyleEditor;
        ZenlaNia.Controls.TextEditor     firstGroupPersonSeparatorFontStyleEditor;
        ZenlaNia.Controls.TextEditor     firstGroupFirstAndMiddleNameFontStyleEditor;
        ZenlaNia.Controls.TextEditor     firstGroupLastPersonSeparatorFontStyleEditor;
        ZenlaNia.Controls.TextEditor     secondGroupLastPersonSeparatorFontStyleEditor;
        ZenlaNia.Controls.TextEditor     secondGroupPersonSeparatorFontStyleEditor;
        ZenlaNia.Controls.TextEditor     firstGroupToSecondGroupSeparatorFontStyleEditor;
        ZenlaNia.Controls.TextEditor     secondGroupFirstAndMiddleNameFontStyleEditor;
        ZenlaNia.Controls.TextEditor     secondGroupLastNameFontStyleEditor;
        ZenlaNia.Controls.Label          nameSuffixesFontStyleLabel;
        ZenlaNia.Controls.TextEditor     nameSuffixesSeparatorFontStyleEditor;
        ZenlaNia.Controls.TextEditor     nameSuffixesFontStyleEditor;
        ZenlaNia.Controls.TextEditor     groupPrefixPluralFontStyleEditor;
        ZenlaNia.Controls.TextEditor     groupPrefixSingularFontStyleEditor;
        ZenlaNia.Controls.TextEditor     abbreviationFontStyleEditor;
        ZenlaNia.Controls.TextEditor     groupSuffixPluralFontStyleEditor;
        ZenlaNia.Controls.TextEditor     groupSuffixSingularFontStyleEditor;
        ZenlaNia.Controls.CheckBox       addLastPersonIfAbbreviatedCheckBox;
        ZenlaNia.Controls.CheckBox       requiredCheckBox;
        /// <summary>
        /// Table layout panel that holds the sections; OnLoad starts observing it through
        /// ObserveMainTableLayoutPanel(true).
        /// </summary>
        System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        /// <summary>
        /// Settings applied to the last person, including a separate separator used when there are
        /// exactly two persons.
        /// </summary>
        ZenlaNia.Controls.TextEditor     lastPersonLastNameFontStyleEditor;
        ZenlaNia.Controls.TextEditor     lastPersonFirstAndMiddleNameFontStyleEditor;
        ZenlaNia.Controls.Label          lastPersonMiddleNameUsageLabel;
        ZenlaNia.Controls.Label          lastPersonPersonNameOrderLabel;
        ZenlaNia.Controls.TextEditor     lastPersonMiddleNameUsageEditor;
        ZenlaNia.Controls.TextEditor     lastPersonMiddleNameFormatEditor;
        ZenlaNia.Controls.Label          lastPersonFirstNameFormatLabel;
        ZenlaNia.Controls.TextEditor     lastPersonFirstNameFormatEditor;
        ZenlaNia.Controls.Label          lastPersonMiddleNameFormatLabel;
        ZenlaNia.Controls.TextEditor     lastPersonPersonNameOrderEditor;
        ZenlaNia.Controls.TextEditor     lastPersonSeparatorIfExactlyTwoPersonsFontStyleEditor;
        ZenlaNia.Controls.TextEditor     lastPersonSeparatorIfExactlyTwoPersonsEditor;
        ZenlaNia.Controls.Label          lastPersonSeparatorIfExactlyTwoPersonsLabel;
        /// <summary>
        /// Each ExpandableGroupBoxCheckBox below is paired with an UltraExpandableGroupBoxPanel
        /// that holds the controls of that section.
        /// </summary>
        ZenlaNia.Controls.ExpandableGroupBoxCheckBox abbreviateGroupBoxCheckBox;
        Infragistics.Win.Misc.UltraExpandableGroupBoxPanel abbreviateGroupBoxCheckBoxPanel;
        ZenlaNia.Controls.GroupBox       firstGroupGroupBox;
        ZenlaNia.Controls.OptionSet       firstGroupLengthOptionSet;
        ZenlaNia.Controls.ExpandableGroupBoxCheckBox       secondGroupGroupBoxCheckBox;
        Infragistics.Win.Misc.UltraExpandableGroupBoxPanel      ultraExpandableGroupBoxPanel1;
        ZenlaNia.Controls.ExpandableGroupBoxCheckBox       suppressNameSuffixesGroupBoxCheckBox;
        Infragistics.Win.Misc.UltraExpandableGroupBoxPanel      ultraExpandableGroupBoxPanel3;
        ZenlaNia.Controls.ExpandableGroupBoxCheckBox       lastPersonGroupBoxCheckBox;
        Infragistics.Win.Misc.UltraExpandableGroupBoxPanel      ultraExpandableGroupBoxPanel4;
        ZenlaNia.Controls.ExpandableGroupBoxCheckBox       groupPrefixGroupBoxCheckBox;
        Infragistics.Win.Misc.UltraExpandableGroupBoxPanel      ultraExpandableGroupBoxPanel5;
        ZenlaNia.Controls.ExpandableGroupBoxCheckBox       groupSuffixGroupBoxCheckBox;
        Infragistics.Win.Misc.UltraExpandableGroupBoxPanel      ultraExpandableGroupBoxPanel6;
        ZenlaNia.Controls.ExpandableGroupBoxCheckBox       differentLastPersonSeparatorIfExactlyTwoPersonsGroupBoxCheckBox;
        Infragistics.Win.Misc.UltraExpandableGroupBoxPanel      ultraExpandableGroupBoxPanel8;
        ZenlaNia.Controls.TextEditor     secondGroupFirstNameFormatEditor;
        ZenlaNia.Controls.TextEditor     groupPrefixPluralEditor;
        /// <summary>
        /// Organization name section: the name and the abbreviation each have text before, text
        /// after and font style editors, plus preview labels. The twelve _organizationRow top
        /// fields describe six rows of this layout.
        /// </summary>
        ZenlaNia.Controls.Label          organizationAbbreviationPreviewLabel;
        ZenlaNia.Controls.Label          organizationNamePreviewLabel;
        ZenlaNia.Controls.Label          organizationTextAfterAbbreviationLabel;
        ZenlaNia.Controls.TextEditor     organizationTextAfterAbbreviationFontStyleEditor;
        ZenlaNia.Controls.TextEditor     organizationTextAfterAbbreviationEditor;
        ZenlaNia.Controls.TextEditor     organizationAbbreviationFontStyleEditor;
        ZenlaNia.Controls.Label          organizationTextBeforeAbbreviationLabel;
        ZenlaNia.Controls.TextEditor     organizationTextBeforeAbbreviationFontStyleEditor;
        ZenlaNia.Controls.TextEditor     organizationTextBeforeAbbreviationEditor;
        ZenlaNia.Controls.Label          organizationAbbreviationFontStyleLabel;
        ZenlaNia.Controls.Label          organizationTextAfterNameLabel;
        ZenlaNia.Controls.TextEditor     organizationTextAfterNameFontStyleEditor;
        ZenlaNia.Controls.TextEditor     organizationTextAfterNameEditor;
        ZenlaNia.Controls.Label          organizationNameOrderLabel;
        ZenlaNia.Controls.TextEditor     organizationNameOrderEditor;
        ZenlaNia.Controls.TextEditor     organizationNameFontStyleEditor;
        ZenlaNia.Controls.Label          organizationTextBeforeNameLabel;
        ZenlaNia.Controls.TextEditor     organizationTextBeforeNameFontStyleEditor;
        ZenlaNia.Controls.TextEditor     organizationTextBeforeNameEditor;
        ZenlaNia.Controls.Label          organizationNameFontStyleLabel;
        ZenlaNia.Controls.GroupBox       organizationNameFormatGroupBox;
        /// <summary>
        /// Subsequent-repetition section. Its output text editors and its omission editors are read
        /// by the IsSubsequentRepetitionOutputSpecified properties above.
        /// </summary>
        ZenlaNia.Controls.ExpandableGroupBoxCheckBox subsequentRepetitionBehaviorGroupBoxCheckBox;
        Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel7;
        ZenlaNia.Controls.Label          subsequentRepetitionOutputForSingleFemaleLabel;
        ZenlaNia.Controls.Label          subsequentRepetitionOutputCaptionLabel;
        ZenlaNia.Controls.Label          subsequentRepetitionGenderCaptionLabel;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfNeutersOnlyFontStyleEditor;
        /// <summary>
        /// Ten output TextEditors, one per single gender or team combination, each with its own
        /// font style editor; IsSubsequentRepetitionOutputSpecifiedForStandardSituations tests
        /// exactly these ten Text values.
        /// </summary>
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfNeutersOnlyTextEditor;
        ZenlaNia.Controls.Label          subsequentRepetitionOutputForTeamOfNeutersOnlyLabel;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfMalesOnlyFontStyleEditor;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfMalesOnlyTextEditor;
        ZenlaNia.Controls.Label          subsequentRepetitionOutputForTeamOfMalesOnlyLabel;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfFemalesOnlyFontStyleEditor;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfFemalesOnlyTextEditor;
        ZenlaNia.Controls.Label          subsequentRepetitionOutputForTeamOfFemalesOnlyLabel;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForSingleNeuterFontStyleEditor;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForSingleNeuterTextEditor;
        ZenlaNia.Controls.Label          subsequentRepetitionOutputForSingleNeuterLabel;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForSingleMaleFontStyleEditor;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForSingleMaleTextEditor;
        ZenlaNia.Controls.Label          subsequentRepetitionOutputForSingleMaleLabel;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForSingleFemaleFontStyleEditor;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForSingleFemaleTextEditor;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersFontStyleEditor;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersTextEditor;
        ZenlaNia.Controls.Label          subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersLabel;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfFemalesAndNeutersFontStyleEditor;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfFemalesAndNeutersTextEditor;
        ZenlaNia.Controls.Label          subsequentRepetitionOutputForTeamOfFemalesAndNeutersLabel;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfMalesAndNeutersFontStyleEditor;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfMalesAndNeutersTextEditor;
        ZenlaNia.Controls.Label          subsequentRepetitionOutputForTeamOfMalesAndNeutersLabel;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfMalesAndFemalesFontStyleEditor;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputForTeamOfMalesAndFemalesTextEditor;
        ZenlaNia.Controls.Label          subsequentRepetitionOutputForTeamOfMalesAndFemalesLabel;
        /// <summary>
        /// Checkboxes listing the situations in which repetition output is suppressed: across
        /// footnotes, in ibidem/idem sequences, around multiple citations and with certain format
        /// options.
        /// </summary>
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitairCheckBox;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNoCheckBox;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputSuppressedAcrossFootnotesCheckBox;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputSuppressedInIbidemIdemSequenceCheckBox;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitationCheckBox;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitationCheckBox;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputSuppressedInsideMultipleCitationCheckBox;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionInBibliographyPersonsOmissionOutputFontStyleEditor;
        /// <summary>
        /// Text used for omitted repeated persons in the bibliography; it counts only when
        /// non-empty and the handling editor below selects Special.
        /// </summary>
        ZenlaNia.Controls.TextEditor     subsequentRepetitionInBibliographyPersonsOmissionOutputTextEditor;
        /// <summary>
        /// Although typed as a TextEditor, its SelectedItem is unboxed to
        /// BibliographyRepeatedPersonsOmissionHandling, so any item it holds must be a value of
        /// that enum.
        /// </summary>
        ZenlaNia.Controls.TextEditor     subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor;
        ZenlaNia.Controls.Label          subsequentRepetitionInBibliographyPersonsOmissionHandlingLabel;
        /// <summary>
        /// Labels showing idem/eadem and derselbe/dieselbe fill texts, in full and abbreviated
        /// forms.
        /// </summary>
        ZenlaNia.Controls.Label          fillWithIdemEademLabel;
        ZenlaNia.Controls.Label          fillWithDerselbeDieselbeLabel;
        ZenlaNia.Controls.Label          fillWithIdemEademAbbreviatedLabel;
        ZenlaNia.Controls.Label          fillWithDerselbeDieselbeAbbreviatedLabel;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputSuppressGroupSuffixCheckBox;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputSuppressGroupPrefixCheckBox;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputUseIndividualFontStylesCheckBox;
        ZenlaNia.Controls.TextEditor     subsequentRepetitionOutputGeneralFontStyleEditor;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputSuppressedWithFormatOption3CheckBox;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputSuppressedWithFormatOption2CheckBox;
        ZenlaNia.Controls.Label          subsequentRepetitionOutputSuppressedWithFormatOptionsLabel;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionOutputSuppressedWithFormatOption1CheckBox;
        /// <summary>
        /// Bibliography repetition options: whether repetition is looked for per individual person,
        /// and whether the search ends after one failure.
        /// </summary>
        ZenlaNia.Controls.CheckBox       subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnceCheckBox;
        ZenlaNia.Controls.CheckBox       subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersonsCheckBox;
        /// <summary>
        /// Example labels numbered by row and column that illustrate the omission handling options.
        /// </summary>
        ZenlaNia.Controls.Label          subsequentRepetitionInBibliographyPersonsOmissionHandlingExample32Label;
        ZenlaNia.Controls.Label          subsequentRepetitionInBibliographyPersonsOmissionHandlingExample31Label;
        ZenlaNia.Controls.Label          subsequentRepetitionInBibliographyPersonsOmissionHandlingExample22Label;
        ZenlaNia.Controls.Label          subsequentRepetitionInBibliographyPersonsOmissionHandlingExample21Label;
        ZenlaNia.Controls.Label          subsequentRepetitionInBibliographyPersonsOmissionHandlingExample12Label;
        ZenlaNia.Controls.Label          subsequentRepetitionInBibliographyPersonsOmissionHandlingExample11Label;
        ZenlaNia.Controls.Label          subsequentRepetitionInBibliographyPersonsOmissionHandlingExamplesLabel;
        /// <summary>
        /// Name prefix section: prefix font style and abbreviations, and a checkbox that switches
        /// prefix abbreviation on or off.
        /// </summary>
        ZenlaNia.Controls.GroupBox       namePrefixesGroupBox;
        ZenlaNia.Controls.Label          namePrefixesFontStyleLabel;
        ZenlaNia.Controls.TextEditor     namePrefixesFontStyleEditor;
        ZenlaNia.Controls.Label          namePrefixAbbreviationsLabel;
        ZenlaNia.Controls.TextEditor     namePrefixAbbreviationsEditor;
        ZenlaNia.Controls.CheckBox       abbreviateNamePrefixesCheckBox;
    }
}
