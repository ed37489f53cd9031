/*
 * Models a citation style's find/replace pairs as editable objects and knows the eight built-in
 * pairs by their exact texts. ReplacementProxyCollection.Parse splits the style's pipe-separated
 * Replacements text into proxies. The collection then finds, counts and removes built-in pairs by
 * comparing each proxy's two texts ordinally with the BuiltInTexts table. A pair counts as
 * built-in only by its content, so a user's pair with the same two texts is treated as that
 * built-in one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	/// <summary>
	/// One find/replacement pair of a citation style's Replacements, as the style editor's
	/// replacement dialogs show and edit it. "~" as replacement text stands for the empty string.
	/// </summary>
	internal class ReplacementProxy
	{
		#region BuiltInReplacement

		internal enum BuiltInReplacement
		{
			EllipsisDotByEllipsis,
			ThreeDotsByEllipsis,
			ManyDotsByDot,
			ManySpacesBySpace,
			EmptyParentheses,
			EmptyBrackets,
			ExclamationMarkDotByExclamationMark,
			QuestionMarkDotByQuestionMark
		}

		/// <summary>
		/// Item1 is the find text and Item2 the replacement. Every enum value has an entry, so the
		/// lookups in the constructor and in Is always find one. Two entries replace an empty pair
		/// with a single space.
		/// </summary>
		static readonly Dictionary<BuiltInReplacement, Tuple<string, string>> BuiltInTexts = new Dictionary<BuiltInReplacement, Tuple<string, string>>
		{
			{ BuiltInReplacement.EllipsisDotByEllipsis, Tuple.Create("\u2026.", "\u2026") },
			{ BuiltInReplacement.ThreeDotsByEllipsis, Tuple.Create("...", "\u2026") },
			{ BuiltInReplacement.ManyDotsByDot, Tuple.Create("..", ".") },
			{ BuiltInReplacement.ManySpacesBySpace, Tuple.Create("  ", " ") },
			{ BuiltInReplacement.EmptyParentheses, Tuple.Create("()", " ") },
			{ BuiltInReplacement.EmptyBrackets, Tuple.Create("[]", " ") },
			{ BuiltInReplacement.ExclamationMarkDotByExclamationMark, Tuple.Create("!.", "!") },
			{ BuiltInReplacement.QuestionMarkDotByQuestionMark, Tuple.Create("?.", "?") }
		};

		#endregion

		#region Fields

		/// <summary>
		/// Used only to render the texts readable; it plays no part in comparisons.
		/// </summary>
		readonly CultureInfo _culture;

		#endregion

		#region Constructors

		internal ReplacementProxy(string findText, string replacementText, CultureInfo culture)
		{
			FindText = findText;
			ReplacementText = replacementText;
			_culture = culture;
		}

		/// <summary>
		/// Takes the table's texts as its start values. If the properties are edited later, Is no
		/// longer matches that built-in pair.
		/// </summary>
		internal ReplacementProxy(BuiltInReplacement builtInReplacement, CultureInfo culture)
			: this(BuiltInTexts[builtInReplacement].Item1, BuiltInTexts[builtInReplacement].Item2, culture)
		{
		}

		#endregion

		#region Properties

		public string FindText { get; set; }

		public string FindTextReadable => FindText.MakeReadable(_culture);

		public string ReplacementText { get; set; }

		public string ReplacementTextReadable => ReplacementText.MakeReadable(_culture);

		/// <summary>
		/// True if both texts equal one of the table's entries, for example find "..." with
		/// replacement "…" (ThreeDotsByEllipsis).
		/// </summary>
		public bool IsBuiltInReplacement => BuiltInTexts.Keys.Any(Is);

		#endregion

		#region Methods

		internal bool Is(BuiltInReplacement builtInReplacement) => Equals(BuiltInTexts[builtInReplacement].Item1, BuiltInTexts[builtInReplacement].Item2);

		/// <summary>
		/// Ordinal, case-sensitive comparison of both texts; a null text matches only null.
		/// </summary>
		internal bool Equals(string findText, string replacementText) => string.Equals(FindText, findText, StringComparison.Ordinal) && string.Equals(ReplacementText, replacementText, StringComparison.Ordinal);

		#endregion
	}

	/// <summary>
	/// The replacement pairs of a citation style, bound to the replacements grid.
	/// </summary>
	internal class ReplacementProxyCollection : BindingList<ReplacementProxy>
	{
		#region Methods

		/// <summary>
		/// The pairs of a style's Replacements text ("find|replacement|find|replacement…"); an
		/// unpaired last item is dropped.
		/// </summary>
		internal static ReplacementProxyCollection Parse(string replacements, CultureInfo culture)
		{
			var proxies = new ReplacementProxyCollection();
			// Null input is treated as empty, which splits into a single item and yields no pair.
			// Example: "a|b|c" gives three items, so i=0 adds (a, b), then 2+1<3 fails and "c" is
			// dropped.
			var items = (replacements ?? string.Empty).Split('|');
			for (var i = 0; i + 1 < items.Length; i += 2)
			{
				proxies.Add(new ReplacementProxy(items[i], items[i + 1], culture));
			}
			return proxies;
		}

		internal void AddRange(IEnumerable<ReplacementProxy> proxies)
		{
			// ToList takes a snapshot first, so passing this collection itself, or a query over
			// it, does not change the sequence while it is being read.
			foreach (var proxy in proxies.ToList()) Add(proxy);
		}

		internal ReplacementProxy Find(ReplacementProxy.BuiltInReplacement builtInReplacement) => this.FirstOrDefault(proxy => proxy.Is(builtInReplacement));

		/// <summary>
		/// Matches by content, not by reference, so any proxy with the same two texts is found.
		/// </summary>
		internal ReplacementProxy FindEqualProxy(ReplacementProxy proxy) => this.FirstOrDefault(item => item.Equals(proxy.FindText, proxy.ReplacementText));

		internal int GetNumberOfUnknownProxies() => this.Count(proxy => !proxy.IsBuiltInReplacement);

		/// <summary>
		/// Lets outside code raise ListChanged. The proxies send no change notices of their own, so
		/// edits to their properties are not reported any other way.
		/// </summary>
		public new void OnListChanged(ListChangedEventArgs e) => base.OnListChanged(e);

		internal void Remove(ReplacementProxy.BuiltInReplacement builtInReplacement)
		{
			var proxy = Find(builtInReplacement);
			// Loops until Find returns null, so every copy of the pair is removed, not only the
			// first.
			while (proxy != null)
			{
				Remove(proxy);
				proxy = Find(builtInReplacement);
			}
		}

		#endregion
	}
}
