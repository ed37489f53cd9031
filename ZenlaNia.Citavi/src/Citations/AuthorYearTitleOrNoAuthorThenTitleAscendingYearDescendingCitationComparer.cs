/*
 * Orders citations by the persons cited in each citation's template person field, and falls back
 * to title order when a citation has no cited persons. Compare picks a person field element for
 * each citation, preferring the template's structural element and otherwise its first person field
 * element, then asks that element for the persons cited. Two citations without persons are ordered
 * by title, subtitle, volume, number and then year descending. A citation without persons set
 * against one with persons compares its title text with the other's first person name. When both
 * have persons, names are compared position by position, then by person count, and remaining ties
 * go to year descending, then title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Compares Citations by the formatted authors. If no authors are defined in the structural person fields, Title / Subtitle is used for comparison.
    /// </summary>
    public class AuthorYearTitleOrNoAuthorThenTitleAscendingYearDescendingCitationComparer : IComparer<Citation>
    {
        /// <summary>
        /// Built on first access through TitleYearDescendingComparer and reused for every later
        /// comparison; it decides the order when neither citation has cited persons.
        /// </summary>
        private CitationComparer _titleYearDescendingComparer;

        /// <summary>
        /// Built on first access through YearDescendingTitleComparer; it only breaks ties when both
        /// citations cite matching persons in equal number.
        /// </summary>
        private CitationComparer _yearDescendingTitleComparer;

        private CitationComparer TitleYearDescendingComparer
        {
            get
            {
                if (_titleYearDescendingComparer != null)
                    return _titleYearDescendingComparer;

                // Descriptors apply in list order, so title decides first and year, sorted
                // descending, only splits citations that are still equal after number.
                var propertySortDescriptors = new List<ZenlaNia.Collections.PropertySortDescriptor<Reference>>();
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Title, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Subtitle, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Volume, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Number, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.YearResolved, ListSortDirection.Descending));
                _titleYearDescendingComparer = new CitationComparer(propertySortDescriptors);
                return _titleYearDescendingComparer;
            }
        }

        private CitationComparer YearDescendingTitleComparer
        {
            get
            {
                if (_yearDescendingTitleComparer != null)
                    return _yearDescendingTitleComparer;

                var propertySortDescriptors = new List<ZenlaNia.Collections.PropertySortDescriptor<Reference>>();
                // Year leads here and is descending, so among citations with equal persons a 2021
                // entry sorts before a 2019 one, and title only splits equal years.
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.YearResolved, ListSortDirection.Descending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Title, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Subtitle, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Volume, ListSortDirection.Ascending));
                propertySortDescriptors.Add(new Collections.PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Number, ListSortDirection.Ascending));
                _yearDescendingTitleComparer = new CitationComparer(propertySortDescriptors);

                return _yearDescendingTitleComparer;
            }
        }

        public int Compare(Citation x, Citation y)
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

            PersonFieldElement xStructuralPersonFieldElement = null;
            if (xTemplate.StructuralPersonFieldElement != null)
                xStructuralPersonFieldElement = xTemplate.StructuralPersonFieldElement;

            // A template without a structural person field falls back to its first listed person
            // field element, or null when it lists none.
            if (xStructuralPersonFieldElement == null)
                xStructuralPersonFieldElement = xTemplate.PersonFieldElements?.FirstOrDefault();

            PersonFieldElement yStructuralPersonFieldElement = null;
            if (yTemplate.StructuralPersonFieldElement != null)
                yStructuralPersonFieldElement = yTemplate.StructuralPersonFieldElement;

            if (yStructuralPersonFieldElement == null)
                yStructuralPersonFieldElement = yTemplate.PersonFieldElements?.FirstOrDefault();

            IEnumerable<Person> xPersonsCited = null;
            // Null when no element was found for this template; the checks below treat null the
            // same as an empty list.
            xPersonsCited = xStructuralPersonFieldElement?.GetPersonsCited(x);

            IEnumerable<Person> yPersonsCited = null;
            yPersonsCited = yStructuralPersonFieldElement?.GetPersonsCited(y);

            if (xPersonsCited == null || !xPersonsCited.Any())
            {
                if (yPersonsCited == null || !yPersonsCited.Any())
                {
                    return TitleYearDescendingComparer.Compare(x, y);
                }
                else
                {
                    // Here x has no persons, so its title and subtitle, joined without a
                    // separator, are compared with y's first person's last name joined to the
                    // first name. This places an authorless x alphabetically among the names.
                    return StringComparer.CurrentCulture.Compare(x.Reference.Title + x.Reference.Subtitle, yPersonsCited.ElementAt(0).LastName + yPersonsCited.ElementAt(0).FirstName);
                }
            }
            else
            {
                if (yPersonsCited == null || !yPersonsCited.Any())
                {
                    // The same mixed case with the roles swapped: x's first person name is
                    // compared with y's joined title and subtitle.
                    return StringComparer.CurrentCulture.Compare(xPersonsCited.ElementAt(0).LastName + xPersonsCited.ElementAt(0).FirstName, y.Reference.Title + y.Reference.Subtitle);
                }
            }

            // From here both lists are non-empty, so both element variables are non-null and
            // ElementAt(i) stays in range for every i below min.
            var xCount = xPersonsCited.Count();
            var yCount = yPersonsCited.Count();

            var max = Math.Max(xCount, yCount);
            var min = Math.Min(xCount, yCount);

            for (var i = 0; i < min; i++)
            {
                // Each position is compared by last name first; when the element returns no text
                // units, the person's raw LastName is used instead.
                var xTextUnits = xStructuralPersonFieldElement.GetTextUnitsForSorting(x, xTemplate, i, PersonTextFormatterBibliographySortOption.LastName);
                var yTextUnits = yStructuralPersonFieldElement.GetTextUnitsForSorting(y, yTemplate, i, PersonTextFormatterBibliographySortOption.LastName);
                var xSubstring = xTextUnits == null ? xPersonsCited.ElementAt(i).LastName : xTextUnits.ToString();
                var ySubstring = yTextUnits == null ? yPersonsCited.ElementAt(i).LastName : yTextUnits.ToString();
                var result = StringComparer.CurrentCulture.Compare(xSubstring, ySubstring);
                if (result != 0)
                    return result;

                // Only equal last names reach the full formatted comparison. Without text units,
                // the whole AuthorsOrEditorsOrOrganizations string of the reference is used, and
                // that string is the same for every i.
                xTextUnits = xStructuralPersonFieldElement.GetTextUnitsForSorting(x, xTemplate, i, PersonTextFormatterBibliographySortOption.Full);
                yTextUnits = yStructuralPersonFieldElement.GetTextUnitsForSorting(y, yTemplate, i, PersonTextFormatterBibliographySortOption.Full);
                xSubstring = xTextUnits == null ? ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations.GetValueAsString(x.Reference) : xTextUnits.ToString();
                ySubstring = yTextUnits == null ? ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations.GetValueAsString(y.Reference) : yTextUnits.ToString();
                result = StringComparer.CurrentCulture.Compare(xSubstring, ySubstring);
                if (result != 0)
                    return result;
            }

            // Every shared position matched, so the citation with fewer persons sorts first;
            // counts 2 and 3 give -1.
            if (min < max)
                return xCount.CompareTo(yCount);
            // Same persons and same count: the newer year sorts first, then the title fields
            // decide.
            return YearDescendingTitleComparer.Compare(x, y);
        }
    }
}
