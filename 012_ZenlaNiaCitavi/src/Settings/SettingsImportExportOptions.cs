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
            RSSFeeds = true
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
    }
}
