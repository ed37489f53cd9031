/*
 * Event handlers and helpers for the extended search panel, where each row pairs a field editor
 * with a criteria editor and has optional parenthesis editors. The lists _fieldEditors and
 * _criteriaEditors are parallel, so a row's index in one list finds its partner in the other.
 * Edits in the rows rebuild the query text through BuildExtendedQuery, and text typed into
 * extendedSearchCriteriaEditor is parsed back into rows by BuildExtendedSearchFromQueryAsync. The
 * start button toggles between running the search and clearing the results. The shared flag
 * _eventsEnabled silences most handlers while the code itself changes controls, so programmatic
 * updates do not trigger another rebuild.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Azure;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
  public partial class SearchForm : ProjectShellForm
  {
    #region Methods

    /// <summary>
    /// Chooses how a row's criteria editor behaves for the field selected in that row. Fields with
    /// a fixed set of values get a pick-only list, and every other type, including
    /// VirtualSearchFieldType.Add, falls through to a free-text drop-down.
    /// </summary>
    private void SetDropDownStyle(TextEditor criteriaEditor, VirtualSearchFieldType virtualSearchFieldType)
    {
      switch (virtualSearchFieldType)
      {
        // These field types offer a pick-only list, and list searches keep the typed spaces.
        case VirtualSearchFieldType.AcquisitionSource:
        case VirtualSearchFieldType.Address:
        case VirtualSearchFieldType.AlsoIn:
        case VirtualSearchFieldType.Author:
        case VirtualSearchFieldType.BindingNumber:
        case VirtualSearchFieldType.BiographyAuthor:
        case VirtualSearchFieldType.Catalog:
        case VirtualSearchFieldType.Classification:
        case VirtualSearchFieldType.CollaborationOrOrganization:
        case VirtualSearchFieldType.Cooperation:
        case VirtualSearchFieldType.Corporation:
        case VirtualSearchFieldType.CorporationAsFormerAuthor:
        case VirtualSearchFieldType.DeleteFlag:
        case VirtualSearchFieldType.Editor:
        case VirtualSearchFieldType.EditorAsFormerPerson:
        case VirtualSearchFieldType.Edition:
        case VirtualSearchFieldType.EPubFlags:
        case VirtualSearchFieldType.EvaluationType:
        case VirtualSearchFieldType.ExecutiveCollaboration:
        case VirtualSearchFieldType.ExecutiveCorporation:
        case VirtualSearchFieldType.Genericity:
        case VirtualSearchFieldType.HasAbstract:
        case VirtualSearchFieldType.HasAttachment:
        case VirtualSearchFieldType.HasAttachments:
        case VirtualSearchFieldType.HasQuotations:
        case VirtualSearchFieldType.InMyWork:
        case VirtualSearchFieldType.Keyword:
        case VirtualSearchFieldType.KeywordAll:
        case VirtualSearchFieldType.KnowledgeField:
        case VirtualSearchFieldType.Language:
        case VirtualSearchFieldType.LockOrganization:
        case VirtualSearchFieldType.Location:
        case VirtualSearchFieldType.OriginalPersons:
        case VirtualSearchFieldType.OtherInvolved:
        case VirtualSearchFieldType.Owner:
        case VirtualSearchFieldType.PeriodicSeries:
        case VirtualSearchFieldType.PerpetratorOrVictim:
        case VirtualSearchFieldType.PlaceOfSpecialInterest:
        case VirtualSearchFieldType.Project:
        case VirtualSearchFieldType.PublishedAs:
        case VirtualSearchFieldType.Publisher:
        case VirtualSearchFieldType.Publishing:
        case VirtualSearchFieldType.RecoveryCode:
        case VirtualSearchFieldType.RecoveryUncertainty:
        case VirtualSearchFieldType.RelatedPersons:
        case VirtualSearchFieldType.Series:
        case VirtualSearchFieldType.SeriesAsFormerSeries:
        case VirtualSearchFieldType.SeriesTitle:
        case VirtualSearchFieldType.SignaturePlace:
        case VirtualSearchFieldType.Subject:
        case VirtualSearchFieldType.Tags:
        case VirtualSearchFieldType.Translators:
        case VirtualSearchFieldType.WrittenIn:
        case VirtualSearchFieldType.Custom:
        case VirtualSearchFieldType.CustomIndexFacet1:
        case VirtualSearchFieldType.CustomIndexFacet2:
          criteriaEditor.DropDownStyle = DropDownStyle.DropDownList;
          criteriaEditor.TrimSpacesOnListBoxSearch = false;
          break;

        // Categories, quotation categories and years also use a pick-only list, but leading and
        // trailing spaces are ignored when searching the list; criteriaEditor_AutoCompleting trims
        // the same three types.
        case VirtualSearchFieldType.Categories:
        case VirtualSearchFieldType.QuotationCategories:
        case VirtualSearchFieldType.Years:
          criteriaEditor.DropDownStyle = DropDownStyle.DropDownList;
          criteriaEditor.TrimSpacesOnListBoxSearch = true;
          break;

        // Free-text fields clear Tag, which the list cases above leave untouched.
        default:
          criteriaEditor.DropDownStyle = DropDownStyle.DropDown;
          criteriaEditor.TrimSpacesOnListBoxSearch = false;
          criteriaEditor.Tag = null;
          break;
      }
    }

    /// <summary>
    /// Works as a toggle. While the definition panel is visible, it parses and runs the query and
    /// then swaps to the results view. Otherwise the button is acting as "new search", so it clears
    /// the shown results.
    /// </summary>
    private async Task StartExtendedSearchAsync()
    {
      //Do an extended search if Extended search definition inner panel controls are shown.
      if (extendedSearchDefinitionInnerPanel.Visible)
      {
        Query query = null;
        List<ICitaviEntity> searchResults = null;

        try
        {
          // The wait cursor and SuspendGui are undone in the finally block whatever the outcome,
          // including the early return for an empty result.
          Cursor = Cursors.WaitCursor;
          SuspendGui();

          // With AcceptButton cleared, Enter does not click the start button while the search is
          // running; it is set again only after a successful search.
          AcceptButton = null;
          Application.DoEvents();

          // Keeps processing window messages until searchListBackgroundWorker has finished, before
          // the query is parsed and run.
          while (searchListBackgroundWorker.IsBusy)
          {
            Application.DoEvents();
          }

          try
          {
            Telemetry.TrackTrace($"SearchForm.Extended.cs > StartExtendedSearch() > Start QueryParser.Parse()", SeverityLevel.Verbose, ("Query text", extendedSearchCriteriaEditor.Text));
            // The default field passed to the parser depends on the current _searchInContext.
            query = QueryParser.Parse(GetDefaultField(_searchInContext), extendedSearchCriteriaEditor.Text, false);
            var queryString = query != null ? query.ToString() : "NULL";
            Telemetry.TrackTrace($"SearchForm.Extended.cs > StartExtendedSearch() > Start Execute(query)", SeverityLevel.Verbose, ("Query", queryString));
            searchResults = await ExecuteAsync(query);

            // With no hits, the definition panel stays visible so the user can change the criteria
            // and try again.
            if (!searchResults.Any())
            {
              MessageBox.Show(this, GetNoResultMessage(_searchInContext), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
              return;
            }

            // Collapses the criteria group box to the height of the quick-search box and drops its
            // bottom anchor, so the results split container can take the freed space.
            extendedSearchDefinitionInnerPanel.Visible = false;
            extendedSearchCriteriaGroupBox.Height = quickSearchCriteriaGroupBox.Height;
            extendedSearchCriteriaGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            extendedSearchResultsSplitContainer.Visible = true;
            extendedSearchStartButton.Enabled = true;
            // The button now carries the "new search" text, and the next click takes the else
            // branch below.
            extendedSearchStartButton.Text = ControlTexts.SearchForm_extendedSearchStartButton_NewSearch;

            AcceptButton = extendedSearchStartButton;

            extendedSearchResultsGrid.Select();

            // Records that the results view is now showing, for use elsewhere in the form.
            _extendedSearchResultsShown = true;
          }
          catch (OperationCanceledException)
          {
            /*Operation canceled*/
          }
          catch (CitaviWebApiException ex)
          {
            Program.ShowCloudExceptionDialog(this, ex);
          }
          catch (NotConnectedToCloudException ex)
          {
            MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          catch (ZenlaNia.Citavi.Search.ParserException ex)
          {
            // Parser errors are logged as handled warnings and shown with a message built from the
            // exception.
            Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Handled);
            MessageBox.Show(this, GetParserExceptionText(ex), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          catch (ArgumentException ex)
          {
            Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Handled);
            MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          catch (Exception ex)
          {
            // Anything not caught above is logged at Error level together with the parsed query,
            // which may still be null if parsing failed, and the user sees a generic invalid-query
            // message.
            Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled, ("query", query));
            MessageBox.Show(this, Strings.SearchForm_InvalidQuery, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
        finally
        {
          // The results count as fresh again after every attempt, failed or empty ones included,
          // so the next edit in BuildExtendedSearchFromQueryAsync clears the display once more.
          _extendedSearchResultsAreStale = false;
          ResumeGui();
          Cursor = Cursors.Default;
        }
      }
      else
      {
        // Reached when results are showing. It clears the extended workspace, and the next click
        // runs a search again.
        try
        {
          SuspendGui();

          await ClearSearchResultsDisplayAsync(SearchFormWorkspace.Extended);

          _extendedSearchResultsShown = false;
        }
        finally
        {
          ResumeGui();
        }
      }
    }

    #endregion

    /// <summary>
    /// Auto-completion rebuilds the query at once instead of waiting for
    /// extendedSearchChangedTimer.
    /// </summary>
    private void extendedSearch_AutoCompleted(object sender, EventArgs e)
    {
      if (_eventsEnabled)
      {
        RefreshForeColor();
        BuildExtendedQuery();
      }
    }

    private void addRowLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (_eventsEnabled)
      {
        AddRow();
      }
    }

    /// <summary>
    /// Unlike most handlers here, this one runs even while _eventsEnabled is false.
    /// </summary>
    private void clearAllFieldsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ClearAllExtendedSearchFields();
    }

    /// <summary>
    /// Accepts only Backspace, Enter, Escape and ')'. Any other key is swallowed through e.Handled
    /// and a warning is shown.
    /// </summary>
    private void closeParenthesisEditor_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (_eventsEnabled)
      {
        switch (e.KeyChar)
        {
          case '\b':          
          case '\r':          
          case '\x001b':
          case ')':
            break;

          default:
            e.Handled = true;

            MessageBox.Show(this, Strings.SearchForm_ClosingParenthesesOnly, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            break;
        }
      }
    }

    private void criteriaEditor_AutoCompleting(object sender, AutoCompletingEventArgs e)
    {
      if (!_eventsEnabled)
        return;

      // Ordinal comparison needs an exact match, so a phrase differing only in case or spacing is
      // left as typed.
      if (string.CompareOrdinal(e.Text, Strings.SearchDropDownExistsText) == 0)
      {
        e.Text = "*";
      }
      else if (string.CompareOrdinal(e.Text, Strings.SearchDropDownNullText) == 0)
      {
        e.Text = "!";
      }
      else if (string.CompareOrdinal(e.Text, Strings.Today) == 0)
      {
        e.Text = "@Today";
      }
      else if (string.CompareOrdinal(e.Text, Strings.TodayOrYesterday) == 0)
      {
        e.Text = ">= @Yesterday";
      }
      else if (string.CompareOrdinal(e.Text, Strings.ThisWeek) == 0)
      {
        e.Text = ">= @FirstOfThisWeek";
      }
      else if (string.CompareOrdinal(e.Text, Strings.LastTwoWeeks) == 0)
      {
        e.Text = ">= @FirstOfLastWeek";
      }
      else if (string.CompareOrdinal(e.Text, Strings.ThisMonth) == 0)
      {
        e.Text = ">= @FirstOfThisMonth";
      }
      else if (string.CompareOrdinal(e.Text, Strings.LastTwoMonths) == 0)
      {
        e.Text = ">= @FirstOfLastMonth";
      }
      else if (string.CompareOrdinal(e.Text, Strings.ThisYear) == 0)
      {
        e.Text = ">= @FirstOfThisYear";
      }
      else if (string.CompareOrdinal(e.Text, Strings.ThisYearAndLastYear) == 0)
      {
        e.Text = ">= @FirstOfLastYear";
      }
      else
      {
        // Finds the field editor in the same row as this criteria editor, to learn which field the
        // value belongs to.
        TextEditor criteriaEditor = (TextEditor)sender;
        TextEditor fieldEditor = _fieldEditors[_criteriaEditors.IndexOf(criteriaEditor)];
        VirtualSearchField field = fieldEditor.SelectedItem as VirtualSearchField;

        if (field != null)
        {
          switch (field.VirtualSearchFieldType)
          {
            // For these types the value is trimmed, so " 2010 " is completed as "2010", matching
            // their TrimSpacesOnListBoxSearch setting.
            case VirtualSearchFieldType.Categories:
            case VirtualSearchFieldType.QuotationCategories:
            case VirtualSearchFieldType.Years:
              e.Text = e.Text.Trim();
              break;
            default:
              break;
          }
        }
      }
    }

    /// <summary>
    /// When a pick-only criteria editor gains focus, its list is filled for the field chosen in the
    /// same row.
    /// </summary>
    private void criteriaEditor_Enter(object sender, EventArgs e)
    {
      if (_eventsEnabled)
      {
        var editor = (TextEditor)sender;
        var fieldEditor = _fieldEditors[_criteriaEditors.IndexOf(editor)];

        if (editor.DropDownStyle == DropDownStyle.DropDownList)
        {
          SetDropDownList(editor, ((VirtualSearchField)fieldEditor.SelectedItem).VirtualSearchFieldType, true);
        }
      }
    }

    /// <summary>
    /// Stopping the timer first makes each start produce a single rebuild of the query.
    /// </summary>
    private void extendedSearchChangedTimer_Tick(object sender, EventArgs e)
    {
      extendedSearchChangedTimer.Stop();

      BuildExtendedQuery();
    }

    /// <summary>
    /// Only a parser error is handled here. It can come from the QueryParser.Parse call in
    /// BuildExtendedSearchFromQueryAsync, which runs outside that method's own try block.
    /// </summary>
    private async void extendedSearchCriteriaEditor_AutoCompleted(object sender, EventArgs e)
    {
      try
      {
        await BuildExtendedSearchFromQueryAsync(extendedSearchCriteriaEditor.Text);
      }
      catch (ZenlaNia.Citavi.Search.ParserException ex)
      {
        Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Handled);
        MessageBox.Show(this, GetParserExceptionText(ex), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    /// <summary>
    /// Parses the text of the full query editor and spreads it back over the extended search rows.
    /// An empty or null text just clears the rows and the editor.
    /// </summary>
    private async Task BuildExtendedSearchFromQueryAsync(String queryText)
    {
      // The results display is cleared only when the results go from fresh to stale. If they are
      // already stale, this step is skipped.
      bool _hideResults = false;
      if (!_extendedSearchResultsAreStale)
      {
        _extendedSearchResultsAreStale = true;
        _hideResults = true;
      }

      if (_extendedSearchResultsAreStale & _hideResults)
      {
        await ClearSearchResultsDisplayAsync(SearchFormWorkspace.Extended);
      }

      ClearAllExtendedSearchFields();
      // Parsing uses "full" as the default field. A ParserException thrown here leaves the rows
      // already cleared and the GUI not yet suspended.
      Query query = string.IsNullOrEmpty(queryText) ? null : QueryParser.Parse("full", queryText, false);
      extendedSearchCriteriaEditor.Text = query == null ? string.Empty : query.ToString();

      try
      {
        SuspendGui();
        // Events are off while the editor is coloured and the rows are filled, so the TextChanged
        // and AutoCompleted handlers do not rebuild the query halfway through.
        _eventsEnabled = false;

        if (query != null)
        {
          extendedSearchCriteriaEditor.SelectAll();
          extendedSearchCriteriaEditor.SelectionColor = Color.Black;

          // Each match of _fieldRegex is coloured blue, but only when its first group names an
          // existing search field. Then each _modifierRegex match is coloured gray.
          foreach (Match match in _fieldRegex.Matches(queryText))
          {
            if (VirtualSearchField.Exists(match.Groups[1].Value))
            {
              extendedSearchCriteriaEditor.Select(match.Index, match.Length);
              extendedSearchCriteriaEditor.SelectionColor = Color.Blue;
            }
          }

          foreach (Match match in _modifierRegex.Matches(queryText))
          {
            extendedSearchCriteriaEditor.Select(match.Index, match.Length);
            extendedSearchCriteriaEditor.SelectionColor = KnownColors.DarkLineGray;
          }

          // Puts the caret at the end of the text with nothing selected after the colouring
          // selections.
          extendedSearchCriteriaEditor.Select(queryText.Length, 0);

          // Fills the field, criteria and parenthesis rows from the parsed query.
          SetExtendedQuery(query);
        }
      }
      finally
      {
        _eventsEnabled = true;
        ResumeGui();
      }
    }

    /// <summary>
    /// The click handler is async void, so exceptions not caught inside StartExtendedSearchAsync
    /// are not returned to the caller.
    /// </summary>
    private async void extendedSearchStartButton_Click(object sender, EventArgs e)
    {
      await StartExtendedSearchAsync();
    }

    /// <summary>
    /// Applies the field picked in a row's drop-down form, but only when the form was closed with
    /// OK. The row's criteria editor is then adjusted and the query rebuilt.
    /// </summary>
    private void fieldEditor_CloseDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
    {
      try
      {
        //Suppress SelectedItemChanged and CloseDropDown event when autocompleting.
        if (_eventsEnabled)
        {
          if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
          {
            TextEditor fieldEditor = (TextEditor)sender;
            TextEditor criteriaEditor = _criteriaEditors[_fieldEditors.IndexOf(fieldEditor)];
            SearchFieldDropDownForm form = (SearchFieldDropDownForm)e.DropDownCustomForm;
            VirtualSearchFieldDisplayItem virtualSearchFieldDisplayItem = form.VirtualSearchFieldDisplayItem;

            // With no item picked, the Add type falls to the free-text default in
            // SetDropDownStyle.
            if (virtualSearchFieldDisplayItem == null)
            {
              SetDropDownStyle(criteriaEditor, VirtualSearchFieldType.Add);
            }
            else
            {
              fieldEditor.SelectedItem = virtualSearchFieldDisplayItem.VirtualSearchField;
              VirtualSearchFieldType vsft = virtualSearchFieldDisplayItem.VirtualSearchField.VirtualSearchFieldType;
              switch (vsft)
              {
                // For custom fields, the editor shows the field's name as localized for the
                // project, followed by the standard name. For example, a localized name
                // "Institute" for a field whose text is "Custom field 8" is shown as "Institute (=
                // Custom field 8)".
                case VirtualSearchFieldType.CustomField1:
                case VirtualSearchFieldType.CustomField2:
                case VirtualSearchFieldType.CustomField3:
                case VirtualSearchFieldType.CustomField4:
                case VirtualSearchFieldType.CustomField5:
                case VirtualSearchFieldType.CustomField6:
                case VirtualSearchFieldType.CustomField7:
                case VirtualSearchFieldType.CustomField8:
                case VirtualSearchFieldType.CustomField9:
                  // CustomField1 is the starting value, so it needs no case of its own in the
                  // inner switch.
                  ReferencePropertyDescriptor rpd = ReferencePropertyDescriptor.CustomField1;
                  switch (virtualSearchFieldDisplayItem.VirtualSearchField.VirtualSearchFieldType)
                  {
                    case VirtualSearchFieldType.CustomField2:
                      rpd = ReferencePropertyDescriptor.CustomField2;
                      break;
                    case VirtualSearchFieldType.CustomField3:
                      rpd = ReferencePropertyDescriptor.CustomField3;
                      break;
                    case VirtualSearchFieldType.CustomField4:
                      rpd = ReferencePropertyDescriptor.CustomField4;
                      break;
                    case VirtualSearchFieldType.CustomField5:
                      rpd = ReferencePropertyDescriptor.CustomField5;
                      break;
                    case VirtualSearchFieldType.CustomField6:
                      rpd = ReferencePropertyDescriptor.CustomField6;
                      break;
                    case VirtualSearchFieldType.CustomField7:
                      rpd = ReferencePropertyDescriptor.CustomField7;
                      break;
                    case VirtualSearchFieldType.CustomField8:
                      rpd = ReferencePropertyDescriptor.CustomField8;
                      break;
                    case VirtualSearchFieldType.CustomField9:
                      rpd = ReferencePropertyDescriptor.CustomField9;
                      break;
                    default:
                      break;
                  }
                  String customFieldName = rpd.GetNameLocalized(Project, false, null);
                  // When the localized name equals the standard text, only the plain name is
                  // shown, so it does not appear twice.
                  if (string.CompareOrdinal(customFieldName, virtualSearchFieldDisplayItem.VirtualSearchField.ToString()) != 0 )
                  {
                    // anzeigen z.B. "ausführendes Institut (= CustomField8)"
                    fieldEditor.Text = string.Format("{0} (= {1})", customFieldName, virtualSearchFieldDisplayItem.VirtualSearchField.ToString());
                  }
                  else
                  {
                    fieldEditor.Text = virtualSearchFieldDisplayItem.VirtualSearchField.ToString();
                  }
                  break;

                default:
                  fieldEditor.Text = virtualSearchFieldDisplayItem.VirtualSearchField.ToString();
                  break;
              }
              // Sets the criteria editor's list or free-text mode for the new field and moves
              // focus to it, so the user can type the value next.
              SetDropDownStyle(criteriaEditor, virtualSearchFieldDisplayItem.VirtualSearchField.VirtualSearchFieldType);
              criteriaEditor.Focus();
            }

            // The colours and the query are refreshed for any OK close, including the case with no
            // item picked.
            RefreshForeColor();
            BuildExtendedQuery();
          }
        }
      }
      catch (Exception exception)
      {
        // Failures here are only logged as handled warnings, so the form stays open and the row
        // keeps whatever state was reached.
        Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Handled);
      }
    }

    /// <summary>
    /// Builds the field picker form. It first waits until fieldListBackgroundWorker has finished
    /// initializing the field list, processing window messages meanwhile.
    /// </summary>
    private void fieldEditor_InitializeDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
    {
      if (_eventsEnabled)
      {
        Application.DoEvents();

        while (fieldListBackgroundWorker.IsBusy)
        {
          Application.DoEvents();
        }

        // The form gets the row's current field and any pending one-character filter from
        // fieldEditor_KeyPress.
        e.DropDownCustomForm = new SearchFieldDropDownForm(this, ((TextEditor)sender).SelectedItem as VirtualSearchField, _fieldEditorInitialFilter);
      }
    }

    /// <summary>
    /// Typing a letter or digit in a field editor opens the picker with that character as its
    /// initial filter.
    /// </summary>
    private void fieldEditor_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (_eventsEnabled)
      {
        if (char.IsLetterOrDigit(e.KeyChar))
        {
          var editor = (TextEditor)sender;

          // The filter is set only while the drop-down opens, then reset to empty, so pickers
          // opened in any other way start unfiltered.
          _fieldEditorInitialFilter = e.KeyChar.ToString();
          editor.DroppedDown = true;
          _fieldEditorInitialFilter = string.Empty;
        }
      }
    }

    /// <summary>
    /// Runs on the worker thread and initializes the field display collection for the current
    /// project. fieldEditor_InitializeDropDownForm waits for it.
    /// </summary>
    private void fieldListBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      VirtualSearchFieldDisplayCollection.Initialize(Project);
    }

    /// <summary>
    /// Accepts only Backspace, Enter, Escape and '('. Any other key is swallowed and a warning is
    /// shown, the same as the closing editor.
    /// </summary>
    private void openParenthesisEditor_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (_eventsEnabled)
      {
        switch (e.KeyChar)
        {
          case '\b':
          case '\r':
          case '\x001b':
          case '(':
            break;

          default:
            e.Handled = true;

            MessageBox.Show(this, Strings.SearchForm_OpeningParenthesOnly, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            break;
        }
      }
    }

    #region Doubleclick for parantheses editors

    /// <summary>
    /// A double-click toggles the editor between empty and ")". Any other content is cleared.
    /// </summary>
    private void closeParenthesisEditor_DoubleClick(object sender, EventArgs e)
    {
      ((TextEditor)sender).Text = string.IsNullOrEmpty(((TextEditor)sender).Text) ? ")" : string.Empty;
    }

    /// <summary>
    /// A double-click toggles the editor between empty and "(". Any other content is cleared.
    /// </summary>
    private void openParenthesisEditor_DoubleClick(object sender, EventArgs e)
    {
      ((TextEditor)sender).Text = string.IsNullOrEmpty(((TextEditor)sender).Text) ? "(" : string.Empty;
    }

    #endregion

    /// <summary>
    /// Recolours at once but leaves rebuilding the query to extendedSearchChangedTimer's Tick, so a
    /// rebuild does not run on every keystroke.
    /// </summary>
    private void extendedSearch_TextChanged(object sender, EventArgs e)
    {
      if (_eventsEnabled)
      {
        RefreshForeColor();
        extendedSearchChangedTimer.Start();
      }
    }
  }
}
