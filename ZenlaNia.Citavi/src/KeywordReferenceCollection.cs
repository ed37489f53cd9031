/*
 * Holds the references assigned to one Keyword, with duplicates and moves disallowed. Project is
 * read through that keyword. After the base handling runs, every change except an item property
 * change is passed on to the keyword's References_CollectionChanged.
 */
using System;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public class KeywordReferenceCollection : CitaviEntityCollection<Reference>
	{
		#region Methods

		protected override void OnCollectionChanged(ZenlaNia.Collections.CollectionChangedEventArgs<Reference> e)
		{
			base.OnCollectionChanged(e);
			
			// Item property edits are filtered out, so the keyword only hears about the other
			// change types.
			if (e.ChangeType != ZenlaNia.Collections.CollectionChangeType.SetProperty)
			{
				Parent.References_CollectionChanged(this, e);
			}
		}

		#endregion

		#region Constructors

		internal KeywordReferenceCollection(Keyword parent)
			: base(isReadOnly: false, allowDuplicates: false, notifyItemChanges: false, allowMove: false, project: parent.Project)
		{
			Parent = parent;
		}

		#endregion

		#region Properties

		public Keyword Parent { get; private set; }
		public override Project Project { get { return Parent.Project; } }

		#endregion
	}
}
