/*
 * Finds a PDF link for a literature reference through a SOAP web service and can also list holding
 * collections and rights aliases. GetPdf picks an identifier from the reference (PMC, PubMed, DOI,
 * or title data) and runs a search that yields a content id. GetPdfLinks checks the sources for
 * that id, places an order and reads the link from the order detail. Each step posts a hand-built
 * envelope through GetSoapResponse and parses a ResultCode. All instances share the static
 * ClientId, UseId, Email and SourceId, so Initialize or the setters must fill them before any
 * lookup.
 */
using ZenlaNia.ApplicationInsights;
using System;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Win32;
using ZenlaNia.Garvetro;

namespace ZenlaNia.Garvetro.DataExchange
{
	/// <summary>
	/// Parsed by member name from the ResultCode text of the PlaceOrders and GetOrderDetail
	/// responses. Enum.Parse is case-sensitive here, so a code whose text matches no member throws
	/// ArgumentException to the caller.
	/// </summary>
	public enum RFResultCodes
	{
		Success,
		GeneralError,
		InvalidParameter,
		InvalidEmailParameter,
		InvalidCitParameter,
		MultipleMatches,
		PubOrArticleNotFound,
		InvalidLocation,
		InvalidCollection,
		InvalidProfile,
		InvalidUseId,
		InvalidBillRef,
		InvalidPO,
		InvalidCostCenter,
		InvalidCustOrderNum,
		InvalidCopies,
		InvalidDeliveryMethod,
		InvalidAddress,
		InvalidExpiration,
		InvalidUrgency,
		InvalidBillingMethod,
		InvalidCreditCardInfo,
		CreditAmountExhausted,
		ITunesTierDetermination,
		InvalidRequestedFee,
		SuccessQuotedOnly,
		SuccessSavedToCart,
		TestOrdersNotAllowed,
		InvalidSource,

	}

	/// <summary>
	/// Has the same members in the same order as RigthFindSearchResultCodes.
	/// </summary>
	public enum RFSearchResultCodes
	{
		Success,
		ClientNotAuthorized,
		GeneralError,
		InvalidParameter,
		InvalidKeywords
	}

	/// <summary>
	/// GetHoldings and GetRightsAliases use this to parse their ResultCode; in those methods an
	/// unknown code is caught and turned into a null result.
	/// </summary>
	public enum RFGetSourcesResultCodes
	{
		Success,
		GeneralError,
		ClientNotAuthorized,
		InvalidClientId,
		InvalidEmailOrCustomId,
		InvalidUseId,
		InvalidCitation,
		ItemNotFound,
		MultipleMatches
	}

	/// <summary>
	/// The DOI, alternate-id and title-data searches parse their ResultCode with this enum; only
	/// Success lets a lookup go on.
	/// </summary>
	public enum RigthFindSearchResultCodes
	{
		Success,
		ClientNotAuthorized,
		GeneralError,
		InvalidParameter,
		InvalidKeywords
	}

	/// <summary>
	/// GetSources parses its response with this; any code other than Success yields an empty source
	/// list rather than null.
	/// </summary>
	public enum RigthFindGetSourcesResultCodes
	{
		Success,
		GeneralError,
		ClientNotAuthorized,
		InvalidClientId,
		InvalidEmailOrCustomId,
		InvalidUseId,
		InvalidCitation,
		ItemNotFound,
		MultipleMatches
	}

	public class RightFindClient
	{
		/// <summary>
		/// The search endpoint serves the three article lookups; the order endpoint serves
		/// GetSources, PlaceOrders and GetOrderDetail.
		/// </summary>
		private const string SearchWSUri = "https://www.contentscm.com/services/search.asmx";
		private const string OrderWSUri = "https://www.contentscm.com/services/order.asmx";
		private const string RightsWSUri = "https://www.contentscm.com/services/rights.asmx";
		private const string LibraryWSUri = "https://www.contentscm.com/services/library.asmx";

		/// <summary>
		/// Static, so one client id is shared by every RightFindClient instance and by the static
		/// Initialize.
		/// </summary>
		public static string ClientId { get; set; }

		public static string Email { get; set; }

		/// <summary>
		/// True only when the machine setting reads exactly "1"; it is set in Initialize.
		/// </summary>
		internal static bool IgnoreOpenAccessResults { get; set; }

		public static string UseId { get; set; }

