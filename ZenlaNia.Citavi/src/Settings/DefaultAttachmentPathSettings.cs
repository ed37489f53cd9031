/*
 * Settings entry named "DefaultAttachmentPathSettings" that holds a default attachment path and
 * whether users may override it.
 */
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Settings
{
    public class DefaultAttachmentPathSettings : BaseDbServerSettings
    {
        public override string Name => "DefaultAttachmentPathSettings";
        public bool AllowUserOverride { get; set; }
        public string DefaultAttachmentPath { get; set; }
    }
}
