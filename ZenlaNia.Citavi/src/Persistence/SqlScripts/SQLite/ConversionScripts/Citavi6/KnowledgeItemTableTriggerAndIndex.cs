namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQLite.ConversionScripts.Citavi6
{
    /// <summary>
    /// The index and the cascade trigger of KnowledgeItem.
    /// </summary>
    public class KnowledgeItemTableTriggerAndIndex : KnowledgeItemTableTriggerAndIndexBase
    {
        public virtual string TransformText()
        {
            this.Write(@"CREATE INDEX IF NOT EXISTS [IDX_KnowledgeItem_Reference] ON [KnowledgeItem](
    [ReferenceID], 
    [QuotationIndex]);

CREATE TRIGGER IF NOT EXISTS KnowledgeItem_CascadeDelete 
    AFTER DELETE ON KnowledgeItem 
    FOR EACH ROW 
    BEGIN 
        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
        DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; 
        DELETE FROM KnowledgeItemGroup WHERE KnowledgeItemID = OLD.ID; 
        DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemID = OLD.ID; 
    END;
");
            return this.GenerationEnvironment.ToString();
        }
    }
}
