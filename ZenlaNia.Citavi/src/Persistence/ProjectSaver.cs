/*
 * Before a project's changes are written, this code rewrites the pending save map. List and link
 * properties of parent entities become rows of separate mapping entities. Columns derived from
 * edited fields are flagged dirty with a null value. Dirty flags are adjusted on both the save
 * record and the matching ChangesetMap record. Both maps are keyed by entity object and start as
 * null!, so a derived class must assign them before ConsolidateAsync or
 * ConsolidateCreatedAndModified runs. ConsolidateAsync walks entity types in a fixed order and
 * uses two private helpers to emit mapping rows; ConsolidateCreatedAndModified fills audit fields
 * on added and modified entities.
 */
using System.Threading;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using Breeze.ContextProvider;
using ZenlaNia.Citavi.Metadata;
using Id = System.Guid;

#nullable enable

namespace ZenlaNia.Citavi.Persistence;

/// <summary>
/// Abstract base for saving a project. A derived class supplies SaveMap and ChangesetMap and may
/// override the virtual ConsolidateAsync and the three knowledge item hooks, which ConsolidateAsync
/// calls once per knowledge item.
/// </summary>
internal abstract class ProjectSaver
{
	#region Constructors

	/// <summary>
	/// Only the project is stored here; both change maps remain unassigned until a derived class
	/// sets them through their protected setters.
	/// </summary>
	public ProjectSaver(Project project)
	{
		this.Project = project;
	}

	#endregion

	#region Properties

	/// <summary>
	/// Second change record per entity, read next to the SaveMap record. It is looked up with
	/// TryGetValue throughout, so entities without an entry are allowed and every use of the result
	/// is guarded against null.
	/// </summary>
	public Dictionary<Object, EntityChange> ChangesetMap { get; protected set; } = null!;
	public Project Project { get; private set; }
	/// <summary>
	/// Entity-to-change map that is persisted. Consolidation adds new mapping entities to it with
	/// Dictionary.Add, which throws ArgumentException if the same key object is already present.
	/// </summary>
	public Dictionary<Object, EntityChange> SaveMap { get; protected set; } = null!;
	#endregion

	#region Methods

