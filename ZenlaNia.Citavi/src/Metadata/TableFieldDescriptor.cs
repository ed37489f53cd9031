/*
 * Describes one column of an entity table: its field id, CLR and SQL type, SQL column text and
 * whether it goes into XML export, and moves values between database rows and entity objects. Five
 * static instances cover the base entity columns (ID, created/modified by/on), while subclasses
 * pass their own enum through the protected constructor and override the virtual members. The
 * WillUpdate methods compare an incoming database value with the entity's current state without
 * changing it, and the Set methods assign it. Cross-reference helpers resolve a Guid through a
 * caller-supplied lookup, and a missing child is logged as warning telemetry and then thrown as
 * ProjectDatabaseInconsistencyException.
 */
using ZenlaNia.ApplicationInsights;
using System;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Citavi.Persistence;
using System.Data;

namespace ZenlaNia.Citavi.Metadata
{
	internal class TableFieldDescriptor
	{
		#region Static

		/// <summary>
		/// Shared instances for the base entity columns; GetBaseFieldTableFieldDescriptor hands out
		/// these same objects rather than new ones.
		/// </summary>
		public static readonly TableFieldDescriptor CitaviEntityID = new TableFieldDescriptor(CitaviEntityTableFieldId.ID);
		public static readonly TableFieldDescriptor CitaviEntityCreatedBy = new TableFieldDescriptor(CitaviEntityTableFieldId.CreatedBy);
		public static readonly TableFieldDescriptor CitaviEntityCreatedOn = new TableFieldDescriptor(CitaviEntityTableFieldId.CreatedOn);
		public static readonly TableFieldDescriptor CitaviEntityModifiedBy = new TableFieldDescriptor(CitaviEntityTableFieldId.ModifiedBy);
		public static readonly TableFieldDescriptor CitaviEntityModifiedOn = new TableFieldDescriptor(CitaviEntityTableFieldId.ModifiedOn);
		#endregion

		#region Constructors

		/// <summary>
		/// Used only for the static base instances, so the id and the name come from the same enum
		/// value.
		/// </summary>
		private TableFieldDescriptor(CitaviEntityTableFieldId fieldId)
		{
			CitaviEntityTableFieldId = fieldId;
			FieldName = fieldId;
		}
		#endregion

		#region Methods

		protected TableFieldDescriptor(Enum fieldName)
		{
			FieldName = fieldName;
			// Convert.ToInt32 reads the enum's underlying number, and values below 100 are cast
			// into CitaviEntityTableFieldId by number. For example, a subclass member with value 3
			// maps to whichever base id has value 3. At 100 or above the property keeps its
			// default zero value.
			if (Convert.ToInt32(fieldName) < 100)
				CitaviEntityTableFieldId = (CitaviEntityTableFieldId)fieldName;
		}

		#endregion

		#region Properties

		public CitaviEntityTableFieldId CitaviEntityTableFieldId { get; private set; }
		/// <summary>
		/// Only the five base ids resolve here and any other id throws NotImplementedException, so
		/// a descriptor for any other field needs an override.
		/// </summary>
		public virtual Type DataType
		{
			get
			{
				switch (CitaviEntityTableFieldId)
				{
					case CitaviEntityTableFieldId.ID:
						return typeof(Guid);

					// BaseEntity
					case CitaviEntityTableFieldId.CreatedOn:
					case CitaviEntityTableFieldId.ModifiedOn:
						return typeof(DateTime);
					case CitaviEntityTableFieldId.CreatedBy:
					case CitaviEntityTableFieldId.ModifiedBy:
						return typeof(string);
					default:
						throw new NotImplementedException();
				}
			}
		}
		public virtual Object DefaultValue { get; } = null;
		public Enum FieldName { get; private set; }

