/*
 * Three obsolete members fail to compile if used, yet they still count in the numbering, so Always
 * is 6.
 */
using System;

namespace ZenlaNia.Citavi.Citations
{
	public enum TextBeforeAfterApplyCondition
	{
		Auto,
		AttributeHasData,
		AllAttributesHaveData,
		[Obsolete("Not used anymore", true)]
		ExactlyOneAttributeHasData,
		[Obsolete("Not used anymore", true)]
		AtLeastOneAttributeHasData,
		[Obsolete("Not used anymore", true)]
		NoAttributeHasData,
		Always,
		Never
	}
}
