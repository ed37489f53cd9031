using System.Collections.Generic;

namespace ZenlaNia.Citavi.Shell
{
	public interface ISupportReferenceSelection
	{
		/// <summary>
		/// Determines if the <see cref="ISupportReferenceSelection"/> has a <see cref="ReferenceFilterSet"/>.
		/// </summary>
		bool HasFilter { get; }

		/// <summary>
		/// True when the whole selection covers every item, not just some of them.
		/// </summary>
		bool IsAllSelected { get; }

		/// <summary>
		/// Returns the visible <see cref="Reference"/> objects in the current <see cref="ISupportReferenceSelection"/>.
		/// </summary>
		IList<Reference> GetFilteredReferences();

		/// <summary>
		/// Returns the selected <see cref="Reference"/> objects in the current <see cref="ISupportReferenceSelection"/>.
		/// </summary>
		IList<Reference> GetSelectedReferences();
	}
}
