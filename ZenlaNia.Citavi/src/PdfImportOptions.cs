namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Options for importing a PDF; Password defaults to empty, never null.
	/// </summary>
	public class PdfImportOptions
	{
		#region Properties
		public bool CheckForNewAnnotations { get; set; }

		public bool OverwriteReferenceMetadataWithRis { get; set; }
		/// <summary>
		/// Gets or sets the password for a PDF which requires a password to be opened.
		/// </summary>
		public string Password { get; set; }
		#endregion

		#region .Ctor
		public PdfImportOptions()
		{
			this.Password = string.Empty;
		}
		#endregion
	}
}