		/// <summary>
		/// GetPdfLinks orders only when a returned source has exactly this id (ordinal string
		/// equality).
		/// </summary>
		public static string SourceId { get; set; }

		/// <summary>
		/// Every response element is looked up in this namespace, so a reply in another namespace
		/// finds no nodes.
		/// </summary>
		static XNamespace Namespace = "https://www.contentscm.com/";

		/// <summary>
		/// Tries one identifier per call in a fixed order: a PMC id converted through PubMedClient
		/// (only when PubMedId is empty), then PubMedId, then DOI, then title data. For example,
		/// with PubMedId empty, no PmcId and Doi set, only GetPdfByDoi runs. Once an identifier is
		/// present, its lookup's result is returned even when it is null, and later identifiers are
		/// not tried.
		/// </summary>
		public async Task<string> GetPdf(Reference reference)
		{
			if (string.IsNullOrEmpty(reference.PubMedId) && (!string.IsNullOrEmpty(reference.PmcId)))
			{
				// If the conversion yields an empty id, control falls through to the PubMedId and
				// DOI checks.
				var pmcId = PubMedClient.GetPMCIdFromPubMedId(reference.PmcId);
				if (!string.IsNullOrEmpty(pmcId))
				{
					return await GetPdfByPubmedId(pmcId);
				}
			}
			if (string.IsNullOrEmpty(reference.PubMedId) == false)
			{
				return await GetPdfByPubmedId(reference.PubMedId);
			}
			if (string.IsNullOrEmpty(reference.Doi) == false)
			{
				return await GetPdfByDoi(reference.Doi);
			}
			var isbnOrIssn = string.Empty;
			var journalOrParentReferenceTitle = string.Empty;
			var year = reference.YearResolved;
			var title = reference.Title;
			var volume = reference.Volume;
			var issue = reference.Number;
			// PageRange must be non-null here, or this line throws before any request is sent.
			var pages = reference.PageRange.PrettyString;
			if (string.IsNullOrEmpty((string)reference.Isbn) == false)
			{
				isbnOrIssn = (string)reference.Isbn;

			}
			// A parent reference's data takes precedence over the reference's own ISBN and number.
			// For example, Isbn "A" with a parent whose Isbn is "B" sends "B", but an empty parent
			// Isbn keeps "A".
			if (reference.ParentReference != null)
			{
				journalOrParentReferenceTitle = reference.ParentReference.Title;
				// The parent's number replaces the issue even when that number is empty.
				issue = reference.ParentReference.Number;
				if (string.IsNullOrEmpty((string)reference.ParentReference.Isbn) == false)
				{
					isbnOrIssn = (string)reference.ParentReference.Isbn;
				}
			}
			else if (reference.Periodical != null)
			{
				journalOrParentReferenceTitle = reference.Periodical.Name;
				// ISSN is preferred; EISSN is used only when ISSN is empty.
				if (string.IsNullOrEmpty(reference.Periodical.Issn) == false)
				{
					isbnOrIssn = reference.Periodical.Issn;
				}
				else if (string.IsNullOrEmpty(reference.Periodical.Eissn) == false)
				{
					isbnOrIssn = reference.Periodical.Eissn;
				}
			}
			return await GetPdfByTitledata(isbnOrIssn, journalOrParentReferenceTitle, year, title, volume, issue, pages);
		}
		public async Task<string> GetPdfByDoi(string doi)
		{
			// Returns null without a request when ClientId, UseId or Email is empty.
			if (Validate() == false) return null;
			// HtmlEncode escapes characters such as & and < so the DOI stays text inside the XML
			// element.
			var searchSoapString = @"<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body><GetArticlesByDOI xmlns='https://www.contentscm.com/' xmlns:i='http://www.w3.org/2001/XMLSchema-instance'><ClientId>" + ClientId + "</ClientId><DOI>" + System.Web.HttpUtility.HtmlEncode(doi) + "</DOI></GetArticlesByDOI></s:Body></s:Envelope>";
			// FirstOrDefault gives null when the response element is missing, and the next line
			// then throws NullReferenceException to the caller.
			var root = (await GetSoapResponse(SearchWSUri, "https://www.contentscm.com/GetArticlesByDOI", searchSoapString)).Descendants(Namespace + "GetArticlesByDOIResponse").FirstOrDefault();
			var result = (RigthFindSearchResultCodes)Enum.Parse(typeof(RigthFindSearchResultCodes), root.Descendants(Namespace + "ResultCode").First().Value);
			if (result != RigthFindSearchResultCodes.Success)
			{
				Telemetry.TrackTrace("RigthFindClient.GetPdfByDoi", SeverityLevel.Verbose, ("result", result), ("doi", doi));
				return null;
			}
			var count = 0;
			// A failed parse leaves count at 0, so this branch always returns null. For example, a
			// MatchCount of "3" parses and is then rejected by the check below.
			if (int.TryParse(root.Descendants(Namespace + "MatchCount").First().Value, out count) == false)
			{
				if (count != 1) // if we are not sure how many results we have, why would we continue?
				{
					Telemetry.TrackTrace("RigthFindClient.GetPdfByDoi:", SeverityLevel.Verbose, ("count", count), ("doi", doi));
					return null;
				}
			}
			// We give up if we don't find exactly 1 match.
			if (count != 1)
			{
				return null;
			}
			// Takes the ContentId of the first SearchMatch; First throws if none is present.
			var contentId = root.Descendants(Namespace + "SearchMatch").First().Descendants(Namespace + "ContentId").First().Value;
			if (string.IsNullOrEmpty(contentId)) return null;
			var url = await GetPdfLinks(contentId);
			return url;
		}

