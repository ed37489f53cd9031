/*
 * Maps each table of a project database to the field descriptors used when its rows are read,
 * inserted, updated or serialized, and to the link tables that join it to other tables. One shared
 * instance per table is created in static fields, and the private constructors keep these the only
 * instances. Instance methods switch on TableName and forward to a per-table field descriptor
 * class, while static methods switch on a CloudProjectSubset and forward the same way. For link
 * tables the key fields come in an order that depends on which side the caller passes as the main
 * table. Two fixed sequences list the tables in an order that is marked as not to be changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata
{
	/// <summary>
	/// Describes one table by its TableDescriptorId and by whether it belongs to the common schema.
	/// Both constructors are private, so the 34 static fields below are the only instances. Lookups
	/// such as GetTableDescriptor return those same objects rather than new ones. The class defines
	/// no equality operator, so == between descriptors compares identity. GetIDFieldDescriptors
	/// relies on this when it checks which main table a caller passed.
	/// </summary>
	internal class TableDescriptor
	{

		#region Fields

		/// <summary>
		/// All fields except Project and UserProject use the one-argument constructor, so
		/// IsCommonSchema stays false for them. A table needs a case in every switch below that
		/// must handle it. Without one, most switches throw NotImplementedException, while
		/// GetDependentTables yields an empty sequence.
		/// </summary>
		public static readonly TableDescriptor Annotation =           new TableDescriptor(TableDescriptorId.Annotation);
		public static readonly TableDescriptor Category =             new TableDescriptor(TableDescriptorId.Category);
		public static readonly TableDescriptor CategoryCategory =     new TableDescriptor(TableDescriptorId.CategoryCategory);
		public static readonly TableDescriptor EntityLink =           new TableDescriptor(TableDescriptorId.EntityLink);
		public static readonly TableDescriptor Group =                new TableDescriptor(TableDescriptorId.Group);
		public static readonly TableDescriptor ImportGroup =          new TableDescriptor(TableDescriptorId.ImportGroup);
		public static readonly TableDescriptor ImportGroupReference = new TableDescriptor(TableDescriptorId.ImportGroupReference);
		public static readonly TableDescriptor Library =              new TableDescriptor(TableDescriptorId.Library);
		public static readonly TableDescriptor Location =             new TableDescriptor(TableDescriptorId.Location);
		public static readonly TableDescriptor Keyword =              new TableDescriptor(TableDescriptorId.Keyword);
		public static readonly TableDescriptor KnowledgeItem =        new TableDescriptor(TableDescriptorId.KnowledgeItem);
		public static readonly TableDescriptor KnowledgeItemCategory= new TableDescriptor(TableDescriptorId.KnowledgeItemCategory);
		public static readonly TableDescriptor KnowledgeItemGroup=    new TableDescriptor(TableDescriptorId.KnowledgeItemGroup);
		public static readonly TableDescriptor KnowledgeItemKeyword = new TableDescriptor(TableDescriptorId.KnowledgeItemKeyword);
		public static readonly TableDescriptor Periodical =           new TableDescriptor(TableDescriptorId.Periodical);
		public static readonly TableDescriptor Person =               new TableDescriptor(TableDescriptorId.Person);
		/// <summary>
		/// Project is one of the two instances built with isCommonSchema set to true. It has no
		/// case in ProgressWeigh, GetCloudDbXmlTableFieldDescriptors, GetFieldDescriptor,
		/// TryGetFieldDescriptor, GetModificationFieldDescriptors or GetTableFieldDescriptors, so
		/// those throw for it. It is also left out of both GetTableDescriptors sequences.
		/// </summary>
		public static readonly TableDescriptor Project =              new TableDescriptor(TableDescriptorId.Project, true);
		public static readonly TableDescriptor Publisher =            new TableDescriptor(TableDescriptorId.Publisher);
		public static readonly TableDescriptor Reference =            new TableDescriptor(TableDescriptorId.Reference);
		public static readonly TableDescriptor ReferenceAuthor =      new TableDescriptor(TableDescriptorId.ReferenceAuthor);
		public static readonly TableDescriptor ReferenceCategory =    new TableDescriptor(TableDescriptorId.ReferenceCategory);
		public static readonly TableDescriptor ReferenceCollaborator= new TableDescriptor(TableDescriptorId.ReferenceCollaborator);
		public static readonly TableDescriptor ReferenceEditor =      new TableDescriptor(TableDescriptorId.ReferenceEditor);
		public static readonly TableDescriptor ReferenceGroup =       new TableDescriptor(TableDescriptorId.ReferenceGroup);
		public static readonly TableDescriptor ReferenceKeyword =     new TableDescriptor(TableDescriptorId.ReferenceKeyword);
		public static readonly TableDescriptor ReferenceOrganization= new TableDescriptor(TableDescriptorId.ReferenceOrganization);
		public static readonly TableDescriptor ReferenceOthersInvolved = new TableDescriptor(TableDescriptorId.ReferenceOthersInvolved);
		public static readonly TableDescriptor ReferencePublisher =   new TableDescriptor(TableDescriptorId.ReferencePublisher);
		public static readonly TableDescriptor ReferenceReference =   new TableDescriptor(TableDescriptorId.ReferenceReference);
		public static readonly TableDescriptor ReferenceTranslator =  new TableDescriptor(TableDescriptorId.ReferenceTranslator);
		public static readonly TableDescriptor SeriesTitle =          new TableDescriptor(TableDescriptorId.SeriesTitle);
		public static readonly TableDescriptor SeriesTitleEditor =    new TableDescriptor(TableDescriptorId.SeriesTitleEditor);
		public static readonly TableDescriptor TaskItem =             new TableDescriptor(TableDescriptorId.TaskItem);
		/// <summary>
		/// UserProject is the other common-schema instance. Its key is the pair ProjectKey and
		/// UserId, as returned by GetIDFieldDescriptors. Like Project, it is absent from the
		/// GetTableDescriptors sequences and throws in ProgressWeigh and GetTableFieldDescriptors.
		/// </summary>
		public static readonly TableDescriptor UserProject =          new TableDescriptor(TableDescriptorId.UserProject, true);
		#endregion Fields

		#region Properties

		/// <summary>
		/// Gives an integer weight from 1 to 25 for this table. Link tables and small entity tables
		/// weigh 1, and heavier tables weigh more: Reference is 25 and KnowledgeItem 15, so those
		/// two tables alone add up to 40. Every table yielded by GetTableDescriptors has a case
		/// here. Project and UserProject fall to the default and throw.
		/// </summary>
		internal int ProgressWeigh
		{
			get
			{
				switch (TableName)
				{
					case TableDescriptorId.Category:
					case TableDescriptorId.CategoryCategory:
					case TableDescriptorId.Group:
					case TableDescriptorId.ImportGroup:
					case TableDescriptorId.KnowledgeItemCategory:
					case TableDescriptorId.KnowledgeItemGroup:
					case TableDescriptorId.Library:
					case TableDescriptorId.ReferenceCollaborator:
					case TableDescriptorId.ReferenceGroup:
					case TableDescriptorId.ReferenceOrganization:
					case TableDescriptorId.ReferenceOthersInvolved:
					case TableDescriptorId.ReferencePublisher:
					case TableDescriptorId.ReferenceReference:
					case TableDescriptorId.SeriesTitle:
					case TableDescriptorId.SeriesTitleEditor: return 1;
					case TableDescriptorId.Annotation:
					case TableDescriptorId.EntityLink:
					case TableDescriptorId.ReferenceCategory:
					case TableDescriptorId.ReferenceEditor: return 2;
					case TableDescriptorId.ImportGroupReference:
					case TableDescriptorId.Location:
					case TableDescriptorId.Periodical:
					case TableDescriptorId.Publisher:
					case TableDescriptorId.ReferenceAuthor:
					case TableDescriptorId.ReferenceTranslator:
					case TableDescriptorId.TaskItem: return 3;
					case TableDescriptorId.Keyword:
					case TableDescriptorId.Person: return 5;
					case TableDescriptorId.KnowledgeItemKeyword: return 6;
					// The cases are not sorted by weight: ReferenceKeyword, at 8, comes after
					// KnowledgeItem, at 15. Read each return on its own.
					case TableDescriptorId.KnowledgeItem: return 15;
					case TableDescriptorId.ReferenceKeyword: return 8;
					case TableDescriptorId.Reference: return 25;
					// Project and UserProject reach this default, as would any TableDescriptorId
					// without a case above.
					default: throw new NotImplementedException();
				}
			}
		}
		/// <summary>
		/// Gets the <see cref="TableDescriptorId"/> of the table the <see cref="TableDescriptor"/> represents.
		/// </summary>
		public TableDescriptorId TableName { get; private set; }

		/// <summary>
		/// Gets a <see cref="String"/> representing the plural name of the table the <see cref="TableDescriptor"/> represents.
		/// </summary>
		public String TableNamePlural
		{
			// Tables whose plural is not the name plus "s" are listed explicitly. Every other
			// table gets its enum name plus "s", so Reference gives "References" and
			// ReferenceAuthor gives "ReferenceAuthors".
			get
			{
				switch (TableName)
				{
					case TableDescriptorId.Category: return "Categories";
					case TableDescriptorId.CategoryCategory: return "CategoryCategories";
					case TableDescriptorId.KnowledgeItemCategory: return "KnowledgeItemCategories";
					case TableDescriptorId.Library: return "Libraries";
					case TableDescriptorId.ReferenceCategory: return "ReferenceCategories";
					// ReferenceOthersInvolved is returned unchanged. The default rule would
					// otherwise produce "ReferenceOthersInvolveds".
					case TableDescriptorId.ReferenceOthersInvolved: return "ReferenceOthersInvolved";
					// Concatenation calls the enum's ToString, so the result keeps the member name
					// exactly, including its casing.
					default: return TableName + "s";
				}
			}
		}

		/// <summary>
		/// True only for Project and UserProject, the two instances built with the two-argument
		/// constructor. The setter is private, so the value is fixed once the static fields are
		/// initialised.
		/// </summary>
		public Boolean IsCommonSchema { get; private set; }

		#endregion Properties

		#region Methods
		/// <summary>
		/// Returns the fields of the CloudDbXml form of this table by choosing a CloudProjectSubset
		/// and forwarding it to GetSubsetTableFieldDescriptors. Entity tables mostly use their
		/// CloudDbXml subset and pass includeModificationInfo on. includeLocationFileType is
		/// forwarded only for Location. Project and UserProject have no case and throw.
		/// </summary>
		public System.Collections.Generic.IEnumerable<ITableFieldDescriptor> GetCloudDbXmlTableFieldDescriptors(bool includeModificationInfo = true, bool includeLocationFileType = false)
		{
			switch (TableName)
			{
				case TableDescriptorId.Annotation:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.AnnotationCloudDbXml, includeModificationInfo);

				case TableDescriptorId.Category:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.CategoryCloudDbXml, includeModificationInfo);

				case TableDescriptorId.CategoryCategory:
					// Link tables are called without includeModificationInfo.
					// GetSubsetTableFieldDescriptors ignores that flag for link subsets anyway, so
					// the result would be the same with it.
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.CategoryCategoryCloudDbXml);

				case TableDescriptorId.EntityLink:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.EntityLinkCloudDbXml, includeModificationInfo);

				case TableDescriptorId.Group:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.GroupCloudDbXml, includeModificationInfo);

				case TableDescriptorId.ImportGroup:
					// ImportGroup uses ImportGroupFull here rather than ImportGroupCloudDbXml, and
					// still honours includeModificationInfo.
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ImportGroupFull, includeModificationInfo);

				case TableDescriptorId.ImportGroupReference:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ImportGroupReference);

				case TableDescriptorId.Keyword:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.KeywordCloudDbXml, includeModificationInfo);

				case TableDescriptorId.KnowledgeItem:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemCloudDbXml, includeModificationInfo);

				case TableDescriptorId.KnowledgeItemCategory:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemCategory);

				case TableDescriptorId.KnowledgeItemGroup:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemGroup);

				case TableDescriptorId.KnowledgeItemKeyword:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemKeyword);

				case TableDescriptorId.Library:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.LibraryCloudDbXml, includeModificationInfo);

				case TableDescriptorId.Location:
					// This is the only case that forwards includeLocationFileType.
					// LocationTableFieldDescriptor is likewise the only class that receives it
					// inside GetSubsetTableFieldDescriptors.
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.LocationCloudDbXml, includeModificationInfo,includeLocationFileType);

				case TableDescriptorId.Periodical:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.PeriodicalCloudDbXml, includeModificationInfo);

				case TableDescriptorId.Person:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.PersonCloudDbXml, includeModificationInfo);

				case TableDescriptorId.Publisher:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.PublisherCloudDbXml, includeModificationInfo);

				case TableDescriptorId.Reference:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceCloudDbXml, includeModificationInfo);

				case TableDescriptorId.ReferenceAuthor:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceAuthor);

				case TableDescriptorId.ReferenceCategory:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceCategory);

				case TableDescriptorId.ReferenceCollaborator:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceCollaborator);

				case TableDescriptorId.ReferenceEditor:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceEditor);

				case TableDescriptorId.ReferenceGroup:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceGroup);

				case TableDescriptorId.ReferenceKeyword:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceKeyword);

				case TableDescriptorId.ReferenceOrganization:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceOrganization);

				case TableDescriptorId.ReferenceOthersInvolved:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceOthersInvolved);

				case TableDescriptorId.ReferencePublisher:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferencePublisher);

				case TableDescriptorId.ReferenceReference:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceReference);

				case TableDescriptorId.ReferenceTranslator:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceTranslator);

				case TableDescriptorId.SeriesTitle:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.SeriesTitleCloudDbXml, includeModificationInfo);

				case TableDescriptorId.SeriesTitleEditor:
					// SeriesTitleEditor passes includeModificationInfo on.
					// GetSubsetTableFieldDescriptors calls SeriesTitleEditorTableFieldDescriptor
					// without it, so the flag makes no difference for this table.
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.SeriesTitleEditor, includeModificationInfo);

				case TableDescriptorId.TaskItem:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.TaskItemCloudDbXml, includeModificationInfo);

				// Project and UserProject end up here.
				default: throw new NotImplementedException();
			}
		}
		/// <summary>
		/// Typed view of GetInsertTableFieldDescriptors. Each item is cast to
		/// ITableFieldDescriptor&lt;T&gt; as it is enumerated, so a descriptor of another value
		/// type fails with InvalidCastException only when that item is reached. Because this is an
		/// iterator, even the NotImplementedException for an unsupported table or database type is
		/// deferred until the first MoveNext.
		/// </summary>
		public IEnumerable<ITableFieldDescriptor<T>> GetInsertTableFieldDescriptors<T>(DatabaseType databaseType)
		{
			foreach (var item in GetInsertTableFieldDescriptors(databaseType))
				yield return (ITableFieldDescriptor<T>)item;
		}
		/// <summary>
		/// Chooses the fields written when a row is inserted into this table for the given database
		/// type. Entity tables use their full subset with modification info included. Link tables
		/// use their plain subset with the default of no modification info. Several entity tables
		/// are defined only for CommonSchema, SQLite and SDB4; for any other type their inner
		/// switch breaks out and the method reaches the NotImplementedException after the outer
		/// switch. This overload is not an iterator, so the exception is thrown at call time.
		/// </summary>
		public IEnumerable<ITableFieldDescriptor> GetInsertTableFieldDescriptors(DatabaseType databaseType)
		{
			switch (TableName)
			{
				case TableDescriptorId.Annotation:
					// Annotation and Category have no inner switch, so every database type gets
					// the same full list.
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.AnnotationFull, true);
				case TableDescriptorId.Category:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.Category, true);
				case TableDescriptorId.CategoryCategory:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.CategoryCategory);
				case TableDescriptorId.EntityLink:
					// EntityLink uses its SQLite full subset for all three supported types,
					// CommonSchema included.
					switch (databaseType)
					{
						case DatabaseType.CommonSchema:
						case DatabaseType.SQLite:
						case DatabaseType.SDB4:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.EntityLinkFullSQLite, true);
						// AzureSqlDb and Web are listed next to default but share its break, which
						// leads to the exception after the outer switch.
						case DatabaseType.AzureSqlDb:
						case DatabaseType.Web:
						default:
							break;
					}
					break;
				case TableDescriptorId.Group:
					switch (databaseType)
					{
						case DatabaseType.CommonSchema:
						case DatabaseType.SQLite:
						case DatabaseType.SDB4:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.GroupFull, true);
						case DatabaseType.AzureSqlDb:
						case DatabaseType.Web:
						default:
							break;
					}
					break;
				case TableDescriptorId.ImportGroup:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ImportGroupFull, true);
				case TableDescriptorId.ImportGroupReference:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ImportGroupReference);
				case TableDescriptorId.Keyword:
					switch (databaseType)
					{
						case DatabaseType.CommonSchema:
						case DatabaseType.SQLite:
						case DatabaseType.SDB4:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.KeywordFull, true);

						case DatabaseType.AzureSqlDb:
						case DatabaseType.Web:
						default:
							break;
					}
					break;
				// KnowledgeItem splits the supported types: SDB4 and SQLite get the SQLite subset,
				// and CommonSchema gets the Web subset.
				case TableDescriptorId.KnowledgeItem:
					switch (databaseType)
					{
						case DatabaseType.SDB4:
						case DatabaseType.SQLite:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemFullSQLite, true);

						case DatabaseType.CommonSchema:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemFullWeb, true);

						default:
							// Any other database type throws here at once, with a message naming
							// both the table and the database type, instead of falling through to
							// the bare exception at the end.
							throw new NotImplementedException(StringUtility.FormatString("GetInsertTableFieldDescriptors for TableName {0} and DatabaseType {1} is not defined", TableName, databaseType));
					}
				case TableDescriptorId.KnowledgeItemCategory:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemCategory);
				case TableDescriptorId.KnowledgeItemGroup:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemGroup);
				case TableDescriptorId.KnowledgeItemKeyword:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemKeyword);
				case TableDescriptorId.Library:
					switch (databaseType)
					{
						case DatabaseType.CommonSchema:
						case DatabaseType.SQLite:
						case DatabaseType.SDB4:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.LibraryFull, true);

						case DatabaseType.AzureSqlDb:
						case DatabaseType.Web:
						default:
							break;
					}
					break;
				// Location likewise gives CommonSchema LocationFullWeb and gives SDB4 and SQLite
				// LocationFullSQLite. Other types break and reach the final throw.
				case TableDescriptorId.Location:
					switch (databaseType)
					{
						case DatabaseType.SDB4:
						case DatabaseType.SQLite:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.LocationFullSQLite, true);

						case DatabaseType.CommonSchema:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.LocationFullWeb, true);

						default:
							break;
					}
					break;
				case TableDescriptorId.Periodical:
					switch (databaseType)
					{
						case DatabaseType.CommonSchema:
						case DatabaseType.SQLite:
						case DatabaseType.SDB4:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.PeriodicalFull, true);

						case DatabaseType.AzureSqlDb:
						case DatabaseType.Web:
						default:
							break;
					}
					break;
				case TableDescriptorId.Person:
					switch (databaseType)
					{
						case DatabaseType.CommonSchema:
						case DatabaseType.SQLite:
						case DatabaseType.SDB4:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.PersonFull, true);

						case DatabaseType.AzureSqlDb:
						case DatabaseType.Web:
						default:
							break;
					}
					break;
				// Project passes true here, but GetSubsetTableFieldDescriptors calls
				// ProjectTableFieldDescriptor without that flag, so the value has no effect.
				case TableDescriptorId.Project:
					switch (databaseType)
					{
						case DatabaseType.CommonSchema:
						case DatabaseType.SQLite:
						case DatabaseType.SDB4:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.Project, true);

						case DatabaseType.AzureSqlDb:
						case DatabaseType.Web:
						default:
							break;
					}
					break;
				case TableDescriptorId.Publisher:
					switch (databaseType)
					{
						case DatabaseType.CommonSchema:
						case DatabaseType.SQLite:
						case DatabaseType.SDB4:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.PublisherFull, true);

						case DatabaseType.AzureSqlDb:
						case DatabaseType.Web:
						default:
							break;
					}
					break;
				// Reference has separate branches for SDB4/SQLite and for CommonSchema. Both
				// return ReferenceFullSQLite with modification info, so both yield the same
				// fields.
				case TableDescriptorId.Reference:
					switch (databaseType)
					{
						case DatabaseType.SDB4:
						case DatabaseType.SQLite:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceFullSQLite, true);

						case DatabaseType.CommonSchema:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceFullSQLite, true);

						default:
							break;
					}
					break;
				case TableDescriptorId.ReferenceAuthor:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceAuthor);
				case TableDescriptorId.ReferenceCategory:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceCategory);
				case TableDescriptorId.ReferenceCollaborator:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceCollaborator);
				case TableDescriptorId.ReferenceGroup:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceGroup);
				case TableDescriptorId.ReferenceEditor:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceEditor);
				case TableDescriptorId.ReferenceKeyword:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceKeyword);
				case TableDescriptorId.ReferenceOrganization:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceOrganization);
				case TableDescriptorId.ReferenceOthersInvolved:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceOthersInvolved);
				case TableDescriptorId.ReferencePublisher:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferencePublisher);
				case TableDescriptorId.ReferenceReference:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceReference);
				case TableDescriptorId.ReferenceTranslator:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceTranslator);
				case TableDescriptorId.SeriesTitle:
					switch (databaseType)
					{
						case DatabaseType.CommonSchema:
						case DatabaseType.SQLite:
						case DatabaseType.SDB4:
							return GetSubsetTableFieldDescriptors(CloudProjectSubset.SeriesTitleFull, true);

						case DatabaseType.AzureSqlDb:
						case DatabaseType.Web:
						default:
							break;
					}
					break;
				case TableDescriptorId.SeriesTitleEditor:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.SeriesTitleEditor);
				// TaskItem and UserProject return their subsets for every database type, with no
				// inner switch.
				case TableDescriptorId.TaskItem:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.TaskItemFull, true);
				case TableDescriptorId.UserProject:
					return GetSubsetTableFieldDescriptors(CloudProjectSubset.UserProject, true);
				default:
					break;
			}
			// Reached when an inner switch breaks for an unsupported database type. Every table
			// has a case in the outer switch, so the outer default sends nothing here unless a
			// TableDescriptorId has no case.
			throw new NotImplementedException();
		}
		/// <summary>
		/// Typed wrapper that uses Enumerable.Cast, so each item is cast only as the sequence is
		/// enumerated.
		/// </summary>
		public IEnumerable<ITableFieldDescriptor<T>> GetUpdateTableFieldDescriptors<T>(TableDescriptor mainTableDescriptor, DatabaseType databaseType)
			=> GetUpdateTableFieldDescriptors(mainTableDescriptor, databaseType).Cast<ITableFieldDescriptor<T>>();

		/// <summary>
		/// Picks the fields written when this table is updated on behalf of mainTableDescriptor.
		/// Only three link tables depend on the main side. KnowledgeItemCategory and
		/// KnowledgeItemKeyword choose a subset by whether the caller started from the category or
		/// keyword, or from the knowledge item. ReferenceReference uses a parent-reference list
		/// when the main table is Reference. A null main table and every other combination fall
		/// back to the insert list for databaseType, including its exceptions for unsupported
		/// types.
		/// </summary>
		public IEnumerable<ITableFieldDescriptor> GetUpdateTableFieldDescriptors(TableDescriptor mainTableDescriptor, DatabaseType databaseType)
		{
			if (mainTableDescriptor == null)
				return GetInsertTableFieldDescriptors(databaseType);

			switch (TableName)
			{
				case TableDescriptorId.KnowledgeItemCategory:
					switch (mainTableDescriptor.TableName)
					{
						case TableDescriptorId.Category:
							// From the Category side, the KnowledgeItemCategory class is called
							// directly with CategoryKnowledgeItem. GetSubsetTableFieldDescriptors
							// has no case for that subset and would throw for it.
							return KnowledgeItemCategoryTableFieldDescriptor.GetTableFieldDescriptors(CloudProjectSubset.CategoryKnowledgeItem);

						case TableDescriptorId.KnowledgeItem:
							return KnowledgeItemCategoryTableFieldDescriptor.GetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemCategory);
							
						default:
							// A main table other than Category or KnowledgeItem falls back to the
							// insert list.
							return GetInsertTableFieldDescriptors(databaseType);
					}
				case TableDescriptorId.KnowledgeItemKeyword:
					switch (mainTableDescriptor.TableName)
					{
						case TableDescriptorId.Keyword:
							// For KeywordKnowledgeItem this direct call does the same as the
							// matching case in GetSubsetTableFieldDescriptors.
							return KnowledgeItemKeywordTableFieldDescriptor.GetTableFieldDescriptors(CloudProjectSubset.KeywordKnowledgeItem);

						case TableDescriptorId.KnowledgeItem:
							return KnowledgeItemKeywordTableFieldDescriptor.GetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemKeyword);
						default:
							return GetInsertTableFieldDescriptors(databaseType);
					}
				case TableDescriptorId.ReferenceReference:
					// With Reference as the main table, ReferenceReference uses a dedicated
					// parent-reference list; any other main table gets the insert fields.
					if (mainTableDescriptor.TableName == TableDescriptorId.Reference)
						return ReferenceReferenceTableFieldDescriptor.GetTableFieldDescriptorsForParentReference();
					else
						return GetInsertTableFieldDescriptors(databaseType);

				default:
					return GetInsertTableFieldDescriptors(databaseType);
			}
		}

		/// <summary>
		/// Builds an update field list from the names of changed properties. Any name for which
		/// TryGetFieldDescriptor returns null is dropped, and Distinct makes two names that map to
		/// one field count once. The result is sorted by FieldName, so fields named B and A come
		/// back as A, B whatever the order of propertyNames. propertyNames is enumerated several
		/// times, and LINQ Contains throws ArgumentNullException if it is null. For Project the
		/// lookup throws, because TryGetFieldDescriptor has no Project case, unless "Reset" is
		/// present.
		/// </summary>
		public List<ITableFieldDescriptor<T>> GetUpdateTableFieldDescriptors<T>(IEnumerable<String> propertyNames, DatabaseType databaseType)
		{
			// A "Reset" entry overrides every other name: the result is all insert fields except
			// the key fields, unsorted and without the EntityLink additions. Except uses the
			// descriptors' equality and also drops duplicates within the insert list.
			if (propertyNames.Contains("Reset"))
				return
					(this.
					GetInsertTableFieldDescriptors<T>(databaseType).
					Except(
						this.GetIDFieldDescriptors<T>()
					)).ToList();

			// Each name is paired with its looked-up descriptor only long enough to filter out
			// nulls, and then reduced back to the descriptor.
			List<ITableFieldDescriptor<T>> returnValue = new List<ITableFieldDescriptor<T>>(
				 propertyNames.
					Select(propertyName => new { propertyName, tableFieldDescriptor = this.TryGetFieldDescriptor<T>(propertyName) }).
					Where(a => a.tableFieldDescriptor != null).
					Select(a => a.tableFieldDescriptor).
					Distinct()
			);

			#region For entity links, the source/target types must also be supplied
			// For EntityLink, a changed "Source" or "Target" adds both the ID field and the type
			// field of that end, so that the pair is written together. These fields are added
			// after the Distinct step.
			if (TableName == TableDescriptorId.EntityLink)
			{
				if (propertyNames.Contains("Source"))
				{
					// Casting through object lets the compiler accept the conversion to
					// ITableFieldDescriptor<T> for an open T. The cast is checked at run time and
					// throws InvalidCastException if the descriptor is not of that generic type.
					returnValue.Add((ITableFieldDescriptor<T>)(object)EntityLinkTableFieldDescriptor.SourceID);
					returnValue.Add((ITableFieldDescriptor<T>)(object)EntityLinkTableFieldDescriptor.SourceType);
				}
				if (propertyNames.Contains("Target"))
				{
					returnValue.Add((ITableFieldDescriptor<T>)(object)EntityLinkTableFieldDescriptor.TargetID);
					returnValue.Add((ITableFieldDescriptor<T>)(object)EntityLinkTableFieldDescriptor.TargetType);
				}
			}
			#endregion For entity links, the source/target types must also be supplied

			// String.CompareTo compares using the current culture, so the order follows that
			// culture's rules rather than ordinal character codes.
			returnValue.Sort((x, y) => x.FieldName.CompareTo(y.FieldName));

			return returnValue;
		}

		/// <summary>
		/// Static typed wrapper over the untyped subset lookup. It casts each descriptor during
		/// iteration, so a mismatched value type surfaces only when that element is reached.
		/// </summary>
		public static IEnumerable<ITableFieldDescriptor<T>> GetSubsetTableFieldDescriptors<T>(CloudProjectSubset subset, Boolean includeModificationInfo = false, bool includeLocationFileType = false)
		{
			foreach (var item in GetSubsetTableFieldDescriptors(subset, includeModificationInfo,includeLocationFileType))
				yield return (ITableFieldDescriptor<T>)item;
		}
		/// <summary>
		/// Returns an <see cref="IEnumerable{ITableFieldDescriptor}"/> representing an excerpt of the properties of a table.
		/// </summary>
		/// <param name="subset"></param>
		/// <param name="includeModificationInfo"></param>
		/// <returns></returns>
		public static IEnumerable<ITableFieldDescriptor> GetSubsetTableFieldDescriptors(CloudProjectSubset subset, Boolean includeModificationInfo = false, bool includeLocationFileType = false)
		{
			// Groups the subsets by the table they belong to and forwards to that table's
			// descriptor class. Entity classes receive the subset and includeModificationInfo so
			// they can narrow their field list. Link tables have one fixed list and get neither
			// flag. CategoryKnowledgeItem and GroupKnowledgeItem have no case here and throw,
			// although GetTableDescriptor(CloudProjectSubset) maps them to link tables.
			switch (subset)
			{
				case CloudProjectSubset.AnnotationFull:
				case CloudProjectSubset.AnnotationCloudDbXml: return AnnotationTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				case CloudProjectSubset.Category:
				case CloudProjectSubset.CategoryWithoutHierarchy:
				case CloudProjectSubset.CategoryCloudDbXml: return CategoryTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				case CloudProjectSubset.CategoryCategory:
				case CloudProjectSubset.CategoryCategoryCloudDbXml:
				// Three category-hierarchy subsets share one list, because
				// CategoryCategoryTableFieldDescriptor is called without arguments.
				case CloudProjectSubset.CategoryRelationship: return CategoryCategoryTableFieldDescriptor.GetTableFieldDescriptors();

				case CloudProjectSubset.EntityLinkCore:
				case CloudProjectSubset.EntityLinkFullSQLite:
				case CloudProjectSubset.EntityLinkCloudDbXml: return EntityLinkTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				case CloudProjectSubset.GroupCore:
				case CloudProjectSubset.GroupFull:
				case CloudProjectSubset.GroupInsertSqlite:
				case CloudProjectSubset.GroupCloudDbXml:
				case CloudProjectSubset.GroupReferencesKnowledgeItems: return GroupTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				case CloudProjectSubset.ImportGroupCore:
				case CloudProjectSubset.ImportGroupFull:
				case CloudProjectSubset.ImportGroupCloudDbXml:
					return ImportGroupTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				// ImportGroupReference is a link table, so its single list ignores both flags.
				case CloudProjectSubset.ImportGroupReference: return ImportGroupReferenceTableFieldDescriptor.GetTableFieldDescriptors();

				case CloudProjectSubset.KeywordCore:
				case CloudProjectSubset.KeywordFull:
				case CloudProjectSubset.KeywordInsertSqlite:
				case CloudProjectSubset.KeywordCloudDbXml:
				case CloudProjectSubset.KeywordReferencesKnowledgeItems: return KeywordTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				// KeywordKnowledgeItem is the only link subset passed on as an argument, which
				// lets the class distinguish it from the plain KnowledgeItemKeyword case below.
				// That case calls the overload without arguments.
				case CloudProjectSubset.KeywordKnowledgeItem: return KnowledgeItemKeywordTableFieldDescriptor.GetTableFieldDescriptors(subset);

				case CloudProjectSubset.KnowledgeItemId:
				case CloudProjectSubset.KnowledgeItemEdit:
				case CloudProjectSubset.KnowledgeItemFullSQLite:
				case CloudProjectSubset.KnowledgeItemFullWeb:
				case CloudProjectSubset.KnowledgeItemQuotation:
				case CloudProjectSubset.KnowledgeItemCloudDbXml:
				case CloudProjectSubset.KnowledgeItemFullDesktop:
				case CloudProjectSubset.KnowledgeItemIdAndStaticIds: return KnowledgeItemTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				case CloudProjectSubset.KnowledgeItemCategory: return KnowledgeItemCategoryTableFieldDescriptor.GetTableFieldDescriptors();

				case CloudProjectSubset.KnowledgeItemGroup: return KnowledgeItemGroupTableFieldDescriptor.GetTableFieldDescriptors();

				case CloudProjectSubset.KnowledgeItemKeyword: return KnowledgeItemKeywordTableFieldDescriptor.GetTableFieldDescriptors();

				case CloudProjectSubset.LibraryCore:
				case CloudProjectSubset.LibraryFull:
				case CloudProjectSubset.LibraryCloudDbXml:
				case CloudProjectSubset.LibraryLocations: return LibraryTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				case CloudProjectSubset.LocationAttachments:
				case CloudProjectSubset.LocationCore:
				case CloudProjectSubset.LocationFullSQLite:
				case CloudProjectSubset.LocationFullWeb:
				case CloudProjectSubset.LocationCloudDbXml:
				case CloudProjectSubset.LocationWithAnnotations:
				// Location is the only class that also receives includeLocationFileType. For every
				// other subset, the caller's value of that flag is ignored.
				case CloudProjectSubset.LocationFullDesktop: return LocationTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo,includeLocationFileType);

				case CloudProjectSubset.PeriodicalCore:
				case CloudProjectSubset.PeriodicalFull:
				case CloudProjectSubset.PeriodicalCloudDbXml:
				case CloudProjectSubset.PeriodicalReferences: return PeriodicalTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				case CloudProjectSubset.PersonCore:
				case CloudProjectSubset.PersonFormatPublication:
				case CloudProjectSubset.PersonFull:
				case CloudProjectSubset.PersonCloudDbXml:
				case CloudProjectSubset.PersonReferencesSeriesTitles: return PersonTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				// Project's list comes from a call without arguments, so includeModificationInfo
				// has no effect on it.
				case CloudProjectSubset.Project: return ProjectTableFieldDescriptor.GetTableFieldDescriptors();

				case CloudProjectSubset.PublisherCore:
				case CloudProjectSubset.PublisherFull:
				case CloudProjectSubset.PublisherCloudDbXml:
				case CloudProjectSubset.PublisherReferences: return PublisherTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				case CloudProjectSubset.ReferenceAbstractToC:
				case CloudProjectSubset.ReferenceBibliography:
				case CloudProjectSubset.ReferenceContent:
                case CloudProjectSubset.ReferenceFormatPublication:
				case CloudProjectSubset.ReferenceFullDesktop:
				case CloudProjectSubset.ReferenceFullWeb:
				case CloudProjectSubset.ReferenceId:
				case CloudProjectSubset.ReferenceIdentifiers:
				case CloudProjectSubset.ReferenceNotesLocationsTasks:
				case CloudProjectSubset.ReferenceNavigation:
				case CloudProjectSubset.ReferenceQuotations:
				case CloudProjectSubset.ReferenceReferrals:
				case CloudProjectSubset.ReferenceShortTitle:
				case CloudProjectSubset.ReferenceShortTitleUpdate:
				case CloudProjectSubset.ReferenceTitle:
				case CloudProjectSubset.ReferenceCloudDbXml:
				case CloudProjectSubset.ReferenceLocationsWithAnnotations:
				case CloudProjectSubset.ReferenceIdAndStaticIds:
				case CloudProjectSubset.ReferenceFullSQLite:
				case CloudProjectSubset.ReferencePersons:
				case CloudProjectSubset.ReferenceSeriesTitlesPeriodicals:
				// All Reference subsets, ReferenceFullSQLite included, go to the same class. It
				// receives the subset and decides the fields for each one.
				case CloudProjectSubset.ReferenceFullExportCommon: return ReferenceTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				case CloudProjectSubset.ReferenceAuthor: return ReferenceAuthorTableFieldDescriptor.GetTableFieldDescriptors();
				case CloudProjectSubset.ReferenceCategory: return ReferenceCategoryTableFieldDescriptor.GetTableFieldDescriptors();
				case CloudProjectSubset.ReferenceCollaborator: return ReferenceCollaboratorTableFieldDescriptor.GetTableFieldDescriptors();
				case CloudProjectSubset.ReferenceEditor: return ReferenceEditorTableFieldDescriptor.GetTableFieldDescriptors();
				case CloudProjectSubset.ReferenceGroup: return ReferenceGroupTableFieldDescriptor.GetTableFieldDescriptors();
				case CloudProjectSubset.ReferenceKeyword: return ReferenceKeywordTableFieldDescriptor.GetTableFieldDescriptors();
				case CloudProjectSubset.ReferenceOrganization: return ReferenceOrganizationTableFieldDescriptor.GetTableFieldDescriptors();
				case CloudProjectSubset.ReferenceOthersInvolved: return ReferenceOthersInvolvedTableFieldDescriptor.GetTableFieldDescriptors();
				case CloudProjectSubset.ReferencePublisher: return ReferencePublisherTableFieldDescriptor.GetTableFieldDescriptors();
				case CloudProjectSubset.ReferenceReference: return ReferenceReferenceTableFieldDescriptor.GetTableFieldDescriptors();
				case CloudProjectSubset.ReferenceTranslator: return ReferenceTranslatorTableFieldDescriptor.GetTableFieldDescriptors();

				case CloudProjectSubset.SeriesTitleCore:
				case CloudProjectSubset.SeriesTitleFull:
				case CloudProjectSubset.SeriesTitleCloudDbXml:
				case CloudProjectSubset.SeriesTitleEditorsReferences: return SeriesTitleTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				// SeriesTitleEditor is handled as a link table with a single fixed list.
				case CloudProjectSubset.SeriesTitleEditor: return SeriesTitleEditorTableFieldDescriptor.GetTableFieldDescriptors();

				case CloudProjectSubset.TaskItemCore:
				case CloudProjectSubset.TaskItemFull:
				case CloudProjectSubset.TaskItemCloudDbXml:
				case CloudProjectSubset.TaskItemId:
				case CloudProjectSubset.TaskItemNavigation:
				case CloudProjectSubset.TaskItemFullDesktop: return TaskItemTableFieldDescriptor.GetTableFieldDescriptors(subset, includeModificationInfo);

				case CloudProjectSubset.UserProject:
					return UserProjectTableFieldDescriptor.GetTableFieldDescriptors();

				// Any subset without a case ends here with a message naming the subset. The method
				// is not an iterator, so the exception is thrown at call time.
				default: throw new NotImplementedException(StringUtility.FormatString("GetSubsetTableFieldDescriptors for Subset {0} is not implemented", subset));
			}
		}

		/// <summary>
		/// Typed form of GetFieldDescriptor. The single cast fails at once if the descriptor's
		/// value type is not T.
		/// </summary>
		public ITableFieldDescriptor<T> GetFieldDescriptor<T>(String propertyName)
		=> (ITableFieldDescriptor<T>)GetFieldDescriptor(propertyName);
		/// <summary>
		/// Looks up the field for a property name through this table's GetTableFieldDescriptor. How
		/// an unknown name is handled is left to each per-table class. Project has no case here and
		/// throws NotImplementedException.
		/// </summary>
		public ITableFieldDescriptor GetFieldDescriptor(String propertyName)
		{
			switch (TableName)
			{
				case TableDescriptorId.Annotation: return AnnotationTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Category: return CategoryTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.CategoryCategory: return CategoryCategoryTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.EntityLink: return EntityLinkTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Group: return GroupTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ImportGroup: return ImportGroupTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ImportGroupReference: return ImportGroupReferenceTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Keyword: return KeywordTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.KnowledgeItem: return KnowledgeItemTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.KnowledgeItemCategory: return KnowledgeItemCategoryTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.KnowledgeItemGroup: return KnowledgeItemGroupTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.KnowledgeItemKeyword: return KnowledgeItemKeywordTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Library: return LibraryTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Location: return LocationTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Periodical: return PeriodicalTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Person: return PersonTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Publisher: return PublisherTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Reference: return ReferenceTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceAuthor: return ReferenceAuthorTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceCategory: return ReferenceCategoryTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceCollaborator: return ReferenceCollaboratorTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceEditor: return ReferenceEditorTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceGroup: return ReferenceGroupTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceKeyword: return ReferenceKeywordTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceOrganization: return ReferenceOrganizationTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceOthersInvolved: return ReferenceOthersInvolvedTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferencePublisher: return ReferencePublisherTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceReference: return ReferenceReferenceTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceTranslator: return ReferenceTranslatorTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.SeriesTitle: return SeriesTitleTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.SeriesTitleEditor: return SeriesTitleEditorTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.TaskItem: return TaskItemTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				case TableDescriptorId.UserProject: return UserProjectTableFieldDescriptor.GetTableFieldDescriptor(propertyName);

				default: throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Uses the default null main table, so link tables return their keys in the null-main
		/// order; for ReferenceAuthor that is ReferenceID, then PersonID. The cast is deferred to
		/// enumeration.
		/// </summary>
		public IEnumerable<ITableFieldDescriptor<T>> GetIDFieldDescriptors<T>()
			=> GetIDFieldDescriptors().Cast<ITableFieldDescriptor<T>>();

		/// <summary>
		/// Yields the key fields of this table. Entity tables yield their single ID, and Project
		/// yields its Key. Most link tables yield both foreign keys, with the key of
		/// mainTableDescriptor's table first. A null main table gives the same order as the first
		/// side tested, and a main table matching neither side yields nothing. As an iterator, the
		/// method runs only when enumerated, and the NotImplementedException for an unknown table
		/// is raised at that point.
		/// </summary>
		public IEnumerable<ITableFieldDescriptor> GetIDFieldDescriptors(TableDescriptor mainTableDescriptor = null)
		{
			switch (TableName)
			{
				case TableDescriptorId.Annotation:
					yield return AnnotationTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.Category:
					yield return CategoryTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.CategoryCategory:
					// CategoryCategory has a single key, SubcategoryID, and ignores
					// mainTableDescriptor.
					yield return CategoryCategoryTableFieldDescriptor.SubcategoryID;
					break;

				case TableDescriptorId.EntityLink:
					yield return EntityLinkTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.Group:
					yield return GroupTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.ImportGroup:
					yield return ImportGroupTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.ImportGroupReference:
					// These are identity checks against the static instances. For example, main
					// Reference yields ReferenceID then ImportGroupID, while main Location yields
					// nothing at all.
					if (mainTableDescriptor == null || mainTableDescriptor == ImportGroup)
					{
						yield return ImportGroupReferenceTableFieldDescriptor.ImportGroupID;
						yield return ImportGroupReferenceTableFieldDescriptor.ReferenceID;
					}
					else if (mainTableDescriptor == Reference)
					{
						yield return ImportGroupReferenceTableFieldDescriptor.ReferenceID;
						yield return ImportGroupReferenceTableFieldDescriptor.ImportGroupID;
					}
					break;

				case TableDescriptorId.Keyword:
					yield return KeywordTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.KnowledgeItem:
					yield return KnowledgeItemTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.KnowledgeItemCategory:
					// The same pattern is used for every two-sided link table below: the main
					// table's key comes first, and null counts as the first side tested.
					if (mainTableDescriptor == null || mainTableDescriptor == KnowledgeItem)
					{
						yield return KnowledgeItemCategoryTableFieldDescriptor.KnowledgeItemID;
						yield return KnowledgeItemCategoryTableFieldDescriptor.CategoryID;
					}
					else if (mainTableDescriptor == Category)
					{
						yield return KnowledgeItemCategoryTableFieldDescriptor.CategoryID;
						yield return KnowledgeItemCategoryTableFieldDescriptor.KnowledgeItemID;
					}
					break;

				case TableDescriptorId.KnowledgeItemGroup:
					if (mainTableDescriptor == null || mainTableDescriptor == KnowledgeItem)
					{
						yield return KnowledgeItemGroupTableFieldDescriptor.KnowledgeItemID;
						yield return KnowledgeItemGroupTableFieldDescriptor.GroupID;
					}
					else if (mainTableDescriptor == Group)
					{
						yield return KnowledgeItemGroupTableFieldDescriptor.GroupID;
						yield return KnowledgeItemGroupTableFieldDescriptor.KnowledgeItemID;
					}
					break;

				case TableDescriptorId.KnowledgeItemKeyword:
					if (mainTableDescriptor == null || mainTableDescriptor == KnowledgeItem)
					{
						yield return KnowledgeItemKeywordTableFieldDescriptor.KnowledgeItemID;
						yield return KnowledgeItemKeywordTableFieldDescriptor.KeywordID;
					}
					else if (mainTableDescriptor == Keyword)
					{
						yield return KnowledgeItemKeywordTableFieldDescriptor.KeywordID;
						yield return KnowledgeItemKeywordTableFieldDescriptor.KnowledgeItemID;
					}
					break;

				case TableDescriptorId.Library:
					yield return LibraryTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.Location:
					yield return LocationTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.Periodical:
					yield return PeriodicalTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.Person:
					yield return PersonTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.Project:
					// Project's identifying field is Key rather than ID.
					yield return ProjectTableFieldDescriptor.Key;
					break;

				case TableDescriptorId.Publisher:
					yield return PublisherTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.Reference:
					yield return ReferenceTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.ReferenceAuthor:
					if (mainTableDescriptor == null || mainTableDescriptor == Reference)
					{
						yield return ReferenceAuthorTableFieldDescriptor.ReferenceID;
						yield return ReferenceAuthorTableFieldDescriptor.PersonID;
					}
					else if (mainTableDescriptor == Person)
					{
						yield return ReferenceAuthorTableFieldDescriptor.PersonID;
						yield return ReferenceAuthorTableFieldDescriptor.ReferenceID;
					}
					break;

				case TableDescriptorId.ReferenceCategory:
					if (mainTableDescriptor == null || mainTableDescriptor == Reference)
					{
						yield return ReferenceCategoryTableFieldDescriptor.ReferenceID;
						yield return ReferenceCategoryTableFieldDescriptor.CategoryID;
					}
					else if (mainTableDescriptor == Category)
					{
						yield return ReferenceCategoryTableFieldDescriptor.CategoryID;
						yield return ReferenceCategoryTableFieldDescriptor.ReferenceID;
					}
					break;

				case TableDescriptorId.ReferenceCollaborator:
					if (mainTableDescriptor == null || mainTableDescriptor == Reference)
					{
						yield return ReferenceCollaboratorTableFieldDescriptor.ReferenceID;
						yield return ReferenceCollaboratorTableFieldDescriptor.PersonID;
					}
					else if (mainTableDescriptor == Person)
					{
						yield return ReferenceCollaboratorTableFieldDescriptor.PersonID;
						yield return ReferenceCollaboratorTableFieldDescriptor.ReferenceID;
					}
					break;

				case TableDescriptorId.ReferenceEditor:
					if (mainTableDescriptor == null || mainTableDescriptor == Reference)
					{
						yield return ReferenceEditorTableFieldDescriptor.ReferenceID;
						yield return ReferenceEditorTableFieldDescriptor.PersonID;
					}
					else if (mainTableDescriptor == Person)
					{
						yield return ReferenceEditorTableFieldDescriptor.PersonID;
						yield return ReferenceEditorTableFieldDescriptor.ReferenceID;
					}
					break;

				case TableDescriptorId.ReferenceGroup:
					if (mainTableDescriptor == null || mainTableDescriptor == Reference)
					{
						yield return ReferenceGroupTableFieldDescriptor.ReferenceID;
						yield return ReferenceGroupTableFieldDescriptor.GroupID;
					}
					else if (mainTableDescriptor == Group)
					{
						yield return ReferenceGroupTableFieldDescriptor.GroupID;
						yield return ReferenceGroupTableFieldDescriptor.ReferenceID;
					}
					break;

				case TableDescriptorId.ReferenceKeyword:
					if (mainTableDescriptor == null || mainTableDescriptor == Reference)
					{
						yield return ReferenceKeywordTableFieldDescriptor.ReferenceID;
						yield return ReferenceKeywordTableFieldDescriptor.KeywordID;
					}
					else if (mainTableDescriptor == Keyword)
					{
						yield return ReferenceKeywordTableFieldDescriptor.KeywordID;
						yield return ReferenceKeywordTableFieldDescriptor.ReferenceID;
					}
					break;

				case TableDescriptorId.ReferenceOrganization:
					if (mainTableDescriptor == null || mainTableDescriptor == Reference)
					{
						yield return ReferenceOrganizationTableFieldDescriptor.ReferenceID;
						yield return ReferenceOrganizationTableFieldDescriptor.PersonID;
					}
					else if (mainTableDescriptor == Person)
					{
						yield return ReferenceOrganizationTableFieldDescriptor.PersonID;
						yield return ReferenceOrganizationTableFieldDescriptor.ReferenceID;
					}
					break;

				case TableDescriptorId.ReferenceOthersInvolved:
					if (mainTableDescriptor == null || mainTableDescriptor == Reference)
					{
						yield return ReferenceOthersInvolvedTableFieldDescriptor.ReferenceID;
						yield return ReferenceOthersInvolvedTableFieldDescriptor.PersonID;
					}
					else if (mainTableDescriptor == Person)
					{
						yield return ReferenceOthersInvolvedTableFieldDescriptor.PersonID;
						yield return ReferenceOthersInvolvedTableFieldDescriptor.ReferenceID;
					}
					break;

				case TableDescriptorId.ReferencePublisher:
					if (mainTableDescriptor == null || mainTableDescriptor == Reference)
					{
						yield return ReferencePublisherTableFieldDescriptor.ReferenceID;
						yield return ReferencePublisherTableFieldDescriptor.PublisherID;
					}
					else if (mainTableDescriptor == Publisher)
					{
						yield return ReferencePublisherTableFieldDescriptor.PublisherID;
						yield return ReferencePublisherTableFieldDescriptor.ReferenceID;
					}
					break;

				// ReferenceReference always yields ChildReferenceID then ParentReferenceID,
				// whatever the main table.
				case TableDescriptorId.ReferenceReference:
					yield return ReferenceReferenceTableFieldDescriptor.ChildReferenceID;
					yield return ReferenceReferenceTableFieldDescriptor.ParentReferenceID;
					break;

				case TableDescriptorId.ReferenceTranslator:
					if (mainTableDescriptor == null || mainTableDescriptor == Reference)
					{
						yield return ReferenceTranslatorTableFieldDescriptor.ReferenceID;
						yield return ReferenceTranslatorTableFieldDescriptor.PersonID;
					}
					else if (mainTableDescriptor == Person)
					{
						yield return ReferenceTranslatorTableFieldDescriptor.PersonID;
						yield return ReferenceTranslatorTableFieldDescriptor.ReferenceID;
					}
					break;

				case TableDescriptorId.SeriesTitle:
					yield return SeriesTitleTableFieldDescriptor.ID;
					break;

				case TableDescriptorId.SeriesTitleEditor:
					if (mainTableDescriptor == null || mainTableDescriptor == SeriesTitle)
					{
						yield return SeriesTitleEditorTableFieldDescriptor.SeriesTitleID;
						yield return SeriesTitleEditorTableFieldDescriptor.PersonID;
					}
					else if (mainTableDescriptor == Person)
					{
						yield return SeriesTitleEditorTableFieldDescriptor.PersonID;
						yield return SeriesTitleEditorTableFieldDescriptor.SeriesTitleID;
					}
					break;

				case TableDescriptorId.TaskItem:
					yield return TaskItemTableFieldDescriptor.ID;
					break;

				// UserProject has a composite key of ProjectKey followed by UserId, independent of
				// the main table.
				case TableDescriptorId.UserProject:
					yield return UserProjectTableFieldDescriptor.ProjectKey;
					yield return UserProjectTableFieldDescriptor.UserId;
					break;

				// Each of the 34 static instances has a case above, so only a TableDescriptorId
				// without an instance reaches this. The exception is raised on enumeration.
				default: throw new NotImplementedException(StringUtility.FormatString("GetIDFieldDescriptor for TableDescriptor {0} is not implemented", TableName));
			}
		}
		/// <summary>
		/// Maps an entity's collection or parent property to the link table that holds it, and
		/// returns one of the static instances. The checks run in order and the first match wins.
		/// Several properties share a table: Parent and ParentCategory both give CategoryCategory,
		/// and ChildReferences and ParentReference both give ReferenceReference. Any other
		/// property, including null, gives null.
		/// </summary>
		public static TableDescriptor GetDependentTable(ICitaviPropertyDescriptor property)
		{
			if (property == CategoryPropertyDescriptor.Parent) return CategoryCategory;
			if (property == CategoryPropertyDescriptor.ParentCategory) return CategoryCategory;
			if (property == CategoryPropertyDescriptor.KnowledgeItems) return KnowledgeItemCategory;
			if (property == KeywordPropertyDescriptor.KnowledgeItems) return KnowledgeItemKeyword;

			if (property == KnowledgeItemPropertyDescriptor.Categories) return KnowledgeItemCategory;
			if (property == KnowledgeItemPropertyDescriptor.Groups) return KnowledgeItemGroup;
			if (property == KnowledgeItemPropertyDescriptor.Keywords) return KnowledgeItemKeyword;

			if (property == ReferencePropertyDescriptor.Authors) return ReferenceAuthor;
			if (property == ReferencePropertyDescriptor.Categories) return ReferenceCategory;
			if (property == ReferencePropertyDescriptor.ChildReferences) return ReferenceReference;
			if (property == ReferencePropertyDescriptor.Collaborators) return ReferenceCollaborator;
			if (property == ReferencePropertyDescriptor.Editors) return ReferenceEditor;
			if (property == ReferencePropertyDescriptor.Groups) return ReferenceGroup;
			if (property == ReferencePropertyDescriptor.Keywords) return ReferenceKeyword;
			if (property == ReferencePropertyDescriptor.Organizations) return ReferenceOrganization;
			if (property == ReferencePropertyDescriptor.OthersInvolved) return ReferenceOthersInvolved;
			if (property == ReferencePropertyDescriptor.ParentReference) return ReferenceReference;
			if (property == ReferencePropertyDescriptor.Publishers) return ReferencePublisher;
			if (property == ReferencePropertyDescriptor.Translators) return ReferenceTranslator;

			if (property == SeriesTitlePropertyDescriptor.Editors) return SeriesTitleEditor;

			return null;
		}
		/// <summary>
		/// Lists the link tables that depend on this table, seen from its side. Only Category,
		/// ImportGroup, Keyword, KnowledgeItem, Reference and SeriesTitle have entries. Every other
		/// table, link tables included, yields an empty sequence, because the switch has no default
		/// and nothing throws.
		/// </summary>
		public IEnumerable<TableDescriptor> GetDependentTables()
		{
			switch (TableName)
			{
				case TableDescriptorId.Category:
					yield return CategoryCategory;
					yield return KnowledgeItemCategory;
					break;
				case TableDescriptorId.ImportGroup:
					yield return ImportGroupReference;
					break;
				case TableDescriptorId.Keyword:
					yield return KnowledgeItemKeyword;
					break;
				case TableDescriptorId.KnowledgeItem:
					yield return KnowledgeItemCategory;
					yield return KnowledgeItemGroup;
					yield return KnowledgeItemKeyword;
					break;
				case TableDescriptorId.Reference:
					// Reference yields its eleven link tables in the same order that
					// GetTableDescriptors lists them.
					yield return ReferenceAuthor;
					yield return ReferenceCategory;
					yield return ReferenceCollaborator;
					yield return ReferenceEditor;
					yield return ReferenceGroup;
					yield return ReferenceKeyword;
					yield return ReferenceOrganization;
					yield return ReferenceOthersInvolved;
					yield return ReferencePublisher;
					yield return ReferenceReference;
					yield return ReferenceTranslator;
					break;
				case TableDescriptorId.SeriesTitle:
					yield return SeriesTitleEditor;
					break;
			}
		}
		/// <summary>
		/// Typed iterator over the modification fields; each item is cast as it is yielded.
		/// </summary>
		public IEnumerable<ITableFieldDescriptor<T>> GetModificationFieldDescriptors<T>()
		{
			foreach (var item in GetModificationFieldDescriptors())
				yield return (ITableFieldDescriptor<T>)item;

		}
		/// <summary>
		/// Yields the ModifiedBy and ModifiedOn fields for this table, in that order. The Reference
		/// link tables for people, publishers and child references return the fields of
		/// ReferenceTableFieldDescriptor, and SeriesTitleEditor returns those of
		/// SeriesTitleTableFieldDescriptor. ImportGroup and the remaining link tables yield
		/// nothing. Project and UserProject reach the default, which throws on enumeration.
		/// </summary>
		public IEnumerable<ITableFieldDescriptor> GetModificationFieldDescriptors()
		{
			switch (TableName)
			{
				case TableDescriptorId.Annotation:
					yield return AnnotationTableFieldDescriptor.ModifiedBy;
					yield return AnnotationTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.Category:
					yield return CategoryTableFieldDescriptor.ModifiedBy;
					yield return CategoryTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.EntityLink:
					yield return EntityLinkTableFieldDescriptor.ModifiedBy;
					yield return EntityLinkTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.Group:
					yield return GroupTableFieldDescriptor.ModifiedBy;
					yield return GroupTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.Keyword:
					yield return KeywordTableFieldDescriptor.ModifiedBy;
					yield return KeywordTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.KnowledgeItem:
					yield return KnowledgeItemTableFieldDescriptor.ModifiedBy;
					yield return KnowledgeItemTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.Library:
					yield return LibraryTableFieldDescriptor.ModifiedBy;
					yield return LibraryTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.Location:
					yield return LocationTableFieldDescriptor.ModifiedBy;
					yield return LocationTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.Periodical:
					yield return PeriodicalTableFieldDescriptor.ModifiedBy;
					yield return PeriodicalTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.Person:
					yield return PersonTableFieldDescriptor.ModifiedBy;
					yield return PersonTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.Publisher:
					yield return PublisherTableFieldDescriptor.ModifiedBy;
					yield return PublisherTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.Reference:
				// ReferenceCategory, ReferenceGroup and ReferenceKeyword are not in this group;
				// they belong to the empty group further down.
				case TableDescriptorId.ReferenceAuthor:
				case TableDescriptorId.ReferenceCollaborator:
				case TableDescriptorId.ReferenceEditor:
				case TableDescriptorId.ReferenceOrganization:
				case TableDescriptorId.ReferenceOthersInvolved:
				case TableDescriptorId.ReferencePublisher:
				case TableDescriptorId.ReferenceReference:
				case TableDescriptorId.ReferenceTranslator:
					yield return ReferenceTableFieldDescriptor.ModifiedBy;
					yield return ReferenceTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.SeriesTitle:
				case TableDescriptorId.SeriesTitleEditor:
					yield return SeriesTitleTableFieldDescriptor.ModifiedBy;
					yield return SeriesTitleTableFieldDescriptor.ModifiedOn;
					break;

				case TableDescriptorId.TaskItem:
					yield return TaskItemTableFieldDescriptor.ModifiedBy;
					yield return TaskItemTableFieldDescriptor.ModifiedOn;
					break;

				// These tables have no modification fields. The explicit case lets them yield an
				// empty sequence instead of reaching the throwing default.
				case TableDescriptorId.CategoryCategory:
				case TableDescriptorId.ImportGroup:
				case TableDescriptorId.ImportGroupReference:
				case TableDescriptorId.KnowledgeItemCategory:
				case TableDescriptorId.KnowledgeItemGroup:
				case TableDescriptorId.KnowledgeItemKeyword:
				case TableDescriptorId.ReferenceCategory:
				case TableDescriptorId.ReferenceGroup:
				case TableDescriptorId.ReferenceKeyword:
					break;


				default: throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Returns the shared instance for an id. Every one of the 34 ids used by the static fields
		/// has a case, so the default is reached only for an id without an instance.
		/// </summary>
		public static TableDescriptor GetTableDescriptor(TableDescriptorId id)
		{
			switch (id)
			{
				case TableDescriptorId.Annotation:           return Annotation;
				case TableDescriptorId.Category:             return Category;
				case TableDescriptorId.CategoryCategory:     return CategoryCategory;
				case TableDescriptorId.EntityLink:           return EntityLink;
				case TableDescriptorId.Group:                return Group;
				case TableDescriptorId.ImportGroup:          return ImportGroup;
				case TableDescriptorId.ImportGroupReference: return ImportGroupReference;
				case TableDescriptorId.Keyword:              return Keyword;
				case TableDescriptorId.KnowledgeItem:        return KnowledgeItem;
				case TableDescriptorId.KnowledgeItemCategory: return KnowledgeItemCategory;
				case TableDescriptorId.KnowledgeItemGroup:   return KnowledgeItemGroup;
				case TableDescriptorId.KnowledgeItemKeyword: return KnowledgeItemKeyword;
				case TableDescriptorId.Library:              return Library;
				case TableDescriptorId.Location:             return Location;
				case TableDescriptorId.Periodical:           return Periodical;
				case TableDescriptorId.Person:               return Person;
				case TableDescriptorId.Project:              return Project;
				case TableDescriptorId.Publisher:            return Publisher;
				case TableDescriptorId.Reference:            return Reference;
				case TableDescriptorId.ReferenceAuthor:      return ReferenceAuthor;
				case TableDescriptorId.ReferenceCategory:    return ReferenceCategory;
				case TableDescriptorId.ReferenceCollaborator:return ReferenceCollaborator;
				case TableDescriptorId.ReferenceEditor:      return ReferenceEditor;
				case TableDescriptorId.ReferenceGroup:       return ReferenceGroup;
				case TableDescriptorId.ReferenceKeyword:     return ReferenceKeyword;
				case TableDescriptorId.ReferenceOrganization:return ReferenceOrganization;
				case TableDescriptorId.ReferenceOthersInvolved: return ReferenceOthersInvolved;
				case TableDescriptorId.ReferencePublisher:   return ReferencePublisher;
				case TableDescriptorId.ReferenceReference:   return ReferenceReference;
				case TableDescriptorId.ReferenceTranslator:  return ReferenceTranslator;
				case TableDescriptorId.SeriesTitle:          return SeriesTitle;
				case TableDescriptorId.SeriesTitleEditor:    return SeriesTitleEditor;
				case TableDescriptorId.TaskItem:             return TaskItem;
				case TableDescriptorId.UserProject:          return UserProject;
				default: throw new NotImplementedException();
			}
		}
		/// <summary>
		/// Parses the name into a TableDescriptorId with StringUtility.ParseEnum and returns the
		/// matching instance, so "Reference" yields Reference. What happens for a name that is not
		/// an enum member depends on ParseEnum.
		/// </summary>
		public static TableDescriptor GetTableDescriptor(String tableName)
		{
			return GetTableDescriptor(StringUtility.ParseEnum<TableDescriptorId>(tableName));
		}

		/// <summary>
		/// Uses only the simple type name, without its namespace, so a class named Person resolves
		/// to the Person descriptor.
		/// </summary>
		public static TableDescriptor GetTableDescriptor(System.Type type)
		{
			return GetTableDescriptor(type.Name);
		}
		/// <summary>
		/// Returns the table that a subset belongs to, the reverse of
		/// GetSubsetTableFieldDescriptors. CategoryKnowledgeItem, KeywordKnowledgeItem and
		/// GroupKnowledgeItem map to link tables, not to Category, Keyword or Group. Some subsets
		/// that GetSubsetTableFieldDescriptors accepts have no case here and throw:
		/// AnnotationCloudDbXml, ImportGroupCloudDbXml, Project and UserProject.
		/// </summary>
		public static TableDescriptor GetTableDescriptor(CloudProjectSubset subset)
		{
			switch (subset)
			{
				case CloudProjectSubset.AnnotationFull: return Annotation;

				case CloudProjectSubset.Category:
				case CloudProjectSubset.CategoryWithoutHierarchy:
				case CloudProjectSubset.CategoryCloudDbXml: return Category;

				case CloudProjectSubset.CategoryKnowledgeItem: return KnowledgeItemCategory;

				case CloudProjectSubset.CategoryCategory:
				case CloudProjectSubset.CategoryCategoryCloudDbXml:
				case CloudProjectSubset.CategoryRelationship:
					return CategoryCategory;

				case CloudProjectSubset.EntityLinkCore:
				case CloudProjectSubset.EntityLinkFullSQLite:
				case CloudProjectSubset.EntityLinkCloudDbXml: return EntityLink;

				case CloudProjectSubset.GroupCore:
				case CloudProjectSubset.GroupFull:
				case CloudProjectSubset.GroupInsertSqlite:
				case CloudProjectSubset.GroupCloudDbXml:
				case CloudProjectSubset.GroupReferencesKnowledgeItems:
					return Group;
				// GroupKnowledgeItem resolves to the link table even though
				// GetSubsetTableFieldDescriptors has no case for it.
				case CloudProjectSubset.GroupKnowledgeItem:
					return KnowledgeItemGroup;
				case CloudProjectSubset.ImportGroupCore:
				case CloudProjectSubset.ImportGroupFull:
					return ImportGroup;

				case CloudProjectSubset.ImportGroupReference:
					return ImportGroupReference;

				case CloudProjectSubset.KeywordCore:
				case CloudProjectSubset.KeywordFull:
				case CloudProjectSubset.KeywordInsertSqlite:
				case CloudProjectSubset.KeywordCloudDbXml:
				case CloudProjectSubset.KeywordReferencesKnowledgeItems:
					return Keyword;

				case CloudProjectSubset.KeywordKnowledgeItem:
					return KnowledgeItemKeyword;

				case CloudProjectSubset.KnowledgeItemId:
				case CloudProjectSubset.KnowledgeItemEdit:
				case CloudProjectSubset.KnowledgeItemFullSQLite:
				case CloudProjectSubset.KnowledgeItemFullWeb:
				case CloudProjectSubset.KnowledgeItemQuotation:
				case CloudProjectSubset.KnowledgeItemCloudDbXml:
				case CloudProjectSubset.KnowledgeItemFullDesktop:
				case CloudProjectSubset.KnowledgeItemIdAndStaticIds:
					return KnowledgeItem;

				case CloudProjectSubset.KnowledgeItemCategory: return KnowledgeItemCategory;

				case CloudProjectSubset.KnowledgeItemGroup: return KnowledgeItemGroup;

				case CloudProjectSubset.KnowledgeItemKeyword: return KnowledgeItemKeyword;

				case CloudProjectSubset.LibraryCore:
				case CloudProjectSubset.LibraryFull:
				case CloudProjectSubset.LibraryCloudDbXml:
				case CloudProjectSubset.LibraryLocations:
					return Library;

				case CloudProjectSubset.LocationAttachments:
				case CloudProjectSubset.LocationCore:
				case CloudProjectSubset.LocationFullSQLite:
				case CloudProjectSubset.LocationFullWeb:
				case CloudProjectSubset.LocationCloudDbXml:
				case CloudProjectSubset.LocationWithAnnotations:
				case CloudProjectSubset.LocationFullDesktop:
					return Location;

				case CloudProjectSubset.PeriodicalCore:
				case CloudProjectSubset.PeriodicalFull:
				case CloudProjectSubset.PeriodicalCloudDbXml:
				case CloudProjectSubset.PeriodicalReferences:
					return Periodical;

				case CloudProjectSubset.PersonCore:
				case CloudProjectSubset.PersonFormatPublication:
				case CloudProjectSubset.PersonFull:
				case CloudProjectSubset.PersonCloudDbXml:
				case CloudProjectSubset.PersonReferencesSeriesTitles:
					return Person;

				case CloudProjectSubset.PublisherCore:
				case CloudProjectSubset.PublisherFull:
				case CloudProjectSubset.PublisherCloudDbXml:
				case CloudProjectSubset.PublisherReferences:
					return Publisher;

				case CloudProjectSubset.ReferenceAbstractToC:
				case CloudProjectSubset.ReferenceBibliography:
				case CloudProjectSubset.ReferenceContent:
				case CloudProjectSubset.ReferenceFormatPublication:
				case CloudProjectSubset.ReferenceFullDesktop:
				case CloudProjectSubset.ReferenceFullWeb:
				case CloudProjectSubset.ReferenceId:
				case CloudProjectSubset.ReferenceIdentifiers:
				case CloudProjectSubset.ReferenceNotesLocationsTasks:
				case CloudProjectSubset.ReferenceNavigation:
				case CloudProjectSubset.ReferenceQuotations:
				case CloudProjectSubset.ReferenceReferrals:
				case CloudProjectSubset.ReferenceShortTitle:
				case CloudProjectSubset.ReferenceShortTitleUpdate:
				case CloudProjectSubset.ReferenceTitle:
				case CloudProjectSubset.ReferenceCloudDbXml:
				case CloudProjectSubset.ReferenceLocationsWithAnnotations:
				case CloudProjectSubset.ReferenceIdAndStaticIds:
				case CloudProjectSubset.ReferenceFullSQLite:
				case CloudProjectSubset.ReferencePersons:
				case CloudProjectSubset.ReferenceSeriesTitlesPeriodicals:
				case CloudProjectSubset.ReferenceFullExportCommon:
					return Reference;

				case CloudProjectSubset.ReferenceAuthor: return ReferenceAuthor;
				case CloudProjectSubset.ReferenceCategory: return ReferenceCategory;
				case CloudProjectSubset.ReferenceCollaborator: return ReferenceCollaborator;
				case CloudProjectSubset.ReferenceEditor: return ReferenceEditor;
				case CloudProjectSubset.ReferenceGroup: return ReferenceGroup;
				case CloudProjectSubset.ReferenceKeyword: return ReferenceKeyword;
				case CloudProjectSubset.ReferenceOrganization: return ReferenceOrganization;
				case CloudProjectSubset.ReferenceOthersInvolved: return ReferenceOthersInvolved;
				case CloudProjectSubset.ReferencePublisher: return ReferencePublisher;
				case CloudProjectSubset.ReferenceReference: return ReferenceReference;
				case CloudProjectSubset.ReferenceTranslator: return ReferenceTranslator;

				case CloudProjectSubset.SeriesTitleCore:
				case CloudProjectSubset.SeriesTitleFull:
				case CloudProjectSubset.SeriesTitleCloudDbXml:
				case CloudProjectSubset.SeriesTitleEditorsReferences:
					return SeriesTitle;

				case CloudProjectSubset.SeriesTitleEditor: return SeriesTitleEditor;

				case CloudProjectSubset.TaskItemCore:
				case CloudProjectSubset.TaskItemFull:
				case CloudProjectSubset.TaskItemCloudDbXml:
				case CloudProjectSubset.TaskItemId:
				case CloudProjectSubset.TaskItemNavigation:
				case CloudProjectSubset.TaskItemFullDesktop:
					return TaskItem;

				// Thrown at call time with the subset's name in the message.
				default: throw new NotImplementedException(StringUtility.FormatString("GetTableFieldDescriptor for Subset {0} is not implemented", subset));
			}
		}
		/// <summary>
		/// Yields the 32 tables that are not common-schema, in a fixed order. The order places
		/// Category before CategoryCategory, Person and Reference before ReferenceAuthor,
		/// KnowledgeItem before its three link tables, and both ImportGroup and Reference before
		/// ImportGroupReference. ProgressWeigh summed over this sequence gives 108: fifteen tables
		/// of weight 1, four of 2, seven of 3 and two of 5, plus 6, 8, 15 and 25.
		/// </summary>
		public static IEnumerable<TableDescriptor> GetTableDescriptors()
		{
			//Do not change the order
			yield return Category;
			yield return CategoryCategory;
			yield return Group;
			yield return ImportGroup;
			yield return Keyword;
			yield return Library;
			yield return Periodical;
			yield return Person;
			yield return Publisher;
			yield return SeriesTitle;
			yield return SeriesTitleEditor;
			yield return Reference;
			yield return ReferenceAuthor;
			yield return ReferenceCategory;
			yield return ReferenceCollaborator;
			yield return ReferenceEditor;
			yield return ReferenceGroup;
			yield return ReferenceKeyword;
			yield return ReferenceOrganization;
			yield return ReferenceOthersInvolved;
			yield return ReferencePublisher;
			yield return ReferenceReference;
			yield return ReferenceTranslator;
			yield return ImportGroupReference;
			yield return Location;
			yield return Annotation;
			yield return KnowledgeItem;
			yield return KnowledgeItemCategory;
			yield return KnowledgeItemGroup;
			yield return KnowledgeItemKeyword;
			yield return TaskItem;
			yield return EntityLink;

		}
		/// <summary>
		/// Variant with 31 tables. ImportGroupReference moves up to follow ImportGroup, ahead of
		/// Reference, and ReferenceTranslator does not appear. Its ProgressWeigh total is therefore
		/// 105, three less than the other sequence.
		/// </summary>
		public static IEnumerable<TableDescriptor> GetTableDescriptorsC5()
		{
			//Do not change the order
			yield return Category;
			yield return CategoryCategory;
			yield return Group;
			yield return ImportGroup;
			yield return ImportGroupReference;
			yield return Keyword;
			yield return Library;
			yield return Periodical;
			yield return Person;
			yield return Publisher;
			yield return SeriesTitle;
			yield return SeriesTitleEditor;
			yield return Reference;
			yield return ReferenceAuthor;
			yield return ReferenceCategory;
			yield return ReferenceCollaborator;
			yield return ReferenceEditor;
			yield return ReferenceGroup;
			yield return ReferenceKeyword;
			yield return ReferenceOrganization;
			yield return ReferenceOthersInvolved;
			yield return ReferencePublisher;
			yield return ReferenceReference;
			yield return Location;
			yield return Annotation;
			yield return KnowledgeItem;
			yield return KnowledgeItemCategory;
			yield return KnowledgeItemGroup;
			yield return KnowledgeItemKeyword;
			yield return TaskItem;
			yield return EntityLink;

		}
		/// <summary>
		/// Casts the whole sequence from GetTableFieldDescriptors(false) rather than each element.
		/// The cast succeeds only if that sequence object itself converts to
		/// IEnumerable&lt;ITableFieldDescriptor&lt;T&gt;&gt;; otherwise it throws
		/// InvalidCastException at call time.
		/// </summary>
		public IEnumerable<ITableFieldDescriptor<T>> GetTableFieldDescriptors<T>()
		=> (IEnumerable<ITableFieldDescriptor<T>>)GetTableFieldDescriptors(false);

		/// <summary>
		/// Gets a <see cref="IEnumerable{T}"/> of <see cref="ITableFieldDescriptor"/> representing all properties of the <see cref="TableDescriptor"/>.
		/// </summary>
		/// <param name="includeModificationInfo"></param>
		/// <returns></returns>
		public IEnumerable<ITableFieldDescriptor> GetTableFieldDescriptors(Boolean includeModificationInfo = false)
		{
			// Returns every field of this table. Annotation and Category call their class's
			// overload that takes only the flag. Entity tables otherwise use their CloudDbXml
			// subset, and link tables their own subset, which ignores includeModificationInfo.
			// Project and UserProject have no case and throw.
			switch (TableName)
			{
				case TableDescriptorId.Annotation: return AnnotationTableFieldDescriptor.GetTableFieldDescriptors(includeModificationInfo);
				case TableDescriptorId.Category: return CategoryTableFieldDescriptor.GetTableFieldDescriptors(includeModificationInfo);
				case TableDescriptorId.CategoryCategory: return GetSubsetTableFieldDescriptors(CloudProjectSubset.CategoryCategory, includeModificationInfo);
				case TableDescriptorId.EntityLink: return GetSubsetTableFieldDescriptors(CloudProjectSubset.EntityLinkCloudDbXml, includeModificationInfo);
				case TableDescriptorId.Group: return GetSubsetTableFieldDescriptors(CloudProjectSubset.GroupCloudDbXml, includeModificationInfo);
				case TableDescriptorId.ImportGroup: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ImportGroupFull, includeModificationInfo);
				// ImportGroupReference gets the flag passed, but its subset list is fixed, so the
				// flag has no effect.
				case TableDescriptorId.ImportGroupReference: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ImportGroupReference, includeModificationInfo);
				case TableDescriptorId.Keyword: return GetSubsetTableFieldDescriptors(CloudProjectSubset.KeywordCloudDbXml, includeModificationInfo);
				case TableDescriptorId.KnowledgeItem: return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemCloudDbXml, includeModificationInfo);
				case TableDescriptorId.KnowledgeItemCategory: return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemCategory, includeModificationInfo);
				case TableDescriptorId.KnowledgeItemGroup: return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemGroup, includeModificationInfo);
				case TableDescriptorId.KnowledgeItemKeyword: return GetSubsetTableFieldDescriptors(CloudProjectSubset.KnowledgeItemKeyword, includeModificationInfo);
				case TableDescriptorId.Library: return GetSubsetTableFieldDescriptors(CloudProjectSubset.LibraryCloudDbXml, includeModificationInfo);
				case TableDescriptorId.Location: return GetSubsetTableFieldDescriptors(CloudProjectSubset.LocationCloudDbXml, includeModificationInfo);
				case TableDescriptorId.Periodical: return GetSubsetTableFieldDescriptors(CloudProjectSubset.PeriodicalCloudDbXml, includeModificationInfo);
				case TableDescriptorId.Person: return GetSubsetTableFieldDescriptors(CloudProjectSubset.PersonCloudDbXml, includeModificationInfo);
				case TableDescriptorId.Publisher: return GetSubsetTableFieldDescriptors(CloudProjectSubset.PublisherCloudDbXml, includeModificationInfo);
				case TableDescriptorId.Reference: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceCloudDbXml, includeModificationInfo);
				case TableDescriptorId.ReferenceAuthor: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceAuthor, includeModificationInfo);
				case TableDescriptorId.ReferenceCategory: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceCategory, includeModificationInfo);
				case TableDescriptorId.ReferenceCollaborator: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceCollaborator, includeModificationInfo);
				case TableDescriptorId.ReferenceEditor: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceEditor, includeModificationInfo);
				case TableDescriptorId.ReferenceGroup: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceGroup, includeModificationInfo);
				case TableDescriptorId.ReferenceKeyword: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceKeyword, includeModificationInfo);
				case TableDescriptorId.ReferenceOrganization: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceOrganization, includeModificationInfo);
				case TableDescriptorId.ReferenceOthersInvolved: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceOthersInvolved, includeModificationInfo);
				case TableDescriptorId.ReferencePublisher: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferencePublisher, includeModificationInfo);
				case TableDescriptorId.ReferenceReference: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceReference, includeModificationInfo);
				case TableDescriptorId.ReferenceTranslator: return GetSubsetTableFieldDescriptors(CloudProjectSubset.ReferenceTranslator, includeModificationInfo);
				case TableDescriptorId.SeriesTitle: return GetSubsetTableFieldDescriptors(CloudProjectSubset.SeriesTitleCloudDbXml, includeModificationInfo);
				case TableDescriptorId.SeriesTitleEditor: return GetSubsetTableFieldDescriptors(CloudProjectSubset.SeriesTitleEditor, includeModificationInfo);
				case TableDescriptorId.TaskItem: return GetSubsetTableFieldDescriptors(CloudProjectSubset.TaskItemCloudDbXml, includeModificationInfo);
				default: throw new NotImplementedException();
			}
		}
		public ITableFieldDescriptor<T> TryGetFieldDescriptor<T>(String propertyName)
		=> (ITableFieldDescriptor<T>)TryGetFieldDescriptor(propertyName); 
		/// <summary>
		/// Works like GetFieldDescriptor but calls each class's TryGetTableFieldDescriptor;
		/// GetUpdateTableFieldDescriptors treats a null result as no such field. The table switch
		/// itself still throws: Project has no case, whatever the name.
		/// </summary>
		public ITableFieldDescriptor TryGetFieldDescriptor(String propertyName)
		{
			switch (TableName)
			{
				case TableDescriptorId.Annotation: return AnnotationTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Category: return CategoryTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.CategoryCategory: return CategoryCategoryTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.EntityLink: return EntityLinkTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Group: return GroupTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ImportGroup: return ImportGroupTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ImportGroupReference: return ImportGroupReferenceTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Keyword: return KeywordTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.KnowledgeItem: return KnowledgeItemTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.KnowledgeItemCategory: return KnowledgeItemCategoryTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.KnowledgeItemGroup: return KnowledgeItemGroupTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.KnowledgeItemKeyword: return KnowledgeItemKeywordTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Library: return LibraryTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Location: return LocationTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Periodical: return PeriodicalTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Person: return PersonTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Publisher: return PublisherTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.Reference: return ReferenceTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceAuthor: return ReferenceAuthorTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceCategory: return ReferenceCategoryTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceCollaborator: return ReferenceCollaboratorTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceEditor: return ReferenceEditorTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceGroup: return ReferenceGroupTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceKeyword: return ReferenceKeywordTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceOrganization: return ReferenceOrganizationTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceOthersInvolved: return ReferenceOthersInvolvedTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferencePublisher: return ReferencePublisherTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceReference: return ReferenceReferenceTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.ReferenceTranslator: return ReferenceTranslatorTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.SeriesTitle: return SeriesTitleTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.SeriesTitleEditor: return SeriesTitleEditorTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.TaskItem: return TaskItemTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				case TableDescriptorId.UserProject: return UserProjectTableFieldDescriptor.TryGetTableFieldDescriptor(propertyName);

				default: throw new NotImplementedException();
			}
		}
		/// <summary>
		/// Decides whether a field belongs in the given subset. KnowledgeItem and Reference ask the
		/// field descriptor itself, which must be of that table's descriptor class or the cast
		/// throws InvalidCastException. Every other table checks membership in the subset's list,
		/// built with includeModificationInfo true. That list is rebuilt on each call and throws
		/// for a subset unknown to GetSubsetTableFieldDescriptors.
		/// </summary>
		public Boolean ShouldSerialize(ITableFieldDescriptor tableFieldDescriptor, CloudProjectSubset subset)
		{
			switch (TableName)
			{
				case TableDescriptorId.KnowledgeItem: return ((KnowledgeItemTableFieldDescriptor)tableFieldDescriptor).ShouldSerialize(subset);
				case TableDescriptorId.Reference: return ((ReferenceTableFieldDescriptor)tableFieldDescriptor).ShouldSerialize(subset);
				default: return GetSubsetTableFieldDescriptors(subset, true).Contains(tableFieldDescriptor);
			}
		}

		/// <summary>
		/// Returns true for every table except Reference, which defers to
		/// ReferenceTableFieldDescriptor for properties that have no table field. Because of the
		/// short-circuit, that call is made only for Reference.
		/// </summary>
		public Boolean ShouldSerializeNonTableFieldDescriptorProperty(String propertyName, CloudProjectSubset subset)
		{
			return TableName != TableDescriptorId.Reference || ReferenceTableFieldDescriptor.ShouldSerializeNonTableFieldDescriptorProperty(propertyName, subset);
		}
		/// <summary>
		/// Returns the enum member name, for example "KnowledgeItem", which
		/// GetTableDescriptor(String) can parse back.
		/// </summary>
		public override string ToString()
		{
			return TableName.ToString();
		}
		#endregion Methods

		#region Constructors
		/// <summary>
		/// Private, so only the static fields create instances; IsCommonSchema keeps its default of
		/// false.
		/// </summary>
		private TableDescriptor(TableDescriptorId id)
		{
			this.TableName = id;
		}

		/// <summary>
		/// Used only for Project and UserProject, the two instances whose IsCommonSchema is true.
		/// </summary>
		private TableDescriptor(TableDescriptorId id, Boolean isCommonSchema)
		{
			this.TableName      = id;
			this.IsCommonSchema = isCommonSchema;
		}
		#endregion Constructors
	}
}
