/*
 * Builds an export of a reference set into a target directory and, for the ZIP target, packs that
 * directory into an archive. RunAsync sets the order. Excel and bibliography files come straight
 * from the source project. The references are then copied into a new SQLite project at the Citavi
 * file path, which is cleaned, has its PDFs processed and its attachment files renamed, feeds the
 * RIS export, is closed and has leftovers removed before zipping. Each step checks its own
 * settings and advances one shared progress counter. Steps share _recycleBin, _statistics and
 * Pathes, and per-file failures are logged and raised through ExceptionRaised without stopping the
 * run.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell.AddOns.ExportToZip.Properties;
using ZenlaNia.Logging;
using ZenlaNia.Pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    /// <summary>
    /// Class for exporting a collection of references
    /// </summary>
    public class Exporter
    {
        /// <summary>
        /// Collects files to be discarded. ProjectCleaner receives this same instance,
        /// PostCleanupLocationAsync adds the files of dropped locations,
        /// RenameFileNamesViaShortTitle takes renamed targets back out, and RemoveUnusedData calls
        /// ClearSafe on it.
        /// </summary>
        private readonly RecycleBin _recycleBin;
        /// <summary>
        /// The references to export. Their StaticIds decide which items of the copied project count
        /// as exported, Caption names the subdirectory and BibliographyId selects the Word
        /// bibliography.
        /// </summary>
        private readonly ExporterReferenceSet _exporterReferenceSet;
        /// <summary>
        /// Wizard choices that every step reads to decide whether it does any work.
        /// </summary>
        private readonly ExporterSettings _settings;
        /// <summary>
        /// The source project. CreateProject copies from it and CreateExportGroupInSourceProject
        /// writes into it; the exported copy is a separate Project passed to the other steps as a
        /// parameter.
        /// </summary>
        private readonly Project _project;

        /// <summary>
        /// Total count of process statuses that need to be sended to method OnProgressChanged()
        /// </summary>
        private readonly int _totalProgress;

        /// <summary>
        /// Current count of process statuses that was sended to method OnProgressChanged()
        /// </summary>
        private int _currentProgressOfTotalProgress;
        /// <summary>
        /// Cancellation token checked before progress is reported.
        /// </summary>
        private CancellationToken _cancellationToken;


        /// <summary>
        /// Action for Excel Exporter creation
        /// </summary>
        private readonly Action<string, IEnumerable<Reference>> _createExcelFileViaDelegation;

        /// <summary>
		/// Logger instance.
        /// </summary>
        private readonly BatchLogger _logger;

        /// <summary>
        /// References are added after pre-cleaning. PDF locations are added before annotation
        /// export, and each one whose export throws is removed again.
        /// </summary>
        private readonly ExporterStatistics _statistics;

        /// <summary>
        /// Cleans the project
        /// </summary>
        private readonly ProjectCleaner _projectCleaner;

        /// <summary>
        /// Host versions above this one expose the PDF export on Location as ExportPdfAsync, older
        /// ones as ExportPdf; ExportAnnotationsAsync picks the name by reflection.
        /// </summary>
        private readonly Version _versionOfExportPdfMethodeNameChanged = new Version("6.5.0.67");
        /// <summary>
        /// Host versions above this one take an extra trailing bool in CopyToNewProjectAsync, and
        /// CreateProject builds its argument and type arrays to match.
        /// </summary>
        private readonly Version _versionOfProjectCopyAsyncParameterChanged = new Version("6.4.0.35");
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Exporter"/> class.
        /// </summary>
        /// <param name="settings">The result of the wizard containing information about the export.</param>
        /// <param name="exporterProject">The bibliography project for the combined export. No attachements need to be included in that project.</param>
        /// <param name="createExcelFileViaDelegation">The create excel file delegate.</param>
        public Exporter(Project exporterProject, ExporterReferenceSet exporterReferenceSet, ExporterSettings settings, Action<string, IEnumerable<Reference>> createExcelFileViaDelegation, ExporterStatistics statistics, BatchLogger logger)
        {
            _statistics = statistics;
            _createExcelFileViaDelegation = createExcelFileViaDelegation;
            _exporterReferenceSet = exporterReferenceSet;
            _logger = logger;
            _settings = settings;
            _project = exporterProject;
            _recycleBin = new RecycleBin();
            // Fixes the number of main progress steps for the whole run; OnProgressChanged(string)
            // sends no events past this count.
            _totalProgress = settings.ToProgressCount();
            _currentProgressOfTotalProgress = 0;

            // The subdirectory caption is passed only when ExportToSubdirectories is set;
            // otherwise null is passed.
            Pathes = new ExporterPathes(settings, exporterProject, settings.ExportToSubdirectories ? _exporterReferenceSet.Caption : null);
            // The cleaner receives the same _recycleBin instance that RemoveUnusedData later
            // clears.
            _projectCleaner = new ProjectCleaner(settings, exporterProject, _recycleBin);
        }

        #endregion
        #region Events

        /// <summary>
        /// Occurs when [progress changed].
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        /// <summary>
        /// Called when [progress changed].
        /// </summary>
        /// <param name="progressEventArgs">The <see cref="ProgressChangedEventArgs"/> instance containing the event data.</param>
        protected void OnProgressChanged(ProgressChangedEventArgs progressEventArgs)
        {
            // Once _cancellationToken reports cancellation, no further progress events reach
            // subscribers.
            if (_cancellationToken.IsCancellationRequested) return;

            ProgressChanged?.Invoke(this, progressEventArgs);
        }
        /// <summary>
        /// Called when [progress changed].
        /// </summary>
        /// <param name="text">The text.</param>
        /// Get called by many parts of the export to update the progress UI.
        /// Only valid progress counts will be send using OnProgressChanged(). subprogress may exceed max progress
        protected void OnProgressChanged(string text)
        {
            // The counter rises on every call, even past the total, so sub-progress events built
            // later carry the raised count. Example: with _totalProgress 3, calls one to three
            // send 1/3, 2/3 and 3/3; a fourth call sets the counter to 4 and sends nothing.
            ++_currentProgressOfTotalProgress;
            if (_currentProgressOfTotalProgress > _totalProgress)
                return;
            OnProgressChanged(new ProgressChangedEventArgs(_totalProgress, _currentProgressOfTotalProgress, text));
        }

        /// <summary>
        /// Called when [sub progress changed].
        /// </summary>
        /// <param name="currentProgressOfTotalSubProgress">The current progress.</param>
        /// <param name="totalSubProgress">The total progress.</param>
        protected void OnSubProgressChanged(int currentProgressOfTotalSubProgress, int totalSubProgress) => OnProgressChanged(new ProgressChangedEventArgs(_totalProgress, _currentProgressOfTotalProgress, totalSubProgress, currentProgressOfTotalSubProgress));
        /// <summary>
        /// Called when [sub progress changed].
        /// </summary>
        /// <param name="currentProgressOfTotalSubProgress">The current progress.</param>
        /// <param name="totalSubProgress">The total progress.</param>
        /// <param name="text">The text.</param>
        protected void OnSubProgressChanged(int currentProgressOfTotalSubProgress, int totalSubProgress, string text) => OnProgressChanged(new ProgressChangedEventArgs(_totalProgress, _currentProgressOfTotalProgress, totalSubProgress, currentProgressOfTotalSubProgress, "\t" + text));
        /// <summary>
        /// Occurs when [exception raised].
        /// </summary>
        public event EventHandler<ExceptionRaisedEventArgs> ExceptionRaised;
        /// <summary>
        /// Raises the <see cref="Exporter.ExceptionRaised"/> event.
        /// </summary>
        /// <param name="exception">The exception.</param>
        protected void OnExceptionRaised(Exception exception)
        {
            // Per-item failures in annotation export and renaming come through here while their
            // loops continue. RunAsync also uses it for failures that end the run and for errors
            // while removing the temp directory.
            ExceptionRaised?.Invoke(this, new ExceptionRaisedEventArgs(exception));
        }

        /// <summary>
        /// Cleans the project
        /// </summary>
        private async Task PreCleanProjectAsync(Project project, CancellationToken cancellationToken)
        {
            if (project is null) return;
            OnProgressChanged(Shell.AddOns.ExportToZip.Properties.ExportToZip.Progress_CleanProject);
            await _projectCleaner.PreClean(project, cancellationToken);

            // References are recorded after PreClean, so the statistics hold the copy's references
            // as they stand after cleaning.
            _statistics.References.AddRange(project.References);
        }
        /// <summary>
        /// Runs the cleaner's post step on the copy; a null project, meaning no copy was made,
        /// skips it.
        /// </summary>
        private async Task PostCleanProjectAsync(Project project, CancellationToken cancellationToken)
        {
            if (project is null) return;

            await _projectCleaner.PostClean(project, cancellationToken);
        }
        private async Task PostCleanupLocationAsync(Project project, CancellationToken cancellationToken)
        {
            if (project is null) return;
            // Runs only when attachments are exported and the Citavi file is not kept; in that
            // case RemoveUnusedData later deletes the Citavi file.
            if (_settings.SelectAttachmentSchemaPage_ExportAttachments && _settings.SelectDataFormatPage_CitaviFile==false)
            {
                // Keeps each location whose reference shares at least one StaticId with an
                // exported reference. Ids cannot be compared because CreateProject clones with
                // CreateNewId. A null location yields null, fails the == true test and is dropped.
                List<Location> locations = (from l in project.AllLocations where ((l?.Reference.StaticIds.Any(staticId => _exporterReferenceSet.References.Any(reference => reference.StaticIds.Contains(staticId))))==true) select l).ToList();
                // RemoveAllWhenNotIn drops the other locations, and the files it returns are
                // queued in _recycleBin for RemoveUnusedData.
                _recycleBin.AddFiles(project.AllLocations.RemoveAllWhenNotIn(locations));
                // Saves so the removal is persisted before the project is closed.
                await project.TrySaveAsync(cancellationToken);
            }
        }
        /// <summary>
        /// Ensures a directory exists. With clear set, an existing directory is emptied but kept;
        /// with clear unset, its contents stay. supressProgressChanged lets CreateZip call this
        /// without using up a main progress step.
        /// </summary>
        private void CreateDirectory(DirectoryInfo directory, bool clear=true,bool supressProgressChanged=false)
        {
            if (!supressProgressChanged)
            {
                OnProgressChanged(Shell.AddOns.ExportToZip.Properties.ExportToZip.Progress_CreateDirectory);
            }
            if (directory.Exists)
            {
                if (clear)
                {
                    // Both enumerations are copied into lists before deleting, so nothing is
                    // removed while the directory is still being enumerated. Subdirectories are
                    // deleted recursively.
                    new System.Collections.Generic.List<FileInfo>(directory.EnumerateFiles()).ForEach(file => file.Delete());
                    new System.Collections.Generic.List<DirectoryInfo>(directory.EnumerateDirectories()).ForEach(d => d.Delete(true));
                }
            }
            else
                directory.Create();

            // Pathes.TargetDirectory itself is passed in, so Refresh updates the cached Exists
            // value that later steps read.
            directory.Refresh();
        }
        /// <summary>
        /// Writes the Excel file from the exported references of the source project through the
        /// injected delegate. A null delegate writes nothing, but the progress step is still
        /// counted.
        /// </summary>
        private void CreateExcelFile()
        {
            if (_settings.SelectDataFormatPage_ExcelFile)
            {
                OnProgressChanged(Shell.AddOns.ExportToZip.Properties.ExportToZip.Progress_CreateExcelFile);
                // ToList hands the delegate a new list rather than the set's own collection.
                _createExcelFileViaDelegation?.Invoke(Pathes.ExcelFile.FullName, _exporterReferenceSet.References.ToList());
            }
        }
        private void CreateBibliography()
        {
            if (_settings.SelectDataFormatPage_Bibliography)
            {
                // A reference selection is composed directly from the references; any other source
                // goes through WordAddInBridge with the set's BibliographyId. In both branches one
                // progress step covers both output formats, and the PDF and Word files are each
                // written only when selected.
                switch (_settings.SelectExportSourcePage_SourceType)
                {
                    case SelectExportSourcePage_SourceType.CitaviReferenceSelection:
                        OnProgressChanged(Shell.AddOns.ExportToZip.Properties.ExportToZip.Progress_CreateBibliography);
                        var c = new BibliographyComposer(Program.Engine, _exporterReferenceSet.References);
                        if (_settings.SelectDataFormatPage_PdfFile) c.Save(Pathes.PdfFile.FullName, CompositionFileFormat.Pdf);
                        if (_settings.SelectDataFormatPage_WordFile) c.Save(Pathes.DocxFile.FullName, CompositionFileFormat.Docx);
                        break;
                    default:
                        OnProgressChanged(Shell.AddOns.ExportToZip.Properties.ExportToZip.Progress_CreateReferenceList);
                        if (_settings.SelectDataFormatPage_PdfFile) { WordAddInBridge.ExportBibliography(_project, Pathes.PdfFile.FullName, _exporterReferenceSet.BibliographyId, Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatPDF); }
                        if (_settings.SelectDataFormatPage_WordFile) { WordAddInBridge.ExportBibliography(_project, Pathes.DocxFile.FullName, _exporterReferenceSet.BibliographyId, Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatXMLDocument); }
                        break;
                }
            }
        }
        private void CreateExportGroupInSourceProject()
        {
            // Only a Word bibliography export adds this group, and it goes into the source
            // project, not into the copy.
            if (_settings.SelectExportSourcePage_SourceType == SelectExportSourcePage_SourceType.WordBibliography)
            {
                // With subdirectories the name is the title resource, an underscore and the
                // caption: title T and caption C give "T_C". Otherwise the title is used alone.
                string sourceName = _settings.ExportToSubdirectories ? Shell.AddOns.ExportToZip.Properties.ExportToZip.ExportGroup_Title + "_" + _exporterReferenceSet.Caption : Shell.AddOns.ExportToZip.Properties.ExportToZip.ExportGroup_Title;

                // The notes embed the creation date in the "g" general format, which is short date
                // plus short time.
                var group = new ImportGroup(_project, ImportGroupType.Custom)
                {
                    Notes = StringUtility.FormatString(Shell.AddOns.ExportToZip.Properties.ExportToZip.ExportGroup_Notes, _settings.CreationDate.ToString("g")),
                    Source = sourceName
                };
                _project.ImportGroups.Add(group);
                // Every exported reference is added to the new group.
                _exporterReferenceSet.References.ForEach(reference => @group.References.Add(reference));
            }
        }
        /// <summary>
        /// Returns the copied project, or null when none of attachments, Citavi file or RIS is
        /// requested.
        /// </summary>
        private async Task<Project> CreateProject(CancellationToken cancellationToken)
        {
            if (_settings.SelectAttachmentSchemaPage_ExportAttachments || _settings.SelectDataFormatPage_CitaviFile || _settings.SelectDataFormatPage_RisFile)
            {
                OnProgressChanged(Shell.AddOns.ExportToZip.Properties.ExportToZip.Progress_CollectProjectData);

                // The copy is a desktop SQLite project written to the Citavi file path and kept
                // out of the known-projects list.
                var creation = new ProjectCreationOptions
                {
                    AddToKnownProjects = false,
                    ProjectType = ProjectType.DesktopSQLite,
                    ProjectName = _project.Name,
                    ConnectionString = Pathes.CitaviFile.FullName
                };

                // Maps the copy's percentage reports onto sub-progress out of 100 under the
                // current main step.
                IProgress<PercentageAndTextProgressInfo> subprogress =
    new Progress<PercentageAndTextProgressInfo>(e => { OnSubProgressChanged(e.Percentage, 100, e.Text); });

                // A Citavi file export takes a second main progress step on top of the collection
                // step.
                if (_settings.SelectDataFormatPage_CitaviFile)
                {
                    OnProgressChanged(Shell.AddOns.ExportToZip.Properties.ExportToZip.Progress_CreateCitaviFile);
                }
                // Only the exported reference ids are copied, with new ids and without updating
                // creation and modification info. Quotations are copied when citations and the
                // Citavi file are both selected, or when attachments are exported with
                // used-knowledge-item attachments or PDF annotations; for example, Citavi file
                // off, attachments on and SaveAnnotationsInPdf on still copies them. Linked files
                // are copied and attached.
                var cloneOptions = new CitaviEntityCloneOptions
                {
                    CreateNewId = true,
                    UpdateCreationAndModificationInfo = false,
                    // Meta Data
                    CloneKnowledgeItemCategories = _settings.SelectMoreDataPage_AddCategories,
                    CloneKnowledgeItemGroups = _settings.SelectMoreDataPage_AddGroups,
                    CloneKnowledgeItemKeywords = _settings.SelectMoreDataPage_AddKeywords,
                    CloneReferenceAbstract = _settings.SelectMoreDataPage_AddAbstract,
                    CloneReferenceCategories = _settings.SelectMoreDataPage_AddCategories,
                    CloneReferenceNotes = _settings.SelectMoreDataPage_AddNotices,
                    CloneReferenceTableOfContents = _settings.SelectMoreDataPage_AddToC,
                    CloneReferenceGroups = _settings.SelectMoreDataPage_AddGroups,
                    CloneReferenceTasks = _settings.SelectMoreDataPage_AddTasks,
                    CloneQuotations = _settings.SelectMoreDataPage_AddCitations && _settings.SelectDataFormatPage_CitaviFile ||
                                      _settings.SelectAttachmentSchemaPage_ExportAttachments && (
                                            _settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions == SelectAttachmentSchemaPage_AttachmentSelectionOptions.UsedKnowledgeItemAttachments
                                            || _settings.SelectAttachmentSchemaPage_SaveAnnotationsInPdf),
                    CloneReferenceKeywords = _settings.SelectMoreDataPage_AddKeywords,
                    CloneReferenceCustomField1 = _settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field1),
                    CloneReferenceCustomField2 = _settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field2),
                    CloneReferenceCustomField3 = _settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field3),
                    CloneReferenceCustomField4 = _settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field4),
                    CloneReferenceCustomField5 = _settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field5),
                    CloneReferenceCustomField6 = _settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field6),
                    CloneReferenceCustomField7 = _settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field7),
                    CloneReferenceCustomField8 = _settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field8),
                    CloneReferenceCustomField9 = _settings.SelectMoreDataPage_FreeTextFields.HasFlag(SelectMoreDataPage_FreeTextFields.Field9),

                    TargetReferenceIds = _exporterReferenceSet.References.Select(reference => reference.Id).ToList(),


                    // Attachements
                    LinkedResourceCloneOption = LinkedResourceCloneOption.CopyAndAttachLinkedFiles,
                    CloneLocations = true,
                    CloneLinkedResourceTypes = CreateLinkedResourceTypeList()
                };

                // Newer hosts get an extra trailing false argument. This array and the type array
                // below must agree in order and length for GetMethod to find the overload and for
                // Invoke to accept the arguments.
                object[] objects = ZenlaNia.Environment.InformationalVersion > _versionOfProjectCopyAsyncParameterChanged ?
                    new object[] { creation, cloneOptions, subprogress, cancellationToken, false } :
                     new object[] { creation, cloneOptions, subprogress, cancellationToken };

                var types = ZenlaNia.Environment.InformationalVersion > _versionOfProjectCopyAsyncParameterChanged ?
                    new[] { typeof(ProjectCreationOptions), typeof(CitaviEntityCloneOptions), typeof(IProgress<PercentageAndTextProgressInfo>), typeof(CancellationToken), typeof(bool) } :
                    new[] { typeof(ProjectCreationOptions), typeof(CitaviEntityCloneOptions), typeof(IProgress<PercentageAndTextProgressInfo>), typeof(CancellationToken) };

                // Looks up CopyToNewProjectAsync by exact parameter types and awaits the
                // Task<Project> it returns as the new project.
                return await (_project.GetType().GetMethod("CopyToNewProjectAsync", types)?.Invoke(_project, objects) as Task<Project>);
            }
            return null;
        }
        private async Task CreateRis(Project project, CancellationToken cancellationToken)
        {
            if (project is null) return;

            if (_settings.SelectDataFormatPage_RisFile)
            {
                OnProgressChanged(Shell.AddOns.ExportToZip.Properties.ExportToZip.Progress_CreateRISFile);

                // The RIS transformer is disposed once the export has finished.
                using (var transformer = Program.Engine.TransformerManager.GetById(Transformer.RISTransformerId))
                {
                    // With ExcludeParentReferences set, only references of the copy that share a
                    // StaticId with an exported reference are written; otherwise every reference
                    // in the copy is written.
                    var property = new FileExportDataExchangeProperty
                    {
                        Transformer = transformer,
                        ExportReferences = _settings.SelectDataFormatPage_RisFile_ExcludeParentReferences ?
                            // export all reference that are / aren't member of the sub project
                             project.References.Where(reference => reference.StaticIds.Any(staticId => _exporterReferenceSet.References.Any(r => r.StaticIds.Contains(staticId)))).ToList() :
                            // export all references in the sub project
                            project.References.ToList()
                    };

                    var risExporter = new ZenlaNia.Citavi.DataExchange.Exporter();

                    IProgress<PercentageAndTextProgressInfo> subprogress =
                          new Progress<PercentageAndTextProgressInfo>(e => { OnSubProgressChanged(e.Percentage, 100, e.Text); });

                    // FileMode.CreateNew throws an IOException if the RIS file already exists,
                    // which ends the run as Errored through the catch in RunAsync.
                    using (var fileStream = new FileStream(Pathes.RisFile.FullName, FileMode.CreateNew, FileAccess.Write))
                        await risExporter.RunAsync(property, fileStream, cancellationToken, subprogress);
                }
            }
        }
        private void CreateZip(CancellationToken cancellationToken)
        {
            // Only the ZIP target builds an archive; other targets keep the directory as the
            // result.
            if (_settings.SelectExportTargetPage_TargetOptions == SelectExportTargetPage_Options.ZIP)
            {
                OnProgressChanged(Shell.AddOns.ExportToZip.Properties.ExportToZip.Progress_CreateZipFile);

                // The archive's parent directory is created if missing but not cleared, and no
                // extra progress step is used.
                var directory = new DirectoryInfo(Path.GetDirectoryName(Pathes.ZipFile.FullName));
                CreateDirectory(directory, false, true);

                // An old archive is deleted first, because opening in Create mode does not
                // overwrite an existing file.
                if (Pathes.ZipFile.Exists)
                    Pathes.ZipFile.Delete();

                // Packs the target directory and passes the token plus OnSubProgressChanged, so
                // packing reports sub-progress and receives cancellation.
                using (var archive = System.IO.Compression.ZipFile.Open(Pathes.ZipFile.FullName, System.IO.Compression.ZipArchiveMode.Create))
                    archive.CreatEntryFromDirectory(Pathes.TargetDirectory.FullName, cancellationToken, OnSubProgressChanged);
            }
        }
        /// <summary>
        /// Sets the appropriate LinkedResource types according to the user preferences
        /// </summary>
        /// <returns></returns>
        private List<LinkedResourceType> CreateLinkedResourceTypeList()
        {
            // Example: attachments on and web locations off give AbsoluteFileUri, RelativeFileUri
            // and AttachmentFile; both off give an empty list.
            List<LinkedResourceType> cloneList = new List<LinkedResourceType>();
            if (_settings.SelectAttachmentSchemaPage_ExportAttachments)
            {
                cloneList.Add(LinkedResourceType.AbsoluteFileUri);
                cloneList.Add(LinkedResourceType.RelativeFileUri);
                cloneList.Add(LinkedResourceType.AttachmentFile);
            }
            if (_settings.SelectMoreDataPage_AddLocationsInWeb)
            {
                cloneList.Add(LinkedResourceType.RemoteUri);
                cloneList.Add(LinkedResourceType.ProjectCover);
            }
            return cloneList;
        }
        private void CloseProject(Project project)
        {
            if (project is null)
            {
                return;
            }
            // The close step is counted only when a project exists.
            OnProgressChanged(Properties.ExportToZip.Progress_CloseProject);
            project?.Close();
        }
        private async Task ConvertLinkedAttachements(Project project)
        {
            if (project is null) return;

            // Selects AttachmentFile and AttachmentRemote resources of locations, references and
            // knowledge items. Select is lazy, so the AttachLinkedFileAsync calls start only when
            // Task.WhenAll enumerates them, and they are then awaited together.
            IEnumerable<Task> tasks = project
                .GetLinkedResources(typeof(Location), typeof(Reference), typeof(KnowledgeItem)).Where(linkedResource => linkedResource.LinkedResourceType == LinkedResourceType.AttachmentFile || linkedResource.LinkedResourceType == LinkedResourceType.AttachmentRemote)
                .Select(linkedResource => linkedResource.AttachLinkedFileAsync(false));

            // WhenAll waits for every call. If any fail, the await rethrows after all have
            // finished, and the run ends through the catch in RunAsync.
            await Task.WhenAll(tasks);
        }
        private void CheckIfLinkedResourcesExistAndLog(Project project)
        {
            if (project is null) return;
            // Skipped when no copy exists or attachments are not exported.
            if (!_settings.SelectAttachmentSchemaPage_ExportAttachments) return;

            OnProgressChanged(Properties.ExportToZip.Progress_CheckProject);


            List<Location> linkedResources = project
                .AllLocations.Where(location => location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile)
                .ToList();

            // Nothing is logged when no location has an AttachmentFile address.
            if (linkedResources.Count == 0) return;

            // Each address is resolved to a local path, and one error entry lists all of them, one
            // per line.
            List<string> locationPaths = linkedResources.Select(location => UriUtility.GetLocalPathSafe(location.Address.Resolve())).ToList();

            LoggerEx.Error2(_logger, Properties.ExportToZip.ExportLinkedAttachmentsFailedMessage, StringUtility.FormatString(Properties.ExportToZip.ExportLinkedAttachmentsFailedDescription, string.Join("\n", locationPaths)), nameof(CheckIfLinkedResourcesExistAndLog));
        }

        #endregion
        #region Methods




        #region Public

        /// <summary>
        /// Runs the export into the target directory.
        /// </summary>
        public async Task<ExporterResult> RunAsync(CancellationToken cancellationToken)
        {
            // Declared outside the try blocks so both finally blocks can dispose it.
            Project project = null;
            try
            {
                // ClonePool.Reset runs first, before any step that copies.
                ClonePool.Reset();
                // Empties or creates the target directory, so files from an earlier run do not end
                // up in this export.
                CreateDirectory(Pathes.TargetDirectory);

                // Excel and bibliography files come from the source project, so they do not wait
                // for the copy.
                CreateExcelFile();
                CreateBibliography();

                cancellationToken.ThrowIfCancellationRequested();

                // The import group is added before the copy is made.
                CreateExportGroupInSourceProject();
                cancellationToken.ThrowIfCancellationRequested();

                // Exceptions thrown up to here, other than cancellation, are not caught in this
                // method and reach the caller.
                project = await CreateProject(cancellationToken);

                try
                {
                    // Background work on the fresh copy is awaited and saved before linked
                    // attachments are converted.
                    OnProgressChanged(Properties.ExportToZip.Progress_WaitOfBackgroundTasks);
                    await project.WaitUntilAllBackgroundTasksCompletedAsync();
                    await project.TrySaveAsync(cancellationToken);

                    // Linked attachment files are attached and saved before cleaning starts.
                    await ConvertLinkedAttachements(project);
                    await project.TrySaveAsync(cancellationToken);

                    await PreCleanProjectAsync(project, cancellationToken);
                    await project.TrySaveAsync(cancellationToken);
                    cancellationToken.ThrowIfCancellationRequested();

                    // PDFs are processed before renaming, so they are written under their old
                    // names and renamed afterwards.
                    await ExportAttachmentsAsync(project);
                    cancellationToken.ThrowIfCancellationRequested();
                    RenameAttachments(project);
                    cancellationToken.ThrowIfCancellationRequested();

                    await project.TrySaveAsync(cancellationToken);

                    // Background tasks are awaited again after post-cleaning, before the next
                    // save.
                    await PostCleanProjectAsync(project, cancellationToken);
                    await project.WaitUntilAllBackgroundTasksCompletedAsync();

                    cancellationToken.ThrowIfCancellationRequested();
                    await project.TrySaveAsync(cancellationToken);

                    // The check runs after renaming and cleaning, so it sees the copy's final
                    // attachment state.
                    CheckIfLinkedResourcesExistAndLog(project);

                    cancellationToken.ThrowIfCancellationRequested();
                    // The RIS file is written from the cleaned copy before unexported locations
                    // are removed.
                    await CreateRis(project, cancellationToken);

                    cancellationToken.ThrowIfCancellationRequested();
                    await PostCleanupLocationAsync(project, cancellationToken);
                    await project.TrySaveAsync(cancellationToken);

                    // The copy is closed and the variable cleared before RemoveUnusedData, which
                    // may delete the Citavi file and move its attachments folder. The null also
                    // stops the finally blocks from disposing the closed project.
                    CloseProject(project);
                    project = null;
                    RemoveUnusedData();
                    cancellationToken.ThrowIfCancellationRequested();
                    // Zipping comes last, so the archive contains the finished directory.
                    CreateZip(cancellationToken);
                }
                catch (OperationCanceledException e)
                {
                    // Cancellation is rethrown so the outer catch turns it into Canceled.
                    throw e;
                }
                catch (Exception e)
                {
                    // Any other failure in the steps above is logged, raised and returned as
                    // Errored; both finally blocks still run.
                    Exception unhandledException = e;
                    LoggerEx.Error2(_logger, Shell.AddOns.ExportToZip.Properties.ExportToZip.UnhandledExceptionMessage, unhandledException.ToString(), nameof(RunAsync));
                    OnExceptionRaised(unhandledException);
                    return ExporterResult.Errored;
                }
                finally
                {
                    // Disposes the copy when an exception left it open.
                    project?.Dispose();
                    project = null;
                }
            }
            catch (OperationCanceledException)
            {
                // Covers cancellation from every step, including those before the copy is made.
                return ExporterResult.Canceled;
            }
            finally
            {
                project?.Dispose();
                // RemoveTempDirectory runs on completion, error and cancellation. Its failures are
                // only reported through ExceptionRaised, so they do not change the result.
                try { RemoveTempDirectory(); }
                catch (Exception e)
                {
                    Exception unhandledException = e;
                    OnExceptionRaised(unhandledException);
                }
            }
            // Reached only when no step threw.
            return ExporterResult.Completed;
        }
        /// <summary>
        /// Deletes the target directory, trying up to five times.
        /// </summary>
        public async Task ResetAsync()
        {
            // Refresh drops the cached Exists value before the loop reads it.
            Pathes.TargetDirectory.Refresh();

            // Up to five attempts. The loop ends as soon as Exists is false, and a failed delete
            // waits 5 ms before the next try. After the fifth attempt the method returns without
            // throwing, even if the directory remains.
            for (int i = 0; i < 5; i++)
            {
                if (Pathes.TargetDirectory.Exists)
                {
                    try
                    {
                        Pathes.TargetDirectory.Delete(true);
                    }
                    catch (Exception)
                    {
                        await Task.Delay(5);
                    }
                }
                else
                {
                    break;
                }
            }
        }

        private async Task ExportAnnotationsAsync(List<Location> pdfLocation)
        {
            // Every PDF location enters the statistics first; nothing more happens unless
            // annotations or metadata are to be written.
            _statistics.Locations.AddRange(pdfLocation);
            if (_settings.SelectAttachmentSchemaPage_SaveAnnotationsInPdf || _settings.SelectAttachmentSchemaPage_UpdateMetadatainPdf)
            {
                // Existing Square annotations are deleted before writing. Citavi annotations are
                // written only when SaveAnnotationsInPdf is set, and metadata only when
                // UpdateMetadatainPdf is set.
                var exportOptions = new PdfExportOptions
                {
                    DeleteExistingAnnotations = true,
                    DeleteExistingAnnotationTypes = new AnnotType[] { AnnotType.Square },
                    ExportCitaviAnnotations = _settings.SelectAttachmentSchemaPage_SaveAnnotationsInPdf,
                    ExportDocumentAnnotations = true,
                    UpdateMetadata = _settings.SelectAttachmentSchemaPage_UpdateMetadatainPdf
                };


                foreach (var location in pdfLocation)
                {
                    try
                    {
                        // The method name depends on the host version. A method that returns no
                        // Task, or is not found, leaves nothing to await.
                        string methodName = ZenlaNia.Environment.InformationalVersion > _versionOfExportPdfMethodeNameChanged ? "ExportPdfAsync" : "ExportPdf";
                        if (location.GetType().GetMethod(methodName, new[] { typeof(PdfExportOptions) })?.Invoke(location, new object[] { exportOptions }) is Task task)
                        {
                            await task;
                        }
                    }
                    catch (FileNotFoundException exception)
                    {
                        // Every failure removes the location from the statistics, logs it with a
                        // message for its exception type, raises ExceptionRaised and moves on to
                        // the next location. FileNotFoundException must stay above IOException,
                        // from which it derives.
                        _statistics.Locations.Remove(location);
                        LoggerEx.Error2(_logger, location.ToMessageString(), StringUtility.FormatString(ZenlaNia.Resources.Strings.PdfExport_LocationFileNotFound, UriUtility.GetLocalPathSafe(location.Address.Resolve())), nameof(ExportAnnotationsAsync));
                        OnExceptionRaised(exception);
                    }
                    catch (InvalidOperationException exception)
                    {
                        _statistics.Locations.Remove(location);
                        LoggerEx.Error2(_logger, location.ToMessageString(), ZenlaNia.Resources.Strings.PdfExport_InvalidOperationException, nameof(ExportAnnotationsAsync));
                        OnExceptionRaised(exception);
                    }
                    catch (InvalidDataException exception)
                    {
                        _statistics.Locations.Remove(location);
                        LoggerEx.Error2(_logger, location.ToMessageString(), ZenlaNia.Resources.Strings.PdfExport_InvalidDataException, nameof(ExportAnnotationsAsync));
                        OnExceptionRaised(exception);
                    }
                    catch (DocumentPermissionViolationException exception)
                    {
                        _statistics.Locations.Remove(location);
                        // FindDescription turns the violated permissions into text for the log
                        // message.
                        var permissionsDescription = exception.ViolationPermissions.FindDescription();
                        LoggerEx.Error2(_logger, location.ToMessageString(), StringUtility.FormatString(ZenlaNia.Resources.Strings.PdfExport_DocumentPermissionViolationException, permissionsDescription), nameof(ExportAnnotationsAsync));
                        OnExceptionRaised(exception);
                    }
                    catch (DocumentSecurityException exception)
                    {
                        _statistics.Locations.Remove(location);
                        LoggerEx.Error2(_logger, location.ToMessageString(), ZenlaNia.Resources.Strings.PdfExport_DocumentSecurityException, nameof(ExportAnnotationsAsync));
                        OnExceptionRaised(exception);
                    }
                    catch (IOException exception)
                    {
                        _statistics.Locations.Remove(location);
                        LoggerEx.Error2(_logger, location.ToMessageString(), exception.Message, nameof(ExportAnnotationsAsync));
                        OnExceptionRaised(exception);
                    }
                    catch (Exception exception)
                    {
                        // Any other exception is handled the same way, using its own message.
                        _statistics.Locations.Remove(location);
                        LoggerEx.Error2(_logger, location.ToMessageString(), exception.Message, nameof(ExportAnnotationsAsync));
                        OnExceptionRaised(exception);
                    }
                }
            }
        }
        private async Task ExportAttachmentsAsync(Project project)
        {
            if (project is null) return;
            if (_settings.SelectAttachmentSchemaPage_ExportAttachments)
            {
                OnProgressChanged(Properties.ExportToZip.Progress_ExportAttachments);
                // Only locations whose file extension is .pdf are processed.
                List<Location> pdfLocation = project.AllLocations.FilterByFileExtension(".pdf").ToList();

                await ExportAnnotationsAsync(pdfLocation);
            }
        }
        private void RemoveUnusedData()
        {
            OnProgressChanged(Properties.ExportToZip.Progress_RemoveUnusedData);
            // ClearSafe runs before any directory is moved or deleted.
            _recycleBin.ClearSafe();

            // Without a Citavi file, the copy's database file is deleted. Its attachment folder
            // becomes "Attachments" when attachments were exported and is deleted otherwise, and
            // covers are dropped even when AddCover is set.
            if (_settings.SelectDataFormatPage_CitaviFile == false)
            {
                if (Pathes.CitaviFile.Exists) Pathes.CitaviFile.Delete();
                DirectoryInfo attachments = new DirectoryInfo(Path.Combine(Pathes.TargetDirectory.FullName, "Citavi Attachments"));
                if (attachments.Exists)
                {
                    if (_settings.SelectAttachmentSchemaPage_ExportAttachments)
                        attachments.MoveTo(Path.Combine(Pathes.TargetDirectory.FullName, "Attachments"));
                    else
                        attachments.Delete(true);
                }
                Pathes.TargetDirectory.DeleteSubDirectory("Covers");
            }

            // Covers are also removed when no cover was requested.
            if (_settings.SelectMoreDataPage_AddCover == false)
            {
                Pathes.TargetDirectory.DeleteSubDirectory("Covers");
            }

            // The Citavi attachment folder is removed when attachments, citations and covers are
            // all off.
            if (!_settings.SelectAttachmentSchemaPage_ExportAttachments && !_settings.SelectMoreDataPage_AddCitations && !_settings.SelectMoreDataPage_AddCover)
            {
                Pathes.TargetDirectory.DeleteSubDirectory("Citavi Attachments");
            }

            // The RecycleBin subdirectory is always deleted, and the final Refresh updates the
            // cached state.
            Pathes.TargetDirectory.DeleteSubDirectory("RecycleBin");
            Pathes.TargetDirectory.Refresh();
        }
        private void RemoveTempDirectory()
        {
            // For the ZIP target the directory is deleted from the finally block of RunAsync,
            // whatever the result; other targets keep it.
            if (_settings.SelectExportTargetPage_TargetOptions == SelectExportTargetPage_Options.ZIP)
            {
                Pathes.TargetDirectory.Refresh();
                if (Pathes.TargetDirectory.Exists)
                    Pathes.TargetDirectory.Delete(true);
            }
        }

        private void RenameFileNamesViaAddingTocNumber(Project project)
        {
            // Applies only when the source project is assigned to a Word bibliography that uses
            // numbered in-text citations and TOC numbering is switched on.
            if(WordAddInBridge.IsProjectAssigned(_project))
            {
                WordBibliographyDetails wordBibliographyDetails = WordAddInBridge.GetBibliographyDetails(_project);
                if (_settings.SelectAttachmentSchemaPage_AddTocEntryNumber && wordBibliographyDetails != null && wordBibliographyDetails.CitationSystem == CitationSystem.InTextReferenceNumber)
                {
                    foreach (Location location in project.AllLocations.FilterByPathExisting().ToList())
                    {
                        // The bibliography is looked up for each location; if it is missing, the
                        // loop stops and no file is renamed.
                        WordBibliographyInfo wordBibliographyInfo=wordBibliographyDetails.Bibliographies.FirstOrDefault(bib => bib.Id.Equals(_exporterReferenceSet.BibliographyId));
                        if (wordBibliographyInfo is null)
                        {
                            break;
                        }
                        
                        // Takes the first citation whose source reference matches this location's
                        // reference by StaticIds.
                        var wordBibliographyCitationInfo = wordBibliographyInfo.BibliographyCitations.FirstOrDefault(cit => this.FindSourceReference(cit, location));
                        // Locations without a non-blank bibliography number keep their name.
                        if (string.IsNullOrEmpty(wordBibliographyCitationInfo?.NumberInBibliography) || string.IsNullOrWhiteSpace(wordBibliographyCitationInfo?.NumberInBibliography))
                            continue;
                        else
                        {
                            string fileName = Path.GetFileName(UriUtility.GetLocalPathSafe(location.Address.Resolve()));
                            string extension = Path.GetExtension(UriUtility.GetLocalPathSafe(location.Address.Resolve()));
                            // The new name is the number with "." replaced by an empty string,
                            // then the separator, then the current file name, with the extension
                            // set again. Example: number "12.", separator "_" and file "Smith.pdf"
                            // give "12_Smith.pdf".
                            string newFileName = Path.ChangeExtension(wordBibliographyCitationInfo.NumberInBibliography.ReplaceAll(".", string.Empty) + _settings.SelectAttachmentSchemaPage_BibliographyNumberSeparatorCharacters + fileName, extension);
                            try
                            {
                                // Rename failures are logged and raised for each location, and
                                // renaming continues with the next one.
                                location.Address.Rename(newFileName);
                            }
                            catch (FileNotFoundException exception)
                            {
                                LoggerEx.Error2(_logger, location.ToMessageString(), StringUtility.FormatString(ZenlaNia.Resources.Strings.PdfExport_LocationFileNotFound, UriUtility.GetLocalPathSafe(location.Address.Resolve())), nameof(RenameFileNamesViaAddingTocNumber));
                                OnExceptionRaised(exception);
                            }
                            catch (InvalidOperationException exception)
                            {
                                LoggerEx.Error2(_logger, location.ToMessageString(), ZenlaNia.Resources.Strings.PdfExport_InvalidOperationException, nameof(RenameFileNamesViaAddingTocNumber));
                                OnExceptionRaised(exception);
                            }
                            catch (InvalidDataException exception)
                            {
                                LoggerEx.Error2(_logger, location.ToMessageString(), ZenlaNia.Resources.Strings.PdfExport_InvalidDataException, nameof(RenameFileNamesViaAddingTocNumber));
                                OnExceptionRaised(exception);
                            }
                            catch (DocumentPermissionViolationException exception)
                            {
                                var permissionsDescription = exception.ViolationPermissions.FindDescription();
                                LoggerEx.Error2(_logger, location.ToMessageString(), StringUtility.FormatString(ZenlaNia.Resources.Strings.PdfExport_DocumentPermissionViolationException, permissionsDescription), nameof(RenameFileNamesViaAddingTocNumber));
                                OnExceptionRaised(exception);
                            }
                            catch (DocumentSecurityException exception)
                            {
                                LoggerEx.Error2(_logger, location.ToMessageString(), ZenlaNia.Resources.Strings.PdfExport_DocumentSecurityException, nameof(RenameFileNamesViaAddingTocNumber));
                                OnExceptionRaised(exception);
                            }
                            catch (IOException exception)
                            {
                                LoggerEx.Error2(_logger, location.ToMessageString(), exception.Message, nameof(RenameFileNamesViaAddingTocNumber));
                                OnExceptionRaised(exception);
                            }
                            catch (Exception exception)
                            {
                                LoggerEx.Error2(_logger, location.ToMessageString(), exception.Message, nameof(RenameFileNamesViaAddingTocNumber));
                                OnExceptionRaised(exception);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the citation's reference exists in the source project and every
        /// StaticId of the location's reference is among its StaticIds. A location reference with
        /// no StaticIds matches any citation whose reference exists, because All is true on an
        /// empty sequence.
        /// </summary>
        private bool FindSourceReference(WordBibliographyCitationInfo wordBibliographyCitationInfo, Location location)
        {
            Reference sourceReference = _project.References.FirstOrDefault(sr => sr.Id == wordBibliographyCitationInfo.ReferenceId);
            if(sourceReference!=null)
            {
                return location.Reference.StaticIds.All(id => sourceReference.StaticIds.Contains(id));
            }
            else return false;
        }

        private void RenameAttachments(Project project)
        {
            if (project is null) return;
            if (!_settings.SelectAttachmentSchemaPage_ExportAttachments) return;

            OnProgressChanged(Properties.ExportToZip.Progress_RenameAttachments);

            // Any of the six template options selects template renaming; otherwise the short title
            // is used.
            bool documentNamesViaTemplate =
                       _settings.SelectAttachmentSchemaPage_RenameAttachmentsByAuthorYearTitle ||
                       _settings.SelectAttachmentSchemaPage_RenameAttachmentsByAuthorTitle ||
                       _settings.SelectAttachmentSchemaPage_RenameAttachmentsByAuthorYear ||
                       _settings.SelectAttachmentSchemaPage_RenameAttachmentsByTitle ||
                       _settings.SelectAttachmentSchemaPage_RenameAttachmentsViaTemplate ||
                       _settings.SelectAttachmentSchemaPage_RenameAttachmentsViaCustomTemplate;

            if(documentNamesViaTemplate)
            {
                RenameFileNamesViaTemplate(project);
            }
            else
            {
                RenameFileNamesViaShortTitle(project);
            }
            // The TOC number is added after the first rename, so it prefixes the new name.
            // Example: a short-title rename gives "Smith 2020.pdf", then number 3 and separator
            // "_" give "3_Smith 2020.pdf".
            if(_settings.SelectAttachmentSchemaPage_AddTocEntryNumber)
            {
                RenameFileNamesViaAddingTocNumber(project);
            }
        }

        private void RenameFileNamesViaTemplate(Project project)
        {
            // The assistant starts with no references and loads its key templates from the file at
            // the configured path.
            var ckManager = new CitationKeyAssistant(new List<Reference>(), new KeyTemplateCollection());
            ckManager.KeyTemplates.Import(_settings.SelectAttachmentSchemaPage_RenameTemplatePath);

            foreach (var location in project.AllLocations.FilterByPathExisting().ToList())
            {
                // The template is picked by reference type id. The name is built outside the try
                // block, so a failure there leaves the loop and ends the run in the catch of
                // RunAsync.
                string keyName = ckManager.GenerateTemplatePreview(ckManager.KeyTemplates[location.Reference.ReferenceType.ReferenceTypeId], location.Reference).GetValidFileName();
                string extension = Path.GetExtension(UriUtility.GetLocalPathSafe(location.Address.Resolve()));
                // The original extension is kept.
                string newFileName = keyName.AddExtension(extension);
                try
                {
                    // Rename failures are logged and raised for each location, and renaming
                    // continues with the next one.
                    location.Address.Rename(newFileName);
                }
                catch (FileNotFoundException exception)
                {
                    LoggerEx.Error2(_logger, location.ToMessageString(), StringUtility.FormatString(ZenlaNia.Resources.Strings.PdfExport_LocationFileNotFound, UriUtility.GetLocalPathSafe(location.Address.Resolve())), nameof(RenameFileNamesViaTemplate));
                    OnExceptionRaised(exception);
                }
                catch (InvalidOperationException exception)
                {
                    LoggerEx.Error2(_logger, location.ToMessageString(), ZenlaNia.Resources.Strings.PdfExport_InvalidOperationException, nameof(RenameFileNamesViaTemplate));
                    OnExceptionRaised(exception);
                }
                catch (InvalidDataException exception)
                {
                    LoggerEx.Error2(_logger, location.ToMessageString(), ZenlaNia.Resources.Strings.PdfExport_InvalidDataException, nameof(RenameFileNamesViaTemplate));
                    OnExceptionRaised(exception);
                }
                catch (DocumentPermissionViolationException exception)
                {
                    var permissionsDescription = exception.ViolationPermissions.FindDescription();
                    LoggerEx.Error2(_logger, location.ToMessageString(), StringUtility.FormatString(ZenlaNia.Resources.Strings.PdfExport_DocumentPermissionViolationException, permissionsDescription), nameof(RenameFileNamesViaTemplate));
                    OnExceptionRaised(exception);
                }
                catch (DocumentSecurityException exception)
                {
                    LoggerEx.Error2(_logger, location.ToMessageString(), ZenlaNia.Resources.Strings.PdfExport_DocumentSecurityException, nameof(RenameFileNamesViaTemplate));
                    OnExceptionRaised(exception);
                }
                catch (IOException exception)
                {
                    LoggerEx.Error2(_logger, location.ToMessageString(), exception.Message, nameof(RenameFileNamesViaTemplate));
                    OnExceptionRaised(exception);
                }
                catch (Exception exception)
                {
                    LoggerEx.Error2(_logger, location.ToMessageString(), exception.Message, nameof(RenameFileNamesViaTemplate));
                    OnExceptionRaised(exception);
                }
            }
        }

        private void RenameFileNamesViaShortTitle(Project project)
        {
            // Each location with an existing file is considered; ToList fixes the sequence before
            // any file is renamed.
            foreach (Location location in project.AllLocations.FilterByPathExisting().ToList())
            {
                string currentNameOfFile = UriUtility.GetLocalPathSafe(location.Address.Resolve());
                string currentFileName = Path.GetFileNameWithoutExtension(currentNameOfFile);
                string escapedShortTitle = Regex.Escape(location.Reference.ShortTitle ?? string.Empty);
                // Files whose name already ends with the short title, optionally followed by
                // spaces and a bracketed number, are left alone. Example: short title "Smith 2020"
                // skips both "Smith 2020" and "Smith 2020 (2)". A null or empty short title gives
                // a pattern that matches every name, so such files are never renamed.
                if (Regex.IsMatch(currentFileName, "(" + escapedShortTitle + "|" + escapedShortTitle + "[ ]*[\\([0-9]*\\)]*)$"))
                {
                    continue;
                }

                string documentName = location.Reference.ShortTitle.GetValidFileName();
                // The extension comes from the address cast to string, not from the resolved local
                // path.
                string extension = Path.GetExtension((string)location.Address);
                string newFileName = documentName.AddExtension(extension);
                try
                {
                    location.Address.Rename(newFileName);
                    var newPath = UriUtility.GetLocalPathSafe(location.Address.Resolve());
                    // The recycle bin entry for the new path is removed, compared
                    // case-insensitively, so the renamed file is no longer queued when
                    // RemoveUnusedData clears the bin.
                    _recycleBin.RemoveAll(file => file.FullName.Equals(newPath, System.StringComparison.OrdinalIgnoreCase));
                }
                catch (FileNotFoundException exception)
                {
                    LoggerEx.Error2(_logger, location.ToMessageString(), StringUtility.FormatString(ZenlaNia.Resources.Strings.PdfExport_LocationFileNotFound, UriUtility.GetLocalPathSafe(location.Address.Resolve())), nameof(RenameFileNamesViaShortTitle));
                    OnExceptionRaised(exception);
                }
                catch (InvalidOperationException exception)
                {
                    LoggerEx.Error2(_logger, location.ToMessageString(), ZenlaNia.Resources.Strings.PdfExport_InvalidOperationException, nameof(RenameFileNamesViaShortTitle));
                    OnExceptionRaised(exception);
                }
                catch (InvalidDataException exception)
                {
                    LoggerEx.Error2(_logger, location.ToMessageString(), ZenlaNia.Resources.Strings.PdfExport_InvalidDataException, nameof(RenameFileNamesViaShortTitle));
                    OnExceptionRaised(exception);
                }
                catch (DocumentPermissionViolationException exception)
                {
                    var permissionsDescription = exception.ViolationPermissions.FindDescription();
                    LoggerEx.Error2(_logger, location.ToMessageString(), StringUtility.FormatString(ZenlaNia.Resources.Strings.PdfExport_DocumentPermissionViolationException, permissionsDescription), nameof(RenameFileNamesViaShortTitle));
                    OnExceptionRaised(exception);
                }
                catch (DocumentSecurityException exception)
                {
                    LoggerEx.Error2(_logger, location.ToMessageString(), ZenlaNia.Resources.Strings.PdfExport_DocumentSecurityException, nameof(RenameFileNamesViaShortTitle));
                    OnExceptionRaised(exception);
                }
                catch (IOException exception)
                {
                    LoggerEx.Error2(_logger, location.ToMessageString(), exception.Message, nameof(RenameFileNamesViaShortTitle));
                    OnExceptionRaised(exception);
                }
                catch (Exception exception)
                {
                    LoggerEx.Error2(_logger, location.ToMessageString(), exception.Message, nameof(RenameFileNamesViaShortTitle));
                    OnExceptionRaised(exception);
                }
            }
        }

        #endregion

        #endregion
        #region Properties
        /// <summary>
        /// Gets the pathes of the current exporter instance.
        /// </summary>
        public ExporterPathes Pathes { get; }

        #endregion
    }
}
