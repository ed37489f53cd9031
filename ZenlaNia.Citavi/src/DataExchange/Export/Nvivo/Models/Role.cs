/*
 * Entity relating two items by a type id, with an optional int tag.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public class Role : IEntity
    {
        public Guid Item1_Id { get; set; }
        public int TypeId { get; set; }

        public Guid Item2_Id { get; set; }

        public int? Tag { get; set; }
    }
}
