/*
 * Immutable pair of a reference property id and an optional display id. IsEmpty and Empty both
 * mean that both ids are None, so a value carrying only a display id is not empty.
 */
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    struct FanOutProperty
    {
        public FanOutProperty(ReferencePropertyId propertyId, ReferencePropertyDisplayId propertyDisplayId = ReferencePropertyDisplayId.None)
        {
            ReferencePropertyId = propertyId;
            ReferencePropertyDisplayId = propertyDisplayId;
        }

        public ReferencePropertyId ReferencePropertyId { get; }
        public ReferencePropertyDisplayId ReferencePropertyDisplayId { get; }
        public bool IsEmpty => ReferencePropertyId == ReferencePropertyId.None && ReferencePropertyDisplayId == ReferencePropertyDisplayId.None;
        public static readonly FanOutProperty Empty = new FanOutProperty(ReferencePropertyId.None, ReferencePropertyDisplayId.None);
    }
}