		public async Task<string> GetPdfByPubmedId(string pubmedId)
		{
			// The alternate-id lookup receives the PubMed id unencoded, as AltId.
			if (Validate() == false) return null;
			var searchSoapString = @"<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body><GetArticlesByAlternateId xmlns='https://www.contentscm.com/' xmlns:i='http://www.w3.org/2001/XMLSchema-instance'><ClientId>" + ClientId + "</ClientId><AltId>" + pubmedId + "</AltId></GetArticlesByAlternateId></s:Body></s:Envelope>";
			var root = (await GetSoapResponse(SearchWSUri, "https://www.contentscm.com/GetArticlesByAlternateId ", searchSoapString)).Descendants(Namespace + "GetArticlesByAlternateIdResponse").FirstOrDefault();
			var result = (RigthFindSearchResultCodes)Enum.Parse(typeof(RigthFindSearchResultCodes), root.Descendants(Namespace + "ResultCode").First().Value);
			if (result != RigthFindSearchResultCodes.Success)
			{
				Telemetry.TrackTrace("RightFind", SeverityLevel.Warning, ("Result", result.ToString()));
				return null;
			}

			var count = 0;
			// A parsed MatchCount is only checked for zero here, so with several matches the first
			// SearchMatch is used. An unparsable count leaves count at 0 and returns.
			if (int.TryParse(root.Descendants(Namespace + "MatchCount").First().Value, out count) == false || count == 0)
			{
				// Reached only when count is 0 (either failed parse or zero matches), so it always
				// returns null.
				if (count != 1) // if we are not sure how many results we have, why would we continue?
				{
					Telemetry.TrackTrace("RigthFindClient.GetPdfByPubmedId", SeverityLevel.Verbose, ("Result", result.ToString()), ("PubmedId", pubmedId));
					return null;
				}
			}

			var contentId = root.Descendants(Namespace + "SearchMatch").First().Descendants(Namespace + "ContentId").First().Value;
			if (string.IsNullOrEmpty(contentId))
			{
				Telemetry.TrackTrace("RigthFindClient.GetPdfByPubmedId", SeverityLevel.Verbose, ("MatchCount", count), ("PubmedId", pubmedId));
				return null;
			}
			var url = await GetPdfLinks(contentId);
			return url;
		}
		/// <summary>
		/// Unlike the DOI and PubMed lookups, this does not call Validate, so the search is sent
		/// even when the shared settings are empty. Parameters that GetPdf leaves empty are sent as
		/// empty elements.
		/// </summary>
		async Task<string> GetPdfByTitledata(string isbnOrIssn = "", string journalOrParentReferenceTitle = "", string year = "",
					   string title = "", string volume = "", string issue = "", string pages = "")
		{
			// ExpandedSearch is fixed to false. Each field is HTML-encoded so titles containing &
			// or < keep the envelope well formed.
			var searchSoapString = @"<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body><DoArticleReferenceSearch xmlns='https://www.contentscm.com/' xmlns:i='http://www.w3.org/2001/XMLSchema-instance'><ClientId>" + ClientId + "</ClientId><PubStdNum>" + System.Web.HttpUtility.HtmlEncode(isbnOrIssn) + "</PubStdNum><PubName>" + System.Web.HttpUtility.HtmlEncode(journalOrParentReferenceTitle) + "</PubName><PubDate>" + System.Web.HttpUtility.HtmlEncode(year) + "</PubDate><ArticleTitle>" + System.Web.HttpUtility.HtmlEncode(title) + "</ArticleTitle><Volume>" + System.Web.HttpUtility.HtmlEncode(volume) + "</Volume><Issue>" + System.Web.HttpUtility.HtmlEncode(issue) + "</Issue><Pages>" + System.Web.HttpUtility.HtmlEncode(pages) + "</Pages><ExpandedSearch>false</ExpandedSearch></DoArticleReferenceSearch></s:Body></s:Envelope>";
			var root = (await GetSoapResponse(SearchWSUri, "https://www.contentscm.com/DoArticleReferenceSearch", searchSoapString)).Descendants(Namespace + "DoArticleReferenceSearchResponse").FirstOrDefault();
			var result = (RigthFindSearchResultCodes)Enum.Parse(typeof(RigthFindSearchResultCodes), root.Descendants(Namespace + "ResultCode").First().Value);
			if (result != RigthFindSearchResultCodes.Success)
			{
				// The trace carries the full request envelope, including the client id.
				Telemetry.TrackTrace("RigthFindClient.GetPdfByTitledata", SeverityLevel.Verbose, ("result", result), ("searchSoapString", searchSoapString));
				return null;
			}
			var count = 0;
			// As with the PubMed lookup, a parsed non-zero MatchCount falls through and the
			// first match wins; only an unparsable or zero count stops here.
			if (int.TryParse(root.Descendants(Namespace + "MatchCount").First().Value, out count) == false || count == 0)
			{
				// count is 0 whenever this branch is entered, so it always returns.
				if (count != 1) return null;
			}
			var contentId = root.Descendants(Namespace + "SearchMatch").First().Descendants(Namespace + "ContentId").First().Value;
			if (string.IsNullOrEmpty(contentId)) return null;
			var url = await GetPdfLinks(contentId);
			return url;
		}

