/*
 * Entity for a generic item: id, type, names and description, audit fields for creation and
 * change, and flags for system, read-only and inherited permissions. ColorArgb and Aggregate are
 * nullable.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models

{
    public class Item : IEntity
    {
        public Guid Id { get; set; }
        public int TypeId { get; set; }
        public string Name { get; set; }
        public string Nickname { get; set; }
        public string Description { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public Guid CreatedBy { get; set; }
        public Guid ModifiedBy { get; set; }
        public bool System { get; set; }
        public bool ReadOnly { get; set; }
        public bool InheritPermissions { get; set; }
        public bool? ColorArgb { get; set; }
        public bool? Aggregate { get; set; }
    }
}
