using System;
using ZenlaNia.Installer.Definitions;
using System.Security;
using ZenlaNia.Installer.Library.COM;

namespace ZenlaNia.Installer.Library.Transaction
{
    /// <summary>
    /// Runs a custom process or a COM/GAC registration. Install types act only in Commit, remove
    /// types only in Uninstall; Custom acts in both, with different arguments.
    /// </summary>
    class ProcessTransactionItem : TransactionItem
    {
        private bool _isExecuted = false;
        private bool _waitForExit = false;

        private string _installArgs = String.Empty;
        private string _processFileName = String.Empty;
        private ProcessTransactionType _transactionType = ProcessTransactionType.Custom;
        private string _unistallArgs = String.Empty;

        /// <summary>
        /// Initialisieren eines neuen ProcessTransationItems. Über den 'transactionType' kann festgelegt werden, ob
        /// es sich um eine COM-Registrierung, GAC-Registrierung oder einen benutzerdefinierten Process handelt. Die
        /// entsprechenden Registrierungen werden beim Uninstall automatisch wieder entfernt.
        /// </summary>
        /// <param name="transactionType">Der Typ der ProcessTransaction.</param>
        /// <param name="args">Die Argumente die an einen COM-Service übergeben werden.</param>
        internal ProcessTransactionItem(ProcessTransactionType transactionType, String args)
        {
            // This constructor leaves the process file name empty, so ToString returns an empty
            // string for COM and GAC items.
            this._transactionType = transactionType;
            this._installArgs = args;
        }

        /// <summary>
        /// Initialisieren eines neuen ProcessTransationItems, welches einen benutzerdefinierten Process darstellt.
        /// </summary>
        /// <param name="processFileName">Die Datei die ausgeführt werden soll.</param>
        /// <param name="installArgs">Die Argumente die an die Datei übergeben werden sollen.</param>
        /// <param name="uninstallArgs">Die Argumente die im Falle einer Deinstallation implementiert werden müssen.</param>
        /// <param name="waitForExit">True wenn auf ein Ende des Process gewartet werden soll bevor der Installer fortfährt. Ansonsten false.</param>
        internal ProcessTransactionItem(string processFileName, string installArgs, String uninstallArgs, bool waitForExit)
        {
            this._installArgs = installArgs;
            this._processFileName = processFileName;
            this._unistallArgs = uninstallArgs;
            this._waitForExit = waitForExit;
        }

        /// <summary>
        /// Führt keine Aufgabe aus. ProcessTransactionItems sind von sich aus readonly.
        /// </summary>
        internal override void CleanUp()
        {
        }

        /// <summary>
        /// Führt den hinterlegten Prozess aus oder meldet eine Exception falls ein Fehler aufgetreten ist.        
        /// </summary>
        internal override Exception Commit()
        {
            try
            {
                // Prevents a custom process from being started twice when Commit runs again. The
                // flag is set only for Custom, so COM and GAC steps repeat.
                if (this._isExecuted)
                    return null;

                if (this._transactionType == ProcessTransactionType.Custom)
                {
                    // When waitForExit is false, the installer continues while the process is
                    // still running.
                    Diagnostics.StartProcess(this._processFileName, this._installArgs, this._waitForExit);
                    this._isExecuted = true;
                }
                else if (this._transactionType == ProcessTransactionType.COMInstall)
                {
                    COMUtil.ComRegister(this._installArgs);
                }
                else if (this._transactionType == ProcessTransactionType.GACInstall)
                {
                    COMUtil.GacInstall(this._installArgs);
                }
            }
            catch (Exception ex)
            {
                // Failures are traced and returned to the caller.
                Diagnostics.Trace(ex, "ProcessTransactionItem.Commit");
                return ex;
            }

            return null;
        }

        /// <summary>
        /// Führt für ProcessTransactionItems kein Rollback selber aus. Bereits registrierte 
        /// Dateien, Verzeichnisse oder ähnliches werden beim Uninstall entfernt.
        /// </summary>
        internal override bool Rollback()
        {
            // Always true; registrations are undone only by a matching remove item during
            // uninstall.
            return true;
        }

        /// <summary>
        /// Führt entweder befehle an einem Prozess durch oder entfernt COM-, GAC- oder andere Referenzen.
        /// </summary>
        internal override bool Uninstall()
        {
            try
            {
                // COMInstall and GACInstall items fall through every branch here and return true
                // without doing anything.
                if (this._transactionType == ProcessTransactionType.Custom)
                {
                    // The custom process is started again with the uninstall arguments given at
                    // construction.
                    Diagnostics.StartProcess(this._processFileName, this._unistallArgs, this._waitForExit);
                }
                else if (this._transactionType == ProcessTransactionType.COMRemove)
                {
                    // The remove types reuse the install arguments as their target.
                    COMUtil.ComUnRegister(this._installArgs);
                }
                else if (this._transactionType == ProcessTransactionType.GACRemove)
                {
                    COMUtil.GacRemove(this._installArgs);
                }
            }
            catch (Exception ex)
            {
                Diagnostics.Trace(ex, "ProcessTransactionItem.Uninstall");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets a string that represents the current Process.
        /// </summary>
        public override String ToString() { return this._processFileName; }
    }
}
