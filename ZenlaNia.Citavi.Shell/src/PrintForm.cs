/*
 * Shows RTF text read-only in a word processor control that fills the form, with a toolbar whose
 * Print and Close buttons reach PerformCommand by their keys. Printing uses the control's plain
 * text in its font, not the RTF formatting. Each page measures how many characters fit inside the
 * margins, draws them and advances _printedLength, which carries the position from one PrintPage
 * call to the next.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Shows a formatted text (RTF) read-only, with the commands to print it.
	/// </summary>
	public class PrintForm : FormBase
	{
		#region Fields
		private readonly ToolbarsManager _toolbarsManager;
		private readonly WordProcessorControl _wordProcessor;
		/// <summary>
		/// Count of plain-text characters already printed; it is reset before each print run and
		/// advanced by each page.
		/// </summary>
		private int _printedLength;
		#endregion

		#region Constructors
		/// <summary>
		/// Shows the RTF file <paramref name="file"/>.
		/// </summary>
		public PrintForm(Form dialogOwner, FileInfo file) : this(dialogOwner, File.ReadAllText(file.FullName))
		{
		}

		/// <summary>
		/// Shows the RTF text <paramref name="rtf"/>.
		/// </summary>
		public PrintForm(Form dialogOwner, string rtf) : base(dialogOwner)
		{
			Size = new Size(800, 700);
			StartPosition = FormStartPosition.CenterParent;
			Text = ProductName;

			_wordProcessor = new WordProcessorControl { Dock = DockStyle.Fill };
			_wordProcessor.SetRtf(rtf, ZenlaNia.WordProcessing.ComplexityLevel.None, null, null);
			Controls.Add(_wordProcessor);

			_toolbarsManager = new ToolbarsManager { DockWithinContainer = this };
			var print = new ButtonTool("Print");
			print.SharedProps.Caption = ZenlaNia.Resources.Tools.PrintForm_Print;
			print.SharedProps.Shortcut = Shortcut.CtrlP;
			var close = new ButtonTool("Close");
			close.SharedProps.Caption = ZenlaNia.Resources.Tools.PrintForm_Close;
			_toolbarsManager.Tools.AddRange(new ToolBase[] { print, close });
			var toolbar = _toolbarsManager.Toolbars.AddToolbar("Standard");
			// These keys must match the cases in PerformCommand, or a button does nothing of its
			// own.
			toolbar.Tools.AddToolRange(new[] { "Print", "Close" });
		}
		#endregion

		#region Properties
		public ToolbarsManager ToolbarsManager => _toolbarsManager;
		#endregion

		#region Methods
		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			switch (key)
			{
				case "Print":
					Print();
					break;

				case "Close":
					Close();
					break;

				default:
					base.PerformCommand(key, tool, listToolItem, tag);
					break;
			}
		}

		/// <summary>
		/// Asks for the printer, then prints the text page by page in the editor's font.
		/// </summary>
		private void Print()
		{
			using (var document = new PrintDocument { DocumentName = Text })
			using (var printDialog = new PrintDialog { Document = document, UseEXDialog = true })
			{
				if (printDialog.ShowDialog(this) != DialogResult.OK) return;

				// Reset here so that a second print run starts again at the first character.
				_printedLength = 0;
				document.PrintPage += document_PrintPage;
				document.Print();
			}
		}

		private void document_PrintPage(object sender, PrintPageEventArgs e)
		{
			// The part of the text that is not yet on any page.
			var text = _wordProcessor.Text.Substring(_printedLength);
			int charactersOnPage;
			// LineLimit lays out only whole lines. The count from MeasureString then matches what
			// DrawString shows, so no half line at the bottom is skipped.
			using (var format = new StringFormat(StringFormatFlags.LineLimit))
			{
				e.Graphics.MeasureString(text, _wordProcessor.Font, e.MarginBounds.Size, format, out charactersOnPage, out _);
				e.Graphics.DrawString(text, _wordProcessor.Font, Brushes.Black, e.MarginBounds, format);
				_printedLength += charactersOnPage;
			}
			// Example: with 5000 characters, of which 2000 fit the first page, _printedLength
			// becomes 2000 and another page follows. Printing stops when all characters are
			// printed, or when a page fits none, which keeps the page loop from running forever.
			e.HasMorePages = charactersOnPage > 0 && _printedLength < _wordProcessor.TextLength;
		}
		#endregion
	}
}
