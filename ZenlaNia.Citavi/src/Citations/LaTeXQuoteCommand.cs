/*
 * Renders quotations as LaTeX environments named by the command text, or as a figure environment.
 * It also puts the command into editor-specific knowledge-item templates. Format builds the begin
 * tag, the body, an optional cite and the end tag in a StringBuilder. ToString picks a resource
 * template by editor name and fills it with CommandText.
 */
using ZenlaNia.Resources;
using System;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	public class LaTeXQuoteCommand : LaTeXCommand
    {
        #region Constructors
		public LaTeXQuoteCommand(String commandText)
			: base(commandText)
        {
        }
        #endregion

        #region Methods

		internal String Format(String quotationText, String citeCommand, String laTeXNewlineCommand, Boolean isFigure = false)
		{
			var text = new StringBuilder();

			// isFigure replaces the configured environment name in both the begin and the end tag,
			// so the two tags always match.
			var latexCommand = isFigure ? "figure" : this.CommandText;

			// With no cite command the body is closed at once. Otherwise the cite follows the body
			// after a tilde, LaTeX's non-breaking space. Example: environment quote, body Text and
			// cite \cite{k} give \begin{quote}Text~\cite{k}\end{quote}. No line breaks are added
			// between the parts.
			if (String.IsNullOrEmpty(citeCommand))
			{
				text.Append(@"\begin{");
				text.Append(latexCommand);
				text.Append(@"}");
				text.Append(quotationText);
				text.Append(@"\end{");
				text.Append(latexCommand);
				text.Append(@"}");
			}
			else
			{
				text.Append(@"\begin{");
				text.Append(latexCommand);
				text.Append(@"}");
				text.Append(quotationText);
				text.Append(@"~" + citeCommand);
				text.Append(@"\end{");
				text.Append(latexCommand);
				text.Append(@"}");
			}

			return text.ToString();
		}

		public override string ToString(bool asFootnote, string preferredLaTeXEditor)
		{
			// Names are compared exactly and case-sensitively, so only these spellings select
			// their templates. WinEdt, null and any other value use the WinEdt templates.
			switch (preferredLaTeXEditor)
			{
				case "LED":
					if (asFootnote)
						return String.Format(TeX.LEd_InsertKnowledgeItemAsFootnote, this.CommandText);
					else
						return String.Format(TeX.LEd_InsertKnowledgeItem, this.CommandText);

				case "Texmaker":
					if (asFootnote)
						return String.Format(TeX.TeXMaker_InsertKnowledgeItemAsFootnote, this.CommandText);
					else
						return String.Format(TeX.TeXMaker_InsertKnowledgeItem, this.CommandText);

				case "TeXstudio":
					if (asFootnote)
						return String.Format(TeX.TeXstudio_InsertKnowledgeItemAsFootnote, this.CommandText);
					else
						return String.Format(TeX.TeXstudio_InsertKnowledgeItem, this.CommandText);

				case "TeXnicCenter":
					if (asFootnote)
						return String.Format(TeX.TeXnicCenter_InsertKnowledgeItemAsFootnote, this.CommandText);
					else
						return String.Format(TeX.TeXnicCenter_InsertKnowledgeItem, this.CommandText);

				case "WinShell":
					if (asFootnote)
						return String.Format(TeX.WinShell_InsertKnowledgeItemAsFootnote, this.CommandText);
					else
						return String.Format(TeX.WinShell_InsertKnowledgeItem, this.CommandText);

				case "LyX":
					if (asFootnote)
						return String.Format(TeX.LyX_InsertKnowledgeItemAsFootnote, this.CommandText);
					else
						return String.Format(TeX.LyX_InsertKnowledgeItem, this.CommandText);

				case "TeXworks":
					if (asFootnote)
						return String.Format(TeX.TeXworks_InsertKnowledgeItemAsFootnote, this.CommandText);
					else
						return String.Format(TeX.TeXworks_InsertKnowledgeItem, this.CommandText);

				case "WinEdt":
				default:
					if (asFootnote)
						return String.Format(TeX.WinEdt_InsertKnowledgeItemAsFootnote, this.CommandText);
					else
						return String.Format(TeX.WinEdt_InsertKnowledgeItem, this.CommandText);

			}
		}
		#endregion
	}
}
