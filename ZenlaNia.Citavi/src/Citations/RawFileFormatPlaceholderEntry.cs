using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// One cited reference of a <see cref="RawFileFormatPlaceholder"/>, read from text such as
	/// "Smith 2010 #12: 45 /yearonly": short title, "#" and the reference's number or key, page
	/// range after ":", and options after "/" (bibcit, textcit, footcit, personOnly, yearOnly,
	/// noPar, noBib, bibOnly).
	/// </summary>
	public class RawFileFormatPlaceholderEntry : PlaceholderEntry
	{
		#region Fields

		static readonly Regex _entryRegex = new Regex(@"^(?<title>[^#]*?)\s*(#(?<key>[^\s:/]*)\s*(:\s*(?<pages>[^/]*?))?)?\s*(?<options>(/\w+\s*)*)$", RegexOptions.Compiled);
		readonly string _key;
		readonly string _title;

		#endregion

		#region Constructors

		internal RawFileFormatPlaceholderEntry(RawFileFormatPlaceholder placeholder, string text, List<Reference> references)
		{
			RawFileFormatPlaceholder = placeholder;
			ReferenceMatches = new List<Reference>();
			Text = text.Trim();

			var match = _entryRegex.Match(Text);
			if (!match.Success)
			{
				_title = Text;
			}
			else
			{
				_title = match.Groups["title"].Value;
				_key = match.Groups["key"].Value;
				PageRange = match.Groups["pages"].Value;
				foreach (var option in match.Groups["options"].Value.Split(new[] { '/', ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					switch (option.ToLowerInvariant())
					{
						case "bibcit": RuleSetOverride = RuleSetOverride.Bibcit; break;
						case "textcit": RuleSetOverride = RuleSetOverride.Textcit; break;
						case "footcit": RuleSetOverride = RuleSetOverride.Footcit; break;
						case "persononly": PersonOnly = true; break;
						case "yearonly": YearOnly = true; break;
						case "nopar": NoPar = true; break;
						case "nobib": NoBib = true; break;
						case "bibonly": BibOnly = true; break;
					}
				}
			}

			RefreshReferenceMatches(references);
		}

		/// <summary>
		/// An entry the user assigned to a placeholder by choosing its reference.
		/// </summary>
		internal RawFileFormatPlaceholderEntry(RawFileFormatPlaceholder placeholder, Reference reference)
		{
			RawFileFormatPlaceholder = placeholder;
			ReferenceMatches = new List<Reference>();
			IsManuallyAssigned = true;
			Reference = reference;
			_title = reference.ShortTitle;
			BuildText();
		}

		#endregion

		#region Properties

		public override int Index => RawFileFormatPlaceholder.RawFileFormatEntries.IndexOf(this);

		public NumberingType NumberingType
		{
			get { return base.PageRange.NumberingType; }
			set { base.PageRange = base.PageRange.Update(value); }
		}

		public NumeralSystem NumeralSystem => base.PageRange.NumeralSystem;

		/// <summary>
		/// The page range as text; it keeps the numbering type.
		/// </summary>
		public new string PageRange
		{
			get { return base.PageRange.OriginalString ?? string.Empty; }
			set { base.PageRange = base.PageRange.Update(value); }
		}

		public override Placeholder Placeholder => RawFileFormatPlaceholder;

		public RawFileFormatPlaceholder RawFileFormatPlaceholder { get; private set; }

		/// <summary>
		/// The references the entry's number or short title fits.
		/// </summary>
		public List<Reference> ReferenceMatches { get; private set; }

		public string Text { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Writes the entry's text again from its reference (or the typed short title), page range
		/// and options.
		/// </summary>
		public void BuildText()
		{
			var text = new StringBuilder(Reference != null ? Reference.ShortTitle : _title);
			if (Reference == null && !string.IsNullOrEmpty(_key)) text.Append(" #").Append(_key);
			if (!string.IsNullOrEmpty(PageRange)) text.Append(": ").Append(PageRange);
			if (RuleSetOverride != RuleSetOverride.None) text.Append(" /").Append(RuleSetOverride.ToString().ToLowerInvariant());
			if (PersonOnly) text.Append(" /personOnly");
			if (YearOnly) text.Append(" /yearOnly");
			if (NoPar) text.Append(" /noPar");
			if (NoBib) text.Append(" /noBib");
			if (BibOnly) text.Append(" /bibOnly");
			Text = text.ToString();
		}

		/// <summary>
		/// Finds the references the entry fits: by the number or key after "#" (reference key,
		/// BibTeX key, or the start of the reference's id) unless the publication ignores it, else
		/// by short title. A single match becomes the entry's reference; a reference no longer
		/// among the given ones is dropped unless it was assigned by hand.
		/// </summary>
		internal void RefreshReferenceMatches(List<Reference> references)
		{
			ReferenceMatches.Clear();
			if (!string.IsNullOrEmpty(_key) && !((RawFileFormatPublication)RawFileFormatPlaceholder.Publication).IgnoreSequenceNumbers)
			{
				ReferenceMatches.AddRange(references.Where(reference =>
					string.Equals(reference.CitationKey, _key, StringComparison.OrdinalIgnoreCase) ||
					string.Equals(reference.BibTeXKey, _key, StringComparison.OrdinalIgnoreCase) ||
					_key.Length >= 8 && reference.Id.ToString().StartsWith(_key, StringComparison.OrdinalIgnoreCase)));
			}
			if (ReferenceMatches.Count == 0 && !string.IsNullOrWhiteSpace(_title))
			{
				var title = Regex.Replace(_title.Trim(), @"\s+", " ");
				ReferenceMatches.AddRange(references.Where(reference => string.Equals(Regex.Replace(reference.ShortTitle.Trim(), @"\s+", " "), title, StringComparison.CurrentCultureIgnoreCase)));
			}

			if (Reference != null && !IsManuallyAssigned && !references.Contains(Reference))
				Reference = null;
			if (Reference == null && ReferenceMatches.Count == 1)
				Reference = ReferenceMatches[0];

			BuildText();
		}

		#endregion
	}
}
