/*
 * Runs one reference export into a caller-supplied stream. It loads the export's transformer if
 * none is set yet, reports a start message, then hands the property, stream, token and progress to
 * Exporter and returns that result.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public class ReferenceExportHelper
    {
        public ReferenceExportHelper(IExportDataExchangeProperty exportDataExchangeProperty, Stream outputStream)
        {
            ExportDataExchangeProperty = exportDataExchangeProperty;
            OutputStream = outputStream;
        }

        public IExportDataExchangeProperty ExportDataExchangeProperty { get; private set; }
        public Stream OutputStream { get; private set; }

        public async Task<bool> RunAsync(IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
        {
            var exporter = new Exporter();

            // Loading needs the property object to be a DataExchangeProperty; any other
            // implementation makes the cast throw. The loaded transformer stays on the property,
            // so later runs skip this step.
            if (ExportDataExchangeProperty.Transformer == null)
                ExportDataExchangeProperty.Transformer = await ((DataExchangeProperty)ExportDataExchangeProperty).LoadTransformerAsync(Program.Engine.TransformerManager);

            progress?.Report(new PercentageAndTextProgressInfo { Text = Strings.ExportProgress });
            return await exporter.RunAsync(ExportDataExchangeProperty, OutputStream, cancellationToken, progress);
        }
    }
}
