/*
 * Runs the citation style editor window around one StyleEditorControl and routes every toolbar and
 * menu command to it. Commands arrive as tool keys in PerformCommand. Simple keys act on the
 * focused control, file keys open, create or save styles, and the rest edit templates, component
 * parts and use-case inheritance. UpdateToolbars enables and disables tools for the focused
 * control, and RefreshGoToAndInheritMenu rebuilds the dynamic GoTo menu whenever the edited style
 * changes. The form keeps two style objects: the one loaded or saved (_citationStyleEdited) and
 * the working object shown in the editor control. Save reconciles the two and registers the result
 * with the engine's style manager.
 */
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ComponentPart = ZenlaNia.Citavi.Citations.ComponentPart;
using ConditionalTemplate = ZenlaNia.Citavi.Citations.ConditionalTemplate;
using DialogResult = System.Windows.Forms.DialogResult;
using FallbackTemplate = ZenlaNia.Citavi.Citations.FallbackTemplate;
using MessageBox = System.Windows.Forms.MessageBox;
using Template = ZenlaNia.Citavi.Citations.Template;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    using StyleEditor = ZenlaNia.Resources.StyleEditor;

    public partial class StyleEditorForm : FormBase
    {

        #region Fields
        /// <summary>
        /// The style as loaded from or saved to disk. The editor control works on the object
        /// returned by CopyProductiveStyleToWorkingClone, not on this one, so this field changes
        /// only through the CitationStyleEdited setter and the plain-save path in Save.
        /// </summary>
        private CitationStyle _citationStyleEdited;
        /// <summary>
        /// When false, OnClosing skips the save-changes prompt entirely, so a dirty style is closed
        /// without asking.
        /// </summary>
        private bool _askForQuit = true;
        /// <summary>
        /// Static backing field for DummyHelpParentForm, so every instance of this form shares one
        /// lazily created Form.
        /// </summary>
        private static Form _dummyHelpParentForm;
        #endregion Fields


        #region Constructors

        /// <summary>
        /// The designer builds the panels, dock areas and all toolbar tools first. Scaling then
        /// runs only at run time, because the designer hosts the form without a running engine.
        /// </summary>
        public StyleEditorForm()
        {
            InitializeComponent();

            // Skipped in the designer so that the scaling logic never runs inside the design
            // surface.
            if (!ZenlaNia.Environment.DesignTime)
            {
                ApplyScaling();
            }
        }
        #endregion Constructors


        #region Properties

        /// <summary>
        /// Lets callers suppress the unsaved-changes question in OnClosing, for example when they
        /// close the form themselves after handling the style.
        /// </summary>
        internal bool AskForQuit
        {
            get
            {
                return _askForQuit;
            }
            set
            {
                _askForQuit = value;
            }
        }
        /// <summary>
        /// Returns the editor control's working object, not _citationStyleEdited. It yields null
        /// while the control does not exist yet or has no style loaded.
        /// </summary>
        internal CitationStyle CitationStyle
        {
            get
            {
                if (mainStyleEditorControl == null)
                    return null;
                return mainStyleEditorControl.CitationStyle;
            }
        }
        /// <summary>
        /// Assigning a style is what loads it into the editor. The setter rejects null, ignores the
        /// same instance, and otherwise hands the editor a working clone, reports compile errors,
        /// and updates the window title.
        /// </summary>
        internal CitationStyle CitationStyleEdited
        {
            get
            {
                return _citationStyleEdited;
            }
            set
            {
                // A null style is refused with ArgumentNullException. Callers such as New, Open
                // and Save always pass a constructed style.
                if (value == null)
                    throw new ArgumentNullException("CitationStyle");

                // Reassigning the current instance is a no-op. Without this check the editor would
                // get a fresh working clone and any unsaved edits in the old one would be
                // discarded.
                if (value == _citationStyleEdited)
                    return;

                // Stored before the clone is made, so LocalizeFormText below already sees the new
                // file name.
                _citationStyleEdited = value;

                Telemetry.TrackTrace("StyleEditorForm.SetCitationStyle",
                    ("_originalCitationStyle Name", value.Name),
                    ("_originalCitationStyle File", value.FileName));

                // The editor control only ever receives the result of
                // CopyProductiveStyleToWorkingClone. Save later calls
                // CopyWorkingCloneBackToProductiveStyle on _citationStyleEdited to bring edits
                // back.
                this.mainStyleEditorControl.CitationStyle = _citationStyleEdited.CopyProductiveStyleToWorkingClone();

                // Runs against the working object just installed. It shows a message only for
                // builds with the GarretraInternal flag and only when errors exist, because
                // showErrorsOnly defaults to true.
                this.ShowCitationStyleCompileResults(this.mainStyleEditorControl.CitationStyle);

                Telemetry.TrackTrace("StyleEditorForm.SetCitationStyle",
                    ("mainStyleEditor.CitationStyle Name", mainStyleEditorControl.CitationStyle.Name),
                    ("mainStyleEditor.CitationStyle File", mainStyleEditorControl.CitationStyle.FileName));

                // Refreshes the title bar so it shows the new file name or the new-style caption.
                LocalizeFormText();
            }
        }
        /// <summary>
        /// Created on first access and then reused by every instance of the form through the static
        /// field.
        /// </summary>
        private static Form DummyHelpParentForm
        {
            get
            {
                if (_dummyHelpParentForm == null)
                {
                    _dummyHelpParentForm = new Form();
                }
                return _dummyHelpParentForm;
            }
        }
        public StyleEditorControl StyleEditorControl
        {
            get
            {
                return mainStyleEditorControl;
            }
        }
        /// <summary>
        /// Restricts the UI to two languages: "de" when the engine's configured UI culture has the
        /// two-letter name de (compared ignoring case), otherwise "en". "en" is also used in the
        /// designer or when no engine exists. For example, a configured culture of de-AT gives
        /// "de", and fr-FR gives "en".
        /// </summary>
        private System.Globalization.CultureInfo UICulture
        {
            get
            {
                if (!ZenlaNia.Environment.DesignTime)
                {
                    // Without an engine there are no settings to read, so English is returned
                    // instead of touching Program.Engine.Settings.
                    if (Program.Engine == null)
                        return System.Globalization.CultureInfo.GetCultureInfo("en");
                    else if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
                    {
                        return System.Globalization.CultureInfo.GetCultureInfo("de");
                    }
                    else
                    {
                        return System.Globalization.CultureInfo.GetCultureInfo("en");
                    }
                }
                else
                {
                    return System.Globalization.CultureInfo.GetCultureInfo("en");
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Intercepts closing to protect unsaved edits. The question is asked only when a style is
        /// loaded, it is dirty, Windows is not shutting down, and AskForQuit is true.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!ZenlaNia.Environment.DesignTime)
            {
                // SystemShutdown is checked so a Windows shutdown is never held up by a modal
                // dialog.
                if (this.mainStyleEditorControl.CitationStyle != null &&
                    this.mainStyleEditorControl.CitationStyle.Dirty &&
                    !SystemShutdown &&
                    this.AskForQuit)
                {
                    var ds = MessageBox.Show(this, StyleEditor.SaveChanges, this.ProductName, MessageBoxButtons.YesNoCancel);

                    switch (ds)
                    {
                        case DialogResult.Yes:
                            // Yes keeps calling Save until it succeeds. Each failure offers Retry
                            // or Cancel, and a cancelled save dialog inside Save also counts as a
                            // failure here.
                            while (!Save())
                            {
                                if (MessageBox.Show(this, StyleEditor.CitationStyleChangesCouldNotBeSaved, this.ProductName, MessageBoxButtons.RetryCancel,
                                    MessageBoxIcon.Exclamation) != DialogResult.Retry)
                                {
                                    // Declining the retry only leaves the loop. e.Cancel stays
                                    // unset, so the form still closes with the changes unsaved.
                                    break;
                                }
                            }

                            break;

                        case DialogResult.No:
                            break;

                        // Cancel is the only answer that keeps the form open.
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                    }

                }
            }

            base.OnClosing(e);
        }
        /// <summary>
        /// Load-time setup runs only at run time: icon, toolbar adjustments, the style-changed
        /// subscription, and the first build of the GoTo menu.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!ZenlaNia.Environment.DesignTime)
            {
                Icon = Properties.Resources.CitaviProgramIcon;

                // Must run before any command can fire, because it hides the internal-only tools
                // and sets the template move shortcuts.
                Initialize();

                // The handler rebuilds the GoTo menu and restores the last tab whenever the editor
                // control swaps its style. Subscribing here means a style assigned before load
                // does not reach the handler, which is why the check below exists.
                this.mainStyleEditorControl.CitationStyleChanged += mainStyleEditor_CitationStyleChanged;

                // Covers a style that was assigned before the form loaded. For it the menu is
                // built and the last-used template use case is selected here directly.
                if (this.mainStyleEditorControl.CitationStyle != null)
                {
                    RefreshGoToAndInheritMenu();
                    GoToLastTemplateUseCase();
                }
            }
            base.OnLoad(e);
        }
        /// <summary>
        /// Whatever scheme is requested, the base class always receives the blue scheme, so this
        /// window does not follow the application's color setting.
        /// </summary>
        protected override void ChangeColorScheme(ZenlaNia.Drawing.ColorScheme colorScheme)
        {
            base.ChangeColorScheme(ZenlaNia.Drawing.ColorSchemes.Blue);
        }
        /// <summary>
        /// One-time toolbar tuning that cannot be expressed in the designer file: visibility
        /// depends on a command-line flag, and the shortcuts use arrow keys.
        /// </summary>
        private void Initialize()
        {
            if (!ZenlaNia.Environment.DesignTime)
            {
                try
                {
                    // Tool events are switched off while properties are changed, so setting
                    // Visible or Shortcut does not raise tool events. The finally block turns them
                    // on again even if a tool key is missing.
                    this.toolbarsManager.EventManager.AllEventsEnabled = false;

                    // The three upload, derived-style and analysis tools appear only when the
                    // GarretraInternal flag is set. Their commands in PerformCommand check the
                    // same flag again.
                    this.toolbarsManager.Tools["UploadCitationStyle"].SharedProps.Visible = CommandLineArgs.GarretraInternal;
                    this.toolbarsManager.Tools["ManageDerivedCitationStyles"].SharedProps.Visible = CommandLineArgs.GarretraInternal;
                    this.toolbarsManager.Tools["ShowCitationStyleAnalysis"].SharedProps.Visible = CommandLineArgs.GarretraInternal;

                    // Keys.Control | Keys.Down is cast to Shortcut because the designer's Shortcut
                    // enum has no arrow-key members. The numeric value of the key combination is
                    // what the toolbar matches.
                    this.toolbarsManager.Tools["MoveTemplateDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Down);
                    this.toolbarsManager.Tools["MoveTemplateUp"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Up);
                }
                finally
                {
                    this.toolbarsManager.EventManager.AllEventsEnabled = true;
                }
            }
        }
        /// <summary>
        /// Relocalizes the whole window inside BeginUpdate/EndUpdate: dynamic menus, the editor
        /// control, and owned component part editors. The base call comes last, after the update
        /// block has ended.
        /// </summary>
        public override void Localize()
        {
            try
            {
                this.BeginUpdate();

                // The GoTo and inherit menus are built from localized use-case names, so they are
                // rebuilt to pick up the new language. This is only possible while a style is
                // loaded.
                if (this.mainStyleEditorControl.CitationStyle != null)
                {
                    RefreshGoToAndInheritMenu();
                }
                mainStyleEditorControl.Localize();
                // Only owned windows of type ComponentPartEditorForm are relocalized here. Other
                // owned forms are left to whatever handles them.
                foreach (System.Windows.Forms.Form form in this.OwnedForms)
                {
                    if (form is ComponentPartEditorForm componentPartEditorForm)
                        componentPartEditorForm.Localize();
                }
            }
            finally
            {
                this.EndUpdate();
            }

            // Runs after EndUpdate, so the base class's own toolbar and text localization is not
            // suppressed by the update block.
            base.Localize();
        }
        /// <summary>
        /// Builds the title from three cases. With no editor style it shows the plain editor name.
        /// With an edited style that has no file name it shows "new style - editor". Otherwise it
        /// shows the file name without its folder, for example "MyStyle.ccs - editor".
        /// </summary>
        public override void LocalizeFormText()
        {
            // This branch tests the editor's working object, while the later branches read
            // _citationStyleEdited, so both are expected to be set together by the
            // CitationStyleEdited setter.
            if (this.mainStyleEditorControl == null || this.mainStyleEditorControl.CitationStyle == null)
            {
                Text = StyleEditor.StyleEditorForm;
            }
            else if (String.IsNullOrEmpty(_citationStyleEdited.FileName))
            {
                Text = string.Format("{0} - {1}", StyleEditor.NewCitationStyle, StyleEditor.StyleEditorForm);
            }
            else
            {
                // Path.GetFileName removes the directory, so only the file name and extension
                // appear in the title.
                Text = string.Format("{0} - {1}", Path.GetFileName(_citationStyleEdited.FileName), StyleEditor.StyleEditorForm);
            }
        }
        /// <summary>
        /// At run time toolbar captions are looked up in UICulture, which is limited to German or
        /// English. In the designer the base overload without a culture is used.
        /// </summary>
        protected override void LocalizeToolbars()
        {
            if (ZenlaNia.Environment.DesignTime)
                base.LocalizeToolbars();
            else
                base.LocalizeToolbars(UICulture);
        }
        /// <summary>
        /// Rebuilds the dynamic tools from the bibliography rule set: items in the UseCaseList list
        /// tool, one GoTo button per template use case, and a submenu for each run of consecutive
        /// use cases sharing a reference type. Stale generated tools are removed first, so calling
        /// it repeatedly does not duplicate keys.
        /// </summary>
        private void RefreshGoToAndInheritMenu()
        {
            try
            {
                // BeginInit and disabled events keep the toolbar manager from relaying out or
                // raising events for every single add and remove. Both are undone in the finally
                // block, even on the early return below.
                this.toolbarsManager.BeginInit();
                this.toolbarsManager.EventManager.AllEventsEnabled = false;

                // The list in the inherit-from popup is emptied first and refilled below with one
                // item per use case.
                var useCaseList = (ListTool)this.toolbarsManager.Tools["UseCaseList"];
                useCaseList.ListToolItems.Clear();

                var toolsToRemove = new List<ToolBase>();
                // Generated tools are found by their key prefixes. They are collected first and
                // removed afterwards, because removing from Tools while enumerating it would
                // change the collection during the loop.
                foreach (ToolBase tool in this.toolbarsManager.Tools)
                {
                    if (tool.Key.StartsWith("GoToUseCaseButtonTool") || tool.Key.StartsWith("GoToUseCasePopupMenuTool"))
                    {
                        toolsToRemove.Add(tool);
                    }
                }
                foreach (var tool in toolsToRemove)
                {
                    this.toolbarsManager.Tools.Remove(tool);
                }

                // Returning here still runs the finally block. Without a style, the menu stays
                // empty after the clean-up above.
                if (this.mainStyleEditorControl.CitationStyle == null)
                    return;

                var culture = UICulture;

                // The sort order, which depends on the culture, decides the menu order and also
                // the grouping below, since only neighbouring entries are merged into a submenu.
                var templateUseCases = this.mainStyleEditorControl.CitationStyle.BibliographyRuleSet.GetTemplateUseCasesSorted(culture);

                ButtonTool goToButtonTool;
                PopupMenuTool goToPopupMenuTool = null;
                TemplateUseCase templateUseCase;
                var toolsToAdd = new List<ToolBase>();
                var gotoMenuToAdd = new List<ToolBase>();
                // Every use case gets a list item and a GoTo button. The button goes straight into
                // GoTo, or is reached through a reference-type submenu, depending on its
                // neighbours. For example, with sorted use cases A and B of type Book and C of
                // type Article: A creates the Book submenu, B is skipped at top level, and C
                // clears the submenu and is added directly.
                for (int i = 0; i < templateUseCases.Count; i++)
                {
                    templateUseCase = templateUseCases[i];

                    // List item keys have the form "UseCaseListToolItem_<use case key>". The
                    // inherit handler in PerformCommand splits on '_' and reads index 1 to find
                    // the use case again.
                    useCaseList.ListToolItems.Add(string.Format("UseCaseListToolItem_{0}", templateUseCase.Key), templateUseCase.GetNameLocalized(culture).ToToolbarString());

                    // The key prefix is what the removal pass above and the GoToUseCaseButtonTool
                    // branch in PerformCommand recognise. The Tag carries the TemplateUseCase that
                    // the command jumps to.
                    goToButtonTool = new ButtonTool("GoToUseCaseButtonTool" + templateUseCase.Key);
                    goToButtonTool.SharedProps.Tag = templateUseCase;
                    goToButtonTool.SharedProps.AppearancesSmall.Appearance.Image = templateUseCase.EditStateIcon.ScaleBitmap();
                    goToButtonTool.SharedProps.Caption = templateUseCase.GetNameLocalized(culture).ToToolbarString();
                    toolsToAdd.Add(goToButtonTool);

                    // A submenu is opened only when none is open and the next sorted entry has the
                    // same reference type. A reference type with a single use case therefore never
                    // gets a submenu.
                    if (goToPopupMenuTool == null &&
                        i < templateUseCases.Count - 1 &&
                        templateUseCases[i + 1].ReferenceType == templateUseCase.ReferenceType)
                    {
                        goToPopupMenuTool = new PopupMenuTool("GoToUseCasePopupMenuTool" + templateUseCase.ReferenceType.ReferenceTypeId.ToString());
                        goToPopupMenuTool.SharedProps.Caption = templateUseCase.ReferenceType.GetNameLocalizedAsChild(culture).ToToolbarString();
                        toolsToAdd.Add(goToPopupMenuTool);
                        gotoMenuToAdd.Add(goToPopupMenuTool);
                    }
                    else if (goToPopupMenuTool != null)
                    {
                        // The open submenu ends as soon as a use case with another reference type
                        // appears. That use case's button is then placed directly in GoTo.
                        if (goToPopupMenuTool.Key != "GoToUseCasePopupMenuTool" + templateUseCase.ReferenceType.ReferenceTypeId.ToString())
                        {
                            goToPopupMenuTool = null;
                            gotoMenuToAdd.Add(goToButtonTool);
                        }
                    }
                    else
                    {
                        // No submenu is open and none was started, so the button is added directly
                        // to GoTo.
                        gotoMenuToAdd.Add(goToButtonTool);
                    }
                }

                // The tools are registered with the manager first. The GoTo menu and the submenus
                // add them below by key, which requires the keys to exist already.
                var toadd = new ToolBase[toolsToAdd.Count];
                toolsToAdd.CopyTo(toadd);
                this.toolbarsManager.Tools.AddRange(toadd);

                // Only keys are collected, because AddToolRange on a popup menu references tools
                // that already exist by key instead of taking tool objects.
                var gotoMenuToAddKeys = new string[gotoMenuToAdd.Count];
                for (int i = 0; i < gotoMenuToAdd.Count; i++)
                    gotoMenuToAddKeys.SetValue(gotoMenuToAdd[i].Key, i);

                ((PopupMenuTool)this.toolbarsManager.Tools["GoTo"]).Tools.AddToolRange(gotoMenuToAddKeys);

                // Fills each reference-type submenu. Every use case whose type has a generated
                // submenu is added to it by key, including the first one that created the submenu.
                foreach (var templateUseCase2 in templateUseCases)
                {
                    if (this.toolbarsManager.Tools.Exists("GoToUseCasePopupMenuTool" + templateUseCase2.ReferenceType.ReferenceTypeId.ToString()))
                        ((PopupMenuTool)this.toolbarsManager.Tools["GoToUseCasePopupMenuTool" + templateUseCase2.ReferenceType.ReferenceTypeId.ToString()]).Tools.AddTool("GoToUseCaseButtonTool" + templateUseCase2.Key);
                }
            }
            finally
            {
                // Events come back before EndInit, matching the order in which they were switched
                // off, so the rebuilt tools are live when layout resumes.
                this.toolbarsManager.EventManager.AllEventsEnabled = true;
                this.toolbarsManager.EndInit();
            }
        }
        /// <summary>
        /// A plain save. Callers such as OnClosing, New and Open use the returned bool to decide
        /// whether to go on.
        /// </summary>
        internal bool Save()
        {
            return Save(false);
        }
        /// <summary>
        /// Writes the edited style to disk and returns true on success. It returns false when the
        /// user cancels a dialog or a warning, and when an exception occurs; the exception is
        /// tracked and shown. With saveAs, or without a file name yet, a save dialog picks the path
        /// first.
        /// </summary>
        private bool Save(bool saveAs)
        {
            try
            {
                // Pending edits in the editor control are committed before anything is copied or
                // written.
                this.mainStyleEditorControl.Accept();

                var citationStyleFilePath = CitationStyleEdited.FileName;
                CitationStyle citationStyleOld = null;
                CitationStyle citationStyle = null;

                // A style that was never saved has an empty FileName, so a plain save goes through
                // the dialog as well.
                if (saveAs || citationStyleFilePath.Length == 0)
                {
                    Program.Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CitationStyles);

                    using (var saveFileDialog = new SaveFileDialog())
                    {
                        saveFileDialog.InitialDirectory = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles);
                        saveFileDialog.Filter = FileDialogFilters.CitaviCitationStyle;
                        saveFileDialog.DefaultExt = ".ccs";

                        // The dialog repeats until the user cancels, which makes Save return
                        // false, or chooses a path that is accepted. Refusing the built-in
                        // overwrite warning shows the dialog again.
                        while (true)
                        {
                            if (saveFileDialog.ShowDialog(this) == DialogResult.Cancel)
                                return false;

                            var existed = File.Exists(saveFileDialog.FileName);

                            if (existed)
                            {
                                // Save is synchronous, so the existing file's style is loaded by
                                // blocking on the async manager call. It is kept to be merged into
                                // after writing.
                                citationStyleOld = AsyncHelper.RunSync(() => Program.Engine.CitationStyleManager.GetAsync(saveFileDialog.FileName, CancellationToken.None));

                                // Overwriting a built-in style needs an explicit OK. The default
                                // button is Cancel, which reopens the file dialog.
                                if (citationStyleOld.BuiltIn)
                                {
                                    if (MessageBox.Show(this, StyleEditor.BuiltInCitationStyleOverwriteWarning, this.ProductName,
                                        MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                                    {
                                        continue;
                                    }
                                }
                            }

                            break;
                        }

                        // Choosing the current file again, compared ignoring case, turns Save As
                        // into a plain save. A different path becomes the target. A never-saved
                        // style keeps saveAs false, so its new path is used by the plain-save
                        // branch.
                        if (string.Compare(saveFileDialog.FileName, citationStyleFilePath, StringComparison.OrdinalIgnoreCase) == 0)
                            saveAs = false;
                        else
                            citationStyleFilePath = saveFileDialog.FileName;
                    }
                }

                // Save As writes the editor's working object under a fresh identity: its name
                // comes from the file name without extension, it gets a new id, and it is no
                // longer built-in.
                if (saveAs)
                {
                    citationStyle = this.mainStyleEditorControl.CitationStyle;
                    citationStyle.Name = Path.GetFileNameWithoutExtension(citationStyleFilePath);
                    // A new id keeps the saved copy from clashing with the style it was made from
                    // when it is registered with the style manager below.
                    citationStyle.AssignNewId();
                    citationStyle.BuiltIn = false;
                }
                else
                {
                    // Plain save: the working clone's edits are copied back into
                    // _citationStyleEdited, and that object is what gets written.
                    _citationStyleEdited.CopyWorkingCloneBackToProductiveStyle(true);
                    citationStyle = _citationStyleEdited;
                }

                if (citationStyle.SavedSchemaVersion != null && citationStyle.SavedSchemaVersion != new Version(0, 0, 0, 0) && citationStyle.SavedSchemaVersion <= new Version(3, 9, 0))
                {
                    Telemetry.TrackTrace("SavedSchemaVersion is smaller than SchemaVersion", SeverityLevel.Warning,
                        ("SavedSchemaVersion", CitationStyleEdited.SavedSchemaVersion),
                        ("SchemaVersion", CitationStyleEdited.SchemaVersion));

                    var warningMessage = string.Format(StyleEditor.CitationStyleSavingRemovesC3CompatibilitiyWarning, citationStyle.Name);

                    // Cancelling returns false without writing the file, so callers treat it as
                    // an unfinished save. On a plain save, the working clone has already been copied
                    // back into the productive style at this point.
                    if (MessageBox.Show(this, warningMessage, this.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        return false;
                }

                // Each successful write records the current user name from the engine settings as
                // the last modifier.
                citationStyle.ModifiedBy = Program.Engine.Settings.General.UserName;

                citationStyle.Save(citationStyleFilePath);
                citationStyle.NotifyChangeComplete();

                // After Save As, the form's edited style is replaced so later plain saves target
                // the new file.
                if (saveAs)
                {
                    // When an existing registered style was overwritten, that instance is updated
                    // and kept as the edited style, so other holders of it see the new content.
                    if (citationStyleOld != null &&
                        Program.Engine.CitationStyleManager.Contains(citationStyleOld.Id))
                    {
                        if (citationStyle != citationStyleOld)
                        {
                            citationStyleOld.CopyWorkingCloneBackToProductiveStyle(citationStyle);
                        }

                        citationStyleOld.NotifyChangeComplete();
                        // Goes through the setter, which gives the editor a fresh working clone of
                        // the saved style and refreshes the title.
                        CitationStyleEdited = citationStyleOld;
                    }
                    else
                    {
                        CitationStyleEdited = citationStyle;
                    }
                }

                LocalizeFormText();
                // The manager's Contains is checked first, so a style already registered, such as
                // one opened or overwritten earlier, is not added twice.
                if (!Program.Engine.CitationStyleManager.Contains(citationStyle.Id))
                {
                    Program.Engine.CitationStyleManager.Add(citationStyle);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, from the dialogs to the file write, ends up here. It is reported to
                // telemetry and shown with its message, and then false is returned below.
                Telemetry.TrackException(ex);
                MessageBox.Show(this, ex.Message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
        /// <summary>
        /// Opens the analysis window modeless on the editor's working style, so the user can keep
        /// editing while it is open.
        /// </summary>
        internal void ShowCitationStyleAnalysisDialog()
        {
            var dialog = new CitationStyleAnalysisDialog(FindForm(), mainStyleEditorControl.CitationStyle);
            dialog.Show();
        }
        /// <summary>
        /// Lists every part of the style that fails to compile. The list is only ever shown in
        /// builds with the GarretraInternal flag. When showErrorsOnly is false and there are no
        /// errors, a short confirmation is shown instead.
        /// </summary>
        private void ShowCitationStyleCompileResults(CitationStyle citationStyle, bool showErrorsOnly = true)
        {
            if (citationStyle == null)
                return;

            // Other builds return silently, even when the style has compilation errors.
            if (!CommandLineArgs.GarretraInternal)
                return;

            // Three kinds of problem are gathered: component part filters, custom template
            // conditions, and custom macro citation comparers. Each one is formatted into its own
            // line of the message.
            if (citationStyle.HasCompilationErrors)
            {
                var uncompilableComponentParts = citationStyle.GetUncompilableComponentPartFilters();
                var uncompilableTemplateConditions = citationStyle.GetUncompilableCustomTemplateConditions();
                var uncompilableMacroComparers = citationStyle.GetUncompilableCustomMacroCitationComparers();
                var message = StyleEditor.CompilationTestErrorsFoundTemplate;
                var errorsFound = new List<string>();
                foreach (var problematicComponentPart in uncompilableComponentParts)
                {
                    errorsFound.Add(string.Format(StyleEditor.CompilationTestErrorsFoundInComponentPart, problematicComponentPart.GetSpecificName(ReferenceType.Unknown)));
                }
                foreach (var problematicTemplateCondition in uncompilableTemplateConditions)
                {
                    errorsFound.Add(string.Format(StyleEditor.CompilationTestErrorsFoundInTemplateCondition, problematicTemplateCondition.Name));
                }
                foreach (var problematicMacroComparer in uncompilableMacroComparers)
                {
                    errorsFound.Add(string.Format(StyleEditor.CompilationTestErrorsFoundInCustomSorting, problematicMacroComparer.RuleSet.GetNameLocalized(UICulture)));
                }

                // Sort for a greater user experience :)
                var stringComparer = StringComparer.Create(UICulture, true);
                // The comparer is created with ignoreCase true in the UI culture, so "b-Part" and
                // "A-part" sort as A then b.
                errorsFound.Sort(stringComparer);

                // The sorted entries are joined with CRLF and put into the template's first
                // placeholder, giving one problem per line.
                var complilationErrorsFound = string.Format(message, string.Join("\r\n", errorsFound));

                MessageBox.Show(complilationErrorsFound, "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!showErrorsOnly)
            {
                // This confirmation is reached only when a caller passes showErrorsOnly false; the
                // calls shown here all pass true.
                var message = "This citation style has no compilation errors.";
                MessageBox.Show(message, "Citavi", MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Opens the style settings dialog on the requested tab. Only after OK is the preview
        /// refreshed and the dialog's last active tab remembered, for the next time
        /// CitationStyleProperties opens it.
        /// </summary>
        internal void ShowCitationStyleSettingDialog(CitationStyleSettingsDialogTab tab = CitationStyleSettingsDialogTab.HelpText)
        {
            using (var dialog = new CitationStyleSettingsDialog(FindForm(), mainStyleEditorControl.CitationStyle, tab))
            {
                dialog.ColorScheme = this.ColorScheme;

                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                // Settings can change how the output looks, so the preview is rebuilt after they
                // are accepted.
                mainStyleEditorControl.RefreshPreview();

                //Save tab page
                mainStyleEditorControl.LastCitationStyleSettingsInitialTabPage = dialog.ActiveTab;
            }
        }
        /// <summary>
        /// Shows the derived-styles dialog modally with the current color scheme. Nothing happens
        /// afterwards, whatever the result.
        /// </summary>
        internal void ShowManageDerivedCitationStylesDialog()
        {
            using (var dialog = new ManageDerivedCitationStylesDialog(this.FindForm(), mainStyleEditorControl.CitationStyle))
            {
                dialog.ColorScheme = this.ColorScheme;

                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
            }
        }
        /// <summary>
        /// Sets the enabled state and captions of the edit tools for whichever control has focus,
        /// then the tools that depend on the style. The type checks run in order (text editor,
        /// component part control, template panel, explorer bar), and the first match wins. Any
        /// other control disables every edit tool.
        /// </summary>
        protected override void UpdateToolbars()
        {
            var style = mainStyleEditorControl.CitationStyle;
            var control = this.ActiveControlResolved;

            // Marks that a branch has matched, so a control matching more than one test is handled
            // only by the first.
            bool controlCase = false;

            try
            {
                // In a text editor every edit tool mirrors the editor's own abilities, and Select
                // All is always on.
                if (control is ITextEditor textEditor)
                {
                    this.toolbarsManager.Tools["Copy"].SharedProps.Enabled = textEditor.CanCopy;
                    this.toolbarsManager.Tools["Cut"].SharedProps.Enabled = textEditor.CanCut;
                    this.toolbarsManager.Tools["Delete"].SharedProps.Enabled = !textEditor.ReadOnly;
                    this.toolbarsManager.Tools["Delete"].SharedProps.Caption = ControlTexts.DeleteButton;
                    this.toolbarsManager.Tools["Paste"].SharedProps.Enabled = textEditor.CanPaste();
                    this.toolbarsManager.Tools["Redo"].SharedProps.Enabled = textEditor.CanRedo;
                    this.toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = true;
                    this.toolbarsManager.Tools["Undo"].SharedProps.Enabled = textEditor.CanUndo;
                    this.toolbarsManager.Tools["DuplicateComponentPart"].SharedProps.Enabled = mainStyleEditorControl.ActiveComponentPartControl != null;
                    controlCase = true;
                }
                if (!controlCase)
                {
                    // A focused component part control supports copy, cut and removal of itself.
                    // Delete is relabelled "Remove" here and set back to the delete caption in the
                    // other branches.
                    if (control is ComponentPartControl)
                    {
                        this.toolbarsManager.Tools["Copy"].SharedProps.Enabled = true;
                        this.toolbarsManager.Tools["Cut"].SharedProps.Enabled = true;
                        this.toolbarsManager.Tools["Delete"].SharedProps.Enabled = true;
                        this.toolbarsManager.Tools["Delete"].SharedProps.Caption = StyleEditor.Remove;
                        // Paste is enabled only when the clipboard holds data of type
                        // List<ComponentPart>, the format the template panels copy.
                        this.toolbarsManager.Tools["Paste"].SharedProps.Enabled = Clipboard.GetDataObject().GetDataPresent(typeof(List<ComponentPart>));
                        this.toolbarsManager.Tools["Redo"].SharedProps.Enabled = false;
                        this.toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = false;
                        this.toolbarsManager.Tools["Undo"].SharedProps.Enabled = false;
                        this.toolbarsManager.Tools["DuplicateComponentPart"].SharedProps.Enabled = mainStyleEditorControl.ActiveComponentPartControl != null;

                        controlCase = true;
                    }
                }
                if (!controlCase)
                {
                    // For a template panel, copy and cut need at least one selected part, and the
                    // fallback template cannot be deleted.
                    if (control is TemplatePanel)
                    {
                        this.toolbarsManager.Tools["Copy"].SharedProps.Enabled = ((TemplatePanel)control).SelectedComponentPartControls.Any();
                        this.toolbarsManager.Tools["Cut"].SharedProps.Enabled = ((TemplatePanel)control).SelectedComponentPartControls.Any();
                        this.toolbarsManager.Tools["Delete"].SharedProps.Enabled = !(((TemplatePanel)control).Template is FallbackTemplate);
                        this.toolbarsManager.Tools["Delete"].SharedProps.Caption = ControlTexts.DeleteButton;
                        // Pasting needs a template with a use case that inherits from nothing,
                        // plus component parts on the clipboard, since an inheriting use case
                        // shows another use case's templates.
                        this.toolbarsManager.Tools["Paste"].SharedProps.Enabled = ((TemplatePanel)control).Template != null &&
                                                                                  ((TemplatePanel)control).Template.TemplateUseCase != null &&
                                                                                  ((TemplatePanel)control).Template.TemplateUseCase.InheritFrom == null &&
                                                                                  Clipboard.GetDataObject().GetDataPresent(typeof(List<ComponentPart>));

                        this.toolbarsManager.Tools["Redo"].SharedProps.Enabled = false;
                        this.toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = false;
                        this.toolbarsManager.Tools["Undo"].SharedProps.Enabled = false;
                        this.toolbarsManager.Tools["DuplicateComponentPart"].SharedProps.Enabled = mainStyleEditorControl.ActiveComponentPartControl != null;

                        controlCase = true;
                    }
                }
                if (!controlCase)
                {
                    // In the toolbox explorer bar, Delete and Duplicate act on the checked item,
                    // so both require one to be checked.
                    if (control is ZenlaNia.Controls.ExplorerBar)
                    {
                        this.toolbarsManager.Tools["Copy"].SharedProps.Enabled = false;
                        this.toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
                        this.toolbarsManager.Tools["Delete"].SharedProps.Enabled = ((ZenlaNia.Controls.ExplorerBar)control).CheckedItem != null;
                        this.toolbarsManager.Tools["Delete"].SharedProps.Caption = ControlTexts.DeleteButton;
                        this.toolbarsManager.Tools["Paste"].SharedProps.Enabled = false;
                        this.toolbarsManager.Tools["Redo"].SharedProps.Enabled = false;
                        this.toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = false;
                        this.toolbarsManager.Tools["Undo"].SharedProps.Enabled = false;
                        this.toolbarsManager.Tools["DuplicateComponentPart"].SharedProps.Enabled = ((ZenlaNia.Controls.ExplorerBar)control).CheckedItem != null;
                        controlCase = true;
                    }
                }
                // No control type matched. All edit tools are disabled, while Duplicate still
                // follows the editor's active component part.
                if (!controlCase)
                {
                    this.toolbarsManager.Tools["Copy"].SharedProps.Enabled = false;
                    this.toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
                    this.toolbarsManager.Tools["Delete"].SharedProps.Enabled = false;
                    this.toolbarsManager.Tools["Delete"].SharedProps.Caption = ControlTexts.DeleteButton;
                    this.toolbarsManager.Tools["Paste"].SharedProps.Enabled = false;
                    this.toolbarsManager.Tools["Redo"].SharedProps.Enabled = false;
                    this.toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = false;
                    this.toolbarsManager.Tools["Undo"].SharedProps.Enabled = false;
                    this.toolbarsManager.Tools["DuplicateComponentPart"].SharedProps.Enabled = mainStyleEditorControl.ActiveComponentPartControl != null;
                }

                // These tools depend on the editor state rather than on focus.
                this.toolbarsManager.Tools["NewComponentPart"].SharedProps.Enabled = this.mainStyleEditorControl.CitationStyle != null;
                this.toolbarsManager.Tools["EditComponentPart"].SharedProps.Enabled = mainStyleEditorControl.ActiveComponentPartControl != null;

                // Save is enabled only for a loaded style with unsaved changes.
                var canSave = this.mainStyleEditorControl.CitationStyle != null && this.mainStyleEditorControl.CitationStyle.Dirty;

                this.toolbarsManager.Tools["Save"].SharedProps.Enabled = canSave;
                // The fallback template has no conditions to edit, so EditTemplate is disabled for
                // it.
                this.toolbarsManager.Tools["EditTemplate"].SharedProps.Enabled = mainStyleEditorControl.ActiveTemplatePanel != null && !(mainStyleEditorControl.ActiveTemplatePanel.Template is FallbackTemplate);
                this.toolbarsManager.Tools["MoveTemplateDown"].SharedProps.Enabled = mainStyleEditorControl.ActiveTemplatePanel != null && mainStyleEditorControl.ActiveTemplatePanel.Template.CanMoveDown;
                this.toolbarsManager.Tools["MoveTemplateUp"].SharedProps.Enabled = mainStyleEditorControl.ActiveTemplatePanel != null && mainStyleEditorControl.ActiveTemplatePanel.Template.CanMoveUp;
                this.toolbarsManager.Tools["NewTemplate"].SharedProps.Enabled = mainStyleEditorControl.ActiveTemplatePanel != null && mainStyleEditorControl.ActiveTemplateUseCase != null && mainStyleEditorControl.ActiveTemplateUseCase.InheritFrom == null;
                // Managing derived styles and uploading are only offered for a style without a
                // MasterId, which the FileMenu caption logic also treats as a master style.
                this.toolbarsManager.Tools["ManageDerivedCitationStyles"].SharedProps.Enabled = style != null && !style.MasterId.HasValue;
                this.toolbarsManager.Tools["UploadCitationStyle"].SharedProps.Enabled = style != null && !style.MasterId.HasValue;
                this.toolbarsManager.Tools["ShowCitationStyleAnalysis"].SharedProps.Enabled = style != null;
            }
            catch (Exception ex)
            {
                // A failure while updating, such as an unknown tool key or a null template, is
                // reported but does not stop the base update below.
                ex.Track();
            }

            // Runs whether or not the block above failed.
            base.UpdateToolbars();
        }
        /// <summary>
        /// Passes the periodic GUI update to the editor control first, then to the base form.
        /// </summary>
        protected override void UpdateGui()
        {
            if (this.mainStyleEditorControl != null)
                this.mainStyleEditorControl.UpdateGui();

            base.UpdateGui();
        }
        /// <summary>
        /// Central command handler, selected by tool key. Cases that end with break fall through to
        /// base.PerformCommand, while cases that return skip it. The method is async void because
        /// Open awaits style loading. Exceptions from any case, including those after the await,
        /// are caught at the end and passed to HandlePerformCommandException.
        /// </summary>
        protected override async void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                // Static keys are matched in the cases. The dynamic keys built by
                // RefreshGoToAndInheritMenu and the inherit popup are handled in default by their
                // prefix.
                switch (key)
                {
                    // Adds component parts chosen from a dialog into the style. Each part goes to
                    // the parent-reference or the reference list by its Scope, and the toolbox for
                    // that list is rebuilt.
                    case "ComponentPartFromBackOffice":
                        using (var dialog = new BackOfficeCitationStyleElementsDialog(
                            this.CitationStyle,
                            CitationStyle.ComponentParts,
                            CitationStyleElementType.ComponentPart))
                        {
                            if (dialog.ShowDialog(this) == DialogResult.OK)
                            {
                                foreach (ComponentPart componentPart in dialog.Selected.Cast<ComponentPart>())
                                {
                                    // Any scope other than ParentReference, including values not
                                    // listed, is treated as a normal reference part.
                                    switch (componentPart.Scope)
                                    {
                                        case ComponentPartScope.ParentReference:
                                            this.CitationStyle.ParentComponentParts.Add(componentPart);
                                            mainStyleEditorControl.InitializeParentToolbox();
                                            break;
                                        case ComponentPartScope.Reference:
                                        default:
                                            this.CitationStyle.ComponentParts.Add(componentPart);
                                            mainStyleEditorControl.InitializeToolbox();
                                            break;
                                    }
                                }
                            }
                        }
                        break;
                    // Duplicates the part checked in the explorer bar if there is one; otherwise
                    // it duplicates the editor's active component part.
                    case "DuplicateComponentPart":
                        var activeControl = this.ActiveControlResolved;
                        {
                            try
                            {
                                // The explorer item's Tag must be a ComponentPart. Any other tag
                                // falls through to the active component part.
                                if (activeControl is ZenlaNia.Controls.ExplorerBar explorerBar && explorerBar.CheckedItem != null)
                                {
                                    if (explorerBar.CheckedItem.Tag is ComponentPart componentPartIterator)
                                    {
                                        mainStyleEditorControl.DuplicateComponentPart(componentPartIterator);
                                        return;
                                    }
                                }
                                // Reached when no explorer part applies. If there is no active
                                // component part control either, the exception is caught below and
                                // shown in a message box.
                                mainStyleEditorControl.DuplicateComponentPart(mainStyleEditorControl.ActiveComponentPartControl.ComponentPart);
                            }
                            catch (Exception ex)
                            {
                                ex.Track();
                                MessageBox.Show(this, ex.Message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        break;

                    // Opens the editor for the active component part. The toolbar keeps this tool
                    // disabled when there is none.
                    case "EditComponentPart":
                        mainStyleEditorControl.EditComponentPart(mainStyleEditorControl.ActiveComponentPartControl.ComponentPart);

                        break;

                    // Steps before the derived-styles dialog: the flag must be set, the style must
                    // compile, and the style must be saved to a file. The user is asked to save
                    // first when it has never been saved or is dirty.
                    case "ManageDerivedCitationStyles":
                        if (!CommandLineArgs.GarretraInternal)
                            return;

                        // A style with compilation errors stops here after the error list is
                        // shown.
                        if (mainStyleEditorControl.CitationStyle.HasCompilationErrors)
                        {
                            ShowCitationStyleCompileResults(mainStyleEditorControl.CitationStyle, true);
                            return;
                        }

                        // An unsaved new style must first be saved under a file name, so Save As
                        // runs after the user agrees.
                        if (string.IsNullOrEmpty(mainStyleEditorControl.CitationStyle.FileName))
                        {
                            var message = StyleEditor.CitationStyleUploadSaveAsFileFirstPrompt;
                            if (MessageBox.Show(this, message, this.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None) != DialogResult.OK)
                            {
                                return;
                            }
                            Save(true);
                            UpdateToolbars();
                        }
                        else if (mainStyleEditorControl.CitationStyle.Dirty)
                        {
                            var message = StyleEditor.CitationStyleUploadSaveFileFirstPrompt;
                            if (MessageBox.Show(this, message, this.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None) != DialogResult.OK)
                            {
                                return;
                            }
                            Save();
                            UpdateToolbars();
                        }

                        // Checked again after the save attempt, because the user may have
                        // cancelled the file dialog or the save may have failed. In that case the
                        // dialog is not opened.
                        if (string.IsNullOrEmpty(mainStyleEditorControl.CitationStyle.FileName) ||
                            mainStyleEditorControl.CitationStyle.Dirty)
                        { 
                            return;
                        }
            
                        ShowManageDerivedCitationStylesDialog();

                        break;

                    case "NewComponentPart":
                        mainStyleEditorControl.CreateNewComponentPart();
                        break;

                    // Copy, Cut and Paste share one order of dispatch: a text editor acts on its
                    // own text, a template panel acts on its selection, and a component part
                    // control sends the command to its template panel. Anything else does nothing.
                    case "Copy":
                        var control = this.ActiveControlResolved;
                        {
                            if (control is ITextEditor textEditor)
                            {
                                textEditor.Copy();
                                return;
                            }
                        }
                        {
                            if (control is TemplatePanel templatePanel)
                            {
                                templatePanel.Copy();
                                return;
                            }
                        }
                        {
                            if (control is ComponentPartControl componentPartControl)
                            {
                                componentPartControl.TemplatePanel.Copy();
                                return;
                            }
                        }
                        break;

                    case "Cut":
                        var control1 = this.ActiveControlResolved;
                        {
                            if (control1 is ITextEditor textEditor)
                            {
                                textEditor.Cut();
                                return;
                            }
                        }
                        {
                            if (control1 is TemplatePanel templatePanel)
                            {
                                templatePanel.Cut();
                                return;
                            }
                        }
                        {
                            if (control1 is ComponentPartControl componentPartControl)
                            {
                                componentPartControl.TemplatePanel.Cut();
                                return;
                            }
                        }
                        break;

                    // Delete has three targets, tried in order: a toolbox part in the explorer
                    // bar, removed from the style after confirmation; text in a text editor; and
                    // otherwise the active component part or the active template.
                    case "Delete":
                        var control2 = this.ActiveControlResolved;
                        {
                            if (control2 is ZenlaNia.Controls.ExplorerBar explorerBar)
                            {
                                if (explorerBar.CheckedItem == null)
                                    return;

                                if (!(explorerBar.CheckedItem.Tag is ComponentPart componentPart))
                                    return;

                                var sb = new StringBuilder();

                                // Scans every template of every use case in every rule set for the
                                // part. Each template using it is appended on its own line, so the
                                // user sees where it will disappear from.
                                foreach (RuleSet ruleSetIterator in mainStyleEditorControl.CitationStyle.RuleSets)
                                {
                                    foreach (TemplateUseCase useCaseIterator in ruleSetIterator.TemplateUseCases)
                                    {
                                        foreach (Template templateIterator in useCaseIterator.Templates)
                                        {
                                            if (templateIterator.ComponentParts.Contains(componentPart))
                                            {
                                                sb.Append(string.Format("\r\n{0}", templateIterator.FullNameLocalized));
                                            }
                                        }
                                    }
                                }
                                // A part still in use needs an extra confirmation, then the
                                // general delete confirmation follows. Cancelling either leaves
                                // everything unchanged.
                                if (sb.Length > 0)
                                {
                                    if (MessageBox.Show(this, string.Format(StyleEditor.DeleteStyleEditorComponent_InUse, sb.ToString()), this.ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                                        return;
                                }
                                if (MessageBox.Show(this, StyleEditor.DeleteStyleEditorComponent, this.ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                                    return;

                                // Deletion runs inside BeginUpdate/EndUpdate. An error is tracked
                                // but not shown, and the return below still runs.
                                try
                                {
                                    this.BeginUpdate();
                                    // If the property panel is showing the part being deleted, it
                                    // is switched to the active template or cleared, so it does
                                    // not keep editing a removed part.
                                    if (this.mainStyleEditorControl.ActiveComponentPartControl != null && this.mainStyleEditorControl.ActiveComponentPartControl.ComponentPart == componentPart)
                                    {
                                        if (this.mainStyleEditorControl.ActiveTemplatePanel == null)
                                            this.mainStyleEditorControl.RefreshPropertyPanel(null);
                                        else
                                            this.mainStyleEditorControl.RefreshPropertyPanel(this.mainStyleEditorControl.ActiveTemplatePanel.Template);
                                    }
                                    // A part is removed from whichever list holds it, checking
                                    // ComponentParts first and then ParentComponentParts.
                                    if (mainStyleEditorControl.CitationStyle.ComponentParts.Contains(componentPart))
                                    {
                                        mainStyleEditorControl.CitationStyle.ComponentParts.Remove(componentPart);
                                    }
                                    // Eine Komponente wird ja nun nicht immer von der anderen verwendet :)
                                    else if (mainStyleEditorControl.CitationStyle.ParentComponentParts.Contains(componentPart))
                                    {
                                        mainStyleEditorControl.CitationStyle.ParentComponentParts.Remove(componentPart);
                                    }

                                    // Only the panels of the active use case are refreshed here.
                                    foreach (TemplatePanel templatePanel in mainStyleEditorControl.ActiveTemplateUseCasePanel.TemplatePanels)
                                    {
                                        templatePanel.RefreshInternal();
                                    }

                                    // The neighbour to select is chosen before removal: the next
                                    // item if there is one, else the previous, else none. For
                                    // example, in a group of 5, deleting index 2 selects index 3,
                                    // deleting index 4 selects index 3, and a group of 1 selects
                                    // nothing.
                                    var currentIndex = explorerBar.CheckedItem.Index;
                                    var itemsCount = explorerBar.CheckedItem.Group.Items.Count;
                                    var nextItem = currentIndex < itemsCount - 1 ? explorerBar.CheckedItem.Group.Items[currentIndex + 1] : (currentIndex > 0 ? explorerBar.CheckedItem.Group.Items[currentIndex - 1] : null);
                                    explorerBar.CheckedItem.Group.Items.Remove(explorerBar.CheckedItem);
                                    // Nun wird immer das nächste kompatible Item in der Liste selektiert
                                    if (nextItem != null && nextItem.Group != null && nextItem.Visible && explorerBar.Visible)
                                    {
                                        explorerBar.ActiveItem = nextItem;
                                        nextItem.Active = true;
                                        nextItem.Checked = true;
                                        nextItem.EnsureItemInView(true);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ex.Track();
                                }
                                finally
                                {
                                    this.EndUpdate();
                                }
                                return;
                            }
                        }
                        {
                            // Outside the explorer bar, a text editor deletes its own selection.
                            if (control2 is ITextEditor textEditor)
                            {
                                textEditor.Delete();
                                return;
                            }
                        }
                        // Other focus: the active component part is removed from its template
                        // panel. Failing that, the active template is deleted after confirmation,
                        // with Cancel as the default button.
                        if (mainStyleEditorControl.ActiveComponentPartControl != null)
                        {
                            mainStyleEditorControl.ActiveComponentPartControl.TemplatePanel.Delete();
                        }
                        else if (mainStyleEditorControl.ActiveTemplatePanel != null)
                        {
                            // The fallback template can never be deleted. The toolbar disables
                            // Delete for it as well.
                            var template = mainStyleEditorControl.ActiveTemplatePanel.Template;
                            if (template is FallbackTemplate)
                                return;

                            if (MessageBox.Show(this, string.Format(StyleEditor.DeleteTemplateWarning, template.FullNameLocalized), this.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                            {
                                try
                                {
                                    this.BeginUpdate();
                                    mainStyleEditorControl.DeleteTemplate(template);
                                }
                                finally
                                {
                                    this.EndUpdate();
                                }
                            }
                        }
                        break;

                    case "Paste":
                        var control3 = this.ActiveControlResolved;
                        {
                            if (control3 is ITextEditor textEditor)
                            {
                                textEditor.Paste();
                                return;
                            }
                        }
                        {
                            if (control3 is TemplatePanel templatePanel)
                            {
                                templatePanel.Paste();
                                return;
                            }
                        }
                        {
                            if (control3 is ComponentPartControl componentPartControl)
                            {
                                componentPartControl.TemplatePanel.Paste();
                                return;
                            }
                        }
                        break;

                    case "Redo":
                        {
                            var textEditor = this.ActiveControlResolved as ITextEditor;
                            if (textEditor == null) return;
                            textEditor.Redo();
                        }
                        break;

                    case "SelectAll":
                        {
                            var textEditor = this.ActiveControlResolved as ITextEditor;
                            if (textEditor == null) return;
                            textEditor.SelectAll();
                        }
                        break;

                    // Each of these five cases sets one edit state on every use case of the
                    // bibliography rule set, then redraws the state icon of every tab.
                    case "SetTemplateUseCaseEditStateNone":
                        foreach (TemplateUseCase templateUseCase in mainStyleEditorControl.CitationStyle.BibliographyRuleSet.TemplateUseCases)
                        {
                            templateUseCase.EditState = TemplateUseCaseEditState.None;
                        }
                        // Tab icons are not updated by setting EditState, so each tab is refreshed
                        // explicitly.
                        foreach (UltraTab tab in mainStyleEditorControl.MainTabControl.Tabs)
                        {
                            mainStyleEditorControl.UpdateEditStateIcon(tab);
                        }
                        break;

                    case "SetTemplateUseCaseEditStateNotNeeded":
                        foreach (TemplateUseCase templateUseCase in mainStyleEditorControl.CitationStyle.BibliographyRuleSet.TemplateUseCases)
                        {
                            templateUseCase.EditState = TemplateUseCaseEditState.NotNeeded;
                        }
                        foreach (UltraTab tab in mainStyleEditorControl.MainTabControl.Tabs)
                        {
                            mainStyleEditorControl.UpdateEditStateIcon(tab);
                        }
                        break;

                    case "SetTemplateUseCaseEditStateUnderConstruction":
                        foreach (TemplateUseCase templateUseCase in mainStyleEditorControl.CitationStyle.BibliographyRuleSet.TemplateUseCases)
                        {
                            templateUseCase.EditState = TemplateUseCaseEditState.UnderConstruction;
                        }
                        foreach (UltraTab tab in mainStyleEditorControl.MainTabControl.Tabs)
                        {
                            mainStyleEditorControl.UpdateEditStateIcon(tab);
                        }
                        break;

                    case "SetTemplateUseCaseEditStateNeedsReview":
                        foreach (TemplateUseCase templateUseCase in mainStyleEditorControl.CitationStyle.BibliographyRuleSet.TemplateUseCases)
                        {
                            templateUseCase.EditState = TemplateUseCaseEditState.NeedsReview;
                        }
                        foreach (UltraTab tab in mainStyleEditorControl.MainTabControl.Tabs)
                        {
                            mainStyleEditorControl.UpdateEditStateIcon(tab);
                        }
                        break;

                    case "SetTemplateUseCaseEditStateCompleted":
                        foreach (TemplateUseCase templateUseCase in mainStyleEditorControl.CitationStyle.BibliographyRuleSet.TemplateUseCases)
                        {
                            templateUseCase.EditState = TemplateUseCaseEditState.Completed;
                        }
                        foreach (UltraTab tab in mainStyleEditorControl.MainTabControl.Tabs)
                        {
                            mainStyleEditorControl.UpdateEditStateIcon(tab);
                        }
                        break;

                    case "Undo":
                        {
                            var textEditor = this.ActiveControlResolved as ITextEditor;
                            if (textEditor == null) return;
                            textEditor.Undo();
                        }
                        break;

                    case "CitationStyleProperties":
                        ShowCitationStyleSettingDialog(this.StyleEditorControl.LastCitationStyleSettingsInitialTabPage);
                        break;

                    case "Close":
                        Close();
                        break;

                    // New: the user may save, discard or cancel pending changes. A failed or
                    // cancelled save aborts, so the current style is only replaced once it is safe
                    // to lose.
                    case "New":
                        if (this.mainStyleEditorControl.CitationStyle != null && this.mainStyleEditorControl.CitationStyle.Dirty)
                        {
                            var ds = MessageBox.Show(this, StyleEditor.SaveChanges, this.ProductName, MessageBoxButtons.YesNoCancel);
                            switch (ds)
                            {
                                case DialogResult.Yes:
                                    if (!Save())
                                        return;

                                    break;

                                case DialogResult.Cancel:
                                    return;

                                case DialogResult.No:
                                    break;
                            }
                        }
                        try
                        {
                            this.Cursor = Cursors.WaitCursor;

                            var newStyle = new CitationStyle(StyleEditor.NewCitationStyle);
                            newStyle.CreatedBy = Program.Engine.Settings.General.UserName;
                            // Marking it dirty makes Save available and makes closing prompt, even
                            // though nothing has been edited yet. It has no file name, so its
                            // first save goes through the file dialog.
                            newStyle.SetDirty(true);

                            // Goes through the setter, which installs a working clone in the
                            // editor.
                            CitationStyleEdited = newStyle;
                        }
                        finally
                        {
                            this.Cursor = Cursors.Default;
                            LocalizeFormText();
                        }
                        break;

                    // Open follows the same save-or-discard prompt as New, then loads the chosen
                    // file through the style manager. A built-in style, outside builds with the
                    // GarretraInternal flag, must first be saved as a renamed copy before it can
                    // be edited.
                    case "Open":
                        if (this.mainStyleEditorControl.CitationStyle != null && this.mainStyleEditorControl.CitationStyle.Dirty)
                        {
                            var ds = MessageBox.Show(this, StyleEditor.SaveChanges, this.ProductName, MessageBoxButtons.YesNoCancel);
                            switch (ds)
                            {
                                case DialogResult.Yes:
                                    if (!Save())
                                        return;

                                    break;

                                case DialogResult.Cancel:
                                    return;

                                case DialogResult.No:
                                    break;
                            }
                        }
                        try
                        {
                            this.Cursor = Cursors.WaitCursor;

                            Program.Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CitationStyles);

                            string fileName;

                            using (var openFileDialog = new OpenFileDialog())
                            {
                                openFileDialog.InitialDirectory = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles);
                                openFileDialog.Filter = FileDialogFilters.CitaviCitationStyle;

                                if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                                    return;

                                fileName = openFileDialog.FileName;
                            }

                            CitationStyle citationStyle;

                            try
                            {
                                // The await releases the UI thread while the style loads. A load
                                // error is shown and ends the command.
                                citationStyle = await Program.Engine.CitationStyleManager.GetAsync(fileName, CancellationToken.None);
                            }
                            catch (Exception warn)
                            {
                                MessageBox.Show(this, warn.Message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            // A null result from the manager is reported and nothing is loaded.
                            if (citationStyle == null)
                            {
                                MessageBox.Show("Stil konnte nicht geöffnet werden.");
                                return;
                            }

                            // Built-in styles are not edited in place. After OK, the user picks a
                            // file, and a clone with the file's name is written there and becomes
                            // the edited style.
                            if (citationStyle.BuiltIn && !CommandLineArgs.GarretraInternal)
                            {
                                var result = MessageBox.Show(this, StyleEditor.BuiltInCitationStyleEditWarning, this.ProductName, MessageBoxButtons.OKCancel);

                                if (result == DialogResult.Cancel)
                                {
                                    return;
                                }

                                Program.Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CitationStyles);

                                using (var saveFileDialog = new SaveFileDialog())
                                {
                                    saveFileDialog.InitialDirectory = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles);
                                    saveFileDialog.Filter = FileDialogFilters.CitaviCitationStyle;
                                    saveFileDialog.DefaultExt = ".ccs";
                                    CitationStyle overwrittenStyle;

                                    // The same loop as in Save: cancelling leaves the command, and
                                    // refusing to overwrite another built-in style reopens the
                                    // dialog.
                                    while (true)
                                    {
                                        if (saveFileDialog.ShowDialog(this) == DialogResult.Cancel)
                                            return;

                                        var existed = File.Exists(saveFileDialog.FileName);
                                        overwrittenStyle = null;
                                        if (existed)
                                        {
                                            overwrittenStyle = await Program.Engine.CitationStyleManager.GetAsync(saveFileDialog.FileName, CancellationToken.None);

                                            if (overwrittenStyle.BuiltIn)
                                            {
                                                if (MessageBox.Show(this, StyleEditor.BuiltInCitationStyleOverwriteWarning, this.ProductName,
                                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                                                {
                                                    continue;
                                                }
                                            }
                                        }

                                        break;
                                    }

                                    // The loaded built-in instance is left untouched. Only the
                                    // clone is renamed and written.
                                    citationStyle = citationStyle.Clone();
                                    citationStyle.Name = Path.GetFileNameWithoutExtension(saveFileDialog.FileName);
                                    citationStyle.ModifiedBy = Program.Engine.Settings.General.UserName;

                                    // Overwriting a registered style updates that instance in
                                    // place and edits it, so the manager does not hold two objects
                                    // for one file.
                                    if (overwrittenStyle != null && Program.Engine.CitationStyleManager.Contains(overwrittenStyle.Id))
                                    {
                                        overwrittenStyle.CopyWorkingCloneBackToProductiveStyle(citationStyle);
                                        overwrittenStyle.NotifyChangeComplete();
                                        citationStyle = overwrittenStyle;
                                    }

                                    // The copy is written before editing starts, so the edited
                                    // style already has a file name and plain saves go to that
                                    // file.
                                    citationStyle.Save(saveFileDialog.FileName);
                                }
                            }
                            // Both paths, the copy of a built-in style and a normal style, load
                            // the result into the editor through the setter.
                            CitationStyleEdited = citationStyle;

                            LocalizeFormText();

                            // Zu Beginn wird nicht alle OfflineStyles geladen
                            if (!Program.Engine.CitationStyleManager.Contains(CitationStyleEdited.Id))
                            {
                                Program.Engine.CitationStyleManager.Add(CitationStyleEdited);
                            }
                        }
                        finally
                        {
                            this.Cursor = Cursors.Default;
                        }
                        break;

                    case "ShowTestForm":
                        break;

                    case "Save":
                        Save();
                        break;

                    case "SaveAs":
                        Save(true);
                        break;

                    case "HelpCitationStyleEditorManual":
                        OnlineLinks.ShowCitaviOnlineManual(this);
                        break;

                    case "HelpCitaviOnlineSupport":
                        OnlineLinks.ShowCitaviOnlineSupport(this);
                        break;

                    case "HelpCitaviOnlineFAQ":
                        OnlineLinks.ShowCitaviOnlineFAQ(this);
                        break;

                    case "HelpCitaviOnline":
                        OnlineLinks.ShowCitaviOnline(this);
                        break;

                    case "Feedback":
                        OnlineLinks.ShowCitaviOnlineFeedback(this);
                        break;

                    // Only conditional templates have conditions to edit. Other template types are
                    // ignored.
                    case "EditTemplate":
                        {
                            if (mainStyleEditorControl.ActiveTemplatePanel.Template is ConditionalTemplate conditionalTemplate)
                            {
                                mainStyleEditorControl.EditTemplateConditions(conditionalTemplate);
                            }
                        }
                        break;

                    // MoveTemplateDown and MoveTemplateUp change the template's position in the
                    // model and move its panel to match. They do nothing when no template is
                    // active or the move is not allowed.
                    case "MoveTemplateDown":
                        if (mainStyleEditorControl.ActiveTemplatePanel == null ||
                            !mainStyleEditorControl.ActiveTemplatePanel.Template.CanMoveDown)
                        {
                            return;
                        }

                        try
                        {
                            this.BeginUpdate();
                            var templateTemp = mainStyleEditorControl.ActiveTemplatePanel.Template;
                            // The panel is removed before the model move and inserted after it, so
                            // InsertTemplate places it by the template's new position. All of this
                            // happens inside BeginUpdate/EndUpdate, so the user sees no
                            // intermediate layout.
                            mainStyleEditorControl.ActiveTemplateUseCasePanel.RemoveTemplate(templateTemp);
                            templateTemp.MoveDown();
                            mainStyleEditorControl.ActiveTemplateUseCasePanel.InsertTemplate(templateTemp);
                        }
                        finally
                        {
                            this.EndUpdate();
                        }
                        break;

                    case "MoveTemplateUp":
                        if (mainStyleEditorControl.ActiveTemplatePanel == null ||
                            !mainStyleEditorControl.ActiveTemplatePanel.Template.CanMoveUp)
                        {
                            return;
                        }

                        try
                        {
                            this.BeginUpdate();
                            var templateTemp = mainStyleEditorControl.ActiveTemplatePanel.Template;
                            mainStyleEditorControl.ActiveTemplateUseCasePanel.RemoveTemplate(templateTemp);
                            templateTemp.MoveUp();
                            mainStyleEditorControl.ActiveTemplateUseCasePanel.InsertTemplate(templateTemp);
                        }
                        finally
                        {
                            this.EndUpdate();
                        }
                        break;

                    case "NewTemplate":
                        mainStyleEditorControl.CreateNewTemplate();
                        break;

                    case "ShowCitationStyleAnalysis":
                        if (!CommandLineArgs.GarretraInternal)
                            return;

                        ShowCitationStyleAnalysisDialog();
                        break;

                    // Upload uses the same checks as ManageDerivedCitationStyles: the flag, a
                    // clean compile, and a saved, non-dirty file. It then shows the upload dialog.
                    case "UploadCitationStyle":
                        if (!CommandLineArgs.GarretraInternal)
                            return;

                        if (mainStyleEditorControl.CitationStyle.HasCompilationErrors)
                        {
                            ShowCitationStyleCompileResults(mainStyleEditorControl.CitationStyle, true);
                            return;
                        }

                        if (string.IsNullOrEmpty(mainStyleEditorControl.CitationStyle.FileName))
                        {
                            var message = StyleEditor.CitationStyleUploadSaveAsFileFirstPrompt;
                            if (MessageBox.Show(this, message, this.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None) != DialogResult.OK)
                            {
                                return;
                            }

                            Save(true);
                            UpdateToolbars();
                        }
                        else if (mainStyleEditorControl.CitationStyle.Dirty)
                        {
                            var message = StyleEditor.CitationStyleUploadSaveFileFirstPrompt;
                            if (MessageBox.Show(this, message, this.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None) != DialogResult.OK)
                            {
                                return;
                            }
                            Save();
                            UpdateToolbars();
                        }
                        
                        // Re-checked because the save prompt above may have been declined inside
                        // Save or the save may have failed.
                        if (string.IsNullOrEmpty(mainStyleEditorControl.CitationStyle.FileName) || mainStyleEditorControl.CitationStyle.Dirty)
                        {
                            return;
                        }

                        using (var uploadDialog = new CitationStyleUploadDialog(FindForm(), mainStyleEditorControl.CitationStyle))
                        {
                            uploadDialog.ColorScheme = this.ColorScheme;

                            if (uploadDialog.ShowDialog(this) != DialogResult.OK)
                                return;
                        }

                        break;

                    // The tool's Tag is set to the parent use case when the inherit popup is
                    // prepared in default, so this jumps to that parent.
                    case "UseCaseInheritFromGoTo":
                        mainStyleEditorControl.ActiveTemplateUseCase = (TemplateUseCase)tool.SharedProps.Tag;
                        break;

                    // Detaches a use case from its parent by copying the parent's content into it.
                    // Component parts of the parent's base template go into the use case's first
                    // template, and each conditional template becomes a new template. Nothing
                    // happens if it does not inherit.
                    case "UseCaseInheritFromNone":
                        {
                            var useCase = ((TemplateUseCase)tool.SharedProps.Tag);
                            if (useCase.InheritFrom == null)
                                return;

                            var previousInheritFrom = useCase.InheritFrom;
                            useCase.InheritFrom = null;

                            try
                            {
                                this.BeginUpdate();
                                // Templates[0] is treated as the base template. A Reference part
                                // is taken when it fits the use case's reference type; a
                                // ParentReference part is taken only if the use case has a parent
                                // reference type and the part fits it.
                                foreach (ComponentPart componentPart in previousInheritFrom.Templates[0].ComponentParts)
                                {
                                    if (componentPart.Scope == ComponentPartScope.Reference &&
                                        componentPart.ShouldBeVisibleFor(useCase.ReferenceType))
                                    {
                                        useCase.Templates[0].ComponentParts.Add(componentPart);
                                    }
                                    else if (componentPart.Scope == ComponentPartScope.ParentReference && useCase.ParentReferenceType != null && 
                                             componentPart.ShouldBeVisibleFor(useCase.ParentReferenceType))
                                    {
                                        useCase.Templates[0].ComponentParts.Add(componentPart);
                                    }
                                }
                                // Starts at index 1 because index 0 was handled above. Each
                                // conditional template is recreated with a copy of its conditions
                                // list, its visible parts and its notes, and its panel is
                                // inserted.
                                for (int i = 1; i < previousInheritFrom.Templates.Count; i++)
                                {
                                    if (previousInheritFrom.Templates[i] is ConditionalTemplate conditionalTemplate)
                                    {
                                        var conditions = conditionalTemplate.Conditions.ToList();
                                        var newTemplate = useCase.Templates.Add(conditions);
                                        foreach (ComponentPart componentPart in conditionalTemplate.ComponentParts)
                                        {
                                            if (componentPart.ShouldBeVisibleFor(useCase.ReferenceType))
                                                newTemplate.ComponentParts.Add(componentPart);
                                        }
                                        newTemplate.Notes = conditionalTemplate.Notes;
                                        mainStyleEditorControl.ActiveTemplateUseCasePanel.InsertTemplate(newTemplate);
                                    }
                                    else
                                    {
                                        // Muss eigentlich nichts gemacht werden, da das NotCoditionalTemplate (Else-Template)
                                        // nie angezeigt wird und bereits im mainStyleEditor.RuleSet der richtige Template-Inhalt steht
                                    }
                                }

                                // Refreshes the use-case panel so it shows the templates of the
                                // now independent use case.
                                mainStyleEditorControl.ActiveTemplateUseCasePanel.RefreshRuleSet(useCase);
                            }
                            finally
                            {
                                this.EndUpdate();
                            }
                        }

                        break;

                    // Handles the keys built at run time.
                    // "UseCaseEditInheritFrom_<RuleSetType>_<use case key>" opens the inherit
                    // popup, a list item selection sets the parent, GoTo buttons switch use cases,
                    // and anything else goes to HandlePerformCommandException with no exception.
                    default:
                        if (key.StartsWith("UseCaseEditInheritFrom"))
                        {
                            // Splitting "UseCaseEditInheritFrom_Bibliography_X" on '_' gives index
                            // 1 as the rule set type name, parsed as an enum, and index 2 as the
                            // use case key.
                            var splitString = key.Split(new[] { '_' });
                            var ruleSetType = (RuleSetType)Enum.Parse(typeof(RuleSetType), splitString[1]);
                            var useCase = mainStyleEditorControl.CitationStyle.RuleSets[ruleSetType].TemplateUseCases[splitString[2]];

                            // Events are disabled while the popup's tools are set up, so setting
                            // Checked and SelectedItemIndex does not trigger commands. They are
                            // re-enabled before the popup opens.
                            this.toolbarsManager.EventManager.AllEventsEnabled = false;

                            // Without a parent, the go-to entry is disabled, "none" is checked and
                            // no list item is selected. With a parent, the entry shows the
                            // parent's name, carries it in its Tag and is enabled.
                            if (useCase.InheritFrom == null)
                            {
                                this.toolbarsManager.Tools["UseCaseInheritFromGoTo"].SharedProps.Caption = Resources.Tools.TemplateUseCaseInheritFromGoToToolCaptionEmpty;
                                this.toolbarsManager.Tools["UseCaseInheritFromGoTo"].SharedProps.Enabled = false;
                                ((StateButtonTool)this.toolbarsManager.Tools["UseCaseInheritFromNone"]).Checked = true;
                                ((ListTool)this.toolbarsManager.Tools["UseCaseList"]).SelectedItemIndex = -1;
                            }
                            else
                            {
                                this.toolbarsManager.Tools["UseCaseInheritFromGoTo"].SharedProps.Caption = string.Format(Resources.Tools.TemplateUseCaseInheritFromGoToToolCaption, useCase.InheritFrom.NameLocalized).ToToolbarString();
                                this.toolbarsManager.Tools["UseCaseInheritFromGoTo"].SharedProps.Enabled = true;
                                this.toolbarsManager.Tools["UseCaseInheritFromGoTo"].SharedProps.Tag = useCase.InheritFrom;
                                ((StateButtonTool)this.toolbarsManager.Tools["UseCaseInheritFromNone"]).Checked = false;
                                ((ListTool)this.toolbarsManager.Tools["UseCaseList"]).SelectedItemIndex = ((ListTool)this.toolbarsManager.Tools["UseCaseList"]).ListToolItems.IndexOf(useCase.Key);
                            }
                            // The use case being edited travels in the Tags of the "none" button
                            // and the list tool. The UseCaseInheritFromNone case and the list-item
                            // branch read it back from there.
                            this.toolbarsManager.Tools["UseCaseInheritFromNone"].SharedProps.Tag = useCase;
                            this.toolbarsManager.Tools["UseCaseList"].SharedProps.Tag = useCase;

                            this.toolbarsManager.EventManager.AllEventsEnabled = true;

                            // Opens the prepared popup at the mouse cursor.
                            this.toolbarsManager.ShowPopup("UseCaseEditInheritFrom", this, Control.MousePosition);

                            break;
                        }
                        // A list item was chosen in the inherit popup. The use case comes from the
                        // list tool's Tag, and the new parent is looked up in the same rule set
                        // from the item key.
                        if (listToolItem != null)
                        {
                            var useCase = (TemplateUseCase)listToolItem.ParentCollection.ListTool.SharedProps.Tag;
                            TemplateUseCase inheritFrom;
                            {
                                // An item key "UseCaseListToolItem_X" split on '_' gives X at
                                // index 1, which is the parent use case key.
                                var splitString = listToolItem.Key.Split(new[] { '_' });
                                inheritFrom = useCase.RuleSet.TemplateUseCases[splitString[1]];
                            }

                            // A use case cannot inherit from itself. Choosing the current parent
                            // again does nothing.
                            if (useCase == inheritFrom)
                            {
                                MessageBox.Show(this, StyleEditor.InvalidCitationStyleBasedOnSelection, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            if (useCase.InheritFrom == inheritFrom)
                                return;
                            // Walks up the chosen parent's InheritFrom chain and refuses the
                            // choice if the chain reaches the use case itself. For example, if U
                            // picks P, P inherits from Q, and Q inherits from U, the walk visits Q
                            // and then U, and the choice is rejected.
                            if (inheritFrom.InheritFrom != null)
                            {
                                var ancestor = inheritFrom;
                                while (ancestor.InheritFrom != null)
                                {
                                    ancestor = ancestor.InheritFrom;
                                    if (ancestor == useCase)
                                    {
                                        MessageBox.Show(this, StyleEditor.InvalidCitationStyleBasedOnSelection, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }
                                }
                            }
                            // A use case that has no parent yet loses its own content. With more
                            // than one template the user is warned about deleting the extra
                            // templates; otherwise, if the first template has parts, about
                            // deleting those parts.
                            if (useCase.InheritFrom == null)
                            {
                                if (useCase.Templates.Count > 1)
                                {
                                    if (MessageBox.Show(this, StyleEditor.AdditionalTemplatesWillBeDeleted, this.ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                                        return;
                                }
                                else if (useCase.Templates[0].ComponentParts.Count > 0)
                                {
                                    if (MessageBox.Show(this, StyleEditor.ComponentsWillBeDeleted, this.ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                                        return;
                                }
                            }

                            // The link is set only after all checks and confirmations. The panel
                            // and preview are then refreshed inside an update block to show the
                            // inherited templates.
                            useCase.InheritFrom = inheritFrom;

                            try
                            {
                                this.BeginUpdate();
                                mainStyleEditorControl.ActiveTemplateUseCasePanel.RefreshRuleSet(useCase);
                                mainStyleEditorControl.RefreshPreview();
                            }
                            finally
                            {
                                this.EndUpdate();
                            }
                        }
                        else if (key.StartsWith("GoToUseCaseButtonTool"))
                        {
                            // Generated GoTo buttons carry their TemplateUseCase in the Tag set by
                            // RefreshGoToAndInheritMenu.
                            mainStyleEditorControl.ActiveTemplateUseCase = (TemplateUseCase)tool.SharedProps.Tag;
                        }
                        else
                        {
                            // Passes null as the exception, so the handler is also reached for
                            // keys this switch does not recognise.
                            HandlePerformCommandException(null, key, tool, listToolItem);
                        }

                        break;
                }

                // Reached only by cases that end with break. Cases that return, including
                // cancelled prompts and the text-editor branches, skip the base handler.
                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception ex)
            {
                // Exceptions after the await in Open also arrive here, so they do not escape the
                // async void method.
                HandlePerformCommandException(ex, key, tool, listToolItem);
            }
        }
        /// <summary>
        /// The editor swapped its style, so the dynamic menus are rebuilt from the new rule set and
        /// the last-used tab is selected again.
        /// </summary>
        private void mainStyleEditor_CitationStyleChanged(object sender, EventArgs e)
        {
            RefreshGoToAndInheritMenu();
            GoToLastTemplateUseCase();
        }
        /// <summary>
        /// Selects the tab whose key equals the use case key stored in the edited style. Without a
        /// stored key, or with no matching tab, the current selection stays.
        /// </summary>
        private void GoToLastTemplateUseCase()
        {
            if (CitationStyleEdited == null)
                return;

            if (string.IsNullOrEmpty(CitationStyleEdited.LastTemplateUseCase))
                return;

            var last = CitationStyleEdited.LastTemplateUseCase;
            // Tabs are keyed by use case key. The first match is selected, and the loop stops
            // there.
            foreach (UltraTab tab in mainStyleEditorControl.MainTabControl.Tabs)
            {
                if (tab.Key == last)
                {
                    mainStyleEditorControl.MainTabControl.SelectedTab = tab;
                    break;
                }
            }
        }
        /// <summary>
        /// Updates menus just before they open. GoTo refreshes the state icons, and FileMenu
        /// refreshes the derived-styles caption.
        /// </summary>
        private void toolbarsManager_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            // Edit states can change at any time through the Set commands, so each GoTo button's
            // icon is read from its use case's current EditStateIcon. This covers buttons directly
            // in GoTo and one level of submenu.
            if (e.Tool.Key == "GoTo")
            {
                try
                {
                    this.toolbarsManager.BeginInit();
                    var tool = (PopupMenuTool)e.Tool;
                    foreach (ToolBase iTool in tool.Tools)
                    {
                        if (iTool is ButtonTool)
                        {
                            // Tools without a Tag are not generated use-case buttons and keep
                            // their own image.
                            if (iTool.SharedProps.Tag == null)
                                continue;
                            iTool.SharedProps.AppearancesSmall.Appearance.Image = ((TemplateUseCase)iTool.SharedProps.Tag).EditStateIcon;
                        }
                        else if (iTool is PopupMenuTool)
                        {
                            foreach (ToolBase iTool2 in ((PopupMenuTool)iTool).Tools)
                            {
                                if (iTool2.SharedProps.Tag == null)
                                    continue;
                                iTool2.SharedProps.AppearancesSmall.Appearance.Image = ((TemplateUseCase)iTool2.SharedProps.Tag).EditStateIcon;
                            }
                        }
                    }
                }
                finally
                {
                    this.toolbarsManager.EndInit();
                }
            }
            else if (e.Tool.Key == "FileMenu")
            {
                // A master style, one without a MasterId, gets a caption that names the style
                // through the "_Name" resource format. Otherwise the plain caption for the tool
                // key in UICulture is used.
                var citationStyle = mainStyleEditorControl.CitationStyle;
                var culture = UICulture;
                var tool = this.toolbarsManager.Tools["ManageDerivedCitationStyles"];
                if (citationStyle != null && !citationStyle.MasterId.HasValue)
                {
                    this.toolbarsManager.Tools["ManageDerivedCitationStyles"].SharedProps.Caption = string.Format(Localization.GetToolCaption(Name, "ManageDerivedCitationStyles_Name", culture), citationStyle.Name);
                }
                else
                {
                    this.toolbarsManager.Tools["ManageDerivedCitationStyles"].SharedProps.Caption = Localization.GetToolCaption(Name, tool.Key, culture);
                }
            }
        }
        /// <summary>
        /// Increases the element's version, then asks for a folder and writes the element as
        /// indented UTF-8 XML without a declaration to "&lt;Id&gt;.xml". The version is changed
        /// before the dialog, so it stays increased even if the dialog is cancelled.
        /// </summary>
        public static void SaveUpdateableCitationStyleElement(IUpdatableCitationStyleElement element)
        {
            if (element.Version == null)
                element.Version = new Version(1, 0, 0, 0);
            else
                element.Version = new Version(1, 0, 0, element.Version.Revision + 1);
            using (var sfd = new FolderBrowserDialog())
            {
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // The file is named after the element's Id, and FileMode.Create replaces an
                    // existing file of that name in the chosen folder.
                    var filePath = Path.Combine(sfd.SelectedPath, element.Id.ToString() + ".xml");
                    using (var stream = new FileStream(filePath, FileMode.Create))
                    {
                        // The element's Save method controls the XML content. These settings only
                        // drop the XML declaration, set UTF-8 encoding and turn on indentation.
                        var xmlWriterSettings = new System.Xml.XmlWriterSettings
                        {
                            OmitXmlDeclaration = true,
                            Encoding = Encoding.UTF8,
                            Indent = true
                        };
                        using (var xmlWriter = System.Xml.XmlWriterSafe.Create(stream, xmlWriterSettings))
                        {
                            element.Save(xmlWriter);
                        }
                    }
                }
            }
        }
        #endregion Methods

    }
}
