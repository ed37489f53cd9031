/*
 * Returns the text units for a component part, and also sets an out flag named handled.
 */
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Citations
{
	public interface IComponentPartFilter
	{
		IEnumerable<ITextUnit> GetTextUnits(ComponentPart componentPart, Template template, Citation citation, out bool handled);
	}
}
