/*
 * Orders citations by the persons in one chosen person field, compared as each citation's template
 * formats them for sorting. The field is set at construction and kept only when it is one of the
 * supported person-list properties; otherwise the template's structural person field is used.
 * Compare finds the matching person field element in each template. When a template has none, it
 * falls back to the reference's AuthorsOrEditorsOrOrganizations list. Empty lists sort before
 * non-empty ones. When both elements exist, names are compared position by position, by last name
 * and then in full, and finally by person count.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{

    /// <summary>
    /// Compares Citations by the formatted authors
    /// </summary>
    public class FormattedPersonsCitationComparer : IComparer<Citation>
    {

        /// <summary>
        /// Null when the constructor received null or an unsupported property; Compare then uses
        /// only the structural person field.
        /// </summary>
        private ReferencePropertyDescriptor _personFieldReferenceProperty;

        public FormattedPersonsCitationComparer(ReferencePropertyDescriptor property)
        {
            // Assigned through the private setter, which filters out unsupported properties.
            PersonFieldReferenceProperty = property;
        }

        /// <summary>
        /// Filled on the first read of SupportedPersonFieldReferenceProperties and shared by all
        /// instances.
        /// </summary>
        private static List<ReferencePropertyId> _supportedPersonFieldReferenceProperties;

        public ReferencePropertyDescriptor PersonFieldReferenceProperty
        {
            get { return _personFieldReferenceProperty; }
            private set
            {
                // Assigning the same descriptor again changes nothing.
                if (_personFieldReferenceProperty == value)
                    return;

                // A null value or an unsupported id, such as a title property, is stored as null
                // instead of the value.
                if (value == null || !SupportedPersonFieldReferenceProperties.Any(item => item == value.PropertyId))
                {
                    _personFieldReferenceProperty = null;
                    return;
                }

                _personFieldReferenceProperty = value;
            }
        }

        /// <summary>
        /// Gets the supported person field reference properties.
        /// </summary>
        public static List<ReferencePropertyId> SupportedPersonFieldReferenceProperties
        {
            get
            {
                // Created once and returned as the same list afterwards; it holds the same ids
                // that CitationComparer routes to this comparer.
                if (_supportedPersonFieldReferenceProperties == null)
                {
                    _supportedPersonFieldReferenceProperties = new List<ReferencePropertyId>()
                    {
                        ReferencePropertyId.Authors,
                        ReferencePropertyId.AuthorsOrEditorsOrOrganizations,
                        ReferencePropertyId.Collaborators,
                        ReferencePropertyId.Editors,
                        ReferencePropertyId.Organizations,
                        ReferencePropertyId.OthersInvolved,
                        ReferencePropertyId.SeriesTitleEditors
                    };
                }

                return _supportedPersonFieldReferenceProperties;
            }
        }

        public int Compare(Citation x, Citation y)
        {
            // A missing citation, reference or template makes the pair compare equal.
            if (x == null || y == null)
                return 0;

            var xReference = x.Reference;
            var yReference = y.Reference;
            if (xReference == null || yReference == null)
                return 0;

            var xTemplate = x.Template;
            var yTemplate = y.Template;

            if (xTemplate == null || yTemplate == null)
                return 0;

            PersonFieldElement xPersonPersonFieldElement = null;
            // With a property set, the first template element with that property id is preferred;
            // a template lacking one falls back to its structural person field element.
            if (this.PersonFieldReferenceProperty != null)
                xPersonPersonFieldElement = xTemplate.PersonFieldElements.Where(personFieldElement => personFieldElement.PropertyId == this.PersonFieldReferenceProperty.PropertyId).FirstOrDefault();
            if (xPersonPersonFieldElement == null)
                xPersonPersonFieldElement = xTemplate.StructuralPersonFieldElement;


            PersonFieldElement yPersonPersonFieldElement = null;
            if (this.PersonFieldReferenceProperty != null)
                yPersonPersonFieldElement = yTemplate.PersonFieldElements.Where(personFieldElement => personFieldElement.PropertyId == this.PersonFieldReferenceProperty.PropertyId).FirstOrDefault();
            if (yPersonPersonFieldElement == null)
                yPersonPersonFieldElement = yTemplate.StructuralPersonFieldElement;

            IEnumerable<Person> xPersonsCited = null;
            // Without any element, the reference's own AuthorsOrEditorsOrOrganizations list is
            // used instead of the template's cited persons.
            xPersonsCited = xPersonPersonFieldElement == null ? xReference.AuthorsOrEditorsOrOrganizations : xPersonPersonFieldElement.GetPersonsCited(x);

            IEnumerable<Person> yPersonsCited = null;
            yPersonsCited = yPersonPersonFieldElement == null ? yReference.AuthorsOrEditorsOrOrganizations : yPersonPersonFieldElement.GetPersonsCited(y);

            // If either side lacks an element, every branch below returns, so the text-unit loop
            // only runs when both elements are present.
            if (xPersonPersonFieldElement == null || yPersonPersonFieldElement == null)
            {
                if (xPersonsCited == null || !xPersonsCited.Any())
                {
                    if (yPersonsCited == null || !yPersonsCited.Any())
                    {
                        return 0;
                    }
                    else
                    {
                        // A null or empty list sorts before a non-empty one.
                        return -1;
                    }
                }
                else
                {
                    if (yPersonsCited == null || !yPersonsCited.Any())
                    {
                        // A non-empty person list sorts after an empty one.
                        return 1;
                    }
                    else
                    {
                        // Both lists are non-empty, but at least one side has no element to format
                        // names, so the lists are compared with their own CompareTo.
                        return xPersonsCited.CompareTo(yPersonsCited);
                    }
                }
            }
            else
            {
                // Both elements exist: the same empty-before-non-empty rule applies, and only two
                // non-empty lists go on to the loop.
                if (xPersonsCited == null || !xPersonsCited.Any())
                {
                    if (yPersonsCited == null || !yPersonsCited.Any())
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (yPersonsCited == null || !yPersonsCited.Any())
                    {
                        return 1;
                    }
                }
            }

            // Counts of 3 and 2 give min 2, so only the first two persons are compared pairwise.
            var min = Math.Min(xPersonsCited.Count(), yPersonsCited.Count());
            for (var i = 0; i < min; i++)
            {
                // Last names decide first; without text units, the person's raw LastName is used
                // instead.
                var xTextUnits = xPersonPersonFieldElement.GetTextUnitsForSorting(x, xTemplate, i, PersonTextFormatterBibliographySortOption.LastName);
                var yTextUnits = yPersonPersonFieldElement.GetTextUnitsForSorting(y, yTemplate, i, PersonTextFormatterBibliographySortOption.LastName);
                var xSubstring = xTextUnits == null ? xPersonsCited.ElementAt(i).LastName : xTextUnits.ToString();
                var ySubstring = yTextUnits == null ? yPersonsCited.ElementAt(i).LastName : yTextUnits.ToString();
                var result = System.StringComparer.CurrentCulture.Compare(xSubstring, ySubstring);
                if (result != 0)
                    return result;

                xTextUnits = xPersonPersonFieldElement.GetTextUnitsForSorting(x, xTemplate, i, PersonTextFormatterBibliographySortOption.Full);
                yTextUnits = yPersonPersonFieldElement.GetTextUnitsForSorting(y, yTemplate, i, PersonTextFormatterBibliographySortOption.Full);
                // When no text units come back, the whole property value of each reference is
                // compared, or the last name when no property is set.
                xSubstring = xTextUnits == null ? (this.PersonFieldReferenceProperty == null ? xPersonsCited.ElementAt(i).LastName : this.PersonFieldReferenceProperty.GetValueAsString(xReference)) : xTextUnits.ToString();
                ySubstring = yTextUnits == null ? (this.PersonFieldReferenceProperty == null ? yPersonsCited.ElementAt(i).LastName : this.PersonFieldReferenceProperty.GetValueAsString(yReference)) : yTextUnits.ToString();
                result = System.StringComparer.CurrentCulture.Compare(xSubstring, ySubstring);
                if (result != 0)
                    return result;
            }

            // Every compared position matched, so fewer persons sort first; counts 2 and 3 give
            // -1, and equal counts give 0.
            return xPersonsCited.Count().CompareTo(yPersonsCited.Count());
        }
    }
}
