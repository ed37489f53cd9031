/*
 * Flags that combine, one bit per structural element a template can suppress, from 0x1 to 0x800;
 * for example, OpeningLiteralElement | ClosingLiteralElement gives 0x3.
 */
using System;

namespace ZenlaNia.Citavi.Citations
{
	[Flags]
	public enum TemplateStructuralElementSuppression
	{
		None									= 0x0,
		OpeningLiteralElement					= 0x1,
		ClosingLiteralElement					= 0x2,
		PersonFieldElement						= 0x4,
		DateTimeFieldElement					= 0x8,
		DateTimeOpeningLiteralElement			= 0x10,
		DateTimeClosingLiteralElement			= 0x20,
		DateTimeComponentPart					= 0x40,
		CitationKeyFieldElement					= 0x80,
		IndexInBibliographyFieldElement			= 0x100,
		IndexInBibliographyMainIndex			= 0x200,
		IndexInBibliographySubIndex				= 0x400,
		AllLiteralElements						= 0x800
	}
}
