using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Settings
{
    /// <summary>
    /// Options saying which settings groups take part in a settings import or export.
    /// </summary>
    public class SettingsImportExportOptions
    {
        /// <summary>
        /// Not serialized with the options.
        /// </summary>
        [IgnoreDataMember]
        public string AccountKey { get; set; }

        /// <summary>
        /// A single shared, mutable instance with every group turned on. Changing its properties
        /// affects every caller that uses All.
        /// </summary>
        public static SettingsImportExportOptions All = new SettingsImportExportOptions
        {
            CitationStyles = true,
            SharedCitationStylesFolder = true,
            ExportTransformerFavorites = true,
            IsbnTransformerFavorites = true,
            ImportTransformerFavorites = true,
            LocationTransformerFavorites = true,
            OnlineTransformerCredentials = true,
            OnlineTransformerFavorites = true,
            OpenUrl = true,
            RSSFeeds = true,
            Bookstores = true,
            Username = true,
            ProxyConfiguration = true
        };

        public bool CitationStyles { get; set; }
        
        public bool IsbnTransformerFavorites { get; set; }

        public bool LocationTransformerFavorites { get; set; }

        public bool OpenUrl { get; set; }

        public bool OnlineTransformerFavorites { get; set; }

        public bool OnlineTransformerCredentials { get; set; }

        public bool RSSFeeds { get; set; }

        public bool ImportTransformerFavorites { get; set; }

        public bool ExportTransformerFavorites { get; set; }

        public bool SharedCitationStylesFolder { get; set; }

        [IgnoreDataMember]
        public string SharedCitationStylesFolderPath { get; set; }

        public bool Bookstores { get; set; }

        /// <summary>
        /// The bookstore order e-mail address; the engine keeps no such setting, so nothing is written or read for it.
        /// </summary>
        public bool OrderByEMail { get; set; }

        /// <summary>
        /// Exports the online credentials bound to the organization's license (they are always written that way).
        /// </summary>
        public bool RetrievalDefinitionCredentialsRestrictToOrganistation { get; set; }

        public bool Username { get; set; }

        public bool ProxyConfiguration { get; set; }

        /// <summary>
        /// The default citation style: written on export, filled from the file on import.
        /// </summary>
        [IgnoreDataMember]
        public System.Guid CitationStyleDefault { get; set; }

        /// <summary>
        /// Exported online credentials are not imported after this date.
        /// </summary>
        [IgnoreDataMember]
        public System.DateTime OnlineTransformerExpiryDate { get; set; }
    }
}
