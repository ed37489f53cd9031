/*
 * Loads text from the import property's Content string, else from its Stream, else from the named
 * file, and throws FileNotFoundException when none is available. The text may then be converted
 * from a legacy character set. It is split into blocks by the record layout's delimiter pattern
 * and filtered by the layout's tag pattern, and the blocks that pass become the records of a
 * TextFetchResultSet.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	public class TextFetcher : Fetcher
	{
		#region Constructors

		public TextFetcher(Transformer transformer)
		{
			Transformer = transformer;
		}

		#endregion

		#region Methods

		public override async Task<IFetchResultSet?> FetchAsync(CancellationToken token)
		{
			// The property must be a FileImportDataExchangeProperty; any other type leads to a
			// NullReferenceException on the next line.
			var dataExchangeProperty = (DataExchangeProperty as FileImportDataExchangeProperty)!;
			var encoding             = dataExchangeProperty.Encoding;
			var content              = string.Empty;

			if (!string.IsNullOrEmpty(dataExchangeProperty.Content))
			{
				content = dataExchangeProperty.Content;
			}
			else if (dataExchangeProperty.Stream != null)
			{
				var reader = new StreamReader(dataExchangeProperty.Stream, encoding);
				using (reader)
				{
					content = await reader.ReadToEndAsync();
				}
			}
			else if (File.Exists(dataExchangeProperty.FileName))
			{
				var reader = new StreamReader(dataExchangeProperty.FileName, encoding);
				using (reader)
				{
					content = await reader.ReadToEndAsync();
				}
			}
			else
			{
				throw new FileNotFoundException();
			}

			if (Transformer.RecordLayout.Encoding == "0") // Ansel
			{
				var convert = new CharSetConverter();
				content     = convert.ConvertFromAnselString(content);
			}
			else if (Transformer.RecordLayout.Encoding == "1") // Mab2
			{
				var convert = new CharSetConverter();
				content     = convert.ConvertFromMab2String(content);
			}

			var rx     = new Regex(Transformer.RecordLayout.RecordDelimiter, RegexOptions.Multiline);
			var list   = new List<string>();
			var tagrx  = new Regex(Transformer.RecordLayout.RecordTagLayout, RegexOptions.Multiline);
			var splits = rx.Split(content);
			foreach (var block in splits)
			{
				// Blocks with no tag match are dropped, including any text before the first
				// delimiter that lacks one.
				if (tagrx.IsMatch(block))
				{
					list.Add(block);
				}
			}

			return new TextFetchResultSet(list);
		}

		#endregion
	}
}
