#nullable enable
using System;
using System.Runtime.Serialization;

using Breeze.ContextProvider;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Serialization;

namespace ZenlaNia.Citavi.Persistence
{
    /// <summary>
    /// This class is only used on the server side.
    /// </summary>
    class CategoryCategory : ISaveToDbComparable<CategoryCategory>
    {
        public Guid? ParentCategoryID { get; set; }
        public Guid SubcategoryID { get; set; }

        public int Index { get; set; }

        internal int OriginalIndex { get; set; }

        /// <summary>
        /// Orders saves of category moves; 0 for different parents means no order between them.
        /// </summary>
        int ISaveToDbComparable<CategoryCategory>.CompareTo(CategoryCategory other, EntityState entityState)
        {
            if(ParentCategoryID != other.ParentCategoryID)
            {
                return 0;
            }

            if (entityState == EntityState.Modified)
            {
                // Items moved up or kept in place sort ascending, items moved down sort
                // descending, e.g. moves 5→2 and 6→3 order 2 before 3, while moves 2→5 and 3→6
                // order 6 before 5.
                int thisMoveDirection = Index <= OriginalIndex ? 1 : -1;
                int otherMoveDirection = other.Index <= other.OriginalIndex ? 1 : -1;

                // Opposite move directions are left unordered.
                if(thisMoveDirection != otherMoveDirection)
                {
                    return 0;
                }

                return Index.CompareTo(other.Index) * thisMoveDirection;
            }
            
            return Index.CompareTo(other.Index);
        }
    }

    /// <summary>
    /// N:M Table Entity
    /// </summary>
    /// <remarks>
    /// In DesktopCloud this Entity is also saved to the database and must be serialized if changed.
    /// </remarks>
    class ImportGroupReference : IParentSubitem
    {
        public Guid ImportGroupId { get; set; }
        public Guid ReferenceId { get; set; }

        Guid IParentSubitem.ParentId
        {
            get
            {
                return ImportGroupId;
            }
            set
            {
                ImportGroupId = value;
            }
        }

        Guid IParentSubitem.SubitemId
        {
            get
            {
                return ReferenceId;
            }
            set
            {
                ReferenceId = value;
            }
        }
    }

    /// <summary>
    /// N:M Table Entity
    /// </summary>
    /// <remarks>
    /// In DesktopCloud this Entity is also saved to the database and must be serialized if changed.
    /// </remarks>
    [DataContract]
    
    class KnowledgeItemCategory : IParentSubitemWithIndex, ISaveToDbComparable<KnowledgeItemCategory>
    {
        /// <summary>
        /// This EntityAspect property is required for DesktopCloud to understand this entity as something that has been saved to the database. Failing to add this property to the DTO as per this mask will result in the category not being sent as updated to the server (unless the KnowledgeItemIndex was updated).
        /// </summary>
        [DesktopCloudDataMember(Name = "entityAspect")]
        object DataContractEntityAspect
        {
            get
            {
                // Outside DesktopCloud projects no entity aspect is serialized.
                if (Project?.ProjectType != ProjectType.DesktopCloud)
                    return null;

                var saveMap = this.Project.PersistenceManager.SaveMapExtractor();

                if (saveMap == null)
                {
                    return null;
                }

                // The indexer throws if this record is missing from a non-null save map.
                return new { _typeName = $"{GetType().Name}:#ZenlaNia.Citavi.Persistence", _entityState = EntityState.Modified, _originalValuesMap = saveMap[this].OriginalValuesMap };
            }
        }

        [DataMember]
        public Guid CategoryId { get; set; }
        [DataMember]
        public Guid KnowledgeItemId { get; set; }

        public int? KnowledgeItemIndex { get; set; }

        internal int OriginalKnowledgeItemIndex { get; set; }
        internal Project Project { get; set; }

        Guid IParentSubitemWithIndex.SubitemId
        {
            get
            {
                return KnowledgeItemId;
            }
            set
            {
                KnowledgeItemId = value;
            }
        }

