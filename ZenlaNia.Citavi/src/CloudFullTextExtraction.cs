/*
 * Holds the result, text and info of one full-text extraction for JSON. The result is written as
 * its enum name, and Location is left out of the JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi
{
    public class CloudFullTextExtraction
    {
        #region Properties

        [JsonConverter(typeof(StringEnumConverter))]
        public FullTextExtractionResult ExtractionResult { get; set; }

        public string Text { get; set; }

		public string Info { get; set; }

        [JsonIgnore]
        public Location Location { get; internal set; }

        #endregion

    }

}
