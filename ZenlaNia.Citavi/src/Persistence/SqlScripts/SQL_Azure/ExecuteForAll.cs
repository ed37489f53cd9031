namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	
	#line 1 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
using System;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence.SqlScripts;

#line default
#line hidden
	
	#line 1 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
using System.Linq;
using System.Collections.Generic;

#line default
#line hidden
	
	#line 2 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
using Environment = System.Environment;

#line default
#line hidden
	
	#line 10 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"

#line default
#line hidden
	
	#line 9 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"

#line default
#line hidden
	
	#line 7 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"

#line default
#line hidden
	
	#line 14 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"

#line default
#line hidden
	
	#line 13 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"

#line default
#line hidden
	
	#line 1 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
using ZenlaNia.Citavi.Persistence.SqlScripts;

#line default
#line hidden
	
	#line 11 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"

#line default
#line hidden
    
	#line 18 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class ExecuteForAll : ExecuteForAllBase
	{
        
        #line default
        #line hidden
        #region 构造函数
        
        
        #line 9 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
        public ExecuteForAll(string changeset, string executeForAllType, string linqTraceString, string targetId, string schema, string hasLabelKey, string hasLabelValue, string orderBy, CloudProjectSubset subset)
        {
            Changeset = changeset;
            ExecuteForAllType = executeForAllType;
            LinqTraceString = linqTraceString;
            TargetId = targetId;
            Schema = schema;
            HasLabelKey = hasLabelKey ?? "HasLabel1";
            HasLabelValue = hasLabelValue??"0";
            Subset = subset;
            OrderBy = orderBy;
        }
        
        #line default
        #line hidden
        #endregion
        #region 属性
        public string Changeset { get; private set; }
        public string ExecuteForAllType { get; private set; }
        public string HasLabelKey { get; private set; }
        public string HasLabelValue { get; private set; }
        public string LinqTraceString { get; private set; }
        public string OrderBy
        {
            get;
            set;
        }
        public string Schema { get; set; }
        public CloudProjectSubset Subset
        {
            get;
            set;
        }
        public string TargetId { get; private set; }
        #endregion
        #region 方法
        public string GetOrderBy()
        {
            List<string> propertyNames = TableDescriptor.GetSubsetTableFieldDescriptors(Subset, false, false)
                .Select(i => i.FieldName.ToString()).ToList();

            if (Subset == CloudProjectSubset.KnowledgeItemEdit) 
            {
               propertyNames.Add("KnowledgeItemIndex");
            }

            string defaultSort = "";

            var orderByValues = DbCommandHelper.GetOrderByValues(OrderBy, propertyNames, defaultSort);

            if (!string.IsNullOrEmpty(orderByValues.Item1))
            {
                return $"ORDER BY b.{orderByValues.Item1} {orderByValues.Item2}";
            }
            
            return null;

        }

        private static string IntegerLiteral(string value)
        {
            return long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        
        public virtual string TransformText()
        {
            this.Write("\r\n\r\n--variables declarations\r\nDECLARE @IdsTable Table(ID uniqueidentifier, sor" +
                    "tOrder int IDENTITY(0, 1));\r\nDECLARE @AllIdsTable Table(ID uniqueidentifier, sort" +
                    "Order int IDENTITY(0, 1));\r\nDECLARE @EntityName varchar(100);\r\nDECLARE @Updated" +
                    "Fields varchar(100);\r\nDECLARE @TargetIdString varchar(50) = \'");
            
            #line 61 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(TargetId?.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write("\';\nDECLARE @ExecuteForAllType int = ");
            
            #line 62 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
                Write(IntegerLiteral(ExecuteForAllType)); 
            
            #line default
            #line hidden
            this.Write(";\nDECLARE @ChangeType int = 1;\nDECLARE @Changeset bigint = ");
            
            #line 63 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
               Write(IntegerLiteral(Changeset)); 
            
            #line default
            #line hidden
            this.Write(";\r\nDECLARE @TargetId uniqueidentifier;\r\n\r\nDECLARE @ReferenceIdsTable GarvetroFunct" +
                    "ions.IDTable;\r\nDECLARE @TempIdTable GarvetroFunctions.IDTable;\r\nDECLARE @tasksCount" +
                    " int;\r\nDECLARE @RowsLeftCount int;\r\nDECLARE @TempKnowledgeItemKeywords Table (Kn" +
                    "owledgeItemID uniqueidentifier, KeywordID uniqueidentifier, KnowledgeItemIndex in" +
                    "t IDENTITY(0, 1));\r\nDECLARE @TempKnowledgeItemCategories Table (KnowledgeItemID un" +
                    "iqueidentifier, CategoryID uniqueidentifier, KnowledgeItemIndex int IDENTITY(0, 1" +
                    "));\r\nDECLARE @TempIndex int;\r\nDECLARE @I int;\r\nDECLARE @Counter int;\r\nDECLARE @Temp" +
                    "Id uniqueidentifier;\r\n\r\n-- Get concerned IDs from related table based on operation\r\n" +
                    "\r\nIF @ExecuteForAllType = 1  --\'ReferencesAssignKeyword\'\r\nOR @ExecuteForAllType =" +
                    " 17 --\'ReferencesAssignGroup\' \r\nOR @ExecuteForAllType = 2  --\'ReferencesAssignCatego" +
                    "ry\' \r\nOR @ExecuteForAllType = 3  --\'ReferencesAssignTaskItem\' \r\nOR @ExecuteForAllType" +
                    " = 4  --\'ReferencesDelete\'\r\nOR @ExecuteForAllType = 20 --\'ReferenceSetLabel\'\r\nBEGIN\r" +
                    "\n\tSET @EntityName = \'Reference\';\r\n\t\r\n\tINSERT INTO \r\n\t\t@AllIdsTable \r\n\tSELECT" +
                    "  \r\n\t\ta.ID \r\n\tFROM \r\n\t\t[");

#line 97 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
       Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Reference] (nolock) a \n\tINNER JOIN \n\t\t(");

#line 98 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
         Write(LinqTraceString);

#line default
#line hidden
            this.Write(") b \n\tON\t\n\t\ta.ID = b.ID\n\t");

#line 99 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
Write(GetOrderBy());

#line default
#line hidden
            this.Write(";\r\nend\r\n\r\nIF @ExecuteForAllType = 5  --\'KnowledgeItemsAssignKeyword\'\r\nOR @Exec" +
                    "uteForAllType = 19 --\'KnowledgeItemsAssignGroup\' \r\nOR @ExecuteForAllType = 6  --\'K" +
                    "nowledgeItemsAssignCategory\' \r\nOR @ExecuteForAllType = 7  --\'KnowledgeItemsDelet" +
                    "e\'\r\nBEGIN\r\n\tSET @EntityName = \'KnowledgeItem\';\r\n\t\r\n\tINSERT INTO \r\n\t\t@AllIds" +
                    "Table \r\n\tSELECT\r\n\t\ta.ID \r\n\tFROM \r\n\t\t[");

#line 129 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
   Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItem] (nolock) a \n\tINNER JOIN \n\t\t(");

#line 130 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(LinqTraceString);

#line default
#line hidden
            this.Write(") b \n\tON\n\t\ta.ID = b.ID\n\t");

#line 131 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
Write(GetOrderBy());

#line default
#line hidden
            this.Write(";\r\nEND\r\n\r\nIF @ExecuteForAllType = 5  --\'KnowledgeItemsAssignKeyword\'\r\nAND @Targe" +
                    "tIdString = \'None\'\r\nBEGIN\r\n\tSET @EntityName = \'Keyword\';\r\n\t\r\n\tINSERT INTO\r\n\t\t@T" +
                    "empIdTable\r\n\tSELECT\r\n\t\t[ID]\r\n\tFROM\r\n\t\t@AllIdsTable;\r\n\r\n\tDELETE FROM @AllIdsTab" +
                    "le;\r\n\r\n\tINSERT INTO \r\n\t\t@AllIdsTable \r\n\tSELECT DISTINCT\r\n\t\ta.KeywordID \r\n\tFROM \r" +
                    "\n\t\t[");

#line 148 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
   Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItemKeyword] (nolock) a \r\n\tINNER JOIN \r\n\t\t@TempIdTable b\r\n\tON\r\n\t\ta" +
                    ".KnowledgeItemID = b.ID;\r\n\r\n\tDELETE FROM @TempIdTable;\r\nEND\r\nELSE IF @ExecuteFo" +
                    "rAllType = 6  --\'KnowledgeItemsAssignCategory\'\r\nAND @TargetIdString = \'None\'\r\nBEGI" +
                    "N\r\n\tSET @EntityName = \'Category\';\r\n\t\r\n\tINSERT INTO\r\n\t\t@TempIdTable\r\n\tSELECT\r\n" +
                    "\t\t[ID]\r\n\tFROM\r\n\t\t@AllIdsTable;\r\n\r\n\tDELETE FROM @AllIdsTable;\r\n\r\n\tINSERT INTO" +
                    " \r\n\t\t@AllIdsTable \r\n\tSELECT DISTINCT\r\n\t\ta.CategoryID \r\n\tFROM \r\n\t\t[");

#line 169 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
   Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItemCategory] (nolock) a \r\n\tINNER JOIN \r\n\t\t@TempIdTable b\r\n\tON\r\n\t\t" +
                    "a.KnowledgeItemID = b.ID;\r\n\r\n\tDELETE FROM @TempIdTable;\r\nEND\r\n\r\nIF @ExecuteFor" +
                    "AllType = 8 --\'TaskItemsDelete\'\r\nBEGIN\r\n\tSET @EntityName = \'TaskItem\';\r\n\t\r\n\tINS" +
                    "ERT INTO \r\n\t\t@AllIdsTable \r\n\tSELECT \r\n\t\ta.ID \r\n\tFROM \r\n\t\t[");