	/// <summary>
	/// Runs synchronously and returns an already completed task. Order matters: the knowledge item
	/// loop calls the virtual hooks, and each loop reads SaveMap only after the earlier loops have
	/// added their mapping entries, although OfKeyType filters by key type, so a loop only sees
	/// entities of its own type.
	/// </summary>
	protected virtual Task ConsolidateAsync(CancellationToken cancellationToken)
	{
		// Every block below that is gated on this flag runs, because the flag is set to true and
		// never changed.
		var saveDeletions = true;

		// ToList snapshots the category entries first, so the mapping objects added to SaveMap
		// inside the loop are not read back and the dictionary is not modified while it is being
		// enumerated.
		foreach (var item in ChangeMapUtility.OfKeyType<Category>(this.SaveMap).Select(item => item).ToList())
		{

			#region Category.KnowledgeItemsCategories

			if (saveDeletions)
			{
				IEnumerable<Id>? addedSubitemIds = null;

				// Subitem ids are gathered only when the category is new or its knowledge item
				// list is dirty; otherwise addedSubitemIds stays null and the helpers below add no
				// rows for it.
				if (item.EntityChange.EntityState == EntityState.Added
					|| (item.EntityChange.EntityState == EntityState.Modified
						&& EntityChangeUtility.IsDirty(item.EntityChange, CategoryPropertyId.KnowledgeItems)))
				{
					// The id list is built from the live _knowledgeItems collection, not from the
					// change record, so it reflects the current membership at save time.
					addedSubitemIds = item.Entity._knowledgeItems.Where(ki =>
					{
						// An item with no known entity state counts as live. For example, an item
						// the persistence manager does not track returns null and is kept, while
						// one whose state has the Deleted flag is dropped.
						var entityState = Project.PersistenceManager.GetEntityState(ki);
						if (!entityState.HasValue)
							return true;

						// Skip KnowledgeItems that are soft-deleted
						return !entityState.Value.HasFlag(EntityState.Deleted);
					}).GetIds().ToList();
				}

				// A new category gets no deletion row; the helper adds one indexed
				// KnowledgeItemCategory per id, numbered from 0 in list order.
				if (item.EntityChange.EntityState == EntityState.Added)
				{
					// Add mapping objects
					this.ConsolidateParentSubitemsWithIndex<KnowledgeItemCategory>(item.Entity.Id, addedSubitemIds,
						item.EntityChange.EntityState);
				}
				else if (item.EntityChange.EntityState == EntityState.Modified
					&& EntityChangeUtility.IsDirty(item.EntityChange, CategoryPropertyId.KnowledgeItems))
				{
					// For a modified category, a Deleted KnowledgeItemCategory carrying only the
					// category id is added first, with a CategoryID entry in its original values.
					// The helper call then appends its own deletion entry and the new indexed
					// rows.
					var knowledgeItemCategory = new KnowledgeItemCategory
					{
						CategoryId = item.Entity.Id, // new values if Modified
					};

					var knowledgeItemCategoryChangeSet = new EntityChange(EntityState.Deleted);
					knowledgeItemCategoryChangeSet.OriginalValuesMap.Add("CategoryID", null); // old value if Modified
					this.SaveMap.Add(knowledgeItemCategory, knowledgeItemCategoryChangeSet);

					// Add mapping objects
					this.ConsolidateParentSubitemsWithIndex<KnowledgeItemCategory>(item.Entity.Id, addedSubitemIds,
						item.EntityChange.EntityState);
				}
			}

			// The list property's dirty flag is cleared for every category state once its mapping
			// rows are queued.
			EntityChangeUtility.ResetDirty(item.EntityChange, CategoryPropertyId.KnowledgeItems);

			#endregion
		}

		// Keywords follow the same pattern as categories, with the id collection step done before
		// the switch on entity state.
		foreach (var item in ChangeMapUtility.OfKeyType<Keyword>(this.SaveMap).ToList())
		{
			IEnumerable<Id>? addedSubitemIds = null;

			if (item.EntityChange.EntityState == EntityState.Added
				|| (item.EntityChange.EntityState == EntityState.Modified
					&& EntityChangeUtility.IsDirty(item.EntityChange, KeywordPropertyId.KnowledgeItems)))
			{
				if (saveDeletions)
				{
					// The same soft-delete filter as for categories: untracked items are kept and
					// items flagged Deleted are left out of the new rows.
					addedSubitemIds = item.Entity._knowledgeItems.Where(ki =>
					{
						var entityState = Project.PersistenceManager.GetEntityState(ki);
						if (!entityState.HasValue)
							return true;

						// Skip KnowledgeItems that are soft-deleted
						return !entityState.Value.HasFlag(EntityState.Deleted);
					}).GetIds().ToList();
				}
			}

			// Only Added and Modified are handled. A keyword in any other state keeps its change
			// record untouched and gets no mapping rows.
			switch (item.EntityChange.EntityState)
			{
				// A new keyword never takes the name branch; only its knowledge item rows are
				// created, with the deletion step skipped because the state is Added.
				case EntityState.Added:

					#region Keyword.KnowledgeItemsKeywords

					if (saveDeletions)
					{
						this.ConsolidateParentSubitemsWithIndex<KnowledgeItemKeyword>(item.Entity.Id, addedSubitemIds,
							item.EntityChange.EntityState);
					}


					#endregion
					break;
				case EntityState.Modified:

					#region Keyword.Name

					// A renamed keyword gets both derived name columns flagged dirty with a null
					// value, so the stored values are not taken from the client.
					if (EntityChangeUtility.IsDirty(item.EntityChange, KeywordTableFieldId.Name))
					{
						// Needs to be updated by the server
						EntityChangeUtility.SetDirty(item.EntityChange, KeywordTableFieldId.SortFullName, null);
						EntityChangeUtility.SetDirty(item.EntityChange, KeywordTableFieldId.UniqueFullName, null);
					}

					#endregion

					#region Keyword.KnowledgeItemsKeywords

					// Unlike the category case, the deletion marker's KeywordID field is flagged
					// through SetDirty rather than written straight into OriginalValuesMap.
					if (saveDeletions
						&& EntityChangeUtility.IsDirty(item.EntityChange, KeywordPropertyId.KnowledgeItems))
					{
						var knowledgeItemKeyword = new KnowledgeItemKeyword
						{
							KeywordId = item.Entity.Id, // new values if Modified
						};

						var knowledgeItemKeywordChangeSet = new EntityChange(EntityState.Deleted);
						knowledgeItemKeywordChangeSet.SetDirty(KnowledgeItemKeywordTableFieldId.KeywordID, null); // old values if Modified
						this.SaveMap.Add(knowledgeItemKeyword, knowledgeItemKeywordChangeSet);

						// Add mapping objects
						this.ConsolidateParentSubitemsWithIndex<KnowledgeItemKeyword>(item.Entity.Id, addedSubitemIds,
							item.EntityChange.EntityState);
					}

					// Reset runs for every modified keyword, whether or not rows were emitted, so
					// the list property never stays dirty.
					EntityChangeUtility.ResetDirty(item.EntityChange, KeywordPropertyId.KnowledgeItems);

					#endregion

					break;
			}
		}

		// Groups only get their derived name columns flagged when the name changed; group
		// membership is handled from the knowledge item and reference side.
		foreach (var item in ChangeMapUtility.OfKeyType<Group>(this.SaveMap).Select(item => item).ToList())
		{
			#region Group.Name

			if (item.EntityChange.EntityState == EntityState.Modified
				&& EntityChangeUtility.IsDirty(item.EntityChange, GroupTableFieldId.Name))
			{
				// Needs to be updated by the server
				EntityChangeUtility.SetDirty(item.EntityChange, GroupTableFieldId.SortFullName, null);
				EntityChangeUtility.SetDirty(item.EntityChange, GroupTableFieldId.UniqueFullName, null);
			}

			#endregion
		}

		// The extra state argument limits this loop to newly added import groups; existing ones
		// never get their reference rows rewritten here.
		foreach (var item in ChangeMapUtility.OfKeyType<ImportGroup>(this.SaveMap, EntityState.Added)
			.Select(item => item).ToList())
		{
			#region ImportGroup.References

			// Import group reference rows are unindexed, so their order is not stored.
			this.ConsolidateParentSubitems<ImportGroupReference>(item.Entity.Id,
				ImportGroupPropertyDescriptor.References.GetSubitemIds(item.Entity), item.EntityChange.EntityState);

			#endregion
		}

		// For a modified library, a change to either the name or the abbreviation flags both
		// derived name columns.
		foreach (var item in ChangeMapUtility
			.OfKeyType<Library>(this.SaveMap, EntityState.Modified).Select(item => item)
			.ToList())
		{
			#region Library.Name, Library.Abbreviation

			if (EntityChangeUtility.IsDirty(item.EntityChange, LibraryPropertyId.Name)
				|| EntityChangeUtility.IsDirty(item.EntityChange, LibraryPropertyId.Abbreviation))
			{
				// Needs to be updated by the server
				EntityChangeUtility.SetDirty(item.EntityChange, LibraryTableFieldId.SortFullName, null);
				EntityChangeUtility.SetDirty(item.EntityChange, LibraryTableFieldId.UniqueFullName, null);
			}

			#endregion
		}

		// Only modified locations are visited, so new locations keep their library link exactly as
		// recorded.
		foreach (var item in ChangeMapUtility
			.OfKeyType<Location>(this.SaveMap, EntityState.Modified).Select(item => item)
			.ToList())
		{
			#region Location.Library

			// The guard receives the property id, the table field id and whether the Library
			// navigation is currently set; what it changes on the record is decided inside the
			// guard.
			FKConsolidationGuard.ApplyIfAuthoritative(item.EntityChange, LocationPropertyId.Library, LocationTableFieldId.LibraryID, item.Entity.Library != null);

			#endregion

			// Mirrored Reference-Properties will be resetted when the Location has changed
			EntityChangeUtility.SetDirty(item.EntityChange, LocationTableFieldId.MirrorsReferencePropertyId, null);
			EntityChangeUtility.ResetDirty(item.EntityChange, LocationTableFieldId.MirrorsReferencePropertyId);
		}

		// Knowledge items are visited in every state. The foreign key and text steps are limited
		// to Modified, while the three hooks run for all states and decide for themselves.
		foreach (var item in ChangeMapUtility.OfKeyType<KnowledgeItem>(this.SaveMap).Select(item => item)
			.ToList())
		{
			// changeSet stays null when ChangesetMap has no record for this item, so every later
			// write to it uses the null-conditional operator.
			ChangesetMap.TryGetValue(item.Entity, out var changeSet);

			if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region KnowledgeItem.Reference

				FKConsolidationGuard.ApplyIfAuthoritative(item.EntityChange, KnowledgeItemPropertyId.Reference, KnowledgeItemTableFieldId.ReferenceID, item.Entity.Reference != null);

				#endregion
			}

			// Hook order is categories, groups, keywords. Only the groups hook emits mapping rows
			// in this base class; the other two only clear the dirty flag on modified items.
			ConsolidateKnowlegeItemCategories(item);
			ConsolidateKnowlegeItemGroups(item);
			ConsolidateKnowlegeItemKeywords(item);

			if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region KnowledgeItem.CoreStatement, KnowledgeItem.CoreStatementUpdateType

				// A change to either the core statement or its update type flags SortFullName
				// only; knowledge items have no UniqueFullName step here.
				if (EntityChangeUtility.IsDirty(item.EntityChange, KnowledgeItemPropertyId.CoreStatement)
					|| EntityChangeUtility.IsDirty(item.EntityChange, KnowledgeItemPropertyId.CoreStatementUpdateType))
				{
					// Needs to be updated by the server
					EntityChangeUtility.SetDirty(item.EntityChange, KnowledgeItemTableFieldId.SortFullName, null);
				}

				#endregion
			}

