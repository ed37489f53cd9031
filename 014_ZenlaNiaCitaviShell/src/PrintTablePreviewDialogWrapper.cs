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
		/// Two-letter ISO language name, starting at "en".
		/// </summary>
		private static string _lastTwoLetterISOLanguageName = "en";
	}
}
