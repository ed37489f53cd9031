/*
 * Maps the three columns of ReferenceCollaborator rows, ReferenceID and PersonID as Guids and
 * Index as an int, to and from item properties. A caller looks up a descriptor by enum, by name or
 * by enumeration. It then calls GetValueForDb when writing and SetValueFromDb when reading. The
 * enum overload converts to a string first, so each enum member name has to match a static field
 * name.
 */
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata
{
    class ReferenceCollaboratorTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ReferenceCollaborator>
    {
        /// <summary>
        /// Private constructor. The static fields below hold the only three instances.
        /// </summary>
        ReferenceCollaboratorTableFieldDescriptor(ReferenceCollaboratorTableFieldId fieldId) : base(fieldId)
        {
            FieldId = fieldId;
        }

        /// <summary>
        /// Each new enum member needs a case here, in GetValueForDb and in SetValueFromDb, or those
        /// throw NotImplementedException.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (FieldId)
                {
                    case ReferenceCollaboratorTableFieldId.ReferenceID:
                    case ReferenceCollaboratorTableFieldId.PersonID:
                        return typeof(Guid);

                    case ReferenceCollaboratorTableFieldId.Index:
                        return typeof(int);

                    default:
                        throw new System.NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Only Index overrides the SQL type, to SmallInt with a range of -32768 to 32767. An int
        /// property value such as 40000 fits the property but not that range. The ID fields use the
        /// base type.
        /// </summary>
        public override SqlDbType SqlDbType
        {
            get
            {
                if (FieldId == ReferenceCollaboratorTableFieldId.Index)
                    return SqlDbType.SmallInt;
                else
                    return base.SqlDbType;
            }
        }

        public ReferenceCollaboratorTableFieldId FieldId { get; private set; }

        public static readonly ReferenceCollaboratorTableFieldDescriptor ReferenceID = new ReferenceCollaboratorTableFieldDescriptor(ReferenceCollaboratorTableFieldId.ReferenceID);
        public static readonly ReferenceCollaboratorTableFieldDescriptor PersonID = new ReferenceCollaboratorTableFieldDescriptor(ReferenceCollaboratorTableFieldId.PersonID);
        public static readonly ReferenceCollaboratorTableFieldDescriptor Index = new ReferenceCollaboratorTableFieldDescriptor(ReferenceCollaboratorTableFieldId.Index);

        /// <summary>
        /// For example, Index becomes "Index" and resolves to the Index field. If the names
        /// diverge, the result is KeyNotFoundException.
        /// </summary>
        public static ReferenceCollaboratorTableFieldDescriptor GetTableFieldDescriptor(ReferenceCollaboratorTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        /// <summary>
        /// Turns a null lookup result into KeyNotFoundException, including for a null name.
        /// </summary>
        public static ReferenceCollaboratorTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            var descriptor = TryGetTableFieldDescriptor(fieldName);
            if (descriptor is null) throw new KeyNotFoundException($"TableFieldDescriptor {fieldName} does not exist.");
            return descriptor;
        }

        /// <summary>
        /// Yields the same shared instances, in the order ReferenceID, PersonID, Index.
        /// </summary>
        public static IEnumerable<ReferenceCollaboratorTableFieldDescriptor> GetTableFieldDescriptors()
        {
            yield return ReferenceID;
            yield return PersonID;
            yield return Index;
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison. Any other string, including null, returns null.
        /// </summary>
        public static ReferenceCollaboratorTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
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
        /// Boxes the selected property. The item must not be null.
        /// </summary>
        public object GetValueForDb(ReferenceCollaborator item)
        {
            switch (FieldId)
            {
                case ReferenceCollaboratorTableFieldId.ReferenceID:
                    return item.ReferenceId;

                case ReferenceCollaboratorTableFieldId.PersonID:
                    return item.PersonId;

                case ReferenceCollaboratorTableFieldId.Index:
                    return item.Index;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The casts unbox exactly: a Guid for the ID fields and an int for Index. A boxed short,
        /// DBNull or null fails.
        /// </summary>
        public void SetValueFromDb(ReferenceCollaborator item, object value)
        {
            switch (FieldId)
            {
                case ReferenceCollaboratorTableFieldId.ReferenceID:
                    item.ReferenceId = (Guid)value;
                    break;

                case ReferenceCollaboratorTableFieldId.PersonID:
                    item.PersonId = (Guid)value;
                    break;

                case ReferenceCollaboratorTableFieldId.Index:
                    item.Index = (int)value;
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The explicit interface member returns null for every field here.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<ReferenceCollaborator>.CorrespondingPropertyDescriptor => null;
    }
}
