/*
 * Maps four QuotationType values to one-letter identifiers through an extension method; any other
 * value, including a combination, yields an empty string.
 */
namespace ZenlaNia.Citavi
{
	public static class QuotationTypeUtility
	{
		#region Methods
		public static string ToIdentifier(this QuotationType quotationType)
		{
			switch (quotationType)
			{
				case QuotationType.Comment: return "C";
				case QuotationType.DirectQuotation: return "D";
				case QuotationType.IndirectQuotation: return "I";
				case QuotationType.Summary: return "S";
			}
			return string.Empty;
		}
		#endregion
	}
}
