/*
 * Rebuilds a component part's text units by parsing the text of each literal and field unit again
 * as tagged text. Each parsed piece keeps the unit's font style, merged with any temporary style.
 * Inputs are checked one by one, and any missing template, citation, reference, component part or
 * element list returns null with handled left false. Only after the full pass is handled set to
 * true, even when the resulting collection is empty.
 */
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Citations
{
	public class ComponentPartFilterDebug : IComponentPartFilter
	{
		public IEnumerable<ITextUnit> GetTextUnits(ComponentPart componentPart, Template template, Citations.Citation citation, out bool handled)
		{
			handled = false;
			if (template == null) return null;
			if (citation == null) return null;
			if (citation.Reference == null) return null;
			if (componentPart == null) return null;
			if (componentPart.Elements == null) return null;

			// Get the unfiltered text units from the componentPart by calling
			// this method to avoid endless recursion
			TextUnitCollection textUnits = componentPart.GetTextUnitsUnfiltered(citation, template);
			if (textUnits == null) return null;
			// Apply the filter
			TextUnitCollection filteredList = new TextUnitCollection();
			// Units that are neither literal nor field units are not copied, so they drop out of
			// the result.
			foreach (ITextUnit item in textUnits)
			{
				if (item is LiteralTextUnit literalTextUnit)
				{
					string text = literalTextUnit.Text;
					if (!string.IsNullOrEmpty(text))
					{
						FontStyle fontStyle = literalTextUnit.FontStyle;
						// The temporary style is OR-ed in, so any flag set in either style is
						// passed to every unit parsed from this text.
						if (literalTextUnit.HasTemporaryFontStyle())
						{
							fontStyle = fontStyle | literalTextUnit.TemporaryFontStyle;
						}
						// Null or empty parse results add nothing, so an item may yield zero, one
						// or several output units.
						TextUnitCollection somethingToUpper = TextUnitCollectionUtility.TaggedTextToTextUnits(literalTextUnit.LiteralElement, text, fontStyle);
						if (somethingToUpper != null && somethingToUpper.Count > 0)
						{
							filteredList.AddRange(somethingToUpper);
						}
					}
				}
				else if (item is FieldTextUnit fieldTextUnit)
				{
					string content = fieldTextUnit.Text;
					if (!string.IsNullOrEmpty(content))
					{
						FontStyle fontStyle = fieldTextUnit.FontStyle;
						if (fieldTextUnit.HasTemporaryFontStyle())
						{
							fontStyle = fontStyle | fieldTextUnit.TemporaryFontStyle;
						}
						TextUnitCollection somethingToUpper = TextUnitCollectionUtility.TaggedTextToTextUnits(fieldTextUnit.FieldElement, content, fontStyle);
						if (somethingToUpper != null && somethingToUpper.Count > 0)
						{
							filteredList.AddRange(somethingToUpper);
						}
					}
				}
			}
			handled = true;
			return filteredList;
		}
	}
}
