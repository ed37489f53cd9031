using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Infragistics.Win.UltraWinTree;
using System.Linq;
using System.Threading;

namespace ZenlaNia.Citavi.Shell
{
  public class BookstoreFavoriteDialog : FormBase
  {
    private IEnumerable<BookstoreInfo> _result;
    private bool _searching = false;
    private string _culture = string.Empty;
    private bool _searchPending = false;
    private string _criteria;
    private bool _isInitalized = false;
    private BookstoreManager _bookstoreManager = new BookstoreManager();
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Panel contentPanel;
    private ZenlaNia.Controls.Label countLabel;
    private ZenlaNia.Controls.Label availableLabel;
    private ZenlaNia.Controls.TextEditor searchTextEditor;
    private ZenlaNia.Controls.Label criteriaLabel;
    private ZenlaNia.Controls.TextEditor cultureTextEditor;
    private ZenlaNia.Controls.Label cultureLabel;
    private ZenlaNia.Controls.Label nothingFoundLabel;
    private ZenlaNia.Controls.Button closeButton;
    private ZenlaNia.Controls.Button applyButton;
    private ZenlaNia.Controls.Label searchLabel;
    private ZenlaNia.Controls.Label titleLabel;
    private ZenlaNia.Controls.ImageButton addImageButton;
    private ZenlaNia.Controls.ImageButton removeImageButton;
    private ZenlaNia.Controls.ToolbarsManager toolbarsManagerSelected;
    private Infragistics.Win.Misc.UltraPanel BookstoreFavoriteDialog_Fill_Panel;
    private System.Windows.Forms.Panel rightPanel;
    private Infragistics.Win.Misc.UltraPanel rightPanel_Fill_Panel;
    private ZenlaNia.Controls.Tree selectedBookstoreTree;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _rightPanel_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _rightPanel_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _rightPanel_Toolbars_Dock_Area_Bottom;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _rightPanel_Toolbars_Dock_Area_Top;
    private ZenlaNia.Controls.Tree bookstoreTree;

    public BookstoreFavoriteDialog()
    {
      this.InitializeComponent();
    }

    #region Overrides