			if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region KnowledgeItem.Text, TextFormatted, TextComplexity

				// Since && binds tighter than ||, this reads as (Text and TextSourceTextFormat
				// both dirty) or TextRtf dirty or TextHtml dirty. For example, with only Text
				// dirty the condition is false and nothing is touched; with only TextHtml dirty it
				// is true.
				if (EntityChangeUtility.IsDirty(item.EntityChange, KnowledgeItemPropertyId.Text)
						&& EntityChangeUtility.IsDirty(item.EntityChange, KnowledgeItemPropertyId.TextSourceTextFormat)
					|| EntityChangeUtility.IsDirty(item.EntityChange, KnowledgeItemPropertyId.TextRtf)
					|| EntityChangeUtility.IsDirty(item.EntityChange, KnowledgeItemPropertyId.TextHtml))
				{
					// On the save record the plain text, formatted text, complexity and format
					// columns are all flagged, while the RTF and HTML flags are cleared, so the
					// rich variants are not written from this record.
					EntityChangeUtility.SetDirty(item.EntityChange, KnowledgeItemPropertyId.Text, null);
					EntityChangeUtility.SetDirty(item.EntityChange, KnowledgeItemTableFieldId.TextFormatted, null);
					EntityChangeUtility.SetDirty(item.EntityChange, KnowledgeItemPropertyId.TextComplexity, null);
					EntityChangeUtility.SetDirty(item.EntityChange, KnowledgeItemPropertyId.TextSourceTextFormat, null);
					EntityChangeUtility.ResetDirty(item.EntityChange, KnowledgeItemPropertyId.TextRtf);
					EntityChangeUtility.ResetDirty(item.EntityChange, KnowledgeItemPropertyId.TextHtml);

					// On the ChangesetMap record, only the representation matching the current
					// source format is flagged; the other rich variant is cleared. Any format
					// other than Html, Rtf or Text throws, which aborts consolidation with the
					// SaveMap entries added so far still in place.
					switch (item.Entity.TextSourceTextFormat)
					{
						case TextFormat.Html:
							changeSet?.SetDirty(KnowledgeItemPropertyId.Text, null);
							changeSet?.SetDirty(KnowledgeItemPropertyId.TextHtml, null);
							changeSet?.ResetDirty(KnowledgeItemPropertyId.TextRtf);
							break;
						case TextFormat.Rtf:
							changeSet?.SetDirty(KnowledgeItemPropertyId.Text, null);
							changeSet?.SetDirty(KnowledgeItemPropertyId.TextRtf, null);
							changeSet?.ResetDirty(KnowledgeItemPropertyId.TextHtml);
							break;
						case TextFormat.Text:
							changeSet?.SetDirty(KnowledgeItemPropertyId.Text, null);
							changeSet?.ResetDirty(KnowledgeItemPropertyId.TextHtml);
							changeSet?.ResetDirty(KnowledgeItemPropertyId.TextRtf);
							break;
						default:
							throw new NotImplementedException();
					}
					// Complexity and source format are flagged on the changeset for every handled
					// format, after the switch.
					changeSet?.SetDirty(KnowledgeItemPropertyId.TextComplexity, null);
					changeSet?.SetDirty(KnowledgeItemPropertyId.TextSourceTextFormat, null);
				}

