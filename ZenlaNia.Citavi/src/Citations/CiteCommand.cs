/*
 * Builds LaTeX citation text from the command text, such as a cite macro. Format wraps a BibTeX
 * key in braces and can add a bracketed page range. ToString picks an editor-specific resource
 * template, plain or as a footnote, and fills it with CommandText through String.Format.
 */
using ZenlaNia.Resources;
using System;

namespace ZenlaNia.Citavi.Citations
{
	public class CiteCommand : LaTeXCommand
    {
        #region Constructors
		public CiteCommand(String commandText)
			: base(commandText)
        {
        }
        #endregion

        #region Methods
		public String Format(String bibTeXKey)
		{
			// Delegates with an empty page range, so the result has no bracket part.
			return Format(bibTeXKey, String.Empty);
		}

		public String Format(String bibTeXKey, String pageRange)
		{
			// Null and empty ranges behave alike. Example: CommandText \cite, key smith2020 and
			// range 12-14 give \cite[12-14]{smith2020}, and with no range the result is
			// \cite{smith2020}.
			if (String.IsNullOrEmpty(pageRange))
				return CommandText + "{" + bibTeXKey + "}";
			else
				return CommandText + "[" + pageRange + "]{" + bibTeXKey + "}";
		}

		public override string ToString(bool asFootnote, string preferredLaTeXEditor)
		{
			// Editor names are matched exactly and case-sensitively. WinEdt, null and every
			// unlisted name all share the WinEdt templates. Each resource string is used as a
			// format string, with CommandText as its only argument.
			switch (preferredLaTeXEditor)
			{
				case "LEd":
					if (asFootnote)
						return String.Format(TeX.LEd_InsertPlaceholderAsFootnote, CommandText);
					else
						return String.Format(TeX.LEd_InsertPlaceholder, CommandText);

				case "TeXstudio":
					if (asFootnote)
						return String.Format(TeX.TeXstudio_InsertPlaceholderAsFootnote, CommandText);
					else
						return String.Format(TeX.TeXstudio_InsertPlaceholder, CommandText);

				case "Texmaker":
					if (asFootnote)
						return String.Format(TeX.TeXMaker_InsertPlaceholderAsFootnote, CommandText);
					else
						return String.Format(TeX.TeXMaker_InsertPlaceholder, CommandText);

				case "TeXnicCenter":
					if (asFootnote)
						return String.Format(TeX.TeXnicCenter_InsertPlaceholderAsFootnote, CommandText);
					else
						return String.Format(TeX.TeXnicCenter_InsertPlaceholder, CommandText);

				case "TeXworks":
					if (asFootnote)
						return String.Format(TeX.TeXworks_InsertPlaceholderAsFootnote, CommandText);
					else
						return String.Format(TeX.TeXworks_InsertPlaceholder, CommandText);

				case "WinShell":
					if (asFootnote)
						return String.Format(TeX.WinShell_InsertPlaceholderAsFootnote, CommandText);
					else
						return String.Format(TeX.WinShell_InsertPlaceholder, CommandText);

				case "LyX":
					if (asFootnote)
						return String.Format(TeX.LyX_InsertPlaceholderAsFootnote, CommandText);
					else
						return String.Format(TeX.LyX_InsertPlaceholder, CommandText);

				case "WinEdt":
				default:
					if (asFootnote)
						return String.Format(TeX.WinEdt_InsertPlaceholderAsFootnote, CommandText);
					else
						return String.Format(TeX.WinEdt_InsertPlaceholder, CommandText);
			}
		}

		#endregion
	}
}
