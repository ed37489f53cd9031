/*
 * Transaction step that creates a shell shortcut file at Path pointing to the link target, and
 * deletes that file on uninstall. Commit builds and saves the shortcut in one go and never reports
 * a failure to the collection. Rollback and CleanUp do nothing.
 */
using System;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Library.COM;
using System.IO;

namespace ZenlaNia.Installer.Library.Transaction
{
    class ShortcutTransactionItem : TransactionItem
    {
        private string _shortCutDescription;
        private string _link;

        /// <summary>
        /// path is the shortcut file to write, link is the target it opens.
        /// </summary>
        internal ShortcutTransactionItem(string path, String link, String shortCutDescription)
        {
            this._shortCutDescription = shortCutDescription;
            this._link = link;
            this.Path = path;
            this.Description = path;
        }

        /// <summary>
        /// Führt keine Aufgabe aus. 
        /// </summary>
        internal override void CleanUp()
        {

        }

        /// <summary>
        /// Erstellt den Shortcut.
        /// </summary>
        internal override Exception Commit()
        {
            try
            {
                // The shortcut is created for the file at Path; nothing is written until Save.
                ShellShortcut shortCut = new ShellShortcut(this.Path);
                shortCut.Description = this._shortCutDescription;
                // The target itself supplies the icon, taking its first icon.
                shortCut.IconPath = this._link;
                shortCut.IconIndex = 0;
                // The working directory is the target's containing folder.
                shortCut.WorkingDirectory = new FileInfo(this._link).Directory.FullName;
                shortCut.Path = this._link;
                shortCut.Save();
            }
            catch (Exception ex)
            {
                // The error is traced only; null is still returned, so the collection treats a
                // failed shortcut as committed.
                Diagnostics.Trace(ex);
            }

            return null;
        }

        /// <summary>
        /// Führt kein Rollback aus. 
        /// </summary>
        internal override bool Rollback()
        {
            return true;
        }

        /// <summary>
        /// Löscht die Verknüpfung.        
        /// </summary>
        internal override bool Uninstall()
        {
            try
            {
                // File.Delete does not throw for a missing file, so a shortcut already gone counts
                // as uninstalled.
                File.Delete(this.Path);
            }
            catch
            {
                // Failures are not traced here, only reported as false.
                return false;
            }

            return true;
        }
    }
}
