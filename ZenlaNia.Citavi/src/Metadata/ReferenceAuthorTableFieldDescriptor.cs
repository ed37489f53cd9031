/*
 * Describes the three columns of ReferenceAuthor rows: ReferenceID and PersonID hold Guids, and
 * Index holds an int. Callers get a descriptor by enum, by name or by enumerating all three. They
 * then use it to read a column value from an item, or to assign a value that was read back onto an
 * item. Enum lookups pass through the member name, so enum member names and static field names
 * must stay identical.
 */
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata
{
    class ReferenceAuthorTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ReferenceAuthor>
    {
        /// <summary>
        /// Private, so the three static fields are the only instances.
        /// </summary>
        ReferenceAuthorTableFieldDescriptor(ReferenceAuthorTableFieldId fieldId) : base(fieldId)
        {
            FieldId = fieldId;
        }

        /// <summary>
        /// Any other FieldId throws NotImplementedException, so a new enum member needs a case here
        /// and in both value methods.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (FieldId)
                {
                    case ReferenceAuthorTableFieldId.ReferenceID:
                    case ReferenceAuthorTableFieldId.PersonID:
                        return typeof(Guid);

                    case ReferenceAuthorTableFieldId.Index:
                        return typeof(int);

                    default:
                        throw new System.NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Index declares SmallInt, a 16-bit column, while its DataType stays int. The Guid fields
        /// keep whatever the base class reports.
        /// </summary>
        public override SqlDbType SqlDbType
        {
            get
            {
                if (FieldId == ReferenceAuthorTableFieldId.Index)
                    return SqlDbType.SmallInt;
                else
                    return base.SqlDbType;
            }
        }

        public ReferenceAuthorTableFieldId FieldId { get; private set; }

        public static readonly ReferenceAuthorTableFieldDescriptor ReferenceID = new ReferenceAuthorTableFieldDescriptor(ReferenceAuthorTableFieldId.ReferenceID);
        public static readonly ReferenceAuthorTableFieldDescriptor PersonID = new ReferenceAuthorTableFieldDescriptor(ReferenceAuthorTableFieldId.PersonID);
        public static readonly ReferenceAuthorTableFieldDescriptor Index = new ReferenceAuthorTableFieldDescriptor(ReferenceAuthorTableFieldId.Index);

        /// <summary>
        /// PersonID becomes "PersonID", which matches nameof(PersonID) below. Renaming either side
        /// makes this throw KeyNotFoundException.
        /// </summary>
        public static ReferenceAuthorTableFieldDescriptor GetTableFieldDescriptor(ReferenceAuthorTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        /// <summary>
        /// Unknown or null names throw KeyNotFoundException instead of returning null.
        /// </summary>
        public static ReferenceAuthorTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            var descriptor = TryGetTableFieldDescriptor(fieldName);
            if (descriptor is null) throw new KeyNotFoundException($"TableFieldDescriptor {fieldName} does not exist.");
            return descriptor;
        }

        /// <summary>
        /// A lazy iterator that yields the same shared instances in this fixed order on every
        /// enumeration.
        /// </summary>
        public static IEnumerable<ReferenceAuthorTableFieldDescriptor> GetTableFieldDescriptors()
        {
            yield return ReferenceID;
            yield return PersonID;
            yield return Index;
        }

        /// <summary>
        /// The match is exact and case-sensitive: "index" returns null.
        /// </summary>
        public static ReferenceAuthorTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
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
        /// Returns the property boxed. A null item throws NullReferenceException.
        /// </summary>
        public object GetValueForDb(ReferenceAuthor item)
        {
            switch (FieldId)
            {
                case ReferenceAuthorTableFieldId.ReferenceID:
                    return item.ReferenceId;

                case ReferenceAuthorTableFieldId.PersonID:
                    return item.PersonId;

                case ReferenceAuthorTableFieldId.Index:
                    return item.Index;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Unboxing does not convert. value must box a Guid for the ID fields and an int for Index,
        /// otherwise InvalidCastException is thrown, or NullReferenceException for null.
        /// </summary>
        public void SetValueFromDb(ReferenceAuthor item, object value)
        {
            switch (FieldId)
            {
                case ReferenceAuthorTableFieldId.ReferenceID:
                    item.ReferenceId = (Guid)value;
                    break;

                case ReferenceAuthorTableFieldId.PersonID:
                    item.PersonId = (Guid)value;
                    break;

                case ReferenceAuthorTableFieldId.Index:
                    item.Index = (int)value;
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Reachable only through the interface, and always null for these columns.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<ReferenceAuthor>.CorrespondingPropertyDescriptor => null;
    }
}
