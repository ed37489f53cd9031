/*
 * Flat entity for an annotation on an item, tied to a knowledge item and optionally to a compound
 * source region.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public class Annotation : IEntity
    {
        public Guid Id { get; set; }

        public Guid Knowledge_Item_Id { get; set; }

        public Guid Item_Id { get; set; }

        //nullable
        public Guid? CompoundSourceRegion_Id { get; set; }

        public string Text { get; set; }

        public int ReferenceTypeId { get; set; }

        /// <summary>
        /// Of the position fields only StartX and LengthX are required ints; StartZ, EndX and the Y
        /// fields may be null.
        /// </summary>
        public int? StartZ { get; set; }

        public int StartX { get; set; }

        public int LengthX { get; set; }
        //nullable
        public int? EndX { get; set; }

        public int? StartY { get; set; }

        public int? LengthY { get; set; }
        //nullable
        public int? EndY { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime ModifiedDate { get; set; }

        public Guid CreatedBy { get; set; }

        public Guid ModifiedBy { get; set; }
    }
}
