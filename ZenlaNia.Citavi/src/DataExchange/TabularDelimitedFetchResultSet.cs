/*
 * Treats each string of an array as one record and splits it into fields, writing one £N:field
 * line per field by zero-based position.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	internal class TabularDelimitedFetchResultSet : IFetchResultSet
	{
		#region Constructors

		public TabularDelimitedFetchResultSet(string[] records, string delimiter)
		{
			_records   = records;
			_delimiter = delimiter;
		}

		#endregion

		#region Properties

		private readonly string[] _records;
		private string _delimiter = string.Empty;

		public int Count { get { return _records.Length; } }

		private static readonly TimeSpan RegexTimeout = TimeSpan.FromSeconds(5);

		#endregion

		#region Methods

		public string GetRecord(int index)
		{
			var sb    = new StringBuilder();
			int count = 0;
			// The delimiter is a regular expression pattern, not literal text, so characters such
			// as | or . act as pattern syntax. Each regex call throws RegexMatchTimeoutException
			// after five seconds.
			foreach (var column in Regex.Split(_records[index], _delimiter, RegexOptions.None, RegexTimeout))
			{
				// Any delimiter match still left in a field is removed. With a tab delimiter,
				// "a\tb" gives "£0:a\n£1:b\n".
				sb.AppendFormat(CultureInfo.InvariantCulture, "£{0}:{1}\n", count.ToString(CultureInfo.InvariantCulture), Regex.Replace(column, _delimiter, string.Empty, RegexOptions.None, RegexTimeout));
				count++;
			}

			return sb.ToString();
		}

		public Task<string> GetRecordAsync(int index, CancellationToken token)
		{
			return Task.FromResult(GetRecord(index));
		}

		#endregion
	}
}
