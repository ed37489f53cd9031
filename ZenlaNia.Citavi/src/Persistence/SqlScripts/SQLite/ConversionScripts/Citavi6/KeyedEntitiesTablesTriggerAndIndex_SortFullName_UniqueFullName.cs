namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQLite.ConversionScripts.Citavi6
{
    /// <summary>
    /// The unique UniqueFullName indexes and the cascade triggers of the tables rebuilt in 5.8.6.
    /// </summary>
    public class KeyedEntitiesTablesTriggerAndIndex_SortFullName_UniqueFullName : KeyedEntitiesTablesTriggerAndIndex_SortFullName_UniqueFullNameBase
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

CREATE UNIQUE INDEX IF NOT EXISTS [IDX_Group_UniqueFullName] ON [Group](
	[UniqueFullName]);

CREATE UNIQUE INDEX IF NOT EXISTS [IDX_Keyword_UniqueFullName] ON [Keyword](
	[UniqueFullName]);

CREATE UNIQUE INDEX IF NOT EXISTS [IDX_Library_UniqueFullName] ON [Library](
	[UniqueFullName]);

CREATE UNIQUE INDEX IF NOT EXISTS [IDX_Periodical_UniqueFullName] ON [Periodical](
	[UniqueFullName]);

CREATE UNIQUE INDEX IF NOT EXISTS [IDX_Person_UniqueFullName] ON [Person](
	[UniqueFullName]);

CREATE UNIQUE INDEX IF NOT EXISTS [IDX_Publisher_UniqueFullName] ON [Publisher](
	[UniqueFullName]);

CREATE UNIQUE INDEX IF NOT EXISTS [IDX_SeriesTitle_UniqueFullName] ON [SeriesTitle](
	[UniqueFullName]);

CREATE TRIGGER IF NOT EXISTS Group_CascadeDelete 
    AFTER DELETE ON [Group] 
    FOR EACH ROW 
    BEGIN
        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
        DELETE FROM ReferenceGroup WHERE GroupID = OLD.ID; 
        DELETE FROM KnowledgeItemGroup WHERE GroupID = OLD.ID; 
    END;

CREATE TRIGGER IF NOT EXISTS Keyword_CascadeDelete 
    AFTER DELETE ON Keyword 
    FOR EACH ROW 
    BEGIN 
        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
        DELETE FROM ReferenceKeyword WHERE KeywordID = OLD.ID; 
        DELETE FROM KnowledgeItemKeyword WHERE KeywordID = OLD.ID; 
    END;

CREATE TRIGGER IF NOT EXISTS Library_CascadeDeleteAndSetNull 
    AFTER DELETE ON Library 
    FOR EACH ROW 
    BEGIN 
        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
        UPDATE Location SET LibraryID = NULL WHERE LibraryID = OLD.ID; 
    END;

CREATE TRIGGER IF NOT EXISTS Periodical_CascadeDeleteAndSetNull 
    AFTER DELETE ON Periodical 
    FOR EACH ROW 
    BEGIN 
        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
        UPDATE Reference SET PeriodicalID = NULL WHERE PeriodicalID = OLD.ID; 
    END;

CREATE TRIGGER IF NOT EXISTS Person_CascadeDelete 
    AFTER DELETE ON Person 
    FOR EACH ROW 
    BEGIN 
        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
        DELETE FROM ReferenceAuthor WHERE PersonID = OLD.ID; 
		DELETE FROM ReferenceTranslator WHERE PersonID = OLD.ID;
        DELETE FROM ReferenceCollaborator WHERE PersonID = OLD.ID; 
        DELETE FROM ReferenceEditor WHERE PersonID = OLD.ID; 
        DELETE FROM ReferenceOrganization WHERE PersonID = OLD.ID; 
        DELETE FROM ReferenceOthersInvolved WHERE PersonID = OLD.ID; 
        DELETE FROM SeriesTitleEditor WHERE PersonID = OLD.ID; 
    END;

CREATE TRIGGER IF NOT EXISTS Publisher_CascadeDelete 
    AFTER DELETE ON Publisher 
    FOR EACH ROW 
    BEGIN 
        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
        DELETE FROM ReferencePublisher WHERE PublisherID = OLD.ID; 
    END;

CREATE TRIGGER IF NOT EXISTS SeriesTitle_CascadeDeleteAndSetNull 
    AFTER DELETE ON SeriesTitle 
    FOR EACH ROW 
    BEGIN 
        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
        UPDATE Reference SET SeriesTitleID = NULL WHERE SeriesTitleID = OLD.ID; 
        DELETE FROM SeriesTitleEditor WHERE SeriesTitleID = OLD.ID; 
    END;
");
            return this.GenerationEnvironment.ToString();
        }
    }
}
