/*
 * Acts as the process-wide desktop telemetry client. Initialize installs one instance as the
 * shared base Instance. When the app settings name a log4net config file, it also sets up a
 * log4net repository and logger. Scope and session id are held on the instance, while operation
 * id, operation name and client version are read from CallContext2 by key. PostProcess writes
 * dependency, exception and trace telemetry to log4net as text, but only while local logging is
 * active, which SetGlobalScope turns on for the Developers scope. The explicit ITelemetryClient
 * members forward each call to the base class.
 */
namespace ZenlaNia.ApplicationInsights
{
	using Microsoft.ApplicationInsights;
	using Microsoft.ApplicationInsights.Channel;
	using Microsoft.ApplicationInsights.DataContracts;
	using Microsoft.ApplicationInsights.Extensibility;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Remoting.Messaging;
	using System.Text;

	public class DesktopTelemetryClient : TelemetryClientBase, IDesktopTelemetryClient, ITelemetryClient
	{
		/// <summary>
		/// Casts the shared base instance. This works once Initialize has stored a
		/// DesktopTelemetryClient there; a null base instance casts to null, and any other client
		/// type makes the cast throw InvalidCastException.
		/// </summary>
		public static DesktopTelemetryClient Instance => (DesktopTelemetryClient)TelemetryClientBase.Instance;
		/// <summary>
		/// Local logging needs a config file name set by Initialize. Without one, the getter
		/// reports false whatever was stored, and the setter drops a request to turn logging on.
		/// Turning it off is always stored. Turning it on also copies the current session id into
		/// the log4net global context, so the log configuration can reference it.
		/// </summary>
		public bool IsLocalLogActivated
		{
			get => string.IsNullOrEmpty(_log4NetConfigFileName) ? false : _isLocalLogActivated;
			set
			{
				if (value && string.IsNullOrEmpty(_log4NetConfigFileName))
				{
					return;
				}

				_isLocalLogActivated = value;

				if (_isLocalLogActivated)
				{
					log4net.GlobalContext.Properties["SessionId"] = GlobalSessionId;
				}
			}
		}
		/// <summary>
		/// Set by Initialize from the Log4NetConfigFileName app setting; null or empty means there
		/// is no local log.
		/// </summary>
		public static string Log4NetConfigFileName => _log4NetConfigFileName;
		public override TelemetryScope GlobalScope => _globalScope;
		public string GlobalSessionId => _globalSessionId;
		/// <summary>
		/// Returns the instance-wide scope rather than reading the call context, as the operation
		/// getters below do; the session id getter works the same way.
		/// </summary>
		public override TelemetryScope GetCurrentScope()
		{
			return GlobalScope;
		}

		public override string GetCurrentSessionId()
		{
			return GlobalSessionId;
		}

		public override string GetCurrentOperationId()
		{
			// The as-cast yields null when nothing is stored under the key or the stored value is
			// not a string; the same holds for the two getters below.
			return CallContext2.GetData("OperationId") as string;
		}

		public override string GetCurrentOperationName()
		{
			return CallContext2.GetData("OperationName") as string;
		}

		public override string GetCurrentClientVersion()
		{
			return CallContext2.GetData("ClientVersion") as string;
		}

		protected override T GetValueFromContextOrDefault<T>(string name)
		{
			// A missing entry gives default(T), for example 0 for int or null for a reference
			// type; a stored value of an incompatible type makes the cast throw
			// InvalidCastException.
			object item = CallContext2.GetData(name);

			return item != null ? (T)item : default(T);
		}

		public static void Initialize()
		{
			// Must run before Instance is used; the constructor is private, so this is the only
			// place an instance is created.
			TelemetryClientBase.Instance = new DesktopTelemetryClient();

			// Initialize the log4net logger
			_log4NetConfigFileName = System.Configuration.ConfigurationManager.AppSettings["Log4NetConfigFileName"];

			if (!string.IsNullOrEmpty(_log4NetConfigFileName))
			{
				// The logger below is fetched from this repository, so both calls must use the
				// same name, ITelemetry.
				var repository = log4net.LogManager.CreateRepository("ITelemetry");
				_logger = log4net.LogManager.GetLogger("ITelemetry", "DesktopTelemetryClient");
				// Set before Configure so the XML configuration can refer to the local application
				// data folder when its appenders are set up.
				log4net.GlobalContext.Properties["LogPath"] = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

				var confPath = new System.IO.FileInfo(_log4NetConfigFileName);
				// A relative name is first tried against the current directory; if no file exists
				// there, the same name is resolved in the folder of the executing assembly.
				if (!confPath.Exists)
				{
					var name = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
					confPath = new System.IO.FileInfo(System.IO.Path.Combine(name, _log4NetConfigFileName));
				}
				log4net.Config.XmlConfigurator.Configure(repository, confPath);
			}

		}

