using System;
using System.Globalization;
using System.Security;

namespace Microsoft.Win32
{
	/// <summary>
	/// Reads typed values from the registry.
	/// </summary>
	public static class RegistryUtility
	{
		/// <summary>
		/// The root a key path starts from.
		/// </summary>
		public enum RootRegistryNode
		{
			/// <summary>HKEY_CURRENT_USER.</summary>
			CurrentUser,

			/// <summary>HKEY_LOCAL_MACHINE in the view of the running process.</summary>
			LocalMachine,

			/// <summary>HKEY_LOCAL_MACHINE in the operating system's own (64-bit on a 64-bit system) view.</summary>
			Native
		}

		/// <summary>
		/// The value <paramref name="valueName"/> under <paramref name="keyPath"/> converted to <typeparamref name="T"/>;
		/// <paramref name="defaultValue"/> when the key or value is missing, cannot be read or cannot be converted.
		/// </summary>
		public static T GetFromRegistryOrDefault<T>(string keyPath, string valueName, T defaultValue, RootRegistryNode rootNode = RootRegistryNode.CurrentUser)
		{
			try
			{
				using (var baseKey = OpenBaseKey(rootNode))
				using (var key = baseKey.OpenSubKey(keyPath, false))
				{
					var value = key?.GetValue(valueName);
					return value == null ? defaultValue : Convert<T>(value, defaultValue);
				}
			}
			catch (Exception exception) when (exception is SecurityException || exception is UnauthorizedAccessException || exception is System.IO.IOException || exception is ArgumentException || exception is PlatformNotSupportedException)
			{
				return defaultValue;
			}
		}

		static RegistryKey OpenBaseKey(RootRegistryNode rootNode)
		{
			switch (rootNode)
			{
				case RootRegistryNode.LocalMachine:
					return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
				case RootRegistryNode.Native:
					return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
				default:
					return RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);
			}
		}

		static T Convert<T>(object value, T defaultValue)
		{
			if (value is T typed) return typed;
			var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			var text = value as string;
			try
			{
				if (type.IsEnum) return (T)(text != null ? Enum.Parse(type, text.Trim(), true) : Enum.ToObject(type, value));
				if (type == typeof(bool) && text != null)
				{
					if (bool.TryParse(text.Trim(), out var parsedBool)) return (T)(object)parsedBool;
					return (T)(object)(text.Trim() != "0");
				}
				if (type == typeof(bool)) return (T)(object)(System.Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0);
				if (type == typeof(DateTime) && text != null) return (T)(object)DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
				if (type == typeof(Guid) && text != null) return (T)(object)Guid.Parse(text);
				return (T)System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is ArgumentException || exception is OverflowException)
			{
				return defaultValue;
			}
		}
	}
}
