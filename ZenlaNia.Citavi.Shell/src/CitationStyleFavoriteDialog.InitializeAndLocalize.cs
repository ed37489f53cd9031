/*
 * Prepares the citation style search dialog, with its simple and advanced search tabs, and fills
 * it with online data and localized texts. Initialize does nothing without an Engine; otherwise it
 * puts the online count label into a wait state, draws thin divider lines, fills the criteria
 * editors from enums with neutral defaults, and sets the result trees to sort ascending and select
 * whole rows. The two async initializers then replace the language lists with online cultures and
 * write the online style count, and the counter always ends the wait state. Localize assigns the
 * control texts, showing a result count when results exist. SimpleSearchQueryCitationStyleAsync
 * builds a query from only the simple criteria that are set and clears _searching however the
 * search ends.
 */
using Infragistics.Win.UltraWinTree;
using Microsoft.Web.WebView2.Core;
using ZenlaNia;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Desktop;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CitationSystem = ZenlaNia.Citavi.BackOffice.CitationSystem;
using Strings = ZenlaNia.Resources.Strings;
#pragma warning disable 1591

namespace ZenlaNia.Citavi.Shell
{
	public partial class CitationStyleFavoriteDialog : ProjectShellForm
	{
		/// <summary>
		/// Lays out and fills the controls of both tabs; with no Engine it returns at once and
		/// leaves every control as the designer set it.
		/// </summary>
		private void Initialize()
		{
			if (Engine == null)
				return;

			// An empty string fills the count placeholder so no stale number shows until
			// InitializeOnlineCitationStylesCounter writes the real count.
			countLabel.Text = string.Format(Strings.AvailableOnlineLibraries, string.Empty);
			// The wait state is switched off only in the finally block of
			// InitializeOnlineCitationStylesCounter, so that method must run after this one for
			// the wait indicator to clear.
			ShowCountOnlineCitationStylesWaitState(true);

			helpBox.ShowHelp(HelpContext.CitationStyleFavoriteDialog);

			#region Simple Search tab

			// Config the visual design of the details tab ...
			simpleSearchVerticalSplitContainer.BackColor = KnownColors.LineGray;
			simpleSearchVerticalSplitContainer.Panel1.BackColor = KnownColors.White;
			simpleSearchVerticalSplitContainer.Panel1.BackColor = KnownColors.White;

			// Add line under simpleSearchCriteriaTitleLabel.
			simpleSearchCriteriaLineLabel.Left = 2;
			simpleSearchCriteriaLineLabel.BackColor = KnownColors.LightGray;
			simpleSearchCriteriaLineLabel.Height = 1;
			// The width leaves a 2-pixel margin on each side, matching Left = 2; for a panel 300
			// pixels wide the line is 296 wide.
			simpleSearchCriteriaLineLabel.Width = simpleSearchHorizontalSplitContainer.Panel1.Width - 2 * 2;
			simpleSearchCriteriaLineLabel.Visible = true;
			// BringToFront draws the 1-pixel line above the other controls in the same panel so it
			// is not hidden behind them.
			simpleSearchCriteriaLineLabel.BringToFront();

			// Add a line under simpleSearchResultsTitleLabel.
			simpleSearchResultsLineLabel.Left = 2;
			simpleSearchResultsLineLabel.BackColor = KnownColors.LightGray;
			simpleSearchResultsLineLabel.Height = 1;
			simpleSearchResultsLineLabel.Width = simpleSearchHorizontalSplitContainer.Panel2.Width - 2 * 2;
			simpleSearchResultsLineLabel.Visible = true;
			simpleSearchResultsLineLabel.BringToFront();

			// Add a line under simpleSearchPreviewTitleLabel.
			simpleSearchPreviewTitleLineLabel.Left = 2;
			simpleSearchPreviewTitleLineLabel.BackColor = KnownColors.LightGray;
			simpleSearchPreviewTitleLineLabel.Height = 1;
			// This line is sized from the vertical splitter's first panel, which holds the
			// preview, not from the horizontal splitter used by the two lines above.
			simpleSearchPreviewTitleLineLabel.Width = simpleSearchVerticalSplitContainer.Panel1.Width - 2 * 2;
			simpleSearchPreviewTitleLineLabel.Visible = true;
			simpleSearchPreviewTitleLineLabel.BringToFront();

			// ... and fill the lists etc ...
			var listItems = new ComboBoxHelperCollection();
			// The same one-element list goes to every GetEnumName call below, so the top entry's
			// text is looked up the same way as the sorted entries' texts.
			var languageOs = new List<int> { 0 };
			ConcentrationArea concentrationArea;
			// Both Undefined and All are skipped here, so neither appears among the sorted entries;
			// All survives only as the text of the top entry.
			foreach (var value in Enum.GetValues(typeof(ConcentrationArea)))
			{
				concentrationArea = (ConcentrationArea)value;

				// Ignore the Undefined value since we want to list is as the first item with "All" as his
				// text and use null instead of ConcentrationArea.Undefined as his value.
				if (concentrationArea == ConcentrationArea.None || concentrationArea == ConcentrationArea.All)
				{ }
				else
					listItems.Add(concentrationArea, concentrationArea.GetEnumName(languageOs));
			}
			listItems.Sort();
			// The top entry pairs the Undefined value with the display name of All, so that name
			// is the "all areas" text. It is inserted after Sort so it stays first no matter how it
			// would sort.
			listItems.Insert(0, new ComboBoxHelper(ConcentrationArea.None, ConcentrationArea.All.GetEnumName(languageOs))); // Add an entry at the top of the list
			// Selecting None picks the inserted top entry; SimpleSearchQueryCitationStyleAsync
			// treats None as no area filter.
			simpleConcentrationAreaEditor.ListItems = listItems;
			simpleConcentrationAreaEditor.SelectedItem = ConcentrationArea.None;

			// Reset the value of the combo box. Do not remove it, it is necessary to set the displaytext "All".
			simpleConcentrationAreaEditor.SelectedItem = ConcentrationArea.None;

			// Fills the citation system editor from the CitationSystem enum, passing
			// CitationSystem.Other as an extra argument.
			simpleCitationSystemEditor.SetListItemsFromEnum(typeof(CitationSystem), false, CitationSystem.Other);
			// None is the value the simple query skips, so the editor starts with no citation
			// system filter.
			simpleCitationSystemEditor.SelectedItem = CitationSystem.None;

			// Initial language values with the AllLanguages option.
			var simpleSearchAnyCultures = new List<CitaviCultureInfo>
			{ new CitaviCultureInfo { DisplayName = Strings.AllLanguages } };
			// This one-entry list gives the editor a selection at once;
			// InitializeOnlineCitationStyleCultures later replaces it with the all-languages entry
			// followed by the online cultures.
			simpleCultureEditor.ListItems = simpleSearchAnyCultures;

			if (simpleCultureEditor.ListItems.Count() > 0)
				simpleCultureEditor.SelectedIndex = 0;

			// Config the results tree ...
			simpleSearchCitationStylePreviewControl.Visible = false;
			// Ascending sort on the root override applies to every node level, so results are
			// ordered without sorting them in code.
			simpleSearchResultingCitationStylesTree.Nodes.Override.Sort = SortType.Ascending;
			simpleSearchResultingCitationStylesTree.Nodes.Override.NodeStyle = NodeStyle.BlackArrowIndicator; // Enable the expanding and collapsing of group nodes.
			simpleSearchResultingCitationStylesTree.Nodes.Override.CellClickAction = CellClickAction.RowSelect; // Select complete row when click the cells.

			#endregion

			#region Advanced Search tab

			// Config the visual design of the advanced search tab...

			// Add line under advancedSearchCriteriaTitleLabel
			advancedSearchCriteriaLineLabel.Left = 2;
			advancedSearchCriteriaLineLabel.BackColor = KnownColors.LightGray;
			advancedSearchCriteriaLineLabel.Height = 1;
			advancedSearchCriteriaLineLabel.Width = advancedSearchHorizontalSplitContainer.Panel1.Width - 2 * 2;
			advancedSearchCriteriaLineLabel.Visible = true;
			advancedSearchCriteriaLineLabel.BringToFront();

			// Add a line under advancedSearchResultsTitleLabel
			advancedSearchResultsLineLabel.Left = 2;
			advancedSearchResultsLineLabel.BackColor = KnownColors.LightGray;
			advancedSearchResultsLineLabel.Height = 1;
			advancedSearchResultsLineLabel.Width = advancedSearchHorizontalSplitContainer.Panel2.Width - 2 * 2;
			advancedSearchResultsLineLabel.Visible = true;
			advancedSearchResultsLineLabel.BringToFront();

			// Add a line under advancedSearchPreviewTitleLabel
			advancedSearchPreviewTitleLineLabel.Left = 2;
			advancedSearchPreviewTitleLineLabel.BackColor = KnownColors.LightGray;
			advancedSearchPreviewTitleLineLabel.Height = 1;
			advancedSearchPreviewTitleLineLabel.Width = advancedSearchVerticalSplitContainer.Panel1.Width - 2 * 2;
			advancedSearchPreviewTitleLineLabel.Visible = true;
			advancedSearchPreviewTitleLineLabel.BringToFront();

			// Apply a fixed width to the advancedSearchCriteriaPanel elements regardless the scrollbar is show or not.

			// Calculate 25 for the scroll because I don't found a property to get the actual default width of the scroll.
			var scroll = 25;
			// Subtracting a fixed 25 for the scrollbar keeps every criteria control the same width
			// whether or not the scrollbar shows; a 250-pixel panel gives 225-pixel controls.
			var width = advancedSearchCriteriaPanel.Width - scroll;
			advancedSearchLanguageLabel.Width = width;
			advancedSearchLanguageEditor.Width = width;

			// Add the fields for the advanced search:
			advancedSearchPlaceOfReferencesLabel.Width = width;
			advancedSearchPlaceOfReferencesEditor.Width = width;
			// Unlike the editors below, this one does not select an Indifferent value; it selects
			// the first list entry, if there is one.
			advancedSearchPlaceOfReferencesEditor.SetListItemsFromEnum(typeof(StyleFinderPlaceOfReferences), false);
			if (advancedSearchPlaceOfReferencesEditor.ListItems.Count() > 0)
				advancedSearchPlaceOfReferencesEditor.SelectedIndex = 0;

			advancedSearchShortReferenceTypeLabel.Width = width;
			advancedSearchShortReferenceTypeEditor.Width = width;
			advancedSearchShortReferenceTypeEditor.SetListItemsFromEnum(typeof(StyleFinderShortReferenceType), false);
			// From here on each advanced editor starts on its Indifferent value, so a fresh dialog
			// applies no advanced formatting criteria.
			advancedSearchShortReferenceTypeEditor.SelectedItem = StyleFinderShortReferenceType.Indifferent;

			advancedSearchOrderOfReferenceNumbersLabel.Width = width;
			advancedSearchOrderOfReferenceNumbersEditor.Width = width;
			advancedSearchOrderOfReferenceNumbersEditor.SetListItemsFromEnum(typeof(StyleFinderOrderOfReferenceNumbers), false);
			advancedSearchOrderOfReferenceNumbersEditor.SelectedItem = StyleFinderOrderOfReferenceNumbers.Indifferent;

			advancedSearchFullReferenceAuthorsNameOrderLabel.Width = width;
			advancedSearchFullReferenceAuthorsNameOrderEditor.Width = width;
			advancedSearchFullReferenceAuthorsNameOrderEditor.SetListItemsFromEnum(typeof(StyleFinderFullReferenceAuthorsNameOrder), false);
			advancedSearchFullReferenceAuthorsNameOrderEditor.SelectedItem = StyleFinderFullReferenceAuthorsNameOrder.Indifferent;

			advancedSearchFullReferenceAuthorsNameSeparatorLabel.Width = width;
			advancedSearchFullReferenceAuthorsNameSeparatorEditor.Width = width;
			advancedSearchFullReferenceAuthorsNameSeparatorEditor.SetListItemsFromEnum(typeof(StyleFinderFullReferenceAuthorsSeparator), false);
			advancedSearchFullReferenceAuthorsNameSeparatorEditor.SelectedItem = StyleFinderFullReferenceAuthorsSeparator.Indifferent;

			advancedSearchFullReferenceAuthorsLastNameFontStyleLabel.Width = width;
			advancedSearchFullReferenceAuthorsLastNameFontStyleEditor.Width = width;
			advancedSearchFullReferenceAuthorsLastNameFontStyleEditor.SetListItemsFromEnum(typeof(StyleFinderFullReferenceAuthorsLastNameFontStyle), false);
			advancedSearchFullReferenceAuthorsLastNameFontStyleEditor.SelectedItem = StyleFinderFullReferenceAuthorsLastNameFontStyle.Indifferent;

			advancedSearchFullReferenceAuthorsFirstNameFormatLabel.Width = width;
			advancedSearchFullReferenceAuthorsFirstNameFormatEditor.Width = width;
			advancedSearchFullReferenceAuthorsFirstNameFormatEditor.SetListItemsFromEnum(typeof(StyleFinderFullReferenceAuthorsFirstNameFormat), false);
			advancedSearchFullReferenceAuthorsFirstNameFormatEditor.SelectedItem = StyleFinderFullReferenceAuthorsFirstNameFormat.Indifferent;

			advancedSearchFullReferenceBookTitleFormatLabel.Width = width;
			advancedSearchFullReferenceBookTitleFormatEditor.Width = width;
			advancedSearchFullReferenceBookTitleFormatEditor.SetListItemsFromEnum(typeof(StyleFinderFullReferenceBookTitleFormat), false);
			advancedSearchFullReferenceBookTitleFormatEditor.SelectedItem = StyleFinderFullReferenceBookTitleFormat.Indifferent;

			advancedSearchFullReferenceBookUsesPublisherLabel.Width = width;
			advancedSearchFullReferenceBookUsesPublisherEditor.Width = width;
			advancedSearchFullReferenceBookUsesPublisherEditor.SetListItemsFromEnum(typeof(StyleFinderFullReferenceBookUsesPublisher), false);
			advancedSearchFullReferenceBookUsesPublisherEditor.SelectedItem = StyleFinderFullReferenceBookUsesPublisher.Indifferent;

			advancedSearchFullReferenceBookUsesEditionLabel.Width = width;
			advancedSearchFullReferenceBookUsesEditionEditor.Width = width;
			advancedSearchFullReferenceBookUsesEditionEditor.SetListItemsFromEnum(typeof(StyleFinderFullReferenceBookUsesEdition), false);
			advancedSearchFullReferenceBookUsesEditionEditor.SelectedItem = StyleFinderFullReferenceBookUsesEdition.Indifferent;

			advancedSearchFullReferenceJournalArticleTitleFormatLabel.Width = width;
			advancedSearchFullReferenceJournalArticleTitleFormatEditor.Width = width;
			advancedSearchFullReferenceJournalArticleTitleFormatEditor.SetListItemsFromEnum(typeof(StyleFinderFullReferenceJournalArticleTitleFormat), false);
			advancedSearchFullReferenceJournalArticleTitleFormatEditor.SelectedItem = StyleFinderFullReferenceJournalArticleTitleFormat.Indifferent;

			advancedSearchFullReferenceJournalArticleJournalNameFormatLabel.Width = width;
			advancedSearchFullReferenceJournalArticleJournalNameFormatEditor.Width = width;
			advancedSearchFullReferenceJournalArticleJournalNameFormatEditor.SetListItemsFromEnum(typeof(StyleFinderFullReferenceJournalArticleJournalNameFormat), false);
			advancedSearchFullReferenceJournalArticleJournalNameFormatEditor.SelectedItem = StyleFinderFullReferenceJournalArticleJournalNameFormat.Indifferent;

			// Prepare the results tree...
			advancedSearchResultingCitationStylesTree.Nodes.Override.Sort = SortType.Ascending;
			advancedSearchResultingCitationStylesTree.Nodes.Override.NodeStyle = NodeStyle.BlackArrowIndicator; // Enable the expanding and collapsing of group nodes.
			advancedSearchResultingCitationStylesTree.Nodes.Override.CellClickAction = CellClickAction.RowSelect; // Select complete row when click the cells.

			#endregion

			// Repaints the form so the layout changes made above show at once.
			Refresh();
		}

