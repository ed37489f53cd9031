namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQLite.ConversionScripts.Citavi6
{
    /// <summary>
    /// The indexes and the cascade trigger of Reference without SequenceNumber.
    /// </summary>
    public class ReferenceTableTriggerAndIndex_DropSequenceNumber : ReferenceTableTriggerAndIndex_DropSequenceNumberBase
    {
        public virtual string TransformText()
        {
            this.Write(@"CREATE INDEX IF NOT EXISTS [IDX_Reference_ID] ON [Reference] (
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
");
            return this.GenerationEnvironment.ToString();
        }
    }
}
