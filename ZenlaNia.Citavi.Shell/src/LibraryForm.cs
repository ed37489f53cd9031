/*
 * Edits one Library through a working copy. OnLoad clones the original into _workingLibrary, and
 * each text editor writes its text into that clone when it validates. The clone's PropertyChanged
 * handler marks the form dirty and syncs the editors and the single grid row. Save then copies the
 * clone into the original: it adds the clone to the project for a new library, or resolves a key
 * clash with another library. OnClosing offers to save unsaved edits, and removing the original
 * from the project closes the form without asking. OnLoad must run before Reset, Save or the
 * editor handlers, because _workingLibrary is null until then.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

using System;
using System.ComponentModel;
using System.Linq;

using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
  public partial class LibraryForm : ProjectShellForm, ICitaviEntityDataForm
  {
    #region Fields

    #region Internal

    /// <summary>
    /// Set by any property change on the working copy; cleared after a successful save, on Cancel,
    /// and when the original is removed from the project.
    /// </summary>
    bool _dirty;
    /// <summary>
    /// True when the original was not in Project.Libraries at load time; Save clears it once it
    /// adds the library.
    /// </summary>
    bool _isNew;
    /// <summary>
    /// For a new library, Save replaces this with a fresh clone of the working copy, and that clone
    /// is what gets added to the project.
    /// </summary>
    Library _originalLibrary;
    Library _workingLibrary;

    #endregion

    #endregion

    #region Constructors

    /// <summary>
    /// Only stores the library; the working copy is not created until OnLoad.
    /// </summary>
    public LibraryForm(Library library, ProjectShell projectShell)
      : base(projectShell)
    {
      InitializeComponent();
      _originalLibrary = library;
    }

    #endregion

    #region Properties

    #region Private
    /// <summary>
    /// Parses the resource string on every read; int.Parse throws if the resource is not an
    /// integer.
    /// </summary>
    int EditorLeft
    {
      get { return int.Parse(Shell.Properties.Resources.LibraryFormTextEditorDefaultLeft); }
    }

    #endregion

    #region Public

    /// <summary>
    ///   Gets the original library.
    /// </summary>
    public Library OriginalLibrary
    {
      get { return _originalLibrary; }
    }

    /// <summary>
    ///   Tests if a required field is empty.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool RequiredFieldsEmpty
    {
      get
      {
        // True only when both name and abbreviation are blank after trimming, so either one alone
        // is enough: name "  " with abbreviation "UB" gives false and leaves OK enabled.
        return string.IsNullOrEmpty(nameEditor.Text.Trim()) && string.IsNullOrEmpty(abbreviationEditor.Text.Trim());
      }
    }

    /// <summary>
    ///   Gets the working library.
    /// </summary>
    public Library WorkingLibrary
    {
      get { return _workingLibrary; }
    }

    #endregion

    #endregion

    #region Methods

    #region Protected

    protected override void ChangeColorScheme(ColorScheme colorScheme)
    {
      this.mainGrid.ChangeColorScheme(colorScheme);
      base.ChangeColorScheme(colorScheme);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Unsubscribes both handlers so the project and the working copy stop calling back into a
        // disposed form.
        ObserveProjectLibraries(false);
        ObserveWorkingLibrary(false);
      }
      base.Dispose(disposing);
    }

    /// <summary>
    ///   Gets the control that represents a specific LibraryProperty.
    /// </summary>
    /// <param name="property"> The LibraryProperty. </param>
    /// <returns> The control that represents the given LibraryProperty; otherwise; null. </returns>
    public Control GetControlForProperty(LibraryPropertyDescriptor property)
    {
      // Only Abbreviation, Name and Notes map to an editor; a null descriptor or any other id
      // gives null.
      if (property == null)
        return null;

      switch (property.PropertyId)
      {
        case LibraryPropertyId.Abbreviation:
          return abbreviationEditor;
        case LibraryPropertyId.Name:
          return nameEditor;
        case LibraryPropertyId.Notes:
          return notesEditor;
      }

      return null;
    }
    public override void Localize()
    {
      this.LocalizeControls(abbreviationLabel, cancelledButton, nameLabel, notesLabel, okButton);
      this.titleLabel.Text = Entities.Library;
      var readOnly = Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite;
      // Without read-write permission there is nothing to discard, so the Cancel button is
      // relabelled as a close button.
      if (readOnly) cancelledButton.Text = ControlTexts.CloseButton;

      // Labels end 2 pixels before the scaled editor left edge, and editors stretch to the panel's
      // right edge: with a scaled left of 110 and a 400-pixel panel, each editor gets width 290.
      int labelWidth = Control2.ScaleX(this.EditorLeft - 2);
      int editorLeft = Control2.ScaleX(this.EditorLeft);
      int editorWidth = this.contentPanel.ClientRectangle.Width - editorLeft;

      this.nameLabel.Width = labelWidth;
      this.nameEditor.Left = editorLeft;
      this.nameEditor.Width = editorWidth;

      this.abbreviationLabel.Width = labelWidth;
      this.abbreviationEditor.Left = editorLeft;
      this.abbreviationEditor.Width = editorWidth;

      this.notesLabel.Width = labelWidth;
      this.notesEditor.Left = editorLeft;
      this.notesEditor.Width = editorWidth;

      this.mainGrid.DisplayLayout.Bands["Locations"].Header.Caption = Entities.Library_Locations;

      base.Localize();
    }

    protected override void LocalizeToolbars()
    {
      base.LocalizeToolbars();
      // Sets the caption of the Merge instance on the Standard toolbar, not of the shared tool.
      toolbarsManager.Toolbars["Standard"].Tools["Merge"].InstanceProps.Caption = Tools.Merge_ToolbarInstance;
    }

    void ObserveProjectLibraries(bool start)
    {
      // The same null guard applies to both subscribing and unsubscribing, so Dispose is harmless
      // when no project is attached.
      if (Project == null || Project.Libraries == null)
        return;

      if (start)
        Project.Libraries.CollectionChanged += ProjectLibraries_CollectionChanged;
      else
        Project.Libraries.CollectionChanged -= ProjectLibraries_CollectionChanged;
    }

    void ObserveWorkingLibrary(bool start)
    {
      if (_workingLibrary == null)
        return;

      if (start)
        _workingLibrary.PropertyChanged += workingLibrary_PropertyChanged;
      else
        _workingLibrary.PropertyChanged -= workingLibrary_PropertyChanged;
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      var allowsModifications = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
      // The prompt appears only with read-write permission, unsaved edits, a name or abbreviation
      // present and no system shutdown; dirty edits with both required fields blank close without
      // asking.
      if (allowsModifications && _dirty && !RequiredFieldsEmpty && !FormBase.SystemShutdown)
      {
        switch (MessageBox.Show(this, Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
        {
          case DialogResult.Yes:
            // A failed save keeps the form open and, if the whole shell is closing, flags the
            // shell close as cancelled too.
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
      }

      base.OnClosing(e);
    }

    protected override void OnLoad(EventArgs e)
    {
      ClonePool.Reset();
      // The clone is made before base.OnLoad, and _isNew is computed after it, so both are ready
      // for the Reset call below.
      _workingLibrary = _originalLibrary.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);

      base.OnLoad(e);

      _isNew = !Project.Libraries.Contains(_originalLibrary);

      ObserveProjectLibraries(true);
      ObserveWorkingLibrary(true);

      Reset();

      // Add-ons are told about the form only after Reset has filled the editors and the grid.
      foreach (CitaviAddOn addOn in AddOns)
        addOn.OnHostingFormLoaded(this);
    }

    protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
    {
      try
      {
        switch (key)
        {
          case "DeleteLibrary":
            var locationCount = _originalLibrary.Locations.Count();
            // With assigned locations the count goes into the message, so 3 locations produces the
            // count-based text with 3; with none the plain delete text is used.
            var locationMessage = locationCount > 0 ? StringUtility.FormatSmart(Strings.DeleteLibrariesFromFormWithAssignedReferences_Smart, locationCount) : Strings.DeleteLibraryFromForm;
            var message = locationMessage;
            if (MessageBox.Show(this, message, ProductName, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
              // Removing the original raises ProjectLibraries_CollectionChanged, which closes this
              // form without a save prompt.
              Project.Libraries.Remove(_originalLibrary);
            }
            break;
          case "New":
            ProjectShell.ShowLibraryForm(null);
            break;
          case "Merge":
            {
              Library sourceLibrary = null;
              Library targetLibrary = null;

              // Source and target are read only when the dialog returns OK, and the merge runs
              // after the dialog is disposed, with the wait cursor restored in finally even if
              // Merge throws.
              using (var dialog = new MergeItemsDialog(this))
              {
                dialog.MergeLibraries(_originalLibrary);

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                  sourceLibrary = (Library)dialog.Source;
                  targetLibrary = (Library)dialog.Target;
                }
              }

              if (sourceLibrary != null && targetLibrary != null)
              {
                try
                {
                  Cursor = Cursors.WaitCursor;
                  targetLibrary.Merge(sourceLibrary);
                }
                finally
                {
                  Cursor = Cursors.Default;
                }
              }
            }
            break;
          default:
            // Keys other than these three reach HandlePerformCommandException with no exception,
            // and base.PerformCommand still runs afterwards.
            HandlePerformCommandException(null, key, tool, listToolItem);
            break;
        }
        base.PerformCommand(key, tool, listToolItem, tag);
      }
      catch (Exception ex)
      {
        // Exceptions from any branch or from base.PerformCommand are routed here instead of
        // propagating to the toolbar.
        HandlePerformCommandException(ex, key, tool, listToolItem);
      }
    }
    void Reset()
    {
      // Without read-write permission the toolbar and OK button are hidden and all three editors
      // become read-only.
      var checkReadOnly = Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite;
      if (checkReadOnly)
      {
        this.toolbarsManager.Visible = false;
        this.abbreviationEditor.ReadOnly = this.nameEditor.ReadOnly = this.notesEditor.ReadOnly = true;
        this.okButton.Visible = false;
      }

      this.abbreviationEditor.Text = _workingLibrary.Abbreviation;
      this.nameEditor.Text = _workingLibrary.Name;
      this.notesEditor.Text = _workingLibrary.Notes;
      // The grid is bound to a collection holding only the original library, so Rows[0] is always
      // that library; its WorkingLibrary cell is then overwritten with the working copy's FullName
      // to show unsaved edits.
      var mainGridDisplayCollection = new LibraryListDisplayCollection(mainGrid, new NotificationCollection<Library> { _originalLibrary });
      mainGridBindingSource.DataSource = mainGridDisplayCollection;
      mainGrid.Rows.ExpandAll(true);
      mainGrid.Rows[0].Cells["WorkingLibrary"].Value = _workingLibrary.FullName;
    }
    /// <summary>
    ///   Saves the working library.
    /// </summary>
    /// <returns> True if successful; otherwise, false. </returns>
    public bool Save()
    {
      // Nothing to save, or no permission to save, counts as success so callers can close; blank
      // required fields count as failure.
      if (!_dirty) return true;

      var readOnly = Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite;
      if (readOnly)
        return true;

      if (RequiredFieldsEmpty)
        return false;

      Library library;
      if (_isNew)
      {
        // A new library is added only when no project library already has its key; the added
        // object is a fresh clone, so the form's working copy stays separate from the project.
        library = Project.Libraries.FindKey(_workingLibrary.Key);

        if (library == null)
        {
          ClonePool.Reset();
          _originalLibrary = _workingLibrary.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
          Project.Libraries.Add(_originalLibrary);
          _isNew = false;
          _dirty = false;
          return true;
        }
        
        MessageBox.Show(this, Strings.DuplicateLibraryInfoCancel, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        return false;
      }

      // The save succeeds when the key is unused or still belongs to the original; the working
      // copy's content is then copied into the original.
      library = Project.Libraries.FindKey(_workingLibrary.Key);

      if (library == null || library == _originalLibrary)
      {
        bool showHintForPdfEncryptionIssues;
        _originalLibrary.ReplaceContentByEditItem(_workingLibrary, out showHintForPdfEncryptionIssues);
        _dirty = false;
        return true;
      }
      
      // The key belongs to another library: option 0 lets the user correct the entry, and option 1
      // shows that library in the list and merges the original into it. Either way false is
      // returned, so the OK handler does not close the form.
      var result = 0;

      using (var messageBox = new CitaviMessageBox(this))
      {
        messageBox.AddRadioButton(Strings.CorrectEntryOption, true);
        messageBox.AddRadioButton(string.Format(Strings.MergeLibraryOption, library.FullName));
        messageBox.Description = string.Format(Strings.DuplicateLibraryInfo, library.FullName);
        messageBox.Icon = MessageBoxIcon.Information;

        messageBox.ShowDialog(this);
        Refresh();

        result = messageBox.Result;
      }

      switch (result)
      {
        case 0:
          return false;
        case 1:
          ProjectShell.ShowLibraryList(library);
          library.Merge(_originalLibrary);
          return false;
      }

      return false;
    }

    protected override void UpdateGui()
    {
      try
      {
        // OK stays disabled until a name or an abbreviation is entered, and created/modified info
        // is only available for a bound original.
        this.okButton.Enabled = !RequiredFieldsEmpty;
        this.createdModifedInfoMenuButton.Enabled = OriginalLibrary.IsBound;

        if (ActiveControl == this.notesEditor)
        {
          // Clearing AcceptButton while the multiline notes editor has focus lets Enter insert a
          // line break there instead of pressing OK.
          AcceptButton = null;
        }
        else
        {
          AcceptButton = this.okButton;
        }
      }
      catch (Exception ex) { Telemetry.TrackException(ex); }

      base.UpdateGui();
    }

    protected override void UpdateToolbars()
    {
      // Delete and Merge act on the original inside the project, so they stay disabled until a new
      // library has been saved.
      this.toolbarsManager.Tools["DeleteLibrary"].SharedProps.Enabled = !_isNew;
      this.toolbarsManager.Tools["Merge"].SharedProps.Enabled = !_isNew;

      base.UpdateToolbars();
    }

    #endregion

    #region Private

    void cancelledButton_Click(object sender, EventArgs e)
    {
      // Clearing _dirty before Close makes OnClosing skip the save prompt.
      _dirty = false;
      Close();
    }

    void createdModifedInfoMenuButton_Click(object sender, EventArgs e)
    {
      ProjectShell.ShowCreatedByModifedByForm(this, OriginalLibrary);
    }

    void mainGrid_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
    {
      // Only rows in the Locations band open a form; the wait cursor is restored in finally,
      // including on the early return for a row without a location.
      if (e.Row.Band.Key.Equals("Locations", StringComparison.Ordinal))
      {
        try
        {
          Cursor = Cursors.WaitCursor;
          var location = UltraGridUtility.GetSourceItem<Location, LibraryListLocationDisplayItem>(e.Row);

          if (location == null)
            return;

          ProjectShell.ShowLocationForm(this, location);
        }
        finally { Cursor = Cursors.Default; }
      }
    }

    void okButton_Click(object sender, EventArgs e)
    {
      // The form closes only when Save succeeds; on failure it stays open so the user can correct
      // the entry.
      if (Save())
        Close();
    }

    void ProjectLibraries_CollectionChanged(object sender, CollectionChangedEventArgs<Library> e)
    {
      var libraryRemoved = false;

      switch (e.ChangeType)
      {
        case CollectionChangeType.Add:
          break;

        case CollectionChangeType.Remove:

          // Only a removal whose records include the original closes the form; adds, clears and
          // removals of other libraries are ignored.
          if (e.HasRecords && e.Records.Any(record => record.Item == _originalLibrary))
          {
            libraryRemoved = true;
          }

          break;

        case CollectionChangeType.Clear:
          break;
      }

      if (libraryRemoved)
      {
        _dirty = false;
        Close();
      }
    }

    /// <summary>
    ///   Checks if the abbreviation editor is dirty and writes it to the working library if it is.
    /// </summary>
    void abbreviationEditor_Validating(object sender, CancelEventArgs e)
    {
      if (_workingLibrary.Abbreviation != abbreviationEditor.Text)
        _workingLibrary.Abbreviation = abbreviationEditor.Text;
    }

    /// <summary>
    ///   Checks if the name editor is dirty and writes it to the working library if it is.
    /// </summary>
    void nameEditor_Validating(object sender, CancelEventArgs e)
    {
      if (_workingLibrary.Name != nameEditor.Text)
        _workingLibrary.Name = nameEditor.Text;
    }

    /// <summary>
    ///   Checks if the notes editor is dirty and writes it to the working library if it is.
    /// </summary>
    void notesEditor_Validating(object sender, CancelEventArgs e)
    {
      if (_workingLibrary.Notes != notesEditor.Text)
        _workingLibrary.Notes = notesEditor.Text;
    }

    void workingLibrary_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var workingLibrary = sender as Library;

      if (workingLibrary == null)
        return;

      var citaviPropertyEventArgs = e as CitaviPropertyChangedEventArgs;
      var libraryPropertyDescriptor = citaviPropertyEventArgs?.PropertyDescriptor as LibraryPropertyDescriptor;

      try
      {
        _dirty = true;
        // Any change, whatever its property, marks the form dirty and refreshes the form text.
        LocalizeFormText();

        // A reset change reloads every editor and the grid through Reset instead of syncing a
        // single field.
        if (citaviPropertyEventArgs?.IsReset ?? false)
        {
          Reset();
          return;
        }

        if (libraryPropertyDescriptor == LibraryPropertyDescriptor.Abbreviation)
        {
          mainGrid.Rows[0].Cells["WorkingLibrary"].Value = _workingLibrary.FullName;
          // Editor text is rewritten only when it differs ordinally, so text that Validating has
          // just pushed into the working copy is not set again.
          if (!abbreviationEditor.Text.Equals(_workingLibrary.Abbreviation, StringComparison.Ordinal))
            abbreviationEditor.Text = _workingLibrary.Abbreviation;
        }
        else if (libraryPropertyDescriptor == LibraryPropertyDescriptor.Name)
        {
          mainGrid.Rows[0].Cells["WorkingLibrary"].Value = _workingLibrary.FullName;
          if (!nameEditor.Text.Equals(_workingLibrary.Name, StringComparison.Ordinal))
            nameEditor.Text = _workingLibrary.Name;
        }
        else if (libraryPropertyDescriptor == LibraryPropertyDescriptor.Notes &&
          StringComparer.CurrentCulture.Compare(notesEditor.Text, _workingLibrary.Notes) != 0)
        {
          notesEditor.Text = _workingLibrary.Notes;
        }
      }
      catch (Exception ex) { Telemetry.TrackException(ex); }
    }

    #endregion

    #endregion
    #region Overrides

    protected override AddOnHostingForm AddOnHostingForm
    {
      get { return AddOnHostingForm.LibraryForm; }
    }
    /// <summary>
    /// Only the Common id is supported, and each call returns a new wrapper around the Standard
    /// toolbar; any other id gives null.
    /// </summary>
    public LibraryFormCommandbar GetCommandbar(LibraryFormCommandbarId id)
    {
      switch (id)
      {
        case LibraryFormCommandbarId.Common:
          return new LibraryFormCommandbar(toolbarsManager.Toolbars["Standard"]);
      }

      return null;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public ToolbarsManager MainToolbarsManager
    {
      get { return toolbarsManager; }
    }
    #endregion

    #region ICitaviEntityDataForm

    ICitaviEntity ICitaviEntityDataForm.OriginalEntity
    {
      get { return _originalLibrary; }
    }

    ICitaviEntity ICitaviEntityDataForm.WorkingEntity
    {
      get { return _workingLibrary; }
    }

    ICitaviPropertyDescriptor ICitaviEntityDataForm.Property
    {
      // The form edits the whole library rather than one property, so no property descriptor is
      // reported.
      get { return null; }
    }

    #endregion
  }
}
