/*
 * Describes one online search term with grouping flags, operator, text and attribute.
 */
using System.Text;

namespace ZenlaNia.Citavi.BackOffice
{
	public class OnlineSearchTermInfo
	{
		public bool BeginGroup { get; set; }

		public bool EndGroup { get; set; }

		public int Operator { get; set; }

		public string Text { get; set; }

		public int SearchAttribute { get; set; }

		public override string ToString()
		{
			var result = new StringBuilder();
			// Prints the text followed by the attribute name; an attribute value with no defined
			// enum member shows as its number.
			result.AppendFormat("{0} ({1})", Text, (DataExchange.SearchAttributeType)SearchAttribute);
			return result.ToString();
		}
	}
}
