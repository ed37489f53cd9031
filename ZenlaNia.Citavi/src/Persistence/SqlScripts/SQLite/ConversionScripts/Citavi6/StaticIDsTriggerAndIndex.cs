namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQLite.ConversionScripts.Citavi6
{
    /// <summary>
    /// The indexes and cascade triggers of the tables rebuilt in 5.8.7.
    /// </summary>
    public class StaticIDsTriggerAndIndex : StaticIDsTriggerAndIndexBase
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

CREATE INDEX IF NOT EXISTS [IDX_Reference_ID] ON [Reference] (
    [ID]);

CREATE INDEX IF NOT EXISTS [IDX_Reference_Periodical] ON [Reference] (
    [PeriodicalID]);

CREATE INDEX IF NOT EXISTS [IDX_Reference_SeriesTitle] ON [Reference] (
    [SeriesTitleID]);

CREATE TRIGGER IF NOT EXISTS Reference_CascadeDelete 
    AFTER DELETE ON Reference 
    FOR EACH ROW 
    BEGIN 
        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
        DELETE FROM KnowledgeItem WHERE ReferenceID = OLD.ID; 
        DELETE FROM Location WHERE ReferenceID = OLD.ID; 
        DELETE FROM ReferenceAuthor WHERE ReferenceID = OLD.ID; 
		DELETE FROM ReferenceTranslator WHERE ReferenceID = OLD.ID; 
        DELETE FROM ReferenceCategory WHERE ReferenceID = OLD.ID; 
        DELETE FROM ReferenceCollaborator WHERE ReferenceID = OLD.ID; 
        DELETE FROM ReferenceEditor WHERE ReferenceID = OLD.ID; 
        DELETE FROM ReferenceGroup WHERE ReferenceID = OLD.ID; 
        DELETE FROM ImportGroupReference WHERE ReferenceID = OLD.ID; 
        DELETE FROM ReferenceKeyword WHERE ReferenceID = OLD.ID; 
        DELETE FROM ReferenceOrganization WHERE ReferenceID = OLD.ID; 
        DELETE FROM ReferenceOthersInvolved WHERE ReferenceID = OLD.ID; 
        DELETE FROM ReferencePublisher WHERE ReferenceID = OLD.ID; 
        DELETE FROM ReferenceReference WHERE ParentReferenceID = OLD.ID OR ChildReferenceID = OLD.ID; 
        DELETE FROM TaskItem WHERE ReferenceID = OLD.ID; 
    END;

CREATE TRIGGER IF NOT EXISTS Category_CascadeDelete 
    AFTER DELETE ON Category 
    FOR EACH ROW 
    BEGIN 
        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
        DELETE FROM KnowledgeItemCategory WHERE CategoryID = OLD.ID; 
        DELETE FROM ReferenceCategory WHERE CategoryID = OLD.ID; 
        DELETE FROM CategoryCategory WHERE ParentCategoryID = OLD.ID OR SubcategoryID = OLD.ID; 
    END;
");
            return this.GenerationEnvironment.ToString();
        }
    }
}
