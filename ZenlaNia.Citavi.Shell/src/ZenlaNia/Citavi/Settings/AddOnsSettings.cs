/*
 * Holds the add-on settings: per-add-on string data keyed by Guid, a list of deactivated add-on
 * ids and a list of ids installed from the store, each kept through the base settings class under
 * its property name. It also offers a read-only list of add-on ids found as subkeys of a
 * machine-wide registry key, read on first access and then cached for the life of the object.
 */
using Newtonsoft.Json;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Runtime.Versioning;
using ZenlaNia.Citavi.Citations;
using Microsoft.Win32;
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi.Settings
{
	public class AddOnsSettings : CitaviSettingsBase
	{
		#region Constructors

		public AddOnsSettings(CitaviEngine engine, CitaviSettingsProvider provider)
			: base(provider)
		{
			Engine = engine;
		}

		#region Fields

		private List<Guid> _installedViaRegistry;

		#endregion


		#endregion

		#region Properties

		[DataMember]
		public Dictionary<Guid, Dictionary<string, string>> AddOnData
		{
			get
			{
				return GetValueOrCreateInstance<Dictionary<Guid, Dictionary<string, string>>>(nameof(AddOnData));
			}
			set
			{
				SetValue(value, nameof(AddOnData));
			}
		}

		private CitaviEngine Engine { get; set; }

		[DataMember]
		public List<Guid> Deactivated
		{
			get
			{
				return GetValueOrCreateInstance<List<Guid>>(nameof(Deactivated));
			}
			set
			{
				SetValue(value, nameof(Deactivated));
			}
		}
		[DataMember]
		public List<Guid> InstalledViaStore
		{
			get
			{
				return GetValueOrCreateInstance<List<Guid>>(nameof(InstalledViaStore));
			}
			set
			{
				SetValue(value, nameof(InstalledViaStore));
			}
		}

		public IEnumerable<Guid> InstalledViaRegistry
		{
			get
			{
				// The list is created before the registry is opened, so a missing key still leaves
				// an empty cached list and later calls never look at the registry again.
				if (_installedViaRegistry == null)
				{
					_installedViaRegistry = new List<Guid>();

					// Admin settings registry key - not HKCU!
					var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(AdminSettings.AdminSettingsAddOnsRegistryKey, false);

					if (key == null)
						return _installedViaRegistry;

					var subKeys = key.GetSubKeyNames();

					foreach (var subKey in subKeys)
					{
						// Subkey names that aren't Guid strings are skipped; e.g. a subkey named
						// "Backup" adds nothing.
						if (!Guid.TryParse(subKey, out Guid id))
						{
							continue;
						}

						_installedViaRegistry.Add(id);
					}
				}

				return _installedViaRegistry;
			}
		}

		#endregion
	}
}
