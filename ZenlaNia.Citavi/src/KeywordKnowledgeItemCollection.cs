/*
 * Holds the knowledge items assigned to one keyword and keeps that keyword's persistence in step.
 * Every change except initialization is forwarded to the keyword's
 * KnowledgeItems_CollectionChanged. For a bound keyword outside DesktopCloud projects, sorting and
 * special-property tracking mark the keyword's KnowledgeItems property modified. In DesktopCloud
 * projects a moved item instead records its old index on a KnowledgeItemKeyword join record.
 */
using ZenlaNia.Citavi.Metadata;
using System;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public class KeywordKnowledgeItemCollection : CitaviEntityCollection<KnowledgeItem>
	{

		#region Overrides

		protected override void OnCollectionChanged(ZenlaNia.Collections.CollectionChangedEventArgs<KnowledgeItem> e)
		{
			base.OnCollectionChanged(e);

			// Initialize changes are raised only after the base handler, and never reach the
			// keyword.
			if (e.ChangeType != ZenlaNia.Collections.CollectionChangeType.Initialize)
				Parent.KnowledgeItems_CollectionChanged(this, e);
		}

		#endregion

		#region Constructors

		/// <summary>
		/// The same knowledge item cannot appear twice, moves are allowed, and item property
		/// changes are not forwarded.
		/// </summary>
		internal KeywordKnowledgeItemCollection(Keyword parent) : base(isReadOnly: false, allowDuplicates: false, notifyItemChanges: false, allowMove: true, project: parent.Project)
		{
			Parent = parent;
		}

		#endregion

		#region Properties

		public Keyword Parent { get; private set; }

		public override Project Project
		{
			get { return Parent.Project; }
		}

		#endregion

		#region Methods

		#region Overrides

		protected override void OnAfterSorted()
		{
			if (Parent.IsBound)
				if (Project?.PersistenceManager != null && Project.ProjectType != ProjectType.DesktopCloud)
					Project.PersistenceManager.TrackModified(Parent, KeywordPropertyId.KnowledgeItems);

			base.OnAfterSorted();
		}

		protected override void OnBeforeMoveRemove(KnowledgeItem item)
		{
			// Applies only when the parent is bound, in a DesktopCloud project outside multi-user
			// sync, and when the item is not newly Added (a null state counts as Unchanged).
			if (Parent.IsBound && Project.ProjectType == ProjectType.DesktopCloud && !Project.PersistenceManager.IsMultiUserSync && (Project.PersistenceManager.GetEntityState(item) ?? Breeze.ContextProvider.EntityState.Unchanged) != Breeze.ContextProvider.EntityState.Added)
			{
				var joinTable = new Persistence.KnowledgeItemKeyword
				{
					KeywordId = Parent.Id,
					KnowledgeItemId = item.Id
				};

				// IndexOf is read before base.OnBeforeMoveRemove runs, so the recorded index is
				// the item's position before the move.
				Project.PersistenceManager.TrackModified(joinTable, KnowledgeItemKeywordTableFieldId.KnowledgeItemIndex, Persistence.SetOriginalValueOption.SetValueIfNotExistsOrNull, IndexOf(item));
			}

			base.OnBeforeMoveRemove(item);
		}

		protected override void TrackSpecialProperty(KnowledgeItem item)
		{
			// NOTE: Parent is maybe not bound as it's a prepared collection. Once the entity is bound, it will be added to the project collection.

			if (Parent.IsBound)
				if (Project?.PersistenceManager != null && Project.ProjectType != ProjectType.DesktopCloud)
					Project.PersistenceManager.TrackModified(Parent, KeywordPropertyId.KnowledgeItems);

			base.TrackSpecialProperty(item);
		}

		#endregion

		#endregion
	}
}
