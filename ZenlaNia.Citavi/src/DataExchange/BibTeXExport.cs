/*
 * Exports the selected references as a BibTeX document to the caller's stream. Any per-export
 * BibTeX settings are applied to the shared transformer only while the export runs.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
	public class BibTeXExport : ExportFilterBase
	{
		public override async Task<bool> ExportAsync(Stream stream, CancellationToken token, System.IProgress<PercentageAndTextProgressInfo> progress)
		{
			Transformer transformer = DataExchangeProperty.Transformer;

			try
			{
				FileExportDataExchangeProperty fileExportDataExchangeProperty = DataExchangeProperty as FileExportDataExchangeProperty;
				// Per-export settings override the transformer's own only temporarily; the finally
				// block resets them whether the export succeeds or throws, so later exports start
				// from the normal settings.
				if (fileExportDataExchangeProperty.BibTeXExportSettings != null)
					transformer.BibTeXExportSettings.ApplyTemorarySettings(fileExportDataExchangeProperty.BibTeXExportSettings);

				BibTeXDocument bibTeXDocument = new BibTeXDocument(fileExportDataExchangeProperty.ExportReferences, fileExportDataExchangeProperty.IncludeAttachments);
				await bibTeXDocument.CreateAsync(transformer, token, progress);
				await bibTeXDocument.SaveAsync(stream);
			}
			catch (System.Exception ex)
			{
				// Any exception is recorded and turned into a false result instead of propagating
				// to the caller.
				ex.TrackException();
				return false;
			}
            finally
            {
                transformer.BibTeXExportSettings.ResetTemporarySettings();
            }


            return true;
		}
	}
}
