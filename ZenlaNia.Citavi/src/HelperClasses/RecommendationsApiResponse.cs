/*
 * Wraps an array of SemanticPaper.Paper objects under the recommendedPapers property.
 */
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.HelperClasses
{
	public class RecommendationsApiResponse
	{
		public SemanticPaper.Paper[] recommendedPapers { get; set; }
	}
}
