/*
 * Opens this project shell's dialogs and windows, and runs the steps that turn a file path or a
 * feed request into an import. Simple modal dialogs are created, shown and disposed in one using
 * block. The entity forms (links, groups, keywords) are looked up in _openForms by their
 * OriginalEntity, so an entity already open is reactivated rather than opened twice. The group and
 * keyword lists are each held in one field and reused. ShowDirectImportDialogAsync and
 * ShowImportWizard both check and set _importWizardDialogIsOpen, so while one runs the other
 * returns at once; both pass their result to ShowImportForm, which keeps one ImportForm per shell
 * and, like several other entry points, throws ProjectReadOnlyException unless the project's
 * resolved permission is ReadWrite.
 */
using ActiproSoftware.SyntaxEditor;
using Infragistics.Win.UltraWinTabControl;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Media;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.XPath;
using Application = System.Windows.Forms.Application;

namespace ZenlaNia.Citavi.Shell
{
    public sealed partial class ProjectShell : IDisposable
    {
        #region Methods

        /// <summary>
        /// Creates and shows a <see cref="CopyOrMoveToProjectWizard"/> dialog.
        /// </summary>
        /// <param name="dialogOwner">The dialog owner.</param>
        public void ShowCopyOrMoveToProjectWizard(ProjectShellForm dialogOwner, ReferenceSelection referenceSelection = ReferenceSelection.None)
        {
            // The wizard gets the owner and the initial reference selection; it is disposed when
            // the block ends, whatever the result.
            using (var dialog = new CopyOrMoveToProjectWizard(dialogOwner,referenceSelection))
            {
                if (dialog.ShowDialog(dialogOwner) == DialogResult.OK)
                {
                    // After OK, a setting chooses which window gets focus: the owner form, or the
                    // target project's main form. If no target shell is set, no window is
                    // activated.
                    if (!Program.Settings.CopyOrMoveToProject.ActivateTargetProject)
                    {
                        Program.ActivateForm(dialogOwner);
                    }
                    else
                    {
                        if (dialog.TargetProjectShell != null)
                            Program.ActivateForm(dialog.TargetProjectShell.PrimaryMainForm);
                    }
                }
            }
        }

        /// <summary>
        /// Creates and shows a <see cref="CustomFieldDialog"/> dialog.
        /// </summary>
        /// <param name="dialogOwner">The dialog owner.</param>
        public void ShowCustomFieldDialog(Form dialogOwner, ReferencePropertyDescriptor property)
        {
            // Permission is checked before the dialog is built, so a read-only project throws
            // ProjectReadOnlyException instead of opening the dialog; callers must handle it.
            var canEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (!canEdit) throw new ProjectReadOnlyException();

            using (var dialog = new CustomFieldDialog(this, property))
                dialog.ShowDialog(dialogOwner);
        }

        public void ShowCreatedByModifedByForm(ProjectShellForm dialogOwner, CitaviEntity entity)
        {
            using (var dialog = new CreatedByModifiedByForm(entity))
            {
                // Any result other than OK closes the dialog with no further action.
                if (dialog.ShowDialog(dialogOwner) != DialogResult.OK)
                    return;

                // If the dialog asks for both, the chat window wins and no task is created.
                if (dialog.ShowChatWindow)
                {
                    ShowChatWindow(dialogOwner);
                }
                else if (dialog.AddTask) //* Add TaskItem
                {
                    TaskItem taskItem;
                    // A Reference gets a task tied to it; any other entity gets a task tied only
                    // to its project.
                    if (entity is Reference)
                    {
                        taskItem = new TaskItem((Reference)entity);
                    }
                    else
                    {
                        taskItem = new TaskItem(entity.Project);
                    }
                    // The assignment time is copied from the creation time, so the new task counts
                    // as assigned when it was created. The assignee is the Key of the contact
                    // chosen in the dialog.
                    taskItem.AssignedOn = taskItem.CreatedOn;
                    taskItem.AssignedTo = dialog.TargetContact.Key;

                    // The task form is opened while the creation-info dialog is still inside its
                    // using block.
                    ShowTaskItemForm(dialogOwner, taskItem);
                }
            }
        }

        internal void ShowDataExchangePropertyCustomizeDialog(Form dialogOwner, TransformerType dataExchangeType)
        {
            using (var dialog = new DataExchangePropertyConfigurationDialog(this, dataExchangeType))
                dialog.ShowDialog(dialogOwner);
        }

