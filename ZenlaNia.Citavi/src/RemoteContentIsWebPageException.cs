/*
 * Plain exception whose message comes entirely from the caller.
 */
namespace ZenlaNia.Citavi
{
	public class RemoteContentIsWebPageException : System.Exception
	{
		public RemoteContentIsWebPageException(string message) : base(message)
		{
		}
	}
}
