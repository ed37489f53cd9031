namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQLite.ConversionScripts.Citavi6
{
    /// <summary>
    /// Creates the _temp tables of 5.8.6 with SortFullName (and UniqueFullName for the keyed entities).
    /// </summary>
    public class KeyedEntitiesTables_SortFullName_UniqueFullName : KeyedEntitiesTables_SortFullName_UniqueFullNameBase
    {
        public virtual string TransformText()
        {
            this.Write(@"CREATE TABLE KnowledgeItem_temp (
    ID GUID CONSTRAINT PK_KnowledgeItem PRIMARY KEY,
    CreatedBy TEXT,
    CreatedByUserId TEXT,
    CreatedOn DATETIME,
    ModifiedBy TEXT,
    ModifiedByUserId TEXT,
    ModifiedOn DATETIME,
    Address TEXT,
    CoreStatement TEXT,
    CoreStatementUpdateType INT NOT NULL CONSTRAINT DF_Keyword_CoreStatementUpdateType DEFAULT 0,
    ImageDescription TEXT,
    KnowledgeItemType INT NOT NULL CONSTRAINT DF_KnowledgeItem_KnowledgeItemType DEFAULT 0,
    PageRange TEXT,
    QuotationIndex INT,
    QuotationType INT NOT NULL CONSTRAINT DF_KnowledgeItem_QuotationType DEFAULT 0,
    ReferenceID GUID,
    Relevance INT NOT NULL CONSTRAINT DF_KnowledgeItem_Relevance DEFAULT 0,
    [Text] TEXT,
    TextFormatted TEXT,
    TextComplexity TINYINT CONSTRAINT DF_KnowledgeItem_TextComplexity DEFAULT 0,
    TextSourceTextFormat INT CONSTRAINT DF_KnowledgeItem_TextSourceTextFormat DEFAULT 0,
    ReservedData TEXT,
    SortFullName TEXT);

CREATE TABLE [Group_temp] (
    ID GUID CONSTRAINT PK_Group PRIMARY KEY,
    CreatedBy TEXT,
    CreatedByUserId TEXT,
    CreatedOn DATETIME,
    ModifiedBy TEXT,
    ModifiedByUserId TEXT,
    ModifiedOn DATETIME,
    DisplayType INT NOT NULL CONSTRAINT DF_Group_DisplayType DEFAULT 0,
    [Name] TEXT,
    Notes TEXT,
    ReservedData TEXT,
    SortFullName TEXT,
    UniqueFullName TEXT NOT NULL);

CREATE TABLE Keyword_temp (
    ID GUID CONSTRAINT PK_Keyword PRIMARY KEY,
    CreatedBy TEXT,
    CreatedByUserId TEXT,
    CreatedOn DATETIME,
    ModifiedBy TEXT,
    ModifiedByUserId TEXT,
    ModifiedOn DATETIME,
    [Name] TEXT,
    Notes TEXT,
    [Protected] BOOL NOT NULL CONSTRAINT DF_Keyword_Protected DEFAULT false,
    ReservedData TEXT,
    SortFullName TEXT,
    UniqueFullName TEXT NOT NULL);

CREATE TABLE Library_temp (
    ID GUID CONSTRAINT PK_Library PRIMARY KEY,
    CreatedBy TEXT,
    CreatedByUserId TEXT,
    CreatedOn DATETIME,
    ModifiedBy TEXT,
    ModifiedByUserId TEXT,
    ModifiedOn DATETIME,
    Abbreviation TEXT,
    [Name] TEXT,
    Notes TEXT,
    Priority INT,
    ReservedData TEXT,
    SortFullName TEXT,
    UniqueFullName TEXT NOT NULL);

CREATE TABLE Periodical_temp (
    ID GUID CONSTRAINT PK_Periodical PRIMARY KEY,
    CreatedBy TEXT,
    CreatedByUserId TEXT,
    CreatedOn DATETIME,
    ModifiedBy TEXT,
    ModifiedByUserId TEXT,
    ModifiedOn DATETIME,
    ISSN TEXT,
    [Name] TEXT,
    Notes TEXT,
    [Protected] BOOL NOT NULL CONSTRAINT DF_Periodical_Protected DEFAULT false,
    StandardAbbreviation TEXT,
    UserAbbreviation1 TEXT,
    UserAbbreviation2 TEXT,
    eISSN TEXT,
    ReservedData TEXT,
    SortFullName TEXT,
    UniqueFullName TEXT NOT NULL);

CREATE TABLE Person_temp (
    ID GUID CONSTRAINT PK_Person PRIMARY KEY,
    CreatedBy TEXT,
    CreatedByUserId TEXT,
    CreatedOn DATETIME,
    ModifiedBy TEXT,
    ModifiedByUserId TEXT,
    ModifiedOn DATETIME,
    Abbreviation TEXT,
    FirstName TEXT,
    LastName TEXT,
    LastNameForSorting TEXT,
    MiddleName TEXT,
    Notes TEXT,
    Prefix TEXT,
    [Protected] BOOL NOT NULL CONSTRAINT DF_Person_Protected DEFAULT false,
    Sex INT NOT NULL CONSTRAINT DF_Person_Sex DEFAULT 0,
    Suffix TEXT,
    Title TEXT,
    ReservedData TEXT,
    SortFullName TEXT,
    UniqueFullName TEXT NOT NULL);

CREATE TABLE Publisher_temp (
    ID GUID CONSTRAINT PK_Publisher PRIMARY KEY,
    CreatedBy TEXT,
    CreatedByUserId TEXT,
    CreatedOn DATETIME,
    ModifiedBy TEXT,
    ModifiedByUserId TEXT,
    ModifiedOn DATETIME,
    [Name] TEXT,
    Notes TEXT,
    [Protected] BOOL NOT NULL CONSTRAINT DF_Publisher_Protected DEFAULT false,
    ReservedData TEXT,
    SortFullName TEXT,
    UniqueFullName TEXT NOT NULL);

CREATE TABLE SeriesTitle_temp (
    ID GUID CONSTRAINT PK_SeriesTitle PRIMARY KEY,
    CreatedBy TEXT,
    CreatedByUserId TEXT,
    CreatedOn DATETIME,
    ModifiedBy TEXT,
    ModifiedByUserId TEXT,
    ModifiedOn DATETIME,
    [Name] TEXT,
    Notes TEXT,
    [Protected] BOOL NOT NULL CONSTRAINT DF_SeriesTitle_Protected DEFAULT false,
    StandardAbbreviation TEXT,
    UserAbbreviation1 TEXT,
    UserAbbreviation2 TEXT,
    ReservedData TEXT,
    SortFullName TEXT,
    UniqueFullName TEXT NOT NULL);
");
            return this.GenerationEnvironment.ToString();
        }
    }
}
