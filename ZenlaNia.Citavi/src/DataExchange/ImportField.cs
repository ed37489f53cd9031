/*
 * Describes one field mapping used to import bibliographic records. A field pairs a tag, which is
 * a regex fragment that finds the field in raw text, with optional start, end and required
 * patterns, a list of substitutions and a target field type. Fields are read from and written back
 * to XML attributes. Import code calls IsFieldMatch or IsTagMatch to choose a field for a line,
 * then Match to strip the tag, extract the value and pass it through CleanUp. Several properties
 * compute a classification or regex on first use and cache it, so the cached result reflects the
 * field's state at that moment; the Validate methods can redirect a value to a different field
 * type.
 */
using ZenlaNia.ApplicationInsights;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// One import rule: where a value sits in a source record, how it is cut out and cleaned, and
	/// which field type it fills.
	/// </summary>
	public class ImportField
	{
		/// <summary>
		/// Every other setting keeps its initializer: empty patterns, no tag addition and an empty
		/// tag.
		/// </summary>
		public ImportField(ImportFieldType importFieldType) => _fieldType = importFieldType;
		/// <summary>
		/// The tag is stored as given, without the escaping the XML constructor applies, so here it
		/// is used as a regex fragment.
		/// </summary>
		public ImportField(ImportFieldType importFieldType, string tag, string tagAddition)
		{
			_fieldType = importFieldType;
			_tag = tag;
			_tagAddition = tagAddition;
		}
		/// <summary>
		/// Reads every attribute of the reader's current element in document order and ignores
		/// unknown names. Order matters: "referenceType" forces the field type to ReferenceType, so
		/// a "fieldType" attribute that comes later overrides it.
		/// </summary>
		internal ImportField(System.Xml.XmlReader reader)
		{
			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "titleCase":
						_titleCase = Convert.ToBoolean(reader.Value);
						break;
					case "tag":
						_tag = reader.Value;
						// A tag with no backslash is treated as literal text, and the listed regex
						// characters are escaped, e.g. "245(a)" becomes "245\(a\)". A tag that
						// already contains a backslash is kept as a regex, so a tag written by
						// Save is read back unchanged.
						if(_tag.IndexOf("\\") == -1)
						{
							_tag = _tag.Replace("(", "\\(");
							_tag = _tag.Replace(")", "\\)");
							_tag = _tag.Replace("[", "\\[");
							_tag = _tag.Replace("]", "\\]");
							_tag = _tag.Replace("{", "\\{");
							_tag = _tag.Replace("}", "\\}");
							_tag = _tag.Replace("$", "\\$");
							_tag = _tag.Replace("^", "\\^");
							_tag = _tag.Replace("?", "\\?");
							_tag = _tag.Replace(".", "\\.");
							_tag = _tag.Replace("+", "\\+");
						}
						break;
					case "tagAddition":
						_tagAddition = reader.Value;
						break;
					case "startPattern":
						_startPattern = reader.Value;
						break;
					case "fi":
						FirstIndicator = reader.Value;
						break;
					case "endPattern":
						_endPattern = reader.Value;
						break;
					case "fieldType":
					case "type":
						string value = reader.Value;
						// The spelling "LocationElectionic" is rewritten before parsing, so stored
						// settings with that spelling still map to LocationElectronic.
						if(value.IndexOf("LocationElectionic") != -1) value = value.Replace("LocationElectionic", "LocationElectronic");
						// Parsing ignores case; an unknown name gives None instead of throwing.
						if(!Enum.TryParse(value, true, out _fieldType)) _fieldType = ImportFieldType.None;
						break;
					case "requiredPattern":
						_requiredPattern = reader.Value;
						break;
					case "referenceType":
						// "Contribution" maps to ContributionInBookEdited. Other values must match
						// a defined enum name exactly, because Enum.IsDefined is case-sensitive;
						// any other value gives None.
						if(reader.Value == "Contribution") _referenceTypeId = ImportReferenceType.ContributionInBookEdited;
						else _referenceTypeId = Enum.IsDefined(typeof(ImportReferenceType), reader.Value) ? reader.Value.ParseEnum<ImportReferenceType>() : ImportReferenceType.None;
						_fieldType = ImportFieldType.ReferenceType;
						break;
					case "personRoleTag":
						_personRoleTag = reader.Value;
						// "4" is widened to the pattern "(4|e)", so GetPersonRole accepts a role
						// under either subfield code; USMARCAuthors uses the same pattern.
						if(_personRoleTag == "4") _personRoleTag = "(4|e)";
						break;
					case "si":
						SecondIndicator = reader.Value;
						break;
				}
			}
		}
		/// <summary>
		/// Lazily filled caches: null means not yet computed. Each is set from FieldType on the
		/// first read of its property and then kept.
		/// </summary>
		private bool? _allowEmptyValue;
		private bool? _isIsbnField;
		private bool? _isIssnField;
		private bool? _isOrgaField;
		private bool? _isPersonField;
		private bool? _isRtfField;
		private bool? _isLocationElectronicField;
		private bool? _tagStartsWithWhitespace;

		/// <summary>
		/// The start and end patterns are regex fragments that MatchRgx joins around a lazy VALUE
		/// group.
		/// </summary>
		private string _endPattern = string.Empty;
		private ImportFieldType _fieldType = ImportFieldType.None;
		private string _personRoleTag;
		private string _requiredPattern = string.Empty;
		private string _startPattern = string.Empty;
		/// <summary>
		/// Applied in insertion order by CleanUp before any other cleanup step.
		/// </summary>
		private List<Substitution> _substitutions = new List<Substitution>();
		private string _tag = string.Empty;
		private string _tagAddition = string.Empty;
		private bool _titleCase;
		/// <summary>
		/// The compiled tag and value regexes are built on first use and kept; nothing in this
		/// class sets them back to null.
		/// </summary>
		private Regex _tag1Rgx;
		private Regex _tag2Rgx;
		private Regex _matchRgx;
		/// <summary>
		/// Tag plus an alternative spelling, joined with "|". An empty value means it must be
		/// recomputed from _tag.
		/// </summary>
		private string _workingTag = string.Empty;
		private ImportReferenceType _referenceTypeId = ImportReferenceType.None;
		public string EndPattern
		{
			get => _endPattern;
			set
			{
				// Assigning the same value returns early; otherwise the value is stored.
				if(value == _endPattern) return;
				_endPattern = value;
			}
		}
		public ImportFieldType FieldType
		{
			get => _fieldType;
			set
			{
				if(value == _fieldType) return;
				_fieldType = value;
			}
		}
		/// <summary>
		/// When set, it is appended to the tag regex after two spaces and followed by
		/// SecondIndicator; see TagMatch1.
		/// </summary>
		public string FirstIndicator { get; set; }
		public bool IsIssnField
		{
			get
			{
				// Computed once from FieldType and cached in _isIssnField.
				if(_isIssnField != null) return _isIssnField.Value;
				switch(FieldType)
				{
					case ImportFieldType.PeriodicalIssn:
					case ImportFieldType.ParentReferencePeriodicalIssn:
						_isIssnField = true;
						break;
					default:
						_isIssnField = false;
						break;
				}
				return _isIssnField.Value;
			}
		}
		public bool IsIsbnField
		{
			get
			{
				// Computed once from FieldType and cached in _isIsbnField.
				if(_isIsbnField != null) return _isIsbnField.Value;
				switch(FieldType)
				{
					case ImportFieldType.Isbn:
					case ImportFieldType.ParentReferenceIsbn:
						_isIsbnField = true;
						break;
					default:
						_isIsbnField = false;
						break;
				}
				return _isIsbnField.Value;
			}
		}
		/// <summary>
		/// Nullable only because of its cache. The getter sets the cache before returning, so
		/// callers get true or false, never null.
		/// </summary>
		public bool? IsPersonField
		{
			get
			{
				if(_isPersonField == null)
				{
					switch(FieldType)
					{
						case ImportFieldType.AuthorsFirstName:
						case ImportFieldType.AuthorsFullName:
						case ImportFieldType.AuthorsLastName:
						case ImportFieldType.AuthorsMiddleName:
						case ImportFieldType.AuthorsNotes:
						case ImportFieldType.AuthorsPrefix:
						case ImportFieldType.AuthorsSuffix:
						case ImportFieldType.AuthorsTitle:
						case ImportFieldType.CollaboratorsFirstName:
						case ImportFieldType.CollaboratorsFullName:
						case ImportFieldType.CollaboratorsLastName:
						case ImportFieldType.CollaboratorsMiddleName:
						case ImportFieldType.CollaboratorsNotes:
						case ImportFieldType.CollaboratorsPrefix:
						case ImportFieldType.CollaboratorsSuffix:
						case ImportFieldType.CollaboratorsTitle:
						case ImportFieldType.EditorsFirstName:
						case ImportFieldType.EditorsFullName:
						case ImportFieldType.EditorsLastName:
						case ImportFieldType.EditorsMiddleName:
						case ImportFieldType.EditorsNotes:
						case ImportFieldType.EditorsPrefix:
						case ImportFieldType.EditorsSuffix:
						case ImportFieldType.EditorsTitle:
						case ImportFieldType.OthersInvolvedFirstName:
						case ImportFieldType.OthersInvolvedFullName:
						case ImportFieldType.OthersInvolvedLastName:
						case ImportFieldType.OthersInvolvedMiddleName:
						case ImportFieldType.OthersInvolvedNotes:
						case ImportFieldType.OthersInvolvedPrefix:
						case ImportFieldType.OthersInvolvedSuffix:
						case ImportFieldType.OthersInvolvedTitle:
						case ImportFieldType.ParentReferenceAuthorsFirstName:
						case ImportFieldType.ParentReferenceAuthorsFullName:
						case ImportFieldType.ParentReferenceAuthorsLastName:
						case ImportFieldType.ParentReferenceAuthorsMiddleName:
						case ImportFieldType.ParentReferenceAuthorsNotes:
						case ImportFieldType.ParentReferenceAuthorsPrefix:
						case ImportFieldType.ParentReferenceAuthorsSuffix:
						case ImportFieldType.ParentReferenceAuthorsTitle:
						case ImportFieldType.ParentReferenceCollaboratorsFirstName:
						case ImportFieldType.ParentReferenceCollaboratorsFullName:
						case ImportFieldType.ParentReferenceCollaboratorsLastName:
						case ImportFieldType.ParentReferenceCollaboratorsMiddleName:
						case ImportFieldType.ParentReferenceCollaboratorsNotes:
						case ImportFieldType.ParentReferenceCollaboratorsPrefix:
						case ImportFieldType.ParentReferenceCollaboratorsSuffix:
						case ImportFieldType.ParentReferenceCollaboratorsTitle:
						case ImportFieldType.ParentReferenceEditorsFirstName:
						case ImportFieldType.ParentReferenceEditorsFullName:
						case ImportFieldType.ParentReferenceEditorsLastName:
						case ImportFieldType.ParentReferenceEditorsMiddleName:
						case ImportFieldType.ParentReferenceEditorsNotes:
						case ImportFieldType.ParentReferenceEditorsPrefix:
						case ImportFieldType.ParentReferenceEditorsSuffix:
						case ImportFieldType.ParentReferenceEditorsTitle:
						case ImportFieldType.ParentReferenceOthersInvolvedFirstName:
						case ImportFieldType.ParentReferenceOthersInvolvedFullName:
						case ImportFieldType.ParentReferenceOthersInvolvedLastName:
						case ImportFieldType.ParentReferenceOthersInvolvedMiddleName:
						case ImportFieldType.ParentReferenceOthersInvolvedNotes:
						case ImportFieldType.ParentReferenceOthersInvolvedPrefix:
						case ImportFieldType.ParentReferenceOthersInvolvedSuffix:
						case ImportFieldType.ParentReferenceOthersInvolvedTitle:
						case ImportFieldType.TranslatorsFirstName:
						case ImportFieldType.TranslatorsFullName:
						case ImportFieldType.TranslatorsLastName:
						case ImportFieldType.TranslatorsMiddleName:
						case ImportFieldType.TranslatorsNotes:
						case ImportFieldType.TranslatorsPrefix:
						case ImportFieldType.TranslatorsSuffix:
						case ImportFieldType.TranslatorsTitle:
						case ImportFieldType.CollaboratorsAbbreviation:
						case ImportFieldType.EditorsAbbreviation:
						case ImportFieldType.OthersInvolvedAbbreviation:
						case ImportFieldType.ParentReferenceAuthorsAbbreviation:
						case ImportFieldType.ParentReferenceCollaboratorsAbbreviation:
						case ImportFieldType.ParentReferenceEditorsAbbreviation:
						case ImportFieldType.ParentReferenceOthersInvolvedAbbreviation:
						case ImportFieldType.TranslatorsAbbreviation:
						case ImportFieldType.ParentReferenceTranslatorsAbbreviation:
						// Covers every role's Abbreviation type, including
						// ParentReferenceTranslatorsAbbreviation.
						case ImportFieldType.AuthorsAbbreviation:
							_isPersonField = true;
							break;
						case ImportFieldType.ParentReferenceTranslatorsFirstName:
						case ImportFieldType.ParentReferenceTranslatorsFullName:
						case ImportFieldType.ParentReferenceTranslatorsLastName:
						case ImportFieldType.ParentReferenceTranslatorsMiddleName:
						case ImportFieldType.ParentReferenceTranslatorsNotes:
						case ImportFieldType.ParentReferenceTranslatorsPrefix:
						case ImportFieldType.ParentReferenceTranslatorsSuffix:
						case ImportFieldType.ParentReferenceTranslatorsTitle:
							_isPersonField = true;
							break;
						default:
							_isPersonField = false;
							break;
					}
				}
				return _isPersonField;
			}
		}
		public bool IsOrganizationField
		{
			get
			{
				// Only the two Organizations types count; the result is cached on first read.
				if(_isOrgaField == null) _isOrgaField = FieldType == ImportFieldType.Organizations || FieldType == ImportFieldType.ParentReferenceOrganizations;
				return _isOrgaField.Value;
			}
		}
		private bool IsRtfField
		{
			get
			{
				// True for any field type whose enum name contains "Rtf", e.g. AbstractRtf or
				// TableOfContentsRtf. CleanUp uses it to skip HTML entity decoding.
				if(_isRtfField == null) _isRtfField = FieldType.ToString().IndexOf("Rtf") != -1;
				return _isRtfField.Value;
			}
		}
		internal bool IsTitleField
		{
			get
			{
				switch(FieldType)
				{
					case ImportFieldType.ParentReferenceSeriesTitle:
					case ImportFieldType.ParentReferenceSubtitle:
					case ImportFieldType.ParentReferenceTitle:
					case ImportFieldType.ParentReferenceTitleInOtherLanguages:
					case ImportFieldType.ParentReferenceTitleSupplement:
					case ImportFieldType.ParentReferenceTranslatedTitle:
					case ImportFieldType.ParentReferenceUniformTitle:
					case ImportFieldType.SeriesTitle:
					case ImportFieldType.Subtitle:
					case ImportFieldType.Title:
					case ImportFieldType.TitleInOtherLanguages:
					case ImportFieldType.TitleSupplement:
					case ImportFieldType.TranslatedTitle:
					case ImportFieldType.UniformTitle:
						return true;
					default:
						return false;
				}
			}
		}
		/// <summary>
		/// A subset of IsTitleField limited to Title, Subtitle and TitleSupplement plus their
		/// parent-reference forms.
		/// </summary>
		internal bool IsTaggedTitleField
		{
			get
			{
				switch(FieldType)
				{
					case ImportFieldType.ParentReferenceSubtitle:
					case ImportFieldType.ParentReferenceTitle:
					case ImportFieldType.ParentReferenceTitleSupplement:
						return true;
					case ImportFieldType.Subtitle:
					case ImportFieldType.Title:
					case ImportFieldType.TitleSupplement:
						return true;
					default:
						return false;
				}
			}
		}
		public bool IsLocationElectronicField
		{
			get
			{
				// OnlineAddress and LocationElectronic both count; the result is cached on first
				// read.
				if(_isLocationElectronicField == null) _isLocationElectronicField = FieldType == ImportFieldType.OnlineAddress || FieldType == ImportFieldType.LocationElectronic;
				return _isLocationElectronicField.Value;
			}
		}
		/// <summary>
		/// A regex fragment placed after the subfield delimiter to find the role subfield in the
		/// full tag.
		/// </summary>
		internal string PersonRoleTag
		{
			get => _personRoleTag;
			set => _personRoleTag = value;
		}
		/// <summary>
		/// Match tests extracted values against this pattern and returns empty text for values that
		/// fail. ValidateElectronicLocation uses it to accept or reject the full tag.
		/// </summary>
		public string RequiredPattern
		{
			get => _requiredPattern;
			set => _requiredPattern = value;
		}
		/// <summary>
		/// False for long-text types so Match keeps their line breaks; every other type has CR and
		/// LF turned into spaces before extraction.
		/// </summary>
		private bool ReplaceNewline
		{
			get
			{
				switch(FieldType)
				{
					case ImportFieldType.Abstract:
					case ImportFieldType.AuthorsNotes:
					case ImportFieldType.CollaboratorsNotes:
					case ImportFieldType.EditorsNotes:
					case ImportFieldType.LocationNotes:
					case ImportFieldType.OthersInvolvedNotes:
					case ImportFieldType.PeriodicalNotes:
					case ImportFieldType.PrivateCollectionItemNotes:
					case ImportFieldType.QuotationText:
					case ImportFieldType.Evaluation:
					case ImportFieldType.TableOfContents:
					case ImportFieldType.TaskNotes:
						return false;
					default:
						return true;
				}
			}
		}
		public ImportReferenceType ReferenceTypeId
		{
			get => _referenceTypeId;
			set => _referenceTypeId = value;
		}
		public string StartPattern
		{
			get => _startPattern;
			set
			{
				if(value == _startPattern) return;
				_startPattern = value;
			}
		}
		public string SecondIndicator { get; set; }
		/// <summary>
		/// Changing the tag rebuilds the working tag at once. Constructors assign _tag directly and
		/// rely on WorkingTag computing it lazily.
		/// </summary>
		public string Tag
		{
			get => _tag;
			set
			{
				if(value == _tag) return;
				_tag = value;
				RefreshWorkingTag();
			}
		}
		public string TagAddition
		{
			get => _tagAddition;
			set
			{
				if(value == _tagAddition) return;
				_tagAddition = value;
			}
		}
		private bool TagStartsWithWhitespace
		{
			get
			{
				// Checks only for a leading space, not other whitespace, and caches the result on
				// the first read.
				if(_tagStartsWithWhitespace == null) _tagStartsWithWhitespace = Tag.StartsWith(" ");
				return _tagStartsWithWhitespace.Value;
			}
		}
		private string WorkingTag
		{
			get
			{
				// Recomputed whenever empty, e.g. after Reset or after a constructor set _tag
				// directly.
				if(string.IsNullOrEmpty(_workingTag)) RefreshWorkingTag();
				return _workingTag;
			}
		}
		/// <summary>
		/// Appends to the shared list, which a Clone of this field also holds.
		/// </summary>
		public void AddSubstitution(Substitution substitution) => _substitutions.Add(substitution);
		public void AddSubstitutions(List<Substitution> substitutions) => _substitutions.AddRange(substitutions);
		/// <summary>
		/// The new field gets the same substitution list object, so substitutions added to either
		/// field affect both. The working tag and the caches are not copied and are computed again
		/// on first use.
		/// </summary>
		public ImportField Clone() => new ImportField(_fieldType)
		{
			_allowEmptyValue = _allowEmptyValue,
			_endPattern = _endPattern,
			_referenceTypeId = _referenceTypeId,
			_requiredPattern = _requiredPattern,
			_startPattern = _startPattern,
			_substitutions = _substitutions,
			_tag = _tag,
			_tagAddition = _tagAddition,
			_personRoleTag = _personRoleTag,
			FirstIndicator = FirstIndicator,
			SecondIndicator = SecondIndicator,
		};
		/// <summary>
		/// Processing order: substitutions, trim, type-specific cleanup, general character and
		/// entity cleanup, optional title casing, final trim. Null or empty input is returned
		/// before any substitution runs.
		/// </summary>
		internal string CleanUp(string input)
		{
			if(string.IsNullOrEmpty(input)) return input;
			// Substitutions see the untrimmed value, so their patterns can match leading or
			// trailing whitespace.
			foreach(var substitution in _substitutions) substitution.DoReplace(ref input);
			input = input.Trim();
			// Compared with true because IsPersonField is declared nullable.
			if(IsPersonField == true)
			{
				// Remove bracketed additions such as an organization name, as they are not needed in context of a person
				if(input.Contains(",")) input = Regex.Replace(input, "\\[.+?\\]|\\(.+?\\)|\\<|\\>", string.Empty);
				// If the last name is not followed by a comma remove all <> but keep () [] bsc. these are part of the name
				else input = Regex.Replace(input, "\\<|\\>", string.Empty);
			}
			else
			{
				switch(FieldType)
				{
					case ImportFieldType.Abstract:
					case ImportFieldType.AuthorsNotes:
					case ImportFieldType.BibTeXKey:
					case ImportFieldType.CollaboratorsNotes:
					case ImportFieldType.EditorsNotes:
					case ImportFieldType.LocationCallNumber:
					case ImportFieldType.LocationNotes:
					case ImportFieldType.Notes:
					case ImportFieldType.OthersInvolvedNotes:
					case ImportFieldType.ParentReferenceAbstract:
					case ImportFieldType.ParentReferenceAuthorsNotes:
					case ImportFieldType.ParentReferenceBibTeXKey:
					case ImportFieldType.ParentReferenceCollaboratorsNotes:
					case ImportFieldType.ParentReferenceEditorsNotes:
					case ImportFieldType.ParentReferenceLocationCallNumber:
					case ImportFieldType.ParentReferenceLocationNotes:
					case ImportFieldType.ParentReferenceNotes:
					case ImportFieldType.ParentReferenceOthersInvolvedNotes:
					case ImportFieldType.ParentReferenceSourceOfBibliographicInformation:
					case ImportFieldType.ParentReferenceTableOfContents:
					case ImportFieldType.PeriodicalNotes:
					case ImportFieldType.PeriodicalStandardAbbreviation:
					case ImportFieldType.PeriodicalUserAbbreviation1:
					case ImportFieldType.PeriodicalUserAbbreviation2:
					case ImportFieldType.SourceOfBibliographicInformation:
					case ImportFieldType.TableOfContents:
					case ImportFieldType.ParentReferencePeriodicalNotes:
					case ImportFieldType.Affiliation:
					case ImportFieldType.ParentReferenceAffiliation:
						// These free-text and identifier types skip type-specific cleanup; they
						// still get trimming and the general steps below.
						break;
					case ImportFieldType.AbstractRtf:
					case ImportFieldType.ParentReferenceAbstractRtf:
					case ImportFieldType.ParentReferenceTableOfContentsRtf:
					case ImportFieldType.TableOfContentsRtf:
						// Each pair of spaces is removed entirely, e.g. "a  b" becomes "ab".
						input = Regex.Replace(input, "  ", string.Empty);
						break;
					case ImportFieldType.Isbn:
					case ImportFieldType.ParentReferenceIsbn:
						// Keeps the first run of digits, hyphens, x or whitespace, then trims it,
						// e.g. "3-16-148410-X (pbk.)" gives "3-16-148410-X".
						input = Regex.Match(input, @"([0-9]|-|x|\s)+", RegexOptions.IgnoreCase).Value.Trim();
						break;
					case ImportFieldType.PeriodicalIssn:
					case ImportFieldType.ParentReferencePeriodicalIssn:
						// Four digits, an optional hyphen, three digits and a check character 0-9
						// or X, e.g. "ISSN 0317-8471 (print)" gives "0317-8471". No match yields
						// an empty string.
						input = Regex.Match(input, @"\d{4}-?\d{3}[xX0-9]").Value;
						break;
					case ImportFieldType.PmcId:
					case ImportFieldType.ParentReferencePmcId:
						// Case-sensitive, so only an upper-case "PMC" followed by digits is kept;
						// otherwise the result is empty.
						input = Regex.Match(input, @"PMC\d+").Value;
						break;
					case ImportFieldType.ArxivId:
					case ImportFieldType.ParentReferenceArxivId:
						// Values that do not start with "arxiv" (in any case) get "arxiv:"
						// prepended before the shared arXiv regex extracts its ID group. An
						// unsuccessful match gives an empty string.
						if(!input.ToLowerInvariant().StartsWith("arxiv")) input = "arxiv:" + input;
						input = ReferenceIdentifierSupport.ArxivRegex.Match(input).Groups["ID"].Value;
						break;
					case ImportFieldType.Organizations:
					case ImportFieldType.ParentReferenceOrganizations:
						// A value ending in letter-dot-letter-dot, e.g. "U.S.", keeps its trailing
						// punctuation. Other values also lose a trailing colon, slash, comma, dot
						// or equals sign, e.g. "Dept. of State." gives "Dept. of State".
						if(Regex.IsMatch(input, @"\w\.\w\.$")) input = CleanUpString(input, "^¬|<<|>>|^:|¬");
						else input = CleanUpString(input, "^¬|<<|>>|:$|\\/$|,$|\\.$|:$|^:|=$|¬");
						break;
					case ImportFieldType.ParentReferenceYear:
					case ImportFieldType.Year:
						// CleanUpString repeats the removal until nothing matches. Trace for
						// "[c1998].": the first pass removes "[" and the final "." to give
						// "c1998]"; the second pass removes "]". The check below then drops the
						// "c", leaving "1998".
						input = CleanUpString(input, @"℗|©|^\[|\]$|<<|>>|:$|\/$|\/\/$|\/\/\/$|,$|\.$|:$|^\.|^:|^op\s");
						// A "c" right before a digit is removed, as is "c " followed by a digit.
						if(Regex.IsMatch(input, @"^c\d")) input = input.Remove(0, 1);
						else if(Regex.IsMatch(input, @"^c\s\d")) input = input.Remove(0, 2);
						break;
					case ImportFieldType.PeriodicalName:
						// IndexOf equals LastIndexOf when there are zero dots or one dot. A name
						// like "Nature." then loses its trailing dot, while "J. Chem. Phys." has
						// several dots and keeps it.
						if(input.IndexOf(".") == input.LastIndexOf(".")) input =
							CleanUpString(input, "^¬|<<|>>|:$|\\/$|,$|\\.$|:$|^:|=$|¬");
						else
							input = CleanUpString(input, "^¬|<<|>>|:$|\\/$|,$|:$|^:|=$|¬");
						// Drops a leading dot placed directly before a letter or digit, e.g.
						// ".Berlin" becomes "Berlin".
						if(Regex.IsMatch(input, @"^\.(\w|\d)", RegexOptions.Multiline)) input = input.Remove(0, 1);
						break;
					case ImportFieldType.ParentReferencePlaceOfPublication:
					case ImportFieldType.PlaceOfPublication:
						// A trailing dot is kept here, but a trailing ", s.l." is removed, e.g.
						// "London, s.l." gives "London".
						input = CleanUpString(input, "^¬|<<|>>|:$|\\/$|,$|:$|^:|=$|¬|,\\ss\\.l\\.$");
						if(Regex.IsMatch(input, @"^\.(\w|\d)", RegexOptions.Multiline)) input = input.Remove(0, 1);
						break;
					case ImportFieldType.Edition:
					case ImportFieldType.ParentReferenceEdition:
						input = CleanUpString(input, "^¬|<<|>>|:$|\\/$|,$|\\.$|:$|^:|=$|¬");
						if(Regex.IsMatch(input, @"^\.(\w|\d)", RegexOptions.Multiline)) input = input.Remove(0, 1);
						// CleanUpString removed the trailing dot; it is added back for these
						// abbreviations, e.g. "2nd ed." becomes "2nd ed" and then "2nd ed." again.
						if(input.ToLowerInvariant().EndsWith("ed") || input.ToLowerInvariant().EndsWith("edn") || input.ToLowerInvariant().EndsWith("aufl")) input += ".";
						break;
					case ImportFieldType.ParentReferencePublishers:
					case ImportFieldType.Publishers:
						input = CleanUpString(input, "^¬|<<|>>|:$|\\/$|,$|\\.$|:$|^:|=$|¬");
						if(Regex.IsMatch(input, @"^\.(\w|\d)", RegexOptions.Multiline)) input = input.Remove(0, 1);
						// Restores the dot after "verl" that the trailing-dot rule removed.
						if(input.ToLowerInvariant().EndsWith("verl")) input += ".";
						break;
					case ImportFieldType.OnlineAddress:
					case ImportFieldType.FileLink:
					case ImportFieldType.ParentReferenceOnlineAddress:
					case ImportFieldType.ParentReferenceFileLink:
					case ImportFieldType.LocationElectronic:
						// Drops the control characters U+0015 and U+0017.
						input = input.Replace("\u0015", string.Empty);
						input = input.Replace("\u0017", string.Empty);
						// The pattern needs at least one character before the "@" and anchors only
						// at the start, so the whole value is replaced with empty text.
						input = Regex.Replace(input, "^.+?@.+", string.Empty); // Remove email address if any
						break;
					default:
						// All other types lose the markers and trailing punctuation in this
						// pattern, repeated until none is left.
						input = CleanUpString(input, "^¬|<<|>>|:$|\\/$|,$|\\.$|:$|^:|=$|¬");
						if(Regex.IsMatch(input, @"^\.(\w|\d)", RegexOptions.Multiline)) input = input.Remove(0, 1);
						break;
				}
			}
			// From here on the steps apply to every field type, including person fields.
			input = input.Replace("\u0088", string.Empty);
			input = input.Replace("\u0089", string.Empty);
			// Hex HTML entities are decoded only for non-RTF fields and only when "&#x" occurs;
			// &quot; and &amp; are replaced below in every case.
			if(!IsRtfField && input.Contains("&#x")) input = HttpUtility.HtmlDecode(input);
			input = input.Replace("¬", "");
			// Works in one non-overlapping pass, so ";;;;" becomes ";;", not ";".
			input = input.Replace(";;", ";");
			input = input.Replace("&quot;", "\"");
			input = input.Replace("&amp;", "&");
			input = input.Replace("\u0098", "");
			input = input.Replace("\u009C", "");
			if(_titleCase) input = input.ToTitleCaseProperEnglish();
			return input.Trim();
		}
		/// <summary>
		/// Repeats the replacement until the pattern no longer matches. This matters when removing
		/// one character uncovers another: "Berlin :." first loses "." and then ":", and CleanUp's
		/// final Trim removes the space. The counter stops the loop after 100 passes.
		/// </summary>
		private string CleanUpString(string input, string pattern)
		{
			var i = 100; // Safe guard
			while(Regex.IsMatch(input, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
			{
				input = Regex.Replace(input, pattern, string.Empty, RegexOptions.IgnoreCase | RegexOptions.Multiline);
				i--;
				if(i == 0) break;
			}
			return input;
		}
		/// <summary>
		/// Used only when the subfield delimiter is the escaped dollar "\\$" and the field type is
		/// a FullName type. If the tag contains an "$e" subfield, e.g. "$aName$eillustrator$4ill",
		/// the role "illustrator" is taken and a Notes item "&lt;matched name&gt; (illustrator)" is
		/// returned. The name comes from Match, so it is also cleaned up.
		/// </summary>
		internal ImportItem GetPersonNotes(string input, string tag = "", string subFieldDelimiter = "")
		{
			if(subFieldDelimiter != "\\$") return ImportItem.Empty;
			if(!FieldType.ToString().EndsWith("FullName")) return ImportItem.Empty;
			var pattern = subFieldDelimiter + "e(?<VAL>.+?)(" + subFieldDelimiter + "|$)";
			var match = Regex.Match(tag, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
			if(match.Success)
			{
				var role = match.Groups["VAL"].Value;
				var fullName = Match(input);
				return new ImportItem { FieldType = ImportFieldType.Notes, Value = fullName + " (" + role + ")" };
			}
			return ImportItem.Empty;
		}
		internal bool IsFieldMatch(string input)
		{
			// A tag addition takes precedence and is checked as a plain, case-sensitive prefix.
			// Otherwise the working tag is tested as a regex, ignoring case, at the start of any
			// line.
			if(_tagAddition.Length > 0) return input.StartsWith(_tagAddition);
			return Regex.IsMatch(input, "^(?:" + WorkingTag + ")", RegexOptions.IgnoreCase | RegexOptions.Multiline);
		}
		public bool IsElectronicIssnMatch(string input, string fullTag, string subfieldDelimiter)
		{
			// Looks only at the value text, ignoring case.
			return Regex.IsMatch(input, "electronic|elektronisch|elec", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
		}
		public bool IsElectronicIsbnMatch(string input, string fullTag, string subfieldDelimiter)
		{
			// Subfield c of the full tag is checked first, for "ebook" or "electronic". If neither
			// is there, the value text decides.
			if(Regex.IsMatch(fullTag, "\\$cebook", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase)) return true;
			if(Regex.IsMatch(fullTag, "\\$celectronic", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase)) return true;
			return Regex.IsMatch(input, "ebook|electronic", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
		}
		/// <summary>
		/// Unanchored variant, used for tags that begin with a space. With tag "245",
		/// FirstIndicator "1" and SecondIndicator "0" the pattern is "(245  10)". When
		/// FirstIndicator is empty, SecondIndicator is ignored too.
		/// </summary>
		private Regex TagMatch1
		{
			get
			{
				if(_tag1Rgx == null)
				{
					var workingTag = WorkingTag;
					if(!string.IsNullOrEmpty(FirstIndicator))
					{
						workingTag = workingTag + "  " + FirstIndicator + SecondIndicator;
					}
					_tag1Rgx = new Regex("(" + workingTag + ")", RegexOptions.Multiline);
				}
				return _tag1Rgx;
			}
		}
		/// <summary>
		/// Same pattern as TagMatch1 but anchored to the start of a line. Unlike IsFieldMatch it is
		/// case-sensitive.
		/// </summary>
		private Regex TagMatch2
		{
			get
			{
				if(_tag2Rgx == null)
				{
					var workingTag = WorkingTag;
					if(!string.IsNullOrEmpty(FirstIndicator))
					{
						workingTag = workingTag + "  " + FirstIndicator + SecondIndicator;
					}
					_tag2Rgx = new Regex("^(" + workingTag + ")", RegexOptions.Multiline);
				}
				return _tag2Rgx;
			}
		}
		public bool IsTagMatch(string input)
		{
			// The choice depends on the cached TagStartsWithWhitespace flag.
			if(TagStartsWithWhitespace) return TagMatch1.IsMatch(input);
			else return TagMatch2.IsMatch(input);
		}
		/// <summary>
		/// Builds a new regex on every call from an explicit tag, with the same rule: unanchored if
		/// the tag starts with a space, otherwise anchored at a line start.
		/// </summary>
		private bool IsTagMatch(string input, string tag)
		{
			if(tag.StartsWith(" ")) return Regex.IsMatch(input, tag, RegexOptions.Multiline);
			return Regex.IsMatch(input, "^" + tag, RegexOptions.Multiline);
		}
		private Regex MatchRgx
		{
			get
			{
				// The value is the shortest text, ignoring case, between the start and end
				// patterns. For example, start "<b>" and end "</b>" applied to "x <b>Title</b>"
				// capture "Title".
				if(_matchRgx == null) _matchRgx = new Regex($"{_startPattern}(?<VALUE>.+?){_endPattern}", RegexOptions.IgnoreCase | RegexOptions.Multiline);
				return _matchRgx;
			}
		}
		/// <summary>
		/// Strips the tag, extracts the value, checks the required pattern and cleans the value.
		/// The result is empty text when the required pattern rejects it.
		/// </summary>
		internal string Match(string input)
		{
			if(ReplaceNewline) input = Regex.Replace(input, "\r|\n", " ", RegexOptions.Multiline);
			// The tag addition is removed by length, so the input must start with it, as
			// IsFieldMatch checks. A shorter input throws ArgumentOutOfRangeException.
			if(!string.IsNullOrEmpty(_tagAddition)) input = input.Remove(0, _tagAddition.Length);
			else input = Regex.Replace(input, "^(?:" + WorkingTag + ")", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Multiline);
			var value = string.Empty;
			// Without a start pattern the whole remainder is cleaned up first, and the required
			// pattern is then tested against the cleaned result, ignoring case.
			if(string.IsNullOrEmpty(_startPattern))
			{
				var result = CleanUp(input);
				// Removes the character just before "$", turning "...$" into "..$", e.g.
				// "^\d{4}...$" becomes "^\d{4}..$". The change is stored in the field, so it
				// happens only once.
				if(_requiredPattern.EndsWith("...$")) _requiredPattern = _requiredPattern.Remove(_requiredPattern.Length - 2, 1);
				if(string.IsNullOrEmpty(_requiredPattern) || Regex.IsMatch(result, _requiredPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline)) return result;
				else return string.Empty;
			}
			else
			{
				// Normalizes to Unicode form C so the start and end patterns see composed
				// characters.
				if(!input.IsNormalized()) input = input.Normalize();
				value = MatchRgx.Match(input).Groups["VALUE"].Value;
			}

			// On this path the required pattern is tested on the raw extracted value before
			// cleanup, without IgnoreCase.
			if(string.IsNullOrEmpty(_requiredPattern) || Regex.IsMatch(value, _requiredPattern, RegexOptions.Multiline)) return CleanUp(value);
			else return string.Empty;
		}
		internal Match MatchFullText(string input)
		{
			// Finds the first working-tag occurrence and the rest of its line. If none is found,
			// it retries with the raw Tag after inserting a space before "=", ":" and "-", e.g.
			// "AU:" becomes "AU :".
			var match = Regex.Match(input, WorkingTag + @".+?$", RegexOptions.Multiline);
			if(!match.Success)
			{
				var tagWorkingValue = Tag.Replace("=", " =");
				tagWorkingValue = tagWorkingValue.Replace(":", " :");
				tagWorkingValue = tagWorkingValue.Replace("-", " -");
				match = Regex.Match(input, tagWorkingValue + @".+?$", RegexOptions.Multiline);
			}
			return match;
		}
		internal MatchCollection MatchesFullText(string input)
		{
			// Same fallback as MatchFullText, but it collects every matching line.
			var matchCollection = Regex.Matches(input, WorkingTag + @".+?$", RegexOptions.Multiline);
			if(matchCollection.Count == 0)
			{
				var tagWorkingValue = Tag.Replace("=", " =");
				tagWorkingValue = tagWorkingValue.Replace(":", " :");
				tagWorkingValue = tagWorkingValue.Replace("-", " -");
				matchCollection = Regex.Matches(input, tagWorkingValue + @".+?$", RegexOptions.Multiline);
			}
			return matchCollection;
		}
		/// <summary>
		/// Clears the tag, patterns, field type, indicators and person role tag. The required
		/// pattern, reference type, substitutions and title-case setting stay as they are.
		/// </summary>
		public void Reset()
		{
			_endPattern = string.Empty;
			_fieldType = ImportFieldType.None;
			_startPattern = string.Empty;
			_tag = string.Empty;
			_tagAddition = string.Empty;
			_workingTag = string.Empty;
			_personRoleTag = string.Empty;
			FirstIndicator = string.Empty;
			SecondIndicator = string.Empty;
		}
		private void RefreshWorkingTag()
		{
			// Matches tags shaped like two characters, two whitespace characters, one character
			// and a whitespace character, e.g. "AU  - ". Deleting index 3 gives "AU - ", so the
			// working tag "AU  - |AU - " accepts both spacings.
			if(Regex.IsMatch(_tag, "^..\\s\\s.\\s"))
			{
				var t = _tag.Remove(3, 1);
				_workingTag = string.Format("{0}|{1}", _tag, t);
			}
			else _workingTag = _tag;
		}

		/// <summary>
		/// A tag made only of digits followed by a colon, e.g. "3:", gets the "£" prefix and
		/// becomes "£3:". Null, empty, already-prefixed and all other tags are returned unchanged.
		/// </summary>
		internal static string RestoreTabularTagPrefix(string tag)
		{
			if(string.IsNullOrEmpty(tag)) return tag;
			if(tag.StartsWith("£", StringComparison.Ordinal)) return tag;
			if(!IsBareColumnIndexTag(tag)) return tag;
			return "£" + tag;
		}

		static bool IsBareColumnIndexTag(string tag)
		{
			// At least one digit must come before the trailing colon, so ":" alone is rejected.
			if(tag.Length < 2 || tag[tag.Length - 1] != ':') return false;
			for(var i = 0; i < tag.Length - 1; i++)
				if(tag[i] < '0' || tag[i] > '9') return false;
			return true;
		}

		/// <summary>
		/// Writes the attributes that the XML constructor reads. The tag and fieldType are always
		/// written; other attributes are written only when set, and referenceType only for
		/// ReferenceType fields.
		/// </summary>
		public void Save(System.Xml.XmlWriterSafe writer)
		{
			writer.WriteStartElement("Field");
			writer.WriteAttributeString("tag", _tag);
			if(!string.IsNullOrEmpty(FirstIndicator)) writer.WriteAttributeString("fi", FirstIndicator);
			if(!string.IsNullOrEmpty(SecondIndicator)) writer.WriteAttributeString("si", SecondIndicator);
			if(!string.IsNullOrEmpty(_tagAddition)) writer.WriteAttributeString("tagAddition", _tagAddition);
			if(!string.IsNullOrEmpty(_startPattern)) writer.WriteAttributeString("startPattern", _startPattern);
			if(!string.IsNullOrEmpty(_endPattern)) writer.WriteAttributeString("endPattern", _endPattern);
			// bool.ToString writes "True", which Convert.ToBoolean reads back in the constructor.
			if(_titleCase) writer.WriteAttributeString("titleCase", _titleCase.ToString());
			writer.WriteAttributeString("fieldType", _fieldType.ToString());
			if(!string.IsNullOrEmpty(_requiredPattern)) writer.WriteAttributeString("requiredPattern", _requiredPattern);
			if(_fieldType == ImportFieldType.ReferenceType) writer.WriteAttributeString("referenceType", _referenceTypeId.ToString());
			if(!string.IsNullOrEmpty(_personRoleTag)) writer.WriteAttributeString("personRoleTag", _personRoleTag);
			writer.WriteEndElement();
		}
		public override string ToString() => _fieldType.ToString();
		/// <summary>
		/// Decides which type an electronic-location value really fills. A required pattern, if
		/// present, alone decides between this field's type and None by testing the full tag.
		/// Otherwise the keyword checks on the full tag run in a fixed order: table of contents,
		/// then abstract, then full text, and the first hit wins.
		/// </summary>
		internal ImportFieldType ValidateElectronicLocation(string input, string fullTag, string subfieldDelimiter)
		{
			try
			{
				if(!string.IsNullOrEmpty(_requiredPattern))
				{
					if(Regex.IsMatch(fullTag, _requiredPattern, RegexOptions.IgnoreCase)) return _fieldType;
					else return ImportFieldType.None;
				}
				if(Regex.IsMatch(fullTag, "(.*inhaltsverzeichnis|.*toc|.*table of contents)", RegexOptions.IgnoreCase)) return ImportFieldType.TableOfContents;
				if(Regex.IsMatch(fullTag, "(.*inhaltstext|.*abs|.*abstract|.*beschreibung|.*vorwort|.*kapitel)", RegexOptions.IgnoreCase)) return ImportFieldType.Abstract;
				if(Regex.IsMatch(fullTag, "(fulltext|volltext|full)", RegexOptions.IgnoreCase)) return ImportFieldType.OnlineAddress;
				if(FieldType == ImportFieldType.OnlineAddress)
				{
					// The tag addition is removed by length. An input shorter than the addition
					// throws, the catch below swallows the exception, and the field's own type is
					// returned.
					var inputParsed = input.Remove(0, TagAddition.Length).ToLowerInvariant();
					if(inputParsed.EndsWith(".pdf")) return ImportFieldType.OnlineAddress;
					if(Regex.IsMatch(inputParsed, @"(doi:?\s*)?(?<DOI>10\.\d+\/.+?)(\s|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline)) return ImportFieldType.OnlineAddress;
					// Image-file endings send the value to LocationElectronic; any other value
					// keeps the field's own type.
					if(Regex.IsMatch(inputParsed, ".jpg|.bmp|.gif|.png|jepg", RegexOptions.IgnoreCase)) return ImportFieldType.LocationElectronic;
				}
			}
			catch(Exception ex) { Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat); }
			return _fieldType;
		}
		/// <summary>
		/// A role subfield in the full tag, checked by GetPersonRole, takes precedence.
		/// Organizations keep their type. Otherwise a bracketed editor or collaborator marker in
		/// the value switches the role.
		/// </summary>
		internal ImportFieldType ValidatePerson(string input, string fullTag = "", string subFieldDelimiter = "", List<(ImportFieldType Role, string Value)> mappings = null)
		{
			try
			{
				if(!string.IsNullOrEmpty(_personRoleTag) && !string.IsNullOrEmpty(fullTag))
				{
					return GetPersonRole(fullTag, subFieldDelimiter, mappings);
				}
				else if(FieldType == ImportFieldType.Organizations)
				{
					return FieldType;
				}
				// Strips the role prefix from the type name, e.g. "AuthorsFullName" gives
				// "FullName", so a value like "Name [Hrsg.]" becomes EditorsFullName.
				var personRoleType = Regex.Replace(FieldType.ToString(), "Authors|Collaborators|OthersInvolved|Editors|Translators", "");
				if(Regex.IsMatch(input, @"\[(ed\.|hrsg\.|herausgeber|editor|hg\.|hg\.|ed\.)\]", RegexOptions.IgnoreCase))
				{
					return ("Editors" + personRoleType).ParseEnum<ImportFieldType>();
				}
				else if(Regex.IsMatch(input, @"\[(mitarb\.|mitarbeiter|collab\.|collaborator)\]", RegexOptions.IgnoreCase))
				{
					return ("Collaborators" + personRoleType).ParseEnum<ImportFieldType>();
				}
			}
			catch(Exception ex)
			{
				// Failures are logged as warnings together with the full tag and swallowed; the
				// field's own type is then returned.
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat, ("fullTag", fullTag));
			}
			return FieldType;
		}
		/// <summary>
		/// Here input is the full tag. Without delimiter plus role tag, the type stays unchanged.
		/// Brackets, parentheses, commas and dots are stripped so that "[Hrsg.]" becomes "Hrsg".
		/// Caller mappings are tried first, in list order; then the fixed code lists are tried in
		/// order, and the first hit wins.
		/// </summary>
		private ImportFieldType GetPersonRole(string input, string subFieldDelimiter, List<(ImportFieldType Role, string Value)> mappings)
		{
			if(!Regex.IsMatch(input, subFieldDelimiter + _personRoleTag)) return FieldType;
			input = Regex.Replace(input, "\\[|\\]|\\(|\\)|,|\\.", string.Empty);
			if(mappings != null)
			{
				foreach(var mapping in mappings)
				{
					// A mapping value must be followed by the end of the text or "$", and it is
					// matched ignoring case.
					if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + mapping.Value + "($|\\$)", RegexOptions.IgnoreCase)) return mapping.Role;
				}
			}
			var personRoleType = Regex.Replace(FieldType.ToString(), "Authors|Collaborators|OthersInvolved|Editors|Translators", "");
			// Organizations take FullName as the suffix, so a role match yields e.g.
			// EditorsFullName.
			if(FieldType == ImportFieldType.Organizations || FieldType == ImportFieldType.ParentReferenceOrganizations) personRoleType = "FullName";

			// With delimiter "\\$" and role tag "(4|e)", a full tag containing "$4edt" matches
			// here and returns EditorsFullName for a FullName field.
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(ard|chr|com|cnd|con|cur|drt|ed|edt|ldr|fmd|msd|pta|pdr|rth|hrsg|herausgeber|editor)", RegexOptions.IgnoreCase))
				return ("Editors" + personRoleType).ParseEnum<ImportFieldType>();
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(200|220|250|273|300|340|582|673)($|\\$)", RegexOptions.IgnoreCase | RegexOptions.Multiline))
				return ("Editors" + personRoleType).ParseEnum<ImportFieldType>();
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(arc|art|aut|ctg|cmp|ccp|csl|csp|ctr|crp|cre|dnc|dto|dsr|dis|drm|dub|frg|hst|ivr|inv|lsa|lbt|lyr|pht|prg|rpt|res)", RegexOptions.IgnoreCase))
				return ("Authors" + personRoleType).ParseEnum<ImportFieldType>();
			// Some numeric codes appear in more than one list, e.g. 470 here and in the
			// Collaborators list. Because the checks run in order, the earlier list wins.
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(040|070|180|230|245|255|275|290|305|330|380|470|520|600|635)($|\\$)", RegexOptions.IgnoreCase | RegexOptions.Multiline))
				return ("Authors" + personRoleType).ParseEnum<ImportFieldType>();
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(730|trl|ubers|über|trans|übers|translator)($|\\$)", RegexOptions.IgnoreCase | RegexOptions.Multiline))
				return ("Translators" + personRoleType).ParseEnum<ImportFieldType>();
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(act|anm|aft|aud|aui|aus|clb|cmm|cwt|cpl|cpt|cpe|cos|cot|coe|cts|ctt|cte|ctb|crr|dtc|dtm|dte|dfd|dft|dfe|dln|dpc|exp|fld|fpy|hnr|ill|ins|itr|ive|med|mod|mon|mus|nrt|orm|pth|prf|ptf|ptt|pte|pro|pmn|prd|ppt|rcp|red|rtm|rsp|rst|rse|spk|stl|tch|tcd|ths|wam|Akademischer Betreuer)", RegexOptions.IgnoreCase))
				return ("Collaborators" + personRoleType).ParseEnum<ImportFieldType>();
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(005|010|075|080|090|212|270|280|365|420|440|450|460|470|540|545|550|557|587|590|630|677|727|730|770)($|\\$)", RegexOptions.IgnoreCase | RegexOptions.Multiline))
				return ("Collaborators" + personRoleType).ParseEnum<ImportFieldType>();
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(adp|anl|ann|app|arr|acp|asg|asn|auc|aqt|ant|bnd|bdd|blw|bkd|bkp|bjd|bpd|bsl|cll|cns|cng|cli|col|clt|clr|cmt|cpc|cph|cst|cov|dpt|dst|dnr|elg|elt|eng|egr|etr|fac|flm|fmo|fnd|gis|ilu|led|len|lil|lit|lie|lel|let|lee|lse|lso|lgd|ltg|mfr|mrb|mrk|mdc|mte|mcp|opn|org|oth|own|ppm|pat|plt|prt|pop|prm|prc|pfr|pbd|rce|ren|rpy|rsg|rev|rbr|sce|sad|scr|scl|spy|sec|std|sgn|sng|sds|spn|stm|stn|str|sht|sht|srv|trc|tyd|tyg|vdg|voc|wit|wde|wdc|Former owner)", RegexOptions.IgnoreCase))
				return ("OthersInvolved" + personRoleType).ParseEnum<ImportFieldType>();
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(010|020|030|050|060|065|072|100|110|120|130|140|160|170|190|240|255|310|320|350|360|370|390|400|410|430|490|500|510|530|555|560|580|610|620|640|651|670|675|690|695|700|705|720|721|740|755|760)($|\\$)", RegexOptions.IgnoreCase | RegexOptions.Multiline))
				return ("OthersInvolved" + personRoleType).ParseEnum<ImportFieldType>();
			// These codes redirect the value away from persons, to Organizations,
			// PlaceOfPublication or Publishers.
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(dgg|lbr|pma|rps)", RegexOptions.IgnoreCase))
				return ImportFieldType.Organizations;
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(pup|uvp|evt)", RegexOptions.IgnoreCase))
				return ImportFieldType.PlaceOfPublication;
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(pbl|att|dbp)", RegexOptions.IgnoreCase))
				return ImportFieldType.Publishers;
			if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(650)($|\\$)", RegexOptions.IgnoreCase))
				return ImportFieldType.Publishers;
			// Extra numeric codes apply only when the role tag is exactly "B". They are checked
			// after all general lists and have no end anchor.
			if(_personRoleTag == "B")
			{
				if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "340", RegexOptions.IgnoreCase))
					return ("Editors" + personRoleType).ParseEnum<ImportFieldType>();
				if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "(205|080|600)", RegexOptions.IgnoreCase))
					return ("Collaborators" + personRoleType).ParseEnum<ImportFieldType>();
				if(Regex.IsMatch(input, subFieldDelimiter + _personRoleTag + "070", RegexOptions.IgnoreCase))
					return ("Authors" + personRoleType).ParseEnum<ImportFieldType>();
			}
			return FieldType;
		}
		/// <summary>
		/// Only price fields are validated, and they need at least one digit; any other field type
		/// returns false.
		/// </summary>
		public bool ValidatePrice(string value)
		{
			if(FieldType != ImportFieldType.Price && FieldType != ImportFieldType.ParentReferencePrice) return false;
			return Regex.IsMatch(value, "\\d");
		}
		/// <summary>
		/// Each read builds a new instance, so callers can change the returned field without
		/// affecting others.
		/// </summary>
		public static ImportField USMARCAuthors => new ImportField(ImportFieldType.AuthorsFullName, "700", "a") { PersonRoleTag = "(4|e)" };

		private static Regex _importFieldEditorRegex = new Regex("\\s(ed\\.|hrsg\\.|herausgeber|editor|hg\\.|hg\\.|ed\\.)");
	}
}
