using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.DataExchange
{
    public class TransformerListControl : CitaviUserControl, IUIElementDrawFilter
    {
        #region Variables

        private bool _isWorking = false;
        private List<DataExchangeFavorite> _favoriteList = new List<DataExchangeFavorite>();
        private bool _isFindAutoDialogOpen = false;
        private bool _allowCreateNewTransformer = false;
        private bool _canMoveUp = false;
        private bool _canMoveDown = false;
        private bool _canRemove = false;
        private bool _drawBorder = true;

        private Pen transformerBorderPen;

        private TransformerFavoriteType _transformerFavoriteType;
        private System.ComponentModel.IContainer components = null;

        private List<Citavi.DataExchange.Transformer> _licensedDatabaseTransformer;
        bool _showVersionInfo;

        #endregion

        #region Events

        internal event EventHandler<TransformerSelectEventArgs> TransformerAfterSelect;
        internal event EventHandler TransformerEditClick;
        internal event EventHandler TransformerNewClick;
        internal event EventHandler TransformerDoubleClick;

        #endregion

        #region Constructors

        public TransformerListControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowCreateNewTransformer
        {
            get { return _allowCreateNewTransformer; }
            set { _allowCreateNewTransformer = value; }
        }

        private Border3DSide _borderSides;
        public Border3DSide BorderSides
        {
            get => _borderSides;
            set => _borderSides = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanMoveUp
        {
            get { return _canMoveUp; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanMoveDown
        {
            get { return _canMoveDown; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanRemove
        {
            get { return _canRemove; }
        }

        [DefaultValue(true)]
        public bool DrawBorder
        {
            get => _drawBorder;
            set
            {
                _drawBorder = value;
                if (!Environment.DesignTime)
                    Refresh();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point FirstNodePoint
        {
            get
            {
                if (transformerTree.Nodes.Count == 0) return new Point(0, 0);

                return new Point(0, ToolbarsManagerHeight + 6);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Transformer SelectedTransformer
        {
            get
            {
                foreach (UltraTreeNode n in transformerTree.Nodes)
                {
                    if (n.CheckedState == CheckState.Checked)
                    {
                        return n.Tag as Transformer;
                    }
                }

                UpdateGui();
                return null;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Transformer> SelectedTransformers
        {
            get
            {
                List<Transformer> transformers = new List<Transformer>();
                foreach (UltraTreeNode n in transformerTree.Nodes)
                {
                    if (n.CheckedState == CheckState.Checked)
                    {
                        transformers.Add(n.Tag as Transformer);
                    }
                }
                return transformers;
            }
            set
            {
                transformerTree.SuspendLayout();

                foreach (UltraTreeNode n in transformerTree.Nodes)
                {
                    n.CheckedState = CheckState.Unchecked;
                }

                foreach (var transformer in value)
                {
                    bool found = false;
                    foreach (UltraTreeNode n in transformerTree.Nodes)
                    {
                        if (((Transformer)n.Tag).Id == transformer.Id)
                        {
                            found = true;
                            if (transformerTree.Override.NodeStyle == NodeStyle.CheckBox)
                            {
                                n.CheckedState = CheckState.Checked;
                            }
                            else
                            {
                                // Also for OptionButton NodeStyle
                                n.Selected = true;
                            }
                        }
                    }

                    // Add the transformer if the list does not contain it.
                    if (!found)
                    {
                        var node = transformerTree.Nodes.Add(transformer.Id.ToString(), transformer.Name);
                        node.Tag = transformer;
                        if (transformerTree.Override.NodeStyle == NodeStyle.CheckBox)
                        {
                            node.CheckedState = CheckState.Checked;
                        }
                        else
                        {
                            node.Selected = true;
                        }
                    }
                }

                UpdateGui();

                transformerTree.ResumeLayout();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ToolbarsManagerHeight
        {
            get { return mainToolbarsManager.GetDockHeight(DockedPosition.Top); }
        }

        #endregion

        #region Event handlers

        protected override void OnLoad(EventArgs e)
        {
            if (Environment.DesignTime) return;

            OnLoadCore(e);
        }

        private void OnLoadCore(EventArgs e)
        {
            transformerTree.Nodes.Override.Sort = SortType.None;
            transformerTree.DrawFilter = this;
            transformerTree.Font = Environment.DefaultFont;
            mainToolbarsManager.Appearance.FontData.SizeInPoints = Environment.DefaultFont.SizeInPoints;
            transformerTree.KeyDown += transformerTree_KeyDown;
            transformerTree.DoubleClick += transformerTree_DoubleClick;
            base.OnLoad(e);
        }

        private async void transformerTree_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                foreach (DataExchangeFavorite i in _favoriteList)
                {
                    if (i.Id.ToString() == "eeefd3a0-be77-4683-8bc2-ed302660d75f")
                        continue;

                    var folder = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Mappings);
                    var transformer = Program.Engine.TransformerManager.GetById(i.Id);

                    // Prüfen, ob Dateiname befüllt ist
                    if (transformer == null || string.IsNullOrEmpty(transformer.FileName))
                        continue;

                    // Plugins würden keine Datei haben und deshalb hier übersprungen!

                    using (var fs = System.IO.File.OpenRead(System.IO.Path.Combine(folder, transformer.FileName)))
                    {
                        transformer.Load(fs, transformer.FileName);
                    }
                }
                RefreshInternal();
            }
            else if (e.KeyCode == Keys.F6)
            {
                _showVersionInfo = !_showVersionInfo;
                RefreshInternal();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                if (!_canRemove)
                    return;
                await PerformCommandAsync("Remove", null);
            }
            // Gelesenen Status zurücksetzen.
            else if (e.KeyCode == Keys.F9 && e.Modifiers == Keys.Control)
            {
                Program.Engine.Settings.DataExchange.Reset(_transformerFavoriteType);
                RefreshInternal();
            }
        }

        protected override void OnUserSettingsChanged(SettingsEventArgs e)
        {
            if (e.Name == "UICulture")
            {
                Localize();
            }

            base.OnUserSettingsChanged(e);
        }

        #endregion

        #region Methods

        public void ChangeColorScheme(ColorScheme colorScheme)
        {
            transformerTree.ChangeColorScheme(colorScheme);
        }

        internal void Localize()
        {
            LocalizationSupport.LocalizeToolbar(this, mainToolbarsManager);

            mainToolbarsManager.Tools["TransformerFindAuto"].SharedProps.ToolTipTitle = Resources.Tools.TransformerListControl_TransformerFindAuto_ToolTipTitle;
            mainToolbarsManager.Tools["TransformerFindAuto"].SharedProps.ToolTipText = Resources.Tools.TransformerListControl_TransformerFindAuto_ToolTipText;

            switch (_transformerFavoriteType)
            {
                case TransformerFavoriteType.Application:
                    {
                        mainToolbarsManager.Tools["TransformerAddTransformer"].SharedProps.Caption = Resources.Strings.TransformerList_AddTransformer_Application;
                        break;
                    }
                case TransformerFavoriteType.Online:
                case TransformerFavoriteType.Online_Isbn:
                case TransformerFavoriteType.Online_Location:
                case TransformerFavoriteType.FindAuto:
                    {
                        mainToolbarsManager.Tools["TransformerAddTransformer"].SharedProps.Caption = Resources.Strings.TransformerList_AddTransformer_Online;
                        break;
                    }
                case TransformerFavoriteType.Text:
                    {
                        mainToolbarsManager.Tools["TransformerAddTransformer"].SharedProps.Caption = Resources.Strings.TransformerList_AddTransformer_Text;
                        break;
                    }
                default:
                    break;
            }

            if (TopLevelControl is FormBase form)
                transformerTree.ChangeColorScheme(form.ColorScheme);
        }

        public void Initialize(TransformerFavoriteType transformerFavoriteType)
        {
            mainToolbarsManager.Tools["NewTransformer"].SharedProps.Visible = AllowCreateNewTransformer;
            mainToolbarsManager.Tools["TransformerEdit"].SharedProps.Visible = AllowCreateNewTransformer;
            mainToolbarsManager.Tools["TransformerEdit"].SharedProps.Enabled = false;

            _transformerFavoriteType = transformerFavoriteType;

            switch (_transformerFavoriteType)
            {
                case TransformerFavoriteType.Application:
                    {
                        transformerTree.Override.NodeStyle = NodeStyle.OptionButton;
                        transformerTree.Override.CellClickAction = CellClickAction.SelectNodeOnly;
                        transformerTree.Override.SelectionType = SelectType.None;

                        mainToolbarsManager.Tools["SelectAll"].SharedProps.Visible = false;
                        mainToolbarsManager.Tools["DeselectAll"].SharedProps.Visible = false;
                        mainToolbarsManager.Tools["TransformerFindAuto"].SharedProps.Visible = false;

                        mainToolbarsManager.Tools["NewTransformer"].SharedProps.Visible = false;
                        break;
                    }
                case TransformerFavoriteType.FindAuto:
                    {
                        transformerTree.Override.NodeStyle = NodeStyle.CheckBox;

                        mainToolbarsManager.Tools["SelectAll"].SharedProps.Visible = true;
                        mainToolbarsManager.Tools["DeselectAll"].SharedProps.Visible = true;
                        mainToolbarsManager.Tools["TransformerFindAuto"].SharedProps.Visible = true;

                        mainToolbarsManager.Tools["NewTransformer"].SharedProps.Visible = false;
                        break;
                    }
                case TransformerFavoriteType.Online:
                case TransformerFavoriteType.Online_Isbn:
                case TransformerFavoriteType.Online_Location:
                    {
                        transformerTree.Override.NodeStyle = NodeStyle.CheckBox;

                        mainToolbarsManager.Tools["SelectAll"].SharedProps.Visible = true;
                        mainToolbarsManager.Tools["DeselectAll"].SharedProps.Visible = true;
                        mainToolbarsManager.Tools["TransformerFindAuto"].SharedProps.Visible = (_transformerFavoriteType == TransformerFavoriteType.Online);

                        mainToolbarsManager.Tools["NewTransformer"].SharedProps.Visible = false;
                        if (_transformerFavoriteType != TransformerFavoriteType.Online)
                        {
                            transformerTree.Override.NodeStyle = NodeStyle.Standard;
                            transformerTree.Location = new Point(transformerTree.Location.X + Control2.ScaleX(5), transformerTree.Location.Y);
                            transformerTree.Width -= Control2.ScaleX(6);
                        }

                        break;
                    }
                case TransformerFavoriteType.Text:
                    {
                        transformerTree.Override.NodeStyle = NodeStyle.OptionButton;
                        transformerTree.Override.CellClickAction = CellClickAction.SelectNodeOnly;
                        transformerTree.Override.SelectionType = SelectType.None;

                        mainToolbarsManager.Tools["SelectAll"].SharedProps.Visible = false;
                        mainToolbarsManager.Tools["DeselectAll"].SharedProps.Visible = false;
                        mainToolbarsManager.Tools["TransformerFindAuto"].SharedProps.Visible = false;

                        if (AllowCreateNewTransformer == true)
                        {
                            mainToolbarsManager.Tools["NewTransformer"].SharedProps.Caption = Resources.Strings.TransformerList_CreateNewTransformer_Text;
                        }
                        break;
                    }
                case TransformerFavoriteType.Export:
                    {
                        transformerTree.Override.NodeStyle = NodeStyle.OptionButton;
                        transformerTree.Override.CellClickAction = CellClickAction.SelectNodeOnly;
                        transformerTree.Override.SelectionType = SelectType.None;

                        mainToolbarsManager.Tools["TransformerAddTransformer"].SharedProps.Caption = Resources.Strings.TransformerList_AddTransformer_Export;
                        mainToolbarsManager.Tools["SelectAll"].SharedProps.Visible = false;
                        mainToolbarsManager.Tools["DeselectAll"].SharedProps.Visible = false;
                        mainToolbarsManager.Tools["TransformerFindAuto"].SharedProps.Visible = false;

                        if (AllowCreateNewTransformer == true)
                        {
                            mainToolbarsManager.Tools["NewTransformer"].SharedProps.Caption = Resources.Strings.TransformerList_CreateNewTransformer_BibTeXExport;
                        }
                        break;
                    }
            }

            mainToolbarsManager.Tools["MoveUp"].SharedProps.Enabled = false;
            mainToolbarsManager.Tools["MoveDown"].SharedProps.Enabled = false;
            mainToolbarsManager.Tools["Remove"].SharedProps.Enabled = false;

            Localize();

            RefreshInternal();
        }

        private async Task PerformCommandAsync(string key, ToolBase tool)
        {
            try
            {
                switch (key)
                {
                    #region SortDesc

                    case "SortDesc":
                        {
                            try
                            {
                                // Weird work around, invert by hand and remove automatic sorting.
                                _favoriteList.Sort((a, b) => b.Name.CompareTo(a.Name));
                                transformerTree.Nodes.Override.Sort = SortType.Descending;
                                transformerTree.Update();
                                transformerTree.Nodes.Override.Sort = SortType.None;
                                break;
                            }
                            catch (Exception ex)
                            {
                                ex.Track(SeverityLevel.Warning);
                                break;
                            }
                        }

                    #endregion

                    #region SortAsc

                    case "SortAsc":
                        {
                            try
                            {
                                _favoriteList.Sort((a, b) => a.Name.CompareTo(b.Name));
                                transformerTree.Nodes.Override.Sort = SortType.Ascending;
                                transformerTree.Update();
                                transformerTree.Nodes.Override.Sort = SortType.None;
                                break;
                            }
                            catch (Exception ex)
                            {
                                ex.Track(SeverityLevel.Warning);
                                break;
                            }
                        }

                    #endregion

                    #region SelectAll

                    case "SelectAll":
                        {
                            foreach (UltraTreeNode n1 in transformerTree.Nodes)
                            {
                                n1.CheckedState = CheckState.Checked;
                            }
                            break;
                        }

                    #endregion

                    #region DeselectAll

                    case "DeselectAll":
                        {
                            foreach (UltraTreeNode n2 in transformerTree.Nodes)
                            {
                                n2.CheckedState = CheckState.Unchecked;
                            }
                            break;
                        }

                    #endregion

                    #region TransformerAddTransformer

                    case "TransformerAddTransformer":

                        if (_transformerFavoriteType == TransformerFavoriteType.Online ||
                            _transformerFavoriteType == TransformerFavoriteType.Online_Isbn ||
                            _transformerFavoriteType == TransformerFavoriteType.Online_Location)
                        {
                            if (!Program.CanConnectToCitaviServer(this, Resources.Strings.ConnectionToGarvetroServerFailed_OnlineTransformer, true)) return;
                        }
                        else
                        {
                            if (!Program.CanConnectToCitaviServer(this, Resources.Strings.ConnectionToCitaviServerFailed_ImportExportTransformer, true)) return;
                        }

                        using (TransformerFavoriteDialogEx dialog = new TransformerFavoriteDialogEx(_transformerFavoriteType))
                        {
                            try
                            {
                                dialog.AddTransformer += transformerFavorite_AddTransformer;
                                dialog.ShowDialog(this);
                            }
                            finally
                            {
                                dialog.AddTransformer -= transformerFavorite_AddTransformer;
                            }
                        }
                        break;

                    #endregion

                    #region MoveUp

                    case "MoveUp":
                        {
                            // Suspend the TreeView's layout so it doesn't redraw until we're done.
                            transformerTree.SuspendLayout();

                            transformerTree.SelectedNodes.SortByPosition();
                            for (int i = 0; i < transformerTree.SelectedNodes.Count; i++)
                            {
                                var node = transformerTree.SelectedNodes[i];
                                int oldIndex = node.Index;
                                var oldChecked = node.CheckedState;
                                node.Reposition(node, NodePosition.Previous);
                                node.Selected = true;

                                //__Check for further adjustments to _favoriteList on transformers...
                                node.CheckedState = oldChecked;
                                var toTransformer = node.Tag as Transformer;
                                if (toTransformer != null)
                                {
                                    var favoriteToMove = _favoriteList[oldIndex];
                                    _favoriteList.Remove(favoriteToMove);
                                    _favoriteList.Insert(node.Index, favoriteToMove);
                                }
                            }

                            foreach (var _n in transformerTree.Nodes)
                            {
                                if (_n.Selected)
                                {
                                    transformerTree.ActiveNode = _n;
                                    _n.Selected = true;
                                }
                            }

                            transformerTree.ActiveNode = transformerTree.SelectedNodes[0];

                            // After done, resume the layout which will cause the tree view to redraw.
                            transformerTree.ResumeLayout();
                            break;
                        }

                    #endregion

                    #region MoveDown

                    case "MoveDown":
                        {
                            // Suspend the TreeView's layout so it doesn't redraw until we're done.
                            transformerTree.SuspendLayout();

                            transformerTree.SelectedNodes.SortByPosition();
                            for (int i = transformerTree.SelectedNodes.Count - 1; i >= 0; i--)
                            {
                                var node = transformerTree.SelectedNodes[i];
                                int oldIndex = node.Index;
                                node.Reposition(node, NodePosition.Next);
                                node.Selected = true;

                                //__Check for further adjustments to _favoriteList on transformers...
                                var toTransformer = node.Tag as Transformer;
                                if (toTransformer != null)
                                {
                                    var favoriteToMove = _favoriteList[oldIndex];
                                    _favoriteList.Remove(favoriteToMove);
                                    _favoriteList.Insert(node.Index, favoriteToMove);
                                }
                            }

                            if (transformerTree.SelectedNodes.Count == 0) return;

                            transformerTree.ActiveNode = transformerTree.SelectedNodes[0];

                            // After done, resume the layout which will cause the tree view to redraw.
                            transformerTree.ResumeLayout();
                            break;
                        }

                    #endregion

                    #region Remove

                    case "Remove":
                        {
                            while (transformerTree.SelectedNodes.Count > 0)
                            {
                                UltraTreeNode n = transformerTree.SelectedNodes[0];
                                transformerTree.Nodes.Remove(n);
                                var removeTransformerId = new Guid(n.Key);
                                _favoriteList.RemoveAll(item => item.Id == removeTransformerId);
                                Program.Engine.Settings.DataExchange.RemoveTransformerFavorite(_transformerFavoriteType, n.Key);
                                
                            }

                            if (transformerTree.ActiveNode != null) transformerTree.ActiveNode.Selected = true;

                            break;
                        }

                    #endregion

                    #region TransformerFindAuto

                    case "TransformerFindAuto":

                        bool hasProblems = false;
                        var informationProvider = new Citavi.DataExchange.InformationProvider(Program.Engine.TransformerManager);

                        try
                        {
                            _licensedDatabaseTransformer = await GenericProgressDialog.RunTask(ParentForm as FormBase, informationProvider.GetTransformersForLicensedDatabases);
                        }
                        catch (Exception ex)
                        {
                            ex.Track(SeverityLevel.Error);
                            hasProblems = true;
                        }

                        if (!hasProblems)
                        {
                            if (_licensedDatabaseTransformer != null && _licensedDatabaseTransformer.Count > 0)
                            {
                                using (var dialog = new FindLicensedDatabasesDialog(_licensedDatabaseTransformer))
                                {
                                    if (TopLevelControl is FormBase form)
                                        dialog.ColorScheme = form.ColorScheme;
                                    _isFindAutoDialogOpen = true;
                                    dialog.AddTransformer += transformerFavorite_AddTransformer;
                                    dialog.ShowDialog(this);
                                    dialog.AddTransformer -= transformerFavorite_AddTransformer;
                                    _isFindAutoDialogOpen = false;
                                }
                            }
                            else
                            {
                                MessageBox.Show(this, Resources.Strings.FindLicensedDatabases_NotFound, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }

                        RefreshInternal();
                        break;

                    #endregion

                    #region NewTransformer

                    case "NewTransformer":
                        TransformerNewClick?.Invoke(this, EventArgs.Empty);
                        break;

                    #endregion

                    #region TransformerEdit

                    case "TransformerEdit":
                        TransformerEditClick?.Invoke(this, EventArgs.Empty);
                        break;

                        #endregion
                }

                UpdateGui();
            }
            catch (Exception ex)
            {
                ex.Track(SeverityLevel.Error);
            }
        }

        public Task PerformActionAsync(TransformerListAction action)
        {
            return PerformCommandAsync(action.ToString(), null);
        }

        private void RefreshInternal()
        {
            try
            {
                if (_isWorking) return;

                _isWorking = true;

                transformerTree.Nodes.Clear();
                transformerTree.SuspendLayout();

                _favoriteList = Program.Engine.Settings.DataExchange.GetTransformerFavorites(_transformerFavoriteType);

                // If no favorites exist, reset and load them.
                if (!_favoriteList.Any())
                {
                    Program.Engine.Settings.DataExchange.Reset(_transformerFavoriteType);
                    _favoriteList = Program.Engine.Settings.DataExchange.GetTransformerFavorites(_transformerFavoriteType);
                }

                foreach (var favorite in _favoriteList.ToList())
                {
                    AddTransformerNode(favorite.Id);
                }

                if (mainToolbarsManager.Tools["TransformerEdit"].SharedProps.Visible)
                {
                    mainToolbarsManager.Tools["TransformerEdit"].SharedProps.Enabled = SelectedTransformers.Count == 1 && (!SelectedTransformers[0].BuiltIn || SelectedTransformers[0].BibTeXExportSettings != null);
                }

                transformerTree.ResumeLayout();

                UpdateGui();
            }
            catch (Exception ex)
            {
                ex.Track(SeverityLevel.Warning);
            }
            finally
            {
                _isWorking = false;
            }
        }

        protected override void Select(bool directed, bool forward)
        {
            transformerTree.Select();

            bool hasActiveNode = false;
            foreach (UltraTreeNode n in transformerTree.Nodes)
            {
                if (n.CheckedState == CheckState.Checked)
                {
                    transformerTree.ActiveNode = n;
                    n.Selected = true;
                    hasActiveNode = true;
                    break;
                }
            }

            // Select first node if not any checked node was found.
            if (!hasActiveNode) transformerTree.PerformAction(UltraTreeAction.FirstNode);

            base.Select(directed, forward);
        }

        public void SelectTransformers(List<Guid> transformerIdList)
        {
            List<Citavi.DataExchange.Transformer> transformerList = new List<Citavi.DataExchange.Transformer>();

            foreach (Guid id in transformerIdList)
            {
                Citavi.DataExchange.Transformer transformer = Project.Engine.TransformerManager.GetById(id);
                if (transformer == null)
                    continue;

                transformerList.Add(transformer);

                if (!_favoriteList.Any(i=> i.Id == transformer.Id))
                {
                    _favoriteList.Add(new DataExchangeFavorite
                    {
                        Checked = true,
                        Id = transformer.Id,
                        Name = transformer.Name
                    });
                }
            }

            SelectedTransformers = transformerList;
        }

        public Task ShowAddTransformerDialogAsync()
        {
            return PerformCommandAsync("TransformerAddTransformer", null);
        }

        public Task ShowFindAutoDialogAsync()
        {
            return PerformCommandAsync("TransformerFindAuto", null);
        }

        public void ShowTransformerInformationDialog(FormBase parent)
        {
            StringBuilder transformersInformation = new StringBuilder();

            foreach (UltraTreeNode node in transformerTree.Nodes)
            {
                Guid transformerId = new Guid(node.Key);
                Transformer transformer = Program.Engine.TransformerManager.GetById(transformerId);
                if (transformer != null)
                {
                    transformersInformation.Append(transformer.ToString());
                }
            }

            using (CitaviTextMessageBox dialog = new CitaviTextMessageBox(parent, transformersInformation.ToString().Trim()))
            {
                if (dialog.Height > Control2.ScaleY(500))
                {
                    dialog.SetHeight(Control2.ScaleY(500));
                }

                dialog.ColorScheme = parent.ColorScheme;
                dialog.ShowDialog(parent);
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Updates the enabled status of the control and the subcontrols.
        /// </summary>
        public void UpdateGui()
        {
            // Select up und down button
            transformerTree.SelectedNodes.SortByPosition();

            if (transformerTree.SelectedNodes.Count > 0 && transformerTree.SelectedNodes[0].Index != 0)
                _canMoveUp = true;
            else
                _canMoveUp = false;

            mainToolbarsManager.Tools["MoveUp"].SharedProps.Enabled = _canMoveUp;

            if (transformerTree.SelectedNodes.Count > 0 && !(transformerTree.SelectedNodes[transformerTree.SelectedNodes.Count - 1].Index == transformerTree.Nodes.Count - 1))
                _canMoveDown = true;
            else
                _canMoveDown = false;

            mainToolbarsManager.Tools["MoveDown"].SharedProps.Enabled = _canMoveDown;

            if (transformerTree.SelectedNodes.Count > 0 && transformerTree.Nodes.Count > transformerTree.SelectedNodes.Count)
                _canRemove = true;
            else
                _canRemove = false;

            mainToolbarsManager.Tools["Remove"].SharedProps.Enabled = _canRemove;
        }

        private void transformerFavorite_AddTransformer(object sender, AddTransformerEventArgs e)
        {
            if (_isFindAutoDialogOpen) return;

            // Mark the transformer as checked.
            Program.Engine.Settings.DataExchange.MarkTransformerFavoriteAsChecked(_transformerFavoriteType, e.TransformerId, true);

            AddTransformerNode(e.TransformerId);
        }

        private void AddTransformerNode(Guid id)
        {
            try
            {
                var transformer = Program.Engine.TransformerManager.GetById(id);

                // If the transformer was shown, we copy the information
                if (transformer != null)
                {
                    // Copy or Move
                    if (!_favoriteList.Exists(item => item.Id == id))
                    {
                        _favoriteList.Add(new DataExchangeFavorite
                        {
                            Id = id,
                            Name = transformer.Name
                        });
                    }
                    else
                    {
                        var dataExchangeFavorite = _favoriteList.First(item => item.Id == id);
                        if (string.IsNullOrEmpty(dataExchangeFavorite.Name))
                        {
                            dataExchangeFavorite.Name = transformer.Name;
                        }
                    }

                    // Überschreibe den Namen von Kopieren nach Projekt, weil das umständlich wird für die
                    // Visualisierung, wenn das hier geändert werden muss und alle Transformer diesen früher
                    // Namen beizubehalten haben.
                    if (transformer.Id == new Guid("EEEFD3A0-BE77-4683-8BC2-ED302660D75F"))
                        transformer.Name = Resources.Strings.ExportWizard_CopyOrMoveToProject;

                    // Kann nicht geladen werden.
                    if (!transformer.IsValid)
                        return;

                    if (transformer.Status == BackOfficeEntityStatus.Deleted)
                        return;

                    if (transformer.Status == BackOfficeEntityStatus.None)
                        return;

                    if (transformerTree.Nodes.Exists(id.ToString()))
                        return;

                    var name = _showVersionInfo ? $"{transformer.Name} - ({transformer.Version.ToString()})" : transformer.Name;
                    var node = transformerTree.Nodes.Add(id.ToString(), name);
                    node.Tag = transformer;
                    node.CheckedState = Program.Engine.Settings.DataExchange.IsTransformerFavoriteChecked(_transformerFavoriteType, transformer.Id) ? CheckState.Checked : CheckState.Unchecked;
                    if (transformerTree.Override.NodeStyle == NodeStyle.OptionButton && node.CheckedState == CheckState.Checked)
                    {
                        node.Selected = true;
                        transformerTree.ActiveNode = node;
                    }
                }
                // If the transformer does not exist. We remove the transformer from favorites.
                else
                {
                    Program.Engine.Settings.DataExchange.RemoveTransformerFavorite(_transformerFavoriteType, id);
                }
            }
            catch (Exception ex)
            {
                ex.Track(SeverityLevel.Error);
            }
        }

        #endregion

        #region ToolbarsManager

        private async void mainToolbarsManager_ToolClick(object sender, ToolClickEventArgs e) => await PerformCommandAsync(e.Tool.Key, e.Tool);

        #endregion  ToolbarsManager

        #region TransformerTree

        private void TransformerList_Fill_Panel_Paint(object sender, PaintEventArgs e)
        {
            if (DrawBorder && !Environment.DesignTime)
            {
                /* Draw line at top of transformer list panel */
                if (transformerBorderPen == null)
                    transformerBorderPen = new Pen(KnownColors.LightLineGray);

                Invalidate();

                var transformerListTopLeft = new Point(Control2.ScaleX(1), 0);
                var transformerListBottomLeft = new Point(Control2.ScaleX(1), TransformerList_Fill_Panel.Height - Control2.ScaleY(1));
                var transformerListBottomRight = new Point(TransformerList_Fill_Panel.Width - Control2.ScaleX(2), TransformerList_Fill_Panel.Height - Control2.ScaleY(1));
                var transformerListTopRight = new Point(TransformerList_Fill_Panel.Width - Control2.ScaleX(2), 0);

                if ((_borderSides | Border3DSide.Left) == Border3DSide.Left || _borderSides == Border3DSide.All)
                {
                    e.Graphics.DrawLine(transformerBorderPen, transformerListTopLeft, transformerListBottomLeft);
                }

                if ((_borderSides | Border3DSide.Bottom) == Border3DSide.Bottom || _borderSides == Border3DSide.All)
                {
                    e.Graphics.DrawLine(transformerBorderPen, transformerListBottomLeft, transformerListBottomRight);
                }

                if ((_borderSides | Border3DSide.Right) == Border3DSide.Right || _borderSides == Border3DSide.All)
                {
                    e.Graphics.DrawLine(transformerBorderPen, transformerListBottomRight, transformerListTopRight);
                }
            }
        }

        private void transformerTree_AfterSelect(object sender, SelectEventArgs e)
        {
            if (TransformerAfterSelect != null && !(_transformerFavoriteType == TransformerFavoriteType.FindAuto))
            {
                if (transformerTree.Override.NodeStyle == NodeStyle.OptionButton && e.NewSelections.Count > 0)
                {
                    e.NewSelections[0].CheckedState = CheckState.Checked;
                    if (mainToolbarsManager.Tools["TransformerEdit"].SharedProps.Visible)
                    {
                        mainToolbarsManager.Tools["TransformerEdit"].SharedProps.Enabled = e.NewSelections[0].Tag is Transformer && (!((Transformer)e.NewSelections[0].Tag).BuiltIn || ((Transformer)e.NewSelections[0].Tag).BibTeXExportSettings != null);
                    }
                }
            }

            UpdateGui();
        }

        /// <summary>
        /// Action when an item is checked or unchecked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void transformerTree_AfterCheck(object sender, NodeEventArgs e)
        {
            if (_isWorking) return;

            Program.Engine.Settings.DataExchange.MarkTransformerFavoriteAsChecked(_transformerFavoriteType, e.TreeNode.Key, e.TreeNode.CheckedState == CheckState.Checked);

            if (transformerTree.Override.NodeStyle == NodeStyle.OptionButton)
                e.TreeNode.Selected = true;


            if (TransformerAfterSelect == null) return;

            TransformerAfterSelect(this, new TransformerSelectEventArgs(e.TreeNode.Tag as Transformer));
        }

        private void transformerTree_DoubleClick(object sender, EventArgs e)
        {
            if (TransformerDoubleClick != null)
                TransformerDoubleClick(sender, e);
        }

        #endregion  TransformerTree

        #region UIElementDraw

        /// <summary>
        /// Allows the filter to prevent specific drawing operations from taking place. Called once for each drawing 
        /// phase (as specified by the return value of the GetPhasesToFilter method) for each UIElement whose DrawParams 
        /// cause it to invoke its DrawImplementation method.
        /// </summary>
        /// <param name="drawPhase"></param>
        /// <param name="drawParams"></param>
        /// <returns>True - specifies the DrawImplementation method or portion of the DrawImplementation method should be skipped for 
        /// the currently ocurring DrawPhase for the specified UIElement
        /// False - specifies the UIElement should go through with its normal drawing.</returns>
        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            if (drawPhase == DrawPhase.AfterDrawElement)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Allows the filter to indicate the context in which it should be called - specifies the draw phases it wants to be called for.
        /// </summary>
        /// <param name="drawParams"></param>
        /// <returns> The DrawPhase(s) to filter</returns>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            return DrawPhase.BeforeDrawElement | DrawPhase.AfterDrawElement;
        }

        #endregion UIElementDraw

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                TransformerAfterSelect = null;
                TransformerEditClick = null;
                TransformerNewClick = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar _TransformerList_Toolbar_0 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("TransformerToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TransformerAddTransformer");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveDown");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TransformerEdit");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TransformerFindAuto");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewTransformer");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TransformerAddTransformer");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_1_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveUp");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_2_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveDown");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_3_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_5_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TransformerFindAuto");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TransformerContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_4_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TransformerEdit");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_0_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortAsc");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_1_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortDesc");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_2_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_3_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveDown");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_4_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_5_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeselectAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool _TransformerList_Toolbar_0_Tool_6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortAsc");
            Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortDesc");
            Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeselectAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewTransformer");
            Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TransformerEdit");
            Infragistics.Win.Appearance appearance109 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransformerListControl));
            Infragistics.Win.UltraWinTree.Override transformerTree_Override = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.mainToolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this.TransformerList_Fill_Panel = new System.Windows.Forms.Panel();
            this.transformerTree = new ZenlaNia.Controls.Tree();
            this._TransformerList_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TransformerList_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TransformerList_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TransformerList_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.mainToolbarsManager)).BeginInit();
            this.TransformerList_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.transformerTree)).BeginInit();
            this.SuspendLayout();
            // 
            // mainToolbarsManager
            // 
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.mainToolbarsManager.Appearance = appearance2;
            this.mainToolbarsManager.DesignerFlags = 1;
            this.mainToolbarsManager.DockWithinContainer = this;
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.mainToolbarsManager.MenuSettings.IconAreaAppearance = appearance3;
            this.mainToolbarsManager.ShowFullMenusDelay = 500;
            _TransformerList_Toolbar_0.DockedColumn = 0;
            _TransformerList_Toolbar_0.DockedRow = 0;
            _TransformerList_Toolbar_0_Tool_1.InstanceProps.IsFirstInGroup = true;
            _TransformerList_Toolbar_0_Tool_4.InstanceProps.IsFirstInGroup = true;
            _TransformerList_Toolbar_0_Tool_5.InstanceProps.IsFirstInGroup = true;
            _TransformerList_Toolbar_0_Tool_8.InstanceProps.IsFirstInGroup = true;
            _TransformerList_Toolbar_0.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _TransformerList_Toolbar_0_Tool_0,
            _TransformerList_Toolbar_0_Tool_1,
            _TransformerList_Toolbar_0_Tool_2,
            _TransformerList_Toolbar_0_Tool_3,
            _TransformerList_Toolbar_0_Tool_4,
            _TransformerList_Toolbar_0_Tool_5,
            _TransformerList_Toolbar_0_Tool_8});
            _TransformerList_Toolbar_0.Text = "TransformerToolbar";
            this.mainToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            _TransformerList_Toolbar_0});
            appearance27.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            appearance27.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Add;
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
            buttonTool9.SharedPropsInternal.Caption = "TransformerAddTransformer";
            buttonTool9.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool9.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            appearance28.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueUp;
            _TransformerList_Toolbar_0_Tool_1_2.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            _TransformerList_Toolbar_0_Tool_1_2.SharedPropsInternal.Caption = "MoveUp";
            appearance29.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueDown;
            _TransformerList_Toolbar_0_Tool_2_3.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
            _TransformerList_Toolbar_0_Tool_2_3.SharedPropsInternal.Caption = "MoveDown";
            appearance30.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
            _TransformerList_Toolbar_0_Tool_3_3.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            _TransformerList_Toolbar_0_Tool_3_3.SharedPropsInternal.Caption = "Remove";
            appearance31.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            appearance31.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Add;
            _TransformerList_Toolbar_0_Tool_5_2.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
            _TransformerList_Toolbar_0_Tool_5_2.SharedPropsInternal.Caption = "TransformerFindAuto";
            _TransformerList_Toolbar_0_Tool_5_2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            popupMenuTool1.SharedPropsInternal.Caption = "TransformerContextMenu";
            _TransformerList_Toolbar_0_Tool_0_1.InstanceProps.IsFirstInGroup = true;
            _TransformerList_Toolbar_0_Tool_2_1.InstanceProps.IsFirstInGroup = true;
            _TransformerList_Toolbar_0_Tool_5_1.InstanceProps.IsFirstInGroup = true;
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _TransformerList_Toolbar_0_Tool_4_3,
            _TransformerList_Toolbar_0_Tool_0_1,
            _TransformerList_Toolbar_0_Tool_1_1,
            _TransformerList_Toolbar_0_Tool_2_1,
            _TransformerList_Toolbar_0_Tool_3_1,
            _TransformerList_Toolbar_0_Tool_4_1,
            _TransformerList_Toolbar_0_Tool_5_1,
            _TransformerList_Toolbar_0_Tool_6});
            appearance106.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SortAscending;
            buttonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance106;
            buttonTool1.SharedPropsInternal.Caption = "SortAsc";
            appearance107.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SortDescending;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance107;
            buttonTool4.SharedPropsInternal.Caption = "SortDesc";
            buttonTool5.SharedPropsInternal.Caption = "DeselectAll";
            buttonTool6.SharedPropsInternal.Caption = "SelectAll";
            appearance108.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Gear;
            buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance108;
            buttonTool7.SharedPropsInternal.Caption = "NewTransformer";
            buttonTool7.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance109.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Edit;
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance109;
            buttonTool8.SharedPropsInternal.Caption = "TransformerEdit";
            this.mainToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool9,
            _TransformerList_Toolbar_0_Tool_1_2,
            _TransformerList_Toolbar_0_Tool_2_3,
            _TransformerList_Toolbar_0_Tool_3_3,
            _TransformerList_Toolbar_0_Tool_5_2,
            popupMenuTool1,
            buttonTool1,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8});
            this.mainToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.mainToolbarsManager_ToolClick);
            // 
            // TransformerList_Fill_Panel
            // 
            this.mainToolbarsManager.SetContextMenuUltra(this.TransformerList_Fill_Panel, "TransformerContextMenu");
            this.TransformerList_Fill_Panel.Controls.Add(this.transformerTree);
            this.TransformerList_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.TransformerList_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TransformerList_Fill_Panel.Location = new System.Drawing.Point(0, 27);
            this.TransformerList_Fill_Panel.Name = "TransformerList_Fill_Panel";
            this.TransformerList_Fill_Panel.Size = new System.Drawing.Size(423, 321);
            this.TransformerList_Fill_Panel.TabIndex = 0;
            this.TransformerList_Fill_Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.TransformerList_Fill_Panel_Paint);
            // 
            // transformerTree
            // 
            this.transformerTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.transformerTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.transformerTree.DrawsFocusRect = Infragistics.Win.DefaultableBoolean.False;
            this.transformerTree.ExpansionIndicatorImageCollapsed = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosed;
            this.transformerTree.ExpansionIndicatorImageCollapsedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosedHover;
            this.transformerTree.ExpansionIndicatorImageExpanded = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpen;
            this.transformerTree.ExpansionIndicatorImageExpandedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpenHover;
            this.transformerTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
            this.transformerTree.FullRowSelect = true;
            this.transformerTree.HideSelection = false;
            this.transformerTree.Location = new System.Drawing.Point(0, 6);
            this.transformerTree.Name = "transformerTree";
            appearance12.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            transformerTree_Override.NodeAppearance = appearance12;
            transformerTree_Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
            transformerTree_Override.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.True;
            transformerTree_Override.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Extended;
            transformerTree_Override.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
            this.transformerTree.Override = transformerTree_Override;
            this.transformerTree.Scrollable = Infragistics.Win.UltraWinTree.Scrollbar.Both;
            this.transformerTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.Default;
            this.transformerTree.SettingsKey = "RetrievalDefinitionFavoritesDialog.availableTree";
            this.transformerTree.ShowLines = false;
            this.transformerTree.ShowRootLines = false;
            this.transformerTree.Size = new System.Drawing.Size(423, 312);
            this.transformerTree.TabIndex = 8;
            this.transformerTree.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.transformerTree_AfterCheck);
            this.transformerTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.transformerTree_AfterSelect);
            // 
            // _TransformerList_Toolbars_Dock_Area_Left
            // 
            this._TransformerList_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TransformerList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._TransformerList_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._TransformerList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TransformerList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._TransformerList_Toolbars_Dock_Area_Left.Name = "_TransformerList_Toolbars_Dock_Area_Left";
            this._TransformerList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 321);
            this._TransformerList_Toolbars_Dock_Area_Left.ToolbarsManager = this.mainToolbarsManager;
            // 
            // _TransformerList_Toolbars_Dock_Area_Right
            // 
            this._TransformerList_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TransformerList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._TransformerList_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._TransformerList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TransformerList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(423, 27);
            this._TransformerList_Toolbars_Dock_Area_Right.Name = "_TransformerList_Toolbars_Dock_Area_Right";
            this._TransformerList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 321);
            this._TransformerList_Toolbars_Dock_Area_Right.ToolbarsManager = this.mainToolbarsManager;
            // 
            // _TransformerList_Toolbars_Dock_Area_Top
            // 
            this._TransformerList_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TransformerList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._TransformerList_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._TransformerList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TransformerList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._TransformerList_Toolbars_Dock_Area_Top.Name = "_TransformerList_Toolbars_Dock_Area_Top";
            this._TransformerList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(423, 27);
            this._TransformerList_Toolbars_Dock_Area_Top.ToolbarsManager = this.mainToolbarsManager;
            // 
            // _TransformerList_Toolbars_Dock_Area_Bottom
            // 
            this._TransformerList_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TransformerList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._TransformerList_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._TransformerList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TransformerList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 348);
            this._TransformerList_Toolbars_Dock_Area_Bottom.Name = "_TransformerList_Toolbars_Dock_Area_Bottom";
            this._TransformerList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(423, 0);
            this._TransformerList_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mainToolbarsManager;
            // 
            // TransformerListControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.TransformerList_Fill_Panel);
            this.Controls.Add(this._TransformerList_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._TransformerList_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._TransformerList_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._TransformerList_Toolbars_Dock_Area_Top);
            this.Name = "TransformerListControl";
            this.Size = new System.Drawing.Size(423, 348);
            ((System.ComponentModel.ISupportInitialize)(this.mainToolbarsManager)).EndInit();
            this.TransformerList_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.transformerTree)).EndInit();
            this.ResumeLayout(false);

        }

        private ToolbarsManager mainToolbarsManager;
        private Panel TransformerList_Fill_Panel;

        private UltraToolbarsDockArea _TransformerList_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _TransformerList_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _TransformerList_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _TransformerList_Toolbars_Dock_Area_Bottom;
        private Tree transformerTree;

        #endregion
    }
}
