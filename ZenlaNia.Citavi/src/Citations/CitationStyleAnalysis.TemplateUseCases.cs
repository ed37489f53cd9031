/*
 * Works out, and caches, facts about a citation style's templates for a style-finding analysis.
 * The General region collects template use cases from the in-text, footnote and bibliography rule
 * sets, either across the whole style or only for the sampled reference use cases, replacing each
 * by its InheritFrom target when set. It then flattens them into templates, component parts,
 * elements and property ids. The Citation region uses analyzed short-citation parts to classify
 * bracketing, page-range use and year punctuation. Each getter stores its result in a backing
 * field, where Unknown or null means not yet computed, so the first read does the work.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
	public partial class CitationStyleAnalysis
	{
		#region Citation

		/// <summary>
		/// Classifies the bracketing around the bibliography index number in a short citation,
		/// trying three places in order: literals beside the field inside its component part, the
		/// field's own text before and after the number, then literals beside it in the flattened
		/// fallback template. The first stage that finds something also sets the matching position
		/// field, which ShortCitationIndexInBibliographyBracketPosition reads.
		/// </summary>
		public StyleFinderPunctuationBefore ShortCitationIndexInBibliographyBracketType
		{
			get
			{
				// Any stored value other than Unknown is final. NotApplicable is stored on every
				// path that finds nothing, so those inputs are not analyzed again.
				if (_shortCitationIndexInBibliographyBracketType != StyleFinderPunctuationBefore.Unknown) return _shortCitationIndexInBibliographyBracketType;

				// This early exit leaves the position field Unknown; the position getter fills it
				// in as NotApplicable afterwards.
				if (AnalyzedShortCitationIndexInBibliographyFieldElement is null
					|| AnalyzedShortCitationIndexInBibliographyComponentPart is null
					|| AnalyzedShortCitationIndexInBibliographyComponentPart.Elements is null
					|| !AnalyzedShortCitationIndexInBibliographyComponentPart.Elements.Any())
				{
					_shortCitationIndexInBibliographyBracketType = StyleFinderPunctuationBefore.NotApplicable;
					return _shortCitationIndexInBibliographyBracketType;
				}

				var componentPartElements = AnalyzedShortCitationIndexInBibliographyComponentPart.Elements.AsEnumerable<IElement>();

				// The component-part stage compares trimmed text exactly. Before "(" and after ")"
				// gives InParenthesis, but before "(" and after ")." gives Other, because both
				// texts are non-empty. If either text trims to empty, the type stays Unknown and
				// the next stage is tried.
				if (ElementCollectionUtility.TryGetLiteralElementsBeforeAndAfter(componentPartElements, AnalyzedShortCitationIndexInBibliographyFieldElement, out Tuple<LiteralElement, LiteralElement> literalElementsBeforeAndAfter))
				{
					var textBefore = literalElementsBeforeAndAfter.Item1.Text.Trim();
					var textAfter = literalElementsBeforeAndAfter.Item2.Text.Trim();
					if (textBefore.Equals("(") && textAfter.Equals(")"))
						_shortCitationIndexInBibliographyBracketType = StyleFinderPunctuationBefore.InParenthesis;
					else if (textBefore.Equals("[") && textAfter.Equals("]"))
						_shortCitationIndexInBibliographyBracketType = StyleFinderPunctuationBefore.InBrackets;
					else if (!string.IsNullOrEmpty(textBefore) && !string.IsNullOrEmpty(textAfter))
						_shortCitationIndexInBibliographyBracketType = StyleFinderPunctuationBefore.Other;
				}

				// Reaching this point with a known value means the component-part stage decided
				// it, so that is recorded as the position.
				if (_shortCitationIndexInBibliographyBracketType != StyleFinderPunctuationBefore.Unknown)
				{
					_shortCitationIndexInBibliographyBracketPosition = StyleFinderPropertyPosition.ComponentPart;
					return _shortCitationIndexInBibliographyBracketType;
				}

				// The element's main index text may hold the brackets together with other
				// characters. Only its first and last characters are checked, so "(No. " and " )"
				// give InParenthesis, while "[" and "]." give Other.
				var mainIndexTextBefore = AnalyzedShortCitationIndexInBibliographyFieldElement.MainIndexTextBeforeNumber.Text?.Trim();
				var mainIndexTextAfter = AnalyzedShortCitationIndexInBibliographyFieldElement.MainIndexTextAfterNumber.Text?.Trim();

				if (!string.IsNullOrEmpty(mainIndexTextBefore)
				 && mainIndexTextBefore.Trim().StartsWith("(")
				 && !string.IsNullOrEmpty(mainIndexTextAfter)
				 && mainIndexTextAfter.Trim().EndsWith(")"))
					_shortCitationIndexInBibliographyBracketType = StyleFinderPunctuationBefore.InParenthesis;
				else if (!string.IsNullOrEmpty(mainIndexTextBefore)
				 && mainIndexTextBefore.Trim().StartsWith("[")
				 && !string.IsNullOrEmpty(mainIndexTextAfter)
				 && mainIndexTextAfter.Trim().EndsWith("]"))
					_shortCitationIndexInBibliographyBracketType = StyleFinderPunctuationBefore.InBrackets;
				else if (!string.IsNullOrEmpty(mainIndexTextBefore)
				 && !string.IsNullOrEmpty(mainIndexTextAfter))
					_shortCitationIndexInBibliographyBracketType = StyleFinderPunctuationBefore.Other;

				// Only reached when the component part's literals left the type Unknown; a result
				// here comes from the field element's own text.
				if (_shortCitationIndexInBibliographyBracketType != StyleFinderPunctuationBefore.Unknown)
				{
					_shortCitationIndexInBibliographyBracketPosition = StyleFinderPropertyPosition.Element;
					return _shortCitationIndexInBibliographyBracketType;
				}

				// The last stage searches the whole flattened fallback template rather than one
				// component part, so it also catches brackets written as separate literals outside
				// the index's component part.
				var itemCollectionElements = AnalyzedShortCitationFallbackTemplateFlattenedElementsList;

				if (itemCollectionElements is not null
					&& itemCollectionElements.Any()
					&& ElementCollectionUtility.TryGetLiteralElementsBeforeAndAfter(itemCollectionElements, _analyzedShortCitationIndexInBibliographyFieldElement, out literalElementsBeforeAndAfter))
				{
					var textBefore = literalElementsBeforeAndAfter.Item1.Text?.Trim();
					var textAfter = literalElementsBeforeAndAfter.Item2.Text?.Trim();

					// Same prefix and suffix tests as the element stage, with null-safe trimming,
					// because literals found in the wider template may have null text.
					if (!string.IsNullOrEmpty(textBefore)
						&& textBefore.Trim().StartsWith("(")
						&& !string.IsNullOrEmpty(textAfter)
						&& textAfter.Trim().EndsWith(")"))
						_shortCitationIndexInBibliographyBracketType = StyleFinderPunctuationBefore.InParenthesis;
					else if (!string.IsNullOrEmpty(textBefore)
						&& textBefore.Trim().StartsWith("[")
						&& !string.IsNullOrEmpty(textAfter)
						&& textAfter.Trim().EndsWith("]"))
						_shortCitationIndexInBibliographyBracketType = StyleFinderPunctuationBefore.InBrackets;
					else if (!string.IsNullOrEmpty(textBefore)
						&& !string.IsNullOrEmpty(textAfter))
						_shortCitationIndexInBibliographyBracketType = StyleFinderPunctuationBefore.Other;

					if (_shortCitationIndexInBibliographyBracketType != StyleFinderPunctuationBefore.Unknown)
					{
						_shortCitationIndexInBibliographyBracketPosition = StyleFinderPropertyPosition.Template;
						return _shortCitationIndexInBibliographyBracketType;
					}
				}

				// No stage gave a result, so type and position are both stored as NotApplicable
				// and later reads return at once.
				_shortCitationIndexInBibliographyBracketPosition = StyleFinderPropertyPosition.NotApplicable;
				_shortCitationIndexInBibliographyBracketType = StyleFinderPunctuationBefore.NotApplicable;

				return _shortCitationIndexInBibliographyBracketType;
			}
		}

		/// <summary>
		/// The position is set as a side effect of computing
		/// ShortCitationIndexInBibliographyBracketType, so reading this property alone may return
		/// Unknown until the type getter has run.
		/// </summary>
		public StyleFinderPropertyPosition ShortCitationIndexInBibliographyBracketPosition
		{
			get
			{
				if (_shortCitationIndexInBibliographyBracketPosition != StyleFinderPropertyPosition.Unknown) return _shortCitationIndexInBibliographyBracketPosition;

				// Reading the type here runs that analysis when needed. This covers the early exit
				// in the type getter, which sets NotApplicable for the type without setting a
				// position.
				if (ShortCitationIndexInBibliographyBracketType == StyleFinderPunctuationBefore.NotApplicable)
					_shortCitationIndexInBibliographyBracketPosition = StyleFinderPropertyPosition.NotApplicable;

				return _shortCitationIndexInBibliographyBracketPosition;
			}
		}

		/// <summary>
		/// Yes only when the fallback template's bracketing is exactly
		/// OpeningAndClosingSquareBrackets; any other bracketing type gives No, and a missing
		/// template gives NotApplicable.
		/// </summary>
		public StyleFinderStyleUsesProperty ShortCitationIsInSquareBrackets
		{
			get
			{
				if (_shortCitationIsInSquareBrackets != StyleFinderStyleUsesProperty.Unknown) return _shortCitationIsInSquareBrackets;

				if (AnalyzedShortCitationFallbackTemplate is null)
				{
					_shortCitationIsInSquareBrackets = StyleFinderStyleUsesProperty.NotApplicable;
					return _shortCitationIsInSquareBrackets;
				}

				if (AnalyzedShortCitationFallbackTemplate.BracketingType == TemplateBracketingType.OpeningAndClosingSquareBrackets)
					_shortCitationIsInSquareBrackets = StyleFinderStyleUsesProperty.Yes;
				else
					_shortCitationIsInSquareBrackets = StyleFinderStyleUsesProperty.No;

				return _shortCitationIsInSquareBrackets;
			}
		}

		public StyleFinderStyleUsesProperty ShortCitationUsesQuotationPageRange
		{
			get
			{
				if (_shortCitationUsesQuotationPageRange != StyleFinderStyleUsesProperty.Unknown) return _shortCitationUsesQuotationPageRange;

				// A missing template or an empty flattened element list gives NotApplicable.
				// Count() enumerates the whole sequence to test for emptiness.
				if (AnalyzedShortCitationFallbackTemplate is null
					|| AnalyzedShortCitationFallbackTemplateFlattenedElementsList is null
					|| AnalyzedShortCitationFallbackTemplateFlattenedElementsList.Count() == 0)
				{
					_shortCitationUsesQuotationPageRange = StyleFinderStyleUsesProperty.NotApplicable;
					return _shortCitationUsesQuotationPageRange;
				}

				// With a usable template, the answer depends only on whether a quotation page
				// range field element was found in it.
				if (AnalyzedShortCitationQuotationPageRangeFieldElement is null)
					_shortCitationUsesQuotationPageRange = StyleFinderStyleUsesProperty.No;
				else
					_shortCitationUsesQuotationPageRange = StyleFinderStyleUsesProperty.Yes;

				return _shortCitationUsesQuotationPageRange;
			}
		}

		/// <summary>
		/// Classifies the punctuation in front of the year in a short citation. It looks at the
		/// flattened fallback template around the first Year or YearResolved date field, falling
		/// back to the year component part's PunctuationBefore when no literal precedes the year.
		/// </summary>
		public StyleFinderPunctuationBefore ShortCitationYearPunctuationBefore
		{
			get
			{
				if (_shortCitationYearPunctuationBefore != StyleFinderPunctuationBefore.Unknown) return _shortCitationYearPunctuationBefore;

				// Without a year component part there is nothing to classify, and NotApplicable is
				// stored.
				if (AnalyzedShortCitationYearComponentPart is null)
				{
					_shortCitationYearPunctuationBefore = StyleFinderPunctuationBefore.NotApplicable;
					return _shortCitationYearPunctuationBefore;
				}

				// The code reads three positions from the result: index 0 as the element before
				// the year field, 1 as the year field and 2 as the element after it. The casts
				// give null when an element there is not of the expected type.
				var itemCollectionElements = AnalyzedShortCitationFallbackTemplateFlattenedElementsList.FindWithPreviousAndNext(element =>
				{
					return element is DateTimeFieldElement dateElement && (dateElement.PropertyId == ReferencePropertyId.Year || dateElement.PropertyId == ReferencePropertyId.YearResolved);
				});

				if (itemCollectionElements is not null)
				{
					var yearLeftArgument = itemCollectionElements.ElementAt(0) as LiteralElement;
					var yearDateTimeArgument = itemCollectionElements.ElementAt(1) as DateTimeFieldElement;
					var yearRightArgument = itemCollectionElements.ElementAt(2) as LiteralElement;

					if (yearDateTimeArgument is not null)
					{
						// Parentheses on both sides, such as "(" and ")", give InParenthesis. A
						// "(" on the left with something other than ")" or nothing on the right
						// falls to the last branch and gives Other.
						if (yearLeftArgument is not null && yearRightArgument is not null
							&& yearLeftArgument.Text.Trim() == "(" && yearRightArgument.Text.Trim() == ")")
						{
							_shortCitationYearPunctuationBefore = StyleFinderPunctuationBefore.InParenthesis;
						}
						else if (yearLeftArgument is null)
						{
							// With no literal before the year, the component part's punctuation
							// decides: ", " trims to a comma. The space case compares untrimmed
							// text, because trimming " " gives an empty string that matches none
							// of the earlier cases. If PunctuationBefore is null, or the middle
							// element is not a date field, the value stays Unknown and is
							// recomputed on the next read.
							if (AnalyzedShortCitationYearComponentPart.PunctuationBefore is not null)
							{
								if (AnalyzedShortCitationYearComponentPart.PunctuationBefore.Text.Trim() == ",")
									_shortCitationYearPunctuationBefore = StyleFinderPunctuationBefore.Comma;

								else if (AnalyzedShortCitationYearComponentPart.PunctuationBefore.Text.Trim() == ".")
									_shortCitationYearPunctuationBefore = StyleFinderPunctuationBefore.Period;

								else if (AnalyzedShortCitationYearComponentPart.PunctuationBefore.Text.Trim() == ":")
									_shortCitationYearPunctuationBefore = StyleFinderPunctuationBefore.Colon;

								else if (AnalyzedShortCitationYearComponentPart.PunctuationBefore.Text == " ")
									_shortCitationYearPunctuationBefore = StyleFinderPunctuationBefore.Space;

								else
									_shortCitationYearPunctuationBefore = StyleFinderPunctuationBefore.Other;
							}
						}
						else
							_shortCitationYearPunctuationBefore = StyleFinderPunctuationBefore.Other;
					}
				}
				else
				{
					// A null search result (no year field found) is treated as NotApplicable.
					_shortCitationYearPunctuationBefore = StyleFinderPunctuationBefore.NotApplicable;
				}
				return _shortCitationYearPunctuationBefore;
			}
		}
		#endregion

		/// <summary>
		/// The setter skips the assignment when the same style is given again.
		/// </summary>
		public CitationStyle CitationStyle
		{
			get => _citationStyle;
			private set
			{
				if (_citationStyle == value) return;
				_citationStyle = value;
			}
		}

		#region General

		#region Style Base
		/// <summary>
		/// All in-text use cases of the style, each replaced by its InheritFrom target when one is
		/// set, so use cases inheriting from the same parent count once after Distinct. Only one
		/// level of inheritance is followed.
		/// </summary>
		private IEnumerable<TemplateUseCase> AllInTextTemplateUseCases
		{
			get
			{
				if (_allInTextTemplateUseCases != null) return _allInTextTemplateUseCases;
				var templateUseCases = new List<TemplateUseCase>();
				foreach (var useCase in CitationStyle.InTextCitationRuleSet.TemplateUseCases)
				{
					var templateUseCase = useCase.InheritFrom != null ? useCase.InheritFrom : useCase;
					templateUseCases.Add(templateUseCase);
				}
				// If the rule set has no use cases, the field stays null, so this getter returns
				// null and rebuilds the list on each call.
				if (templateUseCases.Count > 0)
					_allInTextTemplateUseCases = templateUseCases.Distinct();
				return _allInTextTemplateUseCases;
			}
		}

		private IEnumerable<TemplateUseCase> AllFootnoteTemplateUseCases
		{
			get
			{
				if (_allFootnoteTemplateUseCases != null) return _allFootnoteTemplateUseCases;
				var templateUseCases = new List<TemplateUseCase>();
				foreach (var useCase in CitationStyle.FootnoteRuleSet.TemplateUseCases)
				{
					var templateUseCase = useCase.InheritFrom != null ? useCase.InheritFrom : useCase;
					templateUseCases.Add(templateUseCase);
				}
				if (templateUseCases.Count > 0)
					_allFootnoteTemplateUseCases = templateUseCases.Distinct();
				return _allFootnoteTemplateUseCases;
			}
		}

		private IEnumerable<TemplateUseCase> AllBibliographyTemplateUseCases
		{
			get
			{
				if (_allBibliographyTemplateUseCases != null) return _allBibliographyTemplateUseCases;
				var templateUseCases = new List<TemplateUseCase>();
				foreach (var useCase in CitationStyle.BibliographyRuleSet.TemplateUseCases)
				{
					var templateUseCase = useCase.InheritFrom != null ? useCase.InheritFrom : useCase;
					templateUseCases.Add(templateUseCase);
				}
				if (templateUseCases.Count > 0)
					_allBibliographyTemplateUseCases = templateUseCases.Distinct();
				return _allBibliographyTemplateUseCases;
			}
		}

		/// <summary>
		/// The caches in this region hold LINQ queries, not materialized lists. Each enumeration
		/// re-runs Concat, SelectMany or Distinct over the current source collections.
		/// </summary>
		private IEnumerable<TemplateUseCase> AllTemplateUseCases
		{
			get
			{
				if (_allTemplateUseCases != null) return _allTemplateUseCases;

				// Concatenates the three rule sets without Distinct, so a use case present in more
				// than one rule set appears once for each.
				_allTemplateUseCases = AllInTextTemplateUseCases.Select(useCase => useCase).Concat(
					   AllFootnoteTemplateUseCases.Select(useCase => useCase)).Concat(
					   AllBibliographyTemplateUseCases.Select(useCase => useCase));
				return _allTemplateUseCases;
			}
		}

		/// <summary>
		/// Every template of every use case across in-text, footnote and bibliography rule sets.
		/// </summary>
		private IEnumerable<Template> AllTemplates
		{
			get
			{
				if (_allTemplates != null) return _allTemplates;
				_allTemplates = AllTemplateUseCases.SelectMany(useCase => useCase.Templates);
				return _allTemplates;
			}
		}

		private IEnumerable<Template> AllInTextTemplates
		{
			get
			{
				if (_allInTextTemplates != null) return _allInTextTemplates;
				_allInTextTemplates = AllInTextTemplateUseCases.SelectMany(useCase => useCase.Templates);
				return _allInTextTemplates;
			}
		}

		/// <summary>
		/// OfType keeps FallbackTemplate instances only; AllInTextConditionalTemplates does the
		/// same for ConditionalTemplate.
		/// </summary>
		private IEnumerable<Template> AllInTextFallbackTemplates
		{
			get
			{
				if (_allInTextFallbackTemplates is not null) return _allInTextFallbackTemplates;
				_allInTextFallbackTemplates = AllInTextTemplates.OfType<FallbackTemplate>();
				return _allInTextFallbackTemplates;
			}
		}

		private IEnumerable<ConditionalTemplate> AllInTextConditionalTemplates
		{
			get
			{
				if (_allInTextConditionalTemplates is not null) return _allInTextConditionalTemplates;
				_allInTextConditionalTemplates = AllInTextTemplates.OfType<ConditionalTemplate>();
				return _allInTextConditionalTemplates;
			}
		}

		private IEnumerable<Template> AllFootnoteTemplates
		{
			get
			{
				if (_allFootnoteTemplates != null) return _allFootnoteTemplates;
				_allFootnoteTemplates = AllFootnoteTemplateUseCases.SelectMany(useCase => useCase.Templates);
				return _allFootnoteTemplates;
			}
		}


		private IEnumerable<FallbackTemplate> AllFootnoteFallbackTemplates
		{
			get
			{
				if (_allFootnoteFallbackTemplates is not null) return _allFootnoteFallbackTemplates;
				_allFootnoteFallbackTemplates = AllFootnoteTemplates.OfType<FallbackTemplate>();
				return _allFootnoteFallbackTemplates;
			}
		}

		private IEnumerable<Template> AllBibliographyTemplates
		{
			get
			{
				if (_allBibliographyTemplates != null) return _allBibliographyTemplates;
				_allBibliographyTemplates = AllBibliographyTemplateUseCases.SelectMany(useCase => useCase.Templates);
				return _allBibliographyTemplates;
			}
		}

		/// <summary>
		/// Filters by the reference type of each template's own TemplateUseCase, across all three
		/// rule sets.
		/// </summary>
		private IEnumerable<Template> AllJournalArticleTemplates
		{
			get
			{
				if (_allJournalArticleTemplates is not null) return _allJournalArticleTemplates;
				_allJournalArticleTemplates = AllTemplates.Where(template => template.TemplateUseCase.ReferenceType == ReferenceType.JournalArticle);
				return _allJournalArticleTemplates;
			}
		}

		private IEnumerable<ComponentPart> AllUsedComponentParts
		{
			get
			{
				if (_allUsedComponentParts != null) return _allUsedComponentParts;
				// Distinct removes a component part that several templates share, so its elements
				// are not counted twice in AllUsedElements.
				_allUsedComponentParts = AllTemplates.SelectMany(template => template.ComponentParts).Distinct();
				return _allUsedComponentParts;
			}
		}

		/// <summary>
		/// Flattens the elements of every distinct component part; elements are not de-duplicated
		/// here.
		/// </summary>
		private IEnumerable<IElement> AllUsedElements
		{
			get
			{
				if (_allUsedElements != null) return _allUsedElements;
				_allUsedElements = AllUsedComponentParts.SelectMany(componentPart => componentPart.Elements);
				return _allUsedElements;
			}
		}

		private IEnumerable<ReferencePropertyId> AllUsedReferenceProperties
		{
			get
			{
				if (_allUsedReferenceProperties != null) return _allUsedReferenceProperties;

				// Keeps field elements only and reduces them to distinct property ids. For
				// example, two templates that both print the title give one Title entry.
				_allUsedReferenceProperties = AllUsedElements.Where(element => element is FieldElement).Cast<FieldElement>().Select(fieldElement => fieldElement.PropertyId).Distinct();

				return _allUsedReferenceProperties;
			}
		}
		#endregion

		#region Bibliography Sample
		/// <summary>
		/// The sample of reference use cases that the Analyzed* properties are built from, stored
		/// in a field set elsewhere.
		/// </summary>
		private IEnumerable<ReferenceUseCase> AnalyzedReferenceUseCases => _analyzedReferenceUseCases;
		#endregion

		#region Template Use Cases
		/// <summary>
		/// For each sampled reference use case, looks up the in-text use case by its reference type
		/// and parent reference type, then follows InheritFrom one level. Two sampled journal
		/// articles that map to the same use case give one entry after Distinct.
		/// </summary>
		private IEnumerable<TemplateUseCase> AnalyzedInTextTemplateUseCases
		{
			get
			{
				if (_analyzedInTextTemplateUseCases != null) return _analyzedInTextTemplateUseCases;
				var templateUseCases = new List<TemplateUseCase>();
				foreach (var useCase in AnalyzedReferenceUseCases)
				{
					var templateUseCase = CitationStyle.InTextCitationRuleSet.TemplateUseCases[useCase.ReferenceType, useCase.ParentReferenceType];
					if (templateUseCase.InheritFrom != null) templateUseCase = templateUseCase.InheritFrom;
					templateUseCases.Add(templateUseCase);
				}
				// An empty sample leaves the field null, as with the All* properties.
				if (templateUseCases.Count > 0)
					_analyzedInTextTemplateUseCases = templateUseCases.Distinct();
				return _analyzedInTextTemplateUseCases;
			}
		}

		private IEnumerable<TemplateUseCase> AnalyzedFootnoteTemplateUseCases
		{
			get
			{
				if (_analyzedFootnoteTemplateUseCases != null) return _analyzedFootnoteTemplateUseCases;
				var templateUseCases = new List<TemplateUseCase>();
				foreach (var useCase in AnalyzedReferenceUseCases)
				{
					var templateUseCase = CitationStyle.FootnoteRuleSet.TemplateUseCases[useCase.ReferenceType, useCase.ParentReferenceType];
					if (templateUseCase.InheritFrom != null) templateUseCase = templateUseCase.InheritFrom;
					templateUseCases.Add(templateUseCase);
				}
				if (templateUseCases.Count > 0)
					_analyzedFootnoteTemplateUseCases = templateUseCases.Distinct();
				return _analyzedFootnoteTemplateUseCases;
			}
		}

		/// <summary>
		/// Reads the two backing fields directly, not their properties. It needs
		/// AnalyzedInTextTemplateUseCases and AnalyzedFootnoteTemplateUseCases to have been read
		/// first so that both fields are filled.
		/// </summary>
		private IEnumerable<TemplateUseCase> AnalyzedInTextAndFootnoteTemplateUseCases
		{
			get
			{
				if (_analyzedInTextAndFootnoteTemplateUseCases != null) return _analyzedInTextAndFootnoteTemplateUseCases;
				_analyzedInTextAndFootnoteTemplateUseCases = _analyzedInTextTemplateUseCases.Select(useCase => useCase).Concat(
					   _analyzedFootnoteTemplateUseCases.Select(useCase => useCase));
				return _analyzedInTextAndFootnoteTemplateUseCases;
			}
		}

		private IEnumerable<TemplateUseCase> AnalyzedBibliographyTemplateUseCases
		{
			get
			{
				if (_analyzedBibliographyTemplateUseCases != null) return _analyzedBibliographyTemplateUseCases;
				var templateUseCases = new List<TemplateUseCase>();
				foreach (var useCase in AnalyzedReferenceUseCases)
				{
					var templateUseCase = CitationStyle.BibliographyRuleSet.TemplateUseCases[useCase.ReferenceType, useCase.ParentReferenceType];
					if (templateUseCase.InheritFrom != null) templateUseCase = templateUseCase.InheritFrom;
					templateUseCases.Add(templateUseCase);
				}
				if (templateUseCases.Count > 0)
					_analyzedBibliographyTemplateUseCases = templateUseCases.Distinct();
				return _analyzedBibliographyTemplateUseCases;
			}
		}

		/// <summary>
		/// Joins the analyzed in-text, footnote and bibliography use cases in that order, going
		/// through the properties so each part is computed on demand.
		/// </summary>
		private IEnumerable<TemplateUseCase> AnalyzedTemplateUseCases
		{
			get
			{
				if (_analyzedTemplateUseCases != null) return _analyzedTemplateUseCases;
				_analyzedTemplateUseCases = AnalyzedInTextTemplateUseCases.Select(useCase => useCase).Concat(
					   AnalyzedFootnoteTemplateUseCases.Select(useCase => useCase)).Concat(
					   AnalyzedBibliographyTemplateUseCases.Select(useCase => useCase));
				return _analyzedTemplateUseCases;
			}
		}
		#endregion

		/// <summary>
		/// Templates of the analyzed use cases only, which restricts later analysis to reference
		/// types that appear in the sample.
		/// </summary>
		private IEnumerable<Template> AnalyzedTemplates
		{
			get
			{
				if (_analyzedTemplates != null) return _analyzedTemplates;
				_analyzedTemplates = AnalyzedTemplateUseCases.SelectMany(useCase => useCase.Templates);
				return _analyzedTemplates;
			}
		}

		private IEnumerable<Template> AnalyzedInTextTemplates
		{
			get
			{
				if (_analyzedInTextTemplates != null) return _analyzedInTextTemplates;
				_analyzedInTextTemplates = AnalyzedInTextTemplateUseCases.SelectMany(useCase => useCase.Templates);
				return _analyzedInTextTemplates;
			}
		}

		/// <summary>
		/// Splits the analyzed in-text templates by concrete type, as the All* counterparts do; the
		/// footnote variants below follow the same pattern.
		/// </summary>
		private IEnumerable<Template> AnalyzedInTextFallbackTemplates
		{
			get
			{
				if (_analyzedInTextFallbackTemplates is not null) return _analyzedInTextFallbackTemplates;
				_analyzedInTextFallbackTemplates = AnalyzedInTextTemplates.OfType<FallbackTemplate>();
				return _analyzedInTextFallbackTemplates;
			}
		}

		private IEnumerable<ConditionalTemplate> AnalyzedInTextConditionalTemplates
		{
			get
			{
				if (_analyzedInTextConditionalTemplates is not null) return _analyzedInTextConditionalTemplates;
				_analyzedInTextConditionalTemplates = AnalyzedInTextTemplates.OfType<ConditionalTemplate>();
				return _analyzedInTextConditionalTemplates;
			}
		}

		private IEnumerable<Template> AnalyzedFootnoteTemplates
		{
			get
			{
				if (_analyzedFootnoteTemplates != null) return _analyzedFootnoteTemplates;
				_analyzedFootnoteTemplates = AnalyzedFootnoteTemplateUseCases.SelectMany(useCase => useCase.Templates);
				return _analyzedFootnoteTemplates;
			}
		}

		private IEnumerable<FallbackTemplate> AnalyzedFootnoteFallbackTemplates
		{
			get
			{
				if (_analyzedFootnoteFallbackTemplates is not null) return _analyzedFootnoteFallbackTemplates;
				_analyzedFootnoteFallbackTemplates = AnalyzedFootnoteTemplates.OfType<FallbackTemplate>();
				return _analyzedFootnoteFallbackTemplates;
			}
		}

		private IEnumerable<ConditionalTemplate> AnalyzedFootnoteConditionalTemplates
		{
			get
			{
				if (_analyzedFootnoteConditionalTemplates is not null) return _analyzedFootnoteConditionalTemplates;
				_analyzedFootnoteConditionalTemplates = AnalyzedFootnoteTemplates.OfType<ConditionalTemplate>();
				return _analyzedFootnoteConditionalTemplates;
			}
		}

		/// <summary>
		/// In-text templates followed by footnote templates, built through the properties rather
		/// than the backing fields.
		/// </summary>
		private IEnumerable<Template> AnalyzedInTextAndFootnoteTemplates
		{
			get
			{
				if (_analyzedInTextAndFootnoteTemplates != null) return _analyzedInTextAndFootnoteTemplates;
				_analyzedInTextAndFootnoteTemplates = AnalyzedInTextTemplates.Concat(AnalyzedFootnoteTemplates);
				return _analyzedInTextAndFootnoteTemplates;
			}
		}
		#endregion
	}
}
