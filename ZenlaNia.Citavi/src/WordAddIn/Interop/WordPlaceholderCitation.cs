using Microsoft.Office.Interop.Word;

namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// The formatted text of one placeholder (or one bibliography entry) as handed to the add-in's
	/// macros: its text units and, when it is to be written, the Word field that receives them.
	/// </summary>
	public class WordPlaceholderCitation
	{
		#region Properties

		/// <summary>
		/// The field whose result the macro replaces with the text units; null when there is nothing to write.
		/// </summary>
		public Field Field { get; set; }

		public WordTextUnit[] TextUnits { get; set; }

		#endregion
	}
}
