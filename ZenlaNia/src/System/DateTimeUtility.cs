namespace System
{
	/// <summary>
	/// Date and time helpers.
	/// </summary>
	public static class DateTimeUtility
	{
		/// <summary>
		/// The time without its fraction of a second (what the databases store).
		/// </summary>
		public static DateTime TrimToSecond(this DateTime value) => new DateTime(value.Ticks - value.Ticks % TimeSpan.TicksPerSecond, value.Kind);

		/// <summary>
		/// The date a search names by a word: "@CurrentDate" (any case) is today. Throws <see cref="FormatException"/> for anything else.
		/// </summary>
		public static DateTime ParseVariable(string value)
		{
			if (string.Equals(value?.Trim(), "@CurrentDate", StringComparison.OrdinalIgnoreCase)) return DateTime.Today;
			throw new FormatException("'" + value + "' names no date.");
		}

		/// <summary>
		/// The date without its time.
		/// </summary>
		public static DateTime TrimToDay(this DateTime value) => new DateTime(value.Year, value.Month, value.Day, 0, 0, 0, value.Kind);
	}
}
