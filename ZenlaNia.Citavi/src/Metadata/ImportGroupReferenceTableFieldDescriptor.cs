/*
 * Describes the two Guid columns of the table linking import groups to references, as two
 * singleton descriptors. Lookups by enum or by name return those same instances, and
 * GetTableFieldDescriptors yields ImportGroupID and then ReferenceID. GetValueForDb and
 * SetValueFromDb copy the ids between an ImportGroupReference and its database form.
 */
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Metadata
{
    internal class ImportGroupReferenceTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ImportGroupReference>
    {
        #region Static and Constant Members

        /// <summary>
        /// These two are the only instances, since the constructor is private.
        /// </summary>
        public static readonly ImportGroupReferenceTableFieldDescriptor ImportGroupID = new ImportGroupReferenceTableFieldDescriptor(ImportGroupReferenceTableFieldId.ImportGroupID);
        public static readonly ImportGroupReferenceTableFieldDescriptor ReferenceID = new ImportGroupReferenceTableFieldDescriptor(ImportGroupReferenceTableFieldId.ReferenceID);

        #endregion

        #region Private Constructor

        private ImportGroupReferenceTableFieldDescriptor(ImportGroupReferenceTableFieldId fieldId) : base(fieldId)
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
                    case ImportGroupReferenceTableFieldId.ImportGroupID:
                    case ImportGroupReferenceTableFieldId.ReferenceID:
                        return typeof(Guid);
                }

                throw new NotImplementedException();
            }
        }

        public ImportGroupReferenceTableFieldId FieldId { get; private set; }

        #region Static and Constant Methods

        /// <summary>
        /// Looks the column up by the enum's name, which must exactly match a case in
        /// TryGetTableFieldDescriptor.
        /// </summary>
        public static ImportGroupReferenceTableFieldDescriptor GetTableFieldDescriptor(ImportGroupReferenceTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name, whereas TryGetTableFieldDescriptor
        /// returns null and matches case-sensitively.
        /// </summary>
        public static ImportGroupReferenceTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            var fieldDescriptor = TryGetTableFieldDescriptor(fieldName);
            if (fieldDescriptor == null)
            {
                throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
            }
            return fieldDescriptor;
        }

        public static IEnumerable<ImportGroupReferenceTableFieldDescriptor> GetTableFieldDescriptors()
        {
            yield return ImportGroupID;
            yield return ReferenceID;
        }

        public static ImportGroupReferenceTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
        {
            switch (fieldName)
            {
                case "ImportGroupID":
                    return ImportGroupID;
                case "ReferenceID":
                    return ReferenceID;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the id stored for this column; an id outside the two cases throws.
        /// </summary>
        public object GetValueForDb(ImportGroupReference item)
        {
            switch (FieldId)
            {
                case ImportGroupReferenceTableFieldId.ImportGroupID:
                    return item.ImportGroupId;
                case ImportGroupReferenceTableFieldId.ReferenceID:
                    return item.ReferenceId;
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Unboxes value directly to Guid, so value must hold a boxed Guid. A null throws
        /// NullReferenceException, and any other type, DBNull included, throws
        /// InvalidCastException.
        /// </summary>
        public void SetValueFromDb(ImportGroupReference item, object value)
        {
            switch (FieldId)
            {
                case ImportGroupReferenceTableFieldId.ImportGroupID:
                    item.ImportGroupId = (Guid)value;
                    break;
                case ImportGroupReferenceTableFieldId.ReferenceID:
                    item.ReferenceId = (Guid)value;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        #endregion

        #region ITableFieldDescriptor<ImportGroupReference> Members

        /// <summary>
        /// Neither column maps to a property descriptor, so the interface receives null.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<ImportGroupReference>.CorrespondingPropertyDescriptor { get { return null; } }

        #endregion
    }
}
