/*
 * Exception record whose severity starts at Error and whose tracking starts at Automatic, so by
 * default it carries no ExceptionTracking property.
 */
using System;

namespace ZenlaNia.ApplicationInsights
{
	public class GarretraExceptionTelemetry : GarretraTelemetry
	{
		public Exception Exception { get; set; }
		public string Message { get; set; }
		public string ProblemId { get; set; }
		public SeverityLevel SeverityLevel { get; set; } = SeverityLevel.Error;
		public ExceptionTracking ExceptionTracking { get; set; }
	}
}
