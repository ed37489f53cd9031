/*
 * Carries a result-set token together with its hit count and status.
 */
namespace ZenlaNia.Citavi.BackOffice
{
	public class OnlineSearchResultSetInfo
    {
		public string Token;

		public int Count { get; set; }

		public OnlineSearchResultSetInfoStatus Status { get; set; }
	}
}
