/*
 * Entity joining two items, Item1_Id and Item2_Id, with a position and a reference type for each
 * end plus audit fields. On the first end StartX1 and LengthX1 are required and the rest are
 * nullable; on the second end every coordinate is nullable.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public class Link : IEntity
    {
        public Guid Id { get; set; }
        public Guid Item2_Id { get; set; }
        public Guid Item1_Id { get; set; }
        public int? StartZ1 { get; set; }
        public int StartX1 { get; set; }
        public int LengthX1 { get; set; }
        public int? EndX1 { get; set; }
        public int? StartY1 { get; set; }
        public int? LengthY1 { get; set; }
        public int? EndY1 { get; set; }
        public int? StartZ2{ get; set; }
        public int? StartY2 { get; set; }
        public int? StartX2 { get; set; }
        public int? LengthX2 { get; set; }
        public int? LengthY2 { get; set; }
        public int? EndX2 { get; set; }
        public int? EndY2 { get; set; }
        /// <summary>
        /// Each end keeps its own reference type id.
        /// </summary>
        public int ReferenceTypeId1 { get; set; }
        public int ReferenceTypeId2 { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public Guid CreatedBy { get; set; }
        public Guid ModifiedBy { get; set; }
    }
}
