namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    partial class StyleEditorForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel redrawPanel;

        private System.Windows.Forms.Panel redrawPanel_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Left;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Bottom;
        private StyleEditorControl mainStyleEditorControl;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("EditState");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Menu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplateMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ComponentPartMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UploadCitationStyle");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("GoTo");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UploadCitationStyle");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ManageDerivedCitationStyles");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CitationStyleProperties");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowCitationStyleAnalysis");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SetTemplateUseCaseEditStateMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ComponentPartMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewComponentPart");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ComponentPartFromBackOffice");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditComponentPart");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DuplicateComponentPart");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewComponentPart");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditComponentPart");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool11 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplateMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewTemplate");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditTemplate");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveTemplateUp");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveTemplateDown");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewTemplate");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditTemplate");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool12 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("GoTo");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool13 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditStateMenu");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditStateNone", "EditState");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditStateNotNeeded", "EditState");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditStateUnderConstruction", "EditState");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditStateNeedsReview", "EditState");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditStateCompleted", "EditState");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditStateNone", "EditState");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditStateNotNeeded", "EditState");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditStateUnderConstruction", "EditState");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditStateNeedsReview", "EditState");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditStateCompleted", "EditState");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool14 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("UseCaseEditInheritFrom");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UseCaseInheritFromGoTo");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("UseCaseInheritFromNone", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool15 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("UseCaseInhertFromListPopup");
			Infragistics.Win.UltraWinToolbars.ListTool listTool1;
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UseCaseInheritFromGoTo");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool16 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("UseCaseInhertFromListPopup");
			Infragistics.Win.UltraWinToolbars.ListTool listTool2 = new Infragistics.Win.UltraWinToolbars.ListTool("UseCaseList");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("UseCaseInheritFromNone", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool17 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitationStyleEditorManual");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnline");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineFAQ");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineSupport");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Feedback");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitationStyleEditorManual");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineFAQ");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnline");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineSupport");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Feedback");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DuplicateComponentPart");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CitationStyleProperties");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool18 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SetTemplateUseCaseEditStateMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetTemplateUseCaseEditStateNone");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetTemplateUseCaseEditStateNotNeeded");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetTemplateUseCaseEditStateUnderConstruction");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetTemplateUseCaseEditStateNeedsReview");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetTemplateUseCaseEditStateCompleted");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetTemplateUseCaseEditStateNone");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetTemplateUseCaseEditStateNotNeeded");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetTemplateUseCaseEditStateUnderConstruction");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetTemplateUseCaseEditStateNeedsReview");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetTemplateUseCaseEditStateCompleted");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveTemplateUp");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveTemplateDown");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool77 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowTestForm");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool78 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UploadCitationStyle");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool79 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowCitationStyleAnalysis");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool80 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ManageDerivedCitationStyles");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ComponentPartFromBackOffice");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.redrawPanel_Fill_Panel = new System.Windows.Forms.Panel();
			this.mainStyleEditorControl = new ZenlaNia.Citavi.Shell.StyleEditor.StyleEditorControl();
			this._redrawPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._redrawPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._redrawPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._redrawPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.redrawPanel.SuspendLayout();
			this.redrawPanel_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// redrawPanel
			// 
			this.redrawPanel.Controls.Add(this.redrawPanel_Fill_Panel);
			this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Left);
			this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Right);
			this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Bottom);
			this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Top);
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(0, 0);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(934, 464);
			this.redrawPanel.TabIndex = 0;
			// 
			// redrawPanel_Fill_Panel
			// 
			this.redrawPanel_Fill_Panel.Controls.Add(this.mainStyleEditorControl);
			this.redrawPanel_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.redrawPanel_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel_Fill_Panel.Location = new System.Drawing.Point(0, 48);
			this.redrawPanel_Fill_Panel.Name = "redrawPanel_Fill_Panel";
			this.redrawPanel_Fill_Panel.Size = new System.Drawing.Size(934, 416);
			this.redrawPanel_Fill_Panel.TabIndex = 0;
			// 
			// mainStyleEditorControl
			// 
			this.mainStyleEditorControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainStyleEditorControl.LastCitationStyleSettingsInitialTabPage = ZenlaNia.Citavi.Shell.CitationStyleSettingsDialogTab.HelpText;
			this.mainStyleEditorControl.Location = new System.Drawing.Point(0, 0);
			this.mainStyleEditorControl.LookupProject = null;
			this.mainStyleEditorControl.MinimumSize = new System.Drawing.Size(600, 400);
			this.mainStyleEditorControl.Name = "mainStyleEditorControl";
			this.mainStyleEditorControl.PreviewAllReferences = false;
			this.mainStyleEditorControl.PreviewCompleteRuleSet = false;
			this.mainStyleEditorControl.PreviewHighlightActiveComponent = false;
			this.mainStyleEditorControl.Size = new System.Drawing.Size(934, 416);
			this.mainStyleEditorControl.TabIndex = 0;
			// 
			// _redrawPanel_Toolbars_Dock_Area_Left
			// 
			this._redrawPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._redrawPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._redrawPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._redrawPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._redrawPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 48);
			this._redrawPanel_Toolbars_Dock_Area_Left.Name = "_redrawPanel_Toolbars_Dock_Area_Left";
			this._redrawPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 416);
			this._redrawPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this.redrawPanel;
			optionSet1.AllowAllUp = false;
			this.toolbarsManager.OptionSets.Add(optionSet1);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.IsMainMenuBar = true;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4,
            popupMenuTool5});
			ultraToolbar1.Text = "Menu";
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 1;
			buttonTool5.InstanceProps.IsFirstInGroup = true;
			buttonTool8.InstanceProps.IsFirstInGroup = true;
			buttonTool9.InstanceProps.IsFirstInGroup = true;
			popupMenuTool6.InstanceProps.IsFirstInGroup = true;
			ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            popupMenuTool6});
			ultraToolbar2.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
			popupMenuTool7.SharedPropsInternal.Caption = "FileMenu";
			buttonTool13.InstanceProps.IsFirstInGroup = true;
			buttonTool17.InstanceProps.IsFirstInGroup = true;
			buttonTool19.InstanceProps.IsFirstInGroup = true;
			popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool19});
			popupMenuTool8.SharedPropsInternal.Caption = "EditMenu";
			buttonTool22.InstanceProps.IsFirstInGroup = true;
			buttonTool25.InstanceProps.IsFirstInGroup = true;
			popupMenuTool9.InstanceProps.IsFirstInGroup = true;
			popupMenuTool8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            buttonTool26,
            popupMenuTool9});
			appearance1.Image = Shell.Properties.Resources.Cut;
			buttonTool27.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
			buttonTool27.SharedPropsInternal.Caption = "Cut";
			buttonTool27.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			appearance2.Image = Shell.Properties.Resources.Copy;
			buttonTool28.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
			buttonTool28.SharedPropsInternal.Caption = "Copy";
			buttonTool28.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			appearance3.Image = Shell.Properties.Resources.Paste;
			buttonTool29.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
			buttonTool29.SharedPropsInternal.Caption = "Paste";
			buttonTool29.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			appearance4.Image = Shell.Properties.Resources.Undo;
			buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
			buttonTool30.SharedPropsInternal.Caption = "Undo";
			buttonTool30.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			appearance5.Image = Shell.Properties.Resources.Redo;
			buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
			buttonTool31.SharedPropsInternal.Caption = "Redo";
			buttonTool31.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			buttonTool32.SharedPropsInternal.Caption = "SelectAll";
			buttonTool32.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			appearance6.Image = Shell.Properties.Resources.Save;
			buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
			buttonTool33.SharedPropsInternal.Caption = "Save";
			buttonTool33.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			buttonTool34.SharedPropsInternal.Caption = "Close";
			appearance7.Image = Shell.Properties.Resources.Open;
			buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
			buttonTool35.SharedPropsInternal.Caption = "Open";
			buttonTool35.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			appearance8.Image = Shell.Properties.Resources.CitationStyleAdd;
			buttonTool36.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
			buttonTool36.SharedPropsInternal.Caption = "New";
			buttonTool36.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			popupMenuTool10.SharedPropsInternal.Caption = "ComponentPartMenu";
			buttonTool39.InstanceProps.IsFirstInGroup = true;
			popupMenuTool10.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool37,
            buttonTool38,
            buttonTool39,
            buttonTool40});
			buttonTool41.SharedPropsInternal.Caption = "NewComponentPart";
			buttonTool42.SharedPropsInternal.Caption = "EditComponentPart";
			popupMenuTool11.SharedPropsInternal.Caption = "TemplateMenu";
			buttonTool45.InstanceProps.IsFirstInGroup = true;
			popupMenuTool11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool43,
            buttonTool44,
            buttonTool45,
            buttonTool46});
			buttonTool47.SharedPropsInternal.Caption = "NewTemplate";
			appearance9.Image = Shell.Properties.Resources.Delete;
			buttonTool48.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
			buttonTool48.SharedPropsInternal.Caption = "Delete";
			buttonTool48.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
			buttonTool49.SharedPropsInternal.Caption = "EditTemplate";
			popupMenuTool12.SharedPropsInternal.Caption = "GoTo";
			popupMenuTool13.SharedPropsInternal.Caption = "EditStateMenu";
			stateButtonTool1.Checked = true;
			stateButtonTool2.InstanceProps.IsFirstInGroup = true;
			stateButtonTool3.InstanceProps.IsFirstInGroup = true;
			popupMenuTool13.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool1,
            stateButtonTool2,
            stateButtonTool3,
            stateButtonTool4,
            stateButtonTool5});
			stateButtonTool6.Checked = true;
			stateButtonTool6.OptionSetKey = "EditState";
			stateButtonTool6.SharedPropsInternal.Caption = "EditStateNone";
			stateButtonTool7.OptionSetKey = "EditState";
			stateButtonTool7.SharedPropsInternal.Caption = "EditStateNotNeeded";
			stateButtonTool8.OptionSetKey = "EditState";
			stateButtonTool8.SharedPropsInternal.Caption = "EditStateUnderConstruction";
			stateButtonTool9.OptionSetKey = "EditState";
			stateButtonTool9.SharedPropsInternal.Caption = "EditStateNeedsReview";
			stateButtonTool10.OptionSetKey = "EditState";
			stateButtonTool10.SharedPropsInternal.Caption = "EditStateCompleted";
			buttonTool50.SharedPropsInternal.Caption = "SaveAs";
			popupMenuTool14.SharedPropsInternal.Caption = "UseCaseEditInheritFrom";
			popupMenuTool14.SharedPropsInternal.ShowInCustomizer = false;
			stateButtonTool11.InstanceProps.IsFirstInGroup = true;
			stateButtonTool11.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			popupMenuTool14.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool51,
            stateButtonTool11,
            popupMenuTool15});
			listTool1 = new Infragistics.Win.UltraWinToolbars.ListTool("UseCaseList");
			listTool1.SharedPropsInternal.Caption = "UseCaseList";
			listTool1.SharedPropsInternal.ShowInCustomizer = false;
			buttonTool52.SharedPropsInternal.Caption = "UseCaseInheritFromGoTo";
			buttonTool52.SharedPropsInternal.ShowInCustomizer = false;
			popupMenuTool16.SharedPropsInternal.Caption = "UseCaseInhertFromListPopup";
			popupMenuTool16.SharedPropsInternal.ShowInCustomizer = false;
			popupMenuTool16.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            listTool2});
			stateButtonTool12.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool12.SharedPropsInternal.Caption = "UseCaseInheritFromNone";
			stateButtonTool12.SharedPropsInternal.ShowInCustomizer = false;
			popupMenuTool17.SharedPropsInternal.Caption = "HelpMenu";
			buttonTool54.InstanceProps.IsFirstInGroup = true;
			popupMenuTool17.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool53,
            buttonTool54,
            buttonTool55,
            buttonTool57,
            buttonTool56});
			buttonTool58.SharedPropsInternal.Caption = "HelpCitationStyleEditorManual";
			buttonTool58.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F1;
			buttonTool59.SharedPropsInternal.Caption = "HelpCitaviOnlineFAQ";
			buttonTool60.SharedPropsInternal.Caption = "HelpCitaviOnline";
			buttonTool61.SharedPropsInternal.Caption = "HelpCitaviOnlineSupport";
			buttonTool62.SharedPropsInternal.Caption = "Feedback";
			buttonTool63.SharedPropsInternal.Caption = "DuplicateComponentPart";
			buttonTool64.SharedPropsInternal.Caption = "CitationStyleProperties";
			popupMenuTool18.SharedPropsInternal.Caption = "SetTemplateUseCaseEditStateMenu";
			popupMenuTool18.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool65,
            buttonTool66,
            buttonTool67,
            buttonTool68,
            buttonTool69});
			appearance10.Image = Shell.Properties.Resources.EditStateNone;
			buttonTool70.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
			buttonTool70.SharedPropsInternal.Caption = "SetTemplateUseCaseEditStateNone";
			appearance11.Image = Shell.Properties.Resources.EditStateNotNeeded;
			buttonTool71.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
			buttonTool71.SharedPropsInternal.Caption = "SetTemplateUseCaseEditStateNotNeeded";
			appearance12.Image = Shell.Properties.Resources.EditStateUnderConstruction;
			buttonTool72.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
			buttonTool72.SharedPropsInternal.Caption = "SetTemplateUseCaseEditStateUnderConstruction";
			appearance13.Image = Shell.Properties.Resources.EditStateNeedsReview;
			buttonTool73.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
			buttonTool73.SharedPropsInternal.Caption = "SetTemplateUseCaseEditStateNeedsReview";
			appearance14.Image = Shell.Properties.Resources.EditStateCompleted;
			buttonTool74.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
			buttonTool74.SharedPropsInternal.Caption = "SetTemplateUseCaseEditStateCompleted";
			appearance15.Image =Shell.Properties.Resources.ArrowBlueUp;
			buttonTool75.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
			buttonTool75.SharedPropsInternal.Caption = "MoveTemplateUp";
			appearance16.Image = Shell.Properties.Resources.ArrowBlueDown;
			buttonTool76.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
			buttonTool76.SharedPropsInternal.Caption = "MoveTemplateDown";
			buttonTool77.SharedPropsInternal.Caption = "ShowTestForm";
			appearance17.Image = Shell.Properties.Resources.CloudUp;
			buttonTool78.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
			buttonTool78.SharedPropsInternal.Caption = "UploadCitationStyle";
			buttonTool79.SharedPropsInternal.Caption = "ShowCitationStyleAnalysis";
			buttonTool80.SharedPropsInternal.Caption = "ManageDerivedCitationStyles";
			appearance18.Image = Shell.Properties.Resources.CloudDownload_Black;
			buttonTool81.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
			buttonTool81.SharedPropsInternal.Caption = "ComponentPartFromBackOffice";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool7,
            popupMenuTool8,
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
            popupMenuTool10,
            buttonTool41,
            buttonTool42,
            popupMenuTool11,
            buttonTool47,
            buttonTool48,
            buttonTool49,
            popupMenuTool12,
            popupMenuTool13,
            stateButtonTool6,
            stateButtonTool7,
            stateButtonTool8,
            stateButtonTool9,
            stateButtonTool10,
            buttonTool50,
            popupMenuTool14,
            listTool1,
            buttonTool52,
            popupMenuTool16,
            stateButtonTool12,
            popupMenuTool17,
            buttonTool58,
            buttonTool59,
            buttonTool60,
            buttonTool61,
            buttonTool62,
            buttonTool63,
            buttonTool64,
            popupMenuTool18,
            buttonTool70,
            buttonTool71,
            buttonTool72,
            buttonTool73,
            buttonTool74,
            buttonTool75,
            buttonTool76,
            buttonTool77,
            buttonTool78,
            buttonTool79,
            buttonTool80,
            buttonTool81});
			this.toolbarsManager.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.toolbarsManager_BeforeToolDropdown);
			// 
			// _redrawPanel_Toolbars_Dock_Area_Right
			// 
			this._redrawPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._redrawPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._redrawPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._redrawPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._redrawPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(934, 48);
			this._redrawPanel_Toolbars_Dock_Area_Right.Name = "_redrawPanel_Toolbars_Dock_Area_Right";
			this._redrawPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 416);
			this._redrawPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _redrawPanel_Toolbars_Dock_Area_Bottom
			// 
			this._redrawPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._redrawPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._redrawPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._redrawPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._redrawPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 464);
			this._redrawPanel_Toolbars_Dock_Area_Bottom.Name = "_redrawPanel_Toolbars_Dock_Area_Bottom";
			this._redrawPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(934, 0);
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
			this._redrawPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(934, 48);
			this._redrawPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// StyleEditorForm
			// 
			this.ClientSize = new System.Drawing.Size(934, 464);
			this.Controls.Add(this.redrawPanel);
			this.MinimumSize = new System.Drawing.Size(950, 500);
			this.Name = "StyleEditorForm";
			this.Text = "Citavi Zitationsstil-Editor";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.redrawPanel.ResumeLayout(false);
			this.redrawPanel_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
