/*
 * Gives a type one font style that can be read and changed.
 */
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Citations
{
	public interface IHasFontStyle
	{
		FontStyle FontStyle { get; set; }
	}
}
