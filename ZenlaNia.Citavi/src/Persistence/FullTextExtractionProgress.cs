namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// Reported after each location of a full-text run: how far the run is, and the location's
	/// result.
	/// </summary>
	public class FullTextExtractionProgress
	{
		#region Constructors

		public FullTextExtractionProgress(int percentage, FullTextExtraction fullTextExtraction)
		{
			Percentage = percentage;
			FullTextExtraction = fullTextExtraction;
		}

		#endregion

		#region Properties

		public int Percentage { get; }

		public FullTextExtraction FullTextExtraction { get; }

		#endregion
	}
}
