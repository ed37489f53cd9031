using System;
using System.IO;
using IO = System.IO;

namespace ZenlaNia.Installer.Library.Transaction
{
    /// <summary>
    /// Creates one folder. Rollback removes it only while it holds no files; uninstall removes its
    /// files first.
    /// </summary>
    class DirectoryTransactionItem : TransactionItem
    {
        internal DirectoryTransactionItem(string path)
        {
            this.Path = path;
            this.Description = path;
        }

        /// <summary>
        /// Führt keine Aufgabe aus. DirectoryTransactionItems müssen nur im Rollback gelöscht werden solange sie leer sind.        
        /// </summary>
        internal override void CleanUp()
        {
        }

        /// <summary>
        /// Versucht das Verzeichnis zu erstellen.        
        /// </summary>
        internal override Exception Commit()
        {
            try
            {
                // CreateDirectory also creates missing parent folders and does nothing if the
                // folder exists, so repeating a commit is harmless.
                IO.Directory.CreateDirectory(this.Path);
            }
            catch (Exception ex)
            {
                // Trace if there is an error.
                Diagnostics.Trace(ex);
                return ex;
            }
            // Errors are traced and returned; the result is null only when the folder was created.
            return null;
        }
        /// <summary>
        /// Versucht das Verzeichnis wieder zu löschen solange es leer ist.        
        /// </summary>
        internal override bool Rollback()
        {
            try
            {
                // A non-recursive Delete still throws if subfolders remain, which makes Rollback
                // return false.
                if (IO.Directory.Exists(this.Path) && IO.Directory.GetFiles(this.Path).Length == 0)
                    IO.Directory.Delete(this.Path);
            }
            catch (Exception ex)
            {
                Diagnostics.Trace(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Löscht zunächst alle Dateien innerhalb des Verzeichnisses.
        /// Daraufhin wird das Verzeichnis selbst gelöscht.
        /// </summary>
        internal override bool Uninstall()
        {
            try
            {
                // Only top-level files are deleted. A remaining subfolder makes the Delete below
                // throw, Uninstall returns false and the collection's uninstall stops there.
                foreach (string FileName in IO.Directory.GetFiles(this.Path))
                    IO.File.Delete(FileName);

                IO.Directory.Delete(this.Path);
            }
            catch (Exception ex)
            {
                Diagnostics.Trace(ex);
                return false;
            }

            return true;
        }
    }
}
