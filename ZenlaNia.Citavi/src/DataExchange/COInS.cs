/*
 * Turns text that holds COinS records, one per line after a "Coins:" marker, into references. Each
 * line is decoded, its genre fixes a first reference type, and then each rft key/value pair is
 * applied in input order. Contributions and some other keys send data to a parent BookEdited
 * reference, which is created on first need and then shared by the later keys of the same record.
 * Page bounds and author name parts are gathered across keys and applied once the pairs are done.
 * The result lists each reference followed by its parent, or is null if any step throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Holds no instance state, so one instance can run Import any number of times.
	/// </summary>
	public class COInS
	{
		#region Methods

		//---------------------------------------
		private string Encode(string coins)
		{
			// EscapeUriString keeps reserved characters such as & and = as they are, so a
			// key=value query keeps its structure after escaping.
			coins = Uri.EscapeUriString(coins);
			return coins;
		}

		/// <summary>
		/// Builds one reference per "Coins:" line. A null coinsText makes Regex.Matches throw,
		/// which the catch turns into a null result. Text with no marker gives an empty list.
		/// </summary>
		public List<Reference> Import(string coinsText, Project project)
		{
			var parseSettings = new PersonTextParserSettings();
			parseSettings.Sequence = PersonNameSequence.FirstnameLastname;
			parseSettings.Splitter = ",";

			var references = new List<Reference>();
			try
			{
				// Multiline lets $ match at each line end, and the lazy .+? stops there, so each
				// match covers one line from the marker to its end.
				foreach (Match match in Regex.Matches(coinsText, @"Coins:.+?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
				{
					// The genre chain below assigns a type in every branch, so this starting type
					// is always replaced.
					Reference reference = new Reference(project, ReferenceType.InternetDocument);
					string value = match.Value;
					value = value.Replace("Coins:", string.Empty);
					// Plus signs become spaces before unescaping, so an encoded %2B turns into a
					// literal "+" afterwards and is not lost as a space.
					value = value.Replace("+", " ");
					value = UriUtility.UnescapeDataString(value);

					// Input that was encoded twice still holds entities or percent codes after one
					// unescape. For example, %2523 becomes %23 and then "#".
					value = value.Replace("&#34;", "\"");
					value = value.Replace("&amp;", "&");
					value = value.Replace("%23", "#");
					value = value.Replace("%25", "%");
					value = value.Replace("%26", "&");
					value = value.Replace("%2F", "/");
					value = value.Replace("%3C", "<");
					value = value.Replace("%3D", "=");
					value = value.Replace("%3E", ">");
					value = value.Replace("%3F", "?");
					value = value.Replace("%3A", ":");

					value = value.Replace("&amp;", ";");
					// Decodes further codes the first pass lacks, such as %21, %27 to %2C, %3B,
					// %40, %5B and %5D. It also repeats codes that come before the %25 step above,
					// so a code that step exposes is still decoded.
					value = value.Replace("%21", "!");
					value = value.Replace("%23", "#");
					value = value.Replace("%24", "$");
					value = value.Replace("%25", "%");
					value = value.Replace("%26", "&");
					value = value.Replace("%27", "'");
					value = value.Replace("%28", "(");
					value = value.Replace("%29", ")");
					value = value.Replace("%2A", "*");
					value = value.Replace("%2B", "+");
					value = value.Replace("%2F", "/");
					value = value.Replace("%2C", ",");
					value = value.Replace("%3C", "<");
					value = value.Replace("%3D", "=");
					value = value.Replace("%3E", ">");
					value = value.Replace("%3F", "?");
					value = value.Replace("%3B", ";");
					value = value.Replace("%3A", ":");
					value = value.Replace("%40", "@");
					value = value.Replace("%5B", "[");
					value = value.Replace("%5D", "]");

					//Nature Publishing Group related
					value = value.Replace("&lt", "<");
					// The genre patterns below treat > as a field end, and the key/value pattern
					// treats <, so these entities must be turned into real characters first.
					value = value.Replace("&rt", ">");

					// Per-record accumulators. Several keys fill them, and they are combined after
					// the key loop into one page range and one Person.
					string firstPage = string.Empty;
					string lastPage = string.Empty;
					string aulast = string.Empty;
					string middleName = string.Empty;
					string firstName = string.Empty;
					string suffix = string.Empty;
					// Looks for the genre in fallback order: rft.genre ending at & or >, then
					// ending at a quote, then rft.type, then rft_val_fmt. For example,
					// "rft.genre=article&rft.atitle=X" yields "rft.genre=article&", which the
					// strips below reduce to "article".
					string genre = Regex.Match(value, @"rft.genre=.+?\&|rft.genre=.+?>", RegexOptions.IgnoreCase).Value;
					if (genre.Length == 0)
					{
						genre = Regex.Match(value, @"rft.genre=.+?\""", RegexOptions.IgnoreCase).Value;
					}
					if (genre.Length == 0)
					{
						genre = Regex.Match(value, @"rft.type=.+?&", RegexOptions.IgnoreCase | RegexOptions.Singleline).Value;
					}
					if (genre.Length == 0)
					{
						genre = Regex.Match(value, @"rft_val_fmt=.+?\&", RegexOptions.IgnoreCase | RegexOptions.Singleline).Value;
						// For example, "rft_val_fmt=info:ofi/fmt:kev:mtx:book&" becomes "book&",
						// and the strips below remove the "&".
						genre = genre.Replace("rft_val_fmt=info:ofi/fmt:kev:mtx:", string.Empty);
					}
					genre = genre.Replace("rft.type=", string.Empty);
					genre = genre.Replace("rft.genre=", string.Empty);
					genre = genre.Replace("&", string.Empty);
					genre = genre.Replace("\"", string.Empty);
					genre = genre.Replace(">", string.Empty);
					// The checks below compare whole strings after lowercasing. "Article" matches,
					// but a value such as "journal article" matches none of them and falls to
					// InternetDocument.
					genre = genre.ToLower();

					if (genre == "article" || genre == "artikel" || genre == "journal")
					{	// means: Reference of type JournalArticle or Contribution
						// An article that carries an ISBN is treated as part of a book. The
						// pattern needs an & after the value, so an ISBN at the very end of the
						// line is not seen here.
						if (!string.IsNullOrEmpty(Regex.Match(value, @"rft.isbn=(?<ISBN>.*?)&", RegexOptions.IgnoreCase).Groups["ISBN"].Value))
						{
							reference.ReferenceType = ReferenceType.Contribution;
						}
						else
						{
							reference.ReferenceType = ReferenceType.JournalArticle;
						}
					}
					else if (genre == "issue" || genre == "andere")
					{
						reference.ReferenceType = ReferenceType.Unknown;
					}
					else if (genre == "proceeding")
					{
						reference.ReferenceType = ReferenceType.Contribution;
					}
					else if (genre == "conference")
					{
						reference.ReferenceType = ReferenceType.ConferenceProceedings;
					}
					else if (genre == "preprint")
					{
						reference.ReferenceType = ReferenceType.Unknown;
					}
					else if (genre == "unknown")
					{
						reference.ReferenceType = ReferenceType.Unknown;
					}

					//others
					else if (genre == "book" || genre == "monographie")
					{
						reference.ReferenceType = ReferenceType.Book;
					}
					else if (genre == "bookitem" || genre.IndexOf("beitrag im") != -1)
					{
						reference.ReferenceType = ReferenceType.Contribution;
					}
					else if (genre == "conference")
					{
						reference.ReferenceType = ReferenceType.Unknown;
					}
					else if (genre == "sammelwerk")
					{
						reference.ReferenceType = ReferenceType.BookEdited;
					}
					else if (genre == "conference")
					{
						reference.ReferenceType = ReferenceType.Unknown;
					}
					else if (genre == "report")
					{
						reference.ReferenceType = ReferenceType.Unknown;
					}
					else if (genre == "blogpost")
					{
						reference.ReferenceType = ReferenceType.InternetDocument;
					}
					else if (genre == "diplomarbeit" || genre == "dissertation" || genre == "thesis" || genre == "magisterarbeit" || genre == "abschulssarbeit" || genre == "dissertation" || genre == "abschlußarbeit")
					{
						// Diplomarbeit, Dissertation, Master's Thesis, Magisterarbeit
						reference.ReferenceType = ReferenceType.Thesis;
					}
					else if (genre == "interview")
					{
						reference.ReferenceType = ReferenceType.InterviewMaterial;
					}
					else if (genre == "graues werk")
					{
						reference.ReferenceType = ReferenceType.UnpublishedWork;
					}
					else if (genre == "vortrag")
					{
						reference.ReferenceType = ReferenceType.Lecture;
					}
					else if (genre == "zeitungsartikel")
					{
						reference.ReferenceType = ReferenceType.NewspaperArticle;
					}
					else if (genre == "manuskript" || genre == "transkript")
					{
						reference.ReferenceType = ReferenceType.Manuscript;
					}
					else
					{
						// Any genre not listed, including an empty one, keeps the record as an
						// internet document.
						reference.ReferenceType = ReferenceType.InternetDocument;
					}

					// Created only when a handler needs it. Keys that come later then write to the
					// parent instead of the reference, so the result depends on key order.
					Reference parentReference = null;

					// Maps underscore forms such as rft_id to rft.id, so both spellings reach the
					// same case below.
					value = value.Replace("rft_", "rft.");
					// The value ends at the next &rft, &rfr, < or line end. For example,
					// "&rft.aulast=Smith&rft.date=2001" first gives KEY "aulast" and VALUE
					// "Smith".
					Regex r = new Regex(@"(?<TYPE>&rft\.|&rfr_)(?<KEY>.+?)=(?<VALUE>.*?)(&rft|&rfr|<|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
					var index = 0;
					// The pattern is matched again inside the loop to get the Match object. The
					// loop stops once no pair is left after index.
					while (r.Match(value, index).Success)
					{
						var m = r.Match(value, index);
						// Moves only five characters past this match's start instead of past its
						// end. The match consumes the "&rft" that ends its value, and that "&rft"
						// must stay searchable as the start of the next pair.
						index = m.Index + 5;

						string key = string.Empty;
						//keys of type rfr are currently ignored here
						if (m.Groups["TYPE"].Value.StartsWith("&rfr_") == false) key = m.Groups["KEY"].Value;
						if (key.Length > 0)
						{
							// From here on, genre holds the raw value of the current pair.
							genre = m.Groups["VALUE"].Value; //original, not lowercased value for attribute 'genre'

							key = key.Replace("=", string.Empty);

							//Dateien werden oft mit "rtf" statt "rft" gespeichert. z.B. ieeexplore.ieee.org
							if (key.StartsWith("rtf."))
							{
								key = key.Replace("rtf.", "rft.");
							}

							//add "rft." prefix
							key = "rft." + key;

							// Normalizing to composed form makes decomposed letters, such as u
							// plus a combining diaeresis, equal to the single-character form.
							if (!genre.IsNormalized())
							{
								genre = genre.Normalize();
							}
							genre = genre.Replace("¬", string.Empty);
							// Empty values are skipped, so they never clear a value set by an
							// earlier pair.
							if (genre.Length > 0)
							{
								switch (key)
								{
									case "rft.atitle": // Title is attribute of an article
									case "rft.btitle": // Title is attribute of a book
										//In some cases there is no atitle or btitle
										if (genre.Length > 0 && reference.Title.Length == 0)
										{
											reference.Title = genre;
											break;
										}
										//Extract title of parent reference
										if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Contribution)
										{
											if (key == "rft.btitle")
											{
												if (parentReference == null)
												{
													parentReference = new Reference(project, ReferenceType.BookEdited);
													reference.ParentReference = parentReference;
												}
												parentReference.Title = genre;
											}
										}
										break;

									case "rft.jtitle": // Title of a work: To find out if the referenced work is of type "journal"
										// A journal title equal to the reference title is ignored.
										if (reference.Title == genre)
										{
											break;
										}
										if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Contribution)
										{

											if (parentReference == null)
											{
												parentReference = new Reference(project, ReferenceType.BookEdited);
												reference.ParentReference = parentReference;
											}
											parentReference.Title = genre;
										}
										else
										{
											// Replaces any earlier Periodical. Because of this,
											// stitle and issn values only stick if they come after
											// jtitle.
											reference.Periodical = new Periodical(project, genre);
											if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.JournalArticle &&
											    reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.NewspaperArticle)
											{
												//It should be displayed in BibTex as article, ris as JOUR and endnote as Journal
												reference.ReferenceType = ReferenceType.JournalArticle;
											}
										}
										break;

									case "rft.stitle": // title abbreviation for journal
										// Abbreviations that arrive before any Periodical exists
										// are dropped.
										if (reference.Periodical == null) break;
										reference.Periodical.StandardAbbreviation = genre;
										break;

									case "rft.title":
										// Generic work title: To find out if the referenced work is of type "journal"
										if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.JournalArticle ||
										    reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.NewspaperArticle)
										{
											// For articles, a generic title names the journal, not
											// the work.
											reference.Periodical = new Periodical(project, genre);
										}
										else
										{
											if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Contribution)
											{
												if (parentReference == null)
												{
													parentReference = new Reference(project, ReferenceType.BookEdited);
												}
												parentReference.Title = genre;
												reference.ParentReference = parentReference;
											}
											else
											{

												// Splits at the first ?, !, : or /. For example,
												// "Nature: a survey" gives the title "Nature" and
												// the subtitle " a survey". Only : and / are
												// trimmed, so "Why? Because" keeps "Why?" as the
												// title.
												var titleRegex = Regex.Match(genre, @"(?<TITLE>.+?(\?|!|:|/))(?<SUBTITLE>.+)");
												if (titleRegex.Success)
												{
													reference.Title = titleRegex.Groups["TITLE"].Value.TrimEnd(':', '/');
													reference.Subtitle = titleRegex.Groups["SUBTITLE"].Value;
												}
												else
													reference.Title = genre;
											}
											break;
										}
										break;

									case "rft.volume":
										// Removes ASCII letters and dots, so "Vol. 12" becomes "
										// 12", with the space kept.
										reference.Volume = Regex.Replace(genre, @"[a-z]|\.", string.Empty, RegexOptions.IgnoreCase);
										break;

									case "rft.spage":
										firstPage = genre;
										
										// For example, "S. 15" becomes "15". Only an exact leading
										// "S." is handled.
										if (firstPage.StartsWith("S."))
										{
											firstPage =
												firstPage
													.Replace("S.", string.Empty)
													.Trim();
										}


										break;

									case "rft.epage":
										lastPage = genre;
										break;

									case "rft.pages":
										// For example, "pp. 10-20" loses "pp." and is trimmed to
										// "10-20". IgnoreCase lets "S." match as well.
										genre = Regex.Replace(genre, @"s\.|p\.|pp\.", string.Empty, RegexOptions.IgnoreCase).Trim();
										// Types without a page-range field store the text as a
										// page count instead.
										if (reference.HasCoreField(ReferenceTypeCoreFieldId.PageRange))
										{
											reference.PageRange = reference.PageRange.Update(genre);
										}
										else
										{
											reference.PageCount = genre;
										}
										break;

									case "rft.tpages":
										// For example, "1-12--" is passed on as "1-12-".
										if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Contribution && genre.IndexOf("--") != -1)
										{
											//OJS (= Open Journal System): Contributions to a book which is available as a whole are markt up as 1-12--
											//Bei Artikeln aus einer Zeitschrift ist es 1--
											reference.PageRange = reference.PageRange.Update(genre.Replace("--", "-"));
										}
										else
										{
											reference.PageCount = genre;
										}
										break;

									case "rft.artnum": // Article number
										// For journal articles, the article number takes the place
										// of pages. For other types it goes to the notes.
										if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.JournalArticle)
										{
											reference.PageRange = reference.PageRange.Update(genre);
										}
										else reference.Notes = genre;
										break;

									case "rft.issue":
                                        // Goes to the parent if one was created by an earlier key,
                                        // otherwise to the reference.
                                        if (parentReference != null)
                                        {
											parentReference.Number = genre;
                                        }
                                        else
                                        {
											reference.Number = genre;
										}
										break;
									case "rft.pub":
									case "rft.publisher":
										//Name of publishing company: Trailing characters are trimmed.
										genre = genre.TrimEnd(',', '.', ';', ':');

										//If there is a parent reference we need to add the publisher to it
										if (parentReference != null)
										{
											parentReference.Publishers.Add(new Publisher(project, genre));
										}
										else
										{
											reference.Publishers.Add(new Publisher(project, genre));
										}
										break;

									case "rft.place":
										//Trailing characters are trimmed.
										genre = genre.TrimEnd(',', '.', ';', ':');
										if (parentReference != null)
										{
											// The text goes through ConvertCommasToSemicolons
											// before being stored.
											parentReference.PlaceOfPublication = PlaceOfPublicationTextParser.ConvertCommasToSemicolons(genre);
                                        }
                                        else
                                        {
											reference.PlaceOfPublication = PlaceOfPublicationTextParser.ConvertCommasToSemicolons(genre);
                                        }
                                        break;

									case "rft.price":
										reference.Price = genre;
										break;

                                    case "rft.date":
									{
										//OpenURL convention: yyyy[-mm[-dd]]
										string year = string.Empty;
										// If DateTimeInformation.TryParse accepts the value, only
										// its year is kept, so "2004-05-12" gives "2004".
										// Otherwise the raw text is stored.
										if (DateTimeInformation.TryParse(genre, out DateTime dt) == true)
										{
											year = dt.Year.ToString();
										}
										else
										{
											year = genre;
										}

										// A contribution's date belongs to the parent book, which
										// is created here if needed.
										if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Contribution)
										{
											if (parentReference == null)
											{
												parentReference = new Reference(project, ReferenceType.BookEdited);
												reference.ParentReference = parentReference;
											}
											parentReference.Year = year;
										}
										else
										{
											reference.Year = year;
										}
										break;
									}

									case "rft.issn":
									case "rft.eissn":
										// Needs a Periodical from jtitle or title. When both issn
										// and eissn appear, the later one wins.
										if (reference.Periodical == null) break;
										reference.Periodical.Issn = genre;
										break;
									
									case "rft.isbn":
										// A contribution's ISBN belongs to the parent book.
										if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Contribution)
										{
											if (parentReference == null)
											{
												parentReference = new Reference(project, ReferenceType.BookEdited);
												reference.ParentReference = parentReference;
											}
											parentReference.Isbn = genre;
										}
										else
										{
											reference.Isbn = genre;
										}
										break;
									case "rft.language":
										reference.Language = genre;
										break;

									case "rft.edition":
										// Keeps only the digits when there are any. For example,
										// "2nd ed." gives "2", while "Revised" stays as it is.
										var edthelp = Regex.Replace(genre, @"\D", string.Empty);
										var edition = genre;
										if (edthelp.Length > 0) { edition = edthelp; }
										if (parentReference != null)
										{
											parentReference.Edition = edition;
                                        }
                                        else
                                        {
											reference.Edition = edition;
                                        }
										break;

									case "rft.series":
										var seriesTitle = string.Empty;
										var volumeOfSeries = string.Empty;

											// Splits at the first semicolon. For example, "Lecture
											// Notes; vol. 12" gives the series "Lecture Notes" and
											// the volume "12", which overwrites any earlier
											// volume.
											if (genre.IndexOf(";") != -1)
											{
												seriesTitle = genre.Substring(0, genre.IndexOf(";"));
												volumeOfSeries = Regex.Replace(genre.Substring(genre.IndexOf(";") + 1), @"\D", string.Empty);
												//remove everything that is not a digit
											}
											else
											{
												seriesTitle = genre;
                                            }

									        if (parentReference != null)
									        {
										        parentReference.SeriesTitle = new SeriesTitle(project, seriesTitle);
										        if (volumeOfSeries.Length > 0)
										        {
											        parentReference.Volume = volumeOfSeries;
										        }
									        }
									        else
									        {
										        reference.SeriesTitle = new SeriesTitle(project, seriesTitle);
										        if (volumeOfSeries.Length > 0)
										        {
											        reference.Volume = volumeOfSeries;
										        }
									        }
									        break;

                                    case "rft.aulast":
										// The name parts are only stored here and become one
										// Person after the key loop.
										aulast = genre;
										break;

									case "rft.auinit1":
										// auinit1 and aufirst both write firstName, so the later
										// key wins. A single letter gets a dot, for example "J"
										// becomes "J.".
										firstName = genre;
										if (firstName.Length == 1)
										{
											firstName += ".";
										}
										break;

									case "rft.auinitm":
										middleName = genre;
										if (middleName.Length == 1)
										{
											middleName += ".";
										}
										break;

									case "rft.aufirst":
										firstName = genre;
										if (firstName.Length == 1)
										{
											firstName += ".";
										}
										break;

									case "rft.ausuffix":
										suffix = genre;
										break;

									case "rft.aucorp":
										// The whole value becomes one Person, with no check for
										// duplicates.
										reference.Authors.Add(new Person(project, genre));
										break;

									case "rft.au":
									case "rft.creator":
										if (genre.IndexOf(" creator") != -1)
										{
											genre = genre.Replace(" creator", string.Empty);
										}

										//remove all years
										if (Regex.IsMatch(genre, @"\d\d\d\d-\d\d\d\d"))
										{
											genre = Regex.Replace(genre, @"\d\d\d\d-\d\d\d\d", string.Empty);
                                        }
                                        if (Regex.IsMatch(genre, @"\d\d\d\d"))
                                        {
											genre = Regex.Replace(genre, @"\d\d\d\d", string.Empty);
										}

                                        var isEditor = false;
                                        // Runs before the parentheses are removed below, so
                                        // "Müller, Hans (Hrsg.)" is still flagged as an editor and
                                        // then reduced to "Müller, Hans".
                                        if (Regex.IsMatch(genre, @"hrsg(\.)*|\Wedt(\.)*|herausgeber|editor", RegexOptions.IgnoreCase))
                                        {
                                            isEditor = true;
                                        }
                                        genre = genre.Replace("..", string.Empty);
										genre = Regex.Replace(genre, @"\(.+?\)", string.Empty);
										genre = Regex.Replace(genre, @"\[.+?\]", string.Empty);
										// Turns " and " and " & " into the semicolon separator
										// that the parser settings below expect.
										genre = genre.Replace(" and ", ";");
										genre = genre.Replace(" & ", ";");
										genre = genre.Trim();

										var ps = new PersonTextParserSettings();
										// A short value with no comma, such as "John Smith", is
										// read first-name-first. A comma or three or more
										// whitespace characters switch to "Smith, John" order.
										if (Regex.Matches(genre,@"\s").Count < 3 && genre.IndexOf(',') == -1)
										{
											ps = new PersonTextParserSettings(";", PersonNameSequence.FirstnameLastname);
										}
										else
										{
											ps = new PersonTextParserSettings(";", PersonNameSequence.LastnameFirstnameWithComma);
										}
	                                    
                                        var Authors = PersonTextParser.ParseJoinedPersonNames(genre, ps, project);
                                        foreach (var author in Authors)
                                        {
                                            if (isEditor)
                                            {
                                                if (parentReference != null)
                                                {
                                                    // Names are deduplicated by Key in both the editor
                                                    // and the author collections.
                                                    if (!parentReference.Editors.ContainsKey(author.Key)) parentReference.Editors.Add(author);
                                                }
                                                else
                                                {
                                                    if (!reference.Editors.ContainsKey(author.Key))
                                                    {
														reference.Editors.Add(author);
														// Adding an editor to a type without an Editors
														// field turns the reference into an edited book.
														if (!reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors))
														{
															reference.ReferenceType = ReferenceType.BookEdited;	
														}
													}
													
												}
                                            }
                                            else
                                            {
												if (!reference.Authors.ContainsKey(author.Key)) reference.Authors.Add(author);
                                            }
                                        }
										break;

									case "rft.description":
										// Each description replaces the previous one, so the last
										// one wins.
										reference.Abstract.Text = genre;
										break;

                                    case "rft.id":
									case "rft.identifier":
									case "rft.source":
										// For example, "info:doi/10.1000/xyz" sets the DOI
										// "10.1000/xyz". An OCLC number becomes a WorldCat
										// address.
										if (genre.ToLowerInvariant().StartsWith("info:doi/"))
										{
											reference.Doi = genre.Replace("info:doi/", string.Empty);
										}
										else if (genre.ToLowerInvariant().StartsWith("info:pmid/"))
										{
											reference.PubMedId = genre.Replace("info:pmid/", string.Empty);
										}
										else if (genre.ToLowerInvariant().StartsWith("info:oclcnum/"))
										{
											reference.OnlineAddress = genre.Replace("info:oclcnum/", @"http://worldcatlibraries.org/wcpa/oclc/");
										}
										else if (genre.StartsWith("urn:ISBN:"))
										{
											reference.Isbn = genre.Replace("urn:ISBN:", string.Empty);
										}
                                        //other stuff
                                        else if (Uri.TryCreate(genre, UriKind.Absolute, out Uri uriResult) && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps))
                                        {
                                            reference.OnlineAddress = genre;
                                        }
										break;

									case "rft.subject":
										// Keywords are added only when the project's
										// IsbnDownloadKeywords setting is on.
										if (reference.Project.Engine.Settings.DataExchange.IsbnDownloadKeywords)
											reference.Keywords.Add(genre);
										break;
								}
							}

						}
					}

					// For example, spage 5 and epage 9 give "5-9" when the type has a page range.
					// Without one they give the page count "5, 9". With only one bound, that bound
					// alone is used.
					if (!string.IsNullOrEmpty(firstPage) || !string.IsNullOrEmpty(lastPage))
					{
						if (reference.HasCoreField(ReferenceTypeCoreFieldId.PageRange))
						{
							reference.PageRange = reference.PageRange.Update(string.IsNullOrEmpty(lastPage) ? firstPage : string.Format("{0}-{1}", firstPage, lastPage));
						}
						else
						{
							reference.PageCount = string.IsNullOrEmpty(firstPage) ? lastPage : string.IsNullOrEmpty(lastPage) ? firstPage : firstPage + ", " + lastPage;
						}
					}

					//extract potential authors from COiNS
					if (!string.IsNullOrEmpty(aulast))
					{
						// The aulast person is skipped if any author, editor or organization
						// already has exactly that last name, compared case-sensitively.
						var isAuthor = true;
						foreach (var author in reference.AuthorsOrEditorsOrOrganizations)
						{
							if (author.LastName == aulast)
							{
								isAuthor = false;
								break;
							}
						}
						if (isAuthor)
						{
							var person = new Person(project, aulast, firstName)
							{ Suffix = suffix, MiddleName = middleName };

							// Inserting at index 0 puts the aulast person ahead of authors from au
							// or creator keys.
							if (reference.Authors.Count == 0)
							{
								reference.Authors.Add(person);
							}
							else
							{
								reference.Authors.Insert(0, person);
							}
						}
					}

					// The reference is added before its parent, so each parent follows its child
					// in the list.
					references.Add(reference);

					reference.SourceOfBibliographicInformation = "COinS";
					// Built last, after every field has been filled.
					reference.ShortTitle = reference.BuildAutoShortTitle();


					if (parentReference != null)
					{
						references.Add(parentReference);
					}
                }
			}
			catch (Exception ex)
			{
				ApplicationInsights.Telemetry.TrackException(ex);
				// One failing record discards every record parsed so far. Callers must treat null
				// (failure) differently from an empty list (no markers).
				return null;
			}

			return references;
		}
		#endregion //Methods

		#region Constructors
		public COInS()
		{

		}
		#endregion //Constructors

		#region Properties
		/// <summary>
		/// A fixed GUID held in a static field, so all instances share it.
		/// </summary>
		public static Guid Id = new Guid("54B6DF2C-9C53-4D8A-9508-B72A552016FB");
		#endregion //Properties
	}
}	
