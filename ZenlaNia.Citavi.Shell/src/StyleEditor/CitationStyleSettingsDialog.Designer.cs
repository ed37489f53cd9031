using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    public partial class CitationStyleSettingsDialog : ZenlaNia.Controls.FormBase
    {
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.Override owner = new Infragistics.Win.UltraWinTree.Override();
            this.helpTextTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.helpTextTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.helpTextTitleLabel = new ZenlaNia.Controls.Label();
            this.helpContextEditor = new ZenlaNia.Controls.TextEditor();
            this.classificationTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.classificationTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.classificationTitleLabel = new ZenlaNia.Controls.Label();
            this.classificationPanel = new System.Windows.Forms.Panel();
            this.concentrationAreaTree = new ZenlaNia.Controls.Tree();
            this.concentrationAreaLabel = new ZenlaNia.Controls.Label();
            this.citationSystemLabel = new ZenlaNia.Controls.Label();
            this.citationSystemEditor = new ZenlaNia.Controls.TextEditor();
            this.cultureEditor = new ZenlaNia.Controls.TextEditor();
            this.cultureLabel = new ZenlaNia.Controls.Label();
            this.bibliographyTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.bibliographyTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.bibliographyTextTitleLabel = new ZenlaNia.Controls.Label();
            this.bibliographyGeneralTitlePanel = new System.Windows.Forms.Panel();
            this.bibliographyGeneralTitleLabel = new ZenlaNia.Controls.Label();
            this.bibliographyReferenceNumbersTitlePanel = new System.Windows.Forms.Panel();
            this.bibliographyReferenceNumbersTabReferenceNumbersLabel = new ZenlaNia.Controls.Label();
            this.bibliographyGeneralSettingsPanel = new System.Windows.Forms.Panel();
            this.finalCharacterDisplayLabel = new ZenlaNia.Controls.Label();
            this.suppressBibliographyCheckBox = new ZenlaNia.Controls.CheckBox();
            this.insertBibliographyHeadingCheckBox = new ZenlaNia.Controls.CheckBox();
            this.autoIncludeParentReferencesCheckBox = new ZenlaNia.Controls.CheckBox();
            this.hangingIndentationLabel = new ZenlaNia.Controls.Label();
            this.autoIncludeParentReferencesOnlyIfQuotingMultipleChildrenCheckBox = new ZenlaNia.Controls.CheckBox();
            this.bibliographyHeadingEditor = new ZenlaNia.Controls.TextEditor();
            this.spacingAfterEditor = new ZenlaNia.Controls.NumericEditor();
            this.finalCharacterEditor = new ZenlaNia.Controls.TextEditor();
            this.spacingAfterLabel = new ZenlaNia.Controls.Label();
            this.bibliographyHeadingLabel = new ZenlaNia.Controls.Label();
            this.hangingIndentationEditor = new ZenlaNia.Controls.NumericEditor();
            this.finalCharacterLabel = new ZenlaNia.Controls.Label();
            this.bibliographyReferenceNumbersPanel = new System.Windows.Forms.Panel();
            this.mainIndexNumberNumeralSystemEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexMinimumLengthEditor = new ZenlaNia.Controls.NumericEditor();
            this.mainIndexLeadingTextLabel = new ZenlaNia.Controls.Label();
            this.mainIndexLeadingTextEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexTrailingTextEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexLeadingTextFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexFillMinimumLengthWithEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexLeadingTextDisplayLabel = new ZenlaNia.Controls.Label();
            this.mainIndexTrailingTextFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexSegregatingTextLabel = new ZenlaNia.Controls.Label();
            this.mainIndexNumberFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexTrailingTextLabel = new ZenlaNia.Controls.Label();
            this.mainIndexTrailingTextDisplayLabel = new ZenlaNia.Controls.Label();
            this.mainIndexSegregatingTextEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexMinimumLengthLabel = new ZenlaNia.Controls.Label();
            this.mainIndexSegregatingTextDisplayLabel = new ZenlaNia.Controls.Label();
            this.mainIndexFillMinimumLengthWithLabel = new ZenlaNia.Controls.Label();
            this.mainIndexNumberFontStyleLabel = new ZenlaNia.Controls.Label();
            this.bibliographyTabListFormatTitlePanel = new System.Windows.Forms.Panel();
            this.bibliographyTabListFormatTitleLabel = new ZenlaNia.Controls.Label();
            this.bibliographyTabListFormatPanel = new System.Windows.Forms.Panel();
            this.listFormatNoneRadioButton = new ZenlaNia.Controls.RadioButton();
            this.listFormatOrderedListRadioButton = new ZenlaNia.Controls.RadioButton();
            this.listFormatUnorderedListRadioButton = new ZenlaNia.Controls.RadioButton();
            this.customizeListFormatButton = new ZenlaNia.Controls.Button();
            this.bibliographyReferenceNumbersTabMultipleCitationsTitlePanel = new System.Windows.Forms.Panel();
            this.bibliographyReferenceNumbersTabMultipleCitationsTitleLabel = new ZenlaNia.Controls.Label();
            this.bibliographyTabReferenceNumbersCompositeCitationsPanel = new System.Windows.Forms.Panel();
            this.compositeCitationSortingGroupBox = new ZenlaNia.Controls.GroupBox();
            this.compositeCitationCustomizeSortMacroBackOfficeButton = new ZenlaNia.Controls.Button();
            this.compositeCitationSortOptionFirstAuthorYearDescendingTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.compositeCitationSortOptionFirstAuthorYearAscendingTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.compositeCitationSortOptionAuthorYearDescendingTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.compositeCitationCustomizeSortMacroButton = new ZenlaNia.Controls.Button();
            this.compositeCitationSortOptionCustomSortMacroRadioButton = new ZenlaNia.Controls.RadioButton();
            this.compositeCitationSortOptionCustomRadioButton = new ZenlaNia.Controls.RadioButton();
            this.compositeCitationCustomizeSortButton = new ZenlaNia.Controls.Button();
            this.compositeCitationSortTree = new ZenlaNia.Controls.Tree();
            this.compositeCitationSortOptionAuthorYearAscendingTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.compositeCitationSortOptionOrderOfAppearanceRadioButton = new ZenlaNia.Controls.RadioButton();
            this.compositeCitationSeparatingTextGroupBox = new ZenlaNia.Controls.GroupBox();
            this.multipleEntrySeparatorEditor = new ZenlaNia.Controls.TextEditor();
            this.multipleEntrySeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.multipleEntrySeparatorReplacesFinalCharacterCheckBox = new ZenlaNia.Controls.CheckBox();
            this.multipleEntrySeparatorDisplayLabel = new ZenlaNia.Controls.Label();
            this.formatSubIndexAsFollowsGroupBox = new ZenlaNia.Controls.GroupBox();
            this.subIndexTextAfterRepeatedMainIndexEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexNumeralTypeLabel = new ZenlaNia.Controls.Label();
            this.subIndexTextAfterRepeatedMainIndexLabel = new ZenlaNia.Controls.Label();
            this.subIndexNumeralSystemEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexRepeatedMainIndexFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexTextAfterRepeatedMainIndexDisplayLabel = new ZenlaNia.Controls.Label();
            this.subIndexNumeralFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexTrailingTextDisplayLabel = new ZenlaNia.Controls.Label();
            this.subIndexHasRepeatedMainIndexCheckBox = new ZenlaNia.Controls.CheckBox();
            this.subIndexLeadingTextDisplayLabel = new ZenlaNia.Controls.Label();
            this.subIndexTrailingTextEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexLeadingTextFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexTrailingTextLabel = new ZenlaNia.Controls.Label();
            this.subIndexLeadingTextLabel = new ZenlaNia.Controls.Label();
            this.subIndexTrailingTextFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexLeadingTextEditor = new ZenlaNia.Controls.TextEditor();
            this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox = new ZenlaNia.Controls.CheckBox();
            this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.optionMergeAllReferencesFromMultipleCitationsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.optionMergeAllReferencesFromMultipleCitationsLabel = new ZenlaNia.Controls.Label();
            this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel = new ZenlaNia.Controls.Label();
            this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel = new ZenlaNia.Controls.Label();
            this.bibliographyTabSortTitlePanel = new System.Windows.Forms.Panel();
            this.bibliographyTabSortTitleLabel = new ZenlaNia.Controls.Label();
            this.bibliographyTabSortPanel = new System.Windows.Forms.Panel();
            this.bibliographyCustomizeSortMacroBackOfficeButton = new ZenlaNia.Controls.Button();
            this.bibliographySortOptionAuthorYearDescendingTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.bibliographySortOptionFirstAuthorYearDescendingTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.bibliographySortOptionAPARadioButton = new ZenlaNia.Controls.RadioButton();
            this.bibliographySortOptionFirstAuthorYearAscendingTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.bibliographyCustomizeSortMacroButton = new ZenlaNia.Controls.Button();
            this.bibliographySortOptionCustomSortMacroRadioButton = new ZenlaNia.Controls.RadioButton();
            this.bibliographySortOptionCustomRadioButton = new ZenlaNia.Controls.RadioButton();
            this.bibliographyCustomizeSortButton = new ZenlaNia.Controls.Button();
            this.bibliographySortTree = new ZenlaNia.Controls.Tree();
            this.bibliographySortOptionOrderOfAppearanceRadioButton = new ZenlaNia.Controls.RadioButton();
            this.bibliographySortOptionAuthorYearAscendingTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.ambiguousReferencesTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ambiguousReferencesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ambiguousReferencesTitleLabel = new ZenlaNia.Controls.Label();
            this.showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel = new System.Windows.Forms.Panel();
            this.showAdditionalTemplateOptionsForAmbiguityResolvingCheckBox = new ZenlaNia.Controls.CheckBox();
            this.ambiguityResolvingAddLetterAfterYearPanel = new System.Windows.Forms.Panel();
            this.addLetterAfterYearCheckBox = new ZenlaNia.Controls.CheckBox();
            this.appendIdentifyingLetterToLabel = new ZenlaNia.Controls.Label();
            this.appendIdentifyingLetterToEditor = new ZenlaNia.Controls.TextEditor();
            this.ambiguityInformationLabel = new ZenlaNia.Controls.Label();
            this.ambiguityResolvingAddFirstNamesPanel = new System.Windows.Forms.Panel();
            this.addFirstNamesCheckBox = new ZenlaNia.Controls.CheckBox();
            this.ambiguityResolvingAddFirstNamesPersonNameOrderLabel = new ZenlaNia.Controls.Label();
            this.ambiguityResolvingAddFirstNamesFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.ambiguityResolvingAddFirstNamesMiddleNameFormatEditor = new ZenlaNia.Controls.TextEditor();
            this.ambiguityResolvingAddFirstNamesFontStyleLabel = new ZenlaNia.Controls.Label();
            this.ambiguityResolvingAddFirstNamesFirstNameFormatEditor = new ZenlaNia.Controls.TextEditor();
            this.ambiguityResolvingAddFirstNamesMiddleNameUsageLabel = new ZenlaNia.Controls.Label();
            this.ambiguityResolvingAddFirstNamesPersonNameOrderEditor = new ZenlaNia.Controls.TextEditor();
            this.ambiguityResolvingAddFirstNamesMiddleNameUsageEditor = new ZenlaNia.Controls.TextEditor();
            this.ambiguityResolvingAddFirstNamesMiddleNameFormatLabel = new ZenlaNia.Controls.Label();
            this.ambiguityResolvingAddFirstNamesFirstNameFormatLabel = new ZenlaNia.Controls.Label();
            this.addPersonsUntilCitationIsUniqueCheckBox = new ZenlaNia.Controls.CheckBox();
            this.multipleCitationsTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.multipleCitationsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.suppressSubIndexNumbersOnFullRangeCheckBox = new ZenlaNia.Controls.CheckBox();
            this.footnotesMultipleEntryPanel = new System.Windows.Forms.Panel();
            this.footnotesMultipleEntrySeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.footnotesMultipleEntrySeparatorDisplayLabel = new ZenlaNia.Controls.Label();
            this.footnotesMultipleEntrySeparatorLabel = new ZenlaNia.Controls.Label();
            this.footnotesMultipleEntryConsecutiveAuthorsGroupBox = new ZenlaNia.Controls.GroupBox();
            this.footnotesMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel = new ZenlaNia.Controls.Label();
            this.footnotesMultipleEntryConsecutiveAuthorsOmitNameCheckBox = new ZenlaNia.Controls.CheckBox();
            this.footnotesMultipleEntryConsecutiveAuthorsSeparatorLabel = new ZenlaNia.Controls.Label();
            this.footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor = new ZenlaNia.Controls.TextEditor();
            this.footnotesMultipleEntrySeparatorEditor = new ZenlaNia.Controls.TextEditor();
            this.footnotesMultipleEntrySortGroupBox = new ZenlaNia.Controls.GroupBox();
            this.footnoteSortOptionFirstAuthorOnlyThenYearDescendingThenTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.footnoteSortOptionFirstAuthorOnlyThenYearAscendingThenTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.footnoteSortOptionAuthorThenYearDescendingThenTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.footnotesMultipleEntryCustomizeSortMacroButton = new ZenlaNia.Controls.Button();
            this.footnoteSortOptionCustomSortMacroRadioButton = new ZenlaNia.Controls.RadioButton();
            this.footnoteSortOptionIndexInBibliographyRadioButton = new ZenlaNia.Controls.RadioButton();
            this.footnotesMultipleEntrySortTree = new ZenlaNia.Controls.Tree();
            this.footnotesMultipleEntryCustomizeSortButton = new ZenlaNia.Controls.Button();
            this.footnoteSortOptionCustomRadioButton = new ZenlaNia.Controls.RadioButton();
            this.footnoteSortOptionOrderOfAppearanceRadioButton = new ZenlaNia.Controls.RadioButton();
            this.footnoteSortOptionAuthorThenYearAscendingThenTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.footnotesUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.multipleReferencesTitleLabel = new ZenlaNia.Controls.Label();
            this.inTextCitationsUseSameReferenceAsPreviousConditionsForMultipleCitationsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.footnotesMultipleEntryLinePanel = new System.Windows.Forms.Panel();
            this.footnotesMultipleEntryTitleLabel = new ZenlaNia.Controls.Label();
            this.inTextCitationsMultipleEntryLinePanel = new System.Windows.Forms.Panel();
            this.inTextCitationsMultipleEntryTitleLabel = new ZenlaNia.Controls.Label();
            this.inTextCitationsMultipleEntrySortGroupBox = new ZenlaNia.Controls.GroupBox();
            this.inTextSortOptionFirstAuthorThenYearDescendingThenTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.inTextSortOptionFirstAuthorThenYearAscendingThenTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.inTextSortOptionAuthorThenYearDescendingThenTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.inTextCitationsMultipleEntryCustomizeSortMacroButton = new ZenlaNia.Controls.Button();
            this.inTextSortOptionCustomSortMacroRadioButton = new ZenlaNia.Controls.RadioButton();
            this.inTextSortOptionIndexInBibliographyRadioButton = new ZenlaNia.Controls.RadioButton();
            this.inTextCitationsMultipleEntrySortTree = new ZenlaNia.Controls.Tree();
            this.inTextSortOptionCustomRadioButton = new ZenlaNia.Controls.RadioButton();
            this.inTextCitationsMultipleEntryCustomizeSortButton = new ZenlaNia.Controls.Button();
            this.inTextSortOptionOrderOfAppearanceRadioButton = new ZenlaNia.Controls.RadioButton();
            this.inTextSortOptionAuthorThenYearAscendingThenTitleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.indexNumberDefinitionInTextLabel = new ZenlaNia.Controls.Label();
            this.mainIndexNumbersInMultipleCitationsPanel = new System.Windows.Forms.Panel();
            this.mainIndexNumbersInMultipleCitationsLabel = new ZenlaNia.Controls.Label();
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel = new System.Windows.Forms.Panel();
            this.multipleEntryMainIndexSeparatorDisplayLabel = new ZenlaNia.Controls.Label();
            this.multipleEntryMainIndexSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.inTextMultipleCitationsMainIndexSeparatorLabel = new ZenlaNia.Controls.Label();
            this.multipleEntryMainIndexSeparatorEditor = new ZenlaNia.Controls.TextEditor();
            this.rangifyMainIndexNumbersInMultipleCitationPanel = new System.Windows.Forms.Panel();
            this.rangifyMainIndexNumbersRangeCharactersDisplayLabel = new ZenlaNia.Controls.Label();
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor = new ZenlaNia.Controls.NumericEditor();
            this.rangifyMainIndexNumbersRangeCharactersFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox = new ZenlaNia.Controls.CheckBox();
            this.rangifyMainIndexNumbersRangeCharactersEditor = new ZenlaNia.Controls.TextEditor();
            this.rangifyMainIndexNunbersRangeCharactersLabel = new ZenlaNia.Controls.Label();
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel = new ZenlaNia.Controls.Label();
            this.rangifyMainIndexNumbersExampleLabel = new ZenlaNia.Controls.Label();
            this.subIndexNumbersInMultipleCitationsPanel = new System.Windows.Forms.Panel();
            this.subIndexNumbersInMultipleCitationsLabel = new ZenlaNia.Controls.Label();
            this.subIndexNumbersInMultipleCitationsSeparatorPanel = new System.Windows.Forms.Panel();
            this.multipleEntrySubIndexSeparatorDisplayLabel = new ZenlaNia.Controls.Label();
            this.multipleEntrySubIndexSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.inTextMultipleCitationsSubIndexSeparatorLabel = new ZenlaNia.Controls.Label();
            this.multipleEntrySubIndexSeparatorEditor = new ZenlaNia.Controls.TextEditor();
            this.rangifySubIndexNumbersInMultipleCitationPanel = new System.Windows.Forms.Panel();
            this.rangifySubIndexNumbersRangeCharactersDisplayLabel = new ZenlaNia.Controls.Label();
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor = new ZenlaNia.Controls.NumericEditor();
            this.rangifySubIndexNumbersRangeCharactersFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.rangifySubIndexNumbersInMultipleCitationCheckBox = new ZenlaNia.Controls.CheckBox();
            this.rangifySubIndexNumbersRangeCharactersEditor = new ZenlaNia.Controls.TextEditor();
            this.rangifySubIndexNunbersRangeCharactersLabel = new ZenlaNia.Controls.Label();
            this.rangifySubIndexNumbersExampleLabel = new ZenlaNia.Controls.Label();
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel = new ZenlaNia.Controls.Label();
            this.showMainIndexNumbersOptionsPanel = new System.Windows.Forms.Panel();
            this.showMainIndexNumbersOptionsLabel = new ZenlaNia.Controls.Label();
            this.showMainIndexNumbersOptionsEditor = new ZenlaNia.Controls.TextEditor();
            this.rangifyIndexNumbersDisclaimerLabel = new ZenlaNia.Controls.Label();
            this.multipleReferencesIndexNumbersMiscellaneousPanel = new System.Windows.Forms.Panel();
            this.multipleReferencesIndexNumbersMiscellaneousLabel = new ZenlaNia.Controls.Label();
            this.inTextCitationsMultipleEntrySeparatorPanel = new System.Windows.Forms.Panel();
            this.inTextCitationsMultipleEntrySeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.inTextCitationsMultipleEntrySeparatorDisplayLabel = new ZenlaNia.Controls.Label();
            this.inTextCitationsMultipleEntrySeparatorLabel = new ZenlaNia.Controls.Label();
            this.inTextCitationsMultipleEntrySeparatorEditor = new ZenlaNia.Controls.TextEditor();
            this.inTextCitationsMultipleEntryConsecutiveAuthorsGroupBox = new ZenlaNia.Controls.GroupBox();
            this.inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel = new ZenlaNia.Controls.Label();
            this.inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorLabel = new ZenlaNia.Controls.Label();
            this.inTextCitationsMultipleEntryConsecutiveAuthorsOmitNameCheckBox = new ZenlaNia.Controls.CheckBox();
            this.inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorEditor = new ZenlaNia.Controls.TextEditor();
            this.quotationAffixesTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.quotationAffixesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.standardSuffixFootnotePanel = new System.Windows.Forms.Panel();
            this.standardSuffixFootnoteQuickReferenceLabel = new ZenlaNia.Controls.Label();
            this.standardSuffixFootnoteQuickReferenceEditor = new ZenlaNia.Controls.TextEditor();
            this.standardSuffixFootnoteTitleLabel = new ZenlaNia.Controls.Label();
            this.standardSuffixFootnoteDirectQuotationEditor = new ZenlaNia.Controls.TextEditor();
            this.standardSuffixFootnoteIndirectQuotationEditor = new ZenlaNia.Controls.TextEditor();
            this.standardSuffixFootnoteCommentLabel = new ZenlaNia.Controls.Label();
            this.standardSuffixFootnoteSummaryEditor = new ZenlaNia.Controls.TextEditor();
            this.standardSuffixFootnoteSummaryLabel = new ZenlaNia.Controls.Label();
            this.standardSuffixFootnoteCommentEditor = new ZenlaNia.Controls.TextEditor();
            this.standardSuffixFootnoteIndirectQuotationLabel = new ZenlaNia.Controls.Label();
            this.standardSuffixFootnoteDirectQuotationLabel = new ZenlaNia.Controls.Label();
            this.standardPrefixFootnotePanel = new System.Windows.Forms.Panel();
            this.standardPrefixFootnoteQuickReferenceLabel = new ZenlaNia.Controls.Label();
            this.standardPrefixFootnoteQuickReferenceEditor = new ZenlaNia.Controls.TextEditor();
            this.standardPrefixFootnoteTitleLabel = new ZenlaNia.Controls.Label();
            this.standardPrefixFootnoteDirectQuotationEditor = new ZenlaNia.Controls.TextEditor();
            this.standardPrefixFootnoteIndirectQuotationEditor = new ZenlaNia.Controls.TextEditor();
            this.standardPrefixFootnoteSummaryEditor = new ZenlaNia.Controls.TextEditor();
            this.standardPrefixFootnoteCommentEditor = new ZenlaNia.Controls.TextEditor();
            this.standardPrefixFootnoteDirectQuotationLabel = new ZenlaNia.Controls.Label();
            this.standardPrefixFootnoteCommentLabel = new ZenlaNia.Controls.Label();
            this.standardPrefixFootnoteIndirectQuotationLabel = new ZenlaNia.Controls.Label();
            this.standardPrefixFootnoteSummaryLabel = new ZenlaNia.Controls.Label();
            this.standardSuffixInTextPanel = new System.Windows.Forms.Panel();
            this.standardSuffixInTextQuickReferenceLabel = new ZenlaNia.Controls.Label();
            this.standardSuffixInTextQuickReferenceEditor = new ZenlaNia.Controls.TextEditor();
            this.standardSuffixInTextTitleLabel = new ZenlaNia.Controls.Label();
            this.standardSuffixInTextDirectQuotationEditor = new ZenlaNia.Controls.TextEditor();
            this.standardSuffixInTextIndirectQuotationEditor = new ZenlaNia.Controls.TextEditor();
            this.standardSuffixInTextSummaryEditor = new ZenlaNia.Controls.TextEditor();
            this.standardSuffixInTextCommentEditor = new ZenlaNia.Controls.TextEditor();
            this.standardSuffixInTextDirectQuotationLabel = new ZenlaNia.Controls.Label();
            this.standardSuffixInTextCommentLabel = new ZenlaNia.Controls.Label();
            this.standardSuffixInTextIndirectQuotationLabel = new ZenlaNia.Controls.Label();
            this.standardSuffixInTextSummaryLabel = new ZenlaNia.Controls.Label();
            this.quotationAffixesInFootnotePanel = new System.Windows.Forms.Panel();
            this.footnotesQuotationAffixesLabel = new ZenlaNia.Controls.Label();
            this.standardPrefixInTextPanel = new System.Windows.Forms.Panel();
            this.standardPrefixInTextQuickReferenceLabel = new ZenlaNia.Controls.Label();
            this.standardPrefixInTextQuickReferenceEditor = new ZenlaNia.Controls.TextEditor();
            this.standardPrefixInTextTitleLabel = new ZenlaNia.Controls.Label();
            this.standardPrefixInTextDirectQuotationEditor = new ZenlaNia.Controls.TextEditor();
            this.standardPrefixInTextIndirectQuotationEditor = new ZenlaNia.Controls.TextEditor();
            this.standardPrefixInTextSummaryEditor = new ZenlaNia.Controls.TextEditor();
            this.standardPrefixInTextCommentEditor = new ZenlaNia.Controls.TextEditor();
            this.standardPrefixInTextDirectQuotationLabel = new ZenlaNia.Controls.Label();
            this.standardPrefixInTextIndirectQuotationLabel = new ZenlaNia.Controls.Label();
            this.standardPrefixInTextSummaryLabel = new ZenlaNia.Controls.Label();
            this.standardPrefixInTextCommentLabel = new ZenlaNia.Controls.Label();
            this.quotationAffixesTitleLabel = new ZenlaNia.Controls.Label();
            this.quotationAffixesInTextPanel = new System.Windows.Forms.Panel();
            this.inTextQuotationAffixesLabel = new ZenlaNia.Controls.Label();
            this.replacementsTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.replacementsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.autoDotAfterReferencesAtEndOfFootnotesCheckBox = new ZenlaNia.Controls.CheckBox();
            this.replacementsPanel = new System.Windows.Forms.Panel();
            this.manyDotsByDotCheckBox = new ZenlaNia.Controls.CheckBox();
            this.manySpacesBySpaceCheckBox = new ZenlaNia.Controls.CheckBox();
            this.emptyBracketsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.exlamationMarkDotByExclamationMarkCheckBox = new ZenlaNia.Controls.CheckBox();
            this.unknownReplacementsInfoLabel = new ZenlaNia.Controls.Label();
            this.questionMarkDotByQuestionMarkCheckBox = new ZenlaNia.Controls.CheckBox();
            this.ellipsisDotByEllipsisCheckBox = new ZenlaNia.Controls.CheckBox();
            this.emptyParenthesesCheckBox = new ZenlaNia.Controls.CheckBox();
            this.replacementsButton = new ZenlaNia.Controls.Button();
            this.threeDotsByEllipsisCheckBox = new ZenlaNia.Controls.CheckBox();
            this.autoFirstLetterCapitalizationPanel = new System.Windows.Forms.Panel();
            this.autoFirstLetterCapitalizationLabel = new ZenlaNia.Controls.Label();
            this.autoFirstLetterCapitalizationEditor = new ZenlaNia.Controls.TextEditor();
            this.replacementsTitleLabel = new ZenlaNia.Controls.Label();
            this.technicalInformationTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.technicalInformationTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel17 = new System.Windows.Forms.Panel();
            this.derivedCheckBox = new ZenlaNia.Controls.CheckBox();
            this.citationStyleMasterIdLabel = new ZenlaNia.Controls.Label();
            this.masterIdEditor = new ZenlaNia.Controls.TextEditor();
            this.contentVersionEditor = new ZenlaNia.Controls.TextEditor();
            this.showInExplorerLabel = new ZenlaNia.Controls.Label();
            this.filePathLabel = new ZenlaNia.Controls.Label();
            this.filePathEditor = new ZenlaNia.Controls.TextEditor();
            this.fileLabel = new ZenlaNia.Controls.Label();
            this.builtInCheckBox = new ZenlaNia.Controls.CheckBox();
            this.basedOnStyleNameLabel = new ZenlaNia.Controls.Label();
            this.basedOnStyleNameEditor = new ZenlaNia.Controls.TextEditor();
            this.keywordsLabel = new ZenlaNia.Controls.Label();
            this.keywordsEditor = new ZenlaNia.Controls.TextEditor();
            this.abbreviationsLabel = new ZenlaNia.Controls.Label();
            this.abbreviationsEditor = new ZenlaNia.Controls.TextEditor();
            this.currentCitaviVersionLabel = new ZenlaNia.Controls.Label();
            this.currentCitaviVersionEditor = new ZenlaNia.Controls.TextEditor();
            this.uptodateSchemaVersionEditor = new ZenlaNia.Controls.TextEditor();
            this.uptodateSchemaVersionLabel = new ZenlaNia.Controls.Label();
            this.modifiedByOnLabel = new ZenlaNia.Controls.Label();
            this.createdByOnLabel = new ZenlaNia.Controls.Label();
            this.modifiedByOnEditor = new ZenlaNia.Controls.TextEditor();
            this.createdByOnEditor = new ZenlaNia.Controls.TextEditor();
            this.internalNameLabel = new ZenlaNia.Controls.Label();
            this.savedSchemaVersionEditor = new ZenlaNia.Controls.TextEditor();
            this.idEditor = new ZenlaNia.Controls.TextEditor();
            this.lastSavedWithCitaviVersionEditor = new ZenlaNia.Controls.TextEditor();
            this.contentVersionLabel = new ZenlaNia.Controls.Label();
            this.savedSchemaVersionLabel = new ZenlaNia.Controls.Label();
            this.internalNameEditor = new ZenlaNia.Controls.TextEditor();
            this.lastSavedWithCitaviVersionLabel = new ZenlaNia.Controls.Label();
            this.citationStyleIdLabel = new ZenlaNia.Controls.Label();
            this.technicalInformationTitleLabel = new ZenlaNia.Controls.Label();
            this.redrawPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.titleSeparationLine = new System.Windows.Forms.Panel();
            this.mainTabControl = new ZenlaNia.Controls.TabControl();
            this.ultraTabSharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.titleInformationLabel = new ZenlaNia.Controls.Label();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.distancePanel = new System.Windows.Forms.Panel();
            this.navigationPanel = new ZenlaNia.Controls.PanelWithBorder();
            this.navigationSubPanel = new System.Windows.Forms.Panel();
            this.technicalInformationNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.replacementsNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.quotationAffixesNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.multipleReferencesNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.ambiguousReferencesNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.bibliographyNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.classificationNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.helpTextNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.navigationLinePanel = new System.Windows.Forms.Panel();
            this.navigationInnerLinePanel = new System.Windows.Forms.Panel();
            this.citationClassNumberReferencesNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this.citationClassTextReferencesNavigationButton = new ZenlaNia.Controls.NavigationButton();
            this._CitationStyleSettingsDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._CitationStyleSettingsDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CitationStyleSettingsDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CitationStyleSettingsDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.helpTextTabPageControl.SuspendLayout();
            this.helpTextTableLayoutPanel.SuspendLayout();
            this.classificationTabPageControl.SuspendLayout();
            this.classificationTableLayoutPanel.SuspendLayout();
            this.classificationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.concentrationAreaTree)).BeginInit();
            this.bibliographyTabPageControl.SuspendLayout();
            this.bibliographyTableLayoutPanel.SuspendLayout();
            this.bibliographyGeneralTitlePanel.SuspendLayout();
            this.bibliographyReferenceNumbersTitlePanel.SuspendLayout();
            this.bibliographyGeneralSettingsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spacingAfterEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hangingIndentationEditor)).BeginInit();
            this.bibliographyReferenceNumbersPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainIndexMinimumLengthEditor)).BeginInit();
            this.bibliographyTabListFormatTitlePanel.SuspendLayout();
            this.bibliographyTabListFormatPanel.SuspendLayout();
            this.bibliographyReferenceNumbersTabMultipleCitationsTitlePanel.SuspendLayout();
            this.bibliographyTabReferenceNumbersCompositeCitationsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.compositeCitationSortingGroupBox)).BeginInit();
            this.compositeCitationSortingGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.compositeCitationSortTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compositeCitationSeparatingTextGroupBox)).BeginInit();
            this.compositeCitationSeparatingTextGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formatSubIndexAsFollowsGroupBox)).BeginInit();
            this.formatSubIndexAsFollowsGroupBox.SuspendLayout();
            this.bibliographyTabSortTitlePanel.SuspendLayout();
            this.bibliographyTabSortPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bibliographySortTree)).BeginInit();
            this.ambiguousReferencesTabPageControl.SuspendLayout();
            this.ambiguousReferencesTableLayoutPanel.SuspendLayout();
            this.showTemplateOptionAlwaysUseThisForAmbiguityResolvingPanel.SuspendLayout();
            this.ambiguityResolvingAddLetterAfterYearPanel.SuspendLayout();
            this.ambiguityResolvingAddFirstNamesPanel.SuspendLayout();
            this.multipleCitationsTabPageControl.SuspendLayout();
            this.multipleCitationsTableLayoutPanel.SuspendLayout();
            this.footnotesMultipleEntryPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.footnotesMultipleEntryConsecutiveAuthorsGroupBox)).BeginInit();
            this.footnotesMultipleEntryConsecutiveAuthorsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.footnotesMultipleEntrySortGroupBox)).BeginInit();
            this.footnotesMultipleEntrySortGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.footnotesMultipleEntrySortTree)).BeginInit();
            this.footnotesMultipleEntryLinePanel.SuspendLayout();
            this.inTextCitationsMultipleEntryLinePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inTextCitationsMultipleEntrySortGroupBox)).BeginInit();
            this.inTextCitationsMultipleEntrySortGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inTextCitationsMultipleEntrySortTree)).BeginInit();
            this.mainIndexNumbersInMultipleCitationsPanel.SuspendLayout();
            this.mainIndexNumbersInMultipleCitationsSeparatorPanel.SuspendLayout();
            this.rangifyMainIndexNumbersInMultipleCitationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor)).BeginInit();
            this.subIndexNumbersInMultipleCitationsPanel.SuspendLayout();
            this.subIndexNumbersInMultipleCitationsSeparatorPanel.SuspendLayout();
            this.rangifySubIndexNumbersInMultipleCitationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rangifySubIndexNumbersMinConsecutiveNumbersEditor)).BeginInit();
            this.showMainIndexNumbersOptionsPanel.SuspendLayout();
            this.multipleReferencesIndexNumbersMiscellaneousPanel.SuspendLayout();
            this.inTextCitationsMultipleEntrySeparatorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inTextCitationsMultipleEntryConsecutiveAuthorsGroupBox)).BeginInit();
            this.inTextCitationsMultipleEntryConsecutiveAuthorsGroupBox.SuspendLayout();
            this.quotationAffixesTabPageControl.SuspendLayout();
            this.quotationAffixesTableLayoutPanel.SuspendLayout();
            this.standardSuffixFootnotePanel.SuspendLayout();
            this.standardPrefixFootnotePanel.SuspendLayout();
            this.standardSuffixInTextPanel.SuspendLayout();
            this.quotationAffixesInFootnotePanel.SuspendLayout();
            this.standardPrefixInTextPanel.SuspendLayout();
            this.quotationAffixesInTextPanel.SuspendLayout();
            this.replacementsTabPageControl.SuspendLayout();
            this.replacementsTableLayoutPanel.SuspendLayout();
            this.replacementsPanel.SuspendLayout();
            this.autoFirstLetterCapitalizationPanel.SuspendLayout();
            this.technicalInformationTabPageControl.SuspendLayout();
            this.technicalInformationTableLayoutPanel.SuspendLayout();
            this.panel17.SuspendLayout();
            this.redrawPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.navigationPanel.SuspendLayout();
            this.navigationSubPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.technicalInformationNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.replacementsNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.quotationAffixesNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multipleReferencesNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ambiguousReferencesNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bibliographyNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.classificationNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.helpTextNavigationButton)).BeginInit();
            this.navigationLinePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.citationClassNumberReferencesNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.citationClassTextReferencesNavigationButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // helpTextTabPageControl
            // 
            this.helpTextTabPageControl.AutoScroll = true;
            this.helpTextTabPageControl.Controls.Add(this.helpTextTableLayoutPanel);
            this.helpTextTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.helpTextTabPageControl.Margin = new System.Windows.Forms.Padding(0);
            this.helpTextTabPageControl.Name = "helpTextTabPageControl";
            this.helpTextTabPageControl.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.helpTextTabPageControl.Size = new System.Drawing.Size(933, 360);
            // 
            // helpTextTableLayoutPanel
            // 
            this.helpTextTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.helpTextTableLayoutPanel.BackColor = System.Drawing.Color.White;
            this.helpTextTableLayoutPanel.ColumnCount = 1;
            this.helpTextTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.helpTextTableLayoutPanel.Controls.Add(this.helpTextTitleLabel, 0, 0);
            this.helpTextTableLayoutPanel.Controls.Add(this.helpContextEditor, 0, 1);
            this.helpTextTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.helpTextTableLayoutPanel.Name = "helpTextTableLayoutPanel";
            this.helpTextTableLayoutPanel.RowCount = 2;
            this.helpTextTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.helpTextTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.helpTextTableLayoutPanel.Size = new System.Drawing.Size(923, 360);
            this.helpTextTableLayoutPanel.TabIndex = 8;
            // 
            // helpTextTitleLabel
            // 
            this.helpTextTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.helpTextTitleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.helpTextTitleLabel.Name = "helpTextTitleLabel";
            this.helpTextTitleLabel.Size = new System.Drawing.Size(67, 21);
            this.helpTextTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Hint;
            this.helpTextTitleLabel.TabIndex = 3;
            this.helpTextTitleLabel.Text = "Hilfetext";
            // 
            // helpContextEditor
            // 
            this.helpContextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpContextEditor.Location = new System.Drawing.Point(0, 41);
            this.helpContextEditor.Multiline = true;
            this.helpContextEditor.Name = "helpContextEditor";
            this.helpContextEditor.RestrictPasteToText = false;
            this.helpContextEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.helpContextEditor.Size = new System.Drawing.Size(923, 319);
            this.helpContextEditor.TabIndex = 4;
            this.helpContextEditor.Enter += new System.EventHandler(this.multilineEditor_Enter);
            this.helpContextEditor.Leave += new System.EventHandler(this.multilineEditor_Leave);
            // 
            // classificationTabPageControl
            // 
            this.classificationTabPageControl.AutoScroll = true;
            this.classificationTabPageControl.Controls.Add(this.classificationTableLayoutPanel);
            this.classificationTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.classificationTabPageControl.Name = "classificationTabPageControl";
            this.classificationTabPageControl.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.classificationTabPageControl.Size = new System.Drawing.Size(933, 360);
            // 
            // classificationTableLayoutPanel
            // 
            this.classificationTableLayoutPanel.AutoSize = true;
            this.classificationTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.classificationTableLayoutPanel.ColumnCount = 1;
            this.classificationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.classificationTableLayoutPanel.Controls.Add(this.classificationTitleLabel, 0, 0);
            this.classificationTableLayoutPanel.Controls.Add(this.classificationPanel, 0, 1);
            this.classificationTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.classificationTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.classificationTableLayoutPanel.Name = "classificationTableLayoutPanel";
            this.classificationTableLayoutPanel.RowCount = 2;
            this.classificationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.classificationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.classificationTableLayoutPanel.Size = new System.Drawing.Size(906, 418);
            this.classificationTableLayoutPanel.TabIndex = 10;
            // 
            // classificationTitleLabel
            // 
            this.classificationTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.classificationTitleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.classificationTitleLabel.Name = "classificationTitleLabel";
            this.classificationTitleLabel.Size = new System.Drawing.Size(91, 21);
            this.classificationTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Hint;
            this.classificationTitleLabel.TabIndex = 3;
            this.classificationTitleLabel.Text = "Einordnung";
            // 
            // classificationPanel
            // 
            this.classificationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.classificationPanel.AutoSize = true;
            this.classificationPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.classificationPanel.Controls.Add(this.concentrationAreaTree);
            this.classificationPanel.Controls.Add(this.concentrationAreaLabel);
            this.classificationPanel.Controls.Add(this.citationSystemLabel);
            this.classificationPanel.Controls.Add(this.citationSystemEditor);
            this.classificationPanel.Controls.Add(this.cultureEditor);
            this.classificationPanel.Controls.Add(this.cultureLabel);
            this.classificationPanel.Location = new System.Drawing.Point(3, 44);
            this.classificationPanel.Name = "classificationPanel";
            this.classificationPanel.Size = new System.Drawing.Size(900, 371);
            this.classificationPanel.TabIndex = 9;
            // 
            // concentrationAreaTree
            // 
            this.concentrationAreaTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.concentrationAreaTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.concentrationAreaTree.ExpansionIndicatorImageCollapsed = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosed;
            this.concentrationAreaTree.ExpansionIndicatorImageCollapsedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosedHover;
            this.concentrationAreaTree.ExpansionIndicatorImageExpanded = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpen;
            this.concentrationAreaTree.ExpansionIndicatorImageExpandedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpenHover;
            this.concentrationAreaTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
            this.concentrationAreaTree.FullRowSelect = true;
            this.concentrationAreaTree.Location = new System.Drawing.Point(130, 43);
            this.concentrationAreaTree.Margin = new System.Windows.Forms.Padding(0);
            this.concentrationAreaTree.Name = "concentrationAreaTree";
            this.concentrationAreaTree.NodeConnectorStyle = Infragistics.Win.UltraWinTree.NodeConnectorStyle.None;
            owner.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.Standard;
            owner.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.True;
            this.concentrationAreaTree.Override = owner;
            this.concentrationAreaTree.ShowLines = false;
            this.concentrationAreaTree.ShowRootLines = false;
            this.concentrationAreaTree.Size = new System.Drawing.Size(770, 328);
            this.concentrationAreaTree.TabIndex = 9;
            this.concentrationAreaTree.AfterActivate += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.concentationAreaTree_AfterActivate);
            // 
            // concentrationAreaLabel
            // 
            this.concentrationAreaLabel.Location = new System.Drawing.Point(0, 43);
            this.concentrationAreaLabel.Name = "concentrationAreaLabel";
            this.concentrationAreaLabel.Size = new System.Drawing.Size(74, 15);
            this.concentrationAreaLabel.TabIndex = 8;
            this.concentrationAreaLabel.Text = "Fachgebiete:";
            // 
            // citationSystemLabel
            // 
            this.citationSystemLabel.Location = new System.Drawing.Point(0, 23);
            this.citationSystemLabel.Name = "citationSystemLabel";
            this.citationSystemLabel.Size = new System.Drawing.Size(46, 15);
            this.citationSystemLabel.TabIndex = 6;
            this.citationSystemLabel.Text = "Layout:";
            // 
            // citationSystemEditor
            // 
            this.citationSystemEditor.AllowCut = false;
            this.citationSystemEditor.AllowPaste = false;
            this.citationSystemEditor.AllowUndo = false;
            this.citationSystemEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citationSystemEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.citationSystemEditor.DropDownAutoWidth = false;
            this.citationSystemEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.citationSystemEditor.Location = new System.Drawing.Point(130, 20);
            this.citationSystemEditor.Name = "citationSystemEditor";
            this.citationSystemEditor.ReadOnly = true;
            this.citationSystemEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.HighlightText;
            this.citationSystemEditor.Size = new System.Drawing.Size(770, 21);
            this.citationSystemEditor.TabIndex = 7;
            this.citationSystemEditor.TextChanged += new System.EventHandler(this.citationSystemEditor_TextChanged);
            // 
            // cultureEditor
            // 
            this.cultureEditor.AllowCut = false;
            this.cultureEditor.AllowPaste = false;
            this.cultureEditor.AllowUndo = false;
            this.cultureEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cultureEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.cultureEditor.DropDownAutoWidth = false;
            this.cultureEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.cultureEditor.Location = new System.Drawing.Point(130, 0);
            this.cultureEditor.Name = "cultureEditor";
            this.cultureEditor.ReadOnly = true;
            this.cultureEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.HighlightText;
            this.cultureEditor.Size = new System.Drawing.Size(770, 21);
            this.cultureEditor.TabIndex = 5;
            // 
            // cultureLabel
            // 
            this.cultureLabel.Location = new System.Drawing.Point(0, 2);
            this.cultureLabel.Name = "cultureLabel";
            this.cultureLabel.Size = new System.Drawing.Size(95, 15);
            this.cultureLabel.TabIndex = 4;
            this.cultureLabel.Text = "Sprache (Kultur):";
            // 
            // bibliographyTabPageControl
            // 
            this.bibliographyTabPageControl.AutoScroll = true;
            this.bibliographyTabPageControl.Controls.Add(this.bibliographyTableLayoutPanel);
            this.bibliographyTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.bibliographyTabPageControl.Name = "bibliographyTabPageControl";
            this.bibliographyTabPageControl.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.bibliographyTabPageControl.Size = new System.Drawing.Size(933, 360);
            // 
            // bibliographyTableLayoutPanel
            // 
            this.bibliographyTableLayoutPanel.AutoSize = true;
            this.bibliographyTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.bibliographyTableLayoutPanel.ColumnCount = 1;
            this.bibliographyTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bibliographyTableLayoutPanel.Controls.Add(this.bibliographyTextTitleLabel, 0, 0);
            this.bibliographyTableLayoutPanel.Controls.Add(this.bibliographyGeneralTitlePanel, 0, 1);
            this.bibliographyTableLayoutPanel.Controls.Add(this.bibliographyReferenceNumbersTitlePanel, 0, 3);
            this.bibliographyTableLayoutPanel.Controls.Add(this.bibliographyGeneralSettingsPanel, 0, 2);
            this.bibliographyTableLayoutPanel.Controls.Add(this.bibliographyReferenceNumbersPanel, 0, 4);
            this.bibliographyTableLayoutPanel.Controls.Add(this.bibliographyTabListFormatTitlePanel, 0, 5);
            this.bibliographyTableLayoutPanel.Controls.Add(this.bibliographyTabListFormatPanel, 0, 6);
            this.bibliographyTableLayoutPanel.Controls.Add(this.bibliographyReferenceNumbersTabMultipleCitationsTitlePanel, 0, 7);
            this.bibliographyTableLayoutPanel.Controls.Add(this.bibliographyTabReferenceNumbersCompositeCitationsPanel, 0, 8);
            this.bibliographyTableLayoutPanel.Controls.Add(this.bibliographyTabSortTitlePanel, 0, 9);
            this.bibliographyTableLayoutPanel.Controls.Add(this.bibliographyTabSortPanel, 0, 10);
            this.bibliographyTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.bibliographyTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.bibliographyTableLayoutPanel.Name = "bibliographyTableLayoutPanel";
            this.bibliographyTableLayoutPanel.RowCount = 13;
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bibliographyTableLayoutPanel.Size = new System.Drawing.Size(906, 1852);
            this.bibliographyTableLayoutPanel.TabIndex = 20;
            // 
            // bibliographyTextTitleLabel
            // 
            this.bibliographyTextTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.bibliographyTextTitleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.bibliographyTextTitleLabel.Name = "bibliographyTextTitleLabel";
            this.bibliographyTextTitleLabel.Size = new System.Drawing.Size(146, 21);
            this.bibliographyTextTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Hint;
            this.bibliographyTextTitleLabel.TabIndex = 0;
            this.bibliographyTextTitleLabel.Text = "Literaturverzeichnis";
            // 
            // bibliographyGeneralTitlePanel
            // 
            this.bibliographyGeneralTitlePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bibliographyGeneralTitlePanel.BackColor = System.Drawing.Color.Gray;
            this.bibliographyGeneralTitlePanel.Controls.Add(this.bibliographyGeneralTitleLabel);
            this.bibliographyGeneralTitlePanel.Location = new System.Drawing.Point(3, 44);
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
            this.InitializeComponentPart6();
            this.InitializeComponentPart7();
            this.InitializeComponentPart8();
        }
    }
}
