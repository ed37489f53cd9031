/*
 * Tests the client against a local RightFindServer. The constructor starts that server at the
 * address from the RightFindApiUrl setting, serving data from rightfind-data.json beside the test
 * binaries. xUnit creates and disposes the class for each test, so each test gets its own server.
 */
using System;
using System.Configuration;
using System.IO;
using System.Threading.Tasks;
using RightFindService;
using Xunit;
using ZenlaNia.Citavi.DataExchange.RightFind;

namespace ZenlaNia.Tests.RightFind
{
	public sealed class RightFindClientTests : IDisposable
	{
		readonly RightFindServer _server;

		public RightFindClientTests()
		{
			// The address the client reads from the program's RightFindApiUrl setting.
			_server = new RightFindServer(ConfigurationManager.AppSettings["RightFindApiUrl"], Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rightfind-data.json"));
			_server.Start();
		}

		[Fact]
		public async Task AuthenticatedClientFindsThePdfLinkByDoi()
		{
			var client = new RightFindClient { ApiEmail = "apiuser@example.com", ApiPassword = "<api-password>", SourceId = 9 };
			// Authenticate has to run before any lookup; a known DOI maps to its PDF link and an
			// unknown one to null.
			client.Authenticate();

			Assert.Equal("http://127.0.0.1/documents/1002.pdf", await client.GetPdfByDoi("10.1000/example.2019.17"));
			Assert.Null(await client.GetPdfByDoi("10.1000/unknown"));
		}

		[Fact]
		public async Task WrongPasswordLeavesTheClientUnauthenticated()
		{
			var client = new RightFindClient { ApiEmail = "apiuser@example.com", ApiPassword = "wrong" };

			// A rejected login throws, and a lookup on the still unauthenticated client throws
			// InvalidOperationException.
			Assert.ThrowsAny<Exception>(() => client.Authenticate());
			await Assert.ThrowsAsync<InvalidOperationException>(() => client.GetPdfByDoi("10.1000/example.2019.17"));
		}

		[Fact]
		public async Task ClientWithLoggingFindsThePdfLink()
		{
			var client = new RightFindClient { ApiEmail = "apiuser@example.com", ApiPassword = "<api-password>", SourceId = 9, LoggingEnabled = true };
			client.Authenticate();

			Assert.Equal("http://127.0.0.1/documents/1002.pdf", await client.GetPdfByDoi("10.1000/example.2019.17"));
		}

		public void Dispose() => _server.Dispose();
	}
}
