/*
 * Holds the series titles linked to one Person, with duplicates and moves disallowed. Its Project
 * property always reads through to that person's project.
 */
using System;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public sealed class PersonSeriesTitleCollection : CitaviEntityCollection<SeriesTitle>
	{
		#region Constructors

		internal PersonSeriesTitleCollection(Person parent)
			: base(isReadOnly: false, allowDuplicates: false, notifyItemChanges: false, allowMove: false, project: parent.Project)
		{
			Parent = parent;
		}

		#endregion

		#region Properties

		public Person Parent { get; private set; }
		public override Project Project { get { return Parent.Project; } }

		#endregion
	}
}
