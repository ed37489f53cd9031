namespace ZenlaNia.Controls.WordProcessor
{
	/// <summary>Character formats at the caret of a <see cref="WordProcessorControl"/>; <see cref="FontSize"/> in twips.</summary>
	public class CharacterAttributes
	{
		public string FontName { get; set; }
		public int FontSize { get; set; }
		public bool Bold { get; set; }
		public bool Italic { get; set; }
		public bool Underline { get; set; }
		public bool Subscript { get; set; }
		public bool Superscript { get; set; }
	}
}
