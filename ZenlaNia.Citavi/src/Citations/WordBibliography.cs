/*
 * Represents the default bibliography of a Word publication. Deleting, exporting, emitting
 * citations and finding the bibliography field are all handed to document macros through
 * DocumentUtility. InRange keeps the bibliography field after the first lookup, so repeated range
 * checks do not run the lookup macro each time.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Logging;
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using Range = Microsoft.Office.Interop.Word.Range;

namespace ZenlaNia.Citavi.Citations
{
    public class WordBibliography : WordBibliographyBase
    {
        #region Fields

        /// <summary>
        /// Filled by InRange on the first successful lookup and replaced whenever an attempt
        /// through it throws; stays null while the document has no bibliography field.
        /// </summary>
        private Field _cachedField;
        private Citavi.WordAddIn.Interop.WordBibliographyCitation _cachedBibliographyCitation = new Citavi.WordAddIn.Interop.WordBibliographyCitation();
        private Dictionary<CitaviUsedWordStyle, Microsoft.Office.Interop.Word.Style> _styles = new Dictionary<CitaviUsedWordStyle, Microsoft.Office.Interop.Word.Style>();

        #endregion

        #region Constructors

        internal WordBibliography(WordPublication publication) : base(publication) { }

        #endregion

        #region Properties

        public override WordBibliographyType BibliographyType => WordBibliographyType.Default;
        public override IEnumerable<WordPlaceholder> WordPlaceholders => Publication.WordPlaceholders;

        #endregion

        #region Methods

        public void Delete() => DocumentUtility.RunMacro(Document, WordMacro.DeleteBibliography);
        /// <summary>
        /// If the macro finds no bibliography field, null is passed to ExportRange as the range.
        /// </summary>
        public override void Export(string path, WdSaveFormat wdSaveFormat) => ExportRange(DocumentUtility.RunMacro<Field>(Document, WordMacro.GetBibliographyField)?.Result, path, wdSaveFormat);
        internal override void Emit(Citavi.WordAddIn.Interop.WordBibliographyCitation citation) => DocumentUtility.RunMacro(Document, WordMacro.EmitWordBibliography, citation);
        /// <summary>
        /// Returns false when no bibliography field exists or when both attempts throw; only the
        /// second failure is sent to telemetry, and it is not rethrown.
        /// </summary>
        public override bool InRange(Range range)
        {
            try
            {
                if (_cachedField == null)
                {
                    _cachedField = DocumentUtility.RunMacro<Field>(Document, WordMacro.GetBibliographyField);
                    if (_cachedField == null) return false;
                }

                return range.InRange(_cachedField.Result);
            }
            catch
            {
                // Any exception from the first attempt, including one from using the cached field,
                // leads to exactly one fresh field lookup and retry.
                try
                {
                    _cachedField = DocumentUtility.RunMacro<Field>(Document, WordMacro.GetBibliographyField);
                    if (_cachedField == null) return false;
                    return range.InRange(_cachedField.Result);
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
                    return false;
                }
            }
        }

        #endregion
    }
}
