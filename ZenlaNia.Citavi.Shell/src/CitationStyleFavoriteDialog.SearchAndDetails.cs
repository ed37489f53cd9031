/*
 * Part of the citation style dialog that turns the advanced-search form selections into a
 * citation-style query and runs it through Engine.CitationStyleManager. It also fills the shared
 * help box and a preview control with details of the style selected in the advanced or the simple
 * search. For these details it looks up the selected style's Id in KnownCitationStyleCache and
 * uses that entry's help text and preview when they are present, fetching from the manager
 * otherwise. Each details refresh turns its wait state on before starting the help and preview
 * tasks, and the preview task or an error handler turns it off. The search resets the _searching
 * flag when it ends, and Escape closes the dialog.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ControlTexts = ZenlaNia.Resources.ControlTexts;

namespace ZenlaNia.Citavi.Shell
{
	public partial class CitationStyleFavoriteDialog : ProjectShellForm
    {
        /// <summary>
        /// Builds one CitationStyleInfoQuery from the current advanced-search selections and
        /// returns the styles FindAsync reports for it. Every form group set to Indifferent is
        /// skipped, so that group's query property keeps whatever value the new query object starts
        /// with. The place-of-references block must run before the short-reference-type block,
        /// because the latter adds to or trims the CitationSystem entries the former added.
        /// </summary>
        private async Task<IEnumerable<KnownCitationStyle>> AdvancedSearchQueryCitationStyle()
        {
            // The finally block clears _searching whether the query build or FindAsync succeeds,
            // throws or is abandoned.
            try
            {
                // Each block below fills only the query properties tied to one form group, so the
                // groups can be changed independently except for the CitationSystem pair noted
                // above.
                var advancedQuery = new CitationStyleInfoQuery();

                //Form: Textsuche
                if (!string.IsNullOrWhiteSpace(AdvancedSearchSelectedCulture))
                    advancedQuery.Culture = AdvancedSearchSelectedCulture;

                //Form: Ort der Referenz
                if (AdvancedSearchSelectedPlaceOfReferences != StyleFinderPlaceOfReferences.Indifferent)
                {
                    // Both bibliography variants require a bibliography with full references and
                    // accept all three citation systems of their kind, in text or in footnotes.
                    if (AdvancedSearchSelectedPlaceOfReferences == StyleFinderPlaceOfReferences.InTextAndBibliography)
                    {
                        advancedQuery.GeneralUsesBibliography = StyleFinderStyleUsesProperty.Yes;
                        advancedQuery.GeneralUsesFullReferenceInBibliography = StyleFinderStyleUsesProperty.Yes;
                        advancedQuery.CitationSystem.Add(CitationSystem.InTextCitation);
                        advancedQuery.CitationSystem.Add(CitationSystem.InTextCitationKey);
                        advancedQuery.CitationSystem.Add(CitationSystem.InTextReferenceNumber);
                    }
                    else if (AdvancedSearchSelectedPlaceOfReferences == StyleFinderPlaceOfReferences.InFootnotesAndBibliography)
                    {
                        advancedQuery.GeneralUsesBibliography = StyleFinderStyleUsesProperty.Yes;
                        advancedQuery.GeneralUsesFullReferenceInBibliography = StyleFinderStyleUsesProperty.Yes;
                        advancedQuery.CitationSystem.Add(CitationSystem.FootnoteCitation);
                        advancedQuery.CitationSystem.Add(CitationSystem.FootnoteCitationKey);
                        advancedQuery.CitationSystem.Add(CitationSystem.FootnoteFullCitation);
                    }
                    else if (AdvancedSearchSelectedPlaceOfReferences == StyleFinderPlaceOfReferences.OnlyInFootnotes)
                    {
                        // Footnote-only styles are matched by having no bibliography and full
                        // references in the footnote, with FootnoteFullCitation as the only
                        // citation system added.
                        advancedQuery.GeneralUsesBibliography = StyleFinderStyleUsesProperty.No;
                        advancedQuery.GeneralUsesFullReferenceInFootnote = StyleFinderStyleUsesProperty.Yes;
                        advancedQuery.CitationSystem.Add(CitationSystem.FootnoteFullCitation);
                    }
                }


                //Form: Short reference type
                if (AdvancedSearchSelectedShortReferenceType != StyleFinderShortReferenceType.Indifferent)
                {
                    // With no place chosen, this switch adds the citation systems that fit the
                    // short reference type. With a place chosen, it instead removes from the
                    // systems added above those that don't fit, leaving their intersection.
                    switch (AdvancedSearchSelectedShortReferenceType)
                    {
                        // Example: InFootnotesAndBibliography added FootnoteCitation,
                        // FootnoteCitationKey and FootnoteFullCitation, and the removals below
                        // leave only FootnoteCitation. For OnlyInFootnotes the single added
                        // FootnoteFullCitation is removed, so no system remains.
                        case StyleFinderShortReferenceType.AuthorYear:
                            // With no place chosen, author-year is accepted both in text and in
                            // footnotes.
                            if (AdvancedSearchSelectedPlaceOfReferences == StyleFinderPlaceOfReferences.Indifferent)
                            {
                                advancedQuery.CitationSystem.Add(CitationSystem.InTextCitation);
                                advancedQuery.CitationSystem.Add(CitationSystem.FootnoteCitation);
                            }
                            else
                            {
                                advancedQuery.CitationSystem.Remove(CitationSystem.FootnoteCitationKey);
                                advancedQuery.CitationSystem.Remove(CitationSystem.FootnoteFullCitation);
                                advancedQuery.CitationSystem.Remove(CitationSystem.InTextCitationKey);
                                advancedQuery.CitationSystem.Remove(CitationSystem.InTextReferenceNumber);
                                advancedQuery.CitationSystem.Remove(CitationSystem.Other);
                            }
                            break;
                        // Example: InTextAndBibliography added InTextCitation, InTextCitationKey
                        // and InTextReferenceNumber, and the removals below leave
                        // InTextReferenceNumber. Either footnote place loses every added system.
                        case StyleFinderShortReferenceType.ReferenceNumbers:
                            // Reference numbers are matched only as the in-text system, even with
                            // no place chosen.
                            if (AdvancedSearchSelectedPlaceOfReferences == StyleFinderPlaceOfReferences.Indifferent)
                            {
                                advancedQuery.CitationSystem.Add(CitationSystem.InTextReferenceNumber);
                            }
                            else
                            {
                                advancedQuery.CitationSystem.Remove(CitationSystem.InTextCitation);
                                advancedQuery.CitationSystem.Remove(CitationSystem.InTextCitationKey);
                                advancedQuery.CitationSystem.Remove(CitationSystem.FootnoteFullCitation);
                                advancedQuery.CitationSystem.Remove(CitationSystem.FootnoteCitation);
                                advancedQuery.CitationSystem.Remove(CitationSystem.FootnoteCitationKey);
                                advancedQuery.CitationSystem.Remove(CitationSystem.Other);
                            }

                            break;
                        // Example: InTextAndBibliography leaves InTextCitationKey and
                        // InFootnotesAndBibliography leaves FootnoteCitationKey after the removals
                        // below.
                        case StyleFinderShortReferenceType.CitationKey:
                            // With no place chosen, citation keys are accepted both in text and in
                            // footnotes.
                            if (AdvancedSearchSelectedPlaceOfReferences == StyleFinderPlaceOfReferences.Indifferent)
                            {
                                advancedQuery.CitationSystem.Add(CitationSystem.InTextCitationKey);
                                advancedQuery.CitationSystem.Add(CitationSystem.FootnoteCitationKey);
                            }
                            else
                            {
                                advancedQuery.CitationSystem.Remove(CitationSystem.InTextCitation);
                                advancedQuery.CitationSystem.Remove(CitationSystem.InTextReferenceNumber);
                                advancedQuery.CitationSystem.Remove(CitationSystem.FootnoteFullCitation);
                                advancedQuery.CitationSystem.Remove(CitationSystem.FootnoteCitation);
                                advancedQuery.CitationSystem.Remove(CitationSystem.Other);
                            }

                            break;
                    }
                }


                //Form: Order of reference numbers
                if (AdvancedSearchSelectedOrderOfReferenceNumbers != StyleFinderOrderOfReferenceNumbers.Indifferent)
                {
                    // The sorting entries added here act as the accepted bibliography sort orders.
                    switch (AdvancedSearchSelectedOrderOfReferenceNumbers)
                    {
                        // Numbering in order of citation corresponds to a bibliography sorted by
                        // citation.
                        case StyleFinderOrderOfReferenceNumbers.OrderOfCitation:
                            advancedQuery.GeneralBibliographySorting.Add(StyleFinderBibliographySorting.Citation);
                            break;
                        // Numbering in bibliography order accepts every sort order other than
                        // Citation, namely author, year, title or other.
                        case StyleFinderOrderOfReferenceNumbers.OrderOfBibliography:
                            advancedQuery.GeneralBibliographySorting.Add(StyleFinderBibliographySorting.Author);
                            advancedQuery.GeneralBibliographySorting.Add(StyleFinderBibliographySorting.Year);
                            advancedQuery.GeneralBibliographySorting.Add(StyleFinderBibliographySorting.Title);
                            advancedQuery.GeneralBibliographySorting.Add(StyleFinderBibliographySorting.Other);
                            break;
                    }
                }


                //Form: Author's name order
                if (AdvancedSearchSelectedFullReferenceAuthorsNameOrder != StyleFinderFullReferenceAuthorsNameOrder.Indifferent)
                {
                    // Each choice adds the accepted person name orders for book authors in the
                    // bibliography.
                    switch (AdvancedSearchSelectedFullReferenceAuthorsNameOrder)
                    {
                        case StyleFinderFullReferenceAuthorsNameOrder.LastNameOnly:
                            advancedQuery.BibliographyBookAuthorsNameOrder.Add(StyleFinderPersonNameOrder.LastNameOnly);
                            break;
                        // This choice accepts last-first order both with and without a comma
                        // between the names.
                        case StyleFinderFullReferenceAuthorsNameOrder.LastNameFirstName:
                            advancedQuery.BibliographyBookAuthorsNameOrder.Add(StyleFinderPersonNameOrder.LastNameFirstName);
                            advancedQuery.BibliographyBookAuthorsNameOrder.Add(StyleFinderPersonNameOrder.LastNameCommaFirstName);
                            break;
                        case StyleFinderFullReferenceAuthorsNameOrder.FirstNameLastName:
                            advancedQuery.BibliographyBookAuthorsNameOrder.Add(StyleFinderPersonNameOrder.FirstNameLastName);
                            break;
                    }
                }


                //Form: Author's name separator
                if (AdvancedSearchSelectedFullReferenceAuthorsNameSeparator != StyleFinderFullReferenceAuthorsSeparator.Indifferent)
                {
                    // Each choice adds the accepted separators between book authors in the
                    // bibliography.
                    switch (AdvancedSearchSelectedFullReferenceAuthorsNameSeparator)
                    {
                        case StyleFinderFullReferenceAuthorsSeparator.Comma:
                            advancedQuery.BibliographyBookAuthorsSeparator.Add(StyleFinderEnumerationSeparator.Comma);
                            break;
                        case StyleFinderFullReferenceAuthorsSeparator.Semicolon:
                            advancedQuery.BibliographyBookAuthorsSeparator.Add(StyleFinderEnumerationSeparator.Semicolon);
                            break;
                        case StyleFinderFullReferenceAuthorsSeparator.Slash:
                            advancedQuery.BibliographyBookAuthorsSeparator.Add(StyleFinderEnumerationSeparator.ForwardSlash);
                            break;
                        // Other is broadened to also accept styles with no separator or an unknown
                        // separator.
                        case StyleFinderFullReferenceAuthorsSeparator.Other:
                            advancedQuery.BibliographyBookAuthorsSeparator.Add(StyleFinderEnumerationSeparator.Other);
                            advancedQuery.BibliographyBookAuthorsSeparator.Add(StyleFinderEnumerationSeparator.NoSeparator);
                            advancedQuery.BibliographyBookAuthorsSeparator.Add(StyleFinderEnumerationSeparator.Unknown);
                            break;
                    }

                }

                //Form: Author's last name format
                if (AdvancedSearchSelectedFullReferenceAuthorsLastNameFontStyle != StyleFinderFullReferenceAuthorsLastNameFontStyle.Indifferent)
                {
                    // Each choice adds exactly one accepted font style for authors' last names.
                    switch (AdvancedSearchSelectedFullReferenceAuthorsLastNameFontStyle)
                    {
                        case StyleFinderFullReferenceAuthorsLastNameFontStyle.Neutral:
                            advancedQuery.BibliographyBookAuthorsLastNameFontStyle.Add(StyleFinderBasicFontStyle.Neutral);
                            break;
                        case StyleFinderFullReferenceAuthorsLastNameFontStyle.Bold:
                            advancedQuery.BibliographyBookAuthorsLastNameFontStyle.Add(StyleFinderBasicFontStyle.Bold);
                            break;
                        case StyleFinderFullReferenceAuthorsLastNameFontStyle.Italics:
                            advancedQuery.BibliographyBookAuthorsLastNameFontStyle.Add(StyleFinderBasicFontStyle.Italics);
                            break;
                        case StyleFinderFullReferenceAuthorsLastNameFontStyle.SmallCaps:
                            // The SmallCaps choice is queried as the SmallCaps font style.
                            advancedQuery.BibliographyBookAuthorsLastNameFontStyle.Add(StyleFinderBasicFontStyle.SmallCaps);
                            break;
                    }

                }

                //Form: Author's first name format
                if (AdvancedSearchSelectedFullReferenceAuthorsFirstNameFormat != StyleFinderFullReferenceAuthorsFirstNameFormat.Indifferent)
                {
                    // Each choice adds exactly one accepted first-name format, mapped one to one
                    // onto the matching StyleFinderPersonFirstNameFormat value.
                    switch (AdvancedSearchSelectedFullReferenceAuthorsFirstNameFormat)
                    {
                        case StyleFinderFullReferenceAuthorsFirstNameFormat.Full:
                            advancedQuery.BibliographyBookAuthorsFirstNameFormat.Add(StyleFinderPersonFirstNameFormat.Full);
                            break;
                        case StyleFinderFullReferenceAuthorsFirstNameFormat.Abbreviated:
                            advancedQuery.BibliographyBookAuthorsFirstNameFormat.Add(StyleFinderPersonFirstNameFormat.Abbreviated);
                            break;
                        case StyleFinderFullReferenceAuthorsFirstNameFormat.AbbreviatedNoPeriod:
                            advancedQuery.BibliographyBookAuthorsFirstNameFormat.Add(StyleFinderPersonFirstNameFormat.AbbreviatedNoPeriod);
                            break;
                        case StyleFinderFullReferenceAuthorsFirstNameFormat.AbbreviatedCompact:
                            advancedQuery.BibliographyBookAuthorsFirstNameFormat.Add(StyleFinderPersonFirstNameFormat.AbbreviatedCompact);
                            break;
                        case StyleFinderFullReferenceAuthorsFirstNameFormat.Compact:
                            advancedQuery.BibliographyBookAuthorsFirstNameFormat.Add(StyleFinderPersonFirstNameFormat.Compact);
                            break;
                    }

                }

                //Form: Book title format
                if (AdvancedSearchSelectedFullReferenceBookTitleFormat != StyleFinderFullReferenceBookTitleFormat.Indifferent)
                {
                    // Each title choice sets both the font style and the quotation-mark flag, so a
                    // plain choice such as Italics also requires No for quotation marks, and
                    // styles that add them are excluded.
                    switch (AdvancedSearchSelectedFullReferenceBookTitleFormat)
                    {
                        case StyleFinderFullReferenceBookTitleFormat.Neutral:
                            advancedQuery.BibliographyBookTitleFontStyle.Add(StyleFinderBasicFontStyle.Neutral);
                            advancedQuery.BibliographyBookTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.No;
                            break;
                        case StyleFinderFullReferenceBookTitleFormat.NeutralInQuotationMarks:
                            advancedQuery.BibliographyBookTitleFontStyle.Add(StyleFinderBasicFontStyle.Neutral);
                            advancedQuery.BibliographyBookTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.Yes;
                            break;
                        case StyleFinderFullReferenceBookTitleFormat.Italics:
                            advancedQuery.BibliographyBookTitleFontStyle.Add(StyleFinderBasicFontStyle.Italics);
                            advancedQuery.BibliographyBookTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.No;
                            break;
                        case StyleFinderFullReferenceBookTitleFormat.ItalicsInQuotationMarks:
                            advancedQuery.BibliographyBookTitleFontStyle.Add(StyleFinderBasicFontStyle.Italics);
                            advancedQuery.BibliographyBookTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.Yes;
                            break;
                    }

                }

                //Form: Specifiy publisher?
                if (AdvancedSearchSelectedFullReferenceBookUsesPublisher != StyleFinderFullReferenceBookUsesPublisher.Indifferent)
                {
                    // Yes and No map directly onto the publisher property.
                    switch (AdvancedSearchSelectedFullReferenceBookUsesPublisher)
                    {
                        case StyleFinderFullReferenceBookUsesPublisher.Yes:
                            advancedQuery.BibliographyBookUsesPublisher = StyleFinderStyleUsesProperty.Yes;
                            break;
                        case StyleFinderFullReferenceBookUsesPublisher.No:
                            advancedQuery.BibliographyBookUsesPublisher = StyleFinderStyleUsesProperty.No;
                            break;
                    }

                }

                //Form: Specifiy edition?
                if (AdvancedSearchSelectedFullReferenceBookUsesEdition != StyleFinderFullReferenceBookUsesEdition.Indifferent)
                {
                    // Plain Yes also sets No for superscript, so styles that print the edition as
                    // superscript are excluded. For No the superscript property is left unset,
                    // since there is no edition to format.
                    switch (AdvancedSearchSelectedFullReferenceBookUsesEdition)
                    {
                        case StyleFinderFullReferenceBookUsesEdition.Yes:
                            advancedQuery.BibliographyBookUsesEdition = StyleFinderStyleUsesProperty.Yes;
                            advancedQuery.BibliographyBookEditionUsesSuperscript = StyleFinderStyleUsesProperty.No;
                            break;
                        case StyleFinderFullReferenceBookUsesEdition.YesAsSuperscript:
                            advancedQuery.BibliographyBookUsesEdition = StyleFinderStyleUsesProperty.Yes;
                            advancedQuery.BibliographyBookEditionUsesSuperscript = StyleFinderStyleUsesProperty.Yes;
                            break;
                        case StyleFinderFullReferenceBookUsesEdition.No:
                            advancedQuery.BibliographyBookUsesEdition = StyleFinderStyleUsesProperty.No;
                            break;
                    }

                }

                //Form: Article title format
                if (AdvancedSearchSelectedFullReferenceJournalArticleTitleFormat != StyleFinderFullReferenceJournalArticleTitleFormat.Indifferent)
                {
                    // Same pairing of font style and quotation-mark flag as for book titles,
                    // applied to journal article titles.
                    switch (AdvancedSearchSelectedFullReferenceJournalArticleTitleFormat)
                    {
                        case StyleFinderFullReferenceJournalArticleTitleFormat.Neutral:
                            advancedQuery.BibliographyJournalArticleTitleFontStyle.Add(StyleFinderBasicFontStyle.Neutral);
                            advancedQuery.BibliographyJournalArticleTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.No;
                            break;
                        case StyleFinderFullReferenceJournalArticleTitleFormat.NeutralInQuotationMarks:
                            advancedQuery.BibliographyJournalArticleTitleFontStyle.Add(StyleFinderBasicFontStyle.Neutral);
                            advancedQuery.BibliographyJournalArticleTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.Yes;
                            break;
                        case StyleFinderFullReferenceJournalArticleTitleFormat.Italics:
                            advancedQuery.BibliographyJournalArticleTitleFontStyle.Add(StyleFinderBasicFontStyle.Italics);
                            advancedQuery.BibliographyJournalArticleTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.No;
                            break;
                        case StyleFinderFullReferenceJournalArticleTitleFormat.ItalicsInQuotationMarks:
                            advancedQuery.BibliographyJournalArticleTitleFontStyle.Add(StyleFinderBasicFontStyle.Italics);
                            advancedQuery.BibliographyJournalArticleTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.Yes;
                            break;
                    }

                }

                //Form: Periodical name format
                if (AdvancedSearchSelectedFullReferenceJournalArticleJournalNameFormat != StyleFinderFullReferenceJournalArticleJournalNameFormat.Indifferent)
                {
                    // The two plain choices accept any of Neutral, Bold, AllCaps and SmallCaps,
                    // while the italic choices accept only Italics. Abbreviation is fixed per
                    // choice, so the name format and abbreviation are filtered together.
                    switch (AdvancedSearchSelectedFullReferenceJournalArticleJournalNameFormat)
                    {
                        case StyleFinderFullReferenceJournalArticleJournalNameFormat.FullName:
                            advancedQuery.BibliographyJournalArticlePeriodicalNameUsesAbbreviation = StyleFinderStyleUsesProperty.No;
                            advancedQuery.BibliographyJournalArticlePeriodicalNameFontStyle.Add(StyleFinderBasicFontStyle.Neutral);
                            advancedQuery.BibliographyJournalArticlePeriodicalNameFontStyle.Add(StyleFinderBasicFontStyle.Bold);
                            advancedQuery.BibliographyJournalArticlePeriodicalNameFontStyle.Add(StyleFinderBasicFontStyle.AllCaps);
                            advancedQuery.BibliographyJournalArticlePeriodicalNameFontStyle.Add(StyleFinderBasicFontStyle.SmallCaps);
                            break;
                        case StyleFinderFullReferenceJournalArticleJournalNameFormat.FullNameItalics:
                            advancedQuery.BibliographyJournalArticlePeriodicalNameUsesAbbreviation = StyleFinderStyleUsesProperty.No;
                            advancedQuery.BibliographyJournalArticlePeriodicalNameFontStyle.Add(StyleFinderBasicFontStyle.Italics);
                            break;
                        case StyleFinderFullReferenceJournalArticleJournalNameFormat.AbbreviatedName:
                            advancedQuery.BibliographyJournalArticlePeriodicalNameUsesAbbreviation = StyleFinderStyleUsesProperty.Yes;
                            advancedQuery.BibliographyJournalArticlePeriodicalNameFontStyle.Add(StyleFinderBasicFontStyle.Neutral);
                            advancedQuery.BibliographyJournalArticlePeriodicalNameFontStyle.Add(StyleFinderBasicFontStyle.Bold);
                            advancedQuery.BibliographyJournalArticlePeriodicalNameFontStyle.Add(StyleFinderBasicFontStyle.AllCaps);
                            advancedQuery.BibliographyJournalArticlePeriodicalNameFontStyle.Add(StyleFinderBasicFontStyle.SmallCaps);
                            break;
                        case StyleFinderFullReferenceJournalArticleJournalNameFormat.AbbreviatedNameItalics:
                            advancedQuery.BibliographyJournalArticlePeriodicalNameUsesAbbreviation = StyleFinderStyleUsesProperty.Yes;
                            advancedQuery.BibliographyJournalArticlePeriodicalNameFontStyle.Add(StyleFinderBasicFontStyle.Italics);
                            break;
                    }

                }


                // CancellationToken.None means this search cannot be cancelled through a token.
                // Exceptions from FindAsync reach the caller after the finally block has run.
                return await Engine.CitationStyleManager.FindAsync(advancedQuery, CancellationToken.None);
            }
            finally
            {
                // Cleared here so the flag drops even when the search throws.
                _searching = false;
            }
        }

        /// <summary>
        /// Handles Escape at the form level, so it closes the dialog whichever control has focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				// Returning true marks the key as handled, so the base implementation does not
				// also process it.
				this.Close();
				return true;
			}
			// Every other key goes through the normal command-key handling.
			return base.ProcessCmdKey(ref msg, keyData);
		}
		/// <summary>
		/// Refreshes the help box, preview and preview title for the style selected in the advanced
		/// search. Cancellation is logged as a warning and swallowed, while any other failure
		/// clears the wait state and is rethrown to the awaiting caller.
		/// </summary>
		private async Task RefreshAdvancedSearchCitationStyleDetails()
		{
			//----------------
			// Selected style
			//----------------
			if (AdvancedSearchSelectedKnownCitationStyle is null)
			{
				// With nothing selected, the wait indicator, help box, preview and title all go
				// back to their empty state before returning.
				ShowAdvancedSearchCitationStylePreviewWaitState(false);

				this.helpBox.ShowHelp(HelpContext.None);
				this.advancedSearchCitationStylePreviewControl.Reset();
				this.advancedSearchPreviewTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_previewTitleLabel;
				return;
			}

			// The wait state is turned on before the lookup. On success the preview helper turns
			// it off, and on failure the catch blocks do.
			try
			{
				// The cache lookup by Id yields null when the style is not cached, and both
				// helpers accept null and then fetch from the manager. Both run together, so the
				// help text and the preview can arrive in either order.
				ShowAdvancedSearchCitationStylePreviewWaitState(true);

				//Try to get data from cached styles
				var cachedStyle = KnownCitationStyleCache.FirstOrDefault(item => item.Id == AdvancedSearchSelectedKnownCitationStyle.Id);
				//HelpContext and Preview
				await Task.WhenAll(
					RefreshAdvancedSearchhCitationStyleHelpBox(cachedStyle),
					RefreshAdvancedSearchCitationStylePreview(cachedStyle)
				);
			}
			catch (OperationCanceledException ignored)
			{
				// Cancellation is recorded as a warning and not passed on.
				ShowAdvancedSearchCitationStylePreviewWaitState(false);
				Telemetry.TrackException(ignored, SeverityLevel.Warning, ExceptionFlow.Eat);
			}
			catch (Exception)
			{
				// Clears the wait indicator before rethrowing, so a failed load does not leave it
				// showing.
				ShowAdvancedSearchCitationStylePreviewWaitState(false);
				throw;
			}
		}
		/// <summary>
		/// Shows the selected style's help text under the FullReference context, taken from the
		/// cache entry when it has one and fetched otherwise. This method does not touch the wait
		/// state.
		/// </summary>
		private async Task RefreshAdvancedSearchhCitationStyleHelpBox(KnownCitationStyle cachedStyle)
		{
			if (cachedStyle?.HelpContext != null)
			{
				this.helpBox.ShowHelp(HelpContext.FullReference);
				this.helpBox.SetHelpText(cachedStyle.HelpContext);
			}
			else
			{
				// The fetch is started before the box is cleared, so the request is already
				// running while the box shows the context with empty text.
				var getHelpBoxTextTask = Engine.CitationStyleManager.GetCitationStyleHelpContextAsync(AdvancedSearchSelectedKnownCitationStyle, CancellationToken.None);
				this.helpBox.ShowHelp(HelpContext.FullReference);
				// Clearing here removes text left over from a previously selected style while the
				// new one loads.
				this.helpBox.SetHelpText(string.Empty);
				//Await original task
				var helpContext = await getHelpBoxTextTask;
				// A null result leaves the box showing FullReference with the empty text set
				// above.
				if (helpContext != null)
				{
					this.helpBox.ShowHelp(HelpContext.FullReference);
					this.helpBox.SetHelpText(helpContext);
				}

			}
		}
		/// <summary>
		/// Shows the selected style's preview, from the cache entry when it has one and fetched
		/// otherwise, then sets the title and ends the wait state.
		/// </summary>
		private async Task RefreshAdvancedSearchCitationStylePreview(KnownCitationStyle cachedStyle)
		{
			// A cached style without a preview still goes through the fetch branch, even if its
			// help text came from the cache.
			if (cachedStyle?.Preview != null) //Citation style found in cache?
			{
				this.advancedSearchCitationStylePreviewControl.RefreshPreview(cachedStyle.Preview);
			}
			else
			{
				// If this fetch throws, the title and wait-state lines at the end are skipped and
				// the caller's catch turns the wait state off.
				var getPreviewTask = Engine.CitationStyleManager.GetCitationStylePreviewAsync(AdvancedSearchSelectedKnownCitationStyle, CancellationToken.None);

				var preview = await getPreviewTask;

				// Makes the control visible if it was hidden, before the fetched preview is shown.
				if (this.advancedSearchCitationStylePreviewControl.Visible == false)
					this.advancedSearchCitationStylePreviewControl.Visible = true;
				this.advancedSearchCitationStylePreviewControl.RefreshPreview(preview);
			}
			// The title comes from the selected style, not from the cache entry, in both branches.
			this.advancedSearchPreviewTitleLabel.Text = AdvancedSearchSelectedKnownCitationStyle.Name;
			// Turning the wait state off here ends the wait on the success path, even if the help
			// text is still loading.
			ShowAdvancedSearchCitationStylePreviewWaitState(false);
		}
		/// <summary>
		/// The simple-search counterpart of the advanced details refresh, using the same cache
		/// lookup and the same pair of concurrent tasks. Unlike the advanced refresh, it rethrows
		/// nothing.
		/// </summary>
		private async Task RefreshSimpleSearchCitationStyleDetails()
		{
			//----------------
			// Selected style
			//----------------
			if (SimpleSearchSelectedKnownCitationStyle is null)
			{
				// With nothing selected, the simple-search preview and title are reset, and the
				// shared help box shows no context.
				ShowSimpleSearchCitationStylePreviewWaitState(false);

				this.helpBox.ShowHelp(HelpContext.None);
				this.simpleSearchCitationStylePreviewControl.Reset();
				this.simpleSearchPreviewTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_previewTitleLabel;
				return;
			}

			try
			{
				// The wait state goes on first, and the preview refresh or one of the catch blocks
				// turns it off.
				ShowSimpleSearchCitationStylePreviewWaitState(true);

				//Try to get data from cached styles
				var cachedStyle = KnownCitationStyleCache.FirstOrDefault(item => item.Id == SimpleSearchSelectedKnownCitationStyle.Id);
				//HelpContext and Preview
				await Task.WhenAll(
					RefreshSimpleSearchhCitationStyleHelpBox(cachedStyle),
					RefreshSimpleSearchCitationStylePreview(cachedStyle)
				);
			}
			catch (OperationCanceledException)
			{
				// Cancellation only ends the wait state, and it is not sent to telemetry.
				ShowSimpleSearchCitationStylePreviewWaitState(false);
			}
			catch (Exception ignored)
			{
				// Any other failure is logged as an error and swallowed, so callers of this method
				// never see it.
				Telemetry.TrackException(ignored, SeverityLevel.Error, ExceptionFlow.Eat);
				ShowSimpleSearchCitationStylePreviewWaitState(false);
			}
		}
		/// <summary>
		/// Same as the advanced help-box refresh, except that the box is cleared before the request
		/// is started.
		/// </summary>
		private async Task RefreshSimpleSearchhCitationStyleHelpBox(KnownCitationStyle cachedStyle)
		{
			if (cachedStyle?.HelpContext != null)
			{
				this.helpBox.ShowHelp(HelpContext.FullReference);
				this.helpBox.SetHelpText(cachedStyle.HelpContext);
			}
			else
			{

				// Shows the context with empty text first, so the previous style's help is gone
				// while the fetch runs.
				this.helpBox.ShowHelp(HelpContext.FullReference);
				this.helpBox.SetHelpText(string.Empty);
				//Await original task
				var helpContext = await Engine.CitationStyleManager.GetCitationStyleHelpContextAsync(SimpleSearchSelectedKnownCitationStyle, CancellationToken.None);
				// A null result keeps the empty text set above.
				if (helpContext != null)
				{
					this.helpBox.ShowHelp(HelpContext.FullReference);
					this.helpBox.SetHelpText(helpContext);
				}

			}
		}
	}
}
