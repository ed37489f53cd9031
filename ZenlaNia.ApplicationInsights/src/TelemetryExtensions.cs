/*
 * Converts this library's Garretra telemetry objects to and from the Application Insights SDK's
 * DataContracts types, so callers can hand them to the SDK or read SDK objects back. Each
 * ToMsTelemetry overload builds a new SDK object from the source's scalar fields. It then copies
 * the metric and property dictionaries entry by entry, reading the source's _metrics and
 * _properties backing fields and skipping whichever is null. ToGarretraTelemetry goes the other
 * way for dependency telemetry. It reads the SDK's public Metrics and Properties collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.ApplicationInsights.DataContracts;

namespace ZenlaNia.ApplicationInsights
{
	internal static class TelemetryExtensions
	{
		/// <summary>
		/// Copies each scalar field by name; the source spells its time field TimeStamp while the
		/// SDK uses Timestamp, so those two are paired by hand here and in each overload below.
		/// </summary>
		public static DependencyTelemetry ToMsTelemetry(this GarretraDependencyTelemetry telemetry)
		{
			DependencyTelemetry msTelemetry = new DependencyTelemetry()
			{
				Data = telemetry.Data,
				Duration = telemetry.Duration,
				Id = telemetry.Id,
				Name = telemetry.Name,
				ResultCode = telemetry.ResultCode,
				Sequence = telemetry.Sequence,
				Success = telemetry.Success,
				Target = telemetry.Target,
				Timestamp = telemetry.TimeStamp,
				Type = telemetry.Type
			};

			// A null backing field means the source holds no metrics, so the loop is skipped and
			// the SDK object keeps its own collection as built. Entries go in through the indexer,
			// so a key already present in the target is overwritten rather than throwing.
			if (telemetry._metrics != null)
			{
				foreach (KeyValuePair<string,double> metric in telemetry._metrics)
				{
					msTelemetry.Metrics[metric.Key] = metric.Value;
				}
			}

			if (telemetry._properties != null)
			{
				foreach (KeyValuePair<string, string> property in telemetry._properties)
				{
					msTelemetry.Properties[property.Key] = property.Value;
				}
			}

			return msTelemetry;
		}

		/// <summary>
		/// Unlike the other overloads, the message is derived rather than copied straight across.
		/// </summary>
		public static ExceptionTelemetry ToMsTelemetry(this GarretraExceptionTelemetry telemetry)
		{
			ExceptionTelemetry msTelemetry = new ExceptionTelemetry()
			{
				Exception = telemetry.Exception,
				Message = string.IsNullOrEmpty(telemetry.Message) ? telemetry.Exception?.Message : telemetry.Message,
				ProblemId = telemetry.ProblemId,
				Sequence = telemetry.Sequence,
				SeverityLevel = (Microsoft.ApplicationInsights.DataContracts.SeverityLevel?)telemetry.SeverityLevel,
				Timestamp = telemetry.TimeStamp
			};

			if (telemetry._metrics != null)
			{
				foreach (KeyValuePair<string, double> metric in telemetry._metrics)
				{
					msTelemetry.Metrics[metric.Key] = metric.Value;
				}
			}

			if (telemetry._properties != null)
			{
				foreach (KeyValuePair<string, string> property in telemetry._properties)
				{
					msTelemetry.Properties[property.Key] = property.Value;
				}
			}

			return msTelemetry;
		}

		public static MetricTelemetry ToMsTelemetry(this GarretraMetricTelemetry telemetry)
		{
			MetricTelemetry msTelemetry = new MetricTelemetry()
			{
				Count = telemetry.Count,
				Max = telemetry.Max,
				Min = telemetry.Min,
				Name = telemetry.Name,
				Sequence = telemetry.Sequence,
				StandardDeviation = telemetry.StandardDeviation,
				Sum = telemetry.Sum,
				Timestamp = telemetry.TimeStamp,
			};

			// Only the properties dictionary is carried over for metric telemetry; the aggregate
			// fields above carry the measured values.
			if (telemetry._properties != null)
			{
				foreach (KeyValuePair<string, string> property in telemetry._properties)
				{
					msTelemetry.Properties[property.Key] = property.Value;
				}
			}

			return msTelemetry;
		}

		public static TraceTelemetry ToMsTelemetry(this GarretraTraceTelemetry telemetry)
		{
			TraceTelemetry msTelemetry = new TraceTelemetry()
			{
				Message = telemetry.Message,
				Sequence = telemetry.Sequence,
				SeverityLevel = (Microsoft.ApplicationInsights.DataContracts.SeverityLevel?)telemetry.SeverityLevel,
				Timestamp = telemetry.TimeStamp,
			};

			if (telemetry._properties != null)
			{
				foreach (KeyValuePair<string, string> property in telemetry._properties)
				{
					msTelemetry.Properties[property.Key] = property.Value;
				}
			}

			return msTelemetry;
		}

		public static EventTelemetry ToMsTelemetry(this GarretraEventTelemetry telemetry)
		{
			// Only name, sequence and timestamp are scalar fields here; everything else about the
			// event travels in the two dictionaries copied below.
			EventTelemetry msTelemetry = new EventTelemetry()
			{
				Name = telemetry.Name,
				Sequence = telemetry.Sequence,
				Timestamp = telemetry.TimeStamp,
			};

			if (telemetry._metrics != null)
			{
				foreach (KeyValuePair<string, double> metric in telemetry._metrics)
				{
					msTelemetry.Metrics[metric.Key] = metric.Value;
				}
			}

			if (telemetry._properties != null)
			{
				foreach (KeyValuePair<string, string> property in telemetry._properties)
				{
					msTelemetry.Properties[property.Key] = property.Value;
				}
			}

			return msTelemetry;
		}

		public static PageViewTelemetry ToMsTelemetry(this GarretraPageViewTelemetry telemetry)
		{
			PageViewTelemetry msTelemetry = new PageViewTelemetry()
			{
				Duration = telemetry.Duration,
				Id = telemetry.Id,
				Name = telemetry.Name,
				Sequence = telemetry.Sequence,
				Timestamp = telemetry.TimeStamp,
				Url = telemetry.Url
			};

			if (telemetry._metrics != null)
			{
				foreach (KeyValuePair<string, double> metric in telemetry._metrics)
				{
					msTelemetry.Metrics[metric.Key] = metric.Value;
				}
			}

			if (telemetry._properties != null)
			{
				foreach (KeyValuePair<string, string> property in telemetry._properties)
				{
					msTelemetry.Properties[property.Key] = property.Value;
				}
			}

			return msTelemetry;
		}

		public static RequestTelemetry ToMsTelemetry(this GarretraRequestTelemetry telemetry)
		{
			RequestTelemetry msTelemetry = new RequestTelemetry()
			{
				Duration = telemetry.Duration,
				Id = telemetry.Id,
				Name = telemetry.Name,
				ResponseCode = telemetry.ResponseCode,
				Sequence = telemetry.Sequence,
				Source = telemetry.Source,
				Success = telemetry.Success,
				Timestamp = telemetry.TimeStamp,
				Url = telemetry.Url
			};

			if (telemetry._metrics != null)
			{
				foreach (KeyValuePair<string, double> metric in telemetry._metrics)
				{
					msTelemetry.Metrics[metric.Key] = metric.Value;
				}
			}

			if (telemetry._properties != null)
			{
				foreach (KeyValuePair<string, string> property in telemetry._properties)
				{
					msTelemetry.Properties[property.Key] = property.Value;
				}
			}

			return msTelemetry;
		}

		/// <summary>
		/// This is the inverse of the dependency overload above and maps the same ten scalar fields
		/// in the opposite direction.
		/// </summary>
		public static GarretraDependencyTelemetry ToGarretraTelemetry(this DependencyTelemetry telemetry)
		{
			GarretraDependencyTelemetry garretraTelemetry = new GarretraDependencyTelemetry()
			{
				Data = telemetry.Data,
				Duration = telemetry.Duration,
				Id = telemetry.Id,
				Name = telemetry.Name,
				ResultCode = telemetry.ResultCode,
				Sequence = telemetry.Sequence,
				Success = telemetry.Success,
				Target = telemetry.Target,
				TimeStamp = telemetry.Timestamp,
				Type = telemetry.Type

			};

			// The SDK's Metrics and Properties are enumerated without a null check. Entries are
			// written through the new object's public Metrics and Properties, not its backing
			// fields, and the indexer replaces any duplicate key.
			foreach (KeyValuePair<string, double> metric in telemetry.Metrics)
			{
				garretraTelemetry.Metrics[metric.Key] = metric.Value;
			}

			foreach (KeyValuePair<string, string> property in telemetry.Properties)
			{
				garretraTelemetry.Properties[property.Key] = property.Value;
			}

			return garretraTelemetry;

		}
	}
}
