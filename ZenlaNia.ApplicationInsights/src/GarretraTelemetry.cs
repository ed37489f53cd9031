using System;
using System.Collections.Generic;

namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// Fields every item of the application's own record types shares. The property and measurement
	/// bags are created on first use, so an item that never had one converts with none.
	/// </summary>
	public abstract class GarretraTelemetry
	{
		internal IDictionary<string, string> _properties;
		internal IDictionary<string, double> _metrics;

		public string Sequence { get; set; }
		public DateTimeOffset TimeStamp { get; set; }

		public IDictionary<string, string> Properties => _properties ?? (_properties = new Dictionary<string, string>());
		public IDictionary<string, double> Metrics => _metrics ?? (_metrics = new Dictionary<string, double>());
	}
}
