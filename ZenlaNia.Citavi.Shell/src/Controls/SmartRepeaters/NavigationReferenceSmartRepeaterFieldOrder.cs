/*
 * Display orders of three fields, reference, citation and BibTeX; the six members cover every
 * permutation.
 */
namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    public enum NavigationReferenceSmartRepeaterFieldOrder
    {
        ReferenceBibTeXCitation,
        ReferenceCitationBibTeX,
        BibTeXReferenceCitation,
        BibTeXCitationReference,
        CitationBibTeXReference,
        CitationReferenceBibTeX,
    }
}
