using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace ZenlaNia.Logging
{
	/// <summary>
	/// Which entries <see cref="BatchLogger.Save(string, BatchLogSaveOptions)"/> writes.
	/// </summary>
	public class BatchLogSaveOptions
	{
		/// <summary>
		/// Whether error entries are written.
		/// </summary>
		public bool IncludeErrors { get; set; }

		/// <summary>
		/// Whether verbose entries are written.
		/// </summary>
		public bool IncludeVerbose { get; set; }
	}

	/// <summary>
	/// Collects the entries of a long operation (an export, a database setup or conversion) and saves them as a
	/// text or HTML file for the user.
	/// </summary>
	public class BatchLogger
	{
		#region Types

		public enum EntryLevel
		{
			Verbose,
			Information,
			Warning,
			Error
		}

		public class Entry
		{
			public DateTime Time { get; internal set; }
			public EntryLevel Level { get; internal set; }
			public string Message { get; internal set; }
			public string Description { get; internal set; }
			public bool Highlight { get; internal set; }
		}

		#endregion

		#region Fields

		readonly List<Entry> _entries = new List<Entry>();
		readonly object _lock = new object();

		#endregion

		#region Properties

		public IReadOnlyList<Entry> Entries
		{
			get
			{
				lock (_lock) return _entries.ToList();
			}
		}

		public bool HasAny
		{
			get
			{
				lock (_lock) return _entries.Count > 0;
			}
		}

		public bool HasErrors
		{
			get
			{
				lock (_lock) return _entries.Any(entry => entry.Level == EntryLevel.Error);
			}
		}

		public bool HasWarnings
		{
			get
			{
				lock (_lock) return _entries.Any(entry => entry.Level == EntryLevel.Warning);
			}
		}

		#endregion

		#region Log

		/// <summary>
		/// Adds a line; <paramref name="isErrorOrHighlight"/> marks it as an error (shown highlighted).
		/// </summary>
		public void Log(string message, bool isErrorOrHighlight = false) => Add(isErrorOrHighlight ? EntryLevel.Error : EntryLevel.Information, message, null, isErrorOrHighlight);

		public void Error(string message, string description = null) => Add(EntryLevel.Error, message, description, true);

		public void Warning(string message, string description = null) => Add(EntryLevel.Warning, message, description, false);

		public void Information(string message, string description = null) => Add(EntryLevel.Information, message, description, false);

		public void Verbose(string message, string description = null) => Add(EntryLevel.Verbose, message, description, false);

		void Add(EntryLevel level, string message, string description, bool highlight)
		{
			lock (_lock)
			{
				_entries.Add(new Entry { Time = DateTime.Now, Level = level, Message = message ?? string.Empty, Description = description, Highlight = highlight });
			}
		}

		#endregion

		#region Save

		/// <summary>
		/// Saves all entries.
		/// </summary>
		public void Save(string fileName) => Save(fileName, new BatchLogSaveOptions { IncludeErrors = true, IncludeVerbose = true });

		/// <summary>
		/// Saves the entries <paramref name="options"/> select: as HTML when the file name ends with .htm or .html, else as text.
		/// </summary>
		public void Save(string fileName, BatchLogSaveOptions options)
		{
			options = options ?? new BatchLogSaveOptions();
			var entries = Entries.Where(entry => (options.IncludeErrors || entry.Level != EntryLevel.Error) && (options.IncludeVerbose || entry.Level != EntryLevel.Verbose)).ToList();
			var extension = Path.GetExtension(fileName);
			var html = string.Equals(extension, ".html", StringComparison.OrdinalIgnoreCase) || string.Equals(extension, ".htm", StringComparison.OrdinalIgnoreCase);
			File.WriteAllText(fileName, html ? ToHtml(entries) : ToText(entries), Encoding.UTF8);
		}

		static string ToText(IEnumerable<Entry> entries)
		{
			var sb = new StringBuilder();
			foreach (var entry in entries)
			{
				sb.Append(entry.Time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Append('\t').Append(entry.Level).Append('\t').Append(entry.Message);
				if (!string.IsNullOrEmpty(entry.Description)) sb.Append('\t').Append(entry.Description);
				sb.AppendLine();
			}
			return sb.ToString();
		}

		static string ToHtml(IEnumerable<Entry> entries)
		{
			var sb = new StringBuilder("<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"><title>Log</title></head><body><table>\r\n");
			foreach (var entry in entries)
			{
				var style = entry.Level == EntryLevel.Error ? " style=\"color:#c00000\"" : entry.Highlight ? " style=\"font-weight:bold\"" : string.Empty;
				sb.Append("<tr").Append(style).Append("><td>").Append(entry.Time.ToString("HH:mm:ss", CultureInfo.InvariantCulture))
					.Append("</td><td>").Append(entry.Level)
					.Append("</td><td>").Append(WebUtility.HtmlEncode(entry.Message))
					.Append("</td><td>").Append(WebUtility.HtmlEncode(entry.Description ?? string.Empty))
					.Append("</td></tr>\r\n");
			}
			return sb.Append("</table></body></html>\r\n").ToString();
		}

		#endregion
	}
}
