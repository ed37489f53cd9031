/*
 * Turns a JSON change set into a map from project entity to EntityChange. Each entry in its
 * "entities" array carries an entityAspect with a type name, a state and, for edits, the original
 * values. Entities are deserialized with desktop-cloud settings that are bound to the given
 * project and keep original ids, while other entities are looked up in the project by Id.
 */
using Breeze.ContextProvider;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Serialization
{
    public static class JObjectExtensions
    {
        public static Dictionary<object, EntityChange> ParseChangeMap(this JObject self, Project project)
        {
            var result = new Dictionary<object, EntityChange>();

            // Null or empty input gives an empty map rather than an exception.
            if (self == null)
                return result;

            if (self.Count == 0)
                return result;

            var settings = new JsonSerializerSettings();
            CitaviJsonConfig.Configure(
                settings,
                CitaviSerializationContextType.DesktopCloud,
                StreamingContextStates.All,
                CitaviEntityCloneOption.RetainOriginalId,
                project);

            var serializer = JsonSerializer.Create(settings);

            var entities = self["entities"];

            // A later entry that resolves to the same entity key replaces the earlier entry's
            // change.
            foreach (JToken entity in entities)
            {
                Type entityClrType = CitaviPropertyDescriptor.GetTypeFromJsonEntityTypeName(entity["entityAspect"]["entityTypeName"].Value<string>());
                EntityState entityState = StringUtility.ParseEnum<EntityState>(entity["entityAspect"]["entityState"].Value<string>());
                object changedEntity;

                // Categories and keywords are always built from the JSON and attached to the
                // project. Every other type is taken from the project by Id; when the project
                // lacks it, only a Deleted entry is rebuilt from the JSON, and Added or Modified
                // entries for unknown ids are skipped.
                switch (entityClrType.Name)
                {
                    case nameof(KnowledgeItemCategory):
                        var category = entity.ToObject<KnowledgeItemCategory>(serializer);
                        category.Project = project;
                        changedEntity = category;
                        break;

                    case nameof(KnowledgeItemKeyword):
                        var keyword = entity.ToObject<KnowledgeItemKeyword>(serializer);
                        keyword.Project = project;
                        changedEntity = keyword;
                        break;

                    default:
                        // Id must hold a GUID string, or Guid.Parse throws.
                        var id = Guid.Parse(entity.SelectToken("Id").ToString());
                        var sourceEntity = project.FindId(id);

                        if (sourceEntity == null)
                        {
                            if (entityState != EntityState.Deleted)
                                continue;

                            sourceEntity = (ICitaviEntity)entity.ToObject(entityClrType, serializer);
                        }

                        changedEntity = sourceEntity;
                        break;
                }

                // Added and Deleted record only the state. Modified also hands the type name and
                // originalValuesMap to EntityChange. Any other state adds no entry.
                switch (entityState)
                {
                    case EntityState.Added:
                    case EntityState.Deleted:
                        result[changedEntity] = new EntityChange(entityState);
                        break;

                    case EntityState.Modified:
                        var change = new EntityChange(entityState);

                        change.ProcessOriginalValuesMapToken(
                            entityClrType.Name,
                            entity["entityAspect"]["originalValuesMap"]);

                        result[changedEntity] = change;
                        break;

                    default:
                        break;
                }
            }

            return result;
        }
    }
}
