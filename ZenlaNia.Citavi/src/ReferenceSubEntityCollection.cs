/*
 * Base for collections of sub-entities owned by a reference. Matching clones any item that belongs
 * to another reference and then looks up its id. If the id is already present, the held item is
 * returned instead of inserting a copy. Bound parents report each insert to the persistence
 * manager before it happens.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// A base class for collections of sub-entities of <see cref="Reference"/>.
	/// </summary>	
	[Serializable]
	public class ReferenceSubEntityCollection<T> : CitaviEntityCollection<T> where T : CitaviEntity, IReferenceSubEntity<T>
	{
		#region Constructors
		internal ReferenceSubEntityCollection(Reference parent, bool allowMove) : base(false, false, true, allowMove, parent.Project)
		{
			Parent = parent;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the parent <see cref="Reference"/> which this collection belongs to.
		/// </summary>
		public Reference Parent { get; private set; }

		public override Project Project
		{
			get { return Parent.Project; }
		}
		#endregion

		#region Overrides
		internal override T InsertWithChecks(int index, T item)
		{
			var itemTuple = this.MatchToParent(item);
			if (itemTuple.ExistsAlready == false)
			{
				InsertItem(index, itemTuple.Match, false);
			}
			return itemTuple.Match;
		}

		internal override IEnumerable<T> InsertWithChecks(int index, IEnumerable<T> collection)
		{
			// ToList forces every match once before inserting, so the inserted clones and the
			// returned instances are the same objects and are not re-created by a second
			// enumeration.
			var itemsWithStatus = collection.Select(item => MatchToParent(item)).ToList();
			InsertItemRange(index, itemsWithStatus.Where(match => match.ExistsAlready == false).Select(match => match.Match), false);
			return itemsWithStatus.Select(match => match.Match);
		}

		/// <summary>
		/// Cloning comes first, so the id lookup uses the clone's id; when that id is already held,
		/// the held item wins and the argument or its clone is dropped.
		/// </summary>
		internal virtual (T Match, bool ExistsAlready) MatchToParent(T item)
		{
			if (((IReferenceSubEntity)item).Reference != Parent)
			{
				item = (T)item.Clone(Parent);
			}

			var oldItem = this.FindId(item.Id);

			if (oldItem != null)
			{
				return (oldItem, true);
			}

			return (item, false);
		}

		protected override void OnBeforeInsert(int index, T item)
		{
			if (Parent.IsBound && Project.PersistenceManager != null)
				Project.PersistenceManager.TrackAdded(item);

			base.OnBeforeInsert(index, item);
		}
		#endregion
	}
}
