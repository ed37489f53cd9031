/*
 * Base window for forms bound to one project shell. It links the form to a ProjectShell, applies
 * the project's colour scheme, and keeps a help box and the add-ons registered for its hosting
 * kind in step with idle, command, colour and localisation events. It fills toolbar drop-downs
 * (citation styles, window list, saved export and online-search entries) just before they open.
 * Setup runs in a fixed order: OnLoad finds the help box, the base load runs, then
 * InitializeProject applies the colour scheme and subscribes to project and user settings events.
 * Dispose removes those subscriptions before it drops the shell reference. Key handling adds help,
 * help-box commands and, behind a command-line switch, UI-language switching and screen captures;
 * the form can also copy or edit the project's citation style and run exports behind a progress
 * dialog.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Environment = ZenlaNia.Environment;

namespace ZenlaNia.Citavi.Shell
{
    public class ProjectShellForm : FormBase
    {
        #region Fields
        /// <summary>
        /// Add-ons hosted by this kind of form. The AddOns property fills this list on first read
        /// and reuses it for the rest of the form's lifetime.
        /// </summary>
        private List<CitaviAddOn> _addOns;
        /// <summary>
        /// Shell whose Project this form shows. A constructor or SetProjectShell sets it, and
        /// Dispose clears it only after the event handlers that reach the project through it are
        /// removed.
        /// </summary>
        private ProjectShell _projectShell;
        /// <summary>
        /// True while UserSettings_SettingsChanged is attached to both settings events; it keeps
        /// ObserveUserSettings from attaching twice or detaching handlers that were never attached.
        /// </summary>
        private bool _observingUserSettings;
        #endregion

        #region Override
        /// <summary>
        /// Keeps a dynamic help box pointed at the control that now has focus, so its content
        /// follows the user; forms without HasDynamicHelpContext leave the help box alone.
        /// </summary>
        protected override void OnActiveControlChanged()
        {
            base.OnActiveControlChanged();

            if (HasDynamicHelpContext && HelpBox != null)
            {
                HelpBox.ActiveControl = base.ActiveControlResolved;
            }
        }

        /// <summary>
        /// Forwards idle time to each add-on after the base handling. The shutdown flag is checked
        /// before and after the base call, so no add-on is called once shutdown has begun, even
        /// when it began during the base call.
        /// </summary>
        protected override void OnApplicationIdle()
        {
            if (AppLifetime.IsShuttingDown) return;

            base.OnApplicationIdle();

            if (AppLifetime.IsShuttingDown) return;

            if (AddOns != null && AddOns.Any())
            {
                foreach (CitaviAddOn addOn in AddOns)
                    addOn.OnApplicationIdle(this);
            }
        }

        /// <summary>
        /// Gives each add-on, in list order, a chance to take over a command before it runs. The
        /// first add-on that sets e.Handled ends the loop, and later add-ons are not asked.
        /// </summary>
        protected override void OnBeforePerformingCommand(BeforePerformingCommandEventArgs e)
        {
            foreach (CitaviAddOn addOn in this.AddOns)
            {
                try
                {
                    // An add-on's own exception is tracked and the loop moves on to the next
                    // add-on, so one failing add-on does not block the command for the others.
                    try
                    {
                        addOn.OnBeforePerformingCommand(e);

                        if (e.Handled)
                            return;
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                    }
                }
                catch (Exception ex)
                {
                    // Reached only when the inner block's own exception handling throws, for
                    // example the telemetry call. The command is then marked handled, and an error
                    // box shows the add-on's name and version, the application version and the
                    // message.
                    e.Handled = true;

                    using (CitaviMessageBox msgBox = new CitaviMessageBox(this))
                    {
                        string message = StringUtility.FormatString(Resources.Strings.AddOnException, addOn.Name, addOn.Version, ZenlaNia.Environment.InformationalVersion, ex.Message);
                        msgBox.DescriptionEditor.DetectHiddenLinks = true;
                        msgBox.DescriptionTagged = message;
                        msgBox.Icon = MessageBoxIcon.Error;
                        // With Cancel hidden the box has one way to close, since it only reports
                        // the failure.
                        msgBox.CancelledButton.Visible = false;
                        msgBox.ShowDialog(this);
                    }
                }
            }
        }

        /// <summary>
        /// Fills a menu's items just before it opens, chosen by the tool's key; other keys go
        /// straight to the base. Being async void, it returns to the toolbar at the first
        /// incomplete await, and for the citation style menu the base call runs only after the list
        /// has been rebuilt.
        /// </summary>
        protected override async void OnBeforeToolDropDown(BeforeToolDropdownEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "ShowCitationStyleList":
                    await UpdateCitationStyleListAsync(e.Tool.ToolbarsManager);
                    break;
                case "HelpMenu":
                    RefreshHelpMenu(e.Tool.ToolbarsManager);
                    break;
                // Both the online search button and the search-term menu show the same list of
                // saved online searches.
                case "SearchOnline":
                case "OpenSearchTerm":
                    RefreshOnlineDataExchangePropertyList(e.Tool.ToolbarsManager);
                    break;
                case "WindowMenu":
                    // The tool itself is passed, not its manager, because the window list is read
                    // from this popup's own WindowList child.
                    UpdateWindowList(e.Tool);
                    break;
            }

            base.OnBeforeToolDropDown(e);
        }

        /// <summary>
        /// Handles global shortcuts before the base class sees the key. A key already marked
        /// handled skips all of them. Language and capture shortcuts need Ctrl+Shift+Alt and the
        /// AdditionalHotKeys command-line switch; without the switch the key stays unhandled and
        /// passes on.
        /// </summary>
        protected override async void OnKeyDown(KeyEventArgs e)
        {
            if (e.Handled)
            {
                base.OnKeyDown(e);
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.F1:
                    // Plain F1 opens help; F1 with any other modifiers, apart from the
                    // Ctrl+Shift+Alt language shortcut, falls through to the base class unhandled.
                    if (e.Modifiers == Keys.None)
                    {
                        e.Handled = true;
                        OnlineLinks.ShowHelp(this);
                        break;
                    }

                    if (e.Modifiers == (Keys.Shift | Keys.Control | Keys.Alt))
                    {
                        if (CommandLineArgs.AdditionalHotKeys)
                        {
                            e.Handled = true;

                            // German
                            // Set the language to the corresponding UI culture.
                            var newCultureInfo = CultureInfo.GetCultureInfo("de");

                            // Changing the UI culture setting switches the language; the loop
                            // below then brings each open project's citation style in line with
                            // it.
                            Program.Engine.Settings.General.UICulture = newCultureInfo;

                            // A style the user picked is kept; only the built-in default is
                            // swapped for the new culture's default. Shells without a loaded
                            // project are skipped.
                            foreach (var pShell in Program.ProjectShells)
                            {
                                if (pShell.Project == null)
                                    continue;

                                var currentCitationStyle = pShell.Project.ProjectUserSettings.CitationStyle;

                                // If the citation style is the built-in default citation style we replace it.
                                if (Program.Engine.CitationStyleManager.IsCitaviDefaultCitationStyle(currentCitationStyle))
                                {
                                    pShell.Project.ProjectUserSettings.CitationStyle = Program.Engine.CitationStyleManager.GetCitaviDefaultCitationStyle(newCultureInfo);
                                }
                            }
                        }
                    }
                    break;
                case Keys.F2:
                    // F2 to F7 repeat the F1 language switch for other cultures, each with the
                    // same default citation style replacement across all open projects.
                    if (e.Modifiers == (Keys.Shift | Keys.Control | Keys.Alt))
                    {
                        if (CommandLineArgs.AdditionalHotKeys)
                        {
                            e.Handled = true;

                            // English
                            // Set the language to the corresponding UI culture.
                            var newCultureInfo = CultureInfo.GetCultureInfo("en");

                            Program.Engine.Settings.General.UICulture = newCultureInfo;

                            foreach (var pShell in Program.ProjectShells)
                            {
                                if (pShell.Project == null)
                                    continue;

                                var currentCitationStyle = pShell.Project.ProjectUserSettings.CitationStyle;

                                // If the citation style is the built-in default citation style we replace it.
                                if (Program.Engine.CitationStyleManager.IsCitaviDefaultCitationStyle(currentCitationStyle))
                                {
                                    pShell.Project.ProjectUserSettings.CitationStyle = Program.Engine.CitationStyleManager.GetCitaviDefaultCitationStyle(newCultureInfo);
                                }
                            }
                        }
                    }
                    break;
                case Keys.F3:
                    if (e.Modifiers == (Keys.Shift | Keys.Control | Keys.Alt))
                    {
                        if (CommandLineArgs.AdditionalHotKeys)
                        {
                            e.Handled = true;

                            // Spanish
                            // Set the language to the corresponding UI culture.
                            var newCultureInfo = CultureInfo.GetCultureInfo("es");

                            Program.Engine.Settings.General.UICulture = newCultureInfo;

                            foreach (var pShell in Program.ProjectShells)
                            {
                                if (pShell.Project == null)
                                    continue;

                                var currentCitationStyle = pShell.Project.ProjectUserSettings.CitationStyle;

                                // If the citation style is the built-in default citation style we replace it.
                                if (Program.Engine.CitationStyleManager.IsCitaviDefaultCitationStyle(currentCitationStyle))
                                {
                                    pShell.Project.ProjectUserSettings.CitationStyle = Program.Engine.CitationStyleManager.GetCitaviDefaultCitationStyle(newCultureInfo);
                                }
                            }
                        }
                    }
                    break;
                case Keys.F4:
                    if (e.Modifiers == (Keys.Shift | Keys.Control | Keys.Alt))
                    {
                        if (CommandLineArgs.AdditionalHotKeys)
                        {
                            e.Handled = true;

                            // Portuguese
                            // Set the language to the corresponding UI culture.
                            var newCultureInfo = CultureInfo.GetCultureInfo("pt");

                            Program.Engine.Settings.General.UICulture = newCultureInfo;

                            foreach (var pShell in Program.ProjectShells)
                            {
                                if (pShell.Project == null)
                                    continue;

                                var currentCitationStyle = pShell.Project.ProjectUserSettings.CitationStyle;

                                // If the citation style is the built-in default citation style we replace it.
                                if (Program.Engine.CitationStyleManager.IsCitaviDefaultCitationStyle(currentCitationStyle))
                                {
                                    pShell.Project.ProjectUserSettings.CitationStyle = Program.Engine.CitationStyleManager.GetCitaviDefaultCitationStyle(newCultureInfo);
                                }
                            }
                        }
                    }
                    break;
                case Keys.F5:
                    if (e.Modifiers == (Keys.Shift | Keys.Control | Keys.Alt))
                    {
                        if (CommandLineArgs.AdditionalHotKeys)
                        {
                            e.Handled = true;

                            // French
                            // Set the language to the corresponding UI culture.
                            var newCultureInfo = CultureInfo.GetCultureInfo("fr");

                            Program.Engine.Settings.General.UICulture = newCultureInfo;

                            foreach (var pShell in Program.ProjectShells)
                            {
                                if (pShell.Project == null)
                                    continue;

                                var currentCitationStyle = pShell.Project.ProjectUserSettings.CitationStyle;

                                // If the citation style is the built-in default citation style we replace it.
                                if (Program.Engine.CitationStyleManager.IsCitaviDefaultCitationStyle(currentCitationStyle))
                                {
                                    pShell.Project.ProjectUserSettings.CitationStyle = Program.Engine.CitationStyleManager.GetCitaviDefaultCitationStyle(newCultureInfo);
                                }
                            }
                        }
                    }
                    break;
                case Keys.F6:
                    if (e.Modifiers == (Keys.Shift | Keys.Control | Keys.Alt))
                    {
                        if (CommandLineArgs.AdditionalHotKeys)
                        {
                            e.Handled = true;

                            // Italian
                            // Set the language to the corresponding UI culture.
                            var newCultureInfo = CultureInfo.GetCultureInfo("it");

                            Program.Engine.Settings.General.UICulture = newCultureInfo;

                            foreach (var pShell in Program.ProjectShells)
                            {
                                if (pShell.Project == null)
                                    continue;

                                var currentCitationStyle = pShell.Project.ProjectUserSettings.CitationStyle;

                                // If the citation style is the built-in default citation style we replace it.
                                if (Program.Engine.CitationStyleManager.IsCitaviDefaultCitationStyle(currentCitationStyle))
                                {
                                    pShell.Project.ProjectUserSettings.CitationStyle = Program.Engine.CitationStyleManager.GetCitaviDefaultCitationStyle(newCultureInfo);
                                }
                            }
                        }
                    }
                    break;
                case Keys.F7:
                    if (e.Modifiers == (Keys.Shift | Keys.Control | Keys.Alt))
                    {
                        if (CommandLineArgs.AdditionalHotKeys)
                        {
                            e.Handled = true;

                            // Polish
                            // Set the language to the corresponding UI culture.
                            var newCultureInfo = CultureInfo.GetCultureInfo("pl");

                            Program.Engine.Settings.General.UICulture = newCultureInfo;

                            foreach (var pShell in Program.ProjectShells)
                            {
                                if (pShell.Project == null)
                                    continue;

                                var currentCitationStyle = pShell.Project.ProjectUserSettings.CitationStyle;

                                // If the citation style is the built-in default citation style we replace it.
                                if (Program.Engine.CitationStyleManager.IsCitaviDefaultCitationStyle(currentCitationStyle))
                                {
                                    pShell.Project.ProjectUserSettings.CitationStyle = Program.Engine.CitationStyleManager.GetCitaviDefaultCitationStyle(newCultureInfo);
                                }
                            }
                        }
                    }
                    break;
                case Keys.F12: // Strg + F12, Strg + Shift + F12
                    // Ctrl+F12 shows help-box information and Ctrl+Shift+F12 opens it for editing.
                    // These checks ignore Alt, so adding Alt gives the same result. Without a help
                    // box nothing happens, but the key is still marked handled.
                    if (e.Control && !e.Shift)
                    {
                        e.Handled = true;
                        if (HelpBox != null)
                        {
                            HelpBox.PerformCommand("Info", null);
                        }
                    }
                    else if (e.Control && e.Shift)
                    {
                        e.Handled = true;
                        if (HelpBox != null)
                        {
                            HelpBox.PerformCommand("Edit", null);
                        }
                    }
                    break;
                case Keys.Oemcomma: // See https://learn.microsoft.com/de-de/windows/win32/inputdev/virtual-key-codes
                    if (e.Modifiers == (Keys.Shift | Keys.Control | Keys.Alt))
                    {
                        if (CommandLineArgs.AdditionalHotKeys)
                        {
                            e.Handled = true;

                            string fullPathAndFileName;

                            // A non-modal form is captured once per installed UI culture; a modal
                            // form is captured once in the current language, with no culture
                            // changes.
                            if (!this.Modal) // In non-modal windows all languages are captured
                            {
                                var firstUICulture = Program.Engine.Settings.General.UICulture;
                                // The current culture is moved to the end, so the last pass
                                // restores the language the user started with. Example: installed
                                // de, en and fr with en current gives the order de, fr, en and
                                // three captures. A current culture not among the installed ones
                                // is simply added, giving one extra pass.
                                var allUICultures = CitaviEngine.InstalledUICultures.Except(new[] { firstUICulture }).Append(firstUICulture);
                                var nextUICulture = firstUICulture;

                                var i = 0;
                                do
                                {
                                    // allUICultures is a deferred query, so ElementAt and Count
                                    // run it again on every pass. The result stays the same
                                    // because firstUICulture was read before the loop.
                                    nextUICulture = allUICultures.ElementAt(i);
                                    Program.Engine.Settings.General.UICulture = nextUICulture;

                                    foreach (var pShell in Program.ProjectShells)
                                    {
                                        if (pShell.Project == null)
                                            continue;

                                        var currentCitationStyle = pShell.Project.ProjectUserSettings.CitationStyle;

                                        // If the citation style is the built-in default citation style we replace it.
                                        if (Program.Engine.CitationStyleManager.IsCitaviDefaultCitationStyle(currentCitationStyle))
                                        {
                                            pShell.Project.ProjectUserSettings.CitationStyle = Program.Engine.CitationStyleManager.GetCitaviDefaultCitationStyle(nextUICulture);
                                        }
                                    }

                                    // The awaited one-second pause lets the UI thread process the
                                    // language change before the capture is taken, without
                                    // blocking the message loop.
                                    await Task.Delay(1000);

                                    // Do screen capture
                                    fullPathAndFileName = Program.ScreenCaptureForm(this);

                                    // Each pass overwrites fullPathAndFileName, so only the
                                    // capture from the last pass, in the original language, is
                                    // opened afterwards.
                                    i++;
                                } while (i < allUICultures.Count());
                            }
                            else
                                fullPathAndFileName = Program.ScreenCaptureForm(this);

                            #region Start at the end
                            // A null or empty path from the capture opens nothing.
                            if (!String.IsNullOrEmpty(fullPathAndFileName)) Process2.Start(fullPathAndFileName);
                            #endregion
                        }
                    }
                    break;
                case Keys.OemPeriod: // See https://learn.microsoft.com/de-de/windows/win32/inputdev/virtual-key-codes
                    if (e.Modifiers == (Keys.Shift | Keys.Control | Keys.Alt))
                    {
                        if (CommandLineArgs.AdditionalHotKeys)
                        {
                            e.Handled = true;

                            // Ctrl+Shift+Alt+period captures this form once, in the current
                            // language, and opens the resulting file.
                            string fullPathAndFileName = Program.ScreenCaptureForm(this);
                            if (!String.IsNullOrEmpty(fullPathAndFileName)) Process2.Start(fullPathAndFileName);
                        }
                    }
                    break;
                case Keys.Apps:
                    {
                        // The context-menu key becomes a right-button press at the mouse pointer,
                        // so a context menu opens where the pointer is. The key is not marked
                        // handled and also reaches the base class.
                        InputSimulator.SimulateMouseClick(MouseFlag.RightDown, Cursor.Position.X, Cursor.Position.Y);
                        break;
                    }
            }

            // Runs for every key, including keys handled above. For the multi-language capture it
            // runs only after all capture passes finish, because the method awaits them.
            base.OnKeyDown(e);
        }

        /// <summary>
        /// The help box is assigned before the base load runs, so code run during that load finds
        /// HelpBox already set; the project is wired only after the base load. Both steps are
        /// skipped in the designer.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!Environment.DesignTime)
            {
                FindHelpBox();
            }

            base.OnLoad(e);

            if (!Environment.DesignTime)
            {
                InitializeProject();
            }
        }

        /// <summary>
        /// Only colour scheme changes are acted on here; other settings types are left to
        /// overriding forms. A null argument or a form without a project returns at once.
        /// </summary>
        protected virtual void OnProjectSettingsChanged(ProjectSettingsEventArgs e)
        {
            if (e == null) return;

            if (Project == null) return;

            switch (e.ProjectSettingsType)
            {
                case ProjectSettingsType.ColorScheme:
                    base.ColorScheme = this.Project.ProjectSettings.ColorScheme;
                    break;
            }
        }

        /// <summary>
        /// Empty hook that subclasses override to react to engine or program settings changes;
        /// UserSettings_SettingsChanged calls it for both.
        /// </summary>
        protected virtual void OnUserSettingsChanged(SettingsEventArgs e)
        {
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the shell unset; Project stays null until SetProjectShell supplies one.
        /// </summary>
        public ProjectShellForm() : base() { }

        /// <summary>
        /// Binds the form to a shell; InitializeProject uses it later, during OnLoad.
        /// </summary>
        protected ProjectShellForm(ProjectShell projectShell)
        {
            if (projectShell == null) throw new ArgumentNullException("projectShell");

            _projectShell = projectShell;
        }

        /// <summary>
        /// A dialog shares the shell of the form that owns it. An owner without a shell throws, so
        /// such a dialog never starts without a project shell.
        /// </summary>
        protected ProjectShellForm(ProjectShellForm dialogOwner) : base(dialogOwner)
        {
            if (dialogOwner == null) throw new ArgumentNullException("dialogOwner");
            if (dialogOwner.ProjectShell == null) throw new NullReferenceException("dialogOwner.ProjectShell");

            _projectShell = dialogOwner.ProjectShell;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Built on first read. In the designer it is an empty list. Otherwise it holds every
        /// add-on whose HostingForm equals this form's AddOnHostingForm, or an empty list when the
        /// add-on engine or its list is missing. Add-ons registered after the first read are not
        /// picked up.
        /// </summary>
        internal List<CitaviAddOn> AddOns => _addOns ?? (_addOns = (LicenseManager.UsageMode == LicenseUsageMode.Designtime) ? new List<CitaviAddOn>() : Program.AddOnEngine?.AddOnsInternal?.FindAll(item => item.HostingForm == this.AddOnHostingForm) ?? new List<CitaviAddOn>());
        /// <summary>
        /// Subclasses override this to name their hosting kind; with None, only add-ons registered
        /// for None are matched.
        /// </summary>
        protected virtual AddOnHostingForm AddOnHostingForm => AddOnHostingForm.None;
        /// <summary>
        /// Null when the base owner is not a ProjectShellForm.
        /// </summary>
        public ProjectShellForm DialogOwner => base.DialogOwner as ProjectShellForm;
        /// <summary>
        /// Null here; forms that offer a publication MRU list override it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal virtual ListTool FormatPublicationMruList => null;

        /// <summary>
        /// When true, OnActiveControlChanged passes the focused control to the help box.
        /// </summary>
        [DefaultValue(false)]
        public bool HasDynamicHelpContext { get; set; }

        /// <summary>
        /// Set on load by FindHelpBox from a child named helpBox. It is null when the form has
        /// none, so every use checks for null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CitaviHelpBox HelpBox { get; set; }

        /// <summary>
        /// Becomes true once InitializeProject has applied the colour scheme and subscribed; it
        /// keeps that setup from running twice.
        /// </summary>
        protected bool IsProjectInitialized { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Project Project
        {
            // Returns null, with a verbose trace, when no shell is set, for example before
            // SetProjectShell or after Dispose.
            get
            {
                if (_projectShell == null)
                {
                    Telemetry.TrackTrace("ProjectShellForm > Project _projectShell is NULL", SeverityLevel.Verbose);
                    return null;
                }

                return _projectShell.Project;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ProjectShell ProjectShell
        {
            get
            {
                return _projectShell;
            }
        }

        /// <summary>
        /// Help context shown once, when the help box is found on load; None shows nothing.
        /// </summary>
        [DefaultValue(typeof(HelpContext), "None")]
        public HelpContext StaticHelpContext { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The window icon is picked by the scheme's Identifier. The help box and each add-on are
        /// told of the change before the base applies it to the form.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            Icon = ColorSchemeUtility.GetIcon(colorScheme.Identifier);

            if (HelpBox != null) HelpBox.ChangeColorScheme(colorScheme);

            foreach (CitaviAddOn addOn in AddOns) addOn.OnChangingColorScheme(this, colorScheme);

            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// Asks for a name, saves a non-built-in copy of the project's current style into the
        /// custom styles folder, and registers it with the style manager. It returns false, with
        /// copiedCitationStyle null, when there is no project or style, when the user cancels, or
        /// when any step throws.
        /// </summary>
        private bool TryCopyCurrentCitationStyle(out CitationStyle copiedCitationStyle)
        {
            string citationStyleName;
            String saveFileName;
            copiedCitationStyle = null;

            if (Project == null || Project.ProjectUserSettings.CitationStyle == null)
                return false;

            var currentCitationStyle = Project.ProjectUserSettings.CitationStyle;
            saveFileName = string.Empty;
            // The suggested name is the CopyOfBrackets resource formatted with the current style's
            // name.
            citationStyleName = string.Format(Resources.Strings.CopyOfBrackets, currentCitationStyle.Name);

            try
            {
                DialogResult result;
                using (var box = new InputBox(this))
                {
                    box.Title = Resources.Strings.CitationStyleEdit;
                    box.Description = Resources.Strings.CitationStyleEditAndSave;
                    box.InputLabel = Resources.ControlTexts.CitationStyleListDialogEx_InputLabel;
                    box.RequireValidFileName = true;
                    box.Input = citationStyleName;
                    box.StatusIcon = Properties.Resources.Information32;
                    // Both style folders are created if missing before the custom folder's path is
                    // read, so the existence check and the save below have a folder to work in.
                    Program.Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CitationStyles);
                    Program.Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CustomCitationStyles);
                    var customCitationStyleFolder = new DirectoryInfo(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CustomCitationStyles));
                    // The callback runs on the entered text and updates citationStyleName and
                    // saveFileName, which are used after the dialog closes. Example: the input My
                    // Style gives the path My Style.ccs inside the custom folder. It returns false
                    // only when that file exists and the user picks Cancel in the overwrite
                    // warning.
                    result = box.ShowDialog(this, inputText =>
                    {
                        citationStyleName = Path2.GetValidFileName(inputText).Trim();
                        saveFileName = Path.Combine(customCitationStyleFolder.FullName, citationStyleName + ".ccs");

                        // If a citation style with the same name already exists, we must display a warning.
                        if (File.Exists(saveFileName))
                        {
                            // Button2 makes Cancel the default, so pressing Enter does not
                            // overwrite the existing file.
                            if (MessageBox.Show(this, string.Format(Resources.Strings.CitationStyleOverride, citationStyleName), ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                                return false;
                        }
                        return true;
                    });
                }

                if (result == DialogResult.Cancel)
                    return false;

                // The clone loses its built-in flag and gets a new Id. MasterId is set to the
                // original's value, so the copy points to the same master style.
                copiedCitationStyle = currentCitationStyle.Clone(resetBuiltInToFalse: true, changeId: true);
                copiedCitationStyle.MasterId = currentCitationStyle.MasterId;
                copiedCitationStyle.Name = citationStyleName;
                copiedCitationStyle.ModifiedBy = Program.Engine.Settings.General.UserName;
                // The file is saved before the style is added to the manager, so the registered
                // style already exists on disk.
                copiedCitationStyle.Save(saveFileName);

                Program.Engine.CitationStyleManager.Add(copiedCitationStyle);

                return true;
            }
            catch (Exception ex)
            {
                // The exception is tracked with the original style's file name and not shown; the
                // caller only sees false.
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat, ("Current citation style", currentCitationStyle.FileName));
                return false;
            }
        }

        /// <summary>
        /// There are three paths. For a built-in style edited by a normal user, a copy is made and
        /// the copy becomes the project's style. For a built-in style under the GarretraInternal flag,
        /// the style is first updated online, then edited, loaded from its master, or copied. Any
        /// other style is edited in place.
        /// </summary>
        public async Task EditCurrentCitationStyleAsync()
        {
            if (Project == null) return;
            if (Project.Engine == null) return;
            if (Project.ProjectUserSettings.CitationStyle == null) return;

            var currentCitationStyle = Project.ProjectUserSettings.CitationStyle;

            // A normal user never changes a built-in style directly. After an optional warning
            // they get a copy, and only a successfully saved copy becomes the project's style and
            // opens in the editor.
            if (currentCitationStyle.BuiltIn && !CommandLineArgs.GarretraInternal)
            {
                if (Program.Settings.Warnings.EditBuiltInCitationStylePublic)
                {
                    using (CitaviMessageBox msgBox = new CitaviMessageBox(this))
                    {
                        msgBox.DescriptionEditor.DetectLinks = true;
                        msgBox.Description = Resources.ControlTexts.EditBuildCitationStyleWarningMsgBox_Description;
                        msgBox.DontShowAgainCheckBox.Visible = true;
                        msgBox.Icon = MessageBoxIcon.Question;
                        var result = msgBox.ShowDialog(this);

                        // The warning setting is written whatever button was pressed, so ticking
                        // the box silences the warning even when the user cancels.
                        Program.Settings.Warnings.EditBuiltInCitationStylePublic = !msgBox.DontShowAgainCheckBox.Checked;

                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                }

                CitationStyle copiedCitationStyle = null;
                // If copying fails or is cancelled, the project keeps its current style and no
                // editor opens.
                bool success = TryCopyCurrentCitationStyle(out copiedCitationStyle);

                if (success)
                {
                    Project.ProjectUserSettings.CitationStyle = copiedCitationStyle;

                    Program.ShowCitationStyleEditor(this, copiedCitationStyle);
                }
            }
            else if (currentCitationStyle.BuiltIn && CommandLineArgs.GarretraInternal)
            {
                try
                {
                    // The wait cursor is cleared in finally whether the online update succeeds or
                    // fails. A failure is only reported in a message box, and editing goes on with
                    // the style as it is.
                    UseWaitCursor = true;

                    // Check if a newer version is available online
                    await this.Project.Engine.CitationStyleManager.UpdateAsync(currentCitationStyle, System.Threading.CancellationToken.None);
                }
                catch(Exception ex)
                {
                    string message = "Citavi tried to ensure it has the latest version of '{0}', but communicating with the Cloud service failed with the following error message.\r\n";
                    message += "Pls. ensure you have the latest version before modifying the style.\r\n\r\n{1}";

                    MessageBox.Show(StringUtility.FormatString(message, currentCitationStyle.Name, ex.Message));
                }
                finally
                {
                    UseWaitCursor = false;
                }                

                // A style with a MasterId is derived from a master. The dialog lets the user edit
                // it directly, load and edit its master, or save a detached copy; any result other
                // than OK does nothing.
                if (currentCitationStyle.MasterId != null)
                {
                    using (EditCitationStyleGARRETRAInternalDialog iDialog = new EditCitationStyleGARRETRAInternalDialog(this, currentCitationStyle))
                    {
                        if (iDialog.ShowDialog(this) == DialogResult.OK)
                            switch (iDialog.DialogResultAction)
                            {
                                case EditDerivedCitationStyleAction.DirectEditDerived:
                                    Program.ShowCitationStyleEditor(this, currentCitationStyle);
                                    break;
                                case EditDerivedCitationStyleAction.LoadAndEditMaster:
                                    try
                                    {
                                        UseWaitCursor = true;

                                        // A null MasterId maps to Guid.Empty, which leads to the
                                        // missing-id message and skips the lookup.
                                        var masterGUID = currentCitationStyle.MasterId ?? Guid.Empty;

                                        if (masterGUID != Guid.Empty)
                                        {
                                            // A null result and a thrown exception are reported
                                            // with different messages; neither changes the
                                            // project's style.
                                            var masterCitationStyle = await this.Project.Engine.CitationStyleManager.GetAsync(masterGUID, System.Threading.CancellationToken.None);
                                            if (masterCitationStyle != null)
                                            {
                                                Program.ShowCitationStyleEditor(this, masterCitationStyle);
                                            }
                                            else
                                            {
                                                string message = "Citavi tried to load the master citation style of '{0}', but the process failed due to some unknown error.\r\n";
                                                message += "The style has probably been changed in the meantime by another admin and is not connected to a master style anymore.";

                                                MessageBox.Show(StringUtility.FormatString(message, currentCitationStyle.Name));
                                            }
                                        }
                                        else
                                        {
                                            string message = "Citavi tried to load the master citation style of '{0}', but the process failed because the id of the master style is missing.\r\n";
                                            message += "The style has probably been changed in the meantime by another admin and is not connected to a master style anymore.";

                                            MessageBox.Show(StringUtility.FormatString(message, currentCitationStyle.Name));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string message = "Citavi tried to load the master citation style of '{0}', but the process failed with the following error message.\r\n";
                                        message += "Pls. try to load the master style manually.\r\n\r\n{1}";

                                        MessageBox.Show(StringUtility.FormatString(message, currentCitationStyle.Name, ex.Message));
                                    }
                                    finally
                                    {
                                        UseWaitCursor = false;
                                    }
                                    break;
                                case EditDerivedCitationStyleAction.CopyDetachAndEditDerived:
                                    // The copy is saved next to the original file under the name
                                    // from the dialog, taken as given for the path, with its
                                    // extension stripped for the style name. A missing file name,
                                    // original file or folder ends this case with no message.
                                    var nameOfCopy = iDialog.NameOfCopy;
                                    var originalCitationStyleFullPath = currentCitationStyle.FileName;

                                    if (string.IsNullOrWhiteSpace(originalCitationStyleFullPath))
                                        break;

                                    var fileInfoOriginal = new FileInfo(originalCitationStyleFullPath);
                                    if (!fileInfoOriginal.Exists)
                                        break;

                                    var directoryInfo = fileInfoOriginal.Directory;
                                    if (!directoryInfo.Exists)
                                        break;

                                    var fullPathOfCopy = Path.Combine(directoryInfo.FullName, nameOfCopy);
                                    var copiedCitationStyle = currentCitationStyle.Clone(resetBuiltInToFalse: true, changeId: true);
                                    // Unlike TryCopyCurrentCitationStyle, this clears MasterId, so
                                    // the copy is detached from the master. The project's style is
                                    // not switched to the copy.
                                    copiedCitationStyle.MasterId = null;
                                    copiedCitationStyle.Name = Path.GetFileNameWithoutExtension(nameOfCopy);
                                    copiedCitationStyle.ModifiedBy = Program.Engine.Settings.General.UserName;
                                    copiedCitationStyle.Save(fullPathOfCopy);

                                    Program.Engine.CitationStyleManager.Add(copiedCitationStyle);
                                    Program.ShowCitationStyleEditor(this, copiedCitationStyle);
                                    break;
                                case EditDerivedCitationStyleAction.None:
                                default:
                                    break;
                            }
                    }
                }
                else
                {
                    // A built-in style without a master is edited in place after an optional
                    // notice. The notice setting is cleared only when the box is ticked and the
                    // dialog was not cancelled.
                    if (Program.Settings.Warnings.EditBuiltInCitationStyle)
                    {
                        using (CitaviMessageBox msgBox = new CitaviMessageBox(this))
                        {
                            msgBox.Caption = ProductName;
                            msgBox.Description = string.Format(Resources.Strings.BuiltInCitationStyleEditWarningInternal, currentCitationStyle.Name);
                            msgBox.Icon = MessageBoxIcon.Information;
                            msgBox.DontShowAgainCheckBox.Visible = true;
                            if (msgBox.ShowDialog(this) == DialogResult.Cancel)
                                return;
                            if (msgBox.DontShowAgainCheckBox.Checked)
                                Program.Settings.Warnings.EditBuiltInCitationStyle = false;
                        }
                    }

                    Program.ShowCitationStyleEditor(this, currentCitationStyle);
                }
            }
            else
            {
                // A style that is not built-in opens in the editor as it is.
                Program.ShowCitationStyleEditor(this, currentCitationStyle);
            }
        }

        /// <summary>
        /// Loads the transformer for the chosen export, runs the export behind a progress dialog,
        /// and reports success or failure in a message box. The method is async void, so every
        /// failure, including a throwing transformer load, is caught here. A null transformer only
        /// leaves a trace and shows no message.
        /// </summary>
        protected async void ExportReferences(IExportDataExchangeProperty exportDataExchangeProperty)
        {
            try
            {
                var exportSuccessfully = true;

                var transformer = await exportDataExchangeProperty.LoadTransformerAsync(Program.Engine.TransformerManager);

                if (transformer == null)
                {
                    Telemetry.TrackTrace("Transformer is null", SeverityLevel.Warning);
                    return;
                }

                exportDataExchangeProperty.Transformer = transformer;

                // File exports write to a stream this method opens; other exports pass a null
                // stream to the export helper.
                if (exportDataExchangeProperty is FileExportDataExchangeProperty)
                {
                    var exportProperty = exportDataExchangeProperty as FileExportDataExchangeProperty;

                    // With a TeX source set, only references whose BibTeX key occurs in that
                    // document are exported, compared without regard to case, and references
                    // without a key drop out. Example: references keyed Smith2020 and Jones2019,
                    // with a document citing smith2020, leave only the Smith2020 reference.
                    if (!string.IsNullOrEmpty(exportProperty.TeXSourceFileName))
                    {
                        var laTeXDoc = new LaTeXDocument(Program.Engine, exportProperty.TeXSourceFileName);

                        var foundReferences = exportProperty.ExportReferences.Where(
                            reference => !string.IsNullOrEmpty(reference.BibTeXKey) &&
                                         laTeXDoc.BibTeXKeyList.Any(key => key.Equals(reference.BibTeXKey, StringComparison.OrdinalIgnoreCase))).Distinct();

                        exportProperty.ExportReferences = foundReferences.ToList();
                    }

                    // In the XA0 record format each exported reference gets a BibTeX key, and
                    // missing ones are generated. This changes the references themselves, not only
                    // the exported output.
                    if (transformer.RecordLayout.Format == ImportRecordFormat.XA0)
                    {
                        foreach (var reference in exportProperty.ExportReferences)
                        {
                            if (string.IsNullOrEmpty(reference.BibTeXKey))
                            {
                                reference.BibTeXKey = reference.Project.BibTeXKeyAssistant.GenerateKey(reference, false);
                            }
                        }
                    }

                    #region Create output file stream or use temporary file in case the user wants to copy to clipboard
                    // An empty file name means clipboard output. The export is written to a
                    // temporary file, whose text is put on the clipboard before the file is
                    // deleted.
                    var filename = exportProperty.FileName;
                    var copyToClipboard = String.IsNullOrEmpty(filename);
                    if (String.IsNullOrEmpty(filename))
                    {
                        filename = Path.GetTempFileName();
                    }

                    // The stream is disposed at the end of this using block, before the file is
                    // read back for the clipboard, so all written output is in the file by then.
                    using (var outputStream = File.Create(filename))
                    {
                        try
                        {
                            var helper = new ReferenceExportHelper(exportProperty, outputStream);
                            // RunTask shows the progress dialog while helper.RunAsync runs and
                            // returns its bool. An exception inside counts as failure and is
                            // tracked.
                            exportSuccessfully = await GenericProgressDialog.RunTask<bool>(this, helper.RunAsync);
                        }
                        catch (Exception ex)
                        {
                            exportSuccessfully = false;
                            Telemetry.TrackException(ex);
                        }
                    }

                    // Copy to clipboard when the export file name is empty
                    if (copyToClipboard)
                    {
                        // This step runs whether or not the export succeeded.
                        var text = File.ReadAllText(filename);
                        Clipboard.SetText(text);
                        File.Delete(filename);
                    }
                    #endregion Create output file stream or use temporary file in case the user wants to copy to clipboard
                }
                else
                {
                    if (exportDataExchangeProperty.Transformer.RecordLayout.Format == ImportRecordFormat.XA0)
                    {
                        foreach (var reference in exportDataExchangeProperty.ExportReferences)
                        {
                            if (string.IsNullOrEmpty(reference.BibTeXKey))
                            {
                                reference.BibTeXKey = reference.Project.BibTeXKeyAssistant.GenerateKey(reference, false);
                            }
                        }
                    }

                    try
                    {
                        var helper = new ReferenceExportHelper(exportDataExchangeProperty, null);
                        exportSuccessfully = await GenericProgressDialog.RunTask<bool>(this, helper.RunAsync);
                    }
                    catch (Exception ex)
                    {
                        exportSuccessfully = false;
                        Telemetry.TrackException(ex);
                    }
                }

                // Both outcomes use the Information icon; only the text differs.
                if (exportSuccessfully)
                {
                    #region Show message
                    MessageBox.Show(this, Resources.Strings.ExportSuccessful, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    #endregion Show message
                }
                else
                {
                    MessageBox.Show(this, Resources.Strings.ExportFailed, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                MessageBox.Show(this, Resources.Strings.ExportFailed, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Handlers are detached while _projectShell is still set, because ObserveProject reaches
        /// the project through it; clearing the shell first would leave the SettingsChanged handler
        /// attached. The IsDisposed check keeps a second Dispose from repeating this.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                {
                    ObserveUserSettings(false);
                    ObserveProject(false);

                    _projectShell = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Searches all nested controls for the name helpBox and uses the first match only if it is
        /// a CitaviHelpBox; otherwise HelpBox keeps its current value.
        /// </summary>
        private void FindHelpBox()
        {
            Control[] matchingControls = Controls.Find("helpBox", true);

            if (matchingControls.Length > 0)
            {
                if (matchingControls[0] is CitaviHelpBox helpBox)
                {
                    HelpBox = helpBox;

                    if (StaticHelpContext != HelpContext.None)
                    {
                        HelpBox.ShowHelp(StaticHelpContext);
                    }
                }
            }
        }

        /// <summary>
        /// Called from OnLoad and SetProjectShell. A form without a project returns early and stays
        /// uninitialized, so a later SetProjectShell can finish the setup. The colour scheme is
        /// applied before subscribing, so the first scheme does not wait for a change event.
        /// </summary>
        private void InitializeProject()
        {
            if (Project == null) return;
            if (IsProjectInitialized) return;

            base.ColorScheme = this.Project.ProjectSettings.ColorScheme;

            ObserveProject(true);

            ObserveUserSettings(true);

            IsProjectInitialized = true;
        }

        /// <summary>
        /// Refreshes the help box, lets each add-on localize its own additions, then runs the base
        /// localization. An add-on exception is tracked as a warning, and the remaining add-ons
        /// still run.
        /// </summary>
        public override void Localize()
        {
            if (HelpBox != null) HelpBox.Refresh();

            if (AddOns != null && AddOns.Any())
            {
                foreach (CitaviAddOn addOn in AddOns)
                {
                    try
                    {
                        addOn.OnLocalizing(this);
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Warning);
                    }
                }
            }

            base.Localize();
        }

        /// <summary>
        /// Builds the title from the form's resource text, the project type name and ProductName. A
        /// borderless form keeps its text, and nothing is set once the shell has left
        /// Program.ProjectShells or the project is missing or disposed.
        /// </summary>
        public override void LocalizeFormText()
        {
            if (FormBorderStyle == FormBorderStyle.None) return;

            if (ProjectShell == null || !Program.ProjectShells.Contains(ProjectShell) || Project == null || Project.IsDisposed) return;

            var resourceString = Resources.ResourceHelper.GetFormText(this.Name);
            // Every title ends with this part, made of the localized project type name, a dash and
            // ProductName.
            var productName = Resources.ResourceHelper.GetEnumName(Project.ProjectType) + " - " + ProductName;

            #region No entry in resources
            // Without a resource entry the title is only productName, and the missing entry is
            // traced with the form's name.
            if (String.IsNullOrEmpty(resourceString))
            {
                Telemetry.TrackTrace("FormText resource missing", SeverityLevel.Information,
                    ("Description", "No entry found in resources for form. The form's text is set to the ProductName property."),
                    ("Form", this.Name));

                this.Text = productName;
            }
            #endregion
            else
            {
                var shortName = Project.ShortName;

                // A form that is not an entity form, or that has no working entity, gets "resource
                // - product" when modal and "ShortName: resource - product" otherwise.
                if (!(this is ICitaviEntityDataForm form) || form.WorkingEntity == null)
                {
                    this.Text = Modal ? resourceString + " - " + productName : shortName + ": " + resourceString + " - " + productName;
                }
                else
                {
                    // An entity form with a Property shows that property's localized name instead
                    // of the form's resource text.
                    if (form.Property != null)
                        resourceString = form.Property.GetNameLocalized(true);

                    String workingEntityString = form.WorkingEntity.ToString();
                    if (String.IsNullOrEmpty(workingEntityString))
                    {
                        this.Text = shortName + ": " + resourceString + " - " + productName;
                    }
                    else
                    {
                        // Long entity texts are cut to their first three words plus an ellipsis.
                        // The cut applies only to texts over 15 characters with at least four
                        // whitespace-ended chunks. Example: "Smith Jones Brown Green White"
                        // matches, the second pattern takes "Smith Jones Brown ", and the title
                        // shows "Smith Jones Brown…".
                        if (workingEntityString.Length > 15 && Regex.IsMatch(workingEntityString, @"(.+?\s){4}"))
                        {
                            workingEntityString = Regex.Match(workingEntityString, @"^.+?\s*((.+?\s){3}|$)", RegexOptions.Multiline).Value.Trim() + "…";
                        }
                        this.Text = shortName + ": " + resourceString + " \"" + workingEntityString + "\" - " + productName;
                    }
                }
            }
        }

        /// <summary>
        /// Attaches or detaches Project_SettingsChanged on the current project and does nothing
        /// without one. Attaching has no guard of its own; IsProjectInitialized keeps
        /// InitializeProject to a single subscription. Detaching skips a disposed project and
        /// tracks any exception as a warning, so Dispose does not fail on it.
        /// </summary>
        private void ObserveProject(bool start)
        {
            if (Project == null) return;

            if (start)
            {
                Project.SettingsChanged += Project_SettingsChanged;
            }
            else
            {
                try
                {
                    if (Project.IsDisposed) return;

                    Project.SettingsChanged -= Project_SettingsChanged;
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException(ex, SeverityLevel.Warning);
                }
            }
        }

        /// <summary>
        /// Engine settings and program settings both feed the same handler. The flag turns repeated
        /// start or stop calls into no-ops, so Dispose can call stop even when start never ran.
        /// </summary>
        private void ObserveUserSettings(bool start)
        {
            if (start)
            {
                if (_observingUserSettings) return;
                _observingUserSettings = true;
                Program.Engine.SettingsChanged += UserSettings_SettingsChanged;
                Program.SettingsChanged += UserSettings_SettingsChanged;
            }
            else
            {
                if (!_observingUserSettings) return;
                _observingUserSettings = false;
                Program.Engine.SettingsChanged -= UserSettings_SettingsChanged;
                Program.SettingsChanged -= UserSettings_SettingsChanged;
            }
        }

        /// <summary>
        /// The help box is refreshed before the form itself.
        /// </summary>
        public override void Refresh()
        {
            if (HelpBox != null) HelpBox.Refresh();
            base.Refresh();
        }

        /// <summary>
        /// Hides the setup repair and change entries each time the help menu opens. If either key
        /// is missing, the exception is tracked, and a tool already hidden stays hidden.
        /// </summary>
        private void RefreshHelpMenu(UltraToolbarsManager toolbarsManager)
        {
            try
            {
                toolbarsManager.Tools["HelpSetupRepair"].SharedProps.Visible = false;
                toolbarsManager.Tools["HelpSetupChange"].SharedProps.Visible = false;
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the saved-exports list from this project's saved exchange properties, matched
        /// by project name without regard to case. Each entry's Tag holds its saved property. With
        /// no saved export, a disabled placeholder keyed empty is shown and the customize entry is
        /// hidden.
        /// </summary>
        protected internal void RefreshExportDataExchangePropertyList(UltraToolbarsManager toolbarsManager)
        {
            try
            {
                var savedExportDataExchangeProertyList = toolbarsManager.Tools["SavedExportDataExchangePropertyList"] as ListTool;
                // The list is cleared first, so entries do not pile up across openings.
                savedExportDataExchangeProertyList.ListToolItems.Clear();

                var exportDataExchangeProperties = Program.Engine.Settings.DataExchange.SavedDataExchangeProperties.FindAll(item => string.Compare(item.ProjectName, Project.Name, true) == 0 && item is IExportDataExchangeProperty);
                var exportDataExchangePropertiesIsAny = exportDataExchangeProperties.Any();

                if (exportDataExchangePropertiesIsAny)
                {
                    toolbarsManager.Tools["CustomizeSavedExportDataExchangeProperties"].SharedProps.Visible = true;

                    foreach (var exportDataExchangeProperty in exportDataExchangeProperties)
                    {
                        var exportDataExchange = exportDataExchangeProperty as IExportDataExchangeProperty;

                        // Here the Id passes through ToToolbarString to form the key. The online
                        // list below uses the raw Id as key and converts the name instead.
                        var listToolItem = savedExportDataExchangeProertyList.ListToolItems.Add(ToolbarsManagerStringUtility.ToToolbarString(exportDataExchangeProperty.Id.ToString()), exportDataExchangeProperty.Name);
                        listToolItem.Tag = exportDataExchangeProperty;

                        var enabled = false;

                        // A form without reference selection keeps filter-based and
                        // selection-based entries disabled. Whole-project entries need at least
                        // one reference in the project.
                        if (!(this is ISupportReferenceSelection control))
                        {
                            switch (exportDataExchange.ReferenceSelection)
                            {
                                case ReferenceSelection.Filter:
                                    enabled = false;
                                    break;
                                case ReferenceSelection.Selected:
                                    enabled = false;
                                    break;
                                default:
                                    enabled = Project.References.Count > 0;
                                    break;
                            }
                        }
                        else
                        {
                            // A filter export needs an active filter. A selection export needs a
                            // partial selection, so it is disabled both when every reference is
                            // selected and when none is.
                            switch (exportDataExchange.ReferenceSelection)
                            {
                                case ReferenceSelection.Filter:
                                    enabled = control.HasFilter;
                                    break;
                                case ReferenceSelection.Selected:
                                    enabled = !control.IsAllSelected && control.GetSelectedReferences().Any();
                                    break;
                                default:
                                    enabled = Project.References.Count > 0;
                                    break;
                            }
                        }

                        listToolItem.Enabled = enabled;
                    }
                }
                else
                {
                    var listToolItem = savedExportDataExchangeProertyList.ListToolItems.Add("empty", ToolbarsManagerStringUtility.ToToolbarString(Resources.Tools.NoSavedExportDataExchangeProperties));
                    listToolItem.Enabled = false;

                    toolbarsManager.Tools["CustomizeSavedExportDataExchangeProperties"].SharedProps.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing tool key, is tracked as a warning, and the list
                // stays as far as it was built.
                Telemetry.TrackException(ex, SeverityLevel.Warning);
            }
        }

        /// <summary>
        /// Same pattern for this project's saved online searches, shown as text only, with every
        /// listed entry enabled. Any exception here is swallowed without tracking.
        /// </summary>
        private void RefreshOnlineDataExchangePropertyList(UltraToolbarsManager toolbarsManager)
        {
            try
            {
                var savedExportDataExchangeProertyList = toolbarsManager.Tools["SavedOnlineSearchTermList"] as ListTool;
                savedExportDataExchangeProertyList.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
                savedExportDataExchangeProertyList.ListToolItems.Clear();

                var onlineDataExchangeProperties = Program.Engine.Settings.DataExchange.SavedDataExchangeProperties.FindAll(item => string.Compare(item.ProjectName, Project.Name, true) == 0 && item is OnlineImportDataExchangeProperty);
                if (!onlineDataExchangeProperties.Any())
                {
                    var listToolItem = savedExportDataExchangeProertyList.ListToolItems.Add("empty", ToolbarsManagerStringUtility.ToToolbarString(Resources.Tools.NoSavedOnlineSearchTerms));
                    toolbarsManager.Tools["CustomizeSavedOnlineImportDataExchangeProperties"].SharedProps.Visible = false;
                    listToolItem.Enabled = false;
                }
                else
                {
                    toolbarsManager.Tools["CustomizeSavedOnlineImportDataExchangeProperties"].SharedProps.Visible = true;

                    foreach (var onlineDataExchangeProperty in onlineDataExchangeProperties)
                    {
                        var listToolItem = savedExportDataExchangeProertyList.ListToolItems.Add(onlineDataExchangeProperty.Id.ToString(), ToolbarsManagerStringUtility.ToToolbarString(onlineDataExchangeProperty.Name));
                        listToolItem.Tag = onlineDataExchangeProperty;
                        listToolItem.Enabled = true;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null shell is traced but still stored, and InitializeProject then returns early.
        /// Because InitializeProject runs at most once, calling this again on an initialized form
        /// stores the new shell without re-subscribing or reapplying a colour scheme.
        /// </summary>
        internal void SetProjectShell(ProjectShell projectShell)
        {
            if (projectShell == null)
                Telemetry.TrackTrace("projectshell is null", SeverityLevel.Warning);

            _projectShell = projectShell;
            InitializeProject();
        }

        /// <summary>
        /// Rebuilds the citation style list from the style manager after an incremental refresh,
        /// with the project's current style checked. Toolbar events and updating are suspended only
        /// if they were not already, and the finally block restores just what this call changed, so
        /// an outer caller keeps its own state.
        /// </summary>
        internal async Task UpdateCitationStyleListAsync(UltraToolbarsManager toolbarsManager, System.Threading.CancellationToken cancellationToken = default)
        {
            var enableEvents = false;
            var endUpdate = false;

            try
            {
                var citationStyleList = toolbarsManager.Tools["CitationStyleList"] as ListTool;

                toolbarsManager.Tools["ChangeCitationStyle"].SharedProps.Caption = Resources.Tools.ChangeCitationStyle;

                if (toolbarsManager.EventManager.AllEventsEnabled)
                {
                    enableEvents = true;
                    toolbarsManager.EventManager.AllEventsEnabled = false;
                }

                if (!toolbarsManager.IsUpdating)
                {
                    toolbarsManager.BeginUpdate();
                    endUpdate = true;
                }

                // The items are cleared before the refresh is awaited, so the list stays empty
                // while the refresh runs.
                citationStyleList.ListToolItems.Clear();

                await Project.Engine.CitationStyleManager.RefreshAsync(cancellationToken, reset: false);

                foreach (var citationStyleInformation in Project.Engine.CitationStyleManager.KnownCitationStyles)
                {
                    // Matching by Id checks the project's style even when the manager holds
                    // another instance of the same style.
                    var isChecked = Project.ProjectUserSettings.CitationStyle.Id == citationStyleInformation.Id;
                    // Items get an empty key; the style information in Tag identifies each item.
                    var listToolItem = citationStyleList.ListToolItems.Add(string.Empty, ToolbarsManagerStringUtility.ToToolbarString(citationStyleInformation.Name, false), isChecked);
                    listToolItem.Tag = citationStyleInformation;
                }

                citationStyleList.SharedProps.Enabled = true;
            }
            catch (Exception ex)
            {
                // An error is tracked and leaves the list as far as it was built; the finally
                // block still restores events and updating.
                Telemetry.TrackException(ex);
            }
            finally
            {
                if (enableEvents)
                {
                    toolbarsManager.EventManager.AllEventsEnabled = true;
                }

                if (endUpdate)
                {
                    toolbarsManager.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Lists every open window of every project shell in the Window menu, main forms first and
        /// then the shell's other ProjectShellForms. Each item is tinted with its project's middle
        /// colour, tagged with the form's Id, and selected when that form has focus. Toolbar events
        /// stay off while the list is rebuilt and are switched back on in finally.
        /// </summary>
        private void UpdateWindowList(ToolBase windowMenu)
        {
            if (windowMenu == null) return;

            if (!(windowMenu is PopupMenuTool popupMenuTool)) return;

            if (!popupMenuTool.Tools.Exists("WindowList")) return;
            if (!(popupMenuTool.Tools["WindowList"] is ListTool windowListTool)) return;

            try
            {
                windowMenu.ToolbarsManager.EventManager.AllEventsEnabled = false;

                windowListTool.ListToolItems.Clear();

                foreach (var projectShell in Program.ProjectShells)
                {
                    foreach (MainForm mainForm in projectShell.MainForms)
                    {
                        var toolItem = windowListTool.ListToolItems.Add(string.Empty, ToolbarsManagerStringUtility.ToToolbarString(mainForm.Text));
                        toolItem.Appearance.BackColor = projectShell.Project.ProjectSettings.ColorScheme.Middle;
                        toolItem.Tag = mainForm.Id;

                        if (mainForm.ContainsFocus)
                            windowListTool.SelectedItemIndex = windowListTool.ListToolItems.IndexOf(toolItem);
                    }

                    foreach (var projectForm in projectShell.OpenForms)
                    {
                        if (!(projectForm is ProjectShellForm form))
                            continue;

                        // Because we insert the MainForm befor, we must
                        // not added the MainForm a second time in preview fullscreen mode.
                        if (form is MainForm && !form.Visible && ((MainForm)form).IsPreviewFullScreenForm)
                        {
                            continue;
                        }

                        var toolItem = windowListTool.ListToolItems.Add(string.Empty, ToolbarsManagerStringUtility.ToToolbarString(form.Text));
                        toolItem.Appearance.BackColor = projectShell.Project.ProjectSettings.ColorScheme.Middle;
                        toolItem.Tag = form.Id;

                        if (form.ContainsFocus)
                            windowListTool.SelectedItemIndex = windowListTool.ListToolItems.IndexOf(toolItem);
                    }
                }
            }
            finally
            {
                windowMenu.ToolbarsManager.EventManager.AllEventsEnabled = true;
            }
        }

        /// <summary>
        /// Forwards to the virtual OnProjectSettingsChanged, so subclasses handle project settings
        /// by overriding it.
        /// </summary>
        private void Project_SettingsChanged(object sender, ProjectSettingsEventArgs e)
        {
            OnProjectSettingsChanged(e);
        }

        /// <summary>
        /// Forwards both engine and program settings changes to the virtual OnUserSettingsChanged.
        /// </summary>
        private void UserSettings_SettingsChanged(object sender, SettingsEventArgs e)
        {
            OnUserSettingsChanged(e);
        }
        #endregion
    }
}
