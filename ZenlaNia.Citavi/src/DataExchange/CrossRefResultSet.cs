/*
 * Turns one CrossRef XML response into a flat text record of "key:value" lines, each ending in
 * CRLF, for the importer that reads IFetchResultSet. The constructor keeps the document and counts
 * its crossref elements, and it treats a single crossref that comes with an error element as no
 * result. GetRecord first removes the citation list. It then picks a reference type from which
 * elements occur, testing them in a fixed order, and reads the fields with the GetInnerText and
 * GetInnerTextXPath helpers, which return an empty string rather than failing when a node is
 * missing. Affiliations and PII identifiers are appended for every type, and GetRecordAsync wraps
 * GetRecord.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Holds a single parsed response. GetRecord edits the shared document in place, so later calls
	/// see it without its citation list.
	/// </summary>
	internal class CrossRefResultSet : IFetchResultSet
	{

		/// <summary>
		/// Number of results reported through Count. It is set once in the constructor and is 0
		/// when the response is empty, an error or unreadable.
		/// </summary>
		private int _count;
		/// <summary>
		/// The response document read by every helper. Document-wide lookups search all of it, so
		/// the first matching element anywhere in document order wins.
		/// </summary>
		private System.Xml.XmlDocument _resultDoc;

		internal CrossRefResultSet(System.Xml.XmlDocument doc, bool doiRequest)
		{
			// Any exception while counting, for example from a null document, leaves the count at
			// 0 instead of escaping the constructor.
			try
			{
				_resultDoc = doc;

				_count = _resultDoc.GetElementsByTagName("crossref").Count;
				// One crossref element together with any error element counts as empty. Two
				// crossref elements stay at 2 even when an error element is present.
				if(_count == 1 && _resultDoc.GetElementsByTagName("error").Count > 0)
					_count = 0;
			}
			catch
			{
				_count = 0;
			}
		}

		public int Count
		{
			get
			{
				return _count;
			}
		}

		/// <summary>
		/// Collects the text of every affiliation element below the given element and drops exact
		/// duplicates while keeping first-seen order. Each kept text becomes an "affiliation: text"
		/// line. With no affiliations it returns an empty string, which GetRecord uses to skip the
		/// block.
		/// </summary>
		private string GetAffiliations(System.Xml.XmlElement element)
		{
			List<string> affiliations = new List<string>();
			System.Text.StringBuilder returner = new System.Text.StringBuilder();
			foreach(System.Xml.XmlElement node in element.GetElementsByTagName("affiliation"))
			{
				if (!affiliations.Contains(node.InnerText))
				{
					affiliations.Add(node.InnerText);
					returner.AppendLine("affiliation: " + node.InnerText);
				}
			}
			return returner.ToString();
		}

		/// <summary>
		/// Returns the inner text of the first element with this tag anywhere in the document, or
		/// an empty string when there is none, so callers can format the result without null
		/// checks. Nested markup is flattened into its text.
		/// </summary>
		private string GetInnerText(string elementName)
		{
			System.Xml.XmlNodeList list = _resultDoc.GetElementsByTagName(elementName);
			if (list.Count == 0)
				return string.Empty;
			else
				return list[0].InnerText;
		}

		/// <summary>
		/// Does the same lookup but only among the descendants of one element. A null element
		/// yields an empty string, which lets the content_item branch pass a book element that may
		/// not exist.
		/// </summary>
		private string GetInnerText(System.Xml.XmlElement element, string elementName)
		{
			if (element == null)
				return string.Empty;
			System.Xml.XmlNodeList list = element.GetElementsByTagName(elementName);
			if (list.Count == 0)
				return string.Empty;
			else
				return list[0].InnerText;
		}

		/// <summary>
		/// Evaluates an XPath relative to the node and returns the first match's text. It returns
		/// an empty string when the node is null or nothing matches. Paths may end in an attribute,
		/// as the conference date paths do.
		/// </summary>
		private string GetInnerTextXPath(System.Xml.XmlNode node, string xpath)
		{
			if (node == null)
				return string.Empty;
			System.Xml.XmlNode xpathed = node.SelectSingleNode(xpath);
			if (xpathed != null)
				return xpathed.InnerText;

			return string.Empty;
		}

		/// <summary>
		/// Builds the record text from the whole document. The branch chosen sets the RefType line
		/// and the field keys, and each branch writes its fields even when they are empty, for
		/// example "volume:" with no value.
		/// </summary>
		public string GetRecord(int index)
		{
			System.Text.StringBuilder returner = new StringBuilder();
			// Removing the citation list first stops document-wide lookups such as
			// GetInnerText("year") or GetInnerText("doi") from returning values found inside it.
			// It is removed only when exactly one exists.
			System.Xml.XmlNodeList citationList = _resultDoc.GetElementsByTagName("citation_list");
			if (citationList.Count == 1)
				citationList[0].ParentNode.RemoveChild(citationList[0]);
			// The branches are tested in this order and the first match wins: journal, conference,
			// proceedings_title, report-paper, content_item, book, standard, then a generic book
			// fallback. The XmlNodeList indexer returns null instead of throwing when no journal
			// element exists, and the last test relies on that.
			if ((GetInnerText("journal_title") != string.Empty || GetInnerText("journal") != string.Empty) && _resultDoc.GetElementsByTagName("journal")[0] != null)
			{
				returner.Append("RefType:JournalArticle\r\n");
				System.Xml.XmlElement journalElement = _resultDoc.GetElementsByTagName("journal")[0] as System.Xml.XmlElement;
				// journal_title is taken from full_title. abbrev_title is written only when it
				// differs, so equal titles, or two empty ones, produce no abbrev_title line.
				string journal_title = GetInnerText("full_title");
				returner.AppendFormat("journal_title:{0}\r\n", journal_title);
				string abbrev_title = GetInnerText("abbrev_title");
				if (journal_title != abbrev_title)
					returner.AppendFormat("abbrev_title:{0}\r\n", abbrev_title);
				// Every issn is written. One marked media_type electronic becomes eissn, and any
				// other or missing media_type becomes issn, so a print ISSN and an online ISSN
				// give one line of each.
				foreach (System.Xml.XmlElement issn in _resultDoc.GetElementsByTagName("issn"))
				{
					if (issn.GetAttribute("media_type") == "electronic")
						returner.AppendFormat("eissn:{0}\r\n", issn.InnerText);
					else
						returner.AppendFormat("issn:{0}\r\n", issn.InnerText);
				}
				returner.AppendFormat("volume:{0}\r\n", GetInnerText("volume"));
				string issue = GetInnerText("issue");
				returner.AppendFormat("issue:{0}\r\n", issue);
				// Only the first publisher item number typed article_number is written, under the
				// numberofvolumes key. Any others are ignored.
				foreach (System.Xml.XmlElement item_number in journalElement.SelectNodes("journal_article/publisher_item/item_number"))
				{
					if (item_number.HasAttribute("item_number_type") && item_number.Attributes["item_number_type"].Value == "article_number")
					{
						returner.AppendFormat("numberofvolumes:{0}\r\n", item_number.InnerText);
						break;
					}
				}
				string title = GetInnerText("title");
				// Decoding comes first, so escaped markup in the text becomes literal tags that
				// the later replacements can strip. Example: in "A\r\n  <i>B</i>" the line break
				// becomes spaces, the run of spaces collapses to one, and the italic tags are
				// dropped, giving "A B".
				title = System.Web.HttpUtility.HtmlDecode(title);
				title = System.Text.RegularExpressions.Regex.Replace(title, "\r|\n", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\\s+", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\\s+", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "<title>|</title>", string.Empty);
				title = System.Text.RegularExpressions.Regex.Replace(title, "<i>|</i>", string.Empty);
				returner.AppendFormat("article_title:{0}\r\n", title);

				foreach (System.Xml.XmlElement node in journalElement.SelectNodes("journal_article/contributors/person_name"))
				{
					// A person_name without contributor_role is treated as an author, because
					// Attributes[...] is then null.
					if (node.Attributes["contributor_role"]?.Value == "editor")
						returner.AppendFormat("notes:{0}, {1} (Editor)\r\n", GetInnerText(node, "surname"), GetInnerText(node, "given_name"));
					else
						returner.AppendFormat("name:{0}, {1}\r\n", GetInnerText(node, "surname"), GetInnerText(node, "given_name"));
				}

				// The year is searched in three steps: the print publication dates of the first
				// journal_article, then the print dates of the first journal_issue, then the first
				// year element anywhere. Each print date with exactly one year child appends its
				// own year line, so two such dates give two lines. Dates with other media types
				// are skipped.
				string year = null;
				if (_resultDoc.GetElementsByTagName("journal_article").Count > 0)
				{
					foreach (System.Xml.XmlElement node in (_resultDoc.GetElementsByTagName("journal_article")[0] as System.Xml.XmlElement).GetElementsByTagName("publication_date"))
					{
						string media_type = node.GetAttribute("media_type");
						System.Xml.XmlNodeList nodeList = node.GetElementsByTagName("year");
						if (media_type == "print" && nodeList.Count == 1)
						{
							year = nodeList[0].InnerText;
							returner.AppendFormat("year:{0}\r\n", year);
						}
					}
				}
				if (string.IsNullOrEmpty(year) && _resultDoc.GetElementsByTagName("journal_issue").Count > 0)
				{
					foreach (System.Xml.XmlElement node in (_resultDoc.GetElementsByTagName("journal_issue")[0] as System.Xml.XmlElement).GetElementsByTagName("publication_date"))
					{
						string media_type = node.GetAttribute("media_type");
						System.Xml.XmlNodeList nodeList = node.GetElementsByTagName("year");
						if (media_type == "print" && nodeList.Count == 1)
						{
							year = nodeList[0].InnerText;
							returner.AppendFormat("year:{0}\r\n", year);
						}
					}
				}
				if (string.IsNullOrEmpty(year))
				{
					returner.AppendFormat("year:{0}\r\n", GetInnerText("year"));
				}

				returner.AppendFormat("first_page:{0}\r\n", GetInnerText("first_page"));
				returner.AppendFormat("last_page:{0}\r\n", GetInnerText("last_page"));
				// The doi line is written only when the response holds exactly one
				// journal_article, and it takes the first doi inside that element.
				if (_resultDoc.GetElementsByTagName("journal_article").Count == 1)
				{
					System.Xml.XmlElement journal_article = _resultDoc.GetElementsByTagName("journal_article")[0] as System.Xml.XmlElement;
					returner.AppendFormat("doi:{0}\r\n", journal_article.GetElementsByTagName("doi")[0].InnerText);
				}
			}
			else if (GetInnerText("conference") != string.Empty)
			{
				// Conference papers read most values relative to the first conference element
				// through XPath. The pages and the resource URL are the exceptions and are read
				// document-wide.
				returner.Append("RefType:Contribution\r\n");
				System.Xml.XmlElement conference = _resultDoc.GetElementsByTagName("conference")[0] as System.Xml.XmlElement;
				string title = GetInnerTextXPath(conference, "conference_paper/titles/title");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\r|\n", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\\s+", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\\s+", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "<title>|</title>", string.Empty);
				returner.AppendFormat("title:{0}\r\n", title);
				returner.AppendFormat("parentreferencedoi:{0}\r\n", GetInnerTextXPath(conference, "proceedings_metadata/doi_data/doi"));
				returner.AppendFormat("doi:{0}\r\n", GetInnerTextXPath(conference, "conference_paper/doi_data/doi"));
				string parentReferenceISBN = GetInnerTextXPath(conference, "proceedings_metadata/isbn");
				returner.AppendFormat("parentreferenceisbn:{0}\r\n", parentReferenceISBN);
				// The proceedings title and the publisher each fall back between
				// proceedings_metadata and proceedings_series_metadata, but in opposite orders.
				// The title prefers proceedings_metadata, while the publisher prefers the series.
				string proceedings_title = GetInnerTextXPath(conference, "proceedings_metadata/proceedings_title");
				if (string.IsNullOrEmpty(proceedings_title))
					proceedings_title = GetInnerTextXPath(conference, "proceedings_series_metadata/proceedings_title");
				returner.AppendFormat("parentreferencetitle:{0}\r\n", proceedings_title);
				returner.AppendFormat("ParentReferenceSpecificField7:{0}\r\n", GetInnerTextXPath(conference, "event_metadata/conference_name"));
				returner.AppendFormat("ParentReferenceSpecificField1:{0}\r\n", GetInnerTextXPath(conference, "event_metadata/conference_location"));
				returner.AppendFormat("ParentReferenceSpecificField4:{0}\r\n", GetInnerTextXPath(conference, "event_metadata/conference_date"));
				string publisher = GetInnerTextXPath(conference, "proceedings_series_metadata/publisher");
				if (string.IsNullOrEmpty(publisher))
					publisher = GetInnerTextXPath(conference, "proceedings_metadata/publisher/publisher_name");
				returner.AppendFormat("parentreferencepublishers:{0}\r\n", publisher);
				returner.AppendFormat("parentreferenceplacepublished:{0}\r\n", GetInnerTextXPath(conference, "proceedings_metadata/publisher/publisher_place"));
				// When there is no series year, the proceedings publication dates are scanned. A
				// date qualifies if it is typed print or has no media_type, and the last
				// qualifying date wins. Its year child is used, or the date's whole text when it
				// has no year child.
				String parentReferenceYear = GetInnerTextXPath(conference, "proceedings_series_metadata/publication_date/year");
				if (string.IsNullOrEmpty(parentReferenceYear))
				{
					foreach (System.Xml.XmlElement node in conference.SelectNodes("proceedings_metadata/publication_date"))
					{
						var media_type = node.Attributes["media_type"]?.Value;
						if (media_type == "print" || string.IsNullOrEmpty(media_type))
						{
							if (node["year"] != null)
								parentReferenceYear = node["year"].InnerText;
							else
								parentReferenceYear = node.InnerText;
						}
					}
				}
				returner.AppendFormat("parentreferenceyear:{0}\r\n", parentReferenceYear);
				// Contributors listed directly under the conference, rather than under the paper,
				// are written as parent reference names.
				foreach (System.Xml.XmlElement node in conference.SelectNodes("contributors/person_name"))
				{
					returner.AppendFormat("parentreference_name:{0},{1}\r\n", GetInnerText(node, "surname"), GetInnerText(node, "given_name"));
				}

				// parentreferencedatetostring
				string month = GetInnerTextXPath(conference, "event_metadata/conference_date/@start_month");
				string year = GetInnerTextXPath(conference, "event_metadata/conference_date/@start_year");
				string day = GetInnerTextXPath(conference, "event_metadata/conference_date/@start_day");
				string endMonth = GetInnerTextXPath(conference, "event_metadata/conference_date/@end_month");
				string endYear = GetInnerTextXPath(conference, "event_metadata/conference_date/@end_year");
				string endDay = GetInnerTextXPath(conference, "event_metadata/conference_date/@end_day");

				// The range is built only when a start month exists and both "year/month/day"
				// strings parse under en-US rules. A missing end attribute leaves a string like
				// "//", which fails to parse, so no range line is written. When the range is
				// built, it becomes a second ParentReferenceSpecificField4 line after the raw
				// conference_date text, formatted with the current culture's short date pattern.
				if (!String.IsNullOrEmpty(month))
				{
					var culture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
					if (DateTime.TryParse(year + "/" + month + "/" + day, culture, System.Globalization.DateTimeStyles.AssumeUniversal, out DateTime startDate) &&
						DateTime.TryParse(endYear + "/" + endMonth + "/" + endDay, culture, System.Globalization.DateTimeStyles.AssumeUniversal, out DateTime endDate))
					{
						var parentreferencedatetostring = startDate.ToShortDateString() + " - " + endDate.ToShortDateString();
						returner.AppendFormat("ParentReferenceSpecificField4:{0}\r\n", parentreferencedatetostring);
					}
				}
				returner.AppendFormat("parentreferenceseriestitle:{0}\r\n", GetInnerTextXPath(conference, "proceedings_series_metadata/series_metadata/titles/title"));
				returner.AppendFormat("first_page:{0}\r\n", GetInnerText("first_page"));
				returner.AppendFormat("last_page:{0}\r\n", GetInnerText("last_page"));
				returner.AppendFormat("Url:{0}\r\n", GetInnerText("resource"));
				// Paper contributors marked as editors are written as parent reference names.
				// Everyone else, including entries with no contributor_role, is written as an
				// author.
				foreach (System.Xml.XmlElement node in conference.SelectNodes("conference_paper/contributors/person_name"))
				{
					string surname = GetInnerText(node, "surname");
					string firstname = GetInnerText(node, "given_name");
					if (node.HasAttribute("contributor_role"))
					{
						if (node.Attributes["contributor_role"].Value == "editor")
							returner.AppendFormat("parentreference_name:{0},{1}\r\n", surname, firstname);
						else
							returner.AppendFormat("name:{0},{1}\r\n", surname, firstname);
					}
					else
						returner.AppendFormat("name:{0},{1}\r\n", surname, firstname);
				}
			}
			else if (GetInnerText("proceedings_title") != string.Empty)// alternative version for conference xml formatted entries
			{
				// This branch reads every value from the whole document. All person_name elements
				// in it are listed, and the same first year element is written both as year and as
				// parentreferenceyear.
				returner.Append("RefType:Contribution\r\n");
				string title = GetInnerText("title");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\r|\n", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\\s+", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\\s+", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "<title>|</title>", string.Empty);
				returner.AppendFormat("title:{0}\r\n", title);
				foreach (System.Xml.XmlElement node in _resultDoc.GetElementsByTagName("person_name"))
				{
					string surname = GetInnerText(node, "surname");
					string firstname = GetInnerText(node, "given_name");
					if (node.HasAttribute("contributor_role"))
					{
						if (node.Attributes["contributor_role"].Value == "editor")// parent reference should be editor
							returner.AppendFormat("parentreference_name:{0},{1}\r\n", surname, firstname);
						else
							returner.AppendFormat("name:{0},{1}\r\n", surname, firstname);
					}
					else
						returner.AppendFormat("name:{0},{1}\r\n", surname, firstname);
				}
				returner.AppendFormat("year:{0}\r\n", GetInnerText("year"));
				returner.AppendFormat("first_page:{0}\r\n", GetInnerText("first_page"));
				returner.AppendFormat("last_page:{0}\r\n", GetInnerText("last_page"));
				returner.AppendFormat("parentreferencetitle:{0}\r\n", GetInnerText("proceedings_title"));
				returner.AppendFormat("parentreferencepublishers:{0}\r\n", GetInnerText("publisher_name"));
				returner.AppendFormat("parentreferenceyear:{0}\r\n", GetInnerText("year"));
				returner.AppendFormat("parentreferenceisbn:{0}\r\n", GetInnerText("isbn"));
				returner.AppendFormat("parentreferencereferencetype:ConferenceProceedings\r\n");
			}
			else if (_resultDoc.GetElementsByTagName("report-paper").Count > 0)
			{
				// Reports take author names from every person_name in the document without
				// checking roles, and they write the first year under the date key.
				returner.Append("RefType:Report\r\n");
				string title = GetInnerText("title");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\r|\n", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\\s+", " ");
				returner.AppendFormat("title:{0}\r\n", title);
				returner.AppendFormat("volume:{0}\r\n", GetInnerText("volume"));
				foreach (System.Xml.XmlElement node in _resultDoc.GetElementsByTagName("person_name"))
					returner.AppendFormat("name:{0},{1}\r\n", GetInnerText(node, "surname"), GetInnerText(node, "given_name"));
				returner.AppendFormat("date:{0}\r\n", GetInnerText("year"));
				returner.AppendFormat("publisher_name:{0}\r\n", GetInnerText("publisher_name"));
				returner.AppendFormat("publisher_place:{0}\r\n", GetInnerText("publisher_place"));
				returner.AppendFormat("doi:{0}\r\n", GetInnerText("doi"));
				returner.AppendFormat("organization:{0}\r\n", GetInnerText("organization"));
			}
			else if (_resultDoc.GetElementsByTagName("content_item").Count > 0) // This MUST be above the book check, since a "Book"-Reftype also contains content_item!
			{
				// The content item is the chapter, and its title, authors, pages and doi are read
				// from inside it. The parent book comes from book_metadata, or from
				// book_series_metadata when book_metadata is absent.
				System.Xml.XmlElement content_item = _resultDoc.GetElementsByTagName("content_item")[0] as System.Xml.XmlElement;
				returner.Append("RefType:ContributionBookEdited\r\n");
				string title = GetInnerText(content_item, "title");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\r|\n", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\\s+", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\\s+", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "<title>|</title>", string.Empty);
				returner.AppendFormat("title:{0}\r\n", title);
				foreach (System.Xml.XmlElement node in content_item.GetElementsByTagName("person_name"))
				{
					string surname = GetInnerText(node, "surname");
					string firstname = GetInnerText(node, "given_name");
					if (node.HasAttribute("contributor_role"))
					{
						if (node.Attributes["contributor_role"].Value == "editor")
							returner.AppendFormat("parentreference_name:{0},{1}\r\n", surname, firstname);
						else
							returner.AppendFormat("name:{0},{1}\r\n", surname, firstname);
					}
					else
						returner.AppendFormat("name:{0},{1}\r\n", surname, firstname);
				}
				returner.AppendFormat("first_page:{0}\r\n", GetInnerText(content_item, "first_page"));
				returner.AppendFormat("last_page:{0}\r\n", GetInnerText(content_item, "last_page"));
				returner.AppendFormat("doi:{0}\r\n", GetInnerText(content_item, "doi"));

				// nodePath names whichever metadata element was found. The XPath lookups start
				// from that element's parent so that paths such as "book_metadata/titles/title"
				// resolve. When neither element exists, book stays null and every parent field is
				// written empty.
				string nodePath = "book_metadata";
				System.Xml.XmlElement book = _resultDoc.GetElementsByTagName("book_metadata")[0] as System.Xml.XmlElement;
				if (book == null)
				{
					book = _resultDoc.GetElementsByTagName("book_series_metadata")[0] as System.Xml.XmlElement;
					nodePath = "book_series_metadata";
				}
				returner.AppendFormat("parentreferenceyear:{0}\r\n", GetInnerText(book, "year"));
				returner.AppendFormat("parentreferencepublishers:{0}\r\n", GetInnerText(book, "publisher_name"));
				returner.AppendFormat("parentreferenceplacepublished:{0}\r\n", GetInnerText(book, "publisher_place"));
				string isbn = GetInnerText(book, "isbn");
				returner.AppendFormat("parentreferenceisbn:{0}\r\n", isbn);
				returner.AppendFormat("parentreferencetitle:{0}\r\n", GetInnerTextXPath(book != null ? book.ParentNode : null, nodePath + "/titles/title"));
				returner.AppendFormat("parentreferenceseriestitle:{0}\r\n", GetInnerTextXPath(book != null ? book.ParentNode : null, nodePath + "/series_metadata/titles/title"));
				returner.AppendFormat("parentreferencedoi:{0}\r\n", GetInnerText(book, "doi"));
				// volume is read document-wide, not from the content item or the book.
				returner.AppendFormat("volume:{0}\r\n", GetInnerText("volume"));
				if (book != null)
					foreach (System.Xml.XmlElement node in book.GetElementsByTagName("person_name"))
					{
						returner.AppendFormat("parentreference_name:{0},{1}\r\n", GetInnerText(node, "surname"), GetInnerText(node, "given_name"));
					}
				returner.AppendFormat("parentreferencereferencetype:BookEdited\r\n");
			}
			else if (_resultDoc.GetElementsByTagName("book").Count > 0)
			{
				// The title and series title come from book_metadata when any exists in the
				// document, and otherwise from book_series_metadata. Both are searched under the
				// first book element.
				string nodePath = "book_metadata";
				System.Xml.XmlNode book = _resultDoc.GetElementsByTagName("book")[0];
				if (_resultDoc.GetElementsByTagName("book_metadata").Count == 0)
					nodePath = "book_series_metadata";
				returner.Append("RefType:Book\r\n");
				string title = GetInnerTextXPath(book, nodePath + "/titles/title");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\r|\n", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\\s+", " ");
				returner.AppendFormat("title:{0}\r\n", title);
				returner.AppendFormat("seriestitle:{0}\r\n", GetInnerTextXPath(book, nodePath + "/series_metadata/titles/title"));
				returner.AppendFormat("isbn:{0}\r\n", GetInnerText("isbn"));
				returner.AppendFormat("volume:{0}\r\n", GetInnerText("volume"));
				// Every person_name in the document is written as an author, whatever its
				// contributor_role.
				foreach (System.Xml.XmlElement node in _resultDoc.GetElementsByTagName("person_name"))
				{
					returner.AppendFormat("name:{0},{1}\r\n", GetInnerText(node, "surname"), GetInnerText(node, "given_name"));
				}
				returner.AppendFormat("year:{0}\r\n", GetInnerText("year"));
				returner.AppendFormat("publisher_name:{0}\r\n", GetInnerText("publisher_name"));
				returner.AppendFormat("publisher_place:{0}\r\n", GetInnerText("publisher_place"));
				returner.AppendFormat("doi:{0}\r\n", GetInnerText("doi"));
			}
			else if (_resultDoc.GetElementsByTagName("standard").Count > 0)
			{
				string nodePath = "standard_metadata";
				System.Xml.XmlNode book = _resultDoc.GetElementsByTagName("standard")[0];

				returner.Append("RefType:Standard\r\n");
				string title = GetInnerTextXPath(book, nodePath + "/titles/title");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\r|\n", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\\s+", " ");
				returner.AppendFormat("title:{0}\r\n", title);
				// Standards list persons first and then organizations. Each becomes a single name
				// line holding the element's whole text, so a person's surname and given name run
				// together as the XML lays them out.
				List<System.Xml.XmlNode> nodes = new List<System.Xml.XmlNode>();
				foreach (System.Xml.XmlElement node in _resultDoc.GetElementsByTagName("person_name"))
					nodes.Add(node);
				foreach (System.Xml.XmlElement node in _resultDoc.GetElementsByTagName("organization"))
					nodes.Add(node);
				foreach (System.Xml.XmlElement node in nodes)
				{
					returner.AppendFormat("name:{0}\r\n", node.InnerText);
				}
				returner.AppendFormat("year:{0}\r\n", GetInnerText("year"));
				returner.AppendFormat("as_published:{0}\r\n", GetInnerText("as_published"));
				returner.AppendFormat("publisher_name:{0}\r\n", GetInnerText("publisher_name"));
				returner.AppendFormat("publisher_place:{0}\r\n", GetInnerText("publisher_place"));
				returner.AppendFormat("doi:{0}\r\n", GetInnerText("doi"));
			}
			else
			{
				// Any response that matches none of the checks above is written as a book using
				// only document-wide lookups.
				returner.Append("RefType:Book\r\n");
				string title = GetInnerText("title");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\r|\n", " ");
				title = System.Text.RegularExpressions.Regex.Replace(title, "\\s+", " ");
				returner.AppendFormat("title:{0}\r\n", title);
				returner.AppendFormat("isbn:{0}\r\n", GetInnerText("isbn"));
				returner.AppendFormat("volume:{0}\r\n", GetInnerText("volume"));
				foreach (System.Xml.XmlElement node in _resultDoc.GetElementsByTagName("person_name"))
				{
					returner.AppendFormat("name:{0},{1}\r\n", GetInnerText(node, "surname"), GetInnerText(node, "given_name"));
				}
				returner.AppendFormat("year:{0}\r\n", GetInnerText("year"));
				returner.AppendFormat("publisher_name:{0}\r\n", GetInnerText("publisher_name"));
				returner.AppendFormat("publisher_place:{0}\r\n", GetInnerText("publisher_place"));
				returner.AppendFormat("doi:{0}\r\n", GetInnerText("doi"));
			}
			// Affiliations are appended for every reference type. AppendLine adds a blank line
			// after the block, because each affiliation line already ends in a line break.
			string affiliations = GetAffiliations(_resultDoc.DocumentElement);
			if(!string.IsNullOrEmpty(affiliations))
				returner.AppendLine(affiliations);
			// Every identifier with id_type pii adds a notes line. Identifiers with another or
			// missing id_type are skipped.
			foreach(System.Xml.XmlElement node in _resultDoc.GetElementsByTagName("identifier"))
			{
				if(node.Attributes["id_type"]?.Value == "pii")
					returner.AppendLine("notes: PII:  " + node.InnerText);
			}
			// Every ׳ in the finished text is replaced by an ASCII apostrophe.
			return returner.ToString().Replace("׳", "'");
		}

	    /// <summary>
	    /// Completes synchronously: GetRecord runs on the calling thread and its result is wrapped
	    /// in an already finished task.
	    /// </summary>
	    public Task<string> GetRecordAsync(int index, CancellationToken token)
	    {
		    return Task.FromResult(GetRecord(index));
	    }
	}
}
