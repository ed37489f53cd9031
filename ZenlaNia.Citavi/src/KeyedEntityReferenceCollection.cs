/*
 * Holds the references linked to one keyed entity of type T, with duplicates and moves disallowed.
 * Project is always read through the parent, so it follows the parent's project.
 */
using System;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public class KeyedEntityReferenceCollection<T> : CitaviEntityCollection<Reference> where T : CitaviKeyedEntity, ICitaviKeyedEntity<T>
	{
		#region Constructors

		internal KeyedEntityReferenceCollection(T parent)
			: base(isReadOnly: false, allowDuplicates: false, notifyItemChanges: false, allowMove: false, project: parent.Project)
		{
			Parent = parent;
		}

		#endregion

		#region Properties

		public T Parent { get; private set; }
		public override Project Project { get { return Parent.Project; } }

		#endregion
	}
}
