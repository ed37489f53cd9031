/*
 * Stores which additional reference fields show on the reference tab, and whether fields that hold
 * values are shown automatically. The field list is persisted as property ids, and a list of
 * descriptors built from those ids is cached on first use. LoadXml and SetFieldProperties rebuild
 * that cache and then write the ids back, so both forms stay in step. Callers get a copy of the
 * list, so changes go through SetFieldProperties, which also raises a settings-changed notice.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Newtonsoft.Json;

using ProductResources = ZenlaNia.Citavi.Shell.Properties.Resources;

namespace ZenlaNia.Citavi.Settings
{
	public class ReferenceTabFieldSettings : CitaviSettingsBase
	{
		/// <summary>
		/// Descriptor cache, null until the first read or until LoadXml fills it.
		/// </summary>
		private List<ReferencePropertyDescriptor> _fieldProperties;

		public ReferenceTabFieldSettings(CitaviSettingsProvider provider) : base(provider)
		{
		}

		[DataMember, DefaultValue(true)]
		public bool AutoShowFieldsWithValues
		{
			get => GetValue<bool>();
			set
			{
				if (!SetValue(value)) return;
				Program.OnSettingsChanged(this, "ReferenceTabFields");
			}
		}

		/// <summary>
		/// Serialized as enum names through StringEnumConverter rather than as numbers.
		/// </summary>
		[DataMember, JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		private List<ReferencePropertyId> FieldPropertyIds { get => GetValueOrCreateInstance<List<ReferencePropertyId>>(); set => SetValue(value); }

		private List<ReferencePropertyDescriptor> FieldProperties
		{
			get
			{
				if (_fieldProperties == null)
				{
					_fieldProperties = new List<ReferencePropertyDescriptor>();
					foreach (var fieldPropertyId in FieldPropertyIds)
					{
						_fieldProperties.Add(ReferencePropertyDescriptor.GetPropertyDescriptor(fieldPropertyId));
					}
				}
				return _fieldProperties;
			}
		}

		/// <summary>
		/// Returns a copy, so edits to the result do not touch the cache.
		/// </summary>
		public List<ReferencePropertyDescriptor> GetFieldProperties() => FieldProperties.ToList();
		
		internal void LoadXml(XmlReader r, Version version)
		{
			// LoadXml replaces the cache with a fresh list instead of adding to what is already
			// there.
			_fieldProperties = new List<ReferencePropertyDescriptor>();
			while (XmlReaderUtility.ReadToElement(r))
			{
				try
				{
					switch (r.Name)
					{
						case "AutoShowFieldsWithValues":
							AutoShowFieldsWithValues = r.ReadElementContentAsBoolean();
							break;

						case "FieldProperty":
							_fieldProperties.Add(ReferencePropertyDescriptor.GetPropertyDescriptor(r.ReadElementContentAsString()));
							break;

						default:
							break;
					}
				}
				catch (Exception e)
				{
					// An element that fails to read is logged, and the loop moves on.
					ApplicationInsights.Telemetry.TrackException(e, ApplicationInsights.SeverityLevel.Error, ApplicationInsights.ExceptionFlow.Misc, ("Description", "Error while reading ReferenceTabFieldSettings"));
				}
			}

			// The ids are written back once, at the end, so the stored list matches the
			// descriptors read.
			FieldPropertyIds = _fieldProperties.Select(item => item.PropertyId).ToList();
		}

		public void SetFieldProperties(IList<ReferencePropertyDescriptor> fieldProperties) => SetFieldProperties(fieldProperties, null);

		public void SetFieldProperties(IList<ReferencePropertyDescriptor> fieldProperties, bool autoShowFieldsWithValues) => SetFieldProperties(fieldProperties, (bool?)autoShowFieldsWithValues);

		private void SetFieldProperties(IList<ReferencePropertyDescriptor> fieldProperties, bool? autoShowFieldsWithValues)
		{
			FieldProperties.Clear();
			IEnumerable<ReferencePropertyDescriptor> validAdditionalProperties = ReferencePropertyDescriptor.GetPropertyDescriptors().Where(property => property.IsAdditionalField);

			foreach (var property in fieldProperties)
			{
				// Keeps only additional fields and drops duplicates. Example: given [A, B, A],
				// where B is not an additional field, the list becomes [A].
				if (validAdditionalProperties.Contains(property) && !FieldProperties.Contains(property)) FieldProperties.Add(property);
			}

			if (autoShowFieldsWithValues.HasValue) AutoShowFieldsWithValues = autoShowFieldsWithValues.Value;

			// The FieldProperties getter used above has already filled _fieldProperties, so the
			// field can be read directly here.
			FieldPropertyIds = _fieldProperties.Select(item => item.PropertyId).ToList();

			// Raised on every call, even when nothing changed.
			Program.OnSettingsChanged(this, "ReferenceTabFields");
		}
	}
}
