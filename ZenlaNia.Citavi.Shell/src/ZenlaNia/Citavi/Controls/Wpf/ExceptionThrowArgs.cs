// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
using System;

namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// An error inside the PDF viewer, handed to its host: whether to show it and whether to rethrow it.
	/// </summary>
	public class ExceptionThrowArgs : EventArgs
	{
		public ExceptionThrowArgs(Exception exception, bool showErrorMessage, bool rethrow)
		{
			Exception = exception;
			ShowErrorMessage = showErrorMessage;
			Rethrow = rethrow;
		}

		public Exception Exception { get; }

		public bool Rethrow { get; }

		public bool ShowErrorMessage { get; }
	}
}
