using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Gathers the references, selection and transformer an export filter reads.
	/// </summary>
	public interface IExportDataExchangeProperty
	{
      Guid Id { get; }
      IEnumerable<Reference> ExportReferences { get; set; }
      ReferenceSelection ReferenceSelection { get; set; }
		Transformer Transformer { get; set; }
      Task<Transformer> LoadTransformerAsync(DesktopTransformerManager transformerManager);
	}

	/// <summary>
	/// The filter reads its input from DataExchangeProperty, so set that before calling
	/// ExportAsync.
	/// </summary>
	public interface IExportFilter
	{
		IExportDataExchangeProperty DataExchangeProperty { get; set; }

		/// <summary>
		/// Starts the export process by given <see cref="Stream"/>
		/// </summary>
		/// <param name="stream">Output <see cref="Stream"/></param>
		/// <param name="token">A <see cref="CancellationToken"/> to support cancellation nativly.</param>
		/// <param name="progress">A <see cref="IProgress{PercentageAndTextProgressInfo}"/> object to suppport progress.</param>
		/// <returns>True when it was successful, false if your application detected an user cancellation.</returns>
		Task<bool> ExportAsync(Stream stream, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress);
	}
}
