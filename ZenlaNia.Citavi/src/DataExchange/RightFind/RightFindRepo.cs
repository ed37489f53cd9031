/*
 * Exposes RightFindClient as a full-text repository. The constructor parses the string settings
 * into a configured client, BeforeLookupStarts logs in and clears the error flag, and GetAsync
 * turns each reference into a direct PDF link result or null. After a failure the flag stays set,
 * so later GetAsync calls return null at once until BeforeLookupStarts runs again.
 */
namespace ZenlaNia.Citavi.DataExchange.RightFind
{
    using ZenlaNia.Citavi.BackOffice;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public class RightFindRepo : IFullTextRepository
    {
        #region Properties

        /// <summary>
        /// Stays null when the parameterless constructor is used.
        /// </summary>
        private RightFindClient Client;

        public const string OpenUrl = "https://www.rightfind.com/vlib/order/OpenURLReceive.aspx";
        public const string EZProxyUrl = "https://www.rightfind.com/";
        public static readonly Guid OpenUrlId = new Guid("9189a958-6dcd-4a72-a370-8a84df4d373b");

        /// <summary>
        /// Gets the name of the full text repository.
        /// </summary>
        public string Name
        {
            get { return "RightFind AddOn"; }
        }

        /// <summary>
        /// Gets the maximum degree of parallelism. -1 means, that the effective parallelism is determined by the respective C# Task Scheduler.
        /// </summary>
        /// <value>
        /// The maximum degree of parallelism.
        /// </value>
        public int MaxDegreeOfParallelism
        {
            get
            {
                return -1;
            }
        }

        public bool HasException { get; private set; }
        public bool IgnoreOpenAccessResults { get; private set; }
        #endregion

        /// <summary>
        /// clientId, sourceId and useId must be integer text, since int.Parse throws
        /// FormatException otherwise; the client is created here but does not log in until
        /// BeforeLookupStarts.
        /// </summary>
        public RightFindRepo(string clientId, string apiEmail, string apiPassword, string sourceId, string useId, string currentUserEmail, bool ignoreOpenAccessResults, bool loggingEnabled = false)
        {
            Client = new RightFindClient
            {
                ClientId = int.Parse(clientId),
                CurrentUserEmail = currentUserEmail,
                ApiEmail = apiEmail,
                ApiPassword = apiPassword,
                SourceId = int.Parse(sourceId),
                UseId = int.Parse(useId),
                IgnoreOpenAccessResults = ignoreOpenAccessResults,
                LoggingEnabled = loggingEnabled
            };

            IgnoreOpenAccessResults = ignoreOpenAccessResults;
        }

        public RightFindRepo()
        {
        }

        #region Public methods
        /// <summary>
        /// Actions to call before starting a lookup.
        /// </summary>
        public void BeforeLookupStarts()
        {
            // The client fetches its token only once, so a repeated call keeps the existing token.
            Client.Authenticate();
            HasException = false;
        }

        public async Task<OpenUrlResolveResultInfo> GetAsync(Reference reference, OpenUrlFullTextHelper helper, bool downloadPdf, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress)
        {
            // An earlier failure in the run disables further lookups, so each reference after it
            // returns null without a request.
            if (HasException == true)
            {
                return null;
            }

            try
            {
                string url = await Client.GetPdf(reference);
                // Copies the client's flag, which GetRightsAliases sets on failure; a null or
                // empty url falls through to the final null.
                HasException = Client.HasException;
                if (!string.IsNullOrEmpty(url))
                {
                    return new OpenUrlResolveResultInfo
                    {
                        Source = FullTextProvider.RightFind,
                        URL = url,
                        IsDirectPDFLink = true
                    };
                }
            }
            catch (Exception)
            {
                // Any exception is swallowed, including the InvalidOperationException raised when
                // BeforeLookupStarts was not called. The lookup then returns null, and the flag
                // stops later lookups.
                HasException = true;
            }
            return null;
        }
        #endregion


    }

}
