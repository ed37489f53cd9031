namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQLite
{
    using ZenlaNia.Citavi;
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CreateSQLiteProject : CreateSQLiteProjectBase
    {
        public virtual string TransformText()
        {
            this.Write("\r\n-- Tables\r\n\r\nCREATE TABLE Annotation (\r\n    ID GUID CONSTRAINT PK_Annotation PRIMARY " +
                    "KEY, \r\n    CreatedBy TEXT, \r\n    CreatedByUserId TEXT, \r\n    CreatedOn DATETIME, \r\n " +
                    "   ModifiedBy TEXT, \r\n    ModifiedByUserId TEXT, \r\n    ModifiedOn DATETIME, \r\n   " +
                    " LocationID GUID NOT NULL, \r\n    OriginalColor TEXT, \r\n    Quads TEXT, \r\n    Visib" +
                    "le BOOL NOT NULL CONSTRAINT DF_Annotation_Visible DEFAULT true, \r\n    ReservedData T" +
                    "EXT);\r\n\r\nCREATE TABLE Category (\r\n    ID GUID CONSTRAINT PK_Category PRIMARY KEY, " +
                    "\r\n    CreatedBy TEXT, \r\n    CreatedByUserId TEXT, \r\n    CreatedOn DATETIME, \r\n    " +
                    "ModifiedBy TEXT, \r\n    ModifiedByUserId TEXT, \r\n    ModifiedOn DATETIME, \r\n    [Na" +
                    "me] TEXT, \r\n    ReservedData TEXT,\r\n\tStaticIDs TEXT NOT NULL);\r\n\r\nCREATE TABLE C" +
                    "ategoryCategory (\r\n    ParentCategoryID GUID, \r\n    SubcategoryID GUID PRIMARY KEY" +
                    " ON CONFLICT REPLACE, \r\n    [Index] INT DEFAULT 0);\r\n\r\nCREATE TABLE Changeset (\r\n" +
                    "\tNumber LONG NOT NULL, \r\n\tEntityName TEXT NOT NULL, \r\n\tID GUID NOT NULL, \r\n\tChang" +
                    "eType INT NOT NULL, \r\n\tUpdatedFields TEXT, \r\n\tPRIMARY KEY (Number, EntityName, ID)" +
                    ");\r\n \r\nCREATE TABLE DBVersion (\r\n    DummyPK INT, \r\n    Version TEXT, \r\n    Servic" +
                    "eRelease INT, \r\n    WriteTest INT, \r\n    PRIMARY KEY (DummyPK) ON CONFLICT REPLACE);" +
                    "\r\n\r\nINSERT INTO DBVersion (\r\n    DummyPK, Version, ServiceRelease) \r\n    VALUES \r\n " +
                    "   (0, \'");
            this.Write(CitaviEngine.DBVersion.ToString());
            this.Write("\', ");
            this.Write(CitaviEngine.SQLiteServiceRelease.ToString());
            this.Write(");\r\n\r\nCREATE TABLE EntityLink (\r\n    ID GUID CONSTRAINT PK_EntityLink PRIMARY K" +
                    "EY, \r\n    CreatedBy TEXT, \r\n    CreatedByUserId TEXT, \r\n    CreatedOn DATETIME, \r\n  " +
                    "  ModifiedBy TEXT, \r\n    ModifiedByUserId TEXT, \r\n    ModifiedOn DATETIME, \r\n    Ind" +
                    "ication TEXT, \r\n    Notes TEXT, \r\n    SourceType TEXT, \r\n    SourceID GUID, \r\n    S" +
                    "ourceData TEXT, \r\n    TargetType TEXT, \r\n    TargetID GUID, \r\n    TargetData TEXT, " +
                    "\r\n    RelationType INT, \r\n    ReservedData TEXT);\r\n\r\nCREATE TABLE [Group] (\r\n  " +
                    "  ID GUID CONSTRAINT PK_Group PRIMARY KEY, \r\n    CreatedBy TEXT, \r\n    CreatedByUser" +
                    "Id TEXT, \r\n    CreatedOn DATETIME, \r\n    ModifiedBy TEXT, \r\n    ModifiedByUserId TE" +
                    "XT, \r\n    ModifiedOn DATETIME, \r\n    DisplayType INT NOT NULL CONSTRAINT DF_Group_Di" +
                    "splayType DEFAULT 0, \r\n    [Name] TEXT, \r\n    Notes TEXT, \r\n    ReservedData TEXT," +
                    "\r\n\tSortFullName TEXT,\r\n\tUniqueFullName TEXT NOT NULL);\r\n\r\nCREATE TABLE [ImportGr" +
                    "oup] (\r\n    ID GUID CONSTRAINT PK_Group PRIMARY KEY, \r\n    CreatedBy TEXT, \r\n    Crea" +
                    "tedByUserId TEXT, \r\n    CreatedOn DATETIME, \r\n    ModifiedBy TEXT, \r\n    ModifiedB" +
                    "yUserId TEXT, \r\n    ModifiedOn DATETIME, \r\n    [ImportGroupType] INT, \r\n    Notes T" +
                    "EXT, \r\n    Source TEXT, \r\n    ReservedData TEXT );\r\n\r\nCREATE TABLE ImportGroupRefe" +
                    "rence (\r\n    ImportGroupID GUID, \r\n    ReferenceID GUID, \r\n    PRIMARY KEY (ImportGro" +
                    "upID, \r\n    ReferenceID));\r\n\r\nCREATE TABLE Keyword (\r\n    ID GUID CONSTRAINT PK_K" +
                    "eyword PRIMARY KEY, \r\n    CreatedBy TEXT, \r\n    CreatedByUserId TEXT, \r\n    CreatedO" +
                    "n DATETIME, \r\n    ModifiedBy TEXT, \r\n    ModifiedByUserId TEXT, \r\n    ModifiedOn DA" +
                    "TETIME, \r\n    [Name] TEXT, \r\n    Notes TEXT, \r\n    [Protected] BOOL NOT NULL CONSTRA" +
                    "INT DF_Keyword_Protected DEFAULT false, \r\n    ReservedData TEXT,\r\n\tSortFullName TE" +
                    "XT,\r\n\tUniqueFullName TEXT NOT NULL);\r\n\r\nCREATE TABLE KnowledgeItem (\r\n    ID GUID " +
                    "CONSTRAINT PK_KnowledgeItem PRIMARY KEY, \r\n    CreatedBy TEXT, \r\n    CreatedByUserId" +
                    " TEXT, \r\n    CreatedOn DATETIME, \r\n    ModifiedBy TEXT, \r\n    ModifiedByUserId TEXT," +
                    " \r\n    ModifiedOn DATETIME, \r\n    Address TEXT, \r\n    CoreStatement TEXT, \r\n    Co" +
                    "reStatementUpdateType INT NOT NULL CONSTRAINT DF_Keyword_CoreStatementUpdateType DEFA" +
                    "ULT 0, \r\n    ImageDescription TEXT, \r\n    KnowledgeItemType INT NOT NULL CONSTRAINT" +
                    " DF_KnowledgeItem_KnowledgeItemType DEFAULT 0, \r\n    PageRange TEXT, \r\n    Quotati" +
                    "onIndex INT, \r\n    QuotationType INT NOT NULL CONSTRAINT DF_KnowledgeItem_QuotationT" +
                    "ype DEFAULT 0, \r\n    ReferenceID GUID, \r\n    Relevance INT NOT NULL CONSTRAINT DF_Kno" +
                    "wledgeItem_Relevance DEFAULT 0, \r\n    [Text] TEXT, \r\n    TextFormatted TEXT, \r\n   " +
                    " TextComplexity TINYINT CONSTRAINT DF_KnowledgeItem_TextComplexity DEFAULT 0, \r\n    T" +
                    "extSourceTextFormat INT CONSTRAINT DF_KnowledgeItem_TextSourceTextFormat DEFAULT 0, \r" +
                    "\n    ReservedData TEXT,\r\n\tSortFullName TEXT,\r\n\tStaticIDs TEXT NOT NULL);\r\n\r\nCREA" +
                    "TE TABLE KnowledgeItemCategory (\r\n    KnowledgeItemID GUID, \r\n    CategoryID GUI" +
                    "D, \r\n    KnowledgeItemIndex INT, \r\n    PRIMARY KEY (KnowledgeItemID, \r\n    Categor" +
                    "yID));\r\n\r\nCREATE TABLE KnowledgeItemGroup (\r\n    KnowledgeItemID GUID, \r\n    GroupI" +
                    "D GUID, \r\n    PRIMARY KEY (KnowledgeItemID, \r\n    GroupID));\r\n\r\nCREATE TABLE Knowled" +
                    "geItemKeyword (\r\n    KnowledgeItemID GUID, \r\n    KeywordID GUID, \r\n    KnowledgeItemI" +
                    "ndex INT, \r\n    PRIMARY KEY (KnowledgeItemID, \r\n    KeywordID));\r\n\r\nCREATE TABLE Lib" +
                    "rary (\r\n    ID GUID CONSTRAINT PK_Library PRIMARY KEY, \r\n    CreatedBy TEXT, \r\n    C" +
                    "reatedByUserId TEXT, \r\n    CreatedOn DATETIME, \r\n    ModifiedBy TEXT, \r\n    Modifie" +
                    "dByUserId TEXT, \r\n    ModifiedOn DATETIME, \r\n    Abbreviation TEXT, \r\n    [Name] TE" +
                    "XT, \r\n    Notes TEXT, \r\n    Priority INT, \r\n    ReservedData TEXT,\r\n\tSortFullName T" +
                    "EXT,\r\n\tUniqueFullName TEXT NOT NULL);\r\n\r\nCREATE TABLE Location (\r\n    ID GUID CONSTR" +
                    "AINT PK_Location PRIMARY KEY, \r\n    CreatedBy TEXT, \r\n    CreatedByUserId TEXT, \r\n  " +
                    "  CreatedOn DATETIME, \r\n    ModifiedBy TEXT, \r\n    ModifiedByUserId TEXT, \r\n    Mod" +
                    "ifiedOn DATETIME, \r\n    Address TEXT, \r\n    CallNumber TEXT, \r\n    LibraryID GUID, \r" +
                    "\n    LocationType INT NOT NULL CONSTRAINT DF_Location_LocationType DEFAULT 0, \r\n    M" +
                    "irrorsReferencePropertyId TEXT, \r\n    Notes TEXT, \r\n    PreviewBehaviour INT, \r\n   " +
                    " ReferenceID GUID, \r\n\tNameUpdateType INT NOT NULL CONSTRAINT DF_Location_NameUpdateT" +
                    "ype DEFAULT 0,\r\n    ReservedData TEXT);\r\n\r\nCREATE TABLE Periodical (\r\n    ID GUID " +
                    "CONSTRAINT PK_Periodical PRIMARY KEY, \r\n    CreatedBy TEXT, \r\n    CreatedByUserId TE" +
                    "XT, \r\n    CreatedOn DATETIME, \r\n    ModifiedBy TEXT, \r\n    ModifiedByUserId TEXT, " +
                    "\r\n    ModifiedOn DATETIME, \r\n    ISSN TEXT, \r\n    [Name] TEXT, \r\n    Notes TEXT, " +
                    "\r\n    [Protected] BOOL NOT NULL CONSTRAINT DF_Periodical_Protected DEFAULT false, \r" +
                    "\n    StandardAbbreviation TEXT, \r\n    UserAbbreviation1 TEXT, \r\n    UserAbbreviation" +
                    "2 TEXT, \r\n\teISSN TEXT,\r\n\tPagination INT NOT NULL CONSTRAINT DF_Periodical_Paginati" +
                    "on DEFAULT 0,\r\n    ReservedData TEXT,\r\n\tSortFullName TEXT,\r\n\tUniqueFullName TEXT " +
                    "NOT NULL);\r\n\r\nCREATE TABLE Person (\r\n    ID GUID CONSTRAINT PK_Person PRIMARY KEY," +
                    " \r\n    CreatedBy TEXT, \r\n    CreatedByUserId TEXT, \r\n    CreatedOn DATETIME, \r\n    M" +
                    "odifiedBy TEXT, \r\n    ModifiedByUserId TEXT, \r\n    ModifiedOn DATETIME, \r\n    Abbrev" +
                    "iation TEXT, \r\n    FirstName TEXT, \r\n    LastName TEXT, \r\n    LastNameForSorting TEX" +
                    "T, \r\n    MiddleName TEXT, \r\n    Notes TEXT, \r\n    Prefix TEXT, \r\n    [Protected] BO" +
                    "OL NOT NULL CONSTRAINT DF_Person_Protected DEFAULT false, \r\n    Sex INT NOT NULL CONST" +
                    "RAINT DF_Person_Sex DEFAULT 0, \r\n    Suffix TEXT, \r\n    Title TEXT, \r\n    ReservedDa" +
                    "ta TEXT,\r\n\tSortFullName TEXT,\r\n\tUniqueFullName TEXT NOT NULL);\r\n\r\nCREATE TABLE Pr" +
                    "ojectSettings (\r\n    Key TEXT PRIMARY KEY, \r\n    Value TEXT);\r\n\r\nCREATE TABLE Proje" +
                    "ctUserSettings (\r\n    Key TEXT PRIMARY KEY, \r\n    Value TEXT);\r\n\r\nCREATE TABLE Publ" +
                    "isher (\r\n    ID GUID CONSTRAINT PK_Publisher PRIMARY KEY, \r\n    CreatedBy TEXT, \r\n   " +
                    " CreatedByUserId TEXT, \r\n    CreatedOn DATETIME, \r\n    ModifiedBy TEXT, \r\n    Modifi" +
                    "edByUserId TEXT, \r\n    ModifiedOn DATETIME, \r\n    [Name] TEXT, \r\n    Notes TEXT, \r\n  " +
                    "  [Protected] BOOL NOT NULL CONSTRAINT DF_Publisher_Protected DEFAULT false, \r\n    Reser" +
                    "vedData TEXT,\r\n\tSortFullName TEXT,\r\n\tUniqueFullName TEXT NOT NULL);\r\n\r\nCREATE TABLE" +
                    " Reference (\r\n    ID GUID CONSTRAINT PK_Reference PRIMARY KEY, \r\n    CreatedBy TEXT, " +
                    "\r\n    CreatedByUserId TEXT, \r\n    CreatedOn DATETIME, \r\n    ModifiedBy TEXT, \r\n    M" +
                    "odifiedByUserId TEXT, \r\n    ModifiedOn DATETIME, \r\n    Abstract TEXT, \r\n    Abstrac" +
                    "tFormatted TEXT, \r\n    AbstractComplexity TINYINT NOT NULL CONSTRAINT DF_Reference_Ab" +
                    "stractComplexity DEFAULT 0, \r\n    AbstractSourceTextFormat INT NOT NULL CONSTRAINT DF" +
                    "_Reference_AbstractSourceTextFormat DEFAULT 0, \r\n    AccessDate TEXT, \r\n    Additio" +
                    "ns TEXT, \r\n    BibTeXKey TEXT, \r\n    CitationKey TEXT, \r\n    CitationKeyUpdateType I" +
                    "NT NOT NULL CONSTRAINT DF_Reference_CitationKeyUpdateType DEFAULT 0, \r\n    CoverPath " +
                    "TEXT, \r\n    CustomField1 TEXT, \r\n    CustomField2 TEXT, \r\n    CustomField3 TEXT, \r\n " +
                    "   CustomField4 TEXT, \r\n    CustomField5 TEXT, \r\n    CustomField6 TEXT, \r\n    Custom" +
                    "Field7 TEXT, \r\n    CustomField8 TEXT, \r\n    CustomField9 TEXT, \r\n    [Date] TEXT, \r\n " +
                    "   Date2 TEXT, \r\n    DateForSorting DATETIME,\r\n    DOI TEXT, \r\n    Edition TEXT, \r\n " +
                    "   Evaluation TEXT, \r\n    EvaluationFormatted TEXT, \r\n    EvaluationComplexity TINYI" +
                    "NT NOT NULL CONSTRAINT DF_Reference_EvaluationComplexity DEFAULT 0, \r\n    Evaluation" +
                    "SourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_EvaluationSourceTextFormat DEFAU" +
                    "LT 0, \r\n    HasLabel1 BOOL NOT NULL CONSTRAINT DF_Reference_HasLabel1 DEFAULT false, \r" +
                    "\n    HasLabel2 BOOL NOT NULL CONSTRAINT DF_Reference_HasLabel2 DEFAULT false, \r\n    ISB" +
                    "N TEXT, \r\n    [Language] TEXT, \r\n    [LanguageCode] TEXT, \r\n    Notes TEXT, \r\n    [Num" +
                    "ber] TEXT, \r\n    NumberOfVolumes TEXT, \r\n    OnlineAddress TEXT, \r\n    OriginalChecke" +
                    "dBy TEXT, \r\n    OriginalPublication TEXT, \r\n    PageCount TEXT, \r\n    PageRange TEXT" +
                    ", \r\n    ParallelTitle  TEXT, \r\n    PeriodicalID GUID, \r\n    PlaceOfPublication TEXT" +
                    ", \r\n    Price TEXT, \r\n    PubMedID TEXT, \r\n    Rating INT NOT NULL CONSTRAINT DF_Ref" +
                    "erence_Rating DEFAULT 0 CONSTRAINT CK_Reference_Rating CHECK (Rating >= 0 AND Rating " +
                    "<=5), \r\n    ReferenceType TEXT, \r\n    SeriesTitleID GUID, \r\n    ShortTitle TEXT, \r\n" +
                    "    ShortTitleUpdateType INT NOT NULL CONSTRAINT DF_Reference_ShortTitleUpdateType DEF" +
                    "AULT 0, \r\n    SourceOfBibliographicInformation TEXT, \r\n    SpecificField1 TEXT, \r\n    " +
                    "SpecificField2 TEXT, \r\n    SpecificField3 TEXT, \r\n    SpecificField4 TEXT, \r\n    Spec" +
                    "ificField5 TEXT, \r\n    SpecificField6 TEXT, \r\n    SpecificField7 TEXT, \r\n    Storage" +
                    "Medium TEXT, \r\n    Subtitle TEXT, \r\n    SubtitleTagged TEXT, \r\n    TableOfContents " +
                    "TEXT, \r\n    TableOfContentsFormatted TEXT, \r\n    TableOfContentsComplexity TINYINT NO" +
                    "T NULL CONSTRAINT DF_Reference_TableOfContentsComplexity DEFAULT 0, \r\n    TableOfConte" +
                    "ntsSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_TableOfContentsSourceTextForm" +
                    "at DEFAULT 0, \r\n    TextLinks TEXT, \r\n    Title TEXT, \r\n    TitleTagged TEXT, \r\n    T" +
                    "itleInOtherLanguages TEXT, \r\n    TitleSupplement TEXT, \r\n    TitleSupplementTagged T" +
                    "EXT, \r\n    TranslatedTitle TEXT, \r\n    UniformTitle TEXT, \r\n    [Volume] TEXT, \r\n    [" +
                    "Year] TEXT, \r\n\tPMCID TEXT,\r\n\tArXivID TEXT,\r\n\tAffiliation TEXT,\r\n    ReservedData TE" +
                    "XT,\r\n\tStaticIDs TEXT NOT NULL);\r\n\r\nCREATE TABLE ReferenceAuthor (\r\n    ReferenceID " +
                    "GUID, \r\n    PersonID GUID, \r\n    [Index] INT, \r\n    PRIMARY KEY (ReferenceID, \r\n    P" +
                    "ersonID, \r\n    [Index]));\r\n\r\nCREATE TABLE ReferenceTranslator (\r\n    ReferenceID GUI" +
                    "D, \r\n    PersonID GUID, \r\n    [Index] INT, \r\n    PRIMARY KEY (ReferenceID, \r\n    Perso" +
                    "nID, \r\n    [Index]));\r\n\r\nCREATE TABLE ReferenceCategory (\r\n    ReferenceID GUID, \r\n   " +
                    " CategoryID GUID, \r\n    PRIMARY KEY (ReferenceID, \r\n    CategoryID));\r\n\r\nCREATE TABLE" +
                    " ReferenceCollaborator (\r\n    ReferenceID GUID, \r\n    PersonID GUID, \r\n    [Index] I" +
                    "NT, \r\n    PRIMARY KEY (ReferenceID, \r\n    PersonID, \r\n    [Index]));\r\n\r\nCREATE TABLE " +
                    "ReferenceGroup (\r\n    ReferenceID GUID, \r\n    GroupID GUID, \r\n    PRIMARY KEY (Refere" +
                    "nceID, \r\n    GroupID));\r\n\r\nCREATE TABLE ReferenceEditor (\r\n    ReferenceID GUID, \r\n " +
                    "   PersonID GUID, \r\n    [Index] INT, \r\n    PRIMARY KEY (ReferenceID, \r\n    PersonID," +
                    " \r\n    [Index]));\r\n\r\nCREATE TABLE ReferenceKeyword (\r\n    ReferenceID GUID, \r\n    " +
                    "KeywordID GUID, \r\n    PRIMARY KEY (ReferenceID, \r\n    KeywordID));\r\n\r\nCREATE TABLE R" +
                    "eferenceOrganization (\r\n    ReferenceID GUID, \r\n    PersonID GUID, \r\n    [Index] INT," +
                    " \r\n    PRIMARY KEY (ReferenceID, \r\n    PersonID, \r\n    [Index]));\r\n\r\nCREATE TABLE Re" +
                    "ferenceOthersInvolved (\r\n    ReferenceID GUID, \r\n    PersonID GUID, \r\n    [Index] INT" +
                    ", \r\n    PRIMARY KEY (ReferenceID, \r\n    PersonID, \r\n    [Index]));\r\n\r\nCREATE TABLE Re" +
                    "ferencePublisher (\r\n    ReferenceID GUID, \r\n    PublisherID GUID, \r\n    [Index] INT" +
                    ", \r\n    PRIMARY KEY (ReferenceID, \r\n    PublisherID));\r\n\r\nCREATE TABLE ReferenceRefere" +
                    "nce (\r\n    ParentReferenceID GUID, \r\n    ChildReferenceID GUID, \r\n    PRIMARY KEY (Pare" +
                    "ntReferenceID, \r\n    ChildReferenceID));\r\n\r\nCREATE TABLE SeriesTitle (\r\n    ID GUID C" +
                    "ONSTRAINT PK_SeriesTitle PRIMARY KEY, \r\n    CreatedBy TEXT, \r\n    CreatedByUserId TEXT" +
                    ", \r\n    CreatedOn DATETIME, \r\n    ModifiedBy TEXT, \r\n    ModifiedByUserId TEXT, \r\n  " +
                    "  ModifiedOn DATETIME, \r\n    [Name] TEXT, \r\n    Notes TEXT, \r\n    [Protected] BOOL NO" +
                    "T NULL CONSTRAINT DF_SeriesTitle_Protected DEFAULT false, \r\n    StandardAbbreviation T" +
                    "EXT, \r\n    UserAbbreviation1 TEXT, \r\n    UserAbbreviation2 TEXT, \r\n    ReservedData T" +
                    "EXT,\r\n\tSortFullName TEXT,\r\n\tUniqueFullName TEXT NOT NULL);\r\n\r\nCREATE TABLE SeriesT" +
                    "itleEditor (\r\n    SeriesTitleID GUID, \r\n    PersonID GUID, \r\n    [Index] INT, \r\n    P" +
                    "RIMARY KEY (SeriesTitleID, \r\n    PersonID, \r\n    [Index]));\r\n\r\nCREATE TABLE TaskItem" +
                    " (\r\n    ID GUID CONSTRAINT PK_TaskItem PRIMARY KEY, \r\n    CreatedBy TEXT, \r\n    Creat" +
                    "edByUserId TEXT, \r\n    CreatedOn DATETIME, \r\n    ModifiedBy TEXT, \r\n    ModifiedByUs" +
                    "erId TEXT, \r\n    ModifiedOn DATETIME, \r\n    DueDate DATETIME, \r\n    FileLink TEXT, \r" +
                    "\n    Importance INT NOT NULL CONSTRAINT DF_TaskItem_Importance DEFAULT 0, \r\n    Name TE" +
                    "XT, \r\n    Notes TEXT, \r\n    ReferenceID GUID, \r\n    [State] INT NOT NULL CONSTRAINT " +
                    "DF_TaskItem_State DEFAULT 0, \r\n\tAssignedTo TEXT,\r\n\tAssignedOn DATETIME,\r\n    Reser" +
                    "vedData TEXT);\r\n\r\nCREATE TABLE RecycleBin (\r\n    ID GUID CONSTRAINT PK_RecycleBin PR" +
                    "IMARY KEY, \r\n    ParentID GUID,\r\n\tDeletionDate DATETIME NOT NULL,\r\n\tDeletedBy TEXT N" +
                    "OT NULL,\r\n\tDescription TEXT NOT NULL,\r\n\tEntityType INT NOT NULL,\r\n\tJsonCompressed TE" +
                    "XT NOT NULL);\r\n\r\nCREATE TABLE RecycleBinConstraint (\r\n    Version INTEGER CONSTRAIN" +
                    "T PK_RecycleBinConstraint PRIMARY KEY);\r\n\r\n--Indices\r\n\r\nCREATE INDEX [IDX_Category" +
                    "_ParentCategory] ON [CategoryCategory](\r\n    [ParentCategoryID],\r\n    [Index]);\r\n\t\t\t\t" +
                    "\t\t\t\r\nCREATE INDEX [IDX_KnowledgeItem_Reference] ON [KnowledgeItem](\r\n    [ReferenceI" +
                    "D], \r\n    [QuotationIndex]);\r\n\r\n-- ResetKnowledgeItemCategories\r\nCREATE INDEX [IDX_Kn" +
                    "owledgeItemCategory_CategoryKnowledgeItem] ON [KnowledgeItemCategory](\r\n    [CategoryI" +
                    "D],\r\n\t[KnowledgeItemID]);\r\n\t\t\t\t\r\n-- LoadCategoryKnowledgeItems\t\t\t\r\nCREATE INDEX [ID" +
                    "X_KnowledgeItemCategory_CategoryKnowledgeItemIndex] ON [KnowledgeItemCategory](\r\n    [Ca" +
                    "tegoryID],\r\n\t[KnowledgeItemIndex]);\r\n\t\t\t\t\t\t\r\n--LoadKnowledgeItemCategories\t\r\nCREATE " +
                    "INDEX [IDX_KnowledgeItemCategory_KnowledgeItem] ON [KnowledgeItemCategory](\r\n    [Knowled" +
                    "geItemID]);\r\n\r\n-- This index is only needed to query the database for non-used categorie" +
                    "s, see Task 3440\r\nCREATE INDEX [IDX_KnowledgeItemCategory_Category] ON [KnowledgeItemCate" +
                    "gory] (\r\n    [CategoryID]);\r\n\t\t\t\t\t\t\t\r\nCREATE INDEX [IDX_KnowledgeItemKeyword_Knowledg" +
                    "eItemKeyword] ON [KnowledgeItemKeyword](\r\n    [KnowledgeItemID], \r\n\t[KeywordID]);\r\n\r\nCRE" +
                    "ATE INDEX [IDX_KnowledgeItemKeyword_KeywordKnowledgeItemIndex] ON [KnowledgeItemKeyword]" +
                    "(\r\n    [KeywordID], \r\n\t[KnowledgeItemIndex]);\r\n\t\t\t\t\t\t\t\r\n-- This index is only needed " +
                    "to query the database for non-used keywords, see Task 3440\r\nCREATE INDEX [IDX_KnowledgeI" +
                    "temKeyword_Keyword] ON [KnowledgeItemKeyword] (\r\n    [KeywordID]);\r\n\r\nCREATE INDEX [ID" +
                    "X_Location_Reference] ON [Location] (\r\n    [ReferenceID]);\r\n\t\t\t\t\t\t\t\r\n-- This index" +
                    " is only needed to query the database for non-used libraries, see Task 3440\r\nCREATE INDE" +
                    "X [IDX_Location_Library] ON [Location] (\r\n    [LibraryID]);\r\n\r\n-- This index is used " +
                    "for quickly finding the newly assigned sequence numbers of references.\r\nCREATE INDEX [ID" +
                    "X_Reference_ID] ON [Reference] (\r\n    [ID]);\t\t\t\t\t\r\n\t\t\t\t\t\t\t\r\nCREATE INDEX [IDX_Refe" +
                    "rence_Periodical] ON [Reference] (\r\n    [PeriodicalID]);\r\n\t\t\t\t\t\t\t\r\n-- This index is onl" +
                    "y needed to query the database for non-used series titles, see Task 3440\r\nCREATE INDEX" +
                    " [IDX_Reference_SeriesTitle] ON [Reference] (\r\n    [SeriesTitleID]);\r\n\t\t\t\t\t\t\t\r\nCREATE IN" +
                    "DEX [IDX_ReferenceAuthor_ReferenceIndex] ON [ReferenceAuthor] (\r\n    [ReferenceID], \r\n   " +
                    " [Index]);\r\n\r\n-- This index is only needed to query the database for non-used persons, se" +
                    "e Task 3440\r\nCREATE INDEX [IDX_ReferenceAuthor_Person] ON [ReferenceAuthor] (\r\n    [Perso" +
                    "nID]);\r\n\r\nCREATE INDEX [IDX_ReferenceTranslator_ReferenceIndex] ON [ReferenceTranslator] " +
                    "(\r\n    [ReferenceID], \r\n    [Index]);\r\n\r\n-- This index is only needed to query the databa" +
                    "se for non-used persons, see Task 3440\r\nCREATE INDEX [IDX_ReferenceTranslator_Person] ON" +
                    " [ReferenceTranslator] (\r\n    [PersonID]);\r\n\r\nCREATE INDEX [IDX_ReferenceCategory_Refere" +
                    "nce] ON [ReferenceCategory](\r\n    [ReferenceID]);\r\n\t\t\t\t\t\t\t\r\n-- This index is only need" +
                    "ed to query the database for non-used categories, see Task 3440\r\nCREATE INDEX [IDX_Refer" +
                    "enceCategory_Category] ON [ReferenceCategory] (\r\n    [CategoryID]);\r\n\t\t\t\t\t\t\t\r\nCREATE " +
                    "INDEX [IDX_ReferenceCollaborator_ReferenceIndex] ON [ReferenceCollaborator](\r\n    [Referen" +
                    "ceID], \r\n    [Index]);\r\n\t\t\t\t\t\t\t\r\n-- This index is only needed to query the database fo" +
                    "r non-used persons, see Task 3440\r\nCREATE INDEX [IDX_ReferenceCollaborator_Person] ON [R" +
                    "eferenceCollaborator] (\r\n    [PersonID]);\r\n\t\t\t\t\t\t\t\r\nCREATE INDEX [IDX_ReferenceEditor_R" +
                    "eferenceIndex] ON [ReferenceEditor](\r\n    [ReferenceID], \r\n    [Index]);\r\n\t\t\t\t\t\t\t\r\nCRE" +
                    "ATE INDEX [IDX_ReferenceEditor_Person] ON [ReferenceEditor] (\r\n    [PersonID]);\r\n\r\n-- " +
                    "This index is only needed to query the database for non-used keywords, see Task 3440\r\nCRE" +
                    "ATE INDEX [IDX_ReferenceKeyword_Keyword] ON [ReferenceKeyword] (\r\n    [KeywordID]);\r\n\r\nC" +
                    "REATE INDEX [IDX_ReferenceOrganization_ReferenceIndex] ON [ReferenceOrganization](\r\n    [R" +
                    "eferenceID], \r\n    [Index]);\r\n                            \r\n-- This index is only needed " +
                    "to query the database for non-used persons, see Task 3440\r\nCREATE INDEX [IDX_ReferenceOr" +
                    "ganization_Person] ON [ReferenceOrganization] (\r\n    [PersonID]);\r\n\r\nCREATE INDEX [IDX" +
                    "_ReferenceOthersInvolved_ReferenceIndex] ON [ReferenceOthersInvolved](\r\n    [ReferenceID]," +
                    " \r\n    [Index]);\r\n\t\t\t\t\t\t\t\r\n-- This index is only needed to query the database for non-u" +
                    "sed persons, see Task 3440\r\nCREATE INDEX [IDX_ReferenceOthersInvolved_Person] ON [Refere" +
                    "nceOthersInvolved] (\r\n    [PersonID]);\r\n\t\t\t\t\t\t\t\r\nCREATE INDEX [IDX_ReferencePublisher_" +
                    "ReferenceIndex] ON [ReferencePublisher](\r\n    [ReferenceID], \r\n\t[Index]);\r\n\t\t\t\t\t\t\t\r\n-- Th" +
                    "is index is only needed to query the database for non-used publishers, see Task 3440\r\nC" +
                    "REATE INDEX [IDX_ReferenceKeyword_Publisher] ON [ReferencePublisher] (\r\n    [PublisherID]" +
                    ");\r\n\t\t\t\t\t\t\t\r\nCREATE INDEX [IDX_TaskItem_Reference] ON [TaskItem](\r\n    [ReferenceID])" +
                    ";\r\n\r\n-- The UniqueFullName indices are only there to make sure keyed entities are always" +
                    " unique in the database\r\nCREATE UNIQUE INDEX [IDX_Group_UniqueFullName] ON [Group](\r\n\t[U" +
                    "niqueFullName]);\r\n\r\nCREATE UNIQUE INDEX [IDX_Keyword_UniqueFullName] ON [Keyword](\r\n\t[Un" +
                    "iqueFullName]);\r\n\r\nCREATE UNIQUE INDEX [IDX_Library_UniqueFullName] ON [Library](\r\n\t[Uniq" +
                    "ueFullName]);\r\n\r\nCREATE UNIQUE INDEX [IDX_Periodical_UniqueFullName] ON [Periodical](\r\n\t[" +
                    "UniqueFullName]);\r\n\r\nCREATE UNIQUE INDEX [IDX_Person_UniqueFullName] ON [Person](\r\n\t[Uniq" +
                    "ueFullName]);\r\n\r\nCREATE UNIQUE INDEX [IDX_Publisher_UniqueFullName] ON [Publisher](\r\n\t[Un" +
                    "iqueFullName]);\r\n\r\nCREATE UNIQUE INDEX [IDX_SeriesTitle_UniqueFullName] ON [SeriesTitle]" +
                    "(\r\n\t[UniqueFullName]);\r\n\r\n\t\t\t\t\t\t\t\r\nCREATE TRIGGER Annotation_CascadeDelete \r\n    AFTE" +
                    "R DELETE ON Annotation \r\n    FOR EACH ROW \r\n    BEGIN \r\n        DELETE FROM EntityLink W" +
                    "HERE SourceID = OLD.ID; \r\n        DELETE FROM EntityLink WHERE TargetID = OLD.ID; \r\n    " +
                    "END;\r\n                            \r\n\r\nCREATE TRIGGER Category_CascadeDelete \r\n    AFTER " +
                    "DELETE ON Category \r\n    FOR EACH ROW \r\n    BEGIN \r\n        DELETE FROM EntityLink WHER" +
                    "E SourceID = OLD.ID; \r\n        DELETE FROM EntityLink WHERE TargetID = OLD.ID; \r\n     " +
                    "   DELETE FROM KnowledgeItemCategory WHERE CategoryID = OLD.ID; \r\n        DELETE FROM Re" +
                    "ferenceCategory WHERE CategoryID = OLD.ID; \r\n        DELETE FROM CategoryCategory WHERE" +
                    " ParentCategoryID = OLD.ID OR SubcategoryID = OLD.ID; \r\n    END;\r\n\t\t\t\t\t\t\t\r\nCREATE TRI" +
                    "GGER Group_CascadeDelete \r\n    AFTER DELETE ON [Group] \r\n    FOR EACH ROW \r\n    BEGIN\r\n " +
                    "       DELETE FROM EntityLink WHERE SourceID = OLD.ID; \r\n        DELETE FROM EntityLin" +
                    "k WHERE TargetID = OLD.ID; \r\n        DELETE FROM ReferenceGroup WHERE GroupID = OLD.ID; " +
                    "\r\n        DELETE FROM KnowledgeItemGroup WHERE GroupID = OLD.ID; \r\n    END;\r\n          " +
                    "                  \r\nCREATE TRIGGER ImportGroup_CascadeDelete \r\n    AFTER DELETE ON Impor" +
                    "tGroup \r\n    FOR EACH ROW \r\n    BEGIN \r\n        DELETE FROM EntityLink WHERE SourceID =" +
                    " OLD.ID; \r\n        DELETE FROM EntityLink WHERE TargetID = OLD.ID; \r\n        DELETE FRO" +
                    "M ImportGroupReference WHERE ImportGroupID = OLD.ID; \r\n    END;\r\n                       " +
                    "     \r\nCREATE TRIGGER Keyword_CascadeDelete \r\n    AFTER DELETE ON Keyword \r\n    FOR EACH" +
                    " ROW \r\n    BEGIN \r\n        DELETE FROM EntityLink WHERE SourceID = OLD.ID; \r\n        DE" +
                    "LETE FROM EntityLink WHERE TargetID = OLD.ID; \r\n        DELETE FROM ReferenceKeyword WH" +
                    "ERE KeywordID = OLD.ID; \r\n        DELETE FROM KnowledgeItemKeyword WHERE KeywordID = OLD." +
                    "ID; \r\n    END;\r\n\t\t\t\t\t\t\t\r\nCREATE TRIGGER KnowledgeItem_CascadeDelete \r\n    AFTER DELETE" +
                    " ON KnowledgeItem \r\n    FOR EACH ROW \r\n    BEGIN \r\n        DELETE FROM EntityLink WHERE" +
                    " SourceID = OLD.ID; \r\n        DELETE FROM EntityLink WHERE TargetID = OLD.ID; \r\n       " +
                    " DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; \r\n        DELETE FRO" +
                    "M KnowledgeItemGroup WHERE KnowledgeItemID = OLD.ID; \r\n        DELETE FROM KnowledgeIt" +
                    "emKeyword WHERE KnowledgeItemID = OLD.ID; \r\n    END;\r\n\t\t\t\t\t\t\t\r\nCREATE TRIGGER Libra" +
                    "ry_CascadeDeleteAndSetNull \r\n    AFTER DELETE ON Library \r\n    FOR EACH ROW \r\n    BEGI" +
                    "N \r\n        DELETE FROM EntityLink WHERE SourceID = OLD.ID; \r\n        DELETE FROM Entit" +
                    "yLink WHERE TargetID = OLD.ID; \r\n        UPDATE Location SET LibraryID = NULL WHERE Libr" +
                    "aryID = OLD.ID; \r\n    END;\r\n\r\nCREATE TRIGGER Location_CascadeDelete \r\n    AFTER DELETE O" +
                    "N Location \r\n    FOR EACH ROW \r\n    BEGIN \r\n        DELETE FROM Annotation WHERE Locatio" +
                    "nID = OLD.ID; \r\n        DELETE FROM EntityLink WHERE SourceID = OLD.ID; \r\n        DELETE" +
                    " FROM EntityLink WHERE TargetID = OLD.ID; \r\n    END;\r\n\t\t\t\t\t\t\t\r\nCREATE TRIGGER Peri" +
                    "odical_CascadeDeleteAndSetNull \r\n    AFTER DELETE ON Periodical \r\n    FOR EACH ROW \r\n    " +
                    "BEGIN \r\n        DELETE FROM EntityLink WHERE SourceID = OLD.ID; \r\n        DELETE FROM E" +
                    "ntityLink WHERE TargetID = OLD.ID; \r\n        UPDATE Reference SET PeriodicalID = NULL W" +
                    "HERE PeriodicalID = OLD.ID; \r\n    END;\r\n\t\t\t\t\t\t\t\r\nCREATE TRIGGER Person_CascadeDelete " +
                    "\r\n    AFTER DELETE ON Person \r\n    FOR EACH ROW \r\n    BEGIN \r\n        DELETE FROM Entit" +
                    "yLink WHERE SourceID = OLD.ID; \r\n        DELETE FROM EntityLink WHERE TargetID = OLD.ID" +
                    "; \r\n        DELETE FROM ReferenceAuthor WHERE PersonID = OLD.ID; \r\n\t\tDELETE FROM Reference" +
                    "Translator WHERE PersonID = OLD.ID;\r\n        DELETE FROM ReferenceCollaborator WHERE Per" +
                    "sonID = OLD.ID; \r\n        DELETE FROM ReferenceEditor WHERE PersonID = OLD.ID; \r\n        " +
                    "DELETE FROM ReferenceOrganization WHERE PersonID = OLD.ID; \r\n        DELETE FROM Refere" +
                    "nceOthersInvolved WHERE PersonID = OLD.ID; \r\n        DELETE FROM SeriesTitleEditor WHERE" +
                    " PersonID = OLD.ID; \r\n    END;\r\n\t\t\t\t\t\t\t\r\nCREATE TRIGGER Publisher_CascadeDelete \r\n" +
                    "    AFTER DELETE ON Publisher \r\n    FOR EACH ROW \r\n    BEGIN \r\n        DELETE FROM Enti" +
                    "tyLink WHERE SourceID = OLD.ID; \r\n        DELETE FROM EntityLink WHERE TargetID = OLD.ID" +
                    "; \r\n        DELETE FROM ReferencePublisher WHERE PublisherID = OLD.ID; \r\n    END;\r\n\t\t\t\t\t" +
                    "\t\t\r\nCREATE TRIGGER Reference_CascadeDelete \r\n    AFTER DELETE ON Reference \r\n    FOR EAC" +
                    "H ROW \r\n    BEGIN \r\n        DELETE FROM EntityLink WHERE SourceID = OLD.ID; \r\n        DELE" +
                    "TE FROM EntityLink WHERE TargetID = OLD.ID; \r\n        DELETE FROM KnowledgeItem WHERE R" +
                    "eferenceID = OLD.ID; \r\n        DELETE FROM Location WHERE ReferenceID = OLD.ID; \r\n       " +
                    " DELETE FROM ReferenceAuthor WHERE ReferenceID = OLD.ID; \r\n\t\tDELETE FROM ReferenceTransla" +
                    "tor WHERE ReferenceID = OLD.ID; \r\n        DELETE FROM ReferenceCategory WHERE ReferenceID" +
                    " = OLD.ID; \r\n        DELETE FROM ReferenceCollaborator WHERE ReferenceID = OLD.ID; \r\n    " +
                    "    DELETE FROM ReferenceEditor WHERE ReferenceID = OLD.ID; \r\n        DELETE FROM Refere" +
                    "nceGroup WHERE ReferenceID = OLD.ID; \r\n        DELETE FROM ImportGroupReference WHERE Re" +
                    "ferenceID = OLD.ID; \r\n        DELETE FROM ReferenceKeyword WHERE ReferenceID = OLD.ID; \r" +
                    "\n        DELETE FROM ReferenceOrganization WHERE ReferenceID = OLD.ID; \r\n        DELETE F" +
                    "ROM ReferenceOthersInvolved WHERE ReferenceID = OLD.ID; \r\n        DELETE FROM ReferenceP" +
                    "ublisher WHERE ReferenceID = OLD.ID; \r\n        DELETE FROM ReferenceReference WHERE Paren" +
                    "tReferenceID = OLD.ID OR ChildReferenceID = OLD.ID; \r\n        DELETE FROM TaskItem WHERE" +
                    " ReferenceID = OLD.ID; \r\n    END;\r\n\r\nCREATE TRIGGER SeriesTitle_CascadeDeleteAndSetNull \r\n  " +
                    "  AFTER DELETE ON SeriesTitle \r\n    FOR EACH ROW \r\n    BEGIN \r\n        DELETE FROM Entit" +
                    "yLink WHERE SourceID = OLD.ID; \r\n        DELETE FROM EntityLink WHERE TargetID = OLD.ID" +
                    "; \r\n        UPDATE Reference SET SeriesTitleID = NULL WHERE SeriesTitleID = OLD.ID; \r\n " +
                    "       DELETE FROM SeriesTitleEditor WHERE SeriesTitleID = OLD.ID; \r\n    END;\r\n\t\t\t\t\t\t" +
                    "\t\r\nCREATE TRIGGER TaskItem_CascadeDelete \r\n    AFTER DELETE ON TaskItem \r\n    FOR EACH " +
                    "ROW \r\n    BEGIN \r\n        DELETE FROM EntityLink WHERE SourceID = OLD.ID; \r\n        DELE" +
                    "TE FROM EntityLink WHERE TargetID = OLD.ID; \r\n    END;");
            return this.GenerationEnvironment.ToString();
        }
    }
}
