/*
 * Abstract contract: a filter returns a component part's text units and reports through handled
 * whether it produced them.
 */
namespace ZenlaNia.Citavi.Citations
{
    public abstract class ComponentPartFilter
    {
	    public abstract TextUnitCollection GetTextUnits(ComponentPart source, Citation citation, Template template, out bool handled);
    }
}
