/*
 * Relabels every control of the person field property editor in the current UI culture. Captions
 * come from the StyleEditor resource strings, and each sub-editor is told to localize itself with
 * one shared culture. Localize walks the panels in a fixed order and reuses one scratch variable,
 * selectedItem, for all of them: first group, second group, last person, abbreviation, name
 * prefixes, name suffixes, group prefix and suffix, organization names, then subsequent
 * repetition. Dropdowns backed by an enum are refilled with translated entries, and their current
 * selection is carried over, or set to the enum's zero value when there was none. Font style
 * editors keep their value and only have their displayed text rewritten as the localized name of
 * that style, or of CitationStyle.DefaultFontStyle when nothing is selected.
 */
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System.Globalization;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	using StyleEditor = ZenlaNia.Resources.StyleEditor;

	internal partial class PersonFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
	{
		#region Methods

		/// <summary>
		/// Can be called again on a control that already holds settings. Labels are simply
		/// overwritten, and each enum list's current choice is read back before the list is
		/// refilled, so repeated calls keep what the user picked. It returns nothing and changes
		/// only this class's controls. Every control it uses must already exist, since each one is
		/// dereferenced without a null check, and a null field throws NullReferenceException
		/// partway through, leaving earlier sections translated and later ones not.
		/// </summary>
		public void Localize()
		{
			// Scratch slot shared by every editor below. Each use assigns it immediately before
			// reading it, so a value left over from one editor never feeds the next; a new editor
			// added here must follow the same assign-then-read order.
			object selectedItem;

			// Get default values
			NameFormat defaultFirstNameFormat = default(NameFormat);
			// default(...) of an enum is its zero value, whether or not a named member has that
			// value. These locals are the fallbacks an enum list selects when it had no selection
			// before being refilled. defaultFirstNameFormat is also reused for every middle name
			// format list, which works because both lists are typed NameFormat and so share the
			// same zero value.
			MiddleNameUsage defaultMiddleNameUsage = default(MiddleNameUsage);
			OrganizationNameOrder defaultOrganizationNameOrder = default(OrganizationNameOrder);
			PersonNameOrder defaultPersonNameOrder = default(PersonNameOrder);
			// The font style fallback comes from CitationStyle.DefaultFontStyle rather than
			// default(FontStyle). An editor with no selection therefore displays the name of that
			// configured style, which need not be the zero FontStyle value.
			FontStyle defaultFontStyle = CitationStyle.DefaultFontStyle;

			// Set UI culture
			CultureInfo uiCulture = this.UICulture;

			// required
			this.requiredCheckBox.Text = StyleEditor.CitationStylePropertyEditorControl_requiredCheckBox;

			#region firstGroup

			// First group panel. Labels and group captions take plain resource text, while editors
			// receive uiCulture, so every control localized in this pass uses the single culture
			// read once above, even if the culture changes while the method runs.
			this.firstGroupGroupBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_firstGroupGroupBox;
			// Items 0 and 1 are addressed by position: item 0 receives the all text and item 1 the
			// range text. The option set must already hold at least two items in that order, or
			// the index access throws before any later control is localized.
			this.firstGroupLengthOptionSet.Items[0].DisplayText = StyleEditor.PersonFieldElementPropertyEditorControl_firstGroupLenghOptionSet_All;
			this.firstGroupLengthOptionSet.Items[1].DisplayText = StyleEditor.PersonFieldElementPropertyEditorControl_firstGroupLenghOptionSet_Range;
			this.firstGroupPersonNameOrderLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_firstGroupPersonNameOrderLabel;
			// Localize runs on the editor first; its list and selection are handled by the three
			// steps that follow.
			this.firstGroupPersonNameOrderEditor.Localize(uiCulture);
			// Enum list pattern, repeated for every enum-backed editor: save SelectedItem, refill
			// the items from the enum with names in uiCulture, then assign the saved value back.
			// Reading the selection after the refill would see whatever state the refill leaves
			// instead of the user's choice. Example: if a PersonNameOrder value was selected, that
			// boxed value is assigned back after the refill; if the selection was null,
			// defaultPersonNameOrder, the zero value, is selected instead.
			selectedItem = this.firstGroupPersonNameOrderEditor.SelectedItem;
			this.firstGroupPersonNameOrderEditor.SetListItemsFromEnum(typeof(PersonNameOrder), false, uiCulture);
			this.firstGroupPersonNameOrderEditor.SelectedItem = selectedItem == null ? defaultPersonNameOrder : selectedItem;
			// The last name font style editor is localized before its SelectedItem is read. The
			// Text assignment comes after the Localize call, so the text set here is the last one
			// written to the editor by this method.
			this.firstGroupLastNameFontStyleEditor.Localize(uiCulture);
			selectedItem = this.firstGroupLastNameFontStyleEditor.SelectedItem;
			// Font style pattern, repeated for every font style editor: the selection itself is
			// left as it is, and only the shown text is rewritten through
			// ResourceHelper.GetEnumName in uiCulture. A non-null SelectedItem must be a boxed
			// FontStyle, or the cast throws InvalidCastException. A null selection shows the name
			// of defaultFontStyle, while the selection stays null.
			this.firstGroupLastNameFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.firstGroupFirstNameFormatLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_firstGroupFirstNameFormatLabel;
			this.firstGroupFirstNameFormatEditor.Localize(uiCulture);
			// The first name format list uses the save, refill and restore steps with NameFormat,
			// so a selected format survives the refill, and an empty list lands on the zero
			// NameFormat value.
			selectedItem = this.firstGroupFirstNameFormatEditor.SelectedItem;
			this.firstGroupFirstNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat), false, uiCulture);
			this.firstGroupFirstNameFormatEditor.SelectedItem = selectedItem == null ? defaultFirstNameFormat : selectedItem;
			// This font style editor covers first and middle names together, so a single style
			// value applies to both parts of the name in this group.
			this.firstGroupFirstAndMiddleNameFontStyleEditor.Localize(uiCulture);
			selectedItem = this.firstGroupFirstAndMiddleNameFontStyleEditor.SelectedItem;
			this.firstGroupFirstAndMiddleNameFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.firstGroupMiddleNameFormatLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_firstGroupMiddleNameFormatLabel;
			this.firstGroupMiddleNameFormatEditor.Localize(uiCulture);
			// The middle name format list falls back to defaultFirstNameFormat. Since both locals
			// would be default(NameFormat), an empty middle name list ends on the same zero value
			// as an empty first name list.
			selectedItem = this.firstGroupMiddleNameFormatEditor.SelectedItem;
			this.firstGroupMiddleNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat), false, uiCulture);
			this.firstGroupMiddleNameFormatEditor.SelectedItem = selectedItem == null ? defaultFirstNameFormat : selectedItem;
			this.firstGroupMiddleNameUsageLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_firstGroupMiddleNameUsageLabel;
			this.firstGroupMiddleNameUsageEditor.Localize(uiCulture);
			// Same save, refill and restore steps with MiddleNameUsage; the fallback is
			// defaultMiddleNameUsage.
			selectedItem = this.firstGroupMiddleNameUsageEditor.SelectedItem;
			this.firstGroupMiddleNameUsageEditor.SetListItemsFromEnum(typeof(MiddleNameUsage), false, uiCulture);
			this.firstGroupMiddleNameUsageEditor.SelectedItem = selectedItem == null ? defaultMiddleNameUsage : selectedItem;
			this.firstGroupPersonSeparatorLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_firstGroupPersonSeparatorLabel;
			// Separator editors only get Localize: this method reads or restores no selection for
			// them. Only their paired font style editors go through the display text rewrite.
			this.firstGroupPersonSeparatorEditor.Localize(uiCulture);
			this.firstGroupPersonSeparatorFontStyleEditor.Localize(uiCulture);
			selectedItem = this.firstGroupPersonSeparatorFontStyleEditor.SelectedItem;
			this.firstGroupPersonSeparatorFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.firstGroupLastPersonSeparatorLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_firstGroupLastPersonSeparatorLabel;
			// The last person separator pair follows the same two steps as the person separator
			// above: Localize on the text editor, then the font style text rewrite.
			this.firstGroupLastPersonSeparatorEditor.Localize(uiCulture);
			this.firstGroupLastPersonSeparatorFontStyleEditor.Localize(uiCulture);
			selectedItem = this.firstGroupLastPersonSeparatorFontStyleEditor.SelectedItem;
			this.firstGroupLastPersonSeparatorFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			#endregion firstGroup

			#region secondGroup

			// Second group section. It repeats the first group's name order, name format, middle
			// name and separator editors, each with its own control instances, so a change to how
			// one group is localized has to be repeated for the others by hand.
			this.secondGroupGroupBoxCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_secondGroupGroupBoxCheckBox;
			this.secondGroupPersonNameOrderLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_secondGroupPersonNameOrderLabel;
			this.secondGroupPersonNameOrderEditor.Localize(uiCulture);
			// PersonNameOrder save, refill and restore for the second group, with
			// defaultPersonNameOrder as the fallback when nothing was selected.
			selectedItem = this.secondGroupPersonNameOrderEditor.SelectedItem;
			this.secondGroupPersonNameOrderEditor.SetListItemsFromEnum(typeof(PersonNameOrder), false, uiCulture);
			this.secondGroupPersonNameOrderEditor.SelectedItem = selectedItem == null ? defaultPersonNameOrder : selectedItem;
			this.secondGroupLastNameFontStyleEditor.Localize(uiCulture);
			selectedItem = this.secondGroupLastNameFontStyleEditor.SelectedItem;
			this.secondGroupLastNameFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.secondGroupFirstNameFormatLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_secondGroupFirstNameFormatLabel;
			this.secondGroupFirstNameFormatEditor.Localize(uiCulture);
			// The first name format list uses the NameFormat steps; a null selection becomes
			// default(NameFormat).
			selectedItem = this.secondGroupFirstNameFormatEditor.SelectedItem;
			this.secondGroupFirstNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat), false, uiCulture);
			this.secondGroupFirstNameFormatEditor.SelectedItem = selectedItem == null ? defaultFirstNameFormat : selectedItem;
			this.secondGroupFirstAndMiddleNameFontStyleEditor.Localize(uiCulture);
			selectedItem = this.secondGroupFirstAndMiddleNameFontStyleEditor.SelectedItem;
			this.secondGroupFirstAndMiddleNameFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.secondGroupMiddleNameFormatLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_secondGroupMiddleNameFormatLabel;
			this.secondGroupMiddleNameFormatEditor.Localize(uiCulture);
			// The middle name format list again falls back to defaultFirstNameFormat, the shared
			// zero NameFormat value.
			selectedItem = this.secondGroupMiddleNameFormatEditor.SelectedItem;
			this.secondGroupMiddleNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat), false, uiCulture);
			this.secondGroupMiddleNameFormatEditor.SelectedItem = selectedItem == null ? defaultFirstNameFormat : selectedItem;
			this.secondGroupMiddleNameUsageLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_secondGroupMiddleNameUsageLabel;
			this.secondGroupMiddleNameUsageEditor.Localize(uiCulture);
			// MiddleNameUsage list for the second group, restored or set to
			// defaultMiddleNameUsage.
			selectedItem = this.secondGroupMiddleNameUsageEditor.SelectedItem;
			this.secondGroupMiddleNameUsageEditor.SetListItemsFromEnum(typeof(MiddleNameUsage), false, uiCulture);
			this.secondGroupMiddleNameUsageEditor.SelectedItem = selectedItem == null ? defaultMiddleNameUsage : selectedItem;
			// The separator placed between the first and second group is localized inside this
			// section, between the second group's name editors and its own person separators.
			this.firstGroupToSecondGroupSeparatorLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_firstGroupToSecondGroupSeparatorLabel;
			this.firstGroupToSecondGroupSeparatorEditor.Localize(uiCulture);
			this.firstGroupToSecondGroupSeparatorFontStyleEditor.Localize(uiCulture);
			selectedItem = this.firstGroupToSecondGroupSeparatorFontStyleEditor.SelectedItem;
			this.firstGroupToSecondGroupSeparatorFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			// The second group's person separator and last person separator pairs: Localize on
			// each text editor, then the font style text rewrite on each paired editor.
			this.secondGroupPersonSeparatorLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_secondGroupPersonSeparatorLabel;
			this.secondGroupPersonSeparatorEditor.Localize(uiCulture);
			this.secondGroupPersonSeparatorFontStyleEditor.Localize(uiCulture);
			selectedItem = this.secondGroupPersonSeparatorFontStyleEditor.SelectedItem;
			this.secondGroupPersonSeparatorFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.secondGroupLastPersonSeparatorLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_secondGroupLastPersonSeparatorLabel;
			this.secondGroupLastPersonSeparatorEditor.Localize(uiCulture);
			this.secondGroupLastPersonSeparatorFontStyleEditor.Localize(uiCulture);
			selectedItem = this.secondGroupLastPersonSeparatorFontStyleEditor.SelectedItem;
			this.secondGroupLastPersonSeparatorFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			#endregion secondGroup

			#region lastPerson

			// Last person section. It has the same set of name editors as the groups, but only one
			// separator pair, the one for exactly two persons.
			this.lastPersonGroupBoxCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_lastPersonGroupBoxCheckBox;
			this.lastPersonPersonNameOrderLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_lastPersonPersonNameOrderLabel;
			this.lastPersonPersonNameOrderEditor.Localize(uiCulture);
			// PersonNameOrder steps for the last person; the fallback is again
			// defaultPersonNameOrder.
			selectedItem = this.lastPersonPersonNameOrderEditor.SelectedItem;
			this.lastPersonPersonNameOrderEditor.SetListItemsFromEnum(typeof(PersonNameOrder), false, uiCulture);
			this.lastPersonPersonNameOrderEditor.SelectedItem = selectedItem == null ? defaultPersonNameOrder : selectedItem;
			this.lastPersonLastNameFontStyleEditor.Localize(uiCulture);
			selectedItem = this.lastPersonLastNameFontStyleEditor.SelectedItem;
			this.lastPersonLastNameFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.lastPersonFirstNameFormatLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_lastPersonFirstNameFormatLabel;
			this.lastPersonFirstNameFormatEditor.Localize(uiCulture);
			// NameFormat steps for the last person's first name list.
			selectedItem = this.lastPersonFirstNameFormatEditor.SelectedItem;
			this.lastPersonFirstNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat), false, uiCulture);
			this.lastPersonFirstNameFormatEditor.SelectedItem = selectedItem == null ? defaultFirstNameFormat : selectedItem;
			this.lastPersonFirstAndMiddleNameFontStyleEditor.Localize(uiCulture);
			selectedItem = this.lastPersonFirstAndMiddleNameFontStyleEditor.SelectedItem;
			this.lastPersonFirstAndMiddleNameFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.lastPersonMiddleNameFormatLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_lastPersonMiddleNameFormatLabel;
			this.lastPersonMiddleNameFormatEditor.Localize(uiCulture);
			// The last person's middle name format list also takes defaultFirstNameFormat as its
			// fallback.
			selectedItem = this.lastPersonMiddleNameFormatEditor.SelectedItem;
			this.lastPersonMiddleNameFormatEditor.SetListItemsFromEnum(typeof(NameFormat), false, uiCulture);
			this.lastPersonMiddleNameFormatEditor.SelectedItem = selectedItem == null ? defaultFirstNameFormat : selectedItem;
			this.lastPersonMiddleNameUsageLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_lastPersonMiddleNameUsageLabel;
			this.lastPersonMiddleNameUsageEditor.Localize(uiCulture);
			// MiddleNameUsage steps for the last person.
			selectedItem = this.lastPersonMiddleNameUsageEditor.SelectedItem;
			this.lastPersonMiddleNameUsageEditor.SetListItemsFromEnum(typeof(MiddleNameUsage), false, uiCulture);
			this.lastPersonMiddleNameUsageEditor.SelectedItem = selectedItem == null ? defaultMiddleNameUsage : selectedItem;
			// The checkbox caption for the exactly-two-persons separator is set here. The
			// separator text editor and font style editor below follow the usual Localize and text
			// rewrite steps.
			this.differentLastPersonSeparatorIfExactlyTwoPersonsGroupBoxCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_differentLastPersonSeparatorIfExactlyTwoPersonsGroupBox;
			this.lastPersonSeparatorIfExactlyTwoPersonsLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_lastPersonSeparatorIfExactlyTwoPersonsLabel;
			this.lastPersonSeparatorIfExactlyTwoPersonsEditor.Localize(uiCulture);
			this.lastPersonSeparatorIfExactlyTwoPersonsFontStyleEditor.Localize(uiCulture);
			selectedItem = this.lastPersonSeparatorIfExactlyTwoPersonsFontStyleEditor.SelectedItem;
			this.lastPersonSeparatorIfExactlyTwoPersonsFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			#endregion lastPerson

			#region abbreviateGroup

			// Abbreviation section. It has no enum list: the two person count labels only get
			// captions, and the abbreviation text editor and its font style editor follow the
			// separator steps.
			this.abbreviateGroupBoxCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_abbreviateGroupBoxCheckBox;
			this.abbreviateIfMoreThanPersonsLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_abbreviateIfMoreThanPersonsLabel;
			this.abbreviateUpToPersonLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_abbreviateUpToPersonLabel;
			this.abbreviationLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_abbreviationLabel;
			this.abbreviationEditor.Localize(uiCulture);
			this.abbreviationFontStyleEditor.Localize(uiCulture);
			selectedItem = this.abbreviationFontStyleEditor.SelectedItem;
			this.abbreviationFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			// Captions only for the two checkboxes; their checked state is left as it was before
			// the call.
			this.addLastPersonIfAbbreviatedCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_addLastPersonIfAbbreviatedCheckBox;
			this.ignoreLastPersonSeparatorIfAbbreviatedCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_ignoreLastPersonSeparatorIfAbbreviatedCheckBox;

			#endregion abbreviateGroup

			#region namePrefixes

			// Name prefix section: one font style editor, one checkbox caption and an
			// abbreviations editor that is only localized.
			this.namePrefixesGroupBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_namePrefixesGroupBox;
			this.namePrefixesFontStyleLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_namePrefixesFontStyleLabel;
			this.namePrefixesFontStyleEditor.Localize(uiCulture);
			// Font style text rewrite for name prefixes; a null selection shows defaultFontStyle's
			// localized name.
			selectedItem = this.namePrefixesFontStyleEditor.SelectedItem;
			this.namePrefixesFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.abbreviateNamePrefixesCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_abbreviateNamePrefixesCheckBox;
			this.namePrefixAbbreviationsLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_namePrefixAbbreviationsLabel;
			// The prefix abbreviations editor gets only Localize; this method reads or restores no
			// selection for it.
			this.namePrefixAbbreviationsEditor.Localize(uiCulture);

			#endregion namePrefixes

			#region suppressNameSuffixes

			// Name suffix section: a font style editor for the suffixes and a separator pair for
			// the text placed before them.
			this.suppressNameSuffixesGroupBoxCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_suppressNameSuffixesGroupBoxCheckBox;
			this.nameSuffixesFontStyleLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_nameSuffixesFontStyleLabel;
			this.nameSuffixesFontStyleEditor.Localize(uiCulture);
			selectedItem = this.nameSuffixesFontStyleEditor.SelectedItem;
			this.nameSuffixesFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.nameSuffixesSeparatorLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_nameSuffixesSeparatorLabel;
			// Suffix separator pair: Localize on the text editor, then the font style text rewrite
			// on its partner.
			this.nameSuffixesSeparatorEditor.Localize(uiCulture);
			this.nameSuffixesSeparatorFontStyleEditor.Localize(uiCulture);
			selectedItem = this.nameSuffixesSeparatorFontStyleEditor.SelectedItem;
			this.nameSuffixesSeparatorFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			#endregion suppressNameSuffixes

			#region groupPrefix

			// Group prefix section, with singular and plural captions and their font style
			// editors.
			this.groupPrefixGroupBoxCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_groupPrefixGroupBoxCheckBox;
			this.groupPrefixSingularLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_groupPrefixSingularLabel;
			// Singular prefix text editor and font style editor, handled with the separator steps.
			this.groupPrefixSingularEditor.Localize(uiCulture);
			this.groupPrefixSingularFontStyleEditor.Localize(uiCulture);
			selectedItem = this.groupPrefixSingularFontStyleEditor.SelectedItem;
			this.groupPrefixSingularFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			// Plural prefix caption and font style editor; the font style's text is rewritten from
			// its current selection.
			this.groupPrefixPluralLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_groupPrefixPluralLabel;
			this.groupPrefixPluralFontStyleEditor.Localize(uiCulture);
			selectedItem = this.groupPrefixPluralFontStyleEditor.SelectedItem;
			this.groupPrefixPluralFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			#endregion groupPrefix

			#region groupSuffix

			// Group suffix section, laid out like the group prefix section with singular and
			// plural entries.
			this.groupSuffixGroupBoxCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_groupSuffixGroupBoxCheckBox;
			this.groupSuffixSingularLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_groupSuffixSingularLabel;
			// Singular suffix text editor and font style editor, using the separator steps.
			this.groupSuffixSingularEditor.Localize(uiCulture);
			this.groupSuffixSingularFontStyleEditor.Localize(uiCulture);
			selectedItem = this.groupSuffixSingularFontStyleEditor.SelectedItem;
			this.groupSuffixSingularFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			// Plural suffix caption and editor, then the font style text rewrite for the plural
			// suffix.
			this.groupSuffixPluralLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_groupSuffixPluralLabel;
			this.groupSuffixPluralEditor.Localize(uiCulture);
			selectedItem = this.groupSuffixPluralFontStyleEditor.SelectedItem;
			this.groupSuffixPluralFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			#endregion groupSuffix

			#region organizationNameFormat

			// Organization section. OrganizationNameOrder is its one enum list; the remaining
			// editors are font styles for the text before and after the name and before and after
			// the abbreviation, plus the name and abbreviation themselves.
			this.organizationNameFormatGroupBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_organizationNameFormatGroupBoxCheckBox;
			this.organizationNameOrderLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_organizationNameOrderLabel;
			this.organizationNameOrderEditor.Localize(uiCulture);
			// OrganizationNameOrder save, refill and restore; an empty list falls back to
			// defaultOrganizationNameOrder, the zero value.
			selectedItem = this.organizationNameOrderEditor.SelectedItem;
			this.organizationNameOrderEditor.SetListItemsFromEnum(typeof(OrganizationNameOrder), false, uiCulture);
			this.organizationNameOrderEditor.SelectedItem = selectedItem == null ? defaultOrganizationNameOrder : selectedItem;
			this.organizationTextBeforeNameLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_organizationTextBeforeNameLabel;
			// Font style text rewrite for the text before the organization name; the caption for
			// it was set on the line above.
			this.organizationTextBeforeNameFontStyleEditor.Localize(uiCulture);
			selectedItem = this.organizationTextBeforeNameFontStyleEditor.SelectedItem;
			this.organizationTextBeforeNameFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.organizationNameFontStyleLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_organizationNameFontStyleLabel;
			// The organization name font style editor follows the same text rewrite from its
			// current selection.
			this.organizationNameFontStyleEditor.Localize(uiCulture);
			selectedItem = this.organizationNameFontStyleEditor.SelectedItem;
			this.organizationNameFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.organizationTextAfterNameLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_organizationTextAfterNameLabel;
			// Font style for the text after the organization name, handled the same way.
			this.organizationTextAfterNameFontStyleEditor.Localize(uiCulture);
			selectedItem = this.organizationTextAfterNameFontStyleEditor.SelectedItem;
			this.organizationTextAfterNameFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.organizationTextBeforeAbbreviationLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_organizationTextBeforeAbbreviationLabel;
			// Abbreviation block of the organization section: before, the abbreviation itself, and
			// after, each with a caption and a font style editor.
			this.organizationTextBeforeAbbreviationFontStyleEditor.Localize(uiCulture);
			selectedItem = this.organizationTextBeforeAbbreviationFontStyleEditor.SelectedItem;
			this.organizationTextBeforeAbbreviationFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.organizationAbbreviationFontStyleLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_organizationAbbreviationFontStyleLabel;
			this.organizationAbbreviationFontStyleEditor.Localize(uiCulture);
			selectedItem = this.organizationAbbreviationFontStyleEditor.SelectedItem;
			this.organizationAbbreviationFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			this.organizationTextAfterAbbreviationLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_organizationTextAfterAbbreviationLabel;
			this.organizationTextAfterAbbreviationFontStyleEditor.Localize(uiCulture);
			selectedItem = this.organizationTextAfterAbbreviationFontStyleEditor.SelectedItem;
			this.organizationTextAfterAbbreviationFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			#endregion organizationNameFormat

			#region subsequentRepetitionBehavior

			// Subsequent repetition section, the longest in the method. One general output font
			// style comes first, then a caption and font style editor for each of ten gender
			// cases: three single persons and seven kinds of teams, four of them mixed.
			this.subsequentRepetitionBehaviorGroupBoxCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionBehaviorGroupBoxCheckBox;

			// Column captions for the gender and output columns of the gender case grid below.
			this.subsequentRepetitionGenderCaptionLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionGenderCaptionLabel;
			this.subsequentRepetitionOutputCaptionLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputCaptionLabel;

			// The general output font style uses the font style text rewrite, like every other
			// font style editor in this method.
			this.subsequentRepetitionOutputGeneralFontStyleEditor.Localize(uiCulture);
			selectedItem = this.subsequentRepetitionOutputGeneralFontStyleEditor.SelectedItem;
			this.subsequentRepetitionOutputGeneralFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);
			// Only the caption is set; the checked state, and any effect it has on the per-case
			// editors below, are left as they were.
			this.subsequentRepetitionOutputUseIndividualFontStylesCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputUseIndividualFontStylesCheckBox;

			// Single person cases: female, male and neuter, each a caption followed by the font
			// style text rewrite.
			this.subsequentRepetitionOutputForSingleFemaleLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputForSingleFemaleLabel;
			this.subsequentRepetitionOutputForSingleFemaleFontStyleEditor.Localize(uiCulture);
			selectedItem = this.subsequentRepetitionOutputForSingleFemaleFontStyleEditor.SelectedItem;
			this.subsequentRepetitionOutputForSingleFemaleFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			this.subsequentRepetitionOutputForSingleMaleLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputForSingleMaleLabel;
			this.subsequentRepetitionOutputForSingleMaleFontStyleEditor.Localize(uiCulture);
			selectedItem = this.subsequentRepetitionOutputForSingleMaleFontStyleEditor.SelectedItem;
			this.subsequentRepetitionOutputForSingleMaleFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			this.subsequentRepetitionOutputForSingleNeuterLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputForSingleNeuterLabel;
			this.subsequentRepetitionOutputForSingleNeuterFontStyleEditor.Localize(uiCulture);
			selectedItem = this.subsequentRepetitionOutputForSingleNeuterFontStyleEditor.SelectedItem;
			this.subsequentRepetitionOutputForSingleNeuterFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			// Teams of one gender only: females, males, neuters, each localized the same way.
			this.subsequentRepetitionOutputForTeamOfFemalesOnlyLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputForTeamOfFemalesOnlyLabel;
			this.subsequentRepetitionOutputForTeamOfFemalesOnlyFontStyleEditor.Localize(uiCulture);
			selectedItem = this.subsequentRepetitionOutputForTeamOfFemalesOnlyFontStyleEditor.SelectedItem;
			this.subsequentRepetitionOutputForTeamOfFemalesOnlyFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			this.subsequentRepetitionOutputForTeamOfMalesOnlyLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputForTeamOfMalesOnlyLabel;
			this.subsequentRepetitionOutputForTeamOfMalesOnlyFontStyleEditor.Localize(uiCulture);
			selectedItem = this.subsequentRepetitionOutputForTeamOfMalesOnlyFontStyleEditor.SelectedItem;
			this.subsequentRepetitionOutputForTeamOfMalesOnlyFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			this.subsequentRepetitionOutputForTeamOfNeutersOnlyLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputForTeamOfNeutersOnlyLabel;
			this.subsequentRepetitionOutputForTeamOfNeutersOnlyFontStyleEditor.Localize(uiCulture);
			selectedItem = this.subsequentRepetitionOutputForTeamOfNeutersOnlyFontStyleEditor.SelectedItem;
			this.subsequentRepetitionOutputForTeamOfNeutersOnlyFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			// Mixed teams: males and females, males and neuters, females and neuters, then all
			// three together, each with its caption and font style editor.
			this.subsequentRepetitionOutputForTeamOfMalesAndFemalesLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputForTeamOfMalesAndFemalesLabel;
			this.subsequentRepetitionOutputForTeamOfMalesAndFemalesFontStyleEditor.Localize(uiCulture);
			selectedItem = this.subsequentRepetitionOutputForTeamOfMalesAndFemalesFontStyleEditor.SelectedItem;
			this.subsequentRepetitionOutputForTeamOfMalesAndFemalesFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			this.subsequentRepetitionOutputForTeamOfMalesAndNeutersLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputForTeamOfMalesAndNeutersLabel;
			this.subsequentRepetitionOutputForTeamOfMalesAndNeutersFontStyleEditor.Localize(uiCulture);
			selectedItem = this.subsequentRepetitionOutputForTeamOfMalesAndNeutersFontStyleEditor.SelectedItem;
			this.subsequentRepetitionOutputForTeamOfMalesAndNeutersFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			this.subsequentRepetitionOutputForTeamOfFemalesAndNeutersLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputForTeamOfFemalesAndNeutersLabel;
			this.subsequentRepetitionOutputForTeamOfFemalesAndNeutersFontStyleEditor.Localize(uiCulture);
			selectedItem = this.subsequentRepetitionOutputForTeamOfFemalesAndNeutersFontStyleEditor.SelectedItem;
			this.subsequentRepetitionOutputForTeamOfFemalesAndNeutersFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			this.subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersLabel;
			this.subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersFontStyleEditor.Localize(uiCulture);
			selectedItem = this.subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersFontStyleEditor.SelectedItem;
			this.subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

			// Four labels that only receive captions; no editor is attached to them in this
			// method.
			this.fillWithIdemEademLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_fillWithIdemEademLabel;
			this.fillWithIdemEademAbbreviatedLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_fillWithIdemEademAbbreviatedLabel;
			this.fillWithDerselbeDieselbeLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_fillWithDerselbeDieselbeLabel;
			this.fillWithDerselbeDieselbeAbbreviatedLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_fillWithDerselbeDieselbeAbbreviatedLabel;
			// Captions for suppressing the group prefix and group suffix in repeated output;
			// checked state is untouched.
			this.subsequentRepetitionOutputSuppressGroupPrefixCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressGroupPrefixCheckBox;
			this.subsequentRepetitionOutputSuppressGroupSuffixCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressGroupSuffixCheckBox;

			// Suppression options: one heading label, then ten checkbox captions. Only text
			// changes; checked states are kept.
			this.subsequentRepetitionOutputSuppressedWithFormatOptionsLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressedWithFormatOptionsLabel;
			this.subsequentRepetitionOutputSuppressedWithFormatOption1CheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressedWithFormatOption1CheckBox;
			this.subsequentRepetitionOutputSuppressedWithFormatOption2CheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressedWithFormatOption2CheckBox;
			this.subsequentRepetitionOutputSuppressedWithFormatOption3CheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressedWithFormatOption3CheckBox;
			this.subsequentRepetitionOutputSuppressedInIbidemIdemSequenceCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressedInIbidemIdemSequenceCheckBox;
			this.subsequentRepetitionOutputSuppressedInsideMultipleCitationCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressedInsideMultipleCitationCheckBox;
			this.subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitationCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitationCheckBox;
			this.subsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitationCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitationCheckBox;
			// The across-footnotes checkbox and its two following refinements get their captions
			// here in the same plain way.
			this.subsequentRepetitionOutputSuppressedAcrossFootnotesCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressedAcrossFootnotesCheckBox;
			this.subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNoCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNoCheckBox;
			this.subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitairCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitairCheckBox;

			// Bibliography handling: a caption, an examples caption and an enum-backed list
			// follow.
			this.subsequentRepetitionInBibliographyPersonsOmissionHandlingLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionInBibliographyPersonsOmissionHandlingLabel;
			this.subsequentRepetitionInBibliographyPersonsOmissionHandlingExamplesLabel.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionInBibliographyPersonsOmissionHandlingExamplesLabel;
			// This editor is localized and refilled through overloads that take no culture
			// argument, so the culture it uses is decided inside those methods rather than by the
			// uiCulture read above.
			this.subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.Localize();
			selectedItem = this.subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.SelectedItem;
			this.subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.SetListItemsFromEnum(typeof(BibliographyRepeatedPersonsOmissionHandling), false);
			// The fallback is declared next to its only use and, like the other enum fallbacks, is
			// the zero value of its enum.
			BibliographyRepeatedPersonsOmissionHandling defaultBibliographyRepeatedPersonsOmissionHandling = default(BibliographyRepeatedPersonsOmissionHandling);
			// Restores the saved BibliographyRepeatedPersonsOmissionHandling choice after the
			// refill, or selects the zero value when there was none.
			this.subsequentRepetitionInBibliographyPersonsOmissionHandlingTextEditor.SelectedItem = selectedItem == null ? (object)defaultBibliographyRepeatedPersonsOmissionHandling : selectedItem;
			// The final two captions belong to the bibliography repetition search; only their text
			// is set, leaving checked state as loaded.
			this.subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersonsCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersonsCheckBox;
			this.subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnceCheckBox.Text = StyleEditor.PersonFieldElementPropertyEditorControl_subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnceCheckBox;

			#endregion subsequentRepetitionBehavior
		}

		#endregion Methods
	}
}
