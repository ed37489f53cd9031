/*
 * Entity holding a string of properties for one item id.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public class ExtendedItem : IEntity
    {
        public Guid Item_Id { get; set; }
        public string Properties { get; set; }
    }
}