#line 206 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
   Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[TaskItem] (nolock) a \n\tINNER JOIN \n\t\t(");

#line 207 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(LinqTraceString);

#line default
#line hidden
            this.Write(") b \n\tON \n\t\ta.ID = b.ID;\nEND\n\nIF @ExecuteForAllType = 10 --\'KeywordsDelete\'\nBE" +
                    "GIN\n\tSET @EntityName = \'Keyword\';\n\t\n\tINSERT INTO \n\t\t@AllIdsTable \n\tSELECT \n\t\ta" +
                    ".ID \n\tFROM \n\t\t[");

#line 217 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Keyword] (nolock) a \n\tINNER JOIN \n\t\t(");

#line 218 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(LinqTraceString);

#line default
#line hidden
            this.Write(") b \n\tON a.ID = b.ID;\nEND\n\nIF @ExecuteForAllType = 18 --\'GroupsDelete\'\nBEGIN\n\tS" +
                    "ET @EntityName = \'Group\';\n\t\n\tINSERT INTO \n\t\t@AllIdsTable \n\tSELECT \n\t\ta.ID \n\tFRO" +
                    "M \n\t\t[");

#line 228 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Group] (nolock) a \n\tINNER JOIN \n\t\t(");

#line 229 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(LinqTraceString);

#line default
#line hidden
            this.Write(") b \n\tON \n\t\ta.ID = b.ID;\nEND\n\nIF @ExecuteForAllType = 12 --\'PersonsDelete\'\nBE" +
                    "GIN\n\tSET @EntityName = \'Person\';\n\t\n\tINSERT INTO \n\t\t@AllIdsTable \n\tSELECT \n\t\ta.I" +
                    "D \n\tFROM \n\t\t[");

#line 239 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Person] (nolock) a \n\tINNER JOIN \n\t\t(");

#line 240 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(LinqTraceString);

#line default
#line hidden
            this.Write(") b \n\tON \n\t\ta.ID = b.ID;\nEND\n\nIF @ExecuteForAllType = 13 --\'PublishersDelete\'\nbeg" +
                    "in\n\tSET @EntityName = \'Publisher\';\n\t\n\tINSERT INTO \n\t\t@AllIdsTable \n\tSELECT \n\t\ta.I" +
                    "D \n\tFROM \n\t\t[");

#line 252 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Publisher] (nolock) a \n\tINNER JOIN \n\t\t(");

#line 253 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(LinqTraceString);

#line default
#line hidden
            this.Write(") b \n\tON \n\t\ta.ID = b.ID;\nend\n\nIF @ExecuteForAllType = 11 --\'PeriodicalsDele" +
                    "te\'\nBEGIN\n\tSET @EntityName = \'Periodical\';\n\t\n\tINSERT INTO \n\t\t@AllIdsTable \n\tSELE" +
                    "CT \n\t\ta.ID \n\tFROM \n\t\t[");

#line 264 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Periodical] (nolock) a \n\tINNER JOIN \n\t\t(");

#line 265 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(LinqTraceString);

#line default
#line hidden
            this.Write(") b \n\tON \n\t\ta.ID = b.ID;\nEND\n\nIF @ExecuteForAllType = 14 --\'SeriesTitlesDele" +
                    "te\'\nBEGIN\n\tSET @EntityName = \'SeriesTitle\';\n\t\n\tINSERT INTO \n\t\t@AllIdsTable \n\tSE" +
                    "LECT \n\t\ta.ID \n\tFROM \n\t\t[");

#line 276 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[SeriesTitle] (nolock) a \n\tINNER JOIN \n\t\t(");

#line 277 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(LinqTraceString);

#line default
#line hidden
            this.Write(") b \n\tON \n\t\ta.ID = b.ID;\nEND\n\nIF @ExecuteForAllType = 15 --\'LibrariesDelet" +
                    "e\'\nBEGIN\n\tSET @EntityName = \'Library\';\n\t\n\tINSERT INTO \n\t\t@AllIdsTable \n\tSELECT " +
                    "\n\t\ta.ID \n\tFROM \n\t\t[");

#line 288 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Library] (nolock) a \n\tINNER JOIN \n\t\t(");

#line 289 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(LinqTraceString);

#line default
#line hidden
            this.Write(") b \n\tON \n\t\ta.ID = b.ID;\nEND\n\nIF @ExecuteForAllType = 16 --\'LocationsDelete" +
                    "\'\nBEGIN\n\tSET @EntityName = \'Location\';\n\t\n\tINSERT INTO \n\t\t@AllIdsTable \n\tSELECT" +
                    " \n\t\ta.ID \n\tFROM \n\t\t[");

#line 300 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Location] (nolock) a \n\tINNER JOIN \n\t\t(");

#line 301 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(LinqTraceString);

#line default
#line hidden
            this.Write(") b \r\n\tON \r\n\t\ta.ID = b.ID;\r\nEND\r\n\r\n-- END Get concerned IDs from related table " +
                    "based on operation\r\n\r\n\r\n\r\n-- Perform db operations according to operation\r\n\r\n" +
                    "SET @RowsLeftCount = (SELECT COUNT(ID) FROM @AllIdsTable);\r\n\r\nWHILE(@RowsLeftCount" +
                    " > 0) \r\nBEGIN\r\n\r\n\tSET @Changeset = @Changeset + 1;\r\n\r\n\tINSERT INTO @IdsTable SEL" +
                    "ECT TOP(100) ID FROM @AllIdsTable ORDER BY SortOrder;\r\n\r\n\tIF @ExecuteForAllType = 1" +
                    " --\'ReferencesAssignKeyword\' \r\n\tBEGIN \r\n\t\tSET @UpdatedFields = \'Keywords\';\r\n\t\t" +
                    "IF @TargetIdString = \'None\'\r\n\t\tBEGIN\r\n\t\t\tDELETE \r\n\t\t\t\trk \r\n\t\t\tFROM\t\r" +
                    "\n\t\t\t\t[");

#line 355 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
      Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[ReferenceKeyword] rk\n\t\t\tINNER JOIN \n\t\t\t\t@IdsTable i\n\t\t\tON\n\t\t\t\ti.ID = r" +
                    "k.ReferenceID;\n\t\tEND\n\t\tELSE\n\t\tBEGIN\n\t\t\tSET @TargetId = CONVERT(uniqueidentifi" +
                    "er, @TargetIdString);\n\t\t\n\t\t\tMERGE INTO \n\t\t\t\t[");

