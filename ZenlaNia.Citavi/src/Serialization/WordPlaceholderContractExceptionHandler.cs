/*
 * Turns a Json.NET error event into warning-level telemetry, swallowing only one recognised
 * DLL-load failure and reporting every other error through the fallback flow.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.Serialization
{
	public static class WordPlaceholderContractExceptionHandler
	{
		public static void Validate(object sender, ErrorEventArgs args)
		{
			var telemetry = new GarretraExceptionTelemetry
			{
				Exception = args?.ErrorContext?.Error,
				SeverityLevel = SeverityLevel.Warning,
				Properties =
				{
					{ "sender", sender?.ToString() },
					{ "CurrentObject", args?.CurrentObject?.ToString() },
					{ "ErrorContext.Handled", args?.ErrorContext?.Handled.ToString() },
					{ "ErrorContext.OriginalObject", args?.ErrorContext?.OriginalObject?.ToString() },
					{ "ErrorContext.Path", args?.ErrorContext?.Path }
				}
			};

			// Requires the error to be raised at its originating object, so the same error
			// bubbling up through parent objects is not matched again.
			if (ReferenceEquals(args.CurrentObject, args.ErrorContext.OriginalObject) && args.ErrorContext.Error.Message.Contains("PDFNet.dll"))
			{
				// Marking it handled stops Json.NET from rethrowing, so serialization continues
				// past the failing member.
				args.ErrorContext.Handled = true;
				Telemetry.TrackException(telemetry, ExceptionFlow.Eat);
				return;
			}

			Telemetry.TrackException(telemetry, ExceptionFlow.Fallback);
		}
	}
}
