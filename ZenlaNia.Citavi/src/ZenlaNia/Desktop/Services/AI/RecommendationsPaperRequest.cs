namespace ZenlaNia.Desktop.Services.AI
{
	/// <summary>
	/// Body of a recommendations request through the AI service's Semantic Scholar endpoint. The
	/// program sends it as it has it; it sets no field of its own yet.
	/// </summary>
	public class RecommendationsPaperRequest
	{
	}
}
