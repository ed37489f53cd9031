namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQLite.ConversionScripts.Citavi6
{
    /// <summary>
    /// Creates the ReferenceTranslator table of 5.8.2 with its indexes.
    /// </summary>
    public class ReferenceTranslatorTable : ReferenceTranslatorTableBase
    {
        public virtual string TransformText()
        {
            this.Write(@"CREATE TABLE ReferenceTranslator (
    ReferenceID GUID,
    PersonID GUID,
    [Index] INT,
    PRIMARY KEY (ReferenceID,
    PersonID,
    [Index]));

CREATE INDEX IF NOT EXISTS [IDX_ReferenceTranslator_ReferenceIndex] ON [ReferenceTranslator] (
    [ReferenceID], 
    [Index]);

CREATE INDEX IF NOT EXISTS [IDX_ReferenceTranslator_Person] ON [ReferenceTranslator] (
    [PersonID]);
");
            return this.GenerationEnvironment.ToString();
        }
    }
}
