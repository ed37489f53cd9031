/*
 * Records one attach failure; Newtonsoft serializes Id and reason but skips Type.
 */
using Newtonsoft.Json;
using System;

namespace ZenlaNia.Citavi;
public class AttachingFailure
{
    [JsonIgnore]
    public string Type { get; set; }
    public Guid Id { get; set; }
    public AttachingFailureReason AttachingFailureReason { get; set; }
}
