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
		public static IList<IElement> FindWithPreviousAndNext(this IEnumerable<IElement> elementsToSearch, Func<IElement, bool> predicate)
		{
			if (elementsToSearch == null)
				return null;

			var elements = elementsToSearch as IList<IElement> ?? new List<IElement>(elementsToSearch);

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

		/// <summary>
		/// Whether <paramref name="element"/> stands between two literal elements in
		/// <paramref name="elements"/>; if so, they are returned as the pair before and after it.
		/// </summary>
		public static bool TryGetLiteralElementsBeforeAndAfter(IEnumerable<IElement> elements, IElement element, out Tuple<LiteralElement, LiteralElement> literalElementsBeforeAndAfter)
		{
			literalElementsBeforeAndAfter = null;
			if (elements == null || element == null)
				return false;

			var list = new List<IElement>(elements);
			var index = list.IndexOf(element);
			if (index <= 0 || index >= list.Count - 1)
				return false;

			if (!(list[index - 1] is LiteralElement before) || !(list[index + 1] is LiteralElement after))
				return false;

			literalElementsBeforeAndAfter = Tuple.Create(before, after);
			return true;
		}
	}
}