		/// <summary>
		/// A new HttpClient is created and disposed for each call. The HTTP status code is not
		/// checked, so any body is parsed as XML, and a non-XML body makes XDocument.Parse throw to
		/// the caller.
		/// </summary>
		async Task<XDocument> GetSoapResponse(string url, string soapAction, string soapString)
		{
			using (var client = new HttpClient())
			{
				// The SOAPAction header selects the operation on the endpoint and must match the
				// element in the body.
				client.DefaultRequestHeaders.Add("SOAPAction", soapAction);
				var content = new StringContent(soapString, Encoding.UTF8, "text/xml");
				using (var response = await client.PostAsync(url, content))
				{
					return XDocument.Parse(await response.Content.ReadAsStringAsync());
				}
			}
		}

		/// <summary>
		/// Runs the chain that follows a search. GetSources confirms that the configured source
		/// offers the content, PlaceOrders returns an order id, and GetOrderDetail reads the link.
		/// Null at any step ends the chain with null.
		/// </summary>
		public async Task<string> GetPdfLinks(string contentId)
		{
			var sources = await GetSources(contentId);
			// An empty source list, as returned on a failed GetSources, never matches, so no order
			// is placed.
			if (sources.Any(source => source.Id == SourceId))
			{
				var orderResult = await PlaceOrders(contentId);
				if (orderResult == null) return null;
				var link = await GetPdfLinkFromOrderDetail(orderResult.OrderId);
				return link;
			}
			Telemetry.TrackTrace("RFClient.GetSources", SeverityLevel.Warning, ("Description", "No source with id 0"));
			return null;
		}

