using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace System
{
	/// <summary>
	/// Helpers that turn a stored (boxed) value into a typed one, mostly enums.
	/// </summary>
	public static class EnumUtility
	{
		#region Conversion

		/// <summary>
		/// Converts a stored value (null, <see cref="DBNull"/>, the value itself, its name or its number) to <typeparamref name="T"/>;
		/// what cannot be converted gives <paramref name="defaultValue"/>.
		/// </summary>
		public static T ConvertValue<T>(object value, T defaultValue)
		{
			if (value == null || value is DBNull) return defaultValue;
			if (value is T typed) return typed;

			var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			try
			{
				if (type.IsEnum)
				{
					if (value is string text)
					{
						if (string.IsNullOrWhiteSpace(text)) return defaultValue;
						// A name that differs only in case from another (DOI, Doi) is taken as written.
						return (T)Enum.Parse(type, text.Trim(), !Enum.GetNames(type).Contains(text.Trim()));
					}
					return (T)Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture));
				}
				if (type == typeof(DateTime) && value is string dateText)
				{
					if (string.IsNullOrWhiteSpace(dateText)) return defaultValue;
					return (T)(object)DateTime.Parse(dateText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
				}
				if (type == typeof(Guid)) return (T)(object)GuidUtility.ToGuid(value);
				return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is ArgumentException || exception is OverflowException)
			{
				return defaultValue;
			}
		}

		#endregion

		#region Set and compare

		/// <summary>
		/// Passes the converted <paramref name="value"/> to <paramref name="setter"/>.
		/// </summary>
		public static void SetEnumValue<T>(this object value, Action<T> setter, T defaultValue = default(T)) => setter(ConvertValue(value, defaultValue));

		/// <summary>
		/// Passes the converted <paramref name="value"/> to <paramref name="setter"/>.
		/// </summary>
		public static void SetDateValue(this object value, Action<DateTime> setter, DateTime defaultValue = default(DateTime)) => setter(ConvertValue(value, defaultValue));

		/// <summary>
		/// Passes the converted <paramref name="value"/> to <paramref name="setter"/>; null, <see cref="DBNull"/> or empty text give null.
		/// </summary>
		public static void SetDateValue(this object value, Action<DateTime?> setter) => setter(ConvertValue<DateTime?>(value, null));

		/// <summary>
		/// Whether setting the converted <paramref name="value"/> would change what <paramref name="getter"/> gives now.
		/// </summary>
		public static bool WillUpdate<T>(this object value, Func<T> getter, T defaultValue = default(T)) => !EqualityComparer<T>.Default.Equals(ConvertValue(value, defaultValue), getter());

		#endregion

		#region Values

		/// <summary>
		/// The <see cref="System.ComponentModel.DescriptionAttribute"/> text of the value (of each set flag, joined with ", "), else its name.
		/// </summary>
		public static string FindDescription(this Enum value)
		{
			if (value == null) return string.Empty;
			var type = value.GetType();
			string Describe(string name) => type.GetField(name)?.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false)
				.OfType<System.ComponentModel.DescriptionAttribute>().FirstOrDefault()?.Description ?? name;

			var name = Enum.GetName(type, value);
			if (name != null) return Describe(name);
			if (!type.IsDefined(typeof(FlagsAttribute), false)) return value.ToString();
			var number = Convert.ToUInt64(value, CultureInfo.InvariantCulture);
			var parts = Enum.GetValues(type).Cast<Enum>()
				.Where(flag => { var bits = Convert.ToUInt64(flag, CultureInfo.InvariantCulture); return bits != 0 && (bits & (bits - 1)) == 0 && (number & bits) == bits; })
				.Select(flag => Describe(Enum.GetName(type, flag)));
			return string.Join(", ", parts.Distinct());
		}

		/// <summary>
		/// The values of an enum type in ascending order.
		/// </summary>
		public static IEnumerable<T> EnumGetOrderedValues<T>(Type enumType) => Enum.GetValues(enumType).Cast<T>().OrderBy(v => v);

		#endregion
	}
}
