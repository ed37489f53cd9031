/*
 * Options dialog form that, when loaded, copies the current application and engine settings into
 * its editors, check boxes and lists, and picks the tab page to show first. Either constructor
 * builds the controls. The first also records the requested page and project and shows the options
 * help; the second keeps a cleaned control name and leaves the page at General and the project
 * null. OnLoad fills the controls from Program.Settings and Program.Engine.Settings, applies admin
 * settings and feeds, then raises the base Load and clears the _initializing flag. ProcessCmdKey
 * and OnKeyDown route Ctrl+F12 and Ctrl+Shift+F12 to the help box's Info and Edit commands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Newtonsoft.Json;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure.Shared;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.WordAddIn;
using ZenlaNia.Controls;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Shell
{
	public partial class OptionsDialog : FormBase
	{
		#region Fields

		/// <summary>
		/// Page chosen in OnLoad. Only the first constructor overwrites it, so a dialog built with
		/// a control name always opens on General.
		/// </summary>
		private readonly OptionsDialogPage _initialPage = OptionsDialogPage.General;
		/// <summary>
		/// Credential identifiers collected for removal; starts empty for every dialog instance.
		/// </summary>
		private List<Guid> _credentialsToRemove = new List<Guid>();
		private ComboBoxHelperCollection _comboBoxHelpers;
		/// <summary>
		/// Set only by the second constructor, from the cleaned control name passed in; otherwise
		/// null.
		/// </summary>
		private string _initiallySelectedControlName;
		/// <summary>
		/// Stays true for the whole of OnLoad and is cleared as its last step, so code reading it
		/// can tell load-time assignments from user edits.
		/// </summary>
		private Boolean _initializing = true;
		/// <summary>
		/// Date and time format read from the engine settings in OnLoad, or "d" if reading it
		/// throws; starts empty until then.
		/// </summary>
		private string _lastDateTimeFormat = String.Empty;

		private Boolean _showBibTeXKeyMessageBox;
		private Boolean _showCitationKeyMessageBox;
		private Boolean showYouNeedToRestartCitaviAfterChangingTheUserDataFolderPathMessage = true;
		private OpenUrlInfo _openUrlInfo;

		/// <summary>
		/// Flag and list kept for the navigation check editors that switch the option pages.
		/// </summary>
		private bool _navigationChanging;
		private List<UltraCheckEditor> _navigationButtons;

		/// <summary>
		/// The control fields from here on are filled from settings by OnLoad and read by the key
		/// handlers, after the constructor has run InitializeComponent.
		/// </summary>
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button applyButton;
		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Controls.Label userNameLabel;
		private ZenlaNia.Controls.TextEditor userNameEditor;
		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private ZenlaNia.Controls.TextEditor dateTimeFormatEditor;
		private ZenlaNia.Controls.Label dateTimeFormatLabel;
		private ZenlaNia.Controls.TextEditor userDataFolderPathEditor;
		private ZenlaNia.Controls.Label userDataFolderPathLabel;
		private ZenlaNia.Controls.TabControl mainTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl formattingTabPageControl;
		private ZenlaNia.Controls.GroupBox pathGroupBox;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl openUrlTabPageControl;
		private ZenlaNia.Controls.TextEditor openUrlBaseUrlEditor;
		private ZenlaNia.Controls.Label baseUrlLabel;
		private ZenlaNia.Controls.CheckBox directImportCheckBox;
		private ZenlaNia.Controls.CheckBox downloadKeywordsCheckBox;
		private ZenlaNia.Controls.CheckBox downloadLocationsCheckBox;
		private Infragistics.Win.UltraWinEditors.UltraFontNameEditor defaultFontForRtfNameEditor;
		private ZenlaNia.Controls.NumericEditor defaultFontForRtfSizeEditor;
		private ZenlaNia.Controls.GroupBox defaultFontForRtfGroupBox;
		private ZenlaNia.Controls.Label defaultFontForRtfNameLabel;
		private ZenlaNia.Controls.Label defaultFontForRtfSizeLabel;
		private ZenlaNia.Controls.Button defaultFontButton;
		private ZenlaNia.Controls.GroupBox publicationAssistantGroupBox;
		private ZenlaNia.Controls.TextEditor publicationAssistantKnowledgeItemDoubleClickActionEditor;
		private ZenlaNia.Controls.Label publicationAssistantReferenceDoubleClickActionLabel;
		private ZenlaNia.Controls.Label publicationAssistantKnowledgeItemDoubleClickActionLabel;
		private ZenlaNia.Controls.TextEditor publicationAssitantReferenceDoubleClickActionEditor;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
		private ZenlaNia.Controls.GroupBox backupGroupBox;
		private ZenlaNia.Controls.TextEditor backupFolderPathEditor;
		private ZenlaNia.Controls.Label backupFolderPathLabel;
		private ZenlaNia.Controls.Label numberOfBackupGenerationsLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
		private ZenlaNia.Controls.GroupBox onlineResearchAndImportGroupBox;
		private ZenlaNia.Controls.NumericEditor numberOfBackupGenerationsEditor;
		private ZenlaNia.Controls.CheckBox embedImagesInRtfCheckBox;
		private ZenlaNia.Controls.CheckBox citationKeyCheckBox;
		private ZenlaNia.Controls.TextEditor laTeXQuoteCommandTextEditor;
		private ZenlaNia.Controls.Label laTeXQuoteCommandLabel;
		private ZenlaNia.Controls.Label laTeXProjectFolderLabel;
		private ZenlaNia.Controls.TextEditor laTeXProjectFolderTextEditor;
		private ZenlaNia.Controls.TextEditor laTeXCiteTextEditor;
		private ZenlaNia.Controls.Label laTeXCiteLabel;
		private ZenlaNia.Controls.CheckBox openLastProjectDirectlyCheckBox;
		private ZenlaNia.Controls.Button clearHistoryButton;
		private ZenlaNia.Controls.CheckBox includeCoreStatementWhenInsertingKnowledgeItemCheckBox;
		private ZenlaNia.Controls.GroupBox copyOrExportQuotations;
		private ZenlaNia.Controls.CheckBox showFontNamesInFontCheckBox;
		private System.Windows.Forms.Timer showHelpTimer;
		private System.ComponentModel.IContainer components;
		private ZenlaNia.Controls.Button proxyConfigurationButton;
		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.TabControl transformerTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
		private ZenlaNia.Controls.CheckBox isbnDownloadLocationsCheckBox;
		private ZenlaNia.Controls.CheckBox isbnDownloadKeywordsCheckBox;
		private ZenlaNia.Controls.CheckBox autoDownloadCoverFromLehmannCheckBox;
		private ZenlaNia.Citavi.Shell.Controls.DataExchange.TransformerListControl isbnTransformerListControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl7;
		private ZenlaNia.Citavi.Shell.Controls.DataExchange.TransformerListControl locationTransformerListControl;
		private ZenlaNia.Controls.Button laTeXProjectFolderBrowseButton;
		private ZenlaNia.Controls.Button userDataFolderPathBrowseButton;
		private ZenlaNia.Controls.Button backupFolderPathBrowseButton;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _OptionsDialog_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _OptionsDialog_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _OptionsDialog_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _OptionsDialog_Toolbars_Dock_Area_Bottom;
		private ZenlaNia.Controls.CheckBox laTeXEncodingForKnowledgeItemsCheckBox;
		private ZenlaNia.Controls.Label changeOnlineCredentialsLabel;
		private ZenlaNia.Controls.Button resetWarningsButton;
		private ZenlaNia.Controls.CheckBox includeOriginalPublicationForYearResolvedCheckBox;
		private System.Windows.Forms.Panel distancePanel;
		private ZenlaNia.Controls.PanelWithBorder navigationPanel;
		private ZenlaNia.Controls.PanelWithBorder optionsPanel;
		private ZenlaNia.Controls.CheckBox resampleImagesInRtfCheckBox;
		private ZenlaNia.Controls.Label showBackupFolderInExplorerLabel;
		private ZenlaNia.Controls.Label showUserDataFolderInExplorerLabel;
		private ZenlaNia.Controls.TextEditor updateChannelTextEditor;
		private ZenlaNia.Controls.Label updateChannelLabel;
		private ZenlaNia.Controls.Label installSetupBetaLabel;
		private ZenlaNia.Controls.NavigationButton generalNavigationButton;
		private ZenlaNia.Controls.NavigationButton savePathsNavigationButton;
		private ZenlaNia.Controls.NavigationButton rssAndOpenUrlNavigationButton;
		private ZenlaNia.Controls.NavigationButton aiNavigationButton;
		private ZenlaNia.Controls.NavigationButton researchNavigationButton;
		private ZenlaNia.Controls.NavigationButton citationNavigationButton;
		private ZenlaNia.Controls.NavigationButton formattingNavigationButton;
		private ZenlaNia.Controls.NavigationButton garretraInternalNavigationButton;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl8;
		private ZenlaNia.Controls.TextEditor azureAuthenticationTokenTextEditor;
		private ZenlaNia.Controls.Label azureAuthenticationTokenLabel;
		private ZenlaNia.Controls.Label onlineSettingsStoreLabel;
		private ZenlaNia.Controls.Label localSettingsStoreLabel;
		private ZenlaNia.Controls.GroupBox openUrlGroupBox;
		private ZenlaNia.Controls.GroupBox rssFeedGroupBox;
		private ZenlaNia.Controls.Button rssFeedMarkAllAsUnreadButton;
		private ZenlaNia.Controls.UltraGrid rssFeedGrid;
		private ZenlaNia.Controls.TextEditor rssFeedAddTextEditor;
		private ZenlaNia.Controls.Label rssFeedAddLabel;
		private ZenlaNia.Controls.Button rssFeedRemoveButton;
		private ZenlaNia.Controls.Label rssFeedTitleLabel;
		private ZenlaNia.Controls.CheckBox createBackupCheckBox;
		private ZenlaNia.Controls.Button addFeedButton;
		private ZenlaNia.Controls.TextEditor ezProxyUrlTextEditor;
		private ZenlaNia.Controls.Label ezProxyUrlLabel;
		private ZenlaNia.Controls.RadioButton telemetryScopeCeipRadioButton;
		private ZenlaNia.Controls.RadioButton telemetryScopeNoneRadioButton;
		private ZenlaNia.Controls.GroupBox telemetryGroupBox;
		private ZenlaNia.Controls.FormattedLinkLabel telemetryScopeCeipLabel;
		private ZenlaNia.Controls.Button configureCitationKeyButton;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl10;
		private ZenlaNia.Controls.GroupBox resetWarningsGroupBox;
		private ZenlaNia.Controls.GroupBox startFormGroupBox;
		private ZenlaNia.Controls.GroupBox userNameGroupBox;
		private ZenlaNia.Controls.GroupBox diagnosticsGroupBox;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl9;
		private ZenlaNia.Controls.NavigationButton updatesNavigationButton;
		private ZenlaNia.Controls.FormattedLinkLabel telemetryScopeTraceLabel;
		private ZenlaNia.Controls.CheckBox telemetryScopeTraceCheckBox;
		private ZenlaNia.Controls.GroupBox bookstoreGroupBox;
		private ZenlaNia.Controls.Label favoriteBookstoreLinkLabel;
		private ZenlaNia.Controls.TextEditor favoriteBookstoreEditor;
		private ZenlaNia.Controls.Button configureBibTeXKeyButton;
		private ZenlaNia.Controls.CheckBox teXCheckBox;
		private ZenlaNia.Controls.TextEditor preferredTextEditorTextEditor;
		private ZenlaNia.Controls.Label preferredTextEditorLabel;
		private ZenlaNia.Controls.Button openUrl_Add_Button;
		private ZenlaNia.Controls.TextEditor openUrl_Name_TextEditor;
		private ZenlaNia.Controls.RadioButton openUrl_Manuel_RadioButton;
		private ZenlaNia.Controls.RadioButton openUrl_BackOffice_RadioButton;
		private ZenlaNia.Controls.Label hasEZProxyHANLabel;
		private ZenlaNia.Controls.Label hasOpenURLLabel;
		private ZenlaNia.Controls.GroupBox pdfOptionsGroupBox;
		private ZenlaNia.Controls.CheckBox pdfCompressionCheckBox;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl aiTabPageControl;
		private Infragistics.Win.UltraWinTabControl.UltraTab aiUltraTab;
		private ZenlaNia.Controls.Label aiLanguageLabel;
		private ZenlaNia.Controls.TextEditor aiLanguageDropDown;
		#endregion

		#region Properties
		/// <summary>
		/// Project the dialog was opened for. OnLoad picks the window icon from it; it stays null
		/// when the second constructor is used.
		/// </summary>
		private Project Project { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Builds the controls first, because the help box they create is used right after to show
		/// the options help context.
		/// </summary>
		internal OptionsDialog(Form dialogOwner, Project project, OptionsDialogPage initialPage) : base(dialogOwner)
		{
			this.InitializeComponent();
			this.helpBox.ShowHelp(HelpContext.Options);
			this._initialPage = initialPage;
			this.Project = project;
		}

		/// <summary>
		/// Keeps the control name only after StringUtility.Clean, which is why OnLoad tests it with
		/// IsNullOrEmpty. It sets neither the project nor the initial page.
		/// </summary>
		internal OptionsDialog(Form dialogOwner, Project project, string initiallySelectedControlName)
			: base(dialogOwner)
		{
			this.InitializeComponent();
			this._initiallySelectedControlName = StringUtility.Clean(initiallySelectedControlName);
		}
		#endregion

		#region Methods
		protected override void OnLoad(EventArgs e)
		{
			// Colors are applied before any control is filled, and the icon depends on the
			// project: no project gives the program icon, otherwise the color scheme's icon.
			this.ChangeColorScheme(this.ColorScheme);
			this.Icon = this.Project == null ? Properties.Resources.CitaviProgramIcon : ColorSchemeUtility.GetIcon(this.ColorScheme.Identifier, false);
			// Shortcut is an enum over key values, so the Keys combination is cast to it. This
			// gives Ctrl+Tab and Ctrl+Shift+Tab to the next and previous tab tools.
			this.toolbarsManager.Tools["SelectNextTab"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Tab);
			this.toolbarsManager.Tools["SelectPreviousTab"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Tab);
			this.autoDownloadCoverFromLehmannCheckBox.Checked = Program.Engine.Settings.DataExchange.AutoDownloadCover;
			this.backupFolderPathEditor.Text = Program.Settings.Backup.FolderPath;
			this.includeOriginalPublicationForYearResolvedCheckBox.Checked = Program.Engine.Settings.General.IncludeOriginalPublicationForYearResolved;
			this.teXCheckBox.Checked = Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled;
			// The publication assistant group and the BibTeX key button are shown only while TeX
			// support is enabled.
			this.publicationAssistantGroupBox.Visible = Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled;
			this.configureBibTeXKeyButton.Visible = Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled;
			this.includeCoreStatementWhenInsertingKnowledgeItemCheckBox.Checked = Program.Settings.PublicationAssistant.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.CoreStatement);
			this.embedImagesInRtfCheckBox.Checked = Program.Settings.PublicationAssistant.KnowledgeItemComposition.EmbedImage;
			// Resampling only matters for embedded images. When EmbedImage is off the box is
			// cleared and disabled, whatever ResampleImage holds.
			if (Program.Settings.PublicationAssistant.KnowledgeItemComposition.EmbedImage)
			{
				this.resampleImagesInRtfCheckBox.Enabled = true;
				this.resampleImagesInRtfCheckBox.Checked = Program.Settings.PublicationAssistant.KnowledgeItemComposition.ResampleImage;
			}
			else
			{
				this.resampleImagesInRtfCheckBox.Checked = false;
				this.resampleImagesInRtfCheckBox.Enabled = false;
			}
			this.directImportCheckBox.Checked = Program.Engine.Settings.DataExchange.AssociateImportFileExtensions;
			this.defaultFontForRtfNameEditor.Text = Environment.DefaultFontForRtf.Name;
			this.defaultFontForRtfNameEditor.ShowFontNamesInFont = Program.Settings.General.ShowFontNamesInFont;
			this.defaultFontForRtfSizeEditor.NumericValue = Environment.DefaultFontForRtf.Size;
			this.downloadKeywordsCheckBox.Checked = Program.Engine.Settings.DataExchange.DownloadKeywords;
			this.downloadLocationsCheckBox.Checked = Program.Engine.Settings.DataExchange.DownloadLocations;
			this.isbnDownloadKeywordsCheckBox.Checked = Program.Engine.Settings.DataExchange.IsbnDownloadKeywords;
			this.isbnDownloadLocationsCheckBox.Checked = Program.Engine.Settings.DataExchange.IsbnDownloadLocations;
			// An admin-level CEIP switch overrides the user's choice: "none" is selected and the
			// whole telemetry group is hidden.
			if (AdminSettings.DisableCeip)
			{
				this.telemetryScopeNoneRadioButton.Checked = true;
				this.telemetryGroupBox.Visible = false;
			}
			else
			{
				// Maps the stored scope onto one radio button. None and Limited both select
				// "none", because there is no separate Limited button. A scope not listed leaves
				// every button unchecked.
				switch (Program.Engine.Settings.General.TelemetryScope)
				{
					case ZenlaNia.ApplicationInsights.TelemetryScope.None:
					case ZenlaNia.ApplicationInsights.TelemetryScope.Limited:
						this.telemetryScopeNoneRadioButton.Checked = true;
						break;
					case ZenlaNia.ApplicationInsights.TelemetryScope.Ceip:
						this.telemetryScopeCeipRadioButton.Checked = true;
						break;
					// Trace is shown as the extra check box. The radio button then reflects
					// ResetTelemetryScope, the scope recorded alongside it; if that is Trace or
					// unlisted, neither radio button is checked.
					case ZenlaNia.ApplicationInsights.TelemetryScope.Trace:
						this.telemetryScopeTraceCheckBox.Checked = true;
						switch (Program.Engine.Settings.General.ResetTelemetryScope)
						{
							case ZenlaNia.ApplicationInsights.TelemetryScope.None:
							case ZenlaNia.ApplicationInsights.TelemetryScope.Limited:
								this.telemetryScopeNoneRadioButton.Checked = true;
								break;
							case ZenlaNia.ApplicationInsights.TelemetryScope.Ceip:
								this.telemetryScopeCeipRadioButton.Checked = true;
								break;
						}
						break;
				}
			}

			// The internal navigation page and the Azure token are filled in only when the
			// application was started with the GarretraInternal command line switch.
			if (CommandLineArgs.GarretraInternal)
			{
				this.garretraInternalNavigationButton.Visible = true;
				this.azureAuthenticationTokenTextEditor.Text = Program.Engine.Settings.General.AzureAuthenticationToken;
			}

			// Each transformer list is bound to its own favorite type: one to ISBN lookups, one to
			// location lookups.
			this.isbnTransformerListControl.Initialize(TransformerFavoriteType.Online_Isbn);
			this.locationTransformerListControl.Initialize(TransformerFavoriteType.Online_Location);

			// Bookstore favorites: more than one shows the "multiple" text, exactly one shows its
			// name, and none leaves the editor as it is. A failure is only tracked, so loading
			// goes on.
			try
			{
				if (Program.Engine.Settings.DataExchange.BookstoreFavorites.Count > 1)
				{
					this.favoriteBookstoreEditor.Text = Strings.Multiple;
				}
				else if (Program.Engine.Settings.DataExchange.BookstoreFavorites.Count > 0)
				{
					this.favoriteBookstoreEditor.Text = Program.Engine.Settings.DataExchange.BookstoreFavorites.First().Name;
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

			// If reading the stored format throws, the exception is tracked and the .NET standard
			// short-date specifier "d" is used instead. The editor refresh below then always has a
			// format.
			try
			{
				this._lastDateTimeFormat = Program.Engine.Settings.General.DateTimeFormat;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				this._lastDateTimeFormat = "d";
			}

			this.RefreshDateTimeFormatEditor();
			// The fallback and the current value are both the stored generation count, so clearing
			// the editor falls back to the saved number.
			this.numberOfBackupGenerationsEditor.FallbackValue = Program.Settings.Backup.NumberOfGenerations;
			this.numberOfBackupGenerationsEditor.NumericValue = Program.Settings.Backup.NumberOfGenerations;
			this.openLastProjectDirectlyCheckBox.Checked = Program.Settings.General.OpenLastProjectDirectly;
			// Updates from the current editor type before the list is filled. The list then
			// excludes Unknown and selects the same type.
			this.UpdatePreferredTextEditor(Program.PreferredTextEditor.EditorType);
			this.preferredTextEditorTextEditor.SetListItemsFromEnum(typeof(AddressableTextEditorType), false, new Enum[] { AddressableTextEditorType.Unknown });
			this.preferredTextEditorTextEditor.SelectedItem = Program.PreferredTextEditor.EditorType;
			// The quote and cite command settings are shown through their ToString form, not as
			// separate items.
			this.laTeXQuoteCommandTextEditor.Text = Program.Engine.Settings.BibTeXCitationKey.LaTeXQuoteCommands.ToString();
			this.laTeXProjectFolderTextEditor.Text = Program.Engine.Settings.BibTeXCitationKey.TeXProjectFolder;
			this.laTeXCiteTextEditor.Text = Program.Engine.Settings.BibTeXCitationKey.LaTeXCiteCommands.ToString();
			this.laTeXEncodingForKnowledgeItemsCheckBox.Checked = Program.Engine.Settings.BibTeXCitationKey.UseLaTeXEncodingForKnowledgeItems;
			this.createBackupCheckBox.Checked = Program.Settings.Backup.CreateBackup;
			this.showFontNamesInFontCheckBox.Checked = Program.Settings.General.ShowFontNamesInFont;
			this.citationKeyCheckBox.Checked = Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled;
			// The citation key configure button is visible only while citation keys are enabled,
			// as with the BibTeX button above.
			this.configureCitationKeyButton.Visible = Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled;
			this.userDataFolderPathEditor.Text = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData);
			this.userNameEditor.Text = Program.Engine.Settings.General.UserName;
			this.isbnDownloadLocationsCheckBox.Checked = Program.Engine.Settings.DataExchange.IsbnDownloadLocations;
			this.isbnDownloadKeywordsCheckBox.Checked = Program.Engine.Settings.DataExchange.IsbnDownloadKeywords;
			// ResearchIsbn and ResearchLocation both open the Research tab; location also selects
			// the second transformer tab, index 1. Any other page is looked up by its enum name,
			// e.g. General selects Tabs["General"].
			if (_initialPage == OptionsDialogPage.ResearchIsbn)
			{
				this.mainTabControl.SelectedTab = this.mainTabControl.Tabs["Research"];
			}
			else if (_initialPage == OptionsDialogPage.ResearchLocation)
			{
				this.mainTabControl.SelectedTab = this.mainTabControl.Tabs["Research"];
				this.transformerTabControl.SelectedTab = this.transformerTabControl.Tabs[1];
			}
			else if (!string.IsNullOrEmpty(this._initiallySelectedControlName))
			{
				this.mainTabControl.SelectedTab = this.mainTabControl.Tabs[_initialPage.ToString()];
			}
			else
			{
				this.mainTabControl.SelectedTab = this.mainTabControl.Tabs[_initialPage.ToString()];
			}
			// Admin settings are applied after every control has its user value, then the RSS
			// feeds are loaded.
			this.ApplyAdminSettings();
			this.InitializeFeeds();
			
			// An Unknown update channel is replaced by Release in the settings themselves, not
			// only in the editor, before the list is filled.
			if (Program.Engine.Settings.General.UpdateChannel == BuildType.Unknown)
			{
				Program.Engine.Settings.General.UpdateChannel = BuildType.Release;
			}
			// Unknown is left out of the list, so each list index is the channel's numeric value
			// minus one. A channel with value 1 selects index 0, the first item.
			this.updateChannelTextEditor.SetListItemsFromEnum(typeof(BuildType), false, new Enum[] { BuildType.Unknown });
			this.updateChannelTextEditor.SelectedIndex = (int)Program.Engine.Settings.General.UpdateChannel - 1;
			
			// The base OnLoad, and with it the Load event, runs only after all controls are
			// filled, so handlers of that event see loaded values.
			base.OnLoad(e);

			// Make sure the height of the two text buttons aligns reasonably
			this.clearHistoryButton.PerformLayout();
			this.resetWarningsButton.PerformLayout();

			// Cleared last, after the base Load, so everything set during loading still counts as
			// initialization.
			this._initializing = false;
		}

		/// <summary>
		/// Command keys are checked here, before the focused control handles them.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Return in the feed URL editor is reported as processed. It then reaches neither that
			// editor nor the form's default button.
			if (this.rssFeedAddTextEditor.Focused && keyData == Keys.Return)
			{
				return true;
			}
			else if ((keyData & Keys.F12) == Keys.F12)
			{
				// ModifierKeys is the live keyboard state, so the modifiers are read at the time
				// of the key press. Ctrl alone gives the help Info command; Ctrl+Shift gives Edit.
				if (ModifierKeys == Keys.Control)
				{
					if (this.helpBox != null)
					{
						this.helpBox.PerformCommand("Info", null);
					}
					// The key counts as handled even without a help box, so it is never passed on.
					return true;
				}
				else if (ModifierKeys == (Keys.Shift | Keys.Control))
				{
					if (this.helpBox != null)
					{
						this.helpBox.PerformCommand("Edit", null);
					}
					return true;
				}
			}
			// Every other key, including F12 with other modifiers, takes the normal path.
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Key-down route for the same help commands, for keys that reach the form's KeyDown.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// A key already handled elsewhere is passed straight to the base, so subscribers still
			// get the event without a second help command.
			if (e.Handled)
			{
				base.OnKeyDown(e);
				return;
			}

			switch (e.KeyCode)
			{
				case Keys.F12:

					// Ctrl+F12 without Shift opens Info and Ctrl+Shift+F12 opens Edit. Both mark
					// the event handled even when there is no help box.
					if (e.Control && !e.Shift)
					{
						e.Handled = true;
						if (this.helpBox != null)
						{
							this.helpBox.PerformCommand("Info", null);
						}
					}
					else if (e.Control && e.Shift)
					{
						e.Handled = true;
						if (this.helpBox != null)
						{
							this.helpBox.PerformCommand("Edit", null);
						}
					}
					break;
			}
			// The base is called in every case, so KeyDown subscribers always see the event, with
			// Handled already set for the help keys.
			base.OnKeyDown(e);
		}
		#endregion
	}
}
