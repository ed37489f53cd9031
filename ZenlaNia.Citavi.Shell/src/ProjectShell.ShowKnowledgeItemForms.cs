/*
 * Opens and reuses the project shell's editing windows and dialogs for knowledge items, locations,
 * libraries, periodicals, persons and main forms, plus several lookup and settings dialogs. Most
 * entity editors follow one pattern: search _openForms for an ICitaviEntityDataForm whose
 * OriginalEntity is the same object and activate it with Program.ActivateForm, or else construct
 * the form, pass it to ObserveForm and Show it. List windows and some non-modal dialogs are held
 * in single fields and recreated only when null or, for the dialogs, disposed. Modal dialogs live
 * in using blocks and write back to the entity only on DialogResult.OK. Several entry points throw
 * ProjectReadOnlyException unless the project's resolved permission is ReadWrite.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public sealed partial class ProjectShell : IDisposable
    {
        #region Methods

        #region Public

        /// <summary>
        /// Opens an editor for an item already in the project. A subheading gets a modal InputBox
        /// that edits only CoreStatement. Other types get a non-modal form, and an open one for the
        /// same item is reused. The return is that non-modal form, or null for every subheading
        /// path, whether confirmed, cancelled or without an owner.
        /// </summary>
        public ProjectShellForm ShowKnowledgeItemFormForExistingItem(ProjectShellForm dialogOwner, KnowledgeItem knowledgeItem)
        {
            // Checked first because both branches below read KnowledgeItemType.
            if (knowledgeItem == null)
            {
                throw new ArgumentNullException(nameof(knowledgeItem));
            }

            if (knowledgeItem.KnowledgeItemType == KnowledgeItemType.Subheading)
            {
                // Both the InputBox constructor and ShowDialog take the owner. Without one, the
                // subheading is left unchanged and null is returned.
                if (dialogOwner == null)
                {
                    return null;
                }

                using (var headingDialog = new InputBox(dialogOwner))
                {
                    headingDialog.Title = ControlTexts.Subheading;
                    headingDialog.Input = knowledgeItem.CoreStatement;

                    // Only OK writes the edited text back. Cancelling leaves CoreStatement
                    // untouched and returns null.
                    if (headingDialog.ShowDialog(dialogOwner) == DialogResult.OK)
                    {
                        knowledgeItem.CoreStatement = headingDialog.Input;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                // ConvertAll maps forms that are not entity forms to null, so the predicate must
                // skip nulls. Matching uses reference identity on OriginalEntity, and forms whose
                // Property is set are skipped. The final 'as' gives null when the match is not a
                // ProjectShellForm, and that leads to a new form.
                var activeForm = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == knowledgeItem && form.Property == null) as ProjectShellForm;
                if (activeForm == null)
                {
                    ProjectShellForm form;

                    // Every type other than File goes to the text form. Subheadings never reach
                    // this point.
                    if (knowledgeItem.KnowledgeItemType != KnowledgeItemType.File)
                    {
                        form = new KnowledgeItemTextForm(knowledgeItem, this, null, null, null, null, KnowledgeItemFormInheritType.None);
                    }
                    else
                    {
                        form = new KnowledgeItemFileForm(knowledgeItem, this, null, null, null, null, KnowledgeItemFormInheritType.None);
                    }

                    activeForm = form;

                    // Like every newly created form in this method family, it is passed to
                    // ObserveForm before Show.
                    ObserveForm(activeForm);

                    activeForm.Show();
                }
                else
                {
                    // An editor for this item is already open, so it is brought forward instead of
                    // opening a second one.
                    Program.ActivateForm(activeForm);
                }

                return activeForm;
            }

            return null;
        }

        /// <summary>
        /// Overload driven by an in-place editor host. Instead of throwing, it logs a telemetry
        /// trace and returns null for a null parent, a null Item or a Highlight quotation.
        /// Subheadings are edited in an InputBox owned by the parent's ProjectShellForm. File items
        /// get a KnowledgeItemFileForm. Text items get either a new KnowledgeItemTextForm built
        /// from the parent or the cached KnowledgeItemInplaceEditor.
        /// </summary>
        public ProjectShellForm ShowKnowledgeItemFormForExistingItem(IKnowledgeItemTextInplaceEditorParent inplaceEditorParent)
        {
            if (inplaceEditorParent == null)
            {
                Telemetry.TrackTrace("InplaceEditorParent must not be NULL");
                return null;
            }

            var knowledgeItem = inplaceEditorParent.Item;
            if (knowledgeItem == null)
            {
                Telemetry.TrackTrace("InplaceEditorParent.Item must not be NULL");
                return null;
            }

            // Highlights are rejected before any UI is created.
            // ShowKnowledgeItemFormForNewQuotation throws an ArgumentException for the same case.
            if (knowledgeItem.QuotationType == QuotationType.Highlight)
            {
                Telemetry.TrackTrace("KnowledgeItems with QuotationType.Highlight cannot be edited");
                return null;
            }

            if (knowledgeItem.KnowledgeItemType == KnowledgeItemType.Subheading)
            {
                using (var headingDialog = new InputBox(inplaceEditorParent.ProjectShellForm))
                {
                    headingDialog.Title = ControlTexts.Subheading;
                    headingDialog.Input = knowledgeItem.CoreStatement;

                    if (headingDialog.ShowDialog(inplaceEditorParent.ProjectShellForm) == DialogResult.OK)
                    {
                        knowledgeItem.CoreStatement = headingDialog.Input;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                // This is the same reuse search as the first overload, but OfType already drops
                // forms that are not entity forms.
                var activeForm = (ProjectShellForm)_openForms.OfType<ICitaviEntityDataForm>().Where(form => form != null && form.OriginalEntity == knowledgeItem && form.Property == null).FirstOrDefault();
                if (activeForm == null)
                { 
                    if (knowledgeItem.KnowledgeItemType == KnowledgeItemType.File)
                    {
                        activeForm = new KnowledgeItemFileForm(knowledgeItem, this, null, null, null, null, KnowledgeItemFormInheritType.None);

                        ObserveForm(activeForm);

                        activeForm.Show();
                    }
                    else
                    {
                        // With no cached in-place editor, a new text form is built from the
                        // parent. Otherwise the cached editor is shown again for this parent and
                        // returned, so repeated calls hand back the same
                        // KnowledgeItemInplaceEditor instance.
                        if (KnowledgeItemInplaceEditor == null)
                        {
                            activeForm = new KnowledgeItemTextForm(inplaceEditorParent);

                            activeForm.Show();
                        }
                        else
                        {
                            KnowledgeItemInplaceEditor.ShowCachedInplaceEditor(inplaceEditorParent);
                            activeForm = KnowledgeItemInplaceEditor;
                        }
                    }
                }
                else
                {
                    Program.ActivateForm(activeForm);
                }

                return activeForm;
            }

            return null;
        }

        /// <summary>
        /// Opens an editor for a quotation that is not yet in its reference's Quotations
        /// collection. The annotation goes to either form, but sources go only to the text form. No
        /// search of _openForms is made, so each call opens a new form.
        /// </summary>
        internal ProjectShellForm ShowKnowledgeItemFormForExistingItem(ProjectShellForm dialogOwner, KnowledgeItem knowledgeItem, Annotation annotation, IEnumerable<Annotation> sources)
        {
            // An item without a Reference is treated as a thought and cannot take this quotation
            // path.
            if (knowledgeItem.Reference == null)
            {
                throw new ArgumentException("Quotation.Reference is null. This is a thought instead of a quotation.");
            }

            // A hit in the parent reference's Quotations means the item is already stored, so it
            // is refused as a new quotation.
            if (knowledgeItem.Reference.Quotations.Contains(knowledgeItem))
            {
                throw new ArgumentException("Quotation is already a member of the parent reference's quotation collection. This is not a new quotation.");
            }

            ProjectShellForm activeForm;

            if (knowledgeItem.KnowledgeItemType != KnowledgeItemType.File)
            {
                activeForm = new KnowledgeItemTextForm(knowledgeItem, this, annotation, sources);
            }
            else
            {
                activeForm = new KnowledgeItemFileForm(knowledgeItem, this, annotation);
            }

            ObserveForm(activeForm);

            activeForm.Show();

            return activeForm;
        }

        /// <summary>
        /// Creates a new thought and opens it in an editor. Subheading is turned into Text first,
        /// so this path never shows the InputBox. inheritType decides which inherit argument is
        /// copied into the item. All of them are still passed to the form's constructor.
        /// </summary>
        public ProjectShellForm ShowKnowledgeItemFormForNewThought(KnowledgeItemType knowledgeItemType, KnowledgeItem inheritFromKnowledgeItem = null, Category inheritCategory = null, Keyword inheritKeyword = null, Group inheritGroup = null, KnowledgeItemFormInheritType inheritType = KnowledgeItemFormInheritType.None)
        {
            if (knowledgeItemType == KnowledgeItemType.Subheading)
            {
                knowledgeItemType = KnowledgeItemType.Text;
            }

            // The item is constructed from the Project, not from a Reference. The quotation paths
            // use a Reference instead.
            var knowledgeItem = new KnowledgeItem(Project, knowledgeItemType);

            // Only the case matching inheritType is applied, and a null source for that case adds
            // nothing. There is no ActiveGroup case here, so inheritGroup only reaches the form.
            switch (inheritType)
            {
                case KnowledgeItemFormInheritType.ActiveCategory: if (inheritCategory != null) { knowledgeItem.Categories.Add(inheritCategory); } break;
                case KnowledgeItemFormInheritType.ActiveKeyword: if (inheritKeyword != null) { knowledgeItem.Keywords.Add(inheritKeyword); } break;
                // Categories, keywords and page range are copied from the source item. The core
                // statement becomes the source's core statement followed by the
                // Enums.QuotationType_Comment text in parentheses. For example, "Main claim"
                // becomes "Main claim (Comment)" if that text is "Comment".
                // CoreStatementUpdateType is set to Manual before the text is assigned.
                case KnowledgeItemFormInheritType.CommentOnQuotation:
                    if (inheritFromKnowledgeItem != null)
                    {
                        knowledgeItem.Categories.AddRange(inheritFromKnowledgeItem.Categories);
                        knowledgeItem.Keywords.AddRange(inheritFromKnowledgeItem.Keywords);

                        knowledgeItem.PageRange = inheritFromKnowledgeItem.PageRange;
                        knowledgeItem.CoreStatementUpdateType = UpdateType.Manual;
                        knowledgeItem.CoreStatement = $"{inheritFromKnowledgeItem.CoreStatement} ({Enums.QuotationType_Comment})";
                    }
                    break;
            }

            ProjectShellForm activeForm;

            if (knowledgeItem.KnowledgeItemType != KnowledgeItemType.File)
            {
                activeForm = new KnowledgeItemTextForm(knowledgeItem, this, inheritFromKnowledgeItem, inheritCategory, inheritKeyword, inheritGroup, inheritType);
            }
            else
            {
                activeForm = new KnowledgeItemFileForm(knowledgeItem, this, inheritFromKnowledgeItem, inheritCategory, inheritKeyword, inheritGroup, inheritType);
            }

            ObserveForm(activeForm);

            activeForm.Show();

            return activeForm;
        }

        /// <summary>
        /// Creates a new quotation under a reference and opens its editor. Before anything else,
        /// Highlight is rejected, Subheading becomes Text and Comment becomes DirectQuotation. With
        /// no parentReference the user picks one. A cancelled or empty choice returns null before
        /// any item is created.
        /// </summary>
        public ProjectShellForm ShowKnowledgeItemFormForNewQuotation(ProjectShellForm dialogOwner, Reference parentReference, KnowledgeItemType knowledgeItemType = KnowledgeItemType.Text, QuotationType quotationType = QuotationType.DirectQuotation, KnowledgeItem inheritFromKnowledgeItem = null, Category inheritCategory = null, Keyword inheritKeyword = null, Group inheritGroup = null, KnowledgeItemFormInheritType inheritType = KnowledgeItemFormInheritType.None)
        {
            if (quotationType == QuotationType.Highlight)
            {
                throw new ArgumentException("KnowledgeItems with QuotationType.Highlight cannot be edited.");
            }

            if (knowledgeItemType == KnowledgeItemType.Subheading)
            {
                knowledgeItemType = KnowledgeItemType.Text;
            }

            if (quotationType == QuotationType.Comment)
            {
                quotationType = QuotationType.DirectQuotation;
            }

            if (parentReference == null)
            {
                // Only the first selected reference is used, and extra selections are ignored.
                var selectedReferences = ShowChooseReferenceDialog(dialogOwner, ChooseReferenceContext.AssignQuotationToReference, knowledgeItemType, quotationType);
                if (selectedReferences == null || !selectedReferences.Any())
                {
                    return null;
                }

                parentReference = selectedReferences[0];
            }

            // File items are built from their KnowledgeItemType and all others from quotationType,
            // so quotationType has no effect on file items.
            var knowledgeItem = knowledgeItemType == KnowledgeItemType.File ? new KnowledgeItem(parentReference, knowledgeItemType) : new KnowledgeItem(parentReference, quotationType);
            // Follows the same inheritance rules as for thoughts. It adds an ActiveGroup case, and
            // a comment on a quotation also copies Groups.
            switch (inheritType)
            {
                case KnowledgeItemFormInheritType.ActiveCategory: if (inheritCategory != null) { knowledgeItem.Categories.Add(inheritCategory); } break;
                case KnowledgeItemFormInheritType.ActiveGroup: if (inheritGroup != null) { knowledgeItem.Groups.Add(inheritGroup); } break;
                case KnowledgeItemFormInheritType.ActiveKeyword: if (inheritKeyword != null) { knowledgeItem.Keywords.Add(inheritKeyword); } break;
                case KnowledgeItemFormInheritType.CommentOnQuotation:
                    if (inheritFromKnowledgeItem != null)
                    {
                        knowledgeItem.Categories.AddRange(inheritFromKnowledgeItem.Categories);
                        knowledgeItem.Keywords.AddRange(inheritFromKnowledgeItem.Keywords);
                        knowledgeItem.Groups.AddRange(inheritFromKnowledgeItem.Groups);

                        knowledgeItem.PageRange = inheritFromKnowledgeItem.PageRange;
                        knowledgeItem.CoreStatementUpdateType = UpdateType.Manual;
                        knowledgeItem.CoreStatement = $"{inheritFromKnowledgeItem.CoreStatement} ({Enums.QuotationType_Comment})";
                    }
                    break;
            }

            ProjectShellForm activeForm;

            if (knowledgeItem.KnowledgeItemType != KnowledgeItemType.File)
            {
                activeForm = new KnowledgeItemTextForm(knowledgeItem, this, inheritFromKnowledgeItem, inheritCategory, inheritKeyword, inheritGroup, inheritType);
            }
            else
            {
                activeForm = new KnowledgeItemFileForm(knowledgeItem, this, inheritFromKnowledgeItem, inheritCategory, inheritKeyword, inheritGroup, inheritType);
            }

            ObserveForm(activeForm);

            activeForm.Show();

            return activeForm;
        }

        /// <summary>
        /// Opens the editor for a library, creating a new Library in the project when none is
        /// given. A newly created Library is a new object and cannot be any open form's
        /// OriginalEntity, so in that case a new form always opens.
        /// </summary>
        internal LibraryForm ShowLibraryForm(Library library)
        {
            if (library == null)
            {
                library = new Library(Project);
            }

            // Unlike the knowledge-item search, Property is not checked here. Any entity form
            // holding this library matches, as long as it is a LibraryForm.
            var libraryForm = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == library) as LibraryForm;
            if (libraryForm == null)
            {
                libraryForm = new LibraryForm(library, this);
                ObserveForm(libraryForm);
                libraryForm.Show();
            }
            else
            {
                Program.ActivateForm(libraryForm);
            }

            return libraryForm;
        }

        public LibraryList ShowLibraryList()
        {
            return ShowLibraryList(null);
        }

        /// <summary>
        /// One library list per shell is kept in _libraryList. On the first call it is created with
        /// activeListItem as its selection. Later calls activate it and select only a non-null
        /// item, so passing null keeps the current selection.
        /// </summary>
        public LibraryList ShowLibraryList(Library activeListItem)
        {
            if (_libraryList == null)
            {
                _libraryList = new LibraryList(this, activeListItem);
                ObserveForm(_libraryList);
                _libraryList.Show();
            }
            else
            {
                Program.ActivateForm(_libraryList);

                if (activeListItem != null)
                {
                    _libraryList.ActivateAndSelect(activeListItem);
                }
            }

            return _libraryList;
        }

        /// <summary>
        /// Static pass-through to Program that uses no shell state.
        /// </summary>
        public static void OpenAccountPage()
        {
            Program.OpenAccountPage();
        }

        /// <summary>
        /// Null is refused because this overload has nothing to build a location from.
        /// </summary>
        public LocationForm ShowLocationForm(ProjectShellForm dialogOwner, Location location)
        {
            if (location == null)
            {
                throw new ArgumentNullException(nameof(location));
            }

            return ShowLocationForm(dialogOwner, location, true);
        }

        /// <summary>
        /// Creates an electronic-address location for a local file. The path must parse as an
        /// absolute URI with IsFile true. For example, "C:\Docs\a.pdf" passes, while a relative
        /// "docs\a.pdf" fails TryCreate and an http URI fails IsFile. A missing reference is chosen
        /// by the user, and cancelling returns null.
        /// </summary>
        public LocationForm ShowLocationForm(ProjectShellForm dialogOwner, Reference parentReference, string localPath)
        {
            if (string.IsNullOrEmpty(localPath))
            {
                throw new ArgumentNullException(nameof(localPath));
            }

            if (!Uri.TryCreate(localPath, UriKind.Absolute, out var uri) || !uri.IsFile)
            {
                throw new ArgumentException($"Parameter {nameof(localPath)} must be an absolute file path.");
            }

            if (parentReference == null)
            {
                // The choice dialog is given Text and Comment as item and quotation type, the same
                // values used by the LocationType overload.
                var selectedReferences = ShowChooseReferenceDialog(dialogOwner, ChooseReferenceContext.AssignLocationToReference, KnowledgeItemType.Text, QuotationType.Comment);
                if (selectedReferences == null || !selectedReferences.Any())
                {
                    return null;
                }

                parentReference = selectedReferences[0];
            }

            var location = new Location(parentReference, LocationType.ElectronicAddress, localPath, string.Empty);

            return ShowLocationForm(dialogOwner, location, true);
        }

        /// <summary>
        /// Enum.IsDefined rejects integers cast to LocationType that name no member, such as
        /// (LocationType)999, before any dialog opens.
        /// </summary>
        public LocationForm ShowLocationForm(ProjectShellForm dialogOwner, Reference parentReference, LocationType locationType)
        {
            if (!Enum.IsDefined(typeof(LocationType), locationType))
            {
                throw new ArgumentOutOfRangeException(nameof(locationType));
            }

            if (parentReference == null)
            {
                var selectedReferences = ShowChooseReferenceDialog(dialogOwner, ChooseReferenceContext.AssignLocationToReference, KnowledgeItemType.Text, QuotationType.Comment);
                if (selectedReferences == null || !selectedReferences.Any())
                {
                    return null;
                }

                parentReference = selectedReferences[0];
            }

            // Casting null to LinkedResource selects the Location constructor that takes a
            // LinkedResource rather than a path string.
            var location = new Location(parentReference, locationType, (LinkedResource)null, string.Empty);

            return ShowLocationForm(dialogOwner, location, true);
        }

        /// <summary>
        /// Shared tail of the location overloads. It reuses an open LocationForm for the same
        /// Location object, or else creates, observes and shows one. Locations built by the public
        /// path and type overloads are new objects, so those calls always open a new form.
        /// </summary>
        private LocationForm ShowLocationForm(ProjectShellForm dialogOwner, Location location, bool privateCall)
        {
            var locationForm = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == location) as LocationForm;
            if (locationForm == null)
            {
                locationForm = new LocationForm(this, location);

                ObserveForm(locationForm);

                locationForm.Show();
            }
            else
            {
                Program.ActivateForm(locationForm);
            }

            return locationForm;
        }

        public void ShowLookupFullTextDialog(ProjectShellForm dialogOwner)
        {
            // Execution continues only when the resolved permission is ReadWrite, and any other
            // value throws. The same check opens several methods below.
            var isUserReadOnly = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (!isUserReadOnly)
            {
                throw new ProjectReadOnlyException();
            }

            // One non-modal dialog per shell is kept, and it is recreated only when missing or
            // disposed after closing. dialogOwner is used only at creation, so a reused dialog
            // keeps its first owner.
            if (_lookupFullTextDialog == null || _lookupFullTextDialog.IsDisposed)
            {
                _lookupFullTextDialog = new LookupFullTextDialogEx(dialogOwner);
            }

            _lookupFullTextDialog.Show();
            _lookupFullTextDialog.BringToFront();
        }

        public void ShowLookupLocationsDialog(ProjectShellForm dialogOwner)
        {
            var isUserReadOnly = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (!isUserReadOnly)
            {
                throw new ProjectReadOnlyException();
            }

            // Modal, and disposed after each use.
            using (var lookupLocationsDialog = new LookupLocationsDialog(dialogOwner))
            {
                if (lookupLocationsDialog.ShowDialog(dialogOwner) == DialogResult.OK)
                {
                    // A filter is applied when at least one reference was found. With none, the
                    // reference editor's filters stay as they were.
                    if (lookupLocationsDialog.References.Count > 0)
                    {
                        var referencesFilter = new ReferenceFilter(lookupLocationsDialog.References, ReferenceFilterTypeInternal.LookupLocationsReferences);
                        // ReplaceBy swaps the whole filter list for this single filter, so
                        // existing filters of the primary main form's reference editor are
                        // dropped.
                        PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { referencesFilter });
                    }
                }
            }

        }

        /// <summary>
        /// Modal, and its DialogResult is ignored. items may be null and is passed to the dialog
        /// unchanged.
        /// </summary>
        public void ShowLookupReferenceIdentifierDialog(Form dialogOwner, List<ReferenceIdentifier> items = null)
        {
            var isUserReadOnly = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (!isUserReadOnly)
            {
                throw new ProjectReadOnlyException();
            }

            using (var lookupReferenceIdentifierDialog = new LookupReferenceIdentifierDialog(this, items))
            {
                lookupReferenceIdentifierDialog.ShowDialog(dialogOwner);
            }
        }

        public MainForm ShowMainForm()
        {
            // Opens only a single MainForm. If you want to open additional forms,
            // call the method ShowNewMainForm()!
            if (_primaryMainForm == null)
            {
                return ShowNewMainForm();
            }
            else
            {
                Program.ActivateForm(_primaryMainForm);
                return _primaryMainForm;
            }
        }

        public MainForm ShowNewMainForm()
        {
            // Opens a new MainForm. Each project shell can have multiple
            // main forms (tabs). To show the one and only first main form (if
            // it was already shown), use the method ShowMainForm()! 
            var mainForm = new MainForm();

            // For new tabs: clone last search from primary main form
            mainForm.LastPdfSearch = PrimaryMainForm?.LastPdfSearch?.Clone();

            // The new form is passed to ObserveForm before it is added to _mainForms and shown.
            ObserveForm(mainForm);

            // Every new main form joins _mainForms and becomes _activeForm. Only the first becomes
            // _primaryMainForm, the one ShowMainForm reactivates later.
            _mainForms.Add(mainForm);

            _activeForm = mainForm;

            if (_primaryMainForm == null)
            {
                _primaryMainForm = mainForm;
            }

            // Each newly opened main form makes this shell the program's active project shell.
            Program.SetActiveProjectShell(this);

            // The autosave manager is created, subscribed and started only once per shell, with
            // the first main form, and 5000 is passed to its constructor. Later main forms share
            // it.
            if (_autoSaveManager == null)
            {
                _autoSaveManager = new AutoSaveManager(_project, this, 5000);
                _autoSaveManager.StateChanged += AutoSaveManager_StateChanged;
                _autoSaveManager.Start();
            }

            // Linked to the shell before Show, and therefore before the deferred initialization
            // queued from Shown can run.
            mainForm.SetProjectShell(this);

            // Defer heavy initializations until after the form has been shown.
            mainForm.Shown += (sender, e) =>
            {
                // Post the deferred initialization to the UI thread's message queue.
                mainForm.BeginInvoke(new Action(() =>
                {
                    // Exceptions from the deferred initialization are sent to telemetry as
                    // critical and not rethrown, so they do not leave the BeginInvoke callback.
                    try
                    {
                        mainForm.InitializeDeferredComponents();
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Critical, ExceptionFlow.MightEffectProjectData);
                    }
                }));
            };

            mainForm.Show();

            return mainForm;
        }

        /// <summary>
        /// Returns the edited settings only on OK. Cancelling returns null, and disposal happens
        /// either way.
        /// </summary>
        public UngroupedReferencesSettings ShowUngroupedReferencesSettingsForm(ProjectShellForm dialogOwner, UngroupedReferencesSettings settings)
        {
            using (var ungroupedReferencesSettingsForm = new UngroupedReferencesSettingsForm(dialogOwner, settings))
            {
                if (ungroupedReferencesSettingsForm.ShowDialog(dialogOwner) == DialogResult.OK)
                {
                    return ungroupedReferencesSettingsForm.Settings;
                }
            }

            return null;
        }

        /// <summary>
        /// Only PageCount and PageRange are handled, and any other PropertyId throws
        /// ArgumentOutOfRangeException. The dialog starts from the current numeral system for
        /// PageCount or the current page range for PageRange. On OK, the converted or updated value
        /// is assigned back to the reference.
        /// </summary>
        public void ShowNumberingTypeDialog(Form dialogOwner, Reference reference, ReferencePropertyDescriptor property)
        {
            var isUserReadOnly = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (!isUserReadOnly)
            {
                throw new ProjectReadOnlyException();
            }

            switch (property.PropertyId)
            {
                case ReferencePropertyId.PageCount:
                {
                    using (var dialog = new NumberingTypeDialog(this, reference.PageCount.NumeralSystem))
                    {
                        if (dialog.ShowDialog(dialogOwner) == DialogResult.OK)
                        {
                            reference.PageCount = reference.PageCount.Convert(dialog.NumeralSystem);
                        }
                    }
                    break;
                }
                case ReferencePropertyId.PageRange:
                {
                    using (var dialog = new NumberingTypeDialog(this, reference.PageRange))
                    {
                        if (dialog.ShowDialog(dialogOwner) == DialogResult.OK)
                        {
                            // Numeral system is applied first, then numbering type, and the
                            // chained result replaces the reference's PageRange.
                            reference.PageRange = reference.PageRange.Update(dialog.NumeralSystem).Update(dialog.NumberingType);
                        }
                    }
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException("propertyId", property, "Invalid property for function \"ShowNumberingTypeDialog\".");
            }
        }

        /// <summary>
        /// Quotation variant for PageRange only. On OK it applies the same two chained updates to
        /// the quotation's PageRange.
        /// </summary>
        public void ShowNumberingTypeDialog(Form dialogOwner, KnowledgeItem quotation)
        {
            using (var dialog = new NumberingTypeDialog(this, quotation.PageRange))
            {
                if (dialog.ShowDialog(dialogOwner) == DialogResult.OK)
                {
                    quotation.PageRange = quotation.PageRange.Update(dialog.NumeralSystem).Update(dialog.NumberingType);
                }
            }
        }

        public OnlineSearchDialogEx ShowOnlineSearchForm(OnlineImportDataExchangeProperty onlineImportDataExchangeProperty = null)
        {
            var isUserReadOnly = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (!isUserReadOnly)
            {
                throw new ProjectReadOnlyException();
            }

            // One online search dialog per shell is kept, recreated after disposal and passed to
            // ObserveForm only when created.
            if (_onlineSearchForm == null || _onlineSearchForm.IsDisposed)
            {
                _onlineSearchForm = new OnlineSearchDialogEx(this);
                ObserveForm(_onlineSearchForm);
            }

            _onlineSearchForm.Show();
            _onlineSearchForm.BringToFront();
            // Runs after Show on every call, so a reused dialog also receives the new query. A
            // null argument is passed through unchanged.
            _onlineSearchForm.InitOnlineQuery(onlineImportDataExchangeProperty);

            return _onlineSearchForm;
        }

        public DialogResult ShowOptionsDialog(Form dialogOwner)
        {
            return ShowOptionsDialog(dialogOwner, OptionsDialogPage.General);
        }

        /// <summary>
        /// The owner shows a wait cursor while the options dialog is built and shown. The return
        /// inside using disposes the dialog first, then finally restores the Default cursor, even
        /// when construction or ShowDialog throws.
        /// </summary>
        public DialogResult ShowOptionsDialog(Form dialogOwner, OptionsDialogPage page)
        {
            try
            {
                dialogOwner.Cursor = Cursors.WaitCursor;

                using (var optionsDialog = new OptionsDialog(dialogOwner, Project, page))
                {
                    return optionsDialog.ShowDialog(dialogOwner);
                }
            }
            finally
            {
                dialogOwner.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same as the page overload, but the dialog opens on the named control instead of a page.
        /// </summary>
        internal DialogResult ShowOptionsDialog(Form dialogOwner, string initiallySelectedControlName)
        {
            try
            {
                dialogOwner.Cursor = Cursors.WaitCursor;

                using (var optionsDialog = new OptionsDialog(dialogOwner, Project, initiallySelectedControlName))
                {
                    return optionsDialog.ShowDialog(dialogOwner);
                }
            }
            finally
            {
                dialogOwner.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Modal, and the dialog result is returned as is.
        /// </summary>
        public DialogResult ShowPdfExportDialog(ProjectShellForm dialogOwner, Location location, Uri activeUri)
        {
            using (var pdfExportDialog = new PdfExportDialog(dialogOwner, location, activeUri))
            {
                return pdfExportDialog.ShowDialog(dialogOwner);
            }
        }

        /// <summary>
        /// Works like ShowLibraryForm. A null argument becomes a new Periodical in the project,
        /// which cannot match an open form, so a new PeriodicalForm opens.
        /// </summary>
        internal PeriodicalForm ShowPeriodicalForm(Periodical periodical)
        {
            if (periodical == null)
            {
                periodical = new Periodical(Project);
            }

            var periodicalForm = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == periodical) as PeriodicalForm;
            if (periodicalForm == null)
            {
                periodicalForm = new PeriodicalForm(periodical, this);
                ObserveForm(periodicalForm);
                periodicalForm.Show();
            }
            else
            {
                Program.ActivateForm(periodicalForm);
            }

            return periodicalForm;
        }

        public PeriodicalList ShowPeriodicalList()
        {
            return ShowPeriodicalList(null);
        }

        /// <summary>
        /// A single _periodicalList per shell. It is created with the initial selection on the
        /// first call, and later calls activate it and select only a non-null item.
        /// </summary>
        public PeriodicalList ShowPeriodicalList(Periodical activeListItem)
        {
            if (_periodicalList == null)
            {
                _periodicalList = new PeriodicalList(this, activeListItem);
                ObserveForm(_periodicalList);
                _periodicalList.Show();
            }
            else
            {
                Program.ActivateForm(_periodicalList);

                if (activeListItem != null)
                {
                    _periodicalList.ActivateAndSelect(activeListItem);
                }
            }

            return _periodicalList;
        }

        /// <summary>
        /// Works like ShowLibraryForm. A null argument becomes a new Person in the project, so a
        /// new PersonForm opens, while an existing person's open form is reactivated.
        /// </summary>
        public PersonForm ShowPersonForm(Person person)
        {
            if (person == null)
            {
                person = new Person(Project);
            }

            var personForm = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == person) as PersonForm;
            if (personForm == null)
            {
                personForm = new PersonForm(person, this);
                ObserveForm(personForm);
                personForm.Show();
            }
            else
            {
                Program.ActivateForm(personForm);
            }

            return personForm;
        }

        public PersonList ShowPersonList()
        {
            return ShowPersonList(null);
        }

        /// <summary>
        /// A single _personList per shell. It is created once, and later calls activate it and
        /// select only a non-null item.
        /// </summary>
        public PersonList ShowPersonList(Person activeListItem)
        {
            if (_personList == null)
            {
                _personList = new PersonList(this, activeListItem);
                ObserveForm(_personList);
                _personList.Show();
            }
            else
            {
                Program.ActivateForm(_personList);

                if (activeListItem != null)
                {
                    _personList.ActivateAndSelect(activeListItem);
                }
            }

            return _personList;
        }

        #endregion Public

        #endregion Methods
    }
}
