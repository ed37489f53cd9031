/*
 * Holds one citation style (its metadata, component parts, custom template conditions and the
 * bibliography, footnote and in-text rule sets) and reads and writes it as XML. Loading goes
 * through the XmlReader constructor. It dispatches on element names, runs migrations keyed on the
 * saved SchemaVersion, and may swap parts or conditions for newer downloaded ones, which leaves
 * the style dirty so that Load(string) writes it back. Edits can be made on a working clone
 * created by binary serialization and then copied back, and the copied parts and rule sets are
 * re-parented to this object. Content setters call SetDirty(true), Save clears the flag, and each
 * flag change drops the cached IsSpaceBeforeCitationRequired answer.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Serializable so that Clone and the working-clone methods can deep-copy the whole object
	/// graph with BinaryFormatter. Fields marked NonSerialized come back as null or default in such
	/// copies, because deserialization runs neither constructors nor field initializers.
	/// </summary>
	[Serializable]
	public sealed class CitationStyle
	{
		#region Delegates and Events

		/// <summary>
		/// The backing field is NonSerialized, so handlers are not carried into binary copies and
		/// every clone starts with no subscribers.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<CitationStyleChangedEventArgs> ChangeComplete;

		/// <summary>
		/// Raised only through NotifyChangeComplete. With no subscribers it returns without calling
		/// Environment.SendEvent. Otherwise the invocation is handed to SendEvent as a delegate
		/// whose argument is ignored, with this style as both the sender and the event payload.
		/// </summary>
		private void OnChangeComplete()
		{
			if (ChangeComplete is null) return;

			Environment.SendEvent(d =>
			{
                ChangeComplete(this, new CitationStyleChangedEventArgs(this));
			});
		}

		#endregion

		#region NonSerialized Fields
		
		[NonSerialized]
		private static char[] Splitter = new[] { '|' };

		[NonSerialized]
		private CitationStyle _workingClone;
		#endregion

		#region Fields

		/// <summary>
		/// Set of characters that StringUtility.Clean strips from style names, both in the name
		/// constructor and in the Name setter.
		/// </summary>
		private const IllegalCharacters NameIllegalCharacters = (IllegalCharacters)9;

		private string _abbreviations = string.Empty;
		private AmbiguityResolving _ambiguityResolving = AmbiguityResolving.AddLetterAfterYear;

		private NameFormat _ambiguityResolvingAddFirstNamesFirstNameFormat;
		private FontStyle _ambiguityResolvingAddFirstNamesFontStyle = FontStyle.SameAsPrevious;
		private NameFormat _ambiguityResolvingAddFirstNamesMiddleNameFormat;
		private MiddleNameUsage _ambiguityResolvingAddFirstNamesMiddleNameUsage;
		private PersonNameOrder _ambiguityResolvingAddFirstNamesNameOrder;
		private bool _ambiguityResolvingShowAdditionalTemplateOptions;
		private AppendIdentifyingLetterTo _appendIdentifyingLetterTo;
		private AutoFirstLetterCapitalization _autoFirstLetterCapitalization;
		private string _basedOnStyleName = string.Empty;
		private BibliographyRuleSet _bibliographyRuleSet;
		private bool _builtIn;
		private CitationSystem _citationSystem = CitationSystem.InTextCitation;
		private string _citationFormatOption1Name = string.Empty;
		private string _citationFormatOption1Description = string.Empty;
		private string _citationFormatOption2Name = string.Empty;
		private string _citationFormatOption2Description = string.Empty;
		private string _citationFormatOption3Name = string.Empty;
		private string _citationFormatOption3Description = string.Empty;
		private CitationStyleComponentPartCollection _componentParts;
		private Version _citaviVersion = new Version(0, 0, 0, 0);
		private ConcentrationArea _concentrationArea = ConcentrationArea.General;
		/// <summary>
		/// Integer content revision. The reader maps any dotted value to 1 instead of parsing it.
		/// </summary>
		private int _contentVersion = 1;
		private string _createdBy;
		/// <summary>
		/// The private constructor overwrites this with the current UTC time trimmed to whole
		/// seconds, and a loaded CreatedOn element replaces it again.
		/// </summary>
		private DateTime _createdOn = Environment.NullDate;
		private CitationStyleCustomTemplateConditionCollection _customTemplateConditions;
		private string _cultureName;
		private bool _dirty;
		private string _fileName = string.Empty;
		private FootnoteRuleSet _footnoteRuleSet;
		private string _helpContext = string.Empty;
		private Guid _id = Guid.NewGuid();
		private InTextCitationRuleSet _inTextCitationRuleSet;
		/// <summary>
		/// Cache for IsSpaceBeforeCitationRequired, where null means not yet computed. SetDirty
		/// resets it whenever the dirty flag changes.
		/// </summary>
		private bool? _isSpaceBeforeCitationRequired;
		private string _keywords = string.Empty;
		private string _lastTemplateUseCase;
		/// <summary>
		/// Null unless the file has a non-empty MasterId element or the setter assigns one. Clone
		/// clears it when it resets BuiltIn or changes the id.
		/// </summary>
		private Guid? _masterId;
		private string _modifiedBy;
		private DateTime _modifiedOn = Environment.NullDate;
		private string _name;
		private string _notes = string.Empty;
		/// <summary>
		/// Component parts used for a parent reference (scope ParentReference). They are kept apart
		/// from _componentParts and saved under their own ParentComponentParts element.
		/// </summary>
		private CitationStyleComponentPartCollection _parentComponentParts;
		/// <summary>
		/// Pipe-separated search/replacement pairs: element 0 is replaced by element 1, element 2
		/// by element 3, and so on. Split, this text yields ten pairs; for example "!." becomes
		/// "!", two spaces become one, and "()" and "[]" become empty. It is used for new styles
		/// and for loaded styles whose Replacements text is missing or empty.
		/// </summary>
		private string _defaultReplacements = "!.|!|?.|?|...|…|..|.|….|…|  | |(, |(|( |(|()||[]|";
		/// <summary>
		/// Raw replacement text as stored and edited. ReplacementsDictionary is its parsed form.
		/// </summary>
		private string _replacements;
		[NonSerialized]
		private Dictionary<string, string> _replacementsDictionary;
		/// <summary>
		/// Guards the lazy build in ReplacementsDictionary so that concurrent readers neither
		/// construct the dictionary twice nor obtain it while it is still being filled.
		/// </summary>
		private readonly object _replacementsDictionaryLock = new object();
		/// <summary>
		/// Schema version this code writes. Save stores it as the SchemaVersion element and then
		/// copies it into _savedSchemaVersion.
		/// </summary>
		private Version _schemaVersion = new Version(6, 0, 0, 4);
		private Version _savedSchemaVersion = new Version(0, 0, 0, 0);
		[NonSerialized]
		private ServiceManager _citationStyleElementsServiceManager = new ServiceManager(ControllerType.CitationStyleElement);
		[NonSerialized]
		private CitationStylePreview _preview;

		#endregion

		#region Constructors

		/// <summary>
		/// Shared base of the XML and name constructors. It stamps the creation time and creates
		/// empty rule sets and part and condition collections, each given this style as owner. It
		/// does not run for binary-deserialized copies.
		/// </summary>
		private CitationStyle()
		{
			_createdOn = DateTimeUtility.TrimToSecond(DateTime.Now.ToUniversalTime());
			_bibliographyRuleSet = new BibliographyRuleSet(this);
			_footnoteRuleSet = new FootnoteRuleSet(this);
			_inTextCitationRuleSet = new InTextCitationRuleSet(this);
			_customTemplateConditions = new CitationStyleCustomTemplateConditionCollection(this);
			_componentParts = new CitationStyleComponentPartCollection(this, ComponentPartScope.Reference);
			_parentComponentParts = new CitationStyleComponentPartCollection(this, ComponentPartScope.ParentReference);
		}

		/// <summary>
		/// Builds a style from the root element of a style document. Attributes are read by
		/// position: the first is parsed as the Guid id and the second as citaviVersion, the order
		/// in which Save writes them. Child elements are then handled by name in one forward loop,
		/// so a version check inside a case sees whatever SchemaVersion value has been read so far.
		/// </summary>
		private CitationStyle(XmlReader r)
			: this()
		{
			// Records where the XML came from. Load(string) overwrites it afterwards with the path
			// it was given.
			_fileName = r.BaseURI;

			r.MoveToContent();
			r.MoveToFirstAttribute();

			_id = new Guid(r.ReadContentAsString());
			r.MoveToNextAttribute();
			CitaviVersion = new Version(r.ReadContentAsString());
			// For a citaviVersion below 3.9 the program version is used as the saved schema
			// version, so the migration checks compare against it. A SchemaVersion element that
			// follows still overrides it.
			if (CitaviVersion < new Version(3, 9))
			{
				SavedSchemaVersion = CitaviVersion;
			}
			r.MoveToElement();
			while (r.Read())
			{
				if (r.NodeType == XmlNodeType.Element)
				{
					switch (r.Name)
					{
						case "Abbreviations":
							_abbreviations = r.ReadElementContentAsString();
							break;
						case "AmbiguityResolving":
							if (_savedSchemaVersion < new Version(2, 3, 5, 29))
							{
								var value = r.ReadElementContentAsString();
								var tokens = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
								for (var i = 0; i < tokens.Length; i++)
								{
									var s = tokens[i].Trim();
									if (s == "IncludeInitialsOrFullName")
									{
										_ambiguityResolving |= AmbiguityResolving.AddFirstNames;
									}
									else
									{
										_ambiguityResolving |= StringUtility.ParseEnum<AmbiguityResolving>(s);
									}
								}
							}
							else
							{
                                _ambiguityResolving = r.ReadEnum<AmbiguityResolving>();
							}
							break;
						case "AmbiguityResolvingAddFirstNamesFirstNameFormat":
                            _ambiguityResolvingAddFirstNamesFirstNameFormat = r.ReadEnum<NameFormat>();
							break;
						case "AmbiguityResolvingAddFirstNamesFontStyle":
							// LoadFontStyle reads the behavior attribute and flag children of this
							// element, and uses the saved schema version to decide whether the
							// attribute is present.
							_ambiguityResolvingAddFirstNamesFontStyle = LoadFontStyle(r, _savedSchemaVersion);
							break;
						case "AmbiguityResolvingAddFirstNamesMiddleNameFormat":
                            _ambiguityResolvingAddFirstNamesMiddleNameFormat = r.ReadEnum<NameFormat>();
							break;
						case "AmbiguityResolvingAddFirstNamesMiddleNameUsage":
                            _ambiguityResolvingAddFirstNamesMiddleNameUsage = r.ReadEnum<MiddleNameUsage>();
							break;
						// Older element name for the same setting. If both appear, whichever comes
						// later in the file wins.
						case "AmbiguityResolvingNameFormat": // Legacy
                            _ambiguityResolvingAddFirstNamesFirstNameFormat = r.ReadEnum<NameFormat>();
							break;
						case "AmbiguityResolvingAddFirstNamesNameOrder":
                            _ambiguityResolvingAddFirstNamesNameOrder = r.ReadEnum<PersonNameOrder>();
							break;
						case "AmbiguityResolvingShowAdditionalTemplateOptions":
							_ambiguityResolvingShowAdditionalTemplateOptions = r.ReadElementContentAsBoolean();
							break;
						case "AppendIdentifyingLetterTo":
							var appendIdentifyingLetterTo = r.ReadString();
							// The older value Token is renamed to CitationKey before parsing,
							// which matches the Token mapping in ParseReferencePropertyId.
							if (appendIdentifyingLetterTo == "Token")
							{
								appendIdentifyingLetterTo = "CitationKey";
							}
							_appendIdentifyingLetterTo = StringUtility.ParseEnum<AppendIdentifyingLetterTo>(appendIdentifyingLetterTo);
							break;
						case "AutoFirstLetterCapitalization":
                            _autoFirstLetterCapitalization = r.ReadEnum<AutoFirstLetterCapitalization>();
							break;
						case "BasedOnStyleName":
							_basedOnStyleName = r.ReadElementContentAsString();
							break;
						case "BuiltIn":
							_builtIn = r.ReadElementContentAsBoolean();
							break;
						case "ComponentParts":
							// Each ComponentPart child is read from its own subtree, so one part's
							// reader cannot run past the end of that part. Initializing stays true
							// for the whole block, including the migration steps below.
							using (var reader = r.ReadSubtree())
							{
								ComponentParts.Initializing = true;
								while (reader.ReadToFollowing("ComponentPart"))
								{
									using (var p = reader.ReadSubtree())
									{
										// The factory passes the saved schema version to
										// ComponentPart together with the reader, id and version
										// chosen by LoadUpdatableCitationStyleElement, which may
										// be a downloaded document instead of this subtree.
										var componentpart = LoadUpdatableCitationStyleElement(p, (r2, id, v) => new ComponentPart(this, r2, id, v, _savedSchemaVersion));
										// Parts the loader returns as null, and parts with no
										// elements, are dropped instead of being added.
										if (componentpart is null) continue;
										if (!componentpart.Elements.Any()) continue;
										ComponentParts.Add(componentpart);
									}
								}

								if (_savedSchemaVersion < new Version(2, 3, 5, 3))
								{
									var pp = ComponentParts.Add(ReferencePropertyId.IndexInBibliography.ToString());
									pp.Name = "{0}";
									pp.Elements.AddFieldElement(ReferencePropertyId.IndexInBibliography);
								}

								if (_savedSchemaVersion < new Version(2, 3, 5, 12))
								{
									var pp = ComponentParts.Add(ReferencePropertyId.FirstFootnoteCitationNumber.ToString());
									pp.Name = "{0}";
									pp.Elements.AddFieldElement(ReferencePropertyId.FirstFootnoteCitationNumber);
								}

								if (_savedSchemaVersion < new Version(2, 3, 9, 9) && !ComponentParts.TryGetItem(ReferencePropertyId.IndexInBibliography, out var cp))
								{
									cp = ComponentParts.Add(ReferencePropertyId.IndexInBibliography.ToString());
									cp.Name = "{0}";
									cp.Elements.AddFieldElement(ReferencePropertyId.IndexInBibliography);
								}
								
								if (_savedSchemaVersion < new Version(2, 4, 0, 5))
								{
									// Add CitationKey component
									if (!ComponentParts.TryGetItem(ReferencePropertyId.CitationKey, out cp))
									{
										cp = ComponentParts.Add(ReferencePropertyId.CitationKey.ToString());
										cp.Name = "{0}";
										cp.Elements.AddFieldElement(ReferencePropertyId.CitationKey);
									}
									
									// Add AuthorsOrEditorsOrOrganizations component
									if (!ComponentParts.TryGetItem(ReferencePropertyId.AuthorsOrEditorsOrOrganizations, out cp))
									{
										cp = ComponentParts.Add(ReferencePropertyId.AuthorsOrEditorsOrOrganizations.ToString());
										cp.Name = "{0}";
										cp.Elements.AddFieldElement(ReferencePropertyId.AuthorsOrEditorsOrOrganizations);
									}
								}

								if (_savedSchemaVersion < new Version(2, 4, 0, 6))
								{
									// Add LeftParenthesis component
									if (!ComponentParts.TryGetItem("(", StringComparison.Ordinal, out cp))
									{
										cp = ComponentParts.Add("(");
										cp.Name = "(";
										cp.Elements.AddLiteralElement("(", ElementApplyCondition.Always, FontStyle.SameAsNext, "LeftParenthesis");
										cp.PunctuationAfter.Text = string.Empty;
										cp.PunctuationBefore.Text = string.Empty;
									}
									
									// Add RightParenthesis component
									if (!ComponentParts.TryGetItem(")", StringComparison.Ordinal, out cp))
									{
										cp = ComponentParts.Add(")");
										cp.Name = ")";
										cp.Elements.AddLiteralElement(")", ElementApplyCondition.Always, FontStyle.SameAsPrevious, "RightParenthesis");
										cp.PunctuationAfter.Text = string.Empty;
										cp.PunctuationBefore.Text = string.Empty;
									}
								}
								
								if (_savedSchemaVersion < new Version(2, 4, 0, 8) && !ComponentParts.TryGetItem(ReferencePropertyId.SeriesTitleEditors, out cp))
								{
									cp = ComponentParts.Add(ReferencePropertyId.SeriesTitleEditors.ToString());
									cp.Name = "{0}";
									cp.Elements.AddFieldElement(ReferencePropertyId.SeriesTitleEditors);
								}
						
								// Below schema 6, a Translators part is added when missing, and
								// then every part whose element list is null or empty is removed.
								if (_savedSchemaVersion < new Version(6, 0, 0, 0))
								{
									if (!ComponentParts.TryGetItem(ReferencePropertyId.Translators, out cp))
									{
										cp = ComponentParts.Add(ReferencePropertyId.Translators.ToString());
										cp.Name = "{0}";
										cp.Elements.AddFieldElement(ReferencePropertyId.Translators);
									}

									ComponentParts.RemoveAll(item => item.Elements == null || !item.Elements.Any());
								}

								if (_savedSchemaVersion < new Version(6, 0, 0, 1))
								{
									if (!ComponentParts.TryGetItem(ReferencePropertyId.EditionNumberResolved, out cp))
									{
										cp = ComponentParts.Add(ReferencePropertyId.EditionNumberResolved.ToString());
										cp.Name = "{0}";
										cp.Elements.AddFieldElement(ReferencePropertyId.EditionNumberResolved);
									}
								}
								
								ComponentParts.Initializing = false;
							}
							break;
						case "ContentVersion":
							var contentVersionInnerXml = r.ReadElementContentAsString();
							// A dotted value such as "2.0" is treated as 1. Anything else must
							// parse as an integer, so "3" gives 3, and non-numeric text makes
							// Convert.ToInt32 throw.
							if (contentVersionInnerXml.IndexOf(".") != -1)
							{
								_contentVersion = 1;
							}
							else
							{
								_contentVersion = Convert.ToInt32(contentVersionInnerXml);
							}
							break;
						case "CitationSystem":
							_citationSystem = StringUtility.ParseEnum<CitationSystem>(r.ReadString());
							// Other is not kept; it is read as InTextCitation.
							if (_citationSystem == CitationSystem.Other)
							{
								_citationSystem = CitationSystem.InTextCitation;
							}
							break;
						case "ConcentrationArea":
							_concentrationArea = StringUtility.ParseEnum<ConcentrationArea>(r.ReadString());
							break;
						case "ConcentrationAreas":
							// Read for shared library styles from project version 3.5 and above
							ConcentrationArea = DataExchange.TransformerConverter.ParseConcentrationArea(r.ReadElementContentAsString());
							break;
						case "CreatedBy":
							// Names and help text are trimmed of surrounding newlines, tabs and
							// spaces, so indentation around the element text does not end up in
							// the value.
							_createdBy = r.ReadElementContentAsString().Trim('\n', '\t', ' ');
							break;
						case "CreatedOn":
							// Loaded dates are converted to local time.
							_createdOn = r.ReadElementContentAsDateTime().ToLocalTime();
							break;
						case "Culture":
							// Only the two-letter language code is stored, so a file value such as
							// "en-GB" becomes "en". GetCultureInfo throws for a culture name it
							// does not recognize.
							_cultureName = System.Globalization.CultureInfo.GetCultureInfo(r.ReadElementContentAsString()).TwoLetterISOLanguageName;
							break;
						
						case "CustomTemplateConditions":
							// Custom template conditions are read like component parts, one
							// subtree per child. Only null results are skipped; a condition is
							// kept regardless of its content.
							using (var reader = r.ReadSubtree())
							{
								CustomTemplateConditions.Initializing = true;
								while (reader.ReadToFollowing("CustomTemplateCondition"))
								{
									using (var subtree = reader.ReadSubtree())
									{
										var customTemplateCondition = LoadUpdatableCitationStyleElement(subtree, (r2, id, v) => new CustomTemplateCondition(this, r2, id, v));
										if (customTemplateCondition != null)
										{
											_customTemplateConditions.Add(customTemplateCondition);
										}
									}
								}
								CustomTemplateConditions.Initializing = false;
							}
							break;

						case "CitationFormatOption1Name":
							_citationFormatOption1Name = r.ReadElementContentAsString().Trim('\n', '\t', ' ');
							break;
						case "CitationFormatOption1Description":
							_citationFormatOption1Description = r.ReadElementContentAsString();
							break;
						case "CitationFormatOption2Name":
							_citationFormatOption2Name = r.ReadElementContentAsString().Trim('\n', '\t', ' ');
							break;
						case "CitationFormatOption2Description":
							_citationFormatOption2Description = r.ReadElementContentAsString();
							break;
						case "CitationFormatOption3Name":
							_citationFormatOption3Name = r.ReadElementContentAsString().Trim('\n', '\t', ' ');
							break;
						case "CitationFormatOption3Description":
							_citationFormatOption3Description = r.ReadElementContentAsString();
							break;
						case "HelpContext":
							_helpContext = r.ReadElementContentAsString().Trim('\n', '\t', ' ');
							break;
						case "Keywords":
							_keywords = r.ReadElementContentAsString();
							break;
						case "LastTemplateUseCase":
							_lastTemplateUseCase = r.ReadElementContentAsString();
							break;
						case "MasterId":
							var masterIdstring = r.ReadElementContentAsString();
							// An empty MasterId element leaves the style without a master id.
							// Otherwise the text must be a valid Guid, or the Guid constructor
							// throws.
							if (string.IsNullOrEmpty(masterIdstring))
							{
								_masterId = null;
							}
							else
							{
								_masterId = new Guid(masterIdstring);
							}
							break;
						case "ModifiedBy":
							_modifiedBy = r.ReadElementContentAsString().Trim('\n', '\t', ' ');
							break;
						case "ModifiedOn":
							_modifiedOn = r.ReadElementContentAsDateTime().ToLocalTime();
							break;
						case "Name":
							_name = r.ReadElementContentAsString();
							// A file whose saved schema is 7.0 or higher is rejected as soon as
							// its Name has been read, so the exception can report the name. The
							// check relies on SchemaVersion appearing before Name, which is how
							// Save writes them.
							if (_savedSchemaVersion >= new Version(7, 0)) throw new CitationStyleNewerThanCitaviVersionException(_fileName, _name, _id, _savedSchemaVersion);
							break;
						case "Notes":
							_notes = r.ReadElementContentAsString();
							break;
						// Parent component parts get a similar migration. Only null parts are
						// skipped on read, and empty parts are removed only for files below schema
						// 6.
						case "ParentComponentParts":
							using (var reader = r.ReadSubtree())
							{
								ParentComponentParts.Initializing = true;

								while (reader.ReadToFollowing("ComponentPart"))
								{
									using (var subtree = reader.ReadSubtree())
									{
										var componentPart = LoadUpdatableCitationStyleElement(subtree, (r2, id, v) => new ComponentPart(this, r2, id, v, _savedSchemaVersion));
										if (componentPart is null) continue;
										ParentComponentParts.Add(componentPart);
									}
								}

								if (_savedSchemaVersion < new Version(2, 3, 5, 3))
								{
									var cp = ParentComponentParts.Add(ReferencePropertyId.IndexInBibliography.ToString());
									cp.Name = "{0}";
									cp.Elements.AddFieldElement(ReferencePropertyId.IndexInBibliography);
								}

								if (_savedSchemaVersion < new Version(2, 3, 5, 12))
								{
									var cp = ParentComponentParts.Add(ReferencePropertyId.FirstFootnoteCitationNumber.ToString());
									cp.Name = "{0}";
									cp.Elements.AddFieldElement(ReferencePropertyId.FirstFootnoteCitationNumber);
								}
								
								if (_savedSchemaVersion <= new Version(2, 4, 0, 5))
								{
									ComponentPart cp;
									
									// Add CitationKey component
									if (!ComponentParts.TryGetItem(ReferencePropertyId.CitationKey, out cp))
									{
										cp = ParentComponentParts.Add(ReferencePropertyId.CitationKey.ToString());
										cp.Name = "{0}";
										cp.Elements.AddFieldElement(ReferencePropertyId.CitationKey);
									}
									
									// Add AuthorsOrEditorsOrOrganizations component
									if (!ComponentParts.TryGetItem(ReferencePropertyId.AuthorsOrEditorsOrOrganizations, out cp))
									{
										cp = ParentComponentParts.Add(ReferencePropertyId.AuthorsOrEditorsOrOrganizations.ToString());
										cp.Name = "{0}";
										cp.Elements.AddFieldElement(ReferencePropertyId.AuthorsOrEditorsOrOrganizations);
									}
								}
								
								if (_savedSchemaVersion < new Version(2, 4, 0, 6))
								{
									// Add LeftParenthesis component
									if (!ComponentParts.TryGetItem("(", StringComparison.Ordinal, out var cp))
									{
										cp = ComponentParts.Add("(");
										cp.Name = "(";
										cp.Elements.AddLiteralElement("(", ElementApplyCondition.Always, "LeftParenthesis");
										cp.PunctuationAfter.Text = string.Empty;
										cp.PunctuationBefore.Text = string.Empty;
									}
									
									// Add RightParenthesis component
									if (!ComponentParts.TryGetItem(")", StringComparison.Ordinal, out cp))
									{
										cp = ComponentParts.Add(")");
										cp.Name = ")";
										cp.Elements.AddLiteralElement(")", ElementApplyCondition.Always, "RightParenthesis");
										cp.PunctuationAfter.Text = string.Empty;
										cp.PunctuationBefore.Text = string.Empty;
									}
								}

								if (_savedSchemaVersion < new Version(6, 0, 0, 0))
								{
									ParentComponentParts.RemoveAll(item => item.Elements == null || !item.Elements.Any());
								}
							}
							ParentComponentParts.Initializing = false;
							break;
						case "Replacements":
							// Stored raw. A missing or empty value is replaced by
							// _defaultReplacements after the loop.
							_replacements = r.ReadElementContentAsString();
							break;
						case "RuleSets":
							using (var reader = r.ReadSubtree())
							{
								// The first attribute of each RuleSet element names the rule set
								// it fills. The reader returns to the element before taking its
								// subtree, so the rule set's Load sees the whole element. Names
								// other than the four handled here are ignored.
								while (reader.ReadToFollowing("RuleSet"))
								{
									reader.MoveToFirstAttribute();
									var ruleSetName = reader.ReadContentAsString();
									switch (ruleSetName)
									{
										case "Bibliography":
											reader.MoveToElement();
											using (var sub = reader.ReadSubtree())
											{
												BibliographyRuleSet.Load(this, sub, _savedSchemaVersion);
											}
											break;
										case "Footnote":
											reader.MoveToElement();
											using (var sub = reader.ReadSubtree())
											{
												FootnoteRuleSet.Load(this, sub, _savedSchemaVersion);
											}
											break;
										case "InTextCitation":
											reader.MoveToElement();
											using (var sub = reader.ReadSubtree())
											{
												InTextCitationRuleSet.Load(this, sub, _savedSchemaVersion);
											}
											break;
										// Quotation rule sets are not kept as a rule set of their
										// own. They are loaded into a throwaway in-text rule set.
										// Each use case whose first template has component parts
										// is re-parented to InTextCitationRuleSet and replaces the
										// same-keyed use case there at the same position. Use
										// cases with an empty first template leave the in-text one
										// unchanged.
										case "Quotation":
											var rs = new InTextCitationRuleSet(this);
											reader.MoveToElement();
											using (var sub = reader.ReadSubtree())
											{
												rs.Load(this, sub, _savedSchemaVersion);
											}

											foreach (var uq in rs.TemplateUseCases)
											{
												if (uq.Templates[0].ComponentParts.Any())
												{
													// Get old use case from template sets and replace by quotation
													var uc2 = InTextCitationRuleSet.TemplateUseCases[uq.Key];
													var uq2 = InTextCitationRuleSet.TemplateUseCases.IndexOf(uc2);
													uq.SetRuleSet(InTextCitationRuleSet);
													InTextCitationRuleSet.TemplateUseCases.Items.Remove(uc2);
													InTextCitationRuleSet.TemplateUseCases.Items.Insert(uq2, uq);
												}
											}
											break;
									}
								}
							}
							break;
						case "SchemaVersion":
							// This element must precede the elements whose migrations depend on
							// it; Save writes it second among the child elements.
							_savedSchemaVersion = new Version(r.ReadElementContentAsString());
							break;
					}
				}
			}
			
			// Covers both a missing and an empty Replacements element.
			if (string.IsNullOrEmpty(_replacements))
			{
				_replacements = _defaultReplacements;
			}

			// Migration for files below 6.0.0.1. It runs after all elements are read because it
			// needs the finished rule sets. In the in-text and footnote rule sets that do not
			// apply same-as-previous conditions to multiple citations, every conditional template
			// that tests any of the five same-as-previous conditions also gets
			// PreviousReferenceIsNotPartOfMultipleCitation, unless it already has it.
			if (_savedSchemaVersion < new Version(6, 0, 0, 1))
			{
				var ruleSets = new List<RuleSet>();
				if (!InTextCitationRuleSet.UseSameReferenceAsPreviousConditionsForMultipleCitations)
				{
					ruleSets.Add(InTextCitationRuleSet);
				}
				if (!FootnoteRuleSet.UseSameReferenceAsPreviousConditionsForMultipleCitations)
				{
					ruleSets.Add(FootnoteRuleSet);
				}

				foreach (var ruleSet in ruleSets)
				{
					// Only ConditionalTemplate instances carry conditions, so all other templates
					// are skipped.
					foreach (var templateCondition in ruleSet.TemplateUseCases.SelectMany(useCase => useCase.Templates).Where(a => a is ConditionalTemplate).Select(a => a as ConditionalTemplate))
					{
						// Lazy query over the template's conditions. Each Contains call
						// re-enumerates it, and all those calls finish before Add changes the
						// underlying collection.
						var conditions = templateCondition.Conditions.Where(condition => condition is BuiltInTemplateCondition).Select(condition => condition as BuiltInTemplateCondition);

						if (conditions.Contains(BuiltInTemplateCondition.SameReferenceAsPrevious) ||
						    conditions.Contains(BuiltInTemplateCondition.SameReferenceAndSamePageAsPrevious) ||
						    conditions.Contains(BuiltInTemplateCondition.SameAuthorsAsPrevious) ||
						    conditions.Contains(BuiltInTemplateCondition.SameEditorsAsPrevious) ||
						    conditions.Contains(BuiltInTemplateCondition.SameAuthorsOrEditorsOrOrganizationsAsPrevious))
						{
							if (!conditions.Contains(BuiltInTemplateCondition.PreviousReferenceIsNotPartOfMultipleCitation))
							{
								templateCondition.Conditions.Add(BuiltInTemplateCondition.PreviousReferenceIsNotPartOfMultipleCitation);
							}
						}
					}
				}
			}
			
		}

		/// <summary>
		/// Creates a new style from scratch, with the culture taken from the current thread as a
		/// two-letter code, the default replacements, a cleaned name, the default component parts
		/// and one fallback-template use case per reference type and parent combination. The dirty
		/// flag is cleared last, so a fresh style starts clean whatever the setup steps set.
		/// </summary>
		public CitationStyle(string name)
			: this()
		{
			_cultureName = System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
			_replacements = _defaultReplacements;
			_citationSystem = CitationSystem.InTextCitation;
			_name = StringUtility.Clean(name, NameIllegalCharacters);
			InitializeComponentParts();
			InitializeTemplateUseCases();
			_dirty = false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Like most content setters below, assigning an equal value does nothing, and any change
		/// marks the style dirty through SetDirty(true).
		/// </summary>
		public string Abbreviations
		{
			get { return _abbreviations; }
			set
			{
				if (value == _abbreviations) return;
				_abbreviations = value;
				SetDirty(true);
			}
		}

		public AmbiguityResolving AmbiguityResolving
		{
			get { return _ambiguityResolving; }
			set
			{
				if (_ambiguityResolving == value) return;
				_ambiguityResolving = value;
				SetDirty(true);
			}
		}

		public NameFormat AmbiguityResolvingAddFirstNamesFirstNameFormat
		{
			get { return _ambiguityResolvingAddFirstNamesFirstNameFormat; }
			set
			{
				if (value == _ambiguityResolvingAddFirstNamesFirstNameFormat)
					return;
				_ambiguityResolvingAddFirstNamesFirstNameFormat = value;
				SetDirty(true);
			}
		}

		public FontStyle AmbiguityResolvingAddFirstNamesFontStyle
		{
			get { return _ambiguityResolvingAddFirstNamesFontStyle; }
			set
			{
				if (value == _ambiguityResolvingAddFirstNamesFontStyle)
					return;
				_ambiguityResolvingAddFirstNamesFontStyle = value;
				SetDirty(true);
			}
		}

		public NameFormat AmbiguityResolvingAddFirstNamesMiddleNameFormat
		{
			get { return _ambiguityResolvingAddFirstNamesMiddleNameFormat; }
			set
			{
				if (value == _ambiguityResolvingAddFirstNamesMiddleNameFormat)
					return;
				_ambiguityResolvingAddFirstNamesMiddleNameFormat = value;
				SetDirty(true);
			}
		}

		public MiddleNameUsage AmbiguityResolvingAddFirstNamesMiddleNameUsage
		{
			get { return _ambiguityResolvingAddFirstNamesMiddleNameUsage; }
			set
			{
				if (value == _ambiguityResolvingAddFirstNamesMiddleNameUsage)
					return;
				_ambiguityResolvingAddFirstNamesMiddleNameUsage = value;
				SetDirty(true);
			}
		}

		public PersonNameOrder AmbiguityResolvingAddFirstNamesNameOrder
		{
			get { return _ambiguityResolvingAddFirstNamesNameOrder; }
			set
			{
				if (value == _ambiguityResolvingAddFirstNamesNameOrder)
					return;
				_ambiguityResolvingAddFirstNamesNameOrder = value;
				SetDirty(true);
			}
		}

		public bool AmbiguityResolvingShowAdditionalTemplateOptions
		{
			get { return _ambiguityResolvingShowAdditionalTemplateOptions; }
			set
			{
				if (_ambiguityResolvingShowAdditionalTemplateOptions == value) return;
				_ambiguityResolvingShowAdditionalTemplateOptions = value;
				SetDirty(true);
			}
		}

		public AppendIdentifyingLetterTo AppendIdentifyingLetterTo
		{
			get { return _appendIdentifyingLetterTo; }
			set
			{
				if (value != _appendIdentifyingLetterTo)
				{
					_appendIdentifyingLetterTo = value;
					SetDirty(true);
				}
			}
		}

		public AutoFirstLetterCapitalization AutoFirstLetterCapitalization
		{
			get { return _autoFirstLetterCapitalization; }
			set
			{
				if (value != _autoFirstLetterCapitalization)
				{
					_autoFirstLetterCapitalization = value;
					SetDirty(true);
				}
			}
		}

		public string BasedOnStyleName
		{
			get { return _basedOnStyleName; }
			set
			{
				if (value == _basedOnStyleName) return;
				_basedOnStyleName = value;
				SetDirty(true);
			}
		}

		public BibliographyRuleSet BibliographyRuleSet
		{
			get { return _bibliographyRuleSet; }
		}

		/// <summary>
		/// BuiltIn, ContentVersion, FileName, Id, MasterId and LastTemplateUseCase can be set
		/// without marking the style dirty.
		/// </summary>
		public bool BuiltIn
		{
			get { return _builtIn; }
			set { _builtIn = value; }
		}

		public CitationSystem CitationSystem
		{
			get { return _citationSystem; }
			set
			{
				if (value == _citationSystem) return;
				_citationSystem = value;
				SetDirty(true);
			}
		}

		public string CitationFormatOption1Name
		{
			// A blank stored name reads as "1" ("2" and "3" for the other options). Because Save
			// writes the getter's value, a blank name is saved as that digit.
			get { return !string.IsNullOrWhiteSpace(_citationFormatOption1Name) ? _citationFormatOption1Name : "1"; }
			set
			{
				// The value is cleaned before the comparison, so input that differs only in what
				// Clean removes does not dirty the style.
				value = StringUtility.Clean(value);
				if (value == _citationFormatOption1Name) return;
				_citationFormatOption1Name = value;
				SetDirty(true);
			}
		}

		public string CitationFormatOption1Description
		{
			get { return _citationFormatOption1Description; }
			set
			{
				value = StringUtility.Clean(value);
				if (value == _citationFormatOption1Description) return;
				_citationFormatOption1Description = value;
				SetDirty(true);
			}
		}

		public string CitationFormatOption2Name
		{
			get { return !string.IsNullOrWhiteSpace(_citationFormatOption2Name) ? _citationFormatOption2Name : "2"; }
			set
			{
				value = StringUtility.Clean(value);
				if (value == _citationFormatOption2Name) return;
				_citationFormatOption2Name = value;
				SetDirty(true);
			}
		}

		public string CitationFormatOption2Description
		{
			get { return _citationFormatOption2Description; }
			set
			{
				value = StringUtility.Clean(value);
				if (value == _citationFormatOption2Description) return;
				_citationFormatOption2Description = value;
				SetDirty(true);
			}
		}

		public string CitationFormatOption3Name
		{
			get { return !string.IsNullOrWhiteSpace(_citationFormatOption3Name) ? _citationFormatOption3Name : "3"; }
			set
			{
				value = StringUtility.Clean(value);
				if (value == _citationFormatOption3Name) return;
				_citationFormatOption3Name = value;
				SetDirty(true);
			}
		}

		public string CitationFormatOption3Description
		{
			get { return _citationFormatOption3Description; }
			set
			{
				value = StringUtility.Clean(value);
				if (value == _citationFormatOption3Description) return;
				_citationFormatOption3Description = value;
				SetDirty(true);
			}
		}

		public Version CitaviVersion
		{
			get { return _citaviVersion; }
			// Only the reader assigns this through the property; Save and the copy-back method
			// write the field directly.
			private set { _citaviVersion = value; }
		}

		public CitationStyleComponentPartCollection ComponentParts
		{
			get { return _componentParts; }
		}

		public ConcentrationArea ConcentrationArea
		{
			get { return _concentrationArea; }
			set
			{
				if (value == _concentrationArea) return;
				_concentrationArea = value;
				SetDirty(true);
			}
		}

		public int ContentVersion
		{
			get { return _contentVersion; }
			set { _contentVersion = value; }
		}

		public static FontStyle DefaultFontStyle
		{
			get { return FontStyle.None; }
		}

		public string CreatedBy
		{
			get { return _createdBy ?? string.Empty; }
			// Null reads as empty. Unlike the other content setters, this one marks the style
			// dirty even when the value is unchanged.
			set
			{
				_createdBy = value;
				SetDirty(true);
			}
		}

		public DateTime CreatedOn
		{
			get { return _createdOn; }
		}

		public CitationStyleCustomTemplateConditionCollection CustomTemplateConditions
		{
			get { return _customTemplateConditions; }
		}

		public System.Globalization.CultureInfo Culture
		{
			get
			{
				// Looks up a culture from the stored two-letter code through
				// CultureUtility.TryGetCultureInfo, also passing "en". The boolean result is not
				// used; ci is returned as the call leaves it.
				System.Globalization.CultureUtility.TryGetCultureInfo(_cultureName, "en", out var ci);
				return ci;
			}
			set
			{
				// The comparison uses the two-letter language only and ignores case, so switching
				// from en-US to en-GB is not a change, and the region is never stored.
				if (value.TwoLetterISOLanguageName.Equals(_cultureName, StringComparison.OrdinalIgnoreCase))
					return;
				_cultureName = value.TwoLetterISOLanguageName;
				SetDirty(true);
			}
		}

		public bool Dirty
		{
			get { return _dirty; }
		}

		public string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}

		public FootnoteRuleSet FootnoteRuleSet
		{
			get { return _footnoteRuleSet; }
		}

		public string HelpContext
		{
			get { return _helpContext; }
			set
			{
				// Equality is judged on RTF content through RtfUtility.HasEqualRtfContent, not on
				// the raw string, so differences the utility treats as equal do not dirty the
				// style.
				if (RtfUtility.HasEqualRtfContent(value, _helpContext)) return;
				_helpContext = value;
				SetDirty(true);
			}
		}

		/// <summary>
		/// Checks component-part filters, then custom template conditions, then custom sortings,
		/// and stops at the first failure. Because each check is a lazy iterator that compiles
		/// items as it goes, items after the first failure are not compiled by this call.
		/// </summary>
		public bool HasCompilationErrors
		{
			get
			{
				if (GetUncompilableComponentPartFilters().Any())
					return true;

				if (GetUncompilableCustomTemplateConditions().Any())
					return true;

				if (GetUncompilableCustomMacroCitationComparers().Any())
					return true;

				return false;
			}
		}

		public Guid Id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		public Guid? MasterId
		{
			get { return _masterId; }
			set { _masterId = value; }
		}

		public InTextCitationRuleSet InTextCitationRuleSet
		{
			get { return _inTextCitationRuleSet; }
		}

		public bool IsSpaceBeforeCitationRequired
		{
			get
			{
				// Computed once and cached until SetDirty flips the dirty flag. Only an
				// InTextReferenceNumber style whose analysis reports that it uses the bibliography
				// index and shows it in superscript in short citations yields false; every other
				// style yields true.
				if (!_isSpaceBeforeCitationRequired.HasValue)
				{
					if (CitationSystem == CitationSystem.InTextReferenceNumber)
					{
						var analysis = new CitationStyleAnalysis(this);
						if (analysis.GeneralUsesIndexInBibliography == StyleFinderStyleUsesProperty.Yes &&
						    analysis.ShortCitationIndexInBibliographyUsesSuperscript == StyleFinderStyleUsesProperty.Yes)
						{
							_isSpaceBeforeCitationRequired = false;
						}
						else
						{
							_isSpaceBeforeCitationRequired = true;
						}
					}
					else
					{
						_isSpaceBeforeCitationRequired = true;
					}
				}
				return _isSpaceBeforeCitationRequired.Value;
			}
		}

		public string Keywords
		{
			get { return _keywords; }
			set
			{
				if (value == _keywords) return;
				_keywords = value;
				SetDirty(true);
			}
		}

		public string LastTemplateUseCase
		{
			get { return _lastTemplateUseCase; }
			set
			{
				if (value == _lastTemplateUseCase) return;
				_lastTemplateUseCase = value;
			}
		}

		public string ModifiedBy
		{
			get { return _modifiedBy ?? string.Empty; }
			set
			{
				value = StringUtility.Clean(value);

				// Ordinal comparison after cleaning. A null stored value never compares equal, so
				// the first assignment always dirties the style.
				if (value.Equals(_modifiedBy, StringComparison.Ordinal))
					return;

				_modifiedBy = value;
				SetDirty(true);
			}
		}

		public DateTime ModifiedOn
		{
			get { return _modifiedOn; }
		}

		public string Name
		{
			get
			{
				// An unnamed style takes its name from the file name without extension, so
				// "MyStyle.ccs" gives "MyStyle", and the result is cached in _name.
				if (string.IsNullOrEmpty(_name) && !string.IsNullOrEmpty(_fileName))
				{
					_name = System.IO.Path.GetFileNameWithoutExtension(_fileName);
				}
				return _name;
			}
			set
			{
				value = StringUtility.Clean(value, NameIllegalCharacters);
				// The comparison uses the getter, so for an unnamed style that has a file name,
				// the file-derived name is filled in before comparing.
				if (value != Name)
				{
					_name = value;
					SetDirty(true);
				}
			}
		}

		public string Notes
		{
			get { return _notes; }
			set
			{
				// The stored notes are normalized with CleanNewlines before comparing, so a value
				// that differs only in what CleanNewlines changes is not a change. The cleaned and
				// normalized value is what gets stored.
				value = StringUtility.CleanNewlines(StringUtility.Clean(value));
				if (value != StringUtility.CleanNewlines(_notes))
				{
					_notes = value;
					SetDirty(true);
				}
			}
		}

		public CitationStyleComponentPartCollection ParentComponentParts
		{
			get { return _parentComponentParts; }
		}

		public string Replacements
		{
			get { return _replacements; }
			set
			{
				// A changed value also discards the parsed dictionary, so the next
				// ReplacementsDictionary access rebuilds it.
				if (value == Replacements)
					return;
				_replacements = value;
				_replacementsDictionary = null;
				SetDirty(true);
			}
		}

		internal Dictionary<string, string> ReplacementsDictionary
		{
			// Built under the lock on the first access after a change. The text is split on '|'
			// and read as pairs at even and odd positions. A value of "~" means replace with
			// nothing, empty keys are skipped, and for a duplicate key the first pair wins.
			// Example: "a|b|x|~|a|c" gives a→b and x→"". With an odd number of elements the last
			// one has no partner and is ignored.
			get
			{
				lock (_replacementsDictionaryLock)
				{
					if (_replacementsDictionary == null)
					{
						// A null or empty Replacements text gives an empty dictionary, not null.
						if (string.IsNullOrEmpty(Replacements))
						{
							_replacementsDictionary = new Dictionary<string, string>();
						}
						else
						{
							var replacements = Replacements.Split(Splitter);
							for (var i = 0; i < replacements.Length - 1; i++)
							{
								// The two-character text backslash-t is turned into a real tab in
								// every element except the last.
								replacements[i] = replacements[i].Replace("\\t", "\t");
							}
							_replacementsDictionary = new Dictionary<string, string>(replacements.Length / 2);
							for (var i = 0; i < replacements.Length - 1; i++, i++)
							{
								if (!string.IsNullOrEmpty(replacements[i]))
								{
									if (replacements[i + 1] == "~")
									{
										if (!_replacementsDictionary.ContainsKey(replacements[i]))
										{
											_replacementsDictionary.Add(replacements[i], string.Empty);
										}
									}
									else if (!_replacementsDictionary.ContainsKey(replacements[i]))
									{
										_replacementsDictionary.Add(replacements[i], replacements[i + 1]);
									}
								}
							}
						}
					}
					// Callers receive the shared instance. A later Replacements change discards it
					// rather than editing it.
					return _replacementsDictionary;
				}
			}
		}

		public bool RequiresPageInPublicationCalculation
		{
			get
			{
				// True as soon as any template in any use case of the three rule sets needs page
				// numbers. The paragraph and caption checks below look only at the footnote and
				// in-text rule sets.
				var rulesSets = new RuleSet[]{
					FootnoteRuleSet,
					InTextCitationRuleSet,
					BibliographyRuleSet
				};
				foreach (var ruleSet in rulesSets)
				{
					foreach (var useCase in ruleSet.TemplateUseCases)
					{
						if (useCase.Templates.Any(template => template.RequiresPageInPublicationCalculation))
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		public bool RequiresParagraphInPublicationCalculation
		{
			get
			{
				var rulesSets = new RuleSet[]{
					FootnoteRuleSet,
					InTextCitationRuleSet,
				};
				foreach (var ruleSet in rulesSets)
				{
					foreach (var useCase in ruleSet.TemplateUseCases)
					{
						if (useCase.Templates.Any(template => template.RequiresParagraphInPublicationCalculation))
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		public bool RequiresIsPartOfCaptionCalculation
		{
			get
			{
				var rulesSets = new RuleSet[]{
					FootnoteRuleSet,
					InTextCitationRuleSet,
				};
				foreach (var ruleSet in rulesSets)
				{
					foreach (var useCase in ruleSet.TemplateUseCases)
					{
						if (useCase.Templates.Any(template => template.RequiresIsPartOfCaptionCalculation))
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		internal CitationStylePreview Preview
		{
			get
			{
				// Created lazily for this style and reused on later accesses.
				if (_preview == null) _preview = new CitationStylePreview(this);
				return _preview;
			}
		}

		public RuleSetCollection RuleSets
		{
			// Returns a new collection on every access, always in bibliography, footnote, in-text
			// order. Save and InitializeTemplateUseCases iterate it in that order.
			get { return new RuleSetCollection(this, new RuleSet[] { BibliographyRuleSet, FootnoteRuleSet, InTextCitationRuleSet }); }
		}

		public Version SchemaVersion
		{
			get { return _schemaVersion; }
		}

		public Version SavedSchemaVersion
		{
			get { return _savedSchemaVersion; }
			private set { _savedSchemaVersion = value; }
		}

		public bool UsesAnyFormatOption
		{
			get
			{
				// Scans footnote, then in-text, then bibliography use cases, and returns at the
				// first template that reports use. The three single-option properties below follow
				// the same order.
				foreach (var tuq in FootnoteRuleSet.TemplateUseCases)
				{
					if (tuq.Templates.Any(template => template.UsesAnyFormatOption))
					{
						return true;
					}
				}

				foreach (var tuq in InTextCitationRuleSet.TemplateUseCases)
				{
					if (tuq.Templates.Any(template => template.UsesAnyFormatOption))
					{
						return true;
					}
				}

				foreach (var tuq in BibliographyRuleSet.TemplateUseCases)
				{
					if (tuq.Templates.Any(template => template.UsesAnyFormatOption))
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool UsesFormatOption1
		{
			get
			{
				foreach (var tuq in FootnoteRuleSet.TemplateUseCases)
				{
					if (tuq.Templates.Any(template => template.UsesFormatOption1))
					{
						return true;
					}
				}

				foreach (var tuq in InTextCitationRuleSet.TemplateUseCases)
				{
					if (tuq.Templates.Any(template => template.UsesFormatOption1))
					{
						return true;
					}
				}

				foreach (var tuq in BibliographyRuleSet.TemplateUseCases)
				{
					if (tuq.Templates.Any(template => template.UsesFormatOption1))
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool UsesFormatOption2
		{
			get
			{
				foreach (var tuq in FootnoteRuleSet.TemplateUseCases)
				{
					if (tuq.Templates.Any(template => template.UsesFormatOption2))
					{
						return true;
					}
				}

				foreach (var tuq in InTextCitationRuleSet.TemplateUseCases)
				{
					if (tuq.Templates.Any(template => template.UsesFormatOption2))
					{
						return true;
					}
				}

				foreach (var tuq in BibliographyRuleSet.TemplateUseCases)
				{
					if (tuq.Templates.Any(template => template.UsesFormatOption2))
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool UsesFormatOption3
		{
			get
			{
				foreach (var tuq in FootnoteRuleSet.TemplateUseCases)
				{
					if (tuq.Templates.Any(template => template.UsesFormatOption3))
					{
						return true;
					}
				}

				foreach (var tuq in InTextCitationRuleSet.TemplateUseCases)
				{
					if (tuq.Templates.Any(template => template.UsesFormatOption3))
					{
						return true;
					}
				}
				foreach (var tuq in BibliographyRuleSet.TemplateUseCases)
				{
					if (tuq.Templates.Any(template => template.UsesFormatOption3))
					{
						return true;
					}
				}
				return false;
			}
		}

		#endregion

		#region Methods

		public void AssignNewId()
		{
			// Gives the style a fresh id without touching MasterId or the dirty flag.
			_id = Guid.NewGuid();
		}

		public CitationStyle Clone()
		{
			// Both flags are true, so the copy is a non-built-in style with a new id and no master
			// id.
			return Clone(true, true);
		}

		public CitationStyle Clone(bool resetBuiltInToFalse, bool changeId)
		{
			CitationStyle clonedCitationStyle;

			// Deep copy through an in-memory BinaryFormatter round trip, so the copy shares no
			// mutable objects with this style. The NonSerialized members (event handlers, working
			// clone, parsed replacements, preview, service manager) are null in the copy.
			// resetBuiltInToFalse makes the copy a user style without a master id, and changeId
			// gives it a new id and also drops the master id.
			var binaryFormatter = new BinaryFormatter();
			using (var ms = new System.IO.MemoryStream())
			{
				binaryFormatter.Serialize(ms, this);
				ms.Flush();
				ms.Seek(0, System.IO.SeekOrigin.Begin);
				clonedCitationStyle = (CitationStyle)binaryFormatter.Deserialize(ms);
				if (_helpContext != null) _helpContext = _helpContext.Trim('\n', '\t', ' ');
			}
			if (resetBuiltInToFalse)
			{
				clonedCitationStyle._builtIn = false;
				clonedCitationStyle._masterId = null;
			}
			if (changeId)
			{
				clonedCitationStyle._id = Guid.NewGuid();
				clonedCitationStyle._masterId = null;
			}
			return clonedCitationStyle;
		}

		/// <summary>
		/// Replaces any existing working clone with a fresh deep copy of this style and returns it.
		/// Serialization failures are reported to telemetry and rethrown. Edits to the clone reach
		/// this style only through CopyWorkingCloneBackToProductiveStyle.
		/// </summary>
		public CitationStyle CopyProductiveStyleToWorkingClone()
		{
			using (var memoryStream = new System.IO.MemoryStream())
			{
				var binaryFormatter = new BinaryFormatter();
				try
				{
					binaryFormatter.Serialize(memoryStream, this);
					memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
					_workingClone = (CitationStyle)binaryFormatter.Deserialize(memoryStream);
					return _workingClone;
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Copies all properties of the working clone back to the productive citation style object.
		/// This method keeps working with the working clob afterwards.
		/// </summary>
		public void CopyWorkingCloneBackToProductiveStyle()
		{
			CopyWorkingCloneBackToProductiveStyle(true);
		}

		/// <summary>
		/// Copies all properties of the working clone back to the productive citation style object.
		/// </summary>
		/// <param name="continueWorking">Determines if the method should continue working with the working clone succeeding to this method call.</param>
		public void CopyWorkingCloneBackToProductiveStyle(bool continueWorking)
		{
			// In case that continueWorking is true, we have to clone the stuff again said
			// because we might here have the situation where the same object instance is assigned as "this".
			CitationStyle citationStyle;
			// With continueWorking, the clone is copied once more, so this style takes over the
			// copy's parts and rule sets while _workingClone keeps its own objects. Without it,
			// the clone's own objects are handed over and the reference is dropped afterwards.
			if (continueWorking)
			{
				using (var memoryStream = new System.IO.MemoryStream())
				{
					var binaryFormatter = new BinaryFormatter();
					try
					{
						binaryFormatter.Serialize(memoryStream, _workingClone);
						memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
						citationStyle = (CitationStyle)binaryFormatter.Deserialize(memoryStream);
					}
					catch (Exception e)
					{
						Telemetry.TrackException(e);
						throw;
					}
				}
			}
			else
			{
				citationStyle = _workingClone;
			}

			CopyWorkingCloneBackToProductiveStyle(citationStyle);

			if (!continueWorking)
			{
				_workingClone = null;
			}
		}

		/// <summary>
		/// Copies field values from citationStyle and moves its collection items and rule sets into
		/// this style. These objects are not copied but re-parented with SetCitationStyle, so
		/// citationStyle no longer owns them. The parsed replacements are reset, and the style ends
		/// clean.
		/// </summary>
		public void CopyWorkingCloneBackToProductiveStyle(CitationStyle citationStyle)
		{
			// Special care for value types
			_ambiguityResolving = citationStyle._ambiguityResolving;

			_ambiguityResolvingAddFirstNamesFirstNameFormat = citationStyle._ambiguityResolvingAddFirstNamesFirstNameFormat;
			_ambiguityResolvingAddFirstNamesFontStyle = citationStyle._ambiguityResolvingAddFirstNamesFontStyle;
			_ambiguityResolvingAddFirstNamesMiddleNameFormat = citationStyle._ambiguityResolvingAddFirstNamesMiddleNameFormat;
			_ambiguityResolvingAddFirstNamesMiddleNameUsage = citationStyle._ambiguityResolvingAddFirstNamesMiddleNameUsage;
			_ambiguityResolvingAddFirstNamesNameOrder = citationStyle._ambiguityResolvingAddFirstNamesNameOrder;
			_appendIdentifyingLetterTo = citationStyle._appendIdentifyingLetterTo;
			_ambiguityResolvingShowAdditionalTemplateOptions = citationStyle._ambiguityResolvingShowAdditionalTemplateOptions;

			_autoFirstLetterCapitalization = citationStyle._autoFirstLetterCapitalization;
			_builtIn = citationStyle._builtIn;
			_citaviVersion = citationStyle._citaviVersion;
			_schemaVersion = citationStyle._schemaVersion;
			_concentrationArea = citationStyle._concentrationArea;
			_contentVersion = citationStyle._contentVersion;
			_cultureName = citationStyle._cultureName;
			_fileName = citationStyle._fileName;

			_abbreviations = citationStyle._abbreviations;
			_keywords = citationStyle._keywords;
			_basedOnStyleName = citationStyle._basedOnStyleName;
			_modifiedBy = citationStyle._modifiedBy;
			_modifiedOn = citationStyle._modifiedOn;
			_createdBy = citationStyle._createdBy;
			_createdOn = citationStyle._createdOn;

			if (citationStyle._helpContext != null) _helpContext = citationStyle._helpContext.Trim('\n', '\t', ' ');

			_id = citationStyle._id;
			_citationSystem = citationStyle._citationSystem;
			_lastTemplateUseCase = citationStyle._lastTemplateUseCase;
			_name = citationStyle._name;
			_notes = citationStyle._notes;
			_replacements = citationStyle._replacements;
			_replacementsDictionary = null;

			// Initializing brackets the bulk reload of each collection. The flag on ComponentParts
			// stays set while both component collections are cleared and refilled.
			CustomTemplateConditions.Initializing = true;
			CustomTemplateConditions.Clear();
			foreach (var customTemplateCondition in citationStyle.CustomTemplateConditions)
			{
				customTemplateCondition.SetCitationStyle(this);
				CustomTemplateConditions.Add(customTemplateCondition);
			}
			CustomTemplateConditions.Initializing = false;
			ComponentParts.Initializing = true;
			ComponentParts.Clear();
			ParentComponentParts.Clear();
			foreach (var componentPart in citationStyle.ComponentParts)
			{
				componentPart.SetCitationStyle(this);
				ComponentParts.Add(componentPart);
			}
			foreach (var componentPart in citationStyle.ParentComponentParts)
			{
				componentPart.SetCitationStyle(this);
				ParentComponentParts.Add(componentPart);
			}
			ComponentParts.Initializing = false;

			_bibliographyRuleSet = citationStyle._bibliographyRuleSet;
			_bibliographyRuleSet.SetCitationStyle(this);

			_footnoteRuleSet = citationStyle._footnoteRuleSet;
			_footnoteRuleSet.SetCitationStyle(this);

			_inTextCitationRuleSet = citationStyle._inTextCitationRuleSet;
			_inTextCitationRuleSet.SetCitationStyle(this);

			// Marking the style clean also resets the IsSpaceBeforeCitationRequired cache when the
			// style was dirty.
			SetDirty(false);
		}

        /// <summary>
        /// A null citation gives null; otherwise the citation chooses its own template.
        /// </summary>
        [Obsolete("This method is obsolete, use citation.GetTemplateForCitation()")]
		public Template FindTemplateForCitation(Citation citation)
		{
			if (citation == null) return null;
			return citation.GetTemplateForCitation();
		}

		public Template FindTemplateForReference(Reference reference, RuleSetType ruleSetType)
		{
			// Builds a throwaway CitationManager on a volatile engine, wraps the reference in a
			// citation of the requested kind and lets that citation choose its template. A null
			// reference, or a rule set type other than the three handled, yields null.
			if (reference == null) return null;
			var manager = new CitationManager(CitaviEngine.CreateVolatileEngine(), this);
			Citation citation = null;
			switch (ruleSetType)
			{
				case RuleSetType.InTextCitation:
					citation = new InTextCitation(manager, reference, false, true);
					break;

				case RuleSetType.Footnote:
					citation = new FootnoteCitation(manager, reference, false, true);
					break;

				case RuleSetType.Bibliography:
					citation = new BibliographyCitation(manager, reference, false);
					break;
			}
			if (citation == null) return null;
			return citation.GetTemplateForCitation();
		}

		/// <summary>
		/// Finds a template use case for a <paramref name="reference"/>. If the template use case isn't defined for
		/// the <paramref name="referenceType"/> of the <paramref name="reference"/>, the next use case in the succession is returned, eventually
		/// the <see cref="ReferenceType.Unknown"/> use case is returned (the absolute fallback).
		/// </summary>
		/// <param name="reference">The reference for which to find the template.</param>
		/// <param name="ruleSetType">The rule set type.</param>
		/// <returns>The template use case for <paramref name="reference"/> with rule set <paramref name="ruleSetType"/>.</returns>
		public TemplateUseCase FindTemplateUseCaseForReference(Reference reference, RuleSetType ruleSetType)
		{
			// A reference with a parent is looked up by its own type and its parent's type,
			// otherwise by its type alone. The use case found is then followed along InheritFrom
			// to the end of the chain. With the defaults from InitializeTemplateUseCases,
			// Broadcast resolves to RadioPlay and then to Unknown, and Unknown's use case is
			// returned.
			if (reference is null) return null;

			var parent = reference.ParentReference;
			var referenceType = reference.ReferenceType;
			var parentReferenceType = parent != null ? parent.ReferenceType : ReferenceType.Unknown;
			TemplateUseCase useCase;
			if (reference.ParentReference != null)
			{
				useCase = RuleSets[ruleSetType].TemplateUseCases[referenceType, parentReferenceType];
			}
			else
			{
				useCase = RuleSets[ruleSetType].TemplateUseCases[referenceType];
			}

			// A missing use case for the key gives null, not a fallback.
			if (useCase is null) return null;

			while (useCase.InheritFrom != null)
			{
				useCase = useCase.InheritFrom;
			}

			return useCase;
		}

		public IEnumerable<ComponentPart> GetUncompilableComponentPartFilters()
		{
			// Lazy iterator: filters are compiled as the caller enumerates. A part counts only if
			// it has filter code and is not compiled. Compile is attempted only while
			// AssemblyCreationFailed has no value, and later calls reuse the recorded outcome.
			// When both collections are empty, nothing is yielded.
			if (_componentParts is null || !_componentParts.Any())
			{
				if (_parentComponentParts is null) yield break;
				if (!_parentComponentParts.Any()) yield break;
			}

			foreach (var cp in _componentParts)
			{
				if (!cp.IsCompiled && !string.IsNullOrEmpty(cp.FilterCode))
				{
					if (!cp.AssemblyCreationFailed.HasValue)
					{
						cp.Compile();
					}
					if (cp.AssemblyCreationFailed.GetValueOrDefault())
					{
						yield return cp;
					}
				}
			}
			foreach (var cp in _parentComponentParts)
			{
				if (!cp.IsCompiled && !string.IsNullOrEmpty(cp.FilterCode))
				{
					if (!cp.AssemblyCreationFailed.HasValue)
					{
						cp.Compile();
					}
					if (cp.AssemblyCreationFailed.GetValueOrDefault())
					{
						yield return cp;
					}
				}
			}
		}

		public IEnumerable<CustomTemplateCondition> GetUncompilableCustomTemplateConditions()
		{
			// Follows the same compile-once rule as the component-part filters, but every
			// uncompiled condition is checked, whether or not it has code.
			if (_customTemplateConditions != null)
			{
				if (!_customTemplateConditions.Any()) yield break;
				foreach (var ctc in _customTemplateConditions)
				{
					if (!ctc.IsCompiled)
					{
						if (!ctc.AssemblyCreationFailed.HasValue)
						{
							ctc.Compile();
						}
						if (ctc.AssemblyCreationFailed.GetValueOrDefault())
						{
							yield return ctc;
						}
					}
				}
			}
		}

		public IEnumerable<CustomMacroCitationComparer> GetUncompilableCustomMacroCitationComparers()
		{
			// Checks the bibliography's two custom sortings and the in-text and footnote custom
			// sortings. Slots that are not set are skipped.
			var sortings = new[]
			{
				BibliographyRuleSet.CustomSorting,
				BibliographyRuleSet.CustomCompositeCitationSorting,
				InTextCitationRuleSet.CustomSorting,
				FootnoteRuleSet.CustomSorting
			};
			foreach (var sorting in sortings)
			{
				if (sorting != null && !sorting.IsCompiled)
				{
					if (!sorting.AssemblyCreationFailed.HasValue)
					{
						sorting.Compile();
					}
					if (sorting.AssemblyCreationFailed.GetValueOrDefault())
					{
						yield return sorting;
					}
				}
			}
		}

		private void InitializeComponentParts()
		{
			// For each reference property flagged as citation core or general, one "{0}" field
			// part is added. The index-in-bibliography part gets no leading punctuation, BibTeXKey
			// is skipped, and YearResolved gets two parts under the same key, one wrapped in
			// parentheses and one bare.
			foreach (var propertyDescriptor in
						 ReferencePropertyDescriptor
							 .GetPropertyDescriptors()
							 .Where(property => property.IsCitationCore || property.IsCitationGeneral))
			{
				switch (propertyDescriptor.PropertyId)
				{
					case ReferencePropertyId.IndexInBibliography:
						var cp1 = ComponentParts.Add(propertyDescriptor.PropertyId.ToString());
						cp1.Name = "{0}";
						cp1.Elements.AddFieldElement(propertyDescriptor.PropertyId);
						cp1.PunctuationBefore.Text = string.Empty;
						break;
					case ReferencePropertyId.BibTeXKey:
						// Just skip this, not to initialize as it would enter demand for building BibTexKeys
						break;
					case ReferencePropertyId.YearResolved:
						var cp2 = ComponentParts.Add(propertyDescriptor.PropertyId.ToString());
						cp2.Name = "({0})";
						// The parentheses depend on the field: "(" applies when the next element
						// has data and ")" when the previous one has, so an empty year shows
						// neither.
						cp2.Elements.AddLiteralElement("(", ElementApplyCondition.NextElementHasData, "LeftParenthesis");
						cp2.Elements.AddFieldElement(propertyDescriptor.PropertyId);
						cp2.Elements.AddLiteralElement(")", ElementApplyCondition.PreviousElementHasData, "RightParenthesis");
						cp2.PunctuationBefore.Text = " ";
						
						var cp3 = ComponentParts.Add(propertyDescriptor.PropertyId.ToString());
						cp3.Name = "{0}";
						cp3.Elements.AddFieldElement(propertyDescriptor.PropertyId);
						cp3.PunctuationBefore.Text = " ";
						break;
					default:
						var cp4 = ComponentParts.Add(propertyDescriptor.PropertyId.ToString());
						cp4.Name = "{0}";
						cp4.Elements.AddFieldElement(propertyDescriptor.PropertyId);
						break;
				}
			}

			// The same pass over parent-core or general properties fills ParentComponentParts.
			// Here YearResolved gets only the parenthesized part.
			foreach (var propertyDescriptor in
						 ReferencePropertyDescriptor
							 .GetPropertyDescriptors()
							 .Where(property => property.IsCitationParentCore || property.IsCitationGeneral))
			{
				switch (propertyDescriptor.PropertyId)
				{
					case ReferencePropertyId.IndexInBibliography:
						var cp1 = ParentComponentParts.Add(propertyDescriptor.PropertyId.ToString());
						cp1.Name = "{0}";
						cp1.Elements.AddFieldElement(propertyDescriptor.PropertyId);
						cp1.PunctuationBefore.Text = string.Empty;
						break;
					case ReferencePropertyId.BibTeXKey:
						// Just skip this, not to initialize as it would enter demand for building BibTexKeys
						break;
					case ReferencePropertyId.YearResolved:
						var cp2 = ParentComponentParts.Add(propertyDescriptor.PropertyId.ToString());
						cp2.Name = "({0})";
						cp2.PunctuationBefore.Text = " ";
						cp2.Elements.AddLiteralElement("(", ElementApplyCondition.NextElementHasData, "LeftParenthesis");
						cp2.Elements.AddFieldElement(propertyDescriptor.PropertyId);
						cp2.Elements.AddLiteralElement(")", ElementApplyCondition.PreviousElementHasData, "RightParenthesis");
						break;
					default:
						var cp3 = ParentComponentParts.Add(propertyDescriptor.PropertyId.ToString());
						cp3.Name = "{0}";
						cp3.Elements.AddFieldElement(propertyDescriptor.PropertyId);
						break;
				}
			}

			// Create LeftParenthesis and RightParenthesis component parts
			var left = ComponentParts.Add("(");
			// Opening brackets get a leading space and FontStyle.SameAsNext; closing brackets have
			// no punctuation on either side and use SameAsPrevious.
			left.Name = "(";
			left.Elements.AddLiteralElement("(", ElementApplyCondition.Always, FontStyle.SameAsNext, "LeftParenthesis");
			left.PunctuationAfter.Text = string.Empty;
			left.PunctuationBefore.Text = " ";
			var right = ComponentParts.Add(")");
			right.Name = ")";
			right.Elements.AddLiteralElement(")", ElementApplyCondition.Always, FontStyle.SameAsPrevious, "RightParenthesis");
			right.PunctuationAfter.Text = string.Empty;
			right.PunctuationBefore.Text = string.Empty;

			// Create LeftSquareBracket and RightSquareBracket component parts
			var leftBracket = ComponentParts.Add("[");
			leftBracket.Name = "[";
			leftBracket.Elements.AddLiteralElement("[", ElementApplyCondition.Always, FontStyle.SameAsNext, "LeftSquareBracket");
			leftBracket.PunctuationAfter.Text = string.Empty;
			leftBracket.PunctuationBefore.Text = " ";
			var rightBracket = ComponentParts.Add("]");
			rightBracket.Name = "]";
			rightBracket.Elements.AddLiteralElement("]", ElementApplyCondition.Always, FontStyle.SameAsPrevious, "RightSquareBracket");
			rightBracket.PunctuationAfter.Text = string.Empty;
			rightBracket.PunctuationBefore.Text = string.Empty;
		}

		private void InitializeTemplateUseCases()
		{
			// The first pass creates, in every rule set, one use case for each reference type
			// without allowed parents. A type with allowed parents gets one use case per parent,
			// plus a parentless one if it is a standalone child. Each use case starts with a
			// single FallbackTemplate. The second pass links use cases through InheritFrom and
			// relies on the first pass having created every key it indexes.
			TemplateUseCase tuq;
			// Create sets of two levels with ReferenceType as primary keyand ReferenceType as secondary key (leveraging ReferenceTypeId.ChildReferenceTypes property).
			foreach (var ruleSet in RuleSets)
			{
				foreach (var referenceType in ReferenceType.GetReferenceTypes())
				{
					var allowedParents = referenceType.GetAllowedParents();
					if (!allowedParents.Any())
					{
						tuq = ruleSet.TemplateUseCases.Items.Add(referenceType.ReferenceTypeId.ToString(), string.Empty);
						tuq.Templates.Initializing = true;
						tuq.Templates.Add(new FallbackTemplate(tuq));
						tuq.Templates.Initializing = false;
					}
					else
					{
                        if (referenceType.IsStandaloneChild)
                        {
	                        tuq = ruleSet.TemplateUseCases.Items.Add(referenceType.ReferenceTypeId.ToString(), string.Empty);
	                        tuq.Templates.Initializing = true;
	                        tuq.Templates.Add(new FallbackTemplate(tuq));
	                        tuq.Templates.Initializing = false;
                        }

						foreach (var parentReferenceType in allowedParents)
						{
							tuq = ruleSet.TemplateUseCases.Items.Add(referenceType.ReferenceTypeId.ToString(), parentReferenceType.ReferenceTypeId.ToString());
							tuq.Templates.Initializing = true;
							tuq.Templates.Add(new FallbackTemplate(tuq));
							tuq.Templates.Initializing = false;
						}
					}
				}
			}

			// Set inheritance (the BuiltIn styles overwrite them)
			foreach (var ruleSet in RuleSets)
			{
				// These targets are looked up once per rule set and reused for the links below.
				var bookEditedUseCase = ruleSet.TemplateUseCases[ReferenceType.BookEdited];
				var contributionInBookEditedUseCase = ruleSet.TemplateUseCases[ReferenceType.Contribution, ReferenceType.BookEdited];
				var bookUseCase = ruleSet.TemplateUseCases[ReferenceType.Book];
				var unknownUseCase = ruleSet.TemplateUseCases[ReferenceType.Unknown];

				ruleSet.TemplateUseCases[ReferenceType.NewsAgencyReport].InheritFrom = bookUseCase;
				ruleSet.TemplateUseCases[ReferenceType.File].InheritFrom = unknownUseCase;
				ruleSet.TemplateUseCases[ReferenceType.ArchiveMaterial].InheritFrom = unknownUseCase;
				ruleSet.TemplateUseCases[ReferenceType.ArchiveMaterial, ReferenceType.BookEdited].InheritFrom = contributionInBookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.ArchiveMaterial, ReferenceType.UnpublishedWork].InheritFrom = contributionInBookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.ArchiveMaterial, ReferenceType.CollectedWorks].InheritFrom = contributionInBookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.ContributionInLegalCommentary, ReferenceType.LegalCommentary].InheritFrom = contributionInBookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.Contribution, ReferenceType.UnpublishedWork].InheritFrom = contributionInBookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.Contribution, ReferenceType.CollectedWorks].InheritFrom = contributionInBookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.Contribution, ReferenceType.ConferenceProceedings].InheritFrom = contributionInBookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.Contribution, ReferenceType.SpecialIssue].InheritFrom = contributionInBookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.Map].InheritFrom = bookUseCase;
				ruleSet.TemplateUseCases[ReferenceType.CourtDecision].InheritFrom = unknownUseCase;
				ruleSet.TemplateUseCases[ReferenceType.StatuteOrRegulation].InheritFrom = bookUseCase;
				ruleSet.TemplateUseCases[ReferenceType.StatuteOrRegulation, ReferenceType.BookEdited].InheritFrom = contributionInBookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.UnpublishedWork].InheritFrom = bookUseCase;
				ruleSet.TemplateUseCases[ReferenceType.Thesis].InheritFrom = bookUseCase;
				ruleSet.TemplateUseCases[ReferenceType.AudioBook].InheritFrom = bookUseCase;
				ruleSet.TemplateUseCases[ReferenceType.RadioPlay].InheritFrom = unknownUseCase;
				ruleSet.TemplateUseCases[ReferenceType.InterviewMaterial].InheritFrom = unknownUseCase;
				ruleSet.TemplateUseCases[ReferenceType.LegalCommentary].InheritFrom = bookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.Manuscript].InheritFrom = bookUseCase;
				ruleSet.TemplateUseCases[ReferenceType.MusicTrack].InheritFrom = unknownUseCase;
				ruleSet.TemplateUseCases[ReferenceType.MusicTrack, ReferenceType.MusicAlbum].InheritFrom = contributionInBookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.MusicAlbum].InheritFrom = unknownUseCase;
				ruleSet.TemplateUseCases[ReferenceType.Standard].InheritFrom = unknownUseCase;
				ruleSet.TemplateUseCases[ReferenceType.Patent].InheritFrom = unknownUseCase;
				ruleSet.TemplateUseCases[ReferenceType.PersonalCommunication].InheritFrom = unknownUseCase;
				ruleSet.TemplateUseCases[ReferenceType.PressRelease].InheritFrom = bookUseCase;
				// Broadcast inherits from RadioPlay, which itself inherits from Unknown, so
				// FindTemplateUseCaseForReference follows two links for it.
				ruleSet.TemplateUseCases[ReferenceType.Broadcast].InheritFrom = ruleSet.TemplateUseCases[ReferenceType.RadioPlay];
				ruleSet.TemplateUseCases[ReferenceType.ComputerProgram].InheritFrom = bookUseCase;
				ruleSet.TemplateUseCases[ReferenceType.SpecialIssue].InheritFrom = bookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.Movie].InheritFrom = bookUseCase;
				ruleSet.TemplateUseCases[ReferenceType.ConferenceProceedings].InheritFrom = bookEditedUseCase;
				ruleSet.TemplateUseCases[ReferenceType.AudioOrVideoDocument].InheritFrom = bookUseCase;
				ruleSet.TemplateUseCases[ReferenceType.Lecture].InheritFrom = bookUseCase;

				ruleSet.TemplateUseCases[ReferenceType.CollectedWorks].InheritFrom = bookUseCase;
				ruleSet.TemplateUseCases[ReferenceType.NewspaperArticle].InheritFrom = ruleSet.TemplateUseCases[ReferenceType.JournalArticle];
			}
		}

		/// <summary>
		/// Fetches the style document by id from the citation-style service and parses it from an
		/// in-memory copy. A null response gives null. Unlike Load(string), nothing is saved
		/// afterwards.
		/// </summary>
		public static async Task<CitationStyle> LoadAsync(Guid id, CancellationToken cancellationToken)
		{
			var manager = new ServiceManager(ControllerType.CitationStyle);
			var response = await manager.GetResponseByIdAsync(id.ToString(), cancellationToken, "");

			if (response is null)
			{
				return null;
			}

			using (var stream = new System.IO.MemoryStream(await response.Content.ReadAsByteArrayAsync()))
			{
				return Load(stream);
			}
		}

		/// <summary>
		/// Parses the file and then uses inputUri as the file name in place of the reader's base
		/// URI. If loading left the style dirty, for example because a downloaded newer part or
		/// condition replaced a local one, or because a ConcentrationAreas element changed the area
		/// through its setter, the style is written straight back to that file.
		/// </summary>
		public static CitationStyle Load(string inputUri)
		{
			CitationStyle citationStyle;
			using (var reader = XmlReader.Create(inputUri))
			{
				citationStyle = Load(reader);
				citationStyle._fileName = inputUri;
			}
			if (citationStyle.Dirty)
			{
				citationStyle.Save();
			}
			return citationStyle;
		}

		/// <summary>
		/// Parses without touching any file, so a dirty result stays dirty.
		/// </summary>
		public static CitationStyle Load(System.IO.Stream stream)
		{
			using (var reader = XmlReader.Create(stream))
			{
				return Load(reader);
			}
		}

		internal static CitationStyle Load(XmlReader reader)
		{
			return new CitationStyle(reader);
		}

		internal static FontStyle LoadFontStyle(XmlReader r, Version savedSchemaVersion)
		{
			if (savedSchemaVersion > new Version(1, 9, 6, 2))
			{
				r.MoveToFirstAttribute();
				var behavior = r.ReadContentAsString();
				r.MoveToElement();
				switch (behavior)
				{
					case "Define":
						// Just continue.
						break;
					case "SameAsNext":
						return FontStyle.SameAsNext;
					case "SameAsPrevious":
						return FontStyle.SameAsPrevious;
				}
			}
			FontStyle fontStyle = FontStyle.None;
			if (r.IsEmptyElement)
			{
				return fontStyle;
			}
			// workaround: earlier versions could have GlobalFontStyle elements with no (or should we say to many) child elements and wrong order of the elements
			if ((string.CompareOrdinal(r.LocalName, "AllCaps") != 0))
			{
				// ReadElementContentAsBoolean leaves the reader on whatever node follows the
				// element, which may be whitespace, so the name is checked before each read.
				r.ReadToFollowing("AllCaps");
			}
			if (r.ReadElementContentAsBoolean())
			{
				fontStyle |= FontStyle.AllCaps;
			}
			if ((string.CompareOrdinal(r.LocalName, "Bold") != 0))
			{
				r.ReadToFollowing("Bold");
			}
			if (r.ReadElementContentAsBoolean())
			{
				fontStyle |= FontStyle.Bold;
			}
			if ((string.CompareOrdinal(r.LocalName, "DoubleUnderline") != 0))
			{
				r.ReadToFollowing("DoubleUnderline");
			}
			if (r.ReadElementContentAsBoolean())
			{
				fontStyle |= FontStyle.DoubleUnderline;
			}
			if ((string.CompareOrdinal(r.LocalName, "Italic") != 0))
			{
				r.ReadToFollowing("Italic");
			}
			if (r.ReadElementContentAsBoolean())
			{
				fontStyle |= FontStyle.Italic;
			}
			if ((string.CompareOrdinal(r.LocalName, "SmallCaps") != 0))
			{
				r.ReadToFollowing("SmallCaps");
			}
			if (r.ReadElementContentAsBoolean())
			{
				fontStyle |= FontStyle.SmallCaps;
			}
			if ((string.CompareOrdinal(r.LocalName, "StrikeThrough") != 0))
			{
				r.ReadToFollowing("StrikeThrough");
			}
			if (r.ReadElementContentAsBoolean())
			{
				fontStyle |= FontStyle.StrikeThrough;
			}
			if ((string.CompareOrdinal(r.LocalName, "Subscript") != 0))
			{
				r.ReadToFollowing("Subscript");
			}
			if (r.ReadElementContentAsBoolean())
			{
				fontStyle |= FontStyle.Subscript;
			}
			if ((string.CompareOrdinal(r.LocalName, "Superscript") != 0))
			{
				r.ReadToFollowing("Superscript");
			}
			if (r.ReadElementContentAsBoolean())
			{
				fontStyle |= FontStyle.Superscript;
			}
			if ((string.CompareOrdinal(r.LocalName, "Underline") != 0))
			{
				r.ReadToFollowing("Underline");
			}
			if (r.ReadElementContentAsBoolean())
			{
				fontStyle |= FontStyle.Underline;
			}
			
			return fontStyle;
		}

		internal T LoadUpdatableCitationStyleElement<T>(XmlReader reader, Func<XmlReader, Guid, Version, T> factory) where T : IUpdatableCitationStyleElement
		{
			// Reads the id attribute of the next element. When a version attribute exists, it asks
			// the service for an update. If the service reports a higher version, the element is
			// built from the downloaded document with the service's name, and the style is marked
			// dirty; otherwise it is built from the local XML. Any exception on that path goes to
			// telemetry, and the local XML is used. Without a version attribute no request is
			// made, and the factory receives a null version.
			reader.Read();
			reader.MoveToAttribute("id");
			var id = new Guid(reader.ReadContentAsString());
			Version latest = null;
			if (reader.MoveToAttribute("version"))
			{
				try
				{
					latest = new Version(reader.ReadContentAsString());
					var item = _citationStyleElementsServiceManager.Get<CitationStyleElementInfo>("GetUpdate", $"id={id}&version={latest}");
					// Only a strictly higher resolved version triggers the download. An equal or
					// older one keeps the local element.
					if (item != null && item.VersionResolved > latest)
					{
						Telemetry.TrackTrace($"Update {item.Name} / {id}");
						using (var hc = new HttpClient())
						{
							var st = hc.GetStreamAsync(item.DownloadLink);
							Task.WaitAll(st);
							using (var xr = XmlReader.Create(st.Result))
							{
								var value = factory(xr, id, item.VersionResolved);
								value.Name = item.Name;
								SetDirty(true);
								return value;
							}
						}
					}

					return factory(reader, id, latest);
				}
				catch (Exception e)
				{
					Telemetry.TrackException(e);
				}
			}
			return factory(reader, id, latest);
		}

		/// <summary>
		/// The only caller of OnChangeComplete in this class.
		/// </summary>
		public void NotifyChangeComplete()
		{
			OnChangeComplete();
		}

		/// <summary>
		/// Maps property names from older style files to current ReferencePropertyId values. Some
		/// older names map to None, for example "FileLink". Names not listed here go to
		/// StringUtility.ParseEnum unchanged, so "Title" stays Title.
		/// </summary>
		internal static ReferencePropertyId ParseReferencePropertyId(string referencePropertyId)
		{
			switch (referencePropertyId)
			{
				case "Assets":
				case "FileLink":
				case "InternetLink":
				case "IntranetLink":
				case "SequenceNumber":
					return ReferencePropertyId.None;
				case "AuthorsOrEditorsOrInstitutions":
					return ReferencePropertyId.AuthorsOrEditorsOrOrganizations;
				case "BibliographyIndex":
					return ReferencePropertyId.IndexInBibliography;
				case "Comment":
					return ReferencePropertyId.Evaluation;
				case "FreeText1":
					return ReferencePropertyId.CustomField1;
				case "FreeText2":
					return ReferencePropertyId.CustomField2;
				case "FreeText3":
					return ReferencePropertyId.CustomField3;
				case "FreeText4":
					return ReferencePropertyId.CustomField4;
				case "Institutions":
					return ReferencePropertyId.Organizations;
				case "LastModifiedBy":
					return ReferencePropertyId.ModifiedBy;
				case "Journal":
					return ReferencePropertyId.Periodical;
				case "NumberOfPages":
					return ReferencePropertyId.PageCount;
				case "OtherPersons":
					return ReferencePropertyId.OthersInvolved;
				case "PlacePublished":
					return ReferencePropertyId.PlaceOfPublication;
				case "ReviewAddendum":
					return ReferencePropertyId.TextLinks;
				case "SpecialText1":
					return ReferencePropertyId.SpecificField1;
				case "SpecialText2":
					return ReferencePropertyId.SpecificField2;
				case "SpecialText3":
					return ReferencePropertyId.SpecificField3;
				case "SpecialText4":
					return ReferencePropertyId.SpecificField4;
				case "SpecialText5":
					return ReferencePropertyId.SpecificField5;
				case "SpecialText6":
					return ReferencePropertyId.SpecificField6;
				case "SpecialText7":
					return ReferencePropertyId.SpecificField7;
				case "Title1":
					return ReferencePropertyId.Title;
				case "Title2":
					return ReferencePropertyId.Subtitle;
				case "TitleSource":
					return ReferencePropertyId.SourceOfBibliographicInformation;
				case "Toc":
					return ReferencePropertyId.TableOfContents;
				case "TocRtf":
					return ReferencePropertyId.TableOfContentsRtf;
				case "Token":
					return ReferencePropertyId.CitationKey;
				case "TokenUpdate":
					return ReferencePropertyId.CitationKeyUpdateType;
				case "YearForSorting":
					return ReferencePropertyId.YearResolved;
				default:
					return StringUtility.ParseEnum<ReferencePropertyId>(referencePropertyId);
			}
		}

		/// <summary>
		/// Drops the working clone without copying anything back.
		/// </summary>
		public void DiscardWorkingClone()
		{
			_workingClone = null;
		}
		
		public void Save()
		{
			// Does nothing for a style without a file name, whereas Save(bool) throws in that
			// case.
			if (string.IsNullOrEmpty(_fileName)) return;
			Save(_fileName, false);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Save(bool keepModifiedOnTimeStamp)
		{
			if (string.IsNullOrEmpty(_fileName))
			{
				throw new InvalidOperationException("_fileName is null");
			}

			Save(_fileName, keepModifiedOnTimeStamp);
		}
		public void Save(string filePath)
		{
			Save(filePath, false);
		}

		/// <summary>
		/// Writes to the caller's stream without changing _fileName or the modified timestamp. The
		/// writer is flushed and closed even when writing fails.
		/// </summary>
		public void Save(System.IO.Stream output)
		{
			XmlWriterSafe w = null;
			try
			{
				var settings = new XmlWriterSettings();
				settings.Indent = true;

				w = XmlWriterSafe.Create(output, settings);
				Save(w);
			}
			finally
			{
				if (w != null)
				{
					w.Flush();
					w.Close();
				}
			}
		}

		/// <summary>
		/// Only the file-name part of filePath is made valid through Path2.GetValidFileName; the
		/// directory is kept as given. _fileName is set to the resulting path before writing.
		/// ModifiedOn is set to the current UTC time trimmed to seconds unless
		/// keepModifiedOnTimeStamp is true.
		/// </summary>
		private void Save(string filePath, bool keepModifiedOnTimeStamp)
		{
			var fileName = System.IO.Path2.GetValidFileName(System.IO.Path.GetFileName(filePath));
			filePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(filePath), fileName);
			var settings = new XmlWriterSettings();
			settings.Indent = true;
			using (var w = XmlWriterSafe.Create(filePath, settings))
			{
				_fileName = filePath;
				if (!keepModifiedOnTimeStamp)
				{
					_modifiedOn = DateTimeUtility.TrimToSecond(DateTime.Now.ToUniversalTime());
				}
				Save(w);
			}
		}

		/// <summary>
		/// Element order matters to the reader. id and citaviVersion are the first two attributes
		/// because the constructor reads them by position, and SchemaVersion precedes every element
		/// whose loading depends on it, including Name.
		/// </summary>
		private void Save(XmlWriterSafe w)
		{
			w.WriteStartDocument(true);
			w.WriteStartElement("CitaviCitationStyle");
			w.WriteAttributeString("id", Id.ToString());
			w.WriteAttributeString("citaviVersion", Environment.InformationalVersion.ToString());
			w.WriteElementString("ContentVersion", ContentVersion.ToString());
			w.WriteElementString("SchemaVersion", SchemaVersion.ToString());
			// Booleans are lowercased so that the reader's ReadElementContentAsBoolean accepts
			// them; the XML Schema boolean type allows only true, false, 1 and 0.
			w.WriteElementString("BuiltIn", BuiltIn.ToString().ToLowerInvariant());
			w.WriteElementValue("CreatedOn", _createdOn);
			w.WriteElementString("CreatedBy", CreatedBy);
			w.WriteElementValue("ModifiedOn", _modifiedOn);
			// ModifiedBy is left out when it is empty, and MasterId when it is not set. The reader
			// then keeps its defaults, which are null for both.
			if (!string.IsNullOrEmpty(ModifiedBy)) w.WriteElementString("ModifiedBy", ModifiedBy);
			w.WriteElementString("BasedOnStyleName", BasedOnStyleName);
			if (MasterId.HasValue)
			{
				w.WriteElementString("MasterId", MasterId.ToString());
			}
			w.WriteElementString("Abbreviations", Abbreviations);
			w.WriteElementString("Keywords", Keywords);
			w.WriteElementString("CitationSystem", CitationSystem.ToString());
			w.WriteElementString("ConcentrationArea", ConcentrationArea.ToString());
			// Writes the name of the culture resolved from the stored two-letter code, which the
			// reader maps back to the same code.
			w.WriteElementString("Culture", Culture.Name);

			// An unnamed style is named after its file, with the ".ccs" text removed, before
			// writing.
			if (string.IsNullOrEmpty(Name))
			{
				_name = new System.IO.FileInfo(_fileName).Name.Replace(".ccs", string.Empty);
			}

			w.WriteElementString("Name", Name);

			// Free text is written as CDATA. An empty value gives an empty element rather than
			// none, and the reader reads such an element back as an empty string.
			w.WriteStartElement("HelpContext");
			if (!string.IsNullOrEmpty(HelpContext))
			{
				w.WriteCData(HelpContext);
			}
			w.WriteEndElement();

			w.WriteStartElement("Notes");
			if (!string.IsNullOrEmpty(Notes))
			{
				w.WriteCData(Notes);
			}
			w.WriteEndElement();

			w.WriteElementString("AmbiguityResolving", AmbiguityResolving.ToString());

			w.WriteElementString("AmbiguityResolvingAddFirstNamesFirstNameFormat", _ambiguityResolvingAddFirstNamesFirstNameFormat.ToString());
			SaveFontStyle(w, _ambiguityResolvingAddFirstNamesFontStyle, "AmbiguityResolvingAddFirstNamesFontStyle");
			w.WriteElementString("AmbiguityResolvingAddFirstNamesMiddleNameFormat", _ambiguityResolvingAddFirstNamesMiddleNameFormat.ToString());
			w.WriteElementString("AmbiguityResolvingAddFirstNamesMiddleNameUsage", _ambiguityResolvingAddFirstNamesMiddleNameUsage.ToString());
			w.WriteElementString("AmbiguityResolvingAddFirstNamesNameOrder", _ambiguityResolvingAddFirstNamesNameOrder.ToString());

			w.WriteElementString("AppendIdentifyingLetterTo", _appendIdentifyingLetterTo.ToString());
			w.WriteElementString("AmbiguityResolvingShowAdditionalTemplateOptions", _ambiguityResolvingShowAdditionalTemplateOptions.ToString().ToLowerInvariant());

			w.WriteElementString("AutoFirstLetterCapitalization", _autoFirstLetterCapitalization.ToString());

			w.WriteElementString("CitationFormatOption1Name", CitationFormatOption1Name);

			w.WriteStartElement("CitationFormatOption1Description");
			if (!string.IsNullOrEmpty(CitationFormatOption1Description))
			{
				w.WriteCData(CitationFormatOption1Description);
			}
			w.WriteEndElement();

			w.WriteElementString("CitationFormatOption2Name", CitationFormatOption2Name);

			w.WriteStartElement("CitationFormatOption2Description");
			if (!string.IsNullOrEmpty(CitationFormatOption2Description))
			{
				w.WriteCData(CitationFormatOption2Description);
			}
			w.WriteEndElement();

			w.WriteElementString("CitationFormatOption3Name", CitationFormatOption3Name);

			w.WriteStartElement("CitationFormatOption3Description");
			if (!string.IsNullOrEmpty(CitationFormatOption3Description))
			{
				w.WriteCData(CitationFormatOption3Description);
			}
			w.WriteEndElement();

			w.WriteElementString("LastTemplateUseCase", LastTemplateUseCase);

			w.WriteStartElement("Replacements");
			if (!string.IsNullOrEmpty(Replacements))
			{
				w.WriteCData(Replacements);
			}
			w.WriteEndElement();

			w.WriteStartElement("CustomTemplateConditions");
			foreach (var customTemplateCondition in CustomTemplateConditions)
			{
				customTemplateCondition.Save(w);
			}
			w.WriteEndElement();

			w.WriteStartElement("ComponentParts");
			foreach (var item in ComponentParts)
			{
				item.Save(w);
			}
			w.WriteEndElement();

			w.WriteStartElement("ParentComponentParts");
			foreach (var item in ParentComponentParts)
			{
				item.Save(w);
			}
			w.WriteEndElement();

			w.WriteStartElement("RuleSets");
			foreach (var ruleSet in RuleSets)
			{
				((IXmlSaveable)ruleSet).Save(w);
			}
			w.WriteEndElement(); //RuleSets

			w.WriteEndElement(); //CitaviCitationStyle
			// After a successful write the style counts as current: its saved schema and program
			// version become the running ones, and it is marked clean. The working clone gets the
			// same metadata and is also marked clean, so the save does not make it look modified.
			_savedSchemaVersion = SchemaVersion;
			_citaviVersion = Environment.InformationalVersion;
			SetDirty(false);

			// Keep working clone in sync
			if (_workingClone != null)
			{
				_workingClone._savedSchemaVersion = _savedSchemaVersion;
				_workingClone._citaviVersion = _citaviVersion;
				_workingClone._modifiedBy = _modifiedBy;
				_workingClone._modifiedOn = _modifiedOn;
				_workingClone._fileName = _fileName;
				_workingClone._name = _name;
				_workingClone._notes = _notes;
				_workingClone.SetDirty(false);
			}
		}

		/// <summary>
		/// Writes the behavior attribute. Only Define carries flag children, and only when at least
		/// one flag is set, so FontStyle.None gives an empty element that LoadFontStyle reads back
		/// as None. SameAsNext and SameAsPrevious are matched by exact equality, so they are
		/// written as behaviors only when they are the whole value.
		/// </summary>
		internal static void SaveFontStyle(XmlWriterSafe w, FontStyle fontStyle, string localName)
		{
			w.WriteStartElement(localName);

			if (fontStyle == FontStyle.SameAsNext)
			{
				w.WriteAttributeString("behavior", "SameAsNext");
			}
			else if (fontStyle == FontStyle.SameAsPrevious)
			{
				w.WriteAttributeString("behavior", "SameAsPrevious");
			}
			else
			{
				w.WriteAttributeString("behavior", "Define");
				if (fontStyle != FontStyle.None)
				{
					w.WriteElementString("AllCaps", ((fontStyle & FontStyle.AllCaps) == FontStyle.AllCaps).ToString().ToLowerInvariant());
					w.WriteElementString("Bold", ((fontStyle & FontStyle.Bold) == FontStyle.Bold).ToString().ToLowerInvariant());
					w.WriteElementString("DoubleUnderline", ((fontStyle & FontStyle.DoubleUnderline) == FontStyle.DoubleUnderline).ToString().ToLowerInvariant());
					w.WriteElementString("Italic", ((fontStyle & FontStyle.Italic) == FontStyle.Italic).ToString().ToLowerInvariant());
					w.WriteElementString("SmallCaps", ((fontStyle & FontStyle.SmallCaps) == FontStyle.SmallCaps).ToString().ToLowerInvariant());
					w.WriteElementString("StrikeThrough", ((fontStyle & FontStyle.StrikeThrough) == FontStyle.StrikeThrough).ToString().ToLowerInvariant());
					w.WriteElementString("Subscript", ((fontStyle & FontStyle.Subscript) == FontStyle.Subscript).ToString().ToLowerInvariant());
					w.WriteElementString("Superscript", ((fontStyle & FontStyle.Superscript) == FontStyle.Superscript).ToString().ToLowerInvariant());
					w.WriteElementString("Underline", ((fontStyle & FontStyle.Underline) == FontStyle.Underline).ToString().ToLowerInvariant());
				}
			}
			w.WriteEndElement(); // localName
		}

		/// <summary>
		/// Any change of the flag, in either direction, also drops the cached
		/// IsSpaceBeforeCitationRequired result. Setting the current value again does nothing.
		/// </summary>
		public void SetDirty(bool value)
		{
			if (value == _dirty) return;
			_isSpaceBeforeCitationRequired = null;
			_dirty = value;
		}

		/// <summary>
		/// Component-part variant: it ignores calls without a sender and calls from filter
		/// component-part clones, so changes to such clones never dirty the style.
		/// </summary>
		internal void SetDirty(bool value, ComponentPart sender)
		{
			if (value == _dirty)
				return;
			if (sender is null)
				return;
			if (sender.IsFilterComponentPartClone)
				return;
			SetDirty(value);
		}

		public FormatOptions UsesFormatOptions(Reference reference)
		{
			// ORs together the options the reference uses under the footnote, in-text and
			// bibliography rule sets.
			return UsesFormatOptions(reference, RuleSetType.Footnote)
				| UsesFormatOptions(reference, RuleSetType.InTextCitation)
				| UsesFormatOptions(reference, RuleSetType.Bibliography);
		}

		/// <summary>
		/// Collects the options used by any template of the reference's resolved use case in that
		/// rule set. A null reference or a missing use case gives None.
		/// </summary>
		public FormatOptions UsesFormatOptions(Reference reference, RuleSetType ruleSetType)
		{
			var result = FormatOptions.None;
			if (reference == null) return result;
			var useCase = FindTemplateUseCaseForReference(reference, ruleSetType);
			if (useCase == null) return result;
			foreach (var template in useCase.Templates)
			{
				if (template.UsesFormatOption1)
				{
					result |= FormatOptions.Option1;
				}
				if (template.UsesFormatOption2)
				{
					result |= FormatOptions.Option2;
				}
				if (template.UsesFormatOption3)
				{
					result |= FormatOptions.Option3;
				}
			}
			return result;
		}

		public FormatOptions UsesFormatOptions(IEnumerable<Reference> references)
		{
			return UsesFormatOptions(references, RuleSetType.Footnote)
				| UsesFormatOptions(references, RuleSetType.InTextCitation)
				| UsesFormatOptions(references, RuleSetType.Bibliography);
		}

		/// <summary>
		/// Stops early once all three options are set. If the first reference gives Option1 |
		/// Option3 and the second gives Option2, the remaining references are not examined.
		/// </summary>
		public FormatOptions UsesFormatOptions(IEnumerable<Reference> references, RuleSetType ruleSetType)
		{
			var result = FormatOptions.None;
			foreach (var reference in references)
			{
				var chk = UsesFormatOptions(reference, ruleSetType);
				result |= chk;
				if (result.HasFlag(FormatOptions.Option1) && result.HasFlag(FormatOptions.Option2) && result.HasFlag(FormatOptions.Option3)) break;
			}
			return result;
		}

		#endregion
	}
}