				#endregion

			}
		}

		// Any one of name, standard abbreviation or ISSN changing is enough to flag both derived
		// name columns.
		foreach (var item in ChangeMapUtility.OfKeyType<Periodical>(this.SaveMap, EntityState.Modified).Select(item => item)
			.ToList())
		{
			if (EntityChangeUtility.IsDirty(item.EntityChange, PeriodicalPropertyId.Name)
					|| EntityChangeUtility.IsDirty(item.EntityChange, PeriodicalPropertyId.StandardAbbreviation)
				|| EntityChangeUtility.IsDirty(item.EntityChange, PeriodicalPropertyId.Issn))
			{
				// Needs to be updated by the server
				EntityChangeUtility.SetDirty(item.EntityChange, PeriodicalTableFieldId.SortFullName, null);
				EntityChangeUtility.SetDirty(item.EntityChange, PeriodicalTableFieldId.UniqueFullName, null);
			}
		}

		// Seven name parts are checked. A change to any single one flags SortFullName and
		// UniqueFullName for recomputation.
		foreach (var item in ChangeMapUtility.OfKeyType<Person>(this.SaveMap, EntityState.Modified).Select(item => item)
			.ToList())
		{
			if (EntityChangeUtility.IsDirty(item.EntityChange, PersonPropertyId.FirstName)
				|| EntityChangeUtility.IsDirty(item.EntityChange, PersonPropertyId.LastName)
				|| EntityChangeUtility.IsDirty(item.EntityChange, PersonPropertyId.MiddleName)
				|| EntityChangeUtility.IsDirty(item.EntityChange, PersonPropertyId.Prefix)
				|| EntityChangeUtility.IsDirty(item.EntityChange, PersonPropertyId.Suffix)
				|| EntityChangeUtility.IsDirty(item.EntityChange, PersonPropertyId.Abbreviation)
				|| EntityChangeUtility.IsDirty(item.EntityChange, PersonPropertyId.Title))
			{
				// Needs to be updated by the server
				EntityChangeUtility.SetDirty(item.EntityChange, PersonTableFieldId.SortFullName, null);
				EntityChangeUtility.SetDirty(item.EntityChange, PersonTableFieldId.UniqueFullName, null);
			}
		}

		// Publishers follow the same rule as groups: a name change flags both derived name columns
		// with a null value.
		foreach (var item in ChangeMapUtility.OfKeyType<Publisher>(this.SaveMap, EntityState.Modified).Select(item => item)
			.ToList())
		{
			if (EntityChangeUtility.IsDirty(item.EntityChange, PublisherPropertyId.Name))
			{
				EntityChangeUtility.SetDirty(item.EntityChange, PublisherTableFieldId.SortFullName, null);
				EntityChangeUtility.SetDirty(item.EntityChange, PublisherTableFieldId.UniqueFullName, null);
			}
		}

		foreach (var item in ChangeMapUtility.OfKeyType<Reference>(this.SaveMap).Select(item => item)
			.ToList())
		{
			// For every reference state, the DateForSorting flag is cleared on the changeset
			// record only; the save record is left as it is.
			ChangesetMap.TryGetValue(item.Entity, out var changeSet);
			if (changeSet is not null) EntityChangeUtility.ResetDirty(changeSet, ReferenceTableFieldId.DateForSorting);

			if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.Abstract, AbstractFormatted, AbstractComplexity,

				// Same grouping as the knowledge item text: abstract and source format must both
				// be dirty, or either rich variant must be dirty on its own.
				if (EntityChangeUtility.IsDirty(item.EntityChange, ReferencePropertyId.Abstract)
						&& EntityChangeUtility.IsDirty(item.EntityChange, ReferencePropertyId.AbstractSourceTextFormat)
					|| EntityChangeUtility.IsDirty(item.EntityChange, ReferencePropertyId.AbstractRtf)
					|| EntityChangeUtility.IsDirty(item.EntityChange, ReferencePropertyId.AbstractHtml))
				{
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.Abstract, null);
					EntityChangeUtility.SetDirty(item.EntityChange, ReferenceTableFieldId.AbstractFormatted, null);
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.AbstractComplexity, null);
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.AbstractSourceTextFormat, null);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.AbstractRtf);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.AbstractHtml);

					// The format is read from the _abstract field's TextSourceTextFormat; an
					// unhandled value throws just as it does for knowledge item text.
					switch (item.Entity._abstract.TextSourceTextFormat)
					{
						case TextFormat.Html:
							changeSet?.SetDirty(ReferencePropertyId.Abstract, null);
							changeSet?.SetDirty(ReferencePropertyId.AbstractHtml, null);
							changeSet?.ResetDirty(ReferencePropertyId.AbstractRtf);
							break;
						case TextFormat.Rtf:
							changeSet?.SetDirty(ReferencePropertyId.Abstract, null);
							changeSet?.SetDirty(ReferencePropertyId.AbstractRtf, null);
							changeSet?.ResetDirty(ReferencePropertyId.AbstractHtml);
							break;
						case TextFormat.Text:
							changeSet?.SetDirty(ReferencePropertyId.Abstract, null);
							changeSet?.ResetDirty(ReferencePropertyId.AbstractHtml);
							changeSet?.ResetDirty(ReferencePropertyId.AbstractRtf);
							break;
						default:
							throw new NotImplementedException();
					}
					changeSet?.SetDirty(ReferencePropertyId.AbstractComplexity, null);
					changeSet?.SetDirty(ReferencePropertyId.AbstractSourceTextFormat, null);
				}

				#endregion

			}

			// A new reference always gets its author rows, even when the list is empty; a null id
			// list yields no rows and no deletion step.
			if (item.EntityChange.EntityState == EntityState.Added)
			{
				#region Reference.Authors

				this.ConsolidateParentSubitemsWithIndex<ReferenceAuthor>(item.Entity.Id,
					ReferencePropertyDescriptor.Authors.GetSubitemIds(item.Entity),
					item.EntityChange.EntityState);

				#endregion

			}
			else if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.Authors

				// Authors are rewritten when the changeset recorded an original Authors value or
				// the current list is non-empty. For example, a list emptied by the user has an
				// original value and no ids, so only the deletion entry is queued.
				var subitemIds = ReferencePropertyDescriptor.Authors.GetSubitemIds(item.Entity);
				if ((changeSet is not null && changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.Authors))) | (subitemIds is not null && subitemIds.Any()))
				{
					this.ConsolidateParentSubitemsWithIndex<ReferenceAuthor>(item.Entity.Id,
						subitemIds, item.EntityChange.EntityState);

					// The dirty flag is cleared only when rows were rewritten; a modified
					// reference that fails the test keeps its Authors flag.
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.Authors);
				}
				#endregion
			}

			if (item.EntityChange.EntityState == EntityState.Added)
			{
				#region Reference.Categories

				// Categories, groups and keywords use the unindexed helper, so their order is not
				// stored; the person-like lists use the indexed one.
				this.ConsolidateParentSubitems<ReferenceCategory>(item.Entity.Id,
					ReferencePropertyDescriptor.Categories.GetSubitemIds(item.Entity), item.EntityChange.EntityState);

				#endregion

			}
			else if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.Categories

				// Same rewrite test as for authors, keyed on the Categories entry of the
				// changeset's original values.
				var subitemIds = ReferencePropertyDescriptor.Categories.GetSubitemIds(item.Entity);
				if ((changeSet is not null && changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.Categories))) || (subitemIds is not null && subitemIds.Any()))
				{
					this.ConsolidateParentSubitems<ReferenceCategory>(item.Entity.Id,
						subitemIds, item.EntityChange.EntityState);

					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.Categories);
				}
				#endregion
			}

			if (item.EntityChange.EntityState == EntityState.Added)
			{
				#region Reference.Collaborators

				this.ConsolidateParentSubitemsWithIndex<ReferenceCollaborator>(item.Entity.Id,
					ReferencePropertyDescriptor.Collaborators.GetSubitemIds(item.Entity),
					item.EntityChange.EntityState);


				#endregion
			}
			else if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.Collaborators

				// Same rewrite test as for authors, keyed on Collaborators; the rows keep their
				// list order through the index.
				var subitemIds = ReferencePropertyDescriptor.Collaborators.GetSubitemIds(item.Entity);
				if ((changeSet is not null && changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.Collaborators))) || (subitemIds is not null && subitemIds.Any()))
				{
					this.ConsolidateParentSubitemsWithIndex<ReferenceCollaborator>(item.Entity.Id,
						subitemIds, item.EntityChange.EntityState);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.Collaborators);
				}
				#endregion

			}

			if (item.EntityChange.EntityState == EntityState.Added)
			{
				#region Reference.Editors

				this.ConsolidateParentSubitemsWithIndex<ReferenceEditor>(item.Entity.Id,
					ReferencePropertyDescriptor.Editors.GetSubitemIds(item.Entity), item.EntityChange.EntityState);

				#endregion

			}
			else if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.Editors

				// Same rewrite test as for authors, keyed on Editors.
				var subitemIds = ReferencePropertyDescriptor.Editors.GetSubitemIds(item.Entity);
				if ((changeSet is not null && changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.Editors))) || (subitemIds is not null && subitemIds.Any()))
				{
					this.ConsolidateParentSubitemsWithIndex<ReferenceEditor>(item.Entity.Id,
						subitemIds, item.EntityChange.EntityState);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.Editors);
				}
				#endregion
			}

			if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.Evaluation, EvaluationFormatted, EvaluationComplexity

				// Same grouping as for the abstract, applied to the evaluation fields.
				if (EntityChangeUtility.IsDirty(item.EntityChange, ReferencePropertyId.Evaluation)
						&& EntityChangeUtility.IsDirty(item.EntityChange, ReferencePropertyId.EvaluationSourceTextFormat)
					|| EntityChangeUtility.IsDirty(item.EntityChange, ReferencePropertyId.EvaluationRtf)
					|| EntityChangeUtility.IsDirty(item.EntityChange, ReferencePropertyId.EvaluationHtml))
				{
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.Evaluation, null);
					EntityChangeUtility.SetDirty(item.EntityChange, ReferenceTableFieldId.EvaluationFormatted, null);
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.EvaluationComplexity, null);
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.EvaluationSourceTextFormat, null);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.EvaluationRtf);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.EvaluationHtml);

					// Each case flags the matching evaluation representation on the changeset and
					// clears the other rich variant.
					switch (item.Entity._evaluation.TextSourceTextFormat)
					{
						case TextFormat.Html:
							changeSet?.SetDirty(ReferencePropertyId.Evaluation, null);
							changeSet?.SetDirty(ReferencePropertyId.EvaluationHtml, null);
							changeSet?.ResetDirty(ReferencePropertyId.EvaluationRtf);
							break;
						case TextFormat.Rtf:
							changeSet?.SetDirty(ReferencePropertyId.Evaluation, null);
							changeSet?.SetDirty(ReferencePropertyId.EvaluationRtf, null);
							changeSet?.ResetDirty(ReferencePropertyId.EvaluationHtml);
							break;
						case TextFormat.Text:
							changeSet?.SetDirty(ReferencePropertyId.Evaluation, null);
							changeSet?.ResetDirty(ReferencePropertyId.EvaluationHtml);
							changeSet?.ResetDirty(ReferencePropertyId.EvaluationRtf);
							break;
						default:
							throw new NotImplementedException();
					}
					changeSet?.SetDirty(ReferencePropertyId.EvaluationComplexity, null);
					changeSet?.SetDirty(ReferencePropertyId.EvaluationSourceTextFormat, null);
				}


				#endregion

			}
			if (item.EntityChange.EntityState == EntityState.Added)
			{
				#region Reference.Group

				this.ConsolidateParentSubitems<ReferenceGroup>(item.Entity.Id,
					ReferencePropertyDescriptor.Groups.GetSubitemIds(item.Entity), item.EntityChange.EntityState);

				#endregion
			}
			else if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.Groups

				// Same rewrite test as for authors, keyed on Groups, with unindexed rows.
				var subitemIds = ReferencePropertyDescriptor.Groups.GetSubitemIds(item.Entity);
				if ((changeSet is not null && changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.Groups))) || (subitemIds is not null && subitemIds.Any()))
				{
					this.ConsolidateParentSubitems<ReferenceGroup>(item.Entity.Id,
					subitemIds, item.EntityChange.EntityState);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.Groups);
				}
				#endregion
			}

			if (item.EntityChange.EntityState == EntityState.Added)
			{
				#region Reference.Keywords

				this.ConsolidateParentSubitems<ReferenceKeyword>(item.Entity.Id,
					ReferencePropertyDescriptor.Keywords.GetSubitemIds(item.Entity), item.EntityChange.EntityState);

				#endregion
			}
			else if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.Keywords

				// Same rewrite test as for authors, keyed on Keywords, with unindexed rows.
				var subitemIds = ReferencePropertyDescriptor.Keywords.GetSubitemIds(item.Entity);
				if ((changeSet is not null && changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.Keywords))) || (subitemIds is not null && subitemIds.Any()))
				{
					this.ConsolidateParentSubitems<ReferenceKeyword>(item.Entity.Id,
						subitemIds, item.EntityChange.EntityState);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.Keywords);
				}
				#endregion
			}

			if (item.EntityChange.EntityState == EntityState.Added)
			{
				#region Reference.Organizations

				this.ConsolidateParentSubitemsWithIndex<ReferenceOrganization>(item.Entity.Id,
					ReferencePropertyDescriptor.Organizations.GetSubitemIds(item.Entity),
					item.EntityChange.EntityState);

				#endregion

			}
			else if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.Organizations

				// Same rewrite test as for authors, keyed on Organizations, with indexed rows.
				var subitemIds = ReferencePropertyDescriptor.Organizations.GetSubitemIds(item.Entity);
				if ((changeSet is not null && changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.Organizations))) || (subitemIds is not null && subitemIds.Any()))
				{
					this.ConsolidateParentSubitemsWithIndex<ReferenceOrganization>(item.Entity.Id,
						subitemIds, item.EntityChange.EntityState);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.Organizations);
				}
				#endregion
			}

			if (item.EntityChange.EntityState == EntityState.Added)
			{
				#region Reference.OthersInvolved

				this.ConsolidateParentSubitemsWithIndex<ReferenceOthersInvolved>(item.Entity.Id,
					ReferencePropertyDescriptor.OthersInvolved.GetSubitemIds(item.Entity),
					item.EntityChange.EntityState);

				#endregion
			}
			else if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.OthersInvolved

				// Same rewrite test as for authors, keyed on OthersInvolved, with indexed rows.
				var subitemIds = ReferencePropertyDescriptor.OthersInvolved.GetSubitemIds(item.Entity);
				if ((changeSet is not null && changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.OthersInvolved))) || (subitemIds is not null && subitemIds.Any()))
				{
					this.ConsolidateParentSubitemsWithIndex<ReferenceOthersInvolved>(item.Entity.Id,
						subitemIds, item.EntityChange.EntityState);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.OthersInvolved);
				}
				#endregion
			}

			if (item.EntityChange.EntityState == EntityState.Added)
			{
				#region Reference.ParentReference

				// A new reference gets a ReferenceReference link only when a parent id exists; no
				// deletion entry is needed for a new child.
				Id? parentReferenceId = ReferencePropertyDescriptor.ParentReference.GetObjectId(item.Entity);
				if (parentReferenceId.HasValue)
				{
					var referenceReference = new ReferenceReference
					{
						ChildReferenceId = item.Entity.Id,
						ParentReferenceId = parentReferenceId.Value
					};
					this.SaveMap.Add(referenceReference, new EntityChange(EntityState.Added));
				}

				#endregion
			}
			else if (!item.EntityChange.OriginalValuesMap.ContainsKey(nameof(Reference.ParentReference)) && ReferencePropertyDescriptor.ParentReference.GetObjectId(item.Entity) is null)
			{
				// Nothing to save, no old and no new value for ParentReference
			}
			else
			{
				#region Reference.ParentReference

				// This branch runs for any state other than Added where ParentReference has an
				// original value or a current parent. For example, if a parent is removed, the
				// original value exists and the id is null, so only the deletion entry is queued.
				Id? parentReferenceId = ReferencePropertyDescriptor.ParentReference.GetObjectId(item.Entity);

				// Old relation should get deleted
				var referenceReference = new ReferenceReference
				{
					ChildReferenceId = item.Entity.Id, // new values if Modified
				};
				// The deletion entry carries only the child id, with ChildReferenceID recorded as
				// an original value.
				var referenceReferenceChangeSet = new EntityChange(EntityState.Deleted);
				referenceReferenceChangeSet.OriginalValuesMap.Add(nameof(ReferenceReferenceTableFieldId.ChildReferenceID), null); // old values if Modified
				this.SaveMap.Add(referenceReference, referenceReferenceChangeSet);

				// A new link is added only for a non-empty id; Guid.Empty is treated like no
				// parent.
				if (parentReferenceId.HasValue && parentReferenceId.Value != Id.Empty)
				{
					referenceReference = new ReferenceReference
					{
						ChildReferenceId = item.Entity.Id,
						ParentReferenceId = parentReferenceId.Value
					};

					this.SaveMap.Add(referenceReference, new EntityChange(EntityState.Added));
				}

				// The flag is cleared after both entries are queued, so the parent property itself
				// is not written as a column.
				EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.ParentReference);
				#endregion
			}

			if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.Periodical

				// Same foreign key guard as for locations, applied to the periodical link.
				FKConsolidationGuard.ApplyIfAuthoritative(item.EntityChange, ReferencePropertyId.Periodical, ReferenceTableFieldId.PeriodicalID, item.Entity.Periodical != null);

				#endregion
			}

			if (item.EntityChange.EntityState == EntityState.Added)
			{
				#region Reference.Publisher

				this.ConsolidateParentSubitemsWithIndex<ReferencePublisher>(item.Entity.Id,
					ReferencePropertyDescriptor.Publishers.GetSubitemIds(item.Entity),
					item.EntityChange.EntityState);

				#endregion

			}
			else if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.Publisher

				// Same rewrite test as for authors, keyed on Publishers, with indexed rows.
				var subitemIds = ReferencePropertyDescriptor.Publishers.GetSubitemIds(item.Entity);
				if ((changeSet is not null && changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.Publishers))) || (subitemIds is not null && subitemIds.Any()))
				{
					this.ConsolidateParentSubitemsWithIndex<ReferencePublisher>(item.Entity.Id,
						subitemIds, item.EntityChange.EntityState);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.Publishers);
				}
				#endregion
			}

			if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.SeriesTitle

				// Same foreign key guard, applied to the series title link.
				FKConsolidationGuard.ApplyIfAuthoritative(item.EntityChange, ReferencePropertyId.SeriesTitle, ReferenceTableFieldId.SeriesTitleID, item.Entity.SeriesTitle != null);

				#endregion
			}

			// The subtitle test reads the changeset's original values, not the save record's dirty
			// flags, and so needs a changeset. When either the plain or tagged subtitle changed,
			// both are flagged on both records.
			if (item.EntityChange.EntityState == EntityState.Modified && changeSet is not null)
			{
				#region Reference.Subtitle, Reference.SubtitleTagged

				if (changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.Subtitle))
					|| changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.SubtitleTagged)))
				{
					// Needs to be updated by the server
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.Subtitle, null);
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.SubtitleTagged, null);
					EntityChangeUtility.SetDirty(changeSet, ReferencePropertyId.Subtitle, null);
					EntityChangeUtility.SetDirty(changeSet, ReferencePropertyId.SubtitleTagged, null);
				}

				#endregion

			}

			if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.TableOfContents, TableOfContentsFormatted, TableOfContentsComplexity

				// Same grouping as for the abstract, applied to the table of contents fields.
				if (EntityChangeUtility.IsDirty(item.EntityChange, ReferencePropertyId.TableOfContents)
						&& EntityChangeUtility.IsDirty(item.EntityChange, ReferencePropertyId.TableOfContentsSourceTextFormat)
					|| EntityChangeUtility.IsDirty(item.EntityChange, ReferencePropertyId.TableOfContentsRtf)
					|| EntityChangeUtility.IsDirty(item.EntityChange, ReferencePropertyId.TableOfContentsHtml))
				{
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.TableOfContents, null);
					EntityChangeUtility.SetDirty(item.EntityChange, ReferenceTableFieldId.TableOfContentsFormatted, null);
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.TableOfContentsComplexity, null);
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.TableOfContentsSourceTextFormat, null);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.TableOfContentsRtf);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.TableOfContentsHtml);

					// Each case flags the matching table of contents representation on the
					// changeset and clears the other rich variant.
					switch (item.Entity._tableOfContents.TextSourceTextFormat)
					{
						case TextFormat.Html:
							changeSet?.SetDirty(ReferencePropertyId.TableOfContents, null);
							changeSet?.SetDirty(ReferencePropertyId.TableOfContentsHtml, null);
							changeSet?.ResetDirty(ReferencePropertyId.TableOfContentsRtf);
							break;
						case TextFormat.Rtf:
							changeSet?.SetDirty(ReferencePropertyId.TableOfContents, null);
							changeSet?.SetDirty(ReferencePropertyId.TableOfContentsRtf, null);
							changeSet?.ResetDirty(ReferencePropertyId.TableOfContentsHtml);
							break;
						case TextFormat.Text:
							changeSet?.SetDirty(ReferencePropertyId.TableOfContents, null);
							changeSet?.ResetDirty(ReferencePropertyId.TableOfContentsHtml);
							changeSet?.ResetDirty(ReferencePropertyId.TableOfContentsRtf);
							break;
						default:
							throw new NotImplementedException();
					}
					changeSet?.SetDirty(ReferencePropertyId.TableOfContentsComplexity, null);
					changeSet?.SetDirty(ReferencePropertyId.TableOfContentsSourceTextFormat, null);
				}

				#endregion

			}

			if (item.EntityChange.EntityState == EntityState.Modified && changeSet is not null)
			{
				#region Reference.Title, Reference.TitleTagged

				// Same pairing as for the subtitle: a change to either title field flags both on
				// both records.
				if (changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.Title))
					|| changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.TitleTagged)))
				{
					// Needs to be updated by the server
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.Title, null);
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.TitleTagged, null);
					EntityChangeUtility.SetDirty(changeSet, ReferencePropertyId.Title, null);
					EntityChangeUtility.SetDirty(changeSet, ReferencePropertyId.TitleTagged, null);
				}

				#endregion

			}

			if (item.EntityChange.EntityState == EntityState.Modified && changeSet is not null)
			{
				#region Reference.TitleSupplement, Reference.TitleSupplementTagged

				// Same pairing for the title supplement and its tagged form.
				if (changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.TitleSupplement))
					|| changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.TitleSupplementTagged)))
				{
					// Needs to be updated by the server
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.TitleSupplement, null);
					EntityChangeUtility.SetDirty(item.EntityChange, ReferencePropertyId.TitleSupplementTagged, null);
					EntityChangeUtility.SetDirty(changeSet, ReferencePropertyId.TitleSupplement, null);
					EntityChangeUtility.SetDirty(changeSet, ReferencePropertyId.TitleSupplementTagged, null);
				}

				#endregion

			}

			if (item.EntityChange.EntityState == EntityState.Added)
			{
				#region Reference.Translators

				this.ConsolidateParentSubitemsWithIndex<ReferenceTranslator>(item.Entity.Id,
					ReferencePropertyDescriptor.Translators.GetSubitemIds(item.Entity), item.EntityChange.EntityState);

				#endregion
			}
			else if (item.EntityChange.EntityState == EntityState.Modified)
			{
				#region Reference.Translators

				// Same rewrite test as for authors, keyed on Translators, with indexed rows.
				var subitemIds = ReferencePropertyDescriptor.Translators.GetSubitemIds(item.Entity);
				if ((changeSet is not null && changeSet.OriginalValuesMap.ContainsKey(nameof(Reference.Translators))) || (subitemIds is not null && subitemIds.Any()))
				{
					this.ConsolidateParentSubitemsWithIndex<ReferenceTranslator>(item.Entity.Id,
						subitemIds, item.EntityChange.EntityState);
					EntityChangeUtility.ResetDirty(item.EntityChange, ReferencePropertyId.Translators);
				}
				#endregion
			}

		}

		// Series titles in any other state are skipped by the switch.
		foreach (var item in ChangeMapUtility.OfKeyType<SeriesTitle>(this.SaveMap).ToList())
		{
			switch (item.EntityChange.EntityState)
			{
				case EntityState.Added:

					#region SeriesTitle.Editors

					this.ConsolidateParentSubitemsWithIndex<SeriesTitleEditor>(item.Entity.Id,
						SeriesTitlePropertyDescriptor.Editors.GetSubitemIds(item.Entity),
						item.EntityChange.EntityState);

					#endregion
					break;

				// Unlike other types, a modified series title always flags its derived name
				// columns and always rewrites its editor rows, whether or not the name or the
				// editors changed.
				case EntityState.Modified:

					#region SeriesTitle.Name

					// Needs to be updated by the server
					EntityChangeUtility.SetDirty(item.EntityChange, SeriesTitleTableFieldId.SortFullName, null);
					EntityChangeUtility.SetDirty(item.EntityChange, SeriesTitleTableFieldId.UniqueFullName, null);

					#endregion

					#region SeriesTitle.Editors

					this.ConsolidateParentSubitemsWithIndex<SeriesTitleEditor>(item.Entity.Id,
						SeriesTitlePropertyDescriptor.Editors.GetSubitemIds(item.Entity),
						item.EntityChange.EntityState);

					EntityChangeUtility.ResetDirty(item.EntityChange, SeriesTitlePropertyId.Editors);

					#endregion

					break;
			}
		}

		// Only modified tasks are visited; the guard gets whether a reference is currently set.
		foreach (var item in ChangeMapUtility.OfKeyType<TaskItem>(this.SaveMap, EntityState.Modified).Select(item => item)
			.ToList())
		{
			FKConsolidationGuard.ApplyIfAuthoritative(item.EntityChange, TaskItemPropertyId.Reference, TaskItemTableFieldId.ReferenceID, item.Entity.Reference != null);
		}

		// No awaits happen above, so the method completes before it returns.
		return Task.CompletedTask;
	}

	/// <summary>
	/// Sets created and modified fields for added and modified entities
	/// </summary>
	protected void ConsolidateCreatedAndModified()
	{
		// Iterates SaveMap directly without a snapshot; the body only changes entities and dirty
		// flags and adds no keys to SaveMap.
		foreach (var item in ChangeMapUtility
			.OfKeyType<CitaviEntity>(this.SaveMap).Where(item =>
				item.EntityChange.EntityState == EntityState.Modified ||
				item.EntityChange.EntityState == EntityState.Added))
		{
			// As in the loops above, a missing ChangesetMap record leaves changeSet null, and each
			// write to it is guarded.
			ChangesetMap.TryGetValue(item.Entity, out var changeSet);

			if (item.EntityChange.EntityState == EntityState.Added)
			{
				// New entities keep existing audit values; only null or empty user fields are
				// filled from the project's current contact key.
				if (string.IsNullOrEmpty(item.Entity.CreatedBy))
				{
					item.Entity.CreatedBy = item.Entity.Project.CurrentUserContactKey;
				}

				if (string.IsNullOrEmpty(item.Entity.ModifiedBy))
				{
					item.Entity.ModifiedBy = item.Entity.Project.CurrentUserContactKey;
				}

				// DateTime.MinValue and Environment.NullDate both count as an unset date and get
				// the local time.
				if (item.Entity.CreatedOn == DateTime.MinValue || item.Entity.CreatedOn == Environment.NullDate)
				{
					item.Entity.CreatedOn = DateTime.Now;
				}

				// ModifiedOn copies CreatedOn, so a fresh entity ends up with equal created and
				// modified times unless both were set beforehand.
				if (item.Entity.ModifiedOn == DateTime.MinValue || item.Entity.ModifiedOn == Environment.NullDate)
				{
					item.Entity.ModifiedOn = item.Entity.CreatedOn;
				}
			}
			else
			{
				// For modified entities, an empty CreatedBy or unset CreatedOn has its dirty flag
				// cleared on both records rather than being filled, so the blank value is not
				// sent.
				if (string.IsNullOrEmpty(item.Entity.CreatedBy))
				{
					item.EntityChange.ResetDirty(CitaviEntityPropertyId.CreatedBy);
					if (changeSet != null)
					{
						changeSet.ResetDirty(CitaviEntityPropertyId.CreatedBy);
					}
				}

				if (item.Entity.CreatedOn == DateTime.MinValue || item.Entity.CreatedOn == Environment.NullDate)
				{
					item.EntityChange.ResetDirty(CitaviEntityPropertyId.CreatedOn);
					if (changeSet != null)
					{
						// This reads the same record as changeSet, through the indexer, which is
						// reached only after the null check succeeds.
						ChangesetMap[item.Entity].ResetDirty(CitaviEntityPropertyId.CreatedOn);
					}
				}

				// ModifiedBy is filled only when empty; an existing value, even from another user,
				// is kept but still flagged below.
				if (string.IsNullOrEmpty(item.Entity.ModifiedBy))
				{
					item.Entity.ModifiedBy = item.Entity.Project.CurrentUserContactKey;
				}

				// ModifiedBy is flagged on every modified entity, so it is sent even when no other
				// audit field changed.
				item.EntityChange.SetDirty(CitaviEntityPropertyId.ModifiedBy, null);
				if (changeSet != null)
				{
					changeSet.SetDirty(CitaviEntityPropertyId.ModifiedBy, null);
				}

				// An existing ModifiedOn is kept as it is; only an unset one gets the current
				// local time before the field is flagged.
				if (item.Entity.ModifiedOn == DateTime.MinValue || item.Entity.ModifiedOn == Environment.NullDate)
				{
					item.Entity.ModifiedOn = DateTime.Now;
				}

				item.EntityChange.SetDirty(CitaviEntityPropertyId.ModifiedOn, null);
				if (changeSet != null)
				{
					changeSet.SetDirty(CitaviEntityPropertyId.ModifiedOn, null);
				}
			}
		}
	}

	/// <summary>
	/// In this base class no category rows are emitted for knowledge items; the Categories flag is
	/// only cleared on modified items, so an override must emit rows itself.
	/// </summary>
	protected virtual void ConsolidateKnowlegeItemCategories(EntityChangePair<KnowledgeItem> item)
	{
		#region

		// needs to be done in derived classes!
		if (item.EntityChange.EntityState == EntityState.Modified)
			EntityChangeUtility.ResetDirty(item.EntityChange, KnowledgeItemPropertyId.Categories);

		#endregion
	}

	protected virtual void ConsolidateKnowlegeItemGroups(EntityChangePair<KnowledgeItem> item)
	{
		#region

		// Group rows are rewritten, unindexed, for new items and for modified items whose Groups
		// are dirty; the flag is then cleared for every modified item.
		if (item.EntityChange.EntityState == EntityState.Added ||
			(item.EntityChange.EntityState == EntityState.Modified &&
				EntityChangeUtility.IsDirty(item.EntityChange, KnowledgeItemPropertyId.Groups)))
			this.ConsolidateParentSubitems<KnowledgeItemGroup>(item.Entity.Id, KnowledgeItemPropertyDescriptor.Groups.GetSubitemIds(item.Entity),
				item.EntityChange.EntityState);
		if (item.EntityChange.EntityState == EntityState.Modified)
			EntityChangeUtility.ResetDirty(item.EntityChange, KnowledgeItemPropertyId.Groups);

		#endregion
	}

	/// <summary>
	/// Like the categories hook, the base version only clears the Keywords flag on modified items
	/// and emits no rows.
	/// </summary>
	protected virtual void ConsolidateKnowlegeItemKeywords(EntityChangePair<KnowledgeItem> item)
	{
		#region

		// needs to be done in derived classes!
		if (item.EntityChange.EntityState == EntityState.Modified)
			EntityChangeUtility.ResetDirty(item.EntityChange, KnowledgeItemPropertyId.Keywords);

		#endregion
	}

	/// <summary>
	/// Emits unindexed mapping rows. A non-Added state first queues a Deleted entry carrying only
	/// the parent id. For example, a Modified parent with ids [a, b] adds three entries: one
	/// deletion and two Added rows.
	/// </summary>
	private void ConsolidateParentSubitems<T>(Id parentId, IEnumerable<Id>? subitemIds, EntityState entityState)
		where T : IParentSubitem, new()
	{
		if (entityState != EntityState.Added)
		{
			var keyword = new T
			{
				ParentId = parentId, // new values if Modified
			};

			var keywordChangeSet = new EntityChange(EntityState.Deleted);
			// The deletion entry's change record starts with empty original values; callers that
			// need them add them to their own entries.
			this.SaveMap.Add(keyword, keywordChangeSet);
		}

		if (subitemIds == null)
		{
			// With a null id list only the deletion entry, if any, is queued; an Added parent with
			// null ids adds nothing.
			return;
		}

		foreach (var id in subitemIds)
		{
			var keyword = new T
			{
				ParentId = parentId,
				SubitemId = id,
			};

			// Each id becomes a new object with an Added change; ids are not checked for
			// duplicates here.
			this.SaveMap.Add(keyword, new EntityChange(EntityState.Added));
		}
	}

	/// <summary>
	/// Indexed version of the helper above. addDeletion can suppress the deletion entry for
	/// non-Added parents; the Added rows get their position as Index.
	/// </summary>
	private void ConsolidateParentSubitemsWithIndex<T>(Id parentId, IEnumerable<Id>? subitemIds,
		EntityState entityState, bool addDeletion = true) where T : IParentSubitemWithIndex, new()
	{
		// The deletion entry is queued only when both addDeletion is set and the parent state is
		// not Added.
		if (addDeletion && entityState != EntityState.Added)
		{
			var keyword = new T
			{
				ParentId = parentId, // new values if Modified
			};

			var keywordChangeSet = new EntityChange(EntityState.Deleted);

			this.SaveMap.Add(keyword, keywordChangeSet);
		}

		if (subitemIds == null)
		{
			return;
		}

		// The index follows enumeration order from 0. For example, ids [x, y, z] give rows with
		// Index 0, 1 and 2, so the order of the source collection is what gets stored.
		var index = 0;
		foreach (var id in subitemIds)
		{
			var keyword = new T
			{
				ParentId = parentId,
				SubitemId = id,
				Index = index,
			};

			this.SaveMap.Add(keyword, new EntityChange(EntityState.Added));
			index++;
		}
	}
	#endregion
}
