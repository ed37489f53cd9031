/*
 * A list of online request credentials that keeps at most one entry per Id when items go through
 * its Add method. Lookups by transformer try the provider's id first and then the transformer's
 * own Id. Validate drops keyed credentials that no installed license backs.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Licensing;
using System;
using System.Collections.Generic;
using System.Linq;
namespace ZenlaNia.Citavi.Settings
{
    public class OnlineRequestCredentialCollection : List<OnlineRequestCredential>
    {
        public OnlineRequestCredentialCollection() { }

        /// <summary>
        /// A match on the provider's id wins over a match on the transformer's Id. The indexer
        /// returns null when neither matches.
        /// </summary>
        public OnlineRequestCredential this[Transformer transformer]
        {
            get
            {
                OnlineRequestCredential result = Find(onlineRequestCredention => onlineRequestCredention.Id == InformationProvider.GetProviderId(transformer.Provider));
                if (result != null)
                {
                    return result;
                }
                else
                {
                    return Find(onlineRequestCredention => onlineRequestCredention.Id == transformer.Id);
                }
            }
        }

        /// <summary>
        /// Hides List.Add so that adding replaces any existing entry with the same Id. Calls made
        /// through a List&lt;OnlineRequestCredential&gt; reference bypass this and can create
        /// duplicates.
        /// </summary>
        public new void Add(OnlineRequestCredential orc)
        {
            RemoveAll(onlineRequestCredential => onlineRequestCredential.Id == orc.Id);
            base.Add(orc);
        }

        /// <summary>
        /// Checks the same two ids as the indexer, in the opposite order; for a yes-or-no answer
        /// the order does not matter.
        /// </summary>
        public bool Contains(Transformer transformer)
        {
            return Exists(t => t.Id == transformer.Id) || Contains(transformer.Provider);
        }

        public bool Contains(InformationProviderType informationProviderType)
        {
            return Exists(onlineRequestCredention => onlineRequestCredention.Id == InformationProvider.GetProviderId(informationProviderType));
        }

        public void Remove(Guid id)
        {
            RemoveAll(onlineRequestCredential => onlineRequestCredential.Id == id);
        }

        internal void Validate()
        {
            Telemetry.TrackTrace("Validate OnlineRequestCredentials");
            // Loops over a copy because Remove changes the list while it is being enumerated.
            foreach (var orc in this.ToList())
            {
                // Credentials without an AccountKey are always kept. A keyed one survives only if
                // an account license has the same AccountKey or a database-server license has a
                // RequestKey equal to it.
                if (!string.IsNullOrEmpty(orc.AccountKey) && !CitaviEngine.LicenseManager.Licenses.Any(i => i is AccountLicense && ((AccountLicense)i).AccountKey == orc.AccountKey ||
                i is DbServerLicense && ((DbServerLicense)i).RequestKey == orc.AccountKey))
                {
                    Telemetry.TrackTrace("No license for credential found: " + orc.Id.ToString());
                    Remove(orc);
                }
            }
        }
    }
}
