/*
 * Runs the storage helpers against the Azurite emulator, which AzuriteFixture starts once for the
 * class, using the development-storage connection string. Each test initializes
 * BackOfficeStorageProvider and works in a container or table whose name comes from a new GUID, so
 * tests never see each other's data. The two nested types change the SDK's behavior. One creates
 * the container between the existence check and the create step. The other caps each read at 64
 * KB.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Azure;
using Azure.Data.Tables;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs.Specialized;
using Xunit;
using ZenlaNia.Azure;
using ZenlaNia.Azure.Storage;

namespace ZenlaNia.Tests.Desktop
{
	public class AzureStorageTests : IClassFixture<AzuriteFixture>
	{
		[Fact]
		public async Task BlobIsUploadedInBlocksAndReadBack()
		{
			BackOfficeStorageProvider.Initialize(AzuriteFixture.ConnectionString);
			var container = BackOfficeStorageProvider.BlobClient.GetBlobContainerClient("uploads" + Guid.NewGuid().ToString("N"));
			Assert.True(await container.CreateIfNotExistsWithCheckAsync());
			var blob = container.GetBlockBlobClient("document.pdf");

			// 600000 bytes cycling through 0 to 250, so a misplaced or repeated block would change
			// the content.
			var content = Enumerable.Range(0, 600000).Select(i => (byte)(i % 251)).ToArray();
			var reported = 0;
			var progress = new Progress<int>(value => reported = Math.Max(reported, value));
			await new AzureBlockBlobUploader(blob, progress).ExecuteAsync(new MemoryStream(content), CancellationToken.None);

			var blocks = (await blob.GetBlockListAsync(BlockListTypes.Committed)).Value.CommittedBlocks.Select(b => b.Size).ToArray();
			// 256 KiB blocks: 262144 + 262144 + 75712 = 600000, so the last block holds the
			// remainder.
			Assert.Equal(new[] { 262144, 262144, 75712 }, blocks);
			var downloaded = new MemoryStream();
			await blob.DownloadToAsync(downloaded);
			Assert.Equal(content, downloaded.ToArray());
		}

		[Fact]
		public async Task TableEntityIsWrittenAndQueriedWithTakeCount()
		{
			BackOfficeStorageProvider.Initialize(AzuriteFixture.ConnectionString);
			// Table names allow only letters and digits, so the GUID is formatted without hyphens
			// and cut to 8 characters.
			var table = BackOfficeStorageProvider.TableClient.GetTableClient("settings" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Assert.True(await table.CreateIfNotExistsWithCheckAsync());

			for (var i = 0; i < 5; i++)
			{
				await table.UpsertEntityAsync(new TableEntity("user", "key" + i) { { "Value", "v" + i } });
			}

			var all = await table.ExecuteQueryAsync<TableEntity>("PartitionKey eq 'user'");
			Assert.Equal(5, all.Count());
			// Table storage returns entities in partition-key and row-key order, so a take count
			// of 3 gives key0 to key2.
			var three = await table.ExecuteQueryAsync<TableEntity>("PartitionKey eq 'user'", 3);
			Assert.Equal(new[] { "v0", "v1", "v2" }, three.Select(e => e.GetString("Value")));
		}

		[Fact]
		public async Task CreatingAnExistingTableReportsFalse()
		{
			BackOfficeStorageProvider.Initialize(AzuriteFixture.ConnectionString);
			var table = BackOfficeStorageProvider.TableClient.GetTableClient("existing" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Assert.True(await table.CreateIfNotExistsWithCheckAsync());
			Assert.False(await table.CreateIfNotExistsWithCheckAsync());
		}

		[Fact]
		public async Task ContainerCreatedAfterTheExistenceCheckReportsFalse()
		{
			var name = "race" + Guid.NewGuid().ToString("N");
			// Each call uses a fresh container that the override creates right after reporting it
			// absent, and the method must then report false; both overloads are covered.
			Assert.False(await new ContainerCreatedAfterCheck(AzuriteFixture.ConnectionString, name + "a").CreateIfNotExistsWithCheckAsync());
			Assert.False(await new ContainerCreatedAfterCheck(AzuriteFixture.ConnectionString, name + "b").CreateIfNotExistsWithCheckAsync(CancellationToken.None));
		}

		[Fact]
		public async Task StreamWithShortReadsIsUploadedWhole()
		{
			BackOfficeStorageProvider.Initialize(AzuriteFixture.ConnectionString);
			var container = BackOfficeStorageProvider.BlobClient.GetBlobContainerClient("uploads" + Guid.NewGuid().ToString("N"));
			await container.CreateIfNotExistsAsync();
			var blob = container.GetBlockBlobClient("document.pdf");

			var content = Enumerable.Range(0, 600000).Select(i => (byte)(i % 251)).ToArray();
			// ShortReadStream returns at most 65536 bytes per read, so the uploader has to keep
			// reading until a block is full or the stream ends; the download must match byte for
			// byte.
			await new AzureBlockBlobUploader(blob).ExecuteAsync(new ShortReadStream(content), CancellationToken.None);

			var downloaded = new MemoryStream();
			await blob.DownloadToAsync(downloaded);
			Assert.Equal(content, downloaded.ToArray());
		}

		/// <summary>
		/// Another caller creates the container right after the existence check has answered.
		/// </summary>
		class ContainerCreatedAfterCheck : BlobContainerClient
		{
			public ContainerCreatedAfterCheck(string connectionString, string name) : base(connectionString, name) { }

			public override async Task<Response<bool>> ExistsAsync(CancellationToken cancellationToken = default)
			{
				// The answer reflects the state before creation, so for a new container name it is
				// false.
				var exists = await base.ExistsAsync(cancellationToken);
				await CreateAsync(cancellationToken: cancellationToken);
				return exists;
			}
		}

		/// <summary>
		/// Returns at most 64 KB per read, as a network stream may.
		/// </summary>
		class ShortReadStream : MemoryStream
		{
			public ShortReadStream(byte[] buffer) : base(buffer) { }

			public override Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
			{
				// Only the count is capped; offset and token pass through unchanged, and the end
				// of the stream still returns 0.
				return base.ReadAsync(buffer, offset, Math.Min(count, 65536), cancellationToken);
			}
		}
	}
}
