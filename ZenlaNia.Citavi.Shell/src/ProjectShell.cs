/*
 * Holds the window and dialog state for one open Project and brings other projects' list entries
 * into it. Each Import method follows the same path. GetDesktopConfigurationForListImport picks
 * and prepares a source project. The import then runs inside a progress dialog, the target
 * collection usually gets AutoSort switched on, the items are added, and the count is reported. A
 * finally block always removes temporary source files and restores the owner's cursor and drawing.
 * PrimaryMainForm is picked lazily from _mainForms, and its first pick raises
 * PrimaryMainFormChanged. The static ActivateWindowListForm searches the windows of every shell in
 * Program.ProjectShells for a Guid stored on a list tool item.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Citavi.DataExchange;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using Control = System.Windows.Forms.Control;
using ZenlaNia.Collections;
using ZenlaNia.Desktop;
using ZenlaNia.Resources;

#endregion

namespace ZenlaNia.Citavi.Shell
{
  public sealed partial class ProjectShell : IDisposable
  {
    #region Private Fields

    AutoSaveManager _autoSaveManager;
    Form _activeForm;
    Form _previousActiveForm;
    bool _closing;
    bool _createBackup;
    ImportForm _importForm;
    GroupList _groupList;
    KeywordList _keywordList;
    KnowledgeItemTextForm _knowledgeItemInplaceEditor;
    LibraryList _libraryList;
    OnlineSearchDialogEx _onlineSearchForm;
    PeriodicalList _periodicalList;
    PersonList _personList;
    PublicationAssistant _publicationAssistant;
    /// <summary>
    /// Main windows of this project; PrimaryMainForm falls back to the last entry here when no
    /// primary form has been set.
    /// </summary>
    List<MainForm> _mainForms = new List<MainForm>();
    /// <summary>
    /// Stays null until PrimaryMainForm is first read while _mainForms has entries.
    /// </summary>
    MainForm _primaryMainForm;
    PublisherList _publisherList;
    ReferenceGridForm _referenceGridForm;
    SearchForm _searchForm;
    SearchReplaceForm _searchReplaceForm;
    SeriesTitleList _seriesTitleList;
    Project _project;
    /// <summary>
    /// Searched by ActivateWindowListForm, which only matches entries that are ProjectShellForm
    /// instances.
    /// </summary>
    List<Form> _openForms = new List<Form>();
    internal List<MainForm> _previewFullScreenForms = new List<MainForm>();
    DateTime _lastSaveWarningMessage = DateTime.MinValue;
    DateTime? _lastFreeLicenseExceededMessage;
    LookupFullTextDialogEx _lookupFullTextDialog;
    RecycleBinDialog _recycleBinDialog;

    #endregion
    #region Constructors

    /// <summary>
    /// The project is stored as given, with no null check; a null project only shows up later as a
    /// warning trace from the Project getter.
    /// </summary>
    public ProjectShell(Project project)
    {
      this._project = project;
    }

    #endregion
    #region Public Properties

    /// <summary>
    /// Returns the shell's own tracked form, not the static Form.ActiveForm of Windows Forms.
    /// </summary>
    public Form ActiveForm => this._activeForm;

    internal bool Closing
    {
      get => this._closing;
      private set => this._closing = value;
    }

    internal bool ClosingCancelled { get; set; }
    /// <summary>
    /// The stored flag only counts for DesktopSQLite projects. Setting true on any other project
    /// type still stores true, but the getter reads back false. Example: with _createBackup = true
    /// and ProjectType.DesktopCloud, the result is false.
    /// </summary>
    internal bool CreateBackup
    {
      get => Project.ProjectType == ProjectType.DesktopSQLite && this._createBackup;
      set => this._createBackup = value;
    }

    CategoryList _categoryList;

    ChatWindow _chatWindow;

    /// <summary>
    /// True only while the chat window exists and is the application's currently active form. A
    /// chat window that is open but not focused gives false.
    /// </summary>
    public bool IsChatOpen => _chatWindow != null && Form.ActiveForm == _chatWindow;

    public ImportForm ImportForm => this._importForm;


    public GroupList GroupList => this._groupList;

    public KeywordList KeywordList => this._keywordList;

    internal KnowledgeItemTextForm KnowledgeItemInplaceEditor
    {
      get => this._knowledgeItemInplaceEditor;
      set
      {
        // Assigning the same editor again is a no-op.
        if (value == this._knowledgeItemInplaceEditor) return;

        this._knowledgeItemInplaceEditor = value;
      }
    }

    public LibraryList LibraryList => this._libraryList;

    /// <summary>
    /// AsReadOnly wraps the live list, so callers cannot add or remove forms but do see later
    /// changes made through _mainForms.
    /// </summary>
    public ReadOnlyCollection<MainForm> MainForms => this._mainForms.AsReadOnly();

    public OnlineSearchDialogEx OnlineSearchForm => this._onlineSearchForm;

    internal List<Form> OpenForms => this._openForms;

    public PeriodicalList PeriodicalList => this._periodicalList;

    public PersonList PersonList => this._personList;

    public PublicationAssistant PublicationAssistant => this._publicationAssistant;

    /// <summary>
    /// Reading this getter can change state. With no primary form set and, for example, three main
    /// forms, it stores _mainForms[2] and raises PrimaryMainFormChanged, so handlers run inside the
    /// property read. With no main forms it returns null and raises nothing.
    /// </summary>
    public MainForm PrimaryMainForm
    {
      get
      {
        if (this._primaryMainForm == null && this._mainForms.Any())
        {
          this._primaryMainForm = this._mainForms[this._mainForms.Count - 1];

          this.OnPrimaryMainFormChanged();
        }
        return this._primaryMainForm;
      }
    }

    public PublisherList PublisherList => this._publisherList;

    public ReferenceGridForm ReferenceGridForm => this._referenceGridForm;

    internal bool ReOpen { get; set; }

    public SearchForm SearchForm => this._searchForm;

    public SearchReplaceForm SearchReplaceForm => this._searchReplaceForm;

    public SeriesTitleList SeriesTitleList => this._seriesTitleList;

    /// <summary>
    /// A null project is logged as a warning trace and then still returned, so callers must handle
    /// null themselves.
    /// </summary>
    public Project Project
    {
      get
      {
        if(this._project == null) Telemetry.TrackTrace($"{nameof(this._project)} is NULL", SeverityLevel.Warning);
        return this._project;
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Raised only from the PrimaryMainForm getter, when it assigns the primary form lazily.
    /// </summary>
    public event EventHandler PrimaryMainFormChanged;

    private void OnPrimaryMainFormChanged()
    {
      PrimaryMainFormChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Static, so one value is shared by all ProjectShell instances rather than kept per project.
    /// </summary>
    static bool _importWizardDialogIsOpen;

    /// <summary>
    /// Lets the user pick another project to import lists from. Returns null when the helper yields
    /// no configuration, when the pick is this same project, or when a SQL Server project is not
    /// ready to open. Every null case except the first shows a message to the user.
    /// </summary>
    internal async Task<DesktopProjectConfiguration> GetDesktopConfigurationForListImport(Form dialogOwner, ProjectType projectType)
    {
      // ForListImport marks the open as a list-import source. Keeping
      // RemoveFromRecentProjectsIfMissing false means a missing project is not dropped from the
      // recent-projects list during this lookup.
      OpenProjectHelper helper = new OpenProjectHelper(dialogOwner)
      {
        Options = new OpenProjectHelperOptions { ForListImport = true, RemoveFromRecentProjectsIfMissing = false}
      };

      await helper.OpenProjectConfigurationAsync(projectType);

      if(helper.DesktopProjectConfiguration == null) return null;

      // Connection identifiers are compared ignoring case. A source whose identifier differs from
      // the current project's only in letter case is therefore still refused as the own project.
      if(helper.DesktopProjectConfiguration.ConnectionIdentifier.Equals(Project.DesktopProjectConfiguration.ConnectionIdentifier, StringComparison.OrdinalIgnoreCase))
      {
        MessageBox.Show(dialogOwner, Strings.CannotImportListsFromOwnProject, dialogOwner.ProductName, MessageBoxButtons.OK);
        return null;
      }

      // Only SQL Server and cloud sources need extra preparation; every other project type is
      // returned as it is.
      switch (helper.DesktopProjectConfiguration.ProjectType)
      {
        case ProjectType.DesktopSqlServer:
          // When the database is not ready, its ErrorMessage is shown and the import stops before
          // any data is read.
          if (!await helper.DesktopProjectConfiguration.IsReadyToOpenAsync())
          {
            MessageBox.Show(dialogOwner, helper.DesktopProjectConfiguration.ErrorMessage, dialogOwner.ProductName, MessageBoxButtons.OK);
            return null;
          }
          break;

        case ProjectType.DesktopCloud:
          // Creates the cloud web client for the source's connection identifier before the
          // configuration is handed to the importer.
          await helper.DesktopProjectConfiguration.CloudProjectInfo.CreateWebClientAsync(helper.DesktopProjectConfiguration.ConnectionIdentifier);
          break;
      }

      return helper.DesktopProjectConfiguration;

    }

    #endregion

    #region Public Methods

    /// <summary>
    /// From here on the configuration is non-null, so the finally block can test IsTemporary
    /// without a null check. The finally block also runs on the early return for an empty import.
    /// Any error type other than InvalidOperationException is not caught here and passes to the
    /// caller, after cleanup.
    /// </summary>
    public async Task ImportPeriodicals(Form dialogOwner)
    {
      var desktopConfiguration = await GetDesktopConfigurationForListImport(dialogOwner, ProjectType.DesktopCloud);
      
      if(desktopConfiguration == null) return;

      try
      {
        dialogOwner.Cursor = Cursors.WaitCursor;
        // Paired with EndUpdate in the finally block, so the owner resumes drawing even when the
        // import throws.
        ControlUtility.BeginUpdate(dialogOwner);

        // Runs the asynchronous periodical import behind a progress dialog owned by dialogOwner,
        // with the source configuration and the target Project as arguments.
        var importedPeriodicals = await GenericProgressDialog.RunTask(dialogOwner, CitaviProjectImport.ImportPeriodicalsAsync, desktopConfiguration, Project);

        if(!importedPeriodicals.Any())
        {
          MessageBox.Show(dialogOwner, Strings.ListImportNoListItemsImported, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        // AutoSort is switched on inside SuspendNotification and ResumeNotification, before
        // AddRange, so the new entries land in sorted order.
        if(!this.Project.Periodicals.AutoSort)
        {
          this.Project.Periodicals.SuspendNotification();
          this.Project.Periodicals.AutoSort = true;
          this.Project.Periodicals.ResumeNotification();
        }

        this.Project.Periodicals.AddRange(importedPeriodicals);

        // The success message shows the number of imported entries.
        var message = Strings.ListImportSuccessful_Smart.FormatSmart(importedPeriodicals.Count());

        MessageBox.Show(dialogOwner, message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch(InvalidOperationException exception)
      {
        MessageBox.Show(dialogOwner, exception.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        // Temporary source files are deleted on every path that follows a successful configuration
        // lookup, including the empty-import return and errors.
        if(desktopConfiguration.IsTemporary) desktopConfiguration.RemoveTemporaryFiles();

        ControlUtility.EndUpdate(dialogOwner);
        dialogOwner.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Same flow as ImportPeriodicals, except that any exception is caught and shown, not only
    /// InvalidOperationException.
    /// </summary>
    public async Task ImportGroups(Form dialogOwner)
    {
      var desktopConfiguration = await GetDesktopConfigurationForListImport(dialogOwner, ProjectType.DesktopCloud);

      if(desktopConfiguration == null) return;

      try
      {
        dialogOwner.Cursor = Cursors.WaitCursor;
        ControlUtility.BeginUpdate(dialogOwner);

        var importedGroups = await GenericProgressDialog.RunTask(dialogOwner, CitaviProjectImport.ImportGroupsAsync, desktopConfiguration,  Project);

        if(!importedGroups.Any())
        {
          MessageBox.Show(dialogOwner, Strings.ListImportNoListItemsImported, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        if(!this.Project.Groups.AutoSort)
        {
          this.Project.Groups.SuspendNotification();
          this.Project.Groups.AutoSort = true;
          this.Project.Groups.ResumeNotification();
        }

        this.Project.Groups.AddRange(importedGroups);

        string message = Strings.ListImportSuccessful_Smart.FormatSmart(importedGroups.Count);

        MessageBox.Show(dialogOwner, message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch(Exception exception)
      {
        MessageBox.Show(dialogOwner, exception.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        if(desktopConfiguration.IsTemporary) desktopConfiguration.RemoveTemporaryFiles();

        ControlUtility.EndUpdate(dialogOwner);
        dialogOwner.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Same flow as ImportGroups, with every exception shown in a message box.
    /// </summary>
    public async Task ImportKeywords(Form dialogOwner)
    {
      var desktopConfiguration = await GetDesktopConfigurationForListImport(dialogOwner, ProjectType.DesktopCloud);

      if(desktopConfiguration == null) return;

      try
      {
        dialogOwner.Cursor = Cursors.WaitCursor;
        ControlUtility.BeginUpdate(dialogOwner);

        var importedKeywords = await GenericProgressDialog.RunTask(dialogOwner, CitaviProjectImport.ImportKeywordsAsync, desktopConfiguration, Project);

        if(!importedKeywords.Any())
        {
          MessageBox.Show(dialogOwner, Strings.ListImportNoListItemsImported, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        if(!this.Project.Keywords.AutoSort)
        {
          this.Project.Keywords.SuspendNotification();
          this.Project.Keywords.AutoSort = true;
          this.Project.Keywords.ResumeNotification();
        }

        this.Project.Keywords.AddRange(importedKeywords);

        string message = Strings.ListImportSuccessful_Smart.FormatSmart(importedKeywords.Count);

        MessageBox.Show(dialogOwner, message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch(Exception exception)
      {
        MessageBox.Show(dialogOwner, exception.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        if(desktopConfiguration.IsTemporary) desktopConfiguration.RemoveTemporaryFiles();

        ControlUtility.EndUpdate(dialogOwner);
        dialogOwner.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Unlike the other imports, this neither changes AutoSort nor reports the raw import count. It
    /// uses the items that AddRange reports as added.
    /// </summary>
    public async Task ImportLibraries(Form dialogOwner)
    {
      var desktopConfiguration = await GetDesktopConfigurationForListImport(dialogOwner, ProjectType.DesktopCloud);

      if(desktopConfiguration == null) return;

      try
      {
        dialogOwner.Cursor = Cursors.WaitCursor;
        ControlUtility.BeginUpdate(dialogOwner);

        var importedLibraries = await GenericProgressDialog.RunTask(dialogOwner, CitaviProjectImport.ImportLibrariesAsync, desktopConfiguration, Project);

        if(!importedLibraries.Any())
        {
          MessageBox.Show(dialogOwner, Strings.ListImportNoListItemsImported, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        // The count shown comes from what the collection accepted. Example: 5 libraries imported
        // and 3 returned by AddRange gives a message with 3. If AddRange returns none, the
        // no-items message appears instead.
        var addedLibraries = this.Project.Libraries.AddRange(importedLibraries);

        if(!addedLibraries.Any())
        {
          MessageBox.Show(dialogOwner, Strings.ListImportNoListItemsImported, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        var message = Strings.ListImportSuccessful_Smart.FormatSmart(addedLibraries.Count());
        MessageBox.Show(dialogOwner, message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch(InvalidOperationException exception)
      {
        MessageBox.Show(dialogOwner, exception.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        if(desktopConfiguration.IsTemporary) desktopConfiguration.RemoveTemporaryFiles();

        ControlUtility.EndUpdate(dialogOwner);
        dialogOwner.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Same flow as ImportPeriodicals, applied to the Persons collection.
    /// </summary>
    public async Task ImportPersons(Form dialogOwner)
    {
      var desktopConfiguration = await GetDesktopConfigurationForListImport(dialogOwner, ProjectType.DesktopCloud);
      if(desktopConfiguration == null) return;

      try
      {
        dialogOwner.Cursor = Cursors.WaitCursor;
        ControlUtility.BeginUpdate(dialogOwner);

        var importedPersons = await GenericProgressDialog.RunTask(dialogOwner, CitaviProjectImport.ImportPersonsAsync, desktopConfiguration, Project);

        if(!importedPersons.Any())
        {
          MessageBox.Show(dialogOwner, Strings.ListImportNoListItemsImported, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        if(!this.Project.Persons.AutoSort)
        {
          this.Project.Persons.SuspendNotification();
          this.Project.Persons.AutoSort = true;
          this.Project.Persons.ResumeNotification();
        }

        this.Project.Persons.AddRange(importedPersons);

        string message = Strings.ListImportSuccessful_Smart.FormatSmart(importedPersons.Count());

        MessageBox.Show(dialogOwner, message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch(InvalidOperationException exception)
      {
        MessageBox.Show(dialogOwner, exception.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        if(desktopConfiguration.IsTemporary) desktopConfiguration.RemoveTemporaryFiles();

        ControlUtility.EndUpdate(dialogOwner);
        dialogOwner.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Same flow as ImportPeriodicals, applied to the Publishers collection.
    /// </summary>
    public async Task ImportPublishers(Form dialogOwner)
    {
      var desktopConfiguration = await GetDesktopConfigurationForListImport(dialogOwner, ProjectType.DesktopCloud);

      if(desktopConfiguration == null) return;

      try
      {
        dialogOwner.Cursor = Cursors.WaitCursor;
        ControlUtility.BeginUpdate(dialogOwner);

        var importedPublishers = await GenericProgressDialog.RunTask(dialogOwner, CitaviProjectImport.ImportPublishersAsync, desktopConfiguration, Project);

        if(!importedPublishers.Any())
        {
          MessageBox.Show(dialogOwner, Strings.ListImportNoListItemsImported, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        if(!this.Project.Publishers.AutoSort)
        {
          this.Project.Publishers.SuspendNotification();
          this.Project.Publishers.AutoSort = true;
          this.Project.Publishers.ResumeNotification();
        }

        this.Project.Publishers.AddRange(importedPublishers);

        string message = Strings.ListImportSuccessful_Smart.FormatSmart(importedPublishers.Count());

        MessageBox.Show(dialogOwner, message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch(InvalidOperationException exception)
      {
        MessageBox.Show(dialogOwner, exception.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        if(desktopConfiguration.IsTemporary) desktopConfiguration.RemoveTemporaryFiles();

        ControlUtility.EndUpdate(dialogOwner);
        dialogOwner.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Same flow as ImportPeriodicals, applied to SeriesTitles. Here the cursor is reset before
    /// EndUpdate is called.
    /// </summary>
    public async Task ImportSeriesTitles(Form dialogOwner)
    {
      var desktopConfiguration = await GetDesktopConfigurationForListImport(dialogOwner, ProjectType.DesktopCloud);

      if(desktopConfiguration == null) return;

      try
      {
        dialogOwner.Cursor = Cursors.WaitCursor;
        ControlUtility.BeginUpdate(dialogOwner);

        var importedSeriesTitles = await GenericProgressDialog.RunTask(dialogOwner, CitaviProjectImport.ImportSeriesTitlesAsync, desktopConfiguration, Project);

        if(!importedSeriesTitles.Any())
        {
          MessageBox.Show(dialogOwner, Strings.ListImportNoListItemsImported, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        if(!this.Project.SeriesTitles.AutoSort)
        {
          this.Project.SeriesTitles.SuspendNotification();
          this.Project.SeriesTitles.AutoSort = true;
          this.Project.SeriesTitles.ResumeNotification();
        }

        this.Project.SeriesTitles.AddRange(importedSeriesTitles);

        string message = Strings.ListImportSuccessful_Smart.FormatSmart(importedSeriesTitles.Count());

        MessageBox.Show(dialogOwner, message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch(InvalidOperationException exception)
      {
        MessageBox.Show(dialogOwner, exception.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        if(desktopConfiguration.IsTemporary) desktopConfiguration.RemoveTemporaryFiles();

        dialogOwner.Cursor = Cursors.Default;
        ControlUtility.EndUpdate(dialogOwner);
      }
    }


    /// <summary>
    /// Brings forward the window whose Id equals the Guid in the tool item's Tag, searching across
    /// all project shells. Nothing happens when the Tag is not a Guid.
    /// </summary>
    internal static void ActivateWindowListForm(Form originator, ListToolItem listToolItem)
    {
      if (listToolItem.Tag is not Guid tagGuid) return;
      Guid id = tagGuid;
      Form form = null;
      // Within each shell, main forms are searched before open forms. The first match ends the
      // search, so a main form wins over a shell form with the same Id.
      foreach (var projectShell in Program.ProjectShells)
      {
        foreach (var mainForm in projectShell.MainForms)
        {
          if (mainForm.Id == id)
          {
            form = mainForm;
            break;
          }
        }
        // Each inner break only leaves its own loop, so this check and the one after the open-form
        // loop are what stop the outer loop over shells.
        if (form != null)
        {
          break;
        }
        foreach (var openForm in projectShell.OpenForms)
        {
          // Open forms that are not ProjectShellForm carry no Id and are skipped.
          if (openForm is not ProjectShellForm projectShellForm) continue;
          if (projectShellForm.Id == id)
          {
            form = projectShellForm;
            break;
          }
        }
        if (form != null)
        {
          break;
        }
      }
      // Nothing is done when no window matches or when the match is the window that made the
      // request.
      if (form == null || form == originator) return;
      // A minimized window is restored to Normal first, so that Activate shows it rather than
      // leaving it in the taskbar.
      if (form.WindowState == FormWindowState.Minimized) form.WindowState = FormWindowState.Normal;
      form.Activate();
    }

    #endregion
  }
}
