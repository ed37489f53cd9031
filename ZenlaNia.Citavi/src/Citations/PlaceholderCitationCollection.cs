/*
 * Keeps a citation manager's placeholder citations in insertion order and accepts only in-text and
 * footnote citations that the manager already holds, stamping each with its position. Callers can
 * look up the citation that belongs to a placeholder entry.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace ZenlaNia.Citavi.Citations
{
	public class PlaceholderCitationCollection : CitationCollection<PlaceholderCitation>
	{
		#region Constructors

		internal PlaceholderCitationCollection(CitationManager citationManager) : base(new List<PlaceholderCitation>(), citationManager)
		{
			InnerList = (List<PlaceholderCitation>)Items;
		}

		#endregion

		#region Public Properties

		internal List<PlaceholderCitation> InnerList { get; private set; }

		#endregion

		#region Public Methods

		internal PlaceholderCitation Add(PlaceholderCitation placeholderCitation)
		{
			if (placeholderCitation == null)
			{
				throw new ArgumentNullException();
			}

			// A citation is stored only if the manager's own in-text or footnote collection holds
			// it, matched with ==. OriginalIndex records its slot at the time of adding, so the
			// first stored citation gets 0 and the next 1. Adding the same citation twice stores
			// it twice. Any other citation is not stored and the caller gets null, not an
			// exception.
			if (placeholderCitation is InTextCitation inTextCitation && CitationManager.InTextCitations.Any(item => item == inTextCitation))
			{
				Items.Add(placeholderCitation);
				placeholderCitation.OriginalIndex = Items.Count - 1;
				return placeholderCitation;
			}

			if (placeholderCitation is FootnoteCitation footnoteCitation && CitationManager.FootnoteCitations.Any(item => item == footnoteCitation))
			{
				Items.Add(placeholderCitation);
				placeholderCitation.OriginalIndex = Items.Count - 1;
				return placeholderCitation;
			}



			return null;
		}

		/// <summary>
		/// Scans in stored order; the first citation whose Entry is == to the given entry wins, and
		/// a miss sets the out value to null.
		/// </summary>
		public bool TryGetCitation(PlaceholderEntry entry, out PlaceholderCitation placeholderCitation)
		{
			foreach (var item in this)
			{
				if (item.Entry == entry)
				{
					placeholderCitation = item;
					return true;
				}
			}
			placeholderCitation = null;
			return false;
		}

		#endregion
	}
}
