/*
 * Holds one reference's repaired values next to the raw text they came from: parsed CreatedOn,
 * ModifiedOn and ReferenceType beside their original strings, plus Id and ShortTitle.
 */
using ZenlaNia.Citavi.Metadata;
using System;

namespace ZenlaNia.Citavi.Persistence
{
    internal class RepairedReference
    {
        public string Id { set; get; }
        public string ShortTitle { set; get; }
        public DateTime CreatedOn { set; get; }
        public DateTime ModifiedOn { set; get; }
        public string OriginalCreatedOn { set; get; }
        public string OriginalModifiedOn { set; get; }
        public ReferenceType ReferenceType { set; get; }
        public string OriginalReferenceType { set; get; }
    }
}
