/*
 * Runs the quick search of the search form and keeps its query editor readable.
 * StartQuickSearchAsync parses the editor text against the default field of the current context,
 * runs it, and shows the results pane only when something matched. When the query targets the
 * default field with a date or a year-like number, it may offer a narrower rewrite and run the
 * search again. Typing in the editor hides the old results once per search and colors recognized
 * field names and operators. The shared flag _quickSearchResultsAreStale is set by the first edit
 * after a search and cleared when the next search ends.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class SearchForm : ProjectShellForm
    {
        #region Types

        /// <summary>
        /// Pairs an entity with one of its property descriptors, plus a full-screen display flag.
        /// </summary>
        class TagClass
        {
            public TagClass(ICitaviEntity citaviEntity, ICitaviPropertyDescriptor property)
            {
                CitaviEntity = citaviEntity;
                Property = property;
            }

            #region Properties

            public ICitaviEntity CitaviEntity { get; set; }

            public ICitaviPropertyDescriptor Property { get; set; }

            public bool ShowFullScreen { get; set; }
            #endregion Properties
        }
        #endregion Types

        #region Variables

        /// <summary>
        /// Matches an optionally quoted name of word characters, hyphens or spaces followed by a
        /// colon; group 1 holds the name without quotes, so "Title": gives Title.
        /// </summary>
        static Regex _fieldRegex = new Regex(@"""?([\w- ]+)""?:");
        /// <summary>
        /// Case-sensitive and without word boundaries, so uppercase AND, OR or NOT are matched
        /// wherever they occur.
        /// </summary>
        static Regex _modifierRegex = new Regex(@"AND|OR|NOT");

        /// <summary>
        /// Matches whitespace, AND, OR, parentheses or a colon anywhere in a value.
        /// </summary>
        static Regex _queryEngineNeedsQuotationsMarksRegex = new Regex(@"(\s+|AND|OR|\(|\)|\:)", RegexOptions.CultureInvariant);
        /// <summary>
        /// Splits an optional leading comparison from its value: "  &gt;= 2000" gives
        /// RelationalOperator1 "&gt;", RelationalOperator2 "=" and Value "2000"; without an
        /// operator the match fails.
        /// </summary>
        static Regex _queryEngineRelationalOperatorRegex = new Regex(@"^\s*(?<RelationalOperator1>>|<|=)\s*(?<RelationalOperator2>=)?\s*(?<Value>.*)", RegexOptions.ExplicitCapture | RegexOptions.CultureInvariant);
        #endregion Variables

        #region Methods

        /// <summary>
        /// Any result or failure is shown to the user here rather than thrown, except that cloud
        /// API errors show their own dialog and end the method before the refinement check.
        /// </summary>
        async Task StartQuickSearchAsync()
        {
            Query query = null;
            List<ICitaviEntity> searchResults = null;
            var checkForIrrelevantDateTimeMatches = false;

            try
            {
                Cursor = Cursors.WaitCursor;
                SuspendGui();

                Application.DoEvents();

                // Pumps messages until the background worker is done, so the query does not start
                // while that worker is still running.
                while (searchListBackgroundWorker.IsBusy)
                {
                    Application.DoEvents();
                }

                try
                {
                    query = QueryParser.Parse(GetDefaultField(_searchInContext), quickSearchCriteriaEditor.Text, false);
                    searchResults = await ExecuteAsync(query);

                    // Hiding the pane on an empty result is what later selects the no-result
                    // message instead of the refinement check.
                    quickSearchResultsSplitContainer.Visible = searchResults.Any();
                }
                catch (OperationCanceledException) { /* ignored */ }
                catch (CitaviWebApiException exception) { Program.ShowCloudExceptionDialog(this, exception); return; }
                catch (NotConnectedToCloudException ex) { MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
                catch (ParserException exception) { MessageBox.Show(this, GetParserExceptionText(exception), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
                catch (Exception exception) when (exception is ArgumentException || exception is ArgumentNullException) { MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
                catch (Exception exception)
                {
                    Telemetry.TrackException(exception, SeverityLevel.Information, ExceptionFlow.Handled);
                    MessageBox.Show(this, Strings.SearchForm_InvalidQuery, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Clearing the flag lets the next edit in the editor hide these results again.
                _quickSearchResultsAreStale = false;

                ResumeGui();
                Cursor = Cursors.Default;
                // searchResults stays null when parsing or execution failed, so the no-result
                // message appears only for a search that really ran and found nothing.
                if (query != null && quickSearchResultsSplitContainer.Visible) checkForIrrelevantDateTimeMatches = true;
                else if (searchResults != null) MessageBox.Show(this, GetNoResultMessage(_searchInContext), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (checkForIrrelevantDateTimeMatches)
            {
                switch (query.QueryType)
                {
                    case QueryType.DateTimeQuery:
                        var dateTimeQuery = query as DateTimeQuery;
                        // Only a date term on the default field is checked, that is, one the user
                        // did not qualify with a field name.
                        if (dateTimeQuery != null && dateTimeQuery.DateTimeTerm.Field == GetDefaultField(_searchInContext))
                        {
                            // The text is parsed again so the field of this copy can be changed
                            // without altering the query that produced the current results.
                            var compareQuery = QueryParser.Parse(GetDefaultField(_searchInContext), quickSearchCriteriaEditor.Text, false);
                            var compareDateTimeQuery = compareQuery as DateTimeQuery;
                            if (compareDateTimeQuery != null)
                            {
                                compareDateTimeQuery.DateTimeTerm.ChangeField("d", GetDefaultField(_searchInContext));

                                var compareSearchResults = await QueryEngine.CollectAsync(_searchList, compareDateTimeQuery, GetQuerySettings());
                                // Prompts when the narrower search finds something but under half
                                // as many items, using integer division: 15 of 40 gives 37 and
                                // prompts, 20 of 40 gives 50 and does not. searchResults.Count is
                                // non-zero here because the pane is visible only when it has
                                // items.
                                if (compareSearchResults.Any() && compareSearchResults.Count * 100 / searchResults.Count < 50)
                                {
                                    if (MessageBox.Show(this, Strings.SearchForm_RefineDateSearch, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                    {
                                        // Setting the text raises TextChanged, which marks the
                                        // results stale and clears them before the search runs
                                        // again.
                                        quickSearchCriteriaEditor.Text = compareQuery.ToString();

                                        // Re-Do the search with corrected value.
                                        quickSearchStartButton_Click(null, EventArgs.Empty);
                                    }
                                }
                            }
                        }

                        break;
                    case QueryType.NumberQuery:
                        var numberQuery = query as NumberQuery;
                        if (numberQuery != null && numberQuery.NumberTerm.Field == GetDefaultField(_searchInContext))
                        {
                            // Check if user enterd only a val that looks like a year -- But not if the number is negative.
                            if (numberQuery.NumberTerm.Number == Math.Abs(numberQuery.NumberTerm.Number) && numberQuery.NumberTerm.Number > 1900 && numberQuery.NumberTerm.Number < DateTime.Today.Year + 10)
                            {
                                var compareQuery = QueryParser.Parse(GetDefaultField(_searchInContext), quickSearchCriteriaEditor.Text, false);
                                var compareNumberQuery = compareQuery as NumberQuery;
                                if (compareNumberQuery != null)
                                {
                                    compareNumberQuery.NumberTerm.ChangeField("d", GetDefaultField(_searchInContext));

                                    var compareSearchResults = await QueryEngine.CollectAsync(_searchList, compareNumberQuery, GetQuerySettings());
                                    if (compareSearchResults.Any() && compareSearchResults.Count * 100 / searchResults.Count < 50)
                                    {
                                        if (MessageBox.Show(this, Strings.SearchForm_RefineNumberSearch, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                        {
                                            quickSearchCriteriaEditor.Text = compareQuery.ToString();

                                            // Re-Do the search with corrected value.
                                            quickSearchStartButton_Click(null, EventArgs.Empty);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }

        void quickSearchCriteriaEditor_Enter(object sender, EventArgs e)
        {
            // Lets Enter start the quick search while the editor has focus; Leave removes it
            // again.
            AcceptButton = quickSearchStartButton;
            ChangeHelpContext(sender, e);
        }
        void quickSearchCriteriaEditor_Leave(object sender, EventArgs e)
        {
            AcceptButton = null;
        }

        /// <summary>
        /// Also called for the text written back by a refinement, which clears the results shown
        /// before the new search.
        /// </summary>
        async void quickSearchCriteriaEditor_TextChanged(object sender, EventArgs e)
        {
            // True only on the first change after a search, so the results are cleared once rather
            // than on every keystroke.
            var _hideResults = false;

            quickSearchStartButton.Enabled = !string.IsNullOrEmpty(quickSearchCriteriaEditor.Text);

            if (!_quickSearchResultsAreStale)
            {
                _quickSearchResultsAreStale = true;
                _hideResults = true;
            }

            if (_quickSearchResultsAreStale && _hideResults)
            {
                await ClearSearchResultsDisplayAsync(SearchFormWorkspace.Quick);
            }

            // Suppress highlighting if IME input is used.
            if (InputLanguage.CurrentInputLanguage.Culture.HasImeInput()) return;

            // Save selection.
            var selectionStart = quickSearchCriteriaEditor.SelectionStart;
            var selectionLength = quickSearchCriteriaEditor.SelectionLength;

            // Reset formatting to black.
            quickSearchCriteriaEditor.SelectAll();
            quickSearchCriteriaEditor.SelectionColor = Color.Black;

            // Each match spans any quotes and the colon; it is colored only when the name is a
            // known search field.
            foreach (Match match in _fieldRegex.Matches(quickSearchCriteriaEditor.Text))
            {
                if (VirtualSearchField.Exists(match.Groups[1].Value))
                {
                    quickSearchCriteriaEditor.Select(match.Index, match.Length);
                    quickSearchCriteriaEditor.SelectionColor = Color.Blue;
                }
            }

            // Operators are colored after field names, so an operator inside a name that was
            // colored blue turns gray.
            foreach (Match match in _modifierRegex.Matches(quickSearchCriteriaEditor.Text))
            {
                quickSearchCriteriaEditor.Select(match.Index, match.Length);
                quickSearchCriteriaEditor.SelectionColor = KnownColors.DarkLineGray;
            }

            // Restore selection.
            quickSearchCriteriaEditor.Select(selectionStart, selectionLength);
            // Resets the color at the caret so further typing appears in black.
            quickSearchCriteriaEditor.SelectionColor = Color.Black;
        }
        /// <summary>
        /// Also called directly with a null sender when a refinement is accepted; as an async void
        /// handler it returns to the caller at the first await.
        /// </summary>
        async void quickSearchStartButton_Click(object sender, EventArgs e)
        {
            await StartQuickSearchAsync();
        }
        #endregion Methods
    }
}
