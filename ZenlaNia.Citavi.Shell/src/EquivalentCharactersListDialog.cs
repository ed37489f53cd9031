/*
 * A modal WinForms dialog shows the equivalent character pairs in a grid and lets the user add,
 * edit, delete or reset them. OnLoad builds a fresh display collection and binds it to the grid.
 * The grid's InitializeLayout handler then orders and captions the two columns, sorts by
 * Destination and selects the first row. Add and edit open a pair dialog; delete removes the pair
 * from the query engine settings and from the display collection. UpdateGui enables the edit and
 * delete buttons only while a row is active, and the Insert, Delete and Return keys mirror the
 * buttons.
 */
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public class EquivalentCharactersListDialog : ProjectShellForm
    {
        #region Fields

        /// <summary>
        /// Bound to mainGrid. It is created in OnLoad, replaced on reset and disposed together with
        /// the form.
        /// </summary>
        private EquivalentCharactersPairDisplayCollection _dataSource;

        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Button addCharacterPairButton;
        private ZenlaNia.Controls.Button deleteButton;
        private ZenlaNia.Controls.Button editButton;
        private ZenlaNia.Controls.Button closeButton;
        private ZenlaNia.Controls.UltraGrid mainGrid;
        private CitaviHelpBox helpBox;
        private ZenlaNia.Controls.Button resetDefaultButton;
        private System.Windows.Forms.Panel paddingPanel;

        #endregion

        #region Methods

        /// <summary>
        /// Keys already handled elsewhere go straight to the base handler. Otherwise Insert adds a
        /// pair and Delete removes the active row's pair. With no active row, Delete returns before
        /// the base handler runs.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Handled) base.OnKeyDown(e);
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.Insert:
                        AddItem();
                        e.Handled = true;
                        break;
                    case Keys.Delete:
                        if (mainGrid.ActiveRow == null) return;
                        var characterPair = mainGrid.ActiveRow.GetSourceItem<EquivalentCharactersPairDisplayItem>();
                        if (characterPair != null) DeleteItem(characterPair);
                        e.Handled = true;
                        break;
                }
                base.OnKeyDown(e);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The collection is assigned before base.OnLoad, so the grid is already bound when the
            // base load logic runs.
            _dataSource = new EquivalentCharactersPairDisplayCollection();
            mainGrid.DataSource = _dataSource;
            base.OnLoad(e);

            // Both size limits use the current width, so the width is fixed. Only the height can
            // change, between 300 and 1000 passed through Control2.ScaleY.
            this.MaximumSize = new System.Drawing.Size(this.Width, Control2.ScaleY(1000));
            MinimumSize = new System.Drawing.Size(Width, Control2.ScaleY(300));
        }

        #endregion

        #region Constructors

        internal EquivalentCharactersListDialog(ProjectShell projectShell) : base(projectShell)
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the currently bound collection. It is null until OnLoad has run.
        /// </summary>
        internal EquivalentCharactersPairDisplayCollection DataSource
        {
            get { return _dataSource; }
        }

        #endregion

        #region Non-Public Methods

        /// <summary>
        /// On OK the grid sort is refreshed, dialog.Result is looked up in the bound collection,
        /// and the row at that list index is made active and selected. Cancel leaves the grid
        /// untouched.
        /// </summary>
        private void AddItem()
        {
            using (var dialog = new EquivalentCharactersPairDialog(this, null))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                this.mainGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(false);
                int index = ((EquivalentCharactersPairDisplayCollection)this.mainGrid.DataSource).IndexOf(dialog.Result);
                UltraGridRow row = this.mainGrid.Rows.GetRowWithListIndex(index);
                this.mainGrid.ActiveRow = row;
                row.Selected = true;
            }
        }

        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            this.mainGrid.ChangeColorScheme(colorScheme);
            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// The row position is captured before removal so the selection can stay in place. Deleting
        /// row 2 of 5 leaves 4 rows, so row 2 (the former row 3) becomes active. Deleting row 4 of
        /// 5 leaves index 4 out of range, so row 3, now the last, is chosen. If no rows remain,
        /// nothing is selected.
        /// </summary>
        private void DeleteItem(EquivalentCharactersPairDisplayItem item)
        {
            int index = this.mainGrid.Rows.IndexOf(this.mainGrid.ActiveRow);
            // Removing the pair from the query engine settings as well as from the display
            // collection updates both the search settings and the grid.
            QueryEngine.Settings.EquivalentCharacterPairs.Remove(item.EquivalentCharactersPair);
            _dataSource.Remove(item);

            if (this.mainGrid.Rows.Count > index)
            {
                this.mainGrid.ActiveRow = this.mainGrid.Rows[index];
                this.mainGrid.ActiveRow.Selected = true;
            }
            else if (this.mainGrid.Rows.Count > 0)
            {
                this.mainGrid.ActiveRow = this.mainGrid.Rows[this.mainGrid.Rows.Count - 1];
                this.mainGrid.ActiveRow.Selected = true;
            }
        }

        /// <summary>
        /// Opens the same pair dialog with the existing item; its dialog result is not inspected
        /// here.
        /// </summary>
        private void EditItem(EquivalentCharactersPairDisplayItem item)
        {
            using (var dialog = new EquivalentCharactersPairDialog(this, item))
                dialog.ShowDialog(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._dataSource?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// An exception while reading grid state is reported to telemetry as a warning and
        /// swallowed, so base.UpdateGui still runs.
        /// </summary>
        protected override void UpdateGui()
        {
            try
            {
                var activeRow = this.mainGrid.ActiveRow;
                this.editButton.Enabled = activeRow != null;
                this.deleteButton.Enabled = activeRow != null;
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
            
            base.UpdateGui();
        }

        /// <summary>
        /// Builds the control tree: the grid and buttons sit in contentPanel inside paddingPanel,
        /// with helpBox docked on the right. The grid is read-only for data: adding, deleting and
        /// in-place updates are off, clicks select whole rows, and header clicks sort by a single
        /// column.
        /// </summary>
        private void InitializeComponent()
        {
            UltraGridBand band = new UltraGridBand("", -1);
            Infragistics.Win.Appearance cellAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance headerAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance rowAppearance = new Infragistics.Win.Appearance();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.mainGrid = new ZenlaNia.Controls.UltraGrid();
            this.editButton = new ZenlaNia.Controls.Button();
            this.addCharacterPairButton = new ZenlaNia.Controls.Button();
            this.closeButton = new ZenlaNia.Controls.Button();
            this.resetDefaultButton = new ZenlaNia.Controls.Button();
            this.deleteButton = new ZenlaNia.Controls.Button();
            this.helpBox = new CitaviHelpBox();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel.SuspendLayout();
            ((ISupportInitialize)this.mainGrid).BeginInit();
            this.paddingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.mainGrid);
            this.contentPanel.Controls.Add(this.editButton);
            this.contentPanel.Controls.Add(this.addCharacterPairButton);
            this.contentPanel.Controls.Add(this.closeButton);
            this.contentPanel.Controls.Add(this.resetDefaultButton);
            this.contentPanel.Controls.Add(this.deleteButton);
            this.contentPanel.Cursor = Cursors.Default;
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new Padding(0, 0, 20, 0);
            this.contentPanel.Size = new System.Drawing.Size(492, 326);
            this.contentPanel.TabIndex = 0;
            // 
            // mainGrid
            // 
            this.mainGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mainGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            band.Override.TipStyleScroll = TipStyle.Hide;
            this.mainGrid.DisplayLayout.BandsSerializer.Add(band);
            this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mainGrid.DisplayLayout.GroupByBox.Hidden = true;
            this.mainGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.mainGrid.DisplayLayout.MaxBandDepth = 1;
            this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.mainGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            this.mainGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
            this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            cellAppearance.BorderColor = System.Drawing.Color.LightGray;
            cellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.mainGrid.DisplayLayout.Override.CellAppearance = cellAppearance;
            this.mainGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            headerAppearance.TextHAlignAsString = "Left";
            headerAppearance.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.mainGrid.DisplayLayout.Override.HeaderAppearance = headerAppearance;
            this.mainGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            rowAppearance.TextHAlignAsString = "Left";
            rowAppearance.TextVAlignAsString = "Middle";
            this.mainGrid.DisplayLayout.Override.RowAppearance = rowAppearance;
            this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.SelectTypeRow = SelectType.ExtendedAutoDrag;
            this.mainGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this.mainGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
            this.mainGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            this.mainGrid.Location = new System.Drawing.Point(0, 0);
            this.mainGrid.Margin = new Padding(0, 0, 20, 0);
            this.mainGrid.Name = "mainGrid";
            this.mainGrid.Size = new System.Drawing.Size(357, 326);
            this.mainGrid.TabIndex = 0;
            this.mainGrid.InitializeLayout += new InitializeLayoutEventHandler(this.mainGrid_InitializeLayout);
            this.mainGrid.KeyDown += new KeyEventHandler(this.mainGrid_KeyDown);
            this.mainGrid.MouseDoubleClick += new MouseEventHandler(this.mainGrid_MouseDoubleClick);
            // 
            // editButton
            // 
            this.editButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.editButton.Location = new System.Drawing.Point(377, 49);
            this.editButton.Margin = new Padding(0, 0, 0, 6);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(95, 23);
            this.editButton.TabIndex = 2;
            this.editButton.Text = "Bearbeiten...";
            this.editButton.Click += new EventHandler(this.editButton_Click);
            // 
            // addCharacterPairButton
            // 
            this.addCharacterPairButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.addCharacterPairButton.Location = new System.Drawing.Point(377, 20);
            this.addCharacterPairButton.Margin = new Padding(0, 0, 0, 6);
            this.addCharacterPairButton.Name = "addCharacterPairButton";
            this.addCharacterPairButton.Size = new System.Drawing.Size(95, 23);
            this.addCharacterPairButton.TabIndex = 1;
            this.addCharacterPairButton.Text = "Hinzufügen...";
            this.addCharacterPairButton.Click += new EventHandler(this.addCharacterPairButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(377, 283);
            this.closeButton.Margin = new Padding(0, 0, 0, 6);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(95, 23);
            this.closeButton.TabIndex = 5;
            this.closeButton.Text = "Schließen";
            // 
            // resetDefaultButton
            // 
            this.resetDefaultButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.resetDefaultButton.Location = new System.Drawing.Point(377, 254);
            this.resetDefaultButton.Margin = new Padding(0, 0, 0, 6);
            this.resetDefaultButton.Name = "resetDefaultButton";
            this.resetDefaultButton.Size = new System.Drawing.Size(95, 23);
            this.resetDefaultButton.TabIndex = 4;
            this.resetDefaultButton.Text = "Standard...";
            this.resetDefaultButton.Click += new EventHandler(this.resetDefaultButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.deleteButton.Location = new System.Drawing.Point(377, 78);
            this.deleteButton.Margin = new Padding(0, 0, 0, 6);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(95, 23);
            this.deleteButton.TabIndex = 3;
            this.deleteButton.Text = "Remove";
            this.deleteButton.Click += new EventHandler(this.deleteButton_Click);
            // 
            // helpBox
            // 
            this.helpBox.Dock = DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(492, 0);
            this.helpBox.Margin = new Padding(0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 326);
            this.helpBox.TabIndex = 1;
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Dock = DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Size = new System.Drawing.Size(492, 326);
            this.paddingPanel.TabIndex = 0;
            // 
            // EquivalentCharactersListDialog
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(692, 326);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EquivalentCharactersListDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.StaticHelpContext = HelpContext.EquivalentCharacterPairs;
            this.Text = "Zeichenäquivalenz";
            this.contentPanel.ResumeLayout(false);
            ((ISupportInitialize)this.mainGrid).EndInit();
            this.paddingPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Event-Handling Methods

        private void addCharacterPairButton_Click(object sender, EventArgs e)
        {
            AddItem();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (this.mainGrid.ActiveRow == null) return;
            // The item from GetSourceItem is passed to DeleteItem without a null check.
            DeleteItem(this.mainGrid.ActiveRow.GetSourceItem<EquivalentCharactersPairDisplayItem>());
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            if (this.mainGrid.ActiveRow == null) return;
            EditItem(this.mainGrid.ActiveRow.GetSourceItem<EquivalentCharactersPairDisplayItem>());
        }

        /// <summary>
        /// Only the listed buttons are localized here; the rest is left to the base class.
        /// </summary>
        public override void Localize()
        {
            this.LocalizeControls(
                this.addCharacterPairButton,
                this.editButton,
                this.deleteButton,
                this.resetDefaultButton,
                this.closeButton
                );

            base.Localize();
        }

        /// <summary>
        /// Sets deferred scrolling with scroll tips that show the first column's value. Destination
        /// is placed first under the "search for" caption and Source second under the "finds also"
        /// caption, and Destination becomes the sort column. The first row is selected, activated
        /// and focused only when the collection holds at least one item.
        /// </summary>
        private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            this.mainGrid.DisplayLayout.ScrollStyle = ScrollStyle.Deferred;
            //Tooltips in scrollbar
            this.mainGrid.DisplayLayout.Bands[0].Override.TipStyleScroll = TipStyle.Show;
            this.mainGrid.DisplayLayout.Bands[0].ScrollTipField = this.mainGrid.DisplayLayout.Bands[0].Columns[0].Key;
            this.mainGrid.DisplayLayout.Appearance.BorderColor = KnownColors.LineGray;

            var column = this.mainGrid.DisplayLayout.Bands[0].Columns["Destination"];
            column.Header.VisiblePosition = 0;
            column.Header.Caption = Resources.Strings.EquivalentCharactersList_Column_SearchFor;

            column = this.mainGrid.DisplayLayout.Bands[0].Columns["Source"];
            column.Header.VisiblePosition = 1;
            column.Header.Caption = Resources.Strings.EquivalentCharactersList_Column_FindsAlso;

            this.mainGrid.DisplayLayout.Bands[0].SortedColumns.Add("Destination", false);

            if (_dataSource.Count >= 1)
            {
                this.mainGrid.Rows[0].Selected = true;
                this.mainGrid.ActiveRow = this.mainGrid.Rows[0];
                this.mainGrid.Focus();
            }
        }

        /// <summary>
        /// Edits the item under the pointer, not the active row. A double-click outside a data row
        /// yields null and is ignored.
        /// </summary>
        private void mainGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var activeObject = this.mainGrid.GetListObjectFromPoint(e.Location) as EquivalentCharactersPairDisplayItem;
            if (activeObject != null) EditItem(activeObject);
        }

        /// <summary>
        /// Return on the grid edits the active row's pair and marks the key as handled.
        /// </summary>
        private void mainGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                if (this.mainGrid.ActiveRow == null) return;
                EditItem(this.mainGrid.ActiveRow.GetSourceItem<EquivalentCharactersPairDisplayItem>());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only after OK does it reset the settings and bind a newly built collection, so the grid
        /// shows the restored pairs. Cancel changes nothing.
        /// </summary>
        private void resetDefaultButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Resources.Strings.EquivalentCharacters_ResetMessageBox, this.ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK) return;
            QueryEngine.Settings.ResetEquivalentCharacters();
            _dataSource = new EquivalentCharactersPairDisplayCollection();
            mainGrid.DataSource = _dataSource;
        }

        #endregion
    }
}