#line 361 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
   Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[ReferenceKeyword] as Target\r\n\t\t\tUSING \r\n\t\t\t\t@IdsTable as Source\r\n\t\t\tON" +
                    " \r\n\t\t\t\tTarget.ReferenceID = Source.ID and Target.KeywordID = @TargetId\r\n\t\t\tWHEN " +
                    "NOT matched THEN \r\n\t\t\tINSERT \r\n\t\t\t\t(ReferenceID, KeywordID) \r\n\t\t\tVALUES \r\n\t" +
                    "\t\t\t(Source.ID, @TargetId);\r\n\t\tEND\r\n\tEND\r\n\r\n\tIF @ExecuteForAllType = 17 --\'R" +
                    "eferencesAssignGroup\'  \r\n\tBEGIN\r\n\t\tSET @UpdatedFields = \'Groups\';\r\n\r\n\t\tIF @Ta" +
                    "rgetIdString = \'None\'\r\n\t\tBEGIN\r\n\t\t\tDELETE \r\n\t\t\t\trg \r\n\t\t\tFROM\t\r\n\t\t\t\t[");

#line 379 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
      Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[ReferenceGroup] rg\n\t\t\tINNER JOIN \n\t\t\t\t@IdsTable i\n\t\t\tON\n\t\t\t\ti.ID = r" +
                    "g.ReferenceID;\n\t\tEND\n\t\tELSE\n\t\tBEGIN\n\t\t\tSET @TargetId = CONVERT(uniqueidentifi" +
                    "er, @TargetIdString);\n\t\t\n\t\t\tMERGE INTO \n\t\t\t\t[");

