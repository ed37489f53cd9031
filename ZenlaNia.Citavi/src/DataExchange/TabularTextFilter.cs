using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Reads a delimited text file (CSV, tab separated…): each non-empty line is a record, its
	/// columns are split at the transformer's tag delimiter (a regular expression, as in the
	/// import preview) and handed on as "£0:", "£1:"… tags.
	/// </summary>
	public class TabularTextFilter : Fetcher
	{
		#region Constructors

		public TabularTextFilter(Transformer transformer)
		{
			Transformer = transformer;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Content is taken from the Content string first, then from Stream, then from FileName. If
		/// none is available, FileNotFoundException is thrown. With FirstLineIsHeader the first
		/// line (the column titles) is left out.
		/// </summary>
		public override async Task<IFetchResultSet> FetchAsync(CancellationToken token)
		{
			var dataExchangeProperty = (FileImportDataExchangeProperty)DataExchangeProperty;
			var encoding             = dataExchangeProperty.Encoding ?? Transformer.RecordLayout.EncodingResolved;
			string content;

			if (!string.IsNullOrEmpty(dataExchangeProperty.Content))
			{
				content = dataExchangeProperty.Content;
			}
			else if (dataExchangeProperty.Stream != null)
			{
				using (var reader = new StreamReader(dataExchangeProperty.Stream, encoding))
				{
					content = await reader.ReadToEndAsync();
				}
			}
			else if (File.Exists(dataExchangeProperty.FileName))
			{
				using (var reader = new StreamReader(dataExchangeProperty.FileName, encoding))
				{
					content = await reader.ReadToEndAsync();
				}
			}
			else
			{
				throw new FileNotFoundException();
			}

			token.ThrowIfCancellationRequested();

			var recordDelimiter = string.IsNullOrEmpty(Transformer.RecordLayout.RecordDelimiter) ? "\r\n|\r|\n" : Transformer.RecordLayout.RecordDelimiter;
			var records = new List<string>(Regex.Split(content, recordDelimiter).Where(line => line.Trim().Length > 0));

			if (Transformer.FileImportSettings.FirstLineIsHeader && records.Count > 0)
				records.RemoveAt(0);

			var delimiter = string.IsNullOrEmpty(Transformer.RecordLayout.TagDelimiter) ? "\t" : Transformer.RecordLayout.TagDelimiter;
			return new TabularDelimitedFetchResultSet(records.ToArray(), delimiter);
		}

		#endregion
	}
}
