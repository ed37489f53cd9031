namespace System.IO
{
	/// <summary>
	/// File helpers beside <see cref="File"/>.
	/// </summary>
	public static class File2
	{
		/// <summary>
		/// Removes the read-only attribute of an existing file, so that it can be written.
		/// </summary>
		public static void EnsureFileIsWritable2(string path)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
			var attributes = File.GetAttributes(path);
			if (attributes.HasFlag(FileAttributes.ReadOnly)) File.SetAttributes(path, attributes & ~FileAttributes.ReadOnly);
		}

		/// <summary>
		/// Deletes the file if it exists; false when it could not be deleted.
		/// </summary>
		public static bool TryDelete(string path)
		{
			try
			{
				if (File.Exists(path))
				{
					EnsureFileIsWritable2(path);
					File.Delete(path);
				}
				return true;
			}
			catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is ArgumentException || exception is NotSupportedException)
			{
				return false;
			}
		}
	}
}