		/// <summary>
		/// True for the four audit columns only; ID and every other id give false.
		/// </summary>
		public virtual bool IsCreationOrModificationInfo
		{
			get
			{
				switch (CitaviEntityTableFieldId)
				{
					case CitaviEntityTableFieldId.CreatedOn:
					case CitaviEntityTableFieldId.ModifiedOn:
					case CitaviEntityTableFieldId.CreatedBy:
					case CitaviEntityTableFieldId.ModifiedBy:
						return true;
					default:
						return false;
				}
			}
		}
		/// <summary>
		/// Derived from DataType, so it throws wherever DataType throws.
		/// </summary>
		public virtual bool IsTypeDateTimeNullable
		{
			get
			{
				return DataType.IsTypeDateTimeNullable();
			}
		}
		public virtual bool IsVirtual { get; } = false;
		public virtual int SqlDbLength { get; } = -1;
		/// <summary>
		/// Also derived from DataType through an extension method, so it inherits the same
		/// NotImplementedException for unmapped ids.
		/// </summary>
		public virtual SqlDbType SqlDbType
		{
			get
			{
				return DataType.ToSqlDbType();
			}
		}
		public virtual XmlExportType XmlExportType { get; } = XmlExportType.Element;

		/// <summary>
		/// Wraps the enum member name in square brackets, e.g. CreatedOn gives "[CreatedOn]".
		/// </summary>
		public virtual string GetSql()
		{
			return '[' + FieldName.ToString() + ']';
		}

