/*
 * Marks, tests and clears per-property dirty flags on an EntityChange, with its OriginalValuesMap
 * as the record: a property is dirty exactly when its name is a key there. Each Enum overload
 * passes the member's ToString name to the string overload, so member names must match the keys.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;

using Breeze.ContextProvider;

using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence
{
    static class EntityChangeUtility
    {
        public static bool IsDirty(this EntityChange entityChange, Enum property) => entityChange.IsDirty(property.ToString());
        public static bool IsDirty(this EntityChange entityChange, string property) => entityChange.OriginalValuesMap.ContainsKey(property);

        public static void ResetDirty(this EntityChange entityChange, Enum property) => entityChange.ResetDirty(property.ToString());
        public static void ResetDirty(this EntityChange entityChange, string property)
        {
            // Null or empty names are ignored.
            if (string.IsNullOrEmpty(property))
                return;

            entityChange.OriginalValuesMap.Remove(property);
        }

        public static void SetDirty(this EntityChange entityChange, Enum property, object? value = null) => entityChange.SetDirty(property.ToString(), value);
        /// <summary>
        /// The first call stores the value, even null; later calls overwrite only with a non-null
        /// value, so null never erases a stored original.
        /// </summary>
        public static void SetDirty(this EntityChange entityChange, string property, object? value = null)
        {
            if (!entityChange.OriginalValuesMap.ContainsKey(property))
            {
                entityChange.OriginalValuesMap[property] = value;
            }
            else if (value != null)
            {
                entityChange.OriginalValuesMap[property] = value;
            }
        }
        public static void SetDirty(this EntityChange entityChange, IEnumerable<Enum> properties)
        {
            var names = properties.Select(property => property.ToString());
            entityChange.SetDirty(names);
        }
        public static void SetDirty(this EntityChange entityChange, IEnumerable<string> properties)
        {
            // Each name is marked with a null value, so stored originals stay unchanged.
            foreach (var propertyName in properties)
            {
                entityChange.SetDirty(propertyName);
            }
        }
    }
}
