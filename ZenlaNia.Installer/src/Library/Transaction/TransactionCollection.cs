using System;
using System.Collections.Generic;
using ZenlaNia.Installer.Definitions;

namespace ZenlaNia.Installer.Library.Transaction
{
    /// <summary>
    /// Ordered list of install steps. Commit runs front to back, while Rollback and Uninstall run
    /// back to front, so later steps are undone before the steps they depend on.
    /// </summary>
    class TransactionCollection : List<TransactionItem>
    {
        #region Events
        internal ProgressEventHandler ProgressEvent;
        internal void OnProgress(object sender, ProgressEventArgs e)
        {
            if (this.ProgressEvent != null)
                this.ProgressEvent(sender, e);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Selects which progress type is reported; an unknown value falls back to the Citavi type.
        /// </summary>
        AppType _appType = AppType.Citavi;
        #endregion

        /// <summary>
        /// Erstellt eine TransactionCollection, welche die einzelnen Schritte die zur Installation mitgegeben wurden koordiniert.        
        /// </summary>
        internal TransactionCollection(AppType appType) { _appType = appType; }

        /// <summary>
        /// Gibt den korrekten Enumerator type zurück, je nachdem ob es sich um Picker oder Citavi handelt.
        /// </summary>
        ProgressType CommitProgressType
        {
            get
            {
                switch (this._appType)
                {
                    case AppType.FirefoxPicker: return ProgressType.Commit_Firefox_Picker;
                    case AppType.InternetExplorerPicker: return ProgressType.Commit_Internet_Explorer_Picker;
                    case AppType.PdfPicker: return ProgressType.Commit_Pdf_Picker;
                    case AppType.Citavi:
                    default:
                        return ProgressType.Commit_Citavi;
                }

            }
        }

        /// <summary>
        /// Gibt den korrekten Enumerator type zurück, je nachdem ob es sich um Picker oder Citavi handelt.
        /// </summary>
        ProgressType UninstallProgressType
        {
            get
            {
                switch (this._appType)
                {
                    case AppType.FirefoxPicker: return ProgressType.Remove_Firefox_Picker;
                    case AppType.InternetExplorerPicker: return ProgressType.Remove_Internet_Explorer_Picker;
                    case AppType.PdfPicker: return ProgressType.Remove_Pdf_Picker;
                    case AppType.Citavi:
                    default:
                        return ProgressType.Remove_Citavi;
                }

            }
        }

        /// <summary>
        /// Führt das Cleanup über die einzelnen Items aus.        
        /// </summary>
        internal void CleanUp()
        {
            try
            {
                // An exception from one item ends the loop, so later items are not cleaned up.
                foreach (TransactionItem Item in this)
                {
                    Item.CleanUp();
                }
            }
            catch (Exception ex)
            {
                Diagnostics.Trace(ex, "TransactionCollection.CleanUp");
            }
        }

        /// <summary>
        /// Führt commit über alle einzelnen Items aus.        
        /// </summary>
        internal Exception Commit()
        {
            // Only one progress event is raised for the whole commit, not one per item.
            this.OnProgress(null, new ProgressEventArgs(null, this.CommitProgressType));

            Exception error = null;
            foreach (TransactionItem Item in this)
            {
                // Every item is committed; the first error is handed to the caller.
                Exception itemError = Item.Commit();
                if (error == null)
                    error = itemError;
            }

            return error;
        }


        /// <summary>
        /// Versucht über alle Items ein rollback auszuführen.        
        /// </summary>
        internal bool Rollback()
        {
            bool result = true;
            // Stops at the first item that reports failure; earlier items stay in place.
            for (int i = this.Count - 1; i >= 0; i--)
            {
                try
                {
                    if (!this[i].Rollback())
                        return false;
                }
                catch (Exception ex)
                {
                    Diagnostics.Trace(ex, "TransactionCollection.Rollback");
                    result = false;
                }
            }

            // An item that throws is traced, the remaining items are still rolled back, and false is reported.
            return result;
        }

        /// <summary>
        /// Versucht bei einer Installation mithilfe der Informationen aus den persistierten TransactionItems die Solution
        /// wieder zu deinstallieren.
        /// </summary>
        internal bool Uninstall()
        {
            // Start carries the item count, so a listener can size a progress bar before the
            // per-item events arrive.
            this.OnProgress(this, new ProgressEventArgs(this.Count, ProgressType.Start));

            for (int i = this.Count - 1; i >= 0; i--)
            {                
                // Each event carries the item's ToString, which is the description or, for process
                // items, the file name.
                this.OnProgress(this[i], new ProgressEventArgs(this[i].ToString(), this.UninstallProgressType));
                if (!this[i].Uninstall())
                {
                    // Stops at the first failure; the remaining earlier items stay installed and
                    // no End event is raised.
                    return false;
                }
            }

            this.OnProgress(this, new ProgressEventArgs(this.Count, ProgressType.End));
            return true;
        }
    }
}
