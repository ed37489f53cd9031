/*
 * Runs one Exporter per reference set, one after another, and forwards each exporter's progress
 * and exception events as its own while that exporter runs. Forwarded progress events are stamped
 * with the number of finished sets and the total set count. After each set that is not canceled,
 * its output location is recorded so that ResetAsync can delete what was produced. The shared
 * statistics object is evaluated once, after the last set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Logging;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	public class ExporterProcess
	{
		public ExporterProcess(Project project, IEnumerable<ExporterReferenceSet> sets, ExporterSettings settings, Action<string, IEnumerable<Reference>> createExcelFileViaDelegation, ExporterStatistics statistics, BatchLogger logger)
		{
			_project                        = project;
			_sets                           = sets;
			_settings                       = settings;
			_createExcelFileViaDelegation   = createExcelFileViaDelegation;
			_statistics                     = statistics;
			_logger                         = logger;
			_resetPathes                    = new List<FileSystemInfo>();
		}

		private readonly Project                            _project;
		private readonly IEnumerable<ExporterReferenceSet>  _sets;
		private readonly ExporterSettings                   _settings;
		private readonly ExporterStatistics                 _statistics;
		private readonly BatchLogger                        _logger;
		/// <summary>
		/// Count of sets that finished without cancellation; it is copied into every forwarded
		/// progress event.
		/// </summary>
		private          int                                _currentCircle;
		private readonly Action<string, IEnumerable<Reference>> _createExcelFileViaDelegation;

		/// <summary>
		/// Filled by AddUndo and deleted by ResetAsync.
		/// </summary>
		private readonly List<FileSystemInfo>               _resetPathes;

		private void Exporter_ProgressChanged(object sender, ProgressChangedEventArgs e) => OnProgressChanged(e);

		private void Exporter_ExceptionRaised(object sender, ExceptionRaisedEventArgs e) => OnExceptionRaised(e.Exception);

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		/// <summary>
		/// Mutates the given arguments in place before raising the event, and Count() enumerates
		/// the set sequence on every call.
		/// </summary>
		protected void OnProgressChanged(ProgressChangedEventArgs progressChangedEventArgs)
		{
			progressChangedEventArgs.CurrentCycle = _currentCircle;
            progressChangedEventArgs.TotalCycles  = _sets.Count();
            ProgressChanged?.Invoke(this, progressChangedEventArgs);
		}

        public event EventHandler<ExceptionRaisedEventArgs> ExceptionRaised;

        protected void OnExceptionRaised(Exception exception)
        {
            ExceptionRaised?.Invoke(this, new ExceptionRaisedEventArgs(exception));
        }

		public async Task<ExporterResult> StartAsync(CancellationTokenSource cancellationTokenSource)
        {
	        _currentCircle = 0;
	        var exporterResults = new List<ExporterResult>();

	        foreach (var set in _sets)
	        {
		        LoggerEx.Log2(_logger, $"\n{set.Caption}", true, nameof(StartAsync));
		        var exporter = new Exporter(_project, set, _settings, _createExcelFileViaDelegation, _statistics, _logger);
				ObserveExporter(exporter, true);

				// For any result other than Completed, the exporter resets its own output before
				// its events are unsubscribed, so events raised during that reset are still
				// forwarded.
				var result = await exporter.RunAsync(cancellationTokenSource.Token);
				if (result != ExporterResult.Completed) await exporter.ResetAsync();

				ObserveExporter(exporter, false);

				// An errored set does not stop the loop: results Completed, Errored, Completed
				// give Errored. With no sets at all, the list stays empty and the result is
				// Completed.
				exporterResults.Add(result);

				// Cancellation returns at once, so the remaining sets are skipped, this set is not
				// recorded for undo and the statistics are not evaluated.
				if (result == ExporterResult.Canceled) return result;

				AddUndo(exporter);

				_currentCircle++;
				OnProgressChanged(ProgressChangedEventArgs.Empty);
	        }

	        _statistics.Evaluate();

	        // Errored wins if any set errored; otherwise the result is Completed.
	        return EvaluateExporterResult(exporterResults);
        }

		/// <summary>
		/// Deletes each recorded path, directories recursively, with up to five attempts and a 5 ms
		/// pause after each failed one. A path that no longer exists is skipped, and one that still
		/// fails after five attempts is left in place without raising an error.
		/// </summary>
		public async Task ResetAsync()
		{
			foreach (var fileSystemInfo in _resetPathes)
			{
				// Refresh makes Exists reflect the disk rather than the state cached when the
				// object was created.
				fileSystemInfo.Refresh();

				var i = 0;

				while (i < 5)
				{
					if (!fileSystemInfo.Exists) break;

					try
					{
						if (fileSystemInfo is DirectoryInfo directoryInfo) directoryInfo.Delete(true);
						fileSystemInfo.Delete();
					}
					catch (Exception)
					{
						await Task.Delay(5);
						i++;
						continue;
					}

					break;
				}
			}
		}

		private void AddUndo(Exporter exporter)
        {
            // In ZIP mode the archive is recorded. Otherwise the whole DirectoryName folder under
            // the target directory is recorded, and it also contains any name-extension subfolder.
            if (_settings.SelectExportTargetPage_TargetOptions == SelectExportTargetPage_Options.ZIP)
				_resetPathes.Add(exporter.Pathes.ZipFile);
			else
				_resetPathes.Add(new DirectoryInfo(Path.Combine(_settings.SelectExportTargetPage_TargetDirectory, exporter.Pathes.DirectoryName)));
        }

		/// <summary>
		/// Unsubscribing after each run keeps a finished exporter from raising events through this
		/// process.
		/// </summary>
		private void ObserveExporter(Exporter exporter, bool observe)
		{
			if (observe)
			{
				exporter.ProgressChanged += Exporter_ProgressChanged;
				exporter.ExceptionRaised += Exporter_ExceptionRaised;
			}
			else
			{
				exporter.ProgressChanged -= Exporter_ProgressChanged;
				exporter.ExceptionRaised -= Exporter_ExceptionRaised;
			}
		}

		private ExporterResult EvaluateExporterResult(IEnumerable<ExporterResult> exporterResults) => exporterResults.Any(result => result == ExporterResult.Errored) ? ExporterResult.Errored : ExporterResult.Completed;
	}
}
