using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using ZenlaNia.ApplicationInsights;
using System.Threading.Tasks;
using System.Configuration;
using System.ComponentModel;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Liefert die Basisfunktionalität für Settingsklassen.
	/// </summary>
	public abstract class CitaviSettingsBase : IEquatable<CitaviSettingsBase>
	{
		#region Properties

		/// <summary>
		/// Gibt an, ob über das Ändern von Eigenschaften der allgemeine Eigenschaften-Änderungs-Broadcast getriggert werden soll.
		/// </summary>
		protected bool BroadcastOnPropertyChanged { get; set; } = true;

		#endregion

		#region Methods

		#region OnEvents

		/// <summary>
		/// Löst entsprechende Events aus.
		/// </summary>
		/// <param name="sender">Der Auslöser</param>
		/// <param name="e">Die Ereignis Argumenten</param>
		protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Return Directly if events are muted
			if (SuspendEvents) { return; }

			try
			{
				if (_onPropertyChanged != null)
					Environment.SendEvent(d =>
					{
						_onPropertyChanged.Invoke(this, e);
					});

				// Only dirty CloudSync values trigger a save, and only while broadcasting is on.
				// The save runs with isCloudSync true and is not awaited, so it continues in the
				// background after the change event has been queued.
				if (BroadcastOnPropertyChanged && PropertyValues.Where(item => item.IsDirty && item.Property.CloudSync).ToList().Any())
					SaveAsync(false, CancellationToken.None, true);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// Löst entsprechende Events aus.
		/// </summary>
		/// <param name="propertyName">Der Name der Eigenschaft, die Geändert wurde</param>
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) => OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName));

		/// <summary>
		/// Löst entsprechende Events aus.
		/// </summary>
		/// <param name="sender">Der Auslöser</param>
		/// <param name="e">Die Ereignis Argumenten</param>
		protected virtual void OnSettingChanging(object sender, SettingChangingEventArgs e)
		{
			// Return Directly if events are muted
			if (SuspendEvents) { return; }

			if (_onSettingChanging != null)
				Environment.SendEvent(d =>
				{
					_onSettingChanging.Invoke(this, e);
				});
		}

		/// <summary>
		/// Löst entsprechende Events aus.
		/// </summary>
		/// <param name="sender">Der Auslöser</param>
		/// <param name="e">Die Ereignis Argumenten</param>
		protected virtual void OnSettingsLoaded(object sender, SettingsLoadedEventArgs e)
		{
			// Return Directly if events are muted
			if (SuspendEvents) { return; }

			if (_onSettingsLoaded != null)
				Environment.SendEvent(d =>
				{
					_onSettingsLoaded.Invoke(this, e);
				});
		}

		/// <summary>
		/// Löst entsprechende Events aus.
		/// </summary>
		/// <param name="sender">Der Auslöser</param>
		/// <param name="e">Die Ereignis Argumenten</param>
		protected virtual void OnSettingsLoading(object sender, EventArgs e)
		{
			// Return Directly if events are muted
			if (SuspendEvents) { return; }

			if (_onSettingsLoading != null)
				_onSettingsLoading.Invoke(this, e);
		}

		/// <summary>
		/// Löst entsprechende Events aus.
		/// </summary>
		/// <param name="sender">Der Auslöser</param>
		/// <param name="e">Die Ereignis Argumenten</param>
		protected virtual void OnSettingsSaved(object sender, SettingsSavedEventArgs e)
		{
			// Return Directly if events are muted
			if (SuspendEvents) { return; }

			if (_onSettingsSaved != null)
				Environment.SendEvent(d =>
				{
					_onSettingsSaved(this, e);
				});
		}

		/// <summary>
		/// Löst entsprechende Events aus.
		/// </summary>
		/// <param name="sender">Der Auslöser</param>
		/// <param name="e">Die Ereignis Argumenten</param>
		protected virtual void OnSettingsSaving(object sender, EventArgs e)
		{
			// Return Directly if events are muted
			if (SuspendEvents) { return; }

			if (_onSettingsSaving != null)
				_onSettingsSaving.Invoke(this, e);
		}

		#endregion

		#endregion
		#region CitaviSettingsBase

		public CitaviSettingsBase(CitaviSettingsProvider provider) =>
			Provider = provider;

		CitaviSettingsPropertyValueCollection _propertyValues = new CitaviSettingsPropertyValueCollection();
		object _lockObj = new object();

		/// <summary>
		/// Schaltet das Eigenschaften-Änderungs-Broadcast aller Einstellungsklassen ein.
		/// </summary>
		internal void ResumeBroadcasting() => BroadcastOnPropertyChanged = true;

		/// <summary>
		/// Schaltet das Eigenschaften-Änderungs-Broadcast aller Einstellungsklassen ab.
		/// </summary>
		internal void SuspendBroadcasting() => BroadcastOnPropertyChanged = false;

		/// <summary>
		/// Gibt an, oder legt fest mit welchem Schlüssel auszulesen ist.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal string SettingsKey { get; private set; }

		/// <summary>
		/// Listet alle Einstellungen/Eigenschaften, welche diese Klasse enthält.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		internal CitaviSettingsPropertyCollection Properties
		{
			get
			{
				if (_properties == null)
				{
					_properties = new CitaviSettingsPropertyCollection();
					EnsureInitialized();
				}

				return _properties;
			}
		}


		/// <summary>
		/// Gibt an, oder setzt den Anbieter/Provider mit welchem Schlüssel auszulesen ist.
		/// </summary>
		internal CitaviSettingsProvider Provider { get; private set; }

		/// <summary>
		/// Listet alle Einstellungswerte, welche diese Klasse enthält.
		/// </summary>
		internal CitaviSettingsPropertyValueCollection PropertyValues
		{
			get { return _propertyValues; }
		}

		/// <summary>
		/// Gibt eine Auflistung mit dem Einstellungswert dieser Einstellungs-Instanz zurück.
		/// </summary>
		public CitaviSettingsPropertyValueCollection GetCitaviSettingsPropertyValueCollection
		{
			get { return _propertyValues; }
		}

		/// <summary>
		/// Gibt an, ob Events für diese Instanz ausgesetzt werden sollen.
		/// </summary>
		protected bool SuspendEvents { get; set; }

		#region Methods

		/// <summary>
		/// Gibt einen bestimmten Eigenschaftswert zurück, oder legt einen bestimmten Eigenschaftswert als neuen Wert fest.                
		/// </summary>
		/// <param name="propertyName">The name of the setting to read or write.</param>
		public object this[string propertyName]
		{
			get { return GetPropertyValue(propertyName); }
			set
			{
				var eventArgs = new SettingChangingEventArgs(propertyName, this.SettingsKey, this.SettingsKey, value, false);
				OnSettingChanging(this, eventArgs);
				if (!eventArgs.Cancel)
					this.SetPropertyValue(propertyName, value);
			}
		}

		#endregion

		#region ApplyBroadcastChanges

		/// <summary>
		/// Überträgt alle geänderten Werte dieser Instanz zum zugewiesenen Anbieter/Provider.
		/// </summary>
		internal void ApplyBroadcastChanges(List<string> propertyNames)
		{
			try
			{
				// Broadcasting is off while values pulled from the store are applied, so reading
				// them back cannot start another cloud save from OnPropertyChanged. The finally
				// block turns it back on even when the read throws.
				BroadcastOnPropertyChanged = false;

				// KnownProjects is never refreshed from a broadcast. Only known CloudSync
				// properties whose local value is not loaded or not dirty are re-read, so unsaved
				// local edits win over incoming changes. Unknown names map to null and are
				// dropped.
				var globalSettingsToUpdate = propertyNames.Where(prop => prop != nameof(GeneralSettings.KnownProjects)).Select(prop => Properties[prop]).Where(prop => prop != null && prop.CloudSync && (PropertyValues[prop.Name] == null || !PropertyValues[prop.Name].IsDirty)).ToArray();
				Telemetry.TrackTrace($"Broadcast: {propertyNames.ToString(";")}");
				if (globalSettingsToUpdate.Length != 0)
					Provider.ReadProperties(this, globalSettingsToUpdate);
			}
			finally
			{
				BroadcastOnPropertyChanged = true;
			}
		}

		#endregion

		#region CreateSetting

		/// <summary>
		/// Erzeugt eine neue Einstellung für die aktuelle Instanz.
		/// </summary>
		CitaviSettingsProperty CreateSetting(PropertyInfo propInfo, CitaviSettingsAttribute classAttribute)
		{
			try
			{
				// Only DataMember Properties are generating CitaviSettingsProperties
				if (propInfo.GetCustomAttribute<DataMemberAttribute>() == null)
					return null;

				object[] attributes = propInfo.GetCustomAttributes(false);
				if (attributes == null || attributes.Count() == 0) { return null; }

				CitaviSettingsProperty citaviSettingsProperty = new CitaviSettingsProperty(propInfo.Name, SettingsKey, propInfo);
				citaviSettingsProperty.PropertyType = propInfo.PropertyType;
				if (citaviSettingsProperty.PropertyType.Namespace.IndexOf("ZenlaNia") != -1)
					citaviSettingsProperty.IsZenlaNiaType = true;

				// In a unit-test hosting environment, cloud sync and broadcasting are off unless
				// CloudBroadcastUnitTest is "1". Any property created without sync also switches
				// broadcasting off for the whole instance, and nothing here switches it back on.
				if (StringComparer.OrdinalIgnoreCase.Equals(ConfigurationManager.AppSettings["HostingEnvironment"], "UnitTest") && ConfigurationManager.AppSettings["CloudBroadcastUnitTest"] != "1")
				{
					BroadcastOnPropertyChanged = false;
					citaviSettingsProperty.CloudSync = false;
				}
				else if (classAttribute != null)
				{
					citaviSettingsProperty.CloudSync = classAttribute.CloudSync;
					if (!citaviSettingsProperty.CloudSync)
						BroadcastOnPropertyChanged = false;
				}
				else
				{
					citaviSettingsProperty.CloudSync = false;
					BroadcastOnPropertyChanged = false;
				}

				for (int c = 0; c < attributes.Length; c++)
				{
					if (attributes[c] is Attribute attrib)
					{
						if (attrib is DefaultValueAttribute)
							citaviSettingsProperty.DefaultValue = ((DefaultValueAttribute)attrib).Value;

						if (attrib is CitaviSettingsPropertyAttribute)
						{
							// A property-level CloudSync value overrides the class-level one only
							// when it is set. When it is null, the class or test-environment
							// decision stays.
							if (((CitaviSettingsPropertyAttribute)attrib).CloudSync.HasValue)
								citaviSettingsProperty.CloudSync = ((CitaviSettingsPropertyAttribute)attrib).CloudSync.Value;
							citaviSettingsProperty.KeyFormat = ((CitaviSettingsPropertyAttribute)attrib).KeyFormat;
							citaviSettingsProperty.DesktopOnly = ((CitaviSettingsPropertyAttribute)attrib).DesktopOnly;
							citaviSettingsProperty.DesktopUserSpecific = ((CitaviSettingsPropertyAttribute)attrib).DesktopUserSpecific;
						}

						if (attrib is JsonConverterAttribute)
							citaviSettingsProperty.JsonConverterType = ((JsonConverterAttribute)attrib).ConverterType;

						// This runs for every attribute, after the property attribute is handled,
						// so a class attribute always overwrites the property's
						// DesktopUserSpecific.
						if (classAttribute != null)
							citaviSettingsProperty.DesktopUserSpecific = classAttribute.DesktopUserSpecific;
					}
				}

				// Value types without a DefaultValue get their zero value, for example 0 for int
				// and false for bool, so a reset never writes null into a non-nullable property.
				if (citaviSettingsProperty.DefaultValue == null && citaviSettingsProperty.PropertyType.IsValueType)
					citaviSettingsProperty.DefaultValue = Activator.CreateInstance(citaviSettingsProperty.PropertyType);

				// Determine Serialization Method
				citaviSettingsProperty.SerializeAs = GetSerializeAs(citaviSettingsProperty.PropertyType);
				citaviSettingsProperty.Provider = Provider;
				citaviSettingsProperty.SettingVersion = Version;
				return citaviSettingsProperty;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			return null;
		}

		#endregion

		#region EnsureInitialized

		internal void EnsureInitialized()
		{
			// The flag is set before the properties are built, so a second caller that arrives
			// meanwhile returns early and may see a partly filled collection.
			if (_initialized)
				return; // Thread safety failure possible, but unlikely.

			_initialized = true;

			var type = GetType();

			// The settings key is the runtime type name, so two settings classes with the same
			// name in different namespaces share one key.
			SettingsKey = type.Name;

			PropertyInfo[] allProps = SettingsFilter(type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
			CitaviSettingsAttribute classLevelAttribute = null;
			object[] unknownAttribs = type.GetCustomAttributes(false);

			if (unknownAttribs != null)
				foreach (object attrib in unknownAttribs)
					// Is it a CitaviSettings Attribute?
					if (attrib is CitaviSettingsAttribute)
						classLevelAttribute = (CitaviSettingsAttribute)attrib;

			if (_properties == null)
				_properties = new CitaviSettingsPropertyCollection();

			for (int i = 0; i < allProps.Length; i++)
			{
				CitaviSettingsProperty prop = CreateSetting(allProps[i], classLevelAttribute);
				if (prop != null)
					_properties.Add(prop);
			}
		}

		#endregion
		#region public

		#region GetChanges

		/// <summary>
		/// Enumeriert alle mit der aktuellen Einstellungen unterschiedlichen Einstellungen.
		/// </summary>
		/// <param name="other">Eine andere Einstellungs-Instanz</param>
		public IEnumerable<CitaviSettingsProperty> GetChanges(CitaviSettingsBase other)
		{
			foreach (CitaviSettingsProperty prop in this.Properties)
			{
				CitaviSettingsProperty leftSetting = this.Properties[prop.Name];
				CitaviSettingsProperty rightSetting = other.Properties[prop.Name];

				// A property present on only one side counts as a change without comparing values.
				if (leftSetting != null && rightSetting == null || leftSetting == null && rightSetting != null)
				{
					yield return prop;
					continue;
				}

				// Equality of values
				object leftValue = prop.PropertyInfo.GetValue(this);
				object rightValue = other.Properties[prop.Name].PropertyInfo.GetValue(other);

				// Skip if both values are null
				if (leftValue == null && rightValue == null)
					continue;

				// Skip if both values are equal
				if (leftValue == rightValue)
					continue;

				leftValue = GetPropertyValue(prop.Name);
				rightValue = other.GetPropertyValue(prop.Name);

				// Skip if both values are null
				if (leftValue == null && rightValue == null)
					continue;

				// Skip if both values are equal
				if (leftValue == rightValue)
					continue;

				// Missing value-type values are treated as their zero value, so an unloaded int
				// compares equal to a stored 0.
				object leftPropertyValue = PropertyValues[prop.Name].PropertyValue;
				if (leftPropertyValue == null && prop.PropertyType.IsValueType) { leftPropertyValue = Activator.CreateInstance(prop.PropertyType); }

				object rightPropertyValue = other.PropertyValues[prop.Name].PropertyValue;
				if (rightPropertyValue == null && prop.PropertyType.IsValueType) { rightPropertyValue = Activator.CreateInstance(prop.PropertyType); }

				// Skip if both values are null
				if (leftPropertyValue == null && rightPropertyValue == null)
					continue;

				// Skip if both values are equal
				if (leftPropertyValue != null && leftPropertyValue.Equals(rightPropertyValue))
					continue;

				string leftSerializedValue = PropertyValues[prop.Name].SerializedValue as string;
				string rightSerializedValue = other.PropertyValues[prop.Name].SerializedValue as string;

				// When both serialized values are null, the property is never reported, even if
				// its values differ.
				if (leftSerializedValue != null || rightSerializedValue != null)
				{
					// An empty JSON array and an empty string count as the same stored value, in
					// either direction.
					if (leftSerializedValue == "[]" && rightSerializedValue == "") { continue; }
					if (rightSerializedValue == "[]" && leftSerializedValue == "") { continue; }

					if (String.Compare(leftSerializedValue, rightSerializedValue) != 0)
						yield return prop;
				}
			}
		}

		#endregion

		#region GetDirtyProperties

		IEnumerable<CitaviSettingsPropertyValue> GetDirtyProperties(bool ignoreDirtyState, bool isCloudSync)
		{
			if (this.Properties == null || PropertyValues == null || this.Properties.Count == 0)
				return Enumerable.Empty<CitaviSettingsPropertyValue>();
			try
			{
				EnsureInitialized();
				// ignoreDirtyState marks every loaded value dirty so that a full rewrite happens.
				// Otherwise each value re-checks whether it changed in place, for example an item
				// added to a list without the list being reassigned.
				if (ignoreDirtyState)
				{
					foreach (CitaviSettingsPropertyValue item in this.PropertyValues)
					{
						item.IsDirty = true;
					}
				}
				else
				{
					foreach (CitaviSettingsPropertyValue item in this.PropertyValues)
					{
						item.RefreshDirtyState(true);
					}
				}

				var result = PropertyValues.Where(item => item.IsDirty).ToList();

				// Check if dirty properties contain cloud properties
				if (isCloudSync)
				{
					result = result.Where(item => item.Property.CloudSync).ToList();

					// A cloud save that finds no dirty CloudSync values returns an empty sequence,
					// so the provider receives an empty list.
					if (!result.Any())
						return Enumerable.Empty<CitaviSettingsPropertyValue>();
				}

				return result;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

			return Enumerable.Empty<CitaviSettingsPropertyValue>();
		}

		#endregion

		#region GetValue, GetValueOrCreateInstance & GetValueOrGetDefault

		/// <summary>
		/// Returns a value based on the given type.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="propertyName">DO NOT SET THIS PROPERTY. The name of the property that calls the function.</param>
		protected T GetValue<T>([CallerMemberName] String propertyName = null)
		{
			// The name comes from CallerMemberName, so it is only null when a caller passes null
			// explicitly.
			if (propertyName == null) { throw new NotSupportedException(); }

			object propertyValue = GetPropertyValue(propertyName, typeof(T));
			// A missing value gives default(T), so value types read as zero rather than throwing
			// on the cast.
			if (propertyValue == null) { return default(T); }
			return (T)propertyValue;
		}

		/// <summary>
		/// Returns a value based on the given type.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="propertyName">DO NOT SET THIS PROPERTY. The name of the property that calls the function.</param>
		protected async Task<T> GetValueAsync<T>([CallerMemberName] String propertyName = null)
		{
			if (propertyName == null) { throw new NotSupportedException(); }

			object propertyValue = await GetPropertyValueAsync(propertyName, typeof(T));
			if (propertyValue == null) { return default(T); }
			return (T)propertyValue;
		}

		/// <summary>
		/// Returns a value based on the given type. If the value does not exist, the defaultValue is returned.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="defaultValue">The default value, returned from the function, if no value was found.</param>
		/// <param name="propertyName">DO NOT SET THIS PROPERTY. The name of the property that calls the function.</param>
		protected T GetValueOrGetDefault<T>(T defaultValue, [CallerMemberName] String propertyName = null)
		{
			if (propertyName == null) { throw new NotSupportedException(); }

			object propertyValue = GetPropertyValue(propertyName, typeof(T));

			if (propertyValue == null) { return defaultValue; }

			return (T)propertyValue;
		}

		/// <summary>
		/// Returns a value based on the given type. If the value does not exist, the property will be set to a new instance of its type.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="propertyName">DO NOT SET THIS PROPERTY. The name of the property that calls the function.</param>
		protected T GetValueOrCreateInstance<T>([CallerMemberName] String propertyName = null, params object[] constructorArgs)
		{
			if (propertyName == null) { throw new NotSupportedException(); }

			object propertyValue = GetPropertyValue(propertyName, typeof(T));

			if (propertyValue == null)
			{
				// With no arguments, a public parameterless constructor is required. With
				// arguments, non-public constructors are also allowed. The new instance is stored
				// through SetValue, which raises SettingChanging, so a cancelled change still
				// returns the instance but does not store it.
				if (constructorArgs == null || !constructorArgs.Any())
					propertyValue = Activator.CreateInstance<T>();
				else
					propertyValue = Activator.CreateInstance(typeof(T), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, constructorArgs, System.Globalization.CultureInfo.InvariantCulture);
				SetValue(propertyValue, propertyName);
				return (T)propertyValue;
			}

			return (T)propertyValue;
		}

		#endregion

		#region GetPropertyValue

		object GetPropertyValue(string propertyName, Type propertyType = null)
		{
			// Ensure PropertyValues are read at least once
			if (!PropertyValues.Any())
			{
				Provider.ReadSettings(this);

				if (PropertyValues != null && PropertyValues.Any())
				{
					foreach (var item in PropertyValues)
					{
						if (Properties[item.Name] == null)
						{
							Properties.Add(item.Property);
							item.IsDirty = false;
						}
						item.IsDirty = false;
					}
				}
			}

			// Return registered Setting
			if (Properties[propertyName] != null)
			{
				// Check if setting is already loaded
				if (PropertyValues[propertyName] == null)
				{
					// This is double-checked locking. The outer check avoids taking the lock once
					// a value is cached, and the inner check stops two threads from loading and
					// adding the same value twice.
					lock (_lockObj) // Lock reads from file if setting is not yet loaded
					{
						// Check again. If setting is still null, reload value
						if (PropertyValues[propertyName] == null)
						{
							CitaviSettingsProperty citaviSettingsProperty = Properties[propertyName];

							CitaviSettingsPropertyValue citaviSettingsPropertyValue = null;

							citaviSettingsPropertyValue = Provider.GetPropertyValue(citaviSettingsProperty);

							if (citaviSettingsPropertyValue == null)
							{
								// Iterate through all previous settings versions
								var citaviSettingsPropertyLst = new List<CitaviSettingsProperty>();
								// When no value exists for the current version, the store is
								// queried for every older version, from Version-1 down to 1. For
								// example, Version 3 queries versions 2 and 1. With Version 1 the
								// list is empty and a fresh default value is created.
								for (int v = (Version - 1); v > 0; v--)
								{
									citaviSettingsPropertyLst.Add(
										new CitaviSettingsProperty(propertyName, SettingsKey)
										{
											IsCustom = citaviSettingsProperty.IsCustom,
											SettingVersion = v
										}
									);
								}

								IEnumerable<CitaviSettingsPropertyValue> result = null;
								if (citaviSettingsPropertyLst.Count > 0)
									result = Provider.GetPropertyValues(citaviSettingsPropertyLst);

								if (result != null && result.Count() > 0)
								{
									// Only the highest stored older version is passed to Upgrade.
									// After the upgrade the value exists in PropertyValues, so the
									// recursive call takes the cached path instead of searching
									// again.
									var existingVersion = result.Max(item => item.Property.SettingVersion);
									Upgrade(existingVersion);
								}
								else
								{
									citaviSettingsPropertyValue = new CitaviSettingsPropertyValue(citaviSettingsProperty);
									PropertyValues.Add(citaviSettingsPropertyValue);
								}
								// The recursion passes no type, so a type given by the caller is
								// not used on the second pass.
								return GetPropertyValue(propertyName);
							}
							else
							{
								PropertyValues.Add(citaviSettingsPropertyValue);

								// Also update provider of citaviSettingsPropertyValue.Property for changes, because the Property can be added to the PropertyCollection from another CitaviSettings.
								PropertyValues[propertyName].Property.Provider = Provider;
							}
						}
					}
				}

				return PropertyValues[propertyName].PropertyValue;
			}

			// Return Custom Setting
			CitaviSettingsPropertyValue citaviSettingsPropertyValueCustom = PropertyValues[propertyName];
			if (citaviSettingsPropertyValueCustom != null)
				return citaviSettingsPropertyValueCustom.PropertyValue;

			// Check if a previous cached custom Setting
			CitaviSettingsProperty cachedCustomCitaviSettingsProperty = new CitaviSettingsProperty(propertyName, SettingsKey);
			cachedCustomCitaviSettingsProperty.IsCustom = true;
			CitaviSettingsPropertyValue cachedCustomCitaviSettingsPropertyValue = Provider.GetCustomPropertyValue(cachedCustomCitaviSettingsProperty);

			if (cachedCustomCitaviSettingsPropertyValue == null)
				return null;

			// Without a type hint a stored custom setting is read back as a string. A typed
			// accessor can only cast it successfully when it supplies a type.
			if (propertyType != null)
				cachedCustomCitaviSettingsProperty.PropertyType = propertyType;
			else
			{
				cachedCustomCitaviSettingsProperty.PropertyType = typeof(String);
				cachedCustomCitaviSettingsProperty.SerializeAs = CitaviSettingsSerializeAs.String;
			}

			this.Properties.Add(cachedCustomCitaviSettingsProperty);
			PropertyValues.Add(cachedCustomCitaviSettingsPropertyValue);

			// Also update provider of citaviSettingsPropertyValue.Property for changes, because the Property can be added to the PropertyCollection from another CitaviSettings.
			PropertyValues[propertyName].Property.Provider = Provider;
			return PropertyValues[propertyName].PropertyValue;
		}

		/// <summary>
		/// Async counterpart of GetPropertyValue. It does not lock and does not do the one-time
		/// full read, so concurrent calls may each load the same value and add it twice.
		/// </summary>
		async Task<object> GetPropertyValueAsync(string propertyName, Type propertyType = null)
		{
			// Return registered Setting
			if (Properties[propertyName] != null)
			{
				// Check if setting is already loaded
				if (PropertyValues[propertyName] == null)
				{
					// Check if setting is already loaded
					if (PropertyValues[propertyName] == null)
					{
						// Check again. If setting is still null, reload value
						if (PropertyValues[propertyName] == null)
						{
							CitaviSettingsProperty citaviSettingsProperty = Properties[propertyName];

							CitaviSettingsPropertyValue citaviSettingsPropertyValue = null;

							citaviSettingsPropertyValue = await Provider.GetPropertyValueAsync(citaviSettingsProperty);

							if (citaviSettingsPropertyValue == null)
							{
								// Iterate through all previous settings versions
								var citaviSettingsPropertyLst = new List<CitaviSettingsProperty>();
								for (int v = (Version - 1); v > 0; v--)
								{
									citaviSettingsPropertyLst.Add(
										new CitaviSettingsProperty(propertyName, SettingsKey)
										{
											IsCustom = citaviSettingsProperty.IsCustom,
											SettingVersion = v
										}
									);
								}
								IEnumerable<CitaviSettingsPropertyValue> result = null;
								if (citaviSettingsPropertyLst.Count > 0)
									result = await Provider.GetPropertyValuesAsync(citaviSettingsPropertyLst);

								if (result != null && result.Count() > 0)
								{
									var existingVersion = result.Max(item => item.Property.SettingVersion);
									await UpgradeAsync(existingVersion);
								}
								else
								{
									citaviSettingsPropertyValue = new CitaviSettingsPropertyValue(citaviSettingsProperty);
									PropertyValues.Add(citaviSettingsPropertyValue);
								}
								return await GetPropertyValueAsync(propertyName);
							}
							else
							{
								PropertyValues.Add(citaviSettingsPropertyValue);
								// Also update provider of citaviSettingsPropertyValue.Property for changes, because the Property can be added to the PropertyCollection from another CitaviSettings.
								PropertyValues[propertyName].Property.Provider = Provider;
							}
						}
					}
				}

				return PropertyValues[propertyName].PropertyValue;
			}

			// Return Custom Setting
			CitaviSettingsPropertyValue citaviSettingsPropertyValueCustom = PropertyValues[propertyName];
			if (citaviSettingsPropertyValueCustom != null)
				return citaviSettingsPropertyValueCustom.PropertyValue;

			// Check if a previous cached custom Setting
			CitaviSettingsProperty cachedCustomCitaviSettingsProperty = new CitaviSettingsProperty(propertyName, SettingsKey);
			cachedCustomCitaviSettingsProperty.IsCustom = true;
			CitaviSettingsPropertyValue cachedCustomCitaviSettingsPropertyValue = await Provider.GetCustomPropertyValueAsync(cachedCustomCitaviSettingsProperty);

			if (cachedCustomCitaviSettingsPropertyValue == null)
				return null;

			if (propertyType != null)
				cachedCustomCitaviSettingsProperty.PropertyType = propertyType;
			else
			{
				cachedCustomCitaviSettingsProperty.PropertyType = typeof(String);
				cachedCustomCitaviSettingsProperty.SerializeAs = CitaviSettingsSerializeAs.String;
			}

			this.Properties.Add(cachedCustomCitaviSettingsProperty);
			PropertyValues.Add(cachedCustomCitaviSettingsPropertyValue);

			// Also update provider of citaviSettingsPropertyValue.Property for changes, because the Property can be added to the PropertyCollection from another CitaviSettings.
			PropertyValues[propertyName].Property.Provider = Provider;
			return PropertyValues[propertyName].PropertyValue;
		}

		#endregion

		#region GetSerializeAs

		/// <summary>
		/// Determines serialization method of a CitaviSettingsProperty
		/// </summary>
		CitaviSettingsSerializeAs GetSerializeAs(Type type)
		{
			// A type whose converter converts both to and from string is stored as a string, for
			// example int or an enum. Everything else is stored as JSON.
			TypeConverter converter = TypeDescriptor.GetConverter(type);

			// If it allows a To&From-Conversion to-from String is it a String based setting 
			var convertTo = converter.CanConvertTo(typeof(string));
			var convertFrom = converter.CanConvertFrom(typeof(string));

			if (convertTo && convertFrom)
				return CitaviSettingsSerializeAs.String;
			return CitaviSettingsSerializeAs.Json;
		}

		#endregion

		#region Load & LoadAsync

		/// <summary>
		/// Loads all Settings.
		/// </summary>
		public async Task LoadAsync() => await LoadAsync(CancellationToken.None);

		/// <summary>
		/// Loads all settings. (Asynchronous)
		/// </summary>
		public async Task LoadAsync(CancellationToken cancellationToken)
		{
			try
			{
				// Events are muted while reading, so values set by the provider do not raise
				// change notifications or start cloud saves. A single loaded event is raised after
				// the finally block.
				SuspendEvents = true;
				EnsureInitialized();
				await Provider.ReadSettingsAsync(cancellationToken, this);
			}
			finally
			{
				SuspendEvents = false;
			}

			OnSettingsLoaded(this, new SettingsLoadedEventArgs(null));
		}

		public async Task LoadAsync(CancellationToken cancellationToken, params string[] props)
		{
			try
			{
				SuspendEvents = true;
				EnsureInitialized();

				var settings = new List<CitaviSettingsProperty>();
				// Only declared properties can be selected. Names that match no property are
				// ignored silently.
				var columns = props.ToList();
				foreach (CitaviSettingsProperty setting in this.Properties)
				{
					if (columns.Contains(setting.Name))
					{
						settings.Add(setting);
					}
				}
				await Provider.ReadPropertiesAsync(cancellationToken, this, settings.ToArray());

			}
			finally
			{
				SuspendEvents = false;
			}

			OnSettingsLoaded(this, new SettingsLoadedEventArgs(null));
		}

		#endregion

		#region SetValue

		/// <summary>
		/// Sets the cached version of the value to the propertyValue
		/// </summary>
		/// <param name="propertyValue"></param>
		/// <param name="propertyName">DO NOT SET THIS PROPERTY. The name of the property that calls the function.</param>
		protected bool SetValue(object propertyValue, [CallerMemberName] String propertyName = null)
		{
			if (propertyName == null) { throw new NotSupportedException(); }

			var eventArgs = new SettingChangingEventArgs(propertyName, this.SettingsKey, this.SettingsKey, propertyValue, false);

			OnSettingChanging(this, eventArgs);

			// A handler that sets Cancel prevents the write, and the method then returns false.
			return eventArgs.Cancel ? false : this.SetPropertyValue(propertyName, propertyValue);
		}

		bool SetPropertyValue(string propertyName, object propertyValue)
		{
			// Not registered Setting
			if (Properties[propertyName] == null)
			{
				CitaviSettingsProperty settingsCitaviSettingsProperty = new CitaviSettingsProperty(propertyName, SettingsKey);
				settingsCitaviSettingsProperty.IsCustom = true;

				if (propertyValue != null)
					settingsCitaviSettingsProperty.PropertyType = propertyValue.GetType();

				settingsCitaviSettingsProperty.Provider = Provider;
				this.Properties.Add(settingsCitaviSettingsProperty);

				CitaviSettingsPropertyValue settingsCitaviSettingsPropertyValue = new CitaviSettingsPropertyValue(settingsCitaviSettingsProperty);
				settingsCitaviSettingsPropertyValue.IsDirty = true;
				settingsCitaviSettingsPropertyValue.PropertyValue = propertyValue;

				this.PropertyValues.Add(settingsCitaviSettingsPropertyValue);

				return true;
			}

			// Added, but nor read-out setting
			if (PropertyValues[propertyName] == null)
			{
				CitaviSettingsPropertyValue newCitaviSettingsPropertyValue = new CitaviSettingsPropertyValue(Properties[propertyName]);
				newCitaviSettingsPropertyValue.PropertyValue = propertyValue;

				this.PropertyValues.Add(newCitaviSettingsPropertyValue);

				return true;
			}

			// Saved Setting
			if (!Equals(PropertyValues[propertyName].PropertyValue, propertyValue))
			{
				PropertyValues[propertyName].PropertyValue = propertyValue;
				var eventArgs = new PropertyChangedEventArgs(propertyName);
				OnPropertyChanged(this, eventArgs);
				return true;
			}

			// Value may be mutable
			if (!PropertyValues[propertyName].Property.PropertyType.IsPrimitive && PropertyValues[propertyName].Property.PropertyType != typeof(string) && !PropertyValues[propertyName].Property.PropertyType.IsEnum)
				// Check dirty state of this value; Maybe this value was modified without assigning it again
				PropertyValues[propertyName].RefreshDirtyState(true);

			return false;
		}

		#endregion

		#region SettingsFilter

		/// <summary>
		/// Filter for only to save & sync Properties
		/// </summary>
		PropertyInfo[] SettingsFilter(PropertyInfo[] allProps)
		{
			ArrayList propInfo = new ArrayList();

			for (int i = 0; i < allProps.Length; i++)
			{
				// Get custom attributes
				foreach (object attrib in allProps[i].GetCustomAttributes(false))
				{
					Attribute cur = attrib as Attribute;
					// A property is kept when it has DataMember or DefaultValue. CreateSetting
					// then drops the ones without DataMember.
					if (cur is DataMemberAttribute || cur is DefaultValueAttribute)
					{
						// It's a wanted Property!
						propInfo.Add(allProps[i]);
						break;
					}
				}
			}

			return (PropertyInfo[])propInfo.ToArray(typeof(PropertyInfo));
		}
		#endregion

		#region Reset & ResetAsync

		public virtual async Task ResetAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			this.SuspendEvents = true;
			try
			{
				EnsureInitialized();

				var currentFetchStrategy = Provider.FetchType;

				// An eager fetch is forced so that every stored value is loaded and then cleared.
				// The previous strategy is restored only on success, because after an exception
				// the provider keeps the eager mode.
				Provider.FetchType = SettingsFetchType.Eager;
				await Provider.ReadSettingsAsync(cancellationToken, this);

				foreach (var item in PropertyValues)
				{
					item.PropertyValue = null;
					// Defaults are written through the property setters while events are muted.
					// Read-only properties keep only the cleared cache.
					if (item.Property.PropertyInfo.CanWrite)
						item.Property.PropertyInfo.SetValue(this, item.Property.DefaultValue);
				}

				Provider.FetchType = currentFetchStrategy;
				return;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			finally
			{
				SuspendEvents = false;
			}
		}

		protected void ResetDirtyState()
		{
			foreach (var item in this.PropertyValues)
			{
				// The current values become the clean baseline first, then the flags are cleared,
				// so a later dirty check compares against the values as they are now.
				item.RefreshDirtyState(false);
				item.IsDirty = false;
			}
		}
		#endregion

		#region Save & SaveAsync

		public void Save(bool ignoreDirtyState = false)
		{
			if (this.Properties == null || PropertyValues == null || this.Properties.Count == 0) { return; }

			try
			{
				var dirtyPropertyValues = GetDirtyProperties(ignoreDirtyState, false);

				Provider.WritePropertyValues(dirtyPropertyValues.ToList());

				// All flags are cleared after the write, including those of values that were not
				// written.
				foreach (var item in this.PropertyValues) { item.IsDirty = false; }

				// The saved event receives the dirty sequence, which is already a materialized
				// list, so the reported names are the ones that were written.
				OnSettingsSaved(this, new SettingsSavedEventArgs(dirtyPropertyValues.Select(item => item.Name)));
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		public Task SaveAsync(CancellationToken cancellationToken = default(CancellationToken)) => SaveAsync(false, cancellationToken, false);

		public virtual Task SaveAsync(bool ignoreDirtyState, CancellationToken cancellationToken = default(CancellationToken)) => SaveAsync(ignoreDirtyState, cancellationToken, false);

		/// <summary>
		/// Core save path. With isCloudSync true only dirty values whose property has CloudSync are
		/// written, and an empty selection still calls the provider with an empty list. Only the
		/// dirty flags of the written values are cleared afterwards, so values that were filtered
		/// out stay pending for the next save. Exceptions
		/// are tracked and swallowed, so callers never see a failed write.
		/// </summary>
		public virtual async Task SaveAsync(bool ignoreDirtyState, CancellationToken cancellationToken = default(CancellationToken), bool isCloudSync = false)
		{
			if (this.Properties == null || PropertyValues == null || this.Properties.Count == 0) { return; }

			try
			{
				var dirtyPropertyValues = GetDirtyProperties(ignoreDirtyState, isCloudSync);

				await Provider.WritePropertyValuesAsync(dirtyPropertyValues.ToList(), cancellationToken);

				foreach (var dirtyProp in dirtyPropertyValues)
					dirtyProp.IsDirty = false;

				OnSettingsSaved(this, new SettingsSavedEventArgs(dirtyPropertyValues.Select(item => item.Name)));
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		internal async Task SaveAsync(CitaviSettingsStore store, CancellationToken cancellationToken)
		{
			// Every loaded value is written to the given store, regardless of dirty state. Unlike
			// the other saves, exceptions here propagate to the caller.
			await Provider.WritePropertyValuesAsync(PropertyValues, store, true, cancellationToken);
			OnSettingsSaved(this, new SettingsSavedEventArgs(PropertyValues.Select(item => item.Name)));
		}

		#endregion

		#region Upgrade & UpgradeAsync

		void Upgrade(int existingVersion)
		{
			// Properties are switched temporarily to the old version so the provider reads the
			// values saved under it. They are set back to the current version before the values
			// are stored as dirty and saved, so the data is rewritten under the new version.
			foreach (CitaviSettingsProperty prop in this.Properties)
				prop.SettingVersion = existingVersion;

			CitaviSettingsPropertyValueCollection existingCitaviSettingsPropertyValues = Provider.GetPropertyValues(this.Properties);

			Telemetry.TrackTrace("Upgrade Settings", SeverityLevel.Information,
				("SettingsKey", SettingsKey),
				("from", existingVersion),
				("to", Version));

			// This is the override hook that lets subclasses change the old values in place before
			// they are copied into this instance.
			Upgrade(existingCitaviSettingsPropertyValues, existingVersion);

			foreach (CitaviSettingsProperty prop in this.Properties)
				prop.SettingVersion = Version;

			foreach (var prop in existingCitaviSettingsPropertyValues)
			{
				prop.IsDirty = true;
				if (PropertyValues[prop.Name] == null)
				{
					// A value stored under a name that is not in Properties produces a value with
					// a null property here.
					CitaviSettingsPropertyValue citaviSettingsPropertyValue = new CitaviSettingsPropertyValue(this.Properties[prop.Name]);
					citaviSettingsPropertyValue.PropertyValue = prop.PropertyValue;
					PropertyValues.Add(citaviSettingsPropertyValue);
				}
				else
				{
					PropertyValues[prop.Name].PropertyValue = prop.PropertyValue;
				}
			}

			Save();
		}

		async Task UpgradeAsync(int existingVersion)
		{
			foreach (CitaviSettingsProperty prop in this.Properties)
				prop.SettingVersion = existingVersion;

			CitaviSettingsPropertyValueCollection existingCitaviSettingsPropertyValues = await Provider.GetPropertyValuesAsync(this.Properties);

			Telemetry.TrackTrace("Upgrade Settings", SeverityLevel.Information,
				("SettingsKey", SettingsKey),
				("from", existingVersion),
				("to", Version));

			Upgrade(existingCitaviSettingsPropertyValues, existingVersion);

			foreach (CitaviSettingsProperty prop in this.Properties)
				prop.SettingVersion = Version;

			foreach (CitaviSettingsPropertyValue prop in existingCitaviSettingsPropertyValues)
			{
				prop.IsDirty = true;
				if (PropertyValues[prop.Name] == null)
				{
					CitaviSettingsPropertyValue citaviSettingsPropertyValue = new CitaviSettingsPropertyValue(this.Properties[prop.Name]);
					citaviSettingsPropertyValue.PropertyValue = prop.PropertyValue;
					PropertyValues.Add(citaviSettingsPropertyValue);
				}
				else
				{
					PropertyValues[prop.Name].PropertyValue = prop.PropertyValue;
				}
			}

			// Saves with the dirty state checked. The values were flagged dirty only on the copies
			// from the store, so the copied values rely on their own dirty check.
			await SaveAsync();
		}

		#endregion

		#endregion
		#endregion

		#region Version

		/// <summary>
		/// Raising this number makes reads of missing values search older versions and call
		/// Upgrade.
		/// </summary>
		protected virtual int Version { get { return 1; } }

		/// <summary>
		/// Will be called when the settings are updated
		/// </summary>
		protected virtual void Upgrade(IEnumerable<CitaviSettingsPropertyValue> existingCitaviSettingsPropertyValues, int existingSettingsVersion) { }

		#endregion

		#region Members

		/// <summary>
		/// Tritt auf, wenn sich der Wert der PropertyChanged-Eigenschaft ändert
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { _onPropertyChanged += value; }
			remove { _onPropertyChanged -= value; }
		}

		/// <summary>
		/// Wird aufgerufen, bevor die Eigenschaft festgelegt werden.
		/// </summary>
		public event SettingChangingEventHandler SettingChanging
		{
			add { _onSettingChanging += value; }
			remove { _onSettingChanging -= value; }
		}

		/// <summary>
		/// Wird aufgerufen, nachdem die Einstellungen geladen wurden.
		/// </summary>
		public event SettingsLoadedEventHandler SettingsLoaded
		{
			add { _onSettingsLoaded += value; }
			remove { _onSettingsLoaded -= value; }
		}

		/// <summary>
		/// Wird aufgerufen, nachdem die Einstellungen geladen wurden des Anbieters gespeichert werden.
		/// </summary>
		public event SettingsSavedEventHandler SettingsSaved
		{
			add { _onSettingsSaved += value; }
			remove { _onSettingsSaved -= value; }
		}

		/// <summary>
		/// Wird aufgerufen, bevor die Einstellungen geladen wurden werden. (Synchron)
		/// </summary>
		public event EventHandler SettingsSaving
		{
			add { _onSettingsSaving += value; }
			remove { _onSettingsSaving -= value; }
		}

		/// <summary>
		/// Wird aufgerufen, bevor die Einstellungen geladen wurden werden. (Aynchron)
		/// </summary>
		public event EventHandler SettingsLoading
		{
			add { _onSettingsLoading += value; }
			remove { _onSettingsLoading -= value; }
		}

		/// <summary>
		/// Gibt an, ob sich keine Einstellungen von einer anderen Einstellungs-Instanz unterscheiden.
		/// </summary>
		/// <param name="other">Eine andere Einstellungs-Instanz</param>
		public bool Equals(CitaviSettingsBase other) => !GetChanges(other).Any();


		PropertyChangedEventHandler _onPropertyChanged;
		SettingChangingEventHandler _onSettingChanging;
		SettingsLoadedEventHandler _onSettingsLoaded;
		SettingsSavedEventHandler _onSettingsSaved;
		EventHandler _onSettingsSaving;
		EventHandler _onSettingsLoading;

		bool _initialized;
		CitaviSettingsPropertyCollection _properties;

		#endregion
	}
}
