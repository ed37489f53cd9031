/*
 * Exports the attached PDF files of a set of locations with their annotations, either in place or
 * into a target directory. PdfExportInfo maps each location to a password and holds the target
 * options. RunAsync walks that map, reports progress and skips non-PDF files. Each per-location
 * failure goes to the BatchLogger and telemetry, and the loop goes on, so one bad file does not
 * stop the batch. Cancellation is checked before each entry and rethrown. Only one export may run
 * at a time.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Logging;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
    public class PdfExportBackgroundTask : BackgroundTask
    {
        public override AllowedNumberOfParallelTasksBehavior AllowedNumberOfParallelTasksBehavior => AllowedNumberOfParallelTasksBehavior.ProjectSpecific;
        public BatchLogger Logger { get; private set; }

        public PdfExportInfo ExportInfo { get; private set; }

        #region Constructors
        public override int AllowedNumberOfParallelTasks => 1;

        public override string ShortName => Strings.PdfExportBackgroundTask_ShortName;

        /// <summary>
        /// The project is taken from the first location key. An empty Files map gives a default
        /// pair with a null key, so the project is null.
        /// </summary>
        public override Project Project => ExportInfo.Files?.FirstOrDefault().Key?.Project;

        public override ProjectCloseBehaviorWhenFaulted ProjectCloseBehaviorWhenFaulted => ProjectCloseBehaviorWhenFaulted.Warning;

        /// <summary>
        /// LongName dereferences Project, so it needs a non-empty Files map.
        /// </summary>
        public override string LongName => Project.ShortName;

        public PdfExportBackgroundTask(PdfExportInfo exportInfo, BatchLogger logger, Project project)
        {
            Project = project;
            Logger = logger;
            ExportInfo = exportInfo;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Builds log entries such as "ShortTitle [#Id] &gt; FullName".
        /// </summary>
        private string LocationToMessageString(Location location) => $"{location.Reference.ShortTitle} [#{location.Reference.Id}] > {location.FullName}";

        protected override async Task RunAsync()
        {
            try
            {
                // fullCount includes entries that are not attached or not PDFs, so the reported
                // progress may end below 100.
                var fullCount = ExportInfo.Files.Count;
                int counter = 0;

                ReportProgress(1, Strings.PdfExportPreperationText);

                foreach (var pair in ExportInfo.Files)
                {
                    CancellationToken.ThrowIfCancellationRequested();
                    var location = pair.Key;
                    try
                    {
                        // Entries without the Attached flag are skipped without a log entry and
                        // without counting toward progress.
                        if (location.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached))
                        {
                            // Progress is taken before the increment, e.g. 3 of 10 done gives 30,
                            // and the first entry gives Max(1, 0) = 1.
                            ReportProgress(Math.Max(1, counter * 100 / fullCount), Strings.PdfExportFilePreperationText);
                            counter++;
                            string name = null;
                            // Remote attachments are cached and their attributes fetched so the
                            // stored file name is known; file-based types take the name from the
                            // resolved local path.
                            switch (location.Address.LinkedResourceType)
                            {
                                case LinkedResourceType.AttachmentRemote:
                                    await location.Address.CacheAsync();
                                    await location.Address.FetchAttributesAsync(CancellationToken);
                                    name = location.Address.Properties.FileName;
                                    break;

                                case LinkedResourceType.AttachmentFile:
                                case LinkedResourceType.AbsoluteFileUri:
                                case LinkedResourceType.RelativeFileUri:
                                    name = Path.GetFileName(UriUtility.GetLocalPathSafe(location.Address.Resolve()));
                                    break;
                            }
                            // Non-PDF files are skipped after the counter has moved, so they still
                            // advance progress.
                            if (!Path.GetExtension(name).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }
                            // The value is capped at 99, e.g. 10 of 10 gives 99 instead of 100.
                            ReportProgress(Math.Max(1, Math.Min(99, counter * 100 / fullCount)), StringUtility.FormatString(Strings.PdfExportProgressText, name));
                            // Widget annotations are deleted before the export. The password comes
                            // from the map entry, and metadata is updated only when ExportMetadata
                            // is set.
                            PdfExportOptions options = new PdfExportOptions()
                            {
                                ExportCitaviAnnotations = true,
                                DeleteExistingAnnotations = true,
                                DeleteExistingAnnotationTypes = new AnnotType[] { AnnotType.Widget },
                                ExportDocumentAnnotations = true,
                                Password = pair.Value,
                                UpdateMetadata = ExportInfo.ExportMetadata
                            };
                            if (ExportInfo.ExportToSameFile)
                            {
                                // This overwrites TargetDirectory on the shared ExportInfo, and
                                // the value stays for all later entries.
                                ExportInfo.TargetDirectory = Project.Addresses.AttachmentsFolderPath;
                                await location.ExportPdfAsync(options);
                            }
                            else
                            {
                                // Rename picks a unique path in the target directory, and other
                                // actions combine directory and name. Only the Overwrite action
                                // passes true for replacing an existing file.
                                if (ExportInfo.ExportFileAction == PdfExportFileAction.Rename)
                                {
                                    name = Path2.GetUniqueFilePath(new DirectoryInfo(ExportInfo.TargetDirectory), name);
                                }
                                else
                                {
                                    name = Path.Combine(ExportInfo.TargetDirectory, name);
                                }

                                await location.ExportPdfAsync(name, options, ExportInfo.ExportFileAction == PdfExportFileAction.Overwrite);
                            }
                        }
                    }
                    catch (FileNotFoundException ex1)
                    {
                        Logger.Error(LocationToMessageString(location), StringUtility.FormatString(Strings.PdfExport_LocationFileNotFound, UriUtility.GetLocalPathSafe(location.Address.Resolve())));
                        Telemetry.TrackException(ex1, SeverityLevel.Error);
                        continue;
                    }
                    catch (InvalidOperationException ex2)
                    {
                        Logger.Error(LocationToMessageString(location), Strings.PdfExport_InvalidOperationException);
                        Telemetry.TrackException(ex2, SeverityLevel.Error);
                        continue;
                    }
                    catch (InvalidDataException ex3)
                    {
                        Logger.Error(LocationToMessageString(location), Strings.PdfExport_InvalidDataException);
                        Telemetry.TrackException(ex3, SeverityLevel.Error);
                        continue;
                    }
                    catch (DocumentPermissionViolationException ex4)
                    {
                        var permissions = ex4.ViolationPermissions.FindDescription();
                        Logger.Error(LocationToMessageString(location), StringUtility.FormatString(Strings.PdfExport_DocumentPermissionViolationException, permissions));
                        Telemetry.TrackException(ex4, SeverityLevel.Error);
                        continue;
                    }
                    catch (DocumentSecurityException ex5)
                    {
                        Logger.Error(LocationToMessageString(location), Strings.PdfExport_DocumentSecurityException);
                        Telemetry.TrackException(ex5, SeverityLevel.Error);
                        continue;
                    }
                    catch (IOException ex6)
                    {
                        Logger.Error(LocationToMessageString(location), ex6.Message);
                        Telemetry.TrackException(ex6, SeverityLevel.Error);
                        continue;
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch (Exception ex7)
                    {
                        Logger.Error(LocationToMessageString(location), ex7.Message);
                        Telemetry.TrackException(ex7, SeverityLevel.Error);
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                // Anything that escapes the loop, cancellation included, is tracked as a warning
                // and rethrown so the task faults.
                Telemetry.TrackException(ex, severityLevel: SeverityLevel.Warning, exceptionFlow: ExceptionFlow.Rethrow);
                throw;
            }
        }

        #endregion
    }

    public class PdfExportInfo
    {
        #region Properties

        /// <summary>
        /// Keys are the locations to export, and values are the passwords passed to
        /// PdfExportOptions.
        /// </summary>
        public Dictionary<Location, string> Files { get; set; }

        /// <summary>
        /// This setting is only read when ExportToSameFile is false.
        /// </summary>
        public PdfExportFileAction ExportFileAction { get; set; }

        public bool ExportToSameFile { get; set; }

        public bool ExportMetadata { get; set; }

        public string TargetDirectory { get; set; }
        #endregion
    }
}
