/*
 * Builds SQL Server batches as strings, with one class per data subset. Each class takes a
 * CloudProjectSubsetParameters in its constructor and produces its script from TransformText. Each
 * script fills table variables with the IDs of the main rows and of related rows, then returns
 * several result sets in a fixed order: the main rows, the link-table rows, and the related
 * entities they point to. The fixed SQL text is written around pieces taken from the parameters
 * object: the schema name, the main table's column list, the insert that fills that table, and a
 * SELECT for each subset, to which the script appends its own JOIN. Every script reads Parameters,
 * so it must be set before TransformText runs.
 */
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
	using System;
	
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class ReferenceShortTitleUpdate : ReferenceShortTitleUpdateBase
	{
		/// <summary>
		/// Stores the parameters without checking them, so a null argument only fails when
		/// TransformText first reads Parameters.Schema.
		/// </summary>
		public ReferenceShortTitleUpdate(CloudProjectSubsetParameters parameters)
		{
			Parameters = parameters;
		}

		/// <summary>
		/// The setter is public, and each TransformText call reads whatever value is current at
		/// every insertion point, so changing it between calls changes the next script.
		/// </summary>
		public CloudProjectSubsetParameters Parameters { get; set; }

		/// <summary>
		/// Create the template output
		/// </summary>
		public virtual string TransformText()
		{
			this.Write("\n");
			// Selects references reached through changed persons or listed directly, widens that
			// set by reference links, and returns those references with their authors, editors,
			// organizations and persons. @ModifiedPersons, @Reference and @Person are read but not
			// declared in this text, so the batch that runs the script has to provide them, each
			// with an ID column. SET NOCOUNT ON stops row-count messages, so only the SELECT
			// result sets reach the client.
			this.Write("\r\n\r\nSET NOCOUNT ON;\r\n\r\nDECLARE @DistinctReferenceIDs CitaviFunctions.IDTable;\r\n" +
					"DECLARE @ReferenceReference TABLE(ParentID uniqueidentifier, ChildID uniqueidentifier);\r\n" +
					"DECLARE @ReferenceAuthor TABLE(ReferenceID uniqueidentifier, PersonID uniqueidentifier, [Index] integer);\r\n" +
					"DECLARE @ReferenceEditor TABLE(ReferenceID uniqueidentifier, PersonID uniqueidentifier, [Index] integer);\r\n" +
					"DECLARE @ReferenceOrganization TABLE(ReferenceID uniqueidentifier, PersonID uniqueidentifier, [Index] integer);\r\n" +
					"DECLARE @ReferenceParentReference TABLE(ParentID uniqueidentifier, ChildID uniqueidentifier);\r\n\r\n" +
					"WITH ReferenceQuery as\r\n(\r\n\tSELECT DISTINCT ReferenceIDs.ID\r\n\tFROM \r\n\t(\r\n\t\tSELECT rp.ReferenceID ID FROM [");
			// The UNION of the three role tables and @Reference gathers the starting IDs. A role
			// row counts only when its Index is below 2, so a changed person at Index 1 pulls its
			// reference in, while one at Index 2 does not.
			this.Write(Parameters.Schema);
			this.Write("].ReferenceAuthor (nolock) rp INNER JOIN @ModifiedPersons mp ON rp.PersonID = mp.ID WHERE rp.[Index] < 2\n" +
					"\t\tUNION\n\t\tSELECT rp.ReferenceID ID FROM [");
			this.Write(Parameters.Schema);
			this.Write("].ReferenceEditor (nolock) rp INNER JOIN @ModifiedPersons mp ON rp.PersonID = mp.ID WHERE rp.[Index] < 2\t\t\n\t\tUNION\n\t\tSELECT rp.ReferenceID ID FROM [");
			this.Write(Parameters.Schema);
			this.Write("].ReferenceOrganization (nolock) rp INNER JOIN @ModifiedPersons mp ON rp.PersonID = mp.ID WHERE rp.[Index] < 2\r\n\t\tUNION" +
					"\r\n\t\tSELECT r.ID FROM @Reference r\t\t\r\n\t) ReferenceIDs\r\n)\r\n\r\nINSERT INTO @Dis" +
					"tinctReferenceIDs\r\nSELECT ID FROM ReferenceQuery;\r\n\r\nINSERT INTO @ReferenceReference" +
					"\r\nSELECT DISTINCT rr.ParentReferenceID ParentID, rr.ChildReferenceID ChildID\r\nFROM" +
					" [");
			// Keeps the ReferenceReference pairs where either side is already selected. The next
			// insert then adds the other side when NOT EXISTS finds it absent. This widens the set
			// by exactly one hop, so the parent of an added parent is not reached, and UNION keeps
			// an ID that is both a parent and a child to a single inserted row.
			this.Write(Parameters.Schema);
			this.Write("].ReferenceReference (nolock) rr\r\nWHERE EXISTS(\r\n\tSELECT r.ID FROM @DistinctReferenceIDs r" +
					" WHERE \r\n\t\tr.ID = rr.ParentReferenceID OR\r\n\t\tr.ID = rr.ChildReferenceID);\r\n\r\n-- Add Pa" +
					"rent/Child References\r\nINSERT INTO @DistinctReferenceIDs\r\nSELECT ParentID FROM @Refe" +
					"renceReference WHERE NOT EXISTS(SELECT ID FROM @DistinctReferenceIDs WHERE ID = Paren" +
					"tID)\r\nUNION\r\nSELECT ChildID FROM @ReferenceReference WHERE NOT EXISTS(SELECT ID FROM @DistinctRef" +
					"erenceIDs WHERE ID = ChildID)\r\n\r\nINSERT INTO @ReferenceAuthor\r\nSELECT rp.ReferenceID, rp.PersonID" +
					", rp.[Index]\r\nFROM [");
			// Role rows are loaded for the widened set, including the parents and children just
			// added, and only Index values below 10 are kept, so an author at Index 12 is never
			// returned. These three tables also decide which persons come back at the end.
			this.Write(Parameters.Schema);
			this.Write("].ReferenceAuthor (nolock) rp\nINNER JOIN @DistinctReferenceIDs r ON rp.ReferenceID = r.ID\nW" +
					"HERE rp.[Index] < 10;\n\nINSERT INTO @ReferenceEditor\nSELECT rp.ReferenceID, rp.PersonID, r" +
					"p.[Index]\nFROM [");
			this.Write(Parameters.Schema);
			this.Write("].ReferenceEditor (nolock) rp\nINNER JOIN @DistinctReferenceIDs r ON rp.ReferenceID = r.ID" +
					"\nWHERE rp.[Index] < 10;\n\nINSERT INTO @ReferenceOrganization\nSELECT rp.ReferenceID, rp.Person" +
					"ID, rp.[Index]\nFROM [");
			this.Write(Parameters.Schema);
			this.Write("].ReferenceOrganization (nolock) rp\nINNER JOIN @DistinctReferenceIDs r ON rp.ReferenceI" +
					"D = r.ID\nWHERE rp.[Index] < 10;\n\n-- Reference\n");
			// The subset SELECT has to expose its table under alias a, because the text written
			// next joins a.ID. The same holds for every GetSelectStatementSql call in these
			// classes, since each appended JOIN uses a or [a].
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.ReferenceShortTitleUpdate, null));
			// After the reference rows, the result sets come in this order: ReferenceReference
			// pairs, authors, editors and organizations (each by Index), then persons. PersonQuery
			// merges the person IDs of the three role tables with the IDs in @Person, and UNION
			// with DISTINCT keeps each person once.
			this.Write("\r\nINNER JOIN @DistinctReferenceIDs q ON a.ID = q.ID;\r\n\r\n-- Reference > Reference rela" +
					"tionship\r\nSELECT * FROM @ReferenceReference;\r\n\r\n-- Reference > Authors/Editors/Organizat" +
					"ions relationship\r\nSELECT * FROM @ReferenceAuthor ORDER BY [Index];\r\nSELECT * FROM @Refer" +
					"enceEditor ORDER BY [Index];\r\nSELECT * FROM @ReferenceOrganization ORDER BY [Index];\r\n" +
					"\r\nWITH PersonQuery as\r\n(\r\n\tSELECT DISTINCT PersonIDs.ID\r\n\tFROM \r\n\t(\r\n\t\tSELECT PersonI" +
					"D ID FROM @ReferenceAuthor\r\n\t\tUNION\r\n\t\tSELECT PersonID ID FROM @ReferenceEditor\r\n\t\tUN" +
					"ION\r\n\t\tSELECT PersonID ID FROM @ReferenceOrganization\r\n\t\tUNION\r\n\t\tSELECT ID FROM @Per" +
					"son\r\n\t) PersonIDs\r\n)\r\n\r\n-- Persons\r\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.PersonCore, null));
			this.Write("\nINNER JOIN PersonQuery q ON a.ID = q.ID");
			// Returns the text of all the Write calls above, in order, as one batch.
			return this.GenerationEnvironment.ToString();
		}
	}
}
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
	using System;
	
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class ReferenceQuotations : ReferenceQuotationsBase
	{
		public ReferenceQuotations(CloudProjectSubsetParameters parameters)
		{
			Parameters = parameters;
		}

		public CloudProjectSubsetParameters Parameters { get; set; }

		/// <summary>
		/// Create the template output
		/// </summary>
		public virtual string TransformText()
		{
			this.Write("\n");
			// Loads the requested references, their knowledge items, the categories, keywords and
			// groups attached to those items, the PDF annotations linked to the items, and those
			// annotations' locations. The column list of @Reference comes from
			// GetMainTableDefinitionSql and its rows from GetInsertIntoMainTableSql, so both have
			// to agree on columns for the insert to succeed.
			this.Write("\n\nSET NOCOUNT ON;\n\ndeclare @Reference table(");
			this.Write(Parameters.GetMainTableDefinitionSql(CloudProjectSubset.ReferenceQuotations));
			this.Write(");\r\nDECLARE @KnowledgeItemCategory TABLE(KnowledgeItemID uniqueidentifier, CategoryI" +
					"D uniqueidentifier, KnowledgeItemIndex int);\r\nDECLARE @KnowledgeItemKeyword TABLE(Knowled" +
					"geItemID uniqueidentifier, KeywordID uniqueidentifier, KnowledgeItemIndex int);\r\nDECLARE" +
					" @KnowledgeItemGroup TABLE(KnowledgeItemID uniqueidentifier, GroupID uniqueidentifier," +
					" SortFullName varchar(300));\r\n\r\n\r\n");
			this.Write(Parameters.GetInsertIntoMainTableSql("@Reference"));
			this.Write("\n\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.ReferenceQuotations, null));
			// @KnowledgeItem gets the ID of each knowledge item whose ReferenceID is in
			// @Reference. The three link tables below are filled only for those IDs, so a
			// reference without items leaves them all empty.
			this.Write("\nINNER JOIN @Reference r ON [a].[ID] = [r].[ID]\n\nDECLARE @KnowledgeItem CitaviFunctio" +
					"ns.IDTable;\ninsert into @KnowledgeItem\nselect a.ID from [");
			this.Write(Parameters.Schema);
			this.Write("].KnowledgeItem (nolock) a\nINNER JOIN @Reference r ON [a].[ReferenceID] = [r].[ID]" +
					"\n\nINSERT INTO @KnowledgeItemCategory\nSELECT rp.KnowledgeItemID, rp.CategoryID, rp." +
					"KnowledgeItemIndex\nFROM [");
			this.Write(Parameters.Schema);
			this.Write("].KnowledgeItemCategory (nolock) rp\nINNER JOIN @KnowledgeItem r ON rp.KnowledgeItemI" +
					"D = r.ID\n\nINSERT INTO @KnowledgeItemKeyword\nSELECT rp.KnowledgeItemID, rp.KeywordID, r" +
					"p.KnowledgeItemIndex\nFROM [");
			// Keyword and group links are joined to their own tables to read SortFullName. The
			// inner join drops a link row whose keyword or group row does not exist.
			this.Write(Parameters.Schema);
			this.Write("].KnowledgeItemKeyword (nolock) rp\nINNER JOIN @KnowledgeItem r ON rp.KnowledgeItemID" +
					" = r.ID\nINNER JOIN [");
			this.Write(Parameters.Schema);
			this.Write("].Keyword (nolock) k ON rp.KeywordID = k.ID\nORDER BY [rp].[KnowledgeItemID], [k].[Sor" +
					"tFullName];\n\nINSERT INTO @KnowledgeItemGroup\nSELECT rp.KnowledgeItemID, rp.GroupID, " +
					"[k].[SortFullName]\nFROM [");
			this.Write(Parameters.Schema);
			this.Write("].KnowledgeItemGroup (nolock) rp\nINNER JOIN @KnowledgeItem r ON rp.KnowledgeItemID =" +
					" r.ID\nINNER JOIN [");
			this.Write(Parameters.Schema);
			this.Write("].[Group] (nolock) k ON rp.GroupID = k.ID\nORDER BY [rp].[KnowledgeItemID], [k].[Sor" +
					"tFullName];\n\n-- KnowledgeItem\n");
			// Knowledge items come back grouped by ReferenceID and ordered by QuotationIndex
			// within each reference. Then come the category and keyword links, sorted by
			// KnowledgeItemIndex, and the group links, sorted by SortFullName.
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.KnowledgeItemEdit, null));
			this.Write("\r\nINNER JOIN @KnowledgeItem ki ON [a].[ID] = [ki].[ID]\r\nORDER BY [a].[ReferenceID], [" +
					"a].[QuotationIndex];\r\n\r\n-- KnowledgeItem > Keywords/Categories relationship\r\nSELECT * F" +
					"ROM @KnowledgeItemCategory order by KnowledgeItemIndex;\r\nSELECT * FROM @KnowledgeItemK" +
					"eyword order by KnowledgeItemIndex;\r\nSELECT * FROM @KnowledgeItemGroup order by SortFul" +
					"lName;\r\n\r\n-- Category\r\n");
			// Categories, keywords and groups are each selected through SELECT DISTINCT on the
			// link table, so one shared by several knowledge items comes back once.
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.Category, null));
			this.Write("\nINNER JOIN (SELECT DISTINCT rp.CategoryID FROM @KnowledgeItemCategory rp) q ON a.ID" +
					" = q.CategoryID\n\n-- Keywords\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.KeywordCore, null));
			this.Write("\nINNER JOIN (SELECT DISTINCT rp.KeywordID FROM @KnowledgeItemKeyword rp) q ON a.ID " +
					"= q.KeywordID\n\n-- Groups\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.GroupCore, null));
			// Annotations are the TargetID values of EntityLink rows whose SourceID is one of the
			// knowledge items and whose Indication is 'PdfKnowledgeItem'.
			this.Write("\nINNER JOIN (SELECT DISTINCT rp.GroupID FROM @KnowledgeItemGroup rp) q ON a.ID = q" +
					".GroupID\n\nDECLARE @Annotation CitaviFunctions.IDTable;\ninsert into @Annotation\nselect" +
					" TargetID from [");
			this.Write(Parameters.Schema);
			this.Write("].EntityLink el\ninner join @KnowledgeItem ki on ki.ID = el.SourceID\nwhere el.Indica" +
					"tion = \'PdfKnowledgeItem\';\n\n-- Annotation\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.AnnotationFull, null));
			this.Write("\ninner join @Annotation ann on a.ID = ann.ID\n\nDECLARE @Location CitaviFunctions" +
					".IDTable;\ninsert into @Location \nselect distinct LocationID from [");
			// Locations are the distinct LocationID values of those annotations and come last. The
			// result sets are references, knowledge items, the three link sets, categories,
			// keywords, groups, annotations and locations. With no linked annotations, the last
			// two are still sent, only empty.
			this.Write(Parameters.Schema);
			this.Write("].Annotation ann\ninner join @Annotation a on a.ID = ann.ID\n \n--Location\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.LocationCore, null));
			this.Write("\ninner join @Location l on a.ID = l.ID");
			return this.GenerationEnvironment.ToString();
		}
	}
}
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
	using System;
	
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class SeriesTitleFull : SeriesTitleFullBase
	{
		public SeriesTitleFull(CloudProjectSubsetParameters parameters)
		{
			Parameters = parameters;
		}

		public CloudProjectSubsetParameters Parameters { get; set; }

		/// <summary>
		/// Create the template output
		/// </summary>
		public virtual string TransformText()
		{
			this.Write("\n");
			// Fills @SeriesTitle with the requested series titles and collects their editor links.
			// It returns three result sets: the series rows, the series-editor pairs, and each
			// editor person once.
			this.Write("\n\nSET NOCOUNT ON;\n\ndeclare @SeriesTitle table(");
			this.Write(Parameters.GetMainTableDefinitionSql(CloudProjectSubset.SeriesTitleFull));
			this.Write(");\nDECLARE @SeriesTitleEditor TABLE(SeriesTitleID uniqueidentifier, PersonID uni" +
					"queidentifier);\n\n");
			this.Write(Parameters.GetInsertIntoMainTableSql("@SeriesTitle"));
			this.Write("\n\nINSERT INTO @SeriesTitleEditor\nSELECT \n\t[se].[SeriesTitleID], \n\t[se].[Person" +
					"ID]\nFROM [");
			this.Write(Parameters.Schema);
			// Only SeriesTitleID and PersonID are kept in @SeriesTitleEditor, so the later SELECT
			// * returns two columns per pair, and Index is used here only for the ORDER BY.
			this.Write("].[SeriesTitleEditor] (nolock) se\nINNER JOIN @SeriesTitle s ON [se].[SeriesTitleID] =" +
					" [s].[ID]\nORDER BY [se].[SeriesTitleID], [se].[Index];\n\n-- SeriesTitle\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.SeriesTitleFull, null));
			this.Write("\nINNER JOIN @SeriesTitle s2 ON [a].[ID] = [s2].[ID];\n\n-- SeriesTitle > Editors re" +
					"lationship\nSELECT * FROM @SeriesTitleEditor;\n\n-- Persons\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.PersonCore, null));
			// DISTINCT on PersonID returns a person who edits two series only once.
			this.Write("\nINNER JOIN (SELECT DISTINCT se.PersonID FROM @SeriesTitleEditor se) q ON [a].[ID] = [q].[PersonID];");
			return this.GenerationEnvironment.ToString();
		}
	}
}
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
	using System;
	
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class SeriesTitleCore : SeriesTitleCoreBase
	{
		public SeriesTitleCore(CloudProjectSubsetParameters parameters)
		{
			Parameters = parameters;
		}

		public CloudProjectSubsetParameters Parameters { get; set; }

		/// <summary>
		/// Create the template output
		/// </summary>
		public virtual string TransformText()
		{
			this.Write("\n");
			// Runs the same steps as SeriesTitleFull. Only the subset passed to the table
			// definition and to the series SELECT differs, so the shape of the series rows follows
			// CloudProjectSubset.SeriesTitleCore, while the editor and person result sets are
			// built the same way.
			this.Write("\n\nSET NOCOUNT ON;\n\ndeclare @SeriesTitle table(");
			this.Write(Parameters.GetMainTableDefinitionSql(CloudProjectSubset.SeriesTitleCore));
			this.Write(");\nDECLARE @SeriesTitleEditor TABLE(SeriesTitleID uniqueidentifier, PersonID uni" +
					"queidentifier);\n\n");
			this.Write(Parameters.GetInsertIntoMainTableSql("@SeriesTitle"));
			this.Write("\n\nINSERT INTO @SeriesTitleEditor\nSELECT \n\t[se].[SeriesTitleID], \n\t[se].[Person" +
					"ID]\nFROM [");
			this.Write(Parameters.Schema);
			this.Write("].[SeriesTitleEditor] (nolock) se\nINNER JOIN @SeriesTitle s ON [se].[SeriesTitleID] =" +
					" [s].[ID]\nORDER BY [se].[SeriesTitleID], [se].[Index];\n\n-- SeriesTitle\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.SeriesTitleCore, null));
			this.Write("\nINNER JOIN @SeriesTitle s2 ON [a].[ID] = [s2].[ID];\n\n-- SeriesTitle > Editors re" +
					"lationship\nSELECT * FROM @SeriesTitleEditor;\n\n-- Persons\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.PersonCore, null));
			this.Write("\nINNER JOIN (SELECT DISTINCT se.PersonID FROM @SeriesTitleEditor se) q ON [a].[ID] = [q].[PersonID];");
			return this.GenerationEnvironment.ToString();
		}
	}
}
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
	using System;
	
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class TaskItemNavigation : TaskItemNavigationBase
	{
		public TaskItemNavigation(CloudProjectSubsetParameters parameters)
		{
			Parameters = parameters;
		}

		public CloudProjectSubsetParameters Parameters { get; set; }

		/// <summary>
		/// Create the template output
		/// </summary>
		public virtual string TransformText()
		{
			this.Write("\n");
			// Returns the requested task items, the short-title rows of the references they belong
			// to, the annotations linked to them through 'PdfTaskItem', and those annotations'
			// locations, in that order.
			this.Write("\n\nSET NOCOUNT ON;\n\ndeclare @TaskItem table(");
			this.Write(Parameters.GetMainTableDefinitionSql(CloudProjectSubset.TaskItemNavigation));
			this.Write(");\n\n");
			this.Write(Parameters.GetInsertIntoMainTableSql("@TaskItem"));
			this.Write("\n\n-- TaskItem\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.TaskItemNavigation, null));
			this.Write("\nINNER JOIN @TaskItem q ON a.ID = q.ID;\n\n-- ReferenceShortTitle\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.ReferenceShortTitle, null));
			// Reference IDs are read back from the schema's TaskItem table joined on ID, so this
			// step needs only the ID column of @TaskItem. DISTINCT returns a reference shared by
			// several tasks once.
			this.Write("\nINNER JOIN \n(SELECT DISTINCT t.ReferenceID FROM [");
			this.Write(Parameters.Schema);
			this.Write("].TaskItem (nolock) t\nINNER JOIN @TaskItem q on t.ID = q.ID) d ON a.ID = d.Reference" +
					"ID;\n\nDECLARE @Annotation CitaviFunctions.IDTable;\ninsert into @Annotation\nselect Tar" +
					"getID from [");
			this.Write(Parameters.Schema);
			this.Write("].EntityLink (nolock) el\ninner join @TaskItem t on t.ID = el.SourceID\nwhere el.Indi" +
					"cation = \'PdfTaskItem\';\n\n-- Annotation\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.AnnotationFull, null));
			this.Write("\ninner join @Annotation ann on a.ID = ann.ID\n\nDECLARE @Location CitaviFunctions" +
					".IDTable;\ninsert into @Location \nselect distinct LocationID from [");
			// Locations are taken as distinct LocationID values, so two annotations on the same
			// location give one location row.
			this.Write(Parameters.Schema);
			this.Write("].Annotation (nolock) ann\ninner join @Annotation a on a.ID = ann.ID\n \n--Locatio" +
					"n\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.LocationCore, null));
			this.Write("\ninner join @Location l on a.ID = l.ID");
			return this.GenerationEnvironment.ToString();
		}
	}
}
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
	using System;
	
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class ReferenceTitle : ReferenceTitleBase
	{
		public ReferenceTitle(CloudProjectSubsetParameters parameters)
		{
			Parameters = parameters;
		}

		public CloudProjectSubsetParameters Parameters { get; set; }

		/// <summary>
		/// Create the template output
		/// </summary>
		public virtual string TransformText()
		{
			this.Write("\n");
			// Loads the requested references with all six person-role lists, their publishers,
			// parent references, periodicals and series titles, then the persons and publishers
			// these point to.
			this.Write("\n\nset nocount on;\n\ndeclare @Reference table(");
			this.Write(Parameters.GetMainTableDefinitionSql(CloudProjectSubset.ReferenceTitle));
			this.Write(");\r\ndeclare @ReferenceAuthor table(ReferenceID uniqueidentifier, PersonID uniquei" +
					"dentifier, [Index] int);\r\ndeclare @ReferenceCollaborator table(ReferenceID uniqueidenti" +
					"fier, PersonID uniqueidentifier, [Index] int);\r\ndeclare @ReferenceEditor table(Referenc" +
					"eID uniqueidentifier, PersonID uniqueidentifier, [Index] int);\r\ndeclare @ReferenceOrgan" +
					"ization table(ReferenceID uniqueidentifier, PersonID uniqueidentifier, [Index] int);\r\nd" +
					"eclare @ReferenceOthersInvolved table(ReferenceID uniqueidentifier, PersonID uniqueiden" +
					"tifier, [Index] int);\r\ndeclare @ReferenceTranslator table(ReferenceID uniqueidentifier, " +
					"PersonID uniqueidentifier, [Index] int);\r\ndeclare @ReferenceParentReference table(Parent" +
					"ID uniqueidentifier, ChildID uniqueidentifier);\r\ndeclare @ReferencePublisher table(Refer" +
					"enceID uniqueidentifier, PublisherID uniqueidentifier, [Index] int);\r\n\r\n");
			this.Write(Parameters.GetInsertIntoMainTableSql("@Reference"));
			// Only pairs whose child is a requested reference are kept, so
			// @ReferenceParentReference holds the parents of the given references and not their
			// children.
			this.Write("\n\ninsert into @ReferenceParentReference\nselect rr.ParentReferenceID ParentID, rr.C" +
					"hildReferenceID ChildID\nfrom [");
			this.Write(Parameters.Schema);
			this.Write("].ReferenceReference (nolock) rr\ninner join @Reference r on rr.ChildReferenceID = r" +
					".ID;\n\ninsert into @ReferenceAuthor\nselect rp.ReferenceID, rp.PersonID, rp.[Index]\nfr" +
					"om [");
			this.Write(Parameters.Schema);
			// Each role table is copied for all requested references with no Index limit, and
			// every row keeps its Index for the ordered selects near the end.
			this.Write("].ReferenceAuthor (nolock) rp\ninner join @Reference r on rp.ReferenceID = r.ID\norde" +
					"r by rp.ReferenceID, rp.[Index];\n\ninsert into @ReferenceCollaborator\nselect rp.Refer" +
					"enceID, rp.PersonID, rp.[Index]\nfrom [");
			this.Write(Parameters.Schema);
			this.Write("].ReferenceCollaborator (nolock) rp\ninner join @Reference r on rp.ReferenceID = r.ID\n" +
					"order by rp.ReferenceID, rp.[Index];\n\ninsert into @ReferenceEditor\n" +
					"select rp.ReferenceID, rp.PersonID, rp.[Index]\nfrom [");
			this.Write(Parameters.Schema);
			this.Write("].ReferenceEditor (nolock) rp\ninner join @Reference r on rp.ReferenceID = r.ID\n" +
					"order by rp.ReferenceID, rp.[Index];\n\ninsert into @ReferenceOrganization\n" +
					"select rp.ReferenceID, rp.PersonID, rp.[Index]\nfrom [");
			this.Write(Parameters.Schema);
			this.Write("].ReferenceOrganization (nolock) rp\ninner join @Reference r on rp.ReferenceID = r.ID\n" +
					"order by rp.ReferenceID, rp.[Index];\n\ninsert into @ReferenceOthersInvolved\n" +
					"select rp.ReferenceID, rp.PersonID, rp.[Index]\nfrom [");
			this.Write(Parameters.Schema);
			this.Write("].ReferenceOthersInvolved (nolock) rp\ninner join @Reference r on rp.ReferenceID = r.ID\n" +
					"order by rp.ReferenceID, rp.[Index];\n\ninsert into @ReferenceTranslator\n" +
					"select rp.ReferenceID, rp.PersonID, rp.[Index]\nfrom [");
			this.Write(Parameters.Schema);
			this.Write("].ReferenceTranslator (nolock) rp\ninner join @Reference r on rp.ReferenceID = r.ID\n" +
					"order by rp.ReferenceID, rp.[Index];\n\ninsert into @ReferencePublisher\n" +
					"select rp.ReferenceID, rp.PublisherID, rp.[Index]\nfrom [");
			this.Write(Parameters.Schema);
			this.Write("].ReferencePublisher (nolock) rp\ninner join @Reference r on rp.ReferenceID = r.ID" +
					"\norder by rp.ReferenceID, rp.[Index];\n\n-- Reference\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.ReferenceTitle, null));
			this.Write("\ninner join @Reference q on a.ID = q.ID;\n\n-- ParentReferences\n");
			// A parent is returned as a short-title row only when it is not itself in @Reference,
			// because the left join with r2.id is null drops those. For example, if P and C are
			// both requested and P is C's parent, P comes back once among the full reference rows
			// and not here, while the P–C pair still appears in the next result set.
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.ReferenceShortTitle, null));
			this.Write("\r\ninner join (select distinct rr.ParentID from @ReferenceParentReference rr\r\nleft " +
					"join @Reference r2 on rr.parentid = r2.id where r2.id is null) rpr on a.ID = rpr.Pare" +
					"ntID;\r\n\r\n-- ParentReference > ChildReference relationship\r\nselect * from @ReferenceP" +
					"arentReference;\r\n\r\n-- Periodicals\r\n");
			// Periodicals and series titles are found through the PeriodicalID and SeriesTitleID
			// columns of @Reference, so the table definition for the ReferenceTitle subset has to
			// include both columns.
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.PeriodicalCore, null));
			this.Write("\ninner join (select distinct p2.ID from [");
			this.Write(Parameters.Schema);
			this.Write("].Periodical (nolock) p2\n\t\t\tinner join @Reference r on p2.ID = r.PeriodicalID\n\t\t" +
					"\tinner join @Reference q on q.ID = r.ID) pDist\non a.ID = pDist.ID;\n\n-- SeriesTitles" +
					"\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.SeriesTitleCore, null));
			this.Write("\ninner join (select distinct p2.ID from [");
			this.Write(Parameters.Schema);
			// The result sets run as follows: references, parent short titles, parent-child pairs,
			// periodicals, series titles, then the seven link sets ordered by Index, then persons
			// and publishers. PersonQuery unions the six person-role tables only, and publisher
			// IDs feed the last result set on their own.
			this.Write("].SeriesTitle (nolock) p2\r\n\t\t\tinner join @Reference r on p2.ID = r.SeriesTitleID" +
					"\r\n\t\t\tinner join @Reference q on q.ID = r.ID) pDist\r\non a.ID = pDist.ID;\r\n\r\n-- Refe" +
					"rence > Authors/Editors/Organizations relationship\r\nselect * from @ReferenceAuthor ord" +
					"er by [Index];\r\nselect * from @ReferenceCollaborator order by [Index];\r\nselect * from @" +
					"ReferenceEditor order by [Index];\r\nselect * from @ReferenceOrganization order by [Index" +
					"];\r\nselect * from @ReferenceOthersInvolved order by [Index];\r\nselect * from @ReferenceT" +
					"ranslator order by [Index];\r\nselect * from @ReferencePublisher order by [Index];\r\n\r\nwi" +
					"th PersonQuery as\r\n(\r\n\tselect distinct PersonIDs.ID\r\n\tfrom \r\n\t(\r\n\t\tselect PersonID " +
					"ID from @ReferenceAuthor\r\n\t\tunion\r\n\t\tselect PersonID ID from @ReferenceCollaborator" +
					"\r\n\t\tunion\r\n\t\tselect PersonID ID from @ReferenceEditor\r\n\t\tunion\r\n\t\tselect PersonID" +
					" ID from @ReferenceOrganization\r\n\t\tunion\r\n\t\tselect PersonID ID from @ReferenceOthe" +
					"rsInvolved\r\n        union\r\n\t\tselect PersonID ID from @ReferenceTranslator\r\n\t) Person" +
					"IDs\r\n)\r\n\r\n-- Persons\r\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.PersonCore, null));
			this.Write("\ninner join PersonQuery q on a.ID = q.ID\n\n-- Publishers\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.PublisherCore, null));
			this.Write("\ninner join (select distinct rp.PublisherID from @ReferencePublisher rp) q on a.ID = " +
					"q.PublisherID");
			return this.GenerationEnvironment.ToString();
		}
	}
}
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
	using System;
	
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class ReferenceNotesLocationsTasks : ReferenceNotesLocationsTasksBase
	{
		public ReferenceNotesLocationsTasks(CloudProjectSubsetParameters parameters)
		{
			Parameters = parameters;
		}

		public CloudProjectSubsetParameters Parameters { get; set; }

		/// <summary>
		/// Create the template output
		/// </summary>
		public virtual string TransformText()
		{
			this.Write("\n");
			// Returns the requested references, the libraries holding their locations, their task
			// items, the PDF annotations linked to those tasks, and the locations tied either to
			// those annotations or to the references.
			this.Write("\n\nSET NOCOUNT ON;\n\ndeclare @Reference table(");
			this.Write(Parameters.GetMainTableDefinitionSql(CloudProjectSubset.ReferenceNotesLocationsTasks));
			this.Write(");\n\n");
			this.Write(Parameters.GetInsertIntoMainTableSql("@Reference"));
			this.Write("\n\n-- Reference\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.ReferenceNotesLocationsTasks, null));
			this.Write("\nINNER JOIN @Reference r2 \nON [a].[ID] = [r2].[ID];\n\n-- Library\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.LibraryCore, null));
			// Each distinct LibraryID from the schema's Location rows whose ReferenceID is
			// requested is returned once, so a library holding several of the references appears a
			// single time.
			this.Write("\nINNER JOIN (SELECT DISTINCT [loc].[LibraryID] FROM [");
			this.Write(Parameters.Schema);
			this.Write("].[Location] (nolock) loc\nINNER JOIN @Reference r ON" +
					" [loc].[ReferenceID] = [r].[ID]) d ON [d].[LibraryID] = [a].[ID];\n\nDECLARE @TaskItem CitaviFunctions.IDTable;\nINSERT INT" +
					"O @TaskItem \nSELECT [a].ID FROM [");
			this.Write(Parameters.Schema);
			this.Write("].TaskItem (nolock) a\nINNER JOIN @Reference r ON [a].[ReferenceID] = [r].[ID]\n\n-" +
					"- TaskItem\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.TaskItemCore, null));
			// Task items are sorted by ReferenceID, then DueDate, Importance, Name and CreatedOn,
			// so the tasks of one reference arrive together.
			this.Write("\nINNER JOIN @TaskItem t ON [t].[ID] = [a].[ID]\nORDER BY [a].[ReferenceID], a.[DueDat" +
					"e], a.[Importance], a.[Name], a.[CreatedOn];\n\nDECLARE @Annotation CitaviFunctions.IDT" +
					"able;\ninsert into @Annotation\nselect TargetID from [");
			this.Write(Parameters.Schema);
			// Annotations are the TargetID values of EntityLink rows whose source is one of these
			// task items with Indication 'PdfTaskItem'.
			this.Write("].EntityLink (nolock) el\ninner join @TaskItem ki on ki.ID = el.SourceID\nwhere el.I" +
					"ndication = \'PdfTaskItem\';\n\n-- Annotation\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.AnnotationFull, null));
			this.Write("\ninner join @Annotation ann on a.ID = ann.ID\n\nDECLARE @Location CitaviFunctions" +
					".IDTable;\ninsert into @Location \nselect distinct LocationID from [");
			this.Write(Parameters.Schema);
			this.Write("].Annotation (nolock) ann\ninner join @Annotation a on a.ID = ann.ID\n \n--Locatio" +
					"n\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.LocationCore, null));
			// UNION merges the locations reached through annotations with the locations whose
			// ReferenceID is requested and removes identical rows, so a location found both ways
			// is returned once. The final ORDER BY sorts the combined set by ReferenceID.
			this.Write("\nINNER JOIN @Location l on a.ID = l.ID\nUNION\n");
			this.Write(Parameters.GetSelectStatementSql(CloudProjectSubset.LocationCore, null));
			this.Write("\nINNER JOIN @Reference r ON [a].[ReferenceID] = [r].[ID]\nORDER BY [a].[ReferenceID" +
					"];");
			return this.GenerationEnvironment.ToString();
		}
	}
}
