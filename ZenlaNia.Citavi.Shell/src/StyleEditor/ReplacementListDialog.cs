using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Security;
using Button = ZenlaNia.Controls.Button;
using CheckBox = ZenlaNia.Controls.CheckBox;
using UltraGrid = ZenlaNia.Controls.UltraGrid;


namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	public class ReplacementListDialog : FormBase
	{
		#region Events
		protected override void OnLoad(EventArgs e)
		{
			_initialFontSize = replacementsGrid.Font.SizeInPoints;
			replacementsGrid.ActivateAndSelectFirstRow();
			ApplyScaling();
			base.OnLoad(e);
		}
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
		}
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
		}
		private ReplacementProxyCollection _allActiveReplacements = new ReplacementProxyCollection();
		private ReplacementProxyCollection _dataSource;
		#endregion


		#region Constructors
		internal ReplacementListDialog(CitationStyleSettingsDialog dialogOwner) : base(dialogOwner)
		{
			InitializeComponent();
			replacementsGrid.DisplayLayout.Appearance.BorderColor = ZenlaNia.Drawing.KnownColors.LineGray;

			if (!ZenlaNia.Environment.DesignTime)
			{
				this.Icon = ZenlaNia.Citavi.Shell.Properties.Resources.CitaviProgramIcon;

				//Work with a new isolated list of replacement proxies which will be updated live while 
				//editing the active replacements
				foreach (var proxy in dialogOwner.ReplacementProxies)
				{
					_allActiveReplacements.Add(proxy);
				}

				_dataSource = _allActiveReplacements;
				replacementsGrid.DataSource = _dataSource;
			}
		}
		#endregion


		#region Internal properties
		internal ReplacementProxyCollection AllProxies
		{
			get { return _allActiveReplacements; }
		}
		#endregion


		#region Private properties
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private CitationStyleSettingsDialog CitationStyleSettingsDialog
		{
			get { return (CitationStyleSettingsDialog)DialogOwner; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Infragistics.Win.UltraWinGrid.ColumnsCollection Columns
		{
			get { return replacementsGrid.DisplayLayout.Bands[0].Columns; }
		}

		private CultureInfo UICulture
		{
			get
			{
				if (!ZenlaNia.Environment.DesignTime)
				{
					if (Program.Engine == null) return CultureInfo.GetCultureInfo("en");

					if (Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName.Equals("de", StringComparison.OrdinalIgnoreCase))
					{
						return CultureInfo.GetCultureInfo("de");
					}
					return CultureInfo.GetCultureInfo("en");
				}
				return CultureInfo.GetCultureInfo("en");
			}
		}
		#endregion


		#region Private methods
		private void AddReplacement()
		{
			using (var dialog = new ReplacementDialog(this, null))
			{
				dialog.ColorScheme = ColorScheme;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					var proxy = new ReplacementProxy(dialog.FindText, dialog.ReplacementText, UICulture);
					if (_dataSource.FindEqualProxy(proxy) != null)
					{
						return;
					}

					_allActiveReplacements.Add(proxy);
				}
			}
		}

		private void AdjustColumnLayout()
		{
			var showWhitespaceCharacterNames = showWhitespaceCharacterNamesCheckBox.Checked;

			var searchForColumn = Columns[nameof(ReplacementProxy.FindText)];
			if (searchForColumn != null)
			{
				searchForColumn.Header.VisiblePosition = 0;
				searchForColumn.Hidden = showWhitespaceCharacterNames;
			}

			searchForColumn = Columns[nameof(ReplacementProxy.FindTextReadable)];
			if (searchForColumn != null)
			{
				searchForColumn.Header.VisiblePosition = 1;
				searchForColumn.Hidden = !showWhitespaceCharacterNames;
			}

			var replaceByColumn = Columns[nameof(ReplacementProxy.ReplacementText)];
			if (replaceByColumn != null)
			{
				replaceByColumn.Header.VisiblePosition = 2;
				replaceByColumn.Hidden = showWhitespaceCharacterNames;
			}

			replaceByColumn = Columns[nameof(ReplacementProxy.ReplacementTextReadable)];
			if (replaceByColumn != null)
			{
				replaceByColumn.Header.VisiblePosition = 3;
				replaceByColumn.Hidden = !showWhitespaceCharacterNames;
			}

			var builtInsColumn = Columns[nameof(ReplacementProxy.IsBuiltInReplacement)];
			if (builtInsColumn != null)
			{
				builtInsColumn.Header.VisiblePosition = 4;
				builtInsColumn.Hidden = true;
			}
		}

		private void AdjustRowLayout()
		{
		}

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			replacementsGrid.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		private void EditReplacement()
		{
			if (replacementsGrid.ActiveRow == null) { return; }

			using (var dialog = new ReplacementDialog(this, (ReplacementProxy)replacementsGrid.ActiveRow.ListObject))
			{
				dialog.ColorScheme = ColorScheme;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					var originalProxy = (ReplacementProxy)replacementsGrid.ActiveRow.ListObject;

					var proxy = new ReplacementProxy(dialog.FindText, dialog.ReplacementText, UICulture);
					if ((object)proxy == (object)originalProxy)
					{
						return;
					}
					var equalProxy = _allActiveReplacements.FindEqualProxy(proxy);
					if (equalProxy != null && (object)equalProxy != (object)originalProxy)
					{
						_allActiveReplacements.Remove(equalProxy);
					}

					originalProxy.FindText = dialog.FindText;
					originalProxy.ReplacementText = dialog.ReplacementText;
					var index = _dataSource.IndexOf(originalProxy);
					_dataSource.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
				}
			}
		}

		public override void Localize()
		{
			var culture = UICulture;
			LocalizationSupport.LocalizeControls(this, culture,
				closeButton);

			Columns[nameof(ReplacementProxy.FindText)].Header.Caption = ZenlaNia.Resources.StyleEditor.ReplacementListDialog_Column_SearchFor;
			Columns[nameof(ReplacementProxy.FindTextReadable)].Header.Caption = ZenlaNia.Resources.StyleEditor.ReplacementListDialog_Column_SearchFor;
			Columns[nameof(ReplacementProxy.ReplacementText)].Header.Caption = ZenlaNia.Resources.StyleEditor.ReplacementListDialog_Column_ReplaceBy;
			Columns[nameof(ReplacementProxy.ReplacementTextReadable)].Header.Caption = ZenlaNia.Resources.StyleEditor.ReplacementListDialog_Column_ReplaceBy;

			showAllCheckBox.Text = ZenlaNia.Resources.StyleEditor.ReplacementListDialog_showAllCheckBox;
			showWhitespaceCharacterNamesCheckBox.Text = ZenlaNia.Resources.StyleEditor.ReplacementListDialog_showWhitespaceCharacterNamesCheckBox;

			base.Localize(culture);
		}

		private void MoveReplacementDown()
		{
			var activeRow = replacementsGrid.ActiveRow;

			if (activeRow == null) { return; }

			var proxy = (ReplacementProxy)activeRow.ListObject;
			var currentIndex = _dataSource.IndexOf(proxy);
			if (currentIndex == _dataSource.Count - 1)
			{
				return;
			}

			_dataSource.Remove(proxy);
			_dataSource.Insert(currentIndex + 1, proxy);
			_dataSource.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, currentIndex + 1, currentIndex));
			replacementsGrid.Rows.Refresh(RefreshRow.ReloadData);

			replacementsGrid.Rows[currentIndex + 1].Selected = true;
			replacementsGrid.Rows[currentIndex + 1].Activate();
		}

		private void MoveReplacementUp()
		{
			var activeRow = replacementsGrid.ActiveRow;

			if (activeRow == null) { return; }

			var proxy = (ReplacementProxy)activeRow.ListObject;
			var currentIndex = _dataSource.IndexOf(proxy);
			if (currentIndex == 0)
			{
				return;
			}

			_dataSource.Remove(proxy);
			_dataSource.Insert(currentIndex - 1, proxy);
			_dataSource.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, currentIndex - 1, currentIndex));
			replacementsGrid.Rows.Refresh(RefreshRow.ReloadData);

			replacementsGrid.Rows[currentIndex - 1].Selected = true;
			replacementsGrid.Rows[currentIndex - 1].Activate();
		}

		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case "AddReplacement":
						AddReplacement();
						break;
					case "EditReplacement":
						EditReplacement();
						break;
					case "RemoveReplacement":
						RemoveReplacement();
						break;
					case "MoveReplacementDown":
						MoveReplacementDown();
						break;
					case "MoveReplacementUp":
						MoveReplacementUp();
						break;
					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}

		private void RemoveReplacement()
		{
			if (replacementsGrid.ActiveRow == null) return;

			//The active row is about to be removed, so remember its index
			var rowIndex = replacementsGrid.ActiveRow.Index;

			var proxy = (ReplacementProxy)replacementsGrid.ActiveRow.ListObject;
			_allActiveReplacements.Remove(proxy);
			replacementsGrid.Rows.Refresh(RefreshRow.ReloadData);

			//Select and activate the next row (if there is any)
			var newActiveRowIndex = replacementsGrid.Rows.Count > rowIndex ? rowIndex : rowIndex - 1;
			if (newActiveRowIndex < 0) return;

			replacementsGrid.Rows[newActiveRowIndex].Selected = true;
			replacementsGrid.Rows[newActiveRowIndex].Activate();
		}

		protected override void UpdateToolbars()
		{
			try
			{
				var oneRowSelected = replacementsGrid.HasSingleActiveAndSelectedRow();
				var firstRowSelected = oneRowSelected && replacementsGrid.Selected.Rows.Contains(replacementsGrid.Rows.GetRowAtVisibleIndex(0));
				var lastRowSelected = oneRowSelected && replacementsGrid.Selected.Rows.Contains(replacementsGrid.Rows.GetRowAtVisibleIndex(replacementsGrid.Rows.VisibleRowCount - 1));

				toolbarsManager.Tools["EditReplacement"].SharedProps.Enabled = oneRowSelected;
				toolbarsManager.Tools["RemoveReplacement"].SharedProps.Enabled = oneRowSelected;
				toolbarsManager.Tools["MoveReplacementUp"].SharedProps.Enabled = oneRowSelected && !firstRowSelected;
				toolbarsManager.Tools["MoveReplacementDown"].SharedProps.Enabled = oneRowSelected && !lastRowSelected;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			base.UpdateToolbars();
		}

		#endregion


		#region UI events
		private void replacementsGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			AdjustColumnLayout();
		}

		private void replacementsGrid_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			var proxy = e.Row.ListObject as ReplacementProxy;
			if (proxy == null) return;

			var showAll = showAllCheckBox.Checked;
			e.Row.Hidden = !(!proxy.IsBuiltInReplacement || showAll);

			if (proxy.IsBuiltInReplacement)
			{
				e.Row.Appearance.BackColor = Color.FromArgb(10, 98, 98, 98);
			}
			else
			{
				e.Row.Appearance.BackColor = Color.Transparent;
			}
		}
		private void replacementsGrid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			var grid = (UltraGrid)sender;
			if (grid.GetRowFromPoint(e.Location) != null)
			{
				EditReplacement();
			}
		}

		private void replacementsGrid_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Escape) Close();
		}

		private void showAllCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (replacementsGrid == null || replacementsGrid.Rows == null || !replacementsGrid.Rows.Any()) return;


			replacementsGrid.Rows.Refresh(RefreshRow.FireInitializeRow);
		}

		private void showWhitespaceCharacterNamesCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			AdjustColumnLayout();
		}

		//Handles Ctrl+Scroll resizing of the inner contents (GRID) with track for aspect changes
		private float _initialFontSize = 9.0f;
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (Control.ModifierKeys == Keys.Control)
			{
				float currentFontSize = replacementsGrid.DisplayLayout.Appearance.FontData.SizeInPoints;
				if (currentFontSize == 0.0f) currentFontSize = _initialFontSize;

				if (e.Delta > 0)
				{
					// zoom IN
					float newFontSize = currentFontSize + 1f;
					if (newFontSize <= 24)
					{
						replacementsGrid.DisplayLayout.Appearance.FontData.SizeInPoints = newFontSize;
					}
				}
				else if (e.Delta < 0)
				{
					// zoom OUT
					float newFontSize = currentFontSize - 1f;
					if (newFontSize >= _initialFontSize)
					{
						replacementsGrid.DisplayLayout.Appearance.FontData.SizeInPoints = newFontSize;
					}
				}
			}

			base.OnMouseWheel(e);
		}

		#region Designer code|Windows Forms Designer generated code
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddReplacement");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditReplacement");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveReplacement");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveReplacementUp");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveReplacementDown");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddReplacement");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditReplacement");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveReplacement");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveReplacementUp");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveReplacementDown");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.showWhitespaceCharacterNamesCheckBox = new ZenlaNia.Controls.CheckBox();
			this.showAllCheckBox = new ZenlaNia.Controls.CheckBox();
			this.replacementsGrid = new ZenlaNia.Controls.UltraGrid();
			this.closeButton = new ZenlaNia.Controls.Button();
			this._ReplacementListDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._ReplacementListDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ReplacementListDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ReplacementListDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.replacementsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.showWhitespaceCharacterNamesCheckBox);
			this.contentPanel.Controls.Add(this.showAllCheckBox);
			this.contentPanel.Controls.Add(this.replacementsGrid);
			this.contentPanel.Controls.Add(this.closeButton);
			this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(0, 29);
			this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.contentPanel.Size = new System.Drawing.Size(599, 221);
			this.contentPanel.TabIndex = 0;
			// 
			// showWhitespaceCharacterNamesCheckBox
			// 
			this.showWhitespaceCharacterNamesCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.showWhitespaceCharacterNamesCheckBox.AutoSize = true;
			this.showWhitespaceCharacterNamesCheckBox.Location = new System.Drawing.Point(20, 191);
			this.showWhitespaceCharacterNamesCheckBox.Name = "showWhitespaceCharacterNamesCheckBox";
			this.showWhitespaceCharacterNamesCheckBox.Size = new System.Drawing.Size(225, 19);
			this.showWhitespaceCharacterNamesCheckBox.TabIndex = 8;
			this.showWhitespaceCharacterNamesCheckBox.Text = "Nichtdruckbare Zeichen ausschreiben";
			this.showWhitespaceCharacterNamesCheckBox.CheckedChanged += new System.EventHandler(this.showWhitespaceCharacterNamesCheckBox_CheckedChanged);
			// 
			// showAllCheckBox
			// 
			this.showAllCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.showAllCheckBox.AutoSize = true;
			this.showAllCheckBox.Location = new System.Drawing.Point(20, 166);
			this.showAllCheckBox.Name = "showAllCheckBox";
			this.showAllCheckBox.Size = new System.Drawing.Size(96, 19);
			this.showAllCheckBox.TabIndex = 1;
			this.showAllCheckBox.Text = "Alle anzeigen";
			this.showAllCheckBox.CheckedChanged += new System.EventHandler(this.showAllCheckBox_CheckedChanged);
			// 
			// replacementsGrid
			// 
			this.replacementsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.replacementsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			this.replacementsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.replacementsGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.replacementsGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			this.replacementsGrid.DisplayLayout.MaxBandDepth = 1;
			this.replacementsGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.replacementsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.replacementsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.replacementsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.replacementsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.replacementsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			appearance10.BorderColor = System.Drawing.Color.LightGray;
			appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.replacementsGrid.DisplayLayout.Override.CellAppearance = appearance10;
			this.replacementsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.replacementsGrid.DisplayLayout.Override.DefaultRowHeight = 25;
			this.replacementsGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.Button;
			appearance11.TextHAlignAsString = "Left";
			appearance11.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
			this.replacementsGrid.DisplayLayout.Override.HeaderAppearance = appearance11;
			appearance14.BorderColor = System.Drawing.Color.DarkGray;
			appearance14.TextVAlignAsString = "Middle";
			this.replacementsGrid.DisplayLayout.Override.RowAppearance = appearance14;
			this.replacementsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.replacementsGrid.DisplayLayout.Override.RowSelectorWidth = 20;
			this.replacementsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.replacementsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.replacementsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.replacementsGrid.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.replacementsGrid.Location = new System.Drawing.Point(20, 20);
			this.replacementsGrid.Margin = new System.Windows.Forms.Padding(0);
			this.replacementsGrid.Name = "replacementsGrid";
			this.replacementsGrid.Size = new System.Drawing.Size(559, 132);
			this.replacementsGrid.TabIndex = 0;
			this.replacementsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.replacementsGrid_InitializeLayout);
			this.replacementsGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.replacementsGrid_InitializeRow);
			this.replacementsGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.replacementsGrid_KeyPress);
			this.replacementsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.replacementsGrid_MouseDoubleClick);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(494, 188);
			this.closeButton.Margin = new System.Windows.Forms.Padding(0, 10, 10, 10);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(85, 23);
			this.closeButton.TabIndex = 7;
			this.closeButton.Text = "Schließen";
			// 
			// _ReplacementListDialog_Toolbars_Dock_Area_Left
			// 
			this._ReplacementListDialog_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ReplacementListDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._ReplacementListDialog_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ReplacementListDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ReplacementListDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 29);
			this._ReplacementListDialog_Toolbars_Dock_Area_Left.Name = "_ReplacementListDialog_Toolbars_Dock_Area_Left";
			this._ReplacementListDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 221);
			this._ReplacementListDialog_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Controls.FormBase);
			this.toolbarsManager.ImageSizeLarge = new System.Drawing.Size(16, 16);
			appearance15.BackColor = System.Drawing.Color.White;
			appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			this.toolbarsManager.MenuSettings.Appearance = appearance15;
			this.toolbarsManager.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			buttonTool4.InstanceProps.IsFirstInGroup = true;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5});
			ultraToolbar1.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
			appearance12.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
			this.toolbarsManager.ToolbarSettings.Appearance = appearance12;
			this.toolbarsManager.ToolbarSettings.BorderStyleDocked = Infragistics.Win.UIElementBorderStyle.Solid;
			this.toolbarsManager.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			appearance9.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Add;
			buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
			buttonTool11.SharedPropsInternal.Caption = "AddReplacement";
			buttonTool11.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			buttonTool11.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			appearance13.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Edit;
			buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
			buttonTool12.SharedPropsInternal.Caption = "EditReplacement";
			buttonTool12.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			appearance16.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			buttonTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
			buttonTool13.SharedPropsInternal.Caption = "RemoveReplacement";
			buttonTool13.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
			appearance17.Image = ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueUp;
			buttonTool14.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
			buttonTool14.SharedPropsInternal.Caption = "MoveReplacementUp";
			appearance18.Image = ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueDown;
			buttonTool15.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
			buttonTool15.SharedPropsInternal.Caption = "MoveReplacementDown";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15});
			this.toolbarsManager.UseLargeImagesOnToolbar = true;
			// 
			// _ReplacementListDialog_Toolbars_Dock_Area_Right
			// 
			this._ReplacementListDialog_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ReplacementListDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._ReplacementListDialog_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ReplacementListDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ReplacementListDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(599, 29);
			this._ReplacementListDialog_Toolbars_Dock_Area_Right.Name = "_ReplacementListDialog_Toolbars_Dock_Area_Right";
			this._ReplacementListDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 221);
			this._ReplacementListDialog_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _ReplacementListDialog_Toolbars_Dock_Area_Top
			// 
			this._ReplacementListDialog_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ReplacementListDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._ReplacementListDialog_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ReplacementListDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ReplacementListDialog_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._ReplacementListDialog_Toolbars_Dock_Area_Top.Name = "_ReplacementListDialog_Toolbars_Dock_Area_Top";
			this._ReplacementListDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(599, 29);
			this._ReplacementListDialog_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _ReplacementListDialog_Toolbars_Dock_Area_Bottom
			// 
			this._ReplacementListDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ReplacementListDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._ReplacementListDialog_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ReplacementListDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ReplacementListDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 250);
			this._ReplacementListDialog_Toolbars_Dock_Area_Bottom.Name = "_ReplacementListDialog_Toolbars_Dock_Area_Bottom";
			this._ReplacementListDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(599, 0);
			this._ReplacementListDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// ReplacementListDialog
			// 
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(599, 250);
			this.Controls.Add(this.contentPanel);
			this.Controls.Add(this._ReplacementListDialog_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._ReplacementListDialog_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._ReplacementListDialog_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._ReplacementListDialog_Toolbars_Dock_Area_Top);
			this.DoubleBuffered = true;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(509, 282);
			this.Name = "ReplacementListDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ersetzungen";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.replacementsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		private Panel contentPanel;
		private UltraGrid replacementsGrid;
		private Button closeButton;
		private CheckBox showAllCheckBox;
		private ToolbarsManager toolbarsManager;
		private System.ComponentModel.IContainer components;
		private UltraToolbarsDockArea _ReplacementListDialog_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _ReplacementListDialog_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _ReplacementListDialog_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _ReplacementListDialog_Toolbars_Dock_Area_Bottom;
		private CheckBox showWhitespaceCharacterNamesCheckBox;
		#endregion
	}
}
