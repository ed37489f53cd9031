/*
 * Turns text handed over by an external picker into Reference objects for a Project. StartAsync is
 * the entry point. It takes the import format from its argument or from an "ImportFormat:" header
 * line in the content. It then dispatches to COInS parsing, an ASIN lookup, XML reading, the
 * line-based HTML and PDF parsers, a base64 PDF written to a temp file, or a transformer-driven
 * import of the content saved as a temp file. The ASIN and transformer paths store their Importer
 * in _importer, which StartAsync's finally block and Dispose both release. SetReferenceValue is a
 * separate public helper that writes one value into a reference by import field type. Most
 * failures are sent to Telemetry and become a null or false result instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Web;
using System.Text.RegularExpressions;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Hidden from editor completion lists. It holds at most one Importer, the one assigned by the
	/// latest StartAsync call that took the ASIN or transformer path.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class PickerImport : IDisposable
	{
		/// <summary>
		/// Assigned only on the ASIN and transformer paths of StartAsync. It is left untouched by
		/// the XML, HTML, PDF, COInS and base64 paths.
		/// </summary>
		Importer _importer;

		/// <summary>
		/// Routes to the virtual overload with disposing set to true, so a subclass can extend
		/// cleanup by overriding that overload.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// The importer is released only when disposing is true. A null field, meaning no importer
		/// was ever created, is skipped.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_importer != null)
					_importer.Dispose();
			}
		}

		/// <summary>
		/// Guards file deletions by checking that a path resolves inside the user's temp directory.
		/// Both paths go through GetFullPath, so segments such as ".." are resolved before
		/// comparing. Case is ignored.
		/// </summary>
		static bool IsInTempFolder(string path)
		{
			var tempFolder = Path.GetFullPath(Path.GetTempPath());
			// A trailing separator is enforced so a sibling folder does not pass as inside. With
			// temp "C:\Temp", the prefix becomes "C:\Temp\", so "C:\Temp2\a.pdf" is rejected.
			if (!tempFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
				tempFolder += Path.DirectorySeparatorChar;

			var fullPath = Path.GetFullPath(path);
			return fullPath.StartsWith(tempFolder, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Reads each Reference element from o into a new reference bound to project. o is used as
		/// a Stream if it is one, otherwise it is treated as an XML string. Afterwards it swaps
		/// imported periodicals for clones of matching project periodicals.
		/// </summary>
		List<Reference> ImportReferencesFromXML(object o, Project project)
		{
			var returnReferences = new List<Reference>();
			var referenceXmlSupport = new ReferenceXmlSupport();

			// Both branches run the same loop. ReadToFollowing finds Reference elements at any
			// depth in document order. A Reference nested inside one already read is not found,
			// because the subtree reader consumes it.
			if (o is Stream)
			{
				using (XmlReader xmlReader = XmlReader.Create(o as Stream))
				{
					while (xmlReader.ReadToFollowing("Reference"))
					{
						var newReference = new Reference(project);
						// ReadSubtree confines reading to the current element. Disposing it moves
						// the outer reader to that element's end, so the next ReadToFollowing
						// starts after it.
						using (XmlReader subtreeReader = xmlReader.ReadSubtree())
							referenceXmlSupport.Read(newReference, subtreeReader);

						returnReferences.Add(newReference);
					}
				}
			}
			else
			{
				using (StringReader stringReader = new StringReader(o as string))
				{
					using (XmlReader xmlReader = XmlReader.Create(stringReader))
					{
						while (xmlReader.ReadToFollowing("Reference"))
						{
							var newReference = new Reference(project);
							using (XmlReader subtreeReader = xmlReader.ReadSubtree())
								referenceXmlSupport.Read(newReference, subtreeReader);

							returnReferences.Add(newReference);
						}
					}
				}
			}

			// With no periodicals in the project there is nothing to match against, so imported
			// periodicals are kept as read.
			if (project.Periodicals.Any())
			{
				foreach (var reference in returnReferences)
				{
					if (reference.Periodical != null)
					{
						// Takes the first project periodical that satisfies any of three tests: a
						// non-empty ISSN equal to the imported one, a non-empty Name that is
						// ordinally equal, or a non-empty StandardAbbreviation that is equal.
						// Because && binds tighter than ||, each test is one alternative. Example:
						// a project periodical with an empty ISSN but Name "Nature" matches an
						// imported "Nature" whatever its ISSN.
						var foundPeriodical = project.Periodicals.Where(p => !string.IsNullOrEmpty(p.Issn) && p.Issn == reference.Periodical.Issn || !string.IsNullOrEmpty(p.Name) && string.Equals(p.Name, reference.Periodical.Name) || !string.IsNullOrEmpty(p.StandardAbbreviation) && string.Equals(p.StandardAbbreviation, reference.Periodical.StandardAbbreviation)).FirstOrDefault();
						if (foundPeriodical != null)
							reference.Periodical = foundPeriodical.Clone(reference.Project);
					}
				}
			}

			return returnReferences;
		}

		/// <summary>
		/// Builds an InternetDocument reference from "lastModified:", "URL:" and "title:" header
		/// lines at line starts, then from the page's meta tags. Meta values are applied
		/// afterwards, so a meta title replaces the header title.
		/// </summary>
		Reference ParseHTMLContent(Project project, string content)
		{
			var personSettings = new PersonTextParserSettings();
			personSettings.Sequence = PersonNameSequence.FirstnameLastname;
			personSettings.Splitter = ",";

			var reference = new Reference(project, ReferenceType.InternetDocument);
			// When the header is missing, Match.Value is empty and lastModified stays "". Date is
			// set only if the text parses, and then as a short date string.
			string lastModified = Regex.Match(content, @"^lastModified: .+$", RegexOptions.Multiline).Value.Replace("lastModified: ", string.Empty);
			DateTime dt;
			if (DateTimeInformation.TryParse(lastModified, out dt))
			{
				lastModified = dt.ToShortDateString();
				reference.Date = lastModified;
			}

			// The access date uses the date format from the project engine's general settings.
			reference.AccessDate = DateTime.Now.ToString(project.Engine.Settings.General.DateTimeFormat);
			string url = Regex.Match(content, @"^URL: .+$", RegexOptions.Multiline).Value.Replace("URL: ", string.Empty);

			var isWikipedia = false;
			// The dot in the pattern is unescaped, so any URL with "wikipedia", one character and
			// "org" after at least one leading character takes this branch.
			if (Regex.IsMatch(url, @".+?wikipedia.org", RegexOptions.IgnoreCase))
			{
				var articleSourceContent = content;
				// If the supplied text lacks the revision variable, the page is fetched from the
				// URL. A network failure is only tracked, and the supplied text is searched
				// instead.
				if (!Regex.IsMatch(content, @"wgCurRevisionId="))
				{
					try
					{
						var request = WebRequest.Create(url);
						using (WebResponse response = request.GetResponse())
						{
							using (StreamReader stream = new StreamReader(response.GetResponseStream()))
							{
								articleSourceContent = stream.ReadToEnd();
							}
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}
				}

				var wikipediaCom = Regex.Match(url, @".+?wikipedia.org").Value;
				var wgCurRevisionId = Regex.Match(articleSourceContent, @"wgCurRevisionId=(?<ID>.+?),|permalink.+?oldid=(?<ID>\d+)", RegexOptions.Multiline).Groups["ID"].Value;
				if (!string.IsNullOrEmpty(wgCurRevisionId))
				{
					var correctWikipediaLink = wikipediaCom + "/w/index.php?oldid=" + wgCurRevisionId;
					// The permanent link becomes OnlineAddress here, so the plain URL added below
					// does not replace it.
					reference.Locations.Add(LocationType.ElectronicAddress, correctWikipediaLink, string.Empty);
					reference.OnlineAddress = correctWikipediaLink;
				}

				reference.Editors.Add("Wikipedia");
				isWikipedia = true;
			}

			// The plain URL is added as an electronic location in every case. A Wikipedia page
			// with a revision id therefore ends up with two locations.
			if (!string.IsNullOrEmpty(url))
			{
				reference.Locations.Add(LocationType.ElectronicAddress, url, string.Empty);
				if (string.IsNullOrEmpty(reference.OnlineAddress))
					reference.OnlineAddress = url;
			}

			reference.Title = Regex.Match(content, @"^title: .+$", RegexOptions.Multiline).Value.Replace("title: ", string.Empty);

			// Strips the " – Wikipedia" suffix, written with an en dash, from the header title.
			if (isWikipedia)
				reference.Title = reference.Title.Replace(" – Wikipedia", string.Empty);

			string notes = string.Empty;

			// A tag is matched up to the first '>' on the same line. Multiline does not let '.'
			// cross newlines, so a meta tag split over lines is skipped.
			var matches = Regex.Matches(content, @"<meta.+?>", RegexOptions.Multiline);

			foreach (Match m in matches)
			{
				// Takes the name, property or itemprop value up to a quote or whitespace, then
				// strips quotes and lower-cases it. Example: <meta name="dc.creator" content="Ann
				// Lee"> gives prop "dc.creator".
				string prop = Regex.Match(m.Value, @"(name=|property=|itemprop=)(?<PROP>.+?)(""|\s)").Groups["PROP"].Value.Replace("\"", string.Empty).Trim().ToLowerInvariant();

				// Takes the quoted content value. For the example above it is "Ann Lee".
				// content="" yields an empty string, so that tag is ignored.
				string replacement = Regex.Match(m.Value, @"content=.+?""").Value.Replace("content=", string.Empty).Replace("\"", string.Empty).Trim();
				if (!string.IsNullOrWhiteSpace(replacement))
				{
					replacement = HttpUtility.HtmlDecode(replacement);
					// Removes a leading "dc" or "og" plus one non-word character. "dc.creator"
					// becomes "creator" and "og:title" becomes "title". "dcterms:created" is left
					// alone because 't' is a word character, which is why the dcterms names have
					// their own cases.
					var item = Regex.Replace(prop, @"^dc\W|^og\W", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Multiline);
					switch (item)
					{
						case "creator":
						case "author":
							// Names are split at commas in first-name-last-name order. A person
							// whose Key is already among the authors is not added again.
							foreach (var person in PersonTextParser.ParseJoinedPersonNames(replacement, personSettings, project))
							{
								if (!reference.Authors.ContainsKey(person.Key))
									reference.Authors.Add(person);
							}
							break;
						case "content":
							notes += replacement + "\n";
							break;
						case "copyright":
							notes += "Copyright: " + replacement + "\n";
							break;
						case "language":
							// Removes parenthesised parts: "English (US)" becomes "English ",
							// keeping the trailing space. Further language tags are appended with
							// ";".
							replacement = Regex.Replace(replacement, @"\(.+?\)", string.Empty);
							if (string.IsNullOrEmpty(reference.Language))
								reference.Language = replacement;
							else
								reference.Language += (";" + replacement);
							break;
						case "publisher":
						case "article:publisher":
							// The whole publisher string becomes one organization entry.
							reference.Organizations.Add(new Person(project, replacement));
							break;
						case "keywords":
						case "article:tag":
						case "subject":
							reference.Keywords.AddRange(KeywordTextParser.Parse(replacement, ",|;", reference.Project));
							break;
						case "description":
						case "dcterms:abstract":
						case "dcterms.abstract":
							reference.Abstract.Text = replacement;
							break;
						case "dcterms:created":
						case "dcterms.created":
						case "article:published_time":
							// Only the year of a parsable timestamp is kept.
							DateTime tmp;
							if (DateTime.TryParse(replacement, out tmp))
								reference.Year = tmp.Year.ToString();
							break;
						case "title":
							reference.Title = replacement;
							break;
						case "contributor":
							foreach (var person in PersonTextParser.ParseJoinedPersonNames(replacement, personSettings, project))
							{
								if (!reference.Collaborators.ContainsKey(person.Key))
									reference.Collaborators.Add(person);
							}
							break;
						// After removing parenthesised parts, the first date fills Date if Date is
						// empty. Otherwise only Year is overwritten. An unparsable value follows
						// the same rule as raw text. Because the lastModified header may already
						// have filled Date, a meta date can end up only in Year.
						case "date":
							replacement = Regex.Replace(replacement, @"\(.+?\)", string.Empty);
							if (DateTimeInformation.TryParse(replacement, out dt))
							{
								lastModified = dt.ToShortDateString();
								if (reference.Date.Length == 0)
									reference.Date = lastModified;
								else
									reference.Year = dt.Year.ToString();
							}
							else if (reference.Date.Length == 0)
								reference.Date = replacement;
							else
								reference.Year = replacement;
							break;
					}
				}
			}

			reference.Notes = notes;

			return reference;
		}

		/// <summary>
		/// Builds a reference from the header lines FileLink, Title, Pages, Author, Keywords,
		/// Subject, OnlineAddress and IsTempFile. If FileLink is present, that PDF is also imported
		/// through AdobeAcrobatFileImport and merged in, and its type replaces the default.
		/// </summary>
		async Task<Reference> ParsePdfContent(Project project, string content)
		{
			var personSettings = new PersonTextParserSettings();
			personSettings.Sequence = PersonNameSequence.FirstnameLastname;

			var reference = new Reference(project, ReferenceType.InternetDocument);

			// "FileLink:" must start a line, and the path is trimmed.
			string fileLink = Regex.Match(content, @"^FileLink:.+$", RegexOptions.Multiline).Value.Replace("FileLink:", string.Empty).Trim();

			if (string.IsNullOrEmpty(reference.Title))
				reference.Title = Regex.Match(content, @"^Title:.+$", RegexOptions.Multiline).Value.Replace("Title:", string.Empty);

			// The page text is trimmed and converted to PageCount by an explicit cast.
			if (string.IsNullOrEmpty((string)reference.PageCount))
				reference.PageCount = (PageCount)Regex.Match(content, @"^Pages:.+$", RegexOptions.Multiline).Value.Replace("Pages:", string.Empty).Trim();

			if (!reference.Authors.Any())
			{
				string author = Regex.Match(content, @"^Author:.+$", RegexOptions.Multiline).Value.Replace("Author:", string.Empty);
				if (author.Length > 0)
				{
					// The number of spaces picks the parser. Fewer than two, as in "Ann Lee", uses
					// first-name-last-name order. Exactly two with a short middle token ending in
					// ".", as in "John F. Kennedy" (middle "F."), also uses it. Anything else uses
					// the overload without settings. The value is not trimmed, so "Author: Ann
					// Lee" becomes " Ann Lee" with two spaces and middle token "Ann", and takes
					// the default overload.
					int countWhiteSpace = 0;
					foreach (char c in author.ToCharArray())
					{
						if (c == ' ') countWhiteSpace++;
					}
					try
					{
						if (countWhiteSpace < 2)
						{
							reference.Authors.AddRange(PersonTextParser.ParseJoinedPersonNames(author, personSettings, project));
						}
						else if (countWhiteSpace == 2 && author.Split(' ')[1].Length < 4 && author.Split(' ')[1].EndsWith("."))
						{
							reference.Authors.AddRange(PersonTextParser.ParseJoinedPersonNames(author, personSettings, project));
						}
						else
						{
							// FirstName FirstName LastName && FirstName && LastName && FirstName FirstName
							reference.Authors.AddRange(PersonTextParser.ParseJoinedPersonNames(author, project));
						}
					}
					catch (Exception ex)
					{
						// After a parser failure, the default overload is retried. An exception
						// from that retry is not caught here and reaches StartAsync's catch.
						Telemetry.TrackException(ex);
						reference.Authors.AddRange(PersonTextParser.ParseJoinedPersonNames(author, project));
					}
				}
			}

			if (!reference.Keywords.Any())
			{
				// Unlike the other headers, Keywords and Subject have no ^ anchor, so they match
				// wherever the label appears on a line.
				string tagsList = Regex.Match(content, @"Keywords:.+$", RegexOptions.Multiline).Value.Replace("Keywords:", string.Empty);
				if (tagsList.Length > 0)
					reference.Keywords.AddRange(KeywordTextParser.Parse(tagsList, project));
			}

			if (string.IsNullOrEmpty(reference.Abstract.Text))
			{
				string subject = Regex.Match(content, @"Subject:.+$", RegexOptions.Multiline).Value.Replace("Subject:", string.Empty);
				if (subject.Length > 0)
					reference.Abstract.Text = subject;
			}

			var url = Regex.Match(content, @"^OnlineAddress:(?<URL>.+)$", RegexOptions.Multiline).Groups["URL"].Value;
			// Addresses starting with "file" are ignored. Addresses containing the
			// "download.springer.com/static/" path are not stored as OnlineAddress but still set
			// the access date.
			if (!string.IsNullOrEmpty(url) && !url.StartsWith("file"))
			{
				if (url.ToLowerInvariant().IndexOf("download.springer.com/static/") == -1)
					reference.OnlineAddress = url;

				reference.AccessDate = DateTime.Now.ToString(project.Engine.Settings.General.DateTimeFormat);
			}

			if (!String.IsNullOrEmpty(fileLink))
			{
				try
				{
					using (var adobeImport = new AdobeAcrobatFileImport(new FileImportDataExchangeProperty(), project.Engine.TransformerManager))
					{
						// The file is imported with AttachmentAction.Copy. The location equal to
						// fileLink is then removed, so the picker's path is not merged in as a
						// location.
						var adobeReference = await adobeImport.ImportReferenceAsync(fileLink, AttachmentAction.Copy);

						if (adobeReference != null)
						{
							adobeReference.Locations.RemoveAll(item => item.Address.UriString == fileLink);

							reference.ReferenceType = adobeReference.ReferenceType;
							if (adobeReference.ParentReference != null)
							{
								// The parent reference is cloned into project before the merge,
								// and is assigned only when the import has one.
								var parentReferenceClone = adobeReference.ParentReference.Clone<Reference>(project);
								reference.ParentReference = parentReferenceClone;
							}

							// The merge runs first, then BibTeXKey is overwritten with the
							// imported key. A title equal to the file name without its extension
							// is cleared.
							reference.MergeReference(adobeReference, true);

							// apply new bibtex key
							reference.BibTeXKey = adobeReference.BibTeXKey;

							// Check also if pdf title is not similar to filename, we can try to import filename as title
							if (reference.Title == Path.GetFileNameWithoutExtension(fileLink))
								reference.Title = string.Empty;
						}
						else
						{
							// When the PDF yields no reference, the type falls back to
							// JournalArticle.
							reference.ReferenceType = ReferenceType.JournalArticle;
						}

						// The PDF is deleted only when the content carries "IsTempFile:1" and the
						// path resolves inside the temp folder.
						if (Regex.IsMatch(content, @"IsTempFile:1", RegexOptions.Multiline) && IsInTempFolder(fileLink))
							File.Delete(fileLink);
					}
				}
				catch (Exception ex)
				{
					// A failed PDF import is tracked, and the reference built from the header
					// lines is still returned.
					Telemetry.TrackException(ex);
				}
			}

			if (reference != null)
				reference.AccessDate = DateTime.Now.ToString(project.Engine.Settings.General.DateTimeFormat);

			return reference;
		}

		/// <summary>
		/// Writes one value into reference according to importField. Abstract, Notes and
		/// TableOfContents append with "\r\n" when they already hold text. Collection fields add
		/// entries, and single fields replace their value. Returns false when anything throws, true
		/// otherwise.
		/// </summary>
		public bool SetReferenceValue(Reference reference, string value, ImportFieldType importField)
		{
			try
			{
				switch (importField)
				{
					case ImportFieldType.Abstract:
						if (!string.IsNullOrEmpty(reference.Abstract.Text))
						{
							reference.Abstract.Text += ("\r\n" + value);
						}
						else
						{
							reference.Abstract.Text = value;
						}
						break;
					case ImportFieldType.Categories:
						reference.Categories.Add(new Category(reference.Project, value));
						break;
					case ImportFieldType.Keywords:
						reference.Keywords.AddRange(KeywordTextParser.Parse(value, reference.Project));
						break;
					case ImportFieldType.LocationElectronic:
						var el = new Location(reference, LocationType.ElectronicAddress, value, string.Empty);
						reference.Locations.Add(el);
						break;
					case ImportFieldType.LocationCallNumber:
						var lcn = new Location(reference, LocationType.Library, (string)null, string.Empty);
						lcn.CallNumber = value;
						reference.Locations.Add(lcn);
						break;
					case ImportFieldType.LocationLibrary:
						var ll = new Location(reference, LocationType.Library, (string)null, string.Empty);
						ll.Library = new Library(reference.Project);
						ll.Library.Name = value;
						reference.Locations.Add(ll);
						break;
					case ImportFieldType.PeriodicalName:
						// The periodical is set only if the reference type has a periodical core
						// field. Otherwise the value is dropped and the method still returns true.
						if (reference.HasCoreField(ReferenceTypeCoreFieldId.Periodical))
						{
							var pe = new Periodical(reference.Project);
							pe.Name = value;
							reference.Periodical = pe;
						}
						break;
					case ImportFieldType.Notes:
						if (reference.Notes.Length > 0)
						{
							reference.Notes += ("\r\n" + value);
						}
						else
						{
							reference.Notes = value;
						}
						break;
					case ImportFieldType.Publishers:
						reference.Publishers.AddRange(PublisherTextParser.Parse(value, reference.Project));
						break;
					case ImportFieldType.AuthorsFullName:
						reference.Authors.AddRange(PersonTextParser.ParseJoinedPersonNames(value, reference.Project));
						break;
					case ImportFieldType.EditorsFullName:
						reference.Editors.AddRange(PersonTextParser.ParseJoinedPersonNames(value, reference.Project));
						break;
					case ImportFieldType.CollaboratorsFullName:
						reference.Collaborators.AddRange(PersonTextParser.ParseJoinedPersonNames(value, reference.Project));
						break;
					case ImportFieldType.Organizations:
						reference.Organizations.AddRange(PersonTextParser.ParseJoinedPersonNames(value, reference.Project));
						break;
					case ImportFieldType.OthersInvolvedFullName:
						reference.OthersInvolved.AddRange(PersonTextParser.ParseJoinedPersonNames(value, reference.Project));
						break;
					case ImportFieldType.SeriesTitle:
						if (value.Length > 0)
							reference.SeriesTitle = new SeriesTitle(reference.Project, value);
						break;
					case ImportFieldType.SeriesTitleEditorsFullName:
						// Series editors need a SeriesTitle set earlier, so call with SeriesTitle
						// before SeriesTitleEditorsFullName. An empty SeriesTitle value creates
						// nothing.
						if (reference.SeriesTitle != null)
						{
							reference.SeriesTitle.Editors.AddRange(PersonTextParser.ParseJoinedPersonNames(value, reference.Project));
						}
						break;
					case ImportFieldType.TableOfContents:
						if (reference.TableOfContents.Text.Length > 0)
						{
							reference.TableOfContents.Text += ("\r\n" + value);
						}
						else
						{
							reference.TableOfContents.Text = value;
						}
						break;
					default:
						// Every other field is mapped by enum member name to the
						// ReferencePropertyId member with the same name. A name with no
						// counterpart makes Enum.Parse throw, so the method returns false.
						var referenceField = (ZenlaNia.Citavi.Metadata.ReferencePropertyId)Enum.Parse(typeof(ZenlaNia.Citavi.Metadata.ReferencePropertyId), importField.ToString());
						reference.SetValue(referenceField, value);
						break;
				}

			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns an empty list for empty content. Returns null when the transformer is missing,
		/// when an ASIN lookup finds nothing, or after a caught exception.
		/// </summary>
		public async Task<IEnumerable<Reference>> StartAsync(Project project, string content, string importFormat)
		{
			if (string.IsNullOrEmpty(content))
				return new List<Reference>();

			Transformer transformer = null;
			string tempFile = null;

			string originalFilePathForPdfBase64 = null;

			if (string.IsNullOrEmpty(importFormat))
			{
				// The header value is trimmed and lower-cased, so "ImportFormat: PubMed" becomes
				// "pubmed".
				importFormat = Regex.Match(content, @"^ImportFormat:(?<ImportFormat>.+$)", RegexOptions.Multiline).Groups["ImportFormat"].Value.Trim().ToLowerInvariant();
			}

			// Everything after "Name:" becomes the original file path, e.g.
			// "pdfBase64|Name:paper.pdf" gives "paper.pdf". The format is then normalised to
			// "pdfBase64".
			if (importFormat.IndexOf("pdfBase64") != -1)
			{
				originalFilePathForPdfBase64 = Regex.Match(importFormat, "Name:(?<NAME>.+)").Groups["NAME"].Value;
				importFormat = "pdfBase64";
			}

			try
			{
				if (importFormat == "coins")
				{
					var cois = new COInS();
					// Only the exact "ImportFormat:coins" line followed by Environment.NewLine is
					// removed before the COInS import.
					content = content.Replace("ImportFormat:coins" + Environment.NewLine, string.Empty);
					return cois.Import(content, project);
				}
				else if (importFormat == "asin")
				{
					var asin = Regex.Match(content, @"^ASIN:(?<ASIN>.+?)$", RegexOptions.Multiline).Groups["ASIN"].Value.Trim();
					var country = Regex.Match(content, @"^Country:(?<URL>.+?)$", RegexOptions.Multiline).Groups["URL"].Value.Trim();

					// The country header picks a transformer id. Any code other than de, uk, jp or
					// fr keeps this default.
					var transformerId = "488832df-2425-42d3-0002-f4d329150d05"; // us by default

					switch (country)
					{
						case "de":
							transformerId = "488832df-2425-6325-9e6c-f4d329150d05";
							break;
						case "uk":
							transformerId = "488832df-2425-42d3-0003-f4d329150d05";
							break;
						case "jp":
							transformerId = "488832df-2425-42d3-0005-f4d329150d05";
							break;
						case "fr":
							transformerId = "488832df-2425-42d3-0004-f4d329150d05";
							break;
					}

					transformer = await project.Engine.TransformerManager.GetByIdAsync(new Guid(transformerId));
					var asinProperties = new OnlineImportDataExchangeProperty();
					asinProperties.Transformer = transformer;

					var searchTerm = new SearchTerm();
					searchTerm.SearchAttributeType = SearchAttributeType.Custom1;
					searchTerm.Text = "ASIN";
					searchTerm.Text = asin;

					asinProperties.SearchTerms.Add(searchTerm);

					var asinFetcher = new FetcherFactory().Create(transformer, asinProperties);
					_importer = new Importer(asinFetcher);

					if (project != null)
					{
						_importer.SourceProjectAttachementFolderPath = project.Addresses.GetFolderPath(CitaviFolder.Attachments);
						_importer.SourceProjectCoverFolderPath = project.Addresses.GetFolderPath(CitaviFolder.Covers);
					}

					// A result of 0 means nothing was imported and yields null. Otherwise only the
					// first fetched reference, index 0, is used.
					int ret = await _importer.StartAsync();
					if (ret == 0)
					{
						return null;
					}
					else
					{
						var importRef = await _importer.GetReferenceAsync(0);
						// The id is built from the ASIN with GuidUtility. It is replaced by a
						// random Guid when the ASIN is blank, when the result is Guid.Empty, or
						// when project.FindId already finds it.
						var guid = string.IsNullOrWhiteSpace(asin) ? Guid.NewGuid() : GuidUtility.CreateGuidFromString(asin);

						if(project.FindId(guid) != null || guid == Guid.Empty)
							guid = Guid.NewGuid();

						var newRef = new Reference(project, guid, false);
						// The fetched reference's type is copied onto the new reference before its
						// data is merged in.
						newRef._referenceType = importRef.ReferenceType;
						newRef.MergeReference(importRef, true);

						return new List<Reference>() { newRef };
					}
				}
				else if (importFormat == "pubmed")
				{
					// PubMed only selects its transformer and continues into the shared
					// transformer path below.
					transformer = await project.Engine.TransformerManager.GetByIdAsync(Transformer.PubMedFileImportTransformerId);
				}
				else if (importFormat == "xml")
				{
					// Header lines are removed before parsing so the remaining text is the XML
					// body.
					content = Regex.Replace(content, @"^ImportFormat:.+$", string.Empty, RegexOptions.Multiline);
					content = content.Trim();
					return ImportReferencesFromXML(content, project);
				}
				else if (importFormat == "html")
				{
					content = Regex.Replace(content, @"^ImportFormat:.+$", string.Empty, RegexOptions.Multiline);
					content = content.Trim();
					return new List<Reference>() { ParseHTMLContent(project, content) };
				}
				else if (importFormat == "pdf")
				{
					content = Regex.Replace(content, @"^ImportFormat:.+$", string.Empty, RegexOptions.Multiline);
					content = content.Trim();
					var importedReferences = new List<Reference>();
					importedReferences.Add(await ParsePdfContent(project, content));
					return importedReferences;
				}
				else if (importFormat == "pdfBase64")
				{

					// The whole content is decoded, so it must be pure base64. A FormatException
					// reaches the outer catch, and the method returns null.
					var bytes = Convert.FromBase64String(content);

					string fileName = null;

					try
					{
						if (!string.IsNullOrEmpty(originalFilePathForPdfBase64))
						{
							// The original path is reduced to its file name, made valid, placed in
							// the temp folder and given a .pdf extension. If that fails or no name
							// was supplied, a temp file name is used instead.
							fileName = Path.Combine(Path.GetTempPath(), Path2.GetValidFileName(Path.GetFileName(originalFilePathForPdfBase64)));
							fileName = Path.ChangeExtension(fileName, ".pdf");
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}

					if (string.IsNullOrEmpty(fileName))
					{
						fileName = Path.GetTempFileName();
						fileName = Path.ChangeExtension(fileName, ".pdf");
					}

					File.WriteAllBytes(fileName, bytes);

					// AttachmentAction.Move with renaming hands the written PDF to the project.
					// Only the first imported reference gets an access date.
					var importedReferences = await new FileImportSupport().ImportFilesAsync(project, project.Engine.TransformerManager, new List<string>() { fileName }, AttachmentAction.Move, AttachmentNaming.Rename);

					if (importedReferences.Any())
						importedReferences.First().AccessDate = DateTime.Now.ToString(project.Engine.Settings.General.DateTimeFormat);

					return importedReferences;
				}
				else if (!string.IsNullOrEmpty(importFormat))
				{
					// A leading "%" is dropped. The rest is used as a transformer id if it parses
					// as a Guid, otherwise the format is detected from the content.
					if (importFormat.StartsWith("%"))
					{
						importFormat = importFormat.Substring(1);
					}

					if (Guid.TryParse(importFormat, out Guid result))
					{
						transformer = await project.Engine.TransformerManager.GetByIdAsync(result);
					}
					else
					{
						var detectedFormat = await new FileImportSupport().DetectTaggedFileFormatFromSourceAsync(project.Engine.TransformerManager, content, null);
						transformer = detectedFormat.Transformer;
					}
				}
				else
				{
					var detectedFormat = await new FileImportSupport().DetectTaggedFileFormatFromSourceAsync(project.Engine.TransformerManager, content, null);
					transformer = detectedFormat.Transformer;
				}

				// The finally block still runs when returning null here.
				if (transformer == null)
				{
					Telemetry.TrackTrace("Transformer not found", SeverityLevel.Error, ("importFormat", importFormat));
					return null;
				}

				tempFile = Path.GetTempFileName();
				// The content is written as UTF-8 (code page 65001), and the transformer's record
				// layout is told the same encoding.
				File.WriteAllText(tempFile, content, Encoding.GetEncoding(65001));

				// Reusing this variable makes the finally block delete the temp file.
				originalFilePathForPdfBase64 = tempFile;

				transformer.RecordLayout.Encoding = "65001";

				// A "KeywordSplitter:" header line overrides the transformer's keyword splitter.
				var keywordSplitterMatch = Regex.Match(content, @"^KeywordSplitter:(?<KeywordSplitter>.+$)", RegexOptions.Multiline).Groups["KeywordSplitter"].Value;
				if (!string.IsNullOrEmpty(keywordSplitterMatch))
				{
					transformer.FieldEditing.KeywordSplitter = keywordSplitterMatch;
				}

				// PersonFormat:Author|LastName,FirstName|;
				var personMatches = Regex.Matches(content, @"^PersonFormat:(?<PersonRole>.+?)\|(?<PersonNameFormat>.+?)\|(?<PersonSplitter>.+$)", RegexOptions.Multiline);
				// Each "PersonFormat:" line sets name order and splitter for one role. Enum names
				// are parsed ignoring case. An unknown name throws, and that exception reaches the
				// outer catch.
				foreach (Match match in personMatches)
				{
					string personRoleMatch = match.Groups["PersonRole"].Value;
					string personNameFormatMatch = match.Groups["PersonNameFormat"].Value;
					string personSplitterMatch = match.Groups["PersonSplitter"].Value;

					var settings = new PersonTextParserSettings();
					if (!string.IsNullOrEmpty(personNameFormatMatch))
					{
						settings.Sequence = (PersonNameSequence)Enum.Parse(typeof(PersonNameSequence), personNameFormatMatch, true);
					}
					if (!string.IsNullOrEmpty(personSplitterMatch))
					{
						settings.Splitter = personSplitterMatch;
					}

					var personRole = PersonRole.Author;
					if (!string.IsNullOrEmpty(personRoleMatch))
					{
						personRole = (PersonRole)Enum.Parse(typeof(PersonRole), personRoleMatch, true);
					}

					transformer.FieldEditing.SetPersonTextParserSettings(personRole, settings);
				}

				var properties = new FileImportDataExchangeProperty();
				properties.FileName = tempFile;

				var fetcher = new FetcherFactory().Create(transformer, properties);
				_importer = new Importer(fetcher);

				if (project != null)
				{
					_importer.SourceProjectAttachementFolderPath = project.Addresses.GetFolderPath(CitaviFolder.Attachments);
					_importer.SourceProjectCoverFolderPath = project.Addresses.GetFolderPath(CitaviFolder.Covers);
				}

				// The importer reads the temp file through the fetcher created for it above.
				var references = await _importer.ImportAsync();

				foreach (var item in references)
				{
					// InternetDocument references without an access date get the current time in
					// the project's format.
					if (item.ReferenceType.ReferenceTypeId == ReferenceTypeId.InternetDocument &&
						string.IsNullOrEmpty(item.AccessDate))
					{
						item.AccessDate = DateTime.Now.ToString(project.Engine.Settings.General.DateTimeFormat);
					}
				}

				return references;
			}
			catch (Exception ex)
			{
				// Errors are tracked and control falls through to return null once cleanup has
				// run.
				Telemetry.TrackException(ex);
			}
			finally
			{
				// Deletes the path held in originalFilePathForPdfBase64 only if it exists and lies
				// in the temp folder. On the base64 path that is the "Name:" value, so a file
				// outside temp is never deleted. Cleanup errors are tracked, not rethrown.
				try
				{
					if (!string.IsNullOrEmpty(originalFilePathForPdfBase64) && File.Exists(originalFilePathForPdfBase64) && IsInTempFolder(originalFilePathForPdfBase64))
						File.Delete(originalFilePathForPdfBase64);

					_importer?.Dispose();
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Error);
				}
			}			

			// Reached only after an exception was caught above.
			return null;
		}
	}
}
