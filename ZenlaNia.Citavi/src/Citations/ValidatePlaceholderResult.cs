using System;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Flags: a result of 0x3 means both checked and a conflict.
	/// </summary>
	[Flags]
	public enum ValidatePlaceholderResult
	{
		None									= 0x0,
		/// <summary>
		/// If this bit is unset, the KnowledgeItem was null.
		/// </summary>
		KnowledgeItemsChecked					= 0x1, //if unset -> KnowledgeItem was null
		Conflict								= 0x2
	}
}
