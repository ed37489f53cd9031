/*
 * Maps the three columns of ReferenceOthersInvolved rows to and from item properties: ReferenceID
 * and PersonID as Guids, and Index as an int. A descriptor is taken from the static fields
 * directly, by enum, by name or from the full sequence. GetValueForDb then supplies a value for
 * writing, and SetValueFromDb stores a read value. The enum overload depends on enum member names
 * matching the static field names exactly.
 */
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata
{
    class ReferenceOthersInvolvedTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ReferenceOthersInvolved>
    {
        /// <summary>
        /// Instances can only come from the static fields below, one per column.
        /// </summary>
        ReferenceOthersInvolvedTableFieldDescriptor(ReferenceOthersInvolvedTableFieldId fieldId) : base(fieldId)
        {
            FieldId = fieldId;
        }

        /// <summary>
        /// Every new enum member needs cases here and in both value methods. Otherwise
        /// NotImplementedException is thrown.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (FieldId)
                {
                    case ReferenceOthersInvolvedTableFieldId.ReferenceID:
                    case ReferenceOthersInvolvedTableFieldId.PersonID:
                        return typeof(Guid);

                    case ReferenceOthersInvolvedTableFieldId.Index:
                        return typeof(int);

                    default:
                        throw new System.NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Only Index changes the SQL type, to SmallInt with a range of -32768 to 32767, although
        /// its DataType is int. The Guid fields keep the base class's SQL type.
        /// </summary>
        public override SqlDbType SqlDbType
        {
            get
            {
                if (FieldId == ReferenceOthersInvolvedTableFieldId.Index)
                    return SqlDbType.SmallInt;
                else
                    return base.SqlDbType;
            }
        }

        public ReferenceOthersInvolvedTableFieldId FieldId { get; private set; }

        public static readonly ReferenceOthersInvolvedTableFieldDescriptor ReferenceID = new ReferenceOthersInvolvedTableFieldDescriptor(ReferenceOthersInvolvedTableFieldId.ReferenceID);
        public static readonly ReferenceOthersInvolvedTableFieldDescriptor PersonID = new ReferenceOthersInvolvedTableFieldDescriptor(ReferenceOthersInvolvedTableFieldId.PersonID);
        public static readonly ReferenceOthersInvolvedTableFieldDescriptor Index = new ReferenceOthersInvolvedTableFieldDescriptor(ReferenceOthersInvolvedTableFieldId.Index);

        /// <summary>
        /// Index becomes "Index", which matches nameof(Index) in TryGetTableFieldDescriptor. If the
        /// two names drift apart, the lookup throws KeyNotFoundException.
        /// </summary>
        public static ReferenceOthersInvolvedTableFieldDescriptor GetTableFieldDescriptor(ReferenceOthersInvolvedTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        /// <summary>
        /// Wraps TryGetTableFieldDescriptor and throws KeyNotFoundException when it returns null,
        /// including for a null name.
        /// </summary>
        public static ReferenceOthersInvolvedTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            var descriptor = TryGetTableFieldDescriptor(fieldName);
            if (descriptor is null) throw new KeyNotFoundException($"TableFieldDescriptor {fieldName} does not exist.");
            return descriptor;
        }

        /// <summary>
        /// Each enumeration yields the same three instances in this order.
        /// </summary>
        public static IEnumerable<ReferenceOthersInvolvedTableFieldDescriptor> GetTableFieldDescriptors()
        {
            yield return ReferenceID;
            yield return PersonID;
            yield return Index;
        }

        /// <summary>
        /// The comparison is exact and case-sensitive: "personid" returns null.
        /// </summary>
        public static ReferenceOthersInvolvedTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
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
        /// Boxes the chosen property. A null item throws NullReferenceException.
        /// </summary>
        public object GetValueForDb(ReferenceOthersInvolved item)
        {
            switch (FieldId)
            {
                case ReferenceOthersInvolvedTableFieldId.ReferenceID:
                    return item.ReferenceId;

                case ReferenceOthersInvolvedTableFieldId.PersonID:
                    return item.PersonId;

                case ReferenceOthersInvolvedTableFieldId.Index:
                    return item.Index;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// value must box exactly a Guid for the ID fields or an int for Index. Another boxed type
        /// throws InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        public void SetValueFromDb(ReferenceOthersInvolved item, object value)
        {
            switch (FieldId)
            {
                case ReferenceOthersInvolvedTableFieldId.ReferenceID:
                    item.ReferenceId = (Guid)value;
                    break;

                case ReferenceOthersInvolvedTableFieldId.PersonID:
                    item.PersonId = (Guid)value;
                    break;

                case ReferenceOthersInvolvedTableFieldId.Index:
                    item.Index = (int)value;
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Visible only through the interface, and always null for these columns.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<ReferenceOthersInvolved>.CorrespondingPropertyDescriptor => null;
    }
}
