/*
 * Extends the inplace editor host for knowledge item text with bounds for the core statement, icon
 * box, text and page range editors, plus an auto-height flag and the composition.
 */
using System.Drawing;
using ZenlaNia.Citavi.Composition;

namespace ZenlaNia.Citavi.Shell
{
	public interface IKnowledgeItemTextInplaceEditorParent : IInplaceEditorParent<KnowledgeItem>
	{
		Rectangle CoreStatementEditorBounds { get; }

		Rectangle IconBoxBounds { get; }

		bool IsKnowledgeItemTextEditorAutoHeight { get; }

		Rectangle KnowledgeItemTextEditorBounds { get; }

		KnowledgeItemComposition KnowledgeItemComposition { get; }

		Rectangle PageRangeEditorBounds { get; }
	}
}
