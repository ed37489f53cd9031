/*
 * Finds categories in any sequence by classification, by name or full name, or by path, all
 * compared ordinally and ignoring case, and builds a name not yet taken by appending a counter.
 * CategoryHierarchyCollection holds the child categories of one hierarchy parent. Its Add and
 * Insert overloads either rename incoming categories to unique names or, when
 * returnExistingOnNameEquality is true, keep the names. Every insert then reaches
 * InsertWithChecks, which uses MatchToParent so that an item already present by Id or path is
 * replaced by the existing category and only new items are inserted. Moves and collection changes
 * are reported to the project while the parent is bound.
 */
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi
{
	public static class CategoryCollectionExtension
	{
		public static Category FindClassification(this IEnumerable<Category> collection, string classification)
		{
			// Trailing dots are trimmed from the search value only, so "1.2." finds a category
			// whose stored classification is "1.2", but a stored "1.2." is never matched.
			classification = classification.TrimEnd('.');

			return collection.FirstOrDefault(item => StringComparer.OrdinalIgnoreCase.Compare(item.Classification, classification) == 0);
		}

		/// <summary>
		/// A category matches on either its Name or its FullName. The category passed as
		/// ignoreRenamingCategory is skipped by reference, so a category being renamed does not
		/// clash with its own current name.
		/// </summary>
		public static Category FindName(this IEnumerable<Category> collection, string name, Category ignoreRenamingCategory = null)
		{
			if (ignoreRenamingCategory == null)
				return collection.FirstOrDefault(item => item.Name.Equals(name, StringComparison.OrdinalIgnoreCase) || item.FullName.Equals(name, StringComparison.OrdinalIgnoreCase));

			return collection.FirstOrDefault(item => (item != ignoreRenamingCategory) && (item.Name.Equals(name, StringComparison.OrdinalIgnoreCase) || item.FullName.Equals(name, StringComparison.OrdinalIgnoreCase)));
		}

		/// <summary>
		/// A category matches when either of the two path forms it reports, GetPath() or
		/// GetPath(false), equals the given path, ignoring case.
		/// </summary>
		public static Category FindPath(this IEnumerable<Category> collection, string path) => collection.FirstOrDefault(item => item.GetPath().Equals(path, StringComparison.OrdinalIgnoreCase) || item.GetPath(false).Equals(path, StringComparison.OrdinalIgnoreCase));

		/// <summary>
		/// If the proposed name is free it is returned unchanged. Otherwise a trailing "
		/// &lt;digits&gt;" is stripped and " 2", " 3", … are tried in turn. For example, with
		/// "Topic" and "Topic 2" taken, "Topic 2" is stripped to "Topic", "Topic 2" is found taken,
		/// and "Topic 3" is returned.
		/// </summary>
		public static string GetUniqueName(this IEnumerable<Category> collection, string proposedName, Category renamingCategory = null)
		{
			if (collection == null)
				throw new ArgumentNullException(nameof(collection));

			if (string.IsNullOrEmpty(proposedName))
				proposedName = ZenlaNia.Resources.Entities.Category;

			if (collection.FindName(proposedName, renamingCategory) == null)
				return proposedName;

			// The regex needs whitespace before the digits, so "Topic2" is not stripped and
			// becomes "Topic2 2".
			if (char.IsNumber(proposedName[proposedName.Length - 1]))
			{
				var match = Regex.Match(proposedName, @"\s\d*$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

				if (match.Success)
					proposedName = proposedName.Substring(0, match.Index).Trim();

				// A name made only of " <digits>" strips to empty and falls back to the default
				// resource name.
				if (string.IsNullOrEmpty(proposedName))
					proposedName = ZenlaNia.Resources.Entities.Category;
			}

			var counter = 2;

			while (collection.FindName(string.Format("{0} {1}", proposedName, counter), renamingCategory) != null)
				counter++;

			return string.Format("{0} {1}", proposedName, counter);
		}
	}

	[Serializable]
	public class CategoryHierarchyCollection : CitaviEntityCollection<Category>
	{
		/// <summary>
		/// The collection is writable, rejects duplicates, raises no item-change notifications and
		/// allows moves. Project is passed to the base here, but the override below always reads
		/// the parent's current project.
		/// </summary>
		internal CategoryHierarchyCollection(ICategoryHierarchyParent categoryHierarchyParent) 
			: base(isReadOnly: false, allowDuplicates: false, notifyItemChanges: false, allowMove: true, project: categoryHierarchyParent.Project)
		{
			this.CategoryHierarchyParent = categoryHierarchyParent;
		}

		public ICategoryHierarchyParent CategoryHierarchyParent { get; }

		public override Project Project => CategoryHierarchyParent.Project;

		public Category Add(string name) => Add(name, returnExistingOnNameEquality: false);

		public Category Add(string name, bool returnExistingOnNameEquality) => Insert(Count, name, returnExistingOnNameEquality);

		public IEnumerable<Category> AddRange(IEnumerable<Category> collection, bool returnExistingOnNameEquality) => InsertRange(Count, collection, returnExistingOnNameEquality);

		/// <summary>
		/// With returnExistingOnNameEquality false, the category gets a name unique within this
		/// collection before insertion. With true, the name is kept, and MatchToParent may return
		/// an existing category with the same path instead.
		/// </summary>
		public Category Insert(int index, Category category, bool returnExistingOnNameEquality)
		{
			category.CheckRequiredProperties();

			if (!returnExistingOnNameEquality)
				category.Name = this.GetUniqueName(category.Name);

			return Insert(index, category);
		}
		public Category Insert(int index, string name, bool returnExistingOnNameEquality) => Insert(index, new Category(CategoryHierarchyParent,name), returnExistingOnNameEquality);

		/// <summary>
		/// An empty or null batch returns null, not an empty sequence.
		/// </summary>
		public IEnumerable<Category> InsertRange(int index, IEnumerable<Category> collection, bool returnExistingOnNameEquality)
		{
			if (returnExistingOnNameEquality)
				return InsertRange(index, collection);

			if (collection == null || !collection.Any())
				return null;

			foreach (var category in collection)
				category.CheckRequiredProperties();

			// The working list starts with the current items and takes each renamed category in
			// turn. Names therefore become unique against each other as well: two incoming "Notes"
			// with "Notes" present become "Notes 2" and "Notes 3".
			var categories = new List<Category>(Count + collection.Count());
			categories.AddRange(this);

			foreach (var category in collection)
			{
				category.Name = categories.GetUniqueName(category.Name);
				categories.Add(category);
			}

			return InsertRange(index, collection);
		}

		/// <summary>
		/// The returned item may be an existing category rather than the argument, so callers get
		/// the instance that is actually in the collection.
		/// </summary>
		internal override Category InsertWithChecks(int index, Category item)
		{
			item = MatchToParent(item, out var existsAlready);

			if (!existsAlready)
				InsertItem(index, item, performChecks: false);

			return item;
		}

		/// <summary>
		/// Only items not already present are inserted, but the returned sequence holds every
		/// matched item, existing ones included.
		/// </summary>
		internal override IEnumerable<Category> InsertWithChecks(int index, IEnumerable<Category> collection)
		{
			var newItems = new List<Category>();

			collection = MatchToParent(collection, ref newItems);
			InsertItemRange(index, newItems, performChecks: false);

			return collection;
		}

		private Category MatchToParent(Category item, out bool existsAlready)
		{
			if(item == null)
				throw new ArgumentNullException();

			// An item from another parent is replaced by Clone(CategoryHierarchyParent) before any
			// lookup.
			if (!ReferenceEquals(item.Parent, CategoryHierarchyParent))
				item = item.Clone(CategoryHierarchyParent);

			var existing = FindId(item.Id);

			if (existing != null)
			{
				existsAlready = true;
				item = existing;
			}
			else
			{
				item.CheckRequiredProperties();

				// With no Id match, a category at the same path counts as the same one. The
				// incoming children are added to it through its own Categories collection, which
				// runs this same matching one level down.
				var sameNameAndPath = this.FindPath(item.GetPath());

				if (sameNameAndPath == null)
				{
					existsAlready = false;
				}
				else
				{
					if(item.HasChildren)
						sameNameAndPath.Categories.AddRange(item.Categories);

					item = sameNameAndPath;
					existsAlready = true;
				}
			}

			return item;
		}

		/// <summary>
		/// First collapses the batch by Name, ignoring case: later duplicates are dropped and their
		/// children are added to the first kept one. Each survivor is then matched against the
		/// collection as in the single-item overload.
		/// </summary>
		private IEnumerable<Category> MatchToParent(IEnumerable<Category> collection, ref List<Category> newItems)
		{
			// On an empty batch newItems stays empty, so the caller inserts nothing.
			if(!collection.Any())
				return collection;

			var matchedCollection = new List<Category> { collection.First() };

			if (collection.Count() > 1)
			{
				foreach (var iterating in collection.Skip(1))
				{
					var existingInIterating = matchedCollection.Where(item => item.Name.Equals(iterating.Name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

					if (existingInIterating == null)
						matchedCollection.Add(iterating);
					else
					{
						if(iterating.HasChildren)
							existingInIterating.Categories.AddRange(iterating.Categories);
					}
				}
			}

			var result = new List<Category>(matchedCollection.Count);

			try
			{
				// Notifications stay suspended while children are merged into existing categories,
				// and are resumed in finally even if matching throws.
				SuspendNotification();

				foreach (var item in matchedCollection)
				{
					var matched = MatchToParent(item, out var existsAlready);
					result.Add(matched);

					if (!existsAlready)
						newItems.Add(matched);
				}
			}
			finally
			{
				ResumeNotification(true, false);
			}

			return result;
		}

		protected override void MoveItem(Category moveItem, Category insertAfterItem)
		{
			// The index is read before the move changes it, so the old position is recorded as the
			// original value.
			var oldIndex = moveItem.Index;

			base.MoveItem(moveItem, insertAfterItem);

			if (CategoryHierarchyParent.IsBound && Project.PersistenceManager != null)
				Project.PersistenceManager.TrackModified(moveItem, Metadata.CategoryPropertyId.Index, Persistence.SetOriginalValueOption.SetValueIfNotExistsOrNull, oldIndex);
		}

		protected override void OnCollectionChanged(CollectionChangedEventArgs<Category> e)
		{
			// The project is notified before the base raises the event, and only while the parent
			// is bound.
			if ((CategoryHierarchyParent != null && CategoryHierarchyParent.IsBound))
				Project.OnCategoriesChanged(ProjectCategoriesEventArgs.CollectionInHierarchyChanged(this, this.CategoryHierarchyParent, e));

			base.OnCollectionChanged(e);
		}
	}
}
