/*
 * Supplies a reusable filter that accepts only electronic-address locations of remote-attachment
 * type with a non-empty URI string.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Utils
{
    public static class Predicates
    {
        public static Func<Location, bool> CheckForAttachmentRemote()
        {
            // The conditions are checked left to right and stop at the first false one, so Address
            // is read only for electronic-address locations.
            return l => l.LocationType == LocationType.ElectronicAddress
                && l.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote
                && !string.IsNullOrEmpty(l.Address.UriString);
        }
    }
}
