/*
 * Holds the locations belonging to one Library, with duplicates and moves disallowed. Its Project
 * property always reads through to that library's project.
 */
using System;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public sealed class LibraryLocationCollection : CitaviEntityCollection<Location>
	{
		#region Constructors

		internal LibraryLocationCollection(Library parent)
			: base(isReadOnly: false, allowDuplicates: false, notifyItemChanges: false, allowMove: false, project: parent.Project)
		{
			Parent = parent;
		}

		#endregion

		#region Properties

		public Library Parent { get; private set; }
		public override Project Project { get { return Parent.Project; } }

		#endregion
	}
}
