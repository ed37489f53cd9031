/*
 * Describes the two Guid columns of ReferenceCategory rows, ReferenceID and CategoryID, and moves
 * their values between items and database form. Descriptors come from the two static fields, by
 * enum, by name or by enumeration. Enum lookups pass through the member name, so enum names must
 * equal the static field names. Unlike the descriptors with an Index column, there is no SqlDbType
 * override here, so both columns use the base class's SQL type.
 */
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Metadata
{
    class ReferenceCategoryTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ReferenceCategory>
    {
        /// <summary>
        /// Private, so CategoryID and ReferenceID are the only instances, shared by every caller.
        /// </summary>
        ReferenceCategoryTableFieldDescriptor(ReferenceCategoryTableFieldId fieldId) : base(fieldId)
        {
            FieldId = fieldId;
        }

        /// <summary>
        /// Both listed fields are Guid. Anything else throws NotImplementedException.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (FieldId)
                {
                    case ReferenceCategoryTableFieldId.ReferenceID:
                    case ReferenceCategoryTableFieldId.CategoryID:
                        return typeof(Guid);

                    default:
                        throw new System.NotImplementedException();
                }
            }
        }

        public ReferenceCategoryTableFieldId FieldId { get; private set; }

        public static readonly ReferenceCategoryTableFieldDescriptor ReferenceID = new ReferenceCategoryTableFieldDescriptor(ReferenceCategoryTableFieldId.ReferenceID);
        public static readonly ReferenceCategoryTableFieldDescriptor CategoryID = new ReferenceCategoryTableFieldDescriptor(ReferenceCategoryTableFieldId.CategoryID);

        /// <summary>
        /// CategoryID becomes "CategoryID", which TryGetTableFieldDescriptor matches through
        /// nameof.
        /// </summary>
        public static ReferenceCategoryTableFieldDescriptor GetTableFieldDescriptor(ReferenceCategoryTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        /// <summary>
        /// Unknown or null names throw KeyNotFoundException.
        /// </summary>
        public static ReferenceCategoryTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            var descriptor = TryGetTableFieldDescriptor(fieldName);
            if (descriptor is null) throw new KeyNotFoundException($"TableFieldDescriptor {fieldName} does not exist.");
            return descriptor;
        }

        /// <summary>
        /// Yields the two shared instances, ReferenceID first.
        /// </summary>
        public static IEnumerable<ReferenceCategoryTableFieldDescriptor> GetTableFieldDescriptors()
        {
            yield return ReferenceID;
            yield return CategoryID;
        }

        /// <summary>
        /// Case-sensitive: "categoryid" returns null.
        /// </summary>
        public static ReferenceCategoryTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
        {
            switch (fieldName)
            {
                case nameof(CategoryID):
                    return CategoryID;

                case nameof(ReferenceID):
                    return ReferenceID;

                default:
                    return null;
            }
        }

        /// <summary>
        /// A null item throws NullReferenceException. The Guid is returned boxed.
        /// </summary>
        public object GetValueForDb(ReferenceCategory item)
        {
            switch (FieldId)
            {
                case ReferenceCategoryTableFieldId.ReferenceID:
                    return item.ReferenceId;

                case ReferenceCategoryTableFieldId.CategoryID:
                    return item.CategoryId;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// value must be a boxed Guid. Unboxing another type throws InvalidCastException, and null
        /// throws NullReferenceException.
        /// </summary>
        public void SetValueFromDb(ReferenceCategory item, object value)
        {
            switch (FieldId)
            {
                case ReferenceCategoryTableFieldId.ReferenceID:
                    item.ReferenceId = (Guid)value;
                    break;

                case ReferenceCategoryTableFieldId.CategoryID:
                    item.CategoryId = (Guid)value;
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Always null, and visible only through the interface.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<ReferenceCategory>.CorrespondingPropertyDescriptor => null;
    }
}
