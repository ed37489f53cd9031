using System;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// A row of a link table that also keeps the subitem's position in the parent's list.
	/// </summary>
	interface IParentSubitemWithIndex
	{
		Guid ParentId { get; set; }
		Guid SubitemId { get; set; }
		int Index { get; set; }
	}
}