        /// <summary>
        /// Creates and show a <see cref="DbServerConnectionDialog"/>.
        /// </summary>
        /// <example>
        /// <code lang="cs">
        /// using (var Dialog = new DbServerConnectionDialog(this))
        /// <br/>
        ///     Dialog.ShowDialog(this);
        /// </code>
        /// </example>
        public void ShowDbServerConnectionDialog(Form dialogOwner)
        {
            // This dialog is built with the owner form itself, not with this shell.
            using (var dialog = new DbServerConnectionDialog(dialogOwner))
                dialog.ShowDialog(dialogOwner);
        }

        /// <summary>
        /// Static entry point that takes either a file path or a feed import request in fileName.
        /// It returns Canceled only when another import wizard is open or the user cancels project
        /// selection. Every other exit returns NotCanceled, including a cancelled import wizard and
        /// any logged exception.
        /// </summary>
        internal static async Task<CancelableMethodResult> ShowDirectImportDialogAsync(string fileName)
        {
            var result = CancelableMethodResult.NotCanceled;
            // This guard sits before the try block. If it sat inside, the finally block would
            // clear the flag that belongs to the dialog already open.
            if (_importWizardDialogIsOpen)
            {
                Telemetry.TrackTrace("Cancelling ShowDirectImportDialogAsync since _importWizardDialogIsOpen is true", SeverityLevel.Warning);
                return CancelableMethodResult.Canceled;
            }
            
            try
            {
                // The flag is set inside the try block, so the finally block clears it on every
                // later exit, early returns and exceptions included.
                _importWizardDialogIsOpen = true;
                result = CancelableMethodResult.NotCanceled;
                Telemetry.TrackTrace("ShowDirectImportDialogAsync() for fileName: " + fileName);
                try
                {     
                   
                    // The application's start form is the fallback owner; the active shell's main
                    // form is used when one exists.
                    Form parentForm = Program.StartForm;

                    ProjectShell projectShell = null;
                    if (Program.ActiveProjectShell != null && Program.ActiveProjectShell.PrimaryMainForm != null)
                    {
                        parentForm = Program.ActiveProjectShell.PrimaryMainForm;
                    }

                    // With exactly one open project, that shell is the target. With none or
                    // several, for example two open projects, the user must pick a known project
                    // first.
                    if (Program.ProjectShells.Count != 1)
                    {
                        KnownProject project;
                        // The loop repeats until the user picks a usable project or cancels. A
                        // SQLite project whose file is missing triggers a message; on Yes it is
                        // removed from the known projects, and the picker opens again.
                        while (true)
                        {
                            using (var dialog = new DirectImportDialog())
                            {
                                if (dialog.ShowDialog(parentForm) == DialogResult.OK)
                                {
                                    // Repaints the parent after the picker closes, before any
                                    // message box or next step.
                                    parentForm.Refresh();
                                    if (dialog.Selected.ProjectType == ProjectType.DesktopSQLite && !File.Exists(dialog.Selected.ConnectionString))
                                    {
                                        if (MessageBox.Show(Strings.ProjectFileCouldNotBeFound, parentForm.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                        {
                                            Program.Engine.Settings.General.KnownProjects.Remove(dialog.Selected);
                                        }
                                    }
                                    else
                                    {
                                        project = dialog.Selected;
                                        break;
                                    }
                                }
                                else
                                {
                                    result = CancelableMethodResult.Canceled;
                                    return result;
                                }
                            }
                        }
                        if (project != null)
                        {
                            // Opens the chosen project by its connection string, with the start
                            // form as owner. A null shell is logged below.
                            projectShell = await Program.OpenProjectAsync(Program.StartForm, project.ConnectionString, CancellationToken.None);
                        }
                    }
                    else
                    {
                        projectShell = Program.ActiveProjectShell;
                    }

                    // With no target shell nothing is imported; the error is logged and
                    // NotCanceled is returned.
                    if (projectShell == null)
                    {
                        Telemetry.TrackTrace("ProjectShell is null", SeverityLevel.Error);
                        return result;
                    }

                    // A feed request starts with a line reading FeedImport, and its JSON is on the
                    // next line. Multiline lets ^ match at the start of any line. Because . also
                    // matches \r, a trailing \r is captured: "FeedImport\r\n{...}\r\n" gives
                    // "{...}\r", and Trim reduces that to "{...}".
                    var match = Regex.Match(fileName, @"^FeedImport\r\n(?<JSON>.+)", RegexOptions.Multiline);
                    if (match.Success)
                    {
                        try {
                            var json = match.Groups["JSON"].Value.Trim();
                            Telemetry.TrackTrace("Start Feed-Import", SeverityLevel.Information, ("json", json));
                            // The JSON is read dynamically for identifier, transformerId and
                            // searchAttribute. The last is parsed into a SearchAttributeType.
                            dynamic importTask = JsonConvert.DeserializeObject(json);
                            var onlineImport = new OnlineImportDataExchangeProperty();
                            string identifier = (string)importTask.identifier;
                            string transfomerId = (string)importTask.transformerId;
                            var searchAttributeType = StringUtility.ParseEnum<SearchAttributeType>((string)importTask.searchAttribute);
                            // DOI, ISBN and PubMed values go to the identifier lookup dialog with
                            // the matching identifier type. An arXiv value goes there only when
                            // transformerId matches the arXiv transformer, compared without regard
                            // to case.
                            switch (searchAttributeType)
                            {
                                case SearchAttributeType.Doi:
                                    projectShell.ShowLookupReferenceIdentifierDialog(projectShell.PrimaryMainForm, new List<ReferenceIdentifier>() { new ReferenceIdentifier { Type = ReferenceIdentifierType.Doi, Value = identifier } });
                                    break;

                                case SearchAttributeType.ISBN:
                                    projectShell.ShowLookupReferenceIdentifierDialog(projectShell.PrimaryMainForm, new List<ReferenceIdentifier>() { new ReferenceIdentifier { Type = ReferenceIdentifierType.Isbn, Value = identifier } });
                                    break;

                                case SearchAttributeType.PubMedId:
                                    projectShell.ShowLookupReferenceIdentifierDialog(projectShell.PrimaryMainForm, new List<ReferenceIdentifier>() { new ReferenceIdentifier { Type = ReferenceIdentifierType.PubMedId, Value = identifier } });
                                    break;

                                case SearchAttributeType.ArXivId:
                                    if (string.Equals(transfomerId, Transformer.ArxivTransformerId.ToString(), StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        projectShell.ShowLookupReferenceIdentifierDialog(projectShell.PrimaryMainForm, new List<ReferenceIdentifier>() { new ReferenceIdentifier { Type = ReferenceIdentifierType.Arxiv, Value = identifier } });
                                    }
                                    else
                                    {
                                        // Any other transformer, like the default branch, runs an
                                        // online import with one search term through the
                                        // transformer looked up by transformerId.
                                        onlineImport.SearchTerms = new SearchTermCollection();
                                        onlineImport.Transformer = await Program.Engine.TransformerManager.GetByIdAsync(transfomerId);
                                        onlineImport.SearchTerms.Add(new SearchTerm
                                        {
                                            SearchAttributeType = searchAttributeType,
                                            Text = identifier
                                        });
                                        projectShell.ShowImportForm(onlineImport);
                                    }
                                    break;

                                // Every other search attribute, with the identifier as the text of
                                // its single search term.
                                default:
                                    onlineImport.SearchTerms = new SearchTermCollection();
                                    onlineImport.Transformer = await Program.Engine.TransformerManager.GetByIdAsync(transfomerId);
                                    onlineImport.SearchTerms.Add(new SearchTerm
                                    {
                                        SearchAttributeType = searchAttributeType,
                                        Text = identifier
                                    });
                                    projectShell.ShowImportForm(onlineImport);
                                    break;
                            }
                        }
                        catch(Exception ex)
                        {
                            // Any failure in the feed path is logged as critical and swallowed,
                            // with fileName attached.
                            Telemetry.TrackException(ex, SeverityLevel.Critical, ExceptionFlow.Swallowed, ("fileName", fileName));
                        }
                        // Returning here keeps feed text from being treated as a file path, even
                        // after an error.
                        return result;
                    }

                    // Format detection reads the file. A FormatId of Guid.Empty means no known
                    // format was found, and the wizard below is shown.
                    var detectedFormat = await new FileImportSupport().DetectTaggedFileFormatAsync(Program.Engine.TransformerManager, fileName);

                    var importProperty = new FileImportDataExchangeProperty();
                    importProperty.FileName = fileName;

                    if (detectedFormat.FormatId != Guid.Empty)
                    {
                        var transformer = await Program.Engine.TransformerManager.GetByIdAsync(detectedFormat.FormatId);
                        importProperty.Transformer = transformer;

                        // An encoding of "?" means the transformer leaves the encoding open, so
                        // the detected encoding is used if there is one. Otherwise the
                        // transformer's own resolved code page applies. With "?" and nothing
                        // detected, CodePage is left as it was.
                        if (transformer.RecordLayout.Encoding == "?" && detectedFormat.Encoding != null)
                        {
                            importProperty.CodePage = detectedFormat.Encoding.CodePage;
                        }
                        else if (transformer.RecordLayout.Encoding != "?")
                        {
                            importProperty.CodePage = importProperty.Transformer.RecordLayout.EncodingResolved.CodePage;
                        }

                        // Name-order settings are only created when detection found an order.
                        if (detectedFormat.PersonNameSequence != PersonNameSequence.None)
                        {
                            importProperty.PersonTextParserSettings = new PersonTextParserSettings();
                            importProperty.PersonTextParserSettings.Sequence = detectedFormat.PersonNameSequence;
                        }

                        // && binds tighter than ||, so the wizard is skipped only when a code page
                        // is set and a name order is known, from detection or from the
                        // transformer's author settings. Example: code page 65001, nothing
                        // detected and author sequence None shows the wizard. A code page of 0
                        // always shows it.
                        if (importProperty.CodePage == 0 || detectedFormat.PersonNameSequence == PersonNameSequence.None && transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author).Sequence == PersonNameSequence.None)
                        {
                            using (var importWizard = new ImportWizardDialog(projectShell, importProperty))
                            {
                                // A minimized parent is restored and raised so the modal wizard is
                                // not hidden behind other windows.
                                if (parentForm.WindowState == FormWindowState.Minimized) parentForm.WindowState = FormWindowState.Normal;
                                parentForm.Activate();
                                parentForm.BringToFront();
                                // If the wizard is cancelled, nothing is imported and NotCanceled
                                // is returned.
                                if (importWizard.ShowDialog(parentForm) == DialogResult.OK) importProperty = importWizard.DataExchangeProperty; else return result;
                            }
                        }
                    }
                    else
                    {
                        // The format is unknown, so the user must choose it in the wizard.
                        using (var importWizard = new ImportWizardDialog(projectShell, importProperty))
                        {
                            if (parentForm.WindowState == FormWindowState.Minimized) parentForm.WindowState = FormWindowState.Normal;
                            parentForm.Activate();
                            parentForm.BringToFront();
                            if (importWizard.ShowDialog(parentForm) == DialogResult.OK) importProperty = importWizard.DataExchangeProperty; else return result;
                        }
                    }

                    if (importProperty == null)
                    {
                        Telemetry.TrackTrace("Show DirectImportDialog: ImportProperty is null", SeverityLevel.Error);
                    }
                    else
                    {
                        // The import form starts the import and is brought to the front.
                        projectShell.ShowImportForm(importProperty).BringToFrontEx();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the whole flow is logged here; the method then returns
                    // NotCanceled.
                    Telemetry.TrackException(ex);
                }

            } finally {
                // Runs on every exit, so a later import wizard can open.
                _importWizardDialogIsOpen = false;            
            }

            return result;
        }

        /// <summary>
        /// Creates and shows the <see cref="EquivalentCharactersListDialog"/> dialog to manage user specific characters for sorting lists.
        /// </summary>
        /// <param name="dialogOwner">The dialog owner.</param>
        public void ShowEquivalentCharactersListDialog(IWin32Window dialogOwner)
        {
            using (var dialog = new EquivalentCharactersListDialog(this))
                dialog.ShowDialog(dialogOwner);
        }

        /// <summary>
        /// Show <see cref="EntityLinkForm"/>
        /// </summary>
        public EntityLinkForm ShowEntityLinkForm(EntityLink entityLink)
        {
            //* Create new EntityLink.
            if (entityLink == null)
            {
                // A null argument creates a new link in this project with a "ReferenceLink"
                // indication.
                entityLink = new EntityLink(Project);
                entityLink.Indication = "ReferenceLink";
            }

            // Each open form is cast to ICitaviEntityDataForm; forms that are not data forms
            // become null and are skipped. The match is made on OriginalEntity.
            var form = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == entityLink) as EntityLinkForm;

            //* Create new EntityLinkForm if there is not one already.
            if (form == null)
            {
                // The new form is registered with ObserveForm before it is shown. If the entity
                // already has a form, that form is activated instead, so no entity is opened
                // twice.
                form = new EntityLinkForm(entityLink, this);
                ObserveForm(form);
                form.Show();
            }
            else
            {
                Program.ActivateForm(form);
            }

            return form;
        }

        /// <summary>
        /// Creates and shows a <see cref="ZenlaNia.Citavi.Shell.ExportWizardDialog"/> dialog.
        /// </summary>
        /// <param name="dialogOwner">The dialog owner.</param>
        public void ShowExportWizard(ProjectShellForm dialogOwner)
        {
            ReferenceSelection referenceSelection;
            bool copyOrMoveToProject = false;

            //* Show ExportDialog
            using (ExportWizardDialog dialog = new ExportWizardDialog(dialogOwner))
            {
                // Cancel ends the export with nothing else shown.
                if (!(dialog.ShowDialog(dialogOwner) == DialogResult.OK))
                {
                    return;
                }

                // Both values are copied out before the dialog is disposed, because they are used
                // after the using block.
                referenceSelection = dialog.ReferenceSelection;
                // Choosing the copy-or-move transformer turns the export into the copy/move
                // wizard, which receives the same reference selection.
                copyOrMoveToProject = dialog.Transformer.Id == DesktopTransformerManager.CopyOrMoveToProjectTransformer.Id;
            }

            //* Show CopyOrMoveToProjectWizard
            if (copyOrMoveToProject)
                ShowCopyOrMoveToProjectWizard(dialogOwner, referenceSelection);
        }
        /// <summary>
        /// All is the default display type.
        /// </summary>
        internal GroupForm ShowGroupForm(Group group) => ShowGroupForm(group, GroupDisplayType.All);
        internal GroupForm ShowGroupForm(Group group, GroupDisplayType initialDisplayType)
        {
            //* Create new Group.
            if (group == null)
            {
                // A new group starts with an empty name. initialDisplayType only applies to a
                // group created here; an existing group keeps its own display type.
                group = new Group(Project, string.Empty);
                group.DisplayType = initialDisplayType;
            }

            // Same lookup as for entity links: the form whose OriginalEntity is this group is
            // reused if it exists.
            var form = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == group) as GroupForm;
            //* Create new GroupForm if there is not one already.
            if (form == null)
            {
                form = new GroupForm(group, this);
                ObserveForm(form);
                form.Show();
            }
            else
            {
                Program.ActivateForm(form);
            }
            return form;
        }

        /// <summary>
        /// Open <see cref="GroupList"/>
        /// </summary>
        public GroupList ShowGroupList() => ShowGroupList(null);
        /// <summary>
        /// Open <see cref="GroupList"/>
        /// </summary>
        public GroupList ShowGroupList(Group activeListItem)
        {
            // The is check is false for null, so the first call creates the list. Later calls
            // reuse the same field.
            if (!(_groupList is GroupList))
            {
                // On creation, the item to select goes to the constructor. On reuse it is selected
                // through ActivateAndSelect, and only when not null.
                _groupList = new GroupList(this, activeListItem);
                ObserveForm(_groupList);
                _groupList.Show();
            }
            else
            {
                Program.ActivateForm(_groupList);
                if (activeListItem != null)
                {
                    _groupList.ActivateAndSelect(activeListItem);
                }
            }
            return _groupList;
        }

        /// <summary>
        /// Shows the <see cref="ImportForm"/>.
        /// </summary>
        public ImportForm ShowImportForm()
        {
            // Every ShowImportForm overload passes through here, so on a read-only project they
            // all throw before an import starts.
            var canEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (!canEdit) throw new ProjectReadOnlyException();

            // One import form is kept per shell. It is rebuilt only when missing or disposed, for
            // example after the user closed it.
            if (_importForm == null || _importForm.IsDisposed)
            {
                _importForm = new ImportForm(this);
                ObserveForm(_importForm);
            }

            // Show and BringToFrontEx also raise an existing form that may be behind other
            // windows.
            _importForm.Show();
            _importForm.BringToFrontEx();

            return _importForm;
        }

        /// <summary>
        /// Shows the import form.
        /// </summary>
        /// <param name="dataExchangeProperty">The data exchange property.</param>
        public ImportForm ShowImportForm(DataExchangeProperty dataExchangeProperty)
        {
            var importForm = ShowImportForm();
            // With a null property the form is shown and no import starts.
            if (dataExchangeProperty != null) importForm.StartImport(dataExchangeProperty);
            return importForm;
        }

        /// <summary>
        /// Shows the import form.
        /// </summary>
        /// <param name="dataExchangeProperties">The data exchange properties.</param>
        public ImportForm ShowImportForm(List<DataExchangeProperty> dataExchangeProperties)
        {
            var importForm = ShowImportForm();
            // With a null list the form is shown and no import starts.
            if (dataExchangeProperties != null) importForm.StartImport(dataExchangeProperties);
            return importForm;
        }

        /// <summary>
        /// Creates and shows a <see cref="ImportWizardDialog"/> dialog.
        /// </summary>
        /// <param name="dialogOwner">The dialog owner.</param>
        /// <param name="bibliography">The bibliography text to import.</param>
        public void ShowImportWizard(Form dialogOwner, string bibliography = null)
        {
            // The permission check runs before the open-wizard check, so a read-only project
            // throws even while another wizard is open.
            var canEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (!canEdit) throw new ProjectReadOnlyException();

            // Returns silently while another import wizard, including the direct-import one, is
            // open.
            if (_importWizardDialogIsOpen)
                return;

            try
            {
                _importWizardDialogIsOpen = true;
                FileImportDataExchangeProperty dataExchangeProperty = null;
                List<DataExchangeProperty> dataExchangeProperties = null;
                bool showOnlineSearchDialog = false;

                // Non-empty bibliography text seeds the wizard with a file-import property whose
                // BibliographyEntry holds the text. Otherwise the wizard starts with null.
                if (!string.IsNullOrEmpty(bibliography))
                {
                    dataExchangeProperty = new FileImportDataExchangeProperty();
                    dataExchangeProperty.BibliographyEntry = new BibliographyEntry();
                    dataExchangeProperty.BibliographyEntry.Content = bibliography;
                }

                using (var importWizard = new ImportWizardDialog(this, dataExchangeProperty))
                {
                    // Cancel returns without an import; the finally block still clears the flag.
                    if (importWizard.ShowDialog(dialogOwner) == DialogResult.OK)
                    {
                        // Results are read before the wizard is disposed.
                        dataExchangeProperty = importWizard.DataExchangeProperty;
                        dataExchangeProperties = importWizard.DataExchangeProperties;
                        showOnlineSearchDialog = importWizard.ShowOnlineSearchDialog;
                    }
                    else return;
                }

                // Repaints the owner before the next window opens.
                dialogOwner.Refresh();

                // Priority is the online search form, then a single property, then a list. If the
                // wizard returned none of these, nothing opens.
                if (showOnlineSearchDialog) ShowOnlineSearchForm(null);
                else if (dataExchangeProperty != null) ShowImportForm(dataExchangeProperty);
                else if (dataExchangeProperties != null) ShowImportForm(dataExchangeProperties);
            }
            catch (Exception ex)
            {
                // Exceptions from the wizard or the import form are logged and not rethrown.
                Telemetry.TrackException(ex);
            }
            finally
            {
                _importWizardDialogIsOpen = false;
            }
        }

        /// <summary>
        /// Creates and shows a <see cref="KeywordForm"/> dialog.
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        internal KeywordForm ShowKeywordForm(Keyword keyword)
        {
            //* Create new Keyword.
            if (keyword == null) keyword = new Keyword(Project);

            // Same reuse rule as the group and link forms: an open form for this keyword is
            // activated instead of opening a second one.
            var form = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == keyword) as KeywordForm;
            //* Create new KeywordForm if there is not one already.
            if (form == null)
            {
                form = new KeywordForm(keyword, this);
                ObserveForm(form);
                form.Show();
            }
            else
            {
                Program.ActivateForm(form);
            }

            return form;
        }

        /// <summary>
        /// Open <see cref="KeywordList"/>
        /// </summary>
        public KeywordList ShowKeywordList() { return ShowKeywordList(null); }
        /// <summary>
        /// Open <see cref="KeywordList"/>
        /// </summary>
        public KeywordList ShowKeywordList(Keyword activeListItem)
        {
            // The keyword list follows the group list pattern: one instance, created on first
            // call, then reactivated, with the item selected when one is given.
            if (!(_keywordList is KeywordList))
            {
                _keywordList = new KeywordList(this, activeListItem);
                ObserveForm(_keywordList);
                _keywordList.Show();
            }
            else
            {
                Program.ActivateForm(_keywordList);
                if (activeListItem != null)
                {
                    _keywordList.ActivateAndSelect(activeListItem);
                }
            }
            return _keywordList;
        }
        #endregion
    }
}