		/// <summary>
		/// Only exceptions and traces at Warning or above qualify. A null severity makes the lifted
		/// comparison false, so an item without a level is not relevant, and any other telemetry
		/// type never is.
		/// </summary>
		public override bool IsCEIPRelevant(ITelemetry value)
		{
			switch (value)
			{
				case ExceptionTelemetry et:
					return et.SeverityLevel >= Microsoft.ApplicationInsights.DataContracts.SeverityLevel.Warning;
				case TraceTelemetry tt:
					return tt.SeverityLevel >= Microsoft.ApplicationInsights.DataContracts.SeverityLevel.Warning;
				default:
					return false;
			}
		}

		/// <summary>
		/// The Developers scope turns local logging on, which the setter ignores when no config
		/// file name was set; any other scope turns it off.
		/// </summary>
		public void SetGlobalScope(TelemetryScope value)
		{
			_globalScope = value;

			if (value == TelemetryScope.Developers)
			{
				IsLocalLogActivated = true;
			}
			else
			{
				IsLocalLogActivated = false;
			}
		}

		/// <summary>
		/// Writes the id to the log4net global context whether or not local logging is on, whereas
		/// IsLocalLogActivated pushes it only when switching on.
		/// </summary>
		public void SetCurrentSessionId(string id)
		{
			log4net.GlobalContext.Properties["SessionId"] = id;
			_globalSessionId = id;
		}

		/// <summary>
		/// Renders the item as a multi-line text block and logs it through log4net at a level
		/// mapped from its severity. Unsupported telemetry types, or inactive local logging,
		/// produce no output.
		/// </summary>
		protected override void PostProcess(ITelemetry telemetry)
		{
			if (!IsLocalLogActivated)
			{
				return;
			}

			// Stays Verbose for dependencies and for items without a level; the mapping below
			// turns Verbose into Info.
			var severity = Microsoft.ApplicationInsights.DataContracts.SeverityLevel.Verbose;
			var sb = new StringBuilder();

			// Appends a Properties heading and one [key]: value line per entry, and writes nothing
			// at all for a null or empty dictionary.
			void AppendProperties(IDictionary<string, string> properties)
			{
				if (properties == null || !properties.Any())
				{
					return;
				}

				sb.AppendLine("Properties:");

				foreach (var item in properties)
				{
					sb.AppendLine($"[{item.Key}]: {item.Value}");
				}
			}

			// Only exception telemetry sets this, so the other types are logged with a null
			// exception.
			Exception e = null;

			// Get telemetry data, we only support a few types at the moment
			switch (telemetry)
			{
				case DependencyTelemetry dt:

					sb.AppendLine("Logging Dependency Telemetry");
					sb.AppendLine($"[Type]: {dt.Type}");
					sb.AppendLine($"[Name]: {dt.Name}");

					if (!string.IsNullOrEmpty(dt.Target))
					{
						sb.AppendLine($"[Target]: {dt.Target}");
					}

					if (dt.Success.HasValue)
					{
						sb.AppendLine($"[Success]: {dt.Success}");
					}

					if (!string.IsNullOrEmpty(dt.ResultCode))
					{
						sb.AppendLine($"[ResultCode]: {dt.ResultCode}");
					}

					sb.AppendLine($"[Duration]: {dt.Duration}");

					if (!string.IsNullOrEmpty(dt.Data))
					{
						sb.AppendLine($"[Data]: {dt.Data}");
					}

					if (dt.Context != null)
					{
						sb.AppendLine($"[Context]: {dt.Context}");
					}

					if (!string.IsNullOrEmpty(dt.Sequence))
					{
						sb.AppendLine($"[Sequence]: {dt.Sequence}");
					}

					AppendProperties(dt.Properties);
					break;
				case ExceptionTelemetry et:

					e = et.Exception;

					if (et.SeverityLevel != null)
					{
						severity = et.SeverityLevel.Value;
					}

					sb.AppendLine("Logging Exception Telemetry");

					if (!string.IsNullOrEmpty(et.Message))
					{
						sb.AppendLine($"[Message]: {et.Message}");
					}

					if (et.Context != null)
					{
						sb.AppendLine($"[Context]: {et.Context}");
					}

					if (!string.IsNullOrEmpty(et.Sequence))
					{
						sb.AppendLine($"[Sequence]: {et.Sequence}");
					}

					AppendProperties(et.Properties);

					break;
				case TraceTelemetry tt:

					if (tt.SeverityLevel != null)
					{
						severity = tt.SeverityLevel.Value;
					}

					sb.AppendLine("Logging Track Telemetry");

					if (!string.IsNullOrEmpty(tt.Message))
					{
						sb.AppendLine($"[Message]: {tt.Message}");
					}

					// Printed even when SeverityLevel is null, which leaves an empty value after
					// the label.
					sb.AppendLine($"[SeverityLevel]: {tt.SeverityLevel}");

					if (!string.IsNullOrEmpty(tt.Sequence))
					{
						sb.AppendLine($"[Sequence]: {tt.Sequence}");
					}

					AppendProperties(tt.Properties);

					break;
				// Other telemetry types, such as metrics or events, are not written to the local
				// log.
				default:

					return;
			}

			// Initialize creates the logger only when a config file name was set.
			if (_logger == null)
			{
				return;
			}

			// Write it to the log file
			switch (severity)
			{
				case Microsoft.ApplicationInsights.DataContracts.SeverityLevel.Critical:

					_logger.Fatal(sb.ToString(), e);
					break;
				case Microsoft.ApplicationInsights.DataContracts.SeverityLevel.Error:

					_logger.Error(sb.ToString(), e);
					break;
				case Microsoft.ApplicationInsights.DataContracts.SeverityLevel.Warning:

					_logger.Warn(sb.ToString(), e);
					break;
				default:

					_logger.Info(sb.ToString(), e);
					break;
			}
		}

