/*
 * Carries a changeset number and its diff info, both written to JSON. ResultType is marked
 * JsonIgnore, so it is not written to JSON and is not read back on deserialization.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Persistence;

[EditorBrowsable( EditorBrowsableState.Never )]
internal class DesktopCloudChangesetDiffResult
{
  public DesktopCloudChangesetDiffResult()
  {
  }

  public DesktopCloudChangesetDiffResult( DesktopCloudChangesetDiffResultType resultType ) => this.ResultType = resultType;

  [JsonProperty]
  public DesktopCloudChangesetDiffInfo DesktopCloudChangesetDiffInfo { get; set; }

  [JsonProperty]
  public long Changeset { get; set; }

  [JsonIgnore]
  public DesktopCloudChangesetDiffResultType ResultType { get; set; }
}
