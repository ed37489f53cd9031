/*
 * Turns a citation into text units for one part of a citation style. The part holds an ordered
 * list of field and literal elements plus punctuation before and after it. GetTextUnitsUnfiltered
 * asks every element for its units, then joins them in order, keeping each literal only when its
 * apply condition holds and dropping everything when all fields are required but one is empty.
 * GetTextUnits can instead run user C# filter code, which is compiled on first use and run against
 * a throwaway clone, and falls back to unfiltered output after a compile or runtime failure. The
 * XML constructor and Save load and write the part, upgrading text field elements from older
 * schemas on load, while BeginEdit, CancelEdit and EndEdit snapshot and restore it through binary
 * serialization.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Logging;
using ZenlaNia.Azure.Shared;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Versioning;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Globalization;
using System.Xml;
namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// BeginEdit, CancelEdit and CloneAndAddToCitationStyle round-trip the whole object through
	/// BinaryFormatter, so the type must be serializable; fields marked NonSerialized come back at
	/// their defaults and OnDeserialized rebuilds the state that depends on them.
	/// </summary>
	[Serializable()]
	public sealed class ComponentPart : IGetTextUnits, IGetCachedTextUnits, INotifyPropertyChanged, IUpdatableCitationStyleElement
	{
		#region Events
		/// <summary>
		/// The event's backing field is not serialized, so binary copies start with no listeners.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(string propertyName)
		{
			// The handler is not invoked directly but passed to Environment.SendEvent; the null
			// check only skips that call when nobody has subscribed.
			if (PropertyChanged != null) Environment.SendEvent(d => PropertyChanged(this, new PropertyChangedEventArgs(propertyName)));
		}
		#endregion
		#region Variables
		/// <summary>
		/// Serialized snapshot taken by BeginEdit; null means no edit is pending, and CancelEdit
		/// then does nothing.
		/// </summary>
		[NonSerialized]
		private byte[] _backup;
		private string _filterNotes = string.Empty;
		/// <summary>
		/// Instance of the compiled filter macro. It stays null until Compile succeeds and is reset
		/// to null when the code changes or after deserialization, so a later GetTextUnits compiles
		/// again.
		/// </summary>
		[NonSerialized]
		private IComponentPartFilter _componentPartFilter;
		private string _filterName = string.Empty;
        #endregion
        #region Constructors
        /// <summary>
        /// Rejects a null style or an empty name, gives the part a fresh Guid id and starts it with
        /// no elements, ". " as punctuation before and empty punctuation after. It then subscribes
        /// to both punctuation elements so their changes are raised as this part's own
        /// notifications.
        /// </summary>
        public ComponentPart(CitationStyle citationStyle, ComponentPartScope scope, string name)
		{
			if (citationStyle == null)
				throw new ArgumentNullException("CitationStyle must not be null.");
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("name", "Name must not be emtpy.");
			_allFieldElementsRequired = false;
			_citationStyle            = citationStyle;
			_elements                 = new ElementCollection(this);
			_id                       = Guid.NewGuid().ToString();

			_name                     = StringUtility.Clean(name);
			_notes                    = string.Empty;
			_scope                    = scope;
			_punctuationBefore        = new LiteralElement(this, ". ")   { Attribute = "PunctuationBefore" };
			_punctuationAfter         = new LiteralElement(this, string.Empty) { Attribute = "PunctuationAfter"  };
			ObservePunctuationBeforeAndAfter(start: true);
		}
		/// <summary>
		/// Reads the child nodes under the reader in any order and skips names it does not know;
		/// the id and version come from the caller, not from the XML. "Caption" always overwrites
		/// the name, while "Name" only fills it while it is still empty.
		/// </summary>
		public ComponentPart(CitationStyle citationStyle, XmlReader r, Guid id, Version version, Version savedSchemaVersion)
		{
			if (citationStyle == null)
				throw new ArgumentNullException("CitationStyle must not be null.");
			_allFieldElementsRequired = false;
			_citationStyle            = citationStyle;
			_elements                 = new ElementCollection(this);
			Id                        = id.ToString();
			Version                   = version;
			while (r.Read())
			{
				if (r.NodeType == XmlNodeType.Element)
				{
					switch (r.Name)
					{
						case "AllFieldElementsRequired":
							_allFieldElementsRequired = r.ReadElementContentAsBoolean();
							break;
						case "Caption":
							_name = r.ReadElementContentAsString();
							break;
						case "Elements":
							// Initializing stays true for the whole load and for the schema
							// conversions that follow, and is reset only after the last
							// conversion.
							using (var subReader = r.ReadSubtree())
							{
								Elements.Initializing = true;
								while (subReader.ReadToFollowing("Element"))
								{
									subReader.MoveToFirstAttribute();
									var type = r.ReadContentAsString();
									subReader.MoveToElement();
									// The element's class is chosen from the value of the first
									// attribute of each Element node, and unknown values are
									// skipped. Two older type names each map to the class of their
									// newer name: BibliographyIndex to IndexInBibliography, and
									// Journal to Periodical.
									switch (type)
									{
										case "CitationKeyFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new CitationKeyFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "DateTimeFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new DateTimeFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "ElectronicAddressFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new ElectronicAddressFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "FirstFootnoteCitationNumberFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new FirstFootnoteCitationNumberFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "IdentifyingLetterFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new IdentifyingLetterFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "BibliographyIndexFieldElement":
										case "IndexInBibliographyFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new IndexInBibliographyFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "LiteralElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new LiteralElement(this, elementReader, savedSchemaVersion));
											break;
										case "LocationsFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new LocationsFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "NumericFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new NumericFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "PageRangeFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new PageRangeFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "JournalFieldElement":
										case "PeriodicalFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new PeriodicalFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "PersonFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new PersonFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "PlaceOfPublicationFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new PlaceOfPublicationFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "QuotationPageRangeFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new QuotationPageRangeFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "SeriesTitleFieldElement":
											using (var elementReader = subReader.ReadSubtree())
												_elements.Add(new SeriesTitleFieldElement(this, elementReader, savedSchemaVersion));
											break;
										case "TextFieldElement":
											using (var elementReader = subReader.ReadSubtree())
											{
												// A text field element whose property id comes out
												// as None is read but left out of the collection.
												var textFieldElement = new TextFieldElement(this, elementReader, savedSchemaVersion);
												if (textFieldElement.PropertyId != ReferencePropertyId.None)
													// Do not add deprecated text field elements
													_elements.Add(textFieldElement);
											}
											break;
									}
								}
								// Convert TextFieldElements with PlaceOfPublication
								if (citationStyle.SavedSchemaVersion < new Version(3, 9, 0, 94))
									foreach (var index in _elements.OfType<TextFieldElement>().Where(element => element.PropertyId == ReferencePropertyId.PlaceOfPublication).Select(element => _elements.IndexOf(element)).ToList())
									{
										//Replace with PlaceOfPublicationFieldElement
										_elements.Insert(index, new PlaceOfPublicationFieldElement(this));
										// Inserting the replacement at the old index pushes the
										// old element to index + 1, where it is removed, so every
										// other element keeps its position. Example: [A, B, T, C]
										// with T at 2 becomes [A, B, P, T, C] after the insert and
										// [A, B, P, C] after removing index 3.
										_elements.RemoveAt(index + 1);
									}
								// Convert TextFieldElements with Organizations
								if (citationStyle.SavedSchemaVersion < new Version(3, 9, 0, 412))
									foreach (var index in _elements.OfType<TextFieldElement>().Where(element => element.PropertyId == ReferencePropertyId.Organizations).Select(element => _elements.IndexOf(element)).ToList())
									{
										// Each index list is built with ToList before anything is
										// inserted, so the collection is not changed while the
										// query enumerates it; because a replacement keeps
										// positions, each stored index still points at a text
										// field element.
										var textFieldElement = _elements.ElementAt(index) as TextFieldElement;
										// Organization text fields become person field elements;
										// the old font style moves into the organization name font
										// style and the required flag is kept.
										var element          = new PersonFieldElement(this, ReferencePropertyId.Organizations);
										if (textFieldElement != null)
										{
											element.OrganizationNameFontStyle = textFieldElement.FontStyle;
											element.Required                  = textFieldElement.Required;
										}
										_elements.Insert(index, element);
										textFieldElement = null;
										_elements.RemoveAt(index + 1);
									}
								// Convert TextFieldElements with OriginalPublication
								if (citationStyle.SavedSchemaVersion < new Version(4, 0, 0, 5))
									foreach (var index in _elements.OfType<TextFieldElement>().Where(element => element.PropertyId == ReferencePropertyId.OriginalPublication).Select(element => _elements.IndexOf(element)).ToList())
									{
										var textFieldElement = _elements.ElementAt(index) as TextFieldElement;
										// Original publication text fields become date and time
										// field elements that keep the old font style and required
										// flag.
										var element = new DateTimeFieldElement(this, ReferencePropertyId.OriginalPublication);
										if (textFieldElement != null)
										{
											element.FontStyle = textFieldElement.FontStyle;
											element.Required  = textFieldElement.Required;
										}
										_elements.Insert(index, element);
										textFieldElement = null;
										_elements.RemoveAt(index + 1);
									}
								// Convert TextFieldElements with OnlineAddress
								if (citationStyle.SavedSchemaVersion < new Version(4, 9, 0, 2))
									foreach (var index in _elements.OfType<TextFieldElement>().Where(element => element.PropertyId == ReferencePropertyId.OnlineAddress).Select(element => _elements.IndexOf(element)).ToList())
									{
										var textFieldElement = _elements.ElementAt(index) as TextFieldElement;
										// Online address text fields become electronic address
										// field elements that keep font style and required flag.
										var element = new ElectronicAddressFieldElement(this, ReferencePropertyId.OnlineAddress);
										if (textFieldElement != null)
										{
											element.FontStyle = textFieldElement.FontStyle;
											element.Required  = textFieldElement.Required;
										}
										_elements.Insert(index, element);
										textFieldElement = null;
										_elements.RemoveAt(index + 1);
									}
								// Convert TextFieldElements with CitationKey
								if (citationStyle.SavedSchemaVersion < new Version(4, 9, 0, 2))
									foreach (var index in _elements.OfType<TextFieldElement>().Where(element => element.PropertyId == ReferencePropertyId.CitationKey).Select(element => _elements.IndexOf(element)).ToList())
									{
										var textFieldElement = _elements.ElementAt(index) as TextFieldElement;
										// Shares its version threshold with the pass above, but
										// each pass selects a different property id, so the two
										// never touch the same element.
										var element = new CitationKeyFieldElement(this);
										if (textFieldElement != null)
										{
											element.FontStyle = textFieldElement.FontStyle;
											element.Required  = textFieldElement.Required;
										}
										_elements.Insert(index, element);
										textFieldElement = null;
										_elements.RemoveAt(index + 1);
									}
								Elements.Initializing = false;
							}
							break;
						case "FilterCode":
							_macroCode = r.ReadElementContentAsString();
							break;
						case "IsFilterActivated":
							_isFilterActivated = r.ReadElementContentAsBoolean();
							break;
						case "FilterName":
							_filterName = r.ReadElementContentAsString();
							break;
						case "FilterNotes":
							_filterNotes = r.ReadElementContentAsString();
							break;
						case "Name":
							// The name from "Name" is used only when no Caption has set one yet.
							if (string.IsNullOrEmpty(_name)) _name = r.ReadElementContentAsString();
							break;
						case "Notes":
							_notes = r.ReadElementContentAsString();
							break;
						case "PunctuationAfter":
							_punctuationAfter = new LiteralElement(this, r, savedSchemaVersion) { Attribute = "PunctuationAfter" };
							break;
						case "PunctuationBefore":
							_punctuationBefore = new LiteralElement(this, r, savedSchemaVersion) { Attribute = "PunctuationBefore" };
							break;
						case "Scope":
							// The scope decides which reference GetReferenceInScope and
							// GetCitationForComponentPartScope work on.
							_scope = r.ReadEnum<ComponentPartScope>();
							break;
						case "ShowInList":
							_showInList = r.ReadElementContentAsBoolean();
							break;
					}
				}
			}
			// If the XML has no punctuation nodes, the same defaults as the name-based constructor
			// apply, so both punctuation fields are set before the subscription below.
			if (_punctuationBefore == null) _punctuationBefore = new LiteralElement(this, ". ") { Attribute = "PunctuationBefore" };
			if (_punctuationAfter  == null) _punctuationAfter  = new LiteralElement(this, string.Empty) { Attribute = "PunctuationAfter" };
			ObservePunctuationBeforeAndAfter(start: true);
		}
		/// <summary>
		/// Copy Constructor
		/// </summary>
		internal ComponentPart(ComponentPart model, bool isFilterComponentPartClone = false)
		{
			// A filter clone keeps the model's id and a link to the model, so output can be
			// attributed to the real part. Its macro code and filter notes are not copied, which
			// leaves its FilterCode null; GetTextUnits called on the clone therefore goes straight
			// to the unfiltered path.
			if (isFilterComponentPartClone) _isFilterComponentPartClone = true; // Must be set as first
			_assemblyCreationFailed = model._assemblyCreationFailed;
			_allFieldElementsRequired = model._allFieldElementsRequired;
			_citationStyle = model._citationStyle;
			_compilationFailed = model._compilationFailed;
			// Elements and both punctuation elements are cloned with this part as owner, and the
			// cached units are copied through CloneTextUnits.
			if (model._elements            != null) _elements            = model._elements.Clone(this);
			if (!isFilterComponentPartClone) _macroCode = model._macroCode;
			if (!isFilterComponentPartClone) _filterNotes = model._filterNotes;
			if (isFilterComponentPartClone)
				_id = model._id;
			else
				_id = Guid.NewGuid().ToString();
			_isCompiled = model._isCompiled;
			_isFilterActivated = model.IsFilterActivated;
			if (model._cachedTextUnits != null) _cachedTextUnits = model._cachedTextUnits.CloneTextUnits();
			_name = model._name;
			_notes = model._notes;
			if (isFilterComponentPartClone) _originComponentPart = model;
			_punctuationAfter = model._punctuationAfter.Clone(this);
			_punctuationBefore = model._punctuationBefore.Clone(this);
			_runtimeErrorOccurred = model._runtimeErrorOccurred;
			_scope = model._scope;
			if (isFilterComponentPartClone)
				_showInList = false; // prevent adding to UI
			else
				_showInList = model._showInList;
			// Output suppression is copied as well, although binary copies lose it because the
			// field is not serialized.
			_suppressOutput = model._suppressOutput;
			ObservePunctuationBeforeAndAfter(start: true);
		}
		#endregion
		#region Properties
		/// <summary>
		/// Null means no assembly attempt has been recorded. GetTextUnits compiles only while this
		/// has no value, so once it is true or false nothing recompiles until FilterCode changes or
		/// deserialization resets it.
		/// </summary>
		private bool? _assemblyCreationFailed;
		public bool? AssemblyCreationFailed
		{
			get => _assemblyCreationFailed;
			private set
			{
				if (value == _assemblyCreationFailed) return;
				if (value == true && string.IsNullOrWhiteSpace(_macroCode)) return; // can only be false (which is ignored) or null (used when clearing code)
				_assemblyCreationFailed = value;
				if (_isFilterComponentPartClone) return;
				OnPropertyChanged(nameof(AssemblyCreationFailed));
			}
		}
		private bool _allFieldElementsRequired;
		/// <summary>
		/// When true, GetTextUnitsUnfiltered returns nothing for a citation in which any field
		/// element yields no text units.
		/// </summary>
		public bool AllFieldElementsRequired
		{
			get => _allFieldElementsRequired;
			set
			{
				if (value != AllFieldElementsRequired)
				{
					_allFieldElementsRequired = value;
					if (_isFilterComponentPartClone) return;
					if (CitationStyle == null) return;
					OnPropertyChanged(nameof(AllFieldElementsRequired));
					CitationStyle.SetDirty(true);
				}
			}
		}
		private CitationStyle _citationStyle;
		public CitationStyle CitationStyle => _citationStyle;
		private bool? _compilationFailed;
		/// <summary>
		/// True only when the compiler reported errors; the value false together with
		/// AssemblyCreationFailed set to true means the code compiled but the filter class could
		/// not be created.
		/// </summary>
		public bool? CompilationFailed
		{
			get => _compilationFailed;
			private set
			{
				if (value == _compilationFailed) return;
				if (value == true && string.IsNullOrWhiteSpace(_macroCode)) return; // can only be false (which is ignored) or null (used when clearing code)
				_compilationFailed = value;
				if (_isFilterComponentPartClone) return;
				OnPropertyChanged(nameof(CompilationFailed));
			}
		}
		private ElementCollection _elements;
		public ElementCollection Elements => _elements;
		private string _macroCode;
		/// <summary>
		/// Any change clears the filter instance and the failure flags so the next filtered call
		/// compiles the new code, and clearing the code also switches the filter off. The flags are
		/// written to their fields directly, so no notifications are raised for them.
		/// </summary>
		public string FilterCode
		{
			get => _macroCode;
			set
			{
				if (value == _macroCode) return; // ignore if nothing changed
				_macroCode = value;
				if (string.IsNullOrEmpty(_macroCode))
					IsFilterActivated = false;
				_compilationFailed        = null;
				_assemblyCreationFailed   = null;
				_componentPartFilter      = null;
				_runtimeErrorOccurred     = false;
				if (_isFilterComponentPartClone) return;
				if (CitationStyle == null) return;
				OnPropertyChanged(nameof(FilterCode));
				CitationStyle.SetDirty(true);
			}
		}
		public string FilterNotes
		{
			get => _filterNotes;
			set
			{
                // The value is cleaned before it is compared, so input that cleans to the current
                // value raises no notification.
                value = StringUtility.Clean(value);
				if (value == _filterNotes) return; // ignore if nothing changed
				_filterNotes = value;
				if (_isFilterComponentPartClone) return;
				if (CitationStyle == null) return;
				OnPropertyChanged(nameof(FilterNotes));
				CitationStyle.SetDirty(true);
			}
		}
		public string FilterName
		{
			get => _filterName;
			set
			{
                value = StringUtility.Clean(value);
				if (value == _filterName) return; // ignore if nothing changed
				_filterName = value;
				if (_isFilterComponentPartClone) return;
				if (CitationStyle == null) return;
				OnPropertyChanged(nameof(FilterName));
				CitationStyle.SetDirty(true);
			}
		}
		private string _id;
		/// <summary>
		/// The setter writes the field directly: no notification, and the style is not marked
		/// dirty.
		/// </summary>
		public string Id
		{
			get => _id;
			set => _id = value;
		}
		private bool _isCompiled;
		/// <summary>
		/// Set only by Compile; true means a filter instance exists for the current code.
		/// </summary>
		public bool IsCompiled
		{
			get => _isCompiled;
			private set
			{
				if (value == _isCompiled) return;
				if (value == true && string.IsNullOrWhiteSpace(_macroCode)) return; // can only be false (which is ignored) or null (used when clearing code)
				_isCompiled = value;
				if (_isFilterComponentPartClone) return;
				OnPropertyChanged(nameof(IsCompiled));
			}
		}
		private bool IsDisposed { get; set; }
		private bool _isFilterActivated;
		/// <summary>
		/// The filter cannot be switched on while the code is empty or whitespace, but it can
		/// always be switched off.
		/// </summary>
		public bool IsFilterActivated
		{
			get => _isFilterActivated;
			set
			{
				if (value == _isFilterActivated) return;
				if (value == true && string.IsNullOrWhiteSpace(_macroCode)) return; // ignore if nothing changed or macro code is empty
				_isFilterActivated = value;
				if (_isFilterComponentPartClone) return;
				if (CitationStyle == null) return;
				OnPropertyChanged(nameof(IsFilterActivated));
				_citationStyle.SetDirty(true);
			}
		}
		private bool _isFilterComponentPartClone;
		internal bool IsFilterComponentPartClone => _isFilterComponentPartClone;
		/// <summary>
		/// True when at least one field element maps to a core field or to one of four resolved
		/// properties, the same properties that ShouldBeVisibleFor tests against a reference type.
		/// </summary>
		public bool IsSpecific
		{
			get
			{
				foreach (var element in Elements)
				{
					if (element is FieldElement fieldElement)
					{
						var descriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(fieldElement.PropertyId);
						if (descriptor != null)
						{
							if (descriptor.IsCoreField
								|| descriptor.PropertyId == ReferencePropertyId.AuthorsOrEditorsOrOrganizations
								|| descriptor.PropertyId == ReferencePropertyId.EditionNumberResolved
								|| descriptor.PropertyId == ReferencePropertyId.SeriesTitleEditors
								|| descriptor.PropertyId == ReferencePropertyId.YearResolved)
							{
								return true;
							}
						}
					}
				}
				return false;
			}
		}
		/// <summary>
		/// Result of the last GetTextUnits or GetTextUnitsUnfiltered call. It is not serialized and
		/// is cleared by ClearCache.
		/// </summary>
		[NonSerialized]
		private TextUnitCollection _cachedTextUnits;
		internal TextUnitCollection CachedTextUnits => _cachedTextUnits;
		private string _name;
		public string Name
		{
			get => _name;
			set
			{
                value = StringUtility.Clean(value);
				if (value == _name) return;
				_name = value;
				if (_isFilterComponentPartClone) return;
				if (CitationStyle == null) return;
				OnPropertyChanged(nameof(Name));
				CitationStyle.SetDirty(true);
			}
		}
		private string _notes;
		public string Notes
		{
			get => _notes;
			set
			{
                // Unlike the other text properties, notes keep their line breaks when cleaned.
                value = StringUtility.Clean(value, replaceLineBreaksWithSpace: false);
				if (value == _notes) return;
				_notes = value;
				if (_isFilterComponentPartClone) return;
				if (CitationStyle == null) return;
				OnPropertyChanged(nameof(Notes));
				CitationStyle.SetDirty(true);
			}
		}
		/// <summary>
		/// Set only on filter clones; it points to the part the clone was made from, so text units
		/// produced by the clone are attributed to that part.
		/// </summary>
		[NonSerialized]
		private ComponentPart _originComponentPart;
		internal ComponentPart OriginComponentPart => _originComponentPart;
		public LiteralElement _punctuationAfter;
		public LiteralElement PunctuationAfter => _punctuationAfter;
		private LiteralElement _punctuationBefore;
		public LiteralElement PunctuationBefore => _punctuationBefore;
		/// <summary>
		/// Once the filter throws, this stays true and later calls skip the filter until FilterCode
		/// changes, CancelEdit restores different code, or the object is deserialized.
		/// </summary>
		private bool _runtimeErrorOccurred;
		public bool RuntimeErrorOccurred => _runtimeErrorOccurred;
		private ComponentPartScope _scope;
		public ComponentPartScope Scope => _scope;
		private bool _showInList = true;
		public bool ShowInList
		{
			get => _showInList;
			set
			{
				if (value == _showInList) return;
				_showInList = value;
				if (_isFilterComponentPartClone) return;
				if (CitationStyle == null) return;
				OnPropertyChanged(nameof(ShowInList));
				CitationStyle.SetDirty(true);
			}
		}
		/// <summary>
		/// Not serialized, so binary copies start at false; ClearCache also resets it. The setter
		/// raises no notification and does not mark the style dirty.
		/// </summary>
		[NonSerialized]
		private bool _suppressOutput;
		public bool SuppressOutput
		{
			get => _suppressOutput;
			set
			{
				if (value == _suppressOutput) return;
				_suppressOutput = value;
			}
		}
		public Version Version { get; set; }
		/// <summary>
		/// German when the current UI language is German, otherwise English; GetSpecificName uses
		/// it for localized field names.
		/// </summary>
		private CultureInfo UICulture => Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("de", StringComparison.OrdinalIgnoreCase) ? CultureInfo.GetCultureInfo("de") : CultureInfo.GetCultureInfo("en");
		#endregion
		#region Methods
		/// <summary>
		/// Event subscriptions and the filter instance do not survive BinaryFormatter, so after a
		/// round trip this resubscribes to the punctuation elements and resets the compile and
		/// runtime state, leaving the filter to be rebuilt on demand.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			ObservePunctuationBeforeAndAfter(start: true);
			_componentPartFilter = null;
			_compilationFailed      = null;
			_assemblyCreationFailed = null;
			_runtimeErrorOccurred   = false;
		}
		/// <summary>
		/// Every constructor and OnDeserialized call this with start set to true; the other branch
		/// detaches the same two handlers.
		/// </summary>
		private void ObservePunctuationBeforeAndAfter(bool start)
		{
			if (start)
			{
				if (_punctuationBefore != null) _punctuationBefore.PropertyChanged += _punctuationBefore_PropertyChanged;
				if (_punctuationAfter  != null) _punctuationAfter.PropertyChanged  += _punctuationAfter_PropertyChanged;
			}
			else
			{
				if (_punctuationBefore != null) _punctuationBefore.PropertyChanged -= _punctuationBefore_PropertyChanged;
				if (_punctuationAfter  != null) _punctuationAfter.PropertyChanged  -= _punctuationAfter_PropertyChanged;
			}
		}
		private void _punctuationAfter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (_isFilterComponentPartClone) return;
			if (CitationStyle == null) return;
			// The inner property name gets a prefix, so a Text change on the after-punctuation is
			// raised as "PunctuationAfterText".
			OnPropertyChanged("PunctuationAfter" + e.PropertyName);
		}
		private void _punctuationBefore_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (_isFilterComponentPartClone) return;
			if (CitationStyle == null) return;
			OnPropertyChanged("PunctuationBefore" + e.PropertyName);
		}
		/// <summary>
		/// Gives the part a new identity and drops its version, then marks the style dirty.
		/// </summary>
		public void AssignNewIdAndRemoveVersion()
		{
			_id     = Guid.NewGuid().ToString();
			Version = null;
			CitationStyle.SetDirty(true);
		}
		/// <summary>
		/// The snapshot covers the elements, the punctuation and every serialized field, but none
		/// of the NonSerialized ones.
		/// </summary>
		public void BeginEdit()
		{
			var binaryFormatter = new BinaryFormatter();
			using (var memStream = new MemoryStream())
			{
				binaryFormatter.Serialize(memStream, this);
				memStream.Seek(0, 0);
				_backup = memStream.GetBuffer();
			}
		}
		/// <summary>
		/// Restores the snapshot onto this instance field by field instead of replacing it, so
		/// anything holding a reference to the part sees the restored values. Punctuation text and
		/// font style are copied into the existing punctuation elements, so this part's
		/// subscriptions stay attached. Compile state is reset only when the restored code differs,
		/// and no notifications are raised.
		/// </summary>
		public void CancelEdit()
		{
			if (_backup != null)
			{
				var binaryFormatter = new BinaryFormatter();
				using (var memStream = new MemoryStream(_backup))
				{
					var copy = (ComponentPart)binaryFormatter.Deserialize(memStream);
					_id = copy._id;
					Version = copy.Version;
					_name = copy._name;
					_notes = copy._notes;
					_punctuationAfter.Text = copy._punctuationAfter.Text;
					_punctuationAfter.FontStyle = copy._punctuationAfter.FontStyle;
					_punctuationBefore.Text = copy._punctuationBefore.Text;
					_punctuationBefore.FontStyle = copy._punctuationBefore.FontStyle;

					_isFilterActivated = copy._isFilterActivated;
					if (_macroCode != copy._macroCode)
					{
						_componentPartFilter = null;
						_compilationFailed = null;
						_assemblyCreationFailed = null;
						_runtimeErrorOccurred = false;
						_isCompiled = false;
					}
					_macroCode = copy._macroCode;
					_filterName = copy._filterName;
					_filterNotes = copy._filterNotes;

					// Elements from the deserialized copy are moved into this collection and
					// re-owned through SetComponentPart instead of being cloned again.
					Elements.Initializing = true;
					Elements.Clear();
					foreach (IElementInternal element in copy.Elements)
					{
						element.SetComponentPart(this);
						Elements.Add((IElement)element);
					}
					Elements.Initializing = false;
				}
				_backup = null;
			}
		}
		/// <summary>
		/// Drops the snapshot and marks as structurally dirty every template that contains this
		/// part, across all rule sets and use cases, inherited ones included.
		/// </summary>
		public void EndEdit()
		{
			_backup = null;
			CitationStyle.RuleSets
				.SelectMany(ruleSet => ruleSet.TemplateUseCases, (ruleSet, useCase) => new { ruleSet, useCase })
				.SelectMany(a => a.useCase.Templates, (a, template) => new { a, template })
				.Where(a => a.template.ComponentParts.Contains(this))
				.Select(a => a.template)
				.ToList()
				.ForEach(template => template.SetStructureDirty(true));
		}
		/// <summary>
		/// Only person field elements are told to clear their events.
		/// </summary>
		public void ClearEvents()
		{
			foreach (var element in Elements)
				if (element is PersonFieldElement person) person.ClearEvents();
		}
		/// <summary>
		/// Makes a deep copy through serialization and gives it a new id and a name built from the
		/// copy-of resource string. SetCitationStyle points the copy at this part's style object
		/// before the copy is added there: to the parent list for ParentReference scope, otherwise
		/// to the main list.
		/// </summary>
		private ComponentPart CloneAndAddToCitationStyle()
		{
			ComponentPart clone;
			var binaryFormatter = new BinaryFormatter();
			using (var memStream = new MemoryStream())
			{
				binaryFormatter.Serialize(memStream, this);
				memStream.Flush();
				memStream.Seek(0, SeekOrigin.Begin);
				clone = (ComponentPart)binaryFormatter.Deserialize(memStream);
			}
			clone._id   = Guid.NewGuid().ToString();
			clone.Name  = Name;
			clone.Name  = string.Format(Resources.Strings.CopyOfBrackets, Name);
			clone.SetCitationStyle(CitationStyle);
			switch (clone.Scope)
			{
				case ComponentPartScope.ParentReference:
					CitationStyle.ParentComponentParts.Add(clone);
					break;

				default:
					CitationStyle.ComponentParts.Add(clone);
					break;
			}
			return clone;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ComponentPart Clone(bool addToCitationStyle = false)
		{
			if (addToCitationStyle) return CloneAndAddToCitationStyle();
			return new ComponentPart(this); // This constructor helps TextFilters to not mess with real data
		}
		internal void Compile()
		{
			// A part whose assembly creation has failed is not recompiled here; the FilterCode
			// setter or deserialization has to reset the flag first.
			if (AssemblyCreationFailed == true) return; // Do not compile after there were errors
			if (CitationStyle == null) return;
			if (string.IsNullOrEmpty(_macroCode))
			{
				// With no code, the flags go back to their neutral values and no compiler is run.
				AssemblyCreationFailed = null;
				CompilationFailed      = null;
				IsCompiled             = false;
				return;
			}
			// The id without hyphens becomes part of the class name, so each part's filter class
			// has a distinct name. Example: an id of "a1b2-c3d4" gives "a1b2c3d4" and the class
			// ComponentPartFilter a1b2c3d4 written without the space.
			var idCleaned = Id.Replace("-", "");

			var code = PrepareMacroCodeForCompilation(_macroCode, idCleaned);
			// CreateInstance looks up this exact full name, so the macro's class has to be
			// declared in this namespace and renamed by PrepareMacroCodeForCompilation; otherwise
			// it returns null and the branch below records an assembly creation failure.
			var className = $"ZenlaNia.Citavi.Citations.{"ComponentPartFilter"+idCleaned}";

			var compilerResult = CSharpCompiler.Compile(code);

			if (compilerResult.Success)
			{
				var instance = compilerResult.CompiledAssembly.CreateInstance(className);
				_componentPartFilter = instance as IComponentPartFilter;

				// Also null when the class exists but does not implement IComponentPartFilter,
				// because of the "as" cast.
				if (_componentPartFilter == null)
				{
					AssemblyCreationFailed = true;
					CompilationFailed = false;
					IsCompiled = false;

					Telemetry.TrackTrace(new GarretraTraceTelemetry
					{
						Message      = "ComponentPartFilter Macro Error", 
						SeverityLevel = ApplicationInsights.SeverityLevel.Error,
						Properties   = 
						{
							{ "Description",  "CreateInstance of Assembly for ComponentPartFilter macro has failed despite no compilation errors."},
							{ "MacroName",    string.IsNullOrEmpty(Name) ? "unnamed component part filter macro" : Name },
							{ "MacroId",      string.IsNullOrEmpty(Id) ? "unknown Id" : Id },
							{ "CitationStyle", CitationStyle.Name },
							{ "MacroCode",     string.IsNullOrEmpty(_macroCode) ? "no code" : _macroCode}
						}
					});
				}
				else
				{
					AssemblyCreationFailed = false;
					CompilationFailed      = false;
					IsCompiled             = true;
				}
			}
			else
			{
				// A compile failure sets both failure flags, and each compiler diagnostic is sent
				// to telemetry as its own trace.
				AssemblyCreationFailed = true;
				CompilationFailed      = true;
				IsCompiled             = false;
				foreach (var diagnostic in compilerResult.Errors)
					Telemetry.TrackTrace("ComponentPart Macro Error", ApplicationInsights.SeverityLevel.Error, ("MacroId", Id), ("Description", diagnostic.ToString()));
			}
		}
		/// <summary>
		/// A part of any scope other than ParentReference returns the given citation unchanged. For
		/// parent scope it builds a citation for the parent reference and returns null when there
		/// is none: bibliography, bibliography-text and footnote citations get a preview citation
		/// that uses the bibliography rule set; the rest get a bibliography citation.
		/// </summary>
		public Citation GetCitationForComponentPartScope(Citation citation)
		{
			Citation returnValue;
			switch (Scope)
			{
				case ComponentPartScope.ParentReference:
					var reference = citation.Reference.ParentReference;
					if (reference == null) return null;
					switch (citation.CitationTypeInternal)
					{
						case CitationTypeInternal.Bibliography:
						case CitationTypeInternal.BibliographyText:
						case CitationTypeInternal.Footnote:
							returnValue = new PreviewCitation(reference, citation.CitationStyle, RuleSetType.Bibliography);
							break;

						default:
							returnValue = new BibliographyCitation(citation.CitationManager, reference, false);
							// When the parent already has a bibliography citation with an
							// identifying letter, the new citation takes that letter and ties it
							// to the resolved year.
							if (citation.CitationManager.BibliographyCitations.TryGetCitation(reference, out var parentCitation))
							{
								if (!string.IsNullOrEmpty(parentCitation.IdentifyingLetter))
								{
									((BibliographyCitation)returnValue).IdentifyingLetter            = parentCitation.IdentifyingLetter;
									((BibliographyCitation)returnValue).IdentifyingLetterPropertyId  = ReferencePropertyId.YearResolved;
								}
							}
							break;
					}
					break;

				default:
					returnValue = citation;
					break;
			}
			return returnValue;
		}
		/// <summary>
		/// Returns a new list on every call, with field elements in element order, or an empty list
		/// when there is no collection.
		/// </summary>
		public List<FieldElement> GetFieldElements()
		{
			var returnValue = new List<FieldElement>();
			if (_elements == null) return returnValue;
			foreach (var element in _elements)
			{
				if (element is FieldElement field) returnValue.Add(field);
			}
			return returnValue;
		}
		public List<LiteralElement> GetLiteralElements()
		{
			var returnValue = new List<LiteralElement>();
			if (_elements == null) return returnValue;
			foreach (var element in _elements)
			{
				if (element is LiteralElement literal) returnValue.Add(literal);
			}
			return returnValue;
		}
		/// <summary>
		/// Unlike EndEdit, this skips use cases that inherit from another one; a template is listed
		/// once for each use case that contains it.
		/// </summary>
		public List<Template> GetHostingTemplates()
		{
			var returnValue = new List<Template>();
			foreach (var ruleSet in _citationStyle.RuleSets)
				foreach (var useCase in ruleSet.TemplateUseCases)
					if (useCase.InheritFrom == null)
						foreach (var template in useCase.Templates)
							if (template.ComponentParts.Contains(this)) returnValue.Add(template);
			return returnValue;
		}
		public PersonFieldElement GetFirstPersonFieldElement()
		{
			if (this == null) return null;
			if (Elements == null || !Elements.Any()) return null;
			return Elements.OfType<PersonFieldElement>().FirstOrDefault();
		}
		/// <summary>
		/// Scopes other than Reference and ParentReference yield null, as do a null citation or a
		/// citation without a reference.
		/// </summary>
		public Reference GetReferenceInScope(Citation citation)
		{
			if (citation == null) return null;
			if (citation.Reference == null) return null;

			Reference reference = null;
			switch (Scope)
			{
				case ComponentPartScope.Reference:
					reference = citation.Reference;
					break;
				case ComponentPartScope.ParentReference:
					reference = citation.Reference.ParentReference;
					break;
			}

			return reference;
		}
		/// <summary>
		/// Collects the localized names of the field elements in order and uses Name as a format
		/// string over them, but only if it holds at least one placeholder {i} with i below the
		/// number of names. Example: Name "{0} ({1})" with two names gives "first (second)", while
		/// "Plain" is returned unchanged.
		/// </summary>
		public string GetSpecificName(ReferenceType referenceType)
		{
			if (string.IsNullOrEmpty(Name)) return string.Empty;
			var returnValue = Name;
			try
			{
				var names = new List<string>();
				foreach (var element in Elements)
				{
					if (element is FieldElement field)
					{
						var descriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(field.PropertyId);
						if (descriptor != null)
						{
							// Core fields are named for the given reference type; otherwise the
							// cast selects the generic, type-independent localized name.
							if (referenceType != null && descriptor.IsCoreField)
								names.Add(descriptor.GetNameLocalized(referenceType, culture: UICulture));
							else
								names.Add(((PropertyDescriptor<Reference>)descriptor).GetNameLocalized(false, UICulture));
						}
					}
				}

				if (names.Any())
				{
					// The last element in String.Format is validated by a try-catch. Surrounding the last element with curly brackets like "{3}" causes the exception.
					int count = 0;
					// Only if the name contains one of the placeholders {0}, {1}, {2}, or {n} ...
					for (int i = 0; i < names.Count; i++)
					{
						// Example: Name "{0} {5}" with two names has count 1, so Format runs and
						// throws for {5}; the catch below then leaves the result as the plain
						// Name.
						if (Name.IndexOf("{" + i.ToString() + "}") != -1) count++;
					}
					if (count != 0) returnValue = string.Format(Name, names.ToArray());
				}
			}
			catch (FormatException exception)
			{
				// The exception is logged at information level only, and returnValue still holds
				// the unformatted Name.
				Telemetry.TrackException(exception, ApplicationInsights.SeverityLevel.Information, ExceptionFlow.Handled, ("Description", "FormatException is throwed"), ("InvalidFormatString", Name));
			}
			return returnValue;
		}
		/// <summary>
		/// Without active code, or when compiling and running the filter fail, the result is the
		/// unfiltered output. Otherwise the filter gets a throwaway filter clone, so changes it
		/// makes to elements leave this part alone; if it turns filtering off, the clone's
		/// unfiltered output is used. Either result is cached and attributed to this part.
		/// </summary>
		public TextUnitCollection GetTextUnits(Citation citation, Template template)
		{
			if (string.IsNullOrEmpty(_macroCode)
				|| !_isFilterActivated)
				return this.GetTextUnitsUnfiltered(citation, template);

			if (_componentPartFilter == null
				&& !_assemblyCreationFailed.HasValue) Compile(); // Compile if not done yet.

			if (_componentPartFilter == null) return this.GetTextUnitsUnfiltered(citation, template); // If compilation failed, run unfiltered.
			if (_runtimeErrorOccurred)        return this.GetTextUnitsUnfiltered(citation, template); // If macro failed at runtime present unfiltered results.

			ComponentPart filterComponentPart = null;
			try
			{
				filterComponentPart = new ComponentPart(this, isFilterComponentPartClone: true);
				var textUnits = _componentPartFilter.GetTextUnits(filterComponentPart, template, citation, out bool enableFiltering);
				if (enableFiltering)
				{
					// With filtering on, a null or empty filter result becomes an empty
					// collection, not null, so the cache then holds an empty result.
					if (textUnits == null || textUnits.Count() == 0)
						_cachedTextUnits = new TextUnitCollection();
					else
						_cachedTextUnits = new TextUnitCollection(textUnits);
				}
				else
					_cachedTextUnits = filterComponentPart.GetTextUnitsUnfiltered(citation, template);
				
				// When this part is itself a filter clone, units are attributed to its origin
				// instead of the clone.
				_cachedTextUnits?.ForEach(item =>
				{
					if (IsFilterComponentPartClone)
						item.OriginComponentPart = OriginComponentPart;
					else
						item.OriginComponentPart = this;
				});
				return _cachedTextUnits;
			}
			catch (Exception ex)
			{
				// Any exception from the filter or the clone is logged and sets the runtime flag,
				// so this call and later ones fall back to unfiltered output.
				Telemetry.TrackException(new GarretraExceptionTelemetry
				{
					Exception     = ex, 
					Message       = "Runtime error occurred in 'GetTextUnits' of ComponentPart filter macro",
					SeverityLevel = ApplicationInsights.SeverityLevel.Error,
					Properties    = { { "MacroName", Name }, { "MacroId", Id}, { "CitationStyle", CitationStyle?.Name } }
				}, ExceptionFlow.Handled);
				_runtimeErrorOccurred = true;
				return GetTextUnitsUnfiltered(citation, template);
			}
			finally
			{
				// The clone's person field elements have their events cleared whether the filter
				// returned or threw.
				filterComponentPart?.ClearEvents();
				filterComponentPart = null;
			}
		}
		/// <summary>
		/// Works in two passes. First every element computes its own cached units, and the pass
		/// records whether any field element had data and whether any had none. Then, unless a
		/// required field is empty, the units are joined in element order: field elements whenever
		/// they have units, literals only when their apply condition holds. Returns null, not an
		/// empty collection, when nothing qualifies.
		/// </summary>
		public TextUnitCollection GetTextUnitsUnfiltered(Citation citation, Template template)
		{
			// Call GetTextUnits() of children (which will write their results to the CachedTextUnits-property).
			var hasNonEmptyFieldElements = false;
			var hasEmptyFieldElements = false;
			TextUnitCollection textUnits = null;
			foreach (var element in Elements)
			{
				element.GetTextUnits(citation, template);
				if(element is FieldElement)
				{
					if (element.CachedTextUnits == null)
						hasEmptyFieldElements = true;
					else
						hasNonEmptyFieldElements = true;
				}
			}

			// Example: with AllFieldElementsRequired set and elements [Author, ", ", Year] where
			// Year is empty, the flag for empty fields is true, the whole block is skipped and the
			// result is null.
			if (!AllFieldElementsRequired || !hasEmptyFieldElements)
			{
				// Iterate through all children in their order and assemble the TextUnits in the correct order
				var index = -1;
				foreach (var element in Elements)
				{
					index++;
					if (element.CachedTextUnits != null)
					{
						if (element is LiteralElement literal)
						{
							switch (literal.ApplyCondition)
							{
								case ElementApplyCondition.Always:
									if (textUnits == null) textUnits = new TextUnitCollection();
									textUnits.AddRange(element.CachedTextUnits);
									break;
								// The literal depends on any field element in the part having
								// data, wherever it stands.
								case ElementApplyCondition.AnyElementInComponentHasData:
									if (hasNonEmptyFieldElements)
									{
										if (textUnits == null) textUnits = new TextUnitCollection();
										textUnits.AddRange(element.CachedTextUnits);
									}
									break;
								// Looks forward to the next field element, skipping literals; the
								// literal is kept only if that element has data. A literal in the
								// last position is always kept, while one followed only by
								// literals is dropped. Example: in [Author, " (", Year, ")"] with
								// Year empty, " (" is dropped.
								case ElementApplyCondition.NextElementHasData:
									if (Elements.IndexOf(element) == Elements.Count - 1)
									{
										if (textUnits == null) textUnits = new TextUnitCollection();
										textUnits.AddRange(element.CachedTextUnits);
										break;
									}
									for (int i = Elements.IndexOf(element) + 1; i < Elements.Count; i++)
									{
										if (Elements[i] is FieldElement)
										{
											if (Elements[i].CachedTextUnits != null)
											{
												if (textUnits == null) textUnits = new TextUnitCollection();
												textUnits.AddRange(element.CachedTextUnits);
											}
											break; // Evaluation done, break anyway
										}
									}
									break;
								// Mirrors the next-element rule backwards: it checks the nearest
								// earlier field element, and a literal in the first position is
								// always kept.
								case ElementApplyCondition.PreviousElementHasData:
									if (Elements.IndexOf(element) == 0)
									{
										if (textUnits == null) textUnits = new TextUnitCollection();
										textUnits.AddRange(element.CachedTextUnits);
										break;
									}
									for (int i = Elements.IndexOf(element) - 1; i >= 0; i--)
									{
										if (Elements[i] is FieldElement)
										{
											if (Elements[i].CachedTextUnits != null)
											{
												if (textUnits == null) textUnits = new TextUnitCollection();
												textUnits.AddRange(element.CachedTextUnits);
											}
											break; // Evaluation done, break anyway
										}
									}
									break;
								// The next-element check runs first, with the last position
								// counting as having data after it; only if it passes is the
								// previous field element checked, with the first position counting
								// as having data before it.
								case ElementApplyCondition.PreviousAndNextElementsHaveData:
									var hasDataNext = false;
									if (Elements.IndexOf(element) == Elements.Count - 1)
									{
										hasDataNext = true;
									}
									else
									{
										for (int i = Elements.IndexOf(element) + 1; i < Elements.Count; i++)
										{
											if (Elements[i] is FieldElement)
											{
												hasDataNext = Elements[i].CachedTextUnits != null;
												break;
											}
										}
									}
									if (!hasDataNext) break;
									if (Elements.IndexOf(element) == 0)
									{
										if (textUnits == null) textUnits = new TextUnitCollection();
										textUnits.AddRange(element.CachedTextUnits);
										break;
									}
									for (int i = Elements.IndexOf(element) - 1; i >= 0; i--)
									{
										if (Elements[i] is FieldElement)
										{
											if (Elements[i].CachedTextUnits != null)
											{
												if (textUnits == null) textUnits = new TextUnitCollection();
												textUnits.AddRange(element.CachedTextUnits);
											}
											break; // Evaluation done, break anyway
										}
									}
									break;
							}
						}
						else
						{
							// Non-literal elements with units are always appended, regardless of
							// any apply condition.
							if (textUnits == null) textUnits = new TextUnitCollection();
							textUnits.AddRange(element.CachedTextUnits);
						}
					}
				}
			}
			// Clear cache of all elements
			foreach (var element in Elements)
				element.ClearCache();

			if (textUnits != null)
			{
				// Set origin component part, a component part is cloned with IsFilterComponentPartClone, if this component is a clone then we need the origin one
				if (IsFilterComponentPartClone)
					textUnits.ForEach(item => item.OriginComponentPart = OriginComponentPart); 
				else
					textUnits.ForEach(item => item.OriginComponentPart = this);
			}

			// After the element caches are cleared above, this field holds the only cached copy of
			// the result.
			_cachedTextUnits = textUnits;
			return textUnits;
		}
		/// <summary>
		/// Switches the owning style without raising a notification.
		/// </summary>
		internal void SetCitationStyle(CitationStyle value) => _citationStyle = value;
		/// <summary>
		/// Returns false as soon as a field element needs a core field that the reference type
		/// lacks. The resolved year never hides the part, and the combined author property needs
		/// any one of authors, editors or organizations. A part without field elements is visible
		/// for every type.
		/// </summary>
		public bool ShouldBeVisibleFor(ReferenceType referenceType)
		{
			foreach (var element in Elements)
			{
				if (element is FieldElement field)
				{
					var descriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(field.PropertyId);
					switch (descriptor.PropertyId)
					{
						case ReferencePropertyId.YearResolved:
							break;

						case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
							if (!referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors)
								&& !referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors)
								&& !referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Organizations)) return false;
							break;

						case ReferencePropertyId.EditionNumberResolved:
							if (!referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Edition)) return false;
							break;

						case ReferencePropertyId.SeriesTitleEditors:
							if (!referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.SeriesTitle)) return false;
							break;

						default:
							if (descriptor.IsCoreField && !referenceType.CoreFields.Contains(descriptor.CoreFieldId)) return false;
							break;
					}
				}
			}
			return true;
		}
		public override string ToString() => ToString(referenceType: null);
		/// <summary>
		/// Builds a display string: field elements add their localized names and literals add their
		/// text, in element order. Example: an author field, the literal ", " and a year field give
		/// the two names joined by ", ". An empty result falls back to GetSpecificName.
		/// </summary>
		public string ToString(ReferenceType referenceType)
		{
			var stringBuilder = new StringBuilder();
			foreach (var element in _elements)
			{
				if (element is FieldElement field)
				{
					var descriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(field.PropertyId);
					if (descriptor != null)
					{
						if (referenceType != null && descriptor.IsCoreField)
							stringBuilder.Append(descriptor.GetNameLocalized(referenceType, culture: null));
						else
							stringBuilder.Append(descriptor.GetNameLocalized(false));
					}
				}
				else if (element is LiteralElement literal)
					stringBuilder.Append(literal.Text);
			}

			var returnValue = stringBuilder.ToString();
			// The replacements run only when one of the three characters occurs; a "\r\n" pair
			// becomes two return replacements.
			if (returnValue.IndexOfAny(InvalidChars) != -1)
			{
				returnValue = returnValue.Replace("\r", Resources.SpecialChars.ReturnReplacement);
				returnValue = returnValue.Replace("\n", Resources.SpecialChars.ReturnReplacement);
				returnValue = returnValue.Replace("\t", Resources.SpecialChars.TabReplacement);
			}

			if (string.IsNullOrEmpty(returnValue))
				returnValue = GetSpecificName(referenceType);

			return returnValue;
		}
		/// <summary>
		/// Returns the first field element in element order with that id; None never matches, even
		/// when an element carries it.
		/// </summary>
		public bool TryGetFieldElement(ReferencePropertyId propertyId, out FieldElement fieldElement)
		{
			if (propertyId == ReferencePropertyId.None)
			{
				fieldElement = null;
				return false;
			}
			foreach (var element in Elements)
			{
				if (element is FieldElement field && field.PropertyId == propertyId)
				{
					fieldElement = field;
					return true;
				}
			}
			fieldElement = null;
			return false;
		}
		/// <summary>
		/// Element order decides the result, not list order. Example: for the list [Year, Author]
		/// and elements [Author, Year] it returns the author element.
		/// </summary>
		public bool TryGetFieldElement(List<ReferencePropertyId> propertyIds, out FieldElement fieldElement)
		{
			if (propertyIds == null || !propertyIds.Any())
			{
				fieldElement = null;
				return false;
			}
			foreach (var element in Elements)
			{
				if (element is FieldElement fieldElementIterator && propertyIds.FindIndex(findPropertyId => findPropertyId == fieldElementIterator.PropertyId) != -1)
				{
					fieldElement = fieldElementIterator;
					return true;
				}
			}
			fieldElement = null;
			return false;
		}
		/// <summary>
		/// The explicit interface members expose the cache to code that clears or reads caches
		/// through IGetCachedTextUnits.
		/// </summary>
		TextUnitCollection IGetCachedTextUnits.CachedTextUnits => CachedTextUnits;
		/// <summary>
		/// Clears this part's result and its output suppression, then every element's cache.
		/// </summary>
		void IGetCachedTextUnits.ClearCache()
		{
			_cachedTextUnits = null;
			_suppressOutput  = false;
			foreach (var element in Elements) element.ClearCache();
		}
		/// <summary>
		/// Matches the declaration "public class ComponentPartFilter : IComponentPartFilter" with
		/// any whitespace around the tokens. If the macro does not declare its class this way, the
		/// code compiles unchanged and Compile cannot create the id-based class.
		/// </summary>
		private static Regex _componentPartfFilterRegex = new Regex(@"(public\s*class\s*ComponentPartFilter)(\s*:\s*IComponentPartFilter)");
		private static string PrepareMacroCodeForCompilation(string code, string idCleaned)
		{
			var classBasedOnGuid = $"public class ComponentPartFilter{idCleaned} : IComponentPartFilter";
			
			// Every match is replaced, each with the same id-based declaration.
			code = _componentPartfFilterRegex.Replace(code, classBasedOnGuid);
			return code;
		}

		/// <summary>
		/// Characters that ToString replaces with visible substitute strings.
		/// </summary>
		private static char[] InvalidChars = new char[] { '\r', '\n', '\t' };
		/// <summary>
		/// Writes the same element names that the XML constructor reads, except that the id and
		/// version go out as attributes, which that constructor receives from its caller. The name
		/// is written as "Name", never as "Caption". Booleans are lowercased because
		/// ReadElementContentAsBoolean does not accept "True" or "False".
		/// </summary>
		public void Save(XmlWriterSafe w)
		{
			w.WriteStartElement("ComponentPart");
				w.WriteAttributeString("id", Id);
				if (Version != null) w.WriteAttributeString("version", Version.ToString());
				w.WriteElementString("AllFieldElementsRequired", AllFieldElementsRequired.ToString().ToLowerInvariant());
				// Filter code, activation, filter name and filter notes are written only when code
				// exists, so without code the loader keeps its defaults for them.
				if (!string.IsNullOrEmpty(_macroCode))
				{
					w.WriteStartElement("FilterCode");
						w.WriteCData(FilterCode);
					w.WriteEndElement();
					w.WriteElementString("IsFilterActivated", IsFilterActivated.ToString().ToLowerInvariant());
					w.WriteElementString("FilterName", FilterName);
					w.WriteStartElement("FilterNotes");
						if (!string.IsNullOrEmpty(FilterNotes)) w.WriteCData(FilterNotes);
					w.WriteEndElement();
				}
				w.WriteElementString("Name", Name);
				w.WriteStartElement("Notes");
					if (!string.IsNullOrEmpty(Notes)) w.WriteCData(Notes);
				w.WriteEndElement();
				PunctuationAfter.Save(w, "PunctuationAfter");
				PunctuationBefore.Save(w, "PunctuationBefore");
				w.WriteElementString("Scope", Scope.ToString());
				w.WriteElementString("ShowInList", _showInList.ToString().ToLowerInvariant());
				w.WriteStartElement("Elements");
					// Elements are saved in order, and each element must implement IXmlSaveable or
					// the cast throws.
					foreach (var element in Elements) ((IXmlSaveable)element).Save(w);
				w.WriteEndElement();
			w.WriteEndElement();
		}
		#endregion
	}
}
