using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// The ranges a macro reports (e.g. the paragraphs before a position), in document order.
	/// </summary>
	public class WordRangeCollection
	{
		#region Properties

		public int Count
		{
			get { return InnerList.Count; }
		}

		public List<Range> InnerList { get; } = new List<Range>();

		#endregion
	}
}
