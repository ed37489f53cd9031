using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public class MacroEditorForm : FormBase
    {
        #region Variables

        private string _fileName;
        private static string _lastFileName;
        private MacroEditorDisplayStyle _displayStyle;
        private System.ComponentModel.IContainer components;

        #endregion

        /// <summary>
        /// Handles the Close event of the Form control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (macroEditor.Dirty)
            {
                // Force save in system shutdown
                if (SystemShutdown)
                {
                    Save();
                }
                else
                {
                    switch (MessageBox.Show(this, Resources.Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
                    {
                        case DialogResult.Yes:
                            e.Cancel = !Save();
                            if (!e.Cancel) this.DialogResult = DialogResult.OK;
                            break;
                        case DialogResult.No:
                            this.DialogResult = DialogResult.Cancel;
                            break;
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                    }
                }
            }

            base.OnClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            this.Icon = Properties.Resources.CitaviProgramIcon;
            this.ChangeColorScheme(Drawing.ColorSchemes.Gray);
            base.OnLoad(e);
        }

        public MacroEditorForm()
        {
            this.InitializeComponent();
        }

        private ColorScheme _colorScheme = ColorSchemes.Blue;
        public ColorScheme ColorSchemeSpecial
        {
            get { return _colorScheme; }
            set
            {
                if (_colorScheme != value) _colorScheme = value;
            }
        }

        /// <summary>
        /// Gets or sets the display style of the MacroEditorDisplayStyle
        /// </summary>
        /// <value>MacroEditorDisplayStyle enumeration value.</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MacroEditorDisplayStyle DisplayStyle
        {
            get { return _displayStyle; }
            set
            {
                if (!Enum.IsDefined(typeof(MacroEditorDisplayStyle), value)) throw new ArgumentOutOfRangeException();

                if (value == _displayStyle) return;
                _displayStyle = value;
                ChangeDisplayStyle();
                macroEditor.DisplayStyle = _displayStyle;
            }
        }

        /// <summary>
        /// Gets or sets the macro code of the <see cref="macroEditor"/>.
        /// </summary>
        /// <value>The macro code.</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string MacroCode
        {
            get { return macroEditor.Text; }
            set { macroEditor.Text = value; }
        }

        /// <summary>
        /// Gets or sets the macro name.
        /// </summary>
        /// <value>The macro name.</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string MacroName
        {
            get { return macroEditor.MacroName; }
            set { macroEditor.MacroName = value; }
        }

        /// <summary>
        /// Gets or sets the macro notes.
        /// </summary>
        /// <value>The macro notes.</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string MacroNotes
        {
            get { return macroEditor.MacroNotes; }
            set { macroEditor.MacroNotes = value; }
        }

        /// <summary>
        /// Returns the <see cref="System.Windows.Forms.TextBox"/> that contains the test output messages
        /// in the Testing tab.
        /// </summary>
        /// <value>The output field.</value>
        public TextBox Output
        {
            get { return macroEditor.Output; }
        }

        /// <summary>
        /// Gets or sets the active info tab
        /// </summary>
        /// <value>The active info tab.</value>
        public MacroEditorInfoTab ActiveTab
        {
            get
            {
                return macroEditor.ActiveTab;
            }
            set
            {
                macroEditor.ActiveTab = value;
            }
        }

        /// <summary>
        /// Indicates whether to save the macro as xml.
        /// </summary>
        /// <value><c>true</c> if [save as XML]; otherwise, <c>false</c>.</value>
        internal bool SaveAsXml { get; private set; }

        #region Private Methods

        /// <summary>
        /// Changes the display style.
        /// </summary>
        private void ChangeDisplayStyle()
        {
            // Set invisibility for the save as xml button when it should not be visible.
            toolbarsManager.Tools["SaveAsXml"].SharedProps.Visible = false;

            switch (_displayStyle)
            {
                case MacroEditorDisplayStyle.CustomTemplateCondition:
                    toolbarsManager.Tools["SaveAsXml"].SharedProps.Visible = CommandLineArgs.GarretraInternal;
                    toolbarsManager.Tools["Run"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["Run"].SharedProps.Visible = false;
                    toolbarsManager.Tools["Save"].SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
                    macroEditor.DisplayStyle = MacroEditorDisplayStyle.CustomTemplateCondition;
                    break;
                case MacroEditorDisplayStyle.CustomMacroCitationComparer:
                    toolbarsManager.Tools["SaveAsXml"].SharedProps.Visible = CommandLineArgs.GarretraInternal;
                    toolbarsManager.Tools["Run"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["Run"].SharedProps.Visible = false;
                    toolbarsManager.Tools["Save"].SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
                    macroEditor.DisplayStyle = MacroEditorDisplayStyle.CustomMacroCitationComparer;
                    break;
                case MacroEditorDisplayStyle.ComponentPartFilter:
                    toolbarsManager.Tools["Run"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["Run"].SharedProps.Visible = false;
                    toolbarsManager.Tools["Save"].SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
                    macroEditor.DisplayStyle = MacroEditorDisplayStyle.ComponentPartFilter;
                    break;
                case MacroEditorDisplayStyle.Default:
                    toolbarsManager.Tools["Run"].SharedProps.Enabled = true;
                    toolbarsManager.Tools["Run"].SharedProps.Visible = true;
                    toolbarsManager.Tools["Save"].SharedProps.DisplayStyle = ToolDisplayStyle.Default;
                    macroEditor.DisplayStyle = MacroEditorDisplayStyle.Default;
                    break;
            }
        }

        /// <summary>
        /// When this method is executed, the <see cref="macroEditor"/> copies the selected part of text to the Clipboard.
        /// </summary>
        private void Copy(bool cut = false)
        {
            if (macroEditor.ContainsFocus)
            {
                if (cut)
                    macroEditor.Cut();
                else
                    macroEditor.Copy();
            }
        }

        public void DoEvents()
        {
            Application.DoEvents();
        }

        public override void Localize()
        {
            this.macroEditor.Localize();
            base.Localize();
        }

        /// <summary>
        /// When this method is executed, the <see cref="macroEditor"/> pastes the text from the Clipboard.
        /// </summary>
        private void Paste()
        {
            if (macroEditor.ContainsFocus)
            {
                macroEditor.Paste();
            }
        }

        protected async override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "Close":
                        this.Close();
                        break;
                    case "Compile":
                        this.macroEditor.Compile();
                        break;
                    case "Copy":
                        Copy();
                        break;
                    case "CollapseAllRegions":
                        this.macroEditor.CollapseAllRegions();
                        break;
                    case "Cut":
                        Copy(true);
                        break;
                    case "ExpandAllRegions":
                        this.macroEditor.ExpandAllRegions();
                        break;
                    case "HelpLiveUpdate":
                        await Program.CheckForCitaviUpdateAsync(this, true);
                        break;
                    case "HelpCitaviManual":
                    case "HelpCitaviManualShort":
                        OnlineLinks.ShowCitaviOnlineManual(this);
                        break;
                    case "HelpInfo":
                        ProjectShell.ShowAboutDialog(this);
                        break;
                    case "HelpAccount":
                        ProjectShell.OpenAccountPage();
                        break;
                    case "HelpCitaviOnlineSupport":
                    case "HelpCitaviOnlineSupportShort":
                        OnlineLinks.ShowCitaviOnlineSupport(this);
                        break;
                    case "HelpCitaviOnlineFAQ":
                    case "HelpCitaviOnlineFAQShort":
                        OnlineLinks.ShowCitaviOnlineFAQ(this);
                        break;
                    case "HelpCitaviOnline":
                        OnlineLinks.ShowCitaviOnline(this);
                        break;
                    case "Feedback":
                        OnlineLinks.ShowCitaviOnlineFeedback(this);
                        break;
                    case "Open":
                        using (var dialog = new OpenFileDialog())
                        {
                            dialog.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(InitialDirectoryContext.Macros);
                            dialog.Filter = "C# Documents (*.cs)|*.cs";
                            if (dialog.ShowDialog() != DialogResult.OK) return;
                            Program.Settings.InitialDirectories.SetInitialDirectoryContext(InitialDirectoryContext.Macros, dialog);
                            _fileName = dialog.FileName;
                        }
                        this.macroEditor.LoadFile(_fileName);
                        break;
                    case "Paste":
                        Paste();
                        break;
                    case "Redo":
                        this.macroEditor.Redo();
                        break;
                    case "Run":
                        macroEditor.Compile();
                        await macroEditor.RunAsync();
                        break;
                    case "Undo":
                        this.macroEditor.Undo();
                        break;
                    case "Save":
                        if (Save()) this.DialogResult = DialogResult.OK;
                        break;
                    case "SaveAndClose":
                        if (Save()) this.DialogResult = DialogResult.OK;
                        break;
                    case "SaveAs":
                        SaveAs();
                        break;
                    case "SaveAsXml":
                        if (Save())
                        {
                            this.SaveAsXml = true;
                            this.DialogResult = DialogResult.OK;
                        }
                        break;
                    case "ExternalReferences":
                        macroEditor.ShowExternalReferencesDialog();
                        break;
                    default:
                        HandlePerformCommandException(null, key, tool, listToolItem);
                        break;
                }

                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (System.Exception ex)
            {
                this.HandlePerformCommandException(ex, key, tool, listToolItem);
            }
        }

        /// <summary>
        /// Save the macro to a file.
        /// </summary>
        private bool Save()
        {
            switch (this._displayStyle)
            {
                case MacroEditorDisplayStyle.CustomTemplateCondition:
                case MacroEditorDisplayStyle.CustomMacroCitationComparer:
                case MacroEditorDisplayStyle.ComponentPartFilter:
                    var results = macroEditor.Compile();
                    if (results.Errors.Count == 0)
                    {
                        macroEditor.Dirty = false;
                        return true;
                    }
                    return false;
            }

            if (string.IsNullOrEmpty(_fileName))
            {
                if (SystemShutdown) return false;
                return SaveAs();
            }
            macroEditor.Save(_fileName);
            _lastFileName = _fileName;
            return true;
        }

        /// <summary>
        /// Ask the user to save the macro to a file.
        /// </summary>
        private bool SaveAs()
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(InitialDirectoryContext.Macros);
                dialog.Filter = "C# Documents (*.cs)|*.cs";
                dialog.DefaultExt = ".cs";

                if (dialog.ShowDialog() != DialogResult.OK) { return false; }
                Program.Settings.InitialDirectories.SetInitialDirectoryContext(InitialDirectoryContext.Macros, dialog);

                _fileName = dialog.FileName;
                if (string.IsNullOrEmpty(_fileName)) return false;
                macroEditor.Save(_fileName);
                _lastFileName = _fileName;
                return true;
            }
        }

        protected override void UpdateToolbars()
        {
            this.toolbarsManager.Tools["ExpandAllRegions"].SharedProps.Visible = CommandLineArgs.GarretraInternal;
            this.toolbarsManager.Tools["CollapseAllRegions"].SharedProps.Visible = CommandLineArgs.GarretraInternal;
            base.UpdateToolbars();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [GeneratedCode("Windows Forms Designer", "2010")]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Language");
            Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar_Menu = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Menu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool EditMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool BuildMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("BuildMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ToolsMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool HelpMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
            Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar_Standard = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Save = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Compile = new Infragistics.Win.UltraWinToolbars.ButtonTool("Compile");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Run = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_ExpandAllRegions = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAllRegions");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_CollapseAllRegions = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAllRegions");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_SaveAsXml = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsXml");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Open = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Save1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_SaveAs = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Close = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_HelpCitaviOnlineFAQ = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineFAQ");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_HelpInfo = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpInfo");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_HelpCitaviOnlineSupport = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineSupport");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Feedback = new Infragistics.Win.UltraWinToolbars.ButtonTool("Feedback");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_HelpCitaviOnline = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnline");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_HelpCitaviManual = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviManual");
            Infragistics.Win.Appearance appearance3_ = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool HelpMenu_ = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviManual");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineSupport");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Feedback");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_HelpInfo_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpInfo");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Compile1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Compile");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Cut = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Copy = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Paste = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Undo = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Redo = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Save2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Close1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Open1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_SaveAs1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool EditMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Undo1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Redo1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Cut1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Copy1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Paste1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Run1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool BuildMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("BuildMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Compile2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Compile");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_Run2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ToolsMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool resourceCSharpButton_ExternalReferenceTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExternalReferences");
            Infragistics.Win.UltraWinToolbars.ButtonTool csharpButton_ExternalReferenceTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExternalReferences");
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_ExpandAllRegions1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAllRegions");
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_CollapseAllRegions1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAllRegions");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ToolbarItem_SaveAsXml1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsXml");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            this.redrawPanel = new System.Windows.Forms.Panel();
            this.MacroEditorForm_Fill_Panel = new System.Windows.Forms.Panel();
            this._redrawPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._redrawPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._redrawPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._redrawPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.macroEditor = new Controls.Editors.MacroEditorControl();
            this.toolbarsManager = new ToolbarsManager(this.components);
            this.redrawPanel.SuspendLayout();
            this.MacroEditorForm_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // redrawPanel
            // 
            this.redrawPanel.Controls.Add(this.MacroEditorForm_Fill_Panel);
            this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Left);
            this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Right);
            this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Bottom);
            this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Top);
            this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redrawPanel.Location = new System.Drawing.Point(0, 0);
            this.redrawPanel.Name = "redrawPanel";
            this.redrawPanel.Size = new System.Drawing.Size(588, 514);
            this.redrawPanel.TabIndex = 0;
            // 
            // MacroEditorForm_Fill_Panel
            // 
            this.MacroEditorForm_Fill_Panel.Controls.Add(this.macroEditor);
            this.MacroEditorForm_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.MacroEditorForm_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MacroEditorForm_Fill_Panel.Location = new System.Drawing.Point(0, 77);
            this.MacroEditorForm_Fill_Panel.Name = "MacroEditorForm_Fill_Panel";
            this.MacroEditorForm_Fill_Panel.Size = new System.Drawing.Size(588, 437);
            this.MacroEditorForm_Fill_Panel.TabIndex = 0;
            // 
            // _redrawPanel_Toolbars_Dock_Area_Left
            // 
            this._redrawPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._redrawPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._redrawPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._redrawPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._redrawPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 77);
            this._redrawPanel_Toolbars_Dock_Area_Left.Name = "_redrawPanel_Toolbars_Dock_Area_Left";
            this._redrawPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 437);
            this._redrawPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // _redrawPanel_Toolbars_Dock_Area_Right
            // 
            this._redrawPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._redrawPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._redrawPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._redrawPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._redrawPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(588, 77);
            this._redrawPanel_Toolbars_Dock_Area_Right.Name = "_redrawPanel_Toolbars_Dock_Area_Right";
            this._redrawPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 437);
            this._redrawPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _redrawPanel_Toolbars_Dock_Area_Bottom
            // 
            this._redrawPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._redrawPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._redrawPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._redrawPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._redrawPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 514);
            this._redrawPanel_Toolbars_Dock_Area_Bottom.Name = "_redrawPanel_Toolbars_Dock_Area_Bottom";
            this._redrawPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(588, 0);
            this._redrawPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // _redrawPanel_Toolbars_Dock_Area_Top
            // 
            this._redrawPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._redrawPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._redrawPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._redrawPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._redrawPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._redrawPanel_Toolbars_Dock_Area_Top.Name = "_redrawPanel_Toolbars_Dock_Area_Top";
            this._redrawPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(588, 77);
            this._redrawPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // macroEditor
            // 
            this.macroEditor.Cursor = System.Windows.Forms.Cursors.Default;
            this.macroEditor.DisplayStyle = Shell.MacroEditorDisplayStyle.Default;
            this.macroEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.macroEditor.Location = new System.Drawing.Point(0, 0);
            this.macroEditor.MacroName = "";
            this.macroEditor.MacroNotes = "";
            this.macroEditor.Name = "macroEditor";
            this.macroEditor.Size = new System.Drawing.Size(588, 437);
            this.macroEditor.TabIndex = 0;
            // 
            // toolbarsManager
            //
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this.redrawPanel;
            optionSet1.AllowAllUp = false;
            this.toolbarsManager.OptionSets.Add(optionSet1);
            this.toolbarsManager.ShowFullMenusDelay = 500;
            this.toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005;
            Toolbar_Menu.DockedColumn = 0;
            Toolbar_Menu.DockedRow = 0;
            Toolbar_Menu.IsMainMenuBar = true;
            Toolbar_Menu.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FileMenu,
            EditMenu,
            BuildMenu,
            ToolsMenu,
            HelpMenu});
            Toolbar_Menu.Text = "Menu";
            // 
            // Toolbar_Standard
            // 
            Toolbar_Standard.DockedColumn = 0;
            Toolbar_Standard.DockedRow = 1;
            ToolbarItem_Compile.InstanceProps.IsFirstInGroup = true;
            ToolbarItem_ExpandAllRegions.InstanceProps.IsFirstInGroup = true;
            ToolbarItem_SaveAsXml.InstanceProps.IsFirstInGroup = true;
            Toolbar_Standard.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ToolbarItem_Save,
            ToolbarItem_Compile,
            ToolbarItem_Run,
            ToolbarItem_ExpandAllRegions,
            ToolbarItem_CollapseAllRegions,
            ToolbarItem_SaveAsXml});
            Toolbar_Standard.Text = "Standard";
            this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            Toolbar_Menu,
            Toolbar_Standard});
            FileMenu1.SharedPropsInternal.Caption = "FileMenu";
            ToolbarItem_Close.InstanceProps.IsFirstInGroup = true;
            FileMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ToolbarItem_Open,
            ToolbarItem_Save1,
            ToolbarItem_SaveAs,
            ToolbarItem_Close});
            appearance3.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.FAQ;
            ToolbarItem_HelpCitaviOnlineFAQ.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            ToolbarItem_HelpCitaviOnlineFAQ.SharedPropsInternal.Caption = "HelpCitaviOnlineFAQ";
            ToolbarItem_HelpInfo.SharedPropsInternal.Caption = "HelpInfo";
            appearance39.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Support;
            ToolbarItem_HelpCitaviOnlineSupport.SharedPropsInternal.AppearancesSmall.Appearance = appearance39;
            ToolbarItem_HelpCitaviOnlineSupport.SharedPropsInternal.Caption = "HelpCitaviOnlineSupport";
            ToolbarItem_Feedback.SharedPropsInternal.Caption = "Feedback";
            ToolbarItem_HelpCitaviOnline.SharedPropsInternal.Caption = "HelpCitaviOnline";
            appearance3_.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Manual;
            ToolbarItem_HelpCitaviManual.SharedPropsInternal.AppearancesSmall.Appearance = appearance3_;
            ToolbarItem_HelpCitaviManual.SharedPropsInternal.Caption = "HelpCitaviManual";
            ToolbarItem_HelpCitaviManual.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F1;
            HelpMenu_.SharedPropsInternal.Caption = "HelpMenu";
            ButtonTool14.InstanceProps.IsFirstInGroup = true;
            ToolbarItem_HelpInfo_.InstanceProps.IsFirstInGroup = true;
            HelpMenu_.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool14,
            ButtonTool15,
            ButtonTool16,
            ToolbarItem_HelpInfo_});
            appearance12.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Compile;
            ToolbarItem_Compile1.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            ToolbarItem_Compile1.SharedPropsInternal.Caption = "Compile";
            ToolbarItem_Compile1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            ToolbarItem_Compile1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F6;
            appearance19.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Cut;
            ToolbarItem_Cut.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            ToolbarItem_Cut.SharedPropsInternal.Caption = "Cut";
            ToolbarItem_Cut.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            appearance20.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Copy;
            ToolbarItem_Copy.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            ToolbarItem_Copy.SharedPropsInternal.Caption = "Copy";
            ToolbarItem_Copy.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            appearance21.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Paste;
            ToolbarItem_Paste.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            ToolbarItem_Paste.SharedPropsInternal.Caption = "Paste";
            ToolbarItem_Paste.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            appearance22.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Undo;
            ToolbarItem_Undo.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            ToolbarItem_Undo.SharedPropsInternal.Caption = "Undo";
            ToolbarItem_Undo.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            appearance24.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Redo;
            ToolbarItem_Redo.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            ToolbarItem_Redo.SharedPropsInternal.Caption = "Redo";
            ToolbarItem_Redo.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            appearance25.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Save;
            ToolbarItem_Save2.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
            ToolbarItem_Save2.SharedPropsInternal.Caption = "Save";
            ToolbarItem_Save2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            ToolbarItem_Close1.SharedPropsInternal.Caption = "Close";
            appearance26.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Open;
            ToolbarItem_Open1.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            ToolbarItem_Open1.SharedPropsInternal.Caption = "Open";
            ToolbarItem_Open1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            ToolbarItem_SaveAs1.SharedPropsInternal.Caption = "SaveAs";
            ToolbarItem_SaveAs1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F12;
            EditMenu1.SharedPropsInternal.Caption = "EditMenu";
            ToolbarItem_Cut1.InstanceProps.IsFirstInGroup = true;
            EditMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ToolbarItem_Undo1,
            ToolbarItem_Redo1,
            ToolbarItem_Cut1,
            ToolbarItem_Copy1,
            ToolbarItem_Paste1});
            appearance27.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Run;
            ToolbarItem_Run1.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
            ToolbarItem_Run1.SharedPropsInternal.Caption = "Run";
            ToolbarItem_Run1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            ToolbarItem_Run1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F5;
            BuildMenu1.SharedPropsInternal.Caption = "BuildMenu";
            BuildMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ToolbarItem_Compile2,
            ToolbarItem_Run2});
            ToolsMenu1.SharedPropsInternal.Caption = "ToolsMenu";
            ToolsMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            resourceCSharpButton_ExternalReferenceTool});
            csharpButton_ExternalReferenceTool.SharedPropsInternal.Caption = "ExternalReferences";
            appearance72.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ExpandAllCategories;
            ToolbarItem_ExpandAllRegions1.SharedPropsInternal.AppearancesSmall.Appearance = appearance72;
            ToolbarItem_ExpandAllRegions1.SharedPropsInternal.Caption = "ExpandAllRegions";
            appearance5.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CollapseAllCategories;
            ToolbarItem_CollapseAllRegions1.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            ToolbarItem_CollapseAllRegions1.SharedPropsInternal.Caption = "CollapseAllRegions";
            appearance29.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Export2;
            ToolbarItem_SaveAsXml1.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
            ToolbarItem_SaveAsXml1.SharedPropsInternal.Caption = "SaveAsXml";
            ToolbarItem_SaveAsXml1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            ToolbarItem_SaveAsXml1.SharedPropsInternal.Visible = false;
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FileMenu1,
            ToolbarItem_HelpCitaviOnlineFAQ,
            ToolbarItem_HelpInfo,
            ToolbarItem_HelpCitaviOnlineSupport,
            ToolbarItem_Feedback,
            ToolbarItem_HelpCitaviOnline,
            ToolbarItem_HelpCitaviManual,
            HelpMenu_,
            ToolbarItem_Compile1,
            ToolbarItem_Cut,
            ToolbarItem_Copy,
            ToolbarItem_Paste,
            ToolbarItem_Undo,
            ToolbarItem_Redo,
            ToolbarItem_Save2,
            ToolbarItem_Close1,
            ToolbarItem_Open1,
            ToolbarItem_SaveAs1,
            EditMenu1,
            ToolbarItem_Run1,
            BuildMenu1,
            ToolsMenu1,
            csharpButton_ExternalReferenceTool,
            ToolbarItem_ExpandAllRegions1,
            ToolbarItem_CollapseAllRegions1,
            ToolbarItem_SaveAsXml1});
            // 
            // MacroEditorForm
            // 
            this.ClientSize = new System.Drawing.Size(588, 514);
            this.Controls.Add(this.redrawPanel);
            this.MinimumSize = new System.Drawing.Size(450, 550);
            this.Name = "MacroEditorForm";
            this.Text = "MacroEditorForm";
            this.redrawPanel.ResumeLayout(false);
            this.MacroEditorForm_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel redrawPanel;
        private System.Windows.Forms.Panel MacroEditorForm_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Left;
        private ToolbarsManager toolbarsManager;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Bottom;
        private Controls.Editors.MacroEditorControl macroEditor;
    }
}
