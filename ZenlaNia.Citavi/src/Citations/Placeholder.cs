/*
 * Defines the base for a citation placeholder in a document. Subclasses supply the placeholder's
 * entries, its position flags, footnote data and sorting. The base class adds a filter that keeps
 * only the entries to be printed. It reaches the citation manager through the owning publication.
 */
using System.Collections.Generic;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
	public abstract class Placeholder
	{
		#region Methods

		/// <summary>
		/// Builds a new collection on every call and keeps the order of GetEntries. Entries whose
		/// BibOnly reads true are skipped, and BibOnly reads false whenever NoBib is set. If every
		/// entry is bibliography-only, the result is an empty collection.
		/// </summary>
		public virtual PlaceholderEntryCollection GetPrintingEntries()
		{
			var collection = new PlaceholderEntryCollection(this);

			foreach (var entry in GetEntries())
			{
				if (entry.BibOnly) continue;
				collection.Add(entry);
			}
			return collection;
		}

		internal Placeholder()
		{
		}

		#endregion

		#region Abstract Methods

		internal abstract void Emit();

		public abstract IEnumerable<PlaceholderEntry> GetEntries();

		internal abstract bool NeedsCharacterCasingForFootnoteCitation(AutoFirstLetterCapitalization autoFirstLetterCapitalization);

		internal abstract bool NeedsCharacterCasingForInTextCitation();

		internal abstract void SortEntries(CitationStyle citationStyle);

		internal abstract void SortEntries(Comparer<PlaceholderEntry> comparer);

		#endregion

		#region Properties

		public abstract int FootnoteIndex { get; set; }

		public abstract string FootnoteReference { get; set; }

		public abstract bool IsEndOfFootnote { get; set; }

		public abstract bool IsInsideBrackets { get; }

		public abstract bool IsInsideParentheses { get; }

		public abstract bool IsInsideSlashes { get; }

		public abstract bool IsReady { get; }

		public abstract bool IsPartOfCaption { get; }

		public abstract int PageInPublication { get; set; }

		public abstract int ParagraphRangeStart { get; set; }

		public abstract Publication Publication { get; }

		public abstract StoryRangeType StoryRangeType { get; }

		/// <summary>
		/// Null while no publication is attached, so callers must handle a missing manager.
		/// </summary>
		public CitationManager CitationManager => Publication?.CitationManager;

		#endregion
	}
}
