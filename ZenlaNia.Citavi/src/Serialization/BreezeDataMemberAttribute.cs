/*
 * Sets a member rule that writes nothing. The instance override and the shared static check both
 * answer false for every member, JsonProperty and instance passed.
 */
using System.Reflection;
using Newtonsoft.Json.Serialization;

namespace ZenlaNia.Citavi.Serialization
{
    public class BreezeDataMemberAttribute : CitaviCustomDataMemberAttribute
    {
        public override bool ShouldSerialize(MemberInfo member, JsonProperty jsonProperty, object instance)
        {
            return ShouldSerializeByDefault(member, jsonProperty, instance);
        }
        public static bool ShouldSerializeByDefault(MemberInfo member, JsonProperty jsonProperty, object instance)
        {
            return false;
        }
    }
}
