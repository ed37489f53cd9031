/*
 * During deserialization the formatter fills _propertyId and then calls GetRealObject, which swaps
 * this helper for the static BibliographyCompositionRowPropertyDescriptor member matching that id;
 * any other id resolves to null.
 */
using System;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	class BibliographyCompositionRowPropertyDescriptorSerializationHelper : IObjectReference
	{
		BibliographyCompositionRowPropertyId _propertyId;

		public object GetRealObject(StreamingContext context)
		{
			switch (_propertyId)
			{
				case BibliographyCompositionRowPropertyId.TruncateAfter:
					return BibliographyCompositionRowPropertyDescriptor.TruncateAfter;
				case BibliographyCompositionRowPropertyId.Visible:
					return BibliographyCompositionRowPropertyDescriptor.Visible;
				default:
					return null;
			}
		}
	}
}
