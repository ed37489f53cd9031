using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Qsrmessage;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.DataExchange.Export.Connector;

namespace ZenlaNia.Tests.Engine
{
	public class RemoteUriAndMessageTests
	{
		[Fact]
		public async Task WebAddressServedAsPdfIsCachedUnderThePdfNameAfterAFailedTry()
		{
			// A web page address without an extension: first the server fails, then it answers with a PDF. The retry
			// caches the file, named ".pdf" rather than ".html", and the address resolves to it.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var prefix = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
			listener.Stop();
			using var server = new HttpListener();
			server.Prefixes.Add(prefix);
			server.Start();
			_ = Task.Run(async () =>
			{
				var failed = await server.GetContextAsync();
				failed.Response.StatusCode = 500;
				failed.Response.Close();
				var context = await server.GetContextAsync();
				var body = Encoding.ASCII.GetBytes("%PDF-1.4\n%%EOF\n");
				context.Response.ContentType = "application/pdf";
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			});

			var project = await ReferenceDataTests.CreateAndOpenAsync();
			var reference = new Reference(project, ReferenceType.JournalArticle, "Paper");
			project.References.Add(reference);
			var location = new Location(reference, LocationType.ElectronicAddress, prefix + "paper");
			reference.Locations.Add(location);

			var cacheFolder = project.Addresses.GetFolderPath(CitaviFolder.ProjectCache);
			try
			{
				for (var attempt = 0; attempt < 2; attempt++)
				{
					location.Address.RefreshCachingStatus();
					await location.Address.CacheAsync();
				}

				var cached = location.Address.Resolve();
				Assert.True(cached.IsFile);
				Assert.Equal(location.Id + ".pdf", Path.GetFileName(cached.LocalPath));
				Assert.StartsWith("%PDF", File.ReadAllText(cached.LocalPath));
			}
			finally
			{
				if (Directory.Exists(cacheFolder)) Directory.Delete(cacheFolder, true);
			}
		}

		[Fact]
		public void RegisteredCallbackRunsOnlyForMessagesItsCanExecuteAccepts()
		{
			// A project's messages carry its key; a callback registered with CanExecute runs only for the accepted key.
			var messageKey = "Test" + Guid.NewGuid().ToString("N");
			var received = new List<string>();
			var callback = new GenericSignalRCallback<string>(received.Add) { CanExecute = projectKey => (string)projectKey == "a" };
			var id = callback.Register(messageKey);
			var execute = typeof(CitaviEngine).Assembly.GetType("ZenlaNia.Citavi.GenericSignalRCallbackFactory").GetMethod("ExecuteCallbacks", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(typeof(string));

			execute.Invoke(null, new object[] { messageKey, "for b", "b" });
			execute.Invoke(null, new object[] { messageKey, "for a", "a" });
			callback.Unregister(id);

			Assert.Equal(new[] { "for a" }, received);
		}

		[Fact]
		public async Task ConnectorSaveThrowsWhenTheStatementIsNotExecuted()
		{
			// Without a client, or with one whose calls fail (it answers null), the export must not go on as if the schema were written.
			var saverType = typeof(CitaviEngine).Assembly.GetType("ZenlaNia.Citavi.Persistence.Save.GrpcSaver");
			foreach (var client in new IConnectorClient[] { null, new FailingConnectorClient() })
			{
				var saver = Activator.CreateInstance(saverType, new object[] { client, "project" });
				await Assert.ThrowsAnyAsync<Exception>(() => (Task)saverType.GetMethod("CreateProjectSchema").Invoke(saver, null));
			}
		}

		class FailingConnectorClient : IConnectorClient
		{
			public Task<QueryReply> ExecStatementAsync(string sql) => Task.FromResult<QueryReply>(null);
		}
	}
}
