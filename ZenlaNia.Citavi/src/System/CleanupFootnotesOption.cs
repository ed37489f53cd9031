namespace System
{
	/// <summary>
	/// The target format <see cref="RtfUtility.CleanupFootnotes"/> prepares a document's footnotes for.
	/// </summary>
	public enum CleanupFootnotesOption
	{
		/// <summary>Word formats and RTF (also PDF/XPS, which are written through the same layout).</summary>
		Rtf,

		/// <summary>OpenDocument text.</summary>
		Odt
	}
}
