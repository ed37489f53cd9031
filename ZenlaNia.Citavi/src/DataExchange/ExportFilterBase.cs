using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Base of the built-in export filters. The exporter sets DataExchangeProperty (references,
	/// selection, transformer) before it calls ExportAsync.
	/// </summary>
	public abstract class ExportFilterBase : IExportFilter
	{
		public IExportDataExchangeProperty DataExchangeProperty { get; set; }

		public abstract Task<bool> ExportAsync(Stream stream, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress);
	}
}
