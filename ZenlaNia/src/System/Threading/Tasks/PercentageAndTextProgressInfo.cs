namespace System.Threading.Tasks
{
	/// <summary>
	/// A progress report: a percentage, a text, a status and the object that reports.
	/// </summary>
	public class PercentageAndTextProgressInfo
	{
		#region Properties

		public int Percentage { get; set; }

		public string Text { get; set; }

		public Enum Status { get; set; }

		public object Tag { get; set; }

		#endregion

		#region Methods

		public override string ToString() => string.IsNullOrEmpty(Text) ? Percentage + " %" : Text + " (" + Percentage + " %)";

		#endregion
	}
}
