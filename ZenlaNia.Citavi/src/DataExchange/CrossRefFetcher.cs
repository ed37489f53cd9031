/*
 * Queries the CrossRef web services for bibliographic records and wraps the returned XML in a
 * result set, using one shared transformer that maps CrossRef record tags onto the program's
 * import fields. FetchAsync reads the search terms from the online import property. A DOI term
 * leads to a direct DOI lookup, and any other terms are turned into an OpenURL query. When an
 * OpenURL answer has no crossref element and a title was given, a JSON works search looks for a
 * DOI, which is then fetched by a second DOI lookup. FetchDoiByTitleAsync is a separate path that
 * returns only a DOI for a title, after checking the found title against the given one.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.DataExchange;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Fetcher for CrossRef. Every instance shares the same static transformer, and neither the
    /// static property nor the instance property lets it be replaced.
    /// </summary>
    public sealed class CrossRefFetcher : Fetcher
    {
        #region Statics

        /// <summary>
        /// Built once, on the first read of CrossRefTransformer, and then reused by every fetcher.
        /// Lazy's default thread-safety mode lets only one thread run this builder, and all callers
        /// get that same instance.
        /// </summary>
        private static Lazy<Transformer> _crossRefTransformer = new Lazy<Transformer>(delegate ()
        {
            Transformer transformer = new Transformer();

            transformer.Name = "CrossRef";
            // A fixed GUID, so every build of this transformer carries the same Id.
            transformer.Id = new System.Guid("CC35FE7F-7D00-4816-9304-71121159FEF4");
            transformer.RecordLayout = new RecordLayout(transformer);
            // The tag pattern matches the shortest text from the start up to the first colon. This
            // is the same form as every field tag in the mappings below, such as 'name:' or
            // 'doi:'.
            transformer.RecordLayout.RecordTagLayout = @"^.+?:";

            transformer.Mapping = new Mapping(transformer.RecordLayout);

            // Online Import
            transformer.OnlineImportSettings = new TransformerOnlineImportSettings(transformer);
            // These are the four attributes offered for searching. Doi is handled by its own
            // lookup in FetchAsync. AnyField has no case in the OpenURL switch there.
            transformer.OnlineImportSettings.QuerySettings.SearchAttributes.Add(new SearchAttribute(SearchAttributeType.Doi, "Doi"));
            transformer.OnlineImportSettings.QuerySettings.SearchAttributes.Add(new SearchAttribute(SearchAttributeType.AnyField, "AnyField"));
            transformer.OnlineImportSettings.QuerySettings.SearchAttributes.Add(new SearchAttribute(SearchAttributeType.Title, "Title"));
            transformer.OnlineImportSettings.QuerySettings.SearchAttributes.Add(new SearchAttribute(SearchAttributeType.Author, "Author"));

            // Field Editing

            transformer.FieldEditing = new ImportFieldEditing();
            // For all four roles, person names are parsed as semicolon-separated entries in 'Last,
            // First' form, e.g. 'Last, First; Last, First'.
            transformer.FieldEditing.SetPersonTextParserSettings(PersonRole.Author, PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma);
            transformer.FieldEditing.SetPersonTextParserSettings(PersonRole.Collaborator, PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma);
            transformer.FieldEditing.SetPersonTextParserSettings(PersonRole.Editor, PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma);
            transformer.FieldEditing.SetPersonTextParserSettings(PersonRole.OthersInvolved, PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma);

            #region RefType Mapping

            // Chooses the reference type from the value of the RefType field. Each entry pairs a
            // required pattern with a target type. Note that 'Report' is imported as an
            // unpublished work rather than a type of its own.
            var referenceTypeMapping = new ReferenceTypeMapping();

            var field = new ImportField(ImportFieldType.ReferenceType, "RefType", string.Empty);
            field.RequiredPattern = "JournalArticle";
            field.ReferenceTypeId = ImportReferenceType.JournalArticle;
            referenceTypeMapping.Add(field);

            field = new ImportField(ImportFieldType.ReferenceType, "RefType", string.Empty);
            field.RequiredPattern = "Book";
            field.ReferenceTypeId = ImportReferenceType.Book;
            referenceTypeMapping.Add(field);

            field = new ImportField(ImportFieldType.ReferenceType, "RefType", string.Empty);
            field.RequiredPattern = "Contribution";
            field.ReferenceTypeId = ImportReferenceType.ContributionInConferenceProceedings;
            referenceTypeMapping.Add(field);

            field = new ImportField(ImportFieldType.ReferenceType, "RefType", string.Empty);
            field.RequiredPattern = "ContributionBookEdited";
            field.ReferenceTypeId = ImportReferenceType.ContributionInBookEdited;
            referenceTypeMapping.Add(field);

            field = new ImportField(ImportFieldType.ReferenceType, "RefType", string.Empty);
            field.RequiredPattern = "ConferenceProceedings";
            field.ReferenceTypeId = ImportReferenceType.ConferenceProceedings;
            referenceTypeMapping.Add(field);

            field = new ImportField(ImportFieldType.ReferenceType, "RefType", string.Empty);
            field.RequiredPattern = "Standard";
            field.ReferenceTypeId = ImportReferenceType.Standard;
            referenceTypeMapping.Add(field);

            field = new ImportField(ImportFieldType.ReferenceType, "RefType", string.Empty);
            field.RequiredPattern = "Report";
            field.ReferenceTypeId = ImportReferenceType.UnpublishedWork;
            referenceTypeMapping.Add(field);

            // Only the seven patterns added above have a reference type assigned here.
            transformer.Mapping.ReferenceTypeMapping = referenceTypeMapping;

            #endregion RefType Mapping

            // One field mapping per reference type follows. Each one pairs a record tag with an
            // import field. The same tag can feed different fields in different types; for
            // example, 'name:' fills authors in most types but organizations in standards.
            var mapping = new ImportFieldMapping();

            #region JournalArticle Mapping

            mapping.ReferenceType = ImportReferenceType.JournalArticle;

            mapping.FieldList.Add(new ImportField(ImportFieldType.AuthorsFullName, "name:", string.Empty));
            // Journal articles take their title and subtitle from 'article_title:' and
            // 'article_subtitle:', while the other types use 'title:' and 'subtitle:'.
            mapping.FieldList.Add(new ImportField(ImportFieldType.Title, "article_title:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Subtitle, "article_subtitle:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.PeriodicalName, "journal_title:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.PeriodicalStandardAbbreviation, "abbrev_title:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.PeriodicalIssn, "issn:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.PeriodicalEIssn, "eissn:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Doi, "doi:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.StartPage, "first_page:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.EndPage, "last_page:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Volume, "volume:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.NumberOfVolumes, "numberofvolumes:", string.Empty));
            // The issue tag fills the Number field, alongside Volume and NumberOfVolumes.
            mapping.FieldList.Add(new ImportField(ImportFieldType.Number, "issue:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Year, "year:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Notes, "notes:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Affiliation, "affiliation:", string.Empty));

            // Each finished mapping must be added to the collection, or its reference type has no
            // fields at import.
            transformer.Mapping.FieldMappingCollection.Add(mapping);

            #endregion

            #region Book Mapping

            // A new mapping object is needed for each type, because the variable is reused and the
            // previous object is already in the collection.
            mapping = new ImportFieldMapping();
            mapping.ReferenceType = ImportReferenceType.Book;
            mapping.FieldList.Add(new ImportField(ImportFieldType.AuthorsFullName, "name:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Title, "title:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Subtitle, "subtitle:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Isbn, "isbn:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Doi, "doi:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Publishers, "publisher_name:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.PlaceOfPublication, "publisher_place:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Volume, "volume:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Year, "year:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.SeriesTitle, "seriestitle:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Notes, "notes:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Affiliation, "affiliation:", string.Empty));

            transformer.Mapping.FieldMappingCollection.Add(mapping);

            #endregion Book Mapping

            #region Standard Mapping

            mapping = new ImportFieldMapping();
            mapping.ReferenceType = ImportReferenceType.Standard;
            // For standards, the 'name:' tag fills Organizations instead of authors.
            mapping.FieldList.Add(new ImportField(ImportFieldType.Organizations, "name:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Title, "title:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Doi, "doi:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Publishers, "publisher_name:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.PlaceOfPublication, "publisher_place:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Volume, "volume:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Year, "year:", string.Empty));
            // For standards, the Number field comes from 'as_published:' rather than 'issue:'.
            mapping.FieldList.Add(new ImportField(ImportFieldType.Number, "as_published:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Notes, "notes:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Affiliation, "affiliation:", string.Empty));

            transformer.Mapping.FieldMappingCollection.Add(mapping);

            #endregion Standard Mapping

            #region Contribution Mapping

            mapping = new ImportFieldMapping();
            // Contribution fields also describe the containing work through the parentreference
            // tags, so one record carries both the contribution and its parent.
            mapping.ReferenceType = ImportReferenceType.Contribution;

            mapping.FieldList.Add(new ImportField(ImportFieldType.AuthorsFullName, "name:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Title, "title:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Subtitle, "subtitle:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Doi, "doi:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.StartPage, "first_page:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.EndPage, "last_page:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Volume, "volume:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceYear, "parentreferenceyear:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceTitle, "parentreferencetitle:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferencePublishers, "parentreferencepublishers:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceIsbn, "parentreferenceisbn:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceReferenceType, "parentreferencereferencetype:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferencePlaceOfPublication, "parentreferenceplacepublished:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceDoi, "parentreferencedoi:", string.Empty));
            // Names under 'parentreference_name:' become editors of the parent work, not authors
            // of the contribution.
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceEditorsFullName, "parentreference_name:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceSeriesTitle, "parentreferenceseriestitle:", string.Empty));
            // These tags and 'Url:' keep their capital letters, unlike the other tags in this
            // transformer.
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceSpecificField1, "ParentReferenceSpecificField1:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceSpecificField2, "ParentReferenceSpecificField2:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceSpecificField3, "ParentReferenceSpecificField3:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceSpecificField4, "ParentReferenceSpecificField4:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceSpecificField5, "ParentReferenceSpecificField5:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceSpecificField6, "ParentReferenceSpecificField6:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.ParentReferenceSpecificField7, "ParentReferenceSpecificField7:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.LocationElectronic, "Url:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Notes, "notes:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Affiliation, "affiliation:", string.Empty));

            transformer.Mapping.FieldMappingCollection.Add(mapping);

            #endregion Contribution Mapping

            // Only the unpublished work mapping below uses this field. In that mapping it takes
            // the place of the 'year:' tag used by the other types.
            var dateField = new ImportField(ImportFieldType.Date, "date:", string.Empty);

            #region UnpublishedWork Mapping

            mapping = new ImportFieldMapping();
            mapping.ReferenceType = ImportReferenceType.UnpublishedWork;
            mapping.FieldList.Add(new ImportField(ImportFieldType.AuthorsFullName, "name:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Title, "title:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Subtitle, "subtitle:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Isbn, "isbn:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Doi, "doi:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Publishers, "publisher_name:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.PlaceOfPublication, "publisher_place:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Volume, "volume:", string.Empty));
            mapping.FieldList.Add(dateField);
            mapping.FieldList.Add(new ImportField(ImportFieldType.SeriesTitle, "seriestitle:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Notes, "notes:", string.Empty));
            mapping.FieldList.Add(new ImportField(ImportFieldType.Affiliation, "affiliation:", string.Empty));
            // Unpublished works take organizations from 'organization:', whereas standards take
            // them from 'name:'.
            mapping.FieldList.Add(new ImportField(ImportFieldType.Organizations, "organization:", string.Empty));

            transformer.Mapping.FieldMappingCollection.Add(mapping);

            #endregion UnpublishedWork Mapping

            return transformer;
        });

        /// <summary>
        /// Returns the shared transformer, building it on first use. Assigning to this property
        /// throws NotSupportedException.
        /// </summary>
        public static Transformer CrossRefTransformer
        {
            get { return _crossRefTransformer.Value; }
            set { throw new NotSupportedException(); }
        }

        #endregion Statics

        #region Constructor

        public CrossRefFetcher()
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the static CrossRef transformer, so every fetcher reports the same instance.
        /// Setting this property throws.
        /// </summary>
        public override Transformer Transformer
        {
            get { return CrossRefTransformer; }
            set { throw new NotSupportedException(); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a CrossRefResultSet over the parsed XML, or null when no response text was
        /// obtained. doiRequest records whether the final document came from a DOI lookup, and it
        /// is passed on together with the document. DataExchangeProperty must be an
        /// OnlineImportDataExchangeProperty, since every step here casts to it.
        /// </summary>
        public override async Task<IFetchResultSet> FetchAsync(CancellationToken token)
        {
            // This stays empty if anything in the try block throws, which leads to the null return
            // after the catch.
            string responseText = string.Empty;
            bool doiRequest = false;
            try
            {
                // A DOI term takes precedence. When it is present, the other search terms are not
                // used in the first request.
                var doiSearchTerm = ((OnlineImportDataExchangeProperty)DataExchangeProperty).SearchTerms[SearchAttributeType.Doi];
                var queryDoiString = string.Empty;

                if (doiSearchTerm != null)
                {
                    doiRequest = true;
                    // The DOI is URL encoded, so characters such as '#' or '&' in a DOI stay
                    // part of the value.
                    queryDoiString = $"https://doi.crossref.org/search/doi?pid=CROSSREF_PID_PLACEHOLDER&format=unixsd&doi={HttpUtility.UrlEncode(doiSearchTerm.Text)}";
                }
                else
                {
                    // This is the base OpenURL request, and each recognised term adds one
                    // parameter. Example: Author 'Smith' and Volume '12' give
                    // '...&aulast=Smith&volume=12' before the fixed suffix.
                    var stringBuilder = new StringBuilder("https://www.crossref.org/openurl/?pid=CROSSREF_PID_PLACEHOLDER&url_ver=Z39.88-2004");
                    // Search attribute types without a case below are silently left out of the
                    // OpenURL query. Term text is URL encoded before it is appended.
                    foreach (var searchTerm in ((OnlineImportDataExchangeProperty)DataExchangeProperty).SearchTerms)
                    {
                        switch (searchTerm.SearchAttributeType)
                        {
                            case SearchAttributeType.Author:
                                stringBuilder.AppendFormat("&aulast={0}", HttpUtility.UrlEncode(searchTerm.Text));
                                break;

                            case SearchAttributeType.Title:
                                stringBuilder.AppendFormat("&atitle={0}", HttpUtility.UrlEncode(searchTerm.Text));
                                break;

                            case SearchAttributeType.ISSN:
                                stringBuilder.AppendFormat("&issn={0}", HttpUtility.UrlEncode(searchTerm.Text));
                                break;

                            case SearchAttributeType.ISBN:
                                stringBuilder.AppendFormat("&isbn={0}", HttpUtility.UrlEncode(searchTerm.Text));
                                break;

                            case SearchAttributeType.TitleSeries:
                                stringBuilder.AppendFormat("&title={0}", HttpUtility.UrlEncode(searchTerm.Text));
                                break;

                            case SearchAttributeType.Volume:
                                stringBuilder.AppendFormat("&volume={0}", HttpUtility.UrlEncode(searchTerm.Text));
                                break;

                            case SearchAttributeType.Number:
                                stringBuilder.AppendFormat("&issue={0}", HttpUtility.UrlEncode(searchTerm.Text));
                                break;

                            case SearchAttributeType.Date:
                            // Both date attributes map to the same parameter, so if both are given
                            // the parameter appears twice.
                            case SearchAttributeType.DateOfPublication:
                                stringBuilder.AppendFormat("&date={0}", HttpUtility.UrlEncode(searchTerm.Text));
                                break;
                        }
                    }
                    // Fixed suffix: journal article genre, multiple hits allowed, and the unixref
                    // XML format. The DOI lookup, by contrast, uses the unixsd format.
                    stringBuilder.Append("&rft_val_fmt=info%3Aofi%2Ffmt%3Akev%3Amtx%3Ajournal&rft.genre=article&multihit=true&noredirect=true&format=unixref");
                    queryDoiString = stringBuilder.ToString();
                }

                // A new client is created and disposed for this single request.
                using (var httpClient = new HttpClient())
                {
                    var response = await httpClient.GetAsync(queryDoiString);
                    responseText = await response.Content.ReadAsStringAsync();
                }

            }
            catch (Exception ex)
            {
                // Any failure while building the URL or fetching is logged as a handled error.
                // responseText is then still empty and the method returns null.
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled);
            }

            if (String.IsNullOrEmpty(responseText)) return null;
            // Create an empty XML document
            var xmlDocument = new XmlDocument();
            // Renaming every default namespace declaration leaves the elements without a
            // namespace. They can then be found by their plain names without a namespace manager.
            responseText = responseText.Replace(" xmlns=\"", " xmlns-ignored=\"");
            // Load the XML safe
            xmlDocument.LoadXmlSafe(responseText);

            // This fallback runs only for OpenURL requests whose answer has no crossref element
            // and that include a Title term. Unlike the first request, exceptions thrown in this
            // block reach the caller.
            if (xmlDocument.GetElementsByTagName("crossref").Count == 0 && !doiRequest &&
                       ((OnlineImportDataExchangeProperty)DataExchangeProperty).SearchTerms[SearchAttributeType.Title] != null)
            {
                // The title and the extra terms are URL encoded and joined by single spaces.
                // The expression is an AND query, so every extra word narrows the search.
                string queryDoiString = "http://crossref.org/sigg/sigg/FindWorks?version=1&access=CROSSREF_PID_PLACEHOLDER&format=json&op=AND&expression=" +
                                        HttpUtility.UrlEncode(((OnlineImportDataExchangeProperty)DataExchangeProperty).SearchTerms[SearchAttributeType.Title].Text);

                // A publication date term, if given, is appended as one more word of the
                // expression.
                if (((OnlineImportDataExchangeProperty)DataExchangeProperty).SearchTerms[SearchAttributeType.DateOfPublication] != null)
                {
                    queryDoiString += " " + HttpUtility.UrlEncode(((OnlineImportDataExchangeProperty)DataExchangeProperty).SearchTerms[SearchAttributeType.DateOfPublication].Text);
                }

                if (((OnlineImportDataExchangeProperty)DataExchangeProperty).SearchTerms[SearchAttributeType.Author] != null)
                {
                    string author = ((OnlineImportDataExchangeProperty)DataExchangeProperty).SearchTerms[SearchAttributeType.Author].Text;

                    // Only the text before the first space is used. Example: 'Smith John' becomes
                    // 'Smith', and 'Smith' stays as it is.
                    string authorName = author.IndexOf(" ") == -1
                                            ? author
                                            : author.Substring(0, author.IndexOf(" "));
                    queryDoiString += " " + HttpUtility.UrlEncode(authorName);
                }

                // This request and the DOI lookup below are synchronous and block until the
                // response arrives.
                WebRequest queryDoiRequest = WebRequest.Create(queryDoiString);
                using (StreamReader reader = new StreamReader(queryDoiRequest.GetResponse().GetResponseStream()))
                {
                    responseText = reader.ReadToEnd();
                }

                // Takes the first "doi" value in the JSON text, with exactly one whitespace
                // character on each side of the colon, and turns escaped slashes back into plain
                // ones. Example: "doi" : "10.1000\/xyz" gives 10.1000/xyz. When nothing matches,
                // the group value is empty.
                var crossRefDoi = Regex.Match(responseText, @"""doi""\s:\s""(?<DOI>.+?)""").Groups["DOI"].Value.Replace("\\/", "/");

                if (!string.IsNullOrEmpty(crossRefDoi))
                {
                    // From here on the document comes from a DOI lookup, so the result set
                    // receives true.
                    doiRequest = true;
                    // The DOI found above is appended as it is, without further URL encoding.
                    queryDoiString = "https://doi.crossref.org/search/doi?pid=CROSSREF_PID_PLACEHOLDER&format=unixsd&doi=" + crossRefDoi;
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(queryDoiString);
                    request.ContentType = "text/xml;charset=UTF-8";
                    // The timeout is five seconds, given in milliseconds.
                    request.Timeout = 5000;
                    using (StreamReader reader = new StreamReader(request.GetResponse().GetResponseStream(), Encoding.UTF8))
                    {
                        responseText = reader.ReadToEnd();
                    }

                    // An empty answer here returns null and discards the OpenURL document from the
                    // first request.
                    if (String.IsNullOrEmpty(responseText)) return null;
                    // Create an empty XML document
                    xmlDocument = new XmlDocument();
                    responseText = responseText.Replace(" xmlns=\"", " xmlns-ignored=\"");
                    // Load the XML safe
                    xmlDocument.LoadXmlSafe(responseText);
                }
            }

            // If the fallback did not run or found no DOI, this is still the OpenURL document from
            // the first request, with doiRequest false.
            return new CrossRefResultSet(xmlDocument, doiRequest);
        }

        /// <summary>
        /// Returns the DOI of the first search hit whose title is close enough to the given title.
        /// Returns null when no hit qualifies or when any step throws.
        /// </summary>
        public async Task<string> FetchDoiByTitleAsync(string title, string year = null, CancellationToken token = default)
        {
            try
            {
                // Asks for a single row of results. A null title throws here, so the method ends
                // in the null return.
                var apiUrl = "https://search.crossref.org/dois?q=" + HttpUtility.UrlEncode(title.ToString().Trim()) + "&page=1&rows=1";
                if (!string.IsNullOrEmpty(year))
                {
                    // The year is appended as given, without URL encoding.
                    apiUrl += "&year=" + year;
                }

                // The response is cast to HttpWebResponse and its stream is read once, all of it,
                // before matching.
                HttpWebResponse response = (HttpWebResponse)HttpWebRequestEx.Create(apiUrl, false).GetResponse();
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // Singleline lets each match span line breaks between the doi and title keys.
                    // TITLE starts right after 'title": ', so it includes the opening quote:
                    // "title": "Deep Learning" yields '"Deep Learning', and the cleaning below
                    // removes that quote.
                    MatchCollection matches = Regex.Matches(await reader.ReadToEndAsync(), @"doi"": ""(?<DOI>.+?)"".+?title"": (?<TITLE>.+?)""", RegexOptions.Singleline);

                    // Lowercases the title and strips every non-word character, so
                    // 'Deep-Learning!' becomes 'deeplearning'. Found titles are cleaned the same
                    // way before they are compared.
                    var cleanedTitle = Regex.Replace(title.ToLowerInvariant(), @"\W", string.Empty);

                    foreach (Match match in matches)
                    {
                        // Candidates are checked in the order they appear in the response, and the
                        // first one above the threshold is returned at once. Later matches are
                        // never compared.
                        if (StringUtility.GetLevenshteinDistance(Regex.Replace(match.Groups["TITLE"].Value.ToLowerInvariant(), @"\W", string.Empty), cleanedTitle) > 0.9)
                        {    //Since the Crossref Search is quiet fuzzy, we need to verify if the titles are really similar
                            return match.Groups["DOI"].Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged as a handled warning, one level lower than the error level FetchAsync
                // uses for its first request.
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Handled);
            }

            // Reached on any exception, when there are no matches, or when no title passes the
            // comparison.
            return null;
        }

        #endregion Methods
    }
}
