/*
 * Collects one quotation's plain text, rich text, core statement, page range and categories field
 * by field. SetValue stores each incoming string according to its ImportFieldType, GetValue turns
 * it back into a string, and IsValid decides whether the quotation carries any text.
 */
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.ApplicationInsights;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.Proxy
{
    internal class QuotationProxy
    {
        public string Caption = string.Empty;

        /// <summary>
        /// Grows by one entry for each QuotationCategory value passed to SetValue; duplicates are
        /// kept.
        /// </summary>
        public List<string> Categories = new List<string>();

        public PageRange PageRange;

        public string Text = string.Empty;

        public string TextRtf = string.Empty;

        /// <summary>
        /// A caption, page range or categories alone do not count; plain or RTF text must be
        /// non-empty.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return !string.IsNullOrEmpty(Text) || !string.IsNullOrEmpty(TextRtf);
            }
        }

        public string GetValue(ImportFieldType fieldType)
        {
            switch (fieldType)
            {
                case ImportFieldType.QuotationCategory:
                    var tmpStringBuilder = new StringBuilder();

                    // Every category is followed by a semicolon, the last one included: ["A", "B"]
                    // gives "A;B;", and an empty list gives an empty string.
                    foreach (var category in Categories)
                        tmpStringBuilder.Append(category + ";");

                    return tmpStringBuilder.ToString();

                case ImportFieldType.QuotationCoreStatement:
                    return Caption;

                case ImportFieldType.QuotationPageRange:
                    return PageRange.ToString();

                case ImportFieldType.QuotationText:
                    return Text;

                case ImportFieldType.QuotationTextRtf:
                    return TextRtf;

                default:
                    Telemetry.TrackTrace("ImportFieldType not supported", SeverityLevel.Error, ("FieldType", fieldType));
                    return string.Empty;
            }
        }

        public void SetValue(ImportFieldType fieldType, string value)
        {
            // Field types not listed here leave the quotation unchanged and are not logged.
            switch (fieldType)
            {
                case ImportFieldType.QuotationCategory:
                    Categories.Add(value);
                    break;

                case ImportFieldType.QuotationCoreStatement:
                    Caption = value;
                    break;

                case ImportFieldType.QuotationPageRange:
                    // The page range is replaced by whatever PageRange.Update returns for the new
                    // string.
                    PageRange = PageRange.Update(value);
                    break;

                case ImportFieldType.QuotationText:
                    Text = value;
                    break;

                case ImportFieldType.QuotationTextRtf:
                    TextRtf = value;
                    break;
            }
        }
    }
}