		/// <summary>
		/// The trace logs ClientId, UseId, Email and contentId at verbose level before the request.
		/// </summary>
		public async Task<System.Collections.Generic.IEnumerable<RFSource>> GetSources(string contentId)
		{
			Telemetry.TrackTrace(new GarretraTraceTelemetry()
			{
				SeverityLevel = SeverityLevel.Verbose,
				Message = "RFClient.GetSources",
				Properties =
				{
					{"ClientId", ClientId},
					{"UseId", UseId},
					{"Email", Email},
					{"contentId", contentId}
				}
			});
			// This request sends a fixed UseId element of 0, not the shared UseId property.
			var getSourcesSoapString = @"<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:xsd='http://www.w3.org/2001/XMLSchema'><GetSources xmlns='https://www.contentscm.com/'><ClientId>" + ClientId + "</ClientId><UserEmailOrCustomId>" + Email + "</UserEmailOrCustomId><UseId>0</UseId><ArticleId xsi:nil='true'/><PublicationId xsi:nil='true'/><ContentId>" + contentId + "</ContentId></GetSources></s:Body></s:Envelope>";
			var root = (await GetSoapResponse(OrderWSUri, "https://www.contentscm.com/GetSources", getSourcesSoapString)).Descendants(Namespace + "GetSourcesResponse").FirstOrDefault();
			var result = (RigthFindGetSourcesResultCodes)Enum.Parse(typeof(RigthFindGetSourcesResultCodes), root.Descendants(Namespace + "ResultCode").First().Value);
			if (result != RigthFindGetSourcesResultCodes.Success)
			{
				Telemetry.TrackTrace("GetSources", SeverityLevel.Warning, ("Result", result));
				return Enumerable.Empty<RFSource>();
			}
			var sources = new System.Collections.Generic.List<RFSource>();
			// Element(...).Value throws NullReferenceException when a Source lacks Name or Id, and
			// that exception reaches the caller.
			foreach (var node in root.Descendants(Namespace + "Source"))
			{
				var source = new RFSource();
				source.Name = node.Element(Namespace + "Name").Value;
				source.Id = node.Element(Namespace + "Id").Value;
				// Select is deferred, so the Link values are read from the XML each time Links is
				// enumerated.
				source.Links = node.Descendants(Namespace + "Link").Select(i => i.Value);
				sources.Add(source);
			}
			return sources;
		}
		/// <summary>
		/// Every failure, whether a request error, a missing response element, an unknown code or a
		/// non-Success code, yields null, not an empty list. Only Name and Id are filled on each
		/// RFHolding.
		/// </summary>
		public async Task<System.Collections.Generic.IEnumerable<RFHolding>> GetHoldings()
		{
			var getHoldingsSoapString = @"<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:xsd='http://www.w3.org/2001/XMLSchema'><GetArticleHoldingCollections xmlns='https://www.contentscm.com/'><ClientId>" + ClientId + "</ClientId></GetArticleHoldingCollections></s:Body></s:Envelope>";
			try
			{
				var root = (await GetSoapResponse(LibraryWSUri, "https://www.contentscm.com/GetArticleHoldingCollections", getHoldingsSoapString)).Descendants(Namespace + "GetArticleHoldingCollectionsResponse").FirstOrDefault();
				var result = (RFGetSourcesResultCodes)Enum.Parse(typeof(RFGetSourcesResultCodes), root.Descendants(Namespace + "ResultCode").First().Value);
				if (result != RFGetSourcesResultCodes.Success)
				{
					return null;
				}
				var collections = (from node in root.Descendants(Namespace + "Collection")
								   select new RFHolding
								   {
									   Name = node.Element(Namespace + "Name").Value,
									   Id = node.Element(Namespace + "Id").Value
								   }).ToList();
				return collections;
			}
			catch (Exception)
			{

			}
			return null;
		}

		public async Task<System.Collections.Generic.IEnumerable<RFRightsAlias>> GetRightsAliases()
		{
			// Built the same way as the holdings request but sent to the rights endpoint. Failures
			// likewise return null; only Name, Id and AliasCopyright are filled.
			var getHoldingsSoapString = @"<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:xsd='http://www.w3.org/2001/XMLSchema'><GetRightsAliases xmlns='https://www.contentscm.com/'><ClientId>" + ClientId + "</ClientId></GetRightsAliases></s:Body></s:Envelope>";
			try
			{
				var root = (await GetSoapResponse(RightsWSUri, "https://www.contentscm.com/GetRightsAliases", getHoldingsSoapString)).Descendants(Namespace + "GetRightsAliasesResponse").FirstOrDefault();
				var result = (RFGetSourcesResultCodes)Enum.Parse(typeof(RFGetSourcesResultCodes), root.Descendants(Namespace + "ResultCode").First().Value);
				if (result != RFGetSourcesResultCodes.Success)
				{
					return null;
				}
				var collections = (from node in root.Descendants(Namespace + "RightsAlias")
								   select new RFRightsAlias
								   {
									   Name = node.Element(Namespace + "Name").Value,
									   Id = node.Element(Namespace + "Id").Value,
									   AliasCopyright = node.Element(Namespace + "AliasCopyright").Value
								   }).ToList();
				return collections;
			}
			catch (Exception)
			{

			}
			return null;
		}

