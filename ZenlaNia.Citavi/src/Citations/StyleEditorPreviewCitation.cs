/*
 * Style-editor preview citation, built from a reference or a quotation, that adds a page range
 * settable only within the assembly.
 */
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
	internal class StyleEditorPreviewCitation : PreviewCitation, IHasPageRange
	{
        #region Constructors

		internal StyleEditorPreviewCitation(Reference reference, CitationStyle citationStyle, RuleSetType ruleSetType)
			: base(reference, citationStyle, ruleSetType)
		{
		}

		internal StyleEditorPreviewCitation(KnowledgeItem quotation, CitationStyle citationStyle, RuleSetType ruleSetType)
			: base(quotation, citationStyle, ruleSetType)
        {
        }
        #endregion

        internal override CitationTypeInternal CitationTypeInternal
		{
			get { return CitationTypeInternal.StyleEditorPreview; }
		}

        #region IHasPageRange
		public PageRange PageRange { get; internal set; }
		/// <summary>
		/// Always false, so no numbering type is taken from a parent document.
		/// </summary>
		public bool UseNumberingTypeOfParentDocument { get { return false; } }
        #endregion
	}
}
