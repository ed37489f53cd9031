using System;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// The full text of one location with how it was obtained; Error holds what went wrong when
	/// it could not be.
	/// </summary>
	public class FullTextExtraction
	{
		#region Properties

		public Location Location { get; set; }

		public FullTextExtractionResult Result { get; set; }

		public string Text { get; set; }

		/// <summary>
		/// A note on the extraction, e.g. why it failed.
		/// </summary>
		public string Info { get; set; }

		public Exception Error { get; set; }

		#endregion

		public override string ToString() => $"{Location?.Address}: {Result}";
	}
}
