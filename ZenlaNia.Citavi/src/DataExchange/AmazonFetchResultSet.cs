/*
 * Loads search results for a product-search web request and turns each result item into a block of
 * "Field:value" lines. LoadAsync must run first: it downloads the first page, reads TotalResults,
 * caps the count at 100 and registers the "a" prefix that every XPath query here relies on.
 * GetRecordAsync maps an index onto pages of ten items held in one shared document and downloads
 * the next page when the index reaches a multiple of ten. ParseResultItem then builds the record
 * through GetInnerText, GetAttribute and GetPerson, which return empty strings for missing nodes.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// A concrete implementation of <see cref="IFetchResultSet"/> interface for Amazon online import
	/// </summary>
	internal class AmazonFetchResultSet : IFetchResultSet
	{
		#region Variables

		/// <summary>
		/// Holds only the current page of up to ten items; GetRecordAsync reloads it in place when
		/// a page boundary is crossed.
		/// </summary>
		private XmlDocument _resultDoc;
		private int _count;
		/// <summary>
		/// The request advances its page counter on every download, so each GetResponseXmlAsync
		/// call returns the following page.
		/// </summary>
		private AmazonRequest _amazonRequest;
		/// <summary>
		/// Maps prefix "a" to the response namespace; without it the prefixed XPath queries would
		/// match nothing.
		/// </summary>
		private XmlNamespaceManager _nsManager;
		#endregion

		#region Constructors

		internal AmazonFetchResultSet(AmazonRequest request)
		{
			_amazonRequest = request;
		}
		#endregion

		#region Methods

		public async Task LoadAsync()
		{
			_resultDoc = new XmlDocument();
			_resultDoc.LoadXmlSafe(await _amazonRequest.GetResponseXmlAsync());
			// A response without a TotalResults element gives a Count of zero, and the method
			// returns before the namespace manager is created.
			if (_resultDoc.GetElementsByTagName("TotalResults").Count == 0)
			{
				_count = 0;
				return;
			}
			// Non-numeric text makes Convert.ToInt32 throw, and the exception reaches the caller;
			// a value of 250 becomes a Count of 100, while 37 stays 37.
			_count = Convert.ToInt32(_resultDoc.GetElementsByTagName("TotalResults")[0].InnerText);
			if (_count > 100)
				_count = 100;
			_nsManager = new XmlNamespaceManager(_resultDoc.NameTable);
			_nsManager.AddNamespace("a", "http://webservices.amazon.com/AWSECommerceService/2011-08-01");
		}
		#endregion

		#region IFetchResultSet Members

		/// <summary>
		/// Gets the number of records which are found by Amazon Web Service.
		/// </summary>
		/// <value>Count of record</value>
		public int Count
		{
			get { return _count; }
		}

		/// <summary>
		/// Gets the record at specified index.
		/// </summary>
		/// <param name="index">Index in result (0.._count)</param>
		/// <returns>records as stream</returns>
		public async Task<string> GetRecordAsync(int index, CancellationToken token)
		{
			// Indexes 0 to 9 come from the page loaded by LoadAsync, and each index of 10, 20 and
			// so on downloads the next page into the same document. Records must therefore be
			// requested in ascending order without skipping a multiple of ten: index 23 reads from
			// whatever page was loaded at index 20.
			if (index > 0 && index % 10 == 0)
			{
				_resultDoc.LoadXmlSafe(await _amazonRequest.GetResponseXmlAsync());
			}
			// index % 10 picks the position within the current page, so index 23 selects the
			// fourth Item element.
			var resultItem = _resultDoc.GetElementsByTagName("Item")[index % 10] as XmlElement;

			return ParseResultItem(resultItem);
		}
		#endregion

		#region private Methods

		/// <summary>
		/// Evaluates the path relative to the element and returns the first match's text, or an
		/// empty string, so missing fields still produce a "Field:" line with no value.
		/// </summary>
		private string GetInnerText(XmlElement element, string xPath)
		{
			if (element.SelectSingleNode(xPath, _nsManager) != null)
				return element.SelectSingleNode(xPath, _nsManager).InnerText;
			return string.Empty;
		}

		/// <summary>
		/// Returns the value of the matched node's first attribute, whatever its name, or an empty
		/// string when nothing matches.
		/// </summary>
		private string GetAttribute(XmlElement element, string xPath)
		{
			if (element.SelectSingleNode(xPath, _nsManager) != null)
				return element.SelectSingleNode(xPath, _nsManager).Attributes[0].Value;
			return string.Empty;
		}

		private string GetPerson(XmlElement element, string xPath)
		{
			var node = element.SelectSingleNode(xPath, _nsManager);
			if (node == null)
				return string.Empty;
			// A Creator without a Role attribute is treated as a collaborator. Composer and
			// Komponist map to authors, and Herausgeber and Editor map to editors. Any other role
			// is used unchanged as the field name, so Role="Editor" with text "Smith" yields
			// "EditorsFullName:Smith" followed by CRLF.
			string role = node.Attributes["Role"] == null ? "CollaboratorsFullName" : node.Attributes["Role"].Value;
			switch (role)
			{
				case "Composer":
				case "Komponist":
					role = "AuthorsFullName";
					break;
				case "Herausgeber":
				case "Editor":
					role = "EditorsFullName";
					break;
			}
			return string.Format("{0}:{1}\r\n", role, node.InnerText);
		}

		private string ParseResultItem(XmlElement resultItem)
		{
			// The record is one CRLF-terminated "Key:value" line per field, and repeated keys such
			// as AuthorsFullName add further values.
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("ASIN:{0}\r\n", GetInnerText(resultItem, "a:ASIN"));
			sb.AppendFormat("OnlineAddress:{0}\r\n", GetInnerText(resultItem, "a:DetailPageURL"));
			sb.AppendFormat("CoverUrl:{0}\r\n", GetInnerText(resultItem, "a:LargeImage/a:URL"));
			for (int i = 0; i < resultItem.SelectNodes("a:ItemAttributes/a:Author", _nsManager).Count; i++)
			{
				var author = string.Format("AuthorsFullName:{0}\r\n", resultItem.SelectNodes("a:ItemAttributes/a:Author", _nsManager)[i].InnerText);
				sb.Append(author);
			}
			// Artist, composer or conductor nodes mark an album, and actor or director nodes mark
			// a movie; both can be true, which emits two ReferenceType lines.
			bool isAlbum = false;
			bool isMovie = false;
			for (int i = 0; i < resultItem.SelectNodes("a:ItemAttributes/a:Artist", _nsManager).Count; i++)
			{
				isAlbum = true;
				sb.AppendFormat("CollaboratorsFullName:{0}\r\n", resultItem.SelectNodes("a:ItemAttributes/a:Artist", _nsManager)[i].InnerText);
			}
			for (int i = 0; i < resultItem.SelectNodes("a:ItemAttributes/a:Composer", _nsManager).Count; i++)
			{
				isAlbum = true;
				sb.AppendFormat("AuthorsFullName:{0}\r\n", resultItem.SelectNodes("a:ItemAttributes/a:Composer", _nsManager)[i].InnerText);
			}
			for (int i = 0; i < resultItem.SelectNodes("a:ItemAttributes/a:Conductor", _nsManager).Count; i++)
			{
				isAlbum = true;
				sb.AppendFormat("EditorsFullName:{0}\r\n", resultItem.SelectNodes("a:ItemAttributes/a:Conductor", _nsManager)[i].InnerText);
			}
			for (int i = 0; i < resultItem.SelectNodes("a:ItemAttributes/a:Actor", _nsManager).Count; i++)
			{
				isMovie = true;
				sb.AppendFormat("CollaboratorsFullName:{0}\r\n", resultItem.SelectNodes("a:ItemAttributes/a:Actor", _nsManager)[i].InnerText);
			}
			for (int i = 0; i < resultItem.SelectNodes("a:ItemAttributes/a:Director", _nsManager).Count; i++)
			{
				isMovie = true;
				sb.AppendFormat("AuthorsFullName:{0}\r\n", resultItem.SelectNodes("a:ItemAttributes/a:Director", _nsManager)[i].InnerText);
			}
			if (isAlbum)
				sb.AppendLine(@"ReferenceType: RecordAlbum");
			if (isMovie)
				sb.AppendLine(@"ReferenceType: Movie");
			sb.AppendFormat("Binding:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Binding"));
			sb.AppendFormat("Isbn:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:EAN"));
			sb.Append(GetPerson(resultItem, "a:ItemAttributes/a:Creator"));
			sb.AppendFormat("Publishers:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Publisher"));
			sb.AppendFormat("Language:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Languages/a:Language/a:Name"));
			sb.AppendFormat("Notes:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Binding"));
			sb.AppendFormat("Notes:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Format"));
			// The list price is preferred, and the lowest new offer price is used only when no
			// list price is present.
			var price = GetInnerText(resultItem, "a:ItemAttributes/a:ListPrice/a:FormattedPrice");
			if (string.IsNullOrEmpty(price))
				price = GetInnerText(resultItem, "a:OfferSummary/a:LowestNewPrice/a:FormattedPrice");
			sb.AppendFormat("Price:{0}\r\n", price);
			sb.AppendFormat("NumberOfPages:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:NumberOfPages"));
			// Takes the first run of four digits, so "2004-05-01" gives "2004"; the release date
			// is tried only when the publication date yields none.
			var year = Regex.Match(GetInnerText(resultItem, @"a:ItemAttributes/a:PublicationDate"), @"\d\d\d\d").Value;
			if (string.IsNullOrEmpty(year))
				year = Regex.Match(GetInnerText(resultItem, @"a:ItemAttributes/a:ReleaseDate"), @"\d\d\d\d").Value;
			sb.AppendFormat("Year:{0}\r\n", year);
			sb.AppendFormat("Title:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Title"));
			sb.AppendFormat("Edition:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Edition"));
			sb.AppendFormat("TitleSupplement:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:AudienceRating"));
			sb.AppendFormat("Date:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:TheatricalReleaseDate"));
			sb.AppendFormat("Platform:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Platform"));
			sb.AppendFormat("ProductGroup:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:ProductGroup"));
			sb.AppendFormat("Studio:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Studio"));
			sb.AppendFormat("Manufacturer:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Manufacturer"));
			sb.AppendFormat("Label:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Label"));
			sb.AppendFormat("Genre:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Genre"));
			sb.AppendFormat("Brand:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:Brand"));
			var runningTime = GetInnerText(resultItem, "a:ItemAttributes/a:RunningTime");
			// Running time is written only when present, followed by the first attribute of the
			// node, for example "90 minutes".
			if (!string.IsNullOrEmpty(runningTime))
				sb.AppendFormat("SpecialText2:{0}\r\n", runningTime + " " + GetAttribute(resultItem, "a:ItemAttributes/a:RunningTime[@Units]"));
			for (int i = 0; i < resultItem.SelectNodes("a:EditorialReviews/a:EditorialReview/a:Content", _nsManager).Count; i++)
			{
				XmlElement objContentElem = resultItem.SelectNodes("a:EditorialReviews/a:EditorialReview", _nsManager)[i] as XmlElement;
				// Reviews whose source is "Product Description" are skipped; the others produce an
				// Abstract line with the source, followed by the content on a line starting with a
				// space.
				if (GetInnerText(objContentElem, "a:Source") != "Product Description")
				{
					sb.AppendFormat("Abstract:{0}\r\n", GetInnerText(objContentElem, "a:Source"));
					sb.AppendFormat(" {0}\r\n", GetInnerText(objContentElem, "a:Content"));
				}
			}
			// Disc headings appear only when there is more than one disc, and each track is
			// written as "Number - Title".
			var sbToc = new StringBuilder("Toc:");
			for (int i = 0; i < resultItem.SelectNodes("a:Tracks/a:Disc", _nsManager).Count; i++)
			{
				if (resultItem.SelectNodes("a:Tracks/a:Disc", _nsManager).Count > 1)
					sbToc.AppendFormat("Disc {0}\r\n", (i + 1).ToString());
				var node = resultItem.SelectNodes("a:Tracks/a:Disc", _nsManager)[i];
				for (int j = 0; j < node.SelectNodes("a:Track", _nsManager).Count; j++)
				{
					var trackNode = node.SelectNodes("a:Track", _nsManager)[j];
					sbToc.AppendFormat("{0} - {1}\r\n", trackNode.Attributes["Number"].Value, trackNode.InnerText);
				}
			}
			// "Toc:" is four characters long, so the block is appended only when at least one disc
			// heading or track line was added.
			if (sbToc.Length > 4)
				sb.Append(sbToc.ToString());
			sb.AppendFormat("NumberOfVolumes:{0}\r\n", GetInnerText(resultItem, "a:ItemAttributes/a:NumberOfIssues"));

			return sb.ToString();
		} 
		#endregion
	}
}
