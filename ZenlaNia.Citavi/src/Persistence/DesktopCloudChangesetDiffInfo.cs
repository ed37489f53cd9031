/*
 * Holds the AzureBlobAccess of a temporary blob container for JSON serialization; the
 * parameterless constructor leaves it null, and the other constructor sets it.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using ZenlaNia.Azure.Storage;

namespace ZenlaNia.Citavi.Persistence;

[EditorBrowsable( EditorBrowsableState.Never )]
internal class DesktopCloudChangesetDiffInfo
{
  internal DesktopCloudChangesetDiffInfo()
  {
  }

  internal DesktopCloudChangesetDiffInfo( AzureBlobAccess access ) => this.TemporaryContainerAccess = access;

  [JsonProperty]
  public AzureBlobAccess TemporaryContainerAccess { get; set; }
}
