/*
 * Lets the user pick transformers from the back office for the one favourite list chosen at
 * construction. LoadAsync fills the count label and the culture list, then sets _initialized so
 * that later edits start queries from searchTextEditor_TextChanged. ExecuteQuery reads the editors
 * through RefreshQuery, builds the request in CreateQuery and lists the answer in ShowResults.
 * _searching and _searchPending make edits that arrive during a query collapse into one rerun.
 * UpdateGui enables the apply button only while some enabled node is checked, and the button runs
 * AddCheckedTransformersAsync under a progress dialog before closing with OK.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
  /// <summary>
  /// Searches the back office for transformers of one favourite list. Each checked one is downloaded,
  /// stored as a favourite and announced through <see cref="AddTransformer"/>.
  /// </summary>
  public partial class TransformerFavoriteDialogEx : FormBase
  {
    #region Fields

    readonly TransformerFavoriteType _transformerFavoriteType;
    readonly ServiceManager _serviceManager = new ServiceManager(ControllerType.Transformer);

    /// <summary>
    /// Result of the latest finished query; a run that starts a follow-up query overwrites it
    /// without ShowResults being called.
    /// </summary>
    IEnumerable<TransformerInfo> _result;
    /// <summary>
    /// Snapshot of the search text taken by RefreshQuery at the start of each run; it and _culture
    /// are still null when LoadAsync asks for the count.
    /// </summary>
    string _criteria;
    string _culture;
    /// <summary>
    /// Set by an edit that arrives while _searching is true. The running query then starts one more
    /// run instead of showing its result, so three quick edits during one query still give a single
    /// rerun.
    /// </summary>
    bool _searchPending;
    bool _searching;
    /// <summary>
    /// False until LoadAsync has filled the editors, so changes raised while they are set up start
    /// no query.
    /// </summary>
    bool _initialized;

    #endregion

    #region Constructors

    public TransformerFavoriteDialogEx(TransformerFavoriteType transformerFavoriteType)
    {
      InitializeComponent();

      _transformerFavoriteType = transformerFavoriteType;
    }

    #endregion

    #region Events

    internal event EventHandler<AddTransformerEventArgs> AddTransformer;

    #endregion

    #region Properties

    protected override bool IsLoadedAsynchronously => true;

    #endregion

    #region Methods

    async Task AddCheckedTransformersAsync()
    {
      foreach (var node in transformerTree.Nodes)
      {
        // Disabled nodes are already favourites of this list (see ShowResults), so they are
        // skipped; UpdateGui applies the same test.
        if (!node.Enabled || node.CheckedState != CheckState.Checked)
          continue;

        // Downloads the transformer into the mappings folder unless it is there already; one that
        // cannot be fetched does not become a favourite.
        var transformer = await Program.Engine.TransformerManager.GetByIdAsync(new Guid(node.Key));
        if (transformer == null)
          continue;

        Program.Engine.Settings.DataExchange.AddTransformerFavorite(_transformerFavoriteType, transformer.Id);
        AddTransformer?.Invoke(this, new AddTransformerEventArgs(transformer.Id));
      }
    }

    protected override void ChangeColorScheme(ColorScheme colorScheme)
    {
      transformerTree.ChangeColorScheme(colorScheme);
      base.ChangeColorScheme(colorScheme);
    }

    /// <summary>
    /// Asks for the enabled transformers that fill this favourite list; the ISBN and location lists
    /// take only online transformers that support such requests.
    /// </summary>
    TransformerInfoQuery CreateQuery()
    {
      var query = new TransformerInfoQuery { Name = _criteria, Culture = _culture, Status = BackOfficeEntityStatus.Enabled };

      switch (_transformerFavoriteType)
      {
        case TransformerFavoriteType.Application:
          query.TransformerType = TransformerType.ApplicationImport;
          break;
        case TransformerFavoriteType.Export:
          query.TransformerType = TransformerType.FileExport;
          break;
        case TransformerFavoriteType.Text:
        case TransformerFavoriteType.Bibliography:
          query.TransformerType = TransformerType.FileImport;
          break;
        default:
          query.TransformerType = TransformerType.OnlineImport;
          // Example: Online_Isbn gives OnlineImport with SupportIsbnRequest true and
          // SupportLocationRequest false; any other type that reaches this branch leaves both
          // false.
          query.SupportIsbnRequest = _transformerFavoriteType == TransformerFavoriteType.Online_Isbn;
          query.SupportLocationRequest = _transformerFavoriteType == TransformerFavoriteType.Online_Location;
          break;
      }

      return query;
    }

    /// <summary>
    /// Changes made while a query runs are folded into one follow-up query.
    /// </summary>
    async void ExecuteQuery()
    {
      var rerunStarted = false;
      try
      {
        // Set before the first await, so edits that arrive during the query are queued through
        // _searchPending.
        _searching = true;

        // Reads the editors now, so a follow-up run picks up the text typed meanwhile.
        RefreshQuery();

        _result = await _serviceManager.RunQueryAsync<TransformerInfo>(CreateQuery());

        if (_searchPending)
        {
          _searchPending = false;
          // The nested call sets _searching to true synchronously before its own await. Without
          // this flag the finally block below would clear it while that run is still going, and a
          // further edit would start a parallel query.
          rerunStarted = true;
          ExecuteQuery();
          return;
        }

        ShowResults();
      }
      finally
      {
        // A run that started the follow-up query leaves the flag to it.
        if (!rerunStarted)
          _searching = false;
      }
    }

    protected override async Task LoadAsync()
    {
      // Counts the enabled transformers of this list type: _criteria and _culture are still null
      // here, so the query carries no name or culture.
      countLabel.Text = string.Format(ControlTexts.TransformerFavoriteDialogEx_countLabel, await _serviceManager.GetCountAsync(CancellationToken.None, CreateQuery()));

      var cultures = await _serviceManager.GetAsync<IEnumerable<CultureInfo>>("getCultures");
      if (cultures != null && cultures.Any())
      {
        var citaviCultures = cultures.Select(culture => new CitaviCultureInfo { Culture = culture }).ToList();

        citaviCultures.Sort();
        // The all-cultures entry has no Culture and goes first after sorting; index 0 is what
        // searchTextEditor_TextChanged treats as no culture filter.
        citaviCultures.Insert(0, new CitaviCultureInfo { DisplayName = Strings.AllCultures });

        cultureTextEditor.ListItems = citaviCultures.Cast<object>();
        cultureTextEditor.SelectedIndex = 0;
      }
      else
      {
        // With the culture editor disabled, only a name of two or more characters starts a query.
        cultureTextEditor.Enabled = false;
      }

      // Set only after the editors are filled, so the SelectedIndex assignment above cannot start
      // a query.
      _initialized = true;

      await base.LoadAsync();
    }

    public override void Localize()
    {
      switch (_transformerFavoriteType)
      {
        case TransformerFavoriteType.Application:
          Text = Strings.TransformerList_AddTransformer_Application;
          break;
        case TransformerFavoriteType.Export:
          Text = Strings.TransformerList_AddTransformer_Export;
          break;
        case TransformerFavoriteType.Text:
        case TransformerFavoriteType.Bibliography:
          Text = Strings.TransformerList_AddTransformer_Text;
          break;
        default:
          Text = Strings.TransformerList_AddTransformer_Online;
          break;
      }

      // The title label repeats the window caption chosen above.
      titleLabel.Text = Text;
      searchLabel.Text = ControlTexts.TransformerFavoriteDialogEx_searchLabel;
      criteriaLabel.Text = ControlTexts.TransformerFavoriteDialogEx_criteriaLabel;
      cultureLabel.Text = ControlTexts.TransformerFavoriteDialogEx_cultureLabel;
      availableLabel.Text = ControlTexts.TransformerFavoriteDialogEx_availableLabel;
      nothingFoundLabel.Text = ControlTexts.TransformerFavoriteDialogEx_nothingFoundLabel;
      applyButton.Text = ControlTexts.AddButton;
      closeButton.Text = ControlTexts.CloseButton;

      base.Localize();
    }

    protected override void OnLoad(EventArgs e)
    {
      searchLabel.ForeColor = KnownColors.TitleBlue;
      availableLabel.ForeColor = KnownColors.TitleBlue;

      base.OnLoad(e);
    }

    void RefreshQuery()
    {
      _criteria = searchTextEditor.Text;

      // The "all" entry has no Culture, so it maps to no filter.
      _culture = (cultureTextEditor.SelectedItem as CitaviCultureInfo)?.Culture?.Name ?? string.Empty;
    }

    /// <summary>
    /// Transformers that are favourites already are shown disabled.
    /// </summary>
    void ShowResults()
    {
      // Runs after an awaited query, when the dialog may already have been closed.
      if (IsDisposed || Disposing)
        return;

      try
      {
        transformerTree.BeginUpdate();
        transformerTree.Nodes.Clear();

        // A null or empty result brings the notice in front of the emptied tree and adds no nodes;
        // EndUpdate still runs through finally.
        nothingFoundLabel.Visible = _result == null || !_result.Any();
        if (nothingFoundLabel.Visible)
        {
          nothingFoundLabel.BringToFront();
          return;
        }

        foreach (var transformerInfo in _result)
        {
          // The key is parsed back into a Guid in AddCheckedTransformersAsync.
          var node = transformerTree.Nodes.Add(transformerInfo.Id, transformerInfo.Name);
          node.Enabled = !Program.Engine.Settings.DataExchange.IsTransformerFavorite(_transformerFavoriteType, transformerInfo.Id);
        }
      }
      finally
      {
        transformerTree.EndUpdate();
      }
    }

    protected override void UpdateGui()
    {
      // The button stays off unless at least one node would be added by
      // AddCheckedTransformersAsync.
      applyButton.Enabled = false;

      foreach (var node in transformerTree.Nodes)
      {
        if (node.Enabled && node.CheckedState == CheckState.Checked)
        {
          applyButton.Enabled = true;
          break;
        }
      }

      base.UpdateGui();
    }

    #endregion

    #region Event Handlers

    async void applyButton_Click(object sender, EventArgs e)
    {
      await GenericProgressDialog.RunTask(this, AddCheckedTransformersAsync);
      // Set once the progress dialog's task has finished.
      DialogResult = DialogResult.OK;
    }

    void searchTextEditor_TextChanged(object sender, EventArgs e)
    {
      if (Disposing || IsDisposed || !_initialized)
        return;

      // This handler also serves the country editor. A query runs for a name of at least two
      // characters or for a specific country; index 0 is the "all" entry.
      if (searchTextEditor.TextLength > 1 || (cultureTextEditor.Enabled && cultureTextEditor.SelectedIndex != 0))
      {
        if (_searching)
        {
          // A query is running: the change is only marked, and that run starts one follow-up with
          // the latest editor values.
          _searchPending = true;
          return;
        }

        ExecuteQuery();
      }
      else
      {
        // Example: deleting the text down to one character while the all entry is selected empties
        // the list without querying.
        transformerTree.Nodes.Clear();
      }
    }

    #endregion
  }
}
