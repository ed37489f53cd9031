namespace System
{
	/// <summary>
	/// Extension forms of <see cref="UriUtility"/> members that <see cref="UriUtility"/> keeps as plain methods.
	/// </summary>
	public static class UriExtensions
	{
		/// <summary>
		/// The local path of a file address; the original text of any other address; null for null.
		/// </summary>
		public static string GetLocalPathSafe(this Uri uri) => UriUtility.GetLocalPathSafe(uri);
	}
}
