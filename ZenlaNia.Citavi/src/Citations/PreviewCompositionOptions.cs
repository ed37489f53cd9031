/*
 * Holds the settings for composing a citation preview. Three factory methods each start from the
 * property defaults (bibliography rule set, RTF output, 13-point large titles) and change only the
 * preview type or RTL reversal.
 */
namespace ZenlaNia.Citavi.Citations
{
    public class PreviewCompositionOptions
    {
        public CitationStyle CitationStyle
        {
            get; set;
        }
        public bool MakeLinkBlue
        {
            get; set;
        }
        public string PageRangeAppendix
        {
            get; set;
        }
        public RuleSetType RuleSetType
        {
            get; set;
        } = RuleSetType.Bibliography;

        public PreviewCompositionType PreviewCompositionType
        {
            get; set;
        }

        public bool ReverseRtlTextUnits
        {
            get; set;
        }

        /// <summary>
        /// Leaves ReverseRtlTextUnits false, unlike the other two factories.
        /// </summary>
        public static PreviewCompositionOptions CreateFullPreviewOptions()
        {
            return new PreviewCompositionOptions() { PreviewCompositionType = PreviewCompositionType.Full };
        }

        public static PreviewCompositionOptions CreateSimplePreviewOptions()
        {
            // Leaves PreviewCompositionType at its enum default, since no value is assigned to it
            // here.
            return new PreviewCompositionOptions() { ReverseRtlTextUnits = true };
        }

        public static PreviewCompositionOptions CreateLargeTitlePreviewOptions()
        {
            return new PreviewCompositionOptions() { PreviewCompositionType = PreviewCompositionType.LargeTitle, ReverseRtlTextUnits = true };
        }

        public int LargeTitleFontSizeInPoints
        {
            get; set;
        } = 13;

        public TextFormat TextFormat
        {
            get; set;
        } = TextFormat.Rtf;
    }
}
