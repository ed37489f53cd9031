/*
 * Applies a server changeset diff to the local project during cloud multi-user sync. Two entry
 * points fetch the diff JSON from the web API: ExecuteAsync(CancellationToken) starts from the
 * project's current changeset, and ReconcileFromChangesetAsync starts from a changeset the caller
 * passes in. ExecuteAsync(JObject) can first merge a blob-based diff. It then groups inserted and
 * updated tokens by CLR type, groups deleted ids by entity name, and passes everything to the base
 * overload. Helpers reconcile remote inserts with local pending entries under the live map lock,
 * deserialize new entities with a lazily built serializer, and turn JSON properties into property
 * value pairs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Type = System.Type;

namespace ZenlaNia.Citavi.Persistence
{
	internal partial class DesktopCloudMultiUserManager : DesktopMultiUserManager
	{
		/// <summary>
		/// Backing field for Serializer; stays null until the first access.
		/// </summary>
		private JsonSerializer _serializer;

		public DesktopCloudMultiUserManager(Project project) : base(project)
		{
		}

		/// <summary>
		/// EnsureInitialized builds the serializer on first use. It is configured for the MultiUser
		/// context with all streaming states and the RetainOriginalId clone option. Concurrent
		/// first calls may run the factory more than once, but only one instance is stored.
		/// </summary>
		private JsonSerializer Serializer
			=> LazyInitializer.EnsureInitialized(ref _serializer,
				() =>
				{
					var serializerSettings = new JsonSerializerSettings();
					CitaviJsonConfig.Configure(serializerSettings,
						CitaviSerializationContextType.MultiUser,
						StreamingContextStates.All,
						CitaviEntityCloneOption.RetainOriginalId,
						Project);

					return JsonSerializer.Create(serializerSettings);
				});

		/// <summary>
		/// A remote insert may carry an entity this client still holds as Added (its own insert,
		/// stored remotely before the local save finished, or a restore). Such local Added entries
		/// are reconciled with the remote row in both pending maps (see HandleInserts): local values
		/// the entity wants to keep become a modification, everything else is dropped.
		/// </summary>
		private void CleanupInsertTokens<T>(IEnumerable<(Guid id, JToken token)> inserts,
			Func<string, CitaviPropertyDescriptor<T>> propertyDescriptorExtractor,
			Func<T, List<PropertyValuePair<T>>, IEnumerable<(PropertyValuePair<T>, bool)>> willUpdateMultiUserChanges)
			where T : CitaviEntity
		{
			// The descriptor extractor is kept only when a willUpdate callback is supplied; with a
			// null callback both fields stay null.
			var types = new EntityTypeChanges<T>
			{
				inserts = inserts.ToList(),
				propertyDescriptorExtractor = willUpdateMultiUserChanges is null ? null : propertyDescriptorExtractor,
				willUpdateMultiUserChanges = willUpdateMultiUserChanges is null
					? null
					: (entity, values) => willUpdateMultiUserChanges(entity, values).Select(item => (item.Item1, item.Item2))
			};

			// ChangeMap is handled before LiveMap, and the same value is passed by ref, so
			// anything HandleInserts changes in it carries into the second call.
			HandleInserts(Project.PersistenceManager.ChangeMap, nameof(Project.PersistenceManager.ChangeMap), ref types);
			HandleInserts(Project.PersistenceManager.LiveMap, nameof(Project.PersistenceManager.LiveMap), ref types);
		}

		private List<T> CleanupAndConvertInsertionTokens<T>(IEnumerable<(Guid id, JToken token)> inserts,
			Func<Guid, T> findId,
			Func<string, CitaviPropertyDescriptor<T>> propertyDescriptorExtractor,
			Func<T, List<PropertyValuePair<T>>, IEnumerable<(PropertyValuePair<T>, bool)>> willUpdateMultiUserChanges,
			Action<JToken> specialCasesHandler = null)
			where T : CitaviEntity
		{
			List<(Guid id, JToken token)> hits;
			// Cleanup and the look-up of the ids already in the project share the live map lock,
			// so no other writer changes ChangeMap or LiveMap between the two steps.
			lock (Project.PersistenceManager.LiveMapLockingObj)
			{
				// Reconciling local entries and the findId look-up below share this lock, so no
				// other writer can change the maps between the two steps.
				CleanupInsertTokens(inserts, propertyDescriptorExtractor, willUpdateMultiUserChanges);

				// An entity already in the project (the reconciled local insert) is not created a
				// second time; only inserts unknown here are converted.
				hits = inserts.Where(insert => findId(insert.id) is null).ToList();
			}
			// Deserialization runs outside the lock. For example, with three inserts where one id
			// is already in the project, only two entities are created.
			return hits.Select(t => CreateEntity<T>(t.token, specialCasesHandler)).ToList();
		}

		private T CreateEntity<T>(JToken token, Action<JToken> specialCasesHandler = null) where T : CitaviEntity
		{
			// The handler can adjust the token before it is deserialized.
			specialCasesHandler?.Invoke(token);
			return token.ToObject<T>(Serializer);
		}

		public async Task ExecuteAsync(JObject diff, CancellationToken cancellationToken)
		{
			try
			{
				Project.PersistenceManager.IsMultiUserSync = true;

				long changeset;

				// A diff whose first property is DesktopCloudChangesetDiffInfo only points to
				// blobs. It is parsed, the blobs are merged into the real diff, and its Changeset
				// is used.
				if (diff.HasValues && diff.First.Type == JTokenType.Property && ((JProperty)diff.First).Name == "DesktopCloudChangesetDiffInfo")
				{
					var desktopCloudChangesetDiffInfo = JsonConvert.DeserializeObject<DesktopCloudChangesetDiffResult>(diff.ToString());
					diff = await MergeDiffBlobs(desktopCloudChangesetDiffInfo, cancellationToken);

					// override to the actual diff changeset
					changeset = desktopCloudChangesetDiffInfo.Changeset;
				}
				else // regular sync case.
					changeset = diff.SelectToken(nameof(changeset)).Value<long>();

				#region Inserted

				// Groups are keyed by the type resolved from "$type" and ordered by parsing the
				// type's short name as CitaviEntityId, so entity types are applied in enum order.
				// These queries are deferred and only run when the base method enumerates them.
				var inserted = from insertion in diff.SelectToken("inserted").Select(t => t)
							   group insertion by Type.GetType(insertion.SelectToken("$type").Value<string>()) into insertionGroup
							   orderby StringUtility.ParseEnum<CitaviEntityId>(insertionGroup.Key.Name)
							   select insertionGroup;

				#endregion

				#region Updated

				var updated = from update in diff.SelectToken("updated").Select(t => t)
							  group update by Type.GetType(update.SelectToken("$type").Value<string>()) into updateGroup
							  orderby StringUtility.ParseEnum<CitaviEntityId>(updateGroup.Key.Name)
							  select updateGroup;

				#endregion

				#region Deleted

				// Deleted ids are grouped by the EntityName string, with no ordering.
				var deleted = from deletion in diff.SelectToken("deleted").Select(t => t)
							  group new Guid(deletion.SelectToken("Id").Value<string>()) by deletion.SelectToken("EntityName").Value<string>() into deletionGroup
							  select deletionGroup;

				#endregion

				var requireRefreshOfCategoryHierarchy = false;
				// The flag is set only when the ';'-separated list contains the exact ordinal item
				// RefreshCategoriesHierarchy and there is at least one insert or update. For
				// example, "A;RefreshCategoriesHierarchy" with a single update gives true, while
				// the same list with only deletions gives false.
				if (diff.SelectToken("multiUserSpecialActions") is { } specialActions)
				{
					requireRefreshOfCategoryHierarchy =
						(inserted.Any() || updated.Any()) &&
						specialActions.Value<string>().Split(';').Where(item => item.Equals("RefreshCategoriesHierarchy", StringComparison.Ordinal)).Any();
				}

				await ExecuteAsync(inserted, updated, deleted, changeset, refreshCategoriesHierarchy: requireRefreshOfCategoryHierarchy, false, cancellationToken);
			}
			finally
			{
				// Cleared even when merging or applying throws.
				Project.PersistenceManager.IsMultiUserSync = false;
			}
		}

		public override async Task ExecuteAsync(CancellationToken cancellationToken)
		{
			try
			{
				Project.PersistenceManager.IsMultiUserSync = true;

				JObject diff;

				try
				{
					// Asks for the diff from the project's current changeset and streams the
					// response straight into a JObject.
					using (var availableChangesetJson = await (await Project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient.GetFromCitaviApiAsync($"CitaviEntities?operation=ChangesetDiffDesktopCloud&changeset={Project.PersistenceManager.Changeset}", true)).Content.ReadAsStreamAsync())
					using (var streamReader = new StreamReader(availableChangesetJson))
					using (var jsonTextReader = new JsonTextReader(streamReader))
						diff = await JObject.LoadAsync(jsonTextReader, cancellationToken);

					await ExecuteAsync(diff, cancellationToken);
				}
				catch (Exception ex)
				{
					// Failures while fetching or applying are sent to telemetry and swallowed, so
					// the caller sees a normal completion.
					Telemetry.TrackException(ex);
				}
			}
			finally
			{
				Project.PersistenceManager.IsMultiUserSync = false;
			}
		}

		/// <summary>
		/// Same flow as the parameterless ExecuteAsync but from a caller-given changeset. Returns
		/// true when the diff was applied, and false once a failure has been reported to telemetry.
		/// </summary>
		internal async Task<bool> ReconcileFromChangesetAsync(long fromChangeset, CancellationToken cancellationToken)
		{
			try
			{
				Project.PersistenceManager.IsMultiUserSync = true;

				JObject diff;

				using (var availableChangesetJson = await (await Project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient.GetFromCitaviApiAsync($"CitaviEntities?operation=ChangesetDiffDesktopCloud&changeset={fromChangeset}", true)).Content.ReadAsStreamAsync())
				using (var streamReader = new StreamReader(availableChangesetJson))
				using (var jsonTextReader = new JsonTextReader(streamReader))
					diff = await JObject.LoadAsync(jsonTextReader, cancellationToken);

				await ExecuteAsync(diff, cancellationToken);

				return true;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				return false;
			}
			finally
			{
				Project.PersistenceManager.IsMultiUserSync = false;
			}
		}

		/// <summary>
		/// Turns each child property that has a descriptor into a pair holding the property's
		/// ToString() text, in numeric PropertyEnum order; properties without a descriptor are
		/// skipped. When updateHandler returns true it has already added its own pairs, so the
		/// default pair is not added.
		/// </summary>
		private List<PropertyValuePair<T>> GetPropertyValues<T>(
			JToken token,
			Func<string, CitaviPropertyDescriptor<T>> propertyDescriptorExtractor,
			Func<JToken, JProperty, List<PropertyValuePair<T>>, bool> updateHandler = null
		) where T : CitaviEntity
		{
			var propertyValues = new List<PropertyValuePair<T>>();
			var properties = from p in token.Children().Cast<JProperty>()
							 let d = propertyDescriptorExtractor(p.Name)
							 where d != null
							 orderby Convert.ToInt32(d.PropertyEnum)
							 select (p, d);
			foreach (var (child, propertyDescriptor) in properties)
			{
				if (updateHandler is null || !updateHandler.Invoke(token, child, propertyValues))
				{
					if (propertyDescriptor != null)
						propertyValues.Add(new PropertyValuePair<T>(propertyDescriptor, child.Value.ToString()));
				}
			}
			return propertyValues;
		}

		/// <summary>
		/// For the Source and Target properties, adds a single pair built from sibling tokens as
		/// "TypeName:value". For example, SourceTypeName "Reference" with Source "x1" gives
		/// "Reference:x1". Unknown names and other properties return false, so the default handling
		/// in GetPropertyValues applies.
		/// </summary>
		private bool HandleEntityLinkUpdates(JToken parentToken, JProperty childProperty, List<PropertyValuePair<EntityLink>> propertyValues)
		{
			var isHandled = false;
			var entityLinkPropertyDescriptor = EntityLinkPropertyDescriptor.TryGetPropertyDescriptor(childProperty.Name);
			if (entityLinkPropertyDescriptor is null)
				return false;

			var entityLinkPropertyDescriptorId = entityLinkPropertyDescriptor.PropertyId;
			switch (entityLinkPropertyDescriptorId)
			{
				case EntityLinkPropertyId.Source:
					var entityLinkSourceToken = parentToken.SelectToken("Source");
					var entityLinkSourceTypeToken = parentToken.SelectToken("SourceTypeName");
					var entityLinkSourceType = $"{entityLinkSourceTypeToken}:{entityLinkSourceToken}";
					propertyValues.Add(new PropertyValuePair<EntityLink>(EntityLinkPropertyDescriptor.Source, entityLinkSourceType));
					isHandled = true;
					break;
				case EntityLinkPropertyId.Target:
					var entityLinkTargetToken = parentToken.SelectToken("Target");
					var entityLinkTargetTypeToken = parentToken.SelectToken("TargetTypeName");
					var entityLinkTargetType = $"{entityLinkTargetTypeToken}:{entityLinkTargetToken}";
					propertyValues.Add(new PropertyValuePair<EntityLink>(EntityLinkPropertyDescriptor.Target, entityLinkTargetType));
					isHandled = true;
					break;
			}
			return isHandled;
		}
	}
}
