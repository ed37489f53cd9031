/*
 * Decides whether two references are duplicates: 0 means duplicate, and any other value means they
 * are not, so callers should only test for 0. Each Reference is reduced to a
 * ReferenceDuplicateInfo of normalized identifiers and strings. These are cached per Reference so
 * repeated comparisons reuse them; the constructor can prefill the cache, and GetDuplicatesInCache
 * scans it. The comparison tests identifiers first, then people, title and subtitle similarity
 * against the static Tolerance, and finally other fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ReferenceDuplicateComparer : IComparer<Reference>
	{
		private Dictionary<Reference, ReferenceDuplicateInfo> _duplicateInfoCache;
		/// <summary>
		/// Static, so setting Tolerance changes it for every comparer. A Levenshtein result below
		/// it means the strings are not treated as duplicates.
		/// </summary>
		private static double _tolerance = 0.95; // Levenshtein distance tolerance. Percentage between 0 and 1, where 1 means 100%= identical strings.

		/// <summary>
		/// Builds the info for every given reference up front; the same Reference appearing twice
		/// in the list makes Dictionary.Add throw.
		/// </summary>
		public ReferenceDuplicateComparer(IList<Reference> chacheReferences = null)
		{
			if (chacheReferences == null || !chacheReferences.Any())
				_duplicateInfoCache = new Dictionary<Reference, ReferenceDuplicateInfo>();
			else
			{
				_duplicateInfoCache = new Dictionary<Reference, ReferenceDuplicateInfo>(chacheReferences.Count);
				foreach (var reference in chacheReferences)
				{
					var duplicateInfo = new ReferenceDuplicateInfo(reference);
					_duplicateInfoCache.Add(reference, duplicateInfo);
				}
			}
		}

		public static double Tolerance
		{
			get { return _tolerance; }
			set { _tolerance = value; }
		}

		public int Compare(Reference x, Reference y)
		{
			return Compare(x, y, true);
		}

		/// <summary>
		/// Compare two references
		/// </summary>
		/// <param name="x">First reference</param>
		/// <param name="y">Second reference</param>
		/// <param name="addToCache">Should the reference itself also be added to the cache?</param>
		/// <returns></returns>
		public int Compare(Reference x, Reference y, bool addToCache = true)
		{
			// A null x returns -1 even when y is also null, so nulls are never reported as
			// duplicates.
			if (x == null) return -1;
			if (y == null) return 1;

			try
			{
				ReferenceDuplicateInfo xDuplicateInfo;
				// A cached info reflects the reference's fields at the time it was cached. With
				// addToCache false, a new info is built for each call and then discarded.
				if (!_duplicateInfoCache.TryGetValue(x, out xDuplicateInfo))
				{

					xDuplicateInfo = new ReferenceDuplicateInfo(x);
					if (addToCache)
						_duplicateInfoCache.Add(x, xDuplicateInfo);
				}


				ReferenceDuplicateInfo yDuplicateInfo;
				if (!_duplicateInfoCache.TryGetValue(y, out yDuplicateInfo))
				{
					yDuplicateInfo = new ReferenceDuplicateInfo(y);
					if (addToCache)
						_duplicateInfoCache.Add(y, yDuplicateInfo);

				}

				return Compare(xDuplicateInfo, yDuplicateInfo);
			}
			catch (Exception ex)
			{
				// The exception is logged as a warning and not rethrown.
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
			// Any exception counts as not a duplicate (1) after it is logged.
			return 1;
		}

		private int Compare(ReferenceDuplicateInfo x, ReferenceDuplicateInfo y)
		{
			// 1st Priority: Identifiers (DOI, PubMedId, PmcId, ArxivId, ISBN, ISSN, PatentNumber, Edition, Year)
			if (!string.IsNullOrEmpty(x.Doi) && !string.IsNullOrEmpty(y.Doi))
			{
				if (x.Doi.Equals(y.Doi, StringComparison.Ordinal))
					return 0;
				return 1;
			}

			if (!string.IsNullOrEmpty(x.PubMedId) && !string.IsNullOrEmpty(y.PubMedId))
			{
				if (x.PubMedId.Equals(y.PubMedId, StringComparison.Ordinal))
					return 0;
				return 1;
			}

			if (!string.IsNullOrEmpty(x.PmcId) && !string.IsNullOrEmpty(y.PmcId))
			{
				if (x.PmcId.Equals(y.PmcId, StringComparison.Ordinal))
					return 0;
				return 1;
			}

			if (!string.IsNullOrEmpty(x.ArxivId) && !string.IsNullOrEmpty(y.ArxivId))
			{
				if (x.ArxivId.Equals(y.ArxivId, StringComparison.Ordinal))
					return 0;
				return 1;
			}

			// Only x's ISBN opens this block: if y lacks one, the result is 1; if only y has one,
			// the block is skipped. Equals and CompareTo here are those of the Isbn type.
			if (!string.IsNullOrEmpty(x.Isbn))
			{
				if (string.IsNullOrEmpty(y.Isbn))
					return 1;
				if (!string.IsNullOrEmpty(x.Isbn) && x.Isbn.Equals(y.Isbn))
					return 0;
				if (!string.IsNullOrEmpty(x.Isbn) && !string.IsNullOrEmpty(y.Isbn))
					return x.Isbn.CompareTo(y.Isbn);
			}

			// ISSN, patent number, edition and year only rule out a match when both values are
			// present and differ; equal or missing values fall through to the later checks.
			if (!string.IsNullOrEmpty(x.Issn) && !string.IsNullOrEmpty(y.Issn) &&
				!x.Issn.Equals(y.Issn, StringComparison.OrdinalIgnoreCase))
				return StringComparer.OrdinalIgnoreCase.Compare(x.Issn, y.Issn);

			if (!string.IsNullOrEmpty(x.PatentNumber) && !string.IsNullOrEmpty(y.PatentNumber) &&
				!x.PatentNumber.Equals(y.PatentNumber, StringComparison.OrdinalIgnoreCase))
				return 1;

			if (!string.IsNullOrEmpty(x.Edition) && !string.IsNullOrEmpty(y.Edition) &&
				!x.Edition.Equals(y.Edition, StringComparison.OrdinalIgnoreCase))
				return 1;

			if (!string.IsNullOrEmpty(x.Year) && !string.IsNullOrEmpty(y.Year) &&
				!x.Year.Equals(y.Year, StringComparison.OrdinalIgnoreCase))
				return 1;


			// 2nd Priority: Match people names, levenshtein distance
			var xPersonLevenshteinString = x.PersonLevenshteinString;
			var yPersonLevenshteinString = y.PersonLevenshteinString;
			var peopleEmptyOrEqual = true;

			// Runs when either people string is non-empty. A length gap of 20% or more rejects the
			// pair before any distance is computed. Example: lengths 8 and 10 give 1 − 0.8 = 0.2,
			// so the result is 1; an empty string against a non-empty one gives 1 − 0 = 1.
			if (!string.IsNullOrEmpty(xPersonLevenshteinString) || !string.IsNullOrEmpty(yPersonLevenshteinString))
			{
				var minLength = Math.Min(xPersonLevenshteinString.Length, yPersonLevenshteinString.Length);
				var maxLength = Math.Max(xPersonLevenshteinString.Length, yPersonLevenshteinString.Length);

				if (1 - (minLength / (double)maxLength) >= 0.2)
					return 1;

				var personDistance = StringUtility.GetLevenshteinDistance(xPersonLevenshteinString, yPersonLevenshteinString);

				if (personDistance < Tolerance)
					return 1;

				// Despite its name, the flag turns false once the people or title comparison has
				// run and passed.
				peopleEmptyOrEqual = false;
			}

			// 3rd Priority: Match title, levenshtein distance
			var xTitleLevenshteinString = x.TitleLevenshteinString;
			var yTitleLevenshteinString = y.TitleLevenshteinString;

			if (!string.IsNullOrEmpty(xTitleLevenshteinString) || !string.IsNullOrEmpty(yTitleLevenshteinString))
			{
				var minLength = Math.Min(xTitleLevenshteinString.Length, yTitleLevenshteinString.Length);
				var maxLength = Math.Max(xTitleLevenshteinString.Length, yTitleLevenshteinString.Length);

				if (1 - (minLength / (double)maxLength) >= 0.2)
					return 1;

				var titleDistance = StringUtility.GetLevenshteinDistance(xTitleLevenshteinString, yTitleLevenshteinString);


				if (titleDistance < Tolerance)
					return 1;

				peopleEmptyOrEqual = false;
			}

			// 4th Priority: Match subtitle, levenshtein distance
			var xSubtitleLevenshteinString = x.SubtitleLevenshteinString;
			var ySubtitleLevenshteinString = y.SubtitleLevenshteinString;

			if (!string.IsNullOrEmpty(xSubtitleLevenshteinString) || !string.IsNullOrEmpty(ySubtitleLevenshteinString))
			{
				var minLength = Math.Min(xSubtitleLevenshteinString.Length, ySubtitleLevenshteinString.Length);
				var maxLength = Math.Max(xSubtitleLevenshteinString.Length, ySubtitleLevenshteinString.Length);

				if (1 - (minLength / (double)maxLength) >= 0.2)
					return 1;

				var subtitleDistance = StringUtility.GetLevenshteinDistance(xSubtitleLevenshteinString, ySubtitleLevenshteinString);


				if (subtitleDistance < Tolerance)
					return 1;
			}

			// 5th Priority: Last resort: other fields
			if (peopleEmptyOrEqual)
				return x.OtherFieldsString.CompareTo(y.OtherFieldsString);

			// Reached when people or title strings were compared and passed. When both were empty
			// on both sides, the culture-sensitive CompareTo of OtherFieldsString decides instead.
			return 0;
		}

		/// <summary>
		/// Search the internal cache for duplicates of the given reference.
		/// </summary>
		/// <param name="reference">Reference for which duplicates should be found</param>
		/// <param name="addToCache">Should the reference itself also be added to the cache?</param>
		/// <returns></returns>
		public List<Reference> GetDuplicatesInCache(Reference reference, bool addToCache = true)
		{
			// A fresh info is built even if the reference is already cached. Every cached entry is
			// compared with the cached info as x.
			var referenceToCompareDuplicateInfo = new ReferenceDuplicateInfo(reference);
			var duplicates = new List<Reference>();
			foreach (var cachedReferenceWithDuplicateInfoKeyValuePair in _duplicateInfoCache)
			{
				if (Compare(cachedReferenceWithDuplicateInfoKeyValuePair.Value, referenceToCompareDuplicateInfo) == 0)
				{
					duplicates.Add(cachedReferenceWithDuplicateInfoKeyValuePair.Key);
				}
			}

			// The indexer overwrites an existing entry. Adding happens only after the loop,
			// because adding a key while the dictionary is being enumerated throws.
			if (addToCache)
				_duplicateInfoCache[reference] = referenceToCompareDuplicateInfo;

			return duplicates;
		}
	}
}
