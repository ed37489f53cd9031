/*
 * Folder record with names, a description, a parent id and a type id; it does not implement
 * IEntity.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public class Folder
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Nickname { get; set; }

        public string Description { get; set; }

        public Guid ParentId { get; set; }

        public int TypeId { get; set; }
    }
}
