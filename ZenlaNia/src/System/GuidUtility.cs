using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace System
{
	/// <summary>
	/// Helpers that read ids from stored values.
	/// </summary>
	public static class GuidUtility
	{
		static readonly Regex GuidRegex = new Regex(@"[0-9A-Fa-f]{8}-?[0-9A-Fa-f]{4}-?[0-9A-Fa-f]{4}-?[0-9A-Fa-f]{4}-?[0-9A-Fa-f]{12}", RegexOptions.Compiled);

		/// <summary>
		/// The id in a stored value (a <see cref="Guid"/>, its text or its bytes); <see cref="Guid.Empty"/> when there is none.
		/// </summary>
		public static Guid ToGuid(this object value)
		{
			switch (value)
			{
				case null:
				case DBNull _:
					return Guid.Empty;
				case Guid guid:
					return guid;
				case byte[] bytes when bytes.Length == 16:
					return new Guid(bytes);
				default:
					return Guid.TryParse(value.ToString().Trim(), out var parsed) ? parsed : Guid.Empty;
			}
		}

		/// <summary>
		/// All ids in a stored value: a list of ids or a text that joins them with any separator.
		/// </summary>
		public static List<Guid> ToGuids(this object value)
		{
			switch (value)
			{
				case null:
				case DBNull _:
					return new List<Guid>();
				case IEnumerable<Guid> guids:
					return guids.ToList();
				case string text:
					return GuidRegex.Matches(text).Cast<Match>().Select(m => Guid.Parse(m.Value)).ToList();
				case Collections.IEnumerable items:
					return items.Cast<object>().Select(ToGuid).Where(g => g != Guid.Empty).ToList();
				default:
					return ToGuids(value.ToString());
			}
		}

		/// <summary>
		/// The id written in <paramref name="text"/>, or else an id derived from the text, the same for the same text.
		/// </summary>
		public static Guid CreateGuidFromString(string text)
		{
			if (string.IsNullOrEmpty(text)) return Guid.Empty;
			if (Guid.TryParse(text.Trim(), out var parsed)) return parsed;
			using (var md5 = MD5.Create())
			{
				return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
			}
		}
	}
}
