/*
 * Page range sizes: Default (0), then One to Three with the values 1 to 3.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum PageRangeSize
	{
		Default,
		One,
		Two,
		Three
	}
}
