/*
 * Describes the three columns of ReferenceOrganization rows: ReferenceID and PersonID hold Guids,
 * and Index holds an int. Callers obtain one of three shared descriptors by enum, by name or by
 * enumeration. They then use it to read an item's value for writing, or to assign a value that was
 * read back onto the item. Lookups by enum go through ToString, so enum member names and static
 * field names must stay in step.
 */
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata
{
    class ReferenceOrganizationTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ReferenceOrganization>
    {
        /// <summary>
        /// Private, so the three static readonly fields are the only instances.
        /// </summary>
        ReferenceOrganizationTableFieldDescriptor(ReferenceOrganizationTableFieldId fieldId) : base(fieldId)
        {
            FieldId = fieldId;
        }

        /// <summary>
        /// Both ID fields are Guid and Index is int. A FieldId outside these three throws
        /// NotImplementedException, as do both value methods.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (FieldId)
                {
                    case ReferenceOrganizationTableFieldId.ReferenceID:
                    case ReferenceOrganizationTableFieldId.PersonID:
                        return typeof(Guid);

                    case ReferenceOrganizationTableFieldId.Index:
                        return typeof(int);

                    default:
                        throw new System.NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Index reports SmallInt, which holds -32768 to 32767, while DataType says int. An Index
        /// of 40000 fits the property but not that range. The ID fields defer to the base class.
        /// </summary>
        public override SqlDbType SqlDbType
        {
            get
            {
                if (FieldId == ReferenceOrganizationTableFieldId.Index)
                    return SqlDbType.SmallInt;
                else
                    return base.SqlDbType;
            }
        }

        public ReferenceOrganizationTableFieldId FieldId { get; private set; }

        public static readonly ReferenceOrganizationTableFieldDescriptor ReferenceID = new ReferenceOrganizationTableFieldDescriptor(ReferenceOrganizationTableFieldId.ReferenceID);
        public static readonly ReferenceOrganizationTableFieldDescriptor PersonID = new ReferenceOrganizationTableFieldDescriptor(ReferenceOrganizationTableFieldId.PersonID);
        public static readonly ReferenceOrganizationTableFieldDescriptor Index = new ReferenceOrganizationTableFieldDescriptor(ReferenceOrganizationTableFieldId.Index);

        /// <summary>
        /// For instance, PersonID turns into "PersonID" and resolves to the PersonID field. A
        /// renamed enum member or field makes this throw KeyNotFoundException.
        /// </summary>
        public static ReferenceOrganizationTableFieldDescriptor GetTableFieldDescriptor(ReferenceOrganizationTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        /// <summary>
        /// A null or unknown name ends in KeyNotFoundException rather than null.
        /// </summary>
        public static ReferenceOrganizationTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            var descriptor = TryGetTableFieldDescriptor(fieldName);
            if (descriptor is null) throw new KeyNotFoundException($"TableFieldDescriptor {fieldName} does not exist.");
            return descriptor;
        }

        /// <summary>
        /// Yields the shared instances in the order ReferenceID, PersonID, Index.
        /// </summary>
        public static IEnumerable<ReferenceOrganizationTableFieldDescriptor> GetTableFieldDescriptors()
        {
            yield return ReferenceID;
            yield return PersonID;
            yield return Index;
        }

        /// <summary>
        /// Ordinal and case-sensitive. Any unmatched string, including null, yields null.
        /// </summary>
        public static ReferenceOrganizationTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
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
        /// Returns the value boxed. The item must not be null.
        /// </summary>
        public object GetValueForDb(ReferenceOrganization item)
        {
            switch (FieldId)
            {
                case ReferenceOrganizationTableFieldId.ReferenceID:
                    return item.ReferenceId;

                case ReferenceOrganizationTableFieldId.PersonID:
                    return item.PersonId;

                case ReferenceOrganizationTableFieldId.Index:
                    return item.Index;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Unboxing needs the exact type: a Guid for the ID fields and an int for Index. A boxed
        /// short, DBNull or null throws.
        /// </summary>
        public void SetValueFromDb(ReferenceOrganization item, object value)
        {
            switch (FieldId)
            {
                case ReferenceOrganizationTableFieldId.ReferenceID:
                    item.ReferenceId = (Guid)value;
                    break;

                case ReferenceOrganizationTableFieldId.PersonID:
                    item.PersonId = (Guid)value;
                    break;

                case ReferenceOrganizationTableFieldId.Index:
                    item.Index = (int)value;
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The explicit interface member is always null here.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<ReferenceOrganization>.CorrespondingPropertyDescriptor => null;
    }
}
