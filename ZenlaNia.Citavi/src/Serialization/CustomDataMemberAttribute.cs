using System;
using System.Reflection;
using Newtonsoft.Json.Serialization;

namespace ZenlaNia.Citavi.Serialization
{
    /// <summary>
    /// Marks a property for one serialization context and decides per instance whether it is
    /// written. Name renames the JSON property; null keeps the default name. Unless a context
    /// overrides ShouldSerialize, the property is always written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public abstract class CustomDataMemberAttribute : Attribute
    {
        public string Name { get; set; }

        public virtual bool ShouldSerialize(MemberInfo member, JsonProperty jsonProperty, object instance) => true;
    }
}
