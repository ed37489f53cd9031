using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class RecycleBinDialog : ProjectShellForm
	{
		protected override bool IsLoadedAsynchronously => true;
		public bool NeedsRefresh { get; set; }

		private readonly Dictionary<RecycleBinEntityType, IEnumerable<RecycleBinItem>> _cache = new Dictionary<RecycleBinEntityType, IEnumerable<RecycleBinItem>>();
		private ZenlaNia.Controls.NavigationButton _selectedButton;
		private RecycleBinDisplayCollection _items;
		private RecycleBinEntityType _recycleBinEntityType;
		private bool _ctrlDown;
		private bool _shiftDown;
		private int _shiftStartIndex;
		private bool _canWrite;
		protected override async void OnActivated(EventArgs e)
		{
			base.OnActivated(e);

			UpdateButtonStates();

			if (NeedsRefresh)
			{
				// Clear cache to ensure fresh data is loaded since project data may have changed in other windows
				_cache.Clear();

				await LoadAsync();

				NeedsRefresh = false;
			}
		}
		protected override void OnLoad(EventArgs e)
		{
			this.recycleBinItemsGrid.CreationFilter = new TreeViewCreationFilter();

			// High dpi support
			this.referencesButton.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.References);
			this.knowledgeItemsButton.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.Workspace_Knowledge);
			this.locationsButton.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.Location);
			this.tasksButton.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.Workspace_Tasks);
			
			base.OnLoad(e);
		}
		protected override async Task LoadAsync()
		{
			await base.LoadAsync();

			try
			{
				using (var tokenSource = new CancellationTokenSource())
				{
					tokenSource.Token.Register(() => Close());

					await GenericProgressDialog.RunTask(this, LoadDataAsync, Strings.IsLoading, cancellationTokenSource: tokenSource);
				}
			}
			catch (NotConnectedToCloudException)
			{
				MessageBox.Show(this, Strings.NoInternetConnection, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		internal RecycleBinDialog(ProjectShell projectShell) : base(projectShell)
		{
			InitializeComponent();
			_canWrite = projectShell.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			_recycleBinEntityType = RecycleBinEntityType.Reference;
		}

		private void ClearSelection()
		{
			foreach (var row in this.recycleBinItemsGrid.Rows)
			{
				if (row.ListObject is not RecycleBinDisplayItem item)
				{
					continue;
				}
				item.IsSelected = false;
				UpdateRowColor(row, false);
			}
		}
		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			this.recycleBinItemsGrid.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}
		private async Task LoadDataAsync(CancellationToken cancellatioToken)
		{
			this._cache.TryGetValue(this._recycleBinEntityType, out var data);

			if (data is null)
			{
				data = await Project.RecycleBinManager.LoadRecycleBinInfosAsync(this._recycleBinEntityType, cancellatioToken);
				this._cache.Add(this._recycleBinEntityType, data);
			}

			UpdateDataSource(data);
		}
		public override void Localize()
		{
			LocalizationSupport.LocalizeToolbar(this, recycleBinTBM);

			LocalizationSupport.LocalizeControls(this,
				this.restoreButton,
				this.dataTitleLabel,
				this.typeLabel,
				this.recycleBinDurationWarningLabel
			);
			// NavigationButtons
			this.referencesButton.Text = ZenlaNia.Resources.Entities.References;
			this.knowledgeItemsButton.Text = ZenlaNia.Resources.Entities.KnowledgeItems;
			this.locationsButton.Text = ZenlaNia.Resources.Entities.Locations;
			this.tasksButton.Text = ZenlaNia.Resources.Entities.TaskItems;

			// Dialog Buttons
			this.cancelButton.Text = ControlTexts.CancelButton;


			LocalizeColumnHeaders();

			base.Localize();
		}
		private void LocalizeColumnHeaders()
		{
			string title = null;

			switch (_recycleBinEntityType)
			{
				case RecycleBinEntityType.Reference:
					title = ZenlaNia.Resources.Entities.Reference_ShortTitle;
					break;
				case RecycleBinEntityType.KnowledgeItem:
					title = ZenlaNia.Resources.Entities.KnowledgeItem_CoreStatement;
					break;
				case RecycleBinEntityType.Location:
					title = ZenlaNia.Resources.Entities.Location_Address;
					break;
				case RecycleBinEntityType.TaskItem:
					title = ZenlaNia.Resources.Entities.TaskItem_Name;
					break;
			}

			this.recycleBinItemsGrid.DisplayLayout.Bands[0].Columns["Description"].Header.Caption = title;
			this.recycleBinItemsGrid.DisplayLayout.Bands[0].Columns["DeletedBy"].Header.Caption = Strings.DeletedBy;
			this.recycleBinItemsGrid.DisplayLayout.Bands[0].Columns["DeletionDate"].Header.Caption = Strings.DeletedAt;
		}

		protected override async void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			switch (key)
			{
				case "refreshButton":
					using (var tokenSource = new CancellationTokenSource())
					{
						tokenSource.Token.Register(() => Close());

						await GenericProgressDialog.RunTask(this, ReloadDataAsync, Strings.IsLoading, cancellationTokenSource: tokenSource);
					}
					break;
				case "deleteRecycleBinItems":
					var selectedItems = this._items.Where(i => i.IsSelected).ToList();

					if (MessageBox.Show(this, StringUtility.FormatSmart(Strings.RecycleBinQuestionDeleteSelectedItems, selectedItems.Count), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					{
						return;
					}

					try
					{
						await GenericProgressDialog.RunTask(this, async () =>
						{
							await Project.RecycleBinManager.DeleteRecycleBinItemsAsync(selectedItems.Select(i => i.SourceItem), CancellationToken.None);
						});
					}
					catch (CitaviWebApiException x)
					{
						Program.ShowCloudExceptionDialog(this, x); break;
					}
					catch (CitaviWebJobException x)
					{
						Program.ShowCloudExceptionDialog(this, x); break;
					}
					catch (NotConnectedToCloudException x)
					{
						MessageBox.Show(this, x.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); break;
					}
					catch (Exception x)
					{
						MessageBox.Show(this, x.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error); break;
					}

					foreach (var item in selectedItems)
					{
						this._items.Remove(item);
					}
					if (this._cache.ContainsKey(this._recycleBinEntityType))
					{
						this._cache.Remove(this._recycleBinEntityType);
					}
					this._cache.Add(_recycleBinEntityType, _items.Select(i => i.SourceItem));

					break;
				default:
					base.PerformCommand(key, tool, listToolItem, tag);
					break;
			} 
		}
		private Task ReloadDataAsync(CancellationToken cancellationToken)
		{
			if (this._cache.ContainsKey(this._recycleBinEntityType))
			{
				this._cache.Remove(this._recycleBinEntityType);
			}

			return LoadDataAsync(cancellationToken);
		}

		private void SetChecked(bool isChecked, ZenlaNia.Controls.NavigationButton button)
		{
			button.Checked = isChecked;
			button.CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked;
		}
		private void UpdateButtonStates()
		{
			this.recycleBinItemsGrid.PerformAction(UltraGridAction.LastRowInGrid);
			bool allowRestoreOrDelete = this._items?.Any(i => i.IsSelected) ?? false;
			this.restoreButton.Enabled = allowRestoreOrDelete;
			this.recycleBinTBM.Tools["DeleteRecycleBinItems"].SharedProps.Enabled = allowRestoreOrDelete;
		}
		private void UpdateDataSource(IEnumerable<RecycleBinItem> data)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(() =>
				{
					UpdateDataSource(data);
				}));
			}
			else
			{
				this._items = new RecycleBinDisplayCollection(this.recycleBinItemsGrid, new NotificationCollection<RecycleBinItem>(data.ToList()));
				this.recycleBinDisplayCollectionBindingSource.DataSource = _items;
			}
		}
		private void UpdateRowColor(UltraGridRow row, bool selected)
		{
			if (selected)
			{
				row.Appearance.BackColor = Color.FromArgb(0, 84, 159);
				row.Appearance.ForeColor = Color.White;
			}
			else
			{
				row.Appearance.Reset();
			}
		}
		private void UpdateKeyStates(Keys key, bool down)
		{
			switch (key)
			{
				case Keys.ControlKey:
					this._ctrlDown = down;
					break;
				case Keys.ShiftKey:
					this._shiftDown = down;
					break;
			}
		}

		private void CancelButtonClick(object sender, EventArgs e)
		{
			Close();
		}
		private async void EntityTypeButtonCheckedChanged(object sender, EventArgs e)
		{
			var button = sender as ZenlaNia.Controls.NavigationButton;
			var newEntityType = (RecycleBinEntityType)Convert.ToInt32(button.Tag);

			this.referencesButton.Checked = (button == this.referencesButton);
			this.knowledgeItemsButton.Checked = (button == this.knowledgeItemsButton);
			this.locationsButton.Checked = (button == this.locationsButton);
			this.tasksButton.Checked = (button == this.tasksButton);

			this._recycleBinEntityType = newEntityType;

			_selectedButton = button;

			await LoadAsync();
		}
		private void GridAfterHeaderCheckStateChanged(object sender, AfterHeaderCheckStateChangedEventArgs e)
		{
			this.UpdateButtonStates();

			foreach (var row in this.recycleBinItemsGrid.Rows)
			{
				if (!(row.ListObject is RecycleBinDisplayItem item))
				{
					continue;
				}
				UpdateRowColor(row, item.IsSelected);
			}
		}
		private void GridClickCell(object sender, ClickCellEventArgs e)
		{
			if (!this._canWrite) return;

			if (!(e.Cell.Row.ListObject is RecycleBinDisplayItem item))
			{
				return;
			}
			if (e.Cell.Column.Key == "IsSelected")
			{
				item.IsSelected = !item.IsSelected;

				UpdateRowColor(e.Cell.Row, item.IsSelected);

				if (item.IsSelected)
				{
					this._shiftStartIndex = e.Cell.Row.Index;
				}
			}
			else
			{
				if (!_ctrlDown)
				{
					ClearSelection();
				}

				if (_shiftDown)
				{
					int rowIndex = e.Cell.Row.Index;
					int fromIndex = rowIndex > _shiftStartIndex ? _shiftStartIndex : rowIndex;
					int toIndex = rowIndex > _shiftStartIndex ? rowIndex : _shiftStartIndex;

					for (int i = fromIndex; i <= toIndex; i++)
					{
						if (!(this.recycleBinItemsGrid.Rows[i].ListObject is RecycleBinDisplayItem rowItem))
						{
							continue;
						}
						rowItem.IsSelected = _ctrlDown ? true : !rowItem.IsSelected;
						UpdateRowColor(this.recycleBinItemsGrid.Rows[i], rowItem.IsSelected);
					}
				}
				else
				{
					item.IsSelected = _ctrlDown ? !item.IsSelected : true;
					UpdateRowColor(e.Cell.Row, item.IsSelected);
					this._shiftStartIndex = e.Cell.Row.Index;
				}
			}

			UpdateButtonStates();
		}
		private void InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
			e.Layout.DefaultSelectedBackColor = Color.FromArgb(0, 84, 159);
			e.Layout.RowConnectorStyle = RowConnectorStyle.None;
			e.Layout.Override.RowSelectors = DefaultableBoolean.False;
			e.Layout.Override.SelectTypeRow = SelectType.None;
			e.Layout.Bands[0].Indentation = 0;
			e.Layout.Bands[0].Columns["IsSelected"].Hidden = !this._canWrite;
		}
		private void GridKeyDown(object sender, KeyEventArgs e)
		{
			UpdateKeyStates(e.KeyCode, true);
		}
		private void GridKeyUp(object sender, KeyEventArgs e)
		{
			UpdateKeyStates(e.KeyCode, false);
		}
		private async void NavigationButtonClick(object sender, EventArgs e)
		{
			var button = sender as ZenlaNia.Controls.NavigationButton;
			var newEntityType = (RecycleBinEntityType)Convert.ToInt32(button.Tag);

			this.SetChecked(newEntityType == RecycleBinEntityType.Reference, this.referencesButton);
			this.SetChecked(newEntityType == RecycleBinEntityType.KnowledgeItem, this.knowledgeItemsButton);
			this.SetChecked(newEntityType == RecycleBinEntityType.Location, this.locationsButton);
			this.SetChecked(newEntityType == RecycleBinEntityType.TaskItem, this.tasksButton);

			this._recycleBinEntityType = newEntityType;

			LocalizeColumnHeaders();

			await LoadAsync();
		}
		private async void RestoreButtonClick(object sender, EventArgs e)
		{
			List<RecycleBinDisplayItem> selectedItems = this._items.Where(i => i.IsSelected).ToList();

			IEnumerable<ICitaviEntity> regeneratedItems = null;
			int catchAssist = 0;

			try
			{
				regeneratedItems = await GenericProgressDialog.RunTask(this, Project.RecycleBinManager.RestoreAndAddToProjectAsync, selectedItems.Select(i => i.SourceItem), Project);
			}
			catch (RecycleBinItemNotFoundException)
			{
				catchAssist = 1;
			}
			catch (RecycleBinVersionConstraintException)
			{
				catchAssist = 2;
			}
			catch (CitaviWebApiException x)
			{
				Program.ShowCloudExceptionDialog(this, x);
				return;
			}
			catch (CitaviWebJobException x)
			{
				Program.ShowCloudExceptionDialog(this, x);
				return;
			}
			catch (NotConnectedToCloudException x)
			{
				MessageBox.Show(this, x.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			catch (Exception x)
			{
				MessageBox.Show(this, x.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			switch (catchAssist)
			{
				case 1:
					MessageBox.Show(this, Strings.RecycleBinItemNotFoundMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_cache.Clear();
					await LoadAsync();
					break;
				case 2:
					MessageBox.Show(this, Strings.RecycleBinVersionConstraintMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_cache.Clear();
					await LoadAsync();
					break;
				default:
					if (regeneratedItems?.Any() == true)
					{
						// Remove items which are already in the project
						this._items.SourceCollection.SuspendNotification();
						foreach (var item in selectedItems)
						{
							this._items.Remove(item);
						}

						// Update the cache as well
						if (this._cache.ContainsKey(this._recycleBinEntityType))
						{
							this._cache.Remove(this._recycleBinEntityType);
						}
						this._cache.Add(_recycleBinEntityType, _items.Select(i => i.SourceItem));
						this._items.SourceCollection.ResumeNotification(true, false);

						var lastItem = regeneratedItems.Last();

						switch (lastItem)
						{
							case Reference reference:
								ProjectShell.ShowCitaviEntity(reference);
								break;
							case Location location:
								ProjectShell.ShowCitaviEntity(location.Reference, ReferencePropertyDescriptor.Locations);
								break;
							case KnowledgeItem quotation:
								if (quotation.Reference == null)
								{
									ProjectShell.ShowCitaviEntity(quotation);
								}
								else
								{
									ProjectShell.ShowCitaviEntity(quotation.Reference, ReferencePropertyDescriptor.Quotations);
								}
								break;
							case TaskItem taskItem:
								if (taskItem.Reference == null)
								{
									ProjectShell.ShowCitaviEntity(taskItem);
								}
								else
								{
									ProjectShell.ShowCitaviEntity(taskItem.Reference, ReferencePropertyDescriptor.Tasks);
								}
								break;
						}
					}

					Close();
					break;
			}
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Ausstehend>")]
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("RecycleBinDisplayItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DeletedBy");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DeletionDate");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IsSelected");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("recycleBinToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("refreshButton");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("deleteRecycleBinItems");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("refreshButton");
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("deleteRecycleBinItems");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			this.navigationPanel = new System.Windows.Forms.Panel();
			this.tasksButton = new ZenlaNia.Controls.NavigationButton();
			this.locationsButton = new ZenlaNia.Controls.NavigationButton();
			this.knowledgeItemsButton = new ZenlaNia.Controls.NavigationButton();
			this.referencesButton = new ZenlaNia.Controls.NavigationButton();
			this.typeLabel = new ZenlaNia.Controls.Label();
			this.mainAreaPanel = new System.Windows.Forms.Panel();
			this.dataPanel = new System.Windows.Forms.Panel();
			this.recycleBinItemsGrid = new ZenlaNia.Controls.UltraGrid();
			this.recycleBinDisplayCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.dataTitleLabel = new ZenlaNia.Controls.Label();
			this.linePanel = new System.Windows.Forms.Panel();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.restoreButton = new ZenlaNia.Controls.Button();
			this.cancelButton = new ZenlaNia.Controls.Button();
			this.recycleBinTBM = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._RecycleBinDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._RecycleBinDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._RecycleBinDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._RecycleBinDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.recycleBinDurationWarningPanel = new System.Windows.Forms.Panel();
			this.recycleBinDurationWarningLabel = new Infragistics.Win.Misc.UltraLabel();
			this.navigationPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tasksButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.locationsButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.knowledgeItemsButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.referencesButton)).BeginInit();
			this.mainAreaPanel.SuspendLayout();
			this.dataPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.recycleBinItemsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.recycleBinDisplayCollectionBindingSource)).BeginInit();
			this.buttonPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.recycleBinTBM)).BeginInit();
			this.recycleBinDurationWarningPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// navigationPanel
			// 
			this.navigationPanel.BackColor = System.Drawing.Color.White;
			this.navigationPanel.Controls.Add(this.tasksButton);
			this.navigationPanel.Controls.Add(this.locationsButton);
			this.navigationPanel.Controls.Add(this.knowledgeItemsButton);
			this.navigationPanel.Controls.Add(this.referencesButton);
			this.navigationPanel.Controls.Add(this.typeLabel);
			this.navigationPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.navigationPanel.Location = new System.Drawing.Point(0, 55);
			this.navigationPanel.Name = "navigationPanel";
			this.navigationPanel.Padding = new System.Windows.Forms.Padding(10);
			this.navigationPanel.Size = new System.Drawing.Size(182, 506);
			this.navigationPanel.TabIndex = 12;
			// 
			// tasksButton
			// 
			appearance1.BorderColor = System.Drawing.Color.Transparent;
			appearance1.BorderColor2 = System.Drawing.Color.Transparent;
			appearance1.ForeColor = System.Drawing.Color.Black;
			appearance1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Workspace_Tasks;
			this.tasksButton.Appearance = appearance1;
			appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
			appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
			appearance2.ForeColor = System.Drawing.Color.White;
			this.tasksButton.CheckedAppearance = appearance2;
			this.tasksButton.Dock = System.Windows.Forms.DockStyle.Top;
			appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
			appearance3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
			appearance3.ForeColor = System.Drawing.Color.Black;
			this.tasksButton.HotTrackingAppearance = appearance3;
			this.tasksButton.Location = new System.Drawing.Point(10, 128);
			this.tasksButton.Name = "tasksButton";
			this.tasksButton.Size = new System.Drawing.Size(162, 23);
			this.tasksButton.Style = Infragistics.Win.EditCheckStyle.Button;
			this.tasksButton.TabIndex = 12;
			this.tasksButton.Tag = "3";
			this.tasksButton.Text = "Aufgaben";
			this.tasksButton.Click += new System.EventHandler(this.NavigationButtonClick);
			// 
			// locationsButton
			// 
			appearance4.BorderColor = System.Drawing.Color.Transparent;
			appearance4.BorderColor2 = System.Drawing.Color.Transparent;
			appearance4.ForeColor = System.Drawing.Color.Black;
			appearance4.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Location;
			this.locationsButton.Appearance = appearance4;
			appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
			appearance5.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
			appearance5.ForeColor = System.Drawing.Color.White;
			this.locationsButton.CheckedAppearance = appearance5;
			this.locationsButton.Dock = System.Windows.Forms.DockStyle.Top;
			appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
			appearance6.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
			appearance6.ForeColor = System.Drawing.Color.Black;
			this.locationsButton.HotTrackingAppearance = appearance6;
			this.locationsButton.Location = new System.Drawing.Point(10, 105);
			this.locationsButton.Name = "locationsButton";
			this.locationsButton.Size = new System.Drawing.Size(162, 23);
			this.locationsButton.Style = Infragistics.Win.EditCheckStyle.Button;
			this.locationsButton.TabIndex = 11;
			this.locationsButton.Tag = "2";
			this.locationsButton.Text = "Standorte";
			this.locationsButton.Click += new System.EventHandler(this.NavigationButtonClick);
			// 
			// knowledgeItemsButton
			// 
			appearance7.BorderColor = System.Drawing.Color.Transparent;
			appearance7.BorderColor2 = System.Drawing.Color.Transparent;
			appearance7.ForeColor = System.Drawing.Color.Black;
			appearance7.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Workspace_Knowledge;
			this.knowledgeItemsButton.Appearance = appearance7;
			appearance8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
			appearance8.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
			appearance8.ForeColor = System.Drawing.Color.White;
			this.knowledgeItemsButton.CheckedAppearance = appearance8;
			this.knowledgeItemsButton.Dock = System.Windows.Forms.DockStyle.Top;
			appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
			appearance9.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
			appearance9.ForeColor = System.Drawing.Color.Black;
			this.knowledgeItemsButton.HotTrackingAppearance = appearance9;
			this.knowledgeItemsButton.Location = new System.Drawing.Point(10, 82);
			this.knowledgeItemsButton.Name = "knowledgeItemsButton";
			this.knowledgeItemsButton.Size = new System.Drawing.Size(162, 23);
			this.knowledgeItemsButton.Style = Infragistics.Win.EditCheckStyle.Button;
			this.knowledgeItemsButton.TabIndex = 10;
			this.knowledgeItemsButton.Tag = "1";
			this.knowledgeItemsButton.Text = "Wissenselemente";
			this.knowledgeItemsButton.Click += new System.EventHandler(this.NavigationButtonClick);
			// 
			// referencesButton
			// 
			appearance10.BorderColor = System.Drawing.Color.Transparent;
			appearance10.BorderColor2 = System.Drawing.Color.Transparent;
			appearance10.ForeColor = System.Drawing.Color.Black;
			appearance10.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.References;
			appearance10.TextHAlignAsString = "Left";
			this.referencesButton.Appearance = appearance10;
			this.referencesButton.Checked = true;
			appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
			appearance11.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(159)))));
			appearance11.ForeColor = System.Drawing.Color.White;
			this.referencesButton.CheckedAppearance = appearance11;
			this.referencesButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this.referencesButton.Dock = System.Windows.Forms.DockStyle.Top;
			appearance12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
			appearance12.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
			appearance12.ForeColor = System.Drawing.Color.Black;
			this.referencesButton.HotTrackingAppearance = appearance12;
			this.referencesButton.Location = new System.Drawing.Point(10, 59);
			this.referencesButton.Name = "referencesButton";
			this.referencesButton.Size = new System.Drawing.Size(162, 23);
			this.referencesButton.Style = Infragistics.Win.EditCheckStyle.Button;
			this.referencesButton.TabIndex = 9;
			this.referencesButton.Text = "Titel";
			this.referencesButton.Click += new System.EventHandler(this.NavigationButtonClick);
			// 
			// typeLabel
			// 
			this.typeLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.typeLabel.Location = new System.Drawing.Point(10, 10);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 30);
			this.typeLabel.Size = new System.Drawing.Size(30, 49);
			this.typeLabel.Style = ZenlaNia.Controls.LabelStyle.InstructionText;
			this.typeLabel.TabIndex = 13;
			this.typeLabel.Text = "Typ";
			// 
			// mainAreaPanel
			// 
			this.mainAreaPanel.Controls.Add(this.dataPanel);
			this.mainAreaPanel.Controls.Add(this.linePanel);
			this.mainAreaPanel.Controls.Add(this.buttonPanel);
			this.mainAreaPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainAreaPanel.Location = new System.Drawing.Point(182, 55);
			this.mainAreaPanel.Name = "mainAreaPanel";
			this.mainAreaPanel.Padding = new System.Windows.Forms.Padding(10, 10, 10, 20);
			this.mainAreaPanel.Size = new System.Drawing.Size(802, 506);
			this.mainAreaPanel.TabIndex = 13;
			// 
			// dataPanel
			// 
			this.dataPanel.Controls.Add(this.recycleBinItemsGrid);
			this.dataPanel.Controls.Add(this.dataTitleLabel);
			this.dataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataPanel.Location = new System.Drawing.Point(11, 10);
			this.dataPanel.Name = "dataPanel";
			this.dataPanel.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.dataPanel.Size = new System.Drawing.Size(781, 426);
			this.dataPanel.TabIndex = 2;
			// 
			// recycleBinItemsGrid
			// 
			this.recycleBinItemsGrid.AllowCellActivation = true;
			this.recycleBinItemsGrid.DataSource = this.recycleBinDisplayCollectionBindingSource;
			appearance13.BackColor = System.Drawing.Color.White;
			this.recycleBinItemsGrid.DisplayLayout.Appearance = appearance13;
			this.recycleBinItemsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn2.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn2.Header.Caption = "Gelöscht von";
			ultraGridColumn2.Header.VisiblePosition = 3;
			ultraGridColumn2.Width = 185;
			ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn3.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn3.Header.Caption = "Gelöscht am";
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn3.Width = 155;
			ultraGridColumn4.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
			ultraGridColumn4.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.PlainText;
			ultraGridColumn4.Header.Caption = "";
			ultraGridColumn4.Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Always;
			ultraGridColumn4.Header.VisiblePosition = 0;
			ultraGridColumn4.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
			ultraGridColumn4.Width = 23;
			ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn1.Header.Caption = "Beschreibung";
			ultraGridColumn1.Header.VisiblePosition = 1;
			ultraGridColumn1.Width = 389;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn1});
			ultraGridBand1.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
			ultraGridBand1.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop;
			ultraGridBand1.Override.RowSpacingAfter = 3;
			ultraGridBand1.Override.RowSpacingBefore = 3;
			this.recycleBinItemsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.recycleBinItemsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.recycleBinItemsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance14.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance14.BorderColor = System.Drawing.SystemColors.Window;
			this.recycleBinItemsGrid.DisplayLayout.GroupByBox.Appearance = appearance14;
			appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
			this.recycleBinItemsGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance15;
			this.recycleBinItemsGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance16.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance16.BackColor2 = System.Drawing.SystemColors.Control;
			appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
			this.recycleBinItemsGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance16;
			this.recycleBinItemsGrid.DisplayLayout.InterBandSpacing = 0;
			this.recycleBinItemsGrid.DisplayLayout.MaxBandDepth = 2;
			this.recycleBinItemsGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.recycleBinItemsGrid.DisplayLayout.MaxRowScrollRegions = 3;
			this.recycleBinItemsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.recycleBinItemsGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
			this.recycleBinItemsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.recycleBinItemsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.recycleBinItemsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
			this.recycleBinItemsGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.recycleBinItemsGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
			this.recycleBinItemsGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			this.recycleBinItemsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
			this.recycleBinItemsGrid.DisplayLayout.Override.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FullEditorDisplay;
			this.recycleBinItemsGrid.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.None;
			this.recycleBinItemsGrid.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnDisplay;
			appearance17.TextHAlignAsString = "Left";
			this.recycleBinItemsGrid.DisplayLayout.Override.HeaderAppearance = appearance17;
			this.recycleBinItemsGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.recycleBinItemsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			appearance18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
			this.recycleBinItemsGrid.DisplayLayout.Override.RowAlternateAppearance = appearance18;
			this.recycleBinItemsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.recycleBinItemsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
			this.recycleBinItemsGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			scrollBarLook1.ShowMinMaxButtons = Infragistics.Win.DefaultableBoolean.True;
			this.recycleBinItemsGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
			this.recycleBinItemsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.recycleBinItemsGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.recycleBinItemsGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.recycleBinItemsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.recycleBinItemsGrid.EnableTypeAhead = false;
			this.recycleBinItemsGrid.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.recycleBinItemsGrid.Location = new System.Drawing.Point(10, 49);
			this.recycleBinItemsGrid.Name = "recycleBinItemsGrid";
			this.recycleBinItemsGrid.Size = new System.Drawing.Size(771, 377);
			this.recycleBinItemsGrid.TabIndex = 5;
			this.recycleBinItemsGrid.Text = "ultraGrid1";
			this.recycleBinItemsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.InitializeLayout);
			this.recycleBinItemsGrid.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.GridClickCell);
			this.recycleBinItemsGrid.AfterHeaderCheckStateChanged += new Infragistics.Win.UltraWinGrid.AfterHeaderCheckStateChangedEventHandler(this.GridAfterHeaderCheckStateChanged);
			this.recycleBinItemsGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridKeyDown);
			this.recycleBinItemsGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GridKeyUp);
			// 
			// recycleBinDisplayCollectionBindingSource
			// 
			this.recycleBinDisplayCollectionBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.RecycleBinDisplayCollection);
			// 
			// dataTitleLabel
			// 
			this.dataTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.dataTitleLabel.Location = new System.Drawing.Point(10, 0);
			this.dataTitleLabel.Name = "dataTitleLabel";
			this.dataTitleLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 30);
			this.dataTitleLabel.Size = new System.Drawing.Size(154, 49);
			this.dataTitleLabel.Style = ZenlaNia.Controls.LabelStyle.InstructionText;
			this.dataTitleLabel.TabIndex = 0;
			this.dataTitleLabel.Text = "Elemente im Papierkorb";
			// 
			// linePanel
			// 
			this.linePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.linePanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.linePanel.Location = new System.Drawing.Point(10, 10);
			this.linePanel.Name = "linePanel";
			this.linePanel.Size = new System.Drawing.Size(1, 426);
			this.linePanel.TabIndex = 1;
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.restoreButton);
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(10, 436);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(782, 50);
			this.buttonPanel.TabIndex = 0;
			// 
			// restoreButton
			// 
			this.restoreButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.restoreButton.Location = new System.Drawing.Point(572, 27);
			this.restoreButton.Name = "restoreButton";
			this.restoreButton.Size = new System.Drawing.Size(116, 23);
			this.restoreButton.TabIndex = 1;
			this.restoreButton.Text = "Wiederherstellen";
			this.restoreButton.Click += new System.EventHandler(this.RestoreButtonClick);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.Location = new System.Drawing.Point(694, 27);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 23);
			this.cancelButton.TabIndex = 0;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
			// 
			// recycleBinTBM
			// 
			this.recycleBinTBM.DesignerFlags = 1;
			this.recycleBinTBM.DockWithinContainer = this;
			this.recycleBinTBM.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool9,
            buttonTool10});
			ultraToolbar1.Text = "recycleBinToolbar";
			this.recycleBinTBM.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
			appearance19.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Refresh;
			buttonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
			buttonTool1.SharedPropsInternal.Caption = "refreshButton";
			buttonTool1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			appearance20.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
			buttonTool12.SharedPropsInternal.Caption = "deleteRecycleBinItems";
			this.recycleBinTBM.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool12});
			// 
			// _RecycleBinDialog_Toolbars_Dock_Area_Left
			// 
			this._RecycleBinDialog_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._RecycleBinDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._RecycleBinDialog_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._RecycleBinDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._RecycleBinDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._RecycleBinDialog_Toolbars_Dock_Area_Left.Name = "_RecycleBinDialog_Toolbars_Dock_Area_Left";
			this._RecycleBinDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 534);
			this._RecycleBinDialog_Toolbars_Dock_Area_Left.ToolbarsManager = this.recycleBinTBM;
			// 
			// _RecycleBinDialog_Toolbars_Dock_Area_Right
			// 
			this._RecycleBinDialog_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._RecycleBinDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._RecycleBinDialog_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._RecycleBinDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._RecycleBinDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(984, 27);
			this._RecycleBinDialog_Toolbars_Dock_Area_Right.Name = "_RecycleBinDialog_Toolbars_Dock_Area_Right";
			this._RecycleBinDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 534);
			this._RecycleBinDialog_Toolbars_Dock_Area_Right.ToolbarsManager = this.recycleBinTBM;
			// 
			// _RecycleBinDialog_Toolbars_Dock_Area_Top
			// 
			this._RecycleBinDialog_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._RecycleBinDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._RecycleBinDialog_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._RecycleBinDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._RecycleBinDialog_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._RecycleBinDialog_Toolbars_Dock_Area_Top.Name = "_RecycleBinDialog_Toolbars_Dock_Area_Top";
			this._RecycleBinDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(984, 27);
			this._RecycleBinDialog_Toolbars_Dock_Area_Top.ToolbarsManager = this.recycleBinTBM;
			// 
			// _RecycleBinDialog_Toolbars_Dock_Area_Bottom
			// 
			this._RecycleBinDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._RecycleBinDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._RecycleBinDialog_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._RecycleBinDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._RecycleBinDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 561);
			this._RecycleBinDialog_Toolbars_Dock_Area_Bottom.Name = "_RecycleBinDialog_Toolbars_Dock_Area_Bottom";
			this._RecycleBinDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(984, 0);
			this._RecycleBinDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.recycleBinTBM;
			// 
			// recycleBinDurationWarningPanel
			// 
			this.recycleBinDurationWarningPanel.BackColor = System.Drawing.Color.Ivory;
			this.recycleBinDurationWarningPanel.Controls.Add(this.recycleBinDurationWarningLabel);
			this.recycleBinDurationWarningPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.recycleBinDurationWarningPanel.Location = new System.Drawing.Point(0, 27);
			this.recycleBinDurationWarningPanel.Name = "recycleBinDurationWarningPanel";
			this.recycleBinDurationWarningPanel.Size = new System.Drawing.Size(984, 28);
			this.recycleBinDurationWarningPanel.TabIndex = 3;
			// 
			// recycleBinDurationWarningLabel
			// 
			appearance21.TextVAlignAsString = "Middle";
			this.recycleBinDurationWarningLabel.Appearance = appearance21;
			this.recycleBinDurationWarningLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.recycleBinDurationWarningLabel.Location = new System.Drawing.Point(0, 0);
			this.recycleBinDurationWarningLabel.Name = "recycleBinDurationWarningLabel";
			this.recycleBinDurationWarningLabel.Padding = new System.Drawing.Size(10, 0);
			this.recycleBinDurationWarningLabel.Size = new System.Drawing.Size(984, 28);
			this.recycleBinDurationWarningLabel.TabIndex = 0;
			this.recycleBinDurationWarningLabel.Text = "Es kann bis zu 1 Minute dauern, bis die Daten im Papierkorb zur Verfügung stehen.";
			// 
			// RecycleBinDialog
			// 
			this.ClientSize = new System.Drawing.Size(984, 561);
			this.Controls.Add(this.mainAreaPanel);
			this.Controls.Add(this.navigationPanel);
			this.Controls.Add(this.recycleBinDurationWarningPanel);
			this.Controls.Add(this._RecycleBinDialog_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._RecycleBinDialog_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._RecycleBinDialog_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._RecycleBinDialog_Toolbars_Dock_Area_Top);
			this.MinimumSize = new System.Drawing.Size(1000, 600);
			this.Name = "RecycleBinDialog";
			this.Tag = "0";
			this.navigationPanel.ResumeLayout(false);
			this.navigationPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tasksButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.locationsButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.knowledgeItemsButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.referencesButton)).EndInit();
			this.mainAreaPanel.ResumeLayout(false);
			this.dataPanel.ResumeLayout(false);
			this.dataPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.recycleBinItemsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.recycleBinDisplayCollectionBindingSource)).EndInit();
			this.buttonPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.recycleBinTBM)).EndInit();
			this.recycleBinDurationWarningPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		private Panel navigationPanel;
		private ZenlaNia.Controls.NavigationButton tasksButton;
		private ZenlaNia.Controls.NavigationButton locationsButton;
		private ZenlaNia.Controls.NavigationButton knowledgeItemsButton;
		private ZenlaNia.Controls.NavigationButton referencesButton;
		private ZenlaNia.Controls.Label typeLabel;
		private Panel mainAreaPanel;
		private Panel linePanel;
		private Panel buttonPanel;
		private Panel dataPanel;
		private ZenlaNia.Controls.Label dataTitleLabel;
		private ZenlaNia.Controls.Button restoreButton;
		private ZenlaNia.Controls.Button cancelButton;
		private ToolbarsManager recycleBinTBM;
		private UltraToolbarsDockArea _RecycleBinDialog_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _RecycleBinDialog_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _RecycleBinDialog_Toolbars_Dock_Area_Bottom;
		private UltraToolbarsDockArea _RecycleBinDialog_Toolbars_Dock_Area_Top;
		private ZenlaNia.Controls.UltraGrid recycleBinItemsGrid;
		private BindingSource recycleBinDisplayCollectionBindingSource;
		private Panel recycleBinDurationWarningPanel;
		private UltraLabel recycleBinDurationWarningLabel;
	}
}