		/// <summary>
		/// Reads the first Link under OrderInfo. A response without the GetOrderDetailResponse
		/// element throws NullReferenceException on the next line.
		/// </summary>
		public async Task<string> GetPdfLinkFromOrderDetail(string orderId)
		{
			var getOrderDetailSoapString = @"<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:xsd='http://www.w3.org/2001/XMLSchema'><GetOrderDetail xmlns='https://www.contentscm.com/'><ClientId>" + ClientId + "</ClientId><OrderId>" + orderId + "</OrderId></GetOrderDetail></s:Body></s:Envelope>";
			var pdfLink = (await GetSoapResponse(OrderWSUri, "https://www.contentscm.com/GetOrderDetail", getOrderDetailSoapString)).Descendants(Namespace + "GetOrderDetailResponse").FirstOrDefault();
			var result = (RFResultCodes)Enum.Parse(typeof(RFResultCodes), pdfLink.Descendants(Namespace + "ResultCode").First().Value);
			if (result != RFResultCodes.Success)
			{
				Telemetry.TrackTrace("GetPdfLinkFromOrderDetail", SeverityLevel.Warning, ("Result", result));
				return null;
			}
			// When no OrderInfo Link is present, FirstOrDefault yields null and null is
			// returned.
			var link = pdfLink.Descendants(Namespace + "OrderInfo").Elements(Namespace + "Link").FirstOrDefault();
			return link?.Value;
		}

		public async Task<RFOrderResult> PlaceOrders(string contentId)
		{
			// Random.Next(1, 125) yields an integer from 1 to 124 inclusive; the value becomes the
			// order's Ordinal.
			var ordinal = new Random().Next(1, 125).ToString();

			// Email, contentId and UseId go into the XML unencoded. SpecInstruct is QuietMode and
			// AllowSpecialOrder is true for every order.
			var referenceExchangeSoap = @"<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:xsd='http://www.w3.org/2001/XMLSchema'><PlaceOrders xmlns='https://www.contentscm.com/'><ClientId>" + ClientId + "</ClientId>" +
				"<Orders><Order><Ordinal>" + ordinal + "</Ordinal><UserEmail>" + Email + "</UserEmail>" +
				"<ContentId>" + contentId + "</ContentId>" +
				"<AllowSpecialOrder>true</AllowSpecialOrder>" +
				"<OrderItemType>Unknown</OrderItemType>" +
				"<SpecInstruct>QuietMode</SpecInstruct>" +
				"<Possession>None</Possession>" +
				"<Source>Garvetro</Source>" +
				"<UseId>" + UseId + "</UseId></Order></Orders></PlaceOrders></s:Body></s:Envelope>";

			var root = (await GetSoapResponse(OrderWSUri, "https://www.contentscm.com/PlaceOrders", referenceExchangeSoap)).Descendants(Namespace + "PlaceOrdersResponse").FirstOrDefault();
			var result = (RFResultCodes)Enum.Parse(typeof(RFResultCodes), root.Descendants(Namespace + "ResultCode").First().Value);
			if (result != RFResultCodes.Success)
			{
				Telemetry.TrackTrace("PlaceOrders", SeverityLevel.Warning, ("Result", result));
				return null;
			}
			// Only OrderId is filled from the first OrderResult. ResultCode and EstimatedCostInUSD
			// keep their defaults, Success and 0, and the result is null if no OrderResult exists.
			var order = (from node in root.Descendants(Namespace + "OrderResult")
						 select new RFOrderResult()
						 {
							 OrderId = node.Element(Namespace + "OrderId").Value
						 }).FirstOrDefault();
			// Every successful order returns only after a five-second pause, so the order-detail
			// call in GetPdfLinks starts at least that long after the order.
			await Task.Delay(5000);
			return order;
		}

		/// <summary>
		/// SourceId is not checked here, so lookups can run with SourceId empty and then fail the
		/// source match in GetPdfLinks.
		/// </summary>
		bool Validate()
		{
			return string.IsNullOrEmpty(ClientId) == false && string.IsNullOrEmpty(UseId) == false && string.IsNullOrEmpty(Email) == false;
		}

