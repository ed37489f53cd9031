/*
 * Two scopes for an analysis value: kept per derived style, or shared with the master.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum CitationStyleAnalysisPropertyScope
	{
		IndividualPerDerivedStyle,
		SharedBetweenMasterAndDerivedStyles
	}
}
