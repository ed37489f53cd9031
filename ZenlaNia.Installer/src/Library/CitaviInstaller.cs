namespace ZenlaNia.Installer.Library
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Microsoft.Win32;
    using ZenlaNia.Installer.Definitions;
    using ZenlaNia.Installer.Library.Transaction;

    /// <summary>
    /// Install and removal steps of Citavi itself. The archive is unpacked into a temp folder and
    /// its folders and files are queued as transaction items, together with the shortcuts and the
    /// file types chosen; MainInstaller commits them.
    /// </summary>
    internal static class CitaviInstaller
    {
        #region Fields

        internal static ProgressEventHandler ProgressEvent;

        private static TransactionCollection _transactions = new TransactionCollection(AppType.Citavi);

        /// <summary>
        /// File types Citavi opens for direct import, by their install option.
        /// </summary>
        private static readonly Dictionary<InstallOptions, string> _directImportExtensions = new Dictionary<InstallOptions, string>
        {
            { InstallOptions.DefaultReferenceManager_BIB, ".bib" },
            { InstallOptions.DefaultReferenceManager_ENW, ".enw" },
            { InstallOptions.DefaultReferenceManager_RIS, ".ris" },
            { InstallOptions.DefaultReferenceManager_OVD, ".ovd" }
        };

        #endregion

        #region Properties

        internal static TransactionCollection Transactions
        {
            get { return _transactions; }
        }

        /// <summary>
        /// Where the archive is unpacked for one run; DeleteCustomActionFiles removes it.
        /// </summary>
        private static string TempPath
        {
            get { return Path.Combine(Path.GetTempPath(), "Citavi 3 - Setup"); }
        }

        #endregion

        #region Methods

        internal static void OnProgress(object sender, ProgressEventArgs e)
        {
            if (ProgressEvent != null)
                ProgressEvent(sender, e);
        }

        private static string GetShortcutPath(System.Environment.SpecialFolder folder, string subFolder)
        {
            string folderPath = System.Environment.GetFolderPath(folder);
            if (string.IsNullOrEmpty(folderPath))
                return null;

            return Path.Combine(Path.Combine(folderPath, subFolder), "Citavi.lnk");
        }

        private static IEnumerable<string> GetShortcutPaths(InstallOptions installOptions)
        {
            if ((installOptions & InstallOptions.CreateDesktopShortcut) == InstallOptions.CreateDesktopShortcut)
                yield return GetShortcutPath(System.Environment.SpecialFolder.DesktopDirectory, string.Empty);
            if ((installOptions & InstallOptions.CreateQuicklanchShortCut) == InstallOptions.CreateQuicklanchShortCut)
                yield return GetShortcutPath(System.Environment.SpecialFolder.ApplicationData, @"Microsoft\Internet Explorer\Quick Launch");
        }

        /// <summary>
        /// Queues the folder, then its files, then its subfolders, so every folder is created before
        /// what it holds and removed, in the reverse order, after it.
        /// </summary>
        private static void AddFolder(TransactionCollection transactions, string sourceFolder, string targetFolder)
        {
            transactions.Add(new DirectoryTransactionItem(targetFolder));

            if (sourceFolder != null)
            {
                foreach (string file in Directory.GetFiles(sourceFolder))
                    transactions.Add(new FileTransactionItem(Path.GetFileName(file), targetFolder, file));
            }

            foreach (string folder in Directory.GetDirectories(sourceFolder ?? targetFolder))
                AddFolder(transactions, sourceFolder == null ? null : folder, Path.Combine(targetFolder, Path.GetFileName(folder)));
        }

        /// <summary>
        /// Deletes the files unpacked for this run.
        /// </summary>
        internal static void DeleteCustomActionFiles()
        {
            try
            {
                if (Directory.Exists(TempPath))
                    Directory.Delete(TempPath, true);
            }
            catch (Exception ex)
            {
                Diagnostics.Trace(ex, "DeleteCustomActionFiles");
            }
        }

        /// <summary>
        /// Stages the installation into installPath. A USB installation is copied onto the drive
        /// right away and gets no shortcuts or file types. The error is returned, not thrown.
        /// </summary>
        internal static Exception PrepareInstallation(string installPath, InstallOptions installOptions, string zipFilePath)
        {
            try
            {
                if (string.IsNullOrEmpty(zipFilePath) || !File.Exists(zipFilePath))
                    return new FileNotFoundException("Citavi setup archive not found.", zipFilePath);

                if ((installOptions & InstallOptions.InstallCitaviUSB) == InstallOptions.InstallCitaviUSB)
                {
                    Zip.ZipFile.ExtractToUSB(zipFilePath, installPath);
                    return null;
                }

                DeleteCustomActionFiles();
                Zip.ZipFile.Extract(zipFilePath, TempPath);
                AddFolder(Transactions, TempPath, installPath);

                string citaviExe = Path.Combine(installPath, @"Bin\Citavi.exe");
                foreach (string shortcutPath in GetShortcutPaths(installOptions))
                {
                    if (shortcutPath != null)
                        Transactions.Add(new ShortcutTransactionItem(shortcutPath, citaviExe, ZenlaNia.Installer.Properties.Resources.DesktopShortcut_Description));
                }

                foreach (var pair in _directImportExtensions)
                {
                    if ((installOptions & pair.Key) != pair.Key)
                        continue;

                    var command = new Dictionary<string, string>();
                    command.Add(string.Empty, string.Format("\"{0}\" \"%1\"", citaviExe));
                    Transactions.Add(new RegistryTransactionItem(Registry.ClassesRoot, pair.Value + @"\shell\open\command", command));
                }
            }
            catch (Exception ex)
            {
                return ex;
            }
            return null;
        }

        /// <summary>
        /// Removes the installation folder with everything in it, the shortcuts and the file types
        /// that still open Citavi.
        /// </summary>
        internal static bool RunUninstallation(string installPath)
        {
            OnProgress(null, new ProgressEventArgs(null, ProgressType.Remove_Citavi));

            var transactions = new TransactionCollection(AppType.Citavi);
            if (!string.IsNullOrEmpty(installPath) && Directory.Exists(installPath))
                AddFolder(transactions, null, installPath);

            foreach (string shortcutPath in GetShortcutPaths(InstallOptions.CreateDesktopShortcut | InstallOptions.CreateQuicklanchShortCut))
            {
                if (shortcutPath != null && File.Exists(shortcutPath))
                    transactions.Add(new ShortcutTransactionItem(shortcutPath, Path.Combine(installPath, @"Bin\Citavi.exe"), string.Empty));
            }

            foreach (string extension in _directImportExtensions.Values)
                RegistryUtil.DeleteDirectImportKey(extension);

            return transactions.Uninstall();
        }

        #endregion
    }
}
