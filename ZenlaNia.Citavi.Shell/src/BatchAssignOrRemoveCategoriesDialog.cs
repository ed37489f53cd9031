/*
 * Applies a batch action to a set of references or knowledge items: it either assigns chosen
 * categories to all of them or removes chosen categories from all of them. The constructors store
 * the entities and the action. OnLoad calls Reset, which fills the grid for the chosen mode. The
 * OK button runs Save, which pauses refreshing in open main forms, changes the category lists
 * inside a progress dialog, and then undoes each pause in a finally block. A go-to editor hosted
 * in the toolbar jumps to a category row, and while it has focus Enter and Escape are detached
 * from OK and Cancel.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;
using TextEditor = ZenlaNia.Controls.TextEditor;
using UltraGrid = ZenlaNia.Controls.UltraGrid;
using OptionSet = Infragistics.Win.UltraWinToolbars.OptionSet;

namespace ZenlaNia.Citavi.Shell
{
   public class BatchAssignOrRemoveCategoriesDialog : ProjectShellForm
   {
      /// <summary>
      /// Set by one of the public constructors and enumerated again and again: Count in Localize,
      /// SelectMany in Reset, and the type checks and loops in Save. It is not materialized, so
      /// each of these passes enumerates the source sequence anew.
      /// </summary>
      private IEnumerable<ICategorizable> _categorizableEntities;
      /// <summary>
      /// Assigned only in assign mode by Reset, and stays null in remove mode.
      /// </summary>
      private CategoryDisplayCollection _displayCollection;
      /// <summary>
      /// Remove selects the remove behaviour everywhere; every other value is treated as assign.
      /// </summary>
      private BatchApplyAction _action;

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Panel paddingPanel;
      private CitaviHelpBox helpBox;
      private System.Windows.Forms.Panel contentPanel;
      private Label referencesOrKnowledgeItemsLabel;
      private Button cancelledButton;
      private Button okButton;
      private UltraGrid allCategoriesGrid;
      private ToolbarsManager toolbarsManager;
      private UltraToolbarsDockArea _contentPanel_Toolbars_Dock_Area_Left;
      private UltraToolbarsDockArea _contentPanel_Toolbars_Dock_Area_Right;
      private UltraToolbarsDockArea _contentPanel_Toolbars_Dock_Area_Top;
      private UltraToolbarsDockArea _contentPanel_Toolbars_Dock_Area_Bottom;
      private Label titleLabel;
      private TextEditor goToEditor;

      #region Overrides

      /// <summary>
      /// Reset binds the grid's data source before base.OnLoad runs.
      /// </summary>
      protected override void OnLoad(EventArgs e)
      {
         allCategoriesGrid.DisplayLayout.Appearance.BorderColor = KnownColors.DarkLineGray;
         Reset();
         base.OnLoad(e);
      }

      /// <summary>
      /// InitializeComponent runs first so the controls exist before any other member touches them.
      /// </summary>
      private BatchAssignOrRemoveCategoriesDialog(ProjectShellForm dialogOwner, BatchApplyAction action) : base(dialogOwner)
      {
         InitializeComponent();
         _action = action;
      }

      /// <summary>
      /// Both public constructors store their sequence as ICategorizable, so later code only tells
      /// references and knowledge items apart by runtime type checks in Save.
      /// </summary>
      public BatchAssignOrRemoveCategoriesDialog(ProjectShellForm dialogOwner, IEnumerable<Reference> references, BatchApplyAction action)
         : this(dialogOwner, action)
      {
         _categorizableEntities = references;
      }

      public BatchAssignOrRemoveCategoriesDialog(ProjectShellForm dialogOwner, IEnumerable<KnowledgeItem> knowledgeItems, BatchApplyAction action)
         : this(dialogOwner, action)
      {
         _categorizableEntities = knowledgeItems;
      }

      protected override void ChangeColorScheme(ColorScheme colorScheme)
      {
         allCategoriesGrid.ChangeColorScheme(colorScheme);
         base.ChangeColorScheme(colorScheme);
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null) { components.Dispose(); }
         base.Dispose(disposing);
      }

      /// <summary>
      /// The count placeholder is filled by enumerating _categorizableEntities. The title falls
      /// back to the assign text for any action other than Remove.
      /// </summary>
      public override void Localize()
      {
         LocalizationSupport.LocalizeControls(this, cancelledButton, okButton);
         referencesOrKnowledgeItemsLabel.Text = string.Format(ControlTexts.BatchAssignOrRemoveCategoriesDialog_referencesOrKnowledgeItemsLabel, _categorizableEntities.Count());
         titleLabel.Text = _action == BatchApplyAction.Remove ? ControlTexts.BatchAssignOrRemoveCategoriesDialog_Remove_titleLabel : ControlTexts.BatchAssignOrRemoveCategoriesDialog_Assign_titleLabel;
         goToEditor.DefaultText = Strings.GoTo;
         base.Localize();
      }

      /// <summary>
      /// A project name longer than 15 characters keeps its first 12 characters plus "...", so a
      /// 20-character name shows as 15 characters. Names of 15 characters or fewer are kept whole.
      /// </summary>
      public override void LocalizeFormText()
      {
         var productName = $"{ResourceHelper.GetEnumName(Project.ProjectType)} - {ProductName}";
         var shortenProjectName = $"{(Project.Name.Length > 15 ? Project.Name.Substring(0, 12) + "..." : Project.Name)} - ";
         this.Text = _action == BatchApplyAction.Remove ?
            $"{shortenProjectName}{FormTexts.BatchAssignOrRemoveCategoriesDialog_Remove} - {productName}"
            : $"{shortenProjectName}{FormTexts.BatchAssignOrRemoveCategoriesDialog_Assign} - {productName}";
      }

      /// <summary>
      /// Remove mode offers only categories the entities already carry, without duplicates:
      /// entities with {A,B} and {B,C} give rows A, B, C, sorted once. Assign mode offers every
      /// project category with auto-sorting. In that mode the grid rows are CategoryDisplayItem
      /// objects, which is why Save and the go-to handler unwrap them.
      /// </summary>
      private void Reset()
      {
         if (_action == BatchApplyAction.Remove)
         {
            var allCategorizableCategories = _categorizableEntities.SelectMany(item => item.Categories, (item, category) => category).Distinct();  
            var notificationCollection = new NotificationCollection<Category>(false, false, true, false, allCategorizableCategories);
            notificationCollection.Sort();
            
            allCategoriesGrid.DisplayLayout.Appearance.Image = Properties.Resources.Category;
            allCategoriesGrid.DataSource = new BindingCollection<Category>(notificationCollection);
            // Hiding the toolbars in remove mode also hides the go-to editor, since that editor is
            // hosted in a toolbar tool.
            toolbarsManager.Visible = false;
            helpBox.ShowHelp(HelpContext.BatchRemoveCategories);
         }
         else
         {
            var collection = new NotificationCollection<Category>(Project.AllCategories);
            collection.AutoSort = true;
            _displayCollection = new CategoryDisplayCollection(allCategoriesGrid, collection, false);

            allCategoriesGrid.DisplayLayout.Appearance.Image = null;
            allCategoriesGrid.DataSource = _displayCollection;
            helpBox.ShowHelp(HelpContext.BatchAssignCategories);
         }

      }

      /// <summary>
      /// Each tuple records the grid and preview state found before this call changes it, so the
      /// finally block undoes only what this call changed.
      /// </summary>
      private void Save(bool autoSave)
      {
         var mainFormTupleList = new List<Tuple<MainForm,
            bool,   // UltraGrid IsUpdating
            bool,   // UltraGrid EventsEnabled
            bool    // Preview EventsSuspended
         >>();

         var quotationSmartRepeaterList = new List<QuotationSmartRepeater>();

         try
         {
            // This runs only if at least one entity is a Reference, and only for main forms
            // showing the reference editor workspace.
            if (_categorizableEntities.Where(entity => entity is Reference).Any())
            {
               foreach (var mainForm in ProjectShell.MainForms)
               {
                  if(mainForm.ActiveWorkspace != MainFormWorkspace.ReferenceEditor)
                  {
                     continue;
                  }

                  mainFormTupleList.Add(Tuple.Create(
                     mainForm,
                     mainForm.ReferenceEditorNavigationGrid.IsUpdating,
                     mainForm.ReferenceEditorNavigationGrid.EventManager.AllEventsEnabled,
                     mainForm.PreviewControl.EventsSuspended));

                  // BeginUpdate is called only when the grid was not already updating; the
                  // matching EndUpdate in the finally block uses the same recorded flag.
                  if(!mainForm.ReferenceEditorNavigationGrid.IsUpdating)
                  {
                     mainForm.ReferenceEditorNavigationGrid.BeginUpdate();
                  }    

                  mainForm.ReferenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;
                  
                  if(!mainForm.PreviewControl.EventsSuspended)
                  {
                     mainForm.PreviewControl.EventsSuspended = true;
                  }

                  // Each SuspendRefresh here and below is paired with a ResumeRefresh in the
                  // finally block, so a form reached by both paths is suspended and resumed twice.
                  if(mainForm.ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations)
                  {
                     mainForm.quotationSmartRepeater.SuspendRefresh();
                  }
               }
            }

            if(_categorizableEntities.Where(entity => entity is KnowledgeItem).Any())
            {
               quotationSmartRepeaterList = ProjectShell.MainForms
                  .Where(mainForm => mainForm.ActiveWorkspace == MainFormWorkspace.ReferenceEditor 
                                  && mainForm.ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations)
                  .Select(mainForm => mainForm.quotationSmartRepeater)
                  .ToList();

               foreach(var smartRepeater in quotationSmartRepeaterList)
               {
                  smartRepeater.SuspendRefresh();
               }
            }

            // Save
            GenericProgressDialog.RunAction(this, () =>
            {
               if (_action == BatchApplyAction.Remove)
               {
                  // In remove mode the grid rows bind to Category objects directly.
                  var selectedCategories = allCategoriesGrid.Selected.Rows.GetSourceItems<Category>();
                  foreach (var categorizableEntity in _categorizableEntities)
                  {
                     categorizableEntity.Categories.RemoveRange(selectedCategories);
                  }
               }
               else
               {
                  // In assign mode the rows are CategoryDisplayItem objects, and the Category
                  // inside each one is extracted.
                  var selectedCategories = allCategoriesGrid.Selected.Rows.GetSourceItems<Category, CategoryDisplayItem>();
                  foreach (var categorizableEntity in _categorizableEntities)
                  {
                     categorizableEntity.Categories.AddRange(selectedCategories);
                  }
               }
            });
         }
         finally
         {
            // This restores the recorded event flag, and ends the update or unsuspends and
            // refreshes the preview only when the recorded value shows this call started it.
            foreach(var mainFormTuple in mainFormTupleList)
            {
               mainFormTuple.Item1.ReferenceEditorNavigationGrid.EventManager.AllEventsEnabled = mainFormTuple.Item3;
               
               if(!mainFormTuple.Item2)
               {
                  mainFormTuple.Item1.ReferenceEditorNavigationGrid.EndUpdate();
               }
               
               if(!mainFormTuple.Item4)
               {
                  mainFormTuple.Item1.PreviewControl.EventsSuspended = false;
               }
               
               if(!mainFormTuple.Item4)
               {
                  mainFormTuple.Item1.RefreshPreview(false, true);
               }

               // The tab page is checked again at restore time rather than read from the tuple.
               if(mainFormTuple.Item1.ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations)
               {
                  mainFormTuple.Item1.quotationSmartRepeater.ResumeRefresh();
               }
            }

            if(quotationSmartRepeaterList != null)
            {
               foreach(var smartRepeater in quotationSmartRepeaterList)
               {
                  smartRepeater.ResumeRefresh();
               }
            }
         } 
      } 

      /// <summary>
      /// OK is enabled only while at least one row is selected. An exception is sent to telemetry
      /// instead of propagating, and base.UpdateGui still runs.
      /// </summary>
      protected override void UpdateGui()
      {
         try
         {
            okButton.Enabled = allCategoriesGrid.Selected.Rows.Count >= 1;
         }
         catch (Exception ex)
         {
            Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Crash);
         }

         base.UpdateGui();
      }

      /// <summary>
      /// "GoTo" is the key of the toolbar tool that hosts goToEditor, whose shortcut is Ctrl+E. Any
      /// other key is passed to HandlePerformCommandException with a null exception, and
      /// base.PerformCommand runs in both cases.
      /// </summary>
      protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
      {
         try
         {
            switch (key)
            {
               case "GoTo":
                  goToEditor.Focus();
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

      #endregion

      private void cancelledButton_Click(object sender, EventArgs e)
      {
         Close();
      }

      /// <summary>
      /// Every column except FullName is hidden. The scroll tip field is then set to whichever
      /// column comes first in the band.
      /// </summary>
      private void allCategoriesGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
      {
         foreach (var column in e.Layout.Bands[0].Columns)
         {
            switch (column.Key)
            {
               case "FullName":
                  continue;
               default:
                  column.Hidden = true;
                  break;
            }
         }

         allCategoriesGrid.DisplayLayout.Bands[0].ScrollTipField = allCategoriesGrid.DisplayLayout.Bands[0].Columns[0].Key;
      }

      /// <summary>
      /// This acts only when the drop-down closes with OK on a GoToDropDownForm that has a selected
      /// category. It then makes the first matching row the only selected row and the active row. A
      /// missing form or category returns early and skips the final grid focus.
      /// </summary>
      private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
      {
         if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
         {
            var customForm = e.DropDownCustomForm as GoToDropDownForm;
            if (customForm == null) return;

            var category = customForm.SelectedCategory;
            if (category == null) return;

            try
            {
               this.Cursor = Cursors.WaitCursor;
               if (_action == BatchApplyAction.Remove)
               {
                  foreach (var row in allCategoriesGrid.Rows)
                  {
                     if (row.ListObject == category)
                     {
                        allCategoriesGrid.Selected.Rows.Clear();
                        row.Selected = true;
                        allCategoriesGrid.ActiveRow = row;
                        break;
                     }
                  }
               } 
               else 
               {
                  foreach (var row in allCategoriesGrid.Rows)
                  {
                     if (((CategoryDisplayItem)row.ListObject).Category == category)
                     {
                        allCategoriesGrid.Selected.Rows.Clear();
                        row.Selected = true;
                        allCategoriesGrid.ActiveRow = row;
                        break;
                     }
                  }
               }

            }
            finally
            {
               this.Cursor = Cursors.Default;
            }

           
         }
         allCategoriesGrid.Select();
      }

      private void goToEditor_Enter(object sender, EventArgs e)
      {
         AcceptButton = null;
         CancelButton = null;
      }

      private void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
      {
         var dropDownForm = new GoToDropDownForm(this);
         dropDownForm.GoToType = GoToType.Category;
         e.DropDownCustomForm = dropDownForm;      
      }

      /// <summary>
      /// Ctrl+A without Shift or Alt adds every row to the selection. Marking the key as handled
      /// stops further processing of it.
      /// </summary>
      private void allCategoriesGrid_KeyDown(object sender, KeyEventArgs e)
      {
         if (e.KeyCode == Keys.A && e.Control && !e.Shift && !e.Alt)
         {
            e.Handled = true;
            allCategoriesGrid.Selected.Rows.AddRange((UltraGridRow[])allCategoriesGrid.Rows.All);
         }
      }

      /// <summary>
      /// Escape moves focus to the grid only while the editor is empty; when there is text, the key
      /// is left to the editor.
      /// </summary>
      private void goToEditor_KeyDown(object sender, KeyEventArgs e)
      {
         if (!String.IsNullOrEmpty(this.goToEditor.Text)) return;
         switch (e.KeyCode)
         {
            case Keys.Escape:
               e.Handled = true;
               allCategoriesGrid.Select();
               return;
         }
      }

      /// <summary>
      /// This restores the OK and Cancel bindings that goToEditor_Enter cleared, so Enter and
      /// Escape act on the dialog again.
      /// </summary>
      private void goToEditor_Leave(object sender, EventArgs e)
      {
         AcceptButton = okButton;
         CancelButton = cancelledButton;
      }

      /// <summary>
      /// Clearing the text closes the drop-down. Non-empty text opens it only when
      /// ShouldDropDownAsFilterEditor allows it.
      /// </summary>
      private void goToEditor_UserInputChanged(object sender, EventArgs e)
      {
         if (string.IsNullOrEmpty(goToEditor.Text))
         {
            goToEditor.DroppedDown = false;
         }
         else if (goToEditor.ShouldDropDownAsFilterEditor)
         {
            goToEditor.DroppedDown = true;
         }
      }

      /// <summary>
      /// Save finishes, including its finally-block restores, before the dialog closes.
      /// </summary>
      private void okButton_Click(object sender, EventArgs e)
      {
         Save(false);
         Close();
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// The help box is docked to the right, and the grid fills the content panel below the
      /// toolbar dock area. Rows allow extended multi-select but no adding, deleting or editing.
      /// The German label texts set here are replaced by Localize.
      /// </summary>
      private void InitializeComponent()
      {
         components = new System.ComponentModel.Container();
         UltraGridBand ultraGridBand1 = new UltraGridBand("", -1);
         Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
         OptionSet optionSet1 = new OptionSet("Language");
         UltraToolbar ultraToolbar1 = new UltraToolbar("Standard");
         ControlContainerTool controlContainerTool1 = new ControlContainerTool("GoTo");
         ControlContainerTool controlContainerTool2 = new ControlContainerTool("GoTo");
         paddingPanel = new System.Windows.Forms.Panel();
         contentPanel = new System.Windows.Forms.Panel();
         goToEditor = new TextEditor();
         titleLabel = new Label();
         okButton = new Button();
         cancelledButton = new Button();
         allCategoriesGrid = new UltraGrid();
         referencesOrKnowledgeItemsLabel = new Label();
         _contentPanel_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
         toolbarsManager = new ToolbarsManager(components);
         _contentPanel_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
         _contentPanel_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
         _contentPanel_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
         helpBox = new CitaviHelpBox();
         paddingPanel.SuspendLayout();
         contentPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)allCategoriesGrid).BeginInit();
         ((System.ComponentModel.ISupportInitialize)toolbarsManager).BeginInit();
         SuspendLayout();
         // 
         // paddingPanel
         // 
         paddingPanel.Controls.Add(contentPanel);
         paddingPanel.Dock = DockStyle.Fill;
         paddingPanel.Location = new Point(0, 0);
         paddingPanel.Name = "paddingPanel";
         paddingPanel.Padding = new Padding(20, 20, 20, 10);
         paddingPanel.Size = new Size(468, 516);
         paddingPanel.TabIndex = 0;
         // 
         // contentPanel
         // 
         contentPanel.Controls.Add(goToEditor);
         contentPanel.Controls.Add(titleLabel);
         contentPanel.Controls.Add(okButton);
         contentPanel.Controls.Add(cancelledButton);
         contentPanel.Controls.Add(allCategoriesGrid);
         contentPanel.Controls.Add(referencesOrKnowledgeItemsLabel);
         contentPanel.Controls.Add(_contentPanel_Toolbars_Dock_Area_Left);
         contentPanel.Controls.Add(_contentPanel_Toolbars_Dock_Area_Right);
         contentPanel.Controls.Add(_contentPanel_Toolbars_Dock_Area_Bottom);
         contentPanel.Controls.Add(_contentPanel_Toolbars_Dock_Area_Top);
         contentPanel.Dock = DockStyle.Fill;
         contentPanel.Location = new Point(20, 20);
         contentPanel.Margin = new Padding(0);
         contentPanel.Name = "contentPanel";
         contentPanel.Padding = new Padding(0, 65, 0, 33);
         contentPanel.Size = new Size(428, 486);
         contentPanel.TabIndex = 0;
         // 
         // goToEditor
         // 
         goToEditor.AllowUndo = false;
         goToEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownCustomForm;
         goToEditor.Location = new Point(0, 66);
         goToEditor.Name = "goToEditor";
         goToEditor.ResetTextOnLeave = true;
         goToEditor.Size = new Size(220, 21);
         goToEditor.TabIndex = 8;
         goToEditor.TabStop = false;
         goToEditor.UserInputChanged += new EventHandler(goToEditor_UserInputChanged);
         goToEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(goToEditor_CloseDropDownCustomForm);
         goToEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(goToEditor_InitializeDropDownCustomForm);
         goToEditor.Enter += new EventHandler(goToEditor_Enter);
         goToEditor.KeyDown += new KeyEventHandler(goToEditor_KeyDown);
         goToEditor.Leave += new EventHandler(goToEditor_Leave);
         // 
         // titleLabel
         // 
         titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         titleLabel.Location = new Point(0, 0);
         titleLabel.Name = "titleLabel";
         titleLabel.Size = new Size(223, 21);
         titleLabel.Style = LabelStyle.Title;
         titleLabel.TabIndex = 7;
         titleLabel.Text = "Kategorien mehrfach zuweisen";
         // 
         // okButton
         // 
         okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         okButton.Location = new Point(248, 463);
         okButton.Margin = new Padding(0, 10, 10, 0);
         okButton.Name = "okButton";
         okButton.Size = new Size(85, 23);
         okButton.TabIndex = 1;
         okButton.Text = "Zuweisen";
         okButton.Click += new EventHandler(okButton_Click);
         // 
         // cancelledButton
         // 
         cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         cancelledButton.DialogResult = DialogResult.Cancel;
         cancelledButton.Location = new Point(343, 463);
         cancelledButton.Margin = new Padding(0, 10, 20, 0);
         cancelledButton.Name = "cancelledButton";
         cancelledButton.Size = new Size(85, 23);
         cancelledButton.TabIndex = 2;
         cancelledButton.Text = "Cancel";
         cancelledButton.Click += new EventHandler(cancelledButton_Click);
         // 
         // allCategoriesGrid
         // 
         allCategoriesGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
         ultraGridBand1.ColHeadersVisible = false;
         ultraGridBand1.Override.TipStyleScroll = TipStyle.Hide;
         allCategoriesGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
         allCategoriesGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
         allCategoriesGrid.DisplayLayout.GroupByBox.Hidden = true;
         allCategoriesGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
         allCategoriesGrid.DisplayLayout.MaxBandDepth = 1;
         allCategoriesGrid.DisplayLayout.MaxRowScrollRegions = 1;
         allCategoriesGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
         allCategoriesGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
         allCategoriesGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
         allCategoriesGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
         allCategoriesGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
         appearance1.TextTrimming = TextTrimming.EllipsisCharacter;
         allCategoriesGrid.DisplayLayout.Override.CellAppearance = appearance1;
         allCategoriesGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
         appearance2.TextVAlignAsString = "Middle";
         allCategoriesGrid.DisplayLayout.Override.RowAppearance = appearance2;
         allCategoriesGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
         allCategoriesGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
         allCategoriesGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
         allCategoriesGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
         allCategoriesGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
         allCategoriesGrid.Dock = DockStyle.Fill;
         allCategoriesGrid.Location = new Point(0, 87);
         allCategoriesGrid.Margin = new Padding(0);
         allCategoriesGrid.Name = "allCategoriesGrid";
         allCategoriesGrid.Size = new Size(428, 366);
         allCategoriesGrid.TabIndex = 1;
         allCategoriesGrid.InitializeLayout += new InitializeLayoutEventHandler(allCategoriesGrid_InitializeLayout);
         allCategoriesGrid.KeyDown += new KeyEventHandler(allCategoriesGrid_KeyDown);
         // 
         // referencesOrKnowledgeItemsLabel
         // 
         referencesOrKnowledgeItemsLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         referencesOrKnowledgeItemsLabel.Location = new Point(0, 31);
         referencesOrKnowledgeItemsLabel.Margin = new Padding(0);
         referencesOrKnowledgeItemsLabel.Name = "referencesOrKnowledgeItemsLabel";
         referencesOrKnowledgeItemsLabel.Size = new Size(228, 15);
         referencesOrKnowledgeItemsLabel.TabIndex = 0;
         referencesOrKnowledgeItemsLabel.Text = "{0} Titel und Wissenselemente ausgew�hlt";
         // 
         // _contentPanel_Toolbars_Dock_Area_Left
         // 
         _contentPanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
         _contentPanel_Toolbars_Dock_Area_Left.BackColor = Color.White;
         _contentPanel_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
         _contentPanel_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
         _contentPanel_Toolbars_Dock_Area_Left.Location = new Point(0, 87);
         _contentPanel_Toolbars_Dock_Area_Left.Name = "_contentPanel_Toolbars_Dock_Area_Left";
         _contentPanel_Toolbars_Dock_Area_Left.Size = new Size(0, 366);
         _contentPanel_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManager;
         // 
         // toolbarsManager
         // 
         toolbarsManager.DesignerFlags = 1;
         toolbarsManager.DockWithinContainer = contentPanel;
         toolbarsManager.DrawLineBelow = false;
         toolbarsManager.InheritColorScheme = false;
         optionSet1.AllowAllUp = false;
         toolbarsManager.OptionSets.Add(optionSet1);
         toolbarsManager.ShowFullMenusDelay = 500;
         toolbarsManager.Style = ToolbarStyle.VisualStudio2005;
         ultraToolbar1.DockedColumn = 0;
         ultraToolbar1.DockedRow = 0;
         controlContainerTool1.CanSetWidth = true;
         controlContainerTool1.ControlName = "goToEditor";
         ultraToolbar1.NonInheritedTools.AddRange(new ToolBase[] { controlContainerTool1 });
         ultraToolbar1.Text = "Standard";
         toolbarsManager.Toolbars.AddRange(new UltraToolbar[] { ultraToolbar1 });
         controlContainerTool2.CanSetWidth = true;
         controlContainerTool2.ControlName = "goToEditor";
         controlContainerTool2.SharedPropsInternal.Caption = "GoTo";
         controlContainerTool2.SharedPropsInternal.Shortcut = Shortcut.CtrlE;
         controlContainerTool2.SharedPropsInternal.Spring = true;
         toolbarsManager.Tools.AddRange(new ToolBase[] { controlContainerTool2 });
         // 
         // _contentPanel_Toolbars_Dock_Area_Right
         // 
         _contentPanel_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
         _contentPanel_Toolbars_Dock_Area_Right.BackColor = Color.White;
         _contentPanel_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
         _contentPanel_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
         _contentPanel_Toolbars_Dock_Area_Right.Location = new Point(428, 87);
         _contentPanel_Toolbars_Dock_Area_Right.Name = "_contentPanel_Toolbars_Dock_Area_Right";
         _contentPanel_Toolbars_Dock_Area_Right.Size = new Size(0, 366);
         _contentPanel_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManager;
         // 
         // _contentPanel_Toolbars_Dock_Area_Top
         // 
         _contentPanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
         _contentPanel_Toolbars_Dock_Area_Top.BackColor = Color.White;
         _contentPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
         _contentPanel_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
         _contentPanel_Toolbars_Dock_Area_Top.Location = new Point(0, 65);
         _contentPanel_Toolbars_Dock_Area_Top.Name = "_contentPanel_Toolbars_Dock_Area_Top";
         _contentPanel_Toolbars_Dock_Area_Top.Size = new Size(428, 22);
         _contentPanel_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManager;
         // 
         // _contentPanel_Toolbars_Dock_Area_Bottom
         // 
         _contentPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
         _contentPanel_Toolbars_Dock_Area_Bottom.BackColor = Color.White;
         _contentPanel_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
         _contentPanel_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
         _contentPanel_Toolbars_Dock_Area_Bottom.Location = new Point(0, 453);
         _contentPanel_Toolbars_Dock_Area_Bottom.Name = "_contentPanel_Toolbars_Dock_Area_Bottom";
         _contentPanel_Toolbars_Dock_Area_Bottom.Size = new Size(428, 0);
         _contentPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManager;
         // 
         // helpBox
         // 
         helpBox.Dock = DockStyle.Right;
         helpBox.Location = new Point(468, 0);
         helpBox.Margin = new Padding(0);
         helpBox.Name = "helpBox";
         helpBox.Size = new Size(200, 516);
         helpBox.TabIndex = 3;
         // 
         // BatchAssignOrRemoveCategoriesDialog
         // 
         AcceptButton = okButton;
         CancelButton = cancelledButton;
         ClientSize = new Size(668, 516);
         Controls.Add(paddingPanel);
         Controls.Add(helpBox);
         MinimizeBox = false;
         MinimumSize = new Size(450, 550);
         Name = "BatchAssignOrRemoveCategoriesDialog";
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterParent;
         Text = "BatchAssignCategoriesDialog";
         paddingPanel.ResumeLayout(false);
         contentPanel.ResumeLayout(false);
         contentPanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)allCategoriesGrid).EndInit();
         ((System.ComponentModel.ISupportInitialize)toolbarsManager).EndInit();
         ResumeLayout(false);
      }

      #endregion
   }
}
