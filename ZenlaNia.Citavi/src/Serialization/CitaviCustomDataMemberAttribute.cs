/*
 * Abstract base that the Breeze and Database member attributes derive from; only subclasses can
 * construct it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ZenlaNia.Citavi.Serialization
{
    public abstract class CitaviCustomDataMemberAttribute : CustomDataMemberAttribute
    {
        protected CitaviCustomDataMemberAttribute() { }
    }
}
