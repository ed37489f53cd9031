namespace System.IO
{
	/// <summary>
	/// Wraps a stream and reports, in percent of an expected length, how many bytes went through it.
	/// <see cref="SetLength"/> sets that expected length; without it no progress is reported.
	/// </summary>
	public class ProgressStream : Stream
	{
		#region Fields

		readonly Stream _inner;
		readonly IProgress<int> _progress;
		long _expectedLength;
		long _transferred;
		int _lastPercentage = -1;

		#endregion

		#region Constructors

		public ProgressStream(Stream inner, IProgress<int> progress)
		{
			_inner = inner ?? throw new ArgumentNullException(nameof(inner));
			_progress = progress;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The wrapped stream.
		/// </summary>
		public Stream ParentStream => _inner;

		#endregion

		#region Stream

		public override bool CanRead => _inner.CanRead;
		public override bool CanSeek => _inner.CanSeek;
		public override bool CanWrite => _inner.CanWrite;
		public override long Length => _expectedLength > 0 ? _expectedLength : _inner.Length;

		public override long Position
		{
			get => _inner.Position;
			set => _inner.Position = value;
		}

		public override void Flush() => _inner.Flush();

		public override long Seek(long offset, SeekOrigin origin) => _inner.Seek(offset, origin);

		/// <summary>
		/// Sets the number of bytes expected to go through the stream (the 100 %); the inner stream is left as it is.
		/// </summary>
		public override void SetLength(long value) => _expectedLength = value;

		public void SetLength(long? value) => _expectedLength = value ?? 0;

		public override int Read(byte[] buffer, int offset, int count)
		{
			var read = _inner.Read(buffer, offset, count);
			Advance(read);
			return read;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			_inner.Write(buffer, offset, count);
			Advance(count);
		}

		void Advance(int count)
		{
			_transferred += count;
			if (_progress == null || _expectedLength <= 0) return;
			var percentage = (int)Math.Min(100, _transferred * 100 / _expectedLength);
			if (percentage == _lastPercentage) return;
			_lastPercentage = percentage;
			_progress.Report(percentage);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) _inner.Dispose();
			base.Dispose(disposing);
		}

		#endregion
	}
}
