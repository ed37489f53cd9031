using Breeze.ContextProvider;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Net;
using Formatting = Newtonsoft.Json.Formatting;
using ZenlaNia.Citavi.WordAddIn.Interop;
using JsonConverter = Newtonsoft.Json.JsonConverter;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using JsonSerializerSettings = Newtonsoft.Json.JsonSerializerSettings;

namespace ZenlaNia.Citavi.Serialization
{
	public static class CitaviJsonConfig
	{
		#region contract resolvers

		private static CitaviContractResolver _entitiesContractResolver = new CitaviContractResolver(CitaviSerializationContextType.Entities);
		private static CitaviContractResolver _desktopCloudContractResolver = new CitaviContractResolver(CitaviSerializationContextType.DesktopCloud);
		private static CitaviContractResolver _onlineSearchContractResolver = new CitaviContractResolver(CitaviSerializationContextType.OnlineSearch);
		private static CitaviContractResolver _databaseConctactResolver = new CitaviContractResolver(CitaviSerializationContextType.Database);

		private static WordPlaceholderContractResolver _wordAddInContractResolver;
		private static WordPlaceholderContractResolver WordPlaceholderContractResolver
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _wordAddInContractResolver);
			}
		}
		#endregion
		
		/// <summary>
		/// Applies the settings for one serialization context. The base options are set first and
		/// the context switches below override them, so Entities, WordAddIn and Database always end
		/// up unindented even with a debugger attached. An unknown context throws only after the
		/// settings have already been changed.
		/// </summary>
		public static void Configure(this JsonSerializerSettings serializerSettings,
			CitaviSerializationContextType context,
			StreamingContextStates states = StreamingContextStates.All,
			CitaviEntityCloneOption cloneOption = CitaviEntityCloneOption.CreateNewId,
			Project project = null,
			IEnumerable<CitaviEntity> entities = null)
		{
			serializerSettings.Formatting = Debugger.IsAttached ? Formatting.Indented : Formatting.None;
			serializerSettings.ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor;
			serializerSettings.DefaultValueHandling = DefaultValueHandling.Include;
			serializerSettings.NullValueHandling = NullValueHandling.Ignore;

			// Only installs the telemetry handler when none is set, so a caller's own handler is
			// kept. The handler only reports the error; it never marks it handled.
			serializerSettings.Error ??= static (sender, args) =>
			{
				Telemetry.TrackException(new GarretraExceptionTelemetry
				{
					Exception = args?.ErrorContext?.Error,
					SeverityLevel = SeverityLevel.Warning,
					Properties =
					{
						{ "sender", sender?.ToString() },
						{ "CurrentObject", args?.CurrentObject?.ToString() },
						{ "ErrorContext.Handled", args?.ErrorContext?.Handled.ToString() },
						{ "ErrorContext.OriginalObject", args?.ErrorContext?.OriginalObject?.ToString() },
						{ "ErrorContext.Path", args?.ErrorContext?.Path }
					}
				}, ExceptionFlow.Fallback);
			};

			// StreamingContext
			var citaviContext = new CitaviSerializationContext()
			{
				Entities = entities,
				CloneOption = cloneOption,
				ContextType = context,
				Project = project
			};

			// The CitaviSerializationContext travels in StreamingContext.Context, where converters
			// and contract resolvers can read the clone option, project and entity list during the
			// run.
			serializerSettings.Context = new StreamingContext(states, citaviContext);

			switch (context)
			{
				case CitaviSerializationContextType.Entities:
					// Entity and Word add-in graphs are written with $id/$ref so that shared
					// objects are restored as one instance.
					serializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
					serializerSettings.Formatting = Formatting.None;
					break;
				case CitaviSerializationContextType.WordAddIn:
					serializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
					serializerSettings.Formatting = Formatting.None;
					break;
				default:
					// Other contexts replace collection and object values on deserialization
					// instead of merging into instances the constructor already created.
					serializerSettings.ObjectCreationHandling = ObjectCreationHandling.Replace;
					serializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.None;
					break;
			}

			switch (context)
			{
				case CitaviSerializationContextType.DesktopCloud:
					serializerSettings.ContractResolver = _desktopCloudContractResolver;
					break;
				case CitaviSerializationContextType.Entities:
					serializerSettings.ContractResolver = _entitiesContractResolver;
					// Adds a new converter instance each time, so configuring the same settings
					// object twice registers it twice.
					serializerSettings.Converters.Add(new CitaviPropertyDescriptorConverter());
					break;
				case CitaviSerializationContextType.OnlineSearch:
					serializerSettings.ContractResolver = _onlineSearchContractResolver;
					break;
				case CitaviSerializationContextType.WordAddIn:
					serializerSettings.ContractResolver = WordPlaceholderContractResolver;
					break;
				case CitaviSerializationContextType.Database:
					// Database storage keeps object references like the Entities context; it is
					// set here because the first switch gave it PreserveReferencesHandling.None.
					serializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
					serializerSettings.Formatting = Formatting.None;
					serializerSettings.ContractResolver = _databaseConctactResolver;
					break;
				default:
					throw new NotImplementedException();
			}
		}
	}
	/// <summary>
	/// Chooses which properties of a tracked entity go to the cloud: all non-default values when
	/// added, only identity data when deleted, and only changed values when modified.
	/// </summary>
	public class DesktopCloudDataMemberAttribute : CitaviCustomDataMemberAttribute
	{
		public override bool ShouldSerialize(System.Reflection.MemberInfo member, Newtonsoft.Json.Serialization.JsonProperty jsonProperty, object instance) => ShouldSerializeByDefault(member, jsonProperty, instance);
		public static bool ShouldSerializeByDefault(System.Reflection.MemberInfo member, Newtonsoft.Json.Serialization.JsonProperty jsonProperty, object instance)
		{
			// Non-entity objects, such as nested values, are always written.
			if (instance is not CitaviEntity entity) return true;

			// Requires the entity to belong to a project with a persistence manager; the state
			// comes from the current save map.
			var saveMap = entity.Project.PersistenceManager.SaveMapExtractor();
			var entityState = saveMap.GetEntityState(entity);

			switch (entityState)
			{
				case EntityState.Added:
					// Changes the shared JsonProperty, so the setting stays for later instances of
					// the same type as well.
					jsonProperty.DefaultValueHandling = DefaultValueHandling.Ignore;
					return true;
				case EntityState.Deleted:
					switch (jsonProperty.PropertyName)
					{
						// A deleted record only needs its key and entity aspect for the server to
						// remove it.
						case "Id":
						case "entityAspect":
							return true;
						default:
							// Linked-resource addresses and cover paths are sent with deletions,
							// for example so the file they point to can be located.
							if (entity is IHasLinkedResource && jsonProperty.PropertyName.Equals("Address", StringComparison.Ordinal) || jsonProperty.PropertyName.Equals("CoverPath", StringComparison.Ordinal))
								return true;

							return false;
					}
				case EntityState.Modified:
					switch (jsonProperty.PropertyName)
					{
						// Key, entity aspect and reference type are always sent so the server can
						// identify and type the modified record.
						case "Id":
						case "entityAspect":
						case "ReferenceType":
							return true;
						default:
							bool shouldSerialize = false;

							switch (entity)
							{
								// Link type names have no original value of their own; they are
								// sent whenever the matching Source or Target navigation was
								// tracked as modified.
								case EntityLink _ when jsonProperty.PropertyName.Equals("SourceTypeName", StringComparison.Ordinal) && saveMap.IsEntityTrackedAsModified(entity, "Source") || jsonProperty.PropertyName.Equals("TargetTypeName", StringComparison.Ordinal) && saveMap.IsEntityTrackedAsModified(entity, "Target"):
									shouldSerialize = true;
									break;
								case KnowledgeItem _:
									switch (jsonProperty.PropertyName)
									{
										case "QuotationIndex":
											// DefaultValueHandling for `QuotationIndex` column is set to `Ignore` so that the value is only located in the new `Index` column:
											// foreign characters are not saved properly in the original `QuotationIndex` column when saving a string with multiple formats
											shouldSerialize = true;
											break;
										case "CategoryIndexes":
											// If the new alias column `CategoryIndexes` is present, the Web Service should use it, not the old column.
											// Both columns are present in the persisted version and so only one can reside in the original values map
											// This is currently a problem which works in both directions
											// (even though the old column is still being supported).
											// The check for `Categories` prevents an error occuring when saving a KnowledgeItem modified by a v4 Client.
											shouldSerialize = saveMap[entity].OriginalValuesMap.ContainsKey("Categories");
											break;
										case "KeywordIndexes":
											// See explanation for CategoryIndexes above
											shouldSerialize = saveMap[entity].OriginalValuesMap.ContainsKey("Keywords");
											break;
										default:
											// Keyword references have no source index set before serialization and thus an invalid
											// blank value would be serialized as source index in addition to the target
											// index when added or modified. Because of that a check for the presence 
											// of the property in the original values is required.
											// This is how Breeze saves modified entities as well. Modified properties
											// are only those which have actually been modified.
											shouldSerialize = saveMap[entity].OriginalValuesMap.ContainsKey(jsonProperty.PropertyName);
											break;
									}
									break;
								default:
									// This test is basically a "IsChangedPropertyValue"
									// This works, because breeze sets the state to clean after saving the changes
									shouldSerialize = saveMap[entity].OriginalValuesMap.ContainsKey(jsonProperty.PropertyName);
									break;
							}

							// A changed value must be sent even when it is null or the type
							// default, for example a field cleared to null, otherwise the server
							// would never see the change.
							if (shouldSerialize)
							{
								jsonProperty.DefaultValueHandling = DefaultValueHandling.Include;
								jsonProperty.NullValueHandling = NullValueHandling.Include;
							}

							// Because the JsonProperty is shared, a property included here keeps
							// Include handling for later instances too.
							return shouldSerialize;
					}
				default:
					// Unchanged, detached and other states are not expected here and throw.
					throw new NotImplementedException();
			}
		}
	}
	public class WordAddInDataMemberAttribute : CitaviCustomDataMemberAttribute
	{
		/// <summary>
		/// Every property is written in the Word add-in context; default values are dropped through
		/// DefaultValueHandling instead.
		/// </summary>
		public static bool ShouldSerializeByDefault(System.Reflection.MemberInfo member, Newtonsoft.Json.Serialization.JsonProperty jsonProperty, object instance) => true;

		public Newtonsoft.Json.DefaultValueHandling DefaultValueHandling { get; set; } = Newtonsoft.Json.DefaultValueHandling.Ignore;
	}
	public class OnlineSearchDataMemberAttribute : CitaviCustomDataMemberAttribute
	{
		public static bool ShouldSerializeByDefault(System.Reflection.MemberInfo member, Newtonsoft.Json.Serialization.JsonProperty jsonProperty, object instance) => true;
	}
	public class EntitiesDataMemberAttribute : CitaviCustomDataMemberAttribute
	{
		public static bool ShouldSerializeByDefault(System.Reflection.MemberInfo member, Newtonsoft.Json.Serialization.JsonProperty jsonProperty, object instance) => true;
	}
	public static class CitaviJsonConvert
	{
		#region Public Methods
		/// <summary>
		/// Settings are cached per clone option and context pair, so each combination is configured
		/// only once and reused for later calls.
		/// </summary>
		private static Dictionary<Tuple<CitaviEntityCloneOption?, CitaviSerializationContextType>, JsonSerializerSettings> _deserializationSettingsCache = new();
		private static object                                                                                             _deserializeLockObject        = new();
		public static T DeserializeObject<T>(string value)
		{
			return DeserializeObject<T>(value, null);
		}
		public static T DeserializeObject<T>(string value, CitaviEntityCloneOption? cloneOption, CitaviSerializationContextType context = CitaviSerializationContextType.Entities)
		{
			// A null or empty string yields default(T) rather than a parse error.
			if (string.IsNullOrEmpty(value))
				return default(T);

			var cachedKey = new Tuple<CitaviEntityCloneOption?, CitaviSerializationContextType>(cloneOption, context);
			JsonSerializerSettings jsonSettings;
			lock (_deserializeLockObject)
			{
				if (!_deserializationSettingsCache.TryGetValue(cachedKey, out jsonSettings))
				{
					jsonSettings = new JsonSerializerSettings();
					// A null clone option is cached under its own key but configured as
					// CreateNewId.
					jsonSettings.Configure(context, cloneOption: cloneOption ?? CitaviEntityCloneOption.CreateNewId);
					_deserializationSettingsCache[cachedKey] = jsonSettings;
				}
			}

			return JsonConvert.DeserializeObject<T>(value, jsonSettings);
		}
		/// <summary>
		/// Configures the given settings object in place; reusing one object across calls adds
		/// further converters in the Entities context.
		/// </summary>
		public static T DeserializeObject<T>(string value, JsonSerializerSettings jsonSerializerSettings, CitaviEntityCloneOption? cloneOption, CitaviSerializationContextType context = CitaviSerializationContextType.Entities)
		{
			if (string.IsNullOrEmpty(value))
				return default(T);

			if (jsonSerializerSettings == null)
				jsonSerializerSettings = new JsonSerializerSettings();

			jsonSerializerSettings.Configure(context, cloneOption: cloneOption ?? CitaviEntityCloneOption.CreateNewId);

			return JsonConvert.DeserializeObject<T>(value, jsonSerializerSettings);
		}

		/// <summary>
		/// Serialization settings are cached per context only; states, clone option, project and
		/// entities keep their defaults.
		/// </summary>
		private static Dictionary<CitaviSerializationContextType, JsonSerializerSettings> _serializationSettingsCache = new();
		private static object                                                             _serializeLockObject        = new();
		public static string SerializeObject(object value, CitaviSerializationContextType context = CitaviSerializationContextType.Entities)
		{
			// A null value yields null rather than the JSON text "null".
			if (value == null)
				return null;

			JsonSerializerSettings jsonSettings;
			lock (_serializeLockObject)
			{
				if (!_serializationSettingsCache.TryGetValue(context, out jsonSettings))
				{
					jsonSettings = new JsonSerializerSettings();
					jsonSettings.Configure(context);
					_serializationSettingsCache[context] = jsonSettings;
				}
			}

			return JsonConvert.SerializeObject(value, jsonSettings);
		}
		#endregion
	}
	public class CitaviSerializationContext
	{
		/// <summary>
		/// Defines how reference and knowledge items should be deserialized in relation to the entities being cloned.
		/// If true then a new entity instance is created for each row type in the json. (Used when cloning entities)
		/// If false then a new entity instance is created only for rows of an unknown type. (Used when merging multiple projects together.)
		/// </summary>
		public CitaviEntityCloneOption CloneOption { get; set; }
		/// <summary>
		/// Both flags default to true, so project entity links and categories are included unless a
		/// caller turns them off.
		/// </summary>
		public bool SerializeProjectEntityLinks   { get; set; } = true;
		public bool SerializeProjectCategories    { get; set; } = true;
		public CitaviSerializationContextType ContextType { get; set; }
		/// <summary>
		/// When deserializing, this points to the entities array where restored entities are stored.
		/// </summary>
		public IEnumerable<CitaviEntity> Entities { get; set; }
		/// <summary>
		/// Stays null when settings come from CitaviJsonConvert, which never passes a project.
		/// </summary>
		public Project Project { get; set; }
	}
	/// <summary>
	/// Resolver for Word add-in placeholders: drops default values for marked members and text unit
	/// types, and can leave out the reference data of placeholder entries.
	/// </summary>
	public class WordPlaceholderContractResolver : CitaviContractResolver
	{
		public WordPlaceholderContractResolver() : base(CitaviSerializationContextType.WordAddIn) { }

		private static Type WordTextUnit               = typeof(WordTextUnit);
		private static Type WordTextUnitFontStyleType  = typeof(WordTextUnitFontStyle);
		public bool IncludeReferenceData { get; set; } = true;
		protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, Newtonsoft.Json.MemberSerialization memberSerialization)
		{
			var property = base.CreateProperty(member, memberSerialization);

			// An explicit DefaultValueHandling from the member's own attributes is left as it is.
			if (property.DefaultValueHandling is null)
			{
				var isWordDataMember = member.GetCustomAttribute<WordAddInDataMemberAttribute>() != null;
				if (isWordDataMember)
				{
					property.DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore;
				}
				else if (member.DeclaringType == WordTextUnitFontStyleType || member.DeclaringType == WordTextUnit)
				{
					property.DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore;
				}
			}

			return property;
		}
		protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
		{
			var properties = base.CreateProperties(type, memberSerialization);
			// Removes every property of type Reference from placeholder entries, so a placeholder
			// can be written without its full reference.
			if(!IncludeReferenceData && type == typeof(WordPlaceholderEntry))
			{
				properties = properties.Where(i => i.PropertyType != typeof(Reference)).ToList();
			}
			return properties;
		}
	}
}
