/*
 * Exposes each row of a DataTable as one record, with one line per column in the form £N:value,
 * where N is the zero-based column position.
 */
using System.Data;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	public class DataTableFetchResultSet : IFetchResultSet
	{
		#region Constructors

		public DataTableFetchResultSet(DataTable dataTable)
		{
			_dataTable = dataTable;
		}

		#endregion

		#region Properties

		private readonly DataTable _dataTable;

		public int Count { get { return _dataTable.Rows.Count; } }

		#endregion

		#region Methods

		public string GetRecord(int index)
		{
			var sb    = new StringBuilder();

			int count = 0;
			foreach (DataColumn column in _dataTable.Columns)
			{
				// Cells are joined as text, so a row whose columns hold x and y gives
				// "£0:x\n£1:y\n", and a DBNull cell gives an empty value.
				sb.Append("£" + count.ToString(CultureInfo.InvariantCulture) + ":" + _dataTable.Rows[index][column] + "\n");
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
