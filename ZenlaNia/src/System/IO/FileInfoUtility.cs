using System.Threading;
using System.Threading.Tasks;

namespace System.IO
{
	/// <summary>
	/// Asynchronous copy and move of files.
	/// </summary>
	public static class FileInfoUtility
	{
		const int BufferSize = 81920;

		/// <summary>
		/// Copies the file's content into <paramref name="destination"/>.
		/// </summary>
		public static async Task CopyToAsync(this FileInfo file, Stream destination, CancellationToken cancellationToken = default(CancellationToken))
		{
			using (var source = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read, BufferSize, true))
			{
				await source.CopyToAsync(destination, BufferSize, cancellationToken).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Copies the file to <paramref name="destinationPath"/> and returns the copy.
		/// </summary>
		public static async Task<FileInfo> CopyToAsync(this FileInfo file, string destinationPath, bool overwrite = false, CancellationToken cancellationToken = default(CancellationToken))
		{
			using (var destination = new FileStream(destinationPath, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write, FileShare.None, BufferSize, true))
			{
				await CopyToAsync(file, destination, cancellationToken).ConfigureAwait(false);
			}
			return new FileInfo(destinationPath);
		}

		public static Task<FileInfo> CopyToAsync(this FileInfo file, string destinationPath, CancellationToken cancellationToken) => CopyToAsync(file, destinationPath, false, cancellationToken);

		/// <summary>
		/// Moves the file to <paramref name="destinationPath"/>: renamed on the same volume, else copied and deleted.
		/// </summary>
		public static async Task<FileInfo> MoveToAsync(this FileInfo file, string destinationPath, bool overwrite = false, CancellationToken cancellationToken = default(CancellationToken))
		{
			if (overwrite && File.Exists(destinationPath)) File.Delete(destinationPath);
			if (string.Equals(Path.GetPathRoot(file.FullName), Path.GetPathRoot(Path.GetFullPath(destinationPath)), StringComparison.OrdinalIgnoreCase))
			{
				file.MoveTo(destinationPath);
				return new FileInfo(destinationPath);
			}
			var copy = await CopyToAsync(file, destinationPath, overwrite, cancellationToken).ConfigureAwait(false);
			file.Delete();
			return copy;
		}

		public static Task<FileInfo> MoveToAsync(this FileInfo file, string destinationPath, CancellationToken cancellationToken) => MoveToAsync(file, destinationPath, false, cancellationToken);

		#region Metadata

		const string MetadataFolderName = ".metadata";

		static string GetMetadataPath(FileInfo file) => Path.Combine(file.DirectoryName ?? string.Empty, MetadataFolderName, file.Name + ".json");

		/// <summary>
		/// Keeps name/value pairs for the file (content type, original name …) in the hidden folder ".metadata" beside it.
		/// </summary>
		public static void SetMetadata(this FileInfo file, System.Collections.Generic.IDictionary<string, string> metadata)
		{
			var path = GetMetadataPath(file);
			var folder = new DirectoryInfo(Path.GetDirectoryName(path));
			if (!folder.Exists)
			{
				folder.Create();
				folder.Attributes |= FileAttributes.Hidden;
			}
			File.WriteAllText(path, Newtonsoft.Json.JsonConvert.SerializeObject(metadata ?? new System.Collections.Generic.Dictionary<string, string>()));
		}

		/// <summary>
		/// Removes the pairs <see cref="SetMetadata"/> kept for the file.
		/// </summary>
		public static void DeleteMetadata(this FileInfo file)
		{
			var path = GetMetadataPath(file);
			if (File.Exists(path)) File.Delete(path);
		}

		/// <summary>
		/// The pairs <see cref="SetMetadata"/> kept for the file; null when there are none.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, string> GetMetadata(this FileInfo file)
		{
			if (file == null) return null;
			var path = GetMetadataPath(file);
			if (!File.Exists(path)) return null;
			try
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, string>>(File.ReadAllText(path));
			}
			catch (Newtonsoft.Json.JsonException)
			{
				return null;
			}
		}

		#endregion
	}
}
