using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using log4net.Appender;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Tests.TelemetryClients
{
	/// <summary>
	/// Runs the desktop client in an application domain of its own, whose configuration file holds
	/// the client's settings: the channel's endpoint is a listener on this machine, and the local
	/// log goes to a memory appender.
	/// </summary>
	static class DesktopTelemetryDomain
	{
		static readonly Lazy<Runner> _runner = new Lazy<Runner>(Create);
		static readonly ConcurrentQueue<string> _received = new ConcurrentQueue<string>();

		public static Runner Client => _runner.Value;

		/// <summary>
		/// Waits until a request that reached the listener contains the text, and returns all that
		/// was received so far.
		/// </summary>
		public static string WaitForReceived(string text)
		{
			for (var i = 0; i < 100 && !_received.Any(body => body.Contains(text)); i++)
			{
				Thread.Sleep(100);
			}
			return string.Join("\n", _received);
		}

		static Runner Create()
		{
			var tcpListener = new TcpListener(IPAddress.Loopback, 0);
			tcpListener.Start();
			var endpoint = $"http://localhost:{((IPEndPoint)tcpListener.LocalEndpoint).Port}/v2/track/";
			tcpListener.Stop();

			var httpListener = new HttpListener();
			httpListener.Prefixes.Add(endpoint);
			httpListener.Start();
			new Thread(() => Receive(httpListener)) { IsBackground = true }.Start();

			var directory = Path.Combine(Path.GetTempPath(), "TelemetryTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(directory);
			var logConfig = Path.Combine(directory, "log4net.config");
			File.WriteAllText(logConfig, "<log4net><appender name=\"Memory\" type=\"log4net.Appender.MemoryAppender\" /><root><level value=\"ALL\" /><appender-ref ref=\"Memory\" /></root></log4net>");

			// The test assembly's own configuration (its binding redirects) plus the client's settings.
			var configuration = File.Exists(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
				? XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
				: new XDocument(new XElement("configuration"));
			configuration.Root.Elements("appSettings").Remove();
			configuration.Root.Add(new XElement("appSettings",
				Setting("TelemetryEndpointAddress", endpoint),
				Setting("TelemetryInstrumentationKey", Guid.NewGuid().ToString()),
				Setting("Log4NetConfigFileName", logConfig)));
			var configFile = Path.Combine(directory, "app.config");
			configuration.Save(configFile);

			var domain = AppDomain.CreateDomain("DesktopTelemetry", null, new AppDomainSetup
			{
				ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
				ConfigurationFile = configFile
			});
			var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
			runner.Initialize();
			return runner;
		}

		static XElement Setting(string key, string value) => new XElement("add", new XAttribute("key", key), new XAttribute("value", value));

		static void Receive(HttpListener httpListener)
		{
			while (true)
			{
				var context = httpListener.GetContext();
				var body = context.Request.InputStream;
				if (string.Equals(context.Request.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
				{
					body = new GZipStream(body, CompressionMode.Decompress);
				}
				using (var reader = new StreamReader(body))
				{
					_received.Enqueue(reader.ReadToEnd());
				}
				context.Response.StatusCode = 200;
				context.Response.Close();
			}
		}

		/// <summary>
		/// The calls the tests make inside the desktop client's domain.
		/// </summary>
		public class Runner : MarshalByRefObject
		{
			public void Initialize() => DesktopTelemetryClient.Initialize();

			public void SetGlobalScope(TelemetryScope value) => DesktopTelemetryClient.Instance.SetGlobalScope(value);

			public bool IsLocalLogActivated => DesktopTelemetryClient.Instance.IsLocalLogActivated;

			public void TrackTrace(string message, SeverityLevel severityLevel) => Telemetry.TrackTrace(message, severityLevel);

			public void TrackException(string message, SeverityLevel severityLevel, ExceptionFlow exceptionFlow) => Telemetry.TrackException(new InvalidOperationException(message), severityLevel, exceptionFlow);

			public void Flush() => Telemetry.Flush();

			/// <summary>
			/// The local log's entries as "level|message|exception message", emptying the log.
			/// </summary>
			public string[] TakeLocalLog()
			{
				var appender = log4net.LogManager.GetRepository("ITelemetry").GetAppenders().OfType<MemoryAppender>().Single();
				return appender.PopAllEvents().Select(item => $"{item.Level}|{item.RenderedMessage}|{item.ExceptionObject?.Message}").ToArray();
			}
		}
	}
}
