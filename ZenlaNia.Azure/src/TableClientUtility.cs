/*
 * Collects the results of a filtered table query into a list, following pages until they run out
 * or takeCount items have been gathered.
 */
using Azure.Data.Tables;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenlaNia.Azure
{
    public static class TableClientUtility
    {
        #region Methods

        public static async Task<IEnumerable<T>> ExecuteQueryAsync<T>(this TableClient tableClient, string queryFilter, int? takeCount = null) where T : class, ITableEntity, new()
        {
            List<T> results = new List<T>();

            int? remaining = takeCount;

            // takeCount is also passed as the page size, which does not cap the total, so the
            // remaining counter below stops collection across pages.
            await foreach (var page in tableClient.QueryAsync<T>(queryFilter, takeCount).AsPages())
            {
                foreach (var item in page.Values)
                {
                    results.Add(item);

                    // Example: with takeCount 2, the second item drops remaining to 0, the inner
                    // loop breaks, and the check below ends paging.
                    if (remaining.HasValue && --remaining <= 0)
                        break;
                }

                if (remaining.HasValue && remaining.Value <= 0)
                    break;
            }

            return results;
        }

        #endregion
    }
}
