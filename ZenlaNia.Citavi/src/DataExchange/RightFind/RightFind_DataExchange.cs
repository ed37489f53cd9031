#pragma warning disable // Disable all warnings

namespace ZenlaNia.Citavi.DataExchange.RightFind
{
	/// <summary>
	/// Defines a parsed citation object.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
	public class Citation
	{
		[Newtonsoft.Json.JsonProperty("restCandidates", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<CitationParseRecord> RestCandidates { get; set; }

		[Newtonsoft.Json.JsonProperty("ids", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public Ids Ids { get; set; }

		/// <summary>
		/// The title of a publication.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("title", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Title { get; set; }

		/// <summary>
		/// The title continution sub-element holds a particular portion of the title.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("titleContinuation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string TitleContinuation { get; set; }

		/// <summary>
		/// The alternate titles sub-element holds more than one title.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("altTitle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string AltTitle { get; set; }

		/// <summary>
		/// Returns the title with title continuation.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("titleWithContinuation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string TitleWithContinuation { get; set; }

		/// <summary>
		/// Gets author identifiers, if any.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("authors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<object> Authors { get; set; }

		/// <summary>
		/// Gets editor identifiers, if any.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("editors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<object> Editors { get; set; }

		/// <summary>
		/// The information of the article for which the request is being made. The sub-element is used when the request is for an article.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("partOfTitle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PartOfTitle { get; set; }

		/// <summary>
		/// The journal title sub-element holds the title of a journal publication.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("journalTitle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string JournalTitle { get; set; }

		/// <summary>
		/// Gets the alternative part of the title.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("altPartOfTitle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string AltPartOfTitle { get; set; }

		/// <summary>
		/// The group sub-element is used to describe things like pagination, as relates to a hard-copy of the article, book, journal, etc.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("group1", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Group1 { get; set; }

		/// <summary>
		/// The volume of a scholarly publication or journal.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("journalVolume", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string JournalVolume { get; set; }

		/// <summary>
		/// The edition sub-element defines the edition of a book.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("bookEdition", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string BookEdition { get; set; }

		/// <summary>
		/// The standard type sub-element holds information regarding for regulatory standards from a specified standards body, such as ANSI, ASTM, IEC, ISO, IEEE, NISO, or ODA.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("standardVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StandardVersion { get; set; }

		/// <summary>
		/// The group usage sub-element is used to describe the usage of the elements inside of group element.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("group1Usage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Group1Usage { get; set; }

		/// <summary>
		/// The group sub-element is used to describe things like pagination, as relates to a hard-copy of the article, book, journal, etc.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("group2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Group2 { get; set; }

		/// <summary>
		/// The issue of a scholarly publication or journal.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("journalIssue", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string JournalIssue { get; set; }

		/// <summary>
		/// The revision sub-element contains information on the revision date for the standard.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("standardRevision", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StandardRevision { get; set; }

		/// <summary>
		/// The chapter sub-element holds information on the chapter of a book.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("bookChapterNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string BookChapterNumber { get; set; }

		/// <summary>
		/// The group usage sub-element is used to describe the usage of the elements inside of group element.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("group2Usage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Group2Usage { get; set; }

		/// <summary>
		/// The doc type for conference title.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("conferenceDocumentType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public ConferenceDocumentType ConferenceDocumentType { get; set; }

		/// <summary>
		/// The country sub-element holds information relating to the country of origin of a patent.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("country", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Country { get; set; }

		/// <summary>
		/// The patent published in sub-element holds information relating to the publication from which the patent information was derived.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("patentPublishedIn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PatentPublishedIn { get; set; }

		/// <summary>
		/// Gets the location of a company.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("companyLocation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string CompanyLocation { get; set; }

		/// <summary>
		/// Gets or sets the place.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("place", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Place { get; set; }

		/// <summary>
		/// The group sub-element is used to describe things like pagination, as relates to a hard-copy of the article, book, journal, etc.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("group3", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Group3 { get; set; }

		/// <summary>
		/// The group usage sub-element is used to describe the usage of the elements inside of group element.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("group3Usage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Group3Usage { get; set; }

		/// <summary>
		/// The date was reformatted as a Primo DateCode.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("publicationDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public DateCode PublicationDate { get; set; }

		/// <summary>
		/// The publication year from the publication date.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("publicationYear", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int PublicationYear { get; set; }

		/// <summary>
		/// The publication month from the publication date.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("publicationMonth", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int PublicationMonth { get; set; }

		/// <summary>
		/// The publication day from the publication date.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("publicationDay", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int PublicationDay { get; set; }

		/// <summary>
		/// The end date of the publication.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("publicationEndDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public DateCode PublicationEndDate { get; set; }

		/// <summary>
		/// The typed and cleaned up publication dates.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("publicationDates", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<ContentPubDateKeyDateCodeKeyValuePair> PublicationDates { get; set; }

		/// <summary>
		/// The latest date chosen from the PublicationDates.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("latestPublicationDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public ContentPubDate LatestPublicationDate { get; set; }

		/// <summary>
		/// Gets the supplement information, if any.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("supplement", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Supplement { get; set; }

		/// <summary>
		/// Gets the place of the conference.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("conferencePlace", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ConferencePlace { get; set; }

		/// <summary>
		/// The report product type sub-element is used to identify the specific type of NTIS report.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("reportProductType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ReportProductType { get; set; }

		/// <summary>
		/// Gets the date code for the first group entry..
		/// </summary>
		[Newtonsoft.Json.JsonProperty("groupDateCode1", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public DateCode GroupDateCode1 { get; set; }

		/// <summary>
		/// Gets the date code for the second group entry..
		/// </summary>
		[Newtonsoft.Json.JsonProperty("groupDateCode2", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public DateCode GroupDateCode2 { get; set; }

		/// <summary>
		/// Gets the caption, if any.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("caption", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Caption { get; set; }

		/// <summary>
		/// Gets the label, if any.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("label", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Label { get; set; }

		/// <summary>
		/// The conference start date sub-element is the date that the conference started in a patent reference.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("conferenceStartDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public DateCode ConferenceStartDate { get; set; }

		/// <summary>
		/// Gets the conference end date.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("conferenceEndDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public DateCode ConferenceEndDate { get; set; }

		/// <summary>
		/// The pages sub-element holds a list of pages from a magazine or journal.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("pagesString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PagesString { get; set; }

		/// <summary>
		/// The name of the publisher.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("publisher", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Publisher { get; set; }

		/// <summary>
		/// The location of the publisher.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("publishLocation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PublishLocation { get; set; }

		/// <summary>
		/// Defines the genre of a resource and is used to formulate content labels like TITLE and TITLE_LABEL.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("genre", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public Genres Genre { get; set; }

		/// <summary>
		/// Gets the type of the related item.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("relatedItemType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public RelatedItemType RelatedItemType { get; set; }

		/// <summary>
		/// Gets the actual raw value.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("rawData", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string RawData { get; set; }

		/// <summary>
		/// Gets the attributes as string.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("attributesAsString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string AttributesAsString { get; set; }

		/// <summary>
		/// Returns a list of additional attributes like sort-order etc.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("attributes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<object> Attributes { get; set; }

		/// <summary>
		/// Gets the title of the publication.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("legacyPublicationTitle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string LegacyPublicationTitle { get; set; }

		/// <summary>
		/// Gets the pages that the parsed article is currently being processed.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("legacyArticleTitle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string LegacyArticleTitle { get; set; }

		/// <summary>
		/// Gets the pages.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("pages", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public Pages Pages { get; set; }

		/// <summary>
		/// Gets the holding locations.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("holdingLocations", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<HoldingLocation> HoldingLocations { get; set; }

		[Newtonsoft.Json.JsonProperty("isApparentJournalArticle", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool IsApparentJournalArticle { get; set; }

		[Newtonsoft.Json.JsonProperty("isApparentSupplement", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool IsApparentSupplement { get; set; }

		[Newtonsoft.Json.JsonProperty("contentId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int ContentId { get; set; }

		[Newtonsoft.Json.JsonProperty("partOfContentId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int PartOfContentId { get; set; }

		[Newtonsoft.Json.JsonProperty("validatedPartOfContentId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int ValidatedPartOfContentId { get; set; }

		/// <summary>
		/// Gets the first non IT publication identifier, if any.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("firstNonITPublicationId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string FirstNonITPublicationId { get; set; }

		/// <summary>
		/// Gets the first non transformation tag article identifier, if any.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("firstNonITArticleId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string FirstNonITArticleId { get; set; }

		/// <summary>
		/// Gets the standard numerical id from IDs.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("stdNum", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StdNum { get; set; }

		/// <summary>
		/// Gets the standard numerical id from IDs with dashes instead of underscores.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("stdNumDashed", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StdNumDashed { get; set; }

		/// <summary>
		/// Gets the e-std num.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("eStdNum", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EStdNum { get; set; }

		/// <summary>
		/// Gets the std E num dashed.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("eStdNumDashed", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EStdNumDashed { get; set; }

		/// <summary>
		/// Gets the strict standard number version.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("stdNumStrict", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StdNumStrict { get; set; }

		/// <summary>
		/// Gets the std number alt with simplified chars.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("stdNumAlternate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StdNumAlternate { get; set; }

		/// <summary>
		/// Gets looser version of standard number (std num without special characters).
		/// </summary>
		[Newtonsoft.Json.JsonProperty("stdNumAlternateLoose", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StdNumAlternateLoose { get; set; }

		[Newtonsoft.Json.JsonProperty("sectionStatement", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SectionStatement { get; set; }

		/// <summary>
		/// Gets the ids as string.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("idsAsString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string IdsAsString { get; set; }

		[Newtonsoft.Json.JsonProperty("hasAuthor", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool HasAuthor { get; set; }

		/// <summary>
		/// Returns all authors as one string separated by '; '.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("authorsAsString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string AuthorsAsString { get; set; }

		/// <summary>
		/// Gets if the parsed Citation has an Editor or contains the editor role.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("hasEditor", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool HasEditor { get; set; }

		/// <summary>
		/// Gets the editors formatted as a bibliography entry.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("editorsAsString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EditorsAsString { get; set; }

		/// <summary>
		/// The genre statement.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("genreAsString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string GenreAsString { get; set; }

		[Newtonsoft.Json.JsonProperty("genreAsText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string GenreAsText { get; set; }

		[Newtonsoft.Json.JsonProperty("relatedItemTypeAsText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string RelatedItemTypeAsText { get; set; }

		/// <summary>
		/// Gets the present article or section statement or an empty string if both are null.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("articleOrSectionStmt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ArticleOrSectionStmt { get; set; }

		/// <summary>
		/// Gets the section statement.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("sectionStmt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SectionStmt { get; set; }

		/// <summary>
		/// Gets the summary.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("summary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Summary { get; set; }

		/// <summary>
		/// Gets the short summary.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("shortSummary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ShortSummary { get; set; }

		/// <summary>
		/// Returns True, if only the raw value is set.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("isRawOnly", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool IsRawOnly { get; set; }

		/// <summary>
		/// Gets if the citation has any meaningful value like entity ids, titles, authors etc.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("isEmpty", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool IsEmpty { get; set; }

		[Newtonsoft.Json.JsonProperty("isValid", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool IsValid { get; set; }

		/// <summary>
		/// Gets the label for the title field.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("titleLabel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string TitleLabel { get; set; }

		[Newtonsoft.Json.JsonProperty("titleLabelSentenceCasedLabel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string TitleLabelSentenceCasedLabel { get; set; }

		[Newtonsoft.Json.JsonProperty("parentTitleSentenceCasedLabel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ParentTitleSentenceCasedLabel { get; set; }

		[Newtonsoft.Json.JsonProperty("parentTitleLabel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ParentTitleLabel { get; set; }

		/// <summary>
		/// Return the label for the author name(s).
		/// </summary>
		[Newtonsoft.Json.JsonProperty("authorsLabel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string AuthorsLabel { get; set; }

		[Newtonsoft.Json.JsonProperty("stdNumLabel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StdNumLabel { get; set; }

		[Newtonsoft.Json.JsonProperty("stdNumLabelSentenceCased", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string StdNumLabelSentenceCased { get; set; }

		[Newtonsoft.Json.JsonProperty("eStdNumLabel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EStdNumLabel { get; set; }

		[Newtonsoft.Json.JsonProperty("eStdNumLabelSentenceCased", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EStdNumLabelSentenceCased { get; set; }

		/// <summary>
		/// The label for a publisher.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("publisherLabel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string PublisherLabel { get; set; }

		[Newtonsoft.Json.JsonProperty("supplementLabel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SupplementLabel { get; set; }

		[Newtonsoft.Json.JsonProperty("supplementLabelSentenceCased", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string SupplementLabelSentenceCased { get; set; }

		/// <summary>
		/// The label to use to flag that original citation contains an unidentified standard.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("unknownIdLabel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string UnknownIdLabel { get; set; }

		/// <summary>
		/// Returns the number of parsed data-points.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("dataPoints", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int DataPoints { get; set; }

		[Newtonsoft.Json.JsonProperty("isSerialGenre", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool IsSerialGenre { get; set; }

		[Newtonsoft.Json.JsonProperty("isPubDateGenre", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool IsPubDateGenre { get; set; }

		[Newtonsoft.Json.JsonProperty("item", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Item { get; set; }

		[Newtonsoft.Json.JsonProperty("availability", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Availability { get; set; }

		[Newtonsoft.Json.JsonProperty("price", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Price { get; set; }

		[Newtonsoft.Json.JsonProperty("matchingDocument", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string MatchingDocument { get; set; }

		[Newtonsoft.Json.JsonProperty("referencedContentId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int ReferencedContentId { get; set; }

		[Newtonsoft.Json.JsonProperty("referencedJournalContentId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int ReferencedJournalContentId { get; set; }

		[Newtonsoft.Json.JsonProperty("referencedJournalVolume", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ReferencedJournalVolume { get; set; }

		[Newtonsoft.Json.JsonProperty("referencedJournalIssue", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ReferencedJournalIssue { get; set; }

		[Newtonsoft.Json.JsonProperty("contentTypeLabel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ContentTypeLabel { get; set; }

		private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

		[Newtonsoft.Json.JsonExtensionData]
		public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
		{
			get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
			set { _additionalProperties = value; }
		}

	}

	/// <summary>
	/// Defines options that can be used to customize the UI formatting for a particular Citation built from an input value holding one or more citations.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
	public class CitationCustomStyleModel
	{
		[Newtonsoft.Json.JsonProperty("clientId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int ClientId { get; set; }

		[Newtonsoft.Json.JsonProperty("contentType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ContentType { get; set; }

		/// <summary>
		/// The date the Service was last updated to resolution systems.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("lastUpdated", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTimeOffset LastUpdated { get; set; }

		/// <summary>
		/// The stylesheet to use to format a citation.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("stylesheet", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Stylesheet { get; set; }

		private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

		[Newtonsoft.Json.JsonExtensionData]
		public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
		{
			get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
			set { _additionalProperties = value; }
		}

	}
}

#pragma warning restore  // Enable all warnings
