using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Handles ambiguous AuthorYear strings / in-text citations.
	/// </summary>
	public static class ReferenceAmbiguityResolver
	{
		#region Variables

        /// <summary>
        /// One letter per position. Any index used on this string must stay within 0 to 25 or the
        /// lookup throws.
        /// </summary>
        internal readonly static string AmbiguityLetters = "abcdefghijklmnopqrstuvwxyz";

        #endregion

        #region Methods

        /// <summary>
        /// Duplicate array entries are collapsed by reference identity before resolving, so an
        /// instance that appears twice is handled once.
        /// </summary>
        internal static Reference[] ResolveReferenceAmbiguity(Reference[] references)
        {
            var hashset = new HashSet<Reference>(references, ReferenceEqualityComparer.Instance);
            return ResolveReferenceAmbiguity(hashset).ToArray();
        }

        /// <remarks>
        /// Consider ambiguous references must not have a SortingPersonNames field since they should already be sorted.
        /// </remarks>
        internal static List<Reference> ResolveReferenceAmbiguity(HashSet<Reference> references)
		{
			// Only references on the Auto path that get a letter are collected here; the other
			// modes set a letter but are not returned.
			var referencesWithLetterForAmbiguity = new List<Reference>();

            // Maps each search key to its stored seed, so references that share a key read the
            // same entry.
            var searchKeySeed = new Dictionary<string, int>();

            foreach (var reference in references)
            {
                var searchKey = GetSearchKey(reference);

                // An empty key means no person group is present; such references are skipped and
                // keep their current letter.
                if(searchKey.Length == 0)
                    continue; // since the reference has no persons to search for, it cannot be ambiguous


                var hasSeed = searchKeySeed.TryGetValue(searchKey, out var seed);
                
                searchKeySeed[searchKey] = seed - 1; // we start the seed with -1

                if (reference.AppendIdentifyingLetterTo == AppendIdentifyingLetterTo.Auto)
                {
                    // if the seed is 0 => the reference is not in conflict with any other reference
                    if (seed == 0)
                        continue;

                    // annotate that reference has ambiguity letter
                    referencesWithLetterForAmbiguity.Add(reference);
                    // The index comes from the negated seed and must map into AmbiguityLetters.
                    reference.AmbiguityLetter = AmbiguityLetters[-seed];
                }
                else
                    reference.AmbiguityLetter = AmbiguityLetters[-seed];
            }

            return referencesWithLetterForAmbiguity;
		}

        /// <summary>
        /// Same rule as ReferenceAmbiguityCandidate.GetSearchKey; keep both in step, or candidates
        /// and resolver will group references differently.
        /// </summary>
        private static string GetSearchKey(Reference reference)
        {
            string sanitizedPersons;
            if (!reference.AuthorsSanitized.SanitizedString.IsNullOrWhiteSpace())
                sanitizedPersons = reference.AuthorsSanitized.SanitizedString;
            else if (!reference.EditorsSanitized.SanitizedString.IsNullOrWhiteSpace())
                sanitizedPersons = reference.EditorsSanitized.SanitizedString;
            else if (!reference.OrganizationsSanitized.SanitizedString.IsNullOrWhiteSpace())
                sanitizedPersons = reference.OrganizationsSanitized.SanitizedString;
            // if there is no name => there is no search key
            else return "";

            return sanitizedPersons + "_" + reference.Year;
        }

        #endregion
    }
}
