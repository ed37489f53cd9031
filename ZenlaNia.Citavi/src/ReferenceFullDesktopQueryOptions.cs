namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Which of the large text columns a full reference query reads; each is read unless switched
	/// off.
	/// </summary>
	public class ReferenceFullDesktopQueryOptions : BaseFullDesktopQueryOptions
	{
		#region Properties

		public bool IncludeAbstract { get; set; } = true;
		public bool IncludeEvaluation { get; set; } = true;
		public bool IncludeNotes { get; set; } = true;
		public bool IncludeTableOfContents { get; set; } = true;
		public bool IncludeCustomField1 { get; set; } = true;
		public bool IncludeCustomField2 { get; set; } = true;
		public bool IncludeCustomField3 { get; set; } = true;
		public bool IncludeCustomField4 { get; set; } = true;
		public bool IncludeCustomField5 { get; set; } = true;
		public bool IncludeCustomField6 { get; set; } = true;
		public bool IncludeCustomField7 { get; set; } = true;
		public bool IncludeCustomField8 { get; set; } = true;
		public bool IncludeCustomField9 { get; set; } = true;

		#endregion
	}
}
