/*
 * Shows a citation style's settings in a tabbed dialog, with a row of navigation buttons above the
 * tabs and a thin marker panel under the chosen button. The constructor builds the controls and
 * marks the dialog as initializing. On the first OnShown, UpdateUICore copies the style's values
 * into editors, check boxes, radio buttons and display labels: its general values and those of its
 * bibliography, footnote and in-text rule sets. OnShown then picks the starting tab from
 * _initialTabPage. While the copy runs, _eventsSuspended keeps the check box handler from resizing
 * the template option panel. Font style texts become label fonts through GetFontFromMarkup, and
 * the replacement boxes are read from a proxy collection that is parsed once and kept.
 */
#region Using Directives

using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZenlaNia.Citavi.Citations;

using ZenlaNia.Controls;

using Infragistics.Win.UltraWinSchedule;

using ZenlaNia.Resources;
using Infragistics.Shared;

#endregion

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	public partial class CitationStyleSettingsDialog : FormBase
	{
		#region Variables

		/// <summary>
		/// The style given to the constructor. Every control value UpdateUICore fills is read
		/// from it.
		/// </summary>
		CitationStyle _citationStyle;

		/// <summary>
		/// True only while UpdateUICore runs. The template options check box handler returns at
		/// once while it is set, so loading the style does not resize the option panel a second
		/// time. UpdateUICore clears it at its end, even when the handle does not exist yet and
		/// nothing was filled.
		/// </summary>
		bool _eventsSuspended = false;
		/// <summary>
		/// Set by the constructor right after InitializeComponent and cleared at the end of
		/// OnShown. So the filling, the showing of the navigation panels and the tab selection
		/// happen on the first show alone; any later OnShown only runs the base.
		/// </summary>
		bool _initializing = false;
		/// <summary>
		/// Parsed from the style's Replacements with UICulture the first time UpdateUICore runs
		/// with a style, then kept. Later fills read the replacement check boxes from this same
		/// collection instead of parsing the style again, so they show what the collection holds.
		/// </summary>
		ReplacementProxyCollection _replacementProxies = null;
		/// <summary>
		/// Defaults to the classification tab; the constructor may give another one. OnShown reads
		/// it only during the first show.
		/// </summary>
		CitationStyleSettingsDialogTab _initialTabPage = CitationStyleSettingsDialogTab.Classification;
		bool _userIsNavigating;
		List<Infragistics.Win.UltraWinEditors.UltraCheckEditor> _citationClassNavigationButtons;
		bool _userIsNavigatingPages;
		List<Infragistics.Win.UltraWinEditors.UltraCheckEditor> _pageNavigationButtons;

		#endregion

		#region Controls

		/// <summary>
		/// Hidden by the constructor as soon as InitializeComponent has created it.
		/// </summary>
		System.Windows.Forms.Panel redrawPanel;
		ZenlaNia.Controls.Button okButton;
		ZenlaNia.Controls.Button cancelledButton;
		ZenlaNia.Controls.TabControl mainTabControl;
		Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage;
		Infragistics.Win.UltraWinTabControl.UltraTabPageControl classificationTabPageControl;
		Infragistics.Win.UltraWinTabControl.UltraTabPageControl replacementsTabPageControl;
		ZenlaNia.Controls.Label concentrationAreaLabel;
		ZenlaNia.Controls.Label citationSystemLabel;
		ZenlaNia.Controls.TextEditor citationSystemEditor;
		ZenlaNia.Controls.Label cultureLabel;
		ZenlaNia.Controls.TextEditor cultureEditor;
		Infragistics.Win.UltraWinTabControl.UltraTabPageControl helpTextTabPageControl;
		ZenlaNia.Controls.CheckBox exlamationMarkDotByExclamationMarkCheckBox;
		ZenlaNia.Controls.CheckBox manySpacesBySpaceCheckBox;
		ZenlaNia.Controls.CheckBox questionMarkDotByQuestionMarkCheckBox;
		ZenlaNia.Controls.CheckBox manyDotsByDotCheckBox;
		ZenlaNia.Controls.CheckBox emptyParenthesesCheckBox;
		Infragistics.Win.UltraWinTabControl.UltraTabPageControl ambiguousReferencesTabPageControl;
		ZenlaNia.Controls.Label ambiguityInformationLabel;
		ZenlaNia.Controls.CheckBox addFirstNamesCheckBox;
		ZenlaNia.Controls.CheckBox addLetterAfterYearCheckBox;
		ZenlaNia.Controls.CheckBox addPersonsUntilCitationIsUniqueCheckBox;
		Infragistics.Win.UltraWinTabControl.UltraTabPageControl bibliographyTabPageControl;
		ZenlaNia.Controls.Label bibliographyHeadingLabel;
		ZenlaNia.Controls.TextEditor bibliographyHeadingEditor;
		ZenlaNia.Controls.CheckBox insertBibliographyHeadingCheckBox;
		/// <summary>
		/// Filled through TwipsValue rather than Value, and its Maximum is set to 1000 at the start
		/// of every fill that has a handle.
		/// </summary>
		ZenlaNia.Controls.NumericEditor hangingIndentationEditor;
		ZenlaNia.Controls.Label hangingIndentationLabel;
		Infragistics.Win.UltraWinTabControl.UltraTabPageControl multipleCitationsTabPageControl;
		/// <summary>
		/// Its Maximum of 1000 is set before the bibliography's SpacingAfter is written into it.
		/// </summary>
		ZenlaNia.Controls.NumericEditor spacingAfterEditor;
		ZenlaNia.Controls.Label spacingAfterLabel;
		ZenlaNia.Controls.Button customizeListFormatButton;
		ZenlaNia.Controls.Button bibliographyCustomizeSortButton;
		ZenlaNia.Controls.Tree bibliographySortTree;
		ZenlaNia.Controls.CheckBox threeDotsByEllipsisCheckBox;
		ZenlaNia.Controls.CheckBox ellipsisDotByEllipsisCheckBox;
		ZenlaNia.Controls.Button replacementsButton;
		ZenlaNia.Controls.Label unknownReplacementsInfoLabel;
		ZenlaNia.Controls.CheckBox emptyBracketsCheckBox;
		ZenlaNia.Controls.Label finalCharacterLabel;
		ZenlaNia.Controls.TextEditor finalCharacterEditor;
		ZenlaNia.Controls.CheckBox autoIncludeParentReferencesCheckBox;
		ZenlaNia.Controls.Label ambiguityResolvingAddFirstNamesMiddleNameUsageLabel;
		ZenlaNia.Controls.TextEditor ambiguityResolvingAddFirstNamesMiddleNameUsageEditor;
		ZenlaNia.Controls.Label ambiguityResolvingAddFirstNamesFirstNameFormatLabel;
		ZenlaNia.Controls.Label ambiguityResolvingAddFirstNamesMiddleNameFormatLabel;
		ZenlaNia.Controls.TextEditor ambiguityResolvingAddFirstNamesPersonNameOrderEditor;
		ZenlaNia.Controls.TextEditor ambiguityResolvingAddFirstNamesFirstNameFormatEditor;
		ZenlaNia.Controls.TextEditor ambiguityResolvingAddFirstNamesMiddleNameFormatEditor;
		ZenlaNia.Controls.Label ambiguityResolvingAddFirstNamesPersonNameOrderLabel;
		ZenlaNia.Controls.TextEditor appendIdentifyingLetterToEditor;
		ZenlaNia.Controls.Label appendIdentifyingLetterToLabel;
		ZenlaNia.Controls.TextEditor ambiguityResolvingAddFirstNamesFontStyleEditor;
		ZenlaNia.Controls.Label ambiguityResolvingAddFirstNamesFontStyleLabel;
		/// <summary>
		/// Checked when the style does not suppress its bibliography: the box holds the inverse of
		/// SuppressBibliography, so a style with SuppressBibliography true shows it unchecked.
		/// </summary>
		ZenlaNia.Controls.CheckBox suppressBibliographyCheckBox;
		ZenlaNia.Controls.TextEditor autoFirstLetterCapitalizationEditor;
		ZenlaNia.Controls.Label autoFirstLetterCapitalizationLabel;
		ZenlaNia.Controls.RadioButton listFormatOrderedListRadioButton;
		ZenlaNia.Controls.RadioButton listFormatUnorderedListRadioButton;
		ZenlaNia.Controls.RadioButton listFormatNoneRadioButton;
		ZenlaNia.Controls.RadioButton bibliographySortOptionCustomRadioButton;
		ZenlaNia.Controls.RadioButton bibliographySortOptionAuthorYearAscendingTitleRadioButton;
		ZenlaNia.Controls.RadioButton bibliographySortOptionOrderOfAppearanceRadioButton;
		/// <summary>
		/// Holds one node per concentration area named in the style; it is emptied at the start of
		/// every fill, so repeated fills never stack nodes.
		/// </summary>
		ZenlaNia.Controls.Tree concentrationAreaTree;
		ZenlaNia.Controls.CheckBox autoIncludeParentReferencesOnlyIfQuotingMultipleChildrenCheckBox;
		Infragistics.Win.UltraWinTabControl.UltraTabPageControl quotationAffixesTabPageControl;
		ZenlaNia.Controls.Label standardSuffixFootnoteTitleLabel;
		ZenlaNia.Controls.Label standardSuffixInTextTitleLabel;
		ZenlaNia.Controls.Label standardSuffixFootnoteCommentLabel;
		ZenlaNia.Controls.Label standardSuffixInTextCommentLabel;
		ZenlaNia.Controls.Label standardPrefixFootnoteTitleLabel;
		ZenlaNia.Controls.Label standardSuffixFootnoteSummaryLabel;
		ZenlaNia.Controls.Label standardPrefixInTextTitleLabel;
		ZenlaNia.Controls.Label standardPrefixFootnoteCommentLabel;
		ZenlaNia.Controls.Label standardSuffixInTextSummaryLabel;
		ZenlaNia.Controls.Label standardSuffixFootnoteIndirectQuotationLabel;
		ZenlaNia.Controls.Label standardPrefixInTextCommentLabel;
		ZenlaNia.Controls.Label standardPrefixFootnoteSummaryLabel;
		ZenlaNia.Controls.Label standardSuffixInTextIndirectQuotationLabel;
		ZenlaNia.Controls.Label standardSuffixFootnoteDirectQuotationLabel;
		ZenlaNia.Controls.Label standardPrefixInTextSummaryLabel;
		ZenlaNia.Controls.Label standardPrefixFootnoteIndirectQuotationLabel;
		ZenlaNia.Controls.Label standardSuffixInTextDirectQuotationLabel;
		ZenlaNia.Controls.TextEditor standardSuffixFootnoteCommentEditor;
		ZenlaNia.Controls.Label standardPrefixInTextIndirectQuotationLabel;
		ZenlaNia.Controls.Label standardPrefixFootnoteDirectQuotationLabel;
		ZenlaNia.Controls.TextEditor standardSuffixInTextCommentEditor;
		ZenlaNia.Controls.TextEditor standardSuffixFootnoteSummaryEditor;
		ZenlaNia.Controls.Label standardPrefixInTextDirectQuotationLabel;
		ZenlaNia.Controls.TextEditor standardPrefixFootnoteCommentEditor;
		ZenlaNia.Controls.TextEditor standardSuffixInTextSummaryEditor;
		ZenlaNia.Controls.TextEditor standardSuffixFootnoteIndirectQuotationEditor;
		ZenlaNia.Controls.TextEditor standardPrefixInTextCommentEditor;
		ZenlaNia.Controls.TextEditor standardPrefixFootnoteSummaryEditor;
		ZenlaNia.Controls.TextEditor standardSuffixInTextIndirectQuotationEditor;
		ZenlaNia.Controls.TextEditor standardSuffixFootnoteDirectQuotationEditor;
		ZenlaNia.Controls.TextEditor standardPrefixInTextSummaryEditor;
		ZenlaNia.Controls.TextEditor standardPrefixFootnoteIndirectQuotationEditor;
		ZenlaNia.Controls.TextEditor standardSuffixInTextDirectQuotationEditor;
		ZenlaNia.Controls.TextEditor standardPrefixFootnoteDirectQuotationEditor;
		ZenlaNia.Controls.TextEditor standardPrefixInTextIndirectQuotationEditor;
		ZenlaNia.Controls.TextEditor standardPrefixInTextDirectQuotationEditor;
		/// <summary>
		/// OnShown makes this panel and the inner line visible during the first show, only after
		/// UpdateUICore has put the style's values into the controls.
		/// </summary>
		ZenlaNia.Controls.PanelWithBorder navigationPanel;
		System.Windows.Forms.Panel contentPanel;
		ZenlaNia.Controls.Label titleInformationLabel;
		ZenlaNia.Controls.Label titleLabel;
		System.Windows.Forms.Panel distancePanel;
		System.Windows.Forms.Panel navigationSubPanel;
		System.Windows.Forms.Panel navigationLinePanel;
		System.ComponentModel.IContainer components;
		ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitationStyleSettingsDialog_Toolbars_Dock_Area_Left;
		Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitationStyleSettingsDialog_Toolbars_Dock_Area_Right;
		Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitationStyleSettingsDialog_Toolbars_Dock_Area_Bottom;
		Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitationStyleSettingsDialog_Toolbars_Dock_Area_Top;
		ZenlaNia.Controls.Label classificationTitleLabel;
		System.Windows.Forms.Panel titleSeparationLine;
		/// <summary>
		/// Marks the selected navigation button. OnShown and MakeNavigationButtonContentVisible
		/// move its Left to the chosen button, and the latter also copies that button's Width.
		/// </summary>
		System.Windows.Forms.Panel navigationInnerLinePanel;
		ZenlaNia.Controls.Label bibliographyTextTitleLabel;
		System.Windows.Forms.Panel quotationAffixesInFootnotePanel;
		ZenlaNia.Controls.Label footnotesQuotationAffixesLabel;
		System.Windows.Forms.Panel quotationAffixesInTextPanel;
		ZenlaNia.Controls.Label inTextQuotationAffixesLabel;
		ZenlaNia.Controls.Label ambiguousReferencesTitleLabel;
		ZenlaNia.Controls.Label quotationAffixesTitleLabel;
		ZenlaNia.Controls.Label replacementsTitleLabel;
		System.Windows.Forms.Panel bibliographyTabListFormatTitlePanel;
		ZenlaNia.Controls.Label bibliographyTabListFormatTitleLabel;
		System.Windows.Forms.Panel bibliographyGeneralTitlePanel;
		ZenlaNia.Controls.Label bibliographyGeneralTitleLabel;
		System.Windows.Forms.Panel bibliographyTabSortTitlePanel;
		ZenlaNia.Controls.Label bibliographyTabSortTitleLabel;
		System.Windows.Forms.Panel bibliographyTabListFormatPanel;
		System.Windows.Forms.Panel bibliographyTabSortPanel;
		ZenlaNia.Controls.RadioButton bibliographySortOptionCustomSortMacroRadioButton;
		ZenlaNia.Controls.Button bibliographyCustomizeSortMacroButton;
		ZenlaNia.Controls.NavigationButton helpTextNavigationButton;
		ZenlaNia.Controls.NavigationButton citationClassNumberReferencesNavigationButton;
		ZenlaNia.Controls.NavigationButton citationClassTextReferencesNavigationButton;
		ZenlaNia.Controls.NavigationButton technicalInformationNavigationButton;
		ZenlaNia.Controls.NavigationButton replacementsNavigationButton;
		ZenlaNia.Controls.NavigationButton quotationAffixesNavigationButton;
		ZenlaNia.Controls.NavigationButton multipleReferencesNavigationButton;
		ZenlaNia.Controls.NavigationButton ambiguousReferencesNavigationButton;
		ZenlaNia.Controls.NavigationButton bibliographyNavigationButton;
		/// <summary>
		/// For the classification start tab, OnShown only lines the marker's Left up with this
		/// button; it neither checks the button nor changes the marker's width.
		/// </summary>
		ZenlaNia.Controls.NavigationButton classificationNavigationButton;
		Infragistics.Win.UltraWinTabControl.UltraTabPageControl technicalInformationTabPageControl;
		ZenlaNia.Controls.TextEditor lastSavedWithCitaviVersionEditor;
		ZenlaNia.Controls.TextEditor idEditor;
		ZenlaNia.Controls.TextEditor savedSchemaVersionEditor;
		ZenlaNia.Controls.Label technicalInformationTitleLabel;
		ZenlaNia.Controls.Label internalNameLabel;
		ZenlaNia.Controls.TextEditor internalNameEditor;
		ZenlaNia.Controls.Label citationStyleIdLabel;
		ZenlaNia.Controls.Label lastSavedWithCitaviVersionLabel;
		ZenlaNia.Controls.Label savedSchemaVersionLabel;
		ZenlaNia.Controls.Label contentVersionLabel;
		ZenlaNia.Controls.Label filePathLabel;
		ZenlaNia.Controls.TextEditor filePathEditor;
		System.Windows.Forms.Panel bibliographyGeneralSettingsPanel;
		System.Windows.Forms.TableLayoutPanel bibliographyTableLayoutPanel;
		System.Windows.Forms.TableLayoutPanel helpTextTableLayoutPanel;
		ZenlaNia.Controls.Label helpTextTitleLabel;
		ZenlaNia.Controls.TextEditor helpContextEditor;
		System.Windows.Forms.TableLayoutPanel classificationTableLayoutPanel;
		System.Windows.Forms.Panel classificationPanel;
		System.Windows.Forms.TableLayoutPanel technicalInformationTableLayoutPanel;
		System.Windows.Forms.Panel panel17;
		ZenlaNia.Controls.Label showInExplorerLabel;
		System.Windows.Forms.TableLayoutPanel replacementsTableLayoutPanel;
		System.Windows.Forms.Panel replacementsPanel;
		System.Windows.Forms.Panel autoFirstLetterCapitalizationPanel;
		System.Windows.Forms.TableLayoutPanel quotationAffixesTableLayoutPanel;
		System.Windows.Forms.Panel standardSuffixFootnotePanel;
		System.Windows.Forms.Panel standardPrefixFootnotePanel;
		System.Windows.Forms.Panel standardSuffixInTextPanel;
		System.Windows.Forms.Panel standardPrefixInTextPanel;
		System.Windows.Forms.Panel ambiguityResolvingAddFirstNamesPanel;
		System.Windows.Forms.Panel ambiguityResolvingAddLetterAfterYearPanel;
		System.Windows.Forms.Panel bibliographyReferenceNumbersTabMultipleCitationsTitlePanel;
		ZenlaNia.Controls.Label bibliographyReferenceNumbersTabMultipleCitationsTitleLabel;
		System.Windows.Forms.Panel bibliographyReferenceNumbersTitlePanel;
		ZenlaNia.Controls.Label bibliographyReferenceNumbersTabReferenceNumbersLabel;
		System.Windows.Forms.Panel bibliographyReferenceNumbersPanel;
		ZenlaNia.Controls.Label mainIndexLeadingTextLabel;
		ZenlaNia.Controls.TextEditor mainIndexLeadingTextEditor;
		ZenlaNia.Controls.TextEditor mainIndexTrailingTextEditor;
		ZenlaNia.Controls.TextEditor mainIndexLeadingTextFontStyleEditor;
		ZenlaNia.Controls.TextEditor mainIndexFillMinimumLengthWithEditor;
		ZenlaNia.Controls.Label mainIndexLeadingTextDisplayLabel;
		ZenlaNia.Controls.TextEditor mainIndexTrailingTextFontStyleEditor;
		ZenlaNia.Controls.Label mainIndexSegregatingTextLabel;
		ZenlaNia.Controls.TextEditor mainIndexNumberFontStyleEditor;
		ZenlaNia.Controls.Label mainIndexTrailingTextLabel;
		ZenlaNia.Controls.Label mainIndexTrailingTextDisplayLabel;
		ZenlaNia.Controls.TextEditor mainIndexSegregatingTextEditor;
		ZenlaNia.Controls.Label mainIndexMinimumLengthLabel;
		ZenlaNia.Controls.Label mainIndexSegregatingTextDisplayLabel;
		ZenlaNia.Controls.Label mainIndexFillMinimumLengthWithLabel;
		ZenlaNia.Controls.Label mainIndexNumberFontStyleLabel;
		System.Windows.Forms.Panel bibliographyTabReferenceNumbersCompositeCitationsPanel;
		/// <summary>
		/// Checked when either of the two merge flags of the in-text rule set is set, so it
		/// summarises the pair of option boxes beneath it.
		/// </summary>
		ZenlaNia.Controls.CheckBox mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox;
		ZenlaNia.Controls.CheckBox optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox;
		ZenlaNia.Controls.CheckBox optionMergeAllReferencesFromMultipleCitationsCheckBox;
		ZenlaNia.Controls.Label optionMergeAllReferencesFromMultipleCitationsLabel;
		ZenlaNia.Controls.Label optionMergeNonRecurringReferencesFromMultipleCitationsLabel;
		ZenlaNia.Controls.Label mergeReferencesFromMultipleCitationsInCompositeCitationLabel;
		ZenlaNia.Controls.TextEditor subIndexLeadingTextEditor;
		ZenlaNia.Controls.TextEditor subIndexTrailingTextFontStyleEditor;
		ZenlaNia.Controls.Label subIndexLeadingTextLabel;
		ZenlaNia.Controls.Label subIndexTrailingTextLabel;
		ZenlaNia.Controls.TextEditor subIndexLeadingTextFontStyleEditor;
		ZenlaNia.Controls.TextEditor subIndexTrailingTextEditor;
		ZenlaNia.Controls.CheckBox subIndexHasRepeatedMainIndexCheckBox;
		ZenlaNia.Controls.TextEditor subIndexNumeralFontStyleEditor;
		ZenlaNia.Controls.TextEditor subIndexRepeatedMainIndexFontStyleEditor;
		ZenlaNia.Controls.TextEditor subIndexNumeralSystemEditor;
		ZenlaNia.Controls.Label subIndexTextAfterRepeatedMainIndexLabel;
		ZenlaNia.Controls.Label subIndexNumeralTypeLabel;
		ZenlaNia.Controls.TextEditor subIndexTextAfterRepeatedMainIndexEditor;
		ZenlaNia.Controls.TextEditor subIndexTextAfterRepeatedMainIndexFontStyleEditor;
		/// <summary>
		/// Its Height is either 0 or 45: collapsed while the additional template options box is
		/// checked, 45 while it is not. UpdateUICore and the check box handler both apply this same
		/// mapping.
		/// </summary>
		System.Windows.Forms.Panel showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel;
		System.Windows.Forms.TableLayoutPanel ambiguousReferencesTableLayoutPanel;
		ZenlaNia.Controls.CheckBox showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox;
		ZenlaNia.Controls.Label modifiedByOnLabel;
		ZenlaNia.Controls.Label createdByOnLabel;
		ZenlaNia.Controls.TextEditor modifiedByOnEditor;
		ZenlaNia.Controls.TextEditor createdByOnEditor;
		ZenlaNia.Controls.TextEditor uptodateSchemaVersionEditor;
		ZenlaNia.Controls.Label uptodateSchemaVersionLabel;
		ZenlaNia.Controls.TextEditor keywordsEditor;
		ZenlaNia.Controls.Label abbreviationsLabel;
		ZenlaNia.Controls.TextEditor abbreviationsEditor;
		ZenlaNia.Controls.Label currentCitaviVersionLabel;
		ZenlaNia.Controls.TextEditor currentCitaviVersionEditor;
		ZenlaNia.Controls.Label keywordsLabel;
		/// <summary>
		/// Checked only for a built-in style that also has a non-null CreatedBy; a built-in style
		/// with no creator shows it cleared.
		/// </summary>
		ZenlaNia.Controls.CheckBox builtInCheckBox;
		ZenlaNia.Controls.Label basedOnStyleNameLabel;
		ZenlaNia.Controls.TextEditor basedOnStyleNameEditor;
		ZenlaNia.Controls.Label fileLabel;
		ZenlaNia.Controls.TextEditor contentVersionEditor;
		ZenlaNia.Controls.NumericEditor mainIndexMinimumLengthEditor;
		ZenlaNia.Controls.TextEditor mainIndexNumberNumeralSystemEditor;
		ZenlaNia.Controls.Label subIndexTextAfterRepeatedMainIndexDisplayLabel;
		ZenlaNia.Controls.Label subIndexTrailingTextDisplayLabel;
		ZenlaNia.Controls.Label subIndexLeadingTextDisplayLabel;
		/// <summary>
		/// Shows the bibliography separator text in the font its font style names, via
		/// GetFontFromMarkup. The footnote and in-text separator display labels are filled the same
		/// way from their own rule sets.
		/// </summary>
		ZenlaNia.Controls.Label multipleEntrySeparatorDisplayLabel;
		ZenlaNia.Controls.TextEditor multipleEntrySeparatorEditor;
		ZenlaNia.Controls.TextEditor multipleEntrySeparatorFontStyleEditor;
		ZenlaNia.Controls.CheckBox multipleEntrySeparatorReplacesFinalCharacterCheckBox;
		System.Windows.Forms.TableLayoutPanel multipleCitationsTableLayoutPanel;
		System.Windows.Forms.Panel footnotesMultipleEntryPanel;
		ZenlaNia.Controls.TextEditor footnotesMultipleEntrySeparatorFontStyleEditor;
		ZenlaNia.Controls.Label footnotesMultipleEntrySeparatorDisplayLabel;
		ZenlaNia.Controls.Label footnotesMultipleEntrySeparatorLabel;
		ZenlaNia.Controls.GroupBox footnotesMultipleEntryConsecutiveAuthorsGroupBox;
		ZenlaNia.Controls.TextEditor footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor;
		ZenlaNia.Controls.Label footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel;
		ZenlaNia.Controls.CheckBox footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox;
		ZenlaNia.Controls.Label footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel;
		ZenlaNia.Controls.TextEditor footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor;
		ZenlaNia.Controls.TextEditor footnotesMultipleEntrySeparatorEditor;
		ZenlaNia.Controls.GroupBox footnotesMultipleEntrySortGroupBox;
		ZenlaNia.Controls.RadioButton footnoteSortOptionIndexInBibliographyRadioButton;
		ZenlaNia.Controls.Tree footnotesMultipleEntrySortTree;
		ZenlaNia.Controls.Button footnotesMultipleEntryCustomizeSortButton;
		ZenlaNia.Controls.RadioButton footnoteSortOptionCustomRadioButton;
		ZenlaNia.Controls.RadioButton footnoteSortOptionOrderOfAppearanceRadioButton;
		ZenlaNia.Controls.RadioButton footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton;
		ZenlaNia.Controls.CheckBox footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox;
		ZenlaNia.Controls.Label multipleReferencesTitleLabel;
		ZenlaNia.Controls.CheckBox inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox;
		System.Windows.Forms.Panel footnotesMultipleEntryLinePanel;
		ZenlaNia.Controls.Label footnotesMultipleEntryTitleLabel;
		System.Windows.Forms.Panel inTextCitationsMultipleEntryLinePanel;
		ZenlaNia.Controls.Label inTextCitationsMultipleEntryTitleLabel;
		System.Windows.Forms.Panel inTextCitationsMultipleEntrySeparatorPanel;
		ZenlaNia.Controls.TextEditor inTextCitationsMultipleEntrySeparatorFontStyleEditor;
		ZenlaNia.Controls.Label inTextCitationsMultipleEntrySeparatorDisplayLabel;
		ZenlaNia.Controls.Label inTextCitationsMultipleEntrySeparatorLabel;
		ZenlaNia.Controls.TextEditor inTextCitationsMultipleEntrySeparatorEditor;
		ZenlaNia.Controls.GroupBox inTextCitationsMultipleEntryConsecutiveAuthorsGroupBox;
		ZenlaNia.Controls.Label inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel;
		ZenlaNia.Controls.TextEditor inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor;
		ZenlaNia.Controls.Label inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorLabel;
		ZenlaNia.Controls.CheckBox inTextCitationsMultipleEntryConsecutiveAuthorsOmitNameCheckBox;
		ZenlaNia.Controls.TextEditor inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorEditor;
		ZenlaNia.Controls.GroupBox inTextCitationsMultipleEntrySortGroupBox;
		ZenlaNia.Controls.RadioButton inTextSortOptionIndexInBibliographyRadioButton;
		ZenlaNia.Controls.Tree inTextCitationsMultipleEntrySortTree;
		ZenlaNia.Controls.RadioButton inTextSortOptionCustomRadioButton;
		ZenlaNia.Controls.Button inTextCitationsMultipleEntryCustomizeSortButton;
		ZenlaNia.Controls.RadioButton inTextSortOptionOrderOfAppearanceRadioButton;
		ZenlaNia.Controls.RadioButton inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton;
		ZenlaNia.Controls.Label indexNumberDefinitionInTextLabel;
		ZenlaNia.Controls.Label rangifyIndexNumbersDisclaimerLabel;
		System.Windows.Forms.Panel showMainIndexNumbersOptionsPanel;
		ZenlaNia.Controls.Label showMainIndexNumbersOptionsLabel;
		ZenlaNia.Controls.TextEditor showMainIndexNumbersOptionsEditor;
		System.Windows.Forms.Panel rangifySubIndexNumbersInMultipleCitationPanel;
		ZenlaNia.Controls.NumericEditor rangifySubIndexNumbersMinConsecutiveNumbersEditor;
		ZenlaNia.Controls.TextEditor rangifySubIndexNumbersRangeCharactersFontStyleEditor;
		ZenlaNia.Controls.CheckBox rangifySubIndexNumbersInMultipleCitationCheckBox;
		ZenlaNia.Controls.TextEditor rangifySubIndexNumbersRangeCharactersEditor;
		ZenlaNia.Controls.Label rangifySubIndexNunbersRangeCharactersLabel;
		ZenlaNia.Controls.Label rangifySubIndexNumbersExampleLabel;
		ZenlaNia.Controls.Label rangifySubIndexNumbersMinConsecutiveNumbersLabel;
		System.Windows.Forms.Panel subIndexNumbersInMultipleCitationsSeparatorPanel;
		ZenlaNia.Controls.TextEditor multipleEntrySubIndexSeparatorFontStyleEditor;
		ZenlaNia.Controls.Label inTextMultipleCitationsSubIndexSeparatorLabel;
		ZenlaNia.Controls.TextEditor multipleEntrySubIndexSeparatorEditor;
		System.Windows.Forms.Panel rangifyMainIndexNumbersInMultipleCitationPanel;
		ZenlaNia.Controls.NumericEditor rangifyMainIndexNumbersMinConsecutiveNumbersEditor;
		ZenlaNia.Controls.TextEditor rangifyMainIndexNumbersRangeCharactersFontStyleEditor;
		ZenlaNia.Controls.CheckBox rangifyMainIndexNumbersInMultipleCitationCheckBox;
		ZenlaNia.Controls.TextEditor rangifyMainIndexNumbersRangeCharactersEditor;
		ZenlaNia.Controls.Label rangifyMainIndexNunbersRangeCharactersLabel;
		ZenlaNia.Controls.Label rangifyMainIndexNumbersMinConsecutiveNumbersLabel;
		ZenlaNia.Controls.Label rangifyMainIndexNumbersExampleLabel;
		System.Windows.Forms.Panel mainIndexNumbersInMultipleCitationsSeparatorPanel;
		ZenlaNia.Controls.TextEditor multipleEntryMainIndexSeparatorFontStyleEditor;
		ZenlaNia.Controls.Label inTextMultipleCitationsMainIndexSeparatorLabel;
		ZenlaNia.Controls.TextEditor multipleEntryMainIndexSeparatorEditor;
		System.Windows.Forms.Panel subIndexNumbersInMultipleCitationsPanel;
		ZenlaNia.Controls.Label subIndexNumbersInMultipleCitationsLabel;
		System.Windows.Forms.Panel mainIndexNumbersInMultipleCitationsPanel;
		ZenlaNia.Controls.Label mainIndexNumbersInMultipleCitationsLabel;
		ZenlaNia.Controls.Label rangifySubIndexNumbersRangeCharactersDisplayLabel;
		ZenlaNia.Controls.Label multipleEntrySubIndexSeparatorDisplayLabel;
		ZenlaNia.Controls.Label rangifyMainIndexNumbersRangeCharactersDisplayLabel;
		ZenlaNia.Controls.Label multipleEntryMainIndexSeparatorDisplayLabel;
		ZenlaNia.Controls.CheckBox suppressSubIndexNumbersOnFullRangeCheckBox;
		System.Windows.Forms.Panel multipleReferencesIndexNumbersMiscellaneousPanel;
		ZenlaNia.Controls.Label multipleReferencesIndexNumbersMiscellaneousLabel;
		ZenlaNia.Controls.GroupBox compositeCitationSeparatingTextGroupBox;
		ZenlaNia.Controls.GroupBox formatSubIndexAsFollowsGroupBox;
		ZenlaNia.Controls.Label finalCharacterDisplayLabel;
		ZenlaNia.Controls.GroupBox compositeCitationSortingGroupBox;
		ZenlaNia.Controls.Button compositeCitationCustomizeSortMacroButton;
		ZenlaNia.Controls.RadioButton compositeCitationSortOptionCustomSortMacroRadioButton;
		ZenlaNia.Controls.RadioButton compositeCitationSortOptionCustomRadioButton;
		ZenlaNia.Controls.Button compositeCitationCustomizeSortButton;
		ZenlaNia.Controls.Tree compositeCitationSortTree;
		ZenlaNia.Controls.RadioButton compositeCitationSortOptionAuthorYearAscendingTitleRadioButton;
		ZenlaNia.Controls.RadioButton compositeCitationSortOptionOrderOfAppearanceRadioButton;
		ZenlaNia.Controls.Button footnotesMultipleEntryCustomizeSortMacroButton;
		ZenlaNia.Controls.RadioButton footnoteSortOptionCustomSortMacroRadioButton;
		ZenlaNia.Controls.Button inTextCitationsMultipleEntryCustomizeSortMacroButton;
		ZenlaNia.Controls.RadioButton inTextSortOptionCustomSortMacroRadioButton;
		ZenlaNia.Controls.Label citationStyleMasterIdLabel;
		ZenlaNia.Controls.TextEditor masterIdEditor;
		/// <summary>
		/// Checked when the style has a master id, which marks it as derived from another style.
		/// </summary>
		ZenlaNia.Controls.CheckBox derivedCheckBox;
		ZenlaNia.Controls.RadioButton bibliographySortOptionAPARadioButton;
		ZenlaNia.Controls.RadioButton bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton;
		ZenlaNia.Controls.RadioButton bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton;
		ZenlaNia.Controls.RadioButton bibliographySortOptionAuthorYearDescendingTitleRadioButton;
		ZenlaNia.Controls.RadioButton compositeCitationSortOptionFirstAuthorYearDescendingTitleRadioButton;
		ZenlaNia.Controls.RadioButton compositeCitationSortOptionFirstAuthorYearAscendingTitleRadioButton;
		ZenlaNia.Controls.RadioButton compositeCitationSortOptionAuthorYearDescendingTitleRadioButton;
		ZenlaNia.Controls.RadioButton inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton;
		ZenlaNia.Controls.RadioButton inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton;
		ZenlaNia.Controls.RadioButton inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton;
		ZenlaNia.Controls.RadioButton footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton;
		ZenlaNia.Controls.RadioButton footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton;
		ZenlaNia.Controls.RadioButton footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton;
		ZenlaNia.Controls.Label standardSuffixFootnoteQuickReferenceLabel;
		ZenlaNia.Controls.TextEditor standardSuffixFootnoteQuickReferenceEditor;
		ZenlaNia.Controls.Label standardPrefixFootnoteQuickReferenceLabel;
		ZenlaNia.Controls.TextEditor standardPrefixFootnoteQuickReferenceEditor;
		ZenlaNia.Controls.Label standardSuffixInTextQuickReferenceLabel;
		ZenlaNia.Controls.TextEditor standardSuffixInTextQuickReferenceEditor;
		ZenlaNia.Controls.Label standardPrefixInTextQuickReferenceLabel;
		ZenlaNia.Controls.TextEditor standardPrefixInTextQuickReferenceEditor;
		ZenlaNia.Controls.Button compositeCitationCustomizeSortMacroBackOfficeButton;
		ZenlaNia.Controls.Button bibliographyCustomizeSortMacroBackOfficeButton;
		ZenlaNia.Controls.CheckBox autoDotAfterReferencesAtEndOfFootnotesCheckBox;

		#endregion

		#region Constructors

		/// <summary>
		/// Builds the controls, then marks the dialog as initializing so the first OnShown fills
		/// it. No style value is read here; every control keeps what InitializeComponent gave it
		/// until UpdateUICore runs with a style.
		/// </summary>
		public CitationStyleSettingsDialog() : base()
		{
			InitializeComponent();
			_initializing = true;

			redrawPanel.Visible=false;
		}

		#endregion

		#region Methods

		#region Overrides

		#endregion

		#region Protected

		/// <summary>
		/// Runs the base first, then, on the first show only, fills the controls, reveals the
		/// navigation panels and selects the tab named by _initialTabPage.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if(_initializing)
			{
				// The handle exists once the form is shown, so this call fills the controls rather
				// than only toggling the events flag.
				UpdateUICore();

				// The navigation panels appear only after the controls hold the style's values.
				navigationPanel.Visible=true;
				navigationInnerLinePanel.Visible=true;

				// Select initial tabpage
				switch(_initialTabPage)
				{
					// A tab value without a case here selects no tab and moves no marker; the
					// panels are still shown and _initializing is still cleared.
					case CitationStyleSettingsDialogTab.Classification:
						// Classification only moves the marker's Left: its width stays as laid out
						// and the button's check state is left untouched.
						navigationInnerLinePanel.Left=classificationNavigationButton.Left;
						mainTabControl.SelectedTab=classificationTabPageControl.Tab;
						break;
					case CitationStyleSettingsDialogTab.Bibliography:
						// Every other start tab first checks its navigation button and fits the
						// marker under it, then selects the matching tab page.
						MakeNavigationButtonContentVisible(bibliographyNavigationButton);
						mainTabControl.SelectedTab=bibliographyTabPageControl.Tab;
						break;
					case CitationStyleSettingsDialogTab.MultipleReferences:
						MakeNavigationButtonContentVisible(multipleReferencesNavigationButton);
						mainTabControl.SelectedTab=multipleCitationsTabPageControl.Tab;
						break;
					case CitationStyleSettingsDialogTab.AmbiguousReferences:
						MakeNavigationButtonContentVisible(ambiguousReferencesNavigationButton);
						mainTabControl.SelectedTab=ambiguousReferencesTabPageControl.Tab;
						break;
					case CitationStyleSettingsDialogTab.Replacements:
						MakeNavigationButtonContentVisible(replacementsNavigationButton);
						mainTabControl.SelectedTab=replacementsTabPageControl.Tab;
						break;
				}
			}

			// Cleared whether or not the filling ran, so a later show does nothing here beyond the
			// base.
			_initializing=false;
		}

		/// <summary>
		/// Copies the style's values into the controls section by section, after the base has run.
		/// The events flag is held for the whole copy, so the check box handler returns early while
		/// values load. With no handle, nothing is filled and only the flag is toggled. With a
		/// handle but no style, the concentration area tree is still emptied and the limits of two
		/// numeric editors are still set.
		/// </summary>
		protected override void UpdateUICore()
		{
			base.UpdateUICore();

			_eventsSuspended = true;

			// Nothing is filled until the form's handle exists. Before that only the events
			// flag is toggled.
			if(IsHandleCreated)
			{
				// Emptied first, so a second fill does not add the areas again; this happens even
				// when no style is set.
				concentrationAreaTree.ClearChildren();
				// Both limits are in place before SpacingAfter and the hanging indentation are
				// written further down.
				hangingIndentationEditor.Maximum=1000;
				spacingAfterEditor.Maximum=1000;

				if(_citationStyle!=null)
				{
					// Without a style (the constructor gives it) every control stays as it was.
					{
						// The style's Name is shown both here and in the internal name editor of
						// the technical section.
						titleLabel.Text=_citationStyle.Name;

						#region General

						// classification
						citationSystemEditor.Text=_citationStyle.CitationSystem.ToString();
						// System and culture are shown as their enum texts, read-only style
						// information rather than choices.
						cultureEditor.Text=_citationStyle.Culture.ToString();
						// Zero means no area, and no node is added. Otherwise each comma-separated
						// part of the enum's text becomes one trimmed node: a text of "X, Y" gives
						// the two nodes "X" and "Y".
						if(_citationStyle.ConcentrationArea!=0)
						{
							foreach(string area in _citationStyle.ConcentrationArea.ToString().Split(','))
							{
								concentrationAreaTree.Nodes.Add(area.Trim());
							}
						}

						// technical information
						lastSavedWithCitaviVersionEditor.Text=_citationStyle.CitaviVersion.ToStringSafe();
						idEditor.Text=_citationStyle.Id.ToString();
						// The version the style was saved with and the current schema version sit
						// side by side, taken from SavedSchemaVersion and SchemaVersion
						// respectively.
						savedSchemaVersionEditor.Text=_citationStyle.SavedSchemaVersion.ToStringSafe();
						contentVersionEditor.Text=_citationStyle.ContentVersion.ToString();
						uptodateSchemaVersionEditor.Text=_citationStyle.SchemaVersion.ToStringSafe();

						internalNameEditor.Text=_citationStyle.Name;
						filePathEditor.Text=_citationStyle.FileName;
						
						// detailled technical info
						masterIdEditor.Text = _citationStyle.MasterId.ToString();
						// A style counts as derived when MasterId has a value. Without one, the
						// box is cleared and the editor above shows empty text, since ToString on
						// an empty Nullable returns an empty string.
						derivedCheckBox.Checked = _citationStyle.MasterId.HasValue;
						// The creator text depends on CreatedBy and BuiltIn together. A user style
						// shows the helper's text. A built-in style shows "-" when the creator is
						// blank or whitespace, and the helper's text otherwise. With no CreatedBy
						// at all, the built-in box is cleared even for a built-in style, and the
						// helper gets null.
						if(_citationStyle.CreatedBy!=null)
						{
							var author = _citationStyle.CreatedBy;
							switch(_citationStyle.BuiltIn)
							{
								case false:
									builtInCheckBox.Checked = false;
									createdByOnEditor.Text = GetCreationOrModificationText(author, _citationStyle.CreatedOn);
									break;
								case true:
									builtInCheckBox.Checked = true;
									if(string.IsNullOrWhiteSpace(author))
									{
										createdByOnEditor.Text = "-";
									}
									else
									{
										createdByOnEditor.Text = GetCreationOrModificationText(author, _citationStyle.CreatedOn);
									}
									break;
							}
						}
						else
						{
							builtInCheckBox.Checked = false;
							createdByOnEditor.Text = GetCreationOrModificationText(null, _citationStyle.CreatedOn);
						}

						// A built-in style with a modifier always shows "-", and a user style
						// shows the helper's text. A null modifier passes null to the helper
						// whatever BuiltIn says.
						if(_citationStyle.ModifiedBy!=null)
						{
							var modifier = _citationStyle.ModifiedBy;
							switch(_citationStyle.BuiltIn)
							{
								case false:
									modifiedByOnEditor.Text = GetCreationOrModificationText(modifier, _citationStyle.ModifiedOn);
									break;
								case true:
									modifiedByOnEditor.Text = "-";
									break;
							}
						}
						else
						{
							modifiedByOnEditor.Text = GetCreationOrModificationText(null, _citationStyle.ModifiedOn);
						}

						// Missing keywords and abbreviations show the NA resource string rather
						// than an empty box.
						keywordsEditor.Text = _citationStyle.Keywords ?? Resources.Strings.NA;

						abbreviationsEditor.Text = _citationStyle.Abbreviations ?? Resources.Strings.NA;

						// Replaces the file name written in the technical section above, so a null
						// FileName ends up displayed as NA.
						filePathEditor.Text=_citationStyle.FileName ?? Resources.Strings.NA;

						#endregion

						#region Bibliography

						// original
						suppressBibliographyCheckBox.Checked=!_citationStyle.BibliographyRuleSet.SuppressBibliography;
						// The heading box is checked only for a non-empty heading; a null heading
						// gives an empty editor, and an empty one leaves the box unchecked.
						insertBibliographyHeadingCheckBox.Checked=!string.IsNullOrEmpty(_citationStyle.BibliographyRuleSet.BibliographyHeading);
						bibliographyHeadingEditor.Text=_citationStyle.BibliographyRuleSet.BibliographyHeading??string.Empty;
						spacingAfterEditor.Value=_citationStyle.BibliographyRuleSet.SpacingAfter;

						// general
						if(_citationStyle.AmbiguityResolvingShowAdditionalTemplateOptions)
						{
							// Additional template options shown: the option panel collapses to
							// zero height.
							showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel.Height=0;
							// The handler is detached around the Checked change and attached
							// again, so it does not run for this load. Removing with a new
							// delegate works because delegates compare by target and method. The
							// pair leaves one subscription when there was zero or one before.
							showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.CheckedChanged-=new EventHandler(showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox_CheckedChanged);
							showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.Checked=true;
							showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.CheckedChanged+=new EventHandler(showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox_CheckedChanged);
						}
						else
						{
							// Options hidden: the panel gets its 45-pixel height, the same value
							// the handler uses for an unchecked box.
							showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel.Height=45;
							showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.CheckedChanged-=new EventHandler(showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox_CheckedChanged);
							showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.Checked=false;
							showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.CheckedChanged+=new EventHandler(showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox_CheckedChanged);
						}

						// This footnote rule-set flag is loaded together with the bibliography
						// settings.
						autoDotAfterReferencesAtEndOfFootnotesCheckBox.Checked= _citationStyle.FootnoteRuleSet.AutoDotAfterReferencesAtEndOfFootnotes;

						// sort format
						bibliographySortOptionOrderOfAppearanceRadioButton.Checked=false;
						// Every bibliography sort button is cleared before one is checked, so a
						// button from an earlier fill never stays checked next to the new one.
						bibliographySortOptionAuthorYearAscendingTitleRadioButton.Checked=false;
						bibliographySortOptionAuthorYearDescendingTitleRadioButton.Checked=false;
						bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.Checked=false;
						bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.Checked=false;
						bibliographySortOptionAPARadioButton.Checked=false;


						// The two custom buttons are only cleared: no case below checks them. A
						// sort option without a case therefore shows order of appearance.
						bibliographySortOptionCustomRadioButton.Checked=false;
						bibliographySortOptionCustomSortMacroRadioButton.Checked=false;

						// Example: FirstAuthorOnlyThenYearDescendingThenTitle checks only the
						// first-author descending button, and APA checks only the APA button.
						switch(_citationStyle.BibliographyRuleSet.SortOption)
						{
							case CitationStyleSortOption.OrderOfAppearance:
								bibliographySortOptionOrderOfAppearanceRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.AuthorThenYearAscendingThenTitle:
								bibliographySortOptionAuthorYearAscendingTitleRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.AuthorThenYearDescendingThenTitle:
								bibliographySortOptionAuthorYearDescendingTitleRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle:
								bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle:
								bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton.Checked=true;
								break;
							case CitationStyleSortOption.APA:
								bibliographySortOptionAPARadioButton.Checked=true;
								break;
							default:

								{
									// Sort option is unknown
									bibliographySortOptionOrderOfAppearanceRadioButton.Checked = true;
								}

								break;
						}

						// Hides the list format button whenever it is visible and gives it the
						// sort button's height.
						if(customizeListFormatButton.Visible)
						{
							customizeListFormatButton.Visible = false;
							customizeListFormatButton.Height  = bibliographyCustomizeSortButton.Height;
						}

						// While the sort button is visible, the list format button is hidden again
						// and takes that button's height.
						if(bibliographyCustomizeSortButton.Visible)
						{
							customizeListFormatButton.Visible = false;
							customizeListFormatButton.Height  = bibliographyCustomizeSortButton.Height;

						}

						// list format
						switch(_citationStyle.BibliographyRuleSet.ListFormat)
						{
							// Unlike the sort buttons, the list format buttons are not cleared
							// first; a format without a case checks none of them and leaves them
							// as they were.
							case CitationStyleListFormat.None:
								listFormatNoneRadioButton.Checked=true;
								break;
							case CitationStyleListFormat.OrderedList:
								listFormatOrderedListRadioButton.Checked=true;
								break;
							case CitationStyleListFormat.UnorderedList:
								listFormatUnorderedListRadioButton.Checked=true;
								break;
						}

						if(customizeListFormatButton.Visible)
						{
							customizeListFormatButton.Visible = false;
							customizeListFormatButton.Height  = hangingIndentationEditor.Height;
						}

						// The style's hanging indentation is written in twips through TwipsValue,
						// not through Value.
						hangingIndentationEditor.TwipsValue=_citationStyle.BibliographyRuleSet.HangingIndentation;

						#endregion

						#region Index Numbers

						// Each text setting feeds both an editor and a display label. The main
						// index labels keep their own font, while the separator and sub-index
						// labels below get the font their font style names.
						mainIndexLeadingTextDisplayLabel.Text =_citationStyle.BibliographyRuleSet.MainIndexLeadingText;
						mainIndexLeadingTextEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexLeadingText;
						// Font styles are shown as the enum's text in their own editors, for
						// example the text of a combined Bold and Italic value.
						mainIndexLeadingTextFontStyleEditor.Text=_citationStyle.BibliographyRuleSet.MainIndexLeadingTextFontStyle.ToString();

						mainIndexMinimumLengthEditor.Value=0;
						mainIndexMinimumLengthEditor.Value= _citationStyle.BibliographyRuleSet.MainIndexMinimumLength;
						mainIndexFillMinimumLengthWithEditor.Text=_citationStyle.BibliographyRuleSet.MainIndexFillMinimumLengthWith.ToString();

						// Numeral system and font style of the main index number are both shown as
						// enum texts.
						mainIndexNumberNumeralSystemEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexNumeralSystem.ToString();
						mainIndexNumberFontStyleEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexFontStyle.ToString();

						mainIndexSegregatingTextDisplayLabel.Text =_citationStyle.BibliographyRuleSet.MainIndexSegregatingText;
						mainIndexSegregatingTextEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexSegregatingText;

						mainIndexTrailingTextDisplayLabel.Text =_citationStyle.BibliographyRuleSet.MainIndexTrailingText;
						mainIndexTrailingTextEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexTrailingText;
						mainIndexTrailingTextFontStyleEditor.Text=_citationStyle.BibliographyRuleSet.MainIndexTrailingTextFontStyle.ToString();

						// Index separator for such situations like "1-2, 4-5" or in the footnotes "C.S. Lewis 1990a; 1990b; 1990c; 2001a; 2001b; 2001c"
						multipleEntrySeparatorEditor.TextBox.TextAlign=HorizontalAlignment.Center;
						// The separator editor is centred and its text box set to 113 wide; the
						// footnote and in-text separators below get the same layout.
						multipleEntrySeparatorEditor.Text=_citationStyle.BibliographyRuleSet.MultipleEntrySeparator;
						multipleEntrySeparatorEditor.TextBox.Width=113;
						multipleEntrySeparatorFontStyleEditor.Text=_citationStyle.BibliographyRuleSet.MultipleEntrySeparatorFontStyle.ToString();
						multipleEntrySeparatorFontStyleEditor.TextBox.TextAlign=HorizontalAlignment.Center;
						multipleEntrySeparatorDisplayLabel.Text=_citationStyle.BibliographyRuleSet.MultipleEntrySeparator;
						// GetFontFromMarkup turns the font style text into the label's font, so a
						// separator styled "Bold" appears in bold in its display label.
						multipleEntrySeparatorDisplayLabel.Font=GetFontFromMarkup(_citationStyle.BibliographyRuleSet.MultipleEntrySeparatorFontStyle.ToString());

						// The final character goes into its editor and its display label as plain
						// text, with no font style applied to the label.
						multipleEntrySeparatorReplacesFinalCharacterCheckBox.Checked=_citationStyle.BibliographyRuleSet.MultipleEntrySeparatorReplacesFinalCharacter;
						finalCharacterEditor.Text=_citationStyle.BibliographyRuleSet.FinalCharacter;
						finalCharacterDisplayLabel.Text=_citationStyle.BibliographyRuleSet.FinalCharacter;

						// Footnotes and in-text citations each have their own separator and font
						// style, read from FootnoteRuleSet and InTextCitationRuleSet but laid out
						// like the bibliography separator.
						footnotesMultipleEntrySeparatorEditor.TextBox.TextAlign=HorizontalAlignment.Center;
						footnotesMultipleEntrySeparatorEditor.Text=_citationStyle.FootnoteRuleSet.MultipleEntrySeparator;
						footnotesMultipleEntrySeparatorEditor.TextBox.Width=113;
						footnotesMultipleEntrySeparatorFontStyleEditor.Text=_citationStyle.FootnoteRuleSet.MultipleEntrySeparatorFontStyle.ToString();
						footnotesMultipleEntrySeparatorFontStyleEditor.TextBox.TextAlign=HorizontalAlignment.Center;
						footnotesMultipleEntrySeparatorDisplayLabel.Text=_citationStyle.FootnoteRuleSet.MultipleEntrySeparator;
						footnotesMultipleEntrySeparatorDisplayLabel.Font=GetFontFromMarkup(_citationStyle.FootnoteRuleSet.MultipleEntrySeparatorFontStyle.ToString());						

						inTextCitationsMultipleEntrySeparatorEditor.TextBox.TextAlign=HorizontalAlignment.Center;
						inTextCitationsMultipleEntrySeparatorEditor.Text=_citationStyle.InTextCitationRuleSet.MultipleEntrySeparator;
						inTextCitationsMultipleEntrySeparatorEditor.TextBox.Width=113;
						inTextCitationsMultipleEntrySeparatorFontStyleEditor.Text=_citationStyle.InTextCitationRuleSet.MultipleEntrySeparatorFontStyle.ToString();
						inTextCitationsMultipleEntrySeparatorFontStyleEditor.TextBox.TextAlign=HorizontalAlignment.Center;
						inTextCitationsMultipleEntrySeparatorDisplayLabel.Text=_citationStyle.InTextCitationRuleSet.MultipleEntrySeparator;
						inTextCitationsMultipleEntrySeparatorDisplayLabel.Font=GetFontFromMarkup(_citationStyle.InTextCitationRuleSet.MultipleEntrySeparatorFontStyle.ToString());						

						// Index separator within multiple citations
						if(_citationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparator!=null)
						{
							// Runs only for a non-null separator. When it is null, the editors,
							// display label and label font keep whatever they held before, and the
							// text boxes are neither centred nor resized.
							multipleEntryMainIndexSeparatorEditor.Text=_citationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparator.ToString();
							multipleEntryMainIndexSeparatorEditor.TextBox.Width=113;
							multipleEntryMainIndexSeparatorFontStyleEditor.Text=_citationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparatorFontStyle.ToString();
							multipleEntryMainIndexSeparatorEditor.TextBox.TextAlign=HorizontalAlignment.Center;
							multipleEntryMainIndexSeparatorFontStyleEditor.TextBox.TextAlign=HorizontalAlignment.Center;
							multipleEntryMainIndexSeparatorDisplayLabel.Text=_citationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparator.ToString();
							multipleEntryMainIndexSeparatorDisplayLabel.Font=GetFontFromMarkup(_citationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparatorFontStyle.ToString());
						}

						if(_citationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparator!=null)
						{
							// Same rule for the sub-index separator: a null one leaves its
							// controls untouched.
							multipleEntrySubIndexSeparatorEditor.Text=_citationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparator.ToString();
							multipleEntrySubIndexSeparatorEditor.TextBox.Width=113;
							multipleEntrySubIndexSeparatorFontStyleEditor.Text=_citationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparatorFontStyle.ToString();
							multipleEntrySubIndexSeparatorEditor.TextBox.TextAlign=HorizontalAlignment.Center;
							multipleEntrySubIndexSeparatorFontStyleEditor.TextBox.TextAlign=HorizontalAlignment.Center;
							multipleEntrySubIndexSeparatorDisplayLabel.Text=_citationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparator.ToString();
							multipleEntrySubIndexSeparatorDisplayLabel.Font=GetFontFromMarkup(_citationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparatorFontStyle.ToString());
						}

						// Subindex Format
						subIndexLeadingTextDisplayLabel.Text= _citationStyle.BibliographyRuleSet.SubIndexLeadingText;
						// Each sub-index display label shows its text in its own font style, so
						// the preview reads like the formatted sub-index.
						subIndexLeadingTextDisplayLabel.Font= GetFontFromMarkup(_citationStyle.BibliographyRuleSet.SubIndexLeadingTextFontStyle.ToString());
						subIndexNumeralSystemEditor.Text=_citationStyle.BibliographyRuleSet.SubIndexNumeralSystem.ToString();
						subIndexTextAfterRepeatedMainIndexDisplayLabel.Text= _citationStyle.BibliographyRuleSet.SubIndexTextAfterRepeatedMainIndex;
						subIndexTextAfterRepeatedMainIndexDisplayLabel.Font=GetFontFromMarkup(_citationStyle.BibliographyRuleSet.SubIndexTextAfterRepeatedMainIndexFontStyle.ToString());
						subIndexNumeralFontStyleEditor.Text=_citationStyle.BibliographyRuleSet.SubIndexFontStyle.ToString(); ;
						subIndexTrailingTextDisplayLabel.Text=_citationStyle.BibliographyRuleSet.SubIndexTrailingText;
						subIndexTrailingTextDisplayLabel.Font=GetFontFromMarkup(_citationStyle.BibliographyRuleSet.SubIndexTrailingTextFontStyle.ToString());

						// The editors get the same sub-index values as the labels above; the
						// numeral system and font style editors are written a second time with the
						// values they already hold.
						subIndexLeadingTextEditor.Text= _citationStyle.BibliographyRuleSet.SubIndexLeadingText;
						subIndexLeadingTextFontStyleEditor.Text= _citationStyle.BibliographyRuleSet.SubIndexLeadingTextFontStyle.ToString();
						// The repeated-main-index box and its font style both come from the
						// bibliography rule set, like the rest of the sub-index format.
						subIndexHasRepeatedMainIndexCheckBox.Checked=_citationStyle.BibliographyRuleSet.SubIndexHasRepeatedMainIndex;
						subIndexRepeatedMainIndexFontStyleEditor.Text=_citationStyle.BibliographyRuleSet.SubIndexRepeatedMainIndexFontStyle.ToString();
						subIndexNumeralSystemEditor.Text=_citationStyle.BibliographyRuleSet.SubIndexNumeralSystem.ToString();
						subIndexNumeralFontStyleEditor.Text=_citationStyle.BibliographyRuleSet.SubIndexFontStyle.ToString();
						subIndexTextAfterRepeatedMainIndexEditor.Text=_citationStyle.BibliographyRuleSet.SubIndexTextAfterRepeatedMainIndex;
						subIndexTextAfterRepeatedMainIndexFontStyleEditor.Text=_citationStyle.BibliographyRuleSet.SubIndexTextAfterRepeatedMainIndexFontStyle.ToString();
						subIndexTrailingTextEditor.Text=_citationStyle.BibliographyRuleSet.SubIndexTrailingText;
						subIndexTrailingTextFontStyleEditor.Text=_citationStyle.BibliographyRuleSet.SubIndexTrailingTextFontStyle.ToString();

						#endregion

						#region Multiple Citations

						// range index numbers in bibliography 
						rangifyMainIndexNumbersInMultipleCitationCheckBox.Checked=_citationStyle.InTextCitationRuleSet.RangifyMainIndexInMultipleCitations;
						// The minimum run length goes into its numeric editor as text produced by
						// the number's ToString.
						rangifyMainIndexNumbersMinConsecutiveNumbersEditor.Text=_citationStyle.InTextCitationRuleSet.RangifyMainIndexMinConsecutiveNumbers.ToString();
						rangifyMainIndexNumbersRangeCharactersEditor.Text=_citationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharacters;
						// The range characters get one space on each side for the display label:
						// "-" is displayed as " - ".
						rangifyMainIndexNumbersRangeCharactersDisplayLabel.Text=" " + _citationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharacters + " ";
						rangifyMainIndexNumbersRangeCharactersFontStyleEditor.Text=_citationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharactersFontStyle.ToString();
						// The example text is fixed and does not follow the style's range
						// characters or minimum run length.
						rangifyMainIndexNumbersExampleLabel.Text="1-2, 4-5";

						// The sub-index range settings mirror the main-index ones above, read from
						// their own RangifySubIndex properties of the in-text rule set.
						rangifySubIndexNumbersInMultipleCitationCheckBox.Checked=_citationStyle.InTextCitationRuleSet.RangifySubIndexInMultipleCitations;
						rangifySubIndexNumbersMinConsecutiveNumbersEditor.Text=_citationStyle.InTextCitationRuleSet.RangifySubIndexMinConsecutiveNumbers.ToString();
						rangifySubIndexNumbersRangeCharactersEditor.Text=_citationStyle.InTextCitationRuleSet.RangifySubIndexRangeCharacters;
						rangifySubIndexNumbersRangeCharactersDisplayLabel.Text=" " + _citationStyle.InTextCitationRuleSet.RangifySubIndexRangeCharacters + " ";
						rangifySubIndexNumbersRangeCharactersFontStyleEditor.Text=_citationStyle.InTextCitationRuleSet.RangifySubIndexRangeCharactersFontStyle.ToString();

						rangifySubIndexNumbersExampleLabel.Text="1a-b, 3a-c";
						// The sub-index example label is placed 16 pixels to the right of the
						// minimum-numbers label's right edge.
						rangifySubIndexNumbersExampleLabel.Left=rangifySubIndexNumbersMinConsecutiveNumbersLabel.Right+16;

						// include parent references
						autoIncludeParentReferencesCheckBox.Checked=_citationStyle.BibliographyRuleSet.AutoIncludeParentReferences;
						// Both parent-reference options come from the bibliography rule set; the
						// second is loaded whatever the first says.
						autoIncludeParentReferencesOnlyIfQuotingMultipleChildrenCheckBox.Checked=_citationStyle.BibliographyRuleSet.AutoIncludeParentReferencesOnlyIfQuotingMultipleChildren;

						// remove spaces above naming redundant index numbers of a reference in multiple citations from footnote
						optionMergeAllReferencesFromMultipleCitationsCheckBox.Checked=
							_citationStyle.InTextCitationRuleSet.MergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations;
						// The two merge options are independent flags of the in-text rule set. The
						// main merge box after them is checked when either flag is set: all false
						// and non-recurring true still checks it.
						optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Checked=
							_citationStyle.InTextCitationRuleSet.MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations;

						// merge references in multiple citations separated by final character into one reference or addres each in a separate citation
						mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Checked=_citationStyle.InTextCitationRuleSet.MergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations||_citationStyle.InTextCitationRuleSet.MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations;

						// sort options footnotes
						footnoteSortOptionIndexInBibliographyRadioButton.Checked=false;
						// The footnote sort buttons are all cleared first, as for the
						// bibliography, so exactly one is checked after the switch.
						footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.Checked=false;
						footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.Checked=false;
						footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.Checked=false;
						footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.Checked=false;
						footnoteSortOptionOrderOfAppearanceRadioButton.Checked=false;
						footnoteSortOptionCustomRadioButton.Checked=false;
						footnoteSortOptionCustomSortMacroRadioButton.Checked=false;

						// Order of appearance has no case of its own. It and any other option
						// without a case check the order of appearance button, while both custom
						// buttons stay cleared.
						switch(_citationStyle.FootnoteRuleSet.SortOption)
						{
							case CitationStyleSortOption.IndexInBibliography:
								footnoteSortOptionIndexInBibliographyRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.AuthorThenYearAscendingThenTitle:
								footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.AuthorThenYearDescendingThenTitle:
								footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle:
								footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle:
								footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton.Checked=true;
								break;

							default:
								footnoteSortOptionOrderOfAppearanceRadioButton.Checked=true;
								break;
						}

						// Omit-name flag, separator text, its display label and its font style for
						// consecutive entries by the same authors in footnotes. This display label
						// keeps its own font and does not go through GetFontFromMarkup.
						footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox.Checked=_citationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsOmitName;
						footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor.Text=_citationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsSeparator;
						footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel.Text=_citationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsSeparator;
						footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.Text=_citationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsSeparatorFontStyle.ToString();

						footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Checked=_citationStyle.FootnoteRuleSet.UseSameReferenceAsPreviousConditionsForMultipleCitations;

						// sort options in-text
						inTextSortOptionIndexInBibliographyRadioButton.Checked=false;
						// The in-text sort buttons follow the footnote pattern: all cleared, then
						// one checked by the switch.
						inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.Checked=false;
						inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.Checked=false;
						inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.Checked=false;
						inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.Checked=false;
						inTextSortOptionOrderOfAppearanceRadioButton.Checked=false;
						inTextSortOptionCustomRadioButton.Checked=false;
						inTextSortOptionCustomSortMacroRadioButton.Checked=false;

						// The first-author options check the buttons named FirstAuthorThen…; any
						// option without a case, order of appearance included, lands on the order
						// of appearance button.
						switch(_citationStyle.InTextCitationRuleSet.SortOption)
						{
							case CitationStyleSortOption.IndexInBibliography:
								inTextSortOptionIndexInBibliographyRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.AuthorThenYearAscendingThenTitle:
								inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.AuthorThenYearDescendingThenTitle:
								inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle:
								inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle:
								inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton.Checked=true;
								break;

							default:
								{
									// Sort option is unknown
									inTextSortOptionOrderOfAppearanceRadioButton.Checked=true;
								}
								break;
						}

						// The same consecutive-author settings as for footnotes, read from the
						// in-text rule set.
						inTextCitationsMultipleEntryConsecutiveAuthorsOmitNameCheckBox.Checked=_citationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsOmitName;
						inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorEditor.Text=_citationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsSeparator;
						inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel.Text=_citationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsSeparator;
						inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor.Text=_citationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsSeparatorFontStyle.ToString();

						inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox.Checked=_citationStyle.InTextCitationRuleSet.UseSameReferenceAsPreviousConditionsForMultipleCitations;

						// Compositie Citation Sort Tree
						compositeCitationSortOptionOrderOfAppearanceRadioButton.Checked=false;
						// Composite citation sorting reads the bibliography rule set's
						// CompositeCitationSortOption and has no APA case, so APA lands on order
						// of appearance here.
						compositeCitationSortOptionAuthorYearAscendingTitleRadioButton.Checked=false;
						compositeCitationSortOptionAuthorYearDescendingTitleRadioButton.Checked=false;
						compositeCitationSortOptionFirstAuthorYearAscendingTitleRadioButton.Checked=false;
						compositeCitationSortOptionFirstAuthorYearDescendingTitleRadioButton.Checked=false;

						compositeCitationSortOptionCustomRadioButton.Checked=false;
						compositeCitationSortOptionCustomSortMacroRadioButton.Checked=false;
						switch(_citationStyle.BibliographyRuleSet.CompositeCitationSortOption)
						{
							case CitationStyleSortOption.OrderOfAppearance:
								compositeCitationSortOptionOrderOfAppearanceRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.AuthorThenYearAscendingThenTitle:
								compositeCitationSortOptionAuthorYearAscendingTitleRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.AuthorThenYearDescendingThenTitle:
								compositeCitationSortOptionAuthorYearDescendingTitleRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle:
								compositeCitationSortOptionFirstAuthorYearAscendingTitleRadioButton.Checked=true;
								break;

							case CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle:
								compositeCitationSortOptionFirstAuthorYearDescendingTitleRadioButton.Checked=true;
								break;

							default:
								// Sort option is unknown
								compositeCitationSortOptionOrderOfAppearanceRadioButton.Checked=true;
								break;
						}
						#endregion

						#region Quotation Affixes

						// standard suffixes
						standardSuffixInTextIndirectQuotationEditor.Text=_citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType.GetValueOrDefault(QuotationType.IndirectQuotation)??String.Empty;
						// Each affix is looked up by quotation type, and a null result shows as an
						// empty editor; an affix missing for one type leaves only that box empty.
						standardSuffixInTextDirectQuotationEditor.Text=_citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType.GetValueOrDefault(QuotationType.DirectQuotation)??String.Empty;
						standardSuffixInTextSummaryEditor.Text=_citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType.GetValueOrDefault(QuotationType.Summary)??String.Empty;
						standardSuffixInTextCommentEditor.Text=_citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType.GetValueOrDefault(QuotationType.Comment)??String.Empty;
						standardSuffixInTextQuickReferenceEditor.Text = _citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType.GetValueOrDefault(QuotationType.QuickReference) ?? String.Empty;
						// The footnote suffixes cover the same five quotation types, read from the
						// footnote rule set.
						standardSuffixFootnoteIndirectQuotationEditor.Text=_citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType.GetValueOrDefault(QuotationType.IndirectQuotation)??String.Empty;
						standardSuffixFootnoteDirectQuotationEditor.Text=_citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType.GetValueOrDefault(QuotationType.DirectQuotation)??String.Empty;
						standardSuffixFootnoteSummaryEditor.Text=_citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType.GetValueOrDefault(QuotationType.Summary)??String.Empty;
						standardSuffixFootnoteCommentEditor.Text=_citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType.GetValueOrDefault(QuotationType.Comment)??String.Empty;
						standardSuffixFootnoteQuickReferenceEditor.Text = _citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType.GetValueOrDefault(QuotationType.QuickReference) ?? String.Empty;

						// standard prefixes
						standardPrefixInTextIndirectQuotationEditor.Text=_citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.GetValueOrDefault(QuotationType.IndirectQuotation)??String.Empty;
						// The prefixes follow the same five types, first for in-text citations and
						// then for footnotes.
						standardPrefixInTextDirectQuotationEditor.Text=_citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.GetValueOrDefault(QuotationType.DirectQuotation)??String.Empty;
						standardPrefixInTextSummaryEditor.Text=_citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.GetValueOrDefault(QuotationType.Summary)??String.Empty;
						standardPrefixInTextCommentEditor.Text=_citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.GetValueOrDefault(QuotationType.Comment)??String.Empty;
						standardPrefixInTextQuickReferenceEditor.Text = _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.GetValueOrDefault(QuotationType.QuickReference) ?? String.Empty;
						standardPrefixFootnoteIndirectQuotationEditor.Text=_citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.GetValueOrDefault(QuotationType.IndirectQuotation)??String.Empty;
						standardPrefixFootnoteDirectQuotationEditor.Text=_citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.GetValueOrDefault(QuotationType.DirectQuotation)??String.Empty;
						standardPrefixFootnoteSummaryEditor.Text=_citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.GetValueOrDefault(QuotationType.Summary)??String.Empty;
						standardPrefixFootnoteCommentEditor.Text=_citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.GetValueOrDefault(QuotationType.Comment)??String.Empty;
						standardPrefixFootnoteQuickReferenceEditor.Text = _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.GetValueOrDefault(QuotationType.QuickReference) ?? String.Empty;

						#endregion

						#region Ambiguous References

						// one list for preferences
						addPersonsUntilCitationIsUniqueCheckBox.Checked=_citationStyle.AmbiguityResolving.HasFlag(AmbiguityResolving.AddPersonsUntilCitationIsUnique);
						// Each box reflects one flag of AmbiguityResolving on its own, so several
						// can be checked at once. A value combining AddLetterAfterYear and
						// AddFirstNames checks those two boxes and leaves the persons box cleared.
						addLetterAfterYearCheckBox.Checked=_citationStyle.AmbiguityResolving.HasFlag(AmbiguityResolving.AddLetterAfterYear);
						addFirstNamesCheckBox.Checked=_citationStyle.AmbiguityResolving.HasFlag(AmbiguityResolving.AddFirstNames);

						// and one template for each type on additional information!
						// first names
						ambiguityResolvingAddFirstNamesFirstNameFormatEditor.Text=_citationStyle.AmbiguityResolvingAddFirstNamesFirstNameFormat.ToString();
						// Each first-name setting is shown in its own editor as the text of its
						// enum value.
						ambiguityResolvingAddFirstNamesPersonNameOrderEditor.Text=_citationStyle.AmbiguityResolvingAddFirstNamesNameOrder.ToString();
						ambiguityResolvingAddFirstNamesMiddleNameFormatEditor.Text=_citationStyle.AmbiguityResolvingAddFirstNamesMiddleNameFormat.ToString();
						ambiguityResolvingAddFirstNamesMiddleNameUsageEditor.Text=_citationStyle.AmbiguityResolvingAddFirstNamesMiddleNameUsage.ToString();
						ambiguityResolvingAddFirstNamesFontStyleEditor.Text=_citationStyle.AmbiguityResolvingAddFirstNamesFontStyle.ToString();

						// identifying letter
						appendIdentifyingLetterToEditor.Text=_citationStyle.AppendIdentifyingLetterTo.ToString();

						#endregion

						#region Replacements for Ellipsis and "etc."

						// The help context text is loaded here alongside the replacement settings.
						helpContextEditor.Text=_citationStyle.HelpContext;

						// Parsed only when no collection exists yet, using the dialog's UICulture;
						// every later fill reuses that same collection.
						if(_replacementProxies==null)
							_replacementProxies=ReplacementProxyCollection.Parse(_citationStyle.Replacements, UICulture);

						autoFirstLetterCapitalizationEditor.Text=_citationStyle.AutoFirstLetterCapitalization.ToString();

						// Each built-in replacement box is checked when Find returns a proxy for
						// it and cleared when Find returns null. A replacement absent from the
						// parsed collection therefore shows unchecked.
						ellipsisDotByEllipsisCheckBox.Checked=_replacementProxies.Find(ReplacementProxy.BuiltInReplacement.EllipsisDotByEllipsis)!=null;
						threeDotsByEllipsisCheckBox.Checked=_replacementProxies.Find(ReplacementProxy.BuiltInReplacement.ThreeDotsByEllipsis)!=null;
						manyDotsByDotCheckBox.Checked=_replacementProxies.Find(ReplacementProxy.BuiltInReplacement.ManyDotsByDot)!=null;
						manySpacesBySpaceCheckBox.Checked=_replacementProxies.Find(ReplacementProxy.BuiltInReplacement.ManySpacesBySpace)!=null;
						emptyParenthesesCheckBox.Checked=_replacementProxies.Find(ReplacementProxy.BuiltInReplacement.EmptyParentheses)!=null;
						emptyBracketsCheckBox.Checked=_replacementProxies.Find(ReplacementProxy.BuiltInReplacement.EmptyBrackets)!=null;
						exlamationMarkDotByExclamationMarkCheckBox.Checked=_replacementProxies.Find(ReplacementProxy.BuiltInReplacement.ExclamationMarkDotByExclamationMark)!=null;
						questionMarkDotByQuestionMarkCheckBox.Checked=_replacementProxies.Find(ReplacementProxy.BuiltInReplacement.QuestionMarkDotByQuestionMark)!=null;
						#endregion
					}
				}
			}
			// Cleared on every path that returns normally, including the one where nothing was
			// filled.
			_eventsSuspended=false;
		}

		#endregion

		#region Private

		/// <summary>
		/// Checks the navigation button and moves the inner line panel under it, as the General
		/// tab does for the classification button.
		/// </summary>
		void MakeNavigationButtonContentVisible(Infragistics.Win.UltraWinEditors.UltraCheckEditor navigationButton)
		{
			// Made visible first, in case the button was hidden, and then checked. The marker
			// takes both its Left and its Width, so it spans exactly this button whatever its
			// size.
			navigationButton.Visible=true;
			navigationButton.Checked=true;
			navigationInnerLinePanel.Left=navigationButton.Left;
			navigationInnerLinePanel.Width=navigationButton.Width;
		}

		/// <summary>
		/// The dialog font in the style named by a font style's text (e.g. "Bold, Italic"), so a
		/// display label shows its text as the citation style will.
		/// </summary>
		Font GetFontFromMarkup(string fontStyleText)
		{
			// Starts at Regular, so text that does not parse as the ZenlaNia font style enum
			// yields the plain dialog font.
			var style=System.Drawing.FontStyle.Regular;
			// Enum.TryParse accepts comma-separated names and combines them, so "Bold, Italic"
			// parses to Bold and Italic together. Parsing is case-sensitive, so "bold" fails and
			// stays Regular. Each of the four flags maps to its System.Drawing counterpart, with
			// StrikeThrough becoming Strikeout; any other flag adds nothing.
			if(Enum.TryParse(fontStyleText, out ZenlaNia.Drawing.FontStyle fontStyle))
			{
				if(fontStyle.HasFlag(ZenlaNia.Drawing.FontStyle.Bold)) style|=System.Drawing.FontStyle.Bold;
				if(fontStyle.HasFlag(ZenlaNia.Drawing.FontStyle.Italic)) style|=System.Drawing.FontStyle.Italic;
				if(fontStyle.HasFlag(ZenlaNia.Drawing.FontStyle.Underline)) style|=System.Drawing.FontStyle.Underline;
				if(fontStyle.HasFlag(ZenlaNia.Drawing.FontStyle.StrikeThrough)) style|=System.Drawing.FontStyle.Strikeout;
			}
			// Builds a new Font from the dialog's own Font with only the style changed; every call
			// creates a fresh Font, which the label then holds.
			return new Font(Font, style);
		}

		/// <summary>
		/// Collapses the template option panel while the additional template options are shown,
		/// as UpdateUICore does when it fills the check box.
		/// </summary>
		void showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Returns while UpdateUICore is loading, since that method sets the panel height
			// itself.
			if(_eventsSuspended) return;
			// Checked collapses the panel to 0 and unchecked restores 45, the same heights
			// UpdateUICore uses.
			showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel.Height=showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox.Checked ? 0 : 45;
		}

		#endregion

		#endregion
	}
}
