using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class GroupForm : ProjectShellForm, ICitaviEntityDataForm
	{
		#region Fields & Constants
		private bool            _dirty;
		private bool            _isNew;
		private bool            _showAsDialog;
		private Group           _originalGroup;
		private Group           _workingGroup;
		private bool			_eventsSuspended;
		private Group            _addedGroup;
		private ZenlaNia.Controls.Button          cancelledButton;
		private ZenlaNia.Controls.Button			okButton;
		private Panel			paddingPanel;
		private ZenlaNia.Controls.Label			notesLabel;
		private CitaviHelpBox helpBox;
		private TextEditor		        notesEditor;
		private Panel			redrawPanel;
		private ZenlaNia.Controls.Label			nameLabel;
		private Panel			redrawPanel_Fill_Panel;
		private ToolbarsManager   toolbarsManager;
		private System.ComponentModel.IContainer components;
		private TextEditor		nameEditor;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _GroupForm_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _GroupForm_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _GroupForm_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _GroupForm_Toolbars_Dock_Area_Bottom;
		private Panel contentPanel;
		private ZenlaNia.Controls.Label titleLabel;
        private UltraGrid mainGrid;
        private System.Windows.Forms.BindingSource mainGridBindingSource;
        private ZenlaNia.Controls.CheckBox displayTypeKnowledgeOrganizerCheckBox;
        private ZenlaNia.Controls.CheckBox displayTypeReferenceEditorCheckBox;
        private ZenlaNia.Controls.Label displayTypeLabel;
        private MenuButton3 createdModifedInfoMenuButton;
        #endregion

        #region Events
        #region OnClosing
        protected override void OnClosing(CancelEventArgs e)
		{
            bool isWriteable = this.Project.DesktopProjectConfiguration
                .Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			if (isWriteable &&
				_dirty &&
				!RequiredFieldsEmpty &&
				!FormBase.SystemShutdown)
			{
				switch (MessageBox.Show(this, Resources.Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
				{
					case DialogResult.Yes:
						if (!Save())
						{
							e.Cancel = true;
							if (ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
						}
						break;

					case DialogResult.No:
						break;

					case DialogResult.Cancel:
						e.Cancel = true;
						if (ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
						break;
				}

				base.OnClosing(e);
			}
		}
		#endregion OnClosing

		#region OnLoad
		protected override void OnLoad(EventArgs e)
		{
			ClonePool.Reset();
			_workingGroup = _originalGroup.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);

			if (_showAsDialog)
			{
				toolbarsManager.Visible = false;
				mainGrid.Visible = false;
			}

			// 跟踪表单是否显示新条目
			_isNew = !Project.Groups.Contains(_originalGroup);

			ObserveProjectGroups(true);
			ObserveWorkingGroup(true);
			Reset();

			base.OnLoad(e);
            
			foreach (var addOn in AddOns)
				addOn.OnHostingFormLoaded(this);
		}
		#endregion OnLoad

		#endregion

		#region Constructors
		private GroupForm(ProjectShell projectShell) : base(projectShell)
		{
			InitializeComponent();
		}

		public GroupForm(Group group, ProjectShell projectShell)
			: this(projectShell)
		{
			_originalGroup = group;
		}

		internal GroupForm(ProjectShellForm dialogOwner, bool showAsDialog)
			: this(dialogOwner.ProjectShell)
		{
			if (showAsDialog)
			{
				_showAsDialog = true;
				_originalGroup = new Group(Project);

				StartPosition = FormStartPosition.CenterParent;
			}
			else
			{
				//其他情况由于被禁止使用,所以抛出异常
                throw new NotSupportedException();
			}
		}
		#endregion Constructors

		#region Properties
		protected override AddOnHostingForm AddOnHostingForm
		{
			get { return AddOnHostingForm.GroupForm; }
		}

		internal Group AddedGroup
		{
			get { return _addedGroup; }
		}

		private int EditorLeft
		{
			get
			{
                return int.Parse(Properties.Resources.GroupFormTextEditorDefaultLeft);
			}
		}

        public Group OriginalGroup
		{
			get { return _originalGroup; }
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RequiredFieldsEmpty
		{
			get
			{
				if (null == nameEditor)
					return false;

				return nameEditor.Text == null || string.IsNullOrEmpty(nameEditor.Text.Trim());
			}
		}

        public Group WorkingGroup
		{
			get { return _workingGroup; }
		}
		#endregion Properties

		#region Methods

		#region Miscellaneous methods

		protected override void ChangeColorScheme(ZenlaNia.Drawing.ColorScheme colorScheme)
		{
			mainGrid.ChangeColorScheme(colorScheme);

			base.ChangeColorScheme(colorScheme);
		}

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ObserveProjectGroups(false);
				ObserveWorkingGroup(false);
			}

			base.Dispose(disposing);
		}
        #endregion Dispose

        public Control GetControlForProperty(GroupPropertyDescriptor property)
		{
			if (null == property)
				return null;

			switch (property.PropertyId)
			{
				case GroupPropertyId.Name:
					return nameEditor;

				case GroupPropertyId.Notes:
					return notesEditor;
			}

			return null;

		}
		#endregion Miscellaneous methods

		#region Localize
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this,
				cancelledButton, nameLabel, notesLabel, displayTypeLabel, displayTypeReferenceEditorCheckBox, displayTypeKnowledgeOrganizerCheckBox, okButton);

            titleLabel.Text = Resources.Entities.Group;

            //获取编辑权限
            bool isWriteable = this.Project.DesktopProjectConfiguration
                .Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            //只有编辑权限可用时才显示”取消“
            if (!isWriteable)
            {
                cancelledButton.Text = Resources.ControlTexts.CloseButton;
            }

			int left		= EditorLeft.ScaleX();
			int labelWidth	= (EditorLeft - 2).ScaleX();
			int editorWidth = contentPanel.ClientRectangle.Width - left;

			nameLabel.Width 	= labelWidth;
			nameEditor.Left 	= left;
			nameEditor.Width 	= editorWidth;

			notesLabel.Width 	= labelWidth;
			notesEditor.Left 	= left;
			notesEditor.Width 	= editorWidth;

			mainGrid.DisplayLayout.Bands["KnowledgeItems"].Header.Caption = Resources.Entities.Group_KnowledgeItems;
			mainGrid.DisplayLayout.Bands["References"].Header.Caption = Resources.Entities.Group_References;

			base.Localize();
		}

		protected override void LocalizeToolbars()
		{
			base.LocalizeToolbars();

			toolbarsManager.Toolbars["Standard"].Tools["Merge"].InstanceProps.Caption = Resources.Tools.Merge_ToolbarInstance;
		}
		#endregion Localize

		#region ObserveData methods
		private void ObserveProjectGroups(bool start)
		{
			if (null == Project || null == Project.Groups)
				return;

			if (start)
				Project.Groups.CollectionChanged += ProjectGroups_CollectionChanged;
			else
				Project.Groups.CollectionChanged -= ProjectGroups_CollectionChanged;
		}

		private void ObserveWorkingGroup(bool start)
		{
			if (null == _workingGroup)
				return;

			if (start)
				_workingGroup.PropertyChanged += workingGroup_PropertyChanged;
			else
				_workingGroup.PropertyChanged -= workingGroup_PropertyChanged;
		}
		#endregion ObserveData methods

        #region PerformCommand
        protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
		{
		    try
		    {
		        switch (key)
		        {
		            case "DeleteGroup":

		                if (!_originalGroup.References.Any() && !_originalGroup.KnowledgeItems.Any())
		                {
		                    if (MessageBox.Show(this, string.Format(Resources.Strings.DeleteGroup, _originalGroup.Name), ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK)
		                        return;
		                }
		                else
		                {
                            //如果不是,就显示Message
                            if (MessageBox.Show(this, string.Format(Resources.Strings.DeleteGroupInUse, _originalGroup.Name), ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK)
		                        return;
		                }

		                Project.Groups.Remove(_originalGroup);
		                break;

		            case "New":
		                ProjectShell.ShowGroupForm(null);
		                break;

		            case "Merge":
		                Group source = null;
		                Group target = null;

		                using (var dlg = new MergeItemsDialog(this))
		                {
		                    dlg.MergeGroups(_originalGroup, null);
		                    if (dlg.ShowDialog(this) == DialogResult.OK)
		                    {
		                        source = dlg.Source as Group;
		                        target = dlg.Target as Group;
		                    }
		                }

		                if (source != null && target != null)
		                {
		                    try
		                    {
		                        Cursor = Cursors.WaitCursor;
		                        target.Merge(source);
		                    }
		                    finally
		                    {
		                        Cursor = Cursors.Default;
		                    }
		                }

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
		#endregion PerformCommand

        //控件和数据初始化所调用的方法
		#region Reset
		private void Reset()
		{
            //获取编辑权限
		    bool isWriteable = this.Project.DesktopProjectConfiguration
                .Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            //画面设置为无法编辑
		    if (!isWriteable)
		    {
                toolbarsManager.Visible = false;

                displayTypeReferenceEditorCheckBox.Enabled = false;
                displayTypeKnowledgeOrganizerCheckBox.Enabled = false;
                nameEditor.ReadOnly = true;
                notesEditor.ReadOnly = true;
                okButton.Visible = false;

            }

			bool eventsSuspended = _eventsSuspended;

			try
			{
				_eventsSuspended = true;

				switch (_workingGroup.DisplayType)
				{
					case GroupDisplayType.KnowledgeOrganizer:
						displayTypeReferenceEditorCheckBox.Checked = false;
						displayTypeKnowledgeOrganizerCheckBox.Checked = true;
						break;

					case GroupDisplayType.ReferenceEditor:
						displayTypeReferenceEditorCheckBox.Checked = true;
						displayTypeKnowledgeOrganizerCheckBox.Checked = false;
						break;

					default:
						displayTypeReferenceEditorCheckBox.Checked = true;
						displayTypeKnowledgeOrganizerCheckBox.Checked = true;
						break;
				}
			}
			finally
			{
				_eventsSuspended = eventsSuspended;
			}

			nameEditor.Text = _workingGroup.Name;
			notesEditor.Text = _workingGroup.Notes;

			Infragistics.Win.ConditionValueAppearance iconsAppearanceCondition = new Infragistics.Win.ConditionValueAppearance();
			Infragistics.Win.Appearance appearance;

			appearance = new Infragistics.Win.Appearance();
			appearance.Image = Properties.Resources.QuotationText.ScaleBitmap();
			iconsAppearanceCondition.Add(new GroupListQuotationDirectIconCondition(), appearance);

			appearance = new Infragistics.Win.Appearance();
			appearance.Image = Properties.Resources.QuotationIndirect.ScaleBitmap();
			iconsAppearanceCondition.Add(new GroupListQuotationIndirectIconCondition(), appearance);

			appearance = new Infragistics.Win.Appearance();
			appearance.Image = Properties.Resources.QuotationSummary.ScaleBitmap();
			iconsAppearanceCondition.Add(new GroupListQuotationSummaryIconCondition(), appearance);

			appearance = new Infragistics.Win.Appearance();
			appearance.Image = Properties.Resources.QuotationComment.ScaleBitmap();
			iconsAppearanceCondition.Add(new GroupListQuotationCommentIconCondition(), appearance);

			appearance = new Infragistics.Win.Appearance();
			appearance.Image = Properties.Resources.QuotationFile.ScaleBitmap();
			iconsAppearanceCondition.Add(new GroupListQuotationFileIconCondition(), appearance);

			appearance = new Infragistics.Win.Appearance();
			appearance.Image = Properties.Resources.ThoughtTextOn.ScaleBitmap();
			iconsAppearanceCondition.Add(new GroupListThoughtTextIconCondition(), appearance);

			appearance = new Infragistics.Win.Appearance();
			appearance.Image = Properties.Resources.ThoughtFile.ScaleBitmap();
			iconsAppearanceCondition.Add(new GroupListThoughtFileIconCondition(), appearance);

			appearance = new Infragistics.Win.Appearance();
			appearance.Image = Properties.Resources.Subheading.ScaleBitmap();
			iconsAppearanceCondition.Add(new GroupListSubheadingIconCondition(), appearance);

			mainGrid.DisplayLayout.Bands["KnowledgeItems"].Columns["CoreStatement"].ValueBasedAppearance = iconsAppearanceCondition;

			GroupListDisplayCollection groupListDisplayItems = new GroupListDisplayCollection(mainGrid, new NotificationCollection<Group>(false, true, true, false) { _originalGroup });
			mainGridBindingSource.DataSource = groupListDisplayItems;

			mainGrid.Rows.ExpandAll(true);
			mainGrid.Rows[0].Cells["WorkingGroup"].Value = _workingGroup.FullName;

		}
		#endregion Reset

		#region Save

		public bool Save()
		{
            bool isWritable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (!isWritable)
				return true;

			if (_showAsDialog)
			{
				if (RequiredFieldsEmpty)
				{
					return false;
				}

				Group keyMatch = Project.Groups.FindKey(nameEditor.Text);

				if (keyMatch == null)
				{
					_addedGroup = new Group(Project, nameEditor.Text);
					_addedGroup.Notes = notesEditor.Text;
					_addedGroup.DisplayType = (displayTypeReferenceEditorCheckBox.Checked && !displayTypeKnowledgeOrganizerCheckBox.Checked) ? GroupDisplayType.ReferenceEditor :
											  ((displayTypeKnowledgeOrganizerCheckBox.Checked && !displayTypeReferenceEditorCheckBox.Checked) ? GroupDisplayType.KnowledgeOrganizer : GroupDisplayType.All);

					Project.Groups.Add(_addedGroup);

					return true;
				}
				else
				{
					MessageBox.Show(this, Resources.Strings.DuplicateGroupInfoCancel, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					return false;
				}
			}
			else
			{
				if (_dirty)
				{
					if (RequiredFieldsEmpty)
					{
						return false;
					}

					Group keyMatch;

					if (_isNew)
					{
						keyMatch = Project.Groups.FindKey(_workingGroup.FullName);

						if (keyMatch == null)
						{
							ClonePool.Reset();
							_originalGroup = _workingGroup.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
							Project.Groups.Add(_originalGroup);

							_isNew = false;
							_dirty = false;
							return true;
						}
						else
						{
							MessageBox.Show(this, Resources.Strings.DuplicateGroupInfoCancel, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return false;
						}
					}

					keyMatch = Project.Groups.FindKey(_workingGroup.Key);

					bool modifiedOriginal;

					if (keyMatch == null || keyMatch == _originalGroup)
					{
						_originalGroup.ReplaceContentByEditItem(_workingGroup, out modifiedOriginal);

						_dirty = false;
						return true;
					}
					else
					{
						int result = 0;

						using (var dlg = new CitaviMessageBox(this))
						{
							dlg.AddRadioButton(Resources.Strings.CorrectEntryOption, true);
							dlg.AddRadioButton(string.Format(Resources.Strings.MergeGroupOption, keyMatch.FullName));

							dlg.Description = string.Format(Resources.Strings.DuplicateGroupInfo, keyMatch.FullName);
							dlg.Icon = MessageBoxIcon.Asterisk;
							dlg.ShowDialog(this);
							Refresh();

							result = dlg.Result;
						}

						switch (result)
						{
							case 0:
								return false;

							case 1:
								ProjectShell.ShowGroupList(keyMatch);

								keyMatch.Merge(_originalGroup);

								return false;

							default:
								return false;
						}
					}
				}

				return true;
			}
		}
		#endregion Save

		#region UpdateGui
		protected override void UpdateGui()
		{
			try
			{
				okButton.Enabled = !RequiredFieldsEmpty;
                createdModifedInfoMenuButton.Enabled = OriginalGroup.IsBound;

                if (ActiveControl == notesEditor)
				{
					AcceptButton = null;
				}
				else
				{
					AcceptButton = okButton;
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

			base.UpdateGui();
		}

		private void UpdateDisplayType()
		{
			if (displayTypeReferenceEditorCheckBox.Checked)
			{
				_workingGroup.DisplayType = displayTypeKnowledgeOrganizerCheckBox.Checked ? GroupDisplayType.All : GroupDisplayType.ReferenceEditor;
			}
			else if (displayTypeKnowledgeOrganizerCheckBox.Checked)
			{
				_workingGroup.DisplayType = GroupDisplayType.KnowledgeOrganizer;
			}
			else
			{
				bool eventsSuspended = _eventsSuspended;

				try
				{
					_eventsSuspended = true;
					_workingGroup.DisplayType = GroupDisplayType.ReferenceEditor;
					displayTypeReferenceEditorCheckBox.Checked = true;
				}
				finally
				{
					_eventsSuspended = eventsSuspended;
				}
			}
		}

		protected override void UpdateToolbars()
		{
			toolbarsManager.Tools["DeleteGroup"].SharedProps.Enabled = !_isNew;
			toolbarsManager.Tools["Merge"].SharedProps.Enabled = !_isNew;

			base.UpdateToolbars();
		}
		#endregion UpdateGui

		#region User events
		private void cancelledButton_Click(object sender, EventArgs e)
		{
			_dirty = false;
			Close();
		}

        private void createdModifedInfoMenuButton_Click(object sender, EventArgs e)
        {
            ProjectShell.ShowCreatedByModifedByForm(this, OriginalGroup);
        }

        private void displayTypeReferenceEditorCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended) return;

			if (!_showAsDialog)
			{
				UpdateDisplayType();
			}
		}

		private void displayTypeKnowledgeOrganizerCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended) return;

			if (!_showAsDialog)
			{
				UpdateDisplayType();
			}
		}

		private void mainGrid_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
		{
			if (e.Row.Band.Key.Equals("KnowledgeItems", StringComparison.Ordinal))
			{
				try
				{
					Cursor = Cursors.WaitCursor;

					KnowledgeItem knowledgeItem = UltraGridUtility.GetSourceItem<KnowledgeItem, GroupListKnowledgeItemDisplayItem>(e.Row);
					if (knowledgeItem == null)
						return;

					ProjectShell.ShowKnowledgeItemFormForExistingItem(this, knowledgeItem);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
			else if (e.Row.Band.Key.Equals("References", StringComparison.Ordinal))
			{
				try
				{
					Cursor = Cursors.WaitCursor;

					Reference reference = UltraGridUtility.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>(e.Row);
					if (reference == null)
						return;

					ProjectShell.PrimaryMainForm.ActiveReference = reference;
					Program.ActivateForm(ProjectShell.PrimaryMainForm);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (Save()) Close();
		}

		private void ProjectGroups_CollectionChanged(object sender, CollectionChangedEventArgs<Group> e)
		{
			bool exitFlag = false;

			switch (e.ChangeType)
			{
				case CollectionChangeType.ItemsRemoved:
					{
						if (e.HasRecords && e.Records.Any(record => record.Item == _originalGroup))
						{
							exitFlag = true;
						}

						break;
					}

				default:
					break;
			}

			if (exitFlag)
			{
				_dirty = false;
				Close();
			}
		}

		private void nameEditor_Validating(object sender, CancelEventArgs e)
		{
			if (!_showAsDialog)
			{
				if (_workingGroup.Name != nameEditor.Text)
				{
					_workingGroup.Name = nameEditor.Text;
				}
			}
		}

		private void notesEditor_Validating(object sender, CancelEventArgs e)
		{
			if (!_showAsDialog)
			{
				if (_workingGroup.Notes != notesEditor.Text)
				{
					_workingGroup.Notes = notesEditor.Text;
				}
			}
		}

		private void workingGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Group group = sender as Group;
			if (null == group)
				return;

			var args = e as CitaviPropertyChangedEventArgs;
			var propertyDescriptor = args?.PropertyDescriptor as GroupPropertyDescriptor;

			_dirty = true;
			LocalizeFormText();

			if (args?.IsReset ?? false)
			{
				Reset();
			}
			else if (propertyDescriptor == GroupPropertyDescriptor.DisplayType)
			{
				if (_eventsSuspended) return;

				bool eventsSuspended = _eventsSuspended;

				try
				{
					_eventsSuspended = true;

					switch (_workingGroup.DisplayType)
					{
						case GroupDisplayType.KnowledgeOrganizer:
							displayTypeReferenceEditorCheckBox.Checked = false;
							displayTypeKnowledgeOrganizerCheckBox.Checked = true;
							break;

						case GroupDisplayType.ReferenceEditor:
							displayTypeReferenceEditorCheckBox.Checked = true;
							displayTypeKnowledgeOrganizerCheckBox.Checked = false;
							break;

						default:
							displayTypeReferenceEditorCheckBox.Checked = true;
							displayTypeKnowledgeOrganizerCheckBox.Checked = true;
							break;
					}
				}
				finally
				{
					_eventsSuspended = eventsSuspended;
				}
			}
			else if (propertyDescriptor == GroupPropertyDescriptor.Name)
			{
				mainGrid.Rows[0].Cells["WorkingGroup"].Value = _workingGroup.FullName;

				if (!nameEditor.Text.Equals(_workingGroup.Name, StringComparison.Ordinal))
				{
					nameEditor.Text = _workingGroup.Name;
				}
			}
			else if (propertyDescriptor == GroupPropertyDescriptor.Notes)
			{
				if (!notesEditor.Text.Equals(_workingGroup.Notes, StringComparison.CurrentCulture))
				{
					notesEditor.Text = _workingGroup.Notes;
				}
			}
		}

		public GroupFormCommandbar GetCommandbar(GroupFormCommandbarId id)
		{
			switch (id)
			{
				case GroupFormCommandbarId.Standard:
					return new GroupFormCommandbar(toolbarsManager.Toolbars["Standard"]);
			}

			return null;
		}

		#endregion User events

		#endregion Methods

		#region Embedded Types

		#region ICitaviEntityDataForm Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public ToolbarsManager MainToolbarsManager
		{
			get
			{
				return toolbarsManager;
			}
		}

		ICitaviEntity ICitaviEntityDataForm.OriginalEntity
		{
			get { return _originalGroup; }
		}

		ICitaviEntity ICitaviEntityDataForm.WorkingEntity
		{
			get { return _workingGroup; }
		}

		ICitaviPropertyDescriptor ICitaviEntityDataForm.Property
		{
			get { return null; }
		}

		#endregion
		#endregion Embedded Types

        /// <summary>
        /// designer生成的内容
        /// </summary>
        #region InitializeComponent
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("GroupListDisplayItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AdditionalInformation");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KnowledgeItems");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("References");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WorkingGroup", 0);
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("AdditionalInformation", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("KnowledgeItems", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CoreStatement");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("References", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Language");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteGroup");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteGroup");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.createdModifedInfoMenuButton = new ZenlaNia.Controls.MenuButton3();
			this.displayTypeKnowledgeOrganizerCheckBox = new ZenlaNia.Controls.CheckBox();
			this.displayTypeReferenceEditorCheckBox = new ZenlaNia.Controls.CheckBox();
			this.mainGrid = new ZenlaNia.Controls.UltraGrid();
			this.mainGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.nameLabel = new ZenlaNia.Controls.Label();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.notesEditor = new ZenlaNia.Controls.TextEditor();
			this.displayTypeLabel = new ZenlaNia.Controls.Label();
			this.notesLabel = new ZenlaNia.Controls.Label();
			this.nameEditor = new ZenlaNia.Controls.TextEditor();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.redrawPanel_Fill_Panel = new System.Windows.Forms.Panel();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._GroupForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._GroupForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._GroupForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._GroupForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.paddingPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).BeginInit();
			this.redrawPanel.SuspendLayout();
			this.redrawPanel_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			base.SuspendLayout();
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(482, 454);
			this.paddingPanel.TabIndex = 0;
			// 
			// contentPanel
			// 
			this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.contentPanel.Controls.Add(this.createdModifedInfoMenuButton);
			this.contentPanel.Controls.Add(this.displayTypeKnowledgeOrganizerCheckBox);
			this.contentPanel.Controls.Add(this.displayTypeReferenceEditorCheckBox);
			this.contentPanel.Controls.Add(this.mainGrid);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Controls.Add(this.nameLabel);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.notesEditor);
			this.contentPanel.Controls.Add(this.displayTypeLabel);
			this.contentPanel.Controls.Add(this.notesLabel);
			this.contentPanel.Controls.Add(this.nameEditor);
			this.contentPanel.Location = new System.Drawing.Point(22, 23);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(437, 416);
			this.contentPanel.TabIndex = 0;
			// 
			// createdModifedInfoMenuButton
			// 
			this.createdModifedInfoMenuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.createdModifedInfoMenuButton.FlatAppearance.BorderSize = 0;
			this.createdModifedInfoMenuButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CreatedModifiedInfo;
			this.createdModifedInfoMenuButton.Location = new System.Drawing.Point(0, 392);
			this.createdModifedInfoMenuButton.Name = "createdModifedInfoMenuButton";
			this.createdModifedInfoMenuButton.Padding = new System.Windows.Forms.Padding(0, 0, 2, 1);
			this.createdModifedInfoMenuButton.Size = new System.Drawing.Size(24, 24);
			this.createdModifedInfoMenuButton.TabIndex = 8;
			this.createdModifedInfoMenuButton.UseVisualStyleBackColor = true;
			this.createdModifedInfoMenuButton.Click += new System.EventHandler(this.createdModifedInfoMenuButton_Click);
			// 
			// displayTypeKnowledgeOrganizerCheckBox
			// 
			this.displayTypeKnowledgeOrganizerCheckBox.AutoSize = true;
			this.displayTypeKnowledgeOrganizerCheckBox.Location = new System.Drawing.Point(110, 181);
			this.displayTypeKnowledgeOrganizerCheckBox.Name = "displayTypeKnowledgeOrganizerCheckBox";
			this.displayTypeKnowledgeOrganizerCheckBox.Size = new System.Drawing.Size(167, 19);
			this.displayTypeKnowledgeOrganizerCheckBox.TabIndex = 8;
			this.displayTypeKnowledgeOrganizerCheckBox.Text = "in der Wissensorganisation";
			this.displayTypeKnowledgeOrganizerCheckBox.UseVisualStyleBackColor = true;
			this.displayTypeKnowledgeOrganizerCheckBox.CheckedChanged += new System.EventHandler(this.displayTypeKnowledgeOrganizerCheckBox_CheckedChanged);
			// 
			// displayTypeReferenceEditorCheckBox
			// 
			this.displayTypeReferenceEditorCheckBox.AutoSize = true;
			this.displayTypeReferenceEditorCheckBox.Location = new System.Drawing.Point(110, 161);
			this.displayTypeReferenceEditorCheckBox.Margin = new System.Windows.Forms.Padding(0, 5, 0, 1);
			this.displayTypeReferenceEditorCheckBox.Name = "displayTypeReferenceEditorCheckBox";
			this.displayTypeReferenceEditorCheckBox.Size = new System.Drawing.Size(162, 19);
			this.displayTypeReferenceEditorCheckBox.TabIndex = 8;
			this.displayTypeReferenceEditorCheckBox.Text = "in der Literaturverwaltung";
			this.displayTypeReferenceEditorCheckBox.UseVisualStyleBackColor = true;
			this.displayTypeReferenceEditorCheckBox.CheckedChanged += new System.EventHandler(this.displayTypeReferenceEditorCheckBox_CheckedChanged);
			// 
			// mainGrid
			// 
			this.mainGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mainGrid.DataSource = this.mainGridBindingSource;
			appearance1.BackColor = System.Drawing.Color.White;
			this.mainGrid.DisplayLayout.Appearance = appearance1;
			this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridColumn1.Header.VisiblePosition = 2;
			ultraGridColumn2.Header.VisiblePosition = 3;
			ultraGridColumn3.Header.VisiblePosition = 0;
			ultraGridColumn3.Hidden = true;
			ultraGridColumn4.Header.VisiblePosition = 4;
			ultraGridColumn5.Header.VisiblePosition = 1;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5});
			ultraGridBand1.Indentation = 0;
			appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GroupAdd;
			ultraGridBand1.Override.RowAppearance = appearance2;
			appearance3.BackColor = System.Drawing.Color.White;
			ultraGridBand1.Override.SelectedRowAppearance = appearance3;
			ultraGridBand2.ColHeadersVisible = false;
			ultraGridColumn6.Header.VisiblePosition = 0;
			ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn6});
			ultraGridBand2.Hidden = true;
			ultraGridBand2.Indentation = 22;
			ultraGridBand3.ColHeadersVisible = false;
			ultraGridColumn7.Header.VisiblePosition = 0;
			ultraGridColumn7.RowLayoutColumnInfo.CellInsets.Left = 22;
			ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn7});
			appearance4.BackColor = System.Drawing.Color.White;
			appearance4.FontData.ItalicAsString = "True";
			ultraGridBand3.Header.Appearance = appearance4;
			ultraGridBand3.Header.Enabled = false;
			ultraGridBand3.HeaderVisible = true;
			ultraGridBand3.Indentation = 22;
			ultraGridBand3.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
			ultraGridBand3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
			ultraGridBand4.ColHeadersVisible = false;
			ultraGridColumn8.Header.VisiblePosition = 0;
			ultraGridColumn8.RowLayoutColumnInfo.CellInsets.Left = 22;
			ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn8});
			appearance5.BackColor = System.Drawing.Color.White;
			appearance5.FontData.ItalicAsString = "True";
			ultraGridBand4.Header.Appearance = appearance5;
			ultraGridBand4.Header.Enabled = false;
			ultraGridBand4.HeaderVisible = true;
			ultraGridBand4.Indentation = 22;
			appearance6.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.References;
			ultraGridBand4.Override.RowAppearance = appearance6;
			ultraGridBand4.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
			ultraGridBand4.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
			this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance7.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance7.BorderColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.GroupByBox.Appearance = appearance7;
			appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
			this.mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance8;
			this.mainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance9.BackColor2 = System.Drawing.SystemColors.Control;
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
			this.mainGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance9;
			this.mainGrid.DisplayLayout.InterBandSpacing = 0;
			this.mainGrid.DisplayLayout.MaxBandDepth = 2;
			this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.mainGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
			this.mainGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
			this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
			this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.mainGrid.DisplayLayout.Override.CellPadding = 0;
			this.mainGrid.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Always;
			appearance10.BackColor = System.Drawing.SystemColors.Control;
			appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance10.BorderColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.Override.GroupByRowAppearance = appearance10;
			appearance11.TextHAlignAsString = "Left";
			this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance11;
			this.mainGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance12.BackColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.Override.RowAppearance = appearance12;
			this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
			this.mainGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
			this.mainGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Dashed;
			this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.mainGrid.Location = new System.Drawing.Point(0, 221);
			this.mainGrid.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
			this.mainGrid.Name = "mainGrid";
			this.mainGrid.Size = new System.Drawing.Size(437, 157);
			this.mainGrid.TabIndex = 5;
			this.mainGrid.Text = "ultraGrid1";
			this.mainGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.mainGrid_DoubleClickRow);
			// 
			// mainGridBindingSource
			// 
			this.mainGridBindingSource.AllowNew = false;
			this.mainGridBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.GroupListDisplayCollection);
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(62, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Gruppe";
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = false;
			this.nameLabel.Location = new System.Drawing.Point(0, 43);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(108, 15);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "Name:";
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(351, 393);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(10, 0, 20, 10);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 7;
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(250, 393);
			this.okButton.Margin = new System.Windows.Forms.Padding(0, 10, 6, 10);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// notesEditor
			// 
			this.notesEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.notesEditor, ((ZenlaNia.Citavi.HelpContext)(145)));
			this.notesEditor.DetectLinks = true;
			this.notesEditor.Location = new System.Drawing.Point(110, 80);
			this.notesEditor.Margin = new System.Windows.Forms.Padding(0, 0, 20, 20);
			this.notesEditor.Multiline = true;
			this.notesEditor.Name = "notesEditor";
			this.notesEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.notesEditor.Size = new System.Drawing.Size(326, 41);
			this.notesEditor.TabIndex = 4;
			this.notesEditor.Validating += new System.ComponentModel.CancelEventHandler(this.notesEditor_Validating);
			// 
			// displayTypeLabel
			// 
			this.displayTypeLabel.Location = new System.Drawing.Point(107, 141);
			this.displayTypeLabel.Name = "displayTypeLabel";
			this.displayTypeLabel.Size = new System.Drawing.Size(59, 15);
			this.displayTypeLabel.TabIndex = 3;
			this.displayTypeLabel.Text = "Anzeigen:";
			// 
			// notesLabel
			// 
			this.notesLabel.AutoSize = false;
			this.notesLabel.Location = new System.Drawing.Point(0, 83);
			this.notesLabel.Name = "notesLabel";
			this.notesLabel.Size = new System.Drawing.Size(108, 15);
			this.notesLabel.TabIndex = 3;
			this.notesLabel.Text = "Notiz:";
			// 
			// nameEditor
			// 
			this.nameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.nameEditor, ((ZenlaNia.Citavi.HelpContext)(144)));
			this.nameEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.nameEditor.Location = new System.Drawing.Point(110, 40);
			this.nameEditor.Margin = new System.Windows.Forms.Padding(0, 10, 20, 0);
			this.nameEditor.Multiline = true;
			this.nameEditor.Name = "nameEditor";
			this.nameEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.nameEditor.Size = new System.Drawing.Size(326, 41);
			this.nameEditor.TabIndex = 2;
			this.nameEditor.Validating += new System.ComponentModel.CancelEventHandler(this.nameEditor_Validating);
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(482, 0);
			this.helpBox.Margin = new System.Windows.Forms.Padding(0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 454);
			this.helpBox.TabIndex = 0;
			this.helpBox.Text = "citaviHelpBox1";
			// 
			// redrawPanel
			// 
			this.redrawPanel.Controls.Add(this.redrawPanel_Fill_Panel);
			this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(0, 27);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(682, 454);
			this.redrawPanel.TabIndex = 0;
			// 
			// redrawPanel_Fill_Panel
			// 
			this.redrawPanel_Fill_Panel.Controls.Add(this.paddingPanel);
			this.redrawPanel_Fill_Panel.Controls.Add(this.helpBox);
			this.redrawPanel_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.redrawPanel_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel_Fill_Panel.Location = new System.Drawing.Point(0, 0);
			this.redrawPanel_Fill_Panel.Name = "redrawPanel_Fill_Panel";
			this.redrawPanel_Fill_Panel.Size = new System.Drawing.Size(682, 454);
			this.redrawPanel_Fill_Panel.TabIndex = 0;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
			optionSet1.AllowAllUp = false;
			this.toolbarsManager.OptionSets.Add(optionSet1);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			this.toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			buttonTool1.InstanceProps.IsFirstInGroup = true;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3});
			ultraToolbar1.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
			appearance14.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Add;
			buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
			buttonTool4.SharedPropsInternal.Caption = "New";
			buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			buttonTool4.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			appearance15.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Merge;
			buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
			buttonTool5.SharedPropsInternal.Caption = "Merge";
			buttonTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			appearance16.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
			buttonTool6.SharedPropsInternal.Caption = "DeleteGroup";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6});
			// 
			// _GroupForm_Toolbars_Dock_Area_Left
			// 
			this._GroupForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._GroupForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._GroupForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._GroupForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._GroupForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._GroupForm_Toolbars_Dock_Area_Left.Name = "_GroupForm_Toolbars_Dock_Area_Left";
			this._GroupForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 454);
			this._GroupForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// _GroupForm_Toolbars_Dock_Area_Right
			// 
			this._GroupForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._GroupForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._GroupForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._GroupForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._GroupForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(682, 27);
			this._GroupForm_Toolbars_Dock_Area_Right.Name = "_GroupForm_Toolbars_Dock_Area_Right";
			this._GroupForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 454);
			this._GroupForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _GroupForm_Toolbars_Dock_Area_Top
			// 
			this._GroupForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._GroupForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._GroupForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._GroupForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._GroupForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._GroupForm_Toolbars_Dock_Area_Top.Name = "_GroupForm_Toolbars_Dock_Area_Top";
			this._GroupForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(682, 27);
			this._GroupForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _GroupForm_Toolbars_Dock_Area_Bottom
			// 
			this._GroupForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._GroupForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._GroupForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._GroupForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._GroupForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 481);
			this._GroupForm_Toolbars_Dock_Area_Bottom.Name = "_GroupForm_Toolbars_Dock_Area_Bottom";
			this._GroupForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(682, 0);
			this._GroupForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// GroupForm
			// 
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(682, 481);
			this.Controls.Add(this.redrawPanel);
			this.Controls.Add(this._GroupForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._GroupForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._GroupForm_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._GroupForm_Toolbars_Dock_Area_Top);
			this.HasDynamicHelpContext = true;
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(648, 520);
			this.Name = "GroupForm";
			this.Text = "Gruppe";
			this.paddingPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).EndInit();
			this.redrawPanel.ResumeLayout(false);
			this.redrawPanel_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion
    }
}
