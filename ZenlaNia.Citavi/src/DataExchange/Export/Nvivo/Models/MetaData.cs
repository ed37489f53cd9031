/*
 * One attribute value for one source, keyed by source and attribute ids.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public class MetaData
    {
        public Guid SourceId { get; set; }

        public Guid AttributeId { get; set; }


        public string AttributeValue { get; set; }
    }
}
