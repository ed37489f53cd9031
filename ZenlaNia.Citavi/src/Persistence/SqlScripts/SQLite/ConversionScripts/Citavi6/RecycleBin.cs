namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQLite.ConversionScripts.Citavi6
{
    /// <summary>
    /// Creates the RecycleBin and RecycleBinConstraint tables.
    /// </summary>
    public class RecycleBin : RecycleBinBase
    {
        public virtual string TransformText()
        {
            this.Write(@"CREATE TABLE RecycleBin (
    ID GUID CONSTRAINT PK_RecycleBin PRIMARY KEY,
    ParentID GUID,
    DeletionDate DATETIME NOT NULL,
    DeletedBy TEXT NOT NULL,
    Description TEXT NOT NULL,
    EntityType INT NOT NULL,
    JsonCompressed TEXT NOT NULL);

CREATE TABLE RecycleBinConstraint (
    Version INTEGER CONSTRAINT PK_RecycleBinConstraint PRIMARY KEY);
");
            return this.GenerationEnvironment.ToString();
        }
    }
}
