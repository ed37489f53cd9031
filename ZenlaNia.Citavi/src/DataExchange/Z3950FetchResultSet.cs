/*
 * Wraps a native result-set handle, reads its record count once at construction, and fetches
 * records lazily through 32- or 64-bit native entry points chosen by process bitness. Fetched
 * records are cached in an array sized to the count and rendered to text with the configured text
 * format and sub-encoding. Disposing or finalizing destroys the handle and zeroes it, and
 * IsDisposed checks for that zero.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using Exception = System.Exception;

namespace ZenlaNia.Citavi.DataExchange
{
	public class Z3950FetchResultSet : IFetchResultSet, IDisposable
	{
		#region Constructors

		internal Z3950FetchResultSet(IntPtr resultSet, ImportRecordFormat importRecordSyntax, int textFormat, SubEncoding subEncoding)
		{
			_resultSet          = resultSet;
			_importRecordSyntax = importRecordSyntax;
			_textFormat         = textFormat;
			_subEncoding        = subEncoding;
			CreateResultSet();
		}

		#endregion

		#region Properties

		private uint           _count;
		private IntPtr         _resultSet;
		private Z3950Record[]? _records;

		private SubEncoding    _subEncoding;
		private int            _textFormat                               = 65001;
		private ImportRecordFormat _importRecordSyntax = ImportRecordFormat.Usmarc;

		public int Count
		{
			get { return (int)_count; }
		}

		public bool IsDisposed
		{
			get { return _resultSet == IntPtr.Zero; }
		}

		#endregion

		#region Methods

		[HandleProcessCorruptedStateExceptions]
		public string? GetRecord(int index)
		{
			// An index at or past the count returns null rather than throwing.
			if (index >= _records!.Length)
			{
				return null;
			}

			try
			{
				if (_records[index] == null)
				{
					// Only the first request for an index calls into native code; later requests
					// reuse the cached record.
					var record = Environment.Is64BitProcess ? NativeMethods.GetRecordX64(_resultSet, index) : NativeMethods.GetRecordX86(_resultSet, index);
					_records[index] = new Z3950Record(record, _importRecordSyntax);
				}

				return _records[index].ToString(_textFormat, _subEncoding, ImportRecordFormat.None);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error);
				// Failures are logged as errors and rethrown as a plain Exception that carries the
				// same message and has the original as its inner exception.
				throw new Exception(exception.Message, exception);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (IsDisposed)
			{
				return;
			}

			try
			{
				if (Environment.Is64BitProcess)
				{
					NativeMethods.DestroyResultsetX64(_resultSet);
				}
				else
				{
					NativeMethods.DestroyResultsetX86(_resultSet);
				}

				_resultSet = IntPtr.Zero;
			}
			catch
			{
				// The handle is zeroed even when the native destroy call throws, so later Dispose
				// calls and the finalizer skip it.
				_resultSet = IntPtr.Zero;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		private void CreateResultSet()
		{
			try
			{
				_count = Environment.Is64BitProcess ? NativeMethods.GetCountX64(_resultSet) : NativeMethods.GetCountX86(_resultSet);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error);
				// A failed count call leaves an empty result set instead of failing the
				// constructor.
				_count = 0;
			}

			_records = new Z3950Record[_count];
		}

		[HandleProcessCorruptedStateExceptions]
		public Task<string?> GetRecordAsync(int index, CancellationToken token)
		{
			return Task.FromResult(GetRecord(index));
		}

		~Z3950FetchResultSet()
		{
			Dispose(false);
		}

		#endregion
	}
}
