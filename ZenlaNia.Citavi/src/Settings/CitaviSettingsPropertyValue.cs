/*
 * Holds one settings value in two linked forms, a live object and its serialized form, and
 * converts between them lazily. The first read of PropertyValue runs Deserialize. Deserialize
 * pulls SerializedValue, parses a string through GetObjectFromString or a byte array through
 * BinaryFormatter, and falls back to the property's default or a new instance when nothing usable
 * comes out. Writing PropertyValue marks the value dirty, so the next SerializedValue read
 * rebuilds the stored form through SerializePropertyValue and ConvertObjectToString.
 * RefreshDirtyState compares the current object with the stored form and the default to decide
 * whether anything really changed, sharing the dirty, Deserialized and UsingDefaultValue flags
 * with the other paths.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Serialization;

namespace ZenlaNia.Citavi.Settings
{
	/// <summery>
	/// Represents a setting property that has a value
	/// </summery>
	public class CitaviSettingsPropertyValue
	{
		///<summary>
		///Gets or sets the application wide default <see cref="JsonSerializerSettings"/> for the <see cref="CitaviSettings"/> class. Defaults to <see cref="CitaviSettingsContractResolver"/> and a custom <see cref="CitaviSettingsJsonConverter"/>.
		///</summary>
		public static JsonSerializerSettings JsonSettings => _jsonSettings.Value;

		/// <summary>
		/// Lazy builds the JSON settings once, on the first access to JsonSettings, and every
		/// instance without its own converter type reuses that single object.
		/// </summary>
		static System.Lazy<JsonSerializerSettings> _jsonSettings = new(() =>
		{
			return new JsonSerializerSettings
			{
				ContractResolver = new CitaviSettingsContractResolver(),
				ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
				Converters =
				{
					new CitaviSettingsJsonConverter(),
					new CitaviPropertyDescriptorConverter(),
					new CitaviSettingsVersionConverter()
				}
			};
		});

		/// <summary>
		/// Holds either text (String, Json or Xml) or a byte array from Binary mode, and
		/// Deserialize branches on which of the two it finds.
		/// </summary>
		private object _serializedValue;

		private object _value;
		private bool _isDirty;
		private volatile ReflectionPermission memberAccessPermission;
		private volatile ReflectionPermission restrictedMemberAccessPermission;

		internal CitaviSettingsPropertyValue(CitaviSettingsProperty property)
		{
			Property = property;
		}
		
		/// <summary>
		/// False until the first read or any write of PropertyValue; while false, the getter
		/// replaces _value with the result of Deserialize.
		/// </summary>
		internal bool Deserialized { get; private set; }

		/// <summary>
		/// Gets the settings property name that the value was constructed from.
		/// </summary>
		internal string Name => Property.Name;

		/// <summary>
		/// Returns whether the value has been changed.
		/// </summary>
		internal bool IsDirty
		{
			get => _isDirty;
			set => _isDirty = value;
		}
		/// <summary>
		/// Sets the <see cref="CitaviSettingsPropertyValue"/> <see cref="IsDirty"/> status to true.
		/// </summary>
		public void SetDirty() => _isDirty = true;
		/// <summary>
		/// Sets the <see cref="CitaviSettingsPropertyValue"/> <see cref="IsDirty"/> status to true.
		/// </summary>
		public void MarkDirty() => SetDirty();
		/// <summary>
		/// Sets the <see cref="CitaviSettingsPropertyValue"/> <see cref="IsDirty"/> status to false.
		/// </summary>
		public void SetClean() => _isDirty = false;
		/// <summary>
		/// Sets the <see cref="CitaviSettingsPropertyValue"/> <see cref="IsDirty"/> status to false.
		/// </summary>
		public void MarkClean() => SetClean();

		/// <summary>
		/// Gets whether the value represents a null object.
		/// </summary>
		internal bool IsNull => _value == null && _serializedValue == null;

		/// <summary>
		/// Gets the settings property the <see cref="CitaviSettingsPropertyValue"/> is based on.
		/// </summary>
		internal CitaviSettingsProperty Property { get; private set; }

		/// <summary>
		/// Gets or sets the property value.
		/// </summary>
		internal object PropertyValue
		{
			get
			{
				if (!Deserialized)
				{
					_value = Deserialize(Property.PropertyType);
					Deserialized = true;
				}

				// For example, a list taken from the default leaves UsingDefaultValue true inside
				// Deserialize, but this first read clears it, while an int or string default keeps
				// it true.
				if (_value != null
					&& !Property.PropertyType.IsPrimitive
					&& _value is not string
					&& _value is not DateTime)
				{ UsingDefaultValue = false; }

				return _value;
			}
			set
			{
				// Setting the value makes the next SerializedValue read re-serialize, and marking
				// it deserialized stops the getter from overwriting it with stored data.
				_value = value;
				IsDirty = true;
				Deserialized = true;
				UsingDefaultValue = false;
			}
		}
		/// <summary>
		/// Sets the value of the <see cref="CitaviSettingsPropertyValue"/>.
		/// </summary>
		/// <param name="value">The value to which to set the value.</param>
		public void SetPropertyValue(object value)
		{
			PropertyValue = value;
		}

		/// <summary>
		/// Gets or sets a serialized representation of the object whose settings the <see cref="CitaviSettingsPropertyValue"/> class represents.
		/// </summary>
		internal object SerializedValue
		{
			[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
			get
			{
				// While clean, the cached form is returned as it is; when dirty or nothing is
				// cached it is rebuilt from _value, so a null _value yields null, and reading does
				// not clear the dirty flag.
				if (!IsDirty && _serializedValue != null) { return _serializedValue; }

				_serializedValue = SerializePropertyValue();

				return _serializedValue;
			}
			[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
			set
			{
				// Storing serialized data marks the value clean but leaves Deserialized unchanged,
				// so it reaches PropertyValue only if the value has not yet been read or set.
				UsingDefaultValue = false;

				_serializedValue = value;
				IsDirty = false;
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="CitaviSettingsPropertyValue"/> contains the property's default value.
		/// </summary>
		internal bool UsingDefaultValue { get; private set; }

		private string ConvertObjectToString(object propValue, Type type, CitaviSettingsSerializeAs serializeAs)
		{
			// ProviderSpecific picks String for string and primitive types and Json for everything
			// else, so an int 42 becomes "42" and a list becomes JSON text.
			if (serializeAs == CitaviSettingsSerializeAs.ProviderSpecific)
			{
				if (type == typeof(string) || type.IsPrimitive) { serializeAs = CitaviSettingsSerializeAs.String; }
				else { serializeAs = CitaviSettingsSerializeAs.Json; }
			}

			try
			{
				switch (serializeAs)
				{
					case CitaviSettingsSerializeAs.Binary:

						using (var ms = new MemoryStream())
						{
							var bf = new BinaryFormatter();

							bf.Serialize(ms, propValue);
							return Convert.ToBase64String(ms.ToArray());
						}

					case CitaviSettingsSerializeAs.Json:

						// A per-property converter type is instantiated on each call and used
						// alone, without the shared JsonSettings.
						if (Property.JsonConverterType != null)
						{
							var converter = (JsonConverter)Activator.CreateInstance(Property.JsonConverterType);
							return JsonConvert.SerializeObject(propValue, Newtonsoft.Json.Formatting.None, new[] { converter });
						}

						return JsonConvert.SerializeObject(propValue, type, Newtonsoft.Json.Formatting.None, JsonSettings);

					case CitaviSettingsSerializeAs.String:

						var converter2 = TypeDescriptor.GetConverter(type);

						// The converter must work in both directions so GetObjectFromString can
						// read the text back, and the invariant culture keeps numbers and dates
						// independent of the current culture.
						if (converter2 != null
							&& converter2.CanConvertTo(typeof(string))
							&& converter2.CanConvertFrom(typeof(string)))
						{ return converter2.ConvertToInvariantString(propValue); }

						throw new ArgumentException("Unable_to_convert_type_to_string");

					case CitaviSettingsSerializeAs.Xml:

						var serializer2 = new XmlSerializer(type);

						using (var sw = new StringWriter(CultureInfo.InvariantCulture))
						{
							serializer2.Serialize(sw, propValue);
							return sw.ToString();
						}
				}
			}
			catch (System.Exception ex) { _ = ex; }

			// Any exception above, including the ArgumentException from String mode, ends here, so
			// callers receive null instead of an exception.
			return null;
		}
		private object Deserialize(Type type)
		{
			object deserialized = null;

			if (type == null) { type = Property.PropertyType; }

			// Reading SerializedValue re-serializes a dirty value first, so the form parsed below
			// reflects the latest object.
			_serializedValue = SerializedValue;

			if (_serializedValue != null)
			{
				try
				{
					// Anything that is not a string is cast to a byte array, matching what
					// SerializePropertyValue returns in Binary mode.
					if (_serializedValue is string s) { deserialized = GetObjectFromString(type, Property.SerializeAs, s); }
					else
					{
						using var ms = new MemoryStream((byte[])_serializedValue);
						var fm = new BinaryFormatter();
						deserialized = fm.Deserialize(ms);
					}
				}
				catch (System.Exception e)
				{
					// A failed parse is logged as a warning and marks the value dirty, so the next
					// SerializedValue read replaces the unreadable data with the fallback's
					// serialized form.
					Telemetry.TrackException(e, SeverityLevel.Warning, ExceptionFlow.Eat);
					IsDirty = true;
				}

				// A result of the wrong type counts as missing, so text that parses to a string
				// for an int property goes on to the default path.
				if (deserialized != null && !type.IsAssignableFrom(deserialized.GetType())) { deserialized = null; }
			}

			if (deserialized == null)
			{
				UsingDefaultValue = true;

				// No default, or a default whose text is "[null]", gives a zeroed instance for
				// value types (0 for an int) and null for reference types.
				if (Property.DefaultValue == null || Property.DefaultValue.ToString() == "[null]")
				{
					if (type.IsValueType)
					{
						return SecureCreateInstance(Property.PropertyType, null, false);
					}

					return null;
				}

				// A non-string default is used as it is, and a string default is parsed with the
				// property's SerializeAs; a parse failure or wrong result type throws here instead
				// of being swallowed.
				if (Property.DefaultValue is not string) { deserialized = Property.DefaultValue; }
				else
				{
					try { deserialized = GetObjectFromString(type, Property.SerializeAs, (string)Property.DefaultValue); }
					catch (System.Exception e1) { throw new System.ArgumentException("Could_not_create_from_default_value: " + e1.Message); }
				}

				if (deserialized != null && !type.IsAssignableFrom(deserialized.GetType())) { throw new System.ArgumentException("Could_not_create_from_default_value_2"); }
			}

			// The last fallback is an empty string for string properties; for other types it is a
			// new instance from the public parameterless constructor, or null if construction
			// fails.
			if (deserialized == null)
			{
				if (type == typeof(string)) { deserialized = string.Empty; }
				else
				{
					try { deserialized = SecureCreateInstance(type, null, false); }
					catch { }
				}
			}

			return deserialized;
		}

		internal void RefreshDirtyState(bool skipIfDirty = true)
		{
			// With skipIfDirty set, a dirty value stays dirty; only properties flagged
			// IsZenlaNiaType or of a non-primitive type are compared, and other values keep their
			// flag.
			if (IsDirty && skipIfDirty) { return; }

			//Types that aren't primitives should be computed.
			if (Property.IsZenlaNiaType || !Property.PropertyType.IsPrimitive)
			{
				//Optimization: If both the value and default value are null they are equal.
				if (Property.DefaultValue == _value && Property.DefaultValue == _serializedValue)
				{
					// These are reference comparisons, so this branch is taken when the default,
					// the object and the stored form are all null or all the same instance.
					IsDirty = false;
					return;
				}
				else if (Property.DefaultValue != null &&
					Property.DefaultValue.Equals(_value) &&
					Property.DefaultValue == _serializedValue)
				{
					IsDirty = false;
					return;
				}
				else
				{
					// Otherwise the current object is serialized afresh and compared with the
					// stored form.
					var newSerializedValue = SerializePropertyValue();

					//If both are null then there is NO need to serialize anything.
					if (newSerializedValue == null)
					{
						// A null new form against a stored empty string counts as unchanged.
						if (_serializedValue?.ToString() == string.Empty)
						{
							IsDirty = false;
							return;
						}
					}

					// object.Equals compares strings by content, so two JSON texts with the same
					// characters count as equal.
					var objectIsTheSame = object.Equals(newSerializedValue, _serializedValue);

					if (!objectIsTheSame)
					{
						// For example, a stored "{}" against a new "{\"A\":1}" marks the value
						// dirty, and the new text replaces the cached one so SerializedValue
						// returns it.
						IsDirty = !IsNull && (_serializedValue != null || newSerializedValue != null);
						_serializedValue = newSerializedValue;
					}
					else
					{
						IsDirty = false;
					}
				}
			}
		}

		private object SerializePropertyValue()
		{
			if (_value is null) { return null; }

			// Modes other than Binary produce text through ConvertObjectToString, which can be
			// null on failure; Binary yields a raw byte array.
			if (Property.SerializeAs != CitaviSettingsSerializeAs.Binary)
			{
				return ConvertObjectToString(_value, Property.PropertyType, Property.SerializeAs);
			}

			using var ms = new MemoryStream();
			var fm = new BinaryFormatter();
			fm.Serialize(ms, _value);

			return ms.ToArray();
		}

		/// <summary>
		/// Returns the settings property name that the <see cref="CitaviSettingsPropertyValue"/> represents.
		/// </summary>
		/// <returns>The name of the <see cref="CitaviSettingsProperty"/> represented by the <see cref="CitaviSettingsPropertyValue"/> <see cref="Object"/>.</returns>
		public override string ToString()
		{
			return Property.Name;
		}

		private object SecureCreateInstance(Type type, object[] args, bool allowNonPublic)
		{
			if (type == null) { throw new ArgumentNullException(nameof(type)); }

			// Only public instance constructors are searched unless allowNonPublic is set, and
			// every call in this class passes false; with null args this is the parameterless
			// constructor.
			var bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance;

			// For a type that is not visible, the member access permission is demanded first, and
			// DemandReflectionAccess swallows a SecurityException from that demand.
			if (!type.IsVisible) { DemandReflectionAccess(type); }
			else if (allowNonPublic && !HasReflectionPermission(type)) { allowNonPublic = false; }

			if (allowNonPublic) { bindingFlags |= BindingFlags.NonPublic; }

			return Activator.CreateInstance(type, bindingFlags, null, args, null);
		}

		private ReflectionPermission MemberAccessPermission
		{
			get
			{
				// The permission is created on first use and cached in a volatile field; if two
				// threads race on the first call, each may create one and the last write is kept.
				if (memberAccessPermission is null)
				{
					memberAccessPermission = new ReflectionPermission(ReflectionPermissionFlag.MemberAccess);
				}

				return memberAccessPermission;
			}
		}

		private void DemandReflectionAccess(Type type)
		{
			try { MemberAccessPermission.Demand(); }
			catch (SecurityException) { }
		}

		private object GetObjectFromString(Type type, CitaviSettingsSerializeAs serializeAs, string attValue)
		{
			if (type == typeof(string))
			{
				// For string targets, empty text or String mode returns the text unchanged, so ""
				// stays "" rather than becoming null.
				if (attValue == null || attValue.Length < 1 || serializeAs == CitaviSettingsSerializeAs.String) { return attValue; }
			}

			// For other types, null or empty text means no value, and Deserialize then falls back
			// to the default.
			if (attValue == null || attValue.Length < 1) { return null; }

			object obj;

			switch (serializeAs)
			{
				case CitaviSettingsSerializeAs.Binary:

					// Binary text is Base64-decoded first, and the stream is closed in finally
					// even if deserialization throws.
					var buffer = Convert.FromBase64String(attValue);
					MemoryStream ms = null;

					try
					{
						ms = new MemoryStream(buffer);
						obj = new BinaryFormatter().Deserialize(ms);
					}
					finally { ms?.Close(); }

					break;

				case CitaviSettingsSerializeAs.Json:
					// Json reading matches ConvertObjectToString: the per-property converter alone
					// if one is set, otherwise the shared JsonSettings.
					if (Property.JsonConverterType != null)
					{
						var jsonConverter = (JsonConverter)Activator.CreateInstance(Property.JsonConverterType);
						return JsonConvert.DeserializeObject(attValue, type, jsonConverter);
					}
					return JsonConvert.DeserializeObject(attValue, type, JsonSettings);

				case CitaviSettingsSerializeAs.Xml:

					using (var reader = new StringReader(attValue))
					{
						var serializer = new XmlSerializer(type);
						obj = serializer.Deserialize(reader);
					}

					break;

				case CitaviSettingsSerializeAs.String:

					// The invariant culture means "1.5" reads as 1.5 for a double whatever the
					// current culture is.
					var converter = TypeDescriptor.GetConverter(type);

					if (converter != null
						&& converter.CanConvertTo(typeof(string))
						&& converter.CanConvertFrom(typeof(string)))
					{ return converter.ConvertFromInvariantString(attValue); }

					throw new ArgumentException("Unable_to_convert_type_from_string");

				// Any other mode, including ProviderSpecific, yields null here.
				default: return null;
			}

			return obj;
		}
		private ReflectionPermission RestrictedMemberAccessPermission
		{
			get
			{
				if (restrictedMemberAccessPermission is null)
				{
					restrictedMemberAccessPermission = new ReflectionPermission(ReflectionPermissionFlag.RestrictedMemberAccess);
				}

				return restrictedMemberAccessPermission;
			}
		}

		private bool HasReflectionPermission(Type type)
		{
			try
			{
				DemandReflectionAccess(type);
				return true;
			}
			catch (SecurityException) { }

			return false;
		}
	}
}
