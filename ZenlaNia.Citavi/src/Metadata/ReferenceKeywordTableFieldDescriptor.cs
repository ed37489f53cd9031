/*
 * Describes the two Guid columns of ReferenceKeyword rows, ReferenceID and KeywordID, and copies
 * their values between items and database form. A descriptor is found by enum, by name or by
 * enumeration. The enum overload formats the enum as a string, so enum names must equal the static
 * field names. No SqlDbType override exists, so both columns take the base class's SQL type.
 */
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Metadata
{
    class ReferenceKeywordTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ReferenceKeyword>
    {
        /// <summary>
        /// Private, so ReferenceID and KeywordID are the only instances.
        /// </summary>
        ReferenceKeywordTableFieldDescriptor(ReferenceKeywordTableFieldId fieldId) : base(fieldId)
        {
            FieldId = fieldId;
        }

        /// <summary>
        /// Only the two listed fields are handled. Anything else throws NotImplementedException.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (FieldId)
                {
                    case ReferenceKeywordTableFieldId.ReferenceID:
                    case ReferenceKeywordTableFieldId.KeywordID:
                        return typeof(Guid);

                    default:
                        throw new System.NotImplementedException();
                }
            }
        }

        public ReferenceKeywordTableFieldId FieldId { get; private set; }

        public static readonly ReferenceKeywordTableFieldDescriptor ReferenceID = new ReferenceKeywordTableFieldDescriptor(ReferenceKeywordTableFieldId.ReferenceID);
        public static readonly ReferenceKeywordTableFieldDescriptor KeywordID = new ReferenceKeywordTableFieldDescriptor(ReferenceKeywordTableFieldId.KeywordID);

        /// <summary>
        /// KeywordID becomes "KeywordID", matched below through nameof.
        /// </summary>
        public static ReferenceKeywordTableFieldDescriptor GetTableFieldDescriptor(ReferenceKeywordTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        /// <summary>
        /// Null or unknown names throw KeyNotFoundException.
        /// </summary>
        public static ReferenceKeywordTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            var descriptor = TryGetTableFieldDescriptor(fieldName);
            if (descriptor is null) throw new KeyNotFoundException($"TableFieldDescriptor {fieldName} does not exist.");
            return descriptor;
        }

        /// <summary>
        /// Yields ReferenceID, then KeywordID, as the same shared instances every time.
        /// </summary>
        public static IEnumerable<ReferenceKeywordTableFieldDescriptor> GetTableFieldDescriptors()
        {
            yield return ReferenceID;
            yield return KeywordID;
        }

        /// <summary>
        /// Exact, case-sensitive match. "keywordid" returns null.
        /// </summary>
        public static ReferenceKeywordTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
        {
            switch (fieldName)
            {
                case nameof(KeywordID):
                    return KeywordID;

                case nameof(ReferenceID):
                    return ReferenceID;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the Guid boxed. A null item throws NullReferenceException.
        /// </summary>
        public object GetValueForDb(ReferenceKeyword item)
        {
            switch (FieldId)
            {
                case ReferenceKeywordTableFieldId.ReferenceID:
                    return item.ReferenceId;

                case ReferenceKeywordTableFieldId.KeywordID:
                    return item.KeywordId;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// value must box a Guid. Any other type throws InvalidCastException, and null throws
        /// NullReferenceException.
        /// </summary>
        public void SetValueFromDb(ReferenceKeyword item, object value)
        {
            switch (FieldId)
            {
                case ReferenceKeywordTableFieldId.ReferenceID:
                    item.ReferenceId = (Guid)value;
                    break;

                case ReferenceKeywordTableFieldId.KeywordID:
                    item.KeywordId = (Guid)value;
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Always null, and reachable only through the interface.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<ReferenceKeyword>.CorrespondingPropertyDescriptor => null;
    }
}
