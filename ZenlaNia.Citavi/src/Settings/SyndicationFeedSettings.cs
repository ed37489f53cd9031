using System.Collections.Generic;
using System.Runtime.Serialization;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Settings
{
    /// <summary>
    /// The RSS feeds shown on the start form and the entries already read.
    /// </summary>
    public class SyndicationFeedSettings : CitaviSettingsBase
    {
        #region Constructors

        internal SyndicationFeedSettings(CitaviSettingsProvider provider) : base(provider)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The feed addresses, in the order the user added them.
        /// </summary>
        [DataMember]
        public NotificationCollection<string> Feeds
        {
            get => GetValueOrCreateInstance<NotificationCollection<string>>();
            set => SetValue(value);
        }

        /// <summary>
        /// The ids of the feed entries the user has read.
        /// </summary>
        [DataMember]
        public List<string> ReadEntries
        {
            get => GetValueOrCreateInstance<List<string>>();
            set => SetValue(value);
        }

        #endregion
    }
}