#line 385 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
   Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[ReferenceGroup] AS Target\r\n\t\t\tUSING @IdsTable AS Source\r\n\t\t\tON \r\n\t\t\t\tTar" +
                    "get.ReferenceID = Source.ID AND Target.GroupId = @TargetId\r\n\t\t\tWHEN NOT matched THE" +
                    "N\r\n\t\t\tINSERT \r\n\t\t\t\t(ReferenceID, GroupID) \r\n\t\t\tVALUES \r\n\t\t\t\t(Source.ID, @Tar" +
                    "getId);\r\n\t\tEND\r\n\tEND\r\n\r\n\tIF @ExecuteForAllType = 2 --\'ReferencesAssignCategory" +
                    "\' \r\n\tBEGIN \r\n\t\tSET @UpdatedFields = \'Categories\';\r\n\r\n\t\tIF @TargetIdString = " +
                    "\'None\'\r\n\t\tBEGIN\r\n\t\t\tDELETE \r\n\t\t\t\trc\r\n\t\t\tFROM\t\r\n\t\t\t\t[");

#line 403 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
      Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[ReferenceCategory] rc\n\t\t\tINNER JOIN \n\t\t\t\t@IdsTable i\n\t\t\tON\n\t\t\t\ti.ID =" +
                    " rc.ReferenceID;\n\t\tEND\n\t\tELSE\n\t\tBEGIN\n\t\t\tSET @TargetId = CONVERT(uniqueidentif" +
                    "ier, @TargetIdString);\n\t\t\n\t\t\tMERGE INTO \n\t\t\t\t[");