		/// <summary>
		/// Fetches the online cultures and rebuilds both language lists with a catch-all entry
		/// first: AllLanguages on the simple tab, AnyInformal on the advanced tab, with the same
		/// online cultures behind each.
		/// </summary>
		private async Task InitializeOnlineCitationStyleCultures()
		{
			try
			{
				// CancellationToken.None means this request cannot be cancelled from this dialog.
				var cultures = await Engine.CitationStyleManager.GetCitationStyleCulturesOnlineAsync(CancellationToken.None);

				IEnumerable<CitaviCultureInfo> simpleSearchAnyCultures;
				IEnumerable<CitaviCultureInfo> advancedSearchAnyCultures;
				// A null result still yields a one-entry list, so each editor always has its
				// catch-all entry to select.
				if (cultures == null)
				{
					simpleSearchAnyCultures = new[] { new CitaviCultureInfo { DisplayName = Strings.AllLanguages } };
					advancedSearchAnyCultures = new[] { new CitaviCultureInfo { DisplayName = Strings.AnyInformal } };
				}
				else
				{
					// With three online cultures the list holds four entries, the catch-all entry
					// at index 0 and the cultures in the order the service returned them.
					simpleSearchAnyCultures = new[] { new CitaviCultureInfo { DisplayName = Strings.AllLanguages } }.Concat(cultures);
					advancedSearchAnyCultures = new[] { new CitaviCultureInfo { DisplayName = Strings.AnyInformal } }.Concat(cultures);
				}

				simpleCultureEditor.ListItems = simpleSearchAnyCultures;

				// Index 0 is always the catch-all entry, so the simple tab starts with no language
				// filter.
				if (simpleCultureEditor.ListItems.Count() > 0)
					simpleCultureEditor.SelectedIndex = 0;

				advancedSearchLanguageEditor.ListItems = advancedSearchAnyCultures;

				// The advanced language editor likewise starts on its catch-all entry.
				if (advancedSearchLanguageEditor.ListItems.Count() > 0)
					advancedSearchLanguageEditor.SelectedIndex = 0;
			}
			catch (OperationCanceledException)
			{
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Fetches the number of online citation styles and writes it into the count label, then
		/// ends the wait state that Initialize started.
		/// </summary>
		private async Task InitializeOnlineCitationStylesCounter()
		{
			try
			{
				var count = await Engine.CitationStyleManager.GetCitationStyleOnlineCounterAsync(CancellationToken.None);
				// The count replaces the empty placeholder that Initialize formatted into the same
				// resource string.
				countLabel.Text = string.Format(Strings.AvailableOnlineLibraries, count);
			}
			catch (OperationCanceledException ignored)
			{
				// On cancellation the label shows 0 and the exception goes to telemetry instead of
				// to the caller.
				countLabel.Text = string.Format(Strings.AvailableOnlineLibraries, "0");
				Telemetry.TrackException(ignored);
			}
			catch (Exception)
			{
				// Any other failure also shows 0, and the exception is then passed on to the
				// caller.
				countLabel.Text = string.Format(Strings.AvailableOnlineLibraries, "0");
				throw;
			}
			finally
			{
				// The finally block ends the wait state on success, on cancellation and on failure
				// alike.
				ShowCountOnlineCitationStylesWaitState(false);
			}
		}

		/// <summary>
		/// Assigns every visible text from the ControlTexts resources and then calls the base
		/// form's Localize.
		/// </summary>
		public override void Localize()
		{
			// The tab objects are checked for null before their texts are set; the labels below
			// are set without a check.
			if (SimpleSearchTab != null)
				SimpleSearchTab.Text = ControlTexts.CitationStyleFavoriteDialog_SimpleSearchTab;

			if (AdvancedSearchTab != null)
				AdvancedSearchTab.Text = ControlTexts.CitationStyleFavoriteDialog_AdvancedSearchTab;

			// The window caption is the product name, not a dialog-specific text.
			Text = ProductName;
			titleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_titleLabel;
			addCitationStyleButton.Text = ControlTexts.CitationStyleFavoriteDialog_addCitationStyleButton;
			closeButton.Text = ControlTexts.CloseButton;

			#region Simple Search tab

			simpleSearchCriteriaTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_criteriaTitleLabel;
			simpleSearchPreviewTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_previewTitleLabel;

			// Both a null and an empty result set give the plain title; with 12 results the count
			// 12 is passed to FormatSmart with the count title.
			if (SimpleSearchResults != null && SimpleSearchResults.Any())
				simpleSearchResultsTitleLabel.Text = StringUtility.FormatSmart(ControlTexts.CitationStyleFavoriteDialog_resultsCountTitleLabel_Smart, SimpleSearchResults.Count());
			else
				simpleSearchResultsTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_resultsTitleLabel;

			// The nothing-found text is set whatever the results are.
			simpleSearchMessageLabel.Text = ControlTexts.CitationStyleFavoriteDialog_nothingFoundLabel;

			#endregion

			#region Advanced Search tab

			advancedSearchCriteriaTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_criteriaTitleLabel;
			advancedSearchPreviewTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_previewTitleLabel;

			// Same rule as the simple tab: null or empty results give the plain title, otherwise
			// the count title.
			if (AdvancedSearchResults != null && AdvancedSearchResults.Any())
				advancedSearchResultsTitleLabel.Text = StringUtility.FormatSmart(ControlTexts.CitationStyleFavoriteDialog_resultsCountTitleLabel_Smart, AdvancedSearchResults.Count());
			else
				advancedSearchResultsTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_resultsTitleLabel;

			advancedSearchResultsTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_resultsTitleLabel;
			advancedSearchMessageLabel.Text = ControlTexts.CitationStyleFavoriteDialog_nothingFoundLabel;
			criteriaLabel.Text = ControlTexts.CitationStyleFavoriteDialog_criteriaLabel;
			citationSystemLabel.Text = ControlTexts.CitationStyleFavoriteDialog_citationSystemLabel;
			cultureLabel.Text = ControlTexts.CitationStyleFavoriteDialog_cultureLabel;
			concentrationAreaLabel.Text = ControlTexts.CitationStyleFavoriteDialog_concentrationAreaLabel;

			advancedSearchLanguageLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchLanguageLabel;

			advancedSearchPlaceOfReferencesLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchPlaceOfReferencesLabel;
			advancedSearchShortReferenceTypeLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchShortReferenceTypeLabel;
			advancedSearchOrderOfReferenceNumbersLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchOrderOfReferenceNumbersLabel;

			advancedSearchFullReferenceAuthorsNameOrderLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchFullReferenceAuthorsNameOrderLabel;
			advancedSearchFullReferenceAuthorsNameSeparatorLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchFullReferenceAuthorsNameSeparatorLabel;
			advancedSearchFullReferenceAuthorsLastNameFontStyleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchFullReferenceAuthorsLastNameFontStyleLabel;
			advancedSearchFullReferenceAuthorsFirstNameFormatLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchFullReferenceAuthorsFirstNameFormatLabel;
			advancedSearchFullReferenceBookTitleFormatLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchFullReferenceBookTitleFormatLabel;
			advancedSearchFullReferenceBookUsesPublisherLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchFullReferenceBookUsesPublisherLabel;
			advancedSearchFullReferenceBookUsesEditionLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchFullReferenceBookUsesEditionLabel;
			advancedSearchFullReferenceJournalArticleTitleFormatLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchFullReferenceJournalArticleTitleFormatLabel;
			advancedSearchFullReferenceJournalArticleJournalNameFormatLabel.Text = ControlTexts.CitationStyleFavoriteDialog_advancedSearchFullReferenceJournalArticleJournalNameFormatLabel;

			#endregion

			// The base implementation runs last, after this dialog's own texts are set.
			base.Localize();
		}

		/// <summary>
		/// Builds a query from the simple-search criteria and runs it. Each criterion is added only
		/// when it holds a real choice, so a search with only the text "apa" sets just Name and
		/// leaves the other query fields at their defaults.
		/// </summary>
		private async Task<IEnumerable<KnownCitationStyle>> SimpleSearchQueryCitationStyleAsync(CancellationToken cancellationToken)
		{
			try
			{
				var simpleQuery = new CitationStyleInfoQuery();

				// Blank or whitespace-only text adds no name condition.
				if (!string.IsNullOrWhiteSpace(SimpleSearchEnteredFreeTextCriteria))
				{
					simpleQuery.Name = SimpleSearchEnteredFreeTextCriteria;
				}

				// None is the "all" top entry set up in Initialize, so choosing it adds no area
				// condition.
				if (SimpleSearchSelectedConcentrationArea != ConcentrationArea.None)
				{
					simpleQuery.ConcentrationArea = SimpleSearchSelectedConcentrationArea;
				}

				// CitationSystem on the query is a collection; one chosen system adds exactly one
				// entry.
				if (SimpleSearchSelectedCitationSystem != BackOffice.CitationSystem.None)
					simpleQuery.CitationSystem.Add(SimpleSearchSelectedCitationSystem);

				// A blank culture, as from an entry with no culture value, adds no language
				// condition.
				if (!string.IsNullOrWhiteSpace(SimpleSearchSelectedCulture))
					simpleQuery.Culture = SimpleSearchSelectedCulture;

				// The caller's token is passed on, so this search, unlike the initializers, can be
				// cancelled.
				return await Engine.CitationStyleManager.FindAsync(simpleQuery, cancellationToken);
			}
			finally
			{
				// Clearing _searching in finally resets the flag whether FindAsync returns, throws
				// or is cancelled.
				_searching = false;
			}
		}
	}
}
