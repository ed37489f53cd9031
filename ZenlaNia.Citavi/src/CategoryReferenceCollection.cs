/*
 * Holds the references assigned to one Category, with duplicates and moves disallowed. Its Project
 * is read from that category. After the base handling runs, every change except an item property
 * change is passed on to the category's References_CollectionChanged.
 */
using System;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public sealed class CategoryReferenceCollection : CitaviEntityCollection<Reference>
	{
		#region Methods

		protected override void OnCollectionChanged(ZenlaNia.Collections.CollectionChangedEventArgs<Reference> e)
		{
			base.OnCollectionChanged(e);

			// Item property edits stop here, so the category hears only about the other change
			// types.
			if (e.ChangeType != ZenlaNia.Collections.CollectionChangeType.SetProperty)
			{
				Parent.References_CollectionChanged(this, e);
			}
		}

		#endregion

		#region Constructors

		internal CategoryReferenceCollection(Category parent)
			: base(isReadOnly: false, allowDuplicates: false, notifyItemChanges: false, allowMove: false, project: parent.Project)
		{
			Parent = parent;
		}

		#endregion

		#region Properties

		public Category Parent { get; private set; }
		public override Project Project { get { return Parent.Project; } }

		#endregion
	}
}
