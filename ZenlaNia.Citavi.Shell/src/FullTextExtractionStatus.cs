namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Extraction state of a full text. NotProcessed is 0, the default for new values.
	/// </summary>
	internal enum FullTextExtractionStatus
	{
		/// <summary>
		/// The full text was not yet processed.
		/// </summary>
		NotProcessed,

		/// <summary>
		/// The full text was successfully extracted.
		/// </summary>
		Success,

		/// <summary>
		/// The full text could not be extracted.
		/// </summary>
		Error,

		/// <summary>
		/// The full text cannot be extracted, because it is not supported.
		/// </summary>
		NotExtractable,

		/// <summary>
		/// The text extraction is performed in the cloud.
		/// </summary>
		CloudProcessing
	}
}
