/*
 * EntityChange records one entity's pending change: its state, its change type, and a lazily
 * created map from changed property names to original values. Clone copies that map into a fresh
 * dictionary. The three Has...Changes methods scan the map's keys against reference property
 * descriptors and report whether any changed key belongs to a given group of properties.
 * ProcessOriginalValuesMapToken fills the map from a JSON token, with the shape depending on the
 * entity type name.
 */
using Breeze.ContextProvider;
using ZenlaNia.Citavi.Metadata;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using System;


namespace ZenlaNia.Citavi.Persistence
{
	public class EntityChange
	{

		#region Fields

		/// <summary>
		/// Backs OriginalValuesMap and stays null until that property is first read, so Clone
		/// checks the field directly rather than creating an empty map.
		/// </summary>
		internal Dictionary<string, object> _originalValuesMap;

		#endregion

		#region Properties

		public EntityChange(EntityState entityState = EntityState.Unchanged) => EntityState = entityState;
		public EntityState EntityState { get; set; }
		internal bool OmitFullTextExtraction { get; set; }
		public Dictionary<string, object> OriginalValuesMap => LazyInitializer.EnsureInitialized(ref _originalValuesMap);
		internal bool WasModifiedAfterInsert { get; set; }
		/// <summary>
		/// Whether the entry stands for a change of an entity or for an id reserved for an entity
		/// that is being created.
		/// </summary>
		public EntityChangeType ChangeType { get; set; }
		/// <summary>
		/// The names of the changed properties.
		/// </summary>
		public IEnumerable<string> PropertyNames => OriginalValuesMap.Keys;

		#endregion

		#region Methods

		internal EntityChange Clone()
		{
			EntityChange clone = new EntityChange(EntityState)
			{
				WasModifiedAfterInsert = WasModifiedAfterInsert,
				ChangeType = ChangeType
			};

			if (_originalValuesMap != null)
			{
				// The copy is shallow: keys and value references are copied, but reference-type
				// values are shared between the two maps.
				clone._originalValuesMap = new Dictionary<string, object>(_originalValuesMap.Count);

				foreach (var value in _originalValuesMap)
					clone._originalValuesMap[value.Key] = value.Value;
			}

			return clone;
		}

		internal bool HasCitationKeyDefinitionChanges()
		{
			foreach (var changedPropertyEntry in OriginalValuesMap)
			{
				// Names that have no descriptor give null, and ?? false treats them as not
				// key-defining.
				bool isCitationKeyProperty = ReferencePropertyDescriptor.TryGetPropertyDescriptor(changedPropertyEntry.Key)?.IsKeyDefinition ?? false;

				if (isCitationKeyProperty)
					return true;

				// "Year" counts even when its descriptor is not flagged as a key definition.
				if (changedPropertyEntry.Key.Equals("Year", System.StringComparison.Ordinal))
					return true;
			}

			return false;
		}
		internal bool HasShortTitleDefinitionChanges()
		{
			foreach (var changedPropertyEntry in OriginalValuesMap)
			{
				bool isShortTitleProperty = ReferencePropertyDescriptor.TryGetPropertyDescriptor(changedPropertyEntry.Key)?.IsShortTitleDefinition ?? false;

				if (isShortTitleProperty)
					return true;
			}

			return false;
		}
		internal bool HasYearResolvedDefintionChanges(bool includeOriginalPublication)
		{
			foreach (var changedPropertyEntry in OriginalValuesMap)
			{
				var propertyDescriptor = ReferencePropertyDescriptor.TryGetPropertyDescriptor(changedPropertyEntry.Key);

				// When includeOriginalPublication is false, a change to OriginalPublication alone
				// does not make this method return true.
				if (propertyDescriptor?.PropertyId == ReferencePropertyId.Year
					|| propertyDescriptor?.PropertyId == ReferencePropertyId.Date
					|| propertyDescriptor?.PropertyId == ReferencePropertyId.SpecificField4
					|| (includeOriginalPublication && propertyDescriptor?.PropertyId == ReferencePropertyId.OriginalPublication))
					return true;
			}

			return false;
		}

		internal void ProcessOriginalValuesMapToken(string typeName, JToken token)
		{
			switch (typeName)
			{
				case "Category":

					foreach (JProperty child in token.Children().Cast<JProperty>())
					{
						switch (child.Name)
						{
							case "Index":

								// Only Index keeps its JSON value, and ParentCategory keeps a
								// parsed Guid; every other category property is recorded with a
								// null original value.
								OriginalValuesMap[child.Name] = child.Value.Value<object>();
								break;

							case "ParentCategory":

								var guidString = child.Value.Value<string>();
								// An empty or null string maps to null; a non-empty string that is
								// not a valid GUID makes the Guid constructor throw a
								// FormatException.
								OriginalValuesMap[child.Name] = string.IsNullOrEmpty(guidString) ? null : new Guid?(new Guid(guidString));
								break;

							default:
								OriginalValuesMap[child.Name] = null;
								break;
						}
					}

					break;

				case "KnowledgeItemCategory":
				case "KnowledgeItemKeyword":

					// First throws if the token has no properties; only the first property is
					// read, and its value is taken as an int.
					var intProperty = token.Children().Cast<JProperty>().First();
					OriginalValuesMap[intProperty.Name] = intProperty.Value.Value<int>();
					break;

				case "KnowledgeItem":

					foreach (var child in token.Children().Cast<JProperty>())
					{
						// Names are translated before the switch, so the case labels and the
						// stored keys both use the translated names.
						var propertyName = DatabaseTool.TranslateMNPropertyNames(child.Name);

						switch (propertyName)
						{
							case "Categories":
							case "Keywords":
								OriginalValuesMap[propertyName] = child.Value.Value<string>();
								break;

							default:
								OriginalValuesMap[propertyName] = null;
								break;
						}
					}

					break;

				default:
					// This replaces the whole map instead of adding to it; ToDictionary throws if
					// two names translate to the same key.
					_originalValuesMap = token.Children().Cast<JProperty>().ToDictionary(child => DatabaseTool.TranslateMNPropertyNames(child.Name), child => (object)null);
					break;
			}
		}

		#endregion

	}
}
