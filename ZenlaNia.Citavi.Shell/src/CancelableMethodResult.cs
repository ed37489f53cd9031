namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Whether a method that asks the user ran to its end or was cancelled by the user. There are the two
	/// values only, so results compare by reference.
	/// </summary>
	public sealed class CancelableMethodResult
	{
		CancelableMethodResult(bool isCanceled) => IsCanceled = isCanceled;

		public static CancelableMethodResult Canceled { get; } = new CancelableMethodResult(true);

		public static CancelableMethodResult NotCanceled { get; } = new CancelableMethodResult(false);

		public bool IsCanceled { get; }

		public override string ToString() => IsCanceled ? nameof(Canceled) : nameof(NotCanceled);
	}
}
