/*
 * Declares the value sets the citation code uses for ambiguity resolving, bibliography grouping
 * and omissions, bookmarks, template conditions and citation formats. Members without explicit
 * values are numbered from 0 in declaration order, and AmbiguityResolving is the one Flags enum,
 * with a bit per strategy.
 */
using System;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Strategies combine as bits; AddFirstNames with AddLetterAfterYear is 1 + 4 = 5.
	/// </summary>
	[Flags]
	public enum AmbiguityResolving
	{
		None = 0,
		AddFirstNames = 1,
		AddPersonsUntilCitationIsUnique = 2,
		AddLetterAfterYear = 4
	}

	/// <summary>
	/// With Auto, ReferenceAmbiguityResolver gives the first reference of an author-and-year key no
	/// letter and the second and third "b" and "c"; any other value gives a letter to the first
	/// reference too, "a", then "b" and so on. References with no authors, editors or organizations
	/// get no letter at all.
	/// </summary>
	public enum AppendIdentifyingLetterTo
	{
		Auto,
		CitationKey,
		Year,
		Both,
		None,
	}

	public enum AutoFirstLetterCapitalization
	{
		None,
		StartTextInFootnotesForLiteralElements,
		StartTextInFootnotesForAllElements,
		Always,
		/// <summary>
		/// A second name for StartTextInFootnotesForLiteralElements (1); both names select the same
		/// behaviour.
		/// </summary>
		OnlyOnReferencesAndFootnotes = StartTextInFootnotesForLiteralElements
	}

	public enum BibliographyGroupingCaptionType
	{
		Auto,
		Manual
	}

	public enum BibliographyGroupingMode
	{
		All,
		Single
	}

	/// <summary>
	/// Implicit numbering: Groups is 0, CustomField1 is 5, CustomField9 is 13 and Categories is 22.
	/// </summary>
	public enum BibliographyGroupingType
	{
		Groups,
		SavedSearches,
		ReferenceTypes,
		Keywords,
		Tasks,
		CustomField1,
		CustomField2,
		CustomField3,
		CustomField4,
		CustomField5,
		CustomField6,
		CustomField7,
		CustomField8,
		CustomField9,
		CreatedBy,
		ModifiedBy,
		AuthorsOrEditorsOrInstitutions,
		YearResolved,
		Periodical,
		Publishers,
		SeriesTitle,
		Caption,
		Categories
	}

	public enum BibliographyRepeatedPersonsOmissionHandling
	{
		None,
		Standard,
		Special
	}

	public enum BookmarkTargetType
	{
		Undefined,
		Reference,
		KnowledgeItem,
		Keyword,
		Category,
		Placeholder,
		Hyperlink,
		SectionBibliography
	}

	public enum BookmarkUnitType
	{
		/// <summary>
		/// The only member, so its value 0 is also the default.
		/// </summary>
		ReferenceId
	}

	/// <summary>
	/// Values are implicit, so a member inserted in the middle renumbers every member after it; a
	/// condition stored as a number would then read back as a different one.
	/// </summary>
	public enum BuiltInTemplateConditionId
	{
		None,
		AuthorsEqualEditors,
		AuthorsEqualParentAuthors,
		AuthorsMissing,
		AuthorsOrEditorsOrOrganizationsMissing,
		AuthorsOrEditorsOrOrganizationsEqualPublishers,
		CollaboratorsAvailable,
		CustomField1NotEmpty,
		CustomField2NotEmpty,
		CustomField3NotEmpty,
		CustomField4NotEmpty,
		CustomField5NotEmpty,
		CustomField6NotEmpty,
		CustomField7NotEmpty,
		CustomField8NotEmpty,
		CustomField9NotEmpty,
		CurrentReferenceIsNotPartOfMultipleCitation,
		CurrentReferenceIsPartOfMultipleCitationAtFirstPlace,
		CurrentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowing,
		CurrentReferenceIsPartOfMultipleCitationAtLastPlace,
		CurrentReferenceIsPartOfCaption,
		CurrentReferenceIsNotPartOfCaption,
		DoiAvailable,
		DoiMissing,
		EditionIsNumeric,
		EditorsMissing,
		HasParentCitation,
		HasSiblingCitation,
		InPrint,
		InPrintWithDOI,
		InPrintWithoutDOI,
		InFootnotePreviousIsInSameFootnote,
		InFootnotePreviousAndCurrentAreInConsecutiveFootnotes,
		InFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotes,
		InFootnotePreviousIsInFootnoteOfItsOwn,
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
		PlaceholderCitationFormatPersonOnly,
		PlaceholderCitationFormatYearOnly,
		PlaceholderCitationFormatOption1,
		PlaceholderCitationFormatOption2,
		PlaceholderCitationFormatOption3,
		PlaceholderCitationQuotationTypeNone,
		PlaceholderCitationQuotationTypeNotDirect,
		PlaceholderCitationQuotationTypeDirect,
		PlaceholderCitationQuotationTypeIndirect,
		PlaceholderCitationQuotationTypeComment,
		PlaceholderCitationQuotationTypeSummary,
		PreviousReferenceIsNotPartOfMultipleCitation,
		PreviousReferenceIsPartOfSameMultipleCitationAsCurrent,
		PreviousReferenceIsPartOfMultipleCitationAtFirstPlace,
		PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowing,
		PreviousReferenceIsPartOfMultipleCitationAtLastPlace,
		SpecificField1NotEmpty,
		InBibliographyContributionCitedBeforeParentReference,
		InBibliographyParentReferenceCitedBeforeContribution,
		InBibliographyParentReferenceOrSiblingContributionCitedBeforeContribution,
		InBibliographySiblingContributionCitedBeforeContribution,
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
		SameAuthorsAsPrevious,
		SameAuthorsOrEditorsOrOrganizationsAsPrevious,
		SameEditorsAsPrevious,
		SameReferenceAndSamePageAsPrevious,
		SameReferenceAsPrevious,
		SamePageInPublicationAsPrevious,
		SameParagraphInPublicationAsPrevious,
		SeriesTitleMissing,
		VolumeMissing,
		YearMissing
	}

	public enum CitationFormat
	{
		/// <summary>
		/// AuthorDate is 0, so an unset format reads as AuthorDate.
		/// </summary>
		AuthorDate,
		Author,
		Label,
		Numeric,
		Note
	}

	public enum CitationPreviewType
	{
		Standard,
		StyleEditor,
		LargeTitlePreview
	}

	public enum CitationReferencingType
	{
		AuthorYearCitationKey,
		ReferenceNumber
	}
}
