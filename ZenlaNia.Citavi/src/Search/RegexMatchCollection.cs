using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.Search
{

	/// <summary>
	/// Read-only view for callers; code inside this assembly adds matches through InnerItems.
	/// </summary>
	public class RegexMatchCollection : ReadOnlyCollection<Match>
	{
		#region Construction

		internal RegexMatchCollection()
			: base(new List<Match>())
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// The cast holds because the constructor always wraps a List&lt;Match&gt;.
		/// </summary>
		internal List<Match> InnerItems => (List<Match>)Items;

		#endregion

		#region Methods
		/// <summary>
		/// Prüft, ob eine Übereinstimmen an dieser Position exisitert
		/// </summary>
		/// <param name="index"></param>
		/// <param name="length"></param>
		/// <returns>True: Wenn eine Überenstimmung bekannt ist, die identisch ist.</returns>
		public bool ContainsMatchAtPosition(int index, int length)
		{
			// Compares position and length only, not the matched text.
			return this.Any(regexMatch => regexMatch.Index == index && regexMatch.Length == length);
		}

		#endregion
	}
}
