/*
 * Holds counts of failed, missing-file and successful items from a batch file operation.
 */
namespace ZenlaNia.Citavi.Shell
{
	public class BatchFileOperationResult
	{
		public BatchFileOperationResult() { }

		public int ErrorCounter { get; set; }

		public int FileNotFoundCounter { get; set; }

		public int SuccessCounter { get; set; }
	}
}
