/*
 * Turns a deleted project entity into a recycle-bin record and can rebuild the entity from that
 * record. The creation methods clone the entity with one shared set of clone options that keep
 * original ids. SetEntityData then fills in the metadata and stores the clone as JSON that is
 * compressed and Base64-encoded into JsonCompressed. GetEntity reverses this: it decodes Base64,
 * unzips, reads UTF-8, and deserializes into the concrete type chosen by the entity type.
 * CreateFromJsonAsync reads only the record's own properties from a streaming JSON reader. The
 * sync and async variants differ mainly in whether compression is awaited.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi.Serialization;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Holds the metadata plus the compressed payload of one deleted entity; the properties marked
	/// JsonProperty make up its serialized shape.
	/// </summary>
	[DataContract]
	public class RecycleBinItem
	{
		/// <summary>
		/// Backing field for RecycleBinCloneOptions; it stays null until the property is first
		/// read.
		/// </summary>
		private static CitaviEntityCloneOptions _recycleBinCloneOptions;

		[JsonProperty]
		public Guid Id { get; internal set; }

		/// <summary>
		/// Omitted from JSON when null; it is set only for references that have a parent and for
		/// sub-entities.
		/// </summary>
		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public Guid? ParentId { get; internal set; }

		[JsonProperty]
		public DateTime DeletionDate { get; set; }

		[JsonProperty]
		public string DeletedBy { get; internal set; }

		[JsonProperty]
		public string Description { get; internal set; }

		[JsonProperty]
		public RecycleBinEntityType EntityType { get; internal set; }

		/// <summary>
		/// Repeats EntityType under a second property name in the serialized output; it has no
		/// setter.
		/// </summary>
		[JsonProperty]
		public RecycleBinEntityType BreezeEntityType { get { return EntityType; } }

		/// <summary>
		/// Base64 text of the compressed UTF-8 JSON of the cloned entity; it is left out of the
		/// output when null.
		/// </summary>
		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string JsonCompressed { get; internal set; }

		private static CitaviEntityCloneOptions RecycleBinCloneOptions
		{
			get
			{
				// EnsureInitialized may run the factory more than once under a race, but every
				// caller gets the one instance stored in the field.
				return LazyInitializer.EnsureInitialized(ref _recycleBinCloneOptions, () =>
				{
					// Besides keeping ids, these options leave creation and modification info
					// untouched and resolve entity links. They also do not match the clone against
					// existing entities by id or key.
					return new CitaviEntityCloneOptions
					{
						LinkedResourceCloneOption = LinkedResourceCloneOption.CopyFromRecycleBin,
						CreateNewId = false, // We need to use the original UIDs for the recycle bin
						UpdateCreationAndModificationInfo = false,
						ResolveEntityLinks = true,
						MatchById = false,
						MatchByKey = false,
					};
				});
			}
		}

		internal RecycleBinItem() { }

		/// <summary>
		/// Reads property/value pairs of one JSON object. Unknown property names are ignored, and
		/// their primitive value tokens fall through the loop unmatched.
		/// </summary>
		internal static async Task<RecycleBinItem> CreateFromJsonAsync(JsonTextReader jsonReader)
		{
			RecycleBinItem recycleBinItem = new RecycleBinItem();

			while (await jsonReader.ReadAsync())
			{
				// Stops at the object's EndObject, so the caller's reader is left right after this
				// item.
				if (jsonReader.TokenType == JsonToken.EndObject)
					break;

				if (jsonReader.TokenType == JsonToken.PropertyName)
				{
					switch (jsonReader.Value as string)
					{
						case "Id":
							// Guid.Parse throws on a malformed or missing value.
							recycleBinItem.Id = Guid.Parse(await jsonReader.ReadAsStringAsync());
							break;
						case "ParentId":
							// Writers omit a null ParentId, so this property is normally present
							// only when it holds a Guid.
							recycleBinItem.ParentId = Guid.Parse(await jsonReader.ReadAsStringAsync());
							break;
						case "DeletionDate":
							// .Value throws if the token is a JSON null.
							recycleBinItem.DeletionDate = (await jsonReader.ReadAsDateTimeAsync()).Value;
							break;
						case "DeletedBy":
							recycleBinItem.DeletedBy = await jsonReader.ReadAsStringAsync();
							break;
						case "Description":
							recycleBinItem.Description = await jsonReader.ReadAsStringAsync();
							break;
						case "EntityType":
							// The cast accepts any integer, including values with no named enum
							// member.
							recycleBinItem.EntityType = (RecycleBinEntityType)(await jsonReader.ReadAsInt32Async()).Value;
							break;
						case "JsonCompressed":
							recycleBinItem.JsonCompressed = await jsonReader.ReadAsStringAsync();
							break;
					}
				}
			}

			return recycleBinItem;
		}

		public static RecycleBinItem CreateFromProjectEntity<T>(T entity) where T : CitaviEntity, IProjectEntity<T>
		{
			if (entity == null)
				throw new ArgumentNullException("entity");

			RecycleBinItem item = new RecycleBinItem();

			// Only the clone is passed on, because SetEntityData clears the parent reference on
			// the entity it receives; the original keeps its parent.
			T clonedEntity = entity.Clone(entity.Project, RecycleBinCloneOptions);

			// Clone parent reference
			if (entity is Reference entityAsReference && entityAsReference._parentReference != null)
			{
				// If cloning did not carry the parent over, it is cloned separately so
				// SetEntityData can record its Id in ParentId.
				if (clonedEntity is Reference clonedEntityAsReference && clonedEntityAsReference._parentReference == null)
				{
					clonedEntityAsReference._parentReference = entityAsReference._parentReference.Clone(entity.Project, RecycleBinCloneOptions);
				}
			}

			SetEntityData(item, clonedEntity);

			return item;
		}

		public static async Task<RecycleBinItem> CreateFromProjectEntityAsync<T>(T entity) where T : CitaviEntity, IProjectEntity<T>
		{
			if (entity == null)
				throw new ArgumentNullException("entity");

			RecycleBinItem item = new RecycleBinItem();

			T clonedEntity = entity.Clone(entity.Project, RecycleBinCloneOptions);

			// Clone parent reference
			if (entity is Reference entityAsReference && entityAsReference._parentReference != null)
			{
				if (clonedEntity is Reference clonedEntityAsReference && clonedEntityAsReference._parentReference == null)
				{
					clonedEntityAsReference._parentReference = entityAsReference._parentReference.Clone(entity.Project, RecycleBinCloneOptions);
				}
			}

			await SetEntityDataAsync(item, clonedEntity);

			return item;
		}

		/// <summary>
		/// The sub-entity is cloned onto a new Reference that carries only the owner's project, Id
		/// and reference type, not onto the owning Reference itself.
		/// </summary>
		public static async Task<RecycleBinItem> CreateFromSubEntityAsync<T>(T entity) where T : CitaviEntity, IReferenceSubEntity<T>
		{
			if (entity == null)
				throw new ArgumentNullException("entity");

			RecycleBinItem item = new RecycleBinItem();

			// Create a reference with some needed values for cloning purposes
			var reference = new Reference(entity.Project, entity.Reference.Id, false);
			reference._referenceType = entity.Reference._referenceType;

			// SetEntityDataAsync later sets ParentId from this Reference's Id, which is the
			// owner's Id.
			T clonedEntity = entity.Clone(reference, RecycleBinCloneOptions);
			await SetEntityDataAsync(item, clonedEntity);

			return item;
		}

		public static RecycleBinItem CreateFromSubEntity<T>(T entity) where T : CitaviEntity, IReferenceSubEntity<T>
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));

			var item = new RecycleBinItem();

			// Create a reference with some needed values for cloning purposes
			var reference = new Reference(entity.Project, entity.Reference.Id, false);
			reference._referenceType = entity.Reference.ReferenceType;

			T clonedEntity = entity.Clone(reference, RecycleBinCloneOptions);
			SetEntityData(item, clonedEntity);

			return item;
		}

		/// <summary>
		/// Rebuilds a deleted entity inside the given project from the stored payload.
		/// </summary>
		internal static CitaviEntity GetEntity(Project project, string jsonCompressed, RecycleBinEntityType entityType)
		{
			// An empty payload throws instead of returning null.
			if (string.IsNullOrEmpty(jsonCompressed))
				throw new InvalidOperationException("JsonCompressed is not loaded");

			string json = null;
			using (MemoryStream ms = new())
			{
				// Convert.FromBase64String throws FormatException on malformed text; the bytes are
				// then unzipped into ms.
				using (MemoryStream decompressedStream = new MemoryStream(Convert.FromBase64String(jsonCompressed)))
					StreamUtility.UnZipToStream(decompressedStream, ms);
				json = Encoding.UTF8.GetString(ms.ToArray());
			}

			if (json == null)
				return null;

			JsonSerializerSettings jsonSettings = new JsonSerializerSettings();
			// The RecycleBin clone option and the target project are passed so that
			// deserialization is set up for this project.
			CitaviJsonConfig.Configure(jsonSettings, CitaviSerializationContextType.Compact, StreamingContextStates.All, CitaviEntityCloneOption.RecycleBin, project);

			CitaviEntity rbEntity = null;
			// Only these four entity types can be restored; any other value throws
			// ArgumentException.
			switch (entityType)
			{
				case RecycleBinEntityType.Reference:
					rbEntity = JsonConvert.DeserializeObject<Reference>(json, jsonSettings);
					break;
				case RecycleBinEntityType.Location:
					rbEntity = JsonConvert.DeserializeObject<Location>(json, jsonSettings);
					break;
				case RecycleBinEntityType.KnowledgeItem:
					rbEntity = JsonConvert.DeserializeObject<KnowledgeItem>(json, jsonSettings);
					break;
				case RecycleBinEntityType.TaskItem:
					rbEntity = JsonConvert.DeserializeObject<TaskItem>(json, jsonSettings);
					break;
				default:
					throw new ArgumentException("EntityType");
			}

			return rbEntity;
		}

		/// <summary>
		/// Serializes the entity with its original ids, passing it to Configure as the only entity,
		/// and stores the zipped result in JsonCompressed.
		/// </summary>
		private void SetCompressedJson(CitaviEntity entity)
		{
			using (MemoryStream ms = new())
			{
				JsonSerializerSettings jsonSettings = new JsonSerializerSettings();
				CitaviJsonConfig.Configure(jsonSettings, CitaviSerializationContextType.Compact, StreamingContextStates.All, CitaviEntityCloneOption.RetainOriginalId, null, new[] { entity });
				((CitaviSerializationContext)jsonSettings.Context.Context).SerializeProjectCategories = false;

				string json = JsonConvert.SerializeObject(entity, jsonSettings);

				using (MemoryStream sourceStream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
					StreamUtility.ZipToStream(sourceStream, ms, CompressionLevel.Optimal);

				// Base64 turns the zipped bytes into a string that fits the JsonCompressed
				// property.
				JsonCompressed = Convert.ToBase64String(ms.ToArray());
			}
		}

		/// <summary>
		/// Async twin of SetCompressedJson; only the compression step is awaited.
		/// </summary>
		private async Task SetCompressedJsonAsync(CitaviEntity entity)
		{
			using (MemoryStream ms = new())
			{
				JsonSerializerSettings jsonSettings = new JsonSerializerSettings();
				CitaviJsonConfig.Configure(jsonSettings, CitaviSerializationContextType.Compact, StreamingContextStates.All, CitaviEntityCloneOption.RetainOriginalId, null, new[] { entity });

				string json = JsonConvert.SerializeObject(entity, jsonSettings);
				using (MemoryStream sourceStream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
					await StreamUtility.ZipToStreamAsync(sourceStream, ms, CompressionLevel.Optimal);

				JsonCompressed = Convert.ToBase64String(ms.ToArray());
			}
		}

		/// <summary>
		/// Fills in the metadata, clears the parent link, then serializes. This order keeps the
		/// parent reference out of the JSON while its Id stays available through ParentId.
		/// </summary>
		private static void SetEntityData(RecycleBinItem item, CitaviEntity entity)
		{
			item.Id = entity.Id;
			// DeletedBy is the full name of the project's current contact, and DeletionDate is
			// recorded in UTC.
			item.DeletedBy = entity.Project.Contacts.GetCurrentContact().FullName;
			item.DeletionDate = DateTime.UtcNow;
			item.Description = RecycleBinEntityTypeUtilities.GetRecycleBinItemDescription(entity);
			item.EntityType = RecycleBinEntityTypeUtilities.GetRecycleBinEntityType(entity);

			if (entity is Reference entityAsReference)
			{
				// We dont need the reference in json to serialize
				if (entityAsReference.ParentReference != null)
				{
					// The Id is kept both on the item and in _dataContractParentReferenceId before
					// ParentReference is cleared on the clone.
					item.ParentId = entityAsReference.ParentReference.Id;
					entityAsReference._dataContractParentReferenceId = item.ParentId;
					entityAsReference.ParentReference = null;
				}
			}

			item.SetCompressedJson(entity);

			// This runs after serialization. For example, a KnowledgeItem of reference R ends up
			// with ParentId equal to R.Id.
			if (entity is IReferenceSubEntity subEntity && subEntity.Reference != null)
				item.ParentId = subEntity.Reference.Id;
		}

		/// <summary>
		/// Async twin of SetEntityData with the same order of steps.
		/// </summary>
		private static async Task SetEntityDataAsync(RecycleBinItem item, CitaviEntity entity)
		{
			item.Id = entity.Id;
			item.DeletedBy = entity.Project.Contacts.GetCurrentContact().FullName;
			item.DeletionDate = DateTime.UtcNow;
			item.Description = RecycleBinEntityTypeUtilities.GetRecycleBinItemDescription(entity);
			item.EntityType = RecycleBinEntityTypeUtilities.GetRecycleBinEntityType(entity);

			if (entity is Reference entityAsReference)
			{
				// We dont need the reference in json to serialize
				if (entityAsReference.ParentReference != null)
				{
					item.ParentId = entityAsReference.ParentReference.Id;
					entityAsReference._dataContractParentReferenceId = item.ParentId;
					entityAsReference.ParentReference = null;
				}
			}

			await item.SetCompressedJsonAsync(entity);

			if (entity is IReferenceSubEntity subEntity && subEntity.Reference != null)
				item.ParentId = subEntity.Reference.Id;
		}
	}
}
