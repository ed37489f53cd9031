/*
 * Pairs access to a user's settings table with the user's image bytes.
 */
using ZenlaNia.Azure.Storage;

namespace ZenlaNia.Azure
{
    public class DesktopCloudUserLookups
    {
        public AzureTableAccess UserSettingsAccess { get; set; }
        public byte[] UserImage { get; set; }
    }
}
