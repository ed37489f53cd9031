/*
 * Describes the two Guid columns of the table linking knowledge items to groups, as two singleton
 * descriptors. Name and enum lookups return those instances, and GetTableFieldDescriptors yields
 * KnowledgeItemID and then GroupID. GetValueForDb and SetValueFromDb copy the ids between a
 * KnowledgeItemGroup and its database form.
 */
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Metadata
{
    internal class KnowledgeItemGroupTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<KnowledgeItemGroup>
    {
        #region Static and Constant Members

        /// <summary>
        /// Only these two instances can exist, since the constructor is private.
        /// </summary>
        public static readonly KnowledgeItemGroupTableFieldDescriptor KnowledgeItemID = new KnowledgeItemGroupTableFieldDescriptor(KnowledgeItemGroupTableFieldId.KnowledgeItemID);
        public static readonly KnowledgeItemGroupTableFieldDescriptor GroupID = new KnowledgeItemGroupTableFieldDescriptor(KnowledgeItemGroupTableFieldId.GroupID);

        #endregion

        #region Private Constructor

        private KnowledgeItemGroupTableFieldDescriptor(KnowledgeItemGroupTableFieldId fieldId) : base(fieldId)
        {
            FieldId = fieldId;
        }

        #endregion
        
        /// <summary>
        /// Both columns are Guid; any other id throws NotImplementedException.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (FieldId)
                {
                    case KnowledgeItemGroupTableFieldId.KnowledgeItemID:
                    case KnowledgeItemGroupTableFieldId.GroupID:
                        return typeof(Guid);
                }

                throw new NotImplementedException();
            }
        }

        public KnowledgeItemGroupTableFieldId FieldId { get; private set; }

        #region Static and Constant Methods

        /// <summary>
        /// Looks the column up by the enum's name, which must exactly match a string in
        /// TryGetTableFieldDescriptor.
        /// </summary>
        public static KnowledgeItemGroupTableFieldDescriptor GetTableFieldDescriptor(KnowledgeItemGroupTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        /// <summary>
        /// Throws KeyNotFoundException where TryGetTableFieldDescriptor would return null.
        /// </summary>
        public static KnowledgeItemGroupTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            var fieldDescriptor = TryGetTableFieldDescriptor(fieldName);
            if (fieldDescriptor == null)
            {
                throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
            }
            return fieldDescriptor;
        }

        /// <summary>
        /// Matches names case-sensitively; any other spelling, or null, returns null.
        /// </summary>
        public static KnowledgeItemGroupTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
        {
            switch (fieldName)
            {
                case "GroupID":
                    return GroupID;
                case "KnowledgeItemID":
                    return KnowledgeItemID;
                default:
                    return null;
            }
        }

        public static IEnumerable<KnowledgeItemGroupTableFieldDescriptor> GetTableFieldDescriptors()
        {
            yield return KnowledgeItemID;
            yield return GroupID;
        }

        /// <summary>
        /// Returns the id stored for this column; an id outside the two cases throws.
        /// </summary>
        public object GetValueForDb(KnowledgeItemGroup item)
        {
            switch (FieldId)
            {
                case KnowledgeItemGroupTableFieldId.KnowledgeItemID:
                    return item.KnowledgeItemId;
                case KnowledgeItemGroupTableFieldId.GroupID:
                    return item.GroupId;
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Unboxes value directly to Guid, so value must hold a boxed Guid. A null throws
        /// NullReferenceException, and DBNull or any other type throws InvalidCastException.
        /// </summary>
        public void SetValueFromDb(KnowledgeItemGroup item, object value)
        {
            switch (FieldId)
            {
                case KnowledgeItemGroupTableFieldId.KnowledgeItemID:
                    item.KnowledgeItemId = (Guid)value;
                    break;
                case KnowledgeItemGroupTableFieldId.GroupID:
                    item.GroupId = (Guid)value;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        #endregion

        #region ITableFieldDescriptor<KnowledgeItemGroup> Members

        /// <summary>
        /// Neither column has a property descriptor, so the interface receives null.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<KnowledgeItemGroup>.CorrespondingPropertyDescriptor { get { return null; } }

        #endregion
    }
}
