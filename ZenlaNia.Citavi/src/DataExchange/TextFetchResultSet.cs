/*
 * Holds a sequence of finished record strings and returns the one at the requested position
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	public class TextFetchResultSet : IFetchResultSet
	{
		#region Constructors

		public TextFetchResultSet(IEnumerable<string> records)
		{
			_records = records;
			// A null sequence counts as zero. The count is taken once here, so later changes to
			// the sequence do not show in Count.
			_count   = records == null ? 0 : records.Count();
		}

		#endregion

		#region Properties

		private IEnumerable<string>? _records;
		private int                  _count;

		public int Count
		{
			get
			{
				return _count;
			}
		}

		#endregion

		#region Methods

		public string GetRecord(int index)
		{
			return _records!.ElementAt(index);
		}

		public Task<string> GetRecordAsync(int index, CancellationToken token)
		{
			return Task.FromResult(GetRecord(index));
		}

		#endregion
	}
}
