/*
 * Contract for an operation that can start, abort and raise Progress events.
 */
namespace ZenlaNia.Citavi
{
	public interface IProgressInfo
	{
		event ProgressEventHandler Progress;

		void Abort();
		void Start();
	}
}
