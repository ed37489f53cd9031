namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// How the full text of a location came to be, stored by name in the Location table's
	/// FullTextExtractionResult column (the full-text scripts count 'Success' and 'Manual' as
	/// extracted). Successful and ManualInput are other names for Success and Manual.
	/// </summary>
	public enum FullTextExtractionResult
	{
		None,
		NotExtracted,
		Success,
		Failed,
		UnexpectedError,
		ManualInput,
		Manual = ManualInput,
		NoLocalFile,
		FileFormatNotExtractable,
		Successful = Success
	}
}
