namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// The character formatting of one <see cref="WordTextUnit"/> as the add-in's macros apply it in Word:
	/// one flag per Word font attribute, Neutral for plain text, and an optional character style name.
	/// </summary>
	public class WordTextUnitFontStyle
	{
		#region Properties

		public bool AllCaps { get; set; }

		public bool Bold { get; set; }

		public bool DoubleUnderline { get; set; }

		public bool Italic { get; set; }

		/// <summary>
		/// The name of a Word character style to apply, if any.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Plain text: the macros clear all font attributes of the run.
		/// </summary>
		public bool Neutral { get; set; }

		public bool SmallCaps { get; set; }

		public bool StrikeThrough { get; set; }

		public bool Subscript { get; set; }

		public bool Superscript { get; set; }

		public bool Underline { get; set; }

		#endregion
	}
}
