using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Lookups on the elements of a component part.
	/// </summary>
	public static class ElementCollectionUtility
	{
		/// <summary>
		/// The first element that matches <paramref name="predicate"/> together with its
		/// neighbours: a list of three, the element before (null at the start), the match and the
		/// element after (null at the end). Null when nothing matches.
		/// </summary>
		public static IList<IElement> FindWithPreviousAndNext(this ElementCollection elements, Func<IElement, bool> predicate)
		{
			if (elements == null)
				return null;

			for (int i = 0; i < elements.Count; i++)
			{
				if (!predicate(elements[i]))
					continue;

				return new List<IElement>
				{
					i > 0 ? elements[i - 1] : null,
					elements[i],
					i < elements.Count - 1 ? elements[i + 1] : null
				};
			}

			return null;
		}
	}
}
