namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Whether a method that checks or does something succeeded. There are the two values only.
	/// </summary>
	public sealed class MethodResult
	{
		MethodResult(bool isSuccess) => IsSuccess = isSuccess;

		public static MethodResult NoSuccess { get; } = new MethodResult(false);

		public static MethodResult Success { get; } = new MethodResult(true);

		public bool IsSuccess { get; }

		public override string ToString() => IsSuccess ? nameof(Success) : nameof(NoSuccess);
	}
}
