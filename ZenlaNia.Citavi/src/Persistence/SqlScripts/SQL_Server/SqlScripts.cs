namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DropSqlServerProjectFullTextSearch : DropSqlServerProjectFullTextSearchBase
    {
        public virtual string TransformText()
        {
            this.Write("\r\n");
            string schemaName = Microsoft.Data.SqlClient.SqlCommandExtensions.QuoteName(SchemaName);
            
            this.Write("\r\nset nocount on;\r\n\r\ndeclare @P nvarchar(200) = \'");
            
            this.Write(schemaName.Replace("'", "''"));
            
            this.Write(".[Location]\';\r\nif (select columnproperty(object_id(@P), \'FullText\', \'IsFulltextInde" +
                    "xed\')) = 1\r\ndrop fulltext index on ");
            
            this.Write(schemaName);
            
            this.Write(".[Location];\r\n\r\nset @P = \'");
            
            this.Write(SchemaName.Replace("'", "''"));
            
            this.Write("\';\r\nif (select count(*) from information_schema.columns\r\n    where table_schema = @" +
                    "P and table_name = \'Location\' and column_name = \'FullText\') = 1\r\nbegin\r\n    alte" +
                    "r table ");
            
            this.Write(schemaName);
            
            this.Write(".[Location] drop column [FullText];\r\n    alter table ");
            
            this.Write(schemaName);
            
            this.Write(".[Location] drop column [FullTextExtractionResult];\r\n    alter table ");
            
            this.Write(schemaName);
            
            this.Write(".[Location] drop column [FullTextExtractionInfo];\r\nend");
            return this.GenerationEnvironment.ToString();
        }

        public DropSqlServerProjectFullTextSearch(string schemaName)
        {
            this.SchemaName = schemaName;
        }

        public string SchemaName { get; private set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class FetchProjectFullTextExtractions : FetchProjectFullTextExtractionsBase
    {
        public virtual string TransformText()
        {
            this.Write("\r\n");
            string schemaName = Microsoft.Data.SqlClient.SqlCommandExtensions.QuoteName(SchemaName);
            
            this.Write("\r\nselect\r\n(\r\n\tselect count(ID) from ");
            
            this.Write(schemaName);
            
            this.Write(".Location\r\n\twhere\r\n\t\tLocationType = 0 and \r\n\t\tFullTextExtractionResult is null\r" +
                    "\n) as None,\r\n(\r\n\tselect count(ID) from ");
            
            this.Write(schemaName);
            
            this.Write(".Location\r\n\twhere \r\n\t\tLocationType = 0 and \r\n\t\t(FullTextExtractionResult = \'Manual\'" +
                    " or FullTextExtractionResult = \'Success\')\r\n) as Success,\r\n(\r\n\tselect count(ID) fro" +
                    "m ");
            
            this.Write(schemaName);
            
            this.Write(".Location\r\n\twhere \r\n\t\tLocationType = 0 and \r\n\t\t(FullTextExtractionResult = \'NoLocal" +
                    "File\' or FullTextExtractionResult = \'FileFormatNotExtractable\')\r\n) as NotExtractab" +
                    "le,\r\n(\r\n\tselect count(ID) from ");
            
            this.Write(schemaName);
            
            this.Write(".Location\r\n\twhere \r\n\t\tLocationType = 0 and \r\n\t\t(FullTextExtractionResult is not null and\r\n" +
                    "\t\tFullTextExtractionResult != \'Manual\' and\r\n" +
                    "\t\tFullTextExtractionResult != \'Success\' and\r\n" +
                    "\t\tFullTextExtractionResult != \'NoLocalFile\' and\r\n" +
                    "\t\tFullTextExtractionResult != \'FileFormatNotExtractable\')\r\n" +
                    ") as Error\r\n");
            return this.GenerationEnvironment.ToString();
        }

        public FetchProjectFullTextExtractions(string schemaName)
        {
            this.SchemaName = schemaName;
        }

        public string SchemaName { get; private set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class SetMultiUserMode : SetMultiUserModeBase
    {
        public virtual string TransformText()
        {
            this.Write("\r\n");
            string databaseName = Microsoft.Data.SqlClient.SqlCommandExtensions.QuoteName(DatabaseName);
            
            this.Write("\r\n-- Change database back to \"multi-user mode\"\r\nALTER DATABASE ");
            
            this.Write(databaseName);
            
            this.Write(" SET MULTI_USER;\r\nGO\r\n\r\n-- Re-enable asynchronous auto statistics\r\nDECLARE @AutoUp" +
                    "dateStatsAsync AS BIT;\r\nSELECT @AutoUpdateStatsAsync = [AsyncAutoStats] from ##Orig" +
                    "inalState;\r\nIF (@AutoUpdateStatsAsync = 1) BEGIN\r\n    ALTER DATABASE ");
            
            this.Write(databaseName);
            
            this.Write(" SET AUTO_UPDATE_STATISTICS_ASYNC ON;\r\nEND\r\nGO\r\n\r\n-- Drop temporary table \"##O" +
                    "riginalState\" table\r\nIF OBJECT_ID(\'tempdb.dbo.##OriginalState\', \'U\') IS NOT NULL " +
                    "BEGIN\r\n    DROP TABLE ##OriginalState; \r\nEND");
            return this.GenerationEnvironment.ToString();
        }

        public SetMultiUserMode(string databaseName)
        {
            this.DatabaseName = databaseName;
        }

        public string DatabaseName { get; private set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class SetSingleUserMode : SetSingleUserModeBase
    {
        public virtual string TransformText()
        {
            this.Write("\r\n");
            string databaseName = Microsoft.Data.SqlClient.SqlCommandExtensions.QuoteName(DatabaseName);
            
            this.Write("\r\n-- Drop temporary table \"##OriginalState\" table\r\n" +
                    "IF OBJECT_ID(\'tempdb.dbo.##OriginalState\', \'U\') IS NOT NULL BEGIN\r\n" +
                    "    DROP TABLE ##OriginalState; \r\n" +
                    "END\r\n" +
                    "GO\r\n" +
                    "\r\n" +
                    "-- Create temporary table \"##OriginalState\"\r\n" +
                    "CREATE TABLE ##OriginalState([AsyncAutoStats] [BIT] NOT NULL);\r\n" +
                    "GO\r\n" +
                    "\r\n" +
                    "-- Fill in \"AutoUpdateStatsAsync\" in temp table\r\n" +
                    "DECLARE @AutoUpdateStatsAsync AS BIT;\r\n" +
                    "declare @DatabaseName nvarchar(200) = \'");
            
            this.Write(DatabaseName.Replace("'", "''"));
            
            this.Write("\';\r\nSELECT @AutoUpdateStatsAsync = CASE WHEN (is_auto_update_stats_on = 0) THEN" +
                    " 0 ELSE CASE WHEN (is_auto_update_stats_async_on = 0) THEN 0 ELSE 1 END END\r\nFRO" +
                    "M sys.databases WHERE name = @DatabaseName;\r\nINSERT INTO ##OriginalState ([AsyncAu" +
                    "toStats]) SELECT @AutoUpdateStatsAsync;\r\n\r\n-- Disable \"AutoUpdateStatsAsync\"\r\nIF (@A" +
                    "utoUpdateStatsAsync = 1) BEGIN\r\n    ALTER DATABASE ");
            
            this.Write(databaseName);
            
            this.Write(" SET AUTO_UPDATE_STATISTICS_ASYNC OFF;\r\nEND\r\nGO\r\n\r\n-- Change database to \"single-u" +
                    "ser mode\"\r\nUSE master;\r\nGO\r\nALTER DATABASE ");
            
            this.Write(databaseName);
            
            this.Write(" SET SINGLE_USER\r\nWITH ROLLBACK IMMEDIATE;\r\nGO\r\nUSE ");
            
            this.Write(databaseName);
            return this.GenerationEnvironment.ToString();
        }

        public SetSingleUserMode(string databaseName)
        {
            this.DatabaseName = databaseName;
        }

        public string DatabaseName { get; private set; }
    }
}
