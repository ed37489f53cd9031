using System.Collections.Generic;

namespace ZenlaNia.Citavi.Persistence;

/// <summary>
/// Result of a cloud save: the new changeset number and any attachment metadata that could not be
/// attached.
/// </summary>
public class DesktopCloudSaveResult
{
  /// <summary>
  /// Internal so only the persistence layer creates results.
  /// </summary>
  internal DesktopCloudSaveResult()
  {
  }

  /// <summary>A List containing all attachment metadata attaching failures in the new changeset.</summary>
  public List<AttachingFailure> AttachingFailures { get; set; }

  /// <summary>The Changeset.</summary>
  public long Changeset { get; set; }
}
