using System;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public class KeyedEntityReferenceCollection<T> : CitaviEntityCollection<Reference> where T : CitaviKeyedEntity, ICitaviKeyedEntity<T>
	{
		#region Constructors

		internal KeyedEntityReferenceCollection(T parent)
			: base(parentCanDeleteItems: true,
				   uniqueEntities: false,
				   isIndependent: true,
				   isInSync: false,
				   parentProject: parent.Project)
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
