using System.Collections.Generic;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi
{
	partial class KnowledgeItem
	{
		#region Properties

		#region ILinkableReferences

		/// <summary>
		/// Gets the list of <see cref="IReference"/> objects which this <see cref="KnowledgeItem"/> references.
		/// </summary>
		/// <remarks>
		/// This property is IReadOnlyList, because there are special requirements which must kept in case of adding or
		/// removing references from the list of referenced references. In order to ensure that the data model is
		/// consistent, it is necessary to use normal API method to change this list.
		/// </remarks>
		public IReadOnlyList<ILinkableReference> LinkedReferences => _LinkedReferenceList;

		#endregion

		#region ISearchableCitations

		/// <summary>
		/// Read-only view; callers cannot add or remove through it and must use the item's own API
		/// so the linked data stays consistent.
		/// </summary>
		public IReadOnlyList<ISearchableCitation> SearchableCitations => _SearchableCitationList;

		/// <summary>
		/// The null-conditional makes this a no-op when the list was never created.
		/// </summary>
		public void ClearSearchableCitations() => _SearchableCitationList?.Clear();

		#endregion

		#endregion
	}
}
