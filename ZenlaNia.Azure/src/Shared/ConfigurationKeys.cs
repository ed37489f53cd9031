/*
 * Holds the names used to look up application settings, so callers share one spelling of each key
 * instead of repeating string literals. Only constants are declared, and nothing here reads or
 * checks the values the names point to. Keys sharing the "AzureB2C:" prefix form one group, while
 * the rest are single names at the top level.
 */
namespace ZenlaNia.Azure.Shared
{
    public class ConfigurationKeys
    {
        /// <summary>
        /// The fourteen constants from here down share the "AzureB2C:" prefix, which keeps the
        /// identity, client and related endpoint settings together under one group name.
        /// </summary>
        public const string AzureB2CAuthority = "AzureB2C:Authority";
        public const string AzureB2CCitaviClientId = "AzureB2C:CitaviClientId";
        public const string AzureB2CCitaviClientSecret = "AzureB2C:CitaviClientSecret";
        public const string AzureB2CGraphApiClientId = "AzureB2C:GraphApiClientId";
        public const string AzureB2CGraphApiClientSecret = "AzureB2C:GraphApiClientSecret";
        public const string AzureB2CTenantId = "AzureB2C:TenantId";
        public const string AzureB2CShibbolethClientId = "AzureB2C:ShibbolethClientId";
        public const string AzureB2CShibbolethClientSecret = "AzureB2C:ShibbolethClientSecret";
        public const string AzureB2CShibbolethIssuer = "AzureB2C:ShibbolethIssuer";
        public const string AzureB2CAccessUserApiClientId = "AzureB2C:AccessUserApiClientId";
        public const string AzureB2CCoreApi = "AzureB2C:CoreApi";
        public const string AzureB2CCoreTeamEmail = "AzureB2C:CoreTeamEmail";
        public const string AzureB2CAccountUrl = "AzureB2C:AccountUrl";
        public const string AzureB2CSubscriptionKey = "AzureB2C:SubscriptionKey";
        /// <summary>
        /// Unlike the group above, these names carry no prefix, so they are looked up as top-level
        /// settings.
        /// </summary>
        public const string EnableShibbolethLoginCache = "EnableShibbolethLoginCache";
        public const string GrpcServerAddress = "GrpcServerAddress";

        //Application Insights
        public const string AppInsightsInstrumentKey = "APPINSIGHTS_INSTRUMENTATIONKEY";

        //Shibboleth
        public const string ShibbolethKnownCertificateThumbprint = "ShibbolethKnownCertificateThumbprint";

        //Cydavio API
        public const string CydavioApiBaseUrl = "CydavioApi:BaseUrl";
    }
}
