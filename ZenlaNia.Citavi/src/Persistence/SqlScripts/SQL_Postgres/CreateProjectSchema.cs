using System;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Postgres {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "17.0.0.0")]
    public class CreateProjectSchema : CreateProjectSchemaBase
    {
        public virtual string TransformText()
        {
this.Write("\r\nCREATE SCHEMA IF NOT EXISTS ");
            this.Write(this.Schema);
            this.Write(";\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".AnnotationTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    CreatedOn " +
                    "timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn " +
                    "timestamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    LocationID " +
                    "varchar(40) NULL,\r\n    OriginalColor varchar(50) NULL,\r\n    Quads varchar NULL," +
                    "\r\n    Visible boolean DEFAULT true NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    " +
                    "InternalStatus smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY (ProjectKey, ID)\r\n);" +
                    "\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".CategoryCategoryTable(\r\n    ParentCategoryID varchar(40) NULL,\r\n    SubCategoryI" +
                    "D varchar(40) NULL,\r\n    ItemIndex smallint NULL,\r\n    ProjectKey varchar(55) NUL" +
                    "L,\r\n    InternalStatus smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY (ProjectKey, SubC" +
                    "ategoryID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".CategoryTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    CreatedOn" +
                    " timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn tim" +
                    "estamp DEFAULT now() NULL,\r\n    ReservedData varchar NULL,\r\n    Name varchar NULL" +
                    ",\r\n    StaticIDs varchar NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    InternalStat" +
                    "us smallint DEFAULT 0 NULL,\r\n    FTKeyIndex int DEFAULT 0 NULL,\r\n    PRIMARY KEY(" +
                    "ProjectKey,ID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ChangesetConstraintTable(\r\n    Number bigint NULL,\r\n    ProjectKey varchar(55" +
                    ") NULL,\r\n    IsLarge boolean DEFAULT true NULL,\r\n    InternalStatus smallint DEFAULT" +
                    " 0 NULL,\r\n    PRIMARY KEY(ProjectKey,Number)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ChangesetTable(\r\n    Number bigint NULL,\r\n    EntityName varchar(100) NULL,\r\n    ID" +
                    " varchar(40) NULL,\r\n    ChangeType int NULL,\r\n    UpdatedFields varchar(2000) NULL" +
                    ",\r\n    ProjectKey varchar(55) NULL,\r\n    CreatedOn timestamp DEFAULT now() NULL,\r\n " +
                    "   InternalStatus smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,Number,ID)" +
                    "\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".EntityLinkTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    Created" +
                    "On timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn" +
                    " timestamp DEFAULT now() NULL,\r\n    Indication varchar NULL,\r\n    RelationType sma" +
                    "llint DEFAULT 0 NULL,\r\n    ReservedData varchar  NULL,\r\n    Notes varchar NULL,\r\n" +
                    "    SourceData varchar NULL,\r\n    SourceID varchar(40) NULL,\r\n    SourceType varc" +
                    "har(100) NULL,\r\n    TargetData varchar NULL,\r\n    TargetID varchar(40) NULL,\r\n   " +
                    " TargetType varchar(100) NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    InternalStat" +
                    "us smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ID)\r\n);\r\n\r\nCREATE TABLE IF " +
                    "NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".GroupTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    CreatedOn " +
                    "timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn " +
                    "timestamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    DisplayType" +
                    " int DEFAULT 0 NULL,\r\n    Name varchar NULL,\r\n    Notes varchar  NULL,\r\n    Projec" +
                    "tKey varchar(55) NULL,\r\n    SortFullName varchar(300) NULL,\r\n    UniqueFullName v" +
                    "archar(40) NULL,\r\n    InternalStatus smallint DEFAULT 0 NULL,\r\n    FTKeyIndex int" +
                    " DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  " +
                    "");
            this.Write(this.Schema);
            this.Write(".ImportGroupReferenceTable(\r\n    ImportGroupID varchar(40) NULL,\r\n    Referenc" +
                    "eID varchar(40) NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    InternalStatus smal" +
                    "lint DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ImportGroupID,ReferenceID)\r\n);" +
                    "\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ImportGroupTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    Creat" +
                    "edOn timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn" +
                    " timestamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    ImportGroupT" +
                    "ype int DEFAULT 0 NULL,\r\n    Notes varchar NULL,\r\n    Source varchar NULL,\r\n    P" +
                    "rojectKey varchar(55) NULL,\r\n    InternalStatus smallint DEFAULT 0 NULL,\r\n    PRIMA" +
                    "RY KEY(ProjectKey,ID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".KeywordTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    CreatedO" +
                    "n timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn t" +
                    "imestamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    Name varchar N" +
                    "ULL,\r\n    Notes varchar  NULL,\r\n    Protected boolean DEFAULT true NULL,\r\n    ProjectKe" +
                    "y varchar(55) NULL,\r\n    SortFullName varchar(300) NULL,\r\n    UniqueFullName varch" +
                    "ar(40) NULL,\r\n    InternalStatus smallint DEFAULT 0 NULL,\r\n    FTKeyIndex int DEF" +
                    "AULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".KnowledgeItemCategoryTable(\r\n    KnowledgeItemID varchar(40) NULL,\r\n    Category" +
                    "ID varchar(40) NULL,\r\n    KnowledgeItemIndex smallint NULL,\r\n    ProjectKey varcha" +
                    "r(55) NULL,\r\n    InternalStatus smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey" +
                    ",KnowledgeItemID,CategoryID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".KnowledgeItemGroupTable(\r\n    KnowledgeItemID varchar(40) NULL,\r\n    GroupID v" +
                    "archar(40) NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    InternalStatus smallint DE" +
                    "FAULT 0 NULL,\r\n\tPRIMARY KEY(ProjectKey,KnowledgeItemID,GroupID)\r\n);\r\n\r\nCREATE TABLE IF " +
                    "NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".KnowledgeItemKeywordTable(\r\n    KnowledgeItemID varchar(40) NULL,\r\n    KeywordID" +
                    " varchar(40) NULL,\r\n    KnowledgeItemIndex smallint NULL,\r\n    ProjectKey varchar(5" +
                    "5) NULL,\r\n    InternalStatus smallint DEFAULT 0 NULL,\r\n\tPRIMARY KEY(ProjectKey,Knowledg" +
                    "eItemID,KeywordID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".KnowledgeItemTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    Crea" +
                    "tedOn timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn " +
                    "timestamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    Address varch" +
                    "ar NULL,\r\n    CoreStatement varchar NULL,\r\n    CoreStatementUpdateType smallint D" +
                    "EFAULT 0 NULL,\r\n    ImageDescription varchar  NULL,\r\n    KnowledgeItemType smalli" +
                    "nt DEFAULT 0 NULL,\r\n    PageRange varchar NULL,\r\n    PageRangeNumber int DEFAULT 0" +
                    " NULL,\r\n    PageRangeNumeralSystem smallint NULL,\r\n    QuotationIndex smallint NULL," +
                    "\r\n    QuotationType smallint DEFAULT 0 NULL,\r\n    Relevance smallint NULL,\r\n    Ref" +
                    "erenceID varchar(40) NULL,\r\n    SortFullName varchar(300) NULL,\r\n    Text varchar " +
                    "NULL,\r\n    TextFormatted varchar NULL,\r\n    TextHtml varchar NULL,\r\n    TextSourceT" +
                    "extFormat smallint NULL,\r\n    TextComplexity smallint DEFAULT 0 NULL,\r\n    StaticIDs" +
                    " varchar NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    InternalStatus smallint DEFAU" +
                    "LT 0 NULL,\r\n    FTKeyIndex int DEFAULT 0 NULL,\r\n\tPRIMARY KEY(ProjectKey,ID)\r\n);\r\n\r\nCREA" +
                    "TE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".LibraryTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    CreatedOn" +
                    " timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn tim" +
                    "estamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    Abbreviation varch" +
                    "ar NULL,\r\n    Name varchar NULL,\r\n    Notes varchar  NULL,\r\n    Priority smallint N" +
                    "ULL,\r\n    ProjectKey varchar(55) NULL,\r\n    InternalStatus smallint DEFAULT 0 NULL" +
                    ",\r\n    SortFullName varchar(300) NULL,\r\n    UniqueFullName varchar(40) NULL,\r\n    FTK" +
                    "eyIndex int DEFAULT 0 NULL,\r\n\tPRIMARY KEY(ProjectKey,ID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXIS" +
                    "TS  ");
            this.Write(this.Schema);
            this.Write(".LocationTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    CreatedO" +
                    "n timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn tim" +
                    "estamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    Address varchar NU" +
                    "LL,\r\n    CallNumber varchar NULL,\r\n    LibraryID varchar(40) NULL,\r\n    LocationTyp" +
                    "e smallint NULL,\r\n    MirrorsReferencePropertyId varchar(100) NULL,\r\n    Notes varch" +
                    "ar NULL,\r\n    PreviewBehaviour smallint DEFAULT 0 NULL,\r\n    ReferenceID varchar(40)" +
                    " NULL,\r\n    FullTextExtractionResult varchar(50) NULL,\r\n    FullTextExtractionInfo v" +
                    "archar NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    InternalStatus smallint DEFAUL" +
                    "T 0 NULL,\r\n    NameUpdateType smallint DEFAULT 0 NULL,\r\n    LinkedResourceType varch" +
                    "ar NULL,\r\n    FileType varchar(30) NULL,\r\n\tPRIMARY KEY(ProjectKey,ID)\r\n);\r\n\r\nCREATE TAB" +
                    "LE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".PendingBlobDeletionTable(\r\n    EntityID varchar(40) NULL,\r\n    ParentID varcha" +
                    "r(40) NULL,\r\n    Action smallint NULL,\r\n    ProjectKey varchar(55) NULL,\r\n\tPRIMARY KE" +
                    "Y(ProjectKey,EntityID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".PeriodicalTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    Create" +
                    "dOn timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn ti" +
                    "mestamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    ISSN varchar NULL" +
                    ",\r\n    Name varchar NULL,\r\n    Notes varchar NULL,\r\n    Protected boolean DEFAULT tr" +
                    "ue NULL,\r\n    StandardAbbreviation varchar NULL,\r\n    UserAbbreviation1 varchar NULL" +
                    ",\r\n    UserAbbreviation2 varchar  NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    SortF" +
                    "ullName varchar(300) NULL,\r\n    UniqueFullName varchar(40) NULL,\r\n    eISSN varchar " +
                    " NULL,\r\n    Pagination int DEFAULT 0 NULL,\r\n    InternalStatus smallint DEFAULT 0 NUL" +
                    "L,\r\n    FTKeyIndex int DEFAULT 0 NULL,\r\n\tPRIMARY KEY(ProjectKey,ID)\r\n);\r\n\r\nCREATE TABLE" +
                    " IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".PersonTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    CreatedOn" +
                    " timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn tim" +
                    "estamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    Abbreviation varch" +
                    "ar NULL,\r\n    FirstName varchar NULL,\r\n    LastName varchar NULL,\r\n    LastNameForSo" +
                    "rting varchar NULL,\r\n    MiddleName varchar NULL,\r\n    Notes varchar  NULL,\r\n    Pre" +
                    "fix varchar  NULL,\r\n    Protected boolean DEFAULT true NULL,\r\n    Sex smallint DEFAUL" +
                    "T 0 NULL,\r\n    Suffix varchar  NULL,\r\n    Title varchar NULL,\r\n    ProjectKey varchar" +
                    "(55) NULL,\r\n    SortFullName varchar(300) NULL,\r\n    UniqueFullName varchar(40) NULL" +
                    ",\r\n    InternalStatus smallint DEFAULT 0 NULL,\r\n    FTKeyIndex int DEFAULT 0 NULL,\r\n\tPRIM" +
                    "ARY KEY(ProjectKey,ID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".PublisherTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    Creat" +
                    "edOn timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn" +
                    " timestamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    Name varchar " +
                    "NULL,\r\n    Notes varchar  NULL,\r\n    Protected boolean DEFAULT true NULL,\r\n    Projec" +
                    "tKey varchar(55) NULL,\r\n    SortFullName varchar(300) NULL,\r\n    UniqueFullName var" +
                    "char(40) NULL,\r\n    InternalStatus smallint DEFAULT 0 NULL,\r\n    FTKeyIndex int DE" +
                    "FAULT 0 NULL,\r\n\tPRIMARY KEY(ProjectKey,ID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".RecycleBinConstraintTable(\r\n    Version int NULL,\r\n    ProjectKey varchar(55) NUL" +
                    "L,\r\n    InternalStatus smallint DEFAULT 0 NULL,\r\n\tPRIMARY KEY(ProjectKey,Version)\r\n" +
                    ");\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".RecycleBinTable(\r\n    ID varchar(40) NULL,\r\n    ParentID varchar(40) NULL,\r\n    Dele" +
                    "tionDate timestamp DEFAULT now() NULL,\r\n    DeletedBy varchar NULL,\r\n    Descriptio" +
                    "n varchar NULL,\r\n    EntityType int NULL,\r\n    JsonCompressed varchar NULL,\r\n    Pro" +
                    "jectKey varchar(55) NULL,\r\n    InternalStatus smallint DEFAULT 0 NULL,\r\n\tPRIMARY KEY(" +
                    "ProjectKey,ID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ReferenceAuthorTable(\r\n    ReferenceID varchar(40) NULL,\r\n    PersonID varchar" +
                    "(40) NULL,\r\n    ItemIndex smallint NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    Inte" +
                    "rnalStatus smallint DEFAULT 0 NULL,\r\n\tPRIMARY KEY(ProjectKey,ReferenceID,PersonID)\r\n);" +
                    "\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ReferenceCategoryTable(\r\n    ReferenceID varchar(40) NULL,\r\n    CategoryID v" +
                    "archar(40) NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    InternalStatus smallint DE" +
                    "FAULT 0 NULL,\r\n\tPRIMARY KEY(ProjectKey,ReferenceID,CategoryID)\r\n);\r\n\r\nCREATE TABLE IF " +
                    "NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ReferenceCollaboratorTable(\r\n    ReferenceID varchar(40) NULL,\r\n    PersonID v" +
                    "archar(40) NULL,\r\n    ItemIndex smallint NULL,\r\n    ProjectKey varchar(55) NULL,\r\n " +
                    "   InternalStatus smallint DEFAULT 0 NULL,\r\n\tPRIMARY KEY(ProjectKey,ReferenceID,PersonI" +
                    "D)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ReferenceEditorTable(\r\n    ReferenceID varchar(40) NULL,\r\n    PersonID varchar(" +
                    "40) NULL,\r\n    ItemIndex smallint NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    Intern" +
                    "alStatus smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ReferenceID,PersonID)\r" +
                    "\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ReferenceGroupTable(\r\n    ReferenceID varchar(40) NULL,\r\n    GroupID varchar(" +
                    "40) NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    InternalStatus smallint DEFAULT 0 NU" +
                    "LL,\r\n    PRIMARY KEY(ProjectKey,ReferenceID,GroupID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS" +
                    "  ");
            this.Write(this.Schema);
            this.Write(".ReferenceKeywordTable(\r\n    ReferenceID varchar(40) NULL,\r\n    KeywordID var" +
                    "char(40) NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    InternalStatus smallint DEFAU" +
                    "LT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ReferenceID,KeywordID)\r\n);\r\n\r\nCREATE TABLE IF NOT" +
                    " EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ReferenceOrganizationTable(\r\n    ReferenceID varchar(40) NULL,\r\n    PersonID v" +
                    "archar(40) NULL,\r\n    ItemIndex smallint NULL,\r\n    ProjectKey varchar(55) NULL,\r\n " +
                    "   InternalStatus smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ReferenceID,Per" +
                    "sonID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ReferenceOthersInvolvedTable(\r\n    ReferenceID varchar(40) NULL,\r\n    PersonID" +
                    " varchar(40) NULL,\r\n    ItemIndex smallint NULL,\r\n    ProjectKey varchar(55) NULL,\r" +
                    "\n    InternalStatus smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ReferenceID" +
                    ",PersonID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ReferencePublisherTable(\r\n    ReferenceID varchar(40) NULL,\r\n    PublisherID " +
                    "varchar(40) NULL,\r\n    ItemIndex smallint NULL,\r\n    ProjectKey varchar(55) NULL,\r\n" +
                    "    InternalStatus smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ReferenceID,P" +
                    "ublisherID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ReferenceReferenceTable(\r\n    ParentReferenceID varchar(40) NULL,\r\n    ChildRe" +
                    "ferenceID varchar(40) NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    InternalStatus" +
                    " smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ChildReferenceID,ParentReferenc" +
                    "eID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ReferenceTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    Create" +
                    "dOn timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn ti" +
                    "mestamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    Abstract varchar " +
                    "NULL,\r\n    AbstractFormatted varchar NULL,\r\n    AbstractHtml varchar NULL,\r\n    Abs" +
                    "tractComplexity smallint DEFAULT 0 NULL,\r\n    AbstractSourceTextFormat smallint DEF" +
                    "AULT 0 NULL,\r\n    AccessDate varchar  NULL,\r\n    Additions varchar NULL,\r\n    BibTe" +
                    "XKey varchar  NULL,\r\n    CitationKey varchar NULL,\r\n    CitationKeyUpdateType smal" +
                    "lint NULL,\r\n    CoverPath varchar NULL,\r\n    CustomField1 varchar  NULL,\r\n    Custom" +
                    "Field2 varchar  NULL,\r\n    CustomField3 varchar  NULL,\r\n    CustomField4 varchar  N" +
                    "ULL,\r\n    CustomField5 varchar  NULL,\r\n    CustomField6 varchar  NULL,\r\n    CustomFi" +
                    "eld7 varchar  NULL,\r\n    CustomField8 varchar  NULL,\r\n    CustomField9 varchar  NU" +
                    "LL,\r\n    Date varchar NULL,\r\n    Date2 varchar  NULL,\r\n    DateForSorting timestamp" +
                    " NULL,\r\n    DOI varchar NULL,\r\n    Edition varchar  NULL,\r\n    Evaluation varchar  " +
                    "NULL,\r\n    EvaluationFormatted varchar  NULL,\r\n    EvaluationHtml varchar  NULL,\r\n  " +
                    "  EvaluationComplexity smallint DEFAULT 0 NULL,\r\n    EvaluationSourceTextFormat smal" +
                    "lint DEFAULT 0 NULL,\r\n    HasLabel1 boolean DEFAULT true NULL,\r\n    HasLabel2 boolean" +
                    " DEFAULT true NULL,\r\n    ISBN varchar NULL,\r\n    Language varchar NULL,\r\n    Langu" +
                    "ageCode varchar NULL,\r\n    Notes varchar NULL,\r\n    Number varchar NULL,\r\n    Numb" +
                    "erOfVolumes varchar  NULL,\r\n    OnlineAddress varchar NULL,\r\n    OriginalCheckedBy" +
                    " varchar  NULL,\r\n    OriginalPublication varchar  NULL,\r\n    PageCount varchar NULL" +
                    ",\r\n    PageRange varchar NULL,\r\n    PageRangeNumber int DEFAULT 0 NULL,\r\n    PageRa" +
                    "ngeNumeralSystem smallint NULL,\r\n    ParallelTitle varchar  NULL,\r\n    PeriodicalID" +
                    " varchar(40) NULL,\r\n    PlaceOfPublication varchar NULL,\r\n    Price varchar  NULL" +
                    ",\r\n    PubMedID varchar NULL,\r\n    Rating smallint DEFAULT 0 NULL,\r\n    ReferenceTyp" +
                    "e varchar NULL,\r\n    SeriesTitleID varchar(40) NULL,\r\n    ShortTitle varchar(300) N" +
                    "ULL,\r\n    ShortTitleUpdateType smallint DEFAULT 0 NULL,\r\n    SourceOfBibliographicIn" +
                    "formation varchar NULL,\r\n    SpecificField1 varchar  NULL,\r\n    SpecificField2 varc" +
                    "har  NULL,\r\n    SpecificField3 varchar  NULL,\r\n    SpecificField4 varchar  NULL,\r\n   " +
                    " SpecificField5 varchar  NULL,\r\n    SpecificField6 varchar  NULL,\r\n    SpecificField" +
                    "7 varchar  NULL,\r\n    StorageMedium varchar  NULL,\r\n    Subtitle varchar NULL,\r\n    S" +
                    "ubtitleTagged varchar  NULL,\r\n    TableOfContents varchar  NULL,\r\n    TableOfContent" +
                    "sFormatted varchar  NULL,\r\n    TableOfContentsHtml varchar  NULL,\r\n    TableOfContent" +
                    "sComplexity smallint DEFAULT 0 NULL,\r\n    TableOfContentsSourceTextFormat smallint DE" +
                    "FAULT 0 NULL,\r\n    TextLinks varchar NULL,\r\n    Title varchar NULL,\r\n    TitleTagged" +
                    " varchar  NULL,\r\n    TitleInOtherLanguages varchar  NULL,\r\n    TitleSupplement varc" +
                    "har  NULL,\r\n    TitleSupplementTagged varchar  NULL,\r\n    TranslatedTitle varchar  N" +
                    "ULL,\r\n    UniformTitle varchar  NULL,\r\n    Volume varchar NULL,\r\n    Year varchar NUL" +
                    "L,\r\n    YearResolved varchar NULL,\r\n    PMCID varchar NULL,\r\n    ArXivID varchar  NU" +
                    "LL,\r\n    Affiliation varchar NULL,\r\n    StaticIDs varchar NULL,\r\n    ProjectKey varch" +
                    "ar(55) NULL,\r\n    InternalStatus smallint DEFAULT 0 NULL,\r\n    BibTeXKeyShort varchar(4" +
                    "0) NULL,\r\n    FTKeyIndex int DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ID)\r\n);\r\n\r\nCREATE " +
                    "TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".ReferenceTranslatorTable(\r\n    ReferenceID varchar(40) NULL,\r\n    PersonID var" +
                    "char(40) NULL,\r\n    ItemIndex smallint NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    In" +
                    "ternalStatus smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ReferenceID,PersonID)" +
                    "\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".SeriesTitleEditorTable(\r\n    SeriesTitleID varchar(40) NULL,\r\n    PersonID varc" +
                    "har(40) NULL,\r\n    ItemIndex smallint NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    In" +
                    "ternalStatus smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,SeriesTitleID,Person" +
                    "ID)\r\n);\r\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".SeriesTitleTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    Creat" +
                    "edOn timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn" +
                    " timestamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    Name varchar " +
                    "NULL,\r\n    Notes varchar  NULL,\r\n    Protected boolean DEFAULT true NULL,\r\n    Standar" +
                    "dAbbreviation varchar NULL,\r\n    UserAbbreviation1 varchar  NULL,\r\n    UserAbbreviati" +
                    "on2 varchar  NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    SortFullName varchar(300)" +
                    " NULL,\r\n    UniqueFullName varchar(40) NULL,\r\n    InternalStatus smallint DEFAULT 0 " +
                    "NULL,\r\n    FTKeyIndex int DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ID)\r\n);\r\n\r\nCREAT" +
                    "E TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".StaticIDMapTable(\r\n    EntityID varchar(40) NULL,\r\n    EntityType varchar(2) " +
                    "NULL,\r\n    StaticID varchar(40) NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    Interna" +
                    "lStatus smallint DEFAULT 0 NULL,\r\n    PRIMARY KEY(ProjectKey,EntityID,StaticID)\r\n);\r" +
                    "\n\r\nCREATE TABLE IF NOT EXISTS  ");
            this.Write(this.Schema);
            this.Write(".TaskItemTable(\r\n    ID varchar(40) NULL,\r\n    CreatedBy varchar NULL,\r\n    CreatedO" +
                    "n timestamp DEFAULT now() NULL,\r\n    ModifiedBy varchar NULL,\r\n    ModifiedOn tim" +
                    "estamp DEFAULT now() NULL,\r\n    ReservedData varchar  NULL,\r\n    DueDate timestamp N" +
                    "ULL,\r\n    Importance smallint DEFAULT 0 NULL,\r\n    Name varchar NULL,\r\n    NameId cha" +
                    "r(40) NULL,\r\n    Notes varchar NULL,\r\n    ReferenceID varchar(40) NULL,\r\n    State s" +
                    "mallint DEFAULT 0 NULL,\r\n    AssignedTo varchar NULL,\r\n    AssignedOn timestamp DEFAU" +
                    "LT now() NULL,\r\n    ProjectKey varchar(55) NULL,\r\n    InternalStatus smallint DEFAUL" +
                    "T 0 NULL,\r\n    PRIMARY KEY(ProjectKey,ID)\r\n);");
            return this.GenerationEnvironment.ToString();
        }
        public string Schema { get; private set; }

        public CreateProjectSchema(string schema)
        {
            if (!string.IsNullOrEmpty(schema) && !Regex.IsMatch(schema, @"^[A-Za-z_][A-Za-z0-9_$]*$"))
            {
                throw new ArgumentException("Invalid schema name.", nameof(schema));
            }
            Schema = schema;
        }
    }
}
