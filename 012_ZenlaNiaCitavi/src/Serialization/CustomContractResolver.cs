using System.Reflection;
using Newtonsoft.Json.Serialization;

namespace ZenlaNia.Citavi.Serialization
{
    /// <summary>
    /// Contract resolver that builds properties from a <see cref="CustomDataMemberAttribute"/>:
    /// the property is taken whatever its visibility, renamed when the attribute names it, and
    /// written only when the attribute's ShouldSerialize agrees for the instance at hand.
    /// </summary>
    public class CustomContractResolver : DefaultContractResolver
    {
        protected JsonProperty CreateProperty(PropertyInfo member, Newtonsoft.Json.MemberSerialization memberSerialization, CustomDataMemberAttribute customDataMemberAttribute)
        {
            var jsonProperty = base.CreateProperty(member, memberSerialization);
            if (jsonProperty is null)
                return null;

            jsonProperty.Readable = member.CanRead;
            jsonProperty.Writable = member.CanWrite;
            jsonProperty.Ignored = false;

            if (customDataMemberAttribute.Name != null)
                jsonProperty.PropertyName = customDataMemberAttribute.Name;

            jsonProperty.ShouldSerialize = instance => customDataMemberAttribute.ShouldSerialize(member, jsonProperty, instance);
            return jsonProperty;
        }
    }
}
