/*
 * Turns reference data into BibTeX or BibLaTeX text. Each reference and its transformer go to a
 * BibTeXEntry, which also receives this helper. GetReferenceValue reads one field's raw value and
 * escapes it once. CreateBibTeXFieldText then wraps the escaped value as a "tag = {value}," line.
 * Person and publisher lists are escaped part by part while they are built, so GetReferenceValue
 * turns its own escaping off for them. Escaping goes through ReplaceDefaultTeXChars for a small
 * set of characters, through the shared TeXEncoding for full conversion, or through LaTeXBuilder
 * for tagged and RTF text.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Net;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Each instance creates its own LaTeXBuilder on first use, while the TeXEncoding it uses is
	/// shared by every instance.
	/// </summary>
	public class BibTeXHelper
	{
		#region Methods

		/// <summary>
		/// Creates a BibTeX entry for a reference.
		/// </summary>
		/// <param name="reference">The reference.</param>
		/// <param name="transformer">The transformer to use for the conversion.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException">
		/// reference
		/// </exception>
		public ZenlaNia.Citavi.DataExchange.BibTeXEntry CreateBibTeXEntry(Reference reference, Transformer transformer)
		{
			// Only the reference is checked; a null transformer is passed on to BibTeXEntry as it
			// is.
			if (reference == null)
				throw new ArgumentNullException(nameof(reference));

			// The entry gets this helper along with the reference and transformer, and it is
			// returned only after Init has run.
			var entry = new BibTeXEntry(reference, transformer, this);
			entry.Init();
			return entry;
		}

		/// <summary>
		/// Creates a BibTeX entry for a <paramref name="reference"/>.
		/// </summary>
		/// <param name="reference"></param>
		/// <param name="transformer"></param>
		/// <returns></returns>
		public async Task<ZenlaNia.Citavi.DataExchange.BibTeXEntry> CreateBibTeXEntryAsync(Reference reference, Transformer transformer)
		{
			if (reference == null)
				throw new ArgumentNullException(nameof(reference));

			// Same steps as CreateBibTeXEntry, but initialisation is awaited before the entry is
			// returned.
			var entry = new BibTeXEntry(reference, transformer, this);
			await entry.InitAsync();
			return entry;
		}        

        /// <summary>
        /// Keeps balanced brace pairs and turns every other brace into a parenthesis, changing the
        /// caller's string in place. Example: "{a{b}" records one group from index 0 to 4, so the
        /// inner '{' at index 2 starts no group and the result is "{a(b}". Another example: "a}b"
        /// has no group, so it becomes "a)b".
        /// </summary>
        private void CheckEntry(ref string entry)
        {
            //1) Tokenizing

            //1.1 Group / No Group

            var noGroups = new List<Match>();
            // The search runs on a masked copy. Characters are only ever replaced one for one, so
            // the copy keeps the length of entry and the match indexes stay valid for both
            // strings.
            string tmpEntry = entry;
            // The pattern is non-greedy, so it runs from a '{' to the first '}' after it. Because
            // '.' does not match a newline, a pair split across lines is not recorded as a group.
            Regex regex = new Regex(@"\{.*?\}");
            Match match = regex.Match(tmpEntry);

            while (match.Success)
            {
                noGroups.Add(match);
                // Overwriting both braces of the match with '$' stops the next search from finding
                // the same closing brace again.
                tmpEntry = tmpEntry.Remove(match.Index, 1);
                tmpEntry = tmpEntry.Insert(match.Index, "$");
                tmpEntry = tmpEntry.Remove(match.Index + match.Length - 1, 1);
                tmpEntry = tmpEntry.Insert(match.Index + match.Length - 1, "$");

                // The search restarts one past the match start, so a '{' inside the last match can
                // open a new group. Example: "{{a}}" records groups at index 0 (length 4) and
                // index 1 (length 4), so all four braces are kept.
                match = regex.Match(tmpEntry, match.Index + 1);
            }

            //1.2 Opening / Closing

            MatchCollection opening = Regex.Matches(entry, @"\{");
            MatchCollection closing = Regex.Matches(entry, @"\}");

            // if char is in group don't touch it; else replace it
            foreach (Match c in opening)
            {
                bool foundInGroup = false;

                // An opening brace is kept only when it is the first character of a recorded
                // group.
                foreach (Match noGroup in noGroups)
                    if (c.Index == noGroup.Index) { foundInGroup = true; break; }

                if (!foundInGroup)
                {
                    entry = entry.Remove(c.Index, 1);
                    if (c.Value == "{") entry = entry.Insert(c.Index, "(");
                    else entry = entry.Insert(c.Index, ")");
                }
            }

            // A closing brace is kept when it is the start or the last character of a recorded
            // group. For a group at index 1 with length 4, that last character is at 1 + 4 - 1 =
            // 4.
            foreach (Match c in closing)
            {
                bool foundInGroup = false;

                foreach (Match noGroup in noGroups)
                    if (c.Index == noGroup.Index || c.Index == noGroup.Index + noGroup.Length - 1) { foundInGroup = true; break; }

                if (!foundInGroup)
                {
                    entry = entry.Remove(c.Index, 1);
                    if (c.Value == "{") entry = entry.Insert(c.Index, "(");
                    else entry = entry.Insert(c.Index, ")");
                }
            }
        }

		internal string CreateBibTeXFieldText(ImportField importField, string entry, TransformerBibTeXExportSettings settings, bool useLaTeXPackage, bool encodeAsTeX = true)
		{
			string field = importField.Tag;

			//Tagged-Texte werden ignoriert
			if (!(importField.FieldType == ImportFieldType.AbstractRtf || importField.FieldType == ImportFieldType.TableOfContentsRtf))
			{
                // RTF abstracts and tables of contents skip the brace check, so their braces reach
                // BuildTeXFromRtf unchanged.
                CheckEntry(ref entry);
			}
					
			if (settings.ExportTaggedFields && importField.IsTaggedTitleField)
			{   
				// The conversion uses settings.UseLaTeXPackage, not the useLaTeXPackage argument
				// passed in by the caller.
				entry = LaTeXBuilder.BuildTeXFromTaggedText(entry, settings.UseLaTeXPackage);
			}
			else if (settings.ExportTaggedFields && importField.FieldType == ImportFieldType.AbstractRtf || importField.FieldType == ImportFieldType.TableOfContentsRtf)
			{
				entry = LaTeXBuilder.BuildTeXFromRtf(entry, settings.UseLaTeXPackage);
			}
			else if(useLaTeXPackage)
			{			
				// crossref and xref are never TeX-encoded in this branch.
				if (field != "crossref" && field != "xref")
				{
                    if (settings.UseBibLaTeXPackage && importField.FieldType == ImportFieldType.Doi)
                    {
                        // Under BibLaTeX a DOI keeps its raw characters, even when the caller
                        // asked for TeX encoding.
                        encodeAsTeX = false;
                    }

					if (encodeAsTeX)
						entry = TeXEncoding.GetTeXString(entry);
				}
			}
				

			// Page ranges are still TeX-encoded when the LaTeX package is off, which is the case
			// the branch above leaves out.
			if (!useLaTeXPackage && importField.FieldType == ImportFieldType.PageRange)
			{
				entry = TeXEncoding.GetTeXString(entry);
			}

			if (importField.FieldType == ImportFieldType.OnlineAddress || importField.FieldType == ImportFieldType.Doi)
			{
				if (!settings.UseBibLaTeXPackage)
				{
					// Example: "a\_b" becomes "a\textunderscore b".
					entry = entry.Replace(@"\_", @"\textunderscore ");
				}
			}

			// One upper-case letter anywhere is enough to wrap the whole value in a single pair of
			// braces. Example: "Study of DNA" becomes "{Study of DNA}", while "study" stays as it
			// is.
			if (settings.PlaceCapitalLettersInBraces)
			{
				if (importField.IsTitleField || importField.FieldType == ImportFieldType.PeriodicalName)
				{
					bool hasToPlaceInBraces = false;

					foreach (char c in entry.ToCharArray())
					{
						if (char.IsUpper(c))
							{ hasToPlaceInBraces = true; break; }
					}

					if(hasToPlaceInBraces)
						entry = "{" + entry + "}";
				}
			}
		
			if (importField.FieldType == ImportFieldType.OnlineAddress || importField.FieldType == ImportFieldType.Doi)
			{
				if (settings.UseLaTeXURLPackage)
				{
					if (settings.FieldDelimiter == BibTeXFieldDelimiter.Braces) return "\r\n " + importField.Tag + " = {" + "\\url{" + entry + "}},";

					if (settings.FieldDelimiter == BibTeXFieldDelimiter.QuotesAndBraces) return "\r\n " + importField.Tag + " = \"{" + @"\url{" + entry + @"}}"+ @""",";
					else return "\r\n " + importField.Tag + " = " + @"""\url{" + entry + @"}""" + ",";
				}
			}
			// -1 means no length limit. Otherwise the value is cut after escaping and brace
			// wrapping, so the limit counts TeX characters. A command the cut splits is dropped and
			// the braces it leaves open are closed after it, so the field text stays valid.
			if(settings.MaxFieldLength != -1)
			{
				// Example with a limit of 11: "x \textit{yz}" is cut to "x \textit{y". No dangling
				// command is found, one brace is open, and the field becomes "x \textit{y}". With
				// a limit of 6, "x \tex" loses "\tex" and leaves "x ".
				if(entry.Length > settings.MaxFieldLength)
				{
					entry = Regex.Replace(entry.Substring(0, settings.MaxFieldLength), @"\\([A-Za-z]*|[^A-Za-z])$", "");
					// Only braces without a backslash in front are counted, so "\{" and "\}" do
					// not affect the number of braces appended. The added braces can make the
					// value longer than MaxFieldLength.
					entry += new string('}', Math.Max(0, Regex.Matches(entry, @"(?<!\\)\{").Count - Regex.Matches(entry, @"(?<!\\)\}").Count));
				}
			}

			// Example for tag title and value X: braces give "\r\n title = {X},", quotes and
			// braces give "\r\n title = "{X}",", and the fallback gives "\r\n title = "X",".
			if (settings.FieldDelimiter == BibTeXFieldDelimiter.Braces) return "\r\n " + field + " = {" + entry + "},";
			if (settings.FieldDelimiter == BibTeXFieldDelimiter.QuotesAndBraces) return "\r\n " + field + " = \"{" + entry + "}\",";
			else return "\r\n " + field + " = \"" + entry + "\",";		
		}

		/// <summary>
		/// Formats one person for a BibTeX name list. Each name part is escaped, a last name made
		/// of several words is braced, and the parts are arranged in the order chosen in the parser
		/// settings. The result is already escaped, so callers switch off any further escaping of
		/// the joined list.
		/// </summary>
		private string FormatPersonName(Transformer transfromer, Person person, bool useLatexPackage)
		{      
			// The author parser settings are used whatever list the person comes from, so editors,
			// translators and others follow the author order.
			var personFormat = transfromer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author);
			var personName = string.Empty;
			     
			string lastName = person.LastName;
			string firstName = person.FirstName;
			string middleName = person.MiddleName;
			string prefix = person.Prefix;
			string suffix = person.Suffix;

			// Each part gets either full TeX encoding or only the default replacements, never
			// both.
			if (useLatexPackage)
			{
				lastName = TeXEncoding.GetTeXString(lastName);
				firstName = TeXEncoding.GetTeXString(firstName);
				middleName = TeXEncoding.GetTeXString(middleName);
				prefix = TeXEncoding.GetTeXString(prefix);
				suffix = TeXEncoding.GetTeXString(suffix);
			}
			else
			{
				ReplaceDefaultTeXChars(ref lastName);
				ReplaceDefaultTeXChars(ref firstName);
				ReplaceDefaultTeXChars(ref middleName);
				ReplaceDefaultTeXChars(ref prefix);
				ReplaceDefaultTeXChars(ref suffix);
			}

			// Braces keep a last name of several words as one unit. Example: "Da Silva" becomes
			// "{Da Silva}".
			lastName = FormatPersonLastName(lastName);

			if (personFormat.Sequence == PersonNameSequence.FirstnameLastname)
			{
				if (middleName == string.Empty)
				{
					// This handles a name with only a last name of several words. With LaTeX on it
					// gets one more pair of braces, and the check further down folds the doubled
					// braces back to one pair.
					if (firstName == string.Empty && lastName.IndexOf(" ") != -1)
					{
						if (suffix.Length > 0)
						{ lastName = lastName + " " + suffix; }

						if (prefix.Length > 0)
						{ lastName = lastName + " " + prefix + " " + suffix; }

						if (useLatexPackage && person.ToString() != person.LastName)
						{
							personName = string.Format("{0}{1}{2}", "{", lastName, "}");
						}
						else
						{
							personName = lastName;
						}
					}
					else if (prefix.Length > 0)
					{
						// Empty slots leave spaces behind. Example: "Anna", "van", "Dyke" with an
						// empty suffix gives "Anna van Dyke " before the trim below.
						personName = string.Format("{0} {1} {2} {3}", firstName, prefix, lastName, suffix);
					}
					else
					{
						personName = string.Format("{0} {1} {2}", firstName, lastName, suffix);
					}
				}
				else
				{
					personName = string.Format("{0} {1} {2} {3} {4}", firstName, middleName, prefix, lastName, suffix);
				}
			}
			else if (personFormat.Sequence == PersonNameSequence.LastnameFirstnameWithComma)
			{
				if (middleName == string.Empty)
				{
					if (firstName == string.Empty && lastName.IndexOf(" ") != -1)
					{
						if (suffix.Length > 0)
						{ lastName = lastName + " " + suffix; }

						if (prefix.Length > 0)
						{ lastName = lastName + " " + prefix + " " + suffix; }

						if (useLatexPackage && person.ToString() != person.LastName)
						{
							personName = string.Format("{0}{1}{2}", "{", lastName, "}");
						}
						else
						{
							personName = lastName;
						}
					}
					else if (firstName == string.Empty)
					{
						personName = lastName;
					}
					else if (suffix.Length > 0)
					{
						// Gives BibTeX's three-part form. Example: prefix "van", last "Dyke",
						// suffix "Jr", first "Anna" gives "van Dyke, Jr, Anna".
						personName = string.Format("{0}, {1}, {2}", (prefix + " " + lastName).Trim(), suffix, firstName);
					}
					else
					{
						// The Trim drops the leading space when there is no prefix. Example:
						// "Dyke, Anna".
						personName = string.Format("{0}, {1}", (prefix + " " + lastName).Trim(), firstName);
					}
				}
				else if (suffix.Length > 0)
				{
					personName = string.Format("{0}, {1}, {2} {3}", (prefix + " " + lastName).Trim(), suffix, firstName, middleName);
				}
				else
				{
					personName = string.Format("{0}, {1} {2}", (prefix + " " + lastName).Trim(), firstName, middleName);
				}
			}
			else if (personFormat.Sequence == PersonNameSequence.LastnameFirstnameWithoutComma)
			{
				if (middleName == string.Empty)
				{
					if (firstName == string.Empty && lastName.IndexOf(" ") != -1)
					{
						if (suffix.Length > 0)
						{ lastName = lastName + " " + suffix; }

						if (prefix.Length > 0)
						{ lastName = lastName + " " + prefix + " " + suffix; }

						if (useLatexPackage && person.ToString() != person.LastName)
						{
							personName = string.Format("{0}{1}{2}", "{", lastName, "}");
						}
						else
						{
							personName = lastName;
						}
					}
					else if (suffix.Length > 0)
					{
						// Order here is last, first, prefix, suffix, with no comma.
						personName = string.Format("{0} {1} {2} {3}", lastName, firstName, prefix, suffix);
					}
					else
					{
						personName = string.Format("{0} {1} {2}", lastName, firstName, prefix);
					}
				}
				else
				{
					personName = string.Format("{0} {1} {2} {3} {4}", lastName, firstName, middleName, prefix, suffix);
				}
			}

			// Trimming removes the spaces left by empty leading or trailing parts. Spaces inside
			// the name are kept.
			personName = personName.Trim();

			// When the whole name begins with "{{" and ends with "}}", every doubled brace is
			// reduced to one. Example: "{{World Bank}}" becomes "{World Bank}".
			if (Regex.IsMatch(personName, @"^\{{2}.+\}{2}$", RegexOptions.Multiline))
			{
				personName = Regex.Replace(personName.Trim(), @"\{{2}", "{");
				personName = Regex.Replace(personName.Trim(), @"\}{2}", "}");
			}

			return personName;
		}

		/// <summary>
		/// Null or empty names are returned unchanged. A name with a space is braced, so BibTeX
		/// does not split it into first and last name.
		/// </summary>
		private string FormatPersonLastName(string lastName)
		{
			if (String.IsNullOrEmpty(lastName))
				return lastName;

			if (lastName.IndexOf(" ") != -1)
				lastName = "{" + lastName + "}";
    
			return lastName;
		}

		/// <summary>
		/// Escapes first and then braces names of several words. Example: "Oxford University Press"
		/// becomes "{Oxford University Press}".
		/// </summary>
		private string FormatPublisherName(string lastName, bool useLatexPackage)
		{
			if (useLatexPackage)
			{
				lastName = TeXEncoding.GetTeXString(lastName);
			}
			else
			{
				ReplaceDefaultTeXChars(ref lastName);
			}

			if (String.IsNullOrEmpty(lastName))
				return lastName;

			if (lastName.IndexOf(" ") != -1)
				lastName = "{" + lastName + "}";

			return lastName;
		}

		/// <summary>
		/// Entries are separated by one blank line and the outer whitespace is trimmed, so an empty
		/// list returns "".
		/// </summary>
		public async Task<string> FormatReferencesAsync(IList<Reference> references, Transformer transformer)
		{
			var composer = new StringBuilder();

			foreach (var reference in references)
			{
				// Each entry is awaited before the next one starts, so the output keeps the order
				// of the list.
				composer.Append((await CreateBibTeXEntryAsync(reference, transformer)).ToString());

				composer.AppendLine();
				composer.AppendLine();
			}

			var formattedString = composer.ToString().Trim();

			return formattedString;
		}

		/// <summary>
		/// Only the collaborator list maps to a role; every other field type gives String.Empty.
		/// </summary>
		internal string GetBibLaTeXPersonRole(ImportFieldType fieldType, ReferenceType referenceType)
		{
			switch (fieldType)
			{
				case ImportFieldType.CollaboratorsFullName:
					return "collaborator";
				case ImportFieldType.AuthorsFullName:
				case ImportFieldType.EditorsFullName:
				case ImportFieldType.OthersInvolvedFullName:
				default:
					return String.Empty;
			}
		}

		/// <summary>
		/// Returns the value for a given field of a given reference.
		/// </summary>
		/// <param name="field">The field.</param>
		/// <param name="r">The reference.</param>
		/// <param name="transformer">The transformer to use for the conversion.</param>
		/// <param name="formatAsBibTeXField">if set to <c>true</c> [format as bib tex field].</param>
		/// <returns></returns>
		internal string GetReferenceValue(ImportField field, Reference r, Transformer transformer, bool formatAsBibTeXField)
		{
			ImportFieldType fieldType = field.FieldType;
			Reference reference = r;
			bool isParentReference = false;

			// Any field type except ParentReferenceID whose name contains "ParentReference" is
			// read from the parent. The type is renamed by deleting that text, so the rest of the
			// name must itself be an ImportFieldType.
			if (fieldType.ToString().IndexOf("ParentReference") != -1 && fieldType != ImportFieldType.ParentReferenceID)
			{
				if (reference.ParentReference == null)
					return String.Empty;

				reference = reference.ParentReference;
				fieldType = StringUtility.ParseEnum<ImportFieldType>(fieldType.ToString().Replace("ParentReference", String.Empty));
				isParentReference = true;
			}

			string value = String.Empty;
			int i = 0;
			var exportSetting = transformer.BibTeXExportSettings;
			bool useLaTeXPackage = exportSetting.UseLaTeXPackage;
			// UseLaTeXPackageDisabled marks link fields that stay raw.
			// UseLaTeXPackageDisabledGlobeal marks values that are already escaped or must not be
			// escaped again.
			bool UseLaTeXPackageDisabled = false;
			bool UseLaTeXPackageDisabledGlobeal = false;

			// These checks use field.FieldType, the type before any parent renaming.
			if (field.FieldType == ImportFieldType.FileLink || field.FieldType == ImportFieldType.LocationElectronic || field.FieldType == ImportFieldType.OnlineAddress)
			{
				if (UseLaTeXPackageDisabled == false)
				{
					useLaTeXPackage = false;
					UseLaTeXPackageDisabled = true;
				}
			}

			var personFormat = transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author);

			switch (fieldType)
			{
				case ImportFieldType.AuthorsFullName:

					foreach (Person s in reference.Authors)
					{
						i++;

						string member = FormatPersonName(transformer, s, useLaTeXPackage);

						// The splitter goes only between names. Example: three authors give A +
						// splitter + B + splitter + C.
						value += (i < reference.Authors.Count) ? member + personFormat.Splitter : member;
					}

					// FormatPersonName has already escaped each name, so the final escaping is
					// switched off.
					useLaTeXPackage = false;
					UseLaTeXPackageDisabledGlobeal = true;

					break;

				case ImportFieldType.Abstract:

					try
					{
						if (reference.Abstract == null)
							return String.Empty;

                        value = exportSetting.ExportTaggedFields ? reference.Abstract.TextRtf : reference.Abstract.Text;

                        if (exportSetting.ExportTaggedFields)
                        {
                            // The field is cloned so the shared ImportField keeps its type. The
                            // clone's AbstractRtf type sends the RTF down the RTF path in
                            // CreateBibTeXFieldText.
                            var localImportField = field.Clone();
                            localImportField.FieldType = ImportFieldType.AbstractRtf;
							if (formatAsBibTeXField)
								return CreateBibTeXFieldText(localImportField, value, exportSetting, useLaTeXPackage);
							else
							{
                                value = LaTeXBuilder.BuildTeXFromRtf(value, exportSetting.UseLaTeXPackage);
                            }
                        }
                    }
					catch (Exception e)
					{
						// When tagged processing fails, the plain abstract text is used instead.
						Telemetry.TrackException(e);
						value = reference.Abstract.Text;
					}

					break;

				case ImportFieldType.CitationKey:

					// Citation keys are exported only when the project setting enables them;
					// otherwise the field is left out.
					if (reference.Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled == false)
						return String.Empty;

					value = reference.CitationKey;
					break;

				case ImportFieldType.CollaboratorsFullName:

					foreach (Person member in reference.Collaborators)
					{
						i++;

						string text = FormatPersonName(transformer, member, useLaTeXPackage);

						value += (i < reference.Collaborators.Count) ? text + personFormat.Splitter : text;
					}

					useLaTeXPackage = false;
					UseLaTeXPackageDisabledGlobeal = true;

					break;

				case ImportFieldType.AccessDate:

					// Under BibLaTeX, any value that DateTime.TryParse accepts with the current
					// culture is rewritten as yyyy-MM-dd. Other values pass through unchanged.
					if (transformer.BibTeXExportSettings.UseBibLaTeXPackage)
					{
						DateTime accessDate = DateTime.MinValue;

						if (DateTime.TryParse(reference.AccessDate, out accessDate))
						{
							value = accessDate.ToString("yyyy-MM-dd");
						}
						else
						{
							value = reference.AccessDate;
						}
					}
					else
					{
                        value = reference.AccessDate;
					}

					break;
                case ImportFieldType.Date:

					if(transformer.BibTeXExportSettings.UseBibLaTeXPackage)
					{
					    DateTime date = DateTime.MinValue;

							if (DateTime.TryParse(reference.Date, out date))
							{
								value = date.ToString("yyyy-MM-dd");
							}
							else
							{
								value = reference.Date;
							}
					}
					else
					{
						value = reference.Date;
					}
                

					break;
                 case ImportFieldType.Date2:

					if(transformer.BibTeXExportSettings.UseBibLaTeXPackage)
					{
					    DateTime date = DateTime.MinValue;

						if (DateTime.TryParse(reference.Date2, out date))
						{
							value = date.ToString("yyyy-MM-dd");
						}
						else
						{
							value = reference.Date2;
						}
					}
					else
					{
						value = reference.Date2;
					}


					break;
				case ImportFieldType.Edition:

					if (String.IsNullOrEmpty(reference.EditionNumberResolved) == false)
					{
						value = reference.Edition;
                    }
					else
					{
						value = reference.Edition;
					}

					break;

				case ImportFieldType.EditorsFullName:

					foreach (Person s in reference.Editors)
					{
						i++;

						string text = FormatPersonName(transformer, s, useLaTeXPackage);

						value += (i < reference.Editors.Count) ? text + personFormat.Splitter : text;
					}

					useLaTeXPackage = false;
					UseLaTeXPackageDisabledGlobeal = true;

					break;

				case ImportFieldType.FileLink:
					
					// Builds name:path:extension triples joined by ';'. Only file URIs are used,
					// and a file that cannot be read is logged and skipped.
					StringBuilder fileLinks = new StringBuilder();

					foreach (Location q in reference.Locations)
					{
						if (q.LocationType == LocationType.ElectronicAddress)
						{
							Uri uri = q.Address.Resolve();

							if (uri != null && uri.IsFile)
							{
								try
								{
									System.IO.FileInfo fInfo = UriUtility.GetFileInfo(uri);
									string extension = fInfo.Extension;
									string file = fInfo.FullName;
									string name = fInfo.Name;

									if (!String.IsNullOrEmpty(extension))
									{
										name = name.Replace(extension, String.Empty);
										extension = extension.Replace(".", String.Empty);
									}

									// Backslashes are doubled and colons escaped, so the two
									// colons between the parts stay unambiguous. Example:
									// C:\docs\a.pdf becomes "a:C\:\\docs\\a.pdf:pdf".
									file = file.Replace(@"\", @"\\");
									file = file.Replace(":", @"\:");

									string link = String.Format("{0}:{1}:{2}", name, file, extension);

									if (fileLinks.Length > 0)
										fileLinks.Append(";" + link);
									else
										fileLinks.Append(link);
								}
								catch (Exception ex)
								{
									Telemetry.TrackTrace("Excpected URI error in BibTeXHelper (?)", SeverityLevel.Warning, ("Error message", ex.Message));
								}
							}
						}
					}

					value = fileLinks.ToString();
					break;

				case ImportFieldType.LocationElectronic:

					StringBuilder locationElectronic = new StringBuilder();

					foreach (Location q in reference.Locations)
					{
						if (q.LocationType == LocationType.ElectronicAddress)
						{
							Uri uri = q.Address.Resolve();

							if (uri != null && uri.IsFile)
							{
								try
								{
									System.IO.FileInfo fInfo = UriUtility.GetFileInfo(uri);
									string extension = fInfo.Extension;
									string file = fInfo.FullName;
									string name = fInfo.Name;

									if (!String.IsNullOrEmpty(extension))
									{
										name = name.Replace(extension, String.Empty);
										extension = extension.Replace(".", String.Empty);
									}

									file = file.Replace(@"\", @"\\");
									file = file.Replace(":", @"\:");

									string link = String.Format("{0}:{1}:{2}", name, file, extension);

									if (locationElectronic.Length > 0)
										locationElectronic.Append(";" + link);
									else
										locationElectronic.Append(link);
								}
								catch (Exception ex)
								{
									Telemetry.TrackTrace("Excpected URI error in BibTeXHelper (?)", SeverityLevel.Warning, ("Error message", ex.Message));
								}
							}
						}
					}

					value = locationElectronic.ToString();
					break;

				case ImportFieldType.LocationLibrary:

					StringBuilder locationLibrary = new StringBuilder();

					foreach (Location q in reference.Locations)
					{
						if (q.LocationType == LocationType.Library)
						{
							// The forms are "Name (CallNumber);", "(CallNumber);" or "Name;". A
							// library with an empty name and a call number matches none of them
							// and is skipped.
							if (q.Library != null && !String.IsNullOrEmpty(q.Library.Name) && !String.IsNullOrEmpty(q.CallNumber))
								locationLibrary.AppendFormat("{0} ({1});", q.Library.Name, q.CallNumber);
							else if (q.Library == null && !String.IsNullOrEmpty(q.CallNumber))
								locationLibrary.AppendFormat("({0});", q.CallNumber);
							else if (q.Library != null && !String.IsNullOrEmpty(q.Library.Name) && String.IsNullOrEmpty(q.CallNumber))
								locationLibrary.AppendFormat("{0};", q.Library.Name);
						}
					}

					// Only the trailing separators are removed, so the items stay separated by ';'
					// without spaces.
					value = locationLibrary.ToString().TrimEnd(';');
					break;

				case ImportFieldType.Organizations:

					foreach (Person member in reference.Organizations)
					{
						i++;

						string text = FormatPersonName(transformer, member, useLaTeXPackage);

						value += (i < reference.Organizations.Count) ? text + personFormat.Splitter : text;
					}

					useLaTeXPackage = false;
					UseLaTeXPackageDisabledGlobeal = true;

					break;

				case ImportFieldType.PeriodicalName:

					if (reference.Periodical == null)
						break;

					value = reference.Periodical.Name;
					break;

				case ImportFieldType.PeriodicalStandardAbbreviation:

					if (reference.Periodical == null)
						break;

					value = reference.Periodical.StandardAbbreviation;
					break;

				case ImportFieldType.PeriodicalUserAbbreviation1:

					if (reference.Periodical == null)
						break;
					value = reference.Periodical.UserAbbreviation1;
					break;

				case ImportFieldType.PeriodicalUserAbbreviation2:

					if (reference.Periodical == null)
						break;

					value = reference.Periodical.UserAbbreviation2;
					break;

				case ImportFieldType.PeriodicalIssn:

					if (reference.Periodical == null)
						break;

					value = reference.Periodical.Issn;
					break;

				case ImportFieldType.PeriodicalEIssn:

					if (reference.Periodical == null)
						break;

					value = reference.Periodical.Eissn;
					break;

				case ImportFieldType.Keywords:

					foreach (Keyword s in reference.Keywords)
					{
						i++;

						value += (i < reference.Keywords.Count) ? s.FullName + transformer.FieldEditing.KeywordSplitter : s.FullName;
					}

					break;

				case ImportFieldType.OthersInvolvedFullName:

					foreach (Person member in reference.OthersInvolved)
					{
						i++;

						string text = FormatPersonName(transformer, member, useLaTeXPackage);

						value += (i < reference.OthersInvolved.Count) ? text + personFormat.Splitter : text;
					}

					useLaTeXPackage = false;
					UseLaTeXPackageDisabledGlobeal = true;

					break;


				case ImportFieldType.PageRange:

					PageRange range = reference.PageRange;
					value = range.ToString();

					break;

				case ImportFieldType.ParentReferenceID:

					if (reference.ParentReference == null)
						break;

					value = reference.ParentReference.BibTeXKey;

					break;

				case ImportFieldType.PlaceOfPublication:
					if (String.IsNullOrEmpty(reference.PlaceOfPublication) == false)
					{
						// A semicolon and any spaces after it become BibTeX's " and ". Example:
						// "Berlin; New York" becomes "Berlin and New York".
						value = Regex.Replace(reference.PlaceOfPublication, ";\\s*", " and ");
					}
					break;

				case ImportFieldType.Publishers:

					// For lectures the publisher field carries the Edition value instead of the
					// publishers.
					if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Lecture)
					{
						value = reference.Edition;
						break;
					}
						
					string concat = " and ";

					foreach (Publisher p in reference.Publishers)
					{
						i++;

						// Each publisher is escaped and braced on its own, so the joined list is
						// not escaped again.
						string text = FormatPublisherName(p.FullName, useLaTeXPackage);
						value += (i < reference.Publishers.Count) ? text + concat : text;
					}

					UseLaTeXPackageDisabledGlobeal = true;
					useLaTeXPackage = false;

					break;

				case ImportFieldType.PrivateCollection:

					StringBuilder privateCollection = new StringBuilder();

					foreach (Location q in reference.Locations)
					{
						if (q.LocationType == LocationType.PrivateCollection)
						{
							// The forms are "Address/CallNumber", "Address" or "CallNumber", and
							// the trailing ';' is trimmed afterwards.
							if (!String.IsNullOrEmpty(q.Address) && !String.IsNullOrEmpty(q.CallNumber))
								privateCollection.AppendFormat("{0}/{1};", q.Address, q.CallNumber);
							else if (!String.IsNullOrEmpty(q.Address))
								privateCollection.AppendFormat("{0};", q.Address);
							else if (!String.IsNullOrEmpty(q.CallNumber))
								privateCollection.AppendFormat("{0};", q.CallNumber);
						}
					}

					value = privateCollection.ToString().TrimEnd(';');
					break;

				case ImportFieldType.SeriesTitle:

					if (reference.SeriesTitle == null)
						break;

					value = reference.SeriesTitle.Name;
					break;

				case ImportFieldType.TranslatorsFullName:

					foreach (Person member in reference.Translators)
					{
						i++;

						string text = FormatPersonName(transformer, member, useLaTeXPackage);

						value += (i < reference.Translators.Count) ? text + personFormat.Splitter : text;
					}

					useLaTeXPackage = false;
					UseLaTeXPackageDisabledGlobeal = true;

					break;

				case ImportFieldType.Title:

					StringBuilder titleField = new StringBuilder();

					// With tagged export the tagged variants are used, so the later escaping has
					// to leave their tags intact.
					string title = exportSetting.ExportTaggedFields ? reference.TitleTagged : reference.Title;
					string subtitle = exportSetting.ExportTaggedFields ? reference.SubtitleTagged : reference.Subtitle;
					string titleSupplement = exportSetting.ExportTaggedFields ? reference.TitleSupplementTagged : reference.TitleSupplement;

					title = title.Trim();
					subtitle = subtitle.Trim();
					titleSupplement = titleSupplement.Trim();


					titleField.Append(title);

					// Child and parent references follow separate merge settings.
					bool addShortTitle = exportSetting.MergeTitleFieldsShortTitle;

					if (isParentReference)
					{
						addShortTitle = exportSetting.MergeTitleFieldsParentReference;
					}

					// Example with separator ":": title "Data" and subtitle "Results" give "Data:
					// Results". Title "Why?" ends in punctuation, so only a space is added and the
					// result is "Why? Results".
					if (addShortTitle && !String.IsNullOrEmpty(subtitle))
					{
						// Issues with a title ending with a punctuation mark, like '2017!', '2017?' or '2017.' and the shortTitle field

						if (titleField.Length > 0 && IsPunctuation(titleField[titleField.Length - 1]))
							titleField.Append(" ");
						else
						{
							// Title, sub-title and title supplement are not connected with spaces when merging the three into one field

							// If MergeTitleFieldsShortTitleSeperator ends with " " no need to add another space.
							if (exportSetting.MergeTitleFieldsShortTitleSeperator.EndsWith(" "))
								titleField.Append(exportSetting.MergeTitleFieldsShortTitleSeperator);
							else
							{
								titleField.Append(exportSetting.MergeTitleFieldsShortTitleSeperator); // Add seperator first to avoid a space at the end.
								titleField.Append(" ");
							}
						}

						titleField.Append(subtitle);
					}

					// The supplement is merged only when it is non-empty and the reference type is
					// not one of the seven types listed.
					if (exportSetting.MergeTitleFieldsTitleSupplement && reference.TitleSupplement.Length > 0 &&
						reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.File &&
						reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.CourtDecision &&
						reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ArchiveMaterial &&
						reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Standard &&
						reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.StatuteOrRegulation &&
						reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Patent &&
                        reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Thesis)
					{
						// Issues with a title ending with a punctuation mark, like '2017!', '2017?' or '2017.' and the shortTitle field
						if (titleField.Length > 0 && IsPunctuation(titleField[titleField.Length - 1]))
							titleField.Append(" ");
						else
						{
							// Title, sub-title and title supplement are not connected with spaces when merging the three into one field

							// If MergeTitleFieldsTitleSupplementSeperator ends with " " no need to add another space.
							if (exportSetting.MergeTitleFieldsTitleSupplementSeperator.EndsWith(" "))
								titleField.Append(exportSetting.MergeTitleFieldsTitleSupplementSeperator);
							else
							{
								titleField.Append(exportSetting.MergeTitleFieldsTitleSupplementSeperator); // Add seperator first to avoid a space at the end.
								titleField.Append(" ");
							}
						}

						titleField.Append(titleSupplement);
					}

					value = titleField.ToString();
					break;

				case ImportFieldType.Subtitle:
					value = exportSetting.ExportTaggedFields ? reference.SubtitleTagged : reference.Subtitle;
					break;

				case ImportFieldType.SpecificField2:

					if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Patent)
					{
						// For patents this field holds names separated by semicolons. Each name is
						// parsed into a person and formatted like an author. Names that do not
						// parse add nothing.
						var names = reference.SpecificField2.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

						foreach (var name in names)
						{
							var person = Person.Parse(name, reference.Project);

							if (person != null)
							{
								i++;
								string text = FormatPersonName(transformer, person, useLaTeXPackage);
								value += (i < names.Length) ? text + personFormat.Splitter : text;
							}
						}
						useLaTeXPackage = false;
						UseLaTeXPackageDisabledGlobeal = true;
					}
					else
					{
						value = reference.SpecificField2;
					}

					break;

				case ImportFieldType.TitleSupplement:
					value = exportSetting.ExportTaggedFields ? reference.TitleSupplementTagged : reference.TitleSupplement;
					break;

				case ImportFieldType.Volume:
					value = reference.Volume;
					break;

				case ImportFieldType.Year:

					// The stored year is preferred, and the resolved year is used only when it is
					// empty.
					string yearResolved = (!String.IsNullOrEmpty(reference.Year)) ? reference.Year : reference.YearResolved;

					if (exportSetting.YearTwoDigits)
					{
						DateTime yearDate;
						
						// Example: "2017" gives "17". This value is returned before any escaping
						// or field formatting.
						if(DateTimeInformation.TryParse(yearResolved, out yearDate))
						{
							var twoDigitYear = yearDate.Year.ToString();

							if (twoDigitYear.Length > 2)
								twoDigitYear = twoDigitYear.Substring(twoDigitYear.Length - 2, 2);
							return twoDigitYear;
						}
					}
					
					//Used for both BBL and GTK output. ID of BBL output template is AF1377FB-E271-1236-9654-1020DE3878D7.
					if (transformer.Id.ToString().ToUpper() == "AF1377FB-E271-1236-9654-1020DE3878D7")
					{
						// Example: "[2017]" becomes "(2017)".
						yearResolved = yearResolved.Replace("[", "(");
						yearResolved = yearResolved.Replace("]", ")");
					}
					value = yearResolved;
					break;
				// CreatedBy and ModifiedBy stay empty, so they return null below.
				case ImportFieldType.CreatedBy:
					break;
				case ImportFieldType.ModifiedBy:
					break;
				default:
					// Any other type is looked up as the ReferencePropertyId with the same name,
					// and its value is turned into a string.
					ReferencePropertyId propertyId = StringUtility.ParseEnum<ReferencePropertyId>(fieldType.ToString());
					value = reference.GetValue(propertyId).ToString();

					break;
			}

			// Empty place is shown as {},
			if (String.IsNullOrEmpty(value))
				return null;

			// Under BibLaTeX, URLs and DOIs skip the default replacements.
			if (exportSetting.UseBibLaTeXPackage)
			{
				if (field.FieldType == ImportFieldType.OnlineAddress || field.FieldType == ImportFieldType.Doi)
				{
					UseLaTeXPackageDisabledGlobeal = true;
				}
			}

			// The default replacements run only when the value is neither TeX-encoded later nor
			// marked as raw or already escaped.
			if (useLaTeXPackage == false && UseLaTeXPackageDisabled == false && UseLaTeXPackageDisabledGlobeal == false)
			{
				ReplaceDefaultTeXChars(ref value);
			}

			// The brace markers turn into real braces only after the replacements above.
			// CheckEntry in CreateBibTeXFieldText keeps them when they form matched pairs.
			value = value.Replace("CitaviTeXProtectBracesSTART", "{");
			value = value.Replace("CitaviTeXProtectBracesEND", "}");

			// When a field line is requested, the value goes to CreateBibTeXFieldText, which does
			// the TeX encoding.
			if (formatAsBibTeXField)
				return CreateBibTeXFieldText(field, value, exportSetting, useLaTeXPackage);

			//Added support for TagsTextFormat.LaTeX
			else if (field.FieldType == ImportFieldType.Title || field.FieldType == ImportFieldType.Subtitle || field.FieldType == ImportFieldType.TitleSupplement)
			{
				// Tagged title parts that are not formatted as a field are converted with
				// LaTeXBuilder instead of TeXEncoding.
				if (exportSetting.ExportTaggedFields == true)
				{
					return LaTeXBuilder.BuildTeXFromTaggedText(value, useLaTeXPackage);
				}
			}

			// This is the only full TeX encoding on the plain-value path, and it runs when no
			// branch above switched the package off.
			if (useLaTeXPackage)
			{
				return TeXEncoding.GetTeXString(value);
			}

			return value;
		}

		/// <summary>
		/// Collects attachment and file links as name:Attachments/file:contentType triples joined
		/// by ';'. It always returns a formatted field line, which is "{}" when no link could be
		/// read.
		/// </summary>
		internal async Task<string> GetFileLinks(ImportField field, Reference reference, Transformer transformer, bool formatAsBibTeXField)
		{
            var exportSettings = transformer.BibTeXExportSettings;
            var useLaTeXPackage = exportSettings.UseLaTeXPackage;

            StringBuilder fileLinks = new StringBuilder();

			foreach (Location q in reference.Locations)
			{
				if (q.Address != null)
				{
					if (q.Address.LinkedResourceType == LinkedResourceType.AttachmentFile ||
						q.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri ||
						q.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri ||
						q.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote)
					{
						try
						{
							// The attributes must be fetched first, because the file name and
							// content type come from Properties.
							await q.Address.FetchAttributesAsync(System.Threading.CancellationToken.None);
							// A percent-encoded file name is decoded before it is used as both the
							// name and the path.
							string decodedAttachmentFileName = System.Net.WebUtility.UrlDecode(q.Address.Properties.FileName);

							string name = System.IO.Path.GetFileNameWithoutExtension(decodedAttachmentFileName);
							string file = @"Attachments/" + decodedAttachmentFileName;
							string extension = q.Address.Properties.ContentType;

							string link = String.Format("{0}:{1}:{2}", name, file, extension);

							if (fileLinks.Length > 0)
								fileLinks.Append(";" + link);
							else
								fileLinks.Append(link);
						}
						catch (Exception ex)
						{
							// A failing location is logged and skipped, and the remaining
							// locations are still processed.
							Telemetry.TrackTrace("Excpected URI error in BibTeXHelper (?)", SeverityLevel.Warning, ("Error message", ex.Message));
						}
					}
				}
			}
            return CreateBibTeXFieldText(field, fileLinks.ToString(), exportSettings, useLaTeXPackage, encodeAsTeX: true);
        }

        /// <summary>
        /// Only these six marks count. A title ending in one of them is joined to the next part
        /// with a single space instead of the separator.
        /// </summary>
        private bool IsPunctuation(char c)
		{
			switch (c)
			{
				case '!':
				case ',':
				case '.':
				case ':':
				case ';':
				case '?':
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Parent checks come first and are tried in order, so an edited-book parent wins unless
		/// the child is a statute or regulation. A contribution without a matching parent falls
		/// back to ContributionInBookEdited.
		/// </summary>
		internal ImportReferenceType ParseReferenceType(Reference reference)
		{
			if (reference.ParentReference != null && reference.ParentReference.ReferenceType.ReferenceTypeId == ReferenceTypeId.BookEdited && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.StatuteOrRegulation)
			{
				return ImportReferenceType.ContributionInBookEdited;
			}

			else if (reference.ParentReference != null && reference.ParentReference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ConferenceProceedings)
			{
				return ImportReferenceType.ContributionInConferenceProceedings;
			}

			else if (reference.ParentReference != null && reference.ParentReference.ReferenceType.ReferenceTypeId == ReferenceTypeId.CollectedWorks)
			{
				return ImportReferenceType.ContributionInCollectedWorks;
			}

			else if (reference.ParentReference != null && reference.ParentReference.ReferenceType.ReferenceTypeId == ReferenceTypeId.SpecialIssue)
			{
				return ImportReferenceType.ContributionInSpecialIssue;
			}
			else if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Contribution)
			{
				return ImportReferenceType.ContributionInBookEdited;
			}
			else
			{
				// Enum.Parse throws an ArgumentException when no ImportReferenceType has the same
				// name as the reference type.
				return (ImportReferenceType)Enum.Parse(typeof(ImportReferenceType), reference.ReferenceType.ReferenceTypeId.ToString());
			}
		}

		/// <summary>
		/// Replaces Unicode characters with default TeX equivalents.
		/// </summary>
		private void ReplaceDefaultTeXChars(ref string teXString)
		{
			// Double quotes are replaced only in text without tags, so tagged text keeps its
			// quotes.
			if (!TaggedTextUtility.HasTags(teXString))
				teXString = Regex.Replace(teXString, "\"", "{\\textquotedbl}");

			// The order matters. These replacements add backslashes and braces but none of the
			// characters handled after them. "~" is escaped before non-breaking spaces become "~",
			// so that tilde stays a real LaTeX tie.
			teXString = teXString.Replace("^", "{\\^{}}");
			teXString = teXString.Replace("%", "{\\%}");
			teXString = teXString.Replace("$", "{\\$}");
			teXString = teXString.Replace("&", "{\\&}");
			teXString = teXString.Replace("_", "{\\_}");
			teXString = teXString.Replace("#", "{\\#}");
			teXString = teXString.Replace("~", "{\\~{}}");
			teXString = teXString.Replace('\u2011'.ToString(), "{\\hbox{-}}");
			teXString = teXString.Replace('\u00A0'.ToString(), "~"); //Non-breakable spaces result in errors in LaTeX
			// This runs after "$" has been escaped, so the dollar signs it adds stay as math
			// delimiters.
			teXString = teXString.Replace(" \\ ", " $\\backslash$ ");
		}

		#endregion Methods

		#region Properties

		private LaTeXBuilder _laTeXBuilder;
		/// <summary>
		/// The builder is created on first access and reused for the life of this helper.
		/// </summary>
		private LaTeXBuilder LaTeXBuilder
		{
			get
			{
				if (_laTeXBuilder == null)
				{
					_laTeXBuilder = new LaTeXBuilder();
				}

				return _laTeXBuilder;
			}
		}

		#endregion Properties

		#region Static

		/// <summary>
		/// Lazy&lt;T&gt; with its default mode creates one TeXEncoding the first time any instance
		/// uses it.
		/// </summary>
		private static Lazy<TeXEncoding> _texEncoding = new Lazy<TeXEncoding>(() => { return new TeXEncoding(); });

		internal static TeXEncoding TeXEncoding { get { return _texEncoding.Value; } }

        #endregion Static
    }
}
