/*
 * Describes each citation style analysis property by its id: the .NET type its values take,
 * whether it is shared between master and derived styles or kept per derived style, a display
 * name, and how to read its value from a CitationStyleAnalysis. One descriptor instance per id is
 * built during static initialization and exposed through static properties, and callers never
 * construct one. GetPropertyDescriptor turns an id or a member name into that shared instance, and
 * GetPropertyDescriptors enumerates them over the enum values. The id-based switches in DataType,
 * GetValue and the id lookup must list the same ids, because an id missing from one of them yields
 * null there.
 */
using System.Collections.Generic;
using System.Globalization;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Properties;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Sealed and with only a private constructor, so the static members below are the only source
	/// of instances. GetPropertyDescriptor hands back those same objects rather than building new
	/// ones, so code can compare descriptors by reference. A descriptor stores nothing but its id
	/// and its name. Every other answer is computed on each access by switching on PropertyId, so
	/// there is no cached state to keep in step.
	/// </summary>
	public sealed class CitationStyleAnalysisPropertyDescriptor
	{
		/// <summary>
		/// Called only from the static initializers further down. It reads no other static member,
		/// so the textual order of those initializers does not matter and no descriptor can see
		/// another one that is half built.
		/// </summary>
		private CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId propertyId)
		{
			// PropertyId is the only real input. DataType, Scope, GetValue and the localized name
			// are all derived from it on demand, and both setters are private, so neither value
			// changes after this constructor returns.
			PropertyId = propertyId;
			// Type.GetEnumName returns the declared member name for a defined value, so
			// BibliographyUsesDoi gives "BibliographyUsesDoi". It would return null for a value no
			// member defines, but only named constants are passed here. Name is therefore the
			// invariant, culture-independent key, while GetNameLocalized supplies display text.
			Name = typeof(CitationStyleAnalysisPropertyId).GetEnumName(propertyId);
		}

		#region Properties

		/// <summary>
		/// Computed on every read by switching on PropertyId, and no result is cached. Ids that
		/// share a kind of value are grouped under one return. For example,
		/// ShortCitationIndexInBibliographyBracketPosition falls to StyleFinderPropertyPosition,
		/// and each *FontStyle id listed maps to StyleFinderBasicFontStyle. An id with no case
		/// returns null, so callers that build editors, columns or converters from this type have
		/// to handle a null type.
		/// </summary>
		public System.Type DataType
		{
			get
			{
				switch (PropertyId)
				{
					// These four ids cover how lists of authors, editors, places of publication
					// and short-citation names are enumerated, and they share one value type.
					case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsEnumeration:
					case CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsEnumeration:
					case CitationStyleAnalysisPropertyId.BibliographyBookPlaceOfPublicationEnumeration:
					case CitationStyleAnalysisPropertyId.ShortCitationAuthorsEditorsOrOrganizationsEnumeration:
						return typeof(BackOffice.StyleFinderEnumeration);

					case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsFirstNameFormat:
					case CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsFirstNameFormat:
						return typeof(StyleFinderPersonFirstNameFormat);

					// Both separator ids share StyleFinderEnumerationSeparator, so DataType alone
					// does not tell them apart. Code that must treat them differently has to
					// switch on PropertyId instead.
					case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsLastAuthorSeparator:
					case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsSeparator:
						return typeof(StyleFinderEnumerationSeparator);

					case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsLastNameFontStyle:
					case CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsLastNameFontStyle:
					case CitationStyleAnalysisPropertyId.BibliographyBookTitleFontStyle:
					case CitationStyleAnalysisPropertyId.BibliographyJournalArticlePeriodicalNameFontStyle:
					case CitationStyleAnalysisPropertyId.BibliographyJournalArticleTitleFontStyle:
					case CitationStyleAnalysisPropertyId.ShortCitationAuthorsEditorsOrOrganizationsFontStyle:
					case CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyFontStyle:
						return typeof(StyleFinderBasicFontStyle);

					case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsNameOrder:
					case CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsNameOrder:
						return typeof(StyleFinderPersonNameOrder);

					// This is the largest group. Ids whose names read as yes/no questions,
					// including GeneralCompilationErrors and
					// ShortCitationQuotationPageRangeHasFormattingError, all declare
					// StyleFinderStyleUsesProperty rather than bool. Nothing in this class checks
					// that the member GetValue reads actually has this type, so the two switches
					// have to be kept in agreement by hand.
					case CitationStyleAnalysisPropertyId.BibliographyBookEditionUsesSuperscript:
					case CitationStyleAnalysisPropertyId.BibliographyBookTitleUsesQuotationMarks:
					case CitationStyleAnalysisPropertyId.BibliographyBookUsesEdition:
					case CitationStyleAnalysisPropertyId.BibliographyBookUsesPublisher:
					case CitationStyleAnalysisPropertyId.BibliographyBookUsesSeriesTitle:
					case CitationStyleAnalysisPropertyId.BibliographyBookYearSucceedsAuthor:
					case CitationStyleAnalysisPropertyId.BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks:
					case CitationStyleAnalysisPropertyId.BibliographyInternetDocumentOnlineAddressUsesPrefix:
					case CitationStyleAnalysisPropertyId.BibliographyInternetDocumentUsesAccessDate:
					case CitationStyleAnalysisPropertyId.BibliographyJournalArticleIssueNumberUsesPrefix:
					case CitationStyleAnalysisPropertyId.BibliographyJournalArticlePageRangeUsesPrefix:
					case CitationStyleAnalysisPropertyId.BibliographyJournalArticlePeriodicalNameUsesAbbreviation:
					case CitationStyleAnalysisPropertyId.BibliographyJournalArticleTitleUsesQuotationMarks:
					case CitationStyleAnalysisPropertyId.BibliographyJournalArticleUsesIssueNumber:
					case CitationStyleAnalysisPropertyId.BibliographyJournalArticleUsesPeriodicalName:
					case CitationStyleAnalysisPropertyId.BibliographyJournalArticleVolumeUsesPrefix:
					case CitationStyleAnalysisPropertyId.BibliographyUsesDoi:
					case CitationStyleAnalysisPropertyId.BibliographyUsesIssueNumber:
					case CitationStyleAnalysisPropertyId.BibliographyUsesPublisher:
					case CitationStyleAnalysisPropertyId.BibliographyUsesPubMedId:
					case CitationStyleAnalysisPropertyId.BibliographyUsesPMCID:
					case CitationStyleAnalysisPropertyId.GeneralCompilationErrors:
					case CitationStyleAnalysisPropertyId.GeneralHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage:
					case CitationStyleAnalysisPropertyId.GeneralJournalArticleHasFormattingBasedOnPagination:
					case CitationStyleAnalysisPropertyId.GeneralJournalArticleUsesYearAndOriginalPublication:
					case CitationStyleAnalysisPropertyId.GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy:
					case CitationStyleAnalysisPropertyId.GeneralUsesBibliography:
					case CitationStyleAnalysisPropertyId.GeneralUsesCitationKey:
					case CitationStyleAnalysisPropertyId.GeneralUsesFirstFootnoteCitationNumber:
					case CitationStyleAnalysisPropertyId.GeneralUsesFullReferenceInBibliography:
					case CitationStyleAnalysisPropertyId.GeneralUsesFullReferenceInFootnote:
					case CitationStyleAnalysisPropertyId.GeneralUsesIndexInBibliography:
					case CitationStyleAnalysisPropertyId.GeneralUsesLiteralElementIbid:
					case CitationStyleAnalysisPropertyId.GeneralUsesOriginalPublication:
					case CitationStyleAnalysisPropertyId.GeneralUsesQuotationPrefixVgl:
					case CitationStyleAnalysisPropertyId.GeneralUsesRepeatedFootnoteCitationConditionalTemplates:
					case CitationStyleAnalysisPropertyId.GeneralUsesRepeatedInTextCitationConditionalTemplates:
					case CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyUsesSuperscript:
					case CitationStyleAnalysisPropertyId.ShortCitationIsInSquareBrackets:
					case CitationStyleAnalysisPropertyId.ShortCitationQuotationPageRangeHasFormattingError:
					case CitationStyleAnalysisPropertyId.ShortCitationQuotationPageRangeUsesPrefix:
					case CitationStyleAnalysisPropertyId.ShortCitationUsesQuotationPageRange:
						return typeof(StyleFinderStyleUsesProperty);

					// ShortCitationIndexInBibliographyBracketType is grouped with the punctuation
					// ids and shares StyleFinderPunctuationBefore. Its sibling BracketPosition
					// gets a separate position type just below.
					case CitationStyleAnalysisPropertyId.BibliographyBookPunctuationBeforeYear:
					case CitationStyleAnalysisPropertyId.BibliographyBookPunctuationBeforeTitle:
					case CitationStyleAnalysisPropertyId.BibliographyJournalArticlePunctuationBeforeYear:
					case CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyBracketType:
					case CitationStyleAnalysisPropertyId.ShortCitationQuotationPageRangePunctuationBefore:
					case CitationStyleAnalysisPropertyId.ShortCitationYearPunctuationBefore:
						return typeof(StyleFinderPunctuationBefore);

					// BracketPosition is the only id declaring StyleFinderPropertyPosition, and
					// GeneralBibliographySorting is the only one declaring
					// StyleFinderBibliographySorting.
					case CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyBracketPosition:
						return typeof(StyleFinderPropertyPosition);

					case CitationStyleAnalysisPropertyId.GeneralBibliographySorting:
						return typeof(StyleFinderBibliographySorting);

					// Metadata ids declare string, including ones whose names suggest dates, flags
					// or numbers, such as GeneralCreatedOn, GeneralIsMaster and
					// GeneralStoredSchemaVersion. No value is converted anywhere in this class.
					// Anything that formats or parses by DataType therefore relies on the analysis
					// member returning a string for each of these ids.
					case CitationStyleAnalysisPropertyId.GeneralAbbreviations:
					case CitationStyleAnalysisPropertyId.GeneralBasedOnStyleName:
					case CitationStyleAnalysisPropertyId.GeneralComponentPartScripts:
					case CitationStyleAnalysisPropertyId.GeneralConcentrationAreas:
					case CitationStyleAnalysisPropertyId.GeneralContentVersion:
					case CitationStyleAnalysisPropertyId.GeneralCreatedOn:
					case CitationStyleAnalysisPropertyId.GeneralFileName:
					case CitationStyleAnalysisPropertyId.GeneralId:
					case CitationStyleAnalysisPropertyId.GeneralInternalName:
					case CitationStyleAnalysisPropertyId.GeneralIsDuplicate:
					case CitationStyleAnalysisPropertyId.GeneralIsMaster:
					case CitationStyleAnalysisPropertyId.GeneralKeywords:
					case CitationStyleAnalysisPropertyId.GeneralLanguage:
					case CitationStyleAnalysisPropertyId.GeneralMasterId:
					case CitationStyleAnalysisPropertyId.GeneralMasterReplicaGroup:
					case CitationStyleAnalysisPropertyId.GeneralModifiedBy:
					case CitationStyleAnalysisPropertyId.GeneralModifiedOn:
					case CitationStyleAnalysisPropertyId.GeneralStoredSchemaVersion:
						return typeof(string);

					// GeneralCitationSystem is the only id here whose type is neither a
					// StyleFinder type nor string.
					case CitationStyleAnalysisPropertyId.GeneralCitationSystem:
						return typeof(CitationSystem);

					// Reached by any id not listed above, including a value cast from an integer
					// that no enum member defines.
					default:
						return null;
				}
			}
		}

		/// <summary>
		/// Set once in the constructor from the enum member name. The setter is private and only
		/// the constructor writes it. Unlike ToString, it stays the same under any UI culture,
		/// which makes it suitable as a lookup key.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Like DataType, this is computed on every read. Only the three ids below are kept per
		/// derived style. Every other id counts as shared, including ids without a DataType or
		/// GetValue case. For example, GeneralKeywords gives IndividualPerDerivedStyle, while
		/// GeneralLanguage gives SharedBetweenMasterAndDerivedStyles.
		/// </summary>
		public CitationStyleAnalysisPropertyScope Scope
		{
			get
			{
				// Adding an id that must stay per derived style means adding a case label here.
				// Without one, the default silently classes it as shared.
				switch (PropertyId)
				{
					case CitationStyleAnalysisPropertyId.GeneralIsMaster:
					case CitationStyleAnalysisPropertyId.GeneralIsDuplicate:
					case CitationStyleAnalysisPropertyId.GeneralKeywords:
						return CitationStyleAnalysisPropertyScope.IndividualPerDerivedStyle;

					default:
						return CitationStyleAnalysisPropertyScope.SharedBetweenMasterAndDerivedStyles;
				}
			}
		}

		/// <summary>
		/// The key every switch in this class branches on. It is assigned only by the constructor,
		/// so a descriptor never changes which property it describes.
		/// </summary>
		public CitationStyleAnalysisPropertyId PropertyId { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Returns the id boxed as System.Enum, so code that handles several enum-keyed descriptor
		/// kinds can take the id without knowing this concrete enum type. Each call boxes again, so
		/// two results compare equal with Equals but are not guaranteed to be the same reference.
		/// </summary>
		public System.Enum GetPropertyIdAsEnum()
		{
			return PropertyId;
		}

		/// <summary>
		/// Reads the one member of the given analysis chosen by PropertyId and returns it as
		/// object, boxed if the member is a value type. For each listed id the analysis is
		/// dereferenced, so a null analysis throws NullReferenceException. For an id with no case,
		/// null comes back without the analysis being touched. A null result is therefore
		/// ambiguous: either the id is unmapped or the member itself held null.
		/// </summary>
		public object GetValue(CitationStyleAnalysis analysis)
		{
			switch (PropertyId)
			{
				// Each case reads the analysis member of the same name, with one exception for
				// concentration areas further down. Adding an id means adding a case here as well
				// as in DataType, Scope if needed, and GetPropertyDescriptor, plus a static
				// descriptor.
				case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsEnumeration:
					return analysis.BibliographyBookAuthorsEnumeration;

				case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsFirstNameFormat:
					return analysis.BibliographyBookAuthorsFirstNameFormat;

				case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsLastAuthorSeparator:
					return analysis.BibliographyBookAuthorsLastAuthorSeparator;

				case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsLastNameFontStyle:
					return analysis.BibliographyBookAuthorsLastNameFontStyle;

				case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsNameOrder:
					return analysis.BibliographyBookAuthorsNameOrder;

				case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsSeparator:
					return analysis.BibliographyBookAuthorsSeparator;

				case CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsEnumeration:
					return analysis.BibliographyBookEditedEditorsEnumeration;

				case CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsFirstNameFormat:
					return analysis.BibliographyBookEditedEditorsFirstNameFormat;

				case CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsLastNameFontStyle:
					return analysis.BibliographyBookEditedEditorsLastNameFontStyle;

				case CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsNameOrder:
					return analysis.BibliographyBookEditedEditorsNameOrder;

				case CitationStyleAnalysisPropertyId.BibliographyBookEditionUsesSuperscript:
					return analysis.BibliographyBookEditionUsesSuperscript;

				case CitationStyleAnalysisPropertyId.BibliographyBookPlaceOfPublicationEnumeration:
					return analysis.BibliographyBookPlaceOfPublicationEnumeration;

				case CitationStyleAnalysisPropertyId.BibliographyBookPunctuationBeforeTitle:
					return analysis.BibliographyBookPunctuationBeforeTitle;

				case CitationStyleAnalysisPropertyId.BibliographyBookPunctuationBeforeYear:
					return analysis.BibliographyBookPunctuationBeforeYear;

				case CitationStyleAnalysisPropertyId.BibliographyBookTitleFontStyle:
					return analysis.BibliographyBookTitleFontStyle;

				case CitationStyleAnalysisPropertyId.BibliographyBookTitleUsesQuotationMarks:
					return analysis.BibliographyBookTitleUsesQuotationMarks;

				case CitationStyleAnalysisPropertyId.BibliographyBookUsesEdition:
					return analysis.BibliographyBookUsesEdition;

				case CitationStyleAnalysisPropertyId.BibliographyBookUsesPublisher:
					return analysis.BibliographyBookUsesPublisher;

				case CitationStyleAnalysisPropertyId.BibliographyBookUsesSeriesTitle:
					return analysis.BibliographyBookUsesSeriesTitle;

				case CitationStyleAnalysisPropertyId.BibliographyBookYearSucceedsAuthor:
					return analysis.BibliographyBookYearSucceedsAuthor;

				case CitationStyleAnalysisPropertyId.BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks:
					return analysis.BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks;

				case CitationStyleAnalysisPropertyId.BibliographyInternetDocumentOnlineAddressUsesPrefix:
					return analysis.BibliographyInternetDocumentOnlineAddressUsesPrefix;

				case CitationStyleAnalysisPropertyId.BibliographyInternetDocumentUsesAccessDate:
					return analysis.BibliographyInternetDocumentUsesAccessDate;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticleIssueNumberUsesPrefix:
					return analysis.BibliographyJournalArticleIssueNumberUsesPrefix;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticlePageRangeUsesPrefix:
					return analysis.BibliographyJournalArticlePageRangeUsesPrefix;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticlePeriodicalNameFontStyle:
					return analysis.BibliographyJournalArticlePeriodicalNameFontStyle;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticlePeriodicalNameUsesAbbreviation:
					return analysis.BibliographyJournalArticlePeriodicalNameUsesAbbreviation;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticlePunctuationBeforeYear:
					return analysis.BibliographyJournalArticlePunctuationBeforeYear;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticleTitleFontStyle:
					return analysis.BibliographyJournalArticleTitleFontStyle;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticleTitleUsesQuotationMarks:
					return analysis.BibliographyJournalArticleTitleUsesQuotationMarks;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticleUsesIssueNumber:
					return analysis.BibliographyJournalArticleUsesIssueNumber;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticleUsesPeriodicalName:
					return analysis.BibliographyJournalArticleUsesPeriodicalName;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticleVolumeUsesPrefix:
					return analysis.BibliographyJournalArticleVolumeUsesPrefix;

				case CitationStyleAnalysisPropertyId.BibliographyUsesDoi:
					return analysis.BibliographyUsesDoi;

				case CitationStyleAnalysisPropertyId.BibliographyUsesIssueNumber:
					return analysis.BibliographyUsesIssueNumber;

				case CitationStyleAnalysisPropertyId.BibliographyUsesPublisher:
					return analysis.BibliographyUsesPublisher;

				case CitationStyleAnalysisPropertyId.BibliographyUsesPubMedId:
					return analysis.BibliographyUsesPubMedId;

				case CitationStyleAnalysisPropertyId.BibliographyUsesPMCID:
					return analysis.BibliographyUsesPMCID;

				case CitationStyleAnalysisPropertyId.GeneralAbbreviations:
					return analysis.GeneralAbbreviations;

				case CitationStyleAnalysisPropertyId.GeneralBasedOnStyleName:
					return analysis.GeneralBasedOnStyleName;

				case CitationStyleAnalysisPropertyId.GeneralBibliographySorting:
					return analysis.GeneralBibliographySorting;

				case CitationStyleAnalysisPropertyId.GeneralCitationSystem:
					return analysis.GeneralCitationSystem;

				case CitationStyleAnalysisPropertyId.GeneralCompilationErrors:
					return analysis.GeneralCompilationErrors;

				case CitationStyleAnalysisPropertyId.GeneralComponentPartScripts:
					return analysis.GeneralComponentPartScripts;

				// The id name is plural but the member read is GeneralConcentrationArea, so a text
				// search for the id name alone does not find this mapping in the analysis class.
				case CitationStyleAnalysisPropertyId.GeneralConcentrationAreas:
					return analysis.GeneralConcentrationArea;

				case CitationStyleAnalysisPropertyId.GeneralContentVersion:
					return analysis.GeneralContentVersion;

				case CitationStyleAnalysisPropertyId.GeneralCreatedOn:
					return analysis.GeneralCreatedOn;

				case CitationStyleAnalysisPropertyId.GeneralFileName:
					return analysis.GeneralFileName;

				case CitationStyleAnalysisPropertyId.GeneralHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage:
					return analysis.GeneralHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage;

				case CitationStyleAnalysisPropertyId.GeneralId:
					return analysis.GeneralId;

				case CitationStyleAnalysisPropertyId.GeneralInternalName:
					return analysis.GeneralInternalName;

				// GeneralIsDuplicate, GeneralIsMaster and GeneralKeywords are the
				// per-derived-style ids in Scope. They are read the same way as the shared ones,
				// because scope plays no part in GetValue.
				case CitationStyleAnalysisPropertyId.GeneralIsDuplicate:
					return analysis.GeneralIsDuplicate;

				case CitationStyleAnalysisPropertyId.GeneralIsMaster:
					return analysis.GeneralIsMaster;

				case CitationStyleAnalysisPropertyId.GeneralJournalArticleHasFormattingBasedOnPagination:
					return analysis.GeneralJournalArticleHasFormattingBasedOnPagination;

				case CitationStyleAnalysisPropertyId.GeneralJournalArticleUsesYearAndOriginalPublication:
					return analysis.GeneralJournalArticleUsesYearAndOriginalPublication;

				case CitationStyleAnalysisPropertyId.GeneralKeywords:
					return analysis.GeneralKeywords;

				case CitationStyleAnalysisPropertyId.GeneralLanguage:
					return analysis.GeneralLanguage;

				case CitationStyleAnalysisPropertyId.GeneralMasterId:
					return analysis.GeneralMasterId;

				case CitationStyleAnalysisPropertyId.GeneralMasterReplicaGroup:
					return analysis.GeneralMasterReplicaGroup;

				case CitationStyleAnalysisPropertyId.GeneralModifiedBy:
					return analysis.GeneralModifiedBy;

				case CitationStyleAnalysisPropertyId.GeneralModifiedOn:
					return analysis.GeneralModifiedOn;

				case CitationStyleAnalysisPropertyId.GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy:
					return analysis.GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy;

				case CitationStyleAnalysisPropertyId.GeneralStoredSchemaVersion:
					return analysis.GeneralStoredSchemaVersion;

				case CitationStyleAnalysisPropertyId.GeneralUsesBibliography:
					return analysis.GeneralUsesBibliography;

				case CitationStyleAnalysisPropertyId.GeneralUsesCitationKey:
					return analysis.GeneralUsesCitationKey;

				case CitationStyleAnalysisPropertyId.GeneralUsesFirstFootnoteCitationNumber:
					return analysis.GeneralUsesFirstFootnoteCitationNumber;

				case CitationStyleAnalysisPropertyId.GeneralUsesFullReferenceInBibliography:
					return analysis.GeneralUsesFullReferenceInBibliography;

				case CitationStyleAnalysisPropertyId.GeneralUsesFullReferenceInFootnote:
					return analysis.GeneralUsesFullReferenceInFootnote;

				case CitationStyleAnalysisPropertyId.GeneralUsesIndexInBibliography:
					return analysis.GeneralUsesIndexInBibliography;

				case CitationStyleAnalysisPropertyId.GeneralUsesLiteralElementIbid:
					return analysis.GeneralUsesLiteralElementIbid;

				case CitationStyleAnalysisPropertyId.GeneralUsesOriginalPublication:
					return analysis.GeneralUsesOriginalPublication;

				case CitationStyleAnalysisPropertyId.GeneralUsesQuotationPrefixVgl:
					return analysis.GeneralUsesQuotationPrefixVgl;

				case CitationStyleAnalysisPropertyId.GeneralUsesRepeatedFootnoteCitationConditionalTemplates:
					return analysis.GeneralUsesRepeatedFootnoteCitationConditionalTemplates;

				case CitationStyleAnalysisPropertyId.GeneralUsesRepeatedInTextCitationConditionalTemplates:
					return analysis.GeneralUsesRepeatedInTextCitationConditionalTemplates;

				case CitationStyleAnalysisPropertyId.ShortCitationAuthorsEditorsOrOrganizationsEnumeration:
					return analysis.ShortCitationAuthorsEditorsOrOrganizationsEnumeration;

				case CitationStyleAnalysisPropertyId.ShortCitationAuthorsEditorsOrOrganizationsFontStyle:
					return analysis.ShortCitationAuthorsEditorsOrOrganizationsFontStyle;

				case CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyBracketType:
					return analysis.ShortCitationIndexInBibliographyBracketType;

				case CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyBracketPosition:
					return analysis.ShortCitationIndexInBibliographyBracketPosition;

				case CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyFontStyle:
					return analysis.ShortCitationIndexInBibliographyFontStyle;

				case CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyUsesSuperscript:
					return analysis.ShortCitationIndexInBibliographyUsesSuperscript;

				case CitationStyleAnalysisPropertyId.ShortCitationIsInSquareBrackets:
					return analysis.ShortCitationIsInSquareBrackets;

				case CitationStyleAnalysisPropertyId.ShortCitationQuotationPageRangeHasFormattingError:
					return analysis.ShortCitationQuotationPageRangeHasFormattingError;

				case CitationStyleAnalysisPropertyId.ShortCitationQuotationPageRangePunctuationBefore:
					return analysis.ShortCitationQuotationPageRangePunctuationBefore;

				case CitationStyleAnalysisPropertyId.ShortCitationQuotationPageRangeUsesPrefix:
					return analysis.ShortCitationQuotationPageRangeUsesPrefix;

				case CitationStyleAnalysisPropertyId.ShortCitationUsesQuotationPageRange:
					return analysis.ShortCitationUsesQuotationPageRange;

				case CitationStyleAnalysisPropertyId.ShortCitationYearPunctuationBefore:
					return analysis.ShortCitationYearPunctuationBefore;

				// Unlisted ids end here with null, which matches the null default of DataType for
				// the same ids.
				default:
					return null;
			}
		}

		/// <summary>
		/// With a culture, the resource lookup uses that culture. With null, it resolves against
		/// the current UI culture. The argument also decides what happens when nothing is found. With null, the raw lookup
		/// result is returned, which may be null. With any culture, a missing or empty entry falls
		/// back to the enum member name. Resource keys are the enum member names exactly, so
		/// renaming a member without renaming its resource entry loses the localized text.
		/// </summary>
		public string GetNameLocalized(CultureInfo culture = null)
		{
			// Without a culture, the raw lookup result goes straight back, even if it is null.
			// ToString depends on that null to apply its own fallback to the member name.
			if (culture == null)
				return Properties.CitationStyleAnalysis.ResourceManager.GetString(PropertyId.ToString());

			// ResourceManager.GetString with an explicit culture still walks the parent cultures
			// down to the neutral resources before giving null. The fallback below therefore
			// applies only when no level has the key or the entry found is empty.
			var value = Properties.CitationStyleAnalysis.ResourceManager.GetString(PropertyId.ToString(), culture);
			// IsNullOrEmpty is used rather than a plain null check, so an entry that exists but
			// holds no text also falls back. With an explicit culture, the result is never null or
			// empty.
			if (string.IsNullOrEmpty(value))
				value = PropertyId.ToString();

			return value;
		}

		/// <summary>
		/// A separate parameterless overload. A call written GetNameLocalized() binds here rather
		/// than to the overload with the optional parameter, because C# prefers a candidate that
		/// needs no defaulted arguments. It forwards null, so it gives the current UI culture
		/// lookup without the member-name fallback.
		/// </summary>
		public string GetNameLocalized()
		{
			return GetNameLocalized(null);
		}

		/// <summary>
		/// Looks up the current UI culture first, and only a null lookup result falls back to the
		/// member name through ??. An entry that is present but empty is returned as an empty
		/// string, since ?? does not test for empty. For example, with no resource for
		/// BibliographyUsesDoi the text is "BibliographyUsesDoi".
		/// </summary>
		public override string ToString()
		{
			return GetNameLocalized() ?? PropertyId.ToString();
		}

		#endregion

		#region static

		/// <summary>
		/// One descriptor per id, built once during the type initialization that runs before first
		/// use of the class. Three equivalent declaration styles follow: get-only auto-properties
		/// with initializers, a private static field read by an expression-bodied property, and a
		/// private field read by a block getter. No member of the class reassigns the private
		/// fields, so every style returns the same instance on every read.
		/// </summary>
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookAuthorsEnumeration { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookAuthorsEnumeration);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookAuthorsFirstNameFormat { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookAuthorsFirstNameFormat);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookAuthorsLastAuthorSeparator { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookAuthorsLastAuthorSeparator);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookAuthorsLastNameFontStyle { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookAuthorsLastNameFontStyle);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookAuthorsNameOrder { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookAuthorsNameOrder);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookAuthorsSeparator { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookAuthorsSeparator);
		/// <summary>
		/// Backing-field form. The field is private and written only by its initializer, so the
		/// property still hands out one shared instance, just like the auto-properties above.
		/// </summary>
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyBookEditedEditorsEnumeration = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsEnumeration);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookEditedEditorsEnumeration => _bibliographyBookEditedEditorsEnumeration;
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyBookEditedEditorsFirstNameFormat = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsFirstNameFormat);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookEditedEditorsFirstNameFormat => _bibliographyBookEditedEditorsFirstNameFormat;
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyBookEditedEditorsLastNameFontStyle = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsLastNameFontStyle);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookEditedEditorsLastNameFontStyle => _bibliographyBookEditedEditorsLastNameFontStyle;
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyBookEditedEditorsNameOrder = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsNameOrder);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookEditedEditorsNameOrder => _bibliographyBookEditedEditorsNameOrder;
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyBookEditionUsesSuperscript = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookEditionUsesSuperscript);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookEditionUsesSuperscript => _bibliographyBookEditionUsesSuperscript;
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyBookPlaceOfPublicationEnumeration = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookPlaceOfPublicationEnumeration);
		/// <summary>
		/// Block-getter form of the same pattern. It reads the same backing field the
		/// expression-bodied form would, so callers see no difference.
		/// </summary>
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookPlaceOfPublicationEnumeration { get { return _bibliographyBookPlaceOfPublicationEnumeration; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyBookPunctuationBeforeYear = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookPunctuationBeforeYear);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookPunctuationBeforeYear { get { return _bibliographyBookPunctuationBeforeYear; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyBookPunctuationBeforeTitle = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookPunctuationBeforeTitle);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookPunctuationBeforeTitle { get { return _bibliographyBookPunctuationBeforeTitle; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyBookTitleFontStyle = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookTitleFontStyle);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookTitleFontStyle { get { return _bibliographyBookTitleFontStyle; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyBookTitleUsesQuotationMarks = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookTitleUsesQuotationMarks);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookTitleUsesQuotationMarks { get { return _bibliographyBookTitleUsesQuotationMarks; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyBookUsesEdition = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookUsesEdition);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookUsesEdition { get { return _bibliographyBookUsesEdition; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyBookUsesPublisher = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookUsesPublisher);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookUsesPublisher { get { return _bibliographyBookUsesPublisher; } }
		/// <summary>
		/// Back to get-only auto-properties. The compiler supplies a hidden read-only backing
		/// field, initialized in declaration order together with the explicit fields.
		/// </summary>
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookUsesSeriesTitle { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookUsesSeriesTitle);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyBookYearSucceedsAuthor { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyBookYearSucceedsAuthor);
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks { get { return _bibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyInternetDocumentOnlineAddressUsesPrefix = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyInternetDocumentOnlineAddressUsesPrefix);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyInternetDocumentOnlineAddressUsesPrefix { get { return _bibliographyInternetDocumentOnlineAddressUsesPrefix; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyInternetDocumentUsesAccessDate = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyInternetDocumentUsesAccessDate);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyInternetDocumentUsesAccessDate { get { return _bibliographyInternetDocumentUsesAccessDate; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyJournalArticleIssueNumberUsesPrefix = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyJournalArticleIssueNumberUsesPrefix);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyJournalArticleIssueNumberUsesPrefix { get { return _bibliographyJournalArticleIssueNumberUsesPrefix; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyJournalArticlePageRangeUsesPrefix = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyJournalArticlePageRangeUsesPrefix);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyJournalArticlePageRangeUsesPrefix { get { return _bibliographyJournalArticlePageRangeUsesPrefix; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyJournalArticlePeriodicalNameFontStyle = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyJournalArticlePeriodicalNameFontStyle);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyJournalArticlePeriodicalNameFontStyle { get { return _bibliographyJournalArticlePeriodicalNameFontStyle; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyJournalArticlePeriodicalNameUsesAbbreviation = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyJournalArticlePeriodicalNameUsesAbbreviation);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyJournalArticlePeriodicalNameUsesAbbreviation { get { return _bibliographyJournalArticlePeriodicalNameUsesAbbreviation; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyJournalArticlePunctuationBeforeYear = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyJournalArticlePunctuationBeforeYear);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyJournalArticlePunctuationBeforeYear { get { return _bibliographyJournalArticlePunctuationBeforeYear; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyJournalArticleTitleFontStyle = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyJournalArticleTitleFontStyle);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyJournalArticleTitleFontStyle { get { return _bibliographyJournalArticleTitleFontStyle; } }
		private static CitationStyleAnalysisPropertyDescriptor _bibliographyJournalArticleTitleUsesQuotationMarks = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyJournalArticleTitleUsesQuotationMarks);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyJournalArticleTitleUsesQuotationMarks { get { return _bibliographyJournalArticleTitleUsesQuotationMarks; } }
		public static CitationStyleAnalysisPropertyDescriptor BibliographyJournalArticleUsesIssueNumber { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyJournalArticleUsesIssueNumber);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyJournalArticleUsesPeriodicalName { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyJournalArticleUsesPeriodicalName);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyJournalArticleVolumeUsesPrefix { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyJournalArticleVolumeUsesPrefix);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyUsesDoi { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyUsesDoi);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyUsesIssueNumber { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyUsesIssueNumber);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyUsesPublisher { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyUsesPublisher);
		public static CitationStyleAnalysisPropertyDescriptor BibliographyUsesPubMedId { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyUsesPubMedId);

		/// <summary>
		/// The property name and the id passed to the constructor must match, because
		/// GetPropertyDescriptor returns this property for that id. The compiler does not check
		/// this pairing, so a copy-and-paste slip would give a descriptor whose PropertyId differs
		/// from the property it is reached through.
		/// </summary>
		public static CitationStyleAnalysisPropertyDescriptor BibliographyUsesPMCID { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.BibliographyUsesPMCID);
		public static CitationStyleAnalysisPropertyDescriptor GeneralAbbreviations { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralAbbreviations);
		public static CitationStyleAnalysisPropertyDescriptor GeneralBasedOnStyleName { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralBasedOnStyleName);
		public static CitationStyleAnalysisPropertyDescriptor GeneralBibliographySorting { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralBibliographySorting);
		public static CitationStyleAnalysisPropertyDescriptor GeneralCitationSystem { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralCitationSystem);
		public static CitationStyleAnalysisPropertyDescriptor GeneralCompilationErrors { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralCompilationErrors);
		public static CitationStyleAnalysisPropertyDescriptor GeneralComponentPartScripts { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralComponentPartScripts);
		public static CitationStyleAnalysisPropertyDescriptor GeneralConcentrationAreas { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralConcentrationAreas);
		public static CitationStyleAnalysisPropertyDescriptor GeneralContentVersion { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralContentVersion);
		public static CitationStyleAnalysisPropertyDescriptor GeneralCreatedOn { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralCreatedOn);
		public static CitationStyleAnalysisPropertyDescriptor GeneralFileName { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralFileName);
		public static CitationStyleAnalysisPropertyDescriptor GeneralHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage);
		public static CitationStyleAnalysisPropertyDescriptor GeneralId { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralId);
		public static CitationStyleAnalysisPropertyDescriptor GeneralInternalName { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralInternalName);
		public static CitationStyleAnalysisPropertyDescriptor GeneralIsDuplicate { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralIsDuplicate);
		public static CitationStyleAnalysisPropertyDescriptor GeneralIsMaster { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralIsMaster);
		public static CitationStyleAnalysisPropertyDescriptor GeneralJournalArticleHasFormattingBasedOnPagination { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralJournalArticleHasFormattingBasedOnPagination);
		public static CitationStyleAnalysisPropertyDescriptor GeneralJournalArticleUsesYearAndOriginalPublication { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralJournalArticleUsesYearAndOriginalPublication);
		public static CitationStyleAnalysisPropertyDescriptor GeneralKeywords { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralKeywords);
		public static CitationStyleAnalysisPropertyDescriptor GeneralLanguage { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralLanguage);
		public static CitationStyleAnalysisPropertyDescriptor GeneralMasterId { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralMasterId);
		public static CitationStyleAnalysisPropertyDescriptor GeneralMasterReplicaGroup { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralMasterReplicaGroup);
		public static CitationStyleAnalysisPropertyDescriptor GeneralModifiedBy { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralModifiedBy);
		public static CitationStyleAnalysisPropertyDescriptor GeneralModifiedOn { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralModifiedOn);
		public static CitationStyleAnalysisPropertyDescriptor GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy);
		public static CitationStyleAnalysisPropertyDescriptor GeneralStoredSchemaVersion { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralStoredSchemaVersion);
		public static CitationStyleAnalysisPropertyDescriptor GeneralUsesBibliography { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralUsesBibliography);
		public static CitationStyleAnalysisPropertyDescriptor GeneralUsesCitationKey { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralUsesCitationKey);
		public static CitationStyleAnalysisPropertyDescriptor GeneralUsesOriginalPublication { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralUsesOriginalPublication);
		public static CitationStyleAnalysisPropertyDescriptor GeneralUsesFirstFootnoteCitationNumber { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralUsesFirstFootnoteCitationNumber);
		public static CitationStyleAnalysisPropertyDescriptor GeneralUsesFullReferenceInBibliography { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralUsesFullReferenceInBibliography);
		public static CitationStyleAnalysisPropertyDescriptor GeneralUsesFullReferenceInFootnote { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralUsesFullReferenceInFootnote);
		public static CitationStyleAnalysisPropertyDescriptor GeneralUsesIndexInBibliography { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralUsesIndexInBibliography);
		public static CitationStyleAnalysisPropertyDescriptor GeneralUsesLiteralElementIbid { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralUsesLiteralElementIbid);
		public static CitationStyleAnalysisPropertyDescriptor GeneralUsesQuotationPrefixVgl { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralUsesQuotationPrefixVgl);
		public static CitationStyleAnalysisPropertyDescriptor GeneralUsesRepeatedFootnoteCitationConditionalTemplates { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralUsesRepeatedFootnoteCitationConditionalTemplates);
		public static CitationStyleAnalysisPropertyDescriptor GeneralUsesRepeatedInTextCitationConditionalTemplates { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.GeneralUsesRepeatedInTextCitationConditionalTemplates);
		public static CitationStyleAnalysisPropertyDescriptor ShortCitationAuthorsEditorsOrOrganizationsEnumeration { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.ShortCitationAuthorsEditorsOrOrganizationsEnumeration);
		public static CitationStyleAnalysisPropertyDescriptor ShortCitationAuthorsEditorsOrOrganizationsFontStyle { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.ShortCitationAuthorsEditorsOrOrganizationsFontStyle);
		public static CitationStyleAnalysisPropertyDescriptor ShortCitationIndexInBibliographyBracketType { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyBracketType);
		public static CitationStyleAnalysisPropertyDescriptor ShortCitationIndexInBibliographyBracketPosition { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyBracketPosition);
		public static CitationStyleAnalysisPropertyDescriptor ShortCitationIndexInBibliographyFontStyle { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyFontStyle);
		public static CitationStyleAnalysisPropertyDescriptor ShortCitationIndexInBibliographyUsesSuperscript { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyUsesSuperscript);
		public static CitationStyleAnalysisPropertyDescriptor ShortCitationIsInSquareBrackets { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.ShortCitationIsInSquareBrackets);
		public static CitationStyleAnalysisPropertyDescriptor ShortCitationQuotationPageRangeHasFormattingError { get; } = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.ShortCitationQuotationPageRangeHasFormattingError);
		/// <summary>
		/// The short-citation page-range and year descriptors use the backing-field form again, and
		/// they behave the same as the auto-properties.
		/// </summary>
		private static CitationStyleAnalysisPropertyDescriptor _shortCitationQuotationPageRangePunctuationBefore = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.ShortCitationQuotationPageRangePunctuationBefore);
		public static CitationStyleAnalysisPropertyDescriptor ShortCitationQuotationPageRangePunctuationBefore => _shortCitationQuotationPageRangePunctuationBefore;
		private static CitationStyleAnalysisPropertyDescriptor _shortCitationQuotationPageRangeUsesPrefix = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.ShortCitationQuotationPageRangeUsesPrefix);
		public static CitationStyleAnalysisPropertyDescriptor ShortCitationQuotationPageRangeUsesPrefix => _shortCitationQuotationPageRangeUsesPrefix;
		private static CitationStyleAnalysisPropertyDescriptor _shortCitationUsesQuotationPageRange = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.ShortCitationUsesQuotationPageRange);
		public static CitationStyleAnalysisPropertyDescriptor ShortCitationUsesQuotationPageRange => _shortCitationUsesQuotationPageRange;
		private static CitationStyleAnalysisPropertyDescriptor _shortCitationYearPunctuationBefore = new CitationStyleAnalysisPropertyDescriptor(CitationStyleAnalysisPropertyId.ShortCitationYearPunctuationBefore);
		public static CitationStyleAnalysisPropertyDescriptor ShortCitationYearPunctuationBefore => _shortCitationYearPunctuationBefore;

		/// <summary>
		/// Maps an id to its shared descriptor by returning the matching static property, so
		/// repeated calls for the same id give the same reference. Ids with no case, including
		/// undefined integer values cast to the enum, return null. The case order differs in places
		/// from the declaration order of the properties, which has no effect on a switch.
		/// </summary>
		public static CitationStyleAnalysisPropertyDescriptor GetPropertyDescriptor(CitationStyleAnalysisPropertyId propertyId)
		{
			switch (propertyId)
			{
				case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsEnumeration:
					return BibliographyBookAuthorsEnumeration;

				case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsFirstNameFormat:
					return BibliographyBookAuthorsFirstNameFormat;

				case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsLastAuthorSeparator:
					return BibliographyBookAuthorsLastAuthorSeparator;

				case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsLastNameFontStyle:
					return BibliographyBookAuthorsLastNameFontStyle;

				case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsNameOrder:
					return BibliographyBookAuthorsNameOrder;

				case CitationStyleAnalysisPropertyId.BibliographyBookAuthorsSeparator:
					return BibliographyBookAuthorsSeparator;

				case CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsEnumeration:
					return BibliographyBookEditedEditorsEnumeration;

				case CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsFirstNameFormat:
					return BibliographyBookEditedEditorsFirstNameFormat;

				case CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsLastNameFontStyle:
					return BibliographyBookEditedEditorsLastNameFontStyle;

				case CitationStyleAnalysisPropertyId.BibliographyBookEditedEditorsNameOrder:
					return BibliographyBookEditedEditorsNameOrder;

				case CitationStyleAnalysisPropertyId.BibliographyBookEditionUsesSuperscript:
					return BibliographyBookEditionUsesSuperscript;

				case CitationStyleAnalysisPropertyId.BibliographyBookPlaceOfPublicationEnumeration:
					return BibliographyBookPlaceOfPublicationEnumeration;

				case CitationStyleAnalysisPropertyId.BibliographyBookPunctuationBeforeYear:
					return BibliographyBookPunctuationBeforeYear;

				case CitationStyleAnalysisPropertyId.BibliographyBookPunctuationBeforeTitle:
					return BibliographyBookPunctuationBeforeTitle;

				case CitationStyleAnalysisPropertyId.BibliographyBookTitleFontStyle:
					return BibliographyBookTitleFontStyle;

				case CitationStyleAnalysisPropertyId.BibliographyBookTitleUsesQuotationMarks:
					return BibliographyBookTitleUsesQuotationMarks;

				case CitationStyleAnalysisPropertyId.BibliographyBookUsesEdition:
					return BibliographyBookUsesEdition;

				case CitationStyleAnalysisPropertyId.BibliographyBookUsesPublisher:
					return BibliographyBookUsesPublisher;

				case CitationStyleAnalysisPropertyId.BibliographyBookUsesSeriesTitle:
					return BibliographyBookUsesSeriesTitle;

				case CitationStyleAnalysisPropertyId.BibliographyBookYearSucceedsAuthor:
					return BibliographyBookYearSucceedsAuthor;

				case CitationStyleAnalysisPropertyId.BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks:
					return BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks;

				case CitationStyleAnalysisPropertyId.BibliographyInternetDocumentOnlineAddressUsesPrefix:
					return BibliographyInternetDocumentOnlineAddressUsesPrefix;

				case CitationStyleAnalysisPropertyId.BibliographyInternetDocumentUsesAccessDate:
					return BibliographyInternetDocumentUsesAccessDate;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticleIssueNumberUsesPrefix:
					return BibliographyJournalArticleIssueNumberUsesPrefix;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticlePageRangeUsesPrefix:
					return BibliographyJournalArticlePageRangeUsesPrefix;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticlePeriodicalNameFontStyle:
					return BibliographyJournalArticlePeriodicalNameFontStyle;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticlePeriodicalNameUsesAbbreviation:
					return BibliographyJournalArticlePeriodicalNameUsesAbbreviation;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticlePunctuationBeforeYear:
					return BibliographyJournalArticlePunctuationBeforeYear;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticleTitleFontStyle:
					return BibliographyJournalArticleTitleFontStyle;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticleTitleUsesQuotationMarks:
					return BibliographyJournalArticleTitleUsesQuotationMarks;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticleUsesIssueNumber:
					return BibliographyJournalArticleUsesIssueNumber;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticleUsesPeriodicalName:
					return BibliographyJournalArticleUsesPeriodicalName;

				case CitationStyleAnalysisPropertyId.BibliographyJournalArticleVolumeUsesPrefix:
					return BibliographyJournalArticleVolumeUsesPrefix;

				case CitationStyleAnalysisPropertyId.BibliographyUsesDoi:
					return BibliographyUsesDoi;

				case CitationStyleAnalysisPropertyId.BibliographyUsesIssueNumber:
					return BibliographyUsesIssueNumber;

				case CitationStyleAnalysisPropertyId.BibliographyUsesPublisher:
					return BibliographyUsesPublisher;

				case CitationStyleAnalysisPropertyId.BibliographyUsesPubMedId:
					return BibliographyUsesPubMedId;

				case CitationStyleAnalysisPropertyId.BibliographyUsesPMCID:
					return BibliographyUsesPMCID;

				case CitationStyleAnalysisPropertyId.GeneralAbbreviations:
					return GeneralAbbreviations;

				case CitationStyleAnalysisPropertyId.GeneralBasedOnStyleName:
					return GeneralBasedOnStyleName;

				case CitationStyleAnalysisPropertyId.GeneralBibliographySorting:
					return GeneralBibliographySorting;

				case CitationStyleAnalysisPropertyId.GeneralCompilationErrors:
					return GeneralCompilationErrors;

				case CitationStyleAnalysisPropertyId.GeneralComponentPartScripts:
					return GeneralComponentPartScripts;

				case CitationStyleAnalysisPropertyId.GeneralConcentrationAreas:
					return GeneralConcentrationAreas;

				case CitationStyleAnalysisPropertyId.GeneralCreatedOn:
					return GeneralCreatedOn;

				case CitationStyleAnalysisPropertyId.GeneralCitationSystem:
					return GeneralCitationSystem;

				case CitationStyleAnalysisPropertyId.GeneralFileName:
					return GeneralFileName;

				case CitationStyleAnalysisPropertyId.GeneralHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage:
					return GeneralHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage;

				case CitationStyleAnalysisPropertyId.GeneralId:
					return GeneralId;

				case CitationStyleAnalysisPropertyId.GeneralInternalName:
					return GeneralInternalName;

				case CitationStyleAnalysisPropertyId.GeneralIsDuplicate:
					return GeneralIsDuplicate;

				case CitationStyleAnalysisPropertyId.GeneralIsMaster:
					return GeneralIsMaster;

				case CitationStyleAnalysisPropertyId.GeneralJournalArticleHasFormattingBasedOnPagination:
					return GeneralJournalArticleHasFormattingBasedOnPagination;

				case CitationStyleAnalysisPropertyId.GeneralJournalArticleUsesYearAndOriginalPublication:
					return GeneralJournalArticleUsesYearAndOriginalPublication;

				case CitationStyleAnalysisPropertyId.GeneralKeywords:
					return GeneralKeywords;

				case CitationStyleAnalysisPropertyId.GeneralLanguage:
					return GeneralLanguage;

				case CitationStyleAnalysisPropertyId.GeneralMasterId:
					return GeneralMasterId;

				case CitationStyleAnalysisPropertyId.GeneralMasterReplicaGroup:
					return GeneralMasterReplicaGroup;

				case CitationStyleAnalysisPropertyId.GeneralModifiedBy:
					return GeneralModifiedBy;

				case CitationStyleAnalysisPropertyId.GeneralModifiedOn:
					return GeneralModifiedOn;

				case CitationStyleAnalysisPropertyId.GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy:
					return GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy;

				case CitationStyleAnalysisPropertyId.GeneralStoredSchemaVersion:
					return GeneralStoredSchemaVersion;

				case CitationStyleAnalysisPropertyId.GeneralUsesBibliography:
					return GeneralUsesBibliography;

				case CitationStyleAnalysisPropertyId.GeneralUsesCitationKey:
					return GeneralUsesCitationKey;

				case CitationStyleAnalysisPropertyId.GeneralUsesFirstFootnoteCitationNumber:
					return GeneralUsesFirstFootnoteCitationNumber;

				case CitationStyleAnalysisPropertyId.GeneralUsesFullReferenceInBibliography:
					return GeneralUsesFullReferenceInBibliography;

				case CitationStyleAnalysisPropertyId.GeneralUsesFullReferenceInFootnote:
					return GeneralUsesFullReferenceInFootnote;

				case CitationStyleAnalysisPropertyId.GeneralUsesIndexInBibliography:
					return GeneralUsesIndexInBibliography;

				case CitationStyleAnalysisPropertyId.GeneralUsesLiteralElementIbid:
					return GeneralUsesLiteralElementIbid;

				case CitationStyleAnalysisPropertyId.GeneralUsesOriginalPublication:
					return GeneralUsesOriginalPublication;

				case CitationStyleAnalysisPropertyId.GeneralUsesQuotationPrefixVgl:
					return GeneralUsesQuotationPrefixVgl;

				case CitationStyleAnalysisPropertyId.GeneralUsesRepeatedFootnoteCitationConditionalTemplates:
					return GeneralUsesRepeatedFootnoteCitationConditionalTemplates;

				case CitationStyleAnalysisPropertyId.GeneralUsesRepeatedInTextCitationConditionalTemplates:
					return GeneralUsesRepeatedInTextCitationConditionalTemplates;

				// GeneralContentVersion sits apart from the other General ids. Case order does not
				// change which descriptor is returned.
				case CitationStyleAnalysisPropertyId.GeneralContentVersion:
					return GeneralContentVersion;

				case CitationStyleAnalysisPropertyId.ShortCitationAuthorsEditorsOrOrganizationsEnumeration:
					return ShortCitationAuthorsEditorsOrOrganizationsEnumeration;

				case CitationStyleAnalysisPropertyId.ShortCitationAuthorsEditorsOrOrganizationsFontStyle:
					return ShortCitationAuthorsEditorsOrOrganizationsFontStyle;

				case CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyFontStyle:
					return ShortCitationIndexInBibliographyFontStyle;

				case CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyUsesSuperscript:
					return ShortCitationIndexInBibliographyUsesSuperscript;

				case CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyBracketType:
					return ShortCitationIndexInBibliographyBracketType;

				case CitationStyleAnalysisPropertyId.ShortCitationIndexInBibliographyBracketPosition:
					return ShortCitationIndexInBibliographyBracketPosition;

				case CitationStyleAnalysisPropertyId.ShortCitationIsInSquareBrackets:
					return ShortCitationIsInSquareBrackets;

				case CitationStyleAnalysisPropertyId.ShortCitationQuotationPageRangeHasFormattingError:
					return ShortCitationQuotationPageRangeHasFormattingError;

				case CitationStyleAnalysisPropertyId.ShortCitationQuotationPageRangePunctuationBefore:
					return ShortCitationQuotationPageRangePunctuationBefore;

				case CitationStyleAnalysisPropertyId.ShortCitationQuotationPageRangeUsesPrefix:
					return ShortCitationQuotationPageRangeUsesPrefix;

				case CitationStyleAnalysisPropertyId.ShortCitationUsesQuotationPageRange:
					return ShortCitationUsesQuotationPageRange;

				case CitationStyleAnalysisPropertyId.ShortCitationYearPunctuationBefore:
					return ShortCitationYearPunctuationBefore;

				// Reached for any id without a case. GetPropertyDescriptors passes such nulls
				// straight through to its callers.
				default:
					return null;
			}
		}

		/// <summary>
		/// Parses the exact, case-sensitive member name with Enum.Parse and then delegates to the
		/// id overload. A null name throws ArgumentNullException, and an empty, blank or unknown
		/// name throws ArgumentException. Unlike the id overload, this one fails with an exception
		/// on bad input instead of returning null.
		/// </summary>
		public static CitationStyleAnalysisPropertyDescriptor GetPropertyDescriptor(string propertyName)
		{
			// Enum.Parse also accepts a numeric string, turning it into that raw value even if no
			// member defines it. It also accepts comma-separated names, whose values it ORs
			// together. Either way, the id overload then returns null unless the resulting value
			// equals a listed id.
			return GetPropertyDescriptor((CitationStyleAnalysisPropertyId)System.Enum.Parse(typeof(CitationStyleAnalysisPropertyId), propertyName));
		}

		/// <summary>
		/// A lazy iterator: nothing runs until enumeration starts, and each new enumeration walks
		/// the enum values again. Each value yields the shared descriptor from
		/// GetPropertyDescriptor, or null for an id without a case, so callers that read descriptor
		/// members should skip nulls. Unsorted order is that of Enum.GetValues, ascending by
		/// underlying value. Sorted order comes from EnumUtility.EnumGetOrderedValues.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<CitationStyleAnalysisPropertyDescriptor> GetPropertyDescriptors(bool sorted = false)
		{
			// The sorted flag is captured at the call but first read when enumeration begins,
			// because the iterator body only runs then.
			if (sorted)
				foreach (var value in System.EnumUtility.EnumGetOrderedValues<CitationStyleAnalysisPropertyId>(typeof(CitationStyleAnalysisPropertyId)))
					yield return GetPropertyDescriptor(value);
			else
				foreach (var value in (CitationStyleAnalysisPropertyId[])System.Enum.GetValues(typeof(CitationStyleAnalysisPropertyId)))
					yield return GetPropertyDescriptor(value);
		}

		#endregion
	}
}
