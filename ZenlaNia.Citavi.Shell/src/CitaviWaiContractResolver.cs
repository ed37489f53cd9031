/*
 * Builds the JSON contract for temporary workspace item files and can leave out the link between
 * knowledge items and references in one direction. The constructor decides, from the item type and
 * the triggering property, which property types to drop for which declaring type, and stores that
 * in a map. CreateProperty consults the map for every member the serializer asks about and returns
 * null for a match instead of building a property. The constructor also sets the entity-link flag
 * on the shared serialization context for every item type.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Serialization;
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Resolves the term for temporary workspace item serialization.
    /// </summary>
    public class CitaviWaiContractResolver : CitaviContractResolver
    {
        #region Fields

        /// <summary>
        /// Maps a declaring type to the property types it must not serialize. The constructor adds
        /// at most one entry. For example, a KnowledgeItem file triggered through its Reference
        /// property gives {KnowledgeItem: [Reference]}.
        /// </summary>
        Dictionary<Type, List<Type>> _suppressTypes = new Dictionary<Type, List<Type>>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CitaviWaiContractResolver"/> class.
        /// </summary>
        /// <param name="context">The <see cref="CitaviSerializationContext"/></param>
        /// <param name="itemType">Item type of the temporary file</param>
        /// <param name="firstRecordTriggerType">The initiating reference property of the calling item. Can be <c>null</c></param>
        public CitaviWaiContractResolver(CitaviSerializationContext context, Type itemType, Enum firstRecordTriggerType) : base(CitaviSerializationContextType.Wai)
        {
            // Only KnowledgeItem and Reference item types can add a suppression; any other type
            // leaves the map empty.
            if (itemType == typeof(KnowledgeItem))
            {
                // The null test must come first, because the cast unboxes the enum value.
                if (firstRecordTriggerType != null && (KnowledgeItemPropertyId)firstRecordTriggerType == KnowledgeItemPropertyId.Reference)
                {
                    _suppressTypes.Add(typeof(KnowledgeItem), new List<Type>() { typeof(Reference) });
                }
            }
            else if (itemType == typeof(Reference))
            {
                if (firstRecordTriggerType != null && (ReferencePropertyId)firstRecordTriggerType == ReferencePropertyId.KnowledgeItems)
                {
                    _suppressTypes.Add(itemType, new List<Type>() { typeof(KnowledgeItem) });
                }
            }

            // Assigned for every item type: true only for EntityLink, false otherwise, so it
            // overwrites any earlier value on the shared context.
            context.SerializeProjectEntityLinks = itemType == typeof(EntityLink);
        }

        #endregion

        #region Protected Overriden Methods

        protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, Newtonsoft.Json.MemberSerialization memberSerialization)
        {
            // Only properties are checked; fields and other members go straight to the base
            // resolver.
            if (member.MemberType == System.Reflection.MemberTypes.Property)
            {
                var declaringType = member.DeclaringType;
                var propertyType = ((System.Reflection.PropertyInfo)member).PropertyType;
                // Both tests use exact types: DeclaringType is the class that declares the
                // property, and Contains compares Type objects, so a subclass on either side does
                // not match.
                if (_suppressTypes.ContainsKey(declaringType) && _suppressTypes[declaringType].Contains(propertyType))
                {
                    return null;
                }
            }
            return base.CreateProperty(member, memberSerialization);
        }
        #endregion
    }
}
