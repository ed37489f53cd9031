
/*
 * Holds the field set for creating one item as a flat object that Newtonsoft.Json reads from and
 * writes to JSON, with each property bound to a fixed camel-case key. Every property except
 * Metadata is optional: if it is absent or null on read it stays null, and a null value is left
 * out on write. Metadata alone rejects an explicit JSON null when read. Keys that match no
 * property go into AdditionalProperties and are written back out, so a round trip keeps them. The
 * class itself does no validation, defaulting or conversion; all of that comes from the
 * serializer.
 */
namespace ZenlaNia.Citavi.DataExchange.RightFind
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class CreateItemFromBodyParams
    {
    
        /// <summary>
        /// Held as text, like most identifiers here, so leading zeros or letters pass through
        /// unchanged. A JSON number under this key is read as its string form, so 00123 cannot be
        /// told apart from "00123" after a round trip only if it was sent as a string.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("abstractNumber", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? AbstractNumber { get; set; }
    
        /// <summary>
        /// Date-like values such as this one are plain strings: this class does no parsing or
        /// format check, so whatever text the JSON holds is kept and written back exactly.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("accessed", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Accessed { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("acronym", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Acronym { get; set; }
    
        /// <summary>
        /// Null means the key was absent or null, and the key is then left out of the output; an
        /// empty collection is written as []. So null and empty are two different states and are
        /// not interchangeable. On read the list is filled in JSON array order, so the order of
        /// persons is kept.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("authors", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Person>? Authors { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("callNumber", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CallNumber { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("chapterNumber", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ChapterNumber { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("city", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? City { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("coden", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Coden { get; set; }
    
        /// <summary>
        /// Read and written independently of Editors and the other person lists. Nothing here
        /// merges them, removes duplicates or checks one against another.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("collectionEditors", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Person>? CollectionEditors { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("collectionTitle", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CollectionTitle { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("conferenceName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ConferenceName { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("conferencePlace", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ConferencePlace { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("containerTitle", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ContainerTitle { get; set; }
    
        /// <summary>
        /// Nullable so that an absent id stays null instead of becoming 0. A null id is left out on
        /// write, while 0 is written as 0, so the two cases stay distinct in the JSON.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("contentId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ContentId { get; set; }
    
        /// <summary>
        /// LibraryId, LibraryDocId and ContentId are separate keys. The class sets no rule that
        /// they appear together or agree with each other.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("libraryId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LibraryId { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("libraryDocId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LibraryDocId { get; set; }
    
        /// <summary>
        /// Free text rather than an enum, so any string is accepted here and unknown values raise
        /// no error on read.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("contentType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ContentType { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("countryRegion", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CountryRegion { get; set; }
    
        /// <summary>
        /// On read, Newtonsoft matches keys exactly first and then case-insensitively, so "DOI" in
        /// the input also fills this property. On write the key is always "doi". No format check is
        /// applied to the value.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("doi", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Doi { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("edition", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Edition { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("editors", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Person>? Editors { get; set; }
    
        /// <summary>
        /// Kept apart from Isbn; this class checks neither the format nor a check digit of either
        /// value.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("eisbn", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Eisbn { get; set; }
    
        /// <summary>
        /// Kept apart from Issn, with the same lack of checks as the ISBN pair.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("eissn", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Eissn { get; set; }
    
        /// <summary>
        /// The key begins with a lowercase e, so the output uses "eStandardNumber". Input written
        /// "EStandardNumber" still binds through the case-insensitive fallback.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("eStandardNumber", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? EStandardNumber { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("eventDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? EventDate { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("genre", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Genre { get; set; }
    
        /// <summary>
        /// Group1 and Group2 are independent strings; the class gives the numbering no meaning and
        /// no order.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("group1", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Group1 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("group2", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Group2 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("isbn", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Isbn { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("issn", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Issn { get; set; }
    
        /// <summary>
        /// A string rather than a number, so values such as "3-4" or "Suppl" are kept as they are.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("issue", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Issue { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("journalAbbreviation", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? JournalAbbreviation { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("jurisdiction", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Jurisdiction { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("lccn", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Lccn { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("oclc", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Oclc { get; set; }
    
        /// <summary>
        /// Pages is a string, so a range such as "12-19" is kept whole. Nothing here splits it into
        /// StartPage or checks it against StartPage.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("pages", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Pages { get; set; }
    
        /// <summary>
        /// Though the name suggests a count, the type is string. A JSON number 250 is read as "250"
        /// and written back as the quoted string "250", not as a number.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("pagesCount", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? PagesCount { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("patentNumber", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? PatentNumber { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("pmcid", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Pmcid { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("pmid", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Pmid { get; set; }
    
        /// <summary>
        /// No date conversion happens in this class; the text is carried as received, and an empty
        /// string is kept as an empty string, not turned into null.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("publicationDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? PublicationDate { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("publisher", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Publisher { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("publisherPlace", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? PublisherPlace { get; set; }
    
        /// <summary>
        /// One of the few integer members. A null or absent value stays null and is left out on
        /// write, while 0 is written out.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("referenceOrder", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReferenceOrder { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("sectionStatement", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? SectionStatement { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("sici", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Sici { get; set; }
    
        /// <summary>
        /// A free string, so this class does not restrict which source types are allowed.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("sourceType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? SourceType { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("standardNumber", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? StandardNumber { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("standardVersion", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? StandardVersion { get; set; }
    
        /// <summary>
        /// A string, so roman numerals or prefixes such as "e12" pass through; no arithmetic is
        /// done with it here.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("startPage", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? StartPage { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("supplementOrChapter", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? SupplementOrChapter { get; set; }
    
        /// <summary>
        /// Tag and CalculatedTag are both plain strings that are read and written as given. Nothing
        /// here computes CalculatedTag from Tag or from any other field; it is only carried.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("tag", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Tag { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("calculatedTag", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CalculatedTag { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("title", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Title { get; set; }
    
        /// <summary>
        /// Url and UrlAN are separate keys and are stored as strings, not Uri, so a malformed
        /// address is accepted without error.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("url", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Url { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("urlAN", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? UrlAN { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("volume", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Volume { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("databaseName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? DatabaseName { get; set; }
    
        /// <summary>
        /// Like the other dates, DbOnlineFromDate and CitedDate are unparsed strings, so their
        /// formats may differ from one another.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("dbOnlineFromDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? DbOnlineFromDate { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("citedDate", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CitedDate { get; set; }
    
        /// <summary>
        /// Separate from ContainerTitle and CollectionTitle; none of these titles is filled from
        /// another.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("publicationName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? PublicationName { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("number", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Number { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("medium", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Medium { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("collectionNumber", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CollectionNumber { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("authority", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Authority { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("submitted", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Submitted { get; set; }
    
        /// <summary>
        /// The key "event" maps to the Event property. Being a string, it does not hold structured
        /// event data; the related ConferenceName and ConferencePlace are separate keys.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("event", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Event { get; set; }
    
        /// <summary>
        /// The ten numbered custom text slots are the independent keys customField1 to
        /// customField10. A key such as customField11 matches no property and ends up in
        /// AdditionalProperties.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("customField1", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomField1 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customField2", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomField2 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customField3", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomField3 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customField4", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomField4 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customField5", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomField5 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customField6", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomField6 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customField7", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomField7 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customField8", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomField8 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customField9", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomField9 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customField10", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomField10 { get; set; }
    
        /// <summary>
        /// Seven custom date slots, all strings with no date parsing. A customDate8 key has no
        /// property and would go to AdditionalProperties.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("customDate1", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomDate1 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customDate2", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomDate2 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customDate3", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomDate3 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customDate4", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomDate4 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customDate5", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomDate5 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customDate6", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomDate6 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customDate7", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomDate7 { get; set; }
    
        /// <summary>
        /// Despite the name, these five slots are strings. JSON 7 is read as "7" and written back
        /// quoted as "7", and a non-numeric string such as "n/a" is accepted unchanged.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("customInt1", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomInt1 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customInt2", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomInt2 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customInt3", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomInt3 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customInt4", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomInt4 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("customInt5", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? CustomInt5 { get; set; }
    
        /// <summary>
        /// The five reserved slots behave like the custom fields: optional, unvalidated strings
        /// that are left out on write while null.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("reservedField1", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ReservedField1 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("reservedField2", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ReservedField2 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("reservedField3", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ReservedField3 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("reservedField4", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ReservedField4 { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("reservedField5", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ReservedField5 { get; set; }
    
        /// <summary>
        /// The only member marked Required.DisallowNull. Reading "metadata": null throws a
        /// JsonSerializationException, yet an absent key is accepted and leaves the property null,
        /// because `default!` only silences the nullable warning. A null Metadata is skipped on
        /// write by NullValueHandling.Ignore rather than causing a failure, so callers that need it
        /// must set it themselves.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("metadata", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public SourceMetadata Metadata { get; set; } = default!;
    
        /// <summary>
        /// Same null-versus-empty rule as Authors: null leaves the key out and an empty list writes
        /// [].
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("translators", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Person>? Translators { get; set; }
    
        /// <summary>
        /// Carried independently of Authors; a person in both lists is stored twice, and nothing
        /// here links the two.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("recipients", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Person>? Recipients { get; set; }
    
        /// <summary>
        /// Composers follows the same optional-collection handling as the other person lists.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("composers", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Person>? Composers { get; set; }

        /// <summary>
        /// Not derived from Title, and Title is not derived from it; both travel as given, and
        /// either may be null while the other is set.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("shortTitle", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ShortTitle { get; set; }
    
        /// <summary>
        /// A free string; this class checks it against no list of language codes.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("language", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Language { get; set; }
    
        /// <summary>
        /// A string like PagesCount, so a JSON number under this key is read and written back as
        /// quoted text.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("numberOfVolumes", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? NumberOfVolumes { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("section", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Section { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("archive", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Archive { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("archiveLocation", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ArchiveLocation { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("databaseProvider", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? DatabaseProvider { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("dimensions", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Dimensions { get; set; }
    
        /// <summary>
        /// References is a single string, not a collection. An array under this key fails on read,
        /// because Newtonsoft cannot read an array as a string value.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("references", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? References { get; set; }
    
        /// <summary>
        /// Status and Scale are optional free strings with the same null handling as the other text
        /// fields.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("status", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Status { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("scale", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Scale { get; set; }

        /// <summary>
        /// Backing store that stays null until the getter first runs, so instances that never touch
        /// extra keys allocate no dictionary.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, object>? _additionalProperties;

        /// <summary>
        /// JsonExtensionData makes Newtonsoft put every JSON key with no matching property here on
        /// read, and write each entry as a property at the same level on write. For example, an
        /// input key "customField11" lands here and reappears in the output.
        /// </summary>
        [global::Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            // Lazily creates an empty Dictionary on first access, so callers and the serializer
            // never see null. If the setter is given null, the next get creates a fresh empty
            // dictionary and the earlier entries are gone.
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            // Stores the reference passed in, not a copy, so later changes to the caller's
            // dictionary show up in this object and in what it serializes.
            set { _additionalProperties = value; }
        }
    }

}
