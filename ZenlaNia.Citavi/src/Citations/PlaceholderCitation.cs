/*
 * Models one citation that sits at a placeholder in the word-processing document and belongs to
 * the citation manager's ordered PlaceholderCitations list. Most flags and the page range are read
 * from an optional PlaceholderEntry, and they fall back to defaults when the citation is built
 * from a bare Reference. Index and the next, previous and previous-printing lookups are recomputed
 * from the manager's list on every call, so they follow its current order. The rendering helpers
 * ask the citation's Template for one structural element at a time, and prefix and suffix text
 * becomes styled affix text units. Ambiguity settings and AmbiguityText are kept here for other
 * code to set and read, and RefreshAmbiguityText rebuilds that text from the template.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Citations
{
	public abstract class PlaceholderCitation : PublicationCitation, IHasPageRange
	{
		#region Variables
		/// <summary>
		/// Ambiguity-resolution settings kept on the citation: whether to add first names, how many
		/// extra persons to add, and whether adding persons is allowed at all (see
		/// CanAddPersonsToResolveAmbiguity).
		/// </summary>
		private bool _addFirstNamesToResolveAmbiguity;
		private int _numberOfPersonsToAddToResolveAmbiguity;
		private bool _canAddPersonsToResolveAmbiguity;
		/// <summary>
		/// Null when the citation was built from a Reference alone; the Entry-backed properties
		/// below then return their defaults and the page range is kept in _pageRange.
		/// </summary>
		private PlaceholderEntry _entry;
		private bool _isMergedAsNonrecurringReferenceInCompositeBibliographyCitation;
		private bool _isMergedInCompositeBibliographyCitation;
		private bool _isRepeatingPlaceholderCitation;
		private bool _isUniquePlaceholderCitation;
		private PlaceholderCitation _previousRepeatingPlaceholderCitation;
		private MultipleCitation _multipleCitation;
		private PageRange _pageRange;
		private List<ReferencePropertyId> _suppressedProperties;
		private List<IElement> _suppressedElements;
		/// <summary>
		/// Starts at -1 and keeps that value until OriginalIndex is set internally; Index, by
		/// contrast, is recomputed from the manager's list on every read.
		/// </summary>
		private int _originalIndex = -1;
		#endregion

		#region Constuctors
		/// <summary>
		/// entry must be non-null, because entry.Reference is read while the base constructor is
		/// called.
		/// </summary>
		internal PlaceholderCitation(CitationManager citationManager, PlaceholderEntry entry) : base(citationManager, entry.Reference)
		{
			_entry = entry;
		}

		internal PlaceholderCitation(CitationManager citationManager, Reference reference) : base(citationManager, reference) { }
		/// <summary>
		/// No entry exists on this path, so the PageRange setter stores the range in _pageRange.
		/// </summary>
		internal PlaceholderCitation(CitationManager citationManager, Reference reference, PageRange pageRange) : this(citationManager, reference)
		{
			PageRange = pageRange;
		}

		/// <summary>
		/// This is the only place where IsVirtual can be set, because its setter is private.
		/// </summary>
		internal PlaceholderCitation(CitationManager citationManager, Reference reference, bool isAmbiguityTest, bool isVirtual = false) : this(citationManager, reference)
		{
			IsAmbiguityTest = isAmbiguityTest;
			IsVirtual       = isVirtual;
		}
		#endregion

		#region Properties
		internal bool AddFirstNamesToResolveAmbiguity
		{
			get => _addFirstNamesToResolveAmbiguity;
			set => _addFirstNamesToResolveAmbiguity = value;
		}

		internal int NumberOfPersonsToAddToResolveAmbiguity
		{
			get => _numberOfPersonsToAddToResolveAmbiguity;
			set => _numberOfPersonsToAddToResolveAmbiguity = value;
		}

		internal string AmbiguityText { get; set; }

		/// <summary>
		/// The stored flag is not enough on its own: the getter returns true only when the flag is
		/// set and the template also yields a field element for the listed person-related
		/// properties, so a template without such a field reports false.
		/// </summary>
		internal bool CanAddPersonsToResolveAmbiguity
		{
			get
			{
				if (_canAddPersonsToResolveAmbiguity)
				{
					var referencePropertyIds = new List<ReferencePropertyId>();
					referencePropertyIds.Add(ReferencePropertyId.Authors);
					referencePropertyIds.Add(ReferencePropertyId.AuthorsOrEditorsOrOrganizations);
					referencePropertyIds.Add(ReferencePropertyId.Editors);
					referencePropertyIds.Add(ReferencePropertyId.Collaborators);
					referencePropertyIds.Add(ReferencePropertyId.Organizations);
					return Template.TryGetFieldElement(referencePropertyIds, out FieldElement fieldElement);
				}
				return false;
			}
			set => _canAddPersonsToResolveAmbiguity = value;
		}

		/// <summary>
		/// Looks up the bibliography citation of the same Reference in the manager's bibliography
		/// citations and returns whatever TryGetCitation writes to its out parameter.
		/// </summary>
		public override BibliographyCitation CorrespondingBibliographyCitation 
		{
			get 
			{
				BibliographyCitation bibliographyCitation;
				CitationManager.BibliographyCitations.TryGetCitation(Reference, out bibliographyCitation);
				return bibliographyCitation;
			}
		}


		/// <summary>
		/// Like the other Entry-backed flags below, this returns false when the citation has no
		/// entry.
		/// </summary>
		public bool BibOnly
		{
			get
			{
				if (Entry == null)
					return false;

				return Entry.BibOnly;
			}
		}

		public PlaceholderEntry Entry
		{
			get { return _entry; }
		}

		public bool FormatOption1
		{
			get
			{
				if (Entry == null)
					return false;

				return Entry.Option1;
			}
		}

		public bool FormatOption2
		{
			get
			{
				if (Entry == null)
					return false;

				return Entry.Option2;
			}
		}

		public bool FormatOption3
		{
			get
			{
				if (Entry == null)
					return false;

				return Entry.Option3;
			}
		}

		public bool IsAmbiguityTest { get; internal set; }

		public bool IsVirtual { get; private set; }

		internal bool IsMergedAsNonrecurringReferenceInCompositeBibliographyCitation
		{
			get { return _isMergedAsNonrecurringReferenceInCompositeBibliographyCitation; }
			set { _isMergedAsNonrecurringReferenceInCompositeBibliographyCitation = value; }
		}

		internal bool IsMergedInCompositeBibliographyCitation
		{
			get { return _isMergedInCompositeBibliographyCitation; }
			set { _isMergedInCompositeBibliographyCitation = value; }
		}

		/// <summary>
		/// Computed on every read by searching the manager's PlaceholderCitations list, so it
		/// follows the list's current order. It returns -1 when there is no manager or when the
		/// citation is not in the list.
		/// </summary>
		public override int Index
		{
			get
			{
				if (CitationManager == null)
					return -1;

				return CitationManager.PlaceholderCitations.IndexOf(this);
			}
		}

		public override int OriginalIndex
		{
			get { return _originalIndex; }
			internal set
			{
				if (value == _originalIndex)
					return;

				_originalIndex = value;
			}
		}
		
		public bool IsEndOfFootnote
		{
			get
			{
				if (Entry == null || Entry.Placeholder == null)
					return false;

				return Entry.Placeholder.IsEndOfFootnote;
			}
		}

		/// <summary>
		/// True only when this citation is at position 0 of its multiple citation's printing
		/// placeholder citations. It is false outside a multiple citation and when that list is
		/// null or empty.
		/// </summary>
		public bool IsFirstInMultipleCitation
		{
			get
			{
				if (MultipleCitation == null)
					return false;

				var printingPlaceholderCitations = MultipleCitation.PrintingPlaceholderCitations;
				if (printingPlaceholderCitations == null || printingPlaceholderCitations.Count == 0)
					return false;

				return printingPlaceholderCitations.IndexOf(this) == 0;
			}
		}

		public bool IsPartOfMultipleCitation
		{
			get { return MultipleCitation != null; }
		}

		public bool IsPartOfCaption
		{
			get
			{
				if (Entry == null || Entry.Placeholder == null)
					return false;

				return Entry.Placeholder.IsPartOfCaption;
			}
		}

		public bool IsRepeatingPlaceholderCitation
		{
			get { return _isRepeatingPlaceholderCitation; }
			internal set { _isRepeatingPlaceholderCitation = value; }
		}

		public bool IsUniquePlaceholderCitation
		{
			get { return _isUniquePlaceholderCitation; }
			internal set { _isUniquePlaceholderCitation = value; }
		}

		public override PublicationCitation NextCitation
		{
			get { return NextPlaceholderCitation; }
		}

		/// <summary>
		/// Example with a list of 3 citations: the citation at index 0 gets the one at index 1,
		/// while the last one (index 2, which is Count - 1) and a citation outside the list (index
		/// -1) get null.
		/// </summary>
		public PlaceholderCitation NextPlaceholderCitation
		{
			get
			{
				int index = Index;
				if (index == -1)
					return null;

				if (index >= CitationManager.PlaceholderCitations.Count - 1)
					return null;

				return CitationManager.PlaceholderCitations[index + 1];
			}
		}

		public override PublicationCitation PreviousCitation
		{
			get { return PreviousPlaceholderCitation; }
		}

		/// <summary>
		/// An index below 1 covers both the first citation and the -1 case of a citation outside
		/// the list.
		/// </summary>
		public PlaceholderCitation PreviousPlaceholderCitation
		{
			get
			{
				int index = Index;
				if (index < 1)
					return null;

				return CitationManager.PlaceholderCitations[index - 1];
			}
		}

		public override PublicationCitation PreviousPrintingCitation
		{
			get { return PreviousPrintingPlaceholderCitation; }
		}

		/// <summary>
		/// Walks backwards past citations flagged BibOnly and returns the nearest earlier citation
		/// that prints. Example: for the list [A, B (BibOnly), C], C checks B at index 1, skips it
		/// and returns A at index 0. Inside a multiple citation that is not sorted, the result is
		/// null regardless of position.
		/// </summary>
		public PlaceholderCitation PreviousPrintingPlaceholderCitation
		{
			get
			{
				int index = Index;
				if (index < 1)
					return null;

				if (IsPartOfMultipleCitation && !MultipleCitation.IsSorted)
					return null;

				for (int i = index - 1; i >= 0; i--)
				{
					var placeholderCitation = CitationManager.PlaceholderCitations[i]; 
					if (placeholderCitation.BibOnly == true)
						continue;

					return placeholderCitation;
				}
				
				return null;
			}
		}

		public PlaceholderCitation PreviousRepeatingPlaceholderCitation
		{
			get { return _previousRepeatingPlaceholderCitation; }
			internal set { _previousRepeatingPlaceholderCitation = value; }
		}

		/// <summary>
		/// The equality check skips reassigning the same instance. IsPartOfMultipleCitation is true
		/// whenever this value is non-null.
		/// </summary>
		public MultipleCitation MultipleCitation
		{
			get { return _multipleCitation; }
			internal set
			{
				if (value == _multipleCitation)
					return;
					
				_multipleCitation = value;
			}
		}

		public bool NoBib
		{
			get
			{
				if (Entry == null)
					return false;

				return Entry.NoBib;
			}
		}

		public bool NoPar
		{
			get
			{
				if (Entry == null)
					return false;

				return Entry.NoPar;
			}
		}

		/// <summary>
		/// Defaults to -1 when there is no entry or placeholder, whereas PageInPublication below
		/// defaults to 0.
		/// </summary>
		public int ParagraphRangeStart
		{
			get
			{
				if (Entry == null || Entry.Placeholder == null)
					return -1;

				return Entry.Placeholder.ParagraphRangeStart;
			}
		}

		public int PageInPublication
		{
			get
			{
				if (Entry == null || Entry.Placeholder == null)
					return 0;

				return Entry.Placeholder.PageInPublication;
			}
		}

		/// <summary>
		/// The entry takes precedence in both directions. With an entry, reads and writes go to
		/// Entry.PageRange and _pageRange is left unused; without one, the field holds the range.
		/// </summary>
		public PageRange PageRange
		{
			get
			{
				if (Entry != null)
					return Entry.PageRange;

				return _pageRange;
			}
			internal set
			{
				if (Entry == null)
				{
					_pageRange = value;
					return;
				}

				Entry.PageRange = value;
			}
		}

		public bool PersonOnly
		{
			get
			{
				if (Entry == null)
					return false;

				return Entry.PersonOnly;
			}
		}

		public RuleSetOverride RuleSetOverride
		{
			get
			{
				if (Entry == null)
					return RuleSetOverride.None;

				return Entry.RuleSetOverride;
			}
		}

		/// <summary>
		/// The entry's override replaces the citation's own rule set type. For example, Footcit
		/// yields Footnote whatever RuleSetType is, while None or any other value keeps
		/// RuleSetType.
		/// </summary>
		public override RuleSetType RuleSetTypeResolved
		{
			get
			{
				switch (RuleSetOverride)
				{
					case RuleSetOverride.None:      return RuleSetType;
					case RuleSetOverride.Bibcit:    return RuleSetType.Bibliography;
					case RuleSetOverride.Footcit:   return RuleSetType.Footnote;
					case RuleSetOverride.Textcit:   return RuleSetType.InTextCitation;
					default:
					                                return RuleSetType;
				}
			}
		}

		internal List<ReferencePropertyId> SuppressedProperties
		{
			get { return _suppressedProperties; }
			set { _suppressedProperties = value; }
		}

		internal List<IElement> SuppressedElements
		{
			get { return _suppressedElements; }
			set { _suppressedElements = value; }
		}

		public bool UseNumberingTypeOfParentDocument
		{
			get
			{
				return _entry != null && _entry.UseNumberingTypeOfParentDocument;
			}
		}

		public bool YearOnly
		{
			get
			{
				if (Entry == null)
					return false;

				return Entry.YearOnly;
			}
		}
		#endregion

		/// <summary>
		/// Clears any earlier choice first, then picks the property that receives the identifying
		/// letter. Year-only citations prefer YearResolved when the template has that field, then
		/// Year, and otherwise still use YearResolved. Other citations defer to the base logic
		/// unless they are BibOnly or PersonOnly; in that case the property stays None and the key
		/// text stays null.
		/// </summary>
		internal override void DetermineReferencePropertyToAppendIdentifyingLetterTo(bool templateContainsCitationKeyElement)
		{
			IdentifyingLetterPropertyId = ReferencePropertyId.None;
			IdentifyingLetterCitationKeyText = null;
			if (YearOnly)
			{
				FieldElement fieldElement;
				if (Template.TryGetFieldElement(ReferencePropertyId.YearResolved, out fieldElement))
				{
					IdentifyingLetterPropertyId = ReferencePropertyId.YearResolved;
					return;
				}
				
				if (Template.TryGetFieldElement(ReferencePropertyId.Year, out fieldElement))
				{
					IdentifyingLetterPropertyId = ReferencePropertyId.Year;
					return;
				}

				IdentifyingLetterPropertyId = ReferencePropertyId.YearResolved;
				return;
			}

			if (!BibOnly && !PersonOnly)
				base.DetermineReferencePropertyToAppendIdentifyingLetterTo(templateContainsCitationKeyElement);
		}

		/// <summary>
		/// Builds the prefix as affix text units. Tagged text is parsed into a document and yields
		/// one unit per run, each keeping the run's font style, plus a \r\n unit between paragraphs
		/// but not before the first. For example, paragraphs [r1, r2] and [r3] yield r1, r2, \r\n,
		/// r3. Plain text becomes a single italic unit, and a null or empty prefix, or a missing
		/// entry, gives an empty collection.
		/// </summary>
		public TextUnitCollection GetPrefixTextUnits()
		{
			var result = new TextUnitCollection();

			var prefix = _entry == null ? null : _entry.GetPrefixResolved(CitationStyle);
			if (String.IsNullOrEmpty(prefix))
				return result;

			if (prefix.HasTags() == true)
			{
				var document = prefix.TaggedTextToDocument();
				var paragraphNodes = document.GetChildNodes(Aspose.Words.NodeType.Paragraph, true);
				bool isFirst = true;
				foreach (Aspose.Words.Paragraph paragraphNode in paragraphNodes)
				{
					if (isFirst == false)
					{
						var paragraphBreakUnit = new AffixTextUnit(PlaceholderAffixType.Prefix, "\r\n");
						result.Add(paragraphBreakUnit);
					}
					else
						isFirst = false;

					foreach (Aspose.Words.Run run in paragraphNode.Runs)
					{
						// The &amp; replacement runs last, so an escaped entity such as &amp;lt;
						// becomes the literal text &lt; and not <.
						var text = run.Text;
						// Replace all XML-encoded values with their original counterpart
						if (text.IndexOf('&') != -1)
							text = text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");

						var unit = new AffixTextUnit(PlaceholderAffixType.Prefix, text);
						unit.FontStyle = run.GetFontStyle();
						result.Add(unit);
					}
				}
			}
			else
			{
				var unit = new AffixTextUnit(PlaceholderAffixType.Prefix, prefix);
				unit.FontStyle = ZenlaNia.Drawing.FontStyle.Italic;
				result.Add(unit);
			}

			return result;
		}

		/// <summary>
		/// Works like GetPrefixTextUnits but produces suffix units; untagged suffix text gets the
		/// Regular font style instead of Italic.
		/// </summary>
		public TextUnitCollection GetSuffixTextUnits()
		{
			var result = new TextUnitCollection();

			var suffix = _entry == null ? null : _entry.GetSuffixResolved(CitationStyle);
			if (String.IsNullOrEmpty(suffix))
				return result;

			if (suffix.HasTags() == true)
			{
				var document = suffix.TaggedTextToDocument();
				var paragraphNodes = document.GetChildNodes(Aspose.Words.NodeType.Paragraph, true);
				bool isFirst = true;
				foreach (Aspose.Words.Paragraph paragraphNode in paragraphNodes)
				{
					if (isFirst == false)
					{
						var paragraphBreakUnit = new AffixTextUnit(PlaceholderAffixType.Suffix, "\r\n");
						result.Add(paragraphBreakUnit);
					}
					else
						isFirst = false;

					foreach (Aspose.Words.Run run in paragraphNode.Runs)
					{
						var text = run.Text;
						// Replace all XML-encoded values with their original counterpart
						if (text.IndexOf('&') != -1)
							text = text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");

						var unit = new AffixTextUnit(PlaceholderAffixType.Suffix, text);
						unit.FontStyle = run.GetFontStyle();
						result.Add(unit);
					}
				}
			}
			else
			{
				var unit = new AffixTextUnit(PlaceholderAffixType.Suffix, suffix);
				unit.FontStyle = ZenlaNia.Drawing.FontStyle.Regular;
				result.Add(unit);
			}

			return result;
		}

		/// <summary>
		/// Each GetTemplate…TextUnits helper renders one structural element of the template and
		/// never returns null: a missing template, a missing element or a null rendering all give
		/// an empty collection. When considerComponentPartFilterMacro is set and the element's
		/// component part has its filter activated, the whole component part is rendered instead of
		/// the element alone.
		/// </summary>
		internal TextUnitCollection GetTemplateOpeningLiteralTextUnits(bool considerComponentPartFilterMacro = false)
		{
			var result = new TextUnitCollection();

			if (Template == null)
				return result;
			
			if (Template.StructuralTemplateOpeningLiteralElement == null)
				return result;

			if (considerComponentPartFilterMacro && Template.StructuralTemplateOpeningLiteralElement.ComponentPart != null && Template.StructuralTemplateOpeningLiteralElement.ComponentPart.IsFilterActivated)
				result = Template.StructuralTemplateOpeningLiteralElement.ComponentPart.GetTextUnits(this, Template);
			else
				result = Template.StructuralTemplateOpeningLiteralElement.GetTextUnits(this, Template);
			
			if (result == null)
				result = new TextUnitCollection();

			return result;
		}

		/// <summary>
		/// Empty when there is no template or no structural person field; otherwise the persons
		/// come from that field element for this citation.
		/// </summary>
		internal IEnumerable<Person> GetTemplatePersons()
		{
			if (Template == null)
				return Enumerable.Empty<Person>();

			if (Template.StructuralPersonFieldElement == null)
				return Enumerable.Empty<Person>();

			return Template.StructuralPersonFieldElement.GetPersons(this);
		}

		/// <summary>
		/// Same pattern as GetTemplateOpeningLiteralTextUnits, applied to the structural person
		/// field element.
		/// </summary>
		internal TextUnitCollection GetTemplatePersonTextUnits(bool considerComponentPartFilterMacro = false)
		{
			var result = new TextUnitCollection();

			if (Template == null)
				return result;
			
			if (Template.StructuralPersonFieldElement == null)
				return result;
			
			if (considerComponentPartFilterMacro && Template.StructuralPersonFieldElement.ComponentPart != null && Template.StructuralPersonFieldElement.ComponentPart.IsFilterActivated)
				result = Template.StructuralPersonFieldElement.ComponentPart.GetTextUnits(this, Template);
			else
				result = Template.StructuralPersonFieldElement.GetTextUnits(this, Template);
			
			if (result == null)
				result = new TextUnitCollection();

			return result;
		}

		/// <summary>
		/// A structural date-time component part takes priority over a lone date-time field
		/// element, and the filter argument is consulted only in the field-element branch.
		/// </summary>
		internal TextUnitCollection GetTemplateDateTimeTextUnits(bool considerComponentPartFilterMacro = false)
		{
			var result = new TextUnitCollection();
			if (Template == null)
				return result;

			if (Template.StructuralDateTimeComponentPart != null)
			{
				// When the component part contains its own opening and closing literals, or the
				// quotation page range field of that same part, those elements are marked
				// SuppressOutput before rendering so that only the date-time content is output.
				// This method sets these flags and does not reset them.
				if (Template.StructuralDateTimeComponentPartContainsOpeningAndClosingLiterals)
				{
					if (Template.StructuralDateTimeOpeningLiteralElement != null)
						Template.StructuralDateTimeOpeningLiteralElement.SuppressOutput = true;
					if (Template.StructuralDateTimeClosingLiteralElement != null)
						Template.StructuralDateTimeClosingLiteralElement.SuppressOutput = true;
				}
				
				if (Template.StructuralDateTimeComponentPartContainsQuotationPageRangeElement && Template.StructuralQuotationPageRangeFieldElement != null && Template.StructuralQuotationPageRangeFieldElement.ComponentPart == Template.StructuralDateTimeComponentPart)
					Template.StructuralQuotationPageRangeFieldElement.SuppressOutput = true;

				// After rendering, the part's cache is cleared through IGetCachedTextUnits, so a
				// later render computes the units again instead of reusing this output.
				result = Template.StructuralDateTimeComponentPart.GetTextUnits(this, Template);

				((IGetCachedTextUnits)Template.StructuralDateTimeComponentPart).ClearCache();
			}
			else if (Template.StructuralDateTimeFieldElement != null)
			{
				if (considerComponentPartFilterMacro && Template.StructuralDateTimeFieldElement.ComponentPart != null && Template.StructuralDateTimeFieldElement.ComponentPart.IsFilterActivated)
					result = Template.StructuralDateTimeFieldElement.ComponentPart.GetTextUnits(this, Template);
				else
					result = Template.StructuralDateTimeFieldElement.GetTextUnits(this, Template);
			}

			if (result == null)
				result = new TextUnitCollection();

			return result;
		}

		/// <summary>
		/// Same pattern, applied to the structural index-in-bibliography field element.
		/// </summary>
		internal TextUnitCollection GetTemplateIndexInBibliographyTextUnits(bool considerComponentPartFilterMacro = false)
		{
			var result = new TextUnitCollection();

			if (Template == null)
				return result;
			
			if (Template.StructuralIndexInBibliographyFieldElement == null)
				return result;
			
			if (considerComponentPartFilterMacro && Template.StructuralIndexInBibliographyFieldElement.ComponentPart != null && Template.StructuralIndexInBibliographyFieldElement.ComponentPart.IsFilterActivated)
				result = Template.StructuralIndexInBibliographyFieldElement.ComponentPart.GetTextUnits(this, Template);
			else
				result = Template.StructuralIndexInBibliographyFieldElement.GetTextUnits(this, Template);
			
			if (result == null)
				result = new TextUnitCollection();

			return result;
		}
		
		/// <summary>
		/// Same pattern, applied to the structural citation key element.
		/// </summary>
		internal TextUnitCollection GetTemplateCitationKeyTextUnits(bool considerComponentPartFilterMacro = false)
		{
			var result = new TextUnitCollection();

			if (Template == null)
				return result;
			
			if (Template.StructuralCitationKeyElement == null)
				return result;
			
			if (considerComponentPartFilterMacro && Template.StructuralCitationKeyElement.ComponentPart != null && Template.StructuralCitationKeyElement.ComponentPart.IsFilterActivated)
				result = Template.StructuralCitationKeyElement.ComponentPart.GetTextUnits(this, Template);
			else
				result = Template.StructuralCitationKeyElement.GetTextUnits(this, Template);
			
			if (result == null)
				result = new TextUnitCollection();

			return result;
		}

		/// <summary>
		/// Same pattern, applied to the structural quotation page range field element.
		/// </summary>
		internal TextUnitCollection GetTemplateQuotationPageRangeTextUnits(bool considerComponentPartFilterMacro = false)
		{
			var result = new TextUnitCollection();

			if (Template == null)
				return result;
			
			if (Template.StructuralQuotationPageRangeFieldElement == null)
				return result;
			
			if (considerComponentPartFilterMacro && Template.StructuralQuotationPageRangeFieldElement.ComponentPart != null && Template.StructuralQuotationPageRangeFieldElement.ComponentPart.IsFilterActivated)
				result = Template.StructuralQuotationPageRangeFieldElement.ComponentPart.GetTextUnits(this, Template);
			else
				result = Template.StructuralQuotationPageRangeFieldElement.GetTextUnits(this, Template);
			
			if (result == null)
				result = new TextUnitCollection();

			return result;
		}

		/// <summary>
		/// Same pattern, applied to the structural closing literal element.
		/// </summary>
		internal TextUnitCollection GetTemplateClosingLiteralTextUnits(bool considerComponentPartFilterMacro = false)
		{
			var result = new TextUnitCollection();

			if (Template == null)
				return result;
			
			if (Template.StructuralTemplateClosingLiteralElement == null)
				return result;
			
			if (considerComponentPartFilterMacro && Template.StructuralTemplateClosingLiteralElement.ComponentPart != null && Template.StructuralTemplateClosingLiteralElement.ComponentPart.IsFilterActivated)
				result = Template.StructuralTemplateClosingLiteralElement.ComponentPart.GetTextUnits(this, Template);
			else
				result = Template.StructuralTemplateClosingLiteralElement.GetTextUnits(this, Template);
			
			if (result == null)
				result = new TextUnitCollection();

			return result;
		}

		/// <summary>
		/// Rebuilds the text used to compare citations for ambiguity. It first resets
		/// IsIdentifyingLetterAppended, then renders the template with all literal elements
		/// suppressed, joins the unit texts and drops every character that is not a letter or
		/// digit. For example, units "Müller" and " 2001" become "Müller2001". A null or empty
		/// rendering gives an empty string.
		/// </summary>
		internal void RefreshAmbiguityText()
		{
			IsIdentifyingLetterAppended = false;
			
			var result = Template.GetTextUnits(this, TemplateStructuralElementSuppression.AllLiteralElements, false);
			if (result == null || !result.Any())
			{
				AmbiguityText = String.Empty;
				return;
			}

			var text = new System.Text.StringBuilder();
			foreach (var unit in result)
				text.Append(unit.Text);

			char[] simplifiedText = text.ToString().ToCharArray();
			simplifiedText = Array.FindAll<char>(simplifiedText, c => char.IsLetterOrDigit(c));

			AmbiguityText = new string(simplifiedText);
		}

		/// <summary>
		/// Without a citation manager, the text comes from the Reference, or is empty when that is
		/// null too. Otherwise the rendered text units are joined, and a null collection gives an
		/// empty string.
		/// </summary>
		public override string ToString()
		{
			if (CitationManager == null && Reference == null)
				return String.Empty;
			
			if (CitationManager == null && Reference != null)
				return Reference.ToString();
			
			var units = GetTextUnits(true);
			if (units == null)
				return String.Empty;

			return units.ToString();
		}
	}
}
