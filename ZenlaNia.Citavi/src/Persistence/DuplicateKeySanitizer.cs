/*
 * Finds project entities whose text fields contain characters to normalise, or that start or end
 * with a plain or non-breaking space, and rewrites or merges them so that entities differing only
 * in those characters share one key. Check builds one deferred query per entity kind: groups,
 * keywords, libraries, periodicals, persons, publishers and series titles. Run evaluates those
 * queries, trims each field and applies the replacement pairs in list order, then builds a
 * sanitized key. Entries whose keys match ignoring case are merged into the first one. That
 * survivor is then either renamed to the sanitized values or merged into a project entity that
 * already holds that key. Both methods read the same pair list held in the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence
{
    /// <summary>
    /// Holds one project and one ordered list of character pairs; every call to Check or Run works
    /// on that project with that list.
    /// </summary>
    public class DuplicateKeySanitizer
    {
        #region Fields

        /// <summary>
        /// Ordered replacement table shared by Check, which tests for each OldChar, and Run, which
        /// swaps each OldChar for its NewChar in list order.
        /// </summary>
        List<DuplicateKeySanitizerPair> _sanitizerPairs;

        #endregion

        #region Constructors

        /// <summary>
        /// Uses two default pairs: non-breaking space becomes a normal space, and non-breaking
        /// hyphen becomes a hyphen. The project argument is stored as given.
        /// </summary>
        public DuplicateKeySanitizer(Project project)
        {
            Project = project;

            // List order is the order Run applies the replacements. A later pair therefore sees
            // the output of an earlier one.
            _sanitizerPairs = new List<DuplicateKeySanitizerPair>{
                    // non-breaking space vs normal space
                    new DuplicateKeySanitizerPair { OldChar= (char)0xA0, NewChar = (char)0x20 /* = ' ' */ },

                    // non-breaking hypen vs hyphen
                    new DuplicateKeySanitizerPair { OldChar = (char)0x2011 /* = ‑ */, NewChar = (char)0x2010 /* = ‐ */},
                };
        }
        /// <summary>
        /// Lets the caller supply its own replacement table in place of the two default pairs.
        /// </summary>
        public DuplicateKeySanitizer(Project project, IEnumerable<DuplicateKeySanitizerPair> pairs)
        {
            if (pairs == null)
                throw new ArgumentNullException("pairs");

            // An empty table is rejected. Without pairs, Check could only find leading or trailing
            // spaces, and Run could only trim.
            if (!pairs.Any())
                throw new ArgumentException("pairs must contain at least one pair.");

            Project = project ?? throw new ArgumentNullException(nameof(project));

            // ToList copies the sequence into a new list, so adding to or removing from the
            // caller's collection later does not change this instance's table. The pair objects
            // themselves are shared with the caller.
            _sanitizerPairs = pairs.ToList();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The project whose entity collections Check scans and Run rewrites. It is read-only after
        /// construction.
        /// </summary>
        public Project Project { get; }

        public List<DuplicateKeySanitizerPair> SanitizerPairs
        {
            // EnsureInitialized only creates a list if the field is null. Both constructors set
            // the field, so this returns the same list that Check and Run use, and changes made
            // through it affect later calls.
            get { return LazyInitializer.EnsureInitialized(ref _sanitizerPairs); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns one lazily evaluated sequence per entity kind. Nothing is scanned until a caller
        /// enumerates a sequence, so the results reflect the project at that moment, not at the
        /// call.
        /// </summary>
        public (IEnumerable<Group> Groups,
                IEnumerable<Keyword> Keywords,
                IEnumerable<Library> Libraries,
                IEnumerable<Periodical> Periodicals,
                IEnumerable<Person> Persons,
                IEnumerable<Publisher> Publishers,
                IEnumerable<SeriesTitle> SeriesTitles) Check()
        {
            var groups = Project.Groups.SelectMany(g => _sanitizerPairs,
                                                   (g, pair) => new { g, pair }).Where(a => a.g.Name.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal)).Select(a => a.g).Union(Project.Groups.Where(g => g.Name.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || g.Name.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || g.Name.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || g.Name.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal)));

            // Same two-part test as for groups, applied to each keyword's Name, with Union merging
            // the pair matches and the edge matches.
            var keywords = Project.Keywords.SelectMany(k => _sanitizerPairs,
                                                       (k, pair) => new { k, pair }).Where(a => a.k.Name.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal)).Select(a => a.k).Union(Project.Keywords.Where(k => k.Name.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || k.Name.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || k.Name.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || k.Name.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal)));

            // A library qualifies if either Abbreviation or Name contains any OldChar, or if
            // either field starts or ends with ' ' or 0xA0.
            var libraries = Project.Libraries.SelectMany(l => _sanitizerPairs,
                                                         (l, pair) => new { l, pair }).Where(a => a.l.Abbreviation.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal) || a.l.Name.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal)).Select(a => a.l).Union(Project.Libraries.Where(l => l.Abbreviation.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || l.Abbreviation.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || l.Abbreviation.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || l.Abbreviation.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || l.Name.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || l.Name.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || l.Name.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || l.Name.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal)));

            // StandardAbbreviation and Name take part in both the pair test and the edge test.
            // Issn takes part only in the edge test, so an Issn with an OldChar only in its
            // interior does not select a periodical by itself. Run still trims and replaces in the
            // Issn of every periodical it receives.
            var periodicals = Project.Periodicals.SelectMany(p => _sanitizerPairs,
                                                             (p, pair) => new { p, pair }).Where(a => a.p.StandardAbbreviation.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal) || a.p.Name.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal)).Select(a => a.p).Union(Project.Periodicals.Where(p => p.StandardAbbreviation.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || p.StandardAbbreviation.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.StandardAbbreviation.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || p.StandardAbbreviation.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.Name.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || p.Name.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.Name.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || p.Name.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.Issn.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.Issn.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || p.Issn.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.Issn.EndsWith(' '.ToString(), System.StringComparison.Ordinal)));

            // A person qualifies if any of six fields contains an OldChar, or if any of them
            // starts or ends with ' ' or 0xA0. The six fields are LastName, FirstName, MiddleName,
            // Abbreviation, Prefix and Suffix. All six must be non-null.
            var persons = Project.Persons.SelectMany(p => _sanitizerPairs,
                                                     (p, pair) => new { p, pair }).Where(a => a.p.LastName.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal) || a.p.FirstName.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal) || a.p.MiddleName.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal) || a.p.Abbreviation.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal) || a.p.Prefix.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal) || a.p.Suffix.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal)).Select(a => a.p).Union(Project.Persons.Where(p => p.LastName.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || p.LastName.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.LastName.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || p.LastName.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.FirstName.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || p.FirstName.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.FirstName.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || p.FirstName.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.MiddleName.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || p.MiddleName.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.MiddleName.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || p.MiddleName.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.Abbreviation.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || p.Abbreviation.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.Abbreviation.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || p.Abbreviation.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.Prefix.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || p.Prefix.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.Prefix.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || p.Prefix.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.Suffix.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || p.Suffix.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.Suffix.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || p.Suffix.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal)));

            // Publishers are tested on Name here, while Run derives a publisher's sanitized value
            // from its Key instead.
            var publishers = Project.Publishers.SelectMany(p => _sanitizerPairs,
                                                           (p, pair) => new { p, pair }).Where(a => a.p.Name.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal)).Select(a => a.p).Union(Project.Publishers.Where(p => p.Name.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || p.Name.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || p.Name.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || p.Name.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal)));

            // Series titles are tested on StandardAbbreviation and Name, using the same pair test
            // and edge test as libraries.
            var seriesTitles = Project.SeriesTitles.SelectMany(st => _sanitizerPairs,
                                                               (st, pair) => new { st, pair }).Where(a => a.st.StandardAbbreviation.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal) || a.st.Name.Contains(a.pair.OldChar.ToString(), System.StringComparison.Ordinal)).Select(a => a.st).Union(Project.SeriesTitles.Where(st => st.StandardAbbreviation.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || st.StandardAbbreviation.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || st.StandardAbbreviation.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || st.StandardAbbreviation.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || st.Name.StartsWith(' '.ToString(), System.StringComparison.Ordinal) || st.Name.StartsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal) || st.Name.EndsWith(' '.ToString(), System.StringComparison.Ordinal) || st.Name.EndsWith(((char)0xA0).ToString(), System.StringComparison.Ordinal)));


            // The tuple holds the unevaluated queries. Each is evaluated when Run or another
            // caller enumerates it.
            return (groups, keywords, libraries, periodicals, persons, publishers, seriesTitles);
        }

        /// <summary>
        /// Processes each entity kind in a fixed order: groups, keywords, libraries, periodicals,
        /// persons, publishers, series titles. For each kind, it first gathers all candidates with
        /// their sanitized values, then resolves them one by one from the front of that list.
        /// </summary>
        public void Run()
        {
            // Each query here is enumerated once, by the foreach that gathers its candidates. That
            // happens only after the earlier entity kinds have been rewritten and merged.
            var duplicates = Check();

            // Groups

            var sanitizedGroups = new List<(Group Group, string Key)>();
            foreach (var item in duplicates.Groups)
            {
                var sanitizedName = item.Name.Trim(new char[] { ' ', (char)0xA0 });

                // Pairs are applied in list order, so a chain such as X→Y followed by Y→Z turns X
                // into Z.
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedName = sanitizedName.Replace(pair.OldChar, pair.NewChar);
                }

                // The sanitized Name is itself the group's key. The loop below compares it against
                // other candidates and against the project's group keys.
                sanitizedGroups.Add((item, sanitizedName));
            }

            // Each pass removes at least the first entry, plus every later entry with the same
            // key, so the loop ends once every candidate has been resolved.
            while (sanitizedGroups.Count != 0)
            {
                // Merge Groups with duplicate key and original group
                foreach (var s in sanitizedGroups.Skip(1).Where(se => se.Key.Equals(sanitizedGroups.First().Key, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    // Later entries whose key equals the first entry's key, ignoring case, are
                    // handed to Merge on the first entry's group. The matches are taken into a
                    // list beforehand, so removing entries here does not disturb that enumeration.
                    // "Foo Bar" and "foo bar" therefore fall together.
                    sanitizedGroups.First().Group.Merge(s.Group);
                    // Merged entries leave the list, so they are never renamed or looked up on
                    // their own.
                    sanitizedGroups.Remove(s);
                }

                // Check if a group with the original sanitized Key exists in the project already
                var existingGroupInProject = Project.Groups.Where(g => g.Key.Equals(sanitizedGroups.First().Key, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                // If no project group has the sanitized key, or the only one found is this group
                // itself, the group is simply renamed. Otherwise this group is passed to Merge on
                // the group that already owns the key. The lookup returns the first project group
                // whose key matches ignoring case.
                if (existingGroupInProject == null ||
                    existingGroupInProject == sanitizedGroups.First().Group)
                {
                    // normal sanitization procedure
                    sanitizedGroups.First().Group.Name = sanitizedGroups.First().Key;
                }
                else
                {
                    // merges the empty (after sanitization) group with the existingGroupInProject which already has the same Key
                    existingGroupInProject.Merge(sanitizedGroups.First().Group);
                }

                // The first entry is removed last, because the calls above all read it through
                // First().
                sanitizedGroups.RemoveAt(0);
            }

            // Keywords

            var sanitizedKeywords = new List<(Keyword Keyword, string Key)>();
            // Keywords go through the same steps as groups: trim, apply the pairs, and use the
            // resulting Name as the key.
            foreach (var item in duplicates.Keywords)
            {
                var sanitizedName = item.Name.Trim(new char[] { ' ', (char)0xA0 });

                // Same ordered replacement pass as for groups, so keyword and group names are
                // normalised alike.
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedName = sanitizedName.Replace(pair.OldChar, pair.NewChar);
                }

                // Each keyword is stored with its sanitized Name, which serves as its key.
                sanitizedKeywords.Add((item, sanitizedName));
            }

            // As with groups, each pass resolves the first keyword together with every later
            // keyword that has the same key, ignoring case.
            while (sanitizedKeywords.Count != 0)
            {
                // Merge Keywords with duplicate key and original keyword
                foreach (var s in sanitizedKeywords.Skip(1).Where(se => se.Key.Equals(sanitizedKeywords.First().Key, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    // Later keywords with an equal key are handed to Merge on the first keyword,
                    // then dropped from the list.
                    sanitizedKeywords.First().Keyword.Merge(s.Keyword);
                    // Removing the merged entry keeps it from being looked up or renamed by a
                    // later pass.
                    sanitizedKeywords.Remove(s);
                }

                // Check if a keyword with the original sanitized Key exists in the project already
                var existingKeywordInProject = Project.Keywords.Where(g => g.Key.Equals(sanitizedKeywords.First().Key, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                // A rename happens only if no other project keyword already owns the sanitized
                // key. Otherwise the first keyword is merged into the keyword that owns it.
                if (existingKeywordInProject == null ||
                    existingKeywordInProject == sanitizedKeywords.First().Keyword)
                {
                    // normal sanitization procedure
                    sanitizedKeywords.First().Keyword.Name = sanitizedKeywords.First().Key;
                }
                else
                {
                    // merges the empty (after sanitization) keyword with the existingKeywordInProject which already has the same Key
                    existingKeywordInProject.Merge(sanitizedKeywords.First().Keyword);
                }

                // Ends the pass for this key.
                sanitizedKeywords.RemoveAt(0);
            }


            // Libraries

            var sanitizedLibraries = new List<(Library Library, string Key, string Abbreviation, string Name)>();
            // A library's key is built from two fields, so both fields are sanitized separately
            // before the key is formed.
            foreach (var item in duplicates.Libraries)
            {
                // Trim and replacement are applied to Abbreviation first. Name gets the same
                // treatment below.
                var sanitizedAbbreviation = item.Abbreviation.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedAbbreviation = sanitizedAbbreviation.Replace(pair.OldChar, pair.NewChar);
                }

                // Name is trimmed and replaced independently of Abbreviation, so each field loses
                // only its own edge spaces.
                var sanitizedName = item.Name.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedName = sanitizedName.Replace(pair.OldChar, pair.NewChar);
                }

                // The comparison key comes from Library.FormatFullName over the sanitized parts,
                // not from either field alone. Two libraries with equal sanitized Abbreviation and
                // Name end up with equal keys.
                var sanitizedKey = Library.FormatFullName(sanitizedAbbreviation, sanitizedName);

                // Both sanitized fields are kept next to the key because the rename below writes
                // them back separately.
                sanitizedLibraries.Add((item, sanitizedKey, sanitizedAbbreviation, sanitizedName));
            }

            // Each pass resolves the first library and every later library whose combined key
            // matches it, ignoring case.
            while (sanitizedLibraries.Count != 0)
            {
                // Merge Libraries with duplicate key and original
                foreach (var s in sanitizedLibraries.Skip(1).Where(se => se.Key.Equals(sanitizedLibraries.First().Key, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    // Later libraries with an equal combined key are handed to Merge on the first
                    // library.
                    sanitizedLibraries.First().Library.Merge(s.Library);
                    sanitizedLibraries.Remove(s);
                }

                // Check if a library with the original sanitized Key exists in the project already
                var existingLibraryInProject = Project.Libraries.Where(p => p.Key.Equals(sanitizedLibraries.First().Key, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                // The project is searched by combined key, ignoring case. Finding only this same
                // library counts as no clash.
                if (existingLibraryInProject == null ||
                    existingLibraryInProject == sanitizedLibraries.First().Library)
                {
                    // normal sanitization procedure

                    var pair1 = new PropertyValuePair<Library>(LibraryPropertyDescriptor.Abbreviation, sanitizedLibraries.First().Abbreviation);
                    var pair2 = new PropertyValuePair<Library>(LibraryPropertyDescriptor.Name, sanitizedLibraries.First().Name);
                    // Both fields are written back in one UpdateMultiUserChanges call through
                    // property descriptors, in place of separate setters.
                    sanitizedLibraries.First().Library.UpdateMultiUserChanges(pair1, pair2);
                }
                else
                {
                    // merges the empty (after sanitization) library with the existingLibraryInProject which already has the same Key
                    existingLibraryInProject.Merge(sanitizedLibraries.First().Library);
                }

                // cleanup
                sanitizedLibraries.RemoveAt(0);
            }


            // Periodicals

            var sanitizedPeriodicals = new List<(Periodical Periodical, string Key, string StandardAbbreviation, string Name, string IssN)>();
            // Periodicals carry three sanitized fields: StandardAbbreviation, Name and Issn.
            foreach (var item in duplicates.Periodicals)
            {
                var sanitizedStandardAbbreviation = item.StandardAbbreviation.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedStandardAbbreviation = sanitizedStandardAbbreviation.Replace(pair.OldChar, pair.NewChar);
                }

                var sanitizedName = item.Name.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedName = sanitizedName.Replace(pair.OldChar, pair.NewChar);
                }

                // Issn is trimmed and passed through the pairs here, even though Check selects
                // periodicals on Issn only by its edges.
                var sanitizedIssn = item.Issn.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedIssn = sanitizedIssn.Replace(pair.OldChar, pair.NewChar);
                }

                // The key comes from Periodical.FormatFullName over all three sanitized fields. A
                // difference left in any one of them keeps two periodicals apart.
                var sanitizedKey = Periodical.FormatFullName(sanitizedStandardAbbreviation, sanitizedName, sanitizedIssn);

                sanitizedPeriodicals.Add((item, sanitizedKey, sanitizedStandardAbbreviation, sanitizedName, sanitizedIssn));
            }

            // Each pass resolves the first periodical and every later periodical with an equal
            // key, ignoring case.
            while (sanitizedPeriodicals.Count != 0)
            {
                // Merge Periodicals with duplicate key and original
                foreach (var s in sanitizedPeriodicals.Skip(1).Where(se => se.Key.Equals(sanitizedPeriodicals.First().Key, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    // Later periodicals with an equal key are handed to Merge on the first
                    // periodical, then removed from the list.
                    sanitizedPeriodicals.First().Periodical.Merge(s.Periodical);
                    sanitizedPeriodicals.Remove(s);
                }

                // Check if a periodical with the original sanitized Key exists in the project already
                var existingPeriodicalInProject = Project.Periodicals.Where(p => p.Key.Equals(sanitizedPeriodicals.First().Key, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                // The rename applies only if the project has no periodical with this key other
                // than the current one.
                if (existingPeriodicalInProject == null ||
                    existingPeriodicalInProject == sanitizedPeriodicals.First().Periodical)
                {
                    // normal sanitization procedure

                    var pair1 = new PropertyValuePair<Periodical>(PeriodicalPropertyDescriptor.StandardAbbreviation, sanitizedPeriodicals.First().StandardAbbreviation);
                    var pair2 = new PropertyValuePair<Periodical>(PeriodicalPropertyDescriptor.Name, sanitizedPeriodicals.First().Name);
                    var pair3 = new PropertyValuePair<Periodical>(PeriodicalPropertyDescriptor.Issn, sanitizedPeriodicals.First().IssN);
                    // All three sanitized fields are written back together in one
                    // UpdateMultiUserChanges call.
                    sanitizedPeriodicals.First().Periodical.UpdateMultiUserChanges(pair1, pair2, pair3);
                }
                else
                {
                    // merges the empty (after sanitization) periodical with the existingPeriodicalInProject which already has the same Key
                    existingPeriodicalInProject.Merge(sanitizedPeriodicals.First().Periodical);
                }

                // Removes the resolved periodical so that the next pass starts with the following
                // candidate.
                sanitizedPeriodicals.RemoveAt(0);
            }


            // Persons


            var sanitizedPersons = new List<(Person Person, string Key, string LastName, string FirstName, string MiddleName, string Abbreviation, string Prefix, string Suffix)>();
            // Six name fields are sanitized one by one. Each is trimmed at its own edges and then
            // passed through the pairs.
            foreach (var item in duplicates.Persons)
            {
                // LastName is handled first. The remaining five fields below follow the same
                // trim-then-replace pattern.
                var sanitizedLastName = item.LastName.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedLastName = sanitizedLastName.Replace(pair.OldChar, pair.NewChar);
                }

                var sanitizedFirstName = item.FirstName.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedFirstName = sanitizedFirstName.Replace(pair.OldChar, pair.NewChar);
                }

                var sanitizedMiddleName = item.MiddleName.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedMiddleName = sanitizedMiddleName.Replace(pair.OldChar, pair.NewChar);
                }

                var sanitizedAbbreviation = item.Abbreviation.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedAbbreviation = sanitizedAbbreviation.Replace(pair.OldChar, pair.NewChar);
                }

                var sanitizedPrefix = item.Prefix.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedPrefix = sanitizedPrefix.Replace(pair.OldChar, pair.NewChar);
                }

                var sanitizedSuffix = item.Suffix.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedSuffix = sanitizedSuffix.Replace(pair.OldChar, pair.NewChar);
                }

                // The key comes from Person.FormatFullName over all six sanitized parts, so
                // persons fall together only when the combined result matches ignoring case.
                var sanitizedKey = Person.FormatFullName(sanitizedLastName, sanitizedFirstName, sanitizedMiddleName, sanitizedAbbreviation, sanitizedPrefix, sanitizedSuffix);

                // All six sanitized fields are kept next to the key so the rename below can write
                // each one back.
                sanitizedPersons.Add((item, sanitizedKey, sanitizedLastName, sanitizedFirstName, sanitizedMiddleName, sanitizedAbbreviation, sanitizedPrefix, sanitizedSuffix));
            }

            // Each pass resolves the first person and every later person with an equal key.
            while (sanitizedPersons.Count != 0)
            {
                // Merge Persons with duplicate key and original

                foreach (var s in sanitizedPersons.Skip(1).Where(se => se.Key.Equals(sanitizedPersons.First().Key, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    // Later persons with an equal key are handed to Merge on the first person.
                    sanitizedPersons.First().Person.Merge(s.Person);
                    sanitizedPersons.Remove(s);
                }

                // Check if a person with the original sanitized Key exists in the project already
                var existingPersonInProject = Project.Persons.Where(p => p.Key.Equals(sanitizedPersons.First().Key, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                // If another project person already has this key, ignoring case, the first person
                // is merged into it. Otherwise its fields are rewritten.
                if (existingPersonInProject == null ||
                    existingPersonInProject == sanitizedPersons.First().Person)
                {
                    // normal sanitization procedure

                    var pair1 = new PropertyValuePair<Person>(PersonPropertyDescriptor.LastName, sanitizedPersons.First().LastName);
                    var pair2 = new PropertyValuePair<Person>(PersonPropertyDescriptor.FirstName, sanitizedPersons.First().FirstName);
                    var pair3 = new PropertyValuePair<Person>(PersonPropertyDescriptor.MiddleName, sanitizedPersons.First().MiddleName);
                    var pair4 = new PropertyValuePair<Person>(PersonPropertyDescriptor.Abbreviation, sanitizedPersons.First().Abbreviation);
                    var pair5 = new PropertyValuePair<Person>(PersonPropertyDescriptor.Prefix, sanitizedPersons.First().Prefix);
                    var pair6 = new PropertyValuePair<Person>(PersonPropertyDescriptor.Suffix, sanitizedPersons.First().Suffix);
                    // All six sanitized fields are written in one UpdateMultiUserChanges call.
                    sanitizedPersons.First().Person.UpdateMultiUserChanges(pair1, pair2, pair3, pair4, pair5, pair6);
                }
                else
                {
                    // merges the empty (after sanitization) person with the existingPersonInProject which already has the same Key
                    existingPersonInProject.Merge(sanitizedPersons.First().Person);
                }

                // Drops the resolved person so the loop moves on to the next remaining candidate.
                sanitizedPersons.RemoveAt(0);
            }

            // Publishers

            var sanitizedPublishers = new List<(Publisher Publisher, string Key)>();
            foreach (var item in duplicates.Publishers)
            {
                // Unlike groups and keywords, the sanitized value here starts from the publisher's
                // Key, not its Name. That result is both the comparison key and the new Name.
                var sanitizedName = item.Key.Trim(new char[] { ' ', (char)0xA0 });

                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedName = sanitizedName.Replace(pair.OldChar, pair.NewChar);
                }

                // Each publisher is stored with its sanitized key, which is also the value the
                // rename below assigns.
                sanitizedPublishers.Add((item, sanitizedName));
            }

            // Each pass resolves the first publisher and every later publisher with an equal key.
            while (sanitizedPublishers.Count != 0)
            {
                // Merge Publishers with duplicate key and original publisher

                foreach (var s in sanitizedPublishers.Skip(1).Where(se => se.Key.Equals(sanitizedPublishers.First().Key, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    // Later publishers with an equal key are handed to Merge on the first
                    // publisher.
                    sanitizedPublishers.First().Publisher.Merge(s.Publisher);
                    sanitizedPublishers.Remove(s);
                }

                // Check if a publisher with the original sanitized Key exists in the project already
                var existingPublisherInProject = Project.Publishers.Where(g => g.Key.Equals(sanitizedPublishers.First().Key, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                // The rename writes the sanitized key into Name. A clash with another project
                // publisher leads to a merge instead.
                if (existingPublisherInProject == null ||
                    existingPublisherInProject == sanitizedPublishers.First().Publisher)
                {
                    // normal sanitization procedure

                    sanitizedPublishers.First().Publisher.Name = sanitizedPublishers.First().Key;
                }
                else
                {
                    // merges the empty (after sanitization) publisher with the existingPublisherInProject which already has the same Key
                    existingPublisherInProject.Merge(sanitizedPublishers.First().Publisher);
                }

                // Ends the pass for this publisher key.
                sanitizedPublishers.RemoveAt(0);
            }

            // SeriesTitles

            var sanitizedSeriesTitles = new List<(SeriesTitle SeriesTitle, string Key, string StandardAbbreviation, string Name)>();
            // Series titles are sanitized on StandardAbbreviation and Name, the same way as
            // libraries.
            foreach (var item in duplicates.SeriesTitles)
            {
                var sanitizedStandardAbbreviation = item.StandardAbbreviation.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedStandardAbbreviation = sanitizedStandardAbbreviation.Replace(pair.OldChar, pair.NewChar);
                }

                var sanitizedName = item.Name.Trim(new char[] { ' ', (char)0xA0 });
                foreach (var pair in _sanitizerPairs)
                {
                    sanitizedName = sanitizedName.Replace(pair.OldChar, pair.NewChar);
                }

                // The key comes from SeriesTitle.FormatFullName over the two sanitized parts.
                var sanitizedKey = SeriesTitle.FormatFullName(sanitizedStandardAbbreviation, sanitizedName);

                sanitizedSeriesTitles.Add((item, sanitizedKey, sanitizedStandardAbbreviation, sanitizedName));
            }

            // Each pass resolves the first series title and every later one whose key matches,
            // ignoring case.
            while (sanitizedSeriesTitles.Count != 0)
            {
                // Merge SeriesTitles with duplicate key and original series title
                foreach (var s in sanitizedSeriesTitles.Skip(1).Where(se => se.Key.Equals(sanitizedSeriesTitles.First().Key, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    // Later series titles with an equal key are handed to Merge on the first
                    // series title.
                    sanitizedSeriesTitles.First().SeriesTitle.Merge(s.SeriesTitle);
                    sanitizedSeriesTitles.Remove(s);
                }

                // Check if a series title with the original sanitized Key exists in the project already
                var existingSeriesTitleInProject = Project.SeriesTitles.Where(p => p.Key.Equals(sanitizedSeriesTitles.First().Key, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                // A rename applies only if no other project series title owns the sanitized key.
                if (existingSeriesTitleInProject == null ||
                    existingSeriesTitleInProject == sanitizedSeriesTitles.First().SeriesTitle)
                {
                    // normal sanitization procedure

                    var pair1 = new PropertyValuePair<SeriesTitle>(SeriesTitlePropertyDescriptor.StandardAbbreviation, sanitizedSeriesTitles.First().StandardAbbreviation);
                    var pair2 = new PropertyValuePair<SeriesTitle>(SeriesTitlePropertyDescriptor.Name, sanitizedSeriesTitles.First().Name);
                    // Both sanitized fields are written back in one UpdateMultiUserChanges call.
                    sanitizedSeriesTitles.First().SeriesTitle.UpdateMultiUserChanges(pair1, pair2);
                }
                else
                {
                    // merges the empty (after sanitization) series title with the existingSeriesTitleInProject which already has the same Key
                    existingSeriesTitleInProject.Merge(sanitizedSeriesTitles.First().SeriesTitle);
                }

                // Ends the last loop. After it, every candidate series title has either been
                // renamed or merged.
                sanitizedSeriesTitles.RemoveAt(0);
            }
        }
        #endregion
    }
}
