/*
 * Lets the user find a link resolver entry by name and country, tick it in a checkbox tree, and
 * store its id, URL and EZProxy URL in the engine's data exchange settings. OnLoad awaits
 * InitializeAsync, which fills the entry count and the culture list and then sets _initialized;
 * text changes before that are ignored. Each text change in either editor goes through
 * searchTextEditor_TextChanged into ExecuteQuery, which asks ServiceManager for matches and hands
 * them to ShowResults. The _searching and _searchPending flags keep queries from overlapping: an
 * edit made during a query causes one rerun with the newest inputs. The check and select handlers
 * keep a node's checked state and its selection linked, so ApplyAsync can read the selection.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
  public partial class OpenUrlFavoriteDialog : FormBase
  {
    #region Fields

    /// <summary>
    /// _result holds the latest query matches for ShowResults; _criteria and _culture are the
    /// inputs RefreshQuery captured for that query.
    /// </summary>
    IEnumerable<OpenUrlInfo> _result;
    string _criteria;
    string _culture;
    /// <summary>
    /// _searching is true while a query is awaited; _searchPending records an edit that arrived
    /// meanwhile, so ExecuteQuery reruns instead of starting a second, overlapping query.
    /// </summary>
    bool _searchPending;
    bool _searching;
    /// <summary>
    /// Set only at the end of InitializeAsync; until then searchTextEditor_TextChanged returns at
    /// once, including for changes raised while the culture list is being filled.
    /// </summary>
    bool _initialized;

    ServiceManager _serviceManager;

    #endregion

    #region  Constructors

    public OpenUrlFavoriteDialog()
    {
      InitializeComponent();
    }

    #endregion

    #region Properties

    protected override bool IsLoadedAsynchronously => true;

    public OpenUrlInfo OpenUrlInfo { get; private set; }

    /// <summary>
    /// Created on first use for the OpenUrl controller and reused by every lookup, count and query
    /// in this dialog.
    /// </summary>
    ServiceManager ServiceManager
    {
      get
      {
        if (_serviceManager == null)
          _serviceManager = new ServiceManager(ControllerType.OpenUrl);

        return _serviceManager;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Uses the key of the first selected node as the id. Settings stay unchanged when nothing is
    /// selected or the lookup returns null; the id must parse as a Guid or the Guid constructor
    /// throws.
    /// </summary>
    async Task ApplyAsync()
    {
      if (transformerTree.SelectedNodes.Count == 0)
        return;

      var selectedItem = transformerTree.SelectedNodes[0];
      var id = selectedItem.Key;
      OpenUrlInfo = await GetByIdAsync(id);

      if (OpenUrlInfo == null)
        return;

      Program.Engine.Settings.DataExchange.OpenUrl = new DataExchange.OpenUrl { Id = new Guid(OpenUrlInfo.Id), Url = OpenUrlInfo.Url };
      Program.Engine.Settings.DataExchange.EZProxyUrl = OpenUrlInfo.EzProxyUrl;
    }

    protected override void ChangeColorScheme(ColorScheme colorScheme)
    {
      transformerTree.ChangeColorScheme(colorScheme);
      base.ChangeColorScheme(colorScheme);
    }

    async Task<OpenUrlInfo> GetByIdAsync(string id)
    {
      return await ServiceManager.GetByIdAsync<OpenUrlInfo>(id);
    }

    int GetCount() => ServiceManager.GetCount();

    /// <summary>
    /// Returns an empty list when the service returns null. Otherwise the cultures are sorted and
    /// an entry with no Culture is put at index 0, e.g. de-DE and en-US become [all cultures,
    /// sorted de-DE, en-US].
    /// </summary>
    async Task<List<CitaviCultureInfo>> GetCulturesAsync()
    {
      var citaviCulture = new List<CitaviCultureInfo>();

      var cultures = await ServiceManager.GetAsync<IEnumerable<CultureInfo>>("getCultures");

      if (cultures == null)
        return citaviCulture;

      citaviCulture.AddRange(cultures.Select(culture => new CitaviCultureInfo { Culture = culture }));

      citaviCulture.Sort();

      citaviCulture.Insert(0, new CitaviCultureInfo { DisplayName = Strings.AllCultures });

      return citaviCulture;
    }

    async void ExecuteQuery()
    {
      var rerunStarted = false;
      try
      {
        _searching = true;

        // Inputs are captured before the await so edits made during the query cannot change what
        // this run asks for.
        RefreshQuery();

        _result = await QueryOpenUrlsAsync(_criteria, _culture);

        // An edit arrived during the await, so these results are stale: they are not shown, and
        // the rerun reads fresh inputs.
        if (_searchPending)
        {
          _searchPending = false;
          rerunStarted = true;
          ExecuteQuery();
          return;
        }

        ShowResults();
      }
      finally
      {
        // A run that started the follow-up query leaves the flags to it.
        if (!rerunStarted)
        {
          _searchPending = false;
          _searching = false;
        }
      }
    }

    async Task InitializeAsync()
    {
      var count = GetCount();
      countLabel.Text = string.Format(ControlTexts.TransformerFavoriteDialogEx_countLabel, count);

      var cultures = await GetCulturesAsync();
      if (cultures != null && cultures.Count > 0)
      {
        cultureTextEditor.ListItems = cultures.Cast<object>();
        cultureTextEditor.SelectedIndex = 0;
      }
      else
      {
        cultureTextEditor.Enabled = false;
      }

      _initialized = true;
    }

    public override void Localize()
    {
      LocalizationSupport.LocalizeControls(this, applyButton, availableLabel, closeButton, criteriaLabel, cultureLabel, nothingFoundLabel, searchLabel, titleLabel);
      base.Localize();
    }

    /// <summary>
    /// The tree starts with selection off and no AfterCheck handler; both are enabled only after
    /// initialization. Owner must be set, since its icon is copied.
    /// </summary>
    protected override async void OnLoad(EventArgs e)
    {
      searchLabel.ForeColor = KnownColors.TitleBlue;
      availableLabel.ForeColor = KnownColors.TitleBlue;

      base.OnLoad(e);

      await InitializeAsync();

      transformerTree.Nodes.Override.SelectionType = SelectType.Single;
      transformerTree.AfterCheck += resultTree_AfterCheck;

      Icon = Owner.Icon;
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData == Keys.Escape)
      {
        Close();
        return true;
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    async Task<IEnumerable<OpenUrlInfo>> QueryOpenUrlsAsync(string name = null, string culture = null)
    {
      var openUrlQuery = new OpenUrlInfoQuery { Name = name, Culture = culture };
      var transformerInfos = await ServiceManager.RunQueryAsync<OpenUrlInfo>(openUrlQuery);

      return transformerInfos;
    }

    /// <summary>
    /// The index 0 entry has no Culture, so picking it gives an empty _culture, meaning no country
    /// filter.
    /// </summary>
    void RefreshQuery()
    {
      _criteria = searchTextEditor.Text;

      if (cultureTextEditor.SelectedItem != null && ((CitaviCultureInfo)cultureTextEditor.SelectedItem).Culture != null)
      {
        _culture = ((CitaviCultureInfo)cultureTextEditor.SelectedItem).Culture.Name;
      }
      else
      {
        _culture = string.Empty;
      }
    }

    /// <summary>
    /// Sorting is off while nodes are added and is set back to ascending in finally, which also
    /// runs after the early return for an empty result. Exceptions are logged to telemetry and not
    /// rethrown.
    /// </summary>
    void ShowResults()
    {
      if (IsDisposed || Disposing)
        return;

      try
      {
        transformerTree.BeginUpdate();

        transformerTree.Nodes.Clear();
        transformerTree.Override.Sort = SortType.None;

        if (_result == null || !_result.Any())
        {
          nothingFoundLabel.Visible = true;
          nothingFoundLabel.BringToFront();
          return;
        }

        nothingFoundLabel.Visible = false;

        foreach (var transformerInfo in _result)
          transformerTree.Nodes.Add(transformerInfo.Id, transformerInfo.Name);
      }
      catch (Exception exception)
      {
        Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Handled);
      }
      finally
      {
        if (!Disposing || IsDisposed)
        {
          transformerTree.Override.Sort = SortType.Ascending;
          transformerTree.EndUpdate();
          availableLabel.Refresh();
        }
      }
    }

    /// <summary>
    /// Enables apply as soon as any node that is both checked and enabled is found.
    /// </summary>
    protected override void UpdateGui()
    {
      foreach (var node in transformerTree.Nodes)
      {
        if (node.CheckedState == CheckState.Checked && node.Enabled)
        {
          applyButton.Enabled = true;
          return;
        }
      }
      applyButton.Enabled = false;
      base.UpdateGui();
    }

    #endregion

    #region Event Handlers

    async void applyButton_Click(object sender, EventArgs e)
    {
      await GenericProgressDialog.RunTask(this, ApplyAsync);
    }

    /// <summary>
    /// Unlike UpdateGui, this ignores whether the checked node is enabled.
    /// </summary>
    void resultTree_AfterCheck(object sender, NodeEventArgs e)
    {
      var itemIsChecked = false;

      foreach (var node in transformerTree.Nodes)
      {
        if (node.CheckedState == CheckState.Checked)
        {
          itemIsChecked = true;
          break;
        }
      }

      applyButton.Enabled = itemIsChecked;
    }

    void searchTextEditor_TextChanged(object sender, EventArgs e)
    {
      if (Disposing || IsDisposed || !_initialized)
        return;

      // A query runs for at least two characters or for any culture other than index 0. For
      // example, "a" with all cultures clears the tree, while "ab" runs a query.
      if (searchTextEditor.TextLength > 1 || (cultureLabel.Visible && cultureTextEditor.SelectedIndex != 0))
      {
        if (_searching)
        {
          _searchPending = true;
          return;
        }

        ExecuteQuery();
      }
      else
      {
        transformerTree.Nodes.Clear();
      }
    }

    /// <summary>
    /// Checking a node selects it, and AfterSelect checks a node that gets selected, so ApplyAsync
    /// finds the ticked entry in SelectedNodes.
    /// </summary>
    void transformerTree_BeforeCheck(object sender, BeforeCheckEventArgs e)
    {
      if (e.TreeNode == null)
        return;

      e.TreeNode.Selected = true;
    }

    void transformerTree_AfterSelect(object sender, SelectEventArgs e)
    {
      if (e.NewSelections.Count == 0)
        return;

      e.NewSelections[0].CheckedState = CheckState.Checked;
    }

    #endregion
  }
}
