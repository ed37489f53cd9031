using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using Infragistics.Win.Printing;

namespace ZenlaNia.Citavi.Shell
{
	internal static class PrintTablePreviewDialogWrapper
	{
		private static UltraPrintPreviewDialog _dialog;
		private static UltraGridPrintDocument _document;

		/// <summary>
		/// Shows a standard print dialog before the preview prints; closing it without OK cancels
		/// printing.
		/// </summary>
		private static void _dialog_Printing(object sender, Infragistics.Win.Printing.PrintingEventArgs e)
		{
			using (PrintDialog printDialog = new PrintDialog())
			{
				// Set the print dialog's document to the underlying document's print document.
				printDialog.Document = _dialog.Document;

				// Show the print dialog and check what option the user ended up selecting.
				if (printDialog.ShowDialog(_dialog) != DialogResult.OK)
					// If they didn't press OK to print, then set the print event args' cancel property to true.
					e.Cancel = true;
			}
		}


		/// <summary>
		/// Shows the print preview of the rows of <paramref name="grid"/>. The dialog is kept and made anew
		/// when the UI language has changed since it was made.
		/// </summary>
		internal static void ShowPreview(Form owner, UltraGrid grid)
		{
			var language = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
			if (_dialog == null || _dialog.IsDisposed || language != _lastTwoLetterISOLanguageName)
			{
				_dialog?.Dispose();
				_dialog = new UltraPrintPreviewDialog();
				_dialog.Printing += _dialog_Printing;
				_lastTwoLetterISOLanguageName = language;
			}
			_document?.Dispose();
			_document = new UltraGridPrintDocument { Grid = grid, DocumentName = owner.Text };
			_dialog.Document = _document;
			_dialog.ShowDialog(owner);
		}

		/// <summary>
		/// Two-letter ISO language name, starting at "en".
		/// </summary>
		private static string _lastTwoLetterISOLanguageName = "en";
	}
}
