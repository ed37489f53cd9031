/*
 * Defines two string constants, a ClientId key name and a desktop client identifier.
 */
namespace ZenlaNia.Citavi.BackOffice
{
    public class BackOfficeConstants
    {
        public const string ClientId = nameof(ClientId);
        public const string CitaviDesktopClientId = "CitaviDesktopClient";
    }
}