        Guid IParentSubitemWithIndex.ParentId
        {
            get
            {
                return CategoryId;
            }
            set
            {
                CategoryId = value;
            }
        }

        int IParentSubitemWithIndex.Index
        {
            get
            {
                // A missing index reads as 0 through the interface.
                return KnowledgeItemIndex.GetValueOrDefault();
            }
            set
            {
                KnowledgeItemIndex = value;
            }
        }

        /// <summary>
        /// Irrelevant to other clients and prevents records from updating when re-ordering categories within a category owner (Quotation and Reference). Only server side class, so it is being ignored.
        /// </summary>
        [CitaviDataMember(DesktopCloud = false)]
        private int? DataContractKnowledgeItemIndex
        {
            get { return KnowledgeItemIndex; }
            set { KnowledgeItemIndex = value; }
        }

        /// <summary>
        /// DesktopCloud doesn't use DataContractKnowledgeItemIndex2 for anything. Only used for data transfer via DTO.
        /// </summary>
        /// <value></value>
        [DesktopCloudDataMember(Name = "KnowledgeItemIndex" /* apply datacontract name */)]
        private int? DataContractKnowledgeItemIndex2
        {
            get
            {
                if (Project == null)
                    return KnowledgeItemIndex;

                // Sends the item's current position in the category's list, not the stored index;
                // IndexOf gives -1 when the item is absent.
                var category = Project.AllCategories.FindId(CategoryId);
                var knowledgeItem = Project.AllKnowledgeItems.FindId(KnowledgeItemId);
                return category.KnowledgeItems.IndexOf(knowledgeItem);
            }

            set { KnowledgeItemIndex = value; }
        }

        int ISaveToDbComparable<KnowledgeItemCategory>.CompareTo(KnowledgeItemCategory other, EntityState entityState)
        {
            // Records are grouped by category Guid first, then ordered by index within a category.
            if(CategoryId != other.CategoryId)
            {
                return CategoryId.CompareTo(other.CategoryId);
            }

            // A missing index is reported to telemetry and swallowed; the pair is treated as
            // equal.
            if(KnowledgeItemIndex == null || other.KnowledgeItemIndex == null)
            {
                Telemetry.TrackException(new InvalidOperationException("ISaveToDbComparable cannot evaluate sort order since KnowledgeItemIndex.HasValue is false."), SeverityLevel.Error, ExceptionFlow.Eat);

                return 0;
            }

            if (entityState == EntityState.Modified)
            {
                // Same move-direction rule as CategoryCategory, based on
                // OriginalKnowledgeItemIndex.
                int thisMoveDirection = KnowledgeItemIndex.Value <= OriginalKnowledgeItemIndex ? 1 : -1;
                int otherMoveDirection = other.KnowledgeItemIndex.Value <= other.OriginalKnowledgeItemIndex ? 1 : -1;

                if (thisMoveDirection != otherMoveDirection)
                {
                    return 0;
                }

                return KnowledgeItemIndex.Value.CompareTo(other.KnowledgeItemIndex.Value) * thisMoveDirection;
            }

            return KnowledgeItemIndex.Value.CompareTo(other.KnowledgeItemIndex.Value);
        }
    }
    
    /// <summary>
    /// N:M Table Entity
    /// </summary>
    /// <remarks>
    /// This class is only used on the server side.
    /// </remarks>
    class KnowledgeItemGroup : IParentSubitem
    {
        public Guid GroupId { get; set; }
        public Guid KnowledgeItemId { get; set; }

        /// <summary>
        /// ParentId maps to KnowledgeItemId and SubitemId to GroupId, the reverse of
        /// ImportGroupReference, where the group is the parent.
        /// </summary>
        Guid IParentSubitem.ParentId
        {
            get
            {
                return KnowledgeItemId;
            }
            set
            {
                KnowledgeItemId = value;
            }
        }

        Guid IParentSubitem.SubitemId
        {
            get
            {
                return GroupId;
            }
            set
            {
                GroupId = value;
            }
        }
    }
}
