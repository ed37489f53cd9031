/*
 * Describes the two Guid columns of the table linking references to groups, as two singleton
 * descriptors. Lookups return those same instances, and GetTableFieldDescriptors yields
 * ReferenceID and then GroupID. GetValueForDb and SetValueFromDb copy the ids between a
 * ReferenceGroup and its database form.
 */
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Metadata
{
    internal class ReferenceGroupTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ReferenceGroup>
    {
        #region Static and Constant Members

        /// <summary>
        /// These two are the only instances, since the constructor is private.
        /// </summary>
        public static readonly ReferenceGroupTableFieldDescriptor ReferenceID = new ReferenceGroupTableFieldDescriptor(ReferenceGroupTableFieldId.ReferenceID);
        public static readonly ReferenceGroupTableFieldDescriptor GroupID = new ReferenceGroupTableFieldDescriptor(ReferenceGroupTableFieldId.GroupID);

        #endregion

        #region Private Constructor

        private ReferenceGroupTableFieldDescriptor(ReferenceGroupTableFieldId fieldId) : base(fieldId)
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
                    case ReferenceGroupTableFieldId.ReferenceID:
                    case ReferenceGroupTableFieldId.GroupID:
                        return typeof(Guid);
                }

                throw new NotImplementedException();
            }
        }

        public ReferenceGroupTableFieldId FieldId { get; private set; }

        #region Static and Constant Methods

        /// <summary>
        /// Looks the column up by the enum's name, which must exactly match a case in
        /// TryGetTableFieldDescriptor.
        /// </summary>
        public static ReferenceGroupTableFieldDescriptor GetTableFieldDescriptor(ReferenceGroupTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        /// <summary>
        /// Turns a failed lookup into KeyNotFoundException; TryGetTableFieldDescriptor returns null
        /// instead.
        /// </summary>
        public static ReferenceGroupTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            var fieldDescriptor = TryGetTableFieldDescriptor(fieldName);
            if (fieldDescriptor == null)
            {
                throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
            }
            return fieldDescriptor;
        }

        public static IEnumerable<ReferenceGroupTableFieldDescriptor> GetTableFieldDescriptors()
        {
            yield return ReferenceID;
            yield return GroupID;
        }

        /// <summary>
        /// Matches names case-sensitively; unknown names, and null, return null.
        /// </summary>
        public static ReferenceGroupTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
        {
            switch (fieldName)
            {
                case "GroupID":
                    return GroupID;
                case "ReferenceID":
                    return ReferenceID;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the id for this column; an id outside the two cases throws.
        /// </summary>
        public object GetValueForDb(ReferenceGroup item)
        {
            switch (FieldId)
            {
                case ReferenceGroupTableFieldId.ReferenceID:
                    return item.ReferenceId;
                case ReferenceGroupTableFieldId.GroupID:
                    return item.GroupId;
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Unboxes value directly to Guid, so value must be a boxed Guid. A null throws
        /// NullReferenceException, and DBNull or another type throws InvalidCastException.
        /// </summary>
        public void SetValueFromDb(ReferenceGroup item, object value)
        {
            switch (FieldId)
            {
                case ReferenceGroupTableFieldId.ReferenceID:
                    item.ReferenceId = (Guid)value;
                    break;
                case ReferenceGroupTableFieldId.GroupID:
                    item.GroupId = (Guid)value;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        #endregion

        #region ITableFieldDescriptor<ReferenceGroup> Members

        /// <summary>
        /// Neither column maps to a property descriptor, so the interface receives null.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<ReferenceGroup>.CorrespondingPropertyDescriptor { get { return null; } }

        #endregion
    }
}
