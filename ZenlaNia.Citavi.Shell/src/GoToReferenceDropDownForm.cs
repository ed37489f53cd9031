/*
 * Searches the project's references for the text typed into the host text editor and shows the
 * matches in a grid, ranked by which fields matched. Each input change restarts filterTimer, and
 * the query runs only when the timer ticks. filterTimer_Tick cancels any query still running,
 * collects and weights the matches in CollectResultsAsync, and binds them to mainGrid. A change of
 * the grid selection calls RefreshPreviewAsync, which renders the selected reference and
 * highlights the filter hits, using _lastFilter as the search text. Enter or a double-click closes
 * the form with OK, and Escape closes it with Cancel.
 */
using Aspose.Words;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
  internal partial class GoToReferenceDropDownForm : DropDownForm
  {
    #region Properties

    /// <summary>
    /// While the equivalent-characters dialog is open, _containsCursor makes this report true
    /// whatever the base class says.
    /// </summary>
    public override bool ContainsCursor => _containsCursor || base.ContainsCursor;

    public MainForm DialogOwner => base.DialogOwner as MainForm;

    /// <summary>
    /// Null when the grid has no active row, so preview code has to handle a missing reference.
    /// </summary>
    public Reference SelectedReference => mainGrid.ActiveRow?.GetSourceItem<Reference, ReferenceGoToDisplayItem>();

    #endregion Properties

    #region Fields

    private ReferenceGoToDisplayCollection _displayCollection;
    private string _lastFilter;
    private bool _containsCursor;
    /// <summary>
    /// The last query started by filterTimer_Tick, together with the token source that cancels it;
    /// the next tick waits on this task before it starts a new query.
    /// </summary>
    private Task<List<Reference>> _runningQuery;
    private CancellationTokenSource _cts;

    #endregion Fields

    #region Methods

    protected override void OnKeyDown(KeyEventArgs e)
    {
      // Keys already handled elsewhere go straight to the base class with no action here.
      if (e.Handled)
      {
        base.OnKeyDown(e);
        return;
      }

      switch (e.KeyCode)
      {
        case Keys.Escape:
          e.Handled = true;
          DialogResult = DialogResult.Cancel;
          Close();
          break;

        case Keys.Enter:
          e.Handled = true;
          DialogResult = DialogResult.OK;
          Close();
          break;
      }

      base.OnKeyDown(e);
    }

    protected override void OnLoad(EventArgs e)
    {
      // Only the splitter shows the split cursor; both panels reset theirs to the default.
      mainSplitContainer.Cursor = KnownCursors.HSplit;
      mainSplitContainer.Panel1.Cursor = Cursors.Default;
      mainSplitContainer.Panel2.Cursor = Cursors.Default;

      ChangeColorScheme(DialogOwner.ColorScheme);
      // The filter timer starts right after the form subscribes to the host editor, so the first
      // tick queries whatever text the host already holds.
      ObserveDropDownHost(start: true);

      filterTimer.Interval = Program.Settings.General.KeyboardSearchTimerInterval;
      filterTimer.Start();

      base.OnLoad(e);
    }

    protected override void ChangeColorScheme(ColorScheme colorScheme)
    {
      mainGrid.ChangeColorScheme(colorScheme);
      mainSplitContainer.BackColor = colorScheme.Dark;
      mainSplitContainer.Panel2.BackColor = colorScheme.Middle;
      base.ChangeColorScheme(colorScheme);
    }

    /// <summary>
    /// Weighs each match by summing GetPropertyHitsWeight over its property hits, then sorts by
    /// descending weight and breaks ties with Reference.CompareTo.
    /// </summary>
    private async Task<List<Reference>> CollectResultsAsync(IEnumerable<Reference> references, Query query, CancellationToken cancellationToken)
    {
      var settings = QueryEngine.GetDefaultSettings(Program.Engine);
      var matches = await QueryEngine.CollectAsync(references, query, settings, null, cancellationToken);
      var weightDictionary = new Dictionary<Reference, int>(matches.Count);

      foreach (var reference in matches)
      {
        var querySettings = QueryEngine.GetDefaultSettings(Program.Engine);
        var propertyHits = await QueryEngine.GetPropertyHitsAsync(reference, query, querySettings);
        weightDictionary[reference] = GetPropertyHitsWeight(propertyHits);
      }

      // Example: a reference hit in Title and Author weighs 1000 + 500 = 1500, so it sorts above
      // one hit only in ShortTitle (250).
      matches.Sort((x, y) =>
      {
        var comparison = weightDictionary[x].CompareTo(weightDictionary[y]);

        return comparison != 0 ? comparison * -1 : x.CompareTo(y);
      });

      return matches;
    }

    #endregion Methods

    #region Constructors

    internal GoToReferenceDropDownForm(MainForm dialogOwner) : base(dialogOwner)
    {
      InitializeComponent();
    }

    #endregion Constructors

    #region Methods

    protected override void Dispose(bool disposing)
    {
      // Repeated Dispose calls return early; on a real dispose the timer stops and the host editor
      // handlers are removed, so no further ticks or input events reach a disposed form.
      if (IsDisposed) return;

      if (disposing)
      {
        filterTimer.Stop();
        ObserveDropDownHost(start: false);

        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Adds one amount for each hit: 1000 for title, title supplement or abstract, 500 for author,
    /// keywords, collaborators, original or translated title and notes, 250 for short title, and
    /// 100 for any other field. Several hits in the same field each count.
    /// </summary>
    public int GetPropertyHitsWeight(PropertyHitCollection propertyHits)
    {
      var weight = 0;

      foreach (var propertyHit in propertyHits)
      {
        switch (propertyHit.Property.PropertyEnum)
        {
          case ReferencePropertyId.Title:
          case ReferencePropertyId.TitleSupplement:
          case ReferencePropertyId.Abstract:
            weight += 1_000;
            break;

          case ReferencePropertyId.Author:
          case ReferencePropertyId.Keywords:
          case ReferencePropertyId.Collaborators:
          case ReferencePropertyId.OriginalTitle:
          case ReferencePropertyId.TranslatedTitle:
          case ReferencePropertyId.Notes:
            weight += 500;
            break;

          case ReferencePropertyId.ShortTitle:
            weight += 250;
            break;

          default:
            weight += 100;
            break;
        }
      }

      return weight;
    }

    private void HighlightPropertyHits(PropertyHitCollection propertyHits, ReferencePropertyDescriptor property, TextEditor textEditor)
    {
      // Only hits for the given property are highlighted; if there are none, the editor is left
      // unchanged.
      var item = propertyHits.FirstOrDefault(item => item.Property == property);

      if (item == null) return;

      var text = textEditor.Text;

      foreach (var match in item.RegexMatches)
      {
        var startIndex = match.Index;
        // The selection start is the match index minus the number of '\n' characters before it in
        // the editor text. For example, a match at index 20 with two newlines before it is
        // selected from 18.
        var newlineCount = text.Count(c => c == '\n', end: startIndex);

        textEditor.Select(startIndex - newlineCount, match.Length);
        // The dark and graphite color schemes get a dark blue highlight, and every other scheme
        // gets yellow.
        switch (DialogOwner.ColorScheme.Identifier)
        {
          case ColorSchemeIdentifier.Dark:
          case ColorSchemeIdentifier.Graphite:
            textEditor.SelectionBackColor = KnownColors.DarkBlue; ;
            break;
          default:
            textEditor.SelectionBackColor = KnownColors.HighlightYellow;
            break;
        }

      }

      // Selection stays visible only long enough to put the caret at 0 and scroll it into view, so
      // the text is shown from the top. Hiding and clearing the selection afterwards leaves the
      // colored backgrounds visible without a live selection.
      textEditor.HideSelection = false;
      textEditor.Select(0, 0);
      textEditor.ScrollToCaret();
      textEditor.HideSelection = true;
      textEditor.DeselectAll();
    }

    public override void Localize()
    {
      LocalizationSupport.LocalizeControls(this, editEquivalentCharactersLabel);
      base.Localize();
    }

    private void ObserveDropDownHost(bool start)
    {
      // The form only listens to the host when the host is a TextEditor; with any other host,
      // neither subscribe nor unsubscribe does anything.
      if (DropDownHost is TextEditor editor == false) return;

      if (start)
      {
        editor.KeyDown += ownerEditor_KeyDown;
        editor.UserInputChanged += ownerEditor_UserInputChanged;
      }
      else
      {
        editor.KeyDown -= ownerEditor_KeyDown;
        editor.UserInputChanged -= ownerEditor_UserInputChanged;
      }
    }

    private async Task RefreshPreviewAsync()
    {
      try
      {
        // The preview is cleared first, so it stays empty when no row is selected.
        fullTitleEditor.ResetText();
        var reference = SelectedReference;

        if (reference == null) return;

        var document = CitationManager.ComposePreviewDocument(new[] { reference }, PreviewCompositionOptions.CreateSimplePreviewOptions());

        foreach (Paragraph paragraph in document.GetChildNodes(NodeType.Paragraph, true))
        {
          // A right indent of 10 is set on every paragraph of the preview document before it is
          // handed to the editor.
          paragraph.ParagraphFormat.RightIndent = 10;
        }

        var settings = new SetDocumentTextDirectSettings
        {
          ApplyParagraphFormatType = ApplyParagraphFormatType.All
        };

        fullTitleEditor.SetDocumentTextDirect(document, settings);

        var querySettings = QueryEngine.GetDefaultSettings(Program.Engine);
        var query = Query.Create(VirtualSearchFieldType.AllReferencesByFormattedReference, _lastFilter);
        var propertyHits = await QueryEngine.GetPropertyHitsAsync(reference, query, querySettings);

        // If the filter matches the formatted reference itself, the hits are highlighted in the
        // main preview. The secondary field editor is hidden, and the preview is docked to fill
        // the panel again.
        if (propertyHits.Any(item => item.Property == ReferencePropertyDescriptor.FormattedReference))
        {
          if (invisiblePropertyHitEditor.Visible)
          {
            invisiblePropertyHitLabel.Visible = false;
            invisiblePropertyHitEditor.Visible = false;
            fullTitleEditor.Dock = DockStyle.Fill;
          }

          HighlightPropertyHits(propertyHits, ReferencePropertyDescriptor.FormattedReference, fullTitleEditor);
        }
        else
        {
          // Otherwise the query is run across all fields. The first hit's field name and value are
          // shown in the secondary label and editor, with its matches highlighted.
          query = Query.Create(VirtualSearchFieldType.AllReferences, _lastFilter);
          propertyHits = await QueryEngine.GetPropertyHitsAsync(reference, query, querySettings);

          if (invisiblePropertyHitEditor.Visible == false)
          {
            var location = fullTitleEditor.Location;
            var size = fullTitleEditor.Size;

            // The preview is undocked at its current location and size, then shortened to end 10
            // scaled pixels above the secondary editor. Anchoring on all four sides keeps it
            // resizing with the panel.
            fullTitleEditor.Dock = DockStyle.None;
            fullTitleEditor.Location = location;
            fullTitleEditor.Size = new Size(size.Width, invisiblePropertyHitEditor.Top - fullTitleEditor.Top - 10.ScaleY());
            fullTitleEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            invisiblePropertyHitLabel.Visible = true;
            invisiblePropertyHitEditor.Visible = true;
          }

          invisiblePropertyHitLabel.Text = $"{propertyHits[0].Property.GetNameLocalized(true)}:";
          invisiblePropertyHitEditor.ResetText();
          invisiblePropertyHitEditor.Text = await propertyHits[0].Property.GetValueAsStringAsync(reference);
          HighlightPropertyHits(propertyHits, (ReferencePropertyDescriptor)propertyHits[0].Property, invisiblePropertyHitEditor);
        }
      }
      catch (Exception ex)
      {
        // Any failure is logged as a warning and the preview is cleared.
        Telemetry.TrackException(ex, SeverityLevel.Warning, flow: ExceptionFlow.Intercepted);
        fullTitleEditor.ResetText();
      }
    }

    #endregion Methods

    #region Event Handling

    private void editEquivalentCharactersLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // The flag is set only for the duration of the dialog call that sits between these two
      // lines.
      _containsCursor = true;
      DialogOwner.ProjectShell.ShowEquivalentCharactersListDialog(this);
      _containsCursor = false;
    }

    private async void mainGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
    {
      await RefreshPreviewAsync();
    }

    private void mainGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
    {
      // Only the ShortTitle column stays visible, with a localized header caption; every other
      // bound column is hidden.
      foreach (var column in e.Layout.Bands[0].Columns)
      {
        // To change the caption dynamically, we need to use the header's caption.
        if (column.Key.Equals(nameof(ReferenceGoToDisplayItem.ShortTitle), StringComparison.Ordinal))
          column.Header.Caption = ReferencePropertyDescriptor.ShortTitle.GetNameLocalized();
        else
          column.Hidden = true; // Hide everything besides ShortTitle
      }

      mainGrid.DisplayLayout.Bands[0].ScrollTipField = nameof(ReferenceGoToDisplayItem.ShortTitle);
    }

    private async void filterTimer_Tick(object sender, EventArgs e)
    {
      // Stopping first makes each debounce period produce one tick; new input starts the timer
      // again.
      filterTimer.Stop();

      if (Disposing || IsDisposed) return;
      try
      {
        if (_runningQuery != null)
        {
          // A query that has not yet finished is cancelled, and the handler polls its status every
          // 50 ms until it is cancelled, faulted or complete. The next query therefore never
          // overlaps the previous one.
          while (_runningQuery.Status != TaskStatus.Canceled &&
              _runningQuery.Status != TaskStatus.Faulted && _runningQuery.Status != TaskStatus.RanToCompletion)
          {
            if (!_cts.IsCancellationRequested) _cts.Cancel();

            await Task.Delay(50);
          }
        }

        _cts = new CancellationTokenSource();
        Cursor = Cursors.WaitCursor;

        if (DropDownHost is not TextEditor textEditor) return;

        // Double quotes are removed from the typed text before it is compared or queried.
        var filter = textEditor.Text.Replace("\"", string.Empty);

        // The query is skipped when the text equals the previous non-empty filter or contains only
        // whitespace.
        if (!string.IsNullOrEmpty(_lastFilter) && filter.Equals(_lastFilter, StringComparison.Ordinal) ||
            filter.Trim().Length == 0)
        {
          return;
        }

        _lastFilter = filter;

        if (string.IsNullOrEmpty(_lastFilter))
        {
          _displayCollection?.SourceCollection?.Clear();
          return;
        }
        // The search covers the main form's filtered references when a reference filter is active,
        // and all project references otherwise.
        IEnumerable<Reference> references = DialogOwner.ReferenceEditorFilterSet.IsEmpty ? DialogOwner.Project.References : DialogOwner.GetFilteredReferences();
        var query = Query.Create(VirtualSearchFieldType.AllReferences, _lastFilter);
        _runningQuery = CollectResultsAsync(references, query, _cts.Token);

        var queryResult = await _runningQuery;

        if (Disposing || IsDisposed) return;

        // The grid's data source is created on the first result. Later results replace the
        // contents of the same source collection.
        if (_displayCollection == null)
        {
          var notificationCollection = new NotificationCollection<Reference>(queryResult);

          _displayCollection = new ReferenceGoToDisplayCollection(mainGrid, notificationCollection);
          mainGrid.DataSource = _displayCollection;
        }
        else
        {
          _displayCollection.SourceCollection.ReplaceBy(queryResult);
        }

        // When the first row is already the active one, it is reselected and the preview refreshed
        // here. Otherwise the first row is made active and selected, which leaves the refresh to
        // the selection-change handler.
        if (mainGrid != null && mainGrid.Rows != null && mainGrid.Rows.Any())
        {
          var row = mainGrid.Rows[0];

          if (mainGrid.ActiveRow != null && row.ListObject == mainGrid.ActiveRow.ListObject)
          {
            mainGrid.ActiveRow.Selected = true;
            await RefreshPreviewAsync();
          }
          else
          {
            mainGrid.ActiveRow = row;
            row.Selected = true;
          }
        }
        else
        {
          // With no rows, the refresh only clears the preview, because there is no selected
          // reference.
          await RefreshPreviewAsync();
        }
      }
      catch (OperationCanceledException ex)
      {
        // Cancellation from a newer query is logged at information level only; any other exception
        // is logged at default severity.
        Telemetry.TrackException(ex, SeverityLevel.Information, flow: ExceptionFlow.Intercepted);
      }
      catch (Exception ex)
      {
        Telemetry.TrackException(ex);
      }
      finally
      {
        // The wait cursor set before the query is always reset, including on the early returns.
        Cursor = Cursors.Default;
      }
    }

    private void ownerEditor_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Handled) return;

      switch (e.KeyCode)
      {
        case Keys.Escape:
          e.Handled = true;

          // Escape is marked handled even before the form has a window handle, but the form is
          // closed only once the handle exists.
          if (!IsHandleCreated) return;

          DialogResult = DialogResult.Cancel;
          Close();
          break;

        case Keys.Down:
          e.Handled = true;
          // Up and Down move the grid selection while focus stays in the host editor. The Shift
          // and Control states are passed on to the grid action.
          mainGrid.PerformAction(UltraGridAction.NextRow, (e.Modifiers & Keys.Shift) == Keys.Shift, (e.Modifiers & Keys.Control) == Keys.Control);
          break;

        case Keys.Enter:
          e.Handled = true;
          DialogResult = DialogResult.OK;
          Close();
          break;

        case Keys.Up:
          e.Handled = true;
          mainGrid.PerformAction(UltraGridAction.PrevRow, (e.Modifiers & Keys.Shift) == Keys.Shift, (e.Modifiers & Keys.Control) == Keys.Control);
          break;
      }
    }

    private void ownerEditor_UserInputChanged(object sender, System.EventArgs e)
    {
      // Restarting the timer on every input change means the query runs only after the interval
      // has passed with no further typing.
      filterTimer.Stop();
      filterTimer.Start();
    }

    #endregion Event Handling
  }
}
