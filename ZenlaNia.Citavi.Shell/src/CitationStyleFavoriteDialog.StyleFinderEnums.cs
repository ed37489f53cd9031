/*
 * Declares private nested enums, each listing the choices for one citation-style feature, such as
 * author name format, title formatting, reference placement or footnote repetition. Every enum
 * begins with Indifferent, so that member has the value 0 and is what a default-initialized field
 * of that type holds.
 */
using ActiproSoftware.SyntaxEditor;
using Infragistics.Win;
using System.Web;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Dialogs;
using Aspose.Words.Lists;
using System.Runtime.Remoting;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Properties;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell;

public partial class CitationStyleFavoriteDialog : ProjectShellForm
{
	/// <summary>
	/// No member sets an explicit value, so values follow declaration order, from Indifferent at 0
	/// to Compact at 5.
	/// </summary>
	private enum StyleFinderFullReferenceAuthorsFirstNameFormat
	{
		Indifferent,
		Full,
		Abbreviated,
		AbbreviatedNoPeriod,
		AbbreviatedCompact,
		Compact
	}

	private enum StyleFinderFullReferenceAuthorsLastNameFontStyle
	{
		Indifferent,
		Neutral,
		Bold,
		Italics,
		SmallCaps
	}

	private enum StyleFinderFullReferenceAuthorsNameOrder
	{
		Indifferent,
		LastNameOnly,
		LastNameFirstName,
		FirstNameLastName
	}

	private enum StyleFinderFullReferenceAuthorsSeparator
	{
		Indifferent,
		Comma,
		Semicolon,
		Slash,
		Other
	}

	private enum StyleFinderFullReferenceBookTitleFormat
	{
		Indifferent,
		Neutral,
		NeutralInQuotationMarks,
		Italics,
		ItalicsInQuotationMarks
	}

	private enum StyleFinderFullReferenceBookUsesEdition
	{
		Indifferent,
		Yes,
		/// <summary>
		/// YesAsSuperscript is its own member, value 2, not a flag combined with Yes; no Flags
		/// attribute is declared, so one choice is meant per value.
		/// </summary>
		YesAsSuperscript,
		No
	}

	/// <summary>
	/// Only two concrete answers follow Indifferent, giving the values 0, 1 and 2.
	/// </summary>
	private enum StyleFinderFullReferenceBookUsesPublisher
	{
		Indifferent,
		Yes,
		No
	}

	private enum StyleFinderFullReferenceJournalArticleJournalNameFormat
	{
		Indifferent,
		FullName,
		FullNameItalics,
		AbbreviatedName,
		AbbreviatedNameItalics
	}

	private enum StyleFinderFullReferenceJournalArticleTitleFormat
	{
		Indifferent,
		Neutral,
		NeutralInQuotationMarks,
		Italics,
		ItalicsInQuotationMarks
	}

	private enum StyleFinderOrderOfReferenceNumbers
	{
		Indifferent,
		OrderOfCitation,
		OrderOfBibliography
	}

	private enum StyleFinderPlaceOfReferences
	{
		Indifferent,
		InTextAndBibliography,
		InFootnotesAndBibliography,
		OnlyInFootnotes
	}

	private enum StyleFinderRepeatingConsecutiveFootnoteCitation
	{
		Indifferent,
		Full,
		Short,
		Ibidem
	}

	private enum StyleFinderRepeatingNonConsecutiveFootnoteCitation
	{
		Indifferent,
		Full,
		Short,
		FirstFootnoteIndex
	}

	/// <summary>
	/// The three concrete kinds follow Indifferent and take the values 1 to 3.
	/// </summary>
	private enum StyleFinderShortReferenceType
	{
		Indifferent,
		AuthorYear,
		ReferenceNumbers,
		CitationKey
	}
}
