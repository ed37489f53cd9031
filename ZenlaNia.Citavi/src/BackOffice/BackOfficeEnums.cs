/*
 * Declares the value sets the back-office code shares for entity status, citation systems, cloud
 * sync state, subject areas, providers, transformer kinds and the style finder's answers. The
 * style finder enums share one numbering: Unknown is 0 and so the default, real answers count up
 * from 1, Other is 500 and NotApplicable is 1000. Several enums give a second name to an existing
 * value, so both names compare equal and a value turned into text shows only one of them. The
 * Flags enums use one bit per member so members combine with bitwise OR.
 */
using System;

namespace ZenlaNia.Citavi.BackOffice
{
	public enum BackOfficeEntityStatus
	{
		Enabled,
		Disabled,
		Deleted,
		Internal,
		NotFound,
		None,
		NotCertified,
		WaitingForApproval,
	}

	public enum CitationClass
	{
		None,
		TextReferences,
		NumberReferences
	}

	public enum CitationStyleElementType
	{
		ComponentPart,
		CustomTemplateCondition,
		CustomMacroCitationComparer,
		BibliographyGroupingSet,
		/// <summary>
		/// Sorting shares its value with CustomMacroCitationComparer, so the two read back as one
		/// member and cannot be separate cases in one switch.
		/// </summary>
		Sorting = CustomMacroCitationComparer,
	}

	public enum CitationSystem
	{
		None = 0,
		InTextCitation = 1,
		InTextReferenceNumber = 2,
		InTextCitationKey = 3,
		FootnoteFullCitation = 4,
		FootnoteCitation = 5,
		FootnoteCitationKey = 6,
		/// <summary>
		/// Marked obsolete, so any use of Other draws a compiler warning, while the value 7 can
		/// still be cast or parsed.
		/// </summary>
		[Obsolete]
		Other = 7
	}

	public enum CloudState
	{
		None,
		ExistingUnchanged,
		ExistingToBeUpdated,
		ExistingBusyUpdating,
		ExistingErrorUpdating,
		ExistingToBeDeleted,
		ExistingBusyDeleting,
		ExistingErrorDeleting,
		NewToBeAdded,
		NewBusyAdding,
		NewErrorAdding
	}

	/// <summary>
	/// Each subject is a single bit, so a set of areas fits in one value; History with Law is 64 +
	/// 128 = 192.
	/// </summary>
	[Flags]
	public enum ConcentrationArea
	{
		None = 0,
		AppliedSciencesAndEngineering = 1,
		ArtMusicAndTheatre = 2,
		EarthSciences = 4,
		Economics = 8,
		EducationAndPsychology = 16,
		General = 32,
		History = 64,
		Law = 128,
		LanguageAndLiteratureSciences = 256,
		MathematicsAndComputerScience = 512,
		MedicinePharmacyAndNursing = 1024,
		NaturalSciences = 2048,
		Philosophy = 4096,
		SociologyAndPoliticalScience = 8192,
		SportsScience = 16384,
		Theology = 32768,
		VeterinaryMedicine = 65536,
		/// <summary>
		/// All is a bit of its own, not the union of the bits above it, so HasFlag(All) is true
		/// only when this bit is set.
		/// </summary>
		All = 131072,
		Other = 262144,
		GlobalPatent = 524288,
	}

	public enum ControllerType
	{
		None,
		AddOns,
		Bookstore,
		CitationStyle,
		CitationStyleElement,
		CitaviSetup,
		Cover,
		DataExchange,
		Help,
		Hunter,
		OnlineSearch,
		OpenUrl,
		Transformer,
		Live,
		Shell,
	}

	/// <summary>
	/// Numbering starts at 1 and no member is 0, so a default-initialized field of this type holds
	/// a value with no name.
	/// </summary>
	public enum FullTextProvider
	{
		CrossRef = 1,
		GoogleScholar = 2,
		OCLC = 3,
		PubMed = 4,
		Sciurs = 5,
		ArXiv = 6,
		WebOfKnowledge = 7,
		DBLP = 8,
		PEDOC = 9,
		DOAJ = 10,
		GooglePatents = 11,
		GoogleBooks = 12,
		EBSCO = 13,
		Wiley = 14,
		ERIC = 15,
		Espacenet = 16,
		DEPATISnet = 17,
		OATD = 18,
		DataCite = 19,
		SpringerLink = 20,
		LocalOpenUrlResolver = 21,
		BASE = 22,
		JSTOR = 23,
		RightFind = 24,
		PubMedCentral = 25,
		OADOI = 26,
		ScienceDirect = 27,
		HAL = 28
	}

