/*
 * Sets up the citation style settings dialog. The constructor stores the style and the requested
 * starting tab, and OnLoad applies colors, tab-switching shortcuts and the icon, then runs
 * Initialize and selects the starting tab. If the requested tab is hidden, it falls back to
 * HelpText. Properties expose the style and replacement proxies, map the active tab key back to
 * the enum, look up tabs by key, and pick a German or English UI culture.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	public partial class CitationStyleSettingsDialog : FormBase
	{
		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			//Colors
			citationClassTextReferencesNavigationButton.CheckedAppearance.BackColor = KnownColors.DarkDarkBlue;
			citationClassNumberReferencesNavigationButton.CheckedAppearance.BackColor = KnownColors.DarkDarkBlue;
			// Keys flags are combined and cast to Shortcut so that Ctrl+Tab and Ctrl+Shift+Tab
			// drive the tab-cycling tools.
			toolbarsManager.Tools["SelectNextTab"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Tab);
			toolbarsManager.Tools["SelectPreviousTab"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Tab);
			navigationInnerLinePanel.BackColor = KnownColors.DarkDarkBlue;
			titleSeparationLine.BackColor = KnownColors.DarkDarkBlue;
			concentrationAreaTree.Nodes.Override.Sort = Infragistics.Win.UltraWinTree.SortType.None;
			Icon = Properties.Resources.CitaviProgramIcon;
			// The visibility check below reads tab state as it stands after Initialize has run.
			Initialize();
			// Tab keys equal the enum member names, so ToString finds the matching tab.
			if (!mainTabControl.Tabs[_initialTabPage.ToString()].Visible) _initialTabPage = CitationStyleSettingsDialogTab.HelpText;
			mainTabControl.SelectedTab = mainTabControl.Tabs[_initialTabPage.ToString()];
			base.OnLoad(e);
		}

		#endregion

		#region Constructors

		internal CitationStyleSettingsDialog(Form dialogOwner, CitationStyle citationStyle, CitationStyleSettingsDialogTab initialTabPage = CitationStyleSettingsDialogTab.HelpText) : base(dialogOwner)
		{
			// InitializeComponent builds mainTabControl and the other controls that OnLoad touches
			// later.
			InitializeComponent();
			_citationStyle = citationStyle;
			_initialTabPage = initialTabPage;
		}

		#endregion

		#region Properties

		public CitationStyleSettingsDialogTab ActiveTab
		{
			get
			{
				// A key that names no enum member returns HelpText instead of letting Enum.Parse
				// throw.
				if (Enum.IsDefined(typeof(CitationStyleSettingsDialogTab), mainTabControl.ActiveTab.Key))
				{
					return (CitationStyleSettingsDialogTab)Enum.Parse(typeof(CitationStyleSettingsDialogTab), mainTabControl.ActiveTab.Key);
				}
				else
				{
					return CitationStyleSettingsDialogTab.HelpText;
				}
			}
		}

		public CitationStyle CitationStyle
		{
			get
			{
				return _citationStyle;
			}
		}

		internal ReplacementProxyCollection ReplacementProxies
		{
			get
			{
				return _replacementProxies;
			}
		}

		/// <summary>
		/// These accessors depend on the key strings matching the keys of mainTabControl's tabs.
		/// </summary>
		UltraTab TabHelpText
		{
			get
			{
				return mainTabControl.Tabs["HelpText"];
			}
		}

		UltraTab TabClassification
		{
			get
			{
				return mainTabControl.Tabs["Classification"];
			}
		}

		UltraTab TabBibliography
		{
			get
			{
				return mainTabControl.Tabs["Bibliography"];
			}
		}

		UltraTab TabAmbiguousReferences
		{
			get
			{
				return mainTabControl.Tabs["AmbiguousReferences"];
			}
		}

		UltraTab TabMultipleReferences
		{
			get
			{
				return mainTabControl.Tabs["MultipleReferences"];
			}
		}

		UltraTab TabQuotationAffixes
		{
			get
			{
				return mainTabControl.Tabs["QuotationAffixes"];
			}
		}

		UltraTab TabReplacements
		{
			get
			{
				return mainTabControl.Tabs["Replacements"];
			}
		}

		UltraTab TabTechnicalInformation
		{
			get
			{
				return mainTabControl.Tabs["TechnicalInformation"];
			}
		}

		CultureInfo UICulture
		{
			get
			{
				// At design time, English is returned without reading Program.Engine.
				if (!Environment.DesignTime)
				{
					if (Program.Engine == null) return CultureInfo.GetCultureInfo("en");
					// Only a German UI language maps to "de". Any other language, such as French,
					// gets English.
					return string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase) ? CultureInfo.GetCultureInfo("de") : CultureInfo.GetCultureInfo("en");
				}
				else
				{
					return CultureInfo.GetCultureInfo("en");
				}
			}
		}
		#endregion
	}
}
