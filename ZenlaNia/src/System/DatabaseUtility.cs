namespace System
{
	/// <summary>
	/// Values as they go into a database parameter.
	/// </summary>
	public static class DatabaseUtility
	{
		/// <summary>
		/// The text, or <see cref="DBNull.Value"/> for null and empty text.
		/// </summary>
		public static object GetDBValue(this string value) => string.IsNullOrEmpty(value) ? DBNull.Value : (object)value;

		/// <summary>
		/// The value, or <see cref="DBNull.Value"/> for null.
		/// </summary>
		public static object GetDBValue<T>(this T? value) where T : struct => value.HasValue ? (object)value.Value : DBNull.Value;

		/// <summary>
		/// The id, or <see cref="DBNull.Value"/> for <see cref="Guid.Empty"/>.
		/// </summary>
		public static object GetDBValue(this Guid value) => value == Guid.Empty ? DBNull.Value : (object)value;

		/// <summary>
		/// The time, or <see cref="DBNull.Value"/> for <see cref="DateTime.MinValue"/>.
		/// </summary>
		public static object GetDBValue(this DateTime value) => value == DateTime.MinValue ? DBNull.Value : (object)value;
	}
}
