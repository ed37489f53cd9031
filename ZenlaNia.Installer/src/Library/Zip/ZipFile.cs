/*
 * Extracts zip archives with SharpZipLib, either through reflection on a separately loaded
 * assembly or through direct calls. Each variant walks the entries in stream order, turns forward
 * slashes into backslashes and passes every name through GetEntryPath, which throws for any entry
 * resolving outside the target folder. Extract writes straight into the target, ExtractEx buffers
 * each entry in memory and deletes the archive afterwards, and ExtractToUSB writes to a temp
 * folder first and copies each file on. Folders are created as needed, existing files are
 * overwritten, and errors end the extraction.
 */
using System;
using IO = System.IO;
using System.Reflection;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer.Library.Zip
{
    static class ZipFile
    {
        #region Variables
        /// <summary>
        /// Cache for the late-bound assembly; filled on first access of ZipAssembly and reused
        /// after that.
        /// </summary>
        static Assembly _zipAssembly;
        static Assembly ZipAssembly
        {
            get { if (_zipAssembly == null) _zipAssembly = AppDomain.CurrentDomain.Load(Files.ICSharpCode_SharpZipLib); return _zipAssembly; }
        }
        #endregion

        /// <summary>
        /// Combines the folder with the entry name and ensures the result lies within the folder.
        /// </summary>
        private static string GetEntryPath(string baseFolder, string entryName)
        {
            // An empty or null folder resolves to the current directory. Both paths are normalised
            // with GetFullPath, so ".." segments are resolved before the check.
            string basePath = IO.Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            string fullPath = IO.Path.GetFullPath(IO.Path.Combine(basePath, entryName));
            string separator = IO.Path.DirectorySeparatorChar.ToString();
            // A trailing separator on both sides keeps a sibling such as C:\T2 from passing as
            // inside C:\T.
            if (!basePath.EndsWith(separator))
                basePath += separator;
            string comparePath = fullPath.EndsWith(separator) ? fullPath : fullPath + separator;
            // Example: folder C:\T, entry a\b.txt gives C:\T\a\b.txt\, which starts with C:\T\ and
            // passes; entry ..\x gives C:\x\, which does not, so it throws. An entry naming the
            // folder itself passes. The comparison ignores case.
            if (!comparePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new IO.IOException("Zip entry '" + entryName + "' is outside the target folder.");
            return fullPath;
        }

        /// <summary>
        /// Extracts a Zipfile to the given target location.
        /// </summary>
        static internal void ExtractEx(string zipFilePath, string targetFolder)
        {
            // ExtractEx reaches SharpZipLib only through reflection on ZipAssembly, creating
            // ZipInputStream over the file stream.
            using (IO.StreamReader StreamReader = new IO.StreamReader(zipFilePath))
            {
                object zipFile = ZipAssembly.CreateInstance("ICSharpCode.SharpZipLib.Zip.ZipInputStream", true, BindingFlags.CreateInstance, null, new object[] { StreamReader.BaseStream }, null, null);
                MethodInfo zipFileGetNextEntryMethod = zipFile.GetType().GetMethod("GetNextEntry");
                MethodInfo zipFileReadMethod = null;
                PropertyInfo getNameProperty = null;
                PropertyInfo getSizeProperty = null;
                PropertyInfo getIsDirectoryProperty = null;

                // GetNextEntry returns null after the last entry, which ends the loop.
                while (true)
                {
                    object entry = zipFileGetNextEntryMethod.Invoke(zipFile, null);
                    if (entry == null)
                        break;

                    // Property and method lookups are done once, on the first entry that needs
                    // them, and reused for the rest.
                    if (getNameProperty == null)
                        getNameProperty = entry.GetType().GetProperty("Name");

                    string fileName = getNameProperty.GetValue(entry, null) as String;
                    fileName = fileName.Replace(@"/", @"\");

                    if (getSizeProperty == null)
                        getSizeProperty = entry.GetType().GetProperty("Size");

                    Int64 size = (Int64)getSizeProperty.GetValue(entry, null);

                    if (getIsDirectoryProperty == null)
                        getIsDirectoryProperty = entry.GetType().GetProperty("IsDirectory");

                    // Checked before anything is written, so an escaping entry throws and stops
                    // the extraction.
                    string entryPath = GetEntryPath(targetFolder, fileName);

                    // Directory entries only create the folder and write no file.
                    if ((bool)getIsDirectoryProperty.GetValue(entry, null))
                    {
                        IO.Directory.CreateDirectory(entryPath);
                        continue;
                    }

                    // The whole entry is read into memory first and only then written to disk.
                    using (IO.MemoryStream MemoryStream = new IO.MemoryStream())
                    {
                        // The entry is read in chunks until Read returns 0 at the end of the entry.
                        byte[] Buffer = new byte[4096];
                        if (zipFileReadMethod == null)
                            zipFileReadMethod = zipFile.GetType().GetMethod("Read");

                        int ReadSize;
                        while ((ReadSize = (int)zipFileReadMethod.Invoke(zipFile, new object[] { Buffer, 0, Buffer.Length })) > 0)
                            MemoryStream.Write(Buffer, 0, ReadSize);

                        // Write Output File
                        IO.FileInfo OutputFile = new IO.FileInfo(entryPath);
                        // Parent folders are created because an archive need not list them as
                        // separate entries.
                        if (!OutputFile.Directory.Exists)
                            OutputFile.Directory.Create();

                        // FileMode.Create overwrites an existing file.
                        using (IO.Stream TargetStream = new IO.FileStream(OutputFile.FullName, IO.FileMode.Create))
                        {
                            // Rewound, because writing left the position at the end of the buffer.
                            MemoryStream.Position = 0;

                            var TargetBuffer = new byte[4096];
                            int TargetSize = 0;
                            while ((TargetSize = MemoryStream.Read(TargetBuffer, 0, TargetBuffer.Length)) > 0)
                            {
                                TargetStream.Write(TargetBuffer, 0, TargetSize);
                            }

                        }
                    }
                }

                zipFile.GetType().GetMethod("Close");
                zipFile.GetType().GetMethod("Dispose");
                zipFile = null;
            }
            // The archive is deleted only after every entry is extracted; an exception skips this
            // and keeps the file.
            IO.File.Delete(zipFilePath);
        }

        /// <summary>
        /// Inflates the provided ZipFile to the given Directory
        /// </summary>
        static internal void Extract(string zipFilePath, string targetFolder)
        {
            // Same walk as ExtractEx but with direct SharpZipLib types, streaming each entry
            // straight to its file.
            using (IO.StreamReader StreamReader = new IO.StreamReader(zipFilePath))
            using (ICSharpCode.SharpZipLib.Zip.ZipInputStream ZipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(StreamReader.BaseStream))
            {
                while (true)
                {
                    ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry = ZipStream.GetNextEntry();
                    if (theEntry == null)
                        break;

                    string fileName = theEntry.Name;
                    fileName = fileName.Replace("/", @"\");
                    long Size = theEntry.Size;

                    string entryPath = GetEntryPath(targetFolder, fileName);

                    if (theEntry.IsDirectory)
                    {
                        // Directory entries only ensure that the folder exists.
                        if (!IO.Directory.Exists(entryPath))
                            IO.Directory.CreateDirectory(entryPath);
                    }
                    else
                    {
                        IO.FileInfo OutputFile = new IO.FileInfo(entryPath);
                        if (!OutputFile.Directory.Exists)
                            OutputFile.Directory.Create();

                        try
                        {
                            // A read-only file would block overwriting, so the flag is cleared
                            // first; failure to clear is ignored and shows up in the write below.
                            if (OutputFile.Exists && OutputFile.IsReadOnly)
                                OutputFile.IsReadOnly = false;
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Read returns 0 at the end of the current entry, so each loop copies
                            // exactly one entry.
                            using (IO.Stream Stream = new IO.FileStream(entryPath, IO.FileMode.Create))
                            {
                                var Buffer = new byte[4096];
                                int Size2 = 0;
                                while ((Size2 = ZipStream.Read(Buffer, 0, Buffer.Length)) > 0)
                                {
                                    Stream.Write(Buffer, 0, Size2);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed entry is traced and ends the extraction, so the caller sees the failure.
                            Diagnostics.Trace(ex);
                            // Rethrown with its stack, so one failed entry aborts the whole
                            // extraction.
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Extracts a Zip file to a temporarly path and copies all files to the USB
        /// </summary>
        static internal void ExtractToUSB(string zipFilePath, string targetFolder)
        {
            try 
            {
                // Every entry is staged in a fixed folder under the user's temp path before it is
                // copied to the target.
                string TempFolder = IO.Path.Combine(IO.Path.GetTempPath(), "Citavi 3 - Temp\\");
                IO.Directory.CreateDirectory(TempFolder);
                
                using (IO.StreamReader StreamReader = new IO.StreamReader(zipFilePath))
                using (ICSharpCode.SharpZipLib.Zip.ZipInputStream ZipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(StreamReader.BaseStream))
                {
                    while (true)
                    {
                        ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry = ZipStream.GetNextEntry();
                        if (theEntry == null)
                            break;

                        string fileName = theEntry.Name;
                        fileName = fileName.Replace("/", @"\");
                        long Size = theEntry.Size;

                        // Both the temp and target paths are checked, so an escaping entry throws
                        // before anything is written in either place.
                        string currentPath = GetEntryPath(TempFolder, fileName);
                        string targetPath = GetEntryPath(targetFolder, fileName);

                        if (theEntry.IsDirectory)
                        {
                            // Directory entries are created only in the temp folder; target
                            // folders appear when a file inside them is copied.
                            if(!IO.Directory.Exists(currentPath))
                            IO.Directory.CreateDirectory(currentPath);
                        }
                        else
                        {

                            // Staged files overwrite any earlier temp copy.
                            IO.FileInfo OutputFile = new IO.FileInfo(currentPath);
                            if (!OutputFile.Directory.Exists)
                                OutputFile.Directory.Create();

                            using (IO.Stream Stream = new IO.FileStream(currentPath, IO.FileMode.Create))
                            {
                                var Buffer = new byte[4096];
                                int Size2 = 0;
                                while ((Size2 = ZipStream.Read(Buffer, 0, Buffer.Length)) > 0)
                                {
                                    Stream.Write(Buffer, 0, Size2);
                                }
                            }

                            IO.FileInfo OutputFile2 = new IO.FileInfo(targetPath);
                            if (!OutputFile2.Directory.Exists)
                                OutputFile2.Directory.Create();
                            // Copies each file as soon as it is extracted, overwriting an existing
                            // target, so a failure leaves the earlier files already in place.
                            IO.File.Copy(currentPath, targetPath, true);
                        }
                    }
                }

                // The temp folder is removed only on success; after an error it stays behind.
                IO.Directory.Delete(TempFolder, true);
                
            }
            catch(Exception ex)
            {
                // Errors are traced and rethrown, so the caller can tell a partial copy from a
                // complete one.
                Diagnostics.Trace(ex);
                // Rethrown after tracing, so the caller can tell a partial copy from a complete
                // one.
                throw;
            }            
        }
    }
}
