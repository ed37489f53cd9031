/*
 * Runs batch operations on the Location objects a user has selected, each called as an extension
 * method with a ProjectShellForm as the owner of its dialogs. Each public operation except
 * GetDefaultFileLocation first narrows the selection through ShowSelectFileLocationsDialog, using
 * a filter of linked resource types, and stops if that dialog returns null. The conversion
 * operations and RenameFile close open previews through Program.ClosePreviewTemporarily and reopen
 * them afterwards with Program.ReopenPreview. RenameFile and SaveFileAs count outcomes in a
 * BatchFileOperationResult and build a timestamped log, which they offer to open as a text file
 * when not every file succeeded.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.Citavi.Settings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    ///<summary>This class provides extension methods to handle common location operations, such as renaming, attaching or copying files.</summary>
    public static class LocationCollectionUtility
    {
        #region Methods

        /// <summary>
        /// Turns the selected RemoteUri locations into files in a folder the user picks. The flow
        /// is: selection dialog, then folder picker, then one ConvertToCloudProjectFileLinkAsync
        /// call per location, awaited together behind a progress dialog.
        /// </summary>
        public static async Task ConvertToCloudProjectLocalFile(this IList<Location> selectedLocations, ProjectShellForm dialogOwner)
        {
            // Only RemoteUri locations are offered in the selection dialog, because only those are
            // converted here.
            var addressInfoFilter = new List<LinkedResourceType>() { LinkedResourceType.RemoteUri };

            var locations = dialogOwner.ProjectShell.ShowSelectFileLocationsDialog(dialogOwner,
                                                                                   selectedLocations,
                                                                                   addressInfoFilter,
                                                                                   Resources.Strings.ConvertCloudAttachment_Description);
            // A null result ends the method before any preview is closed, so there is nothing to
            // restore.
            if (locations == null)
                return;

            // Previews close before the folder picker opens. Because the rest of the method sits
            // inside try/finally, a cancelled picker still reopens them.
            var closedPreviews = Program.ClosePreviewTemporarily(locations);
            try
            {

                DirectoryInfo directory;
                using (var folderPicker = new CommonOpenFileDialog())
                {
                    folderPicker.IsFolderPicker = true;
                    folderPicker.Title = Resources.Strings.SaveFileAs_FolderBrowserDialogDescription;
                    // The SaveFileAs context is shared with SaveFileAs, so both pickers start in
                    // whichever folder was last confirmed in either one.
                    folderPicker.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(InitialDirectoryContext.SaveFileAs);
                    // Returning here still runs the finally block, which reopens the closed
                    // previews.
                    if (folderPicker.ShowDialog(dialogOwner.Handle) != CommonFileDialogResult.Ok)
                        return;

                    // The remembered folder is stored only after the user confirms with OK.
                    Program.Settings.InitialDirectories.SetInitialDirectoryContext(InitialDirectoryContext.SaveFileAs, folderPicker.FileName);
                    directory = new DirectoryInfo(folderPicker.FileName);
                }

                var tasks = new List<Task>();

                foreach (var location in locations)
                {
                    // Each conversion is started when it is added to the list. Every address
                    // receives the same full folder path.
                    tasks.Add(location.Address.ConvertToCloudProjectFileLinkAsync(directory.FullName));
                }

                // The progress dialog only awaits the combined task. That task completes when
                // every conversion has finished, and it faults if any one of them faults.
                await GenericProgressDialog.RunTask(dialogOwner, () => Task.WhenAll(tasks.ToArray()));
            }
            finally
            {
                // ClosePreviewTemporarily may return null, so ReopenPreview is only called with a
                // value.
                if (closedPreviews != null)
                {
                    Program.ReopenPreview(closedPreviews);
                }
            }
        }

        /// <summary>
        /// Converts the selected AbsoluteFileUri locations into cloud remote attachments. It
        /// follows the same select, close previews, await and reopen pattern as the local-file
        /// conversion, but it needs no target folder.
        /// </summary>
        public static async Task ConvertToCloudProjectRemoteAttachmentAsync(this IList<Location> selectedLocations, ProjectShellForm dialogOwner)
        {
            // Only absolute file links are offered, since each one is turned into a remote
            // attachment.
            var addressInfoFilter = new List<LinkedResourceType>() { LinkedResourceType.AbsoluteFileUri };

            var locations = dialogOwner.ProjectShell.ShowSelectFileLocationsDialog(dialogOwner,
                                                                                   selectedLocations,
                                                                                   addressInfoFilter,
                                                                                   Resources.Strings.ConvertCloudAttachment_Description);
            if (locations == null)
                return;

            // Previews stay closed until every conversion has completed or failed; the finally
            // block then reopens them.
            var closedPreviews = Program.ClosePreviewTemporarily(locations);
            try
            {

                var tasks = new List<Task>();

                foreach (var location in locations)
                {
                    // The conversions run concurrently, one task per selected location.
                    tasks.Add(location.Address.ConvertToCloudRemoteAttachmentAsync());
                }

                await GenericProgressDialog.RunTask(dialogOwner, () => Task.WhenAll(tasks.ToArray()));
            }
            finally
            {
                if (closedPreviews != null)
                {
                    Program.ReopenPreview(closedPreviews);
                }
            }
        }

        /// <summary>
        /// Returns a task that attachs or copies references
        /// </summary>
        /// <param name="selectedLocations"></param>
        /// <param name="move">If true, the references will be moved</param>
        /// <param name="description">Description that that will be show in the dialog</param>
        /// <returns>Task</returns>
        public static async Task CopyOrMoveFilesAsync(this IList<Location> selectedLocations, ProjectShellForm dialogOwner, bool move, string description)
        {
            // Only absolute and relative file links qualify. Unlike the conversion methods, this
            // one does not close previews and shows no progress dialog.
            var addressInfoFilter = new List<LinkedResourceType>() {
                LinkedResourceType.AbsoluteFileUri,
                LinkedResourceType.RelativeFileUri
            };

            // The caller supplies the description shown in the selection dialog, so one method
            // serves both attaching and moving.
            var locations = dialogOwner.ProjectShell.ShowSelectFileLocationsDialog(dialogOwner,
                                                                                   selectedLocations,
                                                                                   addressInfoFilter,
                                                                                   description);
            if (locations == null)
                return;

            // ToArray forces each AttachLinkedFileAsync call to be made exactly once, all
            // concurrently, with the move flag passed through unchanged. The awaited combined task
            // faults if any of those calls fails.
            await Task.WhenAll(locations.ToList().Select((location) => location.Address.AttachLinkedFileAsync(move)).ToArray());
        }

        /// <summary>
        /// Picks the location to open by default. The first match wins, searched in this priority
        /// order: a PDF attachment file, a PDF file link, a PDF remote URI, a remote attachment
        /// that resolves to a PDF, and finally any location at all.
        /// </summary>
        public static Location GetDefaultFileLocation(this IEnumerable<Location> locations)
        {
            try
            {
                // Extensions are compared case-insensitively, so "paper.PDF" matches as well.
                // Example: for [RemoteUri "x.pdf", AttachmentFile "a.docx", AbsoluteFileUri
                // "b.pdf"] this group is empty, the next one yields b.pdf, and b.pdf is returned
                // even though x.pdf comes first in the list.
                var localProjectFilesPdf = locations.Where(location => location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile && Path.GetExtension(location.Address.UriString).Equals(".pdf", StringComparison.OrdinalIgnoreCase));
                var cloudProjectFilesPdf = locations.Where(location => (location.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri || location.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri) && Path.GetExtension(location.Address.UriString).Equals(".pdf", StringComparison.OrdinalIgnoreCase));
                // The empty check keeps remote URIs that have no string out of the extension test.
                var fullTextsPdf = locations.Where(location => location.Address.LinkedResourceType == LinkedResourceType.RemoteUri && !string.IsNullOrEmpty(location.Address.UriString) && Path.GetExtension(location.Address.UriString).Equals(".pdf", StringComparison.OrdinalIgnoreCase));
                // The extension is taken from the resolved Uri's AbsolutePath, so a query string
                // does not hide a .pdf ending. Null resolutions are skipped.
                var attachmentAddInsPdf = locations.Where(location => location.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote && location.Address.Resolve() is not null && Path.GetExtension(location.Address.Resolve().AbsolutePath).Equals(".pdf", StringComparison.OrdinalIgnoreCase));

                // The queries are lazy, so FirstOrDefault evaluates only as far as the first hit.
                // The final Concat(locations) makes any non-empty input return something, and an
                // empty input returns null.
                return localProjectFilesPdf
                    .Concat(cloudProjectFilesPdf)
                    .Concat(fullTextsPdf)
                    .Concat(attachmentAddInsPdf)
                    .Concat(locations).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // Any exception raised while the filters are evaluated is reported and turned into
                // null, which is the same result as an empty input.
                Telemetry.TrackException(ex);
                return null;
            }
        }

        /// <summary>
        /// Renames the selected files after the name AttachmentNameUtility proposes for each
        /// reference. It returns an empty result for an empty selection but null when the selection
        /// dialog yields nothing, so callers must handle both.
        /// </summary>
        public static BatchFileOperationResult RenameFile(this IList<Location> selectedLocations, ProjectShellForm dialogOwner)
        {
            var result = new BatchFileOperationResult();
            if (!selectedLocations.Any())
                return result;
            var addressInfoFilter = new List<LinkedResourceType>() {
                LinkedResourceType.AttachmentFile,
                LinkedResourceType.AbsoluteFileUri,
                LinkedResourceType.RelativeFileUri,
                LinkedResourceType.RemoteUri
            };
            var locations = dialogOwner.ProjectShell.ShowSelectFileLocationsDialog(dialogOwner,
                                                                                   selectedLocations,
                                                                                   addressInfoFilter,
                                                                                   Resources.Strings.RenameFile_Description);
            // This differs from the empty-selection case above, which returns a result object
            // rather than null.
            if (locations is null || !locations.Any())
                return null;

            var closedPreviews = Program.ClosePreviewTemporarily(locations);

            #region Store the current Preview

            // Records the active preview location of every main form in every project shell, then
            // blanks every preview, whether or not it showed a selected file. The recorded
            // locations are shown again after renaming.
            var mainFormsWithLocalfilePreview = new Dictionary<MainForm, Location>();
            foreach (var projectShell in Program.ProjectShells)
            {
                foreach (var mainForm in projectShell.MainForms)
                {
                    // The _previewControl field is tested before anything is recorded, but
                    // ShowNoPreview is called through the PreviewControl property for every form.
                    if (mainForm._previewControl is not null && mainForm._previewControl.ActiveLocation is not null)
                    {
                        mainFormsWithLocalfilePreview.Add(mainForm, mainForm._previewControl.ActiveLocation);
                    }
                    mainForm.PreviewControl.ShowNoPreview();
                }
            }

            #endregion Store the current Preview
            try
            {
                // The wait cursor is reset in the finally block on every exit path, including the
                // early returns below.
                dialogOwner.Cursor = Cursors.WaitCursor;
                var sb = new StringBuilder();
                FileInfo file = null;
                // Maps a file's resolved URI from before its rename to its new name, so locations
                // that point to an already renamed file are not renamed a second time.
                var renamedFiles = new List<KeyValuePair<Uri, string>>();   //KeyValuePair => <location of file, file name>

                // First() is safe because an empty list returned earlier. The project type of the
                // first location decides which branch handles every location.
                var project = locations.Select(i => i.Project).First();
                if (project.ProjectType == ProjectType.DesktopCloud)
                {
                    foreach (var location in locations)
                    {
                        try
                        {
                            // Fetching attributes fills Properties.FileName, which supplies both
                            // the extension and the fallback name used below.
                            location.Address.FetchAttributes();

                            var fileName = AttachmentNameUtility.ProposeFileName(location.Reference, FileNameTrimType.None);
                            var extension = Path.GetExtension(location.Address.Properties.FileName);

                            // An empty proposal keeps the server's current name. Either way, the
                            // original extension is re-added before Rename.
                            var serverFileName = string.IsNullOrEmpty(fileName) ? location.Address.Properties.FileName : Path2.GetValidFileName(fileName);
                            location.Address.Rename(Path2.AddExtension(serverFileName, extension));

                            // Each location is counted once; a failure moves on to the next
                            // location without stopping the batch.
                            result.SuccessCounter++;
                            sb.AppendFormat("\r\n\r\n[{0}]    ", DateTime.Now.ToString("s"));
                            sb.AppendFormat(Resources.Strings.RenameFile_FileSuccess_Repetition, serverFileName, location.Reference.ToString());
                        }
                        catch (Exception ex)
                        {
                            result.ErrorCounter++;
                            sb.AppendFormat("\r\n\r\n[{0}]    ", DateTime.Now.ToString("s"));
                            sb.AppendFormat(Resources.Strings.RenameFile_FileError, location.Address.Properties.FileName, location.Reference.ToString(), ex.Message);
                            Telemetry.TrackException(ex);
                        }
                    }
                }
                else // LocalProject
                {
                    foreach (var location in locations)
                    {
                        try
                        {
                            //if a file exist twice, then we just need to one time rename it
                            var fileNameReplacement = renamedFiles.Find(item => item.Key == location.Address.Resolve());
                            if (fileNameReplacement.Key != null)
                            {
                                result.SuccessCounter++;
                                // A later location pointing to a file that is already renamed gets
                                // a new LinkedResource built from the stored name instead of a
                                // second rename.
                                location.Address = new LinkedResource(fileNameReplacement.Value);

                                sb.AppendFormat("\r\n\r\n[{0}]    ", DateTime.Now.ToString("s"));
                                sb.AppendFormat(Resources.Strings.RenameFile_FileSuccess_Repetition, file.FullName, location.Reference.ToString());
                                continue;
                            }

                            // A missing file is counted as not found rather than as an error, and
                            // processing continues with the next location.
                            file = new FileInfo(location.Address.Resolve().GetLocalPathSafe());
                            if (!file.Exists)
                            {
                                result.FileNotFoundCounter++;
                                sb.AppendFormat("\r\n\r\n[{0}]    ", DateTime.Now.ToString("s"));
                                sb.AppendFormat(Resources.Strings.CopyOrMoveFileToProject_FileNotFound, file.FullName, location.Reference.ToString());
                                continue;
                            }

                            var fileName = AttachmentNameUtility.ProposeFileName(location.Reference, FileNameTrimType.None);
                            // Example: for file "scan.pdf" and proposal "Miller 2019", the result
                            // is "Miller 2019" with ".pdf" added. An empty proposal keeps
                            // "scan.pdf", which the next check reports as unchanged.
                            var fileNameWithExtension = string.IsNullOrEmpty(fileName) ? file.Name : Path2.AddExtension(Path2.GetValidFileName(fileName), file.Extension);

                            // The ordinal comparison is case-sensitive, so a change that only
                            // alters letter case ("Scan.pdf" to "scan.pdf") still goes on to
                            // Rename.
                            if (file.Name.Equals(fileNameWithExtension, StringComparison.Ordinal))
                            {
                                result.SuccessCounter++;
                                sb.AppendFormat("\r\n\r\n[{0}]    ", DateTime.Now.ToString("s"));
                                sb.AppendFormat(Resources.Strings.RenameFile_FileSuccess_NoChange, file.FullName, location.Reference.ToString());
                                continue;
                            }

                            if (file.FullName.Equals(fileNameWithExtension, StringComparison.Ordinal))
                            {
                                result.SuccessCounter++;
                                sb.AppendFormat("\r\n\r\n[{0}]    ", DateTime.Now.ToString("s"));
                                sb.AppendFormat(Resources.Strings.RenameFile_FileSuccess_NoChange, file.FullName, location.Reference.ToString());
                                continue;
                            }

                            // remember if file is renamed and its location to prevent error when some refrences linked to same files!
                            var renamedFileUri = location.Address.Resolve();

                            // The URI was resolved before Rename so that the stored key is the old
                            // location, which is what later duplicates still resolve to.
                            location.Address.Rename(fileNameWithExtension);
                            renamedFiles.Add(new KeyValuePair<Uri, string>(renamedFileUri, fileNameWithExtension));
                            result.SuccessCounter++;

                            sb.AppendFormat("\r\n\r\n[{0}]    ", DateTime.Now.ToString("s"));
                            sb.AppendFormat(Resources.Strings.RenameFile_FileSuccess, file.FullName, location.Reference.ToString(), Path.GetFileName(fileNameWithExtension));
                        }
                        catch (Exception ex)
                        {
                            result.ErrorCounter++;
                            sb.AppendFormat("\r\n\r\n[{0}]    ", DateTime.Now.ToString("s"));
                            // The null-conditional covers a failure that happens before any
                            // FileInfo has been created.
                            sb.AppendFormat(Resources.Strings.RenameFile_FileError, file?.FullName, location.Reference.ToString(), ex.Message);
                            Telemetry.TrackException(ex);
                        }
                    }
                }

                #region Refresh the preview again if something has changed

                // Previews are restored one at a time, so a failure in one form is only reported
                // and does not stop the others.
                foreach (var item in mainFormsWithLocalfilePreview)
                {
                    try
                    {
                        item.Key.PreviewControl.ShowLocationPreview(item.Value, PreviewBehaviour.PreferGlobal, true);
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                    }
                }

                #endregion Refresh the preview again if something has changed

                // Previews reopen before any message box appears, so they are already showing the
                // renamed files.
                Program.ReopenPreview(closedPreviews);

                // no error
                if (result.SuccessCounter == locations.Count)
                {
                    // Unchanged files and repeated links count as successes, so this branch runs
                    // whenever nothing was missing and nothing failed.
                    var msg = StringUtility.FormatSmart(Resources.Strings.RenameFile_Success_Smart, result.SuccessCounter);
                    MessageBox.Show(dialogOwner, msg, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return result;
                }

                // The warning lists successes, missing files and errors. Answering No returns
                // without writing the log.
                var errorMessage = string.Format(Resources.Strings.RenameFile_Error, result.SuccessCounter, result.FileNotFoundCounter, result.ErrorCounter);
                if (MessageBox.Show(dialogOwner, errorMessage, dialogOwner.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return result;

                // Every entry starts with a blank-line separator, so the leading one is removed to
                // begin the log at the first timestamp.
                sb.Remove(0, "\r\n\r\n".Length);
                // The .txt extension lets the log open in the application registered for text
                // files.
                var path = Path.ChangeExtension(Path.GetTempFileName(), "txt");
                using (var writer = File.CreateText(path))
                    writer.Write(sb.ToString());

                try
                {
                    Process.Start(path);
                }
                catch (Exception ex)
                {
                    // Failing to open the log is reported and shown to the user, but the counts
                    // are still returned.
                    Telemetry.TrackException(ex, SeverityLevel.Error);
                    MessageBox.Show(dialogOwner, ex.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return result;
            }
            finally
            {
                // Runs after every return inside the try block, so the cursor never stays on wait.
                dialogOwner.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Save the locations to disk
        /// </summary>
        /// <param name="selectedLocations"></param>
        /// <param name="dialogOwner"></param>
        /// <returns></returns>
        public static BatchFileOperationResult SaveFileAs(this IList<Location> selectedLocations, ProjectShellForm dialogOwner)
        {
            // Remote links and local files are both accepted here; they are split below and
            // handled in different ways.
            var addressInfoFilter = new List<LinkedResourceType>() {
                LinkedResourceType.RemoteUri,
                LinkedResourceType.AbsoluteFileUri,
                LinkedResourceType.RelativeFileUri,
                LinkedResourceType.AttachmentFile
            };

            var locations = dialogOwner.ProjectShell.ShowSelectFileLocationsDialog(dialogOwner, selectedLocations, addressInfoFilter, Resources.Strings.SaveFileAs_Description);

            // Null is returned both for a cancelled selection and for a cancelled folder picker.
            if (locations is null)
                return null;

            DirectoryInfo directory;

            using (var folderPicker = new CommonOpenFileDialog())
            {
                folderPicker.IsFolderPicker = true;
                folderPicker.Title = Resources.Strings.SaveFileAs_FolderBrowserDialogDescription;
                // Shares the remembered SaveFileAs folder with the cloud conversion picker.
                folderPicker.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(InitialDirectoryContext.SaveFileAs);
                if (folderPicker.ShowDialog(dialogOwner.Handle) != CommonFileDialogResult.Ok)
                    return null;

                Program.Settings.InitialDirectories.SetInitialDirectoryContext(InitialDirectoryContext.SaveFileAs, folderPicker.FileName);
                directory = new DirectoryInfo(folderPicker.FileName);
            }

            var result = new BatchFileOperationResult();
            // Both filters are lazy and are re-evaluated each time they are enumerated.
            var remoteFileLocations = locations.Where(i => i.Address.LinkedResourceType == LinkedResourceType.RemoteUri);
            var localFileLocations = locations.Where((i) => i.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri ||
                                                            i.Address.LinkedResourceType == LinkedResourceType.AttachmentFile ||
                                                            i.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri);

            foreach (var location in remoteFileLocations)
            {
                // Each remote file is saved by its own StoreRemoteAttachmentTask, which is started
                // and not awaited. Remote files are not counted in the result, so the messages
                // below cover local files only.
                new StoreRemoteAttachmentTask(location.Address, directory.FullName).Start();
            }

            // With no local files, no message is shown and an empty result is returned.
            if (localFileLocations.Any())
            {
                try
                {
                    dialogOwner.Cursor = Cursors.WaitCursor;
                    var sb = new StringBuilder();
                    FileInfo file = null;

                    var savedFiles = new List<KeyValuePair<Uri, string>>(); //KeyValuePair => <location of file, file name>

                    foreach (var location in localFileLocations)
                    {
                        try
                        {
                            // A file shared by several references is copied only once; later
                            // matches count as repeated successes.
                            var savedFile = savedFiles.Find(item => item.Key == location.Address.Resolve());
                            if (savedFile.Key != null)
                            {
                                result.SuccessCounter++;
                                sb.AppendFormat("\r\n\r\n[{0}]    ", DateTime.Now.ToString("s"));
                                sb.AppendFormat(Resources.Strings.SaveFileAs_FileSuccess_Repetition, file.FullName, location.Reference.ToString());
                                continue;
                            }

                            // Relative links and attachments are resolved to a local path before
                            // the existence check.
                            file = new FileInfo(location.Address.Resolve().GetLocalPathSafe());
                            if (!file.Exists)
                            {
                                result.FileNotFoundCounter++;
                                sb.AppendFormat("\r\n\r\n[{0}]    ", DateTime.Now.ToString("s"));
                                sb.AppendFormat(Resources.Strings.CopyOrMoveFileToProject_FileNotFound, file.FullName, location.Reference.ToString());
                                continue;
                            }

                            // The copy goes to a path from Path2.GetUniqueFilePath in the chosen
                            // folder, and the source file stays in place.
                            var newFilePath = Path2.GetUniqueFilePath(directory, file.Name);
                            file.CopyTo(newFilePath);
                            // Only the key's presence is used later, to detect repeated files.
                            savedFiles.Add(new KeyValuePair<Uri, string>(location.Address.Resolve(), newFilePath));
                            result.SuccessCounter++;

                            sb.AppendFormat("\r\n\r\n[{0}]    ", DateTime.Now.ToString("s"));
                            sb.AppendFormat(Resources.Strings.SaveFileAs_FileSuccess, file.FullName, location.Reference.ToString());
                        }
                        catch (Exception ex)
                        {
                            result.ErrorCounter++;
                            sb.AppendFormat("\r\n\r\n[{0}]    ", DateTime.Now.ToString("s"));
                            sb.AppendFormat(Resources.Strings.SaveFileAs_FileError, file?.FullName, location.Reference.ToString(), ex.Message);
                            Telemetry.TrackException(ex);
                        }
                    }

                    // Count() re-runs the filter and compares the successes with the number of
                    // local files, which excludes remote ones.
                    if (result.SuccessCounter == localFileLocations.Count())
                    {
                        var msg = StringUtility.FormatSmart(Resources.Strings.SaveFileAs_Success_Smart, result.SuccessCounter);
                        MessageBox.Show(dialogOwner, msg, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        var msg = string.Format(Resources.Strings.SaveFileAs_Error, result.SuccessCounter, result.FileNotFoundCounter, result.ErrorCounter);
                        if (MessageBox.Show(dialogOwner,
                                msg,
                                dialogOwner.ProductName,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning) == DialogResult.No)
                            return result;

                        // Strips the leading separator so the log starts with the first timestamp.
                        sb.Remove(0, "\r\n\r\n".Length);
                        var path = Path.ChangeExtension(Path.GetTempFileName(), "txt");

                        using (var writer = File.CreateText(path))
                            writer.Write(sb.ToString());

                        try
                        {
                            // Opens the log in the application registered for .txt files; a
                            // failure is reported and shown to the user.
                            Process.Start(path);
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex, SeverityLevel.Error);
                            MessageBox.Show(dialogOwner, ex.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                finally
                {
                    dialogOwner.Cursor = Cursors.Default;
                }
            }
            // Remote saves may still be running when this result is returned.
            return result;
        }

        #endregion Methods
    }
}
