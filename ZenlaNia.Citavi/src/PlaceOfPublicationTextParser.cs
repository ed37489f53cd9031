using System.Collections.Generic;

namespace ZenlaNia.Citavi
{
	public static class PlaceOfPublicationTextParser
	{
		#region Fields
		private static Dictionary<string, string> _usStates;
		private static Dictionary<string, string> _usStatesAbbreviations;
		private static Dictionary<string, string> _usStatesOldAbbreviations;
		#endregion

		/// <summary>
		/// Built lazily from a resource with one entry per line; only the keys matter, values stay
		/// null.
		/// </summary>
		private static Dictionary<string, string> USStates
		{
			get
			{
				if (_usStates is null)
				{
					var lines = Properties.Resources.USStates.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
					_usStates = new System.Collections.Generic.Dictionary<string, string>(lines.Length);
					foreach (var key in lines)
					{
						_usStates[key] = null;
					}
				}
				return _usStates;
			}
		}
		private static Dictionary<string, string> USStatesAbbreviations
		{
			get
			{
				if (_usStatesAbbreviations is null)
				{
					var lines = Properties.Resources.USStatesAbbreviations.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
					_usStatesAbbreviations = new System.Collections.Generic.Dictionary<string, string>(lines.Length);
					foreach (var key in lines)
					{
						_usStatesAbbreviations[key] = null;
					}
				}
				return _usStatesAbbreviations;
			}
		}
		private static Dictionary<string, string> USStatesOldAbbreviations
		{
			get
			{
				if (_usStatesOldAbbreviations is null)
				{
					var lines = Properties.Resources.USStatesOldAbbreviations.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
					_usStatesOldAbbreviations = new System.Collections.Generic.Dictionary<string, string>(lines.Length);
					foreach (var key in lines)
					{
						_usStatesOldAbbreviations[key] = null;
					}
				}
				return _usStatesOldAbbreviations;
			}
		}

		#region Methods
		/// <summary>
		/// A place of publication may be followed by a specification such as a US state or its abbreviation, e.g. &quot;Sudbury, Massachusetts&quot; or &quot;Sudbury, MA&quot;.
		/// To keep such a place together, the comma before the specification is kept, while all other commas are converted to semicolons.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string ConvertCommasToSemicolons(string text)
		{
			// Joins a place with the following part when that part looks like a qualifier.
			// Example: "Sudbury, MA, Boston" becomes "Sudbury, MA; Boston".
			var parts = new List<string>();
			var array = text.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < array.Length; i++)
			{
				var current = array[i].Trim();
				var next = i == array.Length - 1 ? string.Empty : array[i + 1].Trim();
				if (i != array.Length - 1 && IsPlaceOfPublicationSpecification(next))
				{
					parts.Add(current + ", " + next);
					// Skips the part just merged so it is not added again on its own.
					i++;
				}
				else
				{
					parts.Add(current);
				}
			}
			return string.Join("; ", parts.ToArray());
		}

		private static bool IsPlaceOfPublicationSpecification(string text)
		{
			// Lookups are case-sensitive because the dictionaries use the default comparer.
			return text.Length == 1 // Abbreviation "X"
				|| IsUSStateAbbreviation(text) // US state abbreviation like "MA" (Massachusetts)
				|| IsUSState(text) // US state name like  "Massachusetts"
				|| text.Length <= 4 && text.EndsWith(".", System.StringComparison.Ordinal); // Abbreviation "Xxx."
		}

		private static bool IsUSState(string text)
		{
			return USStates.ContainsKey(text);
		}

		private static bool IsUSStateAbbreviation(string text)
		{
			return USStatesAbbreviations.ContainsKey(text) || USStatesOldAbbreviations.ContainsKey(text);
		}
		#endregion
	}
}
