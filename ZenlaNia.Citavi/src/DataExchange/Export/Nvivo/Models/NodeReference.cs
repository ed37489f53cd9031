/*
 * Entity linking a knowledge item, a node item and a source item, with an optional compound source
 * region, a reference type, position fields and audit fields.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public class NodeReference : IEntity
    {
        public Guid Id { get; set; }

        public Guid Knowledge_Item_Id { get; set; }
        public Guid Node_Item_Id { get; set; }

        public Guid Source_Item_Id { get; set; }

        //nullable
        public Guid? CompoundSourceRegion_Id { get; set; }

        public int ReferenceTypeId { get; set; }

        public int? StartZ { get; set; }

        public int StartX { get; set; }

        public int LengthX { get; set; }

        public int? EndX { get; set; }

        /// <summary>
        /// Of the position fields only StartX and LengthX are required; OfX and the rest may be
        /// null.
        /// </summary>
        public int? OfX { get; set; }

        public int? StartY { get; set; }

        public int? LengthY { get; set; }

        public int? EndY { get; set; }
        //nullable
        public int? ClusterId { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime ModifiedDate { get; set; }

        public Guid CreatedBy { get; set; }

        public Guid ModifiedBy { get; set; }
    }
}
