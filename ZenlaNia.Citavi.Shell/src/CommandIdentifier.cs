namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Keys of the main form's chart list tools, each the same as its name and as the
	/// <see cref="MainFormTableVisualizationControlPageID"/> it shows.
	/// </summary>
	internal static class CommandIdentifier
	{
		public const string CurrentCollectionPieChart = nameof(CurrentCollectionPieChart);
		public const string CurrentCollectionBarChart = nameof(CurrentCollectionBarChart);
		public const string ReferenceCitationsPieChart = nameof(ReferenceCitationsPieChart);
		public const string ReferenceCitationsBarChart = nameof(ReferenceCitationsBarChart);
		public const string ReferenceCitationsTreeChart = nameof(ReferenceCitationsTreeChart);
	}
}
