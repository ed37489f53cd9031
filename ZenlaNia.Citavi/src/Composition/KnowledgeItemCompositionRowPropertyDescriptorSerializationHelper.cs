/*
 * Swaps a deserialized id for the shared row property descriptor with that id, through
 * IObjectReference, so deserialized events point at the same descriptor instances the code
 * compares against.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ZenlaNia.Collections;
using System.Runtime.Serialization;
namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	internal class KnowledgeItemCompositionRowPropertyDescriptorSerializationHelper : IObjectReference
	{
		private KnowledgeItemCompositionRowPropertyId _propertyId;

		public object GetRealObject(StreamingContext context)
		{
			switch(_propertyId)
			{
				case KnowledgeItemCompositionRowPropertyId.TruncateAfter:
					return KnowledgeItemCompositionRowPropertyDescriptor.TruncateAfter;
				case KnowledgeItemCompositionRowPropertyId.Visible:
					return KnowledgeItemCompositionRowPropertyDescriptor.Visible;
				default:
					// An id with no matching descriptor deserializes as null.
					return null;
			}
		}
	}
}
