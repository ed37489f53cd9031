/*
 * Properties of a knowledge item composition row: truncation point and visibility.
 */
namespace ZenlaNia.Citavi.Composition
{
	internal enum KnowledgeItemCompositionRowPropertyId
	{
		TruncateAfter,
		Visible
	}
}
