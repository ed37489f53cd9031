/*
 * Keeps the reference grid's toolbar menus in step with the grid and program settings, and saves
 * grid layout when the form closes. Shortcut handling cancels the delete and edit tools while a
 * grid cell is being edited. Just before a menu opens, the dropdown handler routes by tool key:
 * the column-header menu is built from the header under the mouse, the placeholder menu from the
 * preferred text editor, and the edit, file, export and view menus from settings and grid state.
 * Where a Checked state is set from grid state, toolbar events are switched off around the
 * assignment so that no tool events are raised.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Controls;
using ZenlaNia.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using ColumnHeader = Infragistics.Win.UltraWinGrid.ColumnHeader;

namespace ZenlaNia.Citavi.Shell
{
    public sealed partial class ReferenceGridForm : ProjectShellForm, ISupportReferenceSelection
    {
        /// <summary>
        /// Tool and column keys used in the switch cases and Tools[...] lookups; matching is exact
        /// and case-sensitive, so each must equal a key defined on the toolbars manager or grid.
        /// </summary>
        private const string AllowUpdateKey = "AllowUpdate";
        private const string BatchAddPrivateCollectionLocationKey = "BatchAddPrivateCollectionLocation";
        private const string BatchAddTaskKey = "BatchAddTask";
        private const string BatchApplyGroupsKey = "BatchApplyGroups";
        private const string BatchApplyKeywordsKey = "BatchApplyKeywords";
        private const string BatchAssignCategoriesKey = "BatchAssignCategories";
        private const string BatchRemoveCategoriesKey = "BatchRemoveCategories";
        private const string BatchRemoveGroupsKey = "BatchRemoveGroups";
        private const string BatchRemoveKeywordsKey = "BatchRemoveKeywords";
        private const string ClearFilterKey = "ClearFilter";
        private const string ColumnsMenuKey = "ColumnsMenu";
        private const string CopyPlaceholderKey = "CopyPlaceholder";
        private const string DeleteKey = "Delete";
        private const string DuplicateKey = "Duplicate";
        private const string HasAttachmentKey = "HasAttachment";
        private const string HasLabel1Key = "HasLabel1";
        private const string HasLabel2Key = "HasLabel2";
        private const string PasteKey = "Paste";
        private const string RemoveAllLabels1Key = "RemoveAllLabels1";
        private const string RemoveAllLabels2Key = "RemoveAllLabels2";
        private const string RemoveLabel1Key = "RemoveLabel1";
        private const string RemoveLabel2Key = "RemoveLabel2";
        private const string SelectAllKey = "SelectAll";
        private const string SetLabel1Key = "SetLabel1";
        private const string SetLabel2Key = "SetLabel2";
        private const string ShowReferenceTypeSelectionDialogKey = "ShowReferenceTypeSelectionDialog";
        private const string UpdateFromExcelKey = "UpdateFromExcel";
        private ReferenceTableDisplayCollection _displayCollection;
        private Exception _exportException;
        private importExcelFile excelFile;
        private MainForm _parentMainForm;
        private List<UltraGridColumn> _previousGroupByColumns;
        private Boolean _wasGroupByChange;
        private Boolean _gridUpdateBegunOnBeforeSortChange;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private Panel ReferenceGridForm_Fill_Panel;
        private Panel redrawPanel;
        private UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Bottom;
        private UltraStatusBar statusBar;
        private IContainer components;
        private ZenlaNia.Controls.UltraGrid mainGrid;
        private UltraGridExcelExporter gridExcelExporter;
        private BindingSource gridBindingSource;

        /// <summary>
        /// Cancels the Delete and EditItem tools while the active cell is in edit mode, so the
        /// shortcut is not run as a tool while the user types; other tools, and any tool when no
        /// cell is being edited, go straight to the base handler.
        /// </summary>
        protected override void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case DeleteKey:
                case "EditItem":
                    if (this.mainGrid.ActiveCell != null && this.mainGrid.ActiveCell.IsInEditMode)
                        e.Cancel = true;
                    break;
            }

            base.OnBeforeShortcutKeyProcessed(e);
        }

        protected override void OnBeforeToolDropDown(BeforeToolDropdownEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case ColumnsMenuKey:
                    HandleColumnsMenuDropDown(e);
                    break;
                case "CitationPlaceholderMenu":
                    HandleCitationPlaceholderMenuDropDown();
                    break;
                case "EditMenu":
                    {
                        // The caption names the action the item would perform: with AllowUpdate
                        // currently true it shows the Off text, with false it shows the On text.
                        var allowUpdateToolProps = toolbarsManager.Tools[AllowUpdateKey].SharedProps;
                        allowUpdateToolProps.Caption = Program.Settings.ReferenceGridForm.AllowUpdate ? ZenlaNia.Resources.Tools.ReferenceGridForm_AllowUpdate_Off : ZenlaNia.Resources.Tools.ReferenceGridForm_AllowUpdate_On;
                        break;
                    }
                case "ExportReferencesMenu":
                    RefreshExportDataExchangePropertyList(e.Tool.ToolbarsManager);
                    break;
                case "FileMenu":
                    // Export is enabled only if at least one reference has non-empty core fields;
                    // for a project with no references Any returns false and the menu is disabled.
                    toolbarsManager.Tools["ExportReferencesMenu"].SharedProps.Enabled = Project.References.Any(item => !item.AreCoreFieldsEmpty());
                    break;
                case "ViewMenu":
                    HandleViewMenuDropDown();
                    break;
            }

            base.OnBeforeToolDropDown(e);
        }

        /// <summary>
        /// Hit-tests the mouse position in grid client coordinates. If no UI element is under it,
        /// the dropdown is cancelled; otherwise the column key of the header found there, or an
        /// empty string when none is found, is stored in the menu's Tag. Then each state button's
        /// Checked state and the HideColumn and ViewColumns buttons are refreshed.
        /// </summary>
        private void HandleColumnsMenuDropDown(BeforeToolDropdownEventArgs e)
        {
            try
            {
                var mousePosition = Control.MousePosition;
                var clientPosition = this.mainGrid.PointToClient(mousePosition);
                var currentElement = this.mainGrid.DisplayLayout.UIElement.ElementFromPoint(clientPosition);
                if (currentElement == null)
                {
                    e.Cancel = true;
                    return;
                }

                var columnHeader = currentElement.GetContext(typeof(ColumnHeader)) as ColumnHeader;
                e.Tool.SharedProps.Tag = columnHeader?.Column.Key ?? string.Empty;

                // Events are off while Checked states change so the toggles do not raise tool
                // events; the finally block turns them back on even if an update throws.
                toolbarsManager.EventManager.AllEventsEnabled = false;

                foreach (var tool in ((PopupMenuTool)e.Tool).Tools)
                {
                    switch (tool)
                    {
                        case StateButtonTool stateButtonTool:
                            UpdateStateButtonToolCheckedState(stateButtonTool);
                            break;
                        case ButtonTool buttonTool:
                            UpdateButtonToolForColumnsMenu(buttonTool, columnHeader, e);
                            break;
                    }
                }
            }
            finally
            {
                toolbarsManager.EventManager.AllEventsEnabled = true;
            }
        }

        private void UpdateStateButtonToolCheckedState(StateButtonTool stateButtonTool)
        {
            // The first six characters of the tool key are treated as a prefix and the rest as a
            // band-0 column key; a key of exactly six characters gives an empty string, and a
            // shorter key makes Substring throw.
            var columnKey = stateButtonTool.Key.Substring(6);
            // Tools whose remainder names no existing column are left unchanged; otherwise the
            // button is checked exactly when the column is visible.
            if (mainGrid.DisplayLayout.Bands[0].Columns.Exists(columnKey))
                stateButtonTool.Checked = !mainGrid.DisplayLayout.Bands[0].Columns[columnKey].Hidden;
        }

        /// <summary>
        /// Only the HideColumn and ViewColumns buttons are changed; every other plain button in the
        /// menu is left as it is.
        /// </summary>
        private void UpdateButtonToolForColumnsMenu(ButtonTool buttonTool, ColumnHeader header, BeforeToolDropdownEventArgs e)
        {
            if (buttonTool.Key == "HideColumn")
            {
                UpdateHideColumnButton(buttonTool, header, e);
            }
            else if (buttonTool.Key == "ViewColumns")
            {
                buttonTool.InstanceProps.Caption = ZenlaNia.Resources.Tools.ReferenceGridForm_ViewColumns_ColumnHeaderPopup;
            }
        }

        /// <summary>
        /// The attachment, both label and ID columns cannot be hidden from here, so the button is
        /// disabled with a fixed caption. Any other header enables it and puts the header caption
        /// into the text. With no header under the mouse, the Tag is cleared and the button is
        /// disabled.
        /// </summary>
        private void UpdateHideColumnButton(ButtonTool buttonTool, ColumnHeader header, BeforeToolDropdownEventArgs e)
        {
            if (header != null)
            {
                switch (header.Column.Key)
                {
                    case HasAttachmentKey:
                    case HasLabel1Key:
                    case HasLabel2Key:
                    case "ID":
                        if (buttonTool.SharedProps.Enabled)
                            buttonTool.SharedProps.Enabled = false;
                        buttonTool.SharedProps.Caption = ZenlaNia.Resources.Tools.ReferenceGridForm_HideColumn_Disabled;
                        break;
                    default:
                        buttonTool.SharedProps.Caption = string.Format(ZenlaNia.Resources.Tools.ReferenceGridForm_HideColumnSpecified, header.Caption);
                        if (!buttonTool.SharedProps.Enabled)
                            buttonTool.SharedProps.Enabled = true;
                        break;
                }
            }
            else
            {
                e.Tool.SharedProps.Tag = String.Empty;
                buttonTool.SharedProps.Caption = ZenlaNia.Resources.Tools.ReferenceGridForm_HideColumn;
                if (buttonTool.SharedProps.Enabled)
                    buttonTool.SharedProps.Enabled = false;
            }
        }

        /// <summary>
        /// BeginUpdate and EndUpdate batch the tool changes; the finally block makes sure EndUpdate
        /// runs even if reading the editor's captions or icons throws.
        /// </summary>
        private void HandleCitationPlaceholderMenuDropDown()
        {
            try
            {
                toolbarsManager.BeginUpdate();
                // Copying a placeholder is hidden when the preferred editor is OpenOffice-based
                // and shown for every other editor type.
                toolbarsManager.Tools[CopyPlaceholderKey].SharedProps.Visible = Program.PreferredTextEditor.EditorType != WordProcessing.AddressableTextEditorType.OpenOfficeBasedEditor;
                // Captions and icons are read from the preferred editor each time the menu opens,
                // so a change of preferred editor shows up the next time the menu drops down.
                toolbarsManager.Tools["InsertPlaceholder"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholderMenu(Program.PreferredTextEditor).ToToolbarString(true);
                toolbarsManager.Tools["InsertPlaceholderAsFootnote"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholderAsFootnote(Program.PreferredTextEditor).ToToolbarString(true);
                toolbarsManager.Tools["InsertPlaceholder"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
                toolbarsManager.Tools["InsertPlaceholderAsFootnote"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.FootnoteIcon;
            }
            finally
            {
                toolbarsManager.EndUpdate();
            }
        }

        /// <summary>
        /// Unlike the column menu handler, this saves the previous AllEventsEnabled value and
        /// restores it, so if events were already off before the call they stay off after it.
        /// </summary>
        private void HandleViewMenuDropDown()
        {
            var aEnabled = toolbarsManager.EventManager.AllEventsEnabled;
            try
            {
                toolbarsManager.EventManager.AllEventsEnabled = false;
                ((StateButtonTool)toolbarsManager.Tools["ViewGroupByBox"]).Checked = !mainGrid.DisplayLayout.GroupByBox.Hidden;
            }
            finally
            {
                toolbarsManager.EventManager.AllEventsEnabled = aEnabled;
            }
        }

        /// <summary>
        /// Column descriptors and group-by box visibility are saved before the base handler runs,
        /// while the grid's layout still holds the user's final settings.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            SaveColumnDescriptors();
            Program.Settings.ReferenceGridForm.GroupByBoxVisible = !mainGrid.DisplayLayout.GroupByBox.Hidden;
            base.OnClosed(e);
        }
    }
}
