// Stands in for WPFLocalizeExtension.Engine.LocalizeDictionary of the WPFLocalizeExtension library:
// holds the UI culture (optionally also the thread's) and resolves keys from the .resx resources of
// the program's assemblies for that culture.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace WPFLocalizeExtension.Engine
{
	public sealed class LocalizeDictionary : INotifyPropertyChanged
	{
		static readonly Lazy<LocalizeDictionary> _instance = new Lazy<LocalizeDictionary>(() => new LocalizeDictionary());
		CultureInfo _culture = Thread.CurrentThread.CurrentUICulture;

		LocalizeDictionary() { }

		public static LocalizeDictionary Instance => _instance.Value;
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>When true, setting Culture also sets the current thread's culture and UI culture.</summary>
		public bool SetCurrentThreadCulture { get; set; }

		public CultureInfo Culture
		{
			get => _culture;
			set
			{
				if (value == null || Equals(value, _culture)) return;
				_culture = value;
				if (SetCurrentThreadCulture)
				{
					Thread.CurrentThread.CurrentCulture = value;
					Thread.CurrentThread.CurrentUICulture = value;
				}
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Culture)));
			}
		}

		/// <summary>
		/// The value of a resource key in the culture: the resource set is "assembly.dictionary" or
		/// "assembly.Properties.dictionary" in the loaded assembly of that name; null when not found.
		/// </summary>
		public object GetLocalizedObject(string assembly, string dictionary, string key, CultureInfo culture)
		{
			var owner = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assembly);
			if (owner == null) return null;
			foreach (var baseName in new[] { assembly + "." + dictionary, assembly + ".Properties." + dictionary })
			{
				if (owner.GetManifestResourceNames().All(n => n != baseName + ".resources")) continue;
				return new ResourceManager(baseName, owner).GetObject(key, culture ?? _culture);
			}
			return null;
		}

		/// <summary>Resolves "Assembly:Dictionary:Key" (or "Dictionary:Key" in the entry assembly) in the current culture.</summary>
		public object GetLocalizedObject(string fullKey)
		{
			var parts = (fullKey ?? string.Empty).Split(':');
			if (parts.Length == 2) return GetLocalizedObject(Assembly.GetEntryAssembly()?.GetName().Name, parts[0], parts[1], _culture);
			return parts.Length == 3 ? GetLocalizedObject(parts[0], parts[1], parts[2], _culture) : null;
		}
	}
}
