using System;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// A row of a link table that ties one subitem (keyword, category, group…) to its parent.
	/// </summary>
	interface IParentSubitem
	{
		Guid ParentId { get; set; }
		Guid SubitemId { get; set; }
	}
}
