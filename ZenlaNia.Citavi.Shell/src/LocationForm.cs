using Infragistics.Win.UltraWinToolbars;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public class LocationForm : ZenlaNia.Citavi.Shell.ProjectShellForm, ZenlaNia.Citavi.Shell.ICitaviEntityDataForm
    {
        private static ZenlaNia.Citavi.NumberStringComparer _callNumberComparer = new ZenlaNia.Citavi.NumberStringComparer()
        {
            CompareMode = ZenlaNia.Citavi.NumberStringCompareMode.PadBothAndLexicographicCompare,
            UseAbsoluteNumbersOnly = true
        };
        private bool _loaded;
        private bool _dirty;

        // tracks whether or not this represents a new location
        private bool _isNew;
        private ZenlaNia.Citavi.Location _originalLocation;
        private ZenlaNia.Citavi.Location _workingLocation;
        private System.Collections.Generic.IList<ZenlaNia.Citavi.Reference> _references;
        private bool _privateCollectionListItemsNeedReset;
        private bool _checkUserInput;

        private ZenlaNia.Controls.Button okButton;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Label mainLabel;
        private ZenlaNia.Controls.TextEditor mainEditor;
        private ZenlaNia.Controls.TextEditor callNumberEditor;
        private ZenlaNia.Controls.Label callNumberLabel;
        private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
        private ZenlaNia.Controls.Label notesLabel;
        private ZenlaNia.Controls.TextEditor notesEditor;
        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private System.ComponentModel.IContainer components;
        private ZenlaNia.Controls.Label referenceLabel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LocationForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LocationForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LocationForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LocationForm_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button openButton;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar mainUltraStatusBar;
        private System.Windows.Forms.Timer focusTimer;
        private ZenlaNia.Controls.MenuButton3 createdModifedInfoMenuButton;

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            var hasWritePermissions = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            // We don't need the dialog if the OnClosing event was already cancelled
            // Also we don't need the dialog at all if the location is not dirty
            if (hasWritePermissions && e.Cancel == false && _dirty && !RequiredFieldsEmpty && !ZenlaNia.Controls.FormBase.SystemShutdown)
            {
                switch (System.Windows.Forms.MessageBox.Show(this, ZenlaNia.Resources.Strings.SaveChanges, ProductName, System.Windows.Forms.MessageBoxButtons.YesNoCancel))
                {
                    case System.Windows.Forms.DialogResult.Yes:
                        if (!Save())
                        {
                            e.Cancel = true;
                            if (this.ProjectShell.Closing)
                                this.ProjectShell.ClosingCancelled = true;
                        }
                        break;

                    // No was selected -> shutdown without saving
                    case System.Windows.Forms.DialogResult.No:
                        break;

                    // Cancel was selected -> do not shut down
                    case System.Windows.Forms.DialogResult.Cancel:
                        e.Cancel = true;
                        if (this.ProjectShell.Closing)
                            this.ProjectShell.ClosingCancelled = true;
                        break;
                }
            }
        }

        protected override void OnBeforeToolDropDown(Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "LibraryEditorContextMenu":
                    mainEditor.Focus();
                    PrepareLibraryContextMenu();
                    break;

                case "ToolsMenu":
                    toolbarsManager.Tools["ShowFullText"].SharedProps.Visible = this.Project.ProjectType == ProjectType.DesktopSqlServer
                        ? this.Project.DesktopProjectConfiguration.SqlServerProjectInfo.IsFullTextSearchEnabled
                        : false;
                    break;
            }

            base.OnBeforeToolDropDown(e);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            ZenlaNia.Citavi.ClonePool.Reset();
            _workingLocation = _originalLocation.Clone(_originalLocation.Reference, ZenlaNia.Citavi.CitaviEntityCloneOptions.CreateWorkingCopy);
            _isNew = !_originalLocation.Reference.Locations.Contains(_originalLocation);

            var hasWritePermissions = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (hasWritePermissions)
            {
                toolbarsManager.Tools["SpecialCharsConvertTextToUnicodeCharacter"].SharedProps.Shortcut = (System.Windows.Forms.Shortcut)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.U);
                toolbarsManager.Tools["SpecialCharsNonBreakingSpace"].SharedProps.Shortcut = (System.Windows.Forms.Shortcut)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Space);
            }

            toolbarsManager.Tools["SpecialCharsSoftHyphen"].SharedProps.Visible = false;
            toolbarsManager.Tools["ShowZoomWindow"].SharedProps.Shortcut = System.Windows.Forms.Shortcut.AltF8;
            mainUltraStatusBar.Appearance.BackColor = ColorScheme.Dark;
            // Apply scaling before reset, since it depends on it.
            ApplyScaling();
            Reset(initialize: true);
            focusTimer.Start();

            base.OnLoad(e);
            openButton.Text = ZenlaNia.Resources.Strings.Open;
            if (_workingLocation != null)
            {
                var url = _workingLocation.Address.Resolve();
                if (this.Project.ProjectType == ProjectType.DesktopCloud && _workingLocation.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote)
                {
                    openButton.Text = ZenlaNia.Controls.ToolbarsManagerStringUtility.ToToolbarString(string.Format(ZenlaNia.Resources.Strings.OpenCopyInAssociatedExe, System.UriUtility.GetExecutablesFriendlyName(url)), true);
                }
                else
                {
                    openButton.Text = ZenlaNia.Controls.ToolbarsManagerStringUtility.ToToolbarString(string.Format(ZenlaNia.Resources.Strings.OpenInAssociatedExe, System.UriUtility.GetExecutablesFriendlyName(url)), true);
                }
            }
            _loaded = true;
        }

        private bool _allowCancel = true;

        internal LocationForm(ZenlaNia.Citavi.Shell.ProjectShell projectShell, ZenlaNia.Citavi.Location location) : base(projectShell)
        {
            _originalLocation = location;
            InitializeComponent();
        }

        internal LocationForm(ZenlaNia.Citavi.Shell.ProjectShellForm dialogOwner, System.Collections.Generic.IList<ZenlaNia.Citavi.Reference> references, ZenlaNia.Citavi.LocationType locationType) : this(dialogOwner.ProjectShell, new ZenlaNia.Citavi.Location(references[0], locationType, (string)null, ""))
        {
            _references = references;
        }

        // Settings this to false will not allow the user to cancel
        /// <summary>
        /// Indicates whether or not the OK and Cancel buttons may be used to close this form.
        /// </summary>
        [BrowsableAttribute(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        private bool AllowCancel
        {
            get
            {
                return _allowCancel;
            }
            set
            {
                if (value == _allowCancel)
                    return;

                _allowCancel = value;

                if (_allowCancel)
                {
                    okButton.Width = cancelledButton.Width;
                    okButton.Text = ZenlaNia.Resources.ControlTexts.okButton;
                    cancelledButton.Enabled = true;
                    cancelledButton.Visible = true;
                    ControlBox = true;
                }
                else
                {
                    cancelledButton.Enabled = false;
                    cancelledButton.Visible = false;
                    okButton.Width = cancelledButton.Right - okButton.Left;
                    okButton.Text = ZenlaNia.Resources.ControlTexts.SaveAndCloseButton;
                    ControlBox = false;
                }
            }
        }

        public ZenlaNia.Citavi.Location OriginalLocation
        {
            get
            {
                return _originalLocation;
            }
        }

        /// <summary>
        /// Indicates whether or not required fields (specific to the current location type) are empty or not.
        /// </summary>
        [BrowsableAttribute(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public bool RequiredFieldsEmpty
        {
            get
            {
                switch (_workingLocation.LocationType)
                {
                    case ZenlaNia.Citavi.LocationType.ElectronicAddress:
                        return string.IsNullOrEmpty(mainEditor.Text.Trim());

                    case ZenlaNia.Citavi.LocationType.Library:
                    case ZenlaNia.Citavi.LocationType.PrivateCollection:
                        return string.IsNullOrEmpty(mainEditor.Text.Trim()) && string.IsNullOrEmpty(callNumberEditor.Text.Trim());

                    default:
                        return false;
                }
            }
        }

        public ZenlaNia.Citavi.Location WorkingLocation
        {
            get
            {
                return _workingLocation;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ObserveProjectLibraries(false);
                ObserveProjectReferences(false);
                ObserveWorkingLocation(false);
            }

            base.Dispose(disposing);
        }

        public System.Windows.Forms.Control GetControlForProperty(ZenlaNia.Citavi.Metadata.LocationPropertyDescriptor property)
        {
            if (property == null)
                return null;
            switch (property.PropertyId)
            {
                case ZenlaNia.Citavi.Metadata.LocationPropertyId.CallNumber:
                    return callNumberEditor;

                case ZenlaNia.Citavi.Metadata.LocationPropertyId.Address:
                    return mainEditor;

                case ZenlaNia.Citavi.Metadata.LocationPropertyId.Notes:
                    return notesEditor;
            }
            return null;
        }

        public override void Localize()
        {
            ZenlaNia.Controls.LocalizationSupport.LocalizeControls(this, new System.Windows.Forms.Control[] { openButton, notesLabel, cancelledButton, okButton });

            var hasWritePermissions = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (hasWritePermissions)
            {
                if (!_allowCancel)
                    okButton.Text = ZenlaNia.Resources.ControlTexts.SaveAndCloseButton;
            }
            else
            {
                cancelledButton.Text = ZenlaNia.Resources.ControlTexts.CloseButton;
            }

            switch (_workingLocation.LocationType)
            {
                case ZenlaNia.Citavi.LocationType.Library:
                    mainLabel.Text = ZenlaNia.Resources.ControlTexts.LocationForm_libraryLabel;
                    callNumberLabel.Text = ZenlaNia.Resources.ControlTexts.LocationForm_callNumberLabel;
                    break;

                case ZenlaNia.Citavi.LocationType.PrivateCollection:
                    mainLabel.Text = ZenlaNia.Resources.ControlTexts.LocationForm_privateCollectionLocationLabel;
                    callNumberLabel.Text = ZenlaNia.Resources.ControlTexts.LocationForm_callNumberLabel;
                    break;

                case ZenlaNia.Citavi.LocationType.ElectronicAddress:
                    RefreshElectronicAddressControls(); // will localize!
                    break;
            }

            base.Localize();
        }

        private void ObserveWorkingLocation(bool start)
        {
            if (start)
                _workingLocation.PropertyChanged += workingLocation_PropertyChanged;
            else
                _workingLocation.PropertyChanged -= workingLocation_PropertyChanged;
        }

        private void ObserveProjectLibraries(bool start)
        {
            if (start)
                this.Project.Libraries.CollectionChanged += projectLibraries_CollectionChanged;
            else
                this.Project.Libraries.CollectionChanged -= projectLibraries_CollectionChanged;
        }

        private void ObserveProjectReferences(bool start)
        {
            if (start)
                this.Project.References.CollectionChanged += projectReferences_CollectionChanged;
            else
                this.Project.References.CollectionChanged -= projectReferences_CollectionChanged;
        }

        private void PrepareLibraryContextMenu()
        {
            var newLibraryToolCaption = ZenlaNia.Resources.Tools.CreateLibrary;
            var editLibraryToolCaption = ZenlaNia.Resources.Tools.EditLibrary;

            if (mainEditor.Focused)
            {
                if (string.IsNullOrEmpty(mainEditor.Text.Trim()))
                {
                    newLibraryToolCaption = newLibraryToolCaption.Replace("\"{0}\"", "").Replace("  ", " ");
                    editLibraryToolCaption = editLibraryToolCaption.Replace("\"{0}\"", "").Replace("  ", " ");
                    toolbarsManager.Tools["ToolsEditLibrary"].SharedProps.Enabled = false;
                }
                else if (mainEditor.SelectedIndex == -1 || mainEditor.Text.Trim() != mainEditor.SelectedItem.ToString())
                {
                    newLibraryToolCaption = string.Format(newLibraryToolCaption, mainEditor.Text);
                    editLibraryToolCaption = editLibraryToolCaption.Replace("\"{0}\"", "").Replace("  ", " ");
                    toolbarsManager.Tools["ToolsEditLibrary"].SharedProps.Enabled = false;
                }
                else
                {
                    newLibraryToolCaption = newLibraryToolCaption.Replace("\"{0}\"", "").Replace("  ", " ");
                    editLibraryToolCaption = string.Format(editLibraryToolCaption, mainEditor.SelectedItem.ToString());
                    toolbarsManager.Tools["ToolsEditLibrary"].SharedProps.Enabled = true;
                }
            }
            else
            {
                newLibraryToolCaption = newLibraryToolCaption.Replace("\"{0}\"", "").Replace("  ", " ");

                if (mainEditor.SelectedItem == null)
                {
                    editLibraryToolCaption = editLibraryToolCaption.Replace("\"{0}\"", "").Replace("  ", " ");
                    toolbarsManager.Tools["ToolsEditLibrary"].SharedProps.Enabled = false;
                }
                else
                {
                    editLibraryToolCaption = string.Format(editLibraryToolCaption, mainEditor.SelectedItem.ToString());
                    toolbarsManager.Tools["ToolsEditLibrary"].SharedProps.Enabled = true;
                }
            }

            toolbarsManager.Tools["ToolsNewLibrary"].SharedProps.Caption = newLibraryToolCaption;
            toolbarsManager.Tools["ToolsEditLibrary"].SharedProps.Caption = editLibraryToolCaption;
        }

        private void RefreshElectronicAddressControls()
        {
            var address = _isNew ? new ZenlaNia.Citavi.LinkedResource(mainEditor.Text, _workingLocation) : _workingLocation.Address;
            switch (address.LinkedResourceType)
            {
                case ZenlaNia.Citavi.LinkedResourceType.AttachmentRemote:
                case ZenlaNia.Citavi.LinkedResourceType.AttachmentFile:
                case ZenlaNia.Citavi.LinkedResourceType.AbsoluteFileUri:
                case ZenlaNia.Citavi.LinkedResourceType.RelativeFileUri:
                    {
                        mainLabel.Text = address.GetLabel();
                        openButton.Enabled = true;
                        break;
                    }

                case ZenlaNia.Citavi.LinkedResourceType.RemoteUri:
                    {
                        if (address.IsPubMedId())
                            mainLabel.Text = $"[{ZenlaNia.Resources.Entities.Reference_PubMedId}]";
                        else if (address.IsDoi())
                            mainLabel.Text = $"[{ZenlaNia.Resources.Entities.Reference_Doi}]";
                        else if (address.IsArxivId())
                            mainLabel.Text = $"[{ZenlaNia.Resources.Entities.Reference_ArxivId}]";
                        else if (address.IsPmcId())
                            mainLabel.Text = $"[{ZenlaNia.Resources.Entities.Reference_PmcId}]";
                        else
                            mainLabel.Text = address.GetLabel();

                        openButton.Enabled = true;
                        break;
                    }

                default:
                    {
                        mainLabel.Text = ZenlaNia.Resources.ControlTexts.LocationForm_electronicAddressNeutralLabel;
                        openButton.Enabled = false;
                        break;
                    }
            }
        }

        private void Reset(bool initialize)
        {
            var hasWritePermissions = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (!hasWritePermissions)
            {
                mainEditor.ReadOnly = true;
                callNumberEditor.ReadOnly = true;
                notesEditor.ReadOnly = true;

                // Hide toolbar buttons without write permissions.
                toolbarsManager.BeginUpdate();
                toolbarsManager.Tools["CopyFileToProject"].SharedProps.Visible = false;
                toolbarsManager.Tools["Cut"].SharedProps.Visible = false;
                toolbarsManager.Tools["DeleteLocation"].SharedProps.Visible = false;
                toolbarsManager.Tools["MoveFileToProject"].SharedProps.Visible = false;
                toolbarsManager.Tools["Paste"].SharedProps.Visible = false;
                toolbarsManager.Tools["Redo"].SharedProps.Visible = false;
                toolbarsManager.Tools["RenameFile"].SharedProps.Visible = false;
                toolbarsManager.Tools["ToolsNewLibrary"].SharedProps.Visible = false;
                toolbarsManager.Tools["ToolsOptions"].SharedProps.Visible = false;
                toolbarsManager.Tools["Undo"].SharedProps.Visible = false;
                toolbarsManager.EndUpdate(false);
                okButton.Visible = false;
            }

            if (initialize)
            {
                ObserveProjectReferences(start: true);
                ObserveWorkingLocation(start: true);
            }

            switch (_workingLocation.LocationType)
            {
                case ZenlaNia.Citavi.LocationType.ElectronicAddress:
                    {
                        if (initialize)
                        {
                            mainEditor.ReadOnly = !_isNew;
                            if (mainEditor.ReadOnly)
                                mainEditor.BackColor = ColorScheme.ReadOnly;
                            mainEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.None;
                            mainEditor.Height = ZenlaNia.Controls.Control2.ScaleY(51);
                            mainEditor.Multiline = true;
                            helpBox.SetCitaviHelpProvider_HelpContext(mainEditor, HelpContext.LocationForm_Location);
                            callNumberLabel.Visible = false;
                            callNumberEditor.Visible = false;
                        }

                        openButton.Visible = true;
                        openButton.Top = mainEditor.Bottom + ZenlaNia.Controls.Control2.ScaleY(10);

                        // We'll need to move the notes stuff as well...
                        var verticalMovement = openButton.Bottom + ZenlaNia.Controls.Control2.ScaleY(40) - notesEditor.Top;
                        notesEditor.Top += verticalMovement;
                        notesEditor.Height -= verticalMovement;
                        notesLabel.Top += verticalMovement;

                        switch (_workingLocation.Address.LinkedResourceType)
                        {
                            case ZenlaNia.Citavi.LinkedResourceType.AttachmentRemote:
                            case ZenlaNia.Citavi.LinkedResourceType.AttachmentFile:
                                mainEditor.Text = (string)_workingLocation.Address;
                                break;

                            default:
                                mainEditor.Text = _workingLocation.Address.OriginalString;
                                break;
                        }

                        RefreshElectronicAddressControls();
                        break;
                    }

                case ZenlaNia.Citavi.LocationType.Library:
                    {
                        if (_originalLocation.IsDummy)
                        {
                            if (initialize)
                            {
                                HasDynamicHelpContext = false;
                                helpBox.ShowHelp(HelpContext.LibraryNotFoundInCatalog_Warning);
                                mainEditor.ReadOnly = true;
                                mainEditor.BackColor = ColorScheme.ReadOnly;
                                callNumberEditor.ReadOnly = true;
                                callNumberEditor.BackColor = ColorScheme.ReadOnly;
                                callNumberEditor.Text = _workingLocation.CallNumber;
                                notesEditor.ReadOnly = true;
                                notesEditor.BackColor = ColorScheme.ReadOnly;
                            }
                        }
                        else
                        {
                            if (initialize)
                            {
                                ObserveProjectLibraries(start: true);
                                if (hasWritePermissions)
                                    mainLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabelStyle;

                                mainEditor.AllowContextMenu = false;
                                toolbarsManager.SetContextMenuUltra(mainEditor, "LibraryEditorContextMenu");
                                if (hasWritePermissions)
                                    mainEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDown;
                                helpBox.SetCitaviHelpProvider_HelpContext(mainEditor, HelpContext.LocationLibrary);
                                helpBox.SetCitaviHelpProvider_HelpContext(callNumberEditor, HelpContext.LocationCallNumber);
                            }

                            if (hasWritePermissions)
                            {
                                ResetLibraryEditor();
                                mainEditor.SelectedItem = _originalLocation.Library;
                            }
                            else
                            {
                                if (_workingLocation.Library != null)
                                    mainEditor.Text = _workingLocation.Library.ToString();
                            }

                            callNumberEditor.Text = _workingLocation.CallNumber;
                        }

                        break;
                    }

                case ZenlaNia.Citavi.LocationType.PrivateCollection:
                    {
                        if (initialize)
                        {
                            if (hasWritePermissions)
                            {
                                mainEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDown;
                                callNumberEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDown;
                            }

                            helpBox.SetCitaviHelpProvider_HelpContext(mainEditor, HelpContext.LocationPrivateCollectionLocation);
                            helpBox.SetCitaviHelpProvider_HelpContext(callNumberEditor, HelpContext.LocationPrivateCollectionCallNumber);
                        }
                        if (hasWritePermissions)
                        {
                            ResetPrivateCollectionLocationEditor();
                            ResetPrivateCollectionCallNumberEditor();
                        }
                        mainEditor.Text = (string)_workingLocation.Address;
                        callNumberEditor.Text = _workingLocation.CallNumber;
                        break;
                    }
            }

            notesEditor.Text = _workingLocation.Notes;
            if (_references == null)
            {
                referenceLabel.Text = _workingLocation.Reference.ToString();
            }
            else
            {
                referenceLabel.Text = string.Format(ZenlaNia.Resources.ControlTexts.LocationForm_BatchAssignLabelText, _references.Count);
                referenceLabel.Style = ZenlaNia.Controls.LabelStyle.PlainText;
            }
            _dirty = false;
        }

        private void ResetLibraryEditor()
        {
            var currentLibrary = (ZenlaNia.Citavi.Library)mainEditor.SelectedItem;
            mainEditor.ListItems = this.Project.Libraries.ToList();
            if (currentLibrary != null)
            {
                if (currentLibrary.IsBound)
                    mainEditor.SelectedItem = currentLibrary;
                else
                    mainEditor.SelectedItem = null;
            }

            if (mainEditor.SelectedItem != _workingLocation.Library)
                _dirty = true;
        }

        private void ResetPrivateCollectionCallNumberEditor()
        {
            var locations = (string.IsNullOrEmpty(mainEditor.Text)) ?
                            this.Project.AllLocations.Where(item => item.LocationType == LocationType.PrivateCollection && !string.IsNullOrEmpty(item.CallNumber)) :
                            this.Project.AllLocations.Where(item => item.LocationType == LocationType.PrivateCollection && item.Address.ToString().Equals(mainEditor.Text, StringComparison.OrdinalIgnoreCase));
            var callNumbers = locations.Distinct(location => location.CallNumber, StringComparer.Ordinal).Select(location => location.CallNumber).OrderBy(item => item, _callNumberComparer);
            if (Control.ModifierKeys != Keys.Control)
                callNumbers.Reverse();

            callNumberEditor.ListItems = callNumbers;
        }

        private void ResetPrivateCollectionLocationEditor()
        {
            var addresses = this.Project.AllLocations
                                            .Where(location => location.LocationType == LocationType.PrivateCollection && !LinkedResource.IsNullOrEmpty(location.Address))
                                            .Select(location => location.Address.ToString())
                                            .Distinct(StringComparer.Ordinal)
                                            .OrderBy(address => address, StringComparer.CurrentCulture);
            mainEditor.ListItems = addresses;
            _privateCollectionListItemsNeedReset = false;
        }

        public bool Save()
        {
            if (_workingLocation == null)
                throw new System.NullReferenceException("WorkingLocation must not be null");
            if (_originalLocation == null)
                throw new System.NullReferenceException("OriginalLocation must not be null");
            if (this.Project == null)
                throw new System.NullReferenceException("Project must not be null");
            if (this.Project.DesktopProjectConfiguration == null)
                throw new System.NullReferenceException("Project.DesktopConfiguration must not be null");
            if (this.Project.DesktopProjectConfiguration.Permissions == null)
                throw new System.NullReferenceException("Project.DesktopProjectConfiguration.Permissions must not be null");

            var saved = false;

            var hasWritePermissions = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (!hasWritePermissions)
            {
                saved = true;
            }
            else
            {
                // Close the preview if the address is changed and the original file is previewed currently
                // If the address is not changed, the preview can still be open:
                // After the return to the Citavi project focus the user could change the file on the hard disk
                // and use the preview in another citavi window/project to view the file in the preview
                if (_originalLocation.LocationType == LocationType.ElectronicAddress && !_workingLocation.Address.Equals(_originalLocation.Address))
                    Program.ClosePreview(_originalLocation.Address.Resolve());

                Validate();

                if (!_dirty || RequiredFieldsEmpty)
                    saved = true;
                else if (_references != null)
                {
                    // Add location to all selected (references) in memory database.
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        foreach (var reference in _references)
                        {
                            ClonePool.Reset();
                            reference.Locations.Add(_workingLocation);
                        }
                        _dirty = false;
                        saved = true;
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
                else
                {
                    if (_checkUserInput)
                    {
                        // Check user input
                        var linkedResource = new LinkedResource(mainEditor.Text, _workingLocation);
                        var address = linkedResource.Resolve();
                        if (address != null && address.IsFile && !address.IsExistingFile())
                        {
                            if (MessageBox.Show(this, ZenlaNia.Resources.Strings.LocationFileNotFound, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                                return false;
                        }
                        else if (linkedResource.LinkedResourceType == LinkedResourceType.RecognizedText)
                        {
                            if (MessageBox.Show(this, ZenlaNia.Resources.Strings.LocationNotAnUri, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                                return false;
                        }

                        _checkUserInput = false;
                    }

                    // Check duplicates
                    if (Program.Settings.Warnings.AllowDuplicatePrivateCollectionItem && _workingLocation.LocationType == LocationType.PrivateCollection)
                    {
                        var hasDuplicates = this.Project.AllLocations.Any(item => item.LocationType == LocationType.PrivateCollection && item != _originalLocation && item.CallNumber.Equals(_workingLocation.CallNumber, StringComparison.OrdinalIgnoreCase) && item.Address.Equals(_workingLocation.Address));
                        if (hasDuplicates)
                        {
                            using (var dialog = new ZenlaNia.Citavi.Shell.CitaviMessageBox(this))
                            {
                                dialog.Description = ZenlaNia.Resources.Strings.AllowDuplicatePrivateCollectionItem;
                                dialog.Icon = MessageBoxIcon.Information;
                                dialog.DontShowAgainCheckBox.Visible = true;
                                var dr = dialog.ShowDialog(this);
                                Program.Settings.Warnings.AllowDuplicatePrivateCollectionItem = !dialog.DontShowAgainCheckBox.Checked;
                                if (dr == DialogResult.Cancel)
                                    return false;
                            }
                        }
                    }

                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        if (_isNew)
                        {
                            _isNew = false;
                            ZenlaNia.Citavi.ClonePool.Reset();
                            _originalLocation = _workingLocation.Clone(_originalLocation.Reference, ZenlaNia.Citavi.CitaviEntityCloneOptions.CreateWorkingCopy);
                            _originalLocation.Reference.Locations.Add(_originalLocation);
                        }
                        else
                        {
                            _originalLocation.ReplaceContentByEditItem(_workingLocation, out _);
                        }
                        _dirty = false;
                        saved = true;
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
            }

            return saved;
        }

        protected override void UpdateGui()
        {
            try
            {
                okButton.Enabled = !RequiredFieldsEmpty;

                createdModifedInfoMenuButton.Enabled = OriginalLocation.IsBound;
                AcceptButton = ActiveControl == notesEditor ? null : okButton;
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, ZenlaNia.ApplicationInsights.SeverityLevel.Warning, ZenlaNia.ApplicationInsights.ExceptionFlow.Eat);
            }

            base.UpdateGui();
        }

        protected override void UpdateToolbars()
        {
            try
            {
                var hasWritePermissions = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
                toolbarsManager.EventManager.AllEventsEnabled = false;
                toolbarsManager.Tools["DeleteLocation"].SharedProps.Enabled = hasWritePermissions && !_isNew;

                // There is no active control on startup, so we should account for that.
                if (ActiveControl is ZenlaNia.Controls.TextEditor activeTextBox)
                {
                    toolbarsManager.Tools["Copy"].SharedProps.Enabled = activeTextBox.CanCopy;
                    toolbarsManager.Tools["Cut"].SharedProps.Enabled = hasWritePermissions && activeTextBox.CanCut;
                    toolbarsManager.Tools["Paste"].SharedProps.Enabled = hasWritePermissions && activeTextBox.CanPaste();
                    toolbarsManager.Tools["Redo"].SharedProps.Enabled = hasWritePermissions && activeTextBox.CanRedo;
                    toolbarsManager.Tools["Undo"].SharedProps.Enabled = hasWritePermissions && activeTextBox.CanUndo;
                    toolbarsManager.Tools["ShowZoomWindow"].SharedProps.Enabled = activeTextBox.AllowZoom;
                }
                else
                {
                    toolbarsManager.Tools["Copy"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["Paste"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["Redo"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["Undo"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ShowZoomWindow"].SharedProps.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, ZenlaNia.ApplicationInsights.SeverityLevel.Warning, ZenlaNia.ApplicationInsights.ExceptionFlow.Eat);
            }
            finally
            {
                toolbarsManager.EventManager.AllEventsEnabled = true;
            }

            base.UpdateToolbars();
        }

        protected override async void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "Copy":
                        {
                            if (!(this.ActiveControl is ZenlaNia.Controls.ITextEditor textEditor))
                                return;
                            textEditor.Copy();
                            break;
                        }

                    case "CopyFileToProject":
                        {
                            Save();
                            await _workingLocation.Address.AttachLinkedFileAsync(false);

                            break;
                        }

                    case "Cut":
                        {
                            if (!(this.ActiveControl is ZenlaNia.Controls.ITextEditor textEditor))
                                return;
                            textEditor.Cut();
                            break;
                        }

                    case "DeleteLocation":
                        {
                            var message = System.StringUtility.FormatSmart(ZenlaNia.Resources.Strings.DeleteLocations_Smart, 1);
                            var dr = MessageBox.Show(this, message, this.ProductName, MessageBoxButtons.OKCancel);
                            if (dr != DialogResult.OK)
                                return;

                            _originalLocation.Reference.Locations.Remove(_originalLocation);
                            break;
                        }

                    case "MoveFileToProject":
                        {
                            Save();
                            await _workingLocation.Address.AttachLinkedFileAsync(true);

                            break;
                        }

                    case "Paste":
                        {
                            if (!(this.ActiveControl is ZenlaNia.Controls.ITextEditor textEditor))
                                return;
                            textEditor.Paste();
                            break;
                        }

                    case "Redo":
                        {
                            if (!(this.ActiveControl is ZenlaNia.Controls.ITextEditor textEditor))
                                return;
                            textEditor.Redo();
                            break;
                        }

                    case "RenameFile":
                        {
                            Save();
                            var list = new List<ZenlaNia.Citavi.Location>() { _workingLocation };
                            var result = ZenlaNia.Citavi.Shell.LocationCollectionUtility.RenameFile(list, this);
                            if (result.SuccessCounter != 0)
                            {
                                Save();
                                AllowCancel = false;
                            }
                            break;
                        }

                    case "SaveFileAs":
                        {
                            Save();
                            var list = new List<ZenlaNia.Citavi.Location>() { _workingLocation };
                            ZenlaNia.Citavi.Shell.LocationCollectionUtility.SaveFileAs(list, this);
                            break;
                        }

                    case "SelectAll":
                        {
                            if (!(this.ActiveControl is ZenlaNia.Controls.ITextEditor textEditor))
                                return;
                            textEditor.SelectAll();
                            break;
                        }

                    case "ShowFullText":
                        {
                            Save();
                            var form = new FullTextForm(_originalLocation, ProjectShell);
                            form.ShowDialog();

                            break;
                        }

                    case "ShowZoomWindow":
                        {
                            if (!(this.ActiveControl is ZenlaNia.Controls.TextEditor textEditor))
                                return;
                            if (textEditor.AllowZoom)
                                textEditor.Zoom();
                            break;
                        }

                    case "ShowLibraryList":
                        {
                            if (ActiveControl == mainEditor)
                            {
                                if (string.IsNullOrEmpty(mainEditor.Text.Trim()) || mainEditor.SelectedIndex == -1 || mainEditor.Text.Trim() != ((ZenlaNia.Citavi.Library)mainEditor.SelectedItem).ToString())
                                {
                                    ProjectShell.ShowLibraryList();
                                }
                                else
                                {
                                    ProjectShell.ShowLibraryList((ZenlaNia.Citavi.Library)mainEditor.SelectedItem);
                                }
                            }
                            else
                            {
                                ProjectShell.ShowLibraryList((ZenlaNia.Citavi.Library)mainEditor.SelectedItem);
                            }
                            break;
                        }

                    case "ToolsEditLibrary":
                        ProjectShell.ShowLibraryForm((ZenlaNia.Citavi.Library)mainEditor.SelectedItem);
                        break;

                    case "ToolsNewLibrary":
                        {
                            if (ActiveControl == mainEditor)
                            {
                                if (string.IsNullOrEmpty(mainEditor.Text.Trim()))
                                {
                                    ProjectShell.ShowLibraryForm(null);
                                }
                                else if (mainEditor.SelectedItem == null || mainEditor.Text.Trim() != mainEditor.SelectedItem.ToString())
                                {
                                    var library = new ZenlaNia.Citavi.Library(_workingLocation.Project);
                                    if (mainEditor.TextLength < 7)
                                    {
                                        library.Abbreviation = mainEditor.Text;
                                    }
                                    else
                                    {
                                        library.Name = mainEditor.Text;
                                    }
                                    library = this.Project.Libraries.Add(library);
                                    ResetLibraryEditor();
                                    mainEditor.SelectedItem = library;
                                    ProjectShell.ShowLibraryForm(library);
                                }
                                else
                                {
                                    ProjectShell.ShowLibraryForm(null);
                                }
                            }
                            else
                            {
                                ProjectShell.ShowLibraryForm(null);
                            }
                            break;
                        }

                    case "ToolsOptions":
                        ProjectShell.ShowOptionsDialog(this, OptionsDialogPage.SavePaths);
                        break;

                    case "Undo":
                        {
                            if (!(this.ActiveControl is ZenlaNia.Controls.ITextEditor textEditor))
                                return;
                            textEditor.Undo();
                            break;
                        }

                    default:
                        // Special character toolbar items
                        if (key.StartsWith("SpecialChars"))
                        {
                            if (this.ActiveControl is ZenlaNia.Controls.ITextEditor textEditor && textEditor.Enabled && !textEditor.ReadOnly)
                                textEditor.PerformCommand(key);
                            return;
                        }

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

        private void browseButton_Click(object sender, System.EventArgs e)
        {
            string localPath;
            using (var fileDialog = new CommonLocalFileDialog())
            {
                System.Uri uri;
                if (!LinkedResource.IsNullOrEmpty(_workingLocation.Address) && (uri = _workingLocation.Address.Resolve()) != null && uri.IsFile && Directory.Exists(localPath = System.IO.Path.GetDirectoryName(uri.GetLocalPathSafe())))
                {
                    fileDialog.InitialDirectory = localPath;
                }
                else
                {
                    fileDialog.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(ZenlaNia.Citavi.Settings.InitialDirectoryContext.LocalFile);
                }

                if (fileDialog.ShowDialog(this) != Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                    return;

                var resource = new LinkedResource(fileDialog.FileName);
                if (!LinkedResource.IsNullOrEmpty(_workingLocation.Address) && _workingLocation.Address.Equals(resource))
                    // File location stayed the same -> do not force the location working copy to "dirty"/"unsaved" state
                    return;

                Program.Settings.InitialDirectories.SetInitialDirectoryContext(ZenlaNia.Citavi.Settings.InitialDirectoryContext.LocalFile, System.IO.Path.GetDirectoryName(fileDialog.FileName));
                _workingLocation.Address = new LinkedResource(fileDialog.FileName, fileDialog.AttachmentAction, fileDialog.AttachmentNaming);
                Save();
            }
        }

        private void cancelledButton_Click(object sender, System.EventArgs e)
        {
            _dirty = false;
            Close();
        }

        private void callNumberEditor_BeforeDropDown(object sender, System.EventArgs e)
        {
            if (_workingLocation.LocationType == LocationType.PrivateCollection)
            {
                ResetPrivateCollectionCallNumberEditor();
            }
        }

        private void createdModifedInfoMenuButton_Click(object sender, System.EventArgs e)
        {
            this.ProjectShell.ShowCreatedByModifedByForm(this, this.OriginalLocation);
        }

        private void focusTimer_Tick(object sender, System.EventArgs e)
        {
            focusTimer.Stop();
            mainEditor.Focus();
            helpBox.ActiveControl = mainEditor;

            foreach (var addOn in this.AddOns)
                addOn.OnHostingFormLoaded(this);
        }

        private void mainEditor_BeforeDropDown(object sender, System.EventArgs e)
        {
            if (_workingLocation.LocationType == LocationType.PrivateCollection && _privateCollectionListItemsNeedReset)
            {
                ResetPrivateCollectionLocationEditor();
            }
        }

        private void mainEditor_TextChanged(object sender, System.EventArgs e)
        {
            if (_workingLocation.LocationType == LocationType.ElectronicAddress)
                RefreshElectronicAddressControls();
        }

        private void mainEditor_UserInputChanged(object sender, System.EventArgs e)
        {
            _checkUserInput = _workingLocation.LocationType == LocationType.ElectronicAddress;
        }

        private void mainLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            switch (_workingLocation.LocationType)
            {
                case LocationType.Library:
                    PrepareLibraryContextMenu();
                    toolbarsManager.ShowPopup("LibraryLabelContextMenu");
                    break;

                default:
                    break;
            }
        }

        private void notesEditor_Enter(object sender, System.EventArgs e)
        {
            AcceptButton = null;
        }

        private void notesEditor_Leave(object sender, System.EventArgs e)
        {
            AcceptButton = okButton;
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            if (Save())
                Close();
        }

        private void openButton_Click(object sender, System.EventArgs e)
        {
            System.Uri url = null;

            if (_isNew)
            {
                url = new LinkedResource(mainEditor.Text, _workingLocation).Resolve();
            }
            else
            {
                switch (this.Project.ProjectType)
                {
                    case ProjectType.DesktopSQLite:
                    case ProjectType.DesktopSqlServer:
                        {
                            url = _workingLocation.Address.Resolve();
                            break;
                        }

                    case ProjectType.DesktopCloud:
                        {
                            url = _workingLocation.Address.Resolve();
                            if (url == null)
                                return;

                            if (_workingLocation.Address.LinkedResourceStatus != LinkedResourceStatus.Attached)
                                return;

                            if (_workingLocation.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote)
                            {
                                var filePath = SaveAsCopy();
                                if (filePath == null)
                                    return;

                                url = new Uri(filePath);
                            }
                            break;
                        }
                }
            }

            if (url != null)
                Program.StartProcessSafe(this, url);
        }

        private string SaveAsCopy()
        {
            try
            {
                var saveUri = new LinkedResource(mainEditor.Text, _workingLocation).Resolve();
                var file = _originalLocation.Address.Resolve().GetLocalPathSafe();
                var filePath = string.Empty;
                using (var dialog = new SaveFileDialog())
                {
                    dialog.DefaultExt = System.IO.Path.GetExtension(file);
                    dialog.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(ZenlaNia.Citavi.Settings.InitialDirectoryContext.PreviewSaveCopyAs);
                    dialog.FileName = System.IO.Path.Combine(dialog.InitialDirectory, _workingLocation.Address.Properties.FileName);
                    dialog.Filter = "{0} {1}|*.{2}".FormatString(dialog.DefaultExt.ToUpperInvariant(), ZenlaNia.Resources.Strings.Files, dialog.DefaultExt);

                    if (dialog.ShowDialog(TopLevelControl) != DialogResult.OK)
                        return null;

                    Program.Settings.InitialDirectories.SetInitialDirectoryContext(ZenlaNia.Citavi.Settings.InitialDirectoryContext.PreviewSaveCopyAs, dialog);
                    filePath = dialog.FileName;
                }

                try
                {
                    File.Copy(file, filePath, true);
                    return filePath;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(TopLevelControl, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(TopLevelControl, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, ZenlaNia.ApplicationInsights.SeverityLevel.Error, ZenlaNia.ApplicationInsights.ExceptionFlow.Eat);
            }

            return null;
        }

        private void projectReferences_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Reference> e)
        {
            try
            {
                if (_originalLocation == null)
                    return;

                var reference = _originalLocation.Reference;

                switch (e.ChangeType)
                {
                    case ZenlaNia.Collections.CollectionChangeType.Reset:
                        {
                            referenceLabel.Text = reference.ToString();
                            if (!reference.IsBound || !reference.Locations.Contains(_originalLocation))
                            {
                                _dirty = false;
                                Close();
                            }
                            else
                            {
                                if (mainEditor == ActiveControl)
                                    ResetPrivateCollectionLocationEditor();
                                else
                                    _privateCollectionListItemsNeedReset = true;
                            }

                            break;
                        }

                    case ZenlaNia.Collections.CollectionChangeType.ItemsChanged:
                        {
                            if (!e.HasRecords)
                                return;

                            var records = e.Records.Where(rec => rec.Item == reference);
                            foreach (var record in records)
                            {
                                if (record.Trigger == null || record.Trigger.Property == null)
                                    continue;

                                if (record.Trigger.Property == ZenlaNia.Citavi.Metadata.ReferencePropertyDescriptor.ShortTitle)
                                {
                                    referenceLabel.Text = reference.ToString();
                                    LocalizeFormText();
                                }
                                else if (record.Trigger.Property == ZenlaNia.Citavi.Metadata.ReferencePropertyDescriptor.Locations)
                                {
                                    if (!_isNew && !reference.Locations.Contains(_originalLocation))
                                    {
                                        _dirty = false;
                                        Close();
                                        return;
                                    }

                                    _privateCollectionListItemsNeedReset = true;
                                }
                            }

                            break;
                        }

                    case ZenlaNia.Collections.CollectionChangeType.ItemsRemoved:
                        {
                            if (!e.HasRecords)
                                return;
                            if (e.Records.Any(record => record.Item == reference))
                            {
                                _dirty = false;
                                Close();
                            }

                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, ZenlaNia.ApplicationInsights.SeverityLevel.Warning, ZenlaNia.ApplicationInsights.ExceptionFlow.Eat);
            }
        }

        private void projectLibraries_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ZenlaNia.Citavi.Library> e)
        {
            ResetLibraryEditor();
        }

        private void referenceLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ProjectShell.PrimaryMainForm.ActiveReference = _originalLocation.Reference;
                Program.ActivateForm(ProjectShell.PrimaryMainForm);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void callNumberEditor_Validating(object sender, CancelEventArgs e)
        {
            if (_workingLocation.CallNumber != callNumberEditor.Text)
            {
                _workingLocation.CallNumber = callNumberEditor.Text;
            }
        }

        private void mainEditor_Validated(object sender, System.EventArgs e)
        {
            if (!_loaded)
                return;

            var hasWritePermissions = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (!hasWritePermissions)
                return;


            switch (_workingLocation.LocationType)
            {
                case LocationType.Library:
                    {
                        ZenlaNia.Citavi.Library library;
                        if (string.IsNullOrEmpty(mainEditor.Text.Trim()))
                        {
                            library = null;
                        }
                        else if (mainEditor.SelectedItem == null || string.Compare(mainEditor.SelectedItem.ToString(), mainEditor.Text, StringComparison.Ordinal) != 0)
                        {
                            if (MessageBox.Show(this, string.Format(ZenlaNia.Resources.Strings.AddUnknownLibrary, mainEditor.Text), ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                            {
                                mainEditor.Text = string.Empty;
                                library = null;
                            }
                            else
                            {
                                library = new ZenlaNia.Citavi.Library(this.Project);
                                if (mainEditor.TextLength < 7)
                                    library.Abbreviation = mainEditor.Text;
                                else
                                    library.Name = mainEditor.Text;

                                library = this.Project.Libraries.Add(library);
                                mainEditor.SelectedItem = library;
                            }

                        }
                        else
                            library = (Library)mainEditor.SelectedItem;

                        if (library != _workingLocation.Library)
                        {
                            _workingLocation.Library = library;
                            _dirty = true;
                        }

                        break;
                    }

                case LocationType.PrivateCollection:
                    {
                        _workingLocation.Address = new LinkedResource(mainEditor.Text);
                        break;
                    }

                case LocationType.ElectronicAddress:
                    {
                        if (mainEditor.ReadOnly)
                            return;

                        _workingLocation.Address = new LinkedResource(mainEditor.Text);
                        break;
                    }
            }
        }

        private void notesEditor_Validating(object sender, CancelEventArgs e)
        {
            if (_workingLocation.Notes != notesEditor.Text)
                _workingLocation.Notes = notesEditor.Text;
        }

        private void workingLocation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is ZenlaNia.Citavi.Location location))
                return;

            var propertyChangedEventArgs = e as ZenlaNia.Collections.CitaviPropertyChangedEventArgs;

            var locationProperty = propertyChangedEventArgs?.PropertyDescriptor as ZenlaNia.Citavi.Metadata.LocationPropertyDescriptor;
            _dirty = true;

            if (propertyChangedEventArgs?.IsReset ?? false)
            {
                Reset(false);
                LocalizeFormText();
            }
            else
            {
                switch (_workingLocation.LocationType)
                {
                    case LocationType.ElectronicAddress:
                        mainEditor.Text = (string)_workingLocation.Address;
                        break;
                }

                if (locationProperty == ZenlaNia.Citavi.Metadata.LocationPropertyDescriptor.CallNumber && !callNumberEditor.Text.Equals(_workingLocation.CallNumber, StringComparison.Ordinal))
                {
                    callNumberEditor.Text = _workingLocation.CallNumber;
                }
                else
                if (locationProperty == ZenlaNia.Citavi.Metadata.LocationPropertyDescriptor.Notes && !notesEditor.Text.Equals(_workingLocation.Notes, StringComparison.Ordinal))
                {
                    notesEditor.Text = _workingLocation.Notes;
                }

                LocalizeFormText();
            }
        }

        protected override ZenlaNia.Citavi.Shell.AddOnHostingForm AddOnHostingForm
        {
            get
            {
                return ZenlaNia.Citavi.Shell.AddOnHostingForm.LocationForm;
            }
        }

        public ZenlaNia.Citavi.Shell.LocationFormCommandbar GetCommandbar(ZenlaNia.Citavi.Shell.LocationFormCommandbarId id)
        {
            switch (id)
            {
                case ZenlaNia.Citavi.Shell.LocationFormCommandbarId.Toolbar:
                    return new ZenlaNia.Citavi.Shell.LocationFormCommandbar(toolbarsManager.Toolbars["Standard"]);
            }

            return null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ZenlaNia.Controls.ToolbarsManager MainToolbarsManager
        {
            get
            {
                return toolbarsManager;
            }
        }

        ZenlaNia.Citavi.ICitaviEntity ZenlaNia.Citavi.Shell.ICitaviEntityDataForm.OriginalEntity
        {
            get
            {
                return _originalLocation;
            }
        }

        ZenlaNia.Citavi.ICitaviEntity ZenlaNia.Citavi.Shell.ICitaviEntityDataForm.WorkingEntity
        {
            get
            {
                return _workingLocation;
            }
        }

        ZenlaNia.Citavi.Metadata.ICitaviPropertyDescriptor ZenlaNia.Citavi.Shell.ICitaviEntityDataForm.Property
        {
            get
            {
                return null;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Language");
            var ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            var buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            var buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            var buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteLocation");
            var popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
            var buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            var appearance1 = new Infragistics.Win.Appearance();
            var buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            var appearance2 = new Infragistics.Win.Appearance();
            var buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            var appearance3 = new Infragistics.Win.Appearance();
            var buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowZoomWindow");
            var appearance4 = new Infragistics.Win.Appearance();
            var buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
            var appearance5 = new Infragistics.Win.Appearance();
            var buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
            var appearance6 = new Infragistics.Win.Appearance();
            var buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsNewLibrary");
            var appearance7 = new Infragistics.Win.Appearance();
            var buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsEditLibrary");
            var popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("LibraryEditorContextMenu");
            var buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsNewLibrary");
            var buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsEditLibrary");
            var buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            var buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            var buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            var popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
            var popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("LibraryLabelContextMenu");
            var buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsNewLibrary");
            var buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsEditLibrary");
            var buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsCharMap");
            var appearance8 = new Infragistics.Win.Appearance();
            var buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsConvertTextToUnicodeCharacter");
            var buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBrackets");
            var buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsDash");
            var appearance9 = new Infragistics.Win.Appearance();
            var buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemets");
            var appearance10 = new Infragistics.Win.Appearance();
            var buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingle");
            var appearance11 = new Infragistics.Win.Appearance();
            var buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsEllipsis");
            var appearance12 = new Infragistics.Win.Appearance();
            var buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParentheses");
            var appearance13 = new Infragistics.Win.Appearance();
            var buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotes");
            var appearance14 = new Infragistics.Win.Appearance();
            var buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotesSingle");
            var appearance15 = new Infragistics.Win.Appearance();
            var buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBracketsWithEllipsis");
            var appearance16 = new Infragistics.Win.Appearance();
            var buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsGerman");
            var appearance17 = new Infragistics.Win.Appearance();
            var buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingleGerman");
            var appearance18 = new Infragistics.Win.Appearance();
            var buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotes");
            var appearance19 = new Infragistics.Win.Appearance();
            var buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotesSingle");
            var appearance20 = new Infragistics.Win.Appearance();
            var buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParenthesesWithEllipsis");
            var appearance21 = new Infragistics.Win.Appearance();
            var buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsHalf");
            var appearance22 = new Infragistics.Win.Appearance();
            var buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneThird");
            var appearance23 = new Infragistics.Win.Appearance();
            var buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneQuarter");
            var appearance24 = new Infragistics.Win.Appearance();
            var buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingSpace");
            var appearance25 = new Infragistics.Win.Appearance();
            var buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingHyphen");
            var appearance26 = new Infragistics.Win.Appearance();
            var popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
            var buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingSpace");
            var buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingHyphen");
            var buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsZeroWidthBreakOpportunity");
            var buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsSoftHyphen");
            var buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBracketsWithEllipsis");
            var buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParenthesesWithEllipsis");
            var buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsEllipsis");
            var buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsDash");
            var buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotes");
            var buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotesSingle");
            var buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotes");
            var buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotesSingle");
            var buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemets");
            var buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingle");
            var buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsGerman");
            var buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingleGerman");
            var buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsHalf");
            var buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneThird");
            var buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneQuarter");
            var buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBrackets");
            var buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParentheses");
            var buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsConvertTextToUnicodeCharacter");
            var buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsCharMap");
            var popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
            var appearance27 = new Infragistics.Win.Appearance();
            var buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyFileToProject");
            var buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveFileToProject");
            var buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveFileAs");
            var buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RenameFile");
            var buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowFullText");
            var buttonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsOptions");
            var buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyFileToProject");
            var buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveFileToProject");
            var buttonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveFileAs");
            var buttonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RenameFile");
            var buttonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsOptions");
            var buttonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteLocation");
            var appearance28 = new Infragistics.Win.Appearance();
            var buttonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsZeroWidthBreakOpportunity");
            var appearance29 = new Infragistics.Win.Appearance();
            var buttonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsSoftHyphen");
            var appearance30 = new Infragistics.Win.Appearance();
            var buttonTool77 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowFullText");
            this.focusTimer = new System.Windows.Forms.Timer(this.components);
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.createdModifedInfoMenuButton = new ZenlaNia.Controls.MenuButton3();
            this.referenceLabel = new ZenlaNia.Controls.Label();
            this.openButton = new ZenlaNia.Controls.Button();
            this.notesLabel = new ZenlaNia.Controls.Label();
            this.notesEditor = new ZenlaNia.Controls.TextEditor();
            this.mainLabel = new ZenlaNia.Controls.Label();
            this.mainEditor = new ZenlaNia.Controls.TextEditor();
            this.callNumberEditor = new ZenlaNia.Controls.TextEditor();
            this.callNumberLabel = new ZenlaNia.Controls.Label();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this._LocationForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._LocationForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._LocationForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.mainUltraStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this._LocationForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainUltraStatusBar)).BeginInit();
            this.SuspendLayout();
            // 
            // focusTimer
            // 
            this.focusTimer.Tick += new System.EventHandler(this.focusTimer_Tick);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.CausesValidation = false;
            this.okButton.Location = new System.Drawing.Point(177, 263);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(105, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.CausesValidation = false;
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(288, 263);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(105, 23);
            this.cancelledButton.TabIndex = 9;
            this.cancelledButton.Text = "Cancel";
            this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 25);
            this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(434, 316);
            this.paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.createdModifedInfoMenuButton);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.referenceLabel);
            this.contentPanel.Controls.Add(this.openButton);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.notesLabel);
            this.contentPanel.Controls.Add(this.notesEditor);
            this.contentPanel.Controls.Add(this.mainLabel);
            this.contentPanel.Controls.Add(this.mainEditor);
            this.contentPanel.Controls.Add(this.callNumberEditor);
            this.contentPanel.Controls.Add(this.callNumberLabel);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(394, 286);
            this.contentPanel.TabIndex = 0;
            // 
            // createdModifedInfoMenuButton
            // 
            this.createdModifedInfoMenuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.createdModifedInfoMenuButton.FlatAppearance.BorderSize = 0;
            this.createdModifedInfoMenuButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CreatedModifiedInfo;
            this.createdModifedInfoMenuButton.Location = new System.Drawing.Point(0, 262);
            this.createdModifedInfoMenuButton.Name = "createdModifedInfoMenuButton";
            this.createdModifedInfoMenuButton.Padding = new System.Windows.Forms.Padding(0, 0, 2, 1);
            this.createdModifedInfoMenuButton.Size = new System.Drawing.Size(24, 24);
            this.createdModifedInfoMenuButton.TabIndex = 10;
            this.createdModifedInfoMenuButton.UseVisualStyleBackColor = true;
            this.createdModifedInfoMenuButton.Click += new System.EventHandler(this.createdModifedInfoMenuButton_Click);
            // 
            // referenceLabel
            // 
            this.referenceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.referenceLabel.Location = new System.Drawing.Point(0, 0);
            this.referenceLabel.Margin = new System.Windows.Forms.Padding(0);
            this.referenceLabel.Name = "referenceLabel";
            this.referenceLabel.Size = new System.Drawing.Size(33, 15);
            this.referenceLabel.Style = ZenlaNia.Controls.LabelStyle.LinkLabelStyle;
            this.referenceLabel.TabIndex = 10;
            this.referenceLabel.TabStop = true;
            this.referenceLabel.Text = "Titel:";
            this.referenceLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.referenceLabel_LinkClicked);
            // 
            // openButton
            // 
            this.openButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.openButton.Location = new System.Drawing.Point(289, 55);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(105, 23);
            this.openButton.AutoSize = true;
            this.openButton.TabIndex = 5;
            this.openButton.Visible = false;
            this.openButton.Click += new System.EventHandler(this.openButton_Click);
            // 
            // notesLabel
            // 
            this.notesLabel.Location = new System.Drawing.Point(0, 73);
            this.notesLabel.Name = "notesLabel";
            this.notesLabel.Size = new System.Drawing.Size(38, 15);
            this.notesLabel.TabIndex = 6;
            this.notesLabel.Text = "Notiz:";
            // 
            // notesEditor
            // 
            this.notesEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBox.SetCitaviHelpProvider_HelpContext(this.notesEditor, HelpContext.LocationNotes);
            this.notesEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.notesEditor.Location = new System.Drawing.Point(110, 70);
            this.notesEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.notesEditor.Multiline = true;
            this.notesEditor.Name = "notesEditor";
            this.notesEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.notesEditor.Size = new System.Drawing.Size(283, 183);
            this.notesEditor.TabIndex = 7;
            this.notesEditor.Enter += new System.EventHandler(this.notesEditor_Enter);
            this.notesEditor.Leave += new System.EventHandler(this.notesEditor_Leave);
            this.notesEditor.Validating += new System.ComponentModel.CancelEventHandler(this.notesEditor_Validating);
            // 
            // mainLabel
            // 
            this.mainLabel.Location = new System.Drawing.Point(0, 33);
            this.mainLabel.Name = "mainLabel";
            this.mainLabel.Size = new System.Drawing.Size(63, 15);
            this.mainLabel.TabIndex = 0;
            this.mainLabel.Text = "Bibliothek:";
            this.mainLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mainLabel_LinkClicked);
            // 
            // mainEditor
            // 
            this.mainEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.mainEditor.Location = new System.Drawing.Point(110, 30);
            this.mainEditor.MaxDropDownItems = 10;
            this.mainEditor.Name = "mainEditor";
            this.mainEditor.Size = new System.Drawing.Size(283, 21);
            this.mainEditor.TabIndex = 1;
            this.mainEditor.BeforeDropDown += new System.EventHandler(this.mainEditor_BeforeDropDown);
            this.mainEditor.UserInputChanged += new System.EventHandler(this.mainEditor_UserInputChanged);
            this.mainEditor.TextChanged += new System.EventHandler(this.mainEditor_TextChanged);
            this.mainEditor.Validated += new System.EventHandler(this.mainEditor_Validated);
            // 
            // callNumberEditor
            // 
            this.callNumberEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBox.SetCitaviHelpProvider_HelpContext(this.callNumberEditor, HelpContext.LocationCallNumber);
            this.callNumberEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.callNumberEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.None;
            this.callNumberEditor.Location = new System.Drawing.Point(110, 50);
            this.callNumberEditor.Name = "callNumberEditor";
            this.callNumberEditor.Size = new System.Drawing.Size(283, 21);
            this.callNumberEditor.TabIndex = 3;
            this.callNumberEditor.BeforeDropDown += new System.EventHandler(this.callNumberEditor_BeforeDropDown);
            this.callNumberEditor.Validating += new System.ComponentModel.CancelEventHandler(this.callNumberEditor_Validating);
            // 
            // callNumberLabel
            // 
            this.callNumberLabel.AutoSize = false;
            this.callNumberLabel.Location = new System.Drawing.Point(0, 53);
            this.callNumberLabel.Name = "callNumberLabel";
            this.callNumberLabel.Size = new System.Drawing.Size(105, 15);
            this.callNumberLabel.TabIndex = 2;
            this.callNumberLabel.Text = "Signatur:";
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(434, 25);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 316);
            this.helpBox.TabIndex = 1;
            // 
            // _LocationForm_Toolbars_Dock_Area_Left
            // 
            this._LocationForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._LocationForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._LocationForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._LocationForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._LocationForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            this._LocationForm_Toolbars_Dock_Area_Left.Name = "_LocationForm_Toolbars_Dock_Area_Left";
            this._LocationForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 316);
            this._LocationForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this;
            this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
            optionSet1.AllowAllUp = false;
            this.toolbarsManager.OptionSets.AddRange(new Infragistics.Win.UltraWinToolbars.OptionSet[] {
            optionSet1});
            this.toolbarsManager.ShowFullMenusDelay = 500;
            this.toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            buttonTool3.InstanceProps.IsFirstInGroup = true;
            popupMenuTool1.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            popupMenuTool1});
            ultraToolbar1.Text = "Standard";
            ultraToolbar1.Visible = false;
            this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Cut;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            buttonTool4.SharedPropsInternal.Caption = "Cut";
            buttonTool4.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Copy;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonTool5.SharedPropsInternal.Caption = "Copy";
            buttonTool5.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            appearance3.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Paste;
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool6.SharedPropsInternal.Caption = "Paste";
            buttonTool6.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            appearance4.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Zoom;
            buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool7.SharedPropsInternal.Caption = "ShowZoomWindow";
            appearance5.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Undo;
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool8.SharedPropsInternal.Caption = "Undo";
            buttonTool8.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            appearance6.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Redo;
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool9.SharedPropsInternal.Caption = "Redo";
            buttonTool9.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            appearance7.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LibraryAdd;
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool10.SharedPropsInternal.Caption = "ToolsNewLibrary";
            buttonTool11.SharedPropsInternal.Caption = "ToolsEditLibrary";
            popupMenuTool2.SharedPropsInternal.Caption = "LibraryEditorContextMenu";
            buttonTool14.InstanceProps.IsFirstInGroup = true;
            popupMenuTool3.InstanceProps.IsFirstInGroup = true;
            popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            popupMenuTool3});
            popupMenuTool4.SharedPropsInternal.Caption = "LibraryLabelContextMenu";
            popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17,
            buttonTool18});
            appearance8.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CharMap;
            buttonTool19.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            buttonTool19.SharedPropsInternal.Caption = "SpecialCharsCharMap";
            buttonTool20.SharedPropsInternal.Caption = "SpecialCharsConvertTextToUnicodeCharacter";
            buttonTool21.SharedPropsInternal.Caption = "SpecialCharsBrackets";
            appearance9.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.EnDash;
            buttonTool22.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            buttonTool22.SharedPropsInternal.Caption = "SpecialCharsDash";
            appearance10.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Guillemets;
            buttonTool23.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            buttonTool23.SharedPropsInternal.Caption = "SpecialCharsGuillemets";
            appearance11.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GuillemetsSingle;
            buttonTool24.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            buttonTool24.SharedPropsInternal.Caption = "SpecialCharsGuillemetsSingle";
            appearance12.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Ellipsis;
            buttonTool25.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            buttonTool25.SharedPropsInternal.Caption = "SpecialCharsEllipsis";
            appearance13.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Parentheses;
            buttonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            buttonTool26.SharedPropsInternal.Caption = "SpecialCharsParentheses";
            appearance14.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.UpperDoubleQuotationmarks;
            buttonTool27.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool27.SharedPropsInternal.Caption = "SpecialCharsUpperQuotes";
            appearance15.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.UpperSingleQuotationmarks;
            buttonTool28.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool28.SharedPropsInternal.Caption = "SpecialCharsUpperQuotesSingle";
            appearance16.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.BracketsWithEllipsis;
            buttonTool29.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            buttonTool29.SharedPropsInternal.Caption = "SpecialCharsBracketsWithEllipsis";
            appearance17.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GuillemetsGerman;
            buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool30.SharedPropsInternal.Caption = "SpecialCharsGuillemetsGerman";
            appearance18.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GuillemetsSingleGerman;
            buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            buttonTool31.SharedPropsInternal.Caption = "SpecialCharsGuillemetsSingleGerman";
            appearance19.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LowerUpperDoubleQuotationMarks;
            buttonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            buttonTool32.SharedPropsInternal.Caption = "SpecialCharsLowerUpperQuotes";
            appearance20.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LowerUpperSingleQuotationMarks;
            buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            buttonTool33.SharedPropsInternal.Caption = "SpecialCharsLowerUpperQuotesSingle";
            appearance21.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ParenthesesWithEllipsis;
            buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            buttonTool34.SharedPropsInternal.Caption = "SpecialCharsParenthesesWithEllipsis";
            appearance22.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.OneHalf;
            buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            buttonTool35.SharedPropsInternal.Caption = "SpecialCharsHalf";
            appearance23.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.OneThird;
            buttonTool36.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
            buttonTool36.SharedPropsInternal.Caption = "SpecialCharsOneThird";
            appearance24.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.OneFourth;
            buttonTool37.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            buttonTool37.SharedPropsInternal.Caption = "SpecialCharsOneQuarter";
            appearance25.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.NonBreakingSpace;
            buttonTool38.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
            buttonTool38.SharedPropsInternal.Caption = "SpecialCharsNonBreakingSpace";
            appearance26.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.NonBreakingHyphen;
            buttonTool39.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            buttonTool39.SharedPropsInternal.Caption = "SpecialCharsNonBreakingHyphen";
            popupMenuTool5.SharedPropsInternal.Caption = "SpecialChars";
            buttonTool44.InstanceProps.IsFirstInGroup = true;
            buttonTool48.InstanceProps.IsFirstInGroup = true;
            buttonTool59.InstanceProps.IsFirstInGroup = true;
            buttonTool61.InstanceProps.IsFirstInGroup = true;
            popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool40,
            buttonTool41,
            buttonTool42,
            buttonTool43,
            buttonTool44,
            buttonTool45,
            buttonTool46,
            buttonTool47,
            buttonTool48,
            buttonTool49,
            buttonTool50,
            buttonTool51,
            buttonTool52,
            buttonTool53,
            buttonTool54,
            buttonTool55,
            buttonTool56,
            buttonTool57,
            buttonTool58,
            buttonTool59,
            buttonTool60,
            buttonTool61,
            buttonTool62});
            popupMenuTool6.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            appearance27.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Gear;
            popupMenuTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
            popupMenuTool6.SharedPropsInternal.Caption = "ToolsMenu";
            popupMenuTool6.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool67.InstanceProps.IsFirstInGroup = true;
            buttonTool68.InstanceProps.IsFirstInGroup = true;
            popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool63,
            buttonTool64,
            buttonTool65,
            buttonTool66,
            buttonTool67,
            buttonTool68});
            buttonTool69.SharedPropsInternal.Caption = "CopyFileToProject";
            buttonTool70.SharedPropsInternal.Caption = "MoveFileToProject";
            buttonTool71.SharedPropsInternal.Caption = "SaveFileAs";
            buttonTool72.SharedPropsInternal.Caption = "RenameFile";
            buttonTool73.SharedPropsInternal.Caption = "ToolsOptions";
            appearance28.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
            buttonTool74.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            buttonTool74.SharedPropsInternal.Caption = "DeleteLocation";
            appearance29.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ZeroWidthBreakOpportunity;
            buttonTool75.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
            buttonTool75.SharedPropsInternal.Caption = "SpecialCharsZeroWidthBreakOpportunity";
            appearance30.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SoftHyphen;
            buttonTool76.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            buttonTool76.SharedPropsInternal.Caption = "SpecialCharsSoftHyphen";
            buttonTool77.SharedPropsInternal.Caption = "ShowFullText";
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            popupMenuTool2,
            popupMenuTool4,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            buttonTool26,
            buttonTool27,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37,
            buttonTool38,
            buttonTool39,
            popupMenuTool5,
            popupMenuTool6,
            buttonTool69,
            buttonTool70,
            buttonTool71,
            buttonTool72,
            buttonTool73,
            buttonTool74,
            buttonTool75,
            buttonTool76,
            buttonTool77});
            // 
            // _LocationForm_Toolbars_Dock_Area_Right
            // 
            this._LocationForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._LocationForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._LocationForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._LocationForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._LocationForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(634, 25);
            this._LocationForm_Toolbars_Dock_Area_Right.Name = "_LocationForm_Toolbars_Dock_Area_Right";
            this._LocationForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 316);
            this._LocationForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _LocationForm_Toolbars_Dock_Area_Bottom
            // 
            this._LocationForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._LocationForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._LocationForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._LocationForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._LocationForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 341);
            this._LocationForm_Toolbars_Dock_Area_Bottom.Name = "_LocationForm_Toolbars_Dock_Area_Bottom";
            this._LocationForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(634, 0);
            this._LocationForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // mainUltraStatusBar
            // 
            this.mainUltraStatusBar.Location = new System.Drawing.Point(0, 341);
            this.mainUltraStatusBar.Name = "mainUltraStatusBar";
            this.mainUltraStatusBar.Size = new System.Drawing.Size(634, 23);
            this.mainUltraStatusBar.SizeGripVisible = Infragistics.Win.DefaultableBoolean.False;
            this.mainUltraStatusBar.TabIndex = 2;
            this.mainUltraStatusBar.Visible = false;
            // 
            // _LocationForm_Toolbars_Dock_Area_Top
            // 
            this._LocationForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._LocationForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._LocationForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._LocationForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._LocationForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._LocationForm_Toolbars_Dock_Area_Top.Name = "_LocationForm_Toolbars_Dock_Area_Top";
            this._LocationForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(634, 25);
            this._LocationForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // LocationForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(634, 364);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.Controls.Add(this._LocationForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._LocationForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._LocationForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.mainUltraStatusBar);
            this.Controls.Add(this._LocationForm_Toolbars_Dock_Area_Top);
            this.HasDynamicHelpContext = true;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "LocationForm";
            this.Text = "Standort";
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainUltraStatusBar)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
