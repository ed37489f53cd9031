/*
 * Formats a quoted page range, taking it from the placeholder citation for footnote and in-text
 * citations, from the attached quotation for previews, and from a sample range for the style
 * editor. The general GetTextUnits dispatches on the citation type to one of three typed
 * overloads. Each overload checks SuppressOutput, treats a blank start page as a missing field,
 * otherwise passes the citation or quotation to PageRangeFormatter, and stores the result in
 * CachedTextUnits.
 */
using System.Linq;
using System.Xml;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
    [System.Serializable]
    public class QuotationPageRangeFieldElement : PageRangeFieldElement
    {
        #region Single Instance

        public QuotationPageRangeFieldElement(ComponentPart componentPart, ReferencePropertyId propertyId) : base(componentPart, propertyId) { }
        internal QuotationPageRangeFieldElement(ComponentPart componentPart, XmlReader r, System.Version savedSchemaVersion) : base(componentPart, r, savedSchemaVersion) { }
        internal QuotationPageRangeFieldElement(ComponentPart componentPart, QuotationPageRangeFieldElement model) : base(componentPart, model) { }

        #endregion
        #region Public Methods

        public override FieldElement Clone(ComponentPart parent)
        {
            // A null parent is rejected before the copy is made.
            if (parent == null) throw new System.ArgumentNullException();
            return new QuotationPageRangeFieldElement(parent, this);
        }

        public override TextUnitCollection GetTextUnits(Citation citation, Template template)
        {
            if (this.SuppressOutput)
            {
                CachedTextUnits = null;
                return null;
            }

            // Footnote and in-text citations are cast to placeholder citations and both preview
            // types to preview citations; any other type gives null.
            switch (citation.CitationTypeInternal)
            {
                case CitationTypeInternal.Footnote:
                case CitationTypeInternal.InText:
                    return GetTextUnits((PlaceholderCitation)citation, template);
                case CitationTypeInternal.Preview:
                case CitationTypeInternal.LargeTitlePreview:
                    return GetTextUnits((PreviewCitation)citation, template);
                case CitationTypeInternal.StyleEditorPreview:
                {
                    // The style editor shows a sample: the first filtered quotation's range is
                    // used if its start page is not blank, otherwise a random range replaces the
                    // 11-13 starting value.
                    var pageRange = PageRange.Empty.Update("11-13");
                    var hasQuotationPageRange = false;

                    var reference = citation.Reference;
                    if (reference != null)
                    {
                        if (reference.QuotationsFiltered.Any())
                        {
                            // Only the first filtered quotation is checked; a later one with a
                            // page is not considered.
                            var pr   = reference.QuotationsFiltered.First().PageRange;
                            var page = pr.StartPage;

                            if (!string.IsNullOrWhiteSpace(page.ToString()))
                            {
                                pageRange = reference.QuotationsFiltered[0].PageRange;
                                hasQuotationPageRange = true;
                            }
                        }
                    }

                    if (!hasQuotationPageRange)
                    {
                        // Random.Next excludes its upper bound, so start is 1 to 496 and stop lies
                        // 0 to 3 pages after it; e.g. start 120 and end 2 give 120-122.
                        var start = CitationManager.Random.Next(1, 497);
                        var end   = CitationManager.Random.Next(0, 4);
                        var stop  = start + end;

                        pageRange = pageRange.Update(start.ToString() + "-" + stop.ToString());
                    }

                    var styleEditorPreviewCitation = citation as StyleEditorPreviewCitation;
                    // The chosen range is written onto the preview citation itself, and the typed
                    // overload then reads it from there.
                    styleEditorPreviewCitation.PageRange = pageRange;

                    return GetTextUnits(styleEditorPreviewCitation, template);
                }
                default:
                    return null;
            }
        }

        public TextUnitCollection GetTextUnits(PlaceholderCitation citation, Template template)
        {
            if (this.SuppressOutput)
            {
                CachedTextUnits = null;
                return null;
            }

            // A blank start page means there is no page range; it goes to
            // HandleMissingRequiredField only when Required, otherwise the cache is cleared.
            if (string.IsNullOrEmpty(citation.PageRange.StartPage.ToString()))
            {
                if (this.Required) HandleMissingRequiredField(citation);
                else CachedTextUnits = null;
            }
            else CachedTextUnits = PageRangeFormatter.Format(citation, this);

            return CachedTextUnits;
        }
        /// <summary>
        /// Same checks as the placeholder overload, reading the page range the dispatcher has just
        /// set on the citation.
        /// </summary>
        internal TextUnitCollection GetTextUnits(StyleEditorPreviewCitation citation, Template template)
        {
            if (this.SuppressOutput)
            {
                CachedTextUnits = null;
                return null;
            }

            if (string.IsNullOrEmpty(citation.PageRange.StartPage.ToString()))
            {
                if (this.Required) HandleMissingRequiredField(citation);
                else CachedTextUnits = null;
            }
            else CachedTextUnits = PageRangeFormatter.Format(citation, this);

            return CachedTextUnits;
        }

        internal TextUnitCollection GetTextUnits(PreviewCitation citation, Template template)
        {
            if (this.SuppressOutput)
            {
                CachedTextUnits = null;
                return null;
            }

            // A missing citation or quotation gives null without the Required handling; when a
            // start page exists, the quotation, not the citation, is formatted.
            if (citation == null || citation.Quotation == null)
            {
                CachedTextUnits = null;
            }
            else if (string.IsNullOrEmpty(citation.Quotation.PageRange.StartPage.ToString()))
            {
                if (this.Required) HandleMissingRequiredField(citation);
                else CachedTextUnits = null;
            }
            else CachedTextUnits = PageRangeFormatter.Format(citation.Quotation, this);

            return CachedTextUnits;
        }

        #endregion
    }
}
