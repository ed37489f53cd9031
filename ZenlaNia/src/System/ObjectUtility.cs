namespace System
{
	/// <summary>
	/// Helpers for any object.
	/// </summary>
	public static class ObjectUtility
	{
		/// <summary>
		/// <see cref="object.ToString"/> that gives an empty string for null and <see cref="DBNull"/>.
		/// </summary>
		public static string ToStringSafe(this object value)
		{
			if (value == null || value is DBNull) return string.Empty;
			return value.ToString() ?? string.Empty;
		}

		/// <summary>
		/// The object as <typeparamref name="T"/>, null when it is none.
		/// </summary>
		public static T As<T>(this object value) where T : class
		{
			return value as T;
		}
	}
}
