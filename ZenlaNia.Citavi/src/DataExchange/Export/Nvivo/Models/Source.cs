/*
 * Entity for a source item: a type, object and plain text as strings, a length along X (required)
 * and along Y and Z (optional), plus metadata, thumbnail, waveform and property strings.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public class Source : IEntity
    {
        public Guid Item_Id { get; set; }

        public int TypeId{ get; set; }

        public string Object{ get; set; }

        public string PlainText{ get; set; }

        public int LengthX{ get; set; }

        public int? LengthY { get; set; }

        public int? LengthZ { get; set; }

        public string MetaData { get; set; }

        public string Thumbnail { get; set; }

        public string Waveform { get; set; }

        public string Properties { get; set; }

        public string ImportProperties { get; set; }
    }
}
