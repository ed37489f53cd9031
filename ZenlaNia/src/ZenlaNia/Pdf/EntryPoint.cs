using System;

namespace ZenlaNia.Pdf
{
	/// <summary>
	/// Where a PDF was last shown: the location (attachment) it belongs to, the page, the zoom and the scroll positions.
	/// </summary>
	public class EntryPoint
	{
		public Guid LocationId { get; set; }

		/// <summary>
		/// The zero-based page.
		/// </summary>
		public int PageIndex { get; set; }

		public double Zoom { get; set; }

		public double HorizontalScrollPosition { get; set; }

		public double VerticalScrollPosition { get; set; }

		public override string ToString() => LocationId + " p." + (PageIndex + 1);
	}
}
