/*
 * Stores settings as rows of an Azure table inside one partition, reaching the table through a
 * client whose URI is the table address with a token appended. Reads build an OData filter with
 * CreateTableQuery and collect the Value column of each matching entity into a dictionary keyed by
 * RowKey. Writes turn each property value into an upsert action and submit them in transactions of
 * up to 100. Every read and write path catches a 403 once, asks the RefreshAccessToken callback
 * for a new token, rebuilds the client and runs the whole operation again; other request failures
 * go to TrackException, and ReadOrThrowAsync rethrows them.
 */
using Azure;
using Azure.Data.Tables;
using ZenlaNia.ApplicationInsights;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Settings
{
    public class TableStorageSettingsStore : CitaviSettingsStore
    {
        #region Constants
		/// <summary>
		/// Column that holds the serialized setting; entities without it are ignored on read.
		/// </summary>
		private const string ValueColumn = "Value";
        #endregion

        #region Variables
        /// <summary>
        /// Replaced on every token refresh, so each call reads the field afresh instead of keeping
        /// a local copy.
        /// </summary>
        private TableClient _cloudTable;
        /// <summary>
        /// Kept without the token so a refreshed token can be appended to the same base address.
        /// </summary>
        private Uri _tableAbsoluteUri;
        /// <summary>
        /// Every read filter and every written entity uses this partition; when it is null or
        /// empty, writes skip all entries.
        /// </summary>
        private string _partitionKey;
        /// <summary>
        /// Optional callback that returns a fresh GARRETRA token; when null, a 403 is never retried.
        /// </summary>
        private Func<CancellationToken, Task<string>> RefreshAccessToken;
        #endregion

        #region Constructors
        public TableStorageSettingsStore(Uri tableAbsoluteUri, string garretraToken, string partitionKey, Func<CancellationToken, Task<string>> refreshAccessToken)
        {
            var uri = GenerateGarretraTokenUri(tableAbsoluteUri, garretraToken);
            _cloudTable = new TableClient(uri);
            _partitionKey = partitionKey;
            _tableAbsoluteUri = tableAbsoluteUri;
            RefreshAccessToken = refreshAccessToken;
        }
        #endregion

        #region Private Methods
        private Uri GenerateGarretraTokenUri(Uri tableAbsoluteUri, string garretraToken)
        {
            // Plain string concatenation: the token is appended verbatim, so any query separator
            // has to be part of the token itself.
            return new Uri(tableAbsoluteUri.ToString() + garretraToken);
        }

        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes, the OData escape inside a quoted literal, e.g. it's becomes
            // it''s; a null value stays null and interpolates as empty text.
            return value?.Replace("'", "''");
        }
        #endregion

        #region Properties
        public override IdentityType IdentityType => IdentityType.Citavi;
        public override bool IsAvailable => true;
        internal override SettingsStoreType StoreType => SettingsStoreType.TableStorage;
        public override Uri Uri => _cloudTable.Uri;
        #endregion

        #region Methods
		/// <summary>
		/// Builds "(PartitionKey eq 'p') and (...)" from either row keys or setting name/version
		/// pairs. For keys a and b with row-key mode the result is "(PartitionKey eq 'p') and
		/// (RowKey eq 'a' or RowKey eq 'b')". An empty collection yields only the partition clause,
		/// which matches the whole partition.
		/// </summary>
		public string CreateTableQuery(IEnumerable<CitaviSettingsProperty> collection, bool queryWithRowKey)
		{
			var partitionKeyQuery = $"PartitionKey eq '{EscapeFilterValue(_partitionKey)}'";
            var filterQuery = string.Empty;

            if (queryWithRowKey)
			{
                // Groups by SettingName and uses the Version of the first item in each group, so
                // one clause is emitted per distinct name regardless of how many keys share it.
                foreach (var group in collection.Select(property => new { SettingsName = property.SettingName, Version = property.SettingVersion }).GroupBy(item => item.SettingsName))
				{
					string settingName = group.First().SettingsName;
					int version = group.First().Version;
                    // Version is numeric and therefore not quoted; both columns are the ones Write
                    // stores on every entity.
                    var query = $@"(SettingName eq '{EscapeFilterValue(settingName)}' and Version eq {version})";
					if (!string.IsNullOrEmpty(filterQuery))
						filterQuery += " or " + query;
					else
						filterQuery = query;
				}
			}
			else
			{
                foreach (var property in collection)
                {
					var query = $"RowKey eq '{EscapeFilterValue(property.Key)}'";
					if (!string.IsNullOrEmpty(filterQuery))
						filterQuery += " or " + query;
					else
						filterQuery = query;
				}
			}

            if (!string.IsNullOrEmpty(filterQuery))
				filterQuery = $"({partitionKeyQuery}) and ({filterQuery})";
            else
                filterQuery = partitionKeyQuery;

			return filterQuery;
		}

        internal override Dictionary<string, string> Read(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken)
        {
            bool tokenRefreshed = false;
            Dictionary<string, string> dic = new();
            while (true)
            {
                dic = new Dictionary<string, string>();
				var filterQuery = CreateTableQuery(collection, false);

                // A row-key filter grows with every requested key; past 2000 characters it is
                // rebuilt per setting name and version, which can match rows beyond the requested
                // keys.
                if (filterQuery.Length > 2000)
					filterQuery = CreateTableQuery(collection, true);

				try
                {
                    // The pageable fetches pages lazily while the foreach runs, so a 403 can
                    // surface during enumeration and still lands in the catch below.
                    var allEntries = _cloudTable.Query<TableEntity>(filterQuery, null, null, default);
                    foreach (var entity in allEntries.Where(entity => entity.ContainsKey(ValueColumn)))
                        dic[entity.RowKey] = entity.GetString(ValueColumn);
                }
                catch (RequestFailedException ex)
                {
                    // tokenRefreshed limits this to one refresh per call; a second 403 falls
                    // through to tracking.
                    if (ex.Status == 403 && !tokenRefreshed && RefreshAccessToken != null)
                    {
                        // Blocks on the async refresh; if the callback throws, that exception
                        // leaves Read from inside the catch block and the old client stays in
                        // place.
                        RefreshCloudTableClientAsync(cancellationToken).GetAwaiter().GetResult();
                        tokenRefreshed = true;
                        continue;
                    }
                    ex.TrackException();
                }
                // After a non-403 failure the dictionary may already hold rows from pages read
                // before the failure.
                return dic;
            }
        }

        internal override Task<Dictionary<string, string>> ReadAsync(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken)
            => ReadAsync(collection, false, cancellationToken);

        internal Task<Dictionary<string, string>> ReadOrThrowAsync(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken)
            => ReadAsync(collection, true, cancellationToken);

        /// <summary>
        /// Shared body of ReadAsync and ReadOrThrowAsync; throwOnError decides whether a failure
        /// other than the handled 403 propagates or is tracked and yields the rows read so far.
        /// </summary>
        private async Task<Dictionary<string, string>> ReadAsync(IEnumerable<CitaviSettingsProperty> collection, bool throwOnError, CancellationToken cancellationToken)
        {
            bool tokenRefreshed = false;
            Dictionary<string, string> dic;
            while (true)
            {
                dic = new Dictionary<string, string>();
                var filterQuery = CreateTableQuery(collection, false);

                if (filterQuery.Length > 2000)
                    filterQuery = CreateTableQuery(collection, true);

                try
                {
                    // dic is rebuilt each loop pass, so a retry after refresh starts from an empty
                    // dictionary.
                    await ReadEntitiesAsync(filterQuery, dic, cancellationToken);
                    break;
                }
                catch (RequestFailedException ex)
                {
                    if (ex.Status == 403 && !tokenRefreshed && RefreshAccessToken != null)
                    {
                        await RefreshCloudTableClientAsync(cancellationToken);
                        tokenRefreshed = true;
                        continue;
                    }

                    if (throwOnError)
                        throw;

                    // Tracked as a warning with the partition key and table name attached.
                    ex.TrackException(SeverityLevel.Warning, ExceptionFlow.Eat, ("_partitionKey", _partitionKey), ("_cloudTable", _cloudTable.Name));
                    break;
                }
            }
            return dic;
        }

        /// <summary>
        /// Walks the result page by page, passing the caller's token both to the query and to the
        /// page enumerator, and fills the caller's dictionary in place.
        /// </summary>
        private async Task ReadEntitiesAsync(string filter, Dictionary<string, string> dic, CancellationToken cancellationToken)
        {
            var allEntries = _cloudTable.QueryAsync<TableEntity>(filter, null, null, cancellationToken);
            var allPages = allEntries.AsPages().GetAsyncEnumerator(cancellationToken);
            while (await allPages.MoveNextAsync())
            {
                foreach (var entity in allPages.Current.Values.Where(entity => entity.ContainsKey(ValueColumn)))
                    dic[entity.RowKey] = entity.GetString(ValueColumn);
            }
        }

        /// <summary>
        /// Replaces the client rather than patching it, because the GARRETRA token is part of the
        /// client's URI. Concurrent callers may still hold the old client until their next call.
        /// </summary>
        private async Task RefreshCloudTableClientAsync(CancellationToken cancellationToken)
        {
            // If the callback throws, the exception propagates and _cloudTable is left unchanged.
            var garretraToken = await RefreshAccessToken(cancellationToken);
            var uri = GenerateGarretraTokenUri(_tableAbsoluteUri, garretraToken);
            _cloudTable = new TableClient(uri);
        }

        /// <summary>
        /// Synchronous write: batch and count are reset at the top of each attempt, so after a
        /// refresh the whole collection is enumerated and sent again; upserts make rows already
        /// written simply be replaced.
        /// </summary>
        internal override int Write(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken)
        {
            bool tokenRefreshed = false;
            List<TableTransactionAction> batch;
            int numberOfWrittenProperties;
            while (true)
            {
                batch = new List<TableTransactionAction>();
                numberOfWrittenProperties = 0;
                //debug variables
                var debugRowInfo = new System.Text.StringBuilder();

                try
                {
                    foreach (var value in collection)
                    {
                        CitaviSettingsProperty property = value.Property;
                        string key = property.Key;

                        // Entries with no key are skipped silently and are not counted.
                        if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(_partitionKey))
                            continue;

                        object serializedValue = value.SerializedValue;
                        var tableEntity = new TableEntity(_partitionKey, key)
						{
                            { "SettingName", property.SettingName },
							{ "Version", property.SettingVersion },
							{ ValueColumn, serializedValue ?? string.Empty }
                        };

                        //debug
                        debugRowInfo.AppendLine($@"PK: {_partitionKey ?? "_partitionKey is null"}| K: {key ?? "key is null"}| SN: {property.SettingName}| V: {serializedValue ?? "null"}");

                        batch.Add(new TableTransactionAction(TableTransactionActionType.UpsertReplace, tableEntity));
                        // A Table transaction holds at most 100 actions; 250 values go out as 100,
                        // 100 and 50.
                        if (batch.Count == 100)
                        {
                            // Value.Count is the number of sub-responses, one per action in the
                            // transaction.
                            numberOfWrittenProperties += _cloudTable.SubmitTransactionAsync(batch, cancellationToken).GetAwaiter().GetResult().Value.Count;
                            batch.Clear();
                        }
                    }

                    if (batch.Count > 0)
                        numberOfWrittenProperties += _cloudTable.SubmitTransactionAsync(batch, cancellationToken).GetAwaiter().GetResult().Value.Count;
                }
                catch (RequestFailedException ex)
                {
                    if (ex.Status == 403 && !tokenRefreshed && RefreshAccessToken != null)
                    {
                        RefreshCloudTableClientAsync(cancellationToken).GetAwaiter().GetResult();
                        tokenRefreshed = true;
                        continue;
                    }
                    ex.TrackException(SeverityLevel.Warning, ExceptionFlow.Eat, ("_partitionKey", _partitionKey), ("_cloudTable", _cloudTable.Name));
                }
                // Reached after success or after a tracked failure; in the latter case the count
                // covers only transactions committed before it.
                break;
            }

            return numberOfWrittenProperties;
        }

        /// <summary>
        /// On a tracked failure this returns 0 even if earlier transactions already committed rows.
        /// </summary>
        internal override async Task<int> WriteAsync(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken)
        {
            bool tokenRefreshed = false;
            while (true)
            {
                try
                {
                    return await WriteBatchesAsync(collection, cancellationToken);
                }
                catch (RequestFailedException ex)
                {
                    if (ex.Status == 403 && !tokenRefreshed && RefreshAccessToken != null)
                    {
                        await RefreshCloudTableClientAsync(cancellationToken);
                        tokenRefreshed = true;
                        continue;
                    }
                    ex.TrackException(SeverityLevel.Warning, ExceptionFlow.Eat, ("_partitionKey", _partitionKey), ("_cloudTable", _cloudTable.Name));
                }
                return 0;
            }
        }

        /// <summary>
        /// Same batching as Write, but entity creation goes through TryCreateTableEntity and
        /// submission through SubmitBatchAsync.
        /// </summary>
        private async Task<int> WriteBatchesAsync(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken)
        {
            int numberOfWrittenProperties = 0;
            List<TableTransactionAction> batch = new();

            foreach (var value in collection)
            {
                if (TryCreateTableEntity(value, out var tableEntity))
                {
                    batch.Add(new TableTransactionAction(TableTransactionActionType.UpsertReplace, tableEntity));
                    if (batch.Count == 100)
                    {
                        numberOfWrittenProperties += await SubmitBatchAsync(batch, cancellationToken);
                        batch.Clear();
                    }
                }
            }

            if (batch.Count > 0)
                numberOfWrittenProperties += await SubmitBatchAsync(batch, cancellationToken);

            return numberOfWrittenProperties;
        }

        private async Task<int> SubmitBatchAsync(List<TableTransactionAction> batch, CancellationToken cancellationToken)
        {
            var response = await _cloudTable.SubmitTransactionAsync(batch, cancellationToken);
            return response.Value.Count;
        }

        /// <summary>
        /// Unlike Write, tolerates a null value or property by returning false, leaving tableEntity
        /// null.
        /// </summary>
        private bool TryCreateTableEntity(CitaviSettingsPropertyValue value, out TableEntity tableEntity)
        {
            tableEntity = null;
            CitaviSettingsProperty property = value?.Property;
            string key = property?.Key;

            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(_partitionKey))
                return false;

            tableEntity = new TableEntity(_partitionKey, key)
			{ 
                {"SettingName", property.SettingName },
			    { "Version", property.SettingVersion },
			    { ValueColumn, value.SerializedValue ?? string.Empty }
            };
            return true;
        }
        #endregion
    }
}
