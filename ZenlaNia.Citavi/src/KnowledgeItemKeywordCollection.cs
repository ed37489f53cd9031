/*
 * Holds the keywords of one knowledge item, with Project.Keywords as its project-side collection.
 * Change events reach the parent item only when relevant. Insert and remove hooks maintain the
 * keyword's KnowledgeItems back-list and the project's list of items without keywords.
 * Before-hooks record the first change of the Keywords property on DesktopCloud projects.
 */
using System;
using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// A specialized collection of keywords that belong to a quotation.
	/// </summary>
	[Serializable]
	public class KnowledgeItemKeywordCollection : ParentedKeyedCitaviEntityCollection<Keyword, KnowledgeItem>
	{
		#region Methods
		/// <summary>
		/// For Added events the parent is notified only if the first record's trigger is a reset or
		/// the keyword's Name property; other change types always reach it. The base handler runs
		/// in every case.
		/// </summary>
		protected override void OnCollectionChanged(CollectionChangedEventArgs<Keyword> e)
		{
			var callParent = true;

			if (e.ChangeType == CollectionChangeType.Added)
			{
				callParent = e.Records.First().Trigger.IsReset || e.FirstRecordTriggerProperty == KeywordPropertyDescriptor.Name;
			}

			base.OnCollectionChanged(e);

			if (callParent)
				this.Parent.Keywords_CollectionChanged(this, e);
		}
		#endregion

		#region Constructors
		internal KnowledgeItemKeywordCollection(KnowledgeItem parent)
			: base(false, true, parent, KnowledgeItemPropertyDescriptor.Keywords)
		{
		}
		#endregion

		#region Properties
		internal override ProjectKeyedCitaviEntityCollection<Keyword> ProjectCollection => Project.Keywords;
		#endregion

		#region Methods
		/// <summary>
		/// Creates the keyword in the parent item's project and then goes through the regular Add
		/// path, so matching and hooks apply as usual.
		/// </summary>
		public Keyword Add(string name)
		{
			return Add(new Keyword(Parent.Project, name));
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Unlike removal, the back-link is also added during a multi-user sync merge; the Contains
		/// check keeps the parent from appearing twice in the keyword's KnowledgeItems.
		/// </summary>
		protected override void OnAfterInsertAfterChangeNotification(int index, Keyword item)
		{
			if (Parent.IsBound)
			{
				if (this.Project._knowledgeItemsWithNoKeyword != null && this.Project.IsTrackingOfKnowledgeItemsWithNoKeywordSuspended == false)
				{
					this.Project._knowledgeItemsWithNoKeyword.RemoveItemInternal(Parent);
				}

				if (Project.ProjectType != ProjectType.DesktopCloud || !Project.PersistenceManager.IsMultiUserSync || Project.PersistenceManager.IsMultiUserSyncMerge)
				{
					if (!item.KnowledgeItems.Contains(Parent))
					{
						item.KnowledgeItems.AddItem(Parent);
					}
				}
			}
			base.OnAfterInsertAfterChangeNotification(index, item);

		}

		protected override void OnAfterRemove(Keyword item)
		{
			if (Parent.IsBound && this.Project._knowledgeItemsWithNoKeyword != null && this.Project.IsTrackingOfKnowledgeItemsWithNoKeywordSuspended == false)
			{
				if (!Parent.Keywords.Any())
				{
					this.Project._knowledgeItemsWithNoKeyword.AddItem(Parent);
				}
			}

			if (Project.ProjectType != ProjectType.DesktopCloud || !Project.PersistenceManager.IsMultiUserSync)
			{
				item.KnowledgeItems.RemoveItemInternal(Parent);
			}

			base.OnAfterRemove(item);
		}

		/// <summary>
		/// Insertion also tracks during a multi-user sync merge, while removal does not. Either way
		/// only the first change is recorded, using the ids from before the change as the original
		/// value.
		/// </summary>
		protected override void OnBeforeInsert(int index, Keyword item)
		{
			if (Parent.IsBound && Project.ProjectType == ProjectType.DesktopCloud && (!Project.PersistenceManager.IsMultiUserSync || Project.PersistenceManager.IsMultiUserSyncMerge) && !ChangeMapUtility.IsEntityTrackedAsModified(Project.PersistenceManager.LiveMap, Parent, KnowledgeItemPropertyId.Keywords.ToString()))
				Project.PersistenceManager.TrackModified(Parent, KnowledgeItemPropertyId.Keywords, SetOriginalValueOption.SetValue, this.GetJoinedIds());

			base.OnBeforeInsert(index, item);
		}

		protected override void OnBeforeRemove(Keyword item)
		{
			if (Parent.IsBound && Project.ProjectType == ProjectType.DesktopCloud && !Project.PersistenceManager.IsMultiUserSync && !ChangeMapUtility.IsEntityTrackedAsModified(Project.PersistenceManager.LiveMap, Parent, KnowledgeItemPropertyId.Keywords.ToString()))
				Project.PersistenceManager.TrackModified(Parent, KnowledgeItemPropertyId.Keywords, SetOriginalValueOption.SetValue, this.GetJoinedIds());

			base.OnBeforeRemove(item);
		}

		protected override void TrackSpecialProperty(Keyword item)
		{
			if (Parent.IsBound)
			{
				if (Project?.PersistenceManager != null && Project.ProjectType != ProjectType.DesktopCloud)
				{
					Project.PersistenceManager.TrackModified(Parent, KnowledgeItemPropertyId.Keywords);
				}
			}
		}
		#endregion
	}
}
