using System.Linq;

namespace System
{
	/// <summary>
	/// Joins parts of a web address.
	/// </summary>
	public static class UrlBuilder
	{
		/// <summary>
		/// The parts joined with exactly one '/' between them; empty parts are left out.
		/// </summary>
		public static string Combine(params string[] parts)
		{
			var nonEmpty = (parts ?? new string[0]).Where(part => !string.IsNullOrEmpty(part)).ToList();
			if (nonEmpty.Count == 0) return string.Empty;
			var result = nonEmpty[0].TrimEnd('/');
			foreach (var part in nonEmpty.Skip(1)) result += "/" + part.Trim('/');
			return result;
		}
	}
}
