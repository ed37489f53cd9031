using Xunit;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Tests.Engine
{
	public class LaTeXCommandCaptionTests
	{
		/// <summary>
		/// The publication assistant captions its insert tools with ToString(asFootnote, editor):
		/// the caption shows the LaTeX the command inserts.
		/// </summary>
		[Fact]
		public void InsertToolCaptionsShowTheLaTeXTheCommandInserts()
		{
			var cite = new CiteCommand(@"\cite");
			Assert.Equal(cite.Format("…"), cite.ToString(false, "WinEdt"));
			Assert.Equal(@"\footnote{" + cite.Format("…") + "}", cite.ToString(true, "TeXstudio"));
			Assert.Equal(@"\begin{quote}…\end{quote}", new LaTeXQuoteCommand("quote").ToString(false, "LyX"));
		}
	}
}
