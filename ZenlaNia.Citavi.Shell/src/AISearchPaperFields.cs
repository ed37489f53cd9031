namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The search of an AI paper search, kept as JSON in the notes of the import group that holds
	/// its results, so the search can be shown again from the group.
	/// </summary>
	public class AISearchPaperFields
	{
		public string SearchText { get; set; }

		public bool IncludePdfOnly { get; set; }
	}
}
