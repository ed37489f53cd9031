/*
 * Declares the numeric identities of the project model: per-entity PropertyId enums for
 * properties, internal TableFieldId enums for table columns, and the descriptor interfaces that
 * link the two. The property enums repeat a shared base block (Id 0, CreatedBy 1, CreatedOn 3,
 * EntityLinks 4, FullName 5, IsBound 6, ModifiedBy 7, ModifiedOn 9, Project 10) and place
 * entity-specific members from 100. The entity table enums number ID to ModifiedOn as 0 to 4 and
 * also start their own columns at 100. Because the two numberings differ, a property value cannot
 * be cast to a column value; for example, CreatedOn is 3 as a property but 2 as a column.
 */
using System.ComponentModel;

namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// Annotation properties: the base block plus Location at 100, followed by OriginalColor, Quads
    /// and Visible as 101 to 103.
    /// </summary>
    public enum AnnotationPropertyId
    {
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10,
        Location = 100,
        OriginalColor,
        Quads,
        Visible
    }

    /// <summary>
    /// Column ids for annotations. The column is LocationID while the property enum has Location,
    /// and ReservedData has no property counterpart.
    /// </summary>
    internal enum AnnotationTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        LocationID = 100,
        OriginalColor,
        Quads,
        Visible,
        ReservedData
    }

    /// <summary>
    /// Junction-table columns carry no audit fields and number from 0: ParentCategoryID 0,
    /// SubcategoryID 1, Index 2.
    /// </summary>
    internal enum CategoryCategoryTableFieldId
    {
        ParentCategoryID,
        SubcategoryID,
        Index
    }

    /// <summary>
    /// After CanDemote = 100 the members count up implicitly to ParentCategoryId = 117, so
    /// inserting a member mid-list shifts the numbers of all later members.
    /// </summary>
    public enum CategoryPropertyId
    {
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10,
        CanDemote = 100,
        CanMoveDown,
        CanMoveUp,
        CanPromote,
        Categories,
        Classification,
        HasChildren,
        Index,
        IsRootLevelCategory,
        KnowledgeItems,
        Level,
        Name,
        Parent,
        ParentCategory,
        References,
        RootCategory,
        StaticIds,
        ParentCategoryId
    }

    internal enum CategoryTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        Name = 100,
        ReservedData,
        StaticIDs
    }

    /// <summary>
    /// Entity kinds numbered implicitly from 0 (Category) to 14 (EntityLink); reordering them
    /// changes each later number.
    /// </summary>
    internal enum CitaviEntityId
    {
        Category,
        Keyword,
        Group,
        Library,
        Periodical,
        Person,
        Publisher,
        SeriesTitle,
        Reference,
        KnowledgeItem,
        ImportGroup,
        Location,
        Annotation,
        TaskItem,
        EntityLink
    }

    /// <summary>
    /// The shared base block on its own, keeping the gaps at 2 and 8. Each entity property enum in
    /// this file repeats these nine values.
    /// </summary>
    public enum CitaviEntityPropertyId
    {
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10
    }

    /// <summary>
    /// Base columns with no gaps, 0 to 4. The entity table enums in this file start with the same
    /// five names and values.
    /// </summary>
    internal enum CitaviEntityTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn
    }

    // Source
    // Target
    // Indication
    // RelationType
    // Notes
    public enum EntityLinkPropertyId
    {
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10,
        Source = 100,
        SourceData,
        Indication,
        Notes,
        Target,
        TargetData,
        RelationType
    }

    /// <summary>
    /// Each link end is stored as three columns, data, type and id (e.g. SourceData, SourceType,
    /// SourceID), while the property enum exposes only Source and SourceData.
    /// </summary>
    internal enum EntityLinkTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        Indication = 100,
        Notes,
        RelationType,
        ReservedData,
        SourceData,
        SourceType,
        SourceID,
        TargetData,
        TargetType,
        TargetID
    }

    /// <summary>
    /// Implicit values from 0 (Text) to 14 (SeriesTitle).
    /// </summary>
    public enum FieldElementType
    {
        Text,
        CitationKey,
        DateTime,
        ElectronicAddress,
        FirstFootnoteCitationNumber,
        IdentifyingLetter,
        IndexInBibliography,
        Location,
        Number,
        PageRange,
        Periodical,
        Person,
        PlaceOfPublication,
        QuotationPageRange,
        SeriesTitle
    }

    // DisplayType
    // Key
    // KnowledgeItems
    // Name
    // Notes
    // References
    public enum GroupPropertyId
    {
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10,
        /// <summary>
        /// Key = 20 sits between the base block and the 100 range and appears only in some property
        /// enums.
        /// </summary>
        Key = 20,
        /// <summary>
        /// DisplayType is fixed at 104 and declared before KnowledgeItems = 100, whose implicit run
        /// (Name 101, Notes 102, References 103) stops just short of it. A member appended after
        /// References would also get 104 and duplicate DisplayType.
        /// </summary>
        DisplayType = 104,
        KnowledgeItems = 100,
        Name,
        Notes,
        References
    }

    internal enum GroupTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        /// <summary>
        /// Same pattern with 105: Name 100 to UniqueFullName 104 end just below DisplayType, so a
        /// column appended at the end would collide with it.
        /// </summary>
        DisplayType = 105,
        Name = 100,
        Notes,
        ReservedData,
        SortFullName,
        UniqueFullName
    }

    /// <summary>
    /// Property metadata contract. PropertyEnum is typed as System.Enum so one interface can carry
    /// any entity's property id.
    /// </summary>
    public interface ICitaviPropertyDescriptor
    {
        /// <summary>
        /// Gets the Enum mapping to an actual property of the <see cref="ComponentType"/>
        /// </summary>
        System.Enum PropertyEnum { get; }
        bool CanSetValue { get; }
        /// <summary>
        /// Compare takes two objects with the same signature as IComparer.Compare, so each
        /// descriptor defines its own ordering of values.
        /// </summary>
        int Compare(object x, object y);
        System.Type ComponentType { get; }
        System.Type DataType { get; }
        string GetNameLocalized(bool shortVersion);
        string GetNameLocalized(object item, bool shortVersion);
        bool IsPartOfKey { get; }
        int GuiPosition { get; }
        object GetValue(object item);
        System.Threading.Tasks.Task<string> GetValueAsStringAsync(object item);
        void SetValue(object item, object value);
        string ToString();
    }

    /// <summary>
    /// Internal extension that pairs a property with its column descriptor;
    /// ITableFieldDescriptor&lt;T&gt; points back the other way through
    /// CorrespondingPropertyDescriptor.
    /// </summary>
    internal interface ICitaviPropertyDescriptorInternal : ICitaviPropertyDescriptor
    {
        bool SetModifiedOnReset { get; }
        ITableFieldDescriptor CorrespondingTableFieldDescriptor { get; }
    }

    internal interface ITableFieldDescriptor
    {
        System.Type DataType { get; }
        System.Enum FieldName { get; }
        int SqlDbLength { get; }
        System.Data.SqlDbType SqlDbType { get; }
        bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings);
        bool IsTypeDateTimeNullable { get; }
        bool IsVirtual { get; }
        XmlExportType XmlExportType { get; }
        object DefaultValue { get; }
        string GetSql();
    }

    /// <summary>
    /// Typed column descriptor: GetValueForDb and SetValueFromDb move values between an entity of
    /// type T and its stored form, while the non-generic base supplies the SQL type, length and
    /// default.
    /// </summary>
    internal interface ITableFieldDescriptor<T> : ITableFieldDescriptor
    {
        ICitaviPropertyDescriptor CorrespondingPropertyDescriptor { get; }
        object GetValueForDb(T item);
        void SetValueFromDb(T item, object value);
    }

    // ImportGroupType
    // Notes
    // References
    // Source
    public enum ImportGroupPropertyId
    {
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10,
        ImportGroupType = 100,
        Notes,
        References,
        Source
    }

    /// <summary>
    /// Link table between import groups and references, with two id columns numbered 0 and 1.
    /// </summary>
    internal enum ImportGroupReferenceTableFieldId
    {
        ImportGroupID,
        ReferenceID
    }

    internal enum ImportGroupTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        ImportGroupType = 100,
        Notes,
        ReservedData,
        Source
    }

    // Key
    // KnowledgeItems
    // Name
    // Notes
    // References
    public enum KeywordPropertyId
    {
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10,
        Key = 20,
        KnowledgeItems = 100,
        Name,
        Notes,
        /// <summary>
        /// Protected is 103 here but 102 in KeywordTableFieldId, again with different numbers.
        /// </summary>
        Protected,
        References,
        UniqueKnowledgeItemCount,
        ShowUniqueKnowledgeItemCount
    }

    internal enum KeywordTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        Name = 100,
        Notes,
        Protected,
        ReservedData,
        SortFullName,
        UniqueFullName
    }

    /// <summary>
    /// Link columns plus a KnowledgeItemIndex column at 2; the group link table below has only the
    /// two id columns.
    /// </summary>
    internal enum KnowledgeItemCategoryTableFieldId
    {
        KnowledgeItemID,
        CategoryID,
        KnowledgeItemIndex
    }

    internal enum KnowledgeItemGroupTableFieldId
    {
        KnowledgeItemID,
        GroupID
    }

    internal enum KnowledgeItemKeywordTableFieldId
    {
        KnowledgeItemID,
        KeywordID,
        KnowledgeItemIndex
    }

    public enum KnowledgeItemPropertyId
    {
        /// <summary>
        /// No property (a change that names none is skipped).
        /// </summary>
        Undefined = -1,
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10,
        /// <summary>
        /// Annotation follows Project implicitly and takes 11, the only member outside the base
        /// block that is below 100, apart from Undefined.
        /// </summary>
        Annotation,
        Address = 100,
        Categories,
        CoreStatement,
        CoreStatementUpdateType,
        ImageDescription,
        Groups,
        Keywords,
        KnowledgeItemType,
        MirrorsReferencePropertyId,
        PageRange,
        QuotationIndex,
        QuotationType,
        Reference,
        Relevance,
        StaticIds,
        Text,
        TextHtml,
        TextComplexity,
        TextRtf,
        TextSourceTextFormat,
        IsQuotation,
        /// <summary>
        /// TextSource is an alias of TextRtf (both 118). Enum.ToString on 118 may return either
        /// name, and a switch cannot list both as separate cases.
        /// </summary>
        TextSource = TextRtf
    }

    internal enum KnowledgeItemTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        Address = 100,
        AnnotationId,
        CoreStatement,
        CoreStatementUpdateType,
        ImageDescription,
        KnowledgeItemType,
        PageRange,
        PageRangeNumber,
        PageRangeNumeralSystem,
        QuotationIndex,
        QuotationType,
        ReferenceID,
        Relevance,
        ReservedData,
        StaticIDs,
        SortFullName,
        TextSourceTextFormat,
        Text,
        TextFormatted,
        TextHtml,
        /// <summary>
        /// TextComplexity is fixed at 121 while TextHtml ends the implicit run at 119, leaving 120
        /// unused; in the property enum, TextComplexity is 117.
        /// </summary>
        TextComplexity = 121
    }

    // Abbreviation
    // Locations
    // Name
    // Notes
    // Priority
    public enum LibraryPropertyId
    {
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10,
        Key = 20,
        Abbreviation = 100,
        Locations,
        Name,
        Notes,
        Priority
    }

    internal enum LibraryTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        Abbreviation = 100,
        Name,
        Notes,
        Priority,
        ReservedData,
        SortFullName,
        UniqueFullName
    }

    // Address
    // Annotations
    // CallNumber
    // Index
    // IsDummy
    // Library
    // LocationType
    // MirrorsReferenceOnlineAddress
    // Notes
    // PreviewBehaviour
    // Reference
    public enum LocationPropertyId
    {
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10,
        Address = 100,
        Annotations,
        CallNumber,
        Index,
        IsDummy,
        Library,
        /// <summary>
        /// LocationType jumps to 108, leaving 106 and 107 unused; the members after it run
        /// implicitly from MirrorsReferenceOnlineAddress 109 to Locations 115.
        /// </summary>
        LocationType = 108,
        MirrorsReferenceOnlineAddress,
        Notes,
        PreviewBehaviour,
        Reference,
        FullText,
        /// <summary>
        /// Trigger of a bulk change of several values of the location's reference (e.g. a
        /// multi-user merge); inserting locations under it is not tracked as a touch.
        /// </summary>
        Values,
        /// <summary>
        /// Trigger of a change of the reference's whole location list (e.g. copying or merging
        /// references); inserting locations under it is not tracked as a touch.
        /// </summary>
        Locations
    }

    internal enum LocationTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        Address = 100,
        CallNumber,
        LibraryID,
        LocationType,
        /// <summary>
        /// The column is named MirrorsReferencePropertyId while the property is
        /// MirrorsReferenceOnlineAddress.
        /// </summary>
        MirrorsReferencePropertyId,
        Notes,
        PreviewBehaviour,
        ReferenceID,
        ReservedData
    }

    // Issn
    // Name
    // Notes
    // Protected
    // References
    // StandardAbbreviation
    // StandardAbbreviationAuto
    // UserAbbreviation1
    // UserAbbreviation1Auto
    // UserAbbreviation2
    // UserAbbreviation2Auto
    // Eissn
    // Pagination
    public enum PeriodicalPropertyId
    {
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10,
        Key = 20,
        /// <summary>
        /// Issn 100 to Pagination 112 follow property order. The table enum orders the same data
        /// differently, so Pagination is column 103, and it spells ISSN and eISSN with different
        /// casing.
        /// </summary>
        Issn = 100,
        Name,
        Notes,
        Protected,
        References,
        StandardAbbreviation,
        /// <summary>
        /// The Auto members have no column in PeriodicalTableFieldId.
        /// </summary>
        StandardAbbreviationAuto,
        UserAbbreviation1,
        UserAbbreviation1Auto,
        UserAbbreviation2,
        UserAbbreviation2Auto,
        Eissn,
        Pagination
    }

    internal enum PeriodicalTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        ISSN = 100,
        Name,
        Notes,
        Pagination,
        Protected,
        ReservedData,
        SortFullName,
        StandardAbbreviation,
        UniqueFullName,
        UserAbbreviation1,
        UserAbbreviation2,
        eISSN
    }

    // Abbreviation
    // FirstName
    // IsOrganization
    // LastName
    // LastNameForSorting
    // MiddleName
    // Notes
    // Prefix
    // Protected
    // References
    // SeriesTitles
    // Sex
    // Suffix
    // Title
    public enum PersonPropertyId
    {
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10,
        Key = 20,
        /// <summary>
        /// Abbreviation 100 through Title 113 are implicit, so inserting a member shifts all later
        /// values.
        /// </summary>
        Abbreviation = 100,
        FirstName,
        IsOrganization,
        LastName,
        LastNameForSorting,
        MiddleName,
        Notes,
        Prefix,
        Protected,
        References,
        SeriesTitles,
        Sex,
        Suffix,
        Title
    }
}