		/// <summary>
		/// ID is returned as the entity's Guid, while the other columns pass through the GetDBValue
		/// extension. The dates are read from the _createdOn and _modifiedOn backing fields rather
		/// than through properties.
		/// </summary>
		protected object GetValueForDb(CitaviEntity entity)
		{
			switch (CitaviEntityTableFieldId)
			{
				case CitaviEntityTableFieldId.ID:
					return entity.Id;
				case CitaviEntityTableFieldId.CreatedBy:
					return entity.CreatedBy.GetDBValue();
				case CitaviEntityTableFieldId.CreatedOn:
					return entity._createdOn.GetDBValue();
				case CitaviEntityTableFieldId.ModifiedBy:
					return entity.ModifiedBy.GetDBValue();
				case CitaviEntityTableFieldId.ModifiedOn:
					return entity._modifiedOn.GetDBValue();
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Maps a base id to its shared static instance; any id outside the five base columns
		/// throws.
		/// </summary>
		public static TableFieldDescriptor GetBaseFieldTableFieldDescriptor(CitaviEntityTableFieldId fieldId)
		{
			switch (fieldId)
			{
				case CitaviEntityTableFieldId.CreatedBy:
					return CitaviEntityCreatedBy;
				case CitaviEntityTableFieldId.CreatedOn:
					return CitaviEntityCreatedOn;
				case CitaviEntityTableFieldId.ID:
					return CitaviEntityID;
				case CitaviEntityTableFieldId.ModifiedBy:
					return CitaviEntityModifiedBy;
				case CitaviEntityTableFieldId.ModifiedOn:
					return CitaviEntityModifiedOn;
				default:
					throw new NotImplementedException();
			}
		}

		public static TableFieldDescriptor GetBaseFieldTableFieldDescriptor(String propertyName)
		{
			// The parse ignores case, so "createdon" yields CitaviEntityCreatedOn, and a name that
			// matches no member makes Enum.Parse throw ArgumentException.
			return GetBaseFieldTableFieldDescriptor((CitaviEntityTableFieldId)Enum.Parse(typeof(CitaviEntityTableFieldId), propertyName, ignoreCase: true));
		}
		public static void SetBoolValue(object value, Action<bool> setter, bool valueIfNull = false)
		{
			// Null and DBNull give valueIfNull, a bool is passed through, and a string is
			// lowercased before bool.Parse, so "TRUE" gives true. An int throws, and any other
			// type returns without calling the setter.
			if (value == null || value == DBNull.Value)
				setter(valueIfNull);
			else if (value is bool)
				setter((bool)value);
			else if (value is string)
				setter(bool.Parse(value.ToString().ToLowerInvariant()));
			else if (value is int)
				throw new InvalidCastException($"Value {value} cannot be converted to bool.");
		}

		protected void SetCrossReference<TParent, TChild>(TParent item, Object value, Func<Guid, TChild> childExtractor, Action<TParent, TChild> childSetter, Action<TParent, Guid> childIdSetter = null)
			where TParent : CitaviEntity
			where TChild : CitaviEntity
		{
			Guid dbValueGuid;

			// Null, DBNull and an empty string all become Guid.Empty, which still goes through
			// childExtractor. Malformed text makes the Guid constructor throw FormatException.
			if (value == null || value == DBNull.Value)
				dbValueGuid = Guid.Empty;
			else if (value is Guid)
				dbValueGuid = (Guid)value;
			else if (value is String)
			{
				var dbValue = (String)value;
				dbValueGuid = string.IsNullOrEmpty(dbValue) ? Guid.Empty : new Guid(dbValue);
			}
			else
				throw new InvalidCastException();

			// backup for old projects
			var child = childExtractor(dbValueGuid);
			// A non-nullable reference must resolve to a child, so a failed lookup, including one
			// for Guid.Empty, is recorded with the parent type, child type and id, and then aborts
			// with an exception.
			if (child is null)
			{
				Telemetry.TrackTrace(new GarretraTraceTelemetry()
				{
					SeverityLevel = SeverityLevel.Warning,
					Message = $"ProjectLoader found orphaned relation in database",
					Properties =
					{
						{"Description", $"Orphaned relationship with ID not found." },
						{"ParentName", typeof(TParent).Name },
						{"ChildName", typeof(TChild).Name },
						{ "Id", dbValueGuid.ToStringSafe() }
					}
				});
				throw new ProjectDatabaseInconsistencyException();
			}
			childSetter(item, child);
		}

		protected void SetNullableCrossReference<TParent, TChild>(TParent item, Object value, Func<Guid, TChild> childExtractor, Action<TParent, TChild> childSetter, Action<TParent, Guid?> childIdSetter = null)
			where TParent : CitaviEntity
			where TChild : CitaviEntity
		{
			Guid? dbValueGuid;

			// Unlike SetCrossReference, null, DBNull and an empty string become a null Guid, which
			// skips the lookup and sets the child to null.
			if (value == null || value == DBNull.Value)
				dbValueGuid = null;
			else if (value is Guid || value is Guid?)
				dbValueGuid = (Guid?)value;
			else if (value is String)
			{
				var dbValue = (String)value;
				dbValueGuid = string.IsNullOrEmpty(dbValue) ? null : new Guid?(new Guid(dbValue));
			}
			else
				throw new InvalidCastException();

			// backup for old projects
			if (dbValueGuid != null)
			{
				var child = childExtractor(dbValueGuid.Value);
				if (child is null)
				{
					Telemetry.TrackTrace(new GarretraTraceTelemetry()
					{
						SeverityLevel = SeverityLevel.Warning,
						Message = $"ProjectLoader found orphaned relation in database",
						Properties =
						{
							{ "Description", $"Orphaned relationship with ID not found." },
							{ "ParentName", typeof(TParent).Name },
							{ "ChildName", typeof(TChild).Name },
							{ "Id", dbValueGuid.ToStringSafe() }
						}
					});
					throw new ProjectDatabaseInconsistencyException();
				}

				childSetter(item, child);
			}
			else
				childSetter(item, null);
		}

		public virtual bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
		{
			// With no settings every field is included, even virtual ones.
			if (settings == null) return true;

			// There are some things that should not be written if their settings have a specific value.
			switch (CitaviEntityTableFieldId)
			{
				// These are the properties writing of which depends on the setting.
				case CitaviEntityTableFieldId.CreatedBy:
				case CitaviEntityTableFieldId.CreatedOn:
				case CitaviEntityTableFieldId.ModifiedBy:
				case CitaviEntityTableFieldId.ModifiedOn:
					// The audit columns follow the setting regardless of IsVirtual, while any
					// other field is excluded only when it is virtual.
					return settings.WriteCreationAndModificationInfo;
				default:
					return !IsVirtual;
			}

		}
		/// <summary>
		/// Virtual fields are ignored. The "By" columns take value.ToString(), so DBNull becomes an
		/// empty string. The date columns go through SetDateValue with DateTime.MinValue as the
		/// substitute value.
		/// </summary>
		protected void SetValueFromDb(CitaviEntity entity, object value)
		{
			if (IsVirtual)
				return;

			switch (CitaviEntityTableFieldId)
			{
				case CitaviEntityTableFieldId.CreatedBy:
					entity.CreatedBy = value.ToString();
					break;
				case CitaviEntityTableFieldId.CreatedOn:
					value.SetDateValue(v => entity._createdOn = v, DateTime.MinValue);
					break;
				case CitaviEntityTableFieldId.ModifiedBy:
					entity.ModifiedBy = value.ToString();
					break;
				case CitaviEntityTableFieldId.ModifiedOn:
					value.SetDateValue(v => entity._modifiedOn = v, DateTime.MinValue);
					break;
				case CitaviEntityTableFieldId.ID:
					// is never read from db that way
					break;
				default:
					throw new NotImplementedException($"{nameof(CitaviEntityTableFieldId)}.{CitaviEntityTableFieldId} is not implemented in {GetType().Name}.{nameof(SetValueFromDb)}.");
			} // switch
		}

		public override String ToString()
		{
			return FieldName.ToString();
		}

		protected bool ValueEquals(Object xValue, Object yValue)
		{
			// Only DBNull counts as the null marker here, and a plain null reference falls through
			// to the type-specific comparison.
			var xIsNull = xValue == DBNull.Value;
			var yIsNull = yValue == DBNull.Value;

			if (xIsNull)
				return yIsNull;

			if (yIsNull)
				return false;

			// A null or empty string on both sides counts as equal, and the comparison is ordinal,
			// so "abc" and "ABC" differ.
			if (DataType == typeof(string))
			{
				#region String
				var x = (String)xValue;
				var y = (String)yValue;

				var xIsNullOrEmpty = string.IsNullOrEmpty(x);
				var yIsNullOrEmpty = string.IsNullOrEmpty(y);

				if (xIsNullOrEmpty)
					return yIsNullOrEmpty;

				if (yIsNullOrEmpty)
					return false;

				return x.Equals(y, StringComparison.Ordinal);
				#endregion
			}

			if (DataType == typeof(bool))
			{
				var x = (bool)xValue;
				var y = (bool)yValue;

				return x == y;
			}

			// Convert allows boxed values of other numeric types, e.g. a boxed short 5 and an int
			// 5 compare equal. The bool, Guid and DateTime branches unbox directly and need
			// exactly that type.
			if (DataType == typeof(int))
			{
				var x = Convert.ToInt32(xValue);
				var y = Convert.ToInt32(yValue);

				return x == y;
			}

			if (DataType == typeof(long))
			{
				var x = Convert.ToInt64(xValue);
				var y = Convert.ToInt64(yValue);

				return x == y;
			}

			if (DataType == typeof(Guid))
			{
				var x = (Guid)xValue;
				var y = (Guid)yValue;

				return x == y;
			}

			if (DataType == typeof(DateTime) || DataType == typeof(DateTime?))
			{
				var x = (DateTime)xValue;
				var y = (DateTime)yValue;

				return x == y;
			}

			throw new NotImplementedException("Unknown datatype");
		}

		/// <summary>
		/// Returns whether assigning the value would change the entity. Virtual fields and ID never
		/// report a change.
		/// </summary>
		protected bool WillUpdate(CitaviEntity entity, object value)
		{
			if (IsVirtual)
				return false;

			switch (CitaviEntityTableFieldId)
			{
				case CitaviEntityTableFieldId.CreatedBy:
					// value?.ToString() passes null through, and DBNull arrives as an empty string
					// before it reaches the comparer.
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), entity.CreatedBy);
				case CitaviEntityTableFieldId.CreatedOn:
					return value.WillUpdate(() => entity._createdOn, DateTime.MinValue);
				case CitaviEntityTableFieldId.ID:
					return false;
				case CitaviEntityTableFieldId.ModifiedBy:
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), entity.ModifiedBy);
				case CitaviEntityTableFieldId.ModifiedOn:
					return value.WillUpdate(() => entity._modifiedOn, DateTime.MinValue);
				default:
					throw new NotImplementedException($"{nameof(CitaviEntityTableFieldId)}.{CitaviEntityTableFieldId} is not implemented in {GetType().Name}.{nameof(WillUpdate)}.");
			}
		}
		/// <summary>
		/// Uses the same conversion as SetBoolValue, except that any unhandled type, not only int,
		/// throws. For example, value "False" against a current true returns true.
		/// </summary>
		public static bool WillUpdateBool(object value, Func<bool> getter, bool valueIfNull = false)
		{
			bool valueBool;

			if (value == null || value == DBNull.Value)
				valueBool = valueIfNull;
			else if (value is bool)
				valueBool = (bool)value;
			else if (value is string)
				valueBool = bool.Parse(value.ToString().ToLowerInvariant());
			else
				throw new InvalidCastException($"Value {value} cannot be converted to bool.");

			return getter() != valueBool;
		}

		/// <summary>
		/// Resolves the child the same way as SetCrossReference, throwing on a failed lookup, and
		/// reports a change when == says the current child differs from the resolved one.
		/// </summary>
		protected bool WillUpdateCrossReference<TParent, TChild>(TParent item, object value, Func<Guid, TChild> childExtractor, Func<TParent, TChild> childGetter, Func<TParent, Guid> childIdGetter = null)
			where TParent : CitaviEntity
			where TChild : CitaviEntity
		{
			Guid dbValueGuid;

			if (value == null || value == DBNull.Value)
				dbValueGuid = Guid.Empty;
			else if (value is Guid)
				dbValueGuid = (Guid)value;
			else if (value is String)
			{
				var dbValue = (String)value;
				dbValueGuid = string.IsNullOrEmpty(dbValue) ? Guid.Empty : new Guid(dbValue);
			}
			else
				throw new InvalidCastException();

			// backup for old projects
			var child = childExtractor(dbValueGuid);
			if (child is null)
			{
				Telemetry.TrackTrace(new GarretraTraceTelemetry()
				{
					SeverityLevel = SeverityLevel.Warning,
					Message = $"ProjectLoader found orphaned relation in database",
					Properties =
					{
						{"Description", $"Orphaned relationship with ID not found." },
						{"ParentName", typeof(TParent).Name },
						{"ChildName", typeof(TChild).Name },
						{ "Id", dbValueGuid.ToStringSafe() }
					}
				});
				throw new ProjectDatabaseInconsistencyException();
			}

			return !(childGetter(item) == child);
		}

		/// <summary>
		/// An unrecognised value type throws InvalidOperationException here, where the setter
		/// throws InvalidCastException.
		/// </summary>
		protected bool WillUpdateNullableCrossReference<TParent, TChild>(TParent item, object value, Func<Guid, TChild> childExtractor, Func<TParent, TChild> childGetter, Func<TParent, Guid?> childIdGetter = null)
			where TParent : CitaviEntity
			where TChild : CitaviEntity
		{
			Guid? dbValueGuid;

			if (value == null || value == DBNull.Value)
				dbValueGuid = null;
			else if (value is Guid || value is Guid?)
				dbValueGuid = (Guid?)value;
			else if (value is String)
			{
				var dbValue = (String)value;
				dbValueGuid = string.IsNullOrEmpty(dbValue) ? null : new Guid?(new Guid(dbValue));
			}
			else
				throw new InvalidOperationException();

			// backup for old projects
			if (dbValueGuid != null)
			{
				var child = childExtractor(dbValueGuid.GetValueOrDefault());
				if (child is null)
				{
					Telemetry.TrackTrace(new GarretraTraceTelemetry()
					{
						SeverityLevel = SeverityLevel.Warning,
						Message = $"ProjectLoader found orphaned relation in database",
						Properties =
						{
							{"Description", $"Orphaned relationship with ID not found." },
							{"ParentName", typeof(TParent).Name},
							{"ChildName", typeof(TChild).Name },
							{ "Id", dbValueGuid.ToStringSafe() }
						}
					});
					throw new ProjectDatabaseInconsistencyException();
				}

				return !(childGetter(item) == child);
			}
			else
				return !(childGetter(item) is null);
		}
		#endregion
	}
}
