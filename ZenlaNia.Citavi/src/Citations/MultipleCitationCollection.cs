/*
 * Holds the multi-citation groups for a citation manager in a list that outside code can only
 * read. Code in the same assembly appends through Add and AddRange, which write into the wrapped
 * list in the order given.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZenlaNia.Citavi.Citations
{
	public class MultipleCitationCollection : ReadOnlyCollection<MultipleCitation>
	{
		#region Constructors

		internal MultipleCitationCollection(CitationManager citationManager) : base(new List<MultipleCitation>())
		{
		}

		#endregion

		#region Public Methods

		internal MultipleCitation Add(MultipleCitation multipleCitation)
		{
			Items.Add(multipleCitation);
			return multipleCitation;
		}

		internal void AddRange(IEnumerable<MultipleCitation> multipleCitations)
		{
			foreach (MultipleCitation multipleCitation in multipleCitations)
			{
				Items.Add(multipleCitation);
			}
		}

		#endregion
	}
}
