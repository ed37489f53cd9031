/*
 * Copies the options dialog's control values into the engine and program settings when the user
 * accepts, and saves them. Along the way it can create a new user-data folder, redirect the
 * settings stores, and prompt about citation keys. AcceptAsync validates before it writes anything
 * and returns false to keep the dialog open; otherwise it applies every group, saves, and returns
 * true. The rest of the partial class handles adding RSS feeds, admin lockouts, colour-scheme
 * styling and disposal. LoadAsync fetches OpenURL info before the base load shows the form, and
 * Localize sets control texts, including the AI tab, before calling the base.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using IdentityModel;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Desktop;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Shell
{
   public partial class OptionsDialog : FormBase
   {
      #region Properties

      /// <summary>
      /// Reports true so the base form uses the asynchronous loading path; LoadAsync below awaits
      /// the OpenURL lookup before the base load runs.
      /// </summary>
      protected override Boolean IsLoadedAsynchronously
         => true;

      #endregion

      #region Methods

      /// <summary>
      /// Checks run first and can return false with nothing changed. After that, settings are
      /// written group by group, saved to disk, and the Word add-in bridge is notified, ending with
      /// true.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Sonar Code Smells", "S1151:Switch cases should not have too many lines of code", Justification = "<Pending>")]
      private async Task<Boolean> AcceptAsync()
      {
         // Creation is tried only when the typed path differs, ignoring case, from the current
         // user-data folder and does not exist yet; an unchanged path or an existing folder skips
         // this block.
         if (!userDataFolderPathEditor.Text.Equals(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData), System.StringComparison.OrdinalIgnoreCase) && !System.IO.Directory.Exists(userDataFolderPathEditor.Text))
         {
            try
            {
               // The folder is created here, before any setting is written, so a failure can still
               // abort the whole acceptance.
               System.IO.Directory.CreateDirectory(userDataFolderPathEditor.Text);
            }
            catch
            {
               // Any exception from creation ends up here: the user gets a warning naming the
               // path, focus returns to the editor, and no setting is touched.
               MessageBox.Show(this, System.StringUtility.FormatString(Strings.UserDataFolderSelection_CannotCreateSpecifiedFolder, userDataFolderPathEditor.Text), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               userDataFolderPathEditor.Focus();
               return false;
            }
         }

         // A name made only of spaces counts as empty. This check runs after the folder step, so a
         // folder created above stays even when acceptance stops here.
         if (userNameEditor.Text.Trim().Length == 0)
         {
            // The General tab is selected by its enum name first, so the editor is on screen
            // before it takes the selection.
            mainTabControl.SelectedTab = mainTabControl.Tabs[OptionsDialogPage.General.ToString()];
            userNameEditor.Select();
            MessageBox.Show(this, Strings.PleaseProvideUserName, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
         }

         // save paths
         Program.Settings.Backup.FolderPath = backupFolderPathEditor.Text;

         // General, load
         Program.Engine.Settings.General.UserName = userNameEditor.Text.Trim();
         Program.Engine.Settings.DataExchange.AssociateImportFileExtensions = directImportCheckBox.Checked;
         Program.Engine.Settings.DataExchange.AutoDownloadCover = autoDownloadCoverFromLehmannCheckBox.Checked;

         // Formatting
         Program.Settings.PublicationAssistant.KnowledgeItemComposition.Rows[KnowledgeItemPropertyDescriptor.CoreStatement].Visible = includeCoreStatementWhenInsertingKnowledgeItemCheckBox.Checked;
         // The image embedding and resampling flags are written as checked;
         // RefreshEmbedImagesOptions keeps resampling off whenever embedding is off.
         Program.Settings.PublicationAssistant.KnowledgeItemComposition.EmbedImage = embedImagesInRtfCheckBox.Checked;
         Program.Settings.PublicationAssistant.KnowledgeItemComposition.ResampleImage = resampleImagesInRtfCheckBox.Checked;
         Program.Engine.Settings.General.IncludeOriginalPublicationForYearResolved = includeOriginalPublicationForYearResolvedCheckBox.Checked;

         Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled = teXCheckBox.Checked;
         Program.Engine.Settings.BibTeXCitationKey.LaTeXQuoteCommands.AddRangeString(laTeXQuoteCommandTextEditor.Text, true);
         Program.Engine.Settings.BibTeXCitationKey.TeXProjectFolder = laTeXProjectFolderTextEditor.Text;
         Program.Engine.Settings.BibTeXCitationKey.LaTeXCiteCommands.AddRangeString(laTeXCiteTextEditor.Text, true);
         Program.Engine.Settings.BibTeXCitationKey.UseLaTeXEncodingForKnowledgeItems = laTeXEncodingForKnowledgeItemsCheckBox.Checked;

         // DateFormat
         Program.Engine.Settings.General.DateTimeFormat = _lastDateTimeFormat;

         // A null name and a size of -1 mean the RTF font was not changed; they are replaced only
         // when the name or size differs from the current Environment.DefaultFontForRtf.
         String fontName = null;
         Single fontSize = -1f;

         if (String.Compare(defaultFontForRtfNameEditor.Text, Environment.DefaultFontForRtf.FontFamily.Name, StringComparison.OrdinalIgnoreCase) != 0 || defaultFontForRtfSizeEditor.NumericValue != Environment.DefaultFontForRtf.Size)
         {
            fontName = defaultFontForRtfNameEditor.Text;
            fontSize = defaultFontForRtfSizeEditor.NumericValue;
         }

         if (fontName is not null)
         {
            // Choosing the default font's name at exactly 9 pt clears both the environment value
            // and the setting to null, which returns the RTF font to the default instead of
            // storing an explicit copy.
            if (String.Compare(fontName, Environment.DefaultFont.Name, StringComparison.OrdinalIgnoreCase) == 0 && fontSize == 9f)
            {
               Environment.DefaultFontForRtf = null;
               Program.Engine.Settings.General.DefaultFontForRtf = null;
            }
            else
            {
               // A family that is not installed falls back to the default font's family name, so
               // the stored font can always be created.
               if (fontName is null || !Environment.IsFontFamilyInstalled(fontName))
               {
                  fontName = Environment.DefaultFont.FontFamily.Name;
               }

               // Sizes outside 8–20 points fall back to 9: 24 becomes 9, while 8 and 20 are kept
               // as given.
               if (fontSize < 8f || fontSize > 20f)
               {
                  fontSize = 9f;
               }

               // Only the setting is updated in this branch; Environment.DefaultFontForRtf is
               // assigned only when the font is reset in the branch above.
               Program.Engine.Settings.General.DefaultFontForRtf = Environment.CreateFont(fontName, fontSize);
            }
         }

         // Data Exchange
         Program.Engine.Settings.DataExchange.DownloadKeywords = downloadKeywordsCheckBox.Checked;
         // Keyword and location download flags for general online research; the ISBN-specific pair
         // follows.
         Program.Engine.Settings.DataExchange.DownloadLocations = downloadLocationsCheckBox.Checked;
         Program.Engine.Settings.DataExchange.IsbnDownloadKeywords = isbnDownloadKeywordsCheckBox.Checked;
         Program.Engine.Settings.DataExchange.IsbnDownloadLocations = isbnDownloadLocationsCheckBox.Checked;

         // Backup
         if (!numberOfBackupGenerationsEditor.IsIndeterminate)
         {
            // Runs only when the editor shows a definite value; an indeterminate editor leaves the
            // stored generation count unchanged. The numeric value is narrowed to Int16.
            Program.Settings.Backup.NumberOfGenerations = (Int16)numberOfBackupGenerationsEditor.NumericValue;
         }

         // Startup
         Program.Settings.General.OpenLastProjectDirectly = openLastProjectDirectlyCheckBox.Checked;

         // OpenUrls
         if (openUrl_Manuel_RadioButton.Checked)
         {
            // Guid.Empty marks a manually entered OpenURL rather than one picked from a list. When
            // the manual option is not selected, neither the OpenURL nor the EZProxy URL is
            // written here.
            Program.Engine.Settings.DataExchange.OpenUrl.Id = Guid.Empty;
            Program.Engine.Settings.DataExchange.OpenUrl.Url = openUrlBaseUrlEditor.Text;
            Program.Engine.Settings.DataExchange.EZProxyUrl = ezProxyUrlTextEditor.Text;
         }

         // Online Import
         Program.Engine.Settings.DataExchange.IsbnDownloadKeywords = isbnDownloadKeywordsCheckBox.Checked;
         Program.Engine.Settings.DataExchange.IsbnDownloadLocations = isbnDownloadLocationsCheckBox.Checked;

         // PublicationAssistant
         if (publicationAssitantReferenceDoubleClickActionEditor.SelectedItem is not null)
         {
            // A null selection in either double-click editor leaves the previously stored action
            // unchanged.
            Program.Settings.PublicationAssistant.ReferenceDoubleClickAction = (PublicationAssistantDoubleClickAction)publicationAssitantReferenceDoubleClickActionEditor.SelectedItem;
         }

         if (publicationAssistantKnowledgeItemDoubleClickActionEditor.SelectedItem is not null)
         {
            Program.Settings.PublicationAssistant.KnowledgeItemDoubleClickAction = (PublicationAssistantDoubleClickAction)publicationAssistantKnowledgeItemDoubleClickActionEditor.SelectedItem;
         }

         // Program
         if (preferredTextEditorTextEditor.SelectedItem is null)
         {
            // With no selection the preferred editor becomes None. Otherwise the editor type is
            // resolved and the preferred-editor warning flag is cleared, so that warning stops
            // being flagged.
            Program.PreferredTextEditor = AddressableTextEditor.None;
         }
         else
         {
            Program.PreferredTextEditor = AddressableTextEditor.GetLaTeXEditor((AddressableTextEditorType)preferredTextEditorTextEditor.SelectedItem);
            Program.Settings.Warnings.PreferredTextEditor = false;
         }

         // Settings.CreateBackup                  
         Program.Settings.Backup.CreateBackup = createBackupCheckBox.Checked;

         // FontNamesInFont
         Program.Settings.General.ShowFontNamesInFont = showFontNamesInFontCheckBox.Checked;

         // CitationKey
         Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled = citationKeyCheckBox.Checked;

         // Azure Requires GarretraInternal
         if (CommandLineArgs.GarretraInternal)
         {
            // The token is written only when the GarretraInternal command-line flag is set;
            // otherwise the stored token stays as it was.
            Program.Engine.Settings.General.AzureAuthenticationToken = azureAuthenticationTokenTextEditor.Text;
         }

         // LocalUserDataFolderPath
         if (!userDataFolderPathEditor.Text.Equals(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData), System.StringComparison.OrdinalIgnoreCase))
         {
            // A changed folder is recorded for the next default initialization, and all three
            // settings providers are pointed at it. The actual saves happen at the end of this
            // method.
            Program.Engine.DesktopEngineConfiguration.NewUserDataFolderForNextDefaultInitialization = userDataFolderPathEditor.Text;
            Program.Engine.Settings.Provider.ChangeUserSettingsStoreFilePath(Program.Engine, Program.Engine.DesktopEngineConfiguration.NewUserDataFolderForNextDefaultInitialization);
            Program.Settings.Provider.ChangeUserSettingsStoreFilePath(Program.Engine, Program.Engine.DesktopEngineConfiguration.NewUserDataFolderForNextDefaultInitialization);
            FormSettings.Provider.ChangeUserSettingsStoreFilePath(Program.Engine, Program.Engine.DesktopEngineConfiguration.NewUserDataFolderForNextDefaultInitialization);

            // This dialog-level flag is cleared after the first display, so the restart notice
            // appears at most once while the flag stays false.
            if (showYouNeedToRestartCitaviAfterChangingTheUserDataFolderPathMessage)
            {
               MessageBox.Show(this, Strings.YouNeedToRestartCitaviAfterChangingTheUserDataFolderPath, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
               showYouNeedToRestartCitaviAfterChangingTheUserDataFolderPathMessage = false;
            }
         }

         // Credentials to remove
         foreach (var id in _credentialsToRemove)
         {
            // The IDs were collected while the dialog was open; the credentials are removed only
            // here, so cancelling the dialog keeps them.
            Program.Engine.Settings.DataExchange.OnlineRequestCredentials.Remove(id);
         }

         // The trace checkbox wins over both radio buttons. If none of the three is checked, the
         // stored telemetry scope is left as it is.
         if (telemetryScopeTraceCheckBox.Checked)
         {
            // Trace
            Program.Engine.Settings.General.TelemetryScope = TelemetryScope.Trace;
         }
         else if (telemetryScopeCeipRadioButton.Checked)
         {
            // Ceip
            Program.Engine.Settings.General.TelemetryScope = TelemetryScope.Ceip;
         }
         else if (telemetryScopeNoneRadioButton.Checked)
         {
            // None
            Program.Engine.Settings.General.TelemetryScope = TelemetryScope.None;
         }

         // Ask for BibTeX Key 
         if (Project is not null)
         {
            // Both prompts need an open project whose resolved permission is ReadWrite. Refresh
            // repaints the dialog after each modal box closes.
            if (_showBibTeXKeyMessageBox && Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
            {
               ShowBibTeXMessageBox();
               Refresh();
            }

            if (_showCitationKeyMessageBox && Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
            {
               ShowCitationKeyMessageBox();
               Refresh();
            }
         }

         // Updates
         if (updateChannelTextEditor.Visible)
         {
            // The list index is shifted by one to get the BuildType value, so index 0 maps to 1
            // and index 2 maps to 3. The channel is written only while the editor is visible.
            Program.Engine.Settings.General.UpdateChannel = (BuildType)(updateChannelTextEditor.SelectedIndex + 1);
         }

         // Save
         if (!String.IsNullOrEmpty(Program.Engine.DesktopEngineConfiguration.NewUserDataFolderForNextDefaultInitialization))
         {
            // Whenever a new user-data folder is pending, all three stores are saved through the
            // providers redirected above. Otherwise only the engine settings are saved.
            await Program.Engine.Settings.SaveAsync();
            await Program.Settings.SaveAsync(true, CancellationToken.None);
            await FormSettings.SaveAsync(false, CancellationToken.None);
         }
         else
         {
            await Program.Engine.Settings.SaveAsync(CancellationToken.None);
         }

         // Runs after saving so the bridge sees the stored values.
         WordAddInBridge.OnUserSettingsChanged();

         return true;
      }

      /// <summary>
      /// Adds the typed text as a feed only if it looks like a URL and is not already listed;
      /// rejected input leaves the text box unchanged.
      /// </summary>
      private void AddFeed()
      {
         // Empty input returns silently, with no message or trace.
         if (String.IsNullOrEmpty(rssFeedAddTextEditor.Text))
            return;

         var UrlRegex = new Regex(@"(^|(?<=;)|(?<=\s))((\w+://|(www[0-9]*)\.|urn:|doi:|mailto:).+?)((?=;?\s)|(?=;$)|(?=;\w+://)|(?=;mailto:)|(?=;doi:)|(?=;urn:)|$)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

         if (!UrlRegex.IsMatch(rssFeedAddTextEditor.Text))
         {
            // A failed match is only traced with the text; the user sees no message.
            Telemetry.TrackTrace("Feed UrlRegex IsMatch == false", SeverityLevel.Information, ("rssFeedAddTextEditor.Text", rssFeedAddTextEditor.Text));
            return;
         }

         var feedUrl = rssFeedAddTextEditor.Text;

         // The comparison is ordinal and case-sensitive, so a URL that differs only in letter case
         // is added as a second entry.
         var existsAlready = Program.Engine.Settings.SyndicationFeed.Feeds.Any(feed => String.CompareOrdinal(feed, feedUrl) == 0);

         if (existsAlready)
         {
            MessageBox.Show(this, Strings.RssFeedAlreadyExists, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            Telemetry.TrackTrace("Feed already exists", SeverityLevel.Information, (nameof(feedUrl), feedUrl));
            return;
         }

         Program.Engine.Settings.SyndicationFeed.Feeds.Add(feedUrl);

         // The grid is bound directly to this Feeds list (see InitializeFeeds), so reloading its
         // rows shows the new entry.
         rssFeedGrid.Rows.Refresh(RefreshRow.ReloadData);
         rssFeedAddTextEditor.Text = String.Empty;
         rssFeedRemoveButton.Enabled = (Program.Engine.Settings.SyndicationFeed.Feeds.Count > 0);
      }

      /// <summary>
      /// Only the DisableBackup switch is handled. ChangeColorScheme and Localize react to the same
      /// switch for colour and caption.
      /// </summary>
      private void ApplyAdminSettings()
      {
         #region Backup

         if (AdminSettings.DisableBackup)
         {
            numberOfBackupGenerationsEditor.Enabled = false;
            backupFolderPathEditor.Enabled = false;
            backupFolderPathBrowseButton.Enabled = false;
            createBackupCheckBox.Enabled = false;
         }
         #endregion
      }

      /// <summary>
      /// Shows the path editors and the OpenURL name editor on the read-only background, restyles
      /// the grid, the transformer lists and the conditionally locked controls, and then lets the
      /// base form apply the rest.
      /// </summary>
      protected override void ChangeColorScheme(ColorScheme colorScheme)
      {
         helpBox.ChangeColorScheme(colorScheme);
         mainTabControl.ChangeColorScheme(colorScheme);

         backupFolderPathEditor.BackColor = colorScheme.ReadOnly;
         favoriteBookstoreEditor.BackColor = colorScheme.ReadOnly;
         userDataFolderPathEditor.BackColor = colorScheme.ReadOnly;
         openUrl_Name_TextEditor.BackColor = colorScheme.ReadOnly;
         laTeXProjectFolderTextEditor.BackColor = colorScheme.ReadOnly;

         // "Feeds"
         rssFeedGrid.ChangeColorScheme(colorScheme);

         // The active feed row uses the scheme's middle colour with black text.
         rssFeedGrid.DisplayLayout.Override.ActiveRowAppearance.BackColor = colorScheme.Middle;
         rssFeedGrid.DisplayLayout.Override.ActiveRowAppearance.ForeColor = System.Drawing.Color.Black;

         {
            // "Import"
            isbnTransformerListControl.ChangeColorScheme(colorScheme);
            locationTransformerListControl.ChangeColorScheme(colorScheme);
         }

         // "Publication Assistant"
         if (Program.PreferredTextEditor == AddressableTextEditor.None)
         {
            // Without a preferred text editor, the double-click action editors are shown with the
            // read-only background.
            publicationAssitantReferenceDoubleClickActionEditor.BackColor = colorScheme.ReadOnly;
            publicationAssistantKnowledgeItemDoubleClickActionEditor.BackColor = colorScheme.ReadOnly;
         }

         // Matches ApplyAdminSettings, which disables this editor under the same switch.
         if (AdminSettings.DisableBackup)
         {
            numberOfBackupGenerationsEditor.BackColor = colorScheme.ReadOnly;
         }

         base.ChangeColorScheme(colorScheme);
      }

      /// <summary>
      /// The font editor's value list and these containers are disposed explicitly before the base
      /// form disposes its components.
      /// </summary>
      protected override void Dispose(Boolean disposing)
      {
         if (disposing)
         {
            defaultFontForRtfNameEditor.Items.ValueList.Dispose();
            defaultFontForRtfNameEditor.Dispose();
            defaultFontForRtfGroupBox.Dispose();
            mainTabControl.Dispose();
         }
         base.Dispose(disposing);
      }

      private void RefreshEmbedImagesOptions()
      {
         // While _initializing is set, the handler does nothing, so loading saved values cannot
         // clear the resample option.
         if (_initializing)
         {
            return;
         }

         var embedImages = embedImagesInRtfCheckBox.Checked;

         // Turning embedding off also unchecks and disables resampling. Turning it back on
         // re-enables the box but leaves it unchecked.
         if (!embedImages)
         {
            resampleImagesInRtfCheckBox.Checked = false;
            resampleImagesInRtfCheckBox.Enabled = false;
         }
         else
         {
            resampleImagesInRtfCheckBox.Enabled = true;
         }
      }

      /// <summary>
      /// Binds the grid to the live settings list, so AddFeed changes what the grid shows. Column
      /// headers are hidden, and the remove button needs at least one feed.
      /// </summary>
      private void InitializeFeeds()
      {
         // binding
         rssFeedGrid.DataSource = Program.Engine.Settings.SyndicationFeed.Feeds;
         rssFeedGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;
         rssFeedRemoveButton.Enabled = (Program.Engine.Settings.SyndicationFeed.Feeds.Count > 0);
      }

      protected override async Task LoadAsync()
      {
         // The OpenURL info is fetched under a progress dialog and applied to the controls before
         // the base load, because the base class makes the dialog visible.
         await GenericProgressDialog.RunTask(this, GetOpenUrlInfoAsync);

         // This needs to be done before calling the base class
         // because the base class makes this dialog visible.
         SetOpenUrlInfo(_openUrlInfo);

         await base.LoadAsync();
      }

      /// <summary>
      /// Labels the AI tab by the UI culture's two-letter language: German, French, Spanish,
      /// Italian, Portuguese and Polish have their own texts, and any other language gets English.
      /// It then fills the summary-language list and stores the choice.
      /// </summary>
      private void LocaliseAiTabAndBindStorageMethods()
      {
         var language = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
         string title, subtitle;

         switch (language)
         {
            case "de":
               title = "Künstliche Intelligenz";
               subtitle = "Sprache für Zusammenfassungen und Bewertungen";
               break;

            case "fr":
               title = "Intelligence Artificielle";
               subtitle = "Langue pour les résumés et l'évaluations des résultats";
               break;

            case "es":
               title = "Inteligencia Artificial";
               subtitle = "Idioma para resúmenes y valoración de resultados";
               break;

            case "it":
               title = "Intelligenza Artificiale";
               subtitle = "Lingua per riassunti e valutazione dei risultati";
               break;

            case "pt":
               title = "Inteligência Artificial";
               subtitle = "Idioma para resumos e avaliação de resultados";
               break;

            case "pl":
               title = "Sztuczna Inteligencja";
               subtitle = "Język streszczeń i ocena kluczowych wyników";
               break;

            default:
               title = "Artificial Intelligence";
               subtitle = "Language for Summaries and Key Findings";
               break;
         }

         // Set tab
         mainTabControl.Tabs["ArtificialIntelligence"].Text = title;
         // The same title is used on the tab and on its navigation button.
         aiNavigationButton.Text = title;
         aiLanguageLabel.Text = subtitle;

         // The list is filled from the enum and then sorted with the current culture's comparer.
         // The Japanese entry sorts under the fixed key "Japanese"; every other entry sorts by its
         // display text.
         aiLanguageDropDown.SetListItemsFromEnum(typeof(AiAssistantSummaryLanguage.Language));

         // Order languages alphabetically
         aiLanguageDropDown.ListItems =
            ((IEnumerable<object>)aiLanguageDropDown.ListItems)
                  .Cast<ComboBoxHelper>()
                  .OrderBy(x => (AiAssistantSummaryLanguage.Language)x.Value == AiAssistantSummaryLanguage.Language.Japanese ? "Japanese" : x.Text, StringComparer.CurrentCulture)
                  .Cast<Object>();


         // Initially set the saved language
         aiLanguageDropDown.SelectedItem = AiAssistantSummaryLanguage.Value;

         // Bind storage methods
         aiLanguageDropDown.AutoCompleted += (_, _) =>
         {
            // The handler writes the picked language to AiAssistantSummaryLanguage.Value right
            // away, not in AcceptAsync, so the choice is stored even if the dialog is later
            // cancelled. The list was first set from that same stored value.
            if (aiLanguageDropDown.SelectedItem is AiAssistantSummaryLanguage.Language selectedLanguage)
            {
               AiAssistantSummaryLanguage.Value = selectedLanguage;
            }
         };
      }

      /// <summary>
      /// The controls listed in the first call get their texts from the localization helper; browse
      /// buttons, navigation buttons, transformer tabs and other shared captions are set explicitly
      /// afterwards.
      /// </summary>
      public override void Localize()
      {
         LocalizationSupport.LocalizeControls(this,

            applyButton,
            autoDownloadCoverFromLehmannCheckBox,
            backupFolderPathLabel,
            backupGroupBox,
            baseUrlLabel,
            changeOnlineCredentialsLabel,
            cancelledButton,
            clearHistoryButton,
            configureBibTeXKeyButton,
            configureCitationKeyButton,
            copyOrExportQuotations,
            includeCoreStatementWhenInsertingKnowledgeItemCheckBox,
            dateTimeFormatLabel,
            defaultFontButton,
            defaultFontForRtfGroupBox,
            defaultFontForRtfNameLabel,
            defaultFontForRtfSizeLabel,
            directImportCheckBox,
            downloadKeywordsCheckBox,
            downloadLocationsCheckBox,
            embedImagesInRtfCheckBox,
            resampleImagesInRtfCheckBox,
            favoriteBookstoreLinkLabel,
            isbnDownloadKeywordsCheckBox,
            isbnDownloadLocationsCheckBox,
            laTeXCiteLabel,
            laTeXProjectFolderLabel,
            laTeXQuoteCommandLabel,
            laTeXEncodingForKnowledgeItemsCheckBox,
            numberOfBackupGenerationsLabel,
            okButton,
            onlineResearchAndImportGroupBox,
            openLastProjectDirectlyCheckBox,
            openUrlGroupBox,
            pathGroupBox,
            preferredTextEditorLabel,
            proxyConfigurationButton,
            publicationAssistantGroupBox,
            publicationAssistantReferenceDoubleClickActionLabel,
            publicationAssistantKnowledgeItemDoubleClickActionLabel,
            resetWarningsButton,
            createBackupCheckBox,
            showFontNamesInFontCheckBox,
            teXCheckBox,
            citationKeyCheckBox,
            userDataFolderPathLabel,
            userNameLabel,
            includeOriginalPublicationForYearResolvedCheckBox,
            updateChannelLabel,
            installSetupBetaLabel,
            openUrl_BackOffice_RadioButton,
            openUrl_Manuel_RadioButton,
            openUrl_Add_Button,
            rssFeedAddLabel,
            rssFeedTitleLabel,
            rssFeedRemoveButton,
            rssFeedMarkAllAsUnreadButton,
            telemetryGroupBox,
            telemetryScopeNoneRadioButton,
            telemetryScopeCeipRadioButton,
            telemetryScopeTraceCheckBox,
            telemetryScopeTraceLabel,
            userNameGroupBox,
            startFormGroupBox,
            resetWarningsGroupBox,
            diagnosticsGroupBox,
            bookstoreGroupBox);

         telemetryScopeCeipLabel.Value = ControlTexts.OptionsDialog_telemetryScopeCeipLabel;

         laTeXProjectFolderBrowseButton.Text = ControlTexts.BrowseButton;
         userDataFolderPathBrowseButton.Text = ControlTexts.BrowseButton;
         backupFolderPathBrowseButton.Text = ControlTexts.BrowseButton;

         generalNavigationButton.Text = Strings.OptionsDialog_mainTabControl_General;
         savePathsNavigationButton.Text = Strings.OptionsDialog_mainTabControl_SavePaths;
         researchNavigationButton.Text = Strings.OptionsDialog_mainTabControl_Research;
         rssAndOpenUrlNavigationButton.Text = Strings.OptionsDialog_mainTabControl_OpenUrl;
         formattingNavigationButton.Text = Strings.OptionsDialog_mainTabControl_Formatting;
         citationNavigationButton.Text = Strings.OptionsDialog_mainTabControl_Citation;
         updatesNavigationButton.Text = Strings.OptionsDialog_mainTabControl_Updates;

         addFeedButton.Text = ControlTexts.AddButton;

         // The transformer tab control is expected to have at least two tabs: index 0 for ISBN and
         // index 1 for locations.
         transformerTabControl.Tabs[0].Text = Strings.OptionsDialogTransformerIsbn;
         transformerTabControl.Tabs[1].Text = Strings.OptionsDialogTransformerLocation;

         // Under the admin backup lock, a notice is appended to the backup group's caption.
         if (AdminSettings.DisableBackup)
            backupGroupBox.Text += Strings.DisabledBySystemAdministrator;

         // "Help"
         helpBox.Localize();

         showUserDataFolderInExplorerLabel.Text = ControlTexts.ProjectPropertiesDialog_showInExplorerLabel;
         showBackupFolderInExplorerLabel.Text = ControlTexts.ProjectPropertiesDialog_showInExplorerLabel;

         // Needs space for more lines in spanish, french, italian and portuguese
         if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("es", System.StringComparison.InvariantCultureIgnoreCase) ||
             Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("fr", System.StringComparison.InvariantCultureIgnoreCase) ||
             Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("it", System.StringComparison.InvariantCultureIgnoreCase) ||
             Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("pt", System.StringComparison.InvariantCultureIgnoreCase))
         {
            // For Spanish, French, Italian and Portuguese, the diagnostics box and the trace label
            // get more height, scaled for the display, to fit extra text lines.
            diagnosticsGroupBox.Height = Control2.ScaleX(110);
            telemetryScopeTraceLabel.Height = Control2.ScaleX(50);
         }

         pdfOptionsGroupBox.Text = Strings.PDF_CompressionLabel;
         pdfCompressionCheckBox.Text = Strings.PDF_EnableCmpressionLabel;

         // Localise and bind AI tab
         LocaliseAiTabAndBindStorageMethods();

         // The AI tab is localized before the base class finishes localization.
         base.Localize();
      }

      #endregion
   }
}