#line 409 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
   Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[ReferenceCategory] AS Target\r\n\t\t\tUSING \r\n\t\t\t\t@IdsTable AS Source\r\n\t\t\tON" +
                    " \r\n\t\t\t\tTarget.ReferenceID = Source.ID AND Target.CategoryId = @TargetId\r\n\t\t\tWHE" +
                    "N NOT matched THEN\r\n\t\t\tINSERT \r\n\t\t\t\t(ReferenceID, CategoryID) \r\n\t\t\tVALUES (So" +
                    "urce.ID, @TargetId);\r\n\t\tEND\r\n\tend\r\n\r\n\tIF @ExecuteForAllType = 20 --\'ReferenceS" +
                    "etLabel\'\r\n\tBEGIN\r\n\t\tSET @UpdatedFields = \'");

#line 429 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
                               Write(HasLabelKey.Replace("'", "''")); 

#line default
#line hidden
            this.Write("\';\n\n\t\tUPDATE \n\t\t\t r\n\t\tSET \n\t\t\t[");

#line 432 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(HasLabelKey.Replace("]", "]]"));

#line default
#line hidden
            this.Write("] = ");

#line 432 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
                        Write(IntegerLiteral(HasLabelValue)); 

#line default
#line hidden
            this.Write("\n\t\tFROM \n\t\t\t[");

#line 433 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Reference] AS r\n\t\tINNER JOIN  \n\t\t\t@IdsTable i \n\t\tON \n\t\t\ti.ID = r.ID;\n\t\t" +
                    "\n\tEND\n\n\n\n\n\tIF @ExecuteForAllType = 4 --\'ReferencesDelete\' \n\tBEGIN\n\t\tSET @Cha" +
                    "ngeType = 3;\n\n\t\tINSERT INTO\n\t\t\t@IdsTable\n\t\tSELECT\n\t\t\tParentReferenceID\n\t\tFROM " +
                    "\n\t\t\t[");

#line 447 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[ReferenceReference] (nolock) rr\n\t\tLEFT JOIN\n\t\t\t@AllIdsTable a\n\t\tON\n\t\t\tParent" +
                    "ReferenceID = a.ID\t\n\t\tINNER JOIN\n\t\t\t@IdsTable i\n\t\tON\n\t\t\trr.ChildReferenceID " +
                    "= i.ID\n\t\tWHERE \n\t\t\ta.ID IS NULL;\n\t\t\n\t\tDELETE \n\t\t\tr \n\t\tFROM \n\t\t\t[");

#line 460 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Reference] r \n\t\tINNER JOIN \n\t\t\t@IdsTable i \n\t\tON \n\t\t\ti.ID = r.ID; \n\tEND" +
                    "\n\n\tIF @ExecuteForAllType = 10 --\'KeywordsDelete\' \n\tBEGIN\n\t\tSET @ChangeType = 3;\n" +
                    "\t\t\n\t\tDELETE\n\t\t\tk\n\t\tFROM \n\t\t\t[");

#line 470 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Keyword] k \n\t\tINNER JOIN \n\t\t\t@IdsTable i\n\t\tON\n\t\t\ti.ID = k.ID;\n\tEND\n\n\tIF" +
                    " @ExecuteForAllType = 12 --\'PersonsDelete\'  \n\tBEGIN\n\t\tSET @ChangeType = 3;\n\t\t\n\t" +
                    "\tDELETE \n\t\t\tp \n\t\tFROM\t\n\t\t\t[");

#line 481 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Person] p \n\t\tINNER JOIN \n\t\t\t@IdsTable i\n\t\tON\n\t\t\ti.ID = p.ID;\n\tEND\n\n\tIF " +
                    "@ExecuteForAllType = 18 --\'GroupsDelete\'  \n\tBEGIN\n\t\tSET @ChangeType = 3;\n\t\t\n\t\tD" +
                    "ELETE \n\t\t\tg \n\t\tFROM\t\n\t\t\t[");

#line 492 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Group] g\n\t\tINNER JOIN \n\t\t\t@IdsTable i\n\t\tON\n\t\t\ti.ID = g.ID;\n\tEND\n\n\tIF @Ex" +
                    "ecuteForAllType = 11 --\'PeriodicalsDelete\'  \n\tBEGIN\n\t\tSET @ChangeType = 3;\n\t\t\n\t\t" +
                    "DELETE \n\t\t\tp \n\t\tFROM\t\n\t\t\t[");

#line 503 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Periodical] p \n\t\tINNER JOIN \n\t\t\t@IdsTable i\n\t\tON\n\t\t\ti.ID = p.ID;\n\tEND\n\n\tIF" +
                    " @ExecuteForAllType = 13 --\'PublishersDelete\'  \n\tBEGIN\n\t\tSET @ChangeType = 3;\n\t\t" +
                    "\n\t\tDELETE \n\t\t\tp \n\t\tFROM\t\n\t\t\t[");

#line 514 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Publisher] p \n\t\tINNER JOIN \n\t\t\t@IdsTable i\n\t\tON\n\t\t\ti.ID = p.ID;\n\tEND\n\n\tIF" +
                    " @ExecuteForAllType = 14 --\'SeriesTitlesDelete\'  \n\tBEGIN\n\t\tSET @ChangeType = 3;\n\t" +
                    "\t\n\t\tDELETE \n\t\t\ts \n\t\tFROM\t\n\t\t\t[");

