/*
 * Installs and removes picker add-ons for three targets (PDF viewer, Firefox and Internet
 * Explorer), each chosen by flags in InstallOptions. PrepareInstallation checks each requested
 * target with Validate and clears the flag of any target that fails. For the rest it writes files
 * and whitelist entries directly, or adds registry, file and COM/GAC steps to that target's static
 * transaction collection. RunUninstallation undoes the same locations flag by flag, raising
 * ProgressEvent as each removal starts, and acts at once instead of queuing. Failures are traced
 * through Diagnostics and never rethrown, so callers learn of them only from the trace.
 */
namespace ZenlaNia.Installer.Library
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Text;
    using System.Text.RegularExpressions;
    using Microsoft.Win32;
    using ZenlaNia.Installer.Definitions;
    using ZenlaNia.Installer.Library.COM;
    using ZenlaNia.Installer.Library.Zip;
    using ZenlaNia.Installer.Library.Transaction;

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
    internal static class PickerInstaller
    {
        /// <summary>
        /// Static delegate field shared by all callers. Assigning it replaces any earlier
        /// subscriber, while += chains another one. In this class only OnProgress reads it, and
        /// only RunUninstallation calls OnProgress, once per removal target that is requested.
        /// </summary>
        internal static ProgressEventHandler ProgressEvent;

        /// <summary>
        /// Passes a progress notification on to whatever handler is attached to ProgressEvent. When
        /// no handler is attached the call does nothing, so callers such as RunUninstallation never
        /// need to check for subscribers.
        /// </summary>
        internal static void OnProgress(object sender, ProgressEventArgs e)
        {
            // Guards the call so that raising progress with no subscriber does not throw a
            // NullReferenceException.
            if (ProgressEvent != null)
            {
                ProgressEvent(sender, e);
            }
        }

        #region Transactions

        /// <summary>
        /// Steps for the Firefox target. PrepareInstallation adds one registry item per successful
        /// run. Nothing in this class runs the queued items, so adding here only records work; the
        /// extension files themselves are extracted at once.
        /// </summary>
        private static TransactionCollection _firefoxPickerTransactions = new TransactionCollection(AppType.FirefoxPicker);
        /// <summary>
        /// The setter swaps the whole collection. Every Add below goes through this property, so
        /// items land in whichever collection is assigned at the moment of the call.
        /// </summary>
        internal static TransactionCollection FirefoxPickerTransactions
        {
            get { return _firefoxPickerTransactions; }
            set { _firefoxPickerTransactions = value; }
        }

        /// <summary>
        /// Steps for the Internet Explorer target. It receives the most items: file copies, COM and
        /// GAC registrations and registry entries, added in the order PrepareInstallation builds
        /// them.
        /// </summary>
        private static TransactionCollection _internetExplorerPickerTransactions = new TransactionCollection(AppType.InternetExplorerPicker);
        internal static TransactionCollection InternetExplorerPickerTransactions
        {
            get { return _internetExplorerPickerTransactions; }
            set { _internetExplorerPickerTransactions = value; }
        }

        /// <summary>
        /// Steps for the PDF target. It only ever receives the trust-mode registry items, because
        /// the plugin files for this target are copied immediately rather than queued.
        /// </summary>
        private static TransactionCollection _pdfPickerTransactions = new TransactionCollection(AppType.PdfPicker);
        internal static TransactionCollection PdfPickerTransactions
        {
            get { return _pdfPickerTransactions; }
            set { _pdfPickerTransactions = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prepares each target whose Install flag is set, in the order PDF, Firefox, Internet
        /// Explorer. installOptions is passed by ref because a target that fails Validate has its
        /// flag removed, and the caller sees this afterwards. installFileStreams must hold an
        /// archive entry for each requested AppType. A missing key throws KeyNotFoundException,
        /// which is caught by that target's handler. The method returns null on every path.
        /// </summary>
        internal static Exception PrepareInstallation(ref InstallOptions installOptions, Dictionary<AppType, string> installFileStreams)
        {
            // The outer handler catches whatever the per-target handlers do not, chiefly from the
            // Internet Explorer section, which has no try of its own. An exception there skips the
            // remaining steps of that section and leaves its flag set.
            try
            {
                #region PdfPicker

                // (options & flag) == flag is true only when that bit is set. The same test
                // selects every target below and in RunUninstallation.
                if ((installOptions & InstallOptions.InstallPdfPicker) == InstallOptions.InstallPdfPicker)
                {
                    #region Validate
                    try
                    {
                        // Subtracting the flag clears it only because the test above has proven
                        // the bit is set. On an unset bit the subtraction would borrow from other
                        // bits, so this line must stay behind that test.
                        if (!Validate(PickerType.Pdf))
                            installOptions = (InstallOptions)(installOptions - InstallOptions.InstallPdfPicker);
                        else
                        {
                            #region Get Adobe Acrobat InstallPath
                            #region Init Local Values
                            /* To install into the Acrobat Plugins folder,
                                *  we need subfolder names similar on all machines
                                *  they. Between Acrobat 5 and Acrobat 5.1 up to Acrobat
                                *  7 these names kept the same.
                                */
                            List<string> _pluginPath = new List<string>();
                            // A single DWord value, iTrustedMode = 0. Every trust-mode registry
                            // item queued below shares this one dictionary instance.
                            Dictionary<string, int> iTrustedModeDisbaled = new Dictionary<string, int>();
                            iTrustedModeDisbaled.Add("iTrustedMode", 0);
                            // Becomes true only when a version 10.0 key is found, and nothing
                            // resets it. Once set, the whitelist step in the copy loop runs for
                            // every collected install folder, including 8.0 and 9.0 ones.
                            bool isVista = false;
                            #endregion

                            #region Check For Adobe Acrobat Reader 8.0
                            //HKLM
                            if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\8.0\\InstallPath") != null &&
                                Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\8.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                            {
                                // Each product/version pair is read from LocalMachine first and
                                // from CurrentUser only when the LocalMachine default value is
                                // missing or empty, so one pair adds at most one path. GetValue
                                // with the empty name reads the key's default value, and that
                                // value is the install folder.
                                _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\8.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                                // With PdfPickerDisableTrustMode set, a write of iTrustedMode = 0
                                // under the matching Originals key is queued. The write happens
                                // only when the PDF transactions are run, not here.
                                if ((installOptions & InstallOptions.PdfPickerDisableTrustMode) == InstallOptions.PdfPickerDisableTrustMode)
                                {
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.CurrentUser, @"Software\Adobe\Acrobat Reader\8.0\Originals\", iTrustedModeDisbaled);
                                    PdfPickerTransactions.Add(transactionItem);
                                }
                            }
                                //HKCU
                            else if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\8.0\\InstallPath") != null &&
                                        Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\8.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                            {
                                // Reached only when the LocalMachine default value is absent or
                                // empty. The CurrentUser default value supplies the install folder
                                // instead.
                                _pluginPath.Add(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\8.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                                if ((installOptions & InstallOptions.PdfPickerDisableTrustMode) == InstallOptions.PdfPickerDisableTrustMode)
                                {
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.CurrentUser, @"Software\Adobe\Acrobat Reader\8.0\Originals\", iTrustedModeDisbaled);
                                    PdfPickerTransactions.Add(transactionItem);
                                }
                            }
                            #endregion

                            #region Check For Adobe Acrobat Reader 9.0
                            //HKLM
                            if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\9.0\\InstallPath") != null &&
                                Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\9.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                            {
                                // Same lookup as for 8.0. If both versions are installed, both
                                // folders are added and each later receives its own copy of the
                                // plugin.
                                _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\9.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                                if ((installOptions & InstallOptions.PdfPickerDisableTrustMode) == InstallOptions.PdfPickerDisableTrustMode)
                                {
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.CurrentUser, @"Software\Adobe\Acrobat Reader\9.0\Originals\", iTrustedModeDisbaled);
                                    PdfPickerTransactions.Add(transactionItem);
                                }
                            }
                                //HKCU
                            else if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\9.0\\InstallPath") != null &&
                                        Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\9.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                            {
                                _pluginPath.Add(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\9.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                                if ((installOptions & InstallOptions.PdfPickerDisableTrustMode) == InstallOptions.PdfPickerDisableTrustMode)
                                {
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.CurrentUser, @"Software\Adobe\Acrobat Reader\9.0\Originals\", iTrustedModeDisbaled);
                                    PdfPickerTransactions.Add(transactionItem);
                                }
                            }
                            #endregion

                            #region Check For Adobe Acrobat Reader 10.0
                            //HKLM
                            if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\10.0\\InstallPath") != null &&
                                Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\10.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                            {
                                // Version 10.0 of the first product family. Finding it here, or in
                                // the CurrentUser branch below, also switches on the whitelist
                                // step.
                                _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\10.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                                if ((installOptions & InstallOptions.PdfPickerDisableTrustMode) == InstallOptions.PdfPickerDisableTrustMode)
                                {
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.LocalMachine, @"Software\Adobe\Acrobat Reader\10.0\Originals\", iTrustedModeDisbaled);
                                    PdfPickerTransactions.Add(transactionItem);
                                }

                                // Switches on the whitelist and policy step in the loop below for
                                // all collected folders.
                                isVista = true;
                            }
                                //HKCU
                            else if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\10.0\\InstallPath") != null &&
                                        Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\10.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                            {
                                _pluginPath.Add(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\10.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                                if ((installOptions & InstallOptions.PdfPickerDisableTrustMode) == InstallOptions.PdfPickerDisableTrustMode)
                                {
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.CurrentUser, @"Software\Adobe\Acrobat Reader\10.0\Originals\", iTrustedModeDisbaled);
                                    PdfPickerTransactions.Add(transactionItem);
                                }

                                // Same effect when the 10.0 entry exists only under CurrentUser.
                                isVista = true;
                            }
                            #endregion

                            #region Check For Adobe Acrobat 8.0
                            //HKLM
                            if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\8.0\\InstallPath") != null &&
                                Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\8.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                            {
                                // The second product family repeats the same three versions. For
                                // example, one version from each family yields two entries in
                                // _pluginPath and two plugin copies.
                                _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\8.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                                if ((installOptions & InstallOptions.PdfPickerDisableTrustMode) == InstallOptions.PdfPickerDisableTrustMode)
                                {
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.CurrentUser, @"Software\Adobe\Adobe Acrobat\8.0\Originals\", iTrustedModeDisbaled);
                                    PdfPickerTransactions.Add(transactionItem);
                                }
                            }
                                //HKCU
                            else if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\8.0\\InstallPath") != null &&
                                        Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\8.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                            {
                                _pluginPath.Add(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\8.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                                if ((installOptions & InstallOptions.PdfPickerDisableTrustMode) == InstallOptions.PdfPickerDisableTrustMode)
                                {
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.CurrentUser, @"Software\Adobe\Adobe Acrobat\8.0\Originals\", iTrustedModeDisbaled);
                                    PdfPickerTransactions.Add(transactionItem);
                                }
                            }
                            #endregion

                            #region Check For Adobe Acrobat 9.0
                            //HKLM
                            if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\9.0\\InstallPath") != null &&
                                Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\9.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                            {
                                _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\9.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                                if ((installOptions & InstallOptions.PdfPickerDisableTrustMode) == InstallOptions.PdfPickerDisableTrustMode)
                                {
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.CurrentUser, @"Software\Adobe\Adobe Acrobat\9.0\Originals\", iTrustedModeDisbaled);
                                    PdfPickerTransactions.Add(transactionItem);
                                }
                            }
                                //HKCU
                            else if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\9.0\\InstallPath") != null &&
                                        Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\9.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                            {
                                _pluginPath.Add(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\9.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                                if ((installOptions & InstallOptions.PdfPickerDisableTrustMode) == InstallOptions.PdfPickerDisableTrustMode)
                                {
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.CurrentUser, @"Software\Adobe\Adobe Acrobat\9.0\Originals\", iTrustedModeDisbaled);
                                    PdfPickerTransactions.Add(transactionItem);
                                }
                            }
                            #endregion

                            #region Check For Adobe Acrobat 10.0
                            //HKLM
                            if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\10.0\\InstallPath") != null &&
                                Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\10.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                            {
                                _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\10.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                                if ((installOptions & InstallOptions.PdfPickerDisableTrustMode) == InstallOptions.PdfPickerDisableTrustMode)
                                {
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.CurrentUser, @"Software\Adobe\Adobe Acrobat\10.0\Originals\", iTrustedModeDisbaled);
                                    PdfPickerTransactions.Add(transactionItem);
                                }

                                // A 10.0 install of the second family also switches on the
                                // whitelist step.
                                isVista = true;
                            }
                                //HKCU
                            else if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\10.0\\InstallPath") != null &&
                                        Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\10.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                            {
                                _pluginPath.Add(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\10.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                                if ((installOptions & InstallOptions.PdfPickerDisableTrustMode) == InstallOptions.PdfPickerDisableTrustMode)
                                {
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.CurrentUser, @"Software\Adobe\Adobe Acrobat\10.0\Originals\", iTrustedModeDisbaled);
                                    PdfPickerTransactions.Add(transactionItem);
                                }

                                isVista = true;
                            }
                            #endregion
                            #endregion
                            // Guards extraction and copying. With no install folder collected,
                            // nothing is extracted, copied or deleted, and the old uninstall entry
                            // is left in place.
                            if (_pluginPath.Count > 0)
                            {
                                #region Init Local Values 2
                                // The archive is extracted once into %TEMP%\PdfPicker, and that
                                // folder is the copy source for every install folder in the loop.
                                string temp = Path.Combine(Path.GetTempPath(), "PdfPicker");
                                string pdfPickerInstallerPath = Path.Combine(temp, "CitaviPicker.api");
                                // A missing PdfPicker entry in installFileStreams throws here. The
                                // exception is traced at the PDF handler, the rest of this target
                                // is skipped and its flag stays set.
                                Zip.ZipFile.Extract(installFileStreams[AppType.PdfPicker], temp);
                                #endregion

                                #region Install Citavi Adobe Acrobat Picker
                                // Each install folder goes through three steps in order: cleanup
                                // of older layouts, the optional whitelist step, then the copy
                                // from the temp folder.
                                foreach (string siteName in _pluginPath)
                                {
                                    // For example, siteName "D:\Viewer\" gives the plug_ins
                                    // subfolder with the picker's folder name appended, e.g.
                                    // "D:\Viewer\plug_ins\" plus that name.
                                    string targetPluginPath = Path.Combine(siteName, @"plug_ins\Citavi Picker");

                                    #region Delete Old PdfPicker Files
                                    //Delete older Plugin from Version 2 and lower
                                    if (File.Exists(Path.Combine(siteName, @"plug_ins\CitaviPicker.api")))
                                    {
                                        //Delete Old API-File
                                        File.Delete(Path.Combine(siteName, @"plug_ins\CitaviPicker.api"));
                                    }
                                    // Removes the backup file left by the older single-file layout
                                    // directly in plug_ins, in addition to the old API file
                                    // handled above.
                                    if (File.Exists(Path.Combine(siteName, @"plug_ins\CitaviPicker.bac")))
                                    {
                                        //Delete Back-up-File
                                        File.Delete(Path.Combine(siteName, @"plug_ins\CitaviPicker.bac"));
                                    }

                                    // The older subfolder layout, whose name has no space. The API
                                    // file is deleted first and without protection, so a locked
                                    // file throws out to the PDF handler, while the folder removal
                                    // below may fail quietly.
                                    if (File.Exists(Path.Combine(siteName, @"plug_ins\CitaviPicker\CitaviPicker.api")))
                                    {
                                        File.Delete(Path.Combine(siteName, @"plug_ins\CitaviPicker\CitaviPicker.api"));
                                        // Failing to remove the folder must not stop the install,
                                        // so this exception alone is swallowed without a trace.
                                        try
                                        {
                                            System.IO.Directory.Delete(Path.Combine(siteName, @"plug_ins\CitaviPicker"), true);
                                        }
                                        //There could be difficulties deleting the CitaviPicker-Folder - for example if the folder is used by Adobe Reader - so do not regard OnException
                                        catch { }
                                    }
                                    #endregion

                                    #region Register ProtectedModeWhitelistConfig.txt
                                    // Runs for every collected folder once any 10.0 install was
                                    // found, as described at isVista.
                                    if (isVista)
                                    {
                                        //Set MachinePolicy
                                        try
                                        {
                                            Dictionary<string, int> valueDictionary = new Dictionary<string, int>();
                                            valueDictionary.Add("bUseWhitelistConfigFile", 1);

                                            // Sets the machine policy DWord
                                            // bUseWhitelistConfigFile = 1 under the 10.0 policy
                                            // key, whichever folder is being handled. CreateSubKey
                                            // opens the key if it already exists. This needs write
                                            // access to LocalMachine; a failure is traced below
                                            // and the copy step still runs.
                                            RegistryKey rkPolicyMachine_Whitelist = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Policies\\Adobe\\Acrobat Reader\\10.0\\FeatureLockDown");
                                            rkPolicyMachine_Whitelist.SetValue("bUseWhitelistConfigFile", 1, RegistryValueKind.DWord);

                                            // The whitelist file sits in the install folder
                                            // itself, not in plug_ins.
                                            string whitelistPath = Path.Combine(siteName, @"ProtectedModeWhitelistConfig.txt");
                                            if (File.Exists(whitelistPath))
                                            {
                                                // Three cases follow. With no picker pipe token at
                                                // all, the five entries are appended. With the token
                                                // present but the starred named-pipe entry missing,
                                                // the older entries are widened in place. With both
                                                // present, the file is left alone, so repeated
                                                // installs add no duplicates.
                                                string whitelistConfig = File.ReadAllText(whitelistPath);
                                                if (whitelistConfig.IndexOf(@"CitaviPickerPipe") == -1)
                                                {
                                                    StringBuilder whitelist_Output = new StringBuilder();
                                                    whitelist_Output.Append(whitelistConfig);
                                                    // The five entries allow registry access under the
                                                    // vendor's CurrentUser key, running the main
                                                    // executable, named pipes and files matching the
                                                    // pipe prefix, and one fixed temp PDF file.
                                                    whitelist_Output.AppendLine(@"REG_ALLOW_ANY=HKEY_CURRENT_USER\Software\ZenlaNia Software\*");
                                                    // The executable path comes from
                                                    // InstallSettings.InstallPath plus "Bin". For
                                                    // example, "C:\Prog\App" gives
                                                    // "PROCESS_ALL_EXEC=C:\Prog\App\Bin\" followed by
                                                    // the executable name.
                                                    whitelist_Output.AppendLine(@"PROCESS_ALL_EXEC=" + Path.Combine(InstallSettings.InstallPath, @"Bin\Citavi.exe"));
                                                    whitelist_Output.AppendLine(@"NAMEDPIPES_ALLOW_ANY=CitaviPickerPipe*");
                                                    whitelist_Output.AppendLine(@"FILES_ALLOW_ANY=*CitaviPickerPipe*");
                                                    whitelist_Output.AppendLine(@"FILES_ALLOW_ANY=%TEMP%\CitaviPicker.pdf");
                                                    // Rewrites the whole file: the existing text
                                                    // followed by the new lines.
                                                    File.WriteAllText(whitelistPath, whitelist_Output.ToString());
                                                }
                                                else if (whitelistConfig.IndexOf("NAMEDPIPES_ALLOW_ANY=CitaviPickerPipe*") == -1)
                                                {
                                                    //For Older Versions we need to update the NAMEDPIPES_ALLOW_ANY Entry. Prior to Build 3511 only "CitaviPickerPipe" was allowed
                                                    whitelistConfig = whitelistConfig.Replace(@"NAMEDPIPES_ALLOW_ANY=CitaviPickerPipe", @"NAMEDPIPES_ALLOW_ANY=CitaviPickerPipe*");
                                                    //For Older Versions we need to update the FILES_ALLOW_ANY Entry. Prior to Build 3511 only "CitaviPickerPipe" was allowed
                                                    whitelistConfig = whitelistConfig.Replace(@"FILES_ALLOW_ANY=*CitaviPickerPipe", @"FILES_ALLOW_ANY=*CitaviPickerPipe*");
                                                    // Each Replace adds a trailing asterisk to the older
                                                    // unstarred entry, so pipe and file names that carry
                                                    // a suffix also match. The file is then written back
                                                    // with all other lines unchanged.
                                                    File.WriteAllText(whitelistPath, whitelistConfig);
                                                }
                                            }
                                            else
                                            {
                                                // No whitelist file yet: a new one is created
                                                // holding only the same five entries.
                                                StringBuilder whitelist_Output = new StringBuilder();
                                                whitelist_Output.AppendLine(@"REG_ALLOW_ANY=HKEY_CURRENT_USER\Software\ZenlaNia Software\*");
                                                whitelist_Output.AppendLine(@"PROCESS_ALL_EXEC=" + Path.Combine(InstallSettings.InstallPath, @"Bin\Citavi.exe"));
                                                whitelist_Output.AppendLine(@"NAMEDPIPES_ALLOW_ANY=CitaviPickerPipe*");
                                                whitelist_Output.AppendLine(@"FILES_ALLOW_ANY=*CitaviPickerPipe*");
                                                whitelist_Output.AppendLine(@"FILES_ALLOW_ANY=%TEMP%\CitaviPicker.pdf");
                                                File.WriteAllText(whitelistPath, whitelist_Output.ToString());
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Whitelist and policy failures are traced only, so
                                            // the plugin copy below still happens for this folder.
                                            Diagnostics.Trace(ex);
                                        }
                                    }
                                    #endregion

                                    // Directory.CreateDirectory also creates a missing plug_ins
                                    // parent, so one call covers both levels.
                                    if (!Directory.Exists(targetPluginPath))
                                        Directory.CreateDirectory(targetPluginPath);

                                    // GetFiles is not recursive, so only files at the top level of
                                    // the temp folder are copied. Overwrite is true, so files from
                                    // an earlier install are replaced.
                                    foreach (string file in Directory.GetFiles(temp))
                                    {
                                        FileInfo fileInfo = new FileInfo(file);
                                        // Only the file name is kept; every file lands directly in
                                        // targetPluginPath.
                                        string destionationFileName = Path.Combine(targetPluginPath, fileInfo.Name);
                                        File.Copy(fileInfo.FullName, destionationFileName, true);
                                    }

                                    #region Not needed anymore

                                    // Removes this executable from the target folder after the
                                    // copy, so it is not left there whether it came from an
                                    // earlier install or from the archive.
                                    if (File.Exists(Path.Combine(targetPluginPath, @"Deinstallieren.exe")))
                                    {
                                        File.Delete(Path.Combine(targetPluginPath, @"Deinstallieren.exe"));
                                    }
                                    #endregion
                                }
                                #endregion

                                #region Delete old Remove Entry in Registry
                                // Runs once after all folders. With throwOnMissingSubKey false, an
                                // absent key is not an error; a key that has subkeys would still
                                // make DeleteSubKey throw.
                                Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\Citavi Picker für Adobe Reader und Adobe Acrobat", false);
                                #endregion
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the PDF target ends here. It is traced under the
                        // "InstallPdfPicker" label and the Firefox target still runs.
                        Diagnostics.Trace(ex, "InstallPdfPicker");
                    }
                    #endregion
                }
                #endregion

                #region FierfoxPicker

                // The Firefox target has its own handler, so a failure here does not affect the
                // Internet Explorer target.
                if ((installOptions & InstallOptions.InstallFirefoxPicker) == InstallOptions.InstallFirefoxPicker)
                {
                    try
                    {
                        // For this target, Validate only checks that the FirefoxURL class key
                        // exists. If it does not, the flag is cleared and nothing else runs.
                        if (!Validate(PickerType.Firefox))
                            installOptions = (InstallOptions)(installOptions - InstallOptions.InstallFirefoxPicker);
                        else
                        {
                            #region Validate FIrefox Path
                            // Reads the default value of DefaultIcon. If that subkey is missing,
                            // OpenSubKey returns null and the GetValue call throws, which is
                            // traced at the Firefox handler.
                            string path = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("FirefoxURL\\DefaultIcon").GetValue("", string.Empty).ToString();
                            if (!string.IsNullOrEmpty(path))
                            {
                                // Drops the last two characters, i.e. the icon index suffix. For
                                // example, "C:\Prog\Fx\firefox.exe,1" becomes
                                // "C:\Prog\Fx\firefox.exe".
                                path = path.Remove(path.Length - 2);
                                Diagnostics.Trace("Firefox-Path: " + path);
                                // Continues only when the trimmed path names an existing file.
                                // Otherwise the path is traced and the target is skipped with its
                                // flag still set.
                                if (File.Exists(path))
                                {
                                    #endregion
                                    Diagnostics.Trace("Start Install FirefoxPicker");
                                    #region Init Local Values

                                    // Lowercases the path and removes the executable name, then
                                    // appends the extension folder. For example,
                                    // "c:\prog\fx\firefox.exe" becomes
                                    // "c:\prog\fx\extensions\{…}". A copy already in that folder
                                    // is deleted.
                                    path = path.ToLower().Replace("firefox.exe", string.Empty) + "extensions\\{8AA36F4F-6DC7-4c06-77AF-5035170634FE}";
                                    if (Directory.Exists(path))
                                    {
                                        Directory.Delete(path, true);
                                    }
                                    string appDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                                    // The extension is extracted into CommonApplicationData rather
                                    // than the browser folder, e.g. under "C:\ProgramData\" plus
                                    // the vendor and picker subfolders.
                                    string installPath = Path.Combine(appDataPath, @"ZenlaNia Software\Citavi Picker\Firefox");
                                    #endregion

                                    #region Define tranasctions
                                    // Queues a registry value under LocalMachine whose name is the
                                    // extension folder's id and whose data is installPath. It is
                                    // written only when the Firefox transactions run.
                                    Dictionary<string, string> valueDictionary = new Dictionary<string,string>();
                                    valueDictionary.Add("{8AA36F4F-6DC7-4c06-77AF-5035170634FE}", installPath);
                                    TransactionItem transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Mozilla\Firefox\Extensions", valueDictionary);
                                    FirefoxPickerTransactions.Add(transactionItem);
                                    #endregion
                                    #region Install Picker File
                                    // The files are extracted now, before the queued registry item
                                    // runs. CreateDirectory does nothing if the folder already
                                    // exists.
                                    Directory.CreateDirectory(installPath);
                                    Zip.ZipFile.Extract(installFileStreams[AppType.FirefoxPicker], installPath);
                                    #endregion
                                    #region Set Permissions for C2-FirefoxPicker
                                    try
                                    {
                                        // Walks every file in installPath, subfolders included,
                                        // and grants read and execute access through
                                        // ValidateFilePermissons. A failure is traced and stops
                                        // only this loop.
                                        foreach (string file in Directory.GetFiles(installPath, "*.*", SearchOption.AllDirectories))
                                        {
                                            ValidateFilePermissons(file);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Diagnostics.Trace(ex);
                                    }
                                    #endregion

                                    #region Try reset all Local Firefox Profiles
                                    try
                                    {
                                        //Get LocalUserProfile Path using Registry
                                        RegistryKey baseKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\ProfileList");
                                        // The subkey names are user SIDs, one per profile known to
                                        // the machine. If the ProfileList key cannot be opened,
                                        // baseKey is null and the exception is traced at the
                                        // "Remove C2-FirefoxPicker" handler.
                                        string[] values = baseKey.GetSubKeyNames();

                                        // Takes the installing user's roaming AppData path as a
                                        // template for the part that sits below each profile root.
                                        string vistaProfilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                                        // Removes everything up to and including the first
                                        // backslash after the current user name. For example,
                                        // "C:\Users\someuser\AppData\Roaming" becomes
                                        // "AppData\Roaming", which is then joined to every other
                                        // profile's root.
                                        vistaProfilePath = Regex.Replace(vistaProfilePath, @"^.+?" + System.Environment.UserName + ".*?\\\\", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Multiline);

                                        #region Parse UserProfiles
                                        // Each profile has its own handler, so one unreadable or
                                        // locked profile does not stop the others.
                                        for (int i = 0; i < values.Length; i++)
                                        {
                                            try
                                            {
                                                string currentSID = values[i];
                                                // ProfileImagePath is the profile root, e.g.
                                                // "C:\Users\someuser". A missing value yields an
                                                // empty string and the else branch below.
                                                string userProfilePath = baseKey.OpenSubKey(currentSID).GetValue("ProfileImagePath", string.Empty).ToString();

                                                if (!string.IsNullOrEmpty(userProfilePath))
                                                {
                                                    //Reset Profile
                                                    DirectoryInfo firefoxProfilesPath = new DirectoryInfo(System.IO.Path.Combine(userProfilePath, vistaProfilePath + @"\Mozilla\Firefox\Profiles"));
                                                    // Profiles without this Profiles folder are skipped
                                                    // silently.
                                                    if (Directory.Exists(firefoxProfilesPath.FullName))
                                                    {
                                                        #region Get Primary Profile Path
                                                        string profilePath = string.Empty;
                                                        // Takes the first folder whose name contains
                                                        // ".default", in the order GetDirectories returns
                                                        // them. Substring matching means
                                                        // "x1.default-release" also qualifies. Other
                                                        // profiles are not touched.
                                                        foreach (DirectoryInfo folder in firefoxProfilesPath.GetDirectories())
                                                        {
                                                            //Get LocalUserProfiles/Roaming/Mozilla/Firefox/
                                                            if (folder.Name.IndexOf(".default") != -1)
                                                            {
                                                                profilePath = folder.FullName;
                                                                break;
                                                            }
                                                        }
                                                        #endregion
                                                        #region Reset Firefox-Settings
                                                        // The old packaged extension and the old unpacked
                                                        // extension folder are removed only when a matching
                                                        // profile folder was found.
                                                        if (profilePath.Length > 0)
                                                        {
                                                            //Delete Old Extension.xpi
                                                            if (File.Exists(Path.Combine(profilePath, @"extensions\CitaviPicker.xpi")))
                                                            {
                                                                File.Delete(Path.Combine(profilePath, @"extensions\CitaviPicker.xpi"));
                                                            }

                                                            //Delete C2-FirefoxPlugin
                                                            if (Directory.Exists(Path.Combine(profilePath, "extensions\\{8AA36F4F-6DC7-4c06-77AF-5035170634FE}")))
                                                            {
                                                                Diagnostics.Trace("Delete FirefoxPicker: " + Path.Combine(profilePath, "extensions\\{8AA36F4F-6DC7-4c06-77AF-5035170634FE}"));
                                                                Directory.Delete(Path.Combine(profilePath, "extensions\\{8AA36F4F-6DC7-4c06-77AF-5035170634FE}"), true);
                                                            }
                                                        }

                                                        //Delete Profiles-Cache (Firefox gets rid of old C1-FirefoxPlugin-Cache)
                                                        string filePath = Path.Combine(profilePath, "extensions.ini");
                                                        // Renames extensions.ini to a .bak file. Any
                                                        // existing .bak is deleted first because File.Move
                                                        // fails when the destination exists, so exactly one
                                                        // previous copy is kept.
                                                        string fileBackupPath = Path.Combine(profilePath, "extensions.ini.bak");
                                                        if (File.Exists(filePath))
                                                        {
                                                            if (File.Exists(fileBackupPath))
                                                            {
                                                                File.Delete(fileBackupPath);
                                                            }
                                                            File.Move(filePath, fileBackupPath);
                                                            Diagnostics.Trace("Delete: " + filePath);
                                                        }

                                                        // Same rename-to-backup pattern for the extension
                                                        // cache file.
                                                        string cachePath = Path.Combine(profilePath, "extensions.cache");
                                                        string cacheBackupPath = Path.Combine(profilePath, "extensions.cache.bak");
                                                        if (File.Exists(cachePath))
                                                        {
                                                            if (File.Exists(cacheBackupPath))
                                                            {
                                                                File.Delete(cacheBackupPath);
                                                            }
                                                            File.Move(cachePath, cacheBackupPath);
                                                            Diagnostics.Trace("Delete: " + cachePath);
                                                        }

                                                        // Same rename-to-backup pattern for the extension
                                                        // RDF file.
                                                        string rdfPath = Path.Combine(profilePath, "extensions.rdf");
                                                        string rdfBackupPath = Path.Combine(profilePath, "extensions.rdf.bak");
                                                        if (File.Exists(rdfPath))
                                                        {
                                                            if (File.Exists(rdfBackupPath))
                                                            {
                                                                File.Delete(rdfBackupPath);
                                                            }
                                                            File.Move(rdfPath, rdfBackupPath);
                                                            Diagnostics.Trace("Delete: " + rdfPath);
                                                        }
                                                        #endregion
                                                    }
                                                }
                                                else
                                                {
                                                    // Reached when the SID has no ProfileImagePath
                                                    // value.
                                                    Diagnostics.Trace("FirefoxProfilePath existiert nicht");
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Diagnostics.Trace(ex);
                                            }
                                        }
                                        #endregion
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any failure in the profile sweep is traced here, after
                                        // the extension files have already been extracted, so the
                                        // install itself still counts.
                                        Diagnostics.Trace(ex, "Remove C2-FirefoxPicker");
                                    }
                                    #endregion
                                    Diagnostics.Trace("End Install FirefoxPicker");
                                }
                                else
                                {
                                    Diagnostics.Trace(path, "FirefoxPath not exists");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches any failure of the Firefox target, including a missing archive
                        // entry in installFileStreams.
                        Diagnostics.Trace(ex, "InstallFirefoxPicker");
                    }
                }
                #endregion

                #region InternetExplorerPicker

                // MS Anleitung:
                //http://msdn.microsoft.com/en-us/library/bb250436.aspx
                //
                //   To create a registry entry that installs BHOs that run in the same memory process as Microsoft® Internet Explorer, create a subkey called Browser Helper Objects with a pointer to the COM class identifier (CLSID) of the BHO under the following registry key:
                //   HKLM\Software\Microsoft\Windows\CurrentVersion\Explorer
                //
                //   (Preferably use HKCU\Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\{CLSID}\ instead)
                //
                //
                // Zusätzlich:
                //Internet Explorer Extension
                //Link: http://msdn.microsoft.com/en-us/library/aa753613(VS.85).aspx
                //Hier: Anzeigen des Knopfs seitens IE (HKLM)
                //SOFTWARE\Microsoft\Internet Explorer\Extensions\"{619D670F-B735-4da7-AC6D-F3BD358E325E}"
                // "ButtonText"="ClipperControl Object"
                // "CLSID"="{1FBA04EE-3024-11d2-8F1F-0000F87ABD16}"
                // "ClsidExtension"="<registered CLSID>"
                // "Default Visible"="Yes"
                // "Icon"="<location of icon file>"
                // "HotIcon"="<location of hot icon file>"

                // Low Rights elevation policy:
                //SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\
                //Link: http://msdn.microsoft.com/en-us/library/ms974580.aspx

                // Klicken auf Menü:
                //HKEY_CURRENT_USER\SOFTWARE\Microsoft\Internet Explorer\MenuExt\&Citavi Picker...

                if ((installOptions & InstallOptions.InstallInternetExplorerPicker) == InstallOptions.InstallInternetExplorerPicker)
                {
                    #region Validate IE Existing
                    // For this target, Validate requires an Internet Explorer Version value under
                    // LocalMachine with a major version of at least 7.
                    if (!Validate(PickerType.InternetExplorer))
                    {
                        Diagnostics.Trace("InternetExplorer Picker Validate failed");
                        // Same flag clearing as the other targets, safe because the bit was tested
                        // above.
                        installOptions = (InstallOptions)(installOptions - InstallOptions.InstallInternetExplorerPicker);
                    }
                    else
                    {

                        #region Check for CLRInstalled
                        // A missing framework key or InstallRoot value makes this line throw. The
                        // exception reaches the outer handler, the whole Internet Explorer section
                        // is skipped and its flag stays set.
                        string dotNetPath = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\.NETFramework\").GetValue("InstallRoot").ToString();
                        string dotNetAdPath = Path.Combine(dotNetPath, @"v2.0.50727");
                        #endregion
                        #region Init Local Values

                        string appDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                        // installPath is the target folder for the queued file copies, and it also
                        // appears in the icon values and the menu URL below.
                        string installPath = Path.Combine(appDataPath, @"ZenlaNia Software\Citavi Picker\Internet Explorer");

                        //Create AppData-Directories
                        Directory.CreateDirectory(installPath);

                        //Dictionary to define Register-Settings
                        Dictionary<string, string> valueDictionary = new Dictionary<string, string>();
                        // Holds DWord values for the registry items. It is cleared and refilled
                        // before each item that uses it.
                        Dictionary<string, int> dictionaryDWord = new Dictionary<string, int>();
                        #endregion

                        #region Extract Citavi Picker into Temp
                        //Extract Citavi Picekr into Temp
                        string installerPath = Path.Combine(Path.GetTempPath(), @"InternetExplorerPicker");
                        // Extracted into %TEMP%\InternetExplorerPicker. The queued file and
                        // COM/GAC items read their sources from here, so this folder must still
                        // exist when the queue is run.
                        Zip.ZipFile.Extract(installFileStreams[AppType.InternetExplorerPicker], installerPath);
                        #endregion
                        #region Remove IEPicker 1.0
                        // Removes the 1.0 plugin from either of its two possible locations.
                        // Failures are traced and the new install continues.
                        try
                        {
                            string targetPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles), @"Internet Explorer\PLUGINS\Citavi Picker\");
                            // All three conditions must hold: the folder exists, the assembly is
                            // in the GAC, and the DLL is present. COM unregistration comes before
                            // GAC removal.
                            if (Directory.Exists(targetPath) && Fusion.IsAssemblieyInGAC("Fenvano.Citavi.IEPicker") && File.Exists(Path.Combine(targetPath, "Fenvano.Citavi.IEPicker.dll")))
                            {
                                COMUtil.ComUnRegister(Path.Combine(targetPath, "Fenvano.Citavi.IEPicker.dll"));
                                COMUtil.GacRemove(Path.Combine(targetPath, "Fenvano.Citavi.IEPicker.dll"));
                            }

                            string targetPath2 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + @"\assembly\GAC_32\ZenlaNia.Citavi.IEPicker\1.0.0.0__f59eabe05cc67589";
                            // Turns a system path into the Windows assembly store path. For
                            // example, "C:\Windows\system32\assembly\GAC_32\..." becomes
                            // "c:\windows\assembly\GAC_32\...".
                            targetPath2 = targetPath2.ToLowerInvariant().Replace(@"\system32", String.Empty);
                            // Removes the plugin assembly from the GAC only when its DLL is found
                            // at that path.
                            if (Directory.Exists(targetPath2) && File.Exists(Path.Combine(targetPath2, @"ZenlaNia.Citavi.IEPicker.dll")))
                            {
                                Diagnostics.Trace("Remove IEPicker V.1.0");
                                COMUtil.GacRemove(Path.Combine(targetPath2, @"ZenlaNia.Citavi.IEPicker.dll"));
                            }
                        }
                        catch (Exception ex)
                        {
                            Diagnostics.Trace(ex);
                        }
                        #endregion


                        #region Prepare Register Tranasctions

                        //Register Internet Explorer-Button
                        #region Register Internet Explorer-Button
                        //Normaly: --- Install Files
                        //Copy the data files to install
                        TransactionItem transactionItem = new FileTransactionItem(@"Picker.ico", installPath, Path.Combine(installerPath, @"Picker.ico"));
                        // Items are added in this order: support files, interop assemblies, the
                        // plugin's COM and GAC registration, the plugin file, then the registry
                        // entries. The icon must be queued before the button values that point to
                        // it.
                        InternetExplorerPickerTransactions.Add(transactionItem);
                        transactionItem = new FileTransactionItem(@"ShowContextMenu.html", installPath, Path.Combine(installerPath, @"ShowContextMenu.html"));
                        InternetExplorerPickerTransactions.Add(transactionItem);

                        transactionItem = new FileTransactionItem(@"CitaviInternetExplorerPickerHelper.exe", installPath, Path.Combine(installerPath, @"CitaviInternetExplorerPickerHelper.exe"));
                        InternetExplorerPickerTransactions.Add(transactionItem);

                        //Install Interop.SHDocVw.dll in the COM and GAC for shdocvw interop
                        if (!Fusion.IsAssemblieyInGAC("Interop.SHDocVw"))
                        {
                            // The interop assembly is queued only when the GAC does not already
                            // hold it, so an existing registration is left untouched. COM
                            // registration is queued before GAC install.
                            transactionItem = new ProcessTransactionItem(ProcessTransactionType.COMInstall, Path.Combine(installerPath, "Interop.SHDocVw.dll"));
                            InternetExplorerPickerTransactions.Add(transactionItem);
                            transactionItem = new ProcessTransactionItem(ProcessTransactionType.GACInstall, Path.Combine(installerPath, "Interop.SHDocVw.dll"));
                            InternetExplorerPickerTransactions.Add(transactionItem);
                            Diagnostics.Trace("Install Interop.SHDocVw");
                        }

                        //Install Microsoft.mshtml.dll in the COM and GAC for mshtml interop
                        if (!Fusion.IsAssemblieyInGAC("Microsoft.mshtml"))
                        {
                            // Same condition and order for the second interop assembly.
                            transactionItem = new ProcessTransactionItem(ProcessTransactionType.COMInstall, Path.Combine(installerPath, "Microsoft.mshtml.dll"));
                            InternetExplorerPickerTransactions.Add(transactionItem);
                            transactionItem = new ProcessTransactionItem(ProcessTransactionType.GACInstall, Path.Combine(installerPath, "Microsoft.mshtml.dll"));
                            InternetExplorerPickerTransactions.Add(transactionItem);
                            Diagnostics.Trace("Install Microsoft.mshtml");
                        }

                        //Install Plugin DLL in the COM and GAC
                        transactionItem = new ProcessTransactionItem(ProcessTransactionType.COMInstall, Path.Combine(installerPath, "ZenlaNia.Citavi.IEPicker.dll"));
                        // The plugin assembly is always queued for COM and then GAC registration,
                        // using the temp extraction folder as its source.
                        InternetExplorerPickerTransactions.Add(transactionItem);
                        transactionItem = new ProcessTransactionItem(ProcessTransactionType.GACInstall, Path.Combine(installerPath, "ZenlaNia.Citavi.IEPicker.dll"));
                        InternetExplorerPickerTransactions.Add(transactionItem);

                        // The plugin DLL is also queued for copying into installPath.
                        // RunUninstallation later looks for it there.
                        transactionItem = new FileTransactionItem(@"ZenlaNia.Citavi.IEPicker.dll", installPath, Path.Combine(installerPath, @"ZenlaNia.Citavi.IEPicker.dll"));
                        InternetExplorerPickerTransactions.Add(transactionItem);

                        //Add the registry settings for the CitaviPicker button

                        //Use HKLM instead of HKCU
                        valueDictionary.Clear();
                        // Button values: text, the fixed host CLSID and the plugin's extension id.
                        // Both icon values point to Picker.ico in installPath, which is queued
                        // above as a file copy.
                        valueDictionary.Add("ButtonText", "Citavi Picker");
                        valueDictionary.Add("CLSID", "{1FBA04EE-3024-11d2-8F1F-0000F87ABD16}");
                        valueDictionary.Add("ClsidExtension", "{609D670F-B735-4da7-AC6D-F3BD358E325E}");
                        valueDictionary.Add("Default Visible", "Yes");
                        valueDictionary.Add("Icon", Path.Combine(installPath, @"Picker.ico"));
                        valueDictionary.Add("Hot Icon", Path.Combine(installPath, @"Picker.ico"));
                        // The button key uses one id, while ClsidExtension carries the different
                        // id that the helper-object key below and the uninstaller's CLSID cleanup
                        // also use.
                        transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Microsoft\Internet Explorer\Extensions\{619D670F-B735-4da7-AC6D-F3BD358E325E}", valueDictionary);
                        InternetExplorerPickerTransactions.Add(transactionItem);

                        //Add the registry setting for the CitaviPicker menu
                        valueDictionary.Clear();
                        valueDictionary.Add(string.Empty, "file://" + installPath + @"\ShowContextMenu.html");
                        // Written under CurrentUser, so it applies only to the user running the
                        // installer. RunUninstallation sweeps every loaded user hive for it.
                        transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Microsoft\Internet Explorer\MenuExt\&Citavi Picker...", valueDictionary);
                        InternetExplorerPickerTransactions.Add(transactionItem);

                        //
                        // Newly added for Vista
                        // Add the Low Rights entries
                        //
                        valueDictionary.Clear();
                        // First elevation-policy entry: AppName csc.exe with the framework
                        // v2.0.50727 folder as AppPath and a Policy DWord of 3, under the same id
                        // as the button key.
                        valueDictionary.Add("AppName", "csc.exe");
                        valueDictionary.Add("AppPath", System.IO.Path.Combine(Environment.WindowsDirectory, @"Microsoft.Net\Framework\v2.0.50727"));
                        dictionaryDWord.Clear();
                        dictionaryDWord.Add("Policy", 3);
                        transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\{619D670F-B735-4da7-AC6D-F3BD358E325E}", valueDictionary, dictionaryDWord);
                        InternetExplorerPickerTransactions.Add(transactionItem);

                        valueDictionary.Clear();
                        valueDictionary.Add("AppName", "CitaviInternetExplorerPickerHelper.exe");
                        // Second entry, for the helper executable. This AppPath is computed again
                        // but equals installPath.
                        valueDictionary.Add("AppPath", System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), @"ZenlaNia Software\Citavi Picker\Internet Explorer"));
                        dictionaryDWord.Clear();
                        dictionaryDWord.Add("Policy", 3);
                        // Uses a third id, so it does not overwrite the entry above.
                        transactionItem = new RegistryTransactionItem(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\{629D670F-B735-4da7-AC6D-F3BD358E325E}", valueDictionary, dictionaryDWord);
                        InternetExplorerPickerTransactions.Add(transactionItem);

                        #endregion

                        //Register Internet Ecplorer IE7PRO-Plugin
                        #region Register Internet Ecplorer IE7PRO-Plugin

                        Dictionary<string, string> ie7ValueDictionary = new Dictionary<string, string>();

                        dictionaryDWord.Clear();
                        // The helper-object key receives no string values, only the NoExplorer
                        // DWord set to 1.
                        dictionaryDWord.Add("NoExplorer", 1);

                        //do not use HKCU for this key
                        transactionItem = new RegistryTransactionItem(
                          Microsoft.Win32.Registry.LocalMachine,
                          @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\{609D670F-B735-4da7-AC6D-F3BD358E325E}",
                          ie7ValueDictionary,
                          dictionaryDWord);
                        InternetExplorerPickerTransactions.Add(transactionItem);



                        #endregion
                        #region Delete old Remove Entry in Registry

                        // Runs at once, not queued. With throwOnMissingSubKey false, an absent key
                        // is ignored.
                        Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\Citavi Picker für den Internet Explorer", false);

                        #endregion

                        #region Remove Old Plugin-Files
                        // Deletes the old Program Files plugin folder at once. This must stay
                        // after the 1.0 removal above, which needs the DLL inside this folder to
                        // unregister it.
                        string pluginPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles), @"Internet Explorer\PLUGINS\Citavi Picker\");
                        if (Directory.Exists(pluginPath))
                        {
                            //Delete all existing Files
                            Directory.Delete(pluginPath, true);
                        }

                        #endregion

                        #endregion
                    }
                    #endregion
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Reached mainly from the Internet Explorer section or from Validate. The failure
                // is traced, and the caller still receives null.
                Diagnostics.Trace(ex, "Prepare Picker-Installation");
            }
            // The result is always null; failures show only in the trace and in any cleared flags.
            return null;
        }
        /// <summary>
        /// Removes each target whose Remove flag is set, in the order PDF, Firefox, Internet
        /// Explorer, each inside its own handler so one failure does not stop the next. Changes are
        /// made immediately rather than queued. The method returns true whatever happens.
        /// </summary>
        internal static bool RunUninstallation(InstallOptions installOptions)
        {
            if ((installOptions & InstallOptions.RemovePdfPicker) == InstallOptions.RemovePdfPicker)
            {
                try
                {
                    Diagnostics.Trace("RemovePdfPicker");
                    // Notifies any subscriber that PDF removal has begun, with a null sender and
                    // null first argument.
                    OnProgress(null, new ProgressEventArgs(null, ProgressType.Remove_Pdf_Picker));

                    #region HKLM


                    // Unlike the install path, only LocalMachine is read, version 7.0 is included,
                    // and every version found is added, with no else branches.
                    List<string> _pluginPath = new List<string>();
                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\7.0\\InstallPath") != null && Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\7.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\7.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());
                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\8.0\\InstallPath") != null && Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\8.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\8.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());
                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\9.0\\InstallPath") != null && Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\9.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\9.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());
                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\10.0\\InstallPath") != null && Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\10.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Acrobat Reader\\10.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\7.0\\InstallPath") != null && Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\7.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\7.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());
                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\8.0\\InstallPath") != null && Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\8.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\8.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());
                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\9.0\\InstallPath") != null && Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\9.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\9.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());
                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\10.0\\InstallPath") != null && Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\10.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        _pluginPath.Add(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Adobe\\Adobe Acrobat\\10.0\\InstallPath").GetValue(string.Empty, string.Empty).ToString());

                    // Each folder is cleaned independently. A failure in one folder ends the PDF
                    // removal for all the folders that follow.
                    foreach (string siteName in _pluginPath)
                    {
                        //Try delete pdfPicker in new Path
                        string targetPluginPath = Path.Combine(siteName, @"plug_ins\Citavi Picker");
                        // Removes the current plugin folder and everything in it. The older
                        // layouts that PrepareInstallation deletes are not handled here.
                        if (Directory.Exists(targetPluginPath))
                            Directory.Delete(targetPluginPath, true);


                        #region Remove Whitelist-Setting
                        // Edits the whitelist in the install folder whether or not the policy step
                        // ever ran for it.
                        string whitelistPath = Path.Combine(siteName, @"ProtectedModeWhitelistConfig.txt");
                        if (File.Exists(whitelistPath))
                        {
                            //Modify Whitelist
                            string whitelistConfig = File.ReadAllText(whitelistPath);
                            // The file is rewritten only when it contains the picker pipe token at
                            // all.
                            if (whitelistConfig.IndexOf(@"CitaviPickerPipe") != -1)
                            {
                                // Multiline makes ^ and $ match at each line, so each pattern
                                // clears only the matching text. The line breaks remain, which
                                // leaves empty lines behind.
                                whitelistConfig = Regex.Replace(whitelistConfig, @"^REG_ALLOW_ANY=HKEY_CURRENT_USER\\Software\\ZenlaNia Software.+$", string.Empty, RegexOptions.Multiline);
                                // The lazy .+? stops at the first occurrence of the executable
                                // name, so any path before it matches.
                                whitelistConfig = Regex.Replace(whitelistConfig, @"^PROCESS_ALL_EXEC=.+?Citavi.exe", string.Empty, RegexOptions.Multiline);
                                // \*? makes the asterisk optional, so both the older unstarred
                                // entry and the newer starred one are cleared.
                                whitelistConfig = Regex.Replace(whitelistConfig, @"^NAMEDPIPES_ALLOW_ANY=CitaviPickerPipe\*?", string.Empty, RegexOptions.Multiline);
                                // The leading asterisk is escaped and the trailing one optional,
                                // covering both forms written at install.
                                whitelistConfig = Regex.Replace(whitelistConfig, @"^FILES_ALLOW_ANY=\*CitaviPickerPipe\*?", string.Empty, RegexOptions.Multiline);
                                // Clears the fixed temp PDF entry.
                                whitelistConfig = Regex.Replace(whitelistConfig, @"^FILES_ALLOW_ANY=%TEMP%\\CitaviPicker\.pdf", string.Empty, RegexOptions.Multiline); //fix for Citavi 3.5 (Build)
                                // Writes the edited text back in place.
                                File.WriteAllText(whitelistPath, whitelistConfig);
                            }
                        }
                        #endregion
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    Diagnostics.Trace(ex, "RemovePdfPicker");
                }
            }

            // Firefox removal uses two separate handlers, so a missing DefaultIcon key does not
            // prevent the registry and folder cleanup that follows.
            if ((installOptions & InstallOptions.RemoveFirefoxPicker) == InstallOptions.RemoveFirefoxPicker)
            {
                try
                {
                    Diagnostics.Trace("RemoveFirefoxPicker");
                    OnProgress(null, new ProgressEventArgs(null, ProgressType.Remove_Firefox_Picker));
                    #region Remove Firefox Picker-Files
                    // If the DefaultIcon subkey is missing, this throws and is traced; the second
                    // block still runs.
                    string path = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("FirefoxURL\\DefaultIcon").GetValue("", string.Empty).ToString();
                    if (!string.IsNullOrEmpty(path))
                    {
                        // For example, "C:\Prog\Fx\firefox.exe,1" becomes "C:\Prog\Fx\", which
                        // Path.Combine then extends to the extension folder.
                        path = path.Replace("firefox.exe,1", string.Empty);
                        string firefoxPickerPath1X = System.IO.Path.Combine(path, "extensions\\{8AA36F4F-6DC7-4c06-77AF-5035170634FE}");

                        if (Directory.Exists(firefoxPickerPath1X))
                        {
                            Directory.Delete(firefoxPickerPath1X, true);
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    Diagnostics.Trace(ex, "RemoveFirefoxPicker");
                }

                try
                {
                    // The key is opened writable so the value can be deleted. With
                    // throwOnMissingValue false, an absent value is ignored.
                    RegistryKey baseKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Mozilla\Firefox\Extensions", true);
                    if (baseKey != null)
                        baseKey.DeleteValue("{8AA36F4F-6DC7-4c06-77AF-5035170634FE}", false);

                    string appDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                    string installPath = Path.Combine(appDataPath, @"ZenlaNia Software\Citavi Picker\Firefox");
                    // Removes the extracted extension from CommonApplicationData, the same folder
                    // PrepareInstallation fills.
                    if (Directory.Exists(installPath))
                    {
                        Directory.Delete(installPath, true);
                    }
                }
                catch (Exception ex)
                {
                    Diagnostics.Trace(ex, "RemoveFirefoxPicker");
                }
            }

            if ((installOptions & InstallOptions.RemoveInternetExplorerPicker) == InstallOptions.RemoveInternetExplorerPicker)
            {
                try
                {
                    Diagnostics.Trace("RemoveInternetExplorerPicker");
                    // Notifies any subscriber that Internet Explorer removal has begun.
                    OnProgress(null, new ProgressEventArgs(null, ProgressType.Remove_Internet_Explorer_Picker));

                    string appDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);

                    string installPath = Path.Combine(appDataPath, @"ZenlaNia Software\Citavi Picker\Internet Explorer");

                    // Deleted before any folder checks, so this policy entry goes even when no
                    // install folder is found.
                    Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Low Rights\ElevationPolicy\{619D670F-B735-4da7-AC6D-F3BD358E325E}", false);

                    // Falls back to the old Program Files location when the CommonApplicationData
                    // folder is missing.
                    if (!Directory.Exists(installPath))
                    {
                        installPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles), @"Internet Explorer\PLUGINS\Citavi Picker\");
                    }

                    //Begin Unregister IEPickerControl
                    if (Directory.Exists(installPath))
                    {
                        // COM unregistration comes before GAC removal, mirroring the install
                        // order.
                        if (File.Exists(Path.Combine(installPath, @"ZenlaNia.Citavi.IEPicker.dll")))
                        {
                            COMUtil.ComUnRegister(Path.Combine(installPath, @"ZenlaNia.Citavi.IEPicker.dll"));
                            COMUtil.GacRemove(Path.Combine(installPath, @"ZenlaNia.Citavi.IEPicker.dll"));
                        }
                        if (File.Exists(Path.Combine(installPath, @"ZenlaNia.Citavi.IEPicker.XmlSerializers.dll")))
                        {
                            // This call is given the bare file name, not the full path used for
                            // the plugin DLL.
                            COMUtil.GacRemove("ZenlaNia.Citavi.IEPicker.XmlSerializers.dll");
                        }

                        #region Remove all appropriate Register-Entries in HKCU
                        // The registry cleanup below runs only when an install folder exists,
                        // because it sits inside this branch.
                        RegistryUtil.DeleteSubKeyTree(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\Microsoft\Internet Explorer\MenuExt\&Citavi Picker...");

                        #endregion

                        #region Remove all appropriate Register-Entries in HKCR
                        // Removes the class registration under the same id used as ClsidExtension
                        // and for the helper-object key.
                        RegistryUtil.DeleteSubKeyTree(Microsoft.Win32.Registry.ClassesRoot, @"CLSID\{609D670F-B735-4da7-AC6D-F3BD358E325E}");

                        #endregion
                        #region Remove all appropriate Register-Entries in HKLM
                        RegistryUtil.DeleteSubKeyTree(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\{609D670F-B735-4da7-AC6D-F3BD358E325E}");
                        // Removes the helper-object key and the button key queued during install.
                        RegistryUtil.DeleteSubKeyTree(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Microsoft\Internet Explorer\Extensions\{619D670F-B735-4da7-AC6D-F3BD358E325E}");

                        #endregion

                        //Delete all existing Files
                        Directory.Delete(installPath, true);
                    }


                    //Windows 7 and Vista restore Menus in Registry
                    foreach (string userSid in Microsoft.Win32.Registry.Users.GetSubKeyNames())
                    {
                        // OpenSubKey returns null when that user has no menu entry, and such users
                        // are skipped.
                        RegistryKey r = Microsoft.Win32.Registry.Users.OpenSubKey(userSid + @"\SOFTWARE\Microsoft\Internet Explorer\MenuExt\&Citavi Picker...");
                        if (r != null)
                        {
                            // The right click menu path for custom handler exists right menu is deleted for that version of Citavi
                            Microsoft.Win32.Registry.Users.DeleteSubKey(userSid + @"\SOFTWARE\Microsoft\Internet Explorer\MenuExt\&Citavi Picker...");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Diagnostics.Trace(ex, "RemoveInternetExplorerPicker");
                }
            }
            // Always true; per-target failures appear only in the trace.
            return true;
        }
        /// <summary>
        /// Reports whether a target's host application is present. It does not check whether a
        /// picker is already installed.
        /// </summary>
        internal static bool Validate(PickerType pickerType)
        {
            switch (pickerType)
            {
                case PickerType.Firefox:
                    // True when the FirefoxURL class key exists; its contents are not checked.
                    return !(Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("FirefoxURL") == null);
                case PickerType.InternetExplorer:
                    // A missing Internet Explorer key, or an empty Version value, gives false.
                    RegistryKey rkSOFTWARE_Microsoft_InternetExplorer = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Internet Explorer");
                    if (rkSOFTWARE_Microsoft_InternetExplorer == null)
                        return false;

                    string version = rkSOFTWARE_Microsoft_InternetExplorer.GetValue("Version", string.Empty).ToString();
                    if (version.Length == 0)
                        return false;

                    // System.Version needs at least major.minor. For example, "8.0.7600.16385"
                    // gives major 8 and true, "6.0.2900" gives false, and a one-part string such
                    // as "9" throws to the caller.
                    if (new System.Version(version).Major < 7)
                        return false;

                    return true;
                // Checks versions 8.0, 9.0 and 10.0 of both product families under LocalMachine
                // only, and returns true at the first non-empty default value. Version 7.0 and
                // CurrentUser-only installs give false.
                case PickerType.Pdf:
                    //HKLM
                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Acrobat Reader\8.0\InstallPath\") != null &&
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Acrobat Reader\8.0\InstallPath\").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        return true;

                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Acrobat Reader\9.0\InstallPath\") != null &&
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Acrobat Reader\9.0\InstallPath\").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        return true;

                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Acrobat Reader\10.0\InstallPath\") != null &&
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Acrobat Reader\10.0\InstallPath\").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        return true;

                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Adobe Acrobat\8.0\InstallPath\") != null &&
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Adobe Acrobat\8.0\InstallPath\").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        return true;

                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Adobe Acrobat\9.0\InstallPath\") != null &&
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Adobe Acrobat\9.0\InstallPath\").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        return true;

                    if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Adobe Acrobat\10.0\InstallPath\") != null &&
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Adobe Acrobat\10.0\InstallPath\").GetValue(string.Empty, string.Empty).ToString().Length > 0)
                        return true;

                    // None of the six LocalMachine entries had a non-empty install path.
                    return false;
                default:
                    // Any other PickerType is treated as not present.
                    return false;
            }
        }
        /// <summary>
        /// Adds an Allow rule granting the Everyone group read and execute on one file. Errors are
        /// traced and never thrown, so the caller's loop continues.
        /// </summary>
        private static void ValidateFilePermissons(string path)
        {
            try
            {
                // A path that does not name an existing file is skipped without changes.
                if (!File.Exists(path)) return;

                //Set Permissions
                SecurityIdentifier securityIdentifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // Translates the well-known world SID into its localized account name, so the rule
                // names the group correctly on any system language.
                NTAccount account = securityIdentifier.Translate(typeof(NTAccount)) as NTAccount;
                string accountName = account.ToString();

                FileSecurity securityRule = File.GetAccessControl(path);
                // AddAccessRule adds to the file's existing entries rather than replacing them.
                securityRule.AddAccessRule(new FileSystemAccessRule(accountName, FileSystemRights.ReadAndExecute, AccessControlType.Allow));
                // Writes the updated security descriptor back to the file.
                File.SetAccessControl(path, securityRule);
            }
            catch (Exception ex)
            {
                // A failure, such as lacking rights to change the file's ACL, is only traced.
                Diagnostics.Trace(ex);
            }
        }

        #endregion
    }
}
