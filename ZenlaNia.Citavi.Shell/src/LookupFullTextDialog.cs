/*
 * Builds the dialog that searches full texts online for a chosen set of references. The reference
 * sets are selected, filtered or all references that support full-text search, and they fill a
 * drop-down list. The chosen set fills _lookupFullTextItems, which is bound to the grid. The
 * search button starts a BackgroundWorker that calls ReferenceIdentifierSupport.FindFullText for
 * each item without a URL. It reports each item's row index as the progress value, so the UI
 * thread can set that row's result icon. The close button acts as cancel while a search runs, and
 * _cancelLookup is shared between the UI thread and the worker.
 */
using Gibraltar.Agent;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
  /// <summary>
  /// Also acts as the grid's draw filter, so it can enable or disable each row's check box from
  /// that row's item state.
  /// </summary>
  public class LookupFullTextDialog : ProjectShellForm, IUIElementDrawFilter
  {

    #region Fields

    /// <summary>
    /// Bound to mainGrid in OnLoad. The worker reads it by index and the progress handler writes to
    /// it by index, so its order must match the grid rows.
    /// </summary>
    private LookupFullTextItemCollection _lookupFullTextItems = new LookupFullTextItemCollection();
    private BackgroundWorker _lookupFullTextWorker = new BackgroundWorker();
    /// <summary>
    /// The item the worker last started. The cancel path clears its result text.
    /// </summary>
    private LookupFullTextItem _activeLookupFullTextItem;
    /// <summary>
    /// Row the worker is processing. -1 means no row yet, and InvokeActiveRow then does nothing.
    /// </summary>
    private int _activeRowIndex = -1;
    /// <summary>
    /// Set on the UI thread by cancel and checked by the worker before each new item, so a cancel
    /// takes effect between items, not during one.
    /// </summary>
    private bool _cancelLookup;
    private ReferenceIdentifierSupport _referenceIdentifierSupport = new ReferenceIdentifierSupport();

    #endregion

    #region Windows Form Designer generated code

    private Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter ultraGridExcelExporter1;
    private System.Windows.Forms.Timer startupTimer;
    private System.ComponentModel.IContainer components;
    private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Bottom;
    private System.Windows.Forms.Panel paddingPanel;
    private System.Windows.Forms.Panel mainPanel;
    private ZenlaNia.Controls.Button searchButton;
    private ZenlaNia.Controls.Button closeButton;
    private ZenlaNia.Controls.Label selectionLabel;
    private ZenlaNia.Controls.TextEditor selectionTextEditor;
    private ZenlaNia.Controls.UltraGrid mainGrid;
    private ZenlaNia.Controls.Label titleLabel;
    private ZenlaNia.Controls.CheckBox downloadFullTextCheckBox;

    /// <summary>
    /// Designer layout. The grid allows one selected row and selects the whole row on a cell click.
    /// The search button starts disabled until a reference set is chosen.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      this.searchButton = new ZenlaNia.Controls.Button();
      this.mainGrid = new ZenlaNia.Controls.UltraGrid();
      this.ultraGridExcelExporter1 = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter(this.components);
      this.startupTimer = new System.Windows.Forms.Timer(this.components);
      this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
      this._paddingPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._paddingPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._paddingPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._paddingPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.paddingPanel = new System.Windows.Forms.Panel();
      this.mainPanel = new System.Windows.Forms.Panel();
      this.downloadFullTextCheckBox = new ZenlaNia.Controls.CheckBox();
      this.titleLabel = new ZenlaNia.Controls.Label();
      this.closeButton = new ZenlaNia.Controls.Button();
      this.selectionLabel = new ZenlaNia.Controls.Label();
      this.selectionTextEditor = new ZenlaNia.Controls.TextEditor();
      ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
      this.paddingPanel.SuspendLayout();
      this.mainPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // searchButton
      // 
      this.searchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.searchButton.Enabled = false;
      this.searchButton.Location = new System.Drawing.Point(456, 479);
      this.searchButton.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
      this.searchButton.Name = "searchButton";
      this.searchButton.Size = new System.Drawing.Size(115, 23);
      this.searchButton.TabIndex = 1;
      this.searchButton.Tag = "";
      this.searchButton.Text = "Volltexte suchen";
      this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
      // 
      // mainGrid
      // 
      this.mainGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      appearance1.BackColor = System.Drawing.Color.White;
      appearance1.TextTrimming = Infragistics.Win.TextTrimming.Word;
      this.mainGrid.DisplayLayout.Appearance = appearance1;
      this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
      ultraGridBand1.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
      ultraGridBand1.Override.MaxSelectedCells = 1;
      ultraGridBand1.Override.MaxSelectedRows = 1;
      this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
      this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
      this.mainGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
      appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
      appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance2.BorderColor = System.Drawing.SystemColors.Window;
      this.mainGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
      appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
      this.mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
      this.mainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
      appearance4.BackColor2 = System.Drawing.SystemColors.Control;
      appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
      this.mainGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
      this.mainGrid.DisplayLayout.InterBandSpacing = 10;
      this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
      this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
      appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
      this.mainGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
      appearance6.ForeColor = System.Drawing.Color.Black;
      this.mainGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
      this.mainGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
      this.mainGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
      this.mainGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
      this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
      this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
      appearance7.TextTrimming = Infragistics.Win.TextTrimming.Word;
      this.mainGrid.DisplayLayout.Override.CellAppearance = appearance7;
      this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
      this.mainGrid.DisplayLayout.Override.CellPadding = 0;
      appearance8.TextHAlignAsString = "Left";
      appearance8.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
      this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance8;
      this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
      this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
      this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
      this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
      this.mainGrid.Location = new System.Drawing.Point(0, 110);
      this.mainGrid.Margin = new System.Windows.Forms.Padding(3, 20, 10, 10);
      this.mainGrid.Name = "mainGrid";
      this.mainGrid.Size = new System.Drawing.Size(694, 359);
      this.mainGrid.TabIndex = 6;
      this.mainGrid.Text = "mainGrid";
      // 
      // startupTimer
      // 
      this.startupTimer.Interval = 500;
      this.startupTimer.Tick += new System.EventHandler(this.startupTimer_Tick);
      // 
      // helpBox
      // 
      this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
      this.helpBox.Location = new System.Drawing.Point(734, 0);
      this.helpBox.Margin = new System.Windows.Forms.Padding(0);
      this.helpBox.Name = "helpBox";
      this.helpBox.Size = new System.Drawing.Size(200, 532);
      this.helpBox.TabIndex = 14;
      // 
      // _paddingPanel_Toolbars_Dock_Area_Left
      // 
      this._paddingPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._paddingPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
      this._paddingPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this._paddingPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._paddingPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
      this._paddingPanel_Toolbars_Dock_Area_Left.Name = "_paddingPanel_Toolbars_Dock_Area_Left";
      this._paddingPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 532);
      // 
      // _paddingPanel_Toolbars_Dock_Area_Right
      // 
      this._paddingPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._paddingPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
      this._paddingPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this._paddingPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._paddingPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(934, 0);
      this._paddingPanel_Toolbars_Dock_Area_Right.Name = "_paddingPanel_Toolbars_Dock_Area_Right";
      this._paddingPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 532);
      // 
      // _paddingPanel_Toolbars_Dock_Area_Top
      // 
      this._paddingPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._paddingPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
      this._paddingPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this._paddingPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._paddingPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._paddingPanel_Toolbars_Dock_Area_Top.Name = "_paddingPanel_Toolbars_Dock_Area_Top";
      this._paddingPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(934, 0);
      // 
      // _paddingPanel_Toolbars_Dock_Area_Bottom
      // 
      this._paddingPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._paddingPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
      this._paddingPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this._paddingPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._paddingPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 532);
      this._paddingPanel_Toolbars_Dock_Area_Bottom.Name = "_paddingPanel_Toolbars_Dock_Area_Bottom";
      this._paddingPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(934, 0);
      // 
      // paddingPanel
      // 
      this.paddingPanel.AutoScroll = true;
      this.paddingPanel.Controls.Add(this.mainPanel);
      this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
      this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.paddingPanel.Location = new System.Drawing.Point(0, 0);
      this.paddingPanel.Name = "paddingPanel";
      this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
      this.paddingPanel.Size = new System.Drawing.Size(734, 532);
      this.paddingPanel.TabIndex = 19;
      // 
      // mainPanel
      // 
      this.mainPanel.AutoScroll = true;
      this.mainPanel.Controls.Add(this.downloadFullTextCheckBox);
      this.mainPanel.Controls.Add(this.titleLabel);
      this.mainPanel.Controls.Add(this.searchButton);
      this.mainPanel.Controls.Add(this.closeButton);
      this.mainPanel.Controls.Add(this.selectionLabel);
      this.mainPanel.Controls.Add(this.selectionTextEditor);
      this.mainPanel.Controls.Add(this.mainGrid);
      this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainPanel.Location = new System.Drawing.Point(20, 20);
      this.mainPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
      this.mainPanel.Name = "mainPanel";
      this.mainPanel.Size = new System.Drawing.Size(694, 502);
      this.mainPanel.TabIndex = 1;
      // 
      // downloadFullTextCheckBox
      // 
      this.downloadFullTextCheckBox.AutoSize = true;
      this.downloadFullTextCheckBox.Location = new System.Drawing.Point(150, 69);
      this.downloadFullTextCheckBox.Name = "downloadFullTextCheckBox";
      this.downloadFullTextCheckBox.Size = new System.Drawing.Size(148, 19);
      this.downloadFullTextCheckBox.TabIndex = 13;
      this.downloadFullTextCheckBox.Text = "Volltexte herunterladen";
      this.downloadFullTextCheckBox.UseVisualStyleBackColor = true;
      // 
      // titleLabel
      // 
      this.titleLabel.Location = new System.Drawing.Point(0, 0);
      this.titleLabel.Name = "titleLabel";
      this.titleLabel.Size = new System.Drawing.Size(123, 21);
      this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
      this.titleLabel.TabIndex = 12;
      this.titleLabel.Text = "Volltexte suchen";
      // 
      // closeButton
      // 
      this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.closeButton.Location = new System.Drawing.Point(579, 479);
      this.closeButton.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
      this.closeButton.Name = "closeButton";
      this.closeButton.Size = new System.Drawing.Size(115, 23);
      this.closeButton.TabIndex = 3;
      this.closeButton.Tag = "";
      this.closeButton.Text = "Schließen";
      this.closeButton.Click += new System.EventHandler(this.cancelledButton_Click);
      // 
      // selectionLabel
      // 
      this.selectionLabel.Location = new System.Drawing.Point(20, 41);
      this.selectionLabel.Name = "selectionLabel";
      this.selectionLabel.Size = new System.Drawing.Size(115, 15);
      this.selectionLabel.TabIndex = 11;
      this.selectionLabel.Text = "Volltexte suchen bei:";
      // 
      // selectionTextEditor
      // 
      this.selectionTextEditor.AllowCut = false;
      this.selectionTextEditor.AllowPaste = false;
      this.selectionTextEditor.AllowUndo = false;
      this.selectionTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.selectionTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.selectionTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
      this.selectionTextEditor.Label = this.selectionLabel;
      this.selectionTextEditor.Location = new System.Drawing.Point(150, 38);
      this.selectionTextEditor.Name = "selectionTextEditor";
      this.selectionTextEditor.ReadOnly = true;
      this.selectionTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
      this.selectionTextEditor.Size = new System.Drawing.Size(421, 21);
      this.selectionTextEditor.TabIndex = 10;
      this.selectionTextEditor.AutoCompleted += new System.EventHandler(this.selectionTextEditor_AutoCompleted);
      // 
      // LookupFullTextDialog
      // 
      this.CancelButton = this.closeButton;
      this.ClientSize = new System.Drawing.Size(934, 532);
      this.Controls.Add(this.paddingPanel);
      this.Controls.Add(this.helpBox);
      this.Controls.Add(this._paddingPanel_Toolbars_Dock_Area_Left);
      this.Controls.Add(this._paddingPanel_Toolbars_Dock_Area_Right);
      this.Controls.Add(this._paddingPanel_Toolbars_Dock_Area_Top);
      this.Controls.Add(this._paddingPanel_Toolbars_Dock_Area_Bottom);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(950, 570);
      this.Name = "LookupFullTextDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Citavi";
      ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
      this.paddingPanel.ResumeLayout(false);
      this.mainPanel.ResumeLayout(false);
      this.mainPanel.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    #region Construction

    /// <summary>
    /// The project shell is passed to the base form and later used as DialogOwner in Initialize.
    /// </summary>
    internal LookupFullTextDialog(ProjectShellForm projectShell) : base(projectShell)
    {
      InitializeComponent();
    }

    #endregion

    #region Overrides

    protected override void ChangeColorScheme(ColorScheme colorScheme)
    {
      mainGrid.ChangeColorScheme(colorScheme);
      // Active rows get the scheme's middle color so the row being processed stands out.
      mainGrid.DisplayLayout.Override.ActiveRowAppearance.BackColor = colorScheme.Middle;
      helpBox.ChangeColorScheme(colorScheme);
      base.ChangeColorScheme(colorScheme);
    }
    /// <summary>
    /// Puts the dialog in idle state (true) or busy state (false). In busy state the close button
    /// reads as cancel and the window's close box is disabled. The early return guards against
    /// calls from worker events after the form has been closed.
    /// </summary>
    private void SetEnableState(bool enable)
    {

      if (IsDisposed || Disposing) return;
      searchButton.Enabled = enable;
      NativeMethods.EnableWindow(helpBox.Handle, enable);
      selectionTextEditor.Enabled = enable;
      searchButton.Enabled = enable;
      NativeMethods.DisableCloseButton(Handle, !enable);
      closeButton.Text = enable ? ControlTexts.CloseButton : ControlTexts.CancelButton;
    }
    /// <summary>
    /// Runs on the UI thread through mainGrid.Invoke from the worker. It moves the selection to the
    /// row being searched so the user can follow progress.
    /// </summary>
    private void InvokeActiveRow()
    {
      if (_activeRowIndex == -1) return;
      mainGrid.ActiveRow = mainGrid.Rows[_activeRowIndex];
      mainGrid.ActiveRow.Selected = true;
      mainGrid.Refresh();
    }
    /// <summary>
    /// Builds up to three list entries in this order: selected, filtered, all. Only references that
    /// support full-text search are kept. The selected entry is added only when not everything is
    /// selected, and the filtered entry only when a filter is active.
    /// </summary>
    private void Initialize()
    {
      var helpers = new ComboBoxHelperCollection();
      var targetSupport = DialogOwner as ISupportReferenceSelection;
      List<Reference> references = null;
      if (targetSupport != null && !targetSupport.IsAllSelected)
      {
        references = targetSupport.GetSelectedReferences().FindAll(reference => reference.SupportsFullTextSearch());
      }
      List<Reference> filteredReferences = null;
      if (targetSupport != null && targetSupport.HasFilter)
      {
        filteredReferences = targetSupport.GetFilteredReferences().FindAll(reference => reference.SupportsFullTextSearch());
      }
      // Each list entry pairs the reference list with its label, and the label uses a singular or
      // plural text based on the count.
      if (references != null && references.Count > 0) helpers.Add(references, references.Count == 1 ? Strings.LookupFullText_ReferenceSelectionSelected_Singular : string.Format(Strings.LookupFullText_ReferenceSelectionSelected_Plural, references.Count));
      if (filteredReferences != null && filteredReferences.Count > 0) helpers.Add(filteredReferences, filteredReferences.Count == 1 ? Strings.LookupFullText_ReferenceSelectionFiltered_Singular : string.Format(Strings.LookupFullText_ReferenceSelectionFiltered_Plural, filteredReferences.Count));
      var allReferences = Project.References.FindAll(reference => reference.SupportsFullTextSearch());
      if (allReferences.Count > 0) helpers.Add(allReferences, allReferences.Count == 1 ? Strings.LookupFullText_ReferenceSelectionAll_Singular : string.Format(Strings.LookupFullText_ReferenceSelectionAll_Plural, allReferences.Count));
      selectionTextEditor.ListItems = helpers;
      if (helpers.Count > 0)
      {
        // Defaults to the selected references when there are any (index 0), otherwise to the last
        // entry. With filtered and all entries present, that gives index 1, the all-references
        // entry.
        selectionTextEditor.SelectedIndex = references != null && references.Count > 0 ? 0 : (selectionTextEditor.ListItems.Count - 1);
      }
      else
      {
        searchButton.Enabled = false;
      }
    }
    public override void Localize()
    {
      LocalizationSupport.LocalizeControls(this, selectionLabel, searchButton, titleLabel, downloadFullTextCheckBox, closeButton);
      base.Localize();
    }
    /// <summary>
    /// When cancellation was requested, the cancel click has already restored the UI, so only the
    /// flag and cursor are reset and EndImport is skipped.
    /// </summary>
    private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (_lookupFullTextWorker.CancellationPending)
      {
        _cancelLookup = false;
        mainGrid.Cursor = Cursors.Default;
        return;
      }
      _referenceIdentifierSupport.EndImport();
      SetEnableState(true);
      _cancelLookup = false;
      mainGrid.Cursor = Cursors.Default;
    }
    /// <summary>
    /// ProgressPercentage carries an item index, not a percentage. A result still empty or still
    /// showing a progress text means nothing was found, so the failure icon is shown. A cancel text
    /// is cleared with no icon, and any other text counts as success.
    /// </summary>
    private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      try
      {
        var lookupFullTextItem = _lookupFullTextItems[e.ProgressPercentage] as LookupFullTextItem;
        if (string.IsNullOrEmpty(lookupFullTextItem.Result) || lookupFullTextItem.Result == Strings.FindFullText_Progress || lookupFullTextItem.Result == Strings.MassReferenceIdentifierDownload_Progress)
        {
          lookupFullTextItem.ResultIcon = Shell.Properties.Resources.OnlineSearchFailure;
          lookupFullTextItem.Result = string.Empty;
        }
        else if (lookupFullTextItem.Result == Strings.LookupProgressCancel)
        {
          lookupFullTextItem.Result = string.Empty;
          lookupFullTextItem.ResultIcon = null;
        }
        else
          lookupFullTextItem.ResultIcon = Shell.Properties.Resources.Done;
        mainGrid.Refresh();
      }
      catch (Exception ex)
      {
        Log.Warning(ex, string.Empty, ex.Message, null);
      }
    }
    /// <summary>
    /// Runs on the worker thread with the user's UI culture, so texts set here match the rest of
    /// the program.
    /// </summary>
    private void worker_DoWork(object sender, DoWorkEventArgs e)
    {
      try
      {
        Thread.CurrentThread.CurrentUICulture = Program.Engine.Settings.General.UICulture;
        var progressRollupNum = 0;
        var d = new MethodInvoker(InvokeActiveRow);
        foreach (LookupFullTextItem lookupFullTextItem in _lookupFullTextItems)
        {
          _activeLookupFullTextItem = lookupFullTextItem;
          // Items that already have a URL are skipped but still counted, so progressRollupNum
          // stays equal to the row index. Example: if row 0 has a URL and row 1 does not, row 1 is
          // processed with index 1.
          if (lookupFullTextItem.Url != null)
          { progressRollupNum++; continue; }
          _activeRowIndex = progressRollupNum;
          if (_cancelLookup)
          {
            // Requests cancellation, so RunWorkerCompleted sees CancellationPending and skips the
            // normal completion steps.
            _lookupFullTextWorker.CancelAsync();
            return;
          }
          mainGrid.Invoke(d);
          // Set before the search so that, if FindFullText leaves this text in place, the progress
          // handler treats the item as a failure.
          lookupFullTextItem.Result = Strings.MassReferenceIdentifierDownload_Progress;
          _referenceIdentifierSupport.FindFullText(lookupFullTextItem, downloadFullTextCheckBox.Checked);
          _lookupFullTextWorker.ReportProgress(progressRollupNum);
          progressRollupNum++;
        }
      }
      catch (Exception ex)
      {
        Log.Warning(ex, string.Empty, ex.Message, null);
      }
    }
    /// <summary>
    /// While the search button is enabled the button closes the dialog. Otherwise it cancels the
    /// search: it clears the current item's text, restores the idle UI, stops the support object's
    /// lookup and flags the worker to stop before the next item.
    /// </summary>
    private void cancelledButton_Click(object sender, EventArgs e)
    {
      if (searchButton.Enabled)
      {
        DialogResult = DialogResult.Cancel;
        Close();
        return;
      }
      if (_activeLookupFullTextItem != null)
      {
        _activeLookupFullTextItem.Result = string.Empty;
        mainGrid.Refresh();
      }
      SetEnableState(true);
      _referenceIdentifierSupport.CancelFullTextLookup();
      _cancelLookup = true;
      mainGrid.Cursor = Cursors.Default;
    }
    private void mainGrid_ClickCell(object sender, ClickCellEventArgs e)
    {
      // Column 0 holds the check box, and clicking it toggles the item's Checked flag.
      if (e.Cell.Column.Index == 0)
      {
        LookupFullTextItem item = e.Cell.Row.ListObject as LookupFullTextItem;
        if (item == null) return;
        item.Checked = !item.Checked;
      }
      else if (e.Cell.Column.Index == 3)
      {
        LookupFullTextItem item = e.Cell.Row.ListObject as LookupFullTextItem;
        if (item == null) return;
        if (!string.IsNullOrEmpty(item.Url))
          ZenlaNia.Environment.StartProcess(item.Url);
      }
    }
    private void selectionTextEditor_AutoCompleted(object sender, EventArgs e)
    {
      _lookupFullTextItems.Clear();
      // The chosen list entry holds the reference list given to helpers.Add, and the item list is
      // replaced with it.
      _lookupFullTextItems.AddRange((IList<Reference>)selectionTextEditor.SelectedItem);
      searchButton.Enabled = true;
    }
    private void searchButton_Click(object sender, EventArgs e)
    {
      if (_lookupFullTextWorker.IsBusy) return;
      mainGrid.Cursor = Cursors.WaitCursor;
      SetEnableState(false);
      _lookupFullTextWorker.RunWorkerAsync();
    }
    /// <summary>
    /// Fires once, 500 ms after load, so the dialog is visible before the empty-list message
    /// appears. The dialog then closes, because no reference supports full-text search.
    /// </summary>
    private void startupTimer_Tick(object sender, EventArgs e)
    {
      startupTimer.Stop();
      if(selectionTextEditor.ListItems.Count == 0)
      {
        MessageBox.Show(this, Strings.LookupFullText_NoReferencesFound, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        Close();
      }
    }
    /// <summary>
    /// Adds the URL of every checked item as a full-text location of its reference. It then reports
    /// the count with a singular text for exactly one and a plural text otherwise, and closes.
    /// </summary>
    private void addFullTextButton_Click(object sender, EventArgs e)
    {
      var counter = 0;
      foreach (LookupFullTextItem lookupFullTextItem in _lookupFullTextItems)
      {
        if (!lookupFullTextItem.Checked) continue;
        lookupFullTextItem.Reference.Locations.Add(LocationType.FullText, lookupFullTextItem.Url, "", false);
        counter++;
      }
      if (counter == 1)
        MessageBox.Show(this, Strings.AddFullTextSuccessfully_Singular, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      else
        MessageBox.Show(this, Strings.AddFullTextSuccessfully_Plural, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      Close();
    }

    #endregion

    #region OnLoad
    protected override void OnClosing(CancelEventArgs e)
    {
      base.OnClosing(e);
    }
    protected override void OnLoad(EventArgs e)
    {
      // Initialize runs before binding so the list entries exist, and the columns are configured
      // after binding because the band's columns come from the bound items.
      mainGrid.DrawFilter = this;
      Initialize();
      mainGrid.DataSource = _lookupFullTextItems;
      _lookupFullTextWorker.WorkerReportsProgress = true;
      _lookupFullTextWorker.WorkerSupportsCancellation = true;
      // The worker handlers are attached once here, so each search reuses the same
      // BackgroundWorker.
      _lookupFullTextWorker.DoWork += worker_DoWork;
      _lookupFullTextWorker.ProgressChanged += worker_ProgressChanged;
      _lookupFullTextWorker.RunWorkerCompleted += worker_RunWorkerCompleted;

      mainGrid.DisplayLayout.Bands[0].Columns[0].Header.Caption = string.Empty;
      mainGrid.DisplayLayout.Bands[0].Columns[0].Width = 20;
      mainGrid.DisplayLayout.Bands[0].Columns[0].LockedWidth = true;
      // The check-box column is hidden, so the check-box handling only matters if it is shown
      // again.
      mainGrid.DisplayLayout.Bands[0].Columns[0].Hidden = true;

      mainGrid.DisplayLayout.Bands[0].Columns[2].Header.Caption = string.Empty;
      // Narrow column for the result icon.
      mainGrid.DisplayLayout.Bands[0].Columns[2].Width = 18;
      mainGrid.DisplayLayout.Bands[0].Columns[2].LockedWidth = true;

      mainGrid.DisplayLayout.Bands[0].Columns[1].Header.Caption = Strings.MassReferenceIdentifier_Title;
      mainGrid.DisplayLayout.Bands[0].Columns[1].Width = 400;
      mainGrid.DisplayLayout.Bands[0].Columns[1].MinWidth = 400;

      mainGrid.DisplayLayout.Bands[0].Columns[3].Header.Caption = Strings.FullText;
      mainGrid.DisplayLayout.Bands[0].Columns[3].LockedWidth = true;
      mainGrid.DisplayLayout.Bands[0].Columns[3].Style = ColumnStyle.URL;

      mainGrid.DisplayLayout.Bands[0].Columns[0].SortIndicator = SortIndicator.Disabled;
      mainGrid.DisplayLayout.Bands[0].Columns[1].SortIndicator = SortIndicator.Disabled;
      mainGrid.DisplayLayout.Bands[0].Columns[2].SortIndicator = SortIndicator.Disabled;
      mainGrid.DisplayLayout.Bands[0].Columns[3].SortIndicator = SortIndicator.Disabled;
      mainGrid.ClickCell += mainGrid_ClickCell;

      mainGrid.DisplayLayout.Appearance.BorderColor = KnownColors.LineGray;
      mainGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
      helpBox.ShowHelp(HelpContext.ShellLookupFullTextDialog);
      Localize();
      base.OnLoad(e);
      // Starts the delayed empty-list check in startupTimer_Tick.
      startupTimer.Start();
    }
    #endregion
    #region Draw Filter

    /// <summary>
    /// Only check boxes are changed. A check box is enabled only when its item has both a URL and a
    /// result icon. Returning false lets the grid still draw the element itself.
    /// </summary>
    public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
    {
      if (drawParams.Element is CheckBoxUIElement)
      {
        CheckBoxUIElement checkElement = drawParams.Element as CheckBoxUIElement;
        UltraGridRow checkRow = checkElement.SelectableItem as UltraGridRow;
        LookupFullTextItem lookupFullTextItem = checkRow.ListObject as LookupFullTextItem;
        if (lookupFullTextItem.Url == null || lookupFullTextItem.ResultIcon == null)
          checkElement.Enabled = false;
        else
          checkElement.Enabled = true;
      }
      return false;
    }
    /// <summary>
    /// Asks to be called only before each element is drawn, the phase DrawElement uses to set the
    /// enabled state.
    /// </summary>
    public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
    {
      return DrawPhase.BeforeDrawElement;
    }
    #endregion
  }
}
