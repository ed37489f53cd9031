// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
using System;

namespace ZenlaNia.Citavi.Controls.Wpf
{
	public class DocumentClosingArgs : EventArgs
	{
		public DocumentClosingArgs(Location location)
		{
			Location = location;
		}

		/// <summary>
		/// The location whose document is being closed.
		/// </summary>
		public Location Location { get; }
	}
}