    protected override void OnLoad(EventArgs e)
    {
      this.searchLabel.ForeColor = KnownColors.TitleBlue;
      this.availableLabel.ForeColor = KnownColors.TitleBlue;
      this.Initialize();
      this.bookstoreTree.Nodes.Override.SelectionType = SelectType.None;
      this.bookstoreTree.AfterCheck += resultTree_AfterCheck;

      Icon = Owner.Icon;

      base.OnLoad(e);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.components != null)
          this.components.Dispose();
      }
      base.Dispose(disposing);
    }


    public override void Localize()
    {
      LocalizationSupport.LocalizeControls(this,
      this.searchLabel,
      this.availableLabel,
      this.criteriaLabel,
      this.cultureLabel,
      this.nothingFoundLabel,
      this.applyButton,
      this.closeButton,
      this.titleLabel,
      this.addImageButton,
      this.removeImageButton
      );

      base.Localize();
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData == (Keys.Escape))
      {
        Close();
        return true;
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    protected override void UpdateGui()
    {
      this.applyButton.Enabled = this.selectedBookstoreTree.Nodes.Count > 0;
      int i;
      
      if (selectedBookstoreTree.ActiveNode is not null)
      {
        this.removeImageButton.Enabled = this.selectedBookstoreTree.Nodes.Count > 1;

        i = selectedBookstoreTree.ActiveNode.Index;
        this.toolbarsManagerSelected.Tools["MoveUp"].SharedProps.Enabled = i > 0;
        this.toolbarsManagerSelected.Tools["MoveDown"].SharedProps.Enabled = i < (selectedBookstoreTree.Nodes.Count - 1);
      }
      else
      {
        this.removeImageButton.Enabled = false;
        this.toolbarsManagerSelected.Tools["MoveUp"].SharedProps.Enabled = false;
        this.toolbarsManagerSelected.Tools["MoveDown"].SharedProps.Enabled = false;
      }

      string selectedId;
      
      if (this.bookstoreTree.SelectedNodes.Count > 0)
      {
        selectedId = this.bookstoreTree.SelectedNodes[0].Key;
        this.addImageButton.Enabled = !this.selectedBookstoreTree.Nodes.Exists(selectedId);
      }
      else
      {
        this.addImageButton.Enabled = false;
      }

      foreach (UltraTreeNode node in this.bookstoreTree.Nodes)
      {
        node.Enabled = !this.selectedBookstoreTree.Nodes.Exists(node.Key);
      }

      base.UpdateGui();
    }
    #endregion

    #region Private Methods

    private void addImageButton_Click(object sender, EventArgs e)
    {
      if (this.bookstoreTree.ActiveNode is null)
        return;

      this.selectedBookstoreTree.Select();
      string id = this.bookstoreTree.ActiveNode.Key;
      string name = this.bookstoreTree.ActiveNode.Text;

      var node = this.selectedBookstoreTree.Nodes.Add(id, name);
      this.selectedBookstoreTree.SelectedNodes.Clear();
      this.selectedBookstoreTree.ActiveNode = node;
      this.selectedBookstoreTree.PerformAction(UltraTreeAction.InViewAndOnScreen, false, false);
      this.bookstoreTree.SelectedNodes.Clear();
    }

    private void applyButton_Click(object sender, EventArgs e) => this.Apply();

    private void selectedBookstoreTree_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      Infragistics.Win.UltraWinTree.UltraTreeNode node = selectedBookstoreTree.GetNodeFromPoint(e.Location);
      if (node is not null && selectedBookstoreTree.Nodes.Count > 0)
        removeImageButton_Click(sender, EventArgs.Empty);
    }

    private void bookstoreTree_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      Infragistics.Win.UltraWinTree.UltraTreeNode node = bookstoreTree.GetNodeFromPoint(e.Location);
      if (node is not null && node.Enabled)
        addImageButton_Click(sender, EventArgs.Empty);
    }

    private void removeImageButton_Click(object sender, EventArgs e)
    {
      if (this.selectedBookstoreTree.ActiveNode is null)
        return;

      this.selectedBookstoreTree.Select();
      this.selectedBookstoreTree.ActiveNode.Remove();
      this.selectedBookstoreTree.PerformAction(UltraTreeAction.InViewAndOnScreen, false, false);
    }

    private void resultTree_AfterCheck(object sender, NodeEventArgs e)
    {
      bool enabled = false;
      foreach (var node in this.bookstoreTree.Nodes)
      {
        if (node.CheckedState == System.Windows.Forms.CheckState.Checked)
        {
          enabled = true;
          break;
        }
      }

      this.applyButton.Enabled = enabled;
    }

    private async void searchTextEditor_TextChanged(object sender, EventArgs e)
    {
      if (Disposing || IsDisposed || !_isInitalized)
        return;

      if(searchTextEditor.TextLength > 1 || cultureTextEditor.SelectedIndex != 0)
      {
        if (this._searching)
        {
          this._searchPending = true;
        }
        else
        {
          await this.ExecuteQueryAsync();
        }
      }
      else
      {
        bookstoreTree.Nodes.Clear();
      }
    }

    private void toolbarsManagerSelected_ToolClick(object sender, ToolClickEventArgs e)
    {
      if (this.selectedBookstoreTree.ActiveNode is null)
        return;

      Infragistics.Win.UltraWinTree.UltraTreeNode selectedNode = this.selectedBookstoreTree.ActiveNode;
      int index = 0;

      switch (e.Tool.Key)
      {
        case "MoveUp":
          index = selectedNode.Index - 1;
          break;
        case "MoveDown":
          index = selectedNode.Index + 1;
          break;
      }

      this.selectedBookstoreTree.Nodes.Remove(selectedNode);
      this.selectedBookstoreTree.Nodes.Insert(index, selectedNode);
      this.selectedBookstoreTree.ActiveNode = selectedNode;
      this.selectedBookstoreTree.PerformAction(UltraTreeAction.InViewAndOnScreen, false, false);
    }
    #endregion

    #region Methods

    private void Apply()
    {
      Program.Engine.Settings.DataExchange.BookstoreFavorites.Clear();

      foreach (var item in this.selectedBookstoreTree.Nodes)
      {
        Program.Engine.Settings.DataExchange.AddBookstoreFavorite(new Guid(item.Key), item.Text);
        Telemetry.TrackTrace("Add Bookstorefavorite", SeverityLevel.Verbose, ("Id", item.Key), ("Name", item.Text));
      }

      this.Close();
    }

    private async Task ExecuteQueryAsync()
    {
      try
      {
        this._searching = true;
        this.RefreshQuery();
        this._result = await this._bookstoreManager.QueryBookstoresAsync(CancellationToken.None, this._criteria, this._culture, ConcentrationArea.All);

        if (_searchPending)
        {
          this._searchPending = false;
          await this.ExecuteQueryAsync();
        }
        else
        {
          this.ShowResults();
        }
      }
      finally
      {
        this._searching = false;
        this._searchPending = false;
      }
    }

    private void Initialize()
    {
      int count = this._bookstoreManager.GetCount();
      this.countLabel.Text = string.Format(ControlTexts.TransformerFavoriteDialogEx_countLabel, count);

      var cultures = this._bookstoreManager.GetCultures();
      if (cultures is not null && cultures.Count > 0)
      {
        cultureTextEditor.ListItems = cultures;
        cultureTextEditor.SelectedIndex = 0;
      }
      else
      {
        this.cultureTextEditor.Enabled = false;
      }


      foreach (var item in Program.Engine.Settings.DataExchange.BookstoreFavorites)
      {

        var info = this._bookstoreManager.GetById(item.Id.ToString());
        if (info is null)
          continue;
        this.selectedBookstoreTree.Nodes.Add(info.Id, info.Name);
      }

      if (this.selectedBookstoreTree.Nodes.Count > 0)
      {
        this.selectedBookstoreTree.PerformAction(UltraTreeAction.InViewAndOnScreen, false, false);
      }

      this._isInitalized = true;
    }

    private void RefreshQuery()
    {
      this._criteria = this.searchTextEditor.Text.ToLower();

      if (cultureTextEditor.SelectedItem is not null && ((CitaviCultureInfo)cultureTextEditor.SelectedItem).Culture is not null)
      {
        this._culture = ((CitaviCultureInfo)cultureTextEditor.SelectedItem).Culture.Name;
      }
      else
      {
        this._culture = string.Empty;
      }
    }

    private void ShowResults()
    {
      if (IsDisposed || Disposing)
        return;

      try
      {
        this.bookstoreTree.BeginUpdate();
        this.bookstoreTree.Nodes.Clear();
        this.bookstoreTree.Override.Sort = SortType.Descending;

        if (this._result is null || !this._result.Any())
        {
          this.nothingFoundLabel.Visible = true;
          this.nothingFoundLabel.BringToFront();
        }
        else
        {
          this.nothingFoundLabel.Visible = false;
          foreach (var item in _result)
          {
            var node = this.bookstoreTree.Nodes.Add(item.Id, item.Name);
            node.Enabled = !Program.Engine.Settings.DataExchange.IsBookstoreFavorite(item.Id);
          }
        }
      }
      catch (Exception ex)
      {
        ApplicationInsights.Telemetry.TrackException(ex);
      }
      finally
      {
        if (!this.Disposing || this.IsDisposed)
        {
          this.bookstoreTree.Override.Sort = SortType.None;
          this.bookstoreTree.EndUpdate();
          this.availableLabel.Refresh();
        }
      }
    }

    #endregion


    [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      Infragistics.Win.UltraWinTree.Override Override = new Infragistics.Win.UltraWinTree.Override();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveDown");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveUp");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveUp");
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BookstoreFavoriteDialog));
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveDown");
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinTree.Override Override1 = new Infragistics.Win.UltraWinTree.Override();
      this.countLabel = new ZenlaNia.Controls.Label();
      this.availableLabel = new ZenlaNia.Controls.Label();
      this.searchTextEditor = new ZenlaNia.Controls.TextEditor();
      this.criteriaLabel = new ZenlaNia.Controls.Label();
      this.cultureTextEditor = new ZenlaNia.Controls.TextEditor();
      this.cultureLabel = new ZenlaNia.Controls.Label();
      this.nothingFoundLabel = new ZenlaNia.Controls.Label();
      this.closeButton = new ZenlaNia.Controls.Button();
      this.applyButton = new ZenlaNia.Controls.Button();
      this.contentPanel = new System.Windows.Forms.Panel();
      this.titleLabel = new ZenlaNia.Controls.Label();
      this.searchLabel = new ZenlaNia.Controls.Label();
      this.bookstoreTree = new ZenlaNia.Controls.Tree();
      this.addImageButton = new ZenlaNia.Controls.ImageButton();
      this.removeImageButton = new ZenlaNia.Controls.ImageButton();
      this.toolbarsManagerSelected = new ZenlaNia.Controls.ToolbarsManager(this.components);
      this.rightPanel = new System.Windows.Forms.Panel();
      this.rightPanel_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
      this.selectedBookstoreTree = new ZenlaNia.Controls.Tree();
      this._rightPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._rightPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._rightPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._rightPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.BookstoreFavoriteDialog_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
      this.contentPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bookstoreTree)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.toolbarsManagerSelected)).BeginInit();
      this.rightPanel.SuspendLayout();
      this.rightPanel_Fill_Panel.ClientArea.SuspendLayout();
      this.rightPanel_Fill_Panel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.selectedBookstoreTree)).BeginInit();
      this.BookstoreFavoriteDialog_Fill_Panel.ClientArea.SuspendLayout();
      this.BookstoreFavoriteDialog_Fill_Panel.SuspendLayout();
      this.SuspendLayout();
      countLabel.AutoSize = false;
      countLabel.Location = new System.Drawing.Point(40, 48);
      countLabel.Name = "countLabel";
      countLabel.Size = new System.Drawing.Size(323, 15);
      countLabel.TabIndex = 23;
      availableLabel.Location = new System.Drawing.Point(20, 141);
      availableLabel.Name = "availableLabel";
      availableLabel.Size = new System.Drawing.Size(62, 15);
      availableLabel.TabIndex = 13;
      availableLabel.Text = "Gefunden:";
      this.searchTextEditor.AllowCut = false;
      this.searchTextEditor.AllowZoom = false;
      this.searchTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.searchTextEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
      this.searchTextEditor.DropDownAutoWidth = false;
      this.searchTextEditor.Label = this.criteriaLabel;
      this.searchTextEditor.Location = new System.Drawing.Point(144, 92);
      this.searchTextEditor.Name = "searchTextEditor";
      this.searchTextEditor.Size = new System.Drawing.Size(219, 21);
      this.searchTextEditor.TabIndex = 0;
      this.searchTextEditor.TextChanged += new System.EventHandler(this.searchTextEditor_TextChanged);
      this.criteriaLabel.Location = new System.Drawing.Point(40, 94);
      this.criteriaLabel.Name = "criteriaLabel";
      this.criteriaLabel.Size = new System.Drawing.Size(42, 15);
      this.criteriaLabel.TabIndex = 19;
      this.criteriaLabel.Text = "Name:";
      this.cultureTextEditor.AllowCut = false;
      this.cultureTextEditor.AllowPaste = false;
      this.cultureTextEditor.AllowUndo = false;
      this.cultureTextEditor.AllowZoom = false;
      this.cultureTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.cultureTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.cultureTextEditor.DropDownAutoWidth = false;
      this.cultureTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
      this.cultureTextEditor.Label = this.cultureLabel;
      this.cultureTextEditor.Location = new System.Drawing.Point(144, 112);
      this.cultureTextEditor.Name = "cultureTextEditor";
      this.cultureTextEditor.ReadOnly = true;
      this.cultureTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OneOrMoreSelected;
      this.cultureTextEditor.Size = new System.Drawing.Size(219, 21);
      this.cultureTextEditor.TabIndex = 2;
      this.cultureTextEditor.TextChanged += new System.EventHandler(this.searchTextEditor_TextChanged);
      this.cultureLabel.Location = new System.Drawing.Point(40, 114);
      this.cultureLabel.Name = "cultureLabel";
      this.cultureLabel.Size = new System.Drawing.Size(36, 15);
      this.cultureLabel.TabIndex = 21;
      this.cultureLabel.Text = "Land:";
      this.nothingFoundLabel.AutoSize = false;
      this.nothingFoundLabel.Location = new System.Drawing.Point(56, 251);
      this.nothingFoundLabel.Name = "nothingFoundLabel";
      this.nothingFoundLabel.Size = new System.Drawing.Size(288, 52);
      this.nothingFoundLabel.TabIndex = 25;
      this.nothingFoundLabel.Text = "Für diese Kriterien wurden keine Resultate gefunden.";
      this.nothingFoundLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.nothingFoundLabel.Visible = false;
      this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.closeButton.Location = new System.Drawing.Point(760, 415);
      this.closeButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
      this.closeButton.Name = "closeButton";
      this.closeButton.Size = new System.Drawing.Size(95, 23);
      this.closeButton.TabIndex = 6;
      this.closeButton.Text = "Schließen";
      this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.applyButton.Enabled = false;
      this.applyButton.Location = new System.Drawing.Point(659, 415);
      this.applyButton.Name = "applyButton";
      this.applyButton.Size = new System.Drawing.Size(95, 23);
      this.applyButton.TabIndex = 5;
      this.applyButton.Text = "Übernehmen";
      this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
      this.contentPanel.Controls.Add(this.titleLabel);
      this.contentPanel.Controls.Add(this.searchLabel);
      this.contentPanel.Controls.Add(this.nothingFoundLabel);
      this.contentPanel.Controls.Add(this.countLabel);
      this.contentPanel.Controls.Add(this.availableLabel);
      this.contentPanel.Controls.Add(this.searchTextEditor);
      this.contentPanel.Controls.Add(this.criteriaLabel);
      this.contentPanel.Controls.Add(this.cultureTextEditor);
      this.contentPanel.Controls.Add(this.cultureLabel);
      this.contentPanel.Controls.Add(this.bookstoreTree);
      this.contentPanel.Dock = System.Windows.Forms.DockStyle.Left;
      this.contentPanel.Location = new System.Drawing.Point(0, 0);
      this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
      this.contentPanel.Name = "contentPanel";
      this.contentPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
      this.contentPanel.Size = new System.Drawing.Size(383, 448);
      this.contentPanel.TabIndex = 0;
      this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.titleLabel.Location = new System.Drawing.Point(20, 20);
      this.titleLabel.Name = "titleLabel";
      this.titleLabel.Size = new System.Drawing.Size(127, 21);
      this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
      this.titleLabel.TabIndex = 28;
      this.titleLabel.Text = "Buchhandlungen";
      this.searchLabel.Location = new System.Drawing.Point(20, 70);
      this.searchLabel.Name = "searchLabel";
      this.searchLabel.Size = new System.Drawing.Size(49, 15);
      this.searchLabel.TabIndex = 26;
      this.searchLabel.Text = "Suchen:";
      this.bookstoreTree.DrawsFocusRect = Infragistics.Win.DefaultableBoolean.False;
      this.bookstoreTree.HideSelection = false;
      this.bookstoreTree.Location = new System.Drawing.Point(43, 166);
      this.bookstoreTree.Name = "bookstoreTree";
      Override.ReserveCheckBoxSpace = Infragistics.Win.DefaultableBoolean.True;
      this.bookstoreTree.Override = Override;
      this.bookstoreTree.ShowLines = false;
      this.bookstoreTree.ShowRootLines = false;
      this.bookstoreTree.Size = new System.Drawing.Size(316, 234);
      this.bookstoreTree.TabIndex = 29;
      this.bookstoreTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.bookstoreTree_MouseDoubleClick);
      appearance1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueRight;
      appearance1.ImageHAlign = Infragistics.Win.HAlign.Right;
      this.addImageButton.Appearance = appearance1;
      this.addImageButton.Enabled = false;
      this.addImageButton.Location = new System.Drawing.Point(386, 166);
      this.addImageButton.Name = "addImageButton";
      this.addImageButton.Size = new System.Drawing.Size(100, 23);
      this.addImageButton.TabIndex = 7;
      this.addImageButton.Text = "Hinzufügen";
      this.addImageButton.Click += new System.EventHandler(this.addImageButton_Click);
      appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueLeft;
      this.removeImageButton.Appearance = appearance2;
      this.removeImageButton.Enabled = false;
      this.removeImageButton.Location = new System.Drawing.Point(386, 195);
      this.removeImageButton.Name = "removeImageButton";
      this.removeImageButton.Size = new System.Drawing.Size(100, 23);
      this.removeImageButton.TabIndex = 8;
      this.removeImageButton.Text = "Remove";
      this.removeImageButton.Click += new System.EventHandler(this.removeImageButton_Click);
      this.toolbarsManagerSelected.DesignerFlags = 1;
      this.toolbarsManagerSelected.DockWithinContainer = this.rightPanel;
      this.toolbarsManagerSelected.DrawLineBelow = false;
      this.toolbarsManagerSelected.InheritColorScheme = false;
      this.toolbarsManagerSelected.ShowFullMenusDelay = 500;
      ultraToolbar1.DockedColumn = 0;
      ultraToolbar1.DockedRow = 0;
      ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2});
      ultraToolbar1.Text = "Standard";
      this.toolbarsManagerSelected.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
      appearance3.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueUp;
      buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
      buttonTool3.SharedPropsInternal.Caption = "MoveUp";
      appearance6.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueDown;
      buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
      buttonTool4.SharedPropsInternal.Caption = "MoveDown";
      this.toolbarsManagerSelected.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            buttonTool4});
      this.toolbarsManagerSelected.ToolClick += new ToolClickEventHandler(this.toolbarsManagerSelected_ToolClick);
      this.rightPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.rightPanel.Controls.Add(this.rightPanel_Fill_Panel);
      this.rightPanel.Controls.Add(this._rightPanel_Toolbars_Dock_Area_Left);
      this.rightPanel.Controls.Add(this._rightPanel_Toolbars_Dock_Area_Right);
      this.rightPanel.Controls.Add(this._rightPanel_Toolbars_Dock_Area_Bottom);
      this.rightPanel.Controls.Add(this._rightPanel_Toolbars_Dock_Area_Top);
      this.rightPanel.Location = new System.Drawing.Point(489, 20);
      this.rightPanel.Margin = new System.Windows.Forms.Padding(0);
      this.rightPanel.Name = "rightPanel";
      this.rightPanel.Padding = new System.Windows.Forms.Padding(20, 20, 10, 10);
      this.rightPanel.Size = new System.Drawing.Size(376, 390);
      this.rightPanel.TabIndex = 9;
      this.rightPanel_Fill_Panel.ClientArea.Controls.Add(this.selectedBookstoreTree);
      this.rightPanel_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
      this.rightPanel_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.rightPanel_Fill_Panel.Location = new System.Drawing.Point(20, 47);
      this.rightPanel_Fill_Panel.Name = "rightPanel_Fill_Panel";
      this.rightPanel_Fill_Panel.Size = new System.Drawing.Size(346, 333);
      this.rightPanel_Fill_Panel.TabIndex = 0;
      this.selectedBookstoreTree.Dock = System.Windows.Forms.DockStyle.Fill;
      this.selectedBookstoreTree.DrawsFocusRect = Infragistics.Win.DefaultableBoolean.False;
      this.selectedBookstoreTree.HideSelection = false;
      this.selectedBookstoreTree.Location = new System.Drawing.Point(0, 0);
      this.selectedBookstoreTree.Name = "selectedBookstoreTree";
      this.selectedBookstoreTree.NodeConnectorStyle = Infragistics.Win.UltraWinTree.NodeConnectorStyle.None;
      Override1.BorderStyleNode = Infragistics.Win.UIElementBorderStyle.None;
      Override1.ReserveCheckBoxSpace = Infragistics.Win.DefaultableBoolean.True;
      Override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.None;
      this.selectedBookstoreTree.Override = Override1;
      this.selectedBookstoreTree.ShowLines = false;
      this.selectedBookstoreTree.ShowRootLines = false;
      this.selectedBookstoreTree.Size = new System.Drawing.Size(346, 333);
      this.selectedBookstoreTree.TabIndex = 5;
      this.selectedBookstoreTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.selectedBookstoreTree_MouseDoubleClick);
      this._rightPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._rightPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
      this._rightPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this._rightPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._rightPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(20, 47);
      this._rightPanel_Toolbars_Dock_Area_Left.Name = "_rightPanel_Toolbars_Dock_Area_Left";
      this._rightPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 333);
      this._rightPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManagerSelected;
      this._rightPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._rightPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
      this._rightPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this._rightPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._rightPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(366, 47);
      this._rightPanel_Toolbars_Dock_Area_Right.Name = "_rightPanel_Toolbars_Dock_Area_Right";
      this._rightPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 333);
      this._rightPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManagerSelected;
      this._rightPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._rightPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
      this._rightPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this._rightPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._rightPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(20, 380);
      this._rightPanel_Toolbars_Dock_Area_Bottom.Name = "_rightPanel_Toolbars_Dock_Area_Bottom";
      this._rightPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(346, 0);
      this._rightPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManagerSelected;
      this._rightPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._rightPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
      this._rightPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this._rightPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._rightPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(20, 20);
      this._rightPanel_Toolbars_Dock_Area_Top.Name = "_rightPanel_Toolbars_Dock_Area_Top";
      this._rightPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(346, 27);
      this._rightPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManagerSelected;
      this.BookstoreFavoriteDialog_Fill_Panel.ClientArea.Controls.Add(this.rightPanel);
      this.BookstoreFavoriteDialog_Fill_Panel.ClientArea.Controls.Add(this.removeImageButton);
      this.BookstoreFavoriteDialog_Fill_Panel.ClientArea.Controls.Add(this.addImageButton);
      this.BookstoreFavoriteDialog_Fill_Panel.ClientArea.Controls.Add(this.contentPanel);
      this.BookstoreFavoriteDialog_Fill_Panel.ClientArea.Controls.Add(this.closeButton);
      this.BookstoreFavoriteDialog_Fill_Panel.ClientArea.Controls.Add(this.applyButton);
      this.BookstoreFavoriteDialog_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
      this.BookstoreFavoriteDialog_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.BookstoreFavoriteDialog_Fill_Panel.Location = new System.Drawing.Point(0, 0);
      this.BookstoreFavoriteDialog_Fill_Panel.Name = "BookstoreFavoriteDialog_Fill_Panel";
      this.BookstoreFavoriteDialog_Fill_Panel.Size = new System.Drawing.Size(874, 448);
      this.BookstoreFavoriteDialog_Fill_Panel.TabIndex = 17;
      this.CancelButton = this.closeButton;
      this.ClientSize = new System.Drawing.Size(874, 448);
      this.Controls.Add(this.BookstoreFavoriteDialog_Fill_Panel);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(480, 480);
      this.Name = "BookstoreFavoriteDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Buchhandlungen";
      this.contentPanel.ResumeLayout(false);
      this.contentPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bookstoreTree)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.toolbarsManagerSelected)).EndInit();
      this.rightPanel.ResumeLayout(false);
      this.rightPanel_Fill_Panel.ClientArea.ResumeLayout(false);
      this.rightPanel_Fill_Panel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.selectedBookstoreTree)).EndInit();
      this.BookstoreFavoriteDialog_Fill_Panel.ClientArea.ResumeLayout(false);
      this.BookstoreFavoriteDialog_Fill_Panel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
