namespace System.Globalization
{
	/// <summary>
	/// Cultures by name with a fallback.
	/// </summary>
	public static class CultureUtility
	{
		/// <summary>
		/// The culture named <paramref name="name"/>, else the one named <paramref name="fallbackName"/> (else the invariant culture), never null;
		/// true when <paramref name="name"/> itself was valid.
		/// </summary>
		public static bool TryGetCultureInfo(string name, string fallbackName, out CultureInfo culture)
		{
			if (CultureInfoUtility.TryGetCultureInfo(name, out culture)) return true;
			if (!CultureInfoUtility.TryGetCultureInfo(fallbackName, out culture)) culture = CultureInfo.InvariantCulture;
			return false;
		}
	}
}
