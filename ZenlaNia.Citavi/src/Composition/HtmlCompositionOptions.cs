/*
 * Three switches for HTML output; by default only EncodeHtml is true.
 */
namespace ZenlaNia.Citavi.Composition
{
	public class HtmlCompositionOptions
	{
		public bool IgnoreIndentationsAndSpacing { get; set; } = false;
		public bool IsFragment { get; set; } = false;
		public bool EncodeHtml { get; set; } = true;
	}
}
