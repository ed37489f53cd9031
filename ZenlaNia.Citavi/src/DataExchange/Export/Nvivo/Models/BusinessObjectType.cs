/*
 * Numbers the kinds of objects in an NVivo project, from folders and sources to queries, models
 * and matrices. Values are implicit and follow declaration order except where one is set, so each
 * member's integer depends on its position.
 */
namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public enum BusinessObjectType
    {
        /// <summary>
        /// Folder is 0, so a default or uninitialised value reads as Folder, not None.
        /// </summary>
        Folder,
        Set,
        Document,
        Memo,
        External,
        Shortcut,
        FoundShortcut,
        Project,
        ProjectUserProfile,
        TextStyle,
        ModelStyle,
        SeeAlsoLink,
        Annotation,
        NodeReference,
        MatrixCell,
        Unused,
        HierarchicalNode,
        Matrix,
        Relationship,
        RelationshipType,
        Attribute,
        AttributeValue,
        TextQuery,
        CodingQuery,
        MatrixCodingQuery,
        CompoundQuery,
        StaticModel,
        DynamicModel,
        LinkReference,
        WordFrequencyQuery,
        /// <summary>
        /// None sits at 30, not 0, so a check against None does not catch a zero value.
        /// </summary>
        None,
        Audio,
        Video,
        Picture,
        Pdf,
        TranscriptProperty,
        TranscriptRow,
        LogRow,
        PdfPage,
        CodingComparisonQuery,
        ProjectUserGroupMember,
        ServerUserGroupMember,
        ProjectUserGroup,
        ServerUserGroup,
        ItemAuthorisation,
        ServerUserProfile,
        StandaloneUserProfile,
        LoggedEvent,
        Dataset,
        DatasetCell,
        SearchFolder,
        SourceCategory,
        CaseCategory,
        GroupQuery,
        Output,
        Extract,
        Report,
        FrameworkMatrix,
        Summary,
        FrameworkMatrixStyle,
        /// <summary>
        /// Case is pinned to 62, so 60 and 61 have no member after FrameworkMatrixStyle at 59, and
        /// the members below continue from 63 up to CrosstabMatrix at 68.
        /// </summary>
        Case = 62,
        ProjectModel,
        ConceptModel,
        MindMapModel,
        SentimentNode,
        CrosstabQuery,
        CrosstabMatrix
    }
}
