/*
 * Orders citations for bibliography output using three comparers. APACitationComparer builds its
 * keys straight from the reference data: first author's sort name (or the title), then the
 * author's given-name tokens, the later co-authors, the author count, the year, the volume within
 * a series and finally the title. It strips leading articles with two regexes set up in the
 * constructor. The two FirstAuthorOnly comparers instead use the sort text that the citation's
 * template renders for its first person field, falling back to title and subtitle. Ties then go to
 * a cached CitationComparer on year, title and subtitle, which differs between the two only in
 * year direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Erfüllt die APA Sorting Order
    /// </summary>
    public class APACitationComparer : IComparer<Citation>
    {
        // particles like in the citation key generator

        private readonly string[] _particlesToIgnore;

        /// <summary>
        /// Matches any configured particle as a whole word, ignoring case; because of the \b
        /// anchors a hyphenated word such as "Der-Film" also counts as a particle.
        /// </summary>
        private readonly Regex _particlesRegEx;
        /// <summary>
        /// Splits on a run of non-letters that holds at least one separator character, so "The -
        /// Old Man" splits into "The", "Old", "Man" and the dash is dropped.
        /// </summary>
        private readonly Regex _wordsRegex = new Regex(@"[^\p{L}]*\p{Z}[^\p{L}]*");

        /// <summary>
        /// Captured when the comparer is constructed; every culture-aware comparison and every
        /// de-DE length tiebreak below reads this value.
        /// </summary>
        private System.Globalization.CultureInfo _cultureForSorting = System.Threading.Thread.CurrentThread.CurrentCulture;

        /// <summary>
        /// Backing field for YearComparer, created on first access.
        /// </summary>
        CitationComparer _yearComparer;

        public APACitationComparer()
        {
            // English, German and French articles; only leading occurrences are removed, by
            // GetTextForSorting.
            _particlesToIgnore = new string[] { @"a", @"an", @"the", @"der", @"die", @"das", @"ein", @"eine", @"einem", @"einen", @"einer", @"eines", @"le", @"la", @"un", @"une" };
            _particlesRegEx = new Regex(@"\b(" + string.Join(@"|", _particlesToIgnore) + ")\\b", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// This constructor sets neither the particle list nor its regex, so GetTextForSorting
        /// returns titles and organization names unchanged.
        /// </summary>
        public APACitationComparer(System.Globalization.CultureInfo sortingCulture)
        {
            _cultureForSorting = sortingCulture;
        }

        public APACitationComparer(System.Globalization.CultureInfo sortingCulture, string[] particlesToIgnore)
        {
            _cultureForSorting = sortingCulture;
            _particlesToIgnore = particlesToIgnore;

            // A null or empty list leaves the regex null, which also turns off article stripping.
            if (particlesToIgnore != null && particlesToIgnore.Any())
                _particlesRegEx = new Regex(@"\b(" + string.Join(@"|", particlesToIgnore) + ")\\b", RegexOptions.IgnoreCase);
            else
                _particlesRegEx = null;
        }

        /// <summary>
        /// Single ascending sort on the resolved year, built once and reused for every later
        /// Compare call.
        /// </summary>
        CitationComparer YearComparer
        {
            get
            {
                if (_yearComparer != null)
                    return _yearComparer;

                var s = new List<PropertySortDescriptor<Reference>>
                {
                    new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.YearResolved, System.ComponentModel.ListSortDirection.Ascending)
                };

                _yearComparer = new CitationComparer(s);
                return _yearComparer;
            }
        }

        /// <summary>
        /// Works down a cascade and returns at the first difference. Primary key, then given names,
        /// then co-authors from the second one on, then author count, then year, then series
        /// volume, then title. For the de-DE culture object, each text key that ties
        /// case-insensitively is also ordered by length.
        /// </summary>
        public int Compare(Citation x, Citation y)
        {
            // Normal CompareTo()

            if (x == null || y == null)
                return 0;

            // A null citation or a null reference compares equal to anything, so such entries keep
            // no defined position in a sort.
            var xReference = x.Reference;
            var yReference = y.Reference;

            if (xReference == null || yReference == null)
                return 0;

            var xReferenceTypeId = xReference.ReferenceType;
            var yReferenceTypeId = yReference.ReferenceType;

            var xAuthors = xReference.AuthorsOrEditorsOrOrganizations;
            var yAuthors = yReference.AuthorsOrEditorsOrOrganizations;

            var xAuthorsCount = 0;
            var yAuthorsCount = 0;

            if (xAuthors != null)
                xAuthorsCount = xAuthors.Count;

            if (yAuthors != null)
                yAuthorsCount = yAuthors.Count;

            var xTitle = GetTitleForSorting(xReference);
            var yTitle = GetTitleForSorting(yReference);

            var xVolume = xReference.Volume;
            var yVolume = yReference.Volume;

            var xSeriesTitle = GetSeriesTitleForSortingResolved(xReference);
            var ySeriesTitle = GetSeriesTitleForSortingResolved(yReference);

            // Only the first author feeds the two primary keys; the others are looked at only in
            // the co-author loop further down.
            var xAuthorProperty = xAuthors != null && xAuthorsCount > 0 ? xAuthors[0] : null;
            var yAuthorProperty = yAuthors != null && yAuthorsCount > 0 ? yAuthors[0] : null;

            var xIsOrganization = xAuthorProperty != null && xAuthorProperty.IsOrganization;
            var yIsOrganization = yAuthorProperty != null && yAuthorProperty.IsOrganization;

            // Case-insensitive comparer for the sorting culture, so "smith" and "Smith" tie at
            // this stage.
            var sc = StringComparer.Create(_cultureForSorting, true);


            var xSortKey = string.Empty;

            // Court decisions always sort by title even when they list persons; every other type
            // with at least one person sorts by that person's last name.
            if (xReferenceTypeId != ReferenceType.CourtDecision && xAuthorsCount > 0 && xAuthorProperty != null)
            {
                // An organization with no explicit sort name sorts by its name with leading
                // articles removed, so "The Royal Society" files under "Royal Society".
                if (xIsOrganization && string.IsNullOrEmpty(xAuthorProperty.LastNameForSorting))
                    xSortKey = GetTextForSorting(xAuthorProperty.LastName);
                else
                    xSortKey = xAuthorProperty.GetLastNameForSortingResolved();
            }
            else
            {
                xSortKey = xTitle;
            }



            var ySortKey = string.Empty;


            if (yReferenceTypeId != ReferenceType.CourtDecision && yAuthorsCount > 0 && yAuthorProperty != null)
            {
                if (yIsOrganization && string.IsNullOrEmpty(yAuthorProperty.LastNameForSorting))
                    ySortKey = GetTextForSorting(yAuthorProperty.LastName);
                else
                    ySortKey = yAuthorProperty.GetLastNameForSortingResolved();
            }
            else
            {
                ySortKey = yTitle;
            }

            var compareSortKey = sc.Compare(xSortKey, ySortKey);

            if (compareSortKey != 0)
                return compareSortKey;


            

            // Reference comparison against the cached de-DE culture: when it holds, equal keys are
            // ordered shorter first.
            if (_cultureForSorting == System.Globalization.CultureInfo.GetCultureInfo("de-DE"))
            {
                // Der MD Platzhalter liefert alles was nicht mit der Schlüssel Generierung übereinstimmt.

                // Doktor Marx
                // Marx
                // Marx xx

                var compareTokenLengths = xSortKey.Length.CompareTo(ySortKey.Length);

                if (compareTokenLengths != 0)
                    return compareTokenLengths;
            }




            // Secondary key: the first author's first name, middle name, prefix and suffix joined
            // with spaces. With no author, the subtitle is used instead. The court-decision check
            // is not repeated here, so a court decision that has persons uses their given names.
            var xSortKey2 = string.Empty;
            if (xAuthorsCount > 0 && xAuthorProperty != null)
            {
                // Use for sorting the same format as in the citation key generator

                var xTokens = new List<string>();
                if(!string.IsNullOrEmpty(xAuthorProperty.FirstName))
                    xTokens.Add(xAuthorProperty.FirstName);

                if (!string.IsNullOrEmpty(xAuthorProperty.MiddleName))
                    xTokens.Add(xAuthorProperty.MiddleName);

                if (!string.IsNullOrEmpty(xAuthorProperty.Prefix))
                    xTokens.Add(xAuthorProperty.Prefix);

                if (!string.IsNullOrEmpty(xAuthorProperty.Suffix))
                    xTokens.Add(xAuthorProperty.Suffix);

                xSortKey2 = string.Join(" ", xTokens);
            }
            else
            {
                xSortKey2 = xReference.Subtitle;
            }

            var ySortKey2 = string.Empty;
            if (yAuthorsCount > 0 && yAuthorProperty != null)
            {
                var yTokens = new List<string>();
                if (!string.IsNullOrEmpty(yAuthorProperty.FirstName))
                    yTokens.Add(yAuthorProperty.FirstName);

                if (!string.IsNullOrEmpty(yAuthorProperty.MiddleName))
                    yTokens.Add(yAuthorProperty.MiddleName);

                if (!string.IsNullOrEmpty(yAuthorProperty.Prefix))
                    yTokens.Add(yAuthorProperty.Prefix);

                if (!string.IsNullOrEmpty(yAuthorProperty.Suffix))
                    yTokens.Add(yAuthorProperty.Suffix);

                ySortKey2 = string.Join(" ", yTokens);
            }
            else
            {
                ySortKey2 = yReference.Subtitle;
            }

            // Null keys, such as a missing subtitle, are accepted by StringComparer and order
            // before any string.
            var compareSortKey2 = sc.Compare(xSortKey2, ySortKey2);

            if (compareSortKey2 != 0)
                return compareSortKey2;


            if (_cultureForSorting == System.Globalization.CultureInfo.GetCultureInfo("de-DE"))
            {
                var compareTokenLengths = xSortKey2.Length.CompareTo(ySortKey2.Length);

                if (compareTokenLengths != 0)
                    return compareTokenLengths;
            }

            // Compares co-authors pairwise from the second position up to the shorter list's
            // length. For "Smith, Adams" against "Smith, Brown", the loop decides at index 1 in
            // favour of Adams.
            if (xAuthorsCount > 1 && yAuthorsCount > 1)
            {
                var authorsMaxCount = Math.Min(xAuthorsCount, yAuthorsCount);

                for (int i = 1; i < authorsMaxCount; i++)
                {
                    var xAuthor = xAuthors[i];
                    var yAuthor = yAuthors[i];

                    var compareAuthors = CompareAuthors(xAuthor, yAuthor);

                    if (compareAuthors != 0)
                        return compareAuthors;
                }
            }


            // With all compared authors equal, the shorter list sorts first. A sole-author "Smith
            // 2020" therefore precedes "Smith & Jones 2019" whatever the years.
            if (xAuthorsCount != yAuthorsCount)
                return xAuthorsCount.CompareTo(yAuthorsCount);



            // Only reached when author lists match in length and content, so the year orders works
            // by the same authors.
            var compareYears = YearComparer.Compare(x, y);

            if (compareYears != 0)
                return compareYears;


            // a) Alphabetize by author/editor
            // b) Chronologically, with the earliest year first
            // c) Alphabetically by title the same author in the same year, and if same series title --> then by identifying letter, if they exist

            if (xReferenceTypeId == yReferenceTypeId && 
                xReference.HasCoreField(ReferenceTypeCoreFieldId.SeriesTitle) &&
                !String.IsNullOrEmpty(xSeriesTitle) && xSeriesTitle.Equals(ySeriesTitle, StringComparison.Ordinal) && !String.IsNullOrEmpty(xVolume) && !String.IsNullOrEmpty(yVolume) && !xVolume.Equals(yVolume, StringComparison.Ordinal))
            {
                // Used only for same-type references in the same non-empty series whose volumes
                // differ; the two volume strings are passed to NumberStringComparer in
                // segment-wise text-and-number mode. ySeriesTitle is non-empty only if y also has
                // the series field, so checking the field on x alone is enough.
                var compareVolumes = new NumberStringComparer() { CompareMode = NumberStringCompareMode.ByTextAndNumbersSegmentwise, UseAbsoluteNumbersOnly = true }.Compare(xVolume, yVolume);

                if (compareVolumes != 0)
                    return compareVolumes;
            }


            // Last key: the full title with subtitle and supplement, articles stripped,
            // case-insensitive.
            var compareTitles = sc.Compare(xTitle, yTitle);

            if (compareTitles != 0)
                return compareTitles;


            if (_cultureForSorting == System.Globalization.CultureInfo.GetCultureInfo("de-DE"))
            {
                var compareTokenLengths = xTitle.Length.CompareTo(yTitle.Length);

                if (compareTokenLengths != 0)
                    return compareTokenLengths;
            }

            // Equal on every key; a stable sort keeps such entries in their input order.
            return 0;
        }


        /// <summary>
        /// Trims every element, skips the ones that are empty after trimming and joins the rest
        /// with the separator. For "Anna", " ", "von" and a space separator it returns "Anna von".
        /// </summary>
        string ConcatNonEmptyStrings(string separator, IEnumerable<string> strings)
        {
            if (strings == null)
                return string.Empty;

            if (strings.Count() == 0)
                return string.Empty;

            string joinedString = string.Empty;

            for (int i = 0; i < strings.Count(); i++)
            {
                var token = strings.ElementAt(i).Trim();

                if (!string.IsNullOrEmpty(token))
                {
                    if (string.IsNullOrEmpty(joinedString))
                    {
                        joinedString = token;
                    }
                    else
                    {
                        joinedString = string.Join(separator, joinedString, token);
                    }
                }
            }

            return joinedString;
        }

        /// <summary>
        /// Compares one co-author pair: last sort name, then the joined given-name tokens, each
        /// with a de-DE tiebreak. Either side null counts as equal.
        /// </summary>
        int CompareAuthors(Person xAuthor, Person yAuthor)
        {
            if (xAuthor == null || yAuthor == null)
                return 0;

            var sc = StringComparer.Create(_cultureForSorting, true);

            var xLastName = xAuthor.GetLastNameForSortingResolved();
            var yLastName = yAuthor.GetLastNameForSortingResolved();

            var compareLastNames = sc.Compare(xLastName, yLastName);

            if (compareLastNames != 0)
                return compareLastNames;


            if (_cultureForSorting == System.Globalization.CultureInfo.GetCultureInfo("de-DE"))
            {
                // For de-DE, last names that tie case-insensitively are then ordered by
                // string.CompareTo, which is case-sensitive and uses the current thread culture,
                // not _cultureForSorting.
                var compareTokenLengths = xLastName.CompareTo(yLastName);

                if (compareTokenLengths != 0)
                    return compareTokenLengths;
            }


            //first name, middle name, prefix, suffix
            //Sort By Prefix, Suffix

            var xFirstName = ConcatNonEmptyStrings(" ", new string[] { xAuthor.FirstName, xAuthor.MiddleName, xAuthor.Prefix, xAuthor.Suffix });
            // Same token order as the secondary key in Compare, but built by
            // ConcatNonEmptyStrings, which trims each part.
            var yFirstName = ConcatNonEmptyStrings(" ", new string[] { yAuthor.FirstName, yAuthor.MiddleName, yAuthor.Prefix, yAuthor.Suffix });

            var compareFirstnametokens = sc.Compare(xFirstName, yFirstName);

            if (compareFirstnametokens != 0)
                return compareFirstnametokens;


            // Shorter given-name text sorts first when the case-insensitive comparison ties.
            if (_cultureForSorting == System.Globalization.CultureInfo.GetCultureInfo("de-DE"))
            {
                var compareTokenLengths = xFirstName.Length.CompareTo(yFirstName.Length);

                if (compareTokenLengths != 0)
                    return compareTokenLengths;
            }

            return 0;
        }

        /// <summary>
        /// Returns the title if exists or a concatenated string of title, sub- and title supplement.
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        string GetTitleForSorting(Reference r)
        {
            if (r == null)
                return string.Empty;

            // Title, subtitle and title supplement joined with single spaces, so two references
            // with the same title are told apart by their subtitles before stripping.
            string title = ConcatNonEmptyStrings(@" ", new string[] { r.Title, r.Subtitle, r.TitleSupplement });

            return GetTextForSorting(title);
        }

        /// <summary>
        /// Returns an empty string for types without a series-title field, which keeps the volume
        /// rule in Compare from firing for them.
        /// </summary>
        string GetSeriesTitleForSortingResolved(Reference r)
        {
            if (r == null)
                return string.Empty;

            if (!r.HasCoreField(ReferenceTypeCoreFieldId.SeriesTitle))
                return string.Empty;

            var title = r.SeriesTitle?.FullName;

            if (string.IsNullOrEmpty(title))
            {
                // With no series name but a volume, the reference's own title acts as the series,
                // so the volumes of one multi-volume work sort by volume.
                if (!String.IsNullOrEmpty(r.Volume))
                    title = r.Title;
            }

            if(string.IsNullOrEmpty(title))
                return string.Empty;

            return GetTextForSorting(title);
        }

        /// <summary>
        /// In APA Zitationsstil werden Artikel übersprungen. Einstellig.
        /// Use for sorting the same format as in the citation key generator
        /// </summary>
        /// <param name="text"></param>
        string GetTextForSorting(string text)
        {
            if (_particlesToIgnore == null)
                return text;

            if (!_particlesToIgnore.Any())
                return text;

            if (_particlesRegEx == null)
                return text;

            // Splits into words so leading articles can be counted; any article removal also
            // rejoins all remaining words with single spaces.
            var splittedWords = _wordsRegex.Split(text);

            // Ends as the index of the first word that is not a particle. For "The Old Man": "The"
            // gives 0 and matches, "Old" gives 1 and stops, so one word is dropped. If every word
            // is a particle, the last one is kept.
            var removedParticlesCount = -1;

            foreach (var word in splittedWords)
            {
                // An empty first word, as from text starting with a separator, leaves the count at
                // -1 and the text unchanged.
                if (string.IsNullOrEmpty(word))
                    break;

                removedParticlesCount++;

                if (!_particlesRegEx.IsMatch(word))
                    break;
            }

            if (removedParticlesCount == -1)
                return text;

            if (removedParticlesCount == 0)
                return text;

            // "The Old Man" yields "Old Man"; with no leading particle the count is 0 and the
            // original text is returned as is.
            return string.Join(" ", splittedWords, removedParticlesCount, splittedWords.Length - removedParticlesCount);
        }
    }


    /// <summary>
    /// Sorts by the first cited person as the template formats it for sorting, falling back to
    /// title and subtitle. Ties are broken by year ascending, then title, then subtitle.
    /// </summary>
    public class FirstAuthorOnlyThenYearAscendingThenTitleCitationComparer : IComparer<Citation>
    {
        /// <summary>
        /// Backing field for YearTitleComparer, created on first access.
        /// </summary>
        private CitationComparer _yearTitleComparer;

        public FirstAuthorOnlyThenYearAscendingThenTitleCitationComparer()
        {
        }

        /// <summary>
        /// Built on first use and reused; the second and third descriptors order same-year entries
        /// by title and then subtitle.
        /// </summary>
        private CitationComparer YearTitleComparer
        {
            get
            {
                if (_yearTitleComparer != null)
                    return _yearTitleComparer;

                var s = new List<PropertySortDescriptor<Reference>>
                {
                    new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.YearResolved, System.ComponentModel.ListSortDirection.Ascending),
                    new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Title, System.ComponentModel.ListSortDirection.Ascending),
                    new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Subtitle, System.ComponentModel.ListSortDirection.Ascending)
                };

                _yearTitleComparer = new CitationComparer(s);
                return _yearTitleComparer;
            }
        }

        /// <summary>
        /// Returns 0 when the citation, its reference or its template is missing, so such entries
        /// tie with everything.
        /// </summary>
        public int Compare(Citation x, Citation y)
        {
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

            // Checking Person FieldElement

            PersonFieldElement xFirstPersonFieldElement = null;
            // A structural person field element takes precedence; otherwise the template's first
            // person field element is used.
            if (xTemplate.StructuralPersonFieldElement != null)
            {
                xFirstPersonFieldElement = xTemplate.StructuralPersonFieldElement;
            }

            if (xFirstPersonFieldElement == null)
            {
                xFirstPersonFieldElement = xTemplate?.PersonFieldElements?.FirstOrDefault();
            }

            PersonFieldElement yFirstPersonFieldElement = null;
            if (yTemplate.StructuralPersonFieldElement != null)
            {
                yFirstPersonFieldElement = yTemplate.StructuralPersonFieldElement;
            }

            if (yFirstPersonFieldElement == null)
            {
                yFirstPersonFieldElement = yTemplate?.PersonFieldElements?.FirstOrDefault();
            }

            IEnumerable<Person> xCitedPersons = null;

            if (xFirstPersonFieldElement != null)
            {
                // Persons are resolved from the citation, so the list reflects what this template
                // would print, not the raw author list.
                xCitedPersons = xFirstPersonFieldElement.GetPersonsCited(x);
            }

            IEnumerable<Person> yCitedPersons = null;

            if (yFirstPersonFieldElement != null)
            {
                yCitedPersons = yFirstPersonFieldElement.GetPersonsCited(y);
            }

            var xAuthorProperty = xCitedPersons?.FirstOrDefault();
            var yAuthorProperty = yCitedPersons?.FirstOrDefault();

            var xSortKey = string.Empty;

            if (xAuthorProperty != null)
            {
                // Sort text for the whole first person field, from index 0 with the full sort
                // option; its string form is the primary key.
                var xAuthorTextUnits = xFirstPersonFieldElement.GetTextUnitsForSorting(x, xTemplate, 0, PersonTextFormatterBibliographySortOption.Full);

                if (xAuthorTextUnits != null && xAuthorTextUnits.Any())
                    xSortKey = xAuthorTextUnits.ToString();
            }

            if (string.IsNullOrEmpty(xSortKey))
            {
                // A null subtitle formats as empty and Trim removes the trailing space, so "Title"
                // plus null gives "Title".
                xSortKey = string.Format(@"{0} {1}", xReference.Title, xReference.Subtitle).Trim();
            }

            var ySortKey = string.Empty;

            if (yAuthorProperty != null)
            {
                var yAuthorTextUnits = yFirstPersonFieldElement.GetTextUnitsForSorting(y, yTemplate, 0, PersonTextFormatterBibliographySortOption.Full);

                if (yAuthorTextUnits != null && yAuthorTextUnits.Any())
                    ySortKey = yAuthorTextUnits.ToString();
            }

            if (string.IsNullOrEmpty(ySortKey))
            {
                ySortKey = string.Format(@"{0} {1}", yReference.Title, yReference.Subtitle).Trim();
            }


            // Case-sensitive comparison in the current thread culture, unlike the case-insensitive
            // comparer used by APACitationComparer.
            var compareFirstAuthorOrFirstTitle = System.StringComparer.CurrentCulture.Compare(xSortKey, ySortKey);

            if (compareFirstAuthorOrFirstTitle != 0)
                return compareFirstAuthorOrFirstTitle;


            return YearTitleComparer.Compare(x, y);
        }
    }

    /// <summary>
    /// Same steps as the ascending variant; only the year descriptor below is descending, so on
    /// equal first persons newer works come first.
    /// </summary>
    public class FirstAuthorOnlyThenYearDescendingThenTitleCitationComparer : IComparer<Citation>
    {
        private CitationComparer _yearTitleComparer;

        public FirstAuthorOnlyThenYearDescendingThenTitleCitationComparer()
        {
        }

        private CitationComparer YearTitleComparer
        {
            get
            {
                if (_yearTitleComparer != null)
                    return _yearTitleComparer;

                var s = new List<PropertySortDescriptor<Reference>>
                {
                    new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.YearResolved, System.ComponentModel.ListSortDirection.Descending),
                    new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Title, System.ComponentModel.ListSortDirection.Ascending),
                    new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Subtitle, System.ComponentModel.ListSortDirection.Ascending)
                };

                // Cached after the first call, like the ascending variant.
                _yearTitleComparer = new CitationComparer(s);
                return _yearTitleComparer;
            }
        }

        public int Compare(Citation x, Citation y)
        {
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

            // Checking Person FieldElement

            PersonFieldElement xFirstPersonFieldElement = null;
            if (xTemplate.StructuralPersonFieldElement != null)
            {
                xFirstPersonFieldElement = xTemplate.StructuralPersonFieldElement;
            }

            if (xFirstPersonFieldElement == null)
            {
                xFirstPersonFieldElement = xTemplate.PersonFieldElements?.FirstOrDefault();
            }

            PersonFieldElement yFirstPersonFieldElement = null;
            if (yTemplate.StructuralPersonFieldElement != null)
            {
                yFirstPersonFieldElement = yTemplate.StructuralPersonFieldElement;
            }

            if (yFirstPersonFieldElement == null)
            {
                yFirstPersonFieldElement = yTemplate.PersonFieldElements?.FirstOrDefault();
            }

            IEnumerable<Person> xCitedPersons = null;

            if (xFirstPersonFieldElement != null)
            {
                xCitedPersons = xFirstPersonFieldElement.GetPersonsCited(x);
            }

            IEnumerable<Person> yCitedPersons = null;

            if (yFirstPersonFieldElement != null)
            {
                yCitedPersons = yFirstPersonFieldElement.GetPersonsCited(y);
            }

            var xAuthorProperty = xCitedPersons?.FirstOrDefault();
            var yAuthorProperty = yCitedPersons?.FirstOrDefault();

            var xSortKey = string.Empty;

            if (xAuthorProperty != null)
            {
                var xAuthorTextUnits = xFirstPersonFieldElement.GetTextUnitsForSorting(x, xTemplate, 0, PersonTextFormatterBibliographySortOption.Full);

                if (xAuthorTextUnits != null && xAuthorTextUnits.Any())
                    xSortKey = xAuthorTextUnits.ToString();
            }

            if (string.IsNullOrEmpty(xSortKey))
            {
                xSortKey = string.Format(@"{0} {1}", xReference.Title, xReference.Subtitle).Trim();
            }

            var ySortKey = string.Empty;

            if (yAuthorProperty != null)
            {
                var yAuthorTextUnits = yFirstPersonFieldElement.GetTextUnitsForSorting(y, yTemplate, 0, PersonTextFormatterBibliographySortOption.Full);

                if (yAuthorTextUnits != null && yAuthorTextUnits.Any())
                    ySortKey = yAuthorTextUnits.ToString();
            }

            if (string.IsNullOrEmpty(ySortKey))
            {
                ySortKey = string.Format(@"{0} {1}", yReference.Title, yReference.Subtitle).Trim();
            }


            // Same primary comparison as the ascending variant; only the tiebreak order differs.
            var compareFirstAuthorOrFirstTitle = System.StringComparer.CurrentCulture.Compare(xSortKey, ySortKey);

            if (compareFirstAuthorOrFirstTitle != 0)
                return compareFirstAuthorOrFirstTitle;


            return YearTitleComparer.Compare(x, y);
        }
    }
}