	public enum InformationProviderType
	{
		None = 0,
		CSA = 1,
		DIMDI = 2,
		EBSCO = 3,
		Gale = 4,
		OCLC = 6,
		OvidSP = 7,
		ProQuest = 8,
		ThomsonReuters = 9,
		Unknown = 10,
		Library = 12,
		Chadwyck = 13,
	}

	public enum OnlineSearchRecordFormat
	{
		Raw,
		Xml,
		Json
	}

	public enum OnlineSearchResultSetInfoStatus
	{
		ConnectionFailed,
		NoTransformerId,
		InvalidQuery,
		Success,
		Unknown
	}

	public enum StyleFinderBasicFontStyle
	{
		Unknown = 0,
		Neutral = 1,
		SmallCaps = 2,
		AllCaps = 3,
		Bold = 4,
		Italics = 5,
		Other = 500,
		NotApplicable = 1000
	}

	public enum StyleFinderBibliographySorting
	{
		Unknown = 0,
		AuthorYearTitle = 1,
		OrderOfAppearance = 2,
		IndexInBibliography = 3,
		Custom = 4,
		CustomSortMacro = 5,
		Other = 500,
		NotApplicable = 1000,
		Citation = OrderOfAppearance,
		/// <summary>
		/// The style finder asks for author, year and title sorting one by one; the analysis knows them as one.
		/// </summary>
		Author = AuthorYearTitle,
		Year = AuthorYearTitle,
		Title = AuthorYearTitle,
	}

	public enum StyleFinderEnumeration
	{
		Unknown = 0,
		All = 1,
		Abbreviated = 2,
		NotApplicable = 1000
	}

	public enum StyleFinderEnumerationSeparator
	{
		Unknown = 0,
		Comma = 1,
		Semicolon = 2,
		Slash = 3,
		Ampersand = 4,
		WordAnd = 100,
		Other = 500,
		NotApplicable = 1000,
		/// <summary>
		/// ForwardSlash equals Slash (3) and NoSeparator equals NotApplicable (1000), so "no
		/// separator" is stored the same as "does not apply".
		/// </summary>
		ForwardSlash = Slash,
		NoSeparator = NotApplicable
	}

	public enum StyleFinderPersonFirstNameFormat
	{
		Unknown = 0,
		Abbreviated = 1,
		AbbreviatedCompact = 2,
		AbbreviatedNoPeriod = 3,
		Compact = 4,
		Full = 5,
		Other = 500,
		NotApplicable = 1000
	}

	public enum StyleFinderPersonNameOrder
	{
		Unknown = 0,
		FirstNameLastName = 1,
		LastNameFirstName = 2,
		LastNameFirstNameCompact = 3,
		LastNameOnly = 4,
		Other = 500,
		NotApplicable = 1000,
		/// <summary>
		/// Declared after NotApplicable but given 5, which continues the 1 to 4 range of real
		/// answers.
		/// </summary>
		LastNameCommaFirstName = 5
	}

	public enum StyleFinderPropertyPosition
	{
		Unknown = 0,
		Element = 1,
		ComponentPart = 2,
		Template = 3,
		StyleSettings = 100,
		NotApplicable = 1000
	}

	public enum StyleFinderPunctuationBefore
	{
		Unknown = 0,
		Space = 1,
		Comma = 2,
		Colon = 3,
		Semicolon = 4,
		Period = 5,
		InBrackets = 100,
		InParenthesis = 101,
		InDoubleQuotes = 102,
		Other = 500,
		NotApplicable = 1000
	}

	public enum StyleFinderStyleUsesProperty
	{
		Unknown = 0,
		Yes = 1,
		No = 2,
		NotApplicable = 1000
	}

	public enum TransformerAccess
	{
		Free,
		Protected,
		Free_DesktopOnly,
		Protected_DesktopOnly
	}

	/// <summary>
	/// The first seven members are single bits, so one transformer can carry several kinds;
	/// FileImport with FileExport is 8 + 1 = 9.
	/// </summary>
	[Flags]
	public enum TransformerType
	{
		None = 0,
		/// <summary>Not yet worked out (same value as None).</summary>
		FileExport = 1,
		OnlineImport = 2,
		OnlineExport = 4,
		FileImport = 8,
		ApplicationImport = 16,
		BibTeXExport = 32,
		CommonExport = 64,
		/// <summary>
		/// Other names the import wizard uses for the help text of an import transformer.
		/// </summary>
		Bibliography = FileImport,
		TextFile = FileImport,
		Transformer = FileImport,
		Use = FileImport,
		OnlineSearch = OnlineImport
	}
}
