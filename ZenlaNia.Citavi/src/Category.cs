/*
 * Models one node of a project's category tree: a named category whose parent is either the
 * project or another category, with its own child categories, linked knowledge items and
 * references. Position values such as Index, Level, Classification and IsBound are derived on read
 * by walking Parent links and checking membership in the parent's Categories collection, so a move
 * only has to change _parent and the collections. The structural edits Demote, Promote, MoveUp,
 * MoveDown and Merge all end in Reposition or the collection's Move. Property changes go through
 * OnPropertyChanged, which tracks the modification, raises events and, for bound categories,
 * reports an item change on the project's AllCategories. Serialization helpers rebuild parent
 * links and knowledge items from ids once OnDeserializing has created the collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Persistence;


using Newtonsoft.Json;
using ZenlaNia.Resources;
using ZenlaNia.ApplicationInsights;





namespace ZenlaNia.Citavi
{
	[DataContract]
	public sealed class Category :
		CitaviEntity,
		IProjectEntity<Category>,
		ICitaviEntity<Category>,
		ICitaviEntity,
		IComparable,
		IComparable<Category>,
		IResortAfterItemChange<Category>,
		ICategoryHierarchyParent
	{
		#region Member Variables

		/// <summary>
		/// Either the owning Project or another Category; Project, Level, IsBound and
		/// Classification are all computed by walking this link.
		/// </summary>
		internal ICategoryHierarchyParent _parent;
		internal CategoryData _valueData;
		internal CategoryCategoryCollection _categories;
		/// <summary>
		/// Cached dotted classification, written only while the category is bound; unbound reads
		/// rebuild it every time.
		/// </summary>
		internal string _classification;
		[NonSerialized]
		internal CategoryKnowledgeItemCollection _knowledgeItems;
		[NonSerialized]
		internal CategoryReferenceCollection _references;
		[NonSerialized]
		internal XmlDocument _reservedData;

		/// <summary>
		/// Hold values read during deserialization; DataContractParentCategoryId also resolves its
		/// value into _parent right away.
		/// </summary>
		internal int? _dataContractIndex;
		internal Guid? _dataContractParentCategoryId;
		#endregion

		#region Properties

		[Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
		[field: NonSerialized]
		public new event PropertyChangedEventHandler<Category> LegacyPropertyChanged;

		/// <summary>
		/// Tracking runs before the suspension check, so suspending notifications silences events
		/// but still records the modification. Only bound categories with a reachable project
		/// forward the change to AllCategories, as an ItemChanged record carrying the category's
		/// current index there.
		/// </summary>
		internal new void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track)
		{
			if (track)
			{
				UpdateModificationInfo(true);
				TrackModification(e);
			}

			if (IsPropertyChangeNotificationSuspended)
				return;

			RaisePropertyChanged(e);

			if (LegacyPropertyChanged != null)
			{
				var legacyArgs = e.ToLegacy<Category>();
				Environment.SendEvent((d) => this.LegacyPropertyChanged(this, legacyArgs));
			}

			if (!IsBound)
				return;

			var allCategories = this.Project?.AllCategories;
			if (allCategories == null)
				return;

			var propertyChangeArgs = new PropertyChangedEventArgs<Category>(e.Property as CategoryPropertyDescriptor, e.OldValue, e.CollectionChangedTrigger, e.PropertyChangedTrigger);
			var oldIndex = allCategories.IndexOf(this);
			var collectionArgs = CollectionChangedEventArgs<Category>.ItemChanged(this, oldIndex, propertyChangeArgs);
			var categoryArgs = ProjectCategoriesEventArgs.AllCategoriesCollectionChanged(allCategories, collectionArgs);

			this.Project.OnCategoriesChanged(categoryArgs);
		}

		private void OnPropertyChanged(CategoryPropertyDescriptor property, Object oldValue)
		{
			OnPropertyChanged(property, oldValue, null, null, true);
		}

		/// <summary>
		/// An unnamed descriptor becomes an empty property name instead of throwing.
		/// </summary>
		private void OnPropertyChanged(CategoryPropertyDescriptor property, Object oldValue, ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger, bool track)
		{
			string propertyName = property?.PropertyEnum?.ToString() ?? String.Empty;

			var e = new CitaviPropertyChangedEventArgs(propertyName, property, oldValue, collectionChangedTrigger, propertyChangedTrigger);
			OnPropertyChanged(e, track);
		}
		#endregion Properties

		#region Constructors

		/// <summary>
		/// Creates an empty-named category that sits directly under the project.
		/// </summary>
		public Category(Project project) : this((ICategoryHierarchyParent)project, String.Empty)
		{
		}

		/// <summary>
		/// The name passes through the descriptor's Clean but not through Validate, so no
		/// uniqueness rename happens at construction.
		/// </summary>
		public Category(ICategoryHierarchyParent parent, String name) : base(parent.Project)
		{
			_valueData = new(this);

			_valueData.Name = CategoryPropertyDescriptor.Name.Clean(name);

			_parent = parent;

			BeginInitialize();
		}

		internal Category(Project project, Guid id, bool createNewId) : base(project, id, createNewId)
		{
			_valueData = new(this);
			BeginInitialize();
		}

		/// <summary>
		/// Unlike the other constructors it leaves the child collections unset; the OnDeserializing
		/// hook at the end of the class creates them.
		/// </summary>
		[JsonConstructor]
		internal Category(Project project, Guid id) : base(project, id, false)
		{
			_valueData = new(this);
		}

		internal Category(ICategoryHierarchyParent parent, Guid id, String name) : base(parent.Project, id, false)
		{
			_valueData = new(this);
			_valueData.Name = name;
			BeginInitialize();
			_parent = parent;
		}

		/// <summary>
		/// Copies the template's value data, RootIndex and, by default, its whole subtree under the
		/// given parent. The template's creation and modification info is copied unless the options
		/// ask both for a new id and for fresh info.
		/// </summary>
		internal Category(ICategoryHierarchyParent parent, Category template, CitaviEntityCloneOptions options, bool cloneAllChildren = true) : base(parent.Project, template.Id, options.CreateNewId)
		{
			_valueData = template._valueData.Clone(this);
			BeginInitialize();
			RootIndex = template.RootIndex;
			_parent = parent;

			if (cloneAllChildren && template.HasChildren)
			{
				this._categories.AddItemRange(template._categories.CloneCollection(this, options));
			}

			if (!options.CreateNewId || !options.UpdateCreationAndModificationInfo)
			{
				this.CloneCreationAndModificationInfo(template);
			}
		}

		/// <summary>
		/// EnsureInitialized only creates a collection when the field is still null, so calling
		/// this again keeps existing collections. References are not created here but on first read
		/// of References.
		/// </summary>
		internal void BeginInitialize()
		{
			LazyInitializer.EnsureInitialized(ref _categories, () => new CategoryCategoryCollection(this));
			LazyInitializer.EnsureInitialized(ref _knowledgeItems, () => new CategoryKnowledgeItemCollection(this));
		}
		#endregion

		#region Properties

		/// <summary>
		/// A category can only be demoted when it has a preceding sibling to become its parent.
		/// </summary>
		public bool CanDemote => Parent.Categories.Contains(this) && Index != 0;

		public bool CanMoveDown => Parent.Categories.Contains(this) && Parent.Categories.IndexOf(this) != Parent.Categories.Count - 1;

		public bool CanMoveUp => Parent.Categories.Contains(this) && Parent.Categories.IndexOf(this) != 0;

		/// <summary>
		/// Promotion needs a grandparent, so top-level categories (Level 0) cannot be promoted.
		/// </summary>
		public bool CanPromote => Level > 0;

		public CategoryCategoryCollection Categories => _categories;

		/// <summary>
		/// Builds the number from the innermost category outward. Example: a category at index 2
		/// whose root parent is at index 0 first inserts "3", then ".", then "1", and stops at the
		/// root, giving "1.3".
		/// </summary>
		public String Classification
		{
			get
			{
				StringBuilder stringBuilder = null;

				if (!IsBound || _classification == null)
				{
					stringBuilder = new StringBuilder();
					for (Category cat = this; cat != null; cat = cat.ParentCategory)
					{
						stringBuilder.Insert(0, cat.Index + 1);
						if (cat.IsRootCategory)
							break;
						stringBuilder.Insert(0, ".");
					}
					if (IsBound)
						_classification = stringBuilder.ToString();
				}

				return (IsBound == false) ? stringBuilder.ToString() : _classification;
			}
		}

		public override String FullName
		{
			get
			{
				// The separator is a non-breaking space, and Trim removes it when the
				// classification is empty.
				if (this.Project.ProjectUserSettings.ShowCategoryClassification)
					return String.Format("{0}\u00A0{1}", this.Classification, this.Name).Trim();
				return this.Name;
			}
		}

		public Boolean HasChildren => _categories.Any();

		/// <summary>
		/// Falls back to RootIndex when the category is not inside its parent's collection, such as
		/// a detached clone.
		/// </summary>
		public Int32 Index
		{
			get
			{
				if (Parent == null)
					return 0;

				if (Parent.Categories.Contains(this))
					return Parent.Categories.IndexOf(this);
				else
					return RootIndex;
			}
		}

		/// <summary>
		/// Recursive: a nested category is bound only when every ancestor is bound and each sits in
		/// its parent's collection; the root must be in Project.Categories.
		/// </summary>
		public override Boolean IsBound
		{
			get
			{
				if (this.IsRootCategory == false)
					return this.ParentCategory.IsBound && this.ParentCategory.Categories.Contains(this);
				return this.Project.Categories.Contains(this);
			}
		}

		public Boolean IsRootCategory => ParentCategory == null;

		public CategoryKnowledgeItemCollection KnowledgeItems => _knowledgeItems;


		/// <summary>
		/// Counts the Parent links upward until a null Parent, starting from -1, so a category
		/// whose parent has a null Parent gets 0. A category missing from its parent's collection
		/// also reports 0.
		/// </summary>
		public Int32 Level
		{
			get
			{
				if (Parent == null)
					return 0;

				if (Parent.Categories.Contains(this) == false)
					return 0;

				Int32 level = -1;
				ICategoryHierarchyParent parent = this.Parent;

				while (parent != null)
				{
					level++;
					parent = parent.Parent;
				}

				return level;
			}
		}

		public String Name
		{
			get => _valueData.Name;
			// An unchanged name (ordinal comparison, after cleaning) raises nothing. Validate can
			// throw for an empty bound name or replace the value with a sibling-unique variant
			// before it is stored.
			set
			{
				value = CategoryPropertyDescriptor.Name.Clean(value);

				if (!String.Equals(value, _valueData.Name, StringComparison.Ordinal))
				{
					Validate(ref value);
					string oldName = _valueData.Name;
					_valueData.Name = value;

					OnPropertyChanged(CategoryPropertyDescriptor.Name, oldName);
				}
			}
		}

		public ICategoryHierarchyParent Parent
		{
			get => _parent;
		}

		public Category ParentCategory => Parent as Category;

		public override Project Project
		{
			get
			{
				//Don't cache parentproject because this creates problems by multi user
				if (ParentCategory == null)
					return base.Project;
				else
					return ParentCategory.Project;
			}
		}

		/// <summary>
		/// Unbound categories get a fresh empty collection on every read. A bound category seeds
		/// its collection once from the project's CategoryReferencesCache.
		/// </summary>
		public CategoryReferenceCollection References
		{
			get
			{
				if (!IsBound)
					return new CategoryReferenceCollection(this);

				if (_references == null)
				{
					_references = new CategoryReferenceCollection(this);
					if (this.Project.CategoryReferencesCache.TryGetValue(this, out var references))
						_references.InitializeBulk(references);
				}

				return _references;
			}
		}

		/// <summary>
		/// Returns null when there is no stored text or when parsing fails; the failure is only
		/// reported to telemetry.
		/// </summary>
		internal XmlDocument ReservedData
		{
			get
			{
				if (_reservedData != null)
					return _reservedData;

				string reservedData = _valueData.ReservedData;
				if (string.IsNullOrEmpty(reservedData)) return null;

				try
				{
					_reservedData = new XmlDocument();
					XmlReaderUtility.LoadFromString(_reservedData, reservedData);
					return _reservedData;
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Error);

					// because this member is defined as throw never, just return null.
					return null;
				}
			}
		}

		public Category RootCategory
		{
			get
			{
				Category category = this;

				while (category.ParentCategory != null)
					category = category.ParentCategory;

				return category;
			}
		}

		internal int RootIndex { get; set; }


		/// <summary>
		/// The setter drops duplicate ids before it replaces the stored list.
		/// </summary>
		public IEnumerable<Guid> StaticIds
		{
			get => _valueData.StaticIds;
			internal set
			{
				var valueArray = value.Distinct();
				_valueData.StaticIds.Clear();
				_valueData.StaticIds.AddRange(valueArray);
			}
		}

		#endregion

		#region Methods
		/// <summary>
		/// An empty name is replaced by the localized "no information" text through the Name
		/// setter, so the change is validated and raised like any edit.
		/// </summary>
		internal override void CheckRequiredProperties()
		{
			if (String.IsNullOrEmpty(_valueData.Name))
				Name = Strings.NoInformation;

			base.CheckRequiredProperties();
		}

		/// <summary>
		/// A null argument sorts before this category. Otherwise classification decides, and
		/// FullName breaks ties; any exception is logged as a warning and rethrown.
		/// </summary>
		public Int32 CompareTo(Category value)
		{
			try
			{
				if (value == null)
					return 1;

				var classificationResult = CategoryPropertyDescriptor.Classification.Compare(this, value);

				if (classificationResult == 0)
					return CategoryPropertyDescriptor.FullName.Compare(this, value);

				return classificationResult;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
				throw;
			}
		}

		/// <summary>
		/// The preceding sibling becomes the new parent, and this category is appended after that
		/// sibling's last child, or placed first when it has none.
		/// </summary>
		public void Demote()
		{
			if (!CanDemote)
				return;

			var newParent = Parent.Categories[Index - 1];

			Reposition(newParent, !newParent.Categories.Any() ? null : newParent.Categories[newParent.Categories.Count - 1]);
		}
		/// <summary>
		/// Depth-first pre-order over the descendants; the category itself is not included.
		/// </summary>
		public List<Category> GetCategoriesDeep()
		{
			var list = new List<Category>();
			if (HasChildren)
			{
				foreach (var catItem in Categories)
					AddCategoriesDeep(catItem, list);
			}
			return list;
		}

		private void AddCategoriesDeep(Category category, List<Category> addToCollection)
		{
			addToCollection.Add(category);
			if (category.HasChildren)
			{
				foreach (var catItem in category.Categories)
					AddCategoriesDeep(catItem, addToCollection);
			}
		}

		public List<KnowledgeItem> GetKnowledgeItemsDeep()
		{
			var list = new List<KnowledgeItem>();
			GetKnowledgeItemsDeep(list, this);
			return list;
		}

		/// <summary>
		/// Includes the starting category. The first non-empty batch is copied in without checks,
		/// and later items are added only if not already present, so an item linked at several
		/// levels appears once, in first-seen order.
		/// </summary>
		private void GetKnowledgeItemsDeep(List<KnowledgeItem> addToCollection, Category category)
		{
			if (!addToCollection.Any())
				addToCollection.AddRange(category._knowledgeItems);
			else
			{
				foreach (var ki in category._knowledgeItems)
				{
					if (addToCollection.Contains(ki) == false)
						addToCollection.Add(ki);
				}
			}
			if (category.HasChildren)
			{
				foreach (var catItem in category._categories)
					GetKnowledgeItemsDeep(addToCollection, catItem);
			}
		}

		public List<Reference> GetReferencesDeep()
		{
			var list = new List<Reference>();
			GetReferencesDeep(list, this);
			return list;
		}

		private void GetReferencesDeep(List<Reference> addToCollection, Category category)
		{
			if (!addToCollection.Any())
				addToCollection.AddRange(category.References);
			else
			{
				foreach (var i in category.References)
				{
					if (addToCollection.Contains(i) == false)
						addToCollection.Add(i);
				}
			}

			if (category.HasChildren)
			{
				foreach (var catItem in category._categories)
				{
					GetReferencesDeep(addToCollection, catItem);
				}
			}
		}

		/// <summary>
		/// Uses the project's setting for whether classifications are shown.
		/// </summary>
		public String GetPath()
		{
			return this.GetPath(this.Project.ProjectUserSettings.ShowCategoryClassification);
		}

		/// <summary>
		/// Builds from the innermost category outward. Example with classification: "Surveys"
		/// becomes "1.2 Surveys", then " &gt; " is added, then "1 Methods", giving "1 Methods &gt;
		/// 1.2 Surveys".
		/// </summary>
		public String GetPath(Boolean includeClassification)
		{
			var sb = new StringBuilder();
			for (Category ancestor = this; ancestor != null; ancestor = ancestor.ParentCategory)
			{
				sb.Insert(0, ancestor.Name);
				if (includeClassification)
					sb.Insert(0, ancestor.Classification + " ");
				if (ancestor.IsRootCategory)
					break;
				sb.Insert(0, " > ");
			}
			return sb.ToString();
		}

		/// <summary>
		/// Own links plus every descendant's links, with duplicates removed.
		/// </summary>
		public override IEnumerable<EntityLink> GetEntityLinksDeep()
		{
			return this.EntityLinks.Concat(this.GetCategoriesDeep().SelectMany((category) => category.EntityLinks, (category, entityLink) => entityLink)).Distinct();
		}

		public object GetValue(CategoryPropertyId propertyId)
		{
			return CategoryPropertyDescriptor.GetPropertyDescriptor(propertyId).GetValue(this);
		}

		public Boolean HasKnowledgeItems(Boolean includeChildren)
		{
			if (!includeChildren)
				return _knowledgeItems.Any();
			else
				return HasKnowledgeItems(this);
		}

		private static Boolean HasKnowledgeItems(Category category)
		{
			if (category._knowledgeItems.Any())
				return true;

			if (!category.HasChildren)
				return false;

			foreach (var subCat in category._categories)
			{
				if (HasKnowledgeItems(subCat))
					return true;
			}

			return false;
		}

		/// <summary>
		/// References on an unbound category is always empty, so this reports false there.
		/// </summary>
		public Boolean HasReferences(Boolean includeChildren)
		{
			if (!includeChildren)
				return this.References.Any();
			else
				return HasReferences(this);
		}

		private static Boolean HasReferences(Category category)
		{
			if (category.References.Any())
				return true;

			if (!category.HasChildren)
				return false;

			foreach (var subCat in category._categories)
			{
				if (HasReferences(subCat))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Reflexive: returns true when the argument is this category itself. Otherwise walks the
		/// argument's Parent chain, which can pass through the project.
		/// </summary>
		public Boolean IsAncestorOf(Category category)
		{
			if (this == category)
				return true;

			ICategoryHierarchyParent parent = category.Parent;
			while (parent != null)
			{
				if (parent == this)
					return true;

				parent = parent.Parent;
			}

			return false;
		}

		/// <summary>
		/// Merges source into this category: children, references and knowledge items move here,
		/// and source is removed from its parent.
		/// </summary>
		public void Merge(Category source)
		{
			this.Merge(source, this);
		}

		/// <summary>
		/// sourceReferences is captured before source is detached, because References on an unbound
		/// category returns a new collection. Without the capture, the finally block would resume a
		/// different instance than the one suspended. Every per-item suspension is recorded so that
		/// it is resumed even when a step throws.
		/// </summary>
		private void Merge(Category source, Category target)
		{
			if (!this.IsBound)
				throw new InvalidOperationException("This category is not part of the project's CategoryCollection.");

			if (source == target)
				throw new InvalidOperationException("Cannot merge with the same category.");

			if (source.IsAncestorOf(target))
				throw new InvalidOperationException("Cannot merge a source with a target that is a child of source.");

			var suspendedReferences = new List<Reference>();
			var suspendedKnowledgeItems = new List<KnowledgeItem>();
			var sourceReferences = source.References;

			try
			{
				sourceReferences.SuspendNotification();
				source.KnowledgeItems.SuspendNotification();

				target.References.SuspendNotification();
				target.KnowledgeItems.SuspendNotification();

				if (source.HasChildren)
				{
					// Iterates a copy because Reposition and the recursive Merge remove items from
					// source.Categories. A child whose name matches an existing target child is
					// merged into it; any other child is appended at the end of the target.
					var sourceCategories = new List<Category>(source.Categories);
					foreach (Category sourceCategory in sourceCategories)
					{
						var category = target.Categories.FindName(sourceCategory.Name);

						if (category == null)
							sourceCategory.Reposition(target, !target.Categories.Any() ? null : target.Categories[target.Categories.Count - 1]);
						else
							category.Merge(sourceCategory);
					}
				}

				// Each reference is moved from source to target without creating a duplicate link
				// when it already had both.
				foreach (var i in source.References.ToList())
				{
					i.Categories.SuspendNotification();
					suspendedReferences.Add(i);
					i.Categories.Remove(source);
					if (i.Categories.Contains(target) == false)
						i.Categories.Add(target);
				}

				foreach (var ki in source.KnowledgeItems.ToList())
				{
					ki.Categories.SuspendNotification();
					suspendedKnowledgeItems.Add(ki);
					ki.Categories.Remove(source);
					if (ki.Categories.Contains(target) == false)
						ki.Categories.Add(target);
				}
				source.Parent.Categories.Remove(source);
			}
			finally
			{
				suspendedReferences.ForEach(i => i.Categories.ResumeNotification());
				suspendedKnowledgeItems.ForEach(i => i.Categories.ResumeNotification());

				sourceReferences.ResumeNotification();
				source.KnowledgeItems.ResumeNotification();

				target.References.ResumeNotification();
				target.KnowledgeItems.ResumeNotification();
			}
		}

		/// <summary>
		/// Move places the item after the given category, so moving after the next sibling shifts
		/// it down by one.
		/// </summary>
		public void MoveDown()
		{
			if (!CanMoveDown)
				return;

			var nextCategory = Parent.Categories[Parent.Categories.IndexOf(this) + 1];
			Parent.Categories.Move(this, nextCategory);
		}

		/// <summary>
		/// To move up one slot the item is placed after the sibling two positions before it.
		/// Example: at index 3 it goes after index 1 and lands at 2; at index 1 the index becomes
		/// -1, so null moves it to the front.
		/// </summary>
		public void MoveUp()
		{
			if (!CanMoveUp)
				return;

			var prevIndex = Parent.Categories.IndexOf(this) - 2;
			var prevCategory = prevIndex < 0 ? null : Parent.Categories[prevIndex];

			Parent.Categories.Move(this, prevCategory);
		}

		/// <summary>
		/// The category becomes a sibling of its former parent, placed right after it.
		/// </summary>
		public void Promote()
		{
			if (!CanPromote)
				return;

			Reposition(Parent.Parent, ParentCategory);
		}

		internal override void ReleaseEvents()
		{
			ReleaseBaseEvents();

			LegacyPropertyChanged = null;
		}

		public void ReplaceContentByEditItem(Category editItem, out Boolean change)
		{
			change = ReplaceContentByEditItem(editItem, ReplaceContentByEditItemOption.Standard);
		}

		/// <summary>
		/// Compares the value data with the edit copy; when anything differs the whole copy is
		/// cloned in and validated, which may rename it or throw. When a trigger e is given, only
		/// that property's change is raised and it is dropped from the list. The result is true
		/// when other differences remain or a knowledge-item move was replayed.
		/// </summary>
		internal Boolean ReplaceContentByEditItem(Category editItem, ReplaceContentByEditItemOption replaceContentOption, CitaviPropertyChangedEventArgs e = null)
		{
			var propertyList = this._valueData.GetChanges(editItem._valueData).ToList();

			if (propertyList.Any())
			{
				_valueData = editItem._valueData.Clone(this);
				Validate(_valueData);

				if (e != null)
				{
					OnPropertyChanged(e.Property as CategoryPropertyDescriptor, e.OldValue);
					propertyList.Remove(e.Property as CategoryPropertyDescriptor);
				}
			}

			if (ReproduceKnowledgeItemMoves(editItem, replaceContentOption, e))
			{
				propertyList.Add(CategoryPropertyDescriptor.KnowledgeItems);
			}

			return propertyList.Any();
		}

		/// <summary>
		/// Replays knowledge-item order changes only for an add or remove trigger on the
		/// KnowledgeItems property, and only when the two lists differ in id order. It never does
		/// this for bibliographic sync.
		/// </summary>
		private Boolean ReproduceKnowledgeItemMoves(Category editItem, ReplaceContentByEditItemOption replaceContentOption, CitaviPropertyChangedEventArgs e)
		{
			if (replaceContentOption == ReplaceContentByEditItemOption.SyncBibliographicInformation)
				return false;

			if (e == null)
				return false;

			if (e.Property != CategoryPropertyDescriptor.KnowledgeItems)
				return false;

			if (e.CollectionChangedTrigger == null)
				return false;

			var isAdd = e.CollectionChangedTrigger.ChangeType == CollectionChangeType.ItemAdded;
			if (!isAdd && e.CollectionChangedTrigger.ChangeType != CollectionChangeType.ItemRemoved)
				return false;

			if (this._knowledgeItems == null || editItem._knowledgeItems == null)
				return false;

			if (this._knowledgeItems.SequenceEqual(editItem._knowledgeItems, IdEqualityComparer.Default))
				return false;

			Boolean didMove = false;
			foreach (var record in e.CollectionChangedTrigger.Records.Cast<CollectionChangeRecord<KnowledgeItem>>())
			{
				didMove |= TryMoveKnowledgeItem(record, isAdd);
			}

			return didMove;
		}

		/// <summary>
		/// Move expects the item to place this one after, so the target index is converted to that
		/// predecessor. Example: an add at NewIndex 2 gives correction 1 and places the item after
		/// the one at index 1. A move from 1 to 3 keeps correction 0 and places it after the item
		/// currently at index 3.
		/// </summary>
		private Boolean TryMoveKnowledgeItem(CollectionChangeRecord<KnowledgeItem> knowledgeItemRecord, Boolean isAdd)
		{
			var knowledgeItem = _knowledgeItems.FindId(knowledgeItemRecord.Item.Id);
			if (knowledgeItem == null)
				return false;

			// Corrects one index down for add operations and item move operations with increasing index.
			int correction = 1;
			if (!isAdd && knowledgeItemRecord.OldIndex < knowledgeItemRecord.NewIndex)
				correction = 0;

			var movedIndex = knowledgeItemRecord.NewIndex - correction;
			if (knowledgeItemRecord.NewIndex < 0 || movedIndex >= _knowledgeItems.Count)
				return false; // after is not valid. No movement possible.

			// indexAfter == 0 -> Move it to before the first element.
			var indexAfter = knowledgeItemRecord.NewIndex == 0 ? null : _knowledgeItems[movedIndex];
			_knowledgeItems.Move(knowledgeItem, indexAfter);

			return true;
		}

		/// <summary>
		/// Within the same parent this is a plain Move, and inserting after itself does nothing.
		/// </summary>
		public void Reposition(ICategoryHierarchyParent newParent, Category insertAfterCategory)
		{
			if (this.Project != newParent.Project)
			{
				throw new InvalidOperationException("The project of the category your are trying to move does not match the project of the target collection");
			}

			if (newParent == this.Parent)
			{
				if (insertAfterCategory == this)
					return;

				newParent.Categories.Move(this, insertAfterCategory);
				return;
			}

			try
			{
				// The flag is set for the whole move and is cleared in finally even if a step
				// throws.
				this.Project.AllCategories.IsRepositioningCategory = true;

				Parent.Categories.SuspendNotification();
				Parent.Categories.Remove(this);
				Parent.Categories.ResumeNotification(false);

				var oldParent = Parent;

				// The parent is switched before the rename so that GetUniqueName checks the new
				// siblings. At this point the category is not in any collection, so the Name
				// setter's Validate does not rename again.
				SetParent(newParent);

				Name = newParent.Categories.GetUniqueName(Name);

				newParent.Categories.SuspendNotification();
				// A null insertAfterCategory places the category first.
				var newIndex = insertAfterCategory == null ? 0 : newParent.Categories.IndexOf(insertAfterCategory) + 1;
				newParent.Categories.Insert(newIndex, this);
				newParent.Categories.ResumeNotification(false);

				// Events and persistence tracking only happen when the new parent is bound. The
				// original parent id is recorded as null when the old parent was the project
				// itself, and DesktopCloud projects additionally track Index instead of the
				// original parent object.
				if (Parent.IsBound)
				{
					this.Project.OnCategoriesChanged(ProjectCategoriesEventArgs.CategoryRepositioned(this, oldParent, newParent));

					if (this.Project.PersistenceManager != null)
					{
						this.Project.PersistenceManager.TrackModified(this, CategoryPropertyId.ParentCategory, SetOriginalValueOption.SetValueIfNotExists, oldParent == this.Project ? null : (oldParent as Category)?.Id);

						if (this.Project.ProjectType == ProjectType.DesktopCloud)
						{
							this.Project.PersistenceManager.TrackModified(this, CategoryPropertyId.Index);
						}
						else
						{
							this.Project.PersistenceManager.TrackModified(this, "OriginalCategoryParent", SetOriginalValueOption.SetValueIfNotExistsOrNull, oldParent);
						}
					}
				}
			}
			finally
			{
				this.Project.AllCategories.IsRepositioningCategory = false;
			}
		}

		internal void SetParent(ICategoryHierarchyParent newParent)
		{
			_parent = newParent;
		}

		/// <summary>
		/// Only collections that already exist are updated; the lazily created references
		/// collection may still be null.
		/// </summary>
		internal override void SetProject(Project project)
		{
			if (_categories != null)
				_categories.SetProject(project);
			if (_knowledgeItems != null)
				_knowledgeItems.SetProject(project);
			if (_references != null)
				_references.SetProject(project);

			base.SetProject(project);
		}

		public void SetValue(CategoryPropertyId propertyId, object value)
		{
			var property = CategoryPropertyDescriptor.GetPropertyDescriptor(propertyId);
			property.SetValue(this, value);
		}


		/// <summary>
		/// Applies values coming from another user's changes. Properties without a table field are
		/// set through the descriptor, or internally with an event whose old value is null.
		/// Table-backed properties are written from the database value and raise an event that
		/// carries the previous value.
		/// </summary>
		internal void UpdateMultiUserChanges(IEnumerable<PropertyValuePair<Category>> propertyValues)
		{
			foreach (var propertyValue in propertyValues)
			{
				var categoryProperty = propertyValue.Property as CategoryPropertyDescriptor;
				if (categoryProperty == CategoryPropertyDescriptor.Id)
					continue;


				var correspondingTableFied = categoryProperty.CorrespondingTableFieldDescriptor;
				if (correspondingTableFied == null)
				{
					if (categoryProperty.CanSetValue)
					{
						categoryProperty.SetValue(this, propertyValue.Value);
					}
					else if (this.Project?.PersistenceManager != null && this.Project.PersistenceManager.IsMultiUserSync && this.Project.ProjectType == ProjectType.DesktopCloud && categoryProperty.PropertyId == CategoryPropertyId.KnowledgeItems)
					{
						// The two left-anti joins find knowledge items that are new or dropped
						// compared with the snapshot. Only their back-links are fixed, so the
						// order of the incoming list is kept.
						var oldKnowledgeItems = this.KnowledgeItems.ToList();
						categoryProperty.SetValueInternal(this, propertyValue.Value);

						foreach (var ki in (from currentKi in this.KnowledgeItems join j in oldKnowledgeItems on currentKi equals j into a from oldKi in a.DefaultIfEmpty() where oldKi == null select currentKi).ToList()) //during multiuser updates the order should not be changed
						{
							if (!ki.Categories.Contains(this))
								ki.Categories.AddItem(this);
						}

						foreach (var ki in (from oldKi in oldKnowledgeItems join j in this.KnowledgeItems on oldKi equals j into a from currentKi in a.DefaultIfEmpty() where currentKi == null select oldKi).ToList()) //during multiuser updates the order should not be changed
						{
							if (ki.Categories.Contains(this))
								ki.Categories.RemoveItemInternal(this);
						}

						OnPropertyChanged(categoryProperty, null);
					}
					else
					{
						categoryProperty.SetValueInternal(this, propertyValue.Value);
						OnPropertyChanged(categoryProperty, null);
					}
				}
				else
				{
					var oldValue = this.GetValue(categoryProperty.PropertyId);

					correspondingTableFied.SetValueFromDb(this, propertyValue.Value);

					OnPropertyChanged(categoryProperty, oldValue);
				}
			}
		}

		/// <summary>
		/// During multi-user sync the uniqueness rename is skipped so that the incoming name is
		/// stored exactly as received.
		/// </summary>
		private void Validate(ref string name)
		{
			// Empty names do not make sense.
			if (IsBound && string.IsNullOrEmpty(name))
				throw new System.Data.ConstraintException("Category name must not be empty.");

			// Unique check is enforced only if the category is on the collection within the parent
			if (!this.Parent.Categories.Contains(this))
				return;

			if (this.Project?.PersistenceManager?.IsMultiUserSync == true)
				return;

			name = this.Parent.Categories.GetUniqueName(name, this);
		}

		/// <summary>
		/// Same rules as the name overload, but it also renames during multi-user sync.
		/// </summary>
		private void Validate(CategoryData categoryData)
		{
			// Empty names do not make sense.
			if (IsBound && string.IsNullOrEmpty(categoryData.Name))
				throw new System.Data.ConstraintException("Category name must not be empty.");

			// Unique check is enforced only if the category is on the collection within the parent
			if (!this.Parent.Categories.Contains(this))
				return;

			categoryData.Name = this.Parent.Categories.GetUniqueName(categoryData.Name, this);
		}

		private Boolean ValidateFieldValues(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;
			return true;
		}

		/// <summary>
		/// Lazy iterator that mirrors the branches of UpdateMultiUserChanges and reports whether
		/// each value would change anything. A DesktopCloud knowledge-item list during sync is
		/// always reported as updating.
		/// </summary>
		internal IEnumerable<(PropertyValuePair<Category> propertyValue, Boolean willUpdate)> WillUpdateMultiUserChanges(IEnumerable<PropertyValuePair<Category>> propertyValues)
		{
			foreach (var propertyValue in propertyValues)
			{
				var categoryProperty = propertyValue.Property as CategoryPropertyDescriptor;
				if (categoryProperty == CategoryPropertyDescriptor.Id)
					continue;

				var correspondingTableField = (CategoryTableFieldDescriptor)categoryProperty.CorrespondingTableFieldDescriptor;
				if (correspondingTableField == null)
				{
					if (this.Project?.PersistenceManager != null && this.Project.PersistenceManager.IsMultiUserSync && this.Project.ProjectType == ProjectType.DesktopCloud && categoryProperty.PropertyId == CategoryPropertyId.KnowledgeItems)
					{
						yield return (propertyValue, true);
					}
					else
					{
						yield return (propertyValue, categoryProperty.WillUpdate(this, propertyValue.Value));
					}
				}
				else
				{
					yield return (propertyValue, correspondingTableField.WillUpdate(this, propertyValue.Value));
				}
			}
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Collection changes surface as KnowledgeItems or References property changes carrying the
		/// original event as the trigger, and they are tracked as modifications.
		/// </summary>
		internal void KnowledgeItems_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItem> e)
		{
			OnPropertyChanged(CategoryPropertyDescriptor.KnowledgeItems, null, e, null, true);
		}

		internal void References_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
		{
			OnPropertyChanged(CategoryPropertyDescriptor.References, null, e, null, true);
		}

		#endregion

		#region Interface Implementations

		#region ICategoryHierarchyParent

		CategoryHierarchyCollection ICategoryHierarchyParent.Categories => Categories;

		ICategoryHierarchyParent ICategoryHierarchyParent.Parent => _parent;

		#endregion
		#region ICitaviEntity

		event EventHandler ICitaviEntity.PropertyChanged
		{
			add { _entityPropertyChanged += value; }
			remove { _entityPropertyChanged -= value; }
		}

		/// <summary>
		/// Raised without tracking, so entity-link changes do not update modification info.
		/// </summary>
		void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
		{
			OnPropertyChanged(CategoryPropertyDescriptor.EntityLinks, null, trigger, null, false);
		}
		#endregion

		#region IComparable

		/// <summary>
		/// Non-category arguments, including null, are compared through the generic entity compare
		/// values.
		/// </summary>
		Int32 IComparable.CompareTo(Object obj)
		{
			if (obj is Category c)
				return CompareTo(c);

			return CitaviEntity.GetEntityCompareValue(this).CompareTo(CitaviEntity.GetEntityCompareValue(obj as ICitaviEntity));
		}
		#endregion

		#region IProjectEntity

		CitaviEntityCollection<Category> IProjectEntity<Category>.ProjectCollection => Project.Categories;

		#endregion
		#endregion

		#region IReSortAfterItemChange<Category>

		bool IResortAfterItemChange<Category>.SuppressResort(PropertyChangedEventArgs<Category> e)
		{
			if (!(e.Property is CategoryPropertyDescriptor property))
				return false;

			// Changes to EntityLinks are a noop for the collection
			if (property.PropertyId == CategoryPropertyId.EntityLinks)
				return true;

			return false;
		}

		#endregion
		#region Serialization

		#region Serialization Helper

		/// <summary>
		/// Serializes the live Index; a deserialized value is only stored in _dataContractIndex and
		/// does not move the category.
		/// </summary>
		[BreezeDataMember]
		[DesktopCloudDataMember]
		internal int? DataContractIndex
		{
			get
			{
				return this.Index;
			}
			set
			{
				_dataContractIndex = value;
			}
		}

		internal List<Guid> _dataContractKnowledgeItemsIds { get; set; }

		/// <summary>
		/// Write-only in practice: the getter always returns null. On read the joined ids are
		/// resolved through the project's AllKnowledgeItems, so the project and its knowledge items
		/// must be available at that point.
		/// </summary>
		[DesktopCloudDataMember]
		private String DataContractKnowledgeItems
		{
			get => null;
			set
			{
				_knowledgeItems.InitializeBulkFromJoinedIds(value, this.Project.AllKnowledgeItems.FindId);
			}
		}

		/// <summary>
		/// Sets the name directly, bypassing Validate and change events, so loading never renames
		/// or raises notifications.
		/// </summary>
		[CitaviDataMember]
		private String DataContractName
		{
			get => _valueData.Name;
			set
			{
				value = CategoryPropertyDescriptor.Name.Clean(value);
				_valueData.Name = value;
			}
		}

		[BreezeDataMember]
		[DesktopCloudDataMember]
		internal Guid? DataContractOriginalParentId { get; set; }

		/// <summary>
		/// Both parent helpers write _parent, and each getter returns null for the other kind of
		/// parent, so only the matching one carries a value.
		/// </summary>
		[CitaviDataMember(Breeze = false, DesktopCloud = false)]
		private Project DataContractParentProject
		{
			get => _parent is Project ? (Project)_parent : null;
			set => _parent = value;
		}

		[CitaviDataMember(Breeze = false, DesktopCloud = false)]
		private Category DataContractParentCategory
		{
			get => _parent is Category ? (Category)_parent : null;
			set => _parent = value;
		}

		/// <summary>
		/// An empty Guid means no parent category. A non-empty id is resolved through the project,
		/// so the parent category must already be loaded; otherwise _parent becomes null. A null
		/// value leaves _parent untouched.
		/// </summary>
		[BreezeDataMember]
		[DesktopCloudDataMember(Name = "ParentCategory")]
		internal Guid? DataContractParentCategoryId
		{
			get
			{
				return this.ParentCategory?.Id;
			}
			set
			{
				this._dataContractParentCategoryId = value == Guid.Empty ? null : value;

				if (this._dataContractParentCategoryId != null)
				{
					this._parent = this.Project?.FindId((Guid)this._dataContractParentCategoryId) as Category;
				}
			}
		}

		/// <summary>
		/// Unlike the StaticIds setter, this one keeps duplicates.
		/// </summary>
		[CitaviDataMember]
		private List<Guid> DataContractStaticIds
		{
			get
			{
				return _valueData._staticIds;
			}
			set
			{
				_valueData.StaticIds.Clear();
				_valueData.StaticIds.AddRange(value);
			}
		}


		#endregion Serialization Helper

		/// <summary>
		/// Creates the child and knowledge-item collections before any member setters run, which
		/// DataContractKnowledgeItems relies on.
		/// </summary>
		[OnDeserializing]
		void OnDeserializing(StreamingContext context)
		{
			this.BeginInitialize();
		}

		#endregion Serialization
	}
}
