namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQLite.ConversionScripts.Citavi6
{
    /// <summary>
    /// Creates KnowledgeItem_temp as KnowledgeItem stood in 5.8.1: TextComplexity in place of TextIsComplex.
    /// </summary>
    public class KnowledgeItemTable : KnowledgeItemTableBase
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
    ReservedData TEXT);
");
            return this.GenerationEnvironment.ToString();
        }
    }
}