#line 525 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[SeriesTitle] s \n\t\tINNER JOIN \n\t\t\t@IdsTable i\n\t\tON\n\t\t\ti.ID = s.ID;\n\tEND\n\n\tIF" +
                    " @ExecuteForAllType = 15 --\'LibrariesDelete\'  \n\tBEGIN\n\t\tSET @ChangeType = 3;\n\t\t\n" +
                    "\t\tDELETE \n\t\t\tl \n\t\tFROM\t\n\t\t\t[");

#line 536 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Library] l \n\t\tINNER JOIN \n\t\t\t@IdsTable i\n\t\tON\n\t\t\ti.ID = l.ID;\n\tEND\n\n\tIF @" +
                    "ExecuteForAllType = 16 --\'LocationsDelete\' \n\tBEGIN\n\t\tSET @ChangeType = 3;\n\t\t\n\t\tD" +
                    "ELETE \n\t\t\tl \n\t\tFROM\t\n\t\t\t[");

#line 547 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
    Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Location] l \r\n\t\tINNER JOIN \r\n\t\t\t@IdsTable i\r\n\t\tON\r\n\t\t\ti.ID = l.ID;\r\n\t" +
                    "END\r\n\r\n\tIF @ExecuteForAllType = 5 --\'KnowledgeItemsAssignKeyword\' \r\n\tBEGIN\r\n\t\r" +
                    "\n\t\tSET @UpdatedFields = \'KnowledgeItems\';\r\n\t\tSET @EntityName = \'Keyword\';\r\n\r\n\t" +
                    "\tIF @TargetIdString = \'None\'\r\n\t\tBEGIN\r\n\t\t\tDELETE \r\n\t\t\t\tkk\r\n\t\t\tFROM\t\r\n" +
                    "\t\t\t\t[");

#line 595 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
      Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItemKeyword] kk\n\t\t\tINNER JOIN \n\t\t\t\t@IdsTable i\n\t\t\tON\n\t\t\t\ti.ID " +
                    "= kk.KeywordID;\n\t\tEND\n\t\tELSE\n\t\tBEGIN\n\t\t\tSET @TargetId = CONVERT(uniqueidentif" +
                    "ier, @TargetIdString);\n\t\t\tSET @TempIndex = (select max(KnowledgeItemIndex) from [");

#line 600 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
       Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItemKeyword] (nolock) where KeywordID = @TargetId);\r\n\t\t\r\n\t\t\tIF @Tem" +
                    "pIndex IS NULL \r\n\t\t\tBEGIN\r\n\t\t\t\tSET @TempIndex = 0;\r\n\t\t\tEND\r\n\t\t\r\n\t\t\tSET" +
                    " @TempIndex = @TempIndex + 1;\r\n\t\t\tSET @TempId = newid();\r\n\t\t\tSET @I = 0;\r\n\t\t\r" +
                    "\n\t\t\tWHILE @I < @TempIndex\r\n\t\t\tBEGIN \r\n\t\t\t\tINSERT INTO \r\n\t\t\t\t\t@TempKnowle" +
                    "dgeItemKeywords \r\n\t\t\t\tVALUES \r\n\t\t\t\t\t(@TempId, @TempId);    \r\n\t\t\t\t\r\n\t\t\t" +
                    "\tSET @I = @I + 1;\r\n\t\t\tEND\r\n\t\t\r\n\t\t\tDELETE FROM @TempKnowledgeItemKeywords;\r\n\r\n\t" +
                    "\t\tDELETE FROM @TempIdTable;\r\n\t\t\r\n\t\t\tINSERT INTO\r\n\t\t\t\t@TempIdTable\r\n\t\t\tSELEC" +
                    "T \r\n\t\t\t\tID\r\n\t\t\tFROM \r\n\t\t\t\t@IdsTable t\r\n\t\t\tLEFT JOIN\r\n\t\t\t\t[");

#line 641 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
       Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItemKeyword] (nolock) kk\r\n\t\t\tON\r\n\t\t\t\tt.ID = kk.KnowledgeItemID AND" +
                    " kk.KeywordID = @TargetID\r\n\t\t\tWHERE\r\n\t\t\t\tkk.KnowledgeItemID IS NULL\r\n\t\t\tORDER" +
                    " BY t.SortOrder;\r\n\t\r\n\t\t\tINSERT INTO \r\n\t\t\t\t@TempKnowledgeItemKeywords (KnowledgeIt" +
                    "emID, KeywordID) \r\n\t\t\tSELECT \r\n\t\t\t\tk.ID, @TargetId \r\n\t\t\tFROM @TempIdTable k;\r\n" +
                    "\r\n\t\t\tSET @Counter = (SELECT COUNT(*) FROM @TempKnowledgeItemKeywords);\r\n\t\t\r\n\t\t\tIF" +
                    " @Counter > 0 \r\n\t\t\tBEGIN\r\n\t\t\t\tINSERT INTO \r\n\t\t\t\t\t[");

