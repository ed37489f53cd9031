namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The charts the main form shows in its chart list tools: the current collection by reference type,
	/// and the quotations (citations) of the selected references.
	/// </summary>
	public enum MainFormTableVisualizationControlPageID
	{
		CurrentCollectionPieChart,
		CurrentCollectionBarChart,
		ReferenceCitationsPieChart,
		ReferenceCitationsBarChart,
		ReferenceCitationsTreeChart
	}
}
