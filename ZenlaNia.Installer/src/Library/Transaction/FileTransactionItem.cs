using System;
using ZenlaNia.Installer.Definitions;
using IO = System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace ZenlaNia.Installer.Library.Transaction
{
    /// <summary>
    /// Places one file in the target folder and by default grants everyone read and execute access
    /// to it. The file is never rolled back, only deleted on uninstall.
    /// </summary>
    class FileTransactionItem : TransactionItem
    {
        private IO.Stream _stream;
        private string _sourceFileName;        
        private bool _setAccessRights;

        internal FileTransactionItem(string fileName, string folderPath, string sourceFileName)
        {
            // Example: folder "C:\App" and file "a.dll" give "C:\App\a.dll".
            this.Path = System.IO.Path.Combine(folderPath, fileName);
            this._sourceFileName = sourceFileName;           
            this.Description = fileName;
            this._setAccessRights = true;
        }

        /// <summary>
        /// Führt keine Aufgabe aus.FileTransactionItem speichern Dateien und können nicht vollständig rückgängig gemacht werden.
        /// </summary>
        internal override void CleanUp()
        {
            
        }

        /// <summary>
        /// Schreibt den FileStream bzw löscht die Datei und verschiebt die Quelldatei in den vorgesehenen Ordner.
        /// </summary>
        internal override Exception Commit()
        {
            bool FileInPlace = false;
            try
            {
                if (this._stream != null)
                {
                    // The using disposes the source stream, so this branch can run only once per
                    // item.
                    using (IO.Stream SourceStream = this._stream)
                    using (IO.Stream TargetStream = new System.IO.FileStream(this.Path, IO.FileMode.Create, IO.FileAccess.Write))
                    {
                        this._stream.Position = 0;

                        var Buffer = new byte[1024];
                        int Size = 0;
                        while ((Size = this._stream.Read(Buffer, 0, Buffer.Length)) > 0)
                            TargetStream.Write(Buffer, 0, Size);
                    }
                }
                else
                {
                    // File.Move throws if the target exists, so any older copy is deleted first.
                    if (IO.File.Exists(this.Path))
                        IO.File.Delete(this.Path);
                    // The source is moved, not copied, so it no longer exists after a successful
                    // commit.
                    IO.File.Move(this._sourceFileName, this.Path);
                }
                FileInPlace = true;

                // Allow everyone to read data from Data Transfer Directory
                if (_setAccessRights)
                {
                    // The well-known world SID is translated to its local account name, which
                    // differs by Windows language (for example "Everyone" in English).
                    SecurityIdentifier WellKnownSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    NTAccount StandardNtAcctObj = WellKnownSid.Translate(typeof(NTAccount)) as NTAccount;

                    string TransferDirEveryone = StandardNtAcctObj.ToString();


                    FileSecurity FSecurity = System.IO.File.GetAccessControl(this.Path);
                    // Adds an allow rule to the existing ACL; rules already on the file are kept.
                    FSecurity.AddAccessRule(new FileSystemAccessRule(TransferDirEveryone, FileSystemRights.ReadAndExecute, AccessControlType.Allow));
                    System.IO.File.SetAccessControl(this.Path, FSecurity);
                }
            }
            catch (Exception ex)
            {
                // Errors in copying are traced and returned to the caller. Once the file is in
                // place, an error in setting rights is traced only.
                Diagnostics.Trace(ex);
                if (!FileInPlace)
                    return ex;
            }

            return null;
        }

        /// <summary>
        /// Kann bei FileTransactionItems nicht ausgeführt werden, da diese für uns immer Citavi bzw. Picker Dateien darstellen.
        /// </summary>
        internal override bool Rollback()
        {
            // Always succeeds, so the collection's rollback never stops at a file item.
            return true;
        }

        /// <summary>
        /// Löscht die Datei.
        /// </summary>
        internal override bool Uninstall()
        {
            try
            {
                // File.Delete does not throw when the file is already missing, so a repeated
                // uninstall still returns true.
                IO.File.Delete(this.Path);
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
