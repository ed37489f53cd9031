/*
 * Reads a project exchange XML document into an existing project and stages everything it finds in
 * the project's load bucket. The public Load overloads all wrap their input in an XmlReader with
 * the same settings and pass it to the internal Load, which reads the root attributes and then
 * walks table elements in the fixed order given by the table descriptors. Entity tables are turned
 * into objects field by field through LoadEntity. Link tables become (parent, child, index)
 * triples through EnumerateMtoNSubtree. Only after the whole document is read does the bucket get
 * initialized, and desktop database projects then mark every entity as inserted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence
{
	public class XmlToProject
	{
		#region Methods

		/// <summary>
		/// The reader opened from the path is disposed when loading ends, and that also closes the
		/// file.
		/// </summary>
		public void Load(string filePath, BackgroundWorker backgroundWorker = null)
		{
			using(var reader = XmlReader.Create(filePath, GetXmlReaderSettings()))
				Load(reader, backgroundWorker);
		}

		/// <summary>
		/// The settings leave CloseInput at its default of false, so the caller's stream stays open
		/// after the reader is disposed.
		/// </summary>
		public void Load(Stream stream, BackgroundWorker backgroundWorker = null)
		{
			using(var reader = XmlReader.Create(stream, GetXmlReaderSettings()))
				Load(reader, backgroundWorker);
		}

		/// <summary>
		/// As with the stream overload, the caller's text reader is not closed here.
		/// </summary>
		public void Load(TextReader input, BackgroundWorker backgroundWorker = null)
		{
			using(var reader = XmlReader.Create(input, GetXmlReaderSettings()))
				Load(reader, backgroundWorker);
		}

		/// <summary>
		/// Expects a reader positioned before the root element. It fills the project and its load
		/// bucket from that root, so the project passed to the constructor must already exist.
		/// </summary>
		internal void Load(XmlReader r, BackgroundWorker backgroundWorker)
		{
			// Both resets happen before any parsing, so they take effect even if the document is
			// later rejected.
			_project.Addresses._attachmentsFolderPath = null;
			_project.LoadBucket.NeedsReorderingOfCategoryAndKeywordKnowledgeItems = true;

			if (!r.ReadToFollowing("CitaviExchangeData"))
				throw new XmlException("Invalid XML. Root node \"CitaviExchangeData\" not found.");
			Version version = null;

			// Attribute order does not matter. A continue inside this switch moves on to the next
			// attribute, which skips that value without failing.
			while (r.MoveToNextAttribute())
			{
				switch (r.Name)
				{
					case "Changeset":
						// The changeset is stored only when the project has a persistence manager.
						if (_project.PersistenceManager == null) continue;

						_project.PersistenceManager.Changeset = r.ReadContentAsLong();
						break;
					case "Name":
						_project.Name = r.Value;
						break;
					case "ConnectionIdentifier":
						// The connection identifier becomes the project key only when the engine
						// is the Word add-in.
						if (_project.Engine.EngineType != CitaviEngineType.WordAddIn) continue;

						_project.Key = r.Value;
						break;
					case "Version":
						// A malformed version string makes the Version constructor throw, which
						// stops the load.
						version = new Version(r.Value);
						break;
				}
			}

			if (version is null)
				throw new XmlException("Invalid XML. Attribute \"Version\" of root node \"CitaviExchangeData\" not found.");

			// This returns the reader from the last attribute to the root element, so the element
			// walk starts from the root.
			r.MoveToElement();

			// current is a forward-only cursor over the table descriptors, and i is its index.
			// Tables in the document must appear in descriptor order. Example: if 30 descriptors
			// exist and the cursor moves past three of them, progress is reported as 3 * 100 / 30
			// = 10 percent.
			var i = 0;
			var tableDescriptors = TableDescriptor.GetTableDescriptors();
			var count = tableDescriptors.Count();
			var current = tableDescriptors.GetEnumerator();
			current.MoveNext();

			while (r.ReadToElement())
			{
				// ReadToElement hands out the element the loop starts on (the root) first and
				// enters it on the next call.
				if (r.Name.Equals("CitaviExchangeData", StringComparison.Ordinal))
					continue;

				if (r.Name.Equals("ProjectSettings", StringComparison.Ordinal))
				{
					using(var subtree = r.ReadSubtree())
						_project.ProjectSettings.LoadXml(subtree);
					continue;
				}
				else if (r.Name.Equals("ProjectUserSettings", StringComparison.Ordinal))
				{
					using(var subtree = r.ReadSubtree())
						_project.ProjectUserSettings.LoadXml(subtree);
					continue;
				}

				// An element is skipped if its name matches no descriptor at or after the cursor.
				// That covers unknown names and tables already passed. Disposing an empty subtree
				// reader moves the outer reader to the end of that element.
				if (!tableDescriptors.Skip(i).Any(d => r.Name.Equals(d.TableNamePlural, StringComparison.Ordinal)))
				{
					using(r.ReadSubtree()) { }
					continue;
				}

				//Advance to the table matching r.Name
				while (!r.Name.Equals(current.Current.TableNamePlural, StringComparison.Ordinal))
				{
					i++;
					backgroundWorker.ReportProgressSafe(i * 100 / count);

					if (!current.MoveNext()) return;
				}

				// TableName is the per-row element name inside the table. TableNamePlural is the
				// name of the table element itself.
				var tableDescriptor = current.Current;
				var tableName = tableDescriptor.TableName.ToString();

				switch (tableDescriptor.TableName)
				{
					case TableDescriptorId.Annotation:
						// ToList runs the lazy enumeration while the subtree reader is still open.
						// If the reading were deferred until after the using block ended, it would
						// run against a disposed reader.
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new Annotation(_project, id), subtreeReader, tableName, AnnotationTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					case TableDescriptorId.Category:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new Category(_project, id, false), subtreeReader, tableName, CategoryTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					case TableDescriptorId.CategoryCategory:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.CategoryCategoryIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.EntityLink:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new EntityLink(_project, id), subtreeReader, tableName, EntityLinkTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					case TableDescriptorId.Group:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new Group(_project, id), subtreeReader, tableName, GroupTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					case TableDescriptorId.ImportGroup:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new ImportGroup(_project, id), subtreeReader, tableName, ImportGroupTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					case TableDescriptorId.ImportGroupReference:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.ImportGroupReferenceIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.Keyword:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new Keyword(_project, id, false), subtreeReader, tableName, KeywordTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					case TableDescriptorId.KnowledgeItem:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new KnowledgeItem(_project, id, false), subtreeReader, tableName, KnowledgeItemTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					case TableDescriptorId.KnowledgeItemCategory:
						// Only the knowledge item category and keyword links carry a manual index
						// after each child id.
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.KnowledgeItemCategoryIds.AddRange(EnumerateMtoNSubtree(subtreeReader, true).ToList());
						break;

					case TableDescriptorId.KnowledgeItemGroup:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.KnowledgeItemGroupIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.KnowledgeItemKeyword:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.KnowledgeItemKeywordIds.AddRange(EnumerateMtoNSubtree(subtreeReader, true).ToList());
						break;

					case TableDescriptorId.Library:
						// Libraries are added to the bucket in ascending order of their data
						// contract priority rather than in document order.
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new Library(_project, id), subtreeReader, tableName, LibraryTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList().OrderBy(library => library._dataContractPriority));
						break;

					case TableDescriptorId.Location:
						// Location is the only table whose descriptors are requested with a second
						// argument.
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new Location(_project, id, false), subtreeReader, tableName, LocationTableFieldDescriptor.GetTableFieldDescriptors(true, false)).ToList());
						break;

					case TableDescriptorId.Periodical:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new Periodical(_project, id), subtreeReader, tableName, PeriodicalTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					case TableDescriptorId.Person:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new Person(_project, id), subtreeReader, tableName, PersonTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					case TableDescriptorId.Publisher:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new Publisher(_project, id), subtreeReader, tableName, PublisherTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					case TableDescriptorId.Reference:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new Reference(_project, id, false), subtreeReader, tableName, ReferenceTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					case TableDescriptorId.ReferenceAuthor:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.ReferenceAuthorIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.ReferenceCategory:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.ReferenceCategoryIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.ReferenceCollaborator:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.ReferenceCollaboratorIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.ReferenceGroup:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.ReferenceGroupIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.ReferenceEditor:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.ReferenceEditorIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.ReferenceKeyword:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.ReferenceKeywordIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.ReferenceOrganization:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.ReferenceOrganizationIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.ReferenceOthersInvolved:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.ReferenceOthersInvolvedIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.ReferencePublisher:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.ReferencePublisherIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.ReferenceReference:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.ReferenceReferenceIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;
					case TableDescriptorId.ReferenceTranslator:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.ReferenceTranslatorsIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.SeriesTitle:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new SeriesTitle(_project, id), subtreeReader, tableName, SeriesTitleTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					case TableDescriptorId.SeriesTitleEditor:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.SeriesTitleEditorIds.AddRange(EnumerateMtoNSubtree(subtreeReader).ToList());
						break;

					case TableDescriptorId.TaskItem:
						using(var subtreeReader = r.ReadSubtree())
							_project.LoadBucket.AddEntities(EnumerateEntitiesSubtree(id => new TaskItem(_project, id), subtreeReader, tableName, TaskItemTableFieldDescriptor.GetTableFieldDescriptors(true)).ToList());
						break;

					// Any descriptor without a case here makes loading fail as soon as its table
					// appears in the document.
					default: throw new NotImplementedException(StringUtility.FormatString("No loading for entity {0} implemented", tableDescriptor.TableName));
				}
			}

			// Runs once the reader reached the end of the document; elements that match no
			// remaining table are passed over above, so the table loop does not return early.
			_project.LoadBucket.Initialize();

			// Desktop SQLite and SQL Server projects with a persistence manager get every loaded
			// entity tracked as inserted. Cloud, Word add-in and volatile projects do nothing
			// here, and any other project type throws.
			switch (_project.ProjectType)
			{
				case ProjectType.DesktopSQLite:
				case ProjectType.DesktopSqlServer:
				{
					if(!(_project.PersistenceManager is null))
						_project.PersistenceManager.TrackAllEntitiesAsInserted();

					break;
				}
				case ProjectType.DesktopCloud:
				case ProjectType.WordAddIn:
				case ProjectType.Volatile:
					break;
				default:
					throw new ProjectTypeNotImplementedException();
			}
		}

		/// <summary>
		/// The enumeration is lazy and yields one entity for each element named like the table's
		/// row, found anywhere in the subtree.
		/// </summary>
		private IEnumerable<T> EnumerateEntitiesSubtree<T>(Func<Guid, T> itemConstructor, XmlReader subtree, string name, IEnumerable<ITableFieldDescriptor<T>> fieldDescriptors)
		{
			while (subtree.ReadToFollowing(name))
				yield return LoadEntity(itemConstructor, subtree, fieldDescriptors);
		}

		/// <summary>
		/// Each OnetoN element holds ids separated by semicolons, with the parent first. For
		/// example, "P;C1;C2" yields (P, C1, 0) and (P, C2, 0). Empty content splits into a single
		/// empty string, and the Guid constructor throws on it.
		/// </summary>
		private IEnumerable<ValueTuple<Guid, Guid, int>> EnumerateMtoNSubtree(XmlReader subtree, bool withManualIndex = false)
		{
			while (subtree.ReadToFollowing("OnetoN"))
			{
				var ids = subtree.ReadElementContentAsString().Split(new[] { ';' });
				var parentId = new Guid(ids.First());
				var childIds = ids.Skip(1);

				// A parent with no children still yields one triple with Guid.Empty as the child
				// and 0 as the index, so the parent's link row is not lost.
				if(!childIds.Any())
					yield return new ValueTuple<Guid, Guid, int>(parentId, Guid.Empty, 0);

				foreach (var item in childIds)
				{
					var index = 0;
					Guid id;

					if(withManualIndex)
					{
						// With a manual index, each child is written as "id:index", and the last
						// colon splits it. For example, "C1:4" gives (P, C1, 4). A child without a
						// colon gives -1 here, and Substring then throws.
						var colonIndex = item.LastIndexOf(':');
						id = new Guid(item.Substring(0, colonIndex));
						index = int.Parse(item.Substring(colonIndex + 1));
					}
					else id = new Guid(item);

					yield return new ValueTuple<Guid, Guid, int>(parentId, id, index);
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static XmlReaderSettings GetXmlReaderSettings()
		{
			// Fragment conformance lets the reader accept input that is not a single well-formed
			// document. Validation is turned off.
			return new XmlReaderSettings
			{
				Async = true,
				ValidationType = ValidationType.None,
				ConformanceLevel = ConformanceLevel.Fragment
			};
		}

		/// <summary>
		/// The reader must be on a row element whose first attribute is the entity id. That id is
		/// read and passed to the constructor before any field is set.
		/// </summary>
		private T LoadEntity<T>(Func<Guid, T> itemConstructor, XmlReader subtree, IEnumerable<ITableFieldDescriptor<T>> fieldDescriptors)
		{
			subtree.MoveToFirstAttribute();
			var id = new Guid(subtree.ReadContentAsString());
			var item = itemConstructor(id);
			subtree.MoveToElement();

			using(var elementReader = subtree.ReadSubtree())
			{
				// This consumes the row element itself, so the loop below sees only its field
				// child elements.
				elementReader.ReadToElement();
				var currentField = fieldDescriptors.GetEnumerator();
				currentField.MoveNext();

				while (elementReader.ReadToElement())
				{
					// Field elements must follow the descriptor order. The enumerator only moves
					// forward, so a field that appears out of order, or one that has no
					// descriptor, throws.
					while (elementReader.Name.Equals(currentField.Current.FieldName.ToString(), StringComparison.Ordinal) is false)
					{
						if (currentField.MoveNext() is false)
							throw new NotImplementedException(StringUtility.FormatString("FieldDescriptor for {0}.{1} not found.", typeof(T).Name, elementReader.Name));
					}

					var fieldDescriptor = currentField.Current;

					// Each ReadElementContentAs call reads the value and moves past the field's
					// end tag. Nullable DateTime fields are filled with the same non-nullable
					// read.
					if (fieldDescriptor.DataType == typeof(Guid))
						fieldDescriptor.SetValueFromDb(item, new Guid(elementReader.ReadElementContentAsString()));
					else if (fieldDescriptor.DataType == typeof(string))
						fieldDescriptor.SetValueFromDb(item, elementReader.ReadElementContentAsString());
					else if (fieldDescriptor.DataType == typeof(int))
						fieldDescriptor.SetValueFromDb(item, elementReader.ReadElementContentAsInt());
					else if (fieldDescriptor.DataType == typeof(bool))
						fieldDescriptor.SetValueFromDb(item, elementReader.ReadElementContentAsBoolean());
					else if (fieldDescriptor.DataType == typeof(DateTime) || fieldDescriptor.DataType == typeof(DateTime?))
						fieldDescriptor.SetValueFromDb(item, elementReader.ReadElementContentAsDateTime());
					else if (fieldDescriptor.DataType == typeof(long))
						fieldDescriptor.SetValueFromDb(item, elementReader.ReadElementContentAsLong());
					else
						throw new NotImplementedException();
				}
			}

			return item;
		}

		/// <summary>
		/// Unlike EnumerateMtoNSubtree, this skips OnetoN elements with empty content. The child
		/// sequence is lazy, so childExtractor runs only when initializeBulk enumerates it.
		/// </summary>
		private void LoadMtoNTable<TParent, TChild>(XmlReader r, Func<Guid, TParent> parentExtractor, Func<Guid, TChild> childExtractor, Action<TParent, IEnumerable<TChild>> initializeBulk)
		{
			while (r.ReadToFollowing("OnetoN"))
			{
				var content = r.ReadElementContentAsString();

				if (!String.IsNullOrEmpty(content))
				{
					var ids = content.Split(new[] { ';' });
					var parentId = new Guid(ids.First());
					var childIds = ids.Skip(1).Select(id => new Guid(id));
					var parent = parentExtractor(parentId);
					initializeBulk(parent, childIds.Select(guid => childExtractor(guid)));
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// This is the target project that every load writes into. It is set once in the
		/// constructor and never changes.
		/// </summary>
		private Project _project;

		#endregion

		#region Ctor

		/// <summary>
		/// A call with only a project resolves to this constructor. The overload below is used only
		/// when the flag is passed explicitly.
		/// </summary>
		public XmlToProject(Project project)
		{
			if (project is null) throw new ArgumentNullException("Project must not be null");
			_project = project;
			_project.LoadBucket.NeedsReordering = true;
		}
		public XmlToProject(Project project, bool resetDesktopProjectConfigurationIsLoaded = false) : this(project)
		{
			// Passing true clears the desktop configuration's loaded flag after the base setup has
			// run.
			if (resetDesktopProjectConfigurationIsLoaded) _project.DesktopProjectConfiguration.IsLoaded = false;
		}

		#endregion
	}
}
