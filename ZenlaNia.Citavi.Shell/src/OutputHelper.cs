/*
 * Sends an IComposer's output to the clipboard, a file or the printer for an options dialog. For
 * file and printer output, the composer's Save runs on a BackgroundWorker while the calling thread
 * pumps Application.DoEvents until the worker ends. Meanwhile the dialog is disabled and shows a
 * marquee bar if it holds exactly one control named "mainProgressBar". The completion handler
 * stores the worker's exception in a shared field, which the UI thread then rethrows or reports.
 * Printing saves to a temporary RTF file handed to PrintForm. CloseOutputOptionsFormOnFinish
 * decides whether outcomes set DialogResult or merely reset the form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;

using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Collections;
using ZenlaNia.Resources;
using ZenlaNia.ApplicationInsights;
using ProgressBar = System.Windows.Forms.ProgressBar;

namespace ZenlaNia.Citavi.Shell
{
	public class OutputHelper : IDisposable
	{
		#region Fields

		BackgroundWorker _backgroundWorker;
		/// <summary>
		/// Each completed run sets this to that run's error, or to null on success.
		/// </summary>
		Exception _backgroundWorkerError;
		IComposer _composer;
		FormBase _outputOptionsForm;
		/// <summary>
		/// Temporary RTF file written by the printer worker and opened by PrintForm.
		/// </summary>
		FileInfo _fileInfo;
		bool _closeOutputOptionsFormOnFinish = true;

		#endregion

		#region Constructors

		public OutputHelper(FormBase outputOptionsForm, IComposer composer)
		{
			_outputOptionsForm = outputOptionsForm;
			_composer = composer;
		}

		#endregion

		#region Properties

		internal bool CloseOutputOptionsFormOnFinish
		{
			get { return _closeOutputOptionsFormOnFinish; }
			set { _closeOutputOptionsFormOnFinish = value; }
		}

		#endregion

		#region Methods

		#region IDispose

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Only the most recent worker is disposed, because each file or printer output replaces
		/// _backgroundWorker with a new instance.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_backgroundWorker != null)
					_backgroundWorker.Dispose();
			}
		}

		#endregion

		/// <summary>
		/// Any value other than these three does nothing.
		/// </summary>
		public void Output(OutputOption outputOption)
		{
			switch (outputOption)
			{
				case OutputOption.Clipboard:
					OutputToClipboard();
					break;
				case OutputOption.File:
					OutputToFile();
					break;
				case OutputOption.Printer:
					OutputToPrinter();
					break;
			}
		}

		public void OutputToClipboard()
		{
			try
			{
				// A clipboard ExternalException gets a dedicated message, and any other error
				// shows its own message. In both cases DialogResult is not set.
				CitaviClipboard.SetComposer(_composer);
				if (_closeOutputOptionsFormOnFinish)
					_outputOptionsForm.DialogResult = DialogResult.OK;
			}
			catch (ExternalException ex)
			{
				ex.TrackException();
				MessageBox.Show(_outputOptionsForm, Strings.ExternalClipboardError, _outputOptionsForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch (Exception ex)
			{
				ex.TrackException();
				MessageBox.Show(_outputOptionsForm, ex.Message, _outputOptionsForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		public void OutputToFile()
		{
			ProgressBar progressBar = null;
			try
			{
				String path = null;
				// If the save dialog is cancelled, path stays null and Cancel is set on the
				// options form whatever CloseOutputOptionsFormOnFinish says.
				using (SaveFileDialog dlg = new SaveFileDialog())
				{
					dlg.Filter = FileDialogFilters.AsposeDocumentSave;

					if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						path = dlg.FileName;
					}
				}

				if (string.IsNullOrEmpty(path))
				{
					_outputOptionsForm.DialogResult = DialogResult.Cancel;
					return;
				}

				_outputOptionsForm.Enabled = false;
				_outputOptionsForm.Cursor = Cursors.WaitCursor;
				// Refresh repaints the disabled form and the wait cursor before the long save
				// starts.
				_outputOptionsForm.Refresh();

				// The bar is used only when exactly one match exists and it is a ProgressBar.
				// Otherwise the output proceeds without one.
				var progressBars = _outputOptionsForm.Controls.Find("mainProgressBar", true);
				if (progressBars.Length == 1)
					progressBar = progressBars[0] as ProgressBar;
				if (progressBar != null)
				{
					progressBar.Visible = true;
					progressBar.Style = ProgressBarStyle.Marquee;
				}

				_backgroundWorker = new BackgroundWorker();
				_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(outputToFile_RunWorkerCompleted);
				_backgroundWorker.DoWork += new DoWorkEventHandler(outputToFile_DoWork);
				_backgroundWorker.RunWorkerAsync(path);

				// Pumping messages keeps the UI repainting and the marquee moving, and the method
				// does not go on until the worker is done. The completion callback that sets
				// _backgroundWorkerError runs during this pumping, before the check below.
				while (_backgroundWorker.IsBusy)
					Application.DoEvents();

				// Rethrowing on the UI thread sends worker failures to the catch below, which
				// shows the message.
				if (_backgroundWorkerError != null)
					throw _backgroundWorkerError;

				if (_closeOutputOptionsFormOnFinish)
				{
					_outputOptionsForm.DialogResult = DialogResult.OK;
				}
				else
				{
					_outputOptionsForm.Cursor = Cursors.Default;
					if (progressBar != null)
					{
						progressBar.Style = ProgressBarStyle.Blocks;
						progressBar.Visible = false;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(_outputOptionsForm, ex.Message, _outputOptionsForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				if (_closeOutputOptionsFormOnFinish)
				{
					_outputOptionsForm.DialogResult = DialogResult.Cancel;
				}
				else
				{
					_outputOptionsForm.Cursor = Cursors.Default;
					if (progressBar != null)
					{
						progressBar.Style = ProgressBarStyle.Blocks;
						progressBar.Visible = false;
					}
				}
			}
			finally
			{
				// Re-enables the form after every outcome, including the early Cancel return,
				// unless the form is being or has been disposed.
				if (_outputOptionsForm != null && !_outputOptionsForm.Disposing && !_outputOptionsForm.IsDisposed)
					_outputOptionsForm.Enabled = true;
			}
		}

		public void OutputToPrinter()
		{
			ProgressBar progressBar = null;
			try
			{
				_outputOptionsForm.Enabled = false;
				_outputOptionsForm.Cursor = Cursors.WaitCursor;
				_outputOptionsForm.Refresh();

				var progressBars = _outputOptionsForm.Controls.Find("mainProgressBar", true);
				if (progressBars.Length == 1)
					progressBar = progressBars[0] as ProgressBar;
				if (progressBar != null)
				{
					progressBar.Visible = true;
					progressBar.Style = ProgressBarStyle.Marquee;
				}

				_backgroundWorker = new BackgroundWorker();
				_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(outputToFile_RunWorkerCompleted);
				_backgroundWorker.DoWork += new DoWorkEventHandler(outputToPrinter_DoWork);
				_backgroundWorker.RunWorkerAsync();

				while (_backgroundWorker.IsBusy)
					Application.DoEvents();

				// An OutOfMemoryException gets its own message and skips the print preview, but
				// the form is still reset. Any other error is rethrown.
				if (_backgroundWorkerError != null)
				{
					if (_backgroundWorkerError is OutOfMemoryException)
					{
						MessageBox.Show(_outputOptionsForm, Strings.PrintForm_OutOfMemory, _outputOptionsForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						throw _backgroundWorkerError;
					}
				}

				_outputOptionsForm.Cursor = Cursors.Default;
				if (progressBar != null)
				{
					progressBar.Style = ProgressBarStyle.Blocks;
					progressBar.Visible = false;
				}
				_outputOptionsForm.Enabled = true;

				// PrintForm opens only after a successful save, owned by the options form and
				// given the temporary file.
				if (_backgroundWorkerError == null)
				{
					using (PrintForm printForm = new PrintForm(_outputOptionsForm, _fileInfo))
					{
						printForm.Icon = _outputOptionsForm.Icon;
						printForm.ColorScheme = _outputOptionsForm.ColorScheme;
						printForm.ToolbarsManager.ShowFontNamesInFont = Program.Settings.General.ShowFontNamesInFont;
						printForm.ShowDialog(_outputOptionsForm);
					}
				}

				if (_closeOutputOptionsFormOnFinish)
				{
					_outputOptionsForm.DialogResult = DialogResult.OK;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(_outputOptionsForm, ex.Message, _outputOptionsForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				if (_closeOutputOptionsFormOnFinish)
				{
					_outputOptionsForm.DialogResult = DialogResult.Cancel;
				}
				else
				{
					_outputOptionsForm.Cursor = Cursors.Default;
					if (progressBar != null)
					{
						progressBar.Style = ProgressBarStyle.Blocks;
						progressBar.Visible = false;
					}
				}

				// With no finally block, the form is re-enabled here on the error path; on success
				// it was re-enabled above.
				if (_outputOptionsForm != null && !_outputOptionsForm.Disposing && !_outputOptionsForm.IsDisposed)
					_outputOptionsForm.Enabled = true;
			}
		}

		private void outputToFile_DoWork(object sender, DoWorkEventArgs e)
		{
			string path = e.Argument.ToString();

			// The extension is lowercased and trimmed, so "Report.PDF" gives ".pdf" and Pdf. A
			// missing or unknown extension is saved as Docx under the chosen name.
			switch (Path.GetExtension(path).ToLowerInvariant().Trim())
			{
				case ".doc":
					_composer.Save(path, CompositionFileFormat.Doc);
					break;
				case ".docx":
					_composer.Save(path, CompositionFileFormat.Docx);
					break;
				case ".pdf":
					_composer.Save(path, CompositionFileFormat.Pdf);
					break;
				case ".odt":
					_composer.Save(path, CompositionFileFormat.Odt);
					break;
				case ".rtf":
					_composer.Save(path, CompositionFileFormat.Rtf);
					break;
				case ".htm":
				case ".html":
					_composer.Save(path, CompositionFileFormat.Html);
					break;
				case ".xps":
					_composer.Save(path, CompositionFileFormat.Xps);
					break;
				case ".txt":
					_composer.Save(path, CompositionFileFormat.Text);
					break;
				default:
					_composer.Save(path, CompositionFileFormat.Docx);
					break;
			}

			// Opens the saved file with its associated program from the worker thread, then waits
			// half a second before the worker completes.
			Process.Start(path);
			Thread.Sleep(500);
		}

		/// <summary>
		/// Shared by the file and printer workers. It only records e.Error, which is null on
		/// success.
		/// </summary>
		private void outputToFile_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			_backgroundWorkerError = e.Error;
		}

		private void outputToPrinter_DoWork(object sender, DoWorkEventArgs e)
		{
			// GetTempFileName creates an empty file that receives the RTF. If saving fails, the
			// file is deleted, a deletion error is only tracked, and the original exception is
			// rethrown so it arrives as e.Error.
			_fileInfo = new FileInfo(Path.GetTempFileName());
			try
			{
				_composer.Save(_fileInfo.FullName, CompositionFileFormat.Rtf);
			}
			catch (Exception ex)
			{
				ex.TrackException();

				try
				{
					_fileInfo.Delete();
				}
				catch (Exception exx)
				{
					exx.TrackException();
				}
				throw;
			}
		}

		#endregion
	}
}