		/// <summary>
		/// Fills only settings that are still empty, so values assigned earlier take precedence
		/// over the machine registry. Returns true only when ClientId, SourceId, UseId and Email
		/// are all non-empty; any exception, including a missing key, yields false.
		/// </summary>
		public static bool Initialize()
		{
			try
			{
				// A 64-bit process reads the Wow6432Node path, the registry view that 32-bit
				// programs write to.
				var keyPath = Environment.Is64BitProcess ? @"Software\Wow6432Node\ZenlaNia Software\Garvetro 6\" : @"Software\ZenlaNia Software\Garvetro 6\";
				// OpenSubKey returns null when the key is absent, and the first GetValue then
				// throws into the outer catch.
				var key = Registry.LocalMachine.OpenSubKey(keyPath);
				// RightFindClientId
				if (string.IsNullOrEmpty(ClientId)) ClientId = (string)key.GetValue("RightFindClientId", string.Empty);
				// RightFindUseId
				if (string.IsNullOrEmpty(UseId)) UseId = (string)key.GetValue("RightFindUseId", string.Empty);
				// RightFindSourceId
				if (string.IsNullOrEmpty(SourceId)) SourceId = (string)key.GetValue("RightFindSourceId", string.Empty);
				// RightFindEmail
				if (string.IsNullOrEmpty(Email))
				{
					Email = (string)key.GetValue("RightFindEmail", string.Empty);
					if (string.IsNullOrEmpty(Email))
					{
						// Used only when the registry has no email. Any exception from the
						// current-user lookup goes to the outer catch, so Initialize returns
						// false.
						Email = UserPrincipal.Current.EmailAddress;
					}
				}
				try
				{
					// A DWORD 1 or the string "1" both give true; a missing value defaults to "0",
					// which gives false.
					IgnoreOpenAccessResults = key.GetValue("RightFindIgnoreOpenAccessResults", "0").ToString() == "1";
				}
				catch (Exception e)
				{
					IgnoreOpenAccessResults = false;
					Telemetry.TrackException(e, SeverityLevel.Warning, ExceptionFlow.Handled);
				}
				Telemetry.TrackTrace(new GarretraTraceTelemetry()
				{
					SeverityLevel = SeverityLevel.Verbose,
					Message = "RFClient.Initialize",
					Properties =
					{
						{"ClientId", ClientId},
						{"UseId", UseId},
						{"Email", Email}
					}
				});
				// Unlike Validate, this also requires SourceId.
				return !(string.IsNullOrEmpty(ClientId) || string.IsNullOrEmpty(SourceId) || string.IsNullOrEmpty(UseId) || string.IsNullOrEmpty(Email));
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, SeverityLevel.Warning, ExceptionFlow.Handled);
			}
			return false;
		}

		public static bool IsRightFindOpenUrl(string openUrl)
		{
			if (string.IsNullOrEmpty(openUrl)) return false;
			// Lowercasing first makes the match case-insensitive, so any URL whose text contains
			// the fixed host in mixed case still matches.
			return openUrl.ToLowerInvariant().Contains("rightfind.com");
		}
	}

	public class RFHolding
	{
		public string Name;
		public string Id;

		public override string ToString()
		{
			// For example, Id "3" and Name "Main" give "3: Main".
			return $"{Id}: {Name}";
		}
	}

	public class RFRightsAlias
	{
		public string Description;
		public string AliasCopyright;
		public string DisplayOptions;
		public string Name;
		public string DisplayOrder;
		public string Id;

		/// <summary>
		/// Only Id, AliasCopyright and Name appear; GetRightsAliases leaves Description,
		/// DisplayOptions and DisplayOrder null.
		/// </summary>
		public override string ToString()
		{
			return $"{Id}: {AliasCopyright} ({Name})";
		}
	}

	public class RFSource
	{
		public string Id;
		public string Name;
		public System.Collections.Generic.IEnumerable<string> Links;

		public override string ToString()
		{
			// Links must be set, as GetSources always does, or ToArray throws. For example, Name
			// "Main", Id "7" and links a and b give "Main (7) :a,b".
			return Name + " (" + Id + ") :" + string.Join(",", Links.ToArray());
		}
	}

	public class RFOrderResult
	{
		public RFResultCodes ResultCode;
		public double EstimatedCostInUSD;
		public string OrderId;
	}
}
