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
        /// <summary>
        /// A member named DataContractX is written and read as X (Id, Project, CreatedOn…), the names the
        /// [JsonConstructor] parameters and the rank-by-name grouping of <see cref="CitaviContractResolver"/> expect.
        /// </summary>
        protected override string ResolvePropertyName(string propertyName) => propertyName.StartsWith("DataContract", System.StringComparison.Ordinal) ? propertyName.Substring(12) : propertyName;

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
