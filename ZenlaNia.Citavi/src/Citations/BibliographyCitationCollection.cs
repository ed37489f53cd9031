/*
 * Keeps the bibliography's citations in one ordered list and puts that list into the order a
 * citation style asks for. Citations come in through Add, Insert or AddRange, and each of these
 * clears the sorted flag. Sort and SortByGrouping then rebuild the list from a reordered copy and
 * set the flag again, so later calls do nothing until the contents change. A composite citation
 * holds several merged references, and Sort orders those on their own before it orders the outer
 * list. Lookups scan the list by reference Id, also searching inside merged references, and report
 * a position either as a zero-based index or as one-based main and sub indexes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    ///     Represents a collection of <see cref="BibliographyCitation" />s referenced in a document in the order of
    ///     appearance.
    /// </summary>
    public class BibliographyCitationCollection : CitationCollection<BibliographyCitation>
    {
        #region Fields

        /// <summary>
        /// Set by Sort and SortByGrouping once the list has its final order, and cleared by Insert
        /// and AddRange. While it is true, both sort methods return at once without reordering.
        /// </summary>
        private bool _isSorted;

        #endregion

        #region Constructors

        /// <summary>
        /// The items live in a CitationKeyedCollection, and Contains casts Items back to that type,
        /// so the base collection must keep using this instance.
        /// </summary>
        internal BibliographyCitationCollection(CitationManager citationManager) : base(new CitationKeyedCollection<BibliographyCitation>(), citationManager)
        { }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets a value indicating whether this instance is sorted.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is sorted; otherwise, <c>false</c>.
        /// </value>
        public bool IsSorted { get => _isSorted; internal set => _isSorted = value; }

        #endregion

        #region Methods

        /// <summary>
        /// Appends at the end by inserting at the current Count. This also clears the sorted flag.
        /// </summary>
        internal new BibliographyCitation Add(Reference reference, bool noBib)
        {
            var citation = Insert(Count, reference, noBib);
            // After the insert, Count has grown by one, so Count - 1 is the new citation's
            // position. For example, on an empty collection Insert(0, ...) makes Count 1, and
            // OriginalIndex becomes 0.
            citation.OriginalIndex = Count - 1;
            return citation;
        }

        /// <summary>
        /// Adds one new citation per reference, with noBib false. Unlike Add, it sets no
        /// OriginalIndex. An empty sequence leaves both the list and the sorted flag unchanged.
        /// </summary>
        internal void AddRange(IEnumerable<Reference> references)
        {
            foreach (var reference in references)
            {
                Items.Add(new BibliographyCitation(CitationManager, reference, false));
                _isSorted = false;
            }
        }

        /// <summary>
        ///     Uses the <see cref="PersonFieldElement"/>s to sort the bibliography similar to in-text citation sorting.
        /// </summary>
        /// <param name="x">The first <see cref="Reference"/> that should be compared.</param>
        /// <param name="y">The second <see cref="Reference"/> that should be compared.</param>
        /// <param name="property">The <see cref="ReferencePropertyDescriptor"/> to get the value the metadata value.</param>
        /// <returns>The comparison-result (less/equals/larger).</returns>
        private int ComparePersonsAccordingToStyleOutput(Reference x, Reference y, ReferencePropertyDescriptor property)
        {
            // These are the person-valued properties that may supply the sort key.
            // TryGetFieldElement looks in the citation's template for a field element built on one
            // of them.
            var personFields = new List<ReferencePropertyId>
            {
                ReferencePropertyId.Authors,
                ReferencePropertyId.AuthorsOrEditorsOrOrganizations,
                ReferencePropertyId.Collaborators,
                ReferencePropertyId.Editors,
                ReferencePropertyId.Organizations,
                ReferencePropertyId.OthersInvolved
            };

            // These throwaway citations are built only so the style can choose the same
            // bibliography template that each reference would get when printed. They are never
            // added to Items.
            var xCitation               = new BibliographyCitation(this.CitationManager, x, true);
            var yCitation               = new BibliographyCitation(this.CitationManager, y, true);
            var xTemplate               = this.CitationManager.CitationStyle.BibliographyRuleSet.FindTemplateForCitation(xCitation);
            var yTemplate               = this.CitationManager.CitationStyle.BibliographyRuleSet.FindTemplateForCitation(yCitation);
            // The element and person list stay null when the template has no matching person
            // field. The null checks further down treat that case the same as an empty person
            // list.
            var xPersonFieldElement     = (PersonFieldElement)null;
            var yPersonFieldElement     = (PersonFieldElement)null;
            var xPersons                = (IEnumerable<Person>)null;
            var yPersons                = (IEnumerable<Person>)null;

            // Get and apply modifications to x
            if (xTemplate.TryGetFieldElement(personFields, ComponentPartScope.Reference, out var templateFieldElement))
            {
                xPersonFieldElement = templateFieldElement as PersonFieldElement;
                if (xPersonFieldElement != null)
                {
                    xPersons = (IEnumerable<Person>)xCitation.Reference.GetValue(xPersonFieldElement.PropertyId);
                    // This applies the style's truncation: a threshold of 0 turns it off. For
                    // example, with AbbreviateIfMoreThanPersons 3, AbbreviateUpToPerson 1 and five
                    // authors, only the first author takes part in the comparison, the same as in
                    // the printed output.
                    if (xPersonFieldElement.Abbreviate && xPersonFieldElement.AbbreviateIfMoreThanPersons != 0 && xPersons.Count() > xPersonFieldElement.AbbreviateIfMoreThanPersons)
                    {
                      xPersons = xPersons.Take(xPersonFieldElement.AbbreviateUpToPerson);
                    }
                }
            }

            // Get and apply modifications to y
            if (yTemplate.TryGetFieldElement(personFields, ComponentPartScope.Reference, out templateFieldElement))
            {
                yPersonFieldElement = templateFieldElement as PersonFieldElement;
                if (yPersonFieldElement != null)
                {
                    yPersons = (IEnumerable<Person>)yCitation.Reference.GetValue(yPersonFieldElement.PropertyId);
                    if (yPersonFieldElement.Abbreviate && yPersonFieldElement.AbbreviateIfMoreThanPersons != 0 && yPersons.Count() > yPersonFieldElement.AbbreviateIfMoreThanPersons)
                    {
                        yPersons = yPersons.Take(yPersonFieldElement.AbbreviateUpToPerson);
                    }
                }
            }

            // The References have no PersonFields
            if (xPersons == null || !xPersons.Any())
            {
                if (yPersons == null || !yPersons.Any())
                {
                    // Both have no Persons
                    return 0;
                }
                // The one with less Persons
                return -1;
            }

            // The one with more Persons
            else if (yPersons == null || !yPersons.Any())
            {
                return 1;
            }

            // Compare each Person with each other until one has less or larger Persons
            var maxPersons = Math.Min(xPersons.Count(), yPersons.Count());
            xPersons = xPersons.Take(maxPersons);
            yPersons = yPersons.Take(maxPersons);
            for (var index = 0; index < maxPersons; index++)
            {
                // Full Sorting by LastName
                var xTextUnits = xPersonFieldElement.GetTextUnitsForSorting(xCitation, xTemplate, index, PersonTextFormatterBibliographySortOption.LastName);
                var yTextUnits = yPersonFieldElement.GetTextUnitsForSorting(yCitation, yTemplate, index, PersonTextFormatterBibliographySortOption.LastName);
                var xValue     = (xTextUnits == null) ? xPersons.ElementAt(index).LastName : xTextUnits.ToString();
                var yValue     = (yTextUnits == null) ? yPersons.ElementAt(index).LastName : yTextUnits.ToString();
                // Uses the current culture, so the order follows the user's locale rather than
                // ordinal character codes.
                var compareTo  = StringComparer.CurrentCulture.Compare(xValue, yValue);
                if (compareTo != 0)
                {
                    return compareTo;
                }

                // Full Sorting
                xTextUnits = xPersonFieldElement.GetTextUnitsForSorting(xCitation, xTemplate, index, PersonTextFormatterBibliographySortOption.Full);
                yTextUnits = yPersonFieldElement.GetTextUnitsForSorting(yCitation, yTemplate, index, PersonTextFormatterBibliographySortOption.Full);
                xValue     = (xTextUnits == null) ? property.GetValueAsString(x) : xTextUnits.ToString();
                yValue     = (yTextUnits == null) ? property.GetValueAsString(y) : yTextUnits.ToString();
                compareTo  = StringComparer.CurrentCulture.Compare(xValue, yValue);
                if (compareTo != 0)
                {
                    return compareTo;
                }
            }

            return 0;
        }

        /// <summary>
        ///     Determines whether this collection contains the specified <paramref name="reference" />.
        /// </summary>
        /// <param name="reference">A <see cref="Reference" />.</param>
        /// <returns>
        ///     <c>true</c> if the <paramref name="reference" /> is cited in this document; otherwise <c>false</c>;.
        /// </returns>
        public bool Contains(Reference reference)
        {
            // Looks up by the reference's Id in the keyed collection. Unlike TryGetCitation, it
            // does not search inside MergedReferences.
            return ((CitationKeyedCollection<BibliographyCitation>)Items).Contains(reference.Id);
        }


        /// <summary>
        ///     Returns the index of the specified <paramref name="reference" />.
        /// </summary>
        /// <param name="reference">A <see cref="Reference" />.</param>
        /// <returns>
        ///     The zero-based index of <c>reference</c> if found, otherwise -1.
        /// </returns>
        public int IndexOf(Reference reference)
        {
            // For a reference found only inside a composite citation, this returns the zero-based
            // position of that composite citation. The reference must not be null, because
            // TryGetCitation reads its Id.
            if (TryGetCitation(reference, out var citation))
            {
                return base.IndexOf(citation);
            }
            return -1;
        }

        /// <summary>
        ///     Returns the index in the bibliography the reference is cited at.
        /// </summary>
        /// <param name="reference">A <see cref="Reference" />.</param>
        /// <returns>
        ///     An instance of type <see cref="IndexInBibliography" />
        /// </returns>
        public IndexInBibliography IndexInBibliographyOf(Reference reference)
        {
            // Found positions start at 1, so (0,0) cannot collide with a real result. It is
            // returned for a null reference and for a reference that was not found.
            if(reference == null)
            {
                return new IndexInBibliography(0,0);
            }
            // TryGetCitation reads reference.Id, which is why the null check has to come first.
            if (TryGetCitation(reference, out var citation, out var index))
            {
                return index;
            }
            return new IndexInBibliography(0,0);
        }

        /// <summary>
        ///     Returns the index in the bibliography the reference is cited at.
        /// </summary>
        /// <param name="reference">A <see cref="Reference" />.</param>
        /// <param name="bibliographyCitation">A <see cref="BibliographyCitation" /> citation in this collection.</param>
        /// <returns>
        ///     An instance of type <see cref="IndexInBibliography" />
        /// </returns>
        public IndexInBibliography IndexInBibliographyOf(Reference reference, out BibliographyCitation bibliographyCitation)
        {
            // The out parameter must be assigned on every path, so it is cleared before the null
            // return. When the reference is not found, TryGetCitation leaves it null.
            bibliographyCitation = null;
            if (reference == null)
            {
                return new IndexInBibliography(0,0);
            }
            if (TryGetCitation(reference, out bibliographyCitation, out var index))
            {
                return index;
            }
            return new IndexInBibliography(0,0);
        }

        /// <summary>
        ///     Returns the index in the bibliography the citation is cited at.
        /// </summary>
        /// <param name="citation">A <see cref="Citation" />.</param>
        /// <returns>
        ///     An instance of type <see cref="IndexInBibliography" />
        /// </returns>
        public IndexInBibliography IndexInBibliographyOf(BibliographyCitation citation)
        {
            // For a composite citation, the lookup goes through its Reference property, so the
            // result depends on where that reference sits among the merged references. After Sort
            // has rebuilt a composite, its Reference is the first merged reference, which gives
            // sub-index 1.
            return IndexInBibliographyOf(citation.Reference);
        }

        /// <summary>
        ///     Inserts a new citation with reference into the collection.
        /// </summary>
        /// <param name="index">
        ///     A zero-based index where <c>reference</c> should be inserted. Gets clamped into the valid range
        ///     of the index.
        /// </param>
        /// <param name="reference">A <see cref="Reference" />.</param>
        /// <param name="noBib"><c>true</c> if <paramref name="reference"/> shouldn't be included in the bibliography.</param>
        /// <returns>
        ///     A <see cref="BibliographyCitation" /> for <paramref name="reference" />
        /// </returns>
        internal BibliographyCitation Insert(int index, Reference reference, bool noBib)
        {
            // A new citation is created on every call. Nothing checks whether the reference is
            // already in the list, so Items' own rules decide what happens to a duplicate.
            var citation = new BibliographyCitation(CitationManager, reference, noBib);
            Items.Insert(index, citation);
            // Any insertion makes the existing order stale, so the next Sort or SortByGrouping
            // will run again.
            _isSorted = false;
            return citation;
        }

        /// <summary>
        /// The optional referenceLookup maps a citation to the reference that is used to find the
        /// project's grouping set. It is also passed on to the grouping step. When it is null, each
        /// citation's own Reference is used.
        /// </summary>
        internal void Sort(CitationStyle citationStyle, Func<BibliographyCitation, Reference> referenceLookup = null)
        {
            // Logged before the early return, so calls that are skipped because the list is
            // already sorted still leave a trace.
            Telemetry.TrackTrace("Start Sorting Bibliography", ("CitationStyle", citationStyle.Name), ("_isSorted", _isSorted));

            if (_isSorted)
            {
                return;
            }

            // An empty list counts as sorted, so later calls return at once until something is
            // added.
            if (!Items.Any())
            {
                _isSorted = true;
                return;
            }

            // No sorting necessary
            if (citationStyle.BibliographyRuleSet.SortOption == CitationStyleSortOption.OrderOfAppearance && citationStyle.BibliographyRuleSet.CompositeCitationSortOption == CitationStyleSortOption.OrderOfAppearance ||
                citationStyle.BibliographyRuleSet.SortOption == CitationStyleSortOption.IndexInBibliography && citationStyle.BibliographyRuleSet.CompositeCitationSortOption == CitationStyleSortOption.IndexInBibliography)
            {
                _isSorted = true;
                Telemetry.TrackTrace("Sorting Bibliography", ("Description", "Sorting unnecessary - according to order of appearance or index in bibliography"));
                return;
            }

            // Sorting happens on a copy. Items is only replaced at the end, so a failure in the
            // composite Custom or CustomSortMacro comparers leaves Items as it was.
            var citations = this.ToList();

            // Sort Composite citations first
            if (citationStyle.BibliographyRuleSet.CompositeCitationSortOption != CitationStyleSortOption.OrderOfAppearance &&
                citationStyle.BibliographyRuleSet.CompositeCitationSortOption != CitationStyleSortOption.IndexInBibliography)
            {
                // Only citations that carry merged references are visited. Their position in the
                // outer list is left for the main sort.
                var citationsWithMultipleReferences = citations.Where(item => item.HasMergedReferences);
                if (citationsWithMultipleReferences != null && citationsWithMultipleReferences.Count() > 0)
                {
                    foreach (var originalReference in citationsWithMultipleReferences)
                    {
                        if (originalReference.MergedReferences != null && originalReference.MergedReferences.Count > 0)
                        {
                            // Each merged reference is wrapped in a temporary citation so that the
                            // citation comparers can be used on it. Only the references are kept
                            // afterwards.
                            var referenceCitations = new List<BibliographyCitation>();
                            foreach (var reference in originalReference.MergedReferences)
                            {
                                var bibliographyCitation = new BibliographyCitation(CitationManager, reference, false);
                                referenceCitations.Add(bibliographyCitation);
                            }
                            // Sort
                            switch (citationStyle.BibliographyRuleSet.CompositeCitationSortOption)
                            {
                                case CitationStyleSortOption.AuthorThenYearAscendingThenTitle:
                                default:
                                    // A failing comparer is logged as a warning and not rethrown.
                                    // The merged references are then rebuilt from
                                    // referenceCitations in whatever state the failed sort left
                                    // it.
                                    try
                                    {
                                        referenceCitations.Sort(CitationComparer.AuthorYearTitleOrNoAuthorThenTitleYearAscending);
                                    }
                                    catch (Exception ex)
                                    {
                                        Telemetry.TrackException(ex, SeverityLevel.Warning,
                                            exceptionFlow: ExceptionFlow.Continues);
                                    }

                                    break;
                                case CitationStyleSortOption.AuthorThenYearDescendingThenTitle:
                                    try
                                    {
                                        referenceCitations.Sort(CitationComparer.AuthorYearTitleOrNoAuthorThenTitleAscendingYearDescending);
                                    }
                                    catch (Exception ex)
                                    {
                                        Telemetry.TrackException(ex, SeverityLevel.Warning,
                                            exceptionFlow: ExceptionFlow.Continues);
                                    }
                                    break;
                                case CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle:
                                    try
                                    {
                                        referenceCitations.Sort(CitationComparer.FirstAuthorOnlyThenYearAscendingThenTitle);
                                    }
                                    catch (Exception ex)
                                    {
                                        Telemetry.TrackException(ex, SeverityLevel.Warning,
                                            exceptionFlow: ExceptionFlow.Continues);
                                    }
                                    break;

                                case CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle:
                                    try
                                    {
                                        referenceCitations.Sort(CitationComparer.FirstAuthorOnlyThenYearDescendingThenTitle);
                                    }
                                    catch (Exception ex)
                                    {
                                        Telemetry.TrackException(ex, SeverityLevel.Warning,
                                            exceptionFlow: ExceptionFlow.Continues);
                                    }
                                    break;

                                // If the style defines no custom composite properties, this falls
                                // back to author, then ascending year, then title. Exceptions in
                                // this case and the next are not caught here.
                                case CitationStyleSortOption.Custom:
                                    var compositeSortProperties = citationStyle.BibliographyRuleSet.CompositeCitationSortCustomProperties;
                                    var citationComparer = compositeSortProperties != null ? new CitationComparer(compositeSortProperties) : new CitationComparer(ReferenceComparer.GetAuthorYearAscendingTitleSortDescriptors());
                                    referenceCitations.Sort(citationComparer);
                                    break;

                                case CitationStyleSortOption.CustomSortMacro:
                                    referenceCitations.Sort(citationStyle.BibliographyRuleSet.CustomCompositeCitationSorting);
                                    break;
                            }

                            // Rebuild originalReference MergedReferences
                            originalReference.MergedReferences.Clear();
                            foreach (var citation in referenceCitations)
                            {
                                originalReference.MergedReferences.Add(citation.Reference);
                            }
                            // Sync composite citation reference with first of the sorted merged references
                            originalReference.Reference = originalReference.MergedReferences[0];
                        }
                    }
                }
            }

            // This switch sorts the outer list. Styles without a specific case fall into the
            // author, ascending year, title comparer.
            switch (citationStyle.BibliographyRuleSet.SortOption)
            {
                case CitationStyleSortOption.CustomSortMacro:
                    try
                    {
                        // CustomSortMacro hands the whole order to the style's CustomSorting. Like
                        // the predefined comparers, a failure here is only logged.
                        citations.Sort(citationStyle.BibliographyRuleSet.CustomSorting);
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Warning,
                            exceptionFlow: ExceptionFlow.Continues);
                    }
                    break;

                case CitationStyleSortOption.Custom:
                    try
                    {
                        var sortProperties = citationStyle.BibliographyRuleSet.SortCustomProperties;
                        // If the style defines no custom sort properties, this uses the same
                        // author, ascending year, title descriptors as the composite fallback.
                        var citationComparer = sortProperties != null ? new CitationComparer(sortProperties) : new CitationComparer(ReferenceComparer.GetAuthorYearAscendingTitleSortDescriptors());
                        citations.Sort(citationComparer);
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Warning,
                            exceptionFlow: ExceptionFlow.Continues);
                    }
                    break;

                case CitationStyleSortOption.APA:
                    {
                        try
                        {
                            citations.Sort(CitationComparer.APA);
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex, SeverityLevel.Warning,
                                exceptionFlow: ExceptionFlow.Continues);
                        }

                        break;
                    }
                case CitationStyleSortOption.AuthorThenYearAscendingThenTitle:
                default:
                {
                        try
                        {
                            citations.Sort(CitationComparer.AuthorYearTitleOrNoAuthorThenTitleYearAscending);
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex, SeverityLevel.Warning,
                                exceptionFlow: ExceptionFlow.Continues);
                        }

                        break;
                    }

                case CitationStyleSortOption.AuthorThenYearDescendingThenTitle:
                    try
                    {
                        citations.Sort(CitationComparer.AuthorYearTitleOrNoAuthorThenTitleAscendingYearDescending);
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Warning,
                            exceptionFlow: ExceptionFlow.Continues);
                    }
                    break;

                case CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle:
                    try
                    {
                        citations.Sort(CitationComparer.FirstAuthorOnlyThenYearAscendingThenTitle);
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Warning,
                            exceptionFlow: ExceptionFlow.Continues);
                    }
                    break;

                case CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle:
                    try
                    {
                        citations.Sort(CitationComparer.FirstAuthorOnlyThenYearDescendingThenTitle);
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Warning,
                            exceptionFlow: ExceptionFlow.Continues);
                    }
                    break;

                // These keep the order the citations already had.
                case CitationStyleSortOption.OrderOfAppearance:
                case CitationStyleSortOption.IndexInBibliography:
                    break;
            }

            // A grouping set held by the CitationManager takes precedence. Otherwise, unless
            // grouping is suppressed, the active set from the first citation's project settings is
            // used.
            var groupingSet = CitationManager.GroupingSet;

            if (groupingSet == null && !CitationManager.SuppressGrouping && citations.Any())
            {
                // Only the first citation is asked for its project. This assumes that every
                // citation in the list belongs to the same project.
                groupingSet = referenceLookup == null ? citations.First().Reference.Project.ProjectSettings.ActiveBibliographyGroupingSet : referenceLookup(citations.First()).Project.ProjectSettings.ActiveBibliographyGroupingSet;
            }

            // Grouping is skipped when the main order is OrderOfAppearance, so in that case the
            // appearance order stays exactly as it was.
            if (groupingSet != null && citationStyle.BibliographyRuleSet.SortOption != CitationStyleSortOption.OrderOfAppearance)
            {
                // The nested grouping results are flattened in hierarchy order, and the citations
                // of each group are concatenated. Distinct keeps only the first occurrence of a
                // citation that falls into several groups, so a group order that comes earlier
                // wins.
                citations = groupingSet.Group(citations, referenceLookup)
                                       .TraverseHierarchy(r => r.HasResults, r => r.Results)
                                       .SelectMany(g => g.Citations,
                                                        (groupingResult, citation) => citation)
                                       .Distinct()
                                       .ToList();
            }

            // Items is cleared and refilled from the reordered copy. Citations that grouping
            // leaves out no longer appear in Items.
            Items.Clear();

            foreach (var citation in citations)
            {
                Items.Add(citation);
            }

            // Apply sorting
            _isSorted = true;

            Telemetry.TrackTrace("Finished Sorting Bibliography", ("CitationStyle", citationStyle.Name), ("_isSorted", _isSorted));
        }

        /// <summary>
        ///     Compares the specified citations.
        /// </summary>
        /// <param name="x">The first citation.</param>
        /// <param name="y">The second citation.</param>
        /// <returns>
        ///     Always 0.
        /// </returns>
        public int Compare(Citation x, Citation y)
        {
            // Every pair counts as equal, so a sort that uses this comparer puts things in no
            // particular order.
            return 0;
        }

        /// <summary>
        /// Applies only the grouping order, without the style's sort options, and works on the
        /// current Items rather than on a sorted copy.
        /// </summary>
        internal void SortByGrouping(Func<BibliographyCitation, Reference> referenceLookup = null)
        {
            if(_isSorted)
            {
                return;
            }
            if (!Items.Any())
            {
                _isSorted = true;
                return;
            }

            var groupingSet = CitationManager.GroupingSet;

            if(groupingSet == null && !CitationManager.SuppressGrouping && Items.Any())
            {
                // This fallback comes from the CitationManager instead of the first citation's
                // project, as it does in Sort.
                groupingSet = CitationManager.ProjectActiveBibliographyGroupingSet;
            }

            // When there is no grouping set, nothing changes and the flag stays false, so a later
            // Sort still does its work.
            if(groupingSet != null)
            {
                var citationsAfterGrouping = groupingSet.Group(this, referenceLookup)
                                                        .TraverseHierarchy(r => r.HasResults, r => r.Results)
                                                        .SelectMany(g => g.Citations, (groupingResult, citation) => citation)
                                                        .Distinct()
                                                        .ToList();

                Items.Clear();
                Items.AddRange(citationsAfterGrouping);
                _isSorted = true;
            }
        }

        /// <summary>
        ///     Gets the <see cref="BibliographyCitation" /> of the specified <paramref name="reference" />.
        /// </summary>
        /// <param name="reference">A <see cref="Reference" />.</param>
        /// <param name="citation">A <see cref="BibliographyCitation" /> when the method returns.</param>
        /// <returns><c>true</c> if the specified <paramref name="reference" /> is cited in the document.</returns>
        public bool TryGetCitation(Reference reference, out BibliographyCitation citation)
        {
            // A linear scan in list order, so the first matching citation wins. The reference must
            // not be null, because its Id is read for every comparison.
            foreach (var item in this)
            {
                // Get citation for composited citations
                if (item.HasMergedReferences == true)
                {
                    foreach (var mergedReference in item.MergedReferences)
                    {
                        if (mergedReference.Id.Equals(reference.Id))
                        {
                            citation = item;
                            return true;
                        }
                    }
                }
                else
                {
                    // Citations without a Reference are skipped instead of failing the scan.
                    if(item.Reference != null)
                    {
                        if (item.Reference.Id.Equals(reference.Id))
                        {
                            citation = item;
                            return true;
                        }
                    }

                }
            }

            citation = null;
            return false;
        }

        /// <summary>
        ///     Gets the <see cref="BibliographyCitation" /> and grouped Index of the specified <paramref name="reference" />.
        /// </summary>
        /// <param name="reference">A <see cref="Reference" />.</param>
        /// <param name="citation">A <see cref="BibliographyCitation" /> when the method returns.</param>
        /// <param name="indexInBibliography">An instance of type <see cref="IndexInBibliography"/> when the method returns.</param>
        /// <returns><c>true</c> if the specified <paramref name="reference" /> is cited in the document.</returns>
        public bool TryGetCitation(Reference reference, out BibliographyCitation citation, out IndexInBibliography indexInBibliography)
        {
            // Both indexes are one-based: index is incremented before each citation is examined,
            // and subIndex before each merged reference. For example, with items [A, C], where C
            // merges B1 and B2, B2 gives (2,2) and A gives (1,0).
            int index = 0;
            int subIndex;
            foreach (var item in this)
            {
                index++;
                subIndex = 0;
                // Get citation for composited citations
                if (item.HasMergedReferences == true)
                {
                    foreach (var mergedReference in item.MergedReferences)
                    {
                        subIndex++;
                        if (mergedReference.Id.Equals(reference.Id))
                        {
                            citation = item;
                            indexInBibliography = new IndexInBibliography(index, subIndex);
                            return true;
                        }
                    }
                }
                else
                {
                    if (item.Reference != null)
                    {
                        if (item.Reference.Id.Equals(reference.Id))
                        {
                            citation = item;
                            // Sub-index 0 marks a plain citation that is not part of a composite.
                            indexInBibliography = new IndexInBibliography(index, 0);
                            return true;
                        }
                    }

                }
            }
            citation = null;
            // Unlike IndexInBibliographyOf, a miss here returns null instead of (0,0).
            indexInBibliography = null;
            return false;
        }

        /// <summary>
        /// Gets the <see cref="BibliographyCitation"/> for a given index in the bibliography.
        /// </summary>
        /// <param name="indexInBibliography">An instance of type <see cref="IndexInBibliography"/>.</param>
        /// <param name="citation">A <see cref="BibliographyCitation"/> when the method returns.</param>
        /// <returns></returns>
        public bool TryGetCitation(IndexInBibliography indexInBibliography, out BibliographyCitation citation)
        {
            citation = null;
            if (indexInBibliography == null)
            {
                return false;
            }
            // This reverses the one-based numbering of the three-argument TryGetCitation. A main
            // index of 0 becomes position -1, and ElementAtOrDefault returns null for that, so the
            // result is false.
            if(indexInBibliography.IsMainIndex)
            {
                citation = Items.ElementAtOrDefault(indexInBibliography.MainIndex - 1);
                return citation != null;
            }

            var bibliographyCitation = Items.ElementAtOrDefault(indexInBibliography.MainIndex - 1);
            if(bibliographyCitation == null)
            {
                return false;
            }
            // A sub-index only has meaning inside a composite citation. For a plain citation it is
            // not found.
            if(bibliographyCitation.HasMergedReferences == false)
            {
                return false;
            }
            var mergedCitation = bibliographyCitation.MergedReferences.ElementAtOrDefault(indexInBibliography.SubIndex - 1);
            if(mergedCitation == null)
            {
                return false;
            }
            // Returns a new citation that wraps the merged reference, not an object stored in this
            // collection. Changes to it do not reach Items.
            citation = new BibliographyCitation(CitationManager, mergedCitation, false);
            return true;
        }
        #endregion
    }
}
