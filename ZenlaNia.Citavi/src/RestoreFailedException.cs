/*
 * Exception for a failed restore, with a fixed message, the inner exception and the backup file
 * name.
 */
using System;

namespace ZenlaNia.Citavi;

public class RestoreFailedException : Exception
{
    #region Properties

    public string BackupFileName { get; set; } 
    #endregion

    public RestoreFailedException(Exception innerException, string backupFileName) : base("Failed to restore changemap", innerException)
    {
        BackupFileName = backupFileName;
    }
}
