/*
 * Provides an object that deserializes into the engine returned by
 * CitaviEngine.CreateVolatileEngine, and an extension that finds items whose FullName repeats,
 * ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi
{
    [Serializable]
    internal class CitaviEngineSerializationHelper : IObjectReference
    {
        #region IObjectReference

        /// <summary>
        /// During deserialization the formatter replaces this helper with the returned engine.
        /// </summary>
        public object GetRealObject(StreamingContext context) => CitaviEngine.CreateVolatileEngine();

        #endregion IObjectReference
    }

    public static class CitaviKeyedEntityCollectionExtension
    {
        public static List<T> GetFullNameDuplicates<T>(this IList<T> collection) where T : CitaviKeyedEntity, ICitaviKeyedEntity<T>
        {
            var duplicates = new List<T>();
            var processedItems = new List<T>();

            foreach (var item in collection)
            {
                // Names are compared ordinally and case-insensitively, so "Smith" and "SMITH"
                // match.
                if (processedItems.Exists((processedItem) => StringComparer.OrdinalIgnoreCase.Compare(item.FullName, processedItem.FullName) == 0))
                {
                    // Only the first repeat of each name is kept, so for A, a, A the result holds
                    // one item: the "a".
                    if (!duplicates.Exists((duplicate) => StringComparer.OrdinalIgnoreCase.Compare(item.FullName, duplicate.FullName) == 0))
                        duplicates.Add(item);
                }
                else
                {
                    processedItems.Add(item);
                }
            }

            return duplicates;
        }
    }
}
