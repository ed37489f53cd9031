namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQLite
{
    /// <summary>
    /// Sets up the full-text index file that lies next to a SQLite project: the full text of each
    /// location with how it was extracted, the same data a DbServer project keeps in its Location
    /// table, searchable through SQLite's full-text module.
    /// </summary>
    public class SetupSQLiteFullTextSearch : SetupSQLiteFullTextSearchBase
    {
        public virtual string TransformText()
        {
            this.Write(@"CREATE VIRTUAL TABLE LocationFullText USING fts4(
    LocationID,
    FullText,
    FullTextExtractionResult,
    FullTextExtractionInfo,
    notindexed=LocationID,
    notindexed=FullTextExtractionResult,
    notindexed=FullTextExtractionInfo);
");
            return this.GenerationEnvironment.ToString();
        }
    }
}