#line 655 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
        Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItemKeyword] (KnowledgeItemID, KeywordID, KnowledgeItemIndex)\r\n\t\t\t\tSE" +
                    "LECT \r\n\t\t\t\t\tKnowledgeItemID, KeywordID, KnowledgeItemIndex\r\n\t\t\t\tFROM \r\n\t\t\t\t" +
                    "\t@TempKnowledgeItemKeywords;\r\n\t\t\tEND\r\n\t\tEND\r\n\tEND\r\n\r\n\r\n\tIF @ExecuteForAll" +
                    "Type = 19 --\'KnowledgeItemsAssignGroup\' \r\n\tBEGIN\r\n\t\tSET @UpdatedFields = \'Groups\'" +
                    ";\r\n\r\n\t\tIF @TargetIdString = \'None\'\r\n\t\tBEGIN\r\n\t\t\tDELETE \r\n\t\t\t\tkg \r\n\t\t\tFR" +
                    "OM\t\r\n\t\t\t\t[");

#line 679 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
      Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItemGroup] kg\n\t\t\tINNER JOIN \n\t\t\t\t@IdsTable i\n\t\t\tON\n\t\t\t\ti.ID = k" +
                    "g.KnowledgeItemID;\n\t\tEND\n\t\tELSE\t\n\t\tBEGIN\n\t\t\tSET @TargetId = CONVERT(uniqueidenti" +
                    "fier, @TargetIdString)\n\n\t\t\tMERGE INTO \n\t\t\t\t[");

#line 684 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
   Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItemGroup] AS Target\r\n\t\t\tUSING \r\n\t\t\t\t@IdsTable AS Source\r\n\t\t\tON " +
                    "\r\n\t\t\t\tTarget.KnowledgeItemID = Source.ID AND Target.GroupID = @TargetId\r\n\t\t\tWHEN" +
                    " NOT matched THEN \r\n\t\t\tINSERT \r\n\t\t\t\t(KnowledgeItemID, GroupID) \r\n\t\t\tVALUES \r\n" +
                    "\t\t\t\t(Source.ID, @TargetId);\r\n\t\tEND\r\n\tEND\r\n\r\n\r\n\tIF @ExecuteForAllType = 6" +
                    " --\'KnowledgeItemsAssignCategory\' \r\n\tBEGIN\r\n\t\tSET @UpdatedFields = \'KnowledgeItems" +
                    "\';\r\n\t\tSET @EntityName = \'Category\';\r\n\t\r\n\t\tIF @TargetIdString = \'None\'\r\n\t\tBEGIN" +
                    "\r\n\t\t\tDELETE \r\n\t\t\t\tkc\r\n\t\t\tFROM\t\r\n\t\t\t\t[");

#line 731 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
      Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItemCategory] kc\n\t\t\tINNER JOIN \n\t\t\t\t@IdsTable i\n\t\t\tON\n\t\t\t\ti.ID " +
                    "= kc.CategoryID;\n\t\tEND\n\t\tELSE\n\t\tBEGIN\n\t\t\tSET @TargetId = CONVERT(uniqueidentif" +
                    "ier, @TargetIdString);\n\t\t\tSET @TempIndex  = (select max(KnowledgeItemIndex) from [");

#line 736 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
       Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItemCategory] (nolock) where CategoryId = @TargetId);\r\n\t\t\tIF @TempIn" +
                    "dex IS NULL \r\n\t\t\tBEGIN\r\n\t\t\t\tSET @TempIndex = 0;\r\n\t\t\tEND\r\n\t\t\tSET @TempIndex" +
                    " = @TempIndex + 1;\r\n\t\t\tDELETE FROM @TempKnowledgeItemCategories;\r\n\t\t\tSET @TempId =" +
                    " NEWID();\r\n\t\t\tSET @I = 0;\r\n\t\t\r\n\t\t\tWHILE @I < @TempIndex\r\n\t\t\tBEGIN \r\n\t\t\t\tINS" +
                    "ERT INTO \r\n\t\t\t\t\t@TempKnowledgeItemCategories \r\n\t\t\t\tVALUES \r\n\t\t\t\t\t(@TempId, @" +
                    "TempId);    \r\n\t\t\t\t\r\n\t\t\t\tSET @I = @I + 1;\r\n\t\t\tEND\r\n\t\t\tDELETE FROM @TempKnowl" +
                    "edgeItemCategories;\r\n\r\n\t\t\tDELETE FROM @TempIdTable;\r\n\r\n\t\t\tINSERT INTO \r\n\t\t\t\t@T" +
                    "empIdTable\r\n\t\t\tSELECT \r\n\t\t\t\tID \r\n\t\t\tFROM \r\n\t\t\t\t@IdsTable t\r\n\t\t\tLEFT JOIN\r\n" +
                    "\t\t\t\t[");