		/// <summary>
		/// Each explicit ITelemetryClient member from here on forwards its arguments unchanged to
		/// the base member of the same name.
		/// </summary>
		System.Version ITelemetryClient.ApplicationVersion
		{
			get => base.ApplicationVersion;
			set => base.ApplicationVersion = value;
		}
		void ITelemetryClient.Flush() => base.Flush();

		void ITelemetryClient.SetCurrentClientVersion(string value) => base.SetCurrentClientVersion(value);

		void ITelemetryClient.SetCurrentOperationId(string value) => base.SetCurrentOperationId(value);

		void ITelemetryClient.SetCurrentOperationName(string value) => base.SetCurrentOperationName(value);

		void ITelemetryClient.SetCurrentScope(TelemetryScope value) => base.SetCurrentScope(value);

		GarretraDependencyOperationHolder ITelemetryClient.StartOperation(GarretraDependencyTelemetry telemetry) => base.StartOperation(telemetry);

		GarretraRequestOperationHolder ITelemetryClient.StartOperation(GarretraRequestTelemetry telemetry) => base.StartOperation(telemetry);

		GarretraDependencyOperationHolder ITelemetryClient.StartOperation(string operationName) => base.StartOperation(operationName);

		GarretraDependencyOperationHolder ITelemetryClient.StartOperation(string operationName, string operationId, string parentOperationId) => base.StartOperation(operationName, operationId, parentOperationId);

		void ITelemetryClient.StopOperation(GarretraDependencyOperationHolder operation) => base.StopOperation(operation);

		void ITelemetryClient.StopOperation(GarretraRequestOperationHolder operation) => base.StopOperation(operation);

		void ITelemetryClient.TrackDependency(GarretraDependencyTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackDependency(telemetry, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackDiagnostics(string message, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName) => base.TrackDiagnostics(message, property1, property2, property3, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackDiagnostics(GarretraTraceTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackDiagnostics(telemetry, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackDiagnostics(Exception exception, SeverityLevel severityLevel, ExceptionFlow flow, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName) => base.TrackDiagnostics(exception, severityLevel, flow, property1, property2, property3, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackDiagnostics(GarretraExceptionTelemetry telemetry, ExceptionFlow flow, string callerFilePath, string callerMemberName) => base.TrackDiagnostics(telemetry, flow, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackException(Exception exception, SeverityLevel severityLevel, ExceptionFlow flow, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName) => base.TrackException(exception, severityLevel, flow, property1, property2, property3, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackException(GarretraExceptionTelemetry telemetry, ExceptionFlow flow, string callerFilePath, string callerMemberName) => base.TrackException(telemetry, flow, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackMetric(GarretraMetricTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackMetric(telemetry, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackTrace(string message, SeverityLevel severityLevel, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName) => base.TrackTrace(message, severityLevel, property1, property2, property3, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackTrace(GarretraTraceTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackTrace(telemetry, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackEvent(GarretraEventTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackEvent(telemetry, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackPageView(GarretraPageViewTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackPageView(telemetry, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackRequest(GarretraRequestTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackRequest(telemetry, callerFilePath, callerMemberName);

		/// <summary>
		/// Private, so instances come only from Initialize.
		/// </summary>
		private DesktopTelemetryClient() : base(null)
		{
		}

		/// <summary>
		/// Static and therefore shared by all instances; assigned only in Initialize.
		/// </summary>
		static log4net.ILog _logger;
		static string _log4NetConfigFileName;
		TelemetryScope _globalScope;
		/// <summary>
		/// Each client starts with a fresh GUID as its session id until SetCurrentSessionId
		/// replaces it.
		/// </summary>
		string _globalSessionId = Guid.NewGuid().ToString();
		bool _isLocalLogActivated;
	}
}
