/*
 * Internal async contract for a recycle bin kept in a database: load item info per entity type,
 * get an item or compressed data by id, commit items, delete one item, or truncate all.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi
{
	internal interface IRecycleBinStorage
	{
		long RecycleBinVersion { get; }

		Task DeleteRecycleBinItemByIdAsync(Guid id, DbConnection connection, CancellationToken cancellationToken = default);
		Task<IEnumerable<RecycleBinItem>> LoadInfoAsync(DbConnection connection, RecycleBinEntityType entityType, CancellationToken cancellationToken = default);
		/// <summary>
		/// Unlike the other methods, this takes a PersistenceManager instead of a connection, and
		/// retryCounter defaults to 1.
		/// </summary>
		Task CommitAsync(IEnumerable<RecycleBinItem> recycleBinItems, PersistenceManager persistenceManager, int retryCounter = 1, CancellationToken cancellationToken = default);
		Task<Dictionary<Guid, (string Data, RecycleBinEntityType EntityType)>> GetCompressedEntityDataAsync(DbConnection connection, IEnumerable<(Guid Id, Guid? ParentId)> itemIds, CancellationToken cancellationToken = default);
		Task<RecycleBinItem> GetItemByIdAsync(Guid id, DbConnection connection, CancellationToken cancellationToken = default);
		Task TruncateRecycleBinAsync(DbConnection connection, CancellationToken cancellationToken = default);
	}
}
