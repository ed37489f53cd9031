using System.Text;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi
{
	public sealed partial class Reference
	{
		/// <summary>
		/// The placeholder for this reference as text, in the form raw-format documents are searched
		/// for (see <see cref="RawFileFormatPlaceholderEntry"/>), e.g. "{Smith 2010 #Smith2010: 45 /yearOnly}":
		/// short title, "#" and the citation key (or the id), the page range after ":" and the options after "/".
		/// </summary>
		public string GetPlaceholder(PlaceholderParameters parameters)
		{
			var text = new StringBuilder("{").Append(ShortTitle).Append(" #").Append(string.IsNullOrEmpty(CitationKey) ? Id.ToString() : CitationKey);
			if (!string.IsNullOrEmpty(parameters.PageRange.OriginalString)) text.Append(": ").Append(parameters.PageRange.OriginalString);
			if (parameters.RuleSetOverride != RuleSetOverride.None) text.Append(" /").Append(parameters.RuleSetOverride.ToString().ToLowerInvariant());
			if (parameters.PersonOnly) text.Append(" /personOnly");
			if (parameters.YearOnly) text.Append(" /yearOnly");
			if (parameters.NoPar) text.Append(" /noPar");
			if (parameters.NoBib) text.Append(" /noBib");
			if (parameters.BibOnly) text.Append(" /bibOnly");
			return text.Append("}").ToString();
		}
	}
}