#line 779 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
      Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItemCategory] kc\r\n\t\t\tON\r\n\t\t\t\tt.ID = kc.KnowledgeItemID AND Catego" +
                    "ryID = @TargetID\r\n\t\t\tWHERE\r\n\t\t\t\tkc.KnowledgeItemID IS NULL\r\n\t\t\tORDER BY t.Sor" +
                    "tOrder;\r\n\r\n\t\t\tINSERT INTO \r\n\t\t\t\t@TempKnowledgeItemCategories (KnowledgeItemID, Ca" +
                    "tegoryID) \r\n\t\t\tSELECT \r\n\t\t\t\tk.ID, @TargetId \r\n\t\t\tFROM \r\n\t\t\t\t@TempIdTable k;\r\n\r" +
                    "\n\t\t\tSET @Counter = (select count(*) from @TempKnowledgeItemCategories);\r\n\t\t\tIF @Cou" +
                    "nter > 0 \r\n\t\t\tBEGIN\r\n\t\t\t\tINSERT INTO \r\n\t\t\t\t\t[");

#line 793 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
        Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItemCategory] (KnowledgeItemID, CategoryID, KnowledgeItemIndex)\r\n\t\t\t" +
                    "\tSELECT \r\n\t\t\t\t\tKnowledgeItemID, CategoryID, KnowledgeItemIndex \r\n\t\t\t\tFROM \r" +
                    "\n\t\t\t\t\t@TempKnowledgeItemCategories;\r\n\t\t\tEND\r\n\t\tEND\r\n\tEND\r\n\r\n\tIF @Exec" +
                    "uteForAllType =  7 --\'KnowledgeItemsDelete\' \r\n\tBEGIN\r\n\t\tSET @ChangeType = 3;\r\n\t" +
                    "\t\r\n\t\tDELETE \r\n\t\t\tk \r\n\t\tFROM \r\n\t\t\t[");

#line 817 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[KnowledgeItem] k \n\t\tINNER JOIN\t\n\t\t\t@IdsTable i\n\t\tON\t\n\t\t\tk.ID = i.ID;\n\t" +
                    "END\n\n\tIF @ExecuteForAllType = 8 --\'TaskItemsDelete\' \n\tBEGIN\n\t\tSET @ChangeType = 3" +
                    ";\n\t\t\n\t\tDELETE \n\t\t\tt \n\t\tFROM \n\t\t\t[");

#line 827 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[TaskItem] t\n\t\tINNER JOIN\t\n\t\t\t@IdsTable i\n\t\tON\t\n\t\t\tt.ID = i.ID;\n\tEND" +
                    "\n \n\t-- END Perform db operations according to operation\n\n\t-- Update changeset ta" +
                    "ble\n\n\tSET @Counter = (SELECT COUNT(*) FROM @IdsTable);\n\n\tINSERT INTO \n\t\t[");

#line 836 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
      Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[ChangesetConstraint] ([Number], IsLarge)\r\n\tVALUES\r\n\t\t(@Changeset, \'False\');\r\n" +
                    "\r\n\tIF (@ExecuteForAllType = 5 OR --\'KnowledgeItemsAssignKeyword\'\r\n\t\t\t@ExecuteFor" +
                    "AllType = 6) AND --\'KnowledgeItemsAssignCategory\' \r\n\t\t\t@TargetIdString <> \'None\'\r\n" +
                    "\tBEGIN\r\n\t\tINSERT INTO \r\n\t\t\t[");

#line 845 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Changeset] ([Number], EntityName, ID, ChangeType, UpdatedFields)\n\t\tVALUES\n\t\t\t(" +
                    "@Changeset, @EntityName, @TargetID, @ChangeType, @UpdatedFields);\n\tEND\n\tELSE\n\tBEG" +
                    "IN\n\n\t\tINSERT INTO \n\t\t\t[");

#line 853 "D:\Src\garvetro\Source\Persistence\SqlScripts\SQL-Azure\ExecuteForAll.tt"
     Write(Schema?.Replace("]", "]]"));

#line default
#line hidden
            this.Write("].[Changeset] ([Number], EntityName, ID, ChangeType, UpdatedFields)\r\n\t\tSELECT \r\n\t" +
                    "\t\t@Changeset, @EntityName, c.ID, @ChangeType, @UpdatedFields \r\n\t\tFROM \r\n\t\t\t@Ids" +
                    "Table c;\t\r\n\r\n\tEND\r\n\r\n\t-- END Update changeset table\r\n\r\n\tDELETE \r\n\t\ta \r\n\tFR" +
                    "OM \r\n\t\t@AllIdsTable a \r\n\tINNER JOIN \r\n\t\t@IdsTable i \r\n\tON \r\n\t\ti.ID = a.ID;\r" +
                    "\n\t\r\n\tSET @RowsLeftCount = @RowsLeftCount - @@ROWCOUNT;\r\n\r\n\tDELETE FROM @IdsTable;" +
                    "\r\n\r\nEND");
            return this.GenerationEnvironment.ToString();
        }
        #endregion
    }
}
