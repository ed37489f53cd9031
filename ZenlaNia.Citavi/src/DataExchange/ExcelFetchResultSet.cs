/*
 * Renders rows of a DataTable as records in the £N:value line format, with one line per column by
 * zero-based position. The async method only wraps the synchronous one.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
	internal class ExcelFetchResultSet : IFetchResultSet
	{
		#region Constructors

		public ExcelFetchResultSet(DataTable dataTable)
		{
			_dataTable = dataTable;
		}

		#endregion

		#region Properties

		private bool                      _firstLineIsHeader;
		private StringBuilder?            _recordStringBuilder;
		private readonly DataTable        _dataTable;

		public int Count
		{
			get
			{
				return _dataTable.Rows.Count;
			}
		}

		public bool FirstLineIsHeader
		{
			get
			{
				return _firstLineIsHeader;
			}

			set
			{
				_firstLineIsHeader = value;
			}
		}

		#endregion

		#region Methods

		public string GetRecord(int index)
		{
			try
			{
				// A new builder is made on each call. If reading a cell throws, for example for an
				// index past the last row, the exception goes to telemetry and the lines built so
				// far are returned instead of an error.
				_recordStringBuilder = new StringBuilder();
				for (var i = 0; i < _dataTable.Columns.Count; i++)
				{
					_recordStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "£{0}:{1}\n", (i).ToString(CultureInfo.InvariantCulture), _dataTable.Rows[index][i]);
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
			}

			return _recordStringBuilder!.ToString();
		}

		public Task<string> GetRecordAsync(int index, CancellationToken token)
		{
			return Task.FromResult(GetRecord(index));
		}

		#endregion
	}
}
