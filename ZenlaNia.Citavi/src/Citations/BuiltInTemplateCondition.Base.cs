/*
 * Defines the common base for the fixed, predefined template conditions whose identity is an id
 * value rather than user-entered text. The name is derived from that id, and attempts to set the
 * name or notes throw. The template-aware IsMet ignores the template and forwards only the
 * citation to the citation-only check each subclass implements. Static properties expose each
 * subclass's shared Default instance. All gathers many of these into one list on first use and
 * caches it for later calls.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	///<summary>Represents built-in template conditions</summary>
	public abstract class BuiltInTemplateCondition : TemplateCondition
	{
		/// <summary>
		/// Cache behind All; it stays null until the first read of All and then holds the same list
		/// for the rest of the process.
		/// </summary>
		private static List<BuiltInTemplateCondition> _all;

		#region Properties
		///<summary>Gets the id of the built-in template condition</summary>
		public abstract BuiltInTemplateConditionId BuiltInTemplateConditionId { get; }
		///<inheritdoc/>
		public override bool HasUserDefinedName => false;
		///<inheritdoc/>
		public override string Name
		{
			// The name is the enum member's text, so the CollaboratorsAvailable id yields
			// "CollaboratorsAvailable"; changing an enum member name changes the visible name.
			get => BuiltInTemplateConditionId.ToString();
			// Built-in conditions keep their id-derived name, so any assignment fails at run time
			// instead of being ignored.
			set => throw new InvalidOperationException("The name of a BuiltInTemplateCondition cannot be set, as opposed to the name of a CustomTemplateCondition");
		}
		///<inheritdoc/>
		public override string Notes
		{
			// Only the setter is overridden here; reading Notes still uses the getter inherited
			// from, or overridden in, the derived classes, which supply their own fixed text.
			set => throw new InvalidOperationException("The notes of a BuiltInTemplateCondition cannot be set, as opposed to the notes of a CustomTemplateCondition");
		}
		///<inheritdoc/>
		public override TemplateConditionType TemplateConditionType => TemplateConditionType.BuiltIn;
		#endregion
		#region Methods
		///<inheritdoc/>
		public override bool IsMet(Template template, Citation citation)
		{
			// The template argument is dropped, so a built-in condition's result depends only on
			// the citation passed in.
			return IsMet(citation);
		}
		#endregion
		#region Static methods
		///<summary>Gets all template conditions</summary>
		public static IEnumerable<BuiltInTemplateCondition> All
		{
			// Each entry is read through the static properties below, which return the subclasses'
			// Default singletons, so the list holds shared instances rather than fresh copies.
			get
			{
				// The list is built only when the cache is still null; the order written here is
				// the order callers see when enumerating.
				if (_all == null)
					_all = new List<BuiltInTemplateCondition>
					{
						AuthorsEqualEditors,
						AuthorsEqualParentAuthors,
						AuthorsMissing,
						AuthorsOrEditorsOrOrganizationsEqualPublishers,
						AuthorsOrEditorsOrOrganizationsMissing,
						CollaboratorsAvailable,
						CurrentReferenceIsNotPartOfMultipleCitation,
						CurrentReferenceIsPartOfMultipleCitationAtFirstPlace,
						CurrentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowing,
						CurrentReferenceIsPartOfMultipleCitationAtLastPlace,
						CurrentReferenceIsPartOfCaption,
						CurrentReferenceIsNotPartOfCaption,
						CustomField1NotEmpty,
						CustomField2NotEmpty,
						CustomField3NotEmpty,
						CustomField4NotEmpty,
						CustomField5NotEmpty,
						CustomField6NotEmpty,
						CustomField7NotEmpty,
						CustomField8NotEmpty,
						CustomField9NotEmpty,
						DoiAvailable,
						DoiMissing,
						EditionIsNumeric,
						EditorsMissing,
						HasParentCitation,
						HasSiblingCitation,
						InPrint,
						InPrintWithDOI,
						InPrintWithoutDOI,
						NumberMissing,
						NumberOfVolumesNotEmpty,
						OneAuthorAndOneEditor,
						OnlineAddressMissing,
						OrganizationsMissing,
						OriginalPublicationContainsData,
						OtherWorksBySameAuthorsOrEditorsOrOrganizationsAlsoCited,
						OtherWorksBySameAuthorsOrEditorsOrOrganizationsAndSameYearAlsoCited,
						PageRangeMissing,
						ParentReferenceEditorsMissing,
						ParentReferencePublisherMissing,
						ParentReferenceSeriesTitleMissing,
						PeriodicalMissing,
						PeriodicalPaginationIsAnnually,
						PeriodicalPaginationIsInFascicles,
						PlaceholderCitationEmptyQuotationPageRange,
						PlaceholderCitationFormatNoPar,
						PlaceholderCitationFormatOption1,
						PlaceholderCitationFormatOption2,
						PlaceholderCitationFormatOption3,
						PlaceholderCitationFormatPersonOnly,
						PlaceholderCitationFormatYearOnly,
						PlaceholderQuotationTypeNone,
						PlaceholderQuotationTypeNotDirect,
						PlaceholderQuotationTypeDirect,
						PlaceholderQuotationTypeIndirect,
						PlaceholderQuotationTypeComment,
						PlaceholderQuotationTypeSummary,
						PreviousReferenceIsNotPartOfMultipleCitation,
						PreviousReferenceIsPartOfSameMultipleCitationAsCurrent,
						PreviousReferenceIsPartOfMultipleCitationAtFirstPlace,
						PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowing,
						PreviousReferenceIsPartOfMultipleCitationAtLastPlace,
						StandardAbbreviationNotEmpty,
						InBibliographyContributionCitedBeforeParentReference,
						InBibliographyParentReferenceCitedBeforeContribution,
						InBibliographyParentReferenceOrSiblingContributionCitedBeforeContribution,
						InBibliographySiblingContributionCitedBeforeContribution, 
						InFootnotePreviousIsInSameFootnote, 
						InFootnotePreviousAndCurrentAreInConsecutiveFootnotes, 
						InFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotes, 
						InFootnotePreviousIsInFootnoteOfItsOwn, 
						ReferenceLanguageIsEnglish,
						ReferenceLanguageIsFrench,
						ReferenceLanguageIsGerman,
						ReferenceLanguageIsItalian,
						ReferenceLanguageIsJapanese,
						ReferenceLanguageIsPolish,
						ReferenceLanguageIsPortuguese,
						ReferenceLanguageIsSpanish,
						RepeatingFootnote,
						RepeatingFootnoteNonConsecutive, 
						RepeatingFootnoteParentReference, 
						RepeatingFootnoteParentOrOtherContribution, 
						RepeatingInTextCitation, 
						RepeatingInTextCitationParentReference, 
						RepeatingInTextCitationParentOrOtherContribution, 
						SameAuthorsOrEditorsOrOrganizationsAsPrevious,
						SamePageInPublicationAsPrevious,
						SameParagraphInPublicationAsPrevious,
						SameReferenceAndSamePageAsPrevious,
						SameReferenceAsPrevious,
						SeriesTitleMissing,
						VolumeMissing,
						YearMissing
					};
				// The same list object is returned on every call after the first, exposed only as
				// an enumerable.
				return _all;
			}
		}
		///<summary>authorsEqualEditors</summary>
		public static AuthorsEqualEditorsTemplateCondition AuthorsEqualEditors => AuthorsEqualEditorsTemplateCondition.Default;
		///<summary>authorsEqualParentAuthors</summary>
		public static AuthorsEqualParentAuthorsTemplateCondition AuthorsEqualParentAuthors => AuthorsEqualParentAuthorsTemplateCondition.Default;
		///<summary>authorsMissing</summary>
		public static AuthorsMissingTemplateCondition AuthorsMissing => AuthorsMissingTemplateCondition.Default;
		///<summary>authorsOrEditorsOrOrganizationsMissing</summary>
		public static AuthorsOrEditorsOrOrganizationsMissingTemplateCondition AuthorsOrEditorsOrOrganizationsMissing => AuthorsOrEditorsOrOrganizationsMissingTemplateCondition.Default;
		///<summary>authorsOrEditorsOrOrganizationsEqualPublishers</summary>
		public static AuthorsOrEditorsOrOrganizationsEqualPublishersTemplateCondition AuthorsOrEditorsOrOrganizationsEqualPublishers => AuthorsOrEditorsOrOrganizationsEqualPublishersTemplateCondition.Default;

		///<summary>collaboratorsAvailable</summary>
		public static CollaboratorsAvailableTemplateCondition CollaboratorsAvailable => CollaboratorsAvailableTemplateCondition.Default;

		///<summary>currentReferenceIsNotPartOfMultipleCitation</summary>
		public static CurrentReferenceIsNotPartOfMultipleCitationTemplateCondition CurrentReferenceIsNotPartOfMultipleCitation => CurrentReferenceIsNotPartOfMultipleCitationTemplateCondition.Default;
		///<summary>currentReferenceIsPartOfMultipleCitationAtFirstPlace</summary>
		public static CurrentReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition CurrentReferenceIsPartOfMultipleCitationAtFirstPlace => CurrentReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition.Default;
		///<summary>currentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowing</summary>
		public static CurrentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition CurrentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowing => CurrentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition.Default;
		///<summary>currentReferenceIsPartOfMultipleCitationAtLastPlace</summary>
		public static CurrentReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition CurrentReferenceIsPartOfMultipleCitationAtLastPlace => CurrentReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition.Default;
				///<summary>currentReferenceIsPartOfCaption</summary>
		public static CurrentReferenceIsPartOfCaptionTemplateCondition CurrentReferenceIsPartOfCaption => CurrentReferenceIsPartOfCaptionTemplateCondition.Default;
		///<summary>currentReferenceIsNotPartOfCaption</summary>
		public static CurrentReferenceIsNotPartOfCaptionTemplateCondition CurrentReferenceIsNotPartOfCaption => CurrentReferenceIsNotPartOfCaptionTemplateCondition.Default;

		///<summary>customField1NotEmpty</summary>
		public static CustomField1NotEmptyTemplateCondition CustomField1NotEmpty => CustomField1NotEmptyTemplateCondition.Default;
		///<summary>customField2NotEmpty</summary>
		public static CustomField2NotEmptyTemplateCondition CustomField2NotEmpty => CustomField2NotEmptyTemplateCondition.Default;
		///<summary>customField3NotEmpty</summary>
		public static CustomField3NotEmptyTemplateCondition CustomField3NotEmpty => CustomField3NotEmptyTemplateCondition.Default;
		///<summary>customField4NotEmpty</summary>
		public static CustomField4NotEmptyTemplateCondition CustomField4NotEmpty => CustomField4NotEmptyTemplateCondition.Default;
		///<summary>customField5NotEmpty</summary>
		public static CustomField5NotEmptyTemplateCondition CustomField5NotEmpty => CustomField5NotEmptyTemplateCondition.Default;
		///<summary>customField6NotEmpty</summary>
		public static CustomField6NotEmptyTemplateCondition CustomField6NotEmpty => CustomField6NotEmptyTemplateCondition.Default;
		///<summary>customField7NotEmpty</summary>
		public static CustomField7NotEmptyTemplateCondition CustomField7NotEmpty => CustomField7NotEmptyTemplateCondition.Default;
		///<summary>customField8NotEmpty</summary>
		public static CustomField8NotEmptyTemplateCondition CustomField8NotEmpty => CustomField8NotEmptyTemplateCondition.Default;
		///<summary>customField9NotEmpty</summary>
		public static CustomField9NotEmptyTemplateCondition CustomField9NotEmpty => CustomField9NotEmptyTemplateCondition.Default;

		///<summary>doiMissing</summary>
		public static DoiMissingTemplateCondition DoiMissing => DoiMissingTemplateCondition.Default;
		///<summary>doiAvailable</summary>
		public static DoiAvailableTemplateCondition DoiAvailable => DoiAvailableTemplateCondition.Default;

		///<summary>editionIsNumeric</summary>
		public static EditionIsNumericTemplateCondition EditionIsNumeric => EditionIsNumericTemplateCondition.Default;
		///<summary>editorsMissing</summary>
		public static EditorsMissingTemplateCondition EditorsMissing => EditorsMissingTemplateCondition.Default;

		///<summary>hasParentCitation</summary>
		public static HasParentCitationTemplateCondition HasParentCitation => HasParentCitationTemplateCondition.Default;
		///<summary>hasSiblingCitation</summary>
		public static HasSiblingCitationTemplateCondition HasSiblingCitation => HasSiblingCitationTemplateCondition.Default;

		///<summary>inBibliographyContributionCitedBeforeParentReferenceCondition</summary>
		public static InBibliographyContributionCitedBeforeParentReferenceTemplateCondition InBibliographyContributionCitedBeforeParentReference => InBibliographyContributionCitedBeforeParentReferenceTemplateCondition.Default;
		///<summary>inBibliographyParentReferenceCitedBeforeContributionCondition</summary>
		public static InBibliographyParentReferenceCitedBeforeContributionTemplateCondition InBibliographyParentReferenceCitedBeforeContribution => InBibliographyParentReferenceCitedBeforeContributionTemplateCondition.Default;
		///<summary>inBibliographyParentReferenceOrSiblingContributionCitedBeforeContributionCondition</summary>
		public static InBibliographyParentReferenceOrSiblingContributionCitedBeforeContributionTemplateCondition InBibliographyParentReferenceOrSiblingContributionCitedBeforeContribution => InBibliographyParentReferenceOrSiblingContributionCitedBeforeContributionTemplateCondition.Default;
		///<summary>inBibliographySiblingContributionCitedBeforeContributionCondition</summary>
		public static InBibliographySiblingContributionCitedBeforeContributionTemplateCondition InBibliographySiblingContributionCitedBeforeContribution => InBibliographySiblingContributionCitedBeforeContributionTemplateCondition.Default;


		///<summary>inFootnotePreviousIsInSameFootnoteCondition</summary>
		public static InFootnotePreviousIsInSameFootnoteTemplateCondition InFootnotePreviousIsInSameFootnote => InFootnotePreviousIsInSameFootnoteTemplateCondition.Default;
		///<summary>inFootnotePreviousAndCurrentAreInConsecutiveFootnotesCondition</summary>
		public static InFootnotePreviousAndCurrentAreInConsecutiveFootnotesTemplateCondition InFootnotePreviousAndCurrentAreInConsecutiveFootnotes => InFootnotePreviousAndCurrentAreInConsecutiveFootnotesTemplateCondition.Default;
		///<summary>inFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotesCondition</summary>
		public static InFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotesTemplateCondition InFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotes => InFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotesTemplateCondition.Default;
		///<summary>inFootnotePreviousIsInFootnoteOfItsOwnCondition</summary>
		public static InFootnotePreviousIsInFootnoteOfItsOwnTemplateCondition InFootnotePreviousIsInFootnoteOfItsOwn => InFootnotePreviousIsInFootnoteOfItsOwnTemplateCondition.Default;

		///<summary>inPrint</summary>
		public static InPrintTemplateCondition InPrint => InPrintTemplateCondition.Default;
		///<summary>inPrintWithDOI</summary>
		public static InPrintWithDOITemplateCondition InPrintWithDOI => InPrintWithDOITemplateCondition.Default;
		///<summary>inPrintWithoutDOI</summary>
		public static InPrintWithoutDOITemplateCondition InPrintWithoutDOI => InPrintWithoutDOITemplateCondition.Default;

		///<summary>numberMissing</summary>
		public static NumberMissingTemplateCondition NumberMissing => NumberMissingTemplateCondition.Default;
		///<summary>numberOfVolumesNotEmpty</summary>
		public static NumberOfVolumesNotEmptyTemplateCondition NumberOfVolumesNotEmpty => NumberOfVolumesNotEmptyTemplateCondition.Default;

		///<summary>oneAuthorAndOneEditor</summary>
		public static OneAuthorAndOneEditorTemplateCondition OneAuthorAndOneEditor => OneAuthorAndOneEditorTemplateCondition.Default;
		///<summary>onlineAddressMissing</summary>
		public static OnlineAddressMissingTemplateCondition OnlineAddressMissing => OnlineAddressMissingTemplateCondition.Default;
		///<summary>organizationsMissing</summary>
		public static OrganizationsMissingTemplateCondition OrganizationsMissing => OrganizationsMissingTemplateCondition.Default;
		///<summary>originalPublicationContainsData</summary>
		public static OriginalPublicationContainsDataTemplateCondition OriginalPublicationContainsData => OriginalPublicationContainsDataTemplateCondition.Default;
		///<summary>otherWorksBySameAuthorsOrEditorsOrOrganizationsAlsoCited</summary>
		public static OtherWorksBySameAuthorsOrEditorsOrOrganizationsAlsoCitedTemplateCondition OtherWorksBySameAuthorsOrEditorsOrOrganizationsAlsoCited => OtherWorksBySameAuthorsOrEditorsOrOrganizationsAlsoCitedTemplateCondition.Default;
		///<summary>otherWorksBySameAuthorsOrEditorsOrOrganizationsAndSameYearAlsoCited</summary>
		public static OtherWorksBySameAuthorsOrEditorsOrOrganizationsAndSameYearAlsoCitedTemplateCondition OtherWorksBySameAuthorsOrEditorsOrOrganizationsAndSameYearAlsoCited => OtherWorksBySameAuthorsOrEditorsOrOrganizationsAndSameYearAlsoCitedTemplateCondition.Default;

		///<summary>pageRangeMissing</summary>
		public static PageRangeMissingTemplateCondition PageRangeMissing => PageRangeMissingTemplateCondition.Default;
		///<summary>parentReferenceEditorsMissing</summary>
		public static ParentReferenceEditorsMissingTemplateCondition ParentReferenceEditorsMissing => ParentReferenceEditorsMissingTemplateCondition.Default;
		///<summary>parentReferencePublisherMissing</summary>
		public static ParentReferencePublisherMissingTemplateCondition ParentReferencePublisherMissing => ParentReferencePublisherMissingTemplateCondition.Default;
		///<summary>parentReferenceSeriesTitleMissing</summary>
		public static ParentReferenceSeriesTitleMissingTemplateCondition ParentReferenceSeriesTitleMissing => ParentReferenceSeriesTitleMissingTemplateCondition.Default;
		///<summary>periodicalMissing</summary>
		public static PeriodicalMissingTemplateCondition PeriodicalMissing => PeriodicalMissingTemplateCondition.Default;
		///<summary>periodicalPaginationIsAnnually</summary>
		public static PeriodicalPaginationIsAnnuallyTemplateCondition PeriodicalPaginationIsAnnually => PeriodicalPaginationIsAnnuallyTemplateCondition.Default;
		///<summary>periodicalPaginationIsInFascicles</summary>
		public static PeriodicalPaginationIsInFasciclesTemplateCondition PeriodicalPaginationIsInFascicles => PeriodicalPaginationIsInFasciclesTemplateCondition.Default;

		///<summary>placeholderCitationEmptyQuotationPageRange</summary>
		public static PlaceholderCitationEmptyQuotationPageRangeTemplateCondition PlaceholderCitationEmptyQuotationPageRange => PlaceholderCitationEmptyQuotationPageRangeTemplateCondition.Default;
		///<summary>placeholderCitationFormatNoPar</summary>
		public static PlaceholderCitationFormatNoParTemplateCondition PlaceholderCitationFormatNoPar => PlaceholderCitationFormatNoParTemplateCondition.Default;
		///<summary>placeholderCitationFormatPersonOnly</summary>
		public static PlaceholderCitationFormatPersonOnlyTemplateCondition PlaceholderCitationFormatPersonOnly => PlaceholderCitationFormatPersonOnlyTemplateCondition.Default;
		///<summary>placeholderCitationFormatYearOnly</summary>
		public static PlaceholderCitationFormatYearOnlyTemplateCondition PlaceholderCitationFormatYearOnly => PlaceholderCitationFormatYearOnlyTemplateCondition.Default;
		///<summary>placeholderCitationFormatOption1</summary>
		public static PlaceholderCitationFormatOption1TemplateCondition PlaceholderCitationFormatOption1 => PlaceholderCitationFormatOption1TemplateCondition.Default;
		///<summary>placeholderCitationFormatOption2</summary>
		public static PlaceholderCitationFormatOption2TemplateCondition PlaceholderCitationFormatOption2 => PlaceholderCitationFormatOption2TemplateCondition.Default;
		///<summary>placeholderCitationFormatOption3</summary>
		public static PlaceholderCitationFormatOption3TemplateCondition PlaceholderCitationFormatOption3 => PlaceholderCitationFormatOption3TemplateCondition.Default;

		///<summary>placeholderCitationQuotationTypeNone</summary>
		public static PlaceholderCitationQuotationTypeNoneTemplateCondition PlaceholderQuotationTypeNone => PlaceholderCitationQuotationTypeNoneTemplateCondition.Default;
		///<summary>placeholderCitationQuotationTypeNotDirect</summary>
		public static PlaceholderCitationQuotationTypeNotDirectTemplateCondition PlaceholderQuotationTypeNotDirect => PlaceholderCitationQuotationTypeNotDirectTemplateCondition.Default;
		///<summary>placeholderCitationQuotationTypeDirect</summary>
		public static PlaceholderCitationQuotationTypeDirectTemplateCondition PlaceholderQuotationTypeDirect => PlaceholderCitationQuotationTypeDirectTemplateCondition.Default;
		///<summary>placeholderCitationQuotationTypeIndirect</summary>
		public static PlaceholderCitationQuotationTypeIndirectTemplateCondition PlaceholderQuotationTypeIndirect => PlaceholderCitationQuotationTypeIndirectTemplateCondition.Default;
		///<summary>placeholderCitationQuotationTypeComment</summary>
		public static PlaceholderCitationQuotationTypeCommentTemplateCondition PlaceholderQuotationTypeComment => PlaceholderCitationQuotationTypeCommentTemplateCondition.Default;
		///<summary>placeholderCitationQuotationTypeSummary</summary>
		public static PlaceholderCitationQuotationTypeSummaryTemplateCondition PlaceholderQuotationTypeSummary => PlaceholderCitationQuotationTypeSummaryTemplateCondition.Default;

		///<summary>previousReferenceIsNotPartOfMultipleCitation</summary>
		public static PreviousReferenceIsNotPartOfMultipleCitationTemplateCondition PreviousReferenceIsNotPartOfMultipleCitation => PreviousReferenceIsNotPartOfMultipleCitationTemplateCondition.Default;
		///<summary>previousReferenceIsPartOfSameMultipleCitationAsCurrent</summary>
		public static PreviousReferenceIsPartOfSameMultipleCitationAsCurrentTemplateCondition PreviousReferenceIsPartOfSameMultipleCitationAsCurrent => PreviousReferenceIsPartOfSameMultipleCitationAsCurrentTemplateCondition.Default;
		///<summary>previousReferenceIsPartOfMultipleCitationAtFirstPlace</summary>
		public static PreviousReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition PreviousReferenceIsPartOfMultipleCitationAtFirstPlace => PreviousReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition.Default;
		///<summary>previousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowing</summary>
		public static PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowing => PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition.Default;
		///<summary>previousReferenceIsPartOfMultipleCitationAtLastPlace</summary>
		public static PreviousReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition PreviousReferenceIsPartOfMultipleCitationAtLastPlace => PreviousReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition.Default;

		///<summary>referenceLanguageIsEnglish</summary>
		public static ReferenceLanguageIsEnglishTemplateCondition ReferenceLanguageIsEnglish => ReferenceLanguageIsEnglishTemplateCondition.Default;
		///<summary>referenceLanguageIsFrench</summary>
		public static ReferenceLanguageIsFrenchTemplateCondition ReferenceLanguageIsFrench => ReferenceLanguageIsFrenchTemplateCondition.Default;
		///<summary>referenceLanguageIsGerman</summary>
		public static ReferenceLanguageIsGermanTemplateCondition ReferenceLanguageIsGerman => ReferenceLanguageIsGermanTemplateCondition.Default;
		///<summary>referenceLanguageIsItalian</summary>
		public static ReferenceLanguageIsItalianTemplateCondition ReferenceLanguageIsItalian => ReferenceLanguageIsItalianTemplateCondition.Default;
		///<summary>referenceLanguageIsJapanese</summary>
		public static ReferenceLanguageIsJapaneseTemplateCondition ReferenceLanguageIsJapanese => ReferenceLanguageIsJapaneseTemplateCondition.Default;
		///<summary>referenceLanguageIsPolish</summary>
		public static ReferenceLanguageIsPolishTemplateCondition ReferenceLanguageIsPolish => ReferenceLanguageIsPolishTemplateCondition.Default;
		///<summary>referenceLanguageIsPortuguese</summary>
		public static ReferenceLanguageIsPortugueseTemplateCondition ReferenceLanguageIsPortuguese => ReferenceLanguageIsPortugueseTemplateCondition.Default;
		///<summary>referenceLanguageIsSpanish</summary>
		public static ReferenceLanguageIsSpanishTemplateCondition ReferenceLanguageIsSpanish => ReferenceLanguageIsSpanishTemplateCondition.Default;

		///<summary>repeatingFootnote</summary>
		public static RepeatingFootnoteTemplateCondition RepeatingFootnote => RepeatingFootnoteTemplateCondition.Default;
		///<summary>repeatingFootnoteNonConsecutive</summary>
		public static RepeatingFootnoteNonConsecutiveTemplateCondition RepeatingFootnoteNonConsecutive => RepeatingFootnoteNonConsecutiveTemplateCondition.Default;
		///<summary>repeatingFootnoteParentReference</summary>
		public static RepeatingFootnoteParentReferenceTemplateCondition RepeatingFootnoteParentReference => RepeatingFootnoteParentReferenceTemplateCondition.Default;
		///<summary>repeatingFootnoteParentOrOtherContribution</summary>
		public static RepeatingFootnoteParentOrOtherContributionTemplateCondition RepeatingFootnoteParentOrOtherContribution => RepeatingFootnoteParentOrOtherContributionTemplateCondition.Default;

		///<summary>repeatingInTextCitation</summary>
		public static RepeatingInTextCitationTemplateCondition RepeatingInTextCitation => RepeatingInTextCitationTemplateCondition.Default;
		///<summary>repeatingInTextCitationParentReference</summary>
		public static RepeatingInTextCitationParentReferenceTemplateCondition RepeatingInTextCitationParentReference => RepeatingInTextCitationParentReferenceTemplateCondition.Default;
		///<summary>repeatingInTextCitationParentOrOtherContribution</summary>
		public static RepeatingInTextCitationParentOrOtherContributionTemplateCondition RepeatingInTextCitationParentOrOtherContribution => RepeatingInTextCitationParentOrOtherContributionTemplateCondition.Default;

		///<summary>sameAuthorsAsPreviousCondition</summary>
		public static SameAuthorsAsPreviousTemplateCondition SameAuthorsAsPrevious => SameAuthorsAsPreviousTemplateCondition.Default;
		///<summary>sameAuthorsOrEditorsOrOrganizationsAsPreviousCondition</summary>
		public static SameAuthorsOrEditorsOrOrganizationsAsPreviousTemplateCondition SameAuthorsOrEditorsOrOrganizationsAsPrevious => SameAuthorsOrEditorsOrOrganizationsAsPreviousTemplateCondition.Default;
		///<summary>sameEditorsAsPreviousCondition</summary>
		public static SameEditorsAsPreviousTemplateCondition SameEditorsAsPrevious => SameEditorsAsPreviousTemplateCondition.Default;
		///<summary>samePageInPublicationAsPreviousCondition</summary>
		public static SamePageInPublicationAsPreviousTemplateCondition SamePageInPublicationAsPrevious => SamePageInPublicationAsPreviousTemplateCondition.Default;
		///<summary>sameParagraphInPublicationAsPreviousCondition</summary>
		public static SameParagraphInPublicationAsPreviousTemplateCondition SameParagraphInPublicationAsPrevious => SameParagraphInPublicationAsPreviousTemplateCondition.Default;
		///<summary>sameReferenceAndSamePageAsPreviousCondition</summary>
		public static SameReferenceAndSamePageAsPreviousTemplateCondition SameReferenceAndSamePageAsPrevious => SameReferenceAndSamePageAsPreviousTemplateCondition.Default;
		///<summary>sameReferenceAsPreviousCondition</summary>
		public static SameReferenceAsPreviousTemplateCondition SameReferenceAsPrevious => SameReferenceAsPreviousTemplateCondition.Default;

		///<summary>seriesTitleMissing</summary>
		public static SeriesTitleMissingTemplateCondition SeriesTitleMissing => SeriesTitleMissingTemplateCondition.Default;
		///<summary>standardAbbreviationNotEmpty</summary>
		public static SpecificField1NotEmptyTemplateCondition StandardAbbreviationNotEmpty => SpecificField1NotEmptyTemplateCondition.Default;
		///<summary>volumeMissing</summary>
		public static VolumeMissingTemplateCondition VolumeMissing => VolumeMissingTemplateCondition.Default;
		///<summary>yearMissing</summary>
		public static YearMissingTemplateCondition YearMissing => YearMissingTemplateCondition.Default;
		#endregion
	}
}
