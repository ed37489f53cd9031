using System;
using System.Collections.Generic;
using System.IO;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
  /// <summary>
  /// Files taken out of the exported project. They are deleted from the export directory only when
  /// the bin is cleared, so a file renamed in between can still be taken out of it.
  /// </summary>
  internal class RecycleBin : List<FileInfo>
  {
    public void AddFile(string path)
    {
      if (string.IsNullOrEmpty(path)) return;
      Add(new FileInfo(path));
    }

    public void AddFiles(IEnumerable<string> paths)
    {
      foreach (var path in paths) AddFile(path);
    }

    /// <summary>
    /// Deletes every file still in the bin and empties it. A file that is gone or cannot be
    /// deleted is skipped.
    /// </summary>
    public void ClearSafe()
    {
      foreach (var file in this)
      {
        try
        {
          file.Refresh();
          if (file.Exists) file.Delete();
        }
        catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
        {
        }
      }
      Clear();
    }
  }
}
