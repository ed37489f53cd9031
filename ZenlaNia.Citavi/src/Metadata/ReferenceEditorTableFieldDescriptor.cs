/*
 * Supplies the three column descriptors of ReferenceEditor rows: ReferenceID and PersonID as Guid,
 * and Index as int. Callers resolve a descriptor from the enum, from a name or from the full list.
 * They then use it to pull a column value off an item or to store a database value onto one. The
 * enum path relies on enum member names equalling the static field names.
 */
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata
{
    class ReferenceEditorTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ReferenceEditor>
    {
        /// <summary>
        /// Only the static fields create instances, so each column has exactly one descriptor
        /// object.
        /// </summary>
        ReferenceEditorTableFieldDescriptor(ReferenceEditorTableFieldId fieldId) : base(fieldId)
        {
            FieldId = fieldId;
        }

        /// <summary>
        /// Returns typeof(Guid) for both ID fields and typeof(int) for Index. An unlisted FieldId
        /// throws NotImplementedException.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (FieldId)
                {
                    case ReferenceEditorTableFieldId.ReferenceID:
                    case ReferenceEditorTableFieldId.PersonID:
                        return typeof(Guid);

                    case ReferenceEditorTableFieldId.Index:
                        return typeof(int);

                    default:
                        throw new System.NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Index is reported as SmallInt even though DataType is int, so Index values outside
        /// -32768 to 32767 do not fit the column. The other fields fall back to the base class.
        /// </summary>
        public override SqlDbType SqlDbType
        {
            get
            {
                if (FieldId == ReferenceEditorTableFieldId.Index)
                    return SqlDbType.SmallInt;
                else
                    return base.SqlDbType;
            }
        }

        public ReferenceEditorTableFieldId FieldId { get; private set; }

        public static readonly ReferenceEditorTableFieldDescriptor ReferenceID = new ReferenceEditorTableFieldDescriptor(ReferenceEditorTableFieldId.ReferenceID);
        public static readonly ReferenceEditorTableFieldDescriptor PersonID = new ReferenceEditorTableFieldDescriptor(ReferenceEditorTableFieldId.PersonID);
        public static readonly ReferenceEditorTableFieldDescriptor Index = new ReferenceEditorTableFieldDescriptor(ReferenceEditorTableFieldId.Index);

        /// <summary>
        /// The ToString result, for example "ReferenceID", must equal nameof of a static field, or
        /// the lookup throws KeyNotFoundException.
        /// </summary>
        public static ReferenceEditorTableFieldDescriptor GetTableFieldDescriptor(ReferenceEditorTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        /// <summary>
        /// The throwing variant of TryGetTableFieldDescriptor. Null or unknown names raise
        /// KeyNotFoundException.
        /// </summary>
        public static ReferenceEditorTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            var descriptor = TryGetTableFieldDescriptor(fieldName);
            if (descriptor is null) throw new KeyNotFoundException($"TableFieldDescriptor {fieldName} does not exist.");
            return descriptor;
        }

        /// <summary>
        /// Lazily yields the three shared instances in a fixed order.
        /// </summary>
        public static IEnumerable<ReferenceEditorTableFieldDescriptor> GetTableFieldDescriptors()
        {
            yield return ReferenceID;
            yield return PersonID;
            yield return Index;
        }

        /// <summary>
        /// Names must match exactly, including case. Everything else returns null.
        /// </summary>
        public static ReferenceEditorTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
        {
            switch (fieldName)
            {
                case nameof(Index):
                    return Index;

                case nameof(PersonID):
                    return PersonID;

                case nameof(ReferenceID):
                    return ReferenceID;

                default:
                    return null;
            }
        }

        /// <summary>
        /// The result is boxed. Passing null for item throws NullReferenceException.
        /// </summary>
        public object GetValueForDb(ReferenceEditor item)
        {
            switch (FieldId)
            {
                case ReferenceEditorTableFieldId.ReferenceID:
                    return item.ReferenceId;

                case ReferenceEditorTableFieldId.PersonID:
                    return item.PersonId;

                case ReferenceEditorTableFieldId.Index:
                    return item.Index;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Each cast is an unboxing cast, so value must already be a Guid or an int. Other boxed
        /// types throw InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        public void SetValueFromDb(ReferenceEditor item, object value)
        {
            switch (FieldId)
            {
                case ReferenceEditorTableFieldId.ReferenceID:
                    item.ReferenceId = (Guid)value;
                    break;

                case ReferenceEditorTableFieldId.PersonID:
                    item.PersonId = (Guid)value;
                    break;

                case ReferenceEditorTableFieldId.Index:
                    item.Index = (int)value;
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Seen only through the interface, and always null.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<ReferenceEditor>.CorrespondingPropertyDescriptor => null;
    }
}
