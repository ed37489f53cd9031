using System;
using System.Linq;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// A collection of <see cref="KnowledgeItem"/> objects that belongs to a certain <see cref="Reference"/>.
	/// </summary>
	/// <remarks>
	/// This collection allows a more efficient processing of sub-entities of type <see cref="KnowledgeItem"/> in certain situations, e.g. when importing references with <see cref="ReferenceQuotationCollection"/>s.
	/// To modify the content of an existing <see cref="ReferenceQuotationCollection"/> without unbinding the whole <see cref="Reference"/>, you can call the method "Add" on <see cref="ReferenceQuotationCollection"/> with prepared <see cref="KnowledgeItem"/> instances.
	/// <para></para>
	/// <code>
	/// var (reference, knowledgeItem1, knowledgeItem2) = [...];
	/// 
	/// reference.Quotations.Add(knowledgeItem1);
	/// reference.Quotations.Add(knowledgeItem2);
	/// </code>
	/// <para>
	/// Please do not use <see cref="AddRange(IEnumerable{KnowledgeItem})" />, <see cref="Add(KnowledgeItem)" /> or <see cref="Insert(int, KnowledgeItem)" /> on <see cref="ReferenceQuotationCollection" />, when the parent <see cref="Reference" /> is bound (<see cref="CitaviEntity.IsBound" />), since these methods will initialize or clone each sub-entity being added to a <see cref="ReferenceQuotationCollection" />.
	/// </para>
	/// </remarks>
	[Serializable]
	public class ReferenceQuotationCollection : ReferenceSubEntityCollection<KnowledgeItem>
	{
		#region Methods

		/// <summary>
		/// Reference is notified of every change except an add whose first record was triggered by
		/// a property other than CoreStatement; resets and removals always reach it.
		/// </summary>
		protected override void OnCollectionChanged(CollectionChangedEventArgs<KnowledgeItem> e)
		{
			var triggerPropertyRelevant = true;

			if (e.ChangeType == CollectionChangeType.Added)
			{
				triggerPropertyRelevant = e.Records.First().Trigger.IsReset || e.FirstRecordTriggerProperty == KnowledgeItemPropertyDescriptor.CoreStatement;
			}

			// The base notification runs before the reference handler, so the reference sees the
			// collection already updated.
			base.OnCollectionChanged(e);
			if (triggerPropertyRelevant)
				this.Parent.Quotations_CollectionChanged(this, e);
		}
		#endregion

		#region Constructors
		internal ReferenceQuotationCollection(Reference parent) : base(parent, true)
		{
		}
		#endregion

		#region New methods
		public KnowledgeItem AddQuotationFile()
		{
			return Add(new KnowledgeItem(this.Parent, KnowledgeItemType.File));
		}

		public KnowledgeItem AddQuotationText()
		{
			return Add(new KnowledgeItem(this.Parent, KnowledgeItemType.Text));
		}
		#endregion

		#region Overrides

		/// <summary>
		/// For a new quotation on a bound reference, its categories, groups and keywords are bound
		/// or swapped for the project's own instances, so the project lists hold one entry per
		/// entity.
		/// </summary>
		internal override (KnowledgeItem Match, bool ExistsAlready) MatchToParent(KnowledgeItem item)
		{
			var itemTuple = base.MatchToParent(item);
			if (!itemTuple.ExistsAlready && this.Parent.IsBound)
			{
				#region Bind and/or merge new members
				foreach (var category in item.Categories.Where(c => !c.IsBound))
				{
					CitaviEntity.Bind(category);
				}

				if (item.Groups.Any(collection => !collection.IsBound))
				{
					// Project.Groups.AddRange returns the project-side groups, which then replace
					// the quotation's unbound ones.
					item.Groups.ReplaceByItemRange(Project.Groups.AddRange(item.Groups));
				}

				if (item.Keywords.Any(keyword => !keyword.IsBound))
				{
					item.Keywords.ReplaceByItemRange(Project.Keywords.AddRange(item.Keywords));
				}
				#endregion
			}
			return itemTuple;
		}
		protected override void OnAfterInsertBeforeChangeNotification(int index, KnowledgeItem item)
		{
			#region Reset QuotationIndex
			// The index is refreshed before change notification so listeners read the new
			// positions.
			UpdateQuotationIndex();
			#endregion

			// FindId guards against adding the same quotation twice to the project-wide list.
			if (this.Parent.IsBound && this.Project.AllKnowledgeItems.FindId(item.Id) == null)
			{
				this.Project.AllKnowledgeItems.AddItem(item);
			}

			//* fix parent reference of Address if it has none
			if (item.Address != null && item.Address.ParentInternal == null)
				item.Address.ParentInternal = item;

			base.OnAfterInsertBeforeChangeNotification(index, item);
		}

		protected override void OnAfterInitializeBulk()
		{
			base.OnAfterInitializeBulk();

			foreach (var item in this)
			{
				// Bulk initialisation bypasses the insert hooks, so the back-link to the reference
				// is set here; an existing link is kept.
				if (item._reference == null)
					item._reference = this.Parent;
			}
		}

		protected override void OnAfterRemove(KnowledgeItem item)
		{
			#region Reset QuotationIndex
			UpdateQuotationIndex();
			#endregion

			// Only a bound reference has its quotations in the project-wide list.
			if (this.Parent.IsBound)
			{
				this.Project.AllKnowledgeItems.RemoveItemInternal(item);
			}
			base.OnAfterRemove(item);
		}

		protected override void OnAfterReset()
		{
			#region Reset QuotationIndex
			UpdateQuotationIndex();
			#endregion

			base.OnAfterReset();
		}

		protected override void OnAfterMoveInsert(int index, KnowledgeItem item)
		{
			#region Reset QuotationIndex
			UpdateQuotationIndex();
			#endregion

			base.OnAfterMoveInsert(index, item);
		}

		protected override void OnBeforeInsert(int index, KnowledgeItem item)
		{
			base.OnBeforeInsert(index, item);

			// Addresses of quotations added to a bound reference are attached asynchronously; the
			// call does not wait for completion.
			if (this.Parent.IsBound && !LinkedResource.IsNullOrEmpty(item.Address) &&
				item.Address.LinkedResourceStatus != LinkedResourceStatus.Attached)
			{
				item.Address.AttachAsync(false);
			}
		}

		protected override void OnBeforeSorted()
		{
			#region Reset QuotationIndex
			UpdateQuotationIndex();
			#endregion

			base.OnBeforeSorted();
		}

		/// <summary>
		/// QuotationIndex is tracked separately because position changes alter no ordinary property
		/// of the quotation.
		/// </summary>
		protected override void TrackSpecialProperty(KnowledgeItem item)
		{
			if (this.Parent.IsBound)
			{
				if (this.Project.PersistenceManager != null)
				{
					this.Project.PersistenceManager.TrackModified(item, KnowledgeItemPropertyId.QuotationIndex);
				}
			}
			base.TrackSpecialProperty(item);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Stores each quotation's position, e.g. three quotations get 0, 1 and 2. Skipped during
		/// multi-user sync, when the synced values must stay as received.
		/// </summary>
		private void UpdateQuotationIndex()
		{
			if (this.Project?.PersistenceManager?.IsMultiUserSync == true) return;

			foreach (var item in this)
			{
				// IndexOf walks the list, so this loop costs quadratic time in the number of
				// quotations.
				item._dataContractQuotationIndex = base.IndexOf(item);
			}
		}
		#endregion
	}
}
