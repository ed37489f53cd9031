/*
 * Names the tabs of the citation style settings dialog, from help text and classification to
 * replacements and technical information, with one member per tab.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using ZenlaNia.Citavi.Citations;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.WordProcessing;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using ZenlaNia.Drawing;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Members take the implicit values 0 to 7 in declaration order. For example, Bibliography is 2
	/// and TechnicalInformation is 7, so inserting a member shifts every later value.
	/// </summary>
	public enum CitationStyleSettingsDialogTab
	{
		HelpText,
		Classification,
		Bibliography,
		AmbiguousReferences,
		MultipleReferences,
		QuotationAffixes,
		Replacements,
		TechnicalInformation
	}
}
