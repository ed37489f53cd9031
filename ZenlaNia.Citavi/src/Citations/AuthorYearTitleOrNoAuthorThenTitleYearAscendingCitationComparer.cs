/*
 * Orders citations by the persons cited in each template's structural person field, ascending
 * throughout, and falls back to title order when persons are missing. Compare reads the structural
 * person field element of each citation's template and asks it for the persons cited; a template
 * without one counts as having no persons. Two citations without persons are ordered by title,
 * subtitle, volume, number, then year ascending. A citation without persons set against one with
 * persons compares its trimmed title and subtitle with the other's first person formatted by last
 * name. With persons on both sides, names are compared by position, then by count, then by year
 * and title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Compares Citations by the formatted authors. If no authors are defined in the structural person field, Title / Subtitle is used for comparison.
    /// </summary>
    public class AuthorYearTitleOrNoAuthorThenTitleYearAscendingCitationComparer : IComparer<Citation>
    {
        /// <summary>
        /// Created on first access through TitleYearComparer and kept for later calls; it decides
        /// the order when neither citation has cited persons.
        /// </summary>
        private CitationComparer _titleYearComparer;

        /// <summary>
        /// Created on first access through YearTitleComparer; it breaks ties when both citations
        /// cite matching persons in equal number.
        /// </summary>
        private CitationComparer _yearTitleComparer;

        private CitationComparer TitleYearComparer
        {
            get
            {
                if(_titleYearComparer != null)
                    return _titleYearComparer;

                var propertySortDescriptors = new List<ZenlaNia.Collections.PropertySortDescriptor<Reference>>();
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Title, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Subtitle, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Volume, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Number, ListSortDirection.Ascending));
                // Year is the last key and ascending, so two citations that share title, subtitle,
                // volume and number list 2019 before 2021.
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.YearResolved, ListSortDirection.Ascending));
                _titleYearComparer = new CitationComparer(propertySortDescriptors);
                return _titleYearComparer;
            }
        }

        private CitationComparer YearTitleComparer
        {
            get 
            {
                if (_yearTitleComparer != null)
                    return _yearTitleComparer;

                var propertySortDescriptors = new List<ZenlaNia.Collections.PropertySortDescriptor<Reference>>();
                // Year leads here, so citations with matching persons are ordered by year
                // ascending, and the title fields only split citations from the same year.
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.YearResolved, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Title, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Subtitle, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Volume, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Number, ListSortDirection.Ascending));
                _yearTitleComparer = new CitationComparer(propertySortDescriptors);

                return _yearTitleComparer;
            }
        }

        public int Compare(Citation x , Citation y)
        {
            // A missing citation, reference or template makes the pair compare equal instead of
            // throwing.
            if (x == null || y == null)
                return 0;

            var xReference = x.Reference;
            var yReference = y.Reference;
            if (xReference == null || yReference == null)
            {
                return 0;
            }

            var xTemplate = x.Template;
            var yTemplate = y.Template;

            if (xTemplate == null || yTemplate == null)
            {
                return 0;
            }

            // No fallback to the first person field element exists here, so a template without a
            // structural element yields no persons.
            PersonFieldElement xStructuralPersonFieldElement = null;
            if (xTemplate.StructuralPersonFieldElement != null)
                xStructuralPersonFieldElement = xTemplate.StructuralPersonFieldElement;

            PersonFieldElement yStructuralPersonFieldElement = null;
            if (yTemplate.StructuralPersonFieldElement != null)
                yStructuralPersonFieldElement = yTemplate.StructuralPersonFieldElement;

            IEnumerable<Person> xPersonsCited = null;
            xPersonsCited = xStructuralPersonFieldElement?.GetPersonsCited(x);

            IEnumerable<Person> yPersonsCited = null;
            yPersonsCited = yStructuralPersonFieldElement?.GetPersonsCited(y);

            if (xPersonsCited == null || !xPersonsCited.Any())
            {
                if (yPersonsCited == null || !yPersonsCited.Any())
                {
                    return TitleYearComparer.Compare(x,y);
                }
                else
                {
                    // Title and subtitle are joined with a space and trimmed, so an empty subtitle
                    // leaves "Atlas" rather than "Atlas ".
                    string xTitle = string.Format("{0} {1}", x.Reference.Title, x.Reference.Subtitle).Trim();
                    var yTextUnits = yStructuralPersonFieldElement.GetTextUnitsForSorting(y, yTemplate, 0, PersonTextFormatterBibliographySortOption.LastName);
                    // When y's first person has no text units, the string is empty, and it sorts
                    // before any non-empty title under the current culture.
                    var ySubstring = yTextUnits == null ? string.Empty : yTextUnits.ToString();

                    return StringComparer.CurrentCulture.Compare(xTitle, ySubstring);
                }
            }
            else
            {
                if (yPersonsCited == null || !yPersonsCited.Any())
                {
                    // The same mixed case with the roles swapped: x's first person, formatted by
                    // last name or left empty, against y's trimmed title and subtitle.
                    var xTextUnits = xStructuralPersonFieldElement.GetTextUnitsForSorting(x, xTemplate, 0, PersonTextFormatterBibliographySortOption.LastName);
                    var xSubstring = xTextUnits == null ? string.Empty : xTextUnits.ToString();

                    string yTitle = string.Format("{0} {1}", y.Reference.Title, y.Reference.Subtitle).Trim();

                    return StringComparer.CurrentCulture.Compare(xSubstring, yTitle);
                }
            }

            int xCount = 0;
            int yCount = 0;

            // Both lists are non-empty here and both element variables are non-null, so the loop
            // can index either list up to minCount.
            xCount = xPersonsCited.Count();
            yCount = yPersonsCited.Count();

            int maxCount = Math.Max(xCount, yCount);
            int minCount = Math.Min(xCount, yCount);

            for (var i = 0; i < minCount; i++)
            {
                // Last names decide first; a null text-unit result falls back to the person's raw
                // LastName.
                var xTextUnits = xStructuralPersonFieldElement.GetTextUnitsForSorting(x, xTemplate, i, PersonTextFormatterBibliographySortOption.LastName);
                var yTextUnits = yStructuralPersonFieldElement.GetTextUnitsForSorting(y, yTemplate, i, PersonTextFormatterBibliographySortOption.LastName);
                var xSubstring = xTextUnits == null ? xPersonsCited.ElementAt(i).LastName : xTextUnits.ToString();
                var ySubstring = yTextUnits == null ? yPersonsCited.ElementAt(i).LastName : yTextUnits.ToString();
                var result = StringComparer.CurrentCulture.Compare(xSubstring, ySubstring);
                if (result != 0)
                    return result;

                // Only equal last names reach the full formatted comparison. Without text units,
                // the reference's whole AuthorsOrEditorsOrOrganizations string is used, and it
                // does not change with i.
                xTextUnits = xStructuralPersonFieldElement.GetTextUnitsForSorting(x, xTemplate, i, PersonTextFormatterBibliographySortOption.Full);
                yTextUnits = yStructuralPersonFieldElement.GetTextUnitsForSorting(y, yTemplate, i, PersonTextFormatterBibliographySortOption.Full);
                xSubstring = xTextUnits == null ? ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations.GetValueAsString(x.Reference) : xTextUnits.ToString();
                ySubstring = yTextUnits == null ? ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations.GetValueAsString(y.Reference) : yTextUnits.ToString();
                result = StringComparer.CurrentCulture.Compare(xSubstring, ySubstring);
                if (result != 0)
                    return result;
            }

            // Every shared position matched, so fewer persons sort first; counts 1 and 2 give -1.
            if (minCount < maxCount)
                return xCount.CompareTo(yCount);
            // Equal persons and counts leave year ascending, then the title fields, to decide.
            return YearTitleComparer.Compare(x, y);
        }
    }
}
