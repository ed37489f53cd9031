/*
 * Holds the child references of one Reference, with duplicates and moves disallowed. Project is
 * read through the parent. Changes other than item property edits are passed on to the parent's
 * ChildReferences_CollectionChanged after the base handling.
 */
using System;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public class ReferenceChildReferenceCollection : CitaviEntityCollection<Reference>
	{
		#region Methods

		protected override void OnCollectionChanged(ZenlaNia.Collections.CollectionChangedEventArgs<Reference> e)
		{
			var isSynced = true;

			// The flag is set from the change type before the base call. The forwarding decision
			// therefore rests on the type as it was received.
			if (e.ChangeType == ZenlaNia.Collections.CollectionChangeType.SetProperty)
			{
				isSynced = false;
			}

			base.OnCollectionChanged(e);

			if (isSynced)
			{
				Parent.ChildReferences_CollectionChanged(this, e);
			}
		}

		#endregion

		#region Constructors

		internal ReferenceChildReferenceCollection(Reference parent)
			: base(isReadOnly: false, allowDuplicates: false, notifyItemChanges: false, allowMove: false, project: parent.Project)
		{
			Parent = parent;
		}

		#endregion

		#region Properties

		public Reference Parent { get; private set; }
		public override Project Project { get { return Parent.Project; } }

		#endregion
	}
}
