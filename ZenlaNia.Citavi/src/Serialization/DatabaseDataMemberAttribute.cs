/*
 * Member rule for the database context. Its check always includes the member but sets the
 * JsonProperty to ignore default values, so a member whose value equals its default, such as 0 or
 * null, is left out of the output.
 */
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ZenlaNia.Citavi.Serialization
{
    public class DatabaseDataMemberAttribute : CitaviCustomDataMemberAttribute
    {
        public string DepentOnProperty { get; set; }

        public object DepentOnPropertyValue { get; set; }

        public DefaultValueHandling DefaultValueHandling { get; set; } = DefaultValueHandling.Ignore;

        public override bool ShouldSerialize(MemberInfo member, JsonProperty jsonProperty, object instance)
        {
            return ShouldSerializeByDefault(member, jsonProperty, instance);
        }

        public static bool ShouldSerializeByDefault(MemberInfo member, JsonProperty jsonProperty, object instance)
        {
            jsonProperty.DefaultValueHandling = DefaultValueHandling.Ignore;
            return true;
        }
    }
}
