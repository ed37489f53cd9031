/*
 * Runs a remote web job and waits for it to finish. It posts the controller properties to
 * `Method`, then polls until a callback, registered under the job id, reports a terminal
 * TaskStatus. The callback and the polling loop share `state`, `jobProperties` and
 * `lastProgressReceived`. On RanToCompletion the last received properties are returned. Faulted or
 * Canceled raise a job exception, silence past `timeout` plus a grace window raises
 * TimeoutException, and on cancellation or timeout while the job is pending a best-effort cancel
 * request is posted.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
	internal class CitaviWebJob
	{
#region Fields

		/// <summary>
		/// Serialises the callback's writes to the shared job state, so that a terminal status,
		/// once recorded, cannot be replaced by a later message.
		/// </summary>
		private        object _lockObj = new System.Object();
		/// <summary>
		/// Extra wait after the silence timeout elapses before giving up; with the default 60000 ms
		/// timeout a job may be silent for roughly 90 s in total.
		/// </summary>
		private const  int    LateAckGraceMilliseconds = 30000;
		
#endregion

#region Private methods

		/// <summary>
		/// Forwards to Telemetry.TrackTrace with the caller's file and member captured at the call
		/// site.
		/// </summary>
		private static void DiagTrace(string message, SeverityLevel severityLevel = SeverityLevel.Information, (string Key, object Value) property1 = default, (string Key, object Value) property2 = default, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
			=> Telemetry.TrackTrace(message, severityLevel, property1, property2, callerFilePath: callerFilePath, callerMemberName: callerMemberName);

#endregion
		internal CitaviWebJob(HttpClient client, string method)
		{
			Client = client;
			Method = method;
		}

		public HttpClient Client { get; }

		public string Method { get; }

		#region Public Methods

		/// <summary>
		/// Adds JobId and ConnectionId to the caller's dictionary. A timeout of zero or less
		/// disables the silence check, leaving only cancellation or a terminal status to end the
		/// wait.
		/// </summary>
		public async Task<IDictionary<string, string>> RunAsync(IDictionary<string, string> controllerProperties, CancellationToken cancellationToken, System.IProgress<PercentageAndTextProgressInfo> progress = null, int timeout = 60000)
		{
			// Written both by the callback and by the loop after the POST, so silence is measured
			// from the later of the two.
			DateTime lastProgressReceived;

			AblyConnectivity.EnsureIsConnected();

			DiagTrace($"RunAsync START - Method={Method}, Timeout={timeout}ms, AblyState={AblyConnectivity.CurrentConnectivityState}");

			var state = TaskStatus.Created;
			IDictionary<string, string> jobProperties = null;
			var highestPercentageReceived = 0;
			var highestPercentageProgressText = string.Empty;

			if (controllerProperties == null)
				controllerProperties = new Dictionary<string, string>();

			// A caller-supplied JobId is reused; otherwise a new GUID is generated and written
			// back so it is posted with the request.
			string jobId;
			if (!controllerProperties.ContainsKey("JobId"))
			{
				jobId = Guid.NewGuid().ToString();
				controllerProperties["JobId"] = jobId;
			}
			else
			{
				jobId = controllerProperties["JobId"];
			}

			Telemetry.SetCurrentOperationId(jobId);
			Telemetry.SetCurrentOperationName(Method);

			controllerProperties["ConnectionId"] = CitaviEngine.AblyClient.ConnectionId;

			DiagTrace($"JobId={jobId}, AblyConnectionId={CitaviEngine.AblyClient.ConnectionId}");

			try
			{
				var callbackId = Guid.Empty;
				// Registering before the POST gives updates sent right after the job starts a
				// handler. If Register throws, callbackId stays Guid.Empty for the finally.
				try
				{
					// Register the global callback.
					callbackId = GenericSignalRCallbackFactory.Register<Dictionary<string, string>>(jobId, props =>
					{
						DiagTrace($"SignalR callback received: TaskStatus={props.GetValueOrDefault("TaskStatus")}, ProgressPct={props.GetValueOrDefault("ProgressPercentage")}, ProgressText={props.GetValueOrDefault("ProgressText")}");

						if (Environment.Build == BuildType.Alpha)
						{
							var telemetry = new GarretraTraceTelemetry
							{
								Message     = "AblyMessage",
								SeverityLevel = SeverityLevel.Warning
							};
							telemetry.Properties.AddRange(props);
							telemetry.TimeStamp = DateTimeOffset.UtcNow;
							Telemetry.TrackTrace(telemetry);
						}

						// Messages arriving after a terminal status are dropped, so the returned
						// properties and status stay fixed.
						lock (this._lockObj)
						{
							switch (state)
							{
								case TaskStatus.RanToCompletion:
								case TaskStatus.Faulted:
								case TaskStatus.Canceled:
									return;
							}

							lastProgressReceived = DateTime.Now;
							jobProperties = props;
							state = jobProperties["TaskStatus"].ParseEnum<TaskStatus>();
						}

						if (state == TaskStatus.Running)
						{
							if (jobProperties.TryGetValue("ProgressPercentage", out var progressPercentageValue) && int.TryParse(progressPercentageValue, out var progressPercentage))
							{
								// Progress never goes backwards. For example, 40 then 30 reports
								// 40 with the text that came with 40, and the stored properties
								// are rewritten to match.
								if (progressPercentage > highestPercentageReceived)
								{
									highestPercentageReceived = progressPercentage;
									// Cleared first so that a higher percentage arriving without
									// text does not show an older percentage's text.
									highestPercentageProgressText = string.Empty;
									if (jobProperties.TryGetValue("ProgressText", out var progressText))
									{
										highestPercentageProgressText = progressText;
									}
								}
								jobProperties["ProgressPercentage"] = highestPercentageReceived.ToString();
								jobProperties["ProgressText"] = highestPercentageProgressText;
							}
							progress.ReportSafe(highestPercentageProgressText, highestPercentageReceived);
						}
					});
					ApplicationInsights.Telemetry.SetCurrentOperationId(jobId);

					// Set before the POST, so cancellation during the POST or the wait still leads
					// to the cancel request in the catch.
					state = TaskStatus.WaitingForActivation;

					// Snapshot used by the 10-second diagnostics to count messages received since
					// the POST.
					var msgsAtPost = CitaviEngine.AblyClient?.UserChannelMessagesReceived ?? 0L;
					DiagTrace($"Pre-POST UserChannel: state={CitaviEngine.AblyClient?.UserChannelState}, msgsReceivedSoFar={msgsAtPost}");

					DiagTrace($"POST to {Method} START...");
					await Azure.CitaviWebApiClient.PostToCitaviApiAsJsonAsync<JObject>(Client, Method, JObject.FromObject(controllerProperties), cancellationToken, false);
					DiagTrace($"POST to {Method} DONE, waiting for SignalR callbacks... UserChannelState={CitaviEngine.AblyClient?.UserChannelState}");

					// Restarts the silence clock after the POST, so the POST's own duration does
					// not count toward the timeout.
					lastProgressReceived = DateTime.Now;
					var lastDiagPrint = DateTime.Now;
					// Once the timeout window elapses, we don't fault immediately.
					// Entering a short grace window. An RAtC / Faulted ack arriving
					// inside the grace window wins the race and the job completes
					// normally. Timeout fires only if both deadlines expire.
					DateTime? lateAckGraceDeadline = null;
					// Leaves only on a terminal status set by the callback; otherwise cancellation
					// or TimeoutException ends the wait.
					while (state != TaskStatus.RanToCompletion && state != TaskStatus.Faulted && state != TaskStatus.Canceled)
					{
						cancellationToken.ThrowIfCancellationRequested();
						await Task.Delay(100);

						if (DateTime.Now - lastDiagPrint > TimeSpan.FromSeconds(10))
						{
							var secsSince = DateTime.Now - lastProgressReceived;
							var msgsSincePost = (CitaviEngine.AblyClient?.UserChannelMessagesReceived ?? 0L) - msgsAtPost;
							DiagTrace($"Still waiting... TaskStatus={state}, SecsSinceLastProgress={secsSince.TotalSeconds:F1}, AblyState={AblyConnectivity.CurrentConnectivityState}, UserChannelState={CitaviEngine.AblyClient?.UserChannelState}, MsgsSincePost={msgsSincePost}");
							lastDiagPrint = DateTime.Now;
						}

						// Example: timeout 60000, last update at t=0. After t=60 s the grace
						// deadline is set about 30 s later. Any new update resets
						// lastProgressReceived and clears the deadline; otherwise TimeoutException
						// is thrown around t=90 s.
						if (timeout > 0 && lastProgressReceived.AddMilliseconds(timeout) < DateTime.Now)
						{
							if (lateAckGraceDeadline == null)
							{
								// First time we notice we've blown the window. Start the grace clock.
								lateAckGraceDeadline = DateTime.Now.AddMilliseconds(LateAckGraceMilliseconds);
								DiagTrace($"Cloud job went quiet for {timeout}ms; waiting up to {LateAckGraceMilliseconds}ms for a late terminal ack.", SeverityLevel.Warning, ("Method", Method), ("TaskStatus", state));
							}

							// The continue skips the else branch, so the deadline survives until
							// it expires.
							if (DateTime.Now < lateAckGraceDeadline.Value)
								continue;

							DiagTrace($"Cloud job timed out after {timeout}ms plus {LateAckGraceMilliseconds}ms grace with no terminal ack.", SeverityLevel.Warning, ("Method", Method), ("CurrentConnectivityState", AblyConnectivity.CurrentConnectivityState));
							throw new TimeoutException();
						}
						else
						{
							// New progress has resumed the clock; cancel any pending
							// late-ack grace.
							lateAckGraceDeadline = null;
						}
					}

					DiagTrace($"Loop exited with TaskStatus={state}");

					// RanToCompletion falls through to return the latest properties.
					switch (state)
					{
						case TaskStatus.Faulted:
						case TaskStatus.Canceled:
							var errorMessage = (string)null;
							jobProperties?.TryGetValue("ErrorMessage", out errorMessage);
							DiagTrace($"Cloud job faulted.", SeverityLevel.Warning, ("TaskStatus", state), ("ErrorMessage", errorMessage));
							throw Azure.CitaviWebJobException.FromProperties(jobProperties);
					}

					return jobProperties;
				}
				finally
				{
					// Runs on every exit path, so the callback stops updating this call's state.
					GenericSignalRCallbackFactory.Unregister(callbackId);
				}
			}
			catch (Exception ex) when (ex is OperationCanceledException || ex is TimeoutException)
			{
				// Created means the POST was never reached, and terminal states mean the job
				// already ended, so neither sends a cancel request.
				if (state == TaskStatus.WaitingForActivation || state == TaskStatus.Running)
				{
					if (controllerProperties.ContainsKey("ProjectKey"))
					{
						controllerProperties["JobId"] = jobId;
						// Uses its own 1-second token because the caller's token may already be
						// cancelled. Failures are swallowed so the original exception is rethrown.
						try { await Azure.CitaviWebApiClient.PostToCitaviApiAsJsonAsync<JObject>(Client, "cancelWorkerRoleJob", JObject.FromObject(controllerProperties), new CancellationTokenSource(1000).Token); }
						catch { }
					}
				}
				throw;
			}
		}

		#endregion
	}
}
