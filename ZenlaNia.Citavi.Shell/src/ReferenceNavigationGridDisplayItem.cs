/*
 * Supplies the text and label values that one row of the reference navigation grid shows for a
 * wrapped Reference. Each text column first asks the project shell's NavigationGridItemFilter
 * whether it supplies a value for that column, and uses that value when the filter reports it as
 * filtered. Otherwise the column falls back to its own text built from the Reference, and empty
 * data shows as "–". Reference has to be assigned, usually through either SourceItem property,
 * before any getter runs, because every getter dereferences it.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Shell
{
    internal class ReferenceNavigationGridDisplayItem : IBindingCollectionWrapperItem<Reference>, IDisplayItem<Reference>
    {
        public ReferenceNavigationGridDisplayItem() { }

        /// <summary>
        /// The filter is consulted under the AuthorsOrEditorsOrOrganizations column, so that name
        /// stays in step with the grid's column key.
        /// </summary>
        public string AuthorsOrEditors
        {
            get
            {
                // A project without a shell or without a grid filter skips straight to the default
                // text.
                var projectShell = ProjectShell.GetShell(Reference.Project);
                if(projectShell?.NavigationGridItemFilter != null)
                {
                    if (projectShell.NavigationGridItemFilter.Filters(ReferenceNavigationGridDisplayItemColumn.AuthorsOrEditorsOrOrganizations))
                    {
                        var filteredValue = projectShell.NavigationGridItemFilter.GetValue(Reference, ReferenceNavigationGridDisplayItemColumn.AuthorsOrEditorsOrOrganizations, out var isFiltered);
                        if (isFiltered)
                        {
                            return filteredValue;
                        }
                    }
                }

                var personList = Reference.AuthorsOrEditorsOrOrganizations;
                // Decides whether an editor suffix is appended: a resolved role of Editor marks
                // the whole list as editors.
                var isEditor = Reference.AuthorsOrEditorsOrOrganizationsPersonRoleResolved == PersonRole.Editor;

                if (personList is not null && personList.Any())
                {
                    if (isEditor)
                    {
                        // A single editor uses the list's own string form with the singular
                        // suffix, while several use the plural suffix.
                        if (personList.Count == 1)
                        {
                            return $"{personList} ({Strings.Ed})";
                        }
                        else
                        {
                            // Only the first ten people are joined with "; ", which keeps long
                            // author lists from widening the cell. With twelve editors, the first
                            // ten names appear, followed by the plural editor suffix.
                            return $"{CollectionUtility.ToString(personList.Take(10), "; ")} ({Strings.Eds})";
                        }
                    }
                    else
                    {
                        return CollectionUtility.ToString(personList.Take(10), "; ");
                    }
                }
                else
                {
                    // A null or empty list shows a dash instead of an empty cell.
                    return "–";
                }
            }
        }

        public string BibTeXKey
        {
            get
            {
                var projectShell = ProjectShell.GetShell(Reference.Project);
                if (projectShell?.NavigationGridItemFilter != null)
                {
                    if (projectShell.NavigationGridItemFilter.Filters(ReferenceNavigationGridDisplayItemColumn.BibTeXKey))
                    {
                        var filteredValue = projectShell.NavigationGridItemFilter.GetValue(Reference, ReferenceNavigationGridDisplayItemColumn.BibTeXKey, out var isFiltered);
                        if (isFiltered)
                        {
                            return filteredValue;
                        }
                    }
                }


                // Null and empty keys are treated alike and shown as a dash.
                if (string.IsNullOrEmpty(Reference.BibTeXKey))
                {
                    return "–";
                }
                else
                {
                    return Reference.BibTeXKey;
                }
            }
        }

        public string CitationKey
        {
            get
            {
                var projectShell = ProjectShell.GetShell(Reference.Project);
                if (projectShell?.NavigationGridItemFilter != null)
                {
                    if (projectShell.NavigationGridItemFilter.Filters(ReferenceNavigationGridDisplayItemColumn.CitationKey))
                    {
                        var filteredValue = projectShell.NavigationGridItemFilter.GetValue(Reference, ReferenceNavigationGridDisplayItemColumn.CitationKey, out var isFiltered);
                        if (isFiltered)
                        {
                            return filteredValue;
                        }
                    }
                }

                if (string.IsNullOrEmpty(Reference.CitationKey))
                {
                    return "–";
                }
                else
                {
                    return Reference.CitationKey;
                }
            }
        }

        public bool HasAttachment => ReferenceUtility.HasAttachment(Reference);

        /// <summary>
        /// Maps the two boolean label flags on Reference to one flags value and back.
        /// </summary>
        public LabelState LabelState
        {
            get
            {
                // Bits are OR-ed in, so both labels set gives Label1 | Label2.
                var labelState = LabelState.None;
                if (Reference.HasLabel1)
                {
                    labelState |= LabelState.Label1;
                }
                if (Reference.HasLabel2)
                {
                    labelState |= LabelState.Label2;
                }
                return labelState;
            }
            set
            {
                // Each flag is tested on its own bit, so None clears both labels and Label2 alone
                // sets only HasLabel2.
                Reference.HasLabel1 = (value & LabelState.Label1) is LabelState.Label1;
                Reference.HasLabel2 = (value & LabelState.Label2) is LabelState.Label2;
            }
        }

        internal Reference Reference { get; set; }

        public string Title
        {
            get
            {
                var projectShell = ProjectShell.GetShell(Reference.Project);
                if (projectShell?.NavigationGridItemFilter != null)
                {
                    if (projectShell.NavigationGridItemFilter.Filters(ReferenceNavigationGridDisplayItemColumn.Title))
                    {
                        var filteredValue = projectShell.NavigationGridItemFilter.GetValue(Reference, ReferenceNavigationGridDisplayItemColumn.Title, out var isFiltered);
                        if (isFiltered)
                        {
                            return filteredValue;
                        }
                    }
                }

                // Formatted text is rebuilt as tagged text without CSS style tags. Titles with no
                // formatting or no tags use the plain property instead.
                var settings = new TaggedTextConversionSettings() { UseCssStyleTags = false };
                var title = Reference.HasFormatsForProperty(ReferencePropertyDescriptor.Title) && Reference.TitleTagged.HasTags() ? Reference.TitleTagged.TaggedTextToDocument().ToTaggedText(settings) : Reference.Title;
                var subtitle = Reference.HasFormatsForProperty(ReferencePropertyDescriptor.Subtitle) && Reference.SubtitleTagged.HasTags() ? Reference.SubtitleTagged.TaggedTextToDocument().ToTaggedText(settings) : Reference.Subtitle;

                if (string.IsNullOrEmpty(title))
                {
                    if (string.IsNullOrEmpty(subtitle))
                    {
                        return "–";
                    }
                    return subtitle;
                }
                else if (string.IsNullOrEmpty(subtitle))
                {
                    return title;
                }
                else
                {
                    // The separator depends on the last character of the plain Reference.Title,
                    // not the converted text. "Why?" with "A study" gives "Why? A study", and
                    // "Data" with "Methods" gives "Data. Methods".
                    switch (Reference.Title[Reference.Title.Length - 1])
                    {
                        case '!':
                        case ',':
                        case '.':
                        case ':':
                        case ';':
                        case '?':
                            return $"{title} {subtitle}";
                        default:
                            return $"{title}. {subtitle}";
                    }
                }
            }
        }

        public string YearAndReferenceType
        {
            get
            {
                var projectShell = ProjectShell.GetShell(Reference.Project);
                if (projectShell?.NavigationGridItemFilter != null)
                {
                    if (projectShell.NavigationGridItemFilter.Filters(ReferenceNavigationGridDisplayItemColumn.YearAndReferenceType))
                    {
                        var filteredValue = projectShell.NavigationGridItemFilter.GetValue(Reference, ReferenceNavigationGridDisplayItemColumn.YearAndReferenceType, out var isFiltered);
                        if (isFiltered)
                        {
                            return filteredValue;
                        }
                    }
                }

                // Without a resolved year, only the localized type name is shown. With a year, the
                // text reads like "2019 – Book".
                if (string.IsNullOrEmpty(Reference.YearResolved))
                {
                    return Reference.ReferenceType.NameLocalized;
                }
                else
                {
                    return $"{Reference.YearResolved} – {Reference.ReferenceType.NameLocalized}";
                }
            }
        }

        /// <summary>
        /// The wrapper interface can replace the wrapped reference, while the display interface
        /// below only reads it. Both go through the same Reference property.
        /// </summary>
        Reference IBindingCollectionWrapperItem<Reference>.SourceItem
        {
            get => Reference;
            set => Reference = value;
        }

        Reference IDisplayItem<Reference>.SourceItem => Reference;
    }
}
